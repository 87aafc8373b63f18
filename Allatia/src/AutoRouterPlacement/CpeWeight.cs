/*
 * Holds one CPE's index, integer weight and probability, with copy helpers that rebuild every
 * entry so that cloned lists and dictionaries can be changed without touching the source entries.
 */
using System.Collections.Generic;

namespace AutoRouterPlacement
{
    public class CpeWeight
    {
		public int CpeIndex;
        public int Weight;
        public double Probability;
		
        /// <summary>
        /// Probability starts at 0.0 when only the index and weight are given.
        /// </summary>
        public CpeWeight(int cpeIndex, int weight)
        {
            CpeIndex = cpeIndex;
            Weight = weight;
            Probability = 0.0;
        }
        public CpeWeight(int cpeIndex, int weight, double p)
        {
            CpeIndex = cpeIndex;
            Weight = weight;
            Probability = p;
        }
        public CpeWeight(CpeWeight cw)
        {
            CpeIndex = cw.CpeIndex;
            Weight = cw.Weight;
            Probability = cw.Probability;
        }

        public CpeWeight Clone()
        {
            return new CpeWeight(CpeIndex, Weight, Probability);
        }

        public static List<CpeWeight> getClone(List<CpeWeight> a)
        {
            List<CpeWeight> rv = new List<CpeWeight>();
            foreach (CpeWeight cw in a)
            {
                rv.Add(cw.Clone());
            }
            return rv;
        }

        /// <summary>
        /// Copies the dictionary key by key and clones each list through the list overload; an
        /// empty input gives an empty dictionary.
        /// </summary>
        public static Dictionary<int, List<CpeWeight>> getClone(Dictionary<int, List<CpeWeight>> a)
        {
            Dictionary<int, List<CpeWeight>> rv = new Dictionary<int, List<CpeWeight>>();
            foreach (var x in a)
            {
                rv.Add(x.Key, CpeWeight.getClone(x.Value));
            }
            return rv;
        }



        /// <summary>
        /// Probability is printed with four decimal places, so 0.5 shows as 0.5000.
        /// </summary>
        public override string ToString()
        {
            return "CpeIndex: " + CpeIndex + " Weight: " + Weight + " Probablity" + Probability.ToString("f4");
        }
    }
}
