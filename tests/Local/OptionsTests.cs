/*
 * Drives the Options dialog inside the test process through the InProcess helpers, sharing one
 * LocalFixture and its server across the class. Open shows a dialog from InProcess.Setup and fills
 * the URL and login fields. Validate clicks Validate and waits until the loading picture hides,
 * which marks the end of the background check. Valid reads the two result labels. Results are read
 * from the controls and from Settings.Default, which holds what the dialog saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using solsarix.Local;
using solsarix.Local.Forms;
using solsarix.Local.Properties;
using solsarix.Stubs;
using Xunit;

namespace solsarix.Tests.Local
{
    /// <summary>The Options dialog of solsarix Local (in this process) against the server stand-in.</summary>
    public class OptionsTests : IClassFixture<LocalFixture>
    {
        private readonly LocalFixture local;

        public OptionsTests(LocalFixture local)
        {
            this.local = local;
        }

        private Options Open(bool overrideUrls, string user, string password)
        {
            // Fields are set after the form becomes visible. ckbOverrideURLs decides whether the
            // typed URLs are used as entered or client discovery picks them.
            Options options = InProcess.Setup(null);
            options.Show();
            InProcess.Until(() => options.Visible);
            InProcess.Find<CheckBox>(options, "ckbOverrideURLs").Checked = overrideUrls;
            InProcess.Find<TextBox>(options, "txtBaseURL").Text = local.Server.BaseUrl;
            InProcess.Find<TextBox>(options, "txtWebServiceURL").Text = local.Server.WebServiceUrl;
            InProcess.Find<TextBox>(options, "txtUsername").Text = user;
            InProcess.Find<TextBox>(options, "txtPassword").Text = password;
            return options;
        }

        private static void Validate(Options options)
        {
            InProcess.Find<Button>(options, "btnValidate").PerformClick();
            // picLoading stays visible while validation runs; the assert fails if it is still
            // showing when Until gives up.
            Assert.True(InProcess.Until(() => !InProcess.Find<PictureBox>(options, "picLoading").Visible));
        }

        private static bool Valid(Options options)
        {
            // Both labels are checked, because a valid result must show one and hide the other.
            return InProcess.Field<Label>(options, "lblLoginValid").Visible && !InProcess.Field<Label>(options, "lblLoginInvalid").Visible;
        }

        /// <summary>
        /// The mixed-case address checks that discovery matches the login whatever its letter case.
        /// </summary>
        [Theory]
        [InlineData(LocalFixture.Alice)]
        [InlineData("alice@Solsarix.Example")]
        public void ClientDiscoveryValidatesAgainstTheQAEntry(string user)
        {
            // The QA entry of client discovery is http://localhost/RestServices: a stand-in on port 80 (or one already there).
            SolsarixServer port80 = null;
            // If port 80 cannot be bound, the test goes on in case a server already answers there;
            // only a server this test started is disposed.
            try { port80 = new SolsarixServer("http://localhost:80/"); port80.Start(); } catch (Exception) { port80 = null; }
            try
            {
                Options options = Open(false, user, LocalFixture.AlicePassword);
                Validate(options);
                Assert.True(Valid(options));
                // Discovery picked the QA entry. Its name and service URL are written to the
                // settings and to the text box, and its two entities fill the list.
                Assert.Equal("QA", Settings.Default.LoginCredentials.ClientInfo.ApplicationName);
                Assert.Equal("http://localhost/RestServices", InProcess.Find<TextBox>(options, "txtWebServiceURL").Text);
                Assert.Equal(2, InProcess.Find<ComboBox>(options, "ddlEntities").Items.Count);
            }
            finally
            {
                if (port80 != null) port80.Dispose();
            }
        }

        [Fact]
        public void OverriddenUrlsAreValidatedAsTyped()
        {
            Options options = Open(true, LocalFixture.Alice, LocalFixture.AlicePassword);
            Validate(options);
            // With the override on, validation first shows this notice and then checks the typed
            // URLs unchanged.
            Assert.True(InProcess.WaitForWindow("Client Discovery is disabled. Credentials will be validated against exactly what is entered for the URLs."));
            Assert.True(Valid(options));
            Assert.Equal(local.Server.WebServiceUrl, Settings.Default.LoginCredentials.ClientInfo.WebServiceURL);
            // The service's SSO providers became buttons.
            Assert.Equal(new[] { "Sign in with QA Identity" }, InProcess.Find<FlowLayoutPanel>(options, "flowLayoutPanelSSO").Controls.Cast<Control>().Select(c => c.Text));
        }

        [Fact]
        public void AWrongPasswordLeavesTheWarning()
        {
            Options options = Open(true, LocalFixture.Alice, "wrong");
            Validate(options);
            Assert.False(Valid(options));
            Assert.Null(Settings.Default.LoginCredentials.ClientInfo);
        }

        [Theory]
        [InlineData("", "alice-pass", "Login is not specified or invalid. Please specify Login.")]
        [InlineData("alice@solsarix.example", " ", "Password is not specified or invalid. Please specify Password.")]
        public void AnEmptyFieldIsNamedAndNothingIsSent(string user, string password, string message)
        {
            Options options = Open(true, user, password);
            // The request count is taken before the click. An empty login or a blank password is
            // caught locally, so the count must not change.
            int requests = local.Server.Requests.Count;
            string text = null;
            // Answer handles the modal message box titled "Cannot Validate Credentials" that the
            // click raises: it records the text and closes the box so the click returns.
            InProcess.Answer("Cannot Validate Credentials", box => { text = InProcess.MessageText(box); box.Close(); },
                () => InProcess.Find<Button>(options, "btnValidate").PerformClick());
            Assert.Equal(message, text);
            Assert.False(InProcess.Find<PictureBox>(options, "picLoading").Visible);
            Assert.Equal(requests, local.Server.Requests.Count);
        }

        [Theory]
        [InlineData(true, "solsarix Local was able to SUCCESSFULLY connect to the web service.")]
        [InlineData(false, "solsarix Local WAS NOT able to connect to the web service.")]
        public void TestUrlTellsWhetherTheServiceAnswers(bool reachable, string bubble)
        {
            Options options = Open(true, LocalFixture.Alice, LocalFixture.AlicePassword);
            InProcess.Find<TabControl>(options, "tabsAll").SelectedIndex = 1;
            // A free port with nothing listening makes the test fail. Tab 1 holds the URL fields
            // and the test buttons.
            if (!reachable) InProcess.Find<TextBox>(options, "txtWebServiceURL").Text = "http://localhost:" + SolsarixServer.FreePort() + "/RestServices";
            InProcess.Find<Button>(options, "btnTestWebServiceURL").PerformClick();
            Assert.True(InProcess.WaitForWindow(bubble));
        }

        [Fact]
        public void OpenBaseUrlOpensTheTypedUrl()
        {
            Options options = Open(true, LocalFixture.Alice, LocalFixture.AlicePassword);
            InProcess.Find<TabControl>(options, "tabsAll").SelectedIndex = 1;
            // The page opener first looks for a script named after the URL in the working folder,
            // so the folder is switched to one under DataHome before the click and restored
            // afterwards.
            string url = local.Server.BaseUrl + "solsarix", cwd = Directory.GetCurrentDirectory(), dir = Path.Combine(local.DataHome, "options");
            InProcess.Find<TextBox>(options, "txtBaseURL").Text = url;
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            try
            {
                string log = LocalFixture.ExpectPage(dir, url);
                InProcess.Find<Button>(options, "btnOpenBaseURL").PerformClick();
                Assert.True(LocalFixture.WaitForLine(log, url), LocalFixture.Read(log));
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
        }

        [Fact]
        public void OkWithAChosenEntitySavesItAndReloadsThePhoneSettings()
        {
            Options options = Open(true, LocalFixture.Alice, LocalFixture.AlicePassword);
            Validate(options);
            var entities = InProcess.Find<ComboBox>(options, "ddlEntities");
            // Items are KeyValuePair entries keyed by entity ID, so E2 is selected by its key.
            entities.SelectedItem = entities.Items.Cast<KeyValuePair<string, string>>().Single(p => p.Key == LocalFixture.E2);
            InProcess.Find<Button>(options, "btnOK").PerformClick();
            Assert.Equal(LocalFixture.E2, Settings.Default.LoginCredentials.EntityID);
            Assert.False(options.Visible);
            // OK saves the entity and reloads the phone settings for it, seen as a PhoneSettings
            // request under /Recruiter/E2/.
            Assert.Contains(local.Server.Requests, r => r.Contains("/Recruiter/" + LocalFixture.E2 + "/") && r.Contains("PhoneSettings"));

            // What was saved is what a restarted Local works with.
            string saved = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solsarix.Tests_*", SearchOption.AllDirectories)
                .Select(d => Path.Combine(d, "user.config")).Where(File.Exists).OrderBy(File.GetLastWriteTimeUtc).Last();
            // The newest user.config written by the test settings is copied over the separate
            // Local's config while it is stopped, so after Start it reads what the dialog saved.
            local.Stop();
            File.Copy(saved, local.UserConfig, true);
            local.Start();
            using (var client = local.Client())
            {
                Assert.Equal(LocalFixture.E2, client.GetCurrentLoginInfo().EntityID);
                Assert.Equal(2, client.GetCurrentClientInfo().AvailableInternalEntities.Count);
            }
        }

        [Fact]
        public void OkWithoutValidationRefuses()
        {
            Options options = Open(true, LocalFixture.Alice, LocalFixture.AlicePassword);
            string text = null;
            InProcess.Answer("solsarix", box => { text = InProcess.MessageText(box); box.Close(); },
                () => InProcess.Find<Button>(options, "btnOK").PerformClick());
            // Without a successful Validate, OK raises a message box and the dialog stays open.
            Assert.Equal("Please enter and validate your credentials.", text);
            Assert.True(options.Visible);
        }

        [Fact]
        public void CancelHides()
        {
            Options options = Open(true, LocalFixture.Alice, LocalFixture.AlicePassword);
            InProcess.Find<Button>(options, "btnCancel").PerformClick();
            Assert.False(options.Visible);
        }
    }
}
