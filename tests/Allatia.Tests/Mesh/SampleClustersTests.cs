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
    /// Sample clusters: the random sampler of the cluster-node dialog writes a sample
    /// file from a dozen meters, and the dialog's file test reads every line of it back.
    /// </summary>
    public class SampleClustersTests
    {
        [Fact]
        public void RandomSampleFileIsReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshNetworkS_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                var meters = new List<string>();
                for (int i = 1; i <= 12; i++)
                    meters.Add(i + ", " + (-97.1 + 0.002 * i).ToString("0.#######") + ", 32.7, \"M" + i + "\", 0, -70.00, \"\", \"\", \"\", 3.0");
                File.WriteAllLines(dir + "Meters.csv", meters.ToArray());
                ModelParameters m = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo()).Model_params;
                BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
                m.GetType().GetMethod("setRawPointsFilePath", bf).Invoke(m, new object[] { dir + "Meters.csv" });

                // four samples for twelve meters: each stands for three, with a traffic of 0.5
                object[] args = { null, 4, 0.5, 0 };
                Assert.Equal(4, typeof(ModelParameters).GetMethod("CreateRandomSamplePtsFile", bf).Invoke(m, args));
                Assert.Equal(3, args[3]);
                File.WriteAllLines(dir + "samples.txt", (List<string>)args[0]);

                List<CPEForLeveling> read = SelectSampleNodesDlg.GetsamplesPts(dir + "samples.txt");
                Assert.Equal(4, read.Count);
                Assert.All(read, c => Assert.Equal(3, c.sample_population));
                Assert.All(read, c => Assert.Equal(0.5, c.traffic));
                Assert.All(read, c => Assert.Equal(3.0, c.height));
                Assert.Equal(4, read.Select(c => c.longitude).Distinct().Count());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DefaultValuesForADozenMetersKeepTheFastCountAtItsMinimum()
        {
            string dir = MeshProject.WriteMeters("meshNetworkR");
            try
            {
                ModelParameters m = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo()).Model_params;
                m.GetType().GetMethod("setRawPointsFilePath", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { dir + "Meters.csv" });

                var dlg = new SelectSampleNodesDlg(new DefaultCPE(), m);
                Exception thrown = null;
                decimal fastCount = 0;
                Allatia.Tests.Grids.DialogRunner.Run(dlg, () =>
                {
                    try
                    {
                        Allatia.Tests.Grids.DialogRunner.Find<System.Windows.Forms.Button>(dlg, "butReset").PerformClick();
                        fastCount = Allatia.Tests.Grids.DialogRunner.Find<System.Windows.Forms.NumericUpDown>(dlg, "numFastCount").Value;
                    }
                    catch (Exception e) { thrown = e; }
                    dlg.Close();
                });
                Assert.Null(thrown);
                Assert.Equal(10, fastCount);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
