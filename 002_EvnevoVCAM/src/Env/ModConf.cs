/*
 * The module's settings, read from the appSettings of Evnevo.VCAM.dll.config next to the assembly
 * (as 020's QPAAMConfig reads its file). The constructor defaults stay for any key the file leaves
 * out. Keys match without regard to case.
 */
namespace Evnevo.VCAM.Env {
  using System.Configuration;
  using System.IO;
  using System.Reflection;
  using Evnevo.VCAM.Log;

  /// <summary>
  /// Settings belong to the instance that loaded them; EnvFacade.InitialLoad builds a new ModConf,
  /// calls Load, and only then replaces its ModConf property.
  /// </summary>
  internal class ModConf {
    public ModConf() {
      WebApiUrl = "https://webapi.example/api/";
      SduWebApiUrl = "https://sduwebapi.example/api/";
      // 100000 milliseconds is 100 seconds.
      WebRequestTimeout = 100000;
      Expect100Continue = false;
      // 4 * 1024 * 1024 evaluates to 4194304.
      UploadSplitSize = 4 * 1024 * 1024;
      RetryCount = 2;
      MaxConnectionsPerServer = 0;
      IgnoreCertificate = false;
      UseKeysetPaging = false;
      UseRawDownload = false;
      EnableOverTLS1 = true;
    }

    /// <summary>WebAPIのURL(末尾は/)</summary>
    public string WebApiUrl { get; set; }
    /// <summary>インボイス照会WebAPIのURL(末尾は/)</summary>
    public string SduWebApiUrl { get; set; }
    /// <summary>Webリクエストの待機時間(ミリ秒)</summary>
    public int WebRequestTimeout { get; set; }
    public bool Expect100Continue { get; set; }
    public int UploadSplitSize { get; set; }
    public int RetryCount { get; set; }
    public int MaxConnectionsPerServer { get; set; }
    public bool IgnoreCertificate { get; set; }
    public bool UseKeysetPaging { get; set; }
    public bool UseRawDownload { get; set; }
    public bool EnableOverTLS1 { get; set; }

    /// <summary>
    /// Each key present overwrites its property in the order the collection lists the keys.
    /// int.Parse and bool.Parse throw FormatException on values such as "abc" or "yes", which stops
    /// Load midway with earlier keys applied and no log line written.
    /// </summary>
    public void Load() {
      var settings = ConfigFile.AppSettings();
      if (settings != null) {
        foreach (string key in settings.AllKeys) {
          string value = settings[key].Value;
          // Lower-casing lets "Timeout", "TIMEOUT" and "timeout" reach one case. The key for
          // WebRequestTimeout is "timeout", not the property name, and any unlisted key falls to
          // default and is ignored.
          switch (key.ToLowerInvariant()) {
            case "webapiurl": WebApiUrl = value; break;
            case "sduwebapiurl": SduWebApiUrl = value; break;
            case "timeout": WebRequestTimeout = int.Parse(value); break;
            case "expect100continue": Expect100Continue = bool.Parse(value); break;
            case "uploadsplitsize": UploadSplitSize = int.Parse(value); break;
            case "retrycount": RetryCount = int.Parse(value); break;
            case "maxconnectionsperserver": MaxConnectionsPerServer = int.Parse(value); break;
            case "ignorecertificate": IgnoreCertificate = bool.Parse(value); break;
            case "usekeysetpaging": UseKeysetPaging = bool.Parse(value); break;
            case "userawdownload": UseRawDownload = bool.Parse(value); break;
            case "enableovertls1": EnableOverTLS1 = bool.Parse(value); break;
            default: break;
          }
        }
      }
      // Logged even when no config file exists and only the defaults apply.
      Logging.Info(Resources.LogMsgLoadFileCompleted, typeof(ModConf).Name);
    }
  }

  /// <summary>
  /// プロキシを通さない宛先の設定.
  /// </summary>
  internal class InterConf {
    public InterConf() {
      BypassProxyOnLocal = true;
      // An empty array rather than null, so callers can enumerate the list without a null check
      // when the key is absent.
      ProxyBypassList = new string[0];
    }

    public bool BypassProxyOnLocal { get; set; }
    public string[] ProxyBypassList { get; set; }

    /// <summary>
    /// Reads the same appSettings collection as ModConf.Load and ignores the keys that class
    /// handles; a malformed bypassproxyonlocal value throws FormatException from bool.Parse.
    /// </summary>
    public void Load() {
      var settings = ConfigFile.AppSettings();
      if (settings != null) {
        foreach (string key in settings.AllKeys) {
          string value = settings[key].Value;
          switch (key.ToLowerInvariant()) {
            case "bypassproxyonlocal": BypassProxyOnLocal = bool.Parse(value); break;
            // Splits on ';' and drops empty pieces, so "a;;b;" gives "a" and "b"; entries are not
            // trimmed, so "a; b" keeps the space in " b".
            case "proxybypasslist": ProxyBypassList = value.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries); break;
            default: break;
          }
        }
      }
    }
  }

  internal static class ConfigFile {
    /// <summary>
    /// アセンブリフォルダの Evnevo.VCAM.dll.config の appSettings (無ければnull).
    /// </summary>
    public static KeyValueConfigurationCollection AppSettings() {
      var assembly = Assembly.GetExecutingAssembly();
      // For an assembly loaded as dir\Evnevo.VCAM.dll this yields dir\Evnevo.VCAM.dll.config.
      var path = Path.Combine(Path.GetDirectoryName(assembly.Location), Path.GetFileName(assembly.Location) + ".config");
      // A missing file returns null, which both Load methods treat as keeping the defaults.
      if (!File.Exists(path)) {
        return null;
      }
      var map = new ExeConfigurationFileMap() { ExeConfigFilename = path };
      // ConfigurationUserLevel.None opens only the mapped file, with no per-user configuration
      // merged in.
      var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
      return config.AppSettings.Settings;
    }
  }
}
