using allatia.geoMap;
using allatia.geoMap.blockProjections;
using Xunit;

namespace Allatia.Tests.Kernel
{
    /// <summary>Known coordinates through the kernel's datums and grids.</summary>
    public class GeodesyTests
    {
        [Fact]
        public void Utm_And_UkGrid_GiveTheSurveyedCoordinates()
        {
            int zone = 0;
            double e = 0, n = 0;
            new UTM(UTM.Fortran_cd_conv_UTM_datum, 0.9996).latDLngDToxy(40.748433, -73.985656, ref zone, ref e, ref n);
            Assert.Equal(18, zone);
            Assert.Equal(585632.08, e, 1);   // Krüger series value
            Assert.Equal(4511326.15, n, 1);
            double lat = 0, lng = 0;
            new UTM(Datum.WGS84Datum, 0.9996).xyToLatDLngD(zone, e, n, ref lat, ref lng);
            Assert.Equal(40.748433, lat, 6);
            Assert.Equal(-73.985656, lng, 6);

            // Ordnance Survey trig point example: OSGB36 52°39'27.2531"N 1°43'4.5177"E is TG 51409 13177.
            double x = 0, y = 0;
            string square = "";
            Assert.True(UK_NationalGrid.TryLatLngToUK(52.657570301, 1.717921583, ref e, ref n, ref square, ref x, ref y));
            Assert.Equal("TG", square);
            Assert.Equal(651409.903, e, 0);
            Assert.Equal(313177.270, n, 0);
            Assert.True(UK_NationalGrid.TryUKToLatLng("TG", x, y, ref lat, ref lng));
            Assert.Equal(52.657570301, lat, 6);
        }

        [Fact]
        public void SphereUtils_BearingAndDistance_RoundTrip()
        {
            double bearing, dist, lat, lng;
            SphereUtils.GetBearingAndDistance_ALLATIA_Radius(45, 0, 45, 1, out bearing, out dist);
            Assert.Equal(78.6, dist, 1);   // one degree of longitude at 45N on a 6370 km sphere
            SphereUtils.GetRemoteLatLng_ALLATIA_Radius(45, 0, bearing, dist, out lat, out lng);
            Assert.Equal(45.0, lat, 9);
            Assert.Equal(1.0, lng, 9);
        }
    }
}
