/*
 * Builds a dialog from the note actions the service reports and returns the ID of the chosen one
 * through SelectedNoteAction. Each row shows an action's name and keeps its ID in Tag. When quick
 * notes are unsupported the service lambda returns an empty list; the list is then hidden,
 * notSupportedLabel is shown and OK stays disabled. OK is enabled only while a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace solsarix.Addin.Outlook2013.Forms
{
    public partial class NoteActionChooser : Form
    {
        public NoteActionChooser()
        {
            InitializeComponent();
            InitializeData();
        }

        /// <summary>
        /// Set only by okButton_Click and stays null after Cancel.
        /// </summary>
        public string SelectedNoteAction { get; private set; }

        #region Form Elements

        private void InitializeData()
        {
            // This is a synchronous call, so the constructor waits until the service answers or
            // until ExecutePluginServiceMethod gives up after its 500 ms connection wait.
            List<KeyValuePair<string, string>> noteActions = Globals.ThisAddIn.ExecutePluginServiceMethod((client) =>
            {
                if (Globals.ThisAddIn.SupportsQuickNote)
                {
                    return client.GetNoteActions().ToList();
                }
                else
                {
                    return Enumerable.Empty<KeyValuePair<string, string>>().ToList();
                }
            });

            foreach (KeyValuePair<string, string> noteAction in noteActions)
            {
                ListViewItem listItem = new ListViewItem();
                listItem.Text = noteAction.Key;
                // Tag holds the action ID (the pair's Value), which is returned as
                // SelectedNoteAction. Text shows the action's name (the pair's Key).
                listItem.Tag = noteAction.Value;
                noteActionsListView.Items.Add(listItem);
            }

            // With no actions the list is hidden and notSupportedLabel tells the user why.
            noteActionsListView.Visible = noteActionsListView.Items.Count > 0;
            notSupportedLabel.Visible = noteActionsListView.Items.Count == 0;
            // No row starts selected, so OK begins disabled.
            okButton.Enabled = noteActionsListView.SelectedItems.Count > 0;
        }

        #endregion

        #region Event Handlers

        private void noteActionsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-evaluated on each selection change, so clearing the selection disables OK again.
            okButton.Enabled = noteActionsListView.SelectedItems.Count > 0;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // OK is enabled only while a row is selected, so SelectedItems[0] exists here.
            SelectedNoteAction = (string)noteActionsListView.SelectedItems[0].Tag;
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
