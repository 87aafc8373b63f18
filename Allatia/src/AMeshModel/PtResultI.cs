/*
 * Extends a meter result with a planar position in kilometres relative to a map projection, a
 * local index, a list of parent node indices and a repeater flag. SetRelativePositionKM must run
 * before any distance method, since they all read x and y. Distances between points are returned
 * squared, in km², while getRadKM gives the true distance from the projection origin.
 * SortFromCenter orders points by squared distance from that origin, held in scratchInt.
 */
using System;
using System.Collections.Generic;
using allatia.geoMap;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    public class PtResultI : PtResult 
    {
        int local_index;
        internal float x;
        internal float y;

        internal List<int> parentNodes = new List<int>();


        internal int Local_index
        {
            get { return local_index; }
            set { this.local_index = value; }
        }

        bool isaRepeater;
        public bool IsaRepeater
        {
            get { return isaRepeater; }
            set { isaRepeater = value; }
        }
#region constructors
        internal PtResultI(PtResultI pt) : base(pt) 
        {
            local_index = pt.local_index;
            x = pt.x;
            y = pt.y;
            this.IsaRepeater = pt.IsaRepeater;
        }

        internal PtResultI(AutoRouterPlacement.CPEForLeveling c, int meterType)
            : base(c.latitude, c.longitude, c.index, meterType)
        {
            Antenna_height = (float)c.height;
        }

        

        /// <summary>
        /// local_index stays 0 here and the meter type is set to -1.
        /// </summary>
        internal PtResultI(LatLongPt p, int i) : base(p.latitude, p.longitude, i, -1) { }
        /// <summary>
        /// Here local_index takes the same value as the meter index.
        /// </summary>
        internal PtResultI(LatLongPt p, int mt, int i) : base(p.latitude, p.longitude, i, mt) { local_index = i; }

        internal PtResultI(PtResult pt) : base(pt) { }

        internal PtResultI(ALLATIA.Core.SmartGrid.MeterPt pt) : base(pt) { }

        internal PtResultI(PtResult pt, int index) : base(pt) { this.local_index = index; }

#endregion constructors      

        public override string ToString()
        {
            return (this.getRadKM().ToString("f3") + " LI: " + local_index + ", x: " + x + ", y: " + y + " " + base.ToString());
        }

        internal void SetRelativePositionKM(Projection proj)
        {
            double x2, y2;
            // The projection returns metres; they are scaled to kilometres and stored as float.
            proj.latDLngD2xy(latitude, longitude, out x2, out y2);
            x = (float)(x2 * .001);
            y = (float)(y2 * .001);
        }

        /// <summary>
        /// Squared distance with no square root, cheap for comparisons: points 3 km apart in x and
        /// 4 km apart in y give 25.
        /// </summary>
        internal float getD2_KM(PtResultI b)
        {
            float yi = y - b.y;
            float xi = x - b.x;
            return yi * yi + xi * xi;
        }

        internal static float getD2km(PtResultI a, PtResultI b)
        {
            float yi = a.y - b.y;
            float xi = a.x - b.x;
            return yi * yi + xi * xi;
        }

       


        internal double getDistance2KM()
        {            
            return this.x * this.x + this.y * this.y;
        }
        internal double getRadKM()
        {
            return (Math.Sqrt(this.x * this.x + this.y * this.y));
        }
        /// <summary>
        /// Converts km² to m² as an int: x=3, y=4 gives 25,000,000. An int holds this only up to
        /// about 46 km from the origin.
        /// </summary>
        internal int getDistance2M()
        {
            return (int)(1e6 * (this.x * this.x + this.y * this.y));
        }

        internal float getdistance2KM(float xx, float yy)
        {
            return (this.x - xx) * (this.x - xx) + (this.y - yy) * (this.y - yy);
        }

        internal static void SortFromCenter(List<PtResultI> pts, bool initScratch = false)
        {
            if (initScratch)
            {
                foreach(PtResultI p in pts)
                {
                    p.scratchInt=p.getDistance2M();
                }
            }
            // The comparison subtracts scratchInt values, so it orders by distance only if
            // scratchInt already holds the squared distance, either from initScratch or an earlier
            // call.
            pts.Sort((x, y) => (x.scratchInt - y.scratchInt));
        }


    }
}
