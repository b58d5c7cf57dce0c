using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Evnevo.CSAM;
using Xunit;

namespace Evnevo.Tests.CSAM
{
    [Collection("CSAM")]
    public class DialogTests
    {
        readonly CsamFixture _fx;

        public DialogTests(CsamFixture fx)
        {
            _fx = fx;
        }

        [Fact]
        public void AddUserDialogShowsTheProfileAndWaitsForConsent()
        {
            _fx.LoggedIn();
            // ClAddUserForm is the dialog ClCSAccess opens as AddUserForm.
            var frm = new ClAddUserForm { SerialKey = CsamFixture.Serial, MainSymbol = "BKF" };
            bool disabledBefore = false, enabledAfter = false;
            string company = null;
            var seen = Dialogs.Drive(() => frm.ShowDialog(), f =>
            {
                var ok = Dialogs.Find<Button>(f, "btnOK");
                disabledBefore = !ok.Enabled;
                company = Dialogs.Find<TextBox>(f, "txtCmpny").Text;
                Dialogs.Find<CheckBox>(f, "chkOK").Checked = true;
                enabledAfter = ok.Enabled;
                f.Close();
            });
            Assert.Single(seen);
            // No consent recorded (HKLM SOFTWARE\Evnevo CSAMLisence): OK only after the box is ticked.
            Assert.True(disabledBefore);
            Assert.True(enabledAfter);
            // The contact boxes come from the service's GetUserInfo.
            Assert.Equal("サンプル商事", company);
            Assert.Equal(Def.TERMSTATUS.AVAILABLE, frm.TimeLimitFlg);
        }

        [Fact]
        public void SetProxyInfoReadsTheProxyIni()
        {
            var ini = Path.GetTempFileName();
            var before = WebRequest.DefaultWebProxy;
            try
            {
                File.WriteAllText(ini, "[NetConn]\r\nProxyUsed=1\r\nProxyBrowserUsed=0\r\nProxyAddress=http://10.1.2.3\r\nProxyPort=8080\r\nProxyUserID=puser\r\nProxyPassword=ﾐﾐﾁﾓﾓ\r\n", Encoding.GetEncoding(932));
                // An ANSI (Shift_JIS) INI as on Windows; the password is stored shifted (ProxyHelper.Decode):
                // ﾐ ﾁ ﾓ (0xD0, 0xC1, 0xD3) are p, a, s.
                new ClCSAccess().SetProxyInfo(ini);
                var proxy = Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy);
                Assert.Equal("http://10.1.2.3:8080/", proxy.Address.ToString());
                var cred = (NetworkCredential)proxy.Credentials;
                Assert.Equal(("puser", "ppass"), (cred.UserName, cred.Password));
                // Expect100Continue comes from Evnevo.CSAM.config (False there).
                Assert.False(ServicePointManager.Expect100Continue);

                File.WriteAllText(ini, "[NetConn]\r\nProxyUsed=0\r\n");
                new ClCSAccess().SetProxyInfo(ini);
                Assert.Null(WebRequest.DefaultWebProxy);
            }
            finally
            {
                WebRequest.DefaultWebProxy = before;
                ServicePointManager.Expect100Continue = true;
                File.Delete(ini);
            }
        }
    }
}
