/*
 * Holds a center point plus a width and height in kilometers, built empty, from explicit values,
 * or copied from another instance.
 */
namespace ALLATIA.Geo.LatLng
{
    public class CenteredLatLngBounds : ICenteredLatLngBounds
    {
        public ILatLng Center { get; set; }

        public double  WidthKm { get; set; }

        public double HeightKm { get; set; }

        public CenteredLatLngBounds()
        {
            Center = new LatLongPt();
        }

        public CenteredLatLngBounds(ILatLng center,double widthKm,double heightKm)
        {
            Center = center;
            WidthKm = widthKm;
            HeightKm = heightKm;
        }

        public CenteredLatLngBounds(ICenteredLatLngBounds other)
        {
            // Only the Center reference is copied, so both instances share one center object.
            Center = other.Center;
            WidthKm = other.WidthKm;
            HeightKm = other.HeightKm;
        }
    }
}
