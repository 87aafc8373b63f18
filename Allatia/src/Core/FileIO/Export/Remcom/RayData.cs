/*
 * Holds the eight values read from one ray header line of the paths file, with a copy constructor
 * and helpers for display and for time of arrival in nanoseconds.
 */
namespace ALLATIA.Core.FileIO.Export.Remcom
{
    public partial class PathsToKML
    {
        public class rayData
        {
            public int pathNum;
            public int rayPtNum;
            public double power;
            public double timeofarrival;
            public double thetaA;
            public double phiA;
            public double thetaD;
            public double phiD;

            /// <summary>
            /// Seconds times 1e9, truncated toward zero by the cast: 1.2345e-6 s gives 1234.
            /// </summary>
            public int GetToaInNanoSecond()
            {
                return (int)(this.timeofarrival * 1E9);
            }

            public override string ToString()
            {
                return " pathNum= " + pathNum + " rayPtNum=" + rayPtNum
                    + " pow=" + power.ToString("g3") + " toa=" + timeofarrival.ToString("g9");
            }

            public rayData() { }

            public rayData(rayData r)
            {
                this.pathNum = r.pathNum;
                this.rayPtNum = r.rayPtNum;
                this.power = r.power;
                this.timeofarrival = r.timeofarrival;
                this.thetaA = r.thetaA;
                this.phiA = r.phiA;
                this.thetaD = r.thetaD;
                this.phiD = r.phiD;
            }
        }
    }
}
