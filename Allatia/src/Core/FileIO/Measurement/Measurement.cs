/*
 * Loads drive-test measurement files into parallel arrays of latitude, longitude and value held on
 * a Measurement. AirMagnet reads a comma-separated log after skipping a header block whose length
 * depends on a version line, and converts degree-minute coordinates to decimal degrees. Anritsu
 * reads placemarks from a KML-style XML file and pairs each description with a coordinates entry
 * by order. It then keeps either the BER or the RSSI values according to the signal option. Both
 * Load methods report failures by message box and leave the arrays as they were when they stop
 * early.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Measurement
{
    /// <summary>
    /// Holds one loaded measurement: the source file name and three arrays filled together to
    /// length NumOfPoints and indexed in step.
    /// </summary>
    public class Measurement
    {
        #region Fields and Properties
        public string _Filename = "";

        public int AreaStudyType {get; set;}
        public int NumOfPoints {get; set;}
        public double[] Latitudes {get; set;}
        public double[] Longitudes { get; set; }
        public double[] Values { get; set; }
        #endregion
    }
    
    public class AirMagnet : Measurement
    {
        #region Constructors
        public AirMagnet() { }

        /// <summary>
        /// Sets area study type 5 and no points; Load must be called to fill the arrays.
        /// </summary>
        public AirMagnet(string filename)
        {
            AreaStudyType = 5;
            NumOfPoints = 0;
            _Filename = filename;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Keeps data lines that have at least 40 characters and 21 comma-separated fields and do
        /// not start with #. From each it takes the RSSI from field 6, the latitude from field 19
        /// and the longitude from field 20. A field that fails to parse under the current culture
        /// becomes 0.
        /// </summary>
        public void Load()
        {
            List<string> lines = null;
            try
            {
                // Exceptions from Read, such as a missing file, are swallowed so that lines stays
                // null and the message below is shown.
                lines = Read(_Filename);
            }
            catch (Exception)
            {
            }
            if (lines == null)
            {
                MessageBox.Show("Can't open \"" + _Filename + "\" for reading!", "Measurement File Read Error");
                return;
            }

            // NumOfPoints is reset before parsing, but the arrays are replaced only when at least
            // one line yields a value.
            NumOfPoints = 0;
            List<double> latitudes = new List<double>();
            List<double> longitudes = new List<double>();
            List<double> values = new List<double>();

            try
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    string line = lines[i];
                    if (line.Length < 40)
                        continue;

                    string[] xs = line.Split(',');
                    bool skip = xs.Length < 21 || xs[0].StartsWith("#");
                    if (skip)
                        continue;

                    double lat = 0.0;
                    double lon = 0.0;
                    double rssi = 0.0;

                    double.TryParse(xs[6], out rssi);
                    double.TryParse(xs[20], out lon);
                    double.TryParse(xs[19], out lat);

                    // Coordinates arrive as degrees and minutes packed together as DDDMM.mmm;
                    // scaling by 0.01 puts the minutes behind the decimal point.
                    lon *= 0.01;
                    lat *= 0.01;

                    int ix = (int)lon;
                    int iy = (int)lat;
                    // The fraction, minutes divided by 100, times 5/3 equals minutes divided by
                    // 60. Example: 4807.038 becomes 48.07038, then 48 + 0.07038 × 5/3 = 48.1173
                    // degrees. The cast truncates toward zero, so negative values keep their sign:
                    // −12230.5 gives −122 − 0.5083.
                    double mx = (double)(lon - ix) * 5.0 / 3.0;
                    double my = (double)(lat - iy) * 5.0 / 3.0;

                    latitudes.Add(iy + my);
                    longitudes.Add(ix + mx);
                    values.Add(rssi);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error parsing the Measurement file: \"" + _Filename + "\"", "Error");
                return;
            }

            // Transfer to member fields;
            if (values.Count > 0)
            {
                NumOfPoints = values.Count;
                Latitudes = new double[NumOfPoints];
                Longitudes = new double[NumOfPoints];
                Values = new double[NumOfPoints];
                for (int i = 0; i < NumOfPoints; i++)
                {
                    Latitudes[i] = latitudes[i];
                    Longitudes[i] = longitudes[i];
                    Values[i] = values[i];
                }
            }
        }

        /// <summary>
        /// Returns every line after the header block, or an empty list for an empty file.
        /// Exceptions from opening or reading propagate to the caller.
        /// </summary>
        public static List<string> Read(string filename)
        {
            List<string> lines = new List<string>();
            using (StreamReader sr = new StreamReader(filename))
            {
                string line = sr.ReadLine();
                if (line == null)
                    return lines;

                // Counts consumed lines: the first line is already read and the loop stops when
                // cnt reaches nSkip, so 7 header lines are skipped by default.
                int cnt = 1;
                int nSkip = 7; // Auto Site Select

                while (line != null && cnt < nSkip)
                {
                    line = sr.ReadLine();
                    // This check runs when cnt is 2, on the file's third line. If that line does
                    // not start with "#Version: 1.0", the header is taken to be 10 lines instead
                    // of 7. A file shorter than the header yields no lines.
                    if (cnt == 2 && line != null && line.StartsWith("#Version: 1.0") == false)
                    {
                        nSkip = 10; // AM560Driver
                    }
                    cnt++;
                }
                while ((line = sr.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }
            return lines;
        }
        #endregion
    
    }

    /// <summary>
    /// Loads from a KML-style file whose placemark descriptions carry RSSI and BER text and whose
    /// points carry coordinates.
    /// </summary>
    class Anritsu : Measurement
    {
         #region Fields and Properties
        string _SignalOption="BER";
        #endregion

        #region Constructors
        public Anritsu() { }

        /// <summary>
        /// In Load, _SignalOption decides whether BER or RSSI values are kept: any text containing
        /// BER selects BER.
        /// </summary>
        public Anritsu(string filename, string signalOption)
        {
            AreaStudyType = 5;
            NumOfPoints = 0;
            _Filename = filename;
            _SignalOption = signalOption;
        }
        #endregion

        #region public methods
        public void Load()
        {
            List<string> descriptionList = new List<string>();
            List<string> coordsList = new List<string>();
            // coordsList is always created here, so only a non-empty error stops the load at this
            // point.
            string error = Read(_Filename, descriptionList, coordsList);
            if (coordsList == null || error.Length > 0)
            {
                MessageBox.Show("Failed in reading \"" + _Filename + "\" for reading!\r\n" + error, "Measurement File Read Error");
                return;
            }
            
            // Check for counts of descriptions/coordinates
            if (descriptionList.Count != coordsList.Count)
            {
                MessageBox.Show("Failed in reading \"" + _Filename + "\"! Number of coordinates don't match number of descriptions.");
                return;
            }

            // Get the RSSI or BER values
            List<double> rssiList = new List<double>();
            List<double> berList = new List<double>();
            bool rssiFound = false;
            bool berFound = false;

            try
            {
                string[] seperators = new string[] { "\r\n" };
                for (int i = 0; i < descriptionList.Count; i++)
                {
                    // Each description is split into lines, and a line containing RSSI: is read as
                    // RSSI even if it also contains BER:. Example: the lines "RSSI: -71.5" and
                    // "BER: 0.02" add −71.5 to the RSSI list and 0.02 to the BER list.
                    string[] strs = descriptionList[i].Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                    int nRssi = rssiList.Count;
                    int nBer = berList.Count;
                    foreach (string s in strs)
                    {
                        string ex = s.Trim();
                        int pos = ex.IndexOf("RSSI:");

                        if (pos > -1)
                        { // RSSI
                            string rssiString = ex.Substring(pos + 5);      // 5 is length of "RSSI:" string
                            if (rssiString.Length > 0)
                            {
                                double rssi = 0.0;
                                // An unparseable value still adds 0 to the list.
                                double.TryParse(rssiString, out rssi);
                                rssiList.Add(rssi);
                            }
                        }
                        else
                        {
                            int bp = ex.IndexOf("BER:");
                            if (bp > -1)
                            { // BER
                                string berString = ex.Substring(bp + 4);    // 4 is length of "BER:" string
                                if (berString.Length > 0)
                                {
                                    double ber = 0.0;
                                    double.TryParse(berString, out ber);
                                    berList.Add(ber);
                                }
                            }
                        }
                    }
                    // A description without a value gets 0, so each value stays paired with its coordinate.
                    if (rssiList.Count == nRssi)
                        rssiList.Add(0.0);
                    else
                        rssiFound = true;
                    if (berList.Count == nBer)
                        berList.Add(0.0);
                    else
                        berFound = true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to get RSSI/BER data for Measurement file: \"" + _Filename + "\"", "Error");
                return;
            }

            // Get the coordinates
            List<double> latitudes = new List<double>();
            List<double> longitudes = new List<double>();
            try
            {
                for (int i = 0; i < coordsList.Count; i++)
                {
                    // Coordinates are longitude,latitude with an optional third value. Any other
                    // field count, or an empty first or second field, aborts the whole load with a
                    // message.
                    string[] strs = coordsList[i].Split(',');
                    if (strs.Length < 2 || strs.Length > 3 || strs[0].Length == 0 || strs[1].Length == 0)
                    {
                        MessageBox.Show("Failed to get coordinates from  Measurement file: \"" + _Filename + "\"");
                        return;
                    }

                    double latitude = 0.0;
                    double.TryParse(strs[1], out latitude);
                    latitudes.Add(latitude);

                    double longitude = 0.0;
                    double.TryParse(strs[0], out longitude);
                    longitudes.Add(longitude);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to get coordinate data from  Measurement file: \"" + _Filename + "\"");
                return;
            }

            // Transfer to member fields
            bool bIsBer = (_SignalOption.IndexOf("BER") > -1) ? true : false;
            if (bIsBer && berFound)
            {
                // Every list has descriptionList.Count entries, which equals the coordinate count
                // checked above, so the index loop stays in range.
                NumOfPoints = berList.Count;
                Latitudes = new double[NumOfPoints];
                Longitudes = new double[NumOfPoints];
                Values = new double[NumOfPoints];
                for (int i = 0; i < NumOfPoints; i++)
                {
                    Latitudes[i] = latitudes[i];
                    Longitudes[i] = longitudes[i];
                    Values[i] = berList[i];
                }
            }
            else if ( !bIsBer && rssiFound)
            {
                NumOfPoints = rssiList.Count;
                Latitudes = new double[NumOfPoints];
                Longitudes = new double[NumOfPoints];
                Values = new double[NumOfPoints];
                for (int i = 0; i < NumOfPoints; i++)
                {
                    Latitudes[i] = latitudes[i];
                    Longitudes[i] = longitudes[i];
                    Values[i] = rssiList[i];
                }
            }
        }

        /// <summary>
        /// Fills the two lists from the placemarks among the direct children of the document
        /// element's first child, without visiting nested folders. Returns an empty string on
        /// success, "File doesn't exist." for a missing file, or a format message when loading or
        /// walking the XML throws.
        /// </summary>
        public static string Read(string fileName, List<string> descriptionList, List<string> coordinatesList)
        {
            String error = "";
            XmlDocument myDoc = new XmlDocument();
            // With no resolver, external resources such as DTDs or entities are not fetched while
            // loading.
            myDoc.XmlResolver = null;
            if (System.IO.File.Exists(fileName))
            {
                try
                {
                    myDoc.Load(fileName);
                    XmlNode knode;
                    XmlNode docElement;
                    docElement = myDoc.DocumentElement;
                    knode = docElement.FirstChild;
                    XmlNodeList kChildNodes;
                    kChildNodes = knode.ChildNodes;  // these should be placemarks
                    string[] seperators = new string[] { "<BR>", "<br>", "<Br>", "<bR>" };

                    for (int i = 0; i < kChildNodes.Count; i++)
                    {
                        // Element names are compared lower-cased, so Placemark, Description, Point
                        // and coordinates match in any letter case.
                        if (kChildNodes[i].Name.ToLower() == "placemark")
                        {
                            XmlNodeList placemarkChildNodes;
                            placemarkChildNodes = kChildNodes[i].ChildNodes;
                            for (int j = 0; j < placemarkChildNodes.Count; j++)
                            {
                                if (placemarkChildNodes[j].Name.ToLower() == "description")
                                {
                                    XmlNodeList descriptChild;
                                    descriptChild = placemarkChildNodes[j].ChildNodes;
                                    // Only a description with exactly one child node is used.
                                    // Empty ones, or ones with several child nodes, add nothing,
                                    // which later breaks the count match in Load.
                                    if (descriptChild.Count == 1)
                                    {
                                        if (descriptChild[0].NodeType == System.Xml.XmlNodeType.CDATA)
                                        {
                                            XmlCDataSection cd = (XmlCDataSection)descriptChild[0];
                                            string s = cd.Value;

                                            // New from Spirent. RSSI data is in the CDATA because it can not be parsed correctly otherwise.
                                            string[] ss = (s.Split(seperators, StringSplitOptions.RemoveEmptyEntries));
                                            // The CDATA is split on <br> in any letter case, and
                                            // the RSSI value is looked for only after a segment
                                            // containing longitude:. It is taken from two segments
                                            // past one containing measurement: when the segment
                                            // right after that mentions RSSI. Only the first value
                                            // that parses is kept.
                                            bool longFound = false;
                                            for (int ix = 0; ix < ss.Length; ix++)
                                            {
                                                if (ss[ix].ToLower().Contains("longitude:"))    // Not used but have to make sure first...
                                                {
                                                    longFound = true;
                                                }
                                                else if (longFound && ss[ix].ToLower().Contains("measurement:") && ss[ix + 1].Contains("RSSI"))
                                                {
                                                    string rssiStr = ss[ix + 2].Trim(); // RSSI is only value in CDATA, but assume we are 2 areheading of it when we find first "Measurement: RSSI"
                                                    double rssi = 0.0;
                                                    if (double.TryParse(rssiStr, out rssi))
                                                    {
                                                        string rssiString = "BER:0.00\r\n";     // We want BER 0.0 to trigger reading RSSI values
                                                        rssiString += "RSSI:";
                                                        // F12 formats with the current culture, the same
                                                        // culture Load's TryParse uses to read the value
                                                        // back.
                                                        rssiString += rssi.ToString("F12");   // Format it for %format
                                                        rssiString += "\r\n";

                                                        // Load finds BER 0 and this RSSI for the placemark,
                                                        // so with a BER signal option every such point
                                                        // carries 0.
                                                        descriptionList.Add(rssiString);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Text descriptions are passed on whole, and Load
                                            // splits them into lines.
                                            descriptionList.Add(placemarkChildNodes[j].InnerText);
                                        }
                                    }
                                }
                                else if (placemarkChildNodes[j].Name.ToLower() == "point")
                                {
                                    XmlNodeList pointChild;
                                    pointChild = placemarkChildNodes[j].ChildNodes;
                                    for (int k = 0; k < pointChild.Count; k++)
                                    {
                                        if (pointChild[k].Name.ToLower() == "coordinates")
                                        {
                                            // Each coordinates child adds one entry, so a point
                                            // with several would add more coordinates than
                                            // descriptions.
                                            coordinatesList.Add(pointChild[k].InnerText);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    error = "File not Anritsu format. Failed to read.";
                }
            }
            else
            {
                error = "File doesn't exist.";
                return error;
            }

            return error;
        }
        #endregion
    }
}
