using System.IO;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The map label's bitmap and font, opened by the frame's stand-in (run BraleVio.EditBMPDialog) on the frame's XML.
    /// </summary>
    public class EditBMPDialogTests
    {
        [Fact]
        public void OKWritesBackTheGivenFontSizeAndStyle()
        {
            string dir = DialogRunner.TempDir();
            string xml = Path.Combine(dir, "bmp.xml");
            File.WriteAllText(xml, "<SendCommand command=\"\" handle=\"1\" width=\"0.25\" height=\"0.1\" label=\"Site\" useBMP=\"True\" useTXT=\"True\">"
                + "<FontData fontHeight=\"12\" fontName=\"Arial\" locale=\"0\" style=\"1\" r=\"0\" g=\"0\" b=\"255\" /></SendCommand>");
            float shown = 0;
            string output = DialogRunner.RunCommand<EditBMPDialog>(new[] { "run", "BraleVio.EditBMPDialog", xml }, null, dlg =>
            {
                shown = DialogRunner.Find<TextBox>(dlg, "tb_labelDisplay").Font.Size;
                DialogRunner.Find<Button>(dlg, "bt_ok").PerformClick();
            });
            Directory.Delete(dir, true);

            Assert.Equal(12, shown);
            Assert.Contains("<SendCommand command=\"ok\"", output);
            Assert.Contains("fontHeight=\"12\"", output);
            Assert.Contains("style=\"1\"", output);
        }
    }
}
