/*
 * Describes an area as a center point with a width and height in kilometres.
 */
namespace ALLATIA.Geo.LatLng {
    public interface ICenteredLatLngBounds {
        ILatLng Center { get; set; }
        double WidthKm { get; set; }
        double HeightKm { get; set; }
    }
}
