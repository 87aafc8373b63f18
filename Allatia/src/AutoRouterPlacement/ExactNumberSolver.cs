using System;
using System.Collections.Generic;

using AutoRouterPlacement;

using ALLATIA.Util;

namespace AutoRouterPlacement
{
    class ExactNumberSolver:Solver
    {
        protected readonly int numTX;
        protected readonly int numCPE;
        protected readonly FixedNumbeCalculation fnc;

        protected List<CpeWeight> gz;
        protected CalculateRouterToDevice crtd;
        protected TaskOwner taskOwner;
        protected Random rnd;
        private string capacityDescription;

        public ExactNumberSolver(FixedNumbeCalculation _fnc, CalculateRouterToDevice _crtd, string capacityDescription, TaskOwner taskOwner)
        {
            fnc = _fnc;
            crtd = _crtd;
            this.capacityDescription = capacityDescription;
            numTX = crtd.TXCount;
            numCPE = crtd.CPECount;
            // A seed of zero means an unseeded run; the current millisecond (0 to 999) is used, so
            // repeated runs differ.
            int seed = fnc.seed;
            
            if (seed == 0)
            {
                seed = DateTime.Now.Millisecond;
            }

            rnd = new Random(seed);
            this.taskOwner = taskOwner;
        }

        /// <summary>
        /// Gets the maximum potential cpe servicable by tx[txIndex]
        /// </summary>
        /// <param name="txIndex"></param>
        /// <param name="cpeWeights"></param>
        /// <returns></returns>
        public int getMaxUtilforTX(int txIndex, List<CpeWeight> cpeWeights)
        {
            int rt = 0;

            foreach (CpeWeight cpeWeight in cpeWeights)
            {
                int cpeIndex = cpeWeight.CpeIndex;
                if (crtd.gettheBoolRay(txIndex, cpeIndex))
                {
                    rt += cpeWeight.Weight;
                }

            }
            return rt;

        }

        internal override bool PrepareToSolve(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeight, out string message)
        {
            List<int> adjustedCandidateTx;
            return GetAdjustedCandidateList(crtd, candidateTx, inCpeWeight, out message, out adjustedCandidateTx);


        }

        /// <summary>
        /// Reduces the potential candidate list by removing ones doomed to serve
        /// less then min_tx_service
        /// </summary>
        /// <param name="crtd"></param>
        /// <param name="candidateTx"></param>
        /// <param name="inCpeWeight"></param>
        /// <returns></returns>
        internal bool GetAdjustedCandidateList(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeight, out string message, out List<int> adjustedCandidateTx)
        {
            message = "";
            int minimumService = fnc.min_tx_service;
            adjustedCandidateTx = new List<int>();

            foreach (int tx in candidateTx)
            {
                // A candidate is kept only if the total weight of all CPE it can reach meets the
                // minimum, even before capacity limits are applied.
                int maxService = getMaxUtilforTX(tx, inCpeWeight);
                if (maxService >= minimumService)
                {
                    adjustedCandidateTx.Add(tx);
                }
            }
            // Fewer surviving candidates than routers requested fails here, because a full
            // solution of number_of_tx distinct sites could not be built.
            if (adjustedCandidateTx.Count < fnc.number_of_tx)
            {
                if (adjustedCandidateTx.Count == 0)
                {
                    message = "No";
                }
                else
                {
                    message = "Only " + adjustedCandidateTx.Count;

                }
                message += " candidates can serve more than the minimum desired threshold (" + minimumService + " " + capacityDescription + "). Lower this threshold or decrease the number of routers desired.";

                return false;

            }
            return true;
        }


        /// <summary>
        /// Implements a modified simulated annealing algorithm to find a (hopefully) good solution
        /// </summary>
        /// <param name="crtd"></param>
        /// <param name="candidateTx"></param>
        /// <param name="inCpeWeights"></param>
        /// <param name="txIndexToCpeWeight"></param>
        /// <returns></returns>
        internal override bool Solve(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeights, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
        {
            message = "";
            gz = inCpeWeights;
            int remainingService;
            List<int> solution = new List<int>();
            int fitness = Int32.MinValue;
            int minimumService = fnc.min_tx_service;

            int[] RemainingCapTX;
            List<CpeWeight>[] cpeWeights;
            List<int> adjustedCandidateTx;
            if (!GetAdjustedCandidateList(crtd, candidateTx, inCpeWeights, out message, out adjustedCandidateTx))
            {
                taskOwner.SetProgressAndText(100, "Insufficient candidates.");
                txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();

                return false;
            }
            candidateTx = adjustedCandidateTx;
            //sort cadidates and make a reduced list
            List<TXU> CandUtilSum = new List<TXU>();
            int i, sum;
            // This scores only the filtered candidates, so the reduced list holds sites that
            // passed the minimum service check.
            for (i = 0; i < candidateTx.Count; i++)
            {
                sum = getMaxUtilforTX(candidateTx[i], inCpeWeights);
                CandUtilSum.Add( new TXU( candidateTx[i],sum));
            }
            List<int> enrichedCandidate = new List<int>();
            // The reduced pool is the requested count plus a margin; for 8 routers the margin is 6
            // + 2 = 8, giving 16 sites.
            int morecap = 6 + fnc.number_of_tx/4;
            if (candidateTx.Count > fnc.number_of_tx + morecap)
            {
                CandUtilSum.Sort();
                for (i = 0; i < (fnc.number_of_tx + morecap); i++)
                {
                    if (CandUtilSum[i].weight > 0)
                    {
                        enrichedCandidate.Add(CandUtilSum[i].id);

                    }
                }
            }
            // The reduced pool is only used to seed the start point; later moves still draw from
            // the full filtered candidate list.
            if (enrichedCandidate.Count > fnc.number_of_tx)
            {
                solution = getInitialSolutionFromSeed(rnd, enrichedCandidate);
            }
            else
            {
                solution = getInitialSolutionFromSeed(rnd, candidateTx);
            }
            fitness = getFitness(solution, out remainingService, out RemainingCapTX, out cpeWeights);
            int numAttempts = fnc.number_of_attempted_solutions;
            double temp = fnc.initialTemp;
            int tempSteps = fnc.tempSteps;

            for (int T = tempSteps; T > 1; T--)
            {

                temp = temp * fnc.tempMultiplier;
                // The temperature is multiplied before its first use, so the first step already
                // runs at initialTemp times tempMultiplier.
                double oneOverTemp = 1 / temp;

                if (taskOwner.IsCancelled())
                {
                    fnc.DiagonsticReturn = "Approx service level: " + remainingService;
                    break;
                }
                // T runs from tempSteps down to 2, so the percentage goes from 0 to 100 over
                // tempSteps - 1 steps; tempSteps of 2 reports 0, and less skips the
                // loop.
                int percentage = tempSteps > 2 ? 100 * (tempSteps - T) / (tempSteps - 2) : 0;
                taskOwner.SetProgressAndText(percentage, "Temp step: " + T + " Temp: " + temp.ToString("##.0####") + " Fitness: " + fitness + " Coverage service:" + remainingService);

                for (int attempts = 0; attempts < numAttempts; attempts++)
                {
                    List<int> newSolution = getNextSolution(rnd, T, solution, candidateTx);
                    int newRemainingService;
                    int[] newRemainingCapTX;
                    List<CpeWeight>[] newCpeWeights;

                    int newFitness = getFitness(newSolution, out newRemainingService, out newRemainingCapTX, out newCpeWeights);

                    bool swap = false;
                    if (newFitness > fitness)
                    {
                        swap = true;
                    }
                    else
                    {
                        // The loss is taken relative to the current fitness; for fitness 1000 and
                        // newFitness 950, deltaE is 0.05.
                        double deltaE = Math.Abs((double)(newFitness - fitness) / (double)fitness);
                        double power = -deltaE * oneOverTemp;

                        // Comparing against twice a uniform draw means an equal-fitness move is
                        // accepted only about half the time, and worse moves less often.
                        if (Math.Exp(power) > 2 * rnd.NextDouble())
                        {
                            swap = true;
                        }

                    }
                    if (swap)
                    {
                        solution = newSolution;
                        fitness = newFitness;
                        remainingService = newRemainingService;
                        RemainingCapTX = newRemainingCapTX;
                        cpeWeights = newCpeWeights;
                    }
                }
            }
            taskOwner.SetProgressAndText(100, "Fitness: " + fitness + " Coverage service: " + remainingService);
            fnc.DiagonsticReturn = "Approx service level: " + remainingService;
            txIndexToCpeWeight = getFormattedOutput(solution, cpeWeights);
            rnd.Next();
            return true;
        }

        /// <summary>
        /// The representation of the solution is a list of tx indexes
        /// This converts that into a mapping from tx to a list of cpeWeights
        /// which is the desired output format
        /// </summary>
        /// <param name="solution"></param>
        /// <returns></returns>
        protected Dictionary<int, List<CpeWeight>> getFormattedOutput(List<int> solution, List<CpeWeight>[] cpeWeightsByTx)
        {
            // The cpe lists are indexed by position in the solution, not by tx index, so the
            // position i is used to look them up.
            Dictionary<int, List<CpeWeight>> rt = new Dictionary<int, List<CpeWeight>>(solution.Count);

            //solution is a list index by location in candidate list, value=tx index
            //and cpeWeightsByTx is a list indexed by location in candidate list

            for (int i = 0; i < solution.Count; i++)
            {
                int txindex = solution[i];
                //tx indexes are normally unique
                if (!rt.TryGetValue(txindex, out List<CpeWeight> cpeweightList))
                {
                    cpeweightList = cpeWeightsByTx[i];
                    rt[txindex] = cpeweightList;
                }
            }
            return rt;

        }

        /// <summary>
        /// Given the solution the greedy algorithm to assign cpe to a solution
        /// </summary>
        /// <param name="solution"></param>
        /// <param name="serviceAcheived"></param>
        /// <remarks>
        /// This is not correct. The number of cpe assigned should be dependent on the number TX. Currently a cpe can be assigned
        /// more than once. 
        /// 
        /// </remarks>
        /// <param name="RemainingCapTX"></param>
        /// <param name="cpeWeights"></param>
        /// <returns></returns>
        public int getFitness(List<int> solution, out int serviceAcheived, out int[] RemainingCapTX, out List<CpeWeight>[] cpeWeights)
        {
            int numSol = solution.Count;
            serviceAcheived = 0;
            int totalService = 0;
            cpeWeights = new List<CpeWeight>[numSol];
            int[] rayCount = new int[numSol];

            //Create weight sets
            for (int i = 0; i < numSol; i++)
            {
                int txindex = solution[i];
                int rc = 0;
                for (int j = 0; j < numCPE; j++)
                {
                    if (crtd.gettheBoolRay(txindex, j))
                    {
                        rc++;
                    }

                }
                rayCount[i] = rc;
                cpeWeights[i] = new List<CpeWeight>();
            }

            //Create RemainingCapTXs
            RemainingCapTX = new int[numSol];
            for (int i = 0; i < numSol; i++)
            {
                // Every chosen transmitter starts with the same capacity, max_tx_service, which
                // MakeAssignments draws down.
                RemainingCapTX[i] = fnc.max_tx_service;
            }
            List<CpeSet> cpeSets = new List<CpeSet>();

            foreach (CpeWeight cw in gz)
            {
                int cpeweight = cw.CpeIndex;
                CpeSet thisCpeSet = new CpeSet(cpeweight, cw.Weight);
                for (int i = 0; i < numSol; i++)
                {
                    int txIndex = solution[i];
                    if (crtd.gettheBoolRay(txIndex, cpeweight))
                    {
                        thisCpeSet.assigns.Add(new Assignment(i));
                    }

                }
                cpeSets.Add(thisCpeSet);

            }

            // CpeSet ordering decides which CPE claim capacity first, so the greedy result depends
            // on this sort.
            cpeSets.Sort();

            for (int i = 0; i < cpeSets.Count; i++)
            {
                CpeSet cs = cpeSets[i];

                if (cs.assigns.Count > 0)
                {
                    cs.SortAndSetAssignments(RemainingCapTX);
                    // totalService counts every reachable CPE whether or not capacity remained,
                    // while serviceAcheived counts only what was assigned.
                    totalService += cs.weight;
                    serviceAcheived +=
                    cs.MakeAssignments(ref RemainingCapTX, cpeWeights);
                }

            }
            // to introduce some ante to communications coverage, weight serivce 
            double covWeight = 0.01 * fnc.PercentCoverageLike;
            return (int)(covWeight * serviceAcheived + (1.0 - covWeight) * totalService);
        }


        /// <summary>
        /// Selects a set of tx locations at random
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        /// <remarks>
        /// This does nto take into account the underlying site list
        /// Essentially random but not redundent
        /// </remarks>
        public List<int> getInitialSolutionFromSeed(Random r, List<int> candidates)
        {
            List<int> rt = new List<int>();
            // When there are no more candidates than routers, the candidate list itself is
            // returned, possibly shorter than number_of_tx.
            if (fnc.number_of_tx < candidates.Count)
            {
                // Picks are retried until distinct, so this loop needs more candidates than
                // number_of_tx, which the check above guarantees.
                while (rt.Count < fnc.number_of_tx)
                {

                    int rnd = r.Next(candidates.Count);
                    int txnd = candidates[rnd];
                    if (!rt.Contains(txnd))
                    {
                        rt.Add(txnd);
                    }
                }
            }
            else
            {
                return candidates;
            }
            return rt;

        }

        public List<int> getNextSolution(Random r, int temp, List<int> oldSolution, List<int> candidates)
        {
            List<int> rt = new List<int>();
            foreach (int index in oldSolution)
            {
                // Each site survives with probability about (1999 - temp)/2000, so higher step
                // numbers early in the schedule replace more sites.
                if (r.Next(2000) > temp)
                {
                    rt.Add(index);
                }
            }

            // Refill requires at least number_of_tx distinct candidates, or this loop never ends.
            while (rt.Count < fnc.number_of_tx)
            {

                int rnd = r.Next(candidates.Count);
                int txnd = candidates[rnd];
                if (!rt.Contains(txnd))
                {
                    rt.Add(txnd);
                }

            }
            return rt;

        }
        


    }
}
