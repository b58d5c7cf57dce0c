// Stand-in for the tablet-accounting API of Evnevo.DSAM (TabKaiAccess): `TabKaiApi <data folder> [port]`
// serves http://127.0.0.1:<port>/api/ until Enter is pressed (or, with no console, until killed).
using System;
using System.Threading;

namespace TabKaiApi
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: TabKaiApi <data folder> [port]");
                return 1;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8036;
            using (var server = new TabKaiApiServer(port, args[0]))
            {
                server.Start();
                Console.WriteLine("TabKaiApi listening on " + server.BaseUrl);
                if (Console.IsInputRedirected) { Thread.Sleep(Timeout.Infinite); }
                Console.ReadLine();
            }
            return 0;
        }
    }
}
