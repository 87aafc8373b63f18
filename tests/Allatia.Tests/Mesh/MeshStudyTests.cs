using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// Job M4: the mesh study window without a study file, a dozen meters on a line between two
    /// routers of a Tx group. "Prepare propagation matrix" builds the links behind the progress
    /// window (ProgressBarDlg), then Start/Run links meters generation by generation.
    /// </summary>
    public class MeshStudyTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void StudyWithoutMxxConnectsEveryMeter()
        {
            string dir = MeshProject.WriteMeters("meshM4");
            try
            {
                AdvancedMesh am = MeshProject.Open(dir);
                ModelParameters m = am.Model_params;
                MeshProject.Routers("M4Routers", -97.101, -97.075);
                typeof(AdvancedMesh).GetMethod("AdvancedMesh_Load", bf).Invoke(am, new object[] { null, EventArgs.Empty });
                m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { "M4Routers" });
                // as the propagation set-up leaves them for point-to-point router links
                m.propagate.selected_tx_group = "M4Routers";
                m.propagate.getTMDirect = true;

                // RunMesh up to its window
                m.GetType().GetMethod("SetPropSelectionState", bf).Invoke(m, new object[] { MeshParams.propagationChoice.MESH });
                m.GetType().GetMethod("LoadRawModel", bf).Invoke(m, null);
                typeof(AdvancedMesh).GetMethod("InitRun", bf).Invoke(am, null);
                MeshStudyForm msf = new MeshStudyForm(m);
                string report = null, status = null;
                // the propagation set-up dialog answered with "Save and Calculate Propagation paths"
                Timer answer = new Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is PreparePropagation && f.Visible) { DialogRunner.Find<Button>(f, "butOK").PerformClick(); break; }
                };
                DialogRunner.Run(msf, () =>
                {
                    answer.Start();
                    typeof(MeshStudyForm).GetMethod("butPrecompute_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                    answer.Stop();
                    status = ((ToolStripStatusLabel)typeof(MeshStudyForm).GetField("m_ToolStripStatusText", bf).GetValue(msf)).Text;
                    typeof(MeshStudyForm).GetMethod("run_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                    report = DialogRunner.Find<RichTextBox>(msf, "tb_report").Text;
                    msf.Close();
                });
                Assert.Equal("PropCalc produced 9t-m edges & 50m-m edges ", status);
                Assert.StartsWith("Connected: 9\nIsolated: 3", report);
                Assert.Contains("\nConnected: 12\nIsolated: 0", report);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
