/*
 * Drives the update dialog end to end against a local HTTP server started on a free port, with the
 * installed version written to the machine registry before each dialog opens. The constructor
 * removes files an earlier run left and points the shared DownloadUrl setting at the server, so
 * every test starts with no setup log and no downloaded setup. Dispose removes the registry key
 * and stops the server. Tests read the dialog's labels and buttons by control name, and the
 * server's request log shows whether the update list was fetched.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using solsarix.Addin.Update.Forms;
using solsarix.Addin.Update.Properties;
using solsarix.Stubs;
using Xunit;

namespace solsarix.Tests.Update
{
    // The updater against the server stand-in (in-process, free port; Updates/Updates.xml offers
    // 4.1.0.0 to 3.0-4.0.x) with the installed version set in HKLM as the suite's setup would.
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// The updater reads the installed version from the Version value under this HKLM key, and
        /// Dispose deletes the whole tree.
        /// </summary>
        private const string ProductKey = @"SOFTWARE\solsarix\solsarix Add-in Suite";
        /// <summary>
        /// The downloaded setup and Setup.log land in this folder, and setupLog only appears once
        /// the setup has actually run.
        /// </summary>
        private static readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solsarix", "solsarix Add-in Suite");
        private static readonly string setupLog = Path.Combine(folder, "Setup.log");
        /// <summary>
        /// Each test instance gets its own server on a port FreePort reports as unused.
        /// </summary>
        private readonly SolsarixServer server = new SolsarixServer("http://localhost:" + SolsarixServer.FreePort() + "/");

        public UpdaterTests()
        {
            Directory.CreateDirectory(folder); // made by the suite's setup
            // Old files are removed so that the later File.Exists checks can only be satisfied by
            // this test's own download and setup run.
            File.Delete(setupLog);
            File.Delete(Path.Combine(folder, Settings.Default.SetupFilename));
            this.server.Start();
            // Settings.Default is shared by the whole process, so each test resets the URL here
            // before some tests point it elsewhere.
            Settings.Default["DownloadUrl"] = this.server.BaseUrl + "Updates";
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
            this.server.Dispose();
        }

        private static void Install(string version)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ProductKey)) key.SetValue("Version", version);
        }

        /// <summary>
        /// Controls.Find searches nested containers too, and indexing the first match means a
        /// missing name throws rather than yielding null.
        /// </summary>
        private static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        [Fact]
        public void WithoutInstalledVersionNothingIsDownloaded()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
            using (var updater = new Updater())
            {
                Assert.Equal("solsarix Add-in Suite Version Not Found", Find(updater, "lblInstallerVersion").Text);
                Assert.False(Find(updater, "btnUpdate").Enabled);
            }
            // With no version to compare, the updater must not even request the update list.
            Assert.DoesNotContain(this.server.Requests, r => r.Contains("/Updates/"));
        }

        [Theory]
        [InlineData("4.0.5.0", "A new version of the solsarix Add-in Suite is available.", true)]
        [InlineData("4.1.0.0", "solsarix Add-in Suite is up to date.", false)] // covered, New not newer
        [InlineData("5.0.0.0", "solsarix Add-in Suite is up to date.", false)] // no entry covers it
        public void UpdateListDecidesWhetherANewVersionIsOffered(string installed, string status, bool canUpdate)
        {
            Install(installed);
            using (var updater = new Updater())
            {
                Assert.Equal("solsarix Add-in Suite Version " + installed, Find(updater, "lblInstallerVersion").Text);
                Assert.Equal(status, Find(updater, "lblStatus").Text);
                Assert.Equal(canUpdate, Find(updater, "btnUpdate").Enabled);
            }
            Assert.Contains("GET /Updates/Updates.xml", this.server.Requests);
        }

        [Fact]
        public void AFailedUpdateCheckIsNotShownAsUpToDate()
        {
            Install("4.0.5.0");
            // The server has no such folder, so the list request fails, and the status must report
            // that instead of claiming the suite is up to date.
            Settings.Default["DownloadUrl"] = this.server.BaseUrl + "Updates/Missing";
            using (var updater = new Updater())
            {
                Assert.Equal("solsarix Add-in Suite could not check for updates.", Find(updater, "lblStatus").Text);
                Assert.False(Find(updater, "btnUpdate").Enabled);
            }
        }

        // Runs the Updater as Main does; a timer answers the dialogs as a user would. For "Download"
        // the setup is fetched from a listener that never answers, so Cancel meets a running download;
        // "404" fetches it from a release folder the server does not have.
        [Theory]
        [InlineData(null)]
        [InlineData("ClosePrograms")]
        [InlineData("Download")]
        [InlineData("404")]
        public void UpdateNowDownloadsAsksAndStartsTheSetup(string cancelIn)
        {
            Install("4.0.5.0");
            // Port 0 lets the system pick a free port. The listener accepts connections but never
            // reads or replies, so a download from it stays in progress.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            bool closedByTest = false;
            int idle = 0, busy = 0;
            using (var updater = new Updater())
            using (var timer = new Timer { Interval = 100 })
            {
                if (cancelIn == "Download") Settings.Default["DownloadUrl"] = "http://localhost:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/Updates";
                if (cancelIn == "404") Settings.Default["DownloadUrl"] = this.server.BaseUrl + "Updates/Missing";
                // BeginInvoke defers the click until Shown has returned and ShowDialog's message
                // loop is running, so the dialogs the click opens run inside that loop.
                updater.Shown += (s, e) => updater.BeginInvoke((Action)(() => ((Button)Find(updater, "btnUpdate")).PerformClick()));
                // This WinForms timer ticks on the UI thread every 100 ms, even while a nested
                // modal dialog is open, so it can press buttons as a user would.
                timer.Tick += (s, e) =>
                {
                    // LastOrDefault picks the most recently opened Download or ClosePrograms form,
                    // or null when neither is open.
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f is Download || f is ClosePrograms);
                    if (dialog is ClosePrograms) ((Button)Find(dialog, cancelIn == "ClosePrograms" ? "btnCancel" : "btnOK")).PerformClick();
                    else if (dialog is Download && cancelIn == "Download") ((Button)Find(dialog, "btnCancel")).PerformClick();
                    // This is a watchdog. The counters are never reset, so 31 ticks without a
                    // dialog (about 3 s in total) or 301 ticks with one (about 30 s) end the run
                    // by cancelling the updater. closedByTest records that the updater did not
                    // exit by itself.
                    if (dialog == null ? ++idle > 30 : ++busy > 300) { closedByTest = true; dialog?.Close(); ((Button)Find(updater, "btnCancel")).PerformClick(); }
                };
                timer.Start();
                updater.ShowDialog();
            }
            silent.Stop();
            // Only the uncancelled run waits, up to 100 × 100 ms, because the setup log may appear
            // after ShowDialog has returned.
            for (int i = 0; i < 100 && cancelIn == null && !File.Exists(setupLog); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(cancelIn == null, !closedByTest); // the updater exits by itself only after starting the setup
            Assert.Equal(cancelIn == null, File.Exists(setupLog));
            // A cancel at ClosePrograms comes after the download has finished, so the setup file
            // stays. A cancelled or failed download leaves no file.
            Assert.Equal(cancelIn == null || cancelIn == "ClosePrograms", File.Exists(Path.Combine(folder, Settings.Default.SetupFilename)));
        }
    }
}
