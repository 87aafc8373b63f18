using System;
using allatia.geoMap.projections;
using allatia.math;

namespace allatia.geoMap.blockProjections
{
    /// <summary>
    /// Universal transverse Mercator on a datum's ellipsoid: 6-degree zones, false easting
    /// 500 km, no false northing (southern northings are negative).
    /// </summary>
    public class UTM
    {
        /// <summary>The fixed datum the Fortran engine's UTM conversions use (WGS84).</summary>
        public static readonly Datum Fortran_cd_conv_UTM_datum = Datum.WGS84Datum;

        private readonly Datum datum;
        private readonly double scale;

        public UTM(Datum datum, double scaleFactor)
        {
            this.datum = datum;
            scale = scaleFactor;
        }

        internal static int ZoneOf(double lngD)
        {
            int zone = (int)Math.Floor((lngD + 180.0) / 6.0) + 1;
            return Math.Max(1, Math.Min(60, zone));
        }

        internal TransverseMercator ZoneProjection(int zone, double falseNorthing)
        {
            return new TransverseMercator(datum.majorRadius_m, datum.minorRadius_m, scale, AngleUnitType.angleInDegrees,
                zone * 6.0 - 183.0, 0.0, 500000.0, falseNorthing);
        }

        /// <summary>Zone, easting and northing of a point given on this UTM's datum.</summary>
        public void latDLngDToxy(double latD, double lngD, ref int zone, ref double x, ref double y)
        {
            zone = ZoneOf(lngD);
            ZoneProjection(zone, 0.0).latDLngD2xy(latD, lngD, out x, out y);
        }

        public void xyToLatDLngD(int zone, double x, double y, ref double latD, ref double lngD)
        {
            ZoneProjection(Math.Abs(zone), 0.0).xy2LatDLngD(x, y, ref latD, ref lngD);
        }
    }

    /// <summary>Australian Map Grid 1966: UTM zones on the AGD66 (ANS) ellipsoid, negative zone numbers south of the equator with the 10 000 km false northing.</summary>
    public static class AustraliaMapGrid66
    {
        public static readonly Datum Datum = new Datum("AGD66", Spheroid.FromFlattening(6378160.0, 298.25), 133, 48, -148, 0, 0, 0, 0);
        private static readonly UTM grid = new UTM(Datum, 0.9996);

        public static void latDLngDToxy(double latD, double lngD, ref int zone, ref double easting, ref double northing)
        {
            int z = UTM.ZoneOf(lngD);
            grid.ZoneProjection(z, latD < 0 ? 10000000.0 : 0.0).latDLngD2xy(latD, lngD, out easting, out northing);
            zone = latD < 0 ? -z : z;
        }

        public static void xyToLatDLngD(int zone, double easting, double northing, ref double latD, ref double lngD)
        {
            grid.ZoneProjection(Math.Abs(zone), zone < 0 ? 10000000.0 : 0.0).xy2LatDLngD(easting, northing, ref latD, ref lngD);
        }
    }

    /// <summary>Ordnance Survey National Grid of Great Britain (OSGB36, Airy 1830) with its two-letter 100 km squares.</summary>
    public static class UK_NationalGrid
    {
        public static readonly Datum Datum_OSGS36 = new Datum("OSGB36", Spheroid.FromFlattening(6377563.396, 299.3249646), -446.448, 125.157, -542.060, -0.1502, -0.2470, -0.8421, 20.4894);
        private static readonly TransverseMercator grid = new TransverseMercator(6377563.396, 6356256.909, 0.9996012717, AngleUnitType.angleInDegrees, -2.0, 49.0, 400000.0, -100000.0);
        private const string Letters = "ABCDEFGHJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Easting/northing of an OSGB36 point, its 100 km square letters and the offsets inside
        /// the square; false outside the grid (0-700 km east, 0-1300 km north).
        /// </summary>
        public static bool TryLatLngToUK(double latD, double lngD, ref double easting, ref double northing, ref string square, ref double x, ref double y)
        {
            double e, n;
            grid.latDLngD2xy(latD, lngD, out e, out n);
            easting = e; northing = n;
            if (e < 0 || e >= 700000 || n < 0 || n >= 1300000)
                return false;
            int e100 = (int)(e / 100000), n100 = (int)(n / 100000);
            int l1 = (19 - n100) - (19 - n100) % 5 + (e100 + 10) / 5;
            int l2 = (19 - n100) * 5 % 25 + e100 % 5;
            square = "" + Letters[l1] + Letters[l2];
            x = e - e100 * 100000.0;
            y = n - n100 * 100000.0;
            return true;
        }

        public static bool TryUKToLatLng(string square, double x, double y, ref double latD, ref double lngD)
        {
            if (square == null || square.Trim().Length != 2)
                return false;
            int l1 = Letters.IndexOf(char.ToUpperInvariant(square.Trim()[0])), l2 = Letters.IndexOf(char.ToUpperInvariant(square.Trim()[1]));
            if (l1 < 0 || l2 < 0)
                return false;
            int e100 = ((l1 - 2) % 5) * 5 + l2 % 5;
            int n100 = 19 - (l1 / 5) * 5 - l2 / 5;
            grid.xy2LatDLngD(e100 * 100000.0 + x, n100 * 100000.0 + y, ref latD, ref lngD);
            return true;
        }
    }
}
