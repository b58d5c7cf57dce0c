// Starts the OCR server stand-in (OcrStubServer.cs): OcrServer <fixture folder> <data folder> [port]
using System;
using System.Threading;

namespace OcrServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: OcrServer <fixture folder> <data folder> [port]");
                return 2;
            }
            var port = args.Length > 2 ? int.Parse(args[2]) : 8090;
            using (var server = new OcrStubServer(args[0], args[1], port) { Log = s => Console.WriteLine(s) })
            {
                server.Start();
                Console.WriteLine("OcrServer listening on http://127.0.0.1:" + port + "/ (ocr, requests/)");
                new ManualResetEvent(false).WaitOne();
            }
            return 0;
        }
    }
}
