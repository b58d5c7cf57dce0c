using Evnevo.MLCL.Log;
using Evnevo.MLCL.Properties;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Evnevo.MLCL.Config
{
	/// <summary>
	/// Loads timeout, Expect100Continue, the MlAcc API URL, split sizes and the Acc18 settings from Evnevo.MLCL.config next to
	/// the assembly. The constructor defaults stay in force for any key that file leaves out.
	/// </summary>
	internal class MLCLConfig
	{
		private bool _loaded;

		public MLCLConfig()
		{
			// Timeout is in milliseconds (10000 = 10 seconds). SendDataAcc18ExpirationDate stays 0
			// (already expired) unless the file sets it.
			WebRequestTimeout = 10000;
			Expect100Continue = true;
			MlAccWebApiUrl = "https://mlacc.example/api/";
			SplitSize1 = 200;
			SplitSize2 = 5000;
			SendDataAcc18AzureStorageAccount = string.Empty;
			SendDataAcc18AzureSasToken = string.Empty;
			SendDataAcc18AzureTableName = string.Empty;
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
		/// MlAcc Web APIのURL (末尾は/)
		/// </summary>
		public string MlAccWebApiUrl { get; set; }

		/// <summary>
		/// 仕訳送信の分割サイズ
		/// </summary>
		public int SplitSize1 { get; set; }

		/// <summary>
		/// 科目推定の分割サイズ
		/// </summary>
		public int SplitSize2 { get; set; }

		/// <summary>
		/// Acc18データ送信の有効期限 (yyyymmdd)
		/// </summary>
		public int SendDataAcc18ExpirationDate { get; set; }

		/// <summary>
		/// Acc18データ送信先のストレージアカウント
		/// </summary>
		public string SendDataAcc18AzureStorageAccount { get; set; }

		/// <summary>
		/// Acc18データ送信先のSASトークン
		/// </summary>
		public string SendDataAcc18AzureSasToken { get; set; }

		/// <summary>
		/// Acc18データ送信先のテーブル名
		/// </summary>
		public string SendDataAcc18AzureTableName { get; set; }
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
							case "mlaccwebapiurl":
								MlAccWebApiUrl = appSetSection.Settings[key].Value;
								break;
							case "splitsize1":
								SplitSize1 = int.Parse(appSetSection.Settings[key].Value);
								break;
							case "splitsize2":
								SplitSize2 = int.Parse(appSetSection.Settings[key].Value);
								break;
							case "senddataacc18expirationdate":
								SendDataAcc18ExpirationDate = int.Parse(appSetSection.Settings[key].Value);
								break;
							case "senddataacc18azurestorageaccount":
								SendDataAcc18AzureStorageAccount = appSetSection.Settings[key].Value;
								break;
							case "senddataacc18azuresastoken":
								SendDataAcc18AzureSasToken = appSetSection.Settings[key].Value;
								break;
							case "senddataacc18azuretablename":
								SendDataAcc18AzureTableName = appSetSection.Settings[key].Value;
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
			Logging.Info(Resources.LogMsgLoadFileCompleted, typeof(MLCLConfig).Name);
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
			var appConfigPath = Path.Combine(Path.GetDirectoryName(assembly.Location), "Evnevo.MLCL.config");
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
