using System.Collections.Generic;

namespace allatia.geoPolygons
{
    /// <summary>How a point is tested against several polygons.</summary>
    public enum SetsOpType
    {
        /// <summary>Inside when inside any polygon.</summary>
        SOT_UNION,
        /// <summary>Inside when inside an odd number of polygons (holes cut out).</summary>
        SOT_ODD_PARITY,
    }

    /// <summary>A closed polygon of WGS84 latitude/longitude vertices.</summary>
    public class GeoPolygon
    {
        public readonly List<double> Lats = new List<double>();
        public readonly List<double> Lngs = new List<double>();

        public int Count { get { return Lats.Count; } }

        public void Add(double lat, double lng)
        {
            Lats.Add(lat);
            Lngs.Add(lng);
        }

        /// <summary>Even-odd ray crossing test in the lat/lng plane.</summary>
        public bool containsLatLng(double lat, double lng)
        {
            bool inside = false;
            for (int i = 0, j = Count - 1; i < Count; j = i++)
            {
                if ((Lats[i] > lat) != (Lats[j] > lat) &&
                    lng < (Lngs[j] - Lngs[i]) * (lat - Lats[i]) / (Lats[j] - Lats[i]) + Lngs[i])
                    inside = !inside;
            }
            return inside;
        }
    }

    public class GeoPolygons : List<GeoPolygon>
    {
        public bool containsLatLng(double lat, double lng, SetsOpType op)
        {
            int n = 0;
            foreach (GeoPolygon p in this)
            {
                if (p.containsLatLng(lat, lng))
                {
                    if (op == SetsOpType.SOT_UNION)
                        return true;
                    n++;
                }
            }
            return n % 2 == 1;
        }
    }
}
