using ALLATIA.Util;

namespace AMeshModel
{
    /// <summary>
    /// One row of Sorting.txt: a meter, the router it is assigned to and how many routers reach
    /// it.
    /// </summary>
    public class SortEssentials : ICSVReadable
    {
        public int meterIndex;
        public int assignedTx;
        public int routerCount;

        public SortEssentials() { }

        public SortEssentials(PtHopResult res)
        {
            meterIndex = res.meterIndex;
            assignedTx = res.AssignedTx;
            routerCount = res.txhopdist.getCount();
        }

        public string ToCSV()
        {
            return meterIndex + ", " + assignedTx + ", " + routerCount;
        }

        public bool ReadCSVLine(string[] a)
        {
            if (a.Length < 3) { return false; }
            return int.TryParse(a[0], out meterIndex) && int.TryParse(a[1], out assignedTx) && int.TryParse(a[2], out routerCount);
        }
    }
}
