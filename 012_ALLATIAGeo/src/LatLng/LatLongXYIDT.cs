using System.Collections.Generic;

namespace ALLATIA.Geo.LatLng
{
    /// <summary>
    /// A point with an ID and its projected position (x, y in km, z the height in metres), for
    /// thinning point sets by distance.
    /// </summary>
    public class LatLongXYIDT : LatLongPt
    {
        public int ID;
        public double x;
        public double y;
        public double z;

        public LatLongXYIDT(LatLongPt a, int _id)
            : base(a)
        {
            ID = _id;
        }

        public LatLongXYIDT(LatLngHeightLabelPt llhlp, int _id)
            : base(llhlp)
        {
            ID = _id;
            z = llhlp.height;
        }

        /// <summary>
        /// Sets x and y, in km, from the projection (e.g. a transverse Mercator centred on the
        /// point set).
        /// </summary>
        public void Project_to_UTM_KM(allatia.geoMap.Projection proj)
        {
            proj.latDLngD2xy(latitude, longitude, out x, out y);
            x *= 0.001;
            y *= 0.001;
        }

        /// <summary>Squared distance, in km², from the projection's origin.</summary>
        public double getD2KMFromCenter()
        {
            return x * x + y * y;
        }

        /// <summary>True when a point of the list lies within the squared distance d2km (km²).</summary>
        public bool ptIsInside(double d2km, List<LatLongXYIDT> pts)
        {
            foreach (LatLongXYIDT p in pts)
            {
                double dx = p.x - x;
                double dy = p.y - y;
                if (dx * dx + dy * dy < d2km)
                    return true;
            }
            return false;
        }
    }
}
