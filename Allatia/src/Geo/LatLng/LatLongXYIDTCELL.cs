namespace ALLATIA.Geo.LatLng
{
    // lat and lon in degrees and  x, y, z -- absolute coordinates in meters
    public class LatLongXYIDTCELL : LatLongXYIDT
    {
        /// <summary>
        /// Grid cell indices; neither constructor sets them, so they start at 0.
        /// </summary>
        public int cellX;
        public int cellY;
        public LatLongXYIDTCELL(LatLongPt a)
            : base(a, 0)
        {
        }
        public LatLongXYIDTCELL(LatLngHeightLabelPt llhlp, int _id)
            : base(llhlp, _id)
        {
        }
    }
}
