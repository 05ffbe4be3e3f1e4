using System.Configuration;
using solsarix.Addin.Common.DataModels;

namespace solsarix.Local.Properties
{
    // The settings of solsarix Local (App.config: userSettings / applicationSettings "solsarix.Local.Properties.Settings").
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // The login, its client URLs and entities; null until the first validation.
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        public LoginCredentials LoginCredentials
        {
            get { return (LoginCredentials)this["LoginCredentials"]; }
            set { this["LoginCredentials"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OverrideURLs
        {
            get { return (bool)this["OverrideURLs"]; }
            set { this["OverrideURLs"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SettingsNeedUpdate
        {
            get { return (bool)this["SettingsNeedUpdate"]; }
            set { this["SettingsNeedUpdate"] = value; }
        }

        // Comma-separated names of the cookies WebServiceHelper keeps; empty keeps all.
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string solsarix_Local_RestServiceAllowedCookieNames
        {
            get { return (string)this["solsarix_Local_RestServiceAllowedCookieNames"]; }
        }
    }
}
