/*
 * Adds a weight, grid ID and scratch integer to a planar point and merges two points into their
 * weighted centre.
 */
using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
    public class PtResultIWG : PtResultI
    {
        public double Weight;
        public int gridID;

        /// <summary>
        /// unfortunately PtResultI cannot have the scratch member...
        /// </summary>
        public int scratch;

        public double getdistance2KM()
        {
            return this.x * this.x + this.y * this.y;
        }
        internal PtResultIWG(AutoRouterPlacement.CPEForLeveling c, int mt) : base(c,mt) 
        {

            this.Weight = c.sample_population;
        }

        internal PtResultIWG(MeterPt mpt)
            : base(mpt)
        {

        }

        internal PtResultIWG(PtResultIWG a):base(a)
        {
            this.Weight=a.Weight;
            this.gridID=a.gridID;
        }

        /// <summary>
        /// Returns a copy of a moved to the weighted mean of both positions, carrying the summed
        /// weight: a at x=0 with weight 1 and b at x=3 with weight 2 give x=2 with weight 3. With
        /// both weights 0 it returns an unchanged copy of a. Only x and y move; latitude and
        /// longitude stay those of a.
        /// </summary>
        public static PtResultIWG GetAveragePt(PtResultIWG a, PtResultIWG b)  
        {
            PtResultIWG result = new PtResultIWG(a);

            double totalWeight = a.Weight + b.Weight;
            if (totalWeight == 0) { return result; }
            float x = (float)((a.x * a.Weight + b.x * b.Weight) / totalWeight);
            float y = (float)((a.y * a.Weight + b.y * b.Weight) / totalWeight);
            result.x = x;
            result.y = y;

            result.Weight = totalWeight;
            return result;
        }

    }
}
