using System.Collections.Generic;

namespace AMeshModel
{
    /// <summary>
    /// Useful class for sorting out some dependent assignments for multiple routers
    /// when some meters have no router below the RSSI threshold but there are tx's 
    /// above the HughesNetLOSThreshold
    /// </summary>
    public class SolutionSet
    {
        public PtResult pt;
        public double theSignal;
        public int txStat;

        public SolutionSet(PtResult p, double v, int txPop)
        {
            pt = p;
            theSignal = v;
            txStat = txPop;
        }

        /// <summary>
        /// Used for ordering the results to pick the best one
        /// </summary>
        /// <param name="sols"></param>
        /// <returns></returns>
        internal static SolutionSet getBestSignal (List<SolutionSet> sols)
        {
            // Throws on an empty list; on equal signals the first entry wins.
            SolutionSet theSol = sols[0];
            for (int i = 1; i < sols.Count; i++)
            {
                if (sols[i].theSignal > theSol.theSignal)
                    theSol = sols[i];
            }
            return theSol;
        }

        /// <summary>
        /// Picks the lowest load, using the stronger signal to break ties; with loads 3, 2, 2 and
        /// signals -80, -90, -85 it returns the third.
        /// </summary>
        internal static SolutionSet getLeastBusyRouter(List<SolutionSet> sols)
        {
            SolutionSet theSol = sols[0];
            for (int i = 1; i < sols.Count; i++)
            {
                if (sols[i].txStat < theSol.txStat)
                    theSol = sols[i];
                else if (sols[i].txStat == theSol.txStat && sols[i].theSignal > theSol.theSignal)
                    theSol = sols[i];
            }
            return theSol;
        }
    }
}
