using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace allatia.geoDBUtils
{
    /// <summary>How a remote (receiver) height is measured.</summary>
    public static class RemoteHeight
    {
        public enum Type
        {
            /// <summary>Above ground level.</summary>
            AGL,
            /// <summary>Above ground level, the engine's own convention (same as AGL).</summary>
            ALLATIA_AGL = AGL,
            AboveTerrain = AGL,
            /// <summary>Above mean sea level.</summary>
            AMSL,
            /// <summary>Above average terrain.</summary>
            HAAT,
            /// <summary>On the ground.</summary>
            GROUND,
        }
    }

    /// <summary>
    /// A geographic raster in the ESRI ASCII grid form (header ncols, nrows, xllcorner,
    /// yllcorner, cellsize, optional NODATA_value; then rows north to south), x = longitude and
    /// y = latitude in degrees. Terrain, ground-cover and population data are read in this form.
    /// </summary>
    public class AsciiGrid
    {
        public readonly string FileName;
        public int NCols, NRows;
        public double XllCorner, YllCorner, CellSize, NoData = -9999;
        public float[] Values;

        public AsciiGrid(string fileName)
        {
            FileName = fileName;
            using (var reader = new StreamReader(fileName))
            {
                var header = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
                string line;
                var tokens = new List<string>();
                while ((line = reader.ReadLine()) != null)
                {
                    string[] parts = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2 && char.IsLetter(parts[0][0]))
                        header[parts[0]] = double.Parse(parts[1], CultureInfo.InvariantCulture);
                    else if (parts.Length > 0)
                    {
                        tokens.AddRange(parts);
                        break;
                    }
                }
                NCols = (int)header["ncols"];
                NRows = (int)header["nrows"];
                CellSize = header["cellsize"];
                XllCorner = header.ContainsKey("xllcorner") ? header["xllcorner"] : header["xllcenter"] - CellSize / 2;
                YllCorner = header.ContainsKey("yllcorner") ? header["yllcorner"] : header["yllcenter"] - CellSize / 2;
                if (header.ContainsKey("NODATA_value"))
                    NoData = header["NODATA_value"];
                Values = new float[NCols * NRows];
                int n = 0;
                foreach (string t in tokens)
                    Values[n++] = float.Parse(t, CultureInfo.InvariantCulture);
                while (n < Values.Length && (line = reader.ReadLine()) != null)
                    foreach (string t in line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        Values[n++] = float.Parse(t, CultureInfo.InvariantCulture);
                if (n < Values.Length)
                    throw new InvalidDataException(fileName + ": " + n + " values for a " + NCols + "x" + NRows + " grid");
            }
        }

        public bool Covers(double lat, double lng)
        {
            return lng >= XllCorner && lng <= XllCorner + NCols * CellSize && lat >= YllCorner && lat <= YllCorner + NRows * CellSize;
        }

        /// <summary>Value of the cell holding the point; false outside the grid or on NODATA.</summary>
        public bool TryGetCell(double lat, double lng, out double value)
        {
            value = 0;
            if (!Covers(lat, lng))
                return false;
            int col = Math.Min(NCols - 1, (int)((lng - XllCorner) / CellSize));
            int row = Math.Min(NRows - 1, (int)((YllCorner + NRows * CellSize - lat) / CellSize));
            value = Values[row * NCols + col];
            return value != NoData;
        }

        /// <summary>Bilinear interpolation between cell centres (clamped at the edges); false outside or next to NODATA.</summary>
        public bool TryInterpolate(double lat, double lng, out double value)
        {
            value = 0;
            if (!Covers(lat, lng))
                return false;
            double fx = Math.Max(0, Math.Min(NCols - 1, (lng - XllCorner) / CellSize - 0.5));
            double fy = Math.Max(0, Math.Min(NRows - 1, (YllCorner + NRows * CellSize - lat) / CellSize - 0.5));
            int c0 = (int)fx, r0 = (int)fy, c1 = Math.Min(c0 + 1, NCols - 1), r1 = Math.Min(r0 + 1, NRows - 1);
            double dx = fx - c0, dy = fy - r0;
            double v00 = Values[r0 * NCols + c0], v01 = Values[r0 * NCols + c1], v10 = Values[r1 * NCols + c0], v11 = Values[r1 * NCols + c1];
            if (v00 == NoData || v01 == NoData || v10 == NoData || v11 == NoData)
                return TryGetCell(lat, lng, out value);
            value = (v00 * (1 - dx) + v01 * dx) * (1 - dy) + (v10 * (1 - dx) + v11 * dx) * dy;
            return true;
        }

        /// <summary>Writes a grid of ncols x nrows cells (values row by row from the north) in this form.</summary>
        public static void Write(string fileName, int ncols, int nrows, double xllCorner, double yllCorner, double cellSize, float[] values)
        {
            var ci = CultureInfo.InvariantCulture;
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("ncols " + ncols).AppendLine("nrows " + nrows);
            sb.AppendLine("xllcorner " + xllCorner.ToString("R", ci)).AppendLine("yllcorner " + yllCorner.ToString("R", ci));
            sb.AppendLine("cellsize " + cellSize.ToString("R", ci)).AppendLine("NODATA_value -9999");
            for (int r = 0; r < nrows; r++)
            {
                for (int c = 0; c < ncols; c++)
                    sb.Append(values[r * ncols + c].ToString("R", ci)).Append(' ');
                sb.AppendLine();
            }
            File.WriteAllText(fileName, sb.ToString());
        }

        /// <summary>The grid files of a database location: the file itself, or every file of a folder whose first line starts an ASCII grid header.</summary>
        public static List<AsciiGrid> LoadAll(string path)
        {
            var grids = new List<AsciiGrid>();
            path = path.Trim();
            if (File.Exists(path))
                grids.Add(new AsciiGrid(path));
            else if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files)
                {
                    string first;
                    using (var r = new StreamReader(f))
                        first = r.ReadLine() ?? "";
                    if (first.TrimStart().StartsWith("ncols", StringComparison.OrdinalIgnoreCase))
                        grids.Add(new AsciiGrid(f));
                }
            }
            else
                throw new DirectoryNotFoundException("database location not found: " + path);
            return grids;
        }
    }

    /// <summary>CRC-32 (IEEE 802.3, as zip) of text, for the CRCs that key cached results to their databases.</summary>
    public static class Crc32
    {
        private static readonly uint[] table = MakeTable();

        private static uint[] MakeTable()
        {
            var t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public static uint OfString(string s)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(s))
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }
    }
}
