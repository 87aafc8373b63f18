using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// MegaMesh express set-up and sort of a dozen meters on a line between two routers
    /// of a Tx group; every meter goes to its nearer router, written to Sorting.txt and to each
    /// router's folder.
    /// </summary>
    public class ScalableMeshSetupTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>The planner on the folder's meters, the routers R1 (west end) and R2 (east end)
        /// as sites of the frame in the group it uses, and its meter types.</summary>
        static ModelParameters openWithRouters(string dir, string group)
        {
            ModelParameters m = MeshProject.Open(dir).Model_params;
            MeshProject.Routers(group, -97.101, -97.075);
            m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { group });
            m.meterTypes = (MeterTypeList)typeof(MeterTypeList).GetMethod("GetMeterTypes", bf).Invoke(null, new object[] { m });
            return m;
        }

        [Fact]
        public void ExpressSortAssignsEachMeterToItsNearerRouter()
        {
            string dir = MeshProject.WriteMeters("meshScalable");
            try
            {
                ModelParameters m = openWithRouters(dir, "ScalableRouters");

                ALLATIA.Util.TaskOwner.RunDirect = true;
                bool ok = (bool)typeof(DoMeshStudiesDlg).GetMethod("RunSetupScalableMesh", bf).Invoke(new DoMeshStudiesDlg(m), new object[] { m, true, "ScalableRouters" });
                Assert.True(ok);

                // Sorting.txt: meter index, assigned router, routers reaching it
                var rows = File.ReadAllLines(dir + "SmartGrid/Sorting.txt").Select(l => l.Split(',').Select(s => int.Parse(s.Trim())).ToArray()).ToList();
                Assert.Equal(12, rows.Count);
                foreach (int[] r in rows)
                {
                    double lng = -97.1 + 0.002 * r[0];
                    int nearer = Math.Abs(lng + 97.101) < Math.Abs(lng + 97.075) ? 1 : 2;
                    Assert.Equal(nearer, r[1]);
                    Assert.Equal(2, r[2]);
                }
                Assert.True(File.Exists(dir + "SmartGrid/ScalableMesh/R1/MeterPtsPerRouter.csv"));
                Assert.True(File.Exists(dir + "SmartGrid/ScalableMesh/R2/MeterPtsPerRouter.csv"));
            }
            finally
            {
                ALLATIA.Util.TaskOwner.RunDirect = false;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The set-up's locking editor: with the view filtered to one router, OK keeps the locks
        /// of the other routers in Locking.txt.
        /// </summary>
        [Fact]
        public void LockEditorOkWithFilterKeepsAllLocks()
        {
            string dir = MeshProject.WriteMeters("meshScalableL");
            try
            {
                AdvancedMesh am = MeshProject.Open(dir);
                ModelParameters m = am.Model_params;
                MeshProject.Routers("ScalableLocks", -97.101, -97.075);
                m.UsingMxxFiles = false;
                m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { "ScalableLocks" });
                m.GetType().GetMethod("InitTxDataList", bf).Invoke(m, new object[] { true });

                string lockFile = (string)typeof(MeterLockEditor).GetMethod("getLockFilename", bf).Invoke(null, null);
                Directory.CreateDirectory(Path.GetDirectoryName(lockFile.Replace('\\', '/')));
                File.WriteAllLines(lockFile, new[] { "1, R1, locked", "2, R2, locked" });

                MeterLockEditor dlg = new MeterLockEditor(m);
                DialogRunner.Run(dlg, () =>
                {
                    DialogRunner.Find<ComboBox>(dlg, "cb_tx_view").SelectedItem = "R2";
                    DialogRunner.Find<Button>(dlg, "butOK").PerformClick();
                });

                Assert.Equal(new[] { "1, R1, locked", "2, R2, locked" }, File.ReadAllLines(lockFile));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GuidedSetupRunsWithNoPhase2Hops()
        {
            string dir = MeshProject.WriteMeters("meshScalableG");
            var messages = new List<string>();
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            try
            {
                ModelParameters m = openWithRouters(dir, "GuidedRouters");

                ALLATIA.Util.TaskOwner.RunDirect = true;
                bool clicked = false;
                answer.Tick += (o, e) =>
                {
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            messages.Add((string)f.GetType().GetField("msgbox_text", bf).GetValue(f));
                            f.Close();
                        }
                        else if (f is SetupScalableMesh && f.Visible && !clicked)
                        {
                            clicked = true;
                            f.BeginInvoke(new Action(() =>
                            {
                                // phase 1 up to 3 hops, no phase 2
                                DialogRunner.Find<NumericUpDown>(f, "numPhase1MaxHop").Value = 3;
                                DialogRunner.Find<NumericUpDown>(f, "numPhase2MaxHop").Value = 0;
                                DialogRunner.Find<Button>(f, "butRunAll").PerformClick();
                                f.Close();
                            }));
                        }
                    }
                };
                answer.Start();
                typeof(DoMeshStudiesDlg).GetMethod("RunSetupScalableMesh", bf).Invoke(new DoMeshStudiesDlg(m), new object[] { m, false, "GuidedRouters" });

                Assert.True(clicked);
                Assert.Empty(messages);
                Assert.Equal(12, File.ReadAllLines(dir + "SmartGrid/Sorting.txt").Length);
            }
            finally
            {
                answer.Stop();
                ALLATIA.Util.TaskOwner.RunDirect = false;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExpressSetupFailsWithoutTheInstalledMeterFile()
        {
            string dir = MeshProject.WriteMeters("meshScalableI");
            try
            {
                ModelParameters m = openWithRouters(dir, "ExpressRouters");
                // installed meters are to be used, but no installed meter file was imported
                m.installedNetworkParameters.UsingPreexistingPts = true;

                ALLATIA.Util.TaskOwner.RunDirect = true;
                var dlg = new DoMeshStudiesDlg(m);
                bool ok = (bool)typeof(DoMeshStudiesDlg).GetMethod("RunSetupScalableMesh", bf).Invoke(dlg, new object[] { m, true, "ExpressRouters" });

                Assert.False(ok);
                Assert.StartsWith("Initialization failed", ((System.Windows.Forms.Label)typeof(DoMeshStudiesDlg).GetField("label_Feedback", bf).GetValue(dlg)).Text);
                Assert.False(File.Exists(dir + "SmartGrid/Sorting.txt"));
            }
            finally
            {
                ALLATIA.Util.TaskOwner.RunDirect = false;
                Directory.Delete(dir, true);
            }
        }
    }
}
