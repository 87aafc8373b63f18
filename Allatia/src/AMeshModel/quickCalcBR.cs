/*
 * Builds a multi-hop mesh of meters outward from one transmitter, then balances the load each
 * chosen parent carries against its capacity. RunForwardHopping puts points heard directly at hop
 * 0 and calls HopStep once per hop level. Each step tries to attach the still-unconnected points
 * to the points connected in the previous step, storing candidate parents in parentNodes and edge
 * values in graphEdges. The capacity studies then choose one parent per point in chosenParentIndex
 * and derive load and excessCapacity from that choice. They then either move children between
 * candidate parents through random, reversible swaps, or try to drop optional repeaters whose
 * children all fit under other parents. The shared arrays are inherited and indexed by point
 * position, with index 0 treated as the root and skipped by the per-point loops; each study runs
 * its Setup steps in a fixed order because every step reads what the earlier one wrote.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// Mesh calculation in which points whose meter type matches the configured base-repeater type
    /// are handled as their own chain; it extends quickCalc and overrides its hop and capacity
    /// steps.
    /// </summary>
    class quickCalcBR : quickCalc
    {
        /// <summary>
        /// One flag per point position, true where the meter type ID equals
        /// settings.theCapacityRouting.repeaterBaseID; index 0 is never set and stays false. Filled
        /// once by the constructor and read by HopStep.
        /// </summary>
        bool[] IsRawBaseRepeater;
        /// <summary>
        /// Spare capacity per point position: capacity minus load, limited by the parent's spare
        /// capacity. A negative value means overloaded. Written by
        /// SetupExcessCapacityFromLoadAndParentIndex and read by the swap search and the shedding
        /// checks.
        /// </summary>
        internal int[] excessCapacity;
        // init ***********************
        internal quickCalcBR(int txcount, int _txid, List<PtResultI> _pts, ModelParameters _model,
            ManagedPropagation propM, LargeScaleMeshControls _settings, quickCalcHolder qch)
            : base(txcount, _txid, _pts, _model, propM, _settings, qch)
        {
            // Runs after the base constructor, so pointList and settings are already in place.
            SetupRawBaseRepeaters();
            SetupDictConnectableTypes();
        }

        /// <summary>
        /// Flags raw base repeaters from meter type alone; IsAnActiveBaseRepeater is the separate
        /// set that capacity uses and that TurnOffNonChainedBaseInIsAnActiveBaseRepeater prunes.
        /// </summary>
        internal override void SetupRawBaseRepeaters()
        {
            IsRawBaseRepeater = new bool[pointList.Count];
            int repeaterBaseID = settings.theCapacityRouting.repeaterBaseID;
            for (int i = 1; i < pointList.Count; i++)
            {
                // Each point from index 1 on must be a MeterBase, otherwise the cast throws
                // InvalidCastException.
                IsRawBaseRepeater[i] = ((MeterBase)pointList[i]).meterTypeID == repeaterBaseID;
            }
        }

        /// <summary>
        /// Resets graph state and runs HopStep once per hop level until the hop limit, a
        /// cancellation, or HopStep reporting nothing more to do. overrideParentCount can raise the
        /// number of parent edges sought per point above settings.ParentEdgeCount, never lower it.
        /// </summary>
        internal override void RunForwardHopping(TaskOwner waitOwner, int overrideParentCount=1)
        {
            propCount = 0;
            graphEdges = new Dictionary<PairInt, float>();
            model.updatePriorCalcExternal(settings.HopMaxKM);//this calculate lat span for spiral calculations
            //connectedlists
            connected = new List<PtResultI>();//for iteration 1
            unConnected = new List<PtResultI>();//for iteration 1
            int i;
            for (i = 1; i < pointList.Count; i++)
            {
                // Each run starts with empty parent lists, so candidates from an earlier run are
                // not mixed into this one.
                pointList[i].parentNodes = new List<int>();
                // A point is seeded at hop 0 only if it belongs to this transmitter and already
                // has an RSSI above the no-result threshold. Every other point is cleared and
                // marked hops -2 as not yet reached.
                if (pointList[i].getTxIndex() == txIndex && pointList[i].RSSI > ReportPt.no_result_threshold)
                {
                    pointList[i].hops = 0;
                    connected.Add(pointList[i]);
                }
                else
                {
                    pointList[i].SetRSSI(ReportPt.no_result);
                    pointList[i].hops = -2;
                    unConnected.Add(pointList[i]);
                }
            }
            // Only connectable hop-0 points stay in connected to serve as parents; the others keep
            // hops 0 but sit in neither list afterwards.
            connected = getConnectable(connected);//only connectable meters are used in the iteration

            //TESTING
            QSectorReport.InitList();
            // Records the starting connected and unconnected counts; one more pair is added after
            // every hop level below.
            QSectorReport.AddToList(connected.Count, unConnected.Count);

            for (int currentHopLevel = 1; currentHopLevel <= settings.HopLimit; currentHopLevel++)
            {
                bool break_flag = false;
                try
                {
                    // Sideways edges are never requested from here, so HopStep only adds forward
                    // edges in this run.
                    break_flag = HopStep(waitOwner, currentHopLevel, settings, false, overrideParentCount);
                }
                catch (PathLossException er)
                {
                    // A PathLossException escaping HopStep is turned into a cancellation, so the
                    // IsCancelled check right after ends the loop instead of the exception leaving
                    // this method.
                    waitOwner.SetCancellation();//signal to stop
                    er.HandleMessageIfDemo();
                }
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    break;
                }
                // Integer percentage of hop levels done; for example, with HopLimit 3 the levels
                // report 33, 66 and 100.
                int pctg = ((100 * (currentHopLevel)) / settings.HopLimit);
                waitOwner.SetProgress(pctg);

                QSectorReport.AddToList(connected.Count, unConnected.Count);

                // HopStep returns true when there were no unconnected points to process or when no
                // point connected in that step, so further levels would find no parents.
                if (break_flag) break;
            }
            // Points still unreached after the last level change from -2 to -1; a cancelled run
            // also reaches this loop, so its remaining points get -1 as well.
            for (i = 0; i < unConnected.Count; i++)
            {
                unConnected[i].hops = -1;
            }
        }

        /// <summary>
        /// this hop step uses the RSSI's and Parent slection criteria of the parent, not an accumulated RSSI
        /// </summary>
        /// <param name="taskOwner"></param>
        /// <param name="gen"></param>
        /// <returns></returns>
        internal override bool HopStep(TaskOwner taskOwner, int gen, LargeScaleMeshControls lsmcontrol, bool useSidewaze, int overrideParentCount = 1)
        {
            // Runs one hop level. Each unconnected point either reuses its recorded installed
            // parent, or searches the connected points for parents within a latitude band, a
            // distance rule and a signal margin. Points that connect form the next level's
            // connected list, and their edges are merged into graphEdges. Returns true to stop
            // hopping and false otherwise, including after a non-path-loss error.
            int crossEdges = lsmcontrol.CrossEdgeCount;
            // At least overrideParentCount parent edges are sought, even if the settings ask for
            // fewer.
            int nParentEdge = Math.Max(overrideParentCount,settings.ParentEdgeCount);
            bool limitForwardEdges = lsmcontrol.limitEdges;

            bool limitSidewaysEdges = lsmcontrol.limitSidewaysEdges;


            bool usingBaseLogic = true;

            // The loop body runs on several threads, so new edges and the next connected and
            // unconnected sets go into concurrent collections first. They are copied into the
            // shared fields only after Parallel.For returns.
            ConcurrentDictionary<PairInt, float> graphEdgesX = new ConcurrentDictionary<PairInt, float>();
            ConcurrentBag<PtResultI> nuConnected = new ConcurrentBag<PtResultI>();
            ConcurrentBag<PtResultI> nuUnConnected = new ConcurrentBag<PtResultI>();
            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(lsmcontrol);

            int countFound = 0;
            {
                // Half-height of the latitude band searched for parents, which is the configured
                // maximum hop distance converted to degrees. A point at latitude L only looks at
                // parents with latitude between L - MAX_LAT_DIFF and L + MAX_LAT_DIFF.
                double MAX_LAT_DIFF = (settings.MaxKMForAllRepeterMeterHops * MeshParams.DEGREE_PER_KM);
                // Maps the local index of fanout-limited connected points to how many more
                // children each may accept; an empty map means no limits apply.
                ConcurrentDictionary<int, int> dictLocalIndexToFanout = CreateDictionaryLocalIndexToFanout(connected);
                bool HasPartialCon = dictLocalIndexToFanout.Count > 0;
                int threadCount = lsmcontrol.CPUThreadCount;

                // With fanout limits the body reads a count and writes it back decremented; a
                // single thread keeps those read-and-write steps for different points from
                // interleaving.
                if (HasPartialCon) threadCount = 1;
                try
                {

                    ParallelOptions po = new ParallelOptions() { MaxDegreeOfParallelism = threadCount };
                    Parallel.For(0, unConnected.Count, po, (taskNo) =>
                    {
                        PtResultI lost = unConnected[taskNo];

                        bool bIsLost = true;
                        // An installed point whose stored hop count equals this level is attached
                        // directly to its recorded parent, with no search, if that parent is in
                        // the current connected list.
                        if (lost.isInstalled && lost.hops == gen)
                        {
                            int foundConnectedIndex = connected.FindIndex(pt => pt.meterIndex == lost.parentIndex);
                            if (foundConnectedIndex != -1)
                            {
                                PtResultI r = connected[foundConnectedIndex];
                                PairInt pei = new PairInt(r.Local_index, lost.Local_index);
                                // The measured RSSI of the installed link serves both as the
                                // parent link value and as the edge weight.
                                lost.SetParent(r, lost.measuredRSSI);
                                lost.parentNodes.Add(r.Local_index);
                                // Collected in the concurrent dictionary and merged into graphEdges
                                // after Parallel.For.
                                graphEdgesX[pei] = (float)lost.measuredRSSI;
                                nuConnected.Add(lost);
                                bIsLost = false;
                                countFound++;
                            }
                        }
                        else if ((!lost.isInstalled) || (lost.hops < 0 && model.installedNetworkParameters.ConnectUnconnected))
                        {
                            //now find connections to this lost meter
                            bool isBR = false;
                            // A new parent search runs for uninstalled points, and for installed
                            // but unreached points when the installed network parameters allow
                            // connecting them. A raw base repeater may only take raw base repeater
                            // parents.
                            if (usingBaseLogic) isBR = IsRawBaseRepeater[lost.Local_index];
                            double top, bot;
                            double lat = lost.latitude;
                            bot = lat - MAX_LAT_DIFF;
                            top = lat + MAX_LAT_DIFF;
                            //create list of near parents, sorted by closeness
                            List<ParentDist> closenessList = new List<ParentDist>();
                            List<Edgez> edgeList = new List<Edgez>();
                            int i_sKIP = 0;
                            // The early break relies on connected being in ascending latitude
                            // order: once a point lies north of the band, no later one can be
                            // inside it.
                            for (int ii = i_sKIP; ii < connected.Count; ii++)
                            {
                                PtResultI zconnected = connected[ii];
                                if (zconnected.latitude < bot) continue;
                                if (zconnected.latitude > top) break;
                                if (isBR) if (!IsRawBaseRepeater[zconnected.Local_index]) continue;//only Raw BRs
                                double dist;
                                // IsCloseEnough applies the distance rules in
                                // ClosenessForRepeatersMeters and returns the distance used for
                                // ranking.
                                if (CFRM.IsCloseEnough(lost, zconnected, out dist))
                                {
                                    // Distance is scaled by 1000 and truncated to an int so the
                                    // list can be sorted with an integer comparer; for example,
                                    // 0.4567 becomes 456.
                                    closenessList.Add(new ParentDist(ii, (int)(dist * 1000)));
                                }
                            }
                            // Nearest candidates come first, so signal checks are spent on the
                            // closest parents before the forward-edge limit is reached.
                            closenessList.Sort((x, y) => x.distance - y.distance);
                            //now hunt through list to see which are actually lossy enough
                            int parentsNeeded = nParentEdge;
                            int parentsFound = 0;

                            for (int i = 0; i < closenessList.Count; i++)
                            {
                                double marginArg = double.MinValue;

                                ParentDist pd = closenessList[i];
                                int parentIndex = pd.parentIndex;
                                // Counts every candidate taken from the closeness list, including
                                // ones then skipped for fanout.
                                propCount++;
                                PtResultI closeMeter = connected[parentIndex];
                                int numFanoutsAllowed = 9999;
                                bool isLimitedFanout = false;
                                if (HasPartialCon)
                                {
                                    if (dictLocalIndexToFanout.TryGetValue(closeMeter.Local_index, out numFanoutsAllowed))
                                    {
                                        // A limited parent that has used up its allowance is
                                        // skipped entirely.
                                        if (numFanoutsAllowed <= 0) continue;//for limited fanout, select Stingy nodes in distribution
                                        isLimitedFanout = true;
                                    }
                                }
                                // Only candidates for which getMarginAndSignal returns true become
                                // edges; marginArg holds the margin stored on the edge.
                                if (propManQC.getMarginAndSignal(closeMeter, lost, out marginArg, txIndex))
                                {
                                    edgeList.Add(new Edgez(closeMeter.Local_index, lost.Local_index, marginArg, isLimitedFanout));
                                    // Edges to fanout-limited parents are kept but do not count
                                    // toward parentsNeeded, so the search continues until enough
                                    // unlimited parents are found.
                                    if (!isLimitedFanout) parentsFound++;
                                    // Without limitForwardEdges, every close candidate that passes
                                    // the signal test is kept.
                                    if (limitForwardEdges && parentsFound >= parentsNeeded) break;
                                }
                            }
                            if (edgeList.Count > 0)
                            {
                                // Highest getShortVal first, so parentNodes[0] becomes the
                                // best-valued parent, which later parent selection falls back on.
                                edgeList.Sort((x, y) => y.getShortVal() - x.getShortVal());//sortdecreasing
                                if (HasPartialCon)
                                {//may need to decrement limited Fanout for thelosts parent edgelist, as the node may stop accepting (if outbound used)
                                    Edgez bestEdge = edgeList[0];
                                    // Only the best edge consumes fanout, and only when it goes to
                                    // a limited parent. For example, an allowance of 2 becomes 1;
                                    // once it reaches 0, later points skip that parent.
                                    if (bestEdge.limited && dictLocalIndexToFanout.TryGetValue(bestEdge.head, out int fanoutCount))
                                    {
                                        dictLocalIndexToFanout[bestEdge.head] = fanoutCount - 1;//decrement fanout
                                    }
                                }

                                foreach (Edgez x in edgeList)
                                {
                                    lost.parentNodes.Add(x.head);
                                }

                                foreach (Edgez edge in edgeList)
                                {
                                    PairInt e_key = new PairInt(edge.head, edge.tail);
                                    // TryAdd keeps the first value if the same parent-child pair
                                    // was already added.
                                    graphEdgesX.TryAdd(e_key, edge.getPowerAsFloat());
                                }

                                // The point joins at this hop level and becomes a possible parent
                                // for the next level.
                                lost.hops = gen;
                                nuConnected.Add(lost);
                                bIsLost = false;
                                countFound++;
                            }//end parent edge IF
                        }
                        // Points with no parent edge carry over to the next level's unconnected
                        // list.
                        if (bIsLost)
                        {
                            nuUnConnected.Add(lost);
                        }
                    });
                }
                catch (Exception er)
                {
                    // Parallel.For wraps body exceptions in an AggregateException. A
                    // PathLossException inside it is rethrown on its own so RunForwardHopping can
                    // handle it; any other error is shown to the user and cancels the task.
                    PathLossException ple = (er as AggregateException)?.Flatten().InnerExceptions.OfType<PathLossException>().FirstOrDefault();
                    if (ple != null) throw ple;
                    MessageBox.Show("The error was encountered in hopStep:\n" + er.Message);
                    taskOwner.SetCancellation();//signal to stop
                    return false;
                }
                // The next level only searches among points connected in this step, filtered to
                // connectable types, then sorted so the latitude band scan can stop early.
                connected = getConnectableLfromB(nuConnected);//iteration to next step
                connected.Sort();
            }
            // Sideways edges are computed over the new connected list; with limitSidewaysEdges the
            // limited variant is called with crossEdges, otherwise the variant that adds all of
            // them.
            if (useSidewaze)
            {
                //*********************#3 find sideways ..
                if (limitSidewaysEdges) {
                    AddBestSidewaysEdgesToGraphEdges(txIndex, connected, settings, crossEdges);
                } else {
                    AddAllSidewaysEdgesToGraphEdges(txIndex, connected, settings);
                }
            }
            // Returning here loses nothing: with no unconnected points the parallel loop ran no
            // iterations, so graphEdgesX is empty.
            if (unConnected.Count == 0) return true;

            unConnected = nuUnConnected.ToList();
            // An empty new level means no remaining point can find a parent in later steps.
            bool exitTest = connected.Count == 0;
            // Indexer assignment, so a pair already in graphEdges from an earlier step takes this
            // step's value.
            foreach (KeyValuePair<PairInt, float> kvp in graphEdgesX)
            {
                graphEdges[kvp.Key] = kvp.Value;
            }
            return exitTest;
        }//END HOPTSTEP
        // basic methods  *****************
      internal override int GetDirectOverloadedCount(out int overloadStress)
        {
            // Counts connected points whose load exceeds their capacity, with active base
            // repeaters using repeaterBaseLimit and all others MaxMeterCapacity. overloadStress
            // receives the summed excess; for example, loads 12 and 7 against capacity 10 give a
            // count of 1 and a stress of 2.
            overloadStress = 0;
            int countFormerType = 0;
            int capFormerType = settings.MaxMeterCapacity;
            int capBase = settings.theCapacityRouting.repeaterBaseLimit;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops < 0) continue;
                int capType = (IsAnActiveBaseRepeater[i]) ? capBase : capFormerType;
                int excess = load[i] - capType;
                if (excess > 0)
                {
                    overloadStress += excess;
                    countFormerType++;
                }
            }
            return countFormerType;
        }
        internal bool[] GetDirectOverLoadingArray()
        {
            // Same capacity rule as GetDirectOverloadedCount, but as one flag per position and
            // including unconnected points; index 0 stays false.
            bool[] overLoadingArr=new bool[pointList.Count];
            int capFormerType = settings.MaxMeterCapacity;
            int capBase = settings.theCapacityRouting.repeaterBaseLimit;
            for (int i = 1; i < pointList.Count; i++)
            {              
                int capType = (IsAnActiveBaseRepeater[i]) ? capBase : capFormerType;
                overLoadingArr[i] = load[i] > capType;
            }
            return overLoadingArr;
        }
        internal List<int> GetDirectOverloadedPositions(out int overloadStress)
        {
            // Like GetDirectOverloadedCount, but restricted to points at hop 0 and returning their
            // positions instead of a count.
            overloadStress = 0;
            List<int> overLoadPosList = new List<int>();
            int capFormerType = settings.MaxMeterCapacity;
            int capBase = settings.theCapacityRouting.repeaterBaseLimit;
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops != 0) continue;
                int capType = (IsAnActiveBaseRepeater[i]) ? capBase : capFormerType;
                if (load[i] > capType)
                {                  
                        overloadStress += (load[i]-capType);
                        overLoadPosList.Add(i);
                }
            }
            return overLoadPosList;
        }

        internal override List<ReportPt> GetOverloadedMeters()
        {
            // Wraps every overloaded point, connected or not, into a ReportPt; each must be a
            // PtResult for the cast to succeed.
            List<ReportPt> retList = new List<ReportPt>();
            int capFormerType = settings.MaxMeterCapacity;
            int capBase = settings.theCapacityRouting.repeaterBaseLimit;
            for (int i = 1; i < pointList.Count; i++)
            {
                int capType = (IsAnActiveBaseRepeater[i]) ? capBase : capFormerType;
                if (load[i] > capType) retList.Add(new ReportPt((PtResult)pointList[i]));
            }
            return retList;
        }

        internal int GetOverloadedCountFromLoad(bool ATROOT)
        {
            // ATROOT picks the root-based list instead of the direct one; position 0 is not
            // counted.
            bool[] overload = ATROOT ? GetFullOverloadedPositionListFromRoot() : GetDirectOverLoadingArray();
            int count = 0;

            for (int i = 1; i < overload.Length; i++)
            {
                if (overload[i]) count++;
            }
            return count;
        }

        internal override bool[] GetFullOverloadedPositionListFromRoot()
        {
            bool BALANCINGMODEACTIVE = false;
            bool[] retB = new bool[pointList.Count];

            int capFormerType = settings.MaxMeterCapacity;
            int capBase = settings.theCapacityRouting.repeaterBaseLimit;
            int biggestLevel = 0;
            // Flags each point whose load exceeds its capacity under the same base-repeater rule
            // as the direct check, and tracks the deepest hop level seen.
            for (int i = 1; i < pointList.Count; i++)
            {
                if (pointList[i].hops > biggestLevel) biggestLevel = pointList[i].hops;
                int capType = (IsAnActiveBaseRepeater[i]) ? capBase : capFormerType;
                retB[i] = load[i] > capType;
            }

            if (BALANCINGMODEACTIVE)
            {
                for (int j = 0; j <= biggestLevel; j++)//from root to all
                {
                    for (int i = 1; i < pointList.Count; i++)
                    {
                        if (pointList[i].hops == j)
                        {
                            int par = chosenParentIndex[i];
                            if (retB[par])
                            {
                                retB[i] = true;//force parent overload state to children
                            }
                        }
                    }
                }
            }
            return retB;
        }


        internal override void RepeaterMinimizingLimitedStudy(LargeScaleMeshControls qControl, int seed,
            ref Dictionary<int, bool> dictOfOptionalRepeatersbyPosition)
        {
            // Runs the base-repeater capacity study with a fixed 100 swap rounds, seeding the
            // parent choice from the optional repeaters in the passed dictionary.
            int PSwapAttempt = 100;
             CapacityLimitedStudyWithBaseRepeatersA(qControl, PSwapAttempt, seed, ref dictOfOptionalRepeatersbyPosition);
        }

        internal override string CapacityLimitedStudyWithBaseRepeaters(LargeScaleMeshControls qControl, int PSwapAttempt, int seed)
        {
                // A null dictionary makes the study prefer active base repeaters as parents, and
                // otherwise take each point's first candidate parent.
                Dictionary<int, bool> dictOfOptionalRepeatersbyPosition = null;
          return  CapacityLimitedStudyWithBaseRepeatersA(qControl,PSwapAttempt,seed,ref dictOfOptionalRepeatersbyPosition);
        }

        internal string CapacityLimitedStudyWithBaseRepeatersA(LargeScaleMeshControls qControl, int PSwapAttempt, int seed, ref Dictionary<int,bool> dictOfOptionalRepeatersbyPosition)        {
        
            // Builds an initial parent choice and load, then for up to PSwapAttempt rounds applies
            // a random subset of parent swaps that move children from overloaded points to parents
            // with spare capacity. Any round that raises total excess load is undone. Stops when
            // no swaps are found or after more than 20 undone rounds, then sets totalProblems from
            // the final excess plus unassigned points. Returns a trace of swap and overload
            // counts.
            ResetRandom(seed);
            string retS = "\nCapacity Limited study with Base  Repeaters___";
            SetMaxHopFromPointList();
            SetupIsAnActiveBaseRepeater();
            // Reads chosenParentIndex as left by earlier processing, because this study makes its
            // parent choice only in the next step.
            TurnOffNonChainedBaseInIsAnActiveBaseRepeater(null);
            if (dictOfOptionalRepeatersbyPosition != null)
            {
                SetupParentIndexToStrongestWithOptionalRepeaters(ref dictOfOptionalRepeatersbyPosition);
                
            }
            else
            {
                SetupParentIndexToBaseRepeaterElseUseStrongest();
            }
            
            SetupLoadFromParentIndex();
            SetupLoadAtRootAndChildNodes();
            SetupExcessCapacityFromLoadAndParentIndex();//essentially does not change       

            int numOverloaded;
            // numOverloaded receives the summed excess rather than the count, so lastOverFound
            // tracks total excess load; overFound is the count shown in the trace.
            int overFound = GetDirectOverloadedCount(out numOverloaded);
            int lastOverFound = numOverloaded;
            int totalLoadLoss = 0;
            for (int i = 0; i < PSwapAttempt; i++)
            {
                List<parentSwap> allSwaps = FindParentSwapsUsingExcessCapacity();
                // Takes between 1 and about half of the available swaps; for example, 9 swaps give
                // 1 + Next(4), that is 1 to 4. After more than 5 undone rounds, only one swap is
                // applied per round.
                int numSwLimit = 1 + aThreadSafeRandom.Next(allSwaps.Count / 2);
                if (totalLoadLoss > 5)//control divergance
                {
                    numSwLimit = 1;
                }
           
                List<parentSwap> oneRound = keepRandomSwaps(allSwaps, numSwLimit);
                
                // Larger improvements are applied first.
                oneRound.Sort((a, b) => (b.improvement - a.improvement));//desc
                retS += " SWP=" + allSwaps.Count;
                // The trace records the swap count before this exit, so a run that stops here ends
                // with SWP=0.
                if (allSwaps.Count == 0) break;
                List<int> changeListIndex = ApplySwapsToParentChoice(oneRound, maxHop);
                overFound = GetDirectOverloadedCount(out numOverloaded);
                // A round that raises total excess is reversed with the inverse swaps and counted;
                // equal or lower excess is kept and becomes the new reference.
                if (numOverloaded > lastOverFound)//reverse change
                {
                    totalLoadLoss++;
                    List<parentSwap> antiSwap = CreateAntiSwapList(oneRound);
                    ApplySwapsToParentChoice(antiSwap, maxHop);
                }
                else
                {
                    lastOverFound = numOverloaded;
                }
                retS += " over=" + overFound;
                // Refreshes root load for the positions the applied swaps touched, including
                // rounds that were reversed.
                ResetLoadAtRoot(changeListIndex);
                if (totalLoadLoss > 20) break;
            }
            totalProblems = lastOverFound + GetAndSet_UnassignedResult();

            return retS;
        }

        private List<parentSwap> CreateAntiSwapList(List<parentSwap> theswap)
        {
            // Inverts each swap with getAntiSwap and keeps the order; the result is used to
            // reverse a rejected round.
            List<parentSwap> retList = new List<parentSwap>();
            foreach(parentSwap sw in theswap)
            {
                retList.Add(sw.getAntiSwap());
            }
            return retList;
        }

        private List<parentSwap> keepRandomSwaps(List<parentSwap> inswap, int maxswaps)
        {
            // Returns the input list itself when it has no more than maxswaps entries. Otherwise
            // it makes maxswaps random draws and skips repeats instead of redrawing, so fewer may
            // come back; for example, maxswaps 3 with draws 2, 5, 2 returns two swaps.
            List<parentSwap> retList = new List<parentSwap>();
            List<int> usedIndex = new List<int>();
            if (inswap.Count <= maxswaps) return inswap;
            for(int i = 0; i < maxswaps; i++)
            {
                int n = aThreadSafeRandom.Next(inswap.Count);
                if(!usedIndex.Contains(n))
                {
                    usedIndex.Add(n);
                    retList.Add(inswap[n]);
                }
            }


            return retList;

        }
        internal List<parentSwap> FindParentSwapsUsingExcessCapacity()
        {
            // Lists candidate moves for every point with negative spare capacity, one for each
            // other candidate parent with positive spare capacity. The amount moved is the
            // smallest of that parent's spare capacity, the child's load and the excess to shed;
            // for example, excess -5, parent spare 3 and load 8 give a swap of 3.
            List<parentSwap> ListOfSwaps = new List<parentSwap>();
            int[] IndexToParents = chosenParentIndex;
            {
                for (int index = 1; index < pointList.Count; index++)
                {
                    if (excessCapacity[index] < 0)
                    {
                        int ShedExcessRequired = -excessCapacity[index];
                        int currentParent = IndexToParents[index];
                        foreach (int par in pointList[index].parentNodes)
                        {
                            if (par == currentParent) continue;
                            int ExcessCap = excessCapacity[par];
                            if (ExcessCap > 0)
                            {
                                int childLoad = load[index];
                                int swap1 = Math.Min(ExcessCap, childLoad);
                                int swap = Math.Min(ShedExcessRequired, swap1);

                                parentSwap ps = new parentSwap(index, currentParent, par, swap);
                                ListOfSwaps.Add(ps);
                            }

                        }


                    }
                }
            }
            return ListOfSwaps;
        }

        internal void SetupExcessCapacityFromLoadAndParentIndex()
        {
            // Walks hop levels from 0 upward, so a parent's value is ready before its children's.
            // Spare capacity is capacity minus load, and below hop 0 it is also capped by the
            // parent's spare, so a point never shows more room than the path above it; for
            // example, own spare 7 under a parent with 3 gives 3. Only hops 0 to maxHop-1 are
            // visited, and other positions keep 0.
            int capFormerType = settings.MaxMeterCapacity;
            int capBase = settings.theCapacityRouting.repeaterBaseLimit;

            excessCapacity = new int[chosenParentIndex.Length];
            //simple, all children will have same or less capacity - remember the loading rules
            for (int i = 0; i < maxHop; i++)
            {
                for (int j = 1; j < pointList.Count; j++)
                {
                    if (pointList[j].hops == i)
                    {
                        int capType = (IsAnActiveBaseRepeater[j]) ? capBase : capFormerType;
                        int cap = capType - load[j];
                        if (i > 0)
                        {                           
                            int parCap = excessCapacity[chosenParentIndex[j]];
                            excessCapacity[j] = Math.Min(cap, parCap);
                        }
                        else
                        {
                            excessCapacity[j] = cap;
                        }
                    }
                }
            }

        }

        internal void SetupParentIndexToBaseRepeaterElseUseStrongest()
        {
            // For each point with candidate parents, picks the first candidate that is an active
            // base repeater, else the first candidate, which HopStep ordered best first. Points
            // without candidates keep their current chosenParentIndex.
            int countBase = 0;
            int baseMatch = 0;
            for (int i = 1; i < pointList.Count; i++)
            {
                bool isBR = IsAnActiveBaseRepeater[i];

                if (isBR) countBase++;

                List<int> parentNodes = pointList[i].parentNodes;
                int numParents = parentNodes.Count;
                bool foundbase = false;
                if (numParents > 0)
                {//if base repeaters is included in parents, choose it over closer parents
                    for (int j = 0; j < numParents; j++)
                    {
                        if (IsAnActiveBaseRepeater[parentNodes[j]])
                        {
                            chosenParentIndex[i] = parentNodes[j];
                            foundbase = true;
                            if (isBR)
                            {
                                baseMatch++;
                                break;//exit loop
                            }
                            else
                            {
                                break;//exit loop
                            }
                        }
                    }
                    if (!foundbase) chosenParentIndex[i] = parentNodes[0];//usually an overloaded parent, but in case there are all overloaded, doesnt matter
                }
            }
        }

        private void TurnOffNonChainedBaseInIsAnActiveBaseRepeater(List<int> badPosList)//in the IsActiveBaseRepeater. list
        {
            // Marks the root active, then goes hop level by hop level up to RepeaterHopLimit,
            // clearing the flag of any active base repeater whose chosen parent is not active or
            // whose position is in badPosList. Levels run in order, so clearing one repeater also
            // clears the base repeaters that chose it on the next level, and so on down the chain.
            // A null list counts as empty.
            if (badPosList == null) badPosList = new List<int>();
            //IF YOU LIST IT AS BAD, WE ASSUME NOT USED, SO THAT NODES OR CHILDREN OF THIS NODE WILL NOT BE FORCED TO SELECT IT
            //BUT IF IT ALREADY EXIST AS IN THE PARENT SELECTION, THIS LIST RESTRINGE WILL NEED AN UPSTREAM FIX WHEN SELECTED PATH IS CHANGED
            IsAnActiveBaseRepeater[0] = true;
            int maxLevelCalc = settings.RepeaterHopLimit;
            for (int gen = 0; gen <= maxLevelCalc; gen++)//or maxHops
            {
                for (int i = 1; i < pointList.Count; i++)
                {
                    if (pointList[i].hops == gen)
                    {
                        if (IsAnActiveBaseRepeater[i])
                        {
                            int par = chosenParentIndex[i];
                            if (!IsAnActiveBaseRepeater[par])
                            {
                                IsAnActiveBaseRepeater[i] = false;
                            }
                            else if (badPosList.Contains(i))
                            {
                                IsAnActiveBaseRepeater[i] = false;
                            }
                        }
                    }

                }
            }
        }

        //START NEW OPTIMIZATION CODE 10/8/2014
        /// <summary>
        /// here, we pre setup, run the repeater selection, run the repeater selection, then take the meterPath base study, 
        /// </summary>
        /// <param name="dictMeterIndexToPosition"></param>
        /// <param name="dictSelectedSpares"></param>
        /// <param name="qControl"></param>
        /// <param name="PSwapAttempt"></param>
        /// <param name="seed"></param>
        internal override List<int> CapacityLimitedStudyConditionedByBaseStatus(Dictionary<int,int>dictMeterIndexToPosition,
            repeaterStatus[] repStats,
            LargeScaleMeshControls qControl, int PSwapAttempt, int seed, List<int> previouslyOverLoadedOrUnassignedPos, List<int>badPos)
        {

            //from either a previous run, or from reformation - identify all which are optional repeaters in path
            SetUsefulOptionalRepeaterPos(previouslyOverLoadedOrUnassignedPos,repStats,qControl.HopLimit, badPos);
            //now call base study
            //here we do a standard base study, we are not really concerned on seeding the previous optional repeater selection
            int theCase = 1;//But, base on the previous optional repeater selection
            // Case 1 weights optional repeaters when choosing parents. The true flag makes load
            // count only the non-optional points listed in previouslyOverLoadedOrUnassignedPos.
            RepeaterBaseRun(theCase,repStats,qControl, previouslyOverLoadedOrUnassignedPos, true, badPos);
            SetupLoadAtRootAndChildNodes();
            // Shedding below reads both the root load and this spare capacity, so both are rebuilt
            // from the new parent choice first.
            SetupExcessCapacityFromLoadAndParentIndex();
            List<int> shedList = AttemptToShedAllChildrenHighestHopFirst(ref repStats,qControl.HopLimit);
            SetupLoadAtRootAndChildNodes();
            SetupEdgesForResultsReturn(qControl);
            InformQuickReport();
            return shedList;
        }

        internal HashSet<int> SetUsefulOptionalRepeaterPos(List<int> thePositionList,
            repeaterStatus[] repStats,
            int theHopLimit, List<int> badPos)
        {
            // Clears inCurrentSolution everywhere, then marks each optional, non-bad repeater on
            // the parent chain of any listed position. A position shared by several chains is
            // added once. The flags in repStats are the main result; the set returns the same
            // positions.
            HashSet<int> hUniquePool = new HashSet<int>();
            for (int i = 0; i < repStats.Length; i++) repStats[i].inCurrentSolution = false;

            foreach (int index in thePositionList)//root then down      
            {
                List<int> parentChain = getParentChain(index, theHopLimit);
                foreach (int pi in parentChain)//first is the node itself
                {
                    if (repStats[pi].isOptional && !badPos.Contains(pi))
                    {
                        hUniquePool.Add(pi);
                        repStats[pi].inCurrentSolution = true;
                    }
                }
            }
            return hUniquePool;
        }


        internal List<int> AttemptToShedAllChildrenHighestHopFirst(
            ref repeaterStatus[] repStats,
            int theHopLimit)
        {
            // Works from the deepest hop level toward hop 0, so repeaters further down are settled
            // before those that feed them. At each level, optional repeaters still in the solution
            // with no children are dropped at once, and those with load under half of
            // MaxBaseRepeaterCapacity become shedding candidates. Returns only positions dropped
            // through AttemptToShed, not the childless ones.
            List<int> shedList = new List<int>();

            // With integer division, a capacity of 30 or 31 gives a limit of 15, so a repeater
            // carrying 15 or more is kept.
            int sheddableLoadLimit = settings.MaxBaseRepeaterCapacity / 2;//less than this is sheddable from an optional repeater
            for (int gen = theHopLimit - 1; gen >= 0; gen--)//root to all  
            {
                int countSheds = 0;
                List<ShedChildren> startShed = new List<ShedChildren>();
                //start attemptShedding ******************
                for (int i = 1; i < this.pointList.Count; i++)
                {
                    bool sameHL = gen == pointList[i].hops;
                    if (sameHL && repStats[i].isOptional && repStats[i].inCurrentSolution)//its a candidate for shedding.. many if not. then add
                    {//if our target move has been shedded, end processing
                        //int i is a candidate for shedding sites
                        //check number of children more than 0
                        int numChild = childNodes[i].Count;
                        if (numChild == 0)
                        {
                            repStats[i].inCurrentSolution = false;
                            repStats[i].neededForConnectivity = false;
                        }//is this node optional
                        else
                        {
                            int ld = load[i];
                            if (ld < sheddableLoadLimit)//if we support a bigger number, we will need to shed it
                            {//non zero childcount
                                //get loading, 
                                startShed.Add(new ShedChildren(i, ld, numChild));
                            }
                        }
                    }
                }
                //sort by numChildren asc, loading asc               
                startShed.Sort((a, b) =>
                {
                    // Fewest children first, then lowest load, so the easiest repeaters to empty
                    // are tried first. A successful drop changes repStats, which later attempts at
                    // this level read.
                    int qt = a.numChildren - b.numChildren;
                    if (qt != 0) return qt;
                    return a.loading - b.loading;
                });
                //do not precheck for number of shed options, in fact should wait to have intermediate results between shedding subexecutions
                //number of new local adds is simple to compute, but rootAdd is not.
                foreach (ShedChildren sc in startShed)
                {
                    bool wasShedded = AttemptToShed(sc.parentPosition, ref repStats);
                    if (wasShedded)
                    {
                        shedList.Add(sc.parentPosition);
                        repStats[sc.parentPosition].inCurrentSolution = false;
                        repStats[sc.parentPosition].neededForConnectivity = false;
                        countSheds++;
                    }
                }
            }
            return shedList;
        }

        internal bool AttemptToShed(int canPos, ref repeaterStatus[] repStats)
        {
            // Checks whether every child of canPos could move elsewhere. Each child needs another
            // candidate parent that is non-optional or still in the solution and whose spare
            // capacity exceeds the child's load; the combined assignment is then checked with
            // SolveSwapList. Only reports the result; the caller records the drop in repStats.
            int numChildren = childNodes[canPos].Count;
            List<ShedSwap> listWork = new List<ShedSwap>();
            foreach (int lidx in childNodes[canPos])//will have to shed all children for this to work
            {
                // A child with a single candidate parent cannot leave canPos, so the repeater is
                // kept.
                if (pointList[lidx].parentNodes.Count == 1) return false;//no more parents        
            }
            string drw = "";
            foreach (int lidx in childNodes[canPos]) drw += "," + lidx.ToString();
            foreach (int lidx in childNodes[canPos])//will have to shed all children for this to work
            {
                int lLoad = load[lidx];
                int parentchoice = 0;
                foreach (int par in pointList[lidx].parentNodes)
                {
                    if (par != canPos)
                    {
                        if (!repStats[par].isOptional || repStats[par].inCurrentSolution)
                        {
                            // Strictly greater, so a parent with spare capacity exactly equal to
                            // the child's load is not offered.
                            if (excessCapacity[par] > lLoad)
                            {
                                parentchoice++;
                                listWork.Add(new ShedSwap(lidx, lLoad, par, excessCapacity[par]));
                            }
                        }
                    }
                }
                // One child with no alternative parent is enough to keep the repeater.
                if (parentchoice == 0) return false;
            }
            // Rejects one in ten otherwise feasible attempts at random, so the outcome varies with
            // the random sequence.
            if (aThreadSafeRandom.Next(100) < 10) return false;

            List<ShedSwap> solution = SolveSwapList(listWork);
            if (solution.Count > 0) return true;
            return false;
        }
        internal List<ShedSwap> SolveSwapList(List<ShedSwap> swaplist)
        {
            // Finds one parent per child so that no parent receives more than its spare capacity.
            // A single option is accepted only if the load is strictly below capacity. With two or
            // more options, every parent's capacity goes into a dictionary and SolveTheProblem
            // solves the whole set, returning its per-child assignment, or an empty list if
            // nothing fits.
            List<ShedSwap> retList = new List<ShedSwap>();
            if (swaplist.Count == 0) return retList;
            if (swaplist.Count == 1)
            {
                if (swaplist[0].childLoad < swaplist[0].parentCapacity) retList.Add(swaplist[0]);
                return retList;
            }
            //here we use a dictionary of parentchildcount->parentsarray:list traverse( a child which will accept only one parent)
            Dictionary<int, int> parentCapacityDictionary = new Dictionary<int, int>();
            // When built by AttemptToShed, every swap for one parent carries the same spare
            // capacity, so a later entry overwriting an earlier one does not change the value.
            foreach (ShedSwap sw in swaplist) parentCapacityDictionary[sw.parent] = sw.parentCapacity;
            if (swaplist.Count > 0)
            {
                bool solvable = SolveTheProblem(ref parentCapacityDictionary, ref swaplist);
                if (solvable)
                {
                    retList.AddRange(swaplist);
                    return retList;
                }
                return new List<ShedSwap>();//could not satisfy the problem
            }

            swaplist.Sort((a, b) => a.child - b.child);
            //reduce swapList to all that do not have one in the SA
            List<ShedSwap> remaining = new List<ShedSwap>();
            List<ShedSwap> rList = new List<ShedSwap>();
            int lastChild = swaplist[0].child;
            {
                int fi = 0;
                for (int i = 1; i < (swaplist.Count + 1); i++)
                {
                    int c = (i >= swaplist.Count) ? (-91919) : swaplist[i].child;
                    if (c != lastChild)
                    {
                        //endof segment

                        int nums = i - fi;
                        if (nums == 1)
                        {//where it exists once within the child's acceptable parent
                            rList.Add(swaplist[i - 1]);
                        }
                        else
                        {//move those not on the single edge to remaining
                            for (int ii = fi; ii < i; ii++) remaining.Add(swaplist[ii]);
                        }
                        lastChild = c;
                        fi = i;//mark segment start

                    }
                }

                bool rt = ReduceCapacityForSwapsSelected(ref parentCapacityDictionary, rList);
                if (!rt) return new List<ShedSwap>();

                retList.AddRange(rList);
                Dictionary<int, int> localUsage = getMaxLoadOnParents(swaplist);
                List<ShedSwap> added = ShakeOutEasyStuff(localUsage, parentCapacityDictionary, ref remaining);
                retList.AddRange(added);
                //ok, new added removed, check
                if (remaining.Count == 0) return retList;
                {
                    List<ShedSwap> asList;
                    bool everythingNotSolved = MakeSingularRequiredAssignments(parentCapacityDictionary, ref remaining, out asList);
                    if (!everythingNotSolved) return new List<ShedSwap>();//capacity wont allow this solution
                    bool both = ReduceCapacityForSwapsSelected(ref parentCapacityDictionary, asList);
                    if (!both) return new List<ShedSwap>();//capacity wont allow this solution
                    retList.AddRange(asList);
                    if (remaining.Count > 0)
                    {
                        bool solvable = SolveTheProblem(ref parentCapacityDictionary, ref remaining);
                        if (solvable)
                        {
                            retList.AddRange(remaining);
                            return retList;
                        }
                        return new List<ShedSwap>();//could not satisfy the problem
                    }
                    return retList;
                }
            }
        }

        private bool SolveTheProblem(ref Dictionary<int, int> RemainingParentCapacity, ref List<ShedSwap> swaps)
        {
            // Exhaustive search: children and parents are mapped to compact positions in sorted
            // order, and each child gets its list of parent positions. Every combination is then
            // tried like an odometer until one keeps each parent within capacity. On success,
            // swaps is replaced by one entry per child with its chosen parent and zero loads.
            // Returns false if no combination fits or there are more than ten million of them.
            HashSet<int> hChilds = new HashSet<int>();
            HashSet<int> hPars = new HashSet<int>();
            foreach (ShedSwap sw in swaps)
            {
                hChilds.Add(sw.child);
                hPars.Add(sw.parent);
            }
            int[] childInt = hChilds.ToArray();
            Array.Sort(childInt);

            int[] parInt = hPars.ToArray();
            Array.Sort(parInt);

            int c;
            int cc = hChilds.Count;
            int pp = hPars.Count;
            SortedDictionary<int, int> childToPos = new SortedDictionary<int, int>();
            for (c = 0; c < cc; c++)
            {
                childToPos[childInt[c]] = c;
            }
            SortedDictionary<int, int> parToPos = new SortedDictionary<int, int>();
            for (c = 0; c < pp; c++)
            {
                parToPos[parInt[c]] = c;
            }
            //set of possible sets

            List<int>[] maxChoice = new List<int>[cc];

            for (c = 0; c < cc; c++) maxChoice[c] = new List<int>();
            //load,rload,child pos to par pos


            int[] loadPos = new int[cc];
            // Each child's load is taken from its swaps; when built by AttemptToShed, all swaps of
            // one child carry the same value.
            foreach (ShedSwap sw in swaps)
            {
                int pos = childToPos[sw.child];
                loadPos[pos] = sw.childLoad;
                maxChoice[pos].Add(parToPos[sw.parent]);
            }
            int[] rloadPos = new int[pp];
            // Every key of RemainingParentCapacity must also appear as a parent in swaps, or the
            // parToPos lookup throws KeyNotFoundException.
            foreach (var pair in RemainingParentCapacity)
            {
                int ppos = parToPos[pair.Key];
                rloadPos[ppos] = pair.Value;
            }

            int[] maxSets = new int[cc];
            // The number of combinations is the product of option counts; for example, three
            // children with 2, 3 and 2 options give 12.
            int nSol = 1;
            for (c = 0; c < cc; c++)
            {
                maxSets[c] = maxChoice[c].Count;
                nSol *= maxChoice[c].Count;
            }
            if (nSol > 10000000) return false;

            int[] currentSol = new int[cc];
            int[] currentParentSol = new int[cc];

            bool solutionFound = false;
            {
                // countdown bounds the loop in addition to the wrap-around signal from
                // getNextSolution.
                int countdown = nSol;
                while (!solutionFound)
                {
                    for (int i = 0; i < cc; i++)
                    {
                        currentParentSol[i] = maxChoice[i][currentSol[i]];
                    }
                    bool eval = evaluateFitness(rloadPos, loadPos, currentParentSol);
                    if (eval)
                    {
                        // Only the chosen parent per child is kept; loads are dropped in the
                        // returned entries.
                        swaps = getResultFromParentIndexSel(currentParentSol, childInt, parInt);
                        return true;
                    }
                    solutionFound = getNextSolution(ref currentSol, maxSets);
                    if ((countdown -= 1) < 0) return false;
                }
                return false;//error, no solution
            }
        }

        private List<ShedSwap> getResultFromParentIndexSel(int[] solutionP, int[] childInt,
        int[] parInt)
        {
            // childInt and parInt are the sorted arrays used to build the positions, so position i
            // maps back to childInt[i], and parent position solutionP[i] maps back through parInt.
            List<ShedSwap> retlist = new List<ShedSwap>();
            for (int i = 0; i < solutionP.Length; i++)
            {
                int child = childInt[i];
                int parent = parInt[solutionP[i]];
                retlist.Add(new ShedSwap(child, 0, parent, 0));//extra info not needed
            }
            return retlist;
        }

        private bool getNextSolution(ref int[] aSolution, int[] maxNumChild)
        {//locked at  maxNumChild, [0,...,max-1
            // Advances the combination like an odometer, last digit fastest, carrying into earlier
            // digits. For example, with limits [2,3] the sequence runs [0,0], [0,1], [0,2], [1,0],
            // [1,1], [1,2], then back to [0,0], where it returns true to signal that every
            // combination has been tried.
            for (int i = aSolution.Length - 1; i >= 0; i--)
            {
                int nv = (aSolution[i] + 1) % maxNumChild[i];
                aSolution[i] = nv;
                if (nv > 0) return false;
            }
            return true;
        }

        private bool evaluateFitness(int[] remainingCapacity, int[] childLoad, int[] parentchoice)
        {
            // Sums child loads per parent position and fails as soon as one parent's total exceeds
            // its capacity; a total equal to capacity passes.
            int[] rload = new int[remainingCapacity.Length];
            for (int i = 0; i < childLoad.Length; i++)
            {
                int par = parentchoice[i];
                rload[par] += childLoad[i];
                if (rload[par] > remainingCapacity[par]) return false;
            }
            return true;
        }

        private bool ReduceCapacityForSwapsSelected(ref Dictionary<int, int> RemainingParentCapacity, List<ShedSwap> swaps)
        {
            // Subtracts each swap's child load from its parent's remaining capacity in place.
            // Stops and returns false at the first parent driven below zero, leaving the earlier
            // subtractions applied.
            foreach (ShedSwap sw in swaps)
            {
                int cap = RemainingParentCapacity[sw.parent];
                int nuCap = cap - sw.childLoad;
                RemainingParentCapacity[sw.parent] = nuCap;
                if (nuCap < 0) return false;
            }
            return true;
        }

        /// <summary>
        /// for each parent in a set of swaps, set dictionary with maximum load
        /// </summary>
        /// <param name="remainingSwaps"></param>
        /// <returns></returns>
        private Dictionary<int, int> getMaxLoadOnParents(List<ShedSwap> remainingSwaps)
        {
            // For example, parent 7 offered by children with loads 2 and 3 gives 5, the load it
            // would carry if both chose it.
            Dictionary<int, int> localUsage = new Dictionary<int, int>();
            int local;
            foreach (ShedSwap sw in remainingSwaps)
            {
                if (localUsage.TryGetValue(sw.parent, out local))
                {
                    int nuLocal = local + sw.childLoad;
                    localUsage[sw.parent] = nuLocal;
                }
                else
                {
                    localUsage[sw.parent] = sw.childLoad;
                }
            }
            return localUsage;
        }
        internal List<ShedSwap> ShakeOutEasyStuff(Dictionary<int, int> maxtotalLoadOnParent,
            Dictionary<int, int> RemainingParentCapacity, ref List<ShedSwap> newSwaps)
        {
            // Assigns children to parents that can take every child offering them at once: a
            // parent qualifies when its remaining capacity strictly exceeds the summed load in
            // maxtotalLoadOnParent. Each child takes its first qualifying swap in list order, and
            // its other swaps are removed from newSwaps. The chosen loads are subtracted from
            // RemainingParentCapacity, which the caller sees because the dictionary object is
            // shared.
            List<ShedSwap> assigned = new List<ShedSwap>();//just adds the answer for those that will fit
            List<int> maxedCapacityList = new List<int>();

            foreach (var pair in maxtotalLoadOnParent)
            {
                int parentCapacityRemaining = RemainingParentCapacity[pair.Key];
                if (parentCapacityRemaining > pair.Value)
                    maxedCapacityList.Add(pair.Key);
            }
            //loaded, all swaps for which child could satisfy
            HashSet<int> childPicked = new HashSet<int>();
            foreach (ShedSwap sw in newSwaps)
            {
                if (maxedCapacityList.Contains(sw.parent))
                {
                    int c = sw.child;
                    if (childPicked.Add(c)) //unique item.
                    {
                        assigned.Add(sw);//just adds the answer for those that will fit
                    }
                }
            }
            List<ShedSwap> remainder = new List<ShedSwap>();
            foreach (ShedSwap sw in newSwaps)
            {
                if (!childPicked.Contains(sw.child))
                {
                    remainder.Add(sw);
                }
            }
            newSwaps = remainder;

            foreach (ShedSwap sw in assigned)
            {
                int cap = RemainingParentCapacity[sw.parent];
                RemainingParentCapacity[sw.parent] = cap - sw.childLoad;
            }
            return assigned;
        }
        /// <summary>
        /// for any of swaps where a child has only one valid parent, add them to the priority list
        /// </summary>
        /// <param name="RemainingParentCapacity"></param>
        /// <param name="swaps2solve"></param>
        /// <param name="swapSelected"></param>
        /// <returns></returns>
        internal bool MakeSingularRequiredAssignments(Dictionary<int, int> RemainingParentCapacity, ref List<ShedSwap> swaps2solve, out List<ShedSwap> swapSelected)
        {
            // Keeps only swaps whose load fits the parent's remaining capacity, then finds
            // children left with exactly one such swap. If those children's combined load
            // overflows any parent, it returns false and leaves swaps2solve unchanged. Otherwise
            // their swaps go to swapSelected and the rest to swaps2solve. Children with no fitting
            // swap drop out of both lists, and capacity is not reduced here.
            swapSelected = new List<ShedSwap>();
            List<ShedSwap> fittingSwaps = new List<ShedSwap>();
            Dictionary<int, int> childCounter = new Dictionary<int, int>();
            //pick all which fit inside constraints
            foreach (ShedSwap asw in swaps2solve)
            {
                if (asw.childLoad <= RemainingParentCapacity[asw.parent])
                {
                    fittingSwaps.Add(asw);
                    int val = 0;
                    childCounter.TryGetValue(asw.child, out val);
                    childCounter[asw.child] = ++val;
                }
            }

            Dictionary<int, int> porLoadMinOut = new Dictionary<int, int>();
            List<int> aLoners = new List<int>();
            //setup on only children with one swap, to see if coluld all be handled with the limit
            foreach (var kvp in childCounter)
            {
                //get parent, reduce count, if single add to set, determine if parent can take the load, prioritize the assignment
                if (kvp.Value == 1)
                {
                    aLoners.Add(kvp.Key);
                    // A child counted once has exactly one entry in fittingSwaps, so FindIndex
                    // always finds it.
                    int cc = fittingSwaps.FindIndex(sww => sww.child == kvp.Key);
                    ShedSwap sw = fittingSwaps[cc];
                    int local;
                    bool itAppeared = porLoadMinOut.TryGetValue(sw.parent, out local);
                    if (itAppeared) porLoadMinOut[sw.parent] = local + sw.childLoad;
                    else porLoadMinOut[sw.parent] = sw.childLoad;
                }
            }
            foreach (var tup in porLoadMinOut)
            {
                if (tup.Value > RemainingParentCapacity[tup.Key])
                {
                    return false;//oops, load will not fit on single assignments, this aone is harder to get around
                }
            }
            swaps2solve = new List<ShedSwap>();//new for rewrite
            foreach (ShedSwap sw in fittingSwaps)
            {
                if (aLoners.Contains(sw.child))
                {
                    swapSelected.Add(sw);
                }
                else swaps2solve.Add(sw);
            }
            return true;
        }
        //END NEW OPTIMIZATION CODE

        internal override void CapacityLimitedStudySetupForConnect(repeaterStatus[] repStats, LargeScaleMeshControls qControl,
            int PSwapAttempt, int seed, List<int> needToServe)
        {
            // Uses case 1 weighting and full load counting, since limitLoad is false, and excludes
            // no positions from the active base repeaters.
            int theCase = 1;
            RepeaterBaseRun(theCase, repStats, qControl, needToServe, false, null);
        }

        internal void RepeaterBaseRun(int theCase, repeaterStatus[] repStats, LargeScaleMeshControls qControl, 
            List<int>prevOverLoad, bool limitLoad, List<int> badPosList)
        { 
            // Shared setup for the repeater-status studies: hop range, active base repeaters
            // pruned by chain and badPosList, parent choice weighted by repStats, then load.
            // Pruning uses chosenParentIndex as it stands before this call's parent choice.
            SetMaxHopFromPointList();
            SetupIsAnActiveBaseRepeater();
            TurnOffNonChainedBaseInIsAnActiveBaseRepeater(badPosList);
            SetupParentIndexUsingRepeaterStatus(theCase, repStats, prevOverLoad);//include prevOverLoaded and unserved nodes
            
            // With limitLoad, only non-optional points listed in prevOverLoad add load; otherwise
            // the full load from the parent choice is used.
            if (limitLoad) SetupLoadFromParentIndexForUnderServed(prevOverLoad, repStats);
            else SetupLoadFromParentIndex();           
        }

        internal void SetupLoadFromParentIndexForUnderServed(List<int>prevOverLoad, repeaterStatus[] repStats)
        {
            // Rebuilds load from the deepest hop upward, so each point's total already includes
            // its children's when it is added to its parent. A point adds 1 for itself only if it
            // is non-optional and listed in prevOverLoad. For example, a listed non-optional point
            // at hop 2 under an optional repeater at hop 1 under a meter at hop 0 gives loads of
            // 1, 1 and 1. Nothing is added into position 0.
            load = new int[chosenParentIndex.Length];//ignores the load accumulations, and only considers needed non -optional requirements
            for (int i = maxHop; i >= 0; i--)
            {
                for (int j = 1; j < pointList.Count; j++)
                {
                    if (pointList[j].hops == i)
                    {
                        int iAmNeeded = 1;
                        if (repStats[j].isOptional) iAmNeeded =0;
                        else if (!prevOverLoad.Contains(j)) iAmNeeded = 0;
                        load[j] += iAmNeeded;
                        int par = chosenParentIndex[j];
                        if (par > 0)
                        {
                            load[par] += load[j];
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 3,2,1 of IsActiveBase,isOptional, inPrevOverLoaded
        /// </summary>
        /// <param name="theCase"></param>
        /// <param name="repStats"></param>
        /// <param name="prevOverLoad"></param>
        internal void SetupParentIndexUsingRepeaterStatus(int theCase, repeaterStatus[] repStats, List<int> prevOverLoad)
        {

            int countBase = 0;
            // Scores each candidate parent and keeps the highest: 4 if not in prevOverLoad, 1 if
            // an active base repeater, plus 2 in case 1 when the parent is optional, or in case 2
            // when its optionality matches the child's. Ties go to the higher repStats priority,
            // and on equal priority the earlier candidate stays. For example, in case 1 an
            // underloaded optional parent scores 6 and beats an underloaded non-optional active
            // base repeater scoring 5.
            for (int i = 1; i < pointList.Count; i++)
            {
                bool isBR = IsAnActiveBaseRepeater[i];
                bool thisOptional = repStats[i].isOptional;
                bool wasOv = prevOverLoad.Contains(i);

                List<int> parentNodes = pointList[i].parentNodes;
                int numParents = parentNodes.Count;
                // Points without candidate parents keep their current chosenParentIndex.
                if (numParents > 0)
                {
                    if (isBR) countBase++;
                    // Starting below every possible score, which ranges from 0 to 7, guarantees
                    // that the first candidate is taken.
                    int bestEdgeval = -1;
                    int bestParArrayPos = -1;
                    int maxPriority = -1;
                    for (int j = 0; j < numParents; j++)
                    {
                        //4,2,1 for each of isBaseRepeater && !Overloaded || inPrevSolution
                        int p = parentNodes[j];

                        bool parOptional = repStats[p].isOptional;
                        bool isActiveBase = IsAnActiveBaseRepeater[p];
                        bool underloaded = !prevOverLoad.Contains(p);
                        int um = (underloaded)?4:0;
                        int ab = (isActiveBase)?1:0;
                        int edgeVal = um + ab;

                        if (theCase == 1)//for base new overload study we weight base and optional status
                        {
                            int ro = (parOptional) ? 2 : 0;
                            edgeVal += ro;
                        }
                        if(theCase==2)//for reformation study, we want use of optional and non-opt 
                        {
                            //4/1/2018 case that optional and nonOpt be always positive,  if both optional - still equal
                            //other wise, favor the same value, within this context, choose the higher value
                            int yn = ((thisOptional ^ parOptional))? 0:2;
                            // XOR is true when exactly one of child and parent is optional, so
                            // only matching statuses get the 2.
                            edgeVal += yn;
                        }                   

                        if (edgeVal == bestEdgeval)
                        {
                            int pri = repStats[p].priority;
                            if (pri > maxPriority)
                            {
                                bestEdgeval = edgeVal;
                                bestParArrayPos = j;
                                maxPriority = pri;
                            }
                        }
                        else if (edgeVal > bestEdgeval)
                        {
                            bestEdgeval = edgeVal;
                            bestParArrayPos = j;
                            maxPriority = repStats[p].priority;
                        }                      
                    }
                    chosenParentIndex[i] = parentNodes[bestParArrayPos];//as long as prior was allowable, then can hop, root may choose other                           
                }
            }
        }
    }
}
