using System;
using System.Collections.Generic;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Geo;

namespace AMeshModel
{
    class PointDistSort
    {
        public PtResultI thePt;
        int nearestMeter;
        public PointDistSort(PtResultI pt, double dKM)
        {
            thePt = pt;
            // Kilometres are truncated to whole metres, so 1.2345 km becomes 1234 and points
            // within the same metre sort as equal.
            nearestMeter = (int)(dKM * 1000);
        }
        public static void SortForClosest(List<PointDistSort> pds)
        {
            pds.Sort(delegate(PointDistSort a, PointDistSort b)
            {
                // Ascending by metre distance, nearest first; the subtraction stays in int range
                // for any distance under about 2.1 million km.
                return (a.nearestMeter - b.nearestMeter);
            }
            );
        }
    }

    public class LatLngLabelPtComparer : IComparer<LatLongLabelPt>
    {
        /// <summary>
        /// Coordinates within this tolerance count as equal, so the comparer is not transitive
        /// across chains of close points.
        /// </summary>
        const double eps = 0.000001;
        /// <summary>
        /// Returns 1 when y is further north (or east at equal latitude), so sorting puts the
        /// highest latitude first.
        /// </summary>
        public int Compare(LatLongLabelPt x, LatLongLabelPt y)
        {
            if (y.latitude > x.latitude + eps) return 1;
            if (y.latitude < x.latitude - eps) return -1;
            if (y.longitude > x.longitude + eps) return 1;
            if (y.longitude < x.longitude - eps) return -1;
            return 0;
        }
    }

    /// <summary>
    /// Two results are the same point when their meter index matches, whatever their other fields
    /// hold.
    /// </summary>
    class PtResultComparerByMeterIndex : IEqualityComparer<PtResult>
    {
        public bool Equals(PtResult x, PtResult y)
        {

            //Check whether the compared objects reference the same data.
            if (Object.ReferenceEquals(x, y)) return true;

            //Check whether any of the compared objects is null.
            if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null)) return false;

            //Check whether the meter indices are equal.
            return x.meterIndex == y.meterIndex;
        }

        public int GetHashCode(PtResult pt)
        {
            //Check whether the object is null
            if (Object.ReferenceEquals(pt, null)) return 0;

            //Get hash code for the meter index.
            return pt.meterIndex.GetHashCode();
        }
    }
}
