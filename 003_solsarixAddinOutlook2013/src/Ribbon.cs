namespace solsarix.Addin.Outlook2013
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Common.Utils;
    using static Forms.Options;
    using Microsoft.Office.Core;
    using Microsoft.Office.Tools.Ribbon;
    using Microsoft.Office.Interop.Outlook;
    using Properties;

    /// <summary>
    ///   The ribbon.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        #region Constants and Fields

        /// <summary>
        ///   The ribbon object.
        /// </summary>
        private IRibbonUI ribbon;

        /// <summary>
        /// The last pressed create note control id.
        /// </summary>
        private string lastPressedCreateNoteControlID = Settings.Default.DefaultCreatNote;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="Ribbon" /> class.
        /// </summary>
        public Ribbon() { }

        #endregion

        #region IRibbonExtensibility Members

        /// <summary>
        /// Gets the custom UI.
        /// </summary>
        /// <param name="ribbonID">
        /// The ribbon id.
        /// </param>
        /// <returns>
        /// The get custom UI.
        /// </returns>
        public string GetCustomUI(string ribbonID)
        {
            // Office calls this once for each ribbon ID it opens and builds that ribbon from the
            // returned markup. The display mode is read only at that moment, so changing
            // Settings.Default.Mode does not alter ribbons that already exist.
            switch (ribbonID)
            {
                case "Microsoft.Outlook.Explorer":
                    // The stored setting is cast straight to DisplayMode. A value that matches
                    // none of the four cases falls through to the empty string, and the explorer
                    // then gets no custom ribbon.
                    switch ((DisplayMode)Settings.Default.Mode)
                    {
                        case DisplayMode.Classic:
                            // Resource names are looked up ignoring case, but otherwise they must
                            // match the embedded resource name exactly, including the namespace
                            // and folder dots.
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Classic.Explorer.Ribbon.xml");
                        case DisplayMode.ClassicRemix:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Classic.Remix.Explorer.Ribbon.xml");
                        case DisplayMode.Modern:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Modern.Explorer.Ribbon.xml");
                        case DisplayMode.ModernLarge:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Modern.Large.Explorer.Ribbon.xml");
                    }

                    return string.Empty;
                case "Microsoft.Outlook.Mail.Compose":
                    // Without quick-note support, compose windows get no custom UI at all. The
                    // quick-note and send-create-note buttons also check SupportsQuickNote for
                    // their visibility.
                    if (!Globals.ThisAddIn.SupportsQuickNote)
                    {
                        return string.Empty;
                    }

                    switch ((DisplayMode)Settings.Default.Mode)
                    {
                        case DisplayMode.Classic:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Classic.Mail.Compose.Ribbon.xml");
                        case DisplayMode.ClassicRemix:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Classic.Remix.Mail.Compose.Ribbon.xml");
                        case DisplayMode.Modern:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Modern.Mail.Compose.Ribbon.xml");
                        case DisplayMode.ModernLarge:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Modern.Large.Mail.Compose.Ribbon.xml");
                    }

                    return string.Empty;
                // Read windows always get a ribbon, whether or not quick notes are supported.
                case "Microsoft.Outlook.Mail.Read":
                    switch ((DisplayMode)Settings.Default.Mode)
                    {
                        case DisplayMode.Classic:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Classic.Mail.Read.Ribbon.xml");
                        case DisplayMode.ClassicRemix:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Classic.Remix.Mail.Read.Ribbon.xml");
                        case DisplayMode.Modern:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Modern.Mail.Read.Ribbon.xml");
                        case DisplayMode.ModernLarge:
                            return GetResourceText("solsarix.Addin.Outlook2013.Ribbons.Modern.Large.Mail.Read.Ribbon.xml");
                    }

                    return string.Empty;
            }

            // Any other ribbon ID gets no custom UI, because an empty string tells Office to add
            // nothing.
            return string.Empty;
        }

        #endregion

        #region Ribbon Callbacks

        /// <summary>
        ///   Raises the event when the ribbon is loaded.
        /// </summary>
        /// <param name="ribbonUI">
        /// The ribbon UI.
        /// </param>
        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            // The create-note handlers call Invalidate on this field, so it must be set before any
            // of them runs. The same instance is also handed to ThisAddIn.
            this.ribbon = ribbonUI;
            Globals.ThisAddIn.Ribbon = this.ribbon;
        }

        /// <summary>
        /// Loads the image.
        /// </summary>
        /// <param name="imageName">
        /// The image name.
        /// </param>
        /// <returns>
        /// The load image.
        /// </returns>
        public Bitmap LoadImage(string imageName)
        {
            return ResourceHelper.GetImage(imageName);
        }

        // Ribbon Action Callack

        /// <summary>
        /// The show about action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnAbout_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.ShowAbout());
        }

        /// <summary>
        /// The associate email address action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnAssociateEmailAddress_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.AssociateEmailAddress());
        }

        /// <summary>
        /// The connect action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnConnect_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.Connect());
        }

        /// <summary>
        /// The create candidate action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreateCandidate_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.BeginCreateCandidate());
        }

        /// <summary>
        /// The create contact action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreateContact_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.CreateContact());
        }

        /// <summary>
        /// The create position action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreatePosition_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.BeginCreatePosition());
        }

        /// <summary>
        /// The create note action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreateNote_Action(IRibbonControl control)
        {
            // This is the main part of the create-note button. It repeats whichever of the three
            // note actions lastPressedCreateNoteControlID names. That field starts from the
            // DefaultCreatNote setting. An ID other than these three makes the button do nothing.
            switch (this.lastPressedCreateNoteControlID)
            {
                case "btnCreateNoteBlankSolsarix":
                    Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.CreateNoteBlankSolsarix());
                    break;
                case "btnCreateNoteSolsarix":
                    Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.BeginCreateNoteSolsarix());
                    break;
                case "btnCreateNoteQuick":
                    Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.CreateNoteQuick());
                    break;
            }
        }

        /// <summary>
        /// The create note blank solsarix action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreateNoteBlankSolsarix_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.CreateNoteBlankSolsarix());

            // The last press becomes the default only when UseLastPressedCreateNoteAction is on.
            // Both the field and the setting are updated, and the setting is what seeds the field
            // when the next Ribbon is constructed.
            if (Settings.Default.UseLastPressedCreateNoteAction)
            {
                // control.Id must be one of the three IDs handled in btnCreateNote_Action and the
                // label, screentip and supertip switches. Any other ID leaves the main button
                // blank and inert.
                this.lastPressedCreateNoteControlID = Settings.Default.DefaultCreatNote = control.Id;
            }

            // Invalidate makes Office query every callback again, so the main note button shows
            // its new label and tips. It also re-runs all enabled and visible checks, and this
            // happens even when the setting above is off.
            this.ribbon.Invalidate();
        }

        /// <summary>
        /// The create note solsarix action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreateNoteSolsarix_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.BeginCreateNoteSolsarix());

            // Same rule as the blank-note handler: the last press is remembered only when the
            // setting allows it.
            if (Settings.Default.UseLastPressedCreateNoteAction)
            {
                this.lastPressedCreateNoteControlID = Settings.Default.DefaultCreatNote = control.Id;
            }

            this.ribbon.Invalidate();
        }

        /// <summary>
        /// The create note quick action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreateNoteQuick_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.CreateNoteQuick());

            // Same rule as the blank-note handler: the last press is remembered only when the
            // setting allows it.
            if (Settings.Default.UseLastPressedCreateNoteAction)
            {
                this.lastPressedCreateNoteControlID = Settings.Default.DefaultCreatNote = control.Id;
            }

            this.ribbon.Invalidate();
        }

        /// <summary>
        /// The create scheduled item callback.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnCreateScheduledItem_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.CreateScheduledItem());
        }

        /// <summary>
        /// The disconnect action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnDisconnect_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.Disconnect());
        }

        /// <summary>
        /// The show help action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnHelp_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.ShowHelp());
        }

        /// <summary>
        /// The btn inspector action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnInspector_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.ShowInspector());
        }

        /// <summary>
        /// The link action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnLink_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.Link());
        }

        /// <summary>
        /// The link top action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnLinkTop_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.LinkTop());
        }

        /// <summary>
        /// The open solsarix action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnOpenSolsarix_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.OpenSolsarix());
        }

        /// <summary>
        /// The open record action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnOpenRecord_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.OpenRecord());
        }

        /// <summary>
        /// The show settings action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnOptions_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.ShowOptions());
        }

        /// <summary>
        /// The create send action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnSendCreateNote_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.SendCreateNote());
        }

        /// <summary>
        /// The upload attachment action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnUploadAttachment_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.BeginUploadAttachment());
        }

        /// <summary>
        /// The unlink action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnUnlink_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.Unlink());
        }

        /// <summary>
        /// The unlink top action.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void btnUnlinkTop_Action(IRibbonControl control)
        {
            Globals.ThisAddIn.Execute(() => Globals.ThisAddIn.UnlinkTop());
        }

        // Ribbon SuperTips Callbacks

        /// <summary>
        /// The btn about supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn about supertip.
        /// </returns>
        public string btnAbout_Supertip(IRibbonControl control)
        {
            return Resources.About_HelpTip;
        }

        /// <summary>
        /// The btn associate email address enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn associate email address enabled.
        /// </returns>
        public bool btnAssociateEmailAddress_Enabled(IRibbonControl control)
        {
            // Associating an address is allowed only for one unlinked mail item that is selected
            // in the explorer or open in an inspector, and only while connected. Create candidate
            // and create contact use the same rule.
            return Globals.ThisAddIn.Connected && !Globals.ThisAddIn.IsMailItemLinked
                    && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn associate email address supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn associate email address supertip.
        /// </returns>
        public string btnAssociateEmailAddress_Supertip(IRibbonControl control)
        {
            return Resources.AssociateEmailAddress_HelpTip;
        }

        /// <summary>
        /// The btn connect enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn connect enabled.
        /// </returns>
        public bool btnConnect_Enabled(IRibbonControl control)
        {
            // Connect is enabled and visible only while disconnected, and Disconnect is the
            // reverse. So exactly one of the two is shown at a time.
            return !Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn connect_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn connect_ supertip.
        /// </returns>
        public string btnConnect_Supertip(IRibbonControl control)
        {
            return Resources.Connect_HelpTip;
        }

        /// <summary>
        /// The btn connect_ visible.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn connect_ visible.
        /// </returns>
        public bool btnConnect_Visible(IRibbonControl control)
        {
            return !Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn create candidate_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create candidate_ enabled.
        /// </returns>
        public bool btnCreateCandidate_Enabled(IRibbonControl control)
        {
            // This is the same rule as associating an address: connected, not yet linked, and a
            // single mail item selected.
            return Globals.ThisAddIn.Connected && !Globals.ThisAddIn.IsMailItemLinked
                    && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn create candidate_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create candidate_ supertip.
        /// </returns>
        public string btnCreateCandidate_Supertip(IRibbonControl control)
        {
            return Resources.CreateCandidate_HelpTip;
        }

        /// <summary>
        /// The btn create contact_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create contact_ enabled.
        /// </returns>
        public bool btnCreateContact_Enabled(IRibbonControl control)
        {
            return Globals.ThisAddIn.Connected && !Globals.ThisAddIn.IsMailItemLinked
                    && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn create contact_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create contact_ supertip.
        /// </returns>
        public string btnCreateContact_Supertip(IRibbonControl control)
        {
            return Resources.CreateContact_HelpTip;
        }

        /// <summary>
        /// The btn create note_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note_ enabled.
        /// </returns>
        public bool btnCreateNote_Enabled(IRibbonControl control)
        {
            // Unlike the create actions above, a note needs the message to be linked already.
            // Scheduled items and open record use this same rule.
            return Globals.ThisAddIn.Connected && Globals.ThisAddIn.IsMailItemLinked
                    && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn create note_ label.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note_ label.
        /// </returns>
        public string btnCreateNote_Label(IRibbonControl control)
        {
            // This switch, the screentip and supertip switches, and btnCreateNote_Action must list
            // the same three control IDs. An unknown ID gives an empty label here.
            switch (this.lastPressedCreateNoteControlID)
            {
                case "btnCreateNoteBlankSolsarix":
                    return "Create Blank Note (solsarix)";
                case "btnCreateNoteSolsarix":
                    return "Create Note (solsarix)";
                case "btnCreateNoteQuick":
                    return "Create Note (Quick)";
            }

            return string.Empty;
        }

        /// <summary>
        /// The btn create note_ screentip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note_ screentip.
        /// </returns>
        public string btnCreateNote_Screentip(IRibbonControl control)
        {
            switch (this.lastPressedCreateNoteControlID)
            {
                case "btnCreateNoteBlankSolsarix":
                    return "Create Blank Note (solsarix)";
                case "btnCreateNoteSolsarix":
                    return "Create Note (solsarix)";
                case "btnCreateNoteQuick":
                    return "Create Note (Quick)";
            }

            return string.Empty;
        }

        /// <summary>
        /// The btn create note_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note_ supertip.
        /// </returns>
        public string btnCreateNote_Supertip(IRibbonControl control)
        {
            switch (this.lastPressedCreateNoteControlID)
            {
                case "btnCreateNoteBlankSolsarix":
                    return Resources.CreateBlankNoteSolsarix_HelpTip;
                case "btnCreateNoteSolsarix":
                    return Resources.CreateNoteSolsarix_HelpTip;
                case "btnCreateNoteQuick":
                    return Resources.CreateNoteQuick_HelpTip;
            }

            return string.Empty;
        }

        /// <summary>
        /// The btn create note solsarix_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note solsarix_ supertip.
        /// </returns>
        public string btnCreateNoteSolsarix_Supertip(IRibbonControl control)
        {
            return Resources.CreateNoteSolsarix_HelpTip;
        }

        /// <summary>
        /// The btn create note blank solsarix_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note blank solsarix_ supertip.
        /// </returns>
        public string btnCreateNoteBlankSolsarix_Supertip(IRibbonControl control)
        {
            return Resources.CreateBlankNoteSolsarix_HelpTip;
        }

        /// <summary>
        /// The btn create note quick_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note quick_ supertip.
        /// </returns>
        public string btnCreateNoteQuick_Supertip(IRibbonControl control)
        {
            return Resources.CreateNoteQuick_HelpTip;
        }

        /// <summary>
        /// The btn create note quick_ visible.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create note quick_ visible.
        /// </returns>
        public bool btnCreateNoteQuick_Visible(IRibbonControl control)
        {
            // The quick note shows only when SupportsQuickNote is set, the same flag that decides
            // whether compose windows get a ribbon at all.
            return Globals.ThisAddIn.SupportsQuickNote;
        }

        /// <summary>
        /// The btn create position_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create position_ enabled.
        /// </returns>
        public bool btnCreatePosition_Enabled(IRibbonControl control)
        {
            // Creating a position does not depend on whether the message is linked, only on a
            // single selected mail item and a connection.
            return Globals.ThisAddIn.Connected && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector) && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn create position_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create position_ supertip.
        /// </returns>
        public string btnCreatePosition_Supertip(IRibbonControl control)
        {
            return Resources.CreatePosition_HelpTip;
        }

        /// <summary>
        /// The btn create scheduled item_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create scheduled item_ enabled.
        /// </returns>
        public bool btnCreateScheduledItem_Enabled(IRibbonControl control)
        {
            return Globals.ThisAddIn.Connected
                    && Globals.ThisAddIn.IsMailItemLinked
                    && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn create scheduled item_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn create scheduled item_ supertip.
        /// </returns>
        public string btnCreateScheduledItem_Supertip(IRibbonControl control)
        {
            return Resources.CreateScheduledItem_HelpTip;
        }

        /// <summary>
        /// The btn Disconnect_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn Disconnect_ enabled.
        /// </returns>
        public bool btnDisconnect_Enabled(IRibbonControl control)
        {
            return Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn Disconnect_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn Disconnect_ supertip.
        /// </returns>
        public string btnDisconnect_Supertip(IRibbonControl control)
        {
            return Resources.Disconnect_HelpTip;
        }

        /// <summary>
        /// The btn Disconnect_ visible.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn Disconnect_ visible.
        /// </returns>
        public bool btnDisconnect_Visible(IRibbonControl control)
        {
            return Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn help supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn help supertip.
        /// </returns>
        public string btnHelp_Supertip(IRibbonControl control)
        {
            return Resources.Help_HelpTip;
        }

        /// <summary>
        /// The btn inspector_ visible.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn inspector_ visible.
        /// </returns>
        public bool btnInspector_Visible(IRibbonControl control)
        {
            // This button is hidden rather than disabled. On top of the usual single-item
            // selection, it also needs the EnableInspector setting.
            return Globals.ThisAddIn.Connected && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection && Settings.Default.EnableInspector;
        }

        /// <summary>
        /// The btn link_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn link_ enabled.
        /// </returns>
        public bool btnLink_Enabled(IRibbonControl control)
        {
            // Link checks only the connection. The selection is not tested here.
            return Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn Link_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn Link_ supertip.
        /// </returns>
        public string btnLink_Supertip(IRibbonControl control)
        {
            return Resources.Link_HelpTip;
        }

        /// <summary>
        /// The btn link top_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn link top_ enabled.
        /// </returns>
        public bool btnLinkTop_Enabled(IRibbonControl control)
        {
            // The link-top and unlink-top buttons depend only on CachedExchangeMode, not on
            // Connected.
            return Globals.ThisAddIn.CachedExchangeMode;
        }

        /// <summary>
        /// The btn link top_ label.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn link top_ label.
        /// </returns>
        public string btnLinkTop_Label(IRibbonControl control)
        {
            // The label is rebuilt each time Office asks for it. A changed count shows only after
            // the ribbon is invalidated. For example, a LinkTopNumber of 25 gives "Link Top 25 In
            // Inbox".
            return string.Format("Link Top {0} In Inbox", Settings.Default.LinkTopNumber);
        }

        /// <summary>
        /// The btn link top_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn link top_ supertip.
        /// </returns>
        public string btnLinkTop_Supertip(IRibbonControl control)
        {
            // LinkTop_HelpTip is used as a format string, and {0} receives the same count as the
            // label.
            return string.Format(Resources.LinkTop_HelpTip, Settings.Default.LinkTopNumber);
        }

        /// <summary>
        /// The btn open solsarix_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn open solsarix_ enabled.
        /// </returns>
        public bool btnOpenSolsarix_Enabled(IRibbonControl control)
        {
            return Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn open solsarix_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn open solsarix_ supertip.
        /// </returns>
        public string btnOpenSolsarix_Supertip(IRibbonControl control)
        {
            return Resources.OpenSolsarix_HelpTip;
        }

        /// <summary>
        /// The btn open record_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn open record_ enabled.
        /// </returns>
        public bool btnOpenRecord_Enabled(IRibbonControl control)
        {
            return Globals.ThisAddIn.Connected && Globals.ThisAddIn.IsMailItemLinked
                    && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn open record_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn open record_ supertip.
        /// </returns>
        public string btnOpenRecord_Supertip(IRibbonControl control)
        {
            return Resources.OpenRecord_HelpTip;
        }

        /// <summary>
        /// The btn settings_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn settings_ enabled.
        /// </returns>
        public bool btnOptions_Enabled(IRibbonControl control)
        {
            return Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn settings_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn settings_ supertip.
        /// </returns>
        public string btnOptions_Supertip(IRibbonControl control)
        {
            return Resources.Options_HelpTip;
        }

        /// <summary>
        /// The btn send create note_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn send create note_ enabled.
        /// </returns>
        public bool btnSendCreateNote_Enabled(IRibbonControl control)
        {
            // This button is enabled on the connection alone. Whether it is visible depends on
            // SupportsQuickNote.
            return Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn send create note_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn send create note_ supertip.
        /// </returns>
        public string SendCreateNote_Supertip(IRibbonControl control)
        {
            // This callback lacks the btn prefix, and Office binds callbacks by name, so the
            // markup must name it exactly as it stands.
            return Resources.SendCreateNote_HelpTip;
        }

        /// <summary>
        /// The btn Send Create Note_ visible.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn Send Create Note_ visible.
        /// </returns>
        public bool btnSendCreateNote_Visible(IRibbonControl control)
        {
            return Globals.ThisAddIn.SupportsQuickNote;
        }

        /// <summary>
        /// The btn unlink_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn unlink_ enabled.
        /// </returns>
        public bool btnUnlink_Enabled(IRibbonControl control)
        {
            // Like Link, Unlink checks only the connection and does not test the selection.
            return Globals.ThisAddIn.Connected;
        }

        /// <summary>
        /// The btn unlink_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn unlink_ supertip.
        /// </returns>
        public string btnUnlink_Supertip(IRibbonControl control)
        {
            return Resources.Unlink_HelpTip;
        }

        /// <summary>
        /// The btn unlink top_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn unlink top_ enabled.
        /// </returns>
        public bool btnUnlinkTop_Enabled(IRibbonControl control)
        {
            return Globals.ThisAddIn.CachedExchangeMode;
        }

        /// <summary>
        /// The btn unlink top_ label.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn unlink top_ label.
        /// </returns>
        public string btnUnlinkTop_Label(IRibbonControl control)
        {
            // For example, an UnlinkTopNumber of 10 gives "Unlink Top 10 In Inbox".
            return string.Format("Unlink Top {0} In Inbox", Settings.Default.UnlinkTopNumber);
        }

        /// <summary>
        /// The btn unlink top_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn unlink top_ supertip.
        /// </returns>
        public string btnUnlinkTop_Supertip(IRibbonControl control)
        {
            // UnlinkTop_HelpTip must hold a {0} placeholder for the count.
            return string.Format(Resources.UnlinkTop_HelpTip, Settings.Default.UnlinkTopNumber);
        }

        /// <summary>
        /// The btn upload attachment_ enabled.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn upload attachment_ enabled.
        /// </returns>
        public bool btnUploadAttachment_Enabled(IRibbonControl control)
        {
            // Upload needs everything that a note needs, plus at least one attachment on the item.
            return Globals.ThisAddIn.Connected && Globals.ThisAddIn.DoesMailItemHaveAttachments
                    && Globals.ThisAddIn.IsMailItemLinked && (Globals.ThisAddIn.IsMailItemSelectedExplorer || Globals.ThisAddIn.IsMailItemSelectedInspector)
                    && !Globals.ThisAddIn.IsMultipleSelection;
        }

        /// <summary>
        /// The btn upload attachment_ supertip.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        /// <returns>
        /// The btn upload attachment_ supertip.
        /// </returns>
        public string btnUploadAttachment_Supertip(IRibbonControl control)
        {
            return Resources.UploadAttachment_HelpTip;
        }

        #endregion

        /// <summary>
        ///   The get resource text.
        /// </summary>
        /// <param name="resourceName">
        /// The resource name.
        /// </param>
        /// <returns>
        /// The get resource text.
        /// </returns>
        private static string GetResourceText(string resourceName)
        {
            // The code scans every manifest resource name instead of asking for the stream
            // directly, so the requested name may differ in case from the embedded one.
            var asm = Assembly.GetExecutingAssembly();
            var resourceNames = asm.GetManifestResourceNames();
            for (var i = 0; i < resourceNames.Length; ++i)
            {
                // The first name that matches ignoring case wins. Two resources that differ only
                // in case could not both be reached.
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (var resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }

            // The result is null when no embedded resource matches, which is different from the
            // empty string that GetCustomUI returns for an unknown ID or mode.
            return null;
        }
    }
}
