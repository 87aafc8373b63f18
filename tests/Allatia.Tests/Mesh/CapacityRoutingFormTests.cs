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
    /// Capacity-limited routing through its window: an area study of two routers over a
    /// dozen meters on a line, propagation elements computed and saved, then "Read saved
    /// propagation files" and "Run and Assign All Routers" (behind the progress window).
    /// </summary>
    public class CapacityRoutingFormTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        static void click(CapacityLimitedRouting clr, string handler)
        {
            typeof(CapacityLimitedRouting).GetMethod(handler, bf).Invoke(clr, new object[] { null, EventArgs.Empty });
        }

        /// <summary>The report after "Run and Assign All Routers" with routers R1 and R2 at
        /// these longitudes, Cancel pressed in its progress window first when cancel is set;
        /// progressOpen tells whether the progress window's thread still runs; with after set,
        /// what it returns from the window instead.</summary>
        static string runAll(double r1, double r2, out bool progressOpen, bool cancel = false, Func<CapacityLimitedRouting, string> after = null)
        {
            string report = null;
            progressOpen = true;
            string dir = MeshProject.WriteMeters("meshCapacity");
            try
            {
                MeshProject.WriteStudy(dir);

                AdvancedMesh am = MeshProject.Open(dir);
                ModelParameters m = am.Model_params;
                MeshProject.Routers("CapacityRouters", r1, r2);
                m.meterTypes = (MeterTypeList)typeof(MeterTypeList).GetMethod("GetMeterTypes", bf).Invoke(null, new object[] { m });
                m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { "CapacityRouters" });
                m.propagate.selected_tx_group = "CapacityRouters";
                m.propagate.getTMDirect = true;
                // butCapLimitedStudy_Click up to its window
                MeshProject.PrepareRun(am);

                CapacityLimitedRouting clr = new CapacityLimitedRouting(m);
                bool open = true;
                DialogRunner.Run(clr, () =>
                {
                    // CalcPropagationElements without its dialog
                    typeof(CapacityLimitedRouting).GetMethod("CalcPropagationElements", bf).Invoke(clr, new object[] { false });
                    click(clr, "butSaveProp_Click");
                    if (cancel)
                    {
                        global::BraleVio.ProgressBarDlg shown = clr.capacityCalculation.m_ProgressBarDlg;
                        shown.SetupUserProgress();
                        Form dlg = (Form)shown.GetType().GetField("m_ProgressAndCancelDlg", bf).GetValue(shown);
                        dlg.Invoke(new Action(() => ((Button)dlg.GetType().GetField("buttonCancel", bf).GetValue(dlg)).PerformClick()));
                    }
                    click(clr, "butRunAllClk");
                    report = after != null ? after(clr) : DialogRunner.Find<RichTextBox>(clr, "tb_report").Text;
                    global::BraleVio.ProgressBarDlg progress = clr.capacityCalculation.m_ProgressBarDlg;
                    open = typeof(global::BraleVio.ProgressBarDlg).GetField("m_ProgressAndCancelDlgThread", bf).GetValue(progress) != null;
                    progress.SetUserProgressDone();
                    clr.Close();
                });
                progressOpen = open;
                return report;
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RunAndAssignAllRoutersServesEveryMeter()
        {
            bool progressOpen;
            string report = runAll(-97.101, -97.075, out progressOpen);
            // R1 hears M1-M4 directly, R2 M8-M12; M5-M7 hop on to R2, whose chain starts first
            Assert.StartsWith("Router loading and traffic:\n R1: meters 4  traffic 4\n R2: meters 8  traffic 8\n", report);
            Assert.False(progressOpen);
        }

        [Fact]
        public void CancelStopsTheStudyAndClosesItsProgressWindow()
        {
            bool progressOpen;
            string report = runAll(-97.101, -97.075, out progressOpen, true);
            Assert.Contains("cancel study", report);
            Assert.StartsWith("Router loading and traffic:\n R1: meters 0  traffic 0\n R2: meters 0  traffic 0\n", report);
            Assert.False(progressOpen);
        }

        [Fact]
        public void StudyWithNoMeterInReachClosesItsProgressWindow()
        {
            bool progressOpen;
            string report = runAll(-96.5, -96.4, out progressOpen);
            Assert.False(progressOpen);
            Assert.Contains("router 1: 0\n router 2: 0", report);
        }

        /// <summary>
        /// "Analysis" of the report window (Create Reports) lists every meter that no router
        /// reaches but that has links to other meters as having no service.
        /// </summary>
        [Fact]
        public void AnalysisListsEveryLinkedMeterOutOfReachAsWithoutService()
        {
            bool progressOpen;
            string analysis = runAll(-96.5, -96.4, out progressOpen, false, clr =>
            {
                ReportForm rf = new ReportForm(clr, new List<PtResult>());
                typeof(ReportForm).GetMethod("butAnalysis_Click", bf).Invoke(rf, new object[] { null, EventArgs.Empty });
                return DialogRunner.Find<RichTextBox>(rf, "rt_text").Text;
            });
            Assert.Contains("\nNodes with no service: 12", analysis);
        }

        [Fact]
        public void HoveringThePlotBeforeACalculationNamesNoRepeater()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshCapacityH_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                CapacityLimitedRouting clr = new CapacityLimitedRouting(new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo()).Model_params);
                object[] args = { new ALLATIA.Geo.LatLng.LatLongPt(32.7, -97.09), 0, false };
                Assert.Equal("no candidate repeaters", typeof(CapacityLimitedRouting).GetMethod("getRepFromLatLngPt", bf).Invoke(clr, args));
                // nor after "Reset repeaters", which empties the repeater lists
                click(clr, "butResetRepeaters_Click");
                Assert.Equal("no candidate repeaters", typeof(CapacityLimitedRouting).GetMethod("getRepFromLatLngPt", bf).Invoke(clr, args));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
