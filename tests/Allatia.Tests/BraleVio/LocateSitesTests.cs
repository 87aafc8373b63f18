using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    using ALLATIA.Geo.LatLng;
    using global::BraleVio;

    /// <summary>
    /// Locating a site from the list the frame passes, sorted by its distance to the map point.
    /// </summary>
    public class LocateSitesTests
    {
        [Fact]
        public void DistanceSortIsNumericAndTheIndexIsThePlaceInTheSortedList()
        {
            string xml = "<Locate><LocTx type='site' name='Site 9' distance='9.5'/><LocTx type='site' name='Site 10' distance='2.25'/>"
                + "<LocTx type='site' name='Alpha' distance='30'/><LocSector type='sector' sitename='Site 10' name='A' index='1' distance='2.25'/></Locate>";
            // One known building, so a Building tab left open by another test reads no files.
            var buildings = new Dictionary<uint, LatLong> { { 1, new LatLong(-122.6, 45.5) } };
            using (var dlg = new LocateDialog(new LatLongPt(45.5, -122.6), xml, buildings, ""))
            {
                dlg.Show();
                Func<string, object> field = name => typeof(LocateDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                ((TabControl)field("tb_locate")).SelectedIndex = 0;
                ((CheckBox)field("cb_SortByDistance")).Checked = true;
                ((ComboBox)field("combo_site")).SelectedIndex = 1;
                ((Button)field("bt_locate")).PerformClick();
                Assert.Equal("<SendCommand command=\"ok\" isEdit=\"False\"><Loc type=\"site\" name=\"Site 9\" index=\"1\" /></SendCommand>", dlg.ResultString);
            }
        }
    }
}
