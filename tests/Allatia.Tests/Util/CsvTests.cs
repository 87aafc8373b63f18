using System.Collections.Generic;
using System.IO;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Util
{
    public class CsvTests
    {
        [Fact]
        public void ParseRowKeepsQuotedCommasAndQuotes()
        {
            string[] row = CSV.ParseRow("12,-97.5,\"Smith, \"\"Main\"\" St\",,x");
            Assert.Equal(new[] { "12", "-97.5", "Smith, \"Main\" St", "", "x" }, row);
        }

        [Fact]
        public void ToCsvStringReadsBackThroughParseRow()
        {
            string text = "pole \"A\", north";
            string line = CSV.ToCsvString(text) + "," + CSV.ToCsvStringEvenIfNull(null) + "," + CSV.ToCsvString("plain");
            Assert.Equal(new[] { text, "", "plain" }, CSV.ParseRow(line));
        }

        class Pair : ICSVReadable
        {
            public int A;
            public bool ReadCSVLine(string[] line)
            {
                return line.Length == 2 && int.TryParse(line[0], out A);
            }
        }

        [Fact]
        public void ReadFileASkipsRefusedLinesAndReportsThem()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "1,a", "", "bad", "3,c" });
            try
            {
                List<Pair> pairs;
                string message;
                Assert.False(CSV.ReadFileA(file, out pairs, out message));
                Assert.Equal(new[] { 1, 3 }, pairs.ConvertAll(p => p.A));
                Assert.Contains("line 3", message);

                Assert.True(CSV.ReadFileA(file, out pairs, out message, false));
                Assert.Equal(2, pairs.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
