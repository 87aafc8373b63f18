using System;

namespace AutoRouterPlacement
{
    /// <summary>
    /// A surjection of TX's onto themselves, keeping track of their multiplicities.
    /// Not used.
    /// </summary>
    public class TXU : IComparable<TXU>
    {
        public int id;
        public int weight;
        
        public TXU(int i, int w) { id = i; weight = w; }

        /// <summary>
        /// Sorts by weight descending.
        /// </summary>
        public int CompareTo(TXU thetxu)
        {
            if (weight < thetxu.weight)
                return 1;
            else if (weight > thetxu.weight)
                return -1;
            else
                return 0;
        }
    }
}
