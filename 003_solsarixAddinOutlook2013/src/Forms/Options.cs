/*
 * Shows the add-in's options dialog. The constructor fills each tab's controls from
 * Properties.Settings.Default and from the accounts, exchange-mode flag, note actions and
 * quick-note flag passed in by the caller. The OK click copies the control state back into those
 * settings and saves them. Each Configure method has a matching Set method, and the pairs share
 * the four fields stored before any of them run. Cancel, or closing the window, writes nothing,
 * because only the OK click handler touches the settings. Combo boxes bound to key/value pair
 * lists show the Key and store the Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace solsarix.Addin.Outlook2013.Forms
{
	public partial class Options : Form
	{
        /// <summary>
        /// The mail accounts listed on the Account tab; each account's delivery store ID becomes
        /// its stored value.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Accounts accounts;
        /// <summary>
        /// Pairs of display text and ID. ConfigureNoteOptions inserts a "Default" entry at index 0
        /// of this same list object, so the caller's list gains that entry too.
        /// </summary>
        private List<KeyValuePair<string, string>> noteActions;
        /// <summary>
        /// When false, both Top &lt;n&gt; combo boxes are disabled and SetLinkingOptions writes the
        /// stored numbers back unchanged.
        /// </summary>
        private bool cachedExchangeMode;
        /// <summary>
        /// Decides whether the quick create action is offered and whether the default-note-action
        /// controls are visible.
        /// </summary>
        private bool supportsQuickNote;

		public Options(Microsoft.Office.Interop.Outlook.Accounts accounts, bool cachedExchangeMode, List<KeyValuePair<string, string>> noteActions, bool supportsQuickNote)
		{
			InitializeComponent();
            this.accounts = accounts;
            this.cachedExchangeMode = cachedExchangeMode;
            this.noteActions = noteActions;
            this.supportsQuickNote = supportsQuickNote;

            // btnOK carries DialogResult.OK, so the same click that runs this handler also closes
            // the dialog with an OK result.
            this.btnOK.Click += btnOK_Click;

            // These calls must come after the four fields are set, because each Configure method
            // reads them; each one overwrites the designer defaults with stored settings.
            ConfigureAccountOptions();
            ConfigureDisplayOptions();
            ConfigureLinkingOptions();
            ConfigureNoteOptions();
            ConfigureToolOptions();
		}

        private void ConfigureAccountOptions()
        {
            // Pairs, not dictionary keys, so a repeated display name (or an account named "Default")
            // is listed once more.
            var accountList = new List<KeyValuePair<string, string>>();
            // Listed first; its empty value is what gets stored when the user picks Default.
            accountList.Add(new KeyValuePair<string, string>("Default", string.Empty));
            foreach(Microsoft.Office.Interop.Outlook.Account account in accounts)
            {
                accountList.Add(new KeyValuePair<string, string>(account.DisplayName, account.DeliveryStore.StoreID));
            }
            // SelectedValue is assigned last, because looking up an item by value needs
            // ValueMember in place.
            this.cbxInbox.DataSource = new BindingSource(accountList, null);
            this.cbxInbox.DisplayMember = "Key";
            this.cbxInbox.ValueMember = "Value";
            this.cbxInbox.SelectedValue = solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultStoreID;
        }

        private void ConfigureDisplayOptions()
        {
            // An int outside 0..3 matches no case, so the designer default, Modern, stays checked.
            // Checking any button clears the others because they share one panel.
            switch((DisplayMode)solsarix.Addin.Outlook2013.Properties.Settings.Default.Mode)
            {
                case DisplayMode.Classic:
                    rdbClassic.Checked = true;
                    break;
                case DisplayMode.ClassicRemix:
                    rdbClassicRemix.Checked = true;
                    break;
                case DisplayMode.Modern:
                    rdbModern.Checked = true;
                    break;
                case DisplayMode.ModernLarge:
                    rdbModernLarge.Checked = true;
                    break;
            }
        }

        private void ConfigureLinkingOptions()
        {
            ckbAutomaticLinking.Checked = solsarix.Addin.Outlook2013.Properties.Settings.Default.EnableAutomaticLinking;

            // Adds the 20 values 25, 50, ..., 500 to both lists as boxed ints.
            for (int i = 25; i <= 500; i += 25)
            {
                cbxLinkTop.Items.Add(i);
                cbxUnlinkTop.Items.Add(i);
            }

            // SelectedItem matches by equality, so a stored number not in the list, such as 30,
            // leaves no item selected.
            cbxLinkTop.SelectedItem = solsarix.Addin.Outlook2013.Properties.Settings.Default.LinkTopNumber;
            // When disabled, the box still shows the stored number, and SetLinkingOptions keeps
            // that number.
            cbxLinkTop.Enabled = cachedExchangeMode;
            cbxUnlinkTop.SelectedItem = solsarix.Addin.Outlook2013.Properties.Settings.Default.UnlinkTopNumber;
            cbxUnlinkTop.Enabled = cachedExchangeMode;
        }

        private void ConfigureNoteOptions()
        {
            // Keys are the shown text and values are CreateNoteAction names. Add throws on a
            // repeated key, so the texts must stay distinct.
            var createNoteActionList = new Dictionary<string, string>();
            createNoteActionList.Add("Create Note (solsarix)", CreateNoteAction.CreateNoteSolsarix.ToString());
            createNoteActionList.Add("Create Blank Note (solsarix)", CreateNoteAction.CreateBlankNoteSolsarix.ToString());
            // Without quick-note support, a stored quick action matches no entry and this box
            // starts with no selection.
            if(supportsQuickNote)
            {
                createNoteActionList.Add("Create Note (Quick)", CreateNoteAction.CreateNoteQuick.ToString());
            }
            this.cbxDefaultCreateNoteAction.DataSource = new BindingSource(createNoteActionList, null);
            this.cbxDefaultCreateNoteAction.DisplayMember = "Key";
            this.cbxDefaultCreateNoteAction.ValueMember = "Value";
            this.cbxDefaultCreateNoteAction.SelectedValue = solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultCreatNote;

            this.ckbUseLastPressedCreateNoteAction.Checked = solsarix.Addin.Outlook2013.Properties.Settings.Default.UseLastPressedCreateNoteAction;

            // Hooked before Checked is assigned, so a change away from the designer's true state
            // updates both combo boxes. The Enabled assignments below cover the case where the
            // value stays true and no event fires.
            this.ckbUseDefaultNoteActions.CheckedChanged += ckbUseDefaultNoteActions_CheckedChanged;
            this.ckbUseDefaultNoteActions.Checked = solsarix.Addin.Outlook2013.Properties.Settings.Default.UseDefaultNoteActions;
            this.ckbUseDefaultNoteActions.Visible = supportsQuickNote;

            // Added before either combo box is bound, so "Default" with ID "-1" is the first
            // choice in both.
            noteActions.Insert(0, new KeyValuePair<string, string>("Default", "-1"));

            lblDefaultIncomingEmailNoteAction.Visible = supportsQuickNote;
            var incomingEmailNoteActionID = solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultIncomingNoteActionID;
            // Each combo box gets its own BindingSource over the same list, which keeps their
            // selections independent; one shared source would move both boxes together.
            cbxDefaultIncomingEmailNoteAction.DataSource = new BindingSource(noteActions, null);
            cbxDefaultIncomingEmailNoteAction.DisplayMember = "Key";
            cbxDefaultIncomingEmailNoteAction.ValueMember = "Value";
            cbxDefaultIncomingEmailNoteAction.SelectedValue = incomingEmailNoteActionID;
            // The check includes the inserted "-1" entry. A stored ID that no listed action
            // carries leaves the box unselected and shows the error label.
            if (!noteActions.Where(x => x.Value == incomingEmailNoteActionID).Any()) { lblIncomingEmailNoteActionError.Visible = true; }
            // Hooked after binding and the initial selection so that those steps do not hide the
            // error label; only a later selection change hides it.
            cbxDefaultIncomingEmailNoteAction.SelectedIndexChanged += cbxIncomingEmailNoteAction_SelectedIndexChanged;
            cbxDefaultIncomingEmailNoteAction.Enabled = solsarix.Addin.Outlook2013.Properties.Settings.Default.UseDefaultNoteActions;
            cbxDefaultIncomingEmailNoteAction.Visible = supportsQuickNote;

            lblDefaultOutgoingEmailNoteAction.Visible = supportsQuickNote;
            var outgoingEmailNoteActionID = solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultOutgoingNoteActionID;
            cbxDefaultOutgoingEmailNoteAction.DataSource = new BindingSource(noteActions, null);
            cbxDefaultOutgoingEmailNoteAction.DisplayMember = "Key";
            cbxDefaultOutgoingEmailNoteAction.ValueMember = "Value";
            cbxDefaultOutgoingEmailNoteAction.SelectedValue = outgoingEmailNoteActionID;
            if (!noteActions.Where(x => x.Value == outgoingEmailNoteActionID).Any()) { lblOutgoingEmailNoteActionError.Visible = true; }
            cbxDefaultOutgoingEmailNoteAction.SelectedIndexChanged += cbxOutgoingEmailNoteAction_SelectedIndexChanged;
            cbxDefaultOutgoingEmailNoteAction.Enabled = solsarix.Addin.Outlook2013.Properties.Settings.Default.UseDefaultNoteActions;
            cbxDefaultOutgoingEmailNoteAction.Visible = supportsQuickNote;
        }

        private void ConfigureToolOptions()
        {
            ckbEnableInspector.Checked = solsarix.Addin.Outlook2013.Properties.Settings.Default.EnableInspector;
            ckbEnableExceptionMessages.Checked = solsarix.Addin.Outlook2013.Properties.Settings.Default.EnableDebugMessages;
        }

        private void SetAccountOptions()
        {
            // A null selection (the stored store is no longer an account's) keeps the stored ID;
            // SetInbox then uses the default store.
            solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultStoreID = cbxInbox.SelectedValue != null ? cbxInbox.SelectedValue.ToString() : solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultStoreID;
        }

        private void SetDisplayOptions()
        {
            // The four buttons share one panel, so at most one of them is checked. If none is
            // checked, Mode keeps its stored value.
            if (rdbClassic.Checked) { solsarix.Addin.Outlook2013.Properties.Settings.Default.Mode = (int)DisplayMode.Classic; }
            if (rdbClassicRemix.Checked) { solsarix.Addin.Outlook2013.Properties.Settings.Default.Mode = (int)DisplayMode.ClassicRemix; }
            if (rdbModern.Checked) { solsarix.Addin.Outlook2013.Properties.Settings.Default.Mode = (int)DisplayMode.Modern; }
            if (rdbModernLarge.Checked) { solsarix.Addin.Outlook2013.Properties.Settings.Default.Mode = (int)DisplayMode.ModernLarge; }
        }

        private void SetLinkingOptions()
        {
            solsarix.Addin.Outlook2013.Properties.Settings.Default.EnableAutomaticLinking = ckbAutomaticLinking.Checked;
            // Convert.ToInt32 turns the boxed item back into a number. Outside cached mode, the
            // stored value is written back unchanged.
            solsarix.Addin.Outlook2013.Properties.Settings.Default.LinkTopNumber = cachedExchangeMode ? Convert.ToInt32(cbxLinkTop.SelectedItem) : solsarix.Addin.Outlook2013.Properties.Settings.Default.LinkTopNumber;
            solsarix.Addin.Outlook2013.Properties.Settings.Default.UnlinkTopNumber = cachedExchangeMode ? Convert.ToInt32(cbxUnlinkTop.SelectedItem) : solsarix.Addin.Outlook2013.Properties.Settings.Default.UnlinkTopNumber;
        }

        private void SetNoteOptions()
        {
            // A null selection keeps the stored value, so an unavailable action (the quick one
            // while quick notes are unsupported) stays saved until the user picks another.
            solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultCreatNote = cbxDefaultCreateNoteAction.SelectedValue != null ? cbxDefaultCreateNoteAction.SelectedValue.ToString() : solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultCreatNote;
            solsarix.Addin.Outlook2013.Properties.Settings.Default.UseLastPressedCreateNoteAction = ckbUseLastPressedCreateNoteAction.Checked;
            solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultIncomingNoteActionID = cbxDefaultIncomingEmailNoteAction.SelectedValue != null ? cbxDefaultIncomingEmailNoteAction.SelectedValue.ToString() : solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultIncomingNoteActionID;
            solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultOutgoingNoteActionID = cbxDefaultOutgoingEmailNoteAction.SelectedValue != null ? cbxDefaultOutgoingEmailNoteAction.SelectedValue.ToString() : solsarix.Addin.Outlook2013.Properties.Settings.Default.DefaultOutgoingNoteActionID;
            solsarix.Addin.Outlook2013.Properties.Settings.Default.UseDefaultNoteActions = ckbUseDefaultNoteActions.Checked;
        }

        private void SetToolOptions()
        {
            solsarix.Addin.Outlook2013.Properties.Settings.Default.EnableInspector = ckbEnableInspector.Checked;
            solsarix.Addin.Outlook2013.Properties.Settings.Default.EnableDebugMessages = ckbEnableExceptionMessages.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each Set call changes only the in-memory settings, and Save then writes them all at
            // once. An exception partway through skips Save, so nothing from this click is
            // persisted.
            SetAccountOptions();
            SetDisplayOptions();
            SetLinkingOptions();
            SetNoteOptions();
            SetToolOptions();
            solsarix.Addin.Outlook2013.Properties.Settings.Default.Save();
        }

        private void ckbUseDefaultNoteActions_CheckedChanged(object sender, EventArgs e)
        {
            // Only ckbUseDefaultNoteActions is wired to this handler, so the cast holds.
            var checkBox = (CheckBox)sender;

            cbxDefaultIncomingEmailNoteAction.Enabled = checkBox.Checked;
            cbxDefaultOutgoingEmailNoteAction.Enabled = checkBox.Checked;
        }

        private void cbxIncomingEmailNoteAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every entry in the list is an available action, so any new selection clears the
            // warning.
            lblIncomingEmailNoteActionError.Visible = false;
        }

        private void cbxOutgoingEmailNoteAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblOutgoingEmailNoteActionError.Visible = false;
        }

        /// <summary>
        /// A fixed set of named instances whose ToString value is the string DefaultCreatNote
        /// stores. The private constructor stops any other instance from being created.
        /// </summary>
        private sealed class CreateNoteAction
        {
            private readonly String name;
            public static readonly CreateNoteAction CreateNoteSolsarix = new CreateNoteAction("btnCreateNoteSolsarix");
            public static readonly CreateNoteAction CreateBlankNoteSolsarix = new CreateNoteAction("btnCreateNoteBlankSolsarix");
            public static readonly CreateNoteAction CreateNoteQuick = new CreateNoteAction("btnCreateNoteQuick");
            private CreateNoteAction(string name) { this.name = name; }
            public override string ToString() { return name; }
        }

        /// <summary>
        /// Mode stores these numbers as ints, so renumbering them changes how saved settings are
        /// read back.
        /// </summary>
        public enum DisplayMode { Classic = 0, ClassicRemix = 1, Modern = 2, ModernLarge = 3 };
	}
}
#pragma warning restore CS1591
