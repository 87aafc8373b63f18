/*
 * Chooses router sites from candidate sites so that device load, which can travel over
 * device-to-device hops, is served by few routers. SetupSolver runs first and builds state that
 * trials only read: grid, hop neighbours, per-site coverage vectors, ranked sites per grid, target
 * order and, in region mode, a fragment-to-phase plan. SolveAll then calls ResetSolver and RunLoop
 * for each phase, and RunLoop runs runn per seed in parallel on private coverage copies.
 * addARouter commits a router by deducting served fractions from coverage. Non-region runs rerun
 * the best seed; region runs keep each fragment's best subset and rebuild assignments through
 * LoadupDict.
 */
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;
using System.Text;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using System.Linq;
using AutoRouterPlacement;
using System.Threading.Tasks;
using ALLATIA.Core.Cache;
using ALLATIA.Util;

namespace AMeshModel
{
    internal class HighCapacitySolver : Solver
    {
        /// <summary>
        /// Built in SetupSolver over the projected bounds with hcm.gridSpaceKM spacing. It supplies
        /// the grid keys that the density-scaled spacing test uses, both for the point itself and
        /// for the grids around it.
        /// </summary>
        internal GridForRepeaters theGridForRepeaters;
        private ModelParameters model;
        /// <summary>
        /// Set at the start of SetupSolver. The order of its candidateSites list defines the site
        /// index used as the key in every router dictionary here, and the order of its cpeList
        /// defines the device index used by every per-device array.
        /// </summary>
        private CalculateRouterToDevice crtd;
        private int LowDensityRepCount;
        /// <summary>
        /// The shared model settings, taken from HiCapModel.theHiCapModel in SetupSolver. Every
        /// trial reads its limits, hop depth and options, so it must be in place before any phase
        /// runs.
        /// </summary>
        private HiCapModel hcm;
        /// <summary>
        /// Population-weighted centre of the devices with positive sample population. It is the
        /// origin of the projection, so the x and y of every device and tower point are measured
        /// relative to it.
        /// </summary>
        private LatLongPt center;
        /// <summary>
        /// Candidate sites as projected points. List position j is site index j in
        /// crtd.candidateSites, which is what GetCandidateSitesForGridCell stores.
        /// </summary>
        private List<PtResultI> aTowers;
        /// <summary>
        /// One point per device, in crtd.cpeList order. Each carries its grid id once
        /// SetGridForPtResults has run, and GenerateReportForUnserved indexes it directly by device
        /// index.
        /// </summary>
        private List<PtResultIWG> zPts;
        private LatLngBounds lb;
        /// <summary>
        /// The points of zPts that have positive weight and are inside the area. The
        /// inverse-density map and the target ordering are both built from these.
        /// </summary>
        private List<PtResultIWG> LoadedPts;
        /// <summary>
        /// Cache from a grid key to the load found around that grid. It is filled during trials
        /// through IsTxTooClose, which parallel trials call, hence the concurrent type, and
        /// SetupSolver replaces it so values from an earlier run are not reused.
        /// </summary>
        internal ConcurrentDictionary<int, double> dictGridKeyToLoad = new ConcurrentDictionary<int, double>();
        private double totalWeight;
        /// <summary>
        /// Grid key to the device indexes of the positive-weight points in that grid. runn uses it
        /// to measure how much of a grid is still unserved, and the site reduction uses it for
        /// in-grid scores.
        /// </summary>
        private Dictionary<int, List<int>> dictGridPtsList;
        private Dictionary<int, List<int>> dictGridFragList;
        /// <summary>
        /// Grid key to a representative point built from the positive-weight points in that grid.
        /// It acts as the grid centre for the candidate-site radius, the density radius and the
        /// density-scaled spacing.
        /// </summary>
        internal Dictionary<int, PtResultIWG> dictGridLoc = new Dictionary<int, PtResultIWG>();
        private CacheHolder theCacheHolder;
        /// <summary>
        /// Grid key to nominal router loading divided by the load near the grid centre, with a
        /// floor of 0.9. Larger values mean sparser grids, and those grids' points come earlier in
        /// the target order.
        /// </summary>
        private Dictionary<int, double> dictDensityInverse; //could contain adjusted values
        /// <summary>
        /// Grid key to the raw load near the grid centre, filled alongside the inverse map and read
        /// by the unserved report.
        /// </summary>
        private Dictionary<int, double> dictDensity; //not Adjusted

        /// <summary>
        /// Grid key to every candidate site within the nominal loaded radius of that grid's centre,
        /// before any ranking or trimming.
        /// </summary>
        private Dictionary<int, List<int>> dictGridListCandidateSites;
        /// <summary>
        /// Trimmed form of the map above: for each grid, a capped number of sites ranked best
        /// first. runn never looks at any other site when it works on a grid.
        /// </summary>
        private Dictionary<int, List<int>> dictReducedCandidateSites; //indexes of towers
        /// <summary>
        /// Device index to the device indexes one hop away, built from the repeater-to-repeater
        /// pairs. Every hop expansion in this class walks this map, so it must be built before any
        /// coverage vector.
        /// </summary>
        private Dictionary<int, List<int>> dictRepeaterToRepeaterList = new Dictionary<int, List<int>>();
        /// <summary>
        /// Stays 1 unless region mode sets it, first from the fragment count and then from the
        /// phase colouring.
        /// </summary>
        private int NumberOfPhases = 1;

        /// <summary>
        /// Site index to its whole-area score with every device available. Each trial starts from
        /// its own copy and lowers entries there.
        /// </summary>
        private Dictionary<int, double> dictRawScorePerSites = null; //this guy cannot change

        /// <summary>
        /// Weighted points in target order, highest inverse-density score first, with points beyond
        /// the mean distance raised by the edge factor.
        /// </summary>
        private List<PtResultIWG> ptsSortedByGeometry;
        /// <summary>
        /// The target list for the current phase: a phase-filtered copy in region mode, the full
        /// sorted list otherwise. runn copies it for each trial because trials consume it.
        /// </summary>
        private List<PtResultIWG> ptsSortedByGeometryFiltered;
        /// <summary>
        /// Solution holding the routers passed to ResetSolver for the current phase. Non-region
        /// trials start from a deep copy of its coverage and its list of chosen sites.
        /// </summary>
        private HCSolution HCSolutionForInstalled;

        /// <summary>
        /// Solution rebuilt by LoadupDict at the start of each region-mode phase from the installed
        /// and earlier-chosen routers. Region trials start from a deep copy of its coverage.
        /// </summary>
        private HCSolution hcSolforPhase;

        /// <summary>
        /// Routers that ResetSolver committed for this phase. Each trial starts its router list
        /// from them, so they count toward MaxRouterCount.
        /// </summary>
        private List<int> txInUseInit;

        /// <summary>
        /// In-area sample population per device, with zero for devices outside the area; sumAvail
        /// holds their total.
        /// </summary>
        double[] allCPESAvailable;



        /// <summary>
        /// Fragment index per device. Outside region mode every entry is zero.
        /// </summary>
        int[] CPEFragmentID;

        /// <summary>
        /// Router index to the tag it was chosen under: -1 for preselected routers, a fragment id
        /// in region mode, or a phase number otherwise. SolveAll passes it to ResetSolver and
        /// LoadupDict, so it carries choices from phase to phase.
        /// </summary>
        Dictionary<int, int> dSelectedTxAndFrag = new Dictionary<int, int>();


        /// <summary>
        /// Base minimum spacing between chosen sites, taken from TXseperationKM in SetupSolver.
        /// IsTxTooClose may shrink it where the load around the two sites is high.
        /// </summary>
        double ActiveTxSeperation = 1.0;




        /// <summary>
        /// Phase number per device, taken from its fragment. It is built only in region mode, so
        /// SetupCPEnowPhase reads it only when not every device is active.
        /// </summary>
        int[] phasePerCPE;


        /// <summary>
        /// Per device, whether it takes part in the current phase. ResetSolver rebuilds it at each
        /// phase, and the phase-aware scoring and target filter read it.
        /// </summary>
        bool[] isPhaseActive;


        /// <summary>
        /// Per device, whether it counts as inside the area. SetupSolver asks SetupPoly to mark
        /// every device inside, and the in-area loads and loaded points are read through it.
        /// </summary>
        bool[] isInPoly;


        /// <summary>
        /// Fragment pairs that one candidate site can reach together, stored with the smaller id
        /// first; they drive the phase colouring.
        /// </summary>
        HashSet<PairInt> txCoupled = new HashSet<PairInt>();

        double sumAvail = 0;

        /// <summary>
        /// Fragment to phase from the greedy colouring. dictPhaseToFrags below is its inverse, with
        /// each phase's fragments in ascending order.
        /// </summary>
        Dictionary<int, int> dictFragToPhase = new Dictionary<int, int>();
        Dictionary<int, List<int>> dictPhaseToFrags= new Dictionary<int, List<int>>();


        /// <summary>
        /// Fragment id to the candidate sites whose hop reach includes at least one device of that
        /// fragment. RunLoop intersects it with each trial's routers.
        /// </summary>
        ConcurrentDictionary<int, HashSet<int>> dictFRAGtoHashTx;

        /// <summary>
        /// Number of fragments in region mode, as returned by SetupCPEFragmentIdentity; it bounds
        /// the fragment ids used when building the coupling and phase maps.
        /// </summary>
        int FragCount;


        private List<HCSolution> thebestsolutions = new List<HCSolution>();

        /// <summary>
        /// Clusters from OptimizedCapacityPlanner. RunLoop indexes them by fragment id to get each
        /// fragment's load and device list.
        /// </summary>
        List<ClusterFrag> clustaFrags;

        /// <summary>
        /// Site index to its coverage vector computed with every device available. It is built once
        /// in SetupSolver and afterwards only read, by the scoring, addARouter and the leveling
        /// check.
        /// </summary>
        private ConcurrentDictionary<int, cpeVector> dictCoverageAtHopForRouter = new ConcurrentDictionary<int, cpeVector>();

        /// <summary>
        /// One entry per trial seed. runn writes each entry's score, summary and router list, and
        /// RunLoop ranks the entries afterwards.
        /// </summary>
        private List<HCSolutionSeed2Answer> bagSol = new List<HCSolutionSeed2Answer>();

        /// <summary>
        /// Both locks are static, so the counters they guard are locked across all instances;
        /// GUI_LOCK also serialises the progress updates sent from parallel trials.
        /// </summary>
        private static object GUI_LOCK = new object();
        private static object START_LOCK = new object();


        internal HighCapacitySolver(ModelParameters model_params)
        {
            // Only stores the parameters; SetupSolver, called from SolveAll, does all the
            // preparation that the trials need.
            model = model_params;

        }

        internal override bool Solve(CalculateRouterToDevice _crtd, List<int> preSelectedTx, List<CpeWeight> inCpeWeight,
out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
        {
            // Does no solving: the output dictionary is set empty and true is returned. Routers
            // are produced through SolveAll.
            message = "";
            txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>(); //<txid in crtd.candidateSites, 
            Dictionary<int, List<CpeWeight>> newtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
            return true;

        }

        /// <summary>
        /// Rebuilds a fresh solution from the installed routers and then the selected ones.
        /// Installed routers are always accepted; selected routers must pass the minimum-load test.
        /// Only the selected routers appear in the returned dictionary.
        /// </summary>
        internal Dictionary<int, List<CpeWeight>> LoadupDict(int phase, List<int> installedTX, Dictionary<int, int> dictTx, out string resulting, out HCSolution finSol, bool verbose = false)
        {

            // Collects assignments for the selected routers that pass the load test. Installed
            // routers are applied to hc but are left out of this dictionary.
            Dictionary<int, List<CpeWeight>> newtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
            GetCpeAvalableLoadSimple();
            int int_tx = 1;
            HCSolution hc = new HCSolution(0);
            hc.zresult = "loadem up:\n";
            // Every device starts unserved, with a remaining fraction of 1.0 and its sample
            // population as load.
            hc.cpeCoverage = SetupInitialCoverage();
            // Fills hc.availLoadPerCPES once. addARouter reads that array for its load estimate,
            // while the hop layers it assigns come from the live coverage that each router
            // reduces.
            SetCpeAvalableLoad(hc);
            cpeVector bestCpeVector;
            bool test_for_result;

            //always add the installed too
            foreach (int txid in installedTX)
            {
                // Routers without a coverage vector are skipped without a message and do not
                // advance the counter.
                if (dictCoverageAtHopForRouter.TryGetValue(txid, out bestCpeVector))
                {
                    // false turns the minimum-load check off, so an installed router is applied
                    // even when it would serve very little.
                    test_for_result = false;
                    addARouter(hc, hcm, txid, -1, int_tx++, bestCpeVector, 0, "installed", ref test_for_result);
                }
            }

            foreach (KeyValuePair<int, int> pair in dictTx)
            {
                int Key = pair.Key;
                if (dictCoverageAtHopForRouter.TryGetValue(Key, out bestCpeVector))
                {
                    // true asks addARouter to enforce the minimum-load check; after the call it
                    // tells whether the router was kept.
                    test_for_result = true;


                    // Routers are applied in dictionary order, and each one only sees the coverage
                    // left by those before it, so the order changes which devices each router is
                    // given.
                    List<CPEAssigns> cpeWeightLcal = addARouter(hc, hcm, Key, -1, int_tx++, bestCpeVector, 0, "frag=" + pair.Value.ToString(), ref test_for_result);
                    if (test_for_result)
                    {
                        // A rejected router returns null and is not recorded, which keeps nulls
                        // out of AddAssignsToDict.
                        AddAssignsToDict(newtxIndexToCpeWeight, Key, cpeWeightLcal);
                    }
                }
            }
            resulting = "loadupDict selected=" + dictTx.Count + " installed=" + installedTX.Count;
            // With verbose the short summary is replaced by the full per-router log built up in
            // hc.zresult.
            if(verbose)
            resulting=hc.zresult; 
            // The caller gets the coverage after all routers; SolveAll makes it the starting point
            // of the phase's trials.
            finSol = hc;
            return newtxIndexToCpeWeight;
        }


        /// <summary>
        /// Starts a phase: it creates one seed per trial, sets which devices are active, and builds
        /// the installed solution. That solution holds only the routers present in preSelectedTx,
        /// which gives each trial its starting coverage.
        /// </summary>
        internal void ResetSolver(int thePhase, Dictionary<int, int> preSelectedTx, ref Dictionary<int, List<CpeWeight>> phaseTxIndexToCpeWeight)
        {
            // A new dictionary is created, so the object the caller passed in is left as it was
            // and the caller's reference now points to the new one.
            phaseTxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
            bagSol = new List<HCSolutionSeed2Answer>();
            // Seeds run from 0 to numberOfTrials minus 1, so each seed equals its list position.
            for (int i = 0; i < hcm.numberOfTrials; i++)
            {
                bagSol.Add(new HCSolutionSeed2Answer(i));
            }

            // In the last phase every device is active.
            isPhaseActive = SetupCPEnowPhase(thePhase, thePhase == NumberOfPhases - 1);
            // Rebuilt from scratch at every phase, so routers chosen earlier are present only if
            // the caller passes them in preSelectedTx.
            HCSolutionForInstalled = new HCSolution(0);
            HCSolutionForInstalled.zresult = "Run Solver:\n";
            HCSolutionForInstalled.cpeCoverage = SetupInitialCoverage();
            txInUseInit = new List<int>();
            cpeVector bestCpeVector;
            foreach (KeyValuePair<int, int> pair in preSelectedTx)
            {
                if (dictCoverageAtHopForRouter.TryGetValue(pair.Key, out bestCpeVector))
                {
                    // Availability is refreshed before each router, so its score reflects the load
                    // already taken by the routers added before it.
                    double[] cpeAvalLoad = SetCpeAvalableLoad(HCSolutionForInstalled);
                    double bestScore = getGlobalScore(bestCpeVector, cpeAvalLoad);
                    txInUseInit.Add(pair.Key);
                    // false disables the minimum-load check, so addARouter accepts the router and
                    // never returns null here, which AddAssignsToDict needs.
                    bool mode = false;
                    // Phase 0 labels routers as installed; later phases show the tag stored with
                    // each router.
                    string fracString = thePhase==0? "install":"frag="+pair.Value.ToString();
                    List<CPEAssigns> cpeAssigns = addARouter(HCSolutionForInstalled, hcm, pair.Key, -1, bestScore, bestCpeVector, 0, fracString, ref mode);
                    AddAssignsToDict(phaseTxIndexToCpeWeight, pair.Key, cpeAssigns);
                }
            }
        }



        /// <summary>
        /// Builds all shared, read-only state before any trial runs: the grid, hop links,
        /// per-router coverage vectors, reduced candidate sites and target order. In region mode it
        /// also builds the region-to-phase plan. It returns false, after telling the user, when
        /// there are no candidate sites.
        /// </summary>
        internal bool SetupSolver(CalculateRouterToDevice _crtd, HashSet<int> preSelectedTx, List<CpeWeight> inCpeWeight,
    out Dictionary<int, List<CpeWeight>> installedTxIndexToCpeWeight, out Dictionary<int, List<CpeWeight>> newtxIndexToCpeWeight, out string message,
    ref TaskOwner waitOwner)
        {

            // Every later helper reads crtd, so it is stored before anything else.
            crtd = _crtd;

            int CPECount = crtd.cpeList.Count;
            System.DateTime startTime = System.DateTime.Now;
            message = "";

            installedTxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>(); //<txid in crtd.candidateSites, 
            newtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();


            // With no candidate sites the method stops before touching any other state, and
            // SolveAll then returns false.
            if (crtd.candidateSites.Count < 1)
            {

                System.Windows.Forms.MessageBox.Show("No routers are setup.");
                return false;
            }

            // The shared model is prepared here once; every trial later reads it.
            hcm = HiCapModel.theHiCapModel;
            hcm.SetupDecay();
            // The repeater-to-router hop limit becomes the radius used both for finding candidate
            // sites per grid and for measuring grid density.
            hcm.nominalLoadedRadius = model.scaleableMeshControl.Repeater2RouterHopMaxKM;


            // Also sets NOMINAL_SEPERATION_RADIUS and NOMINAL_LOAD, which the density-scaled
            // spacing test reads during trials.
            ActiveTxSeperation = SetupNominalTxSeperation(hcm);

            List<LatLongPts> bounderies = OptimizedCapacityPlanner.GetBNaFrags(model, hcm);

            // A region needs at least five minimum-size routers' worth of population to stand as
            // its own fragment.
            int requiredPop = 5 * (int)hcm.minRouterLoading;
            string message2;
            bool allActive = true;
            // allActive is true, so SetupPoly marks every device inside and skips the polygon
            // tests. isInPoly must exist before the in-area loads and loaded points below are
            // read.
            isInPoly = SetupPoly(bounderies, allActive, out message2);
            result += message2+"\n";
            string gcl;
            // clustaFrags holds the clusters that RunLoop later indexes by fragment id; the log
            // lists each cluster's load and device count.
            clustaFrags = OptimizedCapacityPlanner.GetBnaFrags(model, hcm, out gcl, true);

            foreach (ClusterFrag clf in clustaFrags)
            {
                gcl += ("," + clf.totalCPELoad + "[" + clf.cpes.Count + "]");
            }

            result += gcl + "\n";
            // Region mode gives each device a fragment and sets FragCount and NumberOfPhases;
            // otherwise every device is in fragment 0 and there is a single phase.
            if (hcm.calc_using_bna_regions)
            {
                CPEFragmentID = SetupCPEFragmentIdentity(bounderies, requiredPop, out FragCount);
            }
            else
            {
                CPEFragmentID = SetupCPEFragmentIdentityTrivial();
            }
            // The centre must come before the projection, because towers and devices are both
            // placed relative to it.
            center = getCenterOfMass();
            aTowers = GetTowersAsPts(center);
            zPts = this.getCPEAsPts(hcm.repType);
            // Projects every device point, marks which ones are repeaters, and returns the bounds
            // that the grid is laid over.
            lb = SetupPtResults(model.scaleableMeshControl, zPts, center);
            theGridForRepeaters = new GridForRepeaters(lb, center, hcm.gridSpaceKM);

            // Local indexes and then grid ids must be set before any grid-keyed dictionary below
            // is built.
            PlacementUtilities.SetupLocalIndex(zPts);
            SetGridForPtResults(theGridForRepeaters, zPts);

            LoadedPts = GetPointsWithWeightInPoly(zPts, out totalWeight);
            dictGridLoc = SetupDictGridIDtoCenter(zPts);
            result += "Active grid points" + dictGridLoc.Count + " out of input sample pts count " + zPts.Count + "\n";
            // Replaced so density values cached in an earlier run are not reused with a new grid.
            dictGridKeyToLoad = new ConcurrentDictionary<int, double>();

            waitOwner.SetProgressAndText(10, "Setting up internal hopping");
            dictGridPtsList = SetupDictGridIDtoList(zPts);

            // Hop links are looked up through this cache, and the cache files are saved once the
            // pairs are found.
            theCacheHolder = CacheHolder.InitCache("sampleCreate");
            model.UsingMxxFiles = false;
            ConcurrentBag<PairInt> rr_pairs_shortHop = SetupRepeaterRepeaterHopping(model, theCacheHolder, zPts, center, ref result);
            waitOwner.SetProgressAndText(20, "Setting up hopping found" + rr_pairs_shortHop.Count + " pairs");
            // Turns the hop pairs into the neighbour map that every coverage expansion uses, so it
            // must exist before the coverage vectors are built.
            dictRepeaterToRepeaterList = SelectSampleNodesDlg.MakeNeighborDict(rr_pairs_shortHop);
            theCacheHolder.ACache.SaveCacheFiles();

            // Needs LoadedPts and dictGridLoc to be ready; it also fills dictDensity as a side
            // effect.
            dictDensityInverse = getDictInverseLoadPerGrid(LoadedPts, dictGridLoc, hcm.nominalLoadedRadius, hcm.nominalRouterLoading);
            // Each grid gets the sites within the nominal loaded radius of its centre.
            dictGridListCandidateSites = GetCandidateSitesForGridCell(aTowers, hcm.nominalLoadedRadius, dictGridLoc, ref result);
            allCPESAvailable = GetCpeAvalableLoadEntireInPoly(out sumAvail);
            result += " TotalLoad=" + sumAvail.ToString("f3") + "\n";
            dictCoverageAtHopForRouter = new ConcurrentDictionary<int, cpeVector>();
            // Coverage is computed once per candidate site with every device treated as available.
            // runn and the scoring only read these vectors.
            for (int rt = 0; rt < crtd.candidateSites.Count; rt++)
            {
                // rt is the position in crtd.candidateSites, so the keys run from 0 to the site
                // count minus 1, which makeReduceDictGridToSites relies on.
                cpeVector mhdCPEIndex = GetCoverageForRouterAllAvailable(crtd.cpeList.Count, rt, hcm.hopToUse);
                dictCoverageAtHopForRouter[rt] = mhdCPEIndex;
            }
            // Weight for the in-grid part of a site's ranking; makeReduceDictGridToSites derives
            // the other weight from it.
            double localFitness = 0.25;
            // Also fills dictRawScorePerSites, which every trial copies as its starting scores.
            dictReducedCandidateSites = makeReduceDictGridToSites(dictGridListCandidateSites, dictGridPtsList, dictCoverageAtHopForRouter, localFitness, (int)hcm.gridsPerCell);
            // A minimum weight of 0 keeps every loaded point; EdgeEnhancement sets how strongly
            // points beyond the mean distance are raised in the order.
            ptsSortedByGeometry = getSortedByMostDistanceAndLeastDenseCircle(LoadedPts, dictDensityInverse, 0, hcm.EdgeEnhancement);
            if (hcm.calc_using_bna_regions)
            {
                // Gathers every site that survived the reduction in any grid, each once.
                HashSet<int> setAllCandCpes = new HashSet<int>();
                foreach (KeyValuePair<int, List<int>> kvp in dictReducedCandidateSites)
                {
                    foreach (int k in kvp.Value)
                    {
                        setAllCandCpes.Add(k);
                    }
                }
                // Site index to its fragment list, kept only for sites that reach two or more
                // fragments.
                Dictionary<int, List<int>> filteredSetAllCandCpes = new Dictionary<int, List<int>>();
                dictFRAGtoHashTx = new ConcurrentDictionary<int, HashSet<int>>();
                // Every fragment id gets an empty set up front, so the Add below never meets a
                // missing key.
                for (int i = 0; i < FragCount ; i++)
                {
                    dictFRAGtoHashTx.TryAdd(i,new HashSet<int>());
                }

                foreach (int kvp in setAllCandCpes)
                {
                    // Reach is taken with availability ignored, up to hopToUse hops, so it depends
                    // only on the hop links.
                    HashSet<int> simplecvec = GetSimpleCoverageForTx(kvp, CPECount, hcm.hopToUse);
                    // The distinct fragments among the devices the site reaches.
                    HashSet<int> llCPEs = getFragList(simplecvec);
                    if (llCPEs.Count > 0)
                    {
                      foreach (int u in llCPEs)
                        {
                            // A site is listed under every fragment it reaches; RunLoop later
                            // intersects these sets with each trial's routers.
                            dictFRAGtoHashTx[u].Add(kvp);
                        }
                        if (llCPEs.Count > 1)
                        {
                            filteredSetAllCandCpes.Add(kvp, llCPEs.ToList<int>());
                        }
                    }
                }
                result += "\n tx with more than one fragment" + filteredSetAllCandCpes.Count + "\n";
                txCoupled = new HashSet<PairInt>();
                // Two fragments reachable from one candidate site are coupled. Coupled fragments
                // must be solved in different phases, so one router cannot be chosen twice for
                // neighbouring regions at the same time.
                foreach (KeyValuePair<int, List<int>> kvp in filteredSetAllCandCpes)
                {
                    // The i and j loops visit each unordered pair once. For fragments [4, 1, 7]
                    // they give (1,4), (4,7) and (1,7) after ordering.
                    for (int i = 1; i < kvp.Value.Count; i++)

                        for (int j = 0; j < i; j++)
                        {
                            // Putting the smaller id first means the same two fragments always
                            // give the same head and tail, whatever site produced them.
                            int m1 = Math.Min(kvp.Value[i], kvp.Value[j]);
                            int m2 = Math.Max(kvp.Value[i], kvp.Value[j]);
                            PairInt ppval = new PairInt(m1, m2);
                            txCoupled.Add(ppval);
                        }
                }

                string gc = "coupled frag: ";
                foreach (PairInt ppval in txCoupled)
                {
                    gc += "[" + ppval.ToString() + "], ";
                }
                result += gc;
                result += "\nDictionary of Bna-frament to phase of calculation";
                // Fragments are coloured with FragCount as the upper bound on the phases tried.
                dictFragToPhase = GetDictinaryfromFragToPhase(txCoupled, FragCount);
                dictPhaseToFrags = new Dictionary<int, List<int>>();
 
                // Walking fragments by ascending id keeps each phase's fragment list in ascending
                // order.
                foreach(KeyValuePair<int,int> kvp2 in dictFragToPhase.OrderBy(x=>x.Key))
                {
                    List<int> valll = new List<int>();
                    if (dictPhaseToFrags.TryGetValue(kvp2.Value, out valll))
                    {
                        valll.Add(kvp2.Key);
                    }
                    else
                    {
                        List<int> newvalll = new List<int>();
                        newvalll.Add(kvp2.Key);
                        dictPhaseToFrags[kvp2.Value] = newvalll;
                    }
                    result += "[frag: " +kvp2.Key+" ph: " + kvp2.Value + "], ";
                   }



                // The phase count is one more than the highest phase assigned to any fragment.
                NumberOfPhases = 1 + (dictFragToPhase.Values.ToList()).Max();

                // phasePerCPE needs dictFragToPhase, and ResetSolver reads it on every phase
                // through SetupCPEnowPhase, so it is built here at the end of setup.
                SetupPhasePerCPE();
                waitOwner.SetProgressAndText(25, "finishing setup");

            }
            result += "\nTime to initialize,before main loop " + getTimeDiff(startTime).ToString("f3") + "\n";

            startTime = System.DateTime.Now;             


            return true;

        }

        /// <summary>
        /// Fragment ids missing from the phase map default to the highest phase, so their devices
        /// are handled last.
        /// </summary>
        private void SetupPhasePerCPE()
        {
            // The highest phase is the default for fragment ids the colouring left out.
            int maxPhase = (dictFragToPhase.Values.ToList()).Max();
            int maxKey = (dictFragToPhase.Keys.ToList()).Max();
            // Sized by the largest mapped fragment id. Example: the mapping {0:0, 1:1, 3:0} gives
            // length 4, and id 2 takes the default phase 1.
            int[] arrayFragToPhase = new int[maxKey + 1];

            for (int i = 0; i < arrayFragToPhase.Length; i++)
            {
                arrayFragToPhase[i] = maxPhase;
            }

            foreach (KeyValuePair<int, int> kvp in dictFragToPhase)
            {
                arrayFragToPhase[kvp.Key] = kvp.Value;
            }
            phasePerCPE = new int[crtd.CPECount];
            for (int i = 0; i < crtd.CPECount; i++)
            {
                // Each device takes its fragment's phase, so every device fragment id has to be
                // within the array.
                phasePerCPE[i] = arrayFragToPhase[CPEFragmentID[i]];
            }
        }

        /// <summary>
        /// Greedy colouring of the fragment coupling graph. The first coupled fragment gets phase
        /// 0, and each later one gets the lowest phase not used by an already-coloured neighbour.
        /// Uncoupled fragments all go to phase 0.
        /// </summary>
        private Dictionary<int, int> GetDictinaryfromFragToPhase(HashSet<PairInt> pairs, int FCount)
        {
            Dictionary<int, int> resp = new Dictionary<int, int>();
            HashSet<int> itemsCPES = new HashSet<int>();
            List<int> itemsNotInCouplings = new List<int>();
            List<int> itemsInCouplings = new List<int>();

            // Fragments that occur in any pair are the coupled ones.
            foreach (PairInt p in pairs)
            {
                itemsCPES.Add(p.head);
                itemsCPES.Add(p.tail);
            }



            // Ids from 0 to FCount minus 1 are split into coupled and uncoupled lists, both in
            // ascending order.
            for (int i = 0; i < FCount; i++)
            {
                if (!itemsCPES.Contains(i))
                {
                    itemsNotInCouplings.Add(i);
                }
                else
                {
                    itemsInCouplings.Add(i);
                }
            }

            if (itemsInCouplings.Count > 0)
            {
                // Example: pairs (0,1) and (1,2) with FCount 3. Fragment 0 gets phase 0; fragment
                // 1 sees neighbour phase 0 and gets 1; fragment 2 sees neighbour phase 1 and gets
                // 0. The result is {0:0, 1:1, 2:0}, giving two phases.
                int a = itemsInCouplings[0];
                itemsInCouplings.Remove(a);
                resp[a] = 0;

                while (itemsInCouplings.Count>0)
                {
                    // ProcessList always removes one item, so this loop ends after one pass per
                    // coupled fragment.
                    itemsInCouplings = ProcessList(pairs, itemsInCouplings, resp, FCount);
                }

            }
            foreach (int k in itemsNotInCouplings)
            {
                // Uncoupled ids are never in the coupled list, so these keys are new and Add does
                // not meet a duplicate.
                resp.Add(k, 0);
            }

            return resp;
        }

        private List<int> ProcessList(HashSet<PairInt> pairs, List<int> usin, Dictionary<int, int> dictFragTOPhase, int maxPhase)
        {
            // Takes the first remaining fragment; the caller's list is changed in place and also
            // returned.
            int pno = usin[0];
            usin.Remove(pno);
            List<int> touchingItems = getTouchingItems(pairs, pno);
            List<int> resp = new List<int>();
            int val;
            // Neighbours that have no phase yet place no restriction on this fragment.
            foreach (int r in touchingItems)
            {
                val = -1;
                if(dictFragTOPhase.TryGetValue(r,out val))
                resp.Add(val);
            }
            // If every phase below maxPhase is taken by a neighbour, the fragment is left without
            // a phase entry.
            for (int i = 0; i < maxPhase; i++)
            {
                // The lowest phase not used by a coloured neighbour is taken, counting up from 0.
                if (!resp.Contains(i))
                {
                    dictFragTOPhase.Add(pno, i);
                    return usin;
                }
            }
            return usin;

        }

        private List<int> getTouchingItems(HashSet<PairInt> pairs, int item)
        {
            // Returns the partners of item from pairs in either position; an item in several pairs
            // yields one partner per pair.
            List<int> resp = new List<int>();
            foreach (PairInt pint in pairs)
            {
                if (pint.head == item)
                {
                    resp.Add(pint.tail);
                }
                if (pint.tail == item)
                {
                    resp.Add(pint.head);
                }
            }
            return resp;
        }

        private HashSet<int> getFragList(HashSet<int> cpeIds)
        {
            // The distinct fragment ids of the given devices.
            HashSet<int> fragHash = new HashSet<int>();

            foreach (int cpe in cpeIds)
            {
                fragHash.Add(CPEFragmentID[cpe]);

            }
            return fragHash;
        }
        /// <summary>
        /// Runs the phases in order. Phase 0 first commits the preselected routers. In region mode
        /// each later phase starts from all routers chosen so far, and the final phase reloads
        /// every choice to produce the output assignments.
        /// </summary>
        internal override bool SolveAll(CalculateRouterToDevice _crtd, HashSet<int> preSelectedTx, List<CpeWeight> inCpeWeight,
    out Dictionary<int, List<CpeWeight>> installedTxIndexToCpeWeight, out Dictionary<int, List<CpeWeight>> newtxIndexToCpeWeight, out string message, ref TaskOwner waitOwner)
        {
            // Returned at the end: it holds the last value RunLoop gave, becomes false when
            // RunLoop threw, and stays true if no phase called RunLoop.
            bool is_something_wrong = true;
            message = "solveAll";
            waitOwner.SetProgressAndText(1, "starting mesh-aware calculations");
            // Setup assigns the out dictionaries first; the installed one is replaced in phase 0
            // and the new one at the last phase.
            if (!SetupSolver(_crtd, preSelectedTx, inCpeWeight,
                out installedTxIndexToCpeWeight, out newtxIndexToCpeWeight, out message, ref waitOwner))
            {
                return false;
            }
            waitOwner.SetProgressAndText(5, "setup finished mesh-aware calculations");
            Dictionary<int, List<CpeWeight>> phaseTxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();


            // Preselected routers are tagged -1 so ResetSolver commits them in phase 0.
            foreach (int tx in preSelectedTx)
            {
                dSelectedTxAndFrag[tx] = -1; //not from fragment
            }
            message = "";
            // Starts empty so the output only holds what the last phase produces.
            newtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
            for (int i=0;i<NumberOfPhases;i++)
            {
                // Progress runs from 5 up to below 100 across the phases. For example, with 3
                // phases the steps are 5, 28 and 52.
                int percent = (int)(5 + 95 * i / (NumberOfPhases + 1));
                waitOwner.SetProgressAndText(percent, "setup finished mesh-aware calculations");

                // Recreates the trial seeds, the phase's active devices and the installed
                // solution, and returns the installed routers' assignments.
                ResetSolver(i, dSelectedTxAndFrag, ref phaseTxIndexToCpeWeight);
                if (i == 0)
                {
                    // The installed assignments are snapshotted before region mode clears the
                    // selection, so they stay separate from the routers newly chosen.
                    installedTxIndexToCpeWeight = CpeWeight.getClone(phaseTxIndexToCpeWeight);

                    if (HiCapModel.theHiCapModel.calc_using_bna_regions)
                    {
                        // After this, installed routers reach later phases only as the keys of
                        // installedTxIndexToCpeWeight, passed to LoadupDict as its installed list.
                        dSelectedTxAndFrag.Clear();
                        phaseTxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
                    }

                }
                string zresult = "run phase "+i+"\n";
                result += zresult;
                Dictionary<int, List<CpeWeight>> newTxIndexToCpeWeight1 = new Dictionary<int, List<CpeWeight>>();
                if (HiCapModel.theHiCapModel.calc_using_bna_regions)
                {
                    // Rebuilds the phase's base solution from the installed routers plus those
                    // chosen in earlier phases; the trials copy its coverage.
                    List<int> preSelectedTxIds = installedTxIndexToCpeWeight.Keys.ToList();
                    string resulting;
                    LoadupDict(i, preSelectedTxIds, dSelectedTxAndFrag, out resulting, out hcSolforPhase);
                    // Copies the remaining load into hcSolforPhase.availLoadPerCPES, the array
                    // LoadupDict allocated.
                    setRemainingLoadFromCoverage(hcSolforPhase);

                }

                // Filled by RunLoop only in region mode, with router to fragment tags.
                Dictionary<int, int> dictNewOnes = new Dictionary<int, int>();
                // A cancelled phase skips RunLoop, the carry-over of routers and the final output
                // step.
                if (waitOwner.IsCancelled())
                {
                    result += "Cancellation requested by user.";
                }
                else
                {
                is_something_wrong= false;
                // An exception is shown to the user, and the loop continues with the next phase.
                try
                {
                        is_something_wrong = RunLoop(i, _crtd, inCpeWeight, ref newTxIndexToCpeWeight1, out message, ref waitOwner, out dictNewOnes);
                }
                catch (Exception eee)
                {

                    System.Windows.Forms.MessageBox.Show("phase=" + i + "  RunLoop fails:" + eee.Message);
                }

                string gopPar = "DonePhase" + i + "addingTx" + newTxIndexToCpeWeight1.Count;
                result += gopPar + "\n";
                // The routers RunLoop returned; used as the carry-over when no fragment tags came
                // back.
                List<int> newlyAdded = newTxIndexToCpeWeight1.Keys.ToList();

                // Routers found by a phase are carried into the next one. Region mode tags them
                // with their region; otherwise they are tagged with the phase number.
                if (dictNewOnes.Count > 0)
                    foreach (KeyValuePair<int, int> kvp in dictNewOnes)
                        dSelectedTxAndFrag.Add(kvp.Key, kvp.Value);
                else
                    foreach(int k in newlyAdded)
                        dSelectedTxAndFrag.Add(k, i);
                // Only the last phase produces the output dictionary.
                if (i == NumberOfPhases - 1)
                {
                    if (HiCapModel.theHiCapModel.calc_using_bna_regions)
                    {
                        List<int> preSelectedTxIds = installedTxIndexToCpeWeight.Keys.ToList();
                        string resulting;
                        // The verbose log replaces the short summary and is appended to result.
                        newtxIndexToCpeWeight = LoadupDict(i, preSelectedTxIds, dSelectedTxAndFrag, out resulting, out hcSolforPhase,true);
                        setRemainingLoadFromCoverage(hcSolforPhase);
                        result += resulting;
                    }
                    else
                    {
                        // Outside region mode there is a single phase, so its RunLoop output is
                        // the answer.
                        newtxIndexToCpeWeight= newTxIndexToCpeWeight1;
                    }
                }
                }//else for cancel
            }
          return is_something_wrong;
            
        }

        internal Dictionary<int, double> getcopyOfRawScoreDict()
        {
            // Each trial overwrites scores in its copy, so the shared dictionary stays as built in
            // setup.
            Dictionary<int, double> resp = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> kvp in dictRawScorePerSites)
            {
                resp.Add(kvp.Key, kvp.Value);
            }

            return resp;
        }
        private Dictionary<int, double> getDictScoresSortedByVal(List<int> tx, Dictionary<int, double> dictScore, double minScore)
        {
            Dictionary<int, double> resp = new Dictionary<int, double>();

            // Keeps only the listed sites whose stored score is above minScore; sites at or below
            // it are not tried for this target.
            foreach (int key in tx)
            {
                double val;
                if (dictScore.TryGetValue(key, out val) && val > minScore)
                {
                    resp.Add(key, val);
                }

            }

            // The dictionary is filled from the descending sequence, so entries are inserted
            // highest first.
            var useMe = resp.OrderByDescending(pair => pair.Value);
            return useMe.ToDictionary(pair => pair.Key, pair => pair.Value);
        }


        private List<PtResultIWG> FilterTargetPtListForPhase(int phase, List<PtResultIWG> pts)
        {
            List<PtResultIWG> response = new List<PtResultIWG>();

            // Keeps the target order and drops points whose device is not active in this phase,
            // looked up by meterIndex.
            foreach (PtResultIWG pt in pts)
            {
                if (isPhaseActive[pt.meterIndex])
                {
                    response.Add(pt);
                }

            }

            return response;

        }
        /// <summary>
        /// Runs one randomized greedy trial. Target points are taken in geometry order; for each
        /// unused grid, the best-scoring candidate site that is not too close to a chosen site is
        /// placed there. Each trial works on its own deep copy of the phase or installed coverage,
        /// so parallel trials do not share mutable coverage.
        /// </summary>
        internal HCSolution runn(HCSolutionSeed2Answer hco,int phase)
        {

            // The loop stops on the first of three limits: the targets run out, failRetryCount
            // iterations pass, or MaxRouterCount routers are placed. failCounter counts every
            // iteration, not only failures.
            int failRetryCount = hcm.numberOfStepsToDecay * 10;

            // When set, a target is used only if its own device still has load left.
            bool excludeCPESalreadyServed = hcm.opts.dontUseCpesInSearchPathAlreadyServed;
            // Private score copy; lowering it in one trial does not affect the others.
            Dictionary<int, double> localRowScore = getcopyOfRawScoreDict();

            // The seed fixes the shuffle below, so the same seed and phase repeat the same run.
            HCSolution hc = new HCSolution(hco.seed);
            hc.SetupDecayFromRandAndCool(hcm);
            // Starts with the routers ResetSolver committed, so they count toward MaxRouterCount.
            List<int> activeRouters = new List<int>(txInUseInit);

            // A private copy, since targets are removed from its front as they are visited.
            hc.ListOfTargetCpesFoSorting = new List<PtResultIWG>(ptsSortedByGeometryFiltered);
            if (hcm.calc_using_bna_regions)
            {
                // Region mode starts from the phase base that LoadupDict built; the installed
                // solution is used otherwise.
                hc.cpeCoverage = Coverage.MakeDeepCopy(hcSolforPhase.cpeCoverage);
                hc.ChosenTxPts = new List<TowerProxy>(hcSolforPhase.ChosenTxPts);
            }
            else
            {
                hc.cpeCoverage = Coverage.MakeDeepCopy(HCSolutionForInstalled.cpeCoverage);
                hc.ChosenTxPts = new List<TowerProxy>(HCSolutionForInstalled.ChosenTxPts);

            }
            int failCounter = 0;
            // Truncated to an int: a nominal loading of 1000 gives 850.
            hc.minimalRouterSize = (int)(hcm.nominalRouterLoading * 0.85);
            List<int> activeCpes= null;
            // activeCpes lists the devices with load left, in index order; the scoring below
            // visits only these.
            double[] cpeAvalLoad = SetCpeAvalableLoad(hc, out activeCpes);
            hc.zresult = "";
            while (hc.ListOfTargetCpesFoSorting.Count > 0 && failCounter < failRetryCount && activeRouters.Count < hcm.MaxRouterCount)
            {

                // The front target is taken and removed even when it ends up unused.
                PtResultIWG thisOne = hc.ListOfTargetCpesFoSorting[0];
                hc.ListOfTargetCpesFoSorting.RemoveAt(0);
                // Once failCounter reaches LowDensityRepCount, the remaining targets are
                // reshuffled with this trial's seed. This is the point where trials with different
                // seeds start to diverge.
                if (failCounter++ == LowDensityRepCount)
                {
                    SortByRandom(ref hc.ListOfTargetCpesFoSorting, hc.seed);
                }
                // Grids already used or closed in this trial are skipped.
                if (!hc.gridsUsed.Contains(thisOne.gridID))
                {
                    if (!excludeCPESalreadyServed || activeCpes.Contains(thisOne.Local_index))
                    {
                        // A grid is only worked on while at least
                        // partialAcceptanceFractionToUserRouterAtGrid of its original load is
                        // still unserved.
                        double gridFraction = getFractionUnservedOfGrid(hc, thisOne.gridID, dictGridPtsList);
                        if (gridFraction >= hcm.opts.partialAcceptanceFractionToUserRouterAtGrid)
                        {
                            List<int> tx;
                            // Grids without a reduced site list are not marked used, so later
                            // targets in such a grid end here too.
                            if (dictReducedCandidateSites.TryGetValue(thisOne.gridID, out tx))
                            {
                                // The candidates arrive sorted by their last known score, from
                                // highest down. localRowScore is lowered as sites are rescored.
                                // Because a site's score can only fall as coverage is taken, the
                                // loop can break as soon as a stale score is below the best fresh
                                // one.
                                Dictionary<int, double> localRowScoreUsed = getDictScoresSortedByVal(tx, localRowScore, hcm.minRouterLoading);

                                double bestScore = Double.NegativeInfinity;
                                int bestIndex = -1;
                                cpeVector bestCpeVector = null;

                                foreach (KeyValuePair<int, double> pair in localRowScoreUsed)
                                {
                                    if (pair.Value < bestScore)
                                    {
                                        break;
                                    }
                                    cpeVector thisCpeVector;
                                    // The spacing test runs first, so a too-close site is neither
                                    // rescored nor chosen and keeps its stale score in
                                    // localRowScore.
                                    if (!IsTxTooClose(ActiveTxSeperation, crtd.candidateSites[pair.Key], hc.ChosenTxPts)
                                        && dictCoverageAtHopForRouter.TryGetValue(pair.Key, out thisCpeVector))
                                    {
                                            double thisScore;
                                            if (hcm.calc_using_bna_regions)
                                            {
                                                // Region mode scores only the devices active in this
                                                // phase.
                                                thisScore = getGlobalScoreUsingPhase(thisCpeVector, cpeAvalLoad, activeCpes);
                                            }
                                            else
                                            {
                                                thisScore = getGlobalScore(thisCpeVector, cpeAvalLoad, activeCpes);
                                            }
                                            // The fresh score replaces the stale one for later
                                            // targets in this trial.
                                            localRowScore[pair.Key] = thisScore;

                                            if (thisScore > bestScore)
                                            {
                                                bestScore = thisScore;
                                                bestIndex = pair.Key;
                                                bestCpeVector = thisCpeVector;
                                            }

                                    }
                                }

                                bool passTest;
                                // bestCpeVector stays null when every site was too close or lacked
                                // a vector; the grid is then left as it is.
                                if (bestCpeVector != null)
                                {
                                    // minimalRouterSize starts at 85% of nominal loading. After
                                    // each weak grid it decays by rsDecay, but only while it is
                                    // still above minRouterLoading, so it falls no lower than
                                    // about that floor.
                                    if (bestScore > hc.minimalRouterSize)
                                    {
                                        // true makes addARouter enforce the minimum-load check.
                                        passTest = true;
                                        // Used only in the log line for this router.
                                        string phaseLabel = (phase == 0) ? " new " : "frag=" + phase.ToString();
                                        addARouter(hc, hcm, bestIndex, thisOne.gridID, bestScore, bestCpeVector, failCounter, phaseLabel, ref passTest);
                                        if (passTest)
                                        {
                                            activeRouters.Add(bestIndex);
                                        }
                                        // The grid is marked used even when addARouter rejects the
                                        // router, so the same grid is never retried in this trial.
                                        hc.gridsUsed.Add(thisOne.gridID);
                                        // Refreshes the available loads and active device list, so
                                        // later scores only see load that is still unserved.
                                        cpeAvalLoad = SetCpeAvalableLoad(hc,out activeCpes);
                                    }
                                    else
                                    {
                                        if (hc.minimalRouterSize > hcm.minRouterLoading)
                                        {
                                            hc.minimalRouterSize *= hc.rsDecay;
                                        }
                                        //if bestScore<minloadingmeaning no more cpes at this grid
                                        if (bestScore < hcm.minRouterLoading)
                                        {
                                            hc.gridsUsed.Add(thisOne.gridID);
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Lower fitness is better. Each router costs minRouterLoading, and unserved load adds
            // to the cost. Each untouched device adds 0.9999, which breaks ties between trials
            // with equal unassigned load.
            hc.threadScore = hcm.minRouterLoading * hc.ChosenTxPts.Count + hc.unAssignedEstimate;
            hc.threadScore += hc.unTouchedCount * 0.9999;
            hc.answerText = " Seed = " + hc.seed + "  Fitness= " + hc.threadScore.ToString("f1") + " TxCount=" + hc.ChosenTxPts.Count +
                "  unAssigned = " + hc.unAssignedEstimate.ToString("f1") + " untouched samples = " + hc.unTouchedCount.ToString("f1");
            // The one-line summary is stored on the shared entry for the ranking log.
            hco.synopis = hc.answerText;
            hc.answerText += "\n";

            // RunLoop ranks entries by this score, and its leveling and region steps read these
            // router indices.
            hco.threadScore = hc.threadScore;
            hco.rawRouterIndices = hc.rawRouterIndices;
            return hc;
        }

        /// <summary>
        /// Scores how evenly a router set carries the load. Each device goes to its nearest-hop
        /// routers, with ties shared equally; then load is shifted from overloaded to
        /// non-overloaded routers. The return value is unassigned load plus levelingFraction times
        /// the total overload.
        /// </summary>
        private double getLevelingScore(double[] cpeLoad, List<int> txs, double levelingFraction, double CapacityGoal, out double UNASSIGNED_LOAD,out double OVERLOAD_COUNT, out string message, int[] txAssignementForCPE)
        {
            //totalLoad=sum of all loads

            //imagine picking off the unassigned and forget they were ever there.
            //what is the variation of the remaining Cpe assignments or each tx
            //you want very smooth

            int CPECount = crtd.cpeList.Count;
            int RouterCount = txs.Count;
            // Byte.MaxValue marks "not covered". Any other value is the hop byte from the router's
            // cpeVector, so a smaller value means a nearer hop.
            byte[,] txCovAry = new byte[RouterCount, CPECount];

            // Maps each device to its load only so devices can be ordered by load, largest first.
            Dictionary<int, double> dictTxLoad = new Dictionary<int, double>();
            double totalLoadInpoly = 0;
            for (int cp = 0; cp < CPECount; cp++)
            {
                dictTxLoad.Add(cp, cpeLoad[cp]);
                totalLoadInpoly += cpeLoad[cp];
            }

            List<KeyValuePair<int, double>> descendingLoads = dictTxLoad.OrderByDescending(x => x.Value).ToList();

            List<int> baseTxSorting = new List<int>();
            foreach (KeyValuePair<int, double> kvp in descendingLoads)
            {
                baseTxSorting.Add(kvp.Key);
            }

            // Router position to the full load of every device it reaches, with shared devices
            // counted in full; routers without a coverage vector get no entry.
            Dictionary<int, double> loadAssignedToTx = new Dictionary<int, double>();
            // Per router, its load after each device's load is split evenly among the device's
            // nearest-hop routers.
            double[] levelSquared = new double[RouterCount];
            // Per router, the load of devices that only it reaches.
            double[] unSharedLevelSquared = new double[RouterCount];
            List<int> HasMultipleCovers = new List<int>();
            txAssignementForCPE = new int[CPECount];
            int cpid, ty;
            for (cpid = 0; cpid < CPECount; cpid++)
            {
                for (ty = 0; ty < RouterCount; ty++)
                {
                    txCovAry[ty, cpid] = Byte.MaxValue;
                }
            }
            // A router's row keeps the hop byte for each device it covers; the rest stay at
            // MaxValue.
            for (ty = 0; ty < RouterCount; ty++)
            {
                double ssum = 0;
                cpeVector cpev=null;
                if (dictCoverageAtHopForRouter.TryGetValue(txs[ty], out cpev))
                {
                    for (cpid = 0; cpid < CPECount; cpid++)
                    {
                        bool rayVal = cpev.ray[cpid] > 0;
                        if (rayVal)
                        {
                            txCovAry[ty, cpid] = cpev.ray[cpid];
                            ssum += cpeLoad[cpid];
                        }
                    }
                    loadAssignedToTx.Add(ty, ssum);
                }
            }

            // Router positions in ascending covered load, used to break ties toward the lightest
            // router.
            List<KeyValuePair<int, double>> descendingLoadsOverload = loadAssignedToTx.OrderBy(x => x.Value).ToList();

            List<int> baseTxSortingOverload = new List<int>();
            foreach (KeyValuePair<int, double> kvp in descendingLoadsOverload)
            {
                baseTxSortingOverload.Add(kvp.Key);
            }
            HashSet<int> cpeNotCovered = new HashSet<int>();

            double accumAllunassigned = 0;
            for (cpid = 0; cpid < CPECount; cpid++)
            {
                // Starts from router 0 as the provisional nearest. If router 0 does not cover the
                // device, minmin stays at MaxValue until a covering router is found.
                byte minmin = txCovAry[0, cpid];
                List<int> indexesOfLowest = new List<int>();
                indexesOfLowest.Add(0);
                int activeCount;
                if (minmin == Byte.MaxValue)
                    activeCount = 0;
                else
                    activeCount = 1;

                for (ty=1;ty<RouterCount;ty++)
                {
                    byte hval = txCovAry[ty, cpid];
                    activeCount += hval == Byte.MaxValue ? 0 : 1;

                    if (hval == minmin)
                    {
                        indexesOfLowest.Add(ty);
                    }
                    else
                    {
                        if (hval < minmin)
                        {
                            minmin = hval;
                            indexesOfLowest.Clear();
                            indexesOfLowest.Add(ty);
                        }
                    }
                }


                // A device seen by more than one router counts as redundant service. It feeds only
                // the reported percentage, not the returned score.
                if (activeCount > 1)
                {
                    accumAllunassigned += cpeLoad[cpid];
                }
                if (minmin != Byte.MaxValue && indexesOfLowest.Count > 0)
                {
                    // Example: a device with load 6 tied among three routers adds 2 to each of
                    // them in levelSquared.
                    double ssum = cpeLoad[cpid] / indexesOfLowest.Count;

                    // For a tie, the device is given to the least-loaded tied router, because
                    // baseTxSortingOverload is in ascending total load. The load is still split
                    // evenly across all tied routers in levelSquared.
                    if (indexesOfLowest.Count > 1)
                    {
                        HasMultipleCovers.Add(cpid);

                        //gets forced to fit coverage pattern
                        //and is favored by lopping off one of the loaded reps
                        foreach (int candidateTx in baseTxSortingOverload)
                        {
                            if (indexesOfLowest.Contains(candidateTx))
                            {
                                txAssignementForCPE[cpid] = candidateTx;

                                break;
                            }
                        }
                    }
                    else
                    {
                        txAssignementForCPE[cpid] = indexesOfLowest[0];
                    }
                    foreach (int idA in indexesOfLowest)
                    {
                        levelSquared[idA] += ssum;
                    }
                }
                else
                    cpeNotCovered.Add(cpid);
            }
            // The ratio is a percentage of the in-area load. It divides by zero when the total
            // load is zero.
            double efficiency = 100 * accumAllunassigned / totalLoadInpoly;

            // Load of devices no router reaches, counted before the under-loaded routers are
            // dropped.
            UNASSIGNED_LOAD = 0;
            foreach (int x in cpeNotCovered)
                UNASSIGNED_LOAD += cpeLoad[x];

            // Routers whose total covered load is below CapacityGoal are treated as not worth
            // keeping. Every device they cover is added to the not-covered set, and those devices
            // are left out of the rebalancing below.
            List<int> underLoaded = new List<int>();
            foreach (KeyValuePair<int, double> pair in loadAssignedToTx)
            {
                if (pair.Value < CapacityGoal)
                {
                    underLoaded.Add(pair.Key);
                }
            }

            double secondPassUnassigned = 0;
            foreach (int txldd in underLoaded)
            {
                for (int cpedd = 0; cpedd < 0 + CPECount; cpedd++)
                {
                    if (txCovAry[txldd, cpedd] < Byte.MaxValue)
                        cpeNotCovered.Add(cpedd);

                }
            }
            // Devices still in play, in descending load order.
            List<int> notDone = new List<int>();
            foreach (int cpedd in descendingLoads.Select(x => x.Key))
            {
                if (cpeNotCovered.Contains(cpedd))
                {
                    secondPassUnassigned = secondPassUnassigned + cpeLoad[cpedd];
                }
                else
                {
                    notDone.Add(cpedd);
                }

            }

            HashSet<int> cpesNotAssigned = new HashSet<int>();
            // Counts the covering routers, stopping at two; a device reached by exactly one router
            // is booked on that router and leaves the shared list.
            foreach (int cpedd in notDone)
            {
                int xc = 0;
                int txindex = -1;
                for (int idd = 0; idd < 0 + RouterCount; idd++)
                {
                    if (txCovAry[idd, cpedd] < Byte.MaxValue)
                    {
                        txindex = idd;
                        if (++xc > 1)
                        {
                            break;
                        }
                    }

                }
                if (xc == 1)
                {
                    unSharedLevelSquared[txindex] += cpeLoad[cpedd];
                    cpesNotAssigned.Add(cpedd);
                }
            }
            // What remains are devices reached by two or more routers, none of them under-loaded,
            // since devices of under-loaded routers were excluded above.
            List<int> sharedNotDone = new List<int>();
            foreach (int cpedd in notDone)
            {
                if (!cpesNotAssigned.Contains(cpedd))
                {
                    sharedNotDone.Add(cpedd);
                }

            }
            // Split loads of the routers that are not under-loaded, sorted ascending below.
            Dictionary<int, double> mydict = new Dictionary<int, double>();
            for (int i2 = 0; i2 < RouterCount; i2++)
            {
                if (!underLoaded.Contains(i2))
                {
                    mydict[i2] = levelSquared[i2];
                }
            }
            List<KeyValuePair<int, double>> descendingLoadsOverLoaded = mydict.OrderBy(x => x.Value).ToList<KeyValuePair<int, double>>();
            double amountOver = 0;
            List<int> overLoaded = new List<int>();
            List<int> notOverLoaded = new List<int>();
            // Under-loaded routers keep 0 here, so they add nothing to the overload total.
            double[] txAssignedValues = new double[RouterCount];
            // notOverLoaded fills in ascending load order, so the lightest router is offered a
            // device first.
            foreach (KeyValuePair<int, double> pair in descendingLoadsOverLoaded)
            {
                txAssignedValues[pair.Key] = pair.Value;
                if (pair.Value > CapacityGoal)
                {
                    amountOver += pair.Value - CapacityGoal;
                    overLoaded.Add(pair.Key);
                }
                else
                {
                    notOverLoaded.Add(pair.Key);
                }
            }
            List<int> altTxList = new List<int>();
            // Each shared device on an overloaded router is offered to the non-overloaded routers
            // in ascending load order, and moved when it fits under CapacityGoal. A router that
            // reaches the goal exactly is removed from the candidate list after this device.
            foreach (int c2 in sharedNotDone)
            {
                // The nearest-hop pass decides which router gives a device up; that assignment is
                // not updated after a move.
                int currentTx = txAssignementForCPE[c2];
                if (overLoaded.Contains(currentTx))
                {
                    foreach (int alt in notOverLoaded)
                    {
                        //make sure alt cpe is covered by alt tx
                        if (txCovAry[alt, c2] < Byte.MaxValue)
                        {
                            // Example with CapacityGoal 100: a device of load 15 on a router at
                            // 130 moves to a covering router at 80, leaving them at 115 and 95.
                            double summed = txAssignedValues[alt] + cpeLoad[c2];
                            if (summed <= CapacityGoal)
                            {
                                txAssignedValues[alt] += cpeLoad[c2];
                                txAssignedValues[currentTx] -= cpeLoad[c2];
                                if (summed >= CapacityGoal)
                                    altTxList.Add(alt);
                                break;
                            }
                        }
                    }
                    if (altTxList.Count > 0)
                    {
                        foreach (int remove in altTxList)
                        {
                            notOverLoaded.Remove(remove);
                        }
                        altTxList.Clear();
                    }
                }
            }
            // Sums the excess over CapacityGoal for every router; in the example above, 115
            // contributes 15.
            OVERLOAD_COUNT = 0;
            for (int ha = 0; ha < txAssignedValues.Length; ha++)
            {
                double diffCapacity = txAssignedValues[ha] - CapacityGoal;
                if (diffCapacity > 0)
                    OVERLOAD_COUNT += diffCapacity;
            }

            message = " Un_assigned =" + UNASSIGNED_LOAD.ToString("f1") + " Over_loaded = " + OVERLOAD_COUNT.ToString("f1") + " Redundant_server% = " + efficiency.ToString("f1") + " ";
            // Example: unassigned 40, overload 15 and levelingFraction 0.2 return 43.
            return UNASSIGNED_LOAD + levelingFraction * OVERLOAD_COUNT;



        }
        private double getScoreSingleRouterAssignedLoad(int tx, double[] avail, List<int> cpList)
        {
            // Sums the available load of the listed devices that the router reaches at any hop;
            // returns 0 when the router has no vector.
            double retValue = 0;
            cpeVector cpev = null;
            if (dictCoverageAtHopForRouter.TryGetValue(tx, out cpev))
            {
                foreach (int cpid in cpList)
                {
                    if (cpev.ray[cpid] > 0)
                    {
                        retValue += avail[cpid];
                    }
                }
            }
            return retValue;
        }

        private void AddTxWithFrag(int frag,List<int> txin, Dictionary<int,int> answer)
        {
            // A router that is already tagged takes the later fragment.
            foreach(int tx in txin)
                answer[tx]=frag;
        }

        /// <summary>
        /// Runs every trial seed in parallel for one phase, then picks the result. In region mode,
        /// the best router subset is chosen per region and returned directly. Otherwise the best
        /// seed is found, optionally re-ranked by leveling, and rerun to obtain its assignments.
        /// </summary>
        internal bool RunLoop(int thePhase, CalculateRouterToDevice _crtd, List<CpeWeight> inCpeWeight,
ref Dictionary<int, List<CpeWeight>> newtxIndexToCpeWeight, out string message,
            ref  TaskOwner waitOwner ,out Dictionary<int,int>dictTxFrag)
        {
            // Number of top seeds for the leveling pass and for ranking after a cancel. Example:
            // 200 trials at 25 percent give 50.
            int partNum = (int)(bagSol.Count*0.01* HiCapModel.theHiCapModel.opts.percent_first_pass_to_test_leveling_on);
            message = "runloop";
            System.DateTime startTime = System.DateTime.Now;
            bool levelingCheckEnabled = HiCapModel.theHiCapModel.UseLeveling();
            // leveling_penalty is a percentage: 20 gives a factor of 0.2.
            double levelFraction = HiCapModel.theHiCapModel.leveling_penalty*0.01;
            
            // The share of the leveling-based fitness in the blend, as a fraction.
            double levelMix = HiCapModel.theHiCapModel.opts.leveling_fitness_mix_pc*0.01;
      
            double minLoad = HiCapModel.theHiCapModel.minRouterLoading;

            startTime = System.DateTime.Now;
            dictTxFrag = new Dictionary<int, int>();
            int loopCompleted = 0;
            int started=0;
            bool is_being_cancelled = false;
            // The ref parameter cannot be captured inside the parallel lambda, so a local copy is
            // used.
            TaskOwner ImNotARef = waitOwner;

            // Region mode refreshes the phase base loads and filters targets to active devices;
            // otherwise every sorted target is used.
            if (hcm.calc_using_bna_regions)
            {
                SetCpeAvalableLoad(hcSolforPhase);
                ptsSortedByGeometryFiltered = FilterTargetPtListForPhase(thePhase, ptsSortedByGeometry);
            }
            else
            {
                ptsSortedByGeometryFiltered = ptsSortedByGeometry;
            }

            // Each trial keeps its result only on its bagSol entry, through the threadScore and
            // rawRouterIndices written by runn. The counters shared across threads are updated
            // only under the locks.
            Parallel.For(0, bagSol.Count, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, (runSol) =>
            {
                HCSolutionSeed2Answer b =bagSol[runSol];
                // Once cancelled, later iterations skip runn and their entries stay unscored.
                if (!ImNotARef.IsCancelled())
                {
                    lock (START_LOCK)
                    {
                        started++;
                    }
                    runn(b, thePhase);
                    lock (GUI_LOCK)
                    {
                        loopCompleted++;
                        // Progress is reported after completions 9, 29, 49 and so on.
                        if (loopCompleted % (20) == 9)
                        {
                            int percent = 100 * loopCompleted / bagSol.Count;
                            ImNotARef.SetProgressAndText(percent, "Phase" + thePhase+" finished "+loopCompleted+" of "+bagSol.Count);
                        }
                    }

                }
                else
                {
                    ImNotARef.SetText("process is being cancelled...");
                    is_being_cancelled = true;
                }
            });
        

            if (is_being_cancelled && hcm.calc_using_bna_regions)
            {
                result += "\nprocess was cancelled by user.";
            }
            if (!is_being_cancelled && hcm.calc_using_bna_regions)
            {
                // Region scoring uses the loads left after the installed and earlier-chosen
                // routers.
                double[] availLoad = SetCpeAvalableLoad(hcSolforPhase);
                double loadAtPhase = 0;
                ConcurrentBag<HCSolutionList> fragBag = new ConcurrentBag<HCSolutionList>();
                List<int> activeFrags;
                // A phase with no fragments returns false without choosing routers.
                if (!dictPhaseToFrags.TryGetValue(thePhase, out activeFrags))
                {
                    return false;
                }
                ConcurrentDictionary<int, HCSolutionSeed2Answer> dictI2Seed = new ConcurrentDictionary<int, HCSolutionSeed2Answer>();
                // Asks for as many of the best entries as there are trials, so every trial takes
                // part in the per-region selection.
                List<HCSolutionSeed2Answer> bestn=HCSolutionSeed2Answer.getBestN(bagSol.Count, bagSol);
                for (int i = 0; i < bestn.Count; i++)
                {
                    dictI2Seed.TryAdd(i, bestn[i]);
                }
                int CPUcount = Environment.ProcessorCount;
                // Each ranked trial is checked against every active fragment, and the candidates
                // from all trials go into fragBag.
                Parallel.For(0, bestn.Count, new ParallelOptions { MaxDegreeOfParallelism = CPUcount }, (runSol) =>
                {
                    HCSolutionSeed2Answer bag1el;
                    dictI2Seed.TryGetValue(runSol, out bag1el);
                    try
                    {
                        foreach (int b in activeFrags)
                        {
                            if (b <= clustaFrags.Count)
                            {
                                double frLoad = clustaFrags[b].getLoad();
                                loadAtPhase += frLoad;

                                HashSet<int> reachableSet;
                                if (dictFRAGtoHashTx.TryGetValue(b, out reachableSet))
                                {
                                    // Only the trial's routers that can reach this region are
                                    // counted. With two or more, the set is scored by leveling. A
                                    // single router is kept only if it serves more than
                                    // minRouterLoading, and its cost is the region load plus one
                                    // router, less the load it serves.
                                    List<int> extraInFrag = reachableSet.Intersect(bag1el.rawRouterIndices).ToList();
                                    if (extraInFrag.Count > 1)
                                    {
                                        double overLoad = 0, sameMeterDrop = 0;
                                        double SCORE;
                                        int[] dummy  = new int[crtd.CPECount];
                                        getLevelingScore(availLoad, extraInFrag, levelFraction, HiCapModel.theHiCapModel.nominalRouterLoading, out overLoad, out sameMeterDrop, out bag1el.synopis, dummy);
                                        // Region candidate cost: routers times minRouterLoading,
                                        // plus the first out value and the leveling-penalty share
                                        // of the second.
                                        SCORE = getScore(extraInFrag.Count, overLoad, sameMeterDrop);
                                        // One candidate per fragment per trial that has two or
                                        // more routers reaching it.
                                        fragBag.Add(new HCSolutionList(b, SCORE, extraInFrag));
                                    }
                                    if (extraInFrag.Count == 1)
                                    {
                                        List<int> cpList = clustaFrags[b].getCPEIndexList();
                                        int tx = extraInFrag[0];
                                        double scoreSingle = getScoreSingleRouterAssignedLoad(tx, availLoad, cpList);
                                        // Example: fragment load 500, minRouterLoading 100 and
                                        // served load 300 give 300, and the candidate is kept
                                        // because 300 exceeds 100.
                                        double alloc = frLoad + HiCapModel.theHiCapModel.minRouterLoading - scoreSingle;
                                        if (scoreSingle > HiCapModel.theHiCapModel.minRouterLoading)
                                            fragBag.Add(new HCSolutionList(b, alloc, extraInFrag));

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });

                SW.TimeNow("done phase", false);

                try
                {
                    List<int> addThesePartsTogether = new List<int>();
                    string partitions = "\nfragment Tx ";
                    foreach (int activeFR in activeFrags)
                    {
                        SW.TimeNow("frag to gather", activeFR);
                        // Starts from Double.MaxValue so that any candidate for the region
                        // replaces it. A region with no candidates adds no routers.
                        HCSolutionList HSL = new HCSolutionList(activeFR, Double.MaxValue, new List<int>());
                        int count=0;
                        foreach (HCSolutionList oneOfOne in fragBag)
                        {

                            if (oneOfOne.frag == activeFR)
                            {
                                count++;
                                // The lowest score wins; on equal scores the one met first in the
                                // bag stays.
                                if (HSL.threadScore > oneOfOne.threadScore)
                                {
                                    HSL = oneOfOne;
                                }
                            }
                        }
                        double ldClt = clustaFrags[activeFR].getLoad();
                        string resTemp=" \nfragment# " + activeFR + "   count=" + count + "   loading for fragment: " + ldClt.ToString("f1") + "   addingTx   " + HSL.rawRouterIndices.Count;
                        partitions += resTemp;
                        SW.TimeNow(resTemp,false);
                        // The routers chosen for every fragment of this phase, gathered for one
                        // overall leveling check.
                        addThesePartsTogether.AddRange(HSL.rawRouterIndices);
                        // These tags return to SolveAll, which carries them into later phases.
                        AddTxWithFrag(activeFR, HSL.rawRouterIndices, dictTxFrag);
                    }
                    partitions += "  total for phase " + addThesePartsTogether.Count + "\n";
                    double overLoadE=0, sameMeterDropE=0;
                    string msgE;
                    int[] xAssignments=new int[ crtd.CPECount];
                    getLevelingScore(availLoad, addThesePartsTogether, levelFraction, HiCapModel.theHiCapModel.nominalRouterLoading, out overLoadE, out sameMeterDropE, out msgE, xAssignments);

                    double score = getScore(addThesePartsTogether.Count, overLoadE, sameMeterDropE);

                    double[] cpeAvalLoad = GetCpeAvalableLoadSimple();

                    for (int cpid = 0; cpid < crtd.CPECount; cpid++)
                    {
                        new CpeWeight(cpid, (int)cpeAvalLoad[cpid]);
                    }

                    // Each new router is recorded with an empty assignment list; in region mode
                    // the assignments are computed by LoadupDict at the final phase.
                    foreach (int added in addThesePartsTogether)
                    {
                        List<CPEAssigns> cpAssignments = new List<CPEAssigns>();
                        AddAssignsToDict(newtxIndexToCpeWeight, added, cpAssignments);
                    }
                    result += partitions;
                    result += "\nTime to calculate  phase" + thePhase + "    for" + bagSol.Count + " trials is :" + getTimeDiff(startTime).ToString("f3") + "\n";
                }
                catch (Exception)
                {

                    SW.TimeNow( ">>>>>>>>>>>>>>>>gather fails phase",thePhase);
                    return true;
                }
                return true;



            }

            ///getting best n
            HCSolutionSeed2Answer bestAnswerOfAll;
            // After a cancellation, only trials that actually ran are ranked, so entries left
            // unscored cannot win.
            if (is_being_cancelled)
            {
                // Keeps the best partNum trials among those that actually ran.
                bagSol = HCSolutionSeed2Answer.getBestNBeenRun(partNum, bagSol);
                result += "\nProcess was cancelled while running combinations: giving best anwer for " + bagSol.Count + " solutions ran before cancel.";
            }

            // The number of seeds shown in the first-pass log.
            int whichN = Environment.ProcessorCount;
            List<HCSolutionSeed2Answer> bestAnswersfromLoop1 = HCSolutionSeed2Answer.getBestN(whichN, bagSol);
            result += "\nBest answers first pass\n";
            foreach (HCSolutionSeed2Answer hcssst in bestAnswersfromLoop1)
            {
                result += hcssst.synopis + "\n";
            }

            // The seed doubles as the trial index. The winner is recreated by rerunning runn with
            // that seed, which requires runn to be deterministic for a given seed and phase.
            int bestIndex = bestAnswersfromLoop1[0].seed;
            if (levelingCheckEnabled)
            {
                // The leveling pass re-ranks the best partNum seeds, changing their entries in
                // place.
                bestAnswersfromLoop1 = HCSolutionSeed2Answer.getBestN(partNum, bagSol);
                // Leveling is measured against the loads left after the installed routers.
                double[] availLoad = SetCpeAvalableLoad(HCSolutionForInstalled);

                // Uses only half the cores, but always at least one.
                Parallel.For(0, bestAnswersfromLoop1.Count, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, Environment.ProcessorCount / 2) }, (runSol) =>
                {
                    HCSolutionSeed2Answer x = bestAnswersfromLoop1[runSol];
                    double uas = 0;
                    double oom = 0;
                    int[] s1 = new int[crtd.CPECount];
                    double g = getLevelingScore(availLoad, x.rawRouterIndices.ToList<int>(), levelFraction, HiCapModel.theHiCapModel.nominalRouterLoading, out uas, out oom, out x.synopis, s1);

                    // The base fitness is router cost plus unassigned load plus the weighted
                    // overload. levelMix then blends this with the full leveling score. For
                    // example, levelMix 0.3 gives 0.3 times the leveling-based value plus 0.7
                    // times the base value.
                    x.threadScore = (x.rawRouterIndices.Count *minLoad + (uas + levelFraction * oom));
                    x.threadScore = levelMix * (x.rawRouterIndices.Count * minLoad + g) + (1 - levelMix) * x.threadScore;
                }
                );

                result += "\nRun leveling for adjusted fitness\n";
     
                // Best re-ranked entries; the first one's seed wins.
                List<HCSolutionSeed2Answer> bestAnswersfromLoop2 = HCSolutionSeed2Answer.getBestN(whichN, bestAnswersfromLoop1);
                foreach (HCSolutionSeed2Answer x in bestAnswersfromLoop2)
                {
                    result += "Seed = " + x.seed + " TxCount = " + x.rawRouterIndices.Count + "  Leveling_score = " + x.threadScore.ToString("f2") + " " + x.synopis + "\n";
                }

                bestIndex = bestAnswersfromLoop2[0].seed;
            }

            // A fresh entry with the winning seed; the rerun rebuilds its assignments.
            bestAnswerOfAll = new HCSolutionSeed2Answer(bestIndex);

            // The same seed and phase reproduce the trial, and its per-router assignments are
            // copied out.
            HCSolution bestResult = runn(bestAnswerOfAll, thePhase);
            foreach (KeyValuePair<int, List<CPEAssigns>> pp in bestResult.dictRoToAssign)
            {
                AddAssignsToDict(newtxIndexToCpeWeight, pp.Key, pp.Value);
            }
            result += "\nbestResult INDEX=" + bestIndex + " " + bestResult.answerText + HCSolutionForInstalled.zresult + bestResult.zresult + "\n";
            result += "\nTime to calculate  phase" + thePhase + "    for" + bagSol.Count + " trials is :" + getTimeDiff(startTime).ToString("f3") + "\n";
            return true;
        }

        private double getScore(int txCount, double unassigned, double overload)
        {
            // Example: minRouterLoading 100, 5 routers, unassigned 40, overload 50 and
            // leveling_penalty 20 give 500 + 40 + 10 = 550.
            return HiCapModel.theHiCapModel.minRouterLoading * txCount + unassigned + HiCapModel.theHiCapModel.leveling_penalty * overload*0.01;
        }

        internal string GenerateReportForUnserved(HCSolution hc)
        {
            StringBuilder report = new StringBuilder();
            try
            {
                // Devices with more than 90 percent of their load still unserved are reported.
                double CUTOFF = 0.9;
                List<int> cpesUnserved = GetCPELISTofUnserved(hc, CUTOFF);
                HashSet<int> hsGrid = new HashSet<int>();

                report.Append("Unserved report\n");
                foreach (int gg in cpesUnserved)
                {
                    string mk = "cpe=" + gg;
                    int gridKey = zPts[gg].gridID;
                    hsGrid.Add(gridKey);
                    mk += " grid=" + gridKey;
                    double density;
                    density = -1;
                    dictDensity.TryGetValue(gridKey, out density);
                    mk += " density=" + density.ToString("f3") + "\n";
                }

                // Starts every reported grid at 0 so the sums below only cover grids holding such
                // devices.
                Dictionary<int, double> dictGridists = new Dictionary<int, double>();
                foreach (int hh in hsGrid)
                {
                    dictGridists[hh] = 0;
                }
                foreach (int gg in cpesUnserved)
                {
                    // Sums the point weights of those devices per grid; zPts is indexed by device
                    // index.
                    double pop = (double)zPts[gg].Weight;
                    int gridKey = zPts[gg].gridID;
                    double popGrid;
                    if (dictGridists.TryGetValue(gridKey, out popGrid))
                    {
                        dictGridists[gridKey] = (popGrid + pop);
                    }
                }
                report.Append("dictionary of grid to load count=" + dictGridists.Count + " \n");
                foreach (KeyValuePair<int, double> kvp in dictGridists)
                {
                    string mk = "grid = " + kvp.Key + " load ?= " + kvp.Value.ToString("f3");

                    double density;
                    density = -1;
                    // dictDensity is filled in SetupSolver, so the report needs setup to have run.
                    dictDensity.TryGetValue(kvp.Key, out density);
                    mk += "  density=" + density.ToString("f3") + "\n";
                    report.Append(mk);
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("fail to gen rep");

            }
            return report.ToString();
        }

        /// <summary>
        /// Commits one router to the solution: it computes the hop assignments, deducts the served
        /// fractions from coverage, and records the router. On entry Test_for_result says whether
        /// the minimum-load check is enforced. On exit it says whether the router was accepted.
        /// When a rejection happens, the method returns null and leaves hc untouched.
        /// </summary>
        internal List<CPEAssigns> addARouter(HCSolution hc, HiCapModel hcm, int bestIndex, int gridID,
            double bestScore, cpeVector bestCpeVector, int loopCounter, string PhaseLabel, ref bool Test_for_result)
        {
            bool test_for_result = Test_for_result;
            // Site index into crtd.candidateSites; its label goes into the log.
            string label = crtd.candidateSites[bestIndex].label;
            string resultHeader = "ROUTER " + (hc.ChosenTxPts.Count + 1) + "   " + label + "   ";
            // Hop layers of still-available devices, with unloaded branches pruned.
            List<HashSet<int>> covered = GetCoverageForRouter(hc, bestIndex, hcm.hopToUse);

            // Estimate from hc.availLoadPerCPES over every device the site's vector covers, so
            // callers must refresh that array first.
            double estimatedLoad = GetCoverageScoreForRepList(bestCpeVector, hc.availLoadPerCPES);


            double fillLevel;
            // Fills up to the nominal router loading; fillLevel tells how many hop layers were
            // taken.
            var CPEAssigns = GetAssignsForBestRep(hc, hcm.nominalRouterLoading, estimatedLoad, covered, out fillLevel);
            // The load the assignments would serve, measured before anything is changed.
            double assignSum = tesCoverageForAssignments(hc, CPEAssigns);
            // A check value of false forces acceptance. This lets installed routers be added even
            // when they would serve less than minRouterLoading.
            if (assignSum > hcm.minRouterLoading || !test_for_result)
            {
                Test_for_result = true;
                // Applies the deductions; assignSum is recomputed with the same value.
                SetReducedCoverageFromAssignments(hc, CPEAssigns, out assignSum);

            }
            else
            {
                Test_for_result = false;
                return null;
            }

            // This runs after coverage has been reduced, so later routers only see the load that
            // is still unserved.
            hc.dictRoToAssign[bestIndex] = CPEAssigns;

            double unassigned;
            hc.zresult += resultHeader + PhaseLabel+ "  fill = " + fillLevel.ToString("f2") + "    ASSIGN = " + assignSum.ToString("f1") + "  "
                + reportOnUnassigned(hc, out unassigned) + "\n";
            // Total remaining load after this router; runn's fitness reads it.
            hc.unAssignedEstimate = unassigned;

            // Index and site are appended together, so both lists keep the same order.
            hc.rawRouterIndices.Add(bestIndex);
            hc.ChosenTxPts.Add(crtd.candidateSites[bestIndex]);

            return CPEAssigns;
        }



        internal double GetAssignValu(HCSolution hc, HiCapModel hcm, int bestIndex, cpeVector bestCpeVector)
        {

            // Same steps as addARouter without the test or bookkeeping: coverage is always reduced
            // and the served load returned.
            List<HashSet<int>> covered = GetCoverageForRouter(hc, bestIndex, hcm.hopToUse);

            double estimatedLoad = GetCoverageScoreForRepList(bestCpeVector, hc.availLoadPerCPES);

            double fillLevel;
            var CPEAssigns = GetAssignsForBestRep(hc, hcm.nominalRouterLoading, estimatedLoad, covered, out fillLevel);

            double assignSum;
            SetReducedCoverageFromAssignments(hc, CPEAssigns, out assignSum);
            return assignSum;
        }



        internal double getTimeDiff(DateTime startTime)
        {
            TimeSpan timeSpan = DateTime.Now - startTime;
            // Adds the millisecond remainder on top of TotalSeconds, which already includes it.
            return (double)timeSpan.TotalSeconds +0.001*timeSpan.Milliseconds%1000;
        }


        private double getAltScore(List<int> txidList, double[] allAvail, double total,
            Dictionary<int, cpeVector> dictCoverageAtHopForRouter)
        {
            List<cpeVector> repvectors = new List<cpeVector>();

            foreach (int txid in txidList)
            {
                cpeVector thisCpeVector;
                if (dictCoverageAtHopForRouter.TryGetValue(txid, out thisCpeVector))
                {

                    repvectors.Add(thisCpeVector);
                }
            }
            double sum = 0;



            for (int i = 0; i < allAvail.Length; i++)
            {
                if (allAvail[i] != 0)
                {
                    // 9 is the default byte when no listed router covers the device.
                    byte byteMIN = 9;
                    for (int j = 0; j < repvectors.Count; j++)
                    {
                        byte byteVAL = repvectors[j].ray[i];
                        if (byteVAL > 0)
                        {
                            if (byteVAL == 1)
                            {
                                byteMIN = 1;
                                // 1 is the smallest positive byte, so the search stops there.
                                break;
                            }
                            else if (byteVAL < byteMIN)
                                byteMIN = byteVAL;
                        }
                    }
                    // Each device's hop byte is the nearest hop among the listed routers,
                    // defaulting to 9 when none covers it. cpeVector.score maps that byte to a
                    // weight for the device's load.
                    sum += cpeVector.score[byteMIN] * allAvail[i];

                }
            }
            // Example: total 200 and weighted sum 150 give 25.
            double fraction = 100 * (total - sum) / total;
            return fraction;
        }

        internal int SetupGridStats()
        {
            // Uses locals that mirror the fields, at half the cell size, so the solver's own grid
            // is not touched; crtd and isInPoly must already be set by SetupSolver.
            HiCapModel hcm = HiCapModel.theHiCapModel;
            LatLongPt center = getCenterOfMass();
            List<PtResultIWG> zPts = getCPEAsPts(hcm.repType);
            LatLngBounds lb = SetupPtResults(model.scaleableMeshControl, zPts, center);
            double usedGridSpaceKM = hcm.cellSizeKM * 0.5;
            GridForRepeaters theGridForRepeaters = new GridForRepeaters(lb, center, usedGridSpaceKM);
            PlacementUtilities.SetupLocalIndex(zPts);
            SetGridForPtResults(theGridForRepeaters, zPts);
            double totalWeight;
            List<PtResultIWG> LoadedPts = GetPointsWithWeightInPoly(zPts, out totalWeight);


            Dictionary<int, double> dictGridKeyToLoad = SetupDictGridIDtoLoad(LoadedPts);
            // Grid cells above a quarter of nominal loading count as loaded; the rest are counted
            // as low.
            double minRouterLoad = 0.25 * hcm.nominalRouterLoading;

            double areaCellKMSQ = hcm.cellSizeKM * hcm.cellSizeKM;
            int countBig = 0;
            double load = 0;
            // Example: 10 low cells return (10 + 3) / 4 = 3.
            int cntrBelow=0;
            foreach (KeyValuePair<int, double> kvp in dictGridKeyToLoad)
            {

                if (kvp.Value > minRouterLoad)
                {
                    countBig++;
                    load += kvp.Value;
                }
                else
                {
                    cntrBelow++;
                }
            }
            double xx = load / hcm.nominalRouterLoading;

    
            // Rounds up the number of low-load grid cells divided by four.
            return (cntrBelow+3) / 4;

        }

        private double getGlobalScoreUsingPhase(cpeVector cv, double[] availLoad)
        {
            // Sums each active device's load weighted by the hit score of its hop byte; devices
            // not active in the phase add nothing.
            double score = 0;

            for (int i = 0; i < cv.sz; i++)
            {
                if (isPhaseActive[i])
                {
                    byte key;
                    double val;
                    key = cv.ray[i];
                    val = cpeVector.getHitScore(key);
                    score += availLoad[i] * val;
                }
            }
            return score;
        }
        private double getGlobalScoreUsingPoly(cpeVector cv, double[] availLoad)
        {
            // Same sum restricted to devices inside the area.
            double score = 0;

            for (int i = 0; i < cv.sz; i++)
            {
                if (isInPoly[i])
                {
                    byte key;
                    double val;
                    key = cv.ray[i];
                    val = cpeVector.getHitScore(key);
                    score += availLoad[i] * val;
                }
            }
            return score;
        }
        
        private double getGlobalScore(cpeVector cv, double[] availLoad)
        {
            // Sums over every device; getHitScore maps the hop byte to a weight.
            double score = 0;
            for (int i = 0; i < cv.sz; i++)
            {
                byte key;
                double val;
                key = cv.ray[i];
                val = cpeVector.getHitScore(key);
                score += availLoad[i] * val;
            }
            return score;
        }
        private double getGlobalScore(cpeVector cv, double[] availLoad, List<int> activeCPES)
        {
            // Sums only over the listed devices, which runn keeps to those with load left.
            double score = 0;
            foreach (int i in activeCPES)
            {
                byte key;
                double val;
                key = cv.ray[i];
                val = cpeVector.getHitScore(key);
                score += availLoad[i] * val;
            }
            return score;
        }

        private double getGlobalScoreUsingPhase(cpeVector cv, double[] availLoad, List<int> activeCPES)
        {
            // Restricted both to the listed devices and to those active in the phase.
            double score = 0;
            foreach (int i in activeCPES)
            {
                if (isPhaseActive[i])
                {
                    byte key;
                    double val;
                    key = cv.ray[i];
                    val = cpeVector.getHitScore(key);
                    score += availLoad[i] * val;
                }
            }
            return score;
        }


        /// <summary>
        /// For each grid, keeps up to NomCount candidate sites, ranked by a weighted mix of the
        /// load they reach within the grid and their overall score. It also records each site's
        /// whole-area raw score, which runn uses as the starting order.
        /// </summary>
        private Dictionary<int, List<int>> makeReduceDictGridToSites(Dictionary<int, List<int>> dictGridListCandidateSites,
            Dictionary<int, List<int>> dictGridPtsList,
            ConcurrentDictionary<int, cpeVector> dictCoverageAtHopForRouter,
            double localFitness, int gridPerRad)
        {
            Dictionary<int, List<int>> resp = new Dictionary<int, List<int>>();
            dictRawScorePerSites = new Dictionary<int, double>();
            double totalLoad;
            // Uses in-area loads with nothing served, so the ranking reflects the whole area.
            double[] availLoad = GetCpeAvalableLoadEntireInPoly(out totalLoad);

            // Site keys run from 0 to repCount minus 1, as SetupSolver creates them; the loop
            // below relies on that.
            int repCount = dictCoverageAtHopForRouter.Count;
            int gridCount = dictGridPtsList.Count;
            // At least four sites per grid, or more when there are many sites per grid. For
            // example, 2000 sites over 100 grids keeps 20 per grid.
            int NomCount = Math.Max(4, repCount / gridCount);

            // Example: localFitness 0.25 and 5 grids per cell give 0.75 × 5 / 5 = 0.75.
            double fitnessForRemGrid = (1 - localFitness) * 5.0 / gridPerRad; //remember many grids get screened before we reach the last one 
            double[] localScore = new double[repCount];
            for (int i = 0; i < repCount; i++)
            {
                // Whole-area score of each site, stored for trials as their starting order.
                localScore[i]=getGlobalScore(dictCoverageAtHopForRouter[i], availLoad);
                dictRawScorePerSites[i] = localScore[i];
            }
            IDScores.SetWeights(localFitness, fitnessForRemGrid);
            double maxFound = 0;
            double rawMaxFound = 0;

            HashSet<int> setReps = new HashSet<int>();
            int ttlPts = 0;

            foreach (KeyValuePair<int, List<int>> kvp in dictGridPtsList)
            {
                List<int> cpeInThis = kvp.Value;
                List<IDScores> idbasket = new List<IDScores>();

                int gridKey = kvp.Key;
                List<int> subtoten;
                if (dictGridListCandidateSites.TryGetValue(gridKey, out subtoten))
                {
                    foreach (int rep in subtoten)
                    {
                        cpeVector thisCPEVector = dictCoverageAtHopForRouter[rep];
                        double dscr = 0;
                        foreach (int cpeId in cpeInThis)
                        {
                            // In-grid score: the grid's device loads weighted by this site's hop
                            // hit score.
                            dscr += availLoad[cpeId] * cpeVector.getHitScore(thisCPEVector.ray[cpeId]);
                        }
                        double localScr = localScore[rep];
                        // Sites that score nothing inside the grid are dropped for it.
                        if (dscr > 0)
                        {
                            idbasket.Add(new IDScores(rep, dscr, localScr));
                            maxFound += dscr;
                            rawMaxFound += localScr;
                        }

                    }
                    idbasket.Sort(delegate(IDScores x, IDScores y)
                    {
                        // The comparison uses the difference of the two scores as the sign, so the
                        // list is sorted with the highest score first.
                        return y.scored() - x.scored();
                    });

                    int nominalCappedCount = Math.Min(NomCount, idbasket.Count);
                    List<int> trr = new List<int>();
                    for (int i = 0; i < nominalCappedCount; i++)
                    {
                        trr.Add(idbasket[i].id);
                        setReps.Add(idbasket[i].id);
                        ttlPts++;
                    }
                    // Grids with no surviving site get no entry, and runn skips their targets.
                    if (trr.Count > 0)
                        resp[gridKey] = trr;

                }

            }

            return resp;

        }

        private double getFractionUnservedOfGrid(HCSolution hc, int gridPt, Dictionary<int, List<int>> dictGridPtsList)
        {
            List<int> cpeInThis;
            if (!dictGridPtsList.TryGetValue(gridPt, out cpeInThis))
            {
                return 0;
            }

            // Example: grid loads 10 and 30 with 5 and 15 left give 20 / 40 = 0.5. A missing grid
            // or zero load returns 0.
            double OrigLoadAtGrid = 0;
            double remainLoadAtGrid = 0;
            foreach (int cpeId in cpeInThis)
            {
                OrigLoadAtGrid += hc.cpeCoverage[cpeId].Load;
                remainLoadAtGrid += hc.cpeCoverage[cpeId].AvailableLoad;

            }
            if (OrigLoadAtGrid == 0)
                return 0;
            return remainLoadAtGrid / OrigLoadAtGrid;

        }

        /// <summary>
        /// Radius of a circle whose area is one router's share of the area. For example, 100 km²
        /// and 4 routers gives 25 km² per router and a radius of about 2.82 km. A total load below
        /// one nominal router divides by zero.
        /// </summary>
        internal static double getRadiusFromLoad(HiCapModel hcm, double totalLoad, double areaFromGid)
        {
            // A boundary area of 0 falls back to the grid-based area.
            double normalArea = hcm.boundaryAreaKMSQ == 0 ? areaFromGid : hcm.boundaryAreaKMSQ;
            // Truncated: a load of 3.9 nominal routers counts as 3.
            int totalReps = (int)(totalLoad / hcm.nominalRouterLoading);
            double areaPerRep = normalArea / totalReps;
            double grid = hcm.cellSizeKM;
            double result = Math.Sqrt(areaPerRep / (Math.PI));
            return result;
        }

        internal double SetupNominalTxSeperation(HiCapModel hcm)
        {
            // The density search radius is half the spacing: 2 gives 1.
            NOMINAL_SEPERATION_RADIUS = 0.5 * hcm.TXseperationKM;
            NOMINAL_LOAD = hcm.nominalRouterLoading;

            return hcm.TXseperationKM;

        }
        /// <summary>
        /// Defaults until SetupNominalTxSeperation overwrites both.
        /// </summary>
        internal double NOMINAL_SEPERATION_RADIUS = 0.25;
        internal double NOMINAL_LOAD = 3000;

        /// <summary>
        /// Returns how much the minimum site spacing shrinks in dense areas. At or below
        /// NOMINAL_LOAD the factor is 1; above it, the factor is 1/sqrt(load/NOMINAL_LOAD). For
        /// example, four times the nominal load halves the spacing. Loads found by looking around
        /// the point are cached per grid key.
        /// </summary>
        private double getDensityScaleFactorRelativeToNominalDensity(LatLongPt pt)
        {
            int key = theGridForRepeaters.getGridKey(pt);
            double load;
            if (!dictGridKeyToLoad.TryGetValue(key, out load))
            {
                load = 0;

                int count;
                // Loads come from the grid entries whose keys lie within the search radius of pt,
                // using each entry's Weight.
                List<int> subsetOfGridsToCheck = theGridForRepeaters.getGridKeys(pt, NOMINAL_SEPERATION_RADIUS, out count);
                PtResultIWG ptr;

                foreach (int i in subsetOfGridsToCheck)
                {
                    if (dictGridLoc.TryGetValue(i, out ptr))
                    {
                        load += ptr.Weight;
                    }
                }
                // Stored under pt's own grid key, so later points in the same grid reuse it.
                dictGridKeyToLoad[key] = load;
            }
            double ratio = load / NOMINAL_LOAD;
            if (ratio < 1)
                return 1.0;
            double lowered = 1 / Math.Sqrt(ratio);
            return lowered;
        }

        /// <summary>
        /// A site counts as too close only if it is inside the base distance and also inside that
        /// distance scaled for density, measured at the midpoint between the two sites.
        /// </summary>
        private bool IsTxTooClose(double distKm, TowerProxy tx, List<TowerProxy> ltp)
        {
            foreach (TowerProxy ch in ltp)
            {
                double d;
                double b;
                Bearing.GetDistanceAndBearing(tx, ch, out d, out b);
                // Example: distKm 1 and a factor of 0.5 at the midpoint; a site 0.7 away passes,
                // one 0.4 away is too close.
                if (d < distKm)
                {
                    LatLongPt avg = LatLongPt.GetAverageLocation(tx, ch);
                    double scaleBymasses = getDensityScaleFactorRelativeToNominalDensity(avg);
                    if (d < distKm * scaleBymasses)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void AddAssignsToDict(Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, int txId, List<CPEAssigns> cpAssignments)
        {
            // Load is truncated to an int; an existing entry for txId is replaced.
            List<CpeWeight> thislist = new List<CpeWeight>();
            foreach (CPEAssigns assigns in cpAssignments)
            {
                thislist.Add(new CpeWeight(assigns.id, (int)assigns.load, assigns.fractionLoadServed));

            }
            (txIndexToCpeWeight)[txId] = thislist;
        }

        /// <summary>
        /// A device counts as untouched only if its remaining fraction is still exactly 1.0. Any
        /// partial assignment removes it from that count.
        /// </summary>
        private string reportOnUnassigned(HCSolution hc, out double Unassigned)
        {
            int cpeSize = hc.cpeCoverage.Count;
            Unassigned = 0;
            double Assigned = 0;
            int unTouchCount = 0;
            double unload = 0;
            for (int i = 0; i < cpeSize; i++)
            {
                Coverage cv = hc.cpeCoverage[i];
                // Example: load 10 with 0.3 remaining adds 3 to Unassigned and 7 to Assigned.
                if (cv.Load > 0)
                    if (cv.fractionRemainingToBeServed > 0)
                        Unassigned += cv.Load * cv.fractionRemainingToBeServed;
                if (cv.Load > 0)
                    if (cv.fractionRemainingToBeServed == 1.0)
                    {
                        unTouchCount++;
                        unload += cv.Load;
                    }
                if (cv.Load > 0)
                    if (cv.fractionRemainingToBeServed != 1)
                    {
                        Assigned += cv.Load * (1 - cv.fractionRemainingToBeServed);
                    }

            }
            // Stored on hc for runn's fitness.
            hc.unTouchedCount = unTouchCount;
            hc.unTouchedLoad = unload;
            return "   Unassigned =" + Unassigned.ToString("f2") +
                "  Assigned =" + Assigned.ToString("f2") +
                "  Untouched: # =" + unTouchCount.ToString("f1") + "  UnLoad =" + unload.ToString("f1");
        }

        private List<int> GetCPELISTofUnserved(HCSolution hc, double minFractionToServe)
        {
            int cpeSize = hc.cpeCoverage.Count;
            List<int> resp = new List<int>();
            for (int i = 0; i < cpeSize; i++)
            {
                Coverage cv = hc.cpeCoverage[i];
                // Devices with load whose remaining fraction is above the threshold.
                if (cv.Load > 0)
                    if (cv.fractionRemainingToBeServed > minFractionToServe)
                    {
                        resp.Add(i);
                    }
            }
            return resp;
        }

        /// <summary>
        /// Same sum as SetReducedCoverageFromAssignments, but it does not change coverage. It is
        /// used to test a router before committing it.
        /// </summary>
        private double tesCoverageForAssignments(HCSolution hc, List<CPEAssigns> lcpea)
        {
            double ass = 0;
            foreach (CPEAssigns cpea in lcpea)
            {
                Coverage cv = hc.cpeCoverage[cpea.id];
                // Example: fraction 0.4 of load 50 adds 20.
                if (cpea.fractionLoadServed > 0.999999)
                    ass += cpea.load;
                else
                    ass += cpea.fractionLoadServed * cpea.load;
            }
            return ass;
        }

        /// <summary>
        /// A fraction above 0.999999 is treated as fully served and set to exactly 0 remaining.
        /// This keeps rounding from leaving a tiny positive remainder, which would keep the device
        /// Available. Partial fractions are subtracted as they are.
        /// </summary>
        private void SetReducedCoverageFromAssignments(HCSolution hc, List<CPEAssigns> lcpea, out double asso)
        {
            asso = 0;
            foreach (CPEAssigns cpea in lcpea)
            {
                Coverage cv = hc.cpeCoverage[cpea.id];
                if (cpea.fractionLoadServed> 0.999999)
                {
                    cv.fractionRemainingToBeServed = 0;
                    asso += cpea.load;
                }
                else
                {
                    asso += cpea.fractionLoadServed * cpea.load;
                    // Example: remaining 0.6 minus served 0.25 leaves 0.35.
                    cv.fractionRemainingToBeServed -= cpea.fractionLoadServed;
                }
            }
        }

        private List<Coverage> SetupInitialCoverage()
        {
            List<Coverage> ret = new List<Coverage>();
            // List position equals device index, which the coverage vectors and hop map also use.
            for (int i = 0; i < crtd.CPECount; i++)
            {
                CPEForLeveling cf = crtd.cpeList[i];
                Coverage cv = new Coverage(i, cf.sample_population, 1.0);
                ret.Add(cv);
            }
            return ret;
        }

        private double GetCoverageScoreForRepList(HCSolution hc, List<HashSet<int>> lhsi)
        {
            double score = 0;
            // Remaining load summed over all hop layers; GetCoverageForRouter keeps each device in
            // one layer, so none counts twice.
            foreach (HashSet<int> hs in lhsi)
            {
                foreach (int i in hs)
                {
                    Coverage cv = hc.cpeCoverage[i];
                    score += cv.Load * cv.fractionRemainingToBeServed;
                }
            }
            return score;
        }

        private double GetCoverageScoreForRepList(HCSolution hc, cpeVector cpv)
        {
            double score = 0;
            // Remaining load over every device the vector covers at any hop.
            for (int i = 0; i < cpv.sz; i++)
            {
                if (cpv.ray[i] > 0)
                {
                    Coverage cv = hc.cpeCoverage[i];
                    score += cv.Load * cv.fractionRemainingToBeServed;
                }
            }
            return score;
        }

        /// <summary>
        /// Copies each device's remaining load into the solution and returns the total remaining
        /// load.
        /// </summary>
        private double setRemainingLoadFromCoverage(HCSolution hc)
        {
            double rem = 0;
            int cpeSize = hc.cpeCoverage.Count;
            for (int i = 0; i < cpeSize; i++)
            {
                // Writes into the existing array, so availLoadPerCPES must already be allocated at
                // the coverage length.
                rem += hc.availLoadPerCPES[i] = hc.cpeCoverage[i].AvailableLoad;

            }
            return rem;
        }


        private double[] SetCpeAvalableLoad(HCSolution hc)
        {
            int cpeSize = hc.cpeCoverage.Count;
            // A new array on each call, so an array returned earlier keeps its old values.
            hc.availLoadPerCPES = new double[cpeSize];
            for (int i = 0; i < cpeSize; i++)
            {

                hc.availLoadPerCPES[i] = hc.cpeCoverage[i].AvailableLoad;
            }
            return hc.availLoadPerCPES;
        }
        /// <summary>
        /// Devices with no remaining load stay at 0 and are left out of active_cpe, so the scoring
        /// loops skip them.
        /// </summary>
        private double[] SetCpeAvalableLoad(HCSolution hc, out List<int> active_cpe)
        {
            // Also lists the devices with load left, in index order.
            int cpeSize = hc.cpeCoverage.Count;
            active_cpe = new List<int>();
            hc.availLoadPerCPES = new double[cpeSize];
            for (int i = 0; i < cpeSize; i++)
            {
                double val=hc.cpeCoverage[i].AvailableLoad;
                if (val > 0)
                {
                    active_cpe.Add(i);
                    hc.availLoadPerCPES[i] = val;
                }
            }
            return hc.availLoadPerCPES;
        }

        private double[] SetCpeAvalableLoadForPhase(HCSolution hc,int phase)
        {
            int cpeSize = hc.cpeCoverage.Count;
            hc.availLoadPerCPES = new double[cpeSize];
            for (int i = 0; i < cpeSize; i++)
            {
                
                hc.availLoadPerCPES[i] = hc.cpeCoverage[i].AvailableLoad;
            }
            return hc.availLoadPerCPES;
        }

        private double[] GetCpeAvalableLoadEntireInPoly(out double sum)
        {
            sum = 0;
            double[] retVal = new double[crtd.CPECount];
            for (int i = 0; i < crtd.CPECount; i++)
            {
                // Devices outside the area stay at 0 and add nothing to sum.
                if (isInPoly[i])
                    sum += retVal[i] = crtd.cpeList[i].sample_population;
            }
            return retVal;
        }

        private double[] GetCpeAvalableLoadSimple()
        {
            double[] retVal = new double[crtd.CPECount];
            for (int i = 0; i < crtd.CPECount; i++)
            {
                // Raw sample population for every device, inside the area or not.
                retVal[i] = crtd.cpeList[i].sample_population;
            }
            return retVal;
        }

        private int[] SetupCPEFragmentIdentityTrivial()
        {
            // Every device gets fragment 0.
            int[] ret = new int[crtd.CPECount];

            NumberOfPhases = 1;
            return ret;
        }
        /// <summary>
        /// Gives each device the index of the first boundary polygon containing it. Counting stops
        /// at the first fragment after index 0 whose population is below requiredPOP. That fragment
        /// and all later ones, along with devices outside every polygon, are merged into a single
        /// last fragment.
        /// </summary>
        private int[] SetupCPEFragmentIdentity(List<LatLongPts> boundingFrags, int requiredPOP, out int fragCount)
        {
            fragCount = 0;
            int[] rettFRag = new int[crtd.CPECount];
            // Sample population inside each polygon.
            int[] populationOfEachFrag = new int[boundingFrags.Count];
            if (boundingFrags == null)
                return rettFRag;
            List<int> lentTo = new List<int>();
            for (int i = 0; i < crtd.CPECount; i++)
            {
                LatLongPt coordll = crtd.cpeList[i].getAsLatLongPt();
                bool ff = false;
                for (int j = 0; j < boundingFrags.Count; j++)
                {
                    LatLongPts frag = boundingFrags[j];
                    // A device goes to the first polygon that contains it, even if later ones
                    // overlap.
                    if (PlacementUtilities.InsidePolygonApprox(coordll, frag))
                    {
                        rettFRag[i] = j;
                        populationOfEachFrag[j] += crtd.cpeList[i].sample_population;
                        ff = true;
                        break;
                    }
                }
                if (!ff)
                {
                    lentTo.Add(i);
                }
            }

            NumberOfPhases = fragCount = boundingFrags.Count;
            // Example: populations 900, 700, 50 and 800 with requiredPOP 500 stop at index 2, so
            // ids 1 to 3 are folded into 1 below.
            for (int i = 1; i < boundingFrags.Count; i++)
            {
                if (populationOfEachFrag[i] < requiredPOP)
                {
                    fragCount = i;
                    break;
                }
            }
            // Any device whose fragment index is at or above the cut is folded into that last kept
            // index.
            int lowestowNotcheckUNused = fragCount - 1;
            int overCount = 0;
            for (int i = 0; i < crtd.CPECount; i++)
            {
                if (rettFRag[i] >= lowestowNotcheckUNused)
                {
                    overCount++;
                    rettFRag[i] = lowestowNotcheckUNused;
                }
            }
            // The fragment count grows by one only when devices were folded or left outside every
            // polygon.
            if (overCount > 0 || lentTo.Count > 0)
            {
                NumberOfPhases = fragCount = fragCount + 1;
            }

            // Devices outside every polygon join the last kept fragment.
            foreach (int lt in lentTo)
            {
                rettFRag[lt] = lowestowNotcheckUNused;
            }

            return rettFRag;
        }

        private bool[] SetupPoly(List<LatLongPts> boundingFrags, bool setAllactive, out string mess)
        {
            mess = "setupPoly all";
            bool[] xpAct = new bool[crtd.CPECount];
            if (setAllactive)
            {
                for (int i = 0; i < crtd.CPECount; i++)
                    xpAct[i] = true;
                return xpAct;
            }
            int activeCount = 0;
            int accumActivePop = 0;

            // A device inside any polygon is marked active; the order of polygons does not matter.
            for (int j = boundingFrags.Count - 1; j >= 0; j--)
            {

                LatLongPts frag = boundingFrags[j];
                int thisFRagCount = 0;
                for (int i = 0; i < crtd.CPECount; i++)
                {
                    LatLongPt coordll = crtd.cpeList[i].getAsLatLongPt();
                    if (PlacementUtilities.InsidePolygonApprox(coordll, frag))
                    {
                        xpAct[i] = true;
                        thisFRagCount++;
                    }

                }


            }
            for (int i = 0; i < crtd.CPECount; i++)
            {
                if (xpAct[i])
                {
                    activeCount++;
                    accumActivePop += crtd.cpeList[i].sample_population;
                }
            }
            mess = "Inpoly count= " + activeCount + "  sample population inside= " + accumActivePop;
            return xpAct;
        }

        /// <summary>
        /// Before the last phase, a device is active once the current phase has reached its
        /// region's phase, so earlier regions stay active in later phases.
        /// </summary>
        private bool[] SetupCPEnowPhase(int PHASE,bool setAllactive)
        {
            bool[] xpAct = new bool[crtd.CPECount];
            if (setAllactive)
            {
                for (int i = 0; i < crtd.CPECount; i++)
                    xpAct[i] = true;
                return xpAct;
            }
            // Example: a device whose region has phase 1 is inactive in phase 0 and active from
            // phase 1 on.
            for (int i = 0; i < crtd.CPECount; i++)
            {
                xpAct[i] = PHASE >= phasePerCPE[i];
            }

            return xpAct;
        }

        private double[] GetCpeAvalableLoad(HCSolution hc, out double Load)
        {
            Load = 0;
            int cpeSize = hc.cpeCoverage.Count;
            // A separate array, leaving hc's own array unchanged.
            double[] availLoadPerCpe = new double[cpeSize];
            for (int i = 0; i < cpeSize; i++)
            {

                Load += availLoadPerCpe[i] = hc.cpeCoverage[i].AvailableLoad;
            }
            return availLoadPerCpe;
        }

        private double GetCoverageScoreForRepList(cpeVector cpv, double[] availLoad)
        {
            double maxval = 0;
            // Unlike getGlobalScore, there is no hop weighting: every covered device adds its full
            // available load.
            for (int i = 0; i < cpv.sz; i++)
            {
                if (cpv.ray[i] > 0)
                {
                    maxval += availLoad[i];
                }
            }
            return maxval;
        }

        private List<CPEAssigns> GetAssignsForBestRepold(HCSolution hc, double maxLoad, double desiredLoading, List<int> repList)
        {
            double acc = 0;
            List<CPEAssigns> retValue = new List<CPEAssigns>();
            double fraction = 1.0;

            // When the desired load exceeds maxLoad, every device is scaled down evenly: maxLoad
            // 100 and desired 250 give 0.4.
            if (desiredLoading > maxLoad)
            {
                fraction = maxLoad / desiredLoading;
            }

            foreach (int i in repList)
            {
                Coverage cv = hc.cpeCoverage[i];
                double fractLoad = fraction * cv.fractionRemainingToBeServed;
                CPEAssigns xx = new CPEAssigns(i, cv.Load, fractLoad);
                acc += cv.Load * fractLoad;

                retValue.Add(xx);
            }
            return retValue;
        }
        /// <summary>
        /// Splits a router's reachable devices into assignments, filling hop by hop up to maxLoad.
        /// If the whole estimate fits, every device is assigned with its full remaining fraction
        /// and fillLevel stays at lha.Count-1. Otherwise, whole hops are taken until the running
        /// sum would pass maxLoad, and the hop that crosses the limit is filled only partly.
        /// </summary>
        private List<CPEAssigns> GetAssignsForBestRep(HCSolution hc, double maxLoad, double estimatedLoadLevel,
            List<HashSet<int>> lha, out double fillLevel)
        {
            double acc = 0;
            fillLevel = lha.Count - 1;
            List<CPEAssigns> retValue = new List<CPEAssigns>();

            
            // The estimate comes from the caller; when it fits, no per-hop sums are computed.
            if (estimatedLoadLevel <= maxLoad)
            {
                for (int repGroup = 0; repGroup < lha.Count; repGroup++)
                {
                    foreach (int ranValue in lha[repGroup])
                    {
                        Coverage cv = hc.cpeCoverage[ranValue];
                        CPEAssigns xx = new CPEAssigns(ranValue, cv.Load, cv.fractionRemainingToBeServed);
                        retValue.Add(xx);
                    }
                }
                return retValue;
            }
            // Remaining load in each hop layer.
            List<double> hopCosts = new List<double>();
            string toSet = "loadatHOp";
            for (int i = 0; i < lha.Count; i++)
            {
                double sum = 0;
                foreach (int cpv in lha[i])
                {
                    sum += (hc.cpeCoverage[cpv].Load * hc.cpeCoverage[cpv].fractionRemainingToBeServed);
                }

                hopCosts.Add(sum);
                toSet += "h" + i + " has:" + sum.ToString("f3");
            }

            // lastHop ends on the first hop whose cumulative load passes maxLoad. If no hop passes
            // it, lastHop ends on the final hop. Only the hops before lastHop are assigned whole.
            int lastHop = 0;
            double accum = 0;
            for (int i = 0; i < lha.Count; i++)
            {
                accum += hopCosts[i];

                lastHop = i;
                if (accum > maxLoad)
                {
                    break;
                }
            }
            toSet += "mAXhOP " + lastHop;
            // Layers before lastHop are assigned their full remaining fraction.
            for (int repGroup = 0; repGroup < lastHop; repGroup++)
            {
                foreach (int ranValue in lha[repGroup])
                {
                    Coverage cv = hc.cpeCoverage[ranValue];
                    CPEAssigns xx = new CPEAssigns(ranValue, cv.Load, cv.fractionRemainingToBeServed);
                    acc += cv.Load * cv.fractionRemainingToBeServed;
                    retValue.Add(xx);
                }
            }

            double rem = maxLoad - acc;
            double xAcc=0;
            // If the estimate exceeded maxLoad but the pruned layers together do not, lastHop is
            // the final layer and bb is clamped to 1, so that layer is still taken in full.
            if (lastHop < lha.Count && hopCosts[lastHop] > 0 && rem > 0)
            {
                // bb is the share of the crossing hop that still fits, clamped to 0..1. Example:
                // maxLoad 100, hop0 = 80, hop1 = 40 gives lastHop 1, rem 20, bb 0.5, and fillLevel
                // 1.5. Each device in hop1 then gets half of its remaining fraction.
                double bb = rem / hopCosts[lastHop];
                if (bb > 1)
                    bb = 1;
                if (bb < 0)
                    bb = 0;
                fillLevel = lastHop + bb;
                foreach (int ranValue in lha[lastHop])
                {
                    Coverage cv = hc.cpeCoverage[ranValue];
                    double fraction = bb * cv.fractionRemainingToBeServed;
                    CPEAssigns xx = new CPEAssigns(ranValue, cv.Load, fraction);                    
                    xAcc += cv.Load * fraction;
                    retValue.Add(xx);
                }
            }
            return retValue;
        }
        private List<int> GetCoverageForRouterOlder(HCSolution hc, int routerID, int hopDepth)
        {
            // A flat set of available devices within hopDepth hops of the router's direct devices.
            HashSet<int> activeNow = new HashSet<int>();
            foreach (int cpev in crtd.getCPEsforTx(routerID))
            {
                if (hc.cpeCoverage[cpev].Available)
                    activeNow.Add(cpev);

            }
            HashSet<int> set = new HashSet<int>(activeNow);
            for (int level = 0; level < hopDepth; level++)
            {
                HashSet<int> set2 = new HashSet<int>(activeNow);
                foreach (int i in activeNow)
                {
                    List<int> hitCPE;
                    if (dictRepeaterToRepeaterList.TryGetValue(i, out hitCPE))
                        foreach (int k in hitCPE)
                        {
                            if (hc.cpeCoverage[k].Available)
                                if (set.Add(k))
                                    set2.Add(k);
                        }
                }
                activeNow = set2;
            }

            return set.ToList();
        }

        private List<HashSet<int>> GetCoverageForRouterOriginal(HCSolution hc, int routerID, int hopDepth)
        {
            // Layered like GetCoverageForRouter, but without the loaded-first order or pruning.
            List<HashSet<int>> set = new List<HashSet<int>>();
            HashSet<int> activeNow = new HashSet<int>();
            foreach (int cpev in crtd.getCPEsforTx(routerID))
            {
                if (hc.cpeCoverage[cpev].Available)
                    activeNow.Add(cpev);
            }
            HashSet<int> visited = new HashSet<int>(activeNow);
            set.Add(activeNow);
            for (int level = 1; level <= hopDepth; level++)
            {
                HashSet<int> theNextLevel = new HashSet<int>();
                foreach (int i in activeNow)
                {
                    List<int> hitCPE;
                    if (dictRepeaterToRepeaterList.TryGetValue(i, out hitCPE))
                        foreach (int k in hitCPE)
                        {
                            if (hc.cpeCoverage[k].Available)
                                if (visited.Add(k))
                                    theNextLevel.Add(k);
                        }
                }
                activeNow = theNextLevel;
                set.Add(theNextLevel);
            }

            return set;
        }


        /// <summary>
        /// Builds the hop layers reachable from a router: layer 0 holds the devices the router
        /// reaches directly, and layer k holds the devices first reached at hop k. Only devices
        /// whose coverage is still Available are taken. A device is kept in the earliest layer that
        /// reaches it, because visited stops it from being added again at a deeper hop.
        /// </summary>
        private List<HashSet<int>> GetCoverageForRouter(HCSolution hc, int routerID, int maxHopDepth)
        {
            List<HashSet<int>> set = new List<HashSet<int>>();
            List<List<ParentChild>> pairsAtDepth = new List<List<ParentChild>>();
            List<HashSet<int>> RepsToBeRemoved = new List<HashSet<int>>();
            // One slot per level, from 0 to maxHopDepth.
            for (int j = 0; j <= maxHopDepth; j++)
            {
                pairsAtDepth.Add(new List<ParentChild>());
                set.Add(new HashSet<int>());
                RepsToBeRemoved.Add(new HashSet<int>());
            }

            HashSet<int> activeNow = new HashSet<int>();

            foreach (int cpev in crtd.getCPEsforTx(routerID))
            {
                if (hc.cpeCoverage[cpev].Available)
                {
                    activeNow.Add(cpev);
                    // Direct devices have parent -1.
                    pairsAtDepth[0].Add(new ParentChild(-1, cpev));
                }

            }

                set[0] = new HashSet<int>(activeNow);
                HashSet<int> visited = new HashSet<int>(activeNow);
            // Within each level, loaded parents are expanded before unloaded ones. A child
            // reachable from both kinds is therefore recorded under a loaded parent, which changes
            // which links the pruning pass below treats as carrying load.
            for (int level = 1; level <= maxHopDepth; level++)
            {
                HashSet<int> theNextLevel = new HashSet<int>();
                foreach (int i in activeNow)
                {
                    if (hc.cpeCoverage[i].Loaded)
                    {
                        List<int> hitFriends;
                        if (dictRepeaterToRepeaterList.TryGetValue(i, out hitFriends))
                            foreach (int j in hitFriends)
                            {
                                if (hc.cpeCoverage[j].Available)
                                    if (visited.Add(j))
                                    {
                                        theNextLevel.Add(j);
                                        pairsAtDepth[level].Add(new ParentChild(i, j));
                                    }
                            }
                    }
                }
                //NOT_LOADED HANDLE
                foreach (int i in activeNow)
                {
                    if (!hc.cpeCoverage[i].Loaded)
                    {
                        List<int> hitFriends;
                        if (dictRepeaterToRepeaterList.TryGetValue(i, out hitFriends))
                            foreach (int j in hitFriends)
                            {
                                if (hc.cpeCoverage[j].Available)
                                    if (visited.Add(j))
                                    {
                                        theNextLevel.Add(j);
                                        pairsAtDepth[level].Add(new ParentChild(i, j));
                                    }
                            }
                    }
                }

                set[level] = new HashSet<int>(theNextLevel);
                activeNow = theNextLevel;
            }


            // Pruning runs from the deepest hop back toward the router. A child survives if it is
            // loaded itself, or if it is a parent that some surviving deeper node hangs from. An
            // unloaded child with no loaded descendants is marked for removal at its level. Its
            // parent is still kept as a link when that parent is loaded.
            HashSet<int> currSet = new HashSet<int>();
            // The loop stops above level 0, so devices the router reaches directly are never
            // pruned.
            for (int level = maxHopDepth; level > 0; level--)
            {
                HashSet<int> nextSet = new HashSet<int>();
                foreach (ParentChild pc in pairsAtDepth[level])
                {
                    if (hc.cpeCoverage[pc.child].Loaded || currSet.Contains(pc.child))
                    {
                        nextSet.Add(pc.parent);
                    }
                    else
                    {
                        RepsToBeRemoved[level].Add(pc.child);

                        // A loaded parent stays in the surviving set even after losing this child.
                        if (hc.cpeCoverage[pc.parent].Loaded)
                        {
                            nextSet.Add(pc.parent);
                        }

                    }
                }
                currSet = nextSet;
            }


            // The removals are applied only after the backward pass has finished, so the pruning
            // decisions above see the full, unpruned layers.
            for (int xx = 0; xx <= maxHopDepth; xx++)
            {
                HashSet<int> toRemove = RepsToBeRemoved[xx];
                set[xx].RemoveWhere(c => toRemove.Contains(c));
            }

            return set;
        }

        private int getPureRepCount(HCSolution hc, List<HashSet<int>> lhsi)
        {
            // Counts the devices in the layers that are not Loaded.
            int retValue = 0;
            foreach (HashSet<int> hs in lhsi)
            {
                foreach (int i in hs)
                {
                    if (!hc.cpeCoverage[i].Loaded)
                        retValue++;
                }
            }
            return retValue;
        }
        private HashSet<int> GetSimpleCoverageForTx(int routerID, int maxCPE, int hopDepth)
        {
            // Every device within hopDepth hops, with availability and load ignored.
            HashSet<int> activeNow = new HashSet<int>();
            foreach (int cpev in crtd.getCPEsforTx(routerID))
            {
                activeNow.Add(cpev);               
            }
            HashSet<int> set = new HashSet<int>(activeNow);
            for (int level = 1; level <= hopDepth; level++)
            {
                HashSet<int> set2 = new HashSet<int>();
                foreach (int i in activeNow)
                {
                    List<int> hitCPE;
                    if (dictRepeaterToRepeaterList.TryGetValue(i, out hitCPE))
                        foreach (int k in hitCPE)
                        {
                            if (set.Add(k))
                                set2.Add(k);
                        }
                }
                activeNow = set2;
            }

            return set;
        }
        private cpeVector GetCoverageForRouterAllAvailable(int  maxCPE, int routerID, int maxHopDepth)
        {
            List<HashSet<int>> set = new List<HashSet<int>>();
            HashSet<int> activeNow = new HashSet<int>();
            // Same breadth-first layering as GetCoverageForRouter, without availability, load or
            // pruning, so the vector depends only on the hop links.
            foreach (int cpev in crtd.getCPEsforTx(routerID))
            {
                activeNow.Add(cpev);


            }
            HashSet<int> visited = new HashSet<int>(activeNow);
            set.Add(activeNow);
            for (int level = 1; level <= maxHopDepth; level++)
            {
                HashSet<int> theNextLevel = new HashSet<int>();
                foreach (int i in activeNow)
                {
                    List<int> hitCPE;
                    if (dictRepeaterToRepeaterList.TryGetValue(i, out hitCPE))
                        foreach (int k in hitCPE)
                        {
                            if (visited.Add(k))
                                theNextLevel.Add(k);
                        }
                }
                activeNow = theNextLevel;
                set.Add(theNextLevel);
            }


            // The layers become the site's coverage vector that scoring reads.
            cpeVector newcpev = new cpeVector(maxCPE, set);
            return newcpev;
        }


        /// <summary>
        /// Orders targets from the highest score down. The score is the inverse-density value,
        /// raised for points beyond the weighted mean squared distance by the edge factor. Scores
        /// are scaled by 9999 and truncated to an int for the comparison.
        /// </summary>
        private List<PtResultIWG> getSortedByMostDistanceAndLeastDenseCircle(List<PtResultIWG> LoadedPts, Dictionary<int, double> dictLoading, double minWeight, double edgePARAM)
        {
            double distAve = getAveDistance2(LoadedPts);

            List<PtResultIWG> sortMe = new List<PtResultIWG>();
            foreach (PtResultIWG piwg in LoadedPts)
            {
                // Only points above minWeight are ranked.
                if (piwg.Weight > minWeight)
                {
                    // Example: a score of 1.2345 becomes 12341.
                    piwg.scratch = (int)(9999.0 * getMostDistanceandLowestDensity(piwg, dictLoading, distAve, edgePARAM));
                    sortMe.Add(piwg);
                }
            }
            sortMe.Sort(
                    delegate(PtResultIWG x, PtResultIWG y)
                    {
                        return y.scratch - x.scratch;
                    }
                    );
            return sortMe;
        }

        private void SortEmBySize(ref List<PtResultIWG> pts)
        {
            pts.Sort(delegate(PtResultIWG x, PtResultIWG y)
            {
                // The difference is truncated to an int, so weights closer than 1 compare as
                // equal.
                return (int)(y.Weight - x.Weight);
            });
        }
        private void SortByRandom(ref List<PtResultIWG> pts, int RndSeed)
        {
            Random r = new Random(RndSeed);
            int[] keys = new int[pts.Count];
            for (int i = 0; i < keys.Length; i++)
            {
                // Keys are 0 to 998 from a seeded generator, so the same seed and list give the
                // same order.
                keys[i] = r.Next(999);
            }
            PtResultIWG[] arr = pts.ToArray();
            Array.Sort(keys, arr);
            // Reversing after the ascending sort leaves points in descending key order.
            Array.Reverse(arr);
            pts.Clear();
            pts.AddRange(arr);
        }

        private void swappo(List<PtResultIWG> pts, int i, int j)
        {
            PtResultIWG pt = pts[i];
            pts[i] = pts[j];
            pts[j] = pt;
        }
        private void SortByRandomDirectionPercent(ref List<PtResultIWG> pts, double pc, int RndSeed)
        {
            double pcnt = pc * 0.01;
            Random r = new Random(RndSeed);
            // A random direction; points are ordered by their projection on it, furthest first.
            double degrees = r.NextDouble() * Math.PI * 2;
            double cosDegree = Math.Cos(degrees);
            double sinDegree = Math.Sin(degrees);
            foreach (PtResultIWG pt in pts)
            {
                pt.scratch = (int)(9999.0 * (pt.x * cosDegree + pt.y * sinDegree));
            }
            pts.Sort(delegate(PtResultIWG x, PtResultIWG y)   //Furthest to closest
            {
                return y.scratch - (int)(x.scratch);
            });
            // Example: pc 10 with 200 points gives cutter 20 and 19 random swaps.
            int cutter = (int)(pts.Count * pcnt);
            int cnt = pts.Count;
            for (int i = 1; i < cutter; i++)
            {
                swappo(pts, r.Next(cnt), r.Next(cnt));
            }

        }

        private double getAveDistance2(List<PtResultIWG> LoadedPts)
        {
            double totalWDist2 = 0, totalWeight = 0;
            foreach (PtResultIWG one in LoadedPts)
            {
                // Weight-averaged squared distance from the projection origin.
                totalWDist2 += one.getDistance2KM() * one.Weight;
                totalWeight += one.Weight;
            }
            return totalWDist2 / totalWeight;
        }

        private double getMostDistanceandLowestDensity(PtResultIWG piwg, Dictionary<int, double> dictDensity, double dist2Ave, double EdgeParam)
        {
            double oneOaverageD2 = 1.0 / dist2Ave;
            double margeValue;
            // Points in grids without a density value score 0 and sort last.
            if (dictDensity.TryGetValue(piwg.gridID, out margeValue))
            {
                double d2 = piwg.getDistance2KM();
                // Inside the mean distance the density value is used as it is.
                if (d2 > dist2Ave)
                {
                    return getEdgeEnhancement(EdgeParam, d2 * oneOaverageD2) * margeValue;
                }
                else
                {
                    return margeValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// Linear boost: 1 when the point is at the mean distance. For example, with param 0.5 and
        /// twice the mean squared distance the factor is 1.5.
        /// </summary>
        private double getEdgeEnhancement(double param, double dd)
        {
            return 1.0 + param * (dd - 1.0);
        }

        private List<PtResultI> GetTowersAsPts(LatLongPt center)
        {
            List<PtResultI> ret = new List<PtResultI>();
            CPEForLeveling cpf = new CPEForLeveling();
            int i = 0;
            foreach (TowerProxy tp in crtd.candidateSites)
            {
                // Each site's list position becomes its meter id, keeping the site index.
                MeterPt mp = new MeterPt(tp.latitude, tp.longitude, (float)tp.height, i++);
                PtResultI src = new PtResultI(mp);
                ret.Add(src);

            }
            // Points are projected relative to center and get local indexes.
            PlacementUtilities.SetupXYandLocalIndex(ret, center);
            return ret;
        }

        private Dictionary<int, List<int>> GetCandidateSitesForGridCell(List<PtResultI> Towers, double radius,
            Dictionary<int, PtResultIWG> dictGridLoc, ref string result)
        {
            int candidateCount = 0;
            Dictionary<int, List<int>> retValue = new Dictionary<int, List<int>>();
            float Radius2inKM = (float)(radius * radius);
            HashSet<int> scrathCount = new HashSet<int>();
            foreach (KeyValuePair<int, PtResultIWG> kvp in dictGridLoc)
            {
                // Every grid gets an entry, possibly an empty list.
                List<int> candiSiInRad = new List<int>();
                float x1 = kvp.Value.x;
                float y1 = kvp.Value.y;
                for (int j = 0; j < Towers.Count; j++)
                {
                    float dd2 = Towers[j].getdistance2KM(x1, y1);
                    if (dd2 <= Radius2inKM)
                    {
                        // Distances are compared as squares, which avoids a square root for each
                        // grid and tower pair.
                        candiSiInRad.Add(j);
                        candidateCount++;
                        // Counts the distinct sites used, for the log.
                        scrathCount.Add(j);
                    }

                }
                retValue[kvp.Key] = candiSiInRad;
            }
            // Divides by zero when there are no grid cells.
            int ave = candidateCount / retValue.Count;
            result += "Unique routers used: " + scrathCount.Count + " For nominal radius =" + radius.ToString("f3") + "Ave txCandidates per gridCell= " + ave + "\n";
            return retValue;
        }

        private List<PtResultIWG> GetPointsWithWeightInPoly(List<PtResultIWG> inn, out double ztotalWeight)
        {
            ztotalWeight = 0;
            double aveTotalWeight = 0;
            List<PtResultIWG> retValLoc = new List<PtResultIWG>();
            foreach (PtResultIWG ss in inn)
            {
                // Points with positive weight whose device is inside the area.
                if (ss.Weight > 0 && isInPoly[ss.Local_index])
                {
                    retValLoc.Add(ss);
                    ztotalWeight += ss.Weight;
                    aveTotalWeight++;
                }


            }

            return retValLoc;



        }

        private Dictionary<int, double> getApproxDensityPerGrid(List<int> activeCells, double Radius, double SaturatedCount, List<PtResultIWG> pts)
        {

            Dictionary<int, double> ret = new Dictionary<int, double>();
            return ret;
        }

        /// <summary>
        /// For each grid centre, sums the in-area weight within the radius. It returns nominal
        /// loading divided by that sum, with a floor of 0.9, so sparser grids get larger values.
        /// Grids with no weight nearby are left out.
        /// </summary>
        private Dictionary<int, double> getDictInverseLoadPerGrid(List<PtResultIWG> inn, Dictionary<int, PtResultIWG> dictCellAve, double radius, double RouterNormPop)
        {
            dictDensity = new Dictionary<int, double>();
            Dictionary<int, double> retValLoc = new Dictionary<int, double>();
            // The radius is squared once to match the squared distances.
            float RadiusM = (float)(radius * radius);
            foreach (KeyValuePair<int, PtResultIWG> kvp in dictCellAve)
            {
                float cx = kvp.Value.x,
                    cy = kvp.Value.y;
                double load = 0;
                foreach (PtResultIWG polyPoint in inn)
                {
                    float distSQinKM = polyPoint.getdistance2KM(cx, cy);
                    if (distSQinKM <= RadiusM)
                    {
                        load += polyPoint.Weight;
                    }
                    dictDensity[kvp.Key] = load;
                }
                // Example with nominal 1000: load 500 gives 2.0, and load 2000 gives 0.5, which is
                // raised to 0.9.
                if (load > 0)
                    retValLoc[kvp.Key] = Math.Max(0.9, RouterNormPop / load);
            }
            return retValLoc;
        }


        internal static ConcurrentBag<PairInt> SetupRepeaterRepeaterHopping(ModelParameters model, CacheHolder theCacheHolder, List<PtResultIWG> allCPES, LatLongPt center,
            ref string mes)
        {


            HiCapModel hcm = HiCapModel.theHiCapModel;
            MeterTypeList theTypes = MeterTypeList.GetMeterTypes(model);
            // The frequency of the repeater type drives the hop propagation.
            double Freq = theTypes.Types[hcm.repType].Frequency;
            // Hop search radius from the repeater-to-repeater limit.
            double useRadius = model.scaleableMeshControl.Repeater2RepeaterHopMaxKM;//IN KM

            PtResult ptInitialSearchCenter = new PtResult(center.latitude, center.longitude, 0, 0);
            List<PtResultI> justAdummy = new List<PtResultI>();
            ConcurrentBag<PairInt> PairsRepeaterRepeater;
            // With short hops treated as connected, getRepeaterRepeaterConnectionsEasyFree is used
            // with the override distance; otherwise getRepeaterRepeaterConnections runs and the
            // link count is logged.
            if (hcm.treatShortHopsAsConnected)
            {
                MiniMesh minimeshRepeaterRepeater = new MiniMesh(theCacheHolder, model, ptInitialSearchCenter, justAdummy, justAdummy, hcm.hopToUse, useRadius, hcm.repType, MiniMesh.SetupTask.RepeaterToRepeaterMeshing);
                PairsRepeaterRepeater = minimeshRepeaterRepeater.getRepeaterRepeaterConnectionsEasyFree(allCPES, 0, Freq, model.propagate.propGroup, model.propagate.Pass_thru_spacing, useRadius, hcm.overrideMeshDistance,   ref mes);
            }
            else
            {
                MiniMesh minimeshRepeaterRepeater = new MiniMesh(theCacheHolder, model, ptInitialSearchCenter, justAdummy, justAdummy, hcm.hopToUse, useRadius, hcm.repType, MiniMesh.SetupTask.RepeaterToRepeaterMeshing);
                PairsRepeaterRepeater = minimeshRepeaterRepeater.getRepeaterRepeaterConnections(allCPES, 0, Freq, model.propagate.propGroup, model.propagate.Pass_thru_spacing, useRadius);
                mes += "Inter-Hopping propagation found "+PairsRepeaterRepeater.Count+" links.\n";
            }
            return PairsRepeaterRepeater;
        }

        internal static List<int> GetLessConnectedReps(ConcurrentBag<PairInt> repPairs, int crumb)
        {
            List<int> retvalll = new List<int>();
            Dictionary<int, List<int>> repToRepList = SelectSampleNodesDlg.MakeNeighborDict(repPairs);
            // Only ids that are keys of the neighbour map are tested; those with fewer than crumb
            // neighbours are returned.
            foreach (KeyValuePair<int, List<int>> kvp in repToRepList)
            {
                if (kvp.Value.Count < crumb)
                {
                    retvalll.Add(kvp.Key);
                }

            }

            return retvalll;
        }




        private System.Collections.Generic.Dictionary<int, double> SetupDictGridIDtoLoad(System.Collections.Generic.List<PtResultIWG> pts)
        {
            double tot = 0;
            System.Collections.Generic.Dictionary<int, double> dictGridKeyToLoad = new System.Collections.Generic.Dictionary<int, double>();
            double val;
            foreach (PtResultIWG pt in pts)
            {
                tot += pt.Weight;
                // A grid's entry is created only by a positive-weight point; later points add to
                // it whatever their weight.
                if (dictGridKeyToLoad.TryGetValue(pt.gridID, out val))
                {
                    dictGridKeyToLoad[pt.gridID] = val + pt.Weight;
                }
                else
                {
                    if (pt.Weight > 0)
                        dictGridKeyToLoad[pt.gridID] = pt.Weight;

                }

            }
            return dictGridKeyToLoad;

        }

        private System.Collections.Generic.Dictionary<int, PtResultIWG> SetupDictGridIDtoCenter(System.Collections.Generic.List<PtResultIWG> pts)
        {
            System.Collections.Generic.Dictionary<int, PtResultIWG> dictGridLoc = new Dictionary<int,PtResultIWG>();
          
            PtResultIWG val;
            foreach (PtResultIWG pt in pts)
            {
                // Only positive-weight points shape a grid's point; each further point is merged
                // through GetAveragePt.
                if (pt.Weight > 0)
                {
                    if (dictGridLoc.TryGetValue(pt.gridID, out val))
                    {
                        dictGridLoc[pt.gridID] = PtResultIWG.GetAveragePt(val, pt);
                    }
                    else
                    {
                        dictGridLoc[pt.gridID] = new PtResultIWG(pt);

                    }
                }
            }



            return dictGridLoc;

        }

        private Dictionary<int, List<int>> SetupDictGridIDtoList(List<PtResultIWG> pts)
        {
            Dictionary<int, List<int>> dictGridPtsList = new Dictionary<int, List<int>>();

            List<int> val;
            foreach (PtResultIWG pt in pts)
            {
                // Device indexes of positive-weight points, in input order.
                if (pt.Weight > 0)
                {
                    if (dictGridPtsList.TryGetValue(pt.gridID, out val))
                    {
                        val.Add(pt.Local_index);


                    }
                    else
                    {
                        List<int> ptsList = new List<int>();
                        ptsList.Add(pt.Local_index);
                        dictGridPtsList[pt.gridID] = ptsList;

                    }
                }
            }
            return dictGridPtsList;

        }
        private LatLngBounds SetupPtResults(LargeScaleMeshControls lsmc, List<PtResultIWG> zPts, LatLongPt center)
        {
            LatLngBounds isb = new LatLngBounds();
            // Transverse Mercator projection centred on center.
            allatia.geoMap.Projection prj = quickCalcHolder.getTransverseMercatorProjection(center.longitude, center.latitude);
            foreach (PtResultI ptr in zPts)
            {
                ptr.SetRelativePositionKM(prj);

                // A point counts as a repeater when its meter type matches either repeater id.
                ptr.IsaRepeater = (ptr.meterTypeID == lsmc.theCapacityRouting.repeaterBridgeID) || (ptr.meterTypeID == lsmc.theCapacityRouting.repeaterBaseID);
                isb.ExpandBoundsToContain(ptr);
            }
            return isb;
        }

        private void SetGridForPtResults(GridForRepeaters gfr, List<PtResultIWG> pts)
        {

            for (int i = 0; i < pts.Count; i++)
            {
                double x = pts[i].x;
                double y = pts[i].y;
                // Grid ids come from projected x and y, so SetupPtResults must run first.
                pts[i].gridID = gfr.GetGridKey(x, y);
            }
        }

        internal List<int> getAllLoadedCPEsInPoly(CalculateRouterToDevice crtd, out LatLongPt centerOfMass)
        {
            List<int> retVal = new List<int>();
            double lattotal = 0;
            double lontotal = 0;
            double populationTotal = 0;
            Dictionary<int, int> dictStats = new Dictionary<int, int>();
            for (int i = 0; i < crtd.CPECount; i++)
            {
                if (isInPoly[i])
                {
                    CPEForLeveling cfl = crtd.cpeList[i];
                    if (cfl.sample_population > 0)
                    {
                        retVal.Add(cfl.index);
                        dictStats[cfl.index] = cfl.sample_population;
                        lattotal += cfl.latitude * cfl.sample_population;
                        lontotal += cfl.longitude * cfl.sample_population;
                        populationTotal += cfl.sample_population;
                    }
                }

            }
            // Population-weighted mean of the in-area devices with positive population.
            centerOfMass = new LatLongPt(lattotal / populationTotal, lontotal / populationTotal);
            return retVal;
        }

        internal LatLongPt getCenterOfMass()
        {

            double lattotal = 0;
            double lontotal = 0;
            int populationTotal = 0;
            foreach (CPEForLeveling cfl in crtd.cpeList)
            {
                if (cfl.sample_population > 0)
                {
                    lattotal += cfl.latitude * cfl.sample_population;
                    lontotal += cfl.longitude * cfl.sample_population;
                    populationTotal += cfl.sample_population;
                }
            }
            // Example: latitudes 10 and 20 with populations 1 and 3 give 17.5.
            double lat = lattotal / populationTotal;
            double lon = lontotal / populationTotal;
            return new LatLongPt(lat, lon);
        }

        internal Dictionary<int, int> getDictWeights(CalculateRouterToDevice crtd)
        {
            Dictionary<int, int> retVal = new Dictionary<int, int>();
            foreach (CPEForLeveling cfl in crtd.cpeList)
            {
                // Devices with no population are left out.
                if (cfl.sample_population > 0)
                {
                    retVal[cfl.index] = cfl.sample_population;
                }
            }
            return retVal;
        }



        internal List<PtResultIWG> getCPEAsPts(int mt)
        {

            List<PtResultIWG> retVal2 = new List<PtResultIWG>();

            for (int i = 0; i < crtd.cpeList.Count; i++)
            {
                CPEForLeveling qz = crtd.cpeList[i];
                PtResultIWG ptrIWG = new PtResultIWG(qz, mt);
                // Local_index is the device's own index, which the grid lists and runn's
                // activeCpes check use.
                ptrIWG.Local_index = qz.index;
                retVal2.Add(ptrIWG);
            }

            return retVal2;
        }

    }
}
