using System;
using System.Collections.Generic;
using System.Text;

namespace allatia.esim
{
    /// <summary>
    /// The environment model around a transmitter for the ray tracer. The ray-tracing engine is
    /// not part of this library; this keeps the model's inputs and the buildings of the
    /// structures database that lie within the search radius.
    /// </summary>
    public static class Singleton
    {
        private static bool initialized;
        private static double txLat, txLng, txElev_m, radius_m, collapseThreshold_m;
        private static bool cornerDiffraction;
        private static readonly List<features.Feature> buildings = new List<features.Feature>();

        public static bool IsInitialized { get { return initialized; } }

        public static void InitSingleton(double txLat_WGS84, double txLng_WGS84, double txElev, double searchRadius, bool includeCornerDiffraction,
            double horizontalSurfaceCollapseThreshold, bool forceRebuild)
        {
            if (initialized && !forceRebuild && txLat == txLat_WGS84 && txLng == txLng_WGS84 && radius_m == searchRadius)
                return;
            txLat = txLat_WGS84; txLng = txLng_WGS84; txElev_m = txElev; radius_m = searchRadius;
            cornerDiffraction = includeCornerDiffraction; collapseThreshold_m = horizontalSurfaceCollapseThreshold;
            buildings.Clear();
            var found = new List<features.Feature>();
            features.Singleton.PointInsideFeatureBoundingBox(txLat, txLng, radius_m, math.InequalityType.eLessThanOrEqual, ref found);
            buildings.AddRange(found);
            initialized = true;
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Initialized: " + initialized);
            sb.AppendLine("Tx: " + txLat + ", " + txLng + ", " + txElev_m + " m; radius " + radius_m + " m");
            sb.AppendLine("Corner diffraction: " + cornerDiffraction + "; surface collapse threshold " + collapseThreshold_m + " m");
            sb.AppendLine("Buildings in the model: " + buildings.Count);
            projectUtils.StatusWindow.Show("Environment model", sb.ToString());
        }
    }
}
