/*
 * Three settable functions, for currency, decimal and percent, each mapping a string to an int
 * array.
 */
using System;

namespace solsarix.Utils.Formatters
{
	public interface INumberGroupProvider
	{
		Func<string, int[]> CurrencyGroupExtractor { get; set; }
		Func<string, int[]> DecimalGroupExtractor { get; set; }
		Func<string, int[]> PercentGroupExtractor { get; set; }
	}
}
