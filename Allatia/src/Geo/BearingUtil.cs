/*
 * Converts between degrees and radians and uses those conversions for two calculations: an
 * elevation angle between two heights over a flat earth, and a haversine great-circle distance in
 * kilometers between two longitude/latitude pairs. No state is kept between calls.
 */
using System;

namespace ALLATIA.Geo
{
    public class BearingUtil
    {
        public static double toRad(double deg)
        {
            return deg * Math.PI / 180.0;
        }

        public static double toDeg(double rad)
        {
            return rad * 180.0 / Math.PI;
        }

        /// <summary>
        /// Return elevation angle between two height over a flat earth
        /// </summary>
        public static double getElevationAngleDeg(double ht1, double ht2, double dist_km)
        {
            // The distance is turned into meters, so heights are expected in meters; for example
            // ht1=0, ht2=1000, dist_km=1 gives atan(1), which is 45 degrees.
            double angRad = Math.Atan((ht2 - ht1) / (dist_km * 1000.0));
            return toDeg(angRad);
        }

        /// <summary>
        /// Haversine formula
        /// </summary>
        /// <returns>
        /// The distance between 2 points given their latitudes/longitudes.
        /// </returns>
        public static double getDistanceUsingHaversine(double dlon1, double dlat1, double dlon2, double dlat2)
        {
            double lat1 = toRad(dlat1);
            double lat2 = toRad(dlat2);
            double lon1 = -toRad(dlon1);
            double lon2 = -toRad(dlon2);
            double dLon = lon1 - lon2;
            double dLat = lat1 - lat2;
            double sindLat = Math.Sin(dLat / 2.0);
            double sindLon = Math.Sin(dLon / 2.0);
            double a = sindLat * sindLat + Math.Cos(lat1) * Math.Cos(lat2) * sindLon * sindLon;
            double c = Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            // The atan2 result is half the central angle, so this constant already includes the
            // haversine formula's factor of two.
            return c * 12739.2166; // km
        }
    }
}
