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
    /// Candidate router locations: the main window's button opens the candidate dialog
    /// (with the sector templates the frame passes; S2 passes none, and the dialog can't select
    /// one), a candidate pole file is chosen and OK keeps it for automatic placement.
    /// </summary>
    public class CandidateRouterLocationsTests
    {
        /// <summary>The placement settings after the candidate dialog, opened from the main
        /// window on a project holding poles.csv, was filled in by fill and closed with OK.</summary>
        static AutoPlacement candidates(Action<Form, string> fill)
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshNetworkC_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            Timer answer = new Timer { Interval = 100 };
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                File.WriteAllLines(dir + "poles.csv", new[] { "-97.1000,32.7000,10,0,P1,0", "-97.0800,32.7000,10,0,P2,0" });
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new[] { "Router template" }, new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is SelectCandidateLocationsDlg && f.Visible)
                        {
                            answer.Stop();
                            DialogRunner.Find<RadioButton>(f, "rb_create_from_file").Checked = true;
                            DialogRunner.Find<TextBox>(f, "textCollectorCandidates").Text = dir + "poles.csv";
                            fill(f, dir);
                            DialogRunner.Find<Button>(f, "_btnOK").PerformClick();
                            break;
                        }
                };
                answer.Start();
                typeof(AdvancedMesh).GetMethod("_btnSelectCandidateRouterLocs_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(am, new object[] { null, EventArgs.Empty });
                return am.Model_params.auto_placement;
            }
            finally
            {
                answer.Stop();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CandidateFileIsKeptForPlacement()
        {
            string dir = null;
            AutoPlacement ap = candidates((f, d) => dir = d);
            Assert.Equal(CandidateType.File, ap.candidateType);
            Assert.Equal(dir + "poles.csv", ALLATIA.Util.DataPath.Detoken(ap.snap.candidatesFile));
            Assert.Equal(0, ap.selected_template);
        }

        [Fact]
        public void TheCandidateFileMakesANewRouterGroup()
        {
            AutoPlacement ap = candidates((f, d) =>
            {
                DialogRunner.Find<TextBox>(f, "text_new_txgroup").Text = "NetworkCandidates";
                DialogRunner.Find<Button>(f, "butCreateNewTxGroup").PerformClick();
            });
            Assert.Equal(CandidateType.Group, ap.candidateType);
            var members = typeof(AdvancedMesh).Assembly.GetType("AMeshModel.TransmitterLookup").GetMethod("GetActiveSectorListForGroup")
                .Invoke(null, new object[] { "NetworkCandidates" });
            Assert.Equal(new List<string> { "P1", "P2" }, members);
        }
    }
}
