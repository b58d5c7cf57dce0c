/*
 * Requests a download from the Download endpoint, choosing a raw or a normal post from
 * configuration. It then decodes the reply's Result with DecryptPassProtect into a DownloadResult.
 * Callers fill RequestParam, call SendRequest, and read FinalErrCode, ReturnResult and RestReturn;
 * all three are cleared at the start of each call.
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
    internal class DownloadClient : RestClient
    {
        #region Private Members

        private RestReturnWithProtect _restReturn;
        private DownloadResult _returnResult;
        private KCAMErrCode _finalErrCode;

        #endregion


        #region Public Members

        public DownloadParam RequestParam;

        public RestReturnWithProtect RestReturn
        {
            get => _restReturn;
            private set => _restReturn = value;
        }

        public DownloadResult ReturnResult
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

        public DownloadClient()
        {
            RestReturn = null;
            FinalErrCode = KCAMErrCode.eFailed;

            RequestParam = new DownloadParam();
        }

        ~DownloadClient()
        {
        }

        public void SendRequest()
        {
            RestReturn = null;
            ReturnResult = null;
            FinalErrCode = KCAMErrCode.eFailed;

            try
            {
                string url = EnvFacade.Inst.ModConf.WebApiUrl + "Download";
                // RawTransfer is overwritten from UseRawDownload on every call, so any value a
                // caller set beforehand is ignored. It also decides between PostRaw and Post
                // below.
                RequestParam.RawTransfer = EnvFacade.Inst.ModConf.UseRawDownload;

                if (RequestParam.RawTransfer)
                {
                    // Both paths write the reply straight into the backing field, since a property
                    // cannot be an out argument.
                    PostRaw(url, RequestParam, out _restReturn, true);
                }
                else
                {
                    Post(url, RequestParam, out _restReturn, true);
                }

                FinalErrCode = RestReturn.ToKCAMErrCode(false);
                if (!string.IsNullOrEmpty(RestReturn.Result))
                {
                    ReturnResult = RestReturn.Result.DecryptPassProtect().Deserialize<DownloadResult>();
                }
                else if (FinalErrCode == KCAMErrCode.eSuccess)
                {
                    // A success code with no Result is downgraded, so eSuccess here implies a
                    // non-empty Result was decoded. For example, eSuccess with an empty Result
                    // ends as eFailed with ReturnResult null.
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
