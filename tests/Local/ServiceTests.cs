/*
 * Calls each operation of Local's AddinService through the client proxy over net.tcp. One
 * LocalFixture is shared by the class, so its server, saved login and data folder carry over
 * between tests. Each test opens and disposes its own client. Results are checked in the values
 * returned and in what the fixture's server recorded, and tray bubbles are found by their window
 * text.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Enums;
using Xunit;

namespace solsarix.Tests.Local
{
    /// <summary>Every operation of Local's AddinService, called through the proxy over net.tcp as the add-ins call it.</summary>
    public class ServiceTests : IClassFixture<LocalFixture>
    {
        private readonly LocalFixture local;

        public ServiceTests(LocalFixture local)
        {
            this.local = local;
        }

        [Fact]
        public void CurrentClientAndLoginInfoAreTheSavedLogin()
        {
            using (var client = local.Client())
            {
                ClientInfo info = client.GetCurrentClientInfo();
                Assert.Equal(local.Server.WebServiceUrl, info.WebServiceURL);
                // AvailableInternalEntities is keyed by entity ID and maps to the entity's display
                // name.
                Assert.Equal("QA Healthcare", info.AvailableInternalEntities[LocalFixture.E2]);
                LoginCredentials login = client.GetCurrentLoginInfo();
                Assert.Equal(LocalFixture.Alice, login.UserName);
                Assert.Equal(LocalFixture.E1, login.EntityID);
            }
        }

        [Fact]
        public void VerifyServiceConnectionAndLoginAcceptsTheSavedLogin()
        {
            using (var client = local.Client())
                Assert.True(client.VerifyServiceConnectionAndLogin());
        }

        [Theory]
        [InlineData("ALICE@solsarix.example", true)]
        [InlineData("alice@other.example", false)]
        public void LoginEmailIsComparedWithTheDefaultSmtpEmail(string smtp, bool same)
        {
            // The comparison ignores letter case; a mismatch returns false and also shows a bubble
            // naming both addresses.
            using (var client = local.Client())
                Assert.Equal(same, client.VerifyLoginEmailIsDefaultSMTPEmail(smtp));
            if (!same)
                Assert.True(LocalFixture.WaitForWindow("The email you are logging in with (alice@solsarix.example) is different from your default SMTP email (alice@other.example). This may cause problems when sending email from solsarix. Please contact your IT support or click here to update your login information."));
        }

        [Theory]
        [InlineData("Jane.Doe@mail.example", AboutTypes.Candidate, "1001")]
        [InlineData("carl@client.example", AboutTypes.Contact, "2001")]
        [InlineData("nobody@mail.example", null, null)]
        public void CheckEmailFindsTheRecordOfAnAddress(string email, AboutTypes? type, string id)
        {
            using (var client = local.Client())
            {
                // An address the server does not know yields null, so both the ID and the type
                // read through ?. come out null.
                SimpleAboutItem item = client.CheckEmail(email);
                Assert.Equal(id, item?.ReferenceID);
                Assert.Equal(type, item?.AboutType);
            }
        }

        [Fact]
        public void UploadsReachTheServer()
        {
            string file = Path.Combine(local.DataHome, "cv.txt");
            File.WriteAllText(file, "curriculum vitae");
            using (var client = local.Client())
            {
                string stored = client.UploadFile(file);
                Assert.EndsWith("_cv.txt", stored);
                string temp = client.UploadTempFile(file);
                Assert.EndsWith(".txt", temp);
                string body = client.UploadTempFileBody("mail body");
                Assert.EndsWith("_tempfile.txt", body);
            }
            var uploads = local.Server.Uploads;
            // Only the last three uploads are compared, because the shared server keeps those of
            // earlier tests.
            Assert.Equal(new[] { "curriculum vitae", "curriculum vitae", "mail body" }, uploads.Skip(uploads.Count - 3).Select(u => System.Text.Encoding.UTF8.GetString(u.Content)));
            // The source file stays in place, and nothing is left behind in the Temporary folder
            // under DataHome.
            Assert.True(File.Exists(file));
            Assert.Empty(Directory.GetFiles(Path.Combine(local.DataHome, "solsarix", "solsarix Add-in Suite", "Temporary")));
        }

        [Fact]
        public void AnUploadedAttachmentComesBack()
        {
            string file = Path.Combine(local.DataHome, "mail.eml");
            File.WriteAllText(file, "Subject: hello");
            using (var client = local.Client())
            {
                // TypeID 2 comes back with the type name "E-mail"; ReferenceID returns as a long,
                // hence 1001L in the comparison.
                Guid id = client.UploadAttachment(file, new SimpleAttachment { TypeID = 2, Name = "Mail", Description = "from Outlook", AboutTypeID = 1, ReferenceID = 1001 });
                Assert.NotEqual(Guid.Empty, id);
                SimpleAttachment back = client.GetAttachment(id);
                Assert.Equal(new object[] { id, "Mail", "from Outlook", 1, 1001L, 2, "E-mail" }, new object[] { back.AttachmentID, back.Name, back.Description, back.AboutTypeID, back.ReferenceID, back.TypeID, back.TypeName });
                // An unknown ID gives null rather than an exception.
                Assert.Null(client.GetAttachment(Guid.NewGuid()));
            }
        }

        [Fact]
        public void SnippetsOfTheEntityAreListed()
        {
            using (var client = local.Client())
                Assert.Equal(new[] { "Greeting", "Signature" }, client.GetSnippets().Select(s => s.Name).OrderBy(n => n));
        }

        [Theory]
        [InlineData("AddNote", true)]
        [InlineData("Teleport", false)]
        public void SupportsFeatureAsksThePluginCapabilities(string feature, bool supported)
        {
            using (var client = local.Client())
                Assert.Equal(supported, client.SupportsFeature(feature));
        }

        [Fact]
        public void NoteActionsAreNamedWithTheirIds()
        {
            using (var client = local.Client())
                Assert.Contains(client.GetNoteActions(), p => p.Key == "E-mail Sent" && p.Value == "11");
        }

        [Fact]
        public void AddNoteStoresTheBodyWithoutMarkup()
        {
            using (var client = local.Client())
                Assert.True(client.AddNote("1", "1001", "11", "<p>Sent the <b>offer</b></p> a<b"));
            Assert.Equal("Sent the offer ab", local.Server.Notes.Last().Body);
        }

        [Fact]
        public void AddNoteWithAnUnknownActionFailsWithABubble()
        {
            // The note count is taken first, because the shared server holds notes from other
            // tests; an unknown action must add none.
            int notes = local.Server.Notes.Count;
            using (var client = local.Client())
                Assert.False(client.AddNote("1", "1001", "99", "text"));
            Assert.Equal(notes, local.Server.Notes.Count);
            Assert.True(LocalFixture.WaitForWindow("Unknown note action 99. "));
        }

        [Fact]
        public void OpenSolsarixPageOpensTheRecruiterPageUnderTheBaseUrl()
        {
            // BaseUrl already ends with a slash and the page path brings its own, so the expected
            // address has two slashes before Recruiter.
            string url = local.Server.BaseUrl + "/Recruiter/?op1=contact&op2=view&op3=2001&op4=tab%3dnotes";
            string log = local.ExpectPage(url);
            using (var client = local.Client())
                client.OpenSolsarixPage("Contact", "view", "2001", "tab=notes");
            Assert.True(LocalFixture.WaitForLine(log, url), LocalFixture.Read(log));
        }

        [Fact]
        public void ShowNotificationBubbleShowsTheMessage()
        {
            using (var client = local.Client())
                client.ShowNotificationBubble(ToolTipIcon.Info, "Bubble from the add-in");
            Assert.True(LocalFixture.WaitForWindow("Bubble from the add-in"));
            // Its 5 s timeout closes it only on the tray icon's thread, whose message loop paints it too.
            Assert.True(LocalFixture.WaitForWindow("Bubble from the add-in", 15, gone: true));
        }

        [Fact]
        public void ACallAfterTheSessionWasDroppedSignsInAgain()
        {
            using (var client = local.Client())
            {
                Assert.NotNull(client.CheckEmail("jane.doe@mail.example"));
                // ExpireSessions drops the server's sessions, so the second lookup is rejected
                // first and must succeed after Local signs in again.
                local.Server.ExpireSessions();
                Assert.Equal("1001", client.CheckEmail("jane.doe@mail.example").ReferenceID);
            }
        }
    }
}
