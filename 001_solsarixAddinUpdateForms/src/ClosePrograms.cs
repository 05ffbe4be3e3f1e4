/*
 * Builds a fixed dialog whose OK and Cancel buttons carry DialogResult values, so ShowDialog
 * closes and returns the choice; AcceptButton and CancelButton map Enter and Esc to them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solsarix.Addin.Update.Forms
{
    /// <summary>
    /// Asks the user to close Word, Outlook and solsarix Local before the setup runs:
    /// OK goes on, Cancel stops the update.
    /// </summary>
    public class ClosePrograms : Form
    {
        private Label lblMessage;
        private Button btnOK;
        private Button btnCancel;

        public ClosePrograms()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // lblMessage
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(380, 60);
            this.lblMessage.Text = "Please close Microsoft Word, Microsoft Outlook and solsarix Local before the solsarix Add-in Suite setup runs.\r\n\r\nClick OK to run the setup, or Cancel to stop the update.";
            // btnOK
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(236, 79);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(317, 79);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // ClosePrograms
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 114);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClosePrograms";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Close Programs";
            this.ResumeLayout(false);
        }
    }
}
