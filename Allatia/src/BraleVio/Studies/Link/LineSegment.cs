namespace BraleVio.Studies.Link
{
    /// <summary>
    /// Where a point lies against a segment of the profile: on the line through it, or on one of
    /// its two sides (left is counter-clockwise from the start-to-end direction).
    /// </summary>
    public enum SideType { onSegmentBoundary, leftOfSegment, rightOfSegment }

    /// <summary>
    /// A straight segment of the link profile, distance against height.
    /// </summary>
    public class LineSegment
    {
        readonly double _X0, _Y0, _X1, _Y1;

        public LineSegment(double x0, double y0, double x1, double y1)
        {
            _X0 = x0; _Y0 = y0; _X1 = x1; _Y1 = y1;
        }

        public SideType SideOf(double x, double y)
        {
            double cross = (_X1 - _X0) * (y - _Y0) - (_Y1 - _Y0) * (x - _X0);
            if (cross == 0) return SideType.onSegmentBoundary;
            return (cross > 0) ? SideType.leftOfSegment : SideType.rightOfSegment;
        }
    }
}
