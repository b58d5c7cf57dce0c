/*
 * Round-trips ClCSAccess settings through a file: values set on one instance are saved, loaded
 * into a fresh instance and compared. ResetUserLoggedIn then rewrites the file, and a third
 * instance confirms the login flag is cleared while the serial key is kept. Function info stored
 * twice under one id is checked for replacement.
 */
using System.IO;
using Evnevo.CSAM;
using Xunit;

namespace Evnevo.Tests.CSAM
{
    public class SettingsTests
    {
        [Fact]
        public void SaveSettingsThenLoadSettingsGivesTheValuesBack()
        {
            // A random name under the temp folder gives each run its own file; the finally block
            // deletes it.
            var file = Path.Combine(Path.GetTempPath(), "csam-settings-" + Path.GetRandomFileName());
            try
            {
                var saved = new ClCSAccess
                {
                    SerialKey = "AB12-CD34-EF56",
                    Password = "pass1234",
                    SaveToSadb = true,
                    ShowBackup = true,
                    IsUserLoggedIn = true,
                };
                saved.SetFunctionInfo(new FunctionInfo { FunctionID = "F01", SadbCheck = 1, SadbPdfCheck = 0 });
                saved.SetFunctionInfo(new FunctionInfo { FunctionID = "F01", SadbCheck = 0, SadbPdfCheck = 1 });
                Assert.Equal("001|正常終了", saved.SaveSettings(file));

                var loaded = new ClCSAccess();
                Assert.Equal("001|正常終了", loaded.LoadSettings(file));
                // The setter takes the hyphens out and lowers the case before it is stored.
                Assert.Equal("ab12cd34ef56", loaded.SerialKey);
                Assert.Equal("pass1234", loaded.Password);
                Assert.True(loaded.SaveToSadb);
                Assert.True(loaded.ShowBackup);
                // ShowSadbLogin is never set here, so it must load as false.
                Assert.False(loaded.ShowSadbLogin);
                Assert.True(loaded.IsUserLoggedIn);
                // The second SetFunctionInfo replaced the first; an unknown id reads as empty.
                var info = loaded.GetFunctionInfo("F01");
                Assert.Equal((0L, 1L), (info.SadbCheck, info.SadbPdfCheck));
                Assert.Single(loaded.FunctionInfoList);
                Assert.Null(loaded.GetFunctionInfo("F02").FunctionID);

                // ResetUserLoggedIn writes the file again with the flag off.
                Assert.Equal("001|正常終了", loaded.ResetUserLoggedIn(file));
                var again = new ClCSAccess();
                // The load result is not asserted here; the values read back are checked instead.
                again.LoadSettings(file);
                Assert.False(again.IsUserLoggedIn);
                Assert.Equal("ab12cd34ef56", again.SerialKey);

                // No file name: nothing is written.
                Assert.Equal("999|異常終了", loaded.SaveSettings(""));
            }
            finally
            {
                // File.Delete does not throw when the file is missing, so cleanup also works if
                // nothing was written.
                File.Delete(file);
            }
        }
    }
}
