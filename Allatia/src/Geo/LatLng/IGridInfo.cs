/*
 * Describes a point grid by its kilometre spacing over a centered area, and can validate itself
 * and derive its bounds and square counts.
 */
namespace ALLATIA.Geo.LatLng {

    public interface IGridInfo {

        double PointSpacingKm { get; set; }
        ICenteredLatLngBounds CenteredLatLngBounds { get; set; }
        bool IsValid(out string msg);
        void GetBoundsAndDimension(out LatLngBounds bounds, out int numWidthSquares, out int numHeightSquares);
    }
}
