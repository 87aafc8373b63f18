/*
 * Greedily picks transmitters so that as much probability-weighted CPE weight as possible is
 * served. SolveAll hands the work to SolveWithPreSelected, which builds one CPEService per CPE to
 * hold its weight and strongest signal margins. The pre-selected transmitters are added first,
 * largest stand-alone coverage first, into the "old" map. After that, each round scores every
 * remaining transmitter in parallel by the weighted probability gain it would add, optionally
 * divided by its cost, and adds the best one to the "new" map until a stop rule fires.
 * addATXtoSolution mutates the shared cServe list, so every score depends on the transmitters
 * already added. A final pass fills in removal and stand-alone percentages for every report line.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoRouterPlacement;
using ALLATIA.Util;

namespace AMeshModel.AutoPlacement
{
  /// <summary>
  /// Coverage solver whose result is a ranked list of report lines, pre-installed transmitters
  /// first and then picks in greedy order.
  /// </summary>
  class CustomCoverageSolver : Solver
  {
    /// <summary>
    /// Backing field for RequiredFraction, which the constructor sets; the coverage target in
    /// SolveWithPreSelected is read from rp.required_fraction.
    /// </summary>
    double requiredFraction;

    public CustomCoverageSolver(double reqFraction)
    {
      RequiredFraction = reqFraction;
    }

    public double RequiredFraction { get => requiredFraction; set => requiredFraction = value; }


    /// <summary>
    /// Does no placement: it returns true with an empty map and an empty message. Placement goes
    /// through SolveAll.
    /// </summary>
    internal override bool Solve(CalculateRouterToDevice crtd, List<int> preSelectedTx, List<CpeWeight> inCpeWeight, out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message)
    {
      message = "";
      txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
     return true;
      
    }
    /// <summary>
    /// Runs SolveWithPreSelected and keeps its report lines in the inherited theResultReport, so
    /// callers can read them after it returns; the result is true whatever the placement produced.
    /// </summary>
    internal override bool SolveAll(CalculateRouterToDevice crtd, HashSet<int> preSelectedTx, List<CpeWeight> inCpeWeight, out Dictionary<int, List<CpeWeight>> oldIxIndexToCpeWeight, out Dictionary<int, List<CpeWeight>> newtxIndexToCpeWeight, out string message, ref TaskOwner waitOwner)
    {
      message = "";
      oldIxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
      newtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
      System.Collections.Generic.List<ResultReport> result2;
      this.SolveWithPreSelected(crtd, preSelectedTx, inCpeWeight, out oldIxIndexToCpeWeight, out newtxIndexToCpeWeight, out message, ref waitOwner, out result2);
      this.theResultReport = result2;
      return  true;
    }

    /// <summary>
    /// Expects cpeWeight to be indexed by CPE index with at least crtd.CPECount entries, and
    /// crtd.TXCPEThreshold[tx] to yield CPE index/margin pairs. Pre-selected transmitters end up in
    /// oldtxIndexToCpeWeight and newly chosen ones in txIndexToCpeWeight.
    /// </summary>
    internal bool  SolveWithPreSelected(CalculateRouterToDevice crtd, HashSet<int> preSelectedTx, List<CpeWeight> cpeWeight, 
                                  out Dictionary<int, List<CpeWeight>> oldtxIndexToCpeWeight,
                                  out Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, out string message,  ref TaskOwner waitOwner,
                                  out List<ResultReport> reportLines)
    {

      reportLines = new List<ResultReport>(); ;
      double cumCost = 0;

      RPMAModel rp = RPMAModel.theRPMAModel;

      // Costs come from the lookup table only when both the model flag and the table agree;
      // otherwise every router costs rp.defaultRouterCost.
      bool useCost = rp.useCosts && LookupCostsSingleton.Instance.usingCost();
      double totalServiceLevel = 0;

      txIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
      var addedTxIndex = new List<int>();
      Int32 txCount = crtd.TXCount;
      Int32 cpeCount = crtd.CPECount;
      // Candidates are all transmitter indices minus the pre-selected ones; removing an index that
      // is not in the list changes nothing.
      List<int> remainTXs  = Enumerable.Range(0, txCount).ToList();
      foreach (var tx in preSelectedTx)
      {
        remainTXs.Remove(tx);
      }
      List<CPEService> cServe = new List<CPEService>();
      double TotalServicePossible = 0;
      // TotalServicePossible is the sum of all CPE weights, e.g. weights 3, 5 and 2 give 10, and
      // it is the denominator of every percentage below.
      for (Int32 cNum = 0; cNum < cpeCount; cNum++)
      {
        var weight = cpeWeight[cNum].Weight;
        TotalServicePossible += weight;
        cServe.Add( new CPEService(weight));
      }
      List<int> newTx = new List<int>();
      // cServe has no margins yet, so this is each candidate's coverage with nothing else
      // installed; a candidate with zero coverage can never add service and is dropped.
      foreach (var t in remainTXs)
      {
        double ServiceByThisTXAlone = getStandAlonePCforTx(t, crtd, cServe, TotalServicePossible);
        if (ServiceByThisTXAlone <= 0) continue;
        newTx.Add(t);
      }
      remainTXs = newTx;
      // Target weight for stop method 3, e.g. a total of 10 with a fraction of 0.9 gives 9.
      double TotalServicePossbleRequired = TotalServicePossible * rp.required_fraction;
      oldtxIndexToCpeWeight = new Dictionary<int, List<CpeWeight>>();
      double weightSum;

      List<ResultReport> preInstalledResults = new List<ResultReport>();
      foreach (var txIndex in preSelectedTx)
      {
        var resultLine = new ResultReport();
        resultLine.index = txIndex;
        resultLine.stand_alone_percent = getStandAlonePCforTx(txIndex, crtd, cServe, TotalServicePossible);
        preInstalledResults.Add(resultLine);
      }
      // Descending by stand-alone percent, so the strongest pre-installed transmitter goes in
      // first and takes the largest increment.
      preInstalledResults.Sort((a, b) => { return (int)(1000 * (b.stand_alone_percent - a.stand_alone_percent)); });
      foreach (var preWithit in preInstalledResults)
      {
        var txIndex = preWithit.index;
        // Updates cServe and totalServiceLevel, and returns in weightSum the gain this transmitter
        // adds on top of those already in.
        this.addATXtoSolution(txIndex, ref totalServiceLevel, crtd, ref oldtxIndexToCpeWeight, cServe, out weightSum);
        double currentoverallPercent = 100 * totalServiceLevel / TotalServicePossible;
        double weightImprovPercent = 100 * weightSum / TotalServicePossible;
        ResultReport resultLine = new ResultReport();
        resultLine.isInstalled = true;
        resultLine.index = txIndex;
        resultLine.incrementalcost = (useCost ? LookupCostsSingleton.Instance.getCost(resultLine.index) : rp.defaultRouterCost);
        cumCost += resultLine.incrementalcost;
        resultLine.totalcost = cumCost;
        resultLine.label = "in";
        resultLine.percent = currentoverallPercent;
        resultLine.inc_percent = weightImprovPercent;
        resultLine.inc_weight = weightSum;
        resultLine.weight = totalServiceLevel;
        resultLine.stand_alone_percent = getStandAlonePCforTx(txIndex, crtd, cServe, TotalServicePossible);
        // Cost per unit of added weight, e.g. a cost of 500 for a gain of 25 gives 20.
        resultLine.incrementalCostPerPop = resultLine.incrementalcost / weightSum;
        resultLine.costPerPerson = cumCost / totalServiceLevel;


        reportLines.Add(resultLine);
      }

      waitOwner.SetProgressAndText(10, "finished with installed" + preSelectedTx.Count);
      bool keepAdding = true;
      while (keepAdding)
      {
        // ConcurrentBag because the Parallel.For bodies add to it at the same time; the bodies
        // only read cServe, and it changes only after the loop.
        var scoring = new ConcurrentBag<txScore>();
        System.Threading.Tasks.Parallel.For(0, remainTXs.Count, txIndex =>
        {
          var  prevTxIndex = remainTXs[txIndex];
          double totalServiceThisCpe = 0;
          foreach (var cpeAndThreshold in crtd.TXCPEThreshold[prevTxIndex])
          {
            var threshold = cpeAndThreshold.Value;
            var CPEIndex = cpeAndThreshold.Key;
            // Score is the sum over the CPEs this transmitter reaches of weight times the
            // probability gain its margin would add to that CPE's current margins.
            totalServiceThisCpe +=  cServe[CPEIndex].weight * cServe[CPEIndex].GetContributionforAddition(threshold);
          }
          scoring.Add(new txScore(prevTxIndex, totalServiceThisCpe));


        });
        var bestTxIndex = -1;
        // If no candidate remains, bestTxIndex stays -1 and the else branch ends the loop.
        var maxScore = -9999D;
        double bestcost = rp.defaultRouterCost;
        double adjustedScore = rp.defaultRouterCost;
        if (rp.useCosts &&  LookupCostsSingleton.Instance.usingCost())
        {
          foreach (var txs in scoring)
          {
            var cost = LookupCostsSingleton.Instance.getCost(txs.index);
            // Gain per unit cost, e.g. a score of 30 at cost 10 (3) beats 40 at cost 20 (2).
            adjustedScore = txs.score / cost;
            if (adjustedScore > maxScore)
            {
              maxScore = adjustedScore;
              bestTxIndex = txs.index;
              bestcost = cost;
            }
          }
        }
        else
        {
          foreach (var txs in scoring)
          {
            if (txs.score > maxScore)
            {
              maxScore = txs.score;
              bestTxIndex = txs.index;
            }
          }
          bestcost = rp.defaultRouterCost;
        }

        if (bestTxIndex >= 0)
        {
          int originalSize = remainTXs.Count;
          this.addATXtoSolution(bestTxIndex, ref totalServiceLevel, crtd, ref txIndexToCpeWeight, cServe, out weightSum);
          // Progress is measured against the required weight, so it reaches 100 when the coverage
          // target is met.
          double currentPercentBeforeCovering = 100 * totalServiceLevel / TotalServicePossbleRequired;
          double currentoverallPercent = 100 * totalServiceLevel / TotalServicePossible;
          double weightImprovPercent = 100 * weightSum / TotalServicePossible;
          waitOwner.SetProgressAndText((int)currentPercentBeforeCovering, "Remaining:" + originalSize.ToString() + " " + txIndexToCpeWeight.Count.ToString() + " tx found:" + "   percent= " + currentoverallPercent.ToString("f4") + " %" + "   %improv=" + weightImprovPercent.ToString("f4") + " weight added" + weightSum.ToString("f6"));
          ResultReport resultLine = new ResultReport();
          resultLine.incrementalcost = bestcost;
          cumCost += bestcost;
          resultLine.totalcost = cumCost;
          resultLine.isInstalled = false;
          resultLine.index = bestTxIndex;
          resultLine.label = "xx";
          resultLine.percent = currentoverallPercent;
          resultLine.inc_percent = weightImprovPercent;
          resultLine.inc_weight = weightSum;
          resultLine.weight = totalServiceLevel;
          resultLine.incrementalCostPerPop = bestcost / weightSum;
          resultLine.costPerPerson = cumCost / totalServiceLevel;
          reportLines.Add(resultLine);


          // Removed so the chosen transmitter is not scored again.
          remainTXs.Remove(bestTxIndex);
          addedTxIndex.Add(bestTxIndex);
          // Stop rules: 1 is router count, 2 cumulative cost, 3 coverage target, 4 marginal weight
          // gain, 5 incremental cost per unit weight. Any other value leaves keepAdding true, so
          // only the checks below can stop the loop.
          if (rp.stopMethod == 1)
            keepAdding = txIndexToCpeWeight.Count < rp.maxRouters;
          if (rp.stopMethod == 2)
          {
            keepAdding = resultLine.totalcost < rp.maxCost;
          }
          else if (rp.stopMethod == 3)
          {
            keepAdding = totalServiceLevel < TotalServicePossbleRequired;
          }
          else if (rp.stopMethod == 4)
          {
            keepAdding = weightSum> rp.maginal_cpe_improvement;
          }
          else if (rp.stopMethod == 5)
          {
            keepAdding = resultLine.incrementalCostPerPop < rp.incrementalCostPerPopStop;
          }
          // Whatever the stop method, a gain below about one unit of weight ends the loop and
          // shows a modal message box.
          if (weightSum < 0.9999)
          {
            keepAdding = false;
            System.Windows.Forms.MessageBox.Show("Contribution from last AP is below equivalent of covering a single end point.\n No more APs will be added.");
          }
          // Cancellation is checked after a pick, so the transmitter just added stays in the
          // results.
          if (waitOwner.IsCancelled())
          {
            keepAdding = false;
          }

        }
        else
          keepAdding = false;
      }
      message = "done";
      // Runs once every transmitter's margin is in cServe, so each line's removal percent is
      // measured against the final solution; stand_alone_percent is recomputed here.
      for (int index = 0; index < reportLines.Count; index++)
      {
        var antIndex = reportLines[index].index;
        double aloneTotal = 0;
        double nonWeightAloneTotal = 0;
        foreach (var cpeAndThreshold in crtd.TXCPEThreshold[antIndex])
        {
          var threshold = cpeAndThreshold.Value;
          var CPEIndex = cpeAndThreshold.Key;
          // How much this CPE's combined probability would fall if this transmitter's margin were
          // taken out, weighted by the CPE's weight.
          var del = cServe[CPEIndex].weight * cServe[CPEIndex].GetContributionforRemoval(threshold);
          aloneTotal += del;
          nonWeightAloneTotal += cServe[CPEIndex].weight * probablity.getProbFromDB(threshold);
        }
        double removalPercent = 100 * aloneTotal / TotalServicePossible;
        double standAlonePercent = 100 * nonWeightAloneTotal / TotalServicePossible;
        reportLines[index].removal_percent = removalPercent;
        reportLines[index].stand_alone_percent = standAlonePercent;
      }
      return true;
    }

    /// <summary>
    /// Percent of total weight this transmitter serves on its own. For example, CPEs of weight 4
    /// and 6 with probabilities 0.5 and 1 give 2 + 6 = 8 out of 10, which is 80.
    /// </summary>
    private double getStandAlonePCforTx(int txx, CalculateRouterToDevice crtd, List<CPEService> cServe, double TotalServicePossible)
    {
      double aloneTotal = 0;
      foreach (var cpeAndThreshold in crtd.TXCPEThreshold[txx])
      {
        aloneTotal += cServe[cpeAndThreshold.Key].weight * probablity.getProbFromDB(cpeAndThreshold.Value);
      }
      return 100 * aloneTotal / TotalServicePossible;
    }

    /// <summary>
    /// Each CPE's gain is read before its margin list is updated, because
    /// GetContributionforAddition compares against the current cached probability. Dictionary.Add
    /// throws if nextTX is already in the map. Each CpeWeight records the weight truncated to int
    /// and the gain as its probability.
    /// </summary>
    internal void addATXtoSolution(int nextTX, ref double TotalServiceLevel, CalculateRouterToDevice crtd, ref Dictionary<int, List<CpeWeight>> txIndexToCpeWeight, List<CPEService> cServe, out double wsumProbImprovements)
    {
      wsumProbImprovements  = 0;
      List<CpeWeight> toBeServed = new List<CpeWeight>();
      foreach (var cpeAndThreshold in crtd.TXCPEThreshold[nextTX])
          {
          var threshold = cpeAndThreshold.Value;
          var CPEIndex = cpeAndThreshold.Key;
          var incProb = cServe[CPEIndex].GetContributionforAddition(threshold);
          wsumProbImprovements = wsumProbImprovements + incProb * cServe[CPEIndex].weight;
          CpeWeight cpeForThis = new CpeWeight(CPEIndex, (int)cServe[CPEIndex].weight, incProb);
          toBeServed.Add(cpeForThis);
          cServe[CPEIndex].addAndSortAndSetProbability(threshold);
          }
      txIndexToCpeWeight.Add(nextTX, toBeServed);
      TotalServiceLevel = TotalServiceLevel + wsumProbImprovements;
    }
    /// <summary>
    /// Turns probability-weighted entries into plain weights, truncated to int, e.g. weight 7 at
    /// probability 0.6 gives 4.
    /// </summary>
    private  Dictionary<int, List<CpeWeight>> DeProbabilitate(Dictionary<int, List<CpeWeight>> txIndexToCpeWeight)
    {
      Dictionary<int, List<CpeWeight>> retVal = new Dictionary<int, List<CpeWeight>>();
      foreach (var entry in txIndexToCpeWeight)
      {
        List<CpeWeight> thisTXCPEs = new List<CpeWeight>();
        foreach (var member in entry.Value)
        {
          var weightRescaled = (int)(member.Weight * member.Probability);
          var cpeWeight = new CpeWeight(member.CpeIndex, weightRescaled);
          thisTXCPEs.Add(cpeWeight);
        }
        retVal[entry.Key] = thisTXCPEs;
      }
      return retVal;
    }

  }
}
