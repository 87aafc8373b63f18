using System;
using System.Collections.Generic;
using System.Linq;

using ALLATIA.Geo.LatLng;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// Provides a singleton that holds a LatLngBounds and an
    /// associated List of points.  The intent is to generate the
    /// max points for a bounds one time and store the points here.
    /// </summary>
    public class TerrainMaxCacheSingleton
    {
        private static readonly TerrainMaxCacheSingleton instance = new TerrainMaxCacheSingleton();
        private List<LatLngHeightPt> cache = new List<LatLngHeightPt>();
        private LatLngBounds theBounds = new LatLngBounds();
        private double lastGridSpaceKM;
        private int lastMaxNumberNeeded;
        private double lastMinSeperationKM;
        private bool lastHiOrLow;

        private TerrainMaxCacheSingleton()
        {
        }

        /// <summary>
        /// The single instance
        /// </summary>
        public static TerrainMaxCacheSingleton Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// LatLngBounds
        /// </summary>
        public LatLngBounds TheBounds
        {
            get { return theBounds; }
            set { theBounds = value; }
        }

        /// <summary>
        /// Cache of LatLntHeightPt
        /// </summary>
        public List<LatLngHeightPt> Cache
        {
            get { return cache; }
            set { cache = value; }
        }

        /// <summary>
        /// check for cache availability
        /// </summary>
        /// <returns>true if cache is available. false if not</returns>
        public bool isCacheAvailable()
        {
            return Cache.Count > 0;
        }

        /// <summary>
        /// setup terrain max point
        /// </summary>
        /// <param name="newLLBounds">LatLng box</param>
        /// <param name="gridSpaceKM">grid spacing in KM</param>
        /// <param name="maxNumberNeeded">max number needed</param>
        /// <param name="minSeperationKM">nim separation in KM</param>
        /// <param name="HiOrLow"></param>
        /// <returns>true if cache is available. false if not</returns>
        public bool setupTerrainMaxPoints(LatLngBounds newLLBounds, double gridSpaceKM, int maxNumberNeeded, double minSeperationKM, bool HiOrLow)
        {
            // A request inside the bounds already held reuses the cache when grid spacing, count,
            // separation and high/low flag match the request that filled it.
            if (theBounds.Contains(newLLBounds) && gridSpaceKM == lastGridSpaceKM && maxNumberNeeded == lastMaxNumberNeeded
                && minSeperationKM == lastMinSeperationKM && HiOrLow == lastHiOrLow)
                return isCacheAvailable();

            // The bounds are replaced before the points are generated. If generation fails or
            // returns nothing, later requests inside these bounds report no cache without
            // retrying.
            theBounds = newLLBounds;
            lastGridSpaceKM = gridSpaceKM;
            lastMaxNumberNeeded = maxNumberNeeded;
            lastMinSeperationKM = minSeperationKM;
            lastHiOrLow = HiOrLow;
            // The corners go in NE, SE, SW, NW order and the ring is closed, forming the rectangle
            // polygon that TerrainMax searches.
            LatLongPt[] pts = { newLLBounds.NE, newLLBounds.SE, 
                                newLLBounds.SW, newLLBounds.NW};
            List<LatLongPt> points = new List<LatLongPt>(pts);
            LatLongPts boundaryPts = new LatLongPts(points, @"""*ALLATIA_Polygon*""", @"""2""");
            boundaryPts.closed = true;

            List<LatLongPts> latLongBoundary = new List<LatLongPts>();
            latLongBoundary.Add(boundaryPts);
            ServiceBoundaryFile bna = new ServiceBoundaryFile(latLongBoundary);
            cache = TerrainMax.GetTerrainMaxPoints(bna, gridSpaceKM, maxNumberNeeded, minSeperationKM, HiOrLow);

            return isCacheAvailable();
        }
    }
}
