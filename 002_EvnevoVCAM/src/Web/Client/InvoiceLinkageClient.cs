/*
 * Uploads invoice data to the InvoiceUpload endpoint under SduWebApiUrl, a base separate from the
 * WebApiUrl the other clients use. A non-empty reply Result is decoded into an
 * InvoiceLinkageResult. The caller fills RequestParam, calls SendRequest, and reads FinalErrCode
 * and ReturnResult, both reset at the start of each call.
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
    internal class InvoiceLinkageClient : RestClient
    {
        #region Private Members

        private RestReturnWithProtect _restReturn;
        private InvoiceLinkageResult _returnResult;
        private KCAMErrCode _finalErrCode;

        #endregion


        #region Public Members

        public InvoiceLinkageParam RequestParam;

        public RestReturnWithProtect RestReturn
        {
            get => _restReturn;
            private set => _restReturn = value;
        }

        public InvoiceLinkageResult ReturnResult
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

        public InvoiceLinkageClient()
        {
            RestReturn = null;
            ReturnResult = null;
            FinalErrCode = KCAMErrCode.eFailed;

            RequestParam = new InvoiceLinkageParam();
        }

        ~InvoiceLinkageClient()
        {
        }

        public void SendRequest()
        {
            RestReturn = null;
            ReturnResult = null;
            // If Post throws, the caller sees eFailed and null results rather than stale ones from
            // a previous call.
            FinalErrCode = KCAMErrCode.eFailed;

            try
            {
                // The endpoint name differs from the class name. The base is a plain prefix and
                // must already end with the needed separator.
                string url = EnvFacade.Inst.ModConf.SduWebApiUrl + "InvoiceUpload";
                Post(url, RequestParam, out _restReturn, false);

                FinalErrCode = RestReturn.ToKCAMErrCode(false);
                if (!string.IsNullOrEmpty(RestReturn.Result))
                {
                    ReturnResult = RestReturn.Result.DecryptPassProtect().Deserialize<InvoiceLinkageResult>();
                }
                else if (FinalErrCode == KCAMErrCode.eSuccess)
                {
                    // Reports eFailed when the server says success but sends no Result, so
                    // eSuccess comes with data that was decoded.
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
