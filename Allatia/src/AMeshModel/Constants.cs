using System;

namespace AMeshModel
{
    internal static class Constants
    {
        internal const double DegreesToRadians = Math.PI / 180.0;
        internal const double TwoPI = 2.0 * Math.PI;
    }

    internal static class LineSegmentUtils
    {
        /// <summary>
        /// The point (qX, qY) of segment A-B nearest to X, and its squared distance from X, in the
        /// units of the coordinates given.
        /// </summary>
        internal static void ClosestPointOnSegment(double aX, double aY, double bX, double bY, double x, double y,
            ref double qX, ref double qY, ref double distanceSquared)
        {
            double dx = bX - aX;
            double dy = bY - aY;
            double len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : ((x - aX) * dx + (y - aY) * dy) / len2;
            t = Math.Max(0, Math.Min(1, t));
            qX = aX + t * dx;
            qY = aY + t * dy;
            distanceSquared = (x - qX) * (x - qX) + (y - qY) * (y - qY);
        }
    }
}
