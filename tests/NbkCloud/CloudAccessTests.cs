/*
 * Drives CloudAccess against a local cloud service that the NbkCloud collection fixture provides,
 * together with a configured CloudAccess, the known serial and password, and server records the
 * tests inspect. Calls that may open WinForms dialogs run inside Dialogs.Drive. It hands each form
 * shown to a callback, and its returned list, by its use here, names the forms seen, prefixed with
 * their type name. Callbacks fill text boxes and click buttons found by control name. Results are
 * code|message strings, with 001 as success, and the tests cover login, registration, file
 * transfer and listing, settings files, license consent and the JSON user record.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using AnshinDbApi.Common;
using Evnevo.Nbk.Cloud;
using Xunit;

namespace Evnevo.Tests.NbkCloud
{
    /// <summary>
    /// Ties the class to the shared NbkFixture, so all its tests work against the same server and
    /// its accumulated users and files.
    /// </summary>
    [Collection("NbkCloud")]
    public class CloudAccessTests
    {
        readonly NbkFixture _fx;

        public CloudAccessTests(NbkFixture fx)
        {
            _fx = fx;
        }

        [Fact]
        public void AuthenticateKnownUser()
        {
            var ca = _fx.Access();
            string ret = null;
            // The callback would close any dialog; the empty list shows that a good login opens
            // none.
            var seen = Dialogs.Drive(() => ret = ca.Authenticate(), f => f.Close());
            Assert.Equal("001|正常終了", ret);
            Assert.Empty(seen);
            Assert.Equal("001|正常終了", ca.IsExistUser());
            // A serial the server does not know gives 004 from IsExistUser.
            Assert.Equal("004|利用者不在", new CloudAccess { SerialKey = "10100000001", ShowProgress = false }.IsExistUser());
        }

        [Fact]
        public void WrongPasswordOpensTheLoginDialog()
        {
            var ca = _fx.Access();
            // With a wrong password, Authenticate is expected to open LoginForm rather than return
            // a failure code.
            ca.Password = "wrong";
            string ret = null;
            var seen = Dialogs.Drive(() => ret = ca.Authenticate(), f =>
            {
                if (f.GetType().Name == "LoginForm")
                {
                    // The serial is given and cannot be changed; the user types the password.
                    var serial = Dialogs.Find<TextBox>(f, "txtSerial");
                    Assert.Equal(NbkFixture.Serial, serial.Text);
                    Assert.True(serial.ReadOnly);
                    Dialogs.Find<TextBox>(f, "txtPassword").Text = NbkFixture.Pass;
                    Dialogs.Find<Button>(f, "btnOK").PerformClick();
                }
                else
                {
                    // Any other form here is the message box that follows a successful login.
                    Dialogs.Answer(f, DialogResult.OK);   // "ログインに成功しました。"
                }
            });
            Assert.Equal("001|正常終了", ret);
            // The password typed into the dialog is written back to the CloudAccess instance.
            Assert.Equal(NbkFixture.Pass, ca.Password);
            // Two forms in order: the login dialog, then the message.
            Assert.Equal(2, seen.Count);
            Assert.StartsWith("LoginForm:", seen[0]);
        }

        [Fact]
        public void NoSerialAsksForOneOfThisService()
        {
            // No serial at all, so Authenticate starts with the login dialog and the serial box is
            // editable.
            var ca = new CloudAccess { ShowProgress = false };
            string ret = null;
            var messages = new System.Collections.Generic.List<string>();
            Dialogs.Drive(() => ret = ca.Authenticate(), f =>
            {
                if (f.GetType().Name == "LoginForm")
                {
                    Dialogs.Find<TextBox>(f, "txtSerial").Text = "20112345678";
                    Dialogs.Find<TextBox>(f, "txtPassword").Text = NbkFixture.Pass;
                    // Both attempts happen within one callback, because the dialog stays open
                    // after the refused serial.
                    Dialogs.Find<Button>(f, "btnOK").PerformClick();
                    // Refused (not a 101… serial): the dialog stays; the right serial then logs in.
                    Dialogs.Find<TextBox>(f, "txtSerial").Text = NbkFixture.Serial;
                    Dialogs.Find<Button>(f, "btnOK").PerformClick();
                }
                else
                {
                    // Records the first control text mentioning serial or login, or else the
                    // caption. Two messages are expected: the refusal and the success.
                    messages.Add(f.Controls.OfType<Control>().Select(c => c.Text).FirstOrDefault(t => t.Contains("シリアル") || t.Contains("ログイン")) ?? f.Text);
                    Dialogs.Answer(f, DialogResult.OK);
                }
            });
            Assert.Equal("001|正常終了", ret);
            // The accepted serial is stored back into SerialKey.
            Assert.Equal(NbkFixture.Serial, ca.SerialKey);
            Assert.Equal(2, messages.Count);
        }

        [Fact]
        public void SendListCheckGetCancelAndDelete()
        {
            var ca = _fx.Access();
            Assert.Equal("001|正常終了", ca.Authenticate());
            // GetTempFileName creates both files empty; the finally block deletes them.
            var src = Path.GetTempFileName();
            var dst = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(src, Encoding.ASCII.GetBytes("backup body"));
                ca.FromFilePath = src;
                ca.FileName = "up.11nbk";
                ca.FileDate = 20240415;
                ca.FileTime = 81500;
                // Without progress SendFile hands back the service's answer as it is.
                Assert.Equal("OK|正常終了|S000", ca.SendFile());
                var stored = _fx.Server.FindFile(NbkFixture.Serial, "BK11", "up.11nbk");
                // FileDate and FileTime are combined into one DateTime on the server. The
                // five-digit time 81500 still reads as 08:15:00, so no leading zero is needed.
                Assert.Equal(new DateTime(2024, 4, 15, 8, 15, 0), stored.FileDateTime);
                // The server records the client's source path for the stored file.
                Assert.Equal(src, stored.Path);

                // Newest first.
                Assert.Equal("001|正常終了", ca.GetFileList());
                // Three files: the upload plus two already on the server. The list comes back
                // newest first, with the upload at index 0.
                Assert.Equal(new[] { "up.11nbk", "new.11nbk", "old.11nbk" }, Enumerable.Range(0, ca.GetListCount()).Select(i => ca.GetOneFileData(i).FileName));
                var first = ca.GetOneFileData(0);
                Assert.Equal((20240415, 81500), (first.FileDate, first.FileTime));
                // Index 3 is one past the end, and it returns an entry with a null FileName
                // instead of throwing.
                Assert.Null(ca.GetOneFileData(3).FileName);
                Assert.Equal("001|正常終了", ca.GetFileListCount());

                // CheckFileExist looks up the current FileName, and GetSameFileCount then reports
                // how many files matched.
                Assert.Equal("001|正常終了", ca.CheckFileExist());
                Assert.Equal(1, ca.GetSameFileCount());
                // GetFile writes to ToFilePath, so the path is set before the call.
                ca.ToFilePath = dst;
                Assert.Equal("001|正常終了", ca.GetFile());
                Assert.Equal("backup body", File.ReadAllText(dst));

                // Deleting leaves the check itself successful but the match count at zero.
                Assert.Equal("001|正常終了", ca.DelFile());
                Assert.Equal("001|正常終了", ca.CheckFileExist());
                Assert.Equal(0, ca.GetSameFileCount());
                // Gone: GetFile and DelFile answer "no file".
                Assert.Equal("100|取得対象ファイルが存在しない", ca.GetFile());
                Assert.Equal("100|取得対象ファイルが存在しない", ca.DelFile());

                // A product without files gives an empty list.
                ca.ProductInfo = "BK99";
                Assert.Equal("001|正常終了", ca.GetFileList());
                Assert.Equal(0, ca.GetListCount());

                // Back to BK11, where the cancel below looks for new.11nbk.
                ca.ProductInfo = "BK11";
                ca.FileName = "new.11nbk";
                Assert.StartsWith("OK|", ca.CancelSendFile());
                // Cancelling an upload by name removes the server's file of that name.
                Assert.Null(_fx.Server.FindFile(NbkFixture.Serial, "BK11", "new.11nbk"));
            }
            finally
            {
                File.Delete(src);
                File.Delete(dst);
            }
        }

        [Fact]
        public void SettingsRoundTripAcceptsOnlyTheCsamSettingsType()
        {
            var file = Path.GetTempFileName();
            try
            {
                var ca = _fx.Access();
                // Both flags are set to true so that the round trip can show they persist.
                ca.SaveToSadb = true;
                ca.CanUseSadb = true;
                Assert.Equal("001|正常終了", ca.SaveSettings(file));
                // The file holds Evnevo.CSAM's SadbSettings, consent as IsDispLisence.
                var loaded = new CloudAccess();
                Assert.Equal("001|正常終了", loaded.LoadSettings(file));
                Assert.Equal((NbkFixture.Serial, NbkFixture.Pass, true, true), (loaded.SerialKey, loaded.Password, loaded.SaveToSadb, loaded.CanUseSadb));
                // Loading fills an encrypted form of the password besides the plain one.
                Assert.False(string.IsNullOrEmpty(loaded.PasswordEncrypt));

                // Overwrites the file with a serialized List<string>, a type other than the
                // settings type.
                using (var f = File.Create(file))
                {
                    new BinaryFormatter().Serialize(f, new System.Collections.Generic.List<string> { "x" });
                }
                // A file of the wrong type makes LoadSettings throw SerializationException rather
                // than return a code string.
                Assert.Throws<SerializationException>(() => new CloudAccess().LoadSettings(file));
                // An empty path makes SaveSettings return 999.
                Assert.Equal("999|異常終了", new CloudAccess().SaveSettings(""));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LicenseConsentIsRecordedThroughAgree()
        {
            var ca = _fx.Access();
            ca.RevisionVer = "11.0";
            ca.RevisionDate = "2024/04/01";
            ca.RevisionDateSvc = "2024/03/01";
            ca.ShouldConfirm = true;
            // These are filled in by the callback while the dialog is open and checked after it
            // closes.
            bool startDisabled = false;
            string text = null, caption = null;
            Dialogs.Drive(() => ca.DisplayLicenseForm(), f =>
            {
                text = Dialogs.Find<TextBox>(f, "txtLicense").Text;
                var start = Dialogs.Find<Button>(f, "btnStart");
                // Read before the consent box is ticked: the start button begins disabled.
                startDisabled = !start.Enabled;
                caption = start.Text;
                // Ticked before the click, since the start button starts disabled.
                Dialogs.Find<CheckBox>(f, "chkAgree").Checked = true;
                start.PerformClick();
            });
            Assert.True(startDisabled);
            // A user of the service sees the continued-use terms, as text.
            Assert.Contains("改定", text);
            Assert.DoesNotContain("<", text);
            Assert.Equal("同意して利用を続ける", caption);
            Assert.True(ca.CanUseSadb);
            Assert.True(ca.IsScreenDisplay);
            // GetAgree returns the service's answer followed by the revision version and revision
            // date set above.
            Assert.Equal("OK|正常終了|S000 11.0 2024/04/01", ca.GetAgree());
            // Agreeing marks this user as migrated on the server.
            Assert.True(_fx.Server.FindUser(NbkFixture.Serial).Migrated);

            // Shown no more once agreed.
            var seen = Dialogs.Drive(() => ca.DisplayLicenseForm(), f => f.Close());
            Assert.Empty(seen);
        }

        [Fact]
        public void DeclinedLicenseLeavesTheServiceUnusable()
        {
            var ca = _fx.Access();
            ca.FileName = "x";
            // The callback only clicks Cancel, which declines the license.
            var seen = Dialogs.Drive(() => ca.DisplayLicenseForm(), f => Dialogs.Find<Button>(f, "btnCancel").PerformClick());
            // Exactly one form, the license dialog. Declining clears both CanUseSadb and
            // IsScreenDisplay.
            Assert.Single(seen);
            Assert.False(ca.CanUseSadb);
            Assert.False(ca.IsScreenDisplay);
        }

        [Fact]
        public void UnregisteredUserRegistersThroughTheAddUserDialog()
        {
            // The first test shows this serial answers 004 from IsExistUser, so Authenticate goes
            // to the registration dialog.
            var ca = new CloudAccess { SerialKey = "10100000001", Password = "new!pass1", ProductInfo = "BK11", ShowProgress = false };
            string ret = null;
            var seen = Dialogs.Drive(() => ret = ca.Authenticate(), f =>
            {
                if (f.GetType().Name == "AddUserForm")
                {
                    // The registry's profile is shown; the user sets a password and confirms it.
                    Assert.Equal("新規農園", Dialogs.Find<TextBox>(f, "txtCmpny").Text);
                    Dialogs.Find<TextBox>(f, "txtPass").Text = "new!pass1";
                    Dialogs.Find<TextBox>(f, "txtPass2").Text = "new!pass1";
                    Dialogs.Find<Button>(f, "btnOK").PerformClick();
                }
                else
                {
                    // The confirmation (yes / no), then the thank-you message.
                    Dialogs.Answer(f, f.Controls.OfType<Button>().Any(b => b.Text.Contains("はい") || b.Text == "Yes") ? DialogResult.Yes : DialogResult.OK);
                }
            });
            Assert.Equal("001|正常終了", ret);
            // The password entered in the dialog is stored for the new user on the server.
            Assert.Equal("new!pass1", _fx.Server.FindUser("10100000001").Password);
            Assert.StartsWith("AddUserForm:", seen[0]);
        }

        [Fact]
        public void UserOfAnotherServiceJoinsWithThePasswordFoundByPhoneNumber()
        {
            // The password x is not this user's, so joining needs the password looked up below.
            var ca = new CloudAccess { SerialKey = "10100000002", Password = "x", ProductInfo = "BK11", ShowProgress = false };
            string ret = null, filled = null;
            var messages = new System.Collections.Generic.List<string>();
            var seen = Dialogs.Drive(() => ret = ca.Authenticate(), f =>
            {
                switch (f.GetType().Name)
                {
                    case "AddUserForm":
                        // Only the other service's password is asked; it is looked up here.
                        Dialogs.Find<Button>(f, "btnPass").PerformClick();
                        filled = Dialogs.Find<TextBox>(f, "txtPass2").Text;
                        Dialogs.Find<Button>(f, "btnOK").PerformClick();
                        break;
                    case "GetUserPassForm":
                        // Four tries in one dialog session: empty, non-digits, an unknown number,
                        // and the registered one. Each click shows a message that the default
                        // branch records and answers.
                        foreach (var tel in new[] { "", "03-abcd", "011-000-0000", "022-333-4444" })
                        {
                            Dialogs.Find<TextBox>(f, "txtTel").Text = tel;
                            Dialogs.Find<Button>(f, "btnOK").PerformClick();
                        }
                        break;
                    default:
                        // The message box keeps its text in a private msgbox_text field, read by
                        // reflection; the caption is used when the field is absent.
                        messages.Add((string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f) ?? f.Text);
                        Dialogs.Answer(f, f.Controls.OfType<Button>().Any(b => b.Text.Contains("はい") || b.Text == "Yes") ? DialogResult.Yes : DialogResult.OK);
                        break;
                }
            });
            // At least the two dialogs must appear; the joined list of forms is shown if they do
            // not.
            Assert.True(seen.Count >= 2, string.Join(" / ", seen));
            Assert.StartsWith("AddUserForm:", seen[0]);
            Assert.StartsWith("GetUserPassForm:", seen[1]);
            // No number, not a number, another number: refused; the registered number: found.
            Assert.Contains("電話番号を入力してください", messages[0]);
            Assert.Contains("数字以外", messages[1]);
            Assert.Contains("本人確認ができませんでした", messages[2]);
            Assert.Contains("本人確認できました", messages[3]);
            // The password found by phone number ends up in the second password box.
            Assert.Equal("farm!pass1", filled);
            // Joined ("更新") and logged in with that password.
            Assert.Equal("001|正常終了", ret);
            Assert.Equal("farm!pass1", ca.Password);
            // Registered becomes true once this user has joined.
            Assert.True(_fx.Server.FindUser("10100000002").Registered);
        }

        [Fact]
        public void UserRecordFromJson()
        {
            // An empty string gives a record whose string fields are empty, not null.
            var empty = CreateInstance.CreateSCloudUserStruct("");
            Assert.Equal(("", "", ""), (empty.Company, empty.Name, empty.SerialKey));
            var user = CreateInstance.CreateSCloudUserStruct("{\"SerialKey\":\"101\",\"Company\":\"農園\",\"Name\":\"太郎\",\"Tel\":\"03\"}");
            // Mail is absent from the JSON and comes back as an empty string.
            Assert.Equal(("101", "農園", "太郎", "03", ""), (user.SerialKey, user.Company, user.Name, user.Tel, user.Mail));
            // A round trip through CreateJsonString keeps Company unchanged.
            Assert.Equal(user.Company, CreateInstance.CreateSCloudUserStruct(CreateInstance.CreateJsonString(user)).Company);
        }
    }
}
