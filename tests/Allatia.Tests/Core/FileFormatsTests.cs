using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ALLATIA.Core.FileIO.Export;
using ALLATIA.Core.FileIO.KML;
using ALLATIA.Core.FileIO.MifMid;
using ALLATIA.Core.FileIO.RAD;
using ALLATIA.Core.FileIO.Rays;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Core
{
    // Inside the namespace, so NetWrappers' global placeholders do not hide them.
    using ALLATIA.Core;
    using ALLATIA.Core.Tx;

    /// <summary>
    /// KML, MIF/MID, a measurement file, a RAD file and a ray file made for the run,
    /// written and read through the suite's readers and writers.
    /// </summary>
    public class FileFormatsTests
    {
        /// <summary>A rays_v1.2 file: one site, two ray paths of three and two points.</summary>
        internal static readonly string[] RayFile =
        {
            "rays_v1.2",
            "44.5 -123.25",
            "\"site1.txt\" 44.51 -123.24 1.5 \"Monitor 1\" 44.5 -123.25 30 90 2 2 870 43 V",
            "0.000001 10 20 30 40 0.001 0.002 0.003 0.004 0 0 3",
            "0 0 30",
            "500 200 15",
            "1000 400 1.5",
            "0.000002 10 20 30 40 0.0005 0.0001 0.0002 0.0003 0 0 2",
            "0 0 30",
            "800 -300 1.5",
        };

        static string NewProjectDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "cache"));
            DataPath.SetProjectDir(dir);
            return dir;
        }

        [Fact]
        public void WritesAndReadsKmlMifMidMeasurementRadAndRayFiles()
        {
            string dir = NewProjectDir();

            // ray file -> RayPoints -> KML of the rays -> KML lines read back
            string rays = Path.Combine(dir, "cache", "rays.dat");
            File.WriteAllLines(rays, RayFile);
            RayPoints rayPoints = new RayPoints(rays);
            Assert.True(rayPoints.Load());
            Assert.Equal(2, rayPoints.SitePaths[0].RayPathList.Count);
            Assert.Equal(3, rayPoints.SitePaths[0].RayPathList[0].RayList.Count);

            string kml = Path.Combine(dir, "rays.kml");
            new RaysToKML().Convert(rays, kml, false);
            List<List<LatLngHeightLabelPt>> polygons = new List<List<LatLngHeightLabelPt>>();
            List<List<LatLngHeightLabelPt>> lines = new List<List<LatLngHeightLabelPt>>();
            Assert.True(new LineReader().ReadKMLPolygonFile(kml, polygons, lines));
            Assert.Empty(polygons);
            Assert.Equal(2, lines.Count);
            Assert.Equal(44.5, lines[0][0].latitude, 6);
            Assert.Equal(-123.25, lines[0][0].longitude, 6);

            // MIF/MID
            MifMid mif = new MifMid(Path.Combine(dir, "links.mif"));
            mif.AddColumn(MifMid.ColumnTypes.Char, "Name", 16, 0);
            mif.AddColumn(MifMid.ColumnTypes.Decimal, "Result", 11, 2);
            mif.AddData("\"NHIL001\",-60.50");
            mif.AddPoint(-123.25m, 44.5m);
            mif.AddSymbol(System.Drawing.Color.Red, 34, 12);
            mif.Write();
            string[] mifLines = File.ReadAllLines(Path.Combine(dir, "links.MIF"));
            Assert.Equal("COLUMNS 2", mifLines[3]);
            Assert.Contains(mifLines, l => l == "POINT -123.25 44.5");
            Assert.Contains(mifLines, l => l == "Symbol(34,16711680,12)");
            Assert.Equal(new[] { "\"NHIL001\",-60.50" }, File.ReadAllLines(Path.Combine(dir, "links.MID")));

            // measurement file -> the engine's plain measurement file
            string meas = Path.Combine(dir, "drive.csv");
            File.WriteAllLines(meas, new[] { "7", "-123.25,44.5,-60.5", "-123.24,44.51,-72.25" });
            string bumped = Path.Combine(dir, "cache", "meas_1.txt");
            Assert.True(MeasurementData.BumpMeasurementFile(MeasAnalysisInfo.DataFileType.ALLATIA, meas, bumped));
            string[] bumpedLines = File.ReadAllLines(bumped);
            Assert.Equal("    7", bumpedLines[0]);
            Assert.Equal("-123.240000 44.510000   -72.250000", bumpedLines[2].TrimEnd());

            // RAD file
            string rad = Path.Combine(dir, "site1.rad");
            WriteRadFile(rad, 3, 4);
            RadFile radFile = new RadFile(rad);
            Assert.Equal(3, radFile.Header._NumberOfRadials);
            Assert.Equal(4, radFile.Header._NumPointsPerRadial);
            Assert.Equal(44.5, radFile.Header._Latitude);
            Assert.Equal(870f, radFile.Header._Frequency);
            Assert.Equal(43.0, radFile.Header._ERP);
            Assert.StartsWith("isotropic.ant", radFile.Header._AntennaPatternFile);
        }

        [Fact]
        public void MeasurementLineWithAFieldThatIsNotANumberAddsNoPoint()
        {
            string dir = NewProjectDir();
            string meas = Path.Combine(dir, "drive.csv");
            File.WriteAllLines(meas, new[] { "7", "-123.25,44.5,-60.5", "-123.24,44.51,no signal", "-123.23,44.52,-72.25" });
            string bumped = Path.Combine(dir, "cache", "meas_1.txt");

            Assert.True(MeasurementData.BumpMeasurementFile(MeasAnalysisInfo.DataFileType.ALLATIA, meas, bumped));
            string[] bumpedLines = File.ReadAllLines(bumped);
            Assert.Equal(3, bumpedLines.Length);
            Assert.Equal("-123.230000 44.520000   -72.250000", bumpedLines[2].TrimEnd());
        }

        [Fact]
        public void RayFileOfAnotherVersionLoadsNothing()
        {
            string rays = Path.Combine(NewProjectDir(), "cache", "rays.dat");
            File.WriteAllLines(rays, new[] { "rays_v0.9" }.Concat(RayFile.Skip(1)));
            RayPoints rayPoints = new RayPoints(rays);
            Assert.False(rayPoints.Load());
            Assert.Empty(rayPoints.SitePaths);
        }

        [Fact]
        public void TruncatedRadFileThrows()
        {
            string rad = Path.Combine(NewProjectDir(), "short.rad");
            WriteRadFile(rad, 3, 4);
            byte[] bytes = File.ReadAllBytes(rad);
            File.WriteAllBytes(rad, bytes.Take(bytes.Length - 10).ToArray());
            Assert.Throws<EndOfStreamException>(() => new RadFile(rad));
        }

        [Fact]
        public void StiDataColumnAndAirMagnetCoordinatesReachTheEngineFile()
        {
            string dir = NewProjectDir();

            // STI: nine leading fields, then seven data columns; column 2 is token 10.
            string sti = Path.Combine(dir, "drive.sti");
            File.WriteAllLines(sti, new[] { "1 44500000 -123250000 0 0 0 0 0 -50 -61.5 -72.5 -83.5 0 0 0 0" });
            Assert.Equal(7, MeasurementData.GetNumOfDataFieldsForSTI(sti));
            string bumped = Path.Combine(dir, "cache", "meas_2.txt");
            Assert.True(MeasurementData.BumpMeasurementFile(MeasAnalysisInfo.DataFileType.STI, sti, bumped, 2));
            Assert.Equal("-123.250000 44.500000   -72.500000", File.ReadAllLines(bumped)[1].TrimEnd());

            // AirMagnet: a seven-line header, then field 19 latitude and 20 longitude in ddmm.mmmm.
            string am = Path.Combine(dir, "drive.am");
            File.WriteAllLines(am, new[] { "#", "#", "#Version: 1.0", "#", "#", "#", "#",
                "p,1,2,3,4,5,-60,7,8,9,10,11,12,13,14,15,16,17,18,4530.00,12315.00" });
            bumped = Path.Combine(dir, "cache", "meas_5.txt");
            Assert.True(MeasurementData.BumpMeasurementFile(MeasAnalysisInfo.DataFileType.AIRMAGNET, am, bumped));
            Assert.Equal("123.250000  45.500000   -60.000000", File.ReadAllLines(bumped)[1].TrimEnd());
        }

        [Fact]
        public void PreviousVersionRayFileKeepsEachSitesLastRayPath()
        {
            string rays = Path.Combine(NewProjectDir(), "cache", "rays.dat");
            File.WriteAllLines(rays, new[]
            {
                "rays_v1.1",
                "site1.txt 0 0 44.51 -123.24 1.5 0 0 44.5 -123.25 30 2 90 2 0 0 V",
                "44.5 -123.25",
                "1 10 20 30 40 0.001 0.002 0.003 0.004 0 0",
                "0 1 100 20 30 -50 0 -60 -61",
                "0 2 200 20 30 -50 0 -60 -61",
                "site2.txt 0 0 44.61 -123.34 1.5 0 0 44.6 -123.35 30 2 90 2 0 0 V",
                "44.6 -123.35",
                "1 10 20 30 40 0.001 0.002 0.003 0.004 0 0",
                "0 1 100 20 30 -50 0 -60 -61",
            });
            RayPoints rayPoints = new RayPoints(rays);
            Assert.True(rayPoints.Load());
            Assert.Equal(2, rayPoints.SitePaths.Count);
            Assert.Equal(2, rayPoints.SitePaths[0].RayPathList.Single().RayList.Count);
            Assert.NotNull(rayPoints.SitePaths[1].RayPathList.Single().ImpulsePoint);
            Assert.Single(rayPoints.SitePaths[1].RayPathList[0].RayList);
        }

        [Fact]
        public void RemcomRayPathsWithTheSameLastVertexIndexKeepTheirOwnIds()
        {
            var first = new ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.RayPath(
                new ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.rayData { pathNum = 1, rayPtNum = 2 }, null);
            var second = new ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.RayPath(
                new ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.rayData { pathNum = 2, rayPtNum = 2 }, null);
            Assert.Equal(1, first.GetID());
            Assert.Equal(2, second.GetID());
        }

        [Fact]
        public void KmlPolygonWithAHoleBecomesOneBnaPolygon()
        {
            string dir = NewProjectDir();
            string kml = Path.Combine(dir, "query.kml");
            File.WriteAllText(kml, "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Placemark><Polygon>"
                + "<outerBoundaryIs><LinearRing><coordinates>-98,32 -96,32 -96,34 -98,34 -98,32</coordinates></LinearRing></outerBoundaryIs>"
                + "<innerBoundaryIs><LinearRing><coordinates>-97.5,32.5 -96.5,32.5 -96.5,33.5 -97.5,33.5 -97.5,32.5</coordinates></LinearRing></innerBoundaryIs>"
                + "</Polygon></Placemark></Document></kml>");
            string bna = Path.Combine(dir, "query.bna");
            ALLATIA.Core.FileIO.KML.FileConv.GimmeBNA(kml, bna);
            Assert.Single(File.ReadAllLines(bna), l => l.StartsWith("\"*ALLATIA_Polygon*\""));
        }

        [Fact]
        public void GroundcoverLossesBelowTheLowestFrequencyAreTheLowestTable()
        {
            string file = Path.Combine(NewProjectDir(), "landuse.dat");
            File.WriteAllText(file, "version 4 ALLATIA land use attribute file\n2 2\n2, 'Urban', 20.0 , 0.0 , 1.0 , 1\n7, 'Forest', 15.0 , 0.0 , 1.0 , 1\n"
                + "       450    1350   \n2      10.0   20.0   \n7      6.0    8.0    \n2      1.0    4.0    \n7      2.0    3.0    \n" + new string('\n', 14));
            GroundcoverAttenuation gc = new GroundcoverAttenuation(file);
            Assert.True(gc.ReadGCAttenFile());
            Assert.Equal(10.0, gc.GetAttenuationsForFreq(300, false).theDictionary[2]);
            Assert.Equal(3.0, gc.GetAttenuationsForFreq(1900, true).theDictionary[7]);
        }

        /// <summary>
        /// A RAD file as RadHeader/RadFile read it: the 516-byte header, then per radial its
        /// azimuth and six ints per point.
        /// </summary>
        internal static void WriteRadFile(string file, int radials, int pointsPerRadial)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create(file)))
            {
                bw.Write(RadHeader.HEADER_LENGTH);
                bw.Write(radials);
                bw.Write(44.5);
                bw.Write(-123.25);
                bw.Write(pointsPerRadial);
                for (int i = 0; i < 11 + 6; i++)
                    bw.Write(0);
                bw.Write(870f);
                for (int i = 0; i < 5 + 5 + 2 + 1 + 21 + 1; i++)
                    bw.Write(0f);
                bw.Write(43f);
                for (int i = 0; i < 3; i++)
                    bw.Write(0f);
                bw.Write((byte)0);
                bw.Write(false);
                bw.Write("isotropic.ant".PadRight(256).ToCharArray());
                bw.Write("V ".ToCharArray());
                for (int r = 0; r < radials; r++)
                {
                    bw.Write(r * 120f);
                    for (int p = 0; p < pointsPerRadial * 6; p++)
                        bw.Write(p);
                }
            }
        }
    }
}
