#pragma warning disable CS1591

namespace solsarix.Addin.Outlook2013.Forms
{
    partial class Options
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
			this.tabOptions = new System.Windows.Forms.TabControl();
			this.tabAccount = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblInbox = new System.Windows.Forms.Label();
			this.cbxInbox = new System.Windows.Forms.ComboBox();
			this.tabDisplay = new System.Windows.Forms.TabPage();
			this.tableLayoutPanelDisplay = new System.Windows.Forms.TableLayoutPanel();
			this.lblModernLarge = new System.Windows.Forms.Label();
			this.rdbClassic = new System.Windows.Forms.RadioButton();
			this.rdbModernLarge = new System.Windows.Forms.RadioButton();
			this.lblModern = new System.Windows.Forms.Label();
			this.lblClassic = new System.Windows.Forms.Label();
			this.lblClassicRemix = new System.Windows.Forms.Label();
			this.rdbModern = new System.Windows.Forms.RadioButton();
			this.rdbClassicRemix = new System.Windows.Forms.RadioButton();
			this.lblRequiresRestart = new System.Windows.Forms.Label();
			this.tabLinking = new System.Windows.Forms.TabPage();
			this.tableLayoutPanelLinking = new System.Windows.Forms.TableLayoutPanel();
			this.lblRequiresCachedExchangeMode = new System.Windows.Forms.Label();
			this.cbxUnlinkTop = new System.Windows.Forms.ComboBox();
			this.ckbAutomaticLinking = new System.Windows.Forms.CheckBox();
			this.lblAutomaticLinking = new System.Windows.Forms.Label();
			this.lblLinkTop = new System.Windows.Forms.Label();
			this.cbxLinkTop = new System.Windows.Forms.ComboBox();
			this.lblUnlinkTop = new System.Windows.Forms.Label();
			this.tabNotes = new System.Windows.Forms.TabPage();
			this.tableLayoutPanelNotes = new System.Windows.Forms.TableLayoutPanel();
			this.cbxDefaultOutgoingEmailNoteAction = new System.Windows.Forms.ComboBox();
			this.ckbUseLastPressedCreateNoteAction = new System.Windows.Forms.CheckBox();
			this.cbxDefaultCreateNoteAction = new System.Windows.Forms.ComboBox();
			this.lblDefaultCreateNoteAction = new System.Windows.Forms.Label();
			this.ckbUseDefaultNoteActions = new System.Windows.Forms.CheckBox();
			this.lblOutgoingEmailNoteActionError = new System.Windows.Forms.Label();
			this.lblDefaultIncomingEmailNoteAction = new System.Windows.Forms.Label();
			this.lblIncomingEmailNoteActionError = new System.Windows.Forms.Label();
			this.lblDefaultOutgoingEmailNoteAction = new System.Windows.Forms.Label();
			this.cbxDefaultIncomingEmailNoteAction = new System.Windows.Forms.ComboBox();
			this.tabTools = new System.Windows.Forms.TabPage();
			this.tableLayoutPanelTools = new System.Windows.Forms.TableLayoutPanel();
			this.lblEnableExceptionMessages = new System.Windows.Forms.Label();
			this.ckbEnableInspector = new System.Windows.Forms.CheckBox();
			this.lblInspectorDescription = new System.Windows.Forms.Label();
			this.ckbEnableExceptionMessages = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tableLayoutPanelOptions = new System.Windows.Forms.TableLayoutPanel();
			this.tabOptions.SuspendLayout();
			this.tabAccount.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabDisplay.SuspendLayout();
			this.tableLayoutPanelDisplay.SuspendLayout();
			this.tabLinking.SuspendLayout();
			this.tableLayoutPanelLinking.SuspendLayout();
			this.tabNotes.SuspendLayout();
			this.tableLayoutPanelNotes.SuspendLayout();
			this.tabTools.SuspendLayout();
			this.tableLayoutPanelTools.SuspendLayout();
			this.tableLayoutPanelOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabOptions
			// 
			this.tabOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanelOptions.SetColumnSpan(this.tabOptions, 2);
			this.tabOptions.Controls.Add(this.tabAccount);
			this.tabOptions.Controls.Add(this.tabDisplay);
			this.tabOptions.Controls.Add(this.tabLinking);
			this.tabOptions.Controls.Add(this.tabNotes);
			this.tabOptions.Controls.Add(this.tabTools);
			this.tabOptions.Location = new System.Drawing.Point(10, 10);
			this.tabOptions.Margin = new System.Windows.Forms.Padding(5);
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.SelectedIndex = 0;
			this.tabOptions.Size = new System.Drawing.Size(454, 399);
			this.tabOptions.TabIndex = 0;
			// 
			// tabAccount
			// 
			this.tabAccount.Controls.Add(this.tableLayoutPanel1);
			this.tabAccount.Location = new System.Drawing.Point(4, 22);
			this.tabAccount.Name = "tabAccount";
			this.tabAccount.Size = new System.Drawing.Size(446, 373);
			this.tabAccount.TabIndex = 5;
			this.tabAccount.Text = "Account";
			this.tabAccount.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.lblInbox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.cbxInbox, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(446, 373);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// lblInbox
			// 
			this.lblInbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblInbox.AutoSize = true;
			this.lblInbox.Location = new System.Drawing.Point(10, 10);
			this.lblInbox.Margin = new System.Windows.Forms.Padding(5);
			this.lblInbox.Name = "lblInbox";
			this.lblInbox.Size = new System.Drawing.Size(33, 13);
			this.lblInbox.TabIndex = 0;
			this.lblInbox.Text = "Inbox";
			// 
			// cbxInbox
			// 
			this.cbxInbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxInbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxInbox.FormattingEnabled = true;
			this.cbxInbox.Location = new System.Drawing.Point(10, 33);
			this.cbxInbox.Margin = new System.Windows.Forms.Padding(5);
			this.cbxInbox.Name = "cbxInbox";
			this.cbxInbox.Size = new System.Drawing.Size(208, 21);
			this.cbxInbox.TabIndex = 1;
			// 
			// tabDisplay
			// 
			this.tabDisplay.Controls.Add(this.tableLayoutPanelDisplay);
			this.tabDisplay.Location = new System.Drawing.Point(4, 22);
			this.tabDisplay.Name = "tabDisplay";
			this.tabDisplay.Padding = new System.Windows.Forms.Padding(3);
			this.tabDisplay.Size = new System.Drawing.Size(456, 383);
			this.tabDisplay.TabIndex = 1;
			this.tabDisplay.Text = "Display";
			this.tabDisplay.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelDisplay
			// 
			this.tableLayoutPanelDisplay.ColumnCount = 1;
			this.tableLayoutPanelDisplay.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelDisplay.Controls.Add(this.lblModernLarge, 0, 10);
			this.tableLayoutPanelDisplay.Controls.Add(this.rdbClassic, 0, 0);
			this.tableLayoutPanelDisplay.Controls.Add(this.rdbModernLarge, 0, 9);
			this.tableLayoutPanelDisplay.Controls.Add(this.lblModern, 0, 7);
			this.tableLayoutPanelDisplay.Controls.Add(this.lblClassic, 0, 1);
			this.tableLayoutPanelDisplay.Controls.Add(this.lblClassicRemix, 0, 4);
			this.tableLayoutPanelDisplay.Controls.Add(this.rdbModern, 0, 6);
			this.tableLayoutPanelDisplay.Controls.Add(this.rdbClassicRemix, 0, 3);
			this.tableLayoutPanelDisplay.Controls.Add(this.lblRequiresRestart, 0, 12);
			this.tableLayoutPanelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelDisplay.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanelDisplay.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelDisplay.Name = "tableLayoutPanelDisplay";
			this.tableLayoutPanelDisplay.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanelDisplay.RowCount = 13;
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelDisplay.Size = new System.Drawing.Size(450, 377);
			this.tableLayoutPanelDisplay.TabIndex = 5;
			// 
			// lblModernLarge
			// 
			this.lblModernLarge.AutoSize = true;
			this.lblModernLarge.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblModernLarge.Location = new System.Drawing.Point(10, 214);
			this.lblModernLarge.Margin = new System.Windows.Forms.Padding(5);
			this.lblModernLarge.Name = "lblModernLarge";
			this.lblModernLarge.Size = new System.Drawing.Size(138, 12);
			this.lblModernLarge.TabIndex = 0;
			this.lblModernLarge.Text = "solsarix Tab, Large Icons, Labels";
			// 
			// rdbClassic
			// 
			this.rdbClassic.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rdbClassic.AutoSize = true;
			this.rdbClassic.Location = new System.Drawing.Point(10, 10);
			this.rdbClassic.Margin = new System.Windows.Forms.Padding(5);
			this.rdbClassic.Name = "rdbClassic";
			this.rdbClassic.Size = new System.Drawing.Size(58, 17);
			this.rdbClassic.TabIndex = 1;
			this.rdbClassic.TabStop = true;
			this.rdbClassic.Text = "Classic";
			this.rdbClassic.UseVisualStyleBackColor = true;
			// 
			// rdbModernLarge
			// 
			this.rdbModernLarge.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rdbModernLarge.AutoSize = true;
			this.rdbModernLarge.Location = new System.Drawing.Point(10, 187);
			this.rdbModernLarge.Margin = new System.Windows.Forms.Padding(5);
			this.rdbModernLarge.Name = "rdbModernLarge";
			this.rdbModernLarge.Size = new System.Drawing.Size(91, 17);
			this.rdbModernLarge.TabIndex = 4;
			this.rdbModernLarge.TabStop = true;
			this.rdbModernLarge.Text = "Modern Large";
			this.rdbModernLarge.UseVisualStyleBackColor = true;
			// 
			// lblModern
			// 
			this.lblModern.AutoSize = true;
			this.lblModern.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblModern.Location = new System.Drawing.Point(10, 155);
			this.lblModern.Margin = new System.Windows.Forms.Padding(5);
			this.lblModern.Name = "lblModern";
			this.lblModern.Size = new System.Drawing.Size(180, 12);
			this.lblModern.TabIndex = 0;
			this.lblModern.Text = "solsarix Tab, Small and Large Icons, Labels";
			// 
			// lblClassic
			// 
			this.lblClassic.AutoSize = true;
			this.lblClassic.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblClassic.Location = new System.Drawing.Point(10, 37);
			this.lblClassic.Margin = new System.Windows.Forms.Padding(5);
			this.lblClassic.Name = "lblClassic";
			this.lblClassic.Size = new System.Drawing.Size(146, 12);
			this.lblClassic.TabIndex = 0;
			this.lblClassic.Text = "Home Tab, Small Icons, No Labels";
			// 
			// lblClassicRemix
			// 
			this.lblClassicRemix.AutoSize = true;
			this.lblClassicRemix.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblClassicRemix.Location = new System.Drawing.Point(10, 96);
			this.lblClassicRemix.Margin = new System.Windows.Forms.Padding(5);
			this.lblClassicRemix.Name = "lblClassicRemix";
			this.lblClassicRemix.Size = new System.Drawing.Size(132, 12);
			this.lblClassicRemix.TabIndex = 0;
			this.lblClassicRemix.Text = "Home Tab, Small Icons, Labels";
			// 
			// rdbModern
			// 
			this.rdbModern.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rdbModern.AutoSize = true;
			this.rdbModern.Checked = true;
			this.rdbModern.Location = new System.Drawing.Point(10, 128);
			this.rdbModern.Margin = new System.Windows.Forms.Padding(5);
			this.rdbModern.Name = "rdbModern";
			this.rdbModern.Size = new System.Drawing.Size(61, 17);
			this.rdbModern.TabIndex = 3;
			this.rdbModern.TabStop = true;
			this.rdbModern.Text = "Modern";
			this.rdbModern.UseVisualStyleBackColor = true;
			// 
			// rdbClassicRemix
			// 
			this.rdbClassicRemix.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rdbClassicRemix.AutoSize = true;
			this.rdbClassicRemix.Location = new System.Drawing.Point(10, 69);
			this.rdbClassicRemix.Margin = new System.Windows.Forms.Padding(5);
			this.rdbClassicRemix.Name = "rdbClassicRemix";
			this.rdbClassicRemix.Size = new System.Drawing.Size(90, 17);
			this.rdbClassicRemix.TabIndex = 2;
			this.rdbClassicRemix.TabStop = true;
			this.rdbClassicRemix.Text = "Classic Remix";
			this.rdbClassicRemix.UseVisualStyleBackColor = true;
			// 
			// lblRequiresRestart
			// 
			this.lblRequiresRestart.AutoSize = true;
			this.lblRequiresRestart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRequiresRestart.Location = new System.Drawing.Point(10, 246);
			this.lblRequiresRestart.Margin = new System.Windows.Forms.Padding(5);
			this.lblRequiresRestart.Name = "lblRequiresRestart";
			this.lblRequiresRestart.Size = new System.Drawing.Size(355, 13);
			this.lblRequiresRestart.TabIndex = 0;
			this.lblRequiresRestart.Text = "Requires Outlook to be restarted to show the display change.";
			// 
			// tabLinking
			// 
			this.tabLinking.Controls.Add(this.tableLayoutPanelLinking);
			this.tabLinking.Location = new System.Drawing.Point(4, 22);
			this.tabLinking.Name = "tabLinking";
			this.tabLinking.Size = new System.Drawing.Size(456, 383);
			this.tabLinking.TabIndex = 4;
			this.tabLinking.Text = "Linking";
			this.tabLinking.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelLinking
			// 
			this.tableLayoutPanelLinking.ColumnCount = 1;
			this.tableLayoutPanelLinking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelLinking.Controls.Add(this.lblRequiresCachedExchangeMode, 0, 7);
			this.tableLayoutPanelLinking.Controls.Add(this.cbxUnlinkTop, 0, 6);
			this.tableLayoutPanelLinking.Controls.Add(this.ckbAutomaticLinking, 0, 0);
			this.tableLayoutPanelLinking.Controls.Add(this.lblAutomaticLinking, 0, 1);
			this.tableLayoutPanelLinking.Controls.Add(this.lblLinkTop, 0, 3);
			this.tableLayoutPanelLinking.Controls.Add(this.cbxLinkTop, 0, 4);
			this.tableLayoutPanelLinking.Controls.Add(this.lblUnlinkTop, 0, 5);
			this.tableLayoutPanelLinking.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelLinking.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelLinking.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelLinking.Name = "tableLayoutPanelLinking";
			this.tableLayoutPanelLinking.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanelLinking.RowCount = 9;
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLinking.Size = new System.Drawing.Size(456, 383);
			this.tableLayoutPanelLinking.TabIndex = 4;
			// 
			// lblRequiresCachedExchangeMode
			// 
			this.lblRequiresCachedExchangeMode.AutoSize = true;
			this.lblRequiresCachedExchangeMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRequiresCachedExchangeMode.Location = new System.Drawing.Point(10, 205);
			this.lblRequiresCachedExchangeMode.Margin = new System.Windows.Forms.Padding(5);
			this.lblRequiresCachedExchangeMode.Name = "lblRequiresCachedExchangeMode";
			this.lblRequiresCachedExchangeMode.Size = new System.Drawing.Size(373, 13);
			this.lblRequiresCachedExchangeMode.TabIndex = 4;
			this.lblRequiresCachedExchangeMode.Text = "Requires mailbox to be configured with Cached Exchange Mode.";
			// 
			// cbxUnlinkTop
			// 
			this.cbxUnlinkTop.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cbxUnlinkTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxUnlinkTop.FormattingEnabled = true;
			this.cbxUnlinkTop.Location = new System.Drawing.Point(10, 174);
			this.cbxUnlinkTop.Margin = new System.Windows.Forms.Padding(5);
			this.cbxUnlinkTop.Name = "cbxUnlinkTop";
			this.cbxUnlinkTop.Size = new System.Drawing.Size(150, 21);
			this.cbxUnlinkTop.TabIndex = 3;
			// 
			// ckbAutomaticLinking
			// 
			this.ckbAutomaticLinking.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.ckbAutomaticLinking.AutoSize = true;
			this.ckbAutomaticLinking.Checked = true;
			this.ckbAutomaticLinking.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbAutomaticLinking.Location = new System.Drawing.Point(10, 10);
			this.ckbAutomaticLinking.Margin = new System.Windows.Forms.Padding(5);
			this.ckbAutomaticLinking.Name = "ckbAutomaticLinking";
			this.ckbAutomaticLinking.Size = new System.Drawing.Size(110, 17);
			this.ckbAutomaticLinking.TabIndex = 1;
			this.ckbAutomaticLinking.Text = "Automatic Linking";
			this.ckbAutomaticLinking.UseVisualStyleBackColor = true;
			// 
			// lblAutomaticLinking
			// 
			this.lblAutomaticLinking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblAutomaticLinking.Location = new System.Drawing.Point(10, 37);
			this.lblAutomaticLinking.Margin = new System.Windows.Forms.Padding(5);
			this.lblAutomaticLinking.Name = "lblAutomaticLinking";
			this.lblAutomaticLinking.Size = new System.Drawing.Size(440, 30);
			this.lblAutomaticLinking.TabIndex = 0;
			this.lblAutomaticLinking.Text = "Enabling will automatically link new and selected mail items to records in erecrui" +
    "t using the sender\'s email address.";
			// 
			// lblLinkTop
			// 
			this.lblLinkTop.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblLinkTop.AutoSize = true;
			this.lblLinkTop.Location = new System.Drawing.Point(10, 97);
			this.lblLinkTop.Margin = new System.Windows.Forms.Padding(5);
			this.lblLinkTop.Name = "lblLinkTop";
			this.lblLinkTop.Size = new System.Drawing.Size(156, 13);
			this.lblLinkTop.TabIndex = 0;
			this.lblLinkTop.Text = "Value for Link Top <n> In Inbox";
			// 
			// cbxLinkTop
			// 
			this.cbxLinkTop.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cbxLinkTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxLinkTop.FormattingEnabled = true;
			this.cbxLinkTop.Location = new System.Drawing.Point(10, 120);
			this.cbxLinkTop.Margin = new System.Windows.Forms.Padding(5);
			this.cbxLinkTop.Name = "cbxLinkTop";
			this.cbxLinkTop.Size = new System.Drawing.Size(150, 21);
			this.cbxLinkTop.TabIndex = 2;
			// 
			// lblUnlinkTop
			// 
			this.lblUnlinkTop.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblUnlinkTop.AutoSize = true;
			this.lblUnlinkTop.Location = new System.Drawing.Point(10, 151);
			this.lblUnlinkTop.Margin = new System.Windows.Forms.Padding(5);
			this.lblUnlinkTop.Name = "lblUnlinkTop";
			this.lblUnlinkTop.Size = new System.Drawing.Size(166, 13);
			this.lblUnlinkTop.TabIndex = 0;
			this.lblUnlinkTop.Text = "Value for Unlink Top <n> In Inbox";
			// 
			// tabNotes
			// 
			this.tabNotes.Controls.Add(this.tableLayoutPanelNotes);
			this.tabNotes.Location = new System.Drawing.Point(4, 22);
			this.tabNotes.Name = "tabNotes";
			this.tabNotes.Size = new System.Drawing.Size(456, 383);
			this.tabNotes.TabIndex = 2;
			this.tabNotes.Text = "Notes";
			this.tabNotes.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelNotes
			// 
			this.tableLayoutPanelNotes.ColumnCount = 2;
			this.tableLayoutPanelNotes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelNotes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelNotes.Controls.Add(this.cbxDefaultOutgoingEmailNoteAction, 0, 8);
			this.tableLayoutPanelNotes.Controls.Add(this.ckbUseLastPressedCreateNoteAction, 0, 2);
			this.tableLayoutPanelNotes.Controls.Add(this.cbxDefaultCreateNoteAction, 0, 1);
			this.tableLayoutPanelNotes.Controls.Add(this.lblDefaultCreateNoteAction, 0, 0);
			this.tableLayoutPanelNotes.Controls.Add(this.ckbUseDefaultNoteActions, 0, 4);
			this.tableLayoutPanelNotes.Controls.Add(this.lblOutgoingEmailNoteActionError, 1, 8);
			this.tableLayoutPanelNotes.Controls.Add(this.lblDefaultIncomingEmailNoteAction, 0, 5);
			this.tableLayoutPanelNotes.Controls.Add(this.lblIncomingEmailNoteActionError, 1, 6);
			this.tableLayoutPanelNotes.Controls.Add(this.lblDefaultOutgoingEmailNoteAction, 0, 7);
			this.tableLayoutPanelNotes.Controls.Add(this.cbxDefaultIncomingEmailNoteAction, 0, 6);
			this.tableLayoutPanelNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelNotes.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelNotes.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelNotes.Name = "tableLayoutPanelNotes";
			this.tableLayoutPanelNotes.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanelNotes.RowCount = 10;
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelNotes.Size = new System.Drawing.Size(456, 383);
			this.tableLayoutPanelNotes.TabIndex = 6;
			// 
			// cbxDefaultOutgoingEmailNoteAction
			// 
			this.cbxDefaultOutgoingEmailNoteAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxDefaultOutgoingEmailNoteAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDefaultOutgoingEmailNoteAction.FormattingEnabled = true;
			this.cbxDefaultOutgoingEmailNoteAction.Location = new System.Drawing.Point(10, 215);
			this.cbxDefaultOutgoingEmailNoteAction.Margin = new System.Windows.Forms.Padding(5);
			this.cbxDefaultOutgoingEmailNoteAction.Name = "cbxDefaultOutgoingEmailNoteAction";
			this.cbxDefaultOutgoingEmailNoteAction.Size = new System.Drawing.Size(202, 21);
			this.cbxDefaultOutgoingEmailNoteAction.TabIndex = 5;
			// 
			// ckbUseLastPressedCreateNoteAction
			// 
			this.ckbUseLastPressedCreateNoteAction.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.ckbUseLastPressedCreateNoteAction.AutoSize = true;
			this.ckbUseLastPressedCreateNoteAction.Checked = true;
			this.ckbUseLastPressedCreateNoteAction.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbUseLastPressedCreateNoteAction.Location = new System.Drawing.Point(10, 64);
			this.ckbUseLastPressedCreateNoteAction.Margin = new System.Windows.Forms.Padding(5);
			this.ckbUseLastPressedCreateNoteAction.Name = "ckbUseLastPressedCreateNoteAction";
			this.ckbUseLastPressedCreateNoteAction.Size = new System.Drawing.Size(202, 17);
			this.ckbUseLastPressedCreateNoteAction.TabIndex = 2;
			this.ckbUseLastPressedCreateNoteAction.Text = "Use Last Pressed Create Note Action";
			this.ckbUseLastPressedCreateNoteAction.UseVisualStyleBackColor = true;
			// 
			// cbxDefaultCreateNoteAction
			// 
			this.cbxDefaultCreateNoteAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxDefaultCreateNoteAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDefaultCreateNoteAction.FormattingEnabled = true;
			this.cbxDefaultCreateNoteAction.Location = new System.Drawing.Point(10, 33);
			this.cbxDefaultCreateNoteAction.Margin = new System.Windows.Forms.Padding(5);
			this.cbxDefaultCreateNoteAction.Name = "cbxDefaultCreateNoteAction";
			this.cbxDefaultCreateNoteAction.Size = new System.Drawing.Size(202, 21);
			this.cbxDefaultCreateNoteAction.TabIndex = 1;
			// 
			// lblDefaultCreateNoteAction
			// 
			this.lblDefaultCreateNoteAction.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblDefaultCreateNoteAction.AutoSize = true;
			this.lblDefaultCreateNoteAction.Location = new System.Drawing.Point(10, 10);
			this.lblDefaultCreateNoteAction.Margin = new System.Windows.Forms.Padding(5);
			this.lblDefaultCreateNoteAction.Name = "lblDefaultCreateNoteAction";
			this.lblDefaultCreateNoteAction.Size = new System.Drawing.Size(134, 13);
			this.lblDefaultCreateNoteAction.TabIndex = 3;
			this.lblDefaultCreateNoteAction.Text = "Default Create Note Action";
			// 
			// ckbUseDefaultNoteActions
			// 
			this.ckbUseDefaultNoteActions.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.ckbUseDefaultNoteActions.AutoSize = true;
			this.ckbUseDefaultNoteActions.Checked = true;
			this.ckbUseDefaultNoteActions.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbUseDefaultNoteActions.Location = new System.Drawing.Point(10, 111);
			this.ckbUseDefaultNoteActions.Margin = new System.Windows.Forms.Padding(5);
			this.ckbUseDefaultNoteActions.Name = "ckbUseDefaultNoteActions";
			this.ckbUseDefaultNoteActions.Size = new System.Drawing.Size(146, 17);
			this.ckbUseDefaultNoteActions.TabIndex = 3;
			this.ckbUseDefaultNoteActions.Text = "Use Default Note Actions";
			this.ckbUseDefaultNoteActions.UseVisualStyleBackColor = true;
			// 
			// lblOutgoingEmailNoteActionError
			// 
			this.lblOutgoingEmailNoteActionError.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblOutgoingEmailNoteActionError.AutoSize = true;
			this.lblOutgoingEmailNoteActionError.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblOutgoingEmailNoteActionError.Location = new System.Drawing.Point(222, 219);
			this.lblOutgoingEmailNoteActionError.Margin = new System.Windows.Forms.Padding(5);
			this.lblOutgoingEmailNoteActionError.Name = "lblOutgoingEmailNoteActionError";
			this.lblOutgoingEmailNoteActionError.Size = new System.Drawing.Size(169, 12);
			this.lblOutgoingEmailNoteActionError.TabIndex = 0;
			this.lblOutgoingEmailNoteActionError.Text = "Error: Note Action is no longer available.";
			this.lblOutgoingEmailNoteActionError.Visible = false;
			// 
			// lblDefaultIncomingEmailNoteAction
			// 
			this.lblDefaultIncomingEmailNoteAction.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblDefaultIncomingEmailNoteAction.AutoSize = true;
			this.lblDefaultIncomingEmailNoteAction.Location = new System.Drawing.Point(10, 138);
			this.lblDefaultIncomingEmailNoteAction.Margin = new System.Windows.Forms.Padding(5);
			this.lblDefaultIncomingEmailNoteAction.Name = "lblDefaultIncomingEmailNoteAction";
			this.lblDefaultIncomingEmailNoteAction.Size = new System.Drawing.Size(174, 13);
			this.lblDefaultIncomingEmailNoteAction.TabIndex = 0;
			this.lblDefaultIncomingEmailNoteAction.Text = "Default Incoming Email Note Action";
			// 
			// lblIncomingEmailNoteActionError
			// 
			this.lblIncomingEmailNoteActionError.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblIncomingEmailNoteActionError.AutoSize = true;
			this.lblIncomingEmailNoteActionError.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIncomingEmailNoteActionError.Location = new System.Drawing.Point(222, 165);
			this.lblIncomingEmailNoteActionError.Margin = new System.Windows.Forms.Padding(5);
			this.lblIncomingEmailNoteActionError.Name = "lblIncomingEmailNoteActionError";
			this.lblIncomingEmailNoteActionError.Size = new System.Drawing.Size(169, 12);
			this.lblIncomingEmailNoteActionError.TabIndex = 0;
			this.lblIncomingEmailNoteActionError.Text = "Error: Note Action is no longer available.";
			this.lblIncomingEmailNoteActionError.Visible = false;
			// 
			// lblDefaultOutgoingEmailNoteAction
			// 
			this.lblDefaultOutgoingEmailNoteAction.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblDefaultOutgoingEmailNoteAction.AutoSize = true;
			this.lblDefaultOutgoingEmailNoteAction.Location = new System.Drawing.Point(10, 192);
			this.lblDefaultOutgoingEmailNoteAction.Margin = new System.Windows.Forms.Padding(5);
			this.lblDefaultOutgoingEmailNoteAction.Name = "lblDefaultOutgoingEmailNoteAction";
			this.lblDefaultOutgoingEmailNoteAction.Size = new System.Drawing.Size(174, 13);
			this.lblDefaultOutgoingEmailNoteAction.TabIndex = 0;
			this.lblDefaultOutgoingEmailNoteAction.Text = "Default Outgoing Email Note Action";
			// 
			// cbxDefaultIncomingEmailNoteAction
			// 
			this.cbxDefaultIncomingEmailNoteAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxDefaultIncomingEmailNoteAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDefaultIncomingEmailNoteAction.FormattingEnabled = true;
			this.cbxDefaultIncomingEmailNoteAction.Location = new System.Drawing.Point(10, 161);
			this.cbxDefaultIncomingEmailNoteAction.Margin = new System.Windows.Forms.Padding(5);
			this.cbxDefaultIncomingEmailNoteAction.Name = "cbxDefaultIncomingEmailNoteAction";
			this.cbxDefaultIncomingEmailNoteAction.Size = new System.Drawing.Size(202, 21);
			this.cbxDefaultIncomingEmailNoteAction.TabIndex = 4;
			// 
			// tabTools
			// 
			this.tabTools.Controls.Add(this.tableLayoutPanelTools);
			this.tabTools.Location = new System.Drawing.Point(4, 22);
			this.tabTools.Name = "tabTools";
			this.tabTools.Size = new System.Drawing.Size(456, 383);
			this.tabTools.TabIndex = 3;
			this.tabTools.Text = "Tools";
			this.tabTools.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelTools
			// 
			this.tableLayoutPanelTools.ColumnCount = 1;
			this.tableLayoutPanelTools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelTools.Controls.Add(this.lblEnableExceptionMessages, 0, 4);
			this.tableLayoutPanelTools.Controls.Add(this.ckbEnableInspector, 0, 0);
			this.tableLayoutPanelTools.Controls.Add(this.lblInspectorDescription, 0, 1);
			this.tableLayoutPanelTools.Controls.Add(this.ckbEnableExceptionMessages, 0, 3);
			this.tableLayoutPanelTools.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelTools.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelTools.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelTools.Name = "tableLayoutPanelTools";
			this.tableLayoutPanelTools.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanelTools.RowCount = 6;
			this.tableLayoutPanelTools.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelTools.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelTools.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelTools.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelTools.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelTools.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelTools.Size = new System.Drawing.Size(456, 383);
			this.tableLayoutPanelTools.TabIndex = 3;
			// 
			// lblEnableExceptionMessages
			// 
			this.lblEnableExceptionMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblEnableExceptionMessages.Location = new System.Drawing.Point(10, 124);
			this.lblEnableExceptionMessages.Margin = new System.Windows.Forms.Padding(5);
			this.lblEnableExceptionMessages.Name = "lblEnableExceptionMessages";
			this.lblEnableExceptionMessages.Size = new System.Drawing.Size(440, 30);
			this.lblEnableExceptionMessages.TabIndex = 0;
			this.lblEnableExceptionMessages.Text = "Enabling will display exception messages in dialog boxes when errors are encounter" +
    "ed.";
			// 
			// ckbEnableInspector
			// 
			this.ckbEnableInspector.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.ckbEnableInspector.AutoSize = true;
			this.ckbEnableInspector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ckbEnableInspector.Location = new System.Drawing.Point(10, 10);
			this.ckbEnableInspector.Margin = new System.Windows.Forms.Padding(5);
			this.ckbEnableInspector.Name = "ckbEnableInspector";
			this.ckbEnableInspector.Size = new System.Drawing.Size(106, 17);
			this.ckbEnableInspector.TabIndex = 1;
			this.ckbEnableInspector.Text = "Enable Inspector";
			this.ckbEnableInspector.UseVisualStyleBackColor = true;
			// 
			// lblInspectorDescription
			// 
			this.lblInspectorDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblInspectorDescription.Location = new System.Drawing.Point(10, 37);
			this.lblInspectorDescription.Margin = new System.Windows.Forms.Padding(5);
			this.lblInspectorDescription.Name = "lblInspectorDescription";
			this.lblInspectorDescription.Size = new System.Drawing.Size(440, 30);
			this.lblInspectorDescription.TabIndex = 0;
			this.lblInspectorDescription.Text = "Enabling will display the inspector button in the context menu. The inspector displ" +
    "ays properties from the solsarix record associated with the mail item.";
			// 
			// ckbEnableExceptionMessages
			// 
			this.ckbEnableExceptionMessages.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.ckbEnableExceptionMessages.AutoSize = true;
			this.ckbEnableExceptionMessages.Location = new System.Drawing.Point(10, 97);
			this.ckbEnableExceptionMessages.Margin = new System.Windows.Forms.Padding(5);
			this.ckbEnableExceptionMessages.Name = "ckbEnableExceptionMessages";
			this.ckbEnableExceptionMessages.Size = new System.Drawing.Size(160, 17);
			this.ckbEnableExceptionMessages.TabIndex = 2;
			this.ckbEnableExceptionMessages.Text = "Enable Exception Messages";
			this.ckbEnableExceptionMessages.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(304, 419);
			this.btnOK.Margin = new System.Windows.Forms.Padding(5);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(389, 419);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelOptions
			// 
			this.tableLayoutPanelOptions.ColumnCount = 2;
			this.tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelOptions.Controls.Add(this.tabOptions, 0, 0);
			this.tableLayoutPanelOptions.Controls.Add(this.btnCancel, 1, 1);
			this.tableLayoutPanelOptions.Controls.Add(this.btnOK, 0, 1);
			this.tableLayoutPanelOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelOptions.Location = new System.Drawing.Point(5, 5);
			this.tableLayoutPanelOptions.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
			this.tableLayoutPanelOptions.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanelOptions.RowCount = 2;
			this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelOptions.Size = new System.Drawing.Size(474, 452);
			this.tableLayoutPanelOptions.TabIndex = 21;
			// 
			// Options
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 462);
			this.Controls.Add(this.tableLayoutPanelOptions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Options";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.tabOptions.ResumeLayout(false);
			this.tabAccount.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tabDisplay.ResumeLayout(false);
			this.tableLayoutPanelDisplay.ResumeLayout(false);
			this.tableLayoutPanelDisplay.PerformLayout();
			this.tabLinking.ResumeLayout(false);
			this.tableLayoutPanelLinking.ResumeLayout(false);
			this.tableLayoutPanelLinking.PerformLayout();
			this.tabNotes.ResumeLayout(false);
			this.tableLayoutPanelNotes.ResumeLayout(false);
			this.tableLayoutPanelNotes.PerformLayout();
			this.tabTools.ResumeLayout(false);
			this.tableLayoutPanelTools.ResumeLayout(false);
			this.tableLayoutPanelTools.PerformLayout();
			this.tableLayoutPanelOptions.ResumeLayout(false);
			this.ResumeLayout(false);

        }

		#endregion

		private System.Windows.Forms.TabControl tabOptions;
		private System.Windows.Forms.TabPage tabDisplay;
		private System.Windows.Forms.TabPage tabNotes;
		private System.Windows.Forms.TabPage tabTools;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox ckbUseLastPressedCreateNoteAction;
		private System.Windows.Forms.ComboBox cbxDefaultCreateNoteAction;
		private System.Windows.Forms.Label lblDefaultCreateNoteAction;
		private System.Windows.Forms.CheckBox ckbEnableInspector;
		private System.Windows.Forms.Label lblInspectorDescription;
		private System.Windows.Forms.Label lblDefaultIncomingEmailNoteAction;
		private System.Windows.Forms.Label lblDefaultOutgoingEmailNoteAction;
		private System.Windows.Forms.ComboBox cbxDefaultIncomingEmailNoteAction;
		private System.Windows.Forms.ComboBox cbxDefaultOutgoingEmailNoteAction;
		private System.Windows.Forms.Label lblIncomingEmailNoteActionError;
		private System.Windows.Forms.Label lblOutgoingEmailNoteActionError;
		private System.Windows.Forms.RadioButton rdbModern;
		private System.Windows.Forms.RadioButton rdbClassic;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOptions;
		private System.Windows.Forms.TabPage tabLinking;
		private System.Windows.Forms.CheckBox ckbAutomaticLinking;
		private System.Windows.Forms.Label lblAutomaticLinking;
		private System.Windows.Forms.Label lblRequiresRestart;
		private System.Windows.Forms.Label lblUnlinkTop;
		private System.Windows.Forms.Label lblLinkTop;
		private System.Windows.Forms.ComboBox cbxUnlinkTop;
		private System.Windows.Forms.ComboBox cbxLinkTop;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLinking;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNotes;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTools;
		private System.Windows.Forms.CheckBox ckbUseDefaultNoteActions;
		private System.Windows.Forms.RadioButton rdbModernLarge;
		private System.Windows.Forms.RadioButton rdbClassicRemix;
		private System.Windows.Forms.Label lblModernLarge;
		private System.Windows.Forms.Label lblModern;
		private System.Windows.Forms.Label lblClassicRemix;
		private System.Windows.Forms.Label lblClassic;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDisplay;
		private System.Windows.Forms.Label lblEnableExceptionMessages;
		private System.Windows.Forms.CheckBox ckbEnableExceptionMessages;
		private System.Windows.Forms.TabPage tabAccount;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label lblInbox;
		private System.Windows.Forms.ComboBox cbxInbox;
		private System.Windows.Forms.Label lblRequiresCachedExchangeMode;
    }
}
