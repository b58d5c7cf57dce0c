/*
 * Posts RequestParam to the DeAuth endpoint and reduces the reply to a KCAMErrCode. Callers fill
 * RequestParam, call SendRequest, then read FinalErrCode and RestReturn.
 */
#region Using Directives


using Newtonsoft.Json;

using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Extensions;
using Evnevo.VCAM.Env;
using Evnevo.VCAM.Web.Param;
using Evnevo.VCAM.Web.Result;

#endregion


namespace Evnevo.VCAM.Web.Client
{
    internal class DeAuthClient : RestClient
    {
        #region Private Members

        private RestReturnWithProtect _restReturn;
        private KCAMErrCode _finalErrCode;

        #endregion


        #region Public Members

        public DeAuthParam RequestParam;

        public RestReturnWithProtect RestReturn
        {
            get => _restReturn;
            private set => _restReturn = value;
        }

        public KCAMErrCode FinalErrCode
        {
            get => _finalErrCode;
            private set => _finalErrCode = value;
        }

        #endregion


        #region Public Methods

        public DeAuthClient()
        {
            RestReturn = null;
            FinalErrCode = KCAMErrCode.eFailed;

            RequestParam = new DeAuthParam();
        }

        ~DeAuthClient()
        {
        }

        public void SendRequest()
        {
            // Resetting first means that if Post throws, FinalErrCode stays eFailed rather than
            // keeping an earlier call's code.
            RestReturn = null;
            FinalErrCode = KCAMErrCode.eFailed;

            try
            {
                // The configured base is used as a plain prefix, so it must already end with the
                // separator the endpoint name needs.
                string url = EnvFacade.Inst.ModConf.WebApiUrl + "DeAuth";
                // The out argument targets the backing field because a property cannot be passed
                // as out.
                Post(url, RequestParam, out _restReturn, false);

                FinalErrCode = RestReturn.ToKCAMErrCode(false);
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
