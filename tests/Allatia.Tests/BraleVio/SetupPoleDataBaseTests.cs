using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.Databases;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The pole database set-up as S3 opens it on a pole file, and the statistics of its poles.
    /// </summary>
    public class SetupPoleDataBaseTests
    {
        [Fact]
        public void PoleFileIsCountedWithoutRepeatsItsHullAreaShownAndTheFrameGetsTheFileNamedOnOk()
        {
            string dir = DialogRunner.TempDir();
            string file = Path.Combine(dir, "poles.csv"), other = Path.Combine(dir, "other.csv");
            File.WriteAllText(file, "ALLATIA ASCII towers/utility poles file v1.00\n"
                + "-122.0, 45.0, 12.00, 10.00, P1, 100.00\n-121.99, 45.0, 12.00, 10.00, P2, 100.00\n"
                + "-122.0, 45.01, 12.00, 10.00, P3, 100.00\n-122.0, 45.0, 15.00, 11.00, P1, 50.00\n");
            string shown = null, numPoles = null, area = null;
            List<string> messages = new List<string>();
            string output = DialogRunner.RunCommand<SetupPoleDataBase>(new[] { "pole-db", file }, messages, dlg =>
            {
                shown = DialogRunner.Find<TextBox>(dlg, "textBox1").Text;
                DialogRunner.Find<Button>(dlg, "buttonLoadPoleDatabase").PerformClick();
                DialogRunner.Find<Button>(dlg, "buttonShowStats").PerformClick();
                PoleFileStatisticsDlg stats = Application.OpenForms.OfType<PoleFileStatisticsDlg>().Single();
                numPoles = DialogRunner.Find<Label>(stats, "labelNumPoles").Text;
                area = DialogRunner.Find<Label>(stats, "labelAreaOfPoles").Text;
                stats.Close();
                DialogRunner.Find<TextBox>(dlg, "textPoleDB").Text = "";
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            }, dlg =>
            {
                DialogRunner.Find<TextBox>(dlg, "textPoleDB").Text = other;
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            });

            Assert.Equal("Number of Poles in DB File: 3", shown);
            Assert.Equal("3", numPoles);
            Assert.Equal(0.437, double.Parse(area), 3);
            Assert.Equal(new[] { "Number of Poles in DB File read in: 3", "Pole database filename is blank.  You need to specify a filename!" }, messages);
            Assert.Equal(new[] { "OK", "pole database " + other + ", boundary , streets " }, output.TrimEnd('\n').Split('\n'));
            Directory.Delete(dir, true);
        }
    }
}
