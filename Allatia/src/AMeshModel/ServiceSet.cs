/*
 * Groups repeater entries by meter: a serviceSet pairs a meter position with a list of repeater
 * values, and a ServiceGroup collects such sets for one meter. Sets are trimmed by removing any
 * entries that appear in a reducer list. A group picks the set with the fewest repeater entries,
 * either the earliest one or a random one among ties drawn from a caller-supplied
 * ThreadSafeRandom.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMeshModel
{
    class serviceSet
    {
        internal int meterpos;
        internal List<int> repeaterMI;

        /// <summary>
        /// Stores the caller's list itself rather than a copy, so later reductions also change that
        /// list.
        /// </summary>
        internal serviceSet(int mpos, List<int> reps)
        {
            meterpos = mpos;
            repeaterMI = reps;
        }

        internal serviceSet(int m)
        {
            meterpos = m;
            repeaterMI = new List<int>();
        }

        public override string ToString()
        {
            return "mPos=" + meterpos + " rmi=" + RapidRecalc.displayList(repeaterMI);
        }


        /// <summary>
        /// Collects matching indices, then removes them from highest to lowest so each removal
        /// leaves the lower indices still valid. Example: [5,7,5] with reducer [5] gives indices
        /// [0,2], removed as 2 then 0, leaving [7].
        /// </summary>
        internal void reduceByIndx(List<int> reducer)
        {
            List<int> subContains1 = new List<int>();
            for (int indx = 0; indx < repeaterMI.Count; indx++)
            {
                if (reducer.Contains(repeaterMI[indx]))
                {
                    subContains1.Add(indx);
                }
            }
            if (subContains1.Count == 0) return;
            subContains1.Reverse();
            foreach (int j in subContains1)
            {
                repeaterMI.RemoveAt(j);
            }
        }

        /// <summary>
        /// Collects matching values, including duplicates, and removes each with Remove, which
        /// drops the first occurrence. Example: [5,7,5] with reducer [5] collects [5,5], so two
        /// removals leave [7].
        /// </summary>
        internal void reduceBy(List<int> reducer)
        {
            List<int> subContains1 = new List<int>();
            for (int indx = 0; indx < repeaterMI.Count; indx++)
            {
                int checker = repeaterMI[indx];
                if (reducer.Contains(checker))
                {
                    subContains1.Add(checker);
                }
            }
            foreach (int j in subContains1)
            {
                repeaterMI.Remove(j);
            }
        }

    }


    class ServiceGroup
    {
        internal int meter;
        internal List<serviceSet> lister;

        internal ServiceGroup(int m)
        {
            meter = m;
            lister = new List<serviceSet>();
        }

        internal serviceSet getSmallest()
        {
            if (lister.Count == 0)
            {
                return null;
            }
            // The first set seeds the minimum whatever its size; a later set replaces it only if
            // it is non-empty and strictly smaller, so ties keep the earliest index.
            int minIndx = 0;
            int min = lister[minIndx].repeaterMI.Count;
            for (int i = 1; i < lister.Count; i++)
            {
                if ((lister[i].repeaterMI.Count > 0) && (lister[i].repeaterMI.Count < min))
                {
                    minIndx = i;
                    min = lister[i].repeaterMI.Count;
                }
            }
            return lister[minIndx];
        }

        internal serviceSet getFromSmallest(ThreadSafeRandom theRan)
        {
            if (lister.Count == 0)
            {
                return null;
            }
            List<int> minIndxs = new List<int>();
            int min = lister[0].repeaterMI.Count;
            minIndxs.Add(0);
            for (int i = 1; i < lister.Count; i++)
            {
                if (lister[i].repeaterMI.Count > 0)
                {
                    if (lister[i].repeaterMI.Count < min)
                    {
                        min = lister[i].repeaterMI.Count;
                        // A new strict minimum discards the earlier ties.
                        minIndxs = new List<int>();
                        minIndxs.Add(i);
                    }
                    else
                    {

                        if (lister[i].repeaterMI.Count == min)
                        {
                            minIndxs.Add(i);
                        }
                    }
                }
            }
            // A single candidate is returned without drawing a random number.
            if (minIndxs.Count == 1)
            {
                return lister[minIndxs[0]];
            }
            // Next(n) returns 0 to n-1, so any tied index can be chosen.
            int from = theRan.Next(minIndxs.Count);
            return lister[minIndxs[from]];
        }

    }
    public class idVal
    {
        public int id;
        public double val;

        public idVal(int a, double v)
        {
            id = a;
            val = v;
        }
    }

}
