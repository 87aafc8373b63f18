/*
 * Pairs a parent index with an integer distance, set once by the constructor and printed by
 * ToString.
 */
namespace AMeshModel
{
    class ParentDist
    {
        internal int parentIndex;
        internal int distance;

        internal ParentDist(int p,int d)
        {
            parentIndex = p;
            distance = d;
        }

        override public string ToString()
        {
            return "par=" + parentIndex + "distance=" + distance.ToString();
        }
    }
}
