// Starts the evidence web API stand-in (EvidenceServer.cs): VcamServer <data folder> [port]
using System;
using System.Threading;

namespace VcamServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: VcamServer <data folder> [port]");
                return 2;
            }
            var port = args.Length > 1 ? int.Parse(args[1]) : 8085;
            using (var server = new EvidenceServer(args[0], port) { Log = s => Console.WriteLine(s) })
            {
                server.Start();
                Console.WriteLine("VcamServer listening on http://127.0.0.1:" + port + "/ (api/, sdu/)");
                new ManualResetEvent(false).WaitOne();
            }
            return 0;
        }
    }
}
