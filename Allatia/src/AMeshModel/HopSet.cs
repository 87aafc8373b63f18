using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// Maps each transmitter to the hop count by which it is reached
    /// </summary>
    internal class HopSet
    {
        //SortedDictionary: quick test shows .001x O(log n) speed increase over dictionary when looking stuff up, so its is worth it !
        internal SortedDictionary<int, short> dict = new SortedDictionary<int, short>();

        internal HopSet()
        {
           
        }
        internal int getCount()
        {
            return dict.Count;
        }
        internal int getMinHop()
        {
            int n = int.MaxValue;
            if(dict.Count == 0)
            {
                // int.MaxValue means the meter is not connected to any transmitter.
                return n;
            }

            foreach(KeyValuePair<int, short> kvp in dict)
            {
                if(kvp.Value < n)
                {
                    n = kvp.Value;
                }
            }
            return n;
        }
        internal Boolean hasHoppingAt(int n)
        {
            foreach (KeyValuePair<int, short> kvp in dict)
            {
                if(kvp.Value == n)
                {
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            string s = "";
            foreach(KeyValuePair<int, short> kvp in dict)
            {
                s = s + kvp.Key + "<" + kvp.Value + "> ";
            }
            return s;
        }

        /// <summary>
        /// Registers a transmitter that is routing power to 'this'.  If there is a better (shorter time) command structure dont overwrite
        /// </summary>
        internal Boolean AddHopper(int tx, short h)
        {
            short currentH;
            if (dict.TryGetValue(tx, out currentH))
            {
                // Adding an entry at the same hop changes nothing, so merges that repeat a route
                // report no change.
                if (currentH == h)
                {
                    return false;
                }
                else if (currentH < h)
                {
                    return false; //we already have a faster route to the central command or the ultimate output system
                }
            }
            // This adds a new transmitter or replaces a longer route with a shorter one.
            dict[tx] = h;
            return true;
        }

        internal Boolean merge(HopSet rhs)
        {
            Boolean changed = false;
            foreach (KeyValuePair<int,short> kvp in rhs.dict)
            {
                changed |= AddHopper(kvp.Key, kvp.Value);
            }
            return changed;
        }

        internal Boolean mergePlusHop(HopSet rhs)
        {
            Boolean changed = false;
            foreach (KeyValuePair<int, short> kvp in rhs.dict)
            {
                // Each incoming route is one hop longer than it is at the neighbour.
                changed |= AddHopper(kvp.Key, (short)(kvp.Value+1));
            }
            return changed;
        }
        internal void trim(int keepBestN)
        {
            if(dict.Count <= keepBestN)
            {
                return;
            }

            var v2 = new SortedDictionary<int, short>();
            int flex = keepBestN;
            foreach (KeyValuePair<int, short> kvp in dict.OrderBy(key => key.Value))
            {
                v2.Add(kvp.Key, kvp.Value);
                // This keeps the keepBestN entries with the lowest hop counts. For example, with
                // keepBestN 2, the entries {a:3, b:1, c:2} become {b:1, c:2}; ties keep the order
                // of the sort.
                if(flex-- <= 1)
                {
                    break;
                }
            }
            dict = v2;
        }
    }
}
