using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core.Studies;
using BraleVio.Studies;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The uplink interference settings of a study (job B6): shown from the UplinkIX, written back
    /// on OK.
    /// </summary>
    public class UplinkInterferenceDlgTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void OkWritesTheChosenMethodAndNoiseModelBack()
        {
            UplinkIX ix = new UplinkIX(UplinkIX.TemperatureType.STANDARD, "All", UplinkIX.UplinkIxTypes.NOISE_LEVEL, -100, 3);
            using (UplinkInterferenceDlg dlg = new UplinkInterferenceDlg(ix, new List<string> { "All", "North" }))
            {
                dlg.Show();
                Assert.True(Find<RadioButton>(dlg, "m_rbGeneralModel").Checked);
                Assert.True(Find<RadioButton>(dlg, "m_rbNoiseRiseIXLevel").Checked);

                Find<RadioButton>(dlg, "m_rbLowKelvinModel").Checked = true;
                Find<RadioButton>(dlg, "m_rbAbsoluteLevel").Checked = true;
                Find<Button>(dlg, "m_btnOK").PerformClick();
            }
            Assert.Equal(UplinkIX.TemperatureType.LOW_KELVIN, ix.Temperature);
            Assert.Equal(UplinkIX.UplinkIxTypes.ABSOLUTE, ix.UplinkIxType);
            Assert.Equal(-100, ix.Absolute);
        }
    }
}
