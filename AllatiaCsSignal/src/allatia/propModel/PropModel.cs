using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using allatia.enums;
using allatia.geoDBUtils;
using allatia.pathProfile;
using allatia.propBasics;
using allatia.propBasics.ext;
using allatia.propModel.modelers;

namespace allatia.propModel
{
    /// <summary>A transmitter as the models see it.</summary>
    public class TxSpec
    {
        public double txLat, txLng;
        /// <summary>Ground elevation of the site, m AMSL.</summary>
        public double txSiteElev;
        /// <summary>Antenna height above the site, m.</summary>
        public double txHt;
        public double maxDist_Km;
        public double freqMhz;
        public PolarizationAxisType polarization;

        public TxSpec(double txLat, double txLng, double txSiteElev, double txHt, double maxDist_Km, double freqMhz, PolarizationAxisType polarization)
        {
            this.txLat = txLat; this.txLng = txLng; this.txSiteElev = txSiteElev; this.txHt = txHt;
            this.maxDist_Km = maxDist_Km; this.freqMhz = freqMhz; this.polarization = polarization;
        }

        public void bearingAndDistance_ALLATIA_Radius(double rxLat, double rxLng, out double bearing, out double dist_Km)
        {
            geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(txLat, txLng, rxLat, rxLng, out bearing, out dist_Km);
        }
    }

    /// <summary>A propagation group: the model and the databases it uses.</summary>
    public class PropGroup
    {
        public readonly int id;
        public PropModelType propModelType;
        /// <summary>Effective earth radius factor k.</summary>
        public double xk = 4.0 / 3.0;
        public bool ky_use_gcvrDB;
        public bool ky_use_strtDB;
        public HataEnvironmentType hataEnvironment = HataEnvironmentType.URBAN;

        public PropGroup(int id, PropModelType propModelType)
        {
            this.id = id;
            this.propModelType = propModelType;
        }

        public bool useGroundCoverDB()
        {
            return ky_use_gcvrDB;
        }

        /// <summary>CRC of the group's settings, keying cached results.</summary>
        public uint crc32
        {
            get { return Crc32.OfString(id + "|" + (int)propModelType + "|" + xk.ToString("R") + "|" + ky_use_gcvrDB + "|" + ky_use_strtDB + "|" + (int)hataEnvironment); }
        }
    }

    /// <summary>The propagation groups of the project, by number.</summary>
    public static class Singleton_PropGroup
    {
        private static readonly SortedDictionary<int, PropGroup> groups = new SortedDictionary<int, PropGroup>();

        public static void Add(PropGroup group)
        {
            groups[group.id] = group;
        }

        public static PropGroup Get(int id)
        {
            PropGroup g;
            if (!groups.TryGetValue(id, out g))
                throw new KeyNotFoundException("propagation group " + id + " is not defined");
            return g;
        }

        public static void Clear()
        {
            groups.Clear();
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            foreach (PropGroup g in groups.Values)
                sb.AppendLine(g.id + ": " + g.propModelType + ", k=" + g.xk.ToString("F3") + ", ground cover " + g.ky_use_gcvrDB + ", structures " + g.ky_use_strtDB);
            if (groups.Count == 0)
                sb.AppendLine("No propagation groups.");
            projectUtils.StatusWindow.Show("Propagation groups", sb.ToString());
        }
    }

    /// <summary>Model-wide settings the native side passes in.</summary>
    public static class Singleton
    {
        public static double WI_BuildingHeight_m = 15, WI_RoadWidth_m = 20, WI_BuildingSeparation_m = 40, WI_RoadOrientation_deg = 90;
        public static Walfisch_Ikegami.EnvironType WI_Environ = Walfisch_Ikegami.EnvironType.MEDIUM_CITY_SUBURBAN;
        public static string PathlossSurfaceSiteIndex = "";

        public static void Init_Walfisch_Ikegami_Extras(double buildingHeight_m, double roadWidth_m, double buildingSeparation_m, double roadOrientation_deg, Walfisch_Ikegami.EnvironType environ)
        {
            WI_BuildingHeight_m = buildingHeight_m; WI_RoadWidth_m = roadWidth_m; WI_BuildingSeparation_m = buildingSeparation_m;
            WI_RoadOrientation_deg = roadOrientation_deg; WI_Environ = environ;
        }

        /// <summary>Names the site whose path-loss surface the surface model reads.</summary>
        public static void Init_Prop_PathlossSurfaceModel(string siteIndex)
        {
            PathlossSurfaceSiteIndex = siteIndex.Trim();
        }

        public static void StatusDisplay()
        {
            projectUtils.StatusWindow.Show("Propagation model",
                "Walfisch-Ikegami: roof " + WI_BuildingHeight_m + " m, road " + WI_RoadWidth_m + " m, separation " + WI_BuildingSeparation_m
                + " m, orientation " + WI_RoadOrientation_deg + " deg, " + WI_Environ + Environment.NewLine
                + "Path-loss surface site: " + PathlossSurfaceSiteIndex);
        }
    }

    public enum Pathloss_Mode
    {
        PathLoss,
    }

    public class Pathloss_Request
    {
        public Pathloss_Mode mode;
        public PathProfileAndRxLoc pathProfileAndRxLoc;
    }

    /// <summary>A point that intrudes on the first Fresnel zone, with its knife-edge loss.</summary>
    public class Obstacle
    {
        public double dst2Tx_Km;
        public double elev_m;
        public double lossDB;
    }

    public class Pathloss_Response
    {
        public double DstTx2Rx_Km;
        public double Tx_elev_angD;
        /// <summary>Path loss in excess of free space, dB.</summary>
        public double Xpl;
        public double Pathloss_dB;
        public double Clutter_loss;
        /// <summary>Gaseous absorption, dB (not modelled: 0).</summary>
        public double Atm_absorbtion_loss;
        /// <summary>Smallest clearance of the ray over the profile in first-Fresnel-zone radii.</summary>
        public double Fresnel_zone_clearance;
        /// <summary>Obstacle 0 is the transmitter end; the rest intrude on the first Fresnel zone.</summary>
        public readonly List<Obstacle> Obstacles = new List<Obstacle>();

        public int ObstacleCount { get { return Obstacles.Count; } }

        public Obstacle this[int i] { get { return Obstacles[i]; } }
    }

    /// <summary>
    /// Path loss from one transmitter by its group's model over the profile to the receiver:
    /// the model's median loss (free space, Okumura-Hata, COST 231-Hata, Walfisch-Ikegami), plus
    /// for free space the knife-edge loss of the main obstacle, plus the ground-cover
    /// attenuation at the receiver when the group uses ground cover.
    /// </summary>
    public class PropModel
    {
        private const double EarthRadius_Km = geoMap.SphereUtils.ALLATIA_Radius_Km;
        public readonly PropGroup propGroup;
        public readonly TxSpec txSpec;
        public readonly double spacing_Km;
        public readonly bool hillyTerrain, tropicalClimate;

        public PropModel(int propGroupId, TxSpec txSpec, double spacing_Km, bool hillyTerrain, bool tropicalClimate = false)
        {
            propGroup = Singleton_PropGroup.Get(propGroupId);
            if (!propGroup.propModelType.supportedByAllatiaCsSignal())
                throw new NotSupportedException("propagation model " + propGroup.propModelType + " is not computed by this library");
            this.txSpec = txSpec;
            this.spacing_Km = spacing_Km;
            this.hillyTerrain = hillyTerrain;
            this.tropicalClimate = tropicalClimate;
        }

        public double freeSpacePathloss_Km(double dist_Km)
        {
            return Utils.FreeSpacePathloss_Mhz_Km(txSpec.freqMhz, dist_Km);
        }

        /// <summary>Loss to a receiver; gives the distance (km), azimuth from the Tx (deg), path loss (dB) and Fresnel clearance.</summary>
        public Pathloss_Response calc_pathloss(double rxLat, double rxLng, RemoteHeight.Type rxHtType, double rxHt_m,
            ref double dist_Km, ref double azimuth, ref double pathLoss_dB, ref double fresnelClearance)
        {
            double bearing, dist;
            txSpec.bearingAndDistance_ALLATIA_Radius(rxLat, rxLng, out bearing, out dist);
            var profile = new PathProfile(new PathProfile_Params(txSpec.txLat, txSpec.txLng, bearing, dist, Math.Min(spacing_Km, Math.Max(dist, 1e-6)),
                true, true, propGroup.ky_use_gcvrDB, propGroup.ky_use_strtDB, false), new List<ProfilePoint>());
            Pathloss_Request request;
            Pathloss_Response response;
            calc_pathloss(Pathloss_Mode.PathLoss, new PathProfileAndRxLoc(rxLat, rxLng, rxHtType, rxHt_m, profile), out request, out response);
            dist_Km = dist;
            azimuth = bearing;
            pathLoss_dB = response.Pathloss_dB;
            fresnelClearance = response.Fresnel_zone_clearance;
            return response;
        }

        public void calc_pathloss(Pathloss_Mode mode, PathProfileAndRxLoc rx, out Pathloss_Request request, out Pathloss_Response response)
        {
            request = new Pathloss_Request { mode = mode, pathProfileAndRxLoc = rx };
            PathProfile p = rx.Profile;
            double f = txSpec.freqMhz, lambda = 299.792458 / f, k = propGroup.xk;
            double d = Math.Max(p.LastPoint.Dst_2Tx_Km, 1e-6);
            double txTop = txSpec.txSiteElev + txSpec.txHt;
            double rxGround = p.LastPoint.Trn_elev;
            double rxTop;
            switch (rx.RxHeightType)
            {
                case RemoteHeight.Type.AMSL: rxTop = rx.RxHt_m; break;
                case RemoteHeight.Type.HAAT: rxTop = p.Average(pp => pp.Trn_elev) + rx.RxHt_m; break;
                default: rxTop = rxGround + rx.RxHt_m; break;
            }
            double rxAgl = Math.Max(rxTop - rxGround, 1.0);
            response = new Pathloss_Response { DstTx2Rx_Km = d };
            response.Tx_elev_angD = Utils.GetAngleOfElevationInRads(txTop, rxTop, d, 2 * k * EarthRadius_Km) * 180 / Math.PI;
            response.Obstacles.Add(new Obstacle { dst2Tx_Km = 0, elev_m = txTop, lossDB = 0 });

            double clearance = double.MaxValue, worstV = double.MinValue, worstLoss = 0;
            foreach (ProfilePoint pt in p)
            {
                double d1 = pt.Dst_2Tx_Km, d2 = d - d1;
                if (d1 <= 0 || d2 <= 0)
                    continue;
                double bulge = d1 * d2 * 1000.0 / (2 * k * EarthRadius_Km);
                double ray = txTop + (rxTop - txTop) * d1 / d;
                double h = pt.Elev + bulge - ray;
                double r1 = Math.Sqrt(lambda * d1 * d2 * 1000.0 / d);
                clearance = Math.Min(clearance, -h / r1);
                double v = h * Math.Sqrt(2.0 / lambda * d / (d1 * d2 * 1000.0));
                if (v > -0.78)
                {
                    double j = 6.9 + 20 * Math.Log10(Math.Sqrt((v - 0.1) * (v - 0.1) + 1) + v - 0.1);
                    response.Obstacles.Add(new Obstacle { dst2Tx_Km = d1, elev_m = pt.Elev, lossDB = j });
                    if (v > worstV) { worstV = v; worstLoss = j; }
                }
            }
            response.Fresnel_zone_clearance = clearance == double.MaxValue ? 99.9 : Math.Min(99.9, clearance);

            double median;
            switch (propGroup.propModelType)
            {
                case PropModelType.PMT_OKUMURA_HATA:
                case PropModelType.PMT_COST_231_HATA:
                    median = Hata.Loss(propGroup.propModelType, f, d, Math.Max(txSpec.txHt, 1.0), rxAgl, propGroup.hataEnvironment);
                    break;
                case PropModelType.PMT_WALFISCH_IKEGAMI:
                    median = Walfisch_Ikegami.Loss(f, d, txSpec.txHt, rxAgl, Singleton.WI_BuildingHeight_m, Singleton.WI_RoadWidth_m,
                        Singleton.WI_BuildingSeparation_m, Singleton.WI_RoadOrientation_deg, Singleton.WI_Environ);
                    break;
                default:
                    median = freeSpacePathloss_Km(d) + worstLoss;
                    break;
            }
            if (propGroup.ky_use_gcvrDB && gcvrAttn.Singleton.GcvrAttnTable != null && p.LastPoint.Clutter_id > 0
                && gcvrAttn.Singleton.ValidGcvrCode(p.LastPoint.Clutter_id, false))
            {
                if (gcvrAttn.Singleton.GcvrAttnTable.LoadedFreqMhz != f)
                    gcvrAttn.Singleton.Load_gc_attn_for_freq(f);
                response.Clutter_loss = gcvrAttn.Singleton.GetAttnForClutterID(p.LastPoint.Clutter_id);
            }
            response.Pathloss_dB = median + response.Clutter_loss;
            response.Xpl = response.Pathloss_dB - freeSpacePathloss_Km(d);
        }
    }
}
