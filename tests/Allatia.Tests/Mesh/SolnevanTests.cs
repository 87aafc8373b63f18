using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using AMeshModel;
using AMeshModel.SOLNEVAN;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The SOLNEVAN tool turns the meters into radios, places gateways on the streets of
    /// the service area and finds the best fiber path from a gateway to each candidate router.
    /// Without the streets folder it says so and places none.
    /// </summary>
    public class SolnevanTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        [Fact]
        public void FiberPathsRunFromStreetGatewaysToCandidateRouters()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshSolnevan_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                // a dozen meters along a street, the street and the service area around them
                var meters = new List<string>();
                for (int i = 1; i <= 12; i++)
                    meters.Add(i + ", " + (-97.1 + 0.0005 * i).ToString("0.#######") + ", 32.7001, \"M" + i + "\", 0, -70.00, \"\", \"\", \"\", 3.0");
                File.WriteAllLines(dir + "Meters.csv", meters.ToArray());
                var street = new List<string> { "\"Main\",\"St\",-13" };
                for (int i = 0; i <= 12; i++)
                    street.Add((-97.1 + 0.0005 * i).ToString("0.#######") + ",32.7");
                File.WriteAllLines(dir + "area.bna", new[] { "\"Area\",\"A\",5", "-97.11,32.69", "-97.08,32.69", "-97.08,32.71", "-97.11,32.71", "-97.11,32.69" });

                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                ModelParameters m = am.Model_params;
                m.GetType().GetMethod("setRawPointsFilePath", bf).Invoke(m, new object[] { dir + "Meters.csv" });
                m.service_area_polygon = dir + "area.bna";
                m.createMetersParameters.BNAStreetsDirectory = dir + "streets";

                var form = new SOLNEVANForm(m);
                CalcProj cp = (CalcProj)typeof(SOLNEVANForm).GetField("cp", bf).GetValue(form);
                // every radio a router candidate
                cp.conversionSettings.pcAsLoadPts = 0;
                cp.conversionSettings.pcAsRepeater = 0;
                cp.conversionSettings.pcAsBase = 100;
                cp.conversionSettings.pcBaseAsCandidate = 100;
                cp.fagpo.estimatedGatewaysDesired = 2;
                var messages = new List<string>();
                string report = null;
                int gateways = -1;
                DialogRunner.Run(form, () =>
                {
                    DialogRunner.Find<Button>(form, "butSetupNewModel").PerformClick();
                    DialogRunner.Find<Button>(form, "butSetupFiberAndGateways").PerformClick();
                    Directory.CreateDirectory(dir + "streets");
                    File.WriteAllLines(dir + "streets/main.bna", street.ToArray());
                    DialogRunner.Find<Button>(form, "butSetupFiberAndGateways").PerformClick();
                    gateways = DialogRunner.Find<ComboBox>(form, "cbGateway").Items.Count;
                    DialogRunner.Find<Button>(form, "butCalcAll").PerformClick();
                    report = DialogRunner.Find<RichTextBox>(form, "rtb").Text;
                    form.Close();
                }, messages);

                Assert.Equal(new List<string> { "The BNA directory: " + dir + "streets does not exist." }, messages);
                Assert.Equal(2, gateways);
                string[] lines = report.Split('\n').Where(l => l.StartsWith("ROID=")).ToArray();
                Assert.StartsWith("BestFiber for candidate Routers", report);
                Assert.Equal(12, lines.Length);
                Assert.All(lines, l => Assert.Contains("has cost=", l));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CalculateAllAndSaveBeforeAnyMetersDoNotCrash()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshSolnevanE_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "SmartGrid");
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                ModelParameters m = am.Model_params;
                m.service_area_polygon = dir + "area.bna";
                m.createMetersParameters.BNAStreetsDirectory = dir + "streets";

                var form = new SOLNEVANForm(m);
                var errors = new List<Exception>();
                DialogRunner.Run(form, () =>
                {
                    // no meter list set up or loaded yet
                    foreach (string button in new[] { "butCalcAll", "saveUros" })
                    {
                        try { DialogRunner.Find<Button>(form, button).PerformClick(); }
                        catch (Exception ex) { errors.Add(ex); }
                    }
                    form.Close();
                }, new List<string>());

                Assert.Empty(errors);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
