// Stand-in for the file-exchange API of Evnevo.DSAM: `FssApi <folder> [port]` serves
// http://127.0.0.1:<port>/api/ until Enter is pressed (or, with no console, until killed).
using System;
using System.Threading;

namespace FssApi
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: FssApi <folder> [port]");
                return 1;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8037;
            using (var server = new FssApiServer(port, args[0]))
            {
                server.Start();
                Console.WriteLine("FssApi listening on " + server.BaseUrl);
                if (Console.IsInputRedirected) { Thread.Sleep(Timeout.Infinite); }
                Console.ReadLine();
            }
            return 0;
        }
    }
}
