// QPAAM as the host program joins it:
//   HostExample qpaam <userId> <password> <from yyyymmdd> <to yyyymmdd> [tempoId]
// Initialize (reads Evnevo.QPAAM.config next to the DLL and the OnlineUpdate INI), takes IQOOpaModel,
// runs GetUriageNippoAsync, waits for GetUriageNippoCompleted and prints the imported sales.
using System;
using System.Threading;
using Evnevo.QPAAM;
using Evnevo.QPAAM.Models.QOOpa;

namespace HostExample
{
    static class QpaamExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: HostExample qpaam <userId> <password> <from yyyymmdd> <to yyyymmdd> [tempoId]");
                return 2;
            }
            ServiceLocator.Instance.Initialize("EXAMPLE");
            var model = ServiceLocator.Instance.GetInstance<IQOOpaModel>();
            var done = new ManualResetEvent(false);
            GetUriageNippoCompletedEventArgs result = null;
            model.ProgressChanged += (s, e) => Console.WriteLine($"progress {e.ProgressPercentage}%");
            model.GetUriageNippoCompleted += (s, e) => { result = e; done.Set(); };
            bool tempo = args.Length > 4;
            model.GetUriageNippoAsync(args[0], args[1], tempo, tempo ? int.Parse(args[4]) : 0, int.Parse(args[2]), int.Parse(args[3]));
            done.WaitOne();
            if (result.Error != null)
            {
                var ge = result.Error as GetUriageNippoException;
                Console.WriteLine("error: " + (ge != null ? ge.ErrorCode.ToString() : result.Error.Message));
                return 1;
            }
            foreach (var nippo in result.QOOpaToAcc.UriageNippoList)
            {
                foreach (var s in nippo.UriageNippoShosaiList)
                {
                    Console.WriteLine($"{nippo.TorihikiHiduke} {s.TempoId} {s.TempoMeisho} {s.TorihikiMeisho} kingaku={s.Kingaku} zei={s.ShohiZeigaku} ({s.ShohizeiRitsu}%)");
                }
            }
            ServiceLocator.Instance.Dispose();
            return 0;
        }
    }
}
