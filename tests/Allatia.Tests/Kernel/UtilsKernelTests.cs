using System;
using System.IO;
using allatia.antenna;
using allatia.demographics;
using Singleton = allatia.antenna.Singleton;
using Xunit;

namespace Allatia.Tests.Kernel
{
    /// <summary>Rules of the utils kernel: antenna patterns, US territory, random numbers, ground-cover attenuation, demographics.</summary>
    public class UtilsKernelTests
    {
        private static string MsiPattern(KernelData data, string name, string gainLine)
        {
            var text = new System.Text.StringBuilder("NAME " + name + "\nFREQUENCY 900\n" + gainLine + "\nHORIZONTAL 360\n");
            for (int a = 0; a < 360; a++)
                text.Append(a).Append(' ').Append(Math.Min(a, 360 - a) / 10.0).Append('\n');
            text.Append("VERTICAL 360\n");
            for (int a = 0; a < 360; a++)
                text.Append(a).Append(' ').Append(a == 10 ? "6" : "0").Append('\n');
            return data.Write(name + ".msi", text.ToString());
        }

        [Fact]
        public void AntennaPattern_GainLookup_CombinesBothPlanesAndTilt()
        {
            using (var data = new KernelData())
            {
                string file = MsiPattern(data, "sector", "GAIN 12.85 dBd");
                int n = Singleton.LoadAntennaPattern(file);
                Assert.Equal(n, Singleton.LoadAntennaPattern(file));
                int n2 = 0;
                AntennaPattern pattern = null;
                Singleton.LoadAntennaPattern(file, ref n2, ref pattern);
                Assert.Equal(n, n2);
                Assert.Equal(15.0, pattern.antennaGain, 6);

                // 30 degrees off the pointing: 3 dB down; 10 degrees below the horizon: 6 dB down.
                Assert.Equal(12.0, pattern.getGain(120, 0, 90, 0, 0), 6);
                Assert.Equal(9.0, pattern.getGain(90, -10, 90, 0, 0), 6);
                // A 10 degree mechanical downtilt toward the pointing moves that row 10 degrees further down.
                Assert.Equal(15.0, pattern.getGain(90, -10, 90, 10, 90), 6);
                Assert.Equal(9.0, pattern.getGain(90, -20, 90, 10, 90), 6);
                Assert.Equal(Math.Pow(10, -3.0 / 20), pattern.getHorizontalPatternValue(60f, 90f), 6);

                var type = AntennaFileDataType_F.AFDT_UNKNOWN;
                Assert.True(Singleton.get_ant_pattern2(n, file, ref type));
                Assert.Equal(AntennaFileDataType_F.AFDT_MSI_PLANET, type);
                Assert.False(Singleton.get_ant_pattern2(n, Path.Combine(data.Dir, "other.msi"), ref type));
                Assert.False(Singleton.get_ant_pattern2(n + 100, file, ref type));
            }
        }

        [Fact]
        public void InUSterritory_FromTheBoundaryFile()
        {
            Assert.True(allatia.geoMap.Core.InUSterritory(39.0, -98.0));     // Kansas
            Assert.True(allatia.geoMap.Core.InUSterritory(61.2, -149.9));    // Anchorage
            Assert.True(allatia.geoMap.Core.InUSterritory(21.3, -157.85));   // Honolulu
            Assert.True(allatia.geoMap.Core.InUSterritory(18.45, -66.1));    // San Juan
            Assert.False(allatia.geoMap.Core.InUSterritory(19.4, -99.1));    // Mexico City
            Assert.False(allatia.geoMap.Core.InUSterritory(45.42, -75.7));   // Ottawa
            Assert.False(allatia.geoMap.Core.InUSterritory(51.5, -0.1));     // London
        }

        [Fact]
        public void Gaussian_SeededSequencesRepeat_AndTheProbitIsTheNormalQuantile()
        {
            allatia.math.Gaussian.InitSingleton(42);
            double a = allatia.math.Gaussian.Next(), b = allatia.math.Gaussian.Next(10, 2);
            allatia.math.Gaussian.InitSingleton(42);
            Assert.Equal(a, allatia.math.Gaussian.Next());
            Assert.Equal(b, allatia.math.Gaussian.Next(10, 2));
            Assert.Equal(1.959964, allatia.math.Gaussian.InvOfNormalCDF(0.975), 5);
            Assert.Equal(-2.326348, allatia.math.Gaussian.InvOfNormalCDF(0.01), 5);
            Assert.Throws<ArgumentOutOfRangeException>(() => allatia.math.Gaussian.InvOfNormalCDF(1.0));

            int before = fortranForm.Core.getGaussianCounter();
            fortranForm.Core.gaussian_rv(4f);
            fortranForm.Core.gaussian_rv(4f);
            Assert.Equal(before + 2, fortranForm.Core.getGaussianCounter());
        }

        [Fact]
        public void GroundCoverAttenuation_InterpolatesByFrequency_AndGivesClutterHeights()
        {
            using (var data = new KernelData())
            {
                string attn = data.Write("gcattn.dat", "version 4 ALLATIA land use attribute file\n2 2\n2, 'Urban', 20.0 , 0.0 , 1.0 , 1\n7, 'Forest', 15.0 , 0.0 , 1.0 , 1\n"
                    + "       100    1000   \n2      10.0   19.0   \n7      6.0    6.0    \n2      1.0    4.0    \n7      2.0    2.0    \n");
                allatia.gcvrAttn.Singleton.InitSingleton(attn);
                Assert.Throws<InvalidOperationException>(() => allatia.gcvrAttn.Singleton.GetAttnForClutterID(2));
                allatia.gcvrAttn.Singleton.Load_gc_attn_for_freq(550);
                Assert.Equal(14.5, allatia.gcvrAttn.Singleton.GetAttnForClutterID(2), 6);
                Assert.Equal(2.5, allatia.gcvrAttn.Singleton.GetDbkmForClutterID(2), 6);
                Assert.Equal(6.0, allatia.gcvrAttn.Singleton.GetAttnForClutterID(7), 6);
                Assert.True(allatia.gcvrAttn.Singleton.ValidGcvrCode(7, false));
                Assert.False(allatia.gcvrAttn.Singleton.ValidGcvrCode(0, false));
                Assert.True(allatia.gcvrAttn.Singleton.ValidGcvrCode(0, true));
                Assert.Throws<ArgumentException>(() => allatia.gcvrAttn.Singleton.GetAttnForClutterID(3));

                data.Grid("gc/clutter.asc", 2, 1, 10.0, 50.0, 0.5, (r, c) => c == 0 ? 2 : 7);
                allatia.groundCover.Singleton.InitSingleton(allatia.groundCover.GcvrDBType.ALLATIA_ASC_DB, Path.Combine(data.Dir, "gc"));
                int code, height;
                Assert.True(allatia.groundCover.Singleton.GetGroundcover(50.2, 10.7, out code, out height));
                Assert.Equal(7, code);
                Assert.Equal(15, height);
                Assert.False(allatia.groundCover.Singleton.GetGroundcover(40, 10.7, out code, out height));
            }
        }

        [Fact]
        public void DemographicCount_CountsCoveredCellsInsideTheRegion()
        {
            using (var data = new KernelData())
            {
                // 4 x 4 population cells of 100 people, 0.01 degree; the study covers the west half with
                // values 10 (north) and -5 (south); the region polygon takes the northern half.
                data.Grid("pop/pop.asc", 4, 4, 0.0, 0.0, 0.01, (r, c) => 100);
                string study = data.Grid("study.asc", 1, 2, 0.0, 0.0, 0.02, (r, c) => r == 0 ? 10 : -5);
                string region = data.Write("region.bna", "\"north\",\"1\",5\n-1,0.02\n1,0.02\n1,1\n-1,1\n-1,0.02\n");
                allatia.demographics.Singleton.InitSingleton(Path.Combine(data.Dir, "pop"), DatabaseType.WorldPopDatabase_1x1);

                float pop = 0;
                int[] perContour = null;
                string[] messages = null;
                var all = new Pop_data_params(FilterType.RegionFilter_None_n0, study, 1, -10, 20, false, "");
                allatia.demographics.Singleton.demographic_count(all, allatia.demographics.Singleton.MapOrCount.COUNT_ACROSS_MIDPOINTS_ONLY, ref pop, "", 1, ref perContour, ref messages, false);
                Assert.Equal(800f, pop);

                var strong = new Pop_data_params(FilterType.RegionFilter_None_n0, study, 1, 0, 20, false, "");
                allatia.demographics.Singleton.demographic_count(strong, allatia.demographics.Singleton.MapOrCount.COUNT_ACROSS_MIDPOINTS_ONLY, ref pop, "", 1, ref perContour, ref messages, false);
                Assert.Equal(400f, pop);

                var filtered = new Pop_data_params(FilterType.RegionFilter_FirstPolygonInBNAFile_Only_Use_NameAndID_1, study, 1, -10, 20, true, region);
                string map = Path.Combine(data.Dir, "map.asc");
                allatia.demographics.Singleton.demographic_count(filtered, allatia.demographics.Singleton.MapOrCount.MAP_ICH2X_EQUALS_66, ref pop, map, 1, ref perContour, ref messages, false);
                Assert.Equal(400f, pop);
                Assert.Equal(new[] { 400 }, perContour);

                string report = Path.Combine(data.Dir, "report.txt"), rural = Path.Combine(data.Dir, "rural.txt");
                allatia.demographics.Singleton.Make_detailed_pop_file(map, FilterType.RegionFilter_None_n0, "", -10, 20, 3, 1, report, rural, false);
                Assert.Contains("Population: 400 in 4 cells", File.ReadAllText(report));
                Assert.Contains(": 400 in 4 cells", File.ReadAllText(rural));   // 100 people per 1.2 km2: rural
                Assert.False(File.Exists(map));
            }
        }

        [Fact]
        public void MxxPopulationCount_CountsByBestServerInsideThePolygon()
        {
            using (var data = new KernelData())
            {
                data.Grid("pop/pop.asc", 4, 4, 0.0, 0.0, 0.01, (r, c) => 100);
                allatia.demographics.Singleton.InitSingleton(Path.Combine(data.Dir, "pop"), DatabaseType.WorldPopDatabase_1x1);
                // 3 x 3 cells of 0.01 degree over the south-west of the population grid; rows from the
                // south: -90 dBm from A, -70 from B, -50 from A.
                allatia.areaStudy.AreaStudyDefs.initialize(null);
                var cells = new allatia.mxxData.MxxValueDecodedOut[9];
                for (int c = 0; c < 9; c++)
                    cells[c] = new allatia.mxxData.MxxValueDecodedOut { t1 = (short)(c / 3 == 1 ? 2 : 1), v1 = -90 + 20 * (c / 3) };
                string mxx = Path.Combine(data.Dir, "study.mxx");
                new allatia.mxxHeader.MxxHeader(1, "level", 0.015, 0.015, (float)(0.01 * allatia.mxxHeader.MxxHeader.KM_PER_DEGREE), 1, 1, new System.Collections.Generic.List<string> { "A", "B" }).write(mxx, cells);

                int[] pop = null;
                string[] lines = null;
                string tmp = Path.Combine(data.Dir, "census.tmp");
                allatia.demographics.Singleton.MxxPopulationCount(mxx, -80, -40, null, tmp, ref pop, ref lines);
                Assert.Equal(new[] { 600, 300, 300 }, pop);
                Assert.Equal("B: 300", lines[2]);
                Assert.True(File.Exists(tmp));

                string id = "", comment = "";
                allatia.geoPolygons.GeoPolygon north = null;
                allatia.bna.Utils.FirstPolygonReader(data.Write("north.bna", "\"north\",\"1\",4\n-1,0.02\n1,0.02\n1,1\n-1,1\n"), ref id, ref comment, ref north);
                Assert.Equal("north", id);
                allatia.demographics.Singleton.MxxPopulationCount(mxx, -80, -40, north, "", ref pop, ref lines);
                Assert.Equal(new[] { 300, 300, 0 }, pop);
            }
        }

        [Fact]
        public void TrafficDatafile_FromPopulation_InsideTheArea()
        {
            using (var data = new KernelData())
            {
                // 2 x 2 population cells of 0.01 degree with 1000 people; the area covers the west column.
                data.Grid("pop/pop.asc", 2, 2, 0.0, 0.0, 0.01, (r, c) => 1000);
                allatia.demographics.Singleton.InitSingleton(Path.Combine(data.Dir, "pop"), DatabaseType.WorldPopDatabase_1x1);
                string area = data.Write("area.bna", "\"area\",\"1\",4\n0,0\n0.01,0\n0.01,0.02\n0,0.02\n");
                string output = Path.Combine(data.Dir, "traffic.asc");
                allatia.traffic.Singleton.make_Traffic_Datafile(2, 0, 0, 5, 36, area, "", output);
                var grid = new allatia.geoDBUtils.AsciiGrid(output);
                Assert.Equal(1, grid.NCols);
                Assert.Equal(2, grid.NRows);
                Assert.Equal(new float[] { 5, 5 }, grid.Values);   // 1000 people x 5 per 1000
            }
        }
    }
}
