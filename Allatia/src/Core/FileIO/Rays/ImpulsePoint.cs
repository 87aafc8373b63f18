/*
 * Holds one ray arrival: its delay, its arrival and departure azimuth and elevation angles, the
 * horizontally and vertically polarized voltages as complex numbers, and the two polarized power
 * densities. The values come from the full constructor or from ReadXML, and the properties expose
 * them read-only. WriteXML and ReadXML round-trip the same child element names. Complex values are
 * stored as text and parsed back by ComplexFromXElement.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Globalization;
using System.Xml.Linq;
using System.Linq;

namespace ALLATIA.Core.FileIO.Rays
{
    public class ImpulsePoint
    {
        private double _DelayTime;
        public double DelayTime { get { return _DelayTime; } }

        private double _ArrivalAzimuthAngle;
        public double ArrivalAzimuthAngle { get { return _ArrivalAzimuthAngle; } }

        private double _ArrivalElevationAngle;
        public double ArrivalElevationAngle { get { return _ArrivalElevationAngle; } }

        private double _DepartureAzimuthAngle;
        public double DepartureAzimuthAngle { get { return _DepartureAzimuthAngle; } }

        private double _DepartureElevationAngle;
        public double DepartureElevationAngle { get { return _DepartureElevationAngle; } }

        private Complex _HorzPolarizedVoltage;
        public Complex HorzPolarizedVoltage { get { return _HorzPolarizedVoltage; } }

        private Complex _VertPolarizedVoltage;
        public Complex VertPolarizedVoltage { get { return _VertPolarizedVoltage; } }

        private double _HorzDBmW_m2;
        public double HorizontalDBmW_m2 { get { return _HorzDBmW_m2; } }

        private double _VertDBmW_m2;
        public double VerticalDBmW_m2 { get { return _VertDBmW_m2; } }

        /// <summary>
        /// Leaves every field at zero so that ReadXML can fill the point later.
        /// </summary>
        public ImpulsePoint()
        {

        }

        public ImpulsePoint( 
             double delayTime                
            ,double arrivalAzAng 
            ,double arrivalElevAng 
            ,double departAzAng 
            ,double departElevAng 
            ,Complex horzPolarizedVoltage 
            ,Complex vertPolarizedVoltage 
            ,double horzDBmW_m2 
            ,double vertDBmW_m2 
            ) 
        {
             _DelayTime = delayTime ;
            _ArrivalAzimuthAngle = arrivalAzAng ;
            _ArrivalElevationAngle = arrivalElevAng ;
            _DepartureAzimuthAngle = departAzAng ;
            _DepartureElevationAngle = departElevAng ;
            _HorzPolarizedVoltage = horzPolarizedVoltage ;
            _VertPolarizedVoltage = vertPolarizedVoltage ;
            _HorzDBmW_m2 = horzDBmW_m2 ;
            _VertDBmW_m2 = vertDBmW_m2 ;
        }

        /// <summary>
        /// Reads the children by name and does not check the element's own name. The double casts
        /// parse through XmlConvert, so they do not depend on the culture. A missing child throws
        /// ArgumentNullException and bad text throws FormatException; fields assigned before the
        /// failure stay changed.
        /// </summary>
        public void ReadXML(XElement elem)
        {
            _DelayTime = (double) elem.Element("DelayTime");
            _ArrivalAzimuthAngle = (double)elem.Element("ArrivalAzimuthAngle");
            _ArrivalElevationAngle = (double)elem.Element("ArrivalElevationAngle");
            _DepartureAzimuthAngle = (double)elem.Element("DepartureAzimuthAngle");
            _DepartureElevationAngle = (double)elem.Element("DepartureElevationAngle");
            _HorzPolarizedVoltage = ComplexFromXElement( elem.Element("HorzPolarizedVoltage"));
            _VertPolarizedVoltage = ComplexFromXElement( elem.Element("VertPolarizedVoltage"));
            _HorzDBmW_m2 = (double)elem.Element("HorzDBmW_m2");
            _VertDBmW_m2 = (double)elem.Element("VertDBmW_m2");
        }

        /// <summary>
        /// Doubles use XElement's invariant formatting, so ReadXML can read the output on any
        /// locale. The complex voltages are written as their invariant ToString text, which
        /// ComplexFromXElement splits.
        /// </summary>
        public XElement WriteXML()
        {
            return new XElement("ImpulsePoint",
                    new XElement("DelayTime", _DelayTime),
                    new XElement("ArrivalAzimuthAngle", _ArrivalAzimuthAngle),
                    new XElement("ArrivalElevationAngle", _ArrivalElevationAngle),
                    new XElement("DepartureAzimuthAngle", _DepartureAzimuthAngle),
                    new XElement("DepartureElevationAngle", _DepartureElevationAngle),
                    new XElement("HorzPolarizedVoltage", _HorzPolarizedVoltage.ToString(CultureInfo.InvariantCulture)),
                    new XElement("VertPolarizedVoltage", _VertPolarizedVoltage.ToString(CultureInfo.InvariantCulture)),
                    new XElement("HorzDBmW_m2", _HorzDBmW_m2),
                    new XElement("VertDBmW_m2", _VertDBmW_m2)
                );
        }

        #region utility
        /// <summary>
        /// Expects the element's first node to be text like "(1.5, -2)". Splitting it on commas and
        /// parentheses gives "", "1.5", " -2" and "", so index 1 is the real part and index 2 the
        /// imaginary part. NumberStyles.Float allows the leading space.
        /// </summary>
        private Complex ComplexFromXElement(XElement elem)
        {
            IEnumerable<XNode> nodeList = elem.Nodes() ;
            // An element with no child nodes makes First throw, and text without separators makes
            // the index lookups throw.
            string[] sections = nodeList.First().ToString().Split(new char[] { ',', '(', ')' });
            double realPart, imagPart;
            // The TryParse results are not checked, so a part that fails to parse silently becomes
            // 0.
            Double.TryParse(sections[1], NumberStyles.Float, CultureInfo.InvariantCulture, out realPart);
            Double.TryParse(sections[2], NumberStyles.Float, CultureInfo.InvariantCulture, out imagPart);

            return new Complex(realPart, imagPart);
        }
        #endregion
    }//ImpulsePoint
}
