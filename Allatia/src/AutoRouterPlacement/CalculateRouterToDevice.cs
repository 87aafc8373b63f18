using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using AMeshModel;
using ALLATIA.Geo.LatLng;

namespace AutoRouterPlacement
{
    /// <summary>
    /// The signal matrix of candidate routers (sites) to devices (CPEs): for each router, the
    /// devices it reaches within range and how far above the receive threshold each one is.
    /// </summary>
    class CalculateRouterToDevice
    {
        public enum SolutionType { RPMA, CLUSTER, CAPACITY, PARTIAL_COVERAGE, EXACT_NUMBER, EXACT_NUMBER_RSSI };

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int GetTemplateSectorEssentials(int templateIndex, int sectorIndex, StringBuilder antPat
            , ref double frequency, ref double height, ref double power_dbm, ref double rec_noise_dbm
            , ref double rec_gain, ref double azimuth, ref double beam_tilt, ref double beam_tilt_az
            , ref int propMethod, ref double spacing, ref double rangeKM, ref double xLoss
            , ref double requiredCin, ref double cost, ref int addBuildingHeight);

        public List<TowerProxy> candidateSites;
        public List<CPEForLeveling> cpeList;
        /// <summary>
        /// Per router: device index to dB above the threshold, for the devices it reaches.
        /// </summary>
        public Dictionary<int, double>[] TXCPEThreshold;

        public int TXCount { get { return candidateSites.Count; } }
        public int CPECount { get { return cpeList.Count; } }

        /// <summary>
        /// Signal at a device = router power + device gain - device loss - router extra loss -
        /// path loss; a device is reached when that is at least threshold_dbm and it lies within
        /// maxRangeKM.
        /// </summary>
        public CalculateRouterToDevice(List<TowerProxy> sites, List<CPEForLeveling> cpes, TowerTemplate router,
            Propagation prop, double threshold_dbm, double maxRangeKM)
        {
            candidateSites = sites;
            cpeList = cpes;
            TXCPEThreshold = new Dictionary<int, double>[sites.Count];
            System.Threading.Tasks.Parallel.For(0, sites.Count, tx =>
            {
                Dictionary<int, double> reached = new Dictionary<int, double>();
                TowerProxy site = sites[tx];
                for (int c = 0; c < cpes.Count; c++)
                {
                    CPEForLeveling cpe = cpes[c];
                    LatLongPt pt = cpe.getAsLatLongPt();
                    double d = Math.Max(0.001, Bearing.getDistance(site, pt));
                    if (d > maxRangeKM) continue;
                    double pathLoss;
                    if (prop.prop_model == Propagation.propModel.FromExternal)
                    {
                        float fzc;
                        pathLoss = Propagation.CalculateSimplePathLossWrapper(site, (float)site.height, pt, (float)cpe.height,
                            (float)router.Frequency, prop.propGroup, (float)(d + 0.1), (float)prop.GetPassThruSpacingKM(), out fzc);
                    }
                    else
                    {
                        pathLoss = 20 * Math.Log10(d) + 20 * Math.Log10(router.Frequency) + 32.45;
                    }
                    double above = router.Power_dbm + cpe.gain - cpe.loss - router.ExtraLoss - pathLoss - threshold_dbm;
                    if (above >= 0) reached[c] = above;
                }
                TXCPEThreshold[tx] = reached;
            });
        }

        public bool gettheBoolRay(int tx, int cpe) { return TXCPEThreshold[tx].ContainsKey(cpe); }

        /// <summary>
        /// dB above the threshold, or double.NegativeInfinity when the router does not reach the
        /// device.
        /// </summary>
        public double getAboveThreshold2D(int tx, int cpe)
        {
            double v;
            return TXCPEThreshold[tx].TryGetValue(cpe, out v) ? v : double.NegativeInfinity;
        }

        public HashSet<int> getCPEsforTx(int tx) { return new HashSet<int>(TXCPEThreshold[tx].Keys); }

        public HashSet<int> getCPESetforTx(int tx) { return getCPEsforTx(tx); }

        /// <summary>
        /// Per router, its devices as (dB above threshold, device index), weakest first.
        /// </summary>
        public List<List<KeyValuePair<double, int>>> getTxCpeAboveThresholdSorted()
        {
            List<List<KeyValuePair<double, int>>> all = new List<List<KeyValuePair<double, int>>>();
            foreach (Dictionary<int, double> d in TXCPEThreshold)
            {
                all.Add(d.Select(kv => new KeyValuePair<double, int>(kv.Value, kv.Key)).OrderBy(kv => kv.Key).ToList());
            }
            return all;
        }

        /// <summary>
        /// The towers or poles of a database file, numbered in file order.
        /// </summary>
        public static List<TowerProxy> ReadTowersFromDatabaseFile(string path)
        {
            List<TowerProxy> towers;
            string message;
            TowerProxy.ReadPoleFile(path, out towers, out message);
            for (int i = 0; i < towers.Count; i++) towers[i].Index = i;
            return towers;
        }

        /// <summary>
        /// The sectors of the host's transmitter template number templateIndex.
        /// </summary>
        public static TowerTemplate GetSectorTemplate(int templateIndex)
        {
            TowerTemplate tt = new TowerTemplate();
            for (int s = 0; ; s++)
            {
                sectorTemplate st = new sectorTemplate();
                StringBuilder antPat = new StringBuilder(512);
                int addBuilding = 0;
                int ok = GetTemplateSectorEssentials(templateIndex, s, antPat, ref st.frequency, ref st.height, ref st.power_dbm,
                    ref st.rx_max_noise_dbm, ref st.rec_gain, ref st.azimuth, ref st.beam_tilt, ref st.beam_tilt_az,
                    ref st.propModel, ref st.spacing, ref st.rangeKM, ref st.xtraLoss, ref st.requiredCIN, ref st.cost, ref addBuilding);
                if (ok != 0) break;
                st.antPat = antPat.ToString();
                st.addBuildingHeight = addBuilding != 0;
                tt.inner_.Add(st);
            }
            return tt;
        }

        public static bool DoesTemplateUseBuldingHeight(int templateIndex)
        {
            return GetSectorTemplate(templateIndex).UseBuildingHeight();
        }
    }
}
