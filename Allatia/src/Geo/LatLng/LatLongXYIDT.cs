using System.Collections.Generic;
using allatia.geoMap;

namespace ALLATIA.Geo.LatLng
{
    // lat and lon in degrees and  x, y, z -- absolute coordinates in meters
    public class LatLongXYIDT : LatLongPt
    {
        public double x;
        public double y;
        public double z;
        public int ID;

        public LatLongXYIDT(LatLongPt a, int _id)
            : base(a)
        {
            ID = _id;
        }
        public LatLongXYIDT(LatLngHeightLabelPt llhlp, int _id)
            : base(llhlp)
        {
            z = llhlp.height;
            ID = _id;
        }

        /// <summary>
        /// Projects the point; x and y are kept in km from the projection origin.
        /// </summary>
        public void Project_to_UTM_KM(Projection pr)
        {
            pr.latDLngD2xy(latitude, longitude, out x, out y);
            x /= 1000.0;
            y /= 1000.0;
        }

        /// <summary>
        /// Squared distance in km² from the projection origin.
        /// </summary>
        public double getD2KMFromCenter()
        {
            return x * x + y * y;
        }

        /// <summary>
        /// True when a point of the list lies closer than the squared distance d2km (km²).
        /// </summary>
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
