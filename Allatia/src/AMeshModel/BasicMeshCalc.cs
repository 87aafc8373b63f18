/*
 * Builds a neighbour lookup over mmEdges. Each edge is stored in both directions in allPairs, and
 * the list is sorted. Then firstPair and lastPair record, for each head, the index range in
 * allPairs whose edges share that head. mmEdges must be set by Clear or by assignment before
 * SetupHoppingList runs, because the constructor leaves it null.
 */
using System;
using System.Collections.Generic;

namespace AMeshModel
{
    public class BasicMeshCalc
    {
        public List<Edgez> tmEdges;
        public List<Edgez> mmEdges;

        public List<Edgez> allPairs;
        public List<int> firstPair;
        public List<int> lastPair;

        public int meterOffset;

        public BasicMeshCalc() { }
        public void Clear()
        {
            tmEdges = new List<Edgez>();
            mmEdges = new List<Edgez>();
        }

        internal void SetupHoppingList(List<PtResult> raw_results)
        {
            int maxEdgesHead = 0;
            foreach (PtResult pr in raw_results)
                maxEdgesHead = Math.Max(pr.getMeterIndex(), maxEdgesHead);
            maxEdgesHead += this.meterOffset;
            allPairs = new List<Edgez>();

            foreach (Edgez z in this.mmEdges)
            {
                allPairs.Add(z);
                allPairs.Add(z.GetReversed());
            }
            allPairs.Sort();

            this.firstPair = new List<int>();
            this.lastPair = new List<int>();

            // The tables have one slot per head from 0 to the largest meter index plus
            // meterOffset. A -1 in both marks a head with no edges, and a head above that bound
            // throws.
            for (int i = 0; i <= maxEdgesHead; i++)
            {
                firstPair.Add(-1);
                lastPair.Add(-1);
            }

            int last = 0;
            for (int i = 0; i < allPairs.Count; i++)
            {
                Edgez z = allPairs[i];
                // This relies on Sort placing equal heads together. For example, heads 1,1,2 give
                // firstPair[1]=0, lastPair[1]=1, firstPair[2]=2 and, after the loop,
                // lastPair[2]=2.
                if (z.head != last)
                {
                    firstPair[z.head] = i;
                    lastPair[last] = i - 1;
                    last = z.head;
                }
            }
            lastPair[last] = allPairs.Count - 1;

        }
    }
}
