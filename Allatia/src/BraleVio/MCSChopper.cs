/*
 * Splits a point-based structure file into several smaller files by area. Run reads an XML
 * request, takes the bounding box from the source file's first line, and builds one MCSComparator
 * per grid cell or tile; each comparator opens its own output file and writes a header with its
 * widened bounds. Run then reads the source as records, each a head line whose first token counts
 * the coordinate lines that follow, and hands every record to every comparator. A comparator
 * copies a record only when its coordinates fall in its box. Comparators read the static isTile
 * that Run sets, so it must be set before any record is processed, and files that received no
 * record are deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BraleVio
{
    public class MCSChopper
    {
        /// <summary>
        /// Static, and reset by each Run call before it reads tilesize, so a run uses tile mode
        /// only when its own tilesize is positive.
        /// </summary>
        public static bool isTile = false;

        /// <summary>
        /// Splits on commas when the line has any comma, otherwise on single spaces, then trims
        /// each piece and drops the empty ones. For example "3, 1.5,  2" gives 3, 1.5 and 2, while
        /// "1 2,3" splits only at the comma, into "1 2" and "3". A blank line gives an empty array,
        /// not null.
        /// </summary>
        private static string[] getTokens(string str)
        {
            // return the list of tokens separated by either space or comma
            string[] splitStr = null;
            if (str.Contains(","))
            {
                splitStr = str.Split(new char[] { ',' });
            }
            else
            {
                splitStr = str.Split(new char[] { ' ' });
            }
            List<string> tokenStr = new List<string>();
            int i = 0;
            foreach (string head in splitStr)
            {
                string strItem = head.Trim();
                splitStr[i] = strItem;

                if (strItem.Length != 0)
                    tokenStr.Add(strItem);

                i++;
            }
            return tokenStr.ToArray();
        }

        /// <summary>
        /// Returns the tokens of the first line. It returns null when the file is empty or cannot
        /// be opened, and also when the first read fails after the file was opened.
        /// </summary>
        public static string[] readHeaderFromFile(string fileName)
        {
            try
            {
                StreamReader inFile = File.OpenText(fileName);
                string inStr = null;
                string[] tokenStr = null;
                try
                {
                    if ((inStr = inFile.ReadLine()) != null)
                    {
                        tokenStr = getHeaderList(inStr);
                    }
                    inFile.Close();
                }
                catch
                {
                    inFile.Close();
                }
                return tokenStr;
            }
            catch
            {
            }
            return null;

        }


        /// <summary>
        /// Uses the same splitting rule as getTokens; Run uses it for the source header, whose
        /// tokens 1 to 4 hold the bounds.
        /// </summary>
        public static string[] getHeaderList(string str)
        {
            // return the list of tokens separated by either space or comma
            string[] splitStr = null;
            if (str.Contains(","))
            {
                splitStr = str.Split(new char[] { ',' });
            }
            else
            {
                splitStr = str.Split(new char[] { ' ' });
            }
            List<string> tokenStr = new List<string>();
            int i = 0;
            foreach (string head in splitStr)
            {
                string strItem = head.Trim();
                splitStr[i] = strItem;

                if (strItem.Length != 0)
                    tokenStr.Add(strItem);

                i++;
            }
            return tokenStr.ToArray();
        }

        /// <summary>
        /// Uses the same splitting rule as getTokens, applied to each line by readStringList.
        /// </summary>
        public static string[] getStringList(string str)
        {
            // return the list of tokens separated by either space or comma
            string[] splitStr = null;
            if (str.Contains(","))
            {
                splitStr = str.Split(new char[] { ',' });
            }
            else
            {
                splitStr = str.Split(new char[] { ' ' });
            }
            List<string> tokenStr = new List<string>();
            int i = 0;
            foreach (string head in splitStr)
            {
                string strItem = head.Trim();
                splitStr[i] = strItem;

                if (strItem.Length != 0)
                    tokenStr.Add(strItem);

                i++;
            }

            return tokenStr.ToArray();
        }

        /// <summary>
        /// Tokenizes every line of the file, one array per line. An IOException while reading stops
        /// early and returns the lines read so far, while failing to open the file returns null.
        /// </summary>
        public static List<string[]> readStringList(string fileName)
        {
            try
            {
                List<string[]> strList = new List<string[]>();
                StreamReader inFile = File.OpenText(fileName);
                try
                {
                    string inStr = null;
                    while ((inStr = inFile.ReadLine()) != null)
                    {
                        strList.Add(getStringList(inStr));
                    }

                    inFile.Close();
                }
                catch (IOException)
                {
                    inFile.Close();
                }

                return strList;
            }
            catch
            {
            }
            return null;


        }




        public static void calcHM(long timeInSeconds)
        {
            long hh = timeInSeconds / 3600; // get hh
            timeInSeconds -= (hh * 3600);           // recalc timeInSeconds

            long mm = timeInSeconds / 60;   // get mm
            return;
        }

        /// <summary>
        /// Reads one record: a head line whose first token is parsed as the count n, then exactly n
        /// more lines, head tokens first in the list. Null means end of input, either because there
        /// is no head line or because fewer than n lines are left, and Run's loop stops on it. If
        /// the first token is not an integer, or the line is blank, n stays 0 and the record holds
        /// only the head.
        /// </summary>
        private static List<string[]> getStringList(StreamReader inFile)
        {
            List<string[]> strList = new List<string[]>();
            try
            {
                string nStr = inFile.ReadLine();
                if (nStr == null) return null;
                string[] tokenStr = getTokens(nStr);
                if (tokenStr == null) return null;

                int n = 0;
                try
                {
                    n = int.Parse(tokenStr[0]);
                }
                catch
                {
                }
                strList.Add(tokenStr);
                for (int ii = 0; ii < n; ii++)
                {
                    string inStr = inFile.ReadLine();
                    if (inStr == null) return null;
                    string[] lineStr = getTokens(inStr);
                    if (lineStr == null) return null;
                    strList.Add(lineStr);
                }
                return strList;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Gives the number of tiles needed to cover the width, rounded up, so the last tile may
        /// run past the edge: width 100 with tile size 30 gives 3.33, which becomes 4 tiles.
        /// </summary>
        private static int getTileWide(double deltaWide, double width)
        {
            double dd = width/deltaWide;
            double cx = Math.Ceiling(dd);
            return (int)(cx);
        }
        /// <summary>
        /// Uses the same rounding as getTileWide, applied to the height.
        /// </summary>
        private static int getTileHigh(double deltaHigh, double height)
        {
            double dd = height / deltaHigh;
            double cy = Math.Ceiling(dd);
            return (int)(cy);
        }
        /// <summary>
        /// Expects the XML's last node to be an element with a handle attribute and a Chopper
        /// child. Returns the serialized SendCommand element with command="ok" on success. Returns
        /// an empty string when the source file or output folder is missing, when the header cannot
        /// be read, or when any exception is thrown.
        /// </summary>
        public static string Run(string runStr)
        {
            try
            {
                // parse runStr
                // create Xml Document
                System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                xdoc.LoadXml(runStr);
                System.Xml.XmlElement nd = (System.Xml.XmlElement)xdoc.LastChild;
                string handleStr = nd.Attributes["handle"].Value;
                int tempHandle = -1;
                try
                {
                    tempHandle = int.Parse(handleStr);
                }
                catch
                {
                }
                // The handle, sourceFile, outputDir, prefix, nx, ny and fudge attributes must be
                // present, because reading Value of a missing attribute throws and Run returns an
                // empty string. A value that is present but does not parse keeps its default: 0
                // for nx and ny, 50 for fudge.
                System.Xml.XmlElement chopElem = nd["Chopper"];
                string sourceFileName = chopElem.Attributes["sourceFile"].Value.Trim();
                string outputDir = chopElem.Attributes["outputDir"].Value.Trim();
                string prefix = chopElem.Attributes["prefix"].Value.Trim();
                if (prefix == null)
                    prefix = "";
                int nx = 0;
                int ny = 0;
                string nxStr = chopElem.Attributes["nx"].Value;
                try
                {
                    nx = int.Parse(nxStr);
                }
                catch
                {
                }
                string nyStr = chopElem.Attributes["ny"].Value;
                try
                {
                    ny = int.Parse(nyStr);
                }
                catch
                {
                }
                int fudge = 50;
                string fudgeStr = chopElem.Attributes["fudge"].Value;
                try
                {
                    fudge = int.Parse(fudgeStr);
                }
                catch
                {
                }

                // The tilesize attribute is optional because a missing one throws inside this try.
                // A missing, unparsable, zero or negative value keeps grid mode.
                double tilesize = -1;
                isTile = false;
                try
                {
                    string tileSizeStr = chopElem.Attributes["tilesize"].Value;
                    tilesize = double.Parse(tileSizeStr.Trim());
                    if (tilesize > 0)
                    {
                        isTile = true;
                    }
                }
                catch
                {
                }

                string srcFile = sourceFileName.Replace("/", "\\\\");
                outputDir = outputDir.Replace("/", "\\\\");

                // Test if the source file exists.
                if (!File.Exists(srcFile))
                    return "";

                // Test if the folder exists.
                if (!Directory.Exists(outputDir))
                {
                    // test if parent exist
                    outputDir = outputDir.Substring(0, outputDir.LastIndexOf("\\"));
                    // When the requested folder is missing, its parent is used instead if that
                    // exists, so the output files go one level up.
                    if (!Directory.Exists(outputDir))
                        return "";
                }

                // read the source file
                // get the first line
                StreamReader rr = File.OpenText(srcFile);
                // The bare file name of the source becomes the last part of every output file
                // name.
                string srcFileName = Path.GetFileName(srcFile);
                string aStr = null;
                string[] tokenStr = null;
                if ((aStr = rr.ReadLine()) != null)
                {
                    tokenStr = getHeaderList(aStr);
                }

                // convert these tokenals to doubles
                double minX = 0;
                double maxY = 0;
                double maxX = 0;
                double minY = 0;
                // Header token 0 is copied through unchanged, while tokens 1 to 4 are read as
                // minX, maxY, maxX and minY. An empty source leaves tokenStr null, so the parse
                // throws and Run returns an empty string.
                try
                {
                    minX = double.Parse(tokenStr[1]);
                    maxY = double.Parse(tokenStr[2]);
                    maxX = double.Parse(tokenStr[3]);
                    minY = double.Parse(tokenStr[4]);
                }
                catch
                {
                    return "";
                }
                // The tiles' own headers put the smaller y first, so either order is taken.
                if (maxY < minY)
                {
                    double t = maxY;
                    maxY = minY;
                    minY = t;
                }

                // create the grids
                // calculate the deltaX, deltaY
                double deltaX = (maxX - minX) / nx;
                // In grid mode the box is cut into nx by ny equal cells: minX 0, maxX 100 and nx 4
                // give deltaX 25. If nx or ny stayed 0, the division gives an infinite or NaN step
                // instead of throwing, and the loops below build no comparators. In tile mode the
                // step is the tile size and both counts are recomputed.
                double deltaY = (maxY - minY) / ny;
                if (isTile)
                {
                    deltaX = tilesize;
                    deltaY = tilesize;
                    nx = getTileWide(deltaX, maxX-minX);
                    ny = getTileHigh(deltaY, maxY - minY);

                }
                List<MCSComparator> compList = new List<MCSComparator>();
                // Cell (i, j) spans x from minX + i*deltaX to minX + (i+1)*deltaX, so with deltaX
                // 25, i = 1 covers 25 to 50.
                for (int i = 0; i < nx; i++)
                {
                    // create a filter for x
                    double start_x = minX + i * deltaX;
                    double end_x = minX + (i + 1) * deltaX;
                    for (int j = 0; j < ny; j++)
                    {
                        // Rows start at maxY and step down by deltaY, so start_y is the smaller
                        // bound and end_y the larger one.
                        double start_y = maxY - (j + 1) * deltaY;
                        // With maxY 200 and deltaY 50, row j = 0 covers 150 to 200.
                        double end_y = maxY - j * deltaY;

                        // create file
                        string comp_name = outputDir + "\\" + prefix + "_" +
                            i + "_" + j + "_" + srcFileName;
                        // The output name is outputDir, a backslash, then prefix_i_j_ and the
                        // source name, so prefix p, cell (1, 0) and source src.txt give
                        // p_1_0_src.txt in that folder.
                        MCSComparator comp = new MCSComparator(comp_name, start_x, start_y,
                            end_x, end_y, fudge);
                        // initHead creates the output file here, so all the files stay open
                        // together until the close loop below.
                        comp.initHead(tokenStr);
                        compList.Add(comp);
                    }
                }

                // read the src file by line. Each time send the line to all comparators.
                List<string[]> strList = getStringList(rr);
                // Records are read one at a time, and each is offered to every comparator, so one
                // record can be written to more than one file.
                while (strList != null)
                {
                    foreach (MCSComparator comp in compList)
                    {
                        comp.process(strList);
                    }
                    strList = getStringList(rr);
                }

                // close each file.
                foreach (MCSComparator comp in compList)
                {
                    // Each file is closed before any deletion. A comparator that never matched a
                    // record leaves a file holding only its header, which is then removed.
                    comp.close();
                    if (!comp.HasStructures)
                    {
                        // delete the file
                        File.Delete(comp.FileName);
                    }
                }

                rr.Close();

                // Return a string.
                System.Xml.XmlDocument retDoc = new System.Xml.XmlDocument();
                System.Xml.XmlElement retElement = retDoc.CreateElement("SendCommand");
                retDoc.AppendChild(retElement);
                System.Xml.XmlAttribute cmdAttr = retDoc.CreateAttribute("command");
                cmdAttr.Value = "ok";
                retElement.Attributes.Append(cmdAttr);
                StringWriter sw = new StringWriter();
                try
                {
                    // WriteContentTo writes only the SendCommand element, with no XML declaration,
                    // since none was added to retDoc.
                    System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(sw);
                    retDoc.WriteContentTo(writer);
                    writer.Close();
                }
                catch
                {
                }
                return sw.ToString();
            }
            catch
            {
            }
            return "";
        }

    }

    /// <summary>
    /// Stands for one cell or tile: it holds an inclusive box, owns the output file that initHead
    /// creates, and appends the records that fall inside the box. The call order is the
    /// constructor, then initHead, then any number of process calls, then close.
    /// </summary>
    class MCSComparator
    {
        private string fileName;
        private StreamWriter writer;
        private double x_min;
        private double y_min;
        private double x_max;
        private double y_max;
        /// <summary>
        /// This margin widens the box only in the written header; the inclusion tests in process
        /// use the box without it.
        /// </summary>
        private double fudge;

        /// <summary>
        /// Writes at most six decimals and drops trailing zeros, so 1234.5678901 is written as
        /// 1234.56789.
        /// </summary>
        private static string formatter = "{0:#.######}";
        /// <summary>
        /// Becomes true once process accepts a record, and Run deletes the file while it stays
        /// false.
        /// </summary>
        private bool hasStructures = false;
        public bool HasStructures
        {
            get { return hasStructures; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public MCSComparator(string fileName, double xmin, double ymin, 
            double xmax, double ymax, double fudge)
        {
            this.fileName = fileName;
            this.x_min = xmin;
            this.y_min = ymin;
            this.x_max = xmax;
            this.y_max = ymax;
            this.fudge = fudge;
        }
        /// <summary>
        /// Writes the source header with tokens 1 to 4 replaced by this box widened by fudge, in
        /// the order minX, minY, maxX, maxY, joined by two spaces and ended by a newline. For x_min
        /// 25 and fudge 50, token 1 becomes -25. If creating the file throws an IOException, writer
        /// stays null and process writes nothing.
        /// </summary>
        public void initHead(string[] head)
        {
            try
            {
                writer = File.CreateText(fileName);

                // modify minx miny maxx maxy
                string headStr = "";
                for (int i = 0; i < head.Length; i++)
                {
                    string token = head[i];
                    if (i == 1)
                    {
                        token = string.Format(formatter, x_min - fudge);
                    }
                    else if (i == 2)
                    {
                        token = string.Format(formatter, y_min - fudge);
                    }
                    else if (i == 3)
                    {
                        token = string.Format(formatter, x_max + fudge);
                    }
                    else if (i == 4)
                    {
                        token = string.Format(formatter, y_max + fudge);
                    }

                    if (i != head.Length - 1)
                    {
                        headStr += (token + "  ");
                    }
                    else
                    {
                        headStr += token;
                    }
                }

                writer.Write(headStr+"\n");
            }
            catch (IOException)
            {
            }
        }
        /// <summary>
        /// Rewrites one tokenized line with a fixed indent before each column, so the source's own
        /// spacing is not kept. Lines of more than three tokens use the wider layout for positions
        /// 0 to 6, and shorter lines the narrow layout for positions 0 to 2. Tokens past those
        /// positions get no leading spaces.
        /// </summary>
        private void writeParam(string[] tokenStr)
        {
            if (writer == null) return;
            if (tokenStr.Length > 3)
            {
                for (int i = 0; i < tokenStr.Length; i++)
                {
                    if (i == 0)
                        writer.Write("    ");
                    else if (i == 1)
                        writer.Write("      ");
                    else if (i == 2)
                        writer.Write("     ");
                    else if (i == 3)
                        writer.Write("   ");
                    else if (i == 4)
                        writer.Write("   ");
                    else if (i == 5)
                        writer.Write("   ");
                    else if (i == 6)
                        writer.Write("   ");

                    writer.Write(tokenStr[i]);
                }
                writer.Write("\n");
            }
            else
            {
                for (int i = 0; i < tokenStr.Length; i++)
                {
                    if (i == 0)
                        writer.Write("    ");
                    else if (i == 1)
                        writer.Write("   ");
                    else if (i == 2)
                        writer.Write("  ");

                    writer.Write(tokenStr[i]);
                }
                writer.Write("\n");
            }
        }


        /// <summary>
        /// Decides whether a record belongs in this cell and, if it does, appends it. In grid mode
        /// only the first coordinate line is tested, while in tile mode the record is taken when
        /// any coordinate line falls in the box. Both tests are inclusive, so a point exactly on a
        /// shared edge goes to both neighbouring cells.
        /// </summary>
        public void process(List<string[]> tokenList)
        {
            if (writer == null)
                return;
            double x = 0;
            double y = 0;
            int count = 0;
            string[] structDesc = tokenList[0];
            count = tokenList.Count;
            string[] xyStr = null;
            // The y test uses y_min and y_max as given; Run always passes the smaller y first.
            if (!MCSChopper.isTile)
            {
                if (tokenList.Count < 2) return;
                xyStr = tokenList[1];
                // A coordinate that does not parse throws here outside the try block and ends the
                // whole Run with "".
                x = double.Parse(xyStr[0]);
                y = double.Parse(xyStr[1]);
                if (x < x_min) return;
                if (x > x_max) return;
                if (y < y_min) return;
                if (y > y_max) return;
            }
            else
            {
                // Scans from index 1, past the head line, and stops at the first point inside the
                // box.
                bool hasHit = false;
                for (int i = 1; i < tokenList.Count; i++)
                {
                    xyStr = tokenList[i];
                    x = double.Parse(xyStr[0]);
                    y = double.Parse(xyStr[1]);
                    if (x >= x_min && x <= x_max && y >= y_min && y <= y_max)
                    {
                        hasHit = true;
                        break;
                    }
                }
                if (!hasHit) return;
            }


            try
            {
                if(xyStr == null)
                    return;
                // The flag is set before writing, so the file is kept even if a write below fails
                // and is swallowed.
                hasStructures = true;

                writeParam(structDesc);
                writeParam(tokenList[1]);
                int j = 2;
                // Writes the remaining count minus 2 lines, tokenList[2] to the end, after the
                // head line and the first coordinate line, so the record is copied in order.
                for (int i = count - 2; i > 0; i--)
                {
                    writeParam(tokenList[j]);
                    j++;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Any exception from closing is swallowed, including the one raised when initHead never
        /// created the writer.
        /// </summary>
        public void close()
        {
            try
            {
                writer.Close();
            }
            catch
            {
                writer = null;
            }
        }
    }
}
