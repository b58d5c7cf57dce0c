using System;
using System.IO;
using Evnevo.MLCL.Config;

namespace Evnevo.MLCL.Models.Settings
{
	internal class SettingManager
	{
		/// <summary>
		/// Double-checked locking: volatile makes sure other threads never see a partly built
		/// instance.
		/// </summary>
		private static readonly object LockHandle = new object();
		private static volatile SettingManager _instance;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private SettingManager()
		{
		}

		public static SettingManager Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (LockHandle)
					{
						if (_instance == null)
						{
							_instance = new SettingManager();
						}
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// MLCL設定インスタンス
		/// </summary>
		public MLCLConfig MLCLConfig { get; private set; }

		/// <summary>
		/// オンラインアップデートiniファイルインスタンス
		/// </summary>
		public OnlineUpdateIni OnlineUpdateIni { get; private set; }

		/// <summary>
		/// プロダクト記号
		/// </summary>
		public string ProductSymbolVer { get; private set; }

		/// <summary>
		/// 初期設定ロード
		/// </summary>
		public void InitialLoad(string productSymbolVer)
		{
			// Must run before any model touches MLCLConfig or OnlineUpdateIni, both of which stay
			// null until then. Calling it again replaces both objects and reloads them from their
			// files.
			this.ProductSymbolVer = productSymbolVer;
			this.MLCLConfig = new MLCLConfig();
			this.MLCLConfig.Load();
			// The ini path is under the common application data folder, and the file name includes
			// the product symbol, so each product version reads its own ini file.
			string iniFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evnevo";
			this.OnlineUpdateIni = new OnlineUpdateIni(Path.Combine(iniFilePath, "OnlineUpdate_" + this.ProductSymbolVer + ".ini"));
			this.OnlineUpdateIni.Load();
		}
	}
}
