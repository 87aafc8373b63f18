/*
 * Loads a versioned, space-separated text file into a list of SitePath objects and writes that
 * list out as nested XML; each SitePath pairs a SiteInfo and ReferenceCoordinates with RayPath
 * entries, and each RayPath holds one ImpulsePoint and its RayPoint list. Load checks that the
 * file exists and has at least five lines, then picks LoadUsingCurrentVersion or
 * LoadUsingPreviousVersion by comparing the first line, ignoring case, with the two version
 * strings. Both loaders walk the remaining lines once, building site, impulse and ray objects in
 * locals and appending each finished SitePath to the shared _SitePaths list. That list is only
 * ever added to, so a second Load adds to what is already there. The current format is driven by
 * counts read from header and impulse lines, while the previous format classifies each line by how
 * many tokens it has. Load reports problems with message boxes and a false return instead of
 * letting exceptions reach its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Numerics;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Rays
{
    public class RayPoints
    {
        /// <summary>
        /// A mutable copy of the previous version string, exposed through FilePreviousVersion;
        /// nothing in the class reassigns it.
        /// </summary>
        private string _FilePreviousVersion = "rays_v1.1";
        private const string PREVIOUS_FILE_VERSION = "rays_v1.1";
        /// <summary>
        /// Starts as the latest version string; once the line-count checks in Load pass, Load
        /// overwrites it with the file's first line, so after an unknown-version load FileVersion
        /// reports whatever that line held.
        /// </summary>
        private string _FileVersion = "rays_v1.2";
        /// <summary>
        /// Load compares the first line with this constant and with PREVIOUS_FILE_VERSION ignoring
        /// case, so a first line of "RAYS_V1.2" also selects the current loader.
        /// </summary>
        internal const string LATEST_FILE_VERSION = "rays_v1.2";
        /// <summary>
        /// Set only by the filename constructor; with the parameterless constructor it stays null,
        /// File.Exists(null) returns false, and every file method reports a missing file.
        /// </summary>
        private string _Filename;
        /// <summary>
        /// Filled only by the loaders through Add, in the order the sites' blocks end in the file.
        /// </summary>
        private List<SitePath> _SitePaths;

        public string FileVersion
        {
            get { return _FileVersion; }
        }

        public string FilePreviousVersion
        {
            get { return _FilePreviousVersion; }
        }

        public string FileName
        {
            get { return _Filename; }
        }

        public List<SitePath> SitePaths
        {
            // Returns the live list, so callers that add or remove entries change what WriteXML
            // produces.
            get { return _SitePaths; }
        }

        public RayPoints()
        {
            _SitePaths = new List<SitePath>();
        }

        public RayPoints(string filename)
        {
            _Filename = filename;
            _SitePaths = new List<SitePath>();
        }

        /// <summary>
        /// Reads the whole file but checks only its first line against the latest version, ignoring
        /// case; an empty file has no first line and so returns true. Exceptions from ReadAllLines
        /// are not caught here.
        /// </summary>
        public bool IsValidVersion()
        {
            if (!File.Exists(_Filename))
            {
                MessageBox.Show(@"""" + _Filename + @""" Does not exist!",
                    "Ray Points File Read Error");
                return false;
            }

            string[] fileLines = File.ReadAllLines(_Filename);

            if (fileLines.Count() > 0)
            {
                string line = fileLines[0];
                // make sure the file version is OK.
                if (String.Compare(line, LATEST_FILE_VERSION, true) != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mirrors IsValidVersion against the previous version string; an empty file also returns
        /// true here, so it passes both checks.
        /// </summary>
        public bool IsPreviousVersion()
        {
            if (!File.Exists(_Filename))
            {
                MessageBox.Show(@"""" + _Filename + @""" Does not exist!",
                    "Ray Points File Read Error");
                return false;
            }

            string[] fileLines = File.ReadAllLines(_Filename);

            if (fileLines.Count() > 0)
            {
                string line = fileLines[0];
                // make sure the file version is OK.
                if (String.Compare(line, PREVIOUS_FILE_VERSION, true) != 0)
                    return false;
            }
            return true;
        }

        public bool Load()
        {
            if (!File.Exists(_Filename))
            {
                MessageBox.Show(@"""" + _Filename + @""" Does not exist!",
                    "Ray Points File Read Error");
                return false;
            }
            // Both loaders run inside this try; the current-version loader converts any parse
            // exception into an ArgumentException that lands in the catch below, so either failure
            // path ends with the same message and a false result.
            try
            {
                List<string> fileLines = new List<string>();
                // The whole file is read into memory first, because the current-version loader
                // moves its own index forward and both loaders need the line count.
                using (StreamReader sr = new StreamReader(_Filename))
                {
                    string line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        fileLines.Add(line);
                    }

                    sr.Close();
                }

                // A zero-length file gets this message instead of the line-count message below.
                if (fileLines.Count == 0)
                {
                    MessageBox.Show(@"Can't open """ + _Filename + @""" for reading!",
                        "Ray Points File Read Error");
                    return false;
                }
                // Files with one to four lines are rejected before the version line is examined.
                if (fileLines.Count < 5)
                {
                    MessageBox.Show(@"File """ + _Filename + @""" contains less than 5 lines for reading!",
                        "Ray Points File Read Error");
                    return false;
                }

                // Stored before the comparison, so FileVersion reflects the file even when neither
                // loader is chosen.
                _FileVersion = fileLines[0];
                // make sure the file version is OK.  If it is not, just return empty points
                if (string.Compare(_FileVersion, RayPoints.LATEST_FILE_VERSION, true) == 0)
                {
                    if (!LoadUsingCurrentVersion(fileLines))
                        return false;
                }
                else if (string.Compare(_FileVersion, RayPoints.PREVIOUS_FILE_VERSION, true) == 0)
                {
                    if (!LoadUsingPreviousVersion(fileLines))
                        return false;
                }
                else
                {
                    // An unrecognised version returns false without a message box, unlike the
                    // other failures.
                    return false;
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(@"Error parsing the file: """ + _Filename + @"""",
                    "Ray Points File Read Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses blocks that each open with a reference-coordinates line and a quoted path header
        /// whose count gives the number of impulse lines; each impulse line's last token gives the
        /// number of three-value ray lines after it. Example: a header with count 2, an impulse
        /// line ending in 3, three ray lines, an impulse line ending in 1 and one ray line form one
        /// SitePath with two RayPaths of 3 and 1 RayPoints.
        /// </summary>
        private bool LoadUsingCurrentVersion(List<string> fileLines)
        {
            // Splitting on a single space with RemoveEmptyEntries collapses runs of spaces, but
            // tabs are not treated as separators.
            string[] splitSeperator = new string[] { " " };
            try
            {
                SiteInfo siteInfo = null;
                ReferenceCoordinates refCoords = null;

                ImpulsePoint impulsePoint = null;
                List<RayPath> rayPathList = null;
                List<RayPoint> rayList = null;

                // ignoreCountD counts impulse lines still expected for the current site and
                // ignoreCountR counts ray lines still expected after the current impulse line;
                // both at zero means the next line opens a new site block.
                int ignoreCountD = 0;
                int ignoreCountR = 0;

                // Starts at 1 to skip the version line; the body also advances i once when it
                // consumes a header line.
                for (int i = 1; i < fileLines.Count; ++i)
                {
                    string line = fileLines[i].Trim();

                    string[] lineSplit = line.Split(splitSeperator, StringSplitOptions.RemoveEmptyEntries);

                    // Both counters at zero: this line and the next form a block's opening pair,
                    // reference coordinates first and then the quoted path header.
                    if (ignoreCountD == 0 & ignoreCountR == 0)
                    {
                        // Exactly two tokens are required here; the values are not range-checked.
                        if (lineSplit.Length == 2)
                        {
                            double centerLat;
                            bool centerLatOK = double.TryParse(lineSplit[0], out centerLat);
                            double centerLong;
                            bool centerLongOk = double.TryParse(lineSplit[1], out centerLong);

                            if (!centerLatOK
                                || !centerLongOk)
                            {
                                MessageBox.Show(@"File """ + _Filename + @"""" +
                                    "At line # " + Convert.ToString(i + 1) + @" does not contain valid information!" +
                                    "\nExpected Reference Coordinates.",
                            "Power Delay Points File Read Error");
                                return false;
                            }
                            refCoords = new ReferenceCoordinates(centerLat, centerLong);
                        }
                        else
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                                "At line # " + Convert.ToString(i + 1) + @" exprected reference coordinates line information but not found!");
                            return false;
                        }

                        // Consumes the header line; the loop's own increment then moves past it.
                        ++i;

                        // If the reference line is the file's last line, this index is out of
                        // range and the catch below converts the exception.
                        line = fileLines[i].Trim();

                        string somestring = line;
                        int quoteMarkPos = 0;

                        // the file name begins as the first " char with the end of the file denoted by and ending "
                        int firstQuoteMarkPos = somestring.IndexOf(@"""");
                        somestring = somestring.Substring(firstQuoteMarkPos + 1);
                        quoteMarkPos = somestring.IndexOf(@"""");
                        // The filename's closing quote index within the whole line: the position
                        // inside the shortened string plus the characters cut off before it.
                        int filenameBegin = quoteMarkPos + firstQuoteMarkPos + 1;
                        string fileName = somestring.Substring(0, quoteMarkPos);
                        fileName = fileName.Trim();

                        // go past the first "
                        somestring = somestring.Substring(quoteMarkPos + 1);
                        // find the ending " 
                        quoteMarkPos = somestring.IndexOf(@"""");

                        // go past the location string
                        int monitorSiteBegin = quoteMarkPos + filenameBegin + 1;
                        somestring = somestring.Substring(quoteMarkPos + 1);
                        // go past the begining "
                        quoteMarkPos = somestring.IndexOf(@"""");
                        // Index in the whole line of the monitor site's closing quote. For the
                        // line "ab" 1 2 3 "s" … the three indices come out as 3, 11 and 13.
                        int monitorSiteEnd = quoteMarkPos + monitorSiteBegin + 1;
                        string monitorSite = somestring.Substring(0, quoteMarkPos);
                        monitorSite = monitorSite.Trim();

                        if (i >= (fileLines.Count))
                        {
                            MessageBox.Show(@"File """ + _Filename + @""" " +
                            "At line # " + Convert.ToString(i + 1) + @" does not contain valid information!",
                            "Expected Path Header line");
                            return false;
                        }

                        // Resets the per-site accumulators; rayPathList returns to null, so the
                        // empty list made when the previous site closed is discarded.
                        siteInfo = null;
                        impulsePoint = null;
                        rayPathList = null;

                        // Takes the text between the filename's closing quote and the site's
                        // opening quote; in the example above that is " 1 2 3 ", which splits into
                        // the three required values.
                        string siteInfoTextData = line.Substring(filenameBegin + 1, (monitorSiteBegin - (filenameBegin + 1)));
                        string[] siteInfoLineSplit = siteInfoTextData.Split(splitSeperator,
                            StringSplitOptions.RemoveEmptyEntries);

                        if (siteInfoLineSplit.Length != 3)
                        {
                            MessageBox.Show(@"File """ + _Filename + @""" " +
                            "At line # " + Convert.ToString(i + 1) + @" does not contain valid information!",
                            "Expected Path Header line");
                            return false;
                        }

                        double lat;
                        bool latOK = double.TryParse(siteInfoLineSplit[0], out lat);
                        double lon;
                        bool lonOK = double.TryParse(siteInfoLineSplit[1], out lon);
                        double heightAGL;
                        bool heightAGLOK = double.TryParse(siteInfoLineSplit[2], out heightAGL);

                        // Everything after the monitor site's closing quote must split into
                        // exactly nine tokens.
                        string txInfoTextData = line.Substring(monitorSiteEnd + 1);
                        string[] txInfoLineSplit = txInfoTextData.Split(splitSeperator,
                            StringSplitOptions.RemoveEmptyEntries);

                        if (txInfoLineSplit.Length != 9)
                        {
                            MessageBox.Show(@"File """ + _Filename + @""" " +
                            "At line # " + Convert.ToString(i + 1) + @" does not contain valid information!",
                            "Expected Path Header line");
                            return false;
                        }

                        double txLat;
                        bool txLatOK = double.TryParse(txInfoLineSplit[0], out txLat);
                        double txLon;
                        bool txLonOK = double.TryParse(txInfoLineSplit[1], out txLon);
                        double txHeightAGL;
                        bool txHeightAGLOK = double.TryParse(txInfoLineSplit[2], out txHeightAGL);
                        double txBearing;
                        bool txBearingOK = double.TryParse(txInfoLineSplit[3], out txBearing);
                        double txDownTilt;
                        bool txDownTiltOK = double.TryParse(txInfoLineSplit[4], out txDownTilt);
                        // The sixth transmitter value becomes the number of impulse lines in this
                        // site block.
                        int trajectoryCount;
                        bool trajectoryCountOK = int.TryParse(txInfoLineSplit[5], out trajectoryCount);
                        double freqMegaHz;
                        bool freqMegaHzOk = double.TryParse(txInfoLineSplit[6], out freqMegaHz);
                        double erp_dBm;
                        bool erpOK = double.TryParse(txInfoLineSplit[7], out erp_dBm);

                        // Only the first character of the polarization token is kept, upper-cased,
                        // so "vertical" becomes "V"; RemoveEmptyEntries guarantees the token is
                        // not empty.
                        string polarizationTmpStrTxt = txInfoLineSplit[8].ToUpper();
                        string polarizationdStr = polarizationTmpStrTxt[0].ToString();

                        // Latitude bounds are inclusive, so 90 is accepted and 90.5 rejected;
                        // frequency and ERP must parse for the line to pass, and heights, bearing
                        // and tilt are not range-checked.
                        if (fileName.Length <= 0
                            || !latOK
                            || !lonOK
                            || lat < -90.0
                            || lat > 90.0
                            || lon < -180.0
                            || lon > 180.0
                            || !heightAGLOK
                            || !txLatOK
                            || !txLonOK
                            || txLat < -90.0
                            || txLat > 90.0
                            || txLon < -180.0
                            || txLon > 180.0
                            || !txHeightAGLOK
                            || !txBearingOK
                            || !txDownTiltOK
                            || !trajectoryCountOK
                            || !freqMegaHzOk
                            || !erpOK)
                        {
                            MessageBox.Show(@"File """ + _Filename + @""" " +
                            "At line # " + Convert.ToString(i + 1) + @" does not contain valid information!",
                            "Expected Path Header line");
                            return false;
                        }
                        siteInfo = new SiteInfo(
                            fileName, lat, lon, heightAGL,
                            monitorSite, txLat, txLon, txHeightAGL,
                            txBearing, txDownTilt,
                            polarizationdStr);

                        // With a count of zero the next line is read as a new block and this site
                        // is never added, because a SitePath is only built when a counter is
                        // decremented to zero; a negative count sends the next line to the
                        // unknown-line branch.
                        ignoreCountD = trajectoryCount;
                    }
                    else if (ignoreCountD > 0 && ignoreCountR == 0)
                    {
                        // An impulse line needs at least twelve tokens; fewer throw on indexing
                        // into the catch, and extra tokens are ignored.
                        bool path_rayCountXOK = double.TryParse(lineSplit[0], out double leftX);
                        bool pathRayMaxYOK = double.TryParse(lineSplit[1], out double topY);
                        bool blockHeightOK = double.TryParse(lineSplit[2], out double blockHeight);
                        bool blockSizeXOK = double.TryParse(lineSplit[3], out double blockSizeX);
                        bool blockSizeYOK = double.TryParse(lineSplit[4], out double blockSizeY);
                        bool rayCountOK = double.TryParse(lineSplit[5], out double point_horz);
                        bool pathFieldStrengthOK = double.TryParse(lineSplit[6], out double point_vert);
                        bool pathXPosOK = double.TryParse(lineSplit[7], out double path_horz);
                        bool pathYPosOK = double.TryParse(lineSplit[8], out double path_vert);
                        bool relativeXOK = double.TryParse(lineSplit[9], out double relativeX);
                        bool relativeYOK = double.TryParse(lineSplit[10], out double relativeY);
                        bool trajectoryIdOK = int.TryParse(lineSplit[11], out int trajectoryId);

                        if (!path_rayCountXOK
                            || !pathRayMaxYOK
                            || !blockHeightOK
                            || !blockSizeXOK
                            || !blockSizeYOK
                            || !rayCountOK
                            || !pathFieldStrengthOK
                            || !pathXPosOK
                            || !pathYPosOK
                            || !relativeXOK
                            || !relativeYOK
                            || !trajectoryIdOK
                            )
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" has element(s) that are not numbers!");
                            return false;
                        }

                        // The twelfth token sets how many ray lines follow. With zero, no RayPath
                        // is made for this impulse line, since RayPaths are built only in the ray
                        // branch; a negative value sends the next line to the unknown-line branch.
                        ignoreCountR = trajectoryId;

                        // The horizontal value becomes the real part and the vertical value the
                        // imaginary part of each Complex.
                        Complex point_field = new Complex(point_horz, point_vert);
                        Complex path_field = new Complex(path_horz, path_vert);
                        impulsePoint = new ImpulsePoint(
                            leftX,
                            topY,
                            blockHeight,
                            blockSizeX,
                            blockSizeY,
                            point_field,
                            path_field,
                            relativeX,
                            relativeY
                            );

                        --ignoreCountD;

                        // Closes the site when its last impulse line has zero rays; the list is
                        // null here if no earlier impulse line in the site had rays.
                        if (ignoreCountD == 0 && ignoreCountR == 0)
                        {
                            SitePath sitePath = new SitePath(siteInfo, refCoords, rayPathList);
                            this._SitePaths.Add(sitePath);
                            siteInfo = null;
                            refCoords = null;
                            rayPathList = new List<RayPath>();
                        }
                    }
                    // rays loading
                    else if (ignoreCountR > 0)
                    {
                        // The first three tokens go to RayPoint's three-value constructor as X, Y
                        // and Z; its other fields keep their default zeros, and extra tokens are
                        // ignored.
                        bool pathFieldStrengthOK = double.TryParse(lineSplit[0], out double pathFieldStrength);
                        bool totalPathLengthOK = double.TryParse(lineSplit[1], out double totalPathLength);
                        bool pointLenthOkOK = double.TryParse(lineSplit[2], out double pointLenthOk);
                        if (!pathFieldStrengthOK || !totalPathLengthOK || !pointLenthOkOK)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" has element(s) that are not numbers in a ray point line!");
                            return false;
                        }

                        RayPoint rayPoint = new RayPoint(pathFieldStrength, totalPathLength, pointLenthOk);
                        if (rayList == null)
                        {
                            rayList = new List<RayPoint>();
                        }
                        rayList.Add(rayPoint);

                        ignoreCountR--;

                        // After the last ray of an impulse line, the impulse point and its rays
                        // become one RayPath; rayList is replaced so the stored RayPath keeps its
                        // own list.
                        if (ignoreCountR == 0)
                        {
                            RayPath rayPath = new RayPath(impulsePoint, rayList);
                            if (rayPathList == null)
                            {
                                rayPathList = new List<RayPath>();
                            }
                            rayPathList.Add(rayPath);
                            rayList = new List<RayPoint>();
                        }

                        // Closes the site after the final ray of its final impulse line; in the
                        // overview example this happens on the single ray line after the second
                        // impulse line.
                        if (ignoreCountD == 0 && ignoreCountR == 0)
                        {
                            SitePath sitePath = new SitePath(siteInfo, refCoords, rayPathList);
                            this._SitePaths.Add(sitePath);
                            siteInfo = null;
                            refCoords = null;
                            rayPathList = new List<RayPath>();
                        }
                    }
                    else
                    {
                        // Reached only when a counter has gone negative, since every other
                        // combination of counters is handled above.
                        MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" Unknown line.");
                        return false;
                    }

                }
            }
            catch (Exception ee)
            {
                // Any failure in the loop, including index and Substring errors from short lines,
                // is rethrown as ArgumentException, which Load catches and reports.
                throw new ArgumentException(@"Error parsing the file: """ + _Filename + @"""",
                    "Ray Points File Read Error");
            }

            // If the file ends while counters are still non-zero, the unfinished site is dropped
            // and the load still reports success.
            return true;
        }

        /// <summary>
        /// Parses the older format, where each line is classified by its token count: 17 or more
        /// for a site line, 2 for reference coordinates, 11 for an impulse line and 9 for a ray
        /// line. Objects are grouped by line order: a site line or the end of the file closes the
        /// pending RayPath and site, and an impulse line closes the pending RayPath.
        /// </summary>
        private bool LoadUsingPreviousVersion(List<string> fileLines)
        {
            string[] splitSeperator = new string[] { " " };
            try
            {
                SiteInfo siteInfo = null;
                ReferenceCoordinates refCoords = null;

                ImpulsePoint impulsePoint = null;
                List<RayPath> rayPathList = null;
                List<RayPoint> rayList = null;

                for (int i = 1; i < fileLines.Count; ++i)
                {
                    string line = fileLines[i].Trim();
                    // split the line using " " as seperator
                    string[] lineSplit = line.Split(splitSeperator, StringSplitOptions.RemoveEmptyEntries);
                    // if we have 17 elements, then it is a site info Line
                    // check for the actual 17 elements
                    if (lineSplit.Length >= 17)
                    {
                        // close the pending ray path of the previous site before saving it
                        if (impulsePoint != null && rayList != null)
                        {
                            if (rayPathList == null)
                            {
                                rayPathList = new List<RayPath>();
                            }
                            rayPathList.Add(new RayPath(impulsePoint, rayList));
                        }
                        // if we already have a complete site, then we need to save this site information to the list of site paths
                        if (siteInfo != null
                            && refCoords != null
                            && rayPathList != null)
                        {
                            SitePath sitePath = new SitePath(siteInfo, refCoords, rayPathList);
                            this._SitePaths.Add(sitePath);
                        }
                        // reset the site information, in order to make sure I do not write the same site information again
                        siteInfo = null;
                        refCoords = null;
                        impulsePoint = null;
                        rayPathList = null;
                        rayList = null;
                        // obtain the file name string
                        string fileName = lineSplit[0];

                        string polarizationTmpStrTxt = lineSplit[16].ToUpper();
                        char polarizationchr = polarizationTmpStrTxt[0];
                        string polarizationdStr = polarizationchr.ToString();

                        bool fileNameOK = fileName.Length > 0;

                        // the next 3 of lat, long, heightAGL are float
                        // get the lat
                        bool latOK = double.TryParse(lineSplit[3], out double lat);
                        // get the long
                        bool lonOK = double.TryParse(lineSplit[4], out double lon);
                        // get the heightAGL
                        bool heightAGLOK = double.TryParse(lineSplit[5], out double heightAGL);

                        // the next 3 of txLat, txLon, txHeightAGL are float
                        // get the txLat
                        bool txLatOK = double.TryParse(lineSplit[8], out double txLat);
                        // get the txLon
                        bool txLonOK = double.TryParse(lineSplit[9], out double txLon);
                        // get the txHeightAGL
                        bool txHeightAGLOK = double.TryParse(lineSplit[10], out double txHeightAGL);
                        // get the trajectory count
                        bool trajectoryCountOK = int.TryParse(lineSplit[11], out int trajectoryCount);

                        bool txAzimuthOK = double.TryParse(lineSplit[12], out double txBearingDegs);
                        bool txPolar_degsOK = double.TryParse(lineSplit[13], out double txPolar_degs);

                        if (!fileNameOK
                            || !latOK
                            || !lonOK
                            || lat < -90.0
                            || lat > 90.0
                            || lon < -180.0
                            || lon > 180.0
                            || !heightAGLOK
                            || !txLatOK
                            || !txLonOK
                            || txLat < -90.0
                            || txLat > 90.0
                            || txLon < -180.0
                            || txLon > 180.0
                            || !txHeightAGLOK
                            || !trajectoryCountOK
                            || !txAzimuthOK
                            || !txPolar_degsOK
                            )
                        {
                            MessageBox.Show(@"File """ + _Filename + @""" " +
                            "At line # " + Convert.ToString(i + 1) + @" does not contain valid information!",
                            "Power Delay Points File Read Error");
                            return false;
                        }
                        // The eight-value SiteInfo constructor is used, so this format supplies no
                        // monitor site, bearing or tilt.
                        siteInfo = new SiteInfo(fileName, lat, lon, heightAGL, txLat, txLon, txHeightAGL, polarizationdStr);
                    }
                    // line referencing the center lat long calculation.
                    else if (lineSplit.Length == 2)
                    {
                        bool centerLatOK = double.TryParse(lineSplit[0], out double centerLat);
                        bool centerLongOk = double.TryParse(lineSplit[1], out double centerLong);
                        if (!centerLatOK || !centerLongOk)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" does not contain valid information!" +
                            "\nExpected Reference Coordinates.",
                        "Power Delay Points File Read Error");
                            return false;
                        }
                        if (siteInfo == null)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" found reference coordinates line information before site information line!");
                            return false;
                        }
                        refCoords = new ReferenceCoordinates(centerLat, centerLong);
                    }
                    else if (lineSplit.Length == 11)
                    {
                        if (siteInfo == null)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" found delay line line information before site information line!");
                            return false;
                        }
                        if (refCoords == null)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" found delay line information before reference coordinates information line!");
                            return false;
                        }
                        // A pending ray list closes the previous RayPath before this impulse line
                        // starts a new one.
                        if (rayList != null)
                        {
                            RayPath rayPath = new RayPath(impulsePoint, rayList);
                            if (rayPathList == null)
                            {
                                rayPathList = new List<RayPath>();
                            }
                            rayPathList.Add(rayPath);
                            impulsePoint = null;
                            rayList = null;
                        }
                        // After the block above this holds only when the previous impulse line had
                        // no ray lines, so two impulse lines in a row are rejected.
                        if (rayList == null && impulsePoint != null)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" found delay line information before ray information lines!");
                            return false;
                        }
                        bool rayCountOK = double.TryParse(lineSplit[0], out double ray_count);
                        bool spacingRayOK = double.TryParse(lineSplit[1], out double spacing);

                        bool txAzimuthOK = double.TryParse(lineSplit[2], out double txBearingDegs);
                        bool txVertAngOK = double.TryParse(lineSplit[3], out double txPolar_degs);

                        bool raysPerDegreeOK = double.TryParse(lineSplit[4], out double rays_per_degree);

                        bool point_horzOK = double.TryParse(lineSplit[5], out double point_horz);
                        bool point_vertOK = double.TryParse(lineSplit[6], out double point_vert);
                        bool path_horzOK = double.TryParse(lineSplit[7], out double path_horz);
                        bool path_vertOK = double.TryParse(lineSplit[8], out double path_vert);

                        bool reflFacOK = double.TryParse(lineSplit[9], out double refl_fac);

                        bool reflCoeffOK = double.TryParse(lineSplit[10], out double reflCoeff);

                        if (!rayCountOK || !spacingRayOK || !txAzimuthOK || !txVertAngOK || !raysPerDegreeOK ||
                            !reflFacOK || !reflCoeffOK || !point_horzOK || !point_vertOK || !path_horzOK || !path_vertOK)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" has element(s) that are not numbers!");
                            return false;
                        }
                        Complex point_field = new Complex(point_horz, point_vert);
                        Complex path_field = new Complex(path_horz, path_vert);
                        // The argument order matches the current loader's call: five doubles, the
                        // two Complex fields, then two more doubles.
                        impulsePoint = new ImpulsePoint(ray_count, spacing, txBearingDegs, txPolar_degs, rays_per_degree, point_field,
                            path_field, refl_fac, reflCoeff);
                    }
                    // line with 9 element contains actual ray points
                    else if (lineSplit.Length == 9)
                    {
                        // These initial values are always overwritten by the TryParse calls below.
                        double refleceHorz_dBm = 0f;
                        double reflVert_dBm = 0f;

                        bool numberIndexOK = int.TryParse(lineSplit[1], out int rayNumber);

                        bool rayLenghtOK = double.TryParse(lineSplit[2], out double rayLength);
                        bool txAzimuthOK = double.TryParse(lineSplit[3], out double txBearingDegs);
                        bool txVertAngOK = double.TryParse(lineSplit[4], out double tranVertAng_degs);
                        bool pathFieldStOK = double.TryParse(lineSplit[5], out double pathFieldSt);
                        bool pathReflectNumOK = int.TryParse(lineSplit[6], out int refleciveHitCount);
                        bool reflHorz_dBmOK = double.TryParse(lineSplit[7], out refleceHorz_dBm);
                        bool reflVert_dBmOK = double.TryParse(lineSplit[8], out reflVert_dBm);

                        if (!numberIndexOK || !rayLenghtOK || !txAzimuthOK || !txVertAngOK ||
                            !pathFieldStOK || !pathReflectNumOK || !reflHorz_dBmOK || !reflVert_dBmOK)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + @" has element(s) that are not numbers in a ray line!");
                            return false;
                        }
                        // Arguments go into the eight-value constructor by position: ray number as
                        // wall id, length as X, bearing as Y, vertical angle as Z, field strength
                        // as total length, hit count as trajectory id, then the two dBm values.
                        RayPoint rayPoint = new RayPoint(rayNumber, rayLength, txBearingDegs, tranVertAng_degs, pathFieldSt,
                            refleciveHitCount, refleceHorz_dBm, reflVert_dBm);
                        // Ray lines seen before any impulse line still collect here; a following
                        // impulse line then builds a RayPath with a null ImpulsePoint, while a
                        // following site line drops them.
                        if (rayList == null)
                        {
                            rayList = new List<RayPoint>();
                        }
                        rayList.Add(rayPoint);
                    }
                    else
                    {
                        // For the version line and the four lines after it, a different message is
                        // shown; every unmatched token count fails the load.
                        if (i <= 4)
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + "is header with split size" + lineSplit.Length);
                        }
                        else
                        {
                            MessageBox.Show(@"File """ + _Filename + @"""" +
                            "At line # " + Convert.ToString(i + 1) + " has " + lineSplit.Length +
                                " elements!" + "\nShould be 2 or 7 or 11 or 17!");
                        }
                        return false;
                    }
                }
                // save the last ray path
                if (impulsePoint != null && rayList != null)
                {
                    RayPath rayPath = new RayPath(impulsePoint, rayList);
                    if (rayPathList == null)
                    {
                        rayPathList = new List<RayPath>();
                    }
                    rayPathList.Add(rayPath);
                }
                // save the last site info and the last ray path
                if (siteInfo != null && refCoords != null && rayPathList != null)
                {
                    SitePath sitePath = new SitePath(siteInfo, refCoords, rayPathList);
                    this._SitePaths.Add(sitePath);
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(@"Error parsing the file: """ + _Filename + @"""",
                    "Ray Points File Read Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes tokens that are a lone double quote and strips one leading quote from longer
        /// tokens; trailing quotes stay. For example ["\"", "\"abc", "def\""] becomes ["abc",
        /// "def\""]. The input array is copied, so it is left unchanged.
        /// </summary>
        private List<string> RemoveSingleDoubleQuote(string[] splitString)
        {
            List<string> tmpSplitString = new List<string>(splitString);
            // Iterating backwards keeps RemoveAt from shifting entries that have not been visited
            // yet.
            for (int i = (tmpSplitString.Count - 1); i > -1; --i)
            {
                if (tmpSplitString[i] == "\"")
                    tmpSplitString.RemoveAt(i);
                else if (tmpSplitString[i].StartsWith("\"") && tmpSplitString[i].Length > 1)
                {
                    tmpSplitString[i] = tmpSplitString[i].Substring(1);
                }
            }
            return tmpSplitString;
        }

        public void ReadXML(String xmlStr)
        {
            // XElement.Parse throws on malformed XML; one SitePath is built for each SitePath
            // element at any depth below the root.
            System.Xml.Linq.XElement rootElem = System.Xml.Linq.XElement.Parse(xmlStr);
            List<SitePath> pathsList = new List<SitePath>(
                from sitePath in rootElem.Descendants("SitePath") select new SitePath(sitePath));
        }

        /// <summary>
        /// Produces a SitePathList root with one child per entry in _SitePaths, in list order, and
        /// a count attribute equal to the list size.
        /// </summary>
        public String WriteXML()
        {
            System.Xml.Linq.XElement rootElem = new System.Xml.Linq.XElement("SitePathList",
                from sitePath in _SitePaths select sitePath.WriteXML());
            rootElem.SetAttributeValue("count", _SitePaths.Count);
            return rootElem.ToString();
        }
    }

    /// <summary>
    /// Holds a position as X, Y and Z plus five more values filled only by the eight-value
    /// constructor; only the position is readable or written to XML.
    /// </summary>
    public class RayPoint
    {
        private int _WallId;
        private double _X;
        private double _Y;
        private double _Z;
        private double _TotalRayLength;
        private int _TrajectoryId;
        private double _HorzDBmW_m2;
        private double _VertDBmW_m2;

        public double X
        {
            get { return _X; } 
        }

        public double Y
        {
            get { return _Y; } 
        }

        public double Z
        {
            get { return _Z; } 
        }

        /// <summary>
        /// Leaves every field at zero.
        /// </summary>
        public RayPoint()
        {
        }

        public RayPoint(int wallId, double x, double y, double z, 
            double totalRayLen, int trajectoryId, double horzDBmW_m2, double vertDBmW_m2)
        {
            _WallId = wallId;
            _X = x;
            _Y = y;
            _Z = z;
            _TotalRayLength = totalRayLen;
            _TrajectoryId = trajectoryId;
            _HorzDBmW_m2 = horzDBmW_m2;
            _VertDBmW_m2 = vertDBmW_m2;
        }

        /// <summary>
        /// The other five fields stay at zero.
        /// </summary>
        public RayPoint(double x, double y, double z)
        {
            _X = x;
            _Y = y;
            _Z = z;
        }

        /// <summary>
        /// Reads the X, Y and Z child elements; the explicit double conversion throws when an
        /// element is missing or not numeric, and the other fields stay at zero.
        /// </summary>
        public RayPoint(System.Xml.Linq.XElement elem)
        {
            _X = (double)elem.Element("X");
            _Y = (double)elem.Element("Y");
            _Z = (double)elem.Element("Z");
        }

        /// <summary>
        /// Only X, Y and Z are written, so a round trip through XML keeps the position and drops
        /// the other five values.
        /// </summary>
        public System.Xml.Linq.XElement WriteXML()
        {
            return new System.Xml.Linq.XElement("RayPoint",
                new System.Xml.Linq.XElement("X", _X),
                new System.Xml.Linq.XElement("Y", _Y),
                new System.Xml.Linq.XElement("Z", _Z)
            );
        }
    }

    /// <summary>
    /// Groups one site's information and reference coordinates with its RayPaths; the loaders
    /// create it when a site's data is complete.
    /// </summary>
    public class SitePath
    {
        private SiteInfo _SiteInfo;
        private ReferenceCoordinates _ReferenceCoordinates;
        private List<RayPath> _RayPathList;

        public SiteInfo SiteInfo
        {
            get { return _SiteInfo; }
        }

        public ReferenceCoordinates ReferenceCoordinates
        {
            get { return _ReferenceCoordinates; }
        }

        public List<RayPath> RayPathList
        {
            get { return _RayPathList; }
        }

        public SitePath()
        {
        }

        /// <summary>
        /// Stores the given references; the list is shared with the caller, and the loaders replace
        /// their local list after each site so no two sites share one.
        /// </summary>
        public SitePath(SiteInfo siteInfo, ReferenceCoordinates refCoords
            , List<RayPath> rayPathList)
        {
            _SiteInfo = siteInfo;
            _ReferenceCoordinates = refCoords;
            _RayPathList = rayPathList;
        }

        /// <summary>
        /// Expects SiteInfo and ReferenceCoordinates child elements and collects RayPath elements
        /// at any depth, in document order.
        /// </summary>
        public SitePath(System.Xml.Linq.XElement elem)
        {
            System.Xml.Linq.XElement siteInfoElem = elem.Element("SiteInfo");
            _SiteInfo = new SiteInfo();
            _SiteInfo.ReadXML(siteInfoElem);

            System.Xml.Linq.XElement refCoordsElem = elem.Element("ReferenceCoordinates");
            _ReferenceCoordinates = new ReferenceCoordinates();
            _ReferenceCoordinates.ReadXML(refCoordsElem);

            _RayPathList = new List<RayPath>(
                from rayPath in elem.Descendants("RayPath")
                select new RayPath(rayPath));
        }

        /// <summary>
        /// Writes SiteInfo, ReferenceCoordinates and a counted RayPathList in that order; all three
        /// fields must be non-null, so a SitePath from the parameterless constructor, or one stored
        /// with a null list, cannot be written.
        /// </summary>
        public System.Xml.Linq.XElement WriteXML()
        {
            System.Xml.Linq.XElement rayPathElem = new System.Xml.Linq.XElement("RayPathList",
                from rayPath in _RayPathList select rayPath.WriteXML());
            rayPathElem.SetAttributeValue("count", _RayPathList.Count);
            return new System.Xml.Linq.XElement("SitePath",
                _SiteInfo.WriteXML(),
                _ReferenceCoordinates.WriteXML(),
                rayPathElem);
        }
    }

    /// <summary>
    /// Pairs one ImpulsePoint with the RayPoints that the loaders read after it.
    /// </summary>
    public class RayPath
    {
        private ImpulsePoint _impulsePoint;
        private List<RayPoint> _RayList;

        public ImpulsePoint ImpulsePoint
        {
            get { return _impulsePoint; }
        }

        public List<RayPoint> RayList
        {
            get { return _RayList; }
        }

        public RayPath()
        {
        }

        /// <summary>
        /// Stores the given references; the loaders hand over a list they no longer add to.
        /// </summary>
        public RayPath(ImpulsePoint pwrDelayPt, List<RayPoint> rayList)
        {
            _impulsePoint = pwrDelayPt;
            _RayList = rayList;
        }

        /// <summary>
        /// Reads the ImpulsePoint child into a new ImpulsePoint and collects RayPoint elements at
        /// any depth, in document order.
        /// </summary>
        public RayPath(System.Xml.Linq.XElement elem)
        {
            System.Xml.Linq.XElement impulsePointElem = elem.Element("ImpulsePoint");
            _impulsePoint = new ImpulsePoint();
            _impulsePoint.ReadXML(impulsePointElem);

            _RayList = new List<RayPoint>(
                    from rayPoint in elem.Descendants("RayPoint")
                    select new RayPoint(rayPoint));
        }

        /// <summary>
        /// Writes the impulse point followed by a counted RayList; both fields must be non-null, so
        /// a RayPath from the parameterless constructor cannot be written.
        /// </summary>
        public System.Xml.Linq.XElement WriteXML()
        {
            System.Xml.Linq.XElement rayListElem = new System.Xml.Linq.XElement("RayList",
                from rayPoint in _RayList select rayPoint.WriteXML());
            rayListElem.SetAttributeValue("count", _RayList.Count);
            return new System.Xml.Linq.XElement("RayPath",
                _impulsePoint.WriteXML(),
                rayListElem);
        }
    }
}
