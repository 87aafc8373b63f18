using System;
using System.Collections.Generic;
using System.IO;
using allatia.areaStudy;
using allatia.mxxData;
using allatia.mxxHeader;

namespace Allatia.Tests.Hybrid
{
    /// <summary>Temp folder and small 5 x 3 mxx grids for the hybrid tests.</summary>
    static class MxxFiles
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hybrid-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Signal level study (ASD 1) from one transmitter: cell c = level(c), null = no result.</summary>
        public static string Write(string dir, string name, string tx, Func<int, double?> level)
        {
            AreaStudyDefs.initialize(null);
            var cells = new MxxValueDecodedOut[15];
            for (int c = 0; c < cells.Length; c++)
            {
                double? v = level(c);
                if (v.HasValue)
                {
                    cells[c] = new MxxValueDecodedOut { t1 = 1, v1 = v.Value };
                }
            }
            string path = Path.Combine(dir, name);
            new MxxHeader(1, name, 40.0, -75.0, 0.5f, 2, 1, new List<string> { tx }).write(path, cells);
            return path;
        }
    }
}
