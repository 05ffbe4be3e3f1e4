/*
 * Tests range filters built as expressions, a comparer that orders and equates objects by their
 * runtime values, and conversion between objects and name-to-value dictionaries. Ranges are
 * compiled from AsExpression into predicates and called directly. The comparer cases check that
 * Compare, Equals and GetHashCode agree. UtilsPerson is filled through settable properties, while
 * UtilsPoint can only be built through its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solsarix.Utils;
using Xunit;

namespace solsarix.Tests.Utils
{
	public class UtilsPerson
	{
		public string Name { get; set; }
		public List<int> Scores { get; set; }
	}

	/// <summary>
	/// UtilsPoint has no setters, so ToObject must fill it through the constructor parameters x and
	/// y.
	/// </summary>
	public class UtilsPoint
	{
		public UtilsPoint(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X { get; }
		public int Y { get; }
	}

	public class RangeAndComparerTests
	{
		[Fact]
		public void DateRangeFiltersWholeDays()
		{
			// The ends carry times of day, yet the filter covers whole days. Midnight on the 5th
			// and the last second of the 6th are inside, and the days on either side are outside.
			var filter = Range.Between(new DateTime(2020, 1, 5, 10, 0, 0), new DateTime(2020, 1, 6, 8, 0, 0)).AsExpression().Compile();

			Assert.True(filter(new DateTime(2020, 1, 5)));
			Assert.True(filter(new DateTime(2020, 1, 6, 23, 59, 59)));
			Assert.False(filter(new DateTime(2020, 1, 4, 23, 59, 59)));
			Assert.False(filter(new DateTime(2020, 1, 7)));
		}

		[Theory]
		[InlineData(5, null, 5, true)]
		[InlineData(5, null, 4, false)]
		[InlineData(null, 5, 6, false)]
		[InlineData(null, 5, int.MinValue, true)]
		[InlineData(null, null, 42, true)]
		[InlineData(1, 3, 4, false)]
		public void UnsetEndsAreUnbounded(int? from, int? to, int value, bool expected)
		{
			// A null end leaves that side open. With only an upper bound of 5, even int.MinValue
			// passes while 6 fails.
			Assert.Equal(expected, Range.Between(from, to).AsExpression().Compile()(value));
		}

		[Fact]
		public void MappedRangeKeepsBothEnds()
		{
			var days = Range.Between(1, 3).Map(d => d.HasValue ? new DateTime(2020, 1, d.Value) : (DateTime?)null);
			// Passing false keeps the exact bounds: midnight on the 3rd passes, but one second
			// later fails.
			var filter = days.AsExpression(false).Compile();

			Assert.True(filter(new DateTime(2020, 1, 3)));
			Assert.False(filter(new DateTime(2020, 1, 3, 0, 0, 1)));
		}

		[Fact]
		public void PeopleSortByNameThenScores()
		{
			var people = new[]
			{
				new UtilsPerson { Name = "b", Scores = new List<int> { 1 } },
				new UtilsPerson { Name = "a", Scores = new List<int> { 2, 1 } },
				new UtilsPerson { Name = "a", Scores = new List<int> { 2 } },
			};

			// Names are compared first. Equal names then compare their score lists element by
			// element, and a list that is a prefix of another sorts first, so [2] precedes [2, 1].
			var sorted = people.OrderBy(p => p, UniversalComparer<UtilsPerson>.Default).ToList();

			Assert.Equal(new[] { people[2], people[1], people[0] }, sorted);
			// The added person equals people[2] by value, so the set stays at three.
			var distinct = new HashSet<UtilsPerson>(people.Concat(new[] { new UtilsPerson { Name = "a", Scores = new List<int> { 2 } } }), UniversalComparer<UtilsPerson>.Default);
			Assert.Equal(3, distinct.Count);
		}

		[Theory]
		[InlineData(null, null, 0)]
		[InlineData(null, 1, -1)]
		[InlineData(1, null, 1)]
		[InlineData(1, "1", -1)]
		[InlineData(2, 1, 1)]
		[InlineData(new[] { 1, 2 }, new[] { 1, 2 }, 0)]
		[InlineData(new[] { 1, 2 }, new[] { 1, 3 }, -1)]
		[InlineData(new[] { 1, 2 }, new[] { 1 }, 1)]
		[InlineData(new int[0], new[] { 0 }, -1)]
		public void ObjectsCompareByRuntimeType(object x, object y, int expected)
		{
			// Only the sign is checked. Nulls sort first, an int and a string never compare equal,
			// and arrays compare element by element with a shorter prefix first.
			Assert.Equal(expected, Math.Sign(UniversalComparer.Default.Compare(x, y)));
			Assert.Equal(expected == 0, UniversalComparer.Default.Equals(x, y));
			// Objects that compare equal must also hash alike, so hash-based collections agree
			// with Equals.
			if (expected == 0) Assert.Equal(UniversalComparer.Default.GetHashCode(x), UniversalComparer.Default.GetHashCode(y));
		}

		[Fact]
		public void ObjectRoundTripsThroughDictionary()
		{
			var dictionary = ObjectDictionary.Create(new { Name = "Ann", Scores = new List<int> { 3 }, Extra = 1 });

			Assert.Equal("Ann", dictionary["Name"]);
			// ToObject ignores keys that have no matching property, such as Extra.
			var person = ObjectDictionary.ToObject<UtilsPerson>(dictionary);
			Assert.Equal("Ann", person.Name);
			Assert.Equal(new[] { 3 }, person.Scores);
			// The keys come from UtilsPerson's public properties, not from the dictionary it was
			// built from.
			Assert.Equal(new[] { "Name", "Scores" }, ObjectDictionary.Create(person).Keys);
		}

		[Fact]
		public void ConstructorArgumentsComeByNameAndMissingOnesDefault()
		{
			// Keys are matched to constructor parameter names with their case. The key y fills y,
			// but X matches no parameter, so x gets its default of 0.
			var point = (UtilsPoint)ObjectDictionary.ToObject(typeof(UtilsPoint), new Dictionary<string, object> { { "y", 4 }, { "X", 9 } });

			Assert.Equal(0, point.X);
			Assert.Equal(4, point.Y);
			// A null object yields an empty dictionary, not an exception.
			Assert.Empty(ObjectDictionary.Create(null));
		}
	}
}
