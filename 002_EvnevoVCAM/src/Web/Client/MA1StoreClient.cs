/*
 * Posts RequestParam to the MA1Store endpoint and builds a string result from the reply. That
 * result is the decoded Result text, with the decoded GetTime text appended after a comma when
 * both are non-empty. FinalErrCode reflects the server status, lowered to eFailed when success
 * comes with no Result. Outputs are reset on every SendRequest call.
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
    internal class MA1StoreClient : RestClient
    {
        #region Private Members

        private RestReturnWithProtect _restReturn;
        private string _returnResult;
        private KCAMErrCode _finalErrCode;

        #endregion


        #region Public Members

        public MA1StoreParam RequestParam;

        public RestReturnWithProtect RestReturn
        {
            get => _restReturn;
            private set => _restReturn = value;
        }

        public string ReturnResult
        {
            get => _returnResult;
            private set => _returnResult = value;
        }

        public KCAMErrCode FinalErrCode
        {
            get => _finalErrCode;
            private set => _finalErrCode = value;
        }

        #endregion


        #region Public Methods

        public MA1StoreClient()
        {
            RestReturn = null;
            ReturnResult = null;
            FinalErrCode = KCAMErrCode.eFailed;

            RequestParam = new MA1StoreParam();
        }

        ~MA1StoreClient()
        {
        }

        public void SendRequest()
        {
            RestReturn = null;
            ReturnResult = null;
            FinalErrCode = KCAMErrCode.eFailed;

            try
            {
                string url = EnvFacade.Inst.ModConf.WebApiUrl + "MA1Store";
                Post(url, RequestParam, out _restReturn, false);

                FinalErrCode = RestReturn.ToKCAMErrCode(false);
                if (!string.IsNullOrEmpty(RestReturn.Result))
                {
                    // Result is decoded to a plain string rather than an object. An empty decoded
                    // string skips the GetTime step and leaves FinalErrCode as mapped.
                    ReturnResult = RestReturn.Result.DecryptPassProtect().Deserialize<string>();
                    if (!string.IsNullOrEmpty(ReturnResult))
                    {
                        // GetTime goes through the same DecryptPassProtect and Deserialize steps
                        // as Result, and is read only when the decoded Result is non-empty.
                        string getTime = RestReturn.GetTime.DecryptPassProtect().Deserialize<string>();
                        if (!string.IsNullOrEmpty(getTime))
                        {
                            // For example, a decoded Result "A" and GetTime "B" give ReturnResult
                            // "A,B"; an empty GetTime leaves "A".
                            ReturnResult += string.Format(",{0}", getTime);
                        }
                    }
                }
                else if (FinalErrCode == KCAMErrCode.eSuccess)
                {
                    FinalErrCode = KCAMErrCode.eFailed;
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
