using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The mesh configuration from start S2: the main window opens on a project folder with no mesh
    /// configuration, Save writes the configuration, and opening again reads it back.
    /// </summary>
    public class MeshConfigurationTests
    {
        static AdvancedMesh open()
        {
            // as Program.Main opens it: MEGA mode, no host lists
            return new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
        }

        static bool xmlMissingAtStartup()
        {
            return (bool)typeof(AdvancedMesh).GetField("xml_not_found_at_startup", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void NewConfigurationIsSavedAndReopened()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshConfig_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                AdvancedMesh first = open();
                Assert.True(xmlMissingAtStartup());
                first.Model_params.frequency = 915;
                typeof(AdvancedMesh).GetMethod("save_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(first, new object[] { null, EventArgs.Empty });

                string cfg = ALLATIA.Util.DataPath.GetSmartGridDir() + "/" + first.CurrentConfigurationName;
                Assert.True(File.Exists(cfg + "/AdvancedMesh.xml"));
                Assert.True(File.Exists(cfg + "/styledlg.xml"));

                AdvancedMesh again = open();
                Assert.False(xmlMissingAtStartup());
                Assert.Equal(first.CurrentConfigurationName, again.CurrentConfigurationName);
                Assert.Equal(915, again.Model_params.frequency);
                again.Show();
                int width = again.Width;
                again.Close();
                Assert.Equal(again.MinimumSize.Width, width);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
