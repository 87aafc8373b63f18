/*
 * Models meter locations as latitude/longitude points. MeterBase adds an index, a type ID and an
 * antenna height to LatLongPt, and hashes them with CRC-32 into a fingerprint used to decide
 * whether two meters' cache entries differ. MeterPt adds text fields and a measured RSSI, and
 * reads and writes them as one CSV line in a fixed order of 9 or 10 columns. GetMeterPtsFromFile
 * loads a whole file of meters through CSV.ReadFileA, and the quote helpers strip quotes from text
 * fields.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Util;
using ALLATIA.Geo.LatLng;

namespace ALLATIA.Core.SmartGrid
{
    public class MeterBase : LatLongPt
    {
        public int meterIndex;
        /// <summary>
        /// Defaults to Math.E, about 2.718, when no height is passed; the CRC string rounds it to
        /// "2.7".
        /// </summary>
        public float Antenna_height = (float)Math.E;
        public int meterTypeID;  // 0==SIN, 1==RIN, 2==COL

        public MeterBase() { }
        public MeterBase(double lata, double longa) : base(lata, longa) { }
        public MeterBase(double lata, double longa, float height) : base(lata, longa) { Antenna_height = height; }
        public MeterBase(double lata, double longa, int mIndex, int mType) : base(lata, longa) { meterIndex = mIndex; meterTypeID = mType; }

        /// <summary>
        /// Copies the location through the base constructor, then the index, type and height;
        /// MeterPt's copy constructor relies on this for those fields.
        /// </summary>
        public MeterBase(MeterBase mb) : base(mb.latitude, mb.longitude) {
            meterIndex = mb.meterIndex;
            meterTypeID = mb.meterTypeID;
            Antenna_height = mb.Antenna_height;
        }
        public int getMeterIndex() { return meterIndex; }

        /// <summary>
        /// Returns true whenever the two fingerprints from GetCRC differ, so any change to index,
        /// type, coordinates at 7 decimals or height at 1 decimal counts; equal fingerprints keep
        /// the entry.
        /// </summary>
        public static bool CacheEntryShouldBeDisposed(MeterBase m1, MeterBase m2)
        {
            if (m1.GetCRC() != m2.GetCRC()) return true;
            return false;
        }

        public uint GetCRC()
        {
            // Concatenates the index, the type and ToCRCString without separators: index 5, type
            // 1, longitude -80.1234567, latitude 35.5 and height 2.718 give
            // "51-80.123456735.52.7".
            var strcrc = meterIndex.ToString() + meterTypeID.ToString() + ToCRCString();  // just match one radio of a given name
            return CRC_32.getCRCforString(strcrc);
        }
        internal string ToCRCString() { return string.Format("{0:0.#######}", longitude) + string.Format("{0:0.#######}", latitude) + string.Format("{0:0.#}", Antenna_height); }
    }

    public class MeterPt : MeterBase, ICSVReadable
    {
        public double measuredRSSI; // used to bootstrap a path selection.

        public string MeterLabel
        {
            get { return meterLabel; }
            set { meterLabel = value; }
        }

        public string AddressField
        {
            get { return addressField; }
            set { addressField = value; }
        }

        public string UserKey
        {
            get { return userKey; }
            set { userKey = value; }
        }

        public string meterID = string.Empty;
        private string meterLabel = string.Empty;
        private string addressField = string.Empty;
        private string userKey = string.Empty;

        public MeterPt() { }
        public MeterPt(double lata, double longa) : base(lata, longa) { }
        public MeterPt(double lata, double longa, float heightf, int index) : base(lata, longa, heightf)
        {
            meterIndex = index;
        }
        public MeterPt(double lata, double longa, int indx, string label, int _meterTypeID) : base(lata, longa)
        {
            // meterID and meterLabel both take the same label here.
            meterIndex = indx; meterID = label; meterLabel = label; meterTypeID = _meterTypeID;
        }
        public MeterPt(double lata, double longa, double height, int indx, string label, int _meterTypeID) : base(lata, longa)
        {
            meterIndex = indx; meterID = label; meterLabel = label; meterTypeID = _meterTypeID;
            Antenna_height = (float)height;
        }

        public MeterPt(MeterPt m) : base(m)
        {
            meterID = m.meterID;
            meterLabel = m.meterLabel;
            // Assigns through the AddressField property, which sets the field directly, so the
            // effect matches the other copied fields.
            AddressField = m.addressField;
            userKey = m.userKey;
            measuredRSSI = m.measuredRSSI;
        }

        public LatLngHeightLabelPt ToLatLngHeightLabelPt()
        {
            LatLngHeightLabelPt lll = new LatLngHeightLabelPt(latitude, longitude);
            lll.height = Antenna_height;
            lll.label = MeterLabel;
            return lll;
        }

        public override string ToString()
        {
            return meterIndex + " " + base.ToString() + " typ=" + meterTypeID + " " + meterLabel;
        }

        internal string WriteSimple()
        {
            var sep = ", ";
            return "ID: " + meterID + sep
                + string.Format("{0:0.#######}", longitude) + sep
                + string.Format("{0:0.#######}", latitude) + sep
                + "Meter Type: " + meterTypeID;
        }

        // External CSVReadable Implementation!
        public bool ReadCSVLine(string[] a)
        {
            // Needs at least 9 columns, otherwise returns false with nothing changed. Column
            // order: index, longitude, latitude, ID, type, RSSI, address, user key, label, then an
            // optional height. A number that fails to parse sets its field to 0, because TryParse
            // always writes its out value.
            if (a.Length < 9) return false;
            int.TryParse(a[0], out meterIndex);
            double.TryParse(a[1], out longitude);
            double.TryParse(a[2], out latitude);
            
            // Only the ID is unquoted, through getStringfromCSV; the address, key and label are
            // just trimmed.
            string idString = a[3].Trim();
            meterID = getStringfromCSV(idString);//non null
            int.TryParse(a[4], out meterTypeID);
            double.TryParse(a[5], out measuredRSSI);

            AddressField = a[6].Trim();   //non null
            UserKey = a[7].Trim();   //non null
            MeterLabel = a[8].Trim();   //non null

            // With exactly 9 columns the height keeps its prior value, which is Math.E for a new
            // instance.
            if (a.Length < 10) return true;

            float.TryParse(a[9], out Antenna_height);

            return true;
        }

        public string WriteToCSV()
        {
            var sep = ",";
            // Columns follow ReadCSVLine's order, so a written line reads back. RSSI gets 2
            // decimals and height 1, so a height of 2.718 is saved as "2.7".
            return meterIndex.ToString()
                + sep + string.Format("{0:0.#######}", longitude)
                + sep + string.Format("{0:0.#######}", latitude)
                + sep + CSV.ToCsvString(meterID)
                + sep + meterTypeID
                + sep + Print2(measuredRSSI)   // used to tag on precursor creation
                + sep + CSV.ToCsvString(addressField)
                + sep + CSV.ToCsvString(userKey)
                + sep + CSV.ToCsvString(meterLabel)
                + sep + Antenna_height.ToString("###0.0");
        }

        /// <summary>
        /// Formats to two decimals, so -87.456 becomes "-87.46".
        /// </summary>
        internal static string Print2(double d) { return string.Format("{0:0.00}", d); }

        public static string stripOutQuotes(string s)
        {
            // Null, empty, a lone quote or two quotes return an empty string without scanning.
            if (s == null) return "";
            int end = s.Length - 1;
            if (end == -1) return "";
            if (end == 0 && s[0] == '"') return "";
            if (end == 1 && s[0] == '"' && s[1] == '"') return "";

            //count them
            int j = 0;
            int i;
            for (i = 0; i <= end; i++)
            {
                if (s[i] == '"') j++;
            }

            // With no quotes the original string is returned; otherwise every quote is removed, so
            // a"b"c becomes abc.
            if (j == 0) return s;
            var s1 = string.Empty;

            // Removes every quote, keeping all other characters in order.
            for (int k = 0; k <= end; k++)
            {
                if (s[k] != '"')
                {
                    s1 += s[k];
                }
            }
            return s1;
        }

        public static string getStringfromCSV(string str)
        {
            if (str.Length == 0) return str;

            // A leading quote drops both the first and the last character, whatever the last one
            // is: "M42" gives M42 and "ab gives a. A lone quote gives an empty string because the
            // length is clamped to 0, and strings not starting with a quote are returned
            // unchanged.
            if (str[0] == '\"')
            {
                int end = Math.Max(0, str.Length - 2);
                return str.Substring(1, end);
            }
            return str;
        }

        public static bool GetMeterPtsFromFile(string thefile, out List<MeterPt> meters, bool doSort=false)
        {
            string str;
            // Returns CSV.ReadFileA's result unchanged; when doSort is set, sorting uses
            // List.Sort's default comparer.
            var rc = CSV.ReadFileA<MeterPt>(thefile, out meters, out str);
            //fewer than 2 in the list is probably a failure...
            if (meters.Count > 1) { 
                if (doSort) meters.Sort();
            }
            return rc;
        }
    }
}
