// Stand-in for the main Web API of Evnevo.DSAM: `DsamWebApi <data folder> [port]` serves
// http://127.0.0.1:<port>/api/ until Enter is pressed (or, with no console, until killed).
using System;
using System.Threading;

namespace DsamWebApi
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DsamWebApi <data folder> [port]");
                return 1;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8030;
            using (var server = new DsamWebApiServer(port, args[0]))
            {
                server.Start();
                Console.WriteLine("DsamWebApi listening on " + server.BaseUrl);
                if (Console.IsInputRedirected) { Thread.Sleep(Timeout.Infinite); }
                Console.ReadLine();
            }
            return 0;
        }
    }
}
