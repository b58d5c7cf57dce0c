/*
 * Builds the WebClientEx that KdaApi uses for every request, either from two INI files or from a
 * URL passed in directly. Load reads the server URL from section KatikuInfo and the proxy choice
 * from section NetConn through the Win32 GetPrivateProfileString calls. Both files must exist and
 * parse, or Load returns null. Create uses the URL as given and sets no proxy. Both set the base
 * address and UTF-8 encoding, so KdaApi can pass relative paths.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

using Evnevo.Security;

namespace Evnevo.Kda.Api.Client
{
  /// <summary>
  /// KDAServerへ接続する設定
  /// </summary>
  internal static class KdaConnectionSetting
  {
    #region Win32API

    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

    /// <summary>
    /// This overload fills a byte buffer instead of text, and is used only for the stored proxy
    /// password.
    /// </summary>
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

    #endregion

    #region Public Method

    /// <summary>
    /// サーバー接続設定値から、WEBクライアントオブジェクトを生成する
    /// </summary>
    /// <param name="serverSettingFilePath">サーバー設定ファイルのファイルパス</param>
    /// <param name="proxySettingFilePath">ProxyサーバーへのSystemProxy設定ファイルのファイルパス</param>
    /// <returns>生成したWebClientExクラスオブジェクト</returns>
    public static WebClientEx Load(string serverSettingFilePath, string proxySettingFilePath)
    {
      WebClientEx client = null;

      try
      {
        var uri = GetServerSetting(serverSettingFilePath);
        // The proxy file is read only after the server URL has parsed. Its scheme is passed on, so
        // a configured address proxy uses the same scheme as the server.
        if (uri != null && GetOnlineUpdateSetting(proxySettingFilePath, uri.Scheme, out IWebProxy proxy))
        {
          client = new WebClientEx
          {
            BaseAddress = uri.ToString()
          ,
            Proxy = proxy
          ,
            Encoding = Encoding.UTF8
          };
        }
      }
      catch
      {
        // Any exception while building the client becomes null, which KdaApi reports as a failed
        // load.
        client = null;
      }

      return client;
    }

    /// <summary>
    /// 指定したURLでWEBクライアントオブジェクトを生成する
    /// </summary>
    /// <param name="baseURL">WEBクライアント生成ように設定するURL</param>
    /// <returns>生成したWebClientExクラスオブジェクト</returns>
    public static WebClientEx Create(string baseURL)
    {
      Uri uri = new Uri(baseURL);
      // With Proxy set to null, WebClient requests go out directly rather than through the system
      // proxy.
      IWebProxy proxy = null;

      WebClientEx client = new WebClientEx
      {
        BaseAddress = uri.ToString()
        ,
        Proxy = proxy
        ,
        Encoding = Encoding.UTF8
      };

      return client;
    }
    #endregion

    #region Private Method

    /// <summary>
    /// Win32APIごしにIniファイルを読みこむ
    /// </summary>
    /// <param name="section">セクション名</param>
    /// <param name="key">キー名</param>
    /// <param name="filePath">Iniファイルのファイルパス</param>
    /// <returns>読み込んだ値</returns>
    private static string ReadIniFile(string section, string key, string filePath)
    {
      const int MAX_LENGTH = 255;

      StringBuilder sb = new StringBuilder(MAX_LENGTH);
      // The empty default means a missing key or file comes back as an empty string, which the
      // callers treat as unset.
      GetPrivateProfileString(section, key, "", sb, sb.Capacity, filePath);
      return sb.ToString();
    }

    /// <summary>
    /// Iniファイルからサーバー設定を読み込む
    /// </summary>
    /// <param name="serverSettingFilePath">サーバー設定のファイルパス</param>
    /// <returns>生成した接続先情報</returns>
    private static Uri GetServerSetting(string serverSettingFilePath)
    {
      if (string.IsNullOrEmpty(serverSettingFilePath) || !File.Exists(serverSettingFilePath))
        return null;

      Uri serverUri = null;

      try
      {
        // An empty or relative ServerUrl makes the Uri constructor throw, so this method returns
        // null and Load fails.
        var serverUrl = ReadIniFile("KatikuInfo", "ServerUrl", serverSettingFilePath);
        // 指定URLでUruクラスが生成できなければnull返却となる。
        serverUri = new Uri(serverUrl);
      }
      catch (Exception)
      {
        serverUri = null;
      }

      return serverUri;
    }

    /// <summary>
    /// Iniファイルからに接続情報を読み込む
    /// </summary>
    /// <param name="settingFilePath">サーバー設定ファイルのファイルパス</param>
    /// <param name="scheme">WEBURLのスキーム httpなど</param>
    /// <param name="webProxy">生成したプロキシ</param>
    /// <returns>生成成功ならば true それ以外は false</returns>
    private static bool GetOnlineUpdateSetting(string settingFilePath, string scheme, out IWebProxy webProxy)
    {
      webProxy = null;
      if (string.IsNullOrEmpty(settingFilePath) || !File.Exists(settingFilePath))
        return false;

      try
      {
        // Proxy使うかどうか
        var tmpData = ReadIniFile("NetConn", "ProxyUsed", settingFilePath);
        // Only a value of exactly 1 after trimming turns the flag on; an empty value, 0 or
        // anything else leaves it off.
        var proxyUsed = !string.IsNullOrEmpty(tmpData) && tmpData.Trim() == "1";

        // システムのProxy設定を使うかどうか
        tmpData = ReadIniFile("NetConn", "ProxyBrowserUsed", settingFilePath);
        var proxyBrowserUsed = !string.IsNullOrEmpty(tmpData) && tmpData.Trim() == "1";

        var proxyAdderss = ReadIniFile("NetConn", "ProxyAddress", settingFilePath);

        tmpData = ReadIniFile("NetConn", "ProxyPort", settingFilePath);
        // Every key is read before ProxyUsed is acted on. A non-numeric ProxyPort such as abc
        // therefore throws here, returns false and fails Load even when no proxy is used.
        var proxyPort = string.IsNullOrEmpty(tmpData) ? 0 : Convert.ToInt32(tmpData);
        var proxyUserID = ReadIniFile("NetConn", "ProxyUserID", settingFilePath);
        byte[] BytePassword = new byte[255];
        GetPrivateProfileString("NetConn", "ProxyPassword", "", BytePassword, BytePassword.Length, settingFilePath);
        // The raw bytes go to SrIniPassword, and trailing NUL bytes left over from the fixed
        // buffer are trimmed afterwards.
        var proxyPassword = SrIniPassword.DecryptShiftJisString(BytePassword).TrimEnd('\0');

        if (!proxyUsed)
        {
          // Proxy使わない
          webProxy = null;
        }
        else
        {
          if (proxyBrowserUsed)
          {
            // システムプロキシ
            webProxy = WebRequest.GetSystemWebProxy();
          }
          else
          {
            // IPプロキシ
            var prxyUri = new UriBuilder(scheme, proxyAdderss, proxyPort).Uri;

            // The proxy URI takes the server's scheme with the configured host and port; an unset
            // ProxyPort gives port 0.
            IWebProxy proxy = new WebProxy(prxyUri);
            proxy.Credentials = new NetworkCredential(proxyUserID, proxyPassword);

            webProxy = proxy;
          }
        }
      }
      catch (Exception)
      {
        webProxy = null;
        return false;
      }

      // Also returned when no proxy is used, in which case webProxy is null and Load builds a
      // client that connects directly.
      return true;
    }
    #endregion
  }
}
