using System;
using ALLATIA.Geo.LatLng;


namespace AMeshModel
{
    /// <summary>
    /// this class gathers together all the scattered globals we use in the arp design process.
    /// let it become the new entry point for the ARP design process.
    /// </summary>
    public class AutoRepeaterPlacement
    {
        public bool allowEarlyTermination = true;
        public bool runIndividualElimination = true;

        internal int initialPercent = 25;
        internal int initialPercentBase = 33;
        internal int pathDiscoveryPercent = 25;

        public int numberLoops = 16;
        public int baseLoops = 3;
        public int singleCalcRedundancy = 1;
        public int aSeed1 = 1;

        public int minMetersToKeepARepeater = 5; // range before removing a repeater in OptimizeMin 
        /// <summary>
        /// the cost of one repeater in the design fitness.
        /// the other error terms (unassigned CPEs, overloaded routers, stress)
        /// are measured relative to it.
        /// </summary>
        public static int RepeaterFitnessCost = 20;

        // make the fitness a simple minimizing function:
        // each repeater used costs minMetersToKeepARepeater (at least 1),
        // added to the unassigned measure.
        public int getARPFitness(int repUsed, int unAsM)
        {
            // a repeater counts at least 1 even when minMetersToKeepARepeater is zero or negative;
            // with the default 5, three repeaters and 7 unassigned give 5*3 + 7 = 22. Lower is
            // better.
            return Math.Max(1, minMetersToKeepARepeater) * repUsed + unAsM;  // this is obviously the old Meters method

        }

        /// <summary>
        /// combines the factors we need into a fitness.
        /// </summary>
        /// <param name="numrep"></param>
        /// <param name="unas"></param>
        /// <param name="ol"></param>
        /// <param name="stress"></param>
        /// <returns></returns>
        internal static int GetFitness(int numrep, int unas, int ol, int stress)
        {
            // with RepeaterFitnessCost 20, 4 repeaters, 2 unassigned, 1 overloaded and stress 5
            // give 80 + 5 + 20 + 3 = 108. Since RepeaterFitnessCost is static and public, changing
            // it changes every design's score.
            return numrep * RepeaterFitnessCost + stress + 10 * unas + 3 * ol;
        }
    }
}
