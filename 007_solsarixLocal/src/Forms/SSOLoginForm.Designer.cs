using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace solsarix.Local.Forms
{
    /// <summary>
    /// The sso login form.
    /// </summary>
    public partial class SSOLoginForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowserSSO = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowserSSO
            // 
            this.webBrowserSSO.AllowWebBrowserDrop = false;
            this.webBrowserSSO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserSSO.Location = new System.Drawing.Point(0, 0);
            this.webBrowserSSO.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserSSO.Name = "webBrowserSSO";
            this.webBrowserSSO.Size = new System.Drawing.Size(1414, 1512);
            this.webBrowserSSO.TabIndex = 0;
            // 
            // SSOLoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1414, 1512);
            this.Controls.Add(this.webBrowserSSO);
            this.Name = "SSOLoginForm";
            this.Text = "SSOLoginForm";
            this.Shown += new System.EventHandler(this.SSOLoginForm_Shown);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.WebBrowser webBrowserSSO;
    }
}
