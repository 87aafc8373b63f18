using System.Collections.Generic;
using System.IO;
using ALLATIA.Geo.LatLng;
using BraleVio;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The BNA tools' file I/O: polygons and open polylines written and read back.
    /// </summary>
    public class BNASpreaderTests
    {
        [Fact]
        public void PolygonsAndPolylinesSurviveWriteAndRead()
        {
            var area = new BNAPolygon(new List<string> { "\"Area\"", "\"1\"" },
                new List<LatLongPt> { new LatLongPt(45.5, -122.7), new LatLongPt(45.6, -122.7), new LatLongPt(45.6, -122.6) }, true);
            var road = new BNAPolygon(new List<string> { "\"Road\"", "\"2\"" },
                new List<LatLongPt> { new LatLongPt(45.51, -122.69), new LatLongPt(45.52, -122.68) }, false);
            string file = Path.GetTempFileName();
            try
            {
                BNASpreader.WriteBNAPOLY(file, new List<BNAPolygon> { area, road });
                List<BNAPolygon> read;
                Assert.True(BNASpreader.ReadItemsFromBna(file, out read));
                Assert.Equal(2, read.Count);
                Assert.True(read[0].closed);
                Assert.False(read[1].closed);
                Assert.Equal(3, read[0].pts.Count);
                Assert.Equal(45.6, read[0].pts[2].latitude, 6);
                Assert.Equal(-122.68, read[1].pts[1].longitude, 6);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DottedCoordinatesAreReadUnderACommaDecimalCulture()
        {
            string file = Path.GetTempFileName();
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                File.WriteAllLines(file, new[] { "\"Area\", \"1\", 3", "-122.7, 45.5", "-122.7, 45.6", "-122.6, 45.6" });
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                List<BNAPolygon> read;
                Assert.True(BNASpreader.ReadItemsFromBna(file, out read));
                Assert.Equal(3, read[0].pts.Count);
                Assert.Equal(45.6, read[0].pts[2].latitude, 6);
                Assert.Equal(-122.6, read[0].pts[2].longitude, 6);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        [Fact]
        public void MissingFileIsRefused()
        {
            List<BNAPolygon> read;
            Assert.False(BNASpreader.ReadItemsFromBna(Path.Combine(Path.GetTempPath(), "no_such.bna"), out read));
            Assert.Empty(read);
        }
    }
}
