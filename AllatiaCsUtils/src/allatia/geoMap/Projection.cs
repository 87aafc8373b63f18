using System;
using System.Globalization;

namespace allatia.geoMap
{
    /// <summary>A map projection between WGS84 latitude/longitude in degrees and plane x/y in metres.</summary>
    public abstract class Projection
    {
        public abstract void latDLngD2xy(double latD, double lngD, out double x, out double y);

        public abstract void xy2LatDLngD(double x, double y, ref double latD, ref double lngD);

        /// <summary>The projection's kind and parameters as JSON (stable text, used in CRCs of cached data).</summary>
        public abstract string Json { get; }

        protected static string F(double v)
        {
            return v.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
