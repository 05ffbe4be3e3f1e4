using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace solsarix.Addin.Outlook2013.Forms
{
    public partial class Options : Form
    {
        /// <summary>
        /// The arguments are stored before InitializeComponent because InitializeData reads them.
        /// </summary>
        public Options(List<AddinService.Account> accounts, bool cachedExchangeMode, List<KeyValuePair<string, string>> noteActions, bool quickNote)
        {
            _cachedExchangeMode = cachedExchangeMode;
            _accounts = accounts;
            _noteActions = noteActions;
            _quickNote = quickNote;

            InitializeComponent();
            InitializeData();
        }

        #region Form Elements

        private void InitializeData()
        {
            if (Globals.ThisAddIn.Application.Session.Stores != null)
            {
                foreach (Microsoft.Office.Interop.Outlook.Store store in Globals.ThisAddIn.Application.Session.Stores)
                {
                    // Only stores whose display name starts with "Outlook" are listed. Clear
                    // Account and SaveSettings treat the first listed entry as the default store.
                    if (store.DisplayName.StartsWith("Outlook"))
                    {
                        ListViewItem listItem = new ListViewItem();
                        listItem.Text = store.DisplayName;
                        listItem.Tag = store.StoreID;
                        inboxComboBox.Items.Add(listItem);

                        // Preselects the store matching the add-in's current DefaultStoreID. If
                        // several match, the last one wins.
                        if (!String.IsNullOrWhiteSpace(Globals.ThisAddIn.DefaultStoreID) && store.StoreID.Equals(Globals.ThisAddIn.DefaultStoreID))
                        {
                            inboxComboBox.SelectedIndex = inboxComboBox.Items.Count - 1;
                        }
                    }
                }
            }

            // With no match, the first listed store is selected.
            if (inboxComboBox.SelectedIndex < 0)
            {
                inboxComboBox.SelectedIndex = 0;
            }

            if (_accounts.Count > 0)
            {
                foreach (AddinService.Account account in _accounts)
                {
                    ListViewItem listItem = new ListViewItem();
                    listItem.Text = account.DisplayName;
                    listItem.Tag = account;
                    accountsListView.Items.Add(listItem);
                }
            }
            else
            {
                accountsListView.Visible = false;
                notificationMessageLabel.Visible = true;
            }

            automaticLinkingCheckBox.Checked = Properties.Settings.Default.EnableAutomaticLinking;
            // NumericUpDown.Value throws when assigned a value outside its Minimum and Maximum, so
            // the saved link and unlink counts must lie in the designer's range.
            linkTopNumericUpDown.Value = Properties.Settings.Default.LinkTopNumber;
            unlinkTopNumericUpDown.Value = Properties.Settings.Default.UnlinkTopNumber;
            showInboundEmailLinkLinksCheckBox.Checked = Properties.Settings.Default.ShowInboundEmailLinkLinks;
            showOutboundEmailLinkLinksCheckBox.Checked = Properties.Settings.Default.ShowOutboundEmailLinkLinks;
            showRecordUnlinkLinksCheckBox.Checked = Properties.Settings.Default.ShowRecordUnlinkLinks;

            quickNoteCheckBox.Enabled = _quickNote;
            defaultNoteActionsGroupBox.Enabled = _quickNote;
            quickNoteCheckBox.Checked = Properties.Settings.Default.UseQuickNote;
            useDefaultNoteActionsCheckBox.Checked = Properties.Settings.Default.UseDefaultNoteActions;

            // Each note action gets a separate ListViewItem for each list, because a ListViewItem
            // can belong to only one ListView at a time.
            foreach (KeyValuePair<string, string> noteAction in _noteActions)
            {
                ListViewItem listItem = new ListViewItem();
                listItem.Text = noteAction.Value;
                listItem.Tag = noteAction.Key;
                incomingEmailListView.Items.Add(listItem);

                // Preselects the saved default action in each list.
                if (noteAction.Key.Equals(Properties.Settings.Default.DefaultIncomingNoteActionID))
                {
                    incomingEmailListView.Items[incomingEmailListView.Items.Count - 1].Selected = true;
                }

                listItem = new ListViewItem();
                listItem.Text = noteAction.Value;
                listItem.Tag = noteAction.Key;
                outgoingEmailListView.Items.Add(listItem);

                if (noteAction.Key.Equals(Properties.Settings.Default.DefaultOutgoingNoteActionID))
                {
                    outgoingEmailListView.Items[outgoingEmailListView.Items.Count - 1].Selected = true;
                }
            }
        }

        #endregion

        #region Event Handlers

        private void okCloseButton_Click(object sender, EventArgs e)
        {
            SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Removes the selected accounts in the companion service and then rebuilds the list from
        /// _accounts.
        /// </summary>
        private void clearAccountButton_Click(object sender, EventArgs e)
        {
            string defaultStoreID = ((ListViewItem)inboxComboBox.Items[0]).Tag.ToString();
            string inboxStoreID = ((ListViewItem)inboxComboBox.SelectedItem).Tag.ToString();

            // && binds tighter than ||. The operation is blocked when the inbox, the current
            // DefaultStoreID and the first store are all the same store in cached Exchange mode,
            // or whenever the add-in is not connected.
            if (
                inboxStoreID.Equals(defaultStoreID) &&
                Globals.ThisAddIn.DefaultStoreID.Equals(defaultStoreID) &&
                _cachedExchangeMode ||
                !Globals.ThisAddIn.Connected
                )
            {
                MessageBox.Show("Please set the inbox store ID to a store other than the default inbox. Doing so will ensure the completion of this operation.", "solsarix", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                List<AddinService.Account> accountsToRemove = new List<AddinService.Account>();

                // Each account is removed in the service one call at a time. _accounts is updated
                // after the loop, and the view is rebuilt from it.
                foreach (ListViewItem item in accountsListView.SelectedItems)
                {
                    AddinService.Account account = (AddinService.Account)item.Tag;
                    Globals.ThisAddIn.ExecutePluginServiceMethod((x) => x.RemoveAccount(account));
                    accountsToRemove.Add(account);
                }

                foreach (AddinService.Account account in accountsToRemove)
                {
                    // _accounts is the list the add-in passed in, so removals also change the
                    // add-in's own account list.
                    _accounts.Remove(account);
                }

                accountsListView.Items.Clear();
                foreach (AddinService.Account account in _accounts)
                {
                    ListViewItem listItem = new ListViewItem();
                    listItem.Text = account.DisplayName;
                    listItem.Tag = account;
                    accountsListView.Items.Add(listItem);
                }

                accountsListView.Visible = accountsListView.Items.Count > 0;
                notificationMessageLabel.Visible = !accountsListView.Visible;

                // Invalidated so the ribbon reflects the changed account list.
                Globals.ThisAddIn.Ribbon.Invalidate();
            }
        }

        /// <summary>
        /// Selects the row in the outgoing list whose key equals the single incoming selection. If
        /// there is no match, nothing changes.
        /// </summary>
        private void selectIncomingToOutgoingButton_Click(object sender, EventArgs e)
        {
            if (incomingEmailListView.SelectedItems.Count == 1)
            {
                string id = (string)incomingEmailListView.SelectedItems[0].Tag;
                foreach (ListViewItem viewItem in outgoingEmailListView.Items)
                {
                    if (id.Equals(viewItem.Tag))
                    {
                        outgoingEmailListView.Items[viewItem.Index].Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the handler above, from outgoing to incoming.
        /// </summary>
        private void selectOutgoingToIncomingButton_Click(object sender, EventArgs e)
        {
            if (outgoingEmailListView.SelectedItems.Count == 1)
            {
                string id = (string)outgoingEmailListView.SelectedItems[0].Tag;
                foreach (ListViewItem viewItem in incomingEmailListView.Items)
                {
                    if (id.Equals(viewItem.Tag))
                    {
                        incomingEmailListView.Items[viewItem.Index].Selected = true;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Private Members

        private List<AddinService.Account> _accounts;
        private bool _cachedExchangeMode;
        private List<KeyValuePair<string, string>> _noteActions;
        private bool _quickNote;

        /// <summary>
        /// Persists all options. The store choice is handled first: the first entry clears the
        /// saved store ID and uses that store at runtime; any other entry is saved unless the
        /// cached-Exchange rule below blocks it.
        /// </summary>
        private void SaveSettings()
        {
            if (Globals.ThisAddIn.Application.Session.Stores != null)
            {
                string defaultStoreID = ((ListViewItem)inboxComboBox.Items[0]).Tag.ToString();
                if (inboxComboBox.SelectedIndex == 0)
                {
                    if (!String.IsNullOrWhiteSpace(Properties.Settings.Default.DefaultStoreID))
                    {
                        Properties.Settings.Default.DefaultStoreID = String.Empty;
                    }
                    Globals.ThisAddIn.DefaultStoreID = defaultStoreID;
                }
                else
                {
                    string inboxStoreID = ((ListViewItem)inboxComboBox.SelectedItem).Tag.ToString();

                    // When blocked, only a message is shown and the previously saved store ID
                    // stays as it was.
                    if (
                        Globals.ThisAddIn.DefaultStoreID.Equals(defaultStoreID) &&
                        inboxStoreID.Equals(defaultStoreID) &&
                        _cachedExchangeMode)
                    {
                        MessageBox.Show("Please set the inbox store ID to a store other than the default inbox. Doing so will ensure the completion of this operation.", "solsarix", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        Properties.Settings.Default.DefaultStoreID = inboxStoreID;
                    }
                }
            }

            Properties.Settings.Default.EnableAutomaticLinking = automaticLinkingCheckBox.Checked;
            Properties.Settings.Default.LinkTopNumber = (int)linkTopNumericUpDown.Value;
            Properties.Settings.Default.UnlinkTopNumber = (int)unlinkTopNumericUpDown.Value;
            Properties.Settings.Default.ShowInboundEmailLinkLinks = showInboundEmailLinkLinksCheckBox.Checked;
            Properties.Settings.Default.ShowOutboundEmailLinkLinks = showOutboundEmailLinkLinksCheckBox.Checked;
            Properties.Settings.Default.ShowRecordUnlinkLinks = showRecordUnlinkLinksCheckBox.Checked;

            Properties.Settings.Default.UseQuickNote = quickNoteCheckBox.Checked;
            Properties.Settings.Default.UseDefaultNoteActions = useDefaultNoteActionsCheckBox.Checked;
            // Only the first selected row is stored. With no selection, the previous default is
            // kept.
            if (incomingEmailListView.SelectedItems.Count > 0)
            {
                Properties.Settings.Default.DefaultIncomingNoteActionID = (string)incomingEmailListView.SelectedItems[0].Tag;
            }
            if (outgoingEmailListView.SelectedItems.Count > 0)
            {
                Properties.Settings.Default.DefaultOutgoingNoteActionID = (string)outgoingEmailListView.SelectedItems[0].Tag;
            }

            // The three link-visibility flags are set to null only after the settings have been
            // saved.
            Properties.Settings.Default.Save();
            Globals.ThisAddIn.IsInboundEmailLinkLinksVisible = null;
            Globals.ThisAddIn.IsOutboundEmailLinkLinksVisible = null;
            Globals.ThisAddIn.IsRecordUnlinkLinksVisible = null;
        }

        #endregion
    }
}
