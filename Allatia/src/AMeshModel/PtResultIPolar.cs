/*
 * Converts groups of points around a centre into a boundary polygon. PatchPolar.SetupPtResults
 * places a patch on a transverse Mercator projection centred on its bounds and, if asked, derives
 * each point's angle and radius in kilometres. GetBNAListFromPatch then sorts by angle, keeps the
 * outermost point in each narrow angular slice and closes the ring. InflateAndSmooth raises dents
 * toward their neighbours and pushes each vertex outward into latitude/longitude. Point weights
 * add up into a patch load through SetupLoad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using allatia.geoMap;

namespace AMeshModel
{
    public class PtResultIPolar : PtResultI
    {
        public double theta;
        public double radius;
        public double weight;

        /// <summary>
        /// Default weight is 1, so each point counts once in SetupLoad.
        /// </summary>
        public PtResultIPolar(PtResultI pti)
            : base(pti) 
        { weight = 1; }

        public PtResultIPolar(PtResult pt, int wei)
            : base(pt)
        {
            this.weight = wei;
        }

        /// <summary>
        /// Takes weight from pt and sets the polar values, but x, y, latitude and longitude stay
        /// those of pt until SetRelativePositionKMFromAngle is called.
        /// </summary>
        public PtResultIPolar(PtResultIPolar pt, double thet, double r) : base(pt) { weight = pt.weight; theta = thet; radius = r; }

        public PtResultIPolar(LatLongPt lp) : base(new PtResult(new MeterPt(lp.latitude, lp.longitude,0, 0))) { weight = 1; }
        public LatLongPt getAsLatLongPt()
        {
            return new LatLongPt(this.latitude, this.longitude);
        }
        /// <summary>
        /// Weight comes from the sample population rather than defaulting to 1.
        /// </summary>
        public PtResultIPolar(AutoRouterPlacement.CPEForLeveling cp) : base(new PtResult(new MeterPt(cp.latitude, cp.longitude, 0, 0))) { weight = cp.sample_population; }

        /// <summary>
        /// Radius is in km and the projection works in metres: radius 2 at theta 0 gives xx=2000 m
        /// and x=2 km. Latitude and longitude are overwritten from the projection.
        /// </summary>
        internal void SetRelativePositionKMFromAngle(Projection proj)
        {
            double xx = (1000 * radius) * Math.Cos(theta);
            double yy = (1000 * radius) * Math.Sin(theta);
            proj.xy2LatDLngD(xx, yy, ref this.latitude, ref this.longitude);
            this.x = (float)(xx*.001);
            this.y = (float)(yy*.001);            
        }

        /// <summary>
        /// Expects "longitude,latitude" in that order. A parse failure returns null, while a line
        /// with fewer than two fields yields a point left at MeterPt's default position.
        /// </summary>
        public static PtResultIPolar TryParseLineWithDefaultForLatLngConvert(string line)
        {
            MeterPt pt = new MeterPt();
            string[] tokens = line.Split(new char[] { ',' });
            if (tokens.Length > 1)
            {
                if (!(double.TryParse(tokens[0], out pt.longitude))) { return null; }
                if (!(double.TryParse(tokens[1], out pt.latitude))) { return null; }
            }
            PtResultI p = new PtResultI(pt);

            return new PtResultIPolar(p);
        }

        /// <summary>
        /// Needs x and y set first; theta comes from Atan2 and so lies in -π..π.
        /// </summary>
        public void SetupPolar() 
        {
            theta = Math.Atan2(y, x);
            radius = Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Changes radius only; x and y are not updated.
        /// </summary>
        public void InflatePolar(double fraction) 
        {// too much inflation if fraction is applied to radius, more correct to apply inverse ratio to the distance to (0,0) in XY space
            radius *=fraction;
        }

        /// <summary>
        /// Only ever raises the radius. If both neighbours are farther out, it takes .33 of the
        /// three-way sum (radius 1 with neighbours 2 and 3 gives 1.98). If only the farther one is,
        /// it moves halfway to it (2 with neighbours 3 and 1 gives 2.5). x and y are then rebuilt
        /// from theta.
        /// </summary>
        public void AverageUptoNeighbors(PtResultIPolar left, PtResultIPolar right)
        {
            double lr = Math.Max(left.radius, right.radius);
            double sr = Math.Min(left.radius, right.radius);
            if ((lr > this.radius) && (sr > this.radius))
            {
                this.radius = .33 * (this.radius + sr + lr);
            }
            else if (lr > this.radius)
            {
                this.radius = .5 * (this.radius + lr);
            }
            this.x = (float)(radius * Math.Cos(theta));
            this.y = (float)(radius * Math.Sin(theta));
  
       }


        /// <summary>
        /// Scales by 999 rather than 1000 when turning km into metres, placing the point 0.1%
        /// nearer the origin before projecting it.
        /// </summary>
        public LatLongPt deflateLatLong(Projection proj)
        {
           
            double r = Math.Sqrt(x * x + y * y);
            float factor = 999;
            double dxx = (x * factor);
            double dyy = (y * factor);

            double la = 0, lb = 0;
            proj.xy2LatDLngD(dxx, dyy, ref la, ref lb);
            return new LatLongPt (la,lb);
        }

        /// <summary>
        /// The scale factor is the larger of fraction and (r+minKM)/r, so every point moves out by
        /// at least minKM. For example, r=4, minKM=1 and fraction 1.1 give 1.25, or 5 km. A point
        /// at the origin is scaled by fraction and stays there.
        /// </summary>
        public LatLongPt inflate(allatia.geoMap.Projection proj,double fraction, double minKM)
        {
            ///the point of this function is to extend the radius a bit to make the boundary pattern closer to 
            ///the path length (theoreically the target path loss)... a sort of continual line of sight path.
            double r = Math.Sqrt(x * x + y * y);
            double fac = fraction;
            if (r > 0)
            {
                double desiredFac = (r + minKM) / r;
                fac = Math.Max(desiredFac, fraction);
            }
            double dxx = (x * 1000 * fac);
            double dyy = (y * 1000 * fac);


            double la = 0, lb = 0;
            proj.xy2LatDLngD(dxx, dyy, ref la, ref lb);
            return new LatLongPt(la, lb);

        }
        /// <summary>
        /// Squared distance in km² between two points' planar positions.
        /// </summary>
        public static double getKM2(PtResultIPolar a, PtResultIPolar b)
        {
            return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);
        }
    }

    public class ListPatchPolar : List<PatchPolar>
    {
        public int depth;
        public int samples;
        public int load;
        /// <summary>
        /// Sums the truncated load and the point count of every patch, refreshing each patch's load
        /// on the way.
        /// </summary>
        void setup()
        {
            this.load = 0;
            this.samples = 0;
            foreach (PatchPolar pp in this)
            {
                pp.SetupLoad();
                this.load += pp.TheLoad;
                this.samples += pp.Count;
            }
        }
    }

    public class PatchPolar : List<PtResultIPolar>
    {
        int theLoad = 0;
        public int TheLoad
        {
            get { return theLoad; }
            set { theLoad = value; }
        }

        public PatchPolar() : base() { }
        public PatchPolar(List<PtResultIPolar> pi) : base(pi) { }

        /// <summary>
        /// The total is truncated to int: weights 1.5, 1.5 and 0.7 sum to 3.7 and give 3.
        /// </summary>
        internal int SetupLoad()
        {
            double load = 0.0;
            foreach (PtResultIPolar p in this)
            {
                load += p.weight;

            }
            this.TheLoad = (int)load;
            return TheLoad;
        }
         
        /// <summary>
        /// this function sets up the PtResultI from the PtResult (or in this case the polar version) and returns the LatLongBounds
        /// </summary>
        /// <param name="zPts"></param>
        /// <param name="setupPolar"></param>
        /// <returns></returns>
        public static LatLngBounds SetupPtResults(PatchPolar zPts, bool setupPolar)
        {
            // Every point is flagged as a repeater while the bounds grow to cover it; the bounds
            // must be complete before the projection is built.
            LatLngBounds ltBnds = new LatLngBounds();
            foreach (PtResultIPolar p in zPts)
            {
                p.IsaRepeater = true;
                ltBnds.ExpandBoundsToContain(p);
            }

            // Centring the projection on the bounds makes x and y km offsets from the patch
            // centre, which is what theta and radius are measured from.
            Projection proj1 = quickCalcHolder.getTransverseMercatorProjection(ltBnds.CenterLng, ltBnds.CenterLat);

            foreach (PtResultIPolar p in zPts)
            {
                p.SetRelativePositionKM(proj1);
            }

            // Polar values depend on x and y, so this runs only after the positioning loop.
            if (setupPolar)
            {
                foreach (PtResultIPolar p in zPts)
                {
                    p.SetupPolar();
                }
            }

            return ltBnds;
        }

        /// <summary>
        /// Expects points sorted by angle with the first point repeated at the end. Three smoothing
        /// passes run over interior points, skipping both ends, and change the points in place
        /// before each is inflated.
        /// </summary>
        public static LatLongPts InflateAndSmooth(List<PtResultIPolar> pts, Projection proj, double fraction, double minInflate)
        {
            LatLongPts result = new LatLongPts();

            for (int k = 1; k < 4; k++)
            {
                for (int i = 1; i < pts.Count - 1; i++)//pts[0] is also last
                {
                    double thetad = pts[i + 1].theta - pts[i - 1].theta;
                    // Smooths only where the two neighbours span under .17 radians (about 10°), so
                    // sparse stretches keep their shape.
                    if (thetad < .17)
                    {
                        pts[i].AverageUptoNeighbors(pts[i - 1], pts[i + 1]);
                    }
                }
            }

            foreach (PtResultIPolar p in pts)
            {
                result.Add(p.inflate(proj, fraction, minInflate));
            }
            return result;
        }

        public static List<PtResultIPolar> GetBNAListFromPatch(List<PtResultIPolar> pts, Projection proj)
        {
            // Angles are compared as ints after scaling by 1000, so points less than 0.001 radians
            // apart may compare equal.
            pts.Sort((a, b) => (int)(1000 * (a.theta- b.theta)));

            // tol is 2π/180, two degrees of arc per slice; tol2 is five times that, ten degrees.
            double tol = .25 * Constants.TwoPI / 45;
            double tol2 = 5 * tol;
            int added = 0;

            List<PtResultIPolar> result = new List<PtResultIPolar>();

            // pts must not be empty, as the first point seeds the first slice.
            double lastTheta = pts[0].theta;
            double lastRad = pts[0].radius;
            PtResultIPolar lastP = pts[0];

            for (int k = 1; k < pts.Count; k++)
            {
                PtResultIPolar p = pts[k];
                if (lastP == null) { lastP = p; continue; }

                double thetad = Math.Abs(p.theta - lastTheta);

               
                // A slice is measured from its first point, since lastTheta moves only when a
                // slice closes; within a slice the farthest point is kept. When the gap passes
                // tol, the kept point is emitted and p starts a new slice.
                if (thetad > tol)
                {
                    #region try to add another point
                    if (thetad > tol2)
                    {
                        // For a gap above tol2, a midpoint at a quarter of the two radii's sum is
                        // built and positioned, but only the added counter keeps track of it. A
                        // non-zero count turns on the containment pass below.
                        double imbx = lastTheta + .5 * thetad;
                        if (result.Count > 1)
                        {
                            double newRad = .25 * (p.radius + result[result.Count - 1].radius);
                            PtResultIPolar np = new PtResultIPolar(p, imbx, newRad);
                            np.SetRelativePositionKMFromAngle(proj);
                            added++;
                        }
                    }
                    #endregion try to add another point
                    result.Add(lastP);
                    lastTheta = p.theta;
                    lastP = p;
                    continue;
                }
                if (p.radius > lastP.radius)
                {
                    lastP = p;
                }
            }
            // Emits the last slice's point and appends the first input point after it.
            if (lastP != null)
            {
                result.Add(lastP);
            }
            result.Add(pts[0]);

            // Each input point, pulled slightly inward by deflateLatLong, is tested against the
            // polygon so far; those left outside are added and the whole list is re-sorted by
            // angle.
            if (added > 0)
            {
                List<PtResultIPolar> topAdd = new List<PtResultIPolar>();

                List<LatLongPt> tempp = new List<LatLongPt>();
                foreach (PtResultIPolar p in result)
                {
                    tempp.Add(p.getAsLatLongPt());
                }

                foreach (PtResultIPolar pt in pts)
                {
                    LatLongPt test = pt.deflateLatLong(proj);
                    bool found = PlacementUtilities.InsidePolygonApprox(test, tempp);
                    if (!(found))
                    {
                        topAdd.Add(pt);
                    }
                }

                if (topAdd.Count > 0)
                {
                    foreach (PtResultIPolar ptop in topAdd)
                    {
                        result.Add(ptop);
                    }
                    result.Sort((a, b) => (int)(1000 * (a.theta - b.theta)));
                }
            }
            // Repeats the first vertex at the end to close the ring.
            PtResultIPolar toend = result[0];
            result.Add(toend);

            return result;

        }


    }
}
