/*
 * Starts the Anshin DB API stand-in: AnshinDbStub.exe <port> [data file]. It serves until stdin closes or
 * Enter is pressed (or the process is stopped).
 */
using System;
using System.Threading;

namespace AnshinDbStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: AnshinDbStub.exe <port> [data file]");
                return 1;
            }
            using (var server = new AnshinDbServer(port, args.Length > 1 ? args[1] : null))
            {
                server.Start();
                Console.WriteLine("Anshin DB API stand-in at " + server.Url);
                if (Console.In.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }
    }
}
