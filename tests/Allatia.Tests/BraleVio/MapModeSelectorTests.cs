using System.Windows.Forms;
using BraleVio.MapMode;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The map-mode tool window (job B7): its two mode buttons exclude each other.
    /// </summary>
    public class MapModeSelectorTests
    {
        [Fact]
        public void SiteModeAndArrowModeExcludeEachOther()
        {
            using (Form frame = new Form())
            {
                MapModeSelector selector = MapModeSelector.GetMapModeSelector(frame);
                ToolStrip strip = (ToolStrip)selector.Controls[0];
                ToolStripButton arrow = (ToolStripButton)strip.Items[0];
                ToolStripButton site = (ToolStripButton)strip.Items[1];
                Assert.NotNull(arrow.Image);

                site.PerformClick();
                Assert.True(site.Checked);
                Assert.False(arrow.Checked);

                arrow.PerformClick();
                Assert.True(arrow.Checked);
                Assert.False(site.Checked);
            }
        }
    }
}
