/*
 * Drives solsarix Local's tray menu and incoming-call screen pop inside the test process. Each
 * test clicks a context-menu item by its exact text, including the ampersand access key, then
 * checks the window, file line or child process that item should produce. The constructor logs the
 * shared LocalFixture in on E1 and hands the result to InProcess.Setup, so every test runs against
 * a logged-in Program whose NotificationIcon, options form and currentPopups already exist.
 * Dialogs are answered through InProcess.Answer, which reads their controls and closes them so
 * that no window is left for the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using solsarix.Local;
using solsarix.Phones;
using solsarix.Local.Forms;
using Xunit;

namespace solsarix.Tests.Local
{
    /// <summary>The tray menu's items and the incoming-call screen pop of solsarix Local, in this process.</summary>
    public class TrayTests : IClassFixture<LocalFixture>
    {
        private readonly LocalFixture local;

        public TrayTests(LocalFixture local)
        {
            this.local = local;
            // xUnit builds a new instance for every test, so this login runs before each test
            // against the same shared fixture.
            InProcess.Setup(local.Login(LocalFixture.Alice, LocalFixture.AlicePassword, LocalFixture.E1));
        }

        private static void Click(string item)
        {
            // Single throws when no item, or more than one item, has this text, so a renamed or
            // duplicated menu entry fails here instead of clicking the wrong item.
            Program.NotificationIcon.ContextMenu.MenuItems.Cast<MenuItem>().Single(i => i.Text == item).PerformClick();
        }

        [Fact]
        public void OptionsOpensTheOptionsDialog()
        {
            Click("&Options");
            // InProcess.Until returns false if the condition never becomes true, and Assert.True
            // turns that into a failure.
            Assert.True(InProcess.Until(() => Program.options.Visible));
            // The form is hidden rather than closed, which keeps the Program.options instance for
            // later tests.
            Program.options.Hide();
        }

        [Fact]
        public void ViewLogShowsTheLogFile()
        {
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solsarix", "solsarix Add-in Suite", "Log.txt");
            // The directory is created first because the log may not exist yet on a fresh machine.
            Directory.CreateDirectory(Path.GetDirectoryName(log));
            // A fresh GUID means the assertion can only pass if the viewer shows this run's
            // appended line.
            string line = "View Log test " + Guid.NewGuid();
            File.AppendAllText(log, line + Environment.NewLine);
            string shown = null;
            // Answer waits for the window with this title, copies txtLog's text and closes the
            // window; the click is passed in as the action that makes the window appear.
            InProcess.Answer("solsarix Local Log", viewer => { shown = InProcess.Find<TextBox>(viewer, "txtLog").Text; viewer.Close(); }, () => Click("View &Log"));
            Assert.Contains(line, shown);
        }

        [Fact]
        public void ViewHelpHandsTheHelpFileToTheViewer()
        {
            string helpLog = Path.Combine(local.DataHome, "help-inprocess.log");
            // Both variables are set in this process, so the help viewer that Local starts
            // inherits them: the script at this path runs in place of a real viewer, and helpLog
            // is where its output is expected.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Path.Combine(LocalFixture.Root, "stubs", "helpviewer", "help-viewer"));
            Environment.SetEnvironmentVariable("SOLSARIX_HELP_LOG", helpLog);
            Click("View &Help");
            // The test passes once a line containing help.chm appears in that log.
            Assert.True(LocalFixture.WaitForLine(helpLog, "help.chm"));
        }

        [Fact]
        public void AboutShowsTheAssemblyTitleDescriptionAndVersion()
        {
            string[] shown = null;
            InProcess.Answer("About solsarix Local", about =>
            {
                shown = new[] { "lblTitle", "lblDescription", "lblVersion" }.Select(n => InProcess.Find<Label>(about, n).Text).ToArray();
                about.Close();
            }, () => Click("&About solsarix Local"));
            // The expected version comes from the Program assembly itself, so the check follows
            // whatever version the build stamps.
            Assert.Equal(new[] { "solsarix Local", "Connects the solsarix Add-in Suite (Word, Outlook) and phone calls to the solsarix web service.", "Version " + typeof(Program).Assembly.GetName().Version }, shown);
        }

        [Fact]
        public void CheckForUpdatesStartsTheUpdaterBesideTheExe()
        {
            // The updater must sit beside Program's assembly, because that is where the menu item
            // starts it from.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "solsarix.Addin.Update.exe")));
            Click("Check For &Updates");
            // The test waits for the updater's top-level window, passing 30 as WaitForWindow's
            // limit.
            Assert.True(LocalFixture.WaitForWindow("solsarix Add-in Suite Updater", 30));
            uint pid;
            // The window handle leads to the owning process id, and that process is killed so no
            // updater outlives the test.
            LocalFixture.GetWindowThreadProcessId(LocalFixture.FindWindow(null, "solsarix Add-in Suite Updater"), out pid);
            System.Diagnostics.Process.GetProcessById((int)pid).Kill();
        }

        [Fact]
        public void AScreenPopListsAtMostFiveRecordsPerTypeNewestNoteFirstAndStacks()
        {
            // Each ShowScreenPop appends its popup to Program.currentPopups, so Last.Value taken
            // right after a call is that call's popup.
            InProcess.Call("ShowScreenPop", new CallInfo { PhoneNumber = "555-010-0199" });
            CallPopup first = Program.currentPopups.Last.Value;
            InProcess.Call("ShowScreenPop", new CallInfo { PhoneNumber = "555-010-0101" });
            CallPopup second = Program.currentPopups.Last.Value;
            try
            {
                Assert.Equal("555-010-0199", first.PhoneNumber);
                // The expected order is exact, so the test also pins how records are sorted within
                // the popup.
                Assert.Equal(new[] { "Una Usher", "Tom Tester", "Sue Sample", "Mary Major", "John Roe", "Carl Client" }, first.AboutItems.Select(i => i.Name));
                // The first popup's bottom sits 5 pixels above the virtual screen's bottom, and
                // the next popup stacks 3 pixels above it. For example, a first popup with Top 800
                // puts the second popup's Bottom at 797.
                Assert.Equal(SystemInformation.VirtualScreen.Height - 5, first.TargetRectangle.Bottom);
                Assert.Equal(first.TargetRectangle.Top - 3, second.TargetRectangle.Bottom);
                Assert.Equal("Jane Doe", second.AboutItems.Single().Name);
            }
            finally
            {
                // The popups are closed in finally so a failed assertion leaves none behind. The
                // check after it relies on closing removing each popup from currentPopups.
                first.Close();
                second.Close();
            }
            Assert.Empty(Program.currentPopups);
        }

        [Fact]
        public void AScreenPopWithoutAMatchShowsTheWarningBubble()
        {
            // A number with no match adds no popup; the warning bubble with this text appears
            // instead.
            InProcess.Call("ShowScreenPop", new CallInfo { PhoneNumber = "555-099-9999" });
            Assert.Empty(Program.currentPopups);
            Assert.True(InProcess.WaitForWindow("solsarix Local was unable to retrieve information about the incoming phone call."));
        }
    }
}
