using System.Drawing;
using System.Windows.Forms;

namespace solsarix.Addin.Common.Forms
{
    /// <summary>
    /// The modal About dialog: title, description and version, and an OK button.
    /// </summary>
    public class About : Form
    {
        public About(string title, string description, string version)
        {
            Text = "About " + title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 150);

            var lblTitle = new Label { Name = "lblTitle", Text = title, Font = new Font(Font, FontStyle.Bold), Location = new Point(12, 12), Size = new Size(336, 20) };
            var lblVersion = new Label { Name = "lblVersion", Text = "Version " + version, Location = new Point(12, 36), Size = new Size(336, 20) };
            var lblDescription = new Label { Name = "lblDescription", Text = description, Location = new Point(12, 60), Size = new Size(336, 44) };
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 115), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { lblTitle, lblVersion, lblDescription, btnOK });
            AcceptButton = CancelButton = btnOK;
        }
    }
}
