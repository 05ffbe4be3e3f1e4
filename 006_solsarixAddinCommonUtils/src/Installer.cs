/*
 * Reports whether a program is installed by scanning every subkey under the machine-wide Uninstall
 * registry key for one whose DisplayName equals the given text.
 */
using Microsoft.Win32;

namespace solsarix.Addin.Common.Utils
{
    /// <summary>
    /// These utility functions help with the installation of the SolsaRix 
    /// outlook plugin.
    /// </summary>
    public class Installer
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public static bool IsInstalled(string displayname)
        {
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(UninstallKey))
            {
                foreach (string keyName in rk.GetSubKeyNames())
                {
                    using (RegistryKey entry = rk.OpenSubKey(keyName))
                    {
                        // A missing DisplayName, or one that is not a string, gives null here, so
                        // a null displayname matches the first such entry.
                        string name = entry.GetValue("DisplayName") as string;
                        // String equality is ordinal and case-sensitive.
                        if (name == displayname)
                            return true;
                    }
                }
                return false;
            }
        }
    } 
}
