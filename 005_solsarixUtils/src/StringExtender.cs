using System;
using System.Text;
using System.Text.RegularExpressions;

namespace solsarix.Utils
{
	public static class StringExtender
	{
		/// <summary>
		/// "DarkBlue" gives "Dark Blue".
		/// </summary>
		public static string SpaceBetweenCapitals(this string value)
		{
			return Regex.Replace(value, @"(?<=\p{Ll})(?=\p{Lu})", " ");
		}

		/// <summary>
		/// Base64 of the UTF-8 bytes.
		/// </summary>
		public static string ToBase64(this string value)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		}

		/// <summary>
		/// Replaces every occurrence of oldValue, matched with the given comparison.
		/// </summary>
		public static string Replace(this string value, string oldValue, string newValue, StringComparison comparison)
		{
			var result = new StringBuilder();
			int start = 0, index;
			while ((index = value.IndexOf(oldValue, start, comparison)) >= 0)
			{
				result.Append(value, start, index - start).Append(newValue);
				start = index + oldValue.Length;
			}
			return result.Append(value, start, value.Length - start).ToString();
		}
	}
}
