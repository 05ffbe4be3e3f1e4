using System;
using System.Drawing;
using System.Windows.Forms;

namespace solsarix.Local.Forms
{
    /// <summary>
    /// The main form of solsarix Local's message loop. Its window exists with the title
    /// solsarixLocalHidden, by which a second instance and the Office add-ins find the running
    /// one, and it is not seen: a borderless pixel outside the screen, hidden as soon as the
    /// message loop has shown it (Mono's loop does not start for a main form that refuses to show).
    /// </summary>
    public class Invisible : Form
    {
        public Invisible()
        {
            Text = "solsarixLocalHidden";
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(-32000, -32000);
            Size = new Size(1, 1);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Hide();
        }
    }
}
