using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using solsarix.Addin.Common.DataModels;

namespace solsarix.Local.Forms
{
    /// <summary>
    /// Screen pop of an incoming call: the caller's number and the records it matched. The
    /// Location given before Show is where its bottom edge goes; TargetRectangle is the area it
    /// then occupies, so the next pop-up can stack above it.
    /// </summary>
    public class CallPopup : Form
    {
        public List<SimpleAboutItem> AboutItems { get; } = new List<SimpleAboutItem>();

        public string PhoneNumber { get; set; }

        public Rectangle TargetRectangle { get; private set; }

        private readonly FlowLayoutPanel panel;

        public CallPopup()
        {
            Text = "Incoming call";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            Width = 300;
            panel = new FlowLayoutPanel { Name = "panel", Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
            Controls.Add(panel);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            panel.Controls.Add(new Label { Name = "lblPhoneNumber", Text = PhoneNumber, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            foreach (SimpleAboutItem item in AboutItems)
            {
                panel.Controls.Add(new Label { Text = item.AboutType + ": " + item.Name, AutoSize = true });
            }

            ClientSize = new Size(ClientSize.Width, panel.PreferredSize.Height + 6);
            Location = new Point(Location.X, Location.Y - Height);
            TargetRectangle = new Rectangle(Location, Size);
            base.OnLoad(e);
        }
    }
}
