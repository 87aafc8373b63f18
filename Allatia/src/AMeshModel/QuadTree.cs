using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// QuadTree is like an unbounded K-D tree where (at least conceptually) the underlying space
    /// is divided into 4 quadrants at each level of insertion and therefore at each level of search
    /// : top left, top right, bottom left, bottom right.
    /// Note that unlike traditional BST or K-D tree, the underlying space is divided at each level
    /// of insertion (or search). Therefore, at a leaf node, it will not hold a data point, but rather 
    /// will have an empty list of child nodes.
    ///  
    /// T should be comparable 
    /// </summary>
    internal class QuadTree<T> where T : LatLongPt
    {
        /// <summary>
        /// The minimums start at Double.MaxValue and the maximums at Double.MinValue, so the first
        /// point expanded into the bounds sets all four edges.
        /// </summary>
        static LatLngBounds INVERTED_BOUNDS = new LatLngBounds(Double.MaxValue, Double.MinValue, Double.MaxValue, Double.MinValue);

        LatLngBounds bounds = INVERTED_BOUNDS;
        QuadTreeNode<T> rootNode = new QuadTreeNode<T>(INVERTED_BOUNDS, 0, null);


        /// <summary>
        /// A duplicate point insertion will throw an exception, point is added to the pending Points list
        /// </summary>
        List<T> newPoints = new List<T>();

        internal void Add(T point)
        {
            this.newPoints.Add(point);
        }

        internal void AddRange(IEnumerable<T> points)
        {
            this.newPoints.AddRange(points);
        }

        /// <summary>
        /// Rebuilds the tree from all stored points plus the pending ones. Duplicates found while
        /// inserting go back into newPoints, so they stay pending for the next call to Form.
        /// </summary>
        internal void Form()
        {
            List<T> retainedPoints = this.GetAllPoints();
            retainedPoints.AddRange(this.newPoints);

            // The pending list is emptied before inserting, so that only duplicates from this
            // build are left in it afterwards.
            this.newPoints.Clear();

            if (retainedPoints.Count == 0) return;

            bounds = INVERTED_BOUNDS;

            foreach (T point in retainedPoints)
            {
                bounds.ExpandBoundsToContain(point);
            }

            // The upper edges are pushed out slightly because containment is half-open. Without
            // this, the points on the maximum latitude or longitude would fall outside the root
            // and be dropped.
            var expand = 8.994423457456377E-06;

            bounds = new LatLngBounds(bounds.latMin, bounds.latMax + expand, bounds.lngMin, bounds.lngMax + expand);

            rootNode = new QuadTreeNode<T>(bounds, 0, null);

            foreach (var point in retainedPoints)
            {
                try
                {
                    rootNode.Insert(point);
                }
                catch (DuplicatePointException e)
                {
                    this.newPoints.Add((T)e.Point);
                }
            }
        }

        internal List<T> GetAllPoints() => rootNode.AllPoints;
        

        /// <summary>
        /// If fewer than n points sit under the root, the container is null and every point is
        /// returned. Points at exactly the same distance share one dictionary key, so later ones
        /// replace earlier ones. If that leaves fewer than n entries, ElementAt throws.
        /// </summary>
        internal List<T> GetNClosestPoints(T point, int n)
        {
            QuadTreeNode<T> container = rootNode.GetNodeContainingPointAndAtLeast(point, n);
            if (container == null) return rootNode.AllPoints;

            List<T> all = container.AllPoints;
            SortedDictionary<double, T> distances = new SortedDictionary<double, T>();
            foreach (T k in all)
            {
                double d = LatLngUtil.GetDistanceKmSquaredApprox(point, k);
                distances[d] = k;
            }
            KeyValuePair<double, T> pair = distances.ElementAt(n - 1);
            double km2 = pair.Key;
            T pt = pair.Value;

            QuadTreeNode<T> conatinerBall = container.SmallestAncestorNodeContainingBall(point, km2);
            if (conatinerBall != container)
            {
                List<T> pts = conatinerBall.AllPoints;
                all = pts;
            }
            // The n nearest points of the smallest node holding the ball are returned, nearest first.
            return all.OrderBy(k => LatLngUtil.GetDistanceKmSquaredApprox(point, k)).Take(n).ToList();
        }

        /// <summary>
        /// Returns default(T) when the tree is empty. A query point outside the root bounds is
        /// searched against every point.
        /// </summary>
        internal T GetClosestPoint(LatLongPt llp)
        {
            QuadTreeNode<T> node;
            if (rootNode.PointIsIn(llp))
            {
                node = rootNode.GetLeafNodeContainingPoint(llp);
            }
            else
            {
                node = rootNode;
            }

            List<T> pts = node.AllPoints;
            T nPt = default(T);
            double nd = Double.MaxValue;

            foreach (T pt in pts)
            {
                double d = LatLngUtil.GetDistanceKmSquaredApprox(llp, pt);
                if (d < nd)
                {
                    nPt = pt;
                    nd = d;
                }
            }

            // The nearest point in the leaf may not be the true nearest. All points are searched
            // again within the smallest ancestor whose bounds hold the ball around the query of
            // squared radius nd.
            QuadTreeNode<T> container = node.SmallestAncestorNodeContainingBall(llp, nd);
            if (container != node)
            {
                pts = container.AllPoints;
                foreach (T pt in pts)
                {
                    double d = LatLngUtil.GetDistanceKmSquaredApprox(llp, pt);
                    if (d < nd)
                    {
                        nPt = pt;
                        nd = d;
                    }
                }
            }

            return nPt;
        }

    }
}
