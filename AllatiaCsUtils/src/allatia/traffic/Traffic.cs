using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using allatia.geoDBUtils;
using allatia.geoPolygons;

namespace allatia.traffic
{
    public enum DatabaseType
    {
        NTAD2010_1x1,
        None_NoFilesPresent,
    }

    /// <summary>
    /// The traffic database: grids of road length per cell, km (ESRI ASCII form, made from the
    /// road network), in the database folder.
    /// </summary>
    public static class Singleton
    {
        private static string directory = "";
        private static DatabaseType databaseType = DatabaseType.None_NoFilesPresent;
        private static List<AsciiGrid> roads = new List<AsciiGrid>();

        public static void InitSingleton(string dir, DatabaseType type)
        {
            directory = dir.Trim();
            databaseType = type;
            roads = type == DatabaseType.None_NoFilesPresent ? new List<AsciiGrid>() : AsciiGrid.LoadAll(directory);
        }

        /// <summary>
        /// Writes a traffic grid (ESRI ASCII, cells of gridCellSizeInArcSecs) over the polygons of
        /// bnaFile: per cell the road length times densityPerKm (dataSource 1) or the population
        /// times trafficDensityPer1000People / 1000 (dataSource 2), zero outside the traffic
        /// regions (those of trafficRegionBnaFile with id attributeId, or all when attributeId is 0).
        /// </summary>
        public static void make_Traffic_Datafile(int dataSource, int attributeId, double densityPerKm, double trafficDensityPer1000People,
            double gridCellSizeInArcSecs, string bnaFile, string trafficRegionBnaFile, string createdTrafficDatafile)
        {
            var area = new GeoPolygons();
            foreach (bna.BnaPolygon p in new bna.SimpleBnaPolygonFileReader(bnaFile.Trim()))
                area.Add(p.geoPolygon);
            var regions = new GeoPolygons();
            if (trafficRegionBnaFile.Trim().Length > 0)
                foreach (bna.BnaPolygon p in new bna.SimpleBnaPolygonFileReader(trafficRegionBnaFile.Trim()))
                    if (attributeId == 0 || p.id == attributeId.ToString(CultureInfo.InvariantCulture))
                        regions.Add(p.geoPolygon);
            if (area.Count == 0)
                throw new ArgumentException("no polygon in " + bnaFile);
            double cell = gridCellSizeInArcSecs / 3600.0;
            double minLat = area.Min(p => p.Lats.Min()), maxLat = area.Max(p => p.Lats.Max());
            double minLng = area.Min(p => p.Lngs.Min()), maxLng = area.Max(p => p.Lngs.Max());
            int ncols = Math.Max(1, (int)Math.Ceiling((maxLng - minLng) / cell)), nrows = Math.Max(1, (int)Math.Ceiling((maxLat - minLat) / cell));
            var values = new float[ncols * nrows];
            List<double[]> people = dataSource == 2 ? demographics.Singleton.PopulationCells().ToList() : null;
            for (int r = 0; r < nrows; r++)
                for (int c = 0; c < ncols; c++)
                {
                    double lat0 = maxLat - (r + 1) * cell, lng0 = minLng + c * cell, lat = lat0 + cell / 2, lng = lng0 + cell / 2;
                    if (!area.containsLatLng(lat, lng, SetsOpType.SOT_UNION) || (regions.Count > 0 && !regions.containsLatLng(lat, lng, SetsOpType.SOT_UNION)))
                        continue;
                    double v = 0;
                    if (dataSource == 2)
                        v = people.Where(p => p[0] >= lat0 && p[0] < lat0 + cell && p[1] >= lng0 && p[1] < lng0 + cell).Sum(p => p[2]) * trafficDensityPer1000People / 1000.0;
                    else
                        foreach (AsciiGrid g in roads)
                        {
                            double km;
                            if (g.TryGetCell(lat, lng, out km))
                            {
                                v = km * densityPerKm * (cell * cell) / (g.CellSize * g.CellSize);
                                break;
                            }
                        }
                    values[r * ncols + c] = (float)v;
                }
            AsciiGrid.Write(createdTrafficDatafile.Trim(), ncols, nrows, minLng, maxLat - nrows * cell, cell, values);
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Database: " + databaseType + " in " + directory);
            foreach (AsciiGrid g in roads)
                sb.AppendLine(g.FileName + " (" + g.NCols + "x" + g.NRows + ")");
            projectUtils.StatusWindow.Show("Traffic", sb.ToString());
        }
    }
}
