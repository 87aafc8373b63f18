/*
 * Collects per-sector meter-assignment statistics, formats them as text reports and stores them in
 * a line-based CSV file. UnAssignedAndHoppingReport counts points in a table with one row per
 * meter type and one column per hop level: column 0 is unconnected, column 1 direct, and later
 * columns are further hops. It also keeps a total per meter type. quickSectorReport holds a
 * sector's scalar totals, a list of connected/unconnected counts per hop level and one such table.
 * initReport must create that table before setupPtResults, ToString, or getSummary with txid 0 use
 * it. SaveAsCSV and LoadFromCSV share one line layout, and AddEm folds one sector's report into
 * another to build a summary, which uses txid 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;


namespace AMeshModel


{
    /// <summary>
    /// Counts meter types against hop levels; ReadInPoints rebuilds the counts, and the get methods
    /// turn them into text or CSV lines.
    /// </summary>
    public class UnAssignedAndHoppingReport
    {
        /// <summary>
        /// Row count, one more than the constructor argument, so meter type ids 0 through _maxM
        /// index rows directly.
        /// </summary>
        public int maxMT;
        /// <summary>
        /// Column count: one column for unconnected, one for direct, then one per hop from 1 to
        /// _maxH, so _maxH + 2 in all.
        /// </summary>
        public int maxHop;
        public int bridgeCount;
        public int baseCount;

        public UnAssignedAndHoppingReport(int _maxM, int _maxH)
        {
            maxMT = _maxM + 1;
            maxHop = _maxH + 2;
            SetupArraysAsLists();
        }

        /// <summary>
        /// Allocates typeStats as maxMT zeros and dataTypeHop as maxMT rows of maxHop zeros,
        /// discarding any earlier counts.
        /// </summary>
        internal void SetupArraysAsLists()
        {
            this.dataTypeHop = new List<List<int>>();
            this.typeStats = new List<int>();
            List<int> rowData = new List<int>();

            for (int i = 0; i < maxHop; i++) {rowData.Add(0);}
            for (int i = 0; i < maxMT; i++)
            {
                this.typeStats.Add(0);
                // Each row gets its own copy of rowData, so incrementing one row never changes
                // another.
                this.dataTypeHop.Add(new List<int>(rowData));
            }
        }

        /// <summary>
        /// Returns the typeStats line first, then one comma-separated line per type row; SaveAsCSV
        /// writes them in this order and LoadFromCSV reads them back the same way.
        /// </summary>
        public List<String> GetArrayListValues()
        {
            string s = ",";
            List<string> retval = new List<string>();
            string r = "";
            foreach (int i in typeStats)
            {
                r += i + s;
            }
            // The trailing comma is removed by position, so each list must hold at least one
            // value.
            retval.Add(r.Remove(r.Length - 1));

            foreach (List<int> dth in dataTypeHop)
            {
                r = "";
                foreach (int j in dth)
                {
                    r += j + s;
                }
                retval.Add(r.Remove(r.Length - 1));
            }
            return retval;
        }

        /// <summary>
        /// These initial lists are replaced when the constructor calls SetupArraysAsLists.
        /// </summary>
        public List<List<int>> dataTypeHop = new List<List<int>>();
        public List<int> typeStats = new List<int>();


        /// <summary>
        /// Resets the table, counts each point by meterTypeID and hop level, then copies the totals
        /// for the bridge and base types.
        /// </summary>
        internal void ReadInPoints(List<PtResultI> points, int bridgeType, int baseType)
        {
            SetupArraysAsLists();
            // Index 0 is skipped, so a list with zero or one point leaves every count at zero.
            for (int i = 1; i < points.Count; i++)     //### first point is not useable
            {
                PtResultI pt = points[i];
                int dti = pt.meterTypeID;
                // Points whose type id is maxMT or more are not counted anywhere.
                if (dti < maxMT)
                {
                    typeStats[dti]++;
                    // Example: hops -1 goes to column 0, hops 0 to column 1, hops 2 to column 3;
                    // any value below -1 also lands in column 0.
                    int useHop = Math.Max(0, pt.hops + 1);     //## if it is not unassigned, it gets incremented by from 0..maxhop+1

                    // A point past the last column still adds to typeStats but to no hop column,
                    // so a row sum can be less than its type total.
                    if (useHop < maxHop) { dataTypeHop[dti][useHop]++; }           // -1 is non connected.   0 is directly connected, etc..
                }
            }
            // If a type id is out of range, the earlier bridgeCount or baseCount is kept.
            if (bridgeType < this.typeStats.Count) { bridgeCount = typeStats[bridgeType]; }
            if (baseType < this.typeStats.Count) { baseCount = typeStats[baseType]; }

        }

        /// <summary>
        /// Produces one "Mt=i: count " entry per type, leaving a trailing space.
        /// </summary>
        internal string getMeterCountString()
        {
            string retval = "";
            for (int i = 0; i < maxMT; i++)
            {
                retval = retval + "Mt=" + i.ToString() + ": " + (typeStats[i]) + " ";
            }
            return retval;
        }

        /// <summary>
        /// Sums columns 0 through limit inclusive, so limit must be below maxHop. Returns "" when
        /// that sum is zero. Example: row [2,5,3,1] with limit 3 gives tot11, con 9, un 2, direct
        /// 5, H:1=3, H:2=1.
        /// </summary>
        internal string getStatsPerMeterType(int mt, int limit)
        {

            if (dataTypeHop == null) return "";
            int sum = 0;
            for (int i = 0; i <= limit; i++)
            {                                                  // 0 for unconnected,   1= directly connected
                sum += dataTypeHop[mt][i];
            }
            if (sum == 0) return "";
            int un = dataTypeHop[mt][0];
            int con = sum - un;
            string retval = ("tot" + sum.ToString()).PadRight(8)
                             + ("con " + con.ToString()).PadRight(9)
                             + ("un " + un.ToString()).PadRight(9)
                             + ("direct " + dataTypeHop[mt][1].ToString()).PadRight(10);
            // Column i holds hop i-1, which is why the label subtracts one.
            for (int i = 2; i <= limit; i++)
            {
                retval += " H:" + (i - 1).ToString() + "=" + dataTypeHop[mt][i].ToString().PadRight(4);
            }
            return retval;
        }

    }

    /// <summary>
    /// One sector's result: scalar totals, per-hop connected/unconnected pairs built with InitList
    /// and AddToList, and an optional type/hop table.
    /// </summary>
    public class quickSectorReport
    {
        private int txid;
        public int Txid
        {
            get { return txid; }
            set { 
                txid = value;
            }
        }
        public string sectorName;
        public int totalMeters;
        public int unassignedMeters;
        public int overLoadedMeters;
        string s = " ";
        /// <summary>
        /// -1 means no repeater count; getSummary shows the Add-Repeater line only when this is 0
        /// or more, and initReport with forRep sets it to 0.
        /// </summary>
        public int numberOfOptionalRepeaters = -1;
        public int bridgeCount;
        public int baseCount;
        public double calcTimeSecondsD;
        public int propcount;
        public UnAssignedAndHoppingReport uhReport;
        public double maxRadiusKM; 
        public int overloadStress;

        /// <summary>
        /// Entry 0 holds the directly connected and unconnected counts; entry i holds the counts at
        /// hop i, as ToString and ToStringReport read it.
        /// </summary>
        private List<PairInt> connected_unconnected = new List<PairInt>();
        internal string msc = "";                                //this is the CSV version of the headings for the report.     
        /// <summary>
        /// Built by AddLog and appended at the end of ToString and ToStringReport.
        /// </summary>
        private string logString = "";
        public quickSectorReport(int _tx, string sector)
        {
            txid = _tx;
            sectorName = sector;
        }

        public quickSectorReport()
        {
            txid = 0;
            sectorName = "unkown";
        }

        /// <summary>
        /// Returns 0 with failed set when the index is past the end or the field does not parse.
        /// </summary>
        private static double getDouble(string[] a, int n, out bool failed)
        {
            failed = n >= a.Length;
            if (failed) return 0;
            double o;
            if (double.TryParse(a[n], out o)) { return o; }
            failed = true;
            return 0;
        }

        private static int getInt(string[] a, int n, out bool failed)
        {
            failed = n >= a.Length;
            if (failed) return 0;
            int o;
            if (int.TryParse(a[n], out o)) { return o; }
            failed = true;
            return 0;
        }


        /// <summary>
        /// Reads the layout written by SaveAsCSV. Returns false with q null when the file is
        /// missing, has fewer than 3 lines, or any exception occurs while parsing.
        /// </summary>
        public static bool LoadFromCSV(string thePath, out quickSectorReport q)
        {

            q = new quickSectorReport();
            int q1;
            if (!System.IO.File.Exists(thePath))
            {
                q = null;
                return false;
            }

            string[] lines = System.IO.File.ReadAllLines(thePath);
            if (lines.Length < 3)
            {
                q = null;
                return false;
            }
            q.sectorName = lines[0];


            char[] cSep = new char[] { ',' };
            bool rBool;
            string[] first = lines[1].Split(new char[] { ',' });
            string[] second;
            string[] third;

            bool ret = true;
            try
            {
                // Missing or unparsable scalar fields become 0; the failure flags are not checked.
                q.Txid = getInt(first, 0, out rBool);
                q.totalMeters = getInt(first, 1, out rBool);
                q.unassignedMeters = getInt(first, 2, out rBool);
                q.overLoadedMeters = getInt(first, 3, out rBool);
                q.numberOfOptionalRepeaters = getInt(first, 4, out rBool);
                q.bridgeCount = getInt(first, 5, out rBool);
                q.baseCount = getInt(first, 6, out rBool);

                q.propcount = getInt(first, 7, out rBool);
                q.maxRadiusKM = getDouble(first, 8, out rBool);
                q.calcTimeSecondsD = getDouble(first, 9, out rBool);



                second = lines[2].Split(new char[] { ',' });
                int hopmax = getInt(second, 0, out rBool);
                int meterTypeMax = getInt(second, 1, out rBool);
                // The file stores the already-expanded maxHop and maxMT, so they are reduced
                // before the constructor expands them again.
                q.uhReport = new UnAssignedAndHoppingReport(meterTypeMax - 1, hopmax - 2);
                int i, stas;


                // A file with exactly three lines throws here and ends in the catch block, as does
                // a typeStats line with more fields than types.
                string[] meterTypes = lines[3].Split(new char[] { ',' });
                for (i = 0; i < meterTypes.Length; i++)
                {
                    if (int.TryParse(meterTypes[i], out stas))
                    {
                        q.uhReport.typeStats[i] = stas;
                    }
                }


                int startCR = 4;
                int endcr = startCR + meterTypeMax;             //1@
                int hopix;
                for (q1 = startCR; q1 < startCR + meterTypeMax; q1++)     // need to do this for the meter types (adding 1 to be indexable as meterTypeCount
                {
                    hopix = q1 - startCR;
                    // A file that ends early stops filling rows, and the check below then returns
                    // false.
                    if (q1 == lines.Length) break;
                    // The split yields at most hopmax pieces; any extra fields stay joined in the
                    // last piece, which then fails to parse and leaves that cell 0.
                    string[] secLine = lines[q1].Split(cSep, hopmax);
                    for (int ii = 0; ii < secLine.Length; ii++)
                    {
                        if (int.TryParse(secLine[ii], out stas))
                        {
                            q.uhReport.dataTypeHop[hopix][ii] = stas;
                        }
                    }
                }


                q.connected_unconnected = new List<PairInt>();
                int noNodesLineNo = endcr;

                // Returns false here but leaves q non-null, holding the values read so far.
                if (noNodesLineNo >= lines.Length)
                {
                    return false;
                }

                int lineCount;
                bool bp;
                // If the count line is not an integer, no pairs are read and the load still
                // returns true.
                if (int.TryParse(lines[noNodesLineNo], out lineCount))
                {
                    // A count of 0 yields no pieces and an empty pair list; pieces missing from
                    // the line read as 0 through getInt.
                    third = lines[noNodesLineNo + 1].Split(cSep, lineCount * 2);
                    for (int i2 = 0; i2 < third.Length; i2 += 2)
                    {
                        int c = getInt(third, i2, out bp);
                        int u = getInt(third, i2 + 1, out bp);
                        PairInt p = new PairInt(c, u);
                        q.connected_unconnected.Add(p);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while parsing, such as a missing line or an index past a table
                // size, discards the partial report.
                q = null;
                ret = false;
            }

            return ret;
        }       //AssumeReading 1 hop (-1,n in connected unconnected    Expects a rectangular string output    0..hop nodes followed by meterCounts (1@ismeterAssignment, unassigned =direct connections+ >1Hops


        /// <summary>
        /// Layout: the sector name; the scalar totals; maxHop,maxMT; the typeStats line; one line
        /// per type row; the pair count; the pairs on one line. This throws when uhReport is null.
        /// </summary>
        public bool SaveAsCSV(string fileName)
        {
            string sep = ",";
            List<string> lines = new List<string>();
            lines.Add(sectorName);
            string r = Txid + sep;
            r += totalMeters + sep;
            r += unassignedMeters + sep;
            r += overLoadedMeters + sep;
            r += numberOfOptionalRepeaters + sep;


            r += bridgeCount + sep;
            r += baseCount + sep;

            r += propcount + sep;
            // maxRadiusKM is written with three decimals. With this pattern calcTimeSecondsD has
            // no leading zero, so 0.25 is written as ".25" and still parses back as a double.
            r += maxRadiusKM.ToString("f3") + sep;
            r += calcTimeSecondsD.ToString("####.0##");
            lines.Add(r);
            // These are the expanded sizes; LoadFromCSV reduces them before rebuilding the table.
            string r1 = uhReport.maxHop + sep + uhReport.maxMT;
            lines.Add(r1);

            List<string> rr = uhReport.GetArrayListValues();

            foreach (string rs in rr)
            {
                lines.Add(rs);
            }
            // LoadFromCSV reads the next line as alternating connected and unconnected values. An
            // empty list writes a count of 0 and an empty line.
            lines.Add(this.connected_unconnected.Count.ToString());
            string conuncon = "";

            foreach (PairInt pi in connected_unconnected)
            {
                conuncon += pi.ToCSVString() + sep;
            }
            lines.Add(conuncon.Length > 0 ? conuncon.Remove(conuncon.Length - 1) : "");
            File.WriteAllLines(fileName, lines);
            return true;
        }




        internal int GetAssignedMeterCount()
        {
            return (totalMeters - unassignedMeters);
        }

        /// <summary>
        /// By default a newline goes before the text, so the log starts on a new line.
        /// </summary>
        internal void AddLog(string t, bool newLine = true)
        {
            if (newLine) logString += "\n";
            logString += t;
        }

        /// <summary>
        /// Must run before setupPtResults, ToString or AddEm, all of which use uhReport.
        /// </summary>
        internal void initReport(int MeterTypeMax, int hopMax, bool forRep = false)
        {
            uhReport = new UnAssignedAndHoppingReport(MeterTypeMax, hopMax);
            if (forRep) numberOfOptionalRepeaters = 0;
        }

        internal void setupPtResults(List<PtResultI> pts, int bridgeType, int baseType)
        {
            // Fills the table from the points, then copies its bridge and base totals onto this
            // report.
            if (uhReport != null) uhReport.ReadInPoints(pts, bridgeType, baseType);
            bridgeCount = uhReport.bridgeCount;
            baseCount = uhReport.baseCount;
        }

        /// <summary>
        /// Adds one line per meter type whose columns 0 to maxHopa sum to more than zero; maxHopa
        /// must be below uhReport.maxHop.
        /// </summary>
        internal string GetReports(int maxHopa)
        {
            if (uhReport == null) return "";
            string ret = "";
            for (int i = 0; i < uhReport.maxMT; i++)
            {
                string line = uhReport.getStatsPerMeterType(i, maxHopa);        //first is 1
                if (line.Length > 0) ret += ("\nmt" + (i.ToString()).PadRight(3) + line);
            }
            return ret;
        }

        /// <summary>
        /// splitIT true gives one labelled item per line with long labels; false gives a single
        /// line with short labels.
        /// </summary>
        internal string getSummary(bool splitIT)
        {
            string overloaded = splitIT ? "overloaded" : " ol";
            string AddRepeaterLab = splitIT ? "Add-Repeater" : "ad-rp";
            string unassigned = splitIT ? "unassigned" : "un";
            string bridge = splitIT ? "bridge repeaters" : " br";
            string bp = splitIT ? "base repeaters" : "ba";
            string total = splitIT ? "total" : "#";
            string s = " ";
            string eol = "\n";
            if (!splitIT) eol = " ";
            string ret = txid.ToString().PadRight(2) + s;
            ret += sectorName + s;
            // txid 0 marks the combined report and replaces the id and sector prefix.
            if (txid == 0) ret = "Summary report" + s;
            ret += eol + total + s + totalMeters.ToString().PadLeft(4);
            ret += eol + unassigned + s + unassignedMeters.ToString().PadLeft(3);
            if (numberOfOptionalRepeaters >= 0)
            {
                ret += eol + AddRepeaterLab + s + numberOfOptionalRepeaters.ToString().PadLeft(3);
                ret += eol + overloaded + s + overLoadedMeters.ToString().PadLeft(3);
            }
            else
                ret += eol + overloaded + s + overLoadedMeters.ToString().PadLeft(3);
            ret += eol + bridge + bridgeCount.ToString().PadLeft(3);
            ret += eol + bp + baseCount.ToString().PadLeft(3);
            if (txid == 0)
            {
                // Only the summary report lists per-type meter counts, so uhReport must be set
                // when txid is 0.
                ret += "\nmeterTypes Stats " + uhReport.getMeterCountString();
            }

            return ret;
        }

        /// <summary>
        /// Unlike ToString, this prints running totals. Example: entry 0 (10,30) and entry 1 head
        /// 12 give a total of 40, then "At hop1" with 22 connected and 18 unconnected.
        /// </summary>
        internal string ToStringReport()
        {
            string s = " ";
            string eol = "\n";
            string ret = "TxID" + s + txid + s + s;
            ret += sectorName + s;
            if (txid == 0) ret = "Summary report" + s;
            ret += eol + "total" + s + totalMeters.ToString();
            ret += s + "unassigned" + s + unassignedMeters.ToString();
            ret += s + "overloaded meters" + s + overLoadedMeters.ToString();
            ret += eol + "Number of hopping levels " + (connected_unconnected.Count - 1);
            if (connected_unconnected.Count > 0)
            {
                ret += eol + "    directly connected        " + connected_unconnected[0].head.ToString().PadRight(4) + "             unconnected" + s + connected_unconnected[0].tail;
            }

            // The total is taken from entry 0 alone, as direct plus unconnected; later tails are
            // not used.
            int totalMeterCount = connected_unconnected.Count > 0 ? connected_unconnected[0].head + connected_unconnected[0].tail : 0;
            int connectedMeterCount = connected_unconnected.Count > 0 ? connected_unconnected[0].head : 0;

            if(numberOfOptionalRepeaters>0)
            {
                ret += eol + "added-Repeaters" + s +numberOfOptionalRepeaters.ToString().PadLeft(3);
            }
            // Hops with no new connections are skipped and do not change the running total.
            for (int i = 1; i < connected_unconnected.Count; i++)
            {
                if (connected_unconnected[i].head > 0)
                {
                    connectedMeterCount += connected_unconnected[i].head;          /// = ConnectedAtHop
                    int unconnectedMeterCount = totalMeterCount - connectedMeterCount;
                    ret += eol + "At hop" + i + "  total connected " + connectedMeterCount + "    connected@(" + i + ")" + s + connected_unconnected[i].head.ToString().PadRight(4) + "   unconnected" + s + unconnectedMeterCount;
                }
            }
            ret += eol + "propagation count " + propcount + "  timespan " + calcTimeSecondsD.ToString("####.0##");
            ret += eol + logString;
            return ret;
        }

        /// <summary>
        /// Prints each hop's own pair values, then a type table whose columns stop after the last
        /// hop with connections.
        /// </summary>
        public override string ToString()
        {
            string s = " ";
            string eol = "\n";
            string ret = "TxID" + s + txid + s + s;
            ret += sectorName + s;
            if (txid == 0) ret = "Summary report" + s;
            ret += eol + "total" + s + totalMeters.ToString();
            ret += s + "unassigned" + s + unassignedMeters.ToString();
            ret += s + "overloaded meters" + s + overLoadedMeters.ToString();
            ret += eol + "Number of hopping levels " + (connected_unconnected.Count - 1);
            if (connected_unconnected.Count > 0)
            {
                ret += eol + "directly connected   " + connected_unconnected[0].head.ToString().PadRight(4) + "  unconnected" + s + connected_unconnected[0].tail;
            }
            if (numberOfOptionalRepeaters > 0)
            {
                ret += eol + "added-Repeaters" + s + numberOfOptionalRepeaters.ToString().PadLeft(3);
            }
            int lastHop=0;
            for (int i = 1; i < connected_unconnected.Count; i++)
            {
                if (connected_unconnected[i].head > 0)
                {
                    // lastHop ends as the highest hop index with a non-zero connected count.
                    lastHop = i;
                    ret += eol + "At hop" + i + "    connected" + s + connected_unconnected[i].head.ToString().PadRight(4) + "   unconnected" + s + connected_unconnected[i].tail;
                }
            }


            ret += "\n" + "Type".PadRight(5) + "Con".PadRight(8) + "Total".PadRight(9) + "Uncon".PadRight(9) + "Direct-Tx".PadRight(10);
            // Example: lastHop 2 and maxHop 6 give showHop 3, so the headers hop1 and hop2 match
            // the H:1 and H:2 columns that GetReports prints for limit 3.
            int showHop = Math.Min(lastHop + 1, uhReport.maxHop-1);


            for (int i = 1; i < showHop; i++)
            {
                string s1 = "hop" + i.ToString();
                ret += s1.PadRight(9);
            }

            ret += GetReports(showHop);
            ret += eol + "Propagation count " + propcount + " RadiusKM " + maxRadiusKM.ToString("f3") + " Timespan " + calcTimeSecondsD.ToString("####.0##");
            ret += eol + logString;
            return ret;
        }

        /// <summary>
        /// Adds q's counts into this report to build a summary; the radius takes the larger of the
        /// two values.
        /// </summary>
        internal void AddEm(quickSectorReport q)
        {
            totalMeters += q.totalMeters;
            unassignedMeters += q.unassignedMeters;
            overLoadedMeters += q.overLoadedMeters;
            calcTimeSecondsD += q.calcTimeSecondsD;
            propcount += q.propcount;
            bridgeCount += q.bridgeCount;
            baseCount += q.baseCount;
            // A negative count in q adds nothing.
            numberOfOptionalRepeaters += Math.Max(0,q.numberOfOptionalRepeaters);
            maxRadiusKM = Math.Max(maxRadiusKM, q.maxRadiusKM);

            // Pairs are added element by element into a list as long as the longer input, using
            // PairInt's addition.
            int c1 = this.connected_unconnected.Count;
            int c2 = q.connected_unconnected.Count;
            int cc = Math.Max(c1, c2);
            List<PairInt> newList = new List<PairInt>();
            for (int x = 0; x < cc; x++)
            {
                newList.Add(new PairInt(0, 0));
            }

            for (int x1 = 0; x1 < c1; x1++)
            {
                newList[x1] += this.connected_unconnected[x1];
            }
            for (int x1 = 0; x1 < c2; x1++)
            {
                newList[x1] += q.connected_unconnected[x1];
            }
            this.connected_unconnected = newList;
            // The scalars and pairs are merged before this check, so a sector without a table
            // still counts in the totals but not in the type/hop table.
            if (q.uhReport == null)
            {
                MessageBox.Show("bad sector, probably no assignments" + q.sectorName);
                return;
            }
            // Only cells that exist in both tables are merged; extra rows or columns in q are
            // ignored.
            int c3 = Math.Min(uhReport.maxHop, q.uhReport.maxHop);
            int c4 = Math.Min(uhReport.maxMT, q.uhReport.maxMT);
            for (int x3 = 0; x3 < c3; x3++)
            {
                for (int yz = 0; yz < c4; yz++)
                {
                    uhReport.dataTypeHop[yz][x3] += q.uhReport.dataTypeHop[yz][x3];
                }

            }
            // This loop runs to the smaller maxMT of the two reports.
            for (int x4 = 0; x4 < c4; x4++)
            {
                uhReport.typeStats[x4] += q.uhReport.typeStats[x4];
            }

        }

        /// <summary>
        /// Clears the pairs; the order of the AddToList calls that follow sets the hop index of
        /// each entry, starting with the direct/unconnected entry at 0.
        /// </summary>
        internal void InitList()
        {
            this.connected_unconnected = new List<PairInt>();
        }

        internal void AddToList(int con, int uncon)
        {
            this.connected_unconnected.Add(new PairInt(con, uncon));
        }
    }
}
