/*
 * Implements a COM-registered access object that a caller drives by setting public properties and
 * then calling methods. Those methods authenticate against a remote service; list, upload,
 * download, check and delete stored files; and read or write company, department, input-user,
 * attendance and time-stamp data. Most remote calls run in a do/while loop that passes the
 * pipe-separated reply to _DoRsltProc, which may open login, registration or expiry dialogs,
 * replace SerialKey, Password and _SCloudID, and ask for the call to run again. Results go back as
 * "code|text" strings: 001 success, 002 interrupted, 003 user info changed, 100 no file, 999
 * error. Fetched lists are kept in private fields and read through count and index getters, so a
 * fetch must run before those getters. Settings persist through binary serialization, and file
 * transfers run as workers inside ProgressForm.
 */
using Newtonsoft.Json;
using Evnevo.CSAM.Common;
using Evnevo.CSAM.Forms;
using Evnevo.CSAM.Helper;
using Evnevo.CSAM.Mgr;
using Evnevo.CSAM.WebReference;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace Evnevo.CSAM
{
    /// <summary>
    /// The Guid and ProgId let COM clients create this object by name. Callers set properties such
    /// as SerialKey, Password, ProductInfo, FileName and ParentWnd first, because nearly every
    /// method reads its inputs from fields rather than parameters.
    /// </summary>
    [Guid("37EF94E5-819E-4D14-A361-44105736B92F"),
    ProgId("Evnevo.CSAM.4")]
    public class ClCSAccess : ICSAccess
    {
        /// <summary>
        /// Owner window handle held as a long. Every dialog and message box casts it to IntPtr and
        /// wraps it in WindowWrapper, so they open over the caller's window.
        /// </summary>
        private long _Parentwnd = 0;
        /// <summary>
        /// Normally filled through the SerialKey setter, which normalizes it. _ReadDatFile passes
        /// this field straight to _LoadEnv as an out argument for some products, so that path skips
        /// the normalization.
        /// </summary>
        private string _Serialkey = string.Empty;
        /// <summary>
        /// Held as plain text. It goes to the server only through EncryptedPass or the per-call
        /// encryption in the attendance methods, and _WriteDatFile writes it into the settings file
        /// as given.
        /// </summary>
        private string _Password = string.Empty;
        /// <summary>
        /// Refreshed from GetServiceSerial after every Authenticate or Auth_General attempt.
        /// Auth_General skips the server while this and _TmpPass are both non-empty, and the
        /// storage volume queries send it as their key.
        /// </summary>
        private string _ServiceSerial;
        private string _RowKey;
        /// <summary>
        /// Kept uppercase by the setter. _ReadDatFile and _LoadEnv pick the settings format from
        /// its first three characters, so it must be set before LoadSettings.
        /// </summary>
        private string _ProductInfo = string.Empty;
        private string _BSymbol;

        /// <summary>
        /// Source file for uploads. SendFile picks the icon from its extension, and
        /// SendFileProgress and _FileToBinary read its bytes in chunks.
        /// </summary>
        private string _fromFilePath = string.Empty;
        /// <summary>
        /// Target of _BinaryToFile. It is opened with FileMode.Create, so an existing file at this
        /// path is overwritten by a download.
        /// </summary>
        private string _toFilePath = null;
        private string _FileName = string.Empty;
        private string _Company = string.Empty;
        /// <summary>
        /// Passed with each upload chunk and compared by CheckLatestData against a fixed threshold
        /// pair together with _FileTime.
        /// </summary>
        private int _FileDate = 0;
        private int _FileTime = 0;
        /// <summary>
        /// Starts at 1. GetFileListEx sets -1 temporarily to list all types,
        /// GetFileListEx_paynumber always asks for type 500, and GetFileListEx drops types 500 to
        /// 599 from its own result.
        /// </summary>
        private int _FileType = 1;
        private string _KshId = string.Empty;
        private string _KshCode = string.Empty;
        private string _FileInfo = string.Empty;
        private string _DataID = string.Empty;
        /// <summary>
        /// Filled only by CheckLatestData and exposed through LatestData.
        /// </summary>
        private LatestDataStruct _Latestdata = new LatestDataStruct();
        /// <summary>
        /// Upload chunk size in bytes. -1 means unset; any value of zero or below falls back to
        /// 1,000,000 unless the config file supplies its own size, which always wins.
        /// </summary>
        private long _SplitSize = -1;
        /// <summary>
        /// This flag and the three below it are written into the settings file by _WriteDatFile and
        /// restored by _ReadDatFile in mode 0.
        /// </summary>
        private bool _SaveToSadb = false;
        private bool _ShowSadbLogin = false;
        private bool _ShowBackup = false;
        private bool _IsUserLoggedIn= false;
        /// <summary>
        /// _AuthByOtherSettingFiles uses this path as a template and swaps version digits in it to
        /// find settings files of older versions.
        /// </summary>
        private string _SettingFilePath = string.Empty;
        /// <summary>
        /// CurrVersion: _AuthByOtherSettingFiles parses its first two characters as an int, and
        /// _ShowAddUserDlg sends it with all dots removed.
        /// </summary>
        private string _Version = string.Empty;
        /// <summary>
        /// 1 lets _DoRsltProc and _AuthByOtherSettingFiles open the new-user registration dialog;
        /// any other value turns those cases into "999|異常終了" without a dialog.
        /// </summary>
        private int _ShowAddUser = 1;

        //勤怠管理データ用
        private string _szCompanyName = string.Empty;
        private string _szBiko = string.Empty;
        private int _nPayYM = 0;
        private int _nCompanyID = 0;
        /// <summary>
        /// Filled only by EncryptSerial with the URI-escaped encryption of SerialKey, and read
        /// through EncPass.
        /// </summary>
        private string _szEncPass = string.Empty;

        // リスト配列
        private List<FileDataStruct> _stFilelist = new List<FileDataStruct>();
        /// <summary>
        /// Reset to 0 at the start of CheckFileExistProgress and set to 1 only when the server
        /// reports the file as existing.
        /// </summary>
        private int _nSameFileCount = 0;
        /// <summary>
        /// Sent with every remote call. It is replaced through out parameters by Authenticate,
        /// Auth_General and the login and registration dialogs, and it is persisted in the settings
        /// file.
        /// </summary>
        private string _SCloudID = string.Empty;

        /// <summary>
        /// Set by _ShowLimitDlg once the expiry form has been shown while isNeedVUP is false. After
        /// that, an S005SC or S006SC reply only shows a message box instead of the form again.
        /// </summary>
        public bool _ShowLimitDlgFlg = false;

        // 利用者情報変更用
        private bool isNeedVUP { set; get; } = false;
        // LoginInfoViewerから受け取った一時パスワード
        // 利用者情報を変更したら一時パスワードは空にする。
        private string _TmpPass { set; get; } = string.Empty;
        /// <summary>
        /// Modeless progress window created by _StartProgress and torn down by EndProgress. The
        /// modal transfers use their own ProgressForm in _ShowProgressForm instead.
        /// </summary>
        private ProgressForm _Progress { set; get; } = null;

        private int _Progress_MaxVal = 0;
        private int _Progress_MinVal = 0;
        private int _Progress_Mode = 0;
        private double _Progress_CurVal = 0;
        /// <summary>
        /// Read and reset to 0 at the start of every _DoRsltProc call. Setting it to 1 therefore
        /// affects only the next reply check, where it enables the confirm-user question on
        /// success.
        /// </summary>
        private int _Auth_Mode = 0;
        /// <summary>
        /// Holds company entries rebuilt by GetCompanyDataList and read through GetCompanyListCount
        /// and GetOneCompanyData.
        /// </summary>
        private List<CompanyDataStruct> _stCompanylist = new List<CompanyDataStruct>();
        /// <summary>
        /// Batch buffer: AddBumonData appends to it, and AddBumonAllData or SynchronizedBumonData
        /// send it and then replace it with an empty list.
        /// </summary>
        private List<WebReference.BumonStruct> _stBumonlist = new List<WebReference.BumonStruct>();
        /// <summary>
        /// Batch buffer filled by AddInputUserData and consumed, then emptied, by
        /// AddInputUserAllData or SynchronizedInputUserData.
        /// </summary>
        private List<InputUserStruct> _stInputUserlist = new List<InputUserStruct>();
        /// <summary>
        /// Batch buffer filled by AddKintaiData and consumed, then emptied, by AddKintaiAllData or
        /// SynchronizedKintaiData.
        /// </summary>
        private List<KintaiServiceStruct> _stKintailist = new List<KintaiServiceStruct>();

        //勤怠ビューワデータ用
        private List<KintaiDetailDataStruct> _stKintaiDetaillist = new List<KintaiDetailDataStruct>();
        /// <summary>
        /// Per-employee time-stamp rows for display, rebuilt by GetDakokuDataList or
        /// CreateOneDakokuData.
        /// </summary>
        private List<DakokuDataStruct> _stDakokulist = new List<DakokuDataStruct>();
        /// <summary>
        /// Whole input-user array from CreateInputUserDataList. IsExistShainName reads it and needs
        /// that call to have run first.
        /// </summary>
        private InputUserStruct[] _lstInputUser = null;
        /// <summary>
        /// Company-wide attendance array assembled page by page by CreateKintaiDetailDataList.
        /// CreateOneKintaiDetailData reads it.
        /// </summary>
        private KintaiStruct[] _lstKintai = null;
        /// <summary>
        /// Company-wide time-stamp array assembled page by page by CreateDakokuDataList.
        /// CreateOneDakokuData reads it.
        /// </summary>
        private DakokuStruct[] _lstDakoku = null;
        public int Progress_MaxVal
        {
            get { return this._Progress_MaxVal; }
            set { this._Progress_MaxVal = value; }
        }

        public int Progress_MinVal
        {
            get { return this._Progress_MinVal; }
            set { this._Progress_MinVal = value; }
        }

        public int Progress_Mode
        {
            get { return this._Progress_Mode; }
            set { this._Progress_Mode = value; }
        }

        /// <summary>
        /// Setting 1 just before Authenticate or Auth_General makes a successful reply ask whether
        /// to keep the shown user. _DoRsltProc clears it again on its first check.
        /// </summary>
        public int Auth_Mode
        {
            get { return this._Auth_Mode; }
            set { this._Auth_Mode = value; }
        }
        /// <summary>
        /// Per-function flags persisted in the settings file. GetFunctionInfo reads them and
        /// SetFunctionInfo changes them; they reach disk only when SaveSettings runs.
        /// </summary>
        private List<FunctionInfoSaveVer> _functionInfoList = new List<FunctionInfoSaveVer>();

        public CompanyStruct struc = new CompanyStruct();

        // COMで上手いこと使うためのプロパティ
        #region プロジェクト利用で使うプロパティ

        public long ParentWnd
        {
            // The value is cast to IntPtr wherever a window owner is needed, so it must be a valid
            // handle, or zero, before any dialog can appear.
            get { return this._Parentwnd; }
            set { this._Parentwnd = value; }
        }
        public string SerialKey
        {
            get { return this._Serialkey; }
            // Hyphens are removed and the text is lowercased, so "AB-12-CD" is stored as "ab12cd".
            // A null value throws NullReferenceException.
            set { this._Serialkey = value.Replace("-","").ToLower(); }
        }


        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }


        /// <summary>
        /// AES暗号化したパスワードを返す
        /// </summary>
        public string EncryptedPass
        {
            // Recomputed on every read from the current Password. When a dialog replaces Password,
            // the next service call sends the new encrypted value without any extra step.
            get { return AESEncrypt.EncryptString(this._Password, "AES_KEY_PLACEHOLDER"); }
        }


        /// <summary>
        /// シリアル番号取得
        /// </summary>
        public string ServiceSerial
        {
            get { return this._ServiceSerial; }
            set { this._ServiceSerial = value; }
        }

        public string RowKey
        {
            get { return this._RowKey; }
            set { this._RowKey = value; }
        }

        public string ProductInfo
        {
            get { return this._ProductInfo; }
            set
            {
                this._ProductInfo = value;
                // Stored uppercase. Calls send it that way, and the S010 storage message
                // lowercases it again.
                this._ProductInfo = this._ProductInfo.ToUpper();
            }
        }

        public string BSymbol
        {
            get { return this._BSymbol; }
            set
            {
                this._BSymbol = value;
                // Stored lowercase and passed to AddUserForm as BSymbol. A null value throws
                // NullReferenceException on ToLower.
                this._BSymbol = this._BSymbol.ToLower();
            }
        }
        #endregion

        public string FromFilePath
        {
            get { return this._fromFilePath; }
            set { this._fromFilePath = value; }
        }

        public string ToFilePath
        {
            get { return this._toFilePath; }
            set { this._toFilePath = value; }
        }

        public string FileName
        {
            get { return this._FileName; }
            set { this._FileName = value; }
        }

        public string Company
        {
            get { return this._Company; }
            set { this._Company = value; }
        }

        public int FileDate
        {
            get { return this._FileDate; }
            set { this._FileDate = value; }
        }

        public int FileTime
        {
            get { return this._FileTime; }
            set { this._FileTime = value; }
        }

        public int FileType
        {
            get { return this._FileType; }
            set { this._FileType = value; }
        }

        public string KshId
        {
            get { return this._KshId; }
            set { this._KshId = value; }
        }

        public string KshCode
        {
            get { return this._KshCode; }
            set { this._KshCode = value; }
        }

        public string FileInfo
        {
            get { return this._FileInfo; }
            set { this._FileInfo = value; }
        }

        public string DataID
        {
            get { return this._DataID; }
            set { this._DataID = value; }
        }

        public LatestDataStruct LatestData
        {
            get { return this._Latestdata; }
            set { this._Latestdata = value; }
        }

        public long SplitSize
        {
            get { return this._SplitSize; }
            set { this._SplitSize = value; }
        }

        public bool SaveToSadb
        {
            get { return this._SaveToSadb; }
            set { this._SaveToSadb = value; }
        }

        public bool ShowSadbLogin
        {
            get { return this._ShowSadbLogin; }
            set { this._ShowSadbLogin = value; }
        }

        public bool ShowBackup
        {
            get { return this._ShowBackup; }
            set { this._ShowBackup = value; }
        }

        public bool IsUserLoggedIn
        {
            get { return this._IsUserLoggedIn; }
            set { this._IsUserLoggedIn = value; }
        }

        public string SettingFilePath
        {
            get { return this._SettingFilePath; }
            set { this._SettingFilePath = value; }
        }

        public string CurrVersion
        {
            get { return this._Version; }
            set { this._Version = value; }
        }

        public int ShowAddUser
        {
            get { return this._ShowAddUser; }
            set { this._ShowAddUser = value; }
        }

        // 勤管用
        public string CompanyName
        {
            get { return this._szCompanyName; }
            set { this._szCompanyName = value; }
        }

        public string Biko
        {
            get { return this._szBiko; }
            set { this._szBiko = value; }
        }

        public int PayYM
        {
            get { return this._nPayYM; }
            set { this._nPayYM = value; }
        }

        public int CompanyID
        {
            get { return this._nCompanyID; }
            set { this._nCompanyID = value; }
        }

        public int BumonID
        {
            set; get;
        }

        public string BumonName
        {
            set; get;
        } = string.Empty;

        public int DaiIchiCode
        {
            set; get;
        }

        public int ChuIchiCode
        {
            set; get;
        }

        public int ShoIchiCode
        {
            set; get;
        }

        public string UserID
        {
            set; get;
        }

        public int UserType
        {
            set; get;
        }

        public int ShainID
        {
            set; get;
        }

        public string ShainName
        {
            set; get;
        } = string.Empty;

        public int GroupID
        {
            set; get;
        }

        public string GroupName
        {
            set; get;
        } = string.Empty;
        public string EncPass
        {
            get { return this._szEncPass; }
            set { this._szEncPass = value; }
        }

        // ICS連動用メモリ
        private MemoryStream _mem { set; get; }

        #region サービスを利用する際に使用するメソッド
        /// <summary>
        ///     安心データバンク認証
        /// </summary>
        /// <returns></returns>
        public string Authenticate()
        {
            // A new service proxy comes from SvcFactory on each call, so proxy settings applied
            // earlier by SetProxyInfo take effect here.
            var svc = SvcFactory.CreateSvc();
            var strRet = string.Empty;
            SCloudUserStruct StCUser = null;
            bool IsChangedLoginInfo = false;

            // Each pass calls the server once. _DoRsltProc returning false means a dialog changed
            // the credentials or cloud ID and the call must be repeated with them; true means
            // strRet now holds the final result.
            do
            {
                // Snapshot of the credentials at the top of the pass, used to compute
                // IsChangedLoginInfo after the call.
                var NewSerial = this.SerialKey;
                var NewPass = this.Password;
                try
                {

                    // The server may return a different cloud ID through the out parameter, so
                    // _SCloudID is updated in place for every later call.
                    strRet = svc.Authenticate(
                        this.SerialKey,
                        this.EncryptedPass,
                        this._SCloudID,
                        out StCUser,
                        out _SCloudID
                    );

                    // The service serial is fetched even when the authentication reply is an
                    // error, so _ServiceSerial follows the last SerialKey tried.
                    _ServiceSerial = svc.GetServiceSerial(SerialKey);

                    // isNeedVUP becomes true only when the server returns a user whose non-empty
                    // SerialKey differs from the local SerialKey. It is never reset to false here.
                    if (StCUser != null)
                    {
                        if (!string.IsNullOrEmpty(StCUser.SerialKey))
                        {
                            if (SerialKey != StCUser.SerialKey)
                            {
                                isNeedVUP = true;
                            }
                        }
                    }



                }
                catch (Exception e)
                {
                    // Any exception ends the method at once with 999 and the exception message,
                    // with no retry and no dialog.
                    return string.Format("999|異常終了|{0}", e.Message);
                }
                // True when SerialKey or Password differ from the snapshot. On an S000 reply,
                // _DoRsltProc turns a true value into "003|利用者情報変更" instead of 001.
                IsChangedLoginInfo = NewSerial != this.SerialKey || NewPass != this.Password;
            } while (!_DoRsltProc(strRet, out strRet, string.Format("　　会社名　　　　　：{0}\r\n　　氏名　　　　　　：{1}\r\n　　シリアルナンバー：{2}\r\n\r\n上記利用者で「サンプル安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n利用しない場合は「キャンセル」を選択してください。", StCUser.Company, StCUser.Name, this.SerialKey), IsChangedLoginInfo));
            return strRet;
        }


        /// <summary>
        /// 一般ユーザ用の認証メソッド
        /// </summary>
        /// <param name="serviceserial">サービスシリアルを受け取る</param>
        /// <param name="DeleteTmpPass">一時パスが渡されていても、強制的に削除する場合はTrue(初期値False)</param>
        /// <returns></returns>
        public string Auth_General(out string serviceserial, out string tmppass, bool DeleteTmpPass = false)
        {
            // DeleteTmpPassがTrueなら、ランダムアクセスで使用するときのパスが既に変更されているので
            // サービスシリアルが変更されることを疑い、サービスシリアルも認証から取得し直す。

            serviceserial = _ServiceSerial;

            // The cached temporary password is dropped when the caller forces it with
            // DeleteTmpPass or when Password is empty. Either case forces a fresh server
            // authentication below.
            _TmpPass = (DeleteTmpPass || string.IsNullOrEmpty(this.Password)) ? string.Empty : this._TmpPass;


            // Fast path: with both a cached service serial and a temporary password, no request is
            // made and the cached values are returned as success.
            if (!string.IsNullOrEmpty(_ServiceSerial) && !string.IsNullOrEmpty(_TmpPass))
            {
                tmppass = this._TmpPass;
                return "001|正常終了";
            }
                
            // From here on the flow matches Authenticate, except that the service also returns a
            // temporary password.
            var svc = SvcFactory.CreateSvc();

            var strRet = string.Empty;

            SCloudUserStruct StCUser = null;
            bool IsChangedLoginInfo = false;
            
            do
            {
                var NewSerial = this.SerialKey;
                var NewPass = this.Password;
                try
                {
                    

                    // The sixth out parameter receives the temporary password, which is cached in
                    // _TmpPass so the next call can take the fast path.
                    strRet = svc.Auth_General(
                        this.SerialKey,
                        this.EncryptedPass,
                        this._SCloudID,
                        out StCUser,
                        out _SCloudID,
                        out tmppass
                    );

                    this._TmpPass = tmppass;

                    // The service serial is refreshed after every attempt and copied to the out
                    // parameter, so the caller sees the value for the credentials just tried.
                    _ServiceSerial = svc.GetServiceSerial(SerialKey);
                    serviceserial = _ServiceSerial;

                    if (StCUser != null)
                    {
                        if (!string.IsNullOrEmpty(StCUser.SerialKey))
                        {
                            if (SerialKey != StCUser.SerialKey)
                            {
                                isNeedVUP = true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The out parameter must be assigned before leaving, so a failed call reports
                    // an empty temporary password along with 999.
                    tmppass = string.Empty;
                    return string.Format("999|異常終了|{0}", e.Message);
                }
                // Same check as in Authenticate: a credential change since the top of the pass
                // makes a successful reply come back as 003.
                IsChangedLoginInfo = NewSerial != this.SerialKey || NewPass != this.Password;
            } while (!_DoRsltProc(strRet, out strRet, string.Format("　　会社名　　　　　：{0}\r\n　　氏名　　　　　　：{1}\r\n　　シリアルナンバー：{2}\r\n\r\n上記利用者で「サンプル安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n利用しない場合は「キャンセル」を選択してください。", StCUser.Company, StCUser.Name, this.SerialKey), IsChangedLoginInfo));
            return strRet;
        }

        /// <summary>
        ///     96アプリケーションで使用されるIsExistUserメソッド
        /// </summary>
        /// <returns></returns>
        public string IsExistUser()
        {
            // Delegates to CSAMSMgr with the normalized SerialKey and returns its reply unchanged.
            var access = new CSAMSMgr();
            return access.IsExistUser(this.SerialKey);
        }

        /// <summary>
        /// Sets the process-wide WebRequest.DefaultWebProxy, which every later web request in the
        /// process uses, and then applies the Expect100Continue flag from the config file.
        /// </summary>
        public void SetProxyInfo(string FilePath)
        {

            try
            {
                ProxyHelper proxyhelp = new ProxyHelper();
                // ProxyHelper reads the proxy settings from the given file. Any exception from
                // reading or applying them leaves DefaultWebProxy null, so requests go out without
                // a proxy.
                proxyhelp.GetProxyInfo(FilePath);

                if (proxyhelp.ProxyUsed == true)
                {
                    if (proxyhelp.ProxyBrowserUsed == true)
                    {
                        // Browser setting selected: the system proxy configuration is used.
                        WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    }
                    else
                    {
                        // Explicit proxy: the address is built as "host:port" and the stored user
                        // ID and password become its credentials.
                        WebRequest.DefaultWebProxy = new WebProxy(proxyhelp.ProxyAddress + ":" + proxyhelp.ProxyPort)
                        {
                            Credentials =
                                new NetworkCredential(proxyhelp.ProxyUserID, proxyhelp.ProxyPassword)
                        };
                    }
                }
                else
                {
                    //プロキシを使用しないに設定されていたらnullを設定
                    WebRequest.DefaultWebProxy = null;
                }

            }
            catch (Exception)
            {
                //プロキシの設定取得に失敗した場合は設定せずに終了する
                WebRequest.DefaultWebProxy = null;
            }

            // Runs after the proxy block whatever its outcome. Exceptions from loading the config
            // are not caught here and reach the caller.
            ConfigHelper ch = new ConfigHelper();
            ch.Load();
            ServicePointManager.Expect100Continue = ch.Expect100Continue;

            return;
        }

        /// <summary>
        /// Closes the modeless form from _StartProgress, if any, and always resets the four
        /// progress values to zero, so it is safe to call when no form exists.
        /// </summary>
        public void EndProgress()
        {
            if (this._Progress != null)
            {
                // Pending window messages are processed before the form closes and is disposed.
                Application.DoEvents();
                this._Progress.Close();
                this._Progress.Dispose();
                this._Progress = null;
            }

            this._Progress_Mode = 0;
            this._Progress_MinVal = 0;
            this._Progress_MaxVal = 0;
            this._Progress_CurVal = 0;
        }

        /// <summary>
        ///     ファイル送信
        /// </summary>
        /// <returns></returns>
        public string SendFile()
        {
            Bitmap icon;
            // The icon is picked by extension without regard to case: .cab and .pdf have their own
            // images, and anything else gets the generic one.
            switch (Path.GetExtension(this.FromFilePath).ToLower())
            {
                case ".cab":
                    icon = Properties.Resources.IconCAB;
                    break;
                case ".pdf":
                    icon = Properties.Resources.IconPDF;
                    break;
                default:
                    icon = Properties.Resources.IconNone;
                    break;
            }

            // The PNG bytes are kept in _mem because SendFileProgress base64-encodes them for
            // every chunk. Calling SendFileProgress without going through SendFile leaves _mem
            // unset.
            _mem = new MemoryStream();
            icon.Save(_mem, System.Drawing.Imaging.ImageFormat.Png);

            var szMessage = string.Empty;
            szMessage = "サンプル安心データバンクへファイルを保存しています...";

            ProgressResult result;
            // Runs SendFileProgress inside a modal ProgressForm with a cancel button. The returned
            // code comes from _ShowProgressForm's mapping of the form's outcome.
            _ShowProgressForm(SendFileProgress, new object[] { }, this.FileName, "サンプル安心データバンク", szMessage, true, out result);
            return result.Err;
        }

        /// <summary>
        ///     ファイル削除
        /// </summary>
        /// <param name="DeleteFileList"></param>
        /// <param name="arraySize"></param>
        /// <param name="filetype"></param>
        /// <param name="lDeleteType"></param>
        /// <returns></returns>
        public string DeleteFile(
              string[] DeleteFileList
            , int arraySize
            , int filetype
            , long lDeleteType)
        {
            // The return value is the reply as interpreted by _DoRsltProc after the loop, or the
            // previous pass's value if the service throws.
            var strRet = string.Empty;

            var svc = SvcFactory.CreateSvc();

            // WEBサービス(DeleteFile)を呼ぶ
            do
            {
                try
                {
                    // lDeleteType 2 selects the isTuki variant. 1 and every other value send
                    // false.
                    bool isTuki = false;

                    if (lDeleteType == 1)
                    {
                        isTuki = false;
                    }
                    else if (lDeleteType == 2)
                    {
                        isTuki = true;
                    }

                    // The filetype argument is sent, not the FileType property, and the file names
                    // go as data.
                    strRet = svc.DeleteFile(this.SerialKey, this.EncryptedPass, this._SCloudID, this.ProductInfo, filetype, true, DeleteFileList, isTuki, true/*ファイル名をデータとして送る*/);
                }
                catch (Exception)
                {
                    // On an exception the method returns strRet from the previous pass, which is
                    // empty on the first pass.
                    return strRet;
                }
            } while (!_DoRsltProc(strRet, out strRet));
            return strRet;
        }


        /// <summary>
        ///     ファイルのリストを取得する。
        /// </summary>
        /// <returns>処理結果</returns>
        public string GetFileList()
        {
            var strRet = string.Empty;

            // The list is cleared before the request, so a thrown service call leaves it empty.
            _stFilelist.Clear();

            string szJson;
            string IsExist;
            var svc = SvcFactory.CreateSvc();

            do
            {
                try
                {
                    // With FileType -1 and an empty ProductInfo, as GetFileListEx sets them, the
                    // request covers all types and products.
                    strRet = svc.GetFileList(
                        SerialKey, EncryptedPass, _SCloudID,
                        ProductInfo, FileType, true/*クライアント側から機能IDを使わないと指定*/,
                        out IsExist, out szJson
                    );
                }
                catch (Exception)
                {
                    // A thrown call returns the last interpreted result, which is empty if no pass
                    // completed.
                    return strRet;
                }
            } while (!_DoRsltProc(strRet, out strRet));

            // ファイルが存在しない場合は空リストを返す(正常)
            if (IsExist == "TRUE")
            {
                try
                {
                    
                    // The reply is a JSON array of FileInfoTable rows, and each row is copied into
                    // a FileDataStruct.
                    var _FileInfoTable = (List<FileInfoTable>)JsonConvert.DeserializeObject(szJson, typeof(List<FileInfoTable>));

                    foreach (var stFile in _FileInfoTable)
                    {
                        var fileinfo = new FileDataStruct();

                        fileinfo.RowKey = stFile.szRowKey;
                        fileinfo.FileName = stFile.szName;
                        fileinfo.Company = stFile.szCompany;
                        // Date, time and type arrive as strings. A non-numeric value throws, and
                        // the catch below turns that into 999.
                        fileinfo.FileDate = Convert.ToInt32(stFile.szFileDate);
                        fileinfo.FileTime = Convert.ToInt32(stFile.szFileTime);
                        fileinfo.FileType = Convert.ToInt32(stFile.szType);
                        fileinfo.KshCode = stFile.szKshCode;
                        fileinfo.KshId = stFile.szKshId;
                        fileinfo.DataID = stFile.szDataId;
                        fileinfo.FileError = stFile.bFileError;
                        // The info text arrives as base64 of UTF-16 bytes, the same encoding
                        // SendFileProgress uses when it uploads FileInfo.
                        fileinfo.FileInfo = Encoding.Unicode.GetString(Convert.FromBase64String(stFile.szFileInfo));
                        fileinfo.ProductInfo = stFile.szProductInfo;

                        _stFilelist.Add(fileinfo);
                    }
                }
                catch (Exception e)
                {
                    // A partly built list is discarded so callers never see half of a reply.
                    _stFilelist.Clear();
                    return string.Format("999|異常終了|{0}", e.Message);
                }

            }

            return strRet;
        }
        /// <summary>
        /// リスト取得Ex
        /// </summary>
        /// <param name="bAllProduct">true:全製品用のファイルを含める falseカレント製品のみ</param>
        /// <returns></returns>
        public string GetFileListEx(bool bAllProduct, long lOrder)
        {
            var strRet = string.Empty;
            // For all products, ProductInfo and FileType are blanked or set to -1 only for the
            // duration of the GetFileList call and then restored.
            if (bAllProduct)
            {
                string CurrProductInfo = this.ProductInfo;
                int CurrType = this.FileType;

                this.ProductInfo = "";
                this.FileType = -1; //全種類

                strRet = GetFileList();

                this.ProductInfo = CurrProductInfo;
                this.FileType = CurrType;
            }
            else
            {
                strRet = GetFileList();
            }

            // Types 500 to 599 are dropped from a successful list; for example, 500 and 599 are
            // removed while 499 and 600 stay. GetFileListEx_paynumber fetches those types
            // separately.
            if (strRet == "001|正常終了")
            {
                _stFilelist.RemoveAll(x => (x.FileType >= 500 && x.FileType <= 599));
            }

            if (strRet == "001|正常終了")
            {
                //この関数内でソートを行わないように、循環参照防止のため関数として分離
                SortFileList(lOrder);
            }
            return strRet;
        }

        /// <summary>
        /// Reorders _stFilelist in place by building a new list. Later GetOneFileData indexes
        /// follow the new order.
        /// </summary>
        public void SortFileList(long lOrder)
        {

            //_stFilelistにデータが無い場合はエラーになるので空なら早期リターンする
            if (_stFilelist.Count == 0)
            {
                return;
            }

            // 1 sorts by Company ascending, then newest FileDate and FileTime first. 2 sorts by
            // date and time only, newest first. 3 sorts by FileName ascending. Any other value
            // keeps the server order.
            if (lOrder >= 1 && lOrder <= 3)
            {
                var ListTemp = new List<FileDataStruct>();

                if (lOrder == 1)
                {
                    // LINQ ordering is stable, so rows with equal keys keep their relative server
                    // order.
                    ListTemp = _stFilelist.OrderBy(li => li.Company).ThenByDescending(li => li.FileDate).ThenByDescending(li => li.FileTime).ToList();
                }
                else if (lOrder == 2)
                {
                    ListTemp = _stFilelist.OrderByDescending(li => li.FileDate).ThenByDescending(li => li.FileTime).ToList();
                }
                else if (lOrder == 3)
                {
                    ListTemp = _stFilelist.OrderBy(li => li.FileName).ToList();
                }

                // The field is replaced by the new list rather than refilled, so anyone holding
                // the old list reference does not see the new order.
                _stFilelist = ListTemp;
            }
        }

        /// <summary>
        /// GetFileListで利用するListと同じリストに支給番号付きのファイル一覧を取得する
        /// </summary>
        /// <returns></returns>
        public string GetFileListEx_paynumber(long lOrder)
        {
            var strRet = string.Empty;

            // Same flow as GetFileList, but the type is fixed at 500 and two period values are
            // taken from each row's info text.
            _stFilelist.Clear();

            string szJson;
            string IsExist;
            var svc = SvcFactory.CreateSvc();

            do
            {
                try
                {
                    strRet = svc.GetFileList(
                        SerialKey, EncryptedPass, _SCloudID,
                        ProductInfo, 500, true/*クライアント側から機能IDを使わないと指定*/,
                        out IsExist, out szJson
                    );
                }
                catch (Exception)
                {
                    return strRet;
                }
            } while (!_DoRsltProc(strRet, out strRet));

            // ファイルが存在しない場合は空リストを返す(正常)
            if (IsExist == "TRUE")
            {
                try
                {
                    var _FileInfoTable = (List<FileInfoTable>)JsonConvert.DeserializeObject(szJson, typeof(List<FileInfoTable>));

                    foreach (var stFile in _FileInfoTable)
                    {
                        var fileinfo = new FileDataStruct();

                        fileinfo.RowKey = stFile.szRowKey;
                        fileinfo.FileName = stFile.szName;
                        fileinfo.Company = stFile.szCompany;
                        fileinfo.FileDate = Convert.ToInt32(stFile.szFileDate);
                        fileinfo.FileTime = Convert.ToInt32(stFile.szFileTime);
                        fileinfo.FileType = Convert.ToInt32(stFile.szType);
                        fileinfo.KshCode = stFile.szKshCode;
                        fileinfo.KshId = stFile.szKshId;
                        fileinfo.DataID = stFile.szDataId;
                        fileinfo.FileError = stFile.bFileError;
                        fileinfo.FileInfo = Encoding.Unicode.GetString(Convert.FromBase64String(stFile.szFileInfo));
                        fileinfo.ProductInfo = stFile.szProductInfo;

                        // The decoded info is split on '|' and needs at least three fields. For
                        // "12|34|x", NowYM is 12 and PayYM is 34; for "12|34" both become -1, as
                        // does any field that does not parse as a long.
                        var buf = fileinfo.FileInfo.Split('|');
                        if (buf.Length > 2)
                        {
                            // TryParse writes 0 on failure, so the -1 assignment is what marks an
                            // unreadable value.
                            if(!long.TryParse(buf[0], out fileinfo.NowYM)){
                                fileinfo.NowYM = -1;
                            }
                            if (!long.TryParse(buf[1], out fileinfo.PayYM))
                            {
                                fileinfo.PayYM = -1;
                            }
                        }
                        else
                        {
                            fileinfo.NowYM = -1;
                            fileinfo.PayYM = -1;
                        }
                        _stFilelist.Add(fileinfo);
                    }
                }
                catch (Exception e)
                {
                    _stFilelist.Clear();
                    return string.Format("999|異常終了|{0}", e.Message);
                }

            }

            // Sorting runs only on success, using the order codes of SortFileList_paynumber.
            if (strRet == "001|正常終了")
            {
                //この関数内でソートを行わないように、循環参照防止のため関数として分離
                SortFileList_paynumber(lOrder);
            }
            return strRet;
        }

        public void SortFileList_paynumber(long lOrder)
        {

            //_stFilelistにデータが無い場合はエラーになるので空なら早期リターンする
            if (_stFilelist.Count == 0)
            {
                return;
            }

            // 1 sorts by Company, then NowYM descending, then date and time descending. 2 drops
            // Company from that order. 3 sorts by date and time only. Rows whose NowYM is -1 come
            // after valid ones in the descending orders.
            if (lOrder >= 1 && lOrder <= 3)
            {
                var ListTemp = new List<FileDataStruct>();

                if (lOrder == 1)
                {
                    ListTemp = _stFilelist.OrderBy(li => li.Company).ThenByDescending(li => li.NowYM).ThenByDescending(li => li.FileDate).ThenByDescending(li => li.FileTime).ToList();
                }
                else if (lOrder == 2)
                {
                    ListTemp = _stFilelist.OrderByDescending(li => li.NowYM).ThenByDescending(li => li.FileDate).ThenByDescending(li => li.FileTime).ToList();
                }
                else if (lOrder == 3)
                {
                    ListTemp = _stFilelist.OrderByDescending(li => li.FileDate).ThenByDescending(li => li.FileTime).ToList();
                }

                _stFilelist = ListTemp;
            }
        }

        /// <summary>
        ///     最新データチェック
        /// </summary>
        /// <returns></returns>
        public string CheckLatestData()
        {
            // OSFile is 0 when the file's date and time are later than the fixed threshold pair
            // and 1 otherwise. With the threshold date, a time of 120546 gives 0 and 120545 gives
            // 1, and an earlier date gives 1. The method always returns 003.
            _Latestdata.OSFile = _FileDate > 20120126 ? 0 : (_FileDate == 20120126 && _FileTime > 120545) ? 0 : 1;
            _Latestdata.FileDate = 20120126;
            _Latestdata.FileTime = 120545;
            return "003|利用者情報変更";
        }

        /// <summary>
        ///     リストボックスに表示する件数を戻す
        /// </summary>
        /// <returns>リストボックスに表示する件数</returns>
        public int GetListCount()
        {
            return _stFilelist.Count;
        }

        /// <summary>
        ///     リストボックスに表示する1件分の情報を戻す
        /// </summary>
        /// <param name="index">表示するインデックス</param>
        /// <returns>指定されたインデックスのデータ</returns>
        public FileDataStruct GetOneFileData(int index)
        {
            // An index at or past the end returns an empty FileDataStruct. A negative index
            // reaches ElementAt, which throws ArgumentOutOfRangeException.
            return index >= _stFilelist.Count ? new FileDataStruct() : _stFilelist.ElementAt(index);
        }

        /// <summary>
        ///     同じファイルが既にあるか戻す（保存前に確認する場合使用する）
        /// </summary>
        /// <returns>同名ファイルがある場合は、1、それ以外は、0</returns>
        public int GetSameFileCount()
        {
            // Meaningful only after CheckFileExist has run for the current FileName.
            return _nSameFileCount;
        }

        /// <summary>
        ///     セットアップ情報を保存
        /// </summary>
        /// <param name="szFilePath"></param>
        /// <returns></returns>
        public string SaveSettings(string szFilePath)
        {
            // Maps the bool from _WriteDatFile to a code string. Serialization or file exceptions
            // are not caught and reach the caller.
            return _WriteDatFile(szFilePath) == false
                ? "999|異常終了"
                : "001|正常終了";
        }

        /// <summary>
        ///     セットアップ情報を読込
        /// </summary>
        /// <param name="szFilePath"></param>
        /// <returns></returns>
        public string LoadSettings(string szFilePath)
        {
            // Mode 0 restores every persisted field, not just the credentials.
            return _ReadDatFile(szFilePath, 0) == false
                ? "999|異常終了"
                : "001|正常終了";
        }

        /// <summary>
        /// Mode 1 loads only serial and password, so probing an older settings file does not change
        /// the flags, the cloud ID or the function list.
        /// </summary>
        private string _LoadSettings_SerialPass(string szFilePath)
        {
            return _ReadDatFile(szFilePath,1) == false
                ? "999|異常終了"
                : "001|正常終了";
        }

        /// <summary>
        /// Writes the settings file only when the flag was actually set; otherwise it does no I/O
        /// and returns 001.
        /// </summary>
        public string ResetUserLoggedIn(string szFilePath)
        {
            if (this.IsUserLoggedIn)
            {
                this.IsUserLoggedIn = false;

                if (SaveSettings(szFilePath) == "999|異常終了")
                {
                    return "999|異常終了";
                }
            }
            return "001|正常終了";
        }

        /// <summary>
        ///     安心データバンクの契約している最大容量を取得する
        /// </summary>
        /// <returns></returns>
        public string GetStorageMaxVol()
        {
            var access = new CSAMSMgr();

            // Uses ServiceSerial, so Authenticate or Auth_General must have run first for this to
            // name an account.
            var vol = access.GetMaxStorageVol(ServiceSerial);

            return vol;
        }

        /// <summary>
        ///     安心データバンクの使用した容量を取得する(とってくるのはkbyte)
        /// </summary>
        /// <returns></returns>
        public string GetStorageUseVol()
        {
            var access = new CSAMSMgr();

            // The reply is passed through as returned by CSAMSMgr; per the method's documentation,
            // the service reports usage in kilobytes.
            var vol = access.GetUseStorageVol(ServiceSerial);

            return vol;
        }

        /// <summary>
        ///     キャンセルボタンを付けたい時に使用する
        /// </summary>
        /// <param name="doWork"></param>
        /// <param name="doWorkArg"></param>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="canCancel"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private DialogResult _ShowProgressForm2(DoWorkEventHandler doWork, object doWorkArg, string title, string message,bool canCancel,out ProgressResult result)
        {
            // Runs the worker in a ProgressForm owned by ParentWnd and returns the form's
            // DialogResult. Unlike _ShowProgressForm, it takes the form's Result as is in every
            // case.
            using (var f = new ProgressForm())
            {
                try
                {
                    f.ParentWnd = new WindowWrapper((IntPtr)ParentWnd);
                    f.Text = title;
                    f.ReportProgressMessage(message, string.Empty);
                    f.CanCancel = canCancel;
                    f.RunWorker(doWork, doWorkArg);
                    result = f.Result;
                }
                catch (Exception e)
                {
                    // On an exception, Err carries the full exception text, including the stack,
                    // rather than a 999 code.
                    result = new ProgressResult { Err = e.ToString() };
                    f.DialogResult = DialogResult.Abort;
                }
                return f.DialogResult;
            }
        }
        private bool _ReadDatFile(string szFilePath, long nMode) 
        {
            // An empty path returns false, and the callers report that as 999.
            if (string.IsNullOrEmpty(szFilePath))
            {
                return false;
            }
            // A missing file is first created with default settings, with SaveToSadb turned on
            // when the agreement check passes, and is then read back below.
            if (!File.Exists(szFilePath)) 
            {
                var tmpinfo = new SadbSettings();
                if (CommonProc.CheckSADBAgreeInfo())
                {
                    tmpinfo.SaveToSadb = true;
                }
                _SaveBinary(szFilePath, tmpinfo);
            }

            // Products whose first three characters are PSL, SPR, SAL or SCL keep their login data
            // in a different file layout, read by _LoadEnv, and nMode has no effect for them.
            // ProductInfo with fewer than three characters throws on Substring.
            if (!string.IsNullOrEmpty(this.ProductInfo))
            {
                //SALの場合は暗号化されたファイルではないので別のLoad処理
                if ((this.ProductInfo.Substring(0, 3).ToUpper() == "PSL")||(this.ProductInfo.Substring(0, 3).ToUpper() == "SPR") || (this.ProductInfo.Substring(0, 3).ToUpper() == "SAL") || (this.ProductInfo.Substring(0, 3).ToUpper() == "SCL"))
                {
                    _LoadEnv(szFilePath,out this._Serialkey,out this._Password);
                    return true;
                }
            }
            
            // Any other product reads a BinaryFormatter-serialized SadbSettings object. A file of
            // another type throws InvalidCastException in _LoadBinary.
            var info = _LoadBinary<SadbSettings>(szFilePath);
            // Goes through the setter, so the loaded serial is normalized, and a null serial in
            // the file throws.
            SerialKey = info.SerialKey;
            Password = info.Password;
            if (nMode == 0)
            {
                SaveToSadb = info.SaveToSadb;
                ShowSadbLogin = info.ShowSadbLogin;
                ShowBackup = info.ShowBackup;
                IsUserLoggedIn = info.IsUserLoggedIn;
                _SCloudID = info.SCloudID;
                FunctionInfoList = info.FunctionInfoList;

                // A file without a function list gets an empty one, so GetFunctionInfo and
                // SetFunctionInfo can always iterate _functionInfoList.
                if (FunctionInfoList == null)
                {
                    FunctionInfoList = new List<FunctionInfoSaveVer>();
                    FunctionInfoList.Clear();
                }
            }
            return true;
        }

        private bool _WriteDatFile(string szFilePath) 
        {
            if (string.IsNullOrEmpty(szFilePath))
            {
                return false;
            }
            // Captures every persisted field, including the plain Password and the current
            // _SCloudID.
            var info = new SadbSettings
            {
                SerialKey = this.SerialKey,
                Password = this.Password,
                SaveToSadb = this.SaveToSadb,
                ShowSadbLogin = this.ShowSadbLogin,
                ShowBackup = this.ShowBackup,
                IsUserLoggedIn = this.IsUserLoggedIn,
                SCloudID = _SCloudID,
                FunctionInfoList = this.FunctionInfoList,
            };

            _SaveBinary(szFilePath, info);
            return true;
        }

        /// <summary>
        /// FileMode.Create truncates or creates the file. The object's type must be marked
        /// serializable for BinaryFormatter to write it.
        /// </summary>
        private void _SaveBinary<T>(string fpath, T target)
        {
            using (FileStream f = new FileStream(fpath, FileMode.Create, FileAccess.Write))
            {
                var bf = new BinaryFormatter();
                bf.Serialize(f, target);
            }
        }


        /// <summary>
        /// Opens the file read-only and casts the deserialized graph to T. A missing file throws
        /// FileNotFoundException.
        /// </summary>
        private T _LoadBinary<T>(string fpath)
        {
            using (var f = new FileStream(fpath, FileMode.Open, FileAccess.Read))
            {
                var bf = new BinaryFormatter();
                return (T)bf.Deserialize(f);
            }
        }


        /// <summary>
        ///     戻り値の処理
        /// </summary>
        /// <param name="szErrMsg"></param>
        /// <param name="strRet"></param>
        /// <param name="sMsg"></param>
        /// <param name="IsChangedLoginInfo"></param>
        /// <returns></returns>
        private bool _DoRsltProc(string szErrMsg, out string strRet, string sMsg = "", bool IsChangedLoginInfo = false)
        {

            // Returns true when strRet holds the final outcome, and false when the caller's
            // do/while should call the service again, which happens after a dialog has supplied
            // new credentials. Auth mode is taken once and cleared, so the confirm question can
            // appear only on this one check.
            int auth_mode = this._Auth_Mode;
            this._Auth_Mode = 0;

            strRet = "001|正常終了";

            IWin32Window wnd = new WindowWrapper((IntPtr)ParentWnd);

            // The reply must have exactly three '|' fields: a status word, a middle part, and a
            // code. The code may carry ":text", which is used as the error message.
            var er = szErrMsg.Split('|');
            var ercode = er.Length > 2 ? er[2].Split(':') : null;

            // Anything that does not split into three fields yields a 999 result with a false
            // return.
            if (er.Length != 3)
            {
                strRet = string.Format("999|異常終了|{0}", er);
                return false;
            }

            // Every "OK" reply ends processing. S000 becomes success, or 003 when the credentials
            // changed; any other code becomes 999 with the text after ':'. For example,
            // "OK|x|W01:busy" gives "999|異常終了|busy".
            if (er[0] == "OK")
            {
                if (er[2] == "S000")
                {
                    strRet = IsChangedLoginInfo == true
                            ? "003|利用者情報変更"
                            : "001|正常終了";

                    // The question shows only when Auth_Mode was 1 and the caller supplied a
                    // message. No is the default button. Yes keeps the result, No opens the login
                    // dialog (cancel there gives 002), and Cancel gives 002.
                    if (auth_mode == 1 && sMsg != "")
                    {
                        var res = MessageBox.Show(wnd
                                            , sMsg
                                            , "サンプル安心データバンク"
                                            , MessageBoxButtons.YesNoCancel
                                            , MessageBoxIcon.Question
                                            , MessageBoxDefaultButton.Button2);
                        if (res == System.Windows.Forms.DialogResult.No)
                        {
                            if (_ShowLoginDlg() == false)
                            {
                                strRet = "002|処理中断";
                            }
                        }
                        else if (res == System.Windows.Forms.DialogResult.Cancel)
                        {
                            strRet = "002|処理中断";
                        }
                    }
                }
                else
                {
                    strRet = string.Format("999|異常終了|{0}", ercode.Length > 1 ? ercode[1] : string.Empty);
                }

                return true;
            }

            // "NG" codes decide between asking the user and retrying, and stopping with a fixed
            // code. A first field that is neither OK nor NG falls through to a false return.
            if (er[0] == "NG")
            {
                switch (er[2])
                {
                    case "S001":
                    case "S001SC":
                        // Unknown-user codes are handed to the search through older settings
                        // files, and its return value is passed on unchanged.
                        return _AuthByOtherSettingFiles(auth_mode, out strRet);
                    case "S002":
                    case "S008SC":
                    case "S009SC":
                    case "S017SC":
                        // Credential errors show the login dialog; S009SC shows a warning first.
                        // Cancelling gives 002 and stops, while confirming leaves the switch and
                        // returns false, so the call is retried with the new values.
                        if (er[2] == "S009SC")
                        {
                            MessageBox.Show(wnd, "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。", "サンプル安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        if (_ShowLoginDlg() == false)
                        {
                            strRet = "002|処理中断";
                            return true;
                        }
                        break;
                    case "S005SC":
                    case "S006SC":
                        //無償、有償それぞれの期限がきれているメッセージを出す
                        bool flg = er[2] == "S005SC" ? true : false;
                        // Expiry codes: S005SC marks the free period and S006SC the paid one. Once
                        // the expiry form has been shown before, only a message box appears and
                        // processing stops with 002.
                        if (_ShowLimitDlgFlg)
                        {
                            MessageBox.Show(wnd, string.Format("お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\r\n継続して「サンプル安心データバンク」をご利用になるには、有償サービスへのお申込みが必要となります。", flg ? "無償" : "有償"), "サンプル安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            strRet = "002|処理中断";
                            return true;
                        }
                        // Otherwise the expiry form opens. When isNeedVUP is set the method stops
                        // with 002; if not, it leaves the switch and returns false, so the caller
                        // runs the request once more.
                        _ShowLimitDlg(flg);
                        strRet = "002|処理中断";

                        // 製品シリアルが変更され、シリアル番号もアカウントで管理されているものと違う場合、
                        // 期限切れの画面だけ見せて終了する。
                        if (isNeedVUP == true)
                        {
                            return true;
                        }

                        break;
                    // Storage full: a custom message box shows the serial and the lowercased
                    // product code, and processing stops with 002 without retrying.
                    case "S010"://ストレージ上限
                        Common.UnmanagedMethods.MessageBox((IntPtr)ParentWnd, "サンプル安心データバンク"
                         , "安心データバンクの容量が不足しています。\r\n容量不足を解決するには、「解決方法はこちらをクリック」を参考にしてください。"
                         , MessageBoxButtons.OK, MessageBoxIcon.Warning
                         , 35000, true
                         , -1, this.SerialKey, this.ProductInfo.ToLower()
                         );

                        strRet = "002|処理中断";
                        return true;

                    case "S016SC":
                        // No registered user: with _ShowAddUser set to 1, the registration dialog
                        // opens and a completed registration causes a retry. Otherwise the result
                        // is 999 at once.
                        if (_ShowAddUser == 1)
                        {
                            if (_ShowAddUserDlg() == false)
                            {
                                strRet = "002|処理中断";
                                return true;
                            }
                        }
                        else
                        {
                            strRet = "999|異常終了";
                            return true;
                        }
                        break;
                    // Maps the not-found code to 100, which list and download callers receive as a
                    // distinct result.
                    case "M007":
                        strRet = "100|取得対象ファイルが存在しない";
                        return true;
                    default:
                        // Any other NG code yields 999 with the text after ':' when the code field
                        // is exactly "code:text", and a generic retry-later message otherwise.
                        strRet = string.Format("999|異常終了|{0}", ercode != null && ercode.Length == 2 ? ercode[1] : "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。");
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 新規登録。
        /// </summary>
        /// <returns></returns>
        private bool _ShowAddUserDlg()
        {
            // The dialog starts from the current serial, cloud ID, product symbols and CurrVersion
            // with its dots removed, so "16.1.0" is sent as "1610". Both password boxes start
            // empty.
            var Key = this.SerialKey;
            var SCID = this._SCloudID;
            var Mainsymb = this.ProductInfo;
            var Subsymb = this.BSymbol;
            var version = CurrVersion.Replace(".", "");

            var frm = new AddUserForm();
            frm.SerialKey = Key;
            frm.Password1 = string.Empty;
            frm.Password2 = string.Empty;
            frm.SCloudID = SCID;
            frm.MainSymbol = Mainsymb;
            frm.BSymbol = Subsymb;
            frm.Version = version;

            // Any result other than OK keeps the current credentials and returns false.
            if (frm.ShowDialog(new WindowWrapper((IntPtr)ParentWnd)) != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            // The credentials are copied back before the expiry check, so they change even when
            // the method returns false below.
            this.SerialKey = frm.SerialKey;
            this.Password = frm.Password1;
            this._SCloudID = frm.SCloudID;


            // 「有効期限切れ」「新:無料退会者」のパターンは、ログインフォーム内で処理してしまう。
            if (frm.TimeLimitFlg != Common.Def.TERMSTATUS.NORMAL)
            {
                // An expired or free-withdrawn account shows the limit form and returns false,
                // which the callers treat as interrupted.
                isNeedVUP = frm.IsNeedVerUP;
                _ShowLimitDlg(frm.TimeLimitFlg == Common.Def.TERMSTATUS.FREELIMIT);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     ログイン画面を表示
        /// </summary>
        /// <returns></returns>
        private bool _ShowLoginDlg()
        {
            // Opens the login dialog with the current serial and cloud ID and an empty password.
            // On OK, SerialKey, Password and _SCloudID take the dialog's values.
            var frm = new ClLoginForm();
            frm.SerialKey = this.SerialKey;
            frm.Password = string.Empty;
            frm.SCloudID = _SCloudID;
            frm.ProductInfo = this.ProductInfo;

            if (frm.ShowDialog(new WindowWrapper((IntPtr)ParentWnd)) != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            this.SerialKey = frm.SerialKey;
            this.Password = frm.Password;
            this._SCloudID = frm.SCloudID;

            // 「有効期限切れ」「新:無料退会者」のパターンは、ログインフォーム内で処理してしまう。
            if (frm.TimeLimitFlg != Common.Def.TERMSTATUS.NORMAL)
            {
                // As in registration, an expired account shows the limit form and the login counts
                // as failed.
                isNeedVUP = frm.IsNeedVerUP;
                _ShowLimitDlg(frm.TimeLimitFlg == Common.Def.TERMSTATUS.FREELIMIT);
                return false;
            }

            // The user can switch from login to registration, and then the outcome of the
            // registration dialog decides the result.
            if (frm.AddUser)
            {
                if (_ShowAddUserDlg() == false)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        ///     バイナリーに変換
        /// </summary>
        /// <param name="LstbyData"></param>
        /// <param name="szErrMsg"></param>
        /// <returns></returns>
        private bool _FileToBinary(out List<byte[]> LstbyData, out string szErrMsg)
        {
            LstbyData = new List<byte[]>();
            LstbyData.Clear();
            szErrMsg = string.Empty;

            FileStream fs = null;


            // The config file's SplitSize takes priority unless it is -1. Otherwise SplitSize is
            // used when positive, and 1,000,000 bytes when not.
            var config = new ConfigHelper();
            config.Load();
            bool IsMyPCSplitSize = (config.SplitSize == -1) ? false : true;

            long lsplitLen = 1000000;

            if (IsMyPCSplitSize)
            {
                lsplitLen = config.SplitSize;
            }
            else
            {
                lsplitLen = SplitSize > 0 ? SplitSize : 1000000;
            }

            try
            {
                fs = new FileStream(FromFilePath, FileMode.Open, FileAccess.Read);

                long lLen = fs.Length;

                // Number of chunks rounded up. For 2,500,000 bytes at 1,000,000, the division
                // gives 2, 2×1,000,000 is not the length, so 3 chunks result; exactly 2,000,000
                // gives 2. An empty file gives an empty list.
                long lDivCnt = fs.Length / lsplitLen;
                lDivCnt = lDivCnt * lsplitLen == fs.Length ? lDivCnt : lDivCnt + 1;

                for (long i = 1; i <= lDivCnt; i++)
                {
                    // Every chunk except the last is full size. The last takes the remainder, for
                    // example 500,000 in the 2,500,000-byte case.
                    var len = i < lDivCnt ? lsplitLen : lLen - (i - 1) * lsplitLen;
                    var data = new byte[len];
                    fs.Read(data, 0, (int)len);
                    LstbyData.Add(data);
                }
            }
            catch (Exception e)
            {
                // Open or read failures come back as 999 with the message, and whatever chunks
                // were read so far remain in LstbyData.
                szErrMsg = string.Format("999|異常終了|{0}", e.Message);
                return false;
            }
            finally
            {
                if(fs!=null)
                {
                    fs.Close();
                }
            
            }

            return true;
        }
        /// <summary>
        ///     バイナリーをファイルに
        /// </summary>
        /// <param name="Lstbfile"></param>
        /// <param name="szErrMsg"></param>
        /// <returns></returns>
        private bool _BinaryToFile(byte[][] Lstbfile, out string szErrMsg)
        {
            // Writes the chunks to ToFilePath in array order, so their order must match the
            // original file. On failure it reports 999 with the path but not the exception text.
            szErrMsg = "001|正常終了";

            try
            {
                using (var f = new FileStream(ToFilePath, FileMode.Create, FileAccess.Write))
                {
                    foreach (var bfile in Lstbfile)
                    {
                        f.Write(bfile, 0, bfile.Length);
                    }
                }
            }
            catch (Exception)
            {
                szErrMsg = string.Format("999|異常終了|{0}", ToFilePath);
                return false;
            }
            return true;
        }


        /// <summary>
        ///    ファイル拡張子毎のアイコン情報を取得する
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="szErrMsg"></param>
        /// <returns></returns>
        private bool _GetIconImage(out Icon icon, out string szErrMsg)
        {
            szErrMsg = string.Empty;
            icon = null;
            try
            {
                // Asks the shell for the icon associated with FromFilePath and wraps the returned
                // handle in an Icon. Exceptions become 999 with the message.
                var shFileInfo = new Common.UnmanagedMethods.SHFILEINFO();
                var flags =
                    Common.UnmanagedMethods.ShellFileInfoFlags.SHGFI_ICON;

                // ファイル名の指定
                Common.UnmanagedMethods.SHGetFileInfo(FromFilePath, 0, out shFileInfo,
                        Marshal.SizeOf(typeof(Common.UnmanagedMethods.SHFILEINFO)), flags);

                icon = Icon.FromHandle(shFileInfo.hIcon);

            }
            catch (Exception e)
            {
                szErrMsg = string.Format("999|異常終了|{0}", e.Message);
                return false;
            }
            return true;
        }




        /// <summary>
        /// 製品有効期限切れ、新:無料退会者
        /// </summary>
        /// <param name="FreeLimitFlg">無償期限切れの場合はTrue</param>
        private void _ShowLimitDlg(bool FreeLimitFlg)
        {
            // The form receives whether the free period expired and whether isNeedVUP is set,
            // together with the credentials it needs to act on its own.
            var frm = new Forms.ClTimeLimitForm(FreeLimitFlg, isNeedVUP);
            frm.SCloudID = _SCloudID;
            frm.SerialKey = this.SerialKey;
            frm.EncryptedPass = this.EncryptedPass;
            frm.ProductInfo = this.ProductInfo;
            IWin32Window wnd = new WindowWrapper((IntPtr)ParentWnd);

            frm.ShowDialog(wnd);
            // フラグOFFの場合は期限切れだけ出して終了したいので、
            // 解決方法をクリックされたらフラグを立て
            // 解決方法案内後、GetFileListでエラーのDlgが出ないようにする
            if (isNeedVUP == false)
            {
                this._ShowLimitDlgFlg = true;
            }

        }
        #endregion

        #region ProgressFormで使う関数
        /// <summary>
        /// ProgressFormを表示する関数。
        /// </summary>
        private void _StartProgress()
        {
            // Creates the modeless progress window only once. Repeated calls reuse it until
            // EndProgress disposes it and clears the field.
            if (this._Progress == null)
            {
                var owner = new WindowWrapper((IntPtr)ParentWnd);

                this._Progress = new ProgressForm();

                // Gives the form a back-reference to this object, and TopLevel keeps it a separate
                // window owned by ParentWnd.
                this._Progress.m_Access = this;
                this._Progress.TopLevel = true;
                this._Progress.Show(owner);
            }
        }



        /// <summary>
        /// Same contract as _DoRsltProc: true means strRet is final, false means retry. It looks
        /// for a settings file of an older version whose credentials the server accepts, then moves
        /// or registers the account, or asks the user to log in or register.
        /// </summary>
        private bool _AuthByOtherSettingFiles(Int32 iAuth_Mode, out string strRet)
        {
            var svc = SvcFactory.CreateSvc();
            SCloudUserStruct user = new SCloudUserStruct();
            string path = this.SettingFilePath;
            // Default result for the early exits that return true without setting strRet, such as
            // a malformed server reply.
            strRet = string.Format("999|異常終了", 0);
            string strOut = string.Empty;//サーバから帰ってきた処理結果
            string _TmpPassOut = string.Empty;

            // The caller's serial is kept so it can be put back after older settings files have
            // overwritten SerialKey.
            string NewSerial = this.SerialKey;
            string UpdSerial = string.Empty;
            string[] errMessage;
            Common.Def.RegStatus regstat = Common.Def.RegStatus.Default;


            try
            {
                // 開発者認証
                if (CommonProc.CheckDevSerial(this.SerialKey))
                {
                    // A serial that passes the developer check is cleared and the user must log
                    // in. Confirming returns false so the request is retried with the entered
                    // credentials.
                    this.SerialKey = string.Empty;
                    if (_ShowLoginDlg() == false)
                    {
                        strRet = string.Format("002|処理中断", 0);
                        return true;
                    }
                    return false;
                }
                // The first two characters of CurrVersion give the version number, so "16.00"
                // gives 16, and an empty string gives 0, which skips the search. Non-numeric text
                // throws, and the catch below makes it 999.
                int intVersion = this.CurrVersion == "" ? 0 : Convert.ToInt32(this.CurrVersion.Substring(0, 2));

                // Walks down one version per pass and stops once 14 is reached. Starting at 16,
                // the path is tried with "15" and then "14"; 15 itself is never the value being
                // searched for.
                while (intVersion > 14)
                {
                    // Every occurrence of the current number in the path text is replaced, and the
                    // replacement builds on the previous pass's path, so each pass moves one
                    // version lower.
                    path = path.Replace(intVersion.ToString(), (intVersion - 1).ToString());
                    //ファイルがなければ次に
                    if (!File.Exists(path))
                    {
                        intVersion--;
                        continue;
                    }

                    //読み込めなければ次に
                    if (this._LoadSettings_SerialPass(path) != "001|正常終了")
                    {
                        // LoadSettings mode 1 replaces SerialKey and Password with the older
                        // file's values. An unreadable file just moves on to the next version.
                        --intVersion;
                        continue;
                    }

                    //シリアルがなければ次に
                    if (string.IsNullOrEmpty(this.SerialKey))
                    {
                        //これまでなかったバージョンをよみこんだ時もシリアルがないからパス無しで認証に行く必要は無い
                        intVersion--;
                        // An older file with no serial is skipped; without a serial there is
                        // nothing to authenticate.
                        continue;
                    }

                    // 開発者認証
                    if (CommonProc.CheckDevSerial(this.SerialKey))
                    {
                        // A developer serial found in an older file is handled like the one at the
                        // start: it is cleared and the login dialog decides.
                        this.SerialKey = string.Empty;
                        if (_ShowLoginDlg() == false)
                        {
                            strRet = string.Format("002|処理中断", 0);
                            return true;
                        }
                        return false;
                    }

                    // Tries the older file's credentials. Here the second out value goes to a
                    // local variable, so _SCloudID is not replaced by this call.
                    strOut = svc.Authenticate(this.SerialKey, this.EncryptedPass, this._SCloudID, out user, out _TmpPassOut);

                    errMessage = strOut.Split('|');


                    // A reply that does not have three fields stops the search with the default
                    // 999.
                    if (errMessage.Length != 3)
                    {
                        return true;
                    }
                                        
                    // The first version the server accepts wins. UpdSerial keeps that older serial
                    // for the move, and the caller's serial is then checked against the allowed
                    // prefix list.
                    if (errMessage[0] == "OK")
                    {
                        UpdSerial = this.SerialKey;
                        //開発者がログインするかもしれないので入力直したいシリアルが開発者シリアルだった場合は弾く
                        if (NewSerial.Trim().Length>2)
                        {
                            // The first three characters of the trimmed, lowercased new serial
                            // must be in Common.Def.ListSerial. For "ABC123" the prefix "abc" is
                            // looked up. A serial of two characters or fewer skips the check and
                            // is treated as an update.
                            if (!Common.Def.ListSerial.Exists(element => element == NewSerial.Trim().Substring(0, 3).ToLower()))
                            {
                                regstat = Common.Def.RegStatus.NgPass;
                                break;
                            }
                        }
                        regstat = Common.Def.RegStatus.Update;
                        break;
                    }
                    // An NG reply moves on to the next lower version, and strOut keeps this last
                    // reply for the classification below.
                    intVersion--;
                }


                // 適切な前バージョンのシリアルが見つからない(Version14,15で登録した安心ユーザー用）
                if (regstat == Common.Def.RegStatus.Default)
                {
                    // No accepted older serial was found. Without any reply the case becomes "no
                    // user"; otherwise the code of the last reply received chooses the handling.
                    regstat = Common.Def.RegStatus.None;

                    // 直近のバージョンで安心データバンクにシリアルがある場合は、メッセージ分岐
                    if (!string.IsNullOrEmpty(strOut))
                    {
                        // A malformed last reply stops with the default 999.
                        errMessage = strOut.Split('|');
                        if (errMessage.Length != 3)
                        {
                            return true;
                        }

                        switch (errMessage[2])
                        {
                            // Unknown-user codes lead to registration.
                            case "S001":
                            case "S001SC":
                            case "S016SC":
                                regstat = Common.Def.RegStatus.None;
                                break;

                            // Credential errors lead to the login dialog.
                            case "S002":
                            case "S008SC":
                            case "S009SC":
                            case "S017SC":
                                regstat = Common.Def.RegStatus.NgPass;
                                break;

                            // Expiry codes are treated as an update. UpdSerial was only set if
                            // some version was accepted.
                            case "S005SC":
                            case "S006SC":
                                regstat = Common.Def.RegStatus.Update;
                                break;
                        }
                    }
                }

                // シリアル復元
                this.SerialKey = NewSerial;

                // SerialKey is back to the caller's value, while Password keeps whatever the last
                // older file loaded, and the next steps use that password.
                switch (regstat)
                {
                    case Common.Def.RegStatus.NgPass:

                        // Cancelling the login gives 002. Confirming continues to the 003 result,
                        // so the caller retries.
                        if (_ShowLoginDlg() == false)
                        {
                            strRet = string.Format("002|処理中断", 0);
                            return true;
                        }
                        break;
                    case Common.Def.RegStatus.None:

                        // Registration is offered only when _ShowAddUser is 1; otherwise the
                        // result is 999.
                        if (_ShowAddUser != 1)
                        {
                            strRet = "999|異常終了";
                            return true;
                        }
                        if (_ShowAddUserDlg() == false)
                        {
                            strRet = string.Format("002|処理中断", 0);
                            return true;
                        }
                        break;
                    case Common.Def.RegStatus.Update:
                        // Asks the server to move the account from the accepted older serial to
                        // the new serial, with the current encrypted password. An NG reply stops
                        // with the default 999.
                        strOut = svc.CreateNewSerialData(UpdSerial, this.EncryptedPass, NewSerial);
                        errMessage = strOut.Split('|');
                        if (errMessage[0] == "NG")
                        {
                            return true;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception during the search, file reads or service calls becomes 999 with
                // its message, and the method stops.
                strRet = string.Format("999|異常終了|{0}", e.Message);
                return true;
            }

            //利用者情報変更
            strRet = "003|利用者情報変更";
            // Every path that reaches here reports "003|利用者情報変更" and returns false, so the caller
            // sends its request again with the updated credentials.
            return false;
        }

        /// <summary>
        /// Reads a serial and password embedded in a product's own settings file. The outputs start
        /// empty and stay empty if the marker text is not found.
        /// </summary>
        private void _LoadEnv(string fpath,out string sSerialKey,out string sPassword)
        {
            sSerialKey = string.Empty;
            sPassword = string.Empty;
            // The stream is disposed together with the BinaryReader that wraps it.
            FileStream fs = new FileStream(fpath, FileMode.Open);
            using (BinaryReader br = new BinaryReader(fs))
            {
                int i;
                // The whole file is read and decoded as UTF-8 so marker positions can be found
                // with string searches.
                byte[] by = br.ReadBytes(Convert.ToInt32(fs.Length));
                string line = Encoding.UTF8.GetString(by);
                //ログインの情報がはっているところの目印を探す
                if (this.ProductInfo.Substring(0, 3).ToUpper() == "PSL")
                {
                    // PSL files use one marker and the other three products another. The search is
                    // ordinal and finds the first occurrence only.
                    i = line.IndexOf("PDX00070");
                }
                else
                {
                    i = line.IndexOf("CSAMLOGINFO00001");
                }
                // The text is cut at a fixed offset from the marker's start: 14 characters for PSL
                // (the 8-character marker plus 6) and 19 for the others (the 16-character marker
                // plus 3).
                if (i != -1)
                {
                    //サロはこっち
                    if (this.ProductInfo.Substring(0, 3).ToUpper() == "PSL")
                    {
                        //目印入れたのでそれは飛ばす
                        line = line.Substring(i + 14);
                    }
                    else
                    {
                        //それ以外はこっち
                        line = line.Substring(i + 19);
                    }
                    //事前に設定されているのでシリアルとパスの順番で設定する
                    while (true)
                    {
                        //ログインIDが書き込まれているところは2バイトおきに1byte毎の空白が入っているのでそれを換算する動作。
                        i = line.IndexOf("\0");
                        //バイナリーに\0を探す。
                        if (i > 0)
                        {
                            // The first non-empty run of text before a '\0' becomes the serial and
                            // the next one the password; then the loop ends. A '\0' at position 0
                            // or a search with no '\0' just drops one character and searches
                            // again.
                            if (string.IsNullOrEmpty(sSerialKey))
                            {
                                sSerialKey = line.Substring(0, i);
                            }
                            else
                            {
                                sPassword = line.Substring(0, i);
                                break;
                            }
                            // The cut keeps the '\0' at position 0, so the next pass removes it
                            // one character at a time. If the text runs out before two runs are
                            // found, Substring on the empty string throws
                            // ArgumentOutOfRangeException.
                            line = line.Substring(i);
                        }
                        else
                        {
                            //見つかったのが\0じゃなければ見つけた文字だけ飛ばして次も探す
                            line = line.Substring(1);
                        }
                    }
                }
            }
        }

        #endregion

        #region 勤怠管理サービスメソッド

        /// <summary>
        /// 事業所データ一覧取得
        /// </summary>
        /// <returns></returns>
        public string GetCompanyDataList()
        {
            // The attendance methods share one pattern: each pass encrypts the current Password
            // afresh, so credentials from a login dialog take effect on retry; calls go to the
            // CSAMS web reference directly; and a thrown call returns the last interpreted result,
            // which is empty on the first pass.
            string strRet = string.Empty;
            string strOut = string.Empty;

            // The list is rebuilt from scratch on each call, so the index getters always reflect
            // the last fetch.
            _stCompanylist.Clear();

            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();
            CompanyStruct[] lstTmpKintaiServiceStruct = null;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.GetCompanyDataList(
                            SerialKey
                            , szPass
                            , _SCloudID
                            , out lstTmpKintaiServiceStruct);
                }
                catch (Exception)
                {
                    return strOut;
                }

                // The raw reply is kept in strRet, while _DoRsltProc writes its interpreted form
                // into strOut, which is what the method returns.
                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            // Each CompanyStruct is copied field by field. ServiceSerialNo is stored as
            // szPartitionKey.
            foreach (var stKintai in lstTmpKintaiServiceStruct)
            {
                CompanyDataStruct Data = new CompanyDataStruct();

                Data.szPartitionKey = stKintai.ServiceSerialNo;
                Data.CompanyID = stKintai.CompanyID;
                Data.CompanyName = stKintai.CompanyName;
                Data.Biko = stKintai.Biko;
                Data.PayYM = stKintai.PayYM;
                _stCompanylist.Add(Data);
            }
            return strOut;
        }

        /// <summary>
        ///     事業所リストボックスに表示する件数を戻す
        /// </summary>
        /// <returns>リストボックスに表示する件数</returns>
        public int GetCompanyListCount()
        {
            return _stCompanylist.Count;
        }

        /// <summary>
        ///     事業所リストボックスに表示する1件分の情報を戻す
        /// </summary>
        /// <param name="index">表示するインデックス</param>
        /// <returns>指定されたインデックスのデータ</returns>
        public CompanyDataStruct GetOneCompanyData(int index)
        {
            // An index at or past the end returns an empty CompanyDataStruct. A negative index
            // makes ElementAt throw.
            return index >= _stCompanylist.Count ? new CompanyDataStruct() : _stCompanylist.ElementAt(index);
        }

        /// <summary>
        ///     事業所データ追加
        /// </summary>
        /// <returns></returns>
        public string AddCompData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            // A new company is sent with ID 0 and an empty service serial. The PayYMSpecified flag
            // makes the XML serializer include PayYM, which would otherwise be left out.
            CompanyStruct stCompany = new CompanyStruct();
            stCompany.ServiceSerialNo = "";
            stCompany.CompanyID = 0;
            stCompany.CompanyName = _szCompanyName;
            stCompany.Biko = _szBiko;
            stCompany.PayYM = _nPayYM;
            stCompany.PayYMSpecified = true;
            var result = true;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // The server's new company ID is written straight into _nCompanyID, so later
                    // update, delete and department calls target that company.
                    strOut = wrefCSAMS.AddCompanyData(SerialKey, szPass, _SCloudID
                            , stCompany
                            , out _nCompanyID
                            , out result);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));
            return strOut;
        }

        /// <summary>
        ///     事業所データ削除
        /// </summary>
        /// <returns></returns>
        public string DeleteCompData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            // The company comes from _nCompanyID and is sent as decimal text.
            string szCompanyID = _nCompanyID.ToString();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.DeleteCompanyData(SerialKey, szPass, _SCloudID
                            , szCompanyID);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));
            return strOut;
        }

        /// <summary>
        ///     事業所データ更新
        /// </summary>
        /// <returns></returns>
        public string UpdateCompData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            CompanyStruct stCompany = new CompanyStruct();
            stCompany.ServiceSerialNo = "";
            // Unlike AddCompData, the update sends the current _nCompanyID and marks it specified
            // so the server receives it.
            stCompany.CompanyID = _nCompanyID;
            stCompany.CompanyName = _szCompanyName;
            stCompany.Biko = _szBiko;
            stCompany.PayYM = _nPayYM;
            stCompany.PayYMSpecified = true;
            stCompany.CompanyIDSpecified = true;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.UpdateCompanyData(SerialKey, szPass, _SCloudID
                            , stCompany);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));
            return strOut;
        }
        /// <summary>
        ///     部門データ追加
        /// </summary>
        public void AddBumonData()
        {
            // Builds one department entry from the current properties. Nothing is sent until
            // AddBumonAllData or SynchronizedBumonData runs.
            WebReference.BumonStruct stBumon = new WebReference.BumonStruct();
            stBumon.ServiceSerialNo = this.SerialKey;
            stBumon.CompanyID = this.CompanyID;
            stBumon.BumonID = this.BumonID;
            stBumon.BumonName = this.BumonName;

            stBumon.DaiIchiCode = this.DaiIchiCode;
            stBumon.ChuIchiCode = this.ChuIchiCode;
            stBumon.ShoIchiCode = this.ShoIchiCode;
            stBumon.CompanyIDSpecified = true;
            stBumon.BumonIDSpecified = true;
            stBumon.DaiIchiCodeSpecified = true;
            stBumon.ChuIchiCodeSpecified = true;
            stBumon.ShoIchiCodeSpecified = true;

            // Entries are unique per company and department ID; a later call with the same pair is
            // ignored and the first entry stays. For example, adding department 3 of company 1
            // twice keeps only the first name.
            var value = Array.Find(_stBumonlist.ToArray(), d => d.CompanyID.Equals(this.CompanyID) && d.BumonID.Equals(this.BumonID));
            
            if(value == null)
            {
                _stBumonlist.Add(stBumon);
            }
            
        }
        /// <summary>
        ///     部門データ全データ追加
        /// </summary>
        /// <returns></returns>
        public string AddBumonAllData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // The whole buffered list is sent in one request.
                    strOut = wrefCSAMS.AddBumonAllData(
                            SerialKey, szPass, _SCloudID, _stBumonlist.ToArray());
                }
                catch (Exception)
                {
                    // Whether the call throws or completes, the buffer is replaced by a new empty
                    // list, so each batch is sent at most once and must be rebuilt for another
                    // attempt.
                    _stBumonlist = null;
                    _stBumonlist = new List<WebReference.BumonStruct>();
                    _stBumonlist.Clear();
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            // The buffer is emptied even when _DoRsltProc reports an error, so a failed batch is
            // not kept.
            _stBumonlist = null;
            _stBumonlist = new List<WebReference.BumonStruct>();
            _stBumonlist.Clear();
            return strOut;
        }

        /// <summary>
        ///     部門データ全データ削除
        /// </summary>
        /// <returns></returns>
        public string DeleteBumonAllData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            // Deletes every department of the company in _nCompanyID. The buffer is not touched.
            string szCompanyID = _nCompanyID.ToString();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.DeleteBumonAllData(
                            SerialKey, szPass, _SCloudID, szCompanyID);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));
            return strOut;
        }

        /// <summary>
        ///     部門データ同期
        /// </summary>
        /// <returns></returns>
        public string SynchronizedBumonData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            string szCompanyID = _nCompanyID.ToString();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // Sends the company ID together with the buffered list in one request and
                    // empties the buffer afterwards, in the same way as AddBumonAllData.
                    strOut = wrefCSAMS.SynchronizedBumonData(
                            SerialKey, szPass, _SCloudID, szCompanyID, _stBumonlist.ToArray());
                }
                catch (Exception)
                {
                    _stBumonlist = null;
                    _stBumonlist = new List<WebReference.BumonStruct>();
                    _stBumonlist.Clear();
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            _stBumonlist = null;
            _stBumonlist = new List<WebReference.BumonStruct>();
            _stBumonlist.Clear();
            return strOut;
        }

        /// <summary>
        ///     入力者データ追加
        /// </summary>
        public void AddInputUserData()
        {
            // Buffers one input user from the current properties. Nothing is sent until the batch
            // methods run.
            InputUserStruct stInput = new InputUserStruct();

            stInput.ServiceSerialNo = this.SerialKey;
            stInput.CompanyID = this.CompanyID;
            // UserType 0 maps to Shain and every other value to Group.
            stInput.UserType = this.UserType == 0 ? global::Evnevo.CSAM.WebReference.UserTyp.Shain : global::Evnevo.CSAM.WebReference.UserTyp.Group;
            stInput.ShainID = this.ShainID;
            stInput.ShainName = this.ShainName;
            stInput.GroupID = this.GroupID;
            stInput.GroupName = this.GroupName;
            stInput.BumonID = this.BumonID;
            stInput.CompanyIDSpecified = true;
            stInput.ShainIDSpecified = true;
            stInput.GroupIDSpecified = true;
            stInput.BumonIDSpecified = true;
            stInput.UserTypeSpecified = true;

            // Duplicate key depends on UserType: employees are unique per company and ShainID,
            // groups per company and BumonID. Two group entries for the same department but
            // different GroupID keep only the first.
            var value = Array.Find(_stInputUserlist.ToArray()
                , d => { return this.UserType == 0 ? d.CompanyID.Equals(this.CompanyID) && d.ShainID.Equals(this.ShainID) : d.CompanyID.Equals(this.CompanyID) && d.BumonID.Equals(this.BumonID); });

            if (value == null)
            {
                _stInputUserlist.Add(stInput);
            }
        }
        /// <summary>
        ///     入力者データ全データ追加
        /// </summary>
        /// <returns></returns>
        public string AddInputUserAllData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // Sends all buffered input users in one request. The buffer is emptied
                    // afterwards whatever the outcome.
                    strOut = wrefCSAMS.AddInputUserAllData(
                            SerialKey, szPass, _SCloudID, _stInputUserlist.ToArray());
                }
                catch (Exception)
                {
                    _stInputUserlist = null;
                    _stInputUserlist = new List<InputUserStruct>();
                    _stInputUserlist.Clear();
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            _stInputUserlist = null;
            _stInputUserlist = new List<InputUserStruct>();
            _stInputUserlist.Clear();
            return strOut;
        }

        /// <summary>
        ///     入力者データ削除
        /// </summary>
        /// <returns></returns>
        public string DeleteInputUserAllData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            // Removes every input user of the company in _nCompanyID on the server.
            string szCompanyID = _nCompanyID.ToString();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.DeleteInputUserAllData(
                            SerialKey, szPass, _SCloudID, szCompanyID);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));
            return strOut;
        }

        /// <summary>
        ///     入力者データ同期
        /// </summary>
        /// <returns></returns>
        public string SynchronizedInputUserData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            string szCompanyID = _nCompanyID.ToString();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // Sends the buffered users for the company and then empties the buffer, in the
                    // same way as the add method.
                    strOut = wrefCSAMS.SynchronizedInputUserData(
                            SerialKey, szPass, _SCloudID, szCompanyID,_stInputUserlist.ToArray());
                }
                catch (Exception)
                {
                    _stInputUserlist = null;
                    _stInputUserlist = new List<InputUserStruct>();
                    _stInputUserlist.Clear();
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            _stInputUserlist = null;
            _stInputUserlist = new List<InputUserStruct>();
            _stInputUserlist.Clear();
            return strOut;
        }

        /// <summary>
        ///     勤怠管理サービスデータ追加
        /// </summary>
        public void AddKintaiData(
              string id
            , Int32 itemkind
            , string itemname
            , Int32 timecount)
        {
            // Builds one attendance item for the current ShainID. The id and name are trimmed
            // before they are stored.
            KintaiServiceStruct stData = new KintaiServiceStruct();

            stData.ShainID = this.ShainID;
            stData.Id = id.Trim();
            stData.ItemKind = itemkind;
            stData.ItemName = itemname.Trim();
            // TimeCount is kept only for the trimmed ids "11001", "11002" and "11012"; every other
            // id stores 0. For example, " 11002 " keeps its count, while "11003" is sent with 0.
            stData.TimeCount = id.Trim().Equals("11001") ? timecount : id.Trim().Equals("11002") ? timecount : id.Trim().Equals("11012") ? timecount : 0;
            stData.ShainIDSpecified = true;
            stData.ItemKindSpecified = true;
            stData.TimeCountSpecified = true;

            // At most one entry per id and ShainID is buffered; a repeated item for the same
            // employee is ignored.
            var value = Array.Find(_stKintailist.ToArray(), d => d.Id.Equals(id) && d.ShainID.Equals(this.ShainID));

            if (value == null)
            {
                _stKintailist.Add(stData);
            }
        }

        /// <summary>
        ///     勤怠管理サービスデータ全データ追加
        /// </summary>
        /// <returns></returns>
        public string AddKintaiAllData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // The company ID and PayYM go with explicit specified flags, and the buffered
                    // items follow. The buffer is emptied afterwards.
                    strOut = wrefCSAMS.AddKintaiAllData(
                            SerialKey, szPass, _SCloudID, _nCompanyID, true, PayYM, true, _stKintailist.ToArray());
                }
                catch (Exception)
                {
                    _stKintailist = null;
                    _stKintailist = new List<KintaiServiceStruct>();
                    _stKintailist.Clear();
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            _stKintailist = null;
            _stKintailist = new List<KintaiServiceStruct>();
            _stKintailist.Clear();
            return strOut;
        }

        /// <summary>
        ///     勤怠管理サービスデータ削除
        /// </summary>
        /// <returns></returns>
        public string DeleteKintaiAllData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            // Removes all attendance data for the company in _nCompanyID.
            string szCompanyID = _nCompanyID.ToString();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.DeleteKintaiAllData(
                            SerialKey, szPass, _SCloudID, szCompanyID);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));
            return strOut;
        }

        /// <summary>
        ///     勤怠管理サービスデータ同期
        /// </summary>
        /// <returns></returns>
        public string SynchronizedKintaiData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // Sends the buffered items for the company and PayYM and then empties the
                    // buffer, in the same way as AddKintaiAllData.
                    strOut = wrefCSAMS.SynchronizedKintaiData(
                            SerialKey, szPass, _SCloudID
                            , _nCompanyID, true, PayYM, true, _stKintailist.ToArray());
                }
                catch (Exception)
                {
                    _stKintailist = null;
                    _stKintailist = new List<KintaiServiceStruct>();
                    _stKintailist.Clear();
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            _stKintailist = null;
            _stKintailist = new List<KintaiServiceStruct>();
            _stKintailist.Clear();
            return strOut;
        }

        /// <summary>
        ///     シリアルのAES暗号化
        /// </summary>
        /// <returns>なし</returns>
        public void EncryptSerial()
        {

            // Encrypts SerialKey with the same helper as the password, then Uri.EscapeDataString
            // percent-encodes reserved characters before the result is stored for EncPass.
            var szEncPass = AESEncrypt.EncryptString(this.SerialKey, "AES_KEY_PLACEHOLDER");
            _szEncPass = Uri.EscapeDataString(szEncPass);
        }

        
        /// <summary>
        ///     勤怠管理からの会社情報取得処理
        /// </summary>
        /// <param name="companyID">会社ID</param>
        /// <param name="companyName">会社名</param>
        /// <param name="biko">備考</param>
        /// <returns>処理結果</returns>
        public string GetCompanyDataByID(int companyID, out string companyName, out string biko)
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            // The outputs start empty and are filled only when the returned company has a
            // non-empty name.
            companyName = string.Empty;
            biko = string.Empty;

            CompanyStruct lstCompany = null;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.GetCompanyData(
                            SerialKey
                            , szPass
                            , _SCloudID
                            , companyID.ToString()
                            , out lstCompany);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            if (!string.IsNullOrEmpty(lstCompany.CompanyName))
            {
                companyName = lstCompany.CompanyName;
                biko = lstCompany.Biko;
            }
            return strOut;
        }
        
        /// <summary>
        ///     入力者と表示順リストを取得する
        /// </summary>
        /// <param name="companyID">会社ID</param>
        /// <returns>処理結果</returns>
        public string CreateInputUserDataList(int companyID)
        {
            string strRet = string.Empty;
            string strOut = string.Empty;

            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();
            // The previous array is dropped before the request, so after a thrown call
            // IsExistShainName has nothing to search.
            _lstInputUser = null;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.GetInputUserDataList(
                            SerialKey
                            , szPass
                            , _SCloudID
                            , companyID.ToString()
                            , out _lstInputUser);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            return strOut;
        }

        /// <summary>
        ///     社員名が同じ社員が存在するかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsExistShainName(int shainID, string shainName)
        {
            // Requires CreateInputUserDataList to have filled _lstInputUser. The scan stops at the
            // first employee-type entry with the given ShainID and returns true only if its name
            // matches exactly, with case taken into account.
            for (long i = 0; i < _lstInputUser.LongCount(); i++)
            {
                if (_lstInputUser[i].UserType == 0 && _lstInputUser[i].ShainID == shainID)
                {
                    if (!_lstInputUser[i].ShainName.Equals(shainName))
                    {
                        break;
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     テーブルにて保存されている社員と、選択している社員から勤怠項目リストを作る
        /// </summary>
        /// <returns>処理結果</returns>
        public string GetKintaiDetailDataList(int companyID, int shainID, string shainName, int payYM)
        {
            string strRet = string.Empty;
            string strOut = string.Empty;

            // The detail list is cleared first, so after a failure the detail getters report zero
            // items.
            _stKintaiDetaillist.Clear();

            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();
            KintaiStruct[] lstKintai = null;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // Offset 0 and count 1 are passed in the positions that
                    // CreateKintaiDetailDataList uses for paging, and only the first returned
                    // entry's details are copied below.
                    strOut = wrefCSAMS.GetKintaiDataList(
                            SerialKey
                            , szPass
                            , _SCloudID
                            , companyID.ToString()
                            , shainID.ToString()
                            , shainName
                            , payYM.ToString()
                            , 0
                            , true
                            , 1
                            , true
                            , out lstKintai);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            if (lstKintai.Count() > 0)
            {
                foreach (KintaiDetailStruct stKintai in lstKintai[0].lstKintaiDetail)
                {
                    KintaiDetailDataStruct stKintaiDetail = new KintaiDetailDataStruct();

                    stKintaiDetail.KintaiID = stKintai.KintaiID;
                    stKintaiDetail.KintaiKind = stKintai.ItemKind;
                    stKintaiDetail.KintaiName = stKintai.KintaiName;
                    stKintaiDetail.KintaiTimeCount = stKintai.TimeCount;
                    _stKintaiDetaillist.Add(stKintaiDetail);
                }
            }

            return strOut;
        }

        
        /// <summary>
        ///     会社の人数分勤怠情報を作る
        /// </summary>
        /// <returns>処理結果</returns>
        public string CreateKintaiDetailDataList(int companyID, int payYM)
        {
            string strRet = string.Empty;
            string strOut = string.Empty;

            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();
            WebReference.KintaiStruct[] lstTmpKintai = null;
            // Fetches a whole company's attendance for one pay month in pages. _lstKintai is
            // cleared first and sized to the server's total count.
            _lstKintai = null;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // 総件数を取得

                    int count = 0;
                    bool Existflg = true;
                    strOut = wrefCSAMS.GetKintaiDataCnt(
                            SerialKey
                            , szPass
                            , _SCloudID
                            , companyID.ToString()
                            , ""
                            , ""
                            , payYM.ToString()
                            , out count
                            , out Existflg);

                    _lstKintai = new KintaiStruct[count];

                    int counts = 0;
                    bool IsKintaiList = true;
                    Int32 iMaxcount = 0;
                    bool ExistFlg = true;
                    bool loopend = false;

                    while (true)
                    {
                        // Pages are 200 entries long. A count of 450 requests offsets 0, 200 and
                        // 400 with sizes 200, 200 and 50; a count of 400 ends after the second
                        // page, whose size is exactly 200.
                        if ((counts + 200) < count)
                        {
                            iMaxcount = 200;
                        }
                        else
                        {
                            iMaxcount = count - counts;
                            loopend = true;
                        }

                        strOut = wrefCSAMS.GetKintaiDataList(
                                SerialKey
                                , szPass
                                , _SCloudID
                                , companyID.ToString()
                                , ""
                                , ""
                                , payYM.ToString()
                                , counts
                                , IsKintaiList
                                , iMaxcount
                                , ExistFlg
                                , out lstTmpKintai);

                        // Each page is copied into its slot in _lstKintai by offset, so the pages
                        // must arrive in order and hold at least iMaxcount entries.
                        Array.Copy(lstTmpKintai, 0, _lstKintai, counts, iMaxcount);

                        if (loopend)
                        {
                            break;
                        }

                        counts += 200;
                    }

                }
                catch (Exception)
                {
                    return strOut;
                }

                // Only the reply of the last page reaches _DoRsltProc; the replies of the count
                // call and earlier pages are overwritten. A retry starts the paging from the
                // beginning.
                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            return strOut;
        }

        /// <summary>
        ///     1人分のListを作り直して、項目を更新
        /// </summary>
        /// <returns>該当する社員が見つかった場合はTrue</returns>
        public bool CreateOneKintaiDetailData(int shainID)
        {
            // Builds the display list for one employee from the array cached by
            // CreateKintaiDetailDataList, with no server call. Only the first entry with that
            // ShainID is used.
            _stKintaiDetaillist.Clear();
            
            for (long i = 0; i < _lstKintai.LongCount(); i++)
            {
                if (_lstKintai[i].ShainID == shainID)
                {
                    foreach (KintaiDetailStruct stKintai in _lstKintai[i].lstKintaiDetail)
                    {
                        KintaiDetailDataStruct stKintaiDetail = new KintaiDetailDataStruct();
                        stKintaiDetail.KintaiID = stKintai.KintaiID;
                        stKintaiDetail.KintaiKind = stKintai.ItemKind;
                        stKintaiDetail.KintaiName = stKintai.KintaiName;
                        stKintaiDetail.KintaiTimeCount = stKintai.TimeCount;
                        _stKintaiDetaillist.Add(stKintaiDetail);
                    }
                    return true;
                }
            }
            // No matching employee leaves the display list empty and returns false.
            return false;
        }
        
        /// <summary>
        ///     リストボックスに表示する件数を戻す
        /// </summary>
        /// <returns>リストボックスに表示する件数</returns>
        public int GetKintaiDetailListCount()
        {
            return _stKintaiDetaillist.Count;
        }
        /// <summary>
        ///     リストボックスに表示する1件分の情報を戻す
        /// </summary>
        /// <param name="index">表示するインデックス</param>
        /// <returns>指定されたインデックスのデータ</returns>
        public KintaiDetailDataStruct GetOneKintaiDetailData(int index)
        {
            // Indexes that are negative or past the end return an empty item instead of throwing.
            return index >= _stKintaiDetaillist.Count || index < 0 ? new KintaiDetailDataStruct() : _stKintaiDetaillist.ElementAt(index);
        }

        
        /// <summary>
        ///     打刻サービスデータをテーブルから取ってくる
        /// </summary>
        /// <returns>処理結果</returns>
        public string GetDakokuDataList(
              int companyID
            , int shainID
            , string shainName
            , int dakokuStartYMD
            , int dakokuEndYMD)
        {
            string strRet = string.Empty;
            string strOut = string.Empty;

            // Fetches time stamps for one employee and date range directly from the server,
            // replacing the current display rows.
            _stDakokulist.Clear();

            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();
            DakokuStruct[] lstTmpDakoku = null;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // Offset 0 and count 1 are passed in the positions that CreateDakokuDataList
                    // uses for paging.
                    strOut = wrefCSAMS.GetDakokuDataList(
                            SerialKey
                            , szPass
                            , _SCloudID
                            , companyID.ToString()
                            , shainID.ToString()
                            , shainName
                            , dakokuStartYMD.ToString()
                            , dakokuEndYMD.ToString()
                            , 0
                            , true
                            , 1
                            , true
                            , out lstTmpDakoku);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            // Each returned stamp is copied into the display rows with its go, out, in and leave
            // times.
            foreach (var stDakoku in lstTmpDakoku)
            {
                DakokuDataStruct Data = new DakokuDataStruct();

                Data.DakokuYMD = stDakoku.DakokuYMD;
                Data.GoTime = stDakoku.GoTime;
                Data.OutTime = stDakoku.OutTime;
                Data.InTime = stDakoku.InTime;
                Data.LeaveTime = stDakoku.LeaveTime;
                _stDakokulist.Add(Data);
            }

            return strOut;
        }
        

        /// <summary>
        ///     サーバーから指定の会社の打刻情報を作る
        /// </summary>
        /// <returns>処理結果</returns>
        public string CreateDakokuDataList(int companyID,int dakokuStartYMD, int dakokuEndYMD)
        {
            string strRet = string.Empty;
            string strOut = string.Empty;

            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();
            DakokuStruct[] lstTmpDakoku = null;
            // Fetches a whole company's stamps for the range in pages of 300 into _lstDakoku,
            // which CreateOneDakokuData filters later without further server calls.
            _lstDakoku = null;

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    // 総件数を取得
                    int count = 0;
                    bool Existflg = true;
                    strOut = wrefCSAMS.GetDakokuDataCnt(SerialKey
                            , szPass
                            , _SCloudID
                            , companyID.ToString()
                            , ""
                            , ""
                            , dakokuStartYMD.ToString()
                            , dakokuEndYMD.ToString()
                            , out count
                            , out Existflg);

                    _lstDakoku = new DakokuStruct[count];

                    int counts = 0;
                    bool IsDakokuList = true;
                    Int32 iMaxcount = 0;
                    bool ExistFlg = true;
                    bool loopend = false;
                    while (true)
                    {
                        // A count of 700 requests offsets 0, 300 and 600 with sizes 300, 300 and
                        // 100; a count of exactly 300 is fetched in a single page.
                        if ((counts + 300) < count)
                        {
                            iMaxcount = 300;
                        }
                        else
                        {
                            iMaxcount = count - counts;
                            loopend = true;
                        }

                        strOut = wrefCSAMS.GetDakokuDataList(
                                SerialKey
                                , szPass
                                , _SCloudID
                                , companyID.ToString()
                                , ""
                                , ""
                                , dakokuStartYMD.ToString()
                                , dakokuEndYMD.ToString()
                                , counts
                                , IsDakokuList
                                , iMaxcount
                                , ExistFlg
                                , out lstTmpDakoku);

                        // Pages are placed by offset into the presized array, in the same way as
                        // the attendance paging.
                        Array.Copy(lstTmpDakoku, 0, _lstDakoku, counts, iMaxcount);

                        if (loopend)
                        {
                            break;
                        }

                        counts += 300;
                    }

                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));

            return strOut;
        }
        

        /// <summary>
        ///     リストを作り直して、項目を更新
        /// </summary>
        /// <returns>常にTrue</returns>
        public bool CreateOneDakokuData(int shainID,int StartYMD,int EndYMD)
        {
            // Needs CreateDakokuDataList to have run first, since it iterates _lstDakoku. It
            // always returns true, even when no row matches.
            _stDakokulist.Clear();

            //全員リストから指定の年月で必要な部分だけ取る
            foreach (var stDakoku in _lstDakoku)
            {
                // The range is inclusive at both ends: with StartYMD 5 and EndYMD 9, stamps dated
                // 5 and 9 are kept and 4 and 10 are not.
                if (stDakoku.ShainID == shainID && StartYMD <= stDakoku.DakokuYMD && stDakoku.DakokuYMD <= EndYMD)
                {
                    var Data = new DakokuDataStruct();
                    
                    Data.DakokuYMD = stDakoku.DakokuYMD;
                    Data.GoTime = stDakoku.GoTime;
                    Data.OutTime = stDakoku.OutTime;
                    Data.InTime = stDakoku.InTime;
                    Data.LeaveTime = stDakoku.LeaveTime;
                    _stDakokulist.Add(Data);
                }
            }

            return true;
        }
        

        /// <summary>
        ///     リストボックスに表示する件数を戻す
        /// </summary>
        /// <returns>リストボックスに表示する件数</returns>
        public int GetDakokuListCount()
        {
            return _stDakokulist.Count;
        }
        /// <summary>
        ///     リストボックスに表示する1件分の情報を戻す
        /// </summary>
        /// <param name="index">表示するインデックス</param>
        /// <returns>指定されたインデックスのデータ</returns>
        public DakokuDataStruct GetOneDakokuData(int index)
        {
            // Indexes that are negative or past the end return an empty row.
            return index >= _stDakokulist.Count || index < 0 ? new DakokuDataStruct() : _stDakokulist.ElementAt(index);
        }

        
        /// <summary>
        ///     打刻サービスデータ削除
        /// </summary>
        /// <returns>処理結果</returns>
        public string DeleteDakokuAllData()
        {
            string strRet = string.Empty;
            string strOut = string.Empty;
            WebReference.CSAMS wrefCSAMS = new WebReference.CSAMS();

            // Removes every time stamp of the company in _nCompanyID.
            string szCompanyID = _nCompanyID.ToString();

            do
            {
                var szPass = AESEncrypt.EncryptString(this.Password, "AES_KEY_PLACEHOLDER");
                try
                {
                    strOut = wrefCSAMS.DeleteDakokuAllData(
                            SerialKey, szPass, _SCloudID, szCompanyID);
                }
                catch (Exception)
                {
                    return strOut;
                }

                strRet = strOut;
            } while (!_DoRsltProc(strRet, out strOut));
            return strOut;
        }

        /// <summary>
        ///     クリアメソッド
        /// </summary>
        public void ClearList()
        {
            // Empties the three batch buffers without sending anything, which discards any entries
            // added since the last send.
            _stBumonlist.Clear();

            _stInputUserlist.Clear();

            _stKintailist.Clear();
        }
        #endregion


        /// <summary>
        ///     機能情報
        /// </summary>
        public List<FunctionInfoSaveVer> FunctionInfoList
        {
            set
            {
                // The setter stores the caller's list itself, so later SetFunctionInfo calls
                // change that same list. _ReadDatFile assigns the list loaded from the file here.
                _functionInfoList = value;
            }
            get
            {
                return _functionInfoList;
            }
        }

        /// <summary>
        ///     機能情報を取得する
        /// </summary>
        /// <param name="functionId">機能ID</param>
        /// <returns>機能情報</returns>
        public FunctionInfo GetFunctionInfo(string functionId)
        {
            // Returns default(FunctionInfo) when no entry has the given ID. Only the first
            // matching entry is read.
            FunctionInfo functionInfo = default(FunctionInfo);

            for (int i = 0; i < _functionInfoList.Count; i++)
            {
                if (_functionInfoList[i].FunctionID == functionId)
                {
                    FunctionInfoSaveVer info = _functionInfoList[i];

                    functionInfo.FunctionID = info.FunctionID;
                    functionInfo.SadbCheck = info.SadbCheck;
                    functionInfo.SadbPdfCheck = info.SadbPdfCheck;
                    break;
                }
            }

            return functionInfo;
        }

        /// <summary>
        ///     機能情報を設定する
        /// </summary>
        /// <param name="funcInfo">機能情報</param>
        /// <returns>正常完了時はTrue、異常時はFalseが戻る</returns>
        public bool SetFunctionInfo(FunctionInfo funcInfo)
        {
            bool exist = false;

            // The first entry with the same ID is updated in place. Without one, a new entry is
            // appended, so each ID appears at most once as long as only this method adds entries.
            // It always returns true, and the change is persisted only by SaveSettings.
            for (int i = 0; i < _functionInfoList.Count; i++)
            {
                if (_functionInfoList[i].FunctionID == funcInfo.FunctionID)
                {
                    exist = true;

                    _functionInfoList[i].SadbCheck = funcInfo.SadbCheck;
                    _functionInfoList[i].SadbPdfCheck = funcInfo.SadbPdfCheck;
                    break;
                }
            }

            if (!exist)
            {
                var info = new FunctionInfoSaveVer();
                info.FunctionID = funcInfo.FunctionID;
                info.SadbCheck = funcInfo.SadbCheck;
                info.SadbPdfCheck = funcInfo.SadbPdfCheck;
                _functionInfoList.Add(info);
            }

            return true;
        }

        /// <summary>
        ///     キャンセルボタンを付けたい・画面をすっきりさせたい時に使用可能
        /// </summary>
        /// <param name="doWork"></param>
        /// <param name="doWorkArg">引数</param>
        /// <param name="title">抬頭</param>
        /// <param name="message">ファイル通信中に出るメッセージ</param>
        /// <param name="filename"></param>
        /// <param name="canCancel">キャンセルボタンを表示するかどうか</param>
        /// <param name="result">継承クラスで備えてるResultクラスの値が格納されて返ってくる。</param>
        /// <returns></returns>
        private DialogResult _ShowProgressForm(
            DoWorkEventHandler doWork, object doWorkArg, string filename, string title, string message, bool canCancel, out ProgressResult result)
        {
            // Runs doWork inside a ProgressForm owned by ParentWnd and turns the form's outcome
            // into the code the public wrappers return through result.Err.
            result = null;
            using (var f = new ProgressForm())
            {
                try
                {
                    f.ParentWnd = new WindowWrapper((IntPtr)ParentWnd);
                    f.Text = title;
                    f.ReportProgressMessage(message, filename);
                    f.CanCancel = canCancel;
                    f.RunWorker(doWork, doWorkArg);

                    // Abort and any unexpected result become 999, Cancel becomes 002, and OK takes
                    // the form's own Result object. An unexpected result also forces the form's
                    // DialogResult to Abort.
                    switch (f.DialogResult)
                    {
                        case DialogResult.Abort:
                            result = new ProgressResult { Err = "999|異常終了" };
                            break;
                        case DialogResult.Cancel:
                            result = new ProgressResult { Err = "002|処理中断" };
                            break;
                        case DialogResult.OK:
                            result = new ProgressResult { Err = "001|正常終了" };
                            result = f.Result;
                            break;
                        default:
                            result = new ProgressResult { Err = "999|異常終了" };
                            f.DialogResult = DialogResult.Abort;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception while setting up or running the form returns the full exception
                    // text as Err, not a code string.
                    result = new ProgressResult { Err = ex.ToString() };
                    f.DialogResult = DialogResult.Abort;
                }
                return f.DialogResult;
            }
        }






        #region ダウンロード
        /// <summary>
        ///     ダウンロード
        /// </summary>
        /// <returns>処理結果</returns>
        public string GetFileDirect()
        {
            var szMessage = string.Empty;
            szMessage = "サンプル安心データバンクのファイルを取得しています...";

            ProgressResult result;
            // The worker receives the object array as its argument and reads everything else from
            // this object's fields.
            _ShowProgressForm(GetFileDownLoad, new object[] { new ProgressForm() }, this.FileName, "サンプル安心データバンク", szMessage, true, out result);
            return result.Err;
        }



        /// <summary>
        /// Downloads a file that the server stores as a list of parts. Each part is fetched with
        /// retry through _DoRsltProc, and the file is written only after every part has arrived.
        /// </summary>
        public void GetFileDownLoad(object sender, DoWorkEventArgs e)
        {
            string strRet;

            var svc = SvcFactory.CreateSvc();
            
            strRet = "001|正常終了";
            string[] url = null;

            var progress = sender as ProgressForm;
            // The worker must be started by a ProgressForm, because it reads the form's
            // cancellation state. Any other sender throws ArgumentException.
            if (sender is ProgressForm == false)
            {
                throw new ArgumentException("sender");
            }

            var cancelable = progress.Cancelable;
            try
            {
                // The first reply gives the part locations in url; it is not passed to
                // _DoRsltProc. Cancellation is checked after it and after every part.
                strRet = svc.GetFileOneDataList(
                    this.SerialKey, this.EncryptedPass, this._SCloudID,
                    this.ProductInfo, this.FileType,
                    true/*クライアント側から機能IDを使わないと指定*/,
                    this.FileName,
                    out url);

                if (cancelable.IsCancellationRequested)
                {
                    cancelable.ThrowCancelledException();
                }
                var chunks = new List<byte[]>();
                foreach (var strUrl in url)
                {
                    byte[] data = null;

                    // Each part is requested again whenever _DoRsltProc asks for a retry, for
                    // example after a successful login dialog.
                    do
                    {
                        strRet = svc.GetFileURLData(
                                this.SerialKey, this.EncryptedPass, this._SCloudID,
                                this.ProductInfo, this.FileType,
                                true/*クライアント側から機能IDを使わないと指定*/,
                                this.FileName,
                                strUrl,
                                out data);

                        if (cancelable.IsCancellationRequested)
                        {
                            cancelable.ThrowCancelledException();
                        }
                    } while (!_DoRsltProc(strRet, out strRet));

                    // The first part that does not end with 001 stops the loop, and that code
                    // becomes the worker's result. Parts already fetched are discarded.
                    if (strRet != "001|正常終了")
                    {
                        break;
                    }
                    chunks.Add(data);
                }
                if (strRet == "001|正常終了")
                {
                    // The parts are written to ToFilePath in the order of the url list. A write
                    // failure becomes "999|異常終了|path".
                    this._BinaryToFile(chunks.ToArray(), out strRet);
                }

            }
            catch (CancelledException)
            {
                // A cancellation marks the worker as cancelled and reports 002.
                e.Cancel = true;
                strRet = "002|処理中断";
                e.Result = new ProgressResult { Err = strRet };
                return;
            }
            catch (Exception ex)
            {
                e.Result = new ProgressResult { Err = string.Format("999|異常終了|{0}", ex.Message) };
                return;
            }
            if (strRet != "001|正常終了")
            {
                e.Result = new ProgressResult { Err = strRet };
                return;
            }

            e.Result = new ProgressResult { Err = strRet };
        }

        public string GetFile()
        {
            var szMessage = string.Empty;
            szMessage = "サンプル安心データバンクのファイルを取得しています...";

            ProgressResult result;
            // Runs GetFileProgress, which downloads the whole file in one request, inside the
            // modal progress form.
            _ShowProgressForm(GetFileProgress, new object[] { }, this.FileName, "サンプル安心データバンク", szMessage, true, out result);
            return result.Err;
        }

        public void GetFileProgress(object sender, DoWorkEventArgs e)
        {
            string strRet;

            var svc = SvcFactory.CreateSvc();
            var binarydata = (byte[][])null;

            var progress = sender as ProgressForm;
            if (sender is ProgressForm == false)
            {
                throw new ArgumentException("sender");
            }

            var cancelable = progress.Cancelable;
            try
            {
                // The server returns the file as an array of byte chunks. This reply is not passed
                // to _DoRsltProc, so no login dialog or retry happens here.
                strRet = svc.GetFile(
                        this.SerialKey, this.EncryptedPass, this._SCloudID,
                        this.ProductInfo, this.FileType,
                        true/*クライアント側から機能IDを使わないと指定*/,
                        this.FileName,
                        out binarydata);

                if (cancelable.IsCancellationRequested)
                {
                    cancelable.ThrowCancelledException();
                }
            }
            catch (CancelledException)
            {
                e.Cancel = true;
                strRet = "002|処理中断";
                e.Result = new ProgressResult { Err = strRet };
                return;
            }
            catch (Exception ex)
            {
                e.Result = new ProgressResult { Err = string.Format("999|異常終了|{0}", ex.Message) };
                return;
            }

            // Missing data is reported as 999 with the target path, and the reply code is dropped.
            if (binarydata == null)
            {
                e.Result = new ProgressResult { Err = string.Format("999|異常終了|{0}", ToFilePath) };
                return;
            }

            // The result is whatever _BinaryToFile reports: 001 when the write succeeds, or 999
            // with the path.
            this._BinaryToFile(binarydata, out strRet);

            e.Result = new ProgressResult { Err = strRet };
        }
        #endregion

        #region アップロード
        /// <summary>
        ///     ファイル送信進捗バー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SendFileProgress(object sender, DoWorkEventArgs e)
        {
            var strReturn = string.Empty;
            FileStream fread = null;

            // The total file size is sent with each chunk as decimal text. A missing source file
            // throws here, before the try block.
            var fLen = new FileInfo(_fromFilePath).Length;


            int start = 1;


            // The info text is sent as base64 of its UTF-16 bytes, which GetFileList decodes the
            // same way.
            var param = Convert.ToBase64String(Encoding.Unicode.GetBytes(FileInfo));
            // Reads the icon that SendFile stored in _mem, so this worker depends on SendFile
            // having run first.
            var icon = Convert.ToBase64String(_mem.ToArray());
            // One UTC timestamp is taken before the loop and sent with every chunk, so all chunks
            // of one upload carry the same time.
            var dtaUptime = System.DateTime.UtcNow;

            var progress = sender as ProgressForm;
            if (sender is ProgressForm == false)
            {
                throw new ArgumentException("sender");
            }

            var cancelable = progress.Cancelable;

            var svc = SvcFactory.CreateSvc(); 
            
            try
            {
                var config2 = new ConfigHelper();
                config2.Load();
                // Chunk size follows the same rule as _FileToBinary: the config value unless it is
                // -1, then SplitSize if positive, else 1,000,000.
                var IsMyPCSplitSize2 = (config2.SplitSize == -1) ? false : true;

                Int64 lsplitLen2 = 1000000;

                if (IsMyPCSplitSize2)
                {
                    lsplitLen2 = config2.SplitSize;
                }
                else
                {
                    lsplitLen2 = SplitSize > 0 ? SplitSize : 1000000;
                }

                using (fread = new FileStream(this.FromFilePath, FileMode.Open, FileAccess.Read))
                {
                    // Chunk count rounded up. A 2,500,000-byte file at 1,000,000 gives 3 chunks.
                    // An empty file gives 0 chunks, so nothing is sent and Err ends up as the
                    // empty string.
                    long lDivCnt = fread.Length / lsplitLen2;
                    lDivCnt = lDivCnt * lsplitLen2 == fread.Length ? lDivCnt : lDivCnt + 1;


                    // start counts chunks from 1. Each request carries its 1-based index and the
                    // total count, for example (1,3), (2,3) and (3,3).
                    for (; start <= lDivCnt; start++)
                    {

                        long lLen = fread.Length;

                        // All chunks are full size except the last, which takes the remainder of
                        // the file length.
                        var len = start < lDivCnt ? lsplitLen2 : lLen - (start - 1) * lsplitLen2;
                        var data = new byte[len];
                        fread.Read(data, 0, (int)len);

                        strReturn = svc.
                            SendFile(
                              SerialKey
                            , EncryptedPass
                            , this._SCloudID
                            , this.ProductInfo
                            , this.FileName
                            , dtaUptime
                            , true
                            , Company // 会社名
                            , FileDate // log作成日
                            , true
                            , FileTime // log作成時
                            , true
                            , FileType // ファイル形式
                            , true
                            , this.KshCode // 顧問先コード
                            , this.KshId // 顧問先ID
                            , this.DataID // 顧問先データID
                            , param // ファイルparam解説
                            , data
                            , "" + data.Length
                            , start
                            , true
                            , (int)lDivCnt
                            , true
                            , icon
                            , "" + fLen
                            );


                        // Cancellation is checked after each chunk has been sent, so the chunk in
                        // flight always completes first.
                        if (cancelable.IsCancellationRequested)
                        {
                            cancelable.ThrowCancelledException();
                        }

                        // Unlike the do/while callers, a false return from _DoRsltProc does not
                        // resend the chunk; like a 002 or 999 result, it ends the upload.
                        if (_DoRsltProc(strReturn, out strReturn) == false || strReturn == "002|処理中断" || strReturn.StartsWith("999|"))
                        {
                            // A 999 result first shows a warning and asks the server to drop the
                            // chunks already sent.
                            if (strReturn.IndexOf("999|異常終了") != -1)
                            {
                                var wnd = new WindowWrapper((IntPtr)ParentWnd);
                                MessageBox.Show(wnd
                                        , "ファイルの更新に失敗しました。\r\nファイルのアップロード等は正常に行われていません。\r\n現在、サンプル安心データバンクのサーバーが混み合っている可能性がありますので、しばらく経ってから再度実行してください。"
                                        , "サンプル安心データバンク"
                                        , MessageBoxButtons.OK
                                        , MessageBoxIcon.Warning
                                    );

                                // 送信済みのデータを破棄
                                svc.CancelSendFile(
                                        this.SerialKey, this.EncryptedPass,
                                        this._SCloudID,
                                        this.ProductInfo, this.FileType,
                                        true/*クライアント側から機能IDを使わないと指定*/,
                                        this.FileName);

                                if (cancelable.IsCancellationRequested)
                                {
                                    cancelable.ThrowCancelledException();
                                }
                            }

                            // Every failure that reaches this block is reported as 002 with the
                            // worker marked cancelled, and the server is told to cancel the
                            // partial upload.
                            e.Cancel = true;
                            strReturn = "002|処理中断";
                            e.Result = new ProgressResult { Err = strReturn };
                            svc.CancelSendFile(
                                    this.SerialKey, this.EncryptedPass,
                                    this._SCloudID,
                                    this.ProductInfo, this.FileType,
                                    true/*クライアント側から機能IDを使わないと指定*/,
                                    this.FileName);
                            return;
                        }
                    }
                }
            }
            catch (CancelledException)
            {
                // User cancellation also asks the server to discard the chunks sent so far.
                e.Cancel = true;
                strReturn = "002|処理中断";
                e.Result = new ProgressResult { Err = strReturn };

                // 送信済みのデータを破棄
                svc.CancelSendFile(
                        this.SerialKey, this.EncryptedPass,
                        this._SCloudID,
                        this.ProductInfo, this.FileType,
                        true/*クライアント側から機能IDを使わないと指定*/,
                        this.FileName);
                return;
            }
            catch (Exception ex)
            {
                // Other exceptions, including read errors, report 999 with the message and do not
                // ask the server to cancel.
                e.Result = new ProgressResult { Err = string.Format("999|異常終了|{0}", ex.Message) };
                return;
            }

            // After the last chunk, the interpreted reply of that chunk becomes the result.
            e.Result = new ProgressResult { Err = strReturn };
        }
        #endregion

        #region チェック
        /// <summary>
        ///     サーバ上のファイルチェック
        /// </summary>
        /// <returns></returns>
        public string CheckFileExist()
        {
            var szMessage = string.Empty;
            szMessage = "サンプル安心データバンクのファイルを確認しています...";
            ProgressResult result;
            // GetSameFileCount gives the answer afterwards: 1 when the server has a file with
            // FileName for this product and type, and 0 otherwise.
            _ShowProgressForm(CheckFileExistProgress, new object[] { }, this.FileName, "サンプル安心データバンク", szMessage, true, out result);
            return result.Err;
        }

        /// <summary>
        ///     サーバ上のファイルチェック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CheckFileExistProgress(object sender, DoWorkEventArgs e)
        {
            string strRet;
            string strOut;

            var svc = SvcFactory.CreateSvc();

            // The count is reset before the request, so a failed or cancelled check reads as 0.
            _nSameFileCount = 0;

            var progress = sender as ProgressForm;
            if (sender is ProgressForm == false)
            {
                throw new ArgumentException("sender");
            }

            var cancelable = progress.Cancelable;

            try
            {
                // strOut is the existence flag from the server. Only the exact text "TRUE" counts
                // as present.
                strRet = svc.CheckFileExist(this.SerialKey, this.EncryptedPass, this._SCloudID, this.ProductInfo, this.FileType, true, this.FileName, out strOut);
                if (cancelable.IsCancellationRequested)
                {
                    cancelable.ThrowCancelledException();
                }
            }
            catch (CancelledException)
            {
                e.Cancel = true;
                strRet = "002|処理中断";
                e.Result = new ProgressResult { Err = strRet };
                return;
            }
            catch (Exception ex)
            {
                e.Result = new ProgressResult { Err = string.Format("999|異常終了|{0}", ex.Message) };
                return;
            }

            // The count is set only when _DoRsltProc reports a final result. A false return, which
            // means a retry is needed, is not followed by a second request here.
            if (_DoRsltProc(strRet, out strRet))
            {
                if (strOut == "TRUE")
                {
                    _nSameFileCount = 1;
                }
            }

            // The interpreted code is returned even when _DoRsltProc asked for a retry.
            e.Result = new ProgressResult { Err = strRet };
        }
        #endregion
    }
}
