using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core.MonteCarlo;
using BraleVio.Network_Design_Analysis.LTE;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The LTE static Monte-Carlo set-up: the project's settings shown in the bound
    /// controls, the edits written back into them.
    /// </summary>
    public class StaticMonteCarloDlgTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void BoundBoxesShowAndWriteBackTheSettings()
        {
            MonteCarloInfoLTE info = new MonteCarloInfoLTE();
            info.UseLTE_UE_Categories = true;
            info.GroupId = "North";
            using (StaticMonteCarloDlg dlg = new StaticMonteCarloDlg(info, new[] { "Master group", "North" }))
            {
                dlg.Show();
                CheckBox categories = Find<CheckBox>(dlg, "m_CB_UseUECats");
                Assert.True(categories.Checked);
                Assert.Equal("North", Find<ComboBox>(dlg, "m_CMB_Group").Text);

                categories.Checked = false;
                Find<RadioButton>(dlg, "m_RB_IncreaseTrafficPerIteration").Checked = true;
                dlg.ValidateChildren();
            }
            Assert.False(info.UseLTE_UE_Categories);
            Assert.Equal(3, info.SimulationMode);
        }
    }
}
