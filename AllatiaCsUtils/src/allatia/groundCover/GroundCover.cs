using System;
using System.Collections.Generic;
using System.Text;
using allatia.geoDBUtils;

namespace allatia.groundCover
{
    /// <summary>
    /// Kinds of ground-cover (land use) database. The values follow the order of the database
    /// type names the project files store (value = position + 1); NONE is -1.
    /// </summary>
    public enum GcvrDBType
    {
        NONE = -1,
        USGS = 2,
        GEOCOVERV2_DB = 3,
        ARCHITELA_DB = 4,
        ALLATIA_ASC_DB = 5,
        ERDAS_GCOV_V2_DB = 6,
        GEOCOVERV2_TRUNC_PAIR_DB = 7,
        ARCHITELA_CALIBRATED_DB = 8,
    }

    public static class Config
    {
        /// <summary>Set by the frame: tiles continued in further files are not followed.</summary>
        public static bool SUPPRESS_FILE_CONTINUATION;
    }

    /// <summary>A loaded ground-cover database: clutter-code grids (ESRI ASCII form in the stand-in).</summary>
    public class GcvrDatabase
    {
        public readonly GcvrDBType Type;
        public readonly string Location;
        public readonly List<AsciiGrid> Grids = new List<AsciiGrid>();

        public GcvrDatabase(GcvrDBType type, string location)
        {
            Type = type;
            Location = location;
            if (type != GcvrDBType.NONE)
                Grids.AddRange(AsciiGrid.LoadAll(location));
        }

        public bool GetClutterCode(double lat, double lng, out int code)
        {
            foreach (AsciiGrid g in Grids)
            {
                double v;
                if (g.TryGetCell(lat, lng, out v))
                {
                    code = (int)v;
                    return true;
                }
            }
            code = 0;
            return false;
        }
    }

    public static class Singleton
    {
        private static GcvrDatabase database;

        public static GcvrDatabase GcvrDatabase { get { return database; } }

        public static bool IsInitialized { get { return database != null; } }

        /// <summary>The plain grids carry no lease.</summary>
        public static bool HasLeasedFiles { get { return false; } }

        public static void InitSingleton(GcvrDBType type, string location)
        {
            database = new GcvrDatabase(type, location.Trim());
        }

        /// <summary>Loads the database and, where a file is named, the attenuation table that gives the clutter heights.</summary>
        public static void InitSingleton(GcvrDBType type, string location, long dbMaxMemoryUsageRequest, string gcAttnFile)
        {
            InitSingleton(type, location);
            if (!string.IsNullOrEmpty(gcAttnFile))
                gcvrAttn.Singleton.InitSingleton(gcAttnFile);
        }

        public static void Init_To_GcvrDBType_NONE_n1()
        {
            database = new GcvrDatabase(GcvrDBType.NONE, "");
        }

        /// <summary>Clutter code at the point and its class height (from the attenuation table, 0 when not loaded); false where no grid covers it.</summary>
        public static bool GetGroundcover(double lat, double lng, out int clutterCode, out int clutterHeight_m)
        {
            clutterHeight_m = 0;
            if (database == null || !database.GetClutterCode(lat, lng, out clutterCode))
            {
                clutterCode = 0;
                return false;
            }
            gcvrAttn.GcvrProperties p = gcvrAttn.Singleton.GetGcvrPropertiesByClutterID(clutterCode);
            if (p != null)
                clutterHeight_m = (int)Math.Round(p.height_m);
            return true;
        }

        public static uint CRC32OfTypeAndLocation()
        {
            return database == null ? 0u : Crc32.OfString((int)database.Type + "|" + database.Location);
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            if (database == null)
                sb.AppendLine("Not initialized.");
            else
            {
                sb.AppendLine("Type: " + database.Type + ", location: " + database.Location);
                foreach (AsciiGrid g in database.Grids)
                    sb.AppendLine(g.FileName + " (" + g.NCols + "x" + g.NRows + ", cell " + g.CellSize + " deg)");
            }
            projectUtils.StatusWindow.Show("Ground-cover database", sb.ToString());
        }
    }
}
