using System;
using System.Linq;


namespace ALLATIA.Geo.LatLng
{
    /// <summary>
    /// Maps lng/lat to grid cells of delLat degrees on both axes. It keeps the bounds by reference,
    /// so later changes to them shift the indices but not Wide and Hi.
    /// </summary>
    public class Locator
    {
        LatLngBounds llb;
        double delLat = 1.0;
        int Wide;
        int Hi;

        public Locator(LatLngBounds LLB, double DELLAT)
        {
            llb = LLB;
            delLat = DELLAT;
            // The cast truncates. Example: a 1.05-degree width with DELLAT 0.1 gives Wide 10, so
            // the last partial strip falls outside getIndexWhenInside.
            Wide = (int)(llb.LngWide() / DELLAT);
            Hi = (int)(llb.LatHi() / DELLAT);
        }

        /// <summary>
        /// Output the (i,j) index given a (x=lng,y=lat) by scaling each latitude and longitudes
        /// Indexing them from 0-..n-1 by scale delLat (both lat & long) where the minimum axis
        /// points are at MinLat & MInLong in the bounding box param.
        /// 
        /// Pay close attention to available memory, since this can generate very large
        /// grids of 1D or 2D dimension. I.E. how fine are you generating the grid?
        /// degrees? kilometers? meters?
        /// </summary>
        /// <param name="LngI">The Ith (out) bin column (longitude column) index</param>
        /// <param name="LatI">The J (out) bin row (latitude row) index </param>
        public void getIndex(double lng, double lat,  out int LngI,out int LatI)
        {

            // Values are clamped into the box, so points beyond either edge land in the first or
            // last cell. A point exactly on the max edge can give index Wide or Hi, one past the
            // last full cell.
            double lt = Math.Min(lat,llb.latMax);
            double lg = Math.Min(lng,llb.lngMax);

            LatI = (int) ((lt - llb.latMin) / delLat);
            LngI = (int)((lg - llb.lngMin) / delLat);

            LatI = Math.Max(0, LatI);
            LngI = Math.Max(0, LngI);
        }

        /// <summary>
        /// Like get index, but will live inside or flag the even if  its outside the larger
        /// display LLB given to you
        /// </summary>
        public bool getIndexWhenInside(double lng, double lat, out int LngI, out int LatI)
        {
            // Casting to int truncates toward zero, so values slightly below the min edge give
            // index 0 and are accepted here.
            LatI = (int)((lat - llb.latMin) / delLat);
            LngI = (int)((lng - llb.lngMin) / delLat);
            if (LatI < 0) return false;
            if (LngI < 0) return false;
            if (LatI >= Hi) return false;
            if (LngI >= Wide) return false;
            return true;
        }

    }
}
