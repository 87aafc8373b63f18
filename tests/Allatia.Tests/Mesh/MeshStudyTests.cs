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
    /// The mesh study window without a study file, a dozen meters on a line between two
    /// routers of a Tx group. "Prepare propagation matrix" builds the links behind the progress
    /// window (ProgressBarDlg), then Start/Run links meters generation by generation.
    /// </summary>
    public class MeshStudyTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// The study window on the dozen meters and the routers of group, its propagation matrix
        /// prepared and a Start/Run made (or run); the status after the matrix, the diagnostics report
        /// and the meter loading of "Create Reports".
        /// </summary>
        static void study(string group, bool groupSetUp, out string status, out string report, out string loads, Action<MeshStudyForm> run = null)
        {
            string dir = MeshProject.WriteMeters("meshStudy");
            try
            {
                AdvancedMesh am = MeshProject.Open(dir);
                ModelParameters m = am.Model_params;
                MeshProject.Routers(group, -97.101, -97.075);
                typeof(AdvancedMesh).GetMethod("AdvancedMesh_Load", bf).Invoke(am, new object[] { null, EventArgs.Empty });
                if (groupSetUp)
                    m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { group });
                // as the propagation set-up leaves them for point-to-point router links
                m.propagate.selected_tx_group = group;
                m.propagate.getTMDirect = true;

                // RunMesh up to its window
                MeshProject.PrepareRun(am);
                MeshStudyForm msf = new MeshStudyForm(m);
                string st = null, rep = null, lds = null;
                // the propagation set-up dialog answered with "Save and Calculate Propagation paths"
                Timer answer = new Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is PreparePropagation && f.Visible) { DialogRunner.Find<Button>(f, "butOK").PerformClick(); break; }
                        else if (f is MakeReports && f.Visible)
                        {
                            DialogRunner.Find<Button>(f, "butMeterLoads").PerformClick();
                            lds = DialogRunner.Find<RichTextBox>(f, "rtb_report").Text;
                            f.Close();
                            break;
                        }
                };
                DialogRunner.Run(msf, () =>
                {
                    answer.Start();
                    typeof(MeshStudyForm).GetMethod("butPrecompute_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                    st = ((ToolStripStatusLabel)typeof(MeshStudyForm).GetField("m_ToolStripStatusText", bf).GetValue(msf)).Text;
                    (run ?? (f => typeof(MeshStudyForm).GetMethod("run_Click", bf).Invoke(f, new object[] { null, EventArgs.Empty })))(msf);
                    rep = DialogRunner.Find<RichTextBox>(msf, "tb_report").Text;
                    typeof(MeshStudyForm).GetMethod("butCreateRep_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                    answer.Stop();
                    msf.Close();
                });
                status = st;
                report = rep;
                loads = lds;
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StudyWithoutMxxConnectsEveryMeter()
        {
            string status, report, loads;
            study("StudyRouters", true, out status, out report, out loads);
            Assert.Equal("PropCalc produced 9t-m edges & 50m-m edges ", status);
            Assert.StartsWith("Connected: 9\nIsolated: 3", report);
            Assert.Contains("\nConnected: 12\nIsolated: 0", report);
        }

        /// <summary>
        /// Without an area study the window lists no routers; "Create Reports" then counts the
        /// meters of every router of the group.
        /// </summary>
        [Fact]
        public void MeterLoadingCountsEveryRouterWithoutAStudyFile()
        {
            string status, report, loads;
            study("StudyLoads", true, out status, out report, out loads);
            Assert.StartsWith("Router R1 serves 6\nRouter R2 serves 6\n", loads);
            Assert.Contains("Total meters: 12", loads);
        }

        /// <summary>
        /// "Mxx Sample", then Step with "show zero hops" off and Step again with it on: the second
        /// Step (generation 1) adds the zero-hop links of generation 0 to its links.
        /// </summary>
        [Fact]
        public void StepAddsZeroHopLinksCheckedAfterTheFirstStep()
        {
            string status, report, loads;
            Exception error = null;
            int links = -1;
            study("StudyZeroHops", true, out status, out report, out loads, msf =>
            {
                typeof(MeshStudyForm).GetMethod("mxx_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                MethodInfo step = typeof(MeshStudyForm).GetMethod("step_click", bf);
                step.Invoke(msf, new object[] { null, EventArgs.Empty });
                DialogRunner.Find<CheckBox>(msf, "cb_showZero").Checked = true;
                try { step.Invoke(msf, new object[] { null, EventArgs.Empty }); }
                catch (TargetInvocationException e) { error = e.InnerException; }
                links = msf.theLinks.FindAll(l => l.pt1.meterTypeID == -1).Count;
            });
            Assert.Null(error);
            Assert.Contains("Generation: 1", report);
            // the 9 meters a router serves directly at generation 0
            Assert.Equal(9, links);
        }

        /// <summary>
        /// Opened before any link propagation set-up chose a router group, the window takes the
        /// group the propagation dialog gives, and its matrix holds that group's router links.
        /// </summary>
        [Fact]
        public void PropagationMatrixUsesTheDialogsGroup()
        {
            string status, report, loads;
            study("StudyGroup", false, out status, out report, out loads);
            // the frame's sites R1 and R2 of the other tests may stand first under these names
            Assert.StartsWith("PropCalc produced ", status);
            Assert.NotEqual("PropCalc produced 0t-m edges & 50m-m edges ", status);
        }

        /// <summary>
        /// The backbone rebuild connects the isolated meter whose signal from a selected router
        /// now meets its threshold; only the other one is left isolated.
        /// </summary>
        [Fact]
        public void BackboneLeavesOnlyTheUnservedMeterIsolated()
        {
            var m = new ModelParameters();
            var types = new MeterTypeList();
            types.Types.Add(new MeterType { meterTypeID = 0, description = "meter", Frequency = 900, rx_threshold = -85 });
            m.meterTypes = types;
            m.meters_per_router = new int[2];
            var served = new PtResult { txIndex = 1 };
            var unserved = new PtResult { txIndex = 1 };
            typeof(PtResult).GetMethod("SetRSSI", bf).Invoke(served, new object[] { -60.0 });
            typeof(PtResult).GetMethod("SetRSSI", bf).Invoke(unserved, new object[] { -100.0 });
            typeof(ModelParameters).GetField("IsolatedPts", bf).SetValue(m, new List<PtResult> { served, unserved });
            var report = new List<ReportPt>();
            typeof(ModelParameters).GetMethod("BackboneReInit", bf).Invoke(m, new object[] { new[] { false, true }, report });
            Assert.Equal(new List<PtResult> { unserved }, (List<PtResult>)typeof(ModelParameters).GetMethod("getIsolatedPts", bf).Invoke(m, null));
            Assert.Single(report);
            Assert.Equal(1, m.meters_per_router[1]);
        }

        /// <summary>
        /// With an area study in the project the window offers it for RSSI, and "Area Lookup"
        /// lists its routers and serves each meter from its best server.
        /// </summary>
        /// <summary>
        /// The study window on the folder's meters (and study) with the routers n1 and n2 of group,
        /// as RunMesh opens it, on the study file mxx if given. The other tests' routers of the same
        /// names may leave the group's check in doubt: its message box is answered.
        /// </summary>
        static MeshStudyForm StudyForm(string dir, string group, string mxx = null, string n1 = "R1", string n2 = "R2")
        {
            AdvancedMesh am = MeshProject.Open(dir);
            ModelParameters m = am.Model_params;
            MeshProject.Routers(group, -97.101, -97.075, n1, n2);
            typeof(AdvancedMesh).GetMethod("AdvancedMesh_Load", bf).Invoke(am, new object[] { null, EventArgs.Empty });
            m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { group });
            m.propagate.selected_tx_group = group;
            MeshProject.PrepareRun(am);
            if (mxx != null)
                m.GetType().GetMethod("setMxxPath", bf).Invoke(m, new object[] { mxx });
            Timer ok = new Timer { Interval = 100 };
            ok.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm") { f.Close(); break; }
            };
            ok.Start();
            MeshStudyForm msf = new MeshStudyForm(m);
            ok.Stop();
            return msf;
        }

        [Fact]
        public void AreaLookupServesMetersFromTheStudyFile()
        {
            string dir = MeshProject.WriteMeters("meshStudyMxx");
            try
            {
                MeshProject.WriteStudy(dir);
                MeshStudyForm msf = StudyForm(dir, "MeshStudy");
                string study = null, status = null;
                var routers = new List<string>();
                DialogRunner.Run(msf, () =>
                {
                    study = ((ToolStripComboBox)typeof(MeshStudyForm).GetField("m_TSCmb_MxxFile", bf).GetValue(msf)).Text;
                    typeof(MeshStudyForm).GetMethod("mxx_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                    status = ((ToolStripStatusLabel)typeof(MeshStudyForm).GetField("m_ToolStripStatusText", bf).GetValue(msf)).Text;
                    foreach (object item in DialogRunner.Find<CheckedListBox>(msf, "cx_lb_tx").Items)
                        routers.Add((string)item);
                    msf.Close();
                });
                Assert.Equal("level", study);
                Assert.Equal("Meters with direct service 12", status);
                Assert.Equal(new List<string> { "Use all transmitters", "R1        [  1 ]", "R2        [  2 ]" }, routers);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// With no saved router filter, "Area Lookup" and then another study picked in the
        /// study-file box lists that study's routers.
        /// </summary>
        [Fact]
        public void PickingAnotherStudyListsItsRouters()
        {
            string dir = MeshProject.WriteMeters("meshStudyPick");
            try
            {
                MeshProject.WriteStudy(dir);
                var cells = new allatia.mxxData.MxxValueDecodedOut[13 * 5];
                for (int c = 0; c < cells.Length; c++)
                    cells[c] = new allatia.mxxData.MxxValueDecodedOut { t1 = 1, v1 = -60 };
                new allatia.mxxHeader.MxxHeader(1, "east", 32.7, -97.087, 0.2f, 6, 2, new List<string> { "R2" }).write(dir + "mxx/east.mxx", cells);
                MeshStudyForm msf = StudyForm(dir, "MeshStudyPick", dir + "mxx/study.mxx");
                var routers = new List<string>();
                DialogRunner.Run(msf, () =>
                {
                    typeof(MeshStudyForm).GetMethod("mxx_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                    ComboBox studies = ((ToolStripComboBox)typeof(MeshStudyForm).GetField("m_TSCmb_MxxFile", bf).GetValue(msf)).ComboBox;
                    for (int i = 0; i < studies.Items.Count; i++)
                        if (((allatia.mxxHeader.MxxHeader)studies.Items[i]).StudyName == "east")
                            studies.SelectedIndex = i;
                    foreach (object item in DialogRunner.Find<CheckedListBox>(msf, "cx_lb_tx").Items)
                        routers.Add((string)item);
                    msf.Close();
                });
                Assert.Equal(new List<string> { "Use all transmitters", "R2        [  1 ]" }, routers);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// With the router filter on, only the checked router is allowed, also when its name is
        /// longer than the eight characters its list label pads to.
        /// </summary>
        [Fact]
        public void FilterAllowsTheCheckedRouterOfALongName()
        {
            string dir = MeshProject.WriteMeters("meshStudyNames");
            try
            {
                MeshProject.WriteStudy(dir, "RouterWest1", "RouterEast2");
                MeshStudyForm msf = StudyForm(dir, "MeshStudyNames", null, "RouterWest1", "RouterEast2");
                bool[] allowed = null;
                DialogRunner.Run(msf, () =>
                {
                    typeof(MeshStudyForm).GetMethod("mxx_Click", bf).Invoke(msf, new object[] { null, EventArgs.Empty });
                    DialogRunner.Find<CheckBox>(msf, "cb_use_filter").Checked = true;
                    CheckedListBox routers = DialogRunner.Find<CheckedListBox>(msf, "cx_lb_tx");
                    routers.SetItemChecked(1, false);
                    routers.SetItemChecked(2, true);
                    allowed = (bool[])typeof(MeshStudyForm).GetMethod("GetTxAllowed", bf).Invoke(msf, new object[] { false });
                    msf.Close();
                });
                Assert.Equal(new[] { true, false, true }, allowed);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
