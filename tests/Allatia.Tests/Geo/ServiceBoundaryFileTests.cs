using System.IO;
using ALLATIA.Geo.LatLng;
using Xunit;

namespace Allatia.Tests.Geo
{
    public class ServiceBoundaryFileTests
    {
        const string SQUARE_WITH_HOLE =
            "\"*ALLATIA_SAB_Polygon*\",\"2|21990SCPA2\",4\n" +
            "-98.0,32.0\n-96.0,32.0\n-96.0,34.0\n-98.0,34.0\n" +
            "\"*ALLATIA_SAB_Polygon*\",\"0\",4\n" +
            "-97.5,32.5\n-96.5,32.5\n-96.5,33.5\n-97.5,33.5\n";

        [Fact]
        public void ExclusionCutsAHoleAndDoesNotWidenTheBounds()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, SQUARE_WITH_HOLE);
            try
            {
                ServiceBoundaryFile sab = new ServiceBoundaryFile(file);
                Assert.True(sab.IsValid());
                Assert.Equal("21990SCPA2", sab[0].Id);

                Assert.True(sab.PointIsIn(32.2, -97.8));
                Assert.False(sab.PointIsIn(33.0, -97.0));
                Assert.False(sab.PointIsIn(35.0, -97.0));

                LatLngBounds bounds = sab.SetupBounds();
                Assert.Equal(32.0, bounds.latMin);
                Assert.Equal(34.0, bounds.latMax);
                Assert.Equal(-98.0, bounds.lngMin);
                Assert.Equal(-96.0, bounds.lngMax);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ASmallBallDeepInsideTheBoxIsContainedAndALargeOneContainsTheBox()
        {
            // about 111 km from the box's latitude edges and 93 km from its longitude edges
            LatLngBounds box = new LatLngBounds(32.0, 34.0, -98.0, -96.0);
            LatLongPt centre = new LatLongPt(33.0, -97.0);

            Assert.True(box.ContainsBallHalfOpen(centre, 1.0 * 1.0));
            Assert.False(box.ContainsBallHalfOpen(centre, 200.0 * 200.0));
            Assert.False(box.ContainedInBallHalfOpen(centre, 1.0 * 1.0));
            Assert.True(box.ContainedInBallHalfOpen(centre, 200.0 * 200.0));
        }
    }
}
