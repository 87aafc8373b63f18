using System;

namespace allatia.sphericalGeometry
{
    public class LatLngD
    {
        public double Lat;
        public double Lng;

        public LatLngD(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }
    }

    /// <summary>Great-circle geometry on a sphere of a given radius.</summary>
    public static class SphereUtils
    {
        private const double Deg = Math.PI / 180.0;

        public static void GetBearing(double lat1, double lng1, double lat2, double lng2, out double bearingDeg)
        {
            double p1 = lat1 * Deg, p2 = lat2 * Deg, dl = (lng2 - lng1) * Deg;
            double y = Math.Sin(dl) * Math.Cos(p2);
            double x = Math.Cos(p1) * Math.Sin(p2) - Math.Sin(p1) * Math.Cos(p2) * Math.Cos(dl);
            bearingDeg = (Math.Atan2(y, x) / Deg + 360.0) % 360.0;
        }

        /// <summary>Initial bearing in degrees and distance in the radius' units (haversine).</summary>
        public static void GetBearingAndDistance(double lat1, double lng1, double lat2, double lng2, double radius, out double bearingDeg, out double distance)
        {
            GetBearing(lat1, lng1, lat2, lng2, out bearingDeg);
            double p1 = lat1 * Deg, p2 = lat2 * Deg, dp = p2 - p1, dl = (lng2 - lng1) * Deg;
            double h = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            distance = 2 * radius * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
        }

        public static void GetRemoteLatLng(double lat, double lng, double bearingDeg, double distance, double radius, out double remoteLat, out double remoteLng)
        {
            double d = distance / radius, p1 = lat * Deg, b = bearingDeg * Deg;
            double p2 = Math.Asin(Math.Sin(p1) * Math.Cos(d) + Math.Cos(p1) * Math.Sin(d) * Math.Cos(b));
            double l2 = lng * Deg + Math.Atan2(Math.Sin(b) * Math.Sin(d) * Math.Cos(p1), Math.Cos(d) - Math.Sin(p1) * Math.Sin(p2));
            remoteLat = p2 / Deg;
            remoteLng = (l2 / Deg + 540.0) % 360.0 - 180.0;
        }
    }
}
