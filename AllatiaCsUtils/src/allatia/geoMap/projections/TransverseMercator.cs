using System;
using allatia.math;

namespace allatia.geoMap.projections
{
    /// <summary>Ellipsoidal transverse Mercator (Snyder's series), origin in degrees.</summary>
    public class TransverseMercator : Projection
    {
        private readonly double a, b, k0, lng0, lat0, falseEasting, falseNorthing, e2, ep2, m0;
        public readonly AngleUnitType angleUnit;

        public TransverseMercator(double majorRadius_m, double minorRadius_m, double scaleFactor, AngleUnitType angleUnit,
            double originLngAng, double originLatAng, double falseEasting, double falseNorthing)
        {
            a = majorRadius_m; b = minorRadius_m; k0 = scaleFactor; this.angleUnit = angleUnit;
            lng0 = originLngAng * Math.PI / 180.0; lat0 = originLatAng * Math.PI / 180.0;
            this.falseEasting = falseEasting; this.falseNorthing = falseNorthing;
            e2 = (a * a - b * b) / (a * a);
            ep2 = e2 / (1 - e2);
            m0 = MeridianArc(lat0);
        }

        private double MeridianArc(double phi)
        {
            double e4 = e2 * e2, e6 = e4 * e2;
            return a * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * phi - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * phi)
                + (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * phi) - (35 * e6 / 3072) * Math.Sin(6 * phi));
        }

        public override void latDLngD2xy(double latD, double lngD, out double x, out double y)
        {
            double phi = latD * Math.PI / 180.0, dl = lngD * Math.PI / 180.0 - lng0;
            if (dl > Math.PI) dl -= 2 * Math.PI; else if (dl < -Math.PI) dl += 2 * Math.PI;
            double sin = Math.Sin(phi), cos = Math.Cos(phi), tan = Math.Tan(phi);
            double n = a / Math.Sqrt(1 - e2 * sin * sin), t = tan * tan, c = ep2 * cos * cos, A = dl * cos;
            x = falseEasting + k0 * n * (A + (1 - t + c) * Math.Pow(A, 3) / 6 + (5 - 18 * t + t * t + 72 * c - 58 * ep2) * Math.Pow(A, 5) / 120);
            y = falseNorthing + k0 * (MeridianArc(phi) - m0 + n * tan * (A * A / 2 + (5 - t + 9 * c + 4 * c * c) * Math.Pow(A, 4) / 24
                + (61 - 58 * t + t * t + 600 * c - 330 * ep2) * Math.Pow(A, 6) / 720));
        }

        public override void xy2LatDLngD(double x, double y, ref double latD, ref double lngD)
        {
            double e4 = e2 * e2, e6 = e4 * e2;
            double m = m0 + (y - falseNorthing) / k0;
            double mu = m / (a * (1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256));
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            double phi1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * mu) + (1097 * Math.Pow(e1, 4) / 512) * Math.Sin(8 * mu);
            double sin = Math.Sin(phi1), cos = Math.Cos(phi1), tan = Math.Tan(phi1);
            double c1 = ep2 * cos * cos, t1 = tan * tan, n1 = a / Math.Sqrt(1 - e2 * sin * sin);
            double r1 = a * (1 - e2) / Math.Pow(1 - e2 * sin * sin, 1.5), d = (x - falseEasting) / (n1 * k0);
            double phi = phi1 - (n1 * tan / r1) * (d * d / 2 - (5 + 3 * t1 + 10 * c1 - 4 * c1 * c1 - 9 * ep2) * Math.Pow(d, 4) / 24
                + (61 + 90 * t1 + 298 * c1 + 45 * t1 * t1 - 252 * ep2 - 3 * c1 * c1) * Math.Pow(d, 6) / 720);
            double lam = lng0 + (d - (1 + 2 * t1 + c1) * Math.Pow(d, 3) / 6 + (5 - 2 * c1 + 28 * t1 - 3 * c1 * c1 + 8 * ep2 + 24 * t1 * t1) * Math.Pow(d, 5) / 120) / cos;
            latD = phi * 180.0 / Math.PI;
            lngD = lam * 180.0 / Math.PI;
        }

        public override string Json
        {
            get
            {
                return "{\"type\":\"TransverseMercator\",\"a\":" + F(a) + ",\"b\":" + F(b) + ",\"k0\":" + F(k0) + ",\"lng0\":" + F(lng0 * 180 / Math.PI)
                    + ",\"lat0\":" + F(lat0 * 180 / Math.PI) + ",\"fe\":" + F(falseEasting) + ",\"fn\":" + F(falseNorthing) + "}";
            }
        }
    }

    /// <summary>Spherical sinusoidal (equal-area) projection about a central meridian.</summary>
    public class Sinusoidal : Projection
    {
        private readonly double r, lng0, falseNorthing, falseEasting;
        public readonly AngleUnitType angleUnit;

        public Sinusoidal(double radius_m, AngleUnitType angleUnit, double originLngAng, double falseNorthing, double falseEasting)
        {
            r = radius_m; this.angleUnit = angleUnit; lng0 = originLngAng;
            this.falseNorthing = falseNorthing; this.falseEasting = falseEasting;
        }

        public override void latDLngD2xy(double latD, double lngD, out double x, out double y)
        {
            double phi = latD * Math.PI / 180.0;
            x = falseEasting + r * (lngD - lng0) * Math.PI / 180.0 * Math.Cos(phi);
            y = falseNorthing + r * phi;
        }

        public override void xy2LatDLngD(double x, double y, ref double latD, ref double lngD)
        {
            double phi = (y - falseNorthing) / r;
            latD = phi * 180.0 / Math.PI;
            double cos = Math.Cos(phi);
            lngD = lng0 + (cos > 1e-12 ? (x - falseEasting) / (r * cos) * 180.0 / Math.PI : 0.0);
        }

        public override string Json
        {
            get { return "{\"type\":\"Sinusoidal\",\"r\":" + F(r) + ",\"lng0\":" + F(lng0) + ",\"fe\":" + F(falseEasting) + ",\"fn\":" + F(falseNorthing) + "}"; }
        }
    }
}
