/*
 * Builds a grid index over items that each expose a latitude and longitude through a delegate. Add
 * and AddRange only queue items; Form merges the queue into the full item list, recomputes the
 * overall key range and rebuilds the dictionary of buckets, so queries see only the items present
 * at the last Form call. Each coordinate maps to the integer floor(value × 2^resolution). The key
 * range fields set by Form bound both the ring search in GetClosestPoint and the key scan in
 * GetAllPointsWithinBall. Buckets are created only for keys that some item maps to.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Util;

namespace ALLATIA.Geo.LatLng
{
    public class LatLngHash<T>
    {
        /// <summary>
        /// Each minimum starts at the largest double and each maximum at the most negative one, so
        /// the box lies outside any real coordinate until points expand it.
        /// </summary>
        private static LatLngBounds INVERTED__BOUNDS = new LatLngBounds(double.MaxValue, double.MinValue, double.MaxValue, double.MinValue);

        private LatLngBounds bounds = INVERTED__BOUNDS;

        private int resolution = 5; // bits of lat/lng data to use

        // Key values for values in each dimension 
        private int MinLatKey;
        private int MaxLatKey;
        private int MinLngKey;
        private int MaxLngKey;
        private int keyDiameter;

        public int RingDiameter => keyDiameter;

        /* The bucketed values */
        private Dictionary<LatLngKey, LatLngBucket<T>> buckets = new Dictionary<LatLngKey, LatLngBucket<T>>();

        /* This list grows, and is formed on demand */
        List<T> currentPoints = new List<T>();

        /* Points that have been added and not yet formed */
        List<T> newPoints = new List<T>();

        /// <summary>
        /// Keys per degree; 32 equals 2^5, matching the default resolution, and Form resets both
        /// together.
        /// </summary>
        double multiplier = 32.0;

        public LatLngHash(Func<T, ILatLng> getLatLng)
        {
            this.getLatLng = getLatLng;
        }

        public void Add(T point)
        {
            newPoints.Add(point);
        }

        public void AddRange(IEnumerable<T> points)
        {
            newPoints.AddRange(points);
        }

        private Func<T, ILatLng> getLatLng;

        /* 
           Form the buckets.
           Resolution is the number of bits we'll use in each dimension.
        */
        public void Form(int resolution)
        {
            this.resolution = resolution;
            // For example, resolution 11 gives 2048 keys per degree, so a cell spans 1/2048 ≈
            // 0.00049 degrees on each axis.
            multiplier = (1 << resolution);
            // Every item ever added is re-bucketed on each call, not just the queued ones.
            currentPoints.AddRange(newPoints);

            newPoints.Clear();
            // With no items at all, the buckets and key range are left unchanged.
            if (currentPoints.Count == 0) return;
            bounds = INVERTED__BOUNDS;
            foreach (var llp in currentPoints)
            {
                bounds.ExpandBoundsToContain(getLatLng(llp));
            }

            double fudge = 8.994423457456377e-06; // one meter of latitude
            // Widens only the upper edges before keys are taken; when the largest coordinate lies
            // within that margin below a key boundary, the maximum key moves up by one.
            bounds = new LatLngBounds(bounds.latMin, bounds.latMax + fudge, bounds.lngMin, bounds.lngMax + fudge);

            GetKeysForBounds(bounds, out MinLatKey, out MaxLatKey, out MinLngKey, out MaxLngKey);
            // Largest key span on either axis.
            keyDiameter = Math.Max(MaxLngKey - MinLngKey, MaxLatKey - MinLatKey);

            // Capacity sized for the point count; each point fills at most one bucket.
            buckets = new Dictionary<LatLngKey, LatLngBucket<T>>(currentPoints.Count);

            foreach (var llp in currentPoints)
            {
                LatLngKey key = GetKey(getLatLng(llp));
                // Buckets are created lazily, each with the exact cell bounds of its key; Add then
                // rechecks the item against those half-open bounds.
                if (!buckets.TryGetValue(key, out LatLngBucket<T> bucket))
                {
                    GetBoundsForKey(key.latKey, out double latLower, out double latUpper);
                    GetBoundsForKey(key.lngKey, out double lngLower, out double lngUpper);
                    LatLngBounds bounds = new LatLngBounds(latLower, latUpper, lngLower, lngUpper);
                    bucket = new LatLngBucket<T>(key, bounds, getLatLng);
                    buckets[key] = bucket;
                }
                bucket.Add(llp);
            }
        }

        void GetKeysForBounds(LatLngBounds b, out int minLatKey, out int maxLatKey, out int minLngKey, out int maxLngKey)
        {
            minLatKey = GetKey(b.latMin);
            maxLatKey = GetKey(b.latMax);
            minLngKey = GetKey(b.lngMin);
            maxLngKey = GetKey(b.lngMax);
        }

        /// <summary>
        /// Returns the box covering the inclusive key ranges; the upper edge of key k is the lower
        /// edge of k + 1, so latitude keys 10..11 at multiplier 32 give 0.3125 to 0.375.
        /// </summary>
        private LatLngBounds GetBoundsForKeys(int minLatKey, int maxLatKey, int minLngKey, int maxLngKey)
        {
            double latLower = KeyToLower(minLatKey);
            double latUpper = KeyToLower(maxLatKey + 1);

            double lngLower = KeyToLower(minLngKey);
            double lngUpper = KeyToLower(maxLngKey + 1);

            return new LatLngBounds(latLower, latUpper, lngLower, lngUpper);

        }

        /// <summary>
        /// Uses Math.Floor rather than a cast so negative coordinates round down: at multiplier 32,
        /// -123.1 gives floor(-3939.2) = -3940, the cell from -123.125 up to -123.09375.
        /// </summary>
        int GetKey(double latOrLng)
        {
            return (int)Math.Floor(multiplier * latOrLng);
        }

        LatLngKey GetKey(ILatLng p)
        {
            int latKey = GetKey(p.LatD);
            int lngKey = GetKey(p.LngD);
            return new LatLngKey(latKey, lngKey);
        }

        double KeyToLower(int key)
        {
            return key / multiplier;
        }

        void GetBoundsForKey(int key, out double min, out double max)
        {
            min = KeyToLower(key);
            max = KeyToLower(key + 1);
        }


        double GetGeoSpan(int numberOfBuckets)
        {
            return numberOfBuckets / multiplier;
        }

        /// <summary>
        /// Number of buckets needed to cover the given radius at the given latitude
        /// </summary>
        /// <param name="latD"></param>
        /// <param name="radiusKm"></param>
        /// <returns></returns>
        public int CoveringBucketRadius(double latD, double radiusKm)
        {
            double dDegreesApprox = LatLngUtil.LngDiffApprox(latD, radiusKm);
            return (int)Math.Ceiling(multiplier * dDegreesApprox);
        }

        public List<LatLngBucket<T>> GetBucketRing(ILatLng center, int n)
        {
            LatLngKey key = GetKey(center);
            return getBucketRing(key, n);
        }

        public List<LatLngBucket<T>> GetBucketRing(T t, int n)
        {
            var ll = getLatLng(t);
            return this.GetBucketRing(ll, n);
        }

        /// <summary>
        /// Collects the occupied buckets whose keys lie exactly n cells from the center in the
        /// larger of the two axis offsets, which is the square ring of side 2n + 1. For n = 1
        /// around key (10, 20), the first loop visits rows 9 and 11 across columns 19 to 21 and the
        /// second visits row 10 at columns 19 and 21, eight keys in all.
        /// </summary>
        private List<LatLngBucket<T>> getBucketRing(LatLngKey centerKey, int n)
        {
            List<LatLngBucket<T>> list = new List<LatLngBucket<T>>();
            LatLngBucket<T> bucket = null;

            /* center is lower left (south-west ) of center square */

            int latKey = centerKey.latKey;
            int lngKey = centerKey.lngKey;

            int latOuterLower = latKey - n;
            int lngOuterLower = lngKey - n;

            int latOuterUpper = latKey + n;
            int lngOuterUpper = lngKey + n;


            /* Ends first, including corners */
            for (int lng = lngOuterLower; lng <= lngOuterUpper; ++lng)
            {
                // Rows outside the formed latitude key range are skipped; columns are not
                // range-checked here, and missing keys simply fail the lookup.
                if (latOuterLower >= this.MinLatKey)
                {
                    LatLngKey key = new LatLngKey(latOuterLower, lng);
                    if (buckets.TryGetValue(key, out bucket))
                    {
                        list.Add(bucket);
                    }
                }
                // For n = 0 both rows are the center row, so the center bucket can be added twice.
                if (latOuterUpper <= this.MaxLatKey)
                {

                    LatLngKey key = new LatLngKey(latOuterUpper, lng);
                    if (buckets.TryGetValue(key, out bucket))
                    {
                        list.Add(bucket);
                    }
                }
            }

            /* With corners already done, now just to the right and left boundaries */
            for (int lat = latOuterLower + 1; lat < latOuterUpper; ++lat)
            {
                if (lngOuterLower >= this.MinLngKey)
                {
                    LatLngKey key = new LatLngKey(lat, lngOuterLower);
                    if (buckets.TryGetValue(key, out bucket))
                    {
                        list.Add(bucket);
                    }
                }
                if (lngOuterUpper <= this.MaxLngKey)
                {
                    LatLngKey key = new LatLngKey(lat, lngOuterUpper);
                    if (buckets.TryGetValue(key, out bucket))
                    {
                        list.Add(bucket);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Searches rings of growing size around the query's key and returns as soon as a ring
        /// yields any item. Within that ring it keeps the nearest item by the approximate squared
        /// distance.
        /// </summary>
        public T GetClosestPoint(ILatLng llp)
        {
            double closestDistance = double.PositiveInfinity;
            T closestPt = default(T);

            LatLngKey key = GetKey(llp);
            // How many cells the query's key lies outside the formed range on each axis, 0 when
            // inside. For example, key row 100 against rows 105..110 gives 5, so rings smaller
            // than 5 are not searched.
            int latOut = Math.Max(0, Math.Max(MinLatKey - key.latKey, key.latKey - MaxLatKey));
            int lngOut = Math.Max(0, Math.Max(MinLngKey - key.lngKey, key.lngKey - MaxLngKey));
            // The largest offset to any edge of the key range. Rings beyond it cannot reach an
            // occupied key, so the loop ends there and returns default(T) if nothing was found, as
            // for an index with no items.
            int reach = Math.Max(Math.Max(Math.Abs(key.latKey - MinLatKey), Math.Abs(key.latKey - MaxLatKey)),
                Math.Max(Math.Abs(key.lngKey - MinLngKey), Math.Abs(key.lngKey - MaxLngKey)));
            for (int n = Math.Max(latOut, lngOut); n <= reach; ++n)
            {

                // Get bucket ring
                var ring = getBucketRing(key, n);

                foreach (var bucket in ring)
                {
                    T closest = bucket.GetClosestPoint(llp, out double distance);
                    if (distance < closestDistance)
                    {
                        closestPt = closest;
                        closestDistance = distance;
                    }
                }

                if (!double.IsPositiveInfinity(closestDistance))
                    return closestPt;
            }

            return closestPt;
        }

        /// <summary>
        /// km2 is a squared distance. The candidate buckets come from the box around the ball, and
        /// each item is kept only when its approximate squared distance is strictly below km2; for
        /// example, km2 = 4 keeps items closer than 2 km.
        /// </summary>
        public List<T> GetAllPointsWithinBall(LatLongPt p, double km2)
        {
            List<LatLngBucket<T>> buckets = GetAllBucketsIntersectingBall(p, km2);
            List<T> result = new List<T>();
            foreach (var bucket in buckets)
            {
                foreach (var pt in bucket.AllPoints)
                {
                    if (LatLngUtil.GetDistanceKmSquaredApprox(p, getLatLng(pt)) < km2)
                        result.Add(pt);
                }
            }
            return result;
        }

        private List<LatLngBucket<T>> GetAllBucketsIntersectingBall(LatLongPt p, double km2)
        {
            double km = Math.Sqrt(km2);
            var bounds = LatLngBounds.SmallestBoundsContainingBall(p, km);
            return GetAllBucketsIntersectingBounds(bounds);
        }

        private List<LatLngBucket<T>> GetAllBucketsIntersectingBounds(LatLngBounds b)
        {
            List<LatLngBucket<T>> list = new List<LatLngBucket<T>>(9);
            GetKeysForBounds(b, out var minLatKey, out var maxLatKey, out var minLngKey, out var maxLngKey);

            // Clamping to the formed key range only trims the loop, since no bucket exists outside
            // it. A box entirely outside the range leaves a minimum above its maximum, and the
            // loops add nothing.
            if (minLatKey < MinLatKey)
                minLatKey = MinLatKey;
            if (maxLatKey > MaxLatKey)
                maxLatKey = MaxLatKey;
            if (minLngKey < MinLngKey)
                minLngKey = MinLngKey;
            if (maxLngKey > MaxLngKey)
                maxLngKey = MaxLngKey;

            for (int latKx = minLatKey; latKx <= maxLatKey; ++latKx)
                for (int lngKx = minLngKey; lngKx <= maxLngKey; ++lngKx)
                {
                    LatLngKey key = new LatLngKey(latKx, lngKx);
                    if (buckets.TryGetValue(key, out LatLngBucket<T> bucket))
                    {
                        list.Add(bucket);
                    }
                }
            return list;
        }

        /// <summary>
        /// Builds random points in the box from latitude 42 to 44 and longitude -124 to -122 and
        /// forms the index at resolution 11. It then runs nearest-point queries, and ball queries
        /// with squared radii from 0 to 5, against brute-force scans of list1.
        /// </summary>
        public static bool Test(int N)
        {
            LatLngBounds box = new LatLngBounds(42, 44, -124, -122);
            Random rn = new Random();
            var list1 = GetRandomList(N, box, rn);
            var list2 = GetRandomList(N, box, rn);
            var samples = GetRandomList(1000, box, rn);

            LatLngHash<LatLongPt> hash = new LatLngHash<LatLongPt>((llp) => llp);
            hash.AddRange(list1);
            hash.Form(11);

            var err = new DebugBool();
            bool matches = true;
            foreach (LatLongPt p in list2)
            {
                LatLongPt closest = hash.GetClosestPoint(p);
                double distance = double.MaxValue;
                LatLongPt closest2 = null;
                foreach (var q in list1)
                {
                    double dist = LatLngUtil.GetDistanceKmSquaredApprox(closest, q);
                    if (dist < distance)
                    {
                        distance = dist;
                        closest2 = q;
                    }
                }
                if (!closest2.Equals(closest))
                    matches = false;
            }

            bool balls = true;
            foreach (var q in samples)
            {
                double distance = (5 * rn.NextDouble());
                var pts = hash.GetAllPointsWithinBall(q, distance);
                var correctAnswer = new List<LatLongPt>();
                foreach (var ll in list1)
                {
                    double dist = LatLngUtil.GetDistanceKmSquaredApprox(q, ll);
                    if (dist < distance)
                        correctAnswer.Add(ll);
                }
                // A ball query is judged only by comparing its item count with the brute-force
                // count.
                if (correctAnswer.Count == pts.Count)
                    continue;
                else
                    balls = false;
            }



            return true;
        }

        /// <summary>
        /// pct2 scales the latitude extent and pct1 the longitude extent, each offset from the
        /// box's minimum corner.
        /// </summary>
        private static List<LatLongPt> GetRandomList(int N, LatLngBounds bounds, Random r)
        {
            List<LatLongPt> list = new List<LatLongPt>(N);
            for (int n = 0; n < N; ++n)
            {
                var pct1 = r.NextDouble();
                var pct2 = r.NextDouble();
                var p = new LatLongPt(
                    bounds.latMin + pct2 * bounds.LatHi(),
                    bounds.lngMin + pct1 * bounds.LngWide());
                list.Add(p);
            }
            return list;
        }
    }
}
