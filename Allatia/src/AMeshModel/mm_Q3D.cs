using ALLATIA.Core.Query;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
}
