using System;

namespace solsarix.Utils
{
	public static class DateTimeExtender
	{
		public static DateTime StartOfDay(this DateTime value)
		{
			return value.Date;
		}

		/// <summary>
		/// The last tick of the day.
		/// </summary>
		public static DateTime EndOfDay(this DateTime value)
		{
			return value.Date.AddDays(1).AddTicks(-1);
		}
	}
}
