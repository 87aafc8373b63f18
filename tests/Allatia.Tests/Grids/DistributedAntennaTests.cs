using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.Grids
{
    using ALLATIA.Core.Tx;
    using DravoRo.Tx;

    public class DistributedAntennaTests
    {
        private static TxAntennaInfo LeakyCoax()
        {
            TxAntennaInfo info = new TxAntennaInfo();
            info.CoaxCableLoss = 4;
            info.CouplingLoss = 60;
            info.CouplingLossSpecDistance = 2;
            return info;
        }

        [Fact]
        public void OkWritesTheEnteredLeakyCoaxValuesBackToTheAntenna()
        {
            TxAntennaInfo info = LeakyCoax();
            DistributedAntennaDlg dlg = new DistributedAntennaDlg(info);
            DialogResult result = DialogRunner.Run(dlg, () =>
            {
                DialogRunner.Find<NumericUpDown>(dlg, "boxCoupling").Value = 72;
                DialogRunner.Find<NumericUpDown>(dlg, "boxDistance").Value = 3;
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(72, info.CouplingLoss);
            Assert.Equal(3, info.CouplingLossSpecDistance);
            Assert.Equal(4, info.CoaxCableLoss);
        }

        [Fact]
        public void CancelLeavesTheAntennaAsItWas()
        {
            TxAntennaInfo info = LeakyCoax();
            DistributedAntennaDlg dlg = new DistributedAntennaDlg(info);
            DialogRunner.Run(dlg, () =>
            {
                DialogRunner.Find<NumericUpDown>(dlg, "boxCoupling").Value = 72;
                DialogRunner.Find<Button>(dlg, "buttonCancel").PerformClick();
            });

            Assert.Equal(60, info.CouplingLoss);
        }
    }
}
