/*
 * Presents one query result point as a flat set of display-named properties, each reading and
 * writing straight through to a wrapped ResultDataPoint rather than keeping its own copy. Changes
 * made through these properties therefore land in the same ResultDataPoint object the caller
 * passed in. Only the server distance is converted between units, and it reads MapPrefInfo on
 * every get and set.
 */
using System;
using System.ComponentModel;
using ALLATIA.Core.Tx;
using ALLATIA.Geo;
using ALLATIA.Core.Query;

namespace ALLATIA.Core.Flattened
{
    public class QueryResultsMptFlattened : ALLATIABaseObject
    {
        /// <summary>
        /// This default instance is replaced by the constructor's argument, so every property works
        /// on the caller's object.
        /// </summary>
        private ResultDataPoint _resultData = new ResultDataPoint();
        private CPEData _CpeData;
        [DisplayName("ID")]

        public string ID
        {
            get { return _resultData.ID; }
            set { _resultData.ID = value; }
        }

        [DisplayName("Latitude")]
        public double Latitude
        {
            get { return _resultData.Latitude; }
            set { _resultData.Latitude = value; }
        }

        [DisplayName("Longitude")]
        public double Longitude
        {
            get { return _resultData.Longitude; }
            set { _resultData.Longitude = value; }
        }

        /// <summary>
        /// ElevationConverter only affects how the value is converted for display; the getter and
        /// setter pass the stored number through unchanged.
        /// </summary>
        [DisplayName("Elevation")]
        [TypeConverter(typeof(ElevationConverter))]
        public double Elevation
        {
            get { return _resultData.Elevation; }
            set { _resultData.Elevation = value; }
        }

        [DisplayName("CPE Antenna Height")]
        [TypeConverter(typeof(ElevationConverter))]
        public double CpeAntennaHeight
        {
            get { return _resultData.CpeAntennaHeight; }
            set { _resultData.CpeAntennaHeight = value; }
        }

        [DisplayName("Serving Site")]
        public string Server
        {
            get { return _resultData.Server; }
            set { _resultData.Server = value; }
        }
        [DisplayName("Server Result")]
        public string ServerResult
        {
            get { return _resultData.ServerResult; }
            set { _resultData.ServerResult = value; }
        }
        /// <summary>
        /// The angles and distance use PairedDoubleConverter for display conversion, while the
        /// stored values stay as plain doubles.
        /// </summary>
        [DisplayName("Azimuth To Server")]
        [TypeConverter(typeof(PairedDoubleConverter))]
        public double AzimuthToServer
        {
            get { return _resultData.AzimuthToServer; }
            set { _resultData.AzimuthToServer = value; }
        }

        [DisplayName("Elevation To Server")]
        [TypeConverter(typeof(PairedDoubleConverter))]
        public double ElevationToServer
        {
            get { return _resultData.ElevationToServer; }
            set { _resultData.ElevationToServer = value; }
        }

        [DisplayName("Distance To Server")]
        [TypeConverter(typeof(PairedDoubleConverter))]
        public double DistanceToServer
        {
            get
            {
                // The stored value is kilometres; in metric mode it is returned as is, otherwise
                // it is converted to miles.
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC)
                {
                    return _resultData.DistanceToServer;
                }
                else
                {
                    // For example, a stored 10 km reads back as Round(6.21371…, 2) = 6.21 miles.
                    return System.Math.Round((_resultData.DistanceToServer * 0.621371192237334), 2);
                }
            }
            set
            {
                // The setter mirrors the getter, so the input is read in whichever unit the
                // current measurement system shows.
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC)
                {
                    _resultData.DistanceToServer = value;
                }
                else
                {
                    // For example, entering 5 miles stores 8.04672 km, which reads back as 5
                    // miles; other inputs can lose precision because the getter rounds to two
                    // decimals.
                    _resultData.DistanceToServer = value *1.609344;
                }
            }
        }
        [DisplayName("Text")]
        public string Text
        {
            get { return _resultData.Text; }
            set { _resultData.Text = value; }
        }
        public QueryResultsMptFlattened(ResultDataPoint data, CPEData cpeData)
        {
            _resultData = data;
            _CpeData = cpeData;
            // A null CPEData is replaced by an empty one, so _CpeData is never null after
            // construction.
            if (_CpeData == null)
            {
                _CpeData = new CPEData();
            }
        }
    }
}
