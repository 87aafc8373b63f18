/*
 * Small value types for choosing router sites. TxCp pairs a transmitter index with a cp index.
 * RouterService collects, for one transmitter, the cp ids it serves as "hi" or "lo" and turns
 * their counts into a weight. SortRouterList drops entries whose weight is zero and orders the
 * rest heaviest first. HopingMatrixElement and TxPoint only hold values.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Geo.LatLng;

namespace AutoRouterPlacement
{
    public class TxCp : IComparable
    {
        public int tx;
        public int cp;
        public TxCp(int t, int c) { tx = t; cp = c; }
        /// <summary>
        /// Only tx is compared, so two pairs with the same tx and different cp rank as equal, and
        /// List.Sort may reorder them.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            TxCp c = (TxCp)obj;
            if (this.tx < c.tx)
                return -1;
            if (this.tx > c.tx)
                return 1;
            return 0;
        }
    }

    /// <summary>
    /// RouterService
    /// a new class invented to make it easier to sort the router list.
    /// has a count embedded in it for this purpose.
    /// </summary>
    public class RouterService : IComparable
    {
        /// <summary>
        /// Holds 100 until preSort recomputes it from the two lists.
        /// </summary>
        public int weight = 100;
        public int txIndex;
        List<int> hi_cps;
        List<int> lo_cps;
        public RouterService(int id) { txIndex = id; hi_cps = new List<int>(); lo_cps = new List<int>(); }
        public RouterService(TxCp t) { txIndex = t.tx; hi_cps = new List<int>(); lo_cps = new List<int>(); hi_cps.Add(t.cp); }
        public void add_hi(int cpid) { hi_cps.Add(cpid); }
        public void add_lo(int cpid) { lo_cps.Add(cpid); }
        // this eliminates a cp from the list, because it is covered by something else.
        public void lose_cp(int cpid) { hi_cps.Remove(cpid); lo_cps.Remove(cpid); }
        /// <summary>
        /// Only the other service's hi cps are appended, all as hi. Its lo cps are not carried
        /// over, and ids already present are added again.
        /// </summary>
        public void Join(RouterService rs) { foreach (int i in rs.hi_cps) add_hi(i); }
        public bool preSort()
        {
            // A hi cp counts nine times a lo cp, so 2 lo and 3 hi give 2 + 27 = 29. It returns
            // true only when both lists are empty.
            weight = lo_cps.Count + 9 * hi_cps.Count;
            return (weight == 0);
        }
        /// <summary>
        /// The comparison is inverted so that Sort puts the largest weight first.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            RouterService c = (RouterService)obj;
            int cWeight = c.weight;
            if (this.weight > cWeight)
                return -1;
            if (this.weight < cWeight)
                return 1;
            return 0;
        }
        public override string ToString()
        {
            return "Tx: " + txIndex + " Weight: " + weight + " Lo: " + lo_cps.Count + " Hi: " + hi_cps.Count;
        }

        public static void SortRouterList(List<RouterService> rsList)
        {
            // The loop runs backwards so RemoveAt does not shift entries not yet visited. It also
            // calls preSort on every entry, so the weights are current before Sort reads them.
            for (int i = rsList.Count - 1; i >= 0; i--)
            {
                if (rsList[i].preSort())
                    rsList.RemoveAt(i);
            }
            rsList.Sort();
        }
    }


    public class HopingMatrixElement
    {
        public int p1;
        public int p2;
        public int hopcount;
        public HopingMatrixElement(int p, int q, int h) { p1 = p; p2 = q; hopcount = h; }
    }

    public class TxPoint
    {
        public double latitude;
        public double longitude;
        public string txid;
        public int index;
        public TxPoint(string s, double lat, double lon) { latitude = lat; longitude = lon; txid = s; index = 0; }
    }

}
