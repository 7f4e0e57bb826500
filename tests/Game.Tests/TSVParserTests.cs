using System.Collections.Generic;
using System.IO;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class TSVParserTests
    {
        class RowsParser : TSVParser
        {
            public override object Parse(string text)
            {
                Reader = new StringReader(text);
                var rows = new List<string[]>();
                for (string[] line = ReadLine(); !IsEOF(line); line = ReadLine()) rows.Add(line);
                return rows;
            }
        }

        [Fact]
        public void BlankLinesAreSkippedAndEmptyCellsKeepTheirColumn()
        {
            var rows = (List<string[]>)new RowsParser().Parse("id\tname\tcost\n\t \t\n\na1\t\t5\n");

            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "id", "name", "cost" }, rows[0]);
            Assert.Equal(new[] { "a1", "", "5" }, rows[1]);
        }
    }
}
