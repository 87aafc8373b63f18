using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using System.Windows.Forms;

namespace AMeshModel.SOLNEVAN
{
}
