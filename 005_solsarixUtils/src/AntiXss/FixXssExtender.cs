using Ganss.Xss;

namespace solsarix.Utils.AntiXss
{
	public static class FixXssExtender
	{
		private static readonly HtmlSanitizer _richText = new HtmlSanitizer();
		private static readonly HtmlSanitizer _richTextNoStyling = new HtmlSanitizer();
		private static readonly HtmlSanitizer _plainText = new HtmlSanitizer { KeepChildNodes = true };

		static FixXssExtender()
		{
			_richTextNoStyling.AllowedAttributes.Remove("style");
			_plainText.AllowedTags.Clear();
		}

		/// <summary>
		/// Rich text keeps safe markup (without style attributes when removeStyling is set); a text
		/// box or text area keeps only the text. Unsafe elements go with their content either way.
		/// </summary>
		public static string FixXss(this string value, FixXssMode mode, bool removeStyling)
		{
			if (value == null || mode == FixXssMode.DontFix) return value;

			var rich = (removeStyling ? _richTextNoStyling : _richText).Sanitize(value);
			return mode == FixXssMode.RichTextEditor ? rich : _plainText.Sanitize(rich);
		}
	}
}
