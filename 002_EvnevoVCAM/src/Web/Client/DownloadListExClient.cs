/*
 * Posts a DownloadListEx request and keeps the reply, its decoded DownloadListExResult and the
 * mapped error code on the instance. SendRequest clears those three, copies the configured
 * UseRawDownload setting into RequestParam.RawTransfer, and picks PostRaw or Post from that flag.
 */
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Env;
using Evnevo.VCAM.Extensions;
using Evnevo.VCAM.Web.Param;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Web.Client
{
    internal class DownloadListExClient : RestClient
    {
        private RestReturnWithProtect _restReturn;
        private DownloadListExResult _returnResult;
        private KCAMErrCode _finalErrCode;

        public DownloadListExParam RequestParam;
        public RestReturnWithProtect RestReturn { get { return _restReturn; } private set { _restReturn = value; } }
		public DownloadListExResult ReturnResult { get { return _returnResult; } private set { _returnResult = value; } }
        public KCAMErrCode FinalErrCode { get { return _finalErrCode; } private set { _finalErrCode = value; }  }

        public DownloadListExClient()
        {
            RestReturn = null;
            FinalErrCode = KCAMErrCode.eFailed;
            RequestParam = new DownloadListExParam();
        }

        ~DownloadListExClient()
        { }

        public void SendRequest()
        {
            _restReturn = null;
            _returnResult = null;

            _finalErrCode = KCAMErrCode.eFailed;
            try
            {
				string acturl = EnvFacade.Inst.ModConf.WebApiUrl + "DownloadListEx";
                // 圧縮と暗号化の停止承認が取れた場合
                RequestParam.RawTransfer = EnvFacade.Inst.ModConf.UseRawDownload;

                // Any RawTransfer value the caller set was just overwritten, so the configuration
                // alone decides between PostRaw and Post.
                if (RequestParam.RawTransfer)
                    base.PostRaw(acturl, RequestParam, out _restReturn, false);
                else
                    base.Post(acturl, RequestParam, out _restReturn, false);
                _finalErrCode = _restReturn.ToKCAMErrCode(false);
                // Either post feeds the same decode step. Unlike the Auth and ConnectID clients,
                // an empty Result keeps whatever code ToKCAMErrCode returned, so FinalErrCode can
                // read Succeed while ReturnResult is null, and callers should check both.
                if (!string.IsNullOrEmpty(_restReturn.Result))
                    _returnResult = _restReturn.Result.DecryptPassProtect().Deserialize<DownloadListExResult>();
            }
            catch
            {
                throw;
            }
        }
    }
}
