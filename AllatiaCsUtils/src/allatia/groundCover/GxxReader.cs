using System;
using System.Globalization;
using System.IO;

namespace allatia.groundCover
{
    /// <summary>
    /// A map view's clutter grid (.gxx). Text: "GXX 1"; "CENTER latD lngD"; "SPACING km";
    /// "SIZE nx2 ny2"; then 2*ny2+1 rows of 2*nx2+1 clutter codes, the first row southmost
    /// (y = -ny2) and each row from west (x = -nx2) to east.
    /// </summary>
    public class GxxReader
    {
        public int nx2, ny2;
        public float gridSpacingKm;
        public double centerLatD, centerLngD;
        private readonly short[,] data;

        public GxxReader(string fileName)
        {
            var ci = CultureInfo.InvariantCulture;
            string[] lines = File.ReadAllLines(fileName);
            int row = 0;
            foreach (string line in lines)
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                switch (f[0])
                {
                    case "GXX": break;
                    case "CENTER": centerLatD = double.Parse(f[1], ci); centerLngD = double.Parse(f[2], ci); break;
                    case "SPACING": gridSpacingKm = float.Parse(f[1], ci); break;
                    case "SIZE":
                        nx2 = int.Parse(f[1], ci); ny2 = int.Parse(f[2], ci);
                        data = new short[2 * ny2 + 1, 2 * nx2 + 1];
                        break;
                    default:
                        if (data == null || row > 2 * ny2 || f.Length != 2 * nx2 + 1)
                            throw new InvalidDataException(fileName + ": bad grid row " + (row + 1));
                        for (int col = 0; col < f.Length; col++)
                            data[row, col] = short.Parse(f[col], ci);
                        row++;
                        break;
                }
            }
            if (data == null || row != 2 * ny2 + 1)
                throw new InvalidDataException(fileName + ": grid incomplete");
        }

        /// <summary>The whole grid, indexed [y + ny2, x + nx2].</summary>
        public void getArrays(out short[,] buffer)
        {
            buffer = data;
        }
    }
}
