/*
 * Maps latitude/longitude positions in a bounding box to row-major indices of square cells about
 * gridKM on a side. The constructor turns the cell size into cells per degree, shrinking longitude
 * by the cosine of the box's average latitude. Both lookups measure from the box's minimum corner.
 */
using System;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    internal class GridIndexManager
    {
        internal GridIndexManager(double _gridKM, LatLngBounds _llb)
        {
            gridKM = _gridKM;
            llb = _llb;

            double avgLat = llb.getAverageLatitude();
            double cosLat = Math.Cos(avgLat * Constants.DegreesToRadians);
            double wide = llb.LngWide() * BnaLength.KM_PER_DEGREE * cosLat;
            numWide = 1 + (int)(wide / gridKM);

            gridLatHI_inv = BnaLength.KM_PER_DEGREE / gridKM;
            gridLongWide_inv = gridLatHI_inv * cosLat;
        }

        /// <summary>
        /// Row times numWide plus column; for example, with numWide 10, row 2 column 3 gives 23.
        /// Coordinates are not clamped to the box.
        /// </summary>
        internal int getIndex(double lat, double lng)
        {
            int il = (int)((lat - llb.latMin) * gridLatHI_inv);
            int ir = (int)((lng - llb.lngMin) * gridLongWide_inv);
            return il * numWide + ir;
        }
        /// <summary>
        /// dist2 is the squared offset from the cell centre, in unscaled degrees of latitude and
        /// longitude.
        /// </summary>
        internal int getIndexAndDistanceSquared(double lat, double lng, out double dist2)
        {
            double il = (int)((lat - llb.latMin) * gridLatHI_inv);
            double ir = (int)((lng - llb.lngMin) * gridLongWide_inv);
            double dohi = (lat - llb.latMin) - ((double)il + 0.5) / gridLatHI_inv;
            double dowide = (lng - llb.lngMin) - ((double)ir + 0.5) / gridLongWide_inv;
            dist2 = dowide * dowide + dohi * dohi;
            return (int)il * numWide + (int)ir;
        }

        double gridKM;
        LatLngBounds llb;
        double gridLatHI_inv;
        double gridLongWide_inv;
        int numWide;
    }
}
