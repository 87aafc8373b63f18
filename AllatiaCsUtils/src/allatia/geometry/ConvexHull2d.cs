using System.Collections.Generic;
using System.Linq;

namespace allatia.geometry
{
    public class Point2d
    {
        public double X, Y;

        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>Convex hull of a set of points (Andrew's monotone chain), counter-clockwise.</summary>
    public class ConvexHull2d<T> where T : Point2d
    {
        private readonly List<T> points;
        private List<T> hull = new List<T>();

        public ConvexHull2d(List<T> points)
        {
            this.points = points;
        }

        public List<T> getConvexHull()
        {
            var p = points.OrderBy(a => a.X).ThenBy(a => a.Y).ToList();
            if (p.Count < 3)
                return hull = p;
            var h = new List<T>();
            for (int pass = 0; pass < 2; pass++)
            {
                int start = h.Count;
                foreach (T pt in p)
                {
                    while (h.Count >= start + 2 && Cross(h[h.Count - 2], h[h.Count - 1], pt) <= 0)
                        h.RemoveAt(h.Count - 1);
                    h.Add(pt);
                }
                h.RemoveAt(h.Count - 1);
                p.Reverse();
            }
            return hull = h;
        }

        public List<T> ToList()
        {
            return new List<T>(hull);
        }

        private static double Cross(Point2d o, Point2d a, Point2d b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }
    }
}
