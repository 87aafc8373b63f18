/*
 * Groups all rays read for one receiver point with that receiver's summary values: received power,
 * mean time of arrival and delay spread. The paths parser uses the full constructor once a
 * receiver's last ray is read; the one-argument constructor makes an empty receiver whose power is
 * set to noPowerValue.
 */
namespace ALLATIA.Core.FileIO.Export.Remcom
{
    using System.Collections.Generic;
    using ALLATIA.Core.ALLATIAColor;

    public partial class PathsToKML
    {
        public class RcvrRayPath
        {
            /// <summary>
            /// Marker power for a receiver built without rays; it lies far below every value in the
            /// default color map.
            /// </summary>
            private const double noPowerValue = -3333;

            public double rcvPwr = double.MinValue;
            public int rxPtNum = -1;

            public double meanTimeOfArrival;
            public double delaySpread;

            public List<RayPath> rayPathList;

            public RcvrRayPath(double rcvPwr, double mtoa, double dSpread, int _rxPtNum,
                               List<RayPath> rayPathList)
            {
                this.meanTimeOfArrival = mtoa;
                this.delaySpread = dSpread;
                this.rcvPwr = rcvPwr;
                rxPtNum = _rxPtNum;
                this.rayPathList = rayPathList;
            }

            // no power created from a RcvrRayPath is a bogus point
            // ie. there was a ray that did not create a cef point
            public RcvrRayPath(int _rxPtNum)
            {
                this.meanTimeOfArrival = 0.0;
                this.delaySpread = 0.0;
                this.rcvPwr = RcvrRayPath.noPowerValue;
                rxPtNum = _rxPtNum;
                this.rayPathList = new List<RayPath>();
            }

            /// <summary>
            /// Return a string for debug
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Power keeps at most two decimals and delay spread up to eight, both formatted in
                // the current culture.
                return " ptNo=" + rxPtNum.ToString() + " count=" + rayPathList.Count.ToString() + " Power=" + rcvPwr.ToString("####.0#") + "  ds=" + delaySpread.ToString("#####.########");
            }
        }
    }
}
