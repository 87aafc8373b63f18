using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using allatia.geoDBUtils;

namespace allatia.pathProfile
{
    /// <summary>One point of a path profile.</summary>
    public class ProfilePoint
    {
        public enum Type
        {
            TERRAIN = 0,
            ANT_BOTTOM = 1,
            ANT_TOP = 2,
            BUILDING = 3,
            BldgWallExtra = 4,
            BldgWallNextLoss = 5,
        }

        public double Dst_2Tx_Km;
        public double LatD, LngD;
        /// <summary>1 where a terrain database gave the elevation, else 0.</summary>
        public int kel;
        public int Trn_db_type;
        public double Trn_elev;
        public int Clutter_id;
        public double Clut_ht;
        public int Bld_id;
        public double Bld_ht;
        /// <summary>Height error margin of the databases at the point, m.</summary>
        public double Margin;
        public int idflx;
        public int Ktheta;
        public Type PptType;

        public double Distance_Km { get { return Dst_2Tx_Km; } }

        public int Kclut_ht { get { return (int)Math.Round(Clut_ht); } }

        /// <summary>Top of the point: terrain plus the higher of building and clutter, m.</summary>
        public double Elev { get { return Trn_elev + Math.Max(Bld_ht, Clut_ht); } }
    }

    /// <summary>An obstacle to put into a profile: distance from Tx, height above ground, kind.</summary>
    public class ProfilePointInsert
    {
        public double Dst_2Tx_Km;
        public double Height_m;
        public ProfilePoint.Type PptType;

        public ProfilePointInsert(double dst_2Tx_Km, double height_m, ProfilePoint.Type type)
        {
            Dst_2Tx_Km = dst_2Tx_Km;
            Height_m = height_m;
            PptType = type;
        }
    }

    public class PathProfile_Params
    {
        public double TxLatD, TxLngD, Bearing, Length_Km, Spacing_Km;
        public bool IncludeFractionalTerminalPoint, UseTerrain, UseGroundCover, UseStructures, UseMargins;

        public PathProfile_Params(double txLatD, double txLngD, double bearing, double length_Km, double spacing_Km,
            bool includeFractionalTerminalPoint, bool useTerrain, bool useGroundCover, bool useStructures, bool useMargins)
        {
            TxLatD = txLatD; TxLngD = txLngD; Bearing = bearing; Length_Km = length_Km; Spacing_Km = spacing_Km;
            IncludeFractionalTerminalPoint = includeFractionalTerminalPoint; UseTerrain = useTerrain;
            UseGroundCover = useGroundCover; UseStructures = useStructures; UseMargins = useMargins;
        }
    }

    /// <summary>
    /// Terrain, clutter and building heights at even steps along a great circle from the Tx,
    /// read from the terrain, ground-cover and structure databases; persisted as text.
    /// </summary>
    public class PathProfile : List<ProfilePoint>
    {
        public double TxLatD_WGS84, TxLngD_WGS84, Bearing, Length_Km, Spacing_Km;

        /// <summary>Builds the profile into points (when it is empty) from the databases.</summary>
        public PathProfile(PathProfile_Params p, List<ProfilePoint> points)
        {
            TxLatD_WGS84 = p.TxLatD; TxLngD_WGS84 = p.TxLngD; Bearing = p.Bearing; Length_Km = p.Length_Km; Spacing_Km = p.Spacing_Km;
            if (points.Count == 0)
                Build(p, points);
            AddRange(points);
        }

        /// <summary>Reads a profile written by writePersistText, then puts in the inserts; antenna points are dropped unless keepAntennaPoints.</summary>
        public PathProfile(string fileName, List<ProfilePointInsert> inserts, bool keepAntennaPoints)
        {
            var ci = CultureInfo.InvariantCulture;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                switch (f[0])
                {
                    case "TX": TxLatD_WGS84 = double.Parse(f[1], ci); TxLngD_WGS84 = double.Parse(f[2], ci); break;
                    case "BEARING": Bearing = double.Parse(f[1], ci); break;
                    case "LENGTH_KM": Length_Km = double.Parse(f[1], ci); break;
                    case "SPACING_KM": Spacing_Km = double.Parse(f[1], ci); break;
                    case "PATHPROFILE": case "POINTS": break;
                    default:
                        var pp = new ProfilePoint
                        {
                            Dst_2Tx_Km = double.Parse(f[0], ci), LatD = double.Parse(f[1], ci), LngD = double.Parse(f[2], ci),
                            PptType = (ProfilePoint.Type)Enum.Parse(typeof(ProfilePoint.Type), f[3]),
                            Trn_elev = double.Parse(f[4], ci), Trn_db_type = int.Parse(f[5], ci), kel = int.Parse(f[6], ci),
                            Clutter_id = int.Parse(f[7], ci), Clut_ht = double.Parse(f[8], ci),
                            Bld_id = int.Parse(f[9], ci), Bld_ht = double.Parse(f[10], ci), Margin = double.Parse(f[11], ci),
                            idflx = int.Parse(f[12], ci), Ktheta = int.Parse(f[13], ci),
                        };
                        if (keepAntennaPoints || (pp.PptType != ProfilePoint.Type.ANT_BOTTOM && pp.PptType != ProfilePoint.Type.ANT_TOP))
                            Add(pp);
                        break;
                }
            }
            if (inserts != null)
                Insert(inserts);
        }

        public ProfilePoint LastPoint { get { return this[Count - 1]; } }

        private static void Build(PathProfile_Params p, List<ProfilePoint> points)
        {
            if (p.Spacing_Km <= 0)
                throw new ArgumentException("profile point spacing must be positive");
            int whole = (int)Math.Floor(p.Length_Km / p.Spacing_Km + 1e-9);
            var distances = Enumerable.Range(0, whole + 1).Select(i => i * p.Spacing_Km).ToList();
            if (p.IncludeFractionalTerminalPoint && p.Length_Km - distances[distances.Count - 1] > 1e-9)
                distances.Add(p.Length_Km);
            double margin = p.UseMargins ? terrain.Singleton.TerrainDatabases.terrain_height_error_margin : 0.0;
            foreach (double d in distances)
            {
                var pp = new ProfilePoint { Dst_2Tx_Km = d, Margin = margin };
                geoMap.SphereUtils.GetRemoteLatLng_ALLATIA_Radius(p.TxLatD, p.TxLngD, p.Bearing, d, out pp.LatD, out pp.LngD);
                if (p.UseTerrain)
                {
                    double elev = 0;
                    terrain.TerrainDBType type = terrain.TerrainDBType.None;
                    pp.kel = terrain.Singleton.GetElevation(pp.LatD, pp.LngD, ref elev, ref type) ? 1 : 0;
                    pp.Trn_elev = elev;
                    pp.Trn_db_type = (int)type;
                }
                if (p.UseGroundCover)
                {
                    int code, height;
                    if (groundCover.Singleton.GetGroundcover(pp.LatD, pp.LngD, out code, out height))
                    {
                        pp.Clutter_id = code;
                        pp.Clut_ht = height;
                    }
                }
                if (p.UseStructures)
                {
                    double h;
                    int id;
                    if (features.Singleton.Get_building_height(pp.LatD, pp.LngD, out h, out id))
                    {
                        pp.Bld_id = id;
                        pp.Bld_ht = h;
                        pp.PptType = ProfilePoint.Type.BUILDING;
                    }
                }
                points.Add(pp);
            }
        }

        /// <summary>Puts obstacle points in at their distances: terrain interpolated from the neighbours, the obstacle height as building height.</summary>
        public void Insert(List<ProfilePointInsert> inserts)
        {
            foreach (ProfilePointInsert ins in inserts)
            {
                int i = FindIndex(pp => pp.Dst_2Tx_Km > ins.Dst_2Tx_Km);
                if (i < 0) i = Count;
                ProfilePoint a = this[Math.Max(0, i - 1)], b = this[Math.Min(Count - 1, i)];
                double t = b.Dst_2Tx_Km > a.Dst_2Tx_Km ? (ins.Dst_2Tx_Km - a.Dst_2Tx_Km) / (b.Dst_2Tx_Km - a.Dst_2Tx_Km) : 0;
                Insert(i, new ProfilePoint
                {
                    Dst_2Tx_Km = ins.Dst_2Tx_Km,
                    LatD = a.LatD + t * (b.LatD - a.LatD), LngD = a.LngD + t * (b.LngD - a.LngD),
                    Trn_elev = a.Trn_elev + t * (b.Trn_elev - a.Trn_elev), Trn_db_type = a.Trn_db_type, kel = a.kel,
                    Bld_ht = ins.Height_m, PptType = ins.PptType, Margin = a.Margin,
                });
            }
        }

        public void writePersistText(string fileName)
        {
            var ci = CultureInfo.InvariantCulture;
            var sb = new StringBuilder();
            sb.AppendLine("PATHPROFILE 1");
            sb.AppendLine("TX " + TxLatD_WGS84.ToString("R", ci) + " " + TxLngD_WGS84.ToString("R", ci));
            sb.AppendLine("BEARING " + Bearing.ToString("R", ci));
            sb.AppendLine("LENGTH_KM " + Length_Km.ToString("R", ci));
            sb.AppendLine("SPACING_KM " + Spacing_Km.ToString("R", ci));
            sb.AppendLine("POINTS " + Count);
            foreach (ProfilePoint p in this)
                sb.AppendLine(string.Join(" ", p.Dst_2Tx_Km.ToString("R", ci), p.LatD.ToString("R", ci), p.LngD.ToString("R", ci), p.PptType,
                    p.Trn_elev.ToString("R", ci), p.Trn_db_type, p.kel, p.Clutter_id, p.Clut_ht.ToString("R", ci), p.Bld_id,
                    p.Bld_ht.ToString("R", ci), p.Margin.ToString("R", ci), p.idflx, p.Ktheta));
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Directory.CreateDirectory(dir);
            File.WriteAllText(fileName, sb.ToString());
        }

        /// <summary>The runs of consecutive points inside one building: id, first and last distance (km), height.</summary>
        public List<string> PrimaryCrossingDescs()
        {
            var list = new List<string>();
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Bld_id <= 0)
                    continue;
                int j = i;
                while (j + 1 < Count && this[j + 1].Bld_id == this[i].Bld_id)
                    j++;
                list.Add(string.Format(CultureInfo.InvariantCulture, "building {0}: {1:F4} km to {2:F4} km, height {3:F1} m", this[i].Bld_id, this[i].Dst_2Tx_Km, this[j].Dst_2Tx_Km, this[i].Bld_ht));
                i = j;
            }
            return list;
        }
    }

    /// <summary>A profile with the receiver at its end.</summary>
    public class PathProfileAndRxLoc
    {
        public double RxLatD, RxLngD, RxHt_m;
        public RemoteHeight.Type RxHeightType;
        public PathProfile Profile;

        public PathProfileAndRxLoc(double rxLatD, double rxLngD, RemoteHeight.Type rxHeightType, double rxHt_m, PathProfile profile)
        {
            RxLatD = rxLatD; RxLngD = rxLngD; RxHeightType = rxHeightType; RxHt_m = rxHt_m; Profile = profile;
        }
    }

    /// <summary>The profile the native side asks for, one at a time.</summary>
    public static class Singleton
    {
        private static PathProfile profile;

        public static bool IsInitialized { get { return profile != null; } }

        public static int Count { get { return profile == null ? 0 : profile.Count; } }

        public static void New_PathProfile(double latD, double lngD, double bearing, double length_Km, double spacing_Km,
            bool includeFractionalTerminalPoint, bool useTerrain, bool useGroundCover, bool useStructures, bool useMargins)
        {
            profile = new PathProfile(new PathProfile_Params(latD, lngD, bearing, length_Km, spacing_Km,
                includeFractionalTerminalPoint, useTerrain, useGroundCover, useStructures, useMargins), new List<ProfilePoint>());
        }

        /// <summary>Point by its number counted from 1 (the Fortran caller's convention).</summary>
        public static ProfilePoint GetItem(int index)
        {
            if (profile == null)
                throw new InvalidOperationException("no path profile made");
            if (index < 1 || index > profile.Count)
                throw new ArgumentOutOfRangeException("index", index, "profile points run from 1 to " + profile.Count);
            return profile[index - 1];
        }

        /// <summary>Writes the building crossings of the profile, one line each.</summary>
        public static void WritePrimaryCrossingDescs(string fileName)
        {
            if (profile == null)
                throw new InvalidOperationException("no path profile made");
            File.WriteAllLines(fileName.Trim(), profile.PrimaryCrossingDescs());
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            if (profile == null)
                sb.AppendLine("No profile.");
            else
            {
                sb.AppendLine("From " + profile.TxLatD_WGS84 + ", " + profile.TxLngD_WGS84 + " bearing " + profile.Bearing + " length " + profile.Length_Km + " km");
                sb.AppendLine("Points: " + profile.Count + " every " + profile.Spacing_Km + " km");
            }
            projectUtils.StatusWindow.Show("Path profile", sb.ToString());
        }
    }

    /// <summary>The terrain profile of a link study, written as the link's .link file.</summary>
    public static class LinkStudyTrn
    {
        /// <summary>
        /// Builds the Tx-to-Rx profile (terrain always, ground cover and structures as asked, the
        /// last point exactly at the Rx when replaceEndPoint) and writes it to
        /// projectDir\trn\txId-rxId.link.
        /// </summary>
        public static PathProfile Run(string projectDir, double txLatD, double txLngD, string txId, double rxLatD, double rxLngD, string rxId,
            double spacing_Km, bool replaceEndPoint, bool useGroundCover, bool useStructures, bool p452, gcvrAttn.GcvrAttnTable gcvrAttnTable, out bool useStrDB)
        {
            double bearing, dist;
            geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(txLatD, txLngD, rxLatD, rxLngD, out bearing, out dist);
            useStrDB = useStructures && features.Singleton.IsInitialized;
            var profile = new PathProfile(new PathProfile_Params(txLatD, txLngD, bearing, dist, spacing_Km, replaceEndPoint, true,
                useGroundCover && gcvrAttnTable != null, useStrDB, false), new List<ProfilePoint>());
            profile.writePersistText(Path.Combine(projectDir, "trn", txId + "-" + rxId + ".link"));
            return profile;
        }
    }
}
