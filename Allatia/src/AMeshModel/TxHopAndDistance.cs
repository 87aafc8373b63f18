/*
 * Collects IHopAndDistance entries keyed by i and keeps the smallest hop for each key. The merge
 * methods pull entries from another collection and can add one hop while doing so, which pushes
 * hop counts outward step by step. trim and SortIHopList order entries by hop and then distance,
 * using the shared comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMeshModel
{
    class TxHopAndDistance
    {
        public List<IHopAndDistance> innerList = new List<IHopAndDistance>();
        /// <summary>
        /// Static wrapper so that List.Sort can use HopAndDistance.Comparer.
        /// </summary>
        static Comparison<IHopAndDistance> comparison = delegate(IHopAndDistance a, IHopAndDistance b) { return HopAndDistance.Comparer(a, b); };
        public TxHopAndDistance() { }

        /// <summary>
        /// Only references are copied, so both collections share the same entry objects. Later
        /// in-place updates made by AddHopper show up in both.
        /// </summary>
        public TxHopAndDistance(TxHopAndDistance rhs)
        {
            this.innerList.AddRange(rhs.innerList);
        }
        public int getCount()
        {
            return this.innerList.Count;
        }
        public int getMinHop()
        {
            // An empty list returns int.MaxValue.
            int min = int.MaxValue;
            foreach (IHopAndDistance had in this.innerList) 
            {
                if (had.hop < min)
                {
                    min = had.hop;
                }
            }
            return min;
        }
        //**********************
        public bool hasHoppingAt(int n)
        {
            foreach (IHopAndDistance had in this.innerList)
            {
                if (had.hop == n)
                {
                    return true;
                }
            }
            return false;
        }//hasHoppingAt
        //**********************
        public override string ToString()
        {
            string s = "n=" + this.innerList.Count + " ";
            foreach(IHopAndDistance had in this.innerList) {
                s += "<" + had.i + "," + had.hop + "," + had.distance.ToString("####.0#") + "> ";
            }
            return s;
        }//TxHopAndDistance.ToString
        //**********************
        public bool AddHopper(IHopAndDistance ihd)
        {
            foreach (IHopAndDistance had in this.innerList)
            {
                if (had.i == ihd.i)
                {
                    if (had.hop == ihd.hop)
                    {
                        //had already exits, 
                        //don't change it but return success anyway
                        return true;
                    }
                    if (had.hop < ihd.hop)
                    {
                        //had already exists and is better.  Return failure
                        //no change anyway
                        return false;
                    }
                    // The existing object is changed in place, so every collection that shares it
                    // sees the update.
                    had.hop = ihd.hop;
                    had.distance = ihd.distance;
                    return true;
                }
            }
            // The passed object itself is stored, not a copy.
            this.innerList.Add(ihd);
            return true;
        }//AddHopper
        //**********************
        public bool merge(TxHopAndDistance rhs)
        {
            bool bOut = false;
            foreach (IHopAndDistance had in rhs.innerList)
            {
                // True means at least one AddHopper call returned true. An equal-hop match also
                // counts, so true does not guarantee a change. New entries are rhs's own objects
                // and are now shared.
                bOut |= this.AddHopper(had);
            }
            return bOut;
        }//merge
        //**********************
        public bool mergePlusHop(TxHopAndDistance rhs)
        {
            bool bOut = false;
            IHopAndDistance plusOneHop;
            foreach (IHopAndDistance had in rhs.innerList)
            {
                // getHopedUp creates new objects, so unlike merge, entries added here are not
                // shared with rhs.
                plusOneHop = had.getHopedUp();
                bOut |= this.AddHopper(plusOneHop);
            }
            return bOut;
        }//mergePlusHop
        //**********************
        public bool mergePlusHopConstrained(TxHopAndDistance rhs, short hop)
        {
            bool bOut = false;
            bool bFound;
            List<IHopAndDistance> outList = new List<IHopAndDistance>();
            foreach (IHopAndDistance got in rhs.innerList)
            {
                bFound = false;
                foreach (IHopAndDistance had in this.innerList)
                {
                    if (had.i == got.i)
                    {
                        bFound = true;
                        // An existing entry is lowered only when rhs's hop plus one beats it. It
                        // is then set to the given hop, not to got.hop+1, and its distance is
                        // kept. For example, had.hop 5, got.hop 2 and hop 3 give 3.
                        if (got.hop + 1 < had.hop)
                        {
                            bOut = true;
                            had.hop = hop;
                        }
                    }
                }
                if (!bFound)
                {
                    // New entries collect in outList and are appended after the loops, so they are
                    // not compared against entries from later rhs items.
                    outList.Add(new IHopAndDistance(got.i, hop, got.distance));
                    bOut = true;
                }
            }
            this.innerList.AddRange(outList);
            return bOut;
        }//mergePlusHopConstrained
        //**********************
        public void trim(int keepBestN)
        {
            // When the list already fits, it is returned early and is not sorted.
            if (this.innerList.Count <= keepBestN)
            {
                return;
            }
            // The sort is in place by hop and then distance, so the first keepBestN entries are
            // the fewest-hop, shortest-distance ones.
            innerList.Sort(comparison);
            List<IHopAndDistance> trimmedList = new List<IHopAndDistance>();
            for (int i = 0; i < keepBestN; i++)
            {
                trimmedList.Add(this.innerList[i]);
            }
            this.innerList = trimmedList;
        }//trim
        //**********************
        public HopAndDistance getHopforTx(int tx)
        {
            foreach (IHopAndDistance had in this.innerList)
            { 
                if (had.i == tx)
                {
                    // Returns a copy of the first entry that matches, so the caller cannot change
                    // the stored entry. Returns null if no entry has that i.
                    return new HopAndDistance(had.hop, had.distance);
                }
            }
            return null;
        }//getHopforTx
        //**********************
        internal void SortIHopList()
        {
            // List.Sort is not stable, so entries with equal hop and distance may change relative
            // order.
            this.innerList.Sort(comparison);
        }//SortIHopList
    }//class TxHopAndDistance
}//namespace
