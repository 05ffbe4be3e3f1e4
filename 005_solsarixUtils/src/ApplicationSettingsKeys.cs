/*
 * Central string keys for application settings; each field's value is the same as its own name.
 */
namespace solsarix.Utils
{
	public static class ApplicationSettingsKeys {
        /// <summary>
        /// "AppDataFolder"
        /// </summary>
        public static readonly string AppDataFolder = "AppDataFolder";
		/// <summary>
		/// "ShouldSetCsrfTokens"
		/// </summary>
		public static readonly string ShouldSetCsrfTokens = "ShouldSetCsrfTokens";
	}
}
