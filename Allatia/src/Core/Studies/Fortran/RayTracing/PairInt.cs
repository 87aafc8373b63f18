/*
 * Ordered pair of integers that can be sorted, printed as "head tail", and added component-wise.
 */
using System;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public struct PairInt : IComparable<PairInt>
    {
        public int head;
        public int tail;

        public PairInt(int h, int t)
        {
            head = h;
            tail = t;
        }

        public PairInt(PairInt pi)
        {
            head = pi.head;
            tail = pi.tail;
        }

        public override string ToString()
        {
            return head.ToString() + " " + tail.ToString();
        }

        /// <summary>
        /// Orders by head first and uses tail only to break ties: (1,5) against (1,7) gives -1, and
        /// (2,0) against (1,9) gives 1.
        /// </summary>
        public int CompareTo(PairInt thepair)
        {
            if (head < thepair.head)
            {
                return -1;
            }
            if (head > thepair.head)
            {
                return 1;
            }
            if (tail < thepair.tail)
            {
                return -1;
            }
            if (tail > thepair.tail)
            {
                return 1;
            }
            return 0;
        }

        public static PairInt operator +(PairInt x, PairInt y)
        {
            return new PairInt(x.head + y.head, x.tail + y.tail);
        }
    }
}
