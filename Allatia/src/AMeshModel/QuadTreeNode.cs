/*
 * Node of a point quadtree over lat/lng bounds. A leaf holds at most one point. When a second
 * distinct point arrives, the leaf splits into four midpoint quadrants and pushes both points
 * down. Each node knows its parent, so searches can descend to a small node and then climb back up
 * until a search ball fits. AllPoints is built on first read and cached, so it reflects the points
 * present at that moment, and reads should follow all inserts.
 */
using System.Collections.Generic;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// QuadTreeNode is a node in the quad tree: the parent node holds the richest in formation. It has a bounds, and a child array of 4 nodes, one each for the 4 quadrants.
    /// Each node holds a dataPoint (e.g. URO) when it is a leaf.
    /// </summary>
    internal class QuadTreeNode<T> where T : LatLongPt
    {
        /// <summary>
        /// Depth below the root, which is 0; each split gives children generation + 1.
        /// </summary>
        short generation;
        /// <summary>
        /// Incremented for every in-bounds Insert reaching this node, including one that then
        /// throws DuplicatePointException.
        /// </summary>
        int numberContained;
        public short Generation { get { return generation; } }
        public int NumberContained { get { return numberContained; } }

        /// <summary>
        /// Lazy cache filled by AllPoints and never reset by Insert or Split.
        /// </summary>
        List<T> allPoints = null;
        QuadTreeNode<T>[] nodeArray;
        internal T dataPoint = default(T);

        QuadTreeNode<T> parent;
        LatLngBounds bounds;

        internal QuadTreeNode(LatLngBounds bounds, short generation, QuadTreeNode<T> parent)
        {
            this.bounds = bounds;
            this.generation = generation;
            this.parent = parent;
        }

        /// <summary>
        /// Gathers leaf points recursively in child order (topLeft, bottomLeft, bottomRight,
        /// topRight). A leaf gives its single point or an empty list.
        /// </summary>
        public List<T> AllPoints
        {
            get
            {
                if (allPoints == null)
                {
                    this.allPoints = new List<T>();
                    if (this.nodeArray != null)
                    {
                        foreach (var node in this.nodeArray)
                        {
                            this.allPoints.AddRange(node.AllPoints);
                        }
                    }
                    else if (this.dataPoint != null)
                    {
                        this.allPoints.Add(this.dataPoint);
                    }
                }
                return this.allPoints;
            }
        }

        /// <summary>
        /// Half-open bounds place a point on a shared edge in exactly one quadrant.
        /// </summary>
        public bool PointIsIn(LatLongPt llp) => bounds.PointIsInHalfOpen(llp);

        /// <summary>
        /// Descends only into the child that contains the point and also has data. If that child is
        /// empty, or no child contains the point, it stops here, so the result usually has
        /// candidate points.
        /// </summary>
        internal QuadTreeNode<T> GetLeafNodeContainingPoint(LatLongPt llp)
        {
            if (this.nodeArray == null) return this;
            foreach (QuadTreeNode<T> node in this.nodeArray)
            {
                if (node.PointIsIn(llp))
                {
                    if (node.HasData())
                    {
                        return node.GetLeafNodeContainingPoint(llp);
                    }
                    return this;
                }
            }
            return this;
        }


        /// <summary>
        /// Follows the point's path downward and returns the parent of the first node holding fewer
        /// than n. With n=3 and counts root 10, child 4, grandchild 1, it returns the child. The
        /// result is null if the root itself holds fewer than n.
        /// </summary>
        internal QuadTreeNode<T> GetNodeContainingPointAndAtLeast(LatLongPt llp, int n)
        {
            if (this.numberContained < n) return this.parent;
            if (this.nodeArray == null) return this;
            foreach (QuadTreeNode<T> node in this.nodeArray)
            {
                if (node.PointIsIn(llp))
                {
                    return node.GetNodeContainingPointAndAtLeast(llp, n);
                }
            }

            return this;
        }

        /// <summary>
        /// Climbs until the bounds enclose the ball of squared radius km2 around the point. The
        /// root is returned even when it does not enclose the ball.
        /// </summary>
        internal QuadTreeNode<T> SmallestAncestorNodeContainingBall(LatLongPt llp, double km2)
        {
            if (this.bounds.ContainsBallHalfOpen(llp, km2)) return this;
            if (this.parent == null) return this;
            return this.parent.SmallestAncestorNodeContainingBall(llp, km2);
        }

        internal bool HasData() => this.AllPoints.Count != 0;


        /// <summary>
        /// Points outside this node's bounds are ignored without error.
        /// </summary>
        internal void Insert(T newPoint)
        {
            if (!this.PointIsIn(newPoint)) return;
            this.numberContained++;
            if (this.dataPoint != null)
            {
                // The count was already raised before this throw. Otherwise the leaf splits and
                // moves its existing point into the matching child.
                if (this.dataPoint.CompareTo(newPoint) == 0) throw new DuplicatePointException(newPoint);
                this.Split();
                var isSplit = false;
                foreach (QuadTreeNode<T> node in this.nodeArray)
                {
                    if (node.PointIsIn(this.dataPoint))
                    {
                        isSplit = true;
                        node.Insert(this.dataPoint);
                        break;
                    }
                }
                // Only leaves keep a dataPoint, so a split node clears its own.
                this.dataPoint = null;
            }

            // The first child whose half-open bounds contain the new point takes it, and a point
            // lying in no child is dropped.
            if (this.nodeArray != null)
            {
                foreach (var node in this.nodeArray)
                {
                    if (node.PointIsIn(newPoint))
                    {
                        node.Insert(newPoint);
                        break;
                    }
                }

                return;
            }
            // An empty leaf simply stores the point.
            this.dataPoint = newPoint;
        }

        /// <summary>
        /// Cuts the bounds at the mid latitude and mid longitude. For lat 0..2 and lng 10..14 the
        /// cut is at 1 and 12, and topLeft becomes lat 1..2, lng 10..12. Array order is 0 topLeft,
        /// 1 bottomLeft, 2 bottomRight, 3 topRight.
        /// </summary>
        private void Split()
        {
            double vertlat = bounds.getAverageLatitude();
            double horizlng = bounds.getAverageLongitude();
            LatLngBounds topLeft = new LatLngBounds(vertlat, bounds.latMax, bounds.lngMin, horizlng);
            LatLngBounds bottomLeft = new LatLngBounds(bounds.latMin, vertlat, bounds.lngMin, horizlng);
            LatLngBounds bottomRight = new LatLngBounds(bounds.latMin, vertlat, horizlng, bounds.lngMax);
            LatLngBounds topRight = new LatLngBounds(vertlat, bounds.latMax, horizlng, bounds.lngMax);


            this.nodeArray = new QuadTreeNode<T>[4];
            var gen = (short)(this.generation + 1);
            this.nodeArray[0] = new QuadTreeNode<T>(topLeft, gen, this);
            this.nodeArray[1] = new QuadTreeNode<T>(bottomLeft, gen, this);
            this.nodeArray[2] = new QuadTreeNode<T>(bottomRight, gen, this);
            this.nodeArray[3] = new QuadTreeNode<T>(topRight, gen, this);

            foreach (QuadTreeNode<T> node in this.nodeArray)
            {
                node.parent = this;
            }
        }

        public List<T> Query(LatLngBounds queryBounds)
        {
            List<T> ret = new List<T>();
            this.Query(queryBounds, ret);
            return ret;
        }

        /// <summary>
        /// Descends every child without testing the child bounds against queryBounds, and adds leaf
        /// points that fall inside queryBounds half-open.
        /// </summary>
        private void Query(LatLngBounds queryBounds, List<T> sharedList)
        {
            if (this.dataPoint != null)
            {
                if (queryBounds.PointIsInHalfOpen(this.dataPoint))
                {
                    sharedList.Add(this.dataPoint);
                    return;
                }
            }
            else if (this.nodeArray != null)
            {
                foreach (QuadTreeNode<T> node in this.nodeArray)
                {
                    node.Query(queryBounds, sharedList);
                }
            }
        }

        /// <summary>
        /// Four to the power n by shifting: n=3 gives 1 &lt;&lt; 6 = 64.
        /// </summary>
        internal static int Pow4(short n) => 1 << (2 * n);

        /// <summary>
        /// Counts base-4 digits. 16 goes 16→4→1→0 and returns 3, 1 returns 1, and 0 or any negative
        /// number returns 0.
        /// </summary>
        internal static int Log4(int n)
        {
            int counter = 0;
            while (n > 0)
            {
                n = n >> 2;
                counter++;
            }
            return counter;
        }
    }
}
