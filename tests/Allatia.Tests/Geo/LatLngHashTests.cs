using ALLATIA.Geo.LatLng;
using Xunit;

namespace Allatia.Tests.Geo
{
    public class LatLngHashTests
    {
        [Fact]
        public void AQueryFarFromThePointsFindsTheNearestOne()
        {
            LatLngHash<LatLongPt> hash = new LatLngHash<LatLongPt>(p => p);
            LatLongPt near = new LatLongPt(32.75, -97.15);
            hash.AddRange(new[] { new LatLongPt(32.70, -97.10), near });
            hash.Form(5);

            // About 0.75 degrees north: many cells beyond the points' own key span.
            Assert.Same(near, hash.GetClosestPoint(new LatLongPt(33.5, -97.15)));
        }
    }
}
