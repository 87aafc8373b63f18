/*
 * Provides integer pair keys and static helpers for placing and projecting points. mm_pair stores
 * its two values smallest first, so the pair is unordered; tm_pair keeps the order given. Both
 * pair types give value equality, head-then-tail ordering and a hash built from both ints, and the
 * item subclasses add a signal value. PlacementUtilities has an even-odd point-in-polygon test,
 * local x/y projection with sequential indexing, and random placement of points along street
 * polylines read from .bna files. getLocationsAlongStreets loads the files, keeps polylines
 * touching the boundary and calls CreatePointsWork twice with one seed, rescaling the request by
 * the first run's yield; the DA and String methods repackage that result.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ALLATIA.Util;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Core.Query;

namespace AMeshModel
{
    /// <summary>
    /// Unordered pair: the constructor puts the smaller value in head, so (7,3) and (3,7) build the
    /// same pair, and equality, ordering and hashing all treat them as one.
    /// </summary>
    public class mm_pair : IComparable<mm_pair>
    {
        public int head;
        public int tail;

        /// <summary>
        /// Equal arguments take the else branch and give head == tail, e.g. (5,5) stays 5 5.
        /// </summary>
        public mm_pair(int aa,int bb)
        {
            if (aa < bb)
            {
                head = aa; tail = bb;
            }
            else
            {
                head = bb; tail = aa;
            }
        }

        public override string ToString()
        {
            return head.ToString() + " " + tail.ToString();
        }

        /// <summary>
        /// Orders by head, then by tail, so (1,9) sorts before (2,0) and (2,0) before (2,4); it
        /// returns zero only when both ends match, which agrees with Equals.
        /// </summary>
        public int CompareTo(mm_pair thepair)
        {
            if (head < thepair.head)
            {
                return -1;
            }
            else if (head > thepair.head)
            {
                return 1;
            }
            else
            {
                if (tail < thepair.tail)
                {
                    return -1;
                }
                else if (tail > thepair.tail)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns false for null or for any object that is not an mm_pair; a derived mm_item is
        /// still compared on head and tail only.
        /// </summary>
        public override bool Equals(object obj)
        {
            mm_pair pair2;
            pair2 = obj as mm_pair;
            if (pair2 != null)
            {
                if (head == pair2.head && tail == pair2.tail)
                { return true; }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Puts head in the upper 32 bits and tail in the lower 32, then hashes the 64-bit
            // value; the cast to uint keeps a negative tail from sign-extending into head's bits,
            // and equal pairs hash equally.
            return (((ulong)head << 32) | (uint)tail).GetHashCode();
        }
    }

    /// <summary>
    /// Ordered pair: unlike mm_pair, the constructor keeps the arguments as given, so (1,2) and
    /// (2,1) are different keys.
    /// </summary>
    public class tm_pair : IComparable<tm_pair>
    {
        public int tx;
        public int m;

        public tm_pair(int t,int _m)
        {
            tx = t; m = _m;
        }

        public override string ToString()
        {
            return tx.ToString() + " " + m.ToString();
        }

        /// <summary>
        /// Same lexicographic order as mm_pair: tx first, then m.
        /// </summary>
        public int CompareTo(tm_pair thepair)
        {
            if (tx < thepair.tx)
            {
                return -1;
            }
            else if (tx > thepair.tx)
            {
                return 1;
            }
            else
            {
                if (m < thepair.m)
                {
                    return -1;
                }
                else if (m > thepair.m)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public override bool Equals(object obj)
        {
            tm_pair pair2;
            pair2 = obj as tm_pair;
            if (pair2 != null)
            {
                if (tx == pair2.tx && m == pair2.m)
                { return true; }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Same 64-bit packing as mm_pair, with tx high and m low.
            return (((ulong)tx << 32) | (uint)m).GetHashCode();
        }
    }

    /// <summary>
    /// The signal value takes no part in Equals, CompareTo or GetHashCode, so two items with the
    /// same tx and m but different signals count as equal keys.
    /// </summary>
    public sealed class tm_item : tm_pair
    {
        public double signal;

        public tm_item(double d, int t, int _m)
            : base(t, _m)
        {
            signal = d;
        }

    }

    public sealed class mm_item : mm_pair
    {
        public double signal;

        /// <summary>
        /// The base constructor sorts m1 and m2, so which one was passed first is not kept.
        /// </summary>
        public mm_item(double d, int m1, int m2)
            : base(m1, m2)
        {
            signal = d;
        }
    }

    public class PlacementUtilities
    {
        /// <summary>
        /// http://en.wikipedia.org/wiki/Point_in_polygon
        /// </summary>
        public static bool InsidePolygonApprox(LatLongPt pd, List<LatLongPt> vertices)
        {
            // Longitude is x and latitude is y, used directly in degrees, so the test is planar
            // and only approximate on the sphere; it counts the polygon edges crossed by a ray
            // from the point toward increasing y.
            double x = pd.longitude;
            double y = pd.latitude;

            // An empty list gets past this check and then fails at the index below with an
            // out-of-range exception.
            if (vertices == null)
            {
                throw new ArgumentNullException();
            }

            int crossings = 0;
            // Starting from the last vertex makes the first edge tested the closing edge from last
            // to first, so the list need not repeat its first vertex; a repeated vertex forms a
            // zero-width edge that the x test never accepts.
            LatLongPt pt = vertices[vertices.Count - 1];
            double vx = pt.longitude;
            double vy = pt.latitude;
            double ppx, ppy;

            for (int j = 0; j < vertices.Count; j++)
            {
                ppx = vx;
                ppy = vy;
                pt = vertices[j];
                vx = pt.longitude;
                vy = pt.latitude;

                // True when exactly one endpoint lies strictly right of x, i.e. the edge spans the
                // point's x; vertical edges fail this test, so vx - ppx below is never zero.
                if ((x < vx) != (x < ppx))
                {
                    // Skips edges that lie wholly below the point; an edge wholly above it counts
                    // at once, and otherwise the edge's y at x is interpolated.
                    if (!(y > ppy) || !(y > vy))
                    {
                        if (y < ppy && y < vy)
                        {
                            crossings++;
                        }
                        else if (y < (x - ppx) * ((vy - ppy) / (vx - ppx)) + ppy)
                        {
                            crossings++;
                        }
                    }
                }
            }

            // Even-odd rule: an odd number of crossings means inside.
            return (crossings & 1) != 0;
        }

        /// <summary>
        /// Projects each point with a transverse Mercator projection centred on center, scales both
        /// outputs by 0.001 into float x and y, and overwrites Local_index with the list position
        /// 0, 1, 2 and so on.
        /// </summary>
        public static void SetupXYandLocalIndex(
            List<PtResultI> listPRI,
            LatLongPt center)
        {
            allatia.geoMap.Projection p = quickCalcHolder.getTransverseMercatorProjection(
                center.longitude, center.latitude);

            int li = 0;

            foreach (PtResultI pr in listPRI)
            {
                double dx, dy;
                p.latDLngD2xy(pr.latitude, pr.longitude, out dx, out dy);
                pr.x = (float)(0.001 * dx);
                pr.y = (float)(0.001 * dy);
                pr.Local_index = li++;
            }
        }

        /// <summary>
        /// Same projection and numbering as the PtResultI overload, applied to PtResultIWG lists.
        /// </summary>
        public static void SetupXYandLocalIndex(
            List<PtResultIWG> listPRI,
            LatLongPt center)
        {
            allatia.geoMap.Projection p = quickCalcHolder.getTransverseMercatorProjection(
                center.longitude, center.latitude);

            int li = 0;

            foreach (PtResultIWG pr in listPRI)
            {
                double dx, dy;
                p.latDLngD2xy(pr.latitude, pr.longitude, out dx, out dy);
                pr.x = (float)(0.001 * dx);
                pr.y = (float)(0.001 * dy);
                pr.Local_index = li++;
            }
        }

        /// <summary>
        /// Renumbers Local_index by list position and leaves x and y unchanged.
        /// </summary>
        public static void SetupLocalIndex(
            List<PtResultIWG> listPRI)
        {
            int li = 0;

            foreach (PtResultIWG pr in listPRI)
            {
                pr.Local_index = li++;
            }
        }

        /// <summary>
        /// Splits the generated points into parallel lists, where lats[i] and longs[i] belong to
        /// the same point, and returns their count; it returns 0 with empty lists when
        /// getLocationsAlongStreets finds no input.
        /// </summary>
        public static int getLocationsAlongStreetsDA(string bnaDir, string boundingPoly,
            int number, double setback_m, double dev_over_mean,
            out List<double> lats, out List<double> longs)
        {
            List<LatLongPt> retPts = getLocationsAlongStreets(bnaDir, boundingPoly,
                number, setback_m, dev_over_mean);

            lats = new List<double>(retPts.Count);
            longs = new List<double>(retPts.Count);

            foreach (LatLongPt arg in retPts)
            {
                lats.Add(arg.latitude);
                longs.Add(arg.longitude);
            }

            return retPts.Count;
        }

        /// <summary>
        /// Joins each point's ToBnaString with a trailing newline; an empty point list gives an
        /// empty string.
        /// </summary>
        internal static string getLocationsAlongStreetsString(string bnaDir, string boundingPoly,
            int number, double setback_m, double dev_over_mean)
        {
            List<LatLongPt> lpts = getLocationsAlongStreets(bnaDir, boundingPoly, number, setback_m, dev_over_mean);
            string resp = "";
            foreach (LatLongPt ll in lpts)
            {
                resp = resp + ll.ToBnaString() + "\n";
            }
            return resp;
        }

        /// <summary>
        /// Places points along every segment of every polyline at a mean spacing of total length
        /// over numberMeters, keeps only those inside the boundary, then thins them at random
        /// toward numberMeters.
        /// </summary>
        public static List<LatLongPt> CreatePointsWork(ALLATIA.Geo.LatLng.ServiceBoundaryFile sabf, Random rand,
            List<ALLATIA.Geo.LatLng.LatLongPts> poly_frags, int numberMeters, double offset, double dev_mean)
        {
            List<LatLongPt> retpts = new List<LatLongPt>(numberMeters);
            LatLngBounds bounds = sabf.SetupBounds();
            // The cosine of the bounds' mid latitude and its reciprocal are passed to each segment
            // call, along with the BnaLength measure built at that latitude.
            double latAvg = (bounds.latMax + bounds.latMin) / 2.0;
            double cosLatAvg = Math.Cos(latAvg * Constants.DegreesToRadians);
            double oneOverCos = 1.0 / cosLatAvg;
            BnaLength blen = new BnaLength(latAvg);
            double length = blen.getLength(poly_frags);
            // Example: 50 length units of street and 500 requested points give a mean spacing of
            // 0.1 units.
            double meanDist = length / numberMeters;
            List<LatLongPt> meterpts = new List<LatLongPt>();
            double offsetloc = 0.001 * offset;
            double xinit = 0;
            foreach (ALLATIA.Geo.LatLng.LatLongPts fl in poly_frags)
            {
                for (int i = 1; i < (fl).Count; i++)
                {
                    // xinit is returned and passed back in, so the along-path position carries
                    // from one segment to the next and across polylines instead of restarting at
                    // each.
                    xinit = CreateMeterPoints.ProcessSegStandard(rand, blen, meterpts,
                       fl[i - 1], fl[i], xinit, meanDist, offsetloc, dev_mean, cosLatAvg, oneOverCos);
                }
            }

            List<LatLongPt> meterpts2 = new List<LatLongPt>();
            foreach (LatLongPt arg in meterpts)
            {
                if (sabf.PointIsIn(arg))
                {
                    meterpts2.Add(arg);
                }
            }

            // Used as a keep probability: 500 requested with 800 points inside gives 500/801 ≈
            // 0.62, so about 500 are kept on average; with only 300 inside, the ratio exceeds 1
            // and every point is kept.
            double asymptoteNumber = numberMeters / (1.0 + meterpts2.Count) * 1.0;

            for (int i = 0; i < meterpts2.Count; i++)
            {
                LatLongPt lp = meterpts2[i];
                if (rand.NextDouble() <= asymptoteNumber)
                {
                    retpts.Add(new LatLongPt(lp.latitude, lp.longitude));
                }
            }

            return retpts;
        }

        public static List<LatLongPt> getLocationsAlongStreets(string bnaDir, string boundingPoly,
            int number, double setback_m, double dev_over_mean)
        {
            List<LatLongPt> retPts = new List<LatLongPt>(number);
            // Returns an empty list when the street directory is missing, holds no .bna files, or
            // the boundary file is missing.
            if (!Directory.Exists(bnaDir))
            {
                return retPts;
            }
            string[] sa = Directory.GetFiles(bnaDir, "*.bna");
            if (sa.Length < 1)
            {
                return retPts;
            }

            if (!File.Exists(boundingPoly))
            {
                return retPts;
            }


            ALLATIA.Geo.LatLng.ServiceBoundaryFile sabf = new ALLATIA.Geo.LatLng.ServiceBoundaryFile(boundingPoly);
            sabf.SetupBounds();

            List<ALLATIA.Geo.LatLng.LatLongPts> bnapts = new List<ALLATIA.Geo.LatLng.LatLongPts>();
            List<ALLATIA.Geo.LatLng.LatLongPts> poly_frags = new List<ALLATIA.Geo.LatLng.LatLongPts>();

            foreach (string bnaName in sa)
            {
                string errMsg;
                // A failed read only shows a message box; the loop still goes on with whatever
                // bnapts holds.
                bool b = Bna.ReadItemsFromBna(bnaName, out bnapts, out errMsg);
                if (!b)
                {
                    System.Windows.Forms.MessageBox.Show(errMsg);
                }
                foreach (ALLATIA.Geo.LatLng.LatLongPts fullPoly in bnapts)
                {
                    // A polyline is kept whole once any of its vertices falls inside, and break
                    // makes it be added only once; its outside points are dropped later by
                    // CreatePointsWork.
                    foreach (LatLongPt pt in fullPoly)
                    {
                        if (sabf.PointIsIn(pt))
                        {
                            poly_frags.Add(fullPoly);
                            break;
                        }
                    }
                }
            }

            // The seed is the clock's millisecond component (0–999), and both runs use it, so the
            // second run replays the same random sequence with a different count.
            int seed = DateTime.Now.Millisecond;
            retPts = CreatePointsWork(sabf, new Random(seed), poly_frags,
                number, setback_m, dev_over_mean);

            if (retPts.Count == 0)
            {
                return retPts;
            }

            // Rescales the request by the first run's yield: 100 requested and 80 produced gives
            // 100*100/80 = 125 for the second run. The product is int arithmetic and wraps when
            // number exceeds 46340.
            int trialNumber = number * number / retPts.Count;

            retPts = CreatePointsWork(sabf, new Random(seed), poly_frags,
                trialNumber, setback_m, dev_over_mean);

            return retPts;
        }

    }
}
