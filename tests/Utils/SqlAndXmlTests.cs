/*
 * Tests helpers for SQL Server change data (log sequence numbers, update masks and row versions),
 * hex byte parsing, turning a parameterised command into plain SQL text, query extensions, typed
 * reads of XML attributes, and connection string handling. Most tests convert one way and then
 * back, so both directions are pinned by the same values. UtilsItem implements IUtilsEntity so an
 * expression can cast through the interface.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using solsarix.Utils;
using Xunit;

namespace solsarix.Tests.Utils
{
	public interface IUtilsEntity
	{
		int Id { get; }
	}

	public class UtilsItem : IUtilsEntity
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}

	public class SqlAndXmlTests
	{
		[Fact]
		public void LsnAndUpdateMaskRoundTrip()
		{
			// The colon form's three hex parts are joined, keep their case and gain a 0x prefix.
			var hex = "0000001a:00000020:0003".ToHexStringLsnFormat();
			var lsn = hex.ToByteArray().ToDecimalLsn();

			Assert.Equal("0x0000001a000000200003", hex);
			// As a decimal, each part becomes a fixed-width decimal field placed side by side:
			// 0x1a gives 26, 0x20 gives 0000000032 and 0x0003 gives 00003.
			Assert.Equal(26000000003200003m, lsn);
			// Converting back from the decimal yields upper-case hex, so the round trip differs
			// from the input only in case.
			Assert.Equal("0x0000001A000000200003", lsn.ToByteArrayLsn().ToHexString());
			Assert.Equal("0000001A:00000020:0003", lsn.ToByteArrayLsn().ToHexString().ToLogLsnFormat());

			var mask = "0x0A".ToBitArrayUpdateMask();
			// 0x0A is binary 00001010. Bits are listed from the least significant end, so
			// positions 1 and 3 are true.
			Assert.Equal(new[] { false, true, false, true, false, false, false, false }, mask.Cast<bool>());
			Assert.Equal("0x0A", mask.ToHexStringUpdateMask());
		}

		[Fact]
		public void RowVersionIsBigEndian()
		{
			var bytes = new byte[] { 0, 0, 0, 0, 0, 0, 0x07, 0xD1 };

			// The most significant byte comes first: 0x07 × 256 + 0xD1 = 1792 + 209 = 2001.
			Assert.Equal(2001UL, bytes.ToULong());
			Assert.Equal(bytes, 2001UL.ToBytes());
		}

		[Theory]
		[InlineData("0x0aFF")]
		[InlineData("0X0aFF")]
		[InlineData("0aFF")]
		public void HexPrefixIsStrippedInEitherCase(string hex)
		{
			// The 0x prefix is optional in either case, and the digits may be in any case.
			Assert.Equal(new byte[] { 0x0A, 0xFF }, hex.ToByteArray());
		}

		[Theory]
		[InlineData("0x0aF")]
		[InlineData("0x0g")]
		public void MalformedHexIsRejected(string hex)
		{
			// An odd number of digits, or a character that is not a hex digit, throws
			// FormatException.
			Assert.Throws<FormatException>(() => hex.ToByteArray());
		}

		[Fact]
		public void CommandTextGetsParameterValues()
		{
			var cmd = new SqlCommand("select * from t where name = @name and id in (@id, @idList) and active = @active and nick = @nick and ok = @ok");
			cmd.Parameters.Add(new SqlParameter("@name", SqlDbType.NVarChar) { Value = "O'Neil" });
			cmd.Parameters.Add(new SqlParameter("@id", SqlDbType.Int) { Value = 5 });
			cmd.Parameters.Add(new SqlParameter("@idList", SqlDbType.Int) { Value = null });
			cmd.Parameters.Add(new SqlParameter("@active", SqlDbType.Bit) { Value = true });
			cmd.Parameters.Add(new SqlParameter("@nick", SqlDbType.NVarChar) { Value = DBNull.Value });
			cmd.Parameters.Add(new SqlParameter("@ok", SqlDbType.Bit) { Value = DBNull.Value });

			// Values are inserted by type. Strings are quoted with their apostrophes doubled, true
			// becomes 1, and both null and DBNull.Value print as null.
			Assert.Equal("select * from t where name = 'O''Neil' and id in (5, null) and active = 1 and nick = null and ok = null", cmd.ToSQL());
		}

		[Theory]
		[InlineData("$0 off", "'$0 off'")]
		[InlineData("$$'", "'$$'''")]
		public void ParameterValuesAreNotReplacementPatterns(string value, string expected)
		{
			var cmd = new SqlCommand("where note = @note");
			cmd.Parameters.Add(new SqlParameter("@note", SqlDbType.NVarChar) { Value = value });

			// Dollar signs reach the text unchanged, so values are not read as replacement
			// patterns such as $0.
			Assert.Equal("where note = " + expected, cmd.ToSQL());
		}

		[Fact]
		public void QueryHelpersFilterAndStripInterfaceCasts()
		{
			var items = new[] { new UtilsItem { Id = 1, Name = "a" }, new UtilsItem { Id = 1, Name = "b" }, new UtilsItem { Id = 2, Name = "c" } };
			Expression<Func<UtilsItem, int>> byId = x => ((IUtilsEntity)x).Id;

			// DistinctBy keeps the first item for each key, so a wins over b for Id 1. The
			// enumerable and queryable versions behave the same.
			Assert.Equal(new[] { "a", "c" }, items.DistinctBy(x => x.Id).Select(x => x.Name));
			Assert.Equal(new[] { "a", "c" }, items.AsQueryable().DistinctBy(x => x.Id).Select(x => x.Name));
			Assert.Equal(new[] { "c" }, items.AsQueryable().ConditionalWhere(true, x => x.Id == 2).Select(x => x.Name));
			// With false the condition is skipped, so all three items remain.
			Assert.Equal(3, items.AsQueryable().ConditionalWhere(false, x => x.Id == 2).Count());
			// After stripping the cast, the body reads Id directly on the item and still compiles
			// and runs.
			Assert.Equal("x => x.Id", byId.RemoveInterfaceCasts().ToString());
			Assert.Equal(2, byId.RemoveInterfaceCasts().Compile()(items[2]));
		}

		[Fact]
		public void AttributesReadAsTypedValues()
		{
			var item = XElement.Parse("<root><item count='5' colour='DarkBlue' /></root>").Element("item");

			// The path is the element names from the root down, joined with slashes.
			Assert.Equal("root/item", item.GetElementPathName());
			Assert.Equal(5, item.Attribute("count").ValueOrDefault(0, true));
			Assert.Equal(UtilsColour.DarkBlue, item.Attribute("colour").ValueOrDefault(UtilsColour.Red));
			// The default is used when the attribute is missing.
			Assert.Equal(7, item.Attribute("missing").ValueOrDefault(7));
			Assert.Equal(5, item.GetAttributeValue<int>("count"));
		}

		[Fact]
		public void UnparsableAttributeNamesItsElement()
		{
			var attribute = XElement.Parse("<item count='five' />").Attribute("count");

			var ex = Assert.Throws<ArgumentException>(() => attribute.ValueOrDefault(0, true));
			// Passing true makes unparsable text throw, with a message naming the value, the
			// attribute and the element.
			Assert.Equal("Unable to parse value five for attribute count on element item", ex.Message);
		}

		[Theory]
		[InlineData("DarkBlue")]
		[InlineData("darkblue")]
		public void NullableEnumAttributeParsesLikePlainEnum(string value)
		{
			var element = new XElement("x", new XAttribute("c", value));

			Assert.Equal(UtilsColour.DarkBlue, element.GetAttributeValue<UtilsColour>("c"));
			// Parsing ignores case, and the nullable enum parses to the same member as the plain
			// one.
			Assert.Equal(UtilsColour.DarkBlue, element.GetAttributeValue<UtilsColour?>("c"));
		}

		[Fact]
		public void AttributeFallsBackToDefault()
		{
			var element = XElement.Parse("<x n='5' bad='x' />");

			Assert.Equal(5, element.GetAttributeValue<int?>("n"));
			Assert.Equal(3, element.GetAttributeValue("bad", 3));
			// GetAttributeValue returns the default for unparsable text instead of throwing: 3 for
			// bad, and null for the nullable enum.
			Assert.Null(element.GetAttributeValue<UtilsColour?>("bad"));
			Assert.Null(element.GetAttributeValue<UtilsColour?>("missing"));
		}

		[Fact]
		public void ConnectionStringPartsAreReadAndChanged()
		{
			const string cs = "Server=db1; Database=app; Password=a=b";

			Assert.Equal("db1", ConnectionString.GetServer(cs));
			Assert.Equal("app", ConnectionString.GetDatabase(cs));
			// Each part is split at its first '=', so the password a=b keeps its second '='.
			Assert.Equal("a=b", ConnectionString.Parse(cs)["Password"]);
			Assert.Equal("other", ConnectionString.GetDatabase(ConnectionString.SetDatabase(cs, "other")));
			// RemoveDatabase drops the key entirely, so GetDatabase then returns null.
			Assert.Null(ConnectionString.GetDatabase(ConnectionString.RemoveDatabase(cs)));
			// Only the key Server is read, so Data Source does not count as a server.
			Assert.Null(ConnectionString.GetServer("Data Source=db1"));
		}

		[Fact]
		public void ParseDropsPartsWithoutKeyAndInvalidStringIsReported()
		{
			// Parse drops a part without '=' and one with an empty key, adds nothing for a
			// trailing ';', and returns an empty result for null.
			Assert.Equal(new[] { "a" }, ConnectionString.Parse("a=1; junk; =z;").Keys);
			Assert.Empty(ConnectionString.Parse(null));

			// GetServer rejects a string whose only part has no '=' with a plain Exception,
			// whereas Parse silently drops such parts.
			var ex = Assert.Throws<Exception>(() => ConnectionString.GetServer("Server"));
			Assert.Equal("Connection string 'Server' is not valid!", ex.Message);
		}
	}
}
