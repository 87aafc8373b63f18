/*
 * Builds one binary .rte coverage file per transmitter sector by computing a record for each
 * receiver point in the input list, all inside the constructor. For each sector whose propagation
 * model type passes supportedByAllatiaCsSignal, it sets up a TxSpec, an optional antenna pattern
 * and a cache key, then asks the shared CacheHolder for path loss to each receiver, either through
 * Parallel.For or a plain loop. Progress, labels and cancellation go through the taskUtils
 * singleton. Cache files are saved only when the run was not cancelled, and EndStatus reports
 * false after a cancel or an exception.
 */
using allatia;
using allatia.aMeshCache.MultiPointCache;
using allatia.antenna;
using allatia.geoDBUtils;
using allatia.propBasics.ext;
using allatia.propModel;
using allatia.sphericalGeometry;



using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;

using DateTime = System.DateTime;

using ALLATIA.propSigPipe;
using allatia.rte;
using ALLATIA.allatiaPipelineBridge;


namespace BraleVio.Studies
{
    /// <summary>
    /// All work runs in the constructor, so callers create an instance and then read EndStatus to
    /// learn whether the study finished.
    /// </summary>
    public class GenerateMPRFiles
    {
        #region Fields
        /// <summary>
        /// Set to true before the study starts and cleared when the user cancels or any exception
        /// is caught.
        /// </summary>
        private bool endStatus;
        /// <summary>
        /// Entered only in read mode, by GetAntPatternGainValue, so parallel receiver iterations do
        /// not block each other on it.
        /// </summary>
        internal ReaderWriterLockSlim readWriteLock;
        #endregion Fields

        #region Public Methods
        public bool EndStatus
        {
            get { return endStatus; }
        }
        /// <summary>
        /// The four per-sector lists are indexed by the same txIndex as rteHeaderList and need at
        /// least as many elements, otherwise the resulting ArgumentOutOfRangeException ends in the
        /// catch block. rxSpecList gives the receiver points, and each output file holds one record
        /// per receiver.
        /// </summary>
        public GenerateMPRFiles(string rteDirName, List<RTEHeader> rteHeaderList, List<int> txSpecPropGroupList, List<double> txStudyPtSpacingList, List<double> txStudyRadiusList, List<RxSpec> rxSpecList, List<string> rxSpecNameList, bool clearCache = false, bool useMultiThreading = true, bool useSectorStudyRadius = true)
        {
            // Set before the try block so that a run with no cancel and no exception reports true.
            endStatus = true;
            readWriteLock = new ReaderWriterLockSlim();

            DateTime start = DateTime.MinValue;

            try
            {

                start = DateTime.Now;
                // Initialised before TaskCount and the labels are set on the same singleton.
                allatia.taskUtils.Singleton.InitSingleton();
                // This fixed height goes both into TxSpec and into CacheHolder.SetPropagation for
                // every sector.
                double txHtAGL = 2000;

                // Old .rte files are removed first, so the directory afterwards holds only sectors
                // written in this run. The extra EndsWith filter is needed because a three-letter
                // search pattern in Directory.GetFiles also matches longer extensions such as
                // ".rtex".
                IEnumerable<string> rteFileList = System.IO.Directory.GetFiles(rteDirName, "*.rte").Where(item => item.EndsWith(".rte"));
                foreach (var file in rteFileList)
                    File.Delete(file);

                // The folder name is appended with no separator, so GetProjectDir must already end
                // with one for the cache to sit inside the project directory.
                string cacheDir = ALLATIA.Util.DataPath.GetProjectDir() + "cache";
                string cacheName = "MultiPoint";
                CacheHolder holder = new CacheHolder(cacheDir);
                // The cache is initialised before it can be deleted, and clearCache wipes both the
                // external and in-memory entries for this name.
                holder.aCache.initializeCache(cacheName);
                if (clearCache)
                {
                    holder.aCache.deleteExternalCache(cacheName);
                    holder.aCache.deleteAllCache(cacheName);
                }

                // One task per sector-receiver pair, e.g. 3 sectors × 1000 receivers = 3000.
                // TasksDone only advances for sectors whose model is supported.
                allatia.taskUtils.Singleton.TaskCount = rteHeaderList.Count * rxSpecList.Count;

                ParallelOptions parallelOptions = new ParallelOptions();

                int nMaxThreads = System.Environment.ProcessorCount;
                // Leaves one core free when there is more than one, e.g. 8 processors give 7
                // threads, and 1 processor gives 1.
                nMaxThreads = System.Environment.ProcessorCount > 1 ? System.Environment.ProcessorCount - 1 : System.Environment.ProcessorCount;

                // start is reset here, so the elapsed time measured later covers only the sector
                // loop.
                start = DateTime.Now;

                for (int txIndex = 0; txIndex < rteHeaderList.Count; txIndex++)
                {
                    RTEHeader rteHeader = rteHeaderList[txIndex];
                    allatia.taskUtils.Singleton.TaskLabel1 = "Processing transmitter/sector:  " + rteHeader.sectorId;
                    // For txIndex 0 of 5 sectors this shows "5 of 5 sites remaining", so the count
                    // includes the sector being processed.
                    allatia.taskUtils.Singleton.TaskLabel2 = "\t" + (rteHeaderList.Count - txIndex) + " of " + rteHeaderList.Count + "\tsites remaining";

                    int propGroupId = txSpecPropGroupList[txIndex];
                    allatia.propModel.PropGroup currentPropGroup = allatia.propModel.Singleton_PropGroup.Get(propGroupId);
                    // A sector whose model type is not supported is skipped completely, and no
                    // .rte file is written for it.
                    if (currentPropGroup.propModelType.supportedByAllatiaCsSignal())
                    {
                        List<IndividualPoint> ptList = new List<IndividualPoint>();

                        double txTerrainElev = 0.0;
                        GetTerrainElevation(rteHeader.txLatD, rteHeader.txLngD, out txTerrainElev, false);

                        var txSpec = new TxSpec(rteHeader.txLatD, rteHeader.txLngD, rteHeader.txSiteElev, rteHeader.txAntHt, txHtAGL, rteHeader.freqMHz, rteHeader.AntPolarizationAxisType);
                        AntennaPatternAtSite antPatAtSite = null;
                        AntennaPattern antPattern = null;
                        // A pattern is loaded only when a file name is given and the file exists.
                        // Otherwise antPattern stays null and every receiver gets 0 dB antenna
                        // gain.
                        if (rteHeader.txAntFileName != null && rteHeader.txAntFileName.Length > 0)  // For RSS omni, there will be no antPatternFile
                        {
                            string antFileName = rteHeader.txAntFileName;
                            int unitNo = -1;
                            if (System.IO.File.Exists(antFileName))
                            {
                                allatia.antenna.Singleton.LoadAntennaPattern(antFileName, ref unitNo, ref antPattern);
                                antPatAtSite = new AntennaPatternAtSite(antPattern, rteHeader.txAntAzimuth
                                                                                  , rteHeader.beamTiltAng
                                                                                  , rteHeader.beamTiltAzimuth, 1);
                            }
                            else
                                antPattern = null;
                        }

                        double ptSpacing_m = 0.03;
                        // The defaults above are always overwritten by the per-sector list values.
                        ptSpacing_m = txStudyPtSpacingList[txIndex];
                        double txStudyRadius = 50;
                        txStudyRadius = txStudyRadiusList[txIndex];
                        PropModel propM = new PropModel(propGroupId, txSpec, ptSpacing_m, true);
                        // The prop group's xk is later used by GetAntPatternGainValue as the k
                        // factor for the elevation angle.
                        double xk = propM.propGroup.xk;

                        uint propCRC32 = currentPropGroup.crc32;
                        uint terrainCRC32 = allatia.terrain.Singleton.CRC32OfTypeAndLocations();
                        uint clutterCRC32 = allatia.groundCover.Singleton.CRC32OfTypeAndLocation();
                        // XOR of the propagation, terrain and clutter checksums, so a change in
                        // any of the three gives a different cache key for this transmitter.
                        uint crc32 = propCRC32 ^ terrainCRC32 ^ clutterCRC32;
                        TxLocate txLocate_ = new TxLocate(txIndex, rteHeader, propGroupId, ptSpacing_m, crc32);
                        txLocate_.id = holder.aCache.getTxLocateIndex(txLocate_);
                        // Registers this transmitter with the cache holder before any
                        // getPropagation call for its receivers.
                        CacheHolder.SetPropagation(txLocate_, ptSpacing_m, txHtAGL);

                        int begin = 0;
                        int end = rxSpecList.Count;
                        #region MultiThreading
                        if (useMultiThreading)
                        {
                            parallelOptions.MaxDegreeOfParallelism = nMaxThreads;
                            // Keyed by receiver index because Parallel.For finishes iterations in
                            // any order. The keys are sorted afterwards to restore the rxSpecList
                            // order.
                            ConcurrentDictionary<int, IndividualPoint> ptDict = new ConcurrentDictionary<int, IndividualPoint>();

                            Parallel.For(begin, end, parallelOptions, threadIndex =>
                            {
                                // Cancellation is checked per receiver. Skipped iterations add no
                                // point, and the sector is abandoned just after the loop.
                                if (!allatia.taskUtils.Singleton.CancelPressed)
                                {
                                    // Reset inside each iteration, so every RxLocate on this path
                                    // is built with counter 0.
                                    int rxLocateCounter = 0;
                                    RxSpec rxSpec = rxSpecList[threadIndex];
                                    double antPatGainValue = 0.0;

                                    double bearing, distance;
                                    txSpec.bearingAndDistance_ALLATIA_Radius(rxSpec.rxLat, rxSpec.rxLng, out bearing, out distance);
                                    IndividualPoint ipt = null;
                                    // Equivalent to: radius checking is off, or the receiver lies
                                    // within txStudyRadius.
                                    if (!useSectorStudyRadius || (useSectorStudyRadius && distance <= txStudyRadius))
                                    {

                                        // Gain is computed only for file-based antennas whose
                                        // pattern was actually loaded.
                                        if (antPattern != null && rteHeader.antType == RTEHeader.RTEAntennaType.RTEAnt_File)
                                        {
                                            antPatGainValue = GetAntPatternGainValue(antPatAtSite, txSpec, rxSpec, xk);
                                        }
                                        // Locate the current point
                                        RxLocate key = new RxLocate(rxSpec, rxLocateCounter);
                                        key.id = holder.aCache.getRxLocateIndex(key);
                                        RFAnswer rf = holder.getPropagation(txLocate_, key);

                                        // ERP in dBW plus antenna gain minus path loss, e.g. 30 +
                                        // (−3) − 120 = −93.
                                        double polarityH_eerpDBm = rteHeader.txMaxERPDBW + antPatGainValue - rf.pathlossDB;
                                        // Adds 30 + 77.22 + 20·log10(f); at 100 MHz that is −93 +
                                        // 30 + 77.22 + 40 = 54.22.
                                        double polarityH_intensityDBuVm = polarityH_eerpDBm + 30 + 77.22 + 20 * Math.Log10(txSpec.freqMhz);

                                        // The first float carries the value from the line above,
                                        // and the second carries the field-strength value.
                                        float intensity_dBuVm = (float)polarityH_eerpDBm;
                                        float intensity_dBuVm_E_m = (float)polarityH_intensityDBuVm;
                                        float unused = 0.0f;
                                        // Horizontal and vertical records get identical values.
                                        PointPolarityData ppdH = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, rf.excessPathLoss, unused);
                                        PointPolarityData ppdV = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, rf.excessPathLoss, unused);
                                        ipt = new IndividualPoint(rxSpec, ppdH, ppdV, rf.fresnelZoneClearance, rf.downLinkObstacleCount);
                                    }
                                    else
                                    {
                                        // Points outside the radius are still written, so the file
                                        // keeps one record per receiver, filled with −3200, excess
                                        // loss 300, zero clearance and zero obstacles.
                                        float intensity_dBuVm = -3200;
                                        float intensity_dBuVm_E_m = -3200;
                                        float excess_pl = 300;
                                        float unused = 0.0f;
                                        float fresnel_zone_clearance = 0.0f;
                                        int obst_count = 0;

                                        PointPolarityData ppdH = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, excess_pl, unused);
                                        PointPolarityData ppdV = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, excess_pl, unused);
                                        ipt = new IndividualPoint(rxSpec, ppdH, ppdV, fresnel_zone_clearance, obst_count);
                                    }

                                    // Each iteration has a unique index, so this add never
                                    // collides.
                                    ptDict.TryAdd(threadIndex, ipt);

                                    allatia.taskUtils.Singleton.TasksDone++;
                                }
                            });
                            // Leaves the sector loop: the current sector's file is not written and
                            // later sectors are not processed.
                            if (allatia.taskUtils.Singleton.CancelPressed)
                            {
                                break;
                            }
                            // Sorting the indices puts ptList in the same order as rxSpecList.
                            List<int> sortedKeys = ptDict.Keys.ToList();
                            sortedKeys.Sort();
                            foreach (int key in sortedKeys)
                            {
                                ptList.Add(ptDict[key]);
                            }
                            // Write the RTE file
                            string rteShort = rteHeader.sectorId + ".rte";
                            // The path is joined with a backslash.
                            string rteName = rteDirName + "\\" + rteShort;
                            RTEFile rteFile = new RTEFile(rteShort, rteHeader, ptList);
                            rteFile.WriteBinary(rteName);
                        }
                        #endregion MultiThreadingml
                        else
                        {
                            // Sequential path: points are appended in input order, so no sorting
                            // is needed. Cancellation is not checked inside this loop.
                            int rxLocateCounter = 0;
                            for (int rxIndex = 0; rxIndex < rxSpecList.Count; rxIndex++)
                            {
                                // Reset for every receiver, so each RxLocate here is also built
                                // with counter 0.
                                int currentPtCount = 0;
                                double antPatGainValue = 0.0;
                                RxSpec rxSpec = rxSpecList[rxIndex];
                                double bearing, distance;
                                txSpec.bearingAndDistance_ALLATIA_Radius(rxSpec.rxLat, rxSpec.rxLng, out bearing, out distance);

                                IndividualPoint ipt = null;
                                // Same radius rule as the parallel path.
                                if (!useSectorStudyRadius || (useSectorStudyRadius && distance <= txStudyRadius))
                                {
                                    if (antPattern != null && rteHeader.antType == RTEHeader.RTEAntennaType.RTEAnt_File)
                                    {
                                        antPatGainValue = GetAntPatternGainValue(antPatAtSite, txSpec, rxSpec, xk);
                                    }
                                    RxLocate key = new RxLocate(rxSpec, currentPtCount);
                                    key.id = holder.aCache.getRxLocateIndex(key);
                                    RFAnswer rf = holder.getPropagation(txLocate_, key);

                                    // Same level formula as the parallel path, e.g. 30 dBW + 0 dB
                                    // gain − 110 dB path loss = −80.
                                    double polarityH_eerpDBm = rteHeader.txMaxERPDBW + antPatGainValue - rf.pathlossDB;
                                    double polarityH_intensityDBuVm = polarityH_eerpDBm + 30 + 77.22 + 20 * Math.Log10(txSpec.freqMhz);

                                    float intensity_dBuVm = (float)polarityH_eerpDBm;
                                    float intensity_dBuVm_E_m = (float)polarityH_intensityDBuVm;
                                    float unused = 0.0f;
                                    PointPolarityData ppdH = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, rf.excessPathLoss, unused);
                                    PointPolarityData ppdV = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, rf.excessPathLoss, unused);
                                    ipt = new IndividualPoint(rxSpec, ppdH, ppdV, rf.fresnelZoneClearance, rf.downLinkObstacleCount);
                                }
                                else
                                {
                                    // Same sentinel record as the parallel path, keeping one
                                    // record per receiver.
                                    float intensity_dBuVm = -3200;
                                    float intensity_dBuVm_E_m = -3200;
                                    float excess_pl = 300;
                                    float unused = 0.0f;
                                    float fresnel_zone_clearance = 0.0f;
                                    int obst_count = 0;

                                    PointPolarityData ppdH = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, excess_pl, unused);
                                    PointPolarityData ppdV = new PointPolarityData(intensity_dBuVm, intensity_dBuVm_E_m, excess_pl, unused);
                                    ipt = new IndividualPoint(rxSpec, ppdH, ppdV, fresnel_zone_clearance, obst_count);
                                }
                                ptList.Add(ipt);

                                allatia.taskUtils.Singleton.TasksDone++;

                                rxLocateCounter++;
                            }
                            // Write the RTE file
                            string rteShort = rteHeader.sectorId + ".rte";
                            string rteName = rteDirName + "\\" + rteShort;
                            RTEFile rteFile = new RTEFile(rteShort, rteHeader, ptList);
                            // The file is named after sectorId, so two headers with the same
                            // sectorId end in the same path.
                            rteFile.WriteBinary(rteName);
                        }

                    }
                }
                DateTime stop = DateTime.Now;

                TimeSpan timer = stop - start;
                double timerMsec = timer.TotalMilliseconds;


                // Write the cache files so we don't have to do this again next time
                if (!allatia.taskUtils.Singleton.CancelPressed)
                {
                    holder.aCache.SaveCacheFiles(cacheName);
                }
                else
                {
                    endStatus = false;
                }

                // Resets the shared progress state. This line is not reached when an exception is
                // thrown.
                allatia.taskUtils.Singleton.Clear();
            }
            catch (Exception ex)
            {
                // Failures are reported through a WinForms message box and not rethrown, so
                // callers see them only as EndStatus false.
                System.Windows.Forms.MessageBox.Show("Multipoint study failure: \r\n" + ex.ToString());
                endStatus = false;
            }
        }
        #endregion Public Methods

        #region Methods
        /// <summary>
        /// Computes path loss to a receiver whose height is measured above terrain, and returns
        /// excess loss, Fresnel clearance and obstacle count through out parameters. The 64.64
        /// value is passed by ref as the clearance's starting value. The returned coordinates dLat
        /// and dLng are discarded.
        /// </summary>
        internal double CalcPathLoss(PropModel propM, TxSpec txSpec, RxSpec rxSpec, out float excessPathLoss, out float fresnelZoneClearance, out int obstacleCount)
        {
            RemoteHeight.Type rxReferHtType = RemoteHeight.Type.AboveTerrain;
            double fresnel_zone_clearance = 64.64f;
            double path_loss_db = 0;

            // Throws before any calculation when no model is supplied.
            if (propM == null)
            {
                throw new System.ArgumentException("The PropModel has not been set.  Have you called SetPropagation()?");
            }
            double dLat = 0, dLng = 0;
            allatia.propModel.Pathloss_Response resp = propM.calc_pathloss(rxSpec.rxLat, rxSpec.rxLng, rxReferHtType, rxSpec.rxHt, ref dLat, ref dLng, ref path_loss_db, ref fresnel_zone_clearance);
            fresnelZoneClearance = (float)fresnel_zone_clearance;
            excessPathLoss = (float)resp.Xpl;
            obstacleCount = resp.ObstacleCount;

            // Clamps very low results, e.g. −1500 dB becomes −1000 dB. Values above −1000 pass
            // through unchanged.
            if (path_loss_db < -1000)
                path_loss_db = -1000;

            return path_loss_db;

        }
        /// <summary>
        /// Returns false when the terrain lookup fails. With addBuildingHeight it also returns
        /// false when the building lookup fails, and elevM then still holds the bare terrain
        /// elevation.
        /// </summary>
        public static bool GetTerrainElevation(double latD, double lngD, out double elevM, bool addBuildingHeight)
        {
            var dbType = new allatia.terrain.TerrainDBType();
            bool out2 = allatia.terrain.Singleton.GetElevation(latD, lngD, out elevM, ref dbType);
            if (!out2)
            {
                return false;
            }
            if (addBuildingHeight)
            {
                double buildingHeightM;
                int heightType;
                bool out3 = allatia.features.Singleton.Get_building_height(latD, lngD, out buildingHeightM, out heightType);
                if (!out3)
                {
                    return false;
                }
                else
                {
                    // Building height is added only after both lookups succeed.
                    elevM += buildingHeightM;
                }
            }
            return true;
        } // END GetTerrainElevation

        /// <summary>
        /// Finds the bearing and distance on a sphere of WGS84 major radius, then the elevation
        /// angle between the antenna tip and the receiver tip, and reads both pattern cuts at that
        /// bearing and angle. The two values are multiplied and converted with 20·log10, e.g. 0.5 ×
        /// 0.8 = 0.4 gives about −7.96 dB. A zero pattern value yields negative infinity.
        /// </summary>
        private double GetAntPatternGainValue(AntennaPatternAtSite antPatAtSite, TxSpec txSpec, RxSpec rxSpec, double xk)
        {
            try
            {
                // Entered inside the try block, with the finally block releasing it, so the lock
                // is freed even when the pattern lookup throws.
                readWriteLock.EnterReadLock();

                double bearing, distance;
                SphereUtils.GetBearingAndDistance(txSpec.txLat, txSpec.txLng
                                                , rxSpec.rxLat, rxSpec.rxLng
                                                , allatia.geoMap.Spheroid.WGS84.majorRadius_m
                                                , out bearing, out distance);
                double dist_km = distance / 1000;

                // Both heights are site elevation plus antenna height, matching the terms used in
                // GetAngleOfElevationInRads.
                double h1 = txSpec.txSiteElev + txSpec.txHt;
                double h2 = rxSpec.rxSiteElev + rxSpec.rxHt; 

                double R = 6370;
                double k = xk;  // p825_k with mu1=1 and mu2=1
                // With k = 4/3 this gives 2 × 6370 × 1.333 ≈ 16,987 km.
                double obstruct_dist_km = 2 * R * k;

                double angle_of_elevation = allatia.propBasics.Utils.GetAngleOfElevationInRads(h1, h2, dist_km, obstruct_dist_km);
                // Converts radians to degrees for the pattern lookup, e.g. 0.01 rad ≈ 0.573°.
                double angle_deg = angle_of_elevation * 360 / (2 * Math.PI);

                double azimuthGain, vertGain;
                antPatAtSite.getPatternValue(bearing, angle_deg, out azimuthGain, out vertGain);
                double gainLinear = azimuthGain * vertGain;
                double gainDBDBm = 20 * Math.Log10(gainLinear);

                return gainDBDBm;
            }
            finally
            {
                readWriteLock.ExitReadLock();
            }
        }
        #endregion Methods
    }
}
