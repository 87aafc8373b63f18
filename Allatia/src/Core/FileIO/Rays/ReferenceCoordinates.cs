/*
 * Stores a latitude/longitude pair and round-trips it through a ReferenceCoordinates element with
 * Latitude and Longitude children. A missing child makes the ReadXML double cast throw.
 */
using System.Xml.Linq ;

namespace ALLATIA.Core.FileIO.Rays
{
    public class ReferenceCoordinates
    {
        private double _Latitude;
        public double Latitude { get { return _Latitude; } }
        private double _Longitude;
        public double Longitude { get { return _Longitude; } }

        /// <summary>
        /// Leaves both coordinates at 0 until ReadXML fills them.
        /// </summary>
        public ReferenceCoordinates()
        {

        }

        public ReferenceCoordinates( double lat, double lng)
        {
            _Latitude = lat;
            _Longitude = lng;
        }

        public void ReadXML( XElement elem )
        {
            _Latitude = (double) elem.Element("Latitude");
            _Longitude = (double)elem.Element("Longitude");
        }

        public XElement WriteXML()
        {
            return new XElement("ReferenceCoordinates",
                new XElement("Latitude", _Latitude),
                new XElement("Longitude", _Longitude)
                );
        }
    }
}
