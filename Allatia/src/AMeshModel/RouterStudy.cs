using System.Collections.Generic;
using System.Linq;

using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;


namespace AMeshModel
{
    /// <summary>
    /// Container for the individual router run.  
    /// Created ahead of the run, with values copied from qch, then modified after run.
    /// Separate from the ChromosomeData which contains bitmask per simulation and is thus better for RunBestChrome type things.
    /// </summary>
    class RouterStudy
    {
        internal int id;

        int initSeed = 123;

        internal int seedShift = 0;

        internal quickCalcHolder qch;

        //needed for best chrome to know if it hit CE.
        internal Dictionary<int, PtResult> detachedPts = new Dictionary<int, PtResult>();

        //  Hold some results of Run.

        //  Result in this object, the results in the pointtree are volatile.
        internal quickSectorReport theQuickSectorReport;


        /// <summary>
        /// Defaults to 2 unless it is set elsewhere.
        /// </summary>
        internal int inital_final_pass = 2;

        internal int fitnessScore;

        internal int missingMeterCount;

        internal LatLngBounds latLongBnds;
        /// <summary>
        /// -99 means no best seed has been recorded yet.
        /// </summary>
        internal int bestSeed=-99;

        internal List<MeterPt> repeaters_to_add = new List<MeterPt>();

        //  default is addbridge, but it's simple.
        //  initial,addisolated,addbridge,addbase.
        internal RunMode runMode = RunMode.AddBridgeReps;


        internal RouterStudy()
        {
            theQuickSectorReport = new quickSectorReport(0, "all");
        }

        internal RouterStudy(int select, string secName, quickCalcHolder q,int _seedShift)
        {

            id = select;
            qch = q;

            int seed = qch.Model.scaleableMeshControl.theAutoRepeaterPlacement.aSeed1;
            // A configured seed of zero means a random seed is drawn from the holder instead.
            if (seed == 0)
            {
                seed = qch.getARandomRandom();
            }
            initSeed = seed;

            seedShift = _seedShift;

            theQuickSectorReport = new quickSectorReport(select, secName);

        }

        internal int InitSeed
        {
            // The stored seed plus the per-study shift, so studies that share one configured seed
            // still get different sequences. The setter replaces only the base and does not reset
            // the shift.
            get { return initSeed + seedShift; }
            set { initSeed = value; }
        }

        public override string ToString()
        {
            return id.ToString() + "  seed=" + InitSeed.ToString() + " " + qch.ToString() + " fitnes=" + fitnessScore.ToString();
        }



    }
}
