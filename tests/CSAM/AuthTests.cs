using System.IO;
using System.Windows.Forms;
using Evnevo.CSAM;
using Evnevo.CSAM.Forms;
using Xunit;

namespace Evnevo.Tests.CSAM
{
    [Collection("CSAM")]
    public class AuthTests
    {
        readonly CsamFixture _fx;

        public AuthTests(CsamFixture fx)
        {
            _fx = fx;
        }

        [Fact]
        public void AuthenticateAndAuthGeneralOpenTheSession()
        {
            var cs = new ClCSAccess { SerialKey = "AB12-CD34-EF56", Password = CsamFixture.Pass, ProductInfo = "BKF" };
            Assert.Equal("001|正常終了", cs.Authenticate());
            // Authenticate also fetched the service serial, which the storage calls use: 64 KB
            // contracted, 1500 + 6 + 8 bytes stored → 2 KB (rounded up).
            Assert.Equal("64", cs.GetStorageMaxVol());
            Assert.Equal("2", cs.GetStorageUseVol());

            Assert.Equal("001|正常終了", cs.Auth_General(out string serviceSerial, out string tmpPass));
            Assert.Equal("SV" + CsamFixture.Serial, serviceSerial);
            Assert.False(string.IsNullOrEmpty(tmpPass));
            // A second call answers from the session without asking again.
            Assert.Equal("001|正常終了", cs.Auth_General(out _, out string tmpPass2));
            Assert.Equal(tmpPass, tmpPass2);
        }

        [Fact]
        public void WrongPasswordOpensTheLoginDialogAndTheNewLoginIsReported()
        {
            var cs = new ClCSAccess { SerialKey = CsamFixture.Serial, Password = "wrong", ProductInfo = "BKF" };
            string ret = null;
            var seen = Dialogs.Drive(() => ret = cs.Authenticate(), f =>
            {
                Assert.IsType<ClLoginForm>(f);
                // The dialog is filled with the serial it was given; the user types the password.
                Assert.Equal(CsamFixture.Serial, Dialogs.Find<TextBox>(f, "txtSerial").Text);
                Dialogs.Find<TextBox>(f, "txtPassword").Text = CsamFixture.Pass;
                Dialogs.Find<Button>(f, "btnOK").PerformClick();
            });
            Assert.Single(seen);
            // The retry with the password from the dialog succeeds; the host reads it back.
            Assert.Equal("001|正常終了", ret);
            Assert.Equal(CsamFixture.Pass, cs.Password);
        }

        [Fact]
        public void RetryAfterTheLoginDialogSendsTheNewPassword()
        {
            var cs = _fx.LoggedIn();
            cs.Password = "wrong";
            string ret = null;
            int shown = 0;
            // A second dialog would mean the retry sent the old password: it is cancelled.
            var seen = Dialogs.Drive(() => ret = cs.GetCompanyDataList(), f =>
            {
                if (shown++ == 0)
                {
                    Dialogs.Find<TextBox>(f, "txtPassword").Text = CsamFixture.Pass;
                    Dialogs.Find<Button>(f, "btnOK").PerformClick();
                }
                else
                {
                    Dialogs.Find<Button>(f, "btnCancel").PerformClick();
                }
            });
            Assert.Single(seen);
            Assert.Equal("001|正常終了", ret);
        }

        [Fact]
        public void CancelledLoginDialogAbortsTheCall()
        {
            var cs = new ClCSAccess { SerialKey = CsamFixture.Serial, Password = "wrong", ProductInfo = "BKF" };
            string ret = null;
            var seen = Dialogs.Drive(() => ret = cs.Authenticate(), f => Dialogs.Find<Button>(f, "btnCancel").PerformClick());
            Assert.Single(seen);
            Assert.Equal("002|処理中断", ret);
        }

        [Fact]
        public void TermOverShowsTheTimeLimitDialogThenAborts()
        {
            // The host hands in its window: the message box needs a real owner under Mono.
            using (var host = new Form())
            {
                var cs = new ClCSAccess { SerialKey = "expired00001", Password = CsamFixture.Pass, ProductInfo = "BKF", ParentWnd = (long)host.Handle };
                string ret = null;
                var seen = Dialogs.Drive(() => ret = cs.Authenticate(), f => f.Close());
                // S005SC (free term over): the time-limit dialog once, then on the retry a message box.
                Assert.Equal(2, seen.Count);
                Assert.StartsWith("ClTimeLimitForm:", seen[0]);
                Assert.Contains("無償期間切れ", seen[0]);
                Assert.Equal("002|処理中断", ret);
                Assert.Contains("expired00001\tBKF\t安心データバンク無償期間切れ 起動", File.ReadAllText(_fx.LogFile));
            }
        }

        [Fact]
        public void IsExistUserAsksTheServiceForTheSerial()
        {
            Assert.Equal("OK|存在|S000", new ClCSAccess { SerialKey = CsamFixture.Serial }.IsExistUser());
            Assert.StartsWith("NG|", new ClCSAccess { SerialKey = "zz99zz99zz99" }.IsExistUser());
            Assert.EndsWith("|S001SC", new ClCSAccess { SerialKey = "zz99zz99zz99" }.IsExistUser());
        }
    }
}
