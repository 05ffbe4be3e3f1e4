/*
 * Outlook add-in core that talks to a local companion service over net.tcp and runs ribbon actions
 * against its records. A mail item is linked by looking up its sender's SMTP address with
 * CheckEmail and storing the result on the item through emailPropHandler; explorer, new-mail and
 * startup events can trigger this automatically. Ribbon flags are refreshed with
 * Ribbon.Invalidate. Service calls go through ExecutePluginServiceMethod, which waits briefly for
 * a client, runs one call at a time under serviceLock and turns failures into default results.
 * Uploads write content to a temporary file first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;

namespace solsarix.Addin.Outlook2013
{
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    using solsarix.Addin.Common;
    using solsarix.Addin.Common.DataModels;
    using solsarix.Addin.Common.Enums;
    using solsarix.Addin.Common.Utils;
    using solsarix.Local.AddinService;
    using solsarix.Addin.Outlook2013.Forms;
    using solsarix.Addin.Outlook2013.Wrappers;

    using log4net;

    using Microsoft.Win32;

    using AddressEntry = Microsoft.Office.Interop.Outlook.AddressEntry;
    using Application = Microsoft.Office.Interop.Outlook.Application;
    using ExchangeUser = Microsoft.Office.Interop.Outlook.ExchangeUser;
    using Inspector = Microsoft.Office.Interop.Outlook.Inspector;
    using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
    using NameSpace = Microsoft.Office.Interop.Outlook.NameSpace;
    using OlAddressEntryUserType = Microsoft.Office.Interop.Outlook.OlAddressEntryUserType;
    using Timer = System.Windows.Forms.Timer;

    public partial class ThisAddIn
    {
        #region Static Members

        /// <summary>
        /// Shared logger; Execute and ExecutePluginServiceMethod write every caught exception here
        /// before notifying the user.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("Outlook Add-in");

        /// <summary>
        /// Categories that SetOutlookCategories makes sure exist at startup. Their names are also
        /// passed to emailPropHandler's constructor, so renaming an entry affects both places.
        /// </summary>
        private static List<OutlookCategory> OutlookCategories = new List<OutlookCategory>() {
                                                                                                     new OutlookCategory() { Name = "Candidate", Color = Microsoft.Office.Interop.Outlook.OlCategoryColor.olCategoryColorDarkBlue },
                                                                                                     new OutlookCategory() { Name = "Contact", Color = Microsoft.Office.Interop.Outlook.OlCategoryColor.olCategoryColorDarkRed }
                                                                                                 };

        /// <summary>
        /// A name and color pair, used only to seed Outlook categories.
        /// </summary>
        private class OutlookCategory
        {
            public string                        Name  { get; set; }
            public Microsoft.Office.Interop.Outlook.OlCategoryColor Color { get; set; }
        }

        /// <summary>
        /// Carries a mail item across the LinkMailItem background worker as plain data. DoWork
        /// fills AboutItem from CheckEmail, and the completion handler finds the item again by
        /// EntryID.
        /// </summary>
        private class MailItemInformation
        {
            public string           EntryID            { get; set; }
            public string           SenderEmailAddress { get; set; }
            public SimpleAboutItem  AboutItem    { get; set; }
        }

        /// <summary>
        /// Arguments for one AddNote call, built on the UI thread by CreateNoteQuick and
        /// SendCreateNote.
        /// </summary>
        private class NoteInformation
        {
            public string AboutTypeID { get; set; }
            public string ReferenceID { get; set; }
            public string NoteActionID { get; set; }
            public string Body { get; set; }
        }

        private static class SynchronizeContext
        {
            /// <summary>
            /// Installs a WindowsFormsSynchronizationContext on the current thread when none of
            /// that kind is present. BackgroundWorker captures SynchronizationContext.Current in
            /// RunWorkerAsync, so calling this first makes RunWorkerCompleted run back on this
            /// thread, where the Outlook objects are used.
            /// </summary>
            public static void Ensure()
            {
                if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                }
            }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Wrappers for open mail inspectors, keyed by wrapper ID. Holding them here keeps each
        /// wrapper and its event subscriptions referenced until it raises Closed.
        /// </summary>
        private Dictionary<Guid, MailItemWrapper> mailItemWrappers = new Dictionary<Guid, MailItemWrapper>();
        /// <summary>
        /// Runs Ping_Tick every 60 seconds after Connect starts it; Disconnect stops and disposes
        /// it.
        /// </summary>
        private Timer ping = new Timer();
        /// <summary>
        /// Startup timer configured in Application_Startup. LinkDuringStartUp stops and disposes
        /// it.
        /// </summary>
        private Timer timer = new Timer();
        /// <summary>
        /// Receives each call and completion pair passed to ExecutePluginMethodDispatch.
        /// </summary>
        private DispatchedCaller dispatcher = new DispatchedCaller();
        /// <summary>
        /// Reads and writes the link data stored on mail items; ForMailItem returns a per-item
        /// view. Connect sets its EntityID from the login info.
        /// </summary>
        private SolsarixMailItemPropertyHandler emailPropHandler = new SolsarixMailItemPropertyHandler(OutlookCategories.Select(cat => cat.Name).ToArray());
        private object missing = Type.Missing;

        /// <summary>
        /// Opens the service's add-email page with the current mail's sender SMTP address. Nothing
        /// happens when there is no current mail or no resolvable address.
        /// </summary>
        internal void AssociateEmailAddress()
        {
            MailItem mailItem = GetMailItem();

            if (mailItem != null)
            {
                string emailAddress = GetSenderSMTPAddress(mailItem);
                if (!String.IsNullOrWhiteSpace(emailAddress))
                {
                    ExecutePluginServiceMethod(x => x.OpenSolsarixPage("general", "addemail", String.Empty,
                        string.Format("Email={0}", emailAddress)));
                }
            }
        }

        /// <summary>
        /// Chains three dispatched calls. The first verifies the connection and login. The second
        /// reads the login info, sets EntityID, marks the add-in Connected and refreshes the
        /// ribbon. The third asks whether the AddNote feature exists and stores the answer in
        /// SupportsQuickNote. The ping timer starts at once, without waiting for the chain.
        /// </summary>
        internal void Connect()
        {
            ExecutePluginMethodDispatch((x) => x.VerifyServiceConnectionAndLogin(), (result) =>
            {
                this.ExecutePluginMethodDispatch(x => x.GetCurrentLoginInfo(), (info) =>
                {
                    // An empty EntityID maps to Guid.Empty. Any other value must parse as a Guid,
                    // or Guid.Parse throws inside this callback.
                    emailPropHandler.EntityID = string.IsNullOrEmpty(info.EntityID) ? Guid.Empty : Guid.Parse(info.EntityID);
                    Connected = true;

                    if (Ribbon != null)
                    {
                        Ribbon.Invalidate();
                    }

                    this.ExecutePluginMethodDispatch(x => x.SupportsFeature("AddNote"), (quickNote) =>
                    {
                        SupportsQuickNote = quickNote;
                    });
                });
            });

            // Each Connect call assigns a new timer to the field.
            ping = new Timer();
            ping.Interval = 60000;
            ping.Tick += Ping_Tick;
            ping.Start();
        }

        /// <summary>
        /// Upload callback for BeginCreateCandidate that opens a new candidate page with the
        /// uploaded file name as FromFile.
        /// </summary>
        private void EndCreateCandidate(string filename)
        {
            ExecutePluginServiceMethod(x => x.OpenSolsarixPage("candidate", "new", String.Empty, "FromFile=" + filename));
        }

        /// <summary>
        /// Tries three sources for a new candidate, in this order: selected text in the mail's Word
        /// editor, a non-image attachment picked in AttachmentChooser, and the sender's name and
        /// address. "uploaded" means an upload was started, which skips the later sources. Cancel
        /// at any prompt ends the method; No moves on to the next source.
        /// </summary>
        internal void BeginCreateCandidate()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null)
            {
                bool uploaded = false;

                // WordEditor exposes the open mail body as a Word document, so the current text
                // selection can be read from it.
                Inspector inspector = mailItem.GetInspector;
                if(inspector != null)
                {
                    Microsoft.Office.Interop.Word.Document wordDoc = (Microsoft.Office.Interop.Word.Document)inspector.WordEditor;
                    if (wordDoc != null)
                    {
                        if (wordDoc.Application != null && wordDoc.Application.Selection != null)
                        {
                            // Equal Start and End mean a caret with no selected text, so no prompt
                            // is shown.
                            if (wordDoc.Application.Selection.Start != wordDoc.Application.Selection.End)
                            {
                                DialogResult dialogResult = ShowDialog("Would you like to use the selected text as the resume for this candidate?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    // A Yes with only whitespace selected leaves uploaded false,
                                    // so the attachment and name steps still run.
                                    if (!String.IsNullOrWhiteSpace(wordDoc.Application.Selection.Text))
                                    {
                                        uploaded = true;

                                        TryUploadContent(wordDoc.Application.Selection.Text, EndCreateCandidate);
                                    }
                                }
                                else if (dialogResult == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }

                if (!uploaded)
                {
                    // Attachments are checked only when no selected text was used.
                    if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                    {
                        // Image attachments (.jpg, .jpeg, .gif, .png) are removed first. If only
                        // images remain, the prompt is skipped.
                        List<Microsoft.Office.Interop.Outlook.Attachment> attachments = FilterImageAttachments(ConvertAttachmentsToAttachmentList(mailItem.Attachments));
                        if (attachments.Count > 0)
                        {
                            DialogResult dialogResult = ShowDialog("Would you like to use an attachment as the resume for this candidate?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (dialogResult == DialogResult.Yes)
                            {
                                using (AttachmentChooser attachmentChooser = new AttachmentChooser(attachments))
                                {
                                    DialogResult chooserDialogResult = attachmentChooser.ShowDialog();
                                    if (chooserDialogResult == DialogResult.OK)
                                    {
                                        Microsoft.Office.Interop.Outlook.Attachment sa = attachmentChooser.SelectedAttachment;
                                        if (sa != null)
                                        {
                                            // The upload goes through the dispatcher, and
                                            // EndCreateCandidate opens the page from its callback.
                                            uploaded = true;

                                            TryUploadFile(sa, EndCreateCandidate);
                                        }
                                    }
                                    else if (chooserDialogResult == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }
                            else if (dialogResult == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }

                // Name fallback, used when nothing was uploaded. "Doe, John" splits on the comma
                // into last name Doe and first name John. "John Doe" splits on spaces into first
                // name John and last name Doe, dropping any words after the second. A single word
                // such as "Cher" becomes the first name.
                if (!uploaded)
                {
                    if (!String.IsNullOrWhiteSpace(mailItem.SenderName))
                    {
                        string firstName = String.Empty;
                        string lastName = String.Empty;
                        string emailAddress = GetSenderSMTPAddress(mailItem);

                        if (mailItem.SenderName.Contains(","))
                        {
                            List<string> names = mailItem.SenderName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
                            if (names.Count() > 1)
                            {
                                firstName = names[1];
                            }
                            if (names.Count() > 0)
                            {
                                lastName = names[0];
                            }
                        }
                        else if (mailItem.SenderName.Contains(" "))
                        {
                            List<string> names = mailItem.SenderName.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
                            if (names.Count > 0)
                            {
                                firstName = names[0];
                            }
                            if (names.Count > 1)
                            {
                                lastName = names[1];
                            }
                        }
                        else
                        {
                            firstName = mailItem.SenderName;
                        }

                        // The quick candidate page opens only when at least one name part and an
                        // SMTP address exist. Both names are escaped with Uri.EscapeDataString,
                        // and "mode=quick" is appended as a fourth parameter.
                        if (
                            (!String.IsNullOrWhiteSpace(firstName) || !String.IsNullOrWhiteSpace(lastName)) &&
                            !String.IsNullOrWhiteSpace(emailAddress))
                        {
                            ExecutePluginServiceMethod(x => x.OpenSolsarixPage("candidate", "new", String.Empty, string.Format("FirstName={0}&LastName={1}&Email={2}&{3}", Uri.EscapeDataString(firstName), Uri.EscapeDataString(lastName), emailAddress, "mode=quick")));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a new contact page prefilled from the sender, using the same name splitting as
        /// BeginCreateCandidate's fallback. It needs a non-blank SenderName and a resolvable SMTP
        /// address.
        /// </summary>
        internal void CreateContact()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null)
            {
                if (!String.IsNullOrWhiteSpace(mailItem.SenderName))
                {
                    string firstName = String.Empty;
                    string lastName = String.Empty;
                    string emailAddress = GetSenderSMTPAddress(mailItem);

                    if (mailItem.SenderName.Contains(","))
                    {
                        List<string> names = mailItem.SenderName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
                        if (names.Count() > 1)
                        {
                            firstName = names[1];
                        }
                        if (names.Count() > 0)
                        {
                            lastName = names[0];
                        }
                    }
                    else if (mailItem.SenderName.Contains(" "))
                    {
                        List<string> names = mailItem.SenderName.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
                        if (names.Count > 0)
                        {
                            firstName = names[0];
                        }
                        if (names.Count > 1)
                        {
                            lastName = names[1];
                        }
                    }
                    else
                    {
                        firstName = mailItem.SenderName;
                    }

                    if (
                        (!String.IsNullOrWhiteSpace(firstName) || !String.IsNullOrWhiteSpace(lastName)) &&
                        !String.IsNullOrWhiteSpace(emailAddress))
                    {
                        ExecutePluginServiceMethod(x => x.OpenSolsarixPage("contact", "new", String.Empty, string.Format("FirstName={0}&LastName={1}&Email={2}", Uri.EscapeDataString(firstName), Uri.EscapeDataString(lastName), emailAddress)));
                    }
                }
            }
        }

        /// <summary>
        /// Opens the new-position page for an uploaded file; a blank file name opens nothing.
        /// </summary>
        private void EndCreatePosition(string filename, MailItem mailItem)
        {
            if (!string.IsNullOrEmpty(filename))
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                // selector returns null for blank values, and Where drops those entries before the
                // join. For a mail linked to a contact with reference ID 42 and file f.txt, the
                // query is "contactid=42&FromFile=f.txt". For an unlinked or non-contact mail it
                // is "FromFile=f.txt".
                Func<string, string, string> selector = (paramName, value) => (!String.IsNullOrWhiteSpace(value) ? paramName + "=" + value : null);
                string paramsQuery = String.Join("&", new string[]
                                                          {
                                                              selector("contactid", (!mailPropHandler.IsEmpty && mailPropHandler.SolsarixAboutType.Equals(AboutTypes.Contact.ToString()) ? mailPropHandler.SolsarixReferenceID : null)),
                                                              selector("FromFile", filename)
                                                          }.Where(param => !String.IsNullOrWhiteSpace(param)));

                ExecutePluginServiceMethod(x => x.OpenSolsarixPage("position", "new", String.Empty, paramsQuery));
            }
        }

        /// <summary>
        /// Uses the same selected-text-then-attachment flow as BeginCreateCandidate, without the
        /// name fallback. It runs only when CheckMailItemLegacyProperties returns true. The mail
        /// item is captured in the callbacks so EndCreatePosition can read its link.
        /// </summary>
        internal void BeginCreatePosition()
        {
            MailItem mailItem = GetMailItem();
            // The legacy check can show a warning and stop the action before any prompt appears.
            if (mailItem != null && CheckMailItemLegacyProperties(mailItem))
            {
                bool uploaded = false;

                Inspector inspector = mailItem.GetInspector;
                if (inspector != null)
                {
                    Microsoft.Office.Interop.Word.Document wordDoc = (Microsoft.Office.Interop.Word.Document)inspector.WordEditor;
                    if (wordDoc != null)
                    {
                        if (wordDoc.Application != null && wordDoc.Application.Selection != null)
                        {
                            if (wordDoc.Application.Selection.Start != wordDoc.Application.Selection.End)
                            {
                                DialogResult dialogResult = ShowDialog("Would you like to use the selected text as the description for this position?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    if (!String.IsNullOrWhiteSpace(wordDoc.Application.Selection.Text))
                                    {
                                        uploaded = true;

                                        TryUploadContent(wordDoc.Application.Selection.Text, filename => EndCreatePosition(filename, mailItem));
                                    }
                                }
                                else if (dialogResult == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }

                if (!uploaded)
                {
                    if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                    {
                        List<Microsoft.Office.Interop.Outlook.Attachment> attachments = FilterImageAttachments(ConvertAttachmentsToAttachmentList(mailItem.Attachments));
                        if (attachments.Count > 0)
                        {
                            DialogResult dialogResult = ShowDialog("Would you like to use an attachment as the description for this position?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (dialogResult == DialogResult.Yes)
                            {
                                using (AttachmentChooser attachmentChooser = new AttachmentChooser(attachments))
                                {
                                    DialogResult chooserDialogResult = attachmentChooser.ShowDialog();
                                    if (chooserDialogResult == DialogResult.OK)
                                    {
                                        Microsoft.Office.Interop.Outlook.Attachment sa = attachmentChooser.SelectedAttachment;
                                        if (sa != null)
                                        {
                                            uploaded = true;

                                            TryUploadFile(sa, filename => EndCreatePosition(filename, mailItem));
                                        }
                                    }
                                    else if (chooserDialogResult == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }
                            else if (dialogResult == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the linked record's manage page with the add-note trigger and the uploaded file.
        /// The page is addressed by the lower-cased about type and the reference ID. An empty
        /// handler opens nothing.
        /// </summary>
        private void EndCreateNoteSolsarix(string filename, MailItem mailItem)
        {
            if (!string.IsNullOrWhiteSpace(filename))
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                if (!mailPropHandler.IsEmpty)
                {
                    ExecutePluginServiceMethod(x => x.OpenSolsarixPage(mailPropHandler.SolsarixAboutType.ToLower(), "manage", mailPropHandler.SolsarixReferenceID, string.Format("tiptrigger=btnAddNewNote&FromFile={0}", filename)));
                }
            }
        }

        /// <summary>
        /// Uploads the selected text when the user agrees and otherwise the HTML body;
        /// EndCreateNoteSolsarix then opens the note page. Answering No falls through to the HTML
        /// body, and Cancel stops.
        /// </summary>
        internal void BeginCreateNoteSolsarix()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null && CheckMailItemLegacyProperties(mailItem))
            {
                bool uploaded = false;

                Inspector inspector = mailItem.GetInspector;
                if(inspector != null)
                {
                    Microsoft.Office.Interop.Word.Document wordDoc = (Microsoft.Office.Interop.Word.Document)inspector.WordEditor;
                    if (wordDoc != null)
                    {
                        if (wordDoc.Application != null && wordDoc.Application.Selection != null)
                        {
                            if (wordDoc.Application.Selection.Start != wordDoc.Application.Selection.End)
                            {
                                DialogResult dialogResult = ShowDialog("Would you like to use the selected text as the note for this record?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    if (!String.IsNullOrWhiteSpace(wordDoc.Application.Selection.Text))
                                    {
                                        uploaded = true;

                                        TryUploadContent(wordDoc.Application.Selection.Text, filename => EndCreateNoteSolsarix(filename, mailItem));
                                    }
                                }
                                else if (dialogResult == DialogResult.Cancel)
                                    return;
                            }
                        }
                    }
                }

                if (!uploaded)
                {
                    // The HTML body is uploaded as a .txt file, because TryUploadContent always
                    // uses that extension.
                    if (!String.IsNullOrWhiteSpace(mailItem.HTMLBody))
                    {
                        uploaded = true;

                        TryUploadContent(mailItem.HTMLBody, filename => EndCreateNoteSolsarix(filename, mailItem));
                    }
                }
            }
        }

        /// <summary>
        /// Opens the add-note page for the linked record without uploading any content.
        /// </summary>
        internal void CreateNoteBlankSolsarix()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null && CheckMailItemLegacyProperties(mailItem))
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                if (!mailPropHandler.IsEmpty)
                {
                    ExecutePluginServiceMethod(x => x.OpenSolsarixPage(mailPropHandler.SolsarixAboutType.ToLower(), "manage", mailPropHandler.SolsarixReferenceID, "tiptrigger=btnAddNewNote"));
                }
            }
        }

        /// <summary>
        /// Creates a note directly with AddNote instead of opening a page. The note action comes
        /// from settings or from NoteActionChooser. The body is the selected text on Yes, the
        /// plain-text Body on No, and Body again whenever the chosen text is blank. Nothing is sent
        /// for a blank body or an unlinked mail.
        /// </summary>
        internal void CreateNoteQuick()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null && CheckMailItemLegacyProperties(mailItem))
            {
                string noteBody = String.Empty;
                string noteActionID = String.Empty;

                // With UseDefaultNoteActions set, the stored incoming action ID is used without
                // asking.
                if(Properties.Settings.Default.UseDefaultNoteActions)
                {
                    noteActionID = Properties.Settings.Default.DefaultIncomingNoteActionID;
                }
                else
                {
                    using(NoteActionChooser noteActionChooser = new NoteActionChooser())
                    {
                        DialogResult dialogResult = noteActionChooser.ShowDialog();
                        // Any chooser result other than OK or Cancel keeps an empty action ID and
                        // continues.
                        if(dialogResult == DialogResult.OK)
                        {
                            noteActionID = noteActionChooser.SelectedNoteAction;
                        }
                        else if(dialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }

                Inspector inspector = mailItem.GetInspector;
                if(inspector != null)
                {
                    Microsoft.Office.Interop.Word.Document wordDoc = (Microsoft.Office.Interop.Word.Document)inspector.WordEditor;
                    if (wordDoc != null)
                    {
                        if (wordDoc.Application != null && wordDoc.Application.Selection != null)
                        {
                            if (wordDoc.Application.Selection.Start != wordDoc.Application.Selection.End)
                            {
                                DialogResult dialogResult = ShowDialog("Would you like to use the selected text as the note for this record?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    if (!String.IsNullOrWhiteSpace(wordDoc.Application.Selection.Text))
                                    {
                                        noteBody = wordDoc.Application.Selection.Text;
                                    }
                                }
                                else if (dialogResult == DialogResult.No)
                                {
                                    noteBody = mailItem.Body;
                                }
                                else if (dialogResult == DialogResult.Cancel)
                                    return;
                            }
                        }
                    }
                }

                // Also covers a blank selection after Yes, and the case where no prompt appeared
                // because nothing was selected.
                if (String.IsNullOrWhiteSpace(noteBody))
                {
                    if (!String.IsNullOrWhiteSpace(mailItem.Body))
                    {
                        noteBody = mailItem.Body;
                    }
                }

                if (!String.IsNullOrWhiteSpace(noteBody))
                {
                    SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                    if (!mailPropHandler.IsEmpty)
                    {
                        NoteInformation noteInformation = new NoteInformation
                        {
                            AboutTypeID = mailPropHandler.SolsarixAboutTypeID,
                            ReferenceID = mailPropHandler.SolsarixReferenceID,
                            NoteActionID = noteActionID,
                            Body = noteBody
                        };

                        // AddNote runs on a worker thread with no completion handler, so its
                        // result is not checked.
                        SynchronizeContext.Ensure();
                        BackgroundWorker backgroundWorker = new BackgroundWorker();
                        backgroundWorker.DoWork += CreateNoteQuick_DoWork;
                        backgroundWorker.RunWorkerAsync(noteInformation);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the linked record's page with the trigger for adding a scheduled item.
        /// </summary>
        internal void CreateScheduledItem()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null && CheckMailItemLegacyProperties(mailItem))
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                if (!mailPropHandler.IsEmpty)
                {
                    ExecutePluginServiceMethod(x => x.OpenSolsarixPage(mailPropHandler.SolsarixAboutType.ToLower(), "manage", mailPropHandler.SolsarixReferenceID, "tiptrigger=btnAddNewScheduledItem"));
                }
            }
        }

        /// <summary>
        /// Drops the client reference, stops and disposes both timers, and clears Connected, so
        /// ribbon callbacks see the disconnected state after Invalidate. The next service call
        /// tries to build a new client through AddinService.
        /// </summary>
        internal void Disconnect()
        {
            addinService = null;

            ping.Stop();
            ping.Dispose();

            timer.Stop();
            timer.Dispose();

            Connected = false;

            if (Ribbon != null)
            {
                Ribbon.Invalidate();
            }
        }

        /// <summary>
        /// Starts linking for every mail item in the explorer selection and skips other item types.
        /// </summary>
        internal void Link()
        {
            if(explorer != null)
            {
                foreach (object item in explorer.Selection)
                {
                    if(item is MailItem)
                    {
                        MailItem mailItem = (MailItem)item;
                        LinkMailItem(mailItem);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the inbox from the highest index downward and links each mail item. It stops after
        /// the item recorded by SetMailItemDefaults or as soon as the add-in disconnects. If there
        /// is no recorded item, no ribbon, no connection, or automatic linking is off, it only
        /// disposes the timer.
        /// </summary>
        private void LinkDuringStartUp()
        {
            timer.Stop();
            timer.Dispose();

            if (Ribbon != null && Connected && Properties.Settings.Default.EnableAutomaticLinking)
            {
                if (!string.IsNullOrWhiteSpace(firstMailItemEntryID))
                {
                    int itemCount = inbox.Items.Count;
                    object item = null;
                    MailItem mailItem = null;
                    // Outlook collections are 1-based, so indices run from Count down to 1.
                    for (int i = itemCount; i >= 1; i--)
                    {
                        item = inbox.Items[i];
                        if (item is MailItem)
                        {
                            mailItem = (MailItem)item;
                            LinkMailItem(mailItem);

                            // The recorded item is linked before the loop stops.
                            if (mailItem.EntryID.Equals(firstMailItemEntryID) || !Connected)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Links the mail items at the highest inbox indices. Both ends of the range are included:
        /// with 100 items and LinkTopNumber 10, it visits indices 100 down to 90, which is 11
        /// positions. The i &lt; 1 check stops the loop when the setting exceeds the item count.
        /// </summary>
        internal void LinkTop()
        {
            int itemCount = inbox.Items.Count;
            object item = null;
            MailItem mailItem = null;

            for (int i = itemCount; i >= (itemCount - Properties.Settings.Default.LinkTopNumber); i--)
            {
                if (i < 1)
                    break;

                item = inbox.Items[i];
                if (item is MailItem)
                {
                    mailItem = (MailItem)item;
                    LinkMailItem(mailItem);
                }
            }
        }

        /// <summary>
        /// Opens the dashboard page with all other page arguments empty.
        /// </summary>
        internal void OpenSolsarix()
        {
            ExecutePluginServiceMethod((x) => x.OpenSolsarixPage("dashboard", String.Empty, String.Empty, String.Empty));
        }

        /// <summary>
        /// Opens the manage page of the record the current mail is linked to, after the legacy-data
        /// check passes.
        /// </summary>
        internal void OpenRecord()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null && CheckMailItemLegacyProperties(mailItem))
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                if (!mailPropHandler.IsEmpty)
                {
                    ExecutePluginServiceMethod(x => x.OpenSolsarixPage(mailPropHandler.SolsarixAboutType.ToLower(), "manage", mailPropHandler.SolsarixReferenceID, String.Empty));
                }
            }
        }

        /// <summary>
        /// Send-with-note for the mail open in the active inspector. It saves the item, then checks
        /// each recipient's SMTP address with CheckEmail one at a time. A note is prepared for
        /// every recipient that resolves to a record. The AddNote calls are then dispatched
        /// together, and the completion callback decides whether the mail is sent.
        /// </summary>
        internal void SendCreateNote()
        {
            MailItem mailItem = GetOpenedMailItem();
            if (mailItem != null)
            {
                // The item is saved before any prompt or service call.
                mailItem.Save();

                Microsoft.Office.Interop.Outlook.Recipients recipients = mailItem.Recipients;
                if (recipients.Count > 0)
                {
                    string noteActionID = String.Empty;

                    if (Properties.Settings.Default.UseDefaultNoteActions)
                    {
                        // Outgoing mails use the outgoing default action ID when default note
                        // actions are enabled.
                        noteActionID = Properties.Settings.Default.DefaultOutgoingNoteActionID;
                    }
                    else
                    {
                        using (NoteActionChooser noteActionChooser = new NoteActionChooser())
                        {
                            DialogResult dialogResult = noteActionChooser.ShowDialog();
                            if (dialogResult == DialogResult.OK)
                            {
                                noteActionID = noteActionChooser.SelectedNoteAction;
                            }
                            else if (dialogResult == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }

                    List<NoteInformation> noteInformationList = new List<NoteInformation>();
                    foreach (Microsoft.Office.Interop.Outlook.Recipient recipient in recipients)
                    {
                        string emailAddress = GetRecipientSMTPAddress(recipient);

                        // Synchronous call per recipient. A recipient with no matching record, or
                        // a failed call, gives null and gets no note.
                        SimpleAboutItem item = ExecutePluginServiceMethod(x => x.CheckEmail(emailAddress));

                        if (item != null)
                        {
                            NoteInformation noteInformation = new NoteInformation
                            {
                                AboutTypeID = ((int) item.AboutType).ToString(),
                                ReferenceID = item.ReferenceID,
                                NoteActionID = noteActionID,
                                Body = mailItem.Body
                            };
                            noteInformationList.Add(noteInformation);
                        }
                    }

                    // Each AddNote result is one bool in success. With no notes, the user is
                    // asked, and No leaves the mail unsent while Yes sends it. With some false
                    // results, the user is asked and No returns. When every result is true, the
                    // mail is sent without a prompt.
                    ExecutePluginMethodDispatch(
                        (client) => noteInformationList.Select((note) => client.AddNote(note.AboutTypeID, note.ReferenceID, note.NoteActionID, note.Body)).ToList(),
                        (success) =>
                        {
                            // Because && short-circuits, each ShowDialog runs only when the count
                            // test before it holds.
                            if (success.Count() == 0 &&
                                ShowDialog("The recipients of this email are not linked to erecuit. No notes were created. Do you still want to send the email?",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                // Do nothing.
                            }
                            else if (success.Count() > 0 &&
                                !success.All(t => t) &&
                                ShowDialog(
                                    "An error occurred during note creation. One or more notes were not created. Do you still want to send the email?",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.No)
                            {
                                return;
                            }
                            else
                            {
                                mailItem.Send();
                            }
                        }
                    );
                }
            }
        }

        /// <summary>
        /// Builds the About dialog from the assembly's title and description attributes (empty when
        /// absent) and its version.
        /// </summary>
        internal void ShowAbout()
        {
            String assemblyTitle = typeof(ThisAddIn).Assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? String.Empty;
            String description = typeof(ThisAddIn).Assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description ?? String.Empty;
            String version = typeof(ThisAddIn).Assembly.GetName().Version.ToString();

            using (Common.Forms.About aboutDialog = new Common.Forms.About(assemblyTitle, description, version))
            {
                aboutDialog.ShowDialog();
            }
        }

        internal void ShowHelp()
        {
            Help.ShowHelp(null, "help.chm");
        }

        /// <summary>
        /// Shows the add-in's own view of the first selected mail item; the form is disposed when
        /// the dialog closes.
        /// </summary>
        internal void ShowInspector()
        {
            MailItem mailItem = GetSelectedMailItem();
            if (mailItem != null)
            {
                using (Forms.Inspector inspector = new Forms.Inspector(mailItem))
                {
                    inspector.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Fetches note actions first, as an empty list when quick notes are unsupported, and then
        /// shows the Options dialog.
        /// </summary>
        internal void ShowOptions()
        {
            this.ExecutePluginMethodDispatch(
                (client) =>
                {
                    if (SupportsQuickNote)
                    {
                        return client.GetNoteActions().ToList();
                    }
                    else
                    {
                        return Enumerable.Empty<KeyValuePair<string, string>>().ToList();
                    }
                },
                (noteActions) =>
                {
                    // The dialog offers Outlook's accounts as the inbox to use.
                    using (Options optionsDialog = new Options(accounts, CachedExchangeMode, noteActions, SupportsQuickNote))
                    {
                        optionsDialog.ShowDialog();
                    }

                    // SetInbox re-reads DefaultStoreID, so the inbox follows whatever store the
                    // setting now names.
                    SetInbox();
                    Ribbon.Invalidate();
                });
        }

        /// <summary>
        /// Removes the link data from every selected mail item and saves each one.
        /// </summary>
        internal void Unlink()
        {
            if(explorer != null)
            {
                foreach (object item in explorer.Selection)
                {
                    if(item is MailItem)
                    {
                        MailItem mailItem = (MailItem)item;
                        UnlinkMailItemFromSolsarix(mailItem);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of LinkTop that uses UnlinkTopNumber. With enough items, the same inclusive range
        /// visits UnlinkTopNumber + 1 positions.
        /// </summary>
        internal void UnlinkTop()
        {
            int itemCount = inbox.Items.Count;
            object item = null;
            MailItem mailItem = null;

            for (int i = itemCount; i >= (itemCount - Properties.Settings.Default.UnlinkTopNumber); i--)
            {
                if (i < 1)
                    break;

                item = inbox.Items[i];
                if (item is MailItem)
                {
                    mailItem = (MailItem)item;
                    UnlinkMailItemFromSolsarix(mailItem);
                }
            }
        }

        /// <summary>
        /// Opens the linked record's page with the add-attachment trigger and the uploaded file
        /// name.
        /// </summary>
        private void EndUploadAttachment(string filename, MailItem mailItem)
        {
            if (!string.IsNullOrWhiteSpace(filename))
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                if (!mailPropHandler.IsEmpty)
                {
                    ExecutePluginServiceMethod(x => x.OpenSolsarixPage(mailPropHandler.SolsarixAboutType.ToLower(), "manage", mailPropHandler.SolsarixReferenceID, string.Format("tiptrigger=btnAddNewAttachment&FromFile={0}", filename)));
                }
            }
        }

        /// <summary>
        /// Lets the user pick any attachment, images included. The choice is saved to a temporary
        /// file and uploaded, and then the record's attachment page opens.
        /// </summary>
        internal void BeginUploadAttachment()
        {
            MailItem mailItem = GetMailItem();
            if (mailItem != null && CheckMailItemLegacyProperties(mailItem))
            {
                if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                {
                    List<Microsoft.Office.Interop.Outlook.Attachment> attachmentList = ConvertAttachmentsToAttachmentList(mailItem.Attachments);
                    if (attachmentList.Count > 0)
                    {
                        using (AttachmentChooser attachmentChooser = new AttachmentChooser(attachmentList))
                        {
                            DialogResult dialogResult = attachmentChooser.ShowDialog();
                            if (dialogResult == DialogResult.OK)
                            {
                                Microsoft.Office.Interop.Outlook.Attachment sa = attachmentChooser.SelectedAttachment;
                                if (sa != null)
                                {
                                    TryUploadFile(sa, file => EndUploadAttachment(file, mailItem));
                                }
                            }
                            else if (dialogResult == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Members

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Outlook asks the add-in for its ribbon through this override; a new Ribbon object is
        /// returned.
        /// </summary>
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }

        /// <summary>
        /// SetInbox must run before SetMailItemDefaults, which reads inbox. Connect runs here only
        /// when a client is already open. An exception in any step is logged, and the remaining
        /// steps, including the timer setup, are skipped.
        /// </summary>
        private void Application_Startup()
        {
            try
            {
                SetInbox();
                SetMailItemDefaults();
                SetOutlookCategories();

                if (this.AddinService != null && this.AddinService.State == CommunicationState.Opened)
                {
                    Execute(() => Connect());
                }

                // While the add-in is not connected, the tick repeats every 30 seconds. The first
                // tick with Connected true runs LinkDuringStartUp, which stops and disposes the
                // timer.
                timer.Interval = 30000;
                timer.Tick += delegate
                {
                    Execute(() =>
                    {
                        if (Connected)
                        {
                            LinkDuringStartUp();
                        }
                    });
                };
                timer.Start();
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// EntryIDCollection holds the new items' entry IDs separated by commas. Each ID is
        /// resolved through the session, and mail items are linked when the add-in is connected and
        /// automatic linking is on.
        /// </summary>
        private void Application_NewMailEx(string EntryIDCollection)
        {
            if (Ribbon != null && this.Connected && Properties.Settings.Default.EnableAutomaticLinking)
            {
                foreach(string id in EntryIDCollection.Split(new char[] { ',' }))
                {
                    object item = nameSpace.GetItemFromID(id);
                    if (item is MailItem)
                    {
                        MailItem mailItem = (MailItem)item;
                        LinkMailItem(mailItem);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the ribbon flags from the first selected item when an explorer is activated,
        /// and clears the inspector flag. Unlike Explorer_SelectionChange, it never starts a link.
        /// </summary>
        private void Explorer_Activate()
        {
            if (Ribbon != null && Connected)
            {
                MailItem selectedMailItem = GetSelectedMailItem();
                if (selectedMailItem != null)
                {
                    SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(selectedMailItem);
                    DoesMailItemHaveAttachments = selectedMailItem.HasAttachments();
                    IsMailItemLinked = mailPropHandler.IsLinked;
                    IsMailItemSelectedInspector = false;
                    IsMailItemSelectedExplorer = true;
                }
                else
                {
                    DoesMailItemHaveAttachments = false;
                    IsMailItemLinked = false;
                    IsMailItemSelectedInspector = false;
                    IsMailItemSelectedExplorer = false;
                }

                if(explorer != null)
                {
                    IsMultipleSelection = explorer.HasMultipleSelected();
                }
                
                Ribbon.Invalidate();
            }
        }

        /// <summary>
        /// Refreshes the ribbon flags and may link the newly selected mail.
        /// </summary>
        private void Explorer_SelectionChange()
        {
            if (Ribbon != null && Connected)
            {
                MailItem selectedMailItem = GetSelectedMailItem();
                if (selectedMailItem != null)
                {
                    SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(selectedMailItem);

                    IsMailItemLinked = mailPropHandler.IsLinked;
                    DoesMailItemHaveAttachments = selectedMailItem.HasAttachments();

                    // A link is tried only when the EntryID differs from the last one seen, the
                    // item has not been checked, it is not linked, and automatic linking is on.
                    // The last EntryID is updated either way, so reselecting the same mail does
                    // not repeat the lookup.
                    if (!selectedMailItem.EntryID.Equals(lastSelectedMailItemEntryID))
                    {
                        if (!mailPropHandler.HasBeenChecked)
                        {
                            if (!IsMailItemLinked)
                            {
                                if (Properties.Settings.Default.EnableAutomaticLinking)
                                {
                                    LinkMailItem(selectedMailItem);
                                }
                            }
                        }

                        lastSelectedMailItemEntryID = selectedMailItem.EntryID;
                    }

                    IsMailItemSelectedExplorer = true;
                }
                else
                {
                    IsMailItemSelectedExplorer = false;
                }

                if (explorer != null)
                {
                    IsMultipleSelection = explorer.HasMultipleSelected();
                }

                Ribbon.Invalidate();
            }
        }

        /// <summary>
        /// Wraps each newly opened mail inspector and ignores other item types.
        /// </summary>
        private void Inspectors_NewInspector(Inspector Inspector)
        {
            if (Inspector != null)
            {
                object item = Inspector.CurrentItem;
                if (item is MailItem)
                {
                    MailItemWrapper mailItemWrapper = new MailItemWrapper(Inspector);
                    mailItemWrapper.Closed += MailItemWrapper_Closed;
                    mailItemWrappers.Add(mailItemWrapper.ID, mailItemWrapper);
                }
            }
        }

        private void MailItemWrapper_Closed(Guid ID)
        {
            // Drops the wrapper once it reports Closed, so it is no longer referenced here.
            mailItemWrappers.Remove(ID);
        }

        /// <summary>
        /// Worker-thread body for CreateNoteQuick; its argument is the NoteInformation built on the
        /// UI thread.
        /// </summary>
        private void CreateNoteQuick_DoWork(object sender, DoWorkEventArgs e)
        {
            NoteInformation noteInformation = (NoteInformation)e.Argument;
            ExecutePluginServiceMethod(x => x.AddNote(
                noteInformation.AboutTypeID,
                noteInformation.ReferenceID,
                noteInformation.NoteActionID,
                noteInformation.Body
                ));
        }

        /// <summary>
        /// Runs CheckEmail off the UI thread and passes the same MailItemInformation on as the
        /// result. AboutItem is then filled, or null when no record matches or the call fails.
        /// </summary>
        private void LinkMailItem_DoWork(object sender, DoWorkEventArgs e)
        {
            MailItemInformation mailItemInformation = (MailItemInformation)e.Argument;
            SimpleAboutItem item = ExecutePluginServiceMethod(x => x.CheckEmail(mailItemInformation.SenderEmailAddress));

            mailItemInformation.AboutItem = item;
            e.Result = mailItemInformation;
        }

        /// <summary>
        /// Back on the captured context, looks the item up again by EntryID and stores the lookup
        /// result on it. An item that is no longer a mail item is skipped.
        /// </summary>
        private void LinkMailItem_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MailItemInformation mailItemInformation = (MailItemInformation)e.Result;
            object item = nameSpace.GetItemFromID(mailItemInformation.EntryID);
            if (item is MailItem)
            {
                MailItem mailItem = (MailItem)item;
                LinkMailItemToSolsarix(mailItem, mailItemInformation.AboutItem);
            }
        }

        /// <summary>
        /// A false Ping disconnects. ExecutePluginServiceMethod also returns false when the call
        /// throws or no client opens within 500 ms, so those cases disconnect too.
        /// </summary>
        private void Ping_Tick(object sender, EventArgs e)
        {
            if (!ExecutePluginServiceMethod(x => x.Ping()))
            {
                Execute(() => Globals.ThisAddIn.Disconnect());
            }
        }

        /// <summary>
        /// Logs the unhandled exception, disconnects, and shows a notification bubble through the
        /// service.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            log.Error((Exception)e.ExceptionObject);
            Execute(() => Globals.ThisAddIn.Disconnect());
            ShowNotificationBubble(ToolTipIcon.Error, "An unexpected error occured. Please contact your solsarix administrator.");
        }

        /// <summary>
        /// Adds the category to the session only when OutlookCategoryExists reports it missing, so
        /// repeated startups add no duplicates.
        /// </summary>
        private void CreateOutlookCategory(string categoryName, Microsoft.Office.Interop.Outlook.OlCategoryColor categoryColor)
        {
            Microsoft.Office.Interop.Outlook.Categories categories = this.Application.Session.Categories;
            if (!OutlookCategoryExists(categoryName))
            {
                categories.Add(categoryName, categoryColor);
            }
        }

        /// <summary>
        /// A missing name may give null or make the Categories indexer throw; both count as not
        /// existing.
        /// </summary>
        private bool OutlookCategoryExists(string categoryName)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.Category testCategory = this.Application.Session.Categories[categoryName];
                if (testCategory != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the COM collection into a List so it can be filtered and passed to
        /// AttachmentChooser. An empty collection gives an empty list.
        /// </summary>
        private List<Microsoft.Office.Interop.Outlook.Attachment> ConvertAttachmentsToAttachmentList(Microsoft.Office.Interop.Outlook.Attachments attachments)
        {
            List<Microsoft.Office.Interop.Outlook.Attachment> attachmentList = new List<Microsoft.Office.Interop.Outlook.Attachment>();

            if (attachments.Count > 0)
            {
                foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in attachments)
                {
                    attachmentList.Add(attachment);
                }
            }

            return attachmentList;
        }

        /// <summary>
        /// Keeps the attachments whose lower-cased extension is not found as a substring of the
        /// extensions string. "cv.PDF" gives ".pdf", which is not found, so it is kept. "photo.JPG"
        /// gives ".jpg", which is found, so it is dropped.
        /// </summary>
        private List<Microsoft.Office.Interop.Outlook.Attachment> FilterAttachmentsByExtension(List<Microsoft.Office.Interop.Outlook.Attachment> attachments, string extensions)
        {
            List<Microsoft.Office.Interop.Outlook.Attachment> filteredAttachments = new List<Microsoft.Office.Interop.Outlook.Attachment>();
            foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in attachments)
            {
                if (!extensions.ToLower().Contains(Path.GetExtension(attachment.FileName.ToLower())))
                {
                    filteredAttachments.Add(attachment);
                }
            }

            return filteredAttachments;
        }

        /// <summary>
        /// Removes .jpg, .jpeg, .gif and .png attachments from the list.
        /// </summary>
        private List<Microsoft.Office.Interop.Outlook.Attachment> FilterImageAttachments(List<Microsoft.Office.Interop.Outlook.Attachment> attachments)
        {
            return FilterAttachmentsByExtension(attachments, ".jpg .jpeg .gif .png");
        }

        /// <summary>
        /// Returns the recipient's SMTP address. Exchange ("EX") users and remote users give
        /// ExchangeUser.PrimarySmtpAddress, other Exchange entries are read through
        /// PropertyAccessor with PR_SMTP_ADDRESS, and any other address type returns Address as is.
        /// A missing address entry or ExchangeUser gives null, and a null recipient throws
        /// ArgumentNullException.
        /// </summary>
        internal string GetRecipientSMTPAddress(Microsoft.Office.Interop.Outlook.Recipient recipient)
        {
            if (recipient == null)
            {
                throw new ArgumentNullException();
            }

            if (recipient.AddressEntry != null)
            {
                if (recipient.AddressEntry.Type.Equals("EX"))
                {
                    if (recipient.AddressEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry ||
                        recipient.AddressEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                    {
                        Microsoft.Office.Interop.Outlook.ExchangeUser exchangeUser = recipient.AddressEntry.GetExchangeUser();
                        if (exchangeUser != null)
                        {
                            return exchangeUser.PrimarySmtpAddress;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return (string)recipient.AddressEntry.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS);
                    }
                }
                else
                {
                    return recipient.Address;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Applies the same rules to the sender, keyed on SenderEmailType. A null type or a null
        /// Sender gives null; a non-Exchange type returns SenderEmailAddress.
        /// </summary>
        internal string GetSenderSMTPAddress(MailItem mailItem)
        {
            if (mailItem == null)
            {
                throw new ArgumentNullException();
            }

            if (mailItem.SenderEmailType != null)
            {
                if (mailItem.SenderEmailType.Equals("EX"))
                {
                    AddressEntry sender = mailItem.Sender;
                    if (sender != null)
                    {
                        if (sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry ||
                            sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                        {
                            ExchangeUser exchangeUser = sender.GetExchangeUser();
                            if (exchangeUser != null)
                            {
                                return exchangeUser.PrimarySmtpAddress;
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            return (string)sender.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return mailItem.SenderEmailAddress;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Picks the mail the ribbon refers to: the explorer selection when that flag is set,
        /// otherwise the active inspector's item when its flag is set, otherwise null.
        /// </summary>
        private MailItem GetMailItem()
        {
            if (IsMailItemSelectedExplorer)
            {
                return GetSelectedMailItem();
            }
            else if (IsMailItemSelectedInspector)
            {
                return GetOpenedMailItem();
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the active inspector's mail item, or null when no inspector is active or it
        /// shows another item type.
        /// </summary>
        private MailItem GetOpenedMailItem()
        {
            Inspector inspector = this.Application.ActiveInspector();
            if (inspector != null)
            {
                object item = inspector.CurrentItem;
                if (item is MailItem)
                {
                    return (MailItem)item;
                }
            }

            return null;
        }

        /// <summary>
        /// Only the first selected item counts. If it is not a mail item, the result is null even
        /// when later items are mail.
        /// </summary>
        private MailItem GetSelectedMailItem()
        {
            if(explorer != null)
            {
                object item = explorer.Selection.Cast<object>().FirstOrDefault();
                if (item is MailItem)
                {
                    return (MailItem)item;
                }
            }

            return null;
        }

        /// <summary>
        /// Compares by EntryID, so a different COM reference to the same mail still matches.
        /// </summary>
        private bool IsMailItemCurrentlySelected(MailItem mailItem)
        {
            MailItem selectedMailItem = GetSelectedMailItem();
            if (selectedMailItem != null && mailItem.EntryID.Equals(selectedMailItem.EntryID))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Background link. It skips items that are already linked themselves or have no sender
        /// SMTP address. Otherwise it runs CheckEmail on a BackgroundWorker and stores the result
        /// in LinkMailItem_RunWorkerCompleted. Only strings cross to the worker thread.
        /// </summary>
        private void LinkMailItem(MailItem mailItem)
        {
            if (mailItem != null)
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);

                if (!mailPropHandler.IsLinkedItself)
                {
                    string emailAddress = GetSenderSMTPAddress(mailItem);
                    if (!string.IsNullOrWhiteSpace(emailAddress))
                    {
                        MailItemInformation mailItemInformation = new MailItemInformation
                        {
                            EntryID = mailItem.EntryID,
                            SenderEmailAddress = emailAddress
                        };

                        SynchronizeContext.Ensure();
                        BackgroundWorker backgroundWorker = new BackgroundWorker();
                        backgroundWorker.DoWork += LinkMailItem_DoWork;
                        backgroundWorker.RunWorkerCompleted += LinkMailItem_RunWorkerCompleted;
                        backgroundWorker.RunWorkerAsync(mailItemInformation);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatched variant of LinkMailItem with the same skip rules. Its callback stores the
        /// CheckEmail result through the two-argument overload.
        /// </summary>
        private void LinkMailItemToSolsarix(MailItem mailItem)
        {
            if (mailItem != null)
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                if (!mailPropHandler.IsLinkedItself)
                {
                    string emailAddress = GetSenderSMTPAddress(mailItem);
                    if (!string.IsNullOrWhiteSpace(emailAddress))
                    {
                        this.ExecutePluginMethodDispatch((x) => x.CheckEmail(emailAddress),
                            aboutItem => { LinkMailItemToSolsarix(mailItem, aboutItem); });
                    }
                }
            }
        }

        /// <summary>
        /// Writes the lookup result onto the item and saves it. A null aboutItem is also passed to
        /// Link, and the ribbon flag then reads not linked.
        /// </summary>
        private void LinkMailItemToSolsarix(MailItem mailItem, SimpleAboutItem aboutItem)
        {
            if (mailItem != null)
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                mailPropHandler.Link(aboutItem);
                mailItem.Save();

                // The ribbon is refreshed only when this item is the current selection.
                if (IsMailItemCurrentlySelected(mailItem))
                {
                    IsMailItemLinked = aboutItem != null;
                    Ribbon.Invalidate();
                }
            }
        }

        /// <summary>
        /// Clears the link data and saves the item, then updates the ribbon when it is the selected
        /// mail.
        /// </summary>
        private void UnlinkMailItemFromSolsarix(MailItem mailItem)
        {
            if (mailItem != null)
            {
                SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                mailPropHandler.Unlink();
                mailItem.Save();

                if (IsMailItemCurrentlySelected(mailItem))
                {
                    IsMailItemLinked = false;
                    Ribbon.Invalidate();
                }
            }
        }

        /// <summary>
        /// Uses the inbox of the store whose StoreID matches DefaultStoreID. When the setting is
        /// blank or no store matches, the session's default store is used. CachedExchangeMode is
        /// read from the same store.
        /// </summary>
        private void SetInbox()
        {
            if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.DefaultStoreID))
            {
                Microsoft.Office.Interop.Outlook.Stores stores = nameSpace.Stores;
                foreach (Microsoft.Office.Interop.Outlook.Store store in stores)
                {
                    if (store.StoreID.Equals(Properties.Settings.Default.DefaultStoreID))
                    {
                        CachedExchangeMode = store.IsCachedExchange;
                        inbox = (Microsoft.Office.Interop.Outlook.Folder)store.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);
                        return;
                    }
                }
            }

            CachedExchangeMode = nameSpace.DefaultStore.IsCachedExchange;
            inbox = (Microsoft.Office.Interop.Outlook.Folder)nameSpace.DefaultStore.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);
        }

        /// <summary>
        /// Records the inbox item at the highest index. firstMailItemEntryID marks where
        /// LinkDuringStartUp stops. lastSelectedMailItemEntryID keeps Explorer_SelectionChange from
        /// auto-linking that item when it is first selected. The flags make the ribbon treat it as
        /// the selected explorer mail.
        /// </summary>
        private void SetMailItemDefaults()
        {
            int itemCount = inbox.Items.Count;
            object item = null;
            MailItem mailItem = null;
            if(inbox != null && 
                inbox.Items != null && 
                itemCount > 0)
            {
                item = inbox.Items[itemCount];
                if (item is MailItem)
                {
                    mailItem = (MailItem)item;
                    SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler = emailPropHandler.ForMailItem(mailItem);
                    firstMailItemEntryID = mailItem.EntryID;
                    lastSelectedMailItemEntryID = mailItem.EntryID;
                    IsMailItemLinked = mailPropHandler.IsLinked;
                    IsMailItemSelectedExplorer = true;
                }
            }
        }

        /// <summary>
        /// Makes sure each entry in OutlookCategories exists in the session.
        /// </summary>
        private void SetOutlookCategories()
        {
            foreach(OutlookCategory outlookCategory in OutlookCategories)
            {
                CreateOutlookCategory(outlookCategory.Name, outlookCategory.Color);
            }
        }

        /// <summary>
        /// Runs an action and turns any exception into a log entry plus a user notice. With
        /// EnableDebugMessages set, the notice is a dialog containing the full exception; otherwise
        /// it is a notification bubble sent through the service. Callers never receive the
        /// exception.
        /// </summary>
        internal void Execute(Action action)
        {
            try
            {
                action();
            }
            catch(Exception ex)
            {
                log.Error(ex);
                if (Properties.Settings.Default.EnableDebugMessages)
                {
                    ShowDialog("An error has occured. If you continue to experience difficulties, please contact your " +
                               "solsarix administrator and include the solsarix Add-in Suite log.\r\n" + ex,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    ShowNotificationBubble(ToolTipIcon.Error, "An error has occured. If you continue to experience difficulties, please contact your " +
                        "solsarix administrator and include the solsarix Add-in Suite log.");
                }
            }
        }

        /// <summary>
        /// Returns whether a mail item is linked.
        /// </summary>
        /// <param name="mailItem">The mail item.</param>
        /// <returns>Boolean</returns>
        public bool IsLinked(MailItem mailItem)
        {
            return emailPropHandler.ForMailItem(mailItem).IsLinked;
        }

        /// <summary>
        /// Gate for record actions. When GetNonEntitySpecificData returns null, the action may
        /// proceed. Otherwise, an item not yet linked itself gets a link lookup started. Once the
        /// item is linked itself, the older data is removed and saved, and the action proceeds only
        /// when the current about type equals the older one; if not, a warning names both types.
        /// Every other case returns false.
        /// </summary>
        private bool CheckMailItemLegacyProperties(MailItem mailItem)
        {
            SolsarixMailItemPropertyHandler.SingleMailItemHandler mailPropHandler =
                emailPropHandler.ForMailItem(mailItem);

            SolsarixMailItemPropertyHandler.SingleMailItemHandler nonEntitySpecificHandle = mailPropHandler.GetNonEntitySpecificData();
            if (nonEntitySpecificHandle != null)
            {
                if (!mailPropHandler.IsLinkedItself)
                {
                    LinkMailItemToSolsarix(mailItem);
                }

                if (mailPropHandler.IsLinkedItself)
                {
                    string legacyType = nonEntitySpecificHandle.SolsarixAboutType;
                    string legacyReferenceID = nonEntitySpecificHandle.SolsarixReferenceID;

                    // The older data is removed before the type comparison, so it is gone even
                    // when the warning is shown.
                    nonEntitySpecificHandle.Unlink();
                    mailItem.Save();

                    if (mailPropHandler.SolsarixAboutType == legacyType)
                    {
                        return true;
                    }

                    // An empty current type appears as "none" in the warning.
                    string externalCurrentRecordType = String.IsNullOrEmpty(mailPropHandler.SolsarixAboutType) ? "none" : mailPropHandler.SolsarixAboutType;
                    ShowDialog(
                        "The action cannot complete as requested because the email category for the selected item is different from the record type in solsarix. The solsarix type is " +
                        legacyType + " and the email category is " + externalCurrentRecordType + ".",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                    return false;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared message box with the add-in's caption; returns the button the user pressed.
        /// </summary>
        private DialogResult ShowDialog(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, "solsarix", buttons, icon);
        }

        /// <summary>
        /// Sent through the service, so it also waits for a connection and can fail like any other
        /// call.
        /// </summary>
        private void ShowNotificationBubble(ToolTipIcon icon, string message)
        {
            ExecutePluginServiceMethod((x) => x.ShowNotificationBubble(icon, message));
        }

        /// <summary>
        /// Void form of ExecutePluginServiceMethod; the action is wrapped in a function that
        /// returns null.
        /// </summary>
        internal void ExecutePluginServiceMethod(Action<AddinServiceClient> action)
        {
            ExecutePluginServiceMethod<object>(client =>
            {
                action(client);
                return null;
            });
        }

        /// <summary>
        /// Synchronous service call. WaitForConnected gives the client up to 500 ms to reach
        /// Opened; if it does not, the add-in disconnects, warns the user and returns default(T).
        /// If the call throws, the exception is logged, the client is aborted and cleared so
        /// AddinService builds a new one, and the user is notified. The result is then default(T):
        /// null, false or 0.
        /// </summary>
        internal T ExecutePluginServiceMethod<T>(Func<AddinServiceClient, T> action)
        {
            Func<T> internalMethod = () =>
            {
                CommunicationState originalState = this.AddinService.State;

                // The AddinService getter takes serviceLock again inside this lock. Monitor locks
                // are reentrant on the same thread, so the nested lock does not deadlock.
                try
                {
                    // One call at a time: Mono's net.tcp client can hand overlapping calls each other's replies.
                    lock (serviceLock)
                        return action(this.AddinService);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    // Under Mono a client whose service went away stays Opened: it is dropped, so the next call builds a new one.
                    lock (serviceLock) { addinService?.Abort(); addinService = null; }

                    // The notice follows the same debug-setting rule as Execute.
                    if (Properties.Settings.Default.EnableDebugMessages)
                    {
                        ShowDialog(
                                    "An error has occured. If you continue to experience difficulties, please contact your " +
                                    "solsarix administrator and include the solsarix Add-in Suite log.\r\n" + ex,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ShowNotificationBubble(ToolTipIcon.Error, "An error has occured. If you continue to experience difficulties, please contact your " +
                            "solsarix administrator and include the solsarix Add-in Suite log.");
                    }
                }

                return default(T);
            };

            // If no companion process is running, FindLocalPort returns 0 on every poll, so after
            // 500 ms this takes the warning path.
            if (WaitForConnected(500))
            {
                return internalMethod();
            }
            else
            {
                // Disconnect runs inside Execute, so an exception it throws is reported rather
                // than propagated.
                Execute(()=>Globals.ThisAddIn.Disconnect());
                ShowDialog("The solsarix Outlook Add-in requires solsarix Local to be running and your credentials validated. Please make sure solsarix Local is running and your credentials are validated.",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return default(T);
        }

        /// <summary>
        /// Asynchronous form. The call is wrapped in ExecutePluginServiceMethod, so failures still
        /// give default(T) and a notice, and the result goes to onComplete.
        /// </summary>
        internal void ExecutePluginMethodDispatch<T>(Func<AddinServiceClient, T> action, Action<T> onComplete = null, Action<Exception> onException = null)
        {
            Func<T> method = () => ExecutePluginServiceMethod(action);
            Action<T> complete = result =>
                                 {
                                     try
                                     {
                                         // An exception thrown by onComplete is passed to
                                         // onException, or dropped when no onException is given.
                                         onComplete?.Invoke(result);
                                     }
                                     catch (Exception e)
                                     {
                                         onException?.Invoke(e);
                                     }
                                 };

            dispatcher.Execute(method, complete, onException);
        }

        /// <summary>
        /// Void form of ExecutePluginMethodDispatch. onComplete is called with no arguments in
        /// place of the typed completion.
        /// </summary>
        internal void ExecutePluginMethodDispatch(Action<AddinServiceClient> action, Action onComplete = null, Action<Exception> onException = null)
        {
            ExecutePluginMethodDispatch<object>(client =>
            {
                action(client);
                return null;
            }, _ => onComplete(), onException);
        }

        /// <summary>
        /// Finds the companion process's port. It locates the top-level window titled
        /// "solsarixLocalHidden", gets that window's process ID, and reads the registry value named
        /// by the ID under HKCU\SOFTWARE\solsarix\Local\Pids; for process ID 1234 the value named
        /// "1234" is read. A missing window, key or value gives 0, which AddinService treats as
        /// unavailable.
        /// </summary>
        private int FindLocalPort()
        {
            IntPtr hwnd = FindWindow(null, "solsarixLocalHidden");
            if (hwnd.ToInt32() != 0)
            {
                uint pid = 0;
                GetWindowThreadProcessId(hwnd, out pid);

                using (RegistryKey pidsKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\solsarix\Local\Pids"))
                {
                    if (pidsKey != null)
                    {
                        // The stored value is unboxed with an int cast, so it must be a DWORD
                        // value.
                        return (int)(pidsKey.GetValue(pid.ToString()) ?? 0);
                    }
                }
            }
            return 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Current client, created lazily by AddinService and cleared by Disconnect or after a
        /// failed call.
        /// </summary>
        private AddinServiceClient addinService;
        /// <summary>
        /// Guards client creation and every service call.
        /// </summary>
        private readonly object serviceLock = new object();

        /// <summary>
        /// Returns the client, building and opening a new one over NetTcpBinding ("nettcp"
        /// configuration) when there is none or the old one is Faulted.
        /// </summary>
        private AddinServiceClient AddinService
        {
            get
            {
                // Under the calls' lock, so threads that find no client build and open only one.
                lock (serviceLock)
                {
                    if (addinService == null || addinService.State == CommunicationState.Faulted)
                    {
                        try
                        {
                            int port = FindLocalPort();
                            // With no port found, the getter returns null and leaves the field
                            // untouched.
                            if (port == 0)
                            {
                                return null;
                            }

                            addinService?.Abort();
                            // The endpoint is localhost on the found port, at path AddinService.
                            addinService = new AddinServiceClient(new NetTcpBinding("nettcp"), new EndpointAddress(string.Format("net.tcp://localhost:{0}/AddinService", port)));
                            addinService.Open();
                        }
                        catch (Exception e)
                        {
                            // If opening fails, the error is logged, the half-made client is
                            // aborted and the getter returns null.
                            log.Error(e);
                            addinService?.Abort();
                            addinService = null;
                        }
                    }

                    return addinService;
                }
            }
        }

        /// <summary>
        /// Folder under the user's local application data that holds uploads and opened
        /// attachments. Callers create it with Directory.CreateDirectory before writing to it.
        /// </summary>
        internal string TemporaryDirectory
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "solsarix", "solsarix Add-in Suite", "Temporary");
            }
        }
        #endregion

        /// <summary>
        /// Saves the attachment to a new temporary file with the same extension and uploads that
        /// copy.
        /// </summary>
        private void TryUploadFile(Microsoft.Office.Interop.Outlook.Attachment attachment, Action<string> onUpload)
        {
            string temp = GetTemporaryFile(Path.GetExtension(attachment.FileName));
            attachment.SaveAsFile(temp);

            TryUploadFile(temp, onUpload);
        }

        /// <summary>
        /// Dispatches UploadFile. A non-empty returned file name goes to onUpload; an empty or
        /// failed result shows an error bubble instead.
        /// </summary>
        private void TryUploadFile(string path, Action<string> onUpload)
        {
            this.ExecutePluginMethodDispatch((x) => x.UploadFile(path), (filename) =>
            {
                if (!string.IsNullOrEmpty(filename))
                    onUpload(filename);
                else
                    ExecutePluginServiceMethod(x => x.ShowNotificationBubble(ToolTipIcon.Error, "Unable to upload file. Please notify your solsarix administrator."));
            });
        }

        /// <summary>
        /// Returns a unique path in TemporaryDirectory after creating the folder. A missing dot is
        /// added, so "txt" gives "&lt;guid&gt;.txt" and ".pdf" gives "&lt;guid&gt;.pdf".
        /// </summary>
        private string GetTemporaryFile(string ext)
        {
            Directory.CreateDirectory(TemporaryDirectory);
            string end = ext.StartsWith(".") ? "" : ".";
            return Path.Combine(TemporaryDirectory, Guid.NewGuid().ToString() + end + ext);
        }

        /// <summary>
        /// Writes the text to a new .txt temporary file and uploads it the same way as an
        /// attachment.
        /// </summary>
        private void TryUploadContent(string content, Action<string> onUpload)
        {
            string filePath = GetTemporaryFile("txt");
            File.WriteAllText(filePath, content);

            TryUploadFile(filePath, onUpload);
        }

        #region Web Interop

        /// <summary>
        /// Polls AddinService until its client is Opened or timeoutMs has passed. Each poll may try
        /// to build and open a client.
        /// </summary>
        private bool WaitForConnected(int timeoutMs)
        {
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < timeoutMs)
            {
                if (AddinService != null && AddinService.State == CommunicationState.Opened)
                    return true;

                // Sleep(0) only gives up the rest of the time slice, so the loop keeps polling for
                // the whole wait.
                System.Threading.Thread.Sleep(0);
            }

            return false;
        }

        #endregion

		#region Designer generated code

		/// <summary>
		/// Hooks the startup and shutdown handlers to the add-in's events.
		/// </summary>
		private void InternalStartup()
        {
            this.Startup += ThisAddIn_Startup;
            this.Shutdown += ThisAddIn_Shutdown;
        }

        #endregion
    }
}
