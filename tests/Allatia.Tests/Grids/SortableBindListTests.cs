using System.Linq;
using Xunit;

namespace Allatia.Tests.Grids
{
    using SyleRa.Grid_Stuff;

    public class SortableBindListTests
    {
        public class Row
        {
            public string NameOfParentSite { get; set; }
            public double Height { get; set; }
        }

        private static SortableBindList<Row> Rows()
        {
            SortableBindList<Row> rows = new SortableBindList<Row>();
            rows.Add(new Row { NameOfParentSite = "A-B", Height = 10 });
            rows.Add(new Row { NameOfParentSite = "B-C", Height = 20 });
            rows.Add(new Row { NameOfParentSite = "C-D", Height = 30 });
            return rows;
        }

        [Fact]
        public void AGroupFilterKeepsTheNamedKeysAndRemovingItBringsAllBack()
        {
            SortableBindList<Row> rows = Rows();
            rows.Filter = "Name Of Parent Site = A-B or Name Of Parent Site = C-D";
            Assert.Equal(new[] { "A-B", "C-D" }, rows.Select(r => r.NameOfParentSite));

            rows.RemoveFilter();
            Assert.Equal(3, rows.Count);
        }

        [Fact]
        public void AKeyNoRowHasMatchesNothingAndNumbersCompareAsNumbers()
        {
            SortableBindList<Row> rows = Rows();
            rows.Filter = "Name Of Parent Site = CompletelyBogusName@@@@$#$#!$#!$@$";
            Assert.Empty(rows);

            rows.Filter = "";
            rows.Filter = "Height > 15";
            Assert.Equal(new[] { 20.0, 30.0 }, rows.Select(r => r.Height));
        }

        [Fact]
        public void ASkippedLastClauseKeepsTheClausesBeforeIt()
        {
            // The last clause has no operator, then names no column twice: the rows the first
            // clause matches still show.
            SortableBindList<Row> rows = Rows();
            rows.Filter = "Name Of Parent Site = A-B or Height";
            Assert.Equal(new[] { "A-B" }, rows.Select(r => r.NameOfParentSite));

            rows.RemoveFilter();
            rows.Filter = "Height > 15 or Bogus = 1 or Bogus = 2";
            Assert.Equal(new[] { 20.0, 30.0 }, rows.Select(r => r.Height));
        }

        [Fact]
        public void ANewFilterReplacesTheOneBeforeAndARemovedRowStaysGone()
        {
            SortableBindList<Row> rows = Rows();
            rows.Filter = "Height > 15";
            rows.Filter = "Height < 25";
            Assert.Equal(new[] { 10.0, 20.0 }, rows.Select(r => r.Height));

            rows.RemoveAt(0);
            rows.RemoveFilter();
            Assert.Equal(new[] { 20.0, 30.0 }, rows.Select(r => r.Height));
        }
    }
}
