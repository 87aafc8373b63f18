using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    using ALLATIA.Core;
    using global::BraleVio;

    /// <summary>
    /// The LTE OFDM worksheet the frame opens with its MIMO list.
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

        [Fact]
        public void AnEmptiedMimoValueIsRefusedAndTheListKept()
        {
            ALLATIA.Core.MimoInfoList list = new ALLATIA.Core.MimoInfoList();
            list.SetDefaults();
            Exception error = null;
            List<string> messages = new List<string>();
            using (SelectMIMODlg dlg = new SelectMIMODlg(list))
            {
                DialogRunner.Run(dlg, () =>
                {
                    DialogRunner.Find<DataGridView>(dlg, "m_dgvMimoOptions").Rows[2].Cells[6].Value = null;
                    try
                    {
                        DialogRunner.Find<Button>(dlg, "m_btnOK").PerformClick();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                        dlg.Close();
                    }
                }, messages);
            }

            Assert.Null(error);
            Assert.Equal(new[] { "Please enter a valid number in every value cell." }, messages);
            Assert.Equal(16, list.GetInfoList().Count);
            Assert.Equal(1.9, list.GetInfoList()[2].DownlinkSmDataThroughputMultiplier);
        }
    }
}
