/*
 * Builds and tunes a multi-hop mesh tree for one transmitter. The transmitter entry sits at
 * position 0 of pointList and its meters follow. Every per-point array (chosenParentIndex, load,
 * loadAtRoot, childNodes, IsAnActiveBaseRepeater) is indexed by that same position, which
 * SetPointListLocalIndex also writes into Local_index. RunForwardHopping or
 * RunForwardHoppingForGraphAnalysis grows the network one hop generation at a time through
 * HopStep, recording each point's candidate parents in parentNodes and the link values in
 * graphEdges. The capacity studies then fix one parent per point, compute subtree loads
 * deepest-first and repeatedly move points from overloaded roots to lighter ones, after which the
 * count, report and edge methods turn that parent choice into results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using System.Threading.Tasks;
using ALLATIA.Geo.LatLng;
using System.Windows.Forms;
using System.Collections.Concurrent;

namespace AMeshModel
{
    /// <summary>
    /// The parameterless constructor leaves pointList, model and every per-point array null;
    /// getArraySize and getMaxRadiusKM test for a null pointList, while the other methods that loop
    /// over it do not.
    /// </summary>
    public class quickCalc
    {
        private TransmitterData transmitter;
        /// <summary>
        /// Both full constructors overwrite these defaults; TxProgress ends up as txcount - 1.
        /// </summary>
        internal int txIndex = 7;
        internal int TxProgress = 100;
        internal LargeScaleMeshControls settings = new LargeScaleMeshControls();
        /// <summary>
        /// Position 0 holds the transmitter entry and the meters follow, so meter loops start at 1,
        /// and a chosenParentIndex of 0 means the point hangs directly off the transmitter.
        /// </summary>
        internal List<PtResultI> pointList;
        internal List<PtResultI> connected = new List<PtResultI>();
        internal List<PtResultI> unConnected = new List<PtResultI>();
        internal ModelParameters model;
        /// <summary>
        /// Keyed by (head, tail) Local_index pairs. Forward edges are (parent, child) and hold the
        /// getMarginAndSignal value or a measured RSSI. Sideways edges are (later point, earlier
        /// point) in the list given to the sideways builders.
        /// SetupResultsFromParentChoiceAndReturnEdges looks up forward edges as (chosen parent,
        /// child).
        /// </summary>
        internal Dictionary<PairInt, float> graphEdges;
        internal int totalProblems;
        /// <summary>
        /// Filled by SetupEdgesForResultsReturn: overEdges are parent-to-child edges into points
        /// whose root is judged overloaded, and underEdges cover every other point that has a meter
        /// parent.
        /// </summary>
        internal List<Edgez> overEdges = new List<Edgez>();
        internal List<Edgez> underEdges = new List<Edgez>();
        /// <summary>
        /// Also rebuilt by SetupEdgesForResultsReturn; directlyConnectedPoints holds positions
        /// attached to the transmitter and overDone the positions under an overloaded root.
        /// </summary>
        internal List<int> directlyConnectedPoints = new List<int>();
        internal List<int> overDone = new List<int>();
        internal List<int> repeaterCandidates = new List<int>();
        private List<PtResult> baseRepeatersUsed = new List<PtResult>();
        internal string summary = "";
        /// <summary>
        /// Largest hop count among the meters. It bounds the generation loops of the load,
        /// root-load and result passes, so it has to be refreshed through MaxHop or
        /// SetMaxHopFromPointList before those passes run.
        /// </summary>
        internal int maxHop;

        public quickSectorReport qSectorReport;
        public quickSectorReport QSectorReport
        {
            get { return qSectorReport; }
            set { qSectorReport = value; }
        }
        public int MaxHop
        {
            get { return maxHop; }
            set { maxHop = value; }
        }
        /// <summary>
        /// Built by SetupLoadAtRootAndChildNodes from chosenParentIndex and kept in step by
        /// ApplySwapsToParentChoice; entry 0, the transmitter, is left null.
        /// </summary>
        internal List<int>[] childNodes;
        internal int propCount;
        /// <summary>
        /// Taken from quickCalcHolder at construction; ResetRandom can replace it with a newly
        /// seeded generator.
        /// </summary>
        internal ThreadSafeRandom aThreadSafeRandom;
        /// <summary>
        /// Position of each point's chosen parent. A fresh array is all zeros, so any point never
        /// given a parent reads as attached to the transmitter.
        /// </summary>
        internal int[] chosenParentIndex;
        /// <summary>
        /// Subtree size per position: the point itself plus every assigned point below it, as
        /// counted by SetupLoadFromParentIndex.
        /// </summary>
        internal int[] load;
        /// <summary>
        /// The load of a point's hop-0 ancestor, copied down to every point in that ancestor's
        /// tree.
        /// </summary>
        internal int[] loadAtRoot;

        /// <summary>
        /// Set by SetupIsAnActiveBaseRepeater; GetRepeaterCount, GetBranchOverloading,
        /// GetFullOverloadedMeterIndexList and MakeSummary read it and need it built first.
        /// </summary>
        internal bool[] IsAnActiveBaseRepeater;


        /// <summary>
        /// Holds the last count written by either GetAndSet_UnassignedResult method.
        /// </summary>
        public int UnassignedResult;
        /// <summary>
        /// Supplies getMarginAndSignal, the pass or fail signal test used for every forward and
        /// sideways edge and for the out value stored on the edge.
        /// </summary>
        internal ManagedPropagation propManQC;
        public List<int> LeafMeterTypes = new List<int>();
        /// <summary>
        /// Maps meterTypeID to its fan_out for types whose fan_out is positive; those parents get a
        /// cap on children during hopping and parent swaps.
        /// </summary>
        internal Dictionary<int, int> dictConnectionTypes = new Dictionary<int, int>();
      
        internal List<PtResult> BaseRepeatersUsed
        {
            get { return baseRepeatersUsed; }
            set { baseRepeatersUsed = value; }
        }

        internal quickCalc() { }
        /// <summary>
        /// Splits meter types three ways. Positive fan_out gives a capped parent type, zero fan_out
        /// marks a leaf that can never be a parent, and a negative value falls into neither, so
        /// such points can be parents with no cap. dictConnectionTypes is recreated on each call
        /// but LeafMeterTypes is only appended to, so repeated calls add duplicate IDs; that does
        /// not change any Contains test.
        /// </summary>
        internal void SetupDictConnectableTypes()
        {
            dictConnectionTypes = new Dictionary<int, int>();
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);

            foreach (MeterType mtype in meterTypes.Types)
            {
                if (mtype.fan_out > 0)
                {
                    dictConnectionTypes[mtype.meterTypeID] = mtype.fan_out;
                }
                if (mtype.fan_out == 0)
                {
                    LeafMeterTypes.Add(mtype.meterTypeID);
                }
            }
        }

        /// <summary>
        /// Builds the point list for transmitter _txIndex: a new transmitter entry at position 0,
        /// then the caller's points, all projected and indexed around the transmitter's location.
        /// When _txIndex is past the model's transmitter count it returns at once, leaving
        /// pointList and the arrays null. The arrays are sized to the point count so positions
        /// index them directly.
        /// </summary>
        internal quickCalc(int txcount, int _txIndex, List<PtResultI> _pts, ModelParameters _model, ManagedPropagation propM, LargeScaleMeshControls _settings, quickCalcHolder qch)
        {
            TxProgress = txcount - 1;
            propManQC = propM;
            txIndex = _txIndex;
            model = _model;
            settings = _settings;
            var txds = model.GetTransmitters();

            if (txIndex >= txds.Count) return;
            transmitter = txds[txIndex];
            // The sort is in place, so the caller's list is reordered as well.
            _pts.Sort();
            qSectorReport = new quickSectorReport(transmitter.index, transmitter.sectorName);
            qSectorReport.initReport(MeterTypeList.GetMeterTypes(model).getMaxID(), settings.HopLimit, false);
            pointList = new List<PtResultI>();
            pointList.Add(new PtResultI(transmitter.latLong, 0));
            pointList.AddRange(_pts);
            SetPointListLocalIndex(transmitter.latLong, settings.theCapacityRouting);

            int adj = pointList.Count;
            chosenParentIndex = new int[adj];
            load = new int[adj];
            loadAtRoot = new int[adj];
            aThreadSafeRandom = qch.theThreadSafeRandom;
            SetupDictConnectableTypes();
        }

        /// <summary>
        /// Same as the other constructor, but with no range check on _txIndex. When
        /// pointsAlreadySetup is true the caller's points are neither sorted nor re-projected, so
        /// their Local_index values must already equal their positions in pointList, one more than
        /// their index in _pts, because parentNodes values are later used as positions.
        /// </summary>
        internal quickCalc(int txcount, int _txIndex, List<PtResultI> _pts, ModelParameters _model, ManagedPropagation propM, LargeScaleMeshControls _settings, quickCalcHolder qch, bool pointsAlreadySetup)
        {
            TxProgress = txcount - 1;
            propManQC = propM;
            txIndex = _txIndex;
            model = _model;
            settings = _settings;
            var txds = model.GetTransmitters();

            transmitter = txds[txIndex];
            if (!pointsAlreadySetup)
            {
                _pts.Sort();
            }

            qSectorReport = new quickSectorReport(transmitter.index, transmitter.sectorName);
            qSectorReport.initReport(MeterTypeList.GetMeterTypes(model).getMaxID(), settings.HopLimit, false);
            pointList = new List<PtResultI>();
            pointList.Add(new PtResultI(transmitter.latLong, 0));
            pointList.AddRange(_pts);

            if (!pointsAlreadySetup)
            {
                SetPointListLocalIndex(transmitter.latLong, settings.theCapacityRouting);
            }

            int adj = pointList.Count;
            chosenParentIndex = new int[adj];
            load = new int[adj];
            loadAtRoot = new int[adj];
            aThreadSafeRandom = qch.theThreadSafeRandom;
            SetupDictConnectableTypes();
        }

        /// <summary>
        /// 0 when the constructor returned early and pointList was never built.
        /// </summary>
        internal int getArraySize()
        {
            if (pointList == null) return 0;
            return pointList.Count;
        }

        /// <summary>
        /// Empty in this class; being virtual, a derived class can supply the set-up for its own
        /// capacity study.
        /// </summary>
        internal virtual void CapacityLimitedStudySetupForConnect(repeaterStatus[] repStats, LargeScaleMeshControls qControl, int PSwapAttempt, int seed, List<int> needToServe)
        {
        }
        /// <summary>
        /// Empty here; a derived class can override it.
        /// </summary>
        internal virtual void SetupRawBaseRepeaters()
        {
        }

        /// <summary>
        /// Returns null in this class, so a caller relying on the base version must handle null.
        /// </summary>
        internal virtual List<int> CapacityLimitedStudyConditionedByBaseStatus(Dictionary<int, int> dictMeterIndexToPosition, repeaterStatus[] repStats, LargeScaleMeshControls qControl, int PSwapAttempt, int seed, List<int> previouslyOverLoadedOrUnassignedPos, List<int> badPos)
        {
            return null;
        }
        /// <summary>
        /// -1 when index is past the end of chosenParentIndex; otherwise the stored parent
        /// position, where 0 is the transmitter.
        /// </summary>
        internal int getParentIndex(int index)
        {
            if (index >= chosenParentIndex.Length) return -1;
            return chosenParentIndex[index];
        }
        /// <summary>
        /// Projects every entry, the transmitter included, with a transverse Mercator projection
        /// built from router's longitude and latitude, and stores the relative position on the
        /// point. Local_index is set to the list position, which is what lets parentNodes and
        /// graphEdges values index pointList and the per-point arrays. A point is flagged
        /// IsaRepeater when its type matches either of cr's two repeater IDs.
        /// </summary>
        internal void SetPointListLocalIndex(LatLongPt router, CapacityRouting cr)
        {
            var proj = quickCalcHolder.getTransverseMercatorProjection(router.longitude, router.latitude);
            int baseTypeId = cr.repeaterBridgeID;
            int bridgeTypeId = cr.repeaterBaseID;
            for (int i = 0; i < pointList.Count; i++)
            {
                var pt = pointList[i];
                pt.SetRelativePositionKM(proj);
                var typeId = pt.meterTypeID;
                pt.IsaRepeater = typeId == baseTypeId || typeId==bridgeTypeId;
                pt.Local_index = i;
            }
        }
        /// <summary>
        /// True for any type missing from LeafMeterTypes, including types that do not appear in the
        /// meter type list at all.
        /// </summary>
        internal bool isPtConnectable(PtResultI pt)
        {
            return !LeafMeterTypes.Contains(pt.meterTypeID);
        }
        internal bool isMeterTypeLeaf(int ptmeterTypeID)
        {
            return LeafMeterTypes.Contains(ptmeterTypeID);
        }

        /// <summary>
        /// Points with hops 0 form generation 0; every other meter starts unconnected. Only
        /// non-leaf hop-0 points are kept as the parent pool. HopStep then runs for generations 1
        /// to HopLimit and stops on cancellation or when a step yields no new parents. Anything
        /// still unconnected afterwards is marked -1. overrideMinParent sets a floor on how many
        /// uncapped forward edges HopStep gathers per point.
        /// </summary>
        internal virtual void RunForwardHopping(TaskOwner waitOwner, int overrideMinParent = 1)
        {
            propCount = 0;
            graphEdges = new Dictionary<PairInt, float>();
            model.updatePriorCalcExternal(settings.HopMaxKM);
            string summary = " txid=" + txIndex;
            connected = new List<PtResultI>();
            unConnected = new List<PtResultI>();
            for (int i = 1; i < pointList.Count; i++)
            {
                var pt = pointList[i];
                // Clears parentNodes on every meter, so candidates from an earlier run are dropped
                // before HopStep appends new ones.
                pt.parentNodes = new List<int>();
                if (pt.hops == 0) connected.Add(pt);
                else unConnected.Add(pt);
            }
            QSectorReport.InitList();
            QSectorReport.AddToList(connected.Count, unConnected.Count);

            summary += "\n gen= 0 con count=" + connected.Count + "uncon=" + unConnected.Count;
            // Leaf types leave the pool here; a hop-0 leaf stays attached but can never become a
            // generation-1 parent.
            connected = getConnectable(connected);
            for (int gen = 1; gen <= settings.HopLimit; gen++)
            {
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    break;
                }
                // Example: HopLimit 8 at gen 2 gives 25; integer division truncates, so HopLimit 3
                // at gen 1 gives 33.
                int progress = (100 * gen) / settings.HopLimit;
                waitOwner.SetProgress(progress);
                bool done = false;
                try
                {
                    // A PathLossException from HopStep is caught below and cancels the owner, and
                    // the IsCancelled check after it then ends the loop.
                    done=HopStep(waitOwner, gen, settings, false,overrideMinParent);
                }
                catch (PathLossException ple)
                {
                    waitOwner.SetCancellation();
                    ple.HandleMessageIfDemo();
                }
                if (waitOwner.IsCancelled())
                {                    
                    break;
                }
                QSectorReport.AddToList(connected.Count, unConnected.Count);
                summary += "\n gen=" + gen + " con count=" + connected.Count + "uncon=" + unConnected.Count;
                // done is true when the step found no new connectable points, so a later
                // generation would have no parents to search.
                if (done) { progress = 100; waitOwner.SetProgress(progress); break; }
            }
            // Every point left unconnected, whatever negative or positive value it started with,
            // ends as -1.
            for (int i = 0; i < unConnected.Count; i++) unConnected[i].hops = -1;
            int noRSSI = 0;
            int unsucessful = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops == -2) noRSSI++;
                if (pointList[i].hops == -1) unsucessful++;
            }
        }
        /// <summary>
        /// With useOnlyConnected the current parent pool list is used directly; otherwise a new
        /// list of the pool plus all unconnected points is built. limitSidewaysEdges picks the
        /// capped nearest-first builder instead of the all-pairs one.
        /// </summary>
        internal void AddSidewaysEdgesToGraph(bool useOnlyConnected)
        {
            List <PtResultI> thelist = connected;

            if (!useOnlyConnected)
            {
                thelist = new List<PtResultI>(connected);
                thelist.AddRange(unConnected);
            }

            if (settings.limitSidewaysEdges)
            {
                AddBestSidewaysEdgesToGraphEdges(txIndex, thelist, settings, settings.CrossEdgeCount);
            }
            else
            {
                AddAllSidewaysEdgesToGraphEdges(txIndex, thelist, settings);
            }
        }
        /// <summary>
        /// Builds a graph rather than a tree. Meters of this transmitter with RSSI above -3333
        /// become generation 0 with a root edge holding that RSSI, and all others start at hops -2.
        /// Sideways edges are added among generation 0, HopStep runs with side edges after each
        /// step, and a final pass adds sideways edges across connected and unconnected points.
        /// maxID ends as the larger of pointList.Count and the biggest node number in any edge key,
        /// plus one, so it can size an array over all nodes.
        /// </summary>
        internal void RunForwardHoppingForGraphAnalysis(TaskOwner waitOwner, out int maxID, int MaxHop)
        {
            propCount = 0;
            string summary = " txid=" + txIndex;
            maxID = pointList.Count;
            graphEdges = new Dictionary<PairInt, float>();
            model.updatePriorCalcExternal(settings.HopMaxKM);


            connected = new List<PtResultI>();
            unConnected = new List<PtResultI>();
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].getTxIndex() == txIndex && pointList[i].RSSI > -3333f)
                {
                    pointList[i].hops = 0;
                    connected.Add(pointList[i]);
                    graphEdges.Add(new PairInt(txIndex, pointList[i].Local_index), (float)pointList[i].RSSI);
                }
                else
                {
                    pointList[i].hops = -2;
                    unConnected.Add(pointList[i]);
                }
            }
            // Sideways edges among generation 0 are added before hopping; later generations get
            // theirs inside each HopStep call.
            AddSidewaysEdgesToGraph(true); 


            summary += "\n gen= 0 con count=" + connected.Count + "uncon=" + unConnected.Count;
            for (int gen = 1; gen <= MaxHop; gen++)
            {
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    // Returning here skips the maxID adjustment at the end, so a cancelled run
                    // leaves maxID at pointList.Count.
                    return;
                }
                // Divides by MaxHop + 1, so the loop itself never reports 100; for example MaxHop
                // 4 at gen 4 gives 80.
                int progress = (100 * gen) / (MaxHop + 1);
                waitOwner.SetProgress(progress);
                bool done = false;
                try
                {
                    done = HopStep(waitOwner, gen, settings, true);
                }
                catch (PathLossException ple)
                {
                    waitOwner.SetCancellation();
                    ple.HandleMessageIfDemo();
                }
                if (waitOwner.IsCancelled())
                {                    
                    break;
                }
                summary += "\n gen=" + gen + " con count=" + connected.Count + "uncon=" + unConnected.Count;
                if (done) break;
            }

            // This final pass includes the unconnected points, so meters that never joined a
            // generation can still gain sideways edges.
            AddSidewaysEdgesToGraph(false);
            foreach (KeyValuePair<PairInt, float> kvp in graphEdges)
            {
                int maxSeen = Math.Max(kvp.Key.head, kvp.Key.tail);
                if (maxSeen > maxID) maxID = maxSeen;
            }
            maxID = maxID + 1;
        }

        /// <summary>
        /// Maps Local_index to the remaining child slots for each point whose type has a positive
        /// fan_out; a point without an entry has no cap. HopStep reads and decrements these counts
        /// inside its Parallel.For, which is why a ConcurrentDictionary is used.
        /// </summary>
        internal ConcurrentDictionary<int, int> CreateDictionaryLocalIndexToFanout(List<PtResultI> pts)
        {
            ConcurrentDictionary<int, int> thedict = new ConcurrentDictionary<int, int>();
            foreach (var pt in pts)
            {
                int fanout;
                if (dictConnectionTypes.TryGetValue(pt.meterTypeID, out fanout))
                {
                    if (fanout > 0)
                    {
                        thedict[pt.Local_index] = fanout;
                    }
                }
            }
            return thedict;
        }


        /// <summary>
        /// Tries to attach every unconnected point to a point from the previous generation.
        /// Installed points at hop gen are tied to the pool point whose meterIndex equals their
        /// recorded parentIndex. Other eligible points test nearby parents nearest first with
        /// getMarginAndSignal and keep every passing edge. connected is then replaced by only this
        /// generation's new connectable points, so a parent is always exactly one hop shallower
        /// than its child. Returns true when that new pool is empty.
        /// </summary>
        internal virtual bool HopStep(TaskOwner taskOwner, int gen, LargeScaleMeshControls lsmcontrol, bool computeSideEdges,int overrideParentCount=1)
        {
            // Example: overrideParentCount 1 and ParentEdgeCount 3 give 3, so with limitEdges set
            // the search for a point stops at its third uncapped edge.
            int nParentEdge = Math.Max(overrideParentCount, settings.ParentEdgeCount);
            bool limitForwardEdges = settings.limitEdges;

            var graphEdgesX = new ConcurrentDictionary<PairInt, float>();
            var nuConnected = new ConcurrentBag<PtResultI>();
            var nuUnConnected = new ConcurrentBag<PtResultI>();
            var CFRM = new ClosenessForRepeatersMeters(lsmcontrol);
            int countFound = 0;
            // Turns the km limit into a band of latitude that is compared directly with point
            // latitudes, so only parents inside the band reach the closeness test.
            double MAX_LAT_DIFF = lsmcontrol.MaxKMForAllRepeterMeterHops * 0.008995183978497913;
            var dictLocalIndexToFanout = CreateDictionaryLocalIndexToFanout(connected);
            // When any parent in the pool has a fan-out cap, the loop runs on one thread, so each
            // point's check of a parent's remaining slots sees the decrements made for the points
            // before it.
            bool HasPartialCon = dictLocalIndexToFanout.Count > 0;
            var maxDeg = lsmcontrol.CPUThreadCount;
            if (HasPartialCon)
            {
                maxDeg = 1;
            }

            try
            {
                var popts = new ParallelOptions { MaxDegreeOfParallelism = maxDeg };
                Parallel.For(0, unConnected.Count, popts, (taskNo) =>
                {
                    var lost = unConnected[taskNo];
                    bool LonelyPt = true;
                    // Installed points are placed only in the generation equal to their recorded
                    // hops. One whose recorded parent is not in that generation's pool stays
                    // unconnected for good, and an installed point with a different non-negative
                    // hop count matches neither branch and waits in the unconnected list.
                    if (lost.isInstalled && lost.hops == gen)
                    {
                        // Linear search of the pool by meterIndex for each installed point.
                        int indx = connected.FindIndex(pt => pt.meterIndex == lost.parentIndex);
                        if (indx != -1)
                        {
                            var foundp = connected[indx];
                            var d = new PairInt(foundp.Local_index, lost.Local_index);
                            lost.SetParent(foundp, lost.measuredRSSI);
                            lost.parentNodes.Add(foundp.Local_index);
                            // For installed links the stored edge value is the measured RSSI, not
                            // a computed signal.
                            graphEdgesX[d] = (float)lost.measuredRSSI;
                            nuConnected.Add(lost);
                            LonelyPt = false;
                            countFound++;
                        }
                    }
                    else if (!lost.isInstalled || (
                             lost.hops < 0
                             && model.installedNetworkParameters.ConnectUnconnected
                       )
                          )
                    {
                        // Reached for uninstalled points and, when ConnectUnconnected is set, for
                        // installed points with negative hops.
                        var latP = lost.latitude;
                        double latMin = latP - MAX_LAT_DIFF;
                        double latMax = latP + MAX_LAT_DIFF;
                        var pd = new List<ParentDist>();
                        var eds = new List<Edgez>();
                        int latPos = 0;
                        // The upper-band break runs only when the pool has more than 24 points,
                        // and it is correct only if connected is in ascending latitude order,
                        // which the connected.Sort() at the end of the previous step has to
                        // provide. With 24 or fewer points every parent is scanned.
                        var canBreakLargerLatLoop = connected.Count > 24;
                        if (!taskOwner.IsCancelled())
                        {
                            for (int j = latPos; j < connected.Count; j++)
                            {
                                var foundp = connected[j];
                                if (foundp.latitude < latMin) { latPos = j; continue; }
                                if (foundp.latitude > latMax && canBreakLargerLatLoop) break;
                                double d = 0;
                                if (CFRM.IsCloseEnough(lost, foundp, out d))
                                {
                                    // Distance is scaled by 1000 and truncated so the integer sort
                                    // keeps finer ordering; for example 0.4567 becomes 456.
                                    pd.Add(new ParentDist(j, (int)(d * 1000)));
                                }
                            }
                            // Nearest first, so when limitEdges stops the search early, the
                            // closest passing parents are the ones kept.
                            pd.Sort((x, y) => x.distance - y.distance);
                        }
                        int GoodEdgeCount = 0;
                        for (int span = 0; span < pd.Count; span++)
                        {
                            double Vdb = double.MinValue;
                            int parentIndex = pd[span].parentIndex;
                            propCount++;
                            var pt0 = connected[parentIndex];
                            // 9999 is only a placeholder: TryGetValue overwrites it, and the value
                            // is read only when the parent has a capped entry.
                            int parentGoodEdgeCount = 9999;
                            bool anEdgeWaslimited = false;
                            // A capped parent with no remaining slots is skipped. Edges from
                            // capped parents are marked limited and do not count toward
                            // nParentEdge, so the point keeps looking for uncapped parents.
                            if (HasPartialCon && dictLocalIndexToFanout.TryGetValue(pt0.Local_index,out parentGoodEdgeCount))
                            {
                                if (parentGoodEdgeCount <= 0) continue;
                                anEdgeWaslimited = true;
                            }
                            if (propManQC.getMarginAndSignal(pt0, lost, out Vdb, txIndex))
                            {
                                eds.Add(new Edgez(pt0.Local_index, lost.Local_index, Vdb, anEdgeWaslimited));
                                if (!anEdgeWaslimited)
                                {
                                    GoodEdgeCount++;
                                }
                                // With limitEdges the search stops once nParentEdge uncapped edges
                                // are found; limited edges found before that point are kept as
                                // well.
                                if (limitForwardEdges && GoodEdgeCount >= nParentEdge) break;
                            }
                        }
                        if (eds.Count > 0)
                        {
                            // Orders edges by getShortVal, largest first. parentNodes therefore
                            // lists candidates in that order, and SetupParentIndexToStrongest
                            // takes entry 0.
                            eds.Sort((x, y) => y.getShortVal() - x.getShortVal());
                            if (HasPartialCon)
                            {
                                // Only the top edge uses up a slot: if it comes from a capped
                                // parent, that parent's remaining count drops by one, even though
                                // every passing edge is still recorded below.
                                var firstEdge = eds[0];
                                if (firstEdge.limited)
                                {
                                    int limitedCnt;
                                    if (dictLocalIndexToFanout.TryGetValue(firstEdge.head, out limitedCnt))
                                    {
                                        dictLocalIndexToFanout[firstEdge.head] = limitedCnt - 1;
                                    }
                                }
                            }
                            foreach (var ed in eds)
                            {
                                lost.parentNodes.Add(ed.head);
                                var firstkey = new PairInt(ed.head, ed.tail);
                                // TryAdd keeps the first value if the same pair was already added
                                // during this step.
                                graphEdgesX.TryAdd(firstkey, ed.getPowerAsFloat());
                            }
                            // Each point keeps the generation in which it was first reached, and
                            // because its parents came from generation gen - 1, a child's hops is
                            // always its parent's plus one.
                            lost.hops = gen;
                            nuConnected.Add(lost);
                            LonelyPt = false;
                            countFound++;
                        }
                    }
                    if (LonelyPt)
                    {
                        nuUnConnected.Add(lost);
                    }
                } );
            }
            catch (Exception ee)
            {
                // Exceptions from Parallel.For arrive wrapped in an AggregateException. The first
                // PathLossException inside is rethrown on its own, so the callers' catch can
                // handle it; any other error shows a message box, cancels the owner and reports
                // the step as not finished.
                PathLossException ple = (ee as AggregateException)?.Flatten().InnerExceptions.OfType<PathLossException>().FirstOrDefault();
                if (ple != null) throw ple;
                System.Windows.Forms.MessageBox.Show("The error was encountered in hopStep:\n"+ee.Message);
                taskOwner.SetCancellation();//signal to stop
                return false;
            }


            // Leaf-type points reached in this generation keep their hops and edges but are left
            // out of the next parent pool.
            connected = getConnectableLfromB(nuConnected);
            // Restores the order that the next step's latitude band scan relies on, since bag
            // enumeration order is not defined.
            connected.Sort();

            if (computeSideEdges)
            {
                AddSidewaysEdgesToGraph(true);
            }
            // nuUnConnected is adopted only when the list was non-empty; once empty it stays
            // empty.
            if (unConnected.Count != 0)
            {
                unConnected = nuUnConnected.ToList();
            }

            var empty = connected.Count == 0;
            // Edges are merged into graphEdges on the calling thread after the parallel work,
            // since graphEdges is a plain Dictionary.
            foreach(var kvp in graphEdgesX)
            {
                graphEdges[kvp.Key] = kvp.Value;
            }
            // true ends the generation loop in both RunForwardHopping methods.
            return empty;
        }


        /// <summary>
        /// Sequential variant that attaches each unconnected point to the first parent, nearest
        /// first, that passes getMarginAndSignal. It stores only parentNodes and hops, writes no
        /// graph edges and ignores fan-out caps. countFound carries the first pool index still
        /// inside the previous point's band into the next scan, which prunes correctly only when
        /// both lists are in ascending latitude order.
        /// </summary>
        internal bool HopStepWithNeighbors(TaskOwner taskOwner, int gen, LargeScaleMeshControls lsmcontrol, bool computeSideEdges, int overrideParentCount = 1)
        {
            var CFRM = new ClosenessForRepeatersMeters(lsmcontrol);
            double MAX_LAT_DIFF = lsmcontrol.MaxKMForAllRepeterMeterHops * 0.008995183978497913;
            int countFound = 0;

            List<PtResultI> tempConnected = new List<PtResultI>();
            List<PtResultI> tempUnConnected = new List<PtResultI>();
            foreach (PtResultI lost in unConnected)
            {
                bool LonelyPt = true;
                var latP = lost.latitude;
                double latMin = latP - MAX_LAT_DIFF;
                double latMax = latP + MAX_LAT_DIFF;
                var pd = new List<ParentDist>();
                int latPos = countFound;
                for (int j = latPos; j < connected.Count; j++)
                {
                    var nextCon = connected[j];
                    if (nextCon.latitude < latMin) { countFound = j; continue; }
                    if (nextCon.latitude > latMax) break;
                    double d = 0;
                    if (CFRM.IsCloseEnough(lost, nextCon, out d))
                    {
                        pd.Add(new ParentDist(j, (int)(d * 1000)));
                    }
                }
                pd.Sort((x, y) => x.distance - y.distance);

                for (int span = 0; span < pd.Count; span++)
                {
                    double Vdb = double.MinValue;
                    int parentIndex = pd[span].parentIndex;
                    propCount++;
                    var pt0 = connected[parentIndex];
                    if (propManQC.getMarginAndSignal(pt0, lost, out Vdb, txIndex))
                    {
                        lost.parentNodes.Add(pt0.Local_index);
                        lost.hops = gen;
                        tempConnected.Add(lost);
                        LonelyPt = false;
                        break;
                    }
                }
                if (LonelyPt)
                {
                    tempUnConnected.Add(lost);
                }

            }
            connected = getConnectable(tempConnected);

            // true when there was nothing left to connect; otherwise true only when no new
            // connectable parents were found.
            if (unConnected.Count == 0) return true;
            unConnected = tempUnConnected;
            return connected.Count == 0;
        }


        internal List<PtResultI> getConnectable(List<PtResultI> pts)
        {
            List<PtResultI> retval = new List<PtResultI>();
            foreach (var ptj in pts)
            {
                if (isPtConnectable(ptj)) retval.Add(ptj);
            }
            return retval;
        }
        /// <summary>
        /// Same leaf filter as getConnectable, applied to the bag that HopStep's parallel loop
        /// fills.
        /// </summary>
        internal List<PtResultI> getConnectableLfromB(ConcurrentBag<PtResultI> pts)
        {
            List<PtResultI> retval = new List<PtResultI>();
            foreach (var ptj in pts)
            {
                if (isPtConnectable(ptj)) retval.Add(ptj);
            }
            return retval;
        }

        /// <summary>
        /// Tests every unordered pair once (j &lt; i), so n points cost n(n-1)/2 closeness checks;
        /// for example 100 points give 4950. A passing pair is stored only as (results[i],
        /// results[j]) with the later point as head, uses the METER_SIDE cache type and overwrites
        /// any earlier value for that key.
        /// </summary>
        internal void AddAllSidewaysEdgesToGraphEdges(int txforcache, List<PtResultI> results, LargeScaleMeshControls lsmcontrol)
        {
            int cnt = 0;
            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(lsmcontrol);
            int resCount= results.Count;
            for(int i = 0;i < resCount; i++)
            {
                var resi = results[i];
                for (int j = 0; j < i ; j++)
                {
                    var resj = results[j];
                    if (CFRM.IsCloseEnough(resi, resj))
                    {
                        double Vdb;
                        if (propManQC.getMarginAndSignal(resi, resj, out Vdb, txforcache, Pathlossmanager.cacheType.METER_SIDE))
                        {
                            cnt++;
                            var key = new PairInt(resi.Local_index, resj.Local_index);
                            graphEdges[key] = (float)Vdb;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Compares the squared separation of the projected x and y with 0.0003, which is a
        /// separation under about 0.0173 in those units; no square root is taken.
        /// </summary>
        internal bool IsTooClose(PtResultI p, PtResultI q)
        {
            var dy = p.y - q.y;
            var dx = p.x - q.x;
            double distKMSq = dy * dy + dx * dx;
            return distKMSq < 0.0003;
        }

        /// <summary>
        /// For each point, at most numEdgesToKeep sideways edges to earlier points are kept, trying
        /// candidates in ascending order of the closeness value d.
        /// </summary>
        internal void AddBestSidewaysEdgesToGraphEdges(int txforcache, List<PtResultI> results, LargeScaleMeshControls lsmcontrol, int numEdgesToKeep)
        {
            int cnt = 0;
            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(lsmcontrol);
            for (int i = 0, resCount = results.Count; i < resCount; i++)
            {
                var resi = results[i];
                var cands = new Dictionary<int, double>();
                for (int j = 0; j < i; j++)
                {
                    var resj = results[j];
                    double d = 0;
                    if (CFRM.IsCloseEnough(resi, resj, out d))
                    {
                        cands[j] = d;
                    }
                }
                // OrderBy then ToDictionary relies on Dictionary keeping insertion order
                // when nothing has been removed; this holds in practice but the type does not
                // promise it.
                cands = cands.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
                // keepers restarts for each point, so every point can add up to numEdgesToKeep
                // edges toward earlier points; with numEdgesToKeep 2 the scan stops after the
                // second kept edge.
                int keepers = 0;
                foreach (var kvp in cands)
                {
                    int resjindex = kvp.Key;
                    var resj = results[resjindex];
                    // Pairs closer than IsTooClose get a fixed value of 10 with no propagation
                    // call and count toward numEdgesToKeep like measured edges. Candidates that
                    // fail getMarginAndSignal do not count, so farther candidates are still tried.
                    if (IsTooClose(resi,resj))
                    {
                        keepers++;
                        cnt++;
                        var key = new PairInt(resi.Local_index, resj.Local_index);
                        graphEdges[key] = 10;
                        if (keepers >= numEdgesToKeep) break;
                    }
                    else
                    {
                        double Vdb;
                        if (propManQC.getMarginAndSignal(resi, resj, out Vdb, txforcache, Pathlossmanager.cacheType.METER_SIDE))
                        {
                            keepers++;
                            cnt++;
                            var key = new PairInt(resi.Local_index, resj.Local_index);
                            graphEdges[key] = (float)Vdb;
                            if (keepers >= numEdgesToKeep) break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes parentNodes[0], the top candidate after HopStep's sort, as the parent. Points with
        /// no candidates, such as hop-0 points after RunForwardHopping, keep whatever
        /// chosenParentIndex already holds, 0 in a fresh array. parentNodes values are Local_index
        /// numbers used directly as positions.
        /// </summary>
        internal void SetupParentIndexToStrongest()
        {
            for (int i = 1; i < pointList.Count; i++)
            {
                var pt = pointList[i];
                var pn = pt.parentNodes;
                if (pn.Count > 0)
                {
                    chosenParentIndex[i] = pn[0];
                    var parent = pointList[chosenParentIndex[i]];
                }
            }
        }
        /// <summary>
        /// Counts subtree sizes. Generations are walked from maxHop down to 0; each point adds 1
        /// for itself and then passes its total to its parent, whose count is complete by then
        /// because children are always deeper. Example: A at hop 0, B at hop 1 under A, C at hop 2
        /// under B give C 1, B 2, A 3. Points with negative hops stay at 0, and nothing is added at
        /// position 0.
        /// </summary>
        internal void SetupLoadFromParentIndex()
        {
            load = new int[chosenParentIndex.Length];
            for (int gen = maxHop; gen >= 0; gen--)
            {
                for (int i = 1; i < pointList.Count; i++)
                {
                    var pti = pointList[i];
                    if (pti.hops == gen)
                    {
                        load[i]++;
                        int pindex = chosenParentIndex[i];
                        if(pindex>0)
                        {
                            load[pindex] += load[i];
                        }                        
                    }
                }
            }            
        }
        /// <summary>
        /// Same deepest-first pass, but positions listed as optional repeaters add nothing for
        /// themselves, so their load is only the points they carry.
        /// </summary>
        internal void SetupLoadFromParentIndexConsideringOptionalRepeaters(Dictionary<int, bool> dictOfOptionalRepeatersByPosition)
        {
            load = new int[chosenParentIndex.Length];
            for (int gen = maxHop; gen >= 0; gen--)
            {
                for (int i = 1; i < pointList.Count; i++)
                {
                    var pti = pointList[i];
                    if (pti.hops == gen)
                    {
                        if (!dictOfOptionalRepeatersByPosition.ContainsKey(i))
                        {
                            load[i]++;
                        }
                        int pindex = chosenParentIndex[i];
                        if (pindex > 0)
                        {
                            load[pindex] += load[i];
                        }
                    }
                }
            }
            // Any listed optional repeater left with load 0, carrying no counted point, is set to
            // false in the caller's dictionary; entries with load above 0 keep their value.
            for (int i = 1; i < pointList.Count; i++)
            {
                if (load[i] == 0)
                {
                    if (dictOfOptionalRepeatersByPosition.TryGetValue(i, out bool isfound))
                    {
                        dictOfOptionalRepeatersByPosition[i] = false;
                    }
                }
            }
        }
        /// <summary>
        /// Example: with maxCap 10, a load of 12 is listed and a load of 10 is not.
        /// </summary>
        internal List<int> getSimplyOverLoadedNodes(int maxCap)
        {
            List<int> retval = new List<int>();
            for (int i = 1; i < pointList.Count; i++)
            {
                int diff = load[i] - maxCap;
                if (diff > 0) retval.Add(i);

            }
            return retval;
        }

        /// <summary>
        /// Reads the stored load array, so SetupLoadFromParentIndex has to have run first.
        /// </summary>
        internal virtual  List<ReportPt> GetOverloadedMeters()
        {
            var retval = new List<ReportPt>();
            var  maxMeter = settings.MaxMeterCapacity;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (load[i] > maxMeter )
                {
                    retval.Add(new ReportPt(pointList[i]));
                }

            }
            return retval;

        }

        /// <summary>
        /// overloadStress sums the excess over MaxMeterCapacity for every point, while the return
        /// value sums it only for hop-0 points. Example with capacity 10: a hop-0 point with load
        /// 14 and its hop-1 child with load 12 give overloadStress 6 and a return of 4. The
        /// capacity studies score each round of swaps by overloadStress.
        /// </summary>
        internal virtual int GetDirectOverloadedCount(out int overloadStress)
        {
            overloadStress = 0;
            int retval = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                int diff = load[i] - settings.MaxMeterCapacity;
                if (diff > 0)
                    overloadStress += diff;
                if (pointList[i].hops == 0)
                {
                    retval += Math.Max(0,diff);
                }
            }
            return retval;
        }
        /// <summary>
        /// Counts points whose root load exceeds capacity, so one overloaded root counts once for
        /// every point in its tree.
        /// </summary>
        internal int GetOverloadCount()
        {
            int retval = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (loadAtRoot[i] > settings.MaxMeterCapacity)
                    ++retval;
            }
            return retval;

        }


        internal List<int> GetUnassignedIndexforTxidSelected()
        {
            var retval = new List<int>();
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops < 0 && pointList[i].getTxIndex() == txIndex)
                {
                    retval.Add(i);
                }
            }
            return retval;
        }

        /// <summary>
        /// Counts negative-hop points whose meterIndex is not in miNoInclude; a null list means no
        /// exclusions. The count is also stored in UnassignedResult.
        /// </summary>
        internal int GetAndSet_UnassignedResultLessExclusions(List<int> miNoInclude)
        {
            if (miNoInclude == null) miNoInclude = new List<int>();
            int retval = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops < 0 && !miNoInclude.Contains(pointList[i].meterIndex))
                {
                    retval++;
                }
            }
            UnassignedResult = retval;
            return retval;
        }
        internal int GetAndSet_UnassignedResult()
        {
            int retval = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops < 0 )
                {
                    retval++;
                }
            }
            UnassignedResult = retval;
            return retval;
        }

        /// <summary>
        /// Returns meter indexes, not positions, of points with negative hops.
        /// </summary>
        internal List<int> GetUnassignedIndexList()
        {
            List<int> retval = new List<int>();
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops < 0)
                {
                    retval.Add(pointList[i].meterIndex);
                }
            }
            return retval;
        }
        /// <summary>
        /// Returns positions, but checks allOptionalRepeaters by meterIndex.
        /// </summary>
        internal List<int> GetNonOptionalUnassignedIndexesByPosition(Dictionary<int, PtResultI> allOptionalRepeaters)
        {
            List<int> retval = new List<int>();
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops < 0 && !allOptionalRepeaters.ContainsKey(pointList[i].meterIndex))
                {
                    retval.Add(i);
                }
            }
            return retval;
        }
        /// <summary>
        /// Returns meter indexes of negative-hop points, the same list GetUnassignedIndexList
        /// builds.
        /// </summary>
        internal List<int> GetMeterIndexForUnassigned()
        {
            List<int> retval = new List<int>();
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops < 0)
                {
                    retval.Add(pointList[i].meterIndex);
                }
            }
            return retval;
        }

        /// <summary>
        /// Counts active base repeaters, those whose load exceeds MaxBaseRepeaterCapacity, and
        /// those whose load is at most MaxMeterCapacity. One repeater can land in both extra counts
        /// only when MaxBaseRepeaterCapacity is below MaxMeterCapacity.
        /// </summary>
        internal int GetRepeaterCount(out int repNotNeeded, out int repOverloaded)
        {
            var retval = 0;
            repNotNeeded = 0;
            repOverloaded = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (IsAnActiveBaseRepeater[i])
                {
                    retval++;
                    if (load[i] > settings.MaxBaseRepeaterCapacity)
                        repOverloaded++;
                    if (load[i] <= settings.MaxMeterCapacity)
                        repNotNeeded++;
                }
            }
            return retval;
        }

        /// <summary>
        /// Sums excess load over MaxMeterCapacity for non-repeater points whose chosen parent is an
        /// active repeater. Position 0 is never marked active, so direct children of the
        /// transmitter are not counted.
        /// </summary>
        internal int GetBranchOverloading()
        {
            int retval = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (!IsAnActiveBaseRepeater[i])
                {
                    var pind = chosenParentIndex[i];
                    if (IsAnActiveBaseRepeater[pind])
                    {
                        var diff = load[i] - settings.MaxMeterCapacity;

                        if (diff > 0) retval += diff;
                    }
                }
            }
            return retval;
        }
        /// <summary>
        /// Writes nuload to index and to its whole subtree by recursing through childNodes; the
        /// recursion is as deep as the subtree.
        /// </summary>
        private void updateChildrensLoadAtRoot(int index, int nuload)
        {
            loadAtRoot[index] = nuload;

            foreach (var ci in childNodes[index])
            {
                updateChildrensLoadAtRoot(ci, nuload);
            }
        }
        /// <summary>
        /// Fed the roots returned by ApplySwapsToParentChoice: each root's updated load is pushed
        /// down to every point below it. A root listed twice is simply rewritten with the same
        /// value.
        /// </summary>
        internal void ResetLoadAtRoot(List<int> rootAltered)
        {
            foreach (var root in rootAltered)
            {
                var load0 = load[root];
                updateChildrensLoadAtRoot(root, load0);
            }
        }
        private void updateChildrensBranchAncestor(int index, int theBranchA, bool ParIsRepeater)
        {
            if (ParIsRepeater)
            {
                foreach (var ci in childNodes[index])
                {
                    bool isRepeater = IsAnActiveBaseRepeater[ci];
                    updateChildrensBranchAncestor(ci, ci, isRepeater);
                }
            }
            else
            {
                foreach (var ci in childNodes[index])
                {

                    updateChildrensBranchAncestor(ci, theBranchA, false);
                }
            }
        }
        internal void ResetBranchAncestor(List<int> rootAltered)
        {
            foreach (var root in rootAltered)
            {
                bool isRepeater = IsAnActiveBaseRepeater[root];
                updateChildrensBranchAncestor(root, 0, isRepeater);
            }
        }
        /// <summary>
        /// Rebuilds childNodes and loadAtRoot from chosenParentIndex and load. Hop-0 points take
        /// their own load, then generations are walked upward so each parent's value is set before
        /// its children copy it. load and maxHop must already be computed; points with negative
        /// hops get an empty child list and loadAtRoot 0.
        /// </summary>
        internal void SetupLoadAtRootAndChildNodes()
        {
            childNodes = new List<int>[load.Length];
            loadAtRoot = new int[load.Length];
            for (int i = 1; i < pointList.Count; i++)
            {
                childNodes[i] = new List<int>();
                var pti = pointList[i];
                if (pti.hops == 0)
                {
                    loadAtRoot[i] = load[i];
                }
            }
            // The bound is gen <= maxHop, so points at the deepest hop also get a childNodes entry
            // and a loadAtRoot.
            for (int gen = 1; gen <= maxHop; gen++)
            {
                for (int i = 1; i < pointList.Count; i++)
                {
                    var pti = pointList[i];
                    if (pti.hops == gen)
                    {
                        int Pi = chosenParentIndex[i];
                        if (Pi > 0)
                        {
                            childNodes[Pi].Add(i);
                            loadAtRoot[i] = loadAtRoot[Pi];
                        }
                    }

                }
            }

        }
        /// <summary>
        /// Proposes moving each point under an overloaded root to the listed parent with the lowest
        /// root load. improvement is the drop in total excess: excess before (old root, target
        /// root) minus excess after (old root less this load, target root plus this load).
        /// </summary>
        internal List<parentSwap> FindParentSwaps(int maxCap,HashSet<int> pfull)
        {
            // An empty pfull means no parent is excluded as full.
            bool ignoreFulls = pfull.Count == 0;
            List<parentSwap> retval = new List<parentSwap>();
            for (int i = 1; i < pointList.Count; i++)
            {
                var pti = pointList[i];
                if (loadAtRoot[i] > maxCap)
                {
                    int currParentI = chosenParentIndex[i];
                    var parI = -1;
                    // Starting the minimum at the point's own root load means only parents under a
                    // strictly lighter root qualify, and parents under the same root, which share
                    // that root load, are never chosen.
                    var minloadAtRoot = loadAtRoot[i];
                    for (int j = 0; j < pti.parentNodes.Count; j++)
                    {
                        int ptj = pti.parentNodes[j];
                        if (ignoreFulls || !pfull.Contains(ptj))
                        {
                            if (ptj != currParentI && loadAtRoot[ptj] < minloadAtRoot)
                            {
                                minloadAtRoot = loadAtRoot[ptj];
                                parI = ptj;
                            }

                        }
                    }
                    // Worked example with maxCap 10, own root load 14, target root load 6 and
                    // point load 3: before is 4 + 0, after is max(0, 11 - 10) + max(0, 9 - 10) =
                    // 1, so improvement is 3.
                    int improvement = Math.Max(0, loadAtRoot[i] - maxCap) + Math.Max(0, minloadAtRoot - maxCap)
                                         - Math.Max(0, loadAtRoot[i] - load[i] - maxCap) - Math.Max(0, minloadAtRoot + load[i] - maxCap);
                    // parI > 0 rules out both the case where no candidate was found (-1) and the
                    // transmitter at position 0.
                    if (parI > 0 && improvement > 0)
                    {
                        retval.Add(new parentSwap(i, currParentI, parI, load[i]));
                    }
                }

            }
            return retval;
        }
        /// <summary>
        /// Walks up chosenParentIndex and returns the hop-0 ancestor, the last position before 0. A
        /// point at hop h needs h + 1 iterations, so hopmax = maxHop resolves any parent, which
        /// sits at hop maxHop - 1 or less. Example: C under B under A under 0 gives A. It returns 0
        /// if the chain is not finished within hopmax steps.
        /// </summary>
        internal int GetRootParent(int ParentIndex, int hopmax)
        {
            for (int i = 0; i < hopmax; i++)
            {
                int newIndex = chosenParentIndex[ParentIndex];
                if (newIndex == 0)
                {
                    return ParentIndex;
                }
                ParentIndex = newIndex;
            }
            return 0;

        }
        /// <summary>
        /// Adds loading to newParentIndex and each ancestor up to its hop-0 root and returns that
        /// root's position; -1 only when called with a position of 0 or less.
        /// </summary>
        internal int AddLoadToNewParent(int loading, int newParentIndex)
        {
            for (; newParentIndex > 0; )
            {
                load[newParentIndex] += loading;
                int nextIndex = chosenParentIndex[newParentIndex];
                if (nextIndex == 0)
                {
                    return newParentIndex;
                }
                newParentIndex = nextIndex;
            }
            return -1;
        }
        /// <summary>
        /// Mirror of AddLoadToNewParent: subtracts loading along the old chain and returns the old
        /// hop-0 root, or -1 for a start position of 0 or less.
        /// </summary>
        internal int RemoveLoadFromOldParent(int loading, int oldParentIndex)
        {
            for (; oldParentIndex > 0; )
            {
                load[oldParentIndex] -= loading;
                int nextIndex = chosenParentIndex[oldParentIndex];
                if (nextIndex == 0)
                {
                    return oldParentIndex;
                }
                oldParentIndex = nextIndex;
            }
            return -1;
        }
        /// <summary>
        /// Lists the ancestors above newParent, nearest first, leaving out newParent itself and the
        /// transmitter.
        /// </summary>
        internal List<int> getParentChain(int newParent, int maxSize)
        {
            List<int> retval = new List<int>();
            for (; newParent > 0; )
            {
                newParent = chosenParentIndex[newParent];
                if (newParent > 0)
                {
                    retval.Add(newParent);
                }
            }
            return retval;
        }

        /// <summary>
        /// Applies swaps in list order, at most one per root per call. Once a swap has touched a
        /// root, old or new, later swaps involving that root are skipped, because the root loads
        /// their improvement was computed from have changed. Each applied swap moves the point with
        /// its whole subtree and updates childNodes, chosenParentIndex and the load along both
        /// ancestor chains. It returns the new root and then the old root for ResetLoadAtRoot.
        /// </summary>
        internal List<int> ApplySwapsToParentChoice(List<parentSwap> theswaps, int hopmax)
        {
            List<int> retval = new List<int>();
            foreach (var aswap in theswaps)
            {
                int newRootAnscestor = GetRootParent(aswap.newparent, hopmax);
                int oldRootAnscestor = GetRootParent(aswap.oldparent, hopmax);

                // A candidate parent always sits under a strictly lighter root, so the two roots
                // of a swap differ and both have to be free in this call.
                if (!retval.Contains(newRootAnscestor) && !retval.Contains(oldRootAnscestor))
                {
                    childNodes[aswap.oldparent].Remove(aswap.localIndex);
                    childNodes[aswap.newparent].Add(aswap.localIndex);
                    // Every parentNodes entry came from the previous generation, so the moved
                    // point's hops stays one more than its new parent's, and the deepest-first
                    // load passes remain valid.
                    chosenParentIndex[aswap.localIndex] = aswap.newparent;
                    int loading = load[aswap.localIndex];
                    retval.Add(AddLoadToNewParent(loading, aswap.newparent));
                    retval.Add(RemoveLoadFromOldParent(loading, aswap.oldparent));
                }
            }
            return retval;
        }
        /// <summary>
        /// Returns the input list itself when it already fits. Otherwise it draws maxswaps random
        /// indexes and drops repeats, so it can return fewer than maxswaps swaps.
        /// </summary>
        private List<parentSwap> keepRandomSwaps(List<parentSwap> inswap,int maxswaps)
        {
            var selected = new List<parentSwap>();
            var Hr = new List<int>();
            if (inswap.Count <= maxswaps) return inswap;
            for (int i = 0; i < maxswaps; i++)
            {
                var val = aThreadSafeRandom.Next(inswap.Count);
                if (!Hr.Contains(val))
                {
                    Hr.Add(val);
                    selected.Add(inswap[val]);
                }
            }
            return selected;
        }
        /// <summary>
        /// Fills the sector report from the current load and hops: overloadStress, total meters
        /// (pointList minus the transmitter entry), the unassigned count, and the hop-0 excess
        /// total as overLoadedMeters, then passes the point list on. It returns overloadStress,
        /// which CapacityLimitedStudyBasic takes as its starting score.
        /// </summary>
        internal int InformQuickReport()
        {
            int overloadStress;
            int thecount=GetDirectOverloadedCount(out overloadStress);
            QSectorReport.overloadStress = overloadStress;
            GetAndSet_UnassignedResult();
            QSectorReport.totalMeters = pointList.Count - 1;
            QSectorReport.unassignedMeters = UnassignedResult;
            QSectorReport.overLoadedMeters = thecount;
            int baseTypeId= settings.theCapacityRouting.repeaterBridgeID;
            int bridgeTypeId = settings.theCapacityRouting.repeaterBaseID;
            qSectorReport.setupPtResults(pointList, baseTypeId, bridgeTypeId);
            return QSectorReport.overloadStress;
        }

        /// <summary>
        /// Positions of capped parents whose child count in childNodes has reached their fan_out;
        /// FindParentSwaps will not move points onto them. childNodes must be built first.
        /// </summary>
        private HashSet<int> getFullParents(ConcurrentDictionary<int,int> dictLI2limit)
        {
            var retval = new HashSet<int>();
            int local_index;
            foreach(var kvp in dictLI2limit)
            {
                local_index = kvp.Key;
                if (childNodes[local_index].Count >= kvp.Value)
                {
                    retval.Add(local_index);
                }
            }
            return retval;
        }
        /// <summary>
        /// Runs the parent-swap capacity study. After reseeding and building the tree state, it
        /// repeats up to PSwapAttempt rounds of finding swaps, keeping a random subset, applying
        /// them and refreshing root loads. overloadStress is the score: each round that pushes it
        /// above the best so far increments aggrivationCounter; past 5 such rounds only one swap is
        /// applied per round, and past 20 the loop stops. The returned text logs swap and overload
        /// counts per round.
        /// </summary>
        internal string CapacityLimitedStudyBasic(LargeScaleMeshControls qControl,int seed, int PSwapAttempt)
        {
            var dictLocalIndexToFanout = CreateDictionaryLocalIndexToFanout(pointList);
            ResetRandom(seed);
            SetupIsAnActiveBaseRepeater();
            int maxCap = qControl.MaxMeterCapacity;
            string returndata = "\nCapacity Limited study___";

            int maximumHop = 0;
            for(int i = 1;i < pointList.Count; i++)
            {
                maximumHop = Math.Max(pointList[i].hops, maximumHop);
            }
            MaxHop = maximumHop;
            SetupParentIndexToStrongest();
            SetupLoadFromParentIndex();
            SetupLoadAtRootAndChildNodes();
            int currentoverloadCnt = InformQuickReport();

            // Without limitbyCap the strongest-edge parent choice is kept as it is and only the
            // result edges are built.
            if (!qControl.limitbyCap)
            {
                returndata += " no attempt to reduce meters over capacity limit";
                SetupLoadFromParentIndex();

                SetupEdgesForResultsReturn(qControl);
                return returndata;
            }
            int startingLoadvalueRoot= currentoverloadCnt;
            int aggrivationCounter = 0;
            for (int tries = 0; tries < PSwapAttempt; tries++)
            {
                var parentFullHS = getFullParents(dictLocalIndexToFanout);
                var theswappables = FindParentSwaps(maxCap,parentFullHS);
                var keepswaps = 1+aThreadSafeRandom.Next(theswappables.Count / 2);
                if (aggrivationCounter > 5)
                {
                    keepswaps = 1;
                }
                var keepers = keepRandomSwaps(theswappables, keepswaps);
                // Highest improvement first matters because ApplySwapsToParentChoice keeps only
                // the first swap for each root and skips the rest.
                keepers.Sort((a, b) => b.improvement - a.improvement);
                returndata += " SWP=" + theswappables.Count;
                // Checked after the random pick, so an empty list ends the study before any swap
                // is applied.
                if (theswappables.Count == 0) break;
                var newroots = ApplySwapsToParentChoice(keepers, maxHop);
                // currentoverloadCnt now holds overloadStress, the same measure InformQuickReport
                // returned before the loop.
                GetDirectOverloadedCount(out currentoverloadCnt);
                if (currentoverloadCnt > startingLoadvalueRoot)
                {
                    aggrivationCounter++;
                }
                else
                {
                    startingLoadvalueRoot = currentoverloadCnt;
                }
                returndata += " over=" + currentoverloadCnt;
                // Pushes the new root loads down before the next round's FindParentSwaps and
                // getFullParents read them.
                ResetLoadAtRoot(newroots);
                if (aggrivationCounter > 20) break;
            }
            // Load, root load and child lists are rebuilt from scratch after the loop, so the
            // result edges come from a full recount rather than the incremental updates.
            SetupLoadFromParentIndex();
            SetupLoadAtRootAndChildNodes();
            SetupEdgesForResultsReturn(qControl);
            // Built from the overEdges just produced, so it has to follow
            // SetupEdgesForResultsReturn.
            repeaterCandidates = GetRepeaterCandiatesFromOverEdges();
            InformQuickReport();
            totalProblems = GetAndSet_UnassignedResult();
            return returndata;
        }
        /// <summary>
        /// Negative hops never raise the maximum; the result is 0 when every meter is unassigned or
        /// at hop 0.
        /// </summary>
        internal void SetMaxHopFromPointList()
        {
            int maximumHop = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                maximumHop = Math.Max(pointList[i].hops, maximumHop);
            }
            MaxHop = maximumHop;
        }

        static int lastInt = 0;
        /// <summary>
        /// A negative seed keeps the current generator. 0 and positive seeds create a new
        /// ThreadSafeRandom from that seed, and only a positive seed is stored in the static
        /// lastInt, which all instances share.
        /// </summary>
        internal void ResetRandom(int seed)
        {
            if (seed < 0) return;
            if (seed == 0)
            {
                aThreadSafeRandom = new ThreadSafeRandom(0);
            }
            else
            {
                aThreadSafeRandom = new ThreadSafeRandom(seed);
                lastInt = seed;
            }
        }
        /// <summary>
        /// Drops entries whose meterIndex already belongs to a point in pointList of the
        /// repeaterBaseID type, keeping the rest in input order.
        /// </summary>
        internal List<MeterPt> FilterForExistingBasePts(List<MeterPt> inBasefile)
        {
            int theBaseType = settings.theCapacityRouting.repeaterBaseID;
            var installedBases = GetAllMeterIndexesOfType(theBaseType);
            var FilteredBase = new List<MeterPt>();
            foreach (var pt in inBasefile)
            {
                if (!installedBases.Contains(pt.meterIndex))
                {
                    FilteredBase.Add(pt);
                }
            }
            return FilteredBase;
        }
        private HashSet<int> GetAllMeterIndexesOfType(int baseType)
        {
            HashSet<int> retval = new HashSet<int>();
            foreach (var pt in pointList)
            {
                if (pt.meterTypeID == baseType)
                {
                    retval.Add(pt.meterIndex);
                }
            }
            return retval;
        }

        /// <summary>
        /// Same swap loop as CapacityLimitedStudyBasic, but without reseeding, a log string,
        /// repeater candidates or report updates on the capped path. Its starting score comes
        /// straight from GetDirectOverloadedCount's overloadStress.
        /// </summary>
        internal void SimpleLimitedStudy(LargeScaleMeshControls qControl, int seed, int PSwapAttempt)
        {
            
            var dictLocalIndexToFanout = CreateDictionaryLocalIndexToFanout(pointList);
            SetupIsAnActiveBaseRepeater();
            SetMaxHopFromPointList();
            int maxCap = qControl.MaxMeterCapacity;
            SetupParentIndexToStrongest();
            SetupLoadFromParentIndex();
            SetupLoadAtRootAndChildNodes();

            if (!qControl.limitbyCap)
            {
                SetupLoadFromParentIndex();
                InformQuickReport();
                SetupEdgesForResultsReturn(qControl);
                return;
            }
            int startingLoadvalueRoot;
            GetDirectOverloadedCount(out startingLoadvalueRoot);
            int aggrivationCounter = 0;
            for (int tries = 0; tries < PSwapAttempt; tries++)
            {
                var parentFullHS = getFullParents(dictLocalIndexToFanout);
                var theswappables = FindParentSwaps(maxCap,parentFullHS);
                var keepswaps = 1 + aThreadSafeRandom.Next(theswappables.Count / 2);
                if (aggrivationCounter > 5)
                {
                    keepswaps = 1;
                }
                var keepers = keepRandomSwaps(theswappables, keepswaps);
                keepers.Sort((a, b) => b.improvement - a.improvement);
                if (theswappables.Count == 0) break;
                var newroots = ApplySwapsToParentChoice(keepers, maxHop);
                int currentoverloadCnt;
                GetDirectOverloadedCount(out currentoverloadCnt);
                if (currentoverloadCnt > startingLoadvalueRoot)
                {
                    aggrivationCounter++;
                }
                else
                {
                    startingLoadvalueRoot = currentoverloadCnt;
                }
                ResetLoadAtRoot(newroots);
                if (aggrivationCounter > 20) break;
            }
            SetupLoadFromParentIndex();
            SetupLoadAtRootAndChildNodes();
            SetupEdgesForResultsReturn(qControl);
        }
        /// <summary>
        /// Increments an existing counter and returns true; a missing key is not added and returns
        /// false.
        /// </summary>
        private bool bumpValueInDict(int repId, ref Dictionary< int,int > dictRepUsage)
        { 
            int currCnt;
            if (dictRepUsage.TryGetValue(repId, out currCnt)){
                dictRepUsage[repId]=++currCnt;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Chooses parents so as to bring as few optional repeaters into use as possible. The
        /// dictionary is keyed by position, and a copy with every entry false records which
        /// repeaters end up chosen. Points with one candidate are fixed first and mark that parent
        /// used. Points with 2, 3 and then 4 or more candidates take the first candidate, in
        /// parentNodes order, that is either not an optional repeater or one already used. The
        /// caller's dictionary is replaced by the copy.
        /// </summary>
        internal void SetupParentIndexToStrongestWithOptionalRepeaters(ref Dictionary<int, bool> dictOfOptionalRepeatersByPosition)
        {
            var theUsageDictionary = new Dictionary<int, bool>();
            foreach (var kvp in dictOfOptionalRepeatersByPosition)
            {
                theUsageDictionary[kvp.Key] = false;
            }
            //start with the single parent nodes
            for (int i = 1; i < pointList.Count; i++)
            {
                var parents = pointList[i].parentNodes;
                int parentCount = parents.Count;
                if (parentCount == 1)
                {
                    chosenParentIndex[i] = parents[0];
                    var parentIndex = parents[0];
                    var parentLocalIndex = pointList[parentIndex].Local_index;
                    // Local_index equals position after SetPointListLocalIndex, so this is the
                    // same key as parents[0].
                    if (theUsageDictionary.TryGetValue(parentLocalIndex, out bool outuse))
                    {
                        theUsageDictionary[parentLocalIndex] = true;
                    }
                }
            }
            int maxLoops = 5;
            // currentSelectionCount takes the values 2, 3 and 4, and the last pass, 4, also
            // handles every point with more than 4 candidates.
            for (int currentSelectionCount = 2; currentSelectionCount < maxLoops; currentSelectionCount++)
            {
                bool lastLoop = currentSelectionCount >= maxLoops - 1;
                for (int i = 1; i < pointList.Count; i++)
                {
                    var parents = pointList[i].parentNodes;
                    int parentCount = parents.Count;
                    if (lastLoop ? parentCount >= currentSelectionCount : parentCount == currentSelectionCount)
                    {
                        bool unused = false;
                        for (int j = 0; j < parentCount; j++)
                        {
                            var parentIndex = parents[j];
                            if (theUsageDictionary.TryGetValue(parentIndex, out bool outuse))
                            {
                                // An optional repeater not yet in use is passed over, and the loop
                                // moves on to the next candidate.
                                if (!outuse) continue;
                                unused = true;
                                chosenParentIndex[i] = parentIndex;
                                break;
                            }
                            unused = true;
                            chosenParentIndex[i] = parentIndex;
                            break;
                        }
                        // Reached only when every candidate is an unused optional repeater: the
                        // first one is taken and marked used, so later points can reuse it.
                        if (!unused)
                        {
                            var parentIndex = parents[0];
                            chosenParentIndex[i] = parentIndex;
                            if (theUsageDictionary.TryGetValue(parentIndex, out bool outuse))
                            {
                                theUsageDictionary[parentIndex] = true;
                            }
                        }
                    }
                }
            }
            dictOfOptionalRepeatersByPosition = theUsageDictionary;
        }
        /// <summary>
        /// Mirror of the minimizing version: points with several candidates take the first optional
        /// repeater not yet used and mark it. This spreads points over as many optional repeaters
        /// as possible; when none is free, they fall back to the first candidate.
        /// </summary>
        internal void SetupParentIndexToStrongestUseManyOptionalRepeaters(ref Dictionary<int, bool> dictOfOptionalRepeatersByPosition)
        {
            var theUsageDictionary = new Dictionary<int, bool>();
            foreach (var kvp in dictOfOptionalRepeatersByPosition)
            {
                theUsageDictionary[kvp.Key] = false;
            }
            //start with the single parent nodes
            for (int i = 1; i < pointList.Count; i++)
            {
                var parents = pointList[i].parentNodes;
                int parentCount = parents.Count;
                if (parentCount == 1)
                {
                    chosenParentIndex[i] = parents[0];
                    var parentIndex = parents[0];
                    var parentLocalIndex = pointList[parentIndex].Local_index;
                    if (theUsageDictionary.TryGetValue(parentLocalIndex, out bool outuse))
                    {
                        theUsageDictionary[parentLocalIndex] = true;
                    }
                }
            }

            int maxLoops = 5;
            for (int currentSelectionCount = 2; currentSelectionCount < maxLoops; currentSelectionCount++)
            {

                bool lastLoop = currentSelectionCount >= maxLoops - 1;
                for (int i = 1; i < pointList.Count; i++)
                {
                    var parents = pointList[i].parentNodes;
                    int parentCount = parents.Count;
                    if (lastLoop ? parentCount >= currentSelectionCount : parentCount == currentSelectionCount)
                    {
                        bool unused = false;
                        for (int j = 0; j < parentCount; j++)
                        {
                            var parentIndex = parents[j];
                            if (theUsageDictionary.TryGetValue(parentIndex, out bool outuse) && !outuse)
                            {
                                var parentID = pointList[parentIndex].meterIndex;
                                unused = true;
                                chosenParentIndex[i] = parentIndex;
                                theUsageDictionary[parentIndex] = true;
                                break;
                            }
                        }
                        // Fallback to the top candidate, which is marked used if it is an optional
                        // repeater.
                        if (!unused)
                        {
                            var parentIndex = parents[0];
                            chosenParentIndex[i] = parentIndex;
                            if (theUsageDictionary.TryGetValue(parentIndex, out bool outuse))
                            {
                                theUsageDictionary[parentIndex] = true;
                            }
                        }
                    }
                }
            }
            dictOfOptionalRepeatersByPosition = theUsageDictionary;
        }
        internal static void ReportONdictOfOptionalRepeaters(Dictionary<int, bool> dork, string label)
        {
            string reportStr = " \nfirst20: ";
            int cnt = 0;
            foreach (var kvp in dork)
            {
                if (kvp.Value)
                {
                    cnt++;
                    if (cnt < 20)
                    {
                        reportStr += kvp.Key + ",";
                    }
                }
            }
        }

        /// <summary>
        /// Only prepares maxHop, the active-repeater flags and a minimizing parent choice, then
        /// writes summary; no loads are computed here. Being virtual, a derived class can extend
        /// it.
        /// </summary>
        internal virtual void RepeaterMinimizingLimitedStudy(LargeScaleMeshControls qControl, int seed, ref Dictionary<int, bool> dictOfOptionalRepeatersbyPosition)
        {

            SetMaxHopFromPointList();
            SetupIsAnActiveBaseRepeater();
            SetupParentIndexToStrongestWithOptionalRepeaters(ref dictOfOptionalRepeatersbyPosition);
            summary = "total meters: " + (pointList.Count - 1);
        }

        /// <summary>
        /// Same preparation as RepeaterMinimizingLimitedStudy, but with the parent choice that
        /// spreads points over optional repeaters.
        /// </summary>
        internal void RepeaterMaximizingLimitedStudy(LargeScaleMeshControls qControl, int seed, ref Dictionary<int, bool> dictOfOptionalRepeatersbyPosition)
        {
            SetMaxHopFromPointList();
            SetupIsAnActiveBaseRepeater();
            SetupParentIndexToStrongestUseManyOptionalRepeaters(ref dictOfOptionalRepeatersbyPosition);
            summary = "total meters: " + (pointList.Count - 1);
        }
        /// <summary>
        /// Collects the distinct heads of overEdges, each minus one, in ascending order; the
        /// SortedDictionary serves only as a sorted set.
        /// </summary>
        internal List<int> GetRepeaterCandiatesFromOverEdges()
        {
            SortedDictionary<int, bool> localIndexHS = new SortedDictionary<int, bool>();
            List<int> retval = new List<int>();
            foreach (var ed in overEdges)
            {
                int loc_id = ed.head - 1;
                localIndexHS[loc_id] = true;
            }
            foreach (var kvp in localIndexHS)
            {
                retval.Add(kvp.Key);
            }
            return retval;
        }
        private void setupRepeaterResult()
        {
            BaseRepeatersUsed = new List<PtResult>();
            foreach (var rc in repeaterCandidates)
            {
                int index = rc - 1;
                if (index < pointList.Count)
                {
                    BaseRepeatersUsed.Add(pointList[index]);
                }
            }
        }
        /// <summary>
        /// Builds one line of text with counts padded to fixed width; the optional parts appear
        /// only when their counts are above 0. IsAnActiveBaseRepeater, load and chosenParentIndex
        /// must be set up.
        /// </summary>
        private string MakeSummary()
        {
            var bOver = GetBranchOverloading();
            var res = "Total meters=" + (pointList.Count - 1).ToString().PadRight(4);
            var Uant = GetUnassignedIndexforTxidSelected();
            res += " UnAssigned[" + Uant.Count.ToString().PadRight(4) + "] ";
            if (bOver > 0)
            {
                res += "    branch over count:" + bOver.ToString().PadRight(4);
            }
            int rnotn, rover;
            int reps = GetRepeaterCount(out rnotn, out rover);
            res += " reps in use" + reps.ToString().PadRight(4);
            if (rnotn > 0)
            {
                res += " reps not needed" + rnotn.ToString().PadRight(4);
            }
            if (rover > 0)
            {
                res += " reps over loaded" + rover.ToString().PadRight(4);
            }
            if (repeaterCandidates.Count > 0)
            {
                res += "  repeaters saved file: " + repeaterCandidates.Count ;
            }
            return res;
        }

        /// <summary>
        /// Writes the chosen parents into results and returns one link per child. results is
        /// indexed by position - 1, so it must line up with pointList without the transmitter
        /// entry. Points are grouped by hop from 1 to maxHop and handled generation by generation.
        /// </summary>
        internal List<PtLink> SetupResultsFromParentChoiceAndReturnEdges(List<PtResult> results)
        {

            List<PtLink> theLinks = new List<PtLink>();
            bool isBad = false;
            Dictionary<int, List<int>> dictHopToLocalIndexList = new Dictionary<int, List<int>>();
            for (int i = 0; i < pointList.Count; i++)
            {
                int hopCnt = pointList[i].hops;
                if (hopCnt >= 1 && hopCnt <= maxHop)
                {
                    if (!dictHopToLocalIndexList.TryGetValue(hopCnt, out var theList))
                    {
                        theList = new List<int>();
                        dictHopToLocalIndexList[hopCnt] = theList;
                    }
                    theList.Add(i);
                }
            }
            // The walk stops at the first generation with no points, since the generations above
            // it cannot have any.
            for (int generation = 1; generation <= maxHop; generation++)
            {
                if (!dictHopToLocalIndexList.TryGetValue(generation,out var theList))
                {
                    break;
                }
                foreach (var i in theList) { 
                    var parenti = chosenParentIndex[i];
                    var lookup = new PairInt(parenti, i);
                    // A point is linked only if graphEdges holds the forward edge (chosen parent,
                    // point); that value becomes the parent signal. A point without it gets
                    // neither a parent nor a link.
                    if (graphEdges.TryGetValue(lookup, out float Vdb))
                    {
                        var pt = results[i - 1];
                        var parentPT = results[parenti - 1];
                        if (!pt.isInstalled)
                        {
                            pt.SetParent(parentPT, Vdb);
                        }
                        else if (pt.hops < 0)
                        {
                            pt.SetParent(parentPT, Vdb);
                        }
                        else
                        {
                            pt.SetParent(parentPT, Vdb);
                        }
                        var theLink = new PtLink(parentPT, pt, generation);
                        theLinks.Add(theLink);
                    }
                    else
                    {
                        isBad = true;
                    }
                }
            }

            return theLinks;
        }



        /// <summary>
        /// Classifies every meter by GetFullOverloadedPositionListFromRoot, which in this class
        /// flags points whose root load exceeds MaxMeterCapacity. Flagged points go to overDone
        /// and, when they have a meter parent, to overEdges. Other points with a meter parent go to
        /// underEdges. Points with parent 0 and non-negative hops are also listed as directly
        /// connected.
        /// </summary>
        internal void SetupEdgesForResultsReturn(LargeScaleMeshControls qControl)
        {
            directlyConnectedPoints = new List<int>();
            underEdges = new List<Edgez>();
            overEdges = new List<Edgez>();
            overDone = new List<int>();

            bool[] onFullRootList = new bool[loadAtRoot.Length];
            onFullRootList = GetFullOverloadedPositionListFromRoot();
            for (int pti = 1; pti < pointList.Count; pti++)
            {
                PtResultI p0 = pointList[pti];
                int Pi = chosenParentIndex[pti];
                if (Pi == 0 && p0.hops >= 0)
                {
                    directlyConnectedPoints.Add(pti);
                }
                if (onFullRootList[pti])
                {
                    overDone.Add(pti);
                    if (Pi > 0)
                    {
                        overEdges.Add(new Edgez(Pi, pti, false));
                    }
                }
                else if (Pi > 0)
                {
                    underEdges.Add(new Edgez(Pi, pti, false));
                }
            }
        }








        /// <summary>
        /// Takes the square root of the largest getDistance2KM over the meters, skipping the
        /// transmitter entry; the result is 0 when there is no point list or no meters.
        /// </summary>
        internal double getMaxRadiusKM()
        {
            if (pointList == null) return 0;
            double m2 = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                var pt = pointList[i];
                double d2 = pt.getDistance2KM();
                if (d2 > m2) { m2 = d2; }
            }
            return Math.Sqrt(m2);
        }

        /// <summary>
        /// Marks a point full when its own load exceeds its limit: repeaterBaseLimit for active
        /// base repeaters, MaxMeterCapacity otherwise. Generations are then walked from 0 upward so
        /// fullness flows from each parent to all its descendants; for example, a hop-0 point with
        /// load 14 and capacity 10 makes its whole subtree full. Position 0 is never full, and the
        /// method returns meter indexes.
        /// </summary>
        internal List<int> GetFullOverloadedMeterIndexList()
        {
            bool[] resultFull = new bool[pointList.Count];
            var maxMeter = settings.MaxMeterCapacity;
            var maxRepeater = settings.theCapacityRouting.repeaterBaseLimit;
            // This local maxHop shadows the field and is recomputed from the hops here.
            var maxHop = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops > maxHop) maxHop = pointList[i].hops;
                int Limit = (IsAnActiveBaseRepeater[i]) ? maxRepeater : maxMeter;
                resultFull[i] = load[i] > Limit;
            }
            for (int gen = 0; gen <= maxHop; gen++)
            {
                for (int i = 1; i < pointList.Count; i++)
                {
                    var pti = pointList[i];
                    if (pti.hops == gen)
                    {
                        int parI = chosenParentIndex[i];
                        if (resultFull[parI])
                        {
                            resultFull[i] = true;
                        }
                    }
                }
            }
            List<int> Mindexes = new List<int>();
            for (int i = 1; i < pointList.Count; i++)
            {
                if (resultFull[i])
                {
                    Mindexes.Add(pointList[i].meterIndex);
                }
            }
            return Mindexes;
        }
        /// <summary>
        /// Flags a point when its root load exceeds MaxMeterCapacity; being virtual, a derived
        /// class can change that rule.
        /// </summary>
        internal virtual bool[] GetFullOverloadedPositionListFromRoot()
        {
            bool[] resultFull = new bool[loadAtRoot.Length];
            var maxMeter = settings.MaxMeterCapacity;
            for (int i = 1; i < pointList.Count; i++)
            {
                resultFull[i] = loadAtRoot[i] > maxMeter;
            }

            return resultFull;
        }
        /// <summary>
        /// A point is an active base repeater when its type is repeaterBaseID and its hops is at
        /// most RepeaterBaseChainDepth; negative hops also pass the depth test. Position 0 stays
        /// false, and the return value is the number found.
        /// </summary>
        internal int SetupIsAnActiveBaseRepeater()
        {
            int countActive = 0;
            int repeater_baseLink = settings.theCapacityRouting.repeaterBaseID;
            int repeaterBaseChainDepth = settings.theCapacityRouting.RepeaterBaseChainDepth;
            IsAnActiveBaseRepeater = new bool[pointList.Count];
            for (int i = 1; i < pointList.Count; i++)
            {
                bool isTypeBaseRep = pointList[i].meterTypeID == repeater_baseLink;
                bool isLocationOK = pointList[i].hops <= repeaterBaseChainDepth;
                IsAnActiveBaseRepeater[i] = (isTypeBaseRep) ? isLocationOK : false;
                if (IsAnActiveBaseRepeater[i])
                {
                    countActive++;
                }
            }
            return countActive;
        }
        /// <summary>
        /// Returns an empty string in this class; a derived class can override it.
        /// </summary>
        internal virtual string CapacityLimitedStudyWithBaseRepeaters(LargeScaleMeshControls qControl, int PSwapAttempt, int seed)
        {
            return "";
        }
    }

}
