// The viewer's access to the evidence web API through Evnevo.VCAM's KCAccess: login with the
// values the host sent (Auth) or with a kept token (AuthReuse), the invoice query, the downloads
// of patterns 1 and 7 into the company's and year's folder (files renamed by CCom.ChgExt,
// thumbnails, DaImage rows), the journal feedback, and the XML cache of DsSyohyo in that folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.ComInterface;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web.Param;
using Evnevo.VM1EX.SyohyoData;

namespace Evnevo.VM1EX
{
    public class CImageDownloader
    {
        private const string C_PRODUCT_SYMBOL = "EV1";
        private const string C_SYOHYO_DATA_FILE = "DsSyohyo.xml";
        private const string C_THUMB_PATH = "Thumb";
        private const string C_RECEIVE_PATH = "Receive";

        private IKCAccess _kc;

        public CImageDownloader()
        {
            Token = "";
            KcErrCode = KCAMErrCode.OK;
            KcErrMessage = "";
        }

        public string Token { get; private set; }
        public long UserUniCd { get; private set; }
        public KCAMErrCode KcErrCode { get; private set; }
        public string KcErrMessage { get; private set; }

        private KCAMErrCode SetResult(KCAMErrCode code, string exceptionMsg)
        {
            KcErrCode = code;
            KcErrMessage = string.IsNullOrEmpty(exceptionMsg) ? code.ToString() : exceptionMsg;
            return code;
        }

        private KCAMErrCode Init()
        {
            if (_kc != null) return KCAMErrCode.OK;
            CData cData = CData.Instance;
            int port;
            int.TryParse(cData.ProxyPort, out port);
            _kc = new KCAccess();
            string ex;
            var code = _kc.Init(C_PRODUCT_SYMBOL, cData.ProxyUse, cData.ProxyIEProxy, cData.ProxyHost, port, cData.ProxyUserId, cData.ProxyPassword, out ex);
            if (code != KCAMErrCode.OK)
            {
                Term();
            }
            return SetResult(code, ex);
        }

        /// <summary>MA1から受け取った利用者IDとパスワードで認証する</summary>
        public KCAMErrCode Auth()
        {
            var code = Init();
            if (code != KCAMErrCode.OK) return code;
            var account = new KCAccountProperty { UserId = CData.Instance.UserId, Password = CData.Instance.Password };
            string token, ex;
            long userUniCd = 0;
            code = _kc.Authenticate(ref account, out token, ref userUniCd, out ex);
            Token = token ?? "";
            UserUniCd = userUniCd;
            return SetResult(code, ex);
        }

        /// <summary>取得済みのトークンを使う</summary>
        public KCAMErrCode AuthReuse(string token, long userUniCd)
        {
            var code = Init();
            if (code != KCAMErrCode.OK) return code;
            Token = token;
            UserUniCd = userUniCd;
            return code;
        }

        /// <summary>認証を解除して終了する</summary>
        public KCAMErrCode DeAuth()
        {
            var code = KCAMErrCode.OK;
            if (_kc != null && !string.IsNullOrEmpty(Token))
            {
                string ex;
                code = SetResult(_kc.DeAuthenticate(Token, out ex), ex);
                Token = "";
            }
            Term();
            return code;
        }

        public void Term()
        {
            if (_kc != null)
            {
                _kc.Term();
                _kc = null;
            }
        }

        /// <summary>証憑フォルダの基点（マイドキュメント配下、MA1のAPバージョン別）</summary>
        public string GetDownloadBasePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), string.Format(CComDef.C_DOWNLOAD_PATH, CData.Instance.Ma1APVersion));
        }

        /// <summary>会社と年度の証憑フォルダ</summary>
        public string GetDownloadPath(string basePath)
        {
            CData cData = CData.Instance;
            return Path.Combine(basePath, cData.Uni_c_code.ToString(), cData.NendoGuid.ToString("N"));
        }

        /// <summary>保存してある証憑データを読み込む</summary>
        public void GetSyohyoData(DsSyohyo ds)
        {
            try
            {
                ds.Clear();
                string file = Path.Combine(GetDownloadPath(GetDownloadBasePath()), C_SYOHYO_DATA_FILE);
                if (File.Exists(file))
                {
                    using (var stream = File.OpenRead(file))
                    {
                        ds.ReadXml(stream, System.Data.XmlReadMode.IgnoreSchema);
                    }
                    ds.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>証憑データを保存する</summary>
        public void SaveSyohyoData(DsSyohyo ds)
        {
            try
            {
                string path = GetDownloadPath(GetDownloadBasePath());
                CCom.CreateDirectory(path, false);
                using (var stream = File.Create(Path.Combine(path, C_SYOHYO_DATA_FILE)))
                {
                    ds.WriteXml(stream);
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>インボイスに関する照会</summary>
        public KCAMErrCode DoRequireInvoice(out bool result, out int count)
        {
            string ex;
            return SetResult(_kc.RequireInvoice(Token, (int)CData.Instance.Uni_c_code, out result, out count, out ex), ex);
        }

        /// <summary>証憑をダウンロードして表示データを作る（サムネイルも作る）</summary>
        public KCAMErrCode DoDownloadPatternEx(E_DOWN_PATTERN ptn, Guid nendo, Guid[] keys, FSyohyoView viewer, int maxGetFileData, out EvidenceImageEx[] eviexs)
        {
            return DoDownloadPatternEx2(ptn, nendo, keys, viewer, maxGetFileData, out eviexs, true);
        }

        /// <summary>証憑をダウンロードして表示データを作る</summary>
        /// <param name="ptn">取得パターン（1:未取得の証憑 7:指定した証憑）</param>
        /// <param name="nendo">年度</param>
        /// <param name="keys">証憑キー（1:取得済み 7:取得対象）</param>
        /// <param name="viewer">ビューワ</param>
        /// <param name="maxGetFileData">1回に受け取る上限(MB)</param>
        /// <param name="eviexs">取得した証憑（なければ0件）</param>
        /// <param name="makeThumb">サムネイルを作る</param>
        public KCAMErrCode DoDownloadPatternEx2(E_DOWN_PATTERN ptn, Guid nendo, Guid[] keys, FSyohyoView viewer, int maxGetFileData, out EvidenceImageEx[] eviexs, bool makeThumb)
        {
            eviexs = new EvidenceImageEx[0];
            CData cData = CData.Instance;
            string path = GetDownloadPath(GetDownloadBasePath());
            string receive = Path.Combine(path, C_RECEIVE_PATH);
            string thumbPath = Path.Combine(path, C_THUMB_PATH);
            CCom.CreateDirectory(path, false);
            CCom.CreateDirectory(receive);
            CCom.CreateDirectory(thumbPath);

            lock (cData.RequestingUuids)
            {
                foreach (Guid key in keys) cData.RequestingUuids.Add(key.ToString("N"));
            }
            cData.Downloading = true;
            try
            {
                EvidenceImageEx[] images;
                string ex;
                var uuids = keys.Select(k => k.ToString("N")).ToList();
                var code = SetResult(_kc.DownloadNotattachImageEx(Token, (int)cData.Uni_c_code, (int)ptn, nendo.ToString("N"), uuids, receive, maxGetFileData, out images, out ex), ex);
                if (images == null) return code;

                CCom.MoveFiles(receive, path);
                foreach (EvidenceImageEx image in images)
                {
                    string imageFile = CCom.ChgExt(Path.Combine(path, image.FileName));
                    string thumbFile = Path.Combine(thumbPath, Path.GetFileName(imageFile));
                    if (makeThumb)
                    {
                        CCom.MakeThumb(imageFile, thumbFile);
                    }
                    lock (cData.DsSyohyo)
                    {
                        CCom.MakeDaImage(image, imageFile, thumbFile);
                    }
                }
                eviexs = images;
                return code;
            }
            finally
            {
                cData.Downloading = false;
            }
        }

        /// <summary>ステート管理を依頼する</summary>
        public KCAMErrCode DoRequireStoreState(int require, out string result)
        {
            string ex;
            return SetResult(_kc.RequireStoreState(Token, (int)CData.Instance.Uni_c_code, require, out result, out ex), ex);
        }

        /// <summary>仕訳をフィードバックする</summary>
        public KCAMErrCode DoFeedbackShiwakeList(List<FBShiwakeWithKaikeiInfo> shiwakes, out int count)
        {
            string ex;
            return SetResult(_kc.FeedbackShiwakeList(Token, (int)CData.Instance.Uni_c_code, shiwakes, out count, out ex), ex);
        }
    }
}
