using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.MapMode;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The map-mode tool window as S3 opens it over the frame's window: its two mode buttons
    /// exclude each other, and site mode sends the frame its command.
    /// </summary>
    public class MapModeSelectorTests
    {
        [Fact]
        public void SiteModeAndArrowModeExcludeEachOtherAndSiteModeCommandsTheFrame()
        {
            bool[] checks = null;
            string output = DialogRunner.RunCommand<MapModeSelector>(new[] { "map-mode" }, null, selector =>
            {
                ToolStrip strip = (ToolStrip)selector.Controls[0];
                ToolStripButton arrow = (ToolStripButton)strip.Items[0];
                ToolStripButton site = (ToolStripButton)strip.Items[1];
                site.PerformClick();
                bool siteOn = site.Checked && !arrow.Checked;
                arrow.PerformClick();
                checks = new[] { arrow.Image != null, siteOn, arrow.Checked && !site.Checked };
                selector.Close();
            });

            Assert.Equal(new[] { true, true, true }, checks);
            Assert.Equal(new[] { "frame message 273 (32811, 0)", "Cancel" }, output.Trim().Split('\n'));
        }
    }
}
