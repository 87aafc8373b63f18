/*
 * Keeps one process-wide table of costs for towers. SetupCosts stores costs keyed by label,
 * together with a default cost. SetupCostIndex then re-keys those costs by each tower's Index.
 * getCost reads by index and falls back to the default. SetupCostIndex must run before getCost,
 * because the index dictionary is only created there.
 */
using System.Collections.Generic;

namespace AMeshModel.AutoPlacement
{
    public sealed class LookupCostsSingleton
    {
        double DefaultCost = 100;
        Dictionary<string, double> dictLabelCost;
        Dictionary<int, double> dictIndexCost;
        internal bool usingCost()
        {
            return dictLabelCost != null;
        }
        internal void SetupCosts(Dictionary<string, double> dCost, double defaultCost)
        {
            DefaultCost = defaultCost;
            if (dCost == null || dCost.Count == 0)
            {
                dictLabelCost = null;
                return;
            }
            // The map is copied, so later edits to the caller's dictionary do not change the
            // costs.
            dictLabelCost = new Dictionary<string, double>(dCost);
        }
        internal void SetupCostIndex(List<AutoRouterPlacement.TowerProxy> towers)
        {
            dictIndexCost = new Dictionary<int, double>();
            // With no label costs the index map stays empty, so every getCost returns DefaultCost.
            if (!usingCost())return;
            double value ;
            foreach (AutoRouterPlacement.TowerProxy tp in towers)
            {
                // Towers whose label has no cost are left out. If two towers share an Index, the
                // later one wins.
                if (dictLabelCost.TryGetValue(tp.label,out value))
                dictIndexCost[tp.Index] = value;
            }
        }
        internal double getCost(int index)
        {
            double c= DefaultCost;
            // TryGetValue sets c to 0 when the key is missing, so the next line puts the default
            // back. A stored cost of exactly 0 is also replaced by the default.
            dictIndexCost.TryGetValue(index,out c);
            if (c == 0) c = DefaultCost;
            return c;
        }
        private LookupCostsSingleton()
        {
        }
        private class Nestedx
        {
            static Nestedx()
            {
            }
            public Nestedx() { }
            internal static readonly LookupCostsSingleton instance = new LookupCostsSingleton();
        }
        public static LookupCostsSingleton Instance
        {
            get { return Nestedx.instance; }
        }
    }
}
