using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.Studies;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// How a route study's route is taken from the map, opened by the frame's stand-in (study-route).
    /// </summary>
    public class StudyRouteDefineMapDlgTests
    {
        [Fact]
        public void ReturnsTheChosenRouteType()
        {
            string output = DialogRunner.RunCommand<StudyRouteDefineMapDlg>(new[] { "study-route" }, null, dlg =>
            {
                DialogRunner.Find<RadioButton>(dlg, "m_rbLineGroups").Checked = true;
                DialogRunner.Find<Button>(dlg, "m_BtnOK").PerformClick();
            });

            Assert.Equal("OK, LINE_GROUPS", output.Trim());
        }
    }
}
