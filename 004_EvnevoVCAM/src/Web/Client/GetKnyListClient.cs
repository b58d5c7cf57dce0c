/*
 * Posts the GetKnyList request through the inherited Post and turns the reply into an error code
 * and, when the reply has a body, a decrypted GetKnyListResult. Callers fill RequestParam, call
 * SendRequest, then read RestReturn, FinalErrCode and ReturnResult. Every call resets all three
 * first. Exceptions that Post does not map to an error code propagate unchanged.
 */
using System;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Env;
using Evnevo.VCAM.Extensions;
using Evnevo.VCAM.Web.Param;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Web.Client
{
    internal class GetKnyListClient : RestClient
    {
        private RestReturnWithProtect _restReturn;
        private GetKnyListResult _returnResult;
        private KCAMErrCode _finalErrCode;
        public RestReturnWithProtect RestReturn
        {
            get { return _restReturn; }
            private set { _restReturn = value; }
        }

        public GetKnyListResult ReturnResult
        {
            get { return _returnResult; }
            private set { _returnResult = value; }
        }

        public KCAMErrCode FinalErrCode
        {
            get { return _finalErrCode; }
            private set { _finalErrCode = value; }
        }

        public GetKnyListParam RequestParam = null;

        public GetKnyListClient()
        {
            RestReturn = null;
            ReturnResult = null;
            // Starting at eFailed means reading FinalErrCode before any SendRequest never reports
            // success.
            FinalErrCode = KCAMErrCode.eFailed;
            RequestParam = new GetKnyListParam();
        }

        ~GetKnyListClient()
        {
        }

        public void SendRequest()
        {
            // Outputs are cleared up front so an exception cannot leave a previous call's result
            // visible.
            _restReturn = null;
            _returnResult = null;
            _finalErrCode = KCAMErrCode.eFailed;
            try
            {
                string strUri = EnvFacade.Inst.ModConf.WebApiUrl + "GetKnyList";

                // When Post returns normally, _restReturn is set, either from the server reply or
                // from a mapped timeout, name-resolution or protocol error, so the next line can
                // read it.
                Post<GetKnyListParam>(strUri, RequestParam, out _restReturn);

                _finalErrCode = _restReturn.ToKCAMErrCode(false);

                if (_restReturn.Result != String.Empty)
                {
                    _returnResult = _restReturn.Result.DecryptPassProtect().Deserialize<GetKnyListResult>();
                }
                else
                {
                    // A success code with an empty body is downgraded to eFailed because there is
                    // no list to return; any other error code is kept as reported.
                    if (KCAMErrCode.eOk == _finalErrCode)
                    {
                        _finalErrCode = KCAMErrCode.eFailed;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
