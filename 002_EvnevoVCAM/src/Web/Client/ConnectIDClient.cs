/*
 * Posts a ConnectID request and holds the reply, its decoded ConnectIDResult and the mapped
 * KCAMErrCode on the instance. SendRequest clears all three, posts RequestParam, maps the reply to
 * an error code and decodes any payload through DecryptPassProtect and Deserialize.
 */
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Env;
using Evnevo.VCAM.Extensions;
using Evnevo.VCAM.Web.Param;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Web.Client
{
    internal class ConnectIDClient : RestClient
    {
        private RestReturnWithProtect _restReturn;
        private ConnectIDResult _returnResult;
        private KCAMErrCode _finalErrCode;

        public ConnectIDParam RequestParam;
        public RestReturnWithProtect RestReturn { get { return _restReturn; } private set { _restReturn = value; } }
        public ConnectIDResult ReturnResult { get { return _returnResult; } private set { _returnResult = value; } }
        public KCAMErrCode FinalErrCode { get { return _finalErrCode; } private set { _finalErrCode = value; } }

        public ConnectIDClient()
        {
            RestReturn = null;
            ReturnResult = null;
            FinalErrCode = KCAMErrCode.eFailed;
            RequestParam = new ConnectIDParam();
        }

        ~ConnectIDClient()
        { }

        public void SendRequest()
        {
            _restReturn = null;
            _returnResult = null;
            _finalErrCode = KCAMErrCode.eFailed;

            try
            {
                // The endpoint is built by plain concatenation, so WebApiUrl must already end with
                // its separator for ConnectID to form its own path segment.
                string acturl = EnvFacade.Inst.ModConf.WebApiUrl + "ConnectID";
                base.Post(acturl, RequestParam, out _restReturn, false);

                _finalErrCode = _restReturn.ToKCAMErrCode(false);
                // A Succeed status with an empty Result is turned into eFailed, so Succeed here
                // always comes with a non-empty payload string.
                if (!string.IsNullOrEmpty(_restReturn.Result))
                    _returnResult = _restReturn.Result.DecryptPassProtect().Deserialize<ConnectIDResult>();
                else if (_finalErrCode == KCAMErrCode.Succeed)
                    _finalErrCode = KCAMErrCode.eFailed;
            }
            catch
            { throw; }
        }
    }
}
