using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALLATIA.Core.Meters;
using BraleVio.Databases;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The pole database set-up reading a pole file, and the statistics of its poles (job B2).
    /// </summary>
    public class SetupPoleDataBaseTests
    {
        static T Field<T>(Form dlg, string name)
        {
            return (T)dlg.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
        }

        [Fact]
        public void PoleFileIsCountedWithoutRepeatsAndItsHullAreaShown()
        {
            string file = Path.Combine(Path.GetTempPath(), "bv_poles_" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(file, "ALLATIA ASCII towers/utility poles file v1.00\n"
                + "-122.0, 45.0, 12.00, 10.00, P1, 100.00\n-121.99, 45.0, 12.00, 10.00, P2, 100.00\n"
                + "-122.0, 45.01, 12.00, 10.00, P3, 100.00\n-122.0, 45.0, 15.00, 11.00, P1, 50.00\n");
            try
            {
                using (var dlg = new SetupPoleDataBase(file, "", ""))
                {
                    dlg.Show();
                    Application.DoEvents();
                    Assert.Equal("Number of Poles in DB File: 3", Field<TextBox>(dlg, "textBox1").Text);
                }

                List<TowerLocation> towers;
                string message;
                Assert.True(TowerLocation.ReadPoleFile(file, out towers, out message));
                var poles = towers.Select(t => new PolePt(t.Lat, t.Lon, t.OverallHeight, t.MountingHeight, t.Id, t.Cost)).ToList();
                using (var stats = new PoleFileStatisticsDlg(poles))
                {
                    Assert.Equal("3", Field<Label>(stats, "labelNumPoles").Text);
                    Assert.Equal(0.437, double.Parse(Field<Label>(stats, "labelAreaOfPoles").Text), 3);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
