using System;

namespace ALLATIA.Geo.LatLng
{
    public static class LatLngUtil
    {
        /// <summary>
        /// Approximate longitude span in degrees of a distance at the given latitude
        /// </summary>
        /// <param name="lat"></param>
        /// <returns></returns>
        public static double LngDiffApprox(double lat, double distanceKm)
        {
            double latR = BnaLength.DEG_TO_RADIAN * lat;
            // 0.008994... degrees of latitude per km, which is 1/111.18.
            double latdDiff = 0.008994423457456376 * distanceKm;

            // Divides by the cosine of the latitude, so the result grows without limit toward the
            // poles.
            return (latdDiff / Math.Cos(latR));
        }

        /// <summary>
        /// Approximate squared distance in km between p1 and p2
        /// Should be enough for small geograhical distribution
        /// 
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static double GetDistanceKmSquaredApprox(ILatLng p1, ILatLng p2)
        {
            double aveLatR = BnaLength.DEG_TO_RADIAN * (p1.LatD + p2.LatD) / 2.0;
            double latKm = (p1.LatD - p2.LatD) * BnaLength.KM_PER_DEGREE;
            double lngKm = (p1.LngD - p2.LngD) * BnaLength.KM_PER_DEGREE * Math.Cos(aveLatR);
            return latKm * latKm + lngKm * lngKm;
        }

        /// <summary>
        /// Latitude distance square between two latitude points
        /// </summary>
        /// <param name="lat1"></param>
        /// <param name="lat2"></param>
        /// <returns></returns>
        public static double LatDistanceKMSquared(double lat1, double lat2)
        {
            double latKm = (lat1 - lat2) * BnaLength.KM_PER_DEGREE;
            return latKm * latKm;
        }

        public static double LngDistanceKMSquaredApprox(double refLat, double lng1, double lng2)
        {
            double aveLatR = BnaLength.DEG_TO_RADIAN * refLat;

            double lngKm = (lng1 - lng2) * BnaLength.KM_PER_DEGREE * Math.Cos(aveLatR);

            return lngKm * lngKm;
        }

        public static bool Equals(ILatLng p1, ILatLng p2)
        {
            var lat1 = p1.LatD;
            var lat2 = p2.LatD;
            if (lat1 != lat2)
                return false;
            var lng1 = p1.LngD;
            var lng2 = p2.LngD;
            if (lng1 != lng2)
                return false;
            return true;
        }

        /// <summary>
        /// distance from p1 to p2 km approx
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static double DistanceKmApprox(ILatLng p1, ILatLng p2)
        {
            var s = GetDistanceKmSquaredApprox(p1, p2);
            return Math.Sqrt(s);
        }

        /// <summary>
        /// X moves east and Y moves north, in meters, by the same flat-earth scale as the distance
        /// estimate.
        /// </summary>
        public static ILatLng OffsetLocationApprox(ILatLng p, double metersOffsetX, double metersOffsetY)
        {
            var lat = p.LatD + metersOffsetY * .001 * 0.008994423457456376;

            var latR = BnaLength.DEG_TO_RADIAN * p.LatD;
            var lng = p.LngD + metersOffsetX * .001 * 0.008994423457456376 / Math.Cos(latR);
            return new LatLongPt(lat, lng);
        }
    }
}
