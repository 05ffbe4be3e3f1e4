/*
 * Runs the Word add-in's ribbon jobs end to end and checks what they do. Each test makes a fresh
 * folder of documents with Docs. Some tests also upload an attachment through a Local client, so
 * that a file whose name starts with that attachment's ID counts as linked. The test then drives a
 * Word host process by text commands and checks its printed output, the uploads and attachments
 * the server recorded, or the pages that were opened. The fixture is shared by the whole class, so
 * the server's collections keep growing; tests count them first and look only past that count.
 */
using System;
using System.IO;
using System.Linq;
using solsarix.Addin.Common.DataModels;
using solsarix.Tests.Local;
using Xunit;

namespace solsarix.Tests.Word
{
    /// <summary>The ribbon jobs of the Word add-in, in the stand-in Word, with Local (logged in as alice, E1) and the server stand-in.</summary>
    public class WordTests : IClassFixture<LocalFixture>
    {
        /// <summary>
        /// One instance serves every test in the class, so anything stored on its server carries
        /// over from test to test.
        /// </summary>
        private readonly LocalFixture local;

        public WordTests(LocalFixture local)
        {
            this.local = local;
        }

        /// <summary>A folder of documents (each holding its own name as text) in Local's data home.</summary>
        internal static string Docs(LocalFixture local, params string[] names)
        {
            // A new GUID subfolder per call keeps each test's files apart; the "N" format gives 32
            // hex digits with no hyphens.
            var dir = Directory.CreateDirectory(Path.Combine(local.DataHome, "docs", Guid.NewGuid().ToString("N"))).FullName;
            foreach (var name in names)
                File.WriteAllText(Path.Combine(dir, name), "Text of " + name);
            return dir;
        }

        /// <summary>An attachment uploaded through Local, as one made earlier in solsarix.</summary>
        private SimpleAttachment Uploaded(string dir)
        {
            // Name, Description and the type later appear in the ribbon tooltip and in the
            // current-attachment dialog.
            var att = new SimpleAttachment { TypeID = 1, Name = "Jane Doe resume", Description = "From the job fair", AboutTypeID = 1, ReferenceID = 1001 };
            var file = Path.Combine(dir, "cv.txt");
            File.WriteAllText(file, "Jane Doe CV");
            using (var client = local.Client())
                att.AttachmentID = client.UploadAttachment(file, att);
            // Linked file names are built from this ID, so an empty one would leave the later
            // tests checking nothing.
            Assert.NotEqual(Guid.Empty, att.AttachmentID);
            return att;
        }

        [Theory]
        [InlineData("other.txt")]
        [InlineData("00000000-0000-0000-0000-00000000abcd.txt")] // a GUID the server doesn't know
        public void ADocumentNamedByAnAttachmentIsShownAsTheCurrentAttachment(string other)
        {
            var dir = Docs(local, other);
            var att = Uploaded(dir);
            // Starting the file name with the attachment ID is what makes the document linked; the
            // assertions show that text after the space is accepted.
            var linked = att.AttachmentID + " Jane Doe.txt";
            File.WriteAllText(Path.Combine(dir, linked), "CV");

            // The linked document is the active one first. Each wait lets the add-in finish its
            // attachment lookup before the next ribbon dump.
            var output = WordHostProcess.Run(local, dir, new[] { other, linked }, "wait 2000", "ribbon", "switch " + other, "wait 2000", "ribbon");
            // Everything before the switch command is the first ribbon dump, so the assertions on
            // before describe the linked document only.
            var before = output.Substring(0, output.IndexOf("> switch"));
            // The tooltip is name, type in parentheses, upload date, a blank line, then the
            // description. In the regex, \\\\n matches a literal backslash-n in the printed
            // output, not a line break.
            Assert.Matches("btnCurrentAttachment: enabled image=\\S+ tip=\"Jane Doe resume \\(Resume\\)\\\\nUploaded on \\S+\\\\n\\\\nFrom the job fair\"", WordHostProcess.Control(before, "btnCurrentAttachment"));
            // New Candidate is disabled while a linked document is active, and is enabled again
            // once the other document is active.
            Assert.StartsWith("btnNewCandidate: disabled", WordHostProcess.Control(before, "btnNewCandidate"));
            Assert.Contains("tip=\"Save and upload this document as a new version of this attachment.\"", WordHostProcess.Control(before, "btnAddToExisting"));

            // After the switch the current-attachment button stays enabled but is hidden.
            Assert.StartsWith("btnCurrentAttachment: enabled hidden", WordHostProcess.Control(output, "btnCurrentAttachment"));
            Assert.StartsWith("btnNewCandidate: enabled", WordHostProcess.Control(output, "btnNewCandidate"));
        }

        [Fact]
        public void AnUnknownDocumentActiveAfterALinkedOneHasNoCurrentAttachmentAndAddsNoVersionToIt()
        {
            var unknown = "00000000-0000-0000-0000-00000000abcd.txt";
            var dir = Docs(local, unknown);
            var linked = Uploaded(dir).AttachmentID + " Jane Doe.txt";
            File.WriteAllText(Path.Combine(dir, linked), "CV");
            // This count is compared at the end to prove that no new version was added to the
            // linked attachment.
            int versions = local.Server.Attachments.Count;
            // The add-attachment page opening shows that the click was handled as if the document
            // were unlinked.
            using (var pages = new UploadPages(local, name => local.Server.BaseUrl + "/Recruiter/?op1=general&op2=addattachment&op3=&op4=FromFile%3d" + name))
            using (var word = new WordHostProcess(local, dir, linked, unknown))
            {
                // Back to the unknown one from the linked one, Add to Existing is clicked before its lookup has answered.
                var output = word.Send("wait 2000", "ribbon", "switch " + linked, "switch " + unknown, "click btnAddToExisting");
                // The unknown document must not inherit the linked one's current attachment, even
                // though its own lookup has not answered yet.
                Assert.StartsWith("btnCurrentAttachment: enabled hidden", WordHostProcess.Control(output, "btnCurrentAttachment"));
                Assert.True(pages.Opened());
            }
            Assert.Equal(versions, local.Server.Attachments.Count);
        }

        [Theory]
        [InlineData("btnNewCandidate", "candidate")]
        [InlineData("btnNewPosition", "position")]
        public void NewRecordUploadsTheDocumentAndOpensTheNewPage(string button, string type)
        {
            var dir = Docs(local, "resume.txt");
            // Uploads are counted first so that Skip(uploads).Single() below fails unless exactly
            // one new upload happened.
            int uploads = local.Server.Uploads.Count;
            using (var pages = new UploadPages(local, name => local.Server.BaseUrl + "/Recruiter/?op1=" + type + "&op2=new&op3=&op4=FromFile%3d" + name))
            using (var word = new WordHostProcess(local, dir, "resume.txt"))
            {
                word.Send("click " + button);
                Assert.True(pages.Opened());
            }
            var upload = local.Server.Uploads.Skip(uploads).Single();
            Assert.Equal("Text of resume.txt", System.Text.Encoding.UTF8.GetString(upload.Content));
            // The add-in leaves temp.docx in its Temporary folder under the data home.
            Assert.True(File.Exists(Path.Combine(local.DataHome, "solsarix", "solsarix Add-in Suite", "Temporary", "temp.docx")));
        }

        [Theory]
        [InlineData("OK", 14)]
        [InlineData("Cancel", 11)]
        public void ADocumentInCompatibilityModeIsNotUploaded(string answer, int modeAfter)
        {
            var dir = Docs(local, "old.doc");
            int uploads = local.Server.Uploads.Count;
            // The dialog answer decides the mode printed by docs: OK gives 14 and Cancel leaves
            // 11. Either way nothing is uploaded.
            var output = WordHostProcess.Run(local, dir, new[] { "old.doc" }, "click btnNewCandidate", "dialog " + answer, "wait 1000", "docs");
            Assert.Contains("dialog \"solsarix Word Plugin\": This document is currently in Compatibility Mode.", output);
            Assert.Contains("* old.doc (compatibility mode " + modeAfter + ")", output);
            Assert.Equal(uploads, local.Server.Uploads.Count);
        }

        [Fact]
        public void AddToExistingOnALinkedDocumentUploadsANewVersion()
        {
            var dir = Docs(local);
            var att = Uploaded(dir);
            var linked = att.AttachmentID + ".txt";
            File.WriteAllText(Path.Combine(dir, linked), "CV, second edition");
            // Here the check goes through Attachments rather than Uploads, because a linked
            // document is saved as a new version of its attachment.
            int versions = local.Server.Attachments.Count;
            using (var word = new WordHostProcess(local, dir, linked))
            {
                word.Send("wait 2000", "click btnAddToExisting");
                // The success message box is the only signal that the upload finished, so the test
                // waits for a window with that title, passing 20.
                Assert.True(LocalFixture.WaitForWindow("\"Jane Doe resume\" was successfully upload and updated.", 20));
            }
            // The new version keeps the original attachment's name but holds the document's
            // current text.
            var version = local.Server.Attachments.Skip(versions).Single();
            Assert.Equal("Jane Doe resume", version.Name);
            Assert.Equal("CV, second edition", System.Text.Encoding.UTF8.GetString(version.Content));
        }

        [Fact]
        public void AddToExistingOnAnUnlinkedDocumentUploadsItAndOpensTheAddAttachmentPage()
        {
            var dir = Docs(local, "letter.txt");
            int uploads = local.Server.Uploads.Count;
            using (var pages = new UploadPages(local, name => local.Server.BaseUrl + "/Recruiter/?op1=general&op2=addattachment&op3=&op4=FromFile%3d" + name))
            using (var word = new WordHostProcess(local, dir, "letter.txt"))
            {
                word.Send("click btnAddToExisting");
                Assert.True(pages.Opened());
            }
            // An unlinked document is uploaded as-is, and the add-attachment page is opened with
            // the uploaded file's name.
            Assert.Equal("Text of letter.txt", System.Text.Encoding.UTF8.GetString(local.Server.Uploads.Skip(uploads).Single().Content));
        }

        [Fact]
        public void DashboardOpensTheDashboardPage()
        {
            var url = local.Server.BaseUrl + "/Recruiter/?op1=dashboard&op2=&op3=&op4=";
            // The expected page is registered before the click so that its opening cannot be
            // missed.
            var pages = local.ExpectPage(url);
            using (var word = new WordHostProcess(local, Docs(local, "resume.txt"), "resume.txt"))
            {
                word.Send("click btnDashboard");
                Assert.True(LocalFixture.WaitForLine(pages, url, 20));
            }
        }

        [Fact]
        public void SettingsShowsTheClientAndTheUser()
        {
            var output = WordHostProcess.Run(local, Docs(local, "resume.txt"), new[] { "resume.txt" }, "click btnSettings", "dialog OK");
            // The settings dialog lists the base URL, the web service URL and the logged-in user,
            // each separated by a literal backslash-n.
            Assert.Contains("dialog \"solsarix Word Plugin Settings\": solsarix URL: " + local.Server.BaseUrl + "\\nWeb service: " + local.Server.WebServiceUrl +
                "\\nLogged in as: " + LocalFixture.Alice + " [OK]", output);
        }

        [Fact]
        public void CurrentAttachmentShowsItsDetails()
        {
            var dir = Docs(local);
            var linked = Uploaded(dir).AttachmentID + ".txt";
            File.WriteAllText(Path.Combine(dir, linked), "CV");
            var output = WordHostProcess.Run(local, dir, new[] { linked }, "wait 2000", "click btnCurrentAttachment", "dialog OK");
            Assert.Matches("dialog \"solsarix Word Plugin\": You are editing a current attachment:\\\\n\\\\nJane Doe resume \\(Resume\\)\\\\nUploaded on \\S+\\\\n\\\\nFrom the job fair \\[OK\\]", output);
        }

        [Fact]
        public void PickingASnippetInsertsItAtANewBookmark()
        {
            var dir = Docs(local, "letter.txt");
            // The gallery is listed first, and the wait lets its thumbnails load before the ribbon
            // dump. The snippet is then picked and the document text is dumped.
            var output = WordHostProcess.Run(local, dir, new[] { "letter.txt" }, "gallery galSnippets", "wait 3000", "ribbon", "pick galSnippets Greeting", "text");
            Assert.Contains("  item \"Greeting\" image=16x16", output);
            Assert.Contains("  item \"Signature\" image=Snippets", output);
            // The Signature item's image comes from the server, so a thumbnail request must have
            // been made.
            Assert.Contains(local.Server.Requests, r => r.StartsWith("GET /Snippets/thumbnail.png"));
            const string html = "<!DOCTYPE html><p>Dear candidate,</p><p>thank you for your interest in <b>QA Staffing</b>.</p>";
            // The snippet's HTML is inserted in front of the existing text, and the same HTML
            // becomes the content of Bookmark0.
            Assert.Contains("document letter.txt: " + html + "Text of letter.txt", output);
            Assert.Contains("bookmark Bookmark0: " + html, output);
        }
    }
}
