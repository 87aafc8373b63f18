/*
 * Extends a lat/long point with elevation and height values, which are set either through the
 * four-argument constructor or directly on the public fields, and appends both to the base point's
 * fixed-format text in ToString.
 */
using ALLATIA.Geo.LatLng;

namespace ALLATIA.Core.Cache
{
    #region LatLng Height Elev Pt
    public class LatLngHeightElevPt : LatLongPt
    {
        public double elev;
        public double height;
        public LatLngHeightElevPt() { }
        public LatLngHeightElevPt(LatLongPt llp)
            : base(llp)
        {
        }
        public LatLngHeightElevPt(double lata, double longa)
            : base(lata, longa)
        {
        }

        /// <summary>
        /// Arguments come as height then elev, the reverse of the field order above.
        /// </summary>
        public LatLngHeightElevPt(double lata, double longa, double _height, double _elev)
            : base(lata, longa)
        {
            elev = _elev;
            height = _height;
        }

        public override string ToString()
        {
            return base.ToFixedString() + "elev==" + elev.ToString("f3") + height.ToString("f3");
        }
    }
    #endregion
}
