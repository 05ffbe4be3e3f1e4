namespace solsarix.Addin.Outlook2013.Forms
{
    partial class NoteActionChooser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.noteActionsListView = new System.Windows.Forms.ListView();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.notSupportedLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // noteActionsListView
            // 
            this.noteActionsListView.Location = new System.Drawing.Point(12, 12);
            this.noteActionsListView.MultiSelect = false;
            this.noteActionsListView.Name = "noteActionsListView";
            this.noteActionsListView.Size = new System.Drawing.Size(300, 150);
            this.noteActionsListView.TabIndex = 0;
            this.noteActionsListView.View = System.Windows.Forms.View.List;
            this.noteActionsListView.SelectedIndexChanged += new System.EventHandler(this.noteActionsListView_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(156, 172);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "&OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(237, 172);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "C&ancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // notSupportedLabel
            // 
            this.notSupportedLabel.Location = new System.Drawing.Point(12, 12);
            this.notSupportedLabel.Name = "notSupportedLabel";
            this.notSupportedLabel.Size = new System.Drawing.Size(300, 40);
            this.notSupportedLabel.Text = "Note actions are not supported by your solsarix version.";
            this.notSupportedLabel.Visible = false;
            // 
            // NoteActionChooser
            // 
            this.ClientSize = new System.Drawing.Size(324, 207);
            this.Controls.Add(this.noteActionsListView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.notSupportedLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoteActionChooser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Note Action";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView noteActionsListView;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label notSupportedLabel;
    }
}
