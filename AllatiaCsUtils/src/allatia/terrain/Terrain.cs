using System;
using System.Collections.Generic;
using System.Text;
using allatia.geoDBUtils;

namespace allatia.terrain
{
    /// <summary>Kinds of terrain database; the stand-in reads each as ESRI ASCII elevation grids (metres).</summary>
    public enum TerrainDBType
    {
        None = 0,
        ALLATIA_ELEV_DB = 1,
        TERRAIN_USA = 2,
    }

    public class TerrainDatabaseSetting
    {
        public string Path;
        public TerrainDBType Type;

        public TerrainDatabaseSetting(string path, TerrainDBType type)
        {
            Path = path;
            Type = type;
        }
    }

    /// <summary>The loaded terrain databases, in priority order.</summary>
    public class TerrainDatabases
    {
        public double terrain_height_error_margin;
        public readonly List<TerrainDatabaseSetting> Settings = new List<TerrainDatabaseSetting>();
        internal readonly List<KeyValuePair<TerrainDBType, AsciiGrid>> Grids = new List<KeyValuePair<TerrainDBType, AsciiGrid>>();
    }

    /// <summary>The process-wide terrain database: elevations by WGS84 latitude/longitude.</summary>
    public static class Singleton
    {
        private static TerrainDatabases databases = new TerrainDatabases();
        private static bool initialized;

        public static TerrainDatabases TerrainDatabases { get { return databases; } }

        public static bool IsInitialized { get { return initialized; } }

        /// <summary>The plain grids carry no lease.</summary>
        public static bool HasLeasedFiles { get { return false; } }

        /// <summary>Up to five (location, type) pairs; empty locations and type None are skipped.</summary>
        public static void InitSingleton(string path1, int type1, string path2, int type2, string path3, int type3, string path4, int type4, string path5, int type5, double terrain_height_error_margin)
        {
            var list = new List<TerrainDatabaseSetting>();
            string[] paths = { path1, path2, path3, path4, path5 };
            int[] types = { type1, type2, type3, type4, type5 };
            for (int i = 0; i < paths.Length; i++)
                if (paths[i] != null && paths[i].Trim().Length > 0 && types[i] != (int)TerrainDBType.None)
                    list.Add(new TerrainDatabaseSetting(paths[i].Trim(), (TerrainDBType)types[i]));
            InitSingleton(list, terrain_height_error_margin, 0);
        }

        public static void InitSingleton(List<TerrainDatabaseSetting> settings, double terrain_height_error_margin, long dbMaxMemoryUsageRequest)
        {
            var dbs = new TerrainDatabases { terrain_height_error_margin = terrain_height_error_margin };
            foreach (TerrainDatabaseSetting s in settings)
            {
                dbs.Settings.Add(s);
                foreach (AsciiGrid g in AsciiGrid.LoadAll(s.Path))
                    dbs.Grids.Add(new KeyValuePair<TerrainDBType, AsciiGrid>(s.Type, g));
            }
            databases = dbs;
            initialized = true;
        }

        public static void Clear(double terrain_height_error_margin)
        {
            databases = new TerrainDatabases { terrain_height_error_margin = terrain_height_error_margin };
            initialized = false;
        }

        /// <summary>Terrain elevation in metres from the first database covering the point; false (0 m, None) where none does.</summary>
        public static bool GetElevation(double latD, double lngD, ref double elev_m, ref TerrainDBType dbType)
        {
            foreach (KeyValuePair<TerrainDBType, AsciiGrid> g in databases.Grids)
            {
                double v;
                if (g.Value.TryInterpolate(latD, lngD, out v))
                {
                    elev_m = v;
                    dbType = g.Key;
                    return true;
                }
            }
            elev_m = 0;
            dbType = TerrainDBType.None;
            return false;
        }

        /// <summary>Elevation of the point distKm from (lat, lng) along the bearing, on the engine's earth radius.</summary>
        public static bool GetElevation_ALLATIA_Radius(double latD, double lngD, double bearingDeg, double distKm, ref double remoteLat, ref double remoteLng, ref double elev_m, ref TerrainDBType dbType)
        {
            geoMap.SphereUtils.GetRemoteLatLng_ALLATIA_Radius(latD, lngD, bearingDeg, distKm, out remoteLat, out remoteLng);
            return GetElevation(remoteLat, remoteLng, ref elev_m, ref dbType);
        }

        /// <summary>CRC of the database types and locations, so cached results know which terrain made them.</summary>
        public static uint CRC32OfTypeAndLocations()
        {
            var sb = new StringBuilder();
            foreach (TerrainDatabaseSetting s in databases.Settings)
                sb.Append((int)s.Type).Append('|').Append(s.Path).Append(';');
            return Crc32.OfString(sb.ToString());
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Initialized: " + initialized);
            sb.AppendLine("Height error margin (m): " + databases.terrain_height_error_margin);
            foreach (KeyValuePair<TerrainDBType, AsciiGrid> g in databases.Grids)
                sb.AppendLine(g.Key + ": " + g.Value.FileName + " (" + g.Value.NCols + "x" + g.Value.NRows + ", cell " + g.Value.CellSize + " deg)");
            projectUtils.StatusWindow.Show("Terrain database", sb.ToString());
        }
    }
}
