/*
 * Checks how DefinitionParser turns tab-separated text into typed rows. The header names the
 * fields, and each cell fills its field by type, with array columns, params groups and non-public
 * fields all covered. A cell that fails to parse is logged on its row while the field keeps its
 * default and parsing continues. The nested Cost and Row types provide the shapes the parser is
 * tested against.
 */
using System.Collections.Generic;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class DefinitionParserTests
    {
        /// <summary>
        /// Filled from columns prefixed cost_, as in cost_id and cost_amount.
        /// </summary>
        public class Cost : Params
        {
            public string id;
            public int amount;
        }

        public class Row : Definition
        {
            public int count;
            public float ratio;
            public string[] tag;
            public Cost cost;
            /// <summary>
            /// hidden is filled even though it is protected, secret through ConfigProperty, and the
            /// unmarked private ignored stays null.
            /// </summary>
            protected string hidden;
            [ConfigProperty] private string secret;
            private string ignored;

            public string Hidden { get { return hidden; } }
            public string Secret { get { return secret; } }
            public string Ignored { get { return ignored; } }
        }

        static List<Row> Parse(string text)
        {
            return (List<Row>)new DefinitionParser<Row>().Parse(text);
        }

        [Fact]
        public void ColumnsFillFieldsByNameArraysAndParamsGroups()
        {
            // The row with an empty id is skipped. The tag_N columns fill the array by index, with
            // an empty cell giving null. Beta's 12.0 in the int column reads as 12 but is logged.
            var rows = Parse(
                "id\tname\tcount\tratio\ttag_0\ttag_1\ttag_2\tcost_id\tcost_amount\thidden\tsecret\tignored\n" +
                "a\tAlpha\t3\t0.5\tx\t\tz\tcoins\t40\th\ts\ti\n" +
                "\tskipped\t9\n" +
                "b\tBeta\t12.0\t\t\t\t\t\t\t\t\t\n");

            Assert.Equal(2, rows.Count);
            Row a = rows[0];
            Assert.Equal("a", a.ID());
            Assert.Equal("Alpha", a.ItemName());
            Assert.Equal(3, a.count);
            Assert.Equal(0.5f, a.ratio);
            Assert.Equal(new[] { "x", null, "z" }, a.tag);
            Assert.Equal("coins", a.cost.id);
            Assert.Equal(40, a.cost.amount);
            Assert.Equal("h", a.Hidden);
            Assert.Equal("s", a.Secret);
            Assert.Null(a.Ignored);
            Assert.Null(a.ParseErrorLog());

            Assert.Equal(12, rows[1].count);
            Assert.Contains("count", rows[1].ParseErrorLog());
        }

        [Fact]
        public void AnUnparsableCellIsLoggedOnTheRowAndKeepsTheDefault()
        {
            // An unparsable float cell keeps 0, and the rest of the row is still read.
            var rows = Parse("id\tratio\tcount\na\tlots\t2\n");

            Assert.Equal(0f, rows[0].ratio);
            Assert.Equal(2, rows[0].count);
            Assert.Contains("lots", rows[0].ParseErrorLog());
        }

        [Fact]
        public void AnIntCellOfTextIsLoggedOnTheRowAndTheParseGoesOn()
        {
            // After the bad cell in row a, row b is still parsed.
            var rows = Parse("id\tcount\na\tabc\nb\t2\n");

            Assert.Equal(new[] { 0, 2 }, new[] { rows[0].count, rows[1].count });
            Assert.Contains("abc", rows[0].ParseErrorLog());
        }

        [Fact]
        public void DecimalsReadTheSameOnADeviceWithACommaLocale()
        {
            // OnACommaLocale runs the check under a culture whose decimal separator is a comma.
            EngineTest.OnACommaLocale(() => Assert.Equal(0.5f, Parse("id\tratio\na\t0.5\n")[0].ratio));
        }
    }
}
