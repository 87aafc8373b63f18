using System.Collections.Generic;
using System.Globalization;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    /// <summary>
    /// This is essentially the reports produced by ray tracing, when asking for
    /// plus (+) format. 
    /// </summary>
    public class RaysProResult
    {

        /// <summary>
        /// example of ray:
        /// 33.333 5.99428 1.23621 4.92371 1.96771 (3.62221e-05,-9.60829e-05) (9.66591e-06,-2.79196e-05) -87.4134 -99.1784
        /// One report starts with below for example.
        /// </summary>
        public double delayTime;                //!< delay time in ns, first in the line above.
        public int theRemcomID; //!< save only for reference
        public double arrivalAzAng;
        public double arrivalElevAng;
        public double departAzAng;
        public double departElevAng;
        //--- remaining E-field data in DBm
        public double horzPolarizedRealPart;
        public double horzPolarizedImagPart;
        public double vertPolarizedRealPart;
        public double vertPolarizedImagPart;
        public double horzDBmW_m2;
        public double vertDBmW_m2;



        public List<RaySeg> segments = new List<RaySeg>();
        public RaysProResult(int rayID)
        {
            theRemcomID = rayID;
        }

        /// <summary>
        /// This assumes that delayTime is in units of seconds, as remcom prints it.
        /// </summary>
        private string getDelayTimeNanoseconds()
        {
            // Converts seconds to nanoseconds; the output keeps one or two
            // decimals, so a value of 5e-9 prints as 5.0.
            return (this.delayTime * 1e9).ToString("#########.0#", CultureInfo.InvariantCulture);

        }
       
        public List<string> MakeRaysProLines()
        {
            //--- formatting strings used
            const string MySimpleFormat = "####.0###";
            // The "g6" format keeps six significant digits, so small field parts print in exponent
            // form such as 3.62221E-05.
            const string myVector2Format = "g6";
            const string mySpace = " ";

            // Field order here fixes the column order of the first report line; the angles and
            // power values use up to four decimals with no leading zero before the point.
            string mychunk1 = this.getDelayTimeNanoseconds() + mySpace +
                          this.arrivalAzAng.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + mySpace +
                          this.arrivalElevAng.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + mySpace +
                          this.departAzAng.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + mySpace +
                          this.departElevAng.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + mySpace +
                          "(" + this.horzPolarizedRealPart.ToString(myVector2Format, CultureInfo.InvariantCulture) + "," +
                          this.horzPolarizedImagPart.ToString(myVector2Format, CultureInfo.InvariantCulture) + ")" + mySpace +
                          "(" + this.vertPolarizedRealPart.ToString(myVector2Format, CultureInfo.InvariantCulture) + "," +
                          this.vertPolarizedImagPart.ToString(myVector2Format, CultureInfo.InvariantCulture) + ")" + mySpace +
                          this.horzDBmW_m2.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + mySpace +
                          this.vertDBmW_m2.ToString(MySimpleFormat, CultureInfo.InvariantCulture);

            List<string> alllines = new List<string>();
            alllines.Add(mychunk1);

            //---format the segments below 
            bool TOSSAWAY_itsTransmitter = true;
            foreach (RaySeg item in this.segments)
            {
                alllines.Add(item.ToRayProString(TOSSAWAY_itsTransmitter));
                TOSSAWAY_itsTransmitter = false;
            }
            // The list holds one header line followed by one line per segment, in segment order.
            return alllines;
        }
    }
}
