/*
 * Runs the backup sender as a separate mono process against a temporary tree. Prepare writes login
 * settings through CloudAccess.SaveSettings, puts two backup files in the pending folder and
 * registers one of them on the fixture's shared server. Run then starts the program with HOME and
 * WINAPI_STUB_ROOT pointed into that tree and returns its Shift-JIS log. The assertions read that
 * log, what is left in the pending folder and the server's stored files, and every tree is deleted
 * in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Evnevo.Nbk.Cloud;
using Xunit;

namespace Evnevo.Tests.NbkCloud
{
    // Evnevo.Nbk.SendAnshinDb.exe run as a program: the settings under $HOME ("Personal"), the
    // pending backups in the shared documents folder of the Windows API stand-in
    // ($WINAPI_STUB_ROOT/Users/Public/Documents), the API of the fixture.
    [Collection("NbkCloud")]
    public class SendAnshinDbTests
    {
        readonly NbkFixture _fx;

        public SendAnshinDbTests(NbkFixture fx)
        {
            _fx = fx;
        }

        /// <summary>
        /// Builds a backup file as "BKB", 71 spaces, the date starting at character 74, 10 spaces,
        /// then the payload. The first test checks that the date written here, "04/02/2024 10:20",
        /// reaches the server as 2024-04-02 10:20:00, and that the stored data ends with the
        /// payload.
        /// </summary>
        static string Backup(string name, string date, string body)
            => "BKB" + new string(' ', 71) + date + new string(' ', 10) + body;

        string Run(string root, params string[] args)
        {
            string home = Path.Combine(root, "home"), docs = Path.Combine(root, "win");
            string exe = Path.Combine(Path.GetDirectoryName(typeof(CloudAccess).Assembly.Location), "Evnevo.Nbk.SendAnshinDb.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args)) { UseShellExecute = false, RedirectStandardError = true };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["WINAPI_STUB_ROOT"] = docs;
            using (var p = Process.Start(psi))
            {
                // Standard error is read to its end before waiting, so a full pipe cannot hold the
                // child up; the text then serves as the assertion message when the exit code is
                // not 0.
                string err = p.StandardError.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                Assert.True(p.ExitCode == 0, err);
            }
            // The program writes its log into the pending folder; reading it as Shift-JIS lets the
            // Japanese messages compare with the literals below.
            return File.ReadAllText(Path.Combine(Folder(root), "backup.log"), Encoding.GetEncoding("shift-jis"));
        }

        static string Folder(string root) => Path.Combine(root, "win", "Users", "Public", "Documents", "Evnevo\\BK11\\__anshindb__");

        string Prepare(string serialPass)
        {
            string root = Path.Combine(Path.GetTempPath(), "sendanshin-" + Path.GetRandomFileName());
            // The settings as the host saves them (CloudAccess.SaveSettings) in Personal\Evnevo\BK11.
            string settings = Path.Combine(root, "home", "Evnevo\\BK11");
            Directory.CreateDirectory(settings);
            var ca = new CloudAccess { SerialKey = NbkFixture.Serial, Password = serialPass };
            // SaveSettings must report "001|正常終了" before the files are laid out; passing an empty
            // password is how the second test gets settings without a login.
            Assert.Equal("001|正常終了", ca.SaveSettings(Path.Combine(settings, "SadbSettings.dat")));
            Directory.CreateDirectory(Folder(root));
            File.WriteAllText(Path.Combine(Folder(root), "s1.11nbk"), Backup("s1", "04/02/2024 10:20", "first"), Encoding.ASCII);
            File.WriteAllText(Path.Combine(Folder(root), "s2.11nbk"), Backup("s2", "04/03/2024 18:45", "second"), Encoding.ASCII);
            // s2 is on the server already.
            _fx.Server.AddFile(NbkFixture.Serial, new AnshinDbStub.AnshinDbServer.StoredFile { Product = "BK11", Name = "s2.11nbk", Path = "s2.11nbk", FileDateTime = new DateTime(2024, 4, 1), Data = new byte[] { 1 } });
            return root;
        }

        [Fact]
        public void PendingBackupsAreSentOnceAndRemoved()
        {
            string root = Prepare(NbkFixture.Pass);
            try
            {
                string log = Run(root);
                // Both local files are gone; only s1 went up, s2 was there already.
                Assert.Empty(Directory.GetFiles(Folder(root), "*.11nbk"));
                Assert.Contains("データを送信しました。”s1.11nbk”", log);
                Assert.Contains("”s2.11nbk”このデータはすでに存在しています。", log);
                Assert.DoesNotContain("データを送信しました。”s2.11nbk”", log);
                var s1 = _fx.Server.FindFile(NbkFixture.Serial, "BK11", "s1.11nbk");
                Assert.Equal(new DateTime(2024, 4, 2, 10, 20, 0), s1.FileDateTime);
                Assert.EndsWith("first", Encoding.ASCII.GetString(s1.Data));
                // The pre-registered s2 still holds its single byte, so the run without /w did not
                // overwrite it.
                Assert.Single(_fx.Server.FindFile(NbkFixture.Serial, "BK11", "s2.11nbk").Data);

                // With /w the one on the server is sent again.
                Directory.Delete(root, true);
                // Preparing a fresh tree restores both local files, and Prepare registers s2 on
                // the server again.
                root = Prepare(NbkFixture.Pass);
                log = Run(root, "/w");
                Assert.Empty(Directory.GetFiles(Folder(root), "*.11nbk"));
                Assert.Contains("データを送信しました。”s2.11nbk”", log);
                Assert.EndsWith("second", Encoding.ASCII.GetString(_fx.Server.FindFile(NbkFixture.Serial, "BK11", "s2.11nbk").Data));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void NoLoginInSettingsSendsNothing()
        {
            string root = Prepare("");
            try
            {
                string log = Run(root);
                Assert.Contains("ログイン情報が存在しません。 : SadbSettings.dat", log);
                // Both backups stay in place when the settings hold no login.
                Assert.Equal(2, Directory.GetFiles(Folder(root), "*.11nbk").Length);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
