/*
 * Expands a cluster's parent outward through a neighbour map, one hop layer at a time, to gather
 * repeater indexes. The constructor fixes the layer count and holds the first cluster.
 * setupRepHoping must run before GetRepeaterIndexes, which only concatenates the layers that
 * setupRepHoping filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMeshModel
{
    public class ClusterSet
    {
        public int maxHop = 3;

        public List<SampleCluster> clusters = new List<SampleCluster>();
        public List<List<int>> hopLayers = new List<List<int>>();
        //======================================================================
        public ClusterSet(int hopmax, SampleCluster original)
        {
            maxHop = hopmax;
            clusters.Add(original);
            for (int i = 0; i < maxHop; i++)
            {
                hopLayers.Add(new List<int>());
            }
        }
        //======================================================================
        public Int32 setupRepHoping(Dictionary<Int32, List<Int32>> dictN)
        {
            // Example: dictN {5:[1,2], 1:[2,3], 2:[3]}, parent 5 and maxHop 3 give layers [1,2],
            // [2,3] and [3], and the method returns 5. If the parent has no entry, the layers stay
            // empty and 0 is returned.
            Int32 tot = 0;
            int parent = clusters[0].parIndex;
            List<Int32> plist;
            if(dictN.TryGetValue(parent,out plist))
            {
                // Layer 0 is the dictionary's own list object, not a copy.
                hopLayers[0] = plist;
                tot += hopLayers[0].Count;
                for (int i = 1; i < maxHop; i++)
                {
                    hopLayers[i] = getnextGen(hopLayers[i - 1], dictN);
                    tot += hopLayers[i].Count;
                }
            }
            return tot;
        }
        //======================================================================
        public List<Int32> GetRepeaterIndexes()
        {
            List<int> listi = new List<int>();
            for (int i = 0; i < hopLayers.Count; i++)
            {
                listi.AddRange(hopLayers[i]);
            }
            return listi;

        }
        //======================================================================
        private List<Int32> getnextGen(List<Int32> prev, Dictionary<Int32, List<Int32>> dictN)
        {
            // The set removes duplicates within one layer only. An index can still reappear in a
            // later layer, and GetRepeaterIndexes keeps those repeats.
            HashSet<Int32> hs = new HashSet<Int32>();
            foreach (int i in prev)
            {
                List<int> plist;
                if (dictN.TryGetValue(i, out plist))
                {
                    foreach (int j in plist)
                    {
                        hs.Add(j);
                    }
                }
            }
            return hs.ToList();
        }
    }
}
