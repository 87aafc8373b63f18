using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMeshModel
{
    /// <summary>
    /// Plans one transmitter's repeater set: switches optional repeaters on and off in
    /// repeater_MI_ToRun, re-runs hop connectivity, and keeps the smallest set that leaves no more
    /// meters missing than with every candidate on.
    /// </summary>
    internal class RapidRecalc
    {
        internal bool baseRepeaterModality = false;
        internal string waitMessage = "happy";
        internal ThreadSafeRandom aThreadSafeRandom;

        internal AutoRepeaterPlacement arp;

        internal List<serviceSet> services;   //  lists of repeaters that can serve a particular problem meter position
        internal List<int> alwaysMissing; // the minimum possible -- with all candidates on.

        internal List<int> origMissing;
        internal HashSet<int> missingMeterSet_pos;  // total of all meters that fail to connect at least once
        internal HashSet<int> missingMetersAtMaxHop_pos; // a subset of missing meters that are at the hop limit -- some repeaters are required to be on.-- will be in all lists.; -- the origMissing might be cut down too if the hop limits are in use

        internal quickCalc qcInit;
        internal quickCalc qCalc;
        internal quickCalcHolder qch;
        internal
        List<PtResultI> optionalRepeaters;
        internal HashSet<int> repeaterPositions = new HashSet<int>();
        internal int txid;
        internal ALLATIA.Geo.LatLng.LatLongLabelPt theTx;
        internal ClosenessForRepeatersMeters theCFRM;
        internal List<PtResultI> initCalcList;
        /// <summary>
        /// Built once from qCalc.pointList in InitializeRapidCalc; meter index and list position
        /// are different keys, and the two dictionaries convert between them.
        /// </summary>
        internal Dictionary<int, int> dictMeterIndexToPosition;
        internal Dictionary<int, int> dictPositionToMeterIndex;
        /// <summary>
        /// Key is a repeater meter index, value is whether it runs. Meter indexes absent from this
        /// dictionary are never forced off by the hop runs.
        /// </summary>
        internal Dictionary<int, bool> repeater_MI_ToRun;

        internal HashSet<int> repeaterIDSOutPos = new HashSet<int>();
        internal HashSet<int> repeaterIDSOutMI = new HashSet<int>();
        internal HashSet<int> maxHopServiceRepeatersMi;
        internal List<int> testRepeaters = new List<int>();

        internal bool[] repeater_to_run; // meter.position === -1 will be used for the tx's
        internal List<int>[] neighborsCandidatePos; // meter.sorted neighbors
        internal List<int>[] neighborsConnectedPos; // meter.sorted neighbors as they become known
        private List<int> Connected = new List<int>();  // position list of meters that are connected
        private List<int> UnConnected = new List<int>();  // position list of meters that are not connected
        private Dictionary<int, bool> dictOfOptionalRepeatersByPositionOriginal;// moving this up a level since you always need it and its always the same -- as long as box does not change
        /// <summary>
        /// Indexed by pointList position and rebuilt from Connected before each hop step, so a
        /// neighbor lookup costs one array read.
        /// </summary>
        internal bool[] ConnectedNOW; // size = neighborsCandidatePos = count+1

        internal RapidRecalc(quickCalcHolder _qch)
        {
            this.qch = _qch;
            this.qcInit = qch.pureMeterQCalc;
            this.optionalRepeaters = qch.createCandidates;
            theTx = qch.getTxLatLongLabel(out txid);
            this.waitMessage = "running tx " + txid + " " + theTx.Label + " ";
            this.theCFRM = new ClosenessForRepeatersMeters(qcInit.model.scaleableMeshControl);
            this.arp = _qch.Model.scaleableMeshControl.theAutoRepeaterPlacement;
            this.aThreadSafeRandom = qch.theThreadSafeRandom;
        }

        private void RunWithRepeaterSetFromDict()
        {
            if (repeater_MI_ToRun is null)
                return;
        }



        internal static string displayList(List<int> listx)
        {
            string text = "";
            foreach (int val in listx)
                text += " " + val;
            return text;
        }

        /// <summary>
        /// Position 0 of pointList is skipped, matching the hop loops, which also start at 1; the
        /// optional repeaters are appended after the meters.
        /// </summary>
        internal void InitialCalcListSetup()
        {
            initCalcList = new List<PtResultI>();
            for (int i = 1; i < qcInit.pointList.Count; ++i)
            {
                int mt = qcInit.pointList[i].meterTypeID;
                initCalcList.Add(qcInit.pointList[i]);
            }

            foreach (PtResultI pt in optionalRepeaters)
                initCalcList.Add(pt);
        }
        internal void SetDictionaryState(bool state)  // note that sims will always use max_cost which is the same as always on mode
        {
            repeater_MI_ToRun = new Dictionary<int, bool>();
            foreach (PtResultI pt in optionalRepeaters)
                repeater_MI_ToRun[pt.meterIndex] = state;
        }

        internal void SetupRepeaterPositions()
        {
            repeaterPositions = new HashSet<int>();
            int mi2;
            foreach (PtResultI pt in optionalRepeaters)
                if (dictMeterIndexToPosition.TryGetValue(pt.meterIndex, out mi2))
                    repeaterPositions.Add(mi2);
        }

        /// <summary>
        /// Returns s unchanged when none of its repeaters is already running. Otherwise it returns
        /// a copy holding only the repeaters not yet running, so chosen repeaters are not counted
        /// again. If all of them are running, the copy is empty.
        /// </summary>
        private serviceSet getReducedRequirements(HashSet<int> repsAlreadyIn, serviceSet s)
        {
            foreach (int r in s.repeaterMI)
                    if (repsAlreadyIn.Contains(r))
                    {
                        serviceSet xx = new serviceSet(s.meterpos);
                        foreach (int rr in s.repeaterMI)
                            if (!repsAlreadyIn.Contains(rr))
                                xx.repeaterMI.Add(rr);
                        return xx;
                    }
            return s;            
        }

        /// <summary>
        /// Only services for the given missing positions are used, each reduced by the repeaters
        /// already switched on.
        /// </summary>
        private List<serviceSet> getActiveServices(List<int> funkymeters)
        {
            HashSet<int> runningRepeaters = new HashSet<int>();
            foreach (KeyValuePair<int,bool> kvp in repeater_MI_ToRun) // replace all repeaters with known values so you don't run duplicate services
                if (kvp.Value)
                    runningRepeaters.Add(kvp.Key);

            List<serviceSet> lister = new List<serviceSet>();
            foreach (serviceSet s in services)
                if (funkymeters.Contains(s.meterpos))
                {
                    serviceSet reduced = getReducedRequirements(runningRepeaters, s);
                    lister.Add(reduced);
                }
            return lister;
        }

        /// <summary>
        /// Groups the services by missing meter and takes one service per meter through
        /// getFromSmallest, which receives the shared random source. The union of their repeaters
        /// is returned. A meter with no service adds nothing. Positions in funkymeters must be
        /// distinct, or the lookup keeps only the last slot.
        /// </summary>
        internal List<int> GetRecomendedRepeatersFromServiceList(List<int> funkymeters)
        {
            int count = funkymeters.Count;
            List<serviceSet> lister = getActiveServices(funkymeters);
            ServiceGroup[] sa = new ServiceGroup[count];
            Dictionary<int, int> lookup = new Dictionary<int, int>();
            for (int i = 0; i < count; ++i)
            {
                sa[i] = new ServiceGroup(funkymeters[i]);
                lookup[funkymeters[i]] = i;
            }
            foreach (serviceSet s in lister)
            {
                // Every service in lister came from a position in funkymeters, so this lookup
                // always finds its key.
                int position = lookup[s.meterpos];
                sa[position].lister.Add(s);
            }

            HashSet<int> repsInUse = new HashSet<int>();
            for (int i = 0; i < count; ++i)
            {
                serviceSet ss = sa[i].getFromSmallest(aThreadSafeRandom);
                if (ss != null)
                    foreach (int k in ss.repeaterMI)
                        repsInUse.Add(k);
            }
            int xo = repsInUse.Count;
            return repsInUse.ToList<int>();
        }

        internal virtual void AddMissingPositionsToServices()
        {
            foreach (int position in origMissing)
                AddtoServices(position);
        }

        /// <summary>
        /// Builds services only on the first call. AddMissingPositionsToServices appends again on
        /// every reduction step, so the list grows and may hold duplicates.
        /// </summary>
        internal virtual void SetupServices() // this could be an issue.
        {
            if (services == null)
            {
                services = new List<serviceSet>();
                foreach (int position in origMissing)
                    AddtoServices(position);
            }
        }

        /// <summary>
        /// The candidates are the optional repeaters on the meter's parent chain, up to the hop
        /// limit, from the current qCalc state. A meter with no such repeater gets no service.
        /// </summary>
        internal void AddtoServices(int meterP)
        {
            List<int> candidates = new List<int>();
            List<int> chain = qCalc.getParentChain(meterP, qCalc.settings.HopLimit);
            int mi;
            foreach (int p in chain)
                if (repeaterPositions.Contains(p) && dictPositionToMeterIndex.TryGetValue(p, out mi))
                    candidates.Add(mi);
            if(candidates.Count >0)
                services.Add(new serviceSet(meterP, candidates));
        }

        /// <summary>
        /// Meters missing even with every candidate on cannot be repaired, so they are left out of
        /// the missing set.
        /// </summary>
        internal virtual void SetupMissingMeters()
        {
            SetupRepeaterPositions();
            missingMeterSet_pos = new HashSet<int>();
            missingMetersAtMaxHop_pos = new HashSet<int>();
            foreach (int p in origMissing)
                if(!alwaysMissing.Contains(p))
                    missingMeterSet_pos.Add(p);  // make sure that items that will always be missing are not included

            // Meters sitting exactly at the hop limit have no spare hop, so the repeaters on their
            // chains are treated as required later.
            foreach (int p in missingMeterSet_pos)
                if (qCalc.pointList[p].hops == qCalc.settings.HopLimit)
                    missingMetersAtMaxHop_pos.Add(p);
        }

        /// <summary>
        /// Tests the running repeaters one at a time, farthest first. A repeater stays off when
        /// switching it off costs at most minToKeep extra missing meters; that cost is added to the
        /// running count. For example, with minCount 5 and minToKeep 2: 7 missing turns it off and
        /// minCount becomes 7, while 8 missing turns it back on.
        /// </summary>
        internal int TestEachRepeater(int mininCount, int minToKeep)
        {
            int minCount = mininCount;
            SetupActiveTestRepeatersFarthestFirst();
            int currentRepeater = 0;

            int to = testRepeaters.Count;
            foreach (int mi in testRepeaters)
            {
                ++currentRepeater;
                waitMessage = " For tx " + txid + " " + theTx.Label + " " + "elimination test for " + currentRepeater + " of " + to;
                repeater_MI_ToRun[mi] = false;
                int missingNow = RunForwardHoppingUsingNeighbors(qch.waitOwner); // this can own the wait since it does not show a percentage
                int diff = missingNow - minCount;
                if (diff > minToKeep)
                    repeater_MI_ToRun[mi] = true;
                else
                    minCount += diff;
            }
            return minCount;
        }

        private void SetupActiveTestRepeatersFarthestFirst()
        {
            testRepeaters = new List<int>();
            // Sorts farthest first. The distance difference is scaled by 1000 before truncation to
            // int, so distances closer than 0.001 km compare as equal. This also reorders
            // optionalRepeaters for every later index-based use.
            optionalRepeaters.Sort((a,b) => (int)(1000*(b.getDistance2KM()-a.getDistance2KM())));
            List<int> outList = new List<int>();
            bool runThatRep;
            foreach (PtResultI pt in optionalRepeaters)
            {
                runThatRep = false;
                if ( repeater_MI_ToRun.TryGetValue(pt.meterIndex, out runThatRep))
                    if ( runThatRep )
                        testRepeaters.Add(pt.meterIndex);
            }
        }

        /// <summary>
        /// One search step. It randomly drops a percentage of the running repeaters, recomputes,
        /// switches off the repeaters the study marks unneeded, then adds service repeaters for any
        /// meters still missing and recomputes once more. Returns the number of repeaters on;
        /// missingM receives the missing count.
        /// </summary>
        internal virtual int ReplanReductionStep(ref int missingM, int tim, int NumRepForDisplay) // counts down when repeaters are killed off
        {
            // Services are extended from origMissing, which comes from the run with every repeater
            // off.
            AddMissingPositionsToServices();

            List<PtResult> repsToRemove = new List<PtResult>();
            TurnOffServiceRepeatersbyPercent(arp.pathDiscoveryPercent);
            this.waitMessage = "step " + tim + " rep count " + NumRepForDisplay + " for tx " + txid + " " + theTx.Label + " ";
            List<int> repsToRemoveMI;
            List<int> missingMeters = RunRapidCalc(ref qCalc, out repsToRemoveMI);
            missingM = missingMeters.Count;
            int countRepsCut = 0;
            bool on;
            // Only repeaters currently on are counted as cut, so repeaters already off do not
            // inflate countRepsCut.
            foreach (int f in repsToRemoveMI)
                if (repeater_MI_ToRun.TryGetValue(f, out on))
                    if( on)
                    {
                        ++countRepsCut;
                        repeater_MI_ToRun[f] = false;
                    }
            int NumRepID = getRepDictOnCount();
            List<int> newRepsAdded;
            if(missingMeters.Count > 0)
            {
                newRepsAdded = GetRecomendedRepeatersFromServiceList(missingMeters);// send the problem here  -- do not send all problem values
                foreach (int r in newRepsAdded)
                    repeater_MI_ToRun[r] = true;
                List<int> missingMeters2 = RunRapidCalc(ref qCalc, out repsToRemoveMI);
                missingM = missingMeters2.Count;
                // Unlike the first pass, this writes false without a TryGetValue, which can add
                // keys that were not in the dictionary.
                foreach (int f in repsToRemoveMI)
                    repeater_MI_ToRun[f] = false;
                NumRepID = getRepDictOnCount();
            }
            return NumRepID;
        }

        /// <summary>
        /// Full search. First run with all repeaters off gives origMissing, then all on gives
        /// alwaysMissing. Required max-hop repeaters plus a random share are switched on, any gaps
        /// are repaired, and reduction steps are looped. A state is kept only when it reaches
        /// alwaysMissing and uses fewer repeaters.
        /// </summary>
        internal virtual int SetupRapidCalcAndTryServiceCombinations()
        {
            Dictionary<int, bool> best = null;
            // The order matters: the all-off run must come first so that origMissing lists every
            // meter that any repeater could help.
            SetDictionaryState(false); // start with nothing running
            List<int> repsToRemoveMI;
            origMissing = RunRapidCalc(ref qCalc, out repsToRemoveMI);

            SetDictionaryState(true); // turn everything to ON
            alwaysMissing = RunRapidCalc(ref qCalc, out repsToRemoveMI);

            SetupMissingMeters();
            SetupServices();
            FindMaxHopServiceRepeaters();

            TurnOnMaxHopServiceRepeatersPercentageOfTotalAndRandomPercent(this.arp.initialPercent);

            List<int> missingMeters = RunRapidCalc(ref qCalc, out repsToRemoveMI);
            int NumRepID = getRepDictOnCount();
            int missingM = missingMeters.Count;
            if (missingMeters.Count > 0)
            {
                List<int> newRepsAddedMI = GetRecomendedRepeatersFromServiceList(missingMeters); // send the problem here  -- do not send all problem values
                foreach (int r in newRepsAddedMI)
                    repeater_MI_ToRun[r] = true;
                NumRepID = getRepDictOnCount();

                List<int> missingMeters2 = RunRapidCalc(ref qCalc, out repsToRemoveMI);
                missingM = missingMeters2.Count;
            }
            NumRepID = getRepDictOnCount();
            best = new Dictionary<int, bool>(repeater_MI_ToRun);
            int bestCount = missingM;
            int stepcount = 0;
            // At least 12 iterations must pass before the stall exit, so small loop counts are not
            // cut short. For example, 100 loops gives 25.
            int xPointtoEarlyTerminate = Math.Max(12, arp.numberLoops/4);  // if dump, never exit, if exit too early you don't get the neighbor effect

            for (int iterationcount = 0; iterationcount < arp.numberLoops; iterationcount++)  // number of global loop passes to make
            {
                int newCount = ReplanReductionStep(ref bestCount, iterationcount, NumRepID);

                if (bestCount == alwaysMissing.Count && newCount < NumRepID)
                {  // this means that we can optimize so far
                    best = new Dictionary<int, bool>(repeater_MI_ToRun);
                    NumRepID = newCount;
                    stepcount = 0;
                }
                else
                {
                    ++stepcount;
                    if (arp.allowEarlyTermination)
                    {
                        //    //  still some room to search, but seems to give up too early, check 'em out and see
                        if (stepcount > 15 && (iterationcount > xPointtoEarlyTerminate))  
                            break;
                        if (stepcount > 9 && arp.runIndividualElimination)
                        {
                            // this means we are going to give up without running the individual elimination study 
                            int stepsLeft = arp.numberLoops - iterationcount;
                            // When more loops remain than repeaters are on, the search stops so
                            // the individual elimination test can run instead.
                            if (stepsLeft > NumRepID) // we know that we made some progress here in the count,  so give up if cant find a speedup.
                                break;
                        }
                    }
                }
            }
            // The best state is restored before elimination, because the last steps may have left
            // a worse one.
            repeater_MI_ToRun = new Dictionary<int, bool>(best);
            int countTestRepeaters = 0;
            if(arp.runIndividualElimination && !this.baseRepeaterModality)
                countTestRepeaters = TestEachRepeater(alwaysMissing.Count, arp.minMetersToKeepARepeater);
            SetRepeaterIDSOutFromrepeater_MI_ToRun();
            return countTestRepeaters;
        }

        internal void SetRepeaterIDSOutFromrepeater_MI_ToRun()
        {
            repeaterIDSOutMI = new HashSet<int>();
            repeaterIDSOutPos = new HashSet<int>();
            int position;
            foreach (KeyValuePair<int,bool> kvp in repeater_MI_ToRun)
                if (kvp.Value) // this repeater is used
                {
                    repeaterIDSOutMI.Add(kvp.Key);
                    if (dictMeterIndexToPosition.TryGetValue(kvp.Key, out position))
                        repeaterIDSOutPos.Add(position);
                }
        }

        internal int getRepDictOnCount()
        {
            int NumRepID = 0;
            foreach (bool ok in repeater_MI_ToRun.Values)
                if (ok)
                    ++NumRepID;
            return NumRepID;
        }

        /// <summary>
        /// Collects, as meter indexes, the optional repeaters on the parent chains of the meters at
        /// the hop limit.
        /// </summary>
        internal virtual void FindMaxHopServiceRepeaters()
        {
            maxHopServiceRepeatersMi = new HashSet<int>();
            int position;
            foreach (int mi in missingMetersAtMaxHop_pos)
            {
                List<int> chain = qCalc.getParentChain(mi, qCalc.settings.HopLimit);
                foreach (int p in chain)
                    if (repeaterPositions.Contains(p))
                        if (dictPositionToMeterIndex.TryGetValue(p, out position))
                            maxHopServiceRepeatersMi.Add(position);
            }
        }
        /// <summary>
        /// Resets every repeater to off first, so only the max-hop service repeaters end up on.
        /// </summary>
        internal int TurnOnMaxHopServiceRepeaters()
        {
            int count = 0;
            SetDictionaryState(false);
            foreach (int mi in maxHopServiceRepeatersMi)
            {
                repeater_MI_ToRun[mi] = true;
                ++count;
            }
            return count;
        }

        /// <summary>
        /// Each running repeater is switched off with probability ErrorPC percent. A new dictionary
        /// replaces the old one, since the loop cannot modify the dictionary it enumerates.
        /// </summary>
        internal int TurnOffServiceRepeatersbyPercent(int ErrorPC)
        {
            int count = 0;
            Dictionary<int, bool> next = new Dictionary<int, bool>();
            bool r;
            foreach (KeyValuePair<int,bool> kvp in repeater_MI_ToRun)
            {
                r = kvp.Value;
                if (r && aThreadSafeRandom.Next(100) < ErrorPC)
                {
                    r = false; // meter is on, roll a random number,  if it falls in the top percent range, turn the meter off
                    ++count;
                }
                next[kvp.Key] = r;
            }
            repeater_MI_ToRun = next;
            return count;
        }
        internal int Getrepeater_MI_ToRunCount(bool state) // true to count true, false to count false
        {
            int count = 0;
            foreach (KeyValuePair<int,bool> kvp in repeater_MI_ToRun)
                if (kvp.Value == state)
                    ++count;
            return count;
        }

        internal void TurnOffSingleServiceRepeater()
        {
            List<int> candidates = new List<int>();
            foreach (KeyValuePair<int,bool> kvp in repeater_MI_ToRun)
            {
                bool r = kvp.Value;
                if ( r)
                    candidates.Add(kvp.Key);
            }
            if (candidates.Count > 0)
            {
                // The modulo keeps z within the list. Because 99999 is not a multiple of every
                // count, the choice is slightly uneven.
                int z = aThreadSafeRandom.Next(99999)%candidates.Count;
                repeater_MI_ToRun[candidates[z]] = false; // kill it off
                return;
            }
        }

        /// <summary>
        /// Target = percent × candidate count / 100, using integer math: for example, 30 × 47 / 100
        /// = 14. Required repeaters count toward the target. At most 1000 random draws are made, so
        /// the target may be missed.
        /// </summary>
        internal void TurnOnMaxHopServiceRepeatersPercentageOfTotalAndRandomPercent(int intialPercentON)
        {
            SetDictionaryState(false);
            int repToTurnOn= intialPercentON*repeater_MI_ToRun.Count/100;
            if (maxHopServiceRepeatersMi != null)
            {
                foreach (int mi in maxHopServiceRepeatersMi)
                    repeater_MI_ToRun[mi] = true;
                repToTurnOn -=maxHopServiceRepeatersMi.Count;
            }
            int cc = optionalRepeaters.Count;
            for (int lp = 1000; repToTurnOn > 0 && lp > 0; )
            {
                // Random.Next(cc-1) never returns cc-1, so the last repeater in optionalRepeaters
                // is never picked here.
                int rr = aThreadSafeRandom.Next(cc-1);
                --lp;
                int mi = optionalRepeaters[rr].meterIndex;
                if (repeater_MI_ToRun[mi] == false)
                {
                    repeater_MI_ToRun[mi] = true;
                    --repToTurnOn;
                }
            }
            // Runs when the required repeaters alone exceed the target. It has no draw limit and
            // switches repeaters off at random, including required ones, until the count fits.
            for (;repToTurnOn < 0; ) // after we have done our best to turn them on, turn random ones back off until the count fits
            {
                int rr = aThreadSafeRandom.Next(cc);
                int mi = optionalRepeaters[rr].meterIndex;
                if (repeater_MI_ToRun[mi] )
                {
                    repeater_MI_ToRun[mi] = false;
                    ++repToTurnOn;
                }
            }
        }

        private int getOverlapWithMissingSet(List<int> missingMeters)
        {
            int errCount = 0;
            foreach (int m in missingMeters)
                if (missingMeterSet_pos.Contains(m))
                    ++errCount;
            return errCount;
        }

        internal Dictionary<int, bool> SetupDictOfOptionalRepeatersByPosition(List<PtResultI> theReps)
        {
            int position;
            Dictionary<int, bool> outdict = new Dictionary<int, bool>();
            foreach (PtResultI pt in theReps)
                if (dictMeterIndexToPosition.TryGetValue(pt.meterIndex, out position))
                    outdict[position] = true;
            return outdict;
        }

        internal virtual List<int> SetupRapidCalc(List<PtResultI> calcList, List<PtResultI> theReps, ref quickCalc theQCalc, bool isFirstPass, out List<int> repsToRemoveMI)
        {
            repsToRemoveMI = new List<int>();
            return new List<int>();
        }

        private void SetupConnectedNow()
        {
            int xCount = qCalc.pointList.Count;
            this.ConnectedNOW = new bool[xCount];
            foreach (int k in this.Connected)
                this.ConnectedNOW[k] = true;
        }

        /// <summary>
        /// Builds, for each point that is not yet linked (hops == -1), a list of close neighbors
        /// sorted by distance. Two such points are paired once, symmetrically; already-linked
        /// points are added one way only, as possible parents. Other points get empty lists.
        /// </summary>
        private void SetupNeighborLists()
        {
            int xCount = qCalc.pointList.Count;
            List<PtResultI> xputList = qCalc.pointList;
            this.repeater_to_run = new bool[xCount];// no need to set the values, will be defaulted false
            this.neighborsCandidatePos = new List<int>[xCount];
            this.neighborsConnectedPos = new List<int>[xCount];
            List<idVal>[] catalog = new List<idVal>[xCount];
            for(int i = 0; i < xCount; ++i)
            {
                this.neighborsCandidatePos[i] = new List<int>();
                this.neighborsConnectedPos[i] = new List<int>();
                catalog[i] = new List<idVal>();
            }
            List<int> allCandidates = new List<int>();
            List<int> allConnectedNow = new List<int>();
            for (int i = 1; i < xCount; ++i) // see if we can sort these lists so that the actual neighbor situation can be determined by what we need 
                if (xputList[i].hops == -1) 
                    allCandidates.Add(i);
                else 
                    allConnectedNow.Add(i);

            ClosenessForRepeatersMeters localCFRM = new ClosenessForRepeatersMeters(qch.scaleableMeshControl);
            double xx, yy;
            foreach (int k1 in allCandidates) // all of these are candidates/not connected
            {
                foreach (int k2 in allCandidates) // this will not be connected unless the repeater positions are set -- so does not consider them as neighbors unless they are
                {
                    // Stopping at k1 means each unordered pair is tested once; both directions are
                    // added below.
                    if (k2 == k1) // do not examine yourself, or examine items further in the list
                        break;
                    if (localCFRM.IsCloseEnough(xputList[k1], xputList[k2], out xx))
                    {
                        catalog[k1].Add(new idVal(k2, xx));
                        catalog[k2].Add(new idVal(k1, xx));
                    }
                }
                foreach (int k2 in allConnectedNow) // use closest to meter approach since you know that these are the putative binders 
                {
                    if (localCFRM.IsCloseEnough(xputList[k1], xputList[k2], out yy))
                        catalog[k1].Add(new idVal(k2, yy));
                }
            }
            int sumofnb = 0;
            foreach (int k1 in allCandidates) // now that we have all of the potential neighbors back, sort by distance
            {
                sumofnb += catalog[k1].Count;
                // The distance difference is scaled by 9999 and then truncated to int, so
                // near-equal distances compare as equal.
                catalog[k1].Sort((idVal a, idVal b) => (int) (9999*(a.val - b.val)));  // this closeness function allows for null, because there may not be a real distance
                foreach (idVal v in catalog[k1])
                    neighborsCandidatePos[k1].Add(v.id);
            }
            double avgNieghbors = sumofnb * 1.0 / allCandidates.Count;
            return;
        }

        internal void InitializeRapidCalc(bool isFirstPass)
        {
            int selectedIndex = qch.theSelectedIndex;
            string theTxLabel = qch.txPoints[selectedIndex].Label;

            if (qch.Model.scaleableMeshControl.RespectBaseRepeaterLogic)
                qCalc = new quickCalcBR(qch.txPoints.Count, selectedIndex, initCalcList, qch.Model, qch.propManQCH, qch.scaleableMeshControl, qch);
            else
                qCalc = new quickCalc(qch.txPoints.Count, selectedIndex, initCalcList, qch.Model, qch.propManQCH, qch.scaleableMeshControl, qch);
            if (dictMeterIndexToPosition == null || dictPositionToMeterIndex == null)
            {
                dictMeterIndexToPosition = quickCalcHolder.createDictMI_To_Position(qCalc.pointList);
                dictPositionToMeterIndex = quickCalcHolder.createDictPosition_To_MI(qCalc.pointList);
            }
            dictOfOptionalRepeatersByPositionOriginal = SetupDictOfOptionalRepeatersByPosition(optionalRepeaters);
            qch.InitTxLookups(selectedIndex, theTxLabel, initCalcList);
            SetupNeighborLists();
        }
        
        /// <summary>
        /// Runs the neighbor-list hopping, then the minimizing study on a copy of the original
        /// by-position repeater map. Repeaters the study sets false are returned as removable meter
        /// indexes. The return value is the list of unassigned non-optional positions.
        /// </summary>
        internal virtual List<int> RunRapidCalc(ref quickCalc theQCalc, out List<int> repsToRemoveMI)
        {
            Dictionary<int, bool> dictNewRepeaterStateByPosition = new Dictionary<int, bool>(dictOfOptionalRepeatersByPositionOriginal);
            Dictionary<int, PtResultI> PtResultByMeterIndex = new Dictionary<int, PtResultI>();
            foreach (PtResultI pt in optionalRepeaters)
                PtResultByMeterIndex[pt.meterIndex] = pt;
            repsToRemoveMI = new List<int>();
            //  we have a dictionary to run states of repeaters.   the dictionary is too general,  we need to translate the first calc, and later update the meterPositions

            int missingMeters = RunForwardHoppingUsingNeighbors(qch.waitOwner);
            theQCalc.RepeaterMinimizingLimitedStudy(qch.scaleableMeshControl, -1, ref dictNewRepeaterStateByPosition);
            foreach (KeyValuePair<int, bool> kvp in dictNewRepeaterStateByPosition)
                if (!kvp.Value)
                    repsToRemoveMI.Add(dictPositionToMeterIndex[kvp.Key]);
            return theQCalc.GetNonOptionalUnassignedIndexesByPosition(PtResultByMeterIndex);
        }

        private static string ReportOn(Dictionary<int,bool> dict)
        {
            string v = "count=" + dict.Count;
            int countOn = 0;
            foreach (bool ok in dict.Values)
                if (ok)
                    ++countOn;
            return v + " numberOn=" + countOn;
        }

        
        internal virtual void AddRepeatersToIncreaseCapacity()
        {
        }
        /// <summary>
        /// Older hopping path that runs on qCalc's own lists and HopStep. Unlike the neighbor
        /// version, it also stops when waitOwner is cancelled after a step.
        /// </summary>
        internal virtual int RunForwardHoppingUsingRepDictionary(TaskOwner waitOwner)  // receives a quickcalc node to load, a hop limit to run to, and a graph to fill with  pointresults
        {
            qCalc.graphEdges = new Dictionary<PairInt, float>();
            qch.Model.updatePriorCalcExternal(qCalc.settings.HopMaxKM);

            //从tx开始，然后到other
            qCalc.connected = new List<PtResultI>();
            qCalc.unConnected = new List<PtResultI>();
            //reset everyone
            int numRepIn;
            numRepIn = 0;
            for (int i = 1; i < qCalc.pointList.Count; i++)
            {
                qCalc.pointList[i].parentNodes = new List<int>();
                bool on = true;
                bool any = repeater_MI_ToRun.TryGetValue(qCalc.pointList[i].meterIndex, out on); // by being pure we get the behavior of all the non-existent repeaters left off the list getting set to off indirectly

                if (any && !on)  // note that the byPosition dictionary should not have any missing items that 
                {
                    ++numRepIn;
                    // A hops value of -3 takes a switched-off repeater out of the hop search; -2
                    // marks a point that must not reach the transmitter.
                    qCalc.pointList[i].hops = -3; // turn off the repeaters by making them other types than -1:
                }

                else if (qCalc.pointList[i].getTxIndex() == txid && qCalc.pointList[i].RSSI > -3333)
                {//only connect to tx to initial node,  the RSSI > -ZZZ is so that the node does not connect to an item that has really low signal but is marked as good.
                    qCalc.pointList[i].hops = 0;
                    qCalc.connected.Add(qCalc.pointList[i]);
                }
                else
                {
                    // The RSSI is pinned at the sentinel, so the RSSI > -3333 test above cannot
                    // accept this point on a later run.
                    qCalc.pointList[i].SetRSSI(-3333.33);
                    qCalc.pointList[i].hops = -2;  // this is a poiint that does not know about the transmitter and should not be allowed to do so
                    qCalc.unConnected.Add(qCalc.pointList[i]);
                }
            }
            qCalc.connected = qCalc.getConnectable(qCalc.connected);
            for (int i = 1; i <= qCalc.settings.HopLimit; i++)
            {
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    break;  // no need to go further
                }

                // Integer progress: hop 2 of 5 gives 40.
                int progress = (int)(100 * i / qCalc.settings.HopLimit);
                waitOwner.SetProgressWithAugmentedText(progress, this.waitMessage);

                bool hopstop = false;
                try
                {
                    hopstop = qCalc.HopStep(waitOwner, i, qCalc.settings, false, 1);
                }
                catch (PathLossException e)
                {
                    waitOwner.SetCancellation();

                    e.HandleMessageIfDemo();
                }

                if (waitOwner.IsCancelled() || hopstop)
                    break;
            }
            return qCalc.unConnected.Count;
        }

        /// <summary>
        /// Same reset as the dictionary version, but it hops with the cached neighbor lists and
        /// position indexes instead. Returns how many positions are still unconnected.
        /// </summary>
        internal virtual int RunForwardHoppingUsingNeighbors(TaskOwner waitOwner)  // receives a quickcalc node to load, a hop limit to run to, and a graph to fill with  pointresults
        {
            qch.Model.updatePriorCalcExternal(qCalc.settings.HopMaxKM);

            //从tx开始，然后到other
            Connected = new List<int>();
            UnConnected = new List<int>();

            //reset everyone
            for (int i = 1; i < qCalc.pointList.Count; i++)
            {
                qCalc.pointList[i].parentNodes = new List<int>();
                bool on = true;
                bool any = repeater_MI_ToRun.TryGetValue(qCalc.pointList[i].meterIndex, out on); // by being pure we get the behavior of all the non-existent repeaters left off the list getting set to off indirectly unless there are some that are honoring the base repeater modality

                if (any && !on)  // note that the byPosition dictionary should not have any missing items that 
                    qCalc.pointList[i].hops = -3; // turn off the repeaters by making them other types than -1:
                else if (qCalc.pointList[i].getTxIndex() == txid && qCalc.pointList[i].RSSI > -3333)
                {//only connect to tx to initial node,  the RSSI > -ZZZ is so that the node does not connect to an item that has really low signal but is marked as good.
                    qCalc.pointList[i].hops = 0;
                    Connected.Add(i);
                }
                else
                {
                    qCalc.pointList[i].SetRSSI(-3333.33);
                    qCalc.pointList[i].hops = -2;  // this is a poiint that does not know about the transmitter and should not be allowed to do so
                    UnConnected.Add(i);
                }
            }
            Connected = getConnectable(qCalc, Connected);
            for (int i = 1; i <= qCalc.settings.HopLimit; i++)
            {
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    break;  // no need to go further
                }

                int progress = (int)(100 * i / qCalc.settings.HopLimit);
                waitOwner.SetProgressWithAugmentedText(progress, this.waitMessage);

                bool hopstop = false;
                try
                {
                    hopstop = HopStepUsingNeighborLists(waitOwner, i, qCalc);
                }
                catch (PathLossException e)
                {
                    waitOwner.SetCancellation();

                    e.HandleMessageIfDemo();
                }

                // A cancellation raised by a path-loss error is checked at the top of the next
                // iteration, not here.
                if (hopstop)
                    break;
            }
            return UnConnected.Count;
        }



        /// <summary>
        /// One hop generation. Each unconnected point first tries neighbors already known to link
        /// it, then untested candidates in distance order, stopping at the first success.
        /// Candidates that were tried are removed from the candidate list, so they are never
        /// retested in later steps or calls. Returns true when nothing is left unconnected or no
        /// new point connected.
        /// </summary>
        internal bool HopStepUsingNeighborLists(TaskOwner taskOwner, int gen, quickCalc qcalc)
        {
            //how far out to go
            LargeScaleMeshControls settings = qcalc.settings;
            int crossEdgeCount = settings.CrossEdgeCount;
            bool limitEdges = settings.limitEdges;
            bool limitSidewaysEdges = settings.limitSidewaysEdges;
            //the actual distance to go to be able to talk
            ClosenessForRepeatersMeters cfrm = new ClosenessForRepeatersMeters(settings);

            //new connected after this round
            List<int> NConnectedN = new List<int>();
            List<int> NUConnectedN = new List<int>();

            SetupConnectedNow();

            foreach (int k in UnConnected) // look at the potential meters from the top of the list to the bottom.
            {
                PtResultI targetpt = qcalc.pointList[k];
                bool notConnectedYet = true;

                foreach (int nb in neighborsConnectedPos[k])
                    if (this.ConnectedNOW[nb])
                    {
                        targetpt.parentNodes.Add(nb);
                        targetpt.hops = gen;
                        NConnectedN.Add(k);
                        notConnectedYet = false;
                        break;
                    }
                if (notConnectedYet)
                {
                    List<int> toBeConnected = new List<int>();
                    foreach (int nb in neighborsCandidatePos[k])
                        if (ConnectedNOW[nb])
                        {
                            double margin = double.MinValue;
                            PtResultI oldptpt = qcalc.pointList[nb];
                            // Added before the margin test, so a candidate that fails is dropped
                            // as well.
                            toBeConnected.Add(nb);
                            if (qcalc.propManQC.getMarginAndSignal(oldptpt, targetpt, out margin, qcalc.txIndex))
                            {
                                targetpt.parentNodes.Add(nb);
                                targetpt.hops = gen;
                                NConnectedN.Add(k);
                                notConnectedYet = false;
                                // Remembered so that later generations and runs connect through it
                                // without recomputing margins.
                                neighborsConnectedPos[k].Add(nb);
                                break;
                            }
                        }
                    foreach (int toRemove in toBeConnected)  // for the candidate list at location k -- remove the ones that got connected
                        neighborsCandidatePos[k].Remove(toRemove);
                    if (notConnectedYet)
                        NUConnectedN.Add(k);
                }
            }
            // Only the points connected in this generation become the frontier for the next one.
            this.Connected = getConnectable(qcalc, NConnectedN);
            // Checks the list from before this step, so a step that connects the last points still
            // returns false here and ends on the next call.
            if (UnConnected.Count == 0)
                return true;
            UnConnected = NUConnectedN;
            return Connected.Count == 0;
        }

        internal List<int> getConnectable(quickCalc qcalc, List<int> x)
        {
            List<int> re = new List<int>();
            foreach (int k in x)
                if (qcalc.isPtConnectable(qcalc.pointList[k]))
                    re.Add(k);
            return re;
        }

    }
}
