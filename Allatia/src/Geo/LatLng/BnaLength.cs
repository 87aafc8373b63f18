using System;
using System.Collections.Generic;
using ALLATIA.Util;

namespace ALLATIA.Geo.LatLng
{
    /// <summary>
    /// BnaLength -
    /// This class is used to determine the length of polygons represented by LatLongPts
    /// 
    /// This class is used to get distances of assets given their lat,long,
    /// 
    /// Uses the flat earth approximation, by scaling Longitude by Center latitude cosine
    /// 
    /// </summary>
    public class BnaLength
    {

        /// <summary>
        /// Constructor - must pass in the Center probably of your test/use area
        /// </summary>
        public BnaLength(double CenterLat)
        {
            // The cosine is fixed once at construction, so every distance uses the same longitude
            // scale. Points far in latitude from CenterLat get a distorted east-west distance.
            ccos = Math.Cos(CenterLat * DEG_TO_RADIAN);
        }

        /// <summary>
        /// Get the lenth of many LatLongPts lines (not boundaries)
        /// </summary>
        public double getLength(List<LatLongPts> llp)
        {
            // An empty list gives 0.
            double dist = 0;
            foreach(LatLongPts lp in llp)
            {
                dist += getLength(lp);
            }
            return dist;
        }

        /// <summary>
        /// Get the length of a LatLongPts - 
        /// Tf p is a boundary, i.e. the last point connects to the first point, then we are trying
        /// to get the circumference of a wire-frame closed polygon boundary
        /// 
        /// Otherwise, if p.closed = false, we are just getting the length of the polyline
        /// </summary>
        public double getLength(LatLongPts lp)
        {
            // Fewer than two points gives 0 for an open line. A closed single point adds a
            // zero-length closing edge.
            double dist = 0;
            for (int i = 0; i < lp.Count - 1; ++i)
            {
                dist += Math.Sqrt(kmDist2(lp[i],lp[i+1]));
            }
            if (lp.closed)
            {
                // The closing edge from the last point back to the first is only added when closed
                // is set. It assumes the first point is not already repeated at the end, otherwise
                // a zero edge is added.
                dist += Math.Sqrt(kmDist2(lp[lp.Count-1],lp[0]));
            }
            return dist;
        }

        /// <summary>
        /// Returns the squared kilometer distance between two points, assuming they are within 
        /// hundred of k-km of each other, so that the projection of lat & lon to 2d coordinate
        /// system will not have large distortions.
        /// </summary>
        public double kmDist2(LatLongPt p1, LatLongPt p2)
        {
            // Example: 0.01 degrees of latitude is 1.1118 km. At CenterLat 45 (ccos about 0.7071),
            // 0.01 degrees of longitude is about 0.786 km.
            double latKm = (p1.latitude - p2.latitude) * KM_PER_DEGREE;
            double lngKm = (p1.longitude - p2.longitude) * KM_PER_DEGREE * ccos;

            return latKm * latKm + lngKm * lngKm;
        }

        /// <summary>
        /// Get distance in km between two points
        /// </summary>
        public double getDistanceKM(LatLongPt p1, LatLongPt p2)
        {
            return Math.Sqrt(kmDist2(p1, p2));
        }

        private double ccos = 1.0;

        public const double KM_PER_DEGREE = 111.18;
        public const double DEG_TO_RADIAN = Math.PI / 180.0;
    }
}
