/*
 * Checks the utility library's formatting helpers one behaviour at a time: culture date patterns,
 * rounded amounts, ordinals, colours, JSON token kinds, enum names and flags, messages carried
 * alongside a value, dictionary and nullable helpers, and a pool that cycles resources. The small
 * enums and the disposable class at the top give the enum and pool helpers known attributes and an
 * observable Disposed flag. The one test that depends on the thread culture sets it and restores
 * it in finally, so later tests on the same thread see the previous culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using solsarix.Utils;
using solsarix.Utils.Formatters;
using Xunit;

namespace solsarix.Tests.Utils
{
	/// <summary>
	/// Only LightBlue carries a Display name, so tests can tell an attribute-supplied name from a
	/// name split at capitals.
	/// </summary>
	public enum UtilsColour
	{
		[Display(Name = "Sky")]
		LightBlue,
		DarkBlue,
		Red
	}

	/// <summary>
	/// ReadWrite equals Read | Write and is the only member with a Description, so GetFlags and
	/// GetDescription can be checked on both combined and plain values.
	/// </summary>
	[Flags]
	public enum UtilsAccess
	{
		None = 0,
		Read = 1,
		Write = 2,
		[Description("Read and write")]
		ReadWrite = 3
	}

	/// <summary>
	/// Dispose only records the call, so the pool test can see that every resource was released.
	/// </summary>
	public class UtilsResource : IDisposable
	{
		public string Name { get; set; }
		public bool Disposed { get; private set; }
		public void Dispose() => Disposed = true;
	}

	public class FormattingTests
	{
		[Fact]
		public void CulturePatternFormatsDate()
		{
			var culture = new CultureInfo(SupportedCultures.enUS);
			var pattern = DateTimeFormatter.GetDateTimeFormatSpecifier(DateTimeFormatSpecifier.ShortDateShortTime, culture.DateTimeFormat);

			// ShortDateShortTime on en-US gives the month first, no leading zeros and a 12-hour
			// clock, so 14:30 prints as 2:30 PM.
			Assert.Equal("1/5/2020 2:30 PM", new DateTime(2020, 1, 5, 14, 30, 0).ToString(pattern, culture));
		}

		[Theory]
		[InlineData(SupportedCultures.deDE, DateTimeFormatSpecifier.ShortDateLongTime, "dd.MM.yyyy HH:mm:ss")]
		[InlineData(SupportedCultures.enGB, DateTimeFormatSpecifier.LongDateShortTime, "dd MMMM yyyy HH:mm")]
		[InlineData(SupportedCultures.enUS, DateTimeFormatSpecifier.LongDateLongTime, "dddd, MMMM d, yyyy h:mm:ss tt")]
		[InlineData(SupportedCultures.hrHR, DateTimeFormatSpecifier.SortableDateTime, "yyyy'-'MM'-'dd'T'HH':'mm':'ss")]
		[InlineData(SupportedCultures.enUS, (DateTimeFormatSpecifier)99, "M/d/yyyy")]
		public void SpecifierPicksCulturePattern(string culture, DateTimeFormatSpecifier specifier, string expected)
		{
			// A value outside the enum, such as 99, falls back to the culture's short date
			// pattern, which is M/d/yyyy for en-US.
			Assert.Equal(expected, DateTimeFormatter.GetDateTimeFormatSpecifier(specifier, new CultureInfo(culture).DateTimeFormat));
		}

		[Fact]
		public void AmountsShowWhenRounded()
		{
			var previous = Thread.CurrentThread.CurrentCulture;
			// The amount helpers format with the current thread culture, so en-US is fixed to get
			// its separators and dollar sign.
			Thread.CurrentThread.CurrentCulture = new CultureInfo(SupportedCultures.enUS);
			try
			{
				// The tilde marks a value that rounding to two places changed. 1.005 becomes 1.00
				// and is marked, while 2.5 is exact and prints as 2.50 with no mark.
				Assert.Equal("~1.00", 1.005m.AsApproximate());
				Assert.Equal("2.50", 2.5m.AsApproximate());
				Assert.Equal("~$1,234.57", 1234.567m.AsApproximateMoney());
				// The midpoint 2.345 gives 2.34, not 2.35, so a trailing 5 is not simply rounded
				// up.
				Assert.Equal("2.34", 2.345m.ToPrecisionFormatString(2));
				Assert.Equal("3.10", 3.1m.ToTwoDigitFormat());
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = previous;
			}
		}

		[Theory]
		[InlineData(1, "1st")]
		[InlineData(22, "22nd")]
		[InlineData(103, "103rd")]
		[InlineData(4, "4th")]
		[InlineData(13, "13th")]
		[InlineData(111, "111th")]
		public void OrdinalSuffix(int value, string expected)
		{
			// The ending follows the last digit, except that 11 to 13 take th at any hundred. So
			// 111 gives 111th, while 22 and 103 give nd and rd.
			Assert.Equal(expected, value.ToStringAsOrdinal());
		}

		[Fact]
		public void ColoursAsCssHexAndBrightness()
		{
			// Both a Color and a plain 0xRRGGBB int produce upper-case #RRGGBB.
			Assert.Equal("#FF8000", Color.FromArgb(255, 128, 0).ToHex());
			Assert.Equal("#336699", 0x336699.ToHex());
			Assert.True(Color.Red.IsDark());
			Assert.False(Color.FromArgb(180, 180, 180).IsDark());
			// The last argument compares the distance to one decimal place.
			Assert.Equal(764.8, Color.Black.ColorDistance(Color.White), 1);
		}

		[Theory]
		[InlineData("1", true)]
		[InlineData("1.5", true)]
		[InlineData("\"s\"", true)]
		[InlineData("true", true)]
		[InlineData("null", false)]
		[InlineData("\"2020-01-05T00:00:00\"", false)]
		[InlineData("[1]", false)]
		[InlineData("{}", false)]
		public void PrimitiveJsonTokens(string json, bool expected)
		{
			// JToken.Parse reads an ISO date string as a Date token by default, so that string
			// counts as non-primitive alongside null, arrays and objects.
			Assert.Equal(expected, JsonHelper.IsPrimitiveJson(JToken.Parse(json)));
		}

		[Fact]
		public void EnumNamesAndFlags()
		{
			Assert.Equal("Dark Blue", UtilsColour.DarkBlue.GetDisplayName());
			Assert.Equal("Sky", UtilsColour.LightBlue.GetDisplayName());
			// ToDictionary lists every member of the type, not only Red. Its keys are split names,
			// so LightBlue appears as Light Blue rather than its Display name Sky.
			Assert.Equal(new Dictionary<string, int> { { "Light Blue", 0 }, { "Dark Blue", 1 }, { "Red", 2 } }, UtilsColour.Red.ToDictionary<int>(true));
			Assert.Equal(3, Enums.All<UtilsColour>().Count());
			// GetFlags of ReadWrite returns every declared member whose bits it contains,
			// including None and ReadWrite itself.
			Assert.Equal(new Enum[] { UtilsAccess.None, UtilsAccess.Read, UtilsAccess.Write, UtilsAccess.ReadWrite }, UtilsAccess.ReadWrite.GetFlags());
			Assert.Equal("Read and write", UtilsAccess.ReadWrite.GetDescription());
			// A member without a Description returns its plain name.
			Assert.Equal("Read", UtilsAccess.Read.GetDescription());
		}

		[Theory]
		[InlineData(UtilsAccess.ReadWrite, UtilsAccess.Write, true)]
		[InlineData(UtilsAccess.Read, UtilsAccess.Write, false)]
		[InlineData(UtilsAccess.Read, UtilsAccess.None, true)]
		public void AnyFlagMatches(UtilsAccess value, UtilsAccess check, bool expected)
		{
			// A check against None counts as a match, since it requires no bits.
			Assert.Equal(expected, value.HasAnyFlag(check));
		}

		[Fact]
		public void UndeclaredEnumValueHasNoDisplayName()
		{
			// A value with no declared member has no name to look up, so it throws
			// KeyNotFoundException instead of returning the number.
			Assert.Throws<KeyNotFoundException>(() => ((UtilsColour)7).GetDisplayName());
		}

		[Fact]
		public void DescribedValueCarriesMessages()
		{
			// AddInfo applies its format argument, so the text becomes Found 3, and ForValue
			// carries the collected messages over to the value 42.
			var found = Described.Describe().AddInfo("Found {0}", 3).AddWarningIf(true, () => "Slow").ForValue(42);
			var total = 7.Describe().AddInfo("Summed").PrependMessagesFrom(found).ToUnit();

			Assert.Equal(42, found.Value);
			Assert.True(found.HasWarning);
			// PrependMessagesFrom puts found's messages before total's own, which gives the order
			// Found 3, Slow, Summed.
			Assert.Equal("Found 3|Slow|Summed", total.GetAllMessagesText("|"));
			// With no messages the text is null, not an empty string.
			Assert.Null(Described.Unit.GetAllMessagesText());
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ErrorMessagesAreTakenLiterally(bool asWarning)
		{
			// The error's text is added as written: placeholders stay unformatted and its two
			// parts are joined with a space.
			var error = new Maybe.Error("Use {0}", "or {1}");
			var described = asWarning ? 1.Describe().AddAsWarning(error) : 1.Describe().AddAsInfo(error);

			Assert.Equal("Use {0} or {1}", described.GetAllMessagesText());
			Assert.Equal(asWarning, described.HasWarning);
		}

		[Fact]
		public void ExtendersLookUpAndDefault()
		{
			var dictionary = new Dictionary<string, int> { { "a", 1 }, { "b", 2 } };

			// SwapKeysAndValues turns values into keys, so looking up 2 returns b.
			Assert.Equal("b", dictionary.SwapKeysAndValues()[2]);
			Assert.True(dictionary.TryGetKey(1, out var key));
			Assert.Equal("a", key);
			// A missing key returns the supplied default, 9, instead of throwing.
			Assert.Equal(9, dictionary.GetValueOrDefault("z", 9));
			Assert.True(((Guid?)null).IsNullOrEmpty());
			// Guid.Empty counts as empty just as null does.
			Assert.True(((Guid?)Guid.Empty).IsNullOrEmpty());
			Assert.False(Guid.NewGuid().IsEmpty());
			Assert.Equal("n/a", ((int?)null).GetValueOrDefaultString("n/a"));
			Assert.Equal("5", ((int?)5).GetValueOrDefaultString());
		}

		[Fact]
		public void SwappingDuplicateValuesThrows()
		{
			var dictionary = new Dictionary<string, int> { { "a", 1 }, { "b", 1 } };

			// Two keys share the value 1, so a lookup by value throws ArgumentException rather
			// than picking one of them.
			Assert.Throws<ArgumentException>(() => dictionary.TryGetKey(1, out var key));
		}

		[Fact]
		public void PoolHandsOutInTurnAndDisposesAll()
		{
			var resources = new[] { new UtilsResource { Name = "a" }, new UtilsResource { Name = "b" }, new UtilsResource { Name = "c" } };
			var pool = new RoundRobinPool<UtilsResource>(resources);

			// Get advances before handing out, so the first call returns the second resource and
			// the fourth call wraps round to b again.
			Assert.Equal(new[] { "b", "c", "a", "b" }, Enumerable.Range(0, 4).Select(_ => pool.Get().Name));
			pool.Dispose();
			Assert.All(resources, r => Assert.True(r.Disposed));
			// After Dispose the pool holds nothing.
			Assert.Empty(pool.GetAll());
		}

		[Fact]
		public void PoolNeedsResources()
		{
			Assert.Throws<ArgumentNullException>(() => new RoundRobinPool<int>(null));
			// A null source and an empty one are both refused at construction, with different
			// exception types.
			Assert.Throws<ArgumentException>(() => new RoundRobinPool<int>(new int[0]));
		}
	}
}
