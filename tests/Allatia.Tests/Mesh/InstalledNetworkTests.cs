using System;
using System.Collections.Generic;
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
    /// Job M3, installed network: the main window's handler (its panel is taken off the window
    /// on load) opens the installed-network dialog; a group of installed routers is chosen and
    /// OK keeps it in the model.
    /// </summary>
    public class InstalledNetworkTests
    {
        [Fact]
        public void InstalledRouterGroupIsKept()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshM3i_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            Timer answer = new Timer { Interval = 100 };
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                Type lookup = typeof(AdvancedMesh).Assembly.GetType("AMeshModel.TransmitterLookup");
                object[] create = { new List<TowerProxy> { new TowerProxy(32.7, -97.101, 15, "I1"), new TowerProxy(32.7, -97.075, 15, "I2") }, 0, null };
                lookup.GetMethod("CreateSitesForPoles").Invoke(null, create);
                lookup.GetMethod("SetGroupMembership").Invoke(null, new object[] { "Installed", create[2], false, true, true });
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
    }
}
