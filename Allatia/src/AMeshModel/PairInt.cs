/*
 * Holds an ordered pair of ints that sorts by head and then by tail, adds component-wise, and
 * hashes both halves packed into one 64-bit value.
 */
using System;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    public struct PairInt : IComparable<PairInt>
    {
        public int head;
        public int tail;

        public PairInt(int h, int t)  { head = h; tail=t;}
        public PairInt(PairInt pi)  { head = pi.head; tail=pi.tail;}

        public override string ToString()
        {
            return head.ToString() + " " + tail.ToString();
        }

        public string ToCSVString()
        {
            return head.ToString("0.##") + ","+tail.ToString("0.##");
        }

        /// <summary>
        /// Orders lexicographically: (1,9) sorts before (2,0), and (2,0) before (2,5); returns 0
        /// only when both fields match.
        /// </summary>
        public int CompareTo(PairInt thepair)
        {
            if (head < thepair.head) { return -1; }
            if (head > thepair.head) { return 1; }
            if (tail < thepair.tail) { return -1; }
            if (tail > thepair.tail) { return 1; }
            return 0;
        }

        public static PairInt operator +(PairInt x, PairInt y)
        {
            return new PairInt(x.head +y.head, x.tail+y.tail);
        }

        public override int GetHashCode()
        {
            // head goes to the upper 32 bits and tail fills the lower 32; tail is cast to uint so
            // a negative tail does not sign-extend over head. (1,2) packs to 0x0000000100000002.
            ulong a = (ulong)this.head << 32 | (uint)this.tail;// widen first
            return (a.GetHashCode());
        }
    }
}
