/*
 * Keeps an in-memory and on-disk cache of radio signal results between transmitters and meters and
 * between pairs of meters, with one txCache slot per transmitter, and computes missing entries on
 * demand. On construction it rebuilds empty slots and compares each meter's and meter type's CRC
 * against the values saved in the cache directory to find changed meters. It then maps every meter
 * to its nearest transmitter and, for the external propagation model, loads the per-sector binary
 * files. Lookups check a slot's dictionary first and otherwise run the propagation code and store
 * the result; margins are the signal minus the meter type's receive threshold. Writes rewrite only
 * files whose entry count changed, or all of them after removals, and a recorded size of -1 marks
 * a meter-to-meter kind that was not loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ALLATIA.Core.SmartGrid;
using System.Threading.Tasks;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.Cache;
using System.Windows.Forms;
using ALLATIA.Util;
using System.Diagnostics;
using System.IO;
using ALLATIA.Geo;
using ALLATIA.Core;

namespace AMeshModel
{
    /// <summary>
    /// Slot numbers used throughout are transmitter indices, and every loop over theTxDataList in
    /// this class starts at position 1, so position 0 is never read, written or searched.
    /// </summary>
    public class Pathlossmanager
    {
        /// <summary>
        /// Selects both the dictionary and the file prefix: TRANS is transmitter-to-meter, and
        /// METER_FORWARD and METER_SIDE are the two meter-to-meter dictionaries of a txCache.
        /// </summary>
        public enum cacheType { TRANS, METER_FORWARD, METER_SIDE };

        /// <summary>
        /// Static, so it is shared by every instance; it is held around single-slot file reads,
        /// cache writes and the directory delete.
        /// </summary>
        internal static readonly object _CACHE_LOCK = new object();
        /// <summary>
        /// Guards the cacheSizePer dictionaries and the progress counter, which the parallel read
        /// updates from several threads at once.
        /// </summary>
        internal static readonly object _CACHE_REPORT_LOCK = new object();
        ModelParameters model;
        /// <summary>
        /// Filled only by InitMeterPoints and keyed by meterIndex.
        /// </summary>
        Dictionary<int, MeterBase>  dictFromIndextoMeterBase = new Dictionary<int, MeterBase>();

        /// <summary>
        /// Propagation used to compute new entries; ResetPathlossPropagation replaces it, and its
        /// prop_model decides whether cache files are read at all.
        /// </summary>
        Propagation fromModelpropagate;
        /// <summary>
        /// Transmitter index to TransmitterData, built by InitTransmitters; ComputeTMElement, the
        /// single-sector write and the stats method look transmitters up here.
        /// </summary>
        Dictionary<int, TransmitterData> dictFromIndextoTransmitterList;
        /// <summary>
        /// Entry counts per transmitter slot from the last read or write of each cache kind;
        /// WriteToFile compares them with the current counts to decide whether a file needs
        /// rewriting, and -1 marks a meter-to-meter kind that was not loaded.
        /// </summary>
        Dictionary<int, int> cacheSizePerTxM = new Dictionary<int, int>();
        Dictionary<int, int> cacheSizePerMM = new Dictionary<int, int>();
        Dictionary<int, int> cacheSizePerMMSide = new Dictionary<int, int>();
        /// <summary>
        /// True when at least one current meter is missing from the saved meter CRC file or its
        /// meter type CRC changed; while false, saved entries are accepted without checking their
        /// meter indices.
        /// </summary>
        bool needToUsedictMeterIDToTransmitterIndex = false;
        /// <summary>
        /// Meter index to the slot whose forward dictionary holds its meter-to-meter entries. A
        /// negative value marks a meter whose CRC no longer matches the saved one, and
        /// Fixup_dictMeterIDToTransmitterIndex turns all values positive after loading.
        /// </summary>
        Dictionary<int, int> dictMeterIDToTransmitterIndex = new Dictionary<int, int>();
        /// <summary>
        /// Hop range limits in km that cap the distance passed to RunPropagation; they stay at 2
        /// until SetupDeviceRangeLimits runs at the end of the constructor.
        /// </summary>
        public double MaxRouterRadius = 2;
        public double MaxRepeaterRadius = 2;
        public double MaxMeterRadius = 2;

        /// <summary>
        /// One txCache per entry of model.GetTransmitters(), replaced as a whole by
        /// DeleteCacheInMemoryAndReset_theCache.
        /// </summary>
        public txCache[] theCache;
        /// <summary>
        /// Per-transmitter propagation objects used by ComputeTMElement for the external model,
        /// indexed the same way as theCache.
        /// </summary>
        public PropagationTX[] txPropProxy;
        /// <summary>
        /// Receive threshold per meter type, indexed by meterTypeID in the margin methods.
        /// </summary>
        double[] threshold;

        /// <summary>
        /// Task owner taken from the model; used for progress text, cancellation checks and running
        /// the bulk read under a wait dialog.
        /// </summary>
        internal TaskOwner waitOwner;

        /// <summary>
        /// Chooses which meter-to-meter file ReadFromFile loads: the side file when true, the
        /// forward file when false.
        /// </summary>
        private bool streamingSideways;
        public bool StreamingSideways
        {
            get { return streamingSideways; }
            set { streamingSideways = value; }
        }

        /// <summary>
        /// Each radius is the larger of two hop limits; for example Repeater2RouterHopMaxKM 3 and
        /// RouterHopMaxKM 5 give MaxRouterRadius 5.
        /// </summary>
        private void SetupDeviceRangeLimits()
        {
            LargeScaleMeshControls theLSC = model.scaleableMeshControl;
            MaxRouterRadius = Math.Max(theLSC.Repeater2RouterHopMaxKM, theLSC.RouterHopMaxKM);
            MaxRepeaterRadius = Math.Max(theLSC.Repeater2RepeaterHopMaxKM, theLSC.Repeater2MeterHopMaxKM);
            MaxMeterRadius = Math.Max( theLSC.Repeater2MeterHopMaxKM, theLSC.HopMaxKM);
        }
        /// <summary>
        /// Rebuilds all cache state in a fixed order: directory, transmitter group, transmitter
        /// list and lookup dictionary, empty slots, meter CRC checks, and only then cache files.
        /// ProcessRawPoints must run before reading because it fills dictMeterIDToTransmitterIndex
        /// and the flag that decide which saved entries are kept.
        /// </summary>
        internal void TheCacheNeedsToBeResetDueToMxxFileChanges()
        {
            string dirPath = GetCacheDirectoryPropGroup();
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            // The verify branch does not call SetupTxGroupToUse; it may instead switch
            // transmitter-to-meter results to direct mode.
            if (model.NeedToVerifyMxx())
            {
                VerifyTxGroupAndMxx(true, true);
            }
            else
            {
                model.SetupTxGroupToUse(model.selectedTxGroup);
            }

            model.InitTxDataList(true);

            InitTransmitters(model.theTxDataList);
            // saveVersion is the transmitter entry count minus two, so it is negative when the
            // list holds only position 0 and zero when it holds one transmitter.
            int saveVersion = DeleteCacheInMemoryAndReset_theCache();
            ProcessRawPoints();

            // In single-sector mode with at least two transmitters nothing is read here; one
            // sector is loaded later through ReadSingleCacheforName, which also runs the fixup.
            if (usingSingleSectorName && saveVersion > 0)
            {
                return;
            }

            // load up cache
            if (saveVersion >= 0)
            {
                // Files are read only for the external propagation model, but the fixup runs
                // either way so later lookups see positive slot numbers.
                if (fromModelpropagate.prop_model == Propagation.propModel.FromExternal)
                    ReadAllCacheFiles(model.theTxDataList, 0);
                Fixup_dictMeterIDToTransmitterIndex();
            }
        }
        public bool usingSingleSectorName = false;
        internal bool theCacheHasBeenFiddled;

        /// <summary>
        /// The model, task owner and propagation are set before the reset because it reads all
        /// three; defer turns on single-sector mode, in which the reset can skip the bulk file
        /// read.
        /// </summary>
        public Pathlossmanager(ModelParameters _model,  Propagation propInUse, bool defer)
        {
            this.usingSingleSectorName = defer;
            this.model = _model;
            waitOwner = model.taskOwner;
            fromModelpropagate = propInUse;
            TheCacheNeedsToBeResetDueToMxxFileChanges();

            SetupDeviceRangeLimits();
        }

        /// <summary>
        /// Every path adopts the new propagation. The result is true only when the new one is
        /// external and the old one was not, or both are external with different propGroup values;
        /// for example external group 1 to external group 2 returns true, external to any other
        /// model returns false.
        /// </summary>
        internal bool ResetPathlossPropagation(Propagation propagate)
        {
            if (propagate.prop_model == Propagation.propModel.FromExternal)
            {// task read external propagation
                if (fromModelpropagate.prop_model != Propagation.propModel.FromExternal)
                {
                    fromModelpropagate = propagate;
                    return true;
                }
                else if (fromModelpropagate.propGroup != propagate.propGroup)
                {
                    fromModelpropagate = propagate;
                   return true;
                }
            }
            fromModelpropagate = propagate;
            return false;
        }
        /// <summary>
        /// Loads one sector's files into its slot and then makes the slot numbers positive,
        /// completing the load the constructor skipped in single-sector mode.
        /// </summary>
        internal void ReadSingleCacheforName(string singleSectorName)
        {
            ReadASingleCacheFile(model.theTxDataList,singleSectorName);
            Fixup_dictMeterIDToTransmitterIndex();
        }
        /// <summary>
        /// Builds the SmartGrid directory plus Cache followed by the model's propagation group, for
        /// example Cache3 for group 3, using group 0 when the model or its propagation is null, and
        /// creates the directory if needed. Every cache file path in this class is built from this.
        /// </summary>
        string GetCacheDirectoryPropGroup()
        {
            int group = 0;
            if(model != null && model.propagate != null)
            group = model.propagate.propGroup;

            string cacheDir = DataPath.GetSmartGridDir() + "\\Cache" + group.ToString() + "\\";
            if (!Directory.Exists(cacheDir))
            {
                Directory.CreateDirectory(cacheDir);
            }

            return cacheDir;
        }
        /// <summary>
        /// Deletes, with all contents, each subdirectory of the SmartGrid directory whose full path
        /// as returned by GetDirectories contains Cache, which covers every propagation group at
        /// once.
        /// </summary>
        internal static void ClearCacheDirectories()
        {
            string rootDir = DataPath.GetSmartGridDir();
            string[] rootDirs = Directory.GetDirectories(rootDir);
            foreach (string d in rootDirs)
            {
                if (d.Contains("Cache"))
                {
                    Directory.Delete(d, true);
                }
            }
        }

        /// <summary>
        /// Runs the quick consistency check and, when repair is allowed, the overload that also
        /// outputs a treated file name; if both fail, transmitter-to-meter results switch to direct
        /// mode and an optional warning is shown. The return value is true on every path, so
        /// callers learn the outcome only through getTMDirect.
        /// </summary>
        internal bool VerifyTxGroupAndMxx(bool showWarning, bool AttemptFix)
        {
            bool flag = PreparePropagation.VerifyConsistency(model);
            if (!flag)
            {
                if (AttemptFix)
                {
                    string treatedFile = "";
                    flag = PreparePropagation.VerifyConsitency(model, out treatedFile);
                    if (!flag)
                    {
                        model.propagate.getTMDirect = true;
                        if (showWarning)
                            MessageBox.Show("The current mxx file may be inconsistent with selected txgroup.\n" + "Check Switch to using direct connection to Sector");
                    }

                }
            }

            return true;
        }
        /// <summary>
        /// Keys are copied with ToList so the loop does not enumerate the dictionary it writes to.
        /// Abs turns the negative stale marks set by WriteActiveMeterSetCRCToFile into plain slot
        /// numbers.
        /// </summary>
        internal void Fixup_dictMeterIDToTransmitterIndex()
        {
            foreach (int k in dictMeterIDToTransmitterIndex.Keys.ToList()) dictMeterIDToTransmitterIndex[k] = Math.Abs(dictMeterIDToTransmitterIndex[k]);
        }
        /// <summary>
        /// Position i holds the threshold of meter type list position i, and the margin methods
        /// index it by meterTypeID, so meterTypeID must be below the number of types.
        /// </summary>
        internal void makeThresholdArray()
        {
            MeterTypeList mtl = MeterTypeList.GetMeterTypes(model);
            int n_types = mtl.Types.Count;
            threshold = new double[n_types];
            for (int i = 0; i < n_types; ++i)
            {
                threshold[i] = mtl.Types[i].rx_threshold;
            }
        }

        /// <summary>
        /// Reads sector files in parallel starting after lastCacheIndexfinished, which with START 0
        /// is position 1. Progress divides by the full list count, so with a list of 10 three
        /// finished files report 100 * 3 / 10 = 30 percent.
        /// </summary>
        internal void ReadAllCacheFilesInner(List<TransmitterData> tdList)
        {
            int source = lastCacheIndexfinished + 1;
            int endTask = tdList.Count;
            theCacheHasBeenFiddled = false;

            int finished = 0;

            // A cancellation surfacing as OperationCanceledException ends the loop quietly,
            // keeping the slots already read in memory.
            try
            {
                // Each iteration writes a different theCache slot, but the cacheSizePer
                // dictionaries are shared across iterations and are written under _CACHE_REPORT_LOCK.
                Parallel.For(source, endTask, txIndex =>
                {
                    TransmitterData td = tdList[txIndex];
                    string sector = td.sectorName;
                    uint crc = td.SavedCRCValue;
                    ReadFromFile(theCache[txIndex], sector,txIndex,crc);
                    int progress;
                    lock (Pathlossmanager._CACHE_REPORT_LOCK)
                    {
                        // Incrementing and reporting under the same lock means no two threads read
                        // the same finished count.
                        progress = (100 * ++finished / endTask);
                        waitOwner.SetProgressAndText(progress, "Reading " + endTask + " cache files, " + progress + "% done."); 
                    }
                });
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Sequential form of the bulk read: it checks for cancellation before each sector and
        /// records the last completed position in lastCacheIndexfinished so a later call can resume
        /// after it.
        /// </summary>
        internal void ReadAllCacheFilesInnerOrig(List<TransmitterData> tdList)
        {
            theCacheHasBeenFiddled = false;

            DateTime before = DateTime.Now;

            for (int i = lastCacheIndexfinished + 1; i < tdList.Count; i++)
            {
                if (waitOwner.IsCancelled())
                {
                    lastCacheIndexfinished = i - 1;
                    return;
                }

                // For example with 11 entries, position 6 shows 100 * 5 / 10 = 50 percent.
                int percent = 100 * (i - 1) / (tdList.Count - 1);
                waitOwner.SetProgressAndText(percent, "Reading cache files, " + percent + "% done.");
                TransmitterData td = tdList[i];
                string sector = td.sectorName;
                uint crc = td.SavedCRCValue;

                lock (_CACHE_LOCK)
                {
                    ReadFromFile(theCache[i], sector, i, crc);
                }


            }
            DateTime after = DateTime.Now;
            TimeSpan diff = after - before;
        }

        /// <summary>
        /// Linear search from position 1 for the first transmitter whose sectorName matches; later
        /// entries with the same name are never read and an unknown name reads nothing.
        /// </summary>
        internal void ReadASingleCacheFile(List<TransmitterData> tdList, string sector)
        {
            for (int k = 1; k < tdList.Count; k++)
            {
                TransmitterData td = tdList[k];
                if (td.sectorName == sector)
                {
                    uint crc = td.SavedCRCValue;

                    lock (_CACHE_LOCK)
                    {
                        ReadFromFile(theCache[k], sector, k, crc);
                    }
                    break;
                }
            }

        }
        /// <summary>
        /// Resume point for bulk reads: reading starts at the position after it.
        /// </summary>
        int lastCacheIndexfinished;
        /// <summary>
        /// Runs the parallel read under the wait dialog. After a cancel it reports how far it got
        /// and asks the user: Yes deletes the cache directory and resets memory, any other answer
        /// starts the read again from lastCacheIndexfinished, and this can repeat as long as the
        /// user keeps cancelling.
        /// </summary>
        internal void ReadAllCacheFiles(List<TransmitterData> tdList, int START)
        {
            lastCacheIndexfinished = START;
            string processDescription = "Reading Cached Propagations for " + (tdList.Count - 1) + " sectors ";
            if (needToUsedictMeterIDToTransmitterIndex)
            {
                processDescription = processDescription + "while checking for moved meters.";
            }
            Action asyncCallTask =
                delegate
                {
                    ReadAllCacheFilesInner(tdList);
                };

                bool cancelled = waitOwner.RunWithWait(processDescription, asyncCallTask, false, "Cancel", false);

                if (cancelled)
                {
                    // For example lastCacheIndexfinished 25 with 51 entries gives 25 * 100 / 50 =
                    // 50 percent.
                    int nread = lastCacheIndexfinished * 100 / (tdList.Count - 1);
                    DialogResult result = MessageBox.Show(
                        "Reading of cache was cancelled at " + nread.ToString() + "percent.\n",
                        "Select \"yes\" if you want to delete the cache and start over?",
                        MessageBoxButtons.YesNo);
                    if (result != DialogResult.Yes)
                    {
                        // semi-continue processing
                        ReadAllCacheFiles(tdList, lastCacheIndexfinished);
                    }
                    else
                    {
                        DeleteAllCacheFiles();
                    }
                }
        }

        /// <summary>
        /// Forward meter-to-meter count last read or written for the slot; 0 when nothing was
        /// recorded and -1 when the forward file was not loaded.
        /// </summary>
        internal int GetMMCacheSizeForTxLastRW(int tx)
        {
            int count = 0;
            cacheSizePerMM.TryGetValue(tx, out count);
            return count;
        }
        /// <summary>
        /// Same for the side dictionary, which is -1 whenever the forward file was the one loaded.
        /// </summary>
        internal int GetMMSideCacheSizeForTxLastRW(int tx)
        {
            int count = 0;
            cacheSizePerMMSide.TryGetValue(tx, out count);
            return count;
        }
        /// <summary>
        /// Transmitter-to-meter count last read or written for the slot, 0 when nothing was
        /// recorded.
        /// </summary>
        internal int GetTMCacheSizeForTxLastRW(int tx)
        {
            int count = 0;
            cacheSizePerTxM.TryGetValue(tx, out count);
            return count;
        }

        /// <summary>
        /// Discards all cached results by building new, empty txCache and PropagationTX objects for
        /// every transmitter entry and reloading the thresholds; the cacheSizePer counts are left
        /// as they were. The return value is the entry count minus two: 5 entries give 3 and 1
        /// entry gives -1, which the reset uses to decide whether to read files.
        /// </summary>
        internal int DeleteCacheInMemoryAndReset_theCache()
        {
            makeThresholdArray();
            var txlist = model.GetTransmitters();
            int n_tx = txlist.Count-1;
            theCache = new txCache[n_tx+1];
            txPropProxy = new PropagationTX[n_tx+1];            
            for (int i = 0; i < n_tx+1; ++i)
            {
                theCache[i] = new txCache();
                txPropProxy[i] = new PropagationTX();
            }
            return n_tx-1;
        }

        /// <summary>
        /// Replaces every slot's side dictionary with an empty one and marks its size -1, so
        /// WriteToFile leaves the side files on disk untouched.
        /// </summary>
        internal void RemoveSidewaysCacheFromMemory()
        {
            {
                int nn = model.GetTransmitters().Count;
                for (int i = 0; i < nn; ++i)
                {
                    theCache[i].sideMeterMeterResults = new mmPairDict();
                    cacheSizePerMMSide[i] = -1;
                }
            }
        }
        /// <summary>
        /// Reruns the meter CRC check and reads all files into the existing slots without clearing
        /// them first, so loaded entries are added to, or replace, what is already in memory.
        /// </summary>
        internal void RereadSavedCacheIntoMemory()
        {
            ProcessRawPoints();
            ReadAllCacheFiles(model.theTxDataList,0);
            Fixup_dictMeterIDToTransmitterIndex();
            return;
        }

        /// <summary>
        /// Removes the current group's cache directory under the file lock, then empties the
        /// in-memory slots.
        /// </summary>
        internal void DeleteAllCacheFiles()
        {
            lock (_CACHE_LOCK)
            {
                string dirPath = GetCacheDirectoryPropGroup();
                if (Directory.Exists(dirPath))
                {
                    Directory.Delete(dirPath, true);
                }
            }
            DeleteCacheInMemoryAndReset_theCache();
        }

        /// <summary>
        /// Writes slots 1 onward by list position and returns without writing anything when the
        /// slot count differs from the list length. Any exception stops the loop and is shown in a
        /// message box.
        /// </summary>
        internal void WriteAllCacheFiles(List<TransmitterData> tdList)
        {
            try
            {
                if (theCache.Length != tdList.Count)
                {
                    return;
                }
                string dirPath = GetCacheDirectoryPropGroup();

                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                lock (_CACHE_LOCK)
                {
                    for (int i = 1; i < tdList.Count; i++)
                    {
                        TransmitterData td = tdList[i];
                         string sector = td.sectorName;
                        uint crc = td.SavedCRCValue;
                        int index = td.index;
                       
                        WriteToFile(theCache[i], sector, i, crc);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("writing cachefile exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Looks the transmitter up by its index and writes the slot with the same index; an
        /// unknown index shows a message and writes nothing.
        /// </summary>
        internal void WriteSingleCacheFiles(int txid)
        {
            TransmitterData td ;
            bool foundit = dictFromIndextoTransmitterList.TryGetValue(txid, out td);
            if (!foundit)
            {
                System.Windows.Forms.MessageBox.Show("unhappy dictionary to transmitter listfor id=" + txid);
                return;
            }
            string dirPath = GetCacheDirectoryPropGroup();
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            string sector = td.sectorName;
            uint crc = td.SavedCRCValue;
            int index = td.index;
            lock (_CACHE_LOCK)
            {
                WriteToFile(theCache[index], sector, index, crc);
            }
        }
        /// <summary>
        /// Writes slot td.index without a dictionary lookup; exceptions are shown to the user
        /// instead of propagating.
        /// </summary>
        internal void WriteSingleCacheFiles(TransmitterData td)
        {
            string dirPath = GetCacheDirectoryPropGroup();
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            string sector = td.sectorName;
            uint crc = td.SavedCRCValue;
            int index = td.index;
            try
            {
                lock (_CACHE_LOCK)
                {
                    WriteToFile(theCache[index], sector, index, crc);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("writeToCacche\n"+ex.Message);
            }
        }

        /// <summary>
        /// While no meter is new or retyped every saved pair is kept; otherwise both ends must be
        /// meters in the current raw point list. Meters whose CRC changed still have a key, stored
        /// negative, so they pass this test.
        /// </summary>
        bool IsMMPairUptodate(mm_pair mmp)
        {
            if (!needToUsedictMeterIDToTransmitterIndex) return true;
            if (!dictMeterIDToTransmitterIndex.ContainsKey(mmp.head)) return false;
            if (!dictMeterIDToTransmitterIndex.ContainsKey(mmp.tail)) return false;
            return true;
        }
        /// <summary>
        /// Same rule for the meter index of a transmitter-to-meter record.
        /// </summary>
        bool IsMeterWithhIndexUptodate(int mi)
        {
            if (!needToUsedictMeterIDToTransmitterIndex) return true;
            if (!dictMeterIDToTransmitterIndex.ContainsKey(mi)) return false;
            return true;
        }
        /// <summary>
        /// Needs at least one transmitter besides position 0. Each old CRC map is read before the
        /// method that overwrites the same file runs, which is why the calls are in this order.
        /// </summary>
        internal void ProcessRawPoints()
        {
            if (model.theTxDataList.Count < 2)
            {
                return;
            }
            List<PtResult> rawPoints = model.GetRawPoints();
            if (rawPoints == null)
            {
                // If no points are loaded yet, the raw model is loaded once and the lookup
                // repeated; still none means the cache cannot be initialised.
                model.LoadRawModel();
                rawPoints = model.GetRawPoints();
                if(rawPoints == null)
                {
                    MessageBox.Show("There is no points file available to initialize the cache");
                    return;
                }
            }

            Dictionary<int, uint> dictOldMeterTypeIDToCRCvalue =    GetMeterTypesCRCMapFromFile();
            Dictionary<int, bool> MeterTypeKeepCurrent                   = getStaleMeterTypes(dictOldMeterTypeIDToCRCvalue);
            Dictionary<int, uint> dictOldMeterIDToCRCvalue  = GetMeterSetCRCMapFromFile();

            // OfType keeps only the items that are MeterBase instances.
            List<MeterBase> rawPoints_e = rawPoints.OfType<MeterBase>().ToList();
            
            WriteActiveMeterSetCRCToFile(rawPoints_e, dictOldMeterIDToCRCvalue, MeterTypeKeepCurrent);
        }

        /// <summary>
        /// Rewrites the meterTypes file with each type's current ID and CRC as 8-byte records and
        /// returns a map that is true for types whose CRC equals the one in oldDict. A type whose
        /// CRC changed maps to false, which later marks every meter of that type as changed.
        /// </summary>
        internal Dictionary<int, bool> getStaleMeterTypes(Dictionary<int, uint> oldDict)
        {
            Dictionary<int,bool> MeterTypeCurrent = new Dictionary<int,bool>();


            MeterTypeList mtl = MeterTypeList.GetMeterTypes(model);

            string filePath = MakeFileInSGCacheDir("meterTypes");
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }

            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            FileStream newfile = new FileStream(filePath, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(newfile);

            for (int i = 0; i < mtl.Types.Count; ++i)
            {
                int mtype = mtl.Types[i].meterTypeID;
                uint theCRC = mtl.Types[i].GetCRCValue();
                bw.Write(mtype);
                bw.Write(theCRC);
                uint oldCRC = 0;
                oldDict.TryGetValue(mtype, out oldCRC);
                bool currentType = (oldCRC == theCRC);
                MeterTypeCurrent[mtype] = currentType;
            }
            bw.Close();
            return MeterTypeCurrent;
        }
        /// <summary>
        /// Path of a file directly inside the group cache directory, such as the meters or
        /// meterTypes file.
        /// </summary>
        string MakeFileInSGCacheDir(string theFile)
        {
            
            string filePath = GetCacheDirectoryPropGroup() + theFile;
            return filePath;
        }

        /// <summary>
        /// Rebuilds dictMeterIDToTransmitterIndex and the flag from scratch and rewrites the meters
        /// file with each meter's index and current CRC. A meter is current only if it is in the
        /// old file, its type is current and its CRC matches; every meter is mapped to its nearest
        /// transmitter, negated when not current, so meter 17 nearest to transmitter 4 with a
        /// changed CRC is stored as -4.
        /// </summary>
        internal bool WriteActiveMeterSetCRCToFile(
            List<MeterBase> rawList, 
            Dictionary<int, uint> oldDict,
            Dictionary<int, bool> MeterTypeCurrent)
        {
            this.dictMeterIDToTransmitterIndex = new Dictionary<int, int>(rawList.Count);
            this.needToUsedictMeterIDToTransmitterIndex = false;

            string filePath = MakeFileInSGCacheDir("meters");
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }           
            FileStream newfile = new FileStream(filePath, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(newfile);
            for (int i = 0; i < rawList.Count; ++i)
            {
                MeterBase mb = rawList[i];
                uint current = mb.GetCRC();
                int meterIndex = rawList[i].meterIndex;

                bw.Write(meterIndex);
                bw.Write(current);

                uint saved;

                bool found = oldDict.TryGetValue(meterIndex, out saved);
                bool current_mType = false;
                MeterTypeCurrent.TryGetValue(rawList[i].meterTypeID, out current_mType);
                found = found && current_mType; // mtype is modified
                if (found)
                {
                    found = (saved == current);
                }
                else
                {
                    // Only a meter missing from the old file or with a changed type sets the flag;
                    // a meter found with a different CRC is marked by its negative slot alone.
                    needToUsedictMeterIDToTransmitterIndex = true;
                }
                dictMeterIDToTransmitterIndex[meterIndex] = GetClosestTxIndex(mb, found);

            }

            bw.Close();
            return true;
        }
        /// <summary>
        /// Both overloads build a meter index to CRC map, and a repeated meterIndex keeps the CRC
        /// of its last occurrence.
        /// </summary>
        internal static Dictionary<int, uint> getCRCDictFromPtList(List<MeterPt> meters)
        {
            Dictionary<int, uint> idToCRCfromOld = new Dictionary<int, uint>();
            foreach (MeterPt mp in meters)
            {
                idToCRCfromOld[mp.meterIndex] = mp.GetCRC();
            }
            return idToCRCfromOld;
        }

        internal static Dictionary<int, uint> getCRCDictFromPtList(List<PtResult> meters)
        {
            Dictionary<int, uint> idToCRCfromOld = new Dictionary<int, uint>();
            foreach (PtResult mp in meters)
            {
                idToCRCfromOld[mp.meterIndex] = mp.GetCRC();
            }
            return idToCRCfromOld;
        }

        /// <summary>
        /// Runs the same CRC comparison but removes every out-of-date meter's entries from all
        /// slots instead of rebuilding the meter map, and returns how many meters were removed. The
        /// meterTypes file is rewritten on the way, while the meters file is left as it is.
        /// </summary>
        internal int ElimateInconsistentMetersFromCache()
        {
            model.LoadRawModel();
            List<PtResult> rawPoints = model.GetRawPoints();
            if (rawPoints == null)
            {
                return 0;
            }
            Dictionary<int, uint> dictOldMeterTypeIDToCRCvalue = GetMeterTypesCRCMapFromFile();
            Dictionary<int, bool> MeterTypeKeepCurrent = getStaleMeterTypes(dictOldMeterTypeIDToCRCvalue);


            Dictionary<int, uint> dictOldMeterIDToCRCvalue = GetMeterSetCRCMapFromFile();

            List<MeterBase> rawPoints_e = rawPoints.OfType<MeterBase>().ToList();
            List<int> meterIDsWrong = GetMeterIndexesOutOfSync(rawPoints_e, dictOldMeterIDToCRCvalue, MeterTypeKeepCurrent);

            if (meterIDsWrong.Count > 0)
            {
                RemoveAlteredMetersFromAllCaches(meterIDsWrong);
            }

            return meterIDsWrong.Count;
        }

        /// <summary>
        /// A meter is out of sync when it is absent from the old file, its type's CRC changed, or
        /// its own CRC differs from the saved one; a meter with an unchanged CRC but a type marked
        /// false is still listed.
        /// </summary>
        internal List<int> GetMeterIndexesOutOfSync(
        List<MeterBase> rawList,
        Dictionary<int, uint> oldDict, 
        Dictionary<int, bool> MeterTypeCurrent)
        {
            List<int> MetersIndexesOutOfSync = new List<int> ();
            for (int i = 0; i < rawList.Count; ++i)
            {
                MeterBase mb = rawList[i];
                uint current = mb.GetCRC();
                
                int meterIndex = rawList[i].meterIndex;

                uint saved;

                bool found = oldDict.TryGetValue(meterIndex, out saved);
                bool current_mType  =  false;
                MeterTypeCurrent.TryGetValue(rawList[i].meterTypeID, out current_mType);
                if (!found || !current_mType)
                {
                    MetersIndexesOutOfSync.Add(meterIndex);
                    continue;
                }
                found = found && current_mType;  // mtype is modified
                if (found)
                {
                    if (saved != current)
                        MetersIndexesOutOfSync.Add(meterIndex);
                }
            }
            return MetersIndexesOutOfSync;
        }

        /// <summary>
        /// Scans positions 1 onward for the smallest getFastRelativeDistance2, and the strict
        /// comparison keeps the earlier transmitter on ties. Returns that transmitter's index,
        /// negated when valid is false, and 0 when the list holds no transmitters.
        /// </summary>
        internal int GetClosestTxIndex(MeterBase mb, bool valid)
        {
            double thedistance = double.MaxValue;
            int thedex = 0;
            for (int i = 1; i < model.theTxDataList.Count; ++i)
            {
                TransmitterData td = model.theTxDataList[i];
                double hd = td.getFastRelativeDistance2(mb);

                if (hd < thedistance)
                {
                    thedistance = hd;
                    thedex = td.index;
                }
            }
            if (!valid)
            {
                return -thedex;
            }
            return thedex;
        }

        /// <summary>
        /// Reads 8-byte records of int index and uint CRC until reading past the end throws, which
        /// is how the loop normally ends; a missing file gives an empty map and a repeated index
        /// keeps its last CRC. The loop bound only caps the record count.
        /// </summary>
        internal Dictionary<int, uint> GetMeterSetCRCMapFromFile()
        {
            string filePath = MakeFileInSGCacheDir("meters");
            Dictionary<int, uint> dictNewMeterIDToCRCvalue = new Dictionary<int, uint>();
            if (!File.Exists(filePath))
            {
                return dictNewMeterIDToCRCvalue;
            }
            FileStream getmeters = new FileStream(filePath, FileMode.Open);
            BinaryReader br = new BinaryReader(getmeters);
            try
            {
                for (int i = 1; i < 9999999; ++i)
                {
                    int midx = br.ReadInt32();
                    uint mCRC = br.ReadUInt32();
                    dictNewMeterIDToCRCvalue[midx] = mCRC;
                }
            }
            catch (Exception)
            {
                // normal exit
                // do nothing
            }
            br.Close();
            return dictNewMeterIDToCRCvalue;
        }

        /// <summary>
        /// Same record format and reading rules as the meters file, keyed by meter type ID.
        /// </summary>
        internal Dictionary<int, uint> GetMeterTypesCRCMapFromFile()
        {
            string filePath = MakeFileInSGCacheDir("meterTypes");
            Dictionary<int, uint> dictNewMeterIDToCRCvalue = new Dictionary<int, uint>();
            if (!File.Exists(filePath))
            {
                return dictNewMeterIDToCRCvalue;
            }

            FileStream gettypes = new FileStream(filePath, FileMode.Open);
            BinaryReader br = new BinaryReader(gettypes);
            try
            {
                for (int i = 1; i < 9999999; ++i)
                {
                    int mtype = br.ReadInt32();
                    uint mCRC = br.ReadUInt32();
                    dictNewMeterIDToCRCvalue[mtype] = mCRC;
                }
            }
            catch (Exception)
            {
                // normal exit
                // do nothing
            }
            br.Close();
            return dictNewMeterIDToCRCvalue;
        }
        /// <summary>
        /// Wraps each MeterPt in a MeterBase keyed by meterIndex; duplicate indices collapse to the
        /// last one and trigger the warning because the counts then differ.
        /// </summary>
        internal void InitMeterPoints(List<MeterPt> meters)
        {
            dictFromIndextoMeterBase = new Dictionary<int, MeterBase>();
            foreach (MeterPt _mp in meters)
            {
                dictFromIndextoMeterBase[_mp.meterIndex] = new MeterBase(_mp);
            }
            if (meters.Count != dictFromIndextoMeterBase.Count) MessageBox.Show("duplicated meterIndex problem");
        }

        internal int getCacheDictCount(){
            return (dictFromIndextoTransmitterList == null) ? 0 : dictFromIndextoTransmitterList.Count;
        }


        /// <summary>
        /// Indexes transmitters by td.index, skipping list position 0; the warning fires when two
        /// entries share an index, since the dictionary then holds fewer entries than the list.
        /// </summary>
        internal void InitTransmitters(List<TransmitterData> txs)
        {
            dictFromIndextoTransmitterList = new Dictionary<int, TransmitterData>();

              for (int i = 1; i < txs.Count; ++i)
            {
                TransmitterData td = txs[i];
                dictFromIndextoTransmitterList[td.index] = td;
            }
            if ((txs.Count - 1) != dictFromIndextoTransmitterList.Count)
                MessageBox.Show("Duplicate transmitter problem.");
        }

        /// <summary>
        /// Computes one transmitter-to-meter signal: with the external model through that
        /// transmitter's PropagationTX proxy limited to MaxRouterRadius, otherwise through the
        /// propagation model's margin including antenna gain. txID must have been registered by
        /// InitTransmitters or the lookup throws.
        /// </summary>
        double ComputeTMElement(int txID, MeterBase mb)
        {
            TransmitterData td = dictFromIndextoTransmitterList[txID];

            double maxKM = this.MaxRouterRadius;
            
            if (fromModelpropagate.prop_model == Propagation.propModel.FromExternal)
            {
                double partialResult = getNewPathLossForTransmitter(this.txPropProxy[txID], td,  mb, this.model, maxKM);
                return partialResult;
            }

            double marginIncludingAntennaGain;
            fromModelpropagate.getMarginAndSignal(td, mb, this.model, out marginIncludingAntennaGain);
            return marginIncludingAntennaGain;
        }

        /// <summary>
        /// Signal is transmitter power plus meter antenna gain minus antenna location loss minus
        /// path loss, with the path loss reduced by the pattern correction when the transmitter has
        /// a pattern. For example 30 dBm, gain 2, location loss 1 and loss 120 give -89; a
        /// correction of -3 raises the loss to 123 and the signal to -92. An unknown meter type
        /// returns -9999.7, which is cached like a real signal.
        /// </summary>
        double getNewPathLossForTransmitter(ALLATIA.Core.Cache.PropagationTX pt, TransmitterData td, MeterBase mb, ModelParameters mp, double maxKm)
        {
            MeterTypeList mtl = model.meterTypes;
            int nTypes = mtl.Types.Count;
            if (mb.meterTypeID >= nTypes)
            {
                return -9999.7;
            }
            MeterType mam = mtl.Types[mb.meterTypeID];
            double antennaGain = mam.antenna_gain - mam.antenna_location_loss;
            double heightCorrectionForTall = mb.Antenna_height ;
            // When building heights are looked up, the meter's height gains the building height at
            // its location and RunPropagation is told that end is tall.
            bool isTall = Propagation.Use_building_db_for_height_lookup;
            if (isTall) heightCorrectionForTall += Propagation.GetBuildingHeightWrapper(mb.latitude, mb.longitude);
            double distance = pt.RunPropagation(
                td.latLong, td.height, 
                td.frequency, 
                fromModelpropagate.propGroup, fromModelpropagate.GetPassThruSpacingKM(), 
                maxKm, 
                mb, heightCorrectionForTall, isTall);
             
            if (td.TheAntennaWrapper.HasAntennaPattern())
            {
                double azimuth = 0;
                double distSectoring = 0;
                Bearing.GetDistanceAndBearing(td.latLong, mb, out distSectoring, out azimuth);

                
                double endHeight = MeshUtilities.GetTerrainElevation(mb.latitude, mb.longitude, Propagation.Use_building_db_for_height_lookup) + mb.Antenna_height;
                // Elevation angle from the transmitter to the meter antenna in radians, converted
                // to degrees for the pattern lookup together with the bearing.
                double theta = Math.Atan2(endHeight - td.Elevation_and_height, 1000.0 * distSectoring);
                double offSet = td.TheAntennaWrapper.getCorrectionDB(azimuth, theta * (180.0 / Math.PI));
                distance -= offSet;

            }
            double signalIncludingAntenaGain = td.power_dBm + antennaGain - distance;

            return signalIncludingAntenaGain;
        }


        /// <summary>
        /// Memoized lookup: returns the value cached for (txID, meterIndex) in slot u, or computes,
        /// stores and returns it. Callers in this class pass the same number for u and txID.
        /// </summary>
        double getTheTMElement(int u, int txID, MeterBase mb)
        {
            tm_pair pair = new tm_pair(txID, mb.meterIndex);
            if (theCache[u].tranyMeterResults.ContainsKey(pair))
            {
                return theCache[u].tranyMeterResults[pair];
            }
            double newElem = ComputeTMElement(txID, mb);
            theCache[u].tranyMeterResults[pair] = newElem;
            return newElem;
        }
        /// <summary>
        /// Recomputes even when an entry exists and overwrites it.
        /// </summary>
        double ComputeNEWTMElement(int u, int txID, MeterBase mb)
        {
            tm_pair pair = new tm_pair(txID, mb.meterIndex);
            double newElem = ComputeTMElement(txID, mb);

            theCache[u].tranyMeterResults[pair] = newElem;
            return newElem;
        }

        /// <summary>
        /// Repeater base and bridge types get MaxRepeaterRadius, every other meter type
        /// MaxMeterRadius.
        /// </summary>
        double getMaxLimitforType(int mtype)
        {
            int baseID = model.scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            int bridgeID = model.scaleableMeshControl.theCapacityRouting.repeaterBridgeID;

            if (mtype == bridgeID || mtype == baseID)
                return MaxRepeaterRadius;
            else
                return MaxMeterRadius;

        }

        /// <summary>
        /// Uses a new PropagationTX per pair and always stores the result in the forward dictionary
        /// of slot u, whichever dictionary the caller is filling.
        /// </summary>
        double  ComputeMMElement(int u, mm_pair mp, MeterBase ma, MeterBase mb)
        {
            double maxKM = getMaxLimitforType(ma.meterTypeID);
            double eval = getNewPathLoss(new PropagationTX(), ma, mb, this.model, maxKM);
            theCache[u].meterMeterResults[mp] = eval;
            return eval;

        }

        /// <summary>
        /// Margin is the tail meter's tx_power plus both antenna gains minus both location losses
        /// minus the path loss from maa to mbb. For example power 20, gains 2 + 2, losses 1 + 1 and
        /// loss 110 give -88. Unknown types return -9999.1 and different frequencies -9119.2, and
        /// these values are cached like results.
        /// </summary>
        double getNewPathLoss(PropagationTX theProp, MeterBase maa,  MeterBase mbb, ModelParameters model, double maxKM)
        {
            double last_margin = -3333.33;
            MeterTypeList mtl = model.meterTypes;
            int nTypes = mtl.Types.Count;
            int aa = maa.meterTypeID;
            int bb = mbb.meterTypeID;
            if (aa >= nTypes || bb >= nTypes)
            {
                return -9999.1;
            }
            MeterType ta = (mtl.Types[aa]);
            MeterType tb = (mtl.Types[bb]);

            if (ta.Frequency != tb.Frequency) return -9119.2;
            double antennaGain = ta.antenna_gain + tb.antenna_gain;
            double antennaLocationLoss = ta.antenna_location_loss + tb.antenna_location_loss;
            float heightCorrectionForTallb = (float)mbb.Antenna_height;
            bool needsRounding = Propagation.Use_building_db_for_height_lookup;
            if (needsRounding)  heightCorrectionForTallb += (float)Propagation.GetBuildingHeightWrapper(mbb.latitude, mbb.longitude);

            double theFullLoss = theProp.RunPropagation(
                maa, maa.Antenna_height, 
                ta.Frequency, 
                fromModelpropagate.propGroup, fromModelpropagate.GetPassThruSpacingKM(), 
                maxKM,
                mbb, heightCorrectionForTallb, needsRounding);

            last_margin = tb.tx_power + (antennaGain - antennaLocationLoss) - theFullLoss;
            return last_margin;
        }
        /// <summary>
        /// Forward-dictionary lookup in slot u keyed by (a, b) in that order; a miss computes the
        /// value and stores it.
        /// </summary>
        double getTheMMElement(int u, MeterBase a, MeterBase b)
        {
            mm_pair pair = new mm_pair(a.meterIndex, b.meterIndex);

            {
                if (theCache[u].meterMeterResults.ContainsKey(pair))
                {

                    return theCache[u].meterMeterResults[pair];
                }
                else
                {
                    double newElem = ComputeMMElement(u,pair, a, b);
                    theCache[u].meterMeterResults[pair] = newElem;
                    return newElem;
                }
            }
        }
        /// <summary>
        /// METER_FORWARD uses meterMeterResults and METER_SIDE sideMeterMeterResults; since
        /// ComputeMMElement also writes the forward dictionary, a side miss fills both.
        /// </summary>
        double getTheMMElement(int u, MeterBase a, MeterBase b, cacheType ct)
        {
            mmPairDict mmDict = null;
            switch (ct)
            {
                case cacheType.METER_FORWARD:
                    mmDict = theCache[u].meterMeterResults;
                    break;
                case cacheType.METER_SIDE:
                    mmDict = theCache[u].sideMeterMeterResults;
                    break;
            }
            {
                mm_pair pair = new mm_pair(a.meterIndex, b.meterIndex);
                if (mmDict.ContainsKey(pair))
                {
                    return mmDict[pair];
                }
                double newElem = ComputeMMElement(u,pair, a, b);
                mmDict[pair] = newElem;
                return newElem;
            }
        }

        /// <summary>
        /// Uses the transmitter's index as both slot and transmitter; the link is good only when
        /// the signal is strictly above the meter type's threshold.
        /// </summary>
        internal bool IsMarginGoodAndReturnSignalFromCache(TransmitterData td, MeterBase meterPt, out double signal)
        {
            int t = td.index;
            signal = getTheTMElement(t, t, meterPt);    //this now factors in antenna gain

            return (signal > threshold[meterPt.meterTypeID]);
        }

        /// <summary>
        /// This method returns the margin and also the signal.
        /// </summary>
        internal double getMarginAndSignalFromCache(TransmitterData td, MeterBase meterPt, out double signal)
        {
            int t = td.index;
            signal = getTheTMElement(t, t, meterPt);    //this now factors in antenna gain

            // For example a signal of -85 with a threshold of -95 gives a margin of 10.
            double margin = signal - threshold[meterPt.meterTypeID];

            return margin;
        }
        /// <summary>
        /// Picks the slot from dictMeterIDToTransmitterIndex; a meter without an entry is assigned
        /// its nearest transmitter, which is stored so later lookups for it use the same slot.
        /// </summary>
        internal bool getMarginAndSignalFromCache(MeterBase a, MeterBase b, out double signal)
        {
            int u;
            bool hasU = dictMeterIDToTransmitterIndex.TryGetValue(a.meterIndex, out u);

   
            if (!hasU)
            {
                u = GetClosestTxIndex(a, true);
                dictMeterIDToTransmitterIndex[a.meterIndex] = u;
            }
            signal = getTheMMElement(u,a, b);  // gets the Tx power on this transmission

            return (signal > threshold[a.meterTypeID]);
        }

        /// <summary>
        /// Same slot choice, but success is margin &gt;= 0, so a signal exactly at the threshold
        /// counts as connected here while the strict comparisons elsewhere reject it: signal -95
        /// and threshold -95 give margin 0 and true.
        /// </summary>
        internal bool getCNXAndMarginAndSignalFromCache(MeterBase a, MeterBase b, out double signal, out double margin)
        {
            int u;
            bool hasU = dictMeterIDToTransmitterIndex.TryGetValue(a.meterIndex, out u);


            if (!hasU)
            {
                u = GetClosestTxIndex(a, true);
                dictMeterIDToTransmitterIndex[a.meterIndex] = u;
            }
            signal = getTheMMElement(u, a, b);  // gets the Tx power on this transmission
            margin = signal - threshold[a.meterTypeID];

            return (margin >= 0);
        }
        /// <summary>
        /// Uses the caller's slot directly, skipping the meter-to-slot map.
        /// </summary>
        internal bool getCNXAndMarginAndSignalFromCache(int knownU, MeterBase a, MeterBase b, out double signal, out double margin)
        {
            signal = getTheMMElement(knownU, a, b);  // gets the Tx power on this transmission
            margin = signal - threshold[a.meterTypeID];
            return (margin >=  0);
        }
        internal bool  getMarginAndSignalFromCache(int knownU, MeterBase a, MeterBase b, out double signal)
        {
           signal = getTheMMElement(knownU, a, b);  // gets the Tx power on this transmission

            return (signal > threshold[a.meterTypeID]);
        }
        /// <summary>
        /// cacheType selects which meter-to-meter dictionary of the slot is read and filled.
        /// </summary>
        internal bool getMarginAndSignalFromCache(int knownU, MeterBase a, MeterBase b, out double signal, cacheType ct)
        {
            signal = getTheMMElement(knownU, a, b, ct);  // gets the Tx power on this transmission
            return (signal > threshold[a.meterTypeID]);
        }
        /// <summary>
        /// Bypasses every cache and asks the propagation model directly; the obstruction output is
        /// discarded and success needs a margin above 0.
        /// </summary>
        internal bool getMarginAndSignalNoCache(MeterBase a, MeterBase b, out double signal)
        {
            double outobstruction;
            double margin = fromModelpropagate.getMarginAndSignal(a, b, this.model, out signal,out outobstruction);
            return (margin > 0);
        }


        /// <summary>
        /// Removes, in one slot only, every forward pair with the meter at either end and every
        /// transmitter-to-meter entry for it. Keys are collected first because removing from a
        /// Dictionary while enumerating it can break the enumeration; the fiddled flag forces the
        /// next write to rewrite files whose entry count might still match.
        /// </summary>
        internal void RemoveMeterFromCaches(int knownU, MeterPt mp)
        {
            theCacheHasBeenFiddled = true;
            int remIndex = mp.meterIndex;
            List<mm_pair> toBeRemoved = new List<mm_pair>();
            foreach (KeyValuePair<mm_pair, double> pair in theCache[knownU].meterMeterResults)
            {
                if (pair.Key.head == remIndex || pair.Key.tail == remIndex)
                {
                    toBeRemoved.Add(pair.Key);
                }
            }
            foreach (mm_pair mmp in toBeRemoved)
            {
                theCache[knownU].meterMeterResults.Remove(mmp);
            }


            List<tm_pair> toBeRemovedTM = new List<tm_pair>();
            foreach (KeyValuePair<tm_pair, double> pair in theCache[knownU].tranyMeterResults)
            {
                if (pair.Key.m == remIndex)
                {
                    toBeRemovedTM.Add(pair.Key);
                }
            }
            foreach (tm_pair tmp in toBeRemovedTM)
            {
                theCache[knownU].tranyMeterResults.Remove(tmp);
            }

        }

        internal void RemoveSingleAlteredMetersFromAllCaches(int mi)
        {
            theCacheHasBeenFiddled = true;
            List<int> mpiList = new List<int>();
            mpiList.Add(mi);
            RemoveAlteredMetersFromAllCaches(mpiList);
        }

        /// <summary>
        /// Removes forward pairs and transmitter-to-meter entries that touch any listed meter, in
        /// every slot; side dictionaries are not changed. The HashSet makes each membership test
        /// constant time however many meters are listed.
        /// </summary>
        internal void RemoveAlteredMetersFromAllCaches(List<int> mpiList)
        {
            if (mpiList.Count == 0) return;

            theCacheHasBeenFiddled = true;

            HashSet<int> meterIndexHash = new HashSet<int>();
            foreach (int mi in mpiList)
            {
                meterIndexHash.Add(mi);
            }
            for (int u = 0; u < theCache.Length; ++u)
            {
                List<mm_pair> toBeRemoved = new List<mm_pair>();
                foreach (KeyValuePair<mm_pair, double> pair in theCache[u].meterMeterResults)
                {
                    mm_pair mmp = pair.Key;
                    if (mmp != null)
                    {
                        if (meterIndexHash.Contains(pair.Key.head) || meterIndexHash.Contains(pair.Key.tail))
                        {
                            toBeRemoved.Add(pair.Key);
                        }
                    }
                }
                foreach (mm_pair mmp in toBeRemoved)
                {
                    theCache[u].meterMeterResults.Remove(mmp);
                }
                List<tm_pair> toBeRemovedTM = new List<tm_pair>();
                foreach (KeyValuePair<tm_pair, double> pair in theCache[u].tranyMeterResults)
                {
                    tm_pair tmp = pair.Key;
                    if (tmp != null && meterIndexHash.Contains(pair.Key.m))
                    {
                        toBeRemovedTM.Add(pair.Key);
                    }
                }
                foreach (tm_pair tmp in toBeRemovedTM)
                {
                    theCache[u].tranyMeterResults.Remove(tmp);
                }
            }
        }
        /// <summary>
        /// Summary for one transmitter of the counts last read or written next to the current
        /// in-memory counts, for the transmitter, forward and side dictionaries.
        /// </summary>
        public string getCacheFileStats(int txid)
        {
            string msg = "stats for tx=" + txid + " ";
            TransmitterData td;
            this.dictFromIndextoTransmitterList.TryGetValue(txid, out td);
            int transFileCount = GetTMCacheSizeForTxLastRW(txid);
            int transMemorySize = theCache[td.index].tranyMeterResults.Count;
            msg += "tmRead" + transFileCount + " tm_ mem" + transMemorySize;
            int MMFileCount = GetMMCacheSizeForTxLastRW(txid);
            int MMMemorySize = theCache[td.index].meterMeterResults.Count;
            msg += "MMRead" + MMFileCount + " MM_ mem" + MMMemorySize;

            int MMSideFileCount = GetMMSideCacheSizeForTxLastRW(txid);
            int MMMemorySizeSide = theCache[td.index].sideMeterMeterResults.Count;
            msg += "SIDE_Read" + MMSideFileCount + " SIDE_ mem" + MMMemorySizeSide;

            return msg;
        }


        /// <summary>
        /// The txCache parameter shadows the field. Each file is rewritten when its entry count
        /// differs from the last recorded one or when entries were removed since the last bulk
        /// read, because removals followed by additions can leave the count unchanged.
        /// Meter-to-meter kinds recorded as -1 were not loaded and are skipped so their files on
        /// disk survive.
        /// </summary>
        internal void WriteToFile(txCache theCache, string sector, int txx, uint crc)
        {
            string filePath = getCacheName(sector, cacheType.TRANS);
            int oldcount = GetTMCacheSizeForTxLastRW(txx);
            int newcount = theCache.tranyMeterResults.Count;
            bool doitWithoutDoubt = oldcount != newcount || theCacheHasBeenFiddled;
            if (doitWithoutDoubt)
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception)
                    {
                        // If the old file cannot be deleted the whole write is abandoned,
                        // including the meter files and the size updates.
                        return;
                    }
                }

                try { 
                FileStream newfile = new FileStream(filePath, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(newfile);
                
                    // File layout: the transmitter's 4-byte CRC, then 16-byte records of int
                    // transmitter, int meter index and double value.
                    bw.Write(crc);
                
                foreach (KeyValuePair<tm_pair, double> p in theCache.tranyMeterResults)
                {
                    bw.Write(p.Key.tx);
                    bw.Write(p.Key.m);
                    bw.Write(p.Value);
                }
                bw.Close();
                newfile.Close();

                }
                catch(Exception)
                {

                }
            }
            oldcount = GetMMCacheSizeForTxLastRW(txx);
            if (oldcount != -1)
            {
                newcount = theCache.meterMeterResults.Count;
                if (oldcount != newcount || theCacheHasBeenFiddled)
                {
                    writeOutCache(theCache.meterMeterResults, sector, cacheType.METER_FORWARD);
                }
            }

            oldcount = GetMMSideCacheSizeForTxLastRW(txx);
            if(oldcount != -1)
            {
                newcount = theCache.sideMeterMeterResults.Count;
                if (oldcount != newcount || theCacheHasBeenFiddled)
                {
                    writeOutCache(theCache.sideMeterMeterResults, sector, cacheType.METER_SIDE);
                }
                // The side size is refreshed only when it was not -1, whereas the forward and
                // transmitter sizes below are set unconditionally.
                cacheSizePerMMSide[txx] = theCache.sideMeterMeterResults.Count;
            }
            cacheSizePerMM[txx] = theCache.meterMeterResults.Count;
            cacheSizePerTxM[txx] = theCache.tranyMeterResults.Count;

        }

        /// <summary>
        /// Meter-to-meter files have no header, only 16-byte records of int head, int tail and
        /// double value, so the reader derives the record count from the file size alone. Delete or
        /// write failures end the method without any report.
        /// </summary>
        internal void writeOutCache(mmPairDict mpdict, string sector, cacheType ct)
        {
            
            string filePath = getCacheName(sector, ct);

            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception)
                {
                    return;
                }
            }

            try
            {
                FileStream newfile = new FileStream(filePath, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(newfile);
                foreach (KeyValuePair<mm_pair, double> p in mpdict)
                {
                    bw.Write(p.Key.head);
                    bw.Write(p.Key.tail);
                    bw.Write(p.Value);
                }
                bw.Close();
                newfile.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// CSV of every cached entry, with capacity estimated at 22 characters per entry. Forward
        /// pairs present in more than one slot are found by pairwise intersection and printed once,
        /// at their first occurrence; transmitter-to-meter rows are printed for every slot.
        /// </summary>
        internal string ToCSV()
        {
            int size = 0;
            int overheadPerLine = 22;
            foreach (txCache _c in theCache)
            {
                size += overheadPerLine * _c.meterMeterResults.Count;
                size += overheadPerLine * _c.tranyMeterResults.Count;
            }
            StringBuilder sb = new StringBuilder(size);
            sb.Append("Parent,Child,RSSI"+Environment.NewLine);


            List<IEnumerable<mm_pair>> listpairList = new List<IEnumerable<mm_pair>>();
            foreach (txCache c in theCache)
            {
                listpairList.Add(c.meterMeterResults.Select(x => x.Key));
            }
            List<mm_pair> repeatList = new List<mm_pair>();
            for (int i = 0; i < listpairList.Count; ++i)
            {
                IEnumerable<mm_pair> pairList1 = listpairList[i];
                for (int j = i + 1; j < listpairList.Count; ++j)
                {
                    IEnumerable<mm_pair> pairList2 = listpairList[j];
                    IEnumerable<mm_pair> commonPairs = pairList1.Intersect(pairList2);
                    if (commonPairs.Count() > 0)
                    {
                        repeatList.AddRange(commonPairs);
                    }
                }
            }

            List<mm_pair> doneList = new List<mm_pair>();
            foreach (txCache c in theCache)
            {
                foreach (KeyValuePair<tm_pair, double> pair in c.tranyMeterResults)
                {
                    int tx = pair.Key.tx, m = pair.Key.m;
                    double val = pair.Value;

                    // The #.## format rounds to two decimals, so -87.456 prints as -87.46, and a
                    // value of zero prints as an empty field.
                    sb.Append("t" + tx + ",m" + m + "," + val.ToString("#.##") + Environment.NewLine);
                }
                foreach (KeyValuePair<mm_pair, double> pair in c.meterMeterResults)
                {
                    mm_pair mm = pair.Key;
                    int head = mm.head;
                    int tail = mm.tail;

                    double val = pair.Value;
                    if (repeatList.Contains(mm))
                    {
                        if (doneList.Contains(mm)) continue;
                        else doneList.Add(pair.Key);
                    }
                    sb.Append("m" + head + ",m" + tail + "," + val.ToString("#.##") + Environment.NewLine);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Loads the transmitter file and one of the two meter-to-meter files into the given slot,
        /// recording the counts under the report lock because the parallel read calls this from
        /// several threads. The kind not loaded is recorded as -1 so WriteToFile will not overwrite
        /// its file with an empty dictionary.
        /// </summary>
        internal void ReadFromFile(txCache theCache, string sector, int txx, uint crc)
        {
            ReadingTMCacheDictionary(sector, theCache.tranyMeterResults, txx, crc);
            lock (_CACHE_REPORT_LOCK)
            {
                cacheSizePerTxM[txx] = theCache.tranyMeterResults.Count;
            }
            if (!StreamingSideways)
            {
                ReadingMMCacheDictionary(sector, cacheType.METER_FORWARD, theCache.meterMeterResults);
                lock (_CACHE_REPORT_LOCK)
                {
                    cacheSizePerMM[txx] = theCache.meterMeterResults.Count;
                    cacheSizePerMMSide[txx] = -1;
                }
            }
            else
            {
                ReadingMMCacheDictionary(sector, cacheType.METER_SIDE, theCache.sideMeterMeterResults);
                lock (_CACHE_REPORT_LOCK)
                {
                    cacheSizePerMMSide[txx] = theCache.sideMeterMeterResults.Count;
                    cacheSizePerMM[txx] = -1;
                }
            }

        }

        /// <summary>
        /// Entries are loaded only when the file's leading CRC equals the transmitter's saved CRC;
        /// otherwise nothing is added. Records whose meter fails IsMeterWithhIndexUptodate are
        /// skipped, and a truncated file keeps the records read before the error.
        /// </summary>
        internal void ReadingTMCacheDictionary(string sector,
            Dictionary<tm_pair, double> tranyMeterResult, int txx, uint crc)
        {
            string filePath = getCacheName(sector, cacheType.TRANS);
            if (!File.Exists(filePath)) return;

            using (FileStream gettrans = new FileStream(filePath, FileMode.Open))
            {
                using (BinaryReader tr = new BinaryReader(gettrans))
                {
                    long size = (new System.IO.FileInfo(filePath)).Length;
                    // Record count is the size minus the 4-byte header, divided by 16; a 36-byte
                    // file holds 2 records.
                    int nelem = ((int)(size - 4)) / 16;
                    int i = 0;
                    try
                    {
                        uint mCRC = tr.ReadUInt32();
                        if(mCRC == crc)
                        {
                            for (i = 0; i < nelem; ++i)
                            {
                                int tx = tr.ReadInt32();
                                int mi = tr.ReadInt32();
                                double val = tr.ReadDouble();
                                if (IsMeterWithhIndexUptodate(mi))
                                {
                                    tm_pair tm = new tm_pair(tx, mi);
                                    tranyMeterResult[tm] = val;
                                }
                            }
                        }
                        else
                        {
                            // have to recalc
                            tranyMeterResult = new Dictionary<tm_pair, double>();
                        }

                    }
                    catch (EndOfStreamException)
                    {
                        // do nothing
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // After a CRC mismatch the variable refers to a new empty dictionary, so 0 is recorded
            // here.
            lock (_CACHE_REPORT_LOCK)
            {
                cacheSizePerTxM[txx] = tranyMeterResult.Count;
            }
        }
        /// <summary>
        /// No header, so the record count is the size divided by 16, and 48 bytes hold 3 pairs;
        /// pairs failing IsMMPairUptodate are skipped and a missing file leaves the dictionary
        /// untouched.
        /// </summary>
        internal void ReadingMMCacheDictionary(string sector,
            cacheType ct, mmPairDict mpDict)
        {
            string filePath = getCacheName(sector, ct);
            if (!File.Exists(filePath)) return;

            using (FileStream getmm = new FileStream(filePath, FileMode.Open))
            {
                using (BinaryReader tr = new BinaryReader(getmm))
                {
                    int i = 0;
                    long size = (new System.IO.FileInfo(filePath)).Length;
                    int nelem = ((int)size) / 16;

                    try
                    {
                        for (i = 0; i < nelem; ++i)
                        {
                            int head = tr.ReadInt32();
                            int tail = tr.ReadInt32();
                            double val = tr.ReadDouble();
                            mm_pair mp = new mm_pair(head, tail);
                            if (IsMMPairUptodate(mp))
                            {
                                mpDict[mp] = val;
                            }
                        }
                    }
                    catch (EndOfStreamException)
                    {
                        // do nothing
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// The name is theCache_ plus trans_, meter_ or side_ plus the sector name, inside the
        /// group directory; sector S12 with TRANS gives theCache_trans_S12.
        /// </summary>
        private string getCacheName(string sector, cacheType theType)
        {
            string preString = "badEnumCall_";
            switch (theType) {
                case cacheType.METER_FORWARD:
                    preString = "meter_";
                    break;
                case cacheType.METER_SIDE:
                    preString = "side_";
                    break;
                case cacheType.TRANS:
                    preString = "trans_";
                    break;
            }
            
            string name = GetCacheDirectoryPropGroup() + "theCache_" + preString + sector;
            return name;
        }

    }
}
