using System.Windows.Forms;
using Allatia.Tests.Grids;
using ALLATIA.WinUtil;
using Xunit;

namespace Allatia.Tests.WinUtil
{
    /// <summary>
    /// The frame's question with a drop list, opened by the frame's stand-in (user-selection).
    /// </summary>
    public class UserSelectionDlgTests
    {
        [Fact]
        public void ReturnsTheChosenIndex()
        {
            string title = null;
            string output = DialogRunner.RunCommand<UserSelectionDlg>(new[] { "user-selection", "MIMO Upgrade", "Which MIMO configuration?", "2x2 MIMO", "4x4 MIMO" }, null, dlg =>
            {
                title = dlg.Text;
                DialogRunner.Find<ComboBox>(dlg, "m_CB_Selection").SelectedIndex = 1;
                DialogRunner.Find<Button>(dlg, "m_BtnOK").PerformClick();
            });

            Assert.Equal("MIMO Upgrade", title);
            Assert.Equal("OK, selected 1", output.Trim());
        }
    }
}
