/*
 * Samples elevations on a regular kilometre grid centred on a boundary's bounding box and keeps
 * cells that are local highs (or lows) among their eight neighbours, are not flat, and lie inside
 * the polygon. Candidates are ranked by how far they stand above or below the average of a
 * surrounding window, then thinned greedily to a requested count with a minimum spacing. The path
 * overload loads the boundary and delegates to the main overload, which builds the grid and uses
 * the neighbour predicates to find candidates. It ranks them with GetAveHeightSafelyNotZero and
 * thins them with getReducedListWithSortingHeights and isNotTooClose. Returned points carry the
 * ranking value, not the absolute elevation, as their height.
 */
using ALLATIA.Geo.LatLng;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;


namespace ALLATIA.Core.Query
{
    public class TerrainMax
    {

        /// <summary>
        /// Returns an empty list when the file is missing rather than throwing; otherwise it parses
        /// the file and hands off to the boundary-object overload.
        /// </summary>
        public static List<LatLngHeightPt> GetTerrainMaxPoints(String bnaName, double gridSpaceKM, int maxNumberNeeded, double minSeperationKM, bool HiOrLow)
        {
            List<LatLngHeightPt> ret = new List<LatLngHeightPt>();
            if (!File.Exists(bnaName))
            {
                return ret;
            }
            ALLATIA.Geo.LatLng.ServiceBoundaryFile bna = new Geo.LatLng.ServiceBoundaryFile(bnaName);
            return GetTerrainMaxPoints(bna, gridSpaceKM, maxNumberNeeded, minSeperationKM, HiOrLow);
        }

        
        /// <summary>
        /// HiOrLow true searches for peaks and false searches for pits. Problems with the bounds
        /// show a message box and return an empty list, so callers must expect empty results.
        /// </summary>
        public static List<LatLngHeightPt> GetTerrainMaxPoints(ALLATIA.Geo.LatLng.ServiceBoundaryFile bna, double gridSpaceKM, int maxNumberNeeded, double minSeperationKM, bool HiOrLow)
        {
			allatia.terrain.TerrainDBType mode = default(allatia.terrain.TerrainDBType);
            List<LatLngHeightPt> ret = new List<LatLngHeightPt>();
            // Called before theBounds is read; the NaN check below rejects bounds whose centre is
            // not a number.
            bna.SetupBounds();
            LatLngBounds bds = bna.theBounds;
            if (Double.IsNaN(bds.CenterLat))
            {
                System.Windows.Forms.MessageBox.Show("In GetTerrainMaxPoints: failed to find properly bounded polygon  (nan)");
                return ret;
            }
            // These are cell counts across the full box extent at the current spacing, truncated;
            // a box 10 km tall at 1 km spacing gives 10.
            int halfHeight = (int)(bds.HeightKm / gridSpaceKM);
            int halfWidth = (int)(bds.WidthKm / gridSpaceKM);
            if (halfHeight < 0 || halfWidth < 0)
            {
                System.Windows.Forms.MessageBox.Show("In GetTerrainMaxPoints: failed to find properly bounded polygon, dim negative");
                return ret;
            }
            // Keeps the grid near 25 million cells by widening the spacing by the square-root
            // ratio. For example, 10000 by 5000 cells (50 million) gives sqr ≈ 0.707, so spacing
            // grows about 1.41 times, leaving about 7071 by 3535 cells.
            if (halfHeight > 5000 || halfWidth > 5000) // if ec cell large, make grid smaller to avoid excess memory usage.
            {
                if (((double)halfHeight * halfWidth) > 25000000)
                {
                    double sqr = Math.Sqrt(25000000.0 / ((bds.HeightKm / gridSpaceKM) * (bds.WidthKm / gridSpaceKM)));
                    gridSpaceKM /= sqr;
                }
            }
            // Recomputed with the possibly widened spacing.
            halfHeight = (int)(bds.HeightKm / gridSpaceKM);
            halfWidth = (int)(bds.WidthKm / gridSpaceKM);
            if (halfHeight * halfWidth > 25000000)
            {
                System.Windows.Forms.MessageBox.Show("In GetTerrainMaxPoints: failed to find properly bounded polygon, dim>10000");
                return ret;
            }
            // N and M are half-counts so the grid is symmetric about the centre; a count of 10
            // gives N = 5 and 11 samples from −5 to +5 steps. N drives latitude (x, the second
            // array index) and M drives longitude (y, the first index).
            int N = (halfHeight + 1) / 2;
            int M = (halfWidth + 1) / 2;
            int testWidth = 2 * N + 1;
            int testHeight = 2 * M + 1;
            double[,] terrainHeights = new double[testHeight,testWidth];
            double cumHeights = 0;
            double tempHeight = 0;
            for (int x = 0; x < testWidth; x++)
            {
                int offX = x - N;
                double lat = bds.CenterLat + offX * gridSpaceKM / BnaLength.KM_PER_DEGREE;
                // Degrees of longitude per km at this latitude, so east-west steps stay
                // gridSpaceKM wide as cos(lat) shrinks.
                double fromkm2deglon = 1 / (BnaLength.KM_PER_DEGREE * Math.Cos(lat * BnaLength.DEG_TO_RADIAN));

                for (int y = 0; y < testHeight; y++)
                {
                    int offY = y - M;
                    double lng = bds.CenterLng + offY * gridSpaceKM * fromkm2deglon;
					// Fills tempHeight by reference; mode receives the terrain database type.
					allatia.terrain.Singleton.GetElevation(lat, lng, ref tempHeight, ref mode);
                    cumHeights += tempHeight;
					terrainHeights[y, x] = tempHeight;
                }                
            }

            // just compare heights:

            int rmakeupForZero = 1 + (int)(1.6 * minSeperationKM / (double)gridSpaceKM);
            // The ranking window radius computed above is 1 + 1.6 × minSeperationKM / gridSpaceKM
            // cells, truncated; 5 km separation at 1 km spacing gives 9.
            List<TerrainHeightsPt> foundC = new List<TerrainHeightsPt>();
            // Border cells are skipped so the eight-neighbour tests never index outside the array.
            for (int x = 1; x < testWidth - 1; x++)
            {
                int offX = x - N;
                double lat = bds.CenterLat + offX * gridSpaceKM / BnaLength.KM_PER_DEGREE;
                double fromkm2deglon = 1 / (BnaLength.KM_PER_DEGREE * Math.Cos(lat * BnaLength.DEG_TO_RADIAN));
                for (int y = 1; y < testHeight - 1; y++)
                {
                    int offY = y - M;
                    bool isHiLoEtc = false;
                    if (HiOrLow)
                    {
                        // isHigh and isLow allow ties with neighbours, so isNOTFlat is needed to
                        // reject cells whose eight neighbours all equal them.
                        isHiLoEtc = isHigh(terrainHeights, y, x) && isNOTFlat(terrainHeights, y, x);
                    }
                    else
                    {
                        isHiLoEtc = isLow(terrainHeights, y, x)&& isNOTFlat(terrainHeights, y, x);
                    }
                    if (isHiLoEtc)
                    {
                        double lng = bds.CenterLng + offY * gridSpaceKM * fromkm2deglon;
                        // The grid covers the whole bounding box, so only candidates inside the
                        // polygon itself are kept.
                        if (bna.PointIsIn(lat, lng))
                        {
                            double hSquaredDif = GetAveHeightSafelyNotZero(terrainHeights, y, x, rmakeupForZero);
                            // The ranking value is the height minus the window average, larger the
                            // more the cell stands above its surroundings.
                            double DforSort = terrainHeights[y, x] - hSquaredDif;
                            foundC.Add(new TerrainHeightsPt(y, x, lat, lng, terrainHeights[y, x], DforSort));                            
                        }
                    }
                }
            }
           
            if (HiOrLow)
            {
                // Peaks sort by descending ranking and pits by ascending ranking, so the most
                // pronounced come first. Differences under 0.001 truncate to zero in the int cast
                // and compare as equal.
                foundC.Sort(delegate(TerrainHeightsPt a, TerrainHeightsPt b) { return (int)(1000.0 * (b.HeightForSort - a.HeightForSort)); });
            }
            else
            {
                foundC.Sort(delegate(TerrainHeightsPt a, TerrainHeightsPt b) { return (int)(1000.0 * (a.HeightForSort - b.HeightForSort)); });
            
            }
            // now limit the sites for diversity
            return getReducedListWithSortingHeights(foundC, maxNumberNeeded, minSeperationKM);
        }

        /// <summary>
        /// Greedy thinning: walks the already sorted list, accepts a point only if it is at least
        /// seperationKM from every accepted point, and stops at needToKeep. Returned points carry
        /// the ranking value as their height.
        /// </summary>
        private static List<LatLngHeightPt> getReducedListWithSortingHeights(List<TerrainHeightsPt> pts,
            int needToKeep, double seperationKM)
        {
            // Squared once so the distance test compares squared values.
            double seperationKM2 = seperationKM * seperationKM;
            List<LatLngHeightPt> ret = new List<LatLngHeightPt>();

            // With fewer candidates than requested, all are returned unfiltered even if close
            // together; an exact count match still goes through the spacing filter.
            if (pts.Count < needToKeep) // never reduce in this case.
            {
                foreach (TerrainHeightsPt p in pts)
                {

                    ret.Add(p.toLatLngHeightforSortPt());
                }
                return ret;
            }
                
            foreach (TerrainHeightsPt p in pts)
            {
                if (isNotTooClose(ret, p.toLatLngHeightforSortPt(), seperationKM2))
                {
                    ret.Add(p.toLatLngHeightforSortPt());
                    if (ret.Count >= needToKeep)
                    {
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Here x is the first array index and y the second, because the caller passes (y, x). The
        /// window is clamped to the array, so near the edges it becomes asymmetric.
        /// </summary>
        private static double GetAveHeightSafelyNotZero(double[,] hi, int x, int y, int R)
        {
            int maxX = Math.Min(x+R, hi.GetUpperBound(0));
            int maxY = Math.Min(y+R, hi.GetUpperBound(1));
            int minX = Math.Max(0, x-R);
            int minY = Math.Max(0, y-R);
            // Sums the window's three rows (two edges and the centre) and three columns; corner
            // and centre cells are counted more than once. Starting at 0.1 makes the result the
            // plain mean plus 0.1/kount. Because kount is at least 6, the division is never by
            // zero.
            double cumH = 0.1;
            for (int xx = minX; xx <= maxX; xx++)
            {
                cumH += hi[xx, minY] + hi[xx, y] + hi[xx, maxY];
            }
            for (int yy = minY; yy <= maxY; yy++)
            {
                cumH += hi[minX, yy] + hi[x, yy] + hi[maxX, yy];
            }
            // Three samples per row plus three per column; for R = 1 in the interior this is 3 ×
            // (2 + 2 + 2) = 18.
            int kount = 3 * (maxX - minX + maxY - minY + 2);
            return cumH / kount;
        }

        private static bool isNotTooClose(List<LatLngHeightPt> inp, LatLngHeightPt test, double maxKM2)
        {
            foreach (LatLngHeightPt p in inp)
            {
                // A point exactly at the separation distance counts as far enough away.
                if (LatLngUtil.GetDistanceKmSquaredApprox(p, test) < maxKM2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when any of the eight neighbours differs exactly from the centre. Requires x and y
        /// to be at least 1 and below each upper bound.
        /// </summary>
        private static bool isNOTFlat(double[,] hi, int x, int y)
        {
            double center = hi[x, y];
            if (hi[x + 1, y] != center)
            {
                return true;
            }
            if (hi[x, y + 1] != center)
            {
                return true;
            }
            if (hi[x - 1, y] != center)
            {
                return true;
            }
            if (hi[x, y - 1] != center)
            {
                return true;
            }

            if (hi[x + 1, y + 1] != center)
            {
                return true;
            }
            if (hi[x - 1, y + 1] != center)
            {
                return true;
            }
            if (hi[x - 1, y - 1] != center)
            {
                return true;
            }
            if (hi[x + 1, y - 1] != center)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when no neighbour is strictly higher, so a cell level with some neighbours still
        /// qualifies.
        /// </summary>
        private static bool isHigh(double[,] hi, int x, int y)
        {
            double center = hi[x, y];
            if (hi[x + 1, y] > center){
                return false;
            }
            if (hi[x, y + 1] > center)
            {
                return false;
            }
            if (hi[x - 1, y] > center)
            {
                return false;
            }
            if (hi[x, y - 1] > center)
            {
                return false;
            }

            if (hi[x + 1, y + 1] > center)
            {
                return false;
            }
            if (hi[x - 1, y + 1] > center)
            {
                return false;
            }
            if (hi[x - 1, y - 1] > center)
            {
                return false;
            }
            if (hi[x + 1, y - 1] > center)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mirror of isHigh: true when no neighbour is strictly lower.
        /// </summary>
        private static bool isLow(double[,] hi, int x, int y)
        {
            double center = hi[x, y];
            if (hi[x + 1, y] < center)
            {
                return false;
            }
            if (hi[x, y + 1] < center)
            {
                return false;
            }
            if (hi[x - 1, y] < center)
            {
                return false;
            }
            if (hi[x, y - 1] < center)
            {
                return false;
            }

            if (hi[x + 1, y + 1] < center)
            {
                return false;
            }
            if (hi[x - 1, y + 1] < center)
            {
                return false;
            }
            if (hi[x - 1, y - 1] < center)
            {
                return false;
            }
            if (hi[x + 1, y - 1] < center)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// A candidate cell holding its grid indices, position, absolute height and ranking value; the
    /// two converters choose which height goes into the output point.
    /// </summary>
    class TerrainHeightsPt
    {
        int x;
        int y;
        double latitude;
        double longitude;
        double height;
        double height4sort;
        


        /// <summary>
        /// _x and _y are stored as passed; the caller supplies the first array index as _x.
        /// </summary>
        internal TerrainHeightsPt(int _x, int _y, double lat, double lng, double h, double hfs)
        {
            x = _x;
            y = _y;
            latitude = lat;
            longitude = lng;
            height = h;
            HeightForSort = hfs;
        }

        internal LatLngHeightPt toLatLngHeightPt()
        {
            return new LatLngHeightPt(latitude, longitude, height);
        }

        internal LatLngHeightPt toLatLngHeightforSortPt()
        {
            // Uses the ranking value rather than the elevation; this is the form
            // getReducedListWithSortingHeights returns.
            return new LatLngHeightPt(latitude, longitude, height4sort);
        }

        /// <summary>
        /// The height of the TerrainHeightsPt
        /// </summary>
        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// The height of the TerrainHeightsPt relative to those around it
        /// </summary>
        public double HeightForSort
        {
            get { return height4sort; }
            set { height4sort = value; }
        }

    }
}
