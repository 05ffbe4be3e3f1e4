namespace solsarix.Addin.Outlook2013
{
    using System;
    using System.Runtime.InteropServices;

    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The state ThisAddIn keeps for the ribbon's callbacks, the Outlook objects it works on, and its start-up.
    /// </summary>
    public partial class ThisAddIn
    {
        /// <summary>
        /// The MAPI property of an address entry that holds its SMTP address.
        /// </summary>
        private const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

        private NameSpace nameSpace;
        private Explorer explorer;
        private Accounts accounts;
        private Folder inbox;
        private string firstMailItemEntryID;
        private string lastSelectedMailItemEntryID;

        internal bool Connected { get; set; }
        internal Microsoft.Office.Core.IRibbonUI Ribbon { get; set; }
        internal bool SupportsQuickNote { get; set; }
        internal bool IsMailItemLinked { get; set; }
        internal bool IsMailItemSelectedExplorer { get; set; }
        internal bool IsMailItemSelectedInspector { get; set; }
        internal bool IsMultipleSelection { get; set; }
        internal bool DoesMailItemHaveAttachments { get; set; }
        internal bool CachedExchangeMode { get; set; }

        internal SolsarixMailItemPropertyHandler EmailPropHandler
        {
            get
            {
                return emailPropHandler;
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Takes the session, the explorer and the accounts, attaches the Outlook and domain events, then starts.
        /// </summary>
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            nameSpace = this.Application.Session;
            explorer = this.Application.ActiveExplorer();
            accounts = nameSpace.Accounts;

            explorer.SelectionChange += Explorer_SelectionChange;
            ((ExplorerEvents_10_Event)explorer).Activate += Explorer_Activate;
            this.Application.Inspectors.NewInspector += Inspectors_NewInspector;
            this.Application.NewMailEx += Application_NewMailEx;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application_Startup();
        }
    }
}
