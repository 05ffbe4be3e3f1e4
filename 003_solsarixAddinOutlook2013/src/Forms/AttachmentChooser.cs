/*
 * Modal dialog that lists the given Outlook attachments by file name and reports the user's pick
 * through SelectedAttachment. Each row stores its Attachment object in Tag. The Choose button is
 * enabled only while a row is selected. SelectedAttachment stays null unless Choose closes the
 * dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace solsarix.Addin.Outlook2013.Forms
{
    using Microsoft.Office.Interop.Outlook;

    public partial class AttachmentChooser : Form
    {
        public AttachmentChooser(List<Attachment> attachments)
        {
            InitializeComponent();
            InitializeData(attachments);
        }

        /// <summary>
        /// Null until chooseButton_Click runs, so callers read it only after an OK result.
        /// </summary>
        public Attachment SelectedAttachment { get; private set; }

        #region Form Elements

        private void InitializeData(List<Attachment> attachments)
        {
            foreach (Attachment attachment in attachments)
            {
                ListViewItem listItem = new ListViewItem();
                listItem.Text = attachment.FileName;
                listItem.Tag = attachment;
                attachmentsListView.Items.Add(listItem);
            }
        }

        #endregion

        #region Event Handlers

        private void attachmentsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-evaluated on every selection change, so Choose turns off again when the selection
            // is cleared.
            chooseButton.Enabled = attachmentsListView.SelectedItems.Count > 0;
        }

        private void chooseButton_Click(object sender, EventArgs e)
        {
            // SelectedItems[0] always exists here, because the button is disabled while nothing is
            // selected.
            SelectedAttachment = (Attachment)attachmentsListView.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
