/*
 * Holds proxy settings read from the NetConn section of an ini file and reads that file at most
 * once unless Load is forced. Values set in the constructor act as defaults and stay in place when
 * the file does not exist. The two flags are stored as integers where only 1 means true, and the
 * password passes through Decode before it is kept in memory.
 */
using System;
using System.Text;
using System.IO;

using Evnevo.MLCL.Utilities;
using Evnevo.MLCL.Log;

namespace Evnevo.MLCL.Models.Settings
{
  /// <summary>
  /// ネットワークの設定情報が書かれたiniファイル
  /// </summary>
  internal class OnlineUpdateIni
  {
    #region const
    private const string NETCONN_SECTION = "NetConn";
    private const string NETCONN_KEY_PROXYUSED = "ProxyUsed";
    private const string NETCONN_KEY_PROXYBROWSERUSED = "ProxyBrowserUsed";
    private const string NETCONN_KEY_PROXYADDRESS = "ProxyAddress";
    private const string NETCONN_KEY_PROXYPORT = "ProxyPort";
    private const string NETCONN_KEY_PROXYUSERID = "ProxyUserID";
    private const string NETCONN_KEY_PROXYPASSWORD = "ProxyPassword";
    #endregion

    /// <summary>
    /// Set after the first Load even when the file is missing, so later calls keep the defaults
    /// until force is used.
    /// </summary>
    private bool _loaded;

    private IniFile _iniFile;

    public OnlineUpdateIni(string filePath)
    {
      _iniFile = new IniFile(filePath);

      // Defaults are to use the system proxy, with port 80 for a manual proxy and no credentials.
      UseProxy = true;
      UseSystemProxy = true;
      ProxyHost = String.Empty;
      ProxyPort = 80;
      ProxyUserId = String.Empty;
      ProxyPassword = String.Empty;
    }

    public bool UseProxy { get; set; }
    public bool UseSystemProxy { get; set; }
    public string ProxyHost { get; set; }
    public int ProxyPort { get; set; }
    public string ProxyUserId { get; set; }
    public string ProxyPassword { get; set; }

    /// <summary>
    /// 設定が読み込まれます
    /// </summary>
    public void Load(bool force = false)
    {
      if (!_loaded || force)
      {
        // ネットワークの設定ファイルがない場合は、デフォルト値
        if (!File.Exists(_iniFile.FilePath))
        {
          // A missing file is logged and the defaults remain.
          Logging.Info(Properties.Resources.LogMsgFileNotExists, Path.GetFileName(_iniFile.FilePath));
        }
        else
        {  
          int useProxy = _iniFile.GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYUSED);
          int useProxyBrowserSetting = _iniFile.GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYBROWSERUSED);

          // Any value other than exactly 1, such as 0 or 2, turns the flag off.
          UseProxy = useProxy == 1;
          UseSystemProxy = useProxyBrowserSetting == 1;

          ProxyHost = _iniFile.GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYADDRESS);
          ProxyPort = _iniFile.GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYPORT);

          ProxyUserId = _iniFile.GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYUSERID);
          // The password is stored in encoded form and turned back into text by Decode.
          ProxyPassword = Decode(_iniFile.GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYPASSWORD));
        }

        _loaded = true;

        Logging.Info(Properties.Resources.LogMsgLoadFileCompleted, typeof(OnlineUpdateIni).Name);
      }
    }

    /// <summary>
    /// 値を復号化する
    /// </summary>
    /// <remarks>デコード処理は、オンライン更新時の処理を真似ている</remarks>
    /// <param name="source"></param>
    /// <returns></returns>
    private string Decode(string source)
    {
      char[] sourceChars = source.ToCharArray();

      // An empty value returns empty without touching the encoding.
      if (sourceChars.Length == 0)
      {
        return string.Empty;
      }

      // The byte conversion and the final string both use Shift_JIS, so the mapping works on that
      // encoding's bytes.
      Encoding sjisEncoding = Encoding.GetEncoding("Shift_JIS");

      byte[] sourceBytes = sjisEncoding.GetBytes(sourceChars);
      byte[] convedBytes = new byte[sourceChars.Length];

      byte b;

      // 32 ～ 47 : 48 ～ 63
      // 48 ～ 64 : 32 ～ 48
      //
      // 65 ～ 127 : 161 ～ 223
      // 160 ～ 223 : 64 ～ 127
      for (int i = 0; i < sourceChars.Length; i++)
      {
        // Each byte is remapped on its own according to the range it falls in; bytes outside all
        // four ranges, such as those below 32, pass through unchanged.
        b = sourceBytes[i];

        if (b >= 32 && b < 48)
        {
          convedBytes[i] = (byte)(b + 16);
        }
        else if (b >= 48 && b <= 64)
        {
          convedBytes[i] = (byte)(b - 16);
        }
        else if (b > 64 && b < 128)
        {
          convedBytes[i] = (byte)(b + 96);
        }
        else if (b >= 160 && b < 224)
        {
          convedBytes[i] = (byte)(b - 96);
        }
        else
        {
          convedBytes[i] = b;
        }
      }

      string converted = sjisEncoding.GetString(convedBytes);
      return converted;
    }
  }
}
