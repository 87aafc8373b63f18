/*
 * Describes one transmitter-receiver pair: both positions, heights above ground, the receiver id,
 * the frequency, the transmitter ERP, and whether horizontal or vertical polarized power is used.
 * Two constructors fill it from parsed values, and the shorter one lacks the receiver id,
 * frequency and ERP. ReadXML and WriteXML round-trip every field through named child elements. The
 * properties only read, so values change only through a constructor or ReadXML.
 */
using System;
using System.Xml.Linq;

namespace ALLATIA.Core.FileIO.Rays
{
    public class SiteInfo
    {
        //Constructor from 
        //SiteInfo,44.220000,-77.380000,9.0000,44.219000,-77.374000,11.0000,H
        private string _SiteId;
        public string SiteId { get { return _SiteId; } }

        private double _TxLat;
        public double TxLatitude { get { return _TxLat; } }

        private double _TxLng;
        public double TxLongitude { get { return _TxLng; } }

        private double _TxHtAgl;
        public double TxHeightAGL { get { return _TxHtAgl; } }

        private string _RcvrId;
        public string RcvrId { get { return _RcvrId; } }

        private double _RxLat;
        public double RxLatitude { get { return _RxLat; } }

        private double _RxLng;
        public double RxLongitude { get { return _RxLng; } }

        private double _RxHtAgl;
        public double RxHeightAGL { get { return _RxHtAgl; } }

        private double _FreqMHz;
        public double FreqMHz { get { return _FreqMHz; } }

        private double _TxERPdBW;
        public double TxERPdBW { get { return _TxERPdBW; } }

        /// <summary>
        /// Defaults to horizontal, so an instance built with the empty constructor reports
        /// horizontal power until ReadXML overwrites it.
        /// </summary>
        bool _UseHorzPower = true;
        public Boolean UseHorzPower { get { return _UseHorzPower; } }

        public SiteInfo()
        {

        }

        /// <summary>
        /// Takes the shorter field set: the receiver id becomes an empty string, and frequency and
        /// ERP become 0.
        /// </summary>
        public SiteInfo(
            string siteId 
            ,double txLat 
            ,double txLng 
            ,double txHt 
            ,double rxLat 
            ,double rxLng 
            ,double rxHt 
            ,string horzVertPower 
            )

        {
            _SiteId = siteId;
            _TxLat = txLat;
            _TxLng = txLng;
            _TxHtAgl = txHt;
            _RxLat = rxLat;
            _RxLng = rxLng;
            _RxHtAgl = rxHt;

            _UseHorzPower = true;
            // Only the exact, case-sensitive string "H" selects horizontal power; "h", "V", an
            // empty string and null all select vertical.
            if (horzVertPower != "H")
            {
                _UseHorzPower = false;
            }
            _RcvrId = "";
            _FreqMHz = 0.0;
            _TxERPdBW = 0.0;

        }

        public SiteInfo( 
            string siteId 
            ,double txLat 
            ,double txLng 
            ,double txHt 
            ,string rcvrId 
            ,double rxLat 
            ,double rxLng 
            ,double rxHt 
            ,double freqMHz 
            ,double txERPdBW 
            ,string horzVertPower 
            )
        {
            _SiteId = siteId ;
            _TxLat = txLat ;
            _TxLng = txLng ;
            _TxHtAgl = txHt ;
            _RcvrId = rcvrId ;
            _RxLat = rxLat ;
            _RxLng = rxLng ;
            _RxHtAgl = rxHt ;
            _FreqMHz = freqMHz ;
            _TxERPdBW = txERPdBW;

            _UseHorzPower = true; 
            // Same rule as the shorter constructor: anything other than exactly "H" means
            // vertical.
            if (horzVertPower != "H")
            {
                _UseHorzPower = false;
            }

        }

        /// <summary>
        /// A missing string child becomes null. Every double cast and the boolean cast throw
        /// ArgumentNullException when their child is absent. The boolean goes through XmlConvert,
        /// which accepts true, false, 1 and 0.
        /// </summary>
        public void ReadXML(XElement elem)
        {
            _SiteId = (string)elem.Element("SiteId");
            _TxLat = (double)elem.Element("TxLat");
            _TxLng = (double)elem.Element("TxLng");
            _TxHtAgl = (double)elem.Element("TxHtAgl");
            _RcvrId = (string)elem.Element("RcvrId");
            _RxLat = (double)elem.Element("RxLat");
            _RxLng = (double)elem.Element("RxLng");
            _RxHtAgl = (double)elem.Element("RxHtAgl");
            _FreqMHz = (double)elem.Element("FreqMHz");
            _TxERPdBW = (double)elem.Element("TxERPdBW");
            _UseHorzPower = (Boolean)elem.Element("UseHorzPower");

        }

        /// <summary>
        /// A null SiteId or RcvrId, as the empty constructor leaves them, is written as an empty
        /// element and reads back as an empty string rather than null. The boolean is written as
        /// lowercase true or false, which ReadXML accepts.
        /// </summary>
        public XElement WriteXML()
        {
            return new XElement("SiteInfo",
                new XElement("SiteId", _SiteId),
                new XElement("TxLat", _TxLat),
                new XElement("TxLng", _TxLng),
                new XElement("TxHtAgl", _TxHtAgl),
                new XElement("RcvrId", _RcvrId),
                new XElement("RxLat", _RxLat),
                new XElement("RxLng", _RxLng),
                new XElement("RxHtAgl", _RxHtAgl),
                new XElement("FreqMHz", _FreqMHz), 
                new XElement("TxERPdBW", _TxERPdBW),
                new XElement("UseHorzPower", _UseHorzPower)
                );
        }
    }//Siteinfo

}
