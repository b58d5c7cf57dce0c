/*
 * Holds proxy settings kept in the NetConn section of an INI file. The constructor sets defaults,
 * and Load replaces them with file values once. Decode converts the stored password by shifting
 * its bytes in fixed ranges. SettingManager.InitialLoad creates and loads the shared instance, and
 * NetworkSettingModel reads and writes its properties; no code here writes values back to the
 * file.
 */
using Evnevo.QPAAM.Log;
using Evnevo.QPAAM.Properties;
using Evnevo.QPAAM.Utilities;
using System.IO;
using System.Text;

namespace Evnevo.QPAAM.Models.Settings
{
	internal class OnlineUpdateIni
	{
		/// <summary>
		/// セクション：ネットコネクション
		/// </summary>
		private const string NETCONN_SECTION = "NetConn";

		/// <summary>
		/// データキー：プロキシ使用の有無
		/// </summary>
		private const string NETCONN_KEY_PROXYUSED = "ProxyUsed";

		/// <summary>
		/// データキー：エクスプローラのプロキシ設定を使用の有無
		/// </summary>
		private const string NETCONN_KEY_PROXYBROWSERUSED = "ProxyBrowserUsed";

		/// <summary>
		/// データキー：プロキシホスト
		/// </summary>
		private const string NETCONN_KEY_PROXYADDRESS = "ProxyAddress";

		/// <summary>
		/// データキー：プロキシポート
		/// </summary>
		private const string NETCONN_KEY_PROXYPORT = "ProxyPort";

		/// <summary>
		/// データキー：ユーザID
		/// </summary>
		private const string NETCONN_KEY_PROXYUSERID = "ProxyUserID";

		/// <summary>
		/// データキー：パスワード
		/// </summary>
		private const string NETCONN_KEY_PROXYPASSWORD = "ProxyPassword";

		/// <summary>
		/// 内部状態：ロード済の場合はtrue
		/// </summary>
		private bool _loaded;

		/// <summary>
		/// iniファイル仕様クラス
		/// </summary>
		private IniFile _iniFile;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		public OnlineUpdateIni(string filePath)
		{
			// iniファイル仕様クラス生成
			this._iniFile = new IniFile(filePath);
			// 各項目デフォルト値設定
			this.UseProxy = true;
			// These defaults remain in effect when the INI file is missing, because Load then
			// leaves every property untouched.
			this.UseSystemProxy = true;
			this.ProxyHost = string.Empty;
			// 80 is kept only when no file exists; with a file present, ProxyPort always takes
			// whatever GetValueInt returns.
			this.ProxyPort = 80;
			this.ProxyUserId = string.Empty;
			this.ProxyPassword = string.Empty;
		}

		/// <summary>
		/// プロキシの使用有無
		/// </summary>
		public bool UseProxy { get; set; }

		/// <summary>
		/// システムのプロキシ設定を使用の有無
		/// </summary>
		public bool UseSystemProxy { get; set; }

		/// <summary>
		/// プロキシホスト
		/// </summary>
		public string ProxyHost { get; set; }

		/// <summary>
		/// プロキシポート
		/// </summary>
		public int ProxyPort { get; set; }

		/// <summary>
		/// プロキシユーザID
		/// </summary>
		public string ProxyUserId { get; set; }

		/// <summary>
		/// プロキシパスワード
		/// </summary>
		public string ProxyPassword { get; set; }

		/// <summary>
		/// ロード
		/// </summary>
		/// <param name="force">強制的にロードします。デフォルトはfalse</param>
		public void Load(bool force = false)
		{
			// ロード済で強制でない場合は無視
			if (this._loaded && !force)
			{
				// A repeat call without force keeps the current values, including any set through
				// the properties. _loaded is set even when the file was missing, so a file created
				// later is read only with force.
				return;
			}

			// iniファイルが存在する
			if (File.Exists(this._iniFile.FilePath))
			{
				// 各項目を取得
				int useProxy = this._iniFile.GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYUSED);
				int useSysProxy = this._iniFile.GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYBROWSERUSED);
				// Only exactly 1 means true; 0, 2 or any other stored integer turns the flag off,
				// even though the default is true.
				this.UseProxy = useProxy == 1 ? true : false;
				this.UseSystemProxy = useSysProxy == 1 ? true : false;
				// Host and user ID come from the file as IniFile returns them, replacing the
				// empty-string defaults.
				this.ProxyHost = this._iniFile.GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYADDRESS);
				this.ProxyPort = this._iniFile.GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYPORT);
				this.ProxyUserId = this._iniFile.GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYUSERID);
				// プロキシパスワードは文字コード変換されている
				this.ProxyPassword = this.Decode(this._iniFile.GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYPASSWORD));
			}

			// 設定ロード済み
			this._loaded = true;

			// ログ
			Logging.Info(Resources.LogMsgLoadFileCompleted, typeof(OnlineUpdateIni).Name);
		}

		/// <summary>
		/// デコードメソッド(文字コードの置換で解読)
		/// </summary>
		/// <param name="source">変換対象の文字列</param>
		/// <returns>変換後の文字列</returns>
		private string Decode(string source)
		{
			// A null source throws here; an empty one returns early without touching the encoding.
			char[] ary = source.ToCharArray();

			if (ary.Length == 0)
			{
				return string.Empty;
			}

			Encoding enc = Encoding.GetEncoding("Shift_JIS");
			byte[] bAry = enc.GetBytes(ary);

			// The loop walks bAry by the character index and writes one output byte per source
			// character.
			byte[] dAry = new byte[ary.Length];
			for (int i = 0; i < ary.Length; i++)
			{
				byte bchar = bAry[i];
				// Each byte is shifted by range: 0x20–0x2F up by 0x10, 0x30–0x40 down by 0x10,
				// 0x41–0x7F up by 0x60, 0xA0–0xDF down by 0x60. No case wraps, since the largest
				// result is 0x7F+0x60=0xDF and the smallest is 0x30-0x10=0x20.
				switch (bchar)
				{
					case 0x20:
					case 0x21:
					case 0x22:
					case 0x23:
					case 0x24:
					case 0x25:
					case 0x26:
					case 0x27:
					case 0x28:
					case 0x29:
					case 0x2A:
					case 0x2B:
					case 0x2C:
					case 0x2D:
					case 0x2E:
					case 0x2F:
						dAry[i] = (byte)(bchar + 0x10);
						break;
					case 0x30:
					case 0x31:
					case 0x32:
					case 0x33:
					case 0x34:
					case 0x35:
					case 0x36:
					case 0x37:
					case 0x38:
					case 0x39:
					case 0x3A:
					case 0x3B:
					case 0x3C:
					case 0x3D:
					case 0x3E:
					case 0x3F:
					case 0x40:
						dAry[i] = (byte)(bchar - 0x10);
						break;
					case 0x41:
					case 0x42:
					case 0x43:
					case 0x44:
					case 0x45:
					case 0x46:
					case 0x47:
					case 0x48:
					case 0x49:
					case 0x4A:
					case 0x4B:
					case 0x4C:
					case 0x4D:
					case 0x4E:
					case 0x4F:
					case 0x50:
					case 0x51:
					case 0x52:
					case 0x53:
					case 0x54:
					case 0x55:
					case 0x56:
					case 0x57:
					case 0x58:
					case 0x59:
					case 0x5A:
					case 0x5B:
					case 0x5C:
					case 0x5D:
					case 0x5E:
					case 0x5F:
					case 0x60:
					case 0x61:
					case 0x62:
					case 0x63:
					case 0x64:
					case 0x65:
					case 0x66:
					case 0x67:
					case 0x68:
					case 0x69:
					case 0x6A:
					case 0x6B:
					case 0x6C:
					case 0x6D:
					case 0x6E:
					case 0x6F:
					case 0x70:
					case 0x71:
					case 0x72:
					case 0x73:
					case 0x74:
					case 0x75:
					case 0x76:
					case 0x77:
					case 0x78:
					case 0x79:
					case 0x7A:
					case 0x7B:
					case 0x7C:
					case 0x7D:
					case 0x7E:
					case 0x7F:
						dAry[i] = (byte)(bchar + 0x60);
						break;
					case 0xA0:
					case 0xA1:
					case 0xA2:
					case 0xA3:
					case 0xA4:
					case 0xA5:
					case 0xA6:
					case 0xA7:
					case 0xA8:
					case 0xA9:
					case 0xAA:
					case 0xAB:
					case 0xAC:
					case 0xAD:
					case 0xAE:
					case 0xAF:
					case 0xB0:
					case 0xB1:
					case 0xB2:
					case 0xB3:
					case 0xB4:
					case 0xB5:
					case 0xB6:
					case 0xB7:
					case 0xB8:
					case 0xB9:
					case 0xBA:
					case 0xBB:
					case 0xBC:
					case 0xBD:
					case 0xBE:
					case 0xBF:
					case 0xC0:
					case 0xC1:
					case 0xC2:
					case 0xC3:
					case 0xC4:
					case 0xC5:
					case 0xC6:
					case 0xC7:
					case 0xC8:
					case 0xC9:
					case 0xCA:
					case 0xCB:
					case 0xCC:
					case 0xCD:
					case 0xCE:
					case 0xCF:
					case 0xD0:
					case 0xD1:
					case 0xD2:
					case 0xD3:
					case 0xD4:
					case 0xD5:
					case 0xD6:
					case 0xD7:
					case 0xD8:
					case 0xD9:
					case 0xDA:
					case 0xDB:
					case 0xDC:
					case 0xDD:
					case 0xDE:
					case 0xDF:
						dAry[i] = (byte)(bchar - 0x60);
						break;
					default:
						// Bytes below 0x20, from 0x80 to 0x9F, and from 0xE0 up are copied
						// unchanged.
						dAry[i] = bchar;
						break;
				}
			}

			// The shifted bytes are read back as Shift_JIS, the same encoding used to produce
			// them.
			string result = enc.GetString(dAry);
			return result;
		}
	}
}
