/*
 * Carries one meter's report values on top of a LatLongPt and moves them between memory, CSV lines
 * and display text. A ReportPt is filled from a PtResult or another ReportPt. ToCSV writes it as
 * 12 fields, and ToCSVNew writes the same 12 plus a quoted parent ID and router name. ReadCSVLine
 * reads back either count, and WriteFile writes the 14-field form. Missing signals are carried as
 * the no_result sentinel. ResultReportPt goes the other way, building a PtResult-derived point
 * from a PtResult plus a ReportPt, or from a GridMeterResultPt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;

namespace AMeshModel
{  
    /// <summary>
    /// This is the base Point for reporting data.  It's in with the other meter classes because it is also used for the one-way and two-way isolated meters
    /// this is where additional fields will be added
    /// parentIndex - is the meter's parent meter
    /// traffic - total kbps required at a meter, typ of all downstream meters and itself, depending upon algorithm
    /// num_of_servers - the number of routers which can hear this meter 
    /// hops - hop count of the meter
    /// Tx_Index - the router to which the meter is associated - network assigned
    /// is_a_cut - is the meter a cut
    /// num_of_cuts - number of cuts to globalGMR when the meter fails
    /// 
    /// </summary>
    public class ReportPt : LatLongPt, ICSVReadable
    {
        /// <summary>
        /// Sentinel for a missing signal. Tests compare against no_result_threshold, which sits
        /// just above it: -3333.33 &gt; -3333.0 is false, so the sentinel counts as missing without
        /// an exact floating-point equality check.
        /// </summary>
        public const double no_result = -3333.33;
        public const double no_result_threshold = -3333.0;

        public string meterID;
        public int meterIndex;
        /// <summary>
        /// Best Signal of any attached Tx
        /// </summary>
        public double worstSignal = 0.0;
        public int TxIndex = 0;
        public string txName = string.Empty;
        public int hops = -1;
        public double traffic = 0.0;
        public int num_of_servers = 0;
        public int num_of_cuts = 0;
        public bool is_a_cut;
        public int meterTypeID = 0;
        public int parentIndex = 0;
        public string parentID = string.Empty;
        public double rssi;

        /// <summary>
        /// Downstream meter reporting form WMOL.
        /// </summary>
        public int downstream_meters = 0;

        public int failureMode = 0;

        /// <summary>
        /// Unlike ReportPt(int), this leaves rssi at 0.0 rather than no_result, and meterID null. A
        /// default point therefore looks like a real reading of 0 until rssi is set.
        /// </summary>
        public ReportPt()
        {
            this.meterIndex = 0;
            this.worstSignal = 0;
            this.latitude = 0;
            this.longitude = 0;
            this.TxIndex = 0;
            this.hops = -1;
            this.meterTypeID = 0;
            this.parentIndex = 0;
        }

        /// <summary>
        /// An empty placeholder for meter index k, with a missing RSSI and an empty ID.
        /// </summary>
        public ReportPt(int k)
        {
            this.meterIndex = k;
            this.worstSignal = 0;
            this.latitude = 0;
            this.longitude = 0;
            this.TxIndex = 0;
            this.hops = -1;
            this.meterTypeID = 0;
            this.parentIndex = 0;
            this.rssi = no_result;
            this.meterID = string.Empty;
        }

        /// <summary>
        /// num_of_servers, num_of_cuts and is_a_cut are not taken from the PtResult, so they keep
        /// their defaults of 0, 0 and false.
        /// </summary>
        public ReportPt(PtResult p)
        {
            this.meterID = p.meterID;
            this.worstSignal = p.WorstSignal;
            if (double.IsInfinity(worstSignal)) worstSignal = no_result;
            // A NaN RSSI becomes the sentinel before the cap below, so the cap skips it.
            // Otherwise, worst -60 with rssi -70 becomes -70, while worst -80 with rssi -70 stays
            // -80.
            if (double.IsNaN(p.RSSI)) rssi = no_result;
            else rssi = p.RSSI;
            // The worst signal is capped at the meter's own RSSI, so it is never better than the
            // direct reading; a missing RSSI (the sentinel) caps nothing.
            if(worstSignal>rssi && rssi > no_result_threshold)  worstSignal = rssi;            
            this.meterIndex = p.getMeterIndex();
            this.latitude = p.latitude;
            this.longitude = p.longitude;
            this.TxIndex = p.txIndex;
            this.txName = p.txName;
            this.hops = p.hops;
            this.parentID = p.parentID;
            this.meterTypeID = p.meterTypeID;
            this.parentIndex = p.parentIndex;
            this.downstream_meters = p.downstream_meters;
            this.failureMode = p.failureMode;
            this.traffic = p.traffic;
        }

        /// <summary>
        /// Copies every field except num_of_servers, num_of_cuts and is_a_cut, which start at 0, 0
        /// and false on the copy.
        /// </summary>
        public ReportPt(ReportPt p)
        {
            this.meterID = p.meterID;
            this.worstSignal = p.worstSignal;
            this.rssi = p.rssi;
            this.meterIndex = p.meterIndex;
            this.latitude = p.latitude;
            this.longitude = p.longitude;
            this.TxIndex = p.TxIndex;
            this.txName = p.txName;
            this.hops = p.hops;
            this.meterTypeID = p.meterTypeID;
            this.parentIndex = p.parentIndex;
            this.parentID = p.parentID;
            this.downstream_meters = p.downstream_meters;
            this.failureMode = p.failureMode;
            this.traffic = p.traffic;
        }

        public override string ToString()
        {
            return ToCSV();
        }

        // -3333.33 is used as the NO RESULT value
        public string ToCSV()
        {
            // Lifts any RSSI below the sentinel up to it: negative infinity becomes -3333.33,
            // which the {0:00.0} format writes as -3333.3. The field order here matches
            // ReadCSVLine's 12-field branch. The PadRight spaces parse back because the default
            // TryParse styles allow trailing white space.
            double rssi_ = Math.Max(rssi, no_result);
            string result = meterIndex.ToString() + "," +
                string.Format("{0:00.0}", worstSignal).PadRight(8) + "," +
                TxIndex.ToString() + "," + hops.ToString() + "," + string.Format("{0:00.0}", traffic).PadRight(8) + "," + 
                this.num_of_servers.ToString() + "," + this.num_of_cuts.ToString() + "," + (is_a_cut ? "true" : "false") + "," + 
                this.parentIndex.ToString() + "," + string.Format("{0:00.0}", rssi_).PadRight(8) + "," + this.downstream_meters.ToString() + "," + failureMode.ToString();
            return result;
        }

        public string ToCSVNew()
        {
            const string q = "\"";
            // Writes is_a_cut as True or False rather than ToCSV's lowercase; bool.TryParse reads
            // either. ReadCSVLine does not remove the quotes around the parent ID and router name,
            // so whoever splits the line must strip them.
            double rssi_ = Math.Max(rssi, no_result);
            string result = meterIndex.ToString() + "," +
                string.Format("{0:00.0}", worstSignal).PadRight(8) + "," +
                TxIndex.ToString() + "," + hops.ToString() + "," + string.Format("{0:00.0}", traffic).PadRight(8) + "," + 
                this.num_of_servers.ToString() + "," + this.num_of_cuts.ToString() + "," + is_a_cut.ToString() + "," + 
                this.parentIndex.ToString() + "," + string.Format("{0:00.0}", rssi_).PadRight(8) + "," + this.downstream_meters.ToString()+ "," + this.failureMode.ToString() + "," +
                q + parentID + q + "," + q + txName + q;  
            return result;
        }

        public bool ReadCSVLine(string[] a)
        {
            // Dispatches on the exact field count: 12 for ToCSV lines, 14 for ToCSVNew lines. Any
            // other count returns false and leaves every field unchanged.
            if(a.Length==12)
            {
                // original
                bool ok = true;
                // The &= operator does not short-circuit, so every field is still parsed after a
                // failure. A failed parse stores 0 or false in that field and makes the result
                // false.
                ok &= int.TryParse(a[0], out this.meterIndex);
                ok &= double.TryParse(a[1], out this.worstSignal);
                ok &= int.TryParse(a[2], out this.TxIndex);
                ok &= int.TryParse(a[3], out this.hops);
                ok &= double.TryParse(a[4], out this.traffic);
                ok &= int.TryParse(a[5], out this.num_of_servers);
                ok &= int.TryParse(a[6], out this.num_of_cuts);
                ok &= bool.TryParse(a[7], out this.is_a_cut);
                ok &= int.TryParse(a[8], out this.parentIndex);
                ok &= double.TryParse(a[9], out this.rssi);
                ok &= int.TryParse(a[10], out this.downstream_meters);
                ok &= int.TryParse(a[11], out this.failureMode);
                return ok;
            }
            else if (a.Length == 14)
            {
                // original with parent id and tx name
                bool ok = true;
                ok &= int.TryParse(a[0], out this.meterIndex);
                ok &= double.TryParse(a[1], out this.worstSignal);
                ok &= int.TryParse(a[2], out this.TxIndex);
                ok &= int.TryParse(a[3], out this.hops);
                ok &= double.TryParse(a[4], out this.traffic);
                ok &= int.TryParse(a[5], out this.num_of_servers);
                ok &= int.TryParse(a[6], out this.num_of_cuts);
                ok &= bool.TryParse(a[7], out this.is_a_cut);
                ok &= int.TryParse(a[8], out this.parentIndex);
                ok &= double.TryParse(a[9], out this.rssi);
                ok &= int.TryParse(a[10], out this.downstream_meters);
                ok &= int.TryParse(a[11], out this.failureMode);
                // Text fields are stored as given, with no trimming or quote removal.
                this.parentID = a[12];
                this.txName = a[13];
                return ok;
            }
            return false;
        }

        public string toCSVforMIFMID(ModelParameters mp)
        {
            // Writes RSSI second and the worst signal later, the reverse of ToCSV. The router
            // index is turned into its padded ID, and the point's MID text comes last.
            double rssi_ = Math.Max(rssi, no_result);
            string result = LatLongPt.AddQ(meterIndex.ToString());
            result += LatLongPt.AddC (string.Format ("{0:00.0}", rssi_));
            result += LatLongPt.AddC(hops.ToString());
            result += LatLongPt.AddCQ(mp.getTxIDFromIndex(TxIndex).PadRight(8));
            result += LatLongPt.AddC(string.Format("{0:00.0}", worstSignal));
            result += LatLongPt.AddC(string.Format("{0:00.0}", traffic));
            result += LatLongPt.AddC(this.num_of_servers.ToString());
            result += LatLongPt.AddC(this.num_of_cuts.ToString());
            result += LatLongPt.AddCQ(is_a_cut ? "true" : "false");
            result += LatLongPt.AddCQ(this.parentIndex.ToString());
            result += LatLongPt.AddC(base.ToMIDString());
            return result;
        }

        public string ToReportStringForIsolatedPoints()
        {
            // Isolated points have no router, so the signal and router fields are fixed text. The
            // layout is the one ToDisplayString writes and ParseDisplayString reads.
            string rssi_str = "-3333.33";
            string TXID = "NoServer";
            return base.ToFixedString() + "," +
                rssi_str + "," + hops.ToString().PadRight(2) + "," +
                TXID + "," +
                meterIndex.ToString().PadRight(8) + "," + meterTypeID.ToString().PadRight(8) + "," + meterID;
        }

        public string ToDisplayString(ModelParameters mp)
        {
            // An infinite worst signal is written as the sentinel text without padding, so that
            // field is narrower than the padded form.
            string worstSignal_str = double.IsInfinity(worstSignal) ? "-3333.33" : string.Format("{0:00.0}", worstSignal).PadRight(8);
            // PadRight never truncates, so the length exceeds 8 only when the ID itself is longer
            // than 8. A 9-character ID is replaced by NoServer, while a 3-character ID is kept
            // with 5 trailing spaces.
            string TXID = mp.getTxIDFromIndex(TxIndex).PadRight(8);
            if (TXID.Length > 8)
                TXID = "NoServer";
            string result = base.ToFixedString() + "," +
                worstSignal_str + "," + hops.ToString().PadRight(2) + "," +
                TXID + "," +
                meterIndex.ToString().PadRight(8) + "," +
                meterTypeID.ToString().PadRight(8) + "," + meterID;
            return result;
        }

        public bool ParseDisplayString (string line)
        {
            string[] parts;
            parts = line.Split (new char[] { ',' });
            // Needs at least 8 fields and assumes each point's fixed string takes two, longitude
            // then latitude. Shorter lines return false with no field changed.
            if (parts.Length > 7) {
                bool ok = double.TryParse (parts [0], out longitude);
                ok &= double.TryParse (parts [1], out latitude);
                ok &= double.TryParse (parts [2], out worstSignal);
                ok &= int.TryParse (parts [3], out hops);
                // The router field is kept as text, padding spaces included, and TxIndex is not
                // touched. Only field 7 becomes the meter ID, so any later fields are ignored.
                txName = parts [4];
                ok &= int.TryParse (parts [5], out meterIndex);
                ok &= int.TryParse (parts [6], out meterTypeID);
                meterID = parts [7];
                return ok;
            }

            return false;
        }


        public static bool WriteFile(string filepath, List<ReportPt> pts)
        {
            // pts is used before the try, so a null list throws instead of returning false. A
            // write failure is shown in a message box and reported as false.
            List<string> lines = new List<string>(pts.Count());
            foreach (var pt in pts)
            {
                // Uses ToCSVNew's 14-field form, which ReadCSVLine's second branch reads back.
                lines.Add(pt.ToCSVNew());
            }
            try
            {
                System.IO.File.WriteAllLines (filepath, lines.ToArray ());
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show (e.Message);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Joins a PtResult with report values in one PtResult-derived point. The server count, cut
    /// count and cut flag get fields of their own here.
    /// </summary>
    public class ResultReportPt : PtResult
    {
        public int numberOfServers = 0;
        public int numberOfCuts = 0;
        public bool isACut = false;

        public ResultReportPt(PtResult result, ReportPt report)
            : base(result)
        {
            // The base copy is made first, then each report value overwrites the matching PtResult
            // field, so report values win. The RSSI goes through SetRSSI, sentinel included.
            WorstSignal = report.worstSignal;
            txIndex = report.TxIndex;
            hops = report.hops;
            traffic = report.traffic;
            numberOfServers = report.num_of_servers;
            numberOfCuts = report.num_of_cuts;
            isACut = report.is_a_cut;
            this.parentIndex = report.parentIndex;
            this.parentID = report.parentID;
            this.txName = report.txName;
            SetRSSI(report.rssi);
            this.downstream_meters = report.downstream_meters;
            this.failureMode = report.failureMode;
        }

        /// <summary>
        /// Builds the point field by field from a grid meter result, mapping RouterIndex to
        /// txIndex, RouterID to txName and WorstLinkRSSI to WorstSignal. PtResult fields not set
        /// here keep their initial values.
        /// </summary>
        public ResultReportPt(AMeshModel.Meters.GridMeterResultPt pt)
        {
            this.meterIndex = pt.Index;
            this.longitude = pt.Longitude;
            this.latitude = pt.Latitude;
            this.meterID = pt.MeterID;
            this.meterTypeID = pt.MeterType;
            this.measuredRSSI = pt.MeasuredRSSI;
            this.AddressField = pt.Address;
            this.UserKey = pt.ExternalKey;
            this.MeterLabel = pt.Label;
            this.Antenna_height = (float)pt.AntennaHeight;
            this.parentIndex = pt.ParentIndex;
            this.parentID = pt.ParentID;
            this.hops = pt.Hops;
            this.isInstalled = pt.IsInstalled;
           
            this.txIndex = pt.RouterIndex;
            this.txName = pt.RouterID;
            this.WorstSignal = pt.WorstLinkRSSI;
            this.traffic = pt.Traffic;
            this.numberOfServers = pt.NumberOfServers;
            this.numberOfCuts = pt.NumberOfCuts;
            this.isACut = pt.IsACut;
            this.SetRSSI( pt.Rssi );
            this.downstream_meters = pt.DownstreamMeters;
            this.failureMode = pt.FailureMode;
        }
    }
}
