using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    using ALLATIA.Core;
    using global::BraleVio;

    /// <summary>
    /// The LTE OFDM worksheet the frame opens with its MIMO list (job F5).
    /// </summary>
    public class LTEOFDMWorksheetDialogTests
    {
        [Fact]
        public void PeakRateUsesTheChosenMimoMultiplier()
        {
            ALLATIA.Core.MimoInfoList list = new ALLATIA.Core.MimoInfoList();
            list.SetDefaults();
            using (LTEOFDMWorksheetDialog dlg = new LTEOFDMWorksheetDialog(list))
            {
                Label results = dlg.Controls.OfType<Label>().Single(l => l.Text.StartsWith("Resource blocks"));
                Assert.Contains("Resource blocks: 50", results.Text);
                Assert.Contains("Peak downlink rate: 28.350 Mbps", results.Text);

                // Entry 3 of the list is 2x2 spatial multiplexing, downlink multiplier 1.9.
                dlg.Controls.OfType<ComboBox>().Single().SelectedIndex = 3;
                Assert.Contains("Peak downlink rate: 53.865 Mbps", results.Text);
            }
        }
    }
}
