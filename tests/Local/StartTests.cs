using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using solsarix.Local;
using Xunit;

namespace solsarix.Tests.Local
{
    /// <summary>solsarix Local's start (service, registry entry, hidden window, single instance) and its Exit.</summary>
    public class StartTests
    {
        [Fact]
        public void LocalStartsHostsTheServiceOnceAndRecordsItsPort()
        {
            using (var local = new LocalFixture())
            {
                // The fixture waited for HKCU\SOFTWARE\solsarix\Local\Pids\{pid} = port.
                Assert.True(local.Port >= 21846);
                Assert.NotEqual(IntPtr.Zero, LocalFixture.FindWindow(null, "solsarixLocalHidden"));
                using (var client = local.Client()) Assert.True(client.Ping());

                // A second start finds the window and exits at once.
                Assert.Equal(0, local.RunAgain(""));
                Assert.False(local.Process.HasExited);
            }
        }

        [Fact]
        public void ASavedOverrideUrlsIsReadBackByANewLocal()
        {
            using (var local = new LocalFixture())
            {
                local.Stop();
                local.WriteLogin(local.Login(LocalFixture.Alice, LocalFixture.AlicePassword, LocalFixture.E1), "<setting name=\"OverrideURLs\" serializeAs=\"String\"><value>True</value></setting>");
                // At its first start Local saves the settings it read, with SettingsNeedUpdate cleared.
                local.Start();
                string config = LocalFixture.Read(local.UserConfig);
                Assert.Matches("<setting name=\"OverrideURLs\" serializeAs=\"String\">\\s*<value>True</value>", config);
                Assert.Matches("<setting name=\"SettingsNeedUpdate\" serializeAs=\"String\">\\s*<value>False</value>", config);
            }
        }

        [Fact]
        public void OnABusyPortLocalTakesTheNextAndExitAsksFirstThenCleansUp()
        {
            // Program.Main in an AppDomain of its own (its own Program and WinForms state) with Local's config, no login saved.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(LocalFixture.Root, "bin", "solsarix.Local.exe.config") };
            AppDomain domain = AppDomain.CreateDomain("solsarix Local", null, setup);
            // The first port Local would take is busy: it takes a later one.
            var busy = Enumerable.Range(21846, 1000).Select(p => new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, p)).First(l => { try { l.Start(); return true; } catch (System.Net.Sockets.SocketException) { return false; } });
            try
            {
                var main = (MainInDomain)domain.CreateInstanceAndUnwrap(typeof(MainInDomain).Assembly.FullName, typeof(MainInDomain).FullName);
                main.Start();
                int pid = Process.GetCurrentProcess().Id, port = 0;
                Assert.True(InProcess.Until(() => (port = LocalFixture.RegisteredPort(pid)) != 0 && LocalFixture.FindWindow(null, "solsarixLocalHidden") != IntPtr.Zero, 60));
                Assert.True(port > ((System.Net.IPEndPoint)busy.LocalEndpoint).Port);

                foreach (var answer in new[] { DialogResult.No, DialogResult.Yes })
                {
                    Assert.StartsWith("Are you sure you want to exit solsarix Local?", main.Exit(answer));
                    Assert.Equal(answer == DialogResult.Yes, main.Join(10000));
                    Assert.Equal(answer == DialogResult.Yes ? 0 : port, LocalFixture.RegisteredPort(pid));
                }
                Assert.ThrowsAny<Exception>(() => new solsarix.Local.AddinService.AddinServiceClient(LocalFixture.Binding(), new System.ServiceModel.EndpointAddress("net.tcp://localhost:" + port + "/AddinService")).Ping());
                Assert.Equal(IntPtr.Zero, LocalFixture.FindWindow(null, "solsarixLocalHidden"));
            }
            finally
            {
                busy.Stop();
                AppDomain.Unload(domain);
            }
        }
    }

    /// <summary>Runs Program.Main on a thread of the AppDomain it is created in, and clicks the tray's Exit there.</summary>
    public class MainInDomain : MarshalByRefObject
    {
        private Thread main;

        public void Start()
        {
            main = new Thread(() => InProcess.Call("Main", new object[] { new string[0] }));
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
        }

        /// <summary>Clicks Exit and gives the confirmation this answer; returns the question asked.</summary>
        public string Exit(DialogResult answer)
        {
            Program.options.BeginInvoke(new Action(() => Program.NotificationIcon.ContextMenu.MenuItems.Cast<MenuItem>().Single(i => i.Text == "&Exit").PerformClick()));
            Form box = null;
            for (var until = DateTime.Now.AddSeconds(15); box == null && DateTime.Now < until; Thread.Sleep(50))
                box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "solsarix" && f.Visible);
            string question = InProcess.MessageText(box);
            box.Invoke(new Action(() => box.DialogResult = answer));
            return question;
        }

        public bool Join(int milliseconds)
        {
            return main.Join(milliseconds);
        }
    }
}
