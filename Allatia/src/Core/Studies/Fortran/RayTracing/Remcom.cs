using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ALLATIA.Core.Link;
using static ALLATIA.Core.FileIO.Export.Remcom.PathsToKML;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    /// <summary>
    /// Hand-off to the external ray tracer: its inputs for a link study, the multipoint ray
    /// copies it left, and the values read from its output files.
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
        /// <summary>
        /// Writes the link's ray-trace request to remcomDataDir\link.txt: the model, the building
        /// and wall-material files, then one line per end (id, latitude, longitude, elevation,
        /// frequency).
        /// </summary>
        public static void GenerateLinkFiles(ALLATIA.Core.PropModel.PropModel propModel, string remcomDataDir, string buildingDir, string wallMaterialFile, LinkInfo linkInfo)
        {
            Directory.CreateDirectory(remcomDataDir);
            File.WriteAllLines(Path.Combine(remcomDataDir, "link.txt"), new string[] { propModel.MethodName, buildingDir, wallMaterialFile,
                LinkEnd(linkInfo.First), LinkEnd(linkInfo.Second) });
        }

        static string LinkEnd(LinkSiteInfo site)
        {
            return string.Join(" ", site.ID, site.Latitude.ToString(CultureInfo.InvariantCulture), site.Longitude.ToString(CultureInfo.InvariantCulture),
                site.Elevation.ToString(CultureInfo.InvariantCulture), site.Frequency.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Copy of the multipoint run's paths file of the link's receiver (the second end) from
        /// its transmitter (the first end).
        /// </summary>
        static string MptPathsFile(LinkInfo linkInfo, bool isVert)
        {
            RayManager manager = new RayManager();
            manager.CalcMethod = StudyInfo.CalculationMethod.MPT_STUDY;
            return manager.getRemcomCopyName(linkInfo.First.ID, linkInfo.Second.ID + ".paths", isVert);
        }

        public static bool CanGetGridDataFromMPT(LinkInfo linkInfo)
        {
            return File.Exists(MptPathsFile(linkInfo, true)) && File.Exists(MptPathsFile(linkInfo, false));
        }

        /// <summary>
        /// Takes the link's rays from the multipoint run instead of tracing again.
        /// </summary>
        public static void GenerateLinkFilesFromMPTCache(string remcomDataDir, LinkInfo linkInfo)
        {
            Directory.CreateDirectory(remcomDataDir);
            File.Copy(MptPathsFile(linkInfo, true), Path.Combine(remcomDataDir, "link.paths.V.p2m"), true);
            File.Copy(MptPathsFile(linkInfo, false), Path.Combine(remcomDataDir, "link.paths.H.p2m"), true);
        }

        /// <summary>
        /// The tracer's link result, remcomDataDir\reliability.txt: Tx-Rx dynamic range, receiver
        /// noise, channel gain, C/(I+N) and net RS power, space separated. A missing file gives
        /// the no-result values.
        /// </summary>
        public static void GetFromFileForReliabilityCalc(string remcomDataDir, out double txRxDynamicRange, out double rxNoise, out double rxChannelGain, out double rxCINRatio, out double rxRsNet)
        {
            txRxDynamicRange = -3333.3; rxNoise = -3333.33;
            rxChannelGain = rxCINRatio = rxRsNet = 0.0;
            string file = Path.Combine(remcomDataDir, "reliability.txt");
            if (!File.Exists(file))
                return;
            string[] values = File.ReadAllText(file).Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            txRxDynamicRange = double.Parse(values[0], CultureInfo.InvariantCulture);
            rxNoise = double.Parse(values[1], CultureInfo.InvariantCulture);
            rxChannelGain = double.Parse(values[2], CultureInfo.InvariantCulture);
            rxCINRatio = double.Parse(values[3], CultureInfo.InvariantCulture);
            rxRsNet = double.Parse(values[4], CultureInfo.InvariantCulture);
        }
    }
}
