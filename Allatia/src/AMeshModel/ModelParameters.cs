using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using allatia.arrayGraphs;
using SyleRa.Grid_Stuff;
using allatia.areaStudy;
using allatia.mxxData;
using allatia.mxxHeader;
using allatia.sphericalGeometry;
using allatia.transmitter;
using BraleVio;
using AMeshModel.Meters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using TM = AMeshModel.TransmitterData;
namespace AMeshModel
{
    /// <summary>
    /// Serializable applies to runtime formatters. The XML round trips in Save, LoadModel and
    /// CloneModelParameters go through XmlSerializer instead, which needs the public parameterless
    /// constructor below and writes only public read/write fields and properties, so private and
    /// internal state is rebuilt rather than restored.
    /// </summary>
    [Serializable]
    public class ModelParameters : MeshParams
    {
        /// <summary>
        /// Native export from ALLATIAFrame.dll, called with the C calling convention.
        /// InitializeRawPoints calls it last, after the new point file and configuration are
        /// written, so the map repaints from the new data; the library is only located when the
        /// first call happens.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RedrawMapWindow();

        /// <summary>
        /// updatePriorCalc and updatePriorCalcExternal set the hedge here. It is the extra margin
        /// that most signal tests in this class add to the sensitivity threshold or require a
        /// propagated margin to beat.
        /// </summary>
        internal void setHedge(double h) { hedge = h; }

        internal double getHedge() { return hedge; }

        /// <summary>
        /// hedge starts at 0. With a threshold_drop of 3 and a sensitivity of -100, InitRun keeps a
        /// point at RSSI -98 isolated and connects one at -96, because its test is RSSI &lt;
        /// sensitivity + hedge.
        /// </summary>
        [NonSerialized]
        private double hedge;

        /// <summary>
        /// Exposed as a public property so XmlSerializer stores the last meter-file CRC in the
        /// project file, which lets HasMetersFileChanged compare against a value from an earlier
        /// session.
        /// </summary>
        public uint LastCachedCRCForMetersFile
        {
            get { return lastCachedCRCForMetersFile; }
            set { lastCachedCRCForMetersFile = value; }
        }
        private uint lastCachedCRCForMetersFile;

        private double AvePatchDistance;
        public List<string> template_names;
        [NonSerialized]
        private allatia.mxxHeader.MxxHeader mxx_header;
        [NonSerialized]
        public MeterTypeList meterTypes;
        public string tokenizedInstalledPtsMappingFile;
        /// <summary>
        /// Snapshot of sector name, index and installed flag for each entry of the last transmitter
        /// list. validateTxGroups compares it with the new list to decide whether installed points,
        /// transmitter indexes or stored results are now stale, and then overwrites it.
        /// </summary>
        public List<TxEssentialData> txEssentials;
        /// <summary>
        /// Null until InitTxDataList builds it. ResetMxx sets it back to null so the next
        /// GetTransmitters rebuilds it from the newly loaded header. Position 0 always holds the
        /// "Invalid" placeholder.
        /// </summary>
        internal List<TM> theTxDataList;

        /// <summary>
        /// Recomputes the meter-file CRC, stores it and reports whether it differed from the cached
        /// value. Starting from a cached 0, the first call returns true unless the file's CRC is
        /// itself 0.
        /// </summary>
        internal bool SetMetersCRCFromfile()
        {
            uint new_crc = CRC_32.getCRCforFile(getRawPointsFilePath());
            bool changed = (lastCachedCRCForMetersFile != new_crc);
            lastCachedCRCForMetersFile = new_crc;
            return changed;
        }

        /// <summary>
        /// Read-only check. A cached value of 0 is taken as nothing recorded yet and reports no
        /// change, and unlike SetMetersCRCFromfile this method leaves the cache as it was.
        /// </summary>
        internal bool HasMetersFileChanged()
        {
            if (lastCachedCRCForMetersFile == 0) return false;
            uint new_crc = CRC_32.getCRCforFile(getRawPointsFilePath());
            return lastCachedCRCForMetersFile != new_crc;
        }

        internal allatia.mxxHeader.MxxHeader getMxxHeader() { return mxx_header; }

        internal void KillMXX() { mxx_header = null; }

        internal string getMxxPath()
        {
            // mxx_path holds the tokenized form. Each call expands it through DataPath.Detoken, so
            // callers always get a concrete path.
            return DataPath.Detoken(mxx_path);
        }

        internal void setMxxPath(string value)
        {
            // Setting the path reloads the header right away through ResetMxx. That method
            // replaces mxx_header and clears theTxDataList only when the file exists.
            mxx_path = DataPath.Tokenize(value);
            ResetMxx();
        }

        internal BasicMeshCalc getBasicMeshCalc() { return basicMeshCalc; }

        internal void ResetBasicMeshCalc()
        {
            // Run takes the precomputed-pair route only while basicMeshCalc.allPairs is non-null
            // and non-empty, so replacing the instance drops any pairs the previous one held.
            basicMeshCalc = new BasicMeshCalc();
        }

        internal string getInstalledPtsMappingFile()
        {
            return DataPath.Detoken(tokenizedInstalledPtsMappingFile);
        }

        internal void setInstalledPtsMappingFile(string value)
        {
            // Stored tokenized and expanded again by getInstalledPtsMappingFile, the same scheme
            // used for mxx_path.
            this.tokenizedInstalledPtsMappingFile = DataPath.Tokenize(value);
        }

        [NonSerialized]
        private BasicMeshCalc basicMeshCalc = new BasicMeshCalc();

        /// <summary>
        /// Also runs when XmlSerializer loads a model, before the stored members are assigned, so
        /// Reset here works with default values. It still ensures the point lists and the link list
        /// exist on any instance.
        /// </summary>
        public ModelParameters()
            : base()
        {
            // AreaStudyDefs is initialized with a null argument only when no instance exists yet.
            if (!AreaStudyDefs.HaveInstance)
                AreaStudyDefs.initialize(null);
            // Sets centerPt and cosCenterLat from the base class start coordinates, so approximate
            // distances work before any bounds are read.
            SetCenter(new LatLongPt(init_lat, init_long));
            Reset();
            AvePatchDistance = 0.0;
            // margin_and_radius is rebuilt from OMAX_METER_METER_DISTANCE, replacing the instance
            // made by the field initializer.
            margin_and_radius = new MarginAndRadius(OMAX_METER_METER_DISTANCE);
        }

        public bool NeedToVerifyMxx()
        {
            return UsingMxxFiles;
        }

        /// <summary>
        /// Each of the four propagation settings is taken from mp through ClonePropagation rather
        /// than by sharing mp's references.
        /// </summary>
        internal void SetPropagations(ModelParameters mp)
        {
            this.propagate = mp.propagate.ClonePropagation();
            this.propagateM = mp.propagateM.ClonePropagation();
            this.propagateS = mp.propagateS.ClonePropagation();
            this.propagateR = mp.propagateR.ClonePropagation();
        }

        /// <summary>
        /// Copies the model through an XML round trip in memory. Only what XmlSerializer writes,
        /// the public read/write members, carries over; the clone's constructor supplies everything
        /// else, including empty point lists, a zero hedge and an unbuilt transmitter list.
        /// </summary>
        internal ModelParameters CloneModelParameters()
        {
            ModelParameters mp;
            XmlSerializer serializer = new XmlSerializer(typeof(ModelParameters));
            Stream s = new MemoryStream();
            using (s)
            {
                serializer.Serialize(s, this);

                // Seek to the beginning of the stream and deserialize its contents to create a new object
                s.Seek(0, SeekOrigin.Begin);
                mp = (ModelParameters)serializer.Deserialize(s);
            }
            return mp;
        }

        /// <summary>
        /// Refreshes the values that other methods read without recomputing them: the working hop
        /// distance, the hedge, the latitude band and the log of the frequency. It must run before
        /// any distance band or margin test, which is why InitRun, Run, BackboneReInit and the
        /// patch and sample builders call it first.
        /// </summary>
        internal void updatePriorCalc()
        {
            double drop = 0.0;
            // While margin_and_radius is running, its threshold drop becomes the hedge and its hop
            // distance becomes the limit. Otherwise the original distance is restored and the
            // hedge drops to 0.
            if (margin_and_radius.is_running)
            {
                drop = margin_and_radius.threshold_drop;
                MAX_METER_METER_DISTANCE = margin_and_radius.max_hop_distance;
                setHedge(drop);
            }
            else
            {
                MAX_METER_METER_DISTANCE = OMAX_METER_METER_DISTANCE;
                setHedge(0.0);
            }
            // The 1.01 factor widens the latitude band by 1% so points exactly at the distance
            // limit survive the cheap latitude prefilter. For 2 km at 111 km per degree, the band
            // is 1.01 × 2 / 111 ≈ 0.0182 degrees.
            MAX_DELTA_LAT = 1.01 * MAX_METER_METER_DISTANCE / KM_PER_DEGREE;
            // Cached log10 of the frequency, used by PathLossFromKM. A frequency of 900 gives
            // about 2.954.
            logfreq = Math.Log10(frequency);
        }

        /// <summary>
        /// Sets both the working and the original distance, so a later updatePriorCalc with
        /// margin_and_radius idle keeps dist_km instead of reverting to an older value. The hedge
        /// is forced to 0.
        /// </summary>
        internal void updatePriorCalcExternal(double dist_km)
        {
            MAX_METER_METER_DISTANCE = dist_km;
            OMAX_METER_METER_DISTANCE = dist_km;
            setHedge(0.0);
            MAX_DELTA_LAT = 1.01 * MAX_METER_METER_DISTANCE / KM_PER_DEGREE;
            logfreq = Math.Log10(frequency);
        }

        /// <summary>
        /// Empties the run lists and the link list, then rebuilds the transmitter-dependent state.
        /// The result is true only on the mxx route when a header with at least one transmitter was
        /// loaded; the non-mxx route always reports false.
        /// </summary>
        internal bool Reset()
        {
            MasterConnectorList = new List<List<PtResult>>();
            ConnectedPts = new List<PtResult>();
            IsolatedPts = new List<PtResult>();
            PassivePts = new List<PtResult>();
            links = new List<PtLink>();
            if (UsingMxxFiles)
            {
                return ResetMxx();
            }
            ResetNoMxx();
            return false;
        }

        /// <summary>
        /// meters_per_router gets txCount + 1 slots because transmitter indexes start at 1: three
        /// transmitters give slots 0 to 3, all zero. When the file is missing, nothing changes and
        /// the result is false.
        /// </summary>
        private bool ResetMxx()
        {
            if (File.Exists(getMxxPath()))
            {
                theTxDataList = null;
                mxx_header = new allatia.mxxHeader.MxxHeader(getMxxPath());
                int txCount = mxx_header.Transmitters.Count;
                meters_per_router = new int[txCount + 1];
                if (txCount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same sizing as ResetMxx, but from the selected group: a group that resolves to
        /// 5 sectors gives 6 counters. The group name is also pushed into propagate.
        /// </summary>
        internal void ResetNoMxx()
        {
            SetupTxGroupToUse(selectedTxGroup);
            propagate.selected_tx_group = selectedTxGroup;
            meters_per_router = new int[txGroupForSetup.Count + 1];
        }

        /// <summary>
        /// Replaces the model's meter points, and the order of steps matters. Caches, results and
        /// the lock file go first so nothing built on the old points survives. Then the new file is
        /// written and raw_points is nulled so the next LoadRawModel rereads it. Installed-point
        /// validation then runs on the written file and may rewrite it, and only after that is the
        /// CRC recorded, so it matches the final file.
        /// </summary>
        internal void InitializeRawPoints(List<MeterPt> meters, string filePath = null)
        {
            // A null filePath keeps the current raw-points path and overwrites that file.
            if (filePath != null)
            {
                setRawPointsFilePath(filePath);
            }
            Pathlossmanager.ClearCacheDirectories();
            KillLiveCache();
            ClearAllResults();
            MeterLockEditor.DeleteLockFile();
            saveRawPtsToFile(meters);
            SetRawPoints(null);
            if (installedNetworkParameters.UsingPreexistingPts)
            {
                validateRawPtsAgainstInstalledPts();
            }
            SetMetersCRCFromfile();
            // The configuration name is the last folder of the active directory. The trailing
            // separator is trimmed first because Path.GetFileName of a path ending in a separator
            // returns an empty string.
            string activeDir = get_active_directory();
            string configName = Path.GetFileName(activeDir.TrimEnd(Path.DirectorySeparatorChar));
            var config = new SmartGridConfiguration(configName, getRawPointsFilePath());
            config.WriteToFile();
            RedrawMapWindow();
        }

        /// <summary>
        /// Returns the labels of txGroupForSetup in list order; InitTxDataList turns them into
        /// transmitter data on the non-mxx route.
        /// </summary>
        private List<string> GetTxGroupForSetupNames()
        {
            var m = new List<string>();
            foreach (var item in this.txGroupForSetup)
            {
                m.Add(item.Label);
            }
            return m;
        }

        /// <summary>
        /// Records the group as selected and rebuilds txGroupForSetup from the group's active
        /// sectors. Sectors with no TransmitterData are skipped, so a group of 4 sectors with one
        /// unknown yields 3 entries. The returned list is the same instance now stored in
        /// txGroupForSetup.
        /// </summary>
        internal List<LatLongLabelPt> SetupTxGroupToUse(string theGroupName)
        {
            selectedTxGroup = theGroupName;
            var lliz = new List<LatLongLabelPt>();
            List<string> ll = TransmitterLookup.GetActiveSectorListForGroup(theGroupName);
            foreach (string s in ll)
            {
                TransmitterData un = TransmitterLookup.GetTransmitterDataForSector(s);
                if (un != null)
                    lliz.Add(un.toLatLonglabel());
            }
            txGroupForSetup = lliz;
            return lliz;
        }

        internal List<PtResult> getIsolatedPts() { return IsolatedPts; }

        internal int getNumConnected() { return ConnectedPts.Count; }

        internal List<PtResult> getConnectedPts() { return ConnectedPts; }

        internal int getNumInsolated() { return IsolatedPts.Count; }

        internal int getNumPaassive() { return PassivePts.Count; }

        internal List<List<PtResult>> getMasterConnectorList() { return MasterConnectorList; }

        /// <summary>
        /// raw_points is null after InitializeRawPoints until LoadRawModel or installed-point
        /// validation sets it again. BuildGraphEdgesForReport and LookupDirectTMedges read it
        /// directly.
        /// </summary>
        internal List<PtResult> GetRawPoints() { return raw_points; }

        internal void SetRawPoints(List<PtResult> rp) { this.raw_points = rp; }

        internal void ResetRawPoints() { this.raw_points = new List<PtResult>(); }

        /// <summary>
        /// This property and the next one expose private fields publicly so XmlSerializer, which
        /// ignores private fields, stores them in the project file.
        /// </summary>
        public int InitialStaticMapOpacityPC
        {
            get { return initialStaticMapOpacityPC; }
            set { initialStaticMapOpacityPC = value; }
        }

        public bool ShowBing
        {
            get { return showBing; }
            set { showBing = value; }
        }

        /// <summary>
        /// Layer k holds the points connected at k hops. InitRun and BackboneReInit add hop-0
        /// points, Bump adds each later generation, and AddToMasterList grows the outer list as
        /// needed.
        /// </summary>
        [NonSerialized]
        private List<List<PtResult>> MasterConnectorList;
        /// <summary>
        /// Points without an accepted connection. Run and RunBasicMeshCalculationStep assign them a
        /// parent in place, and Bump then moves the accepted ones out.
        /// </summary>
        [NonSerialized]
        private List<PtResult> IsolatedPts;
        /// <summary>
        /// After InitRun this holds every direct connection. Bump replaces it with just the newest
        /// generation, so the next Run searches outward from that frontier only, while
        /// getConnectedTotal counts the whole master list instead.
        /// </summary>
        [NonSerialized]
        private List<PtResult> ConnectedPts;
        /// <summary>
        /// these are untouched and can be used to create plots
        /// some plots expect all to have a valid rssi (ie  apd)
        /// </summary>
        [NonSerialized]
        private List<PtResult> PassivePts;
        [NonSerialized]
        private List<PtResult> raw_points;
        /// <summary>
        /// Chooses the source of transmitters in Reset and InitTxDataList: the mxx header when
        /// true, the selected transmitter group when false.
        /// </summary>
        public bool UsingMxxFiles = true;
        /// <summary>
        /// Cache filled by GetInstalledPts on first use; null means the file has not been read yet.
        /// </summary>
        [NonSerialized]
        private List<InstalledMeterPt> installedPts;
        private bool showBing = false;
        public string selectedTxGroup = "";
        public List<LatLongLabelPt> txGroupForSetup = new List<LatLongLabelPt>();
        /// <summary>
        /// Set when spreadsheet edits change points, or when UpdateCaching finds no path manager to
        /// purge. Nothing in this class clears it once it is set.
        /// </summary>
        public bool ModelWasAlteredInSpreadsheet = false;
        private int initialStaticMapOpacityPC = 10;

        /// <summary>
        /// Progress, status text and cancellation hub for the patch and sample builders; its
        /// ParOpts also supply the ParallelOptions for CreateSamplePtsFilePar.
        /// </summary>
        [NonSerialized]
        internal TaskOwner taskOwner = new TaskOwner();
        /// <summary>
        /// May be null. Every use in this class checks first, and UpdateCaching falls back to
        /// setting ModelWasAlteredInSpreadsheet when it is null.
        /// </summary>
        [NonSerialized]
        internal Pathlossmanager pathManager;

        /// <summary>
        /// cosCenterLat must stay the cosine of centerPt's latitude. SetCenter and
        /// SetCenterFromBounds update both together because kmDist2Approx scales every longitude
        /// difference by it.
        /// </summary>
        public LatLongPt centerPt;
        public double cosCenterLat;

        // store the boundaries of the local propagation area
        public double latMin, latMax, lngMin, lngMax;

        /// <summary>
        /// Its is_running flag decides in updatePriorCalc whether the hedge and hop distance come
        /// from this object or fall back to the original distance with no hedge.
        /// </summary>
        [NonSerialized]
        public MarginAndRadius margin_and_radius = new MarginAndRadius();
        public CapacityRouting capacity = new CapacityRouting();
        public LargeScaleMeshControls scaleableMeshControl = new LargeScaleMeshControls();
        public LinkRedundancyData linkRedundancy = new LinkRedundancyData();
        public ScalableMeshData scalableMeshData = new ScalableMeshData();
        public InstalledNetworkParameters installedNetworkParameters = new InstalledNetworkParameters();
        public CreatePointsParameters createMetersParameters = new CreatePointsParameters();

        public double distance_always_cnx = 0;
        public double distance_never_cnx = 0;
        public ALLATIA.Util.Version version = new ALLATIA.Util.Version(0, 0, 0, 0);

        /// <summary>
        /// Map from meter index to assigned transmitter index, filled from the sort file by
        /// CreateSortFileDictionaries and GetSortDictionary. When locking is on, locked assignments
        /// override the sorted transmitter.
        /// </summary>
        internal Dictionary<int, int> meterIdToTx = new Dictionary<int, int>();
        internal Dictionary<int, int> meterIdToRouterCount = new Dictionary<int, int>();

        internal string towers_poles_database_path = null;

        /// <summary>
        /// -1 means not computed. getNextAvailableIndex derives the value from the files on first
        /// use, and ClearAllResults resets it because the result files it scanned are deleted
        /// there.
        /// </summary>
        [NonSerialized]
        private int nextAvailableIndex = -1;

        /// <summary>
        /// The first call after a reset scans the files and returns largest + 1 without
        /// incrementing; later calls add one when increment is true. If any scan failed, 1,000,000
        /// is added first, leaving a wide gap above everything read. For example, largest 250 gives
        /// 251, or 1,000,251 after a failed scan; no meters at all gives 0, or 1,000,000.
        /// </summary>
        internal int getNextAvailableIndex(bool increment = true)
        {
            if (this.nextAvailableIndex < 0)
            {
                bool success;
                int largest = getLargestIndexFromFile(out success);
                if (!success) { largest += 1000000; }
                this.nextAvailableIndex = largest + 1;
            }
            else
            {
                if (increment)
                {
                    this.nextAvailableIndex++;
                }
            }
            return this.nextAvailableIndex;
        }

        /// <summary>
        /// Calls getNextAvailableIndex(true) first, which consumes one index, then moves past
        /// lastUsed if needed. With the next index at 10 the call gives 11, so lastUsed 15 moves it
        /// to 16 while lastUsed 5 leaves it at 11.
        /// </summary>
        internal void setNextAvailableIndex(int lastUsed)
        {
            var n = getNextAvailableIndex(true);
            if (lastUsed >= n)
            {
                this.nextAvailableIndex = lastUsed + 1;
            }
        }

        /// <summary>
        /// Finds the largest meterIndex across the raw points file, the installed points and the
        /// result file for every subdirectory of the scalable-mesh directory, or -1 when all are
        /// empty. success starts as the raw read's result and turns false if any transmitter
        /// directory has no results; it is never set back to true.
        /// </summary>
        internal int getLargestIndexFromFile(out bool success)
        {
            int max_i = -1;
            var pts = new List<MeterPt>();
            success = getRawPtsFromFile(out pts);
            if (pts.Count > 0)
            {
                // Sorting ascending and taking the last item yields the maximum: indexes 4, 9, 2
                // sort to 2, 4, 9 and contribute 9.
                pts.Sort((x, y) => { return x.meterIndex - y.meterIndex; });
                max_i = Math.Max(max_i, pts.LastOrDefault().meterIndex);
            }
            var installed = new List<InstalledMeterPt>();
            this.GetInstalledPts(out installed);
            if (installed.Count > 0)
            {
                installed.Sort((x, y) => { return x.meterIndex - y.meterIndex; });
                var m = installed.LastOrDefault();
                max_i = Math.Max(max_i, m.meterIndex);
            }
            string dir = ScalableMesh.getScalableMeshDirectory();
            // Directory.GetDirectories throws when the scalable-mesh directory does not exist, so
            // this scan relies on that folder being present.
            string[] dirList = Directory.GetDirectories(dir);
            foreach (string fullpath in dirList)
            {
                string justname = Path.GetFileName(fullpath.TrimEnd(Path.DirectorySeparatorChar));
                // Each subdirectory name is used as a transmitter label for the result-file
                // lookup.
                var txResults = getPtResultsFromFileForTx(justname);
                if (txResults.Count > 0)
                {
                    txResults.Sort((x, y) => { return x.meterIndex - y.meterIndex; });
                    max_i = Math.Max(max_i, txResults.LastOrDefault().meterIndex);
                }
                else
                {
                    success = false;
                }
            }
            return max_i;
        }

        /// <summary>
        /// Later duplicates overwrite earlier ones, so meterIndex values 7, 3, 7 give the map 3→1
        /// and 7→2. SortedDictionary keeps the keys in ascending order.
        /// </summary>
        internal static SortedDictionary<int, int> BuildMeterIndexToListIndex(List<PtResult> meters)
        {
            var dict = new SortedDictionary<int, int>();
            for (var i = 0; i < meters.Count; i++)
            {
                dict[meters[i].meterIndex] = i;
            }
            return dict;
        }

        /// <summary>
        /// Builds the same mapping for report points; it is used to pair report rows with raw or
        /// result points by meterIndex.
        /// </summary>
        internal static SortedDictionary<int, int> BuildMeterIndexToListIndex(List<ReportPt> reports)
        {
            var dict = new SortedDictionary<int, int>();
            for (var i = 0; i < reports.Count; i++)
            {
                dict[reports[i].meterIndex] = i;
            }
            return dict;
        }

        /// <summary>
        /// Gathers the meter indexes whose cached entries must go: every deleted point, plus each
        /// updated point whose original MeterBase.CacheEntryShouldBeDisposed flags against the new
        /// version. Updated points with no original are ignored. With a path manager the entries
        /// are purged at once; without one only the altered flag is raised.
        /// </summary>
        internal void UpdateCaching<T>(List<T> updatedPts, List<T> deletedPts, List<T> allOriginalPts)
            where T : MeterBase
        {
            var meterIndexesWithAlteredMeterTypeID = new List<int>();
            foreach (var item in deletedPts)
            {
                meterIndexesWithAlteredMeterTypeID.Add(item.meterIndex);
            }
            var items = BuildMeterIndexToMeterBase(allOriginalPts);
            foreach (var item in updatedPts)
            {
                T originalPt = null;
                if (items.TryGetValue(item.meterIndex, out originalPt))
                {
                    if (MeterBase.CacheEntryShouldBeDisposed(originalPt, item))
                    {
                        meterIndexesWithAlteredMeterTypeID.Add(item.meterIndex);
                    }
                }
            }

            if (this.pathManager != null)
            {
                pathManager.RemoveAlteredMetersFromAllCaches(meterIndexesWithAlteredMeterTypeID);
            }
            else
            {
                this.ModelWasAlteredInSpreadsheet = true;
            }
        }

        /// <summary>
        /// Applies spreadsheet edits of raw meters to disk. The raw file is backed up and
        /// rewritten, each transmitter's result file is loaded (skipping placeholder 0), deleted
        /// meters are dropped and updated ones are replaced by new PtResult objects made from the
        /// edited meter, and then each result file is rewritten. Added meters enter no result file;
        /// they only raise the altered flag.
        /// </summary>
        internal void updateRawPts(List<MeterPt> updatedPts, List<MeterPt> addedPts, List<MeterPt> deletedPts, List<MeterPt> allOriginalPts, List<MeterPt> allCurrentPts)
        {
            CreateMeterPoints.MoveFileToBakup(getRawPointsFilePath());
            saveRawPtsToFile(allCurrentPts);
            var items = GetTransmitters();
            var allResultsForTx = new Dictionary<int, List<PtResult>>();
            var metersToDelete = new Dictionary<int, int>(allCurrentPts.Count);
            // metersToDelete maps each meterIndex to the transmitter index whose results hold it;
            // if two transmitters list the same meter, the later one in the list wins.
            for (var i = 1; i < items.Count; i++)
            {
                var txID = items[i].sectorName;
                var txIndex = items[i].index;
                var txResults = getPtResultsFromFileForTx(txID, txIndex);
                foreach (var item in txResults)
                {
                    metersToDelete[item.meterIndex] = txIndex;
                }
                allResultsForTx[txIndex] = txResults;
            }
            // Caches are purged before any result file is rewritten, using the originals to detect
            // which updates invalidate entries.
            this.UpdateCaching(updatedPts, deletedPts, allOriginalPts);
            var txIndexToDeletedMeters = new Dictionary<int, List<MeterPt>>();
            var txIndexToUpdatedMeters = new Dictionary<int, List<MeterPt>>();
            // Grouping deletions and updates by transmitter means each result file is checked only
            // against its own edits. Edited meters absent from every result file end up in no
            // group.
            foreach (var item in deletedPts)
            {
                int txIndex;
                if (metersToDelete.TryGetValue(item.meterIndex, out txIndex))
                {
                    if (!txIndexToDeletedMeters.ContainsKey(txIndex))
                    {
                        txIndexToDeletedMeters[txIndex] = new List<MeterPt>();
                    }
                    txIndexToDeletedMeters[txIndex].Add(item);
                }
            }
            foreach (var item in updatedPts)
            {
                int txIndex;
                if (metersToDelete.TryGetValue(item.meterIndex, out txIndex))
                {
                    if (!txIndexToUpdatedMeters.ContainsKey(txIndex))
                    {
                        txIndexToUpdatedMeters[txIndex] = new List<MeterPt>();
                    }
                    txIndexToUpdatedMeters[txIndex].Add(item);
                }
            }
            for (var i = 1; i < items.Count; i++)
            {
                var txName = items[i].sectorName;
                var txIndex = items[i].index;
                var currentResults = allResultsForTx[txIndex];
                var newResults = new List<PtResult>(currentResults.Count);
                var deletedMeters = (txIndexToDeletedMeters.ContainsKey(i)) ? txIndexToDeletedMeters[i] : new List<MeterPt>();
                var updatedMeters = (txIndexToUpdatedMeters.ContainsKey(i)) ? txIndexToUpdatedMeters[i] : new List<MeterPt>();
                // Each surviving result is either copied as it is or replaced by a new PtResult
                // made from the edited meter. The transmitter index and name are stamped onto the
                // replacement so the rewritten file stays consistent.
                foreach (var item in currentResults)
                {
                    if (deletedMeters.Find(x => (x.meterIndex == item.meterIndex)) == null)
                    {
                        var originalMeter = updatedMeters.Find(x => (x.meterIndex == item.meterIndex));
                        if (originalMeter != null)
                        {
                            var n = new PtResult(originalMeter);
                            n.txIndex = i;
                            n.txName = txName;
                            newResults.Add(n);
                            this.ModelWasAlteredInSpreadsheet = true;
                        }
                        else
                        {
                            newResults.Add(item);
                        }
                    }
                }
                SavePtResultsToFileForTx(newResults, txName);
            }
            if (addedPts.Count > 0)
            {
                this.ModelWasAlteredInSpreadsheet = true;
            }
        }

        /// <summary>
        /// Works in the reverse direction from updateRawPts. The edited results are saved for
        /// txName first, then the raw file is rebuilt from its old contents by dropping deleted
        /// meters, substituting updated results and appending added ones at the end. If the raw
        /// file cannot be read, it is left untouched.
        /// </summary>
        internal void updateResultsForTx(string txName, List<PtResult> updatedPts, List<PtResult> addedPts, List<PtResult> deletedPts, List<PtResult> allOriginalPts, List<PtResult> allCurrentPts)
        {
            this.UpdateCaching(updatedPts, deletedPts, allOriginalPts);
            SavePtResultsToFileForTx(allCurrentPts, txName);
            List<MeterPt> rawPts;
            var success = getRawPtsFromFile(out rawPts);
            if (success)
            {
                var refreshedRawPts = new List<MeterPt>();
                foreach (var item in rawPts)
                {
                    if (deletedPts.Find(x => x.meterIndex == item.meterIndex) == null)
                    {
                        PtResult updatedResult;
                        if ((updatedResult = updatedPts.Find(x => x.meterIndex == item.meterIndex)) != null)
                        {
                            refreshedRawPts.Add(updatedResult); // use updated result
                        }
                        else
                        {
                            refreshedRawPts.Add(item);
                        }
                    }
                }
                refreshedRawPts.AddRange(addedPts);
                // The backup is taken right before the overwrite, so it holds the raw file as it
                // was before these edits.
                CreateMeterPoints.MoveFileToBakup(getRawPointsFilePath());
                saveRawPtsToFile(refreshedRawPts);
            }
        }

        /// <summary>
        /// Promotes the points that Run just assigned. Points whose parentIndex is 0 stay isolated;
        /// the rest are accepted while their transmitter's counter is under MetersPerRouterLimit.
        /// With a limit of 50 and a transmitter at 49, the first of two such points is accepted and
        /// the second stays isolated. The return value counts every point that had a parent,
        /// accepted or not.
        /// </summary>
        internal int Bump(int runN, List<ReportPt> theReport, int MetersPerRouterLimit)
        {
            int runs = 0;
            List<PtResult> remainingPts = new List<PtResult>();
            ConnectedPts = new List<PtResult>();
            foreach (PtResult p in IsolatedPts)
            {
                if (p.parentIndex == 0)
                {
                    remainingPts.Add(p);
                    continue;
                }
                runs++;
                // Counts are kept per transmitter index, which Run copied from the parent, so the
                // limit applies across all generations under one transmitter.
                if (meters_per_router[p.getTxIndex()] < MetersPerRouterLimit)
                {
                    ConnectedPts.Add(p);
                    meters_per_router[p.getTxIndex()]++;
                }
                else
                {
                    remainingPts.Add(p);
                }
            }
            IsolatedPts = remainingPts;
            // With runN 0, or when nothing was accepted, the accepted points are neither reported
            // nor layered into MasterConnectorList, although they have already left IsolatedPts
            // and been counted.
            if ((runN == 0) || (ConnectedPts.Count == 0))
            {
                return runs;
            }
            foreach (PtResult p in ConnectedPts)
            {
                var rp = new ReportPt(p);
                theReport.Add(rp);
            }
            AddToMasterList(ConnectedPts);
            return runs;
        }

        /// <summary>
        /// Re-runs the direct-connection check on the remaining isolated points. ConnectedPts is
        /// rebuilt from every layer, the derived values are refreshed, and each isolated point is
        /// classified as in InitRun. New direct connections get hop 0, are reported and join layer
        /// 0; the returned text is fixed.
        /// </summary>
        internal string BackboneReInit(bool[] TxSelected, List<ReportPt> report)
        {
            var mp = this.meterTypes;
            var newlyConnected = new List<PtResult>();

            // erase the connected list
            ConnectedPts = new List<PtResult>();
            foreach (var mi in MasterConnectorList)
            {
                foreach (var pt in mi)
                {
                    ConnectedPts.Add(pt);
                }
            }

            // Placed after ConnectedPts is rebuilt and before the loop, because the loop compares
            // against the hedge that updatePriorCalc sets.
            updatePriorCalc();
            var stillIsolated = new List<PtResult>();
            foreach (PtResult p in IsolatedPts)
            {
                // NaN fails every comparison, so without this check a point with no signal would
                // pass the sensitivity test below and be treated as connected.
                if (double.IsNaN(p.RSSI))
                {
                    stillIsolated.Add(p);
                    continue;
                }
                // A point connects only with RSSI at least sensitivity plus hedge: with
                // sensitivity -100 and hedge 3 it needs -97 or better.
                if (p.RSSI < p.getSensitivity(mp) + this.getHedge())
                {
                    stillIsolated.Add(p);
                    continue;
                }
                // A strong point whose transmitter is not selected goes to PassivePts and is left
                // out of routing.
                if (TxSelected[p.getTxIndex()])
                {
                    newlyConnected.Add(p);
                    ConnectedPts.Add(p);
                    meters_per_router[p.getTxIndex()]++;
                    continue;
                }
                PassivePts.Add(p);
            }
            // IsolatedPts is kept in PtResult's default order after the rebuild, as InitRun does.
            stillIsolated.Sort();
            IsolatedPts = stillIsolated;

            foreach (PtResult p in newlyConnected)
            {
                p.hops = 0;
                var rp = new ReportPt(p);
                report.Add(rp);
            }
            AddToMasterList(newlyConnected);
            return "done bump";
        }

        /// <summary>
        /// The first pass adds layers before any insertion, so every point's hops is a valid index
        /// in the second pass. Points reach here with hops equal to their parent's plus one, so one
        /// new layer covers a generation: with layers 0 and 1 and three points at hop 2, the first
        /// point adds layer 2 and the others find it present.
        /// </summary>
        private void AddToMasterList(List<PtResult> pts)
        {
            foreach (PtResult p in pts)
            {
                if (p.hops >= MasterConnectorList.Count)
                {
                    MasterConnectorList.Add(new List<PtResult>());
                }
            }
            foreach (PtResult p in pts)
            {
                MasterConnectorList[p.hops].Add(p);
            }
        }

        /// <summary>
        /// Sums over all layers. This differs from getNumConnected once Bump has narrowed
        /// ConnectedPts to the newest generation.
        /// </summary>
        internal int getConnectedTotal()
        {
            int total = 0;
            foreach (var item in MasterConnectorList)
            {
                total += item.Count;
            }
            return total;
        }

        /// <summary>
        /// Applies the meter type's antenna gain and location loss: gain 2 and loss 5 move an RSSI
        /// of -90 to -93.
        /// </summary>
        internal void RSSIMeterTypeAdjust(ref ReportPt rp)
        {
            MeterType mt = meterTypes.Types[rp.meterTypeID];
            rp.rssi += mt.antenna_gain - mt.antenna_location_loss;
        }

        /// <summary>
        /// Applies the same adjustment to a value read from the mxx data: -88 with gain 3 and loss
        /// 1 is stored as -86.
        /// </summary>
        internal void SetResultPtFromMxxValue(PtResult ptR, double valu)
        {
            MeterType mt = meterTypes.Types[ptR.meterTypeID];
            ptR.SetRSSI(valu + mt.antenna_gain - mt.antenna_location_loss);
        }

        /// <summary>
        /// Deletes every stored result location. Each step has its own try block, so a missing or
        /// locked folder does not stop the rest. The next index is reset because the files it was
        /// derived from are gone. The links and nodes getters create their folders when missing, so
        /// those two deletions always find a target.
        /// </summary>
        internal void ClearAllResults()
        {
            var scalableMeshDir = SetupScalableMesh.GetScalableMeshDirectory();
            try
            {
                Directory.Delete(scalableMeshDir, true);
            }
            catch (Exception)
            {
            }
            nextAvailableIndex = -1;
            var activeLinksDir = getActiveLinksDirectory();
            try
            {
                Directory.Delete(activeLinksDir, true);
            }
            catch (Exception)
            {
            }
            var activeNodesDir = getActiveNodesDirectory();
            try
            {
                Directory.Delete(activeNodesDir, true);
            }
            catch (Exception)
            {
            }
            var sortPath = ScalableMesh.getSortFilePath();
            try
            {
                File.Delete(sortPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Picks the first file returned by getMxxFiles, sets it as the current path (which reloads
        /// the header) and returns the expanded path; no files gives "". Directory.GetFiles does
        /// not promise any order, so which file counts as first depends on the file system.
        /// </summary>
        internal string getInitialMxxfile()
        {
            var mxxList = getMxxFiles();
            var count = mxxList.Length;
            if (count > 0)
            {
                setMxxPath(mxxList[0]);
                return getMxxPath();
            }
            return "";
        }

        /// <summary>
        /// Only *.mxx files directly inside the project's mxx folder count; Directory.GetFiles
        /// throws if that folder does not exist.
        /// </summary>
        internal static string[] getMxxFiles()
        {
            string mxxDir = DataPath.GetProjectDir() + @"\mxx";
            return Directory.GetFiles(mxxDir, "*.mxx", SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// Returns true at once when a header is already loaded. Otherwise Reset is tried with the
        /// current path; if that finds no usable header, the first mxx file in the project is
        /// selected and Reset is tried again. Each Reset also empties the run lists.
        /// </summary>
        internal bool CanInitMxx()
        {
            if (getMxxHeader() == null)
            {
                if (!Reset())
                {
                    getInitialMxxfile();
                    return Reset();
                }
            }
            return true;
        }

        /// <summary>
        /// Linear search of the built transmitter list that returns the first match by sector name,
        /// or null. theTxDataList must already exist.
        /// </summary>
        internal TransmitterData GetTransmitterDataForSectorNamed(string txx)
        {
            foreach (var itm in theTxDataList)
            {
                if (itm.sectorName == txx)
                {
                    return itm;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the transmitter list when it is missing or forced. Regular transmitters come
        /// from the selected group or from the mxx header's sector names, installed-network
        /// transmitters are appended after them and flagged IsInstalled, and the "Invalid"
        /// placeholder goes first. The list is registered with TransmitterLookup and then compared
        /// with the previous snapshot.
        /// </summary>
        internal void InitTxDataList(bool force = false)
        {
            if (theTxDataList == null || force)
            {
                List<TM> trxs = null;
                if (!UsingMxxFiles)
                {
                    SetupTxGroupToUse(selectedTxGroup);
                    trxs = TransmitterLookup.MakeTxListForGroupNames(GetTxGroupForSetupNames());
                }
                else
                {
                    trxs = TransmitterLookup.MakeTxListForGroupNames(GetSectorNamesForSelectedMXX());
                }

                var installedTxs = new List<TM>();
                // When we have installed points we need to append the special installed txs
                if (installedNetworkParameters.UsingPreexistingPts)
                {
                    // Installed-network sectors come from installedNetworkParameters.GroupName,
                    // independent of the regular source.
                    List<string> ll = TransmitterLookup.GetActiveSectorListForGroup(installedNetworkParameters.GroupName);
                    installedTxs = TransmitterLookup.MakeTxListForGroupNames(ll);
                    foreach (var item in installedTxs)
                    {
                        item.IsInstalled = true;
                    }
                }
                var transmitterData = new List<TM>();
                if (installedTxs.Count > 0 || trxs.Count > 0)
                {
                    transmitterData.AddRange(trxs);
                    transmitterData.AddRange(installedTxs);
                }
                this.theTxDataList = new List<TM>();
                this.theTxDataList.Add(new TM("Invalid"));
                this.theTxDataList.AddRange(transmitterData);

                TransmitterLookup.SetupTransmitterList(this.theTxDataList);
                validateTxGroups();
            }
        }

        /// <summary>
        /// Compares the last snapshot with the new list by sector name. A transmitter that was
        /// installed before and is now missing or no longer installed empties the installed points;
        /// otherwise any index change reindexes them. A missing regular transmitter clears all
        /// results. The snapshot is then replaced by the current list; with no earlier snapshot,
        /// nothing is checked.
        /// </summary>
        private void validateTxGroups()
        {
            bool indexesChanged = false;
            bool newPtsInstalled = false;
            bool txsDropped = false;
            if (this.txEssentials != null)
            {
                foreach (var txEssential in this.txEssentials)
                {
                    var item = this.theTxDataList.Find(x => x.sectorName == txEssential.SectorName);
                    if (item != null)
                    {
                        if (item.index != txEssential.Index)
                        {
                            indexesChanged = true;
                        }
                        if (!item.IsInstalled && txEssential.IsInstalled)
                        {
                            newPtsInstalled = true;
                        }
                    }
                    else
                    {
                        if (txEssential.IsInstalled)
                        {
                            newPtsInstalled = true;
                        }
                        else
                        {
                            txsDropped = true;
                        }
                    }
                }
            }
            else
            {
                this.txEssentials = new List<TxEssentialData>();
            }
            if (newPtsInstalled)
            {
                // SetInstalledPts with an empty list also saves it, so the installed points file
                // on disk is emptied as well.
                this.SetInstalledPts(new List<InstalledMeterPt>());
            }
            else if (indexesChanged)
            {
                this.reindexTxForInstalledPts();
            }
            if (txsDropped)
            {
                this.ClearAllResults();
            }
            this.txEssentials.Clear();
            foreach (var item in this.theTxDataList)
            {
                var t = new TxEssentialData(item.sectorName, item.index, item.IsInstalled);
                this.txEssentials.Add(t);
            }
        }

        /// <summary>
        /// Returns the sector names of the mxx header's transmitters in header order; the
        /// Transmitters collection is read with indexes 1 to Count. A missing header triggers
        /// Reset, which also empties the run lists, and a header that still cannot be loaded gives
        /// an empty list.
        /// </summary>
        internal List<string> GetSectorNamesForSelectedMXX()
        {
            if (getMxxHeader() == null)
                Reset();
            var slis = new List<string>();
            MxxHeader mxxHeader = getMxxHeader();
            if (mxxHeader != null)
            {
                Transmitters tx = mxxHeader.Transmitters;
                for (int iTx = 1; iTx <= tx.Count; ++iTx)
                {
                    slis.Add(tx[iTx].TxName);
                }
            }
            return slis;
        }

        /// <summary>
        /// Returns a lazily built list whose position 0 is the placeholder, so callers that need
        /// real transmitters start at 1 or subtract one from Count.
        /// </summary>
        internal IReadOnlyList<TM> GetTransmitters()
        {
            if (theTxDataList == null)
                InitTxDataList();
            return (theTxDataList);
        }

        /// <summary>
        /// Keeps the placeholder first so position 0 still means invalid, then lists only installed
        /// transmitters packed from position 1, so positions here need not equal transmitter
        /// indexes.
        /// </summary>
        internal List<TM> GetInstalledTransmitters()
        {
            if (theTxDataList == null)
            {
                InitTxDataList();
            }
            var installedTxs = new List<TM>();
            if (theTxDataList.Count > 0)
            {
                installedTxs.Add(theTxDataList[0]);
                for (var i = 1; i < theTxDataList.Count; i++)
                {
                    var item = theTxDataList[i];
                    if (item.IsInstalled)
                    {
                        installedTxs.Add(item);
                    }
                }
            }
            return installedTxs;
        }

        /// <summary>
        /// Includes the placeholder, so each entry sits at the same position as in GetTransmitters.
        /// </summary>
        internal List<LatLongLabelPt> GetTransmittersAsLatLongLabelPts()
        {
            var items = GetTransmitters();
            var pts = new List<LatLongLabelPt>(items.Count);
            foreach (var item in items)
            {
                pts.Add(new LatLongLabelPt(item.latLong, item.sectorName));
            }
            return pts;
        }

        /// <summary>
        /// Keeps the same alignment; FindTX2MeterGraphElementsForReport indexes this list directly
        /// with transmitter numbers from the mxx data.
        /// </summary>
        internal List<LatLongPt> GetTransmittersAsLatLongPts()
        {
            var items = GetTransmitters();
            var pts = new List<LatLongPt>(items.Count);
            foreach (var item in items)
            {
                pts.Add(item.latLong);
            }
            return pts;
        }

        /// <summary>
        /// Position-based lookup into the transmitter list; an index at or beyond Count gives "".
        /// </summary>
        internal string getTxIDFromIndex(int txIndex)
        {
            var items = GetTransmitters();
            if (txIndex < items.Count)
                return items[txIndex].sectorName;
            return "";
        }

        /// <summary>
        /// Meaningful only after CreateSortFileDictionaries has filled the map; an unknown meter
        /// gives false and a router count of 0.
        /// </summary>
        internal bool getRouterCountForMeterId(int meterId, out int routerCount)
        {
            var found = meterIdToRouterCount.TryGetValue(meterId, out routerCount);
            return found;
        }

        /// <summary>
        /// Rebuilds both maps from the sort file. With locking on, each lock replaces the sorted
        /// transmitter for its meter, while router counts keep the sorted values.
        /// </summary>
        internal void CreateSortFileDictionaries()
        {
            var sorts = ScalableMesh.GetSortEssentials();
            this.meterIdToTx = new Dictionary<int, int>(sorts.Count);
            this.meterIdToRouterCount = new Dictionary<int, int>(sorts.Count);
            foreach (var item in sorts)
            {
                this.meterIdToTx[item.meterIndex] = item.assignedTx;
                this.meterIdToRouterCount[item.meterIndex] = item.routerCount;
            }
            if (this.scalableMeshData.useLocking)
            {
                var a = MeterLockEditor.GetLocksAsMeterIndexToTxID(this);
                foreach (var kvp in a)
                {
                    this.meterIdToTx[kvp.Key] = kvp.Value;
                }
            }
        }

        /// <summary>
        /// Rebuilds only the transmitter map the same way and returns the field itself, so changes
        /// made by the caller show up in the model; meterIdToRouterCount is left as it was.
        /// </summary>
        internal Dictionary<int, int> GetSortDictionary()
        {
            var sorts = ScalableMesh.GetSortEssentials();
            this.meterIdToTx = new Dictionary<int, int>(sorts.Count);
            foreach (var item in sorts)
            {
                this.meterIdToTx[item.meterIndex] = item.assignedTx;
            }
            if (this.scalableMeshData.useLocking)
            {
                var a = MeterLockEditor.GetLocksAsMeterIndexToTxID(this);
                foreach (var kvp in a)
                {
                    this.meterIdToTx[kvp.Key] = kvp.Value;
                }
            }
            return (this.meterIdToTx);
        }

        /// <summary>
        /// Longitude differences shrink by the cosine of latitude. At 60 degrees cosCenterLat is
        /// 0.5, so a degree of longitude counts as half a degree of latitude in every approximate
        /// distance.
        /// </summary>
        internal void SetCenter(LatLongPt center)
        {
            centerPt = center;
            cosCenterLat = Math.Cos(centerPt.latitude * DEG_TO_RADIAN);
        }

        /// <summary>
        /// Uses the centre of the bounding box filled by getBoundsFromFile: bounds of 30 to 32 and
        /// -98 to -96 give a centre at 31, -97.
        /// </summary>
        internal void SetCenterFromBounds()
        {
            centerPt = new LatLongPt(0.5 * (latMin + latMax), 0.5 * (lngMin + lngMax));
            cosCenterLat = Math.Cos(centerPt.latitude * DEG_TO_RADIAN);
        }

        /// <summary>
        /// Returns the squared flat-earth distance in km, using one cosine for the whole area;
        /// callers compare it with squared limits to avoid a square root. For points 0.01 degree
        /// apart on both axes, with cosCenterLat 0.5 and 111 km per degree, dLat is 1.11 and dLon
        /// 0.555, so the result is about 1.54, which is about 1.24 km.
        /// </summary>
        internal double kmDist2Approx(LatLongPt p1, LatLongPt p2)
        {
            double dLat = (p1.latitude - p2.latitude) * KM_PER_DEGREE;
            double dLon = (p1.longitude - p2.longitude) * KM_PER_DEGREE * cosCenterLat;

            return dLat * dLat + dLon * dLon;
        }

        internal double GetApproxKM_Distance(LatLongPt p1, LatLongPt p2)
        {
            var d2 = kmDist2Approx(p1, p2);
            return Math.Sqrt(d2);
        }

        /// <summary>
        /// Computes 20·log10(km) + 20·logfreq + 32.45. With km 2 and logfreq 2.954 this is 6.02 +
        /// 59.08 + 32.45 ≈ 97.55. logfreq must already be set by updatePriorCalc, and km 0 yields
        /// negative infinity from Math.Log10.
        /// </summary>
        internal double PathLossFromKM(double km)
        {
            return 20.0 * Math.Log10(km) + 20.0 * logfreq + 32.45;
        }

        /// <summary>
        /// Removes only the top-level files of the AML folder, leaving its subfolders, or creates
        /// the folder when it is missing.
        /// </summary>
        internal void PrepareReportDirectory()
        {
            string pathString = DataPath.GetProjectDir() + "\\AML";

            if (Directory.Exists(pathString))
            {
                String[] ss = Directory.GetFiles(pathString);
                foreach (var s in ss)
                {
                    File.Delete(s);
                }

            }
            else
            {
                Directory.CreateDirectory(pathString);
            }
        }

        /// <summary>
        /// Runs the first generation. The run state is reset, then every point is classed as
        /// isolated (no signal, or below sensitivity plus hedge), connected (its transmitter is
        /// selected) or passive. Connected points become hop-0 report entries and layer 0. The
        /// returned text gives the connected share: 150 of 600 produces " Percent directly
        /// connected: 25 of 600".
        /// </summary>
        internal string InitRun(List<PtResult> pts, List<ReportPt> report,
                                        bool[] TxSelected)
        {
            var mp = this.meterTypes;

            // Runs before Reset and the loop so the hedge used in the threshold is current. Reset
            // then rebuilds the lists and, when its source is found, a zeroed meters_per_router
            // for the counts below.
            updatePriorCalc();

            report.Clear();
            Reset();
            foreach (PtResult p in pts)
            {
                // Checked first because NaN makes the sensitivity comparison false, which would
                // otherwise let a point with no signal through.
                if (double.IsNaN(p.RSSI))
                {
                    IsolatedPts.Add(p);
                    continue;
                }
                // has a good signal
                if (p.RSSI < p.getSensitivity(mp) + this.getHedge())
                {
                    IsolatedPts.Add(p);
                    continue;
                }
                // it is good if we include it
                if (TxSelected[p.getTxIndex()])
                {
                    // TxSelected is indexed by transmitter index, so it needs an entry for every
                    // index any point carries, slot 0 included.
                    ConnectedPts.Add(p);
                    meters_per_router[p.getTxIndex()]++;
                    continue;
                }
                else
                {
                    PassivePts.Add(p);
                }
            }
            // Sorted into PtResult's default order; Run walks this list in that order.
            IsolatedPts.Sort();

            double den = (double)ConnectedPts.Count;
            // The share is taken over all input points, so isolated and passive points both lower
            // it.
            double relPer = den / pts.Count;
            foreach (PtResult p in ConnectedPts)
            {
                p.hops = 0;
                var rp = new ReportPt(p);
                report.Add(rp);
            }
            AddToMasterList(ConnectedPts);
            return (" Percent directly connected: " + string.Format("{0:#.##}", 100.0 * relPer) +
                " of " + pts.Count.ToString());
        }

        /// <summary>
        /// Runs one step driven by the precomputed pairs in basicMeshCalc instead of geometry. For
        /// each isolated point, pairs firstPair..lastPair of its offset id are scanned; a pair
        /// counts when its tail is a connected point, and the best candidate by signal or by load
        /// becomes the parent. Points stay in IsolatedPts and counters are not raised here; Bump
        /// does both.
        /// </summary>
        internal List<PtLink> RunBasicMeshCalculationStep(int generation, bool[] TxSelected, bool isBalanced)
        {
            // Maps each offset meter id to its position in ConnectedPts; Dictionary.Add throws if
            // two connected points share a meter index.
            var ptCheckerArray = new Dictionary<int, int>();
            for (int k = 0; k < ConnectedPts.Count; k++)
            {
                var p = ConnectedPts[k];
                ptCheckerArray.Add(p.getMeterIndex() + this.basicMeshCalc.meterOffset, k);
            }

            // fill in the IsolatedPts vals
            var arrayMax = this.basicMeshCalc.allPairs.Count;
            foreach (PtResult p in IsolatedPts)
            {
                int meterID = this.basicMeshCalc.meterOffset + p.getMeterIndex();

                var allBestRouters = new List<SolutionSet>();
                // firstPair and lastPair are indexed by offset meter id, so they must be sized for
                // the largest offset id of any isolated point.
                for (int k = this.basicMeshCalc.firstPair[meterID]; k <= this.basicMeshCalc.lastPair[meterID]; k++)
                {
                    // Positions outside allPairs are skipped, so a range such as -1..-1 adds
                    // nothing.
                    if (k < 0 || k >= arrayMax) { continue; }

                    int tail = basicMeshCalc.allPairs[k].tail;
                    if (!ptCheckerArray.ContainsKey(tail)) { continue; }
                    int ptOffset = ptCheckerArray[tail];
                    var potentialRouter = ConnectedPts[ptOffset];

                    // Each candidate records how many meters its transmitter already has, so the
                    // balanced choice can weigh load.
                    var numMetersAlreadyAssignedToRouter = meters_per_router[potentialRouter.getTxIndex()];
                    var power = basicMeshCalc.allPairs[k].getPower();
                    allBestRouters.Add(new SolutionSet(potentialRouter, power, numMetersAlreadyAssignedToRouter));
                }
                if (allBestRouters.Count > 0)
                {
                    SolutionSet bestRouter = null;
                    if (isBalanced)
                        bestRouter = SolutionSet.getLeastBusyRouter(allBestRouters);
                    else
                        bestRouter = SolutionSet.getBestSignal(allBestRouters);

                    // The point inherits the parent's meter index as parent, the parent's worst
                    // signal and transmitter, and the parent's hop count plus one (a hop-0 parent
                    // makes this hop 1). The link joins the shared list returned to the caller.
                    p.parentIndex = bestRouter.pt.getMeterIndex();
                    p.WorstSignal = bestRouter.pt.getWorstSignal();
                    p.SetRSSI(bestRouter.theSignal);
                    p.SetTxIndex(bestRouter.pt.getTxIndex());
                    p.hops = bestRouter.pt.hops + 1;
                    links.Add(new PtLink(bestRouter.pt, p, p.hops));
                }
            }
            return links;
        }

        /// <summary>
        /// Accumulates links from every generation since the last Reset; both run steps return this
        /// same list.
        /// </summary>
        List<PtLink> links = new List<PtLink>();

        /// <summary>
        /// Runs one generation of the geometric search. For each isolated point it scans connected
        /// points in a latitude band, keeps those within the distance threshold whose propagated
        /// margin beats the hedge, and picks a parent by load or by signal, updating the point as
        /// RunBasicMeshCalculationStep does. When precomputed pairs are present, that step is used
        /// instead.
        /// </summary>
        internal List<PtLink> Run(ManagedPropagation managedPropagation, int generation, bool[] TxSelected, bool isBalanced)
        {
            // Refreshes MAX_DELTA_LAT and the hedge used by the band and margin tests below.
            updatePriorCalc();

            DistanceThreshold distanceThreshold = new DistanceThreshold(cosCenterLat, this.MAX_METER_METER_DISTANCE);

            if ((this.basicMeshCalc.allPairs != null) && (this.basicMeshCalc.allPairs.Count > 0))
            {
                return RunBasicMeshCalculationStep(generation, TxSelected, isBalanced);
            }

            // The window logic below treats ConnectedPts as ordered by ascending latitude after
            // this sort, and leaves the band when a point lies above it.
            ConnectedPts.Sort();
            // ic carries over between isolated points. It ends at the last connected position
            // found below a band, so the next scan starts there rather than at 0.
            int ic = 0;

            // step through the previously isolated points
            foreach (PtResult p in IsolatedPts)
            {
                double curLat = p.latitude;

                var connectionCandidates = new List<SolutionSet>();
                for (int i = ic; i < ConnectedPts.Count; i++)
                {
                    PtResult test = ConnectedPts[i];
                    if (test.latitude > curLat - MAX_DELTA_LAT)
                    {
                        // Once a point lies past the band's upper edge, later ones in the latitude
                        // order do too, so the scan stops.
                        if (test.latitude > curLat + MAX_DELTA_LAT) break;

                        // The geometric distance test runs before the propagation call, so only
                        // points within range are propagated.
                        if (distanceThreshold.ArePointsCloseEnough(p, test))
                        {
                            // now check the signal strength
                            double rssi = double.MinValue;
                            double margin;
                            managedPropagation.getCNXAndMarginAndSignal(test, p, out rssi, out margin);

                            // The margin must be strictly above the hedge; a margin equal to it is
                            // rejected.
                            if (margin > this.getHedge())
                            {
                                var numAssignedToRouter = meters_per_router[test.getTxIndex()];
                                var ss = new SolutionSet(test, rssi, numAssignedToRouter);
                                connectionCandidates.Add(ss);
                            }
                        }
                    }
                    else
                    {
                        ic = i;
                    }
                }
                // if it can connect, add it
                if (connectionCandidates.Count > 0)
                {
                    // getLeastBusyRouter is used when balancing and getBestSignal otherwise; each
                    // candidate carries its signal and its transmitter's meter count.
                    SolutionSet bestRouter = null;
                    if (isBalanced)
                        bestRouter = SolutionSet.getLeastBusyRouter(connectionCandidates);
                    else
                        bestRouter = SolutionSet.getBestSignal(connectionCandidates);

                    p.parentIndex = bestRouter.pt.getMeterIndex();
                    p.WorstSignal = bestRouter.pt.getWorstSignal();
                    p.SetRSSI(bestRouter.theSignal);
                    p.SetTxIndex(bestRouter.pt.getTxIndex());
                    p.hops = bestRouter.pt.hops + 1;
                    links.Add(new PtLink(bestRouter.pt, p, p.hops));
                }
            }

            return links;
        }

        /// <summary>
        /// Running maximum over both ids; passed by ref so the caller's variable holds the result.
        /// </summary>
        internal void SetMaxID(ref int maxId, int i, int j)
        {
            if (i > maxId) maxId = i;
            if (j > maxId) maxId = j;
        }

        /// <summary>
        /// Running maximum of accepted link lengths, kept through the caller's ref variable.
        /// </summary>
        internal void SetMaxLinkDistance(ref double maxGoodLink, double x)
        {
            if (x > maxGoodLink) maxGoodLink = x;
        }

        // the end result are element pairs that need propagation applied
        internal void FindMeter2MeterGraphElementsCulled(int meterOffset, ref EdgeList edgeList, List<PtResult> theResults,
            out double maxLinkD, out int propCount, ref int maxID, int nodeCutOff, bool doCull)
        {
            // Builds meter-to-meter edges for points that are close enough and have enough margin,
            // with optional culling. Without culling, each pair is tested once, with j starting at
            // i + 1; with culling, the band scan starts at ic and a point's neighbours are sampled
            // when there are more than nodeCutOff. Edge ids add meterOffset to the meter index,
            // maxID tracks the largest id, propCount counts created edges and maxLinkD is the
            // longest accepted link.
            DistanceThreshold distanceThreshold = new DistanceThreshold(cosCenterLat, this.MAX_METER_METER_DISTANCE);
            propCount = 0;
            double maxReasonableLength = 0.0;

            // Sorted into PtResult's default order, which the latitude band logic below relies on.
            theResults.Sort();
            var neighbors = new List<int>();
            int ic = 0;

            for (int i = 0; i < theResults.Count; i++)
            {
                // examining test
                var test = theResults[i];
                double curLat = test.latitude;

                int jstart = i + 1;
                if (doCull)
                {
                    // With culling, the scan restarts from ic, the last position found below an
                    // earlier band, rather than just after i.
                    jstart = ic;
                }
                for (int j = jstart; j < theResults.Count; j++)
                {
                    // examining candidate
                    PtResult candidate = theResults[j];
                    if (candidate.latitude > curLat - MAX_DELTA_LAT)
                    {
                        if (candidate.latitude > curLat + MAX_DELTA_LAT) { break; }

                        if (distanceThreshold.ArePointsCloseEnough(test, candidate))
                        {
                            neighbors.Add(j);
                        }
                    }
                    else
                    {
                        ic = j;
                    }
                }

                // Edges are made only when the band holds at least two neighbours.
                if (neighbors.Count > 1)
                {
                    int edgeCreationCount = 0;

                    // All neighbours are tested when culling is off or there are no more
                    // neighbours than nodeCutOff; otherwise the strided sampling below runs.
                    var configurationSatisfied = (!doCull) || (!(nodeCutOff < neighbors.Count));
                    if (configurationSatisfied)
                    {
                        foreach (var k in neighbors)
                        {
                            var candidate = theResults[k];
                            double dist;
                            double margin = propagate.getMarginAndDistance(test, candidate, this, out dist);
                            if (margin > this.getHedge())
                            {
                                SetMaxLinkDistance(ref maxReasonableLength, dist);

                                int i1 = meterOffset + test.getMeterIndex();
                                int i2 = meterOffset + candidate.getMeterIndex();

                                SetMaxID(ref maxID, i1, i2);

                                edgeList.addEdge(i1, i2);
                                edgeCreationCount++;
                            }
                        }
                        propCount += edgeCreationCount;
                    }
                    else
                    {
                        // Sets the sampling stride. With nodeCutOff 10 and 40 neighbours,
                        // runsPerNeighbor is 0.25 and the stride is int(0.75 / 0.25) = 3, so the
                        // first pass tries positions 0, 3, 6 … 39. Later passes start at 1 and
                        // then 2, and run only while fewer than 10 edges exist. The stride is at
                        // least 1.
                        var runsPerNeighbor = ((double)nodeCutOff) / neighbors.Count;
                        var neighborStepSkip = Math.Max(1, (int)(0.75 / runsPerNeighbor));
                        bool limitReached = false;
                        for (int k = 0; k < neighborStepSkip && !limitReached; k++)
                        {
                            var m = k;
                            while (m < neighbors.Count)
                            {
                                var nextNeighborIndex = neighbors[m];
                                var candidate = theResults[nextNeighborIndex];
                                double dist;
                                double margin = propagate.getMarginAndDistance(test, candidate, this, out dist);
                                if (margin > this.getHedge())
                                {
                                    SetMaxLinkDistance(ref maxReasonableLength, dist);

                                    int i1 = meterOffset + test.getMeterIndex();
                                    int i2 = meterOffset + candidate.getMeterIndex();

                                    SetMaxID(ref maxID, i1, i2);

                                    edgeList.addEdge(i1, i2);
                                    edgeCreationCount++;
                                    // Stops this point's sampling once nodeCutOff edges exist; the
                                    // outer pass loop sees limitReached and ends too.
                                    if (edgeCreationCount >= nodeCutOff)
                                    {
                                        limitReached = true;
                                        break;
                                    }
                                }
                                m = m + neighborStepSkip;
                            }
                        }
                        propCount += edgeCreationCount;
                    }
                }
                // The neighbour list is reused across points, so it is cleared after each one.
                neighbors.Clear();
            }

            maxLinkD = maxReasonableLength;
        }

        // stage 1 graph edges for the report calc
        // the end result are element pairs that need propagation applied
        internal bool FindAllMeter2MeterGraphElementsForReport(
            ManagedPropagation managedPropagation,
            int meterOffset, ref List<Edgez> meterEdges,
            List<PtResult> theResults, out double maxLinkD, out int propCount, ref int maxID, AntennaPatternUser apu,
            ref ProgressBarDlg theProgressBarDlg,
            propCalcMode pcm,
            SortedDictionary<int, bool> zeroHopMeters)
        {
            // Builds the report-stage meter-to-meter edges. Each point is paired with later points
            // in its latitude band and distance limit whose meter types are allowed together under
            // pcm, and an edge is kept when the propagated margin plus any antenna-pattern
            // correction reaches the hedge. Progress is checked every 100 points; a cancel or any
            // exception ends with false and maxLinkD 0.
            bool ok = true;
            DistanceThreshold distanceThreshold = new DistanceThreshold(cosCenterLat, this.MAX_METER_METER_DISTANCE);
            propCount = 0;
            double maxReasonableLength = 0.0;

            int maxID2;
            // will be indexed 0, 1, ..., maxID2 so there will be maxId2+1 entries
            bool[,] metersInvolved = setup2dMeterArray(pcm, out maxID2);

            double maxRadiusForThisCalc = MAX_METER_METER_DISTANCE;
            // In a repeater pass the radius comes from pcm and the distance threshold is rebuilt
            // with it.
            if (pcm.DoingRepeaterPass())
            {
                maxRadiusForThisCalc = pcm.getMaxRangeRR();
                distanceThreshold = new DistanceThreshold(cosCenterLat, maxRadiusForThisCalc);
            }
            // Half-width of the latitude band, with no 1.01 slack: a 3 km radius at 111 km per
            // degree gives about 0.027 degrees.
            double friendlyMaxDelta = maxRadiusForThisCalc / KM_PER_DEGREE;

            theResults.Sort();

            for (int i = 0; i < theResults.Count; i++)
            {
                var n = i % 100;
                // Progress and cancel are checked on points 0, 100, 200 and so on.
                var doUpdate = (n == 0);
                if (doUpdate)
                {
                    if (theProgressBarDlg.UpdateUserProgress(i, theResults.Count))
                    {
                        System.Windows.Forms.MessageBox.Show("Cancel Pressed - calculation aborted.");
                        maxLinkD = 0;
                        return false;
                    }
                }

                // examining test
                var test = theResults[i];
                var testType = test.meterTypeID;
                double curLat = test.latitude;

                var neighbors = new List<int>();
                int jstart = i + 1;
                for (int j = jstart; j < theResults.Count; j++)
                {
                    // examining candidate
                    PtResult candidate = theResults[j];
                    if (candidate.latitude > curLat - friendlyMaxDelta)
                    {
                        if (candidate.latitude > curLat + friendlyMaxDelta) { break; }

                        if (distanceThreshold.ArePointsCloseEnough(test, candidate))
                        {
                            neighbors.Add(j);
                        }
                    }
                }

                try
                {
                    if (neighbors.Count > 1)
                    {
                        int edgeCreationCount = 0;
                        foreach (var candIndex in neighbors)
                        {
                            var candidate = theResults[candIndex];
                            var candType = candidate.meterTypeID;
                            // Pairs of types not allowed together under pcm's mode are skipped
                            // before any propagation call.
                            if (!metersInvolved[testType, candType]) continue;

                            double margin = 0.0;
                            if (apu != null)
                            {
                                // Each end's antenna pattern is read at the bearing toward the
                                // other end: a bearing of 30 degrees uses 210 for the reverse, and
                                // 270 uses 90.
                                double bearing = Bearing.getBearing(test, candidate);
                                double m1 = apu.getCorrectionDB(testType, bearing, 0, 0);
                                double invBearing = (bearing + 180.0) % 360.0;
                                double m2 = apu.getCorrectionDB(candType, invBearing, 0, 0);
                                margin = m1 + m2;
                            }

                            // zeroHopMeters is supplied only for single-transmitter first passes;
                            // see BuildGraphEdgesForReport.
                            if (zeroHopMeters != null)
                            {
                                // edges between two zero hop meters are left out
                                var id1 = meterOffset + test.getMeterIndex();
                                var id2 = meterOffset + candidate.getMeterIndex();
                                var zeroOne = zeroHopMeters.ContainsKey(id1);
                                var zeroTwo = zeroHopMeters.ContainsKey(id2);
                                var bothEndsAreZeroHop = zeroOne && zeroTwo;

                                // Two meters that both reach the transmitter directly get no edge
                                // between them; if either end needs hops, the pair is evaluated.
                                if (!bothEndsAreZeroHop)
                                {
                                    double dist5;
                                    double margin5;
                                    managedPropagation.getCNXAndMarginAndSignal(test, candidate, out dist5, out margin5);
                                    // Accepted at or above the hedge, unlike the strict tests
                                    // elsewhere. The edge weight is the returned signal plus the
                                    // pattern correction.
                                    if (margin5 + margin >= this.getHedge())
                                    {
                                        meterEdges.Add(new Edgez(id1, id2, dist5 + margin, false));
                                        edgeCreationCount++;
                                    }
                                }
                            }
                            else
                            {
                                double dist5;
                                double margin5;
                                managedPropagation.getCNXAndMarginAndSignal(test, candidate, out dist5, out margin5);
                                if (margin5 + margin >= this.getHedge())
                                {
                                    var id1 = meterOffset + test.getMeterIndex();
                                    var id2 = meterOffset + candidate.getMeterIndex();
                                    meterEdges.Add(new Edgez(id1, id2, dist5 + margin, false));
                                    edgeCreationCount++;
                                }
                            }
                        }
                        // Counts edges created, not propagation calls.
                        propCount += edgeCreationCount;
                    }
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("failed to make matrix" + e.Message);
                    maxLinkD = 0;
                    return false;
                }
            }

            maxLinkD = maxReasonableLength;
            return ok;
        }

        /// <summary>
        /// Splits connected and passive points again by the current TxSelected. Each point from
        /// either list goes to ConnectedPts when its transmitter is selected and to PassivePts
        /// otherwise. Former connected points come first in each new list, and isolated points are
        /// untouched.
        /// </summary>
        internal void RealignPassivePts(bool[] TxSelected)
        {
            var newPassive = this.PassivePts;
            var connectedPts = this.ConnectedPts;
            PassivePts = new List<PtResult>();
            ConnectedPts = new List<PtResult>();

            // check formerly connected pts
            foreach (PtResult p in connectedPts)
            {
                // it is good if we include it
                if (TxSelected[p.getTxIndex()])
                {
                    ConnectedPts.Add(p);
                }
                else
                {
                    PassivePts.Add(p);
                }
            }
            foreach (PtResult p in newPassive)
            {
                if (TxSelected[p.getTxIndex()])
                {
                    ConnectedPts.Add(p);
                }
                else
                {
                    PassivePts.Add(p);
                }
            }
        }

        /// <summary>
        /// ext is a search pattern such as "*.txt", matched only in the folder itself.
        /// </summary>
        internal void ClearDirectoryOfExtension(string dirPath, string ext)
        {
            var fs = Directory.GetFiles(dirPath, ext);
            foreach (var f in fs)
            {
                File.Delete(f);
            }
        }

        /// <summary>
        /// Writes link reports into files binned by hundredths of a degree of the absolute
        /// longitude of each link's first point. Longitudes of -97.123 to -97.456 give bins 9712 to
        /// 9745 (34 bins), and a link at -97.300 goes to bin 18, written as links9730.txt. Old .txt
        /// files are removed first, so an empty list leaves the folder empty.
        /// </summary>
        internal void WriteLinkReportFiles(List<PtLink> theLinks)
        {
            var dirPath = getOpenLinksDirectory();
            ClearDirectoryOfExtension(dirPath, "*.txt");
            if (theLinks.Count == 0) return;
            // use the longitude to break the links into a bunch of files

            double minLong = double.PositiveInfinity;
            double maxLong = double.NegativeInfinity;
            foreach (var x in theLinks)
            {
                if (x.pt1.longitude > maxLong) maxLong = x.pt1.longitude;
                if (x.pt1.longitude < minLong) minLong = x.pt1.longitude;
            }

            // When the range touches or spans zero longitude, absolute values fold both sides
            // together, so the bins start at 0 and reach the larger magnitude.
            bool goingAcross = minLong * maxLong <= 0;

            var west = (int)(100 * Math.Abs(minLong));
            var east = (int)(100 * Math.Abs(maxLong));

            var leftSideBase = Math.Min(west, east);

            var rightSide = Math.Max(west, east);

            if (goingAcross)
            {
                leftSideBase = 0;
            }

            var numBins = rightSide - leftSideBase + 1;

            var pairs = new List<ReportLink>[numBins];
            for (int i = 0; i < numBins; i++)
            {
                pairs[i] = new List<ReportLink>();
            }

            foreach (var x in theLinks)
            {
                var wSide = (int)(100 * Math.Abs(x.pt1.longitude));
                var hops = x.pt2.hops;
                var rlx = new ReportLink(x.pt1, x.pt2, hops,
                                           x.pt1.getTxIndex(), x.pt2.RSSI, x.pt1.getMeterIndex().ToString());
                // Every link falls inside the bin range, since minLong and maxLong came from these
                // same points.
                pairs[wSide - leftSideBase].Add(rlx);
            }

            for (int i = 0; i < numBins; i++)
            {
                int isOK = pairs[i].Count;
                if (isOK == 0) continue;
                int ii = (int)(100 * Math.Abs(pairs[i][0].pt1.longitude));
                var path1 = dirPath + "\\links" + ii.ToString() + ".txt";
                string[] lines = new string[pairs[i].Count];
                int ip = 0;
                // Each bin is sorted by ReportLink's own ordering before it is written; a bin's
                // file name comes from its shared longitude bin, so it stays the same across runs.
                pairs[i].Sort();
                foreach (var item in pairs[i])
                {
                    lines[ip++] = item.ToReportString(this);
                }
                File.WriteAllLines(path1, lines);
            }
        }

        /// <summary>
        /// Returns the mean hop count per report entry: 10 entries totalling 25 hops give 2.5, and
        /// an empty report gives NaN from 0.0 / 0.
        /// </summary>
        internal double geHopRatio(List<ReportPt> theReport)
        {
            int totalHops = 0;
            foreach (ReportPt rp in theReport)
            {
                totalHops += rp.hops;
            }
            var ratio = ((double)totalHops) / theReport.Count;
            return ratio;
        }

        /// <summary>
        /// Writes node reports binned like WriteLinkReportFiles, but isolated points are added so
        /// they appear too, and the range is padded by one bin on each side. For longitudes -97.123
        /// to -97.456 the base is 9711 and the top 9746, giving 36 bins, and a point at 9712 lands
        /// in bin 1. Only bin indexes from 1 to numBins - 1 are filled.
        /// </summary>
        internal void WriteReportFiles(List<ReportPt> theReport)
        {
            var dirPath = getOpenNodesDirectory();
            ClearDirectoryOfExtension(dirPath, "*.txt");
            if (theReport.Count == 0) return;

            // the isolated points are added so the non-performing meters are reported too
            var combinedList = new List<ReportPt>(theReport);
            foreach (var item in IsolatedPts)
            {
                combinedList.Add(new ReportPt(item));
            }

            double minLong = double.PositiveInfinity;
            double maxLong = double.NegativeInfinity;
            foreach (var x in combinedList)
            {
                if (x.longitude > maxLong) maxLong = x.longitude;
                if (x.longitude < minLong) minLong = x.longitude;
            }

            bool goingAcross = minLong * maxLong <= 0;

            var west = (int)(100 * Math.Abs(minLong));
            var east = (int)(100 * Math.Abs(maxLong));

            var leftSideBase = Math.Min(west, east) - 1;

            if (goingAcross)
            {
                leftSideBase = 0;
            }

            var rightSide = Math.Max(west, east) + 1;

            var numBins = rightSide - leftSideBase + 1;

            var pairs = new List<ReportPt>[numBins];
            for (int i = 0; i < numBins; i++)
            {
                pairs[i] = new List<ReportPt>();
            }

            foreach (var x in combinedList)
            {
                var wSide = (int)(100 * Math.Abs(x.longitude));
                var index = wSide - leftSideBase;
                if ((index > 0) && (index < numBins))
                {
                    pairs[index].Add(x);
                }
            }

            // Write to the Nodes folder
            for (int i = 0; i < numBins; i++)
            {
                int isOK = pairs[i].Count;
                if (isOK == 0) continue;
                int ii = (int)(100 * Math.Abs(pairs[i][0].longitude));
                var path1 = dirPath + "\\nodes" + ii.ToString() + ".txt";
                string[] lines = new string[pairs[i].Count];
                int ip = 0;
                pairs[i].Sort();
                foreach (ReportPt item in pairs[i])
                {
                    lines[ip++] = item.ToDisplayString(this);
                }
                File.WriteAllLines(path1, lines);
            }
        }

        /// <summary>
        /// Finds the nearest isolated or connected point by approximate distance, starting from a
        /// 9999 km ceiling; passive points are not searched. Ties keep the first one found,
        /// isolated before connected. The match becomes focus_id, and the message names its
        /// transmitter.
        /// </summary>
        internal PtResult DisplayClosestEntity(LatLongPt pt, out string mess)
        {
            mess = "";
            double min = 9999;
            PtResult ptQ = null;
            foreach (var p in IsolatedPts)
            {
                double x = Math.Sqrt(kmDist2Approx(pt, p));
                if (x < min)
                {
                    min = x;
                    ptQ = p;
                }
            }
            foreach (var p in ConnectedPts)
            {
                double x = Math.Sqrt(kmDist2Approx(pt, p));
                if (x < min)
                {
                    min = x;
                    ptQ = p;
                }
            }
            if (ptQ != null)
            {
                var tid = getTxIDFromIndex(ptQ.getTxIndex());
                mess = "ID is " + tid + "  " + pt.ToString() + ptQ.ToString();
                focus_id = ptQ.getMeterIndex();
            }
            return ptQ;
        }

        internal bool FillIsolatedfromRead()
        {
            // The out argument is the IsolatedPts field itself, so it is replaced with fresh
            // points from the raw file, or with an empty list if the read fails.
            return getRawPtsFromFileAsPtResults(out IsolatedPts);
        }

        /// <summary>
        /// Seeds the bounding box with the first meter, then widens it, and returns the meter
        /// count. The else-if is enough once seeded, because one value cannot be both above the
        /// maximum and below the minimum; the box is seeded only when there are at least two
        /// meters.
        /// </summary>
        internal int getBoundsFromFile()
        {
            List<MeterPt> meters;
            getRawPtsFromFile(out meters);
            if (meters.Count > 1)
            {
                latMax
                    = latMin
                    = meters[0].latitude;
                lngMax
                    = lngMin
                    = meters[0].longitude;
            }
            foreach (MeterPt p in meters)
            {
                double apt_x = p.latitude;
                double apt_y = p.longitude;
                if (apt_x > latMax)
                {
                    latMax = apt_x;
                }
                else if (apt_x < latMin)
                {
                    latMin = apt_x;
                }
                if (apt_y > lngMax)
                {
                    lngMax = apt_y;
                }
                else if (apt_y < lngMin)
                {
                    lngMin = apt_y;
                }
            }
            return meters.Count;
        }

        /// <summary>
        /// Reads each line as "longitude,latitude[,…]", so "-97.5,32.7" becomes latitude 32.7 and
        /// longitude -97.5. Lines with fewer than two fields, or with either value unparsable, are
        /// skipped, and parsing uses the current culture. A missing file returns 0 and an empty
        /// list.
        /// </summary>
        internal static int ReadLngLatFile(string filename, out List<LatLongPt> liz)
        {
            liz = new List<ALLATIA.Geo.LatLng.LatLongPt>();
            if (!File.Exists(filename)) return 0;

            string[] lines = File.ReadAllLines(filename);
            foreach (var s in lines)
            {
                string[] ss = s.Split(',');
                if (ss.Length > 1)
                {
                    ALLATIA.Geo.LatLng.LatLongPt llp = new ALLATIA.Geo.LatLng.LatLongPt();
                    if (double.TryParse(ss[0], out llp.longitude))
                    {
                        if (double.TryParse(ss[1], out llp.latitude))
                        {
                            liz.Add(llp);
                        }
                    }
                }
            }
            return liz.Count;
        }

        /// <summary>
        /// raw_points is set even when the load is empty; an empty load shows a message and returns
        /// false.
        /// </summary>
        internal bool LoadRawModel()
        {
            List<PtResult> rp;
            getRawPtsFromFileAsPtResults(out rp);
            SetRawPoints(rp);
            if (rp.Count == 0)
            {
                MessageBox.Show("No good points file");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites the raw points file with one WriteToCSV line per meter; a write failure is
        /// reported in a message box and returns false.
        /// </summary>
        internal bool saveRawPtsToFile(List<MeterPt> meters)
        {
            var path = getRawPointsFilePath();

            var lines = new List<string>(meters.Count);
            foreach (var item in meters)
            {
                lines.Add(item.WriteToCSV());
            }
            try
            {
                File.WriteAllLines(path, lines.ToArray());
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Error saving meter points: " + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Formatting and writing sit in separate try blocks so the message shows which one failed;
        /// either failure makes the result false.
        /// </summary>
        internal static bool SavePtResultsToFileForTx(List<PtResult> results, string txName)
        {
            bool worked = true;
            var path = SetupScalableMesh.GetResultFileForTXInput(txName);
            var lines = new List<string>();
            lines.Capacity = results.Count();
            try
            {
                foreach (var item in results)
                {
                    lines.Add(item.WriteToCSV_filterOutQuotes());
                }
                try
                {
                    File.WriteAllLines(path, lines.ToArray());
                }
                catch (Exception e)
                {
                    worked = false;
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
            catch (Exception e)
            {
                worked = false;
                System.Windows.Forms.MessageBox.Show("Error saving pts to file for Tx: " + txName + "\n\nMessage: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// Written beside the main file with ".tmp" appended; getPtResultsFromFileForTx reads that
        /// file in preference whenever it exists and parses.
        /// </summary>
        internal static void SaveTmpPtResultsToFileForTx(List<PtResult> results, string txName)
        {
            var path = SetupScalableMesh.GetResultFileForTXInput(txName) + ".tmp";
            var lines = new List<string>();
            lines.Capacity = results.Count();
            foreach (var item in results)
            {
                lines.Add(item.WriteToCSV_filterOutQuotes());
            }
            try
            {
                File.WriteAllLines(path, lines.ToArray());
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        internal bool getRawPtsFromFile(out List<MeterPt> meters)
        {
            var path = getRawPointsFilePath();
            return MeterPt.GetMeterPtsFromFile(path, out meters, true);
        }

        /// <summary>
        /// The result list is created before the read, so a failed read still leaves an empty list
        /// rather than null.
        /// </summary>
        internal bool getRawPtsFromFileAsPtResults(out List<PtResult> results)
        {
            results = new List<PtResult>();
            var path = getRawPointsFilePath();
            var meters = new List<MeterPt>();
            if (!MeterPt.GetMeterPtsFromFile(path, out meters, true))
            {
                return false;
            }
            foreach (var item in meters)
            {
                results.Add(new PtResult(item));
            }
            return true;
        }

        /// <summary>
        /// True when the file exists and its records have 9 or fewer fields, the case that
        /// BumpResultsFile rewrites; a missing file or a read error gives false.
        /// </summary>
        internal static bool NeedToBumpPtResultsFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    var recordSize = CSV.GetRecordSize(fileName);
                    return recordSize <= 9;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Rewrites a results file in the current record layout. Each parsable row becomes a
        /// PtResult, takes the antenna height mapped from its meter type when one exists, and is
        /// written back; unparsable rows are dropped. The current thread's culture is switched to
        /// invariant and stays that way after return.
        /// </summary>
        internal static bool BumpResultsFile(string fileName, Dictionary<int, float> mapMeterTypeToAntennaHeight)
        {
            if (!File.Exists(fileName)) { return false; }
            var isSuccessful = true;
            var errorMessage = "";
            try
            {
                var currentThread = Thread.CurrentThread;
                currentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                List<string[]> fields;
                isSuccessful = CSV.ReadFile(fileName, out fields, out errorMessage);

                if (isSuccessful)
                {
                    var lines = new List<string>(fields.Count);
                    foreach (var line in fields)
                    {
                        var pt = new PtResult();
                        if (pt.ReadCSVLine(line))
                        {
                            float antennaHeight = 1.0f;
                            // A meter type with no map entry leaves the height as ReadCSVLine set
                            // it.
                            if (mapMeterTypeToAntennaHeight.TryGetValue(pt.meterTypeID, out antennaHeight))
                            {
                                pt.Antenna_height = antennaHeight;
                            }
                            lines.Add(pt.WriteToCSV_filterOutQuotes());
                        }
                    }
                    File.WriteAllLines(fileName, lines);
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                isSuccessful = false;
            }

            if (!isSuccessful)
            {
                System.Windows.Forms.MessageBox.Show(errorMessage);
            }

            return isSuccessful;
        }

        internal static List<LatLngHeightLabelPt> GetMeterPtsFromFileAsLatLongHeightPts(string rawPointsFileName)
        {
            List<MeterPt> meters;
            MeterPt.GetMeterPtsFromFile(rawPointsFileName, out meters, false);
            var pts = new List<LatLngHeightLabelPt>(meters.Count);
            foreach (var item in meters)
            {
                pts.Add(item.ToLatLngHeightLabelPt());
            }
            return pts;
        }

        /// <summary>
        /// A ".tmp" file wins when it is present and reads successfully; if it fails to read, the
        /// main file is used, but isTemp still reports that a tmp file existed.
        /// </summary>
        internal static List<PtResult> getPtResultsFromFileForTx(string label, out bool isTemp)
        {
            isTemp = false;
            var results = new List<PtResult>();
            var path = SetupScalableMesh.GetResultFileForTXInput(label);
            var tmpPath = path + ".tmp";
            if (File.Exists(tmpPath))
            {
                isTemp = true;
                if (PtResult.ReadCSVFile(tmpPath, out results, true))
                {
                    return results;
                }
            }
            PtResult.ReadCSVFile(path, out results, true);
            return results;
        }

        internal static List<PtResult> getPtResultsFromFileForTx(string label)
        {
            bool isTemp;
            return getPtResultsFromFileForTx(label, out isTemp);
        }

        internal static List<PtResult> getPtResultsFromFileForTx(string txName, int txIndex)
        {
            bool isTemp;
            return getPtResultsFromFileForTx(txName, txIndex, out isTemp);
        }

        /// <summary>
        /// Stamps the given transmitter index and name on every loaded result, so the list matches
        /// the caller's current numbering whatever the file holds.
        /// </summary>
        internal static List<PtResult> getPtResultsFromFileForTx(string txName, int txIndex, out bool isTemp)
        {
            var results = getPtResultsFromFileForTx(txName, out isTemp);
            foreach (var item in results)
            {
                item.txIndex = txIndex;
                item.txName = txName;
            }
            return results;
        }

        /// <summary>
        /// Report points go to the transmitter's output file, separate from the input results file
        /// read above.
        /// </summary>
        internal static bool SaveReportPtsToFileForTx(List<ReportPt> reportPts, string txName)
        {
            var path = SetupScalableMesh.GetResultFileForTXOutput(txName);
            return ReportPt.WriteFile(path, reportPts);
        }

        internal bool SaveAllReportPtsToFile(List<ReportPt> reportPts)
        {
            var path = getActiveResultsFile();
            return ReportPt.WriteFile(path, reportPts);
        }

        /// <summary>
        /// Reads, appends and rewrites. When a .tmp file exists, its contents are what get
        /// extended, and the combined list is written to the main file.
        /// </summary>
        internal static void AddPointstoFileForTx(List<PtResult> newPts, string txName)
        {
            var results = getPtResultsFromFileForTx(txName);
            results.AddRange(newPts);
            SavePtResultsToFileForTx(results, txName);
        }

        /// <summary>
        /// Applies the same identity stamping as the PtResult overload, to report points.
        /// </summary>
        internal static bool getReportPtsFromFileAndForceTXIdentity(out List<ReportPt> reportPts, string txName, int txIndex)
        {
            var ok = getReportPtsFromFileForTx(out reportPts, txName);
            for (var i = 0; i < reportPts.Count; i++)
            {
                reportPts[i].TxIndex = txIndex;
                reportPts[i].txName = txName;
            }
            return ok;
        }

        internal static bool getReportPtsFromFileForTx(out List<ReportPt> reportPts, string txName)
        {
            var path = SetupScalableMesh.GetResultFileForTXOutput(txName);
            string errorMessage;
            return CSV.ReadFileA(path, out reportPts, out errorMessage);
        }

        internal bool getActiveReportPtsFromFile(out List<ReportPt> reportPts)
        {
            var path = getActiveResultsFile();
            string errorMessage;
            return CSV.ReadFileA(path, out reportPts, out errorMessage);
        }

        /// <summary>
        /// Pairs each raw point with its report row by meterIndex. hasResults starts as the report
        /// read's result and turns false if any raw point lacks a row or the counts differ; such
        /// points get an empty ReportPt. Only a failed raw read returns false.
        /// </summary>
        internal bool getRawPtsFromFileWithResultsCombined(out List<ResultReportPt> combined, out bool hasResults)
        {
            List<PtResult> results;
            if (!getRawPtsFromFileAsPtResults(out results))
            {
                combined = new List<ResultReportPt>();
                hasResults = false;
                return false;
            }
            List<ReportPt> reportPts;
            hasResults = getActiveReportPtsFromFile(out reportPts);
            var meterIndexToListIndex = BuildMeterIndexToListIndex(reportPts);
            combined = new List<ResultReportPt>(results.Count);
            foreach (var item in results)
            {
                int listIndex;
                if (meterIndexToListIndex.TryGetValue(item.meterIndex, out listIndex))
                {
                    combined.Add(new ResultReportPt(item, reportPts[listIndex]));
                }
                else
                {
                    combined.Add(new ResultReportPt(item, new ReportPt()));
                    hasResults = false;
                }
            }
            if (results.Count != reportPts.Count)
            {
                hasResults = false;
            }
            return true;
        }

        /// <summary>
        /// Reads the transmitter's results with forced identity and pairs them with its report
        /// rows.
        /// </summary>
        internal static bool getCombinedResultsFromFileForTx(out List<ResultReportPt> resultReportPts, string txName, int txIndex)
        {
            var results = getPtResultsFromFileForTx(txName, txIndex);
            return combineReportPtsToPtResultsForTx(results, out resultReportPts, txName, txIndex);
        }

        /// <summary>
        /// Stamps identity onto the caller's own list in place before pairing.
        /// </summary>
        internal static bool getCombinedResultsFromFileAndForceTxIdentity(List<PtResult> resultsIn, out List<ResultReportPt> resultReportPts, string txName, int txIndex)
        {
            foreach (var item in resultsIn)
            {
                item.txIndex = txIndex;
                item.txName = txName;
            }
            return combineReportPtsToPtResultsForTx(resultsIn, out resultReportPts, txName, txIndex);
        }

        /// <summary>
        /// Pairs by meterIndex like getRawPtsFromFileWithResultsCombined. Every input result
        /// appears once in the output, in input order, and allFound is false when any result has no
        /// report row.
        /// </summary>
        internal static bool combineReportPtsToPtResultsForTx(List<PtResult> results, out List<ResultReportPt> resultReportPts, string txName, int txIndex)
        {
            List<ReportPt> reportPts;
            getReportPtsFromFileAndForceTXIdentity(out reportPts, txName, txIndex);
            resultReportPts = new List<ResultReportPt>(results.Count);
            var meterIndexToListIndex = BuildMeterIndexToListIndex(reportPts);
            bool allFound = true;
            foreach (var item in results)
            {
                int listIndex;
                if (meterIndexToListIndex.TryGetValue(item.meterIndex, out listIndex))
                {
                    resultReportPts.Add(new ResultReportPt(item, reportPts[listIndex]));
                }
                else
                {
                    resultReportPts.Add(new ResultReportPt(item, new ReportPt()));
                    allFound = false;
                }
            }
            return allFound;
        }

        /// <summary>
        /// Converts each paired entry back into a PtResult, in the same order.
        /// </summary>
        internal static bool combineResultsForTx(List<PtResult> results, out List<PtResult> outResults, string txName, int txIndex)
        {
            List<ResultReportPt> combined;
            var ok = combineReportPtsToPtResultsForTx(results, out combined, txName, txIndex);
            outResults = new List<PtResult>(combined.Count);
            foreach (var item in combined)
            {
                outResults.Add(new PtResult(item));
            }
            return ok;
        }

        internal static string GetInstalledNetworkDir()
        {
            return (DataPath.GetSmartGridDir() + "\\InstalledNetwork");
        }

        /// <summary>
        /// Overwrites the installed points file with one ToCSV line per point; an empty list writes
        /// an empty file.
        /// </summary>
        internal static bool SaveInstalledPtsToFile(List<InstalledMeterPt> installedPts)
        {
            var path = InstalledNetwork.getInstalledPtsFilePath();
            var lines = new List<string>(installedPts.Count());
            foreach (var item in installedPts)
            {
                lines.Add(item.ToCSV());
            }
            try
            {
                File.WriteAllLines(path, lines.ToArray());
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Error saving installed pts:\n\n" + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The order matters. The cache is set first, so validation, which reads installed points
        /// through GetInstalledPts, sees the new list before the file is written; validation may
        /// also rewrite the raw points file.
        /// </summary>
        internal bool SetInstalledPts(List<InstalledMeterPt> _installedPts)
        {
            this.installedPts = _installedPts;
            this.validateRawPtsAgainstInstalledPts();
            return SaveInstalledPtsToFile(_installedPts);
        }

        /// <summary>
        /// Loads once and caches the result. On load, each point's TxIndex is refreshed from its
        /// TxName through the current transmitter list, and names not found keep the index stored
        /// in the file. Later calls return the cache and report true.
        /// </summary>
        internal bool GetInstalledPts(out List<InstalledMeterPt> _installedPts)
        {
            var ok = true;
            if (this.installedPts == null)
            {
                ok = GetInstalledPtsFromFile(out this.installedPts);
                // update tx indexes
                var sectorNameToTxIndex = BuildTxIdToIndex();
                foreach (var item in this.installedPts)
                {
                    var sectorName = item.TxName;
                    int txIndex;
                    if (sectorNameToTxIndex.TryGetValue(sectorName, out txIndex))
                    {
                        item.TxIndex = txIndex;
                    }
                }
            }
            _installedPts = this.installedPts;
            return ok;
        }

        /// <summary>
        /// A failed read yields an empty list rather than null, along with false.
        /// </summary>
        private static bool GetInstalledPtsFromFile(out List<InstalledMeterPt> installedPts)
        {
            var path = InstalledNetwork.getInstalledPtsFilePath();
            var errorMessage = "";
            var ok = CSV.ReadFileA(path, out installedPts, out errorMessage);
            if (!ok)
            {
                installedPts = new List<InstalledMeterPt>();
            }
            return ok;
        }

        /// <summary>
        /// Returns a uniform value in (-1, 1]: NextDouble's [0, 1) is mapped by 1 - 2x, so 0 gives
        /// 1 and 0.75 gives -0.5.
        /// </summary>
        internal static double getRand(Random r)
        {
            return 1.0 - 2.0 * r.NextDouble();
        }

        /// <summary>
        /// Uses the default antenna height of the meter's type from meterTypes.
        /// </summary>
        internal void SetHeightBasedOnMeterType(MeterPt mpt)
        {
            mpt.Antenna_height = (float)this.meterTypes.getDefaultAntennaHeight(mpt.meterTypeID);
        }

        /// <summary>
        /// Groups isolated points into patches in parallel. Points are ordered by longitude and cut
        /// into numSlice contiguous slices, and each slice is grown on its own: a patch starts from
        /// the first remaining point and absorbs every remaining point within maxKM of any member
        /// whose margin beats the hedge. Patches never cross slices, and the method returns null if
        /// the parallel loop throws.
        /// </summary>
        internal List<Patch>[] getPatchesFromIsolatedPts(double maxKM, int numSlice)
        {
            double maxDeltaLat = 1.01 * maxKM / KM_PER_DEGREE;
            updatePriorCalc();
            double maxDist2 = maxKM * maxKM;
            // Sorts by descending longitude. The difference is scaled by 32768 and truncated, so
            // points less than 1/32768 degree apart compare equal.
            IsolatedPts.Sort((x, y) => (int)(32768.0 * (y.longitude - x.longitude)));
            var patches = new List<Patch>[numSlice];
            var slices = new List<PtResult>[numSlice];
            var meshNodes = new LinkedList<PtResult>[numSlice];
            for (int s = 0; s < numSlice; s++)
            {
                meshNodes[s] = new LinkedList<PtResult>();
                patches[s] = new List<Patch>();
                slices[s] = new List<PtResult>();
            }
            // Slice size is 1 + n / numSlice: 10 points over 4 slices give size 3 and slices of 3,
            // 3, 3 and 1. The +1 keeps the last index inside the array.
            int sliceSize = 1 + IsolatedPts.Count / numSlice;
            for (int s = 0; s < IsolatedPts.Count; s++)
            {
                slices[s / sliceSize].Add(IsolatedPts[s]);
            }
            for (int s = 0; s < numSlice; s++)
            {
                // Each slice is sorted again into PtResult's default order, which the latitude
                // band scan below relies on.
                slices[s].Sort();
                foreach (var pt in slices[s])
                {
                    meshNodes[s].AddLast(pt);
                }
            }
            taskOwner.SetText("Creating Patches...");
            bool happy = true;
            try
            {
                // Each task owns its own linked list and patch list, so slices are grown without
                // sharing point data. happy is shared, so a cancel seen by any task stops them
                // all.
                Parallel.For(0, numSlice, taskNo =>
                {
                    var nodes = meshNodes[taskNo];
                    int startCount = nodes.Count;
                    int addedCount = 0;
                    while (nodes.Count > 0 && happy)
                    {
                        var patch = new Patch();
                        patch.Add(nodes.First.Value);
                        nodes.Remove(nodes.First);
                        // patch.Count grows as members are added, so newly absorbed points are
                        // themselves used as sources later in the same loop, which makes the
                        // growth transitive.
                        for (int member = 0; member < patch.Count && happy; member++)
                        {
                            PtResult source = patch[member];
                            double lat = source.latitude;
                            LinkedListNode<PtResult> next = null;
                            for (var node = nodes.First; node != null && happy; node = next)
                            {
                                next = node.Next;
                                PtResult candidate = node.Value;
                                if (candidate.latitude > lat - maxDeltaLat)
                                {
                                    if (candidate.latitude > lat + maxDeltaLat) break;
                                    double dist2 = kmDist2Approx(source, candidate);
                                    if (dist2 < maxDist2)
                                    {
                                        if (propagate.getMargin(candidate, source, this) > getHedge())
                                        {
                                            nodes.Remove(node);
                                            patch.Add(candidate);
                                            addedCount++;
                                            // Cancellation and progress are checked every 999
                                            // additions; only task 0 reports progress, as a share
                                            // of its own slice.
                                            if (addedCount % 999 == 0)
                                            {
                                                if (taskOwner.IsCancelled())
                                                {
                                                    taskOwner.LoopCancel = true;
                                                    happy = false;
                                                    break;
                                                }
                                                if (taskNo == 0)
                                                {
                                                    taskOwner.SetProgress(99 * addedCount / startCount);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Cancellation is also checked after each member's scan, so a cancel
                            // is seen even when few points are being added.
                            if (taskOwner.IsCancelled())
                            {
                                taskOwner.LoopCancel = true;
                                happy = false;
                                break;
                            }
                        }
                        patches[taskNo].Add(patch);
                    }
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("The error was encountered in getPatchesFromIsolatedPts:\n" + ex.Message);
                return null;
            }
            taskOwner.SetProgress(100);
            return patches;
        }

        /// <summary>
        /// Returns the member nearest the patch's mean latitude and longitude, not the mean itself,
        /// so the result is always a real point. Members at latitudes 0, 0 and 3 on one longitude
        /// average to 1, and the first member at 0 is chosen.
        /// </summary>
        private PtResult getCenterPt(Patch pat)
        {
            double lat = 0.0;
            double lng = 0.0;
            foreach (PtResult p in pat)
            {
                lat += p.latitude;
                lng += p.longitude;
            }
            lat /= pat.Count;
            lng /= pat.Count;
            var center = new PtResult(lat, lng, -911, 0);
            double minDist = 99999.0;
            int closest = 0;
            for (int i = 0; i < pat.Count; i++)
            {
                double d = kmDist2Approx(pat[i], center);
                if (d < minDist)
                {
                    minDist = d;
                    closest = i;
                }
            }
            return pat[closest];
        }

        /// <summary>
        /// Writes a sample file in which each picked point stands for a block of meters.
        /// averageSize is count / num2use truncated, and roundUpPercent is the fractional part in
        /// percent: 1050 meters and 100 samples give 10 and 50, so each sample's size is 10 or 11
        /// about equally often. Random is seeded with num2use, so the same request repeats the same
        /// picks.
        /// </summary>
        internal int CreateRandomSamplePtsFile(out List<string> fileLines, int num2use, double aveTraffic, out int averageSize)
        {
            var typeList = MeterTypeList.GetMeterTypes(this);
            string fmt = "######.0##";
            var rand = new Random(num2use);
            var pts = new List<PtResult>();
            getRawPtsFromFileAsPtResults(out pts);
            int count = pts.Count;
            averageSize = (int)((double)count / num2use);
            double exactSize = (double)count / num2use;
            int roundUpPercent = (int)(100.0 * (exactSize - averageSize));
            fileLines = new List<string>(num2use + 100);
            // In the sparse case, distinct random points are drawn until their sizes cover every
            // meter, which gives about num2use lines.
            if (num2use < 0.5 * count)
            {
                int covered = 0;
                var used = new HashSet<int>();
                while (covered < count)
                {
                    int pick = rand.Next(count);
                    if (used.Add(pick))
                    {
                        PtResult pt = pts[pick];
                        MeterType mt = typeList.Types[pt.meterTypeID];
                        int size = averageSize + (rand.Next(100) < roundUpPercent ? 1 : 0);
                        covered += size;
                        // Line layout: point text, "x", antenna height, gain, location loss, size
                        // and traffic.
                        fileLines.Add(pt.ToBnaString() + ", x, " + pt.Antenna_height.ToString(fmt) + ", "
                            + mt.antenna_gain.ToString(fmt) + ", " + mt.antenna_location_loss.ToString(fmt) + ", "
                            + size.ToString() + ", " + aveTraffic.ToString("#########.###"));
                    }
                }
                return fileLines.Count;
            }
            // In the dense case, each point is kept when Next(count) ≤ num2use, a chance of
            // (num2use + 1) / count; 150 meters and 100 samples keep each point with odds of
            // 101/150.
            for (int i = 0; i < count; i++)
            {
                if (rand.Next(count) <= num2use)
                {
                    PtResult pt = pts[i];
                    MeterType mt = typeList.Types[pt.meterTypeID];
                    int size = averageSize + (rand.Next(100) < roundUpPercent ? 1 : 0);
                    fileLines.Add(pt.ToBnaString() + ", x, " + pt.Antenna_height.ToString(fmt) + ", "
                        + mt.antenna_gain.ToString(fmt) + ", " + mt.antenna_location_loss.ToString(fmt) + ", "
                        + size.ToString() + ", " + aveTraffic.ToString("#########.###"));
                }
            }
            return fileLines.Count;
        }

        /// <summary>
        /// Makes one sample point per peeled sub-patch: the member nearest the sub-patch's centre,
        /// with scratchInt holding the member count. The model's hop distance is used as the peel
        /// range.
        /// </summary>
        internal List<PtResult> CreateSamplePts(int hop_count, int max_meters, List<Patch> thePatches)
        {
            updatePriorCalc();
            var samplePts = new List<PtResult>();
            foreach (var patch in thePatches)
            {
                var peeled = PealFromPatch(patch, hop_count, max_meters, MAX_METER_METER_DISTANCE);
                foreach (var item in peeled)
                {
                    var center = getCenterPt(item);
                    center.scratchInt = item.Count;
                    samplePts.Add(center);
                }
            }
            return samplePts;
        }

        /// <summary>
        /// Sequential version. Each sub-patch gets its traffic total, its centre point carries the
        /// count and traffic, and one formatted line per sub-patch is written in patch order.
        /// Returns the number of sub-patches, which equals fileLines.Length.
        /// </summary>
        internal int CreateSamplePtsFile(out string[] fileLines, int hop_count, int max_meters, List<Patch> thePatches, double maxRange)
        {
            updatePriorCalc();
            string fmt = "####.0##";
            var typeList = MeterTypeList.GetMeterTypes(this);
            var samplePts = new List<PtResult>();
            var allPatches = new List<Patch>();
            int total = thePatches.Count;
            int done = 0;
            taskOwner.SetText("Pealing Patches...");
            foreach (var patch in thePatches)
            {
                var peeled = PealFromPatch(patch, hop_count, max_meters, maxRange);
                foreach (var item in peeled)
                {
                    item.setTraffic();
                    allPatches.Add(item);
                    var center = getCenterPt(item);
                    center.scratchInt = item.Count;
                    center.traffic = item.TrafficKBPS;
                    samplePts.Add(center);
                }
                done++;
                taskOwner.SetProgress(100 * done / total);
            }
            taskOwner.SetText("Writing to file.");
            fileLines = new string[samplePts.Count];
            for (int i = 0; i < samplePts.Count; i++)
            {
                var pt = samplePts[i];
                MeterType mt = typeList.Types[pt.meterTypeID];
                fileLines[i] = pt.ToBnaString() + ", x, " + pt.Antenna_height.ToString(fmt) + ", "
                    + mt.antenna_gain.ToString(fmt) + ", " + mt.antenna_location_loss.ToString(fmt) + ", "
                    + pt.scratchInt.ToString() + ", " + pt.traffic.ToString("###########.##");
            }
            return allPatches.Count;
        }

        /// <summary>
        /// Parallel version of CreateSamplePtsFile. ConcurrentBag gives no order, so line order can
        /// change between runs. On failure, fileLines holds one null entry and the returned list is
        /// empty.
        /// </summary>
        internal List<PtResult> CreateSamplePtsFilePar(out string[] fileLines, int hop_count, int max_meters, List<Patch> thePatches, double maxRange)
        {
            updatePriorCalc();
            string fmt = "####.0##";
            var typeList = MeterTypeList.GetMeterTypes(this);
            var ptz = new ConcurrentBag<PtResult>();
            int total = thePatches.Count;
            taskOwner.SetText("Pealing Patches...");
            try
            {
                Parallel.For(0, total, taskOwner.ParOpts, taskNo =>
                {
                    var peeled = PealFromPatch(thePatches[taskNo], hop_count, max_meters, maxRange);
                    foreach (var item in peeled)
                    {
                        item.setTraffic();
                        var center = getCenterPt(item);
                        center.scratchInt = item.Count;
                        center.traffic = item.TrafficKBPS;
                        ptz.Add(center);
                    }
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("The error was encountered in CreateSamplePtsFilePar:\n" + ex.Message);
                fileLines = new string[1];
                return new List<PtResult>();
            }
            taskOwner.SetText("Writing to file.");
            fileLines = new string[ptz.Count];
            int index = 0;
            foreach (var pt in ptz)
            {
                MeterType mt = typeList.Types[pt.meterTypeID];
                fileLines[index++] = pt.ToBnaString() + ", x, " + pt.Antenna_height.ToString(fmt) + ", "
                    + mt.antenna_gain.ToString(fmt) + ", " + mt.antenna_location_loss.ToString(fmt) + ", "
                    + pt.scratchInt.ToString() + ", " + pt.traffic.ToString("###########.##");
            }
            return ptz.ToList();
        }

        /// <summary>
        /// Splits a patch into sub-patches by hop-limited growth. The first remaining point seeds a
        /// sub-patch, then up to hop_count rings are added, each ring being the points within
        /// maxRange of the previous ring whose margin is above the hedge. Growth stops when
        /// max_meter_count is reached, and leftover points seed later sub-patches. With hop_count 2
        /// and a limit of 5, seed A finds B and C, then B finds D and C finds E, and the sub-patch
        /// is full.
        /// </summary>
        internal List<Patch> PealFromPatch(Patch p, int hop_count, int max_meter_count, double maxRange)
        {
            var peeled = new List<Patch>();
            double maxDist2 = maxRange * maxRange;
            double maxDeltaLat = maxRange / KM_PER_DEGREE;
            var nodes = new LinkedList<PtResult>();
            // Sorts the caller's patch in place, because the band scan needs PtResult's default
            // order.
            p.Sort();
            foreach (PtResult pt in p)
            {
                nodes.AddLast(pt);
            }
            while (nodes.Count > 0)
            {
                var frontier = new Patch();
                frontier.Add(nodes.First.Value);
                var patch = new Patch();
                patch.Add(nodes.First.Value);
                nodes.Remove(nodes.First);
                bool full = false;
                for (int hop = 0; hop < hop_count && !full; hop++)
                {
                    var nextFrontier = new Patch();
                    foreach (PtResult source in frontier)
                    {
                        double lat = source.latitude;
                        LinkedListNode<PtResult> next = null;
                        for (var node = nodes.First; node != null; node = next)
                        {
                            next = node.Next;
                            PtResult candidate = node.Value;
                            if (candidate.latitude > lat - maxDeltaLat)
                            {
                                if (candidate.latitude > lat + maxDeltaLat) break;
                                double dist2 = kmDist2Approx(source, candidate);
                                if (dist2 < maxDist2 && propagate.getMargin(candidate, source, this) > getHedge())
                                {
                                    nodes.Remove(node);
                                    nextFrontier.Add(candidate);
                                    patch.Add(candidate);
                                    // Size is checked after each addition, so a limit of 1 still
                                    // admits one neighbour.
                                    if (patch.Count >= max_meter_count)
                                    {
                                        full = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (full) break;
                    }
                    frontier = nextFrontier;
                }
                peeled.Add(patch);
            }
            return peeled;
        }

        /// <summary>
        /// Per-slice parallel version that handles repeaters. Each slice's patches are peeled with
        /// PealFromPatchWithReps, and a sub-patch led by a meter of type RepType uses that repeater
        /// as its sample point. Lines are kept per slice and joined in slice order, so the output
        /// order is stable; if the loop throws, lines from slices that finished are still returned.
        /// </summary>
        internal void CreateSamplePtsFileWithReps(out string[] fileLines, int hop_count, int max_meters, List<Patch>[] thePatches, int RepType, double maxRange, int NUMSLICE)
        {
            string fmt = "####.0##";
            var typeList = MeterTypeList.GetMeterTypes(this);
            var lines = new List<string>[NUMSLICE];
            try
            {
                Parallel.For(0, NUMSLICE, taskNo =>
                {
                    var samplePts = new List<PtResult>();
                    taskOwner.SetText("Pealing Patches...");
                    foreach (var patch in thePatches[taskNo])
                    {
                        var peeled = PealFromPatchWithReps(patch, hop_count, max_meters, RepType, maxRange);
                        foreach (var item in peeled)
                        {
                            item.setTraffic();
                            PtResult center = null;
                            if (item[0].meterTypeID == RepType)
                            {
                                center = item[0];
                            }
                            else
                            {
                                center = getCenterPt(item);
                            }
                            center.scratchInt = item.Count;
                            center.traffic = item.TrafficKBPS;
                            samplePts.Add(center);
                        }
                    }
                    lines[taskNo] = new List<string>();
                    foreach (var pt in samplePts)
                    {
                        MeterType mt = typeList.Types[pt.meterTypeID];
                        lines[taskNo].Add(pt.ToBnaString() + ", x, " + pt.Antenna_height.ToString(fmt) + ", "
                            + mt.antenna_gain.ToString(fmt) + ", " + mt.antenna_location_loss.ToString(fmt) + ", "
                            + pt.scratchInt.ToString() + ", " + pt.traffic.ToString("###########.##"));
                    }
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("The error was encountered in CreateSamplePtsFileWithReps:\n" + ex.Message);
            }
            var allLines = new List<string>();
            for (int i = 0; i < NUMSLICE; i++)
            {
                if (lines[i] != null) allLines.AddRange(lines[i]);
            }
            fileLines = allLines.ToArray();
        }

        /// <summary>
        /// Repeaters are taken out first, and each one seeds its own sub-patch while non-repeaters
        /// remain, so a repeater heads its group and is never absorbed into another. The remaining
        /// points then seed sub-patches in order.
        /// </summary>
        internal List<Patch> PealFromPatchWithReps(Patch p, int hop_count, int max_meter_count, int reptype, double maxRange)
        {
            var peeled = new List<Patch>();
            double maxDist2 = maxRange * maxRange;
            // MAX_DELTA_LAT is a shared field and several slices run this at once, so it is
            // refreshed and overridden under the static lock that patching also takes when reading
            // it.
            lock (deltaLatLock)
            {
                updatePriorCalc();
                // Band width with no slack: maxRange / KM_PER_DEGREE.
                MAX_DELTA_LAT = maxRange / KM_PER_DEGREE;
            }
            var nodes = new LinkedList<PtResult>();
            p.Sort();
            var repeaters = new List<PtResult>();
            foreach (PtResult pt in p)
            {
                if (pt.meterTypeID == reptype)
                {
                    repeaters.Add(pt);
                }
                else
                {
                    nodes.AddLast(pt);
                }
            }
            foreach (var rep in repeaters)
            {
                if (nodes.Count > 0)
                {
                    peeled.Add(patching(hop_count, max_meter_count, rep, maxDist2, nodes));
                }
            }
            while (nodes.Count > 0)
            {
                var first = nodes.First.Value;
                nodes.Remove(nodes.First);
                peeled.Add(patching(hop_count, max_meter_count, first, maxDist2, nodes));
            }
            return peeled;
        }

        /// <summary>
        /// Static, so one lock covers every ModelParameters instance.
        /// </summary>
        private static readonly object deltaLatLock = new object();

        /// <summary>
        /// Ring growth shared by both peel paths. The seed is the first member and must already be
        /// out of nodes, and the method returns as soon as the patch reaches max_meter_count. The
        /// hedge and band width are read once, the band width under deltaLatLock.
        /// </summary>
        internal Patch patching(int hop_count, int max_meter_count, PtResult fValue, double MAX_DIST_2, LinkedList<PtResult> nodes)
        {
            double hedgeValue = getHedge();
            double maxDeltaLat;
            lock (deltaLatLock) { maxDeltaLat = MAX_DELTA_LAT; }
            var frontier = new Patch();
            frontier.Add(fValue);
            var patch = new Patch();
            patch.Add(fValue);
            for (int hop = 0; hop < hop_count; hop++)
            {
                var nextFrontier = new Patch();
                foreach (PtResult source in frontier)
                {
                    double lat = source.latitude;
                    LinkedListNode<PtResult> next = null;
                    for (var node = nodes.First; node != null; node = next)
                    {
                        next = node.Next;
                        PtResult candidate = node.Value;
                        if (candidate.latitude > lat - maxDeltaLat)
                        {
                            if (candidate.latitude > lat + maxDeltaLat) break;
                            double dist2 = kmDist2Approx(source, candidate);
                            if (dist2 < MAX_DIST_2 && propagate.getMargin(candidate, source, this) > hedgeValue)
                            {
                                nodes.Remove(node);
                                nextFrontier.Add(candidate);
                                patch.Add(candidate);
                                if (patch.Count >= max_meter_count)
                                {
                                    return patch;
                                }
                            }
                        }
                    }
                }
                frontier = nextFrontier;
            }
            return patch;
        }

        /// <summary>
        /// True only when the CRC list saved in the edge file's header matches the current list
        /// entry for entry; the file name depends on the UseFortran flag. A header that yields a
        /// different count fails at once.
        /// </summary>
        internal static bool CanEnableUseSavedPropagation(ModelParameters model)
        {
            var useF = model.propagate.UseFortran;
            var edgeFile = AdvancedMesh.makeFileInSmartGridDir(useF ? "fort_mm_Edges.csv" : "the_mm_Edges.csv");
            var savedCRC = CapacityLimitedRouting.getListEdgeHeaderUints(edgeFile);
            var currCRC = GetCRCList(model);
            if (savedCRC.Count != currCRC.Count)
            {
                return false;
            }
            for (var i = 0; i < savedCRC.Count; i++)
            {
                if (savedCRC[i] != currCRC[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Entry order is part of the format and must match what was stored: propagation settings
        /// with the hop distance, then the raw points file, the mxx file and the meter types file.
        /// The distance is formatted "#####.###", so 2.5 becomes "2.5", and values that round to
        /// the same three decimals give the same CRC.
        /// </summary>
        internal static List<uint> GetCRCList(ModelParameters model)
        {
            var crcList = new[]
            {
                CRC_32.getCRCforString(model.propagate.ToStringForCRC() + model.MAX_METER_METER_DISTANCE.ToString("#####.###")),
                CRC_32.getCRCforFile(model.getRawPointsFilePath()),
                CRC_32.getCRCforFile(model.getMxxPath()),
                CRC_32.getCRCforFile(MeterType.getMeterTypesFileName()),
            };
            return new List<uint>(crcList);
        }

        /// <summary>
        /// Builds a default meter type from the model's base settings; SetMeterTypeDefaults copies
        /// the same six fields back.
        /// </summary>
        internal MeterType GetMeterTypeDefaults()
        {
            return new MeterType()
            {
                description = "Default Meter Type",
                rx_threshold = this.pathloss_threshold,
                antenna_gain = this.meter_antenna_gain,
                antenna_location_loss = this.meter_loss,
                tx_power = this.meter_power,
                antenna_height = this.meter_antenna_height,
                Frequency = this.frequency,
            };
        }

        /// <summary>
        /// Inverse of GetMeterTypeDefaults, so a round trip leaves the six fields unchanged.
        /// </summary>
        internal void SetMeterTypeDefaults(MeterType mt)
        {
            this.pathloss_threshold = mt.rx_threshold;
            this.meter_antenna_gain = mt.antenna_gain;
            this.meter_loss = mt.antenna_location_loss;
            this.meter_power = mt.tx_power;
            this.meter_antenna_height = mt.antenna_height;
            this.frequency = mt.Frequency;
        }

        /// <summary>
        /// Resets only the in-memory cache; without a path manager nothing happens.
        /// </summary>
        internal void KillLiveCache()
        {
            if (this.pathManager != null)
                this.pathManager.DeleteCacheInMemoryAndReset_theCache();
        }

        /// <summary>
        /// Refreshes each installed point's TxIndex from its TxName against the current transmitter
        /// list and saves the file. It then clears results and the live cache, so nothing built
        /// under the old numbering survives. A failed load or an empty list ends early.
        /// </summary>
        internal void reindexTxForInstalledPts()
        {
            List<InstalledMeterPt> installed;
            if (!GetInstalledPts(out installed)) { return; }
            if (installed.Count == 0) { return; }
            var txList = GetTransmitters();
            foreach (var item in installed)
            {
                var txName = item.TxName;
                var thisTx = txList.FirstOrDefault(x => (x.sectorName == txName));
                if (thisTx != null)
                {
                    item.TxIndex = thisTx.index;
                }
            }
            SaveInstalledPtsToFile(installed);
            this.ClearAllResults();
            this.KillLiveCache();
        }

        /// <summary>
        /// Reconciles the raw meters with the installed points. Raw meters whose meterID matches an
        /// installed one are removed or renamed as chosen in the dialog, and the raw meterIndex
        /// values are then renumbered after the installed ones; raw meters whose meterIndex equals
        /// an installed one trigger the same renumbering. Any change is saved and reloaded as
        /// raw_points, and caches and results are cleared. Returns false when there are no
        /// installed points or the raw file cannot be read.
        /// </summary>
        internal bool validateRawPtsAgainstInstalledPts()
        {
            List<InstalledMeterPt> installedPts;
            {
                var ok = GetInstalledPts(out installedPts);
                if (!ok)
                {
                    MessageBox.Show("Failed to open installed points file: " + InstalledNetwork.getInstalledPtsFilePath());
                    return false;
                }
            }

            if (installedPts.Count == 0) { return false; }

            List<MeterPt> meterPoints;
            {
                var ok = getRawPtsFromFile(out meterPoints);
                if (!ok) { return false; }
            }

            // sort by meterId
            installedPts.Sort((pt1, pt2) => string.Compare(pt1.meterID, pt2.meterID));
            meterPoints.Sort((pt1, pt2) => string.Compare(pt1.meterID, pt2.meterID));

            // find collisions
            var collisions = meterPoints.Where(pt => installedPts.Find(ePt => ePt.meterID == pt.meterID) != null).ToList();
            if (collisions.Count > 0)
            {
                // remove duplicate
                var dlg = new MeterIdCollisionDlg(Path.GetFileName(this.getRawPointsFilePath()));
                dlg.ShowDialog();
                if (dlg.ShouldRemove)
                {
                    foreach (var item in collisions)
                    {
                        meterPoints.Remove(item);
                    }
                }
                else if (dlg.ShouldRename)
                {
                    // rename
                    var newSuffix = dlg.Suffix;
                    // Renaming tries originalId + suffix first, then adds a counter starting at 2
                    // while the candidate is present in both lists.
                    foreach (var item in collisions)
                    {
                        var originalMeterId = item.meterID;
                        item.meterID = originalMeterId + newSuffix;
                        var suffixCounter = 2;
                        while (installedPts.Find(x => x.meterID == item.meterID) != null &&
                               meterPoints.Find(x => x.meterID == item.meterID) != null)
                        {
                            item.meterID = originalMeterId + newSuffix + suffixCounter;
                            suffixCounter++;
                        }
                    }
                }
                // Numbering continues from the meterIndex of the last installed point in the
                // current meterID order and covers every raw meter, not just the colliding ones.
                // If the dialog chose neither action, the ids stay as they were but this
                // renumbering still happens.
                var meterIndex = installedPts[installedPts.Count - 1].meterIndex;

                var prunnedCollisions = new List<PtResult>(meterPoints.Count);
                foreach (var item in meterPoints)
                {
                    meterIndex++;
                    item.meterIndex = meterIndex;
                    prunnedCollisions.Add(new PtResult(item));
                }
                this.SetRawPoints(prunnedCollisions);
                saveRawPtsToFile(meterPoints);
            }

            // sort by meterIndex
            installedPts.Sort((pt1, pt2) => pt1.meterIndex - pt2.meterIndex);
            meterPoints.Sort((pt1, pt2) => string.Compare(pt1.meterID, pt2.meterID));
            // find meter index collisions
            var indexCollisions = meterPoints.Where(pt => installedPts.Find(ePt => ePt.meterIndex == pt.meterIndex) != null).ToList();
            if (indexCollisions.Count > 0)
            {
                // After the meterIndex sort, the last installed point holds the highest index:
                // with 500 there, three raw meters become 501, 502 and 503.
                var highestMeterIndex = installedPts[installedPts.Count - 1].meterIndex;
                foreach (var item in meterPoints)
                {
                    highestMeterIndex++;
                    item.meterIndex = highestMeterIndex;
                }
                saveRawPtsToFile(meterPoints);
            }

            // The final save and reload also cover the second check, which saved the file but had
            // not refreshed raw_points.
            if (collisions.Count > 0 || indexCollisions.Count > 0)
            {
                var prunnedCollisions = new List<PtResult>(meterPoints.Count);
                foreach (var item in meterPoints)
                {
                    prunnedCollisions.Add(new PtResult(item));
                }
                saveRawPtsToFile(meterPoints);
                this.SetRawPoints(prunnedCollisions);
                this.KillLiveCache();
                this.ClearAllResults();
            }
            return true;
        }

        /// <summary>
        /// Lets the user edit one transmitter's results in a modal spreadsheet, with rows sorted by
        /// meterID. On OK, each row is classed by ObjectState as updated or added, and deleted rows
        /// come from DeletedItems. Any change raises the altered flag and passes the lists to
        /// updateResultsForTx, which rewrites both the result file and the raw file.
        /// </summary>
        internal void RunNewMetersSpreadsheetForTx(string txName, int txIndex)
        {
            var originalResults = getPtResultsFromFileForTx(txName);
            List<ResultReportPt> combined;
            combineReportPtsToPtResultsForTx(originalResults, out combined, txName, txIndex);
            combined.Sort((item1, item2) => string.Compare(item1.meterID, item2.meterID));
            var gridPts = new SortableBindList<GridMeterResultPt>();
            foreach (var item in combined)
            {
                gridPts.Add(new GridMeterResultPt(item));
            }
            var spreadsheet = new MetersSpreadsheet<GridMeterResultPt>(gridPts, true);
            if (spreadsheet.ShowDialog() == DialogResult.OK)
            {
                gridPts = spreadsheet.DataSource;
                bool changed = false;
                var allCurrentPts = new List<PtResult>(gridPts.Count);
                var updatedPts = new List<PtResult>();
                var deletedPts = new List<PtResult>();
                var addedPts = new List<PtResult>();
                foreach (var item in gridPts)
                {
                    PtResult pt = new ResultReportPt(item);
                    allCurrentPts.Add(pt);
                    if (item.ObjectState != ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Unchanged)
                    {
                        changed = true;
                        if (item.ObjectState == ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated)
                        {
                            updatedPts.Add(pt);
                        }
                        else if (item.ObjectState == ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Added)
                        {
                            addedPts.Add(pt);
                        }
                    }
                }
                foreach (var item in gridPts.DeletedItems)
                {
                    changed = true;
                    PtResult pt = new ResultReportPt(item);
                    deletedPts.Add(pt);
                }
                if (changed)
                {
                    ModelWasAlteredInSpreadsheet = true;
                    updateResultsForTx(txName, updatedPts, addedPts, deletedPts, originalResults, allCurrentPts);
                }
            }
        }

        /// <summary>
        /// Runs the same editing flow for the whole raw points file, with report rows merged in and
        /// hasResults passed to the spreadsheet. Changes go to updateRawPts, which rewrites the raw
        /// file and every transmitter's result file.
        /// </summary>
        internal void RunNewMetersSpreadsheet()
        {
            List<ResultReportPt> combined;
            bool hasResults;
            if (!getRawPtsFromFileWithResultsCombined(out combined, out hasResults))
            {
                MessageBox.Show("Error loading meter file: " + getRawPointsFilePath());
                return;
            }
            var gridPts = new SortableBindList<GridMeterResultPt>();
            foreach (var item in combined)
            {
                gridPts.Add(new GridMeterResultPt(item));
            }
            var spreadsheet = new MetersSpreadsheet<GridMeterResultPt>(gridPts, hasResults);
            if (spreadsheet.ShowDialog() == DialogResult.OK)
            {
                gridPts = spreadsheet.DataSource;
                bool changed = false;
                // The originals are the merged entries as loaded; UpdateCaching uses them to
                // decide which updates invalidate cached entries.
                var allOriginalPts = new List<MeterPt>();
                foreach (var item in combined)
                {
                    allOriginalPts.Add(item);
                }
                var allCurrentPts = new List<MeterPt>(gridPts.Count);
                var updatedPts = new List<MeterPt>();
                var deletedPts = new List<MeterPt>();
                var addedPts = new List<MeterPt>();
                foreach (var item in gridPts)
                {
                    MeterPt pt = new ResultReportPt(item);
                    allCurrentPts.Add(pt);
                    if (item.ObjectState != ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Unchanged)
                    {
                        changed = true;
                        if (item.ObjectState == ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated)
                        {
                            updatedPts.Add(pt);
                        }
                        else if (item.ObjectState == ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Added)
                        {
                            addedPts.Add(pt);
                        }
                    }
                }
                foreach (var item in gridPts.DeletedItems)
                {
                    changed = true;
                    MeterPt pt = new ResultReportPt(item);
                    deletedPts.Add(pt);
                }
                if (changed)
                {
                    updateRawPts(updatedPts, addedPts, deletedPts, allOriginalPts, allCurrentPts);
                    ModelWasAlteredInSpreadsheet = true;
                }
            }
        }

        /// <summary>
        /// Later entries with the same meterIndex replace earlier ones.
        /// </summary>
        internal static Dictionary<int, T> BuildMeterIndexToMeterBase<T>(List<T> pts) where T : MeterBase
        {
            var dict = new Dictionary<int, T>(pts.Count);
            foreach (var item in pts)
            {
                dict[item.meterIndex] = item;
            }
            return dict;
        }

        internal static Dictionary<int, PtResult> BuildMeterIndexToPtResult(List<PtResult> pts)
        {
            var dict = new Dictionary<int, PtResult>(pts.Count);
            foreach (var item in pts)
            {
                dict[item.meterIndex] = item;
            }
            return dict;
        }

        /// <summary>
        /// Skips the placeholder and maps each sector name to the transmitter's index field; a
        /// repeated name keeps the last index.
        /// </summary>
        internal Dictionary<string, int> BuildTxIdToIndex()
        {
            var items = GetTransmitters();
            var dict = new Dictionary<string, int>(items.Count);
            for (var i = 1; i < items.Count; i++)
            {
                var item = items[i];
                dict[item.sectorName] = item.index;
            }
            return dict;
        }

        // stage2 - make one dimensional array graphs
        internal bool prepareMatrix(propCalcMode pcm, ManagedPropagation managedPropagation)
        {
            // Builds transmitter-to-meter and meter-to-meter edges straight into the BasicMeshCalc
            // fields through out arguments, under a progress dialog. Returns false when edge
            // building fails or is cancelled.
            bool ok = true;
            updatePriorCalc();
            int ulg;

            ProgressBarDlg theProgressBarDlg = new ProgressBarDlg();
            theProgressBarDlg.SetProgressDialogButtonText("Calculate Propagation Elements", "");

            if (!BuildGraphEdgesForReport(managedPropagation, out ulg, out getBasicMeshCalc().tmEdges, out getBasicMeshCalc().mmEdges,
                out getBasicMeshCalc().meterOffset,
                 ref theProgressBarDlg,
                propagate.propGroup, propagate.Pass_thru_spacing,
                 propagate.getTMDirect,
                 pcm))
            {
                ok = false;
            }

            theProgressBarDlg.SetUserProgressDone();
            return ok;
        }

        /// <summary>
        /// Maps meterIndex + txCount to list position: txCount 3 and meterIndex 7 at position 0
        /// give key 10 → 0. A repeated meterIndex makes Add throw; the message names that meter,
        /// and the entries added before it are returned.
        /// </summary>
        internal Dictionary<int, int> CreateDictionaryFromEdgeBackToRawPts(List<PtResult> resultpts, int txCount)
        {
            var theT = new Dictionary<int, int>();
            int itemoffender = 0;
            try
            {
                for (int i = 0; i < resultpts.Count; i++)
                {
                    itemoffender = resultpts[i].getMeterIndex();
                    theT.Add(resultpts[i].getMeterIndex() + txCount, i);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("failed for index" + itemoffender.ToString() + "  " + e.Message);
            }
            return theT;
        }

        /// <summary>
        /// Same mapping without the catch, so a repeated meter index propagates the exception.
        /// </summary>
        internal Dictionary<int, int> CreateDictionaryFromEdgeBackToResults(ref List<PtResult> resultpts, int txCount)
        {
            var theT = new Dictionary<int, int>();
            for (int i = 0; i < resultpts.Count; i++)
            {
                theT.Add(resultpts[i].getMeterIndex() + txCount, i);
            }
            return theT;
        }

        // stage 1 graph edges for the report calc
        // the end result are element pairs that need propagation applied
        internal bool BuildGraphEdgesForReport(ManagedPropagation managedPropagation,
            out int maxID, out List<Edgez> tmEdges, out List<Edgez> mmEdges,
            out int meterOffset,
            ref ProgressBarDlg theProgressBarDlg, int propGroup, double studySpacing,
            bool useDirectLookup,
            propCalcMode pcm)
        {
            // Works in two stages. Transmitter-to-meter edges come either from direct propagation
            // lookups or from the mxx values at each raw point, and meter-to-meter edges come from
            // FindAllMeter2MeterGraphElementsForReport, whose result is returned. raw_points must
            // be loaded. meterOffset is the real transmitter count, so transmitters keep ids
            // 1..meterOffset and meter ids are meterIndex + meterOffset: with 3 transmitters,
            // meter 5 becomes 8.
            maxID = 0;
            int propcount;

            tmEdges = new List<Edgez>();
            mmEdges = new List<Edgez>();

            AntennaPatternUser apu = null;
            // Antenna patterns are used only when enabled and at least one pattern loads.
            if (use_antenna_patterns)
            {
                apu = new AntennaPatternUser(antennaPatterns);
                if (apu.HowManyPatterns() == 0) { apu = null; }
            }

            meterOffset = GetTransmitters().Count - 1;

            // Direct lookup is used when requested; in a repeater pass, pcm's point-to-point
            // setting decides instead.
            bool needToLookupTMEdges = useDirectLookup;
            if (pcm.DoingRepeaterPass())
            {
                needToLookupTMEdges = pcm.doingP2PLinks();
            }

            if (needToLookupTMEdges)
            {
                LookupDirectTMedges(managedPropagation,
                    out tmEdges, apu,
                    ref theProgressBarDlg, pcm);
            }
            else
            {
                // create an array of the meter locations
                var lula = new LatLngD[raw_points.Count];
                for (int i = 0; i < raw_points.Count; i++)
                {
                    lula[i] = new LatLngD(raw_points[i].latitude, raw_points[i].longitude);
                }
                MxxValueDecodedOut[] mdo;
                // The mxx values are looked up for every raw point location; a missing file leaves
                // mdo null, which the check below turns into an abort.
                UpdateLatLonArrayFromMXX(lula, out mdo, pcm);

                // Every transmitter, slot 0 included, is selected for the report.
                var meterTxSelected = new bool[meterOffset + 1];
                for (int i = 0; i < meterOffset + 1; i++)
                {
                    meterTxSelected[i] = true;
                }
                if (mdo == null)
                {
                    MessageBox.Show("Bad mxx file, calculation aborted.");
                    return false;
                }

                FindTX2MeterGraphElementsForReport(raw_points, meterOffset, mdo, meterTxSelected,
                        ref tmEdges, apu, pcm);
            }

            if (theProgressBarDlg.UpdateUserProgress(3, 10))
            {
                MessageBox.Show("Cancel Pressed - calculation aborted.");
                return false;
            }

            SortedDictionary<int, bool> zeroHopMeters = null;
            // With a single transmitter on a first pass, meters with a direct transmitter edge are
            // collected, so meter-to-meter edges between two such meters are skipped.
            if (meterOffset == 1 && !pcm.secondpass)
            {
                zeroHopMeters = new SortedDictionary<int, bool>();
                foreach (var edz in tmEdges)
                {
                    zeroHopMeters[edz.tail] = true;
                }
            }

            {
                double maxLinkDistance;
                bool ok = FindAllMeter2MeterGraphElementsForReport(managedPropagation,
                    meterOffset, ref mmEdges, raw_points,
                    out maxLinkDistance, out propcount, ref maxID, apu, ref theProgressBarDlg, pcm, zeroHopMeters);
                return ok;
            }

        }

        /// <summary>
        /// Decodes mxx values for each location using a fresh header, not the cached mxx_header; a
        /// repeater pass reads pcm's file instead. Callers index mdo in step with the list llp was
        /// built from. A missing file shows a message and leaves mdo null.
        /// </summary>
        internal bool UpdateLatLonArrayFromMXX(LatLngD[] llp, out MxxValueDecodedOut[] mdo, propCalcMode pcm)
        {
            mdo = null;

            string mxxFile = getMxxPath();
            if (pcm.DoingRepeaterPass())
            {
                mxxFile = pcm.getRepeaterMxx();
            }
            if (!File.Exists(mxxFile))
            {
                MessageBox.Show("Required Mxx file does not exist: " + mxxFile + "\n Please run the area study.");
                return false;
            }
            var mxxHeader = new MxxHeader(mxxFile);
            mdo = mxxHeader.getMxxValueDecodedOut(llp);
            return true;
        }

        /// <summary>
        /// For every real transmitter and every meter within maxDist km, asks the propagation model
        /// for a signal and, when it is accepted, adds an edge from the transmitter's index to
        /// meterIndex + txCount; the pattern-aware call is used when apu is given. The work grows
        /// with transmitters × meters. Cache files are written at the end when a path manager
        /// exists.
        /// </summary>
        private void DoLookups(ManagedPropagation managedPropagation,
            List<PtResult> pts, double maxDist,
            ref List<Edgez> tmEdges, AntennaPatternUser apu)
        {
            var txCount = this.GetTransmitters().Count - 1;
            // GetTransmitters above has already built the list if it was missing, so this call
            // changes nothing and txCount matches the loop.
            this.InitTxDataList();

            for (int i = 1; i < theTxDataList.Count; i++)
            {
                var itm = theTxDataList[i];
                foreach (PtResult p in pts)
                {
                    double dist = itm.getDistanceKM(p);
                    if (dist > maxDist) continue;

                    if (apu == null)
                    {
                        double mags;
                        if (managedPropagation.getMarginAndSignal(itm, p, out mags))
                        {
                            tmEdges.Add(new Edgez(itm.index, p.meterIndex + txCount, mags, false));
                        }
                    }
                    else
                    {
                        double signal;
                        if (managedPropagation.getMarginAndSignalWithAPU(itm, p, out signal, apu))
                        {
                            tmEdges.Add(new Edgez(itm.index, p.meterIndex + txCount, signal, false));
                        }
                    }
                }
            }

            if (pathManager == null) { return; }
            pathManager.WriteAllCacheFiles(theTxDataList);
        }

        //  stage 1 graph edges for the report calc
        // the end result are element pairs that need propagation applied
        internal void LookupDirectTMedges(ManagedPropagation managedPropagation,
            out List<Edgez> tmEdges, AntennaPatternUser apu,
            ref ProgressBarDlg theProgressBarDlg,
            propCalcMode pcm)
        {
            // Collects raw points whose meter type is allowed in pcm's mode and looks up their
            // direct transmitter edges within the sector range, or within pcm's transmitter range
            // in a repeater pass. If no points are allowed, tmEdges stays empty.
            var legalMeterTypes = setup1dMeterArray(pcm);
            tmEdges = new List<Edgez>();

            var meterPointsForTxRange = new List<PtResult>();
            var puy = new Dictionary<int, int>();
            for (int i = 0; i < this.raw_points.Count; i++)
            {
                PtResult p = raw_points[i];
                var isUsableMeterPoint = legalMeterTypes[p.meterTypeID];
                if (isUsableMeterPoint)
                {
                    meterPointsForTxRange.Add(p);
                }
                puy.Add(p.meterIndex, i);
            }
            if (meterPointsForTxRange.Count == 0) { return; }

            double maxDist = this.propagate.initial_sector_range;
            if (pcm.DoingRepeaterPass())
            {
                maxDist = pcm.getMaxRangeTR();
            }
            this.DoLookups(managedPropagation,
                meterPointsForTxRange, maxDist,
                ref tmEdges,
                apu);
        }

        /// <summary>
        /// Adds a transmitter-to-meter edge for each of a point's up to three mxx transmitters that
        /// is selected and clears raw sensitivity plus hedge: v1 of -85 against sensitivity -95 and
        /// hedge 2 gives -85 - (-93) = 8 ≥ 0. Each point's meter index text is mapped to its node
        /// id in TxMeterDict. doSignals is true when theSignals is null, and margins (value minus
        /// adjustment) are recorded only when a list was given.
        /// </summary>
        internal void FindTX2MeterGraphElements(List<PtResult> resultz, int meterOffset, MxxValueDecodedOut[] mdo,
                                                bool[] TxSelected, ref Dictionary<string, int> TxMeterDict,
            ref List<allatia.arrayGraphs.Edge> elements, ref List<double> theSignals)
        {
            bool doSignals = theSignals == null;
            var meterTypes = this.meterTypes;
            int maxTypeVal = (meterTypes.Types.Count);
            int wrongType = -1;
            for (int m = mdo.Length, ip = 0; ip < m; ip++)
            {
                PtResult test = resultz[ip];
                int idx = (meterOffset + test.getMeterIndex());
                try
                {
                    TxMeterDict.Add(test.getMeterIndex().ToString(), idx);
                }
                catch (Exception ek)
                {
                    MessageBox.Show("exception:" + (test.getMeterIndex()).ToString() + " \n" + ek.Message);
                }
                // A point whose meterTypeID is not below the number of types ends the whole scan.
                if (test.meterTypeID >= maxTypeVal)
                {
                    wrongType = test.meterTypeID;
                    return;
                }

                double pathlossThreshold = test.getSensitivityRaw(meterTypes) + this.getHedge();
                double marginAdjustment = test.getAdjustment(meterTypes);

                // A null entry means there is no mxx value for that point, so it gets no edges.
                if (mdo[ip] != null)
                {
                    double rssi1, rssi2, rssi3, margin1, margin2, margin3;
                    if (TxSelected[(int)mdo[ip].t1])
                    {
                        rssi1 = mdo[ip].v1 - pathlossThreshold;
                        margin1 = mdo[ip].v1 - marginAdjustment;
                        if (rssi1 >= 0.0)
                        {
                            elements.Add(new allatia.arrayGraphs.Edge((int)mdo[ip].t1, idx));
                            if (!doSignals)
                            {
                                theSignals.Add(margin1);
                            }
                        }
                    }
                    if (TxSelected[(int)mdo[ip].t2])
                    {
                        rssi2 = mdo[ip].v2 - pathlossThreshold;
                        margin2 = mdo[ip].v2 - marginAdjustment;
                        if (rssi2 >= 0.0)
                        {
                            elements.Add(new allatia.arrayGraphs.Edge((int)mdo[ip].t2, idx));
                            if (!doSignals)
                            {
                                theSignals.Add(margin2);
                            }
                        }
                    }
                    if (TxSelected[(int)mdo[ip].t3])
                    {
                        rssi3 = mdo[ip].v3 - pathlossThreshold;
                        margin3 = mdo[ip].v3 - marginAdjustment;
                        if (rssi3 >= 0.0)
                        {
                            elements.Add(new allatia.arrayGraphs.Edge((int)mdo[ip].t3, idx));
                            if (!doSignals)
                            {
                                theSignals.Add(margin3);
                            }
                        }
                    }
                }
                if (wrongType > -1)
                {
                    MessageBox.Show("The meter type " + wrongType.ToString() + " exceeds the range of allowed meterTypes.\n"
                        + " Please make sure meterTypes are consistent with meter Points");
                }
            }
        }

        /// <summary>
        /// Report variant. Points with out-of-range or mode-excluded meter types are skipped. Each
        /// selected transmitter among t1 to t3 gives its value minus (adjustment + hedge), plus the
        /// antenna correction at the bearing from transmitter to meter, and yields an edge weighted
        /// by that value when it reaches the type's threshold: -80 with adjustment plus hedge of 3
        /// gives -83, which is kept against a threshold of -90.
        /// </summary>
        internal void FindTX2MeterGraphElementsForReport(List<PtResult> resultz, int meterOffset, MxxValueDecodedOut[] mdo,
                                                bool[] TxSelected,
            ref List<Edgez> elements,
            AntennaPatternUser apu, propCalcMode pcm)
        {
            var legalMeterTypes = setup1dMeterArray(pcm);

            var theseTransmitters = GetTransmittersAsLatLongPts();
            var meterTypes = this.meterTypes;
            int maxTypeVal = (meterTypes.Types.Count);
            int wrongType = -1;
            for (int m = mdo.Length, ip = 0; ip < m; ip++)
            {
                PtResult test = resultz[ip];
                int idx = (meterOffset + test.getMeterIndex());
                if (test.meterTypeID >= maxTypeVal)
                {
                    wrongType = test.meterTypeID;
                    continue;
                }
                if (!legalMeterTypes[test.meterTypeID]) continue;

                double pathlossThreshold = test.getAdjustment(meterTypes) + this.getHedge();
                double margin_threshold = test.getThreshold(meterTypes);

                // Transmitter 0 is the placeholder, so a first transmitter of 0 means the point
                // has none; t2 and t3 are only tried after this check.
                if (mdo[ip] != null && mdo[ip].t1 > 0)
                {
                    // Handle Tx1
                    if (TxSelected[(int)mdo[ip].t1])
                    {
                        var rssi1 = mdo[ip].v1 - pathlossThreshold;
                        if (apu != null)
                        {
                            // theseTransmitters includes the placeholder, so mdo's transmitter
                            // numbers index it directly.
                            var bearing = Bearing.getBearing(theseTransmitters[(int)mdo[ip].t1], test);
                            var ptlc = apu.getCorrectionDB(test.meterTypeID, bearing, 0, 0);
                            rssi1 += ptlc;
                        }
                        if (rssi1 >= margin_threshold)
                        {
                            elements.Add(new Edgez((int)mdo[ip].t1, idx, rssi1, false));
                        }
                    }
                    if (TxSelected[(int)mdo[ip].t2])
                    {
                        var rssi2 = mdo[ip].v2 - pathlossThreshold;
                        if (apu != null)
                        {
                            var bearing = Bearing.getBearing(theseTransmitters[(int)mdo[ip].t2], test);
                            var ptlc = apu.getCorrectionDB(test.meterTypeID, bearing, 0, 0);
                            rssi2 += ptlc;
                        }
                        if (rssi2 >= margin_threshold)
                        {
                            elements.Add(new Edgez((int)mdo[ip].t2, idx, rssi2, false));
                        }
                    }
                    if (TxSelected[(int)mdo[ip].t3])
                    {
                        var rssi3 = mdo[ip].v3 - pathlossThreshold;
                        if (apu != null)
                        {
                            var bearing = Bearing.getBearing(theseTransmitters[(int)mdo[ip].t3], test);
                            var ptlc = apu.getCorrectionDB(test.meterTypeID, bearing, 0, 0);
                            rssi3 += ptlc;
                        }
                        if (rssi3 >= margin_threshold)
                        {
                            elements.Add(new Edgez((int)mdo[ip].t3, idx, rssi3, false));
                        }
                    }
                }
                if (wrongType > -1)
                {
                    wrongType = -1;
                }
            }
        }

        /// <summary>
        /// Builds per-type flags for one-end tests, sized from the largest type id + 1 plus an
        /// extra slot that is always false. Types equal to pcm.baseR or pcm.bridgeR are allowed in
        /// modes 0, 3, 4 and 5, and all other types in modes 0, 1 and 2. With types 0 to 3, baseR 2
        /// and mode 1, the result is true, true, false, true, false.
        /// </summary>
        private bool[] setup1dMeterArray(propCalcMode pcm)
        {
            var meterTypes = MeterTypeList.GetMeterTypes(this);
            int maxID = 0;
            for (int i = 0; i < meterTypes.Types.Count; ++i)
            {
                maxID = Math.Max(maxID, meterTypes.Types[i].meterTypeID);
            }
            maxID = maxID + 1;

            var metersInvolved = new bool[maxID + 1];
            // set the invalid entry to false also
            metersInvolved[maxID] = false;

            for (int j = 0; j < maxID; ++j)
            {
                var x1 = (j == pcm.baseR || j == pcm.bridgeR);
                if (x1)
                {
                    metersInvolved[j] = pcm.mode == 0 || pcm.mode == 3 || pcm.mode == 4 || pcm.mode == 5;
                }
                else
                {
                    metersInvolved[j] = pcm.mode == 0 || pcm.mode == 1 || pcm.mode == 2;
                }
            }
            return metersInvolved;
        }

        /// <summary>
        /// Builds pair flags. Mode 0 allows every pair; mode 1 allows pairs where neither end is
        /// baseR or bridgeR; mode 2 allows all but pairs where both are; mode 3 allows pairs with
        /// at least one; mode 4 pairs with both; mode 5 pairs with exactly one; other modes allow
        /// none. With baseR 2 in mode 5, (0,2) is allowed but (2,2) and (0,1) are not. maxID is
        /// returned as the largest id + 1.
        /// </summary>
        private bool[,] setup2dMeterArray(propCalcMode pcm, out int maxID)
        {
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(this);
            maxID = 0;
            for (int i = 0; i < meterTypes.Types.Count; ++i)
            {
                maxID = Math.Max(maxID, meterTypes.Types[i].meterTypeID);
            }
            maxID = maxID + 1;
            // an extra entry, all false, is kept for invalid meter types
            bool[,] legalMeterTypes = new bool[maxID + 1, maxID + 1];
            for (int i = 0; i < maxID; ++i)
            {
                legalMeterTypes[maxID, i] = false;
                legalMeterTypes[i, maxID] = false;
            }
            for (int i = 0; i < maxID; ++i)
            {
                bool b1 = (i == pcm.baseR || i == pcm.bridgeR);
                for (int j = 0; j < maxID; ++j)
                {
                    bool b2 = (j == pcm.baseR || j == pcm.bridgeR);
                    if (pcm.mode == 0)
                    {
                        legalMeterTypes[i, j] = true;
                    }
                    if (pcm.mode == 1)
                    {
                        legalMeterTypes[i, j] = !b1 && !b2;
                    }
                    else if (pcm.mode == 2)
                    {
                        //  don't do BB pairs
                        legalMeterTypes[i, j] = !(b1 && b2);
                    }
                    else if (pcm.mode == 3)
                    {
                        legalMeterTypes[i, j] = (b1 || b2);
                    }
                    else if (pcm.mode == 4)
                    {
                        legalMeterTypes[i, j] = b1 && b2;
                    }
                    if (pcm.mode == 5)
                    {
                        legalMeterTypes[i, j] = b1 ^ b2;
                    }
                }
            }
            return legalMeterTypes;
        }

        /// <summary>
        /// Path of Results.csv in the active directory, read by getActiveReportPtsFromFile and
        /// written by SaveAllReportPtsToFile.
        /// </summary>
        internal string getActiveResultsFile()
        {
            return this.get_active_directory() + "\\Results.csv";
        }

        /// <summary>
        /// Each of these directory getters creates its folder when missing, so the returned path
        /// names an existing directory at that moment.
        /// </summary>
        internal static string getStandardDirectory()
        {
            string stdDir = DataPath.GetSmartGridDir() + "\\Standard";
            if (!Directory.Exists(stdDir))
            {
                Directory.CreateDirectory(stdDir);
            }
            return stdDir;
        }

        internal static string getAllTransmittersDirectory()
        {
            string allTransmittersDir = DataPath.GetSmartGridDir() + "\\AllTransmitters";
            if (!Directory.Exists(allTransmittersDir))
            {
                Directory.CreateDirectory(allTransmittersDir);
            }
            return allTransmittersDir;
        }

        /// <summary>
        /// "Open" paths come from getopen_data_path and "active" ones from get_active_directory;
        /// LoadModel sets both to the same folder.
        /// </summary>
        internal string getOpenNodesDirectory()
        {
            string nodesDir = getopen_data_path() + "\\nodes";
            if (!Directory.Exists(nodesDir))
            {
                Directory.CreateDirectory(nodesDir);
            }
            return nodesDir;
        }

        internal string getActiveNodesDirectory()
        {
            var nDir = get_active_directory();
            string nodesDir = nDir + "\\nodes";
            if (!Directory.Exists(nodesDir))
            {
                Directory.CreateDirectory(nodesDir);
            }
            return nodesDir;
        }

        internal static string getAllNodesDirectory()
        {
            string nodesDir = getAllTransmittersDirectory() + "\\nodes";
            if (!Directory.Exists(nodesDir))
            {
                Directory.CreateDirectory(nodesDir);
            }
            return nodesDir;
        }

        internal string getOpenLinksDirectory()
        {
            string linksDir = getopen_data_path() + "\\links";
            if (!Directory.Exists(linksDir))
            {
                Directory.CreateDirectory(linksDir);
            }
            return linksDir;
        }

        internal string getActiveLinksDirectory()
        {
            var nDir = get_active_directory();
            string linksDir = nDir + "\\links";
            if (!Directory.Exists(linksDir))
            {
                Directory.CreateDirectory(linksDir);
            }
            return linksDir;
        }

        /// <summary>
        /// Loads style data for the active directory, using meter type ids read from file rather
        /// than the cached meterTypes, and the real transmitter count without the placeholder.
        /// </summary>
        internal StyleInfoPair getStyleInfoPair()
        {
            string styleFile = get_active_directory() + "\\" + StyleInfoPair.getStyleFilename();
            var meterTypes = MeterTypeList.GetMeterTypesFromFile(this);
            var items = meterTypes.Types;
            var ids = items.Select(item => item.meterTypeID);
            StyleInfoPair stl;
            IReadOnlyList<TransmitterData> txs = this.GetTransmitters();
            int numTx = txs.Count - 1;
            StyleInfoPair.LoadAction(styleFile, out stl, ids, numTx);

            return stl;
        }

        /// <summary>
        /// Always yields a usable model: a default one bound to activeDir when the file is missing
        /// (false), a fresh default when deserialization fails (false), or the stored one. After
        /// loading, the data paths are set, overriding whatever the file held, and Bump upgrades
        /// older files. A missing file returns before those steps.
        /// </summary>
        internal static bool LoadModel(out ModelParameters model, string activeDir)
        {
            string modelFileName = activeDir + "\\AdvancedMesh.xml";
            model = new ModelParameters();
            model.set_active_directory(activeDir);
            if (!File.Exists(modelFileName))
                return false;

            TextReader reader = new StreamReader(modelFileName);
            bool ok = true;
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(ModelParameters));
                model = (ModelParameters)deserializer.Deserialize(reader);
            }
            catch (Exception)
            {
                model = new ModelParameters();
                ok = false;
            }
            finally
            {
                reader.Close();
            }
            model.setopen_data_path(activeDir);
            model.set_active_directory(activeDir);
            model.Bump();

            return ok;
        }

        /// <summary>
        /// The active directory comes from the saved SmartGridConfiguration.
        /// </summary>
        internal static bool Load(out ModelParameters model)
        {
            SmartGridConfiguration smartGridConfig = SmartGridConfiguration.ReadFromFile();
            var activeDir = smartGridConfig.GetSmartGridConfigurationDirectory();
            var ok = LoadModel(out model, activeDir);
            return ok;
        }

        /// <summary>
        /// Copies the building-height lookup setting into PutMetersOnTopOfBuildings first, so the
        /// file records the current value, then overwrites AdvancedMesh.xml in the active
        /// directory. Errors are shown and return false.
        /// </summary>
        internal bool Save()
        {
            try
            {
                PutMetersOnTopOfBuildings = Propagation.Use_building_db_for_height_lookup;
                string file = get_active_directory() + "\\AdvancedMesh.xml";
                TextWriter writer = new StreamWriter(file);
                XmlSerializer serializer = new XmlSerializer(typeof(ModelParameters));
                serializer.Serialize(writer, this);
                writer.Close();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("The following error was encountered while saving project:\n\n"
                    + e.Message);
                return false;
            }
            return true;
        }

        private void Bump()
        {
            var buildVersion = ProgTypeAndOptions.Version;
            var needToUpgrade = this.version.LessThan(buildVersion);
            if (!needToUpgrade) { return; }

            var v2 = new ALLATIA.Util.Version(8, 2, 1, 0);
            var needToUpgradeToV2 = this.version.LessThan(v2);
            if (needToUpgradeToV2)
            {
                this.createMetersParameters.numberPts = NUMBER_MODEL_PTS;
                this.createMetersParameters.tokenizedBNAStreetsDirectory = this.bna_streets_directory;
                this.createMetersParameters.tokenizedPolygonFilepath = this.service_area_polygon;
                this.createMetersParameters.streetsSetbackStdDev = this.Create_meters_dev;
                this.createMetersParameters.useSAB = this.create_meters_from_sab;
                this.createMetersParameters.streetsBuildingSetbackMean = this.Create_meters_near_buildings_setback_m;
                this.createMetersParameters.streetsOutsideBuildingsOnly = this.create_meters_outside_buildings_only;
                this.createMetersParameters.streetsSetbackMean = this.Create_meters_setback_m;
                this.createMetersParameters.GenerationSourceTypeAsInt = this.create_meters_selection - 1;
            }
            this.version = buildVersion;
        }

    }
}
