using System.Linq;
using ALLATIA.Util;

namespace AutoRouterPlacement
{
    /// <summary>
    /// changes to algos have global or promary effect
    /// </summary>
    public class OptimizationSettings
    {
        /// <summary>
        /// Serializes the current settings, including every public field below, as compact JSON.
        /// </summary>
        internal string getJson() { string json = "sorry no jazzon"; ALLATIA.Util.JSON.Write(this, out json); return json; }
        internal string getJsonPretty() { string json = "sorry no jazzon"; ALLATIA.Util.JSON.Write(this, out json); return ALLATIA.Util.JSON.PrettyPrint(json); }

        /// <summary>
        /// used in CoarseFineLevelSite::Test calls to TestCompareLevelingAndAnalog for fitness (wether analog success or leveling sucess) with a probablistic mix
        /// </summary>
        public int leveling_fitness_mix_pc = 100;

        /// <summary>
        /// used in StartAutorouterPHaseTwoCoarseSearch - requested  partial fraction of coverage  (was 0.2) 
        /// </summary>
        public double partialAcceptanceFractionToUserRouterAtGrid = 0.3;


        /// <summary>
        /// startAutorouterPhaseTwoCoarseSearch().mtopMethod3 - is used as a staring point for simulated annealing.  if this is true one needs to manualy exclude any 
        /// </summary>
        public bool dontUseCpesInSearchPathAlreadyServed = true;

        /// <summary>
        ///  ClusterStrategyForInitialSolution - used to bootstrap search from random initial search - in testing perent of starting points see leveling well enough
        ///  to get to target  
        /// </summary>
        public int percent_first_pass_to_test_leveling_on = 50;


        public OptimizationSettings()
        {
        }


        /// <summary>
        /// Reads settings back from a JSON string of the form getJson writes.
        /// </summary>
        private OptimizationSettings ReadOptimizationSettings(string json)
        {
            OptimizationSettings os = null;
            ALLATIA.Util.JSON.Read(json, out os);
            return os;
        }
    }
}
