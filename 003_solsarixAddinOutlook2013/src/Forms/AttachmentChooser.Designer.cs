namespace solsarix.Addin.Outlook2013.Forms
{
    partial class AttachmentChooser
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
            this.attachmentsListView = new System.Windows.Forms.ListView();
            this.chooseButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // attachmentsListView
            // 
            this.attachmentsListView.Location = new System.Drawing.Point(12, 12);
            this.attachmentsListView.MultiSelect = false;
            this.attachmentsListView.Name = "attachmentsListView";
            this.attachmentsListView.Size = new System.Drawing.Size(300, 150);
            this.attachmentsListView.TabIndex = 0;
            this.attachmentsListView.View = System.Windows.Forms.View.List;
            this.attachmentsListView.SelectedIndexChanged += new System.EventHandler(this.attachmentsListView_SelectedIndexChanged);
            // 
            // chooseButton
            // 
            this.chooseButton.Enabled = false;
            this.chooseButton.Location = new System.Drawing.Point(156, 172);
            this.chooseButton.Name = "chooseButton";
            this.chooseButton.Size = new System.Drawing.Size(75, 23);
            this.chooseButton.TabIndex = 1;
            this.chooseButton.Text = "&Choose";
            this.chooseButton.Click += new System.EventHandler(this.chooseButton_Click);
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
            // AttachmentChooser
            // 
            this.ClientSize = new System.Drawing.Size(324, 207);
            this.Controls.Add(this.attachmentsListView);
            this.Controls.Add(this.chooseButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttachmentChooser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Attachment";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView attachmentsListView;
        private System.Windows.Forms.Button chooseButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
