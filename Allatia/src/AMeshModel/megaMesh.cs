/*
 * Picks at most one representative point for each grid cell inside a service boundary, preferring
 * street intersections, then streets, then a fallback point. Segment and SegmentAndDistance hold
 * street pieces, their distance to a cell centre and the planar intersection maths. Snappy scales
 * longitudes by the cosine of the boundary's average latitude and lays a square grid over the
 * scaled bounds. It then lists, for each inside cell, the segments within a radius of the cell
 * centre and runs the per-cell choosers in a fixed order chosen by the snap flags. ReducePoleFile
 * chooses among supplied pole points, while getSnappedStreetPoints builds new points and reports
 * progress and cancellation through a TaskOwner; both undo the scaling before returning points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Util;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// Straight street piece between two consecutive polyline vertices, A to B.
    /// </summary>
    public class Segment
    {
        public LatLongPt A, B;

        public Segment(LatLongPt a, LatLongPt b)
        {
            A = a;
            B = b;
        }
        /// <summary>
        /// Copies the two endpoint references, so the copy shares the same point objects as rhs.
        /// </summary>
        public Segment(Segment rhs)
        {
            A = rhs.A;
            B = rhs.B;
        }

       /// <summary>
       /// Distance from x to this segment as computed by LineSegUtil; Snappy compares it with
       /// radWindow in scaled degrees.
       /// </summary>
       public double getDistance(LatLongPt x)
        {
            return ALLATIA.Geo.LatLng.LineSegUtil.LineSegDist(x, A, B);
        }

       /// <summary>
       /// Axis-aligned box of the two endpoints, latitude extents first and longitude second,
       /// matching the other LatLngBounds constructions; Snappy uses it to find the grid cells the
       /// segment can reach.
       /// </summary>
       public LatLngBounds getBounds()
       {
           double xMin = Math.Min(A.latitude, B.latitude);
           double xMax = Math.Max(A.latitude, B.latitude);
           double yMin = Math.Min(A.longitude, B.longitude);
           double yMax = Math.Max(A.longitude, B.longitude);
           return new LatLngBounds(xMin, xMax, yMin, yMax);
       }

       
    }


    /// <summary>
    /// Segment tagged with its distance from one cell centre, so that a cell's list can be sorted
    /// nearest first.
    /// </summary>
    public class SegmentAndDistance : Segment,IComparable<SegmentAndDistance>
    {
        /// <summary>
        /// Distance from the owning cell's centre, fixed when the segment is added to that cell.
        /// </summary>
        public double CellDistance;

        public SegmentAndDistance(Segment s, double dis)
            : base(s)
        {
            CellDistance = dis;
        }

        /// <summary>
        /// Ascending by CellDistance, so List.Sort leaves the nearest segment at index 0; equal
        /// distances compare as 0.
        /// </summary>
        public int CompareTo(SegmentAndDistance m)
        {
            if (this.CellDistance < m.CellDistance)
                return -1;
            if (this.CellDistance > m.CellDistance)
                return +1;
            return 0;
        }


        /// <summary>
        /// Longitude is passed as x and latitude as y, so the result is rebuilt as (qY, qX) to
        /// restore latitude-then-longitude order.
        /// </summary>
        public LatLongPt getClosestPointOnSegment(LatLongPt X)
        {
            double qX=0;
            double qY=0;
            double DistanceSquared=0;
            LineSegmentUtils.ClosestPointOnSegment(A.longitude, A.latitude, B.longitude, B.latitude, X.longitude, X.latitude, ref qX, ref qY, ref DistanceSquared);
            return new LatLongPt(qY,qX);
        }

        /// <summary>
        /// Same helper, but returns the squared distance so callers can compare it with squared
        /// thresholds such as maxPD2 without a square root.
        /// </summary>
        public double getDistanceToSegmentSquared(LatLongPt X)
        {
            double qX = 0;
            double qY = 0;
            double DistanceSquared = 0;
            LineSegmentUtils.ClosestPointOnSegment(A.longitude, A.latitude, B.longitude, B.latitude, X.longitude, X.latitude, ref qX, ref qY, ref DistanceSquared);
            return DistanceSquared;
        }





    

        /// <summary>
        /// Longitude is x and latitude is y. Xpt is built even when there is no intersection, and
        /// then holds (0,0). segCount receives the interior count.
        /// </summary>
        public static bool DoSegmentsIntersect(SegmentAndDistance v, SegmentAndDistance w, out LatLngHeightLabelPt Xpt, out int segCount)
        {
            double i_x, i_y;
            bool ret = get_line_intersection(v.A.longitude, v.A.latitude, v.B.longitude, v.B.latitude, w.A.longitude, w.A.latitude, w.B.longitude, w.B.latitude, out i_x, out i_y, out segCount);
            Xpt = new LatLngHeightLabelPt(i_y, i_x);
            return ret;
        }

        // Given two lines (p0, p1) and (p2, p3), which intersect at (i_x,i_y).
        // interiorCount tells you whether the intersection point was exterior (0) or interior by 1 or 2 (for very interior).
        public static bool get_line_intersection(double p0_x, double p0_y, double p1_x, double p1_y, double p2_x, double p2_y, double p3_x, double p3_y, out double i_x, out double i_y, out int interiorIntersection)
        {
            double s1_x;
            double s1_y;
            double s2_x;
            double s2_y;
            interiorIntersection = 0;

            i_x = i_y = 0;
            // s1 and s2 are the direction vectors of the first and second segments.
            s1_x = p1_x - p0_x;
            s1_y = p1_y - p0_y;
            s2_x = p3_x - p2_x;
            s2_y = p3_y - p2_y;
            double d;
            // d is the 2D cross product of s1 and s2. It is zero for parallel or collinear
            // segments and for a zero-length segment, so all of these report no intersection. The
            // 1e-12 cutoff is absolute, in coordinate units.
            d = (-s2_x * s1_y + s1_x * s2_y);
            if (Math.Abs(d)< 1e-12)  // parallel -- no intersection
            {  
                return false;
            }

            // d is reused as the parameter along the second segment (0 at p2, 1 at p3), and t is
            // the parameter along the first. Example: (0,0)-(2,0) against (1,-1)-(1,1) gives a
            // cross product of 4 and d = t = 0.5, so the crossing is at (1,0) with interior count
            // 2.
            d = (-s1_y * (p0_x - p2_x) + s1_x * (p0_y - p2_y)) / d;
            double t = (s2_x * (p0_y - p2_y) - s2_y * (p0_x - p2_x)) / (-s2_x * s1_y + s1_x * s2_y);
         
            // Inclusive bounds count touching endpoints as hits, so consecutive segments of one
            // polyline meet at their shared vertex with interior count 0.
            if (d >= 0d && d <= 1d && t >= 0d && t <= 1d )
            {
                    // Collision detected
                    i_x = p0_x + (t*s1_x);
                    i_y = p0_y + (t*s1_y);
                    // Exact comparisons: each segment adds 1 unless the hit lies exactly on one of
                    // its endpoints.
                    if (d != 0d && d != 1d) interiorIntersection++;
                    if (t != 0d && t != 1d) interiorIntersection++;
     
                    return true;

                 
            }
            return false; // No collision
        }



    }

    /// <summary>
    /// Per-cell selection logic: grid building plus the routines that score intersections and pick
    /// poles or points.
    /// </summary>
    class Snappy
    {

        /// <summary>
        /// Candidate crossing with its interior count and squared distance to the cell centre;
        /// sorts nearest first.
        /// </summary>
        class Intersection : IComparable<Intersection>
        {
            public LatLngHeightLabelPt pt;
            public int interiorCount;
            public double dist_Cell;
            public Intersection(LatLngHeightLabelPt pt, int interiorCount, double dist_Cell)
            {
                this.pt = pt;
                this.interiorCount = interiorCount;
                this.dist_Cell = dist_Cell;
            }

            public int CompareTo(Intersection ix)
            {
                if (this.dist_Cell < ix.dist_Cell)
                    return -1;
                if (this.dist_Cell > ix.dist_Cell)
                    return +1;
                return 0;
            }
        }

        /// <summary>
        /// Label copied from pt at construction. FindClosestInteresectionToPoles passes the matched
        /// pole as pt, not the crossing point.
        /// </summary>
        class IntersectionLabel:Intersection
        {
            public string label;
            public IntersectionLabel(LatLngHeightLabelPt pt, int interiorCount, double dist_Cell) : base(pt, interiorCount, dist_Cell) {label=pt.label; }

            public LatLngHeightLabelPt getLatLongPt()
            {
                return pt;
            }
        }

        /// <summary>
        /// Returns at most one of the supplied poles per inside cell, chosen by the snapping rules;
        /// message carries the counts. The scaled-degree frame is shared by every helper called
        /// below.
        /// </summary>
        internal static List<LatLngHeightLabelPt> ReducePoleFile(double snapD, List<LatLngHeightLabelPt> thePoints, ServiceBoundaryFile sabf, string streetDir, double grid_km, double rad_km, bool snapZip, bool snapSt, bool snapX, out string message)
        {
            // snapD is multiplied by 0.001 and divided by KM_PER_DEGREE, so it is taken as metres
            // and turned into degrees; rad_km and grid_km become degrees the same way, and
            // gridsizekm therefore holds degrees.
            double streetSnapDistance = (snapD * 0.001) / BnaLength.KM_PER_DEGREE;
            double radWindow = (rad_km) / BnaLength.KM_PER_DEGREE;
            double gridsizekm = grid_km / BnaLength.KM_PER_DEGREE;
            List<LatLngHeightLabelPt> Snapped = new List<LatLngHeightLabelPt>();

          

            LatLngBounds boundsZip = sabf.SetupBounds();
            double avgLat = boundsZip.getAverageLatitude();
            // Example: an average latitude of 60 gives adjScale 0.5, halving longitudes so that a
            // unit step is about equal in both axes, and invAdjScale 2 restores them.
            double adjScale = Math.Cos((avgLat) * Math.PI / 180);
            double invAdjScale = 1 / adjScale;

            // The Locator grid is built on the scaled bounds, the same frame the streets and poles
            // are put into below.
            LatLngBounds boundsProjZip = new LatLngBounds(boundsZip.latMin, boundsZip.latMax, boundsZip.lngMin * adjScale, boundsZip.lngMax * adjScale);
            Locator thePlace = new Locator(boundsProjZip, gridsizekm);

            List<List<LatLongPt>> listStreetSegmentsDirectional;
            string message2;
            // On failure the message is shown and processing continues with whatever the out list
            // holds.
            if (!Bna.TryGetStreetFrags(sabf, streetDir, out listStreetSegmentsDirectional, out message2))
                System.Windows.Forms.MessageBox.Show(message2);
            // Streets and poles are scaled by adjScale so that all distances below are planar in
            // one frame.
            Bna.SimpleProjection(ref listStreetSegmentsDirectional, adjScale);
            Bna.SimpleProjection(ref thePoints, adjScale);

            LatLngBounds boundsStreet = new LatLngBounds(boundsZip.latMin, boundsZip.latMax, boundsZip.lngMin * adjScale, boundsZip.lngMax * adjScale);
            // Rows and columns cover the scaled box. Example: a height of 0.1 with a cell size of
            // 0.03 gives 1 + 3 = 4 rows.
            int NS = (1 + (int)(boundsStreet.LatHi() / gridsizekm));
            int EW = (1 + (int)(boundsStreet.LngWide() / gridsizekm));
            // Despite its name, this holds the scaled centre of each cell inside the boundary and
            // null outside, and also serves as the inside mask.
            LatLngHeightLabelPt[,] emptyCells = new LatLngHeightLabelPt[EW, NS];
            // Pole lists exist for every cell, but segment lists are created only for inside
            // cells.
            List<LatLngHeightLabelPt>[,] poleCells = new List<LatLngHeightLabelPt>[EW, NS];
            for (int j = 0; j < NS; j++)
                for (int i = 0; i < EW; i++)
                    poleCells[i, j] = new List<LatLngHeightLabelPt>();
            List<SegmentAndDistance>[,] masterCells = new List<SegmentAndDistance>[EW, NS];

            int cellsInsideCount = 0;
            for (int j = 0; j < NS; j++)
            {
                for (int i = 0; i < EW; i++)
                {
                    // The cell centre sits half a cell in from the corner. Its longitude is
                    // multiplied by invAdjScale before PointIsIn, so the boundary test uses
                    // unscaled coordinates.
                    double lat = boundsStreet.latMin + (0.5d + j) * gridsizekm;
                    double lng = boundsStreet.lngMin + (0.5d + i) * gridsizekm;
                    LatLongPt X = new LatLongPt(lat, lng * invAdjScale);
                    if (sabf.PointIsIn(X))
                    {
                        emptyCells[i, j] = new LatLngHeightLabelPt(lat, lng);
                        masterCells[i, j] = new List<SegmentAndDistance>();
                        cellsInsideCount++;
                    }
                    else
                    {
                        masterCells[i, j] = null;
                        emptyCells[i, j] = null;
                    }
                }
            }
            int polesInsideCount = 0;
            foreach (LatLngHeightLabelPt X in thePoints)
            {
                int cx, cy;
                // Poles off the grid or in outside cells are dropped. The Locator takes longitude
                // first.
                if (thePlace.getIndexWhenInside(X.longitude, X.latitude, out cx, out cy))
                    if (emptyCells[cx, cy] != null)
                    {
                        poleCells[cx, cy].Add(X);
                        polesInsideCount++;
                    }
            }



            int segmentTotalCount = 0;
            foreach (List<LatLongPt> Y in listStreetSegmentsDirectional)
            {
                if (Y.Count > 1)
                {
                    // Each consecutive vertex pair becomes a segment; polylines with fewer than
                    // two vertices add nothing.
                    for (int k = 1; k < Y.Count; k++)
                    {
                        Segment s = new Segment(Y[k - 1], Y[k]);
                        LatLngBounds bounds = s.getBounds();
                        int xMin, xMax, yMin, yMax;
                        // The two box corners give the cell index range, so a segment is offered
                        // only to cells covered by its own bounding box.
                        thePlace.getIndex(bounds.lngMin, bounds.latMin, out xMin, out yMin);
                        thePlace.getIndex(bounds.lngMax, bounds.latMax, out xMax, out yMax);

                        for (int j = yMin; j <= yMax; j++)
                            for (int i = xMin; i <= xMax; i++)
                                if (emptyCells[i, j] != null)
                                {
                                    // The distance from the cell centre, not from any pole,
                                    // decides whether the segment joins the cell's list.
                                    double dist = s.getDistance(emptyCells[i, j]);
                                    if (dist < radWindow)
                                    {
                                        masterCells[i, j].Add(new SegmentAndDistance(s, dist));
                                        segmentTotalCount++;
                                    }
                                }
                    }

                }
            }





            int poleSnapCount = 0;
            int streetSnapCount = 0;
            int noSnapCount = 0;
            // Thresholds are squared to match the squared distances used by the helpers.
            double maxRad2 = radWindow * radWindow;
            double maxPD2 = streetSnapDistance * streetSnapDistance;
            for (int j = 0; j < NS; j++)
            {
                for (int i = 0; i < EW; i++)
                {
                    LatLngHeightLabelPt ret = null;
                    if (masterCells[i, j] != null)
                    {
                        // Nearest segment first; FindClosestStreetToPoles scans segments in this
                        // order.
                        if (masterCells[i, j].Count > 1)
                            masterCells[i, j].Sort(); // in place sorting

                        if (masterCells[i, j].Count > 0)
                        {
                            // Preference order: intersection near a pole, then street near a pole,
                            // then the pole nearest the centre. Intersection picks are counted in
                            // streetSnapCount and street picks in noSnapCount, matching the
                            // message labels.
                            if (snapX)
                            {
                                ret = FindClosestInteresectionToPoles(masterCells[i, j], emptyCells[i, j], maxRad2, poleCells[i, j], maxPD2);
                                if (ret != null)
                                    streetSnapCount++;
                            }
                            if (snapSt && ret == null)
                            {
                                ret = FindClosestStreetToPoles(masterCells[i, j], emptyCells[i, j], maxRad2, poleCells[i, j], maxPD2);
                                if (ret != null)
                                    noSnapCount++;
                            }
                        }
                        // The pole fallback also runs for inside cells that have no nearby
                        // segments.
                        if (ret == null)
                        {
                            if (snapZip)
                            {
                                ret = FindClosestPoleToCenter(emptyCells[i, j], maxRad2, poleCells[i, j]);
                                if (ret != null)
                                    poleSnapCount++;
                            }
                        }
                        if (ret != null)
                        {
                            // Undo the longitude scaling before output; each inside cell adds at
                            // most one point.
                            Bna.SimpleProjection(ref ret, invAdjScale);
                            Snapped.Add(ret);
                        }
                    }
                }
            }


            message = "intersections:" + streetSnapCount + "  streets:" + noSnapCount + "   unsnapped pts: " + poleSnapCount + " ";

            return Snapped;

        }

        /// <summary>
        /// Like ReducePoleFile but without poles: it outputs crossing points, nearest points on
        /// streets, or cell centres. It returns false as soon as cancellation is seen, and by then
        /// outPoints may already hold points from earlier rows.
        /// </summary>
        internal static bool getSnappedStreetPoints(out List<LatLongPt> outPoints, ServiceBoundaryFile sabf, string streetDir, double grid_km, double rad_km, bool snapZip, bool snapSt, bool snapX, out string message, TaskOwner taskOwner)
        {
            message = "";
            double radWindow = (rad_km) / BnaLength.KM_PER_DEGREE;
            double gridsizekm = grid_km / BnaLength.KM_PER_DEGREE;

            LatLngBounds boundsZip = sabf.SetupBounds();
            double avgLat = boundsZip.getAverageLatitude();
            double adjScale = Math.Cos((avgLat) * Math.PI / 180);
            double invAdjScale = 1 / adjScale;

            outPoints = new List<LatLongPt>();

            LatLngBounds boundsProjZip = new LatLngBounds(boundsZip.latMin, boundsZip.latMax, boundsZip.lngMin * adjScale, boundsZip.lngMax * adjScale);
            Locator thePlace = new Locator(boundsProjZip, gridsizekm);

            List<List<LatLongPt>> listStreetSegmentsDirectional;
            string message2;
            if (!Bna.TryGetStreetFrags(sabf, streetDir, out listStreetSegmentsDirectional, out message2))
                System.Windows.Forms.MessageBox.Show(message2);
            Bna.SimpleProjection(ref listStreetSegmentsDirectional, adjScale);

            LatLngBounds boundsStreet = new LatLngBounds(boundsZip.latMin, boundsZip.latMax, boundsZip.lngMin * adjScale, boundsZip.lngMax * adjScale);
            int NS = (1 + (int)(boundsStreet.LatHi() / gridsizekm));
            int EW = (1 + (int)(boundsStreet.LngWide() / gridsizekm));
            LatLongPt[,] centerCells = new LatLongPt[EW, NS];

            // Each of the three phases restarts the progress bar at 0 with its own text.
            taskOwner.SetProgressAndText(0, "Projecting points");

            List<SegmentAndDistance>[,] masterCells = new List<SegmentAndDistance>[EW, NS];

            int cellsInsideCount = 0;
            for (int j = 0; j < NS; j++)
            {
                if (taskOwner.IsCancelled()) return false;
                // Progress for this phase is the fraction of rows done.
                int percent = (100 * j) / NS;
                taskOwner.SetProgress(percent);


                for (int i = 0; i < EW; i++)
                {
                    double lat = boundsStreet.latMin + (0.5d + j) * gridsizekm;
                    double lng = boundsStreet.lngMin + (0.5d + i) * gridsizekm;
                    LatLongPt X = new LatLongPt(lat, lng * invAdjScale);
                    if (sabf.PointIsIn(X))
                    {
                        // Kept in scaled coordinates; used later as the distance origin and as the
                        // snapZip fallback point.
                        centerCells[i, j] = new LatLongPt(lat, lng);
                        masterCells[i, j] = new List<SegmentAndDistance>();
                        cellsInsideCount++;
                    }
                    else
                    {
                        masterCells[i, j] = null;
                        centerCells[i, j] = null;
                    }
                }
            }
            taskOwner.SetProgressAndText(0, "Preparing for street snapping");


            int segmentTotalCount = 0;
            int k = 0;
            int kTotal = listStreetSegmentsDirectional.Count;
            foreach (List<LatLongPt> Y in listStreetSegmentsDirectional)
            {
                if (taskOwner.IsCancelled()) return false;

                // With no street lists kTotal is 0, but then the loop body never runs, so there is
                // no division by zero.
                int percent = (100 * k) / kTotal;
                taskOwner.SetProgress(percent);
                
                k++;

                if (Y.Count > 1)
                {
                    for (int j = 1; j < Y.Count; j++)
                    {
                        Segment s = new Segment(Y[j - 1], Y[j]);
                        LatLngBounds bounds = s.getBounds();
                        int xMin, xMax, yMin, yMax;
                        thePlace.getIndex(bounds.lngMin, bounds.latMin, out xMin, out yMin);
                        thePlace.getIndex(bounds.lngMax, bounds.latMax, out xMax, out yMax);

                        for (int j1 = yMin; j1 <= yMax; j1++)
                        {
                            

                            for (int i = xMin; i <= xMax; i++)
                                if (centerCells[i, j1] != null)
                                {
                                    double dist = s.getDistance(centerCells[i, j1]);
                                    if (dist < radWindow)
                                    {
                                        masterCells[i, j1].Add(new SegmentAndDistance(s, dist));
                                        segmentTotalCount++;
                                    }
                                }
                        }
                    }

                }
            }



            taskOwner.SetProgressAndText(0, "Snapping points to streets");
            int poleSnapCount = 0;
            int streetSnapCount = 0;
            int noSnapCount = 0;

            double maxRad2 = radWindow * radWindow;

            for (int j = 0; j < NS; j++)
            {
                if (taskOwner.IsCancelled()) return false;
                int percent = (100 * j) / NS;
                taskOwner.SetProgress(percent);


                for (int i = 0; i < EW; i++)
                {
                    bool IND = false;
                    if (masterCells[i, j] != null)
                    {
                        if (masterCells[i, j].Count > 1)
                            masterCells[i, j].Sort(); // in place sorting

                        if (masterCells[i, j].Count > 0)
                        {
                            LatLongPt ret = null;

                            if (snapX)
                            {

                                // Returns a crossing point within the radius of the centre, or
                                // null.
                                ret = FindClosestInteresection(masterCells[i, j], centerCells[i, j], maxRad2);
                                if (ret != null)
                                    streetSnapCount++;
                                

                            }
                            if (snapSt && ret == null)
                            {
                                // Index 0 is the nearest segment after sorting.
                                // getClosestPointOnSegment always builds a new point, so this
                                // branch always counts as a street snap.
                                ret = masterCells[i, j][0].getClosestPointOnSegment(centerCells[i, j]);
                                if (ret != null)
                                    noSnapCount++;
                            }

                            if (ret != null)
                            {
                                Bna.SimpleProjection(ref ret, invAdjScale);
                                outPoints.Add(ret);
                                IND = true;
                            }
                        }
                        // IND records whether the cell already produced a point; otherwise the
                        // cell centre itself is used when snapZip is set.
                        if (!IND)
                        {
                            if (snapZip)
                            {
                                // centerCells is filled exactly where masterCells is, so this is
                                // non-null here.
                                LatLongPt ret = centerCells[i, j];
                                if (ret != null)
                                {
                                    poleSnapCount++;
                                    Bna.SimpleProjection(ref ret, invAdjScale);
                                    outPoints.Add(ret);
                                }
                            }
                        }
                    }
                }
            }

            message = "Intersections: " + streetSnapCount + ", streets: " + noSnapCount + ", unsnapped pts: " + poleSnapCount + " ";

            return true;

        }


        #region for poles

        /// <summary>
        /// Squared planar distance in scaled degrees; cheaper than a true distance and only ever
        /// compared with squared limits.
        /// </summary>
        private static double getProjectedDistSquared(LatLongPt a, LatLongPt b)
        {
            double dLat = a.latitude - b.latitude;
            double dLon = a.longitude - b.longitude;
            return dLat * dLat + dLon * dLon;
        }

        /// <summary>
        /// A squared limit of 1e-10 treats points within 1e-5 of each other as one place, merging
        /// the same crossing found by several segment pairs.
        /// </summary>
        private static bool isProjectedDistanceSmall(LatLongPt a, LatLongPt b)
        {
            double dLat = a.latitude - b.latitude;
            double dLon = a.longitude - b.longitude;
            return dLat * dLat + dLon * dLon < 0.0000000001d;

        }


        /// <summary>
        /// Scores crossings among the cell's segments and returns the first, counting outward from
        /// the cell centre, whose merged score reaches 4, or failing that 3.
        /// </summary>
        private static LatLongPt FindClosestInteresection(List<SegmentAndDistance> pts, LatLongPt CellCenter, double maxRad2)
        {
            List<Intersection> candidates = new List<Intersection>();

            // j starts at i, so each unordered pair is tested once; the i == j pair always fails
            // because its cross product is zero.
            for (int i = 0; i < pts.Count; i++)
                for (int j = i; j < pts.Count; j++)
                {
                    LatLngHeightLabelPt pt1;
                    int segCount;
                    if (SegmentAndDistance.DoSegmentsIntersect(pts[i], pts[j], out pt1, out segCount))
                    {
                        double Dist_Cell = getProjectedDistSquared(CellCenter, pt1);
                        candidates.Add(new Intersection(pt1, segCount, Dist_Cell));
                    }
                }
           

            if (candidates.Count == 0)
                return null;

            // Nearest to the cell centre first, so the outward walk below returns the closest
            // qualifying spot.
            candidates.Sort();




            // A spot's score is the sum of 1 + interiorCount over its merged candidates. A plain
            // crossing of two segment interiors scores 3 and passes only the second pass. Four
            // segments meeting at one shared vertex give 6 pairs scoring 1 each, so they pass the
            // first pass.
            for (int km = 4; km >= 3; km--)
            {


                // Every candidate, the nearest included, must lie within the search radius of
                // the cell centre.
                int count0 = 1 + candidates[0].interiorCount;
                if (count0 >= km && candidates[0].dist_Cell < maxRad2) // highest count of two directions
                {
                    return candidates[0].pt;
                }
                // The run keeps adding while each candidate coincides with the previous one and
                // restarts otherwise. Candidates beyond the radius are skipped, and because the
                // list is sorted, every later one is beyond it too.
                for (int k = 1; k < candidates.Count; k++)
                    if (candidates[k].dist_Cell < maxRad2)
                    {
                        if (isProjectedDistanceSmall(candidates[k - 1].pt, candidates[k].pt))
                        {
                            count0++;
                            count0 += candidates[k].interiorCount;
                            if (count0 >= km)
                            {
                                return candidates[k].pt;
                            }

                        }
                        else
                        {
                            count0 = 1 + candidates[k].interiorCount;
                            if (count0 >= km)
                            {
                                return candidates[k].pt;
                            }

                        }

                    }
            }
            // No spot within the radius reached a score of 3.
            return null;
        }

        /// <summary>
        /// Same scoring as FindClosestInteresection, but each crossing is replaced by a nearby pole
        /// and the pole is returned.
        /// </summary>
        private static LatLngHeightLabelPt FindClosestInteresectionToPoles(List<SegmentAndDistance> pts, LatLngHeightLabelPt CellCenter, double maxRad2, List<LatLngHeightLabelPt> poles, double maxPD2)
        {

            List<Intersection> candidates = new List<Intersection>();
            List<LatLngHeightLabelPt> polesNear = new List<LatLngHeightLabelPt>();
            // Only poles within the search radius of the cell centre are considered.
            foreach (LatLngHeightLabelPt P in poles)
            {
                double Dist_Pole = getProjectedDistSquared(CellCenter, P);
                if (Dist_Pole < maxRad2)
                    polesNear.Add(P);
            }

            for (int i = 0; i < pts.Count; i++)
                for (int j = i; j < pts.Count; j++)
                {
                    LatLngHeightLabelPt pt1;
                    int segCount;
                    if (SegmentAndDistance.DoSegmentsIntersect(pts[i], pts[j], out pt1, out segCount))
                    {
                        double Dist_Cell = getProjectedDistSquared(CellCenter, pt1);
                        candidates.Add(new Intersection(pt1, segCount, Dist_Cell));
                    }
                }
            if (candidates.Count == 0)
                return null;

            candidates.Sort();

            List<IntersectionLabel> candidatesWithPoleNearInter = new List<IntersectionLabel>();
            // For each crossing, nearest to the centre first, the first pole in polesNear order
            // within the snap distance is taken; this is not necessarily the nearest pole. The
            // crossing's interior count and distance are kept, so the list stays ordered by
            // crossing distance.
            foreach (Intersection L in candidates)
            {
                foreach (LatLngHeightLabelPt P in polesNear)
                {
                    double Dist_Pole = getProjectedDistSquared(P, L.pt);
                    if (Dist_Pole < maxPD2)
                    {
                        IntersectionLabel T = new IntersectionLabel(P, L.interiorCount, L.dist_Cell);
                        candidatesWithPoleNearInter.Add(T);
                        break;
                    }
                }
            }

            // No crossing had a pole close enough.
            if (candidatesWithPoleNearInter.Count == 0)
                return null;

            // Coincidence is tested between pole points, so several crossings matched to the same
            // pole add up into one score; no radius check is needed because the poles were already
            // filtered.
            for (int km = 4; km >= 3; km--)
            {


                int count0 = 1 + candidatesWithPoleNearInter[0].interiorCount;
                if (count0 >= km) // highest count of two directions
                {
                    // Returns the matched pole object itself, not a copy.
                    return candidatesWithPoleNearInter[0].getLatLongPt();
                }
                for (int k = 1; k < candidatesWithPoleNearInter.Count; k++)
                {
                    if (isProjectedDistanceSmall(candidatesWithPoleNearInter[k - 1].pt, candidatesWithPoleNearInter[k].pt))
                    {
                        count0++;
                        count0 += candidatesWithPoleNearInter[k].interiorCount;
                        if (count0 >= km)
                        {
                            return candidatesWithPoleNearInter[k].getLatLongPt();
                        }

                    }
                    else
                    {
                        count0 = 1 + candidatesWithPoleNearInter[k].interiorCount;
                        if (count0 >= km)
                        {
                            return candidatesWithPoleNearInter[k].getLatLongPt();
                        }

                    }

                }
            }
            return null;
        }


        /// <summary>
        /// Walks the nearby poles from the one closest to the cell centre and returns a copy of the
        /// first one whose squared distance to any of the cell's segments is under maxPD2. Returns
        /// null when no pole qualifies, including when the list is empty.
        /// </summary>
        private static LatLngHeightLabelPt FindClosestStreetToPoles(List<SegmentAndDistance> segments, LatLngHeightLabelPt CellCenter, double maxRad2, List<LatLngHeightLabelPt> poles, double maxPD2)
        {
           
            List<LatLngHeightLabelDistancePt> polesNear = new List<LatLngHeightLabelDistancePt>();
            foreach (LatLngHeightLabelPt P in poles)
            {
                double Dist_Pole = getProjectedDistSquared(CellCenter, P);
                if (Dist_Pole < maxRad2)
                    polesNear.Add(new LatLngHeightLabelDistancePt(P, Dist_Pole));
            }

            polesNear.Sort((LatLngHeightLabelDistancePt a, LatLngHeightLabelDistancePt b) => a.distance.CompareTo(b.distance));

            foreach (LatLngHeightLabelDistancePt P in polesNear)
            {
                for (int i = 0; i < segments.Count; i++)
                {
                    double Dist_street = segments[i].getDistanceToSegmentSquared(P);
                    if (Dist_street < maxPD2)
                    {

                        return new LatLngHeightLabelPt((LatLngHeightLabelPt)P);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a copy of the pole nearest the cell centre within the search radius, or null if
        /// none is that close.
        /// </summary>
        private static LatLngHeightLabelPt FindClosestPoleToCenter(LatLngHeightLabelPt CellCenter, double maxRad2, List<LatLngHeightLabelPt> poles)
        {

            List<LatLngHeightLabelDistancePt> polesNear = new List<LatLngHeightLabelDistancePt>();
            foreach (LatLngHeightLabelPt P in poles)
            {
                double Dist_Pole = getProjectedDistSquared(CellCenter, P);
                if (Dist_Pole < maxRad2)
                    polesNear.Add(new LatLngHeightLabelDistancePt(P, Dist_Pole));
            }
            if (polesNear.Count == 0)
                return null;

            // Sorting by squared distance gives the same order as sorting by distance, so index 0
            // is the nearest.
            polesNear.Sort((LatLngHeightLabelDistancePt a, LatLngHeightLabelDistancePt b) => a.distance.CompareTo(b.distance));

            return new LatLngHeightLabelPt( (LatLngHeightLabelPt)polesNear[0]);
        }

        #endregion
    }


}
