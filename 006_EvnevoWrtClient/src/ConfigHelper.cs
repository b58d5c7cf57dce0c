/*
 * Keeps application settings as key/value strings. The constructor first stores two default
 * entries, then Load copies every appSettings entry from a config file beside the executing
 * assembly over them. Default returns one shared instance built on first use, but callers may also
 * create their own instance, which loads the file again. The URL properties read the dictionary
 * under a lock, and the Dictionary indexer throws KeyNotFoundException for a key that was neither
 * defaulted nor in the file.
 */
using System.IO;
using System.Xml.Serialization;

namespace Evnevo.Wrt.Client.Common {
	/// <summary>
	/// 設定ファイルヘルパー
	/// </summary>
	public class ConfigHelper {
		/// <summary>インスタンス ロックオブジェクト</summary>
		static readonly object _defConfigLock = new object();
		/// <summary>インスタンス</summary>
		static ConfigHelper _defConfig;
		/// <summary>デフォルトインスタンス</summary>
		public static ConfigHelper Default {
			get {
				// The first test skips the lock once the instance exists; the second test, inside
				// the lock, stops two threads that both saw null from each building an instance.
				if ( _defConfig == null ) {
					lock ( _defConfigLock) {
						if ( _defConfig == null ) {
							_defConfig = new ConfigHelper();
						}
					}
				}
				return _defConfig;
			}
		}
		/// <summary>設定値保持のためのコレクション</summary>
		readonly System.Collections.Generic.Dictionary<string, string> _DicValue
				= new System.Collections.Generic.Dictionary<string, string>();

		/// <summary>設定値保持のためのコレクションの、スレッドロックするオブジェクト</summary>
		readonly object _DicValueLock = new object();

		/// <summary>設定ファイルのフルパス</summary>
		string configFile = string.Empty;
	
		/// <summary>コンストラクタ</summary>
		public ConfigHelper() {
			// These defaults are stored before Load, so a config entry with the same key replaces
			// them and a key missing from the file keeps its default.
			_DicValue["MinkakuSCloudUrl"] = "https://mypage.example/SCloudSRole/SCloudS.svc";
			_DicValue["Expect100Continue"] = bool.TrueString;
			Load();
		}
		/// <summary>
		/// アセンブリと同じフォルダの設定ファイル(Evnevo.Wrt.Client.dll.config)に記述されているAppsettingsを全て取得して保持する
		/// </summary>
		public void Load() {
			// The path comes from this assembly's own location rather than the host process, so
			// the file beside this DLL is used even when another executable loads it.
			string configPath	= System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().Location ), @"Evnevo.Wrt.Client.dll.config" );
			// The path is kept even when the file does not exist, so ConfigFile still reports
			// where the settings were looked for.
			configFile			= configPath;
			if ( System.IO.File.Exists( configPath ) ) {
				// A mapped configuration opens exactly this file instead of the host application's
				// own config.
				System.Configuration.Configuration xConfig = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration( new System.Configuration.ExeConfigurationFileMap() { ExeConfigFilename = configPath }, System.Configuration.ConfigurationUserLevel.None );
				lock ( _DicValueLock ) {
					foreach (string sKey in xConfig.AppSettings.Settings.AllKeys) {
						_DicValue[ sKey ]	= xConfig.AppSettings.Settings[ sKey ].Value;
					}
				}
			}
		}

		/// <summary>
		/// みんかくSクラウドのURL
		/// </summary>
		public string MinkakuSCloudUrl {
			get {
				lock ( _DicValueLock ) {
					return _DicValue[ "MinkakuSCloudUrl" ];
				}
			}
		}

		/// <summary>
		/// ValueSupportのURL
		/// </summary>
		public string ValueSupportURL {
			get { 
				lock ( _DicValueLock ) {
					// This key and the next three get no default in the constructor, so they
					// resolve only when the config file defines them.
					return _DicValue[ "VALUESUPPORT" ];
				}
			}
		}

		/// <summary>
		/// SrclubSupportのURL
		/// </summary>
		public string SrclubSupportURL {
			get { 
				lock ( _DicValueLock ) {
					return _DicValue[ "SRCLUBSUPPORT" ];
				}
			}
		}

		/// <summary>
		/// SAAGのURL
		/// </summary>
		public string SAAGSupportURL {
			get { 
				lock ( _DicValueLock ) {
					return _DicValue[ "SAAGSUPPORT" ];
				}
			}
		}

		/// <summary>
		/// PartnerSupportのURL
		/// </summary>
		public string PartnerSupportURL {
			get { 
				lock ( _DicValueLock ) {
					return _DicValue[ "PARTNERSUPPORT" ];
				}
			}
		}

		/// <summary>
		/// 設定ファイルパス
		/// </summary>
		public string ConfigFile {
			get {
				return configFile;
			}
		}
	}
}
