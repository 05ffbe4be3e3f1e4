/*
 * Modes passed to FixXss; DontFix is 4, not 3.
 */
namespace solsarix.Utils.AntiXss
{
	public enum FixXssMode
	{
		TextBox = 0,
		TextArea = 1,
		RichTextEditor = 2,
		DontFix = 4
	}
}
