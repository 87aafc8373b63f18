using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core.Query;
using ALLATIADlg.View;
using allatia.areaStudy;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The frame's area-study results window: one window, its rows from the study result,
    /// closed by the frame.
    /// </summary>
    public class AreaStudyResultsWndTests
    {
        [Fact]
        public void ShowsTheServersOfTheResultAndClosesOnRequest()
        {
            AreaStudyDefs.initialize(null);
            Study.StudyResult result = new Study.StudyResult();
            result.AreaInKM = true;
            result.ResultData = new List<ResultData> {
                new ResultDataArea { ServerID = "North Hill", Area = 12.5, AreaPercent = 62.5, AverageValue = "-71.2" },
                new ResultDataArea { ServerID = "River", Area = 7.5, AreaPercent = 37.5, AverageValue = "-78.9" } };
            result.AreaCoverageData = new AreaCoverageResult { TotalArea = 25, ValidArea = 20, PercentValidArea = 80 };

            Assert.False(AreaStudyResultsWnd.IsAvailable());
            AreaStudyResultsWnd wnd = AreaStudyResultsWnd.GetWnd();
            Assert.Same(wnd, AreaStudyResultsWnd.GetWnd());
            wnd.ResultsCtl.UpdateResultsData(result, 0);
            wnd.Show();
            DataGridView grid = (DataGridView)wnd.ResultsCtl.Controls.Find("_gridTxResults", true)[0].Controls.OfType<DataGridView>().Single();
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("River", grid.Rows[1].Cells[0].FormattedValue);
            Assert.True(AreaStudyResultsWnd.IsAvailable());

            AreaStudyResultsWnd.CloseIt();
            Assert.False(AreaStudyResultsWnd.IsAvailable());
        }
    }
}
