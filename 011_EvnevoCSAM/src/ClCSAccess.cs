/*
 * Connects a host program to a remote file-storage web service through a CSAMS client. It uploads,
 * lists, downloads, checks and deletes files, using credentials and file details that the caller
 * sets as properties before each call. Every raw service reply is a pipe-separated string;
 * _DoRsltProc turns it into this class's own "code|text" result, shows login, registration,
 * licence, limit or warning dialogs as needed, and tells looping callers whether to call the
 * service again. Uploads cut the file into chunks in l_LstbyData and send them in order, with a
 * shared progress form opened by StartProgress and closed by EndProgress; downloads write the
 * returned chunks to ToFilePath. Each public operation stores itself in FromMethod so the limit
 * dialog can run it again, and SaveSettings/LoadSettings keep the credentials and flags in a
 * binary-serialized SadbSettings file.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using Evnevo.CSAM.WebReference;

namespace Evnevo.CSAM
{
    /// <summary>
    /// API実行クラス
    /// </summary>
    public class ClCSAccess : ICSAccess
    {

        #region "変数定義"

        /// <summary>
        /// 分割ファイル格納用
        /// </summary>
        private List<Byte[]> l_LstbyData;

        /// <summary>
        /// メモリ把握用
        /// </summary>
        private System.IO.MemoryStream l_mem;

        /// <summary>
        /// 親ウィンドウハンドル
        /// </summary>
        private Int64 l_pParentwnd;

        /// <summary>
        /// シリアルキー(以前)
        /// </summary>
        private String l_szSerialkey_bak;

        /// <summary>
        /// シリアルキー
        /// </summary>
        private String l_szSerialkey;

        /// <summary>
        /// パスワード(以前)
        /// </summary>
        private String l_szPassword_bak;

        /// <summary>
        /// パスワード
        /// </summary>
        private String l_szPassword;

        /// <summary>
        /// ユニークキー(管理キー)
        /// </summary>
        private String l_szRowKey;

        /// <summary>
        /// 製品情報
        /// </summary>
        private String l_szProductInfo;

        /// <summary>
        /// ファイルパス
        /// </summary>
        private String l_szfromFilePath;

        /// <summary>
        /// ファイルパス格納用
        /// </summary>
        private String l_toFilePath;

        /// <summary>
        /// ファイル名
        /// </summary>
        private String l_szFileName;

        /// <summary>
        /// 会社名
        /// </summary>
        private String l_szCompany;

        /// <summary>
        /// 作成日
        /// </summary>
        private Int32 l_szFileDate;

        /// <summary>
        /// 作成時刻
        /// </summary>
        private Int32 l_szFileTime;

        /// <summary>
        /// ファイルタイプ
        /// </summary>
        private Int32 l_nFileType;

        /// <summary>
        /// 拡張データ(任意)
        /// </summary>
        private String l_szKshId;

        /// <summary>
        /// キャンペーンコード
        /// </summary>
        private String l_szKshCode;

        /// <summary>
        /// ファイル情報
        /// </summary>
        private String l_szFileInfo;

        /// <summary>
        /// 管理番号
        /// </summary>
        private String l_szDataID;

        /// <summary>
        /// OSファイル日時
        /// </summary>
        private LatestDataStruct l_stLatestdata;

        /// <summary>
        /// 分割ファイルのサイズ
        /// </summary>
        private Int64 l_nSplitSize;

        /// <summary>
        /// 保存制限フラグ
        /// </summary>
        private Boolean l_bSaveToSadb;

        /// <summary>
        /// 安心データバンクログインフラグ
        /// </summary>
        private Boolean l_bShowSadbLogin;

        /// <summary>
        /// 証憑保存確認フラグ
        /// </summary>
        private Boolean l_bShowBackup;

        /// <summary>
        /// ユーザーログイン成功フラグ
        /// </summary>
        private Boolean l_bIsUserLoggedIn;

        /// <summary>
        /// 利用規約表示フラグ
        /// </summary>
        private Boolean l_bDispLisence;

        /// <summary>
        /// 一覧情報取得
        /// </summary>
        private List<FileDataStruct> l_stFilelist;

        /// <summary>
        /// 同じファイル存在有無　0:存在しない/1:存在する
        /// </summary>
        private Int32 l_nSameFileCount;

        /// <summary>
        /// クラウドID
        /// </summary>
        private string SCloudID;

        /// <summary>
        /// 制限ダイアログ表示済みフラグ(True(表示済み)/False(未表示))
        /// </summary>
        public bool ShowLimitDlgFlg;

        /// <summary>
        /// 制限ダイアログへの遷移前処理[認証][SendFile][GetFileList][GetFile][CheckFileExist][GetFileOneDataList][GetFileURLData][DelFile]
        /// </summary>
        private Method FromMethod;

        /// <summary>
        /// プログレスバー用フォーム
        /// </summary>
        private ClProgressForm l_Progress;

        /// <summary>
        /// プログレスバーの値の最大値
        /// </summary>
        private Int32 l_Progress_MaxVal;

        /// <summary>
        /// プログレスバーの値の最小値
        /// </summary>
        private Int32 l_Progress_MinVal;

        /// <summary>
        /// プログレスバーの表示モード　１:最大・最小値を設定した場合　　
        /// </summary>
        private Int32 l_Progress_Mode;

        /// <summary>
        /// プログレスバーの現在値
        /// </summary>
        private Double l_Progress_CurVal;

        /// <summary>
        /// 認証・追加ログイン機能用管理フラグ
        /// </summary>
        private Int32 l_Auth_Mode;

        #endregion

        #region "プロパティ定義"

        /// <summary>
        /// 親ウィンドウハンドル
        /// </summary>
        public Int64 ParentWnd
        {
            get { return l_pParentwnd; }
            set { l_pParentwnd = value; }
        }

        /// <summary>
        /// シリアルキー
        /// </summary>
        public String SerialKey
        {
            get { return l_szSerialkey; }
            // Normalizes the key by removing every hyphen and lower-casing it, so "AB-12-CD" is
            // stored as "ab12cd". A null value throws here, because Replace is called on it; this
            // also applies when _ReadDatFile, _AddUser or _Login assign through this setter.
            set { l_szSerialkey = value.Replace("-", "").ToLower(); }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public String Password
        {
            get { return l_szPassword; }
            set { l_szPassword = value; }
        }

        /// <summary>
        /// ユニークキー(管理キー)
        /// </summary>
        public String RowKey
        {
            get { return l_szRowKey; }
            set { l_szRowKey = value; }
        }

        /// <summary>
        /// 製品情報
        /// </summary>
        public String ProductInfo
        {
            get { return l_szProductInfo; }
            set
            {
                l_szProductInfo = value;
                // Stored upper-cased, so "abc" and "ABC" send the same product value to every
                // service call. As with SerialKey, a null value throws here.
                l_szProductInfo = l_szProductInfo.ToUpper();
            }
        }

        /// <summary>
        /// ファイルパス 
        /// </summary>
        public String FromFilePath
        {
            get { return l_szfromFilePath; }
            set { l_szfromFilePath = value; }
        }


        /// <summary>
        /// ファイルパス 
        /// </summary>
        public String ToFilePath
        {
            get { return l_toFilePath; }
            set { l_toFilePath = value; }
        }

        /// <summary>
        /// ファイル名
        /// </summary>
        public String FileName
        {
            get { return l_szFileName; }
            set { l_szFileName = value; }
        }

        /// <summary>
        /// 会社名
        /// </summary>
        public String Company
        {
            get { return l_szCompany; }
            set { l_szCompany = value; }
        }

        /// <summary>
        /// 作成日
        /// </summary>
        public Int32 FileDate
        {
            get { return l_szFileDate; }
            set { l_szFileDate = value; }
        }

        /// <summary>
        /// 作成時刻
        /// </summary>
        public Int32 FileTime
        {
            get { return l_szFileTime; }
            set { l_szFileTime = value; }
        }

        /// <summary>
        /// ファイルタイプ
        /// </summary>
        public Int32 FileType
        {
            get { return l_nFileType; }
            set { l_nFileType = value; }
        }

        /// <summary>
        /// 拡張データ(任意)
        /// </summary>
        public String KshId
        {
            get { return l_szKshId; }
            set { l_szKshId = value; }
        }

        /// <summary>
        /// キャンペーンコード
        /// </summary>
        public String KshCode
        {
            get { return l_szKshCode; }
            set { l_szKshCode = value; }
        }

        /// <summary>
        /// ファイル情報
        /// </summary>
        public String FileInfo
        {
            get { return l_szFileInfo; }
            set { l_szFileInfo = value; }
        }

        /// <summary>
        /// 管理番号
        /// </summary>
        public String DataID
        {
            get { return l_szDataID; }
            set { l_szDataID = value; }
        }

        /// <summary>
        /// 最新チェック用データ
        /// </summary>
        public LatestDataStruct LatestData
        {
            get { return l_stLatestdata; }
            set { l_stLatestdata = value; }
        }

        /// <summary>
        /// 送信ファイルサイズ
        /// </summary>
        public Int64 SplitSize
        {
            // Chunk size in bytes for uploads; _FileToBinary uses 100000 instead whenever this is
            // zero or negative.
            get { return l_nSplitSize; }
            set { l_nSplitSize = value; }
        }

        /// <summary>
        /// 安心データバンク送信許可フラグ
        /// </summary>
        public Boolean SaveToSadb
        {
            get { return l_bSaveToSadb; }
            set { l_bSaveToSadb = value; }
        }

        /// <summary>
        /// 安心データバンクログインフラグ
        /// </summary>
        public Boolean ShowSadbLogin
        {
            get { return l_bShowSadbLogin; }
            set { l_bShowSadbLogin = value; }
        }

        /// <summary>
        /// 証憑保存確認フラグ
        /// </summary>
        public Boolean ShowBackup
        {
            get { return l_bShowBackup; }
            set { l_bShowBackup = value; }
        }

        /// <summary>
        /// ユーザーログイン状態フラグ
        /// </summary>
        public Boolean IsUserLoggedIn
        {
            get { return l_bIsUserLoggedIn; }
            set { l_bIsUserLoggedIn = value; }
        }

        /// <summary>
        /// 利用規約表示フラグ
        /// </summary>
        public Boolean IsDispLisence
        {
            get { return l_bDispLisence; }
            set { l_bDispLisence = value; }
        }

        /// <summary>
        /// プログレスバーの値の最大値
        /// </summary>
        public Int32 Progress_MaxVal
        {
            get { return l_Progress_MaxVal; }
            set { l_Progress_MaxVal = value; }
        }

        /// <summary>
        /// プログレスバーの値の最小値
        /// </summary>
        public Int32 Progress_MinVal
        {
            get { return l_Progress_MinVal; }
            set { l_Progress_MinVal = value; }
        }

        /// <summary>
        /// プログレスバーの表示モード
        /// １：開始から終了までの分割遅延時間分をプログレスバーの最大値から最小値の幅で進める
        /// </summary>
        public Int32 Progress_Mode
        {
            // 0 makes uploads and existence checks fill the progress bar from 0 to 100 and close
            // it when done; any other value spreads the work between Progress_MinVal and
            // Progress_MaxVal and can leave the form open for a later step. EndProgress resets it
            // to 0.
            get { return l_Progress_Mode; }
            set { l_Progress_Mode = value; }
        }

        /// <summary>
        /// 認証・追加ログイン機能用管理フラグプロパティ
        /// </summary>
        public Int32 Auth_Mode
        {
            // Read once and reset to 0 by the next _DoRsltProc call, so a value of 1 only enables
            // the Yes/No/Cancel confirmation for the first service result processed after it is
            // set.
            get { return l_Auth_Mode; }
            set { l_Auth_Mode = value; }
        }

        #endregion

        #region "メソッド定義"

        // コンストラクタ
        public ClCSAccess()
        {
            // Every property starts empty or zero through its own setter, so SerialKey and
            // ProductInfo normalize empty strings here. FileType defaults to 1 and ToFilePath to
            // null, so downloads need ToFilePath set before they write.
            ParentWnd = 0;
            SerialKey = String.Empty;
            Password = String.Empty;
            FromFilePath = String.Empty;
            ToFilePath = null;
            ProductInfo = String.Empty;
            l_stFilelist = null;
            // The list exists from the start, so GetListCount returns 0 and GetOneFileData returns
            // an empty struct before any GetFileList call.
            l_stFilelist = new List<FileDataStruct>();
            l_stFilelist.Clear();
            FileName = String.Empty;
            Company = String.Empty;
            FileDate = 0;
            FileTime = 0;
            FileType = 1;
            KshId = String.Empty;
            KshCode = String.Empty;
            FileInfo = String.Empty;
            DataID = String.Empty;
            SplitSize = 0;
            LatestData = new LatestDataStruct();
            l_nSameFileCount = 0;
            SaveToSadb = false;
            ShowSadbLogin = false;
            ShowBackup = false;
            IsUserLoggedIn = false;
            SCloudID = string.Empty;
            ShowLimitDlgFlg = false;
            FromMethod = null;
            l_Progress = null;
            l_Progress_Mode = 0;
            l_Progress_MinVal = 0;
            l_Progress_MaxVal = 0;
            l_Progress_CurVal = 0.0;
            // With Auth_Mode at 0, _DoRsltProc shows no user-confirmation dialog until a caller
            // sets it to 1.
            l_Auth_Mode = 0;
            IsDispLisence = false;
        }

        /// <summary>
        /// ユーザー認証サービス
        /// SerialKeyをプロパティに設定後実行
        /// </summary>
        public string Authenticate()
        {
            // Authenticates SerialKey/Password with the service and returns a "code|text" string:
            // 001 success, 002 user cancel, 003 credentials changed during the dialogs, 999 for
            // exceptions or service errors. Dialogs opened by _DoRsltProc may change the
            // credentials and then ask for another round.
            CSAMS clws = new CSAMS();
            String szRt = String.Empty;
            String szRtPre = String.Empty;
            bool bRt = false;
            String szCSAMSCode = string.Empty;
            String szAlert = String.Empty;

            // 制限ダイアログ遷移用
            FromMethod = new Method(this.Authenticate);

            // シリアルナンバーがない場合はログインフォーム表示
            if (String.IsNullOrEmpty(SerialKey))
            {
                // With no serial key, the service is not called at all. Only the login dialog
                // runs, and the result is 001 if the user confirms it or 002 if they cancel.
                bRt = _Login(false);
                if (bRt)
                {
                    szRt = String.Format("001|正常終了");
                }
                else
                {
                    szRt = String.Format("002|処理中断");
                }
                return szRt;
            }


            // Repeats the service call while _DoRsltProc returns false. That happens after a
            // registration or login dialog has supplied new credentials, or when the reply has an
            // unexpected shape, so each round re-encrypts the current Password.
            do
            {
                // サービス呼出
                try
                {
                    // The plain Password stays in the property; only this AESEncrypt result, made
                    // with a fixed passphrase, is sent to the service.
                    String szPassword = AESEncrypt.EncryptString(Password, "YOUR_AES_PASSPHRASE");
                    // シリアルナンバー・パスワード保存用
                    l_szSerialkey_bak = SerialKey;
                    // The serial and password exactly as sent are kept here. If a dialog later
                    // changes SerialKey or Password, _CheckChangeUserInfo compares against these
                    // copies and the success result becomes "003|利用者情報変更".
                    l_szPassword_bak = Password;
                    SCloudUserStruct stSCloudUserData;
                    // The service also returns an ID and the registered user's company and name.
                    // The ID is sent again on every later call and saved by SaveSettings.
                    szRt = clws.Authenticate(SerialKey, szPassword, SCloudID, out stSCloudUserData, out szCSAMSCode);
                    // The ID from the service replaces the stored one, so later calls in this
                    // object and the next SaveSettings use it.
                    if (SCloudID != szCSAMSCode)
                        SCloudID = szCSAMSCode;

                    // A confirmation text naming the registered company, person and serial is
                    // built only when the service knows a company or name. _DoRsltProc shows it
                    // only when Auth_Mode is 1.
                    if (stSCloudUserData.Company != string.Empty || stSCloudUserData.Name != string.Empty)
                    {
                        szAlert = string.Format(
                            "　　会社名　　　　　：{0}\r\n" +
                            "　　氏名　　　　　　：{1}\r\n" +
                            "　　シリアルナンバー：{2}\r\n" +
                            "\r\n" +
                            "上記利用者で「ソリマチ安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n" +
                            "利用しない場合は「キャンセル」を選択してください。"
                            , stSCloudUserData.Company, stSCloudUserData.Name, this.SerialKey);
                    }
                }
                catch (Exception e)
                {
                    // An exception from the service call ends the loop at once with a 999 result
                    // carrying the exception message; no dialog is shown.
                    szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                    return szRt;
                }

                szRtPre = szRt;
                // The confirmation text is passed only from this caller, so Authenticate is the
                // only operation that can show the Yes/No/Cancel user choice.
                bRt = _DoRsltProc(szRtPre, out szRt, szAlert);

            } while (!bRt);

            return szRt;
        }

        /// <summary>
        /// ユーザー情報　存在確認サービス
        /// SerialKeyをプロパティに設定後実行
        /// </summary>
        public string IsExistUser()
        {
            // Asks the service whether the current SerialKey is registered. The raw service reply
            // is returned without going through _DoRsltProc, so no dialogs appear and the caller
            // gets the service's own pipe format.
            CSAMS clws = new CSAMS();
            String szRt = String.Empty;

            try
            {
                szRt = clws.IsExistUser(this.SerialKey, 4, true);
            }
            catch (Exception e)
            {
                // Only an exception is turned into this class's "999|異常終了|message" form.
                szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                return szRt;
            }

            return szRt;
        }

        /// <summary>
        /// サーバーに送信するファイルを分割し保存する
        /// </summary>
        public string SendFile()
        {

            // Entry point for uploads. It cuts FromFilePath into chunks, prepares the icon image,
            // and hands both to SendFileProcess through the l_LstbyData and l_mem fields.
            // SendFileProcess needs this setup, so calling it on its own skips these steps.
            String szRt = String.Empty;
            String szRtPre = String.Empty;
            Boolean bRt = false;

            // 制限ダイアログ遷移用
            FromMethod = new Method(this.SendFile);

            // ファイルの分割
            l_LstbyData = new List<byte[]>();
            // A read failure already comes back as "999|異常終了|message" from _FileToBinary, so the
            // prefix is added twice in this result.
            bRt = _FileToBinary(out l_LstbyData, out szRt);
            if (!bRt)
            {
                szRt = String.Format("999|異常終了|" + "{0}", szRt);
                return szRt;
            }

            // アイコンイメージ取得
            Bitmap icon;
            // The icon is chosen only by the lower-cased extension: ".cab" and ".pdf" get their
            // own resource images, and any other extension, including none, gets IconNone.
            switch (Path.GetExtension(FromFilePath).ToLower())
            {
                case ".cab":
                {
                    icon = Properties.Resources.IconCAB;
                    break;
                }
                case ".pdf":
                {
                    icon = Properties.Resources.IconPDF;
                    break;
                }
                default:
                {
                    icon = Properties.Resources.IconNone;
                    break;
                }
            }
            l_mem = new System.IO.MemoryStream();
            // The icon is stored as PNG bytes in a new MemoryStream for every upload.
            // SendFileProcess sends these bytes Base64-encoded with each chunk.
            icon.Save(l_mem, System.Drawing.Imaging.ImageFormat.Png);

            // A zero-length file produces no chunks, so nothing is sent and the empty string left
            // by _FileToBinary is returned.
            if (l_LstbyData.Count > 0)
            {
                szRt = SendFileProcess();
            }

            return szRt;
        }

        public string SendFileProcess()
        {
            // Sends each chunk in l_LstbyData with a shared timestamp, a sequence number, the
            // chunk count and the total size, updating the progress form as it goes. It stops
            // early on an error, a user cancel, or a _DoRsltProc result of false, and asks the
            // service to discard the partial upload where shown.
            String szRt = String.Empty;
            String szRtPre = String.Empty;
            Boolean bRt = false;

            // プログレスバーの割合
            double dProgVal = 0;
            // ファイルサイズ取得
            System.IO.FileInfo fileInfo = new FileInfo(l_szfromFilePath);
            // The size is read again from the file on disk, not summed from the chunks, and is
            // sent as text with every chunk.
            Int64 iSize = fileInfo.Length;
            // モードによって、プログレスバー分割を割る
            if (l_Progress_Mode == 0)
            {
                // In mode 0 the whole 0–100 bar is shared out evenly, e.g. 4 chunks advance it by
                // 25 each: 25, 50, 75, 100.
                dProgVal = 100.0 / l_LstbyData.Count;
            }
            else
            {
                // In other modes only the Min–Max span is shared out, e.g. Min 20, Max 60 and 4
                // chunks advance by 10 each, from 20 to 60. The value is a double, so fractional
                // steps accumulate before truncation.
                dProgVal = (double)(l_Progress_MaxVal - l_Progress_MinVal) / l_LstbyData.Count;
            }

            l_Progress_CurVal = l_Progress_MinVal;
            // This creates the form only if none is open, so a form left by an earlier mode-1 step
            // is reused rather than duplicated.
            StartProgress();

            // ファイル送信

            Int32 iSeq = 1;
            String szDataID = DataID;
            // The FileInfo text is sent as Base64 of its UTF-16 bytes; GetFileList decodes it the
            // same way.
            String szFileInfo = Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(FileInfo));
            String szIconData = Convert.ToBase64String(l_mem.ToArray());
            String szKshId = KshId;
            // One UTC timestamp is taken before the loop so that every chunk of this upload
            // carries the same registration time.
            DateTime dtRegisterTime = DateTime.UtcNow;
            String szPassword = AESEncrypt.EncryptString(Password, "YOUR_AES_PASSPHRASE");

            // サービス呼出
            CSAMS clws = new CSAMS();
            // Chunks are sent in list order, and iSeq numbers them from 1, with the total count
            // sent each time. For example, a 250000-byte file with the default chunk size is sent
            // as 1/3, 2/3 and 3/3.
            foreach (byte[] tmpbyData in l_LstbyData)
            {
                try
                {
                    szRt = clws.SendFile(
                        SerialKey
                        , szPassword
                        , SCloudID
                        , ProductInfo
                        , FileName
                        , dtRegisterTime
                        , true
                        , Company
                        , FileDate
                        , true
                        , FileTime
                        , true
                        , FileType
                        , true
                        , KshCode
                        , szKshId
                        , szDataID
                        , szFileInfo
                        , tmpbyData
                        , tmpbyData.Length.ToString()
                        , iSeq
                        , true
                        , l_LstbyData.Count
                        , true
                        , szIconData
                        , iSize.ToString()
                        , 4
                        , true
                        );
                }
                catch (Exception e)
                {
                    // An exception from one chunk closes the progress form and shows the
                    // server-busy warning. No CancelSendFile call is made on this path, unlike the
                    // error path below.
                    szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                    // プログレスバー
                    l_Progress.SetProgressValue(100, "エラー", "ソリマチ安心データバンクへファイルを保存しています...");
                    EndProgress();
                    // エラーメッセージ表示
                    IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
                    System.Windows.Forms.MessageBox.Show(owinObject, "ファイルの更新に失敗しました。\r\nファイルのアップロード等は正常に行われていません。\r\n現在、ソリマチ安心データバンクのサーバーが混み合っている可能性がありますので、しばらく経ってから再度実行してください。", "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return szRt;
                }


                // プログレスバーの割合
                l_Progress_CurVal = l_Progress_CurVal + dProgVal;
                // プログレスバー
                l_Progress.SetProgressValue((int)l_Progress_CurVal, Path.GetFileName(FromFilePath), "ソリマチ安心データバンクへファイルを保存しています...");
                // Lets the progress form repaint and register a press of its cancel button before
                // the result is checked.
                Application.DoEvents();

                szRtPre = szRt;
                // Unlike the looping callers, a false result here is not retried: it ends the
                // upload just like a cancel or an error.
                bRt = _DoRsltProc(szRtPre, out szRt);
                // キャンセルの場合
                if (szRt.StartsWith("002|処理中断") || szRt.StartsWith("999|") || !bRt)
                {
                    // エラーの場合
                    if (szRt.IndexOf("999|異常終了") != -1)
                    {
                        // エラーメッセージ表示
                        IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
                        // Only error results show the warning and ask the service to cancel the
                        // partial upload; a "002" result from a dialog ends quietly.
                        System.Windows.Forms.MessageBox.Show(owinObject, "ファイルの更新に失敗しました。\r\nファイルのアップロード等は正常に行われていません。\r\n現在、ソリマチ安心データバンクのサーバーが混み合っている可能性がありますので、しばらく経ってから再度実行してください。", "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        
                        clws.CancelSendFile(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, FileName);
                    }
                    EndProgress();
                    return szRt;
                }
                // The sequence number only advances after a chunk was accepted, so the next chunk
                // gets the following number.
                iSeq += 1;
                //AN対策　他ダイアログが表示されてる際にサーバへ送信するのを防ぐためのYieldを呼ぶ
                Application.DoEvents();

                // The form's cancel button sets its DialogResult. Checking it between chunks means
                // a cancel takes effect only after the current chunk has finished.
                if (l_Progress.DialogResult == DialogResult.Cancel)
                {
                    // 要素削除　送信分は保存されないので、次回送信時に再度初回から送信するためです
                    IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
                    System.Windows.Forms.MessageBox.Show(owinObject, "「ソリマチ安心データバンク」へのファイルの保存をキャンセルしました。", "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    szRt = "002|処理中断";
                    // The service is told to drop the chunks already sent, so a later upload of
                    // the same file starts again from chunk 1.
                    clws.CancelSendFile(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, FileName);
                    break;
                }

            }

            // After a mode-1 upload that was not cancelled, the form stays open with
            // l_Progress_CurVal at Max. The caller must close it later with EndProgress or a
            // mode-0 step.
            if (l_Progress_Mode == 0 || l_Progress.DialogResult == DialogResult.Cancel)
            {
                EndProgress();
            }

            return szRt;
        }


        /// <summary>
        /// ファイル削除サービス
        /// SerialKey,ProductInfo,FileType,FileNameをプロパティに設定後実行
        /// </summary>
        public string DelFile()
        {
            // Deletes FileName of the given product and type on the service. There is no loop
            // here; a retry happens through the recursive call below.
            String szErr = String.Empty;
            String szRt = String.Empty;

            // 制限ダイアログ遷移用
            FromMethod = new Method(this.DelFile);

            // サービス呼出
            CSAMS clws = new CSAMS();

            // Lets pending window messages run before the blocking delete call.
            String szPassword = AESEncrypt.EncryptString(Password, "YOUR_AES_PASSPHRASE");
            Application.DoEvents();
            try
            {
                szErr = clws.DeleteFile(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, FileName);
                // _DoRsltProc returns false with its default "001" result only after a
                // registration or login dialog succeeded, or for a reply status other than OK/NG.
                // In those cases the delete is tried again, with the new credentials.
                if (!_DoRsltProc(szErr, out szRt) && szRt.StartsWith("001|"))
                {
                    // Each recursion re-encrypts Password and starts over, so every successful
                    // dialog adds one more delete attempt.
                    return DelFile();
                }
            }
            catch (Exception e)
            {
                szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                return szRt;
            }

            return szRt;
        }


        /// <summary>
        /// ファイル一覧取得サービス(バックアップのみ)
        /// SerialKey,ProductInfo,FileTypeをプロパティに設定後実行
        /// </summary>
        public string GetFileList()
        {
            // Fills l_stFilelist with the stored entries for the current product and type. It
            // retries the call while _DoRsltProc returns false, then reads the JSON list only when
            // the service flag is exactly "TRUE". Read the results with GetListCount and
            // GetOneFileData.
            String szErr = String.Empty;
            String szRt = String.Empty;

            // メンバ変数初期化
            l_stFilelist.Clear();

            // サービス呼出
            CSAMS clws = new CSAMS();
            String szFlag = string.Empty;
            String szGetFileInfo = string.Empty;

            String szRtPre = String.Empty;
            Boolean bRt = false;

            // 制限ダイアログ遷移用
            FromMethod = new Method(this.GetFileList);

            do
            {
                String szPassword = AESEncrypt.EncryptString(Password, "YOUR_AES_PASSPHRASE");
                try
                {
                    // The service returns a flag and a JSON string as separate out values; the
                    // returned string only carries the status.
                    szRt = clws.GetFileList(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, out szFlag, out szGetFileInfo);
                }
                catch (Exception e)
                {
                    szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                    return szRt;
                }

                szRtPre = szRt;
                // Any true result ends the loop, including error and cancel results. The entries
                // are then parsed only if the flag says so.
                bRt = _DoRsltProc(szRtPre, out szRt);

            } while (!bRt);


            // 成功時
            if (String.Compare(szFlag, "TRUE") == 0)
            {
                // A flag other than "TRUE" leaves the list empty, because it was cleared at the
                // start, and returns the processed status.
                try
                {
                    // JSON文字列よりオブジェクトに変換
                    List<FileInfoTable> fts = (List<FileInfoTable>)JsonConvert.DeserializeObject(szGetFileInfo, typeof(List<FileInfoTable>)); //JSONで保存して読み込んだファイルをオブジェクトに変換

                    // 結果データを格納
                    foreach (FileInfoTable result in fts)
                    {
                        FileDataStruct dataStruct = new FileDataStruct();
                        dataStruct.RowKey = result.szRowKey;
                        dataStruct.FileName = result.szName;
                        dataStruct.Company = result.szCompany;
                        // Date, time and type arrive as strings; Convert.ToInt32 throws on
                        // non-numeric text, which sends the whole list to the catch below.
                        dataStruct.FileDate = Convert.ToInt32(result.szFileDate);
                        dataStruct.FileTime = Convert.ToInt32(result.szFileTime);
                        dataStruct.FileType = Convert.ToInt32(result.szType);
                        dataStruct.KshCode = result.szKshCode;
                        dataStruct.KshId = result.szKshId;
                        dataStruct.DataID = result.szDataId;
                        // Reverses the Base64-of-UTF-16 encoding that SendFileProcess applies to
                        // FileInfo.
                        dataStruct.FileInfo = Encoding.Unicode.GetString(Convert.FromBase64String(result.szFileInfo));
                        l_stFilelist.Add(dataStruct);
                    }
                }
                catch (Exception e)
                {
                    // A failure partway through clears the entries added so far, so callers never
                    // see a partial list.
                    l_stFilelist.Clear();
                    szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                    return szRt;
                }
            }

            return szRt;
        }


        /// <summary>
        /// ファイル取得サービス(バックアップのみ)
        /// SerialKey,ProductInfo,FileType,FileNameをプロパティに設定後実行
        /// </summary>
        public string GetFile()
        {
            // Downloads FileName in one service call and writes it to ToFilePath. A local progress
            // form, not l_Progress, shows a fixed 50 while the call runs, and the call is repeated
            // until _DoRsltProc accepts a result or the user cancels.
            String szErr = String.Empty;
            String szRt = String.Empty;

            String szRtPre = String.Empty;
            Boolean bRt = false;

            // 制限ダイアログ遷移用
            FromMethod = new Method(this.GetFile);

            // サービス呼出
            CSAMS clws = new CSAMS();
            Byte[][] szGetFileData = null;

            // All dialogs and the progress form are owned by the host window identified by
            // ParentWnd.
            IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
            //Messageboxを表示しない為の、Timer付属プログレス表示
            ClProgressForm frmPrg = new ClProgressForm();
            // This form uses a 1–100 range, while StartProgress uses 0–100.
            frmPrg.SetProgressMaxMinValue(1, 100);

            frmPrg.Show(owinObject);
            Application.DoEvents();

            do
            {
                String szPassword = AESEncrypt.EncryptString(Password, "YOUR_AES_PASSPHRASE");
                try
                {
                    // The bar is set to 50 before every attempt; it does not show real download
                    // progress.
                    frmPrg.SetProgressValue(50, this.FileName, "ソリマチ安心データバンクのファイルを取得しています...");
                    Application.DoEvents();

                    // The file arrives as an array of chunks through an out value, which may stay
                    // null if the service does not set it.
                    szRt = clws.GetFile(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, this.FileName, out szGetFileData);
                }
                catch (Exception e)
                {
                    szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                    frmPrg.SetProgressValue(100, "エラー", "ソリマチ安心データバンクのファイルを取得しています...");
                    if (frmPrg != null)
                    {
                        frmPrg.Close();
                        frmPrg.Dispose();
                    }
                    return szRt;
                }

                szRtPre = szRt;
                bRt = _DoRsltProc(szRtPre, out szRt);
                // A true result, including an error or "002", leaves the loop. A false result
                // repeats the call unless the cancel button has been pressed.
                if (bRt)
                {
                    break;
                }

                Application.DoEvents();
            } while (frmPrg.DialogResult != DialogResult.Cancel);
            // The loop only ends without a true result when the user pressed cancel, so this
            // reports a cancel.
            if (!bRt)
            {
                szRt = "002|処理中断";
            }

            if (frmPrg != null)
            {
                frmPrg.Close();
                frmPrg.Dispose();
            }

            // Data is written only for a 001 or 003 result that came with chunks; every other
            // outcome returns the status without touching ToFilePath.
            if (!bRt || (!szRt.StartsWith("001|") && !szRt.StartsWith("003|")) || szGetFileData == null)
            {
                return szRt;
            }

            // ファイル書込

            String szErrMsg = String.Empty;

            // Writes the chunks in order into ToFilePath, replacing any existing file.
            bRt = _BinaryToFile(szGetFileData, out szErrMsg);

            if (!bRt)
            {
                // A write failure returns "999|異常終了|" followed by the target path, not the
                // download status.
                return szErrMsg;
            }

            return szRt;

        }

        public string GetFileDirect()
        {
            // Downloads FileName in pieces. It first asks the service for a list of piece
            // references, then fetches each reference with its own retry loop, collects the pieces
            // in order, and writes them to ToFilePath unless the user cancelled.
            String szErrMsg = String.Empty;
            String szRt = String.Empty;

            String szRtPre = String.Empty;
            Boolean bRt = false;

            // 制限ダイアログ遷移用
            FromMethod = new Method(this.GetFileDirect);

            // サービス呼出
            CSAMS clws = new CSAMS();
            var szGetFileData = new List<byte[]> { };
            szGetFileData.Clear();

            // The password is encrypted once here and reused for every piece request.
            String szPassword = AESEncrypt.EncryptString(Password, "YOUR_AES_PASSPHRASE");

            IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
            //Messageboxを表示しない為の、Timer付属プログレス表示
            ClProgressForm frmPrg = new ClProgressForm();
            frmPrg.SetProgressMaxMinValue(1, 100);
            // The progress form is a top-level window so it stays separate from the host while the
            // pieces download.
            frmPrg.TopLevel = true;

            frmPrg.Show(owinObject);
            Application.DoEvents();

            string[] szGetURLList = null;
            try
            {
                frmPrg.SetProgressValue(5, this.FileName, "ソリマチ安心データバンクのファイルを取得しています...");
                Application.DoEvents();

                // The status of this list request is not passed to _DoRsltProc; the reference list
                // is used directly.
                szRt = clws.GetFileOneDataList(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, FileName, out szGetURLList);
            }
            catch (Exception e)
            {
                szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                frmPrg.SetProgressValue(100, "エラー", "ソリマチ安心データバンクのファイルを取得しています...");
                if (frmPrg != null)
                {
                    frmPrg.Close();
                    frmPrg.Dispose();
                }
                return szRt;
            }

            // The first 5 points of the bar cover the list request, and the other 95 are shared
            // out across the pieces.
            int listCount = szGetURLList.Length;
            int iSeq = 1;
            // For example, 5 references give 19 points each, moving the bar 24, 43, 62, 81, 100 if
            // each piece succeeds at the first attempt.
            double dProgVal = (95.0 / listCount);
            double dTotalVal = 5.0;

            // References are fetched in list order, and pieces are appended in the same order, so
            // the written file keeps that order.
            foreach (var tmpURL in szGetURLList)
            {
                Application.DoEvents();
                // A cancel pressed while the previous piece was downloading is noticed here,
                // before the next request.
                if (frmPrg.DialogResult == DialogResult.Cancel)
                {
                    szRt = "002|処理中断";
                    break;
                }
                byte[] szGetURLData = null;
                // Each piece is retried while _DoRsltProc returns false. Each attempt, including
                // retries, advances the bar by one step.
                do
                {
                    try
                    {
                        szRt = clws.GetFileURLData(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, this.FileName, tmpURL, out szGetURLData);
                    }
                    catch (Exception e)
                    {
                        szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                        if (frmPrg != null)
                        {
                            frmPrg.Close();
                            frmPrg.Dispose();
                        }
                        return szRt;
                    }
                    // The increment happens on every attempt, so retries can push the value past
                    // 100.
                    dTotalVal += dProgVal;
                    frmPrg.SetProgressValue((int)dTotalVal, this.FileName, "ソリマチ安心データバンクのファイルを取得しています...");
                    Application.DoEvents();

                    szRtPre = szRt;
                    // Any true result, including an error, ends the retry loop, and the piece from
                    // that attempt is added even when it is null.
                    bRt = _DoRsltProc(szRtPre, out szRt);
                } while (!bRt);

                // Pieces are kept in memory until all have been fetched; nothing is written to
                // disk before the loop ends.
                szGetFileData.Add(szGetURLData);
                iSeq += 1;
                Application.DoEvents();
                if (frmPrg.DialogResult == DialogResult.Cancel)
                {
                    szRt = "002|処理中断";
                    break;
                }
            }


            if (frmPrg != null)
            {
                frmPrg.Close();
                frmPrg.Dispose();
            }

            // Only a cancel stops the write. The status string is compared in full, so "002"
            // results with a suffix do not match.
            if (szRt == "002|処理中断")
            {
                return szRt;
            }

            // ファイル書込

            bRt = _BinaryToFile(szGetFileData, out szErrMsg);

            // A write failure returns the path-bearing 999 message instead of the download status.
            if (!bRt)
            {
                return szErrMsg;
            }

            return szRt;
        }

        public string CheckLatestData()
        {
            // Shows an informational message box, then sets LatestData.OSFile to 0 or 1 by
            // comparing FileDate with a fixed value and stores fixed date and time values. No
            // service call is made, and the result is always "003|利用者情報変更".
            IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
            System.Windows.Forms.MessageBox.Show(owinObject, "最新チェックの実行", "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Information);

            if (l_szFileDate > 20120126)
            {
                //OSのファイルのほうが新しい場合
                l_stLatestdata.OSFile = 0;
                l_stLatestdata.FileDate = 20120126;
                l_stLatestdata.FileTime = 120545;
            }
            else
            {
                if (l_szFileDate > 20120126 && l_szFileTime > 120545)
                {
                    //OSファイルの日時が新しい場合
                    l_stLatestdata.OSFile = 0;
                    l_stLatestdata.FileDate = 20120126;
                    l_stLatestdata.FileTime = 120545;
                }
                else
                {
                    //サーバーのファイルのほうが新しい場合
                    l_stLatestdata.OSFile = 1;
                    l_stLatestdata.FileDate = 20120126;
                    l_stLatestdata.FileTime = 120545;
                }
            }


            return "003|利用者情報変更";
        }



        /// <summary>
        /// ファイル情報数を返す
        /// GetFileList実行後実行
        /// </summary>
        public Int32 GetListCount()
        {
            // Counts the entries kept by the last GetFileList; a failed or flag-false listing
            // leaves it at 0.
            return l_stFilelist.Count;
        }

        /// <summary>
        /// ファイル情報を１件づつ返す
        /// GetFileList実行後実行
        /// </summary>
        public FileDataStruct GetOneFileData(Int32 index)
        {
            // An index past the end yields a new default FileDataStruct instead of an exception. A
            // negative index passes this check and makes ElementAt throw.
            if (index < l_stFilelist.Count)
            {
                return l_stFilelist.ElementAt(index);
            }
            else
            {
                FileDataStruct st = new FileDataStruct();
                return st;
            }
        }

        /// <summary>
        /// ファイル存在確認サービス
        /// SerialKey,ProductInfo,FileType,FileNameをプロパティに設定後実行
        /// </summary>
        public string CheckFileExist()
        {
            // Asks the service whether FileName exists for the current product and type. The
            // answer is stored as 0 or 1 for GetSameFileCount, and l_Progress is shown during the
            // single call.
            String szErr = String.Empty;
            String szRt = String.Empty;

            String szRtPre = String.Empty;
            Boolean bRt = false;

            // メンバ変数初期化
            l_nSameFileCount = 0;

            // 制限ダイアログ遷移用
            FromMethod = new Method(this.CheckFileExist);

            // サービス呼出
            CSAMS clws = new CSAMS();
            String szFlag = string.Empty;

            // The encrypted password is computed once because the loop below runs only once.
            String szPassword = AESEncrypt.EncryptString(Password, "YOUR_AES_PASSPHRASE");

            // プログレスバーの割合
            double dProgVal = 0;
            // Reuses a form left open by a mode-1 upload, so an upload and its check can share one
            // bar.
            StartProgress();
            // モードによって、プログレスバー分割を割る
            if (l_Progress_Mode == 0)
            {
                // In mode 0 the single step fills the whole bar.
                dProgVal = 100.0;
            }
            else
            {
                // In other modes the single step covers the whole Min–Max span, e.g. Min 60, Max
                // 100 moves the bar from 60 to 100 in one step.
                dProgVal = (l_Progress_MaxVal - l_Progress_MinVal);
            }
            l_Progress_CurVal = l_Progress_MinVal;

            do
            {
                try
                {
                    // The bar jumps to its end value before the service call rather than after it.
                    l_Progress_CurVal += dProgVal;
                    // プログレスバー
                    l_Progress.SetProgressValue((int)l_Progress_CurVal, FileName, "ソリマチ安心データバンクのファイルを確認しています...");
                    Application.DoEvents();
                    // The flag out value carries the answer; "TRUE" means the file exists.
                    szRt = clws.CheckFileExist(SerialKey, szPassword, SCloudID, ProductInfo, FileType, true, FileName, out szFlag);
                }
                catch (Exception e)
                {
                    szRt = String.Format("999|異常終了|" + "{0}", e.Message);
                    l_Progress.SetProgressValue(100, "エラー", "ソリマチ安心データバンクのファイルを取得しています...");
                    EndProgress();
                    return szRt;
                }
                Application.DoEvents();
                // A cancel pressed during the call discards the answer and returns "002|処理中断",
                // leaving the count at 0.
                if (l_Progress.DialogResult == DialogResult.Cancel)
                {
                    EndProgress();
                    return "002|処理中断";
                }

                // Mode 0 closes the form before the result is processed, so any dialog from
                // _DoRsltProc appears without the progress window. In other modes the form stays
                // open for the caller.
                if (l_Progress_Mode == 0)
                {
                    EndProgress();
                }

                szRtPre = szRt;
                // A false result is not retried here, because the loop always ends after one pass.
                bRt = _DoRsltProc(szRtPre, out szRt);
                // 成功時
                if (bRt && szFlag == "TRUE")
                {
                    // The count is set only when the result was accepted and the flag is "TRUE";
                    // every other outcome keeps the 0 set at the start.
                    l_nSameFileCount = 1;
                }
                // The loop body always runs once; the do/while form only gives the single pass a
                // block to break out of.
                break;
            } while (true);

            return szRt;
        }

        /// <summary>
        /// ファイル存在確認サービス
        /// 実行結果より
        /// 0:存在しない、1:存在する　を返す
        /// </summary>
        public Int32 GetSameFileCount()
        {
            // Reflects only the most recent CheckFileExist call, which resets it to 0 at its
            // start.
            return l_nSameFileCount;
        }

        /// <summary>
        /// 各フラグ・情報をファイルに保存する
        /// </summary>
        public string SaveSettings(string szFilePath)
        {

            Boolean bRt;

            // Returns "999|異常終了" only for an empty or null path; exceptions from the file write
            // are not caught and reach the caller.
            bRt = _WriteDatFile(szFilePath);

            if (!bRt) { return "999|異常終了"; }

            return "001|正常終了";
        }

        /// <summary>
        /// ファイルから各フラグ・情報を読込み、格納する
        /// </summary>
        public string LoadSettings(String szFilePath)
        {

            Boolean bRt;

            // An empty or null path gives "999|異常終了"; a missing file is created with defaults, and
            // read or deserialization exceptions propagate to the caller.
            bRt = _ReadDatFile(szFilePath);

            if (!bRt) { return "999|異常終了"; }


            return "001|正常終了";
        }

        /// <summary>
        /// ファイルのログイン情報をリセットする
        /// </summary>
        public string ResetUserLoggedIn(String szFilePath)
        {
            String szRt = String.Empty;

            // The settings file is rewritten only when the flag was set; otherwise the call
            // succeeds without touching the file.
            if (IsUserLoggedIn)
            {
                // The flag is cleared in memory before saving, so it stays cleared even if the
                // save then fails.
                IsUserLoggedIn = false;

                szRt = SaveSettings(szFilePath);

                if (szRt == "999|異常終了")
                {
                    return szRt;
                }
            }

            return "001|正常終了";
        }

        /// <summary>
        /// バーナリファイル読込
        /// </summary>
        private Boolean _ReadDatFile(string szFilePath)
        {
            // Loads the settings file into the eight persisted properties, creating a default file
            // first when none exists. It returns false only for an empty path.
            if (String.IsNullOrEmpty(szFilePath))
            {
                return false;
            }
            // ファイルが存在しない場合、設定ファイル作成
            if (!System.IO.File.Exists(szFilePath))
            {
                SadbSettings sdNewSadb = new SadbSettings();
                // A newly created file starts with uploads allowed; every other flag keeps the
                // SadbSettings default.
                sdNewSadb.SaveToSadb = true; // SADB送信の許諾をTrueで新規作成
                this._SaveBinary(szFilePath, sdNewSadb);
            }

            // バイナリファイル読込
            SadbSettings SdSettings = this._LoadBinary<SadbSettings>(szFilePath);

            // Goes through the property setters, so SerialKey is normalized again and must not be
            // null in the file.
            SerialKey = SdSettings.SerialKey;
            Password = SdSettings.Password;
            SaveToSadb = SdSettings.SaveToSadb;
            ShowSadbLogin = SdSettings.ShowSadbLogin;
            ShowBackup = SdSettings.ShowBackup;
            IsUserLoggedIn = SdSettings.IsUserLoggedIn;
            SCloudID = SdSettings.SCloudID;
            IsDispLisence = SdSettings.IsDispLisence;

            // Reaching here means the file was both read and mapped. Any failure before this point
            // throws instead of returning false.
            return true;
        }

        /// <summary>
        /// バーナリファイル書込
        /// </summary>
        private Boolean _WriteDatFile(String szFilePath)
        {
            if (String.IsNullOrEmpty(szFilePath))
            {
                return false;
            }

            // Copies the same eight values that _ReadDatFile restores, so the two methods must
            // list the same fields to round-trip.
            SadbSettings SdSettings = new SadbSettings();

            SdSettings.SerialKey = SerialKey;
            SdSettings.Password = Password;
            SdSettings.SaveToSadb = SaveToSadb;
            SdSettings.ShowSadbLogin = ShowSadbLogin;
            SdSettings.ShowBackup = ShowBackup;
            SdSettings.IsUserLoggedIn = IsUserLoggedIn;
            SdSettings.SCloudID = SCloudID;
            SdSettings.IsDispLisence = IsDispLisence;

            // Replaces the whole file each time; fields not copied above are saved with their
            // SadbSettings defaults.
            this._SaveBinary(szFilePath, SdSettings);

            return true;
        }
        #endregion

        #region "共通メソッド定義"

        /// <summary>
        /// バイナリファイルの保存
        /// </summary>
        private void _SaveBinary<T>(string fpath, T target)
        {
            // FileMode.Create truncates an existing file, so a failure during Serialize can leave
            // it incomplete.
            using (var fileStream = new FileStream(fpath, FileMode.Create, FileAccess.Write))
            {
                var binForm = new BinaryFormatter();
                binForm.Serialize(fileStream, target);
            }
        }

        /// <summary>
        /// バイナリファイルの読込
        /// </summary>
        private T _LoadBinary<T>(string fpath)
        {
            using (var fileStream = new FileStream(fpath, FileMode.Open, FileAccess.Read))
            {
                var binForm = new BinaryFormatter();
                // The binder limits what the stream may instantiate to T itself, so a file naming
                // any other type fails with SerializationException instead of loading.
                binForm.Binder = new SettingsBinder(typeof(T));
                return (T)binForm.Deserialize(fileStream);
            }
        }

        /// <summary>
        /// 設定ファイル読込時に復元を許可する型を設定ファイルの型に限定する
        /// </summary>
        private sealed class SettingsBinder : SerializationBinder
        {
            /// <summary>
            /// The only type that BindToType will return.
            /// </summary>
            private readonly Type l_AllowedType;

            public SettingsBinder(Type allowedType)
            {
                l_AllowedType = allowedType;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The match uses the exact, case-sensitive full name and ignores the assembly
                // name, so the same class from a renamed assembly still binds.
                Type type = String.Equals(typeName, l_AllowedType.FullName, StringComparison.Ordinal)
                    ? l_AllowedType
                    : null;
                if (type == null)
                {
                    // Throwing here aborts the whole deserialization, so _LoadBinary never returns
                    // a partly built object.
                    throw new SerializationException("許可されていない型です: " + typeName);
                }
                return type;
            }
        }

        /// <summary>
        ///試行結果の戻り値について処理を行う
        /// </summary>
        private Boolean _DoRsltProc(String szErrMsg, out String strRet, String sMsg = "")
        {
            // Turns a raw "STATUS|x|CODE" service reply into a "code|text" result and shows any
            // dialogs it needs. True means the result is final. False asks a looping caller to
            // call the service again, either because a dialog changed the credentials or because
            // the reply could not be classified.
            Boolean bRt = false;
            Int32 iTmpAuth_Mode = this.l_Auth_Mode;
            // Auth_Mode is consumed here, so setting it to 1 affects only this one result,
            // whichever operation produced it.
            this.l_Auth_Mode = 0;

            // This default stays in place when a successful registration or login dialog falls
            // through to the final return false. DelFile relies on that to decide whether to
            // retry.
            strRet = "001|正常終了";
            IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
            String[] list = szErrMsg.Split('|');
            // The third field may carry "code:message". ErrMsg[1] is the text between its first
            // and second colon.
            String[] ErrMsg = list.Length > 2 ? list[2].Split(':') : null;
            // Any reply that does not split into exactly three pipe-separated fields becomes a 999
            // result with false, so looping callers try again.
            if (list.Length != 3)
            {
                strRet = String.Format("999|異常終了|" + "{0}", list);
                return false;
            }
            // 通信成功時
            if (list[0] == "OK")
            {
                // 成功
                if (list[2] == "S000")
                {
                    // 戻り値情報取得判定
                    bRt = _CheckChangeUserInfo();
                    // 通常終了
                    if (!bRt)
                    {
                        // S000 is success. The result is 003 instead of 001 when the serial or
                        // password differs from the copies Authenticate last sent.
                        strRet = String.Format("001|正常終了");
                    }
                    // 処理中止（シリアル番号・パスワードに変更があった場合）
                    else
                    {
                        strRet = String.Format("003|利用者情報変更");
                    }
                    // The Yes/No/Cancel question appears only when Auth_Mode was 1 and a
                    // confirmation text was passed. No is the default button, so pressing Enter
                    // does not accept the shown user.
                    if(iTmpAuth_Mode == 1 && sMsg != "")
                    {
                        DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(owinObject,
                            sMsg,
                            "ソリマチ安心データバンク",
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2);
                        if (dialogResult == DialogResult.No)
                        {
                            // 安心データバンクのログインダイアログ
                            bRt = _Login(false);
                            // After a successful login for another user, the 001 or 003 result
                            // computed above is kept and true is returned.
                            if (!bRt)
                            {
                                // 処理中止
                                strRet = String.Format("002|処理中断");
                                return true;
                            }
                        }
                        else if (dialogResult == DialogResult.Cancel)
                        {
                            strRet = String.Format("002|処理中断");
                            return true;
                        }
                    }
                    return true;
                }
                // 失敗
                else
                {
                    // Any other code under OK becomes a 999 result with the message part, e.g.
                    // "OK|x|E1:busy" gives "999|異常終了|busy".
                    strRet = String.Format("999|異常終了|" + "{0}", ErrMsg[1]);
                    return true;
                }
            }
            // 通信失敗時
            else if (list[0] == "NG")
            {
                /* ユーザー情報未登録*/
                if (list[2] == "S001" || list[2] == "S001SC")
                {
                    // Unregistered user: the registration dialog runs. On success the code falls
                    // through to return false with the default 001 result, so the caller calls
                    // again with the new credentials.
                    bRt = _AddUser();
                    if (!bRt)
                    {
                        // 中止
                        strRet = String.Format("002|処理中断");
                        return true;
                    }
                    // 処理終了
                }
                /* シリアルキー登録済み・SCloudIDのみ登録の場合（パスワードが未入力） */
                else if (list[2] == "S002")
                {
                    // Password missing for a known serial: the login dialog keeps the current
                    // serial, and success falls through to return false for another call.
                    bRt = _Login(true);
                    if (!bRt)
                    {
                        // 中止
                        strRet = String.Format("002|処理中断");
                        return true;
                    }
                }
                /* 認証エラー */
                else if (list[2] == "S005SC")
                {
                    // The limit dialog is shown at most once per object: after ShowLimitDlgFlg is
                    // set, a later expiry reply shows a warning box and cancels instead.
                    if (this.ShowLimitDlgFlg)
                    {
                        System.Windows.Forms.MessageBox.Show(owinObject, string.Format("お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\r\n継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへのお申込みが必要となります。", "無償"), "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        strRet = String.Format("002|処理中断");
                        return true;
                    }

                    // The limit dialog re-runs the operation in FromMethod, and its result becomes
                    // strRet. This branch then still reaches the final return false, so a looping
                    // caller makes one more call of its own.
                    strRet = _ShowLimitDlg(true);
                }
                /* 認証エラー(有償) */
                else if (list[2] == "S006SC")
                {
                    // Same once-only rule as S005SC, but here the result of re-running the
                    // operation is returned as final.
                    if (this.ShowLimitDlgFlg)
                    {
                        System.Windows.Forms.MessageBox.Show(owinObject, string.Format("お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\r\n継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへのお申込みが必要となります。", "有償"), "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        strRet = String.Format("002|処理中断");
                        return true;
                    }

                    strRet = _ShowLimitDlg(false);
                    return true;
                    // 処理終了
                }
                /* シリアルキー不正登録 */
                else if (list[2] == "S008SC")
                {
                    // Unlike S001, success here returns true with the default 001 result, so the
                    // caller does not call the service again.
                    bRt = _AddUser();
                    if (!bRt)
                    {
                        // 中止
                        strRet = String.Format("002|処理中断");
                        return true;
                    }
                    // 処理終了
                    return true;
                }
                /* 認証エラー(ライセンス停止) */
                else if (list[2] == "S009SC")
                {
                    // Licence stopped: a warning box is shown and the operation is cancelled.
                    System.Windows.Forms.MessageBox.Show(owinObject, "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。", "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    strRet = String.Format("002|処理中断");
                    return true;
                    // 処理終了
                }
                /* 認証エラー データ容量超過  */
                else if (list[2] == "S010")
                {
                    // 処理終了
                    System.Windows.Forms.MessageBox.Show(owinObject, "安心データバンクの容量が不足しているため、安心データバンクへ保存できません。\r\nデータ復元(リストア)の「安心データバンク復元」機能を使って不要なバックアップデータを削除してください。", "ソリマチ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Storage full: a warning box tells the user to delete old backups, and the
                    // operation is cancelled.
                    strRet = String.Format("002|処理中断");
                    return true;
                }
                /* 認証エラー データ容量超過（有償） */
                else if (list[2] == "S010SC" || list[2] == "S011SC")
                {
                    // No dialog is shown; the code is appended, as in "002|処理中断|S010SC", so the
                    // caller can tell which limit applied.
                    strRet = String.Format("002|処理中断|" + "{0}", list[2]);
                    return true;
                }
                /*	対象ファイル　存在しない  */
                else if (list[2] == "M007")
                {
                    // A missing target file gives code 100 instead of an error, so callers can
                    // treat it as an expected outcome.
                    strRet = String.Format("100|取得対象ファイルが存在しない");
                    return true;
                }
                /*その他エラー*/
                else
                {
                    // An unknown NG code uses the service's message when the third field has
                    // exactly one colon, otherwise a generic retry-later text.
                    if (ErrMsg != null && ErrMsg.Length == 2)
                    {
                        strRet = String.Format("999|異常終了|" + "{0}", ErrMsg[1]);
                    }
                    else
                    {
                        strRet = String.Format("999|異常終了|" + "{0}", "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。");
                    }
                    return true;
                }
            }

            // Reached for a status other than OK or NG, and by the S001, S002 and S005SC branches
            // when they fall through.
            return false;
        }



        /// <summary>
        ///利用者追加ダイアログの表示
        /// </summary>
        private Boolean _AddUser()
        {
            // Runs the licence dialog (until it has been accepted once) and then the registration
            // dialog. It returns true only if both end with OK, and on success it adopts the
            // serial, password and ID entered.
            DialogResult dret = DialogResult.Cancel;

            //---------------------------利用規約の表示-------------------------------
            // 利用規約画面表示
            IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
            ClLisenceForm ClLisence;
            // IsDispLisence persists through SaveSettings, so after one acceptance the licence
            // dialog is skipped in later runs as well.
            if (!this.IsDispLisence)
            {
                ClLisence = new ClLisenceForm();
                ClLisence.MainSymbol = this.ProductInfo;
                ClLisence.SerialKey = this.SerialKey;

                // 利用規約の閉じるボタンクリック時は処理を中止する
                dret = ClLisence.ShowDialog(owinObject);
                // Closing the licence dialog any way other than OK abandons registration without
                // showing the registration form.
                if (dret != DialogResult.OK)
                {
                    return false;
                }
                // The flag is set only after acceptance, so a declined licence is shown again next
                // time.
                this.IsDispLisence = true;
                dret = DialogResult.Cancel;
            }
            
            //-----------------------安心データバンク 利用者登録画面-------------------------------
            //利用者情報登録
            ClAddUserForm ClADF = new ClAddUserForm();
            //初期値をセットする
            ClADF.SerialKey = SerialKey;    //シリアル
            // Both password boxes start empty, so the user must always type the password twice,
            // even if one is already stored.
            ClADF.Password1 = "";   //パスワード
            ClADF.Password2 = "";   //確認用パスワード
            ClADF.SCloudID = this.SCloudID;
            //ダイアログの表示
            dret = ClADF.ShowDialog(owinObject);

            //ダイアログでキャンセルされた場合は終了
            if (dret != DialogResult.OK)
            {
                return false;
            }

            // Goes through the SerialKey setter, so the entered serial is normalized; Password1 is
            // taken as the new password.
            this.SerialKey = ClADF.SerialKey;
            this.Password = ClADF.Password1;
            this.SCloudID = ClADF.SCloudID;

            return true;
        }

        /// <summary>
        ///ログインまたは新規利用者情報追加のダイアログの表示
        /// </summary>
        private Boolean _Login(Boolean bUseNowSerialLey = true)
        {
            // Shows the login dialog and adopts what the user enters. If the user chooses to
            // register instead, it chains into _AddUser, and success requires that dialog to
            // succeed as well.
            DialogResult dret = DialogResult.Cancel;
            ClLoginForm ClLF = new ClLoginForm();
            //ダイアログの表示
            IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
            // False starts with a blank serial field, as used when no serial is known or another
            // user should log in; true pre-fills the current serial.
            ClLF.SerialKey = bUseNowSerialLey ? this.SerialKey : "";
            //こっちのプロパティ(SerialKeyとかCSAMSCode)との判別付かないので、独自に判定できるようにします。
            ClLF.OtherSerial = string.IsNullOrEmpty(this.SerialKey);


            // The password field always starts empty.
            ClLF.Password = "";

            ClLF.SCloudID = this.SCloudID;
            //ダイアログの表示
            dret = ClLF.ShowDialog(owinObject);

            // Any result other than OK leaves the current credentials untouched.
            if (dret != DialogResult.OK)
            {
                //キャンセルされたら処理を中止
                return false;

            }
            else
            {
                // Credentials are replaced before any registration step, so a cancelled
                // registration still leaves the login values in place.
                this.SerialKey = ClLF.SerialKey;
                this.Password = ClLF.Password;
                this.SCloudID = ClLF.SCloudID;

                // The form's AddUser flag means the user asked to register, which runs the licence
                // and registration dialogs as well.
                if (ClLF.AddUser)
                {
                    // シリアルナンバー・パスワードを入力し、ダブルチェック
                    bool bRt = _AddUser();
                    if (!bRt)
                    {
                        return false;
                    }
                }
                return true;
            }
        }


        /// <summary>
        /// シリアルキー・パスワードの変更の有無を判定する
        /// </summary>
        private Boolean _CheckChangeUserInfo()
        {
            // Any difference in either value counts as a change. The copies are set only by
            // Authenticate, so other operations compare against the last authentication.
            if (this.l_szSerialkey_bak != SerialKey || this.l_szPassword_bak != Password)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// ファイルをバイナリに変換する(成功した時はszErrorMsg,byFileは呼出元でも使用可能)
        /// </summary>
        private Boolean _FileToBinary(out List<byte[]> LstbyData, out string szErrMsg)
        {
            // Cuts FromFilePath into chunks of SplitSize bytes (100000 if not positive), where the
            // last chunk holds the remainder. A zero-length file gives an empty list; any
            // exception gives false with a 999 message.
            LstbyData = new List<byte[]>();
            LstbyData.Clear();
            szErrMsg = String.Empty;
            System.IO.FileStream fs = null;

            // ファイルサイズの設定  初期値１０００００バイト
            Int64 iSplitSize = ((SplitSize > 0) ? SplitSize : 100000);

            try
            {
                fs = new FileStream(FromFilePath, FileMode.Open, FileAccess.Read);

                // ファイルのサイズを取得
                Int64 iFilesize = fs.Length;

                // ファイルを分割した結果の数を計算する。
                Int64 iCount = iFilesize / iSplitSize;
                // Rounds the chunk count up, e.g. 250000 bytes with 100000-byte chunks: 250000 /
                // 100000 = 2, and 2 × 100000 ≠ 250000, so 3 chunks.
                iCount = ((iCount * iSplitSize) == iFilesize) ? iCount : (iCount + 1);

                // 分割したバイナリを格納する。
                for (int i = 1; i <= iCount; i++)
                {

                    // SplitSizeずつ格納する事ができるファイルは一気に格納して
                    // それ以外は残りのバイト数を格納する　こうすると合計値はファイル全体のサイズになる。
                    Int64 iSplitFilesize = ((i < iCount) ? iSplitSize : (iFilesize - ((i - 1) * iSplitSize)));
                    // Every chunk is full-size except the last, which takes what remains: in the
                    // example 100000, 100000 and then 250000 − 2 × 100000 = 50000.
                    Byte[] byData = new Byte[iSplitFilesize];
                    // Each chunk is filled by one Read call into a buffer of exactly its size.
                    fs.Read(byData, 0, (int)iSplitFilesize);
                    LstbyData.Add(byData);
                }

            }
            catch (Exception e)
            {
                szErrMsg = String.Format("999|異常終了|" + "{0}", e.Message);
                return false;
            }
            finally
            {
                // The stream is closed on both the success and failure paths.
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return true;
        }
        /// <summary>
        ///分割したバイナリからファイルを復元する
        ///（setToPath,byFileは呼出元でも使用可能）
        /// </summary>
        private Boolean _BinaryToFile(Byte[][] Lstbfile, out string szErrMsg)
        {
            // Writes the chunks in array order into ToFilePath, replacing any existing file. Any
            // failure, including a null ToFilePath or a null chunk, returns false with the path in
            // the message.
            szErrMsg = String.Empty;
            System.IO.FileStream fs = null;

            try
            {
                // FileMode.Create truncates an existing file at once, so a failure during writing
                // leaves a partial file behind.
                fs = new FileStream(ToFilePath, FileMode.Create, FileAccess.Write);

                foreach (var item in Lstbfile)
                {
                    fs.Write(item, 0, item.Length);
                }
            }
            catch (Exception)
            {
                // The exception text is dropped; only the target path is reported.
                szErrMsg = String.Format("999|異常終了|" + "{0}", ToFilePath);
                return false;
            }
            finally
            {
                if (fs != null)
                { fs.Close(); }
            }

            szErrMsg = String.Empty;
            return true;
        }

        /// <summary>
        ///分割したバイナリからファイルを復元する
        ///（setToPath,byFileは呼出元でも使用可能）
        /// </summary>
        private Boolean _BinaryToFile(List<Byte[]> Lstbfile, out string szErrMsg)
        {
            // Same behaviour as the array overload, for the list of pieces collected by
            // GetFileDirect.
            szErrMsg = String.Empty;
            System.IO.FileStream fs = null;

            try
            {
                fs = new FileStream(ToFilePath, FileMode.Create, FileAccess.Write);

                foreach (var item in Lstbfile)
                {
                    fs.Write(item, 0, item.Length);
                }
            }
            catch (Exception)
            {
                // As in the array overload, the message names the target path rather than the
                // cause.
                szErrMsg = String.Format("999|異常終了|" + "{0}", ToFilePath);
                return false;
            }
            finally
            {
                if (fs != null)
                { fs.Close(); }
            }

            szErrMsg = String.Empty;
            return true;
        }

        /// <summary>
        ///ファイルのアイコンイメージを取得する
        /// </summary>
        private Boolean _GetIconImage(out System.Drawing.Icon icon, out String szErrMsg)
        {
            // Asks the Windows shell for the icon of FromFilePath with SHGFI_ICON and wraps the
            // returned handle as an Icon. Errors come back as a 999 message instead of a dialog.
            szErrMsg = String.Empty;
            icon = null;

            try
            {
                CommonAPI.SHFILEINFO fileinfo = new CommonAPI.SHFILEINFO();
                CommonAPI.ShellFileInfoFlags dwFlag = CommonAPI.ShellFileInfoFlags.SHGFI_ICON;
                // The structure size is passed so the shell knows how much of SHFILEINFO it may
                // fill.
                CommonAPI.SHGetFileInfo(FromFilePath, 0, out fileinfo, Marshal.SizeOf(typeof(CommonAPI.SHFILEINFO)), dwFlag);
                icon = Icon.FromHandle(fileinfo.hIcon);
            }
            catch (Exception e)
            {
                // Messageboxを表示しない為に、Messageboxを呼び出さないように変更
                szErrMsg = String.Format("999|異常終了|" + "{0}", e.Message);
                return false;

            }

            return true;
        }


        /// <summary>
        /// 制限ダイアログ表示
        /// </summary>
        private String _ShowLimitDlg(bool FreeLimitFlg)
        {
            // Shows the limit dialog modally (the flag selects its variant), then re-runs the
            // operation stored in FromMethod and returns that operation's result, or "002|処理中断"
            // when no operation was recorded.
            ClTimeLimitForm clTimeLimitForm = new ClTimeLimitForm(FreeLimitFlg);
            IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
            clTimeLimitForm.ShowDialog(owinObject);
            // Set before re-running, so an expiry reply during the re-run shows a warning box and
            // cancels instead of opening this dialog again.
            this.ShowLimitDlgFlg = true;
            if (FromMethod == null)
            {
                return "002|処理中断";
            }
            else
            {
                // Because every public operation stores itself in FromMethod at its start, the
                // re-run also overwrites FromMethod with itself.
                return FromMethod();
            }
        }

        /// <summary>
        /// 開始
        /// </summary>
        private void StartProgress()
        {
            // プログレスバー
            if (l_Progress == null)
            {
                // Creates and shows the shared progress form only when none exists, so nested or
                // consecutive steps reuse one window until EndProgress.
                IWin32Window owinObject = new WindowWrapper((IntPtr)ParentWnd);
                l_Progress = new ClProgressForm();

                // Gives the form a reference back to this object.
                l_Progress.m_Access = this;
                // The shared form always uses 0–100, and mode-1 callers choose their sub-range
                // inside it.
                l_Progress.SetProgressMaxMinValue(0, 100);
                l_Progress.TopLevel = true;
                l_Progress.Show(owinObject);
            }

        }

        /// <summary>
        /// 終了
        /// </summary>
        public void EndProgress()
        {
            // Closes the shared progress form after showing 100 for a moment. The mode and range
            // values are reset even when no form is open, so callers must set them again before
            // each mode-1 step.
            if (l_Progress != null)
            {
                // プログレスバー
                l_Progress.SetProgressValue(100);
                Application.DoEvents();
                l_Progress.Close();
                l_Progress.Dispose();
                l_Progress = null;
            }
            // After this reset, any later upload or check uses mode 0 unless the caller sets the
            // progress properties again.
            l_Progress_Mode = 0;
            l_Progress_MinVal = 0;
            l_Progress_MaxVal = 0;
            l_Progress_CurVal = 0;
        }

        /// <summary>
        /// 制限ダイアログ表示後に再実行する処理
        /// </summary>
        private delegate string Method();

        #endregion

    }

}
