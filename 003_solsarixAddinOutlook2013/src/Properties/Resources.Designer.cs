namespace solsarix.Addin.Outlook2013.Properties
{
    /// <summary>
    /// The help tips shown on the ribbon buttons, read from Resources.resx.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("solsarix.Addin.Outlook2013.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        internal static string About_HelpTip { get { return ResourceManager.GetString("About_HelpTip"); } }
        internal static string AssociateEmailAddress_HelpTip { get { return ResourceManager.GetString("AssociateEmailAddress_HelpTip"); } }
        internal static string Connect_HelpTip { get { return ResourceManager.GetString("Connect_HelpTip"); } }
        internal static string CreateBlankNoteSolsarix_HelpTip { get { return ResourceManager.GetString("CreateBlankNoteSolsarix_HelpTip"); } }
        internal static string CreateCandidate_HelpTip { get { return ResourceManager.GetString("CreateCandidate_HelpTip"); } }
        internal static string CreateContact_HelpTip { get { return ResourceManager.GetString("CreateContact_HelpTip"); } }
        internal static string CreateNoteQuick_HelpTip { get { return ResourceManager.GetString("CreateNoteQuick_HelpTip"); } }
        internal static string CreateNoteSolsarix_HelpTip { get { return ResourceManager.GetString("CreateNoteSolsarix_HelpTip"); } }
        internal static string CreatePosition_HelpTip { get { return ResourceManager.GetString("CreatePosition_HelpTip"); } }
        internal static string CreateScheduledItem_HelpTip { get { return ResourceManager.GetString("CreateScheduledItem_HelpTip"); } }
        internal static string Disconnect_HelpTip { get { return ResourceManager.GetString("Disconnect_HelpTip"); } }
        internal static string Help_HelpTip { get { return ResourceManager.GetString("Help_HelpTip"); } }
        internal static string Link_HelpTip { get { return ResourceManager.GetString("Link_HelpTip"); } }
        internal static string LinkTop_HelpTip { get { return ResourceManager.GetString("LinkTop_HelpTip"); } }
        internal static string OpenRecord_HelpTip { get { return ResourceManager.GetString("OpenRecord_HelpTip"); } }
        internal static string OpenSolsarix_HelpTip { get { return ResourceManager.GetString("OpenSolsarix_HelpTip"); } }
        internal static string Options_HelpTip { get { return ResourceManager.GetString("Options_HelpTip"); } }
        internal static string SendCreateNote_HelpTip { get { return ResourceManager.GetString("SendCreateNote_HelpTip"); } }
        internal static string Unlink_HelpTip { get { return ResourceManager.GetString("Unlink_HelpTip"); } }
        internal static string UnlinkTop_HelpTip { get { return ResourceManager.GetString("UnlinkTop_HelpTip"); } }
        internal static string UploadAttachment_HelpTip { get { return ResourceManager.GetString("UploadAttachment_HelpTip"); } }
    }
}
