/*
 * Holds one user's sign-in state (serial key, password, cloud ID and flags) and runs the dialogs
 * around signing in. Authenticate sends the credentials through SRoleMgr, and _DoRsltProc reads
 * the reply and, depending on its code, shows the login, sign-up, password or expiry dialog. Those
 * dialogs write new credentials back into the fields, and Authenticate then tries again, up to
 * five attempts. LoadSettings and SaveSettings move the same fields to and from a BinaryFormatter
 * file; for four product prefixes the serial key and password are read from another binary file
 * instead. Results go back to the host as "code|text" strings whose code is 001, 002, 003 or 999.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evnevo.Wrt.Client.Common;
using Evnevo.Wrt.Client.Helper;
using Evnevo.Wrt.Client.Mgr;
using Evnevo.Wrt.Client.SCloudS;
using System.Runtime.Serialization.Formatters.Binary;
using Evnevo.Wrt.Client.Forms;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using AESEncrypt = Evnevo.CSAM.AESEncrypt;
using CommonProc = Evnevo.CSAM.Common.CommonProc;

namespace Evnevo.Wrt.Client
{
    public class ClWrtCSAccess : IWrtCSAccess
    {
        /// <summary>
        /// Wrapped in a WindowWrapper so that every dialog and message box here is owned by the
        /// host window.
        /// </summary>
        private long _Parentwnd = 0;//ﾊﾝﾄﾞﾙ
        public long ParentWnd { 
            get { return _Parentwnd; } 
            set { _Parentwnd = value; }
        }

        private string _Serialkey;//Ｓｅｒｉａｌ番号
        public string SerialKey { 
            get { return _Serialkey; } 
            // Hyphens are removed and the text is lowercased, so "AB-12-CD" is stored as "ab12cd".
            // _LoadEnv writes _Serialkey directly and skips this step.
            set { _Serialkey = value.Replace("-", "").ToLower(); } 
        }

        private string _Password;//パスワード
        public string Password { 
            get { return _Password; } 
            set { _Password = value; } 
        }

        public string EncryptedPass
        {
            // Computed from the current password on every read. Authenticate sends this value to
            // the service and never the plain password.
            get { return AESEncrypt.EncryptString(_Password, "YOUR_AES_KEY"); }
        }

        public string SADBPassword { get; set; }

        private string _RowKey;//ＲｏｗＫｅｙ
        public string RowKey { 
            get { return _RowKey; } 
            set { _RowKey = value; } 
        }

        private string _ProductInfo;///商品情報
        public string ProductInfo { 
            get { return _ProductInfo; }
            set {
                _ProductInfo = value;
                // Upper-casing here lets _ReadDatFile and _LoadEnv compare the first three
                // characters against upper-case prefixes.
                _ProductInfo = _ProductInfo.ToUpper();
            } 
        }
        private bool _SaveToSadb = false;//SADBに保存するかどうか。
        public bool SaveToSadb {
            get { return _SaveToSadb; }
            set { _SaveToSadb = value; }
        }
        private bool _ShowSadbLogin = false;//SＡＤＢへのログイン画面を表示するか否か。
        public bool ShowSadbLogin
        {
            get { return _ShowSadbLogin; }
            set { _ShowSadbLogin = value; }
        }

        private bool _ShowBackup = false;//バックアップのアイコンを表示するか否か。
        public bool ShowBackup
        {
            get { return _ShowBackup; }
            set
            {
                _ShowBackup = value;
            }
        }

        private bool _IsUserLoggedIn = false;//SADBにログイン済みか否か。
        public bool IsUserLoggedIn
        {
            get { return _IsUserLoggedIn; }
            set
            {
                _IsUserLoggedIn = value;
            }
        }

        private bool _IsNeedVUP;
        /// <summary>
        /// Set when the service returns a different serial key or when a dialog reports it. It is
        /// passed to the expiry dialog, it decides whether _ShowLimitDlgFlg is latched, and it
        /// decides whether an expiry code stops the retry loop.
        /// </summary>
        private bool isNeedVUP
        {
            get { return _IsNeedVUP; }
            set { _IsNeedVUP = value; }
        }

        private string _SettingFilePath;
        public string SettingFilePath
        {
            get { return _SettingFilePath; }
            set { _SettingFilePath = value; }
        }

        private string _Version;
        public string CurrVersion
        {
            get { return _Version; }
            set { _Version = value; }
        }

        private int _ShowAddUser;
        public int ShowAddUser
        {
            get { return _ShowAddUser; }
            set { _ShowAddUser = value; }
        }

        private string _SCloudID;
        /// <summary>
        /// Once set, a later expiry code shows only a message box and stops, instead of opening the
        /// expiry dialog again.
        /// </summary>
        public bool _ShowLimitDlgFlg;
        /// <summary>
        /// Filled by GetMinKakuUserStruct and used only to pass on to the expiry dialog.
        /// </summary>
        private int _Syuku;
		/// <summary>
		/// _DoRsltProc reads this and resets it to 0 each time. A host value of 1 therefore makes
		/// the confirm-user question appear only for the first reply.
		/// </summary>
		private int _Auth_Mode=0;
		public int Auth_Mode {
			get { return _Auth_Mode; }
			set { _Auth_Mode = value; }
		}

		/// <summary>
    	/// Initializes a new instance of the ClWrtCSAccess class.
    	/// </summary>
    	public ClWrtCSAccess()
    	{
			ParentWnd = 0;
			// Setting these through the setters leaves empty strings instead of null for the later
			// Replace and Substring calls.
			SerialKey = string.Empty;
			Password = string.Empty;
			ProductInfo = string.Empty;
			isNeedVUP = false;
			ShowSadbLogin = false;
			IsUserLoggedIn = false;
    		_SCloudID = string.Empty;
			this._ShowLimitDlgFlg = false;
            _Syuku = 0;
        	Auth_Mode = 0;
			SettingFilePath	= string.Empty;
			CurrVersion		= string.Empty;
			// A value of 1 allows the sign-up dialogs; any other value makes the unregistered-user
			// paths return 999.
			_ShowAddUser	= 1;

            _functionInfoList = null;
            // Starting with an empty list means _WriteDatFile never saves null unless the host
            // replaces the list.
            _functionInfoList = new List<FunctionInfoSaveVer>();
            _functionInfoList.Clear();
        }


		/// <summary>
		/// 認証用関数
		/// </summary>
		public string Authenticate() {
			SRoleMgr xMgr = new SRoleMgr();
			string szErrMsg = string.Empty;
			RegisterStruct xRegister = new RegisterStruct();
			bool bChgInfo;
			int iRetryCnt = 0;
			// Each attempt calls the service with the current credentials. _DoRsltProc returns
			// true to stop, or false when a dialog has changed the credentials and another try is
			// wanted. After five attempts the last result is returned as it stands.
			do {
				string szOld	= SerialKey;
				string szOldPw	= Password;
				string strOut = string.Empty;
				try {
					bool bOut1, bOut2;
					int iOut;
					// The cloud ID and _Syuku are written straight into fields, so the later
					// dialogs and the settings file see the values from the service.
					int iRet = xMgr.GetMinKakuUserStruct(
							SerialKey,
							"",
							EncryptedPass,
							out bOut1,
							out strOut,
							out _SCloudID,
							out bOut2,
							out iOut,
							out _Syuku,
							out szErrMsg,
							out xRegister
						);
					// A failure with no text gets a 999 message. _DoRsltProc splits it into only
					// two parts, sets a 999 result and asks for another attempt.
					if ( iRet < 0 && szErrMsg.Length == 0 ) {
						szErrMsg = "999|異常終了";
					}
					//「使用者交替」時のVUP確認
					//ダイアログ抜けたタイミング
					if ( !string.IsNullOrEmpty( xRegister.SerialKey ) && SerialKey != xRegister.SerialKey ) {
						isNeedVUP = true;
					}
				} catch (Exception e) {
					// An exception ends all attempts at once and puts the exception message after
					// the 999 code.
					return string.Format( "999|異常終了|{0}", e.Message );
				}
				bChgInfo = szOld != SerialKey || szOldPw != Password;
				if ( _DoRsltProc( szErrMsg, out szErrMsg
						, string.Format( "　　氏名　　　　　　：{0}\r\n　　シリアルナンバー：{1}\r\n\r\n上記利用者で「みんなの確定申告クラウド」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n利用しない場合は「キャンセル」を選択してください。"
							, xRegister.UserName, SerialKey ), bChgInfo ) ) {
					break;
				}
			} while ( ++iRetryCnt < 5 );
			// _DoRsltProc wrote its result into szErrMsg, so this is the outcome of the last
			// attempt.
			return szErrMsg;
		}
		/// <summary>
		/// 新規ユーザー表示チェック用関数
		/// </summary>
		public string IsExistUser() {
			SRoleMgr xMgr = new SRoleMgr();
			bool bCrypted, bExist, bExistOtherPass;
			string szCrypted;
			RegisterStruct xRegister;
			string strErrMsg;
			// Only the error text is returned; the existence flags and register data are
			// discarded.
			xMgr.IsExistUser( SerialKey, out bCrypted, out bExist, out bExistOtherPass, out szCrypted, out xRegister, out strErrMsg );
			return strErrMsg;
		}

		/// <summary>
		/// プロキシ情報取得
		/// </summary>
		public void SetProxyInfo( string FilePath )
		{
			try
			{
				ProxyHelper cls = new ProxyHelper();
				cls.GetProxyInfo( FilePath );
				// There are three outcomes: the system proxy, an explicit address:port with
				// credentials, or a direct connection.
				if ( cls.ProxyUsed ) {
					if ( cls.ProxyBrowserUsed ) {
						System.Net.WebRequest.DefaultWebProxy = System.Net.WebRequest.GetSystemWebProxy();
					} else {
						// The address and port are joined with a colon; for example, port 8080
						// gives "address:8080".
						System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy( cls.ProxyAddress + ":" + cls.ProxyPort){
							Credentials = new System.Net.NetworkCredential(cls.ProxyUserID, cls.ProxyPassword)
						};
					}
				} else {
					System.Net.WebRequest.DefaultWebProxy = null;
				}
			} catch ( Exception ) {
				// Any failure while reading the proxy file falls back to a direct connection
				// rather than keeping an earlier proxy.
				System.Net.WebRequest.DefaultWebProxy = null;
			}
			ConfigHelper cl = new ConfigHelper();
			cl.Load();
		}

		/// <summary>
		/// 設定を保存する
		/// </summary>
		public string SaveSettings(string szFilePath)
		{
			// Returns 999 only for an empty path. Errors thrown while writing the file propagate
			// to the caller.
			if (!_WriteDatFile(szFilePath))
			{
				return "999|異常終了";
			}
			return "001|正常終了";
		}


		/// <summary>
		/// 設定を取得する
		/// </summary>
		public string LoadSettings(string szFilePath)
		{
			// Mode 0 loads every saved field, not only the credentials.
			if (!_ReadDatFile(szFilePath, 0))
			{
				return "999|異常終了";
			}
		    return "001|正常終了";
		}

		/// <summary>
		/// 保存していたファイルからデータを読み込む
		/// </summary>
		/// <param name="szFilePath">読込対象ファイル</param>
		/// <returns>実行結果</returns>
		private string _LoadSettings_SerialPass(string szFilePath)
		{
			// Mode 1 restores only the serial key and password.
			if (!_ReadDatFile(szFilePath, 1))
			{
				return "999|異常終了";
			}
		    return "001|正常終了";
		}

		/// <summary>
		/// SADBログイン完了フラグを初期化する
		/// </summary>
		/// <param name="szFilePath">ファイルパス</param>
		/// <returns>実行結果</returns>
		public string ResetUserLoggedIn(string szFilePath)
		{
			// The file is written only when the flag was set. The write saves every current field,
			// not just the cleared flag.
			if (IsUserLoggedIn)
			{
				IsUserLoggedIn = false;
				if (SaveSettings(szFilePath) == "999|異常終了")
				{
					return "999|異常終了";
				}
			}
		    return "001|正常終了";
		}

		/// <summary>
		/// 設定を保存したファイルを読み込む（nMode=1の場合はシリアル番号とパスワードのみロードする）
		/// </summary>
		/// <param name="szFilePath">読み込み対象ファイルパス</param>
		/// <returns>実行結果</returns>
		private bool _ReadDatFile(string szFilePath, long nMode)
		{
            if (string.IsNullOrEmpty(szFilePath))
            {
				return false;
			}
			//ファイルが存在しない場合は初期値を設定する
            if (!File.Exists(szFilePath))
            {
				// A missing file is first created holding default settings, so the read below
				// finds empty values instead of failing.
				MinkakuSettings xVal = new MinkakuSettings();
				_SaveBinary( szFilePath, xVal );
			}

			//商品毎に認証フォルダに保存していたファイルから読み込む
			if (!string.IsNullOrEmpty(ProductInfo) && 
				((ProductInfo.Substring(0, 3).ToUpper() == "PSL") ||
				(ProductInfo.Substring(0, 3).ToUpper() == "SPR") ||
				(ProductInfo.Substring(0, 3).ToUpper() == "SAL") ||
				(ProductInfo.Substring(0, 3).ToUpper() == "SCL")))
			{
            	_LoadEnv(szFilePath, out _Serialkey, out _Password);
			}
			else
			{
				MinkakuSettings xVal = _LoadBinary<MinkakuSettings>( szFilePath );
				// The setter normalizes the loaded serial key the same way as one typed in.
				SerialKey = xVal.SerialKey;
				Password = xVal.Password;
				if ( 0 == nMode ) {
					SaveToSadb = xVal.SaveToSadb;
					ShowSadbLogin = xVal.ShowSadbLogin;
					ShowBackup = xVal.ShowBackup;
					IsUserLoggedIn = xVal.IsUserLoggedIn;
					_SCloudID = xVal.SCloudID;
                    FunctionInfoList = xVal.FunctionInfoList;
                    // A list stored as null is replaced with an empty one, so callers can always
                    // iterate it.
                    if (FunctionInfoList == null)
                    {
                        FunctionInfoList = new List<FunctionInfoSaveVer>();
                        FunctionInfoList.Clear();
                    }
                }
            }
			return true;
		}

		/// <summary>
		/// 設定ファイルに記述する
		/// </summary>
		/// <param name="szFilePath">出力ファイル</param>
		/// <returns>実行結果</returns>
		private bool _WriteDatFile(string szFilePath)
		{
            if (string.IsNullOrEmpty(szFilePath))
            {
                return false;
            }
            // The saved list is the same object the instance holds. IsDispLisence is not assigned
            // here, so it is saved as false.
            MinkakuSettings xSetting = new MinkakuSettings {
                SerialKey		= SerialKey,
                Password		= Password,
                SaveToSadb		= SaveToSadb,
                ShowSadbLogin	= ShowSadbLogin,
                ShowBackup		= ShowBackup,
                IsUserLoggedIn	= IsUserLoggedIn,
                SCloudID		= _SCloudID,
                FunctionInfoList= FunctionInfoList
            };
			_SaveBinary( szFilePath, xSetting );
		    return true;
		}

		/// <summary>
		/// バイナリ形式で保存する
		/// </summary>
		private void _SaveBinary<T>( string fpath, T target ) {
			// FileMode.Create replaces any existing file, so every save rewrites the whole
			// settings object.
			using ( System.IO.FileStream fs = new System.IO.FileStream( fpath, System.IO.FileMode.Create, System.IO.FileAccess.Write ) ) {
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize( fs, target );
			}
		}

		/// <summary>
		/// バイナリ形式で読み込む
		/// </summary>
		private T _LoadBinary<T>( string fpath ) {
			using ( System.IO.FileStream fs = new System.IO.FileStream( fpath, System.IO.FileMode.Open, System.IO.FileAccess.Read ) ) {
				BinaryFormatter bf = new BinaryFormatter();
				// The binder limits the types the file may resolve to. A disallowed type throws
				// SerializationException, which reaches the LoadSettings caller uncaught.
				bf.Binder = new SettingsBinder();
				return (T)bf.Deserialize( fs );
			}
		}

		/// <summary>
		/// 設定ファイルの読込で許可する型のみを解決するバインダー
		/// </summary>
		private sealed class SettingsBinder : System.Runtime.Serialization.SerializationBinder {
			/// <summary>
			/// The assembly name is ignored; types are matched by full type name only.
			/// </summary>
			public override Type BindToType( string assemblyName, string typeName ) {
				if ( typeName == typeof( MinkakuSettings ).FullName ) {
					return typeof( MinkakuSettings );
				}
				if ( typeName == typeof( FunctionInfoSaveVer ).FullName ) {
					return typeof( FunctionInfoSaveVer );
				}
				if ( typeName == typeof( FunctionInfoSaveVer[] ).FullName ) {
					return typeof( FunctionInfoSaveVer[] );
				}
				// A generic List's type name carries its element type's assembly-qualified name
				// inside double brackets, so matching up to the comma accepts any assembly version
				// of the same element type.
				if ( typeName != null && typeName.StartsWith( "System.Collections.Generic.List`1[[" + typeof( FunctionInfoSaveVer ).FullName + "," ) ) {
					return typeof( List<FunctionInfoSaveVer> );
				}
				throw new System.Runtime.Serialization.SerializationException( "許可されていない型です。" );
			}
		}

		/// <summary>
		/// 返却値(文字列)の後処理
		/// </summary>
		/// <param name="szErrMsg">返却値(文字列)</param>
		/// <param name="strRet">処理結果</param>
		/// <returns>続行：TRUE, 中断：FALSE</returns>
		private bool _DoRsltProc( string szErrMsg, out string strRet, string sMsg = "", bool IsChangedLoginInfo = false) {
			// The mode is captured before being reset to 0, so the confirm question uses the value
			// the host set and is asked only once.
			int prevMode	= _Auth_Mode;
			_Auth_Mode		= 0;
			strRet			= "001|正常終了";
			IWin32Window win = new WindowWrapper( new IntPtr( ParentWnd ) );
			// The reply is expected as "status|text|code" or "status|text|code:message". For
			// example, "NG|x|E500:Busy" reaches the default case and yields "999|異常終了|Busy".
			string[] szRet	= szErrMsg.Split( '|' );
			string[] szMsg	= szRet.Length > 2 ? szRet[ 2 ].Split( ':' ) : null;
			// Anything other than exactly three parts gives 999 and returns false, so Authenticate
			// tries again.
			if ( szRet.Length != 3 ) {
				strRet = string.Format( "999|異常終了|{0}", szRet );
				return false;
			}
			// Every OK reply returns true and stops the loop, whether or not the code is S000.
			if ( szRet[ 0 ] == "OK" ) {
				if ( szRet[ 2 ] == "S000" ) {
					// Success gives 001, or 003 when the caller reports changed credentials.
					strRet	= IsChangedLoginInfo ? "003|利用者情報変更" : "001|正常終了";
					if ( prevMode == 1 && sMsg != "" ) {
						// The default button is No. Yes keeps the success result; No opens the
						// login dialog, and only cancelling that dialog turns the result into 002;
						// Cancel gives 002.
						DialogResult xRet	= MessageBox.Show( win, sMsg, "みんなの確定申告クラウド", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
						if ( xRet == DialogResult.No ) {
							if ( !_ShowLoginDlg() )
								strRet	= "002|処理中断";
						} else if ( xRet == DialogResult.Cancel ) {
							strRet	= "002|処理中断";
						}
					}
				} else {
					// For an OK reply with another code, the result carries the text after the
					// colon in the third part.
					strRet	= string.Format( "999|異常終了|{0}", szMsg.Length > 1 ? szMsg[ 1 ] : string.Empty );
				}
				return true;
			} else if ( szRet[ 0 ] == "NG" ) {
				switch ( szRet[ 2 ] ) {
					case "S001":
					case "S001SC":
						// The outcome of reading other setting files decides both the result and
						// whether to retry.
						return _AuthByOtherSettingFiles( prevMode, out strRet );
					case "S002":
					case "S009SC":	//「みんなの確定申告クラウド」ログイン認証エラー
                    case "S017SC":  //アプリIDがNG
                        if ( szRet[ 2 ] == "S009SC" )
							MessageBox.Show( win, "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。", "みんなの確定申告クラウド", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						// If the user confirms the login dialog, the break makes this method
						// return false, and Authenticate retries with the entered credentials.
						if (!_ShowLoginDlg()) {
							strRet = "002|処理中断";
							return true;
						}
						break;
					case "S011SC":
					case "S005SC":
					case "S006SC":
						// Trace: the first expiry code opens the dialog and, when no update is
						// needed, latches the flag and retries; the second expiry code reaches
						// this branch and stops with 002.
						if ( _ShowLimitDlgFlg ) {
							MessageBox.Show( win, "お客様がご利用のサービスは、ご利用期限を既に経過しております。\r\n継続して「みんなの確定申告クラウド」をご利用になるには、有償サービスへのお申込みが必要となります。", "みんなの確定申告クラウド", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
							strRet = "002|処理中断";
							return true;
						}
						_ShowLimitDlg();
						strRet = "002|処理中断";
						// When an update is needed the loop stops with 002; otherwise the break
						// causes a retry.
						if ( isNeedVUP ) {
							return true;
						}
						break;
					case "S015SC":
					case "S010SC":
						// Registration is required first, so the result is 002 with no retry.
						MessageBox.Show( win, "所得税確定申告をご利用いただくためには、ユーザー登録が必要です。", "みんなの確定申告クラウド", MessageBoxButtons.OK, MessageBoxIcon.Information );
						strRet = "002|処理中断";
						return true;
					case "S016SC":
					case "S008SC":
						// The password-only dialog is shown only when sign-up is allowed;
						// otherwise the result is 999 at once.
						if ( _ShowAddUser == 1 ) {
							if ( !_ShowAddUserPwDlg() ) {
								strRet = "002|処理中断";
								return true;
							}
						} else {
							strRet = "999|異常終了";
							return true;
						}
						break;
					default:
						// The code's own text is used when the third part is "code:text";
						// otherwise a generic retry-later message is used.
						strRet = string.Format( "999|異常終了|{0}", szMsg != null && szMsg.Length == 2 ? szMsg[ 1 ] : "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。" );
						return true;
				}
			}
			// Reached after a break in the NG cases, which asks for a retry, and for any status
			// other than OK or NG.
			return false;
		}

		/// <summary>
		/// 新規ユーザー情報を登録画面呼び出し
		/// </summary>
		/// <returns>処理結果（新規登録完了：TRUE／取消：FALSE）</returns>
		private bool _ShowAddUserDlg() {
			// The dots are removed from the version, so "1.2.3" is passed as "123".
			AddUserForm _aform = new AddUserForm {
				SerialKey = SerialKey,
				Password1 = string.Empty,
				Password2 = string.Empty,
                SCloudID = _SCloudID,
				MainSymbol = ProductInfo,
				Version = CurrVersion.Replace( ".", string.Empty )
			};
			if ( _aform.ShowDialog( new WindowWrapper( new IntPtr( ParentWnd ) ) ) != DialogResult.OK ) {
				return false;
			}
			// The new credentials are copied back before the time-limit check, so they stay in the
			// fields even when the expiry path returns false.
			SerialKey = _aform.SerialKey;
			Password = _aform.Password1;
			_SCloudID = _aform.SCloudID;
			// A nonzero time-limit flag shows the expiry dialog and reports cancellation, which
			// callers turn into 002.
			if ( (int)_aform.TimeLimitFlg != 0 ) {
				isNeedVUP = _aform.IsNeedVerUP;
				_ShowLimitDlg();
				return false;
			}
			return true;
		}

		/// <summary>
		/// 新規ユーザー情報を登録画面呼び出し(パスワード入力のみ)
		/// </summary>
		/// <returns>処理結果（新規登録完了：TRUE／取消：FALSE）</returns>
		private bool _ShowAddUserPwDlg() {
			SRoleMgr xSroleMgr = new SRoleMgr();
			string strOut, strPass, szErrMsg;
			// When the service returns a stored password, it is decrypted to pre-fill the dialog
			// if no password is held locally.
			if ( xSroleMgr.GetUserDataWithPw( SerialKey, out strOut, out strPass, out szErrMsg ) ) {
				SADBPassword	= AESEncrypt.DecryptString( strPass, "YOUR_AES_KEY" );
			}
			ClAddUserPwForm _aform = new ClAddUserPwForm {
				SerialKey = SerialKey,
				Password1 = string.IsNullOrEmpty( Password ) ? SADBPassword : Password,
				Password2 = string.Empty,
				SCloudID = _SCloudID,
				MainSymbol = ProductInfo,
				Version = CurrVersion.Replace( ".", string.Empty )
			};
			if ( _aform.ShowDialog( new WindowWrapper( new IntPtr( ParentWnd ) ) ) != DialogResult.OK ) {
				return false;
			}
			SerialKey = _aform.SerialKey;
			Password = _aform.Password1;
			_SCloudID = _aform.SCloudID;
			if ( (int)_aform.TimeLimitFlg != 0 ) {
				isNeedVUP = _aform.IsNeedVerUP;
				_ShowLimitDlg();
				return false;
			}
			return true;
		}

		/// <summary>
		/// ログイン情報画面呼び出し
		/// </summary>
		/// <returns>処理結果（新規登録完了：TRUE／取消：FALSE）</returns>
		private bool _ShowLoginDlg() {
			// The password starts blank, so the user must enter it again even when one is stored.
			ClLoginForm _lform = new ClLoginForm {
				SerialKey = SerialKey,
				Password = string.Empty,
				SCloudID = _SCloudID,
				ProductInfo = ProductInfo
			};
			if ( _lform.ShowDialog( new WindowWrapper( new IntPtr( ParentWnd ) ) ) != DialogResult.OK ) {
				return false;
			}
			SerialKey = _lform.SerialKey;
			Password = _lform.Password;
			_SCloudID = _lform.SCloudID;
			if ( (int)_lform.TimeLimitFlg != 0 ) {
				isNeedVUP = _lform.IsNeedVerUP;
				_ShowLimitDlg();
				return false;
			}
			// The login dialog can hand over to sign-up; cancelling sign-up counts as cancelling
			// login.
			if ( _lform.AddUser ) {
				if ( !_ShowAddUserDlg() )
					return false;
			}
			return true;
		}

		/// <summary>
		/// お使いいただける期間が終了しました
		/// </summary>
		private void _ShowLimitDlg() {
			// The flag is latched only when no update is needed, so an update case can show the
			// expiry dialog again.
			ClTimeLimitForm _lform = new ClTimeLimitForm( isNeedVUP );
			_lform.SCloudID = _SCloudID;
			_lform.SerialKey = SerialKey;
			_lform.EncryptedPass = EncryptedPass;
            _lform.Syuku = _Syuku;

			IWin32Window win = new WindowWrapper( new IntPtr( ParentWnd ) );
			_lform.ShowDialog( win );
			if ( !isNeedVUP ) {
				_ShowLimitDlgFlg = true;
			}
		}

		/// <summary>
		/// 取込チェック
		/// </summary>
		/// <param name="iAuth_Mode">処理FLAG</param>
		/// <param name="strRet">処理結果</param>
		/// <returns>続行：TRUE, 中断：FALSE</returns>
		private bool _AuthByOtherSettingFiles(int iAuth_Mode, out string strRet) {
			SRoleMgr xSroleMgr = new SRoleMgr();
			strRet = string.Format( "999|異常終了" );
			string strSerialKey = SerialKey;
			string strPass = string.Empty;
			// With the status still at Default it is turned into None, so the switch below takes
			// the sign-up branch.
			Def.RegStatus		eTokuteiOutput = Def.RegStatus.Default;
			try {
				// The matching serial key is cleared before the login dialog. Confirming returns
				// false so the caller retries, and cancelling stops with 002.
				if (CommonProc.CheckDevSerial(SerialKey)) {
					SerialKey = string.Empty;
					if ( !_ShowLoginDlg() ) {
						strRet = string.Format( "002|処理中断" );
						return true;
					}
					return false;
				} else {
					if ( Def.RegStatus.Default == eTokuteiOutput ) {
						eTokuteiOutput = Def.RegStatus.None;
					}
					SerialKey	= strSerialKey;
					switch ( eTokuteiOutput ) {
						case Def.RegStatus.NgPass:
							# region 違うパスワードで登録済みの場合
							if ( !_ShowLoginDlg() ) {
								strRet = string.Format( "002|処理中断" );
								return true;
							}
							# endregion
							break;
						case Def.RegStatus.None:
							# region SADBで未登録の場合
							if ( _ShowAddUser == 1 ) {
								if ( !_ShowAddUserDlg() ) {
									strRet = string.Format( "002|処理中断" );
									return true;
								}
							} else {
								strRet = "999|異常終了";
								return true;
							}
							# endregion
							break;
						case Def.RegStatus.Update:
							# region XMLデータが古い場合
							// An NG reply from creating the serial data stops with that reply; any
							// other reply continues to the 003 result below.
							strRet = xSroleMgr.CreateNewSerialData( strPass, EncryptedPass, strSerialKey, "SNE0100" );
							if ( strRet.Split( '|' )[ 0 ] == "NG" ) {
								return true;
							}
							# endregion
							break;
						case Def.RegStatus.NoneMinkaku:
							# region みんかくSクラウドで未登録の場合
							if ( _ShowAddUser == 1 ) {
								if ( !_ShowAddUserPwDlg() ) {
									strRet = string.Format( "002|処理中断" );
									return true;
								}
							} else {
								strRet = "999|異常終了";
								return true;
							}
							# endregion
							break;
					}
				}
			} catch (Exception e) {
				// Any exception stops the retry loop with 999 and the exception message.
				strRet = string.Format( "999|異常終了|{0}", e.Message );
				return true;
			}
			// Each branch that reaches here ends with 003 and false, so Authenticate retries with
			// the credentials the dialog produced.
			strRet = "003|利用者情報変更";
			return false;
		}

		/// <summary>
		/// env.binファイルからログインに使用するデータを取得する
		/// </summary>
		private void _LoadEnv(string fpath, out string sSerialKey, out string sPassword) {
			sSerialKey = string.Empty;
			sPassword = string.Empty;

			// The whole file is decoded as UTF-8 text and searched for a marker that depends on
			// the product prefix.
			FileStream fs = new FileStream(fpath, FileMode.Open);
			using(BinaryReader br = new BinaryReader(fs)) {
				int nPos;
				byte[] bufB = br.ReadBytes(Convert.ToInt32(fs.Length));
				string buf = System.Text.Encoding.UTF8.GetString(bufB);
                if (ProductInfo.Substring(0, 3).ToUpper() == "PSL")
                {
                    nPos = buf.IndexOf("PDX00070");
                }
                else
                {
                    nPos = buf.IndexOf("CSAMLOGINFO00001");
                }

				if(nPos != -1) {
                    if (ProductInfo.Substring(0, 3).ToUpper() == "PSL")
                    {
                        // Reading starts a fixed number of characters after the marker's start: 14
                        // for the PSL marker and 19 for the other.
                        buf = buf.Substring(nPos + 14);
                    }
                    else
                    {
                        buf = buf.Substring(nPos + 19);
                    }

                    // The first non-empty run before a NUL becomes the serial key and the next run
                    // the password. For "\0\0abc\0xyz\0", the NULs are dropped one by one, "abc"
                    // is taken, the scan restarts at its NUL, and then "xyz" is taken. Without the
                    // marker both values stay empty.
                    while (true) {
						nPos = buf.IndexOf("\0");
						if (nPos > 0) {
							if (string.IsNullOrEmpty(sSerialKey)) {
								sSerialKey = buf.Substring(0, nPos);
							} else {
								sPassword = buf.Substring(0, nPos);
								break;
							} 
							buf = buf.Substring(nPos);
						} else {
							buf = buf.Substring(1);
						} 
					}
				}
			}
		}

        private List<FunctionInfoSaveVer> _functionInfoList;
        /// <summary>
        /// Saved and restored with the other settings, and reset to an empty list when the file
        /// holds none.
        /// </summary>
        public List<FunctionInfoSaveVer> FunctionInfoList { get { return _functionInfoList; } set { _functionInfoList = value; } }
    }

    /// <summary>
    /// Marked serializable so the settings file can hold a list of these; the binder accepts this
    /// type, its array and its List.
    /// </summary>
    [Serializable]
    public class FunctionInfoSaveVer
    {
        private string functionID = string.Empty;
        public string FunctionID
        {
            get { return functionID; }
            set { functionID = value; }
        }

        private long sadbCheck = 0;
        public long SadbCheck
        {
            get { return sadbCheck ; }
            set { sadbCheck = value; }
        }

        private long sadbPdfCheck = 0;
        public long SadbPdfCheck
        {
            get { return sadbPdfCheck; }
            set { sadbPdfCheck = value; }
        }
    }
    /// <summary>
    /// The root object of the settings file. BinaryFormatter stores private field names, so
    /// renaming a field changes what existing files restore.
    /// </summary>
    [Serializable]
    public class MinkakuSettings
    {
        private string serialKey = string.Empty;
        public string SerialKey
        {
            get { return serialKey; }
            set { serialKey = value; }
        }

        private string password = string.Empty;
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        private string sCloudID = string.Empty;
        public string SCloudID
        {
            get { return sCloudID; }
            set { sCloudID = value; }
        }

        private bool saveToSadb = false;
        public bool SaveToSadb
        {
            get { return saveToSadb; }
            set { saveToSadb = value; }
        }

        private bool showSadbLogin = false;
        public bool ShowSadbLogin
        {
            get { return showSadbLogin; }
            set { showSadbLogin = value; }
        }

        private bool showBackup = false;
        public bool ShowBackup
        {
            get { return showBackup; }
            set { showBackup = value; }
        }

        private bool isUserLoggedIn = false;
        public bool IsUserLoggedIn
        {
            get { return isUserLoggedIn; }
            set { isUserLoggedIn = value; }
        }

        private List<FunctionInfoSaveVer> functionInfoList;
        public List<FunctionInfoSaveVer> FunctionInfoList { get { return functionInfoList; } set { functionInfoList = value; } }

        private bool isDispLisence;
        public bool IsDispLisence { get { return isDispLisence; } set { isDispLisence = value; } }
    }
}
