using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// This is just a class I created to optimize the distance calc a bit based on the
    /// use of the RTS test point features
    /// </summary>
    class DistanceThreshold
    {
        double dist_threshold_km;
        double dist2Lat;
        double dist2LatLo;
        double dist2LatHi;
        double cosLat;

        /// <summary>
        /// Degrees latitude per KM
        /// </summary>
        const double normTheta = 0.008995183978497913; // 1.0 / 111.1950001024111;

        internal DistanceThreshold(double _cosLat, double dkm)
        {
            dist_threshold_km = dkm;
            cosLat = _cosLat;
            // Turns the threshold into degrees of latitude; 10 km gives about 0.09 degrees and
            // 0.0081 square degrees.
            double distLat = dist_threshold_km * normTheta; // deg Lat
            dist2Lat = distLat * distLat; // deg^2 Lat
            // A band of 2% either side of the squared threshold, about 1% in distance, absorbs the
            // flat-earth error; only pairs inside that band get the exact calculation.
            dist2LatLo = dist2Lat * 0.98; // deg^2
            dist2LatHi = dist2Lat * 1.02; // deg^2
        }

        /// <summary>
        /// This will help reduce the calcs considerably because most pairs will be
        /// much farther away than the threshold.  
        /// We need a good percentage of points to go though the more difficult calc
        /// for accuracy
        /// </summary>
        /// <param name="a">first point</param>
        /// <param name="b">second point</param>
        /// <returns>true if the points are closer than the distance threshold, false if farther away</returns>
        internal bool ArePointsCloseEnough(LatLongPt a, LatLongPt b)
        {
            double dy = a.latitude - b.latitude;
            // The longitude difference is scaled by the cosine of a fixed latitude passed in by
            // the caller, so the estimate holds only for points near that latitude.
            double dx = (a.longitude - b.longitude) * cosLat;
            double ydx2 = dy * dy + dx * dx; // deg^2 Lat
            if (ydx2 < dist2LatLo) return true;
            if (ydx2 > dist2LatHi) return false;
            return (Bearing.getDistanceGreatCircleHaversine(a, b) <= dist_threshold_km);
        }
    }
}
