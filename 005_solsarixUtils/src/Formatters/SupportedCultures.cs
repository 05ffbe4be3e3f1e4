/*
 * Const culture names in language-region form, so they can be used as switch labels or attribute
 * arguments.
 */
namespace solsarix.Utils.Formatters
{
	public static class SupportedCultures
	{
		public const string enUS = "en-US";
		public const string enGB = "en-GB";
		public const string enIN = "en-IN";
		public const string hrHR = "hr-HR";
		public const string frCA = "fr-CA";
		public const string esMX = "es-MX";
		public const string deDE = "de-DE";
	}
}
