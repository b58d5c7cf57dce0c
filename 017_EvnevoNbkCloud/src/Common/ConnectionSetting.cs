/*
 * Builds the WebClientEx used to call the API. Load takes the base URI from the URL_AnshinDpApi
 * app setting, or a built-in default when that setting is empty or absent. It then reads proxy
 * settings from an INI file through kernel32's GetPrivateProfileString. A client is created only
 * when both steps succeed, and every failure ends as a null result. The proxy password is stored
 * in the INI file with each byte transformed, so it is passed back through ShiftByte before being
 * decoded as Shift-JIS.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
namespace Evnevo.Nbk.Cloud.Common
{
    /// <summary>
    /// 接続設定。
    /// </summary>
    internal static class ConnectionSetting
    {
        /// <summary>
        /// PrivateProfileString の読み込みを行います。
        /// </summary>
        /// <param name="section">ファイル内のセクション名。</param>
        /// <param name="key">取得する値のキー。</param>
        /// <param name="def">値が取得できない時に返される初期値。</param>
        /// <param name="retVal">sectionおよびkeyで指定された項目の文字列が格納されるバッファ。</param>
        /// <param name="size">バッファのサイズ。</param>
        /// <param name="filePath">ファイルのあるパス</param>
        /// <returns>リターンコードを返します。</returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// PrivateProfileString の読み込みを行います。
        /// </summary>
        /// <param name="section">ファイル内のセクション名。</param>
        /// <param name="key">取得する値のキー。</param>
        /// <param name="def">値が取得できない時に返される初期値。</param>
        /// <param name="retVal">sectionおよびkeyで指定された項目の文字列が格納されるバッファ。</param>
        /// <param name="size">バッファのサイズ。</param>
        /// <param name="filePath">ファイルのあるパス</param>
        /// <returns>リターンコードを返します。</returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

        /// <summary>
        /// 接続期間の接続確立。
        /// </summary>
        /// <param name="proxySettingFilePath">接続設定格納ファイルのパス。</param>
        /// <returns>Web通信。</returns>
        public static WebClientEx Load(string proxySettingFilePath)
        {
            // Load never throws: any exception from URI resolution, proxy reading or construction
            // is swallowed below, so callers must check for null.
            WebClientEx webClient = null;
            try
            {
                // リクエスト
                var uri = GetServerSetting();
                IWebProxy proxy;
                // The short-circuit skips proxy reading when the URI could not be built. The URI
                // scheme is passed on so a manually configured proxy uses the same scheme as the
                // API.
                if (uri != null && GetOnlineUpdateSetting(proxySettingFilePath, uri.Scheme, out proxy))
                {
                    // GetHttpTimeout returns null, so WebClientEx leaves the default request
                    // timeout of each request untouched.
                    webClient = new WebClientEx
                                {
                                    BaseAddress = uri.ToString(),                                    
                                    Proxy = proxy,
                                    Encoding = Encoding.UTF8,
                                    HttpTimeout = GetHttpTimeout()
                                };
                }
            }
            catch
            {
                webClient = null;
            }
            return webClient;
        }

        /// <summary>
        /// 設定ファイル(.ini)を読込みます。
        /// </summary>
        /// <param name="section">[]に囲まれた値ですが、[]は書きません。Sectionとは、最初から最後まで続く一連の設定データで、データがSectionから得られることを表します。</param>
        /// <param name="key">各Sectionには、キーと値が含まれます。キーは、等号記号が含まれない文字列です。PrivateProfileString関数では、値は行の最初以外でなら空白を含むことができます。</param>
        /// <param name="filePath">設定ファイル名</param>
        /// <returns>ini file から取得した文字列。</returns>
        private static string ReadIniFile(string section, string key, string filePath)
        {
            // The capacity of 255 is also passed as the buffer size, so longer INI values come
            // back truncated. A missing key yields the empty default, and ToString never returns
            // null.
            StringBuilder returnStr = new StringBuilder(255);
            GetPrivateProfileString(section, key, string.Empty, returnStr, returnStr.Capacity, filePath);
            return returnStr.ToString();
        }

        private static Uri GetServerSetting()
        {
            Uri uri = null;
            try
            {
                string uriString = "https://sadb.prd.service.example/anshindb/api/";
                // Opens the .config that sits beside this assembly's own file, which may differ
                // from the host process's configuration.
                var keyValueElement = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location).AppSettings.Settings["URL_AnshinDpApi"];
                if (keyValueElement != null && string.IsNullOrEmpty(keyValueElement.Value) == false)
                {
                    uriString = keyValueElement.Value;
                }
                // A malformed configured value makes the Uri constructor throw; the catch turns
                // that into null, and Load then returns null.
                uri = new Uri(uriString);
            }
            catch (Exception)
            {
                uri = null;
            }
            return uri;
        }

        private static int? GetHttpTimeout()
        {
            return null;
        }

        /// <summary>
        /// OnlineUpdateのConnectionSetting取得データ.put
        /// </summary>
        /// <param name="settingFilePath">接続設定格納ファイルのパス。</param>
        /// <param name="scheme">プロトコル名</param>
        /// <param name="webProxy">IWebProxyオブジェクトを受け取ります。</param>
        /// <returns></returns>
        private static bool GetOnlineUpdateSetting(string settingFilePath, string scheme, out IWebProxy webProxy)
        {
            webProxy = null;
            try
            {
                // With no path, or no file at that path, the system proxy is used and the method
                // reports success.
                if (string.IsNullOrEmpty(settingFilePath) || File.Exists(settingFilePath) == false)
                {
                    webProxy = WebRequest.GetSystemWebProxy();
                    return true;
                }

                // The proxy is enabled only when ProxyUsed is exactly "1" after trimming; a
                // missing or any other value disables it.
                var ret = ReadIniFile("NetConn", "ProxyUsed", settingFilePath);
                //プロキシサーバーを使用するか
                var isproxy = ret != null && string.IsNullOrEmpty(ret) == false && ret.Trim() == "1";

                //ブラウザのプロキシを使用するかどうか(true = IEのプロキシの設定を使用する)
                ret = ReadIniFile("NetConn", "ProxyBrowserUsed", settingFilePath);
                var isproxybrowserused = ret != null && string.IsNullOrEmpty(ret) == false && ret.Trim() == "1";
                var proxyAddress = ReadIniFile("NetConn", "ProxyAddress", settingFilePath);

                ret = ReadIniFile("NetConn", "ProxyPort", settingFilePath);
                // An empty port becomes 0. A non-numeric port makes Convert.ToInt32 throw, which
                // the catch turns into a false return, so Load yields null.
                var proxyPort = string.IsNullOrEmpty(ret) ? 0 : Convert.ToInt32(ret);

                var proxyUserId = ReadIniFile("NetConn", "ProxyUserID", settingFilePath);
                // The password is read into raw bytes rather than a StringBuilder so the bytes can
                // be run through ShiftByte before any text decoding.
                byte[] returnBuff = new byte[255];
                GetPrivateProfileString("NetConn", "ProxyPassword", string.Empty, returnBuff, returnBuff.Length, settingFilePath);
                // Unused bytes in the 255-byte buffer stay zero, pass through ShiftByte unchanged
                // and are removed as '\0' after decoding.
                var proxyPwd = DecryptShiftJisString(returnBuff).TrimEnd('\0');

                // There are three outcomes. If ProxyUsed is not "1", there is no proxy at all. If
                // ProxyBrowserUsed is "1", the system proxy is used. Otherwise an explicit proxy
                // is built from the scheme, address and port, with the user ID and password as
                // credentials. ProxyBrowserUsed matters only when ProxyUsed is on.
                webProxy = isproxy == false ? null : isproxybrowserused == false ? new WebProxy(new UriBuilder(scheme, proxyAddress, proxyPort).Uri) { Credentials = new NetworkCredential(proxyUserId, proxyPwd) } : WebRequest.GetSystemWebProxy();
            }
            catch (Exception)
            {
                webProxy = null;
                return false;
            }
            return true;
        }

        #region 文字列の暗号化/復号化処理

        /// <summary>
        /// 文字列を復号化。
        /// </summary>
        /// <param name="bytes">バイト配列。</param>
        /// <returns>文字列。</returns>
        public static string DecryptShiftJisString(IEnumerable<byte> bytes)
        {
            // Every byte is transformed by ShiftByte, and only then is the whole result decoded as
            // Shift-JIS.
            return Encoding.GetEncoding("shift_jis").GetString(Decrypt(bytes).ToArray());
        }

        /// <summary>
        /// バイト型の配列を暗号化。
        /// </summary>
        /// <param name="bytes">バイト配列。</param>
        /// <returns>暗号化されたバイト配列。</returns>
        public static IEnumerable<byte> Decrypt(IEnumerable<byte> bytes)
        {
            // The Select is lazy; nothing is transformed until the caller enumerates it, here by
            // calling ToArray.
            return bytes.Select(b => ShiftByte(b));
        }

        /// <summary>
        /// バイト変換をします。
        /// </summary>
        /// <param name="b">指定のバイト。</param>
        /// <returns>変更後のバイト。</returns>
        private static byte ShiftByte(byte b)
        {
            // Each range of 16, 16, 64 or 64 bytes is moved to another range by a fixed offset.
            // Bytes below 32, from 128 to 159 and from 224 upward are returned unchanged.
            if (32 <= b && b < 48)
            {
                return (byte)(b + 16);
            }
            else if (48 <= b && b < 64)
            {
                return (byte)(b - 16);
            }
            else if (64 <= b && b < 128)
            {
                return (byte)(b + 96);
            }
            else if (160 <= b && b < 224)
            {
                return (byte)(b - 96);
            }
            else
            {
                return b;
            }
        }

        #endregion

    }
}
