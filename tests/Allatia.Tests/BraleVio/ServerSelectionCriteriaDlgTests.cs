using System.IO;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.Studies;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The server selection criteria, opened by the frame's stand-in (server-selection) on the
    /// project's common file: the saved criterion shown, the chosen one taken back on OK.
    /// </summary>
    public class ServerSelectionCriteriaDlgTests
    {
        [Fact]
        public void ShowsTheProjectsCriterionAndReturnsTheChosenOne()
        {
            string dir = Core.ProjectFilesTests.UseSampleProject();
            string prj = Path.Combine(dir, "project.prj.xml");
            File.WriteAllText(prj, File.ReadAllText(prj).Replace("</CommonData>", "<ServerSelectionCriteria selectedcriteriaid=\"2\" /></CommonData>"));
            bool shown = false;
            string output = DialogRunner.RunCommand<ServerSelectionCriteriaDlg>(new[] { "server-selection", dir }, null, dlg =>
            {
                shown = DialogRunner.Find<RadioButton>(dlg, "_rbLowestPathloss").Checked;
                DialogRunner.Find<RadioButton>(dlg, "_rbNearestSignal").Checked = true;
                DialogRunner.Find<Button>(dlg, "_btnOK").PerformClick();
            });

            Assert.True(shown);
            Assert.Equal("OK, criteria 3", output.Trim());
        }
    }
}
