using ALLATIA.Core.Query;
using Xunit;

namespace Allatia.Tests.Core
{
    /// <summary>
    /// Rules of the study-result queries: a point's bearing, distance and elevation angle to its
    /// server, and the ellipse a query string describes.
    /// </summary>
    public class QueryRulesTests
    {
        [Fact]
        public void PointToServerGivesDistanceAzimuthAndElevationAngle()
        {
            ResultDataPoint point = new ResultDataPoint() { Latitude = 45.0, Longitude = -123.0, Elevation = 100 };
            point.UpdateDataToServer(-123.0, 45.1, 150, 50, 10);   // server 0.1 degree north, 90 m higher
            Assert.Equal(11.12, point.DistanceToServer, 2);
            Assert.Equal(0.0, point.AzimuthToServer, 3);
            Assert.Equal(0.4637, point.ElevationToServer, 3);

            point.UpdateDataToServer(-123.1, 45.0, 100, 0, 0);    // due west
            Assert.Equal(270.0, point.AzimuthToServer, 1);
        }

        [Fact]
        public void EllipseStringGivesCentreAndInverseSquaredSemiAxes()
        {
            double a = 0, b = 0, h = 0, k = 0;
            ShapeHelper.EllipseData("Ellipse;45.2;-123.4;45.0;-123.0".Split(';'), ref a, ref b, ref h, ref k);
            Assert.Equal(45.1, h, 9);
            Assert.Equal(-123.2, k, 9);
            Assert.Equal(25.0, a, 6);    // semi-axis 0.2 degree of longitude
            Assert.Equal(100.0, b, 6);   // semi-axis 0.1 degree of latitude
        }
    }
}
