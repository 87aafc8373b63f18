using System;
using System.Collections.Generic;

namespace allatia.geoMap
{
    /// <summary>Reference ellipsoid radii.</summary>
    public class Spheroid
    {
        public const double WGS84_MajorRadius_m = 6378137.0;
        public const double WGS84_MinorRadius_m = 6356752.314245179;
        public static readonly Spheroid WGS84 = new Spheroid(WGS84_MajorRadius_m, WGS84_MinorRadius_m);

        public readonly double majorRadius_m;
        public readonly double minorRadius_m;

        public Spheroid(double majorRadius_m, double minorRadius_m)
        {
            this.majorRadius_m = majorRadius_m;
            this.minorRadius_m = minorRadius_m;
        }

        public static Spheroid FromFlattening(double majorRadius_m, double inverseFlattening)
        {
            return new Spheroid(majorRadius_m, majorRadius_m * (1.0 - 1.0 / inverseFlattening));
        }
    }

    /// <summary>
    /// A geodetic datum: an ellipsoid and the seven-parameter (Helmert, position vector) shift
    /// that takes WGS84 geocentric coordinates to this datum's.
    /// </summary>
    public class Datum
    {
        public static readonly Datum WGS84Datum = new Datum("WGS84", Spheroid.WGS84, 0, 0, 0, 0, 0, 0, 0);

        public readonly string name;
        public readonly Spheroid spheroid;
        private readonly double tx, ty, tz, rx, ry, rz, s;

        /// <param name="tx">shift WGS84 → this datum, metres</param>
        /// <param name="rxSec">rotations in arc-seconds</param>
        /// <param name="sPpm">scale in parts per million</param>
        public Datum(string name, Spheroid spheroid, double tx, double ty, double tz, double rxSec, double rySec, double rzSec, double sPpm)
        {
            this.name = name;
            this.spheroid = spheroid;
            this.tx = tx; this.ty = ty; this.tz = tz;
            const double secToRad = Math.PI / (180.0 * 3600.0);
            rx = rxSec * secToRad; ry = rySec * secToRad; rz = rzSec * secToRad;
            s = sPpm * 1e-6;
        }

        public double majorRadius_m { get { return spheroid.majorRadius_m; } }
        public double minorRadius_m { get { return spheroid.minorRadius_m; } }

        public void convertFromWGS84(double latWGS84, double lngWGS84, out double lat, out double lng)
        {
            double alt = 0;
            lat = 0; lng = 0;
            convertFromWGS84(latWGS84, lngWGS84, 0, ref lat, ref lng, ref alt);
        }

        public void convertFromWGS84(double latWGS84, double lngWGS84, double altWGS84, ref double lat, ref double lng, ref double alt)
        {
            double x, y, z;
            ToGeocentric(Spheroid.WGS84, latWGS84, lngWGS84, altWGS84, out x, out y, out z);
            double x2 = tx + (1 + s) * (x - rz * y + ry * z);
            double y2 = ty + (1 + s) * (rz * x + y - rx * z);
            double z2 = tz + (1 + s) * (-ry * x + rx * y + z);
            FromGeocentric(spheroid, x2, y2, z2, out lat, out lng, out alt);
        }

        public void convertToWGS84(double lat, double lng, ref double latWGS84, ref double lngWGS84)
        {
            double alt = 0;
            convertToWGS84(lat, lng, 0, out latWGS84, out lngWGS84, out alt);
        }

        public void convertToWGS84(double lat, double lng, double alt, out double latWGS84, out double lngWGS84, out double altWGS84)
        {
            double x, y, z;
            ToGeocentric(spheroid, lat, lng, alt, out x, out y, out z);
            // Inverse of the small-angle Helmert shift.
            x = (x - tx) / (1 + s); y = (y - ty) / (1 + s); z = (z - tz) / (1 + s);
            double x2 = x + rz * y - ry * z;
            double y2 = -rz * x + y + rx * z;
            double z2 = ry * x - rx * y + z;
            FromGeocentric(Spheroid.WGS84, x2, y2, z2, out latWGS84, out lngWGS84, out altWGS84);
        }

        /// <summary>The point distKm away from (lat, lng) along the initial bearing (degrees from north), on this ellipsoid (Vincenty's direct formula).</summary>
        public void getEndPointLatLng(double lat, double lng, double bearingDeg, double distKm, out double endLat, out double endLng)
        {
            double a = spheroid.majorRadius_m, b = spheroid.minorRadius_m, f = (a - b) / a;
            double alpha1 = bearingDeg * Math.PI / 180.0, s = distKm * 1000.0;
            double sinA1 = Math.Sin(alpha1), cosA1 = Math.Cos(alpha1);
            double tanU1 = (1 - f) * Math.Tan(lat * Math.PI / 180.0), cosU1 = 1 / Math.Sqrt(1 + tanU1 * tanU1), sinU1 = tanU1 * cosU1;
            double sigma1 = Math.Atan2(tanU1, cosA1);
            double sinAlpha = cosU1 * sinA1, cosSqAlpha = 1 - sinAlpha * sinAlpha;
            double uSq = cosSqAlpha * (a * a - b * b) / (b * b);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double sigma = s / (b * A), sigmaP, cos2SigmaM, sinSigma, cosSigma;
            int iter = 0;
            do
            {
                cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
                sinSigma = Math.Sin(sigma); cosSigma = Math.Cos(sigma);
                double dSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
                sigmaP = sigma;
                sigma = s / (b * A) + dSigma;
            } while (Math.Abs(sigma - sigmaP) > 1e-12 && ++iter < 200);
            cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
            sinSigma = Math.Sin(sigma); cosSigma = Math.Cos(sigma);
            double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosA1;
            double lat2 = Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosA1, (1 - f) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
            double lambda = Math.Atan2(sinSigma * sinA1, cosU1 * cosSigma - sinU1 * sinSigma * cosA1);
            double C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
            double L = lambda - (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            endLat = lat2 * 180.0 / Math.PI;
            endLng = lng + L * 180.0 / Math.PI;
            if (endLng > 180) endLng -= 360; else if (endLng < -180) endLng += 360;
        }

        internal static void ToGeocentric(Spheroid sp, double latD, double lngD, double h, out double x, out double y, out double z)
        {
            double a = sp.majorRadius_m, b = sp.minorRadius_m, e2 = 1 - b * b / (a * a);
            double lat = latD * Math.PI / 180, lng = lngD * Math.PI / 180;
            double n = a / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
            x = (n + h) * Math.Cos(lat) * Math.Cos(lng);
            y = (n + h) * Math.Cos(lat) * Math.Sin(lng);
            z = (n * (1 - e2) + h) * Math.Sin(lat);
        }

        internal static void FromGeocentric(Spheroid sp, double x, double y, double z, out double latD, out double lngD, out double h)
        {
            double a = sp.majorRadius_m, b = sp.minorRadius_m, e2 = 1 - b * b / (a * a);
            double p = Math.Sqrt(x * x + y * y);
            double lat = Math.Atan2(z, p * (1 - e2)), n = a;
            for (int i = 0; i < 10; i++)
            {
                n = a / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
                lat = Math.Atan2(z + e2 * n * Math.Sin(lat), p);
            }
            h = p / Math.Cos(lat) - n;
            latD = lat * 180 / Math.PI;
            lngD = Math.Atan2(y, x) * 180 / Math.PI;
        }
    }

    /// <summary>The datums a project can name, by name.</summary>
    public static class DatumTable
    {
        private static readonly Dictionary<string, Datum> table = new Dictionary<string, Datum>(StringComparer.OrdinalIgnoreCase)
        {
            { "WGS84", Datum.WGS84Datum },
            { "NAD83", new Datum("NAD83", Spheroid.FromFlattening(6378137.0, 298.257222101), 0, 0, 0, 0, 0, 0, 0) },
            { "NAD27", new Datum("NAD27", Spheroid.FromFlattening(6378206.4, 294.9786982), 8, -160, -176, 0, 0, 0, 0) },
            { "OSGB36", new Datum("OSGB36", Spheroid.FromFlattening(6377563.396, 299.3249646), -446.448, 125.157, -542.060, -0.1502, -0.2470, -0.8421, 20.4894) },
            { "AGD66", new Datum("AGD66", Spheroid.FromFlattening(6378160.0, 298.25), 133, 48, -148, 0, 0, 0, 0) },
            { "ED50", new Datum("ED50", Spheroid.FromFlattening(6378388.0, 297.0), 87, 98, 121, 0, 0, 0, 0) },
        };

        public static bool TryGetValue(string name, out Datum datum)
        {
            datum = null;
            return name != null && table.TryGetValue(name, out datum);
        }

        public static IEnumerable<string> Names { get { return table.Keys; } }
    }
}
