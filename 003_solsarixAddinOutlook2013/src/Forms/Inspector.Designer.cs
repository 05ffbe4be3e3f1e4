namespace solsarix.Addin.Outlook2013.Forms
{
    partial class Inspector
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
            this.senderPictureBox = new System.Windows.Forms.PictureBox();
            this.senderCaptionLabel = new System.Windows.Forms.Label();
            this.senderLabel = new System.Windows.Forms.Label();
            this.dateCaptionLabel = new System.Windows.Forms.Label();
            this.dateLabel = new System.Windows.Forms.Label();
            this.toCaptionLabel = new System.Windows.Forms.Label();
            this.toRecipientsLabel = new System.Windows.Forms.Label();
            this.ccCaptionLabel = new System.Windows.Forms.Label();
            this.ccRecipientsLabel = new System.Windows.Forms.Label();
            this.bccCaptionLabel = new System.Windows.Forms.Label();
            this.bccRecipientsLabel = new System.Windows.Forms.Label();
            this.subjectCaptionLabel = new System.Windows.Forms.Label();
            this.subjectLabel = new System.Windows.Forms.Label();
            this.bodyHtmlWebBrowser = new System.Windows.Forms.WebBrowser();
            this.attachmentsCaptionLabel = new System.Windows.Forms.Label();
            this.attachmentsListView = new System.Windows.Forms.ListView();
            this.attachmentsMessageLabel = new System.Windows.Forms.Label();
            this.aboutTypeIDCaptionLabel = new System.Windows.Forms.Label();
            this.SolsarixAboutTypeIDTextBox = new System.Windows.Forms.TextBox();
            this.referenceIDCaptionLabel = new System.Windows.Forms.Label();
            this.SolsarixReferenceIDTextBox = new System.Windows.Forms.TextBox();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.senderPictureBox.Location = new System.Drawing.Point(12, 12);
            this.senderPictureBox.Name = "senderPictureBox";
            this.senderPictureBox.Size = new System.Drawing.Size(26, 26);
            this.Controls.Add(this.senderPictureBox);
            this.senderCaptionLabel.Location = new System.Drawing.Point(50, 12);
            this.senderCaptionLabel.Name = "senderCaptionLabel";
            this.senderCaptionLabel.Size = new System.Drawing.Size(80, 18);
            this.senderCaptionLabel.Text = "From:";
            this.Controls.Add(this.senderCaptionLabel);
            this.senderLabel.Location = new System.Drawing.Point(130, 12);
            this.senderLabel.Name = "senderLabel";
            this.senderLabel.Size = new System.Drawing.Size(440, 18);
            this.Controls.Add(this.senderLabel);
            this.dateCaptionLabel.Location = new System.Drawing.Point(50, 32);
            this.dateCaptionLabel.Name = "dateCaptionLabel";
            this.dateCaptionLabel.Size = new System.Drawing.Size(80, 18);
            this.dateCaptionLabel.Text = "Sent:";
            this.Controls.Add(this.dateCaptionLabel);
            this.dateLabel.Location = new System.Drawing.Point(130, 32);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(440, 18);
            this.Controls.Add(this.dateLabel);
            this.toCaptionLabel.Location = new System.Drawing.Point(50, 52);
            this.toCaptionLabel.Name = "toCaptionLabel";
            this.toCaptionLabel.Size = new System.Drawing.Size(80, 18);
            this.toCaptionLabel.Text = "To:";
            this.Controls.Add(this.toCaptionLabel);
            this.toRecipientsLabel.Location = new System.Drawing.Point(130, 52);
            this.toRecipientsLabel.Name = "toRecipientsLabel";
            this.toRecipientsLabel.Size = new System.Drawing.Size(440, 18);
            this.Controls.Add(this.toRecipientsLabel);
            this.ccCaptionLabel.Location = new System.Drawing.Point(50, 72);
            this.ccCaptionLabel.Name = "ccCaptionLabel";
            this.ccCaptionLabel.Size = new System.Drawing.Size(80, 18);
            this.ccCaptionLabel.Text = "Cc:";
            this.Controls.Add(this.ccCaptionLabel);
            this.ccRecipientsLabel.Location = new System.Drawing.Point(130, 72);
            this.ccRecipientsLabel.Name = "ccRecipientsLabel";
            this.ccRecipientsLabel.Size = new System.Drawing.Size(440, 18);
            this.Controls.Add(this.ccRecipientsLabel);
            this.bccCaptionLabel.Location = new System.Drawing.Point(50, 92);
            this.bccCaptionLabel.Name = "bccCaptionLabel";
            this.bccCaptionLabel.Size = new System.Drawing.Size(80, 18);
            this.bccCaptionLabel.Text = "Bcc:";
            this.Controls.Add(this.bccCaptionLabel);
            this.bccRecipientsLabel.Location = new System.Drawing.Point(130, 92);
            this.bccRecipientsLabel.Name = "bccRecipientsLabel";
            this.bccRecipientsLabel.Size = new System.Drawing.Size(440, 18);
            this.Controls.Add(this.bccRecipientsLabel);
            this.subjectCaptionLabel.Location = new System.Drawing.Point(50, 112);
            this.subjectCaptionLabel.Name = "subjectCaptionLabel";
            this.subjectCaptionLabel.Size = new System.Drawing.Size(80, 18);
            this.subjectCaptionLabel.Text = "Subject:";
            this.Controls.Add(this.subjectCaptionLabel);
            this.subjectLabel.Location = new System.Drawing.Point(130, 112);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.Size = new System.Drawing.Size(440, 18);
            this.Controls.Add(this.subjectLabel);
            this.bodyHtmlWebBrowser.Location = new System.Drawing.Point(12, 136);
            this.bodyHtmlWebBrowser.Name = "bodyHtmlWebBrowser";
            this.bodyHtmlWebBrowser.Size = new System.Drawing.Size(558, 150);
            this.Controls.Add(this.bodyHtmlWebBrowser);
            this.attachmentsCaptionLabel.Location = new System.Drawing.Point(12, 294);
            this.attachmentsCaptionLabel.Name = "attachmentsCaptionLabel";
            this.attachmentsCaptionLabel.Size = new System.Drawing.Size(100, 18);
            this.attachmentsCaptionLabel.Text = "Attachments:";
            this.Controls.Add(this.attachmentsCaptionLabel);
            this.attachmentsListView.Location = new System.Drawing.Point(12, 314);
            this.attachmentsListView.Name = "attachmentsListView";
            this.attachmentsListView.Size = new System.Drawing.Size(558, 80);
            this.attachmentsListView.View = System.Windows.Forms.View.List;
            this.attachmentsListView.DoubleClick += new System.EventHandler(this.attachmentsListView_DoubleClick);
            this.attachmentsListView.SelectedIndexChanged += new System.EventHandler(this.attachmentsListView_SelectedIndexChanged);
            this.Controls.Add(this.attachmentsListView);
            this.attachmentsMessageLabel.Location = new System.Drawing.Point(12, 314);
            this.attachmentsMessageLabel.Name = "attachmentsMessageLabel";
            this.attachmentsMessageLabel.Size = new System.Drawing.Size(558, 18);
            this.attachmentsMessageLabel.Text = "This mail has no attachments.";
            this.Controls.Add(this.attachmentsMessageLabel);
            this.aboutTypeIDCaptionLabel.Location = new System.Drawing.Point(12, 404);
            this.aboutTypeIDCaptionLabel.Name = "aboutTypeIDCaptionLabel";
            this.aboutTypeIDCaptionLabel.Size = new System.Drawing.Size(150, 18);
            this.aboutTypeIDCaptionLabel.Text = "solsarix About Type ID:";
            this.Controls.Add(this.aboutTypeIDCaptionLabel);
            this.SolsarixAboutTypeIDTextBox.Location = new System.Drawing.Point(170, 402);
            this.SolsarixAboutTypeIDTextBox.Name = "SolsarixAboutTypeIDTextBox";
            this.SolsarixAboutTypeIDTextBox.Size = new System.Drawing.Size(400, 20);
            this.SolsarixAboutTypeIDTextBox.ReadOnly = true;
            this.Controls.Add(this.SolsarixAboutTypeIDTextBox);
            this.referenceIDCaptionLabel.Location = new System.Drawing.Point(12, 430);
            this.referenceIDCaptionLabel.Name = "referenceIDCaptionLabel";
            this.referenceIDCaptionLabel.Size = new System.Drawing.Size(150, 18);
            this.referenceIDCaptionLabel.Text = "solsarix Reference ID:";
            this.Controls.Add(this.referenceIDCaptionLabel);
            this.SolsarixReferenceIDTextBox.Location = new System.Drawing.Point(170, 428);
            this.SolsarixReferenceIDTextBox.Name = "SolsarixReferenceIDTextBox";
            this.SolsarixReferenceIDTextBox.Size = new System.Drawing.Size(400, 20);
            this.SolsarixReferenceIDTextBox.ReadOnly = true;
            this.Controls.Add(this.SolsarixReferenceIDTextBox);
            this.saveAsButton.Location = new System.Drawing.Point(414, 460);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(75, 23);
            this.saveAsButton.Enabled = false;
            this.saveAsButton.Text = "&Save As...";
            this.saveAsButton.Click += new System.EventHandler(this.saveAsButton_Click);
            this.Controls.Add(this.saveAsButton);
            this.cancelButton.Location = new System.Drawing.Point(495, 460);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "&Close";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.Controls.Add(this.cancelButton);
            // Inspector
            this.ClientSize = new System.Drawing.Size(582, 495);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Inspector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox senderPictureBox;
        private System.Windows.Forms.Label senderCaptionLabel;
        private System.Windows.Forms.Label senderLabel;
        private System.Windows.Forms.Label dateCaptionLabel;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.Label toCaptionLabel;
        private System.Windows.Forms.Label toRecipientsLabel;
        private System.Windows.Forms.Label ccCaptionLabel;
        private System.Windows.Forms.Label ccRecipientsLabel;
        private System.Windows.Forms.Label bccCaptionLabel;
        private System.Windows.Forms.Label bccRecipientsLabel;
        private System.Windows.Forms.Label subjectCaptionLabel;
        private System.Windows.Forms.Label subjectLabel;
        private System.Windows.Forms.WebBrowser bodyHtmlWebBrowser;
        private System.Windows.Forms.Label attachmentsCaptionLabel;
        private System.Windows.Forms.ListView attachmentsListView;
        private System.Windows.Forms.Label attachmentsMessageLabel;
        private System.Windows.Forms.Label aboutTypeIDCaptionLabel;
        private System.Windows.Forms.TextBox SolsarixAboutTypeIDTextBox;
        private System.Windows.Forms.Label referenceIDCaptionLabel;
        private System.Windows.Forms.TextBox SolsarixReferenceIDTextBox;
        private System.Windows.Forms.Button saveAsButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
