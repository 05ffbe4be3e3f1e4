/*
 * String constants for joining text; the newline variants use Windows CRLF, followed by zero to
 * three tabs for indentation.
 */
namespace solsarix.Utils
{
	public static class TextSeparator
	{
		public const string Space = " ";
		public const string Comma = ",";
		public const string CommaSpace = ", ";
		public const string CommaNewLineTab = ",\r\n\t";
		public const string NewLine = "\r\n";
		public const string NewLineTab = "\r\n\t";
		public const string NewLineTab2 = "\r\n\t\t";
		public const string NewLineTab3 = "\r\n\t\t\t";
	}
}
