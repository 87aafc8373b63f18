/*
 * Groups points around one parent: the meters sharing parIndex and the repeaters seen, along with
 * the deepest hop count among them. The constructor sets the parent from the first point. Addem
 * sorts later points against that parent, and the count methods read the two lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMeshModel
{
    public class SampleCluster
    {
        public int maxHopDepth = -1;

        public List<PtResultI> theMeters = new List<PtResultI>();
        public List<PtResultI> theRepeaters = new List<PtResultI>();
        public int rootIndex;
        public int parIndex;

        public SampleCluster(PtResultI ameter)
        {
            // A repeater seeds its own cluster, so its meterIndex is both parent and root. For a
            // meter, rootIndex stays 0 until a repeater is added.
            if (ameter.IsaRepeater)
            {
                theRepeaters.Add(ameter);
                parIndex = ameter.meterIndex;
                rootIndex = parIndex;
            }
            else
            {
                theMeters.Add(ameter);
                parIndex = ameter.parentIndex;
            }
            setHop(ameter);
        }

        public Int32 getTotal()
        {
            return theMeters.Count + theRepeaters.Count;
        }
        public Int32 getInstalledRep()
        {
            int rc = 0;
            foreach (PtResultI p in theRepeaters)
            {
                if (p.isInstalled)
                {
                    rc++;
                }
            }
            return rc;
        }
        public Int32 getTotalRequired()
        {
            return theMeters.Count + getInstalledRep();
        }
        public override string ToString()
        {
            return "hop:"+maxHopDepth+" root="+rootIndex+"  par="+parIndex+"   repco:"+theRepeaters.Count+"   mecow: "+theMeters.Count;
        }
        private void setHop(PtResultI pt)
        {
            if (pt.hops > maxHopDepth)
            {
                maxHopDepth = pt.hops;
            }
        }
        public void Addem(PtResultI pti)
        {
            // The parent test comes first, so a repeater whose parent is parIndex is filed as a
            // meter. A non-repeater with another parent is not stored, but its hops can still
            // raise maxHopDepth. rootIndex follows the latest repeater added.
            if (parIndex == pti.parentIndex)
            {
                theMeters.Add(pti);
            }
            else if (pti.IsaRepeater)
            {
                theRepeaters.Add(pti);
                rootIndex=pti.meterIndex;
            }
            setHop(pti);
        }

        public void MoveClusterMeters(SampleCluster sc)
        {
            // Only meters move; sc's repeaters are not copied.
            maxHopDepth = Math.Max(maxHopDepth, sc.maxHopDepth);
            theMeters.AddRange(sc.theMeters);
        }
        //==================================================================
        public string getInstalledMeterIndexes()
        {
            // Lists meters first, then repeaters, whether installed or not. When both lists are
            // empty the result is an empty string.
            List<string> list = theMeters.ConvertAll((p) => p.meterIndex.ToString());
            list.AddRange(theRepeaters.ConvertAll((p) => p.meterIndex.ToString()));
            return String.Join(",", list);
        }
        //==================================================================
    }
}
