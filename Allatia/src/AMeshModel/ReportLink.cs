/*
 * Holds one reported link between two points, with its hop count, router index, RSSI and meter ID.
 * It formats the link as a comma line and parses such a line back. ToReportString writes RSSI in
 * the invariant culture and turns the router index into its ID through ModelParameters. CompareTo
 * orders links by the first point's latitude alone.
 */
using System;
using System.Globalization;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
    public class ReportLink : IComparable
    {
        public LatLongPt pt1;
        public LatLongPt pt2;
        public int hops;
        public int TXID;
        public double RSSI;
        public string meter_id;

        internal ReportLink()
        {
            pt1 = new LatLongPt();
            pt2 = new LatLongPt();
        }

        public ReportLink(LatLongPt A, LatLongPt B, int h, int id, double los, string meterID)
        {
            pt1 = A;
            pt2 = B;
            hops = h;
            TXID = id;
            RSSI = los;
            this.meter_id = meterID;
        }

        public string ToReportStringObsolete ()
        {
            // Uses the current culture and leaves out the meter ID, unlike ToReportString.
            string rssi_str = string.Format ("{0:00.0}", RSSI).PadRight (8);
            return pt1.ToFixedString () + "," + pt2.ToFixedString () + "," + rssi_str + "," + hops.ToString ().PadRight (2) + "," + TXID.ToString ().PadRight (8);
        }

        public string ToReportString (ModelParameters mp)
        {
            string rssi_str = string.Format (CultureInfo.InvariantCulture, "{0:00.0}", RSSI).PadRight (8);
            return pt1.ToFixedString () + "," + pt2.ToFixedString () + "," + rssi_str + "," + hops.ToString ().PadRight (2) + "," + mp.getTxIDFromIndex (TXID).PadRight (8) + "," + this.meter_id;
        }

        /// <summary>
        /// obj must be a non-null ReportLink, or the cast or the field access throws. Links with
        /// equal first latitude compare as 0, so their relative order after a sort is not fixed.
        /// </summary>
        int IComparable.CompareTo(Object obj)
        {
            ReportLink otherPt = (ReportLink)obj;
            double lat = otherPt.pt1.latitude;
            if (this.pt1.latitude>lat)
                return 1;
            else if (this.pt1.latitude<lat)
                return -1;
            else
                return 0; 
        }

        /// <summary>
        /// Field positions assume each point takes two fields, longitude then latitude: fields 0-3
        /// are coordinates, 4 is RSSI, 5 is hops and 7 is the meter ID. Field 6, the router ID
        /// text, is not read, so TXID stays 0. Lines with fewer than 8 fields give null, and
        /// PadRight spaces pass the default TryParse styles.
        /// </summary>
        public static ReportLink ParseReportLink (string line)
        {
            ReportLink result = new ReportLink ();
            string[] parts;
            parts = line.Split (new char[] { ',' });
            if (parts.Length > 7) {
                bool ok1, ok2, ok3, ok4;
                ok1 = double.TryParse (parts[0], out result.pt1.longitude) && double.TryParse (parts[1], out result.pt1.latitude);
                ok2 = double.TryParse (parts[2], out result.pt2.longitude) && double.TryParse (parts[3], out result.pt2.latitude);
                ok3 = double.TryParse (parts[4], out result.RSSI);
                ok4 = int.TryParse (parts[5], out result.hops);
                result.meter_id = parts[7];
                return result;
            }
            return null;
        }
    }
}
