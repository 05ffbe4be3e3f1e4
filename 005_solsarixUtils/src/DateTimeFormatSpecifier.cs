/*
 * Nine date and time format choices, numbered implicitly from zero.
 */
namespace solsarix.Utils
{
	public enum DateTimeFormatSpecifier
	{
		ShortDate,
		LongDate,
		ShortTime,
		LongTime,
		LongDateLongTime,
		LongDateShortTime,
		ShortDateLongTime,
		ShortDateShortTime,
		SortableDateTime
	}
}
