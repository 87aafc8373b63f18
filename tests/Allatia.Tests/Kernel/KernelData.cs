using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Allatia.Tests.Kernel
{
    /// <summary>Data files the kernel tests make for themselves in a temporary folder.</summary>
    internal sealed class KernelData : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "kernel-" + Guid.NewGuid().ToString("N"));

        public KernelData()
        {
            Directory.CreateDirectory(Dir);
        }

        /// <summary>An ESRI ASCII grid of ncols x nrows cells of cellDeg degrees from (xll, yll); value(row from north, col).</summary>
        public string Grid(string name, int ncols, int nrows, double xll, double yll, double cellDeg, Func<int, int, double> value)
        {
            var sb = new StringBuilder();
            sb.AppendLine("ncols " + ncols).AppendLine("nrows " + nrows);
            sb.AppendLine("xllcorner " + xll.ToString(CultureInfo.InvariantCulture)).AppendLine("yllcorner " + yll.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine("cellsize " + cellDeg.ToString(CultureInfo.InvariantCulture)).AppendLine("NODATA_value -9999");
            for (int r = 0; r < nrows; r++)
            {
                for (int c = 0; c < ncols; c++)
                    sb.Append(value(r, c).ToString(CultureInfo.InvariantCulture)).Append(' ');
                sb.AppendLine();
            }
            return Write(name, sb.ToString());
        }

        public string Write(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
