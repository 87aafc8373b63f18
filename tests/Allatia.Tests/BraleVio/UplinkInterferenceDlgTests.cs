using System.IO;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.Studies;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The uplink interference settings of a study, opened by the frame's stand-in
    /// (uplink-ix) on the project's standard file and Tx groups: written back on OK.
    /// </summary>
    public class UplinkInterferenceDlgTests
    {
        [Fact]
        public void OkWritesTheChosenMethodAndNoiseModelBack()
        {
            string dir = Core.ProjectFilesTests.UseSampleProject();
            string std = Path.Combine(dir, "project.std.xml");
            File.WriteAllText(std, File.ReadAllText(std).Replace("</StandardData>", "<UplinkIX temperature=\"STANDARD\" groupname=\"North\" uplinkixtype=\"NOISE_LEVEL\" absolute=\"-100\" noiselevel=\"3\" />"
                + "<TxGroups size=\"2\"><TxGroup name=\"Master group\" number=\"0\" /><TxGroup name=\"North\" number=\"0\" /></TxGroups></StandardData>"));
            string shown = null;
            string output = DialogRunner.RunCommand<UplinkInterferenceDlg>(new[] { "uplink-ix", dir }, null, dlg =>
            {
                shown = DialogRunner.Find<RadioButton>(dlg, "m_rbGeneralModel").Checked + " " + DialogRunner.Find<RadioButton>(dlg, "m_rbNoiseRiseIXLevel").Checked
                    + " " + DialogRunner.Find<ComboBox>(dlg, "m_cbTxGroups").Items.Count;
                DialogRunner.Find<RadioButton>(dlg, "m_rbLowKelvinModel").Checked = true;
                DialogRunner.Find<RadioButton>(dlg, "m_rbAbsoluteLevel").Checked = true;
                DialogRunner.Find<Button>(dlg, "m_btnOK").PerformClick();
            });

            Assert.Equal("True True 2", shown);
            Assert.Equal("OK\n<UplinkIX temperature=\"LOW_KELVIN\" groupname=\"North\" uplinkixtype=\"ABSOLUTE\" absolute=\"-100\" noiselevel=\"3\" />\n", output.Replace("\r", ""));
        }
    }
}
