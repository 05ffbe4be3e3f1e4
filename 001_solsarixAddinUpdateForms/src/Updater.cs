/*
 * Reads the installed suite version from the registry, downloads an update manifest, and picks the
 * newest release whose From–To range contains that version. All of this runs in the constructor,
 * so the form shows its result as soon as it opens. Any failure is logged and reported in the
 * status label. The Update button is enabled only when a newer version was found, and its click
 * handler relies on the filePath and newVersion fields the constructor set. The handler downloads
 * setup through a Download dialog, shows a ClosePrograms dialog, then starts setup and exits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace solsarix.Addin.Update.Forms
{
    public class Updater : Form
    {
        #region Private Fields

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Update");

        private string filePath;
        /// <summary>
        /// Stays null unless a manifest entry matches; btnUpdate_Click uses it in the release URL
        /// and is only reachable once the button is enabled.
        /// </summary>
        private Version newVersion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label lblInstallerVersion;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label lblStatusIcon;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.PictureBox picSolsarix;
        private System.Windows.Forms.Label lblProductName;
        private IContainer components = null;

        #endregion Private Fields

        #region Public Constructors

        public Updater()
        {
            this.InitializeComponent();
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);

            try
            {
                // Both the manifest and the setup file are written into this folder; it is not
                // created here.
                this.filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solsarix", "solsarix Add-in Suite");

                Version currentVersion = null;
                // The 64-bit view is tried first and the 32-bit view only if the key is missing,
                // so either kind of install is found.
                var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                var productKey = localMachineKey.OpenSubKey(@"SOFTWARE\solsarix\solsarix Add-in Suite");
                if (productKey == null)
                {
                    localMachineKey.Dispose();
                    localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    productKey = localMachineKey.OpenSubKey(@"SOFTWARE\solsarix\solsarix Add-in Suite");
                }
                if (productKey != null)
                {
                    using (productKey)
                        currentVersion = new Version(productKey.GetValue("Version").ToString());
                }
                localMachineKey.Dispose();
                this.lblInstallerVersion.Text = currentVersion != null ? $"solsarix Add-in Suite Version {currentVersion}" : "solsarix Add-in Suite Version Not Found";
                if (currentVersion != null)
                {
                    string source = $"{Properties.Settings.Default.DownloadUrl}/{Properties.Settings.Default.UpdateFilename}";
                    string destination = Path.Combine(this.filePath, Properties.Settings.Default.UpdateFilename);
                    using (var webClient = new WebClient())
                    {
                        // Any earlier manifest at the destination is overwritten.
                        webClient.DownloadFile(source, destination);
                    }
                    if (File.Exists(destination))
                    {
                        XDocument document = XDocument.Load(destination);
                        // Each Version element needs From, To and New attributes; a missing one
                        // throws when the query is enumerated by Max below.
                        var releaseVersions = document.Descendants("Version").Select(version => new { From = new Version(version.Attribute("From").Value), To = new Version(version.Attribute("To").Value), New = new Version(version.Attribute("New").Value) });
                        // Example: installed 2.1 with entries (2.0–2.5 → 2.6) and (1.0–1.9 → 2.0)
                        // matches only the first, giving 2.6. With no match, Max over Version
                        // objects returns null.
                        this.newVersion = releaseVersions.Where(version => currentVersion >= version.From && currentVersion <= version.To).Select(version => version.New).Max();
                        if (this.newVersion != null)
                        {
                            // A matching entry whose New is not above the installed version leaves
                            // the default "up to date" text and the disabled button.
                            if (currentVersion.CompareTo(this.newVersion) < 0)
                            {
                                this.lblStatusIcon.Image = Properties.Resources.installer_box_16x16;
                                this.lblStatus.Text = "A new version of the solsarix Add-in Suite is available.";
                                this.btnUpdate.Enabled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                log.Error(exception);
                // Clears the default tick so it does not sit beside the error text.
                this.lblStatusIcon.Image = null;
                this.lblStatus.Text = "solsarix Add-in Suite could not check for updates.";
            }
        }

        #endregion Public Constructors

        #region Protected Methods

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // The URL has the form DownloadUrl/Releases/2.6/SetupFilename, with newVersion as the
            // folder name.
            string source = $"{Properties.Settings.Default.DownloadUrl}/Releases/{this.newVersion.ToString()}/{Properties.Settings.Default.SetupFilename}";
            string destination = Path.Combine(this.filePath, Properties.Settings.Default.SetupFilename);
            using (Download form = new Download(source, destination))
            {
                var result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    var file = new FileInfo(destination);
                    // An absent or zero-length file stops the update here without any message.
                    if (file.Exists && file.Length > 0)
                    {
                        using (ClosePrograms programs = new ClosePrograms())
                        {
                            var programsResult = programs.ShowDialog();
                            if (programsResult == DialogResult.OK)
                            {
                                // Setup runs as its own process, and Application.Exit then closes
                                // this updater.
                                Process.Start(destination);
                                Application.Exit();
                            }
                        }
                    }
                }
            }
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// The update button starts disabled, with the tick icon and up-to-date text as defaults;
        /// the constructor changes these only when an update is found or the check fails.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(Updater));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.lblInstallerVersion = new Label();
            this.btnUpdate = new Button();
            this.lblStatusIcon = new Label();
            this.btnCancel = new Button();
            this.lblStatus = new Label();
            this.picSolsarix = new PictureBox();
            this.lblProductName = new Label();
            this.tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)this.picSolsarix).BeginInit();
            this.SuspendLayout();
            // tableLayoutPanel
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.Controls.Add(this.lblInstallerVersion, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.btnUpdate, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.lblStatusIcon, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.btnCancel, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.lblStatus, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.picSolsarix, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.lblProductName, 0, 1);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(5, 5);
            this.tableLayoutPanel.Margin = new Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new Padding(5);
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new Size(494, 152);
            this.tableLayoutPanel.TabIndex = 4;
            // lblInstallerVersion
            this.lblInstallerVersion.Anchor = AnchorStyles.Left;
            this.lblInstallerVersion.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.lblInstallerVersion, 2);
            this.lblInstallerVersion.Location = new Point(10, 93);
            this.lblInstallerVersion.Margin = new Padding(5);
            this.lblInstallerVersion.Name = "lblInstallerVersion";
            this.lblInstallerVersion.Size = new Size(81, 13);
            this.lblInstallerVersion.TabIndex = 0;
            this.lblInstallerVersion.Text = "Installer Version";
            // btnUpdate
            this.btnUpdate.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new Point(324, 119);
            this.btnUpdate.Margin = new Padding(5);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(75, 23);
            this.btnUpdate.TabIndex = 1;
            this.btnUpdate.Text = "&Update Now";
            this.btnUpdate.UseVisualStyleBackColor = true;
            // lblStatusIcon
            this.lblStatusIcon.Anchor = AnchorStyles.None;
            this.lblStatusIcon.Image = global::solsarix.Addin.Update.Properties.Resources.tick_16x16;
            this.lblStatusIcon.Location = new Point(10, 121);
            this.lblStatusIcon.Margin = new Padding(5);
            this.lblStatusIcon.Name = "lblStatusIcon";
            this.lblStatusIcon.Size = new Size(16, 16);
            this.lblStatusIcon.TabIndex = 0;
            // btnCancel
            this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(409, 119);
            this.btnCancel.Margin = new Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // lblStatus
            this.lblStatus.Anchor = AnchorStyles.Left;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStatus.Location = new Point(31, 122);
            this.lblStatus.Margin = new Padding(0, 5, 5, 5);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(166, 13);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "solsarix Add-in Suite is up to date.";
            // picSolsarix
            this.tableLayoutPanel.SetColumnSpan(this.picSolsarix, 4);
            this.picSolsarix.Image = global::solsarix.Addin.Update.Properties.Resources.solsarix;
            this.picSolsarix.Location = new Point(10, 10);
            this.picSolsarix.Margin = new Padding(5);
            this.picSolsarix.Name = "picSolsarix";
            this.picSolsarix.Size = new Size(150, 48);
            this.picSolsarix.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picSolsarix.TabIndex = 0;
            this.picSolsarix.TabStop = false;
            // lblProductName
            this.lblProductName.Anchor = AnchorStyles.Left;
            this.lblProductName.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.lblProductName, 2);
            this.lblProductName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblProductName.Location = new Point(10, 68);
            this.lblProductName.Margin = new Padding(5);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new Size(117, 15);
            this.lblProductName.TabIndex = 0;
            this.lblProductName.Text = "solsarix Add-in Suite";
            // Updater
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(504, 162);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "Updater";
            this.Padding = new Padding(5);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "solsarix Add-in Suite Updater";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((ISupportInitialize)this.picSolsarix).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Private Methods
    }
}
