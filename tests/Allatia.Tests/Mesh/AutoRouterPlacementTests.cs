using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Allatia.Tests.Grids;
using AMeshModel;
using AutoRouterPlacement;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// Automatic router placement over candidate poles from a file and a dozen sample
    /// devices, the chosen router created in the frame as a new Tx group.
    /// </summary>
    public class AutoRouterPlacementTests
    {
        [Fact]
        public void CapacityPlacementPicksOneRouterAndCreatesItsGroup()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshPlacement_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                File.WriteAllLines(dir + "poles.csv", new[] { "-97.1000,32.7000,10,0,P1,0", "-97.0800,32.7000,10,0,P2,0", "-97.2000,32.9000,10,0,P3,0" });
                var samples = new List<string>();
                for (int i = 0; i < 12; i++)
                    samples.Add((-97.1 + (i % 2) * 0.02 + 0.001 * (i / 2)).ToString("0.######") + ", " + (32.7 + 0.0005 * i).ToString("0.######") + ", d" + i + ", 3, 0, 0, 1, 0");
                File.WriteAllLines(dir + "samples.txt", samples.ToArray());

                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                AutoPlacement ap = am.Model_params.auto_placement;
                ap.candidateType = CandidateType.File;
                ap.snap.candidatesFile = ALLATIA.Util.DataPath.Tokenize(dir + "poles.csv"); // as the candidate dialog stores it
                ap.defaultCPE.setRepresentativeMeterPath(dir + "samples.txt");
                ap.threshold = -100;
                ap.max_router_range_km = 5;
                ap.max_meters_per_router = 1000;
                ap.newTxGroupName = "PlacementRouters";
                AutoCollectorPlacement acp = new AutoCollectorPlacement(ap, am.Model_params);
                BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
                MethodInfo calc = typeof(AutoCollectorPlacement).GetMethod("CalculateVersionII", bf);
                object capacity = Enum.Parse(calc.GetParameters()[3].ParameterType, "CAPACITY");

                // a minimum of 0 devices per router is refused before anything is placed
                ap.max_orphan_size = 0;
                object[] args = { null, null, null, capacity };
                Assert.False((bool)calc.Invoke(acp, args));
                Assert.Contains("must be positive", acp.result);

                ap.max_orphan_size = 1;
                args = new object[] { null, null, null, capacity };
                Assert.True((bool)calc.Invoke(acp, args));
                var chosen = (Dictionary<int, List<CpeWeight>>)args[0];
                Assert.Equal(new[] { 0 }, chosen.Keys);
                Assert.Equal(12, chosen[0].Count);

                typeof(AutoCollectorPlacement).GetMethod("CalculateOut", bf).Invoke(acp, new object[] { args[0], args[1], args[2], true });
                var group = (List<string>)typeof(AdvancedMesh).Assembly.GetType("AMeshModel.TransmitterLookup")
                    .GetMethod("GetActiveSectorListForGroup").Invoke(null, new object[] { "PlacementRouters" });
                Assert.Equal(new List<string> { "P1" }, group);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>A run of the placement window's solver over two candidate poles and a
        /// dozen sample devices on a line: whether it finished, the routers chosen and its report.</summary>
        static bool placementWindowRun(string solver, Action<AutoPlacement, ModelParameters> setup, out Dictionary<int, List<CpeWeight>> chosen, out string report)
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshPlacementC_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                File.WriteAllLines(dir + "poles.csv", new[] { "-97.0950,32.7000,10,0,P1,0", "-97.0800,32.7000,10,0,P2,0" });
                var samples = new List<string>();
                for (int i = 1; i <= 12; i++)
                    samples.Add((-97.1 + 0.002 * i).ToString("0.######") + ", 32.7, x, 3.0, 8.0, 10.0, 1, 1");
                File.WriteAllLines(dir + "samples.txt", samples.ToArray());
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                AutoPlacement ap = am.Model_params.auto_placement;
                ap.candidateType = CandidateType.File;
                ap.snap.candidatesFile = dir + "poles.csv";
                ap.defaultCPE.setRepresentativeMeterPath(dir + "samples.txt");
                setup(ap, am.Model_params);
                AutoCollectorPlacement acp = new AutoCollectorPlacement(ap, am.Model_params);
                MethodInfo calc = typeof(AutoCollectorPlacement).GetMethod("CalculateVersionII", BindingFlags.NonPublic | BindingFlags.Instance);
                object[] args = { null, null, null, Enum.Parse(calc.GetParameters()[3].ParameterType, solver) };
                bool ok = false;
                ALLATIA.Util.TaskOwner.RunDirect = true;
                DialogRunner.Run(acp, () =>
                {
                    try { ok = (bool)calc.Invoke(acp, args); }
                    catch (TargetInvocationException) { }
                    acp.Close();
                }, new List<string>());
                ALLATIA.Util.TaskOwner.RunDirect = false;
                chosen = (Dictionary<int, List<CpeWeight>>)args[0];
                report = acp.result;
                return ok;
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CoverageSolverRunsFromThePlacementWindowOnTheSavedModel()
        {
            Dictionary<int, List<CpeWeight>> chosen;
            string report;
            // the custom solver dialog was not opened
            Assert.True(placementWindowRun("RPMA", (ap, m) => RPMAModel.theRPMAModel = null, out chosen, out report));
            Assert.NotEmpty(chosen);
        }

        [Fact]
        public void PartialCoverageSolverCountsTheDevicesOnlyOneRouterReaches()
        {
            Dictionary<int, List<CpeWeight>> chosen;
            string report;
            // full coverage: the devices at either end are reached by one pole only
            Assert.True(placementWindowRun("PARTIAL_COVERAGE", (ap, m) => ap.required_coverage_percent = 100, out chosen, out report));
            Assert.Contains("served=12  percentServed=1", report);
        }

        [Fact]
        public void ExactNumberSolverKeepsEachRouterWithinItsCapacity()
        {
            Dictionary<int, List<CpeWeight>> chosen;
            string report;
            Assert.True(placementWindowRun("EXACT_NUMBER", (ap, m) =>
            {
                var samples = new List<string>();
                for (int i = 1; i <= 7; i++)
                    samples.Add((-97.1 + 0.002 * i).ToString("0.######") + ", 32.7, x, 3.0, 8.0, 10.0, 2, 1");
                File.WriteAllLines(ap.defaultCPE.getRepresentativeMeterPath(), samples.ToArray());
                ap.max_router_range_km = 5;
                ap.fixedNumberCalc.number_of_tx = 2;
                ap.fixedNumberCalc.min_tx_service = 1;
                ap.fixedNumberCalc.max_tx_service = 7;
                ap.fixedNumberCalc.number_of_attempted_solutions = 0;
                ap.fixedNumberCalc.tempSteps = 2;
            }, out chosen, out report), report);
            // seven devices of weight 2 fill the two routers of capacity 7 exactly
            Assert.Equal(2, chosen.Count);
            foreach (List<CpeWeight> served in chosen.Values)
                Assert.Equal(7, served.Sum(cw => cw.Weight));
        }

        /// <summary>Both centres of the RSSI exact-number solver snap to pole 1, the old site at
        /// the second position: the next placement still holds two different poles.</summary>
        [Fact]
        public void RSSISolverPlacesNoTwoRoutersOnOnePole()
        {
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
            Type solverType = typeof(AutoCollectorPlacement).Assembly.GetType("AutoRouterPlacement.ExactNumberRSSISolver");
            object solver = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(solverType);
            FieldInfo treeField = solverType.GetField("candidateQuadTree", bf);
            object tree = Activator.CreateInstance(treeField.FieldType, true);
            treeField.FieldType.GetMethod("AddRange", bf).Invoke(tree, new object[] { new List<TowerProxy>
                { new TowerProxy(32.70, -97.10, 10, "P0") { Index = 0 }, new TowerProxy(32.70, -97.08, 10, "P1") { Index = 1 } } });
            treeField.FieldType.GetMethod("Form", bf).Invoke(tree, null);
            treeField.SetValue(solver, tree);
            var centres = new List<ALLATIA.Geo.LatLng.LatLongPt> { new ALLATIA.Geo.LatLng.LatLongPt(32.70, -97.081), new ALLATIA.Geo.LatLng.LatLongPt(32.70, -97.079) };
            var next = (List<int>)solverType.GetMethod("rssiSolutionFromCenters", bf).Invoke(solver, new object[] { new List<int> { 0, 1 }, centres });
            Assert.Equal(new List<int> { 1, 0 }, next);
        }

        /// <summary>A CLUSTER run in a new session of the program; planner, when given, is first
        /// set in the capacity planner window and saved with its OK.</summary>
        static Dictionary<int, List<CpeWeight>> clusterRun(Action<System.Windows.Forms.Form> planner, out string report)
        {
            Dictionary<int, List<CpeWeight>> chosen;
            Assert.True(placementWindowRun("CLUSTER", (ap, m) =>
            {
                allatia.propModel.Singleton_PropGroup.Clear();
                allatia.propModel.Singleton_PropGroup.Add(new allatia.propModel.PropGroup(1, allatia.propBasics.PropModelType.PMT_FREE_SPACE_RMD));
                m.meterTypes = (MeterTypeList)typeof(MeterTypeList).GetMethod("GetMeterTypes", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { m });
                if (planner != null)
                {
                    Directory.CreateDirectory(ALLATIA.Util.DataPath.GetSmartGridDir());
                    var dlg = (System.Windows.Forms.Form)typeof(OptimizedCapacityPlanner).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0]
                        .Invoke(new object[] { new AutoCollectorPlacement(ap, m), m });
                    DialogRunner.Run(dlg, () => { planner(dlg); DialogRunner.Find<System.Windows.Forms.Button>(dlg, "butOK").PerformClick(); });
                }
                HiCapModel.theHiCapModel = new HiCapModel(); // what a new session starts with
            }, out chosen, out report));
            allatia.propModel.Singleton_PropGroup.Clear();
            return chosen;
        }

        [Fact]
        public void ClusterSolverPlacesRoutersWithThePlannerDefaults()
        {
            string report;
            Dictionary<int, List<CpeWeight>> chosen = clusterRun(null, out report);
            Assert.Contains("Inter-Hopping propagation found 56 links.", report);
            Assert.Single(chosen);
        }

        [Fact]
        public void ClusterSolverUsesTheSettingsSavedInThePlannerWindow()
        {
            string report;
            Dictionary<int, List<CpeWeight>> chosen = clusterRun(dlg => DialogRunner.Find<System.Windows.Forms.NumericUpDown>(dlg, "numTrials").Value = 3, out report);
            Assert.Contains("for3 trials", report);
            Assert.Single(chosen);
        }
    }
}
