namespace solsarix.Addin.Outlook2013.Properties
{
    /// <summary>
    /// The add-in's user settings, saved per user; the defaults match the Options dialog's designer.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2")]
        public int Mode
        {
            get { return (int)this["Mode"]; }
            set { this["Mode"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("btnCreateNoteSolsarix")]
        public string DefaultCreatNote
        {
            get { return (string)this["DefaultCreatNote"]; }
            set { this["DefaultCreatNote"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool UseLastPressedCreateNoteAction
        {
            get { return (bool)this["UseLastPressedCreateNoteAction"]; }
            set { this["UseLastPressedCreateNoteAction"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool UseDefaultNoteActions
        {
            get { return (bool)this["UseDefaultNoteActions"]; }
            set { this["UseDefaultNoteActions"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool EnableAutomaticLinking
        {
            get { return (bool)this["EnableAutomaticLinking"]; }
            set { this["EnableAutomaticLinking"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool EnableInspector
        {
            get { return (bool)this["EnableInspector"]; }
            set { this["EnableInspector"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool EnableDebugMessages
        {
            get { return (bool)this["EnableDebugMessages"]; }
            set { this["EnableDebugMessages"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("-1")]
        public string DefaultIncomingNoteActionID
        {
            get { return (string)this["DefaultIncomingNoteActionID"]; }
            set { this["DefaultIncomingNoteActionID"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("-1")]
        public string DefaultOutgoingNoteActionID
        {
            get { return (string)this["DefaultOutgoingNoteActionID"]; }
            set { this["DefaultOutgoingNoteActionID"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("25")]
        public int LinkTopNumber
        {
            get { return (int)this["LinkTopNumber"]; }
            set { this["LinkTopNumber"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("25")]
        public int UnlinkTopNumber
        {
            get { return (int)this["UnlinkTopNumber"]; }
            set { this["UnlinkTopNumber"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string DefaultStoreID
        {
            get { return (string)this["DefaultStoreID"]; }
            set { this["DefaultStoreID"] = value; }
        }
    }
}
