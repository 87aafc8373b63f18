using BraleVio;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The propagation-model suggestion rules of PropModelDialog.
    /// </summary>
    public class PropModelDialogTests
    {
        [Theory]
        [InlineData(true, 60, "IEEE 802.16, Terrain type C (SUI-1)")]
        [InlineData(false, 1, "Free Space + RMD")]
        public void FixedBroadbandModuleDecidesTheSuggestion(bool hasNetwork, int model, string name)
        {
            using (PropModelDialog dlg = new PropModelDialog())
            {
                dlg.IsFixedBB = hasNetwork;
                dlg.initRule();
                Assert.Equal(model, dlg.FindPropModel(4, 6, 3, 1, false));
                Assert.Equal(name, dlg.FindPropModelName(4, 6, 3, 1, false));
            }
        }
    }
}
