using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// Repeater options: in the dialog of the main window's button a base repeater file is
    /// tested (good and bad lines counted) and the options are kept with the saved configuration.
    /// </summary>
    public class RepeaterOptionsTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static AdvancedMesh open()
        {
            return new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
        }

        [Fact]
        public void RepeaterOptionsAreCheckedAndSaved()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshNetwork_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                File.WriteAllLines(dir + "bases.csv", new[] { "32.70,-97.10", "32.71,-97.11", "not a point" });
                AdvancedMesh am = open();
                RepeaterFileSetup rfs = new RepeaterFileSetup(am.Model_params, am.Model_params.scaleableMeshControl);
                string tested = null;
                DialogRunner.Run(rfs, () =>
                {
                    DialogRunner.Find<TextBox>(rfs, "tbBaseFile").Text = dir + "bases.csv";
                    DialogRunner.Find<Button>(rfs, "butTestBase").PerformClick();
                    tested = DialogRunner.Find<Button>(rfs, "butTestBase").Text;
                    DialogRunner.Find<NumericUpDown>(rfs, "numBaseMeterType").Value = 1;
                    DialogRunner.Find<NumericUpDown>(rfs, "numBridgeMeterType").Value = 2;
                    DialogRunner.Find<Button>(rfs, "butOK").PerformClick();
                });
                Assert.Equal(" Test base file has 2 good pts.. and 1 bad points. " + dir + "bases.csv", tested);

                typeof(AdvancedMesh).GetMethod("save_Click", bf).Invoke(am, new object[] { null, EventArgs.Empty });
                CapacityRouting cr = open().Model_params.scaleableMeshControl.theCapacityRouting;
                Assert.Equal(1, cr.repeaterBaseID);
                Assert.Equal(2, cr.repeaterBridgeID);
                Assert.Equal(dir + "bases.csv", typeof(CapacityRouting).GetMethod("getBaseRepeaterFilename", bf).Invoke(cr, null));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The capacity routing's repeater options: removing the candidates that stand at a router
        /// rewrites the candidates file with the others only; a blank line is no candidate (no
        /// point at 0, 0 counted as removed).
        /// </summary>
        [Fact]
        public void CandidatesAtARouterAreRemovedFromTheFile()
        {
            string dir = MeshProject.WriteMeters("meshNetworkR");
            try
            {
                ModelParameters m = MeshProject.Open(dir).Model_params;
                MeshProject.Routers("NetworkRepeaters", -97.101, -97.075);
                m.UsingMxxFiles = false;
                m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { "NetworkRepeaters" });
                File.WriteAllLines(dir + "candidates.csv", new[] { "-97.09,32.7,A", "-97.1009,32.7,B", "" });

                RepeaterOptionsDlg dlg = new RepeaterOptionsDlg(ref m, m.scaleableMeshControl.theCapacityRouting, new List<int>(), 0, 0, new List<int>(), 4);
                int removed = (int)typeof(RepeaterOptionsDlg).GetMethod("CompareFileAgainstTxListAndRemoveDuplicates", bf).Invoke(dlg, new object[] { dir + "candidates.csv", 0.3 });

                Assert.Equal(1, removed);
                Assert.Equal(new[] { "-97.09, 32.7,A" }, File.ReadAllLines(dir + "candidates.csv"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// OK with equal bridge and base meter types is refused (Cancel then closes the dialog if
        /// it stayed open): the routing settings are left as they were.
        /// </summary>
        [Fact]
        public void RefusedOptionsAreNotKept()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshNetwork_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            Timer cancel = new Timer { Interval = 500 };
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                AdvancedMesh am = open();
                CapacityRouting cr = am.Model_params.scaleableMeshControl.theCapacityRouting;
                int baseID = cr.repeaterBaseID, bridgeID = cr.repeaterBridgeID;
                RepeaterFileSetup rfs = new RepeaterFileSetup(am.Model_params, am.Model_params.scaleableMeshControl);
                cancel.Tick += (s, e) => DialogRunner.Find<Button>(rfs, "butCancel").PerformClick();
                DialogRunner.Run(rfs, () =>
                {
                    DialogRunner.Find<NumericUpDown>(rfs, "numBaseMeterType").Value = 1;
                    DialogRunner.Find<NumericUpDown>(rfs, "numBridgeMeterType").Value = 1;
                    DialogRunner.Find<Button>(rfs, "butOK").PerformClick();
                    cancel.Start();
                });
                Assert.Equal(baseID, cr.repeaterBaseID);
                Assert.Equal(bridgeID, cr.repeaterBridgeID);
            }
            finally
            {
                cancel.Stop();
                Directory.Delete(dir, true);
            }
        }
    }
}
