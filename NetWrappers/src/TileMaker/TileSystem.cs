using System;
using ALLATIA.Geo.LatLng;

namespace ALLATIA.TileMaker
{
    /// <summary>
    /// Web-Mercator map tiles of 256 pixels: tile ids count from the west (lng) and from the north
    /// (lat), 2^zoom tiles each way.
    /// </summary>
    internal static class TileSystem
    {
        private const double EarthRadius = 6378137;
        private const double MaxLatitude = 85.05112878;
        private const int TileSize = 256;
        private const int MinZoom = 1;
        private const int MaxZoom = 23;

        /// <summary>
        /// The least zoom level whose tiles give at least pixelsPerMeter at the latitude.
        /// </summary>
        internal static int GetRecommendedZoomLevel(double pixelsPerMeter, double latD)
        {
            double metersPerPixelAtZoom0 = Math.Cos(Clip(latD, -MaxLatitude, MaxLatitude) * Math.PI / 180) * 2 * Math.PI * EarthRadius / TileSize;
            int zoom = (int)Math.Ceiling(Math.Log(metersPerPixelAtZoom0 * pixelsPerMeter, 2));
            return (int)Clip(zoom, MinZoom, MaxZoom);
        }

        internal static LatLngBounds TileIdToLatLngBounds(int zoomLevel, int latID, int lngID)
        {
            double n = 1 << zoomLevel;
            LatLngBounds bounds = new LatLngBounds();
            bounds.lngMin = lngID / n * 360 - 180;
            bounds.lngMax = (lngID + 1) / n * 360 - 180;
            bounds.latMax = TileYToLat(latID, n);
            bounds.latMin = TileYToLat(latID + 1, n);
            return bounds;
        }

        private static double TileYToLat(double y, double n)
        {
            return Math.Atan(Math.Sinh(Math.PI * (1 - 2 * y / n))) * 180 / Math.PI;
        }

        private static double Clip(double value, double min, double max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }
}
