using System;

namespace allatia.geoMap
{
    /// <summary>Great-circle bearings and distances on the sphere of the engine's earth radius.</summary>
    public static class SphereUtils
    {
        /// <summary>The earth radius the engine works with, km.</summary>
        public const double ALLATIA_Radius_Km = 6370.0;

        /// <summary>Initial bearing (degrees from north, 0-360) and distance in km from point 1 to point 2.</summary>
        public static void GetBearingAndDistance_ALLATIA_Radius(double lat1, double lng1, double lat2, double lng2, out double bearingDeg, out double distKm)
        {
            double distM;
            sphericalGeometry.SphereUtils.GetBearingAndDistance(lat1, lng1, lat2, lng2, ALLATIA_Radius_Km * 1000.0, out bearingDeg, out distM);
            distKm = distM / 1000.0;
        }

        /// <summary>The point distKm from (lat, lng) along the bearing.</summary>
        public static void GetRemoteLatLng_ALLATIA_Radius(double lat, double lng, double bearingDeg, double distKm, out double remoteLat, out double remoteLng)
        {
            sphericalGeometry.SphereUtils.GetRemoteLatLng(lat, lng, bearingDeg, distKm * 1000.0, ALLATIA_Radius_Km * 1000.0, out remoteLat, out remoteLng);
        }
    }

    public static class DegreeFormat
    {
        /// <summary>Splits decimal degrees into degrees, minutes and seconds, each carrying the sign.</summary>
        public static void DecimalDegToDMS(double decimalDeg, ref int deg, ref int min, ref double sec)
        {
            double v = Math.Abs(decimalDeg);
            int d = (int)v;
            int m = (int)((v - d) * 60.0);
            double s = ((v - d) * 60.0 - m) * 60.0;
            if (s >= 59.995) { s = 0; m++; }
            if (m >= 60) { m = 0; d++; }
            int sign = decimalDeg < 0 ? -1 : 1;
            deg = sign * d; min = sign * m; sec = sign * s;
        }
    }

    public static class Core
    {
        /// <summary>The boundary file of US territory (BNA polygons, WGS84), beside this assembly (where it was loaded from, not a shadow copy).</summary>
        public static string USTerritoryBoundaryFile = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(new Uri(typeof(Core).Assembly.CodeBase).LocalPath), "us_territory.bna");

        private static geoPolygons.GeoPolygons usTerritory;

        /// <summary>True when the point lies inside one of the US territory polygons.</summary>
        public static bool InUSterritory(double latInDegsWGS84, double lngInDegsWGS84)
        {
            if (usTerritory == null)
            {
                var polys = new geoPolygons.GeoPolygons();
                foreach (bna.BnaPolygon poly in new bna.SimpleBnaPolygonFileReader(USTerritoryBoundaryFile))
                    polys.Add(poly.geoPolygon);
                usTerritory = polys;
            }
            return usTerritory.containsLatLng(latInDegsWGS84, lngInDegsWGS84, geoPolygons.SetsOpType.SOT_UNION);
        }
    }
}
