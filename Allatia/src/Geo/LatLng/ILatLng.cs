/*
 * Declares a read-only coordinate in both degrees and radians, plus a holder with a settable
 * location.
 */
namespace ALLATIA.Geo.LatLng {

    public interface ILocation {
        ILatLng Location { get; set; }
    }

    public interface ILatLng {
        double LatD { get; }
        double LngD { get; }
        double LatR { get; }
        double LngR { get; }

    }
}
