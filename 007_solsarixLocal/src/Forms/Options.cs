/*
 * Options dialog where the user validates solsarix credentials, or starts an SSO login, picks an
 * entity and saves the result to Settings.Default.LoginCredentials. The constructor places tick
 * and warning badges inside the password box and builds the SSO buttons. Shown fills the fields
 * from saved settings through SetClientInfoUI. Validate runs DiscoverClient, which checks the
 * credentials on a background worker, then refreshes the UI from settings and saves them. OK
 * checks again with the chosen entity before saving and hiding. A user close is turned into a
 * hide, so one instance is reused.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Utils;
using solsarix.Local.Properties;
using solsarix.Local.Utils;
using log4net;
using Microsoft.Http;
using System.Collections.Generic;

namespace solsarix.Local.Forms
{
    public class Options : Form
    {
        private static readonly ILog log = LogManager.GetLogger("Local");

        /// <summary>
        /// Updated on each validate click and each settings load that restores username or SSO
        /// state; nothing in this form reads it back.
        /// </summary>
        private string m_LastPassword = string.Empty;
        private string m_LastEmailAddress = string.Empty;

        /// <summary>
        /// Runs the first delegate off the UI thread and the completion delegates back on it, as
        /// the comments in DiscoverClient describe.
        /// </summary>
        private readonly DispatchedCaller dispatch = new DispatchedCaller();

        public Options()
        {
            Visible = false; //added to try to fix scaling issue when show was called in the InitializeComponent..

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            Shown += Options_Shown;

            // With no saved credentials the user is warned at once, and clicking the bubble opens
            // this form.
            if (Settings.Default.LoginCredentials == null)
            {
                Program.ShowNotificationBubble(ToolTipIcon.Warning, "Your solsarix credentials are not validated.", (sender, args) =>
                {
                    Show();
                });
            }

            // Both badges sit at the same spot inside the password box: with width 16, x =
            // ClientSize.Width - 16 and y = -1. Visibility is toggled so that only one of them
            // shows.
            lblLoginValid = new Label();
            lblLoginValid.Size = new Size(16, 16);
            lblLoginValid.Location = new Point(
                txtPassword.ClientSize.Width - lblLoginValid.Width, -1
            );
            lblLoginValid.Cursor = Cursors.Default;
            lblLoginValid.Image = Resources.Tick;
            System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
            toolTip1.SetToolTip(this.lblLoginValid, "Your credentials are valid.");
            txtPassword.Controls.Add(lblLoginValid);

            lblLoginInvalid = new Label();
            lblLoginInvalid.Size = new Size(16, 16);
            lblLoginInvalid.Location = new Point(
                txtPassword.ClientSize.Width - lblLoginInvalid.Width, -1
           );
            lblLoginInvalid.Cursor = Cursors.Default;
            lblLoginInvalid.Image = Resources.Warning;
            System.Windows.Forms.ToolTip toolTip2 = new System.Windows.Forms.ToolTip();
            toolTip2.SetToolTip(this.lblLoginInvalid, "Your credentials are either invalid or have changed.");
            txtPassword.Controls.Add(lblLoginInvalid);
            // Runs before the form is shown and calls the web service synchronously on the UI
            // thread, so an unreachable URL delays construction.
            SetupSSOButtons();
        }

        /// <summary>
        /// Form.Shown fires only on first display, so later Show calls after Hide keep whatever the
        /// controls already hold.
        /// </summary>
        void Options_Shown(object sender, EventArgs e)
        {
            SetClientInfoUI();

            // Setting Checked raises CheckedChanged, which syncs the URL boxes' ReadOnly state.
            ckbOverrideURLs.Checked = Settings.Default.OverrideURLs;
        }

        /// <summary>
        /// Rebuilds credential state from settings: no credentials gives the warning badge; a
        /// username or SSO info gives the tick and fills the entity list; otherwise the list is
        /// emptied.
        /// </summary>
        private void SetClientInfoUI()
        {
            if (Settings.Default.LoginCredentials == null)
            {
                lblLoginInvalid.Visible = true;
                lblLoginValid.Visible = false;
            }
            else
            {
                lblLoginValid.Visible = !string.IsNullOrEmpty(Settings.Default.LoginCredentials.UserName);
                lblLoginInvalid.Visible = !lblLoginValid.Visible;

                LoginCredentials loginCredentials = Settings.Default.LoginCredentials;

                // URLs are copied only when IsValid passes, so partial credentials leave the URL
                // boxes as they were.
                if (loginCredentials.IsValid())
                {
                    Opener.BaseURL = txtBaseURL.Text = loginCredentials.ClientInfo.BaseURL;
                    txtWebServiceURL.Text = loginCredentials.ClientInfo.WebServiceURL;
                }

                if (!string.IsNullOrEmpty(Settings.Default.LoginCredentials.UserName) || Settings.Default.LoginCredentials.SSOInfo != null)
                {
                    if (Settings.Default.LoginCredentials.SSOInfo == null)
                    {
                        txtUsername.Text = loginCredentials.UserName;
                        m_LastEmailAddress = txtUsername.Text;
                        // Assigning the username and password raises their TextChanged handlers,
                        // which switch to the warning badge; the two lines after this block set
                        // the tick back.
                        txtPassword.Text = SecurityHelper.DecryptPassword(Settings.Default.LoginCredentials.EncryptedPassword);
                    }
                    lblLoginValid.Visible = true;
                    lblLoginInvalid.Visible = false;
                    // In the SSO-only case the text boxes are not refilled, so this stores
                    // whatever the password box already holds.
                    m_LastPassword = txtPassword.Text;
                    UpdateEntitiesDDL();
                }
                else
                {
                    ddlEntities.Items.Clear();
                }

                // Rebuilt here because the web service URL may have just changed.
                SetupSSOButtons();
            }
        }

        /// <summary>
        /// Lists every available entity and selects the one whose key matches EntityID. Both sides
        /// go through Guid.Parse, so "ABC…" and "abc…" match, but a non-GUID key or EntityID throws
        /// FormatException. If nothing matches, selected stays the default pair, which is not in
        /// Items, so no item is selected.
        /// </summary>
        public void UpdateEntitiesDDL()
        {
            ddlEntities.Items.Clear();
            KeyValuePair<string, string> selected = new KeyValuePair<string, string>();
            foreach (KeyValuePair<string, string> pair in Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities)
            {
                ddlEntities.Items.Add(pair);
                if (Guid.Parse(pair.Key) == Guid.Parse(Settings.Default.LoginCredentials.EntityID))
                {
                    selected = pair;
                }
            }
            if (ddlEntities.Items.Contains(selected))
                ddlEntities.SelectedItem = selected;
        }
        
        /// <summary>
        /// With override off, the client is looked up from the username. With override on, the
        /// typed URLs are used as they are. A null discovery result ends the method with no spinner
        /// and no message.
        /// </summary>
        private void DiscoverClient()
        {
            ClientInfo clientInfo = null;

            if (!ckbOverrideURLs.Checked)
            {
                clientInfo = ClientDiscovery.GetClientDiscoverySettings(txtUsername.Text.Trim());
            }
            else
            {
                Program.ShowNotificationBubble(ToolTipIcon.Info, "Client Discovery is disabled. Credentials will be validated against exactly what is entered for the URLs.");
                clientInfo = new ClientInfo
                {
                    BaseURL = txtBaseURL.Text,
                    WebServiceURL = txtWebServiceURL.Text,
                };
            }

            if (clientInfo != null)
            {
                picLoading.Visible = true;
                // Read here: the worker below must not touch the controls.
                string userName = txtUsername.Text.Trim(), password = txtPassword.Text;

                // Three delegates: the worker, the UI-thread completion, and the error handler.
                dispatch.Execute(
                //invoke on anything except UI thread
                () =>
                {
                    // The result is not passed back; the completion reads the outcome from
                    // Settings.Default through SetClientInfoUI.
                    if (ClientDiscovery.ValidateCredentials(clientInfo, userName, password))
                    {
                        ClientDiscovery.LoadClientEntitiesForUser();
                    }
                }
                ,

                // completion invokes on UI thread, also called if an error is raised
                () =>
                {
                    picLoading.Visible = false;

                    SetClientInfoUI();

                    // Saves after every attempt, including one that failed or raised an error.
                    Settings.Default.Save();
                },

                // on error
                ex =>
                {
                    log.Error(ex);
                }

                );
            }
        }

        /// <summary>
        /// Any edit marks the credentials unvalidated, and btnOK_Click uses lblLoginInvalid.Visible
        /// as its gate.
        /// </summary>
        private void txtEmailAddress_TextChanged(object sender, EventArgs e)
        {
            lblLoginInvalid.Visible = true;
            lblLoginValid.Visible = false;
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            lblLoginInvalid.Visible = true;
            lblLoginValid.Visible = false;
        }

        /// <summary>
        /// Password is checked first; || short-circuits, so at most one message box appears.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            if (isEmpty(txtPassword, "Password")
                || isEmpty(txtUsername, "Login"))
                return;

            m_LastPassword = txtPassword.Text;
            m_LastEmailAddress = txtUsername.Text;

            DiscoverClient();
        }

        private void txtEmailAddress_Validated(object sender, EventArgs e)
        {
        }

        private void txtPassword_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unchecking makes both URL boxes read-only again, so only discovered values are shown.
        /// </summary>
        private void chkUnlockURLFields_CheckedChanged(object sender, EventArgs e)
        {
            txtBaseURL.ReadOnly = !ckbOverrideURLs.Checked;
            txtWebServiceURL.ReadOnly = !ckbOverrideURLs.Checked;
        }

        /// <summary>
        /// Validated fires when focus leaves the box, pushing the edited URL into Opener.BaseURL
        /// without any validation.
        /// </summary>
        private void txtBaseURL_Validated(object sender, EventArgs e)
        {
            Opener.BaseURL = txtBaseURL.Text;
        }

        private void btnOpenBaseURL_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtBaseURL.Text))
                Process.Start(txtBaseURL.Text);
        }

        /// <summary>
        /// The URL is copied before dispatch so the worker never reads the text box; errors are
        /// only logged.
        /// </summary>
        private void btnTestWebServiceURL_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtWebServiceURL.Text))
            {
                picLoading.Visible = true;
                string webServiceURL = txtWebServiceURL.Text;

                dispatch.Execute<bool>(() =>
                {
                    return WebServiceHelper.IsServiceAvailable(webServiceURL);
                },
                success =>
                {
                    picLoading.Visible = false;

                    if (success)
                    {
                        Program.ShowNotificationBubble(ToolTipIcon.Info, "solsarix Local was able to SUCCESSFULLY connect to the web service.");
                    }
                    else
                    {
                        Program.ShowNotificationBubble(ToolTipIcon.Warning, "solsarix Local WAS NOT able to connect to the web service.");
                    }
                },
                ex =>
                {
                    log.Error(ex);
                });
            }
            else
            {
                Program.ShowNotificationBubble(ToolTipIcon.Error, "solsarix Local WAS NOT able to connect to the web service because a valid URL was not supplied.");
            }
        }
        
        /// <summary>
        /// The gate requires an unflagged badge or saved SSO info, non-empty entities and a
        /// selection. A copy carrying the selected entity is checked first, so the stored
        /// credentials change only after the server accepts it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if ((!lblLoginInvalid.Visible || Settings.Default.LoginCredentials?.SSOInfo != null) &&
                Settings.Default.LoginCredentials != null && Settings.Default.LoginCredentials.ClientInfo != null && 
                Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities != null &&
                Settings.Default.LoginCredentials.ClientInfo.AvailableInternalEntities.Count > 0 &&
                ddlEntities.SelectedItem != null)
            {
                LoginCredentials loginCredentials = Settings.Default.LoginCredentials;
                LoginCredentials loginCredentialsForEntity = new LoginCredentials
                {
                    UserName = loginCredentials.UserName,
                    ClientInfo = loginCredentials.ClientInfo,
                    EncryptedPassword = loginCredentials.EncryptedPassword,
                    EntityID = ((KeyValuePair<string, string>)ddlEntities.SelectedItem).Key,
                    SSOInfo = loginCredentials.SSOInfo,
                };
                bool isSSO = loginCredentialsForEntity.SSOInfo != null && string.IsNullOrWhiteSpace(loginCredentialsForEntity.UserName);
                if (isSSO ? WebServiceHelper.SwitchUserEntity(loginCredentialsForEntity) : WebServiceHelper.ValidateCredentials(loginCredentialsForEntity))
                {
                    loginCredentials.EntityID = loginCredentialsForEntity.EntityID;
                    loginCredentials.SSOInfo = isSSO ? loginCredentialsForEntity.SSOInfo : null;
                    Settings.Default.OverrideURLs = ckbOverrideURLs.Checked;
                    Settings.Default.Save();
                    // Runs after Save, with the new entity and SSO state already stored.
                    Program.UpdatePhoneSettings(true);
                    Hide();
                }
                else
                {
                    // On failure nothing is saved and the form stays open.
                    Program.ShowMessageBox("Unable to login with selected entity. Please select another one.");
                }
            }
            else
            {
                Program.ShowMessageBox("Please enter and validate your credentials.");
            }        
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Only user closes are cancelled; other close reasons, such as Windows shutdown, go ahead
        /// after the hide.
        /// </summary>
        private void Options_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            if (e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
        }

        /// <summary>
        /// Whitespace-only text counts as empty: "  " trims to length 0, shows the error and
        /// returns true.
        /// </summary>
        private bool isEmpty(TextBox tb, string fieldName)
        {
            if (tb.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, fieldName + " is not specified or invalid. Please specify " + fieldName + ".", "Cannot Validate Credentials", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the SSO provider buttons from the web service, but only while the first tab is
        /// selected and the service answers. Clearing first stops repeated calls from adding
        /// duplicates. Any exception from CallService is treated as having no providers.
        /// </summary>
        private void SetupSSOButtons()
        {
            flowLayoutPanelSSO.Controls.Clear();

            if (tabsAll.SelectedIndex == 0 && WebServiceHelper.IsServiceAvailable(txtWebServiceURL.Text))
            {

                // A single instance shared by every button; each click overwrites its SSOInfo
                // before starting SSO.
                LoginCredentials tempLoginCredentials = new LoginCredentials();
                tempLoginCredentials.ClientInfo = new ClientInfo()
                {
                    WebServiceURL = txtWebServiceURL.Text,
                    BaseURL = txtBaseURL.Text,
                };

                System.Xml.Linq.XElement providers;
                try
                {
                    providers = WebServiceHelper.CallService(tempLoginCredentials, "SSOProviders");
                }
                catch
                {
                    providers = null;
                }
                

                

                if (providers != null)
                {
                    foreach (var provider in providers.Elements("SSOProvider"))
                    {
                        string loginText = provider.Element("LoginText").Value;
                        string providerID = provider.Element("ID").Value;
                        Button ssoButton = new Button
                        {
                            Text = loginText,
                            Size = new System.Drawing.Size(130, 37),
                        };
                        ssoButton.Font = new Font(ssoButton.Font.Name, ssoButton.Font.Size, FontStyle.Bold);

                        // loginText and providerID are declared per iteration, so each handler
                        // captures its own provider.
                        ssoButton.Click += (clickSender, clickEvent) =>
                        {
                            tempLoginCredentials.SSOInfo = new SSOInfo()
                            {
                                ProviderID = providerID,
                                ProviderName = loginText,
                            };
                            
                            // Reuses the shared SSO form unless it is missing or was disposed.
                            if(Program.ssoLoginForm == null || Program.ssoLoginForm.IsDisposed)
                            {
                                Program.ssoLoginForm = new SSOLoginForm();
                            }

                            Program.ssoLoginForm.StartSSO(tempLoginCredentials);
                        };

                        flowLayoutPanelSSO.Controls.Add(ssoButton);
                    }
                }
            }

            bool anySSO = flowLayoutPanelSSO.Controls.Count > 0;
            labelSSO.Visible = anySSO;

            if (anySSO)
            {
                // new Point(Size) turns width and height into a point, giving the bottom-right
                // corners in screen coordinates. If the entity combo ends below the panel, the
                // absolute rows above lblDefaultEntity shrink to a sixth: rows 2, 8 and 9 go from
                // 20, 50 and 20 to about 3.3, 8.3 and 3.3. A later call that still overflows
                // shrinks them again.
                Point screenPoint1 = ddlEntities.PointToScreen(new Point(ddlEntities.Size));
                Point screenPoint2 = tableLayoutPanel2.PointToScreen(new Point(tableLayoutPanel2.Size));

                if (screenPoint1.Y > screenPoint2.Y)
                {
                    int row = tableLayoutPanel2.GetRow(lblDefaultEntity);
                    for (int i = 0; i < row; i++)
                    {
                        RowStyle style = tableLayoutPanel2.RowStyles[i];
                        if (style.SizeType == SizeType.Absolute)
                        {
                            style.Height /= 6;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoke runs the dialog on the UI thread and blocks the caller until it closes. A new
        /// SSOLoginForm is used each time and disposed afterwards. This form is hidden whatever the
        /// result, and the method returns true only for DialogResult.OK.
        /// </summary>
        public bool SSOLoginModal (LoginCredentials creds)
        {
            Func<bool> func = () =>
            {
                SSOLoginForm ssoLoginForm = new SSOLoginForm(creds);

                DialogResult result = ssoLoginForm.ShowDialog();

                ssoLoginForm.Dispose();

                Hide();

                return result == DialogResult.OK;
            };
            return (bool)this.Invoke(func);
        }

        /// <summary>
        /// Switching tabs rebuilds the buttons; on the URLs tab they are cleared and the label
        /// hidden.
        /// </summary>
        private void tabsAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupSSOButtons();
        }

        private System.ComponentModel.IContainer components = null;

        private Label lblLoginInvalid;
        private Label lblLoginValid;
        private TabControl tabsAll;
        private TabPage tabURLs;
        private PictureBox picLoading;
        private CheckBox ckbOverrideURLs;
        private Button btnCancel;
        private TabPage tabCredentials;
        private Button btnTestWebServiceURL;
        private TextBox txtWebServiceURL;
        private Label label3;
        private Button btnOpenBaseURL;
        private TextBox txtBaseURL;
        private Label lblBaseURL;
        private Button btnOK;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private Label lblDisableClientDiscovery;
        private Label labelSSO;
        private FlowLayoutPanel flowLayoutPanelSSO;
        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblPassword;
        private Label lblDefaultEntity;
        private Button btnValidate;
        private TextBox txtPassword;
        private ComboBox ddlEntities;
        private Label label1;

        /// <summary>
        /// Frees the designer container; the badges and tooltips created in the constructor are not
        /// added to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. ddlEntities shows each pair's Value and uses its Key. Both URL boxes
        /// start read-only. The absolute rows of tableLayoutPanel2 are the ones SetupSSOButtons may
        /// shrink. The FormClosing and tab-change handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
            tabsAll = new TabControl();
            tabCredentials = new TabPage();
            tableLayoutPanel2 = new TableLayoutPanel();
            labelSSO = new Label();
            flowLayoutPanelSSO = new FlowLayoutPanel();
            tabURLs = new TabPage();
            tableLayoutPanel3 = new TableLayoutPanel();
            btnTestWebServiceURL = new Button();
            txtWebServiceURL = new TextBox();
            label3 = new Label();
            ckbOverrideURLs = new CheckBox();
            lblBaseURL = new Label();
            txtBaseURL = new TextBox();
            btnOpenBaseURL = new Button();
            lblDisableClientDiscovery = new Label();
            picLoading = new PictureBox();
            btnCancel = new Button();
            btnOK = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblUsername = new Label();
            txtUsername = new TextBox();
            lblPassword = new Label();
            txtPassword = new TextBox();
            lblDefaultEntity = new Label();
            btnValidate = new Button();
            label1 = new Label();
            ddlEntities = new ComboBox();
            tabsAll.SuspendLayout();
            tabCredentials.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tabURLs.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picLoading).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            // tabsAll
            tabsAll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.SetColumnSpan(tabsAll, 2);
            tabsAll.Controls.Add(tabCredentials);
            tabsAll.Controls.Add(tabURLs);
            tabsAll.Location = new Point(26, 43);
            tabsAll.Margin = new Padding(13, 12, 13, 12);
            tabsAll.Name = "tabsAll";
            tabsAll.SelectedIndex = 0;
            tabsAll.Size = new Size(1213, 1085);
            tabsAll.TabIndex = 2;
            tabsAll.SelectedIndexChanged += tabsAll_SelectedIndexChanged;

            // tabCredentials
            tabCredentials.Controls.Add(tableLayoutPanel2);
            tabCredentials.Location = new Point(10, 48);
            tabCredentials.Margin = new Padding(8, 7, 8, 7);
            tabCredentials.Name = "tabCredentials";
            tabCredentials.Padding = new Padding(8, 7, 8, 7);
            tabCredentials.Size = new Size(1193, 1027);
            tabCredentials.TabIndex = 0;
            tabCredentials.Text = "Credentials";
            tabCredentials.UseVisualStyleBackColor = true;

            // tableLayoutPanel2
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(labelSSO, 0, 0);
            tableLayoutPanel2.Controls.Add(lblUsername, 0, 3);
            tableLayoutPanel2.Controls.Add(txtUsername, 0, 4);
            tableLayoutPanel2.Controls.Add(lblPassword, 0, 5);
            tableLayoutPanel2.Controls.Add(ddlEntities, 0, 12);
            tableLayoutPanel2.Controls.Add(lblDefaultEntity, 0, 11);
            tableLayoutPanel2.Controls.Add(btnValidate, 0, 7);
            tableLayoutPanel2.Controls.Add(txtPassword, 0, 6);
            tableLayoutPanel2.Controls.Add(label1, 0, 2);
            tableLayoutPanel2.Controls.Add(flowLayoutPanelSSO, 0, 1);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(8, 7);
            tableLayoutPanel2.Margin = new Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.Padding = new Padding(13, 12, 13, 12);
            tableLayoutPanel2.RowCount = 15;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new Size(1177, 1013);
            tableLayoutPanel2.TabIndex = 24;

            // labelSSO
            labelSSO.AutoSize = true;
            labelSSO.Location = new Point(16, 12);
            labelSSO.Name = "labelSSO";
            labelSSO.Size = new Size(145, 32);
            labelSSO.TabIndex = 5;
            labelSSO.Text = "Log in via:";

            // flowLayoutPanelSSO
            flowLayoutPanelSSO.AutoSize = true;
            flowLayoutPanelSSO.Location = new Point(16, 47);
            flowLayoutPanelSSO.Name = "flowLayoutPanelSSO";
            flowLayoutPanelSSO.Size = new Size(0, 0);
            flowLayoutPanelSSO.TabIndex = 6;

            // tabURLs
            tabURLs.Controls.Add(tableLayoutPanel3);
            tabURLs.Location = new Point(10, 48);
            tabURLs.Margin = new Padding(8, 7, 8, 7);
            tabURLs.Name = "tabURLs";
            tabURLs.Padding = new Padding(8, 7, 8, 7);
            tabURLs.Size = new Size(1193, 874);
            tabURLs.TabIndex = 1;
            tabURLs.Text = "URLs";
            tabURLs.UseVisualStyleBackColor = true;

            // tableLayoutPanel3
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.Controls.Add(btnTestWebServiceURL, 1, 7);
            tableLayoutPanel3.Controls.Add(txtWebServiceURL, 0, 7);
            tableLayoutPanel3.Controls.Add(label3, 0, 6);
            tableLayoutPanel3.Controls.Add(ckbOverrideURLs, 0, 0);
            tableLayoutPanel3.Controls.Add(lblBaseURL, 0, 3);
            tableLayoutPanel3.Controls.Add(txtBaseURL, 0, 4);
            tableLayoutPanel3.Controls.Add(btnOpenBaseURL, 1, 4);
            tableLayoutPanel3.Controls.Add(lblDisableClientDiscovery, 0, 1);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(8, 7);
            tableLayoutPanel3.Margin = new Padding(0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.Padding = new Padding(13, 12, 13, 12);
            tableLayoutPanel3.RowCount = 9;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.Size = new Size(1177, 860);
            tableLayoutPanel3.TabIndex = 8;

            // btnTestWebServiceURL
            btnTestWebServiceURL.Anchor = AnchorStyles.Top;
            btnTestWebServiceURL.Location = new Point(911, 442);
            btnTestWebServiceURL.Margin = new Padding(13, 12, 13, 12);
            btnTestWebServiceURL.Name = "btnTestWebServiceURL";
            btnTestWebServiceURL.Size = new Size(240, 55);
            btnTestWebServiceURL.TabIndex = 7;
            btnTestWebServiceURL.Text = "&Test";
            btnTestWebServiceURL.UseVisualStyleBackColor = true;
            btnTestWebServiceURL.Click += btnTestWebServiceURL_Click;

            // txtWebServiceURL
            txtWebServiceURL.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtWebServiceURL.Location = new Point(26, 450);
            txtWebServiceURL.Margin = new Padding(13, 12, 13, 12);
            txtWebServiceURL.Name = "txtWebServiceURL";
            txtWebServiceURL.ReadOnly = true;
            txtWebServiceURL.Size = new Size(859, 38);
            txtWebServiceURL.TabIndex = 6;

            // label3
            label3.Anchor = AnchorStyles.Left;
            label3.AutoSize = true;
            label3.Location = new Point(26, 386);
            label3.Margin = new Padding(13, 12, 13, 12);
            label3.Name = "label3";
            label3.Size = new Size(238, 32);
            label3.TabIndex = 0;
            label3.Text = "Web Service URL";

            // ckbOverrideURLs
            ckbOverrideURLs.Anchor = AnchorStyles.Left;
            ckbOverrideURLs.AutoSize = true;
            ckbOverrideURLs.Location = new Point(26, 24);
            ckbOverrideURLs.Margin = new Padding(13, 12, 13, 12);
            ckbOverrideURLs.Name = "ckbOverrideURLs";
            ckbOverrideURLs.Size = new Size(239, 36);
            ckbOverrideURLs.TabIndex = 3;
            ckbOverrideURLs.Text = "Override URLs";
            ckbOverrideURLs.UseVisualStyleBackColor = true;
            ckbOverrideURLs.CheckedChanged += chkUnlockURLFields_CheckedChanged;

            // lblBaseURL
            lblBaseURL.Anchor = AnchorStyles.Left;
            lblBaseURL.AutoSize = true;
            lblBaseURL.Location = new Point(26, 227);
            lblBaseURL.Margin = new Padding(13, 12, 13, 12);
            lblBaseURL.Name = "lblBaseURL";
            lblBaseURL.Size = new Size(143, 32);
            lblBaseURL.TabIndex = 0;
            lblBaseURL.Text = "Base URL";

            // txtBaseURL
            txtBaseURL.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtBaseURL.Location = new Point(21, 291);
            txtBaseURL.Margin = new Padding(8, 7, 8, 7);
            txtBaseURL.Name = "txtBaseURL";
            txtBaseURL.ReadOnly = true;
            txtBaseURL.Size = new Size(869, 38);
            txtBaseURL.TabIndex = 4;

            // btnOpenBaseURL
            btnOpenBaseURL.Anchor = AnchorStyles.None;
            btnOpenBaseURL.Location = new Point(911, 283);
            btnOpenBaseURL.Margin = new Padding(13, 12, 13, 12);
            btnOpenBaseURL.Name = "btnOpenBaseURL";
            btnOpenBaseURL.Size = new Size(240, 55);
            btnOpenBaseURL.TabIndex = 5;
            btnOpenBaseURL.Text = "&Open";
            btnOpenBaseURL.UseVisualStyleBackColor = true;
            btnOpenBaseURL.Click += btnOpenBaseURL_Click;

            // lblDisableClientDiscovery
            lblDisableClientDiscovery.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel3.SetColumnSpan(lblDisableClientDiscovery, 2);
            lblDisableClientDiscovery.Location = new Point(26, 84);
            lblDisableClientDiscovery.Margin = new Padding(13, 12, 13, 12);
            lblDisableClientDiscovery.Name = "lblDisableClientDiscovery";
            lblDisableClientDiscovery.Size = new Size(1125, 95);
            lblDisableClientDiscovery.TabIndex = 8;
            lblDisableClientDiscovery.Text = "Enabling will allow the overriding of the URLs. While the URLs are overriden, Client Discovery will be disabled. Credentials will be validated against exactly what is entered for the URLs.";

            // picLoading
            picLoading.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.SetColumnSpan(picLoading, 2);
            picLoading.Image = (Image)resources.GetObject("picLoading.Image");
            picLoading.Location = new Point(21, 19);
            picLoading.Margin = new Padding(8, 7, 8, 7);
            picLoading.Name = "picLoading";
            picLoading.Size = new Size(1223, 5);
            picLoading.TabIndex = 18;
            picLoading.TabStop = false;
            picLoading.Visible = false;

            // btnCancel
            btnCancel.Anchor = AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(1039, 1152);
            btnCancel.Margin = new Padding(13, 12, 13, 12);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(200, 55);
            btnCancel.TabIndex = 20;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;

            // btnOK
            btnOK.Anchor = AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(813, 1152);
            btnOK.Margin = new Padding(13, 12, 13, 12);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(200, 55);
            btnOK.TabIndex = 10;
            btnOK.Text = "&OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;

            // tableLayoutPanel1
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(btnOK, 0, 2);
            tableLayoutPanel1.Controls.Add(picLoading, 0, 0);
            tableLayoutPanel1.Controls.Add(btnCancel, 1, 2);
            tableLayoutPanel1.Controls.Add(tabsAll, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(13, 12);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(13, 12, 13, 12);
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(1265, 1231);
            tableLayoutPanel1.TabIndex = 21;

            // lblUsername
            lblUsername.Anchor = AnchorStyles.Left;
            lblUsername.AutoSize = true;
            lblUsername.Location = new Point(26, 82);
            lblUsername.Margin = new Padding(13, 12, 13, 12);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(455, 32);
            lblUsername.TabIndex = 0;
            lblUsername.Text = "solsarix Username (Email Address)";

            // txtUsername
            txtUsername.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtUsername.Location = new Point(26, 138);
            txtUsername.Margin = new Padding(13, 12, 13, 12);
            txtUsername.Name = "txtUsername";
            txtUsername.Size = new Size(1125, 38);
            txtUsername.TabIndex = 1;
            txtUsername.TextChanged += txtEmailAddress_TextChanged;
            txtUsername.Validated += txtEmailAddress_Validated;

            // lblPassword
            lblPassword.Anchor = AnchorStyles.Left;
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(26, 200);
            lblPassword.Margin = new Padding(13, 12, 13, 12);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(241, 32);
            lblPassword.TabIndex = 0;
            lblPassword.Text = "solsarix Password";

            // txtPassword
            txtPassword.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtPassword.Location = new Point(26, 256);
            txtPassword.Margin = new Padding(13, 12, 13, 12);
            txtPassword.Name = "txtPassword";
            txtPassword.Size = new Size(1125, 38);
            txtPassword.TabIndex = 2;
            txtPassword.UseSystemPasswordChar = true;
            txtPassword.TextChanged += txtPassword_TextChanged;
            txtPassword.Validated += txtPassword_Validated;

            // lblDefaultEntity
            lblDefaultEntity.Anchor = AnchorStyles.Left;
            lblDefaultEntity.AutoSize = true;
            lblDefaultEntity.Location = new Point(26, 462);
            lblDefaultEntity.Margin = new Padding(13, 12, 13, 12);
            lblDefaultEntity.Name = "lblDefaultEntity";
            lblDefaultEntity.Size = new Size(189, 32);
            lblDefaultEntity.TabIndex = 0;
            lblDefaultEntity.Text = "solsarix Entity";

            // btnValidate
            btnValidate.AutoSize = true;
            btnValidate.Dock = DockStyle.Right;
            btnValidate.Location = new Point(913, 318);
            btnValidate.Margin = new Padding(13, 12, 13, 12);
            btnValidate.MinimumSize = new Size(100, 50);
            btnValidate.Name = "btnValidate";
            btnValidate.Size = new Size(238, 50);
            btnValidate.TabIndex = 3;
            btnValidate.Text = "&Validate";
            btnValidate.UseVisualStyleBackColor = true;
            btnValidate.Click += btnValidate_Click;

            // label1
            label1.BorderStyle = BorderStyle.Fixed3D;
            label1.Location = new Point(16, 50);
            label1.Name = "label1";
            label1.Size = new Size(1145, 2);
            label1.TabIndex = 7;

            // ddlEntities
            ddlEntities.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            ddlEntities.DisplayMember = "Value";
            ddlEntities.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlEntities.FormattingEnabled = true;
            ddlEntities.Location = new Point(26, 518);
            ddlEntities.Margin = new Padding(13, 12, 13, 12);
            ddlEntities.Name = "ddlEntities";
            ddlEntities.Size = new Size(1125, 39);
            ddlEntities.TabIndex = 4;
            ddlEntities.ValueMember = "Key";

            // Options
            AutoScaleDimensions = new SizeF(16F, 31F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(1291, 1255);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(8, 7, 8, 7);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Options";
            Padding = new Padding(13, 12, 13, 12);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "solsarix Local Options";
            FormClosing += Options_FormClosing;
            tabsAll.ResumeLayout(false);
            tabCredentials.ResumeLayout(false);
            tabCredentials.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tabURLs.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picLoading).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
