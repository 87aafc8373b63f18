using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using System.Windows.Forms;
using ALLATIA.Geo.GIS;
using mxxAssistantRev9;
using allatia.geoMap;

namespace AMeshModel.SOLNEVAN
{
}
