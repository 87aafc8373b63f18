/*
 * Builds a hop-by-hop mesh over the model's meter points. Init wraps every raw point in a fresh
 * PtHopResult in allPoints and seeds connectionsFromPreviousStep with points that reach a
 * transmitter directly, by distance and propagation checks or by mxx grid lookups; pre-installed
 * meters are grouped by their recorded hop in hopToInstalled. RunHoppingPhase1 then calls
 * ConnectNextStep once per hop: candidates are cut into longitude bands handled in parallel, and
 * each candidate within hop distance of a previous-step point can take that point's hop set one
 * hop further on. The points connected at a step become the relays for the next. RunSimple is the
 * entry that runs Init and then the hopping, and the static members manage the mesh folders and
 * the sorting CSV file.
 */
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using SyleRa;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace AMeshModel
{
    internal class ScalableMesh
    {
        #region SCALABLE MEMBER VARIABLES
        /// <summary>
        /// Set by the constructor: the path manager's Tx group and mxx check when mxx files are
        /// used without direct TM, otherwise simply true.
        /// </summary>
        internal bool InitializaionIsValid;
        internal ModelParameters model;
        /// <summary>
        /// Serialises reads of router keys and merges of hop sets in ConnectNextStepINNER, because
        /// one previous-step point can fall into the longitude window of more than one parallel
        /// slice.
        /// </summary>
        private readonly object hopSetLock = new object();

        /// <summary>
        /// Propagation manager behind every margin and signal test, in the direct lookups and in
        /// the hop steps alike.
        /// </summary>
        internal ManagedPropagation propManSC;
        /// <summary>
        /// Set to the transmitter list count minus one, matching lookups that start at index 1, but
        /// DoMxxLookups overwrites it with the mxx header's transmitter count.
        /// </summary>
        internal int txCount;
        internal List<int>[,] allPointsIndexedbyTxHop;
        public  bool[] TheTxSelected;
        /// <summary>
        /// Rebuilt by Init from the pre-installed point file, and only when UsingPreexistingPts is
        /// set.
        /// </summary>
        internal List<PtResult> installedPts = new List<PtResult>();
        /// <summary>
        /// Pre-installed meters keyed by recorded hop; the hop-0 list seeds the first step, and the
        /// list for hop h is appended to the new connections after step h so that it relays at h+1.
        /// </summary>
        internal Dictionary<int, List<PtHopResult>> hopToInstalled = new Dictionary<int, List<PtHopResult>>();

        /// <summary>
        /// Relays for the next hop: Init fills it with the directly connected points, and
        /// RunHoppingPhase1 replaces it with each step's output.
        /// </summary>
        internal List<PtHopResult> connectionsFromPreviousStep = new List<PtHopResult>();
        /// <summary>
        /// Small meters (little x symbols) come from the meter db points and have a file on disk associated with them.  The xml file is there for the historical tab and the hop/rssi string helps us show the path.
        /// </summary>
        internal List<PtHopResult> AllPoints
        {
            get
            {
                return allPoints; 
            }
            set { allPoints = value; }
        }
        internal List<PtHopResult> allPoints = new List<PtHopResult>();

        internal List<PtHopResult> workingSet = new List<PtHopResult>();

        #endregion
        #region CONSTRUCTORS and FINALIZERS
        internal ScalableMesh(ModelParameters _model)
        {
            model = _model;
            model.LoadRawModel();
            // The raw model must be loaded before the propagation manager is built from it.
            propManSC = new ManagedPropagation(model, model.propagate);

            // Only a run that reads mxx data without direct TM lookups depends on the Tx group and
            // mxx files agreeing.
            if (model.UsingMxxFiles && !model.propagate.getTMDirect)
            {
                this.InitializaionIsValid = this.model.pathManager.VerifyTxGroupAndMxx(true, true);
            }
            else
            {
                this.InitializaionIsValid = true;
            }
        }
        #endregion
        #region INITIALIZATION

        internal bool CanInitMxx()
        {
            // When no header is loaded, a failed Reset is tried once more and its result is
            // returned, and txCount is left unset on that path.
            if (model.getMxxHeader() == null)
            {
                if (model.Reset() == false)
                {
                    string file = model.getInitialMxxfile();
                    return model.Reset();
                }
            }
            txCount = model.GetTransmitters().Count - 1;
            return true;
        }

        internal enum ErrorCode
        {
            NoError,
            MxxFileDoesntExist,
            PreexistingPtFileDoesntExist,
            PreexistingPtIsOrphan,
            MeterIndexCollision,
            ImportParametersError,
            TxIdMappingError,
            PreexistingInitializationError
        }

        /// <summary>
        /// Assigns hops to the initial loads of allpoints for the run
        /// </summary>
        internal ErrorCode Init(out int numbHookedup)
        {
            // Stays 0 on every error return, because it is set only once all the lookups have
            // finished.
            numbHookedup = 0;
            // Mxx state is cleared and the model reset before the CanInitMxx check, so a header
            // left over from an earlier run cannot satisfy it.
            model.KillMXX();
            model.Reset();
            model.updatePriorCalc();

            // An mxx failure counts as an error only when mxx files are in use; direct runs go on
            // without a header.
            if (!model.CanInitMxx() && model.UsingMxxFiles)
            {
                return ErrorCode.MxxFileDoesntExist;
            }
            txCount = model.GetTransmitters().Count - 1;

            List<PtResult> raw = model.GetRawPoints();
            // Every raw point becomes a new PtHopResult, so hop sets and RSSI values from any
            // earlier run are dropped.
            allPoints.Clear();
            foreach (PtResult pt in raw)
            {
                PtHopResult newPT = new PtHopResult(pt);
                allPoints.Add(newPT);
            }

            // Cleared here so that a run without pre-installed points starts with no relays left
            // over from an earlier run.
            connectionsFromPreviousStep.Clear();
            hopToInstalled.Clear();
            if (model.installedNetworkParameters.UsingPreexistingPts)
            {
                List<InstalledMeterPt> preInstalled;
                if(!model.GetInstalledPts(out preInstalled))
                {
                    return ErrorCode.PreexistingPtFileDoesntExist;
                }

                installedPts.Clear();
                foreach (InstalledMeterPt mi in preInstalled)
                {
                    installedPts.Add(new PtResult(mi));
                }

                // Rebuilds hopToInstalled from scratch, replacing any dictionary built earlier.
                getResultsFromPreexistingPts(installedPts, out hopToInstalled);
            }

            // Direct mode tests every point against all transmitters by distance and propagation;
            // otherwise only installed transmitters are tested that way, and the mxx grid supplies
            // the servers for the rest.
            if (model.propagate.getTMDirect ||  !model.UsingMxxFiles)
            {
                var Ts = model.GetTransmitters();
                List<PtHopResult> DirectTxP2P = DoP2PLookups(Ts, allPoints, model.propagate.initial_sector_range);
                connectionsFromPreviousStep.AddRange(DirectTxP2P);
            }
            else
            {
                var InstalledTransmitters = model.GetInstalledTransmitters();
                var TxP2P = DoP2PLookups(InstalledTransmitters, allPoints, model.propagate.initial_sector_range);
                connectionsFromPreviousStep.AddRange(TxP2P);

                //initialize connections
                List<PtHopResult> TxMxx = DoMxxLookups(allPoints);
                connectionsFromPreviousStep.AddRange(TxMxx);
            }

            // A point found by both the P2P and the mxx lookups is in the list twice and is
            // counted twice here.
            numbHookedup = connectionsFromPreviousStep.Count;
            // Locks go on after the direct connections exist, so the hop steps that follow see the
            // locked points.
            ApplyLocks();
            return ErrorCode.NoError;
        }

        /// <summary>
        /// Try to connect up all the meters directly to one of the ActiveSectors (usually small list of installed transmitters)  
        /// shared code with P2P for one PtHopResult ... returns true if it found a bunch of them.
        /// </summary>

        private Boolean DoLookupSignalUnconsidered(List<TransmitterData> ActiveSectors, PtHopResult pt, double maxDist)
        {
            bool PTisConnected = false;

            for (int i = 1; i < ActiveSectors.Count; i++)
            {
                TransmitterData tdata = ActiveSectors[i];

                double d = tdata.getDistanceKM(pt);
                if (d > maxDist)
                {
                    continue;
                }

                double signal;
                bool ok = propManSC.getMarginAndSignal(tdata, pt, out signal);
                if (ok)
                {
                    pt.txhopdist.AddHopper(new IHopAndDistance(tdata.index, 0));
                    pt.SetRSSIKeepBest(signal);
                    PTisConnected = true;
                }
            }
            return PTisConnected;
        }

        /// <summary>
        /// Try to connect up all the meters directly to one of the ActiveSectors (usually small list of installed transmitters)  
        /// shared code with P2P for one PtHopResult ... returns true if it found a bunch of them.
        /// </summary>
        private Boolean DoLookup(IReadOnlyList<TransmitterData> ActiveSectors, PtHopResult pt, double maxDist)
        {
            // Starts below any real value so that the first accepted signal or proximity score
            // replaces it.
            double maxSignal = double.MinValue;

            // Index 0 of the sector list is never tested; the loop covers entries 1 to Count-1.
            for (int i = 1; i < ActiveSectors.Count; i++)
            {
                TransmitterData tdata = ActiveSectors[i];

                double d = tdata.getDistanceKM(pt);
                if (d > maxDist)
                {
                    continue;
                }
                // Closer than 2 m (the distances are in km), the propagation call is skipped and a
                // proximity score is used instead: at d = 0 it is 0.01/0.001 = 10, and at d =
                // 0.001 it is 5.
                if (d < 0.002)// close proximity
                {
                    double ad = 0.01 / (0.001 + d);
                    pt.txhopdist.AddHopper(new IHopAndDistance(tdata.index, 0, 0.002));
                    if (ad > maxSignal)
                    {
                        maxSignal = ad;
                    }
                    continue;
                }

                double signal;
                bool ok = propManSC.getMarginAndSignal(tdata, pt, out signal);
                if (ok)
                {
                    // Stored as the distance, so a stronger signal ranks as shorter; for example,
                    // -85 dB gives 85 and -100 dB gives 100.
                    double adjustDistance = (-signal);
                    pt.txhopdist.AddHopper(new IHopAndDistance(tdata.index, 0, adjustDistance));
                    if (signal > maxSignal)
                    {
                        maxSignal = signal;
                    }
                }
            }
            // True whenever the point holds any entry, including entries it had before this call;
            // only then is the best signal seen recorded as its RSSI.
            if (pt.txhopdist.innerList.Count > 0)
            {
                pt.SetRSSIKeepBest(maxSignal);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Small wrapper around DoLookup
        /// </summary>
        private List<PtHopResult> DoP2PLookups(IReadOnlyList<TransmitterData> ActiveSectors, List<PtHopResult> raw, double maxDist)
        {
            List<PtHopResult> output = new List<PtHopResult>();
            // Each point that DoLookup connects is returned as the same object and not as a copy,
            // so the hop entries it gained stay in allPoints too.
            foreach (PtHopResult pt in raw)
            {
                if (DoLookup(ActiveSectors, pt, maxDist) && pt.txhopdist.getCount() >= 1)
                {
                    output.Add(pt);
                }
            }
            return output;
        }

        internal void diagnoseAllPoints(int bumpcount)
        {

            // Sized txCount + 1, so any transmitter index from 0 to txCount can be counted.
            int[] loadcount = new int[txCount + 1];
            int all = 0;
            foreach (PtHopResult pt in AllPoints)
            {
                int tx = pt.getTxIndex();
                double rssi = pt.RSSI;
                int hop = pt.hops;
                // Counts only points that connect directly at hop 0 and have an RSSI above the
                // -2000 floor.
                if (hop == 0 && rssi > -2000)
                {
                    loadcount[tx]++;
                    all++;
                }
            }
            string ll = "";
            // The message lists the counts for indices 0 to txCount-1.
            for (int i = 0; i < txCount; i++)
            {
                ll = ll + i + "[" + loadcount[i] + "]";
            }
            System.Windows.Forms.MessageBox.Show("bump" + bumpcount + " all found" + all + " loading" + ll);
        }



        /// <summary>
        /// Sets the RSSI of each unhopped meter to the value of its chosen server in the mxx file
        /// </summary>
        internal int SetRSIIForAllPointsToChosenServerFromMxx()
        {
            int fixcount = 0;
            // Value written when none of the grid square's three servers is the point's own
            // transmitter.
            double errval = ReportPt.no_result;

            int n = allPoints.Count;

            allatia.mxxData.MxxValueDecodedOut[] m2r217 = new allatia.mxxData.MxxValueDecodedOut[n];
            allatia.sphericalGeometry.LatLngD[] tg217 = new allatia.sphericalGeometry.LatLngD[n];

            for (int i = 0; i < n; i++)
            {
                tg217[i] = new allatia.sphericalGeometry.LatLngD(allPoints[i].latitude, allPoints[i].longitude);
            }

            // Without a header this returns 0 before any point is changed.
            if (model.getMxxHeader() == null) //crashed before with busy thumbnail
            {
                return 0;
            }

            m2r217 = model.getMxxHeader().getMxxValueDecodedOut(tg217);

            MeterTypeList mtl = model.meterTypes;
            int maxtype = mtl.Types.Count;

            for (int i = 0; i < n; i++)//-- loop1 can be done in parallel
            {
                PtHopResult pt = allPoints[i];
                // Skips points that were hopped, pre-installed, of a meter type outside the type
                // list, or without decoded grid data.
                if (pt.hops != 0 || pt.isInstalled || (int)pt.meterTypeID >= maxtype || m2r217[i] == null)
                {
                    continue; // gotta know the model meterType and not already installed
                }
                double adjustment = pt.getAdjustment(mtl);
                int txindex = pt.getTxIndex();
                double newRSSI = errval;
                // Takes the grid value of whichever of the three servers matches the point's
                // transmitter and subtracts the meter-type adjustment: with t2 equal to the tx
                // index, v2 = -80 and an adjustment of 3, the RSSI becomes -83.
                if (m2r217[i].t1 == txindex)
                {
                    newRSSI = m2r217[i].v1 - adjustment;
                }
                else if (m2r217[i].t2 == txindex)
                {
                    newRSSI = m2r217[i].v2 - adjustment;
                }
                else if (m2r217[i].t3 == txindex)
                {
                    newRSSI = m2r217[i].v3 - adjustment;
                }
                pt.SetRSSI(newRSSI);
                // Counts every point whose RSSI was set, including those given the no-result
                // value.
                fixcount++;
            }
            return fixcount;
        }

        internal void getResultsFromPreexistingPts(List<PtResult> installedPts, out Dictionary<int, List<PtHopResult>> hopToPreexisting)
        {
            hopToPreexisting = new Dictionary<int, List<PtHopResult>>();
            // Each installed point becomes a PtHopResult with a single hop entry, at its recorded
            // transmitter and hop.
            foreach (PtResult pt in installedPts)
            {
                int tx = pt.getTxIndex();
                // The hop is cast to short; it is the dictionary key and also the hop stored in
                // the entry.
                short hop = (short)pt.hops;
                PtHopResult ptHopResult = new PtHopResult(pt);
                ptHopResult.txhopdist.AddHopper(new IHopAndDistance(tx, hop));

                // Points with the same hop share one list, in input order.
                if (!hopToPreexisting.TryGetValue(hop, out List<PtHopResult> list))
                {
                    list = new List<PtHopResult>();
                    hopToPreexisting.Add(hop, list);
                }
                list.Add(ptHopResult);
            }
            return;
        }

        private List<PtHopResult> DoMxxLookups(List<PtHopResult> raw)
        {
            List<PtHopResult> lst217 = new List<PtHopResult>();
            allatia.mxxHeader.MxxHeader mxxheader = model.getMxxHeader();

            allatia.mxxData.MxxValueDecodedOut[] m2r217 = new allatia.mxxData.MxxValueDecodedOut[raw.Count];
            allatia.sphericalGeometry.LatLngD[] tg217 = new allatia.sphericalGeometry.LatLngD[raw.Count];


            for (int i = 0; i < raw.Count; i++)
            {
                PtHopResult pt = raw[i];

                tg217[i] = new allatia.sphericalGeometry.LatLngD(pt.latitude, pt.longitude);
            }
            // Overwrites txCount with the header's own transmitter count, without the minus one
            // used elsewhere.
            txCount = mxxheader.Transmitters.Count;
            m2r217 = mxxheader.getMxxValueDecodedOut(tg217);
            MeterTypeList mtl = model.meterTypes;
            int maxtype = mtl.Types.Count;

            int jl = m2r217.Length;
            for (int i = 0; i < jl; i++)
            {
                PtHopResult pt = raw[i];
                bool ok = false;
                // A point whose meter type lies outside the type list gets no server, because its
                // adjustment and threshold cannot be read.
                if (pt.meterTypeID >= maxtype)
                {
                    //first time using a new Meter Type make sure meterType database has a matching entry
                    continue;
                }

                double adjustment = pt.getAdjustment(mtl);
                double threshold = pt.getThreshold(mtl);

                //process all 3 servers in the lat lon grid square
                if (m2r217[i] != null && m2r217[i].t1 > 0)
                {
                    double val = m2r217[i].v1 - adjustment;
                    // A server is added at hop 0 when its value minus the meter adjustment meets
                    // the threshold: with v1 = -90, an adjustment of 2 and a threshold of -95, -92
                    // passes.
                    if (val >= threshold)
                    {
                        pt.txhopdist.AddHopper(new IHopAndDistance((int)m2r217[i].t1, 0));
                        // ok turns true only when the hop list holds exactly one entry right after
                        // one of these adds.
                        ok |= (pt.txhopdist.getCount() == 1);
                    }

                    val = m2r217[i].v2 - adjustment;
                    if (val >= threshold)
                    {
                        pt.txhopdist.AddHopper(new IHopAndDistance((int)m2r217[i].t2, 0));
                        ok |= (pt.txhopdist.getCount() == 1);
                    }

                    val = m2r217[i].v3 - adjustment;
                    if (val >= threshold)
                    {
                        pt.txhopdist.AddHopper(new IHopAndDistance((int)m2r217[i].t3, 0));
                        ok |= (pt.txhopdist.getCount() == 1);
                    }
                }

                if (ok)
                {
                    lst217.Add(pt);
                    int minHop = pt.txhopdist.getMinHop();
                }
            }

            return lst217;
        }

        internal void ApplyLocks()
        {
            // Each lock maps a meter index to the transmitter that meter must use.
            ConcurrentDictionary<int, int> meterIndex2TxID = MeterLockEditor.GetLocksAsMeterIndexToTxID(model);
            foreach (var kvp in meterIndex2TxID)
            {
                var meterIndex = kvp.Key;
                int lockToTxId = kvp.Value;
                // A linear search for each lock, taking the first point with that meter index;
                // locks for meters missing from allPoints are ignored.
                int i = allPoints.FindIndex(item => item.meterIndex == meterIndex);
                if (i != -1)
                {
                    PtHopResult pt = allPoints[i];
                    pt.LockToTxID(lockToTxId);
                }
            }
        }
        #endregion

        /// <summary>
        /// True when phr offers at least one router key that is not in oldkeys; an empty key list
        /// from phr gives false, so that relay is skipped.
        /// </summary>
        internal bool DoesPtHaveNewKey(List<int> oldkeys, PtHopResult phr)
        {
            List<int> newkeys = phr.getRouterKeys();

            foreach (int newkey in newkeys)
            {
                if (!oldkeys.Contains(newkey))
                {
                    return true;
                }
            }
            return false;
        }

        internal bool ConnectNextStep(int hop, List<PtHopResult> previousConnections, List<PtHopResult> candidates, out List<PtHopResult> newConnections, double M_DISTANCE, int maxTracking, int trimTracking, TaskOwner w)
        {
            // With nothing to connect or nothing to connect from, the step reports false and
            // returns an empty list.
            if (candidates.Count == 0 || previousConnections.Count == 0)
            {
                newConnections = new List<PtHopResult>();
                return false;
            }

            // Four slices per core give smaller work units, while the Parallel.For below runs at
            // most one per core at a time.
            int ProcessorCount = 4*Environment.ProcessorCount;
            // ix stays below ProcessorCount because sliceSize exceeds Count/ProcessorCount: with 8
            // cores and 100 candidates there are 32 slices of up to 4, and indices 0 to 25 fill
            // while the later slices stay empty.
            int sliceSize = 1 + candidates.Count / ProcessorCount;
            // Converts the hop distance in km into degrees of longitude at the latitude of the
            // first previous connection; at 60° the cosine is 0.5, so the window is twice the span
            // of one degree of latitude.
            double longitudeFudge = M_DISTANCE / (BnaLength.KM_PER_DEGREE * Math.Cos(previousConnections.First().latitude * Constants.DegreesToRadians));
            List<List<PtHopResult>> CanSlice = new List<List<PtHopResult>>(); //This is a list of lists where the order of the elements has meaning which is how we make nice vertical bars
            ConcurrentBag<ConcurrentBag<PtHopResult>> newConnect = new ConcurrentBag<ConcurrentBag<PtHopResult>>();
            for (int i = 0; i < ProcessorCount; i++)
            {
                List<PtHopResult> item = new List<PtHopResult>();
                CanSlice.Add(item);
            }
            List<string> localkeys = new List<string>();
            int ss = 0;
            // Ordering by longitude gives each slice a contiguous vertical band of candidates.
            foreach (PtHopResult can1 in candidates.OrderBy(x => x.longitude))
            {
                ss++;
                int ix = (ss / sliceSize);
                CanSlice[ix].Add(can1);
            }
            //lets make a dictionary, so we can lock some guys out, based on hopping, to compete for connectivity
            ConcurrentBag<PtHopResult> notUsedDirectly9j = new ConcurrentBag<PtHopResult>();
            // ConnectNextStepINNER's moving start index and early break assume that
            // previousConnections and each slice are in ascending latitude order, which these Sort
            // calls are expected to give.
            previousConnections.Sort();
            try
            {
                var po = new ParallelOptions() { MaxDegreeOfParallelism = Environment.ProcessorCount };
                Parallel.For(0, ProcessorCount, po, (int slick) =>
                {
                    ConcurrentBag<PtHopResult> newConnectINNER = new ConcurrentBag<PtHopResult>();
                        ConcurrentDictionary<int, PtHopResult> CandidatesDict_INNER = new ConcurrentDictionary<int, PtHopResult>();
                    try
                    {
                        CanSlice[slick].Sort();
                        // Candidates that already hold maxTracking entries are left out of the
                        // dictionary.
                        CandidatesDict_INNER = MakeDictFromList(CanSlice[slick], maxTracking, true);
                    }
                    catch(Exception ex)
                    {
                        // An exception here is shown and leaves an empty dictionary, so that slice
                        // adds no connections.
                        MessageBox.Show("setup loop1" + ex.Message);
                    }

                    try
                    {
                    List<double> st170 = CanSlice[slick].Select(z => z.longitude).ToList();
                    // Only previous connections whose longitude falls in the Interval built from
                    // this slice's longitudes and longitudeFudge are scanned for this slice.
                    Interval I170 = new Interval(st170, longitudeFudge);

                    List<PtHopResult> smallerList = new List<PtHopResult>();
                    foreach (PtHopResult pt in previousConnections.Where(z => I170.Contains(z.longitude)))
                    {
                        smallerList.Add(pt);
                    }
                    ConnectNextStepINNER(hop, smallerList, CandidatesDict_INNER, out newConnectINNER, M_DISTANCE, maxTracking, trimTracking, w);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("setup loop2" + ex.Message);
                    }
                    try
                    {
                        lock (newConnect)
                        {
                            newConnect.Add(newConnectINNER);
                        }
                    }
                    catch (Exception ex3)
                    {
                        MessageBox.Show("setup loop3" + ex3.Message);
                    }
                });
            }
            catch (Exception ex4)
            {
                MessageBox.Show("setup loop" + ex4.Message);
            }

            // Flattens the per-slice bags; their order follows the bag and not the longitude
            // bands.
            newConnections = new List<PtHopResult>();
            foreach (ConcurrentBag<PtHopResult> newConnectINNER in newConnect)
            {
                foreach (PtHopResult ptr in newConnectINNER)
                {
                    newConnections.Add(ptr);
                }
            }
            // True even if slices failed or the task was cancelled; callers rely on the list, not
            // on this value.
            return true;
        }

        private ConcurrentDictionary<int, PtHopResult> MakeDictFromList(List<PtHopResult> candidatesIN, int maxTracking=4, Boolean useTracking=false)
        {
            var newCandidatesDict = new ConcurrentDictionary<int, PtHopResult>();
            // Keys run 0, 1, 2… in list order over the points that are kept.
            int ikey = 0;
            foreach (PtHopResult pt in candidatesIN)
            {
                if(useTracking && pt.txhopdist.getCount() >= maxTracking)
                {
                    continue;
                }
                newCandidatesDict.TryAdd(ikey++, pt);
            }
            return newCandidatesDict;
        }

        internal bool ConnectNextStepINNER(int hop, List<PtHopResult> previousConnections, ConcurrentDictionary<int, PtHopResult> candidates, out ConcurrentBag<PtHopResult> newConnections, double M_DISTANCE, int maxTracking, int trimTracking, TaskOwner w)
        {
            newConnections = new ConcurrentBag<PtHopResult>();

            // Squared so that it can be compared with the squared approximate distance from
            // kmDist2Approx, with no square root.
            double M_DISTANCE020 = M_DISTANCE * M_DISTANCE;
            // Width of the latitude band, in degrees, around each candidate.
            double degFuzz = M_DISTANCE / MeshParams.KM_PER_DEGREE;

            int pi = 0;
            foreach (KeyValuePair<int, PtHopResult> pair in candidates)
            {
                PtHopResult can = pair.Value;
                // On cancellation the remaining candidates are skipped; connections already made
                // are still returned.
                if (w.IsCancelled())
                {
                    break;
                }

                int count = can.txhopdist.getCount();
                // Candidates that already hold maxTracking entries take no more routes.
                if (count >= maxTracking)
                {
                    continue;
                }
                bool newfound = false;
                List<int> keys = can.getRouterKeys();
                double canlat = can.latitude;

                // pi only moves forward: previous points south of this candidate's band are passed
                // over, and the next candidate starts at the last of them instead of at 0.
                for (int j = pi; j < previousConnections.Count; j++)
                {
                    PtHopResult pt = previousConnections[j];
                    double testlat = pt.latitude;
                    if (testlat <= canlat - degFuzz)
                    {
                        pi = j;
                        continue;
                    }
                    if (testlat > canlat + degFuzz)
                    {
                        // Beyond the band's north edge no later point can be in range, given the
                        // ascending latitude order.
                        break;
                    }

                    double m2 = model.kmDist2Approx(can, pt);
                    if (m2 >= M_DISTANCE020)
                    {
                        continue;
                    }
                    bool isNew;
                    lock (hopSetLock)
                    {
                        // A relay that would add no router key the candidate lacks is skipped
                        // before the costly propagation call.
                        isNew = DoesPtHaveNewKey(keys, pt);
                    }
                    if (!isNew)
                    {
                        continue;
                    }
                    try
                    {
                        double db = double.MinValue;
                        // The signal is tested from the previous-step point to the candidate.
                        bool ok = propManSC.getMarginAndSignal(pt, can, out db);
                        if (ok)
                        {
                            bool connected;
                            lock (hopSetLock)
                            {
                                // Merges the relay's hop set into the candidate's at this hop
                                // number, under the shared lock because the relay can be read by
                                // other slices at the same time.
                                connected = can.txhopdist.mergePlusHopConstrained(pt.txhopdist, (short)hop);
                            }
                            if (connected)
                            {
                                newfound = true;
                                // Keys are refreshed so that later relays are tested against the
                                // enlarged set.
                                keys = can.getRouterKeys();
                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                        string s = ex2.Message;
                        System.Windows.Forms.MessageBox.Show("fiddle candidate" + ex2.Message);
                    }
                }
                if (newfound)
                {
                    newConnections.Add(can);
                    lock (hopSetLock)
                    {
                        // Called only once the candidate has gained a route in this step.
                        can.StripExtraTxIfLocked();
                    }
                }
            }//end loop candidate
            return true;
        }

        internal static string getScalableMeshDirectory()
        {
            // Creates the folder when it is missing, so callers always get a path that exists.
            string destDir = DataPath.GetSmartGridDir() + "\\ScalableMesh";
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }
            return destDir;
        }
        internal static string getScalableMeshDirectoryForTx(string txName)
        {
            // The per-transmitter folder sits below the ScalableMesh folder, and
            // Directory.CreateDirectory creates both levels when needed.
            string destDir = DataPath.GetSmartGridDir() + "\\ScalableMesh\\"+txName;
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }
            return destDir;
        }
        internal static string getSortFilePath()
        {
            return AdvancedMesh.makeFileInSmartGridDir("Sorting.txt");
        }
        internal static List<SortEssentials> GetSortEssentials()
        {
            string file = getSortFilePath();
            List<SortEssentials> list269;
            string debug;
            // Any parse diagnostics go into debug and are not used here.
            CSV.ReadFileA<SortEssentials>(file, out list269, out debug, false);
            return list269;
        }

        internal static Dictionary<int, SortEssentials> GetSortEssentialsAsDictinaryofMI()
        {
            var idx2sort = new Dictionary<int, SortEssentials>();
            var lst = GetSortEssentials();
            foreach (SortEssentials s in lst)
            {
                // A later row with the same meter index replaces the earlier one.
                idx2sort[s.meterIndex] = s;
            }
            return idx2sort;
        }
        internal static void SaveSortEssentialsDictToFile(Dictionary<int, SortEssentials> dictSortEssentials)
        {
            List<SortEssentials> sortEssentials = new List<SortEssentials>();
            foreach (var kvp in dictSortEssentials)
            {
                sortEssentials.Add(kvp.Value);
            }

            SaveSortEssentialsToFile(sortEssentials);
        }
        internal static void SaveSortEssentialsToFile(List<SortEssentials> sortEssentials)
        {
            string file = getSortFilePath();
            List<string> theLines = new List<string>();
            // Pre-sized to one line per entry.
            theLines.Capacity = sortEssentials.Count();
            foreach (SortEssentials sort in sortEssentials)
            {
                theLines.Add(sort.ToCSV());
            }
            try
            {
                // Replaces the whole file with one CSV line per entry.
                File.WriteAllLines(file, theLines.ToArray());
            }
            catch (Exception ex)
            {
                // A write failure is shown in a message box and is not rethrown.
                MessageBox.Show(ex.Message);// file is open
            }
        }

        /// <summary>
        /// Wrapper around ConnectNextStep ... in a loop
        /// </summary>
        internal void RunHoppingPhase1(ScalableMeshData scalable_setup, TaskOwner theWaitOwner, int maxGen, int maxTrack, int hopLag)
        {
            int localMaxTrack = maxTrack;
            // Updates the model's prior calculation with the hop distance before any step runs.
            model.updatePriorCalcExternal(scalable_setup.hopDistanceKM_1);

            //this is a one processor sort ... and increases the speed drastically when added in
            //as well as makes things more sequential
            AllPoints.Sort();

            // The candidate list is allPoints itself, so every point, including ones already
            // connected, is offered at each hop until it reaches maxTracking.
            List<PtHopResult> actualCandidateList = allPoints;

            // Installed meters recorded at hop 0 act as relays from the first step.
            List<PtHopResult> preInstalledHop0;
            if (hopToInstalled.TryGetValue(0, out preInstalledHop0))
            {
                connectionsFromPreviousStep.AddRange(preInstalledHop0);
            }

            // Hop 1 connects from the direct and hop-0 pre-installed points; a maxGen of 0 runs no
            // step at all.
            for (int hop = 1; hop <= maxGen; hop++) //hop starts at 1 
            {
                List<PtHopResult> newConnections;
                // Passes maxTrack as both the tracking limit and the trim value.
                ConnectNextStep(hop, connectionsFromPreviousStep, actualCandidateList, out newConnections, scalable_setup.hopDistanceKM_1, maxTrack, localMaxTrack, theWaitOwner);

                // Checked after each step, so a cancelled step's partial result is dropped and the
                // loop ends.
                if (theWaitOwner.IsCancelled())
                {
                    theWaitOwner.SetText("Phase 1 was cancelled");
                    break;
                }

                // Progress runs from just above 9 toward 99: with maxGen = 10, hop 5 gives 9 + 45
                // = 54 and hop 10 gives 99.
                int failsafe = (9 + ((90 * hop) / maxGen));
                String str0 = "Connecting meters at hopping step " + hop + " of " + maxGen;
                theWaitOwner.SetProgressAndText(failsafe, str0);

                List<PtHopResult> preInstalledThisStep;
                if (!hopToInstalled.TryGetValue(hop, out preInstalledThisStep))
                {
                    preInstalledThisStep = new List<PtHopResult>();
                }
                // Pre-installed meters recorded at this hop become relays for the next one even if
                // the step found nothing.
                newConnections.AddRange(preInstalledThisStep);

                // Once a step yields no connections, every later ConnectNextStep returns empty at
                // once.
                connectionsFromPreviousStep = newConnections;
            }
        }

        /// <summary>
        /// Main Entry used for Controller and Online (Has MXX) where operator explains how many gateways are installed
        /// </summary>
        /// <param name="theWaitOwner"></param>
        /// <param name="scalable_setup"></param>
        /// <returns></returns>
        internal bool RunSimple(TaskOwner theWaitOwner, ScalableMeshData scalable_setup, out String msg)
        {
            msg = "";
            IReadOnlyList<TransmitterData> myList01 = model.GetTransmitters();
            // At least two transmitters are needed, because the direct lookups skip index 0.
            if (myList01.Count < 2)
            {
                MessageBox.Show("The router list needs to be setup properly.\n Please run an mxx file and sync with tx group in propagation dialog");
                msg = "Routers have not been initialized.";
                return false;
            }
            int numbHookedup = 0;
            try
            {
                // Hopping runs only when Init succeeds.
                ErrorCode initError = Init(out numbHookedup);
                // On an Init error the message carries the error code name and hopping does not
                // start.
                if (initError != ErrorCode.NoError)
                {
                    msg = "Initialization failed: " + initError;
                    return false;
                }
                theWaitOwner.SetProgressAndText(10, "finished initial router assignment");
                RunHoppingPhase1(scalable_setup, theWaitOwner, scalable_setup.hop_1, scalable_setup.maxTracking, scalable_setup.hopLag);
            }
            catch (PathLossException ex)
            {
                theWaitOwner.SetCancellation();
                
                ex.HandleMessageIfDemo();

                msg = @"Exception: "+ ex.Message;
                return false;
            }


            // A run cancelled during hopping reports failure even though the points keep their
            // partial hop sets.
            if (theWaitOwner.IsCancelled())
            {
                msg = "Setup was cancelled.";
                return false;
            }
            else
            {
                msg = "Setup was successful.";
                return true;
            }
        }
    }   //class;
}	//namespace;
