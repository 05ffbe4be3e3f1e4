using System.Configuration;

namespace solsarix.Addin.Update.Properties
{
    // Application settings of the updater, set in solsarix.Addin.Update.exe.config (App.config).
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        // Folder of the update list and the releases, without a trailing slash.
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost/Updates")]
        public string DownloadUrl => (string)this["DownloadUrl"];

        [ApplicationScopedSetting]
        [DefaultSettingValue("Updates.xml")]
        public string UpdateFilename => (string)this["UpdateFilename"];

        [ApplicationScopedSetting]
        [DefaultSettingValue("solsarixAddinSuiteSetup.exe")]
        public string SetupFilename => (string)this["SetupFilename"];
    }
}
