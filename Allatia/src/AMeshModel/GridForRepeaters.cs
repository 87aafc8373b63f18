using System;
using System.Collections.Generic;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// Square cells of a given size over an area, in km east (x) and north (y) of a centre;
    /// a cell's key is row * columns + column.
    /// </summary>
    internal class GridForRepeaters
    {
        const double KM_PER_DEG = 111.18;
        LatLongPt center;
        double cellKM;
        double xMin, yMin;
        int columns, rows;

        public GridForRepeaters(LatLngBounds bounds, LatLongPt center, double cellKM)
        {
            this.center = center;
            this.cellKM = cellKM > 0 ? cellKM : 1;
            double x1, y1, x2, y2;
            toXY(bounds.latMin, bounds.lngMin, out x1, out y1);
            toXY(bounds.latMax, bounds.lngMax, out x2, out y2);
            xMin = Math.Min(x1, x2);
            yMin = Math.Min(y1, y2);
            columns = 1 + (int)(Math.Abs(x2 - x1) / this.cellKM);
            rows = 1 + (int)(Math.Abs(y2 - y1) / this.cellKM);
        }

        void toXY(double lat, double lng, out double x, out double y)
        {
            x = (lng - center.longitude) * KM_PER_DEG * Math.Cos(center.latitude * Math.PI / 180.0);
            y = (lat - center.latitude) * KM_PER_DEG;
        }

        int column(double x) { return Math.Max(0, Math.Min(columns - 1, (int)Math.Floor((x - xMin) / cellKM))); }
        int row(double y) { return Math.Max(0, Math.Min(rows - 1, (int)Math.Floor((y - yMin) / cellKM))); }

        /// <summary>
        /// The cell holding x, y (km from the centre); points outside go to the nearest edge cell.
        /// </summary>
        public int GetGridKey(double x, double y)
        {
            return row(y) * columns + column(x);
        }

        public int getGridKey(LatLongPt pt)
        {
            double x, y;
            toXY(pt.latitude, pt.longitude, out x, out y);
            return GetGridKey(x, y);
        }

        /// <summary>
        /// The cells within radiusKM of pt (the square around it); count is how many.
        /// </summary>
        public List<int> getGridKeys(LatLongPt pt, double radiusKM, out int count)
        {
            double x, y;
            toXY(pt.latitude, pt.longitude, out x, out y);
            List<int> keys = new List<int>();
            for (int r = row(y - radiusKM); r <= row(y + radiusKM); r++)
            {
                for (int c = column(x - radiusKM); c <= column(x + radiusKM); c++)
                {
                    keys.Add(r * columns + c);
                }
            }
            count = keys.Count;
            return keys;
        }
    }
}
