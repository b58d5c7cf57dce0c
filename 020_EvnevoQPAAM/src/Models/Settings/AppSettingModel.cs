using Evnevo.QPAAM.Log;
using System;

namespace Evnevo.QPAAM.Models.Settings
{
	/// <summary>
	/// アプリケーション設定画面のモデルクラス
	/// </summary>
	public class AppSettingModel
		: IAppSettingModel
	{
		/// <summary>
		/// ロード完了イベント
		/// </summary>
		public event EventHandler Loaded;

		/// <summary>
		/// QOOpa Web APIのURL全件版
		/// </summary>
		public string QOOpaWebApiUrl_All
		{
			get
			{
				return SettingManager.Instance.QPAAMConfig.QOOpaWebApiUrl_All;
			}
		}

		/// <summary>
		/// QOOpa Web APIのURL店舗版
		/// </summary>
		public string QOOpaWebApiUrl_Tempo
		{
			get
			{
				return SettingManager.Instance.QPAAMConfig.QOOpaWebApiUrl_Tempo;
			}
		}

		/// <summary>
		/// プロダクト記号
		/// </summary>
		public string ProductSymbolVer
		{
			get
			{
				return SettingManager.Instance.ProductSymbolVer;
			}
		}

		/// <summary>
		/// ロード
		/// </summary>
		public void Load()
		{
			// The QPAAMConfig load is skipped if it has already run, so Loaded fires with the
			// values held in memory.
			Logging.Debug("Loading AppSettingModel.");
			SettingManager.Instance.QPAAMConfig.Load();
			// ロードイベント発火
			this.OnLoaded();
		}

		/// <summary>
		/// ロードイベント発火
		/// </summary>
		protected virtual void OnLoaded()
		{
			if (this.Loaded != null)
			{
				this.Loaded(this, EventArgs.Empty);
			}
		}
	}
}
