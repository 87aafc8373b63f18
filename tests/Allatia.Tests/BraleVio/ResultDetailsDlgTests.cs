using System.IO;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using SyleRa.Grid_Stuff;
using BraleVio.Query;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The area query's result details, opened by the frame's stand-in (query-results) with the
    /// project's sectors: its grid written to CSV with headers.
    /// </summary>
    public class ResultDetailsDlgTests
    {
        [Fact]
        public void WritesItsGridToCsvWithHeaders()
        {
            string dir = Core.ProjectFilesTests.UseSampleProject();
            string output = DialogRunner.RunCommand<ResultDetailsDlg>(new[] { "query-results", dir }, null, dlg =>
            {
                ALLATIA_Grid grid = DialogRunner.Find<ALLATIA_Grid>(dlg, "_gridTxResults");
                grid.CSV_DisplayFileDialog = false;
                grid.CSV_Dir = dir;
                grid.CSV_File = "results.csv";
                DialogRunner.Find<CheckBox>(dlg, "_cxUseCsvHeaders").Checked = true;
                DialogRunner.Find<Button>(dlg, "_btnWriteCSV").PerformClick();
                DialogRunner.Find<Button>(dlg, "_btnClose").PerformClick();
            });

            Assert.Equal("servers NHIL001, RBND001\nOK\n", output.Replace("\r", ""));
            Assert.StartsWith("Server ID,Area,Area Percent,", File.ReadAllText(Path.Combine(dir, "results.csv")));
        }
    }
}
