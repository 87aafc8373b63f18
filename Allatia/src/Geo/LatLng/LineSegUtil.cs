using System;
using System.Linq;

namespace ALLATIA.Geo.LatLng
{
    public class LineSegUtil
    {
        /// <summary>
        /// Not overflow-protected like Math hypot variants; adequate for degree-scale values.
        /// </summary>
        private static double hypot(double a, double b)
        {
            return Math.Sqrt(a * a + b * b);
        }

        /// <summary>
        /// Distance of point to a line-segment defined by B to A
        /// </summary>
        /// <returns>A straight line value !!!!!!! 2D </returns>
        public static double LineSegDist(LatLongPt p, LatLongPt A, LatLongPt B)
        {
            // Works in raw degrees, so the result is in degrees. Longitude and latitude are not
            // scaled to each other unless SimpleProjection was applied first.
            return LinesegDistance(p.longitude,p.latitude,A.longitude,A.latitude,B.longitude,B.latitude);
        }

        /// <summary>
        /// returns distance from p=(px,py) to the line-segment A = (x1,y1), B= (x2,y2)
        /// </summary>
        public static double LinesegDistance(
            double px, double py, double x1, double y1, double x2, double y2)
        {
            double ldx = x2 - x1;
            double ldy = y2 - y1;
            // A segment of near-zero length is treated as a point, which avoids dividing by zero
            // below.
            if (ldx * ldx + ldy * ldy < 1e-20)
            {
                return hypot(px - x1, py - y1);
            }
            else
            {
                // dist is the projection parameter along A to B: 0 at A, 1 at B. Outside 0..1 the
                // nearest point is the nearer endpoint.
                double dist = ((px - x1) * ldx + (py - y1) * ldy) / (ldx * ldx + ldy * ldy);
                if (dist < 0)
                    return hypot(px - x1, py - y1);
                else if (dist > 1)
                    return hypot(px - x2, py - y2);
                else
                    return hypot((x1 + dist * ldx) - px, (y1 + dist * ldy) - py);
            }

        }

    }
}
