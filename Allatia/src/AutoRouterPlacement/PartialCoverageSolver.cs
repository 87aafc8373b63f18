using System;
using System.Collections.Generic;
using System.Linq;

namespace AutoRouterPlacement
{
    internal class PartialCoverageSolver : Solver
    {
        /// <summary>
        /// reqFraction  .9999>x>1.5
        /// </summary>
        /// <param name="reqFraction"></param>
        public PartialCoverageSolver(double reqFraction) { this.RequiredFraction = reqFraction; } 

        double requiredFraction;
        public double RequiredFraction
        {
            get { return requiredFraction; }
            set { requiredFraction = value; }
        }

        internal override bool Solve(CalculateRouterToDevice crtd, List<int> preSelectedTx, List<CpeWeight> inCpeWeight, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
        {
            message = "";
            txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();

            int tTotal = crtd.TXCount;
            List<int> allTX = Enumerable.Range(0, tTotal).ToList();  // available to the algorithm - dimnishes as we use them

            SolveWithPreSelected(crtd, preSelectedTx, inCpeWeight, out txIndexToCpeWeight, out message);
            return true;
        }

        private bool AssumeNoInstalled = true;  // debug  - skips using Installed Devices - results as if no installed devices

        internal bool SolveWithPreSelected(CalculateRouterToDevice crtd, List<int> preSelectedTx, List<CpeWeight> cpeWeight, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
        {
            // A fraction above 0.9999 counts as full coverage, and only then are devices that a
            // single remaining transmitter can reach placed before the greedy loop.
            bool forceHardDevicesManualy = this.RequiredFraction > 0.9999;
            message = "";
            txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
            List<int> result = new List<int>();
            int tTotal = crtd.TXCount;
            int cTotal = crtd.CPECount;

            List<int> remainTXs = Enumerable.Range(0, tTotal).ToList();  // available to the algorithm - dimnishes as we use them
            List<int> allCPEs = Enumerable.Range(0, cTotal).ToList();    // the list will shrink as the algorithm is successful

            HashSet<int> remainCPEs = new HashSet<int>();
            foreach (int c in allCPEs) 
            {
                remainCPEs.Add(c);
            }

            List<int> TxUtilization = new List<int>();
            int TotalWeightServed = 0;
            // this is the goal .. quit when we have achieved it
            // For each weight
            for (int i = 0; i < cTotal; i++) TotalWeightServed += cpeWeight[i].Weight;
            // The target is truncated to an int. For example, 0.3 of a total weight of 1005 is
            // 301.5, so the target becomes 301.
            int TargetServedCPEWeight = (int)(this.RequiredFraction * (double)(TotalWeightServed));

            // TxUtilization is indexed by transmitter and starts at the full weight of every
            // device that transmitter reaches. It is reduced later as devices become served.
            for ( int i = 0; i < tTotal; i++)
            {
                int thisTxWeight = 0;
                HashSet<int> cpes = crtd.getCPEsforTx(i);
                foreach(int c  in cpes)
                {
                    thisTxWeight += cpeWeight[c].Weight;
                }
                TxUtilization.Add(thisTxWeight);
            }

            int weightServed = 0;

            // Preselected transmitters are applied first only when AssumeNoInstalled is false.
            // They still consume the devices they reach, so the greedy loop does not count those
            // devices again.
            if ( preSelectedTx.Count > 0 && !this.AssumeNoInstalled )
            {
                foreach( int txChoice in preSelectedTx )
                {
                    this.processATX(crtd, ref weightServed, txChoice, remainCPEs, cpeWeight, ref txIndexToCpeWeight, remainTXs, TxUtilization);
		        }
            }

            // Second - before processing CPEs that are not already covered
            HashSet<int> hardCpesToForceExternal;
            if (forceHardDevicesManualy == true)
            {
                hardCpesToForceExternal = new HashSet<int>();
                // does this cpe require a singluar TX ?
                foreach (int remain in remainCPEs)
                {
                    // The value returned is a transmitter index, not a device index. The set
                    // stores each such transmitter once, even when it is the sole reach for
                    // several devices.
                    int coverT = CPERequiresSingularTX(remain, crtd, remainTXs);
                    if (coverT != -1) hardCpesToForceExternal.Add(coverT);
                }
                // might want to remove from consideration for SIMA 
                foreach (int remain in hardCpesToForceExternal)
                {
                    weightServed += TxUtilization[remain];
                    processATX(crtd, ref weightServed, remain, remainCPEs, cpeWeight, ref txIndexToCpeWeight, remainTXs, TxUtilization);
                }
            }



            bool keepSadFaceLoopBool = true;

            // Foreach Cpe - determine Demand and locations
            while (weightServed < TargetServedCPEWeight && keepSadFaceLoopBool)
            {
                // The start value sits below any utilization that can occur, so the first
                // transmitter in the pool is always taken as the initial maximum. Ties keep the
                // earliest transmitter.
                int maxValue = -99999;
                int maxIndex = -1;
                foreach (int txChoice in remainTXs)
                {
                    if (TxUtilization[txChoice] > maxValue)
                    {
                        maxIndex = txChoice;
                        maxValue = TxUtilization[txChoice];
                    }
                }

                // This adds the pick's current utilization, which is the unserved weight it
                // reaches at this moment, not its original total.
                weightServed += maxValue;
                // The pick is removed before processATX runs, so its own utilization is not
                // reduced, and only the transmitters still in the pool are updated.
                remainTXs.Remove(maxIndex);  // one where shrinks seive each pass
                // notice we pass in the old maxIndex even though successful,  since we shrink remain TXs, after the function call
                bool foundService = processATX(crtd, ref weightServed, maxIndex, remainCPEs, cpeWeight, ref txIndexToCpeWeight, remainTXs, TxUtilization);
                // The loop stops when the chosen transmitter reaches no new devices or when the
                // pool is empty, even if the target has not been met.
                keepSadFaceLoopBool = foundService && remainTXs.Count > 0;
            }  // remainCPE weighted loop

            // This is double division, so a total weight of zero gives NaN rather than throwing.
            double percentServed = (double)weightServed / (double)TotalWeightServed;
            message = "  out tx used: " + txIndexToCpeWeight.Count + "  served=" + weightServed + "  percentServed=" + percentServed;
            return true;
        }

        /// <summary>
        /// Returns the one remaining transmitter that reaches the device. Returns -1 when no
        /// transmitter reaches it, and also when two or more do.
        /// </summary>
        private int CPERequiresSingularTX(int cpeID, CalculateRouterToDevice crtd, List<int> remainTXs)
        {
            int hardDevice = -1;
            foreach (int tx in remainTXs)
            {
                bool needCheck = crtd.gettheBoolRay(tx, cpeID); // see if this tx service this cpe
                if (needCheck)
                {
                    // first time round it just needs to be set to at least one
                    if (hardDevice == -1)
                    {
                        hardDevice = tx;
                    }
                    else // but more than once is indication that it is not a hard device - at least in this variation..
                    {
                        hardDevice = -1;
                        break;
                    }

                }
            }
            return hardDevice;
        }

        /// <summary>
        /// core processing for a TX processing all related cpes This is repeatedly called in main loop for the highest performing tx
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="remainCPEs"></param>
        /// <param name="cpeWeight"></param>
        /// <param name="crtd"></param>
        /// <param name="txIndexToCpeWeight"></param>
        private bool processATX(CalculateRouterToDevice crtd, ref int served, int bestTx, HashSet<int> remainCPEs, List<CpeWeight> cpeWeight, ref Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, List<int> remainTXs, List<int> TxUtilization)
        {
            // Intersecting with remainCPEs limits the result to devices not already served.
            // Devices served by an earlier transmitter stay with that transmitter.
            HashSet<int> cpeService = crtd.getCPEsforTx(bestTx);
            cpeService.IntersectWith(remainCPEs);
            bool rviewB = (cpeService.Count > 0);
            if (rviewB)
            {
                List<CpeWeight> addedCPEWeights = new List<CpeWeight>();
                foreach (int cpe in cpeService)
                {
                    addedCPEWeights.Add(cpeWeight[cpe]);
                }
                // Each entry lists only the devices this transmitter newly covered, not everything
                // it can reach.
                txIndexToCpeWeight[bestTx] = addedCPEWeights;
                // now remove these from all 
                // now go thru add decriment all tx that serve these newly added cpe
                foreach( int remain in remainTXs)
                {
                    foreach (int newC in cpeService)
                    {
                        if (crtd.gettheBoolRay(remain, newC))
                        {
                            // This keeps each remaining transmitter's utilization equal to the
                            // unserved weight it reaches. For example, if A reaches weights 5 and
                            // 3 and the 5 is now served, A drops from 8 to 3.
                            TxUtilization[remain] -= cpeWeight[newC].Weight;
                        }
                    }
                }
                foreach ( int cpe in cpeService)
                {
                    // Devices are removed only after utilization has been updated, because the
                    // update loops over cpeService.
                    remainCPEs.Remove(cpe);
                }
            }

            // Returns false when the transmitter covered no new device. Callers use this to end
            // their loops.
            return rviewB;
        }



        /// <summary>
        /// SOLVER like critical and flowing diminimal code is hard to write.. the more the code merely reads like the instructions for taxes the way written for human . . . 
        /// .. . the less wrong ith is.. here is the code as written in the prior build
        /// </summary>
        /// <param name="cpeWeight"></param>
        /// <param name="crtd"></param>
        /// <param name="txIndexToCpeWeight"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        internal bool SolveWithSimpleGreedy(CalculateRouterToDevice crtd, List<CpeWeight> cpeWeight, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
        {
            message = "";
            txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();

            List<int> result = new List<int>();
            int tTotal = crtd.TXCount;
            int cTotal = crtd.CPECount;

            List<int> remainTXs = Enumerable.Range(0, tTotal).ToList();  // available to the algorithm - dimnishes as we use them
            List<int> allCPEs = Enumerable.Range(0, cTotal).ToList();    // the list will shrink as the algorithm is successful

            HashSet<int> remainCPEs = new HashSet<int>();
            foreach (int c in allCPEs)
            {
                remainCPEs.Add(c);
            }


            // this just creates the table where we store TX Utiliztions
            List<int> TxUtilization = new List<int>();
            int TotalWeightServed = 0;
            // this is the goal .. quit when we have achieved it
            // For each weight
            for (int i = 0; i < cTotal; i++) TotalWeightServed += cpeWeight[i].Weight;
            int TargetServedCPEWeight = (int)(this.RequiredFraction * (double)(TotalWeightServed));

            for (int i = 0; i < tTotal; i++)
            {
                int thisTxWeight = 0;
                HashSet<int> cpes = crtd.getCPEsforTx(i);
                foreach (int c in cpes)
                {
                    thisTxWeight += cpeWeight[c].Weight;
                }
                TxUtilization.Add(thisTxWeight);
            }

            int weightServed = 0;
            bool keepSadFaceLoopBool = true;

            // Foreach Cpe - determine Demand and locations
            while (weightServed < TargetServedCPEWeight && keepSadFaceLoopBool)
            {
                int maxValue = -99999;
                int maxIndex = -1;
                foreach (int txChoice in remainTXs)
                {
                    if (TxUtilization[txChoice] > maxValue)
                    {
                        maxIndex = txChoice;
                        maxValue = TxUtilization[txChoice];
                    }
                }
                weightServed += maxValue;
                remainTXs.Remove(maxIndex);  // one where shrinks seive each pass
                // now get list of all cpes relevent to this choice.
                int bestTx = maxIndex;
                HashSet<int> cpeService = crtd.getCPEsforTx(bestTx);
                cpeService.IntersectWith(remainCPEs);
                keepSadFaceLoopBool = (cpeService.Count > 0);
                if (keepSadFaceLoopBool)
                {
                    List<CpeWeight> addedCPEWeights = new List<CpeWeight>();
                    foreach (int cpe in cpeService)
                    {
                        addedCPEWeights.Add(cpeWeight[cpe]);
                    }
                    txIndexToCpeWeight[bestTx] = addedCPEWeights;
                    // now remove these from all 
                    // now go thru add decriment all tx that serve these newly added cpe
                    foreach (int remain in remainTXs)
                    {
                        foreach (int newC in cpeService)
                        {
                            if (crtd.gettheBoolRay(remain, newC))
                            {
                                TxUtilization[remain] -= cpeWeight[newC].Weight;
                            }
                        }
                    }
                    foreach (int cpe in cpeService)
                    {
                        remainCPEs.Remove(cpe);
                    }
                    keepSadFaceLoopBool = remainTXs.Count > 0;
                }
            }  // remainCPE weighted loop

            double percentServed = (double)weightServed / (double)TotalWeightServed;
            message = "  out tx used: " + txIndexToCpeWeight.Count + "  served=" + weightServed + "  percentServed=" + percentServed;
            return true;
        }

        /// <summary>
        /// uses  specific kind of algorithm to determine the best coverage - with a list of exclusions,, this is for debuggging / evalusation
        /// only
        /// </summary>
        /// <param name="exclusion"></param>
        /// <param name="crtd"></param>
        /// <param name="cpeWeight"></param>
        /// <param name="txIndexToCpeWeight"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        internal int SolveWithExclusions(List<int> exclusion, CalculateRouterToDevice crtd, List<CpeWeight> cpeWeight, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
        {
            message = "";
            txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();

            List<int> result = new List<int>();
            int tTotal = crtd.TXCount;
            int cTotal = crtd.CPECount;

            List<int> remainTXs = Enumerable.Range(0, tTotal).ToList();  // available to the algorithm - dimnishes as we use them
            // List.Remove drops the first match only. Since the range holds each index once, a
            // repeated exclusion has no further effect.
            foreach (int ex in exclusion)
            {
                remainTXs.Remove(ex);
            }

            List<int> allCPEs = Enumerable.Range(0, cTotal).ToList();    // the list will shrink as the algorithm is successful

            HashSet<int> remainCPEs = new HashSet<int>();
            foreach (int c in allCPEs)
            {
                remainCPEs.Add(c);
            }


            // this just creates the table where we store TX Utiliztions
            List<int> TxUtilization = new List<int>();
            int TotalWeightServed = 0;
            // this is the goal .. quit when we have achieved it
            // For each weight
            for (int i = 0; i < cTotal; i++) TotalWeightServed += cpeWeight[i].Weight;
            int servedGoalStart = (int)(this.RequiredFraction * (double)(TotalWeightServed));

            for (int i = 0; i < tTotal; i++)
            {
                int thisTxWeight = 0;
                HashSet<int> cpes = crtd.getCPEsforTx(i);
                foreach (int c in cpes)
                {
                    thisTxWeight += cpeWeight[c].Weight;
                }
                TxUtilization.Add(thisTxWeight);
            }

            int weightServed = 0;
            bool keepSadFaceLoopBool = true;

            // Foreach Cpe - determine Demand and locations
            while (weightServed < servedGoalStart && keepSadFaceLoopBool)
            {
                int maxValue = -99999;
                int maxIndex = -1;
                foreach (int r in remainTXs)
                {
                    if (TxUtilization[r] > maxValue)
                    {
                        maxIndex = r;
                        maxValue = TxUtilization[r];
                    }
                }

                weightServed += maxValue;
                remainTXs.Remove(maxIndex);
                // now get list of all cpes relevent to this choice.
                HashSet<int> cpeService = crtd.getCPEsforTx(maxIndex);
                cpeService.IntersectWith(remainCPEs);
                keepSadFaceLoopBool = (cpeService.Count > 0);
                if (keepSadFaceLoopBool)
                {
                    List<CpeWeight> addedCPEWeights = new List<CpeWeight>();
                    foreach (int cpe in cpeService)
                    {
                        addedCPEWeights.Add(cpeWeight[cpe]);
                    }
                    txIndexToCpeWeight[maxIndex] = addedCPEWeights;
                    // now remove these from all 
                    // now go thru add decriment all tx that serve these newly added cpe
                    foreach (int remain in remainTXs)
                    {
                        foreach (int newC in cpeService)
                        {
                            if (crtd.gettheBoolRay(remain, newC))
                            {
                                TxUtilization[remain] -= cpeWeight[newC].Weight;
                            }
                        }
                    }
                    foreach (int cpe in cpeService)
                    {
                        remainCPEs.Remove(cpe);
                    }
                    keepSadFaceLoopBool = (remainTXs.Count > 0);
                }
            }  // remainCPE weighted loop
            double percentServed = (double)weightServed / (double)TotalWeightServed;
            message = "   out tx used: " + txIndexToCpeWeight.Count + "  served=" + weightServed + "  percentServed=" + percentServed;
            return weightServed;
        }
    } // class PartialCoverageSolver
}
