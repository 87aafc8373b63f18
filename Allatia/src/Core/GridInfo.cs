/*
 * Extends a flat rectangle with a point spacing and works out the grid of squares that covers it,
 * forcing odd counts by default so the center lies on a grid point.
 */
using System;
using ALLATIA.Geo.LatLng;

namespace ALLATIA.Core
{
    public class GridInfo : FlatBounds
    {
        // Spacing in Km
        public Double PointSpacing { get; set; }

        /// <summary>
        /// Counts squares by rounding width over spacing and height over spacing up. Unless even
        /// counts are allowed, an even count is raised by one. The bounds use the rounded counts,
        /// so they can exceed the rectangle: Width 10 with spacing 0.2 gives 50, raised to 51, for
        /// a half-width of 5.1.
        /// </summary>
        public void GetBoundsAndDimension(out LatLngBounds bounds, out int numWidthSquares, out int numHeightSquares, bool allowEvenNumberOfSquares = false)
        {
            Double nW = this.Width / this.PointSpacing;
            Double nH = this.Height / this.PointSpacing;

            numWidthSquares = (int)Math.Ceiling(nW);
            numHeightSquares = (int)Math.Ceiling(nH);

            // Use odd number only.  The center must be on a grid point!
            if (allowEvenNumberOfSquares == false)
            {
                if (numWidthSquares % 2 == 0) { numWidthSquares += 1; }
                if (numHeightSquares % 2 == 0) { numHeightSquares += 1; }
            }

            Double halfW = this.PointSpacing * numWidthSquares / 2.0;
            Double halfH = this.PointSpacing * numHeightSquares / 2.0;
            bounds = new LatLngBounds(
                new LatLongPt(this.Latitude, this.Longitude),
                halfW,
                halfH);
        }

        // Used for data download.  Not for force list to the 29 minimum.
        public bool BoundsAreValidForStudy(out String msg)
        {
            // Validity uses the odd-rounded counts, and both directions must reach 29. Example:
            // Width 5 with spacing 0.2 gives 25 and fails, while Width 5.6 gives 28, raised to 29,
            // and passes.
            LatLngBounds bounds; int numWidthSquares, numHeightSquares;
            this.GetBoundsAndDimension(out bounds, out numWidthSquares, out numHeightSquares);

            Boolean bResult = (numWidthSquares >= 29 && numHeightSquares >= 29);
            msg = "";
            if (!bResult) { msg = "Need at least 29 points"; }

            return bResult;
        }

        public GridInfo()
        {
            this.Latitude = -999.0;
            this.Longitude = -999.0;
            this.Width = 10.0;
            this.Height = 10.0;
            // Same defaults as FlatBounds plus a spacing of 0.2, so the default 10 by 10 area
            // yields 51 squares each way.
            this.PointSpacing = 0.2;
        }
        public GridInfo(FlatBounds flatBounds, Double pointSpacing)
        {
            this.Latitude = flatBounds.Latitude;
            this.Longitude = flatBounds.Longitude;
            this.Width = flatBounds.Width;
            this.Height = flatBounds.Height;
            this.PointSpacing = pointSpacing;
        }
    }
}
