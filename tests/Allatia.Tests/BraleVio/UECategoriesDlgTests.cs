using System.Collections.Generic;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.Network_Design_Analysis.LTE;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The LTE UE categories, opened by the frame's stand-in (ue-categories) on the project's
    /// Monte-Carlo set-up: percentages that don't add up to 100 are refused, the mended ones taken back.
    /// </summary>
    public class UECategoriesDlgTests
    {
        [Fact]
        public void RefusesATotalOtherThan100AndTakesBackTheMendedPercentages()
        {
            string dir = Core.ProjectFilesTests.UseSampleProject();
            List<string> messages = new List<string>();
            string output = DialogRunner.RunCommand<UECategoriesDlg>(new[] { "ue-categories", dir }, messages, dlg =>
            {
                DataGridView grid = DialogRunner.Find<DataGridView>(dlg, "m_dgvUECats");
                grid.Rows[2].Cells[1].Value = 10;
                DialogRunner.Find<Button>(dlg, "m_BtnOK").PerformClick();
                grid.Rows[1].Cells[1].Value = 50;
                DialogRunner.Find<Button>(dlg, "m_BtnOK").PerformClick();
            });

            Assert.Equal(new[] { "The total percentage must add up to 100.0%" }, messages);
            Assert.Equal("OK\n<UE_Categories><UE_Category percentage=\"40\" /><UE_Category percentage=\"50\" /><UE_Category percentage=\"10\" />"
                + "<UE_Category percentage=\"0\" /><UE_Category percentage=\"0\" /></UE_Categories>\n", output.Replace("\r", ""));
        }

        [Fact]
        public void CancelAfterARefusedOKKeepsTheProjectsPercentages()
        {
            string dir = Core.ProjectFilesTests.UseSampleProject();
            string before = DialogRunner.RunCommand<UECategoriesDlg>(new[] { "ue-categories", dir }, null, dlg =>
                DialogRunner.Find<Button>(dlg, "m_BtnCancel").PerformClick());
            List<string> messages = new List<string>();
            string output = DialogRunner.RunCommand<UECategoriesDlg>(new[] { "ue-categories", dir }, messages, dlg =>
            {
                DialogRunner.Find<DataGridView>(dlg, "m_dgvUECats").Rows[2].Cells[1].Value = 10;
                DialogRunner.Find<Button>(dlg, "m_BtnOK").PerformClick();
                DialogRunner.Find<Button>(dlg, "m_BtnCancel").PerformClick();
            });

            Assert.Equal(new[] { "The total percentage must add up to 100.0%" }, messages);
            Assert.StartsWith("Cancel\n<UE_Categories>", before.Replace("\r", ""));
            Assert.Equal(before, output);
        }
    }
}
