/*
 * Presents network settings for a settings screen as pass-through properties over shared state.
 * Timeout and Expect100Continue read and write the QPAAMConfig held by the SettingManager
 * singleton, and the proxy values read and write its OnlineUpdateIni, so a set is seen at once by
 * every other user of those objects and nothing here saves it. BypassProxyOnLocal and
 * ProxyBypassList live only in this instance. SettingManager.InitialLoad must have run first,
 * because both stores are null until then.
 */
using Evnevo.QPAAM.Log;
using System;

namespace Evnevo.QPAAM.Models.Settings
{
	/// <summary>
	/// ネットワーク設定モデルクラス
	/// </summary>
	public class NetworkSettingModel
		: INetworkSettingModel
	{
		/// <summary>
		/// Kept only in this instance, so each NetworkSettingModel starts with its own false value
		/// and loses it when discarded.
		/// </summary>
		private bool _bypassProxyOnLocal;

		private string[] _proxyBypassList;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NetworkSettingModel()
		{
			this._bypassProxyOnLocal = false;
			// An empty array rather than null lets callers enumerate the list before anything is
			// assigned; the setter still accepts null.
			this._proxyBypassList = new string[0];
		}

		/// <summary>
		/// ロード完了イベント
		/// </summary>
		public event EventHandler Loaded;

		/// <summary>
		/// Webリクエストの受信待機時間
		/// </summary>
		public int WebRequestTimeout
		{
			get
			{
				return SettingManager.Instance.QPAAMConfig.WebRequestTimeout;
			}
			set
			{
				SettingManager.Instance.QPAAMConfig.WebRequestTimeout = value;
			}
		}

		/// <summary>
		/// WebリクエストのヘッダにExpect100Continueを追加可否設定
		/// </summary>
		public bool Expect100Continue
		{
			get
			{
				return SettingManager.Instance.QPAAMConfig.Expect100Continue;
			}
			set
			{
				SettingManager.Instance.QPAAMConfig.Expect100Continue = value;
			}
		}

		/// <summary>
		/// プロキシの使用有無
		/// </summary>
		public bool UseProxy
		{
			get
			{
				return SettingManager.Instance.OnlineUpdateIni.UseProxy;
			}
			set
			{
				SettingManager.Instance.OnlineUpdateIni.UseProxy = value;
			}
		}

		/// <summary>
		/// システムのプロキシ設定の使用有無
		/// </summary>
		public bool UseSystemProxy
		{
			get
			{
				return SettingManager.Instance.OnlineUpdateIni.UseSystemProxy;
			}
			set
			{
				SettingManager.Instance.OnlineUpdateIni.UseSystemProxy = value;
			}
		}

		/// <summary>
		/// プロキシホスト
		/// </summary>
		public string ProxyHost
		{
			get
			{
				return SettingManager.Instance.OnlineUpdateIni.ProxyHost;
			}
			set
			{
				SettingManager.Instance.OnlineUpdateIni.ProxyHost = value;
			}
		}

		/// <summary>
		/// プロキシポート
		/// </summary>
		public int ProxyPort
		{
			get
			{
				return SettingManager.Instance.OnlineUpdateIni.ProxyPort;
			}
			set
			{
				SettingManager.Instance.OnlineUpdateIni.ProxyPort = value;
			}
		}

		/// <summary>
		/// プロキシユーザID
		/// </summary>
		public string ProxyUserId
		{
			get
			{
				return SettingManager.Instance.OnlineUpdateIni.ProxyUserId;
			}
			set
			{
				SettingManager.Instance.OnlineUpdateIni.ProxyUserId = value;
			}
		}

		/// <summary>
		/// プロキシパスワード
		/// </summary>
		public string ProxyPassword
		{
			get
			{
				return SettingManager.Instance.OnlineUpdateIni.ProxyPassword;
			}
			set
			{
				SettingManager.Instance.OnlineUpdateIni.ProxyPassword = value;
			}
		}

		/// <summary>
		/// プロキシのローカルバイパス設定
		/// </summary>
		public bool BypassProxyOnLocal
		{
			get
			{
				return this._bypassProxyOnLocal;
			}
			set
			{
				this._bypassProxyOnLocal = value;
			}
		}

		/// <summary>
		/// プロキシのバイパスリスト
		/// </summary>
		public string[] ProxyBypassList
		{
			get
			{
				return this._proxyBypassList;
			}
			set
			{
				this._proxyBypassList = value;
			}
		}

		/// <summary>
		/// ロード
		/// </summary>
		public void Load()
		{
			Logging.Debug("Loading NetworkSettingModel.");
			// Both stores skip the read when already loaded, so after InitialLoad these calls keep
			// the in-memory values, including unsaved edits, instead of re-reading the files.
			SettingManager.Instance.QPAAMConfig.Load();
			SettingManager.Instance.OnlineUpdateIni.Load();
			// ロードイベント発火
			this.OnLoaded();
		}

		/// <summary>
		/// ロードイベント発火
		/// </summary>
		protected virtual void OnLoaded()
		{
			// With no subscribers the event is null and nothing is raised.
			if (this.Loaded != null)
			{
				this.Loaded(this, EventArgs.Empty);
			}
		}
	}
}
