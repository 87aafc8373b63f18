/*
 * Tests whether points fall inside a circle or ellipse drawn around two geographic points, and
 * defines two small value types. EllipseManager projects the midpoint and the two foci once, in
 * its constructor, onto a transverse Mercator projection centred on that midpoint. IsInside then
 * works on points already in that projected metre space. LatLongIsInside works on
 * latitude/longitude directly, using the sphere distance routine. The constructor's choice of
 * circle or ellipse fixes which test fields hold meaningful values, so callers must not switch
 * TreatAsCircle afterwards.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Geo.LatLng;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    class AntennaPatAndPol : IEquatable<AntennaPatAndPol> 
    {
        internal string filename;
        internal bool isVertical;

        internal AntennaPatAndPol(string f, bool isV)
        {
            filename = f;
            isVertical = isV;
        }

        /// <summary>
        /// Equal only when both the polarisation flag and the file name match, using ordinal string
        /// equality; a is dereferenced directly, so passing null throws.
        /// </summary>
        public bool Equals(AntennaPatAndPol a)
        {
            return  a.isVertical == isVertical && a.filename == filename;
        }
    }


    /// <summary>
    /// Mutable 2-D point in projected metres; the parameterless constructor gives the origin, which
    /// is what f1 and f2 keep in circle mode because they are never projected there.
    /// </summary>
    class punt
    {
        internal double x;
        internal double y;
        internal punt(double xx, double yy)
        {
            x = xx;
            y = yy;
        }

        internal punt()
        {
            x = 0;
            y = 0;
        }

    }

    /// <summary>
    /// Holds one test region: a circle of radius TestDistance around the midpoint, or an ellipse
    /// whose foci are the two input points and whose focal-distance sum limit is TestDistance.
    /// </summary>
    public class EllipseManager
    {
        public bool TreatAsCircle;
        public LatLongPt center;
        public LatLongPt focus1;
        public LatLongPt focus2;
        private allatia.geoMap.Projection theProjection;

        /// <summary>
        /// Distance between the projected foci, taken as twice f1's distance from the projection
        /// origin (the lat/long midpoint); stays 0 in circle mode.
        /// </summary>
        public double focusDistM;

        /// <summary>
        /// Fingerprint of the region, built from the foci, focus distance and test distance with
        /// nine significant digits; LinkManager hashes it to detect terrain changes.
        /// </summary>
        public string toCRCString()
        {
            return focus1.ToFixedString() + focus2.ToFixedString() + focusDistM.ToString("g9") + TestDistanceM.ToString("g9");
        }

        public allatia.geoMap.Projection TheProjection
        {
            get
            {
                return theProjection;
            }

            set
            {
                theProjection = value;
            }
        }

        internal punt cen = new punt();
        internal punt f1 = new punt();
        internal punt f2 = new punt();

        /// <summary>
        /// Defaults only; the constructor overwrites all three, and TestDistanceM2 caches the
        /// squared radius so the circle test avoids a square root.
        /// </summary>
        public double TestDistanceM = 1000;
        public double TestDistanceKM = 1;
        public double TestDistanceM2 = 1000000;

        /// <summary>
        /// In ellipse mode the limit is doubled because it bounds the sum of both focal distances:
        /// _distanceKM 8 gives TestDistanceKM 16 and TestDistanceM 16000, so the foci midpoint of
        /// foci 10 km apart (sum 10000) is inside.
        /// </summary>
        public EllipseManager(LatLongPt p1, LatLongPt p2, double _distanceKM, bool useCircle)
        {
            TreatAsCircle = useCircle;
            center = new LatLongPt((p1.latitude + p2.latitude) / 2, (p1.longitude + p2.longitude) / 2);
            focus1 = p1;
            focus2 = p2;
            TestDistanceKM = useCircle ? _distanceKM : 2 * _distanceKM;
            TestDistanceM = TestDistanceKM * 1000;
            // The projection is centred on the midpoint, so cen comes out at or near (0,0) and the
            // foci lie roughly symmetric about the origin.
            theProjection = ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.getTransverseMercatorProjection(center.longitude, center.latitude);
            theProjection.latDLngD2xy(center.latitude, center.longitude, out cen.x, out cen.y);
            if (!TreatAsCircle)
            {
                theProjection.latDLngD2xy(focus1.latitude, focus1.longitude, out f1.x, out f1.y);
                theProjection.latDLngD2xy(focus2.latitude, focus2.longitude, out f2.x, out f2.y);
                focusDistM = 2 * Math.Sqrt(f1.x * f1.x + f1.y * f1.y);
            }
            TestDistanceM2 = TestDistanceM * TestDistanceM;
        }

        /// <summary>
        /// Returns the box area in square metres and its corners, relative to the projection
        /// origin; x always spans plus and minus TestDistanceM.
        /// </summary>
        internal double getAreaM2ofBoundingBox(out double minx, out double miny, out double maxx, out double maxy)
        {
            minx = -TestDistanceM;
            maxx = TestDistanceM;
            if (TreatAsCircle)
            {
                miny = -TestDistanceM;
                maxy = TestDistanceM;
                return 4 * TestDistanceM * TestDistanceM;
            }
            else
            {
                // With TestDistanceM as the focal-sum limit and focusDistM as the focus spacing,
                // this is the full minor-axis length; if focusDistM exceeds TestDistanceM the
                // argument is negative and Math.Sqrt returns NaN.
                double minorAxis = Math.Sqrt(TestDistanceM * TestDistanceM - focusDistM * focusDistM);
                miny = -minorAxis / 2;
                maxy = minorAxis / 2;
                return TestDistanceM * minorAxis;
            }
        }

        /// <summary>
        /// Samples eight points at 45-degree bearings, each TestDistanceKM from the midpoint, and
        /// grows an empty bounds to contain them; in ellipse mode that is the doubled distance.
        /// </summary>
        internal LatLngBounds getBounds()
        {
            LatLngBounds bounds = new LatLngBounds();
            LatLongPt tempLLP = new LatLongPt();
            for (double brng = 0; brng < 360; brng += 45)
            {
                allatia.geoMap.Datum.WGS84Datum.getEndPointLatLng(center.latitude, center.longitude, brng, TestDistanceKM, out tempLLP.latitude, out tempLLP.longitude);
                bounds.ExpandBoundsToContain(tempLLP);
            }
            return bounds;
        }

        /// <summary>
        /// Points must already be in this instance's projected metres; returns true at the first
        /// point inside, and false for an empty list.
        /// </summary>
        public bool IsInside(List<ALLATIA.Core.FileIO.Export.Remcom.tempPoint> pts)
        {
            if (TreatAsCircle)
            {
                foreach (ALLATIA.Core.FileIO.Export.Remcom.tempPoint p in pts)
                {
                    // Compares squared distance from the origin, not from cen, against the cached
                    // squared radius; a point exactly on the circle counts as outside.
                    double distsq = p.x * p.x + p.y * p.y;
                    if (distsq < TestDistanceM2)
                        return true;
                }
            }
            else
            {
                foreach (ALLATIA.Core.FileIO.Export.Remcom.tempPoint p in pts)
                {
                    double dist1x = p.x - f1.x;
                    double dist1y = p.y - f1.y;
                    double dist2x = p.x - f2.x;
                    double dist2y = p.y - f2.y;
                    // Sum of straight-line distances to both foci; the point is inside when the
                    // sum is strictly below the limit.
                    double dist = Math.Sqrt(dist1x * dist1x + dist1y * dist1y) + Math.Sqrt(dist2x * dist2x + dist2y * dist2y);
                    if (dist < TestDistanceM)
                        return true;
                }
            }
            return false;
        }
        public static double getDistanceKM(LatLongPt p1, LatLongPt p2)
        {
            double distKm = 0.0;
            double bearing = 0.0;
            allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(p1.latitude, p1.longitude, p2.latitude, p2.longitude, out bearing, out distKm);
            return distKm;
        }

        /// <summary>
        /// Same circle or ellipse rule as IsInside, but in kilometres from the sphere distance
        /// routine, so no projection is involved; empty lists give false.
        /// </summary>
        public bool LatLongIsInside(List<LatLongPt> pts)
        {
            if (TreatAsCircle)
            {
                foreach (LatLongPt p in pts)
                {
                    double dirKM = 0.0;
                    double brng = 0.0;
                    allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(center.latitude, center.longitude, p.latitude, p.longitude, out brng, out dirKM);
                    if (dirKM < TestDistanceKM)
                        return true;
                }
                return false;

            }
            else
            {
                foreach (LatLongPt p in pts)
                {
                    double dirKM1 =0.0;
                    double dirKM2 = 0.0;
                    double brng = 0.0;
                    allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(focus1.latitude, focus1.longitude, p.latitude, p.longitude, out brng, out dirKM1);
                    allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(focus2.latitude, focus2.longitude, p.latitude, p.longitude, out brng, out dirKM2);
                    if (dirKM1 + dirKM2 < TestDistanceKM)
                        return true;
                }
                return false;
            }
        }
    }
}
