using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using CsamsStub;
using Evnevo.CSAM;
using Xunit;

namespace Evnevo.Tests.CSAM
{
    // Starts the CSAMS stand-in on a free port and points Evnevo.CSAM.config (next to the DLL, where
    // ConfigHelper reads it) at it. The users: ab12cd34ef56 / pass1234 (paid, until 2099, 64 KB of
    // storage, three files), expired00001 / pass1234 (free term ended 2020-03-31), company 1 of the
    // first user with 350 time-clock records (shain 1..70, 5 days each).
    public sealed class CsamFixture : IDisposable
    {
        public const string Serial = "ab12cd34ef56";
        public const string Pass = "pass1234";
        public readonly CsamsServer Server;
        public readonly string LogFile = Path.GetTempFileName();
        readonly string _config, _data;

        public CsamFixture()
        {
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string enc = AESEncrypt.EncryptString(Pass, "AES_KEY_PLACEHOLDER");
            var sb = new StringBuilder();
            sb.Append($"user\t{Serial}\t{enc}\tSV{Serial}\t20991231\t1\t64\tサンプル商事\t山田　太郎\n");
            sb.Append($"user\texpired00001\t{enc}\tSVexpired00001\t20200331\t0\t64\t期限切れ商店\t佐藤　花子\n");
            sb.Append($"file\t{Serial}\tBKF\t1\tb_0401.cab\tA社\t20240401\t93000\t{new string('x', 1500)}\n");
            sb.Append($"file\t{Serial}\tBKF\t1\tb_0501.cab\tB社\t20240501\t181500\tsecond\n");
            sb.Append($"file\t{Serial}\tPSL\t2\tkyuyo.pdf\tA社\t20240425\t120000\tpayslips\n");
            sb.Append($"company\t{Serial}\t1\t本社\t202404\t月末締め\n");
            for (int shain = 1; shain <= 70; shain++)
                for (int day = 1; day <= 5; day++)
                    sb.Append($"dakoku\t{Serial}\t1\t{shain}\t2024040{day}\t{800 + shain}\t1200\t1300\t{1700 + day}\n");
            _data = Path.GetTempFileName();
            File.WriteAllText(_data, sb.ToString(), Encoding.UTF8);
            Server = new CsamsServer(port, _data);
            Server.Start();
            _config = Path.Combine(Path.GetDirectoryName(typeof(ClCSAccess).Assembly.Location), "Evnevo.CSAM.config");
            File.WriteAllText(_config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"SoapUrl\" value=\"{Server.Url}\" /><add key=\"Expect100Continue\" value=\"False\" /><add key=\"SplitSize\" value=\"-1\" />" +
                "</appSettings></configuration>");
            Environment.SetEnvironmentVariable("CLOUDLOG_FILE", LogFile);
        }

        /// <summary>A ClCSAccess logged in as the host does it (properties, then Authenticate).</summary>
        public ClCSAccess LoggedIn(string product = "BKF")
        {
            var cs = new ClCSAccess { SerialKey = Serial, Password = Pass, ProductInfo = product };
            Assert.Equal("001|正常終了", cs.Authenticate());
            return cs;
        }

        public void Dispose()
        {
            Server.Dispose();
            File.Delete(_config);
            File.Delete(_data);
            File.Delete(LogFile);
        }
    }

    // Alone, after the parallel tests: the jobs change process-wide state (the default web proxy,
    // Expect100Continue, the settings URL) and open dialogs.
    [CollectionDefinition("CSAM", DisableParallelization = true)]
    public class CsamCollection : ICollectionFixture<CsamFixture>
    {
    }

    // Runs a job on this thread while a WinForms timer hands each dialog it opens (modal: the timer
    // ticks in the dialog's loop) to handle, which closes it. Returns what was shown, "Type:Title".
    static class Dialogs
    {
        public static List<string> Drive(Action job, Action<Form> handle)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            using (var timer = new Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        if (handled.Add(f))
                        {
                            seen.Add(f.GetType().Name + ":" + f.Text);
                            handle(f);
                        }
                    }
                };
                timer.Start();
                job();
            }
            return seen;
        }

        public static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();
    }
}
