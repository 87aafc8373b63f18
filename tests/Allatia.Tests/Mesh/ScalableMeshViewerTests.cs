using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The MegaMesh viewer: its router studies key their caches by the project's
    /// propagation group, which start S2 defines as the host does; Save and Close gathers the
    /// routers' node files into the configuration's, each line naming its router.
    /// </summary>
    public class ScalableMeshViewerTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;

        [Fact]
        public void StartDefinesTheProjectsPropagationGroups()
        {
            string dir = MeshProject.WriteMeters("meshS2");
            Timer close = new Timer { Interval = 100 };
            try
            {
                ALLATIA.Core.PropModel.PropModel freeSpace = new ALLATIA.Core.PropModel.PropModel();
                freeSpace.ModelType = ALLATIA.Core.PropModel.PropModel.PropModelType.PMT_FREE_SPACE_RMD;
                File.WriteAllText(dir + "project.std.xml", "<StandardData>" + new ALLATIA.Core.PropModel.PropModels { freeSpace }.WriteXML() + "</StandardData>");
                allatia.propModel.Singleton_PropGroup.Clear();
                close.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is AdvancedMesh) { close.Stop(); f.Close(); break; }
                };
                close.Start();
                Assembly.Load("AMeshModel").GetType("AMeshModel.Program").GetMethod("Main", bf).Invoke(null, new object[] { new[] { dir } });

                Assert.Equal(allatia.propBasics.PropModelType.PMT_FREE_SPACE_RMD, allatia.propModel.Singleton_PropGroup.Get(1).propModelType);
            }
            finally
            {
                close.Stop();
                allatia.propModel.Singleton_PropGroup.Clear();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GatheredNodeFilesNameTheirRouter()
        {
            string dir = MeshProject.WriteMeters("meshScalableV");
            try
            {
                string r1 = (string)typeof(SetupScalableMesh).GetMethod("GetNodesDirectoryForTX", bf).Invoke(null, new object[] { "R1" });
                File.WriteAllLines(r1 + "\\nodes9709.txt", new[] { "-97.098     ,32.7        ,-52.5   ,0 ,R1      ,1       ,0       ,M1" });
                Directory.CreateDirectory(dir + "merged");

                typeof(Viewer).GetMethod("MergeNodeFilesAndWrite", bf).Invoke(null, new object[] { dir + "merged", Directory.GetFiles(r1, "*.txt").ToList() });

                string[] merged = File.ReadAllLines(dir + "merged/nodes9709.txt");
                Assert.Equal("R1", merged[0].Split(',')[4].Trim());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
