/*
 * Keeps an in-memory, name-sorted set of adaptive modulation tables, backed by one .amod CSV file
 * per table in the library folder under the config directory. TableNames and FillDataTable load
 * the tables lazily from that folder when the set is empty; InitToEngineStatic loads them eagerly.
 * Edits arrive as a downlink DataTable and an uplink DataTable. These are turned into an
 * OFDMInfoVector with the downlink entries first, and stored under the table's name. SaveTable and
 * SaveTables write files; AddTable, UpdateTable and DeleteTable touch disk only when
 * _ProcessFileImmediately is true. InitToEngine sends each stored table to the Fortran engine in
 * key order, and GetAmodTableIndex reports positions in that same order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using ALLATIA.Util;

namespace ALLATIA.Core.SystemInfo
{
    /// <summary>
    /// Static members read the folder on disk directly, never any instance's _Tables, so an
    /// instance's unsaved edits are invisible to them.
    /// </summary>
    public class AdaptiveModulationTables
    {
        /// <summary>
        /// Starts false and no member of this class assigns it. Within this class, disk changes
        /// therefore wait for explicit SaveTable or SaveTables calls, and FillDataTable reads from
        /// memory.
        /// </summary>
        private bool _ProcessFileImmediately = false;
        /// <summary>
        /// Property Description
        /// </summary>
        public bool ProcessFileImmediately
        {
            get { return _ProcessFileImmediately; }
        }

        /// <summary>
        /// Uses the default string comparer, so Keys and Values enumerate in sorted name order;
        /// GetAmodTableIndex and InitToEngine rely on that shared order to agree on table
        /// positions.
        /// </summary>
        private SortedDictionary<string, OFDMInfoVector> _Tables = new SortedDictionary<string, OFDMInfoVector>();
        #region Constructors

        /// <summary>
        /// Blank Constructor
        /// </summary>
        public AdaptiveModulationTables()
        {
        }
        #endregion

        public List<string> TableNames()
        {
            // load table names if we don't have anything loaded
            if (_Tables.Count == 0)
            {
                // If the folder has no .amod files, _Tables stays empty and every later call scans
                // the folder again.
                LoadTables();
            }

            // get the list of names
            List<string> tableNames = _Tables.Keys.ToList();

            // sort and return the list
            tableNames.Sort();
            // The list is a new copy, so callers may change it without touching _Tables.
            return tableNames;
        }

        /// <summary>
        /// A name that is already a key leaves everything unchanged; existing tables change only
        /// through UpdateTable.
        /// </summary>
        public void AddTable(string amodTableName, DataTable downLinkTable, DataTable upLinkTable)
        {
            // shouldn't occur, but let's check to make sure we are not overwriting an existing table
            if (_Tables.ContainsKey(amodTableName))
            {
                return;
            }

            // The config directory is joined directly to "Library Data", so its result has to end
            // in a separator; for the name X the path ends in Adaptive Modulation Tables\X.amod.
            string filename = DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables\" + amodTableName + ".amod";

            // convert the datatable (user input) to OFDMInfoVector
            var infoVector = GetInfoVectorFromDataTable(filename, amodTableName, downLinkTable, upLinkTable);
            if (infoVector == null)
            {
                return;
            }

            // The key is taken from infoVector.Tablename, not amodTableName, so later lookups by
            // amodTableName find it only when the two are equal.
            _Tables.Add(infoVector.Tablename, infoVector);

            if (_ProcessFileImmediately)
            {
                SaveTable(amodTableName);
            }
        }

        public void UpdateTable(string amodTableName, DataTable downLinkTable, DataTable upLinkTable)
        {
            // shouldn't occur, but let's check to make sure we are not overwriting an existing table
            if (!_Tables.ContainsKey(amodTableName))
            {
                return;
            }

            OFDMInfoVector oldTable = _Tables[amodTableName];
            // Keeps the old entry's file path, so a later save writes over the same .amod file.
            var infoVector = GetInfoVectorFromDataTable(oldTable.Filename, amodTableName, downLinkTable, upLinkTable);
            if (infoVector == null)
            {
                return;
            }

            // Remove then Add replaces the entry in place of an indexer assignment; if the new
            // Tablename differs, the table moves to that key.
            _Tables.Remove(amodTableName);
            _Tables.Add(infoVector.Tablename, infoVector);

            if (_ProcessFileImmediately)
            {
                SaveTable(amodTableName);
            }
        }

        /// <summary>
        /// Unknown names are ignored; the actual writing is left to the stored OFDMInfoVector.
        /// </summary>
        public void SaveTable(string amodTableName)
        {
            if (!_Tables.ContainsKey(amodTableName))
                return;

            OFDMInfoVector info = _Tables[amodTableName];
            info.SaveTable();
        }

        public void SaveTables()
        {
            string directory = DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables";
            // Every .amod file is deleted before the stored tables are written back. A table
            // removed by DeleteTable therefore loses its file here even when
            // _ProcessFileImmediately is false. EnumerateFiles throws DirectoryNotFoundException
            // if the folder is missing.
            IEnumerable<string> filenames = Directory.EnumerateFiles(directory, "*.amod");
            foreach (var file in filenames)
            {
                File.Delete(file);
            }

            foreach (string tableName in _Tables.Keys)
            {
                // save the AMOD tables (also makes sure the directory exists)
                SaveTable(tableName);
            }
        }

        private void DeleteFileForTable(string amodTableName)
        {
            string directory = DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables";
            // The path comes from _Tables, so the name must still be a key when this runs;
            // otherwise the indexer throws KeyNotFoundException.
            string filename = _Tables[amodTableName].Filename;
            // An empty Filename, a missing folder or a missing file ends the method with nothing
            // deleted.
            if (string.IsNullOrEmpty(filename) || !Directory.Exists(directory) || !File.Exists(filename))
            {
                return;
            }

            // kill the file
            File.Delete(filename);
        }

        public void DeleteTable(string amodTableName)
        {
            // make sure the table exists
            if (!_Tables.ContainsKey(amodTableName))
                return;

            // kill it from memory
            _Tables.Remove(amodTableName);

            if (_ProcessFileImmediately)    // if immediate save is on, go ahead and delete it from disk too
            {
                // delete the file 
                DeleteFileForTable(amodTableName);
            }
        }

        /// <summary>
        /// Returns the stored instance itself, so changes made by the caller alter the table held
        /// in memory.
        /// </summary>
        public OFDMInfoVector GetTable(string amodTableName)
        {
            // found it in the table, return it
            if (!_Tables.ContainsKey(amodTableName))
                return null;

            return _Tables[amodTableName];
        }

        /// <summary>
        /// Reads only the *.amod files in the folder. When two files carry the same
        /// table name, the first one read wins.
        /// </summary>
        private void LoadTables()
        {
            string directory = DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables";
            // GetFiles throws DirectoryNotFoundException when the folder is missing. The file
            // system decides the order of the names, and that order decides which duplicate is
            // kept.
            string[] filenames = Directory.GetFiles(directory, "*.amod");
            if (filenames.Length == 0)
                return;

            foreach (string file in filenames)
            {
                OFDMInfoVector info = GetInfoVectorFromFile(file);
                if (info != null)
                {
                    if (!_Tables.ContainsKey(info.Tablename))
                        _Tables.Add(info.Tablename, info);
                }
            }
        }

        /// <summary>
        /// Gives the zero-based position among the non-null tables in sorted key order: with keys
        /// A, B and C, asking for C gives 2. A name that is not stored also gives 0, the same
        /// result as the first table.
        /// </summary>
        public int GetAmodTableIndex(string amodTableName)
        {
            if (!_Tables.ContainsKey(amodTableName))
                return 0;

            int count = 0;
            foreach (OFDMInfoVector ofdmInfo in _Tables.Values)
            {
                // Null values are not counted, so each null ahead of a table lowers that table's
                // position by one.
                if (ofdmInfo != null)
                {
                    if (ofdmInfo.Tablename == amodTableName)
                        return count;

                    count++;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads downlink rows first, then uplink rows. With 16 rows in each table, i runs from 0
        /// to 31: i 0..15 read downLinkTable rows 0..15, and i 16..31 read upLinkTable rows 0..15
        /// marked as uplink. Columns are read by position 0..6 as Active, modulation, coding rate,
        /// repeat, required C/I, net user rate and power offset.
        /// </summary>
        private OFDMInfoVector GetInfoVectorFromDataTable(string fileName, string amodTableName, DataTable downLinkTable, DataTable upLinkTable)
        {
            OFDMInfoVector theInfo = new OFDMInfoVector(fileName, amodTableName);
            // If either table is null, the vector carries only the name and path, with no entries.
            if (downLinkTable == null || upLinkTable == null)
                return theInfo;

            int nValue = 0;
            int row = 0;
            int nDownLinkRows;
            int nUpLinkRows;
            double dValue = 0;
            DataTable theTable;

            nDownLinkRows = downLinkTable.Rows.Count;
            nUpLinkRows = upLinkTable.Rows.Count;
            for (int i = 0; i < (nDownLinkRows + nUpLinkRows); i++)
            {
                OFDMInfo info = new OFDMInfo();
                info.IsUplink = i >= nDownLinkRows;

                row = i;
                if (info.IsUplink)
                {
                    theTable = upLinkTable;
                    row = i - nDownLinkRows;
                }
                else
                {
                    theTable = downLinkTable;
                }

                // Grid rows carry true/false text, compared in any case; "Y" here reads as false.
                info.Active = (theTable.Rows[row].ItemArray[0].ToString().ToLower() == "true");
                // info.ModulationType.GetType() supplies the enum type to parse into; when
                // StringToEnum returns null, the entry keeps its default modulation.
                object modType = ALLATIABaseObject.StringToEnum(OFDMInfo.ModTypeStrings, info.ModulationType.GetType(), theTable.Rows[row].ItemArray[1].ToString());
                if (modType != null)
                    info.ModulationType = (OFDMInfo.ModType)modType;
                object rateType = ALLATIABaseObject.StringToEnum(OFDMInfo.CodingRateTypeStrings, info.CodingRate.GetType(), theTable.Rows[row].ItemArray[2].ToString());
                if (rateType != null)
                    info.CodingRate = (OFDMInfo.CodingRateType)rateType;
                // TryParse leaves 0 in its out value on failure, so a blank or non-numeric cell
                // becomes 0 here and in the double columns below.
                int.TryParse(theTable.Rows[row].ItemArray[3].ToString(), out nValue);

                info.WimaxRepeatRate = nValue;
                double.TryParse(theTable.Rows[row].ItemArray[4].ToString(), out dValue);
                info.RequiredCIN = dValue;
                double.TryParse(theTable.Rows[row].ItemArray[5].ToString(), out dValue);
                info.NetUserMbps = dValue;
                double.TryParse(theTable.Rows[row].ItemArray[6].ToString(), out dValue);
                info.PowerOffset = dValue;

                theInfo.Add(info);
            }

            return theInfo;
        }

        public static OFDMInfoVector GetInfoVectorFromTableName(string tableName)
        {
            string directory = DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables";
            // Looks only at the file named after the table, and returns null when that file is
            // absent.
            string filename = directory + @"\" + tableName + ".amod";
            if (!File.Exists(filename))
            {
                return null;
            }

            return GetInfoVectorFromFile(filename);
        }

        /// <summary>
        /// Expects a first line of the form "name",downCount,upCount, followed by the data rows.
        /// The Global Table header "Global Table",16,16 gives the name Global Table and 32 entries,
        /// of which the first 16 are downlink.
        /// </summary>
        private static OFDMInfoVector GetInfoVectorFromFile(string filename)
        {
            int nDownLinkRows = 0;
            int nUpLinkRows = 0;

            string[] lines = File.ReadAllLines(filename);
            // An empty file makes lines[0] throw IndexOutOfRangeException; a header with fewer
            // than three fields makes values[1] or values[2] throw.
            string[] values = lines[0].Split(',');
            string table = values[0].Trim();
            // Surrounding whitespace is trimmed first, then the double quotes, so "Global Table"
            // becomes Global Table.
            table = table.Trim('"');
            OFDMInfoVector theInfo = new OFDMInfoVector(filename, table);
            // A count that fails to parse stays 0, which shortens the loop below; two bad counts
            // give a vector with no entries.
            int.TryParse(values[1], out nDownLinkRows);
            int.TryParse(values[2], out nUpLinkRows);

            DataTable theTab = CSV.GetDataFromCSVFile(filename, false, true);
            if (theTab == null)
                return theInfo;

            int nValue = 0;
            double dValue = 0;

            // Parsed rows are taken by position i, downlink first; rows beyond downCount + upCount
            // are not read.
            for (int i = 0; i < (nDownLinkRows + nUpLinkRows); i++)
            {
                OFDMInfo info = new OFDMInfo();
                info.IsUplink = i >= nDownLinkRows;

                // Files mark Active with Y; any other text, "true" included, reads as false.
                info.Active = (theTab.Rows[i].ItemArray[0].ToString() == "Y");
                object modType = ALLATIABaseObject.StringToEnum(OFDMInfo.ModTypeStrings, info.ModulationType.GetType(), theTab.Rows[i].ItemArray[1].ToString());
                if (modType != null)
                    info.ModulationType = (OFDMInfo.ModType)modType;

                object rateType = ALLATIABaseObject.StringToEnum(OFDMInfo.CodingRateTypeStrings, info.CodingRate.GetType(), theTab.Rows[i].ItemArray[2].ToString());
                if (rateType != null)
                    info.CodingRate = (OFDMInfo.CodingRateType)rateType;

                int.TryParse(theTab.Rows[i].ItemArray[3].ToString(), out nValue);
                info.WimaxRepeatRate = nValue;
                double.TryParse(theTab.Rows[i].ItemArray[4].ToString(), out dValue);
                info.RequiredCIN = dValue;
                double.TryParse(theTab.Rows[i].ItemArray[5].ToString(), out dValue);
                info.NetUserMbps = dValue;
                double.TryParse(theTab.Rows[i].ItemArray[6].ToString(), out dValue);
                info.PowerOffset = dValue;

                theInfo.Add(info);
            }

            return theInfo;
        }

        /// <summary>
        /// Re-reads the .amod file instead of using the stored entries. With bDownlink true, only
        /// rows below downCount are added; with false, only rows from downCount onward are added.
        /// For a 16,16 header, true yields rows 0..15 and false yields rows 16..31.
        /// </summary>
        private void FillDataTableFromFile(bool bDownlink, string tableName, DataTable theDataTable)
        {
            // first, load the file
            string[] lines;
            string[] values;

            // Throws KeyNotFoundException if tableName is not stored.
            string filename = _Tables[tableName].Filename;
            int nDownLinkRows = 0;
            int nUpLinkRows = 0;

            lines = File.ReadAllLines(filename);
            values = lines[0].Split(',');
            int.TryParse(values[1], out nDownLinkRows);
            int.TryParse(values[2], out nUpLinkRows);

            DataTable theTable = CSV.GetDataFromCSVFile(filename, false, true);

            // fill in the rows of the datatable
            // nRows contains the total number of rows in the CSV file data, including uplink and downlink
            for (int i = 0; i < (nDownLinkRows + nUpLinkRows); i++)
            {
                // bDownlink flag determines if we want to load just the RX data(for Browse and Config) or both links (Setup Cell)
                // if we don't need to load UL data, we can bail out now
                if (bDownlink && (i >= nDownLinkRows))
                    break;

                if (bDownlink || i >= nDownLinkRows) // the second condition only matters if bDownlink is false
                {
                    DataRow theRow = theDataTable.NewRow();
                    // When the CSV could not be parsed, the loop still runs to the end but adds no
                    // rows.
                    if (theTable != null && theRow != null)
                    {
                        // Accepts Y, or true in any case, so both file text and grid text map to a
                        // bool.
                        theRow["Active"] = (theTable.Rows[i].ItemArray[0].ToString() == "Y" || theTable.Rows[i].ItemArray[0].ToString().ToLower() == "true");
                        theRow["Type"] = theTable.Rows[i].ItemArray[1];
                        theRow["Rate"] = theTable.Rows[i].ItemArray[2];
                        theRow["Repeat"] = theTable.Rows[i].ItemArray[3];

                        theRow["RequiredCI"] = theTable.Rows[i].ItemArray[4];
                        theRow["UserData"] = theTable.Rows[i].ItemArray[5];
                        theRow["PowerOffset"] = theTable.Rows[i].ItemArray[6];

                        theDataTable.Rows.Add(theRow);
                    }
                }
            }
        }

        /// <summary>
        /// Selects rows the same way as FillDataTableFromFile, but from the stored entries:
        /// bDownlink true keeps only downlink entries, and false keeps only uplink entries.
        /// EnumToString turns the enums back into the display strings that the readers parse.
        /// </summary>
        private void FillDataTableFromMemory(bool bDownlink, string tableName, DataTable theDataTable)
        {
            if (!_Tables.ContainsKey(tableName))
                return;

            OFDMInfoVector info = _Tables[tableName];

            foreach (OFDMInfo theInfo in info)
            {
                // bDownlink flag determines if we want to load just the RX data(for Browse and Config) or both links (Setup Cell)
                // if we don't need to load UL data, we can bail out now
                if (bDownlink && (theInfo.IsUplink))
                    continue;

                if (bDownlink || (theInfo.IsUplink)) // the second condition only matters if bDownlink is false
                {
                    DataRow theRow = theDataTable.NewRow();

                    string modulation = ALLATIABaseObject.EnumToString(theInfo, theInfo.ModulationType, "ModulationType");
                    string codingRate = ALLATIABaseObject.EnumToString(theInfo, theInfo.CodingRate, "CodingRate");

                    theRow["Active"] = (theInfo.Active);
                    theRow["Type"] = modulation;
                    theRow["Rate"] = codingRate;
                    theRow["Repeat"] = theInfo.WimaxRepeatRate;
                    theRow["RequiredCI"] = theInfo.RequiredCIN;
                    theRow["UserData"] = theInfo.NetUserMbps;
                    theRow["PowerOffset"] = theInfo.PowerOffset;

                    theDataTable.Rows.Add(theRow);
                }
            }

        }

        /// <summary>
        /// Loads from disk only when memory is empty. If nothing loads, the target table is left as
        /// it was, rows included.
        /// </summary>
        public void FillDataTable(bool bDownlink, string tableName, DataTable theDataTable)
        {
            if (_Tables.Count == 0)
            {
                LoadTables();
            }

            if (_Tables.Count == 0)
                return;

            // Clear removes the rows but keeps an existing column layout, which must then already
            // have the seven names used below.
            theDataTable.Clear();
            // need to define the columns if there are none
            if (theDataTable.Columns.Count == 0)
            {
                // These four columns get the default string type, so the bool set for Active is
                // stored as its text.
                theDataTable.Columns.Add("Active");
                theDataTable.Columns.Add("Type");
                theDataTable.Columns.Add("Rate");
                theDataTable.Columns.Add("Repeat");

                theDataTable.Columns.Add("RequiredCI", typeof(System.Double));
                theDataTable.Columns.Add("UserData", typeof(System.Double));
                theDataTable.Columns.Add("PowerOffset", typeof(System.Double));
            }

            // to save memory, load directly from the file when in configuration mode,
            if (_ProcessFileImmediately)
            {
                FillDataTableFromFile(bDownlink, tableName, theDataTable);
                return;
            }

            // otherwise, go out to the data structure
            FillDataTableFromMemory(bDownlink, tableName, theDataTable);
        }

        public void CopyDataTable(DataTable fromDataTable, DataTable toDataTable)
        {
            // Rows are rebuilt by position 0..6 into named columns, so toDataTable must already
            // define Active, Type, Rate, Repeat, RequiredCI, UserData and PowerOffset.
            toDataTable.Rows.Clear();

            for (int i = 0; i < fromDataTable.Rows.Count; i++)
            {
                DataRow theRow = toDataTable.NewRow();
                theRow["Active"] = (fromDataTable.Rows[i].ItemArray[0].ToString() == "Y" ||
                    fromDataTable.Rows[i].ItemArray[0].ToString().ToLower() == "true"); // support either true/false or Y/N
                theRow["Type"] = fromDataTable.Rows[i].ItemArray[1];
                theRow["Rate"] = fromDataTable.Rows[i].ItemArray[2];
                theRow["Repeat"] = fromDataTable.Rows[i].ItemArray[3];

                theRow["RequiredCI"] = fromDataTable.Rows[i].ItemArray[4];
                theRow["UserData"] = fromDataTable.Rows[i].ItemArray[5];
                theRow["PowerOffset"] = fromDataTable.Rows[i].ItemArray[6];

                toDataTable.Rows.Add(theRow);
            }
        }

        public void InitToEngine(OFDMInfoVectorLTE lteAMODList)
        {
            // Each call receives the total nCount. With three tables and a non-empty LTE list, the
            // calls get indexes 0, 1, 2 and then -1, each with nCount 4.
            int nCount = _Tables.Count;

            // the initialize call to the forran engine includes the LTE AMOD list in addition to the standard AMOD tables
            // incriment the count to include one more for the LTE guy
            if ((lteAMODList != null) && lteAMODList.Count() > 0)
                nCount++;

            int nIndex = 0;
            foreach (OFDMInfoVector info in _Tables.Values)
            {
                // A null entry ends the method at once, so the tables after it and the LTE list
                // are not sent.
                if (info == null)
                    return;
                ALLATIA.Core.Studies.Fortran.SystemInfo.InitOFDM(nIndex, nCount, info);
                nIndex++;
            }

            // the LTE AMOD list is unique...after StudiesStruct it has its own argument list prefixed by '-1'
            if ((lteAMODList != null) && lteAMODList.Count() > 0)
                ALLATIA.Core.Studies.Fortran.SystemInfo.InitOFDM(-1, nCount, lteAMODList);

            return;
        }

        public static bool InitToEngineStatic(OFDMInfoVectorLTE lteAMODList)
        {
            // A fresh instance loaded from the folder is used, so unsaved edits held by other
            // instances are not sent; the result is true whenever the call returns.
            AdaptiveModulationTables amod = new AdaptiveModulationTables();
            amod.LoadTables();
            amod.InitToEngine(lteAMODList);
            return true;
        }

        /// <summary>
        /// Checks only that Global Table.amod exists, not its contents. When the file is missing,
        /// this writes a default with a 16,16 header: five active downlink rows from BPSK 1/2 to
        /// 256QAM 3/4, eleven inactive BPSK rows, and the same sixteen rows again for uplink.
        /// </summary>
        public static void CheckForValidAMODTable()
        {
            // if we don't have a valid table, lets generate and install it
            if (DoesTableExist("Global Table"))
                return;

            string filename = ALLATIA.Util.DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables\Global Table.amod";

            var sb = new System.Text.StringBuilder();
            sb.AppendLine(@"""Global Table"",16,16");
            sb.AppendLine(@"Y,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"Y,""QPSK"",""1/2"",1,8,2,0");
            sb.AppendLine(@"Y,""16QAM"",""1/2"",1,12,8,0");
            sb.AppendLine(@"Y,""64QAM"",""3/4"",1,24,6,0");
            sb.AppendLine(@"Y,""256QAM"",""3/4"",1,32,12,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"Y,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"Y,""QPSK"",""1/2"",1,8,2,0");
            sb.AppendLine(@"Y,""16QAM"",""1/2"",1,12,8,0");
            sb.AppendLine(@"Y,""64QAM"",""3/4"",1,24,6,0");
            sb.AppendLine(@"Y,""256QAM"",""3/4"",1,32,12,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");
            sb.AppendLine(@"N,""BPSK"",""1/2"",1,5,1,0");

            string directory = ALLATIA.Util.DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables";
            // Created here because the GetFiles and EnumerateFiles calls in this class throw when
            // the folder is missing.
            if (!Directory.Exists(directory))
            {
                // create the directory
                Directory.CreateDirectory(directory);
            }

            File.WriteAllText(filename, sb.ToString());

            // mark file Read-Write
            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

            try
            {
                FileSecurity fSecurity = File.GetAccessControl(filename);
                fSecurity.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(filename, fSecurity);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono has no access control lists: the table keeps the rights it was written with.
            }
        }

        /// <summary>
        /// Checks only the disk, so a table added in memory but not saved reports false.
        /// </summary>
        public static bool DoesTableExist(string tableName)
        {
            string filename = ALLATIA.Util.DataPath.GetALLATIAConfigDir() + @"Library Data\Equipment\Adaptive Modulation Tables\" + tableName + ".amod";

            return File.Exists(filename);
        }

        /// <summary>
        /// Null on either side, or a different count, gives false. Otherwise entries are compared
        /// position by position with !=, so the same entries in another order do not match.
        /// </summary>
        public static bool DoTablesMatch(OFDMInfoVector table1, OFDMInfoVector table2)
        {
            if (table1 == null || table2 == null)
                return false;

            if (table1.Count != table2.Count)
                return false;

            for (int i = 0; i < table1.Count; i++)
            {
                if (table1[i] != table2[i])
                    return false;
            }
            return true;
        }
    }
}
