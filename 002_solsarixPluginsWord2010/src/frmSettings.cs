// The settings dialog: shows what ThisAddIn exposes for it, the solsarix client (base and
// web-service URLs) and the logged-in user, with an OK button.
namespace solsarix.Plugins.Word2010
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class frmSettings : Form
	{
		private readonly Label lblInfo;

		public frmSettings()
		{
			Text = "solsarix Word Plugin Settings";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(420, 130);
			lblInfo = new Label { Location = new Point(12, 12), Size = new Size(396, 70) };
			var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 92) };
			Controls.Add(lblInfo);
			Controls.Add(btnOK);
			AcceptButton = btnOK;
		}

		protected override void OnLoad(EventArgs e)
		{
			var client = Globals.ThisAddIn.CurrentClientInfo;
			var login = Globals.ThisAddIn.CurrentLoginInfo;
			lblInfo.Text = string.Format("solsarix URL: {0}\nWeb service: {1}\nLogged in as: {2}",
				client == null ? "(not connected)" : client.BaseURL,
				client == null ? "(not connected)" : client.WebServiceURL,
				login == null ? "(nobody)" : login.UserName);
			base.OnLoad(e);
		}
	}
}
