/*
 * Declares a region type built on LatLngBounds whose GetQuadrant returns 1 for every point.
 */
using ALLATIA.Geo.LatLng;
namespace AMeshModel {
    class QuadTreeRegion : LatLngBounds
    {
        public int GetQuadrant(LatLongPt p)
        {
            return 1;
        }
    }
}
