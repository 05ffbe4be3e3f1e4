/*
 * Runs one WebClient file download, started once the form is shown, with progress on the label and
 * bar. Only the completion handler sets DialogResult, which closes the modal dialog; Cancel only
 * requests cancellation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace solsarix.Addin.Update.Forms
{
    /// <summary>
    /// Downloads source into destination with a progress bar. DialogResult.OK only when the file
    /// is complete; Cancel when the user cancels or the download fails (the partial file is removed).
    /// </summary>
    public class Download : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Update");

        private readonly string source;
        private readonly string destination;
        private WebClient webClient;
        private Label lblStatus;
        private ProgressBar progressBar;
        private Button btnCancel;

        public Download(string source, string destination)
        {
            this.source = source;
            this.destination = destination;
            this.InitializeComponent();
            this.lblStatus.Text = $"Downloading {Path.GetFileName(destination)}...";
            this.Shown += new EventHandler(this.Download_Shown);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        }

        /// <summary>
        /// Called on the UI thread, WebClient raises its events back there, so handlers can set
        /// controls directly.
        /// </summary>
        private void Download_Shown(object sender, EventArgs e)
        {
            this.webClient = new WebClient();
            this.webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.webClient_DownloadProgressChanged);
            this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(this.webClient_DownloadFileCompleted);
            this.webClient.DownloadFileAsync(new Uri(this.source), this.destination);
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressBar.Value throws outside Minimum..Maximum (default 0–100), so the percentage
            // is clamped.
            this.progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            // Integer division gives whole KB: 1,536,000 bytes shows as 1,500; an unknown length
            // of -1 shows as 0.
            this.lblStatus.Text = $"Downloading {Path.GetFileName(this.destination)}... {e.BytesReceived / 1024:N0} of {e.TotalBytesToReceive / 1024:N0} KB";
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.webClient.Dispose();
            if (e.Cancelled || e.Error != null)
            {
                // The Cancelled check keeps user cancels out of the log even when Error is set.
                if (e.Error != null && !e.Cancelled)
                {
                    log.Error($"Download of {this.source} failed.", e.Error);
                }
                // Removes what was written so a failed or cancelled run leaves no partial file.
                if (File.Exists(this.destination))
                {
                    File.Delete(this.destination);
                }
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Fills the bar if the last progress event stayed under 100.
                this.progressBar.Value = 100;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The dialog stays open until the completion handler sets DialogResult.
            this.btnCancel.Enabled = false;
            this.webClient.CancelAsync();
        }

        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.progressBar = new ProgressBar();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // lblStatus
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            // progressBar
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(380, 23);
            // btnCancel
            this.btnCancel.Location = new Point(317, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // Download
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 104);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Download";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Downloading the solsarix Add-in Suite";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
