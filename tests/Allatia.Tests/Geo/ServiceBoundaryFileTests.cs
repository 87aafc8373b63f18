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
    }
}
