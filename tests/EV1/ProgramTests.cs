/*
 * Tests EV1's command-line parsing by calling the private static Program.GetComdLine through
 * reflection, and checks that the viewer form can be shown and disposed. The parser leaves its
 * results on the shared CData.Instance singleton, so each assertion reads them from there right
 * after the call. The error text and the info code come back as out parameters.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Evnevo.VM1EX;
using Xunit;

namespace Evnevo.Tests.EV1
{
    [Collection("evidence server")]
    public class ProgramTests
    {
        /// <summary>
        /// GetMethod returns null if no non-public static method of this name exists, and then
        /// every call through the helper below fails.
        /// </summary>
        static readonly MethodInfo GetComdLineMethod = typeof(CData).Assembly.GetType("Evnevo.VM1EX.Program")
            .GetMethod("GetComdLine", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// The out parameters travel in the argument array: reflection writes them back into slots
        /// 1 and 2 after Invoke. ViewerVersion is set on the singleton before every parse.
        /// </summary>
        static bool GetComdLine(out string err, out short inf, params string[] args)
        {
            CData.Instance.ViewerVersion = 1;
            var call = new object[] { args, null, null };
            bool ok = (bool)GetComdLineMethod.Invoke(null, call);
            err = (string)call[1];
            // The unboxing cast requires slot 2 to hold a boxed short.
            inf = (short)call[2];
            return ok;
        }

        [Fact]
        public void CommandLineGivesHandleVersionsAndMode()
        {
            string err;
            short inf;
            var data = CData.Instance;
            // args[0] stands for the program name, as in a full argv; the text after /H becomes
            // the handle, after /APV the application version, and after /IFV the interface
            // version.
            Assert.True(GetComdLine(out err, out inf, "EV1.exe", "/H4660", "/APV25.1", "/IFV1"));
            Assert.Equal(E_START_MODE.VIEWER, data.StartMode);
            Assert.Equal(new IntPtr(4660), data.HandleMa1);
            Assert.Equal("25.1", data.Ma1APVersion);
            Assert.Equal((short)1, data.Ma1IFVersion);

            // each mode switch, any case, takes a fifth argument
            foreach (var (sw, mode) in new[] { ("/DFILE", E_START_MODE.DELETE), ("/sstore", E_START_MODE.STORE), ("/SGet", E_START_MODE.GET), ("/REFER", E_START_MODE.REFER) })
            {
                // The switch is passed as the assertion message, so a failure names the switch
                // that broke.
                Assert.True(GetComdLine(out err, out inf, "EV1.exe", "/H1", "/APV1", "/IFV1", sw), sw);
                Assert.Equal(mode, data.StartMode);
            }
        }

        [Fact]
        public void CommandLineRefusesWrongArguments()
        {
            string err;
            short inf;
            // With only two switches after the program name, the parser refuses on the argument
            // count before it looks at their contents.
            Assert.False(GetComdLine(out err, out inf, "EV1.exe", "/H1", "/APV1"));
            Assert.Equal("引数の数が誤っています。", err);
            // a mode switch needs the three other arguments
            Assert.False(GetComdLine(out err, out inf, "EV1.exe", "/H1", "/APV1", "/SGET"));
            Assert.Equal("引数の数が誤っています。", err);
            // An unknown fifth switch gets an error that quotes the switch, and inf stays 0.
            Assert.False(GetComdLine(out err, out inf, "EV1.exe", "/H1", "/APV1", "/IFV1", "/X"));
            Assert.Equal("不正なパラメータ:/X", err);
            Assert.Equal(0, inf);
            // another interface version: the status goes to the host, no error box (inf 1)
            Assert.False(GetComdLine(out err, out inf, "EV1.exe", "/H1", "/APV1", "/IFV2"));
            Assert.Equal(1, inf);
        }

        [Fact]
        public void ViewerFormOpensAndCloses()
        {
            var view = new FSyohyoView(CData.Instance);
            try
            {
                // DoEvents handles the queued window messages, so the form is shown and its handle
                // created before the checks.
                view.Show();
                Application.DoEvents();
                Assert.True(view.Visible);
                Assert.True(view.IsHandleCreated);
            }
            finally
            {
                view.Dispose();
            }
            // Checked after the finally block, so it holds even though Dispose runs on every path.
            Assert.True(view.IsDisposed);
        }
    }
}
