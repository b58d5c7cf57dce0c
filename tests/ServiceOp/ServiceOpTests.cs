using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Evnevo.Tests.ServiceOp
{
    // ServiceOp.exe is started by the accounting program with "sql|service start|restart HOST\INSTANCE";
    // the tests call its entry point the same way.
    public class ServiceOpTests
    {
        static readonly MethodInfo main = Assembly.Load("ServiceOp").EntryPoint;

        static int Run(string[] args)
        {
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void FewerThanThreeArgumentsShowTheMessageAndExitOne()
        {
            int ret = -1;
            var thread = new Thread(() => ret = Run(new[] { "sql", "start" }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // The message box stays until its user presses OK: find it and close it.
            Form box = null;
            for (int i = 0; i < 300 && box == null && thread.IsAlive; i++)
            {
                Thread.Sleep(100);
                try
                {
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "ServiceOP" && f.IsHandleCreated);
                }
                catch (InvalidOperationException)
                {
                    // another test's form opened or closed meanwhile: look again
                }
            }
            Assert.NotNull(box);
            box.BeginInvoke(new Action(box.Close));
            Assert.True(thread.Join(10000));
            Assert.Equal(1, ret);
        }

        [Fact]
        public void InstanceWithoutBackslashIsTheDefaultInstance()
        {
            // No "\" → "\MSSQLSERVER" is appended before the service is looked up. Here SMO's
            // ManagedComputer cannot reach WMI (Mono has none), so the command ends with 1.
            var args = new[] { "service", "start", "HOST" };
            Assert.Equal(1, Run(args));
            Assert.Equal(@"HOST\MSSQLSERVER", args[2]);

            // A wrong type, operation or a name with two "\" is refused before any service is touched.
            args = new[] { "sql", "stop", "HOST" };
            Assert.Equal(1, Run(args));
            Assert.Equal("HOST", args[2]);
            args = new[] { "sql", "start", @"A\B\C" };
            Assert.Equal(1, Run(args));
        }
    }
}
