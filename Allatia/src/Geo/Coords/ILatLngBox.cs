/*
 * Declares a degree-based bounding box that can test containment and overlap against other boxes
 * and against single points.
 */
namespace ALLATIA.Geo.Coords {

    public interface ILatLngBox {
        double MinLngD { get; }
        double MinLatD { get; }
        double MaxLngD { get; }
        double MaxLatD { get; }
        bool Contains(ILatLngBox b);
        bool IsContainedIn(ILatLngBox b);
        bool Intersects(ILatLngBox b);
        bool Contains(LatLng.ILatLng a);
    }
}
