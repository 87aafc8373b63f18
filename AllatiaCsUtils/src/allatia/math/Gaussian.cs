using System;

namespace allatia.math
{
    /// <summary>
    /// Units of the angles a projection is set up with. The names stand for one of two units;
    /// the callers spell them several ways.
    /// </summary>
    public enum AngleUnitType
    {
        angleInDegrees = 0,
        Deg = angleInDegrees,
        Degree_Type = angleInDegrees,
        RAD_ANG = 1,
        RADIAN = RAD_ANG,
        allatiaRadians = RAD_ANG,
    }

    public enum InequalityType
    {
        eLessThan,
        eLessThanOrEqual,
        eEqual,
        eGreaterThanOrEqual,
        eGreaterThan,
    }

    /// <summary>Seeded normal random numbers and the inverse of the normal CDF.</summary>
    public static class Gaussian
    {
        private static Random random = new Random();
        private static double spare;
        private static bool haveSpare;

        public static void InitSingleton(int seed)
        {
            random = new Random(seed);
            haveSpare = false;
        }

        /// <summary>Standard normal deviate (Marsaglia polar method).</summary>
        public static double Next()
        {
            if (haveSpare)
            {
                haveSpare = false;
                return spare;
            }
            double u, v, s;
            do
            {
                u = 2.0 * random.NextDouble() - 1.0;
                v = 2.0 * random.NextDouble() - 1.0;
                s = u * u + v * v;
            } while (s >= 1.0 || s == 0.0);
            double f = System.Math.Sqrt(-2.0 * System.Math.Log(s) / s);
            spare = v * f;
            haveSpare = true;
            return u * f;
        }

        public static double Next(double mu, double sigma)
        {
            return mu + sigma * Next();
        }

        /// <summary>x with P(X &lt;= x) = p for a standard normal X (Acklam's rational approximation).</summary>
        public static double InvOfNormalCDF(double p)
        {
            if (p <= 0.0 || p >= 1.0)
                throw new ArgumentOutOfRangeException("p", p, "probability must be inside (0, 1)");
            double[] a = { -3.969683028665376e+01, 2.209460984245205e+02, -2.759285104469687e+02, 1.383577518672690e+02, -3.066479806614716e+01, 2.506628277459239e+00 };
            double[] b = { -5.447609879822406e+01, 1.615858368580409e+02, -1.556989798598866e+02, 6.680131188771972e+01, -1.328068155288572e+01 };
            double[] c = { -7.784894002430293e-03, -3.223964580411365e-01, -2.400758277161838e+00, -2.549732539343734e+00, 4.374664141464968e+00, 2.938163982698783e+00 };
            double[] d = { 7.784695709041462e-03, 3.224671290700398e-01, 2.445134137142996e+00, 3.754408661907416e+00 };
            const double pLow = 0.02425;
            double q, r;
            if (p < pLow)
            {
                q = System.Math.Sqrt(-2 * System.Math.Log(p));
                return (((((c[0] * q + c[1]) * q + c[2]) * q + c[3]) * q + c[4]) * q + c[5]) / ((((d[0] * q + d[1]) * q + d[2]) * q + d[3]) * q + 1);
            }
            if (p > 1 - pLow)
            {
                q = System.Math.Sqrt(-2 * System.Math.Log(1 - p));
                return -(((((c[0] * q + c[1]) * q + c[2]) * q + c[3]) * q + c[4]) * q + c[5]) / ((((d[0] * q + d[1]) * q + d[2]) * q + d[3]) * q + 1);
            }
            q = p - 0.5;
            r = q * q;
            return (((((a[0] * r + a[1]) * r + a[2]) * r + a[3]) * r + a[4]) * r + a[5]) * q / (((((b[0] * r + b[1]) * r + b[2]) * r + b[3]) * r + b[4]) * r + 1);
        }
    }
}
