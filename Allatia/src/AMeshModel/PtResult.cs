/*
 * Carries one meter's routing outcome alongside its location data: the parent it hangs from, its
 * hop count, the transmitter it reaches, the RSSI of its own link and the weakest RSSI anywhere on
 * its path. A meter is reset with InitializeAsTotallyDisconnected. It is then joined either
 * directly with ConnectToTx or below an already connected meter with SetParent, which inherits the
 * parent's transmitter and worst signal. PtResult records are saved and loaded as 16-field CSV
 * lines, and the edit methods compare and copy the same set of user-editable fields. PtResultR is
 * a lighter record with the same running-minimum signal logic.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using System.IO;

namespace AMeshModel
{
    public class PtResultR : MeterBase
    {
        /// <summary>
        /// Hides the base member of the same name; holds ReportPt.no_result until SetRSSI is
        /// called.
        /// </summary>
        new public double RSSI = ReportPt.no_result;
        /// <summary>
        /// Starts at positive infinity so the first SetRSSI always replaces it.
        /// </summary>
        public double WorstSignal = double.PositiveInfinity;

        public int hops;

        public int parentMeterID;
        int TxID;

        internal void SetParentID(int lid) { parentMeterID = lid; }


        internal double getWorstSignal() { return WorstSignal; }

        /// <summary>
        /// Keeps WorstSignal as the lowest level ever set: setting -70, then -85, then -60 leaves
        /// RSSI at -60 and WorstSignal at -85.
        /// </summary>
        internal void SetRSSI(double signalLevel)
        {
            RSSI = signalLevel;
            if (RSSI < WorstSignal)
            {
                WorstSignal = RSSI;
            }
        }

        internal int getTxID() { return TxID; }
        internal void SetTxID(int txid) { TxID = txid; }

        internal double getSensitivity(MeterTypeList mtl) { return mtl.getSensitivity(meterTypeID); }
        internal double getSensitivityRaw(MeterTypeList mtl) { return mtl.getSensitivityRaw(meterTypeID); }

        internal double getAdjustment(MeterTypeList mtl) { return mtl.getAdjustment(meterTypeID); }

        internal double getThreshold(MeterTypeList mtl) { return mtl.getThreshold(meterTypeID); }

        /// <summary>
        /// Copies the routing fields on top of what the base copy constructor takes over.
        /// </summary>
        public PtResultR(PtResultR p) : base(p)
        {
            hops = p.hops;
            parentMeterID = p.parentMeterID;
            TxID = p.TxID;
            RSSI = p.RSSI;
            WorstSignal = p.WorstSignal;
        }
        public PtResultR(MeterPt p) : base(p) { }

    }

    /// <summary>
    /// A list of lists of PtResultI with no members of its own.
    /// </summary>
    public class ListListPTRI : List<List<PtResultI>>
    {
    }



    public class PtResult : MeterPt, ICSVReadable, ICSVKnownRecordSize
    {
        /// <summary>
        /// Value stored in parentIndex and txIndex when the meter has no parent or no transmitter.
        /// </summary>
        public const int InvalidIndex = 0;
        public int parentIndex;
        public string parentID = string.Empty;
        /// <summary>
        /// -1 means not connected; ConnectToTx sets 0 and each SetParent adds one to the parent's
        /// count.
        /// </summary>
        public int hops = -1;
        public int txIndex;
        public string txName = string.Empty;

        public bool isInstalled;

        /// <summary>
        /// Sentinel meaning no RSSI yet; SetRSSI never lets it lower worstSignal.
        /// </summary>
        const double InvalidRSSI = -3333.33;
        double rssi = InvalidRSSI;
        /// <summary>
        /// Lowest RSSI along the path to the transmitter; positive infinity until a valid level
        /// arrives.
        /// </summary>
        double worstSignal = double.PositiveInfinity;
        
        public MeterStatus status;
        public int failureMode = 0;
        public double traffic;
        public int downstream_meters;
        /// <summary>
        /// General-purpose integer: SortFromCenter uses it as its sort key, and
        /// updateWithReportPtInfo stores num_of_servers in it.
        /// </summary>
        public int scratchInt;

        #region processing

        /// <summary>
        /// Clears only routing fields; location, meter type, traffic and status are left as they
        /// were.
        /// </summary>
        internal void InitializeAsTotallyDisconnected()
        {
            this.hops = -1;
            this.parentIndex = InvalidIndex;
            this.parentID = string.Empty;
            this.txIndex = InvalidIndex;
            this.txName = string.Empty;
            this.worstSignal = double.PositiveInfinity;
            this.rssi = InvalidRSSI;
        }

        /// <summary>
        /// Copying the parent's worst signal before calling SetRSSI is what makes worstSignal the
        /// minimum over the whole path. A parent worst of -80 with this link at -90 gives -90,
        /// while a -70 link keeps -80. The parent must already be connected, since its hops,
        /// transmitter and worst signal are taken as they stand.
        /// </summary>
        internal void SetParent(PtResult parent, double theRSSI)
        {
            this.WorstSignal = parent.WorstSignal;
            SetRSSI(theRSSI);
            this.hops = parent.hops + 1;
            this.parentIndex = parent.meterIndex;
            this.parentID = parent.meterID;
            this.txIndex = parent.txIndex;
            this.txName = parent.txName;
        }

        /// <summary>
        /// A direct link starts a new path, so WorstSignal is overwritten with theRSSI rather than
        /// compared; hops becomes 0 and no parent is recorded.
        /// </summary>
        internal void ConnectToTx(TransmitterData td, double theRSSI)
        {
            WorstSignal = theRSSI;
            SetRSSI(theRSSI);
            this.hops = 0;
            this.parentIndex = InvalidIndex;
            this.parentID = string.Empty;
            this.txIndex = td.index;
            this.txName = td.sectorName;


        }
        /// <summary>
        /// Uses the meter's own measuredRSSI as the link level; hops and parent fields are not
        /// touched.
        /// </summary>
        internal void SetInstalledTx(TransmitterData td)
        {
            this.txIndex = td.index;
            this.txName = td.sectorName;
            SetRSSI(this.measuredRSSI);
        }

        public double RSSI
        {
            get { return this.rssi; }
        }

        /// <summary>
        /// The setter writes straight through, bypassing the running minimum kept by SetRSSI.
        /// </summary>
        public double WorstSignal
        {
            get { return this.worstSignal; }
            set { this.worstSignal = value; }
        }

        internal double getWorstSignal() { return this.worstSignal; }

        /// <summary>
        /// Stores the level and lowers worstSignal only when the new level is weaker and is not the
        /// InvalidRSSI sentinel.
        /// </summary>
        internal void SetRSSI(double signalLevel)
        {
            rssi = signalLevel;
            if (rssi < worstSignal && rssi != InvalidRSSI)
            {
                worstSignal = rssi;
            }
        }

        internal int getTxIndex() { return txIndex; }
        internal void SetTxIndex(int txid) { txIndex = txid; }

        internal double getSensitivity(MeterTypeList mtl) { return mtl.getSensitivity(meterTypeID); }
        internal double getSensitivityRaw(MeterTypeList mtl) { return mtl.getSensitivityRaw(meterTypeID); }

        internal double getAdjustment(MeterTypeList mtl) { return mtl.getAdjustment(meterTypeID); }

        internal double getThreshold(MeterTypeList mtl) { return mtl.getThreshold(meterTypeID); }


        #endregion

        #region constructors

        /// <summary>
        /// Parameterless form used when records are built from CSV lines.
        /// </summary>
        public PtResult() : base(0, 0) { }
        public PtResult(PtResult p) : base(p)
        {
            this.parentIndex = p.parentIndex;
            this.parentID = p.parentID;
            this.hops = p.hops;
            this.txIndex = p.txIndex;
            this.txName = p.txName;
            this.rssi = p.rssi;
            this.worstSignal = p.worstSignal;
            this.failureMode = p.failureMode;
            this.traffic = p.traffic;
            this.scratchInt = p.scratchInt;
            this.downstream_meters = p.downstream_meters;

            this.isInstalled = p.isInstalled;
        }
        /// <summary>
        /// Both casts hand the object to the PtResult copy constructor, so only PtResult-level
        /// fields are copied.
        /// </summary>
        public PtResult(PtHopResult phr) : this((PtResult)phr) { }
        public PtResult(ResultReportPt rrp) : this((PtResult)rrp) { }
        /// <summary>
        /// Returns false and changes nothing when the report is for a different meterIndex.
        /// Otherwise it copies the analysis values and puts num_of_servers into scratchInt, while
        /// parentID and txName keep their old values.
        /// </summary>
        internal bool updateWithReportPtInfo(ReportPt rp)
        {
            if (this.meterIndex != rp.meterIndex) { return false; }
            this.rssi = rp.rssi;
            this.txIndex = rp.TxIndex;
            this.traffic = rp.traffic;
            this.worstSignal = rp.worstSignal;
            this.hops = rp.hops;
            this.failureMode = rp.failureMode;
            this.scratchInt = rp.num_of_servers;
            this.downstream_meters = rp.downstream_meters;
            this.parentIndex = rp.parentIndex;
            return true;
        }


        public PtResult(MeterPt p) : base(p) { }

        /// <summary>
        /// Takes routing fields from the installed meter and flags the result as installed.
        /// </summary>
        public PtResult(InstalledMeterPt p)
            : this((MeterPt)p)
        {
            this.hops = p.Hops;
            this.txName = p.TxName;
            this.txIndex = p.TxIndex;
            this.parentID = p.ParentID;
            this.parentIndex = p.ParentIndex;
            this.isInstalled = true;
        }

        public PtResult(double lata, double longa, int index, int metertype) : base(lata, longa, index, "", metertype) { }
        public PtResult(double lata, double longa, int index, string label, int meterTypeIndex) : base(lata, longa, index, label, meterTypeIndex) { }

        #endregion constructors

        #region comparison
        /// <summary>
        /// Uses exact equality, so coordinates that differ by any rounding count as a different
        /// place.
        /// </summary>
        internal bool AtSamePlaceMeterTypeAndHeight(PtResult pt)
        {
            if (this.longitude != pt.longitude) { return false; }
            if (this.latitude != pt.latitude) { return false; }
            if (this.Antenna_height != pt.Antenna_height) { return false; }
            if (this.meterTypeID != pt.meterTypeID) { return false; }
            return true;
        }

        /// <summary>
        /// Checks the same fields AdoptEditedValues copies, so adding an editable field means
        /// updating both methods.
        /// </summary>
        internal bool HasEdits(PtResult pt)
        {
            if (AtSamePlaceMeterTypeAndHeight(pt) == false) { return true; }
            if (this.meterID != pt.meterID) { return true; }
            if (this.MeterLabel != pt.MeterLabel) { return true; }
            if (this.txIndex != pt.txIndex) { return true; }
            return false;
        }

        internal void AdoptEditedValues(PtResult p)
        {
            this.longitude = p.longitude;
            this.latitude = p.latitude;
            this.Antenna_height = p.Antenna_height;
            this.meterTypeID = p.meterTypeID;
            this.meterID = p.meterID;
            this.MeterLabel = p.MeterLabel;
            this.txIndex = p.txIndex;
        }

        #endregion

        #region ToString
        /// <summary>
        /// Pads each field to a fixed width so lines align when listed together.
        /// </summary>
        public override string ToString()
        {
            return ("ID: " + meterID.PadRight(8) + ", Ix: " + meterIndex.ToString().PadRight(5) + 
                ", P ID: " + parentID.PadRight(8) + ", P Ix: " + parentIndex.ToString().PadRight(5) + 
                ", H: " + hops.ToString().PadRight(3) + ", RSSI: " + rssi.ToString("0000.00") + 
                ", TxID: " + txName.PadRight(8) + ", TxIx: " + txIndex.ToString().PadRight(3) + 
                ", Inst: " + isInstalled.ToString().PadRight(5));
        }
        public string ToServiceString()
        {
            return ("ID= " + base.getMeterIndex().ToString().PadRight(6) + "  rssi = " + this.rssi.ToString("####.0").PadRight(8));
       }
        public string ToBackhaulString()
        {
            return ("parID=" + this.parentIndex.ToString().PadRight(6) + "  rssi =" + this.rssi.ToString("####.0").PadRight(8) +
                "  hops = " + hops.ToString() + "   traffic  =" + this.traffic.ToString("####.0") + "   downstream = " + this.downstream_meters.ToString("##0"));
        }

        #endregion

        /// <summary>
        /// Writes 16 fields in the order ReadCSVLine expects and getRecordSize reports: index,
        /// longitude, latitude, meterID, meter type, measured RSSI, address, user key, label,
        /// antenna height, parent index, parent ID, hops, installed flag, transmitter index and
        /// transmitter name. Text fields are wrapped in double quotes.
        /// </summary>
        public string WriteToCSV()
        {
            // Converts the meter information back into CSV record
            string sep = ", ";
            string quote = "\"";

            string record = this.meterIndex.ToString() + sep +
                this.longitude.ToString("0.#######") + sep +
                this.latitude.ToString("0.#######") + sep +
                quote + this.meterID + quote + sep +
                this.meterTypeID.ToString() + sep +
                MeterType.Print2(this.measuredRSSI) + sep +
                quote + this.AddressField + quote + sep +
                quote + this.UserKey + quote + sep +
                quote + this.MeterLabel + quote + sep +
                this.Antenna_height.ToString("###0.0") + sep +
                this.parentIndex.ToString() + sep + quote + this.parentID + quote + sep +
                this.hops + sep +
                this.isInstalled + sep +
                this.txIndex.ToString() + sep + quote + this.txName + quote;

            return record;
        }

        /// <summary>
        /// Removes quotes from the address, user key and label on this object itself before
        /// writing, so the stripped values persist after the call.
        /// </summary>
        public string WriteToCSV_filterOutQuotes()
        {
            this.AddressField = MeterPt.stripOutQuotes(this.AddressField);
            this.UserKey = MeterPt.stripOutQuotes(this.UserKey);
            this.MeterLabel = MeterPt.stripOutQuotes(this.MeterLabel);

            return WriteToCSV();
        }

        public int getRecordSize()
        {
            return 16;
        }

        /// <summary>
        /// Accepts three record lengths. Under 5 fields is rejected; 5 to 8 fills index, position,
        /// ID and type; 9 to 15 adds RSSI and the text fields; 16 or more fills everything. A field
        /// that fails to parse becomes 0 or false without failing the line, and fields beyond a
        /// short record keep their defaults, such as hops at -1.
        /// </summary>
        public bool ReadCSVLine(string[] a)
        {
            if (a.Length < 5) { return false; }

            int.TryParse(a[0], out meterIndex);
            double.TryParse(a[1], out longitude);
            double.TryParse(a[2], out latitude);
            string temp = a[3].Trim();
            // Only meterID goes through getStringfromCSV; the other text fields are trimmed and
            // kept as read.
            meterID = MeterPt.getStringfromCSV(temp);
            int.TryParse(a[4], out meterTypeID);
            if (a.Length < 9) { return true; }
            double.TryParse(a[5], out measuredRSSI);
            AddressField = a[6].Trim();
            UserKey = a[7].Trim();
            MeterLabel = a[8].Trim();
            if (a.Length < 16) { return true; }
            float.TryParse(a[9],out Antenna_height );
            int.TryParse(a[10], out parentIndex);
            parentID = a[11];
            int.TryParse(a[12], out hops);
            bool.TryParse(a[13], out isInstalled);
            int.TryParse(a[14], out txIndex);
            txName = a[15];

            return true;
        }

        /// <summary>
        /// A missing file returns false with an empty list. Sorting uses the element type's default
        /// comparison.
        /// </summary>
        static internal bool ReadCSVFile(string filepath, out List<PtResult> results, bool doSort = false)
        {
            results = new List<PtResult>();

            if (!(File.Exists(filepath))) { return false; }

            string emessage;

            bool ok = CSV.ReadFileA<PtResult>(filepath, out results, out emessage);

            if (doSort){results.Sort();}
            return ok;
        }

        /// <summary>
        /// Reads raw lines and parses each itself, silently skipping any line ReadCSVLine rejects.
        /// </summary>
        static internal bool ReadCSVFileOrig(string filepath, out List<PtResult> results, bool doSort = false)
        {
            results = new List<PtResult>();

            if (!(File.Exists(filepath))) { return false; }
            bool ok = true;
            string emessage = "";
            try
            {
                List<string[]> lines;
                ok = CSV.ReadFile(filepath, out lines, out emessage);

                if (ok)
                {
                    foreach (string[] line in lines)
                    {
                        PtResult pt = new PtResult();
                        if (pt.ReadCSVLine(line))
                        {
                            results.Add(pt);
                        }
                    }
                    if (results.Count > 1)
                    {
                        if (doSort)
                        {
                            results.Sort();
                        }
                    }
                }
            }
            catch (Exception)
            {
                ok = false;
            }

            // A failed read or any exception discards partial results, leaving an empty list.
            if (ok == false) { results = new List<PtResult>(); }
            return true;
        }

    }
}
