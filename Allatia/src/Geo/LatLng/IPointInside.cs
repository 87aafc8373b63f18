/*
 * Declares one test for whether a point lies inside a region.
 */
namespace ALLATIA.Geo.LatLng {
    public interface IPointInside {
        bool PointIsIn(LatLongPt a);
    }

}
