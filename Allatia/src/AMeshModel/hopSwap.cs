namespace AMeshModel
{
    /// <summary>
    /// A possible move of the meter at position index from an overloaded router to an
    /// underloaded one, with the hop and distance to each.
    /// </summary>
    class hopSwap
    {
        public int index;
        public int from;
        public short fromHop;
        public double fromDistance;
        public int to;
        public short toHop;
        public double toDistance;

        public hopSwap(int index, int from, short fromHop, double fromDistance, int to, short toHop, double toDistance)
        {
            this.index = index;
            this.from = from;
            this.fromHop = fromHop;
            this.fromDistance = fromDistance;
            this.to = to;
            this.toHop = toHop;
            this.toDistance = toDistance;
        }

        /// <summary>
        /// How many hops the meter loses by the move; 0 or less when the new router is as near.
        /// </summary>
        public int getHopDrop()
        {
            return toHop - fromHop;
        }

        /// <summary>
        /// The least hop loss first, then the least added distance.
        /// </summary>
        public static int Comparer(hopSwap a, hopSwap b)
        {
            int c = a.getHopDrop().CompareTo(b.getHopDrop());
            if (c != 0) { return c; }
            return (a.toDistance - a.fromDistance).CompareTo(b.toDistance - b.fromDistance);
        }
    }
}
