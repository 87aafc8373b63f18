/*
 * Defines the basic geographic point, which holds latitude and longitude in degrees and exposes
 * them through ILatLng so the hashing and distance helpers can use it. Static helpers convert
 * between decimal degrees and degree-minute forms, and the text writers and readers put longitude
 * before latitude. Subclasses add a height in meters, a label and a distance. The labeled form
 * reads and writes comma-separated lines, including a whole file at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using allatia.geoMap;

namespace ALLATIA.Geo.LatLng
{
    [Serializable]
    public class LatLongPt : ILatLng, IComparable<LatLongPt>, IEquatable<LatLongPt>
    {
        public double latitude;
        public double longitude;

        public double LatD => latitude;
        public double LngD => longitude;

        public double LatR => latitude * BnaLength.DEG_TO_RADIAN;
        public double LngR => longitude * BnaLength.DEG_TO_RADIAN;

        public LatLongPt(double lata, double longa)
        {
            latitude = lata;
            longitude = longa;
        }
        public LatLongPt(LatLongPt p)
        {
            latitude = p.latitude;
            longitude = p.longitude;
        }
        public LatLongPt(ILatLng p)
        {
            latitude = p.LatD;
            longitude = p.LngD;
        }
        public LatLongPt()
        {
            latitude = 0.0;
            longitude = 0.0;
        }

        /// <summary>
        /// Seconds are truncated to an integer, and degree and minute lose their sign, so the sign
        /// travels only in positive.
        /// </summary>
        public static void DecToDegMinSec(double dec, out int deg, out int min, out int sec, out bool positive)
        {
            deg = 0;
            min = 0;
            double secd = 0;
            DegreeFormat.DecimalDegToDMS(dec, ref deg, ref min, ref secd);
            min = Math.Abs(min);
            sec = (int)Math.Abs(secd);
            // The sign comes from the input value, so a value such as -0.5 keeps its sign here.
            positive = dec < 0.0 ? false : true;
            deg = Math.Abs(deg);
        }

        /// <summary>
        /// Reverses the split above: 42°30'36" gives 42 + 0.5 + 0.01 = 42.51, negated when positive
        /// is false.
        /// </summary>
        public static double DegMinSecToDec(int deg, int min, int sec, bool positive)
        {
            double ddeg = deg + min / 60.0 + sec / (3600.0);
            if (positive)
                return ddeg;
            else
                return -1.0 * ddeg;
        }

        /// <summary>
        /// Works on the absolute value: -122.5125 gives positive false, deg 122 and min 30.75
        /// (0.5125 × 60), rounded to three decimals.
        /// </summary>
        public static void DecToDegMinThousands(double dec, out int deg, out decimal min, out bool positive)
        {
            positive = true;
            if (dec < 0.0)
            {
                positive = false;
                dec *= -1.0;
            }
            deg = (int)dec;
            double fracPartDeg = dec - deg;
            min = (decimal)(60.0 * fracPartDeg);
            min = decimal.Round(min, 3);
        }

        /// <summary>
        /// Reverses it: 122, 30.75 and false give -122.5125.
        /// </summary>
        public static double DegMinThousandsToDec(int deg, decimal min, bool positive)
        {
            double ddeg = deg + (double)min / 60.0;
            if (positive)
                return ddeg;
            else
                return -1.0 * ddeg;
        }

        /// <summary>
        /// Both ends are inclusive.
        /// </summary>
        public static bool IsValidLatitude(double lat)
        {
            return lat >= -90.0 && lat <= 90.0;
        }

        public static bool IsValidLongitude(double lng)
        {
            return lng >= -180.0 && lng <= 180.0;
        }

        /// <summary>
        /// Uses the current culture; the # placeholders drop a leading zero, so 0.5 prints as .5,
        /// and at most six decimals appear.
        /// </summary>
        public override string ToString()
        {
            string outstring = "latitude = " + latitude.ToString("####.0#####")
            + "  longitude = " + longitude.ToString("####.0#####");
            return outstring;
        }

        /// <summary>
        /// Longitude comes first, written with the invariant culture and up to seven decimals, so
        /// the text reads the same under any machine culture.
        /// </summary>
        public string ToBnaString()
        { return String.Format(CultureInfo.InvariantCulture, "{0:0.#######}", longitude) + ", " + String.Format(CultureInfo.InvariantCulture, "{0:0.#######}", latitude); }

        /// <summary>
        /// Always seven decimals, formatted with the current culture.
        /// </summary>
        public string ToLatLngString()
        { return String.Format("Lng: {0:0.0000000}", longitude) + ", Lat: " + String.Format("{0:0.0000000}", latitude); }

        public string ToMIDString()
        { return String.Format(CultureInfo.InvariantCulture, "{0:0.#######}", longitude) + "," + String.Format(CultureInfo.InvariantCulture, "{0:0.#######}", latitude); }

        public string MakeMIFPoint()
        { return String.Format(CultureInfo.InvariantCulture, "POINT {0:0.#######} ", longitude) + String.Format(CultureInfo.InvariantCulture, "{0:0.#######}", latitude); }

        /// <summary>
        /// Each value is padded to 12 characters, giving fixed-width columns; formatting uses the
        /// current culture.
        /// </summary>
        public string ToFixedString()
        { return String.Format("{0:0.#######}", longitude).PadRight(12) + "," + String.Format("{0:0.#######}", latitude).PadRight(12); }

        /// <summary>
        /// Expects longitude first. TryParse writes 0 to its field on failure, so a false result
        /// can still leave longitude or latitude changed.
        /// </summary>
        public bool ReadPair(string line)
        {
            string[] parse = line.Split(',');
            return (parse.Length > 1 && Double.TryParse(parse[0], out longitude) && Double.TryParse(parse[1], out latitude));
        }

        /// <summary>
        /// Orders by latitude, then longitude: (42, -123) sorts before (42, -122).
        /// </summary>
        public int CompareTo(LatLongPt pt)
        {
            if (latitude > pt.latitude)
                return 1;
            if (latitude < pt.latitude)
                return -1;
            if (longitude > pt.longitude)
                return 1;
            if (longitude < pt.longitude)
                return -1;
            return 0;
        }

        /// <summary>
        /// Delegates to SphereUtils and discards the bearing it also returns.
        /// </summary>
        public double GetDistanceKm(LatLongPt p)
        {
            double dist, bear;
            SphereUtils.GetBearingAndDistance_ALLATIA_Radius(latitude, longitude, p.latitude, p.longitude, out bear, out dist);
            return dist;
        }

        /// <summary>
        /// Plain component-wise mean of the two coordinate pairs in degrees.
        /// </summary>
        public static LatLongPt GetAverageLocation(LatLongPt p, LatLongPt q)
        {
            double lat = 0.5 * (p.latitude + q.latitude);
            double lng = 0.5 * (p.longitude + q.longitude);
            return new LatLongPt(lat, lng);
        }

        /// <summary>
        /// Treats the short distance as flat: the longitude difference is shrunk by the cosine of
        /// the mean latitude, and the squared kilometer offsets are summed without a square root.
        /// </summary>
        public double GetDistanceKmSquaredApprox(LatLongPt p)
        {
            double aveLatR = BnaLength.DEG_TO_RADIAN * (latitude + p.latitude) / 2.0;
            double latKm = (latitude - p.latitude) * BnaLength.KM_PER_DEGREE;
            double lngKm = (longitude - p.longitude) * BnaLength.KM_PER_DEGREE * Math.Cos(aveLatR);
            return latKm * latKm + lngKm * lngKm;
        }

        #region cs utils
        /// <summary>
        /// Quoting helpers for comma-separated output: AddCQ("a") gives ,"a" and AddC("a") gives
        /// ,a.
        /// </summary>
        public static string AddQ(string s)
        {
            return "\"" + s.ToString() + "\"";
        }

        public static string AddCQ(string s)
        {
            return ",\"" + s.ToString() + "\"";
        }

        public static string AddC(string s)
        {
            return "," + s.ToString();
        }


        #endregion cs utils

        /// <summary>
        /// Exact double comparison of both coordinates, with no tolerance.
        /// </summary>
        public bool Equals(LatLongPt other)
        {
            if (latitude != other.latitude)
                return false;
            if (longitude != other.longitude)
                return false;
            return true;
        }
    }

    public class LatLngHeightPt : LatLongPt
    {
        public double height;//meters

        public LatLngHeightPt()
        {
            height = 0.0;
        }

        public LatLngHeightPt(double lata, double longa) : base(lata, longa)
        {
            height = 0.0;
        }

        public LatLngHeightPt(double lata, double longa, double _height) : base(lata, longa)
        {
            height = _height;
        }

        public LatLngHeightPt(LatLongPt llp) : base(llp)
        {
            height = 0.0;
        }

        /// <summary>
        /// Height starts at defaultHeight and changes only when a third field exists. Since
        /// TryParse writes 0 on failure, an unreadable third field sets it to 0. With reverseOrder
        /// the first field is read as latitude.
        /// </summary>
        public bool ReadItem(string line, double defaultHeight, bool reverseOrder = false)
        {
            height = defaultHeight; //assume defaults
            string[] parse = line.Split(',');
            if (parse.Length > 1)
            {
                bool parseOK = reverseOrder ? Double.TryParse(parse[1], out longitude) && Double.TryParse(parse[0], out latitude)
                    : (Double.TryParse(parse[0], out longitude) && Double.TryParse(parse[1], out latitude));
                if (parseOK && parse.Length > 2)
                    Double.TryParse(parse[2], out height);
                return parseOK;
            }
            return false;
        }

        /// <summary>
        /// Writes longitude, latitude, height; the # formats print 0.5 as .5 and round height to
        /// one decimal.
        /// </summary>
        public string GetCSV()
        {
            return longitude.ToString("####.#######") + ", " + latitude.ToString("####.#######") + ", " + height.ToString("####.#");
        }
    }

    public class LatLngHeightLabelPt : LatLngHeightPt
    {
        public string label;

        public LatLngHeightLabelPt() : base(0.0, 0.0, 0.0)
        {
            label = "";
        }

        public LatLngHeightLabelPt(double lata, double longa) : base(lata, longa, 0.0)
        {
            label = "";
        }

        public LatLngHeightLabelPt(LatLongPt lp) : base(lp.latitude, lp.longitude, 0.0)
        {
            label = "";
        }

        public LatLngHeightLabelPt(double lata, double longa, double height, string _label) : base(lata, longa, height)
        {
            label = _label;
        }

        public LatLngHeightLabelPt(LatLngHeightLabelPt p) : base(p.latitude, p.longitude, p.height)
        {
            label = p.label;
        }

        public LatLngHeightLabelPt(LatLongPt lp, double hi) : base(lp.latitude, lp.longitude, hi)
        {
            label = "";
        }

        public LatLngHeightLabelPt(LatLongLabelPt llp) : base((LatLongPt)llp)
        {
            this.label = llp.Label;
            this.height = 0;
        }


        /// <summary>
        /// With two fields only the coordinates change. A third field that parses becomes the
        /// height, and a fourth field, trimmed, becomes the label. A third field that does not
        /// parse becomes the label instead, with height at defaultHeight. Double quotes in labels
        /// become underscores. For example, "-123.1,42.5,Tower" gives the label Tower at the
        /// default height; fields after the fourth are ignored.
        /// </summary>
        public bool ParseCSVLineWithDefaultHeight(string line, double defaultHeight)
        {
            //first 2 are double, any after become attribute fields
            string[] parse = line.Split(',');
            if (parse.Length < 2)
                return false;
            bool parseOK = Double.TryParse(parse[0], out longitude) && Double.TryParse(parse[1], out latitude);
            if (!parseOK)
                return false;
            if (parse.Length < 3)
                return true;
            if (!Double.TryParse(parse[2], out height))
            {
                height = defaultHeight; //assume default;
                label = parse[2].Replace('\"', '_');
                return true;
            }
            if (parse.Length > 3)
                label = parse[3].Trim().Replace('\"', '_');
            return true;
        }

        /// <summary>
        /// Wraps the label in double quotes unless, ignoring outer spaces, it already starts and
        /// ends with one; numbers use the current culture.
        /// </summary>
        public string ToCSV()
        {
            string quotedLabel = "\"" + label + "\"";
            if (label.TrimStart().StartsWith("\"") && label.TrimEnd().EndsWith("\""))
                quotedLabel = label;
            string line = longitude.ToString("0.#######") + ","
                        + latitude.ToString("0.#######") + ","
                        + height.ToString("0.###") + ","
                        + quotedLabel;
            return line;
        }

        /// <summary>
        /// The &amp;= form evaluates every TryParse even after one fails, so all three numbers are
        /// written; the label is taken as is.
        /// </summary>
        public bool ParseCSVLine(string[] line)
        {
            if (line.Length < 4)
                return false;
            bool retval = Double.TryParse(line[0], out longitude);
            retval &= Double.TryParse(line[1], out latitude);
            retval &= Double.TryParse(line[2], out height);
            label = line[3];
            return retval;
        }

        /// <summary>
        /// Returns false only when the file is missing or cannot be read. Lines that fail to parse
        /// are skipped, and pts is set to a list, possibly empty, in every case.
        /// </summary>
        public static bool ReadFileSpecial(string filen, double defaultHeight, out List<LatLngHeightLabelPt> pts)
        {
            pts = new List<LatLngHeightLabelPt>();
            if (!System.IO.File.Exists(filen))
                return false;
            string[] lines = new string[0];
            try { lines = System.IO.File.ReadAllLines(filen); }
            catch (Exception) { return false; }
            foreach (string line in lines)
            {
                LatLngHeightLabelPt ohPt = new LatLngHeightLabelPt();
                if (ohPt.ParseCSVLineWithDefaultHeight(line, defaultHeight))
                    pts.Add(ohPt);
            }
            return true;
        }

    }

    public class LatLngHeightLabelDistancePt : LatLngHeightLabelPt
    {
        public double distance;

        public LatLngHeightLabelDistancePt(LatLngHeightLabelPt p, double d) : base(p)
        {
            distance = d;
        }

        public LatLngHeightLabelDistancePt()
        {
            label = "";
            distance = double.MaxValue;
        }

        /// <summary>
        /// Returns this same object typed as its base class, not a copy.
        /// </summary>
        public LatLngHeightLabelPt GetLatLngHeightLabelPt()
        {
            return this;
        }
    }
}
