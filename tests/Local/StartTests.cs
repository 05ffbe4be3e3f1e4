using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using solsarix.Local;
using Xunit;

namespace solsarix.Tests.Local
{
    public class StartTests
    {
        [Fact]
        public void LocalStartsHostsTheServiceOnceAndRecordsItsPort()
        {
            using (var local = new LocalFixture())
            {
                IntPtr hwnd = LocalFixture.FindWindow(null, "solsarixLocalHidden");
                uint pid;
                LocalFixture.GetWindowThreadProcessId(hwnd, out pid);
                Assert.Equal(local.Process.Id, (int)pid);
                Assert.True(local.Port >= 21846);
                using (var client = local.Client()) Assert.True(client.Ping());

                // A second start finds the window and exits at once.
                Assert.Equal(0, local.RunAgain(""));
                Assert.False(local.Process.HasExited);
            }
        }

        [Fact]
        public void ExitAsksFirstThenClosesTheServiceAndItsRegistryEntry()
        {
            // Program.Main on its own thread of this process, with no saved login.
            if (Program.options != null) Program.options.Dispose();
            solsarix.Local.Properties.Settings.Default.LoginCredentials = null;
            var main = new Thread(() => InProcess.Call("Main", new object[] { new string[0] }));
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            int pid = Process.GetCurrentProcess().Id, port = 0;
            Assert.True(InProcess.Until(() => (port = LocalFixture.RegisteredPort(pid)) != 0 && LocalFixture.FindWindow(null, "solsarixLocalHidden") != IntPtr.Zero, 60));

            foreach (var answer in new[] { DialogResult.No, DialogResult.Yes })
            {
                Program.options.BeginInvoke(new Action(() => Program.NotificationIcon.ContextMenu.MenuItems.Cast<MenuItem>().Single(i => i.Text == "&Exit").PerformClick()));
                Form box = null;
                Assert.True(InProcess.Until(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "solsarix" && f.Visible)) != null));
                Assert.StartsWith("Are you sure you want to exit solsarix Local?", InProcess.MessageText(box));
                box.Invoke(new Action(() => box.DialogResult = answer));
                Assert.Equal(answer == DialogResult.Yes, main.Join(10000));
                Assert.Equal(answer == DialogResult.Yes ? 0 : port, LocalFixture.RegisteredPort(pid));
            }
            using (var client = new solsarix.Local.AddinService.AddinServiceClient(LocalFixture.Binding(), new System.ServiceModel.EndpointAddress("net.tcp://localhost:" + port + "/AddinService")))
                Assert.Throws<System.ServiceModel.EndpointNotFoundException>(() => client.Ping());
        }
    }
}
