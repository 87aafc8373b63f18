/*
 * Solver is the base that placement strategies override. CapacitySolver assigns CPE weight to
 * routers, with a cap on how much each router serves. PrepareToSolve checks the limits. Solve
 * first forces in every router that is the only one with a ray to some CPE. It then repeatedly
 * picks the router seeing the most unserved weight, until that best value no longer exceeds
 * maxOrphanSize or no candidates remain. Each chosen router takes its CPEs strongest link first up
 * to maxRouterCapacity, and the last CPE may be served only in part. The unserved remainder stays
 * in cpeWeight for later routers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Util;
using System.Windows.Forms;

namespace AutoRouterPlacement
{
  /// <summary>
  /// Default SolveAll returns false with a placeholder message; theResultReport and result are
  /// public fields for the results.
  /// </summary>
  abstract class Solver
  {
    internal virtual bool SolveAll(CalculateRouterToDevice crtd, HashSet<int> candidateTx, List<CpeWeight> inCpeWeight, out Dictionary<int, List<CpeWeight>> oldtxIndexToCpeWeight, out Dictionary<int, List<CpeWeight>> newtxIndexToCpeWeight, out string message, ref TaskOwner waitOwner)
    {
      oldtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
      newtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
      message = "dummpy implments";
      return false;
    }
    internal abstract bool Solve(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeight, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message);
    internal virtual  bool PrepareToSolve(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeight, out string message)
    {
      message = "";
      return true;
    }
    public List<ResultReport> theResultReport = new List<ResultReport>();
    public string result = "";

    protected Solver()
    {
    }
   }
  class CapacitySolver: Solver
  {
    int maxOrphanSize;
    int maxRouterCapacity;
    TaskOwner taskOwner;

    String capacityEntity;
    public CapacitySolver(int maxOrphanSize, int maxRouterCapacity, String capacityEntity, TaskOwner taskOwner)
    {
      this.maxOrphanSize = maxOrphanSize;
      this.maxRouterCapacity = maxRouterCapacity;
      this.capacityEntity = capacityEntity;
      this.taskOwner = taskOwner;
    }
    internal override bool PrepareToSolve(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeight, out string message)
    {

      message = "";
      // Both limits must be positive and the minimum no larger than the maximum, e.g. 5 and 3 are
      // rejected.
      if (maxOrphanSize <= 0)
      {
        message = "Min "+capacityEntity+" served per router must be positive.";
        return false;
      }
      if (maxRouterCapacity <= 0)
      {
        message = "Max " + capacityEntity + " served per router must be positive.";
        return false;
      }
      if (maxOrphanSize > maxRouterCapacity)
      {
        message = "Max " + capacityEntity + " served per router must be larger than min " + capacityEntity + " served per router.";
        return false;
      }
      return true;
    }
    internal override bool Solve(CalculateRouterToDevice crtd, List<int> candidateTx, List<CpeWeight> inCpeWeights, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
    {
      message = "";
      txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
      Int32 txCount = crtd.TXCount;
      List<int> candidateList = new List<int>(candidateTx);
      int notservedCPEs = 0;

      // Every CPE index from 0 to CPECount-1 gets an entry, with 0 for CPEs missing from
      // inCpeWeights. Find is a linear scan for each CPE.
      Dictionary<int, int> cpeWeight = new Dictionary<int, int>(inCpeWeights.Count);

      for (int cpeIndex = 0; cpeIndex < crtd.CPECount; cpeIndex++)
      {
        var pair = inCpeWeights.Find(item => item.CpeIndex == cpeIndex);

        if (pair != null)
          cpeWeight[pair.CpeIndex] = pair.Weight;
        else
          cpeWeight[cpeIndex] = 0;
      }

      // Number of CPE entries, i.e. CPECount, not the weight total.
      int totalCPEsToBeServed = cpeWeight.Count;
      var cpesWithNoRayService = "";
      List<int> apCandidatesToBeComplimented = new List<int>();

      #region 
      foreach (var entry in cpeWeight)
      {
        int cpeIndex = entry.Key;
        int sample_population = entry.Value;

        // CPEs lighter than maxOrphanSize are skipped here and counted, but they keep their weight
        // and later routers can still serve them.
        if (sample_population < maxOrphanSize)
        {
          notservedCPEs++;
          continue;
        }
        Int32 count = 0;
        for (int txIndex = 0; txIndex < txCount; txIndex++)
        {
          if (crtd.gettheBoolRay(txIndex, cpeIndex)) 
            count++;
        }
        if (count == 0)
          cpesWithNoRayService += "cpe" + cpeIndex + " has no service. ";
        // A CPE seen by exactly one transmitter forces that transmitter. Contains keeps it listed
        // once, e.g. if CPEs 7, 8 and 9 all depend only on transmitter 3.
        if (count == 1)
        {
          for (int txIndex = 0; txIndex < txCount; txIndex++)
          {
            if (crtd.gettheBoolRay(txIndex, cpeIndex))
            {
              if (apCandidatesToBeComplimented.Contains(txIndex))
              {
                break;
              }
              else 
                apCandidatesToBeComplimented.Add(txIndex);
              break;
            }
          }
        }
      }
      #endregion
      
            #region
            foreach (var txIndex in apCandidatesToBeComplimented)
            {
                List<CPEForLeveling> cpeList = new List<CPEForLeveling>();
                // Whatever TryGetValue finds is replaced by a new empty list.
                txIndexToCpeWeight.TryGetValue(txIndex, out List<CpeWeight> cpesForTX);
                cpesForTX = new List<CpeWeight>();
                candidateList.Remove(txIndex);

                for (Int32 cpeIndex = 0; cpeIndex < totalCPEsToBeServed; cpeIndex++)
                {
                    if (crtd.gettheBoolRay(txIndex, cpeIndex))
                    {
                        CPEForLeveling cpe = new CPEForLeveling();
                        cpe.index = cpeIndex;
                        cpe.aboveThreshold = crtd.getAboveThreshold2D(txIndex, cpeIndex);
                        cpe.sample_population = cpeWeight[cpeIndex];
                        cpeList.Add(cpe);
                    }
                }
                // Descending by aboveThreshold, so the strongest links are filled first.
                cpeList.Sort((a, b) => Comparer<Double>.Default.Compare(b.aboveThreshold, a.aboveThreshold));
                int routerCapacity = 0;
                foreach (CPEForLeveling s in cpeList)
                {

                    // For example, with capacity 100 and CPE weights 60, 30 and 25, the first two
                    // are served fully (90). The third gets 10 and keeps 15 unserved, and the loop
                    // stops.
                    if (s.sample_population + routerCapacity <= maxRouterCapacity)
                    {
                        var cpeServed = new CpeWeight(s.index, s.sample_population);
                        cpesForTX.Add(cpeServed);
                        routerCapacity += s.sample_population;
                        // A fully served CPE drops to zero, so later routers do not count it
                        // again.
                        cpeWeight[s.index] = 0;
                        continue;
                    }
                    else
                    {
                        int extra = maxRouterCapacity - routerCapacity;
                        cpeWeight[s.index] = cpeWeight[s.index] - extra;
                        routerCapacity = maxRouterCapacity;
                        CpeWeight x = new CpeWeight(s.index, extra);
                        cpesForTX.Add(x);
                        break;
                    }
                }
                txIndexToCpeWeight[txIndex] = cpesForTX;
            }
            #endregion
            #region
            // Starting at int.MaxValue makes the loop run at least once when candidates exist.
            int nextRoutersServes = int.MaxValue;
            while (nextRoutersServes > maxOrphanSize && candidateList.Count > 0)
            {
                if (taskOwner.IsCancelled())
                    break;
                 
                var pcomplete = "largest unserved cluster is:  " + nextRoutersServes + "   Routers accumulated so far:  " + txIndexToCpeWeight.Count;
                // Progress is the number of routers chosen so far as a percentage of all
                // transmitters.
                var intVAl = ((100 * txIndexToCpeWeight.Count) / txCount);
                taskOwner.SetProgressAndText(intVAl, pcomplete);
                // Each candidate is scored by the remaining weight of the CPEs it sees; the strict
                // comparison keeps the first of equal scores.
                nextRoutersServes = Int32.MinValue;
                int nextTx = -1;
                foreach (int txIndex in candidateList)
                {
                    int servedCPEs = 0;
                    HashSet<int> cpeSetforThisTX = crtd.getCPESetforTx(txIndex);
                    foreach (var cpeIndex in cpeSetforThisTX)
                    {
                        servedCPEs += cpeWeight[cpeIndex];
                    }
                    if (servedCPEs > nextRoutersServes)
                    {
                        nextRoutersServes = servedCPEs;
                        nextTx = txIndex;
                    }

                }

                // A router is placed only if the best score exceeds maxOrphanSize; otherwise the
                // while condition ends the loop.
                if (nextRoutersServes > maxOrphanSize)
                {
                    List<CPEForLeveling> cpeList = new List<CPEForLeveling>();
                    txIndexToCpeWeight.TryGetValue(nextTx, out List<CpeWeight> cpesForTX);
                    cpesForTX = new List<CpeWeight>();
                    candidateList.Remove(nextTx);

                    var eff = crtd.getCPESetforTx(nextTx);
                    foreach (Int32 cpeIndex in eff)
                    {
                        // CPEs with no remaining weight are skipped.
                        if (cpeWeight.TryGetValue(cpeIndex, out int cpeservingCapacity) && cpeservingCapacity > 0)
                        {
                            CPEForLeveling cpe = new CPEForLeveling();
                            cpe.index = cpeIndex;
                            cpe.aboveThreshold = crtd.getAboveThreshold2D(nextTx, cpeIndex);
                            cpe.sample_population = cpeservingCapacity;
                            cpeList.Add(cpe);

                        }
                    }
                    cpeList.Sort((a, b) => Comparer<Double>.Default.Compare(b.aboveThreshold, a.aboveThreshold));
                    int routerCapacity = 0;
                    foreach (CPEForLeveling s in cpeList)
                    {

                        // Same filling as above, but the capacity check after each CPE also stops
                        // the loop on an exact fill.
                        if (s.sample_population <= maxRouterCapacity - routerCapacity)
                        {
                            var cpeServed = new CpeWeight(s.index, s.sample_population);
                            cpesForTX.Add(cpeServed);
                            routerCapacity += s.sample_population;
                            cpeWeight[s.index] = 0;
                            continue;
                        }
                        else
                        {
                            int extra = maxRouterCapacity - routerCapacity;
                            cpeWeight[s.index] = cpeWeight[s.index] - extra;
                            CpeWeight x = new CpeWeight(s.index, extra);
                            cpesForTX.Add(x);
                            routerCapacity = maxRouterCapacity;
                        }
                        if (routerCapacity >= maxRouterCapacity)
                            break;
                    }
                    // Forced routers were removed from candidateList, so this never overwrites
                    // their entries.
                    txIndexToCpeWeight[nextTx] = cpesForTX;
                }
            }
            #endregion


            return true;
         }

    
  }

}
