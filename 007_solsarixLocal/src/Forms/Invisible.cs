using System.Windows.Forms;

namespace solsarix.Local.Forms
{
    /// <summary>
    /// The main form of solsarix Local's message loop. Its window exists with the title
    /// solsarixLocalHidden, by which a second instance and the Office add-ins find the running
    /// one, and it is never shown.
    /// </summary>
    public class Invisible : Form
    {
        public Invisible()
        {
            Text = "solsarixLocalHidden";
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
        }

        protected override void SetVisibleCore(bool value)
        {
            // Application.Run asks to show it: create the window but keep it hidden.
            if (value && !IsHandleCreated) CreateHandle();
            base.SetVisibleCore(false);
        }
    }
}
