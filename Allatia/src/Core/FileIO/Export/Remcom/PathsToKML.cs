/*
 * Converts a ray-path text file from a propagation run into receiver, ray and point objects, and
 * can write them out as a KML document of colored line strings. Convert and ConvertNoCamel first
 * build a sinusoidal projection about the given origin and project the origin itself;
 * openRemComFile then parses the file into rcvrRayPathList, and SaveToKMLFile walks that list,
 * adds the projected origin to each local x,y, converts the result back to latitude and longitude
 * and picks a style from each ray's power. The projection and the parsed list live in fields, so a
 * save depends on the projection and parse done earlier in the same Convert call. Progress and
 * parse errors are appended as text to richTextBox1, while failures in the public methods surface
 * as message boxes, empty lists or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using allatia.geoMap.projections;
using ALLATIA.Core.ALLATIAColor;
using allatia.geoMap;
using System.IO;
using System.Windows.Forms;  // for messageBox

namespace ALLATIA.Core.FileIO.Export.Remcom
{
    using System.Drawing;

    public partial class PathsToKML
    {
        private string remComFileName = @"..\..\..\remCom_run_terrain.paths.t001_02.r006.p2m"; //default file name

        private string lastOpenedSourcePath = "";
        private string lastSavedOutputPath = "";

        /// <summary>
        /// Every parse and save appends messages here and nothing in this class clears it, so text
        /// from successive calls accumulates.
        /// </summary>
        private RichTextBox richTextBox1 = new RichTextBox();

        /// <summary>
        /// Assigned by Convert and ConvertNoCamel before parsing; SaveToKMLFile uses it for the
        /// inverse conversion, so it must be the projection built for the same origin whose x,y are
        /// passed to the save.
        /// </summary>
        private Projection theProjection;
        private readonly string format = "####.0#######";

        /// <summary>
        /// Replaced with a new list at the start of every parse, so a list handed out earlier by
        /// GetRaysFromRemcomFile is not altered by later parses; a receiver is added only after its
        /// last ray has been read.
        /// </summary>
        internal List<RcvrRayPath> rcvrRayPathList;

        private ALLATIAColorMap colorMap;

        public PathsToKML()
        {
            // The style ids written by CreateKMLStyleSection and the ids referenced by
            // WriteKMLStyleBasedOnPwr both come from this map, so they match as long as the map is
            // not replaced between the two.
            this.colorMap = this.DefaultColorMap();
        }

        /// <summary>
        /// This is the function to call into.
        /// The last three parameters are directly derived from the 
        /// building's origin.
        /// </summary>
        /// <param name="remcomPathsSourceFile"></param>
        /// <param name="kmlOutputFile"></param>
        /// <param name="originLat"></param>
        /// <param name="originaLong"></param>
        /// <param name="bUseAbsolute"></param>
        public void Convert(string remcomPathsSourceFile, string kmlOutputFile, double originLat, double originaLong, bool bUseAbsolute)
        {
            // Both names are checked before any work, so a blank name only shows a message and
            // leaves the projection and previously parsed data untouched.
            if ((remcomPathsSourceFile == null) || (remcomPathsSourceFile.Length==0))
            {
                MessageBox.Show("Source REMCOM file name is blank!", "Error: Filename");
                return;
            }
            if ((kmlOutputFile == null) || (kmlOutputFile.Length == 0))
            {
                MessageBox.Show("Output KML file name is blank!", "Error: Filename");
                return;
            }
            try
            {
                // The projection is centered on the origin longitude; projecting the origin gives
                // the offset that SaveToKMLFile adds to every local point before converting it
                // back to degrees.
                theProjection = PathsToKML.getSinusoidalProjection(originaLong, originLat);
                double originx;
                double originy;
                theProjection.latDLngD2xy(originLat, originaLong, out originx, out originy);
                // Parsing has to come before saving, because SaveToKMLFile iterates over the list
                // this call fills.
                this.openRemComFile(remcomPathsSourceFile);
                this.SaveToKMLFile(kmlOutputFile, originx, originy, bUseAbsolute);
            }
            catch (Exception ex)
            {
                // Any failure in projection, reading or writing ends up here as a message box
                // instead of reaching the caller.
                MessageBox.Show("Conversion failed: " + ex.Message, "Error: Conversion");
            }
        }

        /// <summary>
        /// This is the function to call into.
        /// The last two parameters are directly derived from the 
        /// building's origin.
        /// </summary>
        /// <param name="remcomPathsSourceFile"></param>
        /// <param name="originLat"></param>
        /// <param name="originaLong"></param>
        public bool ConvertNoCamel(string remcomPathsSourceFile, double originLat, double originaLong)
        {
            // Same setup as Convert without writing KML; on success rcvrRayPathList and
            // theProjection are ready for later use.
            if ((remcomPathsSourceFile == null) || (remcomPathsSourceFile.Length == 0))
            {
                MessageBox.Show("Source REMCOM file name is blank!", "Error: Filename");
                return false;
            }
            
            try
            {
                theProjection = PathsToKML.getSinusoidalProjection(originaLong, originLat);
                double originx;
                double originy;
                theProjection.latDLngD2xy(originLat, originaLong, out originx, out originy);
                int ptCount = this.openRemComFile(remcomPathsSourceFile);
                // The count comes from the receiver-count line at the top of the file, so a header
                // of zero gives false, and a nonzero header gives true even when parsing returned
                // early at a line that did not fit.
                if (ptCount == 0) return false;
            }
            catch (Exception)
            {
                // Exceptions, including a missing or empty file, become a false result without any
                // message.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read the data fromm the inout file and return all of the 
        /// requested ray data.
        /// </summary>
        /// <param name="remcomPathsSourceFile"></param>
        /// <returns></returns>
        public List<RcvrRayPath> GetRaysFromRemcomFile(string remcomPathsSourceFile)
        {
            // Returned for a blank name, an exception or a zero receiver count, so callers get an
            // empty list rather than null in those cases.
            List<RcvrRayPath> list= new List<RcvrRayPath>();
            if ((remcomPathsSourceFile == null) || (remcomPathsSourceFile.Length == 0))
            {
                MessageBox.Show("Source REMCOM file name is blank!", "Error: Filename");
                return list;
            }

            try
            {
                int ptCount = this.openRemComFile(remcomPathsSourceFile);
                if (this.rcvrRayPathList == null) return list;
                if (ptCount == 0) return list; 
                // The field itself is returned, not a copy; the next parse assigns a new list to
                // the field, so this returned list keeps its contents.
                return this.rcvrRayPathList ;
            }
            catch (Exception)
            {
                return list;
            }

        }
        /// <summary>
        /// Reads the Remcom Paths file and stores the data in rcvrRayPathList
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>The number of receiver points contained in the file.</returns>
        private int openRemComFile(string fileName)
        {
            // Runs a line-by-line state machine: a receiver-count line, then per receiver a
            // two-field line with its number and ray count and a three-number summary, then per
            // ray an eight-field header followed by its points. The -1 values below mean "not yet
            // read" and select which kind of line is expected next; any line that fits no expected
            // shape is logged and ends the parse.
            int ptCount = 0;
            string[] lines = File.ReadAllLines(fileName);
            List<RayPath> allRaysList = new List<RayPath>();
            // An empty file is an error, while a file of a single line yields zero receivers
            // without any parsing.
            if (lines.Length == 0)
                throw new ApplicationException("Empty file: " + fileName);
            if (lines.Length == 1)
                return 0;
            int lineIndex = 0;
            int totRcvPtsToFind = -1;
            int curRcvrNum = -1;
            int totRaysToFind = -1;
            int curRayNum = -1;
            double rcvPwr = -1.0;
            double dSpread = 0.0;
            double mtoa = 0.0;
            int curRayPoint = -1;
            rayData theRay = new rayData();


            this.rcvrRayPathList = new List<RcvrRayPath>(); //purge any existing data

            List<XYZDbl> xyzDblList = new List<XYZDbl>();

            while (lineIndex < lines.Length)
            {
                // The index is advanced before the checks below, so the line numbers in the log
                // messages are one-based.
                string line = lines[lineIndex++].Trim();
                if (line.StartsWith("#"))
                    continue;
                if (line.Length == 0)
                    continue;
                // Fields are separated by single spaces, and the field count (1, 2, 3 or 8)
                // together with the state variables decides which kind of line this is.
                string[] split = line.Split(' ');

                // Only the first single-field line, read while no count is known yet, becomes the
                // receiver count.
                if ((totRcvPtsToFind == -1) && (split.Length == 1))
                {
                    if (split.Length != 1)
                    {
                        richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"# of reciever points\" but this was found:\r\n" + line;
                        richTextBox1.Text += "\r\nFailed - exit";
                        return ptCount ;
                    }

                    int testInt = -1;
                    if (int.TryParse(split[0], out testInt))
                    {
                        totRcvPtsToFind = testInt;
                        // ptCount is fixed here from the header and is what every later return
                        // reports, however many receivers end up being read.
                        ptCount = testInt;
                        richTextBox1.Text += "\r\nReciever Points specified: " + totRcvPtsToFind;
                    }
                    else
                    {
                        richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"# of reciever points\" but this was found:\r\n" + line;
                        richTextBox1.Text += "\r\nFailed - exit";
                        return ptCount ;
                    }
                    continue;
                }

                // A two-field line is taken as receiver number and ray count only while no
                // receiver is open.
                if ((totRcvPtsToFind > 0) && (curRcvrNum == -1) && (split.Length == 2))
                {
                    int rcvrPo = -1;
                    if (int.TryParse(split[0], out rcvrPo))
                    {
                        int ptsInThisRcvrList = -1;
                        if (int.TryParse(split[1], out ptsInThisRcvrList))
                        {
                            curRcvrNum = rcvrPo;
                            totRaysToFind = ptsInThisRcvrList; 
                        }
                    }
                    if (curRcvrNum == -1)
                    {
                        richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"reciever point # & ray #\" but this was found:\r\n" + line;
                        richTextBox1.Text += "\r\nFailed - exit";
                        return ptCount;
                    }
                    // A receiver with zero rays is closed at once and never added to
                    // rcvrRayPathList, so the next two-field line starts another receiver.
                    if (totRaysToFind == 0)
                        curRcvrNum = -1;
                    continue;
                }
                // looking for:
                //rcvr_no #of rays, avgPow +/-stdingPow mean time of arrival delay spread
                if ((curRcvrNum > -1) && (curRayNum == -1) && (split.Length == 3))
                {
                    // The fields are received power, mean time of arrival and delay spread, in
                    // that order; a full parse sets curRayNum to 0, which switches to reading ray
                    // headers.
                    double testDbl = -1.0;
                    if (double.TryParse(split[0], out testDbl))
                    {
                        if (double.TryParse(split[1], out mtoa))
                        {
                            if (double.TryParse(split[2], out dSpread))
                            {
                                rcvPwr = testDbl;
                                curRayNum = 0;
                            }
                        }
                    }
                    if (rcvPwr == -1)
                    {
                        richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"reciever point summary\" but this was found:\r\n" + line;
                        richTextBox1.Text += "\r\nFailed - exit";
                        return ptCount;
                    }
                    continue;
                }

                // looking for:
                // pathNum #of rcvr_pts power timeOfArrival PhaseAngles*4
                if ((curRayNum >= 0) && (curRayPoint == -1))
                {
                    // In this state any line without exactly eight fields ends the parse.
                    if (split.Length != 8)
                    {
                        richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"a ray in recieve list\" but this was found:\r\n" + line;
                        richTextBox1.Text += "\r\nFailed - exit";
                        return ptCount;
                    }
                    theRay = new rayData();
                    if (int.TryParse(split[0], out theRay.pathNum))
                    {
                        curRayNum = theRay.pathNum;
                        bool bParseOK = int.TryParse(split[1], out theRay.rayPtNum);
                        // Once curRayPoint is no longer -1, the next line goes to the coordinate
                        // block instead of this one.
                        curRayPoint = theRay.rayPtNum;
                        bParseOK &= double.TryParse(split[2], out theRay.power);
                        bParseOK &= double.TryParse(split[3], out theRay.timeofarrival);
                        bParseOK &= double.TryParse(split[4], out theRay.thetaA);
                        bParseOK &= double.TryParse(split[5], out theRay.phiA);
                        bParseOK &= double.TryParse(split[6], out theRay.thetaD);
                        bParseOK &= double.TryParse(split[7], out theRay.phiD);
                        if (bParseOK)
                        {
                            // When all eight fields parse, the line right after the header is
                            // skipped without being examined, so the coordinates start on the
                            // second line after it.
                            ++lineIndex;
                        }
                    }
                    continue;
                }

                if ((curRayNum > -1) && (xyzDblList.Count == 0))
                {
                    if (split.Length != 3)
                    {
                        richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"cartesian point\" but this was found:\r\n" + line;
                        richTextBox1.Text += "\r\nFailed - exit";
                        return ptCount;
                    }
                    // GetXYZFromString returns null when any of the three numbers does not parse.
                    XYZDbl target = this.GetXYZFromString(split);
                    if (target == null)
                    {
                        richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"cartesian point\" but this was found:\r\n" + line;
                        richTextBox1.Text += "\r\nFailed - exit";
                        return ptCount;
                    }
                    xyzDblList.Add(target);
                    // With the first point read, this loop takes curRayPoint + 1 further lines
                    // straight from the array, so a point count of 2 gives 1 + 3 = 4 points; here
                    // a comment or blank line ends the parse instead of being skipped.
                    for (int i = 0; i <= curRayPoint; i++)
                    {
                        line = lines[lineIndex++].Trim();
                        if (line.StartsWith("#") || line.Length == 0)
                        {
                            richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"cartesian point\" but this was found:\r\n" + line;
                            richTextBox1.Text += "\r\nFailed - exit";
                            return ptCount;
                        }
                        split = line.Split(' ');
                        target = this.GetXYZFromString(split);
                        if (target == null)
                        {
                            richTextBox1.Text += "\r\n\r\n!!!!! At line# " + lineIndex + " expected to find \"cartesian point\" but this was found:\r\n" + line;
                            richTextBox1.Text += "\r\nFailed - exit";
                            return ptCount;
                        }
                        xyzDblList.Add(target);
                    }
                    // The point list is handed to the RayPath as is and a fresh list is started,
                    // so the next ray does not share it.
                    RayPath theRayPath = new RayPath(theRay, xyzDblList);
                    allRaysList.Add(theRayPath);
                    xyzDblList = new List<XYZDbl>();
                    // Path numbers are compared with the ray count from the receiver line, so with
                    // a count of 3 the receiver is stored after the ray numbered 3 and all
                    // counters return to -1; otherwise only curRayPoint is reset and the next line
                    // is read as another ray header of the same receiver.
                    if (totRaysToFind == curRayNum)
                    {
                        RcvrRayPath rcvrRayPath = new RcvrRayPath(rcvPwr, mtoa, dSpread, curRcvrNum, allRaysList);
                        rcvrRayPathList.Add(rcvrRayPath);
                        allRaysList = new List<RayPath>();
                        totRaysToFind = -1;
                        curRayNum = -1;
                        curRayPoint = -1;
                        curRcvrNum = -1;
                    }
                    else
                        curRayPoint = -1;
                }
            }
            // Lines after the last complete receiver, and a receiver whose rays were not all read,
            // leave the result unchanged.
            return ptCount ;
        }

        /// <summary>
        /// Writes one KML document: a default style, one style per color-map entry, then a Folder
        /// per receiver holding one Placemark LineString per ray.
        /// </summary>
        private void SaveToKMLFile(string kmlFileName, double xOrigin, double yOrigin, bool bUseAbsolute)
        {
            // An existing file of this name is overwritten.
            StreamWriter sw = new StreamWriter(kmlFileName);
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sw.WriteLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\">");
            sw.WriteLine("<Document>");
            sw.WriteLine("<name>remComFile</name>");
            sw.WriteLine("<description>Read from file: " + kmlFileName + "</description>");

            sw.WriteLine("<Style id=\"defaultStyle\">");
            sw.WriteLine("<LineStyle>");
            sw.WriteLine("<color>7f00ffff</color>");
            sw.WriteLine("<width>2</width>");
            sw.WriteLine("</LineStyle>");
            sw.WriteLine("<PolyStyle>");
            sw.WriteLine("<color>7f00ff00</color>");
            sw.WriteLine("</PolyStyle>");
            sw.WriteLine("</Style>");

            // The styles are written before any Placemark refers to them through styleUrl.
            CreateKMLStyleSection(sw);

            double lat = 0.0, ang = 0.0;
            double xKmlPt;
            double yKmlPt;
            foreach (RcvrRayPath rrp in rcvrRayPathList)
            {
                sw.WriteLine("<Folder>");
                sw.WriteLine("<name>RcvrPtNum" + rrp.rxPtNum+"</name>");
                sw.WriteLine("<description>Recieve Power: " + rrp.rcvPwr + "</description>");

                int pathCounter = 0;
                foreach (RayPath rp in rrp.rayPathList)
                {
                    sw.WriteLine("<Placemark>");
                    // pathCounter numbers the rays from 0 in list order and is independent of the
                    // path number read from the file.
                    sw.WriteLine("<name>RcvrPtNumAndRayNum" + rrp.rxPtNum + "_" + pathCounter++ +"</name>");
                    sw.WriteLine("<description>Recieve Power: " + rp.theRay.power + "</description>");
                    this.WriteKMLStyleBasedOnPwr(sw, rp.theRay.power);
                    sw.WriteLine("<LineString>");
                    sw.WriteLine("<extrude>0</extrude>");
                    sw.WriteLine("<tessellate>0</tessellate>");
                    // The z values are written unchanged; this choice only decides whether KML
                    // measures them from sea level or from the ground.
                    if (bUseAbsolute)
                    {
                        sw.WriteLine("<altitudeMode>absolute</altitudeMode>");
                    }
                    else
                    {
                        sw.WriteLine("<altitudeMode>relativeToGround</altitudeMode>");
                    }
                    sw.Write("<coordinates> ");
                    foreach (XYZDbl cpt in rp.latLngZList)
                    {
                        // Points are local x,y offsets from the origin; adding the projected
                        // origin gives projected coordinates that the inverse projection turns
                        // into degrees.
                        xKmlPt = cpt.x + xOrigin;
                        yKmlPt = cpt.y + yOrigin;
                        theProjection.xy2LatDLngD(xKmlPt, yKmlPt, ref lat, ref ang);
                        // KML expects longitude, latitude, altitude; the invariant culture keeps a
                        // decimal point regardless of the machine's settings.
                        sw.WriteLine(ang.ToString("F8", System.Globalization.CultureInfo.InvariantCulture) + "," + lat.ToString("F8", System.Globalization.CultureInfo.InvariantCulture) + "," + cpt.z.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    sw.WriteLine("</coordinates>");
                    sw.WriteLine("</LineString>");
                    sw.WriteLine("</Placemark>");
                }
                sw.WriteLine("</Folder>");
            }
            sw.WriteLine("</Document>");
            sw.WriteLine("</kml>");
            sw.Close();
            richTextBox1.Text += "\r\nNumber of Recievers: " + this.rcvrRayPathList.Count;
            richTextBox1.Text += "\r\nFinished writing KML file " + kmlFileName;
        }

        /// <summary>
        /// Writes out the styles for this application
        /// </summary>
        /// <param name="sw"></param>
        private void CreateKMLStyleSection(StreamWriter sw)
        {
            // Each entry becomes a style named after its value, except that in a map of more than
            // two entries the last one is named LastColorMapStyle, the fallback id used by
            // WriteKMLStyleBasedOnPwr.
            int lastKeyIndex = colorMap.Count() - 1;
            for (int i = 0; i < colorMap.Count(); i++)
            {
                ALLATIAColorMapEntry cmEntry = colorMap.get(i);
                if ((i > 1) && (i == lastKeyIndex))
                    sw.WriteLine("<Style id=\"LastColorMapStyle\">");
                else
                    sw.WriteLine("<Style id=\"" + cmEntry.Value + "\">");
                sw.WriteLine("<LineStyle>");
                // KML colors are hex alpha, blue, green, red, so the bytes are written in reverse
                // RGB order with full opacity; pure red becomes FF0000FF.
                string colorString = "FF" + cmEntry.Color.B.ToString("X2")
                                  + cmEntry.Color.G.ToString("X2")
                                  + cmEntry.Color.R.ToString("X2");
                sw.WriteLine("<color>" + colorString + "</color>");
                sw.WriteLine("<width>2</width>");
                sw.WriteLine("</LineStyle>");
                sw.WriteLine("<PolyStyle>");
                sw.WriteLine("<color>" + colorString + "</color>");
                sw.WriteLine("</PolyStyle>");
                sw.WriteLine("</Style>");
            }
        }

        /// <summary>
        /// Calculates the color for this ray based upon the current color map
        /// and stuffs this color into the data stream for this ray
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rcvPwr"></param>
        private void WriteKMLStyleBasedOnPwr(StreamWriter sw, double rcvPwr)
        {
            // Entries are scanned in order, skipping the last, and the first whose value is below
            // the power wins, so the map has to run from highest to lowest value. With the default
            // map a power of -80 passes -65 and -75 and picks -85, a power equal to a value falls
            // to the next lower entry, and -120 matches none and gets the last style.
            string colorKeyStr = "LastColorMapStyle";
            int lastKeyIndex = colorMap.Count() - 1;
            for (int i = 0; i < lastKeyIndex; i++)
            {
                ALLATIAColorMapEntry cmEntry = colorMap.get(i);
                if (rcvPwr > cmEntry.Value)
                {
                    colorKeyStr = cmEntry.Value.ToString();
                    break;
                }
            }
            sw.WriteLine("<styleUrl>#" + colorKeyStr + "</styleUrl>");
        }

        /// <summary>
        /// Expects an array of 3 strings to convert to a single point
        /// </summary>
        /// <param name="cartesianPts"></param>
        /// <returns></returns>
        private XYZDbl GetXYZFromString(string[] cartesianPts)
        {
            // Needs at least three elements, since a shorter array throws
            // IndexOutOfRangeException, which the public callers turn into a failed conversion;
            // null is returned if any of the three values fails to parse.
            XYZDbl xyz = null;
            double x = -1.0;
            if (double.TryParse(cartesianPts[0], out x))
            {
                double y = -1.0;
                if (double.TryParse(cartesianPts[1], out y))
                {
                    double z = -1.0;
                    if (double.TryParse(cartesianPts[2], out z))
                        xyz = new XYZDbl(x, y, z);
                }
            }
            return xyz;
        }

        /// <summary>
        /// Creates a default color map for this application
        /// </summary>
        /// <returns></returns>
        public ALLATIAColorMap DefaultColorMap()
        {
            // Builds six entries colored red, orange, yellow, lime, cyan and blue, each valued -65
            // minus ten times the entries already present, giving -65, -75, -85, -95, -105 and
            // -115; the map is stored in colorMap as well as returned.
            int maxEntries = 6;
            int offset = 10;
            double val = -65.0;
            // OR-ing each color with this mask forces the alpha byte to 255, so every entry is
            // opaque.
            int constMask = (unchecked((int)0xFF000000));
            colorMap = new ALLATIAColorMap();
            while (colorMap.Count() < maxEntries)
            {
                ALLATIAColorMapEntry cme = new ALLATIAColorMapEntry();
                if (colorMap.Count() == 0)
                    cme.Color = Color.FromArgb(System.Drawing.Color.Red.ToArgb() | constMask);
                if (colorMap.Count() == 1)
                    cme.Color = Color.FromArgb(System.Drawing.Color.FromArgb(255, 128, 0).ToArgb() | constMask);
                if (colorMap.Count() == 2)
                    cme.Color = Color.FromArgb(System.Drawing.Color.Yellow.ToArgb() | constMask);
                if (colorMap.Count() == 3)
                    cme.Color = Color.FromArgb(System.Drawing.Color.Lime.ToArgb() | constMask);
                if (colorMap.Count() == 4)
                    cme.Color = Color.FromArgb(System.Drawing.Color.Cyan.ToArgb() | constMask);
                if (colorMap.Count() == 5)
                    cme.Color = Color.FromArgb(System.Drawing.Color.Blue.ToArgb() | constMask);
                cme.Value = val - (colorMap.Count() * offset);
                colorMap.add(cme);
            }
            return colorMap;
        }

        #region - Response to UI events

        private void buttonEditColors_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region - interface to Projection
        /// <summary>
        /// Generates a transverse mercator projection
        /// </summary>
        /// <param name="originLngAng"></param>
        /// <param name="originLatAng"></param>
        /// <returns></returns>
        public static Projection getTransverseMercatorProjection(double originLngAng, double originLatAng)
        {
            // Uses the WGS84 ellipsoid radii and a 0.9996 scale factor with no false easting or
            // northing, centered on the given origin.
            double maj = Spheroid.WGS84_MajorRadius_m;
            double smi = Spheroid.WGS84_MinorRadius_m;
            double falseNorthing = 0.0;
            double falseEasting = 0.0;
            double scaling = 0.9996;
            return new TransverseMercator(
                maj, smi, scaling, allatia.math.AngleUnitType.Deg, originLngAng, originLatAng,
                falseNorthing, falseEasting);
        }

        /// <summary>
        /// Generates a kinusoidal Projection
        /// </summary>
        /// <param name="originLngAng"></param>
        /// <param name="originLatAng"></param>
        /// <returns></returns>
        public static Projection getSinusoidalProjection(double originLngAng, double originLatAng)
        {
            // The sinusoidal projection is given only the central longitude; the latitude argument
            // is not passed to it.
            const double aRadius = 6.377830272E+6; // From coordconv, this is in meters
            const double falseNorthing = 0.0;
            const double falseEasting = 0.0;
            return new Sinusoidal(
                aRadius, allatia.math.AngleUnitType.Deg, originLngAng, falseNorthing, falseEasting);
        }

        #endregion

    }
}
