using System;
using System.Collections.Generic;
using System.Linq;

namespace solsarix.Utils
{
	public static class OtherExtenders
	{
		  /// <summary>
        /// Determines whether a given value matches any value in a given array.
        /// </summary>
        /// <typeparam name="T">the type of objects being compared.</typeparam>
        /// <param name="value">The object to compare.</param>
        /// <param name="valuesToCheck">Array of values in which to search.</param>
        /// <returns>true if any value in valuesToCheck equals value.</returns>
        public static bool In<T>(this T value, params T[] valuesToCheck)
        {
            // Returns false for a null or empty list instead of throwing; matching uses the
            // default equality comparer for T.
            return valuesToCheck != null && valuesToCheck.Any() && valuesToCheck.Contains(value);
        }

        /// <summary>
        /// Determines whether any element of a sequence exists or a condition is true for any 
        /// element of the sequence.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="valuesToCheck">An array whose elements to test for a condition.</param>
        /// <returns>
        /// true if any element of the
        ///   source sequence passes the test in the specified predicate; otherwise, false.
        /// </returns>
        public static bool HasAnyFlag(this Enum value, params Enum[] valuesToCheck)
        {
            // An empty list gives false. A zero-valued flag in the list always matches, because
            // HasFlag of zero is true.
            return valuesToCheck.Any(e => value.HasFlag(e));
        }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        /// <param name="input">System.Enum.</param>
        /// <returns>IEnumerable&lt;Enum&gt;.</returns>
        public static IEnumerable<Enum> GetFlags(this Enum input)
        {
            // Yields every defined member whose bits are all set, including any zero member and
            // composite members. For example, Read|Write yields None, Read, Write and ReadWrite if
            // all are defined.
            foreach (Enum value in Enum.GetValues(input.GetType()))
                if (input.HasFlag(value))
                    yield return value;
        }

        public static string ToStringAsOrdinal(this int value)
        {
            var suffix = "th";
            // 11, 12 and 13 (and 111, 112, ...) take "th". For example 112 gives "112th", 22 gives
            // "22nd" and 103 gives "103rd".
            var ones = value % 100;
            if ( ones < 11 || ones > 13 ) {
                switch ( ones % 10 ) {
                    case 1: suffix = "st"; break;
                    case 2: suffix = "nd"; break;
                    case 3: suffix = "rd"; break;
                }
            }
            return value + suffix;
        }

        public static Boolean GetValueOrDefaultBoolean(this String obj)
        {
            Boolean outValue = false;
            // Null, empty or unrecognised text leaves false; matching of "true" is
            // case-insensitive.
            Boolean.TryParse(obj, out outValue);
            return outValue;
        }
	}
}
