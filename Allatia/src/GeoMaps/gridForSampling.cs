using System;
using System.Collections.Generic;
using ALLATIA.Geo.LatLng;

namespace ALLATIA.GeoMaps
{
    /// <summary>
    /// A square grid of the given cell size (km) laid over a bounds; ReduceList keeps in each cell
    /// the point closest to the cell centre.
    /// </summary>
    public class gridForSampling
    {
        const double KM_PER_DEGREE = 111.195;
        LatLngBounds bounds;
        double cellKM;
        double kmPerDegLng;

        public gridForSampling(LatLngBounds bds, double gridSizeKM)
        {
            bounds = bds;
            cellKM = gridSizeKM;
            kmPerDegLng = KM_PER_DEGREE * Math.Cos(bds.getAverageLatitude() * Math.PI / 180.0);
        }

        public List<T> ReduceList<T>(List<T> pts) where T : LatLongPt
        {
            Dictionary<long, int> best = new Dictionary<long, int>();
            Dictionary<long, double> bestD2 = new Dictionary<long, double>();
            List<int> order = new List<int>();
            for (int i = 0; i < pts.Count; i++)
            {
                LatLongXYIDTCELL c = new LatLongXYIDTCELL(pts[i]);
                c.x = (c.longitude - bounds.lngMin) * kmPerDegLng;
                c.y = (c.latitude - bounds.latMin) * KM_PER_DEGREE;
                c.cellX = (int)Math.Floor(c.x / cellKM);
                c.cellY = (int)Math.Floor(c.y / cellKM);
                double dx = c.x - (c.cellX + 0.5) * cellKM;
                double dy = c.y - (c.cellY + 0.5) * cellKM;
                double d2 = dx * dx + dy * dy;
                long key = ((long)c.cellX << 32) ^ (uint)c.cellY;
                if (!best.ContainsKey(key))
                {
                    order.Add(i);
                    best[key] = i;
                    bestD2[key] = d2;
                }
                else if (d2 < bestD2[key])
                {
                    order[order.IndexOf(best[key])] = i;
                    best[key] = i;
                    bestD2[key] = d2;
                }
            }
            List<T> ret = new List<T>(order.Count);
            foreach (int i in order)
            {
                ret.Add(pts[i]);
            }
            return ret;
        }
    }
}
