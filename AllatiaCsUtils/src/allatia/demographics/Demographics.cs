using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using allatia.geoDBUtils;
using allatia.geoPolygons;

namespace allatia.demographics
{
    public enum DatabaseType
    {
        USCensusDatabase_1_3,
        UnitedNationsDatabase_15,
        WorldPopDatabase_1x1,
        JRCLandScanGlobalDatabase,
        None_NoFilesPresent,
    }

    /// <summary>How the counted region is limited; the name ends in the code the native side passes.</summary>
    public enum FilterType
    {
        RegionFilter_None_n0 = 0,
        RegionFilter_FirstPolygonInBNAFile_Only_Use_NameAndID_1 = 1,
        RegionFilter_BNAFileWithNameAndID_2 = 2,
        RegionFilter_ASCIIgrid3 = 3,
        RegionFilter_Dted04 = 4,
    }

    /// <summary>What to count: the study result, its value bounds, and the region filter.</summary>
    public class Pop_data_params
    {
        public FilterType filterType;
        public string sourceFile;
        public int attributeNum;
        public double lowerBound, upperBound;
        public bool useFilter;
        public string filterFile;

        public Pop_data_params(FilterType filterType, string sourceFile, int attributeNum, double lowerBound, double upperBound, bool useFilter, string filterFile)
        {
            this.filterType = filterType;
            this.sourceFile = sourceFile.Trim();
            this.attributeNum = attributeNum;
            this.lowerBound = lowerBound;
            this.upperBound = upperBound;
            this.useFilter = useFilter;
            this.filterFile = filterFile.Trim();
        }
    }

    /// <summary>
    /// The population database: grids of people per cell (ESRI ASCII form, WGS84 degrees, as
    /// WorldPop and LandScan are served) in the database folder. Counts go by population cell
    /// midpoint: a cell counts whole when its midpoint lies in a study cell whose value is inside
    /// the bounds and inside the region filter.
    /// </summary>
    public static class Singleton
    {
        public enum MapOrCount
        {
            COUNT_ACROSS_MIDPOINTS_ONLY,
            MAP_ICH2X_EQUALS_66,
            MAP_ICH2X_EQUALS_67,
        }

        /// <summary>Persons per km² below which a cell counts as rural (1000 per square mile).</summary>
        public const double RuralDensityPerKm2 = 386.1;

        private static string directory = "";
        private static DatabaseType databaseType = DatabaseType.None_NoFilesPresent;
        private static List<AsciiGrid> grids = new List<AsciiGrid>();

        public static List<AsciiGrid> PopulationGrids { get { return grids; } }

        public static void InitSingleton(string dir, DatabaseType type)
        {
            directory = dir.Trim();
            databaseType = type;
            grids = type == DatabaseType.None_NoFilesPresent ? new List<AsciiGrid>() : AsciiGrid.LoadAll(directory);
        }

        /// <summary>Region test of the filter (always true without one).</summary>
        internal static Func<double, double, bool> RegionFilter(bool useFilter, FilterType type, string filterFile)
        {
            if (!useFilter || type == FilterType.RegionFilter_None_n0)
                return (lat, lng) => true;
            switch (type)
            {
                case FilterType.RegionFilter_FirstPolygonInBNAFile_Only_Use_NameAndID_1:
                    {
                        string id = "", comment = "";
                        GeoPolygon poly = null;
                        bna.Utils.FirstPolygonReader(filterFile, ref id, ref comment, ref poly);
                        return poly.containsLatLng;
                    }
                case FilterType.RegionFilter_BNAFileWithNameAndID_2:
                    {
                        var polys = new GeoPolygons();
                        foreach (bna.BnaPolygon p in new bna.SimpleBnaPolygonFileReader(filterFile))
                            polys.Add(p.geoPolygon);
                        return (lat, lng) => polys.containsLatLng(lat, lng, SetsOpType.SOT_UNION);
                    }
                case FilterType.RegionFilter_ASCIIgrid3:
                    {
                        var mask = new AsciiGrid(filterFile);
                        return (lat, lng) => { double v; return mask.TryGetCell(lat, lng, out v) && v != 0; };
                    }
                default:
                    throw new NotSupportedException("region filter " + type + " is not supported");
            }
        }

        /// <summary>Population cells: midpoint lat, lng, persons, area km².</summary>
        internal static IEnumerable<double[]> PopulationCells()
        {
            foreach (AsciiGrid g in grids)
                for (int r = 0; r < g.NRows; r++)
                {
                    double lat = g.YllCorner + (g.NRows - r - 0.5) * g.CellSize;
                    double area = g.CellSize * 111.195 * g.CellSize * 111.195 * Math.Cos(lat * Math.PI / 180);
                    for (int c = 0; c < g.NCols; c++)
                    {
                        float v = g.Values[r * g.NCols + c];
                        if (v != g.NoData && v > 0)
                            yield return new[] { lat, g.XllCorner + (c + 0.5) * g.CellSize, v, area };
                    }
                }
        }

        /// <summary>
        /// Counts the population of the study cells (an mxx result, or an ESRI ASCII grid of study
        /// values) whose value is within the bounds, inside the region filter. The map modes also write the
        /// counted population as a grid of the population cells to mapFile.
        /// </summary>
        public static void demographic_count(Pop_data_params p, MapOrCount mapOrCount, ref float popHi, string mapFile, int contourId,
            ref int[] popHiMXX, ref string[] reportMessages, bool showProgress)
        {
            Func<double, double, bool> inRegion = RegionFilter(p.useFilter, p.filterType, p.filterFile);
            short[] servers;
            float[][] counted = Count(p.sourceFile, p.attributeNum, p.lowerBound, p.upperBound, inRegion, out servers);
            double total = counted.Sum(g => g.Sum(v => (double)v));
            popHi = (float)total;
            popHiMXX = new[] { (int)Math.Round(total) };
            reportMessages = new[]
            {
                string.Format(CultureInfo.InvariantCulture, "Contour {0}: population {1:F0} in {2} cells with values {3} to {4}", contourId, total, counted.Sum(g => g.Count(v => v > 0)), p.lowerBound, p.upperBound),
            };
            if (mapOrCount != MapOrCount.COUNT_ACROSS_MIDPOINTS_ONLY && grids.Count > 0)
                AsciiGrid.Write(mapFile.Trim(), grids[0].NCols, grids[0].NRows, grids[0].XllCorner, grids[0].YllCorner, grids[0].CellSize, counted[0]);
        }

        /// <summary>
        /// The population of each population cell whose midpoint lies in a study cell with a
        /// value inside the bounds and inside the region (0 elsewhere), per grid; servers gives
        /// the best server of each counted cell in order (mxx results only, else 0).
        /// </summary>
        private static float[][] Count(string studyFile, int attributeNum, double lo, double hi, Func<double, double, bool> inRegion, out short[] servers)
        {
            var lats = new List<double>();
            var lngs = new List<double>();
            foreach (AsciiGrid g in grids)
                for (int r = 0; r < g.NRows; r++)
                    for (int c = 0; c < g.NCols; c++)
                    {
                        lats.Add(g.YllCorner + (g.NRows - r - 0.5) * g.CellSize);
                        lngs.Add(g.XllCorner + (c + 0.5) * g.CellSize);
                    }
            short[] best;
            double[] values = StudyValues(studyFile, attributeNum, lats, lngs, out best);
            var counted = new float[grids.Count][];
            var serverList = new List<short>();
            int k = 0;
            for (int gi = 0; gi < grids.Count; gi++)
            {
                AsciiGrid g = grids[gi];
                counted[gi] = new float[g.Values.Length];
                for (int i = 0; i < g.Values.Length; i++, k++)
                {
                    float v = g.Values[i];
                    if (v == g.NoData || v <= 0 || double.IsNaN(values[k]) || values[k] < lo || values[k] > hi || !inRegion(lats[k], lngs[k]))
                        continue;
                    counted[gi][i] = v;
                    serverList.Add(best[k]);
                }
            }
            servers = serverList.ToArray();
            return counted;
        }

        /// <summary>
        /// Study values at the points (NaN where none): value attributeNum (1-3, of the three best
        /// servers) of an mxx result, with the best server, or the cells of an ESRI ASCII grid.
        /// </summary>
        private static double[] StudyValues(string file, int attributeNum, List<double> lats, List<double> lngs, out short[] servers)
        {
            var values = new double[lats.Count];
            servers = new short[lats.Count];
            if (file.EndsWith(".mxx", StringComparison.OrdinalIgnoreCase))
            {
                var points = new sphericalGeometry.LatLngD[lats.Count];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new sphericalGeometry.LatLngD(lats[i], lngs[i]);
                mxxData.MxxValueDecodedOut[] cells = new mxxHeader.MxxHeader(file).getMxxValueDecodedOut(points);
                for (int i = 0; i < cells.Length; i++)
                {
                    mxxData.MxxValueDecodedOut cell = cells[i];
                    values[i] = cell == null ? double.NaN : attributeNum == 3 ? cell.v3 : attributeNum == 2 ? cell.v2 : cell.v1;
                    servers[i] = cell == null ? (short)0 : attributeNum == 3 ? cell.t3 : attributeNum == 2 ? cell.t2 : cell.t1;
                }
                return values;
            }
            var grid = new AsciiGrid(file);
            for (int i = 0; i < values.Length; i++)
            {
                double v;
                values[i] = grid.TryGetCell(lats[i], lngs[i], out v) ? v : double.NaN;
            }
            return values;
        }

        /// <summary>
        /// Population of an mxx result between the value bounds (inside the polygon when one is
        /// given): popList[0] the total and popList[t] that served by transmitter t, with a report
        /// line each; the counted population grid goes to tmpFile for Make_detailed_pop_file.
        /// </summary>
        public static void MxxPopulationCount(string mxxFile, double lo, double hi, GeoPolygon polygon, string tmpFile, ref int[] popList, ref string[] reportMessages)
        {
            Func<double, double, bool> inRegion = polygon == null ? (Func<double, double, bool>)((lat, lng) => true) : polygon.containsLatLng;
            short[] servers;
            float[][] counted = Count(mxxFile.Trim(), 1, lo, hi, inRegion, out servers);
            var txNames = new mxxHeader.MxxHeader(mxxFile.Trim()).Transmitters;
            var pop = new double[txNames.Count + 1];
            int k = 0;
            foreach (float[] g in counted)
                foreach (float v in g)
                    if (v > 0)
                    {
                        pop[0] += v;
                        short t = servers[k++];
                        if (t > 0 && t < pop.Length)
                            pop[t] += v;
                    }
            popList = pop.Select(v => (int)Math.Round(v)).ToArray();
            var lines = new List<string> { string.Format(CultureInfo.InvariantCulture, "Population with values {0} to {1}: {2}", lo, hi, popList[0]) };
            for (short t = 1; t < pop.Length; t++)
                lines.Add(txNames.getTxName(t) + ": " + popList[t]);
            reportMessages = lines.ToArray();
            if (tmpFile.Trim().Length > 0 && grids.Count > 0)
                AsciiGrid.Write(tmpFile.Trim(), grids[0].NCols, grids[0].NRows, grids[0].XllCorner, grids[0].YllCorner, grids[0].CellSize, counted[0]);
        }

        /// <summary>
        /// Report of a counted-population grid (as demographic_count maps it): the population in
        /// the region filter, and separately that of its rural cells; the grid is deleted unless
        /// saveTmpFile.
        /// </summary>
        public static void Make_detailed_pop_file(string censusTmpFile, FilterType filterType, string regionSourceFile, double lowerBound,
            double upperBound, int asId, int contourId, string reportFile, string ruralReportFile, bool saveTmpFile)
        {
            var grid = new AsciiGrid(censusTmpFile.Trim());
            Func<double, double, bool> inRegion = RegionFilter(filterType != FilterType.RegionFilter_None_n0, filterType, regionSourceFile.Trim());
            double total = 0, rural = 0;
            int cells = 0, ruralCells = 0;
            for (int r = 0; r < grid.NRows; r++)
            {
                double lat = grid.YllCorner + (grid.NRows - r - 0.5) * grid.CellSize;
                double area = grid.CellSize * 111.195 * grid.CellSize * 111.195 * Math.Cos(lat * Math.PI / 180);
                for (int c = 0; c < grid.NCols; c++)
                {
                    float v = grid.Values[r * grid.NCols + c];
                    if (v == grid.NoData || v <= 0 || !inRegion(lat, grid.XllCorner + (c + 0.5) * grid.CellSize))
                        continue;
                    total += v; cells++;
                    if (v / area < RuralDensityPerKm2) { rural += v; ruralCells++; }
                }
            }
            string head = string.Format(CultureInfo.InvariantCulture, "Area study {0}, contour {1}, values {2} to {3}", asId, contourId, lowerBound, upperBound);
            File.WriteAllLines(reportFile.Trim(), new[] { head, string.Format(CultureInfo.InvariantCulture, "Population: {0:F0} in {1} cells", total, cells) });
            File.WriteAllLines(ruralReportFile.Trim(), new[] { head, string.Format(CultureInfo.InvariantCulture, "Rural population (under {0} per km2): {1:F0} in {2} cells", RuralDensityPerKm2, rural, ruralCells) });
            if (!saveTmpFile)
                File.Delete(censusTmpFile.Trim());
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Database: " + databaseType + " in " + directory);
            foreach (AsciiGrid g in grids)
                sb.AppendLine(g.FileName + " (" + g.NCols + "x" + g.NRows + ", cell " + g.CellSize + " deg)");
            projectUtils.StatusWindow.Show("Demographics", sb.ToString());
        }
    }
}
