using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using AMeshModel;
using AutoRouterPlacement;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// Installed network: the main window's handler (its panel is taken off the window
    /// on load) opens the installed-network dialog; a group of installed routers is chosen and
    /// OK keeps it in the model.
    /// </summary>
    public class InstalledNetworkTests
    {
        /// <summary>The planner on the folder, with the routers I1 and I2 as sites of the frame in the group "Installed".</summary>
        static AdvancedMesh openWithInstalledRouters(string dir)
        {
            ALLATIA.Util.DataPath.SetProjectDir(dir);
            AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
            Type lookup = typeof(AdvancedMesh).Assembly.GetType("AMeshModel.TransmitterLookup");
            object[] create = { new List<TowerProxy> { new TowerProxy(32.7, -97.101, 15, "I1"), new TowerProxy(32.7, -97.075, 15, "I2") }, 0, null };
            lookup.GetMethod("CreateSitesForPoles").Invoke(null, create);
            lookup.GetMethod("SetGroupMembership").Invoke(null, new object[] { "Installed", create[2], false, true, true });
            return am;
        }

        [Fact]
        public void InstalledRouterGroupIsKept()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshNetworkI_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            Timer answer = new Timer { Interval = 100 };
            try
            {
                AdvancedMesh am = openWithInstalledRouters(dir);
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is InstalledNetworkDlg && f.Visible)
                        {
                            answer.Stop();
                            DialogRunner.Find<ComboBox>(f, "txComboBox").SelectedItem = "Installed";
                            DialogRunner.Find<CheckBox>(f, "usingCheckBox").Checked = true;
                            DialogRunner.Find<Button>(f, "_btnOK").PerformClick();
                            break;
                        }
                };
                answer.Start();
                typeof(AdvancedMesh).GetMethod("installedNetworkButton_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(am, new object[] { null, EventArgs.Empty });

                InstalledNetworkParameters p = am.Model_params.installedNetworkParameters;
                Assert.True(p.UsingPreexistingPts);
                Assert.Equal("Installed", p.GroupName);
            }
            finally
            {
                answer.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// An installed-devices file read with the default field order (Meter ID, Latitude,
        /// Longitude, Antenna Height, Meter Type ID, Parent ID, Tx ID; no RSSI column): each
        /// field comes from its own column, and two meters that name each other as parents are
        /// counted as a cycle although their Tx ID names an installed router.
        /// </summary>
        [Fact]
        public void ImportReadsDefaultColumnsAndFindsCycles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshNetworkC_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            try
            {
                AdvancedMesh am = openWithInstalledRouters(dir);

                am.Model_params.installedNetworkParameters.UsingPreexistingPts = true;
                InstalledNetwork net = new InstalledNetwork(am.Model_params);
                net.parameters.GroupName = "Installed";
                var mapping = (ALLATIA.Core.Meters.FileColumnMappingParameters)typeof(InstalledNetwork).GetMethod("GetFileMappingParameters", bf).Invoke(net, null);
                int column = 1;
                foreach (ALLATIA.Core.Meters.ColumnMapping c in mapping.ColumnMappingParams)
                    c.MappedColumnName = c.NotMappedColumnName == "MeasuredRSSI" ? ALLATIA.Core.Meters.ColumnMapping.NoColumn : ALLATIA.Core.Meters.ColumnMapping.Column(column++);

                DataTable dt = new DataTable();
                for (int i = 0; i < 7; i++)
                    dt.Columns.Add("c" + i);
                dt.Rows.Add("M1", "32.7", "-97.098", "3", "1", "I1", "I1");
                dt.Rows.Add("M2", "32.7", "-97.096", "4", "2", "M1", "I1");
                dt.Rows.Add("M3", "32.7", "-97.094", "3", "1", "M4", "I1");
                dt.Rows.Add("M4", "32.7", "-97.092", "3", "1", "M3", "I1");
                object[] args = { dt, mapping, null, null };
                Assert.True((bool)typeof(InstalledNetwork).GetMethod("TryParseInstalledPts", bf).Invoke(net, args), (string)args[3]);
                List<InstalledMeterPt> pts = net.ImportedPts;
                Assert.Equal(4, pts.Count);
                Assert.Equal("M1", pts[1].ParentID);
                Assert.Equal("I1", pts[1].TxName);
                Assert.Equal(2, pts[1].meterTypeID);

                object[] validate = { null };
                Assert.True((bool)typeof(InstalledNetwork).GetMethod("Validate", bf).Invoke(net, validate), (string)validate[0]);
                object[] stats = { 0, 0, 0 };
                typeof(InstalledNetwork).GetMethod("getConnectionStats", bf).Invoke(net, stats);
                Assert.Equal(0, (int)stats[0]);
                Assert.Equal(2, (int)stats[2]);
                Assert.Equal(1, pts[1].Hops);

                // saved, and read back from the file as the next run does
                const BindingFlags sf = BindingFlags.NonPublic | BindingFlags.Static;
                Assert.True((bool)typeof(ModelParameters).GetMethod("SaveInstalledPtsToFile", sf).Invoke(null, new object[] { pts }));
                object[] read = { null };
                Assert.True((bool)typeof(ModelParameters).GetMethod("GetInstalledPtsFromFile", sf).Invoke(null, read));
                InstalledMeterPt m2 = ((List<InstalledMeterPt>)read[0])[1];
                Assert.Equal(new object[] { "M1", "I1", 1 }, new object[] { m2.ParentID, m2.TxName, m2.Hops });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The dialog opened with installed devices off hides its connection exceptions once: the
        /// window is shorter by that box alone, however often it is validated.
        /// </summary>
        [Fact]
        public void DialogWithoutInstalledDevicesHidesTheExceptionBoxOnce()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshNetworkH_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                InstalledNetworkDlg dlg = new InstalledNetworkDlg(new InstalledNetwork(am.Model_params));
                int designed = dlg.ClientSize.Height;
                int box = DialogRunner.Find<GroupBox>(dlg, "connectionsGroupBox").Height;
                int shown = 0;
                DialogRunner.Run(dlg, () =>
                {
                    CheckBox use = DialogRunner.Find<CheckBox>(dlg, "usingCheckBox");
                    use.Checked = true;
                    use.Checked = false;
                    shown = dlg.ClientSize.Height;
                    dlg.Close();
                });
                Assert.Equal(designed - box, shown);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
