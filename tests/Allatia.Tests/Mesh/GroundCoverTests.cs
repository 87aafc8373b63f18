using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The meters and the mesh study with ground cover: start S2 hands the planner the project's
    /// land use database (attenuation file, folder and type of project.prj.xml), as the host does.
    /// </summary>
    public class GroundCoverTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void StartPassesTheProjectsLandUseDatabase()
        {
            string dir = MeshProject.WriteMeters("meshGC");
            Timer main = new Timer { Interval = 100 }, answer = new Timer { Interval = 100 };
            string classes = null;
            double loss = -1, freq = 0;
            try
            {
                // two classes at 450 and 1350 MHz (padded to the 23 lines the planner's reader wants);
                // urban west of -97.09, forest east of it
                File.WriteAllText(dir + "landuse.dat", "version 4 ALLATIA land use attribute file\n2 2\n2, 'Urban', 20.0 , 0.0 , 1.0 , 1\n7, 'Forest', 15.0 , 0.0 , 1.0 , 1\n"
                    + "       450    1350   \n2      10.0   20.0   \n7      6.0    8.0    \n2      1.0    4.0    \n7      2.0    3.0    \n" + new string('\n', 14));
                var grid = new StringBuilder("ncols 20\nnrows 20\nxllcorner -97.2\nyllcorner 32.6\ncellsize 0.01\nNODATA_value -9999\n");
                for (int r = 0; r < 20; r++)
                    grid.AppendLine(string.Join(" ", Enumerable.Range(0, 20).Select(c => c < 11 ? "2" : "7")));
                Directory.CreateDirectory(dir + "gc");
                File.WriteAllText(dir + "gc/clutter.asc", grid.ToString());
                File.WriteAllText(dir + "project.prj.xml", "<CommonData><LandUseClutterDatabase attenuationfile=\"" + dir + "landuse.dat\">"
                    + "<GroundcoverPath type=\"ALLATIA-ASCII land use (clutter) data format\" path=\"" + dir + "gc/\" /></LandUseClutterDatabase></CommonData>");

                // "Map clutter type to small cell/meter type": its classes read, Apply, closed
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name.StartsWith("ApplyMappingDlg"))
                        {
                            answer.Stop();
                            object control = f.GetType().GetField("mappingControl", bf).GetValue(f);
                            var mapping = (Mapping.Mapping<GCWrapper, MTWrapper>)control.GetType().GetProperty("MappingSource").GetValue(control);
                            classes = string.Join("|", mapping.Assignments.Select(a => a.Source.Description));
                            DialogRunner.Find<Button>(f, "butApply").PerformClick();
                            f.Close();
                            break;
                        }
                };
                main.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is AdvancedMesh)
                        {
                            main.Stop();
                            AdvancedMesh am = (AdvancedMesh)f;
                            ModelParameters m = am.Model_params;
                            m.GetType().GetMethod("setRawPointsFilePath", bf).Invoke(m, new object[] { dir + "Meters.csv" });
                            answer.Start();
                            typeof(SpecifyEquipmentDlg).GetMethod("butClutterToMeterType_Click", bf).Invoke(new SpecifyEquipmentDlg(m, new ALLATIA.Core.StudyGridInfo(), true), new object[] { null, EventArgs.Empty });

                            // a mesh study with clutter loss at the ends of its links
                            m.propagate.clutterType = (int)Propagation.clutterMethod.UseClutter;
                            MeshProject.PrepareRun(am);
                            loss = (double)typeof(Propagation).GetMethod("getClutterLoss", bf).Invoke(m.propagate, new object[] { 32.7, -97.098, 3.0 });
                            freq = m.frequency;
                            f.Close();
                            break;
                        }
                };
                main.Start();
                Assembly.Load("AMeshModel").GetType("AMeshModel.Program").GetMethod("Main", bf).Invoke(null, new object[] { new[] { dir } });

                Assert.Equal("2  Urban, Ht: 20|7  Forest, Ht: 15", classes);
                string[] meters = File.ReadAllLines(dir + "Meters.csv");
                Assert.Equal("0", meters[0].Split(',')[4].Trim());
                Assert.Equal("1", meters[11].Split(',')[4].Trim());
                Assert.Equal(10 + 10 * (freq - 450) / 900, loss, 6);
            }
            finally
            {
                main.Stop();
                answer.Stop();
                AdvancedMesh.gc_atten = null;
                typeof(Propagation).GetField("gcdb", bf).SetValue(null, null);
                allatia.groundCover.Singleton.Init_To_GcvrDBType_NONE_n1();
                Directory.Delete(dir, true);
            }
        }
    }
}
