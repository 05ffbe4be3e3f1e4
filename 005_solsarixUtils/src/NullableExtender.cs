using System;

namespace solsarix.Utils
{
    public static class NullableExtender
    {
        /// <summary>
        /// Returns the string representation of the provided object. If the passed object is a null, an empty string is returned
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetValueOrDefaultString<T>(this T? obj) where T : struct
        {
            // Null gives an empty string rather than null.
            return GetValueOrDefaultString(obj, string.Empty);
        }

        /// <summary>
        /// Returns the string representation of the provided object. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">Nullable object.</param>
        /// <param name="defaultstring">String to display when obj is null.</param>
        /// <returns></returns>
        public static string GetValueOrDefaultString<T>(this T? obj, string defaultstring) where T : struct
        {
            // ToString uses the current culture for types such as DateTime or decimal.
            return obj != null ? obj.Value.ToString() : defaultstring;
        }
    }
}
