/*
 * Contract for objects that expose a settable latitude/longitude point.
 */
using ALLATIA.Geo.LatLng;
namespace ALLATIA.Core.Cache
{
    public interface ILocation
    {
        LatLongPt Location { get; set; }
    }
}
