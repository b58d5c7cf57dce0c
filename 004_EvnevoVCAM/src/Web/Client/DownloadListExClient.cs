/*
 * Calls the web API's DownloadListEx endpoint and stores the raw reply, a decoded
 * DownloadListExResult and the converted error code. SendRequest clears the three values, posts
 * RequestParam, converts the reply to a KCAMErrCode, then decrypts and deserializes the Result
 * only when it is non-empty. An empty Result leaves the converted code alone, so eOk with a null
 * ReturnResult is a possible outcome that callers must handle.
 */
using System.Web;
using Newtonsoft.Json;

namespace Evnevo.VCAM.Web.Client
{
    using VCAM.Env;
    using VCAM.ComDef;
    using VCAM.Crypt;
    using VCAM.Extensions;
    using VCAM.MsgBox;
    using VCAM.Web.Param;
    using VCAM.Web.Result;

    class DownloadListExClient : RestClient
    {
        #region privateÏ”

        /// <summary>
        /// Raw reply filled by Post through its out argument.
        /// </summary>
        private RestReturnWithProtect _restReturn;
        private DownloadListExResult _returnResult;
        private KCAMErrCode _finalErrCode;

        #endregion

        #region publicÏ”

        public DownloadListExParam RequestParam;

        #endregion

        #region getter/setter

        ///<summary>
        ///Windows API ‚Ì REST ¿s‚É‚æ‚èŒ³‚ÉŠÇ—‚³‚êÄû‚³‚ê‚½’l‚ğ“n‚·‚à‚Ì
        ///</summary>
        public RestReturnWithProtect RestReturn
        {
            get { return this._restReturn; }
            private set { this._restReturn = value; }
        }

        public DownloadListExResult ReturnResult
        {
            get { return this._returnResult; }
            private set { this._returnResult = value; }
        }

        public KCAMErrCode FinalErrCode
        {
            get { return this._finalErrCode; }
            private set { this._finalErrCode = value; }
        }

        #endregion

        #region public method

        ///<summary>
        ///ƒRƒ“ƒXƒgƒ‰ƒNƒ^
        ///</summary>
        public DownloadListExClient()
        {
            this.RestReturn = null;
            // The eFailed default means an unsent request never reads as success.
            this.FinalErrCode = KCAMErrCode.eFailed;

            this.RequestParam = new DownloadListExParam();
        }

        ///<summary>
        ///ƒfƒXƒgƒ‰ƒNƒ^
        ///</summary>
        ~DownloadListExClient()
        {
        }

        ///<summary>
        ///–³‹ÂŒPSendPK ‚Ì REST ¿s
        ///</summary>
        public void SendRequest()
        {
            this._restReturn = null;
            this._returnResult = null;
            this._finalErrCode = KCAMErrCode.eFailed;

            try
            {

                //REST ‚ÌÀs
                var url = EnvFacade.Inst.ModConf.WebApiUrl + "DownloadListEx";
                // If Post throws, FinalErrCode stays eFailed and the exception passes to the
                // caller through the rethrow.
                this.Post(url, this.RequestParam, out this._restReturn);

                // Set before the body is decoded, so a throw during decoding leaves this converted
                // value in place.
                this._finalErrCode = this._restReturn.ToKCAMErrCode(false);

                //•Ô‹p’l‚ğ•ÏŠ·
                if (this._restReturn.Result != string.Empty)
                {
                    // Skipped for an empty Result. In that case no rule turns eOk into a failure.
                    this._returnResult = this._restReturn.Result.DecryptPassProtect().Deserialize<DownloadListExResult>();
                }
            }
            catch
            {
                //ƒƒOo—Í—p‚Éˆê’U—áŠO‚ÍƒL[ƒƒ“
                throw;
            }
        }

        #endregion
    }
}
