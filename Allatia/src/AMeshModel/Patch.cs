using System.Collections.Generic;

namespace AMeshModel
{
    /// <summary>
    /// Used as a component for defining traffic on a router.  This class is used as a "Collection"
    /// for this purpose, and also separately to define a patch for graphic display
    /// </summary>
    public class Patch:List<PtResult>
    {
        /// <summary>
        /// Total kbps of the meters in this patch, recomputed by setTraffic.
        /// </summary>
        double trafficKBPS; // keep track of what the user-inputted data rate is for this set of meters

        /// <summary>
        /// Maps meter type ID to nominal data rate; SetupMeterTypeTrafficDictionary must be called
        /// before setTraffic.
        /// </summary>
        internal static Dictionary<int, double> dictMeterTypetoTraffic;

        public Patch() : base() { }

        public Patch(PtResult pr) : base() { Add(pr); }

        public double TrafficKBPS { get { return this.trafficKBPS; } set { this.trafficKBPS = value; } }

        internal static void SetupMeterTypeTrafficDictionary(ModelParameters model)
        {
            Patch.dictMeterTypetoTraffic = new Dictionary<int, double>();
            MeterTypeList mtl = MeterTypeList.GetMeterTypesFromFile(model);
            foreach (MeterType mt in mtl.Types)
            {
                dictMeterTypetoTraffic[mt.meterTypeID] = mt.nominal_data_rate;
            }
        }

        /// <summary>
        /// Sums the nominal rate of each meter's type; a type missing from the table adds nothing
        /// and makes the result false, while the partial total is still stored.
        /// </summary>
        internal bool setTraffic()
        {
            bool ok = true;
            double totalTraffic = 0;
            double t;
            foreach (PtResult mpt in this)
            {
                t = 0;
                if (dictMeterTypetoTraffic.TryGetValue(mpt.meterTypeID, out t)) totalTraffic += t;
                else
                    ok = false;
            }
            this.trafficKBPS = totalTraffic;
            return ok;
        }
    }
}
