using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Allatia.Tests.Grids;
using BraleVio.Buildings.MCSToKML;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// Building files (.mcs) to KML as S3 opens the dialog, with the frame's two height colour levels.
    /// </summary>
    public class MCSToKMLDlgTests
    {
        [Fact]
        public void EachBuildingBecomesAnExtrudedPolygonStyledByItsHeightLevel()
        {
            string dir = DialogRunner.TempDir();
            File.WriteAllText(Path.Combine(dir, "city.mcs"), "MCS 1\nORIGIN 45.5 -122.68\nELEVATION agl\n"
                + "STRUCTURE 1 0 0 30 0 0 4\n0 0\n40 0\n40 25\n0 25\n"
                + "STRUCTURE 2 0 0 12 0 0 4\n100 50\n130 50\n130 80\n100 80\n");
            string kml = Path.Combine(dir, "city.kml");
            string output = DialogRunner.RunCommand<MCSToKMLDlg>(new[] { "mcs-kml", dir, kml, "255,0,0,20", "0,0,255,0" }, null, dlg =>
            {
                DialogRunner.Find<NumericUpDown>(dlg, "numericUpDownLineWidth").Value = 3;
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            });

            Assert.Equal(new[] { "OK", "", "kml True" }, output.Trim().Split('\n'));
            XNamespace ns = "http://www.opengis.net/kml/2.2";
            XDocument doc = XDocument.Load(kml);
            XElement red = doc.Descendants(ns + "Style").Single(s => (string)s.Attribute("id") == "20");
            Assert.Equal("FF0000FF", red.Element(ns + "PolyStyle").Element(ns + "color").Value);
            Assert.Equal("3", red.Element(ns + "LineStyle").Element(ns + "width").Value);
            List<XElement> placemarks = doc.Descendants(ns + "Placemark").ToList();
            Assert.Equal(2, placemarks.Count);
            Assert.Equal("#20", placemarks[0].Element(ns + "styleUrl").Value);
            string[] first = placemarks[0].Descendants(ns + "coordinates").Single().Value.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("-122.680000,45.500000,30.00", first[0]);
            Assert.Equal("1", placemarks[0].Descendants(ns + "extrude").Single().Value);
            Assert.EndsWith(",12.00", placemarks[1].Descendants(ns + "coordinates").Single().Value.Trim());
            string lowerStyle = placemarks[1].Element(ns + "styleUrl").Value.TrimStart('#');
            XElement blue = doc.Descendants(ns + "Style").Single(s => (string)s.Attribute("id") == lowerStyle);
            Assert.Equal("FFFF0000", blue.Element(ns + "PolyStyle").Element(ns + "color").Value);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FloorFolderWallsOfABuildingAboveTheTopLevelReachItsTop()
        {
            string dir = DialogRunner.TempDir();
            // Base 25 m, above the top level of 20 m; top 40 m.
            File.WriteAllText(Path.Combine(dir, "city.mcs"), "MCS 1\nORIGIN 45.5 -122.68\nELEVATION agl\n"
                + "STRUCTURE 1 0 25 40 0 0 4\n0 0\n40 0\n40 25\n0 25\n");
            string kml = Path.Combine(dir, "city.kml");
            DialogRunner.RunCommand<MCSToKMLDlg>(new[] { "mcs-kml", dir, kml, "255,0,0,20", "0,0,255,0" }, null, dlg =>
            {
                DialogRunner.Find<CheckBox>(dlg, "checkBoxFloorHtAsSeparateFolder").Checked = true;
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            });

            XNamespace ns = "http://www.opengis.net/kml/2.2";
            List<XElement> walls = XDocument.Load(kml).Descendants(ns + "Placemark").ToList();
            Assert.Equal(3, walls.Count);
            // Each wall runs from the level's 20 m up to the building's 40 m.
            string[] corners = walls[0].Descendants(ns + "coordinates").Single().Value.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "40.00", "20.00", "20.00", "40.00", "40.00" }, corners.Select(c => c.Split(',')[2]));
            Directory.Delete(dir, true);
        }
    }
}
