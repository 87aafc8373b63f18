/*
 * Searches for a set of optional repeaters to switch on for one transmitter by re-running forward
 * hopping many times. Each run is driven by repeater_MI_ToRun, a dictionary from meter index to
 * on/off, and scored by the unassigned and overloaded positions it leaves. Each trial goes through
 * FastSetup, FastSetupReducing or SetupRapidCalc, which call RunForwardHoppingUsingRepDictionary
 * and RepeaterMinimizingLimitedStudy and then collect problem positions. The search drivers first
 * run with SetDictionaryState(false) and then SetDictionaryState(true), then randomly toggle
 * repeaters over arp.numberLoops iterations, keep a copy of the best dictionary and restore it at
 * the end. AddRepeatersToIncreaseCapacity instead adds chains of base-type repeaters while the
 * direct overloaded count falls. Positions index qCalc.pointList and map to meter indexes through
 * dictionaries built only on a first-pass call, which must therefore run before any later pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
    /// <summary>
    /// A faster version of run forward hopping using a dictionary lookup as to whether to optional repeaters are to be used in a particular loop or not
    ///  the only place (in Mesh Propery Man) where this is guaranteed is in the base repeaters, see AddBaseRepeaters, which can not affect the loop order, and is only called at initial setup, before any rapid recalc is performed
    /// </summary>
    class RapidRecalcBR : RapidRecalc
    {
        /// <summary>
        /// Copies of the sorted calc list taken on a first pass of FastSetup or FastSetupReducing;
        /// later passes build fresh PtResultI copies of these entries into their local calcList.
        /// </summary>
        List<PtResultI> calcListLookups;
        /// <summary>
        /// Set through the out argument of GetDirectOverloadedPositions and passed with the two
        /// list counts into AutoRepeaterPlacement.GetFitness.
        /// </summary>
        int totalityOfOverload;
        /// <summary>
        /// Label of the transmitter at txid, passed to qch.InitTxLookups.
        /// </summary>
        string sectorName = "";
        internal RapidRecalcBR(quickCalcHolder _qch)
            : base(_qch)
        {
            baseRepeaterModality = true;
        }

        /// <summary>
        /// Overloaded and unassigned positions from the latest getAllProblems or
        /// SetupOverLoadedAndUnAssignedLists call; their counts feed GetFitness.
        /// </summary>
        List<int> overloadedPos = new List<int>();
        List<int> unassignedPos = new List<int>();
        /// <summary>
        /// Union of the two lists above, assigned a new set on each SetupProblemMeters call, so a
        /// set returned earlier is not changed by later calls.
        /// </summary>
        HashSet<int> allproblemMeters = new HashSet<int>();
        /// <summary>
        /// Problem positions from the run after SetDictionaryState(false); each one becomes a
        /// service entry through AddtoServices.
        /// </summary>
        internal HashSet<int> originalMissingAndOverloaded = new HashSet<int>();
        /// <summary>
        /// Problem positions still present after SetDictionaryState(true); SetupMissingMeters
        /// leaves them out of the missing set.
        /// </summary>
        internal HashSet<int> alwaysMissingX = new HashSet<int>();
        /// <summary>
        /// Optional repeaters keyed by meter index, rebuilt only on a first pass and passed to
        /// GetNonOptionalUnassignedIndexesByPosition.
        /// </summary>
        Dictionary<int, PtResultI> allOptionalRepeatersXX = new Dictionary<int, PtResultI>();

        /// <summary>
        /// Refreshes both position lists from the current qCalc without building their union; the
        /// cast requires qCalc to be a quickCalcBR, as every setup method here creates.
        /// </summary>
        internal void SetupOverLoadedAndUnAssignedLists()
        {
            overloadedPos = ((quickCalcBR)qCalc).GetDirectOverloadedPositions(out totalityOfOverload); // these are all Invariant (do Not define ClosestMeter)
            unassignedPos = ((quickCalcBR)qCalc).GetNonOptionalUnassignedIndexesByPosition(allOptionalRepeatersXX); // these are all Invariant (do Not define ClosestMeter)
        }


        /// <summary>
        /// Duplicates between the lists collapse, so the count can be below the sum: unassigned
        /// {4,7} and overloaded {7,9} give {4,7,9}, count 3.
        /// </summary>
        private HashSet<int> SetupProblemMeters()
        {
            allproblemMeters = new HashSet<int>();
            foreach (int pos in unassignedPos)
            {
                allproblemMeters.Add(pos);
            }

            foreach (int pos in overloadedPos)
            {
                allproblemMeters.Add(pos);
            }

            return allproblemMeters;
        }

        /// <summary>
        /// Recomputes both lists from the current qCalc and returns their union, leaving the lists
        /// in the fields so callers can pass their counts to GetFitness.
        /// </summary>
        internal HashSet<int> getAllProblems(string mes="")
        {
            overloadedPos = ((quickCalcBR)qCalc).GetDirectOverloadedPositions(out totalityOfOverload); // these are all Invariant (do Not define ClosestMeter)
            unassignedPos = ((quickCalcBR)qCalc).GetNonOptionalUnassignedIndexesByPosition(allOptionalRepeatersXX); // these are all Invariant (do Not define ClosestMeter)

            return SetupProblemMeters();
        }

        /// <summary>
        /// Runs on every call, and ReplanReductionIterationAddSingleService calls it at the start
        /// of each iteration.
        /// </summary>
        internal override void AddMissingPositionsToServices()
        {
            foreach (int pos in originalMissingAndOverloaded)
            {
                AddtoServices(pos);
            }
        }

        /// <summary>
        /// The list is built only once; when services already exists it is kept as is, and
        /// positions reach it afterwards only through AddMissingPositionsToServices.
        /// </summary>
        internal override void SetupServices()
        {
            if (services == null)
            {
                services = new List<serviceSet>();

                foreach (int pos in originalMissingAndOverloaded)
                {
                    AddtoServices(pos);
                }
            }
        }

        /// <summary>
        /// Switches off in repeater_MI_ToRun each repeater the position dictionary marks false.
        /// Meter indexes that are not already keys are ignored, so this never adds entries.
        /// </summary>
        internal void SetUnusedRepsToFalse(Dictionary<int, bool> dictOfOptionalRepeatersByPosition)
        {
            // Meter indexes of the positions that the minimizing study set to false.
            List<int> repsOFF = GetRepeaterMIFromDict(dictOfOptionalRepeatersByPosition, false);
            int kk = 0;
            bool status = false;
            foreach (int mi in repsOFF)
            {
                if (repeater_MI_ToRun.TryGetValue(mi, out status))
                {
                    if (status)
                    {
                        kk++;
                        repeater_MI_ToRun[mi] = false;
                    }
                }
            }
        }

        /// <summary>
        /// The missing set is the original unassigned positions minus alwaysMissingX, and the
        /// max-hop set starts as a copy of it. For example, original {3,5,8} with alwaysMissingX
        /// {5} gives {3,8}.
        /// </summary>
        internal void SetupMissingMeters(List<int> orignalUnAssignedPos)
        {
            SetupRepeaterPositions();
            missingMeterSet_pos = new HashSet<int>();
            missingMetersAtMaxHop_pos = new HashSet<int>();
            foreach (int pos in orignalUnAssignedPos)
            {
                if (!alwaysMissingX.Contains(pos))
                {
                    missingMeterSet_pos.Add(pos);
                }
            }
            foreach (int pos in missingMeterSet_pos)
            {
                missingMetersAtMaxHop_pos.Add(pos);
            }
        }

        /// <summary>
        /// Collects the meter index of every repeater position found on the parent chain, up to
        /// HopLimit, of any missing position. The qCalc parameter hides the field of the same name.
        /// </summary>
        internal void FindMaxHopServiceRepeaters(quickCalc qCalc)
        {
            maxHopServiceRepeatersMi = new HashSet<int>();
            List<int> parentChain;
            int Mi;
            foreach (int pos in missingMeterSet_pos)
            {

                // Uses the quickCalc passed in, not necessarily the field.
                parentChain = qCalc.getParentChain(pos, qCalc.settings.HopLimit);
                foreach (int posz in parentChain)
                {
                    if (repeaterPositions.Contains(posz))
                    {
                        if (dictPositionToMeterIndex.TryGetValue(posz, out Mi))
                        {
                            maxHopServiceRepeatersMi.Add(Mi);
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Replaces repeater_MI_ToRun with a new dictionary in which each optional repeater is on,
        /// rebuilds qCalc on a first pass and returns the resulting fitness.
        /// </summary>
        internal int getFitnessWithAllRepsOn()
        {
            InitialCalcListSetup();
            repeater_MI_ToRun = new Dictionary<int, bool>();
            foreach (PtResultI res in optionalRepeaters)
            {
                repeater_MI_ToRun[res.meterIndex] = true;
            }
            // isFirstPass true re-sorts initCalcList, builds a new quickCalcBR and the
            // position/meter-index dictionaries, so this can run before the search methods.
            FastSetup(initCalcList, optionalRepeaters, ref qCalc, true);
            HashSet<int> allProblems = getAllProblems();
            int probSize = allProblems.Count;
            int repUsedCount = getRepDictOnCount();
            int fitness = AutoRepeaterPlacement.GetFitness(repUsedCount, unassignedPos.Count, overloadedPos.Count, totalityOfOverload);
            return fitness;
        }

        /// <summary>
        /// Greedy search that rebuilds the run dictionary each iteration from random turn-offs plus
        /// recommended additions. It returns the lowest fitness among iterations that ended with at
        /// least one repeater on, or 9999 when there were none.
        /// </summary>
        internal int SetupServiceBaseCombinationsUsingSingleRepeaterAdds()
        {

            Dictionary<int, bool> bufferRepDictionary=null;

            InitialCalcListSetup();

            // First-pass run after SetDictionaryState(false); builds qCalc and the lookups that
            // later non-first-pass calls reuse.
            SetDictionaryState(false);
            FastSetup(initCalcList, optionalRepeaters, ref qCalc, true);
            originalMissingAndOverloaded = getAllProblems("");
            // Captured before the next getAllProblems call reassigns the field.
            List<int> origUnassignedPos = unassignedPos;

            // Second run after SetDictionaryState(true), reusing qCalc; any problem left here is
            // treated as unfixable by repeaters.
            SetDictionaryState(true);
            FastSetup(initCalcList, optionalRepeaters, ref qCalc, false);
            alwaysMissingX = getAllProblems("");


            SetupMissingMeters(origUnassignedPos);
            SetupServices();

            FindMaxHopServiceRepeaters(qCalc);
            int nServiceReps = TurnOnMaxHopServiceRepeaters();

            // Integer percentage of the run dictionary size. For example, initialPercentBase 20
            // with 37 entries gives 740 / 100 = 7.
            int minimumReps = (arp.initialPercentBase * repeater_MI_ToRun.Count / 100);
            if (nServiceReps < minimumReps)
            {
                TurnOnMaxHopServiceRepeatersPercentageOfTotalAndRandomPercent(arp.initialPercentBase);
            }

            // Setup Baseline for service levels and repeater configs
            bufferRepDictionary = new Dictionary<int, bool>(repeater_MI_ToRun);
            // Sentinel meaning no configuration has been recorded yet; the first iteration that
            // ends with a repeater on and a fitness below it replaces it.
            int problemLoopLimit = 9999;

            for (int i = 0; i < arp.numberLoops; i++)
            {

                int numberOfServices;
                bool needAservice;
                // The returned value is the count of repeaters on, and numberOfServices receives
                // the out fitness.
                int newProbSize = ReplanReductionIterationAddSingleService(out numberOfServices, out needAservice);

                // A snapshot is taken only when at least one repeater is on and the fitness is
                // lower than the best so far.
                if (newProbSize > 0)
                {
                    if (numberOfServices < problemLoopLimit)
                    {
                        bufferRepDictionary = new Dictionary<int, bool>(repeater_MI_ToRun);
                        problemLoopLimit = numberOfServices;
                    }
                }
                // Set when problems remained but nothing was recommended; one random off repeater
                // is switched on before the next iteration.
                if (needAservice)
                {
                    TurnOnASingleServiceRepeater();
                }
            }

            // restore the best repeater configuration found
            repeater_MI_ToRun = new Dictionary<int, bool>(bufferRepDictionary);
            // Publishes the restored dictionary through SetRepeaterIDSOutFromrepeater_MI_ToRun,
            // then recomputes loads from the parent indexes held in qCalc.
            SetRepeaterIDSOutFromrepeater_MI_ToRun();
            qCalc.SetupLoadFromParentIndex();

            return problemLoopLimit;
        }

        /// <summary>
        /// Switches on one randomly chosen entry that is currently off; it does nothing when the
        /// dictionary is empty or every entry is on.
        /// </summary>
        internal void TurnOnAValidSingleServiceRepeater()
        {
            // try to turn on a service repeater first

            List<int> kqf = new List<int>();
            foreach (KeyValuePair<int, bool> val in repeater_MI_ToRun)
            {
                var stat = val.Value;
                if (!stat)
                {
                    kqf.Add(val.Key);
                }
            }

            if (kqf.Count > 0)
            {
                // The random value is folded into range with a modulo: with 7 off entries, 12345
                // gives 12345 % 7 = 4.
                int jjk = aThreadSafeRandom.Next(99999) % kqf.Count;
                int repIDToRun = kqf[jjk];

                repeater_MI_ToRun[repIDToRun] = true;
            }
        }

        /// <summary>
        /// given the current  unassignedPos and overloadedPos, use the repeater minimizing to select the indexes of the repeaters to turn off.  
        /// Reset the repeater runnable dictionary to that state.
        /// If problems remain, turn on the recommended repeaters and run hopping again.
        /// 
        /// the return value is the number of optional repeaters turned on
        /// </summary>
        internal int ReplanReductionIterationAddSingleService(out int fitness, out bool shouldAddReps)
        {

            // Re-adds every original problem position at the start of each iteration.
            AddMissingPositionsToServices(); // track optional missing meters via list of Meter indexes

            List<PtResult> origMiss = new List<PtResult>();

            // Picks a random percentage below arp.pathDiscoveryPercent for the share of service
            // repeaters to turn off this iteration.
            int randPercentAmount = aThreadSafeRandom.Next(arp.pathDiscoveryPercent);
            int optionalRepOffToTry = TurnOffServiceRepeatersbyPercent(randPercentAmount);
            // When the percentage turns off none, one service repeater is turned off instead.
            if (optionalRepOffToTry < 1)
            {
                TurnOffSingleServiceRepeater();
            }

            // Passed by ref so the minimizing study inside FastSetupReducing can mark positions
            // false for SetUnusedRepsToFalse.
            Dictionary<int, bool> dictOfOptionalRepeatersByPosition = SetupDictOfOptionalRepeatersByPosition(optionalRepeaters);
            // A non-first pass reuses qCalc and the lookups, so a first-pass setup must have run
            // before this method.
            HashSet<int> probSizeR = FastSetupReducing(initCalcList, optionalRepeaters, ref qCalc, false, ref dictOfOptionalRepeatersByPosition);

            // Copies the study's false marks back into repeater_MI_ToRun before counting the
            // repeaters that are on.
            SetUnusedRepsToFalse(dictOfOptionalRepeatersByPosition);

            int repUsedCount = getRepDictOnCount();

            // try and add some repeaters if we can
            if (probSizeR.Count > 0)
            {
                // see how many repeaters to turn on and which are recommended
                SetupOverLoadedAndUnAssignedLists();
                // Meter indexes used below as keys into repeater_MI_ToRun.
                List<int> repsRecomendedToAdd = GetRecomendedRepeatersFromServiceList(probSizeR.ToList());

                // No recommendation: returns with shouldAddReps true and a fitness from the lists
                // just refreshed.
                if (repsRecomendedToAdd.Count < 1)
                {
                    shouldAddReps = true;
                    fitness = AutoRepeaterPlacement.GetFitness(repUsedCount, unassignedPos.Count, overloadedPos.Count, totalityOfOverload);
                    return repUsedCount;
                }
                else  // otherwise turn on some repeaters and setup and run hopping again
                {
                    foreach (int pos in repsRecomendedToAdd)
                    {
                        repeater_MI_ToRun[pos] = true;
                    }

                    // Runs again with the same position dictionary, which already carries the
                    // false marks from the first run.
                    probSizeR = FastSetupReducing(initCalcList, optionalRepeaters, ref qCalc, false, ref dictOfOptionalRepeatersByPosition);
                    SetUnusedRepsToFalse(dictOfOptionalRepeatersByPosition);
                    repUsedCount = getRepDictOnCount();
                }
            }
            shouldAddReps = false;
            // The counts come from the getAllProblems call inside the last FastSetupReducing run.
            fitness = AutoRepeaterPlacement.GetFitness(repUsedCount, unassignedPos.Count, overloadedPos.Count, totalityOfOverload);
            return repUsedCount;

        }

        /// <summary>
        /// Same selection as TurnOnAValidSingleServiceRepeater: one random off entry is switched
        /// on, and nothing happens when none are off.
        /// </summary>
        internal void TurnOnASingleServiceRepeater()  // try to turn on a service repeater first
        {
            List<int> kqf = new List<int>();
            foreach (KeyValuePair<int, bool> val in repeater_MI_ToRun)
            {
                var stat = val.Value;
                if (!stat)
                {
                    kqf.Add(val.Key);
                }
            }

            if (kqf.Count > 0)
            {
                int jjk = aThreadSafeRandom.Next(99999) % kqf.Count;
                int repIDToRun = kqf[jjk];
                repeater_MI_ToRun[repIDToRun] = true;
            }
        }

        /// <summary>
        /// Builds a new quickCalcBR on every call, runs hopping and the minimizing study, and
        /// returns the non-optional unassigned meter indexes. repsToRemoveMI receives the meter
        /// indexes of the repeaters the study marked false.
        /// </summary>
        internal override List<int> SetupRapidCalc(List<PtResultI> calcList, List<PtResultI> theReps, ref quickCalc theQCalc, bool isFirstPass, out List<int> repsToRemoveMI)
        {

            // The transmitter index and label are read from qch on every call, not just the first
            // pass.
            this.txid = qch.theSelectedIndex;
            this.sectorName = qch.txPoints[txid].Label;

            repsToRemoveMI = new List<int>();
            Dictionary<int, PtResultI> allOptionalRepeaters = new Dictionary<int, PtResultI>();
            foreach (PtResultI res in theReps)
            {
                // Keyed by meter index, the same key used by repeater_MI_ToRun.
                allOptionalRepeaters[res.meterIndex] = res;  //  will use index, not position, because we do not want to waste time looking up position which is may not be used.			
            }


            // Sorts in place, so later passes that get the same list object see it already sorted.
            if (isFirstPass)
            {
                calcList.Sort();
            }

            // Callers pass the qCalc field by ref, so this assignment also replaces the field that
            // RunForwardHoppingUsingRepDictionary reads.
            theQCalc = new quickCalcBR(qch.txPoints.Count, txid, calcList, qch.Model, qch.propManQCH, qch.scaleableMeshControl, qch);

            if (isFirstPass)
            {
                // Built only on a first pass; later passes assume the new quickCalcBR keeps the
                // same point ordering.
                dictMeterIndexToPosition = quickCalcHolder.createDictMI_To_Position(theQCalc.pointList);
                dictPositionToMeterIndex = quickCalcHolder.createDictPosition_To_MI(theQCalc.pointList);
            }

            int position;
            // Every optional repeater with a known position starts as true, and the study below
            // may set entries to false.
            Dictionary<int, bool> dictOfOptionalRepeatersByPosition = new Dictionary<int, bool>();
            foreach (PtResultI res in theReps)
            {
                if (dictMeterIndexToPosition.TryGetValue(res.meterIndex, out position))
                {
                    dictOfOptionalRepeatersByPosition[position] = true;
                }
            }

            qch.InitTxLookups(txid, sectorName, calcList);
            RunForwardHoppingUsingRepDictionary(qch.waitOwner);

            theQCalc.RepeaterMinimizingLimitedStudy(qch.scaleableMeshControl, -1, ref dictOfOptionalRepeatersByPosition);

            foreach (KeyValuePair<int, bool> kv in dictOfOptionalRepeatersByPosition)
            {
                // The indexer would throw for a position without a meter index; these positions
                // come from dictMeterIndexToPosition, built from the same point list.
                if (!kv.Value) { repsToRemoveMI.Add(dictPositionToMeterIndex[kv.Key]); }
            }

            List<int> currentMissingMeterIndex = theQCalc.GetNonOptionalUnassignedIndexesByPosition(allOptionalRepeaters);
            theQCalc.SetupLoadFromParentIndex();

            return currentMissingMeterIndex;
        }

        /// <summary>
        /// Runs one hopping trial under repeater_MI_ToRun and returns the direct overloaded count.
        /// The first pass builds qCalc and lookups, and later passes reuse them.
        /// </summary>
        internal int FastSetup(List<PtResultI> calcList, List<PtResultI> theReps, ref quickCalc theQCalc, bool isFirstPass)
        {

            if (isFirstPass)
            {
                calcList.Sort();
                theQCalc = new quickCalcBR(qch.txPoints.Count, txid, calcList, qch.Model, qch.propManQCH, qch.scaleableMeshControl, qch);

                // Rebuilt only on a first pass, so later passes keep the first pass's set of
                // optional repeaters.
                allOptionalRepeatersXX = new Dictionary<int, PtResultI>();
                foreach (PtResultI res in theReps)
                {
                    allOptionalRepeatersXX[res.meterIndex] = res;
                    //  will use index, not position, because we do not want to waste time looking up position which is may not be used.			
                }
            }

            if (isFirstPass)
            {
                dictMeterIndexToPosition = quickCalcHolder.createDictMI_To_Position(theQCalc.pointList);
                dictPositionToMeterIndex = quickCalcHolder.createDictPosition_To_MI(theQCalc.pointList);
            }

            int position;


            // Local to this method and discarded after the study, so its false marks do not reach
            // repeater_MI_ToRun.
            Dictionary<int, bool> dictOfOptionalRepeatersByPosition = new Dictionary<int, bool>();
            foreach (PtResultI res in theReps)
            {
                if (dictMeterIndexToPosition.TryGetValue(res.meterIndex, out position))
                {
                    dictOfOptionalRepeatersByPosition[position] = true;
                }
            }

            // On a first pass, keeps PtResultI copies of the sorted list in calcListLookups.
            if (isFirstPass)
            {
                txid = qch.theSelectedIndex;
                sectorName = qch.txPoints[txid].Label;
                calcListLookups = new List<PtResultI>();
                qch.InitTxLookups(txid, sectorName, calcList);
                foreach (PtResultI res in calcList)
                {
                    calcListLookups.Add(new PtResultI(res));
                }
            }
            else
            {
                // Later passes rebuild the local calcList from copies of the saved entries.
                calcList = new List<PtResultI>();
                foreach (PtResultI res in calcListLookups)
                {
                    calcList.Add(new PtResultI(res));
                }
            }

            RunForwardHoppingUsingRepDictionary(qch.waitOwner);

            theQCalc.RepeaterMinimizingLimitedStudy(qch.scaleableMeshControl, -1, ref dictOfOptionalRepeatersByPosition);

            theQCalc.SetupLoadFromParentIndex();
            // This local hides the field, so the field keeps its previous value.
            int totalityOfOverload;
            int overloadedCount = ((quickCalcBR)theQCalc).GetDirectOverloadedCount(out totalityOfOverload);
            return overloadedCount;
        }

        /// <summary>
        /// Returns meter indexes for positions whose value equals state and skips positions with no
        /// meter index. For example, {12:false, 15:true} with state false gives only the meter
        /// index of position 12.
        /// </summary>
        internal List<int> GetRepeaterMIFromDict(Dictionary<int, bool> dictOfOptionalRepeatersByPosition, bool state)
        {  //return a list of meterID's

            List<int> repsToRemoveMI = new List<int>();
            int mi;
            foreach (KeyValuePair<int, bool> kv in dictOfOptionalRepeatersByPosition)
            {

                if (kv.Value == state)
                {
                    if (dictPositionToMeterIndex.TryGetValue(kv.Key, out mi))
                    {
                        repsToRemoveMI.Add(mi);
                    }
                }
            }
            return repsToRemoveMI;
        }

        /// <summary>
        /// Like FastSetup, but takes the position dictionary by ref so the study's false marks
        /// reach the caller. It computes loads while considering those marks and returns the
        /// problem set from getAllProblems, which also refreshes the position lists.
        /// </summary>
        internal HashSet<int> FastSetupReducing(List<PtResultI> calcList, List<PtResultI> theReps, ref quickCalc theQCalc, bool isFirstPass, ref Dictionary<int, bool> dictOfOptionalRepeatersByPosition)
        {
            if (isFirstPass)
            {
                calcList.Sort();
                theQCalc = new quickCalcBR(qch.txPoints.Count, txid, calcList, qch.Model, qch.propManQCH, qch.scaleableMeshControl, qch);

                allOptionalRepeatersXX = new Dictionary<int, PtResultI>();
                foreach (PtResultI res in theReps)
                {
                    allOptionalRepeatersXX[res.meterIndex] = res;
                    //  will use index, not position, because we do not want to waste time looking up position which is may not be used.			
                }
            }

            if (isFirstPass)
            {
                dictMeterIndexToPosition = quickCalcHolder.createDictMI_To_Position(theQCalc.pointList);
                dictPositionToMeterIndex = quickCalcHolder.createDictPosition_To_MI(theQCalc.pointList);
            }



            if (isFirstPass)
            {
                txid = qch.theSelectedIndex;
                sectorName = qch.txPoints[txid].Label;
                calcListLookups = new List<PtResultI>();
                qch.InitTxLookups(txid, sectorName, calcList);
                foreach (PtResultI res in calcList)
                {
                    calcListLookups.Add(new PtResultI(res));
                }
            }
            else
            {
                calcList = new List<PtResultI>();
                foreach (PtResultI res in calcListLookups)
                {
                    calcList.Add(new PtResultI(res));
                }
            }

            // Count of entries switched on, used only in the progress texts.
            int repWasteCount = Getrepeater_MI_ToRunCount(true);

            waitMessage = "fast reductions " + txid + " " + theTx.Label + " repC" + repWasteCount; 




            RunForwardHoppingUsingRepDictionary(qch.waitOwner);

            theQCalc.RepeaterMinimizingLimitedStudy(qch.scaleableMeshControl, -1, ref dictOfOptionalRepeatersByPosition);
            // Loads are derived with the optional repeaters' on/off marks taken into account,
            // unlike the plain SetupLoadFromParentIndex used in FastSetup.
            theQCalc.SetupLoadFromParentIndexConsideringOptionalRepeaters(dictOfOptionalRepeatersByPosition);

            String startMessage = "txid==" + txid + "  repsOn=" + repWasteCount;
            HashSet<int> allProblems = getAllProblems(startMessage);

            return allProblems;
        }

        /// <summary>
        /// Counts repeater_MI_ToRun entries whose value equals activity.
        /// </summary>
        private int getActiveOptionalCount(bool activity)
        {
            int count = 0;
            foreach (KeyValuePair<int, bool> val in repeater_MI_ToRun)
            {
                if (val.Value == activity) { count++; }
            }
            return count;
        }
        /// <summary>
        /// Lists the keys of repeater_MI_ToRun entries whose value equals activity.
        /// </summary>
        private List<int> getActiveOptionalrepeaterMI(bool activity)
        {
            List<int> repMiList = new List<int>();
            foreach (KeyValuePair<int, bool> val in repeater_MI_ToRun)
            {
                if (val.Value == activity) { repMiList.Add(val.Key); }
            }
            return repMiList;
        }

        /// <summary>
        /// Search that keeps a configuration only if it leaves as many missing meters as the all-on
        /// run but with fewer repeaters. It restores the best dictionary and returns the direct
        /// overloaded count computed on the restored state.
        /// </summary>
        internal override int SetupRapidCalcAndTryServiceCombinations()
        {
            Dictionary<int, bool> bestRepDictionary=null;

            InitialCalcListSetup();

            SetDictionaryState(false);
            // The off run builds qCalc and lookups; its missing meter indexes are stored in
            // origMissing.
            origMissing = SetupRapidCalc(initCalcList, optionalRepeaters, ref qCalc, true, out List<int> listz);
            SetDictionaryState(true);
            // The all-on missing count is the target that an accepted configuration must match.
            List<int> currentMissingMeterIndex = SetupRapidCalc(initCalcList, optionalRepeaters, ref qCalc, false, out listz);


            SetupMissingMeters();
            SetupServices();



            FindMaxHopServiceRepeaters();
            int nMaxHopServiceReps = TurnOnMaxHopServiceRepeaters();
            // Same minimum as in SetupServiceBaseCombinationsUsingSingleRepeaterAdds:
            // initialPercentBase percent of the dictionary size, using integer division.
            int minCount = (arp.initialPercentBase * repeater_MI_ToRun.Count / 100);
            if (nMaxHopServiceReps < minCount)
            {
                TurnOnMaxHopServiceRepeatersPercentageOfTotalAndRandomPercent(arp.initialPercentBase);
            }
            List<int> missingWithServiceReps = SetupRapidCalc(initCalcList, optionalRepeaters, ref qCalc, false, out listz);

            int repWasteCount = getRepDictOnCount();
            int probSize = missingWithServiceReps.Count;
            // If meters are still missing, switch on the recommended repeaters and rerun to get
            // the starting problem size.
            if (missingWithServiceReps.Count > 0)
            {
                List<int> repsRecomendedToAdd = GetRecomendedRepeatersFromServiceList(missingWithServiceReps);

                foreach (int meterIndex in repsRecomendedToAdd)
                {
                    repeater_MI_ToRun[meterIndex] = true;
                }

                repWasteCount = getRepDictOnCount();

                List<int> valuesLeft = SetupRapidCalc(initCalcList, optionalRepeaters, ref qCalc, false, out listz);
                probSize = valuesLeft.Count;
            }
            repWasteCount = getRepDictOnCount();

            bestRepDictionary = new Dictionary<int, bool>(repeater_MI_ToRun);

            int bestProbSize = probSize;
            int loopsCountSinceLastImpMin = 0;
            // Minimum iterations before the plain early stop: numberLoops 100 gives 25, and
            // numberLoops 40 gives 12.
            int minAttempts = Math.Max(12, arp.numberLoops / 4);
            for (int i = 0; i < arp.numberLoops; i++)
            {
                // ReplanReductionStep may change bestProbSize through the ref; its return is
                // compared against repWasteCount as the count of repeaters on.
                int repWasteNow = ReplanReductionStep(ref bestProbSize, i, repWasteCount);

                // Equal problem size to the all-on run plus fewer repeaters resets the miss
                // counter.
                if ((bestProbSize == currentMissingMeterIndex.Count) && (repWasteNow < repWasteCount))	// problem size matches the one with all repeaters on, but with fewer repeaters
                {
                    bestRepDictionary = new Dictionary<int, bool>(repeater_MI_ToRun);
                    repWasteCount = repWasteNow;
                    loopsCountSinceLastImpMin = 0;

                }
                else
                {
                    loopsCountSinceLastImpMin++;
                    if (arp.allowEarlyTermination)
                    {
                        // Example: with numberLoops 100, minAttempts is 25, so ten misses in a row
                        // at i = 26 end the loop.
                        if ((loopsCountSinceLastImpMin > 9) && (i > minAttempts)) { break; }
                        // After six misses, stop if the loops left exceed the repeaters on: i 40
                        // leaves 60, which is more than 30 repeaters and ends the loop.
                        if ((loopsCountSinceLastImpMin > 5) && (arp.runIndividualElimination))
                        {
                            int remainingLoopsRequrested = (arp.numberLoops - i);
                            if (remainingLoopsRequrested > repWasteCount) { break; }
                        }
                    }

                }
            }

            // A copy is restored so later changes to repeater_MI_ToRun do not alter
            // bestRepDictionary.
            repeater_MI_ToRun = new Dictionary<int, bool>(bestRepDictionary);
            SetRepeaterIDSOutFromrepeater_MI_ToRun();
            qCalc.SetupLoadFromParentIndex();

            int totalityOfOverload;
            return qCalc.GetDirectOverloadedCount(out totalityOfOverload);
        }
        private void DiagnosticStat(string label, ref quickCalc theQCalc)
        {

            int overloadedCount = ((quickCalcBR)theQCalc).GetOverloadedCountFromLoad(false);  // we do not want to base it on the number of it at this point, we want to know how many overloaded meters were turned off in the process
            int totalityOfOverload;
            int direceOverloadedCount = ((quickCalcBR)theQCalc).GetDirectOverloadedCount(out totalityOfOverload);  // we do not want to base it on the number of it at this point, we want to know how many overloaded meters were turned off in the process

            int numOfActiveReps = getActiveOptionalCount(true);
            int numOfInactiveReps = getActiveOptionalCount(false);
        }

        /// <summary>
        /// Lists the keys that are on; keys 4 and 9 on give " 4, 9,".
        /// </summary>
        private string DisplayRepeatersTurnedOnInRep_mi_to_run()
        {
            string ss = "";
            foreach (KeyValuePair<int, bool> kvp in repeater_MI_ToRun)
            {
                if (kvp.Value) { ss += " " + kvp.Key + ","; }
            }
            return ss;
        }
        

        /// <summary>
        /// Builds, for each candidate meter index, a chain made of its position followed by its
        /// parent chain up to HopLimit. The chain is kept only if the candidate has the base
        /// repeater type and every nonzero position on the chain has that same type.
        /// </summary>
        private List<List<int>> CreateChainList(List<int> repsCandidates)
        {
            List<List<int>> chains = new List<List<int>>();
            int hopLimit = qCalc.settings.HopLimit;
            int baseReperterType = qCalc.settings.theCapacityRouting.repeaterBaseID;
            foreach (int mi in repsCandidates)
            {
                bool okToRun = true;
                int positionChild;
                if (dictMeterIndexToPosition.TryGetValue(mi, out positionChild))
                {
                    // Position 0 is never a candidate, and it is also skipped inside chains and in
                    // the point loops elsewhere that start at 1.
                    if (positionChild == 0) { continue; }
                    List<int> chain = new List<int>();
                    chain.Add(positionChild);
                    List<int> parentChain = qCalc.getParentChain(positionChild, hopLimit);
                    chain.AddRange(parentChain);
                    int typeChild = qCalc.pointList[positionChild].meterTypeID;

                    if (typeChild != baseReperterType)
                    {
                        okToRun = false;
                    }
                    else
                    {
                        foreach (int positionX in chain)
                        {
                            if (positionX==0) { continue; }
                            int typeX = qCalc.pointList[positionX].meterTypeID;
                            if (typeChild != typeX)
                            {
                                okToRun = false;
                            }
                        }
                    }
                    if (okToRun)
                    {
                        chains.Add(chain);
                    }
                }
            }
            return chains;

        }
        /// <summary>
        /// Tries up to 99 times to switch on extra repeater chains, keeping a change only when the
        /// direct overloaded count drops. It returns at once when there is no run dictionary or
        /// nothing is directly overloaded.
        /// </summary>
        internal override void AddRepeatersToIncreaseCapacity()
        {
            if (repeater_MI_ToRun == null)
            {
                return;
            }
            if (initCalcList == null)
            {
                InitialCalcListSetup();
            }

            // preservest the status quo on what has been turned on or not on
            Dictionary<int, bool> backup = new Dictionary<int, bool>(repeater_MI_ToRun);


            int repeaterOriginalCount = Getrepeater_MI_ToRunCount(true);
            List<int> optRepOn = getActiveOptionalrepeaterMI(true);
            List<int> optRepOff = getActiveOptionalrepeaterMI(false);
            List<int> overpwered = new List<int>();

            // determine if we need to add repeaters
            int start = FastSetup(initCalcList, optionalRepeaters, ref qCalc, true);

            // This overload map is taken before the all-on run and is used for all 99 attempts
            // below.
            bool[] directOverLoadingArray = ((quickCalcBR)qCalc).GetDirectOverLoadingArray();
            int kmb = 0;
            for (int i = 0; i < directOverLoadingArray.Length; i++)
            {
                if (directOverLoadingArray[i]) { kmb++; }
            }

            if (kmb == 0) { return; }

            // All-on run followed by the capacity study, after which the dictionary is restored
            // from the backup.
            SetDictionaryState(true);
            FastSetup(initCalcList, optionalRepeaters, ref qCalc, false);

            qCalc.CapacityLimitedStudyWithBaseRepeaters(qCalc.settings, 50, -1);
            // put the repeater_mi_to_run back into the original state
            repeater_MI_ToRun = new Dictionary<int, bool>(backup);

            HashSet<int> RepeatersFailebyPos = new HashSet<int>();
            int repCounterNewIndex = 0;
            List<List<int>> badChainList = new List<List<int>>();

            int numChainsToAdd = getActiveOptionalrepeaterMI(false).Count / 3;
            int loopsSincePass = 0;
            // Fixed number of attempts; each attempt starts from backup, which changes only when
            // an attempt is accepted.
            for (int iter = 0; iter < 99; iter++)
            {
                optRepOff = getActiveOptionalrepeaterMI(false);
                List<List<int>> repsToTryChains = CreateChainList(optRepOff);
                repeater_MI_ToRun = new Dictionary<int, bool>(backup);
                SetRepeaterIDSOutFromrepeater_MI_ToRun();
                List<int> repsToTryMi = null;

                // Tries at most once per chain. Each empty result adds the last overloaded
                // position examined, returned through repCounterNewIndex, to the failed set so the
                // next call skips it.
                for (int i = repsToTryChains.Count, j = 0; j < i; j++)
                {
                    repsToTryMi = FindRepeatersThatServeOverlap(repsToTryChains, directOverLoadingArray, RepeatersFailebyPos, ref repCounterNewIndex, badChainList);
                    if ((repsToTryMi != null) && (repsToTryMi.Count > 0))
                    {
                        break;
                    }
                    RepeatersFailebyPos.Add(repCounterNewIndex);
                }
                if ((repsToTryMi == null) || (repsToTryMi.Count == 0))
                {
                    // After 50 rejections in a row, a random half of the off repeaters is tried
                    // instead of chains.
                    if (loopsSincePass > 49)
                    {
                        repsToTryMi = KeepPercent(50, optRepOff);
                    }
                    else
                    {
                        // One chain while loopsSincePass is 0–24, and two from 25 to 49.
                        numChainsToAdd = 1 + (loopsSincePass / 25);
                        List<int> chainPairs = GetRandomChainsNotInBadChainList(repsToTryChains, badChainList, numChainsToAdd);
                        repsToTryMi = GetMIFromPos(chainPairs);
                    }
                }

                foreach (int reps in repsToTryMi)
                {
                    // re_mi_to_run is keyed by meter index, not position
                    repeater_MI_ToRun[reps] = true;   //      this is the valid meter index of a repeater we should try to turn on
                }
                int stepsConsidered = FastSetup(initCalcList, optionalRepeaters, ref qCalc, false);
                qCalc.CapacityLimitedStudyWithBaseRepeaters(qCalc.settings, 50, -1);

                // Accepted only when the count strictly falls: start 14 and a new count of 11
                // gives 3, and 11 becomes the new start.
                int attemptEval = start - stepsConsidered;
                if (attemptEval <= 0)
                {
                    loopsSincePass++;
                    // Rejected combinations go into badChainList as positions and are not picked
                    // again until an acceptance clears both lists.
                    RepeatersFailebyPos.Add(repCounterNewIndex);
                    // put the repeater_mi_to_run back into the original state
                    repeater_MI_ToRun = new Dictionary<int, bool>(backup);
                    AddToBadList(ref badChainList, GetPosFromMI(repsToTryMi));
                }
                else
                {

                    loopsSincePass = 0;

                    // we've accepted the result and applied it to repeater_mi_to_run. Lets get a new base.
                    start = stepsConsidered;
                    repeaterOriginalCount = Getrepeater_MI_ToRunCount(true);
                    backup = new Dictionary<int, bool>(repeater_MI_ToRun);
                    SetRepeaterIDSOutFromrepeater_MI_ToRun();
                    RepeatersFailebyPos.Clear();
                    badChainList.Clear();
                }
                SetRepeaterIDSOutFromrepeater_MI_ToRun();
            }

            repeaterOriginalCount = Getrepeater_MI_ToRunCount(true);
        }

        /// <summary>
        /// Keeps each candidate independently when a draw from 0–99 is below pc; with pc 50 each is
        /// kept about half the time.
        /// </summary>
        private List<int> KeepPercent(int pc, List<int> repsCandidatesIN)
        {
            List<int> returnVal = new List<int>();
            foreach (int mi in repsCandidatesIN)
            {
                if (aThreadSafeRandom.Next(100) < pc)
                {
                    returnVal.Add(mi);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Swaps each slot with a random slot, so the result is always a permutation of 0..n-1.
        /// </summary>
        private int[] MakeRandomListofN(int n)
        {
            int[] ints = new int[n];
            for (int i = 0; i < n; i++)
            {
                ints[i] = i;
            }
            for (int i = 0; i < n; i++)
            {
                int pos = aThreadSafeRandom.Next(n);
                int other = ints[pos];
                ints[pos] = ints[i];
                ints[i] = other;
            }
            return ints;
        }


        /// <summary>
        /// Adds the list only if no bad list matches it element for element in the same order.
        /// </summary>
        internal void AddToBadList(ref List<List<int>> chainList, List<int> another)
        {
            bool has_it = isListInBadLists(another, chainList);
            if (!has_it)
            {
                chainList.Add(another);
            }

        }

        /// <summary>
        /// Returns the single chain unless it is bad. Otherwise it takes the first non-bad chain in
        /// shuffled order and merges it with the next non-bad one through MakeCleanCombo.
        /// </summary>
        private List<int> GetRandomChainPairNotInBadChainList(List<List<int>> chainList, List<List<int>> badChainList)
        {
            if (chainList.Count == 0)
            {
                return new List<int>();
            }
            if (chainList.Count == 1)
            {
                List<int> repsToAdd = chainList[0];
                bool has_it = isListInBadLists(repsToAdd, badChainList);
                if (has_it) { return new List<int>(); }
                return repsToAdd;
            }

            int[] randy = MakeRandomListofN(chainList.Count);
            int first = 0;
            List<int> firstList = new List<int>();
            List<int> secondList = null;
            for (int i = 0; i < randy.Length; i++)
            {
                firstList = chainList[randy[i]];
                bool has_it = isListInBadLists(firstList, badChainList);
                if (!has_it)
                {
                    first = i;
                    break;
                }
            }
            for (int j = first + 1; j < randy.Length; j++)
            {
                secondList = chainList[randy[j]];
                bool has_it = isListInBadLists(secondList, badChainList);
                if (!has_it)
                {
                    return MakeCleanCombo(firstList, secondList);
                }
            }
            return firstList;
        }

        /// <summary>
        /// Merges up to numberofChains non-bad chains taken in shuffled order. With a single chain
        /// it returns that list object itself, or an empty list if it is bad.
        /// </summary>
        private List<int> GetRandomChainsNotInBadChainList(List<List<int>> chainList, List<List<int>> badChainList,int numberofChains)
        {
            int chainsAdded = 0;
            List<int> repsToAdd = new List<int>();
            if (chainList.Count == 0)
            {
                return new List<int>();
            }
            if (chainList.Count == 1)
            {
                repsToAdd = chainList[0];
                bool has_it = isListInBadLists(repsToAdd, badChainList);
                if (has_it) { return new List<int>(); }
                return repsToAdd;
            }

            int[] randy = MakeRandomListofN(chainList.Count);
            List<int> chunk = new List<int>();
            for (int i = 0; i < randy.Length; i++)
            {
                chunk = chainList[randy[i]];
                bool has_it = isListInBadLists(chunk, badChainList);
                if (!has_it)
                {
                    // MakeCleanCombo appends into chunk itself, so the chain held in chainList is
                    // also extended and sorted.
                    repsToAdd = MakeCleanCombo(chunk, repsToAdd);
                    if (++chainsAdded >= numberofChains)
                    {
                        return repsToAdd;
                    }
                }
            }

            return repsToAdd;
        }


        /// <summary>
        /// Appends b into a in place, sorts a, and returns a new list without duplicates. For
        /// example, [2,8] and [2,5] make a = [2,2,5,8] and return [2,5,8].
        /// </summary>
        internal List<int> MakeCleanCombo(List<int> a, List<int> b)
        {
            a.AddRange(b);
            a.Sort();
            List<int> rd = new List<int>();
            foreach (int i in a)
            {
                if (!rd.Contains(i))
                {
                    rd.Add(i);
                }
            }
            return rd;
        }




        /// <summary>
        /// Translates meter indexes to positions in input order, skipping any that are unknown.
        /// </summary>
        private List<int> GetPosFromMI(List<int> miList)
        {
            List<int> returnVal = new List<int>();
            int pos;
            foreach (int mi in miList)
            {
                if (dictMeterIndexToPosition.TryGetValue(mi, out pos))
                {
                    returnVal.Add(pos);
                }
            }
            return returnVal;
        }
        /// <summary>
        /// Translates positions to meter indexes in input order, skipping any that are unknown.
        /// </summary>
        private List<int> GetMIFromPos(List<int> posList)
        {
            List<int> returnVal = new List<int>();
            int mi;
            foreach (int pos in posList)
            {
                if (dictPositionToMeterIndex.TryGetValue(pos, out mi))
                {
                    returnVal.Add(mi);
                }
            }
            return returnVal;
        }
        /// <summary>
        /// returns a list of possible services paired with the element repeater MI we should turn on
        /// </summary>
        internal List<int> FindRepeatersThatServeOverlap(List<List<int>> chainList, bool[] overLoads, HashSet<int> RepeatersFailebyPos, ref int repToTry, List<List<int>> badChainList)
        {
            // Picks the most loaded overloaded position not yet failed, then the chain node that
            // scores highest against it, and returns the meter indexes of a random non-bad chain
            // through that node. It returns null when no route node exists or every overloaded
            // position has failed.
            List<int> returnPair = new List<int>();
            // Chain positions that are not already in repeaterIDSOutPos are the candidate route
            // nodes.
            HashSet<int> routes = new HashSet<int>();
            foreach (List<int> ls in chainList)
            {
                foreach (int pos in ls)
                {
                    if (! repeaterIDSOutPos.Contains(pos))
                    {
                        routes.Add(pos);
                    }
                }
            }
            if (routes.Count == 0) { return null; }
            SortedDictionary<int, int> sortableOverloads = new SortedDictionary<int, int>();

            for (int i = 1; i < qCalc.pointList.Count; i++)
            {
                if (overLoads[i])
                {
                    // Load is stored negated so that an ascending sort puts the heaviest first.
                    sortableOverloads[i] = -qCalc.load[i];
                }
            }

            List<KeyValuePair<int, int>> myList = sortableOverloads.ToList();

            // For example, load 7 at position 3 and load 12 at position 9 give -7 and -12, so
            // position 9 comes first; List.Sort does not keep the order of equal loads.
            myList.Sort(
                delegate (KeyValuePair<int, int> x, KeyValuePair<int, int> y)
                {
                    return x.Value.CompareTo(y.Value);
                }
                );

            for (int i = 0; i < myList.Count; i++)
            {
                KeyValuePair<int, int> kvp = myList.ElementAt(i);
                int indy = kvp.Key;
                repToTry = indy;
                if (RepeatersFailebyPos.Contains(repToTry)) { continue; }
                List<int> children = new List<int>();
                for (int j = 1; j < qCalc.pointList.Count; j++)
                {
                    int parentI_Pos = qCalc.getParentIndex(j);
                    if (parentI_Pos == indy)
                    {
                        children.Add(j);
                    }
                }

                PtResultI tp = qCalc.pointList[indy];
                double maxD = qCalc.settings.Repeater2MeterHopMaxKM;
                // getD2km is compared against the square of Repeater2MeterHopMaxKM.
                double maxD2 = maxD * maxD;
                int[] scoreild = new int[routes.Count];
                List<int> routeList = routes.ToList();

                for (int j = 0; j < routes.Count; j++)
                {
                    // A route node scores 1 when it lies within range of the overloaded point and
                    // 0 otherwise.
                    if (PtResultI.getD2km(qCalc.pointList[routeList[j]], tp) < maxD2)
                    {
                        scoreild[j]++;
                    }
                }
                int max = scoreild.Max();
                // Ties go to the first route in set order, so if no node is in range the first
                // route is chosen.
                int index = scoreild.ToList().IndexOf(max);

                int routeNode = routes.ToList()[index];

                // May return an empty list when every chain through the node is bad; the caller
                // then tries again.
                List<int> rCandidates = getARandomRepeaterChain(chainList, routeNode, badChainList);
                foreach (int elm in rCandidates)
                {
                    returnPair.Add(qCalc.pointList[elm].meterIndex);
                }
                return returnPair;
            }
            return null;
        }

        private string displayPosListAsMI(quickCalc q, List<int> listx)
        {
            string ss = "";
            foreach (int p in listx)
            {
                ss += " " + q.pointList[p].meterIndex;
            }
            return ss;
        }

        /// <summary>
        /// Matches only lists of equal length with equal elements at each index, so [2,5] and [5,2]
        /// differ.
        /// </summary>
        private bool isListInBadLists(List<int> test, List<List<int>> badChainList)
        {
            int count = test.Count;
            foreach (List<int> ls in badChainList)
            {
                if (ls.Count == count)
                {
                    bool same = true;
                    for (int j = 0; j < count; j++)
                    {
                        int u1 = ls[j];
                        int u2 = test[j];

                        if (u1 != u2)
                        {
                            same = false;
                            break;
                        }
                    }
                    if (same)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sorts chainList in place by length and returns the shortest non-bad chain containing
        /// val.
        /// </summary>
        private List<int> getAShortRepeaterChain(List<List<int>> chainList, int val, List<List<int>> badChainList)
        {
            chainList.Sort(delegate (List<int> a, List<int> b) { return a.Count - b.Count; });

            foreach (List<int> ls in chainList)
            {
                foreach (int pos in ls)
                {
                    if (pos == val && (!isListInBadLists(ls, badChainList)))
                    {
                        return ls;
                    }
                }
            }
            return new List<int>();
        }

        /// <summary>
        /// Chooses uniformly among the non-bad chains that contain val, with a chain added once
        /// each time val occurs in it.
        /// </summary>
        private List<int> getARandomRepeaterChain(List<List<int>> chainList, int val, List<List<int>> badChainList)
        {
            List<List<int>> listz = new List<List<int>>();
            foreach (List<int> ls in chainList)
            {
                foreach (int pos in ls)
                {
                    if (pos == val && (!isListInBadLists(ls, badChainList)))
                    {
                        listz.Add(ls);
                    }
                }
            }

            if (listz.Count == 0) { return new List<int>(); }

            int randIndex = aThreadSafeRandom.Next(listz.Count);

            return listz[randIndex];


        }
        /// <summary>
        /// Positive values joined in descending order: {0,3,7} gives " 7 3".
        /// </summary>
        private string displayNonZeroRay(int[] listx)
        {
            List<int> ax = new List<int>();
            foreach (int p in listx)
            {
                if (p > 0)
                {
                    ax.Add(p);
                }
            }
            ax.Sort();
            ax.Reverse();
            string ss = "";
            foreach (int p in ax)
            {
                ss += " " + p;
            }
            return ss;
        }

        /// <summary>
        /// Resets the graph, then sorts points into three groups. Optional repeaters switched off
        /// get hops -3 and join neither list. Points already connected to this transmitter get hops
        /// 0 and are connected. All others are reset and unconnected. It then hops level by level
        /// up to HopLimit and returns the number of unconnected points left.
        /// </summary>
        internal override int RunForwardHoppingUsingRepDictionary(ALLATIA.Util.TaskOwner waitOwner)
        {
            qCalc.graphEdges = new Dictionary<PairInt, float>();
            qch.Model.updatePriorCalcExternal(qCalc.settings.HopMaxKM);

            qCalc.connected = new List<PtResultI>();
            qCalc.unConnected = new List<PtResultI>();

            int numSkipped = 0;
            for (int i = 1; i < qCalc.pointList.Count; i++)
            {
                qCalc.pointList[i].parentNodes = new List<int>();
                bool repeaterState = true;
                // Points absent from the dictionary are not optional repeaters and are always
                // processed.
                bool onFile = repeater_MI_ToRun.TryGetValue(qCalc.pointList[i].meterIndex, out repeaterState);
                bool repNotToBeTurnedOn = (onFile) && (!repeaterState);
                if (repNotToBeTurnedOn)
                {
                    numSkipped++;
                    qCalc.pointList[i].hops = -3;
                    continue;
                }

                if (qCalc.pointList[i].getTxIndex() == txid)
                {
                    // if RSSI is > -3333 then this receiver has already been calculated as connected to this txid
                    if (qCalc.pointList[i].RSSI > ReportPt.no_result_threshold)
                    {
                        qCalc.pointList[i].hops = 0;
                        qCalc.connected.Add(qCalc.pointList[i]);
                        continue;
                    }
                }
                // Clears any earlier result so the point is hopped again.
                qCalc.pointList[i].SetRSSI(-3333.33);
                qCalc.pointList[i].hops = -2;
                qCalc.unConnected.Add(qCalc.pointList[i]);
            }

            qCalc.connected = qCalc.getConnectable(qCalc.connected);

            for (int hop = 1; hop <= qCalc.settings.HopLimit; hop++)
            {
                bool hoppingDone = false;
                try
                {
                    hoppingDone = qCalc.HopStep(waitOwner, hop, qCalc.settings, false, 1);
                }
                catch (PathLossException e)
                {
                    waitOwner.SetCancellation();
                    e.HandleMessageIfDemo();
                }
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    break;
                }
                waitMessage = "Running hopping step " + hop + " for router index " + qCalc.txIndex;
                // For example, HopLimit 4 at hop 3 gives 75 percent.
                int progress = 100 * hop / qCalc.settings.HopLimit;
                waitOwner.SetProgressWithAugmentedText(progress, waitMessage);
                if (hoppingDone) { break; }
            }

            return qCalc.unConnected.Count;
        }

    }
}
