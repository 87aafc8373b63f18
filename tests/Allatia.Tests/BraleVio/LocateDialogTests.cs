using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ALLATIA.Geo.LatLng;
using BraleVio;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// Locating a building by its ID, the IDs read from the building folder's .mcs files.
    /// </summary>
    public class LocateDialogTests
    {
        static T Field<T>(LocateDialog dlg, string name)
        {
            return (T)typeof(LocateDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
        }

        [Fact]
        public void BuildingTabReadsTheIdsAndLocatesABuildingAtItsCentre()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bv_locate_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "a.mcs"), "MCS 1\nORIGIN 45.5 -122.68\nELEVATION agl\n"
                    + "STRUCTURE 12 0 0 30 0 0 4\n-10 -10\n10 -10\n10 10\n-10 10\n"
                    + "STRUCTURE 12 0 30 40 0 0 4\n-5 -5\n5 -5\n5 5\n-5 5\n");
                var buildings = new Dictionary<uint, LatLong>();
                using (var dlg = new LocateDialog(new LatLongPt(45.5, -122.68), null, buildings, dir))
                {
                    dlg.Show();
                    Field<TabControl>(dlg, "tb_locate").SelectedIndex = 4;
                    Assert.Equal(new uint[] { 12 }, buildings.Keys);
                    Assert.Equal(45.5, buildings[12].latitude_, 6);
                    Assert.Equal(-122.68, buildings[12].longitude_, 6);

                    Field<ComboBox>(dlg, "combo_building").SelectedIndex = 0;
                    Field<Button>(dlg, "bt_locate").PerformClick();
                    var result = new XmlDocument();
                    result.LoadXml(dlg.ResultString);
                    XmlElement loc = (XmlElement)result.SelectSingleNode("/SendCommand[@command='ok']/Loc[@type='building']");
                    Assert.Equal(45.5, double.Parse(loc.GetAttribute("lat")), 6);
                    Assert.StartsWith("MCS 1", loc.GetAttribute("MCSHeader"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
