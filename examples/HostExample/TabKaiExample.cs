// TabKaiAccess (Evnevo.DSAM, the tablet-accounting link) as the host program calls it:
//   HostExample tabkai <kikCd> <userId> <password> <uniKCd>
// Init (loads Evnevo.DSAM.config next to the program: the stand-in stubs/TabKaiApi on port 8036),
// BeginGetKamokuList, then EndGetKamokuList until the call has finished, pumping the thread's
// messages in between as the host's window loop does (the completion is posted to this thread's
// WinForms synchronisation context: run it under xvfb-run), then prints the accounts and Term.
using System;
using System.Threading;
using System.Windows.Forms;
using Evnevo.DSAM.ComDef.TabletKaikei;
using Evnevo.DSAM.Constants;

namespace HostExample
{
    static class TabKaiExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: HostExample tabkai <kikCd> <userId> <password> <uniKCd>");
                return 2;
            }
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var tab = new TabKaiAccess();
            tab.Init("19");
            int rc = tab.BeginGetKamokuList(int.Parse(args[0]), args[1], args[2], 1, int.Parse(args[3]));
            Console.WriteLine("BeginGetKamokuList: " + rc);
            TabKaiKamokuInfo[] kamoku = null;
            string err = null;
            var until = DateTime.Now.AddSeconds(60);
            if (rc == 0)
            {
                while ((rc = tab.EndGetKamokuList(out kamoku, out err)) == (int)DsamResultCode.ParameterError && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            Console.WriteLine("EndGetKamokuList: " + rc + " " + err);
            foreach (var k in kamoku ?? new TabKaiKamokuInfo[0])
            {
                Console.WriteLine($"  {k.KmkCode,5} {k.Name} ({k.ShortName}) tablet id {k.TabkaiKmkId}, order {k.Order}, status {k.KmkUpdateStatus}, updated {k.TabKaiUpdateDate}");
            }
            tab.Term();
            return rc;
        }
    }
}
