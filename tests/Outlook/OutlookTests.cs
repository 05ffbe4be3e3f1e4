/*
 * Runs the Outlook add-in inside OutlookHostProcess, a host driven by text commands, against the
 * shared solsarix Local and its test server. Each test checks the host's printed output, the
 * stored properties of each mail, and what the server received. Commands given to Send run in
 * order: "select", "open" and "mark" set up the mail or text a button acts on, and "dialog ..."
 * answers come before the click that opens that dialog. Uploads and notes are read back from
 * local.Server, and pages a job opens are caught through LocalFixture.ExpectPage or
 * Word.UploadPages. Tests that stop Local restart it in finally, because the whole class shares
 * one fixture.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using solsarix.Tests.Local;
using Xunit;

namespace solsarix.Tests.Outlook
{
    /// <summary>
    /// The Outlook add-in's jobs, run in the stand-in Outlook (stubs/OutlookHost) against solsarix Local and the server
    /// stand-in. Inbox (stubs/OutlookHost/mails.xml): 1 Carl Client (contact 2001, an Exchange sender, resume.txt), 2 "Smith, Anna" (unknown,
    /// cv.txt + photo.png), 3 "Roe, John" (candidate 1002), 4 Paul Plain (unknown), 5 Jane Doe (candidate 1001, resume.txt + photo.png);
    /// 6 Mary Major (candidate 1003) arrives on "receive".
    /// </summary>
    public class OutlookTests : IClassFixture<LocalFixture>
    {
        private readonly LocalFixture local;

        public OutlookTests(LocalFixture local)
        {
            this.local = local;
        }

        private static string Upload(LocalFixture local)
        {
            // The newest upload is decoded as UTF-8, so this helper only suits text uploads; the
            // image test compares raw bytes instead.
            return Encoding.UTF8.GetString(local.Server.Uploads.Last().Content);
        }

        [Fact]
        public void StartUpCreatesTheCategoriesConnectsAndConnectDisconnectChangeTheRibbon()
        {
            using (var outlook = new OutlookHostProcess(local))
            {
                // Start-up output must show both categories created with their colours and a
                // ribbon in the connected state.
                Assert.Contains("categories: Candidate (olCategoryColorDarkBlue), Contact (olCategoryColorDarkRed)", outlook.Output);
                Assert.Contains("btnConnect hidden, btnDisconnect on", outlook.Output);

                // Disconnecting turns the record buttons off and swaps which of Connect and
                // Disconnect is shown.
                var output = outlook.Send("click btnDisconnect");
                Assert.Contains("btnOpenSolsarix off, btnConnect on, btnDisconnect hidden", output);
            }

            // Without Local the add-in starts unconnected, and Connect says Local is needed.
            local.Stop();
            try
            {
                using (var outlook = new OutlookHostProcess(local))
                {
                    Assert.Contains("btnOpenSolsarix off, btnConnect on", outlook.Output);
                    // The OK answer is queued first, because Connect shows the message that Local
                    // is required.
                    var output = outlook.Send("dialog ok", "click btnConnect");
                    Assert.Contains("requires solsarix Local to be running", output);

                    local.Start();
                    // WaitForLocal blocks until the restarted Local can be reached, so the
                    // following Connect does not run before Local is up.
                    OutlookHostProcess.WaitForLocal();
                    // The compose window is opened after connecting, so its ribbon reflects the
                    // connected service.
                    output = outlook.Send("click btnConnect", "compose carl@client.example Hi");
                    Assert.Contains("btnOpenSolsarix on, btnConnect hidden, btnDisconnect on", output);
                    // The service supports AddNote, so compose windows get their ribbon.
                    Assert.Contains("ribbon Microsoft.Outlook.Mail.Compose (solsarix): btnSendCreateNote on", output);
                }
            }
            finally
            {
                // Local is restarted only if an assertion failed while it was stopped, leaving the
                // shared fixture running for the next test.
                if (local.Process == null)
                    local.Start();
            }
        }

        /// <summary>
        /// Jobs whose only result is a page: each page's script (LocalFixture.ExpectPage) is where Local's Process.Start(url)
        /// runs it, so each job must open exactly its page. Paul Plain is unknown, Jane Doe is candidate 1001.
        /// </summary>
        [Fact]
        public void PageJobsOpenTheirPages()
        {
            // The page URLs are listed in click order, each under the server's /Recruiter/ path
            // with op1 to op4. The op4 values are URL-encoded key=value pairs, where %3d is '=',
            // %26 is '&' and %40 is '@'.
            var urls = new[] { "dashboard&op2=&op3=&op4=", "general&op2=addemail&op3=&op4=Email%3dpaul.plain%40nowhere.example",
                "contact&op2=new&op3=&op4=FirstName%3dPaul%26LastName%3dPlain%26Email%3dpaul.plain%40nowhere.example",
                "candidate&op2=new&op3=&op4=FirstName%3dPaul%26LastName%3dPlain%26Email%3dpaul.plain%40nowhere.example%26mode%3dquick",
                "candidate&op2=manage&op3=1001&op4=tiptrigger%3dbtnAddNewNote", "candidate&op2=manage&op3=1001&op4=tiptrigger%3dbtnAddNewScheduledItem",
                "candidate&op2=manage&op3=1001&op4=" }.Select(page => local.Server.BaseUrl + "/Recruiter/?op1=" + page).ToList();
            // ExpectPage registers every URL, and only its first result is kept as the file that
            // WaitForLine searches for each URL.
            var pages = urls.ConvertAll(local.ExpectPage)[0];
            using (var outlook = new OutlookHostProcess(local))
            {
                // Mail 4 has an unknown sender, so it drives the open, associate and create
                // buttons. Mail 5 is linked to record 1001, so it drives link, note, scheduled
                // item and open record.
                var output = outlook.Send("select 4", "click btnOpenSolsarix", "click btnAssociateEmailAddress", "click btnCreateContact",
                    "click btnCreateCandidate", "select 5", "click btnLink", "click btnCreateNoteBlankSolsarix", "click btnCreateScheduledItem",
                    "click btnOpenRecord");
                // A click on a disabled button would print "is not enabled", and a hidden
                // btnDisconnect would mean the add-in had lost its connection.
                Assert.DoesNotContain("is not enabled", output);
                Assert.DoesNotContain("btnDisconnect hidden", output);
                // Every URL must reach the page log; the log's text is the failure message.
                Assert.All(urls, url => Assert.True(LocalFixture.WaitForLine(pages, url), LocalFixture.Read(pages)));
            }
        }

        [Fact]
        public void AnAddInFaultIsLoggedInTheSuitesLog()
        {
            // Run as Local's user (its Log.txt); no page script is there, so Local's Process.Start(url) fails.
            using (var outlook = new OutlookHostProcess(local, local.DataHome))
            {
                // Creating a contact for mail 2 makes Local's page open fail, and the add-in must
                // log the FaultException it receives into Local's Log.txt.
                outlook.Send("select 2", "click btnCreateContact");
                Assert.True(InProcess.Until(() => LocalFixture.Read(local.LogFile).Contains(" ERROR Outlook Add-in - System.ServiceModel.FaultException")), LocalFixture.Read(local.LogFile));
            }
        }

        [Fact]
        public void CreateCandidateUploadsTheSelectedTextOrAChosenAttachment()
        {
            using (var outlook = new OutlookHostProcess(local))
            {
                outlook.Send("select 2", "open 2", "mark 0 12", "dialog yes", "click btnCreateCandidate");
                Assert.Equal("I would like", Upload(local));

                // Images are not offered as a resume.
                var output = outlook.Send("close", "dialog yes", "dialog show,pick:cv.txt,chooseButton", "click btnCreateCandidate");
                // Mail 2 also carries photo.png, but the chooser lists only cv.txt, and the chosen
                // file's text becomes the upload.
                Assert.Contains("  attachmentsListView=cv.txt" + Environment.NewLine, output);
                Assert.StartsWith("Anna Smith", Upload(local));
            }
        }

        [Fact]
        public void CreatePositionUploadsAChosenAttachmentAndOpensTheNewPage()
        {
            using (var outlook = new OutlookHostProcess(local))
            {
                // UploadPages expects the new-position page whose FromFile is the uploaded file's
                // name, with contactid 2001 taken from mail 1's linked sender.
                using (var pages = new Word.UploadPages(local, name => local.Server.BaseUrl + "/Recruiter/?op1=position&op2=new&op3=&op4=contactid%3d2001%26FromFile%3d" + name))
                {
                    outlook.Send("select 1", "dialog yes", "dialog pick:resume.txt,chooseButton", "click btnCreatePosition");
                    Assert.True(pages.Opened());
                }
                // The upload is checked after the page scope ends; it holds the chosen
                // resume.txt's text.
                Assert.StartsWith("Jane Doe", Upload(local));
            }
        }

        [Fact]
        public void CreateNoteUploadsTheMailOrAddsAQuickNoteWithTheDefaultOrChosenAction()
        {
            // The host starts with DefaultIncomingNoteActionID=12, which the quick note below
            // uses.
            using (var outlook = new OutlookHostProcess(local, null, "DefaultIncomingNoteActionID=12"))
            {
                // Selecting 4 and then 5 leaves mail 5, the mail linked to record 1001, as the one
                // the button acts on.
                outlook.Send("select 4", "select 5", "click btnCreateNoteSolsarix");
                Assert.Contains("please find my resume attached", Upload(local));

                var output = outlook.Send("click btnCreateNoteQuick");
                // After a quick note, the split button shows the quick variant as its default.
                Assert.Contains("btnCreateNote \"Create Note (Quick)\" on", output);
                var note = local.Server.Notes.Last();
                // Action 12 comes from the setting, while about type 1 and reference 1001 come
                // from mail 5's link.
                Assert.Equal(new[] { "12", "1", "1001" }, new[] { note.NoteActionID, note.AboutTypeID, note.ReferenceID });
                Assert.Contains("please find my resume attached", note.Body);

                // The chooser shows the actions' names and hands on the chosen one's ID.
                outlook.Send("set UseDefaultNoteActions=False", "dialog show,pick:E-mail Sent,okButton", "click btnCreateNote");
                // With default actions off, btnCreateNote opens the chooser; picking "E-mail Sent"
                // must store action 11.
                Assert.Contains("noteActionsListView=E-mail Sent|E-mail Received|Phone Call", outlook.Output);
                Assert.Equal("11", local.Server.Notes.Last().NoteActionID);
            }
        }

        [Fact]
        public void UploadAttachmentUploadsTheChosenAttachment()
        {
            using (var outlook = new OutlookHostProcess(local))
            {
                outlook.Send("select 4", "select 5", "dialog pick:photo.png,chooseButton", "click btnUploadAttachment");
                // The upload is compared byte for byte with the file in the host's Mails folder,
                // because an image is not text.
                Assert.Equal(File.ReadAllBytes(Path.Combine(OutlookHostProcess.Bin, "Mails", "photo.png")), local.Server.Uploads.Last().Content);
            }
        }

        [Fact]
        public void LinkAndUnlinkSelectedMailsAndTheTopOfTheInbox()
        {
            // Automatic linking is off so that only clicks link mails, and LinkTopNumber=0 limits
            // btnLinkTop to the newest mail.
            using (var outlook = new OutlookHostProcess(local, null, "EnableAutomaticLinking=False", "LinkTopNumber=0"))
            {
                outlook.Send("select 1", "click btnLink");
                // Mail 1 is stored as linked to contact 2001.
                Assert.Contains("categories=Contact; solsarixAboutTypeID=2 solsarixReferenceID=2001 solsarixAboutType=Contact", outlook.Mail(1));

                // An unknown sender is marked checked and stays unlinked (its record buttons stay off).
                var output = outlook.Send("select 4", "click btnLink");
                Assert.Contains("categories=; solsarixChecked=", outlook.Mail(4));
                Assert.DoesNotContain("solsarixReferenceID", outlook.Mail(4));
                // Only the ribbon state printed last, the one after this click, is checked.
                Assert.Contains("btnCreateCandidate on", output.Substring(output.LastIndexOf("ribbon")));

                outlook.Send("select 1", "click btnUnlink");
                // Unlinking clears the category and the entity list and saves the mail.
                Assert.Contains("categories=; solsarixEntityList=; saved", outlook.Mail(1));

                // LinkTopNumber 0: the newest mail only.
                outlook.Send("click btnLinkTop");
                Assert.Contains("categories=Candidate; solsarixAboutTypeID=1 solsarixReferenceID=1001", outlook.Mail(5));
                // Mail 3 lies below the newest mail, so with 0 it is not even marked checked.
                Assert.DoesNotContain("solsarixChecked", outlook.Mail(3));

                outlook.Send("click btnUnlinkTop");
                Assert.Contains("categories=; solsarixEntityList=; saved", outlook.Mail(5));

                // Several mails at once (their lookups overlap), a few rounds: each mail gets its own sender's record.
                for (int round = 0; round < 3; round++)
                {
                    // Linking four mails at once overlaps their lookups, so the check catches any
                    // mail that receives another mail's record. Unlinking after each round makes
                    // the next round start from unlinked mails.
                    outlook.Send("set LinkTopNumber=4", "click btnLinkTop");
                    AssertEachMailHasItsSendersRecord(outlook);
                    outlook.Send("set UnlinkTopNumber=4", "click btnUnlinkTop");
                }
                // Linking all five selected mails at once must give the same result as the
                // top-of-inbox link.
                outlook.Send("select 1,2,3,4,5", "click btnLink");
                AssertEachMailHasItsSendersRecord(outlook);
            }
        }

        /// <summary>
        /// After linking all five, mails 1, 3 and 5 carry their senders' records, while mails 2 and
        /// 4, whose senders are unknown, carry no reference.
        /// </summary>
        private static void AssertEachMailHasItsSendersRecord(OutlookHostProcess outlook)
        {
            Assert.Contains("solsarixAboutTypeID=2 solsarixReferenceID=2001", outlook.Mail(1));
            Assert.Contains("solsarixAboutTypeID=1 solsarixReferenceID=1002", outlook.Mail(3));
            Assert.Contains("solsarixAboutTypeID=1 solsarixReferenceID=1001", outlook.Mail(5));
            Assert.DoesNotContain("solsarixReferenceID", outlook.Mail(2) + outlook.Mail(4));
        }

        [Fact]
        public void AutomaticLinkingLinksASelectedAndANewMail()
        {
            using (var outlook = new OutlookHostProcess(local))
            {
                // With the default settings, selecting mail 3 links it, and "receive" delivers
                // mail 6, which is linked on arrival.
                outlook.Send("select 3", "receive");
                Assert.Contains("categories=Candidate; solsarixAboutTypeID=1 solsarixReferenceID=1002", outlook.Mail(3));
                Assert.Contains("categories=Candidate; solsarixAboutTypeID=1 solsarixReferenceID=1003", outlook.Mail(6));
            }
        }

        [Fact]
        public void SendAndCreateNoteAddsANoteForEachKnownRecipientAndSends()
        {
            // DefaultOutgoingNoteActionID=11 sets the action of every note made on send.
            using (var outlook = new OutlookHostProcess(local, null, "DefaultOutgoingNoteActionID=11"))
            {
                // The count is taken first so that only the notes this send adds are checked,
                // because the server is shared.
                int before = local.Server.Notes.Count;
                outlook.Send("compose jane.doe@mail.example;nobody@nowhere.example;carl@client.example Interview on Monday", "click btnSendCreateNote");
                var notes = local.Server.Notes.Skip(before).ToList();
                // Of the three recipients, only the two known ones get a note, in recipient order.
                Assert.Equal(new[] { "1001", "2001" }, notes.Select(n => n.ReferenceID));
                Assert.All(notes, n => Assert.Equal("11", n.NoteActionID));
                Assert.All(notes, n => Assert.Equal("Interview on Monday", n.Body));
                // The composed mail is item 7, and its record must end with saved and then sent.
                Assert.EndsWith("; saved; sent", outlook.Mail(7).Trim());
            }
        }

        [Fact]
        public void InspectorAboutAndHelpShowTheirDialogs()
        {
            // EnableInspector=True makes the inspector button available.
            using (var outlook = new OutlookHostProcess(local, null, "EnableInspector=True"))
            {
                // The inspector prints its fields, and cancelButton then closes it.
                var output = outlook.Send("select 4", "select 5", "dialog show,cancelButton", "click btnInspector");
                Assert.Contains("senderLabel=Jane Doe", output);
                Assert.Contains("ccRecipientsLabel=boss@recruiter.example", output);
                Assert.Contains("attachmentsListView=resume.txt|photo.png; aboutTypeIDCaptionLabel", output);
                Assert.Contains("SolsarixAboutTypeIDTextBox=1;", output);
                Assert.Contains("SolsarixReferenceIDTextBox=1001", output);

                // The queued btnOK answers the About dialog, and the help click goes to the
                // fixture's help log.
                output = outlook.Send("dialog show,btnOK", "click btnAbout", "click btnHelp");
                Assert.Contains("dialog \"About solsarix.Addin.Outlook2013\"", output);
                Assert.True(LocalFixture.WaitForLine(local.HelpLog, "help.chm"));
            }
        }

        [Fact]
        public void SavedOptionsChangeTheRibbonModeAndLinking()
        {
            // A fresh data folder means the options saved here are read back only by the second
            // host below.
            string dataHome = Path.Combine(Path.GetTempPath(), "solsarix-outlook-" + Guid.NewGuid().ToString("N"));
            // The stored inbox is a removed account's and the stored note action the quick one, which a server without AddNote
            // (a new Local asks it) does not offer: neither is selected, and OK still saves.
            var addNote = local.Server.Data.Element("Capabilities").Elements().Single(c => c.Value == "AddNote");
            try
            {
                // Removing AddNote and restarting Local means the new Local asks the server and
                // gets no AddNote capability.
                addNote.Remove();
                local.Stop();
                local.Start();
                // The options dialog is answered with the classic ribbon and automatic linking
                // off, then OK.
                using (var outlook = new OutlookHostProcess(local, dataHome, "DefaultStoreID=removed-account-store", "DefaultCreatNote=btnCreateNoteQuick"))
                    outlook.Send("dialog rdbClassic,ckbAutomaticLinking=false,btnOK", "click btnOptions");
            }
            finally
            {
                // The same AddNote element is put back and Local restarted, so later tests see the
                // capability again.
                local.Server.Data.Element("Capabilities").Add(addNote);
                local.Stop();
                local.Start();
            }

            using (var outlook = new OutlookHostProcess(local, dataHome))
            {
                // In classic mode the add-in appears on the explorer ribbon's TabMail tab.
                Assert.Contains("ribbon Microsoft.Outlook.Explorer (TabMail)", outlook.Output);
                outlook.Send("select 3");
                // With automatic linking off, selecting mail 3 no longer marks it checked.
                Assert.DoesNotContain("solsarixChecked", outlook.Mail(3));
            }
        }
    }
}
