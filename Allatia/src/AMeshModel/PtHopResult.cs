using System.Collections.Generic;

namespace AMeshModel
{
    /// <summary>
    /// A meter during the scalable-mesh sort: its candidate routers with the hop and distance to
    /// each (txhopdist), the router it is finally assigned to, and an optional lock to one router.
    /// </summary>
    public class PtHopResult : PtResult
    {
        internal TxHopAndDistance txhopdist = new TxHopAndDistance();
        /// <summary>
        /// The router chosen for the meter; 0 means none.
        /// </summary>
        public int AssignedTx;
        int lockedTxID = InvalidIndex;

        public PtHopResult(PtResult p) : base(p) { }

        internal void LockToTxID(int txid)
        {
            lockedTxID = txid;
            StripExtraTxIfLocked();
        }

        internal bool IsLocked() { return lockedTxID != InvalidIndex; }

        /// <summary>
        /// A locked meter keeps only the entry of its locked router.
        /// </summary>
        internal void StripExtraTxIfLocked()
        {
            if (!IsLocked()) { return; }
            txhopdist.innerList.RemoveAll(had => had.i != lockedTxID);
        }

        internal List<int> getRouterKeys()
        {
            List<int> keys = new List<int>();
            foreach (IHopAndDistance had in txhopdist.innerList)
            {
                keys.Add(had.i);
            }
            return keys;
        }

        /// <summary>
        /// The RSSI only rises: a weaker signal than the one held is ignored.
        /// </summary>
        internal void SetRSSIKeepBest(double signal)
        {
            if (signal > RSSI)
            {
                SetRSSI(signal);
            }
        }

        /// <summary>
        /// The fewest hops to any router, or -1 when no router is reached.
        /// </summary>
        internal int getMinHop()
        {
            if (txhopdist.getCount() == 0) { return -1; }
            return txhopdist.getMinHop();
        }

        /// <summary>
        /// The routers reached at the fewest hops (ties all count); returns how many there are.
        /// </summary>
        internal int GetBestHoppers(out short maxHop, out List<int> winners)
        {
            winners = new List<int>();
            maxHop = -1;
            if (txhopdist.getCount() == 0) { return 0; }
            maxHop = (short)txhopdist.getMinHop();
            foreach (IHopAndDistance had in txhopdist.innerList)
            {
                if (had.hop == maxHop)
                {
                    winners.Add(had.i);
                }
            }
            return winners.Count;
        }

        /// <summary>
        /// The first router in the list with its hop and distance; 0 and null when there is none.
        /// </summary>
        internal int getFirstTX(out HopAndDistance hd)
        {
            hd = null;
            if (txhopdist.getCount() == 0) { return InvalidIndex; }
            int tx = txhopdist.innerList[0].i;
            hd = txhopdist.getHopforTx(tx);
            return tx;
        }

        /// <summary>
        /// The router with the fewest hops, the shortest distance breaking a tie.
        /// </summary>
        internal IHopAndDistance getBestTXHopAndDistance()
        {
            IHopAndDistance best = null;
            foreach (IHopAndDistance had in txhopdist.innerList)
            {
                if (best == null || HopAndDistance.Comparer(had, best) < 0)
                {
                    best = had;
                }
            }
            return best;
        }

        /// <summary>
        /// Puts the points back in meter index order.
        /// </summary>
        internal static void RestoreToOriginalIndex(ref List<PtHopResult> pts)
        {
            pts.Sort(delegate(PtHopResult a, PtHopResult b) { return a.meterIndex.CompareTo(b.meterIndex); });
        }

        /// <summary>
        /// Orders the points by their best router: fewest hops first, then shortest distance;
        /// points with no router go last.
        /// </summary>
        internal static void SortPointsForBest(ref List<PtHopResult> pts)
        {
            pts.Sort(delegate(PtHopResult a, PtHopResult b)
            {
                IHopAndDistance ha = a.getBestTXHopAndDistance();
                IHopAndDistance hb = b.getBestTXHopAndDistance();
                if (ha == null || hb == null)
                {
                    return (ha == null ? 1 : 0) - (hb == null ? 1 : 0);
                }
                return HopAndDistance.Comparer(ha, hb);
            });
        }
    }
}
