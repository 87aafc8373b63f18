using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.Layers;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The geographic layer dialog as S3 opens it on two area boundary files.
    /// </summary>
    public class GeographicLayerDlgTests
    {
        [Fact]
        public void OkWithoutAFileWarnsAndStaysThenTheFrameGetsTheChosenBoundaryFile()
        {
            string dir = DialogRunner.TempDir();
            string city = Path.Combine(dir, "city.bna"), park = Path.Combine(dir, "park.bna");
            File.WriteAllText(city, "\"City\",\"1\",2\n-122.02,44.99\n-121.98,45.02\n");
            File.WriteAllText(park, "\"Park\",\"1\",2\n-122.01,45.0\n-121.99,45.01\n");
            List<string> messages = new List<string>();
            string output = DialogRunner.RunCommand<GeographicLayerDlg>(new[] { "geo-layer", city, park }, messages, dlg =>
            {
                DialogRunner.Find<TextBox>(dlg, "textLayerName").Text = "Parks";
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            }, dlg =>
            {
                DialogRunner.Find<ComboBox>(dlg, "comboBoxFileFrom").SelectedIndex = 2;
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            });

            Assert.Equal(new[] { "You must enter a file name before clicking on OK!" }, messages);
            Assert.Equal(new[] { "OK", "layer Parks, file " + park }, output.Trim().Split('\n'));
            Directory.Delete(dir, true);
        }
    }
}
