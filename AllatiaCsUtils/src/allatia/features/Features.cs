using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using allatia.mcs;
using allatia.math;

namespace allatia.features
{
    /// <summary>A closed building outline of a structure file, with its bounding box in the file's metres.</summary>
    public class Feature
    {
        public readonly Mcs mcs;
        public readonly Structure structure;
        public readonly double minX, minY, maxX, maxY;

        public Feature(Mcs mcs, Structure structure)
        {
            this.mcs = mcs;
            this.structure = structure;
            minX = structure.Min(p => p.x); maxX = structure.Max(p => p.x);
            minY = structure.Min(p => p.y); maxY = structure.Max(p => p.y);
        }

        /// <summary>Height of the building above its base, metres.</summary>
        public double Height { get { return structure.topHeight - structure.baseHeight; } }

        internal void ToXY(double lat, double lng, out double x, out double y)
        {
            mcs.header.projection.latDLngD2xy(lat, lng, out x, out y);
        }

        /// <summary>Distance (m) from the point to the bounding box, 0 inside.</summary>
        internal double BoxDistance(double x, double y)
        {
            double dx = Math.Max(0, Math.Max(minX - x, x - maxX)), dy = Math.Max(0, Math.Max(minY - y, y - maxY));
            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal bool Contains(double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = structure.Count - 1; i < structure.Count; j = i++)
            {
                StructurePoint a = structure[i], b = structure[j];
                if ((a.y > y) != (b.y > y) && x < (b.x - a.x) * (y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }

    /// <summary>The buildings (structures) database: the closed outlines of the .mcs files of a folder.</summary>
    public static class Singleton
    {
        private static List<Feature> features;
        private static string location = "", materialFile = "";
        private static double heightErrorMargin;
        private static double defaultLat, defaultLng;

        public static bool IsInitialized { get { return features != null; } }

        /// <summary>All .mcs files of the folder (listAll is accepted for the folder scan in every case).</summary>
        public static void InitSingleton_WithoutList(string dbPath, bool listAll, long blockSize, string materialCharFile, double buildingHeightErrorMargin, bool forceRebuild)
        {
            Load(dbPath.Trim(), Directory.GetFiles(dbPath.Trim(), "*.mcs"), materialCharFile, buildingHeightErrorMargin);
        }

        /// <summary>The .mcs files named in the list file (one per line, relative to dbPath or absolute).</summary>
        public static void InitSingleton_WithList(string dbPath, string fileList, long blockSize, string materialCharFile, double buildingHeightErrorMargin, bool forceRebuild)
        {
            var files = File.ReadAllLines(fileList.Trim()).Where(l => l.Trim().Length > 0).Select(l => Path.Combine(dbPath.Trim(), l.Trim()));
            Load(dbPath.Trim(), files, materialCharFile, buildingHeightErrorMargin);
        }

        private static void Load(string dbPath, IEnumerable<string> files, string matFile, double margin)
        {
            var list = new List<Feature>();
            foreach (string f in files)
            {
                var mcs = new Mcs(f);
                foreach (Structure st in mcs)
                    if (st.Count > 2 && (st.figureType == FigureType.FT_2D_POLYGON || st.figureType == FigureType.FT_ABSOLUTE))
                        list.Add(new Feature(mcs, st));
            }
            features = list;
            location = dbPath;
            materialFile = matFile ?? "";
            heightErrorMargin = margin;
        }

        /// <summary>The origin used where a structure file gives none (kept for the engine's default projection).</summary>
        public static void SetProjectionDefault(double lat, double lng)
        {
            defaultLat = lat;
            defaultLng = lng;
        }

        /// <summary>Height (m above its base) and id of the building whose outline holds the point; false (0, 0) where there is none.</summary>
        public static bool Get_building_height(double lat, double lng, out double height_m, out int buildingId)
        {
            height_m = 0;
            buildingId = 0;
            if (features == null)
                return false;
            foreach (Feature f in features)
            {
                double x, y;
                f.ToXY(lat, lng, out x, out y);
                if (f.BoxDistance(x, y) == 0 && f.Contains(x, y))
                {
                    height_m = f.Height;
                    buildingId = f.structure.buildingId;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Collects the buildings whose bounding box lies within delta metres of the point (by the inequality); returns their count.</summary>
        public static int PointInsideFeatureBoundingBox(double lat, double lng, double delta_m, InequalityType inequality, ref List<Feature> found)
        {
            if (features == null)
                return 0;
            foreach (Feature f in features)
            {
                double x, y;
                f.ToXY(lat, lng, out x, out y);
                double d = f.BoxDistance(x, y);
                bool take;
                switch (inequality)
                {
                    case InequalityType.eLessThan: take = d < delta_m; break;
                    case InequalityType.eLessThanOrEqual: take = d <= delta_m; break;
                    case InequalityType.eEqual: take = d == delta_m; break;
                    case InequalityType.eGreaterThanOrEqual: take = d >= delta_m; break;
                    default: take = d > delta_m; break;
                }
                if (take)
                    found.Add(f);
            }
            return found.Count;
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Initialized: " + IsInitialized);
            sb.AppendLine("Location: " + location);
            sb.AppendLine("Material file: " + materialFile);
            sb.AppendLine("Buildings: " + (features == null ? 0 : features.Count));
            sb.AppendLine("Height error margin (m): " + heightErrorMargin);
            sb.AppendLine("Default projection origin: " + defaultLat + ", " + defaultLng);
            projectUtils.StatusWindow.Show("Structures database", sb.ToString());
        }
    }
}
