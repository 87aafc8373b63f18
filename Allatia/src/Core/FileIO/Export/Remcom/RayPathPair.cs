using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.FileIO.Export.Remcom
{
    public partial class PathsToKML
    {
        /// <summary>
        /// A Ray path that knows its Vertical and Horizontal power levels
        /// </summary>
        public class RayPathPair : RayPath
        {
            public double vpower;
            public double hpower;

            /// <summary>
            /// Both power values hold the same ray geometry.
            /// </summary>
            private int receiverPtID; //This is the required id from REM.
            public int ReceiverPtID
            {
                get { return this.receiverPtID; }
                set { this.receiverPtID = value; }
            }

            /// <summary>
            /// A value of -1 means no vertical path index has been assigned.
            /// </summary>
            private int vIndex = -1;
            public int VPathNo
            {
                get { return this.vIndex; }
                set { this.vIndex = value; }
            }

            /// <summary>
            /// A value of -1 means no horizontal path index has been assigned.
            /// </summary>
            private int hIndex = -1;
            public int HPathNo
            {
                get { return this.hIndex; }
                set { this.hIndex = value; }
            }

            public ALLATIA.Core.Studies.Fortran.RayTracing.cefResult Efields = new Studies.Fortran.RayTracing.cefResult();

            /// <summary>
            /// Two values are the vleft to stuff into CEF format vpower 
            /// </summary>
            /// <param name="v"></param>
            /// <param name="h"></param>
            public RayPathPair(double v, double h, RayPath rp)
            {
                // This shares the source path's ray record and point list rather than copying
                // them, so changes to either are seen by both.
                this.theRay = rp.theRay;
                this.latLngZList = rp.latLngZList;
                this.vpower = v;
                this.hpower = h;
            }

            /// <summary>
            /// Maximu of both powers
            /// </summary>
            /// <returns></returns>
            public double getMaxPower()
            {
                return System.Math.Max(vpower, hpower);
            }

            public override string ToString()
            {
                // The separators here are uneven, so the text runs "hi=2vpow = ...". This output
                // is for display only.
                return "vi=" + VPathNo.ToString() + " hi=" + this.HPathNo.ToString() +
                       "vpow = " + vpower.ToString("f3") + " hpow = " + hpower.ToString("f3") + "rayCount=" + this.latLngZList.Count;
            }
        }
    }
}
