using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BraleVio.Buildings.MCSToKML;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// Building file (.mcs) to KML, run silently as other tools call it (job B3).
    /// </summary>
    public class MCSToKMLDlgTests
    {
        [Fact]
        public void EachBuildingBecomesAnExtrudedPolygonAtItsHeight()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bv_mcs_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "city.mcs"), "MCS 1\nORIGIN 45.5 -122.68\nELEVATION agl\n"
                    + "STRUCTURE 1 0 0 30 0 0 4\n0 0\n40 0\n40 25\n0 25\n"
                    + "STRUCTURE 2 0 0 12 0 0 4\n100 50\n130 50\n130 80\n100 80\n");
                string kml = Path.Combine(dir, "city.kml");
                new MCSToKMLDlg(dir, kml, new List<List<double>>(), true, false, false, false, false);

                XNamespace ns = "http://www.opengis.net/kml/2.2";
                List<XElement> polygons = XDocument.Load(kml).Descendants(ns + "Polygon").ToList();
                Assert.Equal(2, polygons.Count);
                string[] first = polygons[0].Descendants(ns + "coordinates").Single().Value.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal("-122.680000,45.500000,30.00", first[0]);
                Assert.Equal("1", polygons[0].Element(ns + "extrude").Value);
                Assert.EndsWith(",12.00", polygons[1].Descendants(ns + "coordinates").Single().Value.Trim());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
