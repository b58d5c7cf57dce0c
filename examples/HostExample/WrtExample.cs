// The host's part for Evnevo.Wrt.Client: creates ClWrtCSAccess, sets the user's serial and password, and
// calls SetProxyInfo → Authenticate → IsExistUser → SaveSettings, printing each result; then reads the
// settings file back with a new instance. The service URL comes from Evnevo.Wrt.Client.dll.config.
// Like the host it hands its window (here a hidden one) as ParentWnd, the owner of the dialogs.
using System;
using System.Windows.Forms;
using Evnevo.Wrt.Client;

namespace HostExample
{
    static class WrtExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: HostExample wrt <serial> <password> <settings file> [proxy ini]");
                return 2;
            }
            // Under Mono a WinForms synchronization context on this thread lets the WCF client's
            // request wait for itself; the calls run without one, as on a plain host thread.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var host = new Form();
            var access = new ClWrtCSAccess { SerialKey = args[0], Password = args[1], CurrVersion = "1.0", ParentWnd = host.Handle.ToInt64() };
            access.SetProxyInfo(args.Length > 3 ? args[3] : string.Empty);
            Console.WriteLine("SetProxyInfo: proxy {0}", System.Net.WebRequest.DefaultWebProxy == null ? "none" : "set");
            Console.WriteLine("Authenticate: {0}", access.Authenticate());
            Console.WriteLine("IsExistUser:  {0}", access.IsExistUser());
            access.IsUserLoggedIn = true;
            Console.WriteLine("SaveSettings: {0}", access.SaveSettings(args[2]));

            var reread = new ClWrtCSAccess();
            Console.WriteLine("LoadSettings: {0} (serial {1}, logged in {2})", reread.LoadSettings(args[2]), reread.SerialKey, reread.IsUserLoggedIn);
            return 0;
        }
    }
}
