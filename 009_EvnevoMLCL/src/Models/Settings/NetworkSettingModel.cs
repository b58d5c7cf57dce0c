/*
 * Supplies network settings to HttpWebRequestHelper by forwarding to two shared objects in
 * SettingManager.Instance: the timeout and Expect100Continue come from MLCLConfig, and the proxy
 * choice, address and credentials come from OnlineUpdateIni. Setters write into those shared
 * objects, so every other reader of SettingManager sees a change, but nothing here saves it. The
 * two bypass settings are the exception: they live only in this instance and Load does not fill
 * them.
 */
using System;

using Evnevo.MLCL.Config;
using Evnevo.MLCL.Utilities;
using Evnevo.MLCL.Log;
using System.Diagnostics.CodeAnalysis;

namespace Evnevo.MLCL.Models.Settings
{
  /// <summary>
  /// 通信設定のモデルクラス
  /// </summary>
  public class NetworkSettingModel : INetworkSettingModel
  {
    /// <summary>
    /// In-memory only; neither read from nor written to the configuration or ini file.
    /// </summary>
    private bool _bypassProxyOnLocal;
    private string[] _proxyBypassList;
    
    public NetworkSettingModel()
    {
      _bypassProxyOnLocal = false;
      // Starts empty, so by default no host bypasses a manually configured proxy.
      _proxyBypassList = new string[0];
    }

    #region INetworkSettingModel

    /// <summary>
    /// 設定が読み込まれた時に発生します
    /// </summary>
    public event EventHandler Loaded;

    /// <summary>
    /// Webリクエストタイムアウトを取得もしくは設定します
    /// </summary>
    /// <value>Webリクエストタイムアウト</value>
    public int WebRequestTimeout
    {
      // HttpWebRequestHelper copies this to HttpWebRequest.Timeout, which counts milliseconds, and
      // does so only in non-DEBUG builds.
      get { return SettingManager.Instance.MLCLConfig.WebRequestTimeout; }
      set { SettingManager.Instance.MLCLConfig.WebRequestTimeout = value; }
    }

    /// <summary>
    /// HTTPレスポンスのステータスが100を返すかを設定します
    /// </summary>
    /// <value>HTTPレスポンスのステータスが100を返すか</value>
    public bool Expect100Continue
    {
      get { return SettingManager.Instance.MLCLConfig.Expect100Continue; }
      set { SettingManager.Instance.MLCLConfig.Expect100Continue = value; }
    }

    /// <summary>
    /// プロキシサーバーを使用するかを取得もしくは設定します
    /// </summary>
    /// <value>プロキシサーバーを使用するか</value>
    public bool UseProxy
    {
      // When false, the helper sets request.Proxy to null and connects directly, ignoring every
      // other proxy setting.
      get { return SettingManager.Instance.OnlineUpdateIni.UseProxy; }
      set { SettingManager.Instance.OnlineUpdateIni.UseProxy = value; }
    }

    /// <summary>
    /// インターネット オプションで設定されているプロキシサーバーの情報を使用するかを取得もしくは設定します
    /// </summary>
    /// <value>IEのプロキシサーバーの情報を使用するか</value>
    public bool UseSystemProxy
    {
      // Checked only when UseProxy is true; true selects the system proxy and ignores host, port
      // and credentials.
      get { return SettingManager.Instance.OnlineUpdateIni.UseSystemProxy; }
      set { SettingManager.Instance.OnlineUpdateIni.UseSystemProxy = value; }
    }

    /// <summary>
    /// プロキシサーバーのホスト名又はIPアドレスを取得もしくは設定します
    /// </summary>
    /// <value>プロキシサーバーのホスト名又はIPアドレス</value>
    public string ProxyHost
    {
      // Joined with ProxyPort as host:port to build the WebProxy address.
      get { return SettingManager.Instance.OnlineUpdateIni.ProxyHost; }
      set { SettingManager.Instance.OnlineUpdateIni.ProxyHost = value; }
    }

    /// <summary>
    /// プロキシサーバーのポート番号を取得もしくは設定します
    /// </summary>
    /// <value>プロキシサーバーのポート番号</value>
    public int ProxyPort
    {
      get { return SettingManager.Instance.OnlineUpdateIni.ProxyPort; }
      set { SettingManager.Instance.OnlineUpdateIni.ProxyPort = value; }
    }

    /// <summary>
    /// プロキシサーバーの認証に使用するユーザーIDを取得もしくは設定します
    /// </summary>
    /// <value>プロキシサーバーの認証に使用するユーザーID</value>
    public string ProxyUserId
    {
      // Credentials are attached only when this is non-empty, so a password with no user id is
      // never used.
      get { return SettingManager.Instance.OnlineUpdateIni.ProxyUserId; }
      set { SettingManager.Instance.OnlineUpdateIni.ProxyUserId = value; }
    }

    /// <summary>
    /// プロキシサーバーの認証に使用するパスワードを取得もしくは設定します
    /// </summary>
    /// <value>プロキシサーバーの認証に使用するパスワード</value>
    public string ProxyPassword
    {
      get { return SettingManager.Instance.OnlineUpdateIni.ProxyPassword; }
      set { SettingManager.Instance.OnlineUpdateIni.ProxyPassword = value; }
    }

    /// <summary>
    /// ローカル アドレスにプロキシサーバーを使用しないかを取得もしくは設定します
    /// </summary>
    /// <value>ローカル アドレスにプロキシサーバーを使用しないかどうか</value>
    public bool BypassProxyOnLocal
    {
      get { return _bypassProxyOnLocal; }
      set { _bypassProxyOnLocal = value; }
    }

    /// <summary>
    /// プロキシサーバーを使用しないホストのURI
    /// </summary>
    /// <value>プロキシサーバーを使用しないホストのURI</value>
    public string[] ProxyBypassList
    {
      get { return _proxyBypassList; }
      set { _proxyBypassList = value; }
    }

    /// <summary>
    /// 設定を読み込みます
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void Load()
    {
      Logging.Debug("Loading NetworkSettingModel.");
      
      // Both sources are loaded, but OnlineUpdateIni.Load without force does nothing after its
      // first load, so calling this again does not re-read the ini file.
      SettingManager.Instance.MLCLConfig.Load();
      SettingManager.Instance.OnlineUpdateIni.Load();

      OnLoaded();
    }
    
    #endregion

    /// <summary>
    /// 設定が読み込まれた時に発生します。
    /// このメソッドをオーバーライドする場合は必ず基本クラスのメソッドを呼び出してください。
    /// </summary>
    protected virtual void OnLoaded()
    {
      if (Loaded != null)
      {
        Loaded(this, EventArgs.Empty);
      }
    }
  }
}
