/*
 * Holds the settings of the module: ModConf and InterConf from Evnevo.VCAM.dll.config next to the
 * assembly, and the proxy settings (OUIni) that the host hands to KCAccess.Init.
 */
namespace Evnevo.VCAM.Env {
  internal sealed class EnvFacade {
    private static readonly EnvFacade _inst = new EnvFacade();
    private static readonly object _lock = new object();

    private EnvFacade() {
      ModConf = new ModConf();
      InterConf = new InterConf();
      OUIni = new OnlineUpdateIni(false, false, string.Empty, 0, string.Empty, string.Empty);
    }

    public static EnvFacade Inst {
      get { return _inst; }
    }

    public string ProductSymbol { get; private set; }
    public ModConf ModConf { get; private set; }
    public InterConf InterConf { get; private set; }
    public OnlineUpdateIni OUIni { get; private set; }

    public void InitialLoad(
        string productSymbol,
        bool useProxy, bool useSystemProxy, string proxyHost, int proxyPort, string proxyUserId, string proxyPassword) {
      lock (_lock) {
        ProductSymbol = productSymbol;
        var modConf = new ModConf();
        modConf.Load();
        var interConf = new InterConf();
        interConf.Load();
        ModConf = modConf;
        InterConf = interConf;
        OUIni = new OnlineUpdateIni(useProxy, useSystemProxy, proxyHost, proxyPort, proxyUserId, proxyPassword);
      }
    }
  }
}
