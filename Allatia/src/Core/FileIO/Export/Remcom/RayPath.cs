namespace ALLATIA.Core.FileIO.Export.Remcom
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using ALLATIA.Util;

    public partial class PathsToKML
    {
        /// <summary>
        /// This pairs one parsed ray record with the ordered list of its local x, y, z vertices,
        /// running from the first vertex to the last.
        /// </summary>
        public class RayPath
        {
            /// <summary>
            /// Object has one ray data record abd a list of 3d cartesian points
            /// </summary>
            public rayData theRay;
            public List<XYZDbl> latLngZList;

            /// <summary>
            /// Constructor with a ray and point list
            /// </summary>
            /// <param name="aRay">A ray data record</param>
            /// <param name="latLngZList">A list of 3d cartesian triples</param>
            public RayPath(rayData aRay, List<XYZDbl> latLngZList)
            {
                this.theRay = aRay;
                this.latLngZList = latLngZList;
            }

            /// <summary>
            /// An empty ray path for use with default delegates
            /// </summary>
            public RayPath()
            {
            }

            /// <summary>
            ///Get the value from the ray data record
            /// </summary>
            /// <returns></returns>
            public int GetID()
            {
                return this.theRay.pathNum;
            }

            /// <summary>
            /// Gets a numeric CRC value for the point has for this object
            /// </summary>
            /// <returns></returns>
            public UInt32 GetHashForPath()
            {
                StringBuilder sb = new StringBuilder();
                foreach (var v in this.latLngZList)
                {
                    // Each vertex goes on its own line so that vertex boundaries count toward the
                    // hash. Each line is XYZDbl.ToString, which has no separators between values.
                    sb.AppendLine(v.ToString());
                }

                return CRC_32.getCRCforString(sb.ToString());
            }
        }
    }
}
