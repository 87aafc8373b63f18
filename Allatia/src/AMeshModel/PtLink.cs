using System;
using System.Xml.Serialization;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;

namespace AMeshModel
{
    /// <summary>
    /// Container class for a PtResult pair meter-router.
    /// 
    /// Operations on a RD[r] list will yield a collection of these objects
    /// that will form a report of the meter-router connections.
    /// 
    /// This is really a base class that has some pointers to more detailed 
    /// meter and router objects.
    /// It is used exclusively on Meter-Node type links.
    /// 
    /// </summary>
    [Serializable]
    public class PtLink
    {
        /// <summary>
        /// pt1 is the master point and pt2 the member point, as the MIF writers below treat them.
        /// </summary>
        public PtResult pt1;
        public PtResult pt2;
        /// <summary>
        /// Stays at -1 unless the three-argument constructor sets it.
        /// </summary>
        public int generation = -1;

        public PtLink(PtResult p1, PtResult p2)
        {
            pt1 = p1;
            pt2 = p2;
        }

        public PtLink(PtResult p1, PtResult p2, int gen)
        {
            pt1 = p1;
            pt2 = p2;
            generation = gen;
        }

        private string AddQ(string s) { return "\"" + s.ToString() + "\""; }
        private string AddCQ(string s) { return ",\"" + s.ToString() + "\""; }
        private string AddC(string s) { return "," + s.ToString(); }

        /// <summary>
        /// Row layout: the master's quoted index, worst signal, member hops, quoted router ID from
        /// the master's router index and the master's MID columns, then the member's quoted index,
        /// RSSI and MID columns.
        /// </summary>
        public string ToCSVForMIF(ModelParameters mp)
        {
            string result = AddQ(pt1.getMeterIndex().ToString());
            result += AddC(string.Format("{0:00.0}", pt1.getWorstSignal()));
            result += AddC(pt2.hops.ToString());
            result += AddCQ(mp.getTxIDFromIndex(pt1.getTxIndex()).PadRight(8));
            result += AddC(pt1.ToMIDString()); // pt1 is the MPt, pt2 is the memberPt.
            string result2 = AddCQ(pt2.getMeterIndex().ToString());
            result2 += AddC(string.Format("{0:00.0}", pt2.RSSI));
            result2 += AddC(pt2.ToMIDString());
            return result + result2;
        }

        /// <summary>
        /// Same layout, but the first column is the caller's label and the second is the member's
        /// RSSI in place of the master's worst signal.
        /// </summary>
        public string ToCSVForMIF(ModelParameters mp, string firstItem)
        {
            string result = AddQ(firstItem);
            result += AddC(string.Format("{0:00.0}", pt2.RSSI));
            result += AddC(pt2.hops.ToString());
            result += AddCQ(mp.getTxIDFromIndex(pt1.getTxIndex()).PadRight(8));
            result += AddC(pt1.ToMIDString()); // pt1 is the MPt, pt2 is the memberPt.
            string result2 = AddCQ(pt2.getMeterIndex().ToString());
            result2 += AddC(string.Format("{0:00.0}", pt2.RSSI));
            result2 += AddC(pt2.ToMIDString());
            return result + result2;
        }

        private double getDistance()
        {
            return Bearing.getDistanceGreatCircleHaversine(pt1, pt2);
        }

    }

    /// <summary>
    /// InstalledMeterPt has a slightly different meaning from the other meter types
    /// with respect to some fields.
    /// MeterID is the Unit ID (but it can also be an isolated meter, which then can
    /// have the existing MeterIndex of zero)
    /// Individual Meter Index is a sequential number from 1 to the number of meters
    /// Individual Meter Parent Index is also an integer from 1 to the number of meters 
    /// Since that changes if we recompute the topology, we also need the ParentID field
    /// Tx_Name is the router's ID.  This is included as a convenience, but the 
    /// Tx_Index is the number from 1 to the number of Routers and can change - so is 
    /// volatile.
    /// 
    /// Note that there will be no Routers or other meters as a part of this class.
    /// Rotuers will be built from their own class.  For tracking associations,
    /// we can use our own meter index and our Tx_Index:ParentIndex relationship and
    /// the relationship between Routers from their Name and Index.  This also has
    /// the benefit of being of minimal size, avoiding the building of the whole
    /// model once the meter ids are loaded and avoiding the potentially 
    /// computationally expensive idenification of an existing Router.
    /// </summary>
    [Serializable]
    public class InstalledMeterPt : MeterPt, ICSVReadable
    {
        /// <summary>
        /// An empty ID and index zero mark an isolated or unassigned meter.
        /// </summary>
        public const string InvalidID = "";
        public const int InvalidIndex = 0;
        
        // This Tx Index is volatile, but is the desired form for fast calcs
        public int TxIndex;  // volitile, will be changed to match the results
        public int ParentIndex; // volatile, will be changed to match the results
        public MeterStatus Status;

        public static string[] ErrorDescriptionsArray()
        {
            return new string[] { ((MeterStatus)MeterStatus.ParentUndefined).ToString (),
                                  ((MeterStatus)MeterStatus.ParentNotSpecified).ToString (),
                                  ((MeterStatus)MeterStatus.RFIsolated).ToString (),
                                  ((MeterStatus)MeterStatus.UnknownError).ToString (),
                                  ((MeterStatus)MeterStatus.OtherError).ToString () }; 
        }

        // These serve as a convenience function, and not for calculations (they are not volatile)
        public string TxName = "";
        public string ParentID = "";
        public int Hops = -1;

        public InstalledMeterPt() { }
        public InstalledMeterPt (InstalledMeterPt p) : base(p)
        {
            this.TxName = p.TxName;
            this.ParentID = p.ParentID;
            this.Status = p.Status;
        }

        // Override in order to fit the new meter index category
        internal string ToCSV()
        {
            const string Q = "\"";
            string result = meterIndex.ToString()  + ","
                + string.Format("{0:0.#######}", this.longitude) + "," + string.Format("{0:0.#######}", this.latitude) + ","
                + Q + meterID + Q + "," + meterTypeID.ToString() + ","
                + MeterType.Print2(measuredRSSI) + "," + Q + this.AddressField + Q + "," + Q + this.UserKey + Q + "," + Q + this.MeterLabel + Q
                + "," + this.Antenna_height.ToString("###0.0") + "," + this.ParentIndex.ToString () + "," + Q + this.ParentID + Q + "," + Q + this.TxName + Q + "," + ((int)Status).ToString () + "," + this.Hops;

            return result;
        }

        /// <summary>
        /// Needs at least 15 columns; extra columns are ignored.
        /// </summary>
        public bool ReadCSVLine(string[] a)
        {
            if (a.Length < 15) return false;

            bool ok = true;
            ok &= int.TryParse(a[0], out this.meterIndex);
            ok &= double.TryParse(a[1], out longitude); // pp.x
            ok &= double.TryParse(a[2], out latitude); // pp.y
            string theString = a[3].Trim(); // MeterID
            // The meter ID is taken through MeterPt.getStringfromCSV because it is written with
            // quotes.
            this.meterID = MeterPt.getStringfromCSV(theString);
            ok &= int.TryParse(a[4], out meterTypeID);
            ok &= double.TryParse(a[5], out measuredRSSI);
            this.AddressField = a[6].Trim();
            this.UserKey = a[7].Trim();
            this.MeterLabel = a[8].Trim();
            ok &= float.TryParse(a[9], out Antenna_height);
            ok &= int.TryParse(a[10], out ParentIndex);
            ParentID = a[11];
            TxName = a[12];
            int s = 0;
            ok &= int.TryParse (a [13], out s);
            // Only the low seven bits of the stored status are kept.
            Status = (MeterStatus)(s & 0x7F);
            ok &= int.TryParse(a[14], out Hops);
            // Returns false when any numeric field failed to parse, so callers can detect a bad line
            // from this result.
            return ok;
        }

        public override string ToString()
        {
            return "ID: " + this.meterID.PadRight(8) 
                + ", Ix: " + this.meterIndex.ToString().PadRight(5) 
                + ", P ID: " + this.ParentID.PadRight(8)
                + ", P Ix: " + this.ParentIndex.ToString().PadRight(5)
                + ", H: " + this.Hops.ToString().PadRight(3) 
                + ", Tx ID: " + this.TxName.PadRight(8) + ", Tx Ix: " + this.TxIndex.ToString().PadRight(2);
        }

    }
}
