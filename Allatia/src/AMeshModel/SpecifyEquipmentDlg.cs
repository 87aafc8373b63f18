/*
 * Lets the user set up small cell/meter equipment for a model: the raw points file path, the meter
 * types, antenna patterns per type, and how location lists are created or imported, with tools
 * that map clutter and service areas to types and check that the types and points agree. The
 * constructor copies the antenna settings from the shared ModelParameters, Load lays them out by
 * meter type ID, and SaveAction writes the path, patterns and flag back; OK and Create Locations
 * call it, Cancel does not. Many handlers write to the model or to the types file at once, not
 * only on OK. Import goes through ImportDlg, which calls TryParseGridPts, which calls
 * TryGetIndexMap, then a review spreadsheet and a save dialog.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using AMeshModel.Meters;
using ALLATIA.Core;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util.Help;
using SyleRa.Grid_Stuff;

using ALLATIA.Util;
using ALLATIA.Core.Meters;
using System.Linq;

#endregion

namespace AMeshModel
{
    public partial class SpecifyEquipmentDlg : Form
    {
        /// <summary>
        /// Shared model parameters. Handlers write to it directly (Browse, Create Locations, the
        /// types editor, the consistency check), so changes can reach the model before OK is
        /// pressed.
        /// </summary>
        public ModelParameters model;
        internal bool wasFiddled = false;
        /// <summary>
        /// Last file chosen in the import dialog; it is handed back to the next ImportDlg as its
        /// starting file and updated only when that dialog returns OK.
        /// </summary>
        public string importFilePath;
        /// <summary>
        /// Raw points path as it was at Load. Browse writes a new path into the model at once, so
        /// Cancel writes this value back to undo it.
        /// </summary>
        private string nameIfCancel = "";
        /// <summary>
        /// XML file in the smart grid directory that keeps the import column mapping between
        /// imports; it is read when Import starts and rewritten after each OK from ImportDlg.
        /// </summary>
        private string importColMappingFilePath = DataPath.GetSmartGridDir() + "\\RawMeterImportParameters.xml";

        private StudyGridInfo _StudyGridInfo;
        /// <summary>
        /// Antenna flag as copied from the model; replaced by the antenna selector and written back
        /// to the model only by SaveAction.
        /// </summary>
        private bool _bUseAntennaPatterns;
        /// <summary>
        /// Patterns as read from the model or as last returned by the selector; Load re-lays them
        /// out by type ID, and the selector is opened with them.
        /// </summary>
        private List<AntennaPatternSetting> _InAntPatterns;
        /// <summary>
        /// Patterns that SaveAction stores in the model. After Load it has one entry per type ID
        /// from 0 to the highest ID; after the antenna selector returns OK it is the selector's
        /// list as returned.
        /// </summary>
        public List<AntennaPatternSetting> _OutAntPatterns;
        internal bool _isMega;

        /// <summary>
        /// Reports the current antenna flag, which the model receives only through SaveAction.
        /// </summary>
        internal bool UseAntennas()
        {
            return _bUseAntennaPatterns;
        }

        /// <summary>
        /// Returns the dialog's output patterns; the list is null until Load has run.
        /// </summary>
        internal List<AntennaPatternSetting> GetAntennaPatterns()
        {
            return _OutAntPatterns;
        }

        /// <summary>
        /// Only reads from the model here; nothing is written back until SaveAction runs.
        /// </summary>
        public SpecifyEquipmentDlg(ModelParameters modelParameters, StudyGridInfo studyGridInfo, bool isMega)
        {
            model = modelParameters;
            _StudyGridInfo = studyGridInfo;
            // A model with no pattern list gets a new empty one here, but the model itself stays
            // null until SaveAction stores _OutAntPatterns.
            _InAntPatterns = model.antennaPatterns ??
                                    (_InAntPatterns = new List<AntennaPatternSetting>());
            _bUseAntennaPatterns = model.use_antenna_patterns;

            InitializeComponent();
            _isMega = isMega;
        }

        /// <summary>
        /// Captures the starting path for Cancel and builds the output pattern list, one default
        /// entry per type ID, from the types file.
        /// </summary>
        private void SpecifyEquipmentDlg_Load(object sender, EventArgs e)
        {
            bool useRows = model.installedNetworkParameters.UsingPreexistingPts;
            _tbMeterPointsFile.Text = model.getRawPointsFilePath();
            nameIfCancel = model.getRawPointsFilePath();

            MeterTypeList meterTypes = MeterTypeList.GetMeterTypesFromFile(model);
            int maxID = meterTypes.getMaxID();

            // With a highest type ID of 3, this makes entries for IDs 0, 1, 2 and 3, so each list
            // index equals the type ID it holds.
            _OutAntPatterns = new List<AntennaPatternSetting>();
            for (int i = 0; i <= maxID; i++)
            {
                _OutAntPatterns.Add(new AntennaPatternSetting(i));
            }
            // Saved patterns replace the default at their type ID's index. An ID below 0 or above
            // the highest type ID (for example 7 when the highest is 3) is dropped; if two saved
            // patterns share an ID, the later one wins.
            foreach(AntennaPatternSetting ant in _InAntPatterns){
                if (ant.meterTypeID >= 0 && ant.meterTypeID <= maxID)
                {
                    _OutAntPatterns[ant.meterTypeID] = ant;
                }
            }
        }

        private void _btnEditTypes_Click(object sender, EventArgs e)
        {
            RunNewMeterTypesSpreadsheet();
        }

        /// <summary>
        /// Opens the types editor on a copy of the types file, writes the edited types back to the
        /// file only if the editor returns OK and reports changes, and clears the model's live
        /// cache only when a change needs it.
        /// </summary>
        private void RunNewMeterTypesSpreadsheet()
        {
            MeterType defaultMeterType = model.GetMeterTypeDefaults();
            // The repeater base and bridge IDs from the capacity routing settings are passed to
            // the editor along with the defaults.
            int repeaterBaseID = model.scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            int repeaterBridgeID = model.scaleableMeshControl.theCapacityRouting.repeaterBridgeID;

            // unmodifiedTypes keeps the types as read from file so updated rows can be compared
            // with their earlier values below.
            MeterTypeList backingList = MeterTypeList.GetMeterTypesFromFile(model);
            List<MeterType> unmodifiedTypes = backingList.Types;
            var bindingList = new SortableBindList<Meters.GridMeterType>();
            foreach (var item in unmodifiedTypes)
            {
                bindingList.Add(new Meters.GridMeterType(item));
            }

            // Collects the distinct type IDs that the raw points file uses, so the editor is told
            // which types have points assigned.
            List<MeterPt> pts;
            model.getRawPtsFromFile(out pts);
            List<int> foundIds = new List<int>();
            foreach (var pt in pts)
            { 
                if (!foundIds.Contains(pt.meterTypeID))
                    foundIds.Add(pt.meterTypeID);
            }

            var typesEditDlg = new MeterTypeSpreadsheet(bindingList, defaultMeterType, foundIds, repeaterBridgeID, repeaterBaseID);

            if (typesEditDlg.ShowDialog(this) == DialogResult.OK)
            {
                // Defaults are saved through the model separately from the types list, and only
                // when the editor says they changed.
                if (typesEditDlg.MeterDefaultTypesModified)
                {
                    defaultMeterType = typesEditDlg.DefaultMeterType;
                    model.SetMeterTypeDefaults(defaultMeterType);
                }

                // Every row in the grid is turned back into a MeterType and the whole list
                // replaces the file, not just the changed rows.
                if (typesEditDlg.GridWasModified())
                {
                    var newTypes = new List<MeterType>();
                    bool flushLiveCache = false;
                    foreach (Meters.GridMeterType item in bindingList)
                    {
                        var newItem = new MeterType(item);
                        newTypes.Add(newItem); //collect to saveBack

                        //Determine if we can get away with NOT flushing the live cache
                        if (item.ObjectState == Meters.GridMeterType.ObjectStateType.Added)
                        {
                            flushLiveCache = true; //this means the item is totally new.
                        }
                        else if (item.ObjectState == Meters.GridMeterType.ObjectStateType.Updated)
                        {
                            // If no earlier type has the updated row's ID, nothing is compared and
                            // the row does not force a flush.
                            var previousItem = unmodifiedTypes.Find(x => x.meterTypeID == item.TypeID);
                            if (previousItem != null && previousItem.ShouldFlushCache(newItem))
                            {
                                flushLiveCache = true;
                            }
                        }
                    }

                    backingList.Types = newTypes; //Next line is where they now get written out.
                    backingList.WriteToFile(MeterType.getMeterTypesFileName());

                    if (flushLiveCache)
                    {
                        model.KillLiveCache();
                    }
                }
            }

            // Reloaded from file in every case, including when the editor is cancelled, so the
            // model's types match the file.
            model.meterTypes = MeterTypeList.GetMeterTypesFromFile(model);
        }

        private void _btnCreateLocations_Click(object sender, EventArgs e)
        {
            // Save first so a path typed into the box reaches the model before it is checked here.
            SaveAction();
            string filePath = model.getRawPointsFilePath();

            if (filePath.Length < 1)
            {
                MessageBox.Show("Please provide a path name to create points file");
                return;
            }

            // A bare file name has an empty directory part, which Directory.Exists reports as
            // missing, so such a path is rejected with the second message.
            string checkDir = System.IO.Path.GetDirectoryName(filePath);
            if (!Directory.Exists(checkDir))
            {
                MessageBox.Show("Please provide a valid path name to create points file. Containing directory not found.");
                return;
            }

            // The create dialog works on a copy of the model's create parameters; the model takes
            // them back only when that dialog returns OK.
            CreatePointsParameters cpp = new CreatePointsParameters(model.createMetersParameters);

            CreateMeterPoints cmp = new CreateMeterPoints(cpp, model, _StudyGridInfo, model.towers_poles_database_path);
            if (cmp.ShowDialog() == DialogResult.OK)
            {
                model.createMetersParameters = cmp.cpp;
                // The create dialog may have set a new points path in the model, so the box is
                // refreshed from it.
                _tbMeterPointsFile.Text = model.getRawPointsFilePath();
            }
        }

        /// <summary>
        /// The one place where path, antenna patterns and antenna flag go back to the model
        /// together; Cancel skips it.
        /// </summary>
        private void SaveAction()
        {
            model.setRawPointsFilePath(_tbMeterPointsFile.Text);
            model.antennaPatterns = _OutAntPatterns;
            model.use_antenna_patterns = _bUseAntennaPatterns;
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents(@"SpecifyEquipmentDlg");
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            SaveAction();
            // Setting DialogResult closes the modal dialog with OK after the values are saved.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Starts the file dialog from the current path, or from the project directory when the box
        /// is empty, and on OK writes the chosen path to the model at once. The designer turns off
        /// CheckFileExists, so a file that does not exist yet can be named.
        /// </summary>
        void _btnBrowseFile_Click(object sender, System.EventArgs e)
        {
            if (_tbMeterPointsFile.Text.Length > 0)
                _ofdBrowse.InitialDirectory = _tbMeterPointsFile.Text;
            else
                _ofdBrowse.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();

            _ofdBrowse.FileName = _tbMeterPointsFile.Text;

            _ofdBrowse.DefaultExt = "csv";
            _ofdBrowse.Filter = "CSV files (*.csv)|*.csv|TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            if (_ofdBrowse.ShowDialog() == DialogResult.OK)
            {
                _tbMeterPointsFile.Text = _ofdBrowse.FileName;
                model.setRawPointsFilePath(_tbMeterPointsFile.Text);
            }
        }


        /// <summary>
        /// The selector gets a clone of the model, so it cannot change the shared model directly;
        /// only its returned list and flag are kept.
        /// </summary>
        void _btnSelectAntennas_Click(object sender, EventArgs e)
        {
            ModelParameters mp2 = model.CloneModelParameters();
            SelectAntennaPatterns sap = new SelectAntennaPatterns(mp2, _InAntPatterns, _bUseAntennaPatterns);
            if (sap.ShowDialog() != DialogResult.OK)
                return;
            _OutAntPatterns = sap.out_antPatterns;
            // Both lists take the selector's output, so reopening the selector starts from the
            // last choice and SaveAction stores the same list.
            _InAntPatterns = sap.out_antPatterns;
            _bUseAntennaPatterns = sap.useAntennaPatterns;
        }

        private void butConsistencyCheck_Click(object sender, EventArgs e)
        {
            RunConsistencyCheck(model);
        }

        /// <summary>
        /// Static so it can run without the dialog. Counts the raw points per type ID, lists each
        /// count, and offers to fix the types file when points use IDs that it does not contain.
        /// </summary>
        internal static void RunConsistencyCheck(ModelParameters theModel)
        {
            List<PtResult> resultSites = new List<PtResult>(0);
            theModel.getRawPtsFromFileAsPtResults(out resultSites);

            Dictionary<int, bool> flagHash = new Dictionary<int, bool>();
            int maxTypeChecked = 0;

            // An empty types file ends the check with a message before any counting.
            List<int> theCsvTypes = MeterTypeList.GetMeterTypesFromFileAsInts(MeterType.getMeterTypesFileName(), theModel);
            if (theCsvTypes.Count == 0)
            {
                MessageBox.Show("meters type file is empty :" + MeterType.getMeterTypesFileName());
                return;
            }
            // Counts cover IDs from 0 through the last ID in the list. With type IDs 0, 1 and 3,
            // bestMaxType is 4 and typeCounts has slots 0 to 3.
            int bestMaxType = theCsvTypes[theCsvTypes.Count - 1] + 1;
            int[] typeCounts = new int[bestMaxType];

            foreach (PtResult site in resultSites)
            {
                int typeID = site.meterTypeID;
                if (typeID >= 0 && typeID < bestMaxType)
                {
                    typeCounts[typeID]++;
                }
                else
                {
                    // An ID outside the counted range, such as 5 or -1 in the example above, goes
                    // into flagHash instead; maxTypeChecked keeps the highest such ID for the
                    // caption.
                    flagHash[typeID] = true;
                    if (maxTypeChecked < typeID)
                        maxTypeChecked = typeID;
                }
            }
            bool issuesWereFound = false;
            string msg = "Total MeterCount: " + resultSites.Count.ToString() + "\n";
            for (int kount = 0; kount < bestMaxType; kount++)
            {
                // An ID inside the range that has points but is not in the file, such as 2 in the
                // example, is marked as an issue on its report line.
                if (typeCounts[kount] > 0 && !theCsvTypes.Contains(kount))
                {
                    issuesWereFound = true;
                    msg = msg + "This type not found in metersFile.  ";
                }
                msg = msg + "meterType " + kount.ToString() + " has count " + typeCounts[kount].ToString() + "\n";
            }
            // For out-of-range IDs, any answer other than No adds one type per flagged ID to the
            // types file. Each copies the first existing type, or a default MeterType when the
            // file has none, and the method then returns without the in-range check below.
            if (flagHash.Count > 0)
            {
                msg = msg + flagHash.Count.ToString() + " problematic meterTypes were found count ";
                string caption = "A bad meterType " + maxTypeChecked + " is contained i the meterpts file. \n Choose Yes to fix metersTypeFile? ";
                DialogResult mbrT = MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (mbrT != System.Windows.Forms.DialogResult.No)
                {
                    theModel.meterTypes = MeterTypeList.GetMeterTypesFromFile(theModel);
                    MeterType lastType = new MeterType();
                    if (theModel.meterTypes.getCount() > 0)
                    {
                        lastType = theModel.meterTypes.Types[0].CloneMeterType();
                    }
                    foreach (KeyValuePair<int, bool> kvp in flagHash)
                    {
                        MeterType newType = lastType.CloneMeterType();
                        newType.meterTypeID = kvp.Key;
                        theModel.meterTypes.Types.Add(newType);
                    }
                    theModel.meterTypes.WriteToFile(MeterType.getMeterTypesFileName());
                    return;
                }
            }
            if (issuesWereFound)
            {
                // For in-range issues, Yes re-reads the types file into theModel.meterTypes and
                // writes that list back; no types are added on this path.
                DialogResult mbr = MessageBox.Show(msg, "Choose Yes to fix metersTypeFile? ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (mbr != DialogResult.No)
                {
                    theModel.meterTypes = MeterTypeList.GetMeterTypesFromFile(theModel);
                    theModel.meterTypes.WriteToFile(MeterType.getMeterTypesFileName());
                    return;
                }
            }
            else
            {
                MessageBox.Show("Passes consistency check.\n" + msg);
            }
        }

        /// <summary>
        /// The designer gives this button DialogResult Cancel, so the dialog closes after the path
        /// is restored; antenna choices are not written to the model.
        /// </summary>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            model.setRawPointsFilePath(nameIfCancel);
        }

        private void ImportLocationsButton_Click(object sender, EventArgs e)
        {
            // With no saved mapping file, a default mapping is built that assigns the fields in
            // order to Column 1, Column 2 and so on.
            var mappingParams = FileColumnMappingParameters.ReadXML(importColMappingFilePath);
            if (mappingParams == null)
            {
                var defaultMappings = GridMeterPt.GetImportColumnMapping();
                var bindingMappings = new BindingList<ColumnMapping>();
                int colNum = 1;
                foreach (var mapping in defaultMappings)
                {
                    mapping.MappedColumnName = ColumnMapping.Column(colNum);
                    ++colNum;
                    bindingMappings.Add(mapping);
                }

                mappingParams = new FileColumnMappingParameters();
                mappingParams.ColumnMappingParams = bindingMappings;
            }

            // TryParseGridPts is passed as the parser, so ImportDlg uses it to turn the chosen
            // file into meter points.
            var impDlg = new ImportDlg<GridMeterPt>(mappingParams, TryParseGridPts, "Import Small Cell/Meters", "Small Cell/Meters File:", importFilePath);
            DialogResult dlgResult = impDlg.ShowDialog();
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                mappingParams = impDlg.mappingParameters;
                importFilePath = impDlg.FilePath;
                // The mapping is saved whenever the import dialog returns OK, even if the import
                // itself failed.
                mappingParams.WriteXML(importColMappingFilePath);

                if (impDlg.ImportWasSuccessful)
                {
                    var metersRead = impDlg.Results;
                    var bindingList = new SortableBindList<GridMeterPt>();
                    foreach (var meter in metersRead)
                    {
                        bindingList.Add(meter);
                    }

                    var importDataDlg = new MetersSpreadsheet<GridMeterPt>(bindingList, canShowResults: false);
                    DialogResult dr = importDataDlg.ShowDialog();
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        // After the user reviews the points, the save dialog starts at the current
                        // points path; InitializeRawPoints writes the points to the chosen file,
                        // and the box is refreshed from the path the model then holds.
                        saveFileDialog.FileName = model.getRawPointsFilePath();
                        saveFileDialog.Filter = "CSV files (*.csv)|*.csv|TXT files (*.txt)|*.txt|All files (*.*)|*.*";
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            string exportFile = saveFileDialog.FileName;

                            //convert to a data type the model can use and save it to the file
                            var pts = new List<MeterPt>(metersRead.Count);
                            foreach (var p in metersRead)
                            {
                                pts.Add(p.ToMeterPt());
                            }
                            model.InitializeRawPoints(pts, exportFile);

                            _tbMeterPointsFile.Text = model.getRawPointsFilePath();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns a table into meter points using the column map, stopping at the first row that
        /// fails. On any failure it returns false with a message and an empty list. Map positions 0
        /// to 8 are read as latitude, longitude, meter ID, type, measured RSSI, address, external
        /// key, label and antenna height, so they must follow the field order of
        /// GridMeterPt.GetColumnMapping.
        /// </summary>
        internal bool TryParseGridPts(DataTable dt, FileColumnMappingParameters fcmp, out List<GridMeterPt> meters, out string msg)
        {
            msg = "";
            int numRows = dt.Rows.Count;
            int numCols = dt.Columns.Count;
            var r = CSV.ConvertDataTableToStringArrayList(dt);
            meters = new List<GridMeterPt>(numRows);
            if (numRows == 0)
            {
                msg = "File contains no data.";
                return false;
            }

            int[] indexMap;
            if (!TryGetIndexMap(fcmp, out indexMap, out msg))
            {
                return false;
            }
            // Each mapped column must exist in the table; unmapped fields hold -1 and pass this
            // check.
            foreach (int index in indexMap)
            {
                if (index >= numCols)
                {
                    msg = "File doesn't contain enough columns for mapping";
                    return false;
                }
            }
            // Becomes true only when the height column is mapped and a row is read; otherwise each
            // meter gets its type's antenna height below.
            bool foundMeterHeight = false;
            try
            {
                bool hasHeader = fcmp.HasHeader;
                int modelIndex = 1;
                // With a header, table row 0 is skipped, but points are still numbered from 1.
                for (int ss = hasHeader ? 1 : 0; ss < numRows; ss++)
                {
                    var newMeter = new GridMeterResultPt();

                    var currRow = r[ss];
                    bool status = true;
                    int currColumn = -1;
                    newMeter.Index = modelIndex++;
                    int xh;
                    if ((xh = indexMap[0]) != -1)
                    {
                        double v;
                        if (double.TryParse(currRow[xh], out v))
                        {
                            newMeter.Latitude = v;
                        }
                        else
                        {
                            status = false;
                            currColumn = xh;
                        }
                    }
                    if ((xh = indexMap[1]) != -1)
                    {
                        double v;
                        if (double.TryParse(currRow[xh], out v))
                        {
                            newMeter.Longitude = v;
                        }
                        else
                        {
                            status = false;
                            currColumn = xh;
                        }
                    }
                    if ((xh = indexMap[2]) != -1)
                    {
                        newMeter.MeterID = currRow[xh];
                    }
                    if ((xh = indexMap[3]) != -1)
                    {
                        int v;
                        if (int.TryParse(currRow[xh], out v))
                        { newMeter.MeterType = v; }
                        else 
                        { 
                            status = false; 
                            currColumn = xh; 
                        }
                    }
                    if ((xh = indexMap[4]) != -1)
                    {
                        double v;
                        if (double.TryParse(currRow[xh], out v))
                        { 
                            newMeter.MeasuredRSSI = v;
                        }
                        else 
                        {
                            status = false; 
                            currColumn = xh; 
                        }
                    }
                    if ((xh = indexMap[5]) != -1)
                    {
                        newMeter.Address = currRow[xh];
                    }
                    if ((xh = indexMap[6]) != -1)
                    {
                        newMeter.ExternalKey = currRow[xh];
                    }
                    if ((xh = indexMap[7]) != -1)
                    {
                        newMeter.Label = currRow[xh];
                    }
                    if ((xh = indexMap[8]) != -1)
                    {
                        double v;
                        if (double.TryParse(currRow[xh], out v))
                        {
                            newMeter.AntennaHeight = v;
                            foundMeterHeight = true;
                        }
                        else
                        {
                            status = false;
                            currColumn = xh;
                        }
                    }

                    // Only the last bad column in the row is reported. Row index 3 with column
                    // index 4 gives "Row: 3 column: 5"; the row counts from 0 in the table, header
                    // included.
                    if (!status)
                    {
                        meters = new List<GridMeterPt>();
                        msg = "Row: " + ss + 
                              " column: " + (currColumn + 1) + 
                              " is not a decimal value or cannot be read.";
                        return false;
                    }
                    else
                    {
                        meters.Add(newMeter);
                    }
                }
            }
            catch (Exception)
            {
                meters = new List<GridMeterPt>();
                msg = "Internal parse error.";
                return false;
            }

            // Each point's type must exist in the model's types list, or the whole import is
            // rejected.
            var metersTypeList = MeterTypeList.GetMeterTypes(model);
            foreach (var meter in meters)
            {
                var meterType = metersTypeList.Types.Find(item => item.meterTypeID == meter.MeterType);
                if (meterType == null)
                {
                    msg = "Meter type " + meter.MeterType + " has not been defined.";
                    meters = new List<GridMeterPt>();
                    return false;
                }

                if (!foundMeterHeight)
                {
                    meter.AntennaHeight = meterType.antenna_height;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds an array, in GetColumnMapping field order, giving each field's zero-based table
        /// column or -1 when it is unmapped. Mapped names must read "Column N", so "Column 3" gives
        /// index 2. Latitude and longitude must be mapped, a column may not be used twice, and
        /// names not in the field list are ignored.
        /// </summary>
        internal static bool TryGetIndexMap(FileColumnMappingParameters fcmp, out int[] indexMap, out string message)
        {
            indexMap = new int[0];
            message = "";
            var columnIndexes = new List<int>();
            var possibleMaps = GridMeterPt.GetColumnMapping().ToList();
            foreach (var map in possibleMaps)
            {
                columnIndexes.Add(-1);
            }
            foreach (var colMap in fcmp.ColumnMappingParams)
            {
                string notMappedColName = colMap.NotMappedColumnName;
                int index = possibleMaps.FindIndex(item => item.NotMappedColumnName == notMappedColName);
                if (index >= 0)
                {
                    string mappedColumnName = colMap.MappedColumnName;
                    if (mappedColumnName == ColumnMapping.NoColumn)
                    {
                        if (notMappedColName == "Latitude" ||
                            notMappedColName == "Longitude")
                        {
                            message = "The field '" + notMappedColName + "' must be mapped to a column.";
                            return false;
                        }
                        continue;
                    }

                    string[] hunks = mappedColumnName.Split(new char[] { ' ' });
                    if (hunks.Length == 2 && hunks[0] == "Column")
                    {
                        int columnIndex;
                        if (int.TryParse(hunks[1], out columnIndex))
                        {
                            --columnIndex;
                            int prevMapping = columnIndexes.FindIndex(item => item == columnIndex);
                            if (prevMapping != -1)
                            {
                                message = "Two fields are mapped to column " + columnIndexes[prevMapping] + ".";
                                return false;
                            }
                            columnIndexes[index] = columnIndex;
                        }
                        else
                        {
                            message = "Internal mapping error.";
                            return false;
                        }
                    }
                    else
                    {
                        message = "Internal mapping error.";
                        return false;
                    }
                }
            }
            indexMap = columnIndexes.ToArray();
            return true;
        }

        private void butClutterToMeterType_Click(object sender, EventArgs e)
        {
            // The mapping object runs its own dialog against the model.
            var mapping = new GroundCoverToMeterTypeMapping(model);
            mapping.RunMappingDlg();
        }

        private void butSabToMeterType_Click(object sender, EventArgs e)
        {
            var mapping = new SABMeterTypeMapping(model);
            var dlg = new SABMappingDlg(mapping);
            dlg.ShowDialog();
        }
    }
}
