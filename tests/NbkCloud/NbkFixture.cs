using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using AnshinDbStub;
using Evnevo.Nbk.Cloud;
using Xunit;

namespace Evnevo.Tests.NbkCloud
{
    // Starts the Anshin DB API stand-in on a free port and points URL_AnshinDpApi in
    // Evnevo.Nbk.Cloud.dll.config (next to the DLL, where AnshinDbApi reads it) at it; the file's
    // other entries stay and the original comes back at the end. Users: 10112345678 / pass1234
    // (registered, two files of product BK11), 10100000001 (known to the registry, not registered),
    // 10100000002 (not registered, with the cloud account of another service, password farm!pass1).
    public sealed class NbkFixture : IDisposable
    {
        public const string Serial = "10112345678";
        public const string Pass = "pass1234";
        public readonly AnshinDbServer Server;
        readonly string _config, _original, _data;

        public NbkFixture()
        {
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            _data = Path.GetTempFileName();
            File.WriteAllText(_data,
                $"user\t{Serial}\t{Pass}\tSC000100\tサンプル農園\t山田　太郎\t03-1234-5678\ttaro@example.jp\t1\n" +
                "user\t10100000001\t\t\t新規農園\t鈴木　花子\t011-222-3333\thanako@example.jp\t0\n" +
                "user\t10100000002\tfarm!pass1\tSC000200\t生産農園\t佐藤　一郎\t022-333-4444\tichiro@example.jp\t0\n" +
                $"file\t{Serial}\tBK11\told.11nbk\t20240331120000\told data\n" +
                $"file\t{Serial}\tBK11\tnew.11nbk\t20240401093000\tnew data\n", Encoding.UTF8);
            Server = new AnshinDbServer(port, _data);
            Server.Start();
            _config = Path.Combine(Path.GetDirectoryName(typeof(CloudAccess).Assembly.Location), "Evnevo.Nbk.Cloud.dll.config");
            _original = File.ReadAllText(_config);
            var doc = XDocument.Parse(_original);
            doc.Root.Element("appSettings").Elements("add").Single(e => (string)e.Attribute("key") == "URL_AnshinDpApi").SetAttributeValue("value", Server.Url);
            doc.Save(_config);
        }

        public CloudAccess Access(bool showProgress = false)
            => new CloudAccess { SerialKey = Serial, Password = Pass, ProductInfo = "BK11", ShowProgress = showProgress };

        public void Dispose()
        {
            Server.Dispose();
            File.WriteAllText(_config, _original);
            File.Delete(_data);
        }
    }

    [CollectionDefinition("NbkCloud", DisableParallelization = true)]
    public class NbkCollection : ICollectionFixture<NbkFixture>
    {
    }

    // Runs a job on this thread while a WinForms timer hands each dialog it opens (modal: the timer
    // ticks in the dialog's loop) to handle. The wait window closes by itself and is only recorded.
    static class Dialogs
    {
        public static System.Collections.Generic.List<string> Drive(Action job, Action<Form> handle)
        {
            var seen = new System.Collections.Generic.List<string>();
            var handled = new System.Collections.Generic.HashSet<Form>();
            EventHandler scan = (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (handled.Add(f))
                    {
                        seen.Add(f.GetType().Name + ":" + f.Text);
                        if (f.GetType().Name != "WaitingForm")
                        {
                            // Posted, so that the scan returns and dialogs the handler opens in
                            // turn are seen by the next scans.
                            var form = f;
                            form.BeginInvoke((Action)(() => handle(form)));
                        }
                    }
                }
            };
            // The wait window may be up for a few milliseconds only: the loop's idle moments are
            // scanned too.
            Application.Idle += scan;
            // The host's UI thread runs with the WinForms context (xunit puts its own on the test
            // thread): background work of the dialogs reports back to this thread, as in the host.
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (var timer = new Timer { Interval = 150 })
                {
                    timer.Tick += scan;
                    timer.Start();
                    job();
                }
            }
            finally
            {
                Application.Idle -= scan;
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
            return seen;
        }

        public static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

        /// <summary>Answers a message box with the button of the given result.</summary>
        public static void Answer(Form box, DialogResult result)
        {
            var button = box.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == result);
            if (button != null)
            {
                button.PerformClick();
            }
            else
            {
                box.DialogResult = result;
            }
        }
    }
}
