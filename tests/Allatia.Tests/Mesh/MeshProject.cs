using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AMeshModel;
using AutoRouterPlacement;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The project the mesh studies run on: a dozen meters on a line at 32.7° N from -97.098 to
    /// -97.076 and two routers R1 and R2 as sites of the frame in one Tx group.
    /// </summary>
    internal static class MeshProject
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>A new project folder (with its mxx folder) holding Meters.csv.</summary>
        internal static string WriteMeters(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), name + "_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "mxx");
            ALLATIA.Util.DataPath.SetProjectDir(dir);
            var meters = new List<string>();
            for (int i = 1; i <= 12; i++)
                meters.Add(i + ", " + (-97.1 + 0.002 * i).ToString("0.#######") + ", 32.7, \"M" + i + "\", 0, -70.00, \"\", \"\", \"\", 3.0");
            File.WriteAllLines(dir + "Meters.csv", meters.ToArray());
            return dir;
        }

        /// <summary>The planner (MEGA) on the folder's meters, its configuration saved.</summary>
        internal static AdvancedMesh Open(string dir)
        {
            AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
            ModelParameters m = am.Model_params;
            m.GetType().GetMethod("setRawPointsFilePath", bf).Invoke(m, new object[] { dir + "Meters.csv" });
            typeof(AdvancedMesh).GetMethod("save_Click", bf).Invoke(am, new object[] { null, EventArgs.Empty });
            return am;
        }

        /// <summary>The area study mxx/study.mxx: R1 (or r1) best server in the west, R2 in the east.</summary>
        internal static void WriteStudy(string dir, string r1 = "R1", string r2 = "R2")
        {
            allatia.areaStudy.AreaStudyDefs.initialize(null);
            var cells = new allatia.mxxData.MxxValueDecodedOut[13 * 5];
            for (int c = 0; c < cells.Length; c++)
                cells[c] = new allatia.mxxData.MxxValueDecodedOut { t1 = (short)(c % 13 < 6 ? 1 : 2), v1 = -60 };
            new allatia.mxxHeader.MxxHeader(1, "level", 32.7, -97.087, 0.2f, 6, 2, new List<string> { r1, r2 }).write(dir + "mxx/study.mxx", cells);
        }

        /// <summary>What the planner's study buttons do before they open their window.</summary>
        internal static void PrepareRun(AdvancedMesh am)
        {
            ModelParameters m = am.Model_params;
            m.GetType().GetMethod("SetPropSelectionState", bf).Invoke(m, new object[] { MeshParams.propagationChoice.MESH });
            m.GetType().GetMethod("LoadRawModel", bf).Invoke(m, null);
            typeof(AdvancedMesh).GetMethod("InitRun", bf).Invoke(am, null);
        }

        /// <summary>The routers R1 and R2 (or n1 and n2) at these longitudes as sites of the frame, in the group.</summary>
        internal static void Routers(string group, double r1, double r2, string n1 = "R1", string n2 = "R2")
        {
            Type lookup = typeof(AdvancedMesh).Assembly.GetType("AMeshModel.TransmitterLookup");
            object[] create = { new List<TowerProxy> { new TowerProxy(32.7, r1, 15, n1), new TowerProxy(32.7, r2, 15, n2) }, 0, null };
            lookup.GetMethod("CreateSitesForPoles").Invoke(null, create);
            lookup.GetMethod("SetGroupMembership").Invoke(null, new object[] { group, create[2], false, true, true });
        }
    }
}
