/*
 * Describes a link between two identified points with a power value and writes it as one
 * comma-separated line for MIF/MID export. The static helpers add a leading comma, surrounding
 * double quotes, or both.
 */
using System;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Core.FileIO.MifMid;
using System.Xml.Serialization;
using System.Windows.Forms;
using AMeshModel;

namespace AMeshModel
{
    public class miniLink
    {

        public ALLATIA.Geo.LatLng.LatLongPt p1, p2;

        public String id1, id2;
        
        public double power;

        public miniLink(String _id1, LatLongPt _p1, String _id2, LatLongPt _p2, double _power)
        {
            id1 = _id1;
            id2 = _id2;
            p1 = _p1;
            p2 = _p2;
            power = _power;
        }

        internal string ToCSVForMIF()
        {
            // Fields run "id1",point1,"id2",point2,power, with power padded to two integer digits
            // and one decimal, so 5 becomes 05.0.
            return AddQ(id1) + AddC(p1.ToMIDString()) + AddCQ(id2) + AddC(p2.ToMIDString()) + AddC(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:00.0}",power)) ;

        }

        internal static string AddC(string s)
        {
            return ("," + s.ToString());
        }

        internal static string AddQ(string s)
        {
            return ("\"" + s.ToString() + "\"");
        }

        internal static string AddCQ(string s)
        {
            return (",\"" + s.ToString() + "\"");
        }

    }

}
