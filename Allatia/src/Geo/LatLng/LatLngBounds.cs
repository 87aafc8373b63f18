using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.Coords;

namespace ALLATIA.Geo.LatLng
{
    /// <summary>
    /// the LatLngBounds are a set of latLng coordinates that describe the actual region enclosed within 
    /// the service boundary.  These are defined by the lat/lng of the four corners of the 
    /// region.  It is assumed that the region is aligned as a square with the lat/lng lines, so that the 
    /// four corners of the service boundary are aligned as the northwest, northeast, southwest and southeast corners
    /// of the square.
    /// </summary>
    public class LatLngBounds : ILatLngBox, IPointInside
    {

        public double latMin;
        public double latMax;
        public double lngMin;
        public double lngMax;

        public double MinLngD
        {
            get { return lngMin; }
        }

        public double MinLatD
        {
            get { return latMin; }
        }

        public double MaxLngD
        {
            get { return lngMax; }
        }

        public double MaxLatD
        {
            get { return latMax; }
        }

        /// <summary>
        /// initialize the LatLngBounds to be really small, so that anything beats it
        /// </summary>
        public LatLngBounds()
        {
            // The inverted infinities make an empty box in which min is greater than max. The
            // first expanded point sets all four edges, and a box with no points keeps these
            // values.
            latMax = double.NegativeInfinity;
            latMin = double.PositiveInfinity;
            lngMax = double.NegativeInfinity;
            lngMin = double.PositiveInfinity;
        }

        /// <summary>
        /// A simple thing to build my LatLngBounds using the basic constructor
        /// </summary>
        /// <param name="_latMin"></param>
        /// <param name="_latMax"></param>
        /// <param name="_lngMin"></param>
        /// <param name="_lngMax"></param>
        public LatLngBounds(double _latMin, double _latMax, double _lngMin, double _lngMax)
        {
            latMin = _latMin;
            latMax = _latMax;
            lngMin = _lngMin;
            lngMax = _lngMax;
        }

        /// <summary>
        /// Makes a LatLngBounds of half the given height and width in kilometers centered on the given LatLong.
        /// </summary>
        public LatLngBounds(ILatLng center,double halfWidthKm,double halfHeightKm)
        {
            // 0.008994423457456376 equals 1/111.18, degrees per km. Example: a 10 km half-height
            // gives about 0.0899 degrees each way.
            double deltaLat = halfHeightKm * 0.008994423457456376;
            latMin = center.LatD - deltaLat;
            latMax = center.LatD + deltaLat;
            double latRad = BnaLength.DEG_TO_RADIAN * center.LatD;
            // Longitude degrees shrink with cos(latitude), so the span widens toward the poles. At
            // 60 degrees it is twice the latitude span.
            double deltaLng = halfWidthKm * 0.008994423457456376 / Math.Cos(latRad);
            lngMin = center.LngD - deltaLng;
            lngMax = center.LngD + deltaLng;
        }


        /// <summary>
        /// Return the centerlat of the LatLngBounds
        /// </summary>
        public double CenterLat
        {
            get
            {
                return 0.5 * (latMin + latMax);
            }
        }

        /// <summary>
        /// Return the centerlng of the LatLngBounds
        /// </summary>
        public double CenterLng
        {
            get
            {
                return 0.5 * (lngMin + lngMax);
            }
        }

        /// <summary>
        /// Return the center of the box as a LatLongPt
        /// </summary>
        public LatLongPt Center
        {
            get
            {
                return new LatLongPt(CenterLat, CenterLng);
            }
        }

        /// <summary>
        /// Return the NE corner of the box as a LatLongPt
        /// </summary>
        public LatLongPt NE
        {
            get
            {
                return new LatLongPt(latMax, lngMax);
            }
        }

        /// <summary>
        /// Return the NW corner of the box as a LatLongPt
        /// </summary>
        public LatLongPt NW
        {
            get
            {
                return new LatLongPt(latMax, lngMin);
            }
        }

        /// <summary>
        /// Return the SE corner of the box as a LatLongPt
        /// </summary>
        public LatLongPt SE
        {
            get
            {
                return new LatLongPt(latMin, lngMax);
            }
        }
        /// <summary>
        /// Return the SW corner of the box as a LatLongPt
        /// </summary>
        public LatLongPt SW
        {
            get
            {
                return new LatLongPt(latMin, lngMin);
            }
        }

        /// <summary>
        /// Return the kilometers of the height of the box
        /// </summary>
        public double HeightKm
        {
            get
            {
                // Uses the same 111.18 km per degree as BnaLength and the bounds-from-km
                // constructor.
                return (latMax - latMin) * BnaLength.KM_PER_DEGREE;
            }
        }

        /// <summary>
        /// Return the kilometers width of the box
        /// </summary>
        public double WidthKm
        {
            get
            {
                double k = BnaLength.DEG_TO_RADIAN * CenterLat;// convert to radians
                // The width is measured at the center latitude, so for tall boxes it is larger
                // than the true width along the northern edge and smaller than along the southern
                // edge in the north.
                double wl = (lngMax - lngMin) * BnaLength.KM_PER_DEGREE * Math.Cos(k);// center longitude
                return wl;
            }
        }

        /// <summary>
        /// A boundary bounds has a range lat,long and this routine will expand that range to include
        /// the lat, long of the LatLongPt its given.
        /// It will cause the LatLongPt, a,  to be contained in the boundary by expanding it to be large enough to accomidate it.
        /// </summary>
        /// <param name="a">the LatLongPt that will be contained in this bounds</param>
        public void ExpandBoundsToContain(LatLongPt a)
        {
            if (a.latitude > latMax) latMax = a.latitude;
            if (a.latitude < latMin) latMin = a.latitude;
            if (a.longitude > lngMax) lngMax = a.longitude;
            if (a.longitude < lngMin) lngMin = a.longitude;
        }

        public void ExpandBoundsToContain(ILatLng a)
        {
            if (a.LatD > latMax) latMax = a.LatD;
            if (a.LatD < latMin) latMin = a.LatD;
            if (a.LngD > lngMax) lngMax = a.LngD;
            if (a.LngD < lngMin) lngMin = a.LngD;
        }

        /// <summary>
        /// Returns a box which is centered on "this" box but with each dimension increased by a specified amount.
        /// </summary>
        public LatLngBounds GetBoundsExpandedByKM(double extent)
        {
            // Each half-size grows by extent, so the whole box grows by 2*extent km per axis. The
            // box is rebuilt at the center latitude's scale.
            double wExtKm = this.WidthKm / 2.0 + extent;
            double hExtKm = this.HeightKm / 2.0 + extent;
            return new LatLngBounds(Center, wExtKm, hExtKm);
        }

        public void UnionWith(LatLngBounds b)
        {
            latMax = Math.Max(b.latMax, latMax);
            latMin = Math.Min(b.latMin, latMin);
            lngMax = Math.Max(b.lngMax, lngMax);
            lngMin = Math.Min(b.lngMin, lngMin);
        }

        /// <summary>
        /// All tests are inclusive, so shared edges still count as contained.
        /// </summary>
        public bool Contains(ILatLngBox b)
        {
            if (b.MaxLatD > latMax) return false;
            if (b.MinLatD < latMin) return false;
            if (b.MaxLngD > lngMax) return false;
            if (b.MinLngD < lngMin) return false;
            return true;
        }

        public bool IsContainedIn(ILatLngBox b)
        {
            if (latMax > b.MaxLatD) return false;
            if (latMin < b.MinLatD) return false;
            if (lngMax > b.MaxLngD) return false;
            if (lngMin < b.MinLngD) return false;
            return true;
        }

        /// <summary>
        /// Boxes that only touch at an edge or corner count as intersecting.
        /// </summary>
        public bool Intersects(ILatLngBox b)
        {
            if (b.MaxLatD < latMin) return false;
            if (b.MinLatD > latMax) return false;
            if (b.MaxLngD < lngMin) return false;
            if (b.MinLngD > lngMax) return false;
            return true;
        }

        public bool Contains(ILatLng a)
        {
            if (a.LatD > latMax) return false;
            if (a.LatD < latMin) return false;
            if (a.LngD > lngMax) return false;
            if (a.LngD < lngMin) return false;
            return true;
        }

        /// <summary>
        /// A boundary bounds has a range lat,long and this routine will expand that range to include
        /// the lat, long of given with the given values.
        /// It will cause the LatLongPt, a,  to be contained in the boundary by expanding it to be large enough to accomidate it.
        /// </summary>
        public void ExpandBoundsToContain(double latitude, double longitude)
        {
            if (latitude > latMax)
                latMax = latitude;
            if (latitude < latMin)
                latMin = latitude;

            if (longitude > lngMax)
                lngMax = longitude;
            if (longitude < lngMin)
                lngMin = longitude;

            return;
        }

        /// <summary>
        /// The bounding box around the given points ...
        /// </summary>
        /// <param name="points"></param>
        public static LatLngBounds GetBounds(IEnumerable<LatLongPt> points)
        {
            LatLngBounds bounds = new LatLngBounds();
            foreach (LatLongPt ll in points)
            {
                bounds.ExpandBoundsToContain(ll);
            }
            return bounds;
        }

        /// <summary>
        /// Given a LatLongPt proposed by the user, tell if that point is within the given lat and lon bounds
        /// </summary>
        public bool PointIsIn(LatLongPt a)
        {
            if (a.latitude > latMax) return false;
            if (a.latitude < latMin) return false;
            if (a.longitude > lngMax) return false;
            if (a.longitude < lngMin) return false;
            return true;
        }

        public bool PointIsIn(ILatLng a)
        {
            if (a.LatD > latMax) return false;
            if (a.LatD < latMin) return false;
            if (a.LngD > lngMax) return false;
            if (a.LngD < lngMin) return false;
            return true;
        }

        /// <summary>
        /// The min edges are included and the max edges excluded, so adjacent tiles sharing an edge
        /// never both claim a point.
        /// </summary>
        public bool PointIsInHalfOpen(ILatLng a)
        {
            if (a.LngD < lngMin) return false;
            if (a.LatD < latMin) return false;
            if (a.LatD >= latMax) return false;
            if (a.LngD >= lngMax) return false;
            return true;
        }

        /// <summary>
        /// Is the ball centered at p within the square defined by this rectangle.
        /// The rectangle is regarded as the squared defined on the half-open interval
        /// lngMin <= x < lngMax X latMin <= y< latMax.
        /// </summary>
        public bool ContainsBallHalfOpen(LatLongPt p, double km2)
        {
            // The comparisons are squared km against km2, so the caller passes the radius squared.
            // Each edge must be farther than the radius, with the max edges strict to match the
            // half-open box.
            if (LatLngUtil.LatDistanceKMSquared(p.latitude, latMin) < km2) return false;
            if (LatLngUtil.LatDistanceKMSquared(p.latitude, latMax) <= km2) return false;
            if (LatLngUtil.LngDistanceKMSquaredApprox(p.LatD, p.longitude, lngMin) < km2) return false;
            if (LatLngUtil.LngDistanceKMSquaredApprox(p.LatD, p.longitude, lngMax) <= km2) return false;
            return true;
        }

        /// <summary>
        /// Is the square defined by this rectangle contained within the ball centered at p.
        /// The rectangle is regarded as the squared defined on the half-open interval
        /// lngMin <= x < lngMax X latMin <= y< latMax.
        /// </summary>
        public bool ContainedInBallHalfOpen(LatLongPt p, double km2)
        {
            // This is the reverse test: every edge must lie within the radius, with the max edges
            // again treated strictly.
            if (LatLngUtil.LatDistanceKMSquared(p.latitude, latMin) > km2) return false;
            if (LatLngUtil.LatDistanceKMSquared(p.latitude, latMax) >= km2) return false;
            if (LatLngUtil.LngDistanceKMSquaredApprox(p.LatD, p.longitude, lngMin) > km2) return false;
            if (LatLngUtil.LngDistanceKMSquaredApprox(p.LatD, p.longitude, lngMax) >= km2) return false;
            return true;
        }

        /// <summary>
        /// Provide the point in this box that is closest to checked point is will NOT
        /// work any place else then lat,long coordinates
        /// </summary>
        public LatLongPt ClosestPointInBounds(ILatLng llp)
        {
            LatLongPt l = new LatLongPt();
            // Each axis is clamped on its own. This is the nearest point only in plain lat/long
            // degrees, not by ground distance.
            if (llp.LatD < latMin) l.latitude = latMin;
            else if (llp.LatD > latMax) l.latitude = latMax;
            else l.latitude = llp.LatD;

            if (llp.LngD < lngMin) l.longitude = lngMin;
            else if (llp.LngD > lngMax) l.longitude = lngMax;
            else l.longitude = llp.LngD;

            return l;
        }

        /// <summary>
        /// The smallest LatLngBounds containing a ball of km radius ....
        /// </summary>
        public static LatLngBounds SmallestBoundsContainingBall(LatLongPt p, double km)
        {
            // Example: 11.118 km gives a latDelta of 0.1 degrees. At latitude 60 the lngDelta is
            // 0.2 degrees.
            double latDelta = km / BnaLength.KM_PER_DEGREE;
            double latMax = p.latitude + latDelta;
            double latMin = p.latitude - latDelta;
            // longitude
            double latRad = BnaLength.DEG_TO_RADIAN * p.latitude;
            double lngDelta = latDelta / Math.Cos(latRad);
            double lngMax = p.longitude + lngDelta;
            double lngMin = p.longitude - lngDelta;

            return new LatLngBounds(latMin, latMax, lngMin, lngMax);
        }

        /// <summary>
        ///  returns center latitude of this box
        /// </summary>
        public double getAverageLatitude()
        {
            return 0.5 * (latMin + latMax);
        }

        /// <summary>
        /// returns center longitude of this box
        /// </summary>
        public double getAverageLongitude()
        {
            return 0.5 * (lngMin + lngMax);
        }

        /// <summary>
        /// returns longitude width of this box
        /// </summary>
        public double LngWide() { return lngMax - lngMin; }

        /// <summary>
        /// returns latitude height of this box
        /// </summary>
        public double LatHi() { return latMax - latMin; }

        /// <summary>
        /// This function scales the bounds by a fraction of the size, but keeps it centered
        /// on the center. Therefore for a value of 0 you get the original bounding box, and for 1
        /// a box one and a half times its size, in 2D. f from 0 to 1 will get you any amount in between
        /// </summary>
        public LatLngBounds ExpandBoundsByFraction(double f)
        {
            // s is the half-size factor: 0.5 keeps the size, and 0.75 at f=1 makes each side 1.5
            // times as long.
            double s = 0.5 + f / 4.0;
            // here is the new TR Bounds
            return new LatLngBounds(getAverageLatitude() - s * LatHi(), getAverageLatitude() + s * LatHi(),
                getAverageLongitude() - s * LngWide(), getAverageLongitude() + s * LngWide());
        }

        /// <summary>
        /// Makes a new rectangle of size fraction stays at the same center as the original .....
        /// Really just a convenience function, but could help to prevent errors in math, hasn't happened YET
        /// </summary>
        public LatLngBounds BoundsByScaling(double f)
        {
            double latMid = getAverageLatitude();
            double lngMid = getAverageLongitude();
            double latDist = 0.5 * LatHi();
            double lngDist = 0.5 * LngWide();
            // f scales each half-extent, so f=1 returns the same box and f=2 doubles each side.
            return new LatLngBounds(latMid - f * latDist, latMid + f * latDist, lngMid - f * lngDist, lngMid + f * lngDist);
        }

        /// <summary>
        /// Returns the min and max corners as BNA point strings, useful when exporting the boundaries
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The LatLongPt arguments are latitude then longitude. ToBnaString then writes each
            // point in the file's own order.
            LatLongPt LL = new LatLongPt(latMin, lngMin);
            LatLongPt UR = new LatLongPt(latMax, lngMax);
            return "min=" + LL.ToBnaString() + " max=" + UR.ToBnaString();
        }
    }
}
