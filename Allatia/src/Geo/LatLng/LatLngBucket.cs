/*
 * Stores one grid cell of the LatLngHash index: the items whose coordinates, read through the
 * getLatLng delegate, fall in the cell's half-open bounds. The hash creates a bucket for each
 * occupied key and feeds it items with Add. Queries then scan its items linearly, either for the
 * nearest one or for those inside a box. LatLngKey is the integer cell coordinate used as the
 * dictionary key.
 */
using System.Collections;
using System.Collections.Generic;
using System;

namespace ALLATIA.Geo.LatLng
{
    public class LatLngBucket<T> : IReadOnlyList<T>
    {
        readonly LatLngKey key;
        readonly Func<T, ILatLng> getLatLng;

        public LatLngBounds Bounds { get; private set; }

        [Obsolete("Use interface")]
        public List<T> AllPoints => data;

        /// <summary>
        /// Built with a null key, bounds and delegate; its list is empty, so Count is 0 and HasData
        /// is false.
        /// </summary>
        public static readonly LatLngBucket<T> Empty = new LatLngBucket<T>(null, null, null);

        internal bool HasData()
        {
            return AllPoints.Count > 0;
        }

        List<T> data = new List<T>();

        internal LatLngBucket(LatLngKey key, LatLngBounds bounds, Func<T, ILatLng> getLatLng)
        {
            this.key = key;
            this.Bounds = bounds;
            this.getLatLng = getLatLng;
        }

        public bool PointIsIn(T t) => Bounds.PointIsInHalfOpen(getLatLng(t));

        /// <summary>
        /// Linear scan. On an empty bucket km2 stays at double.MaxValue and the result is
        /// default(T), and the strict comparison keeps the first of equally distant items.
        /// </summary>
        internal T GetClosestPoint(ILatLng p, out double km2)
        {
            km2 = double.MaxValue;
            T ans = default(T);
            foreach (var t in data)
            {
                var dist = LatLngUtil.GetDistanceKmSquaredApprox(getLatLng(t), p);
                if (dist < km2)
                {
                    km2 = dist;
                    ans = t;
                }
            }
            return ans;
        }

        // adds the item only if it lies in this bucket
        internal void Add(T newPoint)
        {
            if (!this.PointIsIn(newPoint))
                return;
            data.Add(newPoint);
        }

        public List<T> Query(LatLngBounds queryBounds)
        {
            List<T> list = new List<T>();
            foreach (var pt in data)
            {
                if (queryBounds.PointIsIn(getLatLng(pt)))
                    list.Add(pt);
            }
            return list;
        }

        public override string ToString()
        {
            return $"({key.latKey}, {key.lngKey}) {Bounds.ToString()}";
        }

        public T this[int index] => ((IReadOnlyList<T>)data)[index];

        public int Count => ((IReadOnlyCollection<T>)data).Count;

        public IEnumerator<T> GetEnumerator() => ((IReadOnlyList<T>)data).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable)data).GetEnumerator();
    }

    internal class LatLngKey : IEquatable<LatLngKey>
    {
        public readonly int latKey;
        public readonly int lngKey;

        public LatLngKey(int latKey, int lngKey)
        {
            this.latKey = latKey;
            this.lngKey = lngKey;
        }

        /// <summary>
        /// Dictionary lookups use this IEquatable overload through the default equality comparer,
        /// so both key parts must match.
        /// </summary>
        public bool Equals(LatLngKey key)
        {
            if (latKey != key.latKey)
                return false;
            if (lngKey != key.lngKey)
                return false;
            return true;
        }

        /// <summary>
        /// Shifts the latitude key 16 bits and XORs in the longitude key; for example (1, 2) hashes
        /// to 65536 ^ 2 = 65538.
        /// </summary>
        public override int GetHashCode()
        {
            return (latKey << 16) ^ (lngKey);
        }
    }
}
