using System;
using System.IO;

using ALLATIA.Geo.LatLng;
using ALLATIA.Core.FileIO.KML;
using ALLATIA.Util;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// Reads the query boundary named by a query's polygon string.
    /// </summary>
    public static class ShapeHelper
    {
        /// <summary>
        /// The boundary of a .kml (converted to cache\KmlQuery.BNA first) or .bna polygon file;
        /// null for the other shapes.
        /// </summary>
        public static ServiceBoundaryFile GimmeBNA(string polygonFile)
        {
            string lower = polygonFile.ToLower();
            if (lower.EndsWith(".kml"))
                return FileConv.GimmeBNA(polygonFile, Path.Combine(DataPath.GetCacheDir(), "KmlQuery.BNA"));
            if (lower.EndsWith(".bna"))
                return new ServiceBoundaryFile(polygonFile);
            return null;
        }

        /// <summary>
        /// From "Ellipse;lat1;lng1;lat2;lng2" (the corners of the ellipse's bounding box), split on
        /// ';': the inverse squared semi-axes in longitude (a) and latitude (b), in degrees, and
        /// the centre latitude (h) and longitude (k), so a point is inside when
        /// a*(lng-k)^2 + b*(lat-h)^2 &lt;= 1.
        /// </summary>
        public static void EllipseData(string[] ellipse, ref double a, ref double b, ref double h, ref double k)
        {
            double lat1 = double.Parse(ellipse[1]), lng1 = double.Parse(ellipse[2]);
            double lat2 = double.Parse(ellipse[3]), lng2 = double.Parse(ellipse[4]);
            h = (lat1 + lat2) / 2;
            k = (lng1 + lng2) / 2;
            a = 1 / Math.Pow((lng2 - lng1) / 2, 2);
            b = 1 / Math.Pow((lat2 - lat1) / 2, 2);
        }
    }
}
