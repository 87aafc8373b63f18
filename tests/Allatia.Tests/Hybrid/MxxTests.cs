using System.Collections.Generic;
using System.IO;
using allatia.areaStudy;
using allatia.mxx;
using allatia.mxxData;
using allatia.mxxHeader;
using allatia.sphericalGeometry;
using Xunit;

namespace Allatia.Tests.Hybrid
{
    [Collection("AreaStudyDefs")]
    public class MxxTests
    {
        [Fact]
        public void RoundTripKeepsHeaderRanksAndEmptyCells()
        {
            string path = MxxFiles.Write(MxxFiles.NewDir(), "a.mxx", "SiteA", c => c == 7 ? (double?)null : -50.5 - c);
            var h = new MxxHeader(path);

            Assert.Equal(new object[] { 1, "a.mxx", 40.0, -75.0, 0.5f, 2, 1, 5, 3 },
                new object[] { h.AreaStudyDefId, h.StudyName, h.CenterLat, h.CenterLng, h.GridSpacing, h.Nx, h.Ny, h.NumInRow, h.NumOfRows });
            Assert.Equal("SiteA", h.Transmitters.getTxName(1));

            short[] values = h.getFullMxxDataGrid(DataRank.DR_SUPER_AUG_ORIG_ALL_SAT, DataType.MXX_TERR, OrderOfRows.LAT_ZERO_INDEX_FIRST).DataArray;
            short[] owners = h.getFullMxxDataGrid(DataRank.DR_SUPER_AUG_ORIG_ALL_SAT, DataType.MXX_OWNER, OrderOfRows.LAT_ZERO_INDEX_FIRST).DataArray;
            Assert.Equal(-505, values[0]);
            Assert.Equal(1, owners[0]);
            Assert.Equal(allatia.areaStudy.codecs.CodecBaseDouble.NO_DATA, values[7]);
            Assert.Equal(0, owners[7]);

            MxxDataRowFetcher rows = h.getMxxDataRowFetcher();
            rows.OpenRead();
            MxxValueDecoded[] row1 = rows[1];
            rows.Close();
            Assert.Equal(-55.5, row1[0].v1, 1);
            Assert.Equal(0, row1[2].t1);
            Assert.True(double.IsNaN(row1[2].v1));
        }

        [Fact]
        public void LookupFindsTheCellUnderEachPoint()
        {
            var h = new MxxHeader(MxxFiles.Write(MxxFiles.NewDir(), "a.mxx", "SiteA", c => c == 7 ? (double?)null : -50 - c));
            double dLat = 0.5 / MxxHeader.KM_PER_DEGREE;
            MxxValueDecodedOut[] found = h.getMxxValueDecodedOut(new[] {
                new LatLngD(40.0 - dLat, -75.0 - 2 * 0.5 / (MxxHeader.KM_PER_DEGREE * System.Math.Cos((40.0 - dLat) * System.Math.PI / 180))), // row 0, cell 0
                new LatLngD(40.0 + dLat * 1.2, -75.0),  // row 2, middle: cell 12
                new LatLngD(40.0, -75.0),               // centre, no result
                new LatLngD(40.0 + 3 * dLat, -75.0) }); // outside
            Assert.Equal(-50, found[0].v1, 1);
            Assert.Equal(-62, found[1].v1, 1);
            Assert.Null(found[2]);
            Assert.Null(found[3]);
        }

        [Fact]
        public void UnknownStudyDefinitionIsReportedNotDecoded()
        {
            string dir = MxxFiles.NewDir();
            string path = Path.Combine(dir, "x.mxx");
            new MxxHeader(1, "x", 40, -75, 0.5f, 0, 0, new List<string>()).write(path, new MxxValueDecodedOut[1]);
            byte[] b = File.ReadAllBytes(path);
            b[9] = 99; // AreaStudyDefId follows the 9 bytes of "MXX_V100"
            File.WriteAllBytes(path, b);

            var h = new MxxHeader(path);
            Assert.Equal(99, h.AreaStudyDefId);
            Assert.False(h.HasValidAsd);
            Assert.Contains("99", h.AsdErrMsg);
            Assert.Throws<MxxException>(() => h.getMxxValueDecodedOutGrid());
        }
    }
}
