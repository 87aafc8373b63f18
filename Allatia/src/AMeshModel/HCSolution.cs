using System;
using System.Collections.Generic;
using System.Linq;
using AutoRouterPlacement;

namespace AMeshModel
{
    /// <summary>
    /// One trial of the high-capacity solver: what is left to serve of each device, the
    /// routers chosen so far with the devices each serves, and the trial's fitness (lower is
    /// better).
    /// </summary>
    internal class HCSolution
    {
        public int seed;
        List<Coverage> coverage = new List<Coverage>();
        /// <summary>
        /// What is left to serve of each device; setting it starts the trial's unassigned load and
        /// untouched count from it, so a trial that adds no router is scored on all it left.
        /// </summary>
        public List<Coverage> cpeCoverage
        {
            get { return coverage; }
            set
            {
                coverage = value;
                unAssignedEstimate = value.Where(c => c.Loaded).Sum(c => c.AvailableLoad);
                unTouchedCount = value.Count(c => c.Loaded && c.fractionRemainingToBeServed == 1.0);
            }
        }
        public double[] availLoadPerCPES = new double[0];
        public List<TowerProxy> ChosenTxPts = new List<TowerProxy>();
        public List<int> rawRouterIndices = new List<int>();
        public Dictionary<int, List<CPEAssigns>> dictRoToAssign = new Dictionary<int, List<CPEAssigns>>();
        public List<PtResultIWG> ListOfTargetCpesFoSorting = new List<PtResultIWG>();
        public HashSet<int> gridsUsed = new HashSet<int>();
        public double minimalRouterSize;
        public double rsDecay = 1.0;
        public double threadScore = double.MaxValue;
        public double unAssignedEstimate;
        public int unTouchedCount;
        public double unTouchedLoad;
        public string zresult = string.Empty;
        public string answerText = string.Empty;

        public HCSolution(int seed)
        {
            this.seed = seed;
        }

        /// <summary>
        /// Each trial cools at its own pace: the model's decay raised to a power between 0.5 and
        /// 1.5 drawn from the trial's seed.
        /// </summary>
        public void SetupDecayFromRandAndCool(HiCapModel hcm)
        {
            Random r = new Random(seed);
            rsDecay = Math.Pow(hcm.decay, 0.5 + r.NextDouble());
        }
    }

    /// <summary>
    /// The outcome of one seed: its routers and fitness; double.MaxValue until it has run.
    /// </summary>
    internal class HCSolutionSeed2Answer
    {
        public int seed;
        public List<int> rawRouterIndices = new List<int>();
        public double threadScore = double.MaxValue;
        public string synopis = string.Empty;

        public HCSolutionSeed2Answer(int seed)
        {
            this.seed = seed;
        }

        /// <summary>
        /// The n best (lowest fitness) answers, best first.
        /// </summary>
        public static List<HCSolutionSeed2Answer> getBestN(int n, List<HCSolutionSeed2Answer> answers)
        {
            return answers.OrderBy(a => a.threadScore).Take(n).ToList();
        }

        /// <summary>
        /// As getBestN, among the answers that have run.
        /// </summary>
        public static List<HCSolutionSeed2Answer> getBestNBeenRun(int n, List<HCSolutionSeed2Answer> answers)
        {
            return getBestN(n, answers.Where(a => a.threadScore != double.MaxValue).ToList());
        }
    }

    /// <summary>
    /// The routers one trial puts in a region (frag) with their fitness there.
    /// </summary>
    internal class HCSolutionList
    {
        public int frag;
        public double threadScore;
        public List<int> rawRouterIndices;

        public HCSolutionList(int frag, double threadScore, List<int> rawRouterIndices)
        {
            this.frag = frag;
            this.threadScore = threadScore;
            this.rawRouterIndices = rawRouterIndices;
        }
    }
}
