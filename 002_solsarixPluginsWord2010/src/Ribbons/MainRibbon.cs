/*
 * Drives the Word ribbon: it switches which buttons are enabled depending on whether the active
 * document is linked to an attachment, fills the snippet gallery, and inserts a chosen snippet at
 * the cursor. Opening the gallery runs galSnippets_ItemsLoading, which shows a loading placeholder
 * and hands BeginLoadSnippets and EndLoadSnippets to the add-in's dispatcher. The first step
 * fetches snippets when a user name is known, and the second rebuilds the gallery from that list.
 * Snippets, AreSnippetsLoaded and BookmarksCount are state shared across these methods. The other
 * buttons forward to add-in methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;
using solsarix.Addin.Common.DataModels;
using solsarix.Plugins.Word2010.Properties;

namespace solsarix.Plugins.Word2010.Ribbons
{
    public partial class MainRibbon
    {
        /// <summary>
        /// Reads never return null: an unset or null backing field is replaced with an empty array,
        /// so the Count() and Any() callers need no null check.
        /// </summary>
        private IEnumerable<SimpleEditorSnippet> Snippets
        {
            get
            {
                if(_snippets == null) _snippets = new SimpleEditorSnippet[]{};
                return _snippets;
            }
            set
            {
                _snippets = value;
            }
        }

        /// <summary>
        /// Disables the action buttons; only the dashboard button stays enabled.
        /// </summary>
        public void DisableAllToolbarButtons()
        {
            btnNewCandidate.Enabled = false;
            btnNewPosition.Enabled = false;
            btnAddToExisting.Enabled = false;
            galSnippets.Enabled = false;
            btnDashboard.Enabled = true;
        }

        /// <summary>
        /// Enables buttons that are used to perform actions on unlinked documents.
        /// </summary>
        public void EnableButtonsForUnlinked()
        {
            btnNewCandidate.Enabled = true;
            btnNewPosition.Enabled = true;
            // The tip is reset here because EnableButtonsForLinked rewrites it; without this, a
            // document that goes from linked back to unlinked would keep the "new version"
            // wording.
            btnAddToExisting.SuperTip = "Save and upload this document as an attachment to an existing record.";
            btnAddToExisting.Enabled = true;
            btnDashboard.Enabled = true;
            galSnippets.Enabled = true;
        }

        /// <summary>
        /// Enables buttons that are used to perform actions on attachments.
        /// </summary>
        public void EnableButtonsForLinked()
        {
            // For a linked document, creating a candidate or position is turned off, while
            // AddToExisting stays on with a tip about uploading a new version.
            btnNewCandidate.Enabled = false;
            btnNewPosition.Enabled = false;
            btnAddToExisting.SuperTip = "Save and upload this document as a new version of this attachment.";
            btnAddToExisting.Enabled = true;
            btnDashboard.Enabled = true;
            galSnippets.Enabled = true;
        }

        private void MainRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Publishing this instance on the add-in lets it call SetAttachmentInfo and the
            // enable/disable methods on this ribbon.
            Globals.ThisAddIn.MainRibbon = this;

            galSnippets.Click += new RibbonControlEventHandler(galSnippets_Click);
        }

        private void BeginLoadSnippets()
        {
            // This is the same test as in galSnippets_ItemsLoading, so a load that returned no
            // snippets is retried the next time the gallery opens.
            if (!AreSnippetsLoaded || (Snippets.Count() == 0))
            {
                // With no logged-in user name the fetch is skipped and AreSnippetsLoaded keeps its
                // value, so a first attempt ends with the error icon.
                if (!string.IsNullOrEmpty(Globals.ThisAddIn.CurrentLoginInfo?.UserName))
                {
                    //If we have enough permissions, we'll try to load snippets.
                    Snippets = Globals.ThisAddIn.ExecPluginHandleMethod((c) => c.GetSnippets());
                    // The flag is set even for an empty result; EndLoadSnippets then shows the
                    // empty icon instead of the error icon.
                    AreSnippetsLoaded = true;
                }
            }
        }

        private void EndLoadSnippets()
        {
            //Clear the item list..
            galSnippets.Items.Clear();

            // There are three outcomes: not loaded gives the error icon, loaded but empty gives
            // the empty icon, and otherwise the gallery gets one item per snippet.
            if (AreSnippetsLoaded)
            {
                if (Snippets.Count() > 0)
                {
                    try
                    {
                        // This sets the protocol process-wide for the WebClient thumbnail
                        // downloads below.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        foreach (SimpleEditorSnippet snip in Snippets)
                        {
                            Directory.CreateDirectory(Globals.ThisAddIn.TempDirectory);
                            // The cache name is "thumb_" plus the snippet name with its spaces
                            // removed, e.g. "Intro Text" becomes "thumb_IntroText";
                            // Path.GetFileName drops any directory part, so the file lands
                            // directly in TempDirectory.
                            string img_cache = Path.Combine(Globals.ThisAddIn.TempDirectory, Path.GetFileName("thumb_" + snip.Name.Replace(" ", "").Trim()));

                            RibbonDropDownItem item = this.Factory.CreateRibbonDropDownItem();
                            item.Label = snip.Name;
                            item.SuperTip = snip.Name;
                            item.Image = Resources.Snippets;

                            if (!string.IsNullOrEmpty(snip.ThumbnailURL))
                            {
                                // A thumbnail is downloaded only when no cached file exists, so
                                // later loads reuse the file on disk.
                                if (!File.Exists(img_cache))
                                {
                                    using (WebClient client = new WebClient())
                                    {
                                        client.DownloadFile(snip.ThumbnailURL, img_cache);
                                    }
                                }
                                // If the cached file can't be read as an image, the item keeps the
                                // default Snippets image and the error is logged.
                                try
                                {
                                    item.Image = Bitmap.FromFile(img_cache);
                                }
                                catch (Exception ex)
                                {
                                    Globals.ThisAddIn.LogMessage(ex);
                                }
                            }

                            galSnippets.Items.Add(item);

                        }
                    }
                    catch (Exception ex)
                    {
                        //Something errored, list the error icon.
                        RibbonDropDownItem item = this.Factory.CreateRibbonDropDownItem();
                        item.Image = Resources.SnippetsError;
                        galSnippets.Items.Add(item);
                        Globals.ThisAddIn.LogMessage(ex);
                    }
                }
                else
                {
                    //List the empty icon.
                    RibbonDropDownItem item = this.Factory.CreateRibbonDropDownItem();
                    item.Image = Resources.SnippetsEmpty;
                    galSnippets.Items.Add(item);
                }
            }
            else
            {
                //Show the error icon if we didn't have permissions.
                RibbonDropDownItem item = this.Factory.CreateRibbonDropDownItem();
                item.Image = Resources.SnippetsError;
                galSnippets.Items.Add(item);
            }

            // Clears the status bar message set in galSnippets_ItemsLoading.
            Globals.ThisAddIn.Application.StatusBar = string.Empty;
        }

        private void galSnippets_ItemsLoading(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // When snippets are already loaded and not empty, the items built by an earlier
                // EndLoadSnippets are left as they are.
                if (!AreSnippetsLoaded || (Snippets.Count() == 0))
                {
                    Globals.ThisAddIn.Application.StatusBar = "solsarix Word Plugin: Loading snippets for current document...";
                    //Clear the item list..
                    galSnippets.Items.Clear();
                    // The placeholder shows until EndLoadSnippets, which the dispatcher runs after
                    // BeginLoadSnippets, clears and refills the list.
                    RibbonDropDownItem item = this.Factory.CreateRibbonDropDownItem();
                    item.Image = Resources.SnippetsLoading;
                    galSnippets.Items.Add(item);

                    //If we haven't loaded snippets, we must load them.
                    Globals.ThisAddIn._dispatcher.Execute(BeginLoadSnippets, EndLoadSnippets, null);
                }
            }
            catch (Exception ex)
            {
                Globals.ThisAddIn.LogMessage(ex);
            }
        }

        private void galSnippets_Click(object sender, RibbonControlEventArgs e)
        {
            //Insert the snippet content at the cursor position.
            if (Snippets.Any(s => s.Name == ((RibbonGallery)sender).SelectedItem.Label))
            {
                // The selected item is matched to a snippet by Label equal to Name; with duplicate
                // names, First takes the earliest.
                Document doc = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveDocument);
                var snip = Snippets.First(s => s.Name == ((RibbonGallery)sender).SelectedItem.Label);
                Directory.CreateDirectory(Globals.ThisAddIn.TempDirectory);
                string snippetFile = Path.Combine(Globals.ThisAddIn.TempDirectory, "snippet.html");
                // The old file is deleted first because AppendAllText would otherwise add to its
                // previous content.
                if (File.Exists(snippetFile)) File.Delete(snippetFile);
                File.AppendAllText(snippetFile, "<!DOCTYPE html>" + snip.Content);
                // Each insertion gets a fresh bookmark name from the counter, e.g. a counter of 3
                // gives "Bookmark3" and then becomes 4, and the file is inserted into that
                // bookmark's range.
                var bm = doc.Bookmarks.Add("Bookmark" + BookmarksCount.ToString());
                BookmarksCount++;
                bm.Range.InsertFile(snippetFile);
                File.Delete(snippetFile);
            }
        }

        private void btnNewCandidate_Click(object sender, RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.NewCandidate();
        }

        private void btnNewPosition_Click(object sender, RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.NewPosition();
        }

        private void btnAddToExisting_Click(object sender, RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.AddToExisting();
        }

        private void btnDashboard_Click(object sender, RibbonControlEventArgs e)
        {
            // While the add-in is not enabled, this button refreshes its status instead of opening
            // the dashboard.
            if (Globals.ThisAddIn.IsEnabled) Globals.ThisAddIn.OpenDashboard();
            else Globals.ThisAddIn.RefreshStatus();
        }

        private void btnSettings_Click(object sender, RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.OpenSettings();
        }

        private void btnCurrentAttachment_Click(object sender, RibbonControlEventArgs e)
        {
            // The message reuses the SuperTip text that SetAttachmentInfo built.
            Globals.ThisAddIn.ShowMessageBox("You are editing a current attachment:\r\n\r\n" + btnCurrentAttachment.SuperTip, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        internal void SetAttachmentInfo(SimpleAttachment att)
        {
            try
            {
                if (att != null)
                {
                    // The tip reads "Name (TypeName)", then "Uploaded on" with the short date, a
                    // blank line, and the description.
                    btnCurrentAttachment.SuperTip = string.Format("{0} ({1})\r\nUploaded on {2}\r\n\r\n{3}", att.Name, att.TypeName, att.AddedOn.ToShortDateString(), att.Description);

                    btnCurrentAttachment.Visible = true;
                    EnableButtonsForLinked();
                }
                else
                {
                    // A null attachment hides the info button and returns the ribbon to the
                    // unlinked button layout.
                    btnCurrentAttachment.Visible = false;
                    EnableButtonsForUnlinked();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the buttons can be left in their previous
                // state.
                Globals.ThisAddIn.LogMessage(ex);
            }
        }
    }
}
