/*
 * Holds proxy settings, either read from the NetConn section of an INI file or supplied directly.
 * The file constructor sets defaults that Load then overwrites from the file, decoding the stored
 * password with a byte-range substitution; the direct constructor marks the settings as loaded so
 * Load leaves them alone.
 */
namespace Evnevo.VCAM.Env {
  using System.IO;
  using System.Text;
  using Evnevo.VCAM.Log;

  internal class OnlineUpdateIni : IniFile {
    /// <summary>
    /// Section and key names read by Load; all six keys live in the NetConn section.
    /// </summary>
    private const string NETCONN_SECTION = "NetConn";
    private const string NETCONN_KEY_PROXYUSED = "ProxyUsed";
    private const string NETCONN_KEY_PROXYBROWSERUSED = "ProxyBrowserUsed";
    private const string NETCONN_KEY_PROXYADDRESS = "ProxyAddress";
    private const string NETCONN_KEY_PROXYPORT = "ProxyPort";
    private const string NETCONN_KEY_PROXYUSERID = "ProxyUserID";
    private const string NETCONN_KEY_PROXYPASSWORD = "ProxyPassword";
    /// <summary>
    /// Makes Load a one-time read unless force is passed; set by the direct constructor and by a
    /// Load that finds the file.
    /// </summary>
    private bool _loaded;

    /// <summary>
    /// Defaults used until Load succeeds: proxy on, system proxy on, port 80, empty host and
    /// credentials.
    /// </summary>
    public OnlineUpdateIni(string filePath) : base(filePath) {
      UseProxy = true;
      UseSystemProxy = true;
      ProxyHost = string.Empty;
      ProxyPort = 80;
      ProxyUserId = string.Empty;
      ProxyPassword = string.Empty;
    }

    public OnlineUpdateIni(
        bool useProxy, bool useSystemProxy, string proxyHost, int proxyPort, string proxyUserId, string proxyPassword) : base("") {
      UseProxy = useProxy;
      UseSystemProxy = useSystemProxy;
      ProxyHost = proxyHost;
      ProxyPort = proxyPort;
      ProxyUserId = proxyUserId;
      ProxyPassword = proxyPassword;
      // With an empty path and _loaded true, Load() does nothing, and Load(true) finds no file at
      // the empty path, logs that and keeps these values.
      _loaded = true;
    }

    public bool UseProxy { get; set; }
    public bool UseSystemProxy { get; set; }
    public string ProxyHost { get; set; }
    public int ProxyPort { get; set; }
    public string ProxyUserId { get; set; }
    public string ProxyPassword { get; set; }

    public void Load(bool force = false) {
      if (_loaded == false || force == true) {
        // A missing file leaves the current values and _loaded false, so a later Load tries the
        // file again.
        if (File.Exists(FilePath) == false) {
          Logging.Info(Resources.LogMsgFileNotExists, Path.GetFileName(FilePath));
          return;
        }
        int i1 = GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYUSED);
        int i2 = GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYBROWSERUSED);

        // Only the value 1 enables a flag; 0, 2 or anything else GetValueInt returns turns it off.
        UseProxy = (i1 == 1 ? true : false);
        UseSystemProxy = (i2 == 1 ? true : false);
        ProxyHost = GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYADDRESS);
        ProxyPort = GetValueInt(NETCONN_SECTION, NETCONN_KEY_PROXYPORT);
        ProxyUserId = GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYUSERID);
        ProxyPassword = this.Decode(GetValueString(NETCONN_SECTION, NETCONN_KEY_PROXYPASSWORD));
        _loaded = true;
        Logging.Info(Resources.LogMsgLoadFileCompleted, typeof(OnlineUpdateIni).Name);
      }
    }

    /// <summary>
    /// 文字コードの範囲ごとの置換による文字列の復号.
    /// </summary>
    /// <param name="source">変換元文字列</param>
    /// <returns>変換後文字列</returns>
    private string Decode(string source) {
      // 文字列を１文字ずつ取得する.
      char[] inChars = source.ToCharArray();

      // 入力文字列が空文字列の場合.
      if (inChars.Length == 0) {
        return string.Empty;
      }

      byte[] bytes;
      Encoding shiftjis;

      shiftjis = Encoding.GetEncoding("Shift_JIS");
      bytes = shiftjis.GetBytes(inChars);

      byte[] outChars = new byte[inChars.Length];
      byte testByte;
      for (int i = 0; i < inChars.Length; i++) {
        testByte = bytes[i];
        // Ranges are shifted by fixed offsets: 0x20-0x2F gains 16, 0x30-0x40 loses 16, 0x41-0x7F
        // gains 96 and 0xA0-0xDF loses 96, so 0x41 becomes 0xA1 and 0xA1 becomes 0x41; other bytes
        // pass through.
        if (testByte >= 0x20 && testByte < 0x30) {
          // '0X20-0X2f' 文字列.
          outChars[i] = (byte)(testByte + 16);
        } else if (testByte >= 0x30 && testByte <= 0x40) {
          // '0X30-0X40' 文字列.
          outChars[i] = (byte)(testByte - 16);
        } else if (testByte > 0x40 && testByte < 0x80) {
          // '0X41-0X7f' 文字列.
          outChars[i] = (byte)(testByte + 96);
        } else if (testByte >= 0xa0 && testByte < 0xe0) {
          // '0Xa0-0Xdf' 文字列.
          outChars[i] = (byte)(testByte - 96);
        } else {
          outChars[i] = testByte;
        }
      }

      return shiftjis.GetString(outChars);
    }
  }
}
