// DSAccess (Evnevo.DSAM) as the host program calls it:
//   HostExample dsam <kikCd> <userId> <password>
// SetKikCd/SetUserId/SetPassword, SetProxyInfo (loads Evnevo.DSAM.config next to the program: the main Web API
// stand-in stubs/DsamWebApi on port 8033), Authenticate, DownloadMasterData, then GetKanyosakiInfoList.
// Each of these jobs runs inside DSAM's progress dialog, which hosts a WPF progress bar: Mono cannot load
// that dialog, so there the first such call ends in the runtime's type-load error, which is printed.
using System;
using Evnevo.DSAM;
using Evnevo.DSAM.Constants;

namespace HostExample
{
    static class DsamExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: HostExample dsam <kikCd> <userId> <password>");
                return 2;
            }
            var ds = new DSAccess();
            ds.SetKikCd(int.Parse(args[0]));
            ds.SetUserId(args[1]);
            ds.SetPassword(args[2]);
            ds.SetAccSerialNumber("EXAMPLE");
            ds.SetProductCd("MA1");
            var proxy = new ProxyInfo { UseProxy = false };
            string err;
            Console.WriteLine("SetProxyInfo: " + ds.SetProxyInfo(ref proxy, out err) + " " + err);
            try
            {
                int rc = ds.Authenticate(out err);
                Console.WriteLine("Authenticate: " + rc + " " + err);
                if (rc != 0) { return 1; }
                rc = ds.DownloadMasterData(out err);
                Console.WriteLine("DownloadMasterData: " + rc + " " + err);
                if (rc != 0) { return 1; }
                var find = new FindInfo
                {
                    Tantougai = true, Hojin = true, Kojin = true, Npo = true, Kaigo = true,
                    Jan = true, Feb = true, Mar = true, Apr = true, May = true, Jun = true,
                    Jul = true, Aug = true, Sep = true, Oct = true, Nov = true, Dec = true,
                    Order = (int)DispOrder.KnyCd,
                };
                KanyosakiInfo[] clients;
                rc = ds.GetKanyosakiInfoList(ref find, out clients, out err);
                Console.WriteLine("GetKanyosakiInfoList: " + rc + " " + err);
                foreach (var c in clients ?? new KanyosakiInfo[0])
                {
                    Console.WriteLine($"{c.UniKCd} {c.KnyCd} {c.KnyName} {c.KshCode} kimatsu={c.KimatsuDate} state={c.State}");
                }
                return rc == 0 ? 0 : 1;
            }
            catch (TypeLoadException ex)
            {
                Console.WriteLine("the progress dialog cannot load here: " + ex.Message);
                return 1;
            }
        }
    }
}
