using System;
using ALLATIA.Util;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace ALLATIA.Core.CPE
{
    /// <summary>
    /// Provides CPE functionality.
    /// </summary>
    public class CPEUtil
    {
        /// <summary>Read all CPEs from a CSV file.</summary>
        /// <param name="thefile">Name of input file.</param>
        public static List<CustomerTerminalData> ReadCpesFromFile(string thefile)
        {
            // A missing file is not an error and yields an empty list.
            List<CustomerTerminalData> cpes = new List<CustomerTerminalData>();

            if (File.Exists(thefile))
            {
                System.Data.DataTable tab = CSV.GetDataFromCSVFile(thefile, false);
                List<string[]> alist = CSV.ConvertDataTableToStringArrayList(tab);

                foreach (string[] splits in alist)
                {
                    bool ok = false;

                    // Rows that fail to decode are dropped silently; only rows with no parse
                    // errors reach the result.
                    CustomerTerminalData ct = getCTDataFromLine(splits, out ok);

                    if (ok)
                        cpes.Add(ct);
                }
            }
            return (cpes);
        }

        /// <summary>Write out all CPEs to CSV file.</summary>
        /// <param name="thefile">Path to the file.</param>
        /// <param name="thecpes">List of CPE data.</param>
        public static void WriteCpesToFile(string thefile, List<CustomerTerminalData> thecpes)
        {
            List<string> os = new List<string>();

            for (int i = 0; i < thecpes.Count; i++)
            {
                os.Add(WriteCpe(thecpes[i]));
            }

            // Writes one line per terminal with no header row, overwriting any existing file.
            File.WriteAllLines(thefile, os.ToArray());
        }

        /// <summary>
        /// Read a server result from a CPE record.
        /// </summary>
        /// <param name="indx"></param>
        /// <param name="splits"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public static AssignedServer getServerResult(int indx, string[] splits, ref int err)
        {
            AssignedServer asi = new AssignedServer();

            // Reads the cell id and moves the index past it, so the five numeric columns follow
            // from indx+1.
            string pn = splits[indx++].Trim();
            // Cell ids longer than 8 characters count as an error but are still stored.
            if (pn.Length > 8)
            {
                err++;
            }
            asi.ServerCellID_ = pn;
            // The five values are parsed only to count errors; the numbers are discarded.
            getDoubleVal(indx++, splits, ref err); // STx
            getDoubleVal(indx++, splits, ref err); // HTx  
            getDoubleVal(indx++, splits, ref err); // SRx  
            getDoubleVal(indx++, splits, ref err); // HRx  
            getDoubleVal(indx++, splits, ref err); // Freq 

            return asi;
        }

        /// <summary>
        /// Read an assigned server result from a CPE record.
        /// </summary>
        /// <param name="indx"></param>
        /// <param name="splits"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public static AssignedServer getAssignedServerResult(int indx, string[] splits, ref int err)
        {
            AssignedServer asi = new AssignedServer();

            // Consumes 14 columns in all: the cell id then 13 numbers that are checked for parse
            // errors and discarded.
            string pn = splits[indx++].Trim();
            if (pn.Length > 8)
            {
                err++;
            }
            asi.ServerCellID_ = pn;
            getDoubleVal(indx++, splits, ref err); // Orig  Ag_Ser Sz
            getDoubleVal(indx++, splits, ref err); // Orig  Ag_Ser Sz
            getDoubleVal(indx++, splits, ref err); // Orig  Ag_Ser Sz
            getDoubleVal(indx++, splits, ref err); // Orig  Ag_Ser Sz
            getDoubleVal(indx++, splits, ref err); // Reevd Ag_Ser Sz
            getDoubleVal(indx++, splits, ref err); // Reevd Ag_Npr Np
            getDoubleVal(indx++, splits, ref err); // Orig  Ag_Itf Int
            getDoubleVal(indx++, splits, ref err); // Orig  Ag_Itf Int
            getDoubleVal(indx++, splits, ref err); // Orig  Ag_Itf Int
            getDoubleVal(indx++, splits, ref err); // Reevd Ag_Itf Int
            getDoubleVal(indx++, splits, ref err); // Sum   Ag_Nsd SN  
            getDoubleVal(indx++, splits, ref err); // Reevd Ag_Nsd SN  
            getDoubleVal(indx++, splits, ref err); // C/N   Ag_Nsd SN  
            return asi;
        }

        /// <summary>Write CPE assigned server with default values.</summary>
        /// <param name="asi">Reference to AssignedServer</param>
        public static string writeAssignedServer(AssignedServer asi)
        {
            // Writes 14 columns to match getAssignedServerResult; only the cell id is real data
            // and every number is a zero placeholder.
            string str = asi.ServerCellID_ + ", ";
            str += toD(0.0, 6, 1);     // Orig  Ag_Ser Sz
            str += toD(0.0, 6, 1);     // Orig  Ag_Ser Sz
            str += toD(0.0, 6, 1);     // Orig  Ag_Ser Sz
            str += toD(0.0, 8, 4);     // Orig  Ag_Ser Sz
            str += toD(0.0, 6, 1);     // Reevd Ag_Ser Sz
            str += toD(0.0, 6, 1);     // Reevd Ag_Npr Np
            str += toD(0.0, 8, 3);     // Orig  Ag_Itf Int
            str += toD(0.0, 5, 3);     // Orig  Ag_Itf Int
            str += toD(0.0, 6, 2);     // Orig  Ag_Itf Int
            str += toD(0.0, 6, 1);     // Reevd Ag_Itf Int
            str += toD(0.0, 6, 1);     // Sum   Ag_Nsd SN  
            str += toD(0.0, 6, 1);     // Reevd Ag_Nsd SN  
            str += toD(0.0, 8, 4);     // C/N   Ag_Nsd SN  

            return str;
        }

        /// <summary>Write CPE server with default values.</summary>
        /// <param name="serverResult">Reference to the server result.</param>
        public static string writeServer(AssignedServer serverResult)
        {
            // Writes 6 columns to match getServerResult: the cell id then five zero placeholders.
            string str = serverResult.ServerCellID_ + ", ";
            str += toD(0.0, 6, 1);       // STx
            str += toD(0.0, 6, 1);       // HTx  
            str += toD(0.0, 6, 1);       // SRx  
            str += toD(0.0, 8, 3);       // HRx  
            str += toD(0.0, 5, 1);       // Freq 

            return str;
        }

        /// <summary>
        /// Convert a double to a string for CPE write.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="wide"></param>
        /// <param name="digs"></param>
        /// <returns></returns>
        static private string toD(double d, int wide, int digs)
        {
            string os = "";
            // Each precision band forces one decimal and allows up to digs-1 extra. For example
            // toD(2.5, 7, 3) gives "  2.5," since "0.0##" drops trailing zeros.
            if (digs == 1)
                os = string.Format(CultureInfo.InvariantCulture, "{0:0.0}", d);
            if (digs == 2)
                os = string.Format(CultureInfo.InvariantCulture, "{0:0.0#}", d);
            if (digs == 3)
                os = string.Format(CultureInfo.InvariantCulture, "{0:0.0##}", d);
            if (digs == 4)
                os = string.Format(CultureInfo.InvariantCulture, "{0:0.0###}", d);
            // Any digs value of 0 or below matches no band and leaves the field as blanks only.
            if (digs > 4)
                os = string.Format(CultureInfo.InvariantCulture, "{0:0.0######}", d);

            // PadLeft only widens; a value longer than wide keeps its full length, so columns
            // align only while values fit.
            return (os.PadLeft(wide) + ",");
        }
        
        /// <summary>
        /// Remove all quotes.
        /// </summary>
        internal static string StripQuotes(string t)
        {
            // Quotes are removed because the text field is written wrapped in double quotes with
            // no escaping.
            return t.Replace("\"", string.Empty);
        }

        /// <summary>
        /// Write out the CPE data.
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static string WriteCpe(CustomerTerminalData ct)
        {
            string cs = ", ";
            string cs2 = ",";

            // Pads to 16 but does not truncate, so a longer serial number shifts every later
            // column.
            string str = ct.TerminalSerialNo_.PadRight(16, ' ') + cs2;
            // Only the first letter is written, upper-cased ("L" or "U"); ParseLockStatus reads it
            // back from that letter.
            str += ct.LockStatus_.ToUpper()[0] + cs2;
            // Channel sharing column; ParseChannelSharing maps anything other than E/e to shared.
            str += "X" + cs2;
            string quotedTag = StripQuotes(ct.CustomerTerminalText_);
            str += "\"" + quotedTag.PadRight(50, ' ') + "\"" + cs;
            str += toD(ct.Longitude_, 12, 6);
            str += toD(ct.Latitude_, 12, 6);
            str += toD(ct.SiteElevation_, 7, 1);
            // Writes the elevation reference enum as a number with 5 decimals, e.g. 1 becomes "
            // 1.0,"; the reader truncates it back to an int.
            str += toD((int)ct.GetElevationRefType(), 12, 5);
            str += toD(ct.AntennaHeight_, 6, 1);
            str += toD(0.0, 7, 2); // TDev
            str += toD(6.0, 7, 2); // RDev
            str += toD(-120.0, 6, 1); // Min_RL
            str += toD(0.0, 6, 1); // Max_TL
            str += toD(-120.0, 6, 1); // Min_Contr
            str += toD(0.0, 6, 1); // Max_Pow
            str += toD(0.0, 7, 2);
            str += toD(0.0, 7, 2);
            str += toD(0.0, 7, 2);
            // Type and the two channels are written as integers so getIntVal can read them back; a
            // decimal point would fail Int32.TryParse.
            str += ct.Type.ToString() + cs;
            str += "HH" + cs; // Rec_Polarisation
            str += toD(0.0, 6, 1);
            str += ct.TransmitChannel_.ToString().PadLeft(6) + cs;
            str += ct.ReceiveChannel_.ToString().PadLeft(6) + cs; // Op_Rx_Ch
            str += toD(ct.MeasuredSignalLevel_, 6, 1);
            str += toD(2.5, 7, 3);
            str += toD(4000.0, 9, 2);
            str += toD(50.0, 5, 1);
            str += toD(2.5, 7, 3);
            str += toD(4000.0, 9, 2);
            str += toD(50.0, 5, 1);
            string str2 = writeAssignedServer(ct.AssignedServer);
            str += str2;

            // Three placeholder server blocks keep the column count the reader expects after the
            // assigned server.
            AssignedServer s1 = new AssignedServer();
            s1.ServerCellID_ = "Name1";
            str += writeServer(s1);

            s1.ServerCellID_ = "Name2";
            str += writeServer(s1);

            s1.ServerCellID_ = "Name3";
            str += writeServer(s1);

            str += toD(0.0, 9, 2);
            str += toD(0.0, 9, 2);
            str += toD(0.0, 9, 2);
            str += toD(0.0, 9, 2);
            // Ends with two text fields and two zero counts; zero counts mean no trailing index
            // lists follow.
            str += "NONE" + cs; // Wanted_Beam_Pos
            str += "NONE" + cs;
            str += "0" + cs;
            str += "0" + cs;

            return str;
        }

        /// <summary>
        /// Parses the text that represents the lock status.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ParseLockStatus(string s)
        {
            string retval = "unlocked";

            // An empty field means unlocked.
            if (s.Length == 0) // has no lock status just default to unlocked
                return retval;

            // Only the first character decides; any other letter means unlocked.
            bool locked = (s[0] == 'L') || (s[0] == 'l');

            if ( locked )
            {
                return "locked";
            }
            return retval;
        }

        /// <summary>
        /// Parses the text that represents the channel sharing.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string ParseChannelSharing(string s)
        {
            string retval = "shared";

            if (s.Length == 0) // has no channel sharing
                return retval;

            // Only E or e gives exclusive; anything else, including empty, is shared.
            bool exclusive = (s[0] == 'E') || (s[0] == 'e');

            if (exclusive)
            {
                return "exclusive";
            }
            return retval;
        }

        /// <summary>
        /// Decodes the CPE record line.
        /// </summary>
        public static CustomerTerminalData getCTDataFromLine(string[] s, out bool ok)
        {
            ok = false;
            CustomerTerminalData ct = new CustomerTerminalData();            
            {
                int err = 0;
                // Rows with fewer than 30 columns are skipped and come back with ok false.
                if (s.Length >= 30)
                {
                    ct.TerminalSerialNo_ = s[0];
                    ct.LockStatus_ = ParseLockStatus(s[1]);
                    // part of cpe template.  However, it doesn't look useful, so we ignore it.
                    ParseChannelSharing(s[2]);
                    ct.CustomerTerminalText_ = s[3];
                    ct.Longitude_ = getDoubleVal(4, s, ref err);
                    ct.Latitude_ = getDoubleVal(5, s, ref err);
                    ct.SiteElevation_ = getDoubleVal(6, s, ref err);
                    double elevationRefValue = getDoubleVal(7, s, ref err);
                    // The column holds the enum number written by WriteCpe, e.g. "1.0" becomes "1"
                    // and then is read as an elevation reference index.
                    int elevationRefIndex = (int)elevationRefValue;
                    ct.ElevationReference = elevationRefIndex.ToString();
                    ct.AntennaHeight_ = getDoubleVal(8, s, ref err);                    
                    getDoubleVal(9, s, ref err);
                    getDoubleVal(10, s, ref err);
                    getDoubleVal(11, s, ref err);
                    getDoubleVal(12, s, ref err);
                    getDoubleVal(13, s, ref err);
                    getDoubleVal(14, s, ref err);
                    getDoubleVal(15, s, ref err);
                    getDoubleVal(16, s, ref err);
                    getDoubleVal(17, s, ref err);
                    // Column 19 is not read here; it holds the polarisation text, which is never
                    // parsed.
                    ct.Type = getIntVal(18, s, ref err); // TypeIndex
                    // Indexes 20 to 29 are covered by the length check above.
                    getDoubleVal(20, s, ref err);                    
                    ct.TransmitChannel_ = (uint)getIntVal(21, s, ref err);
                    ct.ReceiveChannel_ = (uint)getIntVal(22, s, ref err);
                    ct.MeasuredSignalLevel_ = getDoubleVal(23, s, ref err);
                    getDoubleVal(24, s, ref err);
                    getDoubleVal(25, s, ref err);
                    getDoubleVal(26, s, ref err);
                    getDoubleVal(27, s, ref err);
                    getDoubleVal(28, s, ref err);
                    getDoubleVal(29, s, ref err);
                    // Each optional block is read only when the row is long enough to hold it;
                    // shorter rows keep default values.
                    if (s.Length >= 43)
                    {
                        ct.AssignedServer = getAssignedServerResult(30, s, ref err);
                    }

                    if (s.Length >= 49)
                    {
                        getServerResult(44, s, ref err);
                    }
                    if (s.Length >= 55)
                    {
                        getServerResult(50, s, ref err);
                    }
                    if (s.Length >= 61)
                    {
                        getServerResult(56, s, ref err);
                    }
                    // Columns 68 and 69 give the lengths of two index lists that follow. For
                    // example pc=2, pc1=3 reads columns 70 and 71, then 72 to 73.
                    if (s.Length >= 69)
                    {
                        getDoubleVal(62, s, ref err);
                        getDoubleVal(63, s, ref err);
                        getDoubleVal(64, s, ref err);
                        getDoubleVal(65, s, ref err);
                        string a1 = s[66];
                        string a2 = s[67];
                        int pc = getIntVal(68, s, ref err);
                        int pc1 = getIntVal(69, s, ref err);
                        int indexer = 0;
                        int s1index = 69 + pc;
                        int s2index = s1index+1;
                        int posCheck = s1index + pc1;

                        // The lists are read only when the row is long enough; parse errors go to
                        // indexer, not err, so they never make the row fail.
                        if (s.Length > posCheck)
                        {
                            for (int i = 70; i < s1index; i++)
                            {
                                getIntVal(i, s, ref indexer);
                            }
                            for (int i = s2index; i < posCheck; i++ )
                            {
                                getIntVal(i, s, ref indexer);
                            }
                        }
                    }
                }

                // A row is accepted only when every counted field parsed cleanly.
                ok = (err == 0);
            }
            return ct;
        }

        /// <summary>
        /// Helper function to get a double value from a column.
        /// </summary>
        /// <param name="index">Index of column.</param>
        /// <param name="splits">The array representation of the csv row.</param>
        /// <param name="err">Error code.</param>
        /// <returns></returns>
        private static double getDoubleVal(int index, string[] splits, ref int err)
        {
            double retVal = 0.0;
            // Parses with the invariant culture, so the file's decimal separator is always a point.
            bool ok = Double.TryParse(splits[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retVal);
            if (!ok)
                err++;
            return retVal;
        }

        /// <summary>
        /// Helper function to get an integer value.
        /// </summary>
        private static int getIntVal(int index, string[] splits, ref int err)
        {
            int retVal = 0;
            bool ok = Int32.TryParse(splits[index], out retVal);
            if (!ok)
                err++;
            return retVal;
        }

        private static UInt32 getPolarizationIndexFromString(string s)
        {
            if (s.Length > 1)
            {
                // Maps the two letters to 0 to 3: HH is 0, HV 1, VH 2, VV 3, treating any non-H
                // letter as V.
                int pos0 = s[0] == 'H' ? 0 : 2;
                int pos1 = s[1] == 'H' ? 0 : 1;
                return ((UInt32)(pos0 + pos1));
            }

            return 0;
        }
    } // end of CPEUtil class
}
