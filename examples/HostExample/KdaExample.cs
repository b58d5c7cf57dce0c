// The host program's part for Evnevo.Kda.Api.Client.KdaClient: writes the server and proxy INI files
// (no proxy), Initialize, Authenticate, then GetKijun, GetKeisan and GetGenka for one JA code,
// application number and year, printing what came back. Errors go to HostExample.log (log4net,
// configured in this program's .exe.config).
using System;
using System.IO;
using System.Text;
using Evnevo.Kda.Api.Client;

namespace HostExample
{
    static class KdaExample
    {
        public static int Run(string[] args)
        {
            // Exactly six arguments are needed: the server URL, user, password, JA code, code and
            // year.
            if (args.Length != 6)
            {
                Console.Error.WriteLine("usage: HostExample kda <server url> <user> <password> <jacode> <kcode> <year>");
                return 2;
            }

            // All files go in a fixed folder under the temp path. CreateDirectory also succeeds
            // when the folder already exists, so repeated runs overwrite the same two INI files.
            var dir = Path.Combine(Path.GetTempPath(), "kda-example");
            Directory.CreateDirectory(dir);
            var sjis = Encoding.GetEncoding("shift_jis");
            var serverIni = Path.Combine(dir, "KdaServer.ini");
            var proxyIni = Path.Combine(dir, "OnlineUpdate.ini");
            // Both INI files are written in Shift_JIS with CRLF line ends; the server file holds
            // only the URL given on the command line, under [KatikuInfo].
            File.WriteAllText(serverIni, "[KatikuInfo]\r\nServerUrl=" + args[0] + "\r\n", sjis);
            File.WriteAllText(proxyIni, "[NetConn]\r\nProxyUsed=0\r\nProxyBrowserUsed=0\r\n", sjis);

            IKdaClient client = new KdaClient();
            // Initialize receives the two paths just written. Any result other than Success ends
            // the run with 1 before the credentials are set.
            var result = client.Initialize(serverIni, proxyIni);
            Console.WriteLine("Initialize: " + result);
            if (result != ResultValue.Success)
            {
                return 1;
            }

            // The credentials and the JA code, code and year are set after a successful Initialize
            // and before Authenticate. int.Parse throws on a non-numeric JA code or year.
            client.UserId = args[1];
            client.Password = args[2];
            client.JaCode = int.Parse(args[3]);
            client.KCode = args[4];
            client.Year = int.Parse(args[5]);

            result = client.Authenticate();
            Console.WriteLine("Authenticate: " + result + Detail(client));
            if (result != ResultValue.Success)
            {
                return 1;
            }

            // The out array may come back null. ?. with ?? 0 then prints a count of 0, and the ??
            // empty array makes the loop run no times; the two calls below use the same pattern.
            result = client.GetKijun(out var kijuns);
            Console.WriteLine("GetKijun: " + result + Detail(client) + ", " + (kijuns?.Length ?? 0) + " record(s)");
            foreach (var k in kijuns ?? new StDaIkuseiKijun[0])
            {
                Console.WriteLine($"  target {k.Target} ja {k.JaCode} year {k.Year} geturei {k.Seichiku_geturei} kessan {k.Kessan_Day}"
                    + $" nen0 {k.Nen0_Syutoku}/{k.Nen0_Ikusei}/{k.Nen0_Kijun} nen1 {k.Nen1_Syutoku}/{k.Nen1_Ikusei}/{k.Nen1_Kijun}"
                    + $" nen2 {k.Nen2_Syutoku}/{k.Nen2_Ikusei}/{k.Nen2_Kijun}");
            }

            result = client.GetKeisan(out var keisans);
            Console.WriteLine("GetKeisan: " + result + Detail(client) + ", " + (keisans?.Length ?? 0) + " record(s)");
            foreach (var k in keisans ?? new StDaIkuKeiHyou[0])
            {
                Console.WriteLine($"  {k.Sikibetu_No} {k.Name} toroku {k.Toroku_Kbn} kisyu {k.Kisyu_Kin} ikusei {k.Ikusei_Kin}"
                    + $" birth {k.Birth_Day} syutok {k.Syutok_Day} {k.Syutok_Kin} tensyu {k.Tensyu_Day} {k.Tensyu_Kin}");
            }

            result = client.GetGenka(out var genkas);
            Console.WriteLine("GetGenka: " + result + Detail(client) + ", " + (genkas?.Length ?? 0) + " record(s)");
            foreach (var g in genkas ?? new StDaGenkaKeiHyou[0])
            {
                Console.WriteLine($"  {g.Sikibetu_No} {g.Name} syutok {g.Syutok_Day} {g.Syutok_Kin} syoukyaku {g.Syoukyaku_Kin}"
                    + $" zandaka {g.Syoukyaku_Zandaka} taiyo {g.Taiyo_Nen} kikan {g.Syokyaku_Kikan}");
            }

            // The exit code depends only on GetGenka. Failures of GetKijun or GetKeisan are
            // printed but do not stop the run or change its result.
            return result == ResultValue.Success ? 0 : 1;
        }

        /// <summary>
        /// Returns an empty string when ErrorCode is 0; otherwise, for example, code 5 with message
        /// "x" yields " (code 5: x)".
        /// </summary>
        static string Detail(IKdaClient client)
        {
            return client.ErrorCode != 0 ? " (code " + client.ErrorCode + ": " + client.ErrorMessage + ")" : "";
        }
    }
}
