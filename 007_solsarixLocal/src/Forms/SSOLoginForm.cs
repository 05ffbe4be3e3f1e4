using solsarix.Addin.Common;
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Utils;
using solsarix.Local.Properties;
using solsarix.Local.Utils;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace solsarix.Local.Forms
{
    public partial class SSOLoginForm : Form
    {
        private const string LoggedOnSuccessPath = "/LoggedOnSuccess";

        public SSOLoginForm()
        {
            InitializeComponent();
        }

        public SSOLoginForm(LoginCredentials loginCredentials) : this()
        {
            loginCredentialsModalForm = loginCredentials;
        }

        /// <summary>
        /// Defaults to true so a form opened as a dialog starts the flow from Shown.
        /// </summary>
        private bool isModal { get; set; } = true;

        private void StartSSO(LoginCredentials loginCredentials, Action onCompleted)
        {
            // ReturnUrl must end with LoggedOnSuccessPath, because the DocumentCompleted check
            // below recognises the finished login by that path.
            string formdata = "IdP=" + loginCredentials.SSOInfo.ProviderID +
                "&ReturnUrl=" + loginCredentials.ClientInfo.WebServiceURL + LoggedOnSuccessPath;

            // Passing post data makes Navigate send a POST to the sso endpoint.
            byte[] formdataEncoded = Encoding.UTF8.GetBytes(formdata);

            Text = "Login via " + loginCredentials.SSOInfo.ProviderName;

            // Navigate to the Url of the WebBrowser.
            webBrowserSSO.Navigate($"{loginCredentials.ClientInfo.WebServiceURL}/sso", string.Empty, formdataEncoded, "Content-Type: application/x-www-form-urlencoded");
            // Fires for every page the browser finishes loading, redirects included; only the
            // return page named by LoggedOnSuccessPath is acted on.
            webBrowserSSO.DocumentCompleted += (sender, e) =>
            {
                // If LoggedOnSuccess displayed then get the FormsAuth token and pass it to the web service
                if (webBrowserSSO.Url.AbsolutePath.EndsWith(LoggedOnSuccessPath, StringComparison.OrdinalIgnoreCase))
                {
                    // Get and store auth token
                    HtmlElement htmlelementform = webBrowserSSO.Document.Forms[0];
                    // The auth cookie's name and value are taken from the first child element of
                    // the first form on the success page.
                    string formsauthname = htmlelementform.FirstChild.Name;
                    string formsauthvalue = htmlelementform.FirstChild.GetAttribute("value");
                    Cookie formsauth = new Cookie(formsauthname, formsauthvalue);

                    // loginCredentials parked the logon provider ID - add the
                    // forms auth so we can use the logon with just
                    // a couple of properties.
                    LoginCredentials temploginCredentials = WebServiceHelper.SetSSOLogin(loginCredentials, formsauth);

                    // Get login and update it
                    var logincred = Settings.Default.LoginCredentials;
                    // Create the stored login if missing so the fields below can be written to it.
                    if (logincred == null)
                    {
                        logincred = new LoginCredentials();
                        Settings.Default.LoginCredentials = logincred;
                    }
                    // make sure we are using the login that we auto-discovered.
                    if (logincred.ClientInfo == null)
                    {
                        logincred.ClientInfo = new ClientInfo();
                    }
                    logincred.ClientInfo.BaseURL = temploginCredentials.ClientInfo.BaseURL;
                    logincred.ClientInfo.WebServiceURL = temploginCredentials.ClientInfo.WebServiceURL;
                    logincred.EntityID = temploginCredentials.EntityID;
                    // Taken from the caller's credentials, not from the SetSSOLogin result.
                    logincred.SSOInfo = loginCredentials.SSOInfo;
                    logincred.ClientInfo.AvailableInternalEntities = temploginCredentials.ClientInfo.AvailableInternalEntities;

                    // we are done, update caller.
                    onCompleted();
                }
            };
        }

        public void StartSSO(LoginCredentials loginCredentials) 
        {
            // Cleared before Show so the Shown handler does not start a second flow with
            // loginCredentialsModalForm.
            isModal = false;
            Show(); // shows window

            // Entities are reloaded before saving so the saved settings hold them.
            StartSSO(loginCredentials, () =>
            {
                // we need to reload the entities based on a now authenticated login.
                ClientDiscovery.LoadClientEntitiesForUser();

                // persist these settings, necessary when SSO non-modal due to days validity reset
                Settings.Default.Save();

                Program.UpdatePhoneSettings(true);
                Program.options.UpdateEntitiesDDL();

                Hide(); // of this navigation
                Program.options.Hide(); // of login form.
            });
        }

        private LoginCredentials loginCredentialsModalForm { get; set; }

        private void SSOLoginForm_Shown(object sender, EventArgs e)
        {
            if (isModal) // login creds to be passed into class when non-modal
            {
                StartSSO(loginCredentialsModalForm, () =>
                {
                    // persist these settings
                    Settings.Default.Save();

                    // Setting DialogResult closes a form shown with ShowDialog.
                    DialogResult = DialogResult.OK; // for caller of this dialog.

                    // Entities are reloaded here only when the SSO login returned none.
                    if (Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities == null)
                    {
                        // we need to reload the entities based on a now authenticated login.
                        ClientDiscovery.LoadClientEntitiesForUser();
                        Program.options.UpdateEntitiesDDL();

                        // persist these settings
                        Settings.Default.Save();
                    }
                });
            }
        }
    }
}
