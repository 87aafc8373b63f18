using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace ALLATIA.Core.FileIO.MifMid
{
    /// <summary>
    /// MIF (MapInfo Interchange File) File -- http://resources.esri.com/help/9.3/arcgisdesktop/com/GUID-54F74D30-1D95-4D0C-96FB-78A06AE9989A.htm
    /// 
    /// These files contain geographic information with 'MapInfo Language' to add points, lines, ellipses.
    /// </summary>
    sealed class Mif
    {
        List<string> _columnsLayout = new List<string>();
        List<string> _graphicList = new List<string>();

        public string Filename
        {
            get
            {
                return _filename;
            }
            set
            {
                _filename = value;
                if (!_filename.ToLower().EndsWith(".mif"))
                    _filename += ".MIF";
            }
        }
        string _filename;

        public void AddPoint(decimal longitude, decimal latitude)
        {
            // Longitude is written first, then latitude, each with up to 7 decimal places. For
            // example, -88.1649801 becomes "POINT -88.1649801 41.758339".
            _graphicList.Add(string.Format("POINT {0:0.#######} ", longitude) + string.Format("{0:0.#######}", latitude));
            // point in coordinates of decimal degrees, not degrees-minutes-seconds as used by MapInfo.
        }

        /// <summary>
        /// Symbol color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="symbol">0-64, see mapinfo help, geostar</param>
        /// <param name="fontSize">just put your font size in, default is 8</param>
        public void AddSymbol(System.Drawing.Color color, int symbol, int fontSize)
        {
            // MapInfo packs a colour as R*65536 + G*256 + B. For example, pure red (255,0,0) gives
            // 16711680.
            int mailColor = color.B + (256 * (color.G + (256 * color.R)));
            _graphicList.Add("Symbol(" + symbol.ToString() + "," + mailColor + "," + fontSize.ToString() + ")");
        }

        public void AddLine(
            decimal longitudeStart, decimal longitudeEnd, /* longitude = horizontal */
            decimal latitudeStart,  decimal latitudeEnd,  /*   latitude = vertical  */
            int width, int pattern, System.Drawing.Color color)
        {
            int mailColor = color.B + (256 * (color.G + (256 * color.R)));
            AddLine(longitudeStart, longitudeEnd, latitudeStart, latitudeEnd, width, pattern, mailColor);
        }

        /// <summary>
        /// Generic Pen function that allows a complete range of all line parametersc. See parameters below for further information.
        /// </summary>
        /// <param name="longitudeStart">Starting longitude</param>
        /// <param name="longitudeEnd">Ending longitude</param>
        /// <param name="latitudeStart">Starting latitude</param>
        /// <param name="latitudeEnd">Ending latitude</param>
        /// <param name="width">Pen width: 1 - 25 for widths 1 - 25</param>
        /// <param name="pattern">Pen pattern</param>
        /// <param name="color">Pen color in RGB</param>
        public void AddLine(
            decimal longitudeStart, decimal longitudeEnd, /* Longitude = vertical */
            decimal latitudeStart,  decimal latitudeEnd,  /* Latitude  = horizontal */
            int width, int pattern, int color)
        {
            // The constructor takes start and end values grouped per axis, but they are written as
            // start point (lon lat) followed by end point (lon lat).
            _graphicList.Add(string.Format("LINE {0} {1} {2} {3}", longitudeStart, latitudeStart, longitudeEnd, latitudeEnd));
            _graphicList.Add(string.Format("    Pen({0},{1}, {2})", width, pattern, color));
        }

		/// <summary>
		/// Input the long_NEG45, lat_NEG45 and the long_135, Lat_135
		/// first value is provided last in mifmid
		/// </summary>
		/// <param name="longitudeNeg45"></param>
		/// <param name="longitude135"></param>
		/// <param name="latitudeNeg45"></param>
		/// <param name="latitude135"></param>
		/// <param name="width">1-11</param>
		/// <param name="pattern">1-19</param>
		/// <param name="color">or 255 for red 12345 for black</param>
		public void AddEllipse(
			decimal longitudeNeg45, decimal longitude135,
			decimal latitudeNeg45, decimal latitude135,
			int width, int pattern, int color)
		{
			// The two corners are written as the -45 degree point followed by the 135 degree
			// point, each as lon lat.
			_graphicList.Add(string.Format("ELLIPSE {0} {1} {2} {3}", longitudeNeg45, latitudeNeg45, longitude135, latitude135));
			_graphicList.Add(string.Format("    PEN ({0},{1}, {2})", width, pattern, color));
		}

        /// <summary>
        /// Add an ellipse by providing center Long, Lat and Halfwidth RADIUS
        /// </summary>
        /// <param name="centerLong"></param>
        /// <param name="centerLat"></param>
        /// <param name="radius"></param>
        /// <param name="width"></param>
        /// <param name="pattern"></param>
        /// <param name="color"></param>
        public void AddEllipse(double centerLong, double centerLat, double radius, int width, int pattern, int color)
        {
            double long_NEG45 = 0.0;
            double long_135 = 0.0;
            double lat_NEG45 = 0.0;
            double lat_135 = 0.0;

            //WGS84
            allatia.geoMap.Datum.WGS84Datum.getEndPointLatLng(centerLat, centerLong, -45.0, (double)(radius * Math.Sqrt(2.0)), out long_NEG45, out lat_NEG45);
            allatia.geoMap.Datum.WGS84Datum.getEndPointLatLng(centerLat, centerLong, 135, (double)(radius * Math.Sqrt(2)), out long_135, out lat_135);
            // The latitudes are passed into the longitude parameters and the longitudes into the
            // latitude parameters, so each written pair comes out as lat lon.
            AddEllipse(
                (decimal)lat_NEG45, (decimal)lat_135,
                (decimal)long_NEG45, (decimal)long_135, 
                width, pattern, color);
        }

        public void AddCharColumn(string columnName, int length)
        {
            _columnsLayout.Add("  " + columnName + " char(" + length.ToString() + ")");
        }

        public void AddDecimalColumn(string columnName, int length, int precision)
        {
            _columnsLayout.Add("  " + columnName + " decimal (" + length.ToString() + "," + precision.ToString() +")");
        }

        public void AddIntegerColumn(string columnName)
        {
            _columnsLayout.Add("  " + columnName + " integer");
        }

        public void AddLogicalColumn(string columnName)
        {
            _columnsLayout.Add("  " + columnName + " logical");
        }

        public void Write()
        {
            List<string> wholeFile = new List<string>();
            // The COLUMNS count has to match the number of column definitions that follow, and it
            // is taken from the same list here.
            wholeFile.Add("VERSION 300");
            wholeFile.Add("Charset \"WindowsLatin1\"");
            wholeFile.Add("Delimiter \",\"");
            wholeFile.Add("COLUMNS " + _columnsLayout.Count.ToString());
            wholeFile.AddRange(_columnsLayout);
            wholeFile.Add("DATA");
            // The empty line after DATA separates the header from the graphic objects.
            wholeFile.Add("");
            wholeFile.AddRange(_graphicList);
            System.IO.File.WriteAllLines(_filename, wholeFile.ToArray(), Encoding.GetEncoding(0));
        }

        public void Read()
        {
            MessageBox.Show("Mif.Read is not implemented yet.");
        }
    } // class
}
