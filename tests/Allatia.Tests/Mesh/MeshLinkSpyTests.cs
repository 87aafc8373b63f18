using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The frame asks for the link between two map points; the spy snaps each point to
    /// the nearest meter of the current configuration and returns the link as LinkInfoList XML.
    /// </summary>
    public class MeshLinkSpyTests
    {
        [Fact]
        public void PointsSnapToTheNearestMetersOfTheConfiguration()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshM10_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                File.WriteAllLines(dir + "Meters.csv", new[] {
                    "1, -97.1000000, 32.7000000, \"A1\", 0, -70.00, \"\", \"\", \"\", 3.0",
                    "2, -97.0950000, 32.7010000, \"B2\", 0, -70.00, \"\", \"\", \"\", 3.0",
                    "3, -97.0900000, 32.7020000, \"C3\", 0, -70.00, \"\", \"\", \"\", 3.0" });
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
                am.Model_params.GetType().GetMethod("setRawPointsFilePath", bf).Invoke(am.Model_params, new object[] { dir + "Meters.csv" });
                typeof(AdvancedMesh).GetMethod("save_Click", bf).Invoke(am, new object[] { null, EventArgs.Empty });

                string display;
                string xml = MeshLinkSource.AdvancedMeshSpy("32.7001,-97.1001,32.7021,-97.0899", out display);

                Assert.StartsWith("id,A1,id,C3,index,1,index,3,", display);
                Assert.Contains("<LinkInfoList count=\"1\">", xml);
                Assert.Contains("name=\"A1\"", xml);
                Assert.Contains("name=\"C3\"", xml);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
