using AMeshModel;
using ALLATIA.Geo.LatLng;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Util;

namespace AutoRouterPlacement
{
    /// <summary>
    /// Places a fixed number of routers by iterated local search: evaluate a placement greedily,
    /// move each router toward the weighted centre of the devices it serves, and restart from a
    /// random placement when progress stalls or a cycle is seen.
    /// </summary>
    class ExactNumberRSSISolver : ExactNumberSolver
    {
        private static bool doDebugGraphics;
        QuadTree<TowerProxy> candidateQuadTree = new QuadTree<TowerProxy>();
        List<CpeWeight> inCpeWeights = new List<CpeWeight>();

        public ExactNumberRSSISolver(FixedNumbeCalculation _fnc, CalculateRouterToDevice _crtd, string capacityDescription, TaskOwner taskOwner)
            : base(_fnc, _crtd, capacityDescription, taskOwner)
        {
        }

        /// <summary>
        /// Returns false only when the adjusted candidate list is rejected; otherwise returns true,
        /// even if cancelled, with the best placement seen so far.
        /// </summary>
        internal override bool Solve(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeights, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
        {
            this.inCpeWeights = inCpeWeights;

            var rssiScore = int.MinValue;
            var serviceAchieved = 0;
            int[] RemainingCapTx;

            List<int> acceptableCandidates;
            if (GetAdjustedCandidateList(crtd, candidateTx, inCpeWeights, out message, out acceptableCandidates) == false)
            {
                taskOwner.SetProgressAndText(100, "Insufficient candidates.");
                txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
                return false;
            }
            // From here on candidateTx holds only the accepted candidates, so random and restarted
            // solutions draw from that list alone.
            candidateTx = acceptableCandidates;

            taskOwner.SetText("Arranging candidate sites");
            List<TowerProxy> candidateTowerProxies = new List<TowerProxy>();
            foreach (int candidateIndex in candidateTx)
            {
                TowerProxy tp = crtd.candidateSites[candidateIndex];
                candidateTowerProxies.Add(tp);
            }
            // The quad tree snaps arbitrary coordinates back to the nearest accepted candidate
            // site; it must be formed before any solution is generated.
            candidateQuadTree.AddRange(candidateTowerProxies);
            candidateQuadTree.Form();

            // Relies on number_of_tx not exceeding the candidate count, otherwise the random draw
            // never fills the solution.
            var inputSolution = rssiGetRandomSolution(candidateTx);

            var numberInSolution = inputSolution.Count;

            List<CpeConnection>[] connectionsPerTx;
            List<CpeConnection>[] bestConnectionsPerTx = new List<CpeConnection>[numberInSolution];
            int[] bestRemainingCapTx = new int[numberInSolution];

            int trialsWithoutImprovement, currentServiceAchieved;
            double[] currentTxScores;
            List<int> currentUnassignedCPEs, currentUnreachableCPEs;
            bool newSeed;

            List<int> nextSolution;

            for (int i = 0; i < numberInSolution; i++)
            {
                bestRemainingCapTx[i] = fnc.max_tx_service;
                bestConnectionsPerTx[i] = new List<CpeConnection>();
            }

            var currentSolution = inputSolution;
            // Holds the best score, not a solution; the best placement itself is kept in
            // inputSolution.
            var bestSolution = rssiScore;

            int newScore = 1;
            int numberOfTrials = fnc.numberOfTrials;
            trialsWithoutImprovement = 0;
            var progress = 0;
            var newBest = false;
            var currentScore = rssiScore;

            var orbitQueue = new List<SolutionSet>();

            // sequence is after evaluate solution:
            // see if we want to save it
            // restart if too many trials without improvement
            // get next solution
            for (int i = 0; i < numberOfTrials; i++)
            {
                if (taskOwner.IsCancelled()) break;

                var prog = (100 * (i) / numberOfTrials);
                taskOwner.SetProgressAndText(prog, "Trial " + i + " of " + numberOfTrials + ". Best score: " + bestSolution + ", Coverage service: " + serviceAchieved);

                // The score is the integer part of the sum of service times above-threshold over
                // all routers.
                currentScore = rssiEvaluateSolution(currentSolution, out currentServiceAchieved, out currentTxScores, out connectionsPerTx, out currentUnassignedCPEs, out currentUnreachableCPEs, out RemainingCapTx);

                // save it if best so far
                if (currentScore > progress)
                {
                    // progress tracks the best score since the last restart, while bestSolution
                    // tracks the best over the whole run.
                    progress = currentScore;
                    trialsWithoutImprovement = 0;
                    orbitQueue = new List<SolutionSet>();
                } else
                {
                    trialsWithoutImprovement++;
                    // Placements are recorded for cycle detection only after more than three
                    // trials without improvement; the queue is reset on the fourth so it holds
                    // only the current stall.
                    if (trialsWithoutImprovement > 3)
                    {
                        if (trialsWithoutImprovement == 4)
                        {
                            orbitQueue = new List<SolutionSet>();
                        }
                        orbitQueue.Add(new SolutionSet(currentSolution));
                    }
                }
                if (currentScore > bestSolution)
                {
                    newBest = true;
                    newScore++;
                    inputSolution = currentSolution;
                    bestSolution = currentScore;
                    serviceAchieved = currentServiceAchieved;
                    // The array comes fresh from each evaluation, so keeping the reference is
                    // enough; connection lists are copied because the next-step search appends to
                    // them.
                    bestRemainingCapTx = RemainingCapTx;
                    bestConnectionsPerTx = CopyConnectionsPerTx(connectionsPerTx);
                }

                // get next solution
                nextSolution = rssiGetNextSolution(currentSolution, candidateTx, orbitQueue, trialsWithoutImprovement, currentTxScores, connectionsPerTx, currentUnassignedCPEs, currentUnreachableCPEs, out newSeed);

                // After a restart the per-seed progress is cleared so the new seed is judged on
                // its own.
                if (newSeed)
                {
                    orbitQueue = new List<SolutionSet>();
                    progress = 0;
                    newBest = false;
                }

                currentSolution = nextSolution;
            }

            taskOwner.SetProgressAndText(100, "Operation complete. Best score: " + bestSolution + ", Coverage service: " + serviceAchieved);

            // fixup output
            // if currentScore is 0 you get a solution with empty CPE sets. That should be ok.
            txIndexToCpeWeight = getFormattedOutput(inputSolution, bestConnectionsPerTx);

            return true;
        }

        /// <summary>
        /// Copies each list so later additions to connectionsPerTx do not alter the saved best
        /// connections.
        /// </summary>
        private List<CpeConnection>[] CopyConnectionsPerTx(List<CpeConnection>[] connectionsPerTx)
        {
            var numTx = connectionsPerTx.Length;
            var copy = new List<CpeConnection>[numTx];
            for (var i = 0; i < numTx; i++)
            {
                var currentConnections = connectionsPerTx[i];
                copy[i] = currentConnections.ToList();
            }
            return copy;
        }

        /// <summary>
        /// Converts connections to CpeWeight lists indexed by solution position and hands them to
        /// the overload taking CpeWeight arrays.
        /// </summary>
        private Dictionary<int, List<CpeWeight>> getFormattedOutput(List<int> solution, List<CpeConnection>[] connectionsPerTx)
        {
            var converted = new List<CpeWeight>[connectionsPerTx.Length];
            for (var i = 0; i < connectionsPerTx.Length; i++)
            {
                var currentConnections = connectionsPerTx[i];
                var currentCpeWeights = new List<CpeWeight>(currentConnections.Count);
                foreach (var connection in currentConnections)
                {
                    var cpeWeig = new CpeWeight(connection.cpe.index, connection.weight);
                    currentCpeWeights.Add(cpeWeig);
                }
                converted[i] = currentCpeWeights;
            }
            return getFormattedOutput(solution, converted);
        }

        /// <summary>
        /// Greedy assignment: repeatedly takes the router with the most unfilled capacity and gives
        /// it the strongest-signal device that prefers it, until no router can take any more.
        /// </summary>
        private int rssiEvaluateSolution(List<int> solution, out int serviceAchieved, out double[] txScores, out List<CpeConnection>[] connectionsPerTx, out List<int> unassignedCPEs, out List<int> unreachableCPEs, out int[] RemainingCapTx)
        {
            var numberOfSolution = solution.Count;
            RemainingCapTx = new int[numberOfSolution];
            for (int i = 0; i < numberOfSolution; i++) RemainingCapTx[i] = fnc.max_tx_service;

            txScores = new double[numberOfSolution];
            for (int i = 0; i < numberOfSolution; i++) txScores[i] = 0;

            //The int value is the weight
            var cpesNotSatisfied = new SortedList<int, int>(new DuplicateKeysOkComparer());
            // Key is remaining capacity and value is the solution entry; the comparer allows
            // duplicate keys so every router gets its own entry.
            for (int i = 0; i < numberOfSolution; i++) cpesNotSatisfied[fnc.max_tx_service] = solution[i];

            // sorted list of all cpe's above threshold - each cpe is on index of matching tx - should be called like:
            //   txCPEsAboveThresholdSorted[localIndex(txIndex)]
            // the value is the cpe index and the key is the above threshold.
            // hmmm - cpes can be more than one tx - that's OK.
            var txCPEsAboveThresholdSorted = crtd.getTxCpeAboveThresholdSorted();

            var cpeSets = new List<CpeSet>();
            foreach (var cpeWeight in inCpeWeights)
            {
                var ic = cpeWeight.CpeIndex;
                var cpeSet = new CpeSet(ic, cpeWeight.Weight);
                for (var localIndex = 0; localIndex < numberOfSolution; localIndex++)
                {
                    var tx = solution[localIndex];
                    // not correct! need to check if currently above threshold, not possible! If boolrays match, that is necessary
                    // but not sufficient.
                    if (crtd.gettheBoolRay(tx, ic))
                    {
                        // get atten value
                        var aboveThreshold = crtd.getAboveThreshold2D(tx, ic);
                        cpeSet.assigns.Add(new Assignment(localIndex, aboveThreshold));
                    }
                }
                cpeSets.Add(cpeSet);
            }

            connectionsPerTx = new List<CpeConnection>[numberOfSolution];
            for (var i = 0; i < connectionsPerTx.Length; i++)
            {
                connectionsPerTx[i] = new List<CpeConnection>();
            }

            serviceAchieved = 0;

            // while there are any unsatisfied cpes
            while (cpesNotSatisfied.Count > 0)
            {
                // The last element has the largest key, so the router with the most remaining
                // capacity is served first.
                var lastIndex = cpesNotSatisfied.Count - 1;
                var notSatisfiedPair = cpesNotSatisfied.ElementAt(lastIndex);
                cpesNotSatisfied.RemoveAt(lastIndex);
                // the remaining weight to find a tx for
                var weightRemaining = notSatisfiedPair.Key;
                // the tx whose capacity is not fulfilled. The value is an local index into the solution, and an index into the cpes.
                // remember that:
                //     The tx index is an index into solution. Not an index into the original table of tx locations (crtd).
                var localTxIndex = notSatisfiedPair.Value;
                // List of all cpe's that tx can reach, sorted by their 'above threshold' - coverage - value 
                var aboveThresholdToCPEs = txCPEsAboveThresholdSorted[localTxIndex];
                // loop thru each uncovered device - first is closest.
                var weAssignedPartially = false;
                // Walks from the end so the device with the highest above-threshold value is tried
                // first.
                for (var i0 = aboveThresholdToCPEs.Count - 1; i0 >= 0; i0--)
                {
                    // The value index is an index into the cpes (cpeSets)
                    var cpeIndex = aboveThresholdToCPEs.ElementAt(i0).Value;
                    var cpe = cpeSets[cpeIndex];
                    if (cpe.assigns.Count > 0)
                    {
                        // sorts by the above threshold and then by the TotalServiceAchieved as secondary key
                        cpe.SortAndSetAssignments(RemainingCapTx);
                        // if first (top) assignment tx is this tx
                        var assignmentsForCPE = cpe.assigns[0];
                        var txByIndex = solution[assignmentsForCPE.localTxIndex];
                        // this checks if the above assignment is for the device that currently has unfilled capacity.
                        if (txByIndex == localTxIndex)
                        {
                            // assign cpe to tx and subtract cpe weight from tx remaining service
                            var serviceRequested = cpe.weight;
                            var serviceAvailable = assignmentsForCPE.theTXserviceAvailable;
                            var serviceToApply = Math.Min(serviceAvailable, serviceRequested);
                            if (serviceToApply > 0)
                            {

                                weAssignedPartially = true;

                                serviceAchieved += serviceToApply;
                                weightRemaining = weightRemaining - serviceToApply;
                                cpe.weight -= serviceToApply;

                                RemainingCapTx[assignmentsForCPE.localTxIndex] -= serviceToApply;

                                // global solution score is sum of total best txScores.
                                // since this is the weakest connection, the score for this tx can only be lower - this is the tx score and is added to the solution score.
                                // another strategy would have been to take the mean of the best devices to all tx's.
                                txScores[assignmentsForCPE.localTxIndex] += serviceToApply * assignmentsForCPE.aboveThreshold;

                                connectionsPerTx[assignmentsForCPE.localTxIndex].Add(new CpeConnection(crtd.cpeList[cpeIndex],
                                    serviceToApply, assignmentsForCPE.aboveThreshold));

                            }
                        }
                    }
                    if (weAssignedPartially)
                    {
                        // A device is dropped from this router's list once it gets service, so it
                        // is never offered to the same router twice.
                        aboveThresholdToCPEs.RemoveAt(i0);

                        break;
                    }
                }
                // is relevant only if we broke out of the above loop: If there are more services requested at this tx.
                // re-insert the remaining weight - probably lower down in the sorted cpesNotSatisfied.
                if (weAssignedPartially && weightRemaining > 0)
                {
                    cpesNotSatisfied[weightRemaining] = localTxIndex;
                }
            }

            unassignedCPEs = new List<int>();
            unreachableCPEs = new List<int>();

            foreach (var cpe in cpeSets)
            {
                // No router in the solution passes the boolean reach test for this device.
                if (cpe.assigns.Count == 0)
                {
                    unreachableCPEs.Add(cpe.cpeIndex);
                }
                else if (cpe.weight > 0)
                {
                    unassignedCPEs.Add(cpe.cpeIndex);
                }
            }

            var totalScore = 0.0;
            foreach (var value in txScores)
            {
                var next = (double)value;
                totalScore += next;
            }

            // The fraction is truncated, so scores below one count as zero.
            return (int)totalScore;
        }

        /// <summary>
        /// Builds the next placement; newSeed is set when a random restart is returned, so the
        /// caller can reset its stall state.
        /// </summary>
        private List<int> rssiGetNextSolution(List<int> solution, List<int> candidateTx, List<SolutionSet> orbit, int trialsWithoutImprovement, double[] txScores, List<CpeConnection>[] connectionsPerTx, List<int> unassignedCPEs, List<int> unreachableCPEs, out bool newSeed)
        {
            // only check one bad cpe.
            newSeed = false;
            // take at least 100 spins (because it's random, and global minimum is not known.)
            var numberOfTriesToRestart = 100;
            // Restart after more than 100 stalled trials.
            if (trialsWithoutImprovement > numberOfTriesToRestart)
            {
                newSeed = true;
                return rssiGetRandomSolution(candidateTx);
            }

            // first take some random ones from unreachable ones
            // and a couple from unassigned....

            var cpesToMove = new List<int>(unassignedCPEs);
            cpesToMove.AddRange(unreachableCPEs);

            List<LatLongPt> solutionAsLatLongs = null;

            if (cpesToMove.Count > 0)
            {
                solutionAsLatLongs = new List<LatLongPt>();

                // ill chose the solutions in result one by one
                foreach (var solutionTx in solution)
                {
                    var tpltP = (LatLongPt)crtd.candidateSites[solutionTx];
                    solutionAsLatLongs.Add(tpltP);
                }

                // all indicies, sorted by nearest first.
                // this should be the combined O(n+m)^2 cost I predicted, when there are any unconnected cpes.
                foreach (var cpesIndex in cpesToMove)
                {
                    // check distances from cpe to each thing in proposed solution, and pick minimum

                    var cpe = crtd.cpeList[cpesIndex];
                    var cpePoint = new LatLongPt(cpe.latitude, cpe.longitude);

                    var txIndexWithMinDistance = -1;
                    var minDistance = double.MaxValue;
                    var ctxi = 0;
                    foreach (var candidateTxLatLong in solutionAsLatLongs)
                    {
                        var kmSquared = LatLngUtil.GetDistanceKmSquaredApprox(cpePoint, candidateTxLatLong);
                        if (kmSquared < minDistance)
                        {
                            minDistance = kmSquared;
                            txIndexWithMinDistance = ctxi;
                        }
                        ctxi++;
                    }

                    // add it there... 
                    connectionsPerTx[txIndexWithMinDistance].Add(new CpeConnection(cpe,
                        cpe.sample_population, 0));

                }
            }

            List<LatLongPt> newCenters;
            // Need to record where each tx is located by their current cpes.
            // This is not the same as preferred locations.
            // unlike the constructor, we can only *move* towers and not delete or add!
            newCenters = rssiGetNewCenters(connectionsPerTx);

            var nextSolution = rssiSolutionFromCenters(solution, newCenters);

            double multiplier;

            if (rssiSolutionIsSame(solution, nextSolution))
            {
                // try moving farther...  
                multiplier = 1.0;
                // If snapping gives the same set, it overshoots past the centre in steps of 0.2
                // until the set changes or the multiplier reaches 3.0.
                do
                {
                    if (solutionAsLatLongs == null)
                    {
                        // needs to be in LatLongPt to use this method.
                        solutionAsLatLongs = new List<LatLongPt>();
                        foreach (var solutionTx in solution)
                        {
                            var tpltP = (LatLongPt)crtd.candidateSites[solutionTx];
                            solutionAsLatLongs.Add(tpltP);
                        }
                    }
                    multiplier = multiplier + 0.2;
                    var movedCenters = rssiMoveCenters(solutionAsLatLongs, newCenters, multiplier);
                    nextSolution = rssiSolutionFromCenters(solution, movedCenters);
                } while (rssiSolutionIsSame(solution, nextSolution) && multiplier < 3.0);
            }

            // A repeat of a recorded stalled placement means the search is cycling.
            var repeatedElement = willMakeCycle(orbit, nextSolution);

            if (repeatedElement)
            {
                // if there are still any unassigned ones at all, start over with new solution.
                var reachable = unreachableCPEs.Count;
                var assigneable = unassignedCPEs.Count;
                var used = false;
                if (reachable > 0 || assigneable > 0)
                {
                    var worstService = Double.MaxValue;
                    var indexOfCpeWithWorstTxScore = 0;
                    // Picks the router with the lowest score as the one to relocate.
                    for (var i = 0; i < txScores.Length; i++)
                    {
                        if (txScores[i] < worstService)
                        {
                            worstService = txScores[i];
                            indexOfCpeWithWorstTxScore = i;
                        }
                    }

                    // this is a weighted combination of reachables and assignables.
                    var reachablesWeight = 3.0;
                    var assignablesWeight = 1.0;
                    var total = reachablesWeight * reachable + assignablesWeight * assigneable;
                    var pickReachableProbability = reachablesWeight * reachable / total;
                    // Up to five random devices are tried; the first one whose nearest candidate
                    // is not already used replaces the weakest router.
                    for (var k = 0; k < 5; k++)
                    {
                        var cpeIndexToMove = 0;
                        if (rnd.NextDouble() < pickReachableProbability)
                        {
                            var rnok = rnd.Next(reachable);
                            cpeIndexToMove = unreachableCPEs[rnok];
                        }
                        else
                        {
                            var rnok = rnd.Next(assigneable);
                            cpeIndexToMove = unassignedCPEs[rnok];
                        }

                        var cpe = crtd.cpeList[cpeIndexToMove];
                        var cpePoint = new LatLongPt(cpe.latitude, cpe.longitude);

                        var tp = candidateQuadTree.GetClosestPoint(cpePoint);
                        var closestIndex = tp.Index;

                        if (!nextSolution.Contains(closestIndex))
                        {
                            nextSolution[indexOfCpeWithWorstTxScore] = closestIndex;
                            used = true;
                            orbit.Clear();
                            break;
                        }
                    }
                }

                if (!used)
                {
                    // whoa....
                    newSeed = true;
                    return rssiGetRandomSolution(candidateTx);
                }
            }

            return nextSolution;
        }

        private bool willMakeCycle(List<SolutionSet> orbit, List<int> solution)
        {
            var sumSoFar = new SolutionSet(solution);
            foreach (var summation in orbit)
            {
                if (summation.CompareTo(sumSoFar) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each centre snaps to the nearest candidate; a duplicate keeps the old site at that
        /// position, or the first old site not yet taken, so the length is unchanged and no site
        /// repeats.
        /// </summary>
        private List<int> rssiSolutionFromCenters(List<int> solution, List<LatLongPt> newCenters)
        {
            if (candidateQuadTree.GetAllPoints().Count == 0)
            {
                return solution;
            }
            var nextSolution = new List<int>();
            foreach (var center in newCenters)
            {
                var closest = candidateQuadTree.GetClosestPoint(center);
                if (!nextSolution.Contains(closest.Index))
                {
                    nextSolution.Add(closest.Index);
                }
                else if (!nextSolution.Contains(solution[nextSolution.Count]))
                {
                    nextSolution.Add(solution[nextSolution.Count]);
                }
                else
                {
                    nextSolution.Add(solution.First(site => !nextSolution.Contains(site)));
                }
            }
            return nextSolution;
        }

        /// <summary>
        /// Order-insensitive comparison, since an equal length is checked first.
        /// </summary>
        private bool rssiSolutionIsSame(List<int> currentSolution, List<int> nextSolution)
        {
            if (currentSolution.Count != nextSolution.Count)
            {
                return false;
            }
            for (var i = 0; i < currentSolution.Count; i++)
            {
                if (!nextSolution.Contains(currentSolution[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public List<LatLongPt> rssiGetNewCenters(List<CpeConnection>[] connectionsPerTx)
        {
            var newCenters = new List<LatLongPt>();
            foreach (var alist in connectionsPerTx)
            {

                if (alist.Count > 0)
                {
                    // calculate a weighted position for each set of connections per tx
                    double latSum = 0, lonSum = 0;
                    var weightSum = 0.0;
                    foreach (var connection in alist)
                    {
                        var weight = connection.weight;
                        // + 20 is so all aboveThreshold's would be positive (they are below zero values)
                        var abt = connection.aboveThreshold + 20;
                        var a = weight * abt;
                        weightSum += a;
                        latSum += a * connection.cpe.latitude;
                        lonSum += a * connection.cpe.longitude;
                    }
                    if (weightSum != 0)
                    {
                        var newTxCenter = new LatLongPt(latSum / weightSum, lonSum / weightSum);
                        newCenters.Add(newTxCenter);
                    }
                    else
                    {
                        // Routers with no connections fall back to the first candidate site.
                        newCenters.Add(crtd.candidateSites[0]);
                    }
                }
                else
                {
                    newCenters.Add(crtd.candidateSites[0]);
                }
            }
            return newCenters;
        }

        /// <summary>
        /// Moves each centre toward its proposed centre scaled by the multiplier; for example, 1.2
        /// moves it 20% past the target. Lists of different lengths give an empty result.
        /// </summary>
        public List<LatLongPt> rssiMoveCenters(List<LatLongPt> txCenters, List<LatLongPt> proposedCenters, double multiplier)
        {
            var centers = new List<LatLongPt>();
            if (txCenters.Count != proposedCenters.Count)
            {
                return centers;
            }
            for (var i = 0; i < txCenters.Count; i++)
            {
                var txCenter = txCenters[i];
                var proposed = proposedCenters[i];
                var latDiff = proposed.latitude - txCenter.latitude;
                var lonDiff = proposed.longitude - txCenter.longitude;
                var newCenter = new LatLongPt(txCenter.latitude + multiplier * latDiff, txCenter.longitude + multiplier * lonDiff);
                centers.Add(newCenter);
            }

            return centers;
        }

        // do not return this solution because it might have been given to us from user.
        private List<int> rssiGetRandomSolution(List<int> candidateTx)
        {
            var count = fnc.number_of_tx;
            var solution = new List<int>(count);
            var c = 0;
            while (c < count)
            {
                var rnn = rnd.Next(candidateTx.Count);
                var prop = candidateTx[rnn];
                if (!solution.Contains(prop))
                {
                    solution.Add(prop);
                    c++;
                }
            }
            return solution;
        }


        /// <summary>
        /// A placement recorded for cycle detection; comparison is positional, so order matters.
        /// </summary>
        private class SolutionSet : List<int>, IComparable<SolutionSet>
        {
            public SolutionSet(List<int> set) : base(set) { }

            public int CompareTo(SolutionSet set2)
            {
                var thisCount = Count;
                try
                {
                    for (var i = 0; i < thisCount; i++)
                    {
                        if (this[i] < set2[i])
                        {
                            return -1;
                        }
                        if (this[i] > set2[i])
                        {
                            return 1;
                        }
                    }
                }
                catch (Exception)
                {
                    // Reached when set2 is shorter; the result is 2 for a length difference, and 0
                    // when all shared positions are equal.
                    if (this.Count != set2.Count)
                    {
                        return 2;
                    }
                }
                return 0;
            }
        }

    }
}
