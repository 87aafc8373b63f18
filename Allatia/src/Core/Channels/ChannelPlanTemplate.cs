/*
 * Turns a channel plan template file into header and row objects. The factory reads the file's
 * first line: a case-insensitive match with the version 3 header text selects the version 3
 * reader, and anything else selects the version 1 reader. Call GetFileHeader first and pass its
 * result to GetFileRows, because the header counts decide how many lines are read and how many
 * cells each line must hold. Version 1 files can only be read. Version 3 templates can also be
 * written, with a count line in the form that its GetFileHeader parses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;

namespace ALLATIA.Core.Channels
{
    // class that serves as a factory for ICPT objects.
    public class ChannelPlanTemplateFactory
    {
        /// <summary>
        /// Returns a reader that matches the file's version, or null for a version with no reader.
        /// GetVersionNumber returns only 1 or 3, so the null branches are reached only if that
        /// method changes. A file whose first line cannot be read throws CPTException from
        /// GetVersionNumber instead of returning null.
        /// </summary>
        public IChannelPlanTemplate ChannelMaker(String fileName)
        {
            int version = GetVersionNumber(fileName);
            switch (version)
            {
                case 1:
                    return new ChannelPlanTemplateVersion1();
                case 2:
                    //not yet supported.
                    return null;
                case 3:
                    return new ChannelPlanTemplateVersion3();
                default:
                    // no version 
                    return null;
            }
        }

        /// <summary>
        /// Reads only the first line. Any first line other than the version 3 text yields 1, so
        /// headerless files count as version 1, and only an empty or short read throws. Both sides
        /// are lowercased, so the version 3 text in any casing still selects 3.
        /// </summary>
        private int GetVersionNumber(String fileName)
        {
            //assume version 1 incase no version header exists (legacy).
            int version = 1; 
            List<string> header = ChannelPlanTemplateUtilities.ReadCPTFile(fileName, 1, 1);
            if ((header == null) || (header.Count != 1))
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " is empty or missing data (first line failed).");
            }
            if (header[0].ToLower().Equals(ChannelPlanTemplateHeaderVersion3.VERSION_HEADER_3.ToLower()))
            {
                version = 3;
            }
            return version;
        }
    }

    class ChannelPlanTemplateVersion1 : IChannelPlanTemplate
    {
        // constants
        public const int badChannel = 0;
        public const int maxNumberOfColumns = 50;
        public const int maxNumberOfRows = 50;


        // properties
        public int Version
        {
            get { return 1; }
        }

        // methods
        public IChannelPlanTemplateHeader GetFileHeader(String fileName)
        {
            //version 1 and 2.
            ChannelPlanTemplateHeaderVersion1 h = new ChannelPlanTemplateHeaderVersion1();
            // Both header lines are fetched in one read. If fewer than two come back, the file is
            // rejected before any parsing.
            List<string> header = ChannelPlanTemplateUtilities.ReadCPTFile(fileName, 1, 2);
            if ((header == null) || (header.Count != 2))
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " is empty or missing data (first 2 lines failed).");
            }
            // version 1
            // # of frequency reuse
            string ll1 = header[0].Trim();
            int reuse = -1;
            Boolean bresult = Int32.TryParse(ll1, out reuse);
            if (!bresult) 
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value in line 1, should be a number, it isn't.");
            }
            // Reuse must lie in 1..50. Zero is excluded here because reuse is later the divisor in
            // the group-count check.
            if (reuse <= 0)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value for Frequency Reuse, expected positive value.");
            }
            if (reuse > maxNumberOfColumns)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value, Frequency Reuse must not exceed " + maxNumberOfColumns + ".");
            }
            h.FrequencyReuse = reuse;
            // version 1
            // number_of_channels
            // number_of_columns
            // number_of_rows
            string[] tlist = header[1].Split(',');
            // Exactly three fields are required, but only the first (group count) and the third
            // (channels per group) are parsed below.
            if (tlist.Length != 3)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect numbers in line 2, should be 3 numbers.");
            }
            string ll2 = tlist[0].Trim();
            int chlist = -1;
            bresult = Int32.TryParse(ll2, out chlist);
            if (!bresult)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value(s) in line 2, should be a number, it isn't.");
            }
            if (chlist > maxNumberOfColumns)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value, number of groups must not exceed " + maxNumberOfColumns + ".");
            }
            // can not have fractions of frequency reuse.
            if ((chlist % reuse) != 0)
            {
                // Example: 12 groups with reuse 3 passes (12 % 3 == 0), while 10 groups with reuse
                // 3 fails here.
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value, number of groups must be divisible by the frequency reuse.");
            }

            // This parses the third field of line 2, which is the row count.
            ll1 = tlist[2].Trim();
            int reclist = -1;
            bresult = Int32.TryParse(ll1, out reclist);
            if (!bresult)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value(s) in line 2, should be a number, it isn't.");
            }
            if (reclist > maxNumberOfColumns)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " incorrect value, number of channels per groups must not exceed " + maxNumberOfColumns + ".");
            }
            // The group count fills both NumberOfChannels and NumberOfColumns. GetFileRows reads
            // NumberOfChannels data lines and requires NumberOfColumns cells per line, so the data
            // forms a square grid. NumberOfRows keeps the third field.
            h.NumberOfChannels = chlist;
            h.NumberOfColumns = chlist;
            h.NumberOfRows = reclist;
            return h;
        }
        public List<IChannelPlanTemplateRow> GetFileRows(String fileName, IChannelPlanTemplateHeader header)
        {
            List<IChannelPlanTemplateRow> rows = new List<IChannelPlanTemplateRow>();
            try
            {
                List<string> lines;
                // version 1 - this is easy just read in the values, ie 3, 5, 6, 7, 8, ...
                // they already are in order from 1 to freq_reuse;
                // first get column names.
                lines = ChannelPlanTemplateUtilities.ReadCPTFile(fileName, 3, 1);
                if ((lines == null) || (lines.Count != 1))
                {
                    throw new System.Exception("cpt file: " + fileName + " is missing line3 which is the column/subset names.");
                }

                // Group names must number exactly NumberOfChannels. They keep their surrounding
                // double quotes, which the loop below demands, so later name lookups must include
                // the quotes.
                List<string> columns = ChannelPlanTemplateUtilities.ParseCSVLine(lines[0]);
                if (columns.Count != header.NumberOfChannels)
                {
                    throw new System.Exception("cpt file: " + fileName + " incorrect number of group names, " + columns.Count + " were found, " + header.NumberOfChannels + "were expected.");
                }
                // now read the number of lines to the right number, each one channels wide.
                lines = ChannelPlanTemplateUtilities.ReadCPTFile(fileName, 4, header.NumberOfChannels);
                if ((lines == null) || (lines.Count != header.NumberOfChannels))
                {
                    throw new System.Exception("cpt file: " + fileName + " is missing channel rows.");
                }
                // verify strings have double quotes on both sides.
                foreach (String col in columns)
                {
                    if ((!col.StartsWith("\"")) || (!col.EndsWith("\"")))
                    {
                        throw new System.Exception("cpt file: " + fileName + " incorrect group name, expected double quote at start and end.");
                    }
                }
                // create our storage area.
                for (int i = 0; i < header.NumberOfColumns; i++)
                {
                    // Every row object receives the same columns list instance, so all rows share
                    // one name list.
                    ChannelPlanTemplateRowVersion1 rv1 = new ChannelPlanTemplateRowVersion1(columns);
                    rows.Add(rv1);
                }

                // parse the lines to determine the channel to use.
                for (int i = 0; i < lines.Count; i++)
                {
                    string sline = lines[i];
                    string[] cells = sline.Split(',');
                    if (cells.Length != header.NumberOfColumns)
                    {
                        throw new System.Exception("Error reading channel plane template: line number " + (i + 1) + " contains " + cells.Length + " columns, it should contain " + header.NumberOfColumns + ".");
                    }
                    // set the channels
                    for (int j = 0; j < cells.Length; j++)
                    {
                        string cell = cells[j].Trim();
                        int channel = 0;
                        bool bisnumber = Int32.TryParse(cell, out channel);
                        if (!bisnumber)
                        {
                            throw new System.Exception("Error parsing line number " + (i + 1) + ", column number " + (j + 1) + " - this was not a number: " + cell + "!");
                        }
                        // Zero passes this check; only negative channel numbers are rejected.
                        if (channel < 0)
                        {
                            throw new System.Exception("Invalid channel value at line number " + (i + 1) + " < " + badChannel);
                        }
                        ChannelPlanTemplateRowVersion1 rv1 =  (ChannelPlanTemplateRowVersion1)rows[j];
                        rv1.SetChannel(i, channel);
                        // Each parsed cell is also echoed to the console, so the grid prints as
                        // tab-separated lines.
                        Console.Write(cells[j] + "\t");
                    }
                    Console.Write(Environment.NewLine);
                }
            }
            catch (System.Exception ex)
            {
                // Every failure leaves as a CPTException, including the plain exceptions thrown
                // above. The exception type is kept when the caught exception's type name ends in
                // CPTException; otherwise VerifyCPTFileError is used. The message is
                // ex.ToString(), so it includes the inner type name and the stack trace.
                CPTExceptionEnum retEx = CPTExceptionEnum.VerifyCPTFileError;
                if (ex.GetType().ToString().EndsWith("CPTException"))
                    retEx = ((CPTException)ex).ExceptionType;
                throw new CPTException(retEx, ex.ToString());
            }
            return rows;
        }
        /// <summary>
        /// Version 1 is read-only, so writing always throws.
        /// </summary>
        public void WriteFile(String fileName, IChannelPlanTemplateHeader header, List<IChannelPlanTemplateRow> rows)
        {
            throw new CPTException(CPTExceptionEnum.WriteVersion1FileError, "WriteFile is not implemented for version 1 of cpt files.");
        }
    }

    /// <summary>
    /// Header values for version 1, stored as set by GetFileHeader, with NumberOfChannels and
    /// NumberOfColumns both holding the group count.
    /// </summary>
    class ChannelPlanTemplateHeaderVersion1 : IChannelPlanTemplateHeader
    {
        // Data
        private int m_NumberOfChannels;
        private int m_NumberOfRows;
        private int m_NumberOfColumns;
        private int m_FrequencyReuse;


        public int Version
        {
            get { return 1; }
        }

        public int NumberOfChannels
        {
            // number of groups.
            set { m_NumberOfChannels = value; }
            get { return m_NumberOfChannels; }    
        }
        public int NumberOfRows
        {
            // number of channels per group
            set { m_NumberOfRows = value; }
            get { return m_NumberOfRows; }    
        }

        public int NumberOfColumns
        {
            // number of groups
            set { m_NumberOfColumns = value; }
            get { return m_NumberOfColumns; }    
        }

        public int FrequencyReuse
        {
            set { m_FrequencyReuse = value; }
            get { return m_FrequencyReuse; }    
        }
    }

    /// <summary>
    /// Holds one group's data: a name list shared by reference with the other rows, and a channel
    /// for each position. Each channel starts at -1 until SetChannel fills it, and the channel list
    /// is as long as the name list.
    /// </summary>
    class ChannelPlanTemplateRowVersion1 : IChannelPlanTemplateRow
    {
        // data storage.
        private List<string> columnNameList = new List<string>();
        private List<int> columnChannelList = new List<int>();

        public ChannelPlanTemplateRowVersion1(List<string> colNames)
        {
            columnNameList = colNames;
            for (int i = 0; i < colNames.Count; i++)
            {
                columnChannelList.Add(-1);
            }
        }

        // properties
        public int Version
        {
            get { return 1; }
        }
        // retrieve data methods
        public List<string> GetColumnNames()
        {
            return columnNameList;
        }
        public string GetColumnName(int colPosition)
        {
            return columnNameList[colPosition];
        }
        /// <summary>
        /// Case-insensitive exact match that returns the first matching index, or -1 if there is
        /// none. Version 1 names keep their quotes, so a lookup must pass the name with its quotes.
        /// </summary>
        public int FindPosOfColName(string colName)
        {
            for (int i = 0; i < columnNameList.Count; i++)
            {
                if (columnNameList[i].ToLower().Equals(colName.ToLower()))
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Version 1 carries no column types, so this returns null.
        /// </summary>
        public string GetTypeFromColName(string colName)
        {
            return null;
        }

        public int GetChannel(int pos)
        {
            return columnChannelList[pos];
        }
        /// <summary>
        /// Has no bounds check of its own; a position outside 0..count-1 throws
        /// ArgumentOutOfRangeException from the list.
        /// </summary>
        public void SetChannel(int pos, int channel)
        {
            columnChannelList[pos] = channel;
        }
    }

    partial class ChannelPlanTemplateVersion3 : IChannelPlanTemplate
    {
        // properties
        public int Version
        {
            get { return 3; }
        }
        // methods
        public IChannelPlanTemplateHeader GetFileHeader(String fileName)
        {
            ChannelPlanTemplateHeaderVersion3 header = new ChannelPlanTemplateHeaderVersion3();
            // version 3 and greater.
            List<string> header_lines;            
            header_lines = ChannelPlanTemplateUtilities.ReadCPTFile(fileName, 2, 1);
            if ((header_lines == null) || (header_lines.Count != 1))
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " is missing header.");
            }
            string ll = header_lines[0];
            if (!ll.StartsWith(ChannelPlanTemplateHeaderVersion3.startOfHeaderLine))
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " has an incorrect header.");
            }
            int localnum = 0;
            string sub = ll.Substring(ChannelPlanTemplateHeaderVersion3.startOfHeaderLine.Length);
            sub.Trim();
            // strip out = sign.
            int pos = sub.IndexOf("=");
            if (pos == -1)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " has an incorrect header.");
            }
            sub = sub.Substring(pos + 1);
            bool bresult = Int32.TryParse(sub, out localnum);
            if (!bresult)
            {
                throw new CPTException(CPTExceptionEnum.VersionLinesCorrupt, "cpt file: " + fileName + " has an incorrect header.");
            }
            header.NumberOfChannels = localnum;
            return header;
        }

        /// <summary>
        /// Writes the version 3 layout: the version line, then the count line in the same
        /// "startOfHeaderLine = N" form that GetFileHeader parses, then one line per row with
        /// values joined by ", ". Each value is formatted by its column's declared type. Every row
        /// must be a ChannelPlanTemplateRowVersion3 or the foreach cast throws
        /// InvalidCastException. Every column needs a non-null type, since Equals is called on it.
        /// </summary>
        public void WriteFile(String fileName, IChannelPlanTemplateHeader header, List<IChannelPlanTemplateRow> rows)
        {
            List<string> lines = new List<string>();
            lines.Add(ChannelPlanTemplateHeaderVersion3.VERSION_HEADER_3);
            // NumberOfRows is written here; on a version 3 header it returns NumberOfChannels, so
            // reading the file back restores the same count.
            lines.Add(ChannelPlanTemplateHeaderVersion3.startOfHeaderLine + " = " + header.NumberOfRows);
            // write rows.
            foreach (ChannelPlanTemplateRowVersion3 row in rows)
            {
                string line = "";
                List<string> cols = row.GetColumnNames();
                for (int i = 0; i < cols.Count; i++)
                {
                    if (line.Length > 0)
                        line = line + ", ";
                    string col = row.GetColumnName(i);
                    string coltype = row.GetTypeFromColName(col);
                    if (coltype.Equals("int"))
                    {
                        line = line + row.GetValue(col).ToString();
                    }
                    else if (coltype.Equals("double"))
                    {
                        // Doubles use the invariant culture, so the decimal separator is '.'. A
                        // whole value such as 5 prints as "5" and gains ".0" to become "5.0".
                        string dubNumber = Convert.ToString(row.GetValue(col), System.Globalization.CultureInfo.InvariantCulture);
                        if (dubNumber.IndexOf(".") == -1)
                            dubNumber = dubNumber + ".0";
                        line = line + dubNumber;
                    }
                    else if (coltype.Equals("string"))
                    {
                        line = line + row.GetValue(col).ToString();
                    }
                    else if (col.Equals("ChannelUse"))
                    {
                        // Reached only when the column's type is not int, double or string. The
                        // ChannelUse column is written from the row's enum through
                        // GetChannelUseFromEnum; any other such column adds an empty value between
                        // separators.
                        line = line + row.GetChannelUseFromEnum(row.ChannelUse);
                    }
                }
                lines.Add(line);
            }
            ChannelPlanTemplateUtilities.WriteCPTFile(fileName, lines);
        }
    }

    /// <summary>
    /// Version 3 header that stores only the channel count. NumberOfRows mirrors that count and
    /// NumberOfColumns is fixed at 10.
    /// </summary>
    class ChannelPlanTemplateHeaderVersion3 : IChannelPlanTemplateHeader 
    {
        /// <summary>
        /// Must match the first line of a version 3 file. The factory compares it ignoring case,
        /// and WriteFile writes it exactly as given.
        /// </summary>
        public const string VERSION_HEADER_3 = "version 3 cpt ALLATIA channel plan template file";
        public const string startOfHeaderLine = "total number of channels listed";

        private int m_NumberOfChannels;
        public int Version   
        {
            get { return 3; }
        }

        public int NumberOfChannels
        {
            set { m_NumberOfChannels = value; }
            get { return m_NumberOfChannels; }    
        }
        public int NumberOfRows  // , meaning total channels.
        {
            get { return m_NumberOfChannels; }    
        }

        public int NumberOfColumns // , meaning ten total columns.
        {
            get { return 10; }    
        }
    }
}
