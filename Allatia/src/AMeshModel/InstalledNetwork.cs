/*
 * Imports a table of installed meters, each row giving an ID, position, antenna height, meter
 * type, parent ID, transmitter name and optional measured RSSI, and links them into hop trees
 * under the transmitters of a chosen group. TryParseInstalledPts turns a DataTable into
 * InstalledMeterPt objects using the column map from tryGetIndexMap. initializePreexistingPts then
 * checks IDs and types, numbers the points from 1 and resolves parents and transmitter names to
 * indices. It walks each tree to set transmitter, name and hop count. Points that cannot reach a
 * transmitter are marked as having an undefined parent, an unconnected ancestor or membership in a
 * cycle, and their transmitter names feed an error mapping that users turn into statuses. Edits
 * stay in this object's parameters and ImportedPts until Save hands them to the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using ALLATIA.Core.Meters;
using ALLATIA.Util;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using System.ComponentModel;
using System.Windows.Forms;

namespace AMeshModel
{
    public class InstalledNetwork
    {

        /// <summary>
        /// Results of initializePreexistingPts; Validate fails on DuplicateIDs, MissingType and
        /// TxIndexError and lets every other code through.
        /// </summary>
        internal enum ErrorCode
        {
            NoError,
            HasOrphans,
            ZeroHopperHasNoTx,
            ParseError,
            DuplicateIDs,
            MissingType,
            OwnGrandpa,
            TxIDNotFoundFromMapping,
            TxIDNotFoundFromFile,
            TxIndexError
        }

        /// <summary>
        /// Saved import settings read from XML in the constructor: named column mappings and
        /// per-file error mappings, written back by Save and SaveFileMappingParameters.
        /// </summary>
        private InstalledNetworkImportParameters importParameters;

        /// <summary>
        /// Editable parameters built from the model's; Save assigns this same object to the model
        /// rather than copying its values.
        /// </summary>
        public InstalledNetworkParameters parameters;

        /// <summary>
        /// Current import in file order. After initializePreexistingPts each point's meterIndex is
        /// its position plus one, which the linking code relies on when it indexes this list with
        /// index - 1.
        /// </summary>
        public List<InstalledMeterPt> ImportedPts;

        private BindingList<ColumnMapping> errorMapping;
        public BindingList<ColumnMapping> ErrorMapping
        {
            // Built on first read from ErrorIds and saved per-file mappings; setting the field to
            // null, as Reset and a successful parse do, forces a rebuild on the next read.
            get { if (errorMapping == null) { errorMapping = GetErrorMapping(); }; return errorMapping; }
        }

        /// <summary>
        /// Distinct transmitter names of points whose parent and transmitter could not be resolved,
        /// filled by linkPreexistingPoints; each becomes one row of the error mapping.
        /// </summary>
        List<string> ErrorIds = new List<string>();

        /// <summary>
        /// Used to check that every imported meter type exists and to look up antenna heights by
        /// type.
        /// </summary>
        private MeterTypeList meterTypeList;    // these are the contents of a file

        private ModelParameters model;

        /// <summary>
        /// This and the next two counts come from the last linking pass and are read through
        /// getConnectionStats.
        /// </summary>
        private int numWithUndefinedParents;

        private int numDescendents;

        private int numCycleMembers;

        /// <summary>
        /// Special column choices offered for the Tx ID and Antenna Height fields; tryGetIndexMap
        /// recognizes them by exact text.
        /// </summary>
        public const string ContainedInParentIDColumn = "Contained in Parent ID Column";
        public const string GetMeterHeightFromMeterType = "Get Meter Height from Meter Type";

        public const string UseMeterType = "Use Meter Type ";
        /// <summary>
        /// MeterTypeColumn and TryGetMeterType are inverses: type 7 gives "Use Meter Type 7", which
        /// parses back to 7.
        /// </summary>
        public static string MeterTypeColumn(int i)
        {
            return (UseMeterType + i);
        }

        /// <summary>
        /// Loads meter types, builds parameters from the model's, reads saved import settings and
        /// the model's installed points, then links them at once so statuses and stats are ready;
        /// the error code and message from that pass are discarded here.
        /// </summary>
        public InstalledNetwork(ModelParameters model)
        {
            this.model = model;
            this.meterTypeList = MeterTypeList.GetMeterTypesFromFile(model);
            this.parameters = new InstalledNetworkParameters(model.installedNetworkParameters);
            InstalledNetworkImportParameters.ReadXML(out importParameters);
            model.GetInstalledPts(out ImportedPts);
            string message;
            initializePreexistingPts(out message);
        }

        internal void Reset()
        {
            // get rid of imported file.
            ImportedPts.Clear();
            // Clearing errorMapping makes the next ErrorMapping read rebuild from the now empty
            // ErrorIds.
            ErrorIds.Clear();
            this.errorMapping = null;
        }

        internal void Save()
        {
            importParameters.WriteXML();

            // Transmitter data is rebuilt only when preexisting points are switched on or off, or
            // the group changes while they are on; renaming the group with UsingPreexistingPts
            // false leaves the transmitter list alone.
            bool needToInitTx = false;
            InstalledNetworkParameters m = model.installedNetworkParameters;
            needToInitTx |= m.UsingPreexistingPts != parameters.UsingPreexistingPts;
            if (parameters.UsingPreexistingPts)
            {
                needToInitTx |= m.GroupName != parameters.GroupName;
            }
            // From here the model and this object share one parameters object, so later edits here
            // reach the model directly.
            model.installedNetworkParameters = this.parameters; // shallow copy
            if (needToInitTx)
            {
                // Runs after the assignment so the rebuild sees the new group and flag.
                model.InitTxDataList(true);
            }
            
            model.SetInstalledPts(ImportedPts);
        }


        internal void setGroupName(string name)
        {
            this.parameters.GroupName = name;
        }

        /// <summary>
        /// Fails when nothing is imported; otherwise reruns the full linking pass, which also
        /// refreshes statuses, stats and the applied error mapping.
        /// </summary>
        internal bool Validate(out string message)
        {
            message = "";
            if (ImportedPts.Count == 0)
            {
                message = "No file has been succesfully imported.";
                return false;
            }
            ErrorCode ec = initializePreexistingPts(out message);

            switch (ec)
            {
                case ErrorCode.NoError:
                    break;
                case ErrorCode.HasOrphans:
                    break;
                case ErrorCode.ZeroHopperHasNoTx:
                    break;
                case ErrorCode.ParseError:
                    break;
                case ErrorCode.DuplicateIDs:
                    return false;
                case ErrorCode.MissingType:
                    return false;
                case ErrorCode.OwnGrandpa:
                    break;
                case ErrorCode.TxIDNotFoundFromMapping:
                    break;
                case ErrorCode.TxIDNotFoundFromFile:
                    break;
                case ErrorCode.TxIndexError:
                    return false;
                
            }
            return true;
        }



        /// <summary>
        /// Reports counts from the most recent linkPreexistingPoints run.
        /// </summary>
        internal void getConnectionStats(out int numWithUndefinedParents, out int numDescendents, out int numCycleMembers)
        {
            numWithUndefinedParents = this.numWithUndefinedParents;
            numDescendents = this.numDescendents;
            numCycleMembers = this.numCycleMembers;
        }

        /// <summary>
        /// ImportedPts is replaced by the new list before anything else, so the previous import is
        /// gone even when parsing fails. indexMap positions follow the default mapping order: 0
        /// meter ID, 1 latitude, 2 longitude, 3 antenna height, 4 meter type, 5 parent ID, 6 Tx ID,
        /// 7 measured RSSI.
        /// </summary>
        internal bool TryParseInstalledPts(DataTable dt, FileColumnMappingParameters mappingParameters, out List<InstalledMeterPt> installedPts, out string message)
        {
            message = "";
            installedPts = new List<InstalledMeterPt>(dt.Rows.Count);
            this.ImportedPts = installedPts;
            List<string[]> values = CSV.ConvertDataTableToStringArrayList(dt);
            int[] indexMap;
            int defaultMeterType;
            bool txIdIsInParentIdColumn;
            bool getAntennaHeightFromMeterType;
            if (!tryGetIndexMap(mappingParameters, out indexMap, out txIdIsInParentIdColumn, out defaultMeterType, out getAntennaHeightFromMeterType, out message))
            {
                return false;
            }

            try
            {
                // With a header, row 0 is skipped, so the first data row gets i = 1; i is also the
                // row number shown in error messages.
                int start = mappingParameters.HasHeader ? 1 : 0;
                for (int i = start; i < values.Count; i++)
                {
                    string[] row = values[i];
                    string meterID;
                    double lat, lon, antennaHeight;
                    int meterType;
                    string parentId, txName; // reported to our controller via our modem.
                    double measuredRssi; // reported

                    bool parseSuccess = true;
                    int parseErrorFieldIndex = -1;
                    // Taken as text with no check here; duplicate and blank IDs are checked after
                    // the loop.
                    meterID = row[indexMap[0]];
                    if (!Double.TryParse(row[indexMap[1]], out lat)) { parseSuccess = false; parseErrorFieldIndex = indexMap[1]; }
                    if (!Double.TryParse(row[indexMap[2]], out lon)) { parseSuccess = false; parseErrorFieldIndex = indexMap[2]; }
                    // -1 means the type is read from a column; a "Use Meter Type N" choice sets N
                    // for every row.
                    if (defaultMeterType == -1)
                    {
                        if (!Int32.TryParse(row[indexMap[4]], out meterType)) { parseSuccess = false; parseErrorFieldIndex = indexMap[4]; }
                    }
                    else { meterType = defaultMeterType; }
                    if (getAntennaHeightFromMeterType)
                    {
                        // The meter type is looked up by its ID in Types. A lookup failure is
                        // treated as a parse failure, and the fallback height is never kept.
                        try { antennaHeight = (float)meterTypeList.Types[meterTypeList.Types.FindIndex(item => item.meterTypeID == meterType)].antenna_height; }
                        catch (Exception) { antennaHeight = 1.41421356237; parseSuccess = false; parseErrorFieldIndex = indexMap[4]; }
                    }
                    else
                    {
                        if (!Double.TryParse(row[indexMap[3]], out antennaHeight)) { parseSuccess = false; parseErrorFieldIndex = indexMap[3]; }
                    }
                    parentId = row[indexMap[5]];
                    // When the Tx ID field is mapped to "Contained in Parent ID Column", the
                    // parent ID doubles as the transmitter name.
                    if (txIdIsInParentIdColumn) { txName = row[indexMap[5]]; }
                    else { txName = row[indexMap[6]]; }
                    // RSSI is optional: an unmapped field gives -1 in the map and each point gets
                    // ReportPt.no_result.
                    if (indexMap[7] != -1)
                    {
                        if (!Double.TryParse(row[indexMap[7]], out measuredRssi)) { parseSuccess = false; parseErrorFieldIndex = indexMap[7]; }
                    }
                    else { measuredRssi = ReportPt.no_result; }

                    // All fields are parsed before this check, so only the last failing field is
                    // reported, shown 1-based: field index 2 appears as column 3.
                    if (!parseSuccess)
                    {
                        installedPts.Clear();
                        message = "Row: " + i + " column: " + (parseErrorFieldIndex + 1) + " is not a decimal value or cannot be read.";
                        return false;
                    }

                    InstalledMeterPt pt = new InstalledMeterPt();
                    pt.latitude = lat;
                    pt.longitude = lon;
                    // Provisional; setMeterIndices renumbers every point from 1 in list order
                    // before linking.
                    pt.meterIndex = i; // its unique identifier in the group we are about to build.
                    pt.meterID = meterID;
                    pt.meterTypeID = meterType;
                    pt.Antenna_height = (float)antennaHeight;
                    pt.ParentID = parentId;
                    pt.TxName = txName;
                    pt.measuredRSSI = measuredRssi;
                    installedPts.Add(pt);
                }
            }
            catch (Exception) 
            {
                // Reached on any other failure in the loop, such as a row with fewer fields than a
                // mapped column index.
                installedPts.Clear();
                message = "Internal parse error.";
                return false;
            }

            // Duplicate meter IDs and undefined meter types reject the file, and their messages
            // become the result.
            if (!validateMeterIDs(out message)) { return false; }
            if (!validateMeterTypes(out message)) { return false; }

            // Forces the error mapping to be rebuilt for the new import.
            this.errorMapping = null;

            message = installedPts.Count.ToString() + " devices successfully imported.";

            return true;

        }

        /// <summary>
        /// Stops at the first point whose type ID is not in the meter type list; an empty import
        /// passes.
        /// </summary>
        private bool validateMeterTypes(out string message)
        {
            List<MeterType> types = meterTypeList.Types;
            message = "";
            foreach (InstalledMeterPt pt in ImportedPts)
            {
                if (types.FindIndex(item => (item.meterTypeID == pt.meterTypeID)) == -1)
                {
                    message = "Meter type " + pt.meterTypeID + " has not been defined.";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns each distinct ParentID value that is not also some point's meterID, that is
        /// names pointing outside the import, such as transmitter names sharing the parent column.
        /// </summary>
        private List<string> getParentIDsExcludingMeterIDs()
        {
            List<string> nonMeterParentIDs = new List<string>();
            IEnumerable<IGrouping<string, InstalledMeterPt>> groups = ImportedPts.GroupBy(item => item.ParentID);
            foreach (IGrouping<string, InstalledMeterPt> group in groups)
            {
                int firstIndex = ImportedPts.FindIndex(item => (item.meterID == group.Key));
                if (firstIndex == -1)
                {
                    nonMeterParentIDs.Add(group.Key);
                }
            }
            return nonMeterParentIDs;
        }

        /// <summary>
        /// Distinct TxName values in order of first appearance, since GroupBy keeps that order.
        /// </summary>
        private List<string> getTxIds()
        {
            IEnumerable<IGrouping<string, InstalledMeterPt>> groups = ImportedPts.GroupBy(item => item.TxName);
            List<string> txIds = new List<string>(groups.Count());
            foreach (IGrouping<string, InstalledMeterPt> group in groups)
            {
                txIds.Add(group.Key);
            }
            return txIds;
        }

        /// <summary>
        /// Order matters: IDs must be unique before setMeterIndices adds them to a dictionary,
        /// indices must be set before SetTxIndices and linking, and the error mapping is applied
        /// last so it sees the ErrorIds the linking just produced.
        /// </summary>
        internal InstalledNetwork.ErrorCode initializePreexistingPts(out string message)
        {
            message = "";

            if (!validateMeterIDs(out message)) { return ErrorCode.DuplicateIDs; }
            if (!validateMeterTypes(out message)) { return ErrorCode.MissingType; }

            InstalledNetwork.ErrorCode ec = setMeterIndices(out message);
            // NoError is 0, so any other code ends the pass here.
            if (ec != 0)
            {
                return ec;
            }
            string oldGroupName = model.installedNetworkParameters.GroupName; // This might be overridden later — we need the Tx names from that group.
            // Temporarily points the model at this object's group so GetTransmitters lists that
            // group's transmitters, whose names the file uses.
            model.installedNetworkParameters.GroupName = parameters.GroupName;
            model.InitTxDataList(true);
            IReadOnlyList<TransmitterData> allTransmitters = model.GetTransmitters(); 

            Dictionary<string, int> txIdToTx = BuildInstalledTxIdToIndex(allTransmitters);

            SetTxIndices(txIdToTx);
            bool success = linkPreexistingPoints(allTransmitters, out message);
            model.installedNetworkParameters.GroupName = oldGroupName; // restore the model.
            // Rebuilds with the restored group; this runs before the TxIndexError return, so the
            // model is restored on both paths.
            model.InitTxDataList(true);


            if (!success) { return ErrorCode.TxIndexError; }

            applyErrorMapping(); // Transfer the contents of the error mapping to the imported pts.

            return ErrorCode.NoError;

            
        }

        /// <summary>
        /// Index 0 means none throughout: ParentIndex 0 is a parent not found among the meters,
        /// TxIndex 0 a name not found among installed transmitters. Points split three ways: under
        /// another meter, directly under a known transmitter, or under neither, which makes them
        /// roots of orphan subtrees.
        /// </summary>
        private bool linkPreexistingPoints(IReadOnlyList<TransmitterData> allTransmitters, out string message)
        {
            message = "";

            // Meter index to the indices of its children, built from every point with a parent
            // meter; both walks below use it.
            Dictionary<int, List<int>> parentsToChildren = new Dictionary<int, List<int>>();
            Dictionary<int, List<int>> txsToChildren = new Dictionary<int, List<int>>();

            List<int> txRecipients = new List<int>(); // not tied to any meter candidate, but they may be connected to a meter.
            List<int> topMeters = new List<int>(); // points connected directly to the tx, so they are at depth 0.
            foreach (InstalledMeterPt pt in ImportedPts)
            {
                int parentIndex = pt.ParentIndex; // installed meters. / this.meterIndex
                int ptIndex = pt.meterIndex;
                if (parentIndex != 0) // one of our meters
                {
                    // Cleared so only points the transmitter walk reaches get a transmitter; the
                    // rest are later marked as orphan descendants or cycle members.
                    pt.TxIndex = 0;
                    List<int> children;
                    if (parentsToChildren.TryGetValue(parentIndex, out children))
                        children.Add(ptIndex);
                    else
                    {
                        children = new List<int>();
                        children.Add(ptIndex);
                        parentsToChildren.Add(parentIndex, children);
                    }
                }
                else
                {
                    // spoke directly to the tx, install at hop 0.
                    int txIndex = pt.TxIndex;
                    if (txIndex != 0)
                    {
                        List<int> txChildren;
                        if (txsToChildren.TryGetValue(txIndex, out txChildren))
                            txChildren.Add(ptIndex);
                        else
                        {
                            txChildren = new List<int>();
                            txChildren.Add(ptIndex);
                            txsToChildren[txIndex] = txChildren;
                        }
                    }
                    else
                    {
                        txRecipients.Add(ptIndex); // a candidate, and their children cannot be installed, due to dangling parent.
                    }
                }
            }
            foreach (KeyValuePair<int, List<int>> pair in txsToChildren)
            {
                // install the ones that actually have tx's, we will mark the others separately.
                int txIndex = pair.Key;
                List<int> children = pair.Value;
                // Transmitter indices are used directly as positions in allTransmitters, so an
                // out-of-range index aborts the pass and becomes TxIndexError.
                if (txIndex == 0 || txIndex >= allTransmitters.Count) { return false; }
                string txName = allTransmitters[txIndex].sectorName; // guaranteed to have this, since we replaced names with indices based on findex.
                foreach (int childIndex in children)
                {
                    // Each top meter starts at hop 0, its children at 1, and so on; a meter has
                    // one parent, so no meter is reached twice.
                    recursivelyCollectResults(childIndex, txIndex, txName, 0, parentsToChildren);
                }
            }
            // stats
            List<string> nonMeterParentId = new List<string>();
            // unassigned

            numDescendents = 0;
            // Each orphan root counts once here; its descendants are counted separately in
            // numDescendents.
            numWithUndefinedParents = txRecipients.Count;
            foreach (int txRecipIndex in txRecipients) // the first of the bad guys. might still have children.
            {
                InstalledMeterPt pt = ImportedPts[txRecipIndex - 1];
                string txId = pt.TxName;
                nonMeterParentId.Add(txId);
                pt.Status = MeterStatus.ParentUndefined;
                // Descendants get AncestorUnconnected and the root's name plus "(Known ancestor)"
                // as TxName.
                numDescendents += recursivelyMarkOrphanChildren(pt.meterIndex, txId + "(Known ancestor)", MeterStatus.AncestorUnconnected, parentsToChildren);
                
            }
            numCycleMembers = 0;
            foreach (InstalledMeterPt pt in ImportedPts)
            {
                // A point still without a transmitter and not marked above cannot reach a root by
                // following parents, so its parent chain loops; this catches loop members, points
                // hanging beneath a loop, and a meter naming itself as parent.
                if (pt.TxIndex == 0 && pt.Status != MeterStatus.AncestorUnconnected && pt.Status != MeterStatus.ParentUndefined)
                {
                    numCycleMembers++;
                    pt.Status = MeterStatus.MemberOfCycle;
                }
            }

            // Repeated names collapse so each gives one error mapping row.
            var groups = nonMeterParentId.GroupBy(item => item);

            this.ErrorIds = new List<string>(groups.Count());
            foreach (var group in groups)
            {
                ErrorIds.Add(group.Key);
            }
            
            // go through and count dangling descendents.
            if (numWithUndefinedParents > 0 || numCycleMembers > 0)
            {
                // With 100 devices, 3 orphan roots, 5 descendants and 2 in cycles, this reports 90
                // connected.
                message = "Of the " + ImportedPts.Count + " devices imported, " + (ImportedPts.Count - (numWithUndefinedParents + numDescendents + numCycleMembers)) + " were connected.";
            }
            else
            {
                message = "All " + ImportedPts.Count + " devices successfully connected";
            }
            // Returns true for any input that passed the range check above.
            return true;

        }

        /// <summary>
        /// Sets transmitter, name and hop on this meter and recurses into its children with hop +
        /// 1; index is 1-based, hence index - 1.
        /// </summary>
        private void recursivelyCollectResults(int index, int txIndex, string txID, short hop, Dictionary<int, List<int>> parentsToChildren)
        {
            InstalledMeterPt pt = ImportedPts[index - 1];
            pt.TxIndex = txIndex; // means that it will have a non-null tx reference
            pt.TxName = txID;
            pt.Hops = hop; // same as calling assignDepth(depth), but we are only here once.
            List<int> children;
            if (parentsToChildren.TryGetValue(index, out children))
            {
                foreach (int child in children)
                {
                    recursivelyCollectResults(child, txIndex, txID, (short) (hop + 1), parentsToChildren);
                }
            }
        }

        /// <summary>
        /// Returns the number of descendants below index, not counting index itself: a root with
        /// two children, one of which has three children, returns 2 + 3 = 5.
        /// </summary>
        private int recursivelyMarkOrphanChildren(int index, string txId, MeterStatus status, Dictionary<int, List<int>> parentsToChildren)
        {
            // this may be a set of other orphan points, or a set of cyclic points.
            // because these points were not assigned Tx names.
            int pointsDescendentCount = 0;
            List<int> children;
            if (parentsToChildren.TryGetValue(index, out children))
            {
                pointsDescendentCount += children.Count;
                foreach (int child in children)
                {
                    InstalledMeterPt pt = ImportedPts[child - 1];
                    pt.Status = status;
                    pt.TxName = txId;
                    pointsDescendentCount += recursivelyMarkOrphanChildren(child, txId, status, parentsToChildren);
                }
            }
            return pointsDescendentCount;
        }

        /// <summary>
        /// Names not among installed transmitters get 0, which linkPreexistingPoints treats as no
        /// transmitter.
        /// </summary>
        private void SetTxIndices(Dictionary<string, int> txIdToTxIndex)
        {
        // assign each meter its potential transmitter. The file only supplies a name.
            int txIndex;
            foreach (InstalledMeterPt pt in ImportedPts)
            {
                if (txIdToTxIndex.TryGetValue(pt.TxName, out txIndex))
                {
                    pt.TxIndex = txIndex;
                }
                else
                {
                    pt.TxIndex = 0;
                }
            }
        }

        /// <summary>
        /// Rejects a group that shares any sector with the currently selected sectors, then one
        /// with no active sectors; the second case shows a message box and leaves message empty.
        /// </summary>
        internal bool validateInstalledGroupChoice(string installedGroupName, out string message)
        {
            message = "";
            List<string> currentSectors = model.GetSectorNamesForSelectedMXX();
            List<string> neededSectors = TransmitterLookup.GetActiveSectorListForGroup(installedGroupName);
            foreach (string sectorName in neededSectors)
            {
                if (currentSectors.Contains(sectorName))
                {
                    message = "The transmitter group \"" + installedGroupName + "\" has sectors in common with the transmitter group currently being used. Please choose another group or delete the currently used area study.";
                    return false;
                }
            }
            List<string> activeSectors = TransmitterLookup.GetActiveSectorListForGroup(installedGroupName);
            if (activeSectors.Count == 0)
            {
                MessageBox.Show("No active sectors were found for group \"" + installedGroupName + "\".");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Skips position 0 and transmitters not installed; keys are sector names, values each
        /// transmitter's own index field, and a repeated sector name keeps the later one.
        /// </summary>
        internal Dictionary<string, int> BuildInstalledTxIdToIndex(IReadOnlyList<TransmitterData> allTransmitters)
        {
            Dictionary<string, int> txIdToTx = new Dictionary<string, int>(allTransmitters.Count);
            for (int i = 1; i < allTransmitters.Count; i++) // to skip the default one.
            {
                TransmitterData tx = allTransmitters[i];
                if (tx.IsInstalled) { txIdToTx[tx.sectorName] = tx.index; }
            }
            return txIdToTx;
        }

        /// <summary>
        /// Produces one entry per mapping in ColumnMappingParams order, which TryParseInstalledPts
        /// reads by fixed position; entries are zero-based column indices or -1 for fields not read
        /// from a column, so Latitude mapped to column 2 gives entry 1.
        /// </summary>
        internal static bool tryGetIndexMap(FileColumnMappingParameters mappingParameters, out int[] indexMap, out bool txIdIsInParentIdColumn, out int defaultMeterType, out bool getAntennaHeightFromMeterType, out string message)
        {
            indexMap = new int[0];
            message = "";
            txIdIsInParentIdColumn = false;
            getAntennaHeightFromMeterType = false;
            defaultMeterType = -1;

            List<int> indexMapList = new List<int>();

            foreach (ColumnMapping mapping in mappingParameters.ColumnMappingParams)
            {
                string mappedColumnName = mapping.MappedColumnName;
                // Only MeasuredRSSI may be left unmapped; any other unmapped field fails the map.
                if (mappedColumnName == ColumnMapping.NoColumn)
                {
                    string notMappedColumnName = mapping.NotMappedColumnName;
                    if (notMappedColumnName == "MeasuredRSSI")
                    {
                        indexMapList.Add(-1);
                    }
                    else
                    {
                        message = "The field '" + notMappedColumnName + "' must be mapped to a column.";
                        return false;
                    }
                }
                else if (mappedColumnName == ContainedInParentIDColumn)
                {
                    txIdIsInParentIdColumn = true;
                    indexMapList.Add(-1);
                }
                else if (mappedColumnName == GetMeterHeightFromMeterType)
                {
                    getAntennaHeightFromMeterType = true;
                    indexMapList.Add(-1);
                }
                else
                {
                    int columnIndex;
                    if (ColumnMapping.TryGetColumnNumber(mappedColumnName, out columnIndex))
                    {
                        columnIndex -= 1; // now zero based
                        // Rejects a column already taken by an earlier field.
                        int existingIndex = indexMapList.FindIndex(item => item == columnIndex);
                        if (existingIndex != -1)
                        {
                            message = "Two fields are mapped to column " + indexMapList[existingIndex] + ".";
                            return false;
                        }
                        indexMapList.Add(columnIndex);
                        continue;
                    }
                    int meterType;
                    // Anything else must be a "Use Meter Type N" choice, and N becomes the type
                    // for every row.
                    if (TryGetMeterType(mappedColumnName, out meterType))
                    {
                        defaultMeterType = meterType;
                        indexMapList.Add(-1);
                    }
                    else 
                    {
                        message = "Internal mapping error.";
                        return false;
                    }
                    
                }
            }
            indexMap = indexMapList.ToArray();
            return true;
        }

        /// <summary>
        /// Needs a non-empty integer suffix after the prefix: "Use Meter Type " alone fails, "Use
        /// Meter Type 12" gives 12.
        /// </summary>
        static bool TryGetMeterType(string mappedColumnName, out int meterType)
        {
            meterType = -1;
            if (!mappedColumnName.StartsWith(UseMeterType)) { return false; }
            int start = UseMeterType.Length;
            if (mappedColumnName.Length <= start) { return false; }
            string substr = mappedColumnName.Substring(start);
            if (!int.TryParse(substr, out meterType)) { return false; }
            return true;
        }

        /// <summary>
        /// Compares row count with distinct ID count. On duplicates it lists up to five IDs: with
        /// six duplicated IDs a to f the message reads "Duplicates: a, b, c, d, e, ...".
        /// </summary>
        private bool validateMeterIDs(out string message)
        {
            message = "";
            int rowCount = ImportedPts.Count();
            var groups = ImportedPts.GroupBy(pt => pt.meterID);
            int groupCount = groups.Count();
            if (rowCount != groupCount)
            {
                message = "Duplicates: ";
                int dCount = 0;
                foreach (var dGroup in groups)
                {
                    if (dGroup.Count() > 1)
                    {
                        if (dCount > 0) { message += ", "; }
                        if (dCount <= 4) { message += dGroup.Key; }
                        if (dCount > 4) { message += "..."; break; }
                        dCount++;
                    }
                }
                return false;
            }

            // A blank ID is noted in message but the method still returns true, so it does not
            // stop the import.
            IGrouping<string, InstalledMeterPt> bad = groups.FirstOrDefault(item => item.Key == "");
            
            if (bad != null)
            {
                message = "Blank MeterID found.";
            }
            return true;
        }

        /// <summary>
        /// Numbers points 1..n in list order and resolves each ParentID to its parent's number, or
        /// 0 when the parent is not a meter in this import. Dictionary.Add throws on a repeated ID,
        /// so validateMeterIDs must run first.
        /// </summary>
        private ErrorCode setMeterIndices(out string message)
        {
            message = "";
            Dictionary<string, int> meterIdToMeterIndex = new Dictionary<string, int>(ImportedPts.Count());
            int count = 1;
            foreach (InstalledMeterPt pt in ImportedPts)
            {
                pt.meterIndex = count;
                meterIdToMeterIndex.Add(pt.meterID, count);
                ++count;
            }

            ErrorCode ec = ErrorCode.NoError;

            foreach (InstalledMeterPt pt in ImportedPts)
            {

                if (!meterIdToMeterIndex.TryGetValue(pt.ParentID, out pt.ParentIndex))                         // because this is not a complicated model.
                {
                    pt.ParentIndex = 0;
                }
            }
            return ec;
        }

        internal static string[] getFieldNames()
        {
            return new string[] { "Latitude", "Longitude", "MeterID", "ParentID", "TxID", "MeasuredRSSI" };
        }

        /// <summary>
        /// When transmitter names sit in the parent column, only parent values that are not meter
        /// IDs can be transmitters.
        /// </summary>
        internal List<string> getTxIDs(bool txIdIsInParentIdColumn)
        {
            if (txIdIsInParentIdColumn)
            {
                return getParentIDsExcludingMeterIDs();
            }
            return getTxIds();
        }
        
        internal FileColumnMappingParameters GetFileMappingParameters()
        {
            // make sure that our defaults have entries.
            

            FileColumnMappingParameters fcmp = new FileColumnMappingParameters();
            // Starts from the saved default mapping, adds any default field it lacks and gives
            // existing fields special targets built from the current meter type list, so choices
            // such as "Use Meter Type N" track the types now defined. The saved object is
            // returned, changed in place.
            fcmp.ColumnMappingParams = GetDefaultImportColumnMapping();

            FileColumnMappingParameters fromXML;
            importParameters.tryGetFileMappingForName("DefaultMappingName", out fromXML);
            foreach(ColumnMapping c in fcmp.ColumnMappingParams)
            {
                string name = c.NotMappedColumnName;
                ColumnMapping m = fromXML.ColumnMappingParams.FirstOrDefault(item => item.NotMappedColumnName == name);
                if (m == null)
                {
                    fromXML.ColumnMappingParams.Add(c);
                }
                else
                {
                    m.SpecialTargets = c.SpecialTargets; // special stuff tied to metertypes. Skip the possibility that circular references might confuse this, it will not.
                }

            }
            return fromXML;
        }

        /// <summary>
        /// Stores under the single name used for the default mapping and writes the XML at once.
        /// </summary>
        internal void SaveFileMappingParameters(FileColumnMappingParameters fcmp)
        {
            importParameters.addFileMappingForName("DefaultMappingName", fcmp);
            importParameters.WriteXML();
        }

        /// <summary>
        /// Field order here fixes the positions TryParseInstalledPts reads from indexMap, numbering
        /// fields 1 to 8. The last argument lists special column choices: antenna height from the
        /// meter type, a fixed meter type, or Tx ID from the parent column. Only MeasuredRSSI gets
        /// true for the flag.
        /// </summary>
        private BindingList<ColumnMapping> GetDefaultImportColumnMapping()
        {
            List<string> txColumn = new List<string>();
            txColumn.Add(ContainedInParentIDColumn);

            List<string> meterTypeColumns = new List<string>();
            foreach (MeterType type in meterTypeList.Types) { meterTypeColumns.Add(MeterTypeColumn(type.meterTypeID)); }

            List<string> antennaHeightColumn = new List<string>();
            antennaHeightColumn.Add(GetMeterHeightFromMeterType);

            BindingList<ColumnMapping> cmpl = new BindingList<ColumnMapping>();
            int notMappedColumnNumber = 1;
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "Meter ID", ColumnMapping.NoColumn, "string", "", false, null));
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "Latitude", ColumnMapping.NoColumn, "double", "", false, null));
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "Longitude", ColumnMapping.NoColumn, "double", "", false, null));
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "Antenna Height", ColumnMapping.NoColumn, "double", "", false, antennaHeightColumn));
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "Meter Type ID", ColumnMapping.NoColumn, "int", "", false, meterTypeColumns));
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "Parent ID", ColumnMapping.NoColumn, "string", "", false, null));
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "Tx ID", ColumnMapping.NoColumn, "string", "", false, txColumn)); // indexed
            cmpl.Add(new ColumnMapping(notMappedColumnNumber++, "MeasuredRSSI", ColumnMapping.NoColumn, "double", "", true, null));
            return cmpl; 
        }

        /// <summary>
        /// Builds one row per ErrorIds name, reusing a saved row for the imported file path when
        /// one matches, otherwise defaulting to UnknownError, or ParentNotSpecified for a blank
        /// name. Events are off while filling, rows are renumbered from 1, and the result is stored
        /// back under the same path.
        /// </summary>
        private BindingList<ColumnMapping> GetErrorMapping()
        {
            BindingList<ColumnMapping> mapping = new BindingList<ColumnMapping>();

            FileColumnMappingParameters importParams;
            importParameters.tryGetFileMappingForName("DefaultMappingName", out importParams);

            string path = parameters.ImportedFilePath; // arbitrarily chosen to act as an identifier.
            BindingList<ColumnMapping> fromXML;
            importParameters.tryGetErrorMappingForFile(path, out fromXML);

            mapping.RaiseListChangedEvents = false;
            ColumnMapping m;
            string meterStatusString;
            foreach (string name in ErrorIds)
            {
                m = fromXML.SingleOrDefault(item => item.NotMappedColumnName == name);
                if (m == null)
                {
                    meterStatusString = MeterStatus.UnknownError.ToString(); // create a default entry.
                    if (name == "") { meterStatusString = MeterStatus.ParentNotSpecified.ToString();  }
                    mapping.Add(new ColumnMapping(0, name, meterStatusString, "string", "", false, null)); // notmapped, mapped, notmappedtype, color, canbedeleted
                }
                else
                {
                    mapping.Add(m);
                }
            }
            mapping.RaiseListChangedEvents = true;
            int i = 1;
            foreach (ColumnMapping cm in mapping)
            {
                cm.NotMappedColumnNumber = i++;
            }
            importParameters.addErrorMappingForFile(path, mapping);
            return mapping;
        }

        internal List<string> GetErrorMappingTargetNames()
        {
            List<string> names = InstalledMeterPt.ErrorDescriptionsArray().ToList(); 
            return names;
        }

        /// <summary>
        /// Targets that are not MeterStatus names are skipped; for the rest, every point whose
        /// ParentID equals the row's name gets that status, overriding what linking set.
        /// </summary>
        internal void applyErrorMapping()
        {
            string mapped;
            MeterStatus status;
            foreach (ColumnMapping cm in ErrorMapping)
            {
                mapped = cm.MappedColumnName;
                if (Enum.TryParse(mapped, out status))
                {
                    foreach (InstalledMeterPt pt in ImportedPts)
                    {
                        if (pt.ParentID == cm.NotMappedColumnName)
                        {
                            pt.Status = status;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the folder if missing, so callers get an existing directory.
        /// </summary>
        internal static string getInstalledNetworkDirectory()
        {
            string folderPath = DataPath.GetSmartGridDir() + "\\InstalledNetwork";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            return folderPath;
        }

        internal static string getImportParametersFilePath()
        {
            string filePath = getInstalledNetworkDirectory() + "\\ImportParameters.xml";
            if (!File.Exists(filePath))
            {
                // Dispose closes the handle File.Create leaves open, leaving an empty file.
                File.Create(filePath).Dispose();
            }
            return filePath;
        }

        /// <summary>
        /// The folder is created if missing, but the file itself is not.
        /// </summary>
        internal static string getInstalledPtsFilePath()
        {
            return getInstalledNetworkDirectory() + "\\InstalledPts.csv";
        }

        


    }

}
