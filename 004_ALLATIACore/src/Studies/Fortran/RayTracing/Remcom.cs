using System.Collections.Generic;
using System.IO;
using static ALLATIA.Core.FileIO.Export.Remcom.PathsToKML;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    /// <summary>
    /// Helpers for the values read from the ray tracer's output files.
    /// </summary>
    internal static class Remcom
    {
        /// <summary>
        /// Power given to a ray that one polarisation's file does not hold.
        /// </summary>
        private const double noPowerValue = -3333;

        /// <summary>
        /// The ray tracer writes times in seconds.
        /// </summary>
        public static double ConvertToNanoSeconds(double seconds)
        {
            return seconds * 1E9;
        }

        /// <summary>
        /// Pairs the rays of one receiver point found in the vertical and the horizontal paths
        /// files; both runs trace the same geometry, so the n-th rays match. Either may be null.
        /// </summary>
        public static List<RayPathPair> CreateRayPairList(RcvrRayPath vert, RcvrRayPath horz)
        {
            List<RayPathPair> pairs = new List<RayPathPair>();
            int vCount = vert == null ? 0 : vert.rayPathList.Count;
            int hCount = horz == null ? 0 : horz.rayPathList.Count;
            for (int i = 0; i < System.Math.Max(vCount, hCount); i++)
            {
                RayPath v = i < vCount ? vert.rayPathList[i] : null;
                RayPath h = i < hCount ? horz.rayPathList[i] : null;
                RayPathPair pair = new RayPathPair(v == null ? noPowerValue : v.theRay.power, h == null ? noPowerValue : h.theRay.power, v ?? h);
                pair.ReceiverPtID = (vert ?? horz).rxPtNum;
                pair.VPathNo = v == null ? -1 : v.theRay.pathNum;
                pair.HPathNo = h == null ? -1 : h.theRay.pathNum;
                pairs.Add(pair);
            }
            return pairs;
        }

        /// <summary>
        /// The E-field divisor of transmitter txid from the "txid,value" lines of the given file;
        /// 0 (no scaling) when the file or the transmitter is missing.
        /// </summary>
        public static double getEfieldNormilization(string file, string txid)
        {
            if (!File.Exists(file))
                return 0;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] values = line.Split(',');
                double value;
                if (values.Length > 1 && values[0].Trim() == txid && double.TryParse(values[1], out value))
                    return value;
            }
            return 0;
        }
    }
}
