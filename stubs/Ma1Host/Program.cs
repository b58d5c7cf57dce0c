// Starts the MA1 host stand-in (HostForm.cs):
//   Ma1Host --ev1 <EV1.exe> --user <id> --password <pw> --company <UniCCd> --nendo <year guid>
//           [--keys <linked evidence uuid,...>] [--apv 1.0] [--ifv 1] [--mode /REFER|/DFILE|/SSTORE|/SGET]
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ma1Host
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            var opt = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i].TrimStart('-')] = args[i + 1];
            if (!opt.ContainsKey("ev1"))
            {
                Console.Error.WriteLine("usage: Ma1Host --ev1 <EV1.exe> --user <id> --password <pw> --company <n> --nendo <guid> [--keys a,b] [--mode /REFER]");
                return 2;
            }
            var form = new HostForm(opt);
            form.Shown += (s, e) => form.StartViewer(opt.TryGetValue("mode", out var mode) ? mode : "");
            Application.Run(form);
            return 0;
        }
    }
}
