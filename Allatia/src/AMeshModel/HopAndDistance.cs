/*
 * Holds a hop count with a distance, and orders such pairs by fewest hops and then by shortest
 * distance. IHopAndDistance adds an integer key i. Its getHopedUp method makes a copy that is one
 * hop further, which lets hop counts be carried from one node to the next.
 */
using System.Collections.Generic;

namespace AMeshModel
{
    class HopAndDistance
    {
        public short hop;
        public double distance;
        public HopAndDistance(short h, double d)
        {
            this.hop = h;
            this.distance = d;
        }
        /// <summary>
        /// With no distance given, a fixed default distance is used. IHopAndDistance(int, short)
        /// uses a different default.
        /// </summary>
        public HopAndDistance(short h)
        {
            this.hop = h;
            this.distance = 98765.0;
        }
        public HopAndDistance(HopAndDistance had)
        {
            this.hop = had.hop;
            this.distance = had.distance;
        }
        /// <summary>
        /// Hop count is compared first, and distance only breaks ties. For example, (hop 1,
        /// distance 50.0) sorts before (hop 2, distance 10.0). Returning 0 means both fields are
        /// equal.
        /// </summary>
        public static int Comparer(HopAndDistance a, HopAndDistance b)
        {
            if (a.hop < b.hop)
            {
                return -1;
            }
            if (a.hop > b.hop)
            {
                return 1;
            }
            if (a.distance < b.distance)
            {
                return -1;
            }
            if (a.distance > b.distance)
            {
                return 1;
            }
            return 0;
        }//Comparer
        //*******************
        public override string ToString()
        {
            // The format always shows at least one decimal digit and at most two, and drops a
            // leading zero. For example, 12.345 prints as "12.35" and 0.5 as ".5".
            return " h= " + this.hop + " d=" + this.distance.ToString("#######.0#");
        }//ToString
    }//class HopAndDistance
    //*********************************************
    class IHopAndDistance : HopAndDistance
    {
        public int i;
        public IHopAndDistance(int i, short h, double d) : base(h,d)
        {
            this.i = i;
        }
        public IHopAndDistance(int i, short h) : base(h, 99999.9)
        {
            this.i = i;
        }
        public IHopAndDistance(IHopAndDistance had) : base(had.hop, had.distance)
        {
            this.i = had.i;
        }
        /// <summary>
        /// The result is a new object, so this instance is not changed. Only hop is incremented. i
        /// and distance are copied as they are.
        /// </summary>
        public IHopAndDistance getHopedUp()
        {
            return new IHopAndDistance(this.i, (short)(this.hop + 1), this.distance);
        }
         public override string ToString()
        {
            return this.i + " h= " + this.hop + " d=" + this.distance.ToString("#######.0#");
        }//ToString
   }//class IHopAndDistance
}//namespace
