using Evnevo.QPAAM.Log;
using Evnevo.QPAAM.Properties;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Evnevo.QPAAM.Models.Settings
{
	/// <summary>
	/// Loads timeout, Expect100Continue, API URLs and log level from Evnevo.QPAAM.config next to
	/// the assembly. The constructor defaults stay in force for any key that file leaves out.
	/// </summary>
	internal class QPAAMConfig
	{
		private bool _loaded;

		public QPAAMConfig()
		{
			// Timeout is in milliseconds (10000 = 10 seconds), and LogLevel 0 is the default.
			WebRequestTimeout = 10000;
			Expect100Continue = true;
			QOOpaWebApiUrl_All = "https://webapi.example/api/UriageNippouAll";
			QOOpaWebApiUrl_Tempo = "https://webapi.example/api/UriageNippou";
			LogLevel = 0;
		}

		#region プロパティ
		/// <summary>
		/// Webリクエストの受信待機時間
		/// </summary>
		public int WebRequestTimeout { get; set; }

		/// <summary>
		/// WebリクエストのヘッダにExpect100Continueを追加可否設定
		/// </summary>
		public bool Expect100Continue { get; set; }

		/// <summary>
		/// QOOpa Web APIのURL全件版
		/// </summary>
		public string QOOpaWebApiUrl_All { get; set; }

		/// <summary>
		/// QOOpa Web APIのURL店舗版
		/// </summary>
		public string QOOpaWebApiUrl_Tempo { get; set; }

		/// <summary>
		/// ログレベル
		/// </summary>
		public int LogLevel { get; set; }
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// 設定情報ロード
		/// </summary>
		/// <param name="force">強制的にロードします。デフォルトはfalse</param>
		public void Load(bool force = false)
		{
			// ロード済で強制でない場合は無視
			if (_loaded && !force)
			{
				// Repeat calls keep values that were changed in memory, such as timeout set from
				// the settings screen, unless force is true.
				return;
			}

			// 構成ファイルが存在する
			Configuration config = this.GetConfig(Assembly.GetExecutingAssembly());
			// With no config file, the defaults are kept and the config still counts as loaded.
			if (config != null)
			{
				AppSettingsSection appSetSection = config.AppSettings as AppSettingsSection;
				if (appSetSection != null)
				{
					foreach (string key in appSetSection.Settings.AllKeys)
					{
						// Key matching ignores case, and unknown keys are ignored.
						switch (key.ToLowerInvariant())
						{
							case "timeout":
								// int.Parse and bool.Parse throw on a malformed value. Settings
								// applied before the bad key stay, and _loaded stays false.
								WebRequestTimeout = int.Parse(appSetSection.Settings[key].Value);
								break;
							case "expect100continue":
								Expect100Continue = bool.Parse(appSetSection.Settings[key].Value);
								break;
							case "qoopawebapiurl_all":
								QOOpaWebApiUrl_All = appSetSection.Settings[key].Value;
								break;
							case "qoopawebapiurl_tempo":
								QOOpaWebApiUrl_Tempo = appSetSection.Settings[key].Value;
								break;
							case "loglevel":
								LogLevel = int.Parse(appSetSection.Settings[key].Value);
								break;
							default:
								break;
						}
					}
				}
			}

			// 設定ロード済み
			_loaded = true;

			// ログ
			Logging.Info(Resources.LogMsgLoadFileCompleted, typeof(QPAAMConfig).Name);
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// アセンブリフォルダのインストールされているアプリケーション構成ファイルの名称を解決
		/// </summary>
		/// <param name="assembly">System.Reflection.Assemblyオブジェクト</param>
		/// <returns>System.Configuration.Configuration オブジェクト</returns>
		private Configuration GetConfig(Assembly assembly)
		{
			// The path is resolved from the assembly's own folder, not the working directory or
			// the host exe's config.
			var appConfigPath = Path.Combine(Path.GetDirectoryName(assembly.Location), "Evnevo.QPAAM.config");
			if (!File.Exists(appConfigPath))
			{
				return null;
			}

			var map = new ExeConfigurationFileMap()
			{
				ExeConfigFilename = appConfigPath,
			};
			return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
		}
		#endregion
	}
}
