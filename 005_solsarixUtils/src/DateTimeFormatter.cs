/*
 * Maps a DateTimeFormatSpecifier value to a custom format pattern taken from the given culture's
 * DateTimeFormatInfo, for use with DateTime formatting or exact parsing.
 */
using System.Globalization;

namespace solsarix.Utils
{   
    public static class DateTimeFormatter
    {
        public static string GetDateTimeFormatSpecifier(DateTimeFormatSpecifier formatSpecifier
            , DateTimeFormatInfo cultureDateTimeFormat)
        {
            // The combined cases join the date pattern and the time pattern with one space. With
            // the invariant culture, ShortDateShortTime gives "MM/dd/yyyy HH:mm". LongDateLongTime
            // uses FullDateTimePattern instead of joining two patterns.
            switch (formatSpecifier)
            {
                case DateTimeFormatSpecifier.ShortDate:
                    return cultureDateTimeFormat.ShortDatePattern;
                case DateTimeFormatSpecifier.LongDate:
                    return cultureDateTimeFormat.LongDatePattern;
                case DateTimeFormatSpecifier.ShortTime:
                    return cultureDateTimeFormat.ShortTimePattern;
                case DateTimeFormatSpecifier.LongTime:
                    return cultureDateTimeFormat.LongTimePattern;
                case DateTimeFormatSpecifier.LongDateLongTime:
                    return cultureDateTimeFormat.FullDateTimePattern;
                case DateTimeFormatSpecifier.LongDateShortTime:
                    return cultureDateTimeFormat.LongDatePattern + " " + cultureDateTimeFormat.ShortTimePattern;
                case DateTimeFormatSpecifier.ShortDateShortTime:
                    return cultureDateTimeFormat.ShortDatePattern + " " + cultureDateTimeFormat.ShortTimePattern;
                case DateTimeFormatSpecifier.ShortDateLongTime:
                    return cultureDateTimeFormat.ShortDatePattern + " " + cultureDateTimeFormat.LongTimePattern;
                // SortableDateTimePattern is the same for every culture.
                case DateTimeFormatSpecifier.SortableDateTime:
                    return cultureDateTimeFormat.SortableDateTimePattern;
                // Any other value falls back to the short date pattern.
                default:
                    return cultureDateTimeFormat.ShortDatePattern;
            }
        }
    }
}
