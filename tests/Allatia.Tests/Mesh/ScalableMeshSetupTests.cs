using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AMeshModel;
using AutoRouterPlacement;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// Job M5: MegaMesh express set-up and sort of a dozen meters on a line between two routers
    /// of a Tx group; every meter goes to its nearer router, written to Sorting.txt and to each
    /// router's folder.
    /// </summary>
    public class ScalableMeshSetupTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void ExpressSortAssignsEachMeterToItsNearerRouter()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshM5_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "mxx");
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                var meters = new List<string>();
                for (int i = 1; i <= 12; i++)
                    meters.Add(i + ", " + (-97.1 + 0.002 * i).ToString("0.#######") + ", 32.7, \"M" + i + "\", 0, -70.00, \"\", \"\", \"\", 3.0");
                File.WriteAllLines(dir + "Meters.csv", meters.ToArray());
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                ModelParameters m = am.Model_params;
                m.GetType().GetMethod("setRawPointsFilePath", bf).Invoke(m, new object[] { dir + "Meters.csv" });
                typeof(AdvancedMesh).GetMethod("save_Click", bf).Invoke(am, new object[] { null, EventArgs.Empty });

                // the routers R1 (west end) and R2 (east end) as sites of the frame, in one group
                Type lookup = typeof(AdvancedMesh).Assembly.GetType("AMeshModel.TransmitterLookup");
                object[] create = { new List<TowerProxy> { new TowerProxy(32.7, -97.101, 15, "R1"), new TowerProxy(32.7, -97.075, 15, "R2") }, 0, null };
                lookup.GetMethod("CreateSitesForPoles").Invoke(null, create);
                lookup.GetMethod("SetGroupMembership").Invoke(null, new object[] { "M5Routers", create[2], false, true, true });
                m.GetType().GetMethod("SetupTxGroupToUse", bf).Invoke(m, new object[] { "M5Routers" });
                m.meterTypes = (MeterTypeList)typeof(MeterTypeList).GetMethod("GetMeterTypes", bf).Invoke(null, new object[] { m });

                ALLATIA.Util.TaskOwner.RunDirect = true;
                bool ok = (bool)typeof(DoMeshStudiesDlg).GetMethod("RunSetupScalableMesh", bf).Invoke(new DoMeshStudiesDlg(m), new object[] { m, true, "M5Routers" });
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
    }
}
