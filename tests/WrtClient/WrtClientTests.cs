using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Evnevo.Wrt.Client;
using Evnevo.Wrt.Client.Forms;
using SCloudSStub;
using Xunit;

namespace Evnevo.Tests.WrtClient
{
    // Starts the SCloudS stand-in on a free port with a few customers and points
    // Evnevo.Wrt.Client.dll.config (read beside the assembly) at it.
    public sealed class WrtFixture : IDisposable
    {
        public const string Known = "2100123456789012";     // paid term running
        public const string FreeOver = "2100123456789013";  // free term ended yesterday
        public const string NoCloud = "2100123456789014";   // customer without a cloud user
        public const string Stopped = "2100123456789015";   // Tori_KB 1
        public const string Pass = "Pass1234!";
        readonly SCloudSServer _server;
        readonly string _config, _configBefore;

        public WrtFixture()
        {
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // The stand-in keeps the password as the client sends it.
            string enc = new ClWrtCSAccess { Password = Pass }.EncryptedPass;
            string data = Path.GetTempFileName();
            File.WriteAllText(data,
                $"customer\t{Known}\tC1\tCo1\t山田太郎\t03-1\tt@mail.example\t東京都\n" +
                $"cloud\t{Known}\tSC1\t{enc}\t14\tpaid\t{DateTime.Today.AddDays(365):yyyyMMdd}\n" +
                $"customer\t{FreeOver}\tC2\tCo2\t佐藤花子\t06-1\th@mail.example\t大阪府\n" +
                $"cloud\t{FreeOver}\tSC2\t{enc}\t14\tfree\t{DateTime.Today.AddDays(-1):yyyyMMdd}\n" +
                $"customer\t{NoCloud}\tC3\tCo3\t鈴木一郎\t052-1\ti@mail.example\t愛知県\n" +
                $"customer\t{Stopped}\tC4\tCo4\t高橋\t011-1\tk@mail.example\t北海道\t1\t0\n" +
                $"cloud\t{Stopped}\tSC4\t{enc}\t14\tpaid\t{DateTime.Today.AddDays(365):yyyyMMdd}\n", Encoding.UTF8);
            _server = new SCloudSServer(port, data);
            _server.Start();
            _config = Path.Combine(Path.GetDirectoryName(typeof(ClWrtCSAccess).Assembly.Location), "Evnevo.Wrt.Client.dll.config");
            _configBefore = File.Exists(_config) ? File.ReadAllText(_config) : null;
            File.WriteAllText(_config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"MinkakuSCloudUrl\" value=\"http://127.0.0.1:{port}/SCloudSRole/SCloudS.svc\" />" +
                "</appSettings></configuration>");
            Environment.SetEnvironmentVariable("CLOUDLOG_FILE", Path.GetTempFileName());
        }

        public void Dispose()
        {
            _server.Dispose();
            if (_configBefore != null)
            {
                File.WriteAllText(_config, _configBefore);
            }
        }
    }

    public class WrtClientTests : IClassFixture<WrtFixture>
    {
        public WrtClientTests(WrtFixture fixture)
        {
        }

        static ClWrtCSAccess Access(string serial, string password)
        {
            return new ClWrtCSAccess { SerialKey = serial, Password = password, CurrVersion = "1.0" };
        }

        // Runs the host's call on a UI thread, with a window of the host as ParentWnd (the dialogs and
        // message boxes are owned by it); each handler gets the next dialog that opens (a form of ours
        // or a message box) and deals with it on the UI thread.
        static string WithDialogs(ClWrtCSAccess access, Func<ClWrtCSAccess, string> call, params Action<Form>[] handlers)
        {
            string ret = null;
            Exception error = null;
            // Dialogs of earlier calls stay in OpenForms (the code does not dispose them); other tests'
            // message boxes have other captions.
            var seen = new HashSet<Form>(OpenForms());
            var thread = new Thread(() =>
            {
                try
                {
                    // Under Mono a WinForms synchronization context on this thread lets the WCF
                    // client's request wait for itself (the host on Windows has no such trouble).
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    using (var host = new Form())
                    {
                        access.ParentWnd = host.Handle.ToInt64();
                        ret = call(access);
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            foreach (var handler in handlers)
            {
                Form form = null;
                for (int i = 0; i < 400 && form == null && thread.IsAlive; i++)
                {
                    Thread.Sleep(50);
                    form = OpenForms().FirstOrDefault(f => !seen.Contains(f) && f.Visible && f.IsHandleCreated
                        && (f.GetType().Namespace == "Evnevo.Wrt.Client.Forms" || f.GetType().Name == "MessageBoxForm" && f.Text == "みんなの確定申告クラウド"));
                }
                if (form == null && error != null)
                {
                    throw new InvalidOperationException("the call failed", error);
                }
                Assert.True(form != null, "the dialog did not open: " + ret);
                seen.Add(form);
                // Acts once the UI thread is idle, after the dialog's Load has run.
                Exception failure = null;
                var done = new ManualResetEvent(false);
                form.BeginInvoke(new Action(() =>
                {
                    EventHandler idle = null;
                    idle = (s, e) =>
                    {
                        Application.Idle -= idle;
                        try { handler(form); } catch (Exception ex) { failure = ex; }
                        done.Set();
                    };
                    Application.Idle += idle;
                }));
                Assert.True(done.WaitOne(20000), "the dialog was not handled");
                if (failure != null)
                {
                    throw new InvalidOperationException("handling the dialog failed", failure);
                }
            }
            Assert.True(thread.Join(30000), "the call did not end");
            if (error != null)
            {
                throw new InvalidOperationException("the call failed", error);
            }
            return ret;
        }

        static Form[] OpenForms()
        {
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    // a form opened or closed meanwhile
                }
            }
        }

        static void Cancel(Form form)
        {
            form.DialogResult = DialogResult.Cancel;
        }

        [Fact]
        public void KnownUserAuthenticates()
        {
            // OK|認証|S000 from the service, credentials unchanged → 001.
            Assert.Equal("001|正常終了", Access("2100-1234-5678-9012", WrtFixture.Pass).Authenticate());
        }

        [Fact]
        public void WrongPasswordOpensTheLoginDialog()
        {
            // S002 → login dialog; cancelling it ends with 002.
            Assert.Equal("002|処理中断", WithDialogs(Access(WrtFixture.Known, "wrong"), a => a.Authenticate(),
                form => { Assert.IsType<ClLoginForm>(form); Cancel(form); }));

            // Entering the right password there: the next try succeeds. The change is judged within one
            // try (before the dialog), so the retry reports 001 with the new password kept.
            var access = Access(WrtFixture.Known, "wrong");
            Assert.Equal("001|正常終了", WithDialogs(access, a => a.Authenticate(),
                form =>
                {
                    form.Controls["txtPassword"].Text = WrtFixture.Pass;
                    ((Button)form.Controls["btnOK"]).PerformClick();
                }));
            Assert.Equal(WrtFixture.Pass, access.Password);
        }

        [Fact]
        public void TermOverShowsTheTimeLimitDialogThenStops()
        {
            // S005 (free term ended) → S005SC: the time-limit dialog with the offer, a retry, and on the
            // second S005SC only a message box; the call is aborted with 002.
            Assert.Equal("002|処理中断", WithDialogs(Access(WrtFixture.FreeOver, WrtFixture.Pass), a => a.Authenticate(),
                form =>
                {
                    Assert.IsType<ClTimeLimitForm>(form);
                    Assert.True(form.Controls["btnOffer"].Visible);
                    Cancel(form);
                },
                form => { Assert.Equal("みんなの確定申告クラウド", form.Text); form.Close(); }));
        }

        [Fact]
        public void NewUserOpensTheAddUserDialog()
        {
            // No cloud user: S001 → S001SC → the add-user dialog, filled with the customer's data from
            // the service; cancelling it ends with 002.
            string name = null;
            Assert.Equal("002|処理中断", WithDialogs(Access(WrtFixture.NoCloud, WrtFixture.Pass), a => a.Authenticate(),
                form =>
                {
                    Assert.IsType<AddUserForm>(form);
                    name = form.Controls.Find("txtName", true).Single().Text;
                    Cancel(form);
                }));
            Assert.Equal("鈴木一郎", name);
        }

        [Fact]
        public void RefusedAuthenticationKeepsTheAddUserDialogsOpen()
        {
            // CheckError_Authentication of both sign-up dialogs: true lets OnOKBtn go on to the
            // "registered" message and DialogResult OK, false shows the reply's message and stops.
            foreach (var type in new[] { typeof(AddUserForm), typeof(ClAddUserPwForm) })
            {
                var check = type.GetMethod("CheckError_Authentication", BindingFlags.NonPublic | BindingFlags.Instance);
                using (var form = (Form)Activator.CreateInstance(type))
                {
                    // Login refused, an OK with another code, unlisted codes with and without ":detail".
                    foreach (var reply in new[] { "NG|認証|S009SC", "OK|認証|S100", "NG|認証|S003", "NG|認証|S900SC:busy" })
                    {
                        Assert.False((bool)check.Invoke(form, new object[] { reply, null, null, null }), type.Name + " " + reply);
                    }
                }
            }
        }

        [Fact]
        public void IsExistUserAnswersFromCustomerAndCloudData()
        {
            Assert.Equal("OK|存在|S000", Access(WrtFixture.Known, "").IsExistUser());
            // A customer without a cloud user of the service.
            Assert.Equal("NG|存在|S001SC", Access(WrtFixture.NoCloud, "").IsExistUser());
            // A stopped customer (Tori_KB not 0).
            Assert.Equal("NG|認証|S009SC", Access(WrtFixture.Stopped, "").IsExistUser());
            // No customer data: the service answers false with no text → S010SC.
            Assert.Equal("NG|認証|S010SC", Access("2100999999999999", "").IsExistUser());
            // Not a serial of these products: nothing is asked.
            Assert.Equal(string.Empty, Access("abc", "").IsExistUser());
        }

        [Fact]
        public void SettingsAreSavedLoadedAndReset()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
            var access = Access("2100-1234-5678-9012", WrtFixture.Pass);
            access.IsUserLoggedIn = true;
            access.SaveToSadb = true;
            Assert.Equal("001|正常終了", access.SaveSettings(path));

            var loaded = new ClWrtCSAccess();
            Assert.Equal("001|正常終了", loaded.LoadSettings(path));
            Assert.Equal(WrtFixture.Known, loaded.SerialKey);
            Assert.Equal(WrtFixture.Pass, loaded.Password);
            Assert.True(loaded.IsUserLoggedIn);
            Assert.True(loaded.SaveToSadb);
            Assert.Empty(loaded.FunctionInfoList);

            // The flag set → cleared and the file written again; read back false.
            Assert.Equal("001|正常終了", loaded.ResetUserLoggedIn(path));
            var reread = new ClWrtCSAccess();
            reread.LoadSettings(path);
            Assert.False(reread.IsUserLoggedIn);
            Assert.Equal(WrtFixture.Known, reread.SerialKey);

            // No path → 999; a missing file is created with empty settings.
            Assert.Equal("999|異常終了", access.SaveSettings(""));
            Assert.Equal("999|異常終了", access.LoadSettings(""));
            string missing = path + ".new";
            var fresh = new ClWrtCSAccess();
            Assert.Equal("001|正常終了", fresh.LoadSettings(missing));
            Assert.True(File.Exists(missing));
            Assert.Equal(string.Empty, fresh.SerialKey);

            // A file holding another type is refused by the binder.
            using (var fs = File.Create(path))
            {
                new BinaryFormatter().Serialize(fs, new List<string> { "x" });
            }
            Assert.Throws<SerializationException>(() => new ClWrtCSAccess().LoadSettings(path));

            // PSL products read serial and password from the host's file after its marker.
            File.WriteAllText(path, "headPDX00070123456\0\0abc\0xyz\0", Encoding.UTF8);
            var psl = new ClWrtCSAccess { ProductInfo = "psl01" };
            Assert.Equal("001|正常終了", psl.LoadSettings(path));
            Assert.Equal("abc", psl.SerialKey);
            Assert.Equal("xyz", psl.Password);
            File.Delete(path);
            File.Delete(missing);
        }

        [Fact]
        public void SetProxyInfoReadsTheProxyFile()
        {
            var before = WebRequest.DefaultWebProxy;
            string ini = Path.GetTempFileName();
            try
            {
                // ProxyPassword is stored shifted: '!' (33) and '#' (35) gain 16 → "13".
                File.WriteAllText(ini, "[NetConn]\r\nProxyUsed=1\r\nProxyBrowserUsed=0\r\nProxyAddress=http://proxy.example\r\n" +
                    "ProxyPort=8080\r\nProxyUserID=user1\r\nProxyPassword=!#\r\n", Encoding.ASCII);
                new ClWrtCSAccess().SetProxyInfo(ini);
                var proxy = Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy);
                Assert.Equal(new Uri("http://proxy.example:8080/"), proxy.Address);
                var credentials = (NetworkCredential)proxy.Credentials;
                Assert.Equal("user1", credentials.UserName);
                Assert.Equal("13", credentials.Password);

                // Without a user ID the proxy is off: a direct connection.
                File.WriteAllText(ini, "[NetConn]\r\nProxyUsed=1\r\nProxyBrowserUsed=0\r\nProxyAddress=http://proxy.example\r\n", Encoding.ASCII);
                new ClWrtCSAccess().SetProxyInfo(ini);
                Assert.Null(WebRequest.DefaultWebProxy);
            }
            finally
            {
                WebRequest.DefaultWebProxy = before;
                File.Delete(ini);
            }
        }
    }
}
