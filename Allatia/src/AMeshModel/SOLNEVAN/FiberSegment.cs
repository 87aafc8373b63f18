/*
 * Plain holder for the two endpoints of a fiber segment.
 */
using AMeshModel.SOLNEVAN;
using ALLATIA.Geo.LatLng;

namespace AMeshModel.SOLNEVAN
{
    public class FiberSegment
    {
        public LatLongPt loc1;
        public LatLongPt loc2;
    }
}
