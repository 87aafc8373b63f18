/*
 * Represents a vertex list with labels and a closed flag, used as a polyline or polygon in
 * degrees. Containment uses an even-odd crossing test, and area uses the shoelace formula scaled
 * to square kilometers. BoundaryPolygon adds a cached bounding box for a quick rejection before
 * the polygon test. BoundaryChain combines inclusion and exclusion polygons into one region test.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALLATIA.Geo.LatLng
{
    public class LatLongPts : List<LatLongPt>
    {

        public bool closed = false;
        public string label = "";
        public string label2 = "";
        public LatLongPts() : base(new List<LatLongPt>())
        {
        }

        public LatLongPts(List<LatLongPt> aList)
            : base(aList)
        {
        }

        public LatLongPts(List<LatLongPt> aList, string lab1, string lab2 = "") : base(aList)
        {
            label = lab1;
            label2 = lab2;
        }

        /// <summary>
        /// Corners go north-east, north-west, south-west, south-east, with no repeated closing
        /// vertex.
        /// </summary>
        internal static LatLongPts makeSimpleBox(LatLngBounds lb)
        {
            return new LatLongPts
            { new LatLongPt(lb.latMax, lb.lngMax),
              new LatLongPt(lb.latMax, lb.lngMin),
              new LatLongPt(lb.latMin, lb.lngMin),
              new LatLongPt(lb.latMin, lb.lngMax),
            };
        }

        /// <summary>
        /// Even-odd test in which pointX holds the latitude and pointY the longitude. An edge
        /// counts when the point's latitude lies in the half-open span between its end latitudes
        /// and the point's longitude is less than the edge's longitude at that latitude. The span
        /// test guarantees the end latitudes differ, so the division is never by zero. The list
        /// needs at least one vertex.
        /// </summary>
        public static bool PointInPolygon(List<LatLongPt> polygonPts, LatLongPt point)
        {
            var result = false;

            double pointY = point.longitude;
            double pointX = point.latitude;

            LatLongPt last = polygonPts[polygonPts.Count - 1];
            double lastX = last.longitude;
            double lastY = last.latitude;
            foreach (var p in polygonPts)
            {
                double currentY = p.latitude;
                double currentX = p.longitude;
                if (
                    ((currentY <= pointX && pointX < lastY) || (lastY <= pointX && pointX < currentY)) &&
                    (pointY < (lastX - currentX) * (pointX - currentY) / (lastY - currentY) + currentX)
                   )
                {
                    result = !result;
                }
                lastX = currentX;
                lastY = currentY;
            }
            return result;
        }

        public bool PointInPolygon(LatLongPt a)
        {
            return LatLongPts.PointInPolygon(this, a);
        }

        

        /// <summary>
        /// Computes the shoelace area in square degrees, halves it, then scales it by KM_PER_DEGREE
        /// squared and the cosine of the mean vertex latitude; the absolute value makes winding
        /// direction irrelevant. For example, a 1° by 1° square at latitude 60 gives 0.5 ×
        /// KM_PER_DEGREE².
        /// </summary>
        public static double PolygonArea(List<LatLongPt> thePoly)
        {

            if (thePoly.Count < 3)
                return 0.0;
            double area = 0.0;
            double latDeg = 0.0;
            for (int i = 0; i < thePoly.Count; ++i)
            {
                int j = (i + 1) % thePoly.Count;
                area += (thePoly[i].longitude + thePoly[j].longitude) * (thePoly[i].latitude - thePoly[j].latitude);
                latDeg += thePoly[i].latitude;
            }
            area *= 0.5;
            double latR = BnaLength.DEG_TO_RADIAN * latDeg / thePoly.Count;

            return Math.Abs(area * (Math.Cos(latR) * BnaLength.KM_PER_DEGREE * BnaLength.KM_PER_DEGREE));
        }
    }

    public class BoundaryPolygon : LatLongPts
    {
        public LatLngBounds bounds;
        public bool IsInclusion;
        public BoundaryPolygon() : base()
        {

        }

        /// <summary>
        /// Marks the copy as a closed inclusion polygon and computes its box; the parameterless
        /// constructor leaves IsInclusion false.
        /// </summary>
        public BoundaryPolygon(LatLongPts pts)
        {
            this.AddRange(pts);
            IsInclusion = true;
            this.closed = true;
            this.SetupBounds();
        }

        public bool PointIsIn(LatLongPt a)
        {
            if (!bounds.PointIsIn(a))
                return false;
            return this.PointInPolygon(a);
        }

        /// <summary>
        /// An empty polygon gets a fresh LatLngBounds from its parameterless constructor; otherwise
        /// the first vertex seeds all four edges.
        /// </summary>
        public void SetupBounds()
        {
            bounds = new LatLngBounds();
            if (Count == 0)
                return;

            bounds.latMax = this[0].latitude;
            bounds.latMin = this[0].latitude;
            bounds.lngMax = this[0].longitude;
            bounds.lngMin = this[0].longitude;
            for (int n = 1; n < Count; ++n)
            {
                bounds.latMax = Math.Max(this[n].latitude, bounds.latMax);
                bounds.latMin = Math.Min(this[n].latitude, bounds.latMin);
                bounds.lngMax = Math.Max(this[n].longitude, bounds.lngMax);
                bounds.lngMin = Math.Min(this[n].longitude, bounds.lngMin);
            }
        }
    }

    public class BoundaryChain : List<BoundaryPolygon>
    {
        public string Id = "";

        public BoundaryChain()
        {

        }

        /// <summary>
        /// A point must first fall in the box of some inclusion polygon. The list is then walked in
        /// order: an inclusion polygon containing the point sets the result true, and an exclusion
        /// polygon containing it sets it false, so an exclusion cancels only inclusions before it.
        /// With [inclusion A, exclusion B], a point in both is out; with [B, A], it is in.
        /// </summary>
        public bool PointIsIn(LatLongPt a)
        {
            if (Count == 0)
                return false;
            bool alphaGood = false;
            foreach (var bound in this)
            {
                if (!bound.IsInclusion)
                    continue;
                if (bound.bounds.PointIsIn(a))
                {
                    alphaGood = true;
                    break;
                }
            }
            if (!alphaGood)
                return false;
            // otherwise, AND it with all exclusions 
            bool goodgood = false;
            foreach (var bound in this)
            {
                if (bound.IsInclusion)
                {
                    if (bound.PointInPolygon(a))
                        goodgood = true; // ANDed with exclusions below override it
                }
                if (goodgood && !bound.IsInclusion && bound.PointInPolygon(a))
                    goodgood = false;
            }
            return goodgood;
        }
    }
}
