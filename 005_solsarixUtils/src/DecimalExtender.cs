/*
 * Rounds and formats decimals: two-place display that marks lost precision with a tilde, fixed
 * two-digit and custom formats, and rounding to a chosen number of places.
 */
using System;

namespace solsarix.Utils
{
	public static class DecimalExtender
    {
        public static string AsApproximate(this decimal amount)
        {
            // Math.Round uses banker's rounding here, so 1.005m rounds to 1.00; that differs from
            // the input, so the result is "~1.00", while 2.5m stays equal and prints "2.50" with
            // no tilde.
            var rounded = Math.Round(amount, 2);
            return $"{(rounded == amount ? "" : "~")}{rounded:0.00}";
        }

        public static string AsApproximateMoney(this decimal amount)
        {
            var rounded = Math.Round(amount, 2);
            // Same tilde rule, but c2 formats the value as currency using the current culture.
            return $"{(rounded == amount ? "" : "~")}{rounded:c2}";
        }

        public static string ToTwoDigitFormat(this decimal number) => number.ToString(TwoDigitFormat);
        private const string TwoDigitFormat = "F2"; 
        public static string ToFormat(this decimal number, string format) => number.ToString(format);

        public static string ToPrecisionFormatString (this decimal number, int precision) => ToPrecisionFormat(number, precision).ToString();

        public static decimal ToPrecisionFormat (this decimal number, int precision) => Math.Round(number, precision);

    }
}
