using System.IO;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The link budget calculator on a state file of five area types: the results
    /// computed from the file's inputs, an edit recomputed and written back, a non-number refused,
    /// a shared static value recomputing every area type.
    /// </summary>
    public class LinkBudgetCalculatorTests
    {
        /// <summary>The calculator opened on the state file, the row's cell of the first area type edited, then closed (which saves it).</summary>
        static void EditFirstAreaType(string file, int row, string text)
        {
            LinkBudgetCalculator dlg = new LinkBudgetCalculator();
            dlg.load(file);
            DialogRunner.Run(dlg, () =>
            {
                DataGridView grid = DialogRunner.Find<DataGridView>(dlg, "dataGridView1");
                grid.CurrentCell = grid[1, row];
                grid.BeginEdit(true);
                grid.EditingControl.Text = text;
                grid.EndEdit();
                dlg.Close();
            });
        }

        [Fact]
        public void ResultsAreComputedFromTheFileAndAnEditRewritesIt()
        {
            string file = Path.Combine(DialogRunner.TempDir(), "lbc.state");
            File.WriteAllLines(file, new[]
            {
                "CHIP_RATE:3.84", "BASE_HEIGHT:30", "MOBILE_HEIGHT:1.5", "FREQUENCY:1900", "# A:0.1000",
                "# The instance variables:",
                "AREA_TYPE: ~Dense Urban~, ~Urban~, ~Suburban~, ~Rural~, ~Open~",
                "SERVICE_DATA_RATE:12.2,12.2,64,144,384", "# SS_PROCESSING_GAIN:1,1,1,1,1",
                "MOBILE_TX_POWER:21,21,21,21,21", "MOBILE_ANTENNA_GAIN:0,0,0,0,0", "# MOBILE_ERPI:1,1,1,1,1",
                "BASE_RX_ANTENNA_GAIN:18,18,18,18,18", "BASE_RX_LINE_LOSS:2,2,2,2,2", "NOISE_FIGURE:5,5,5,5,5",
                "# THERMAL_NOISE:1,1,1,1,1", "NOISE_RISE:3,3,3,3,3", "FREQ_RE_USE_FACTOR:0.65,0.65,0.65,0.65,0.65",
                "REQUIRED_EB:5,5,4,3,2", "ACTIVITY_FACTOR:0.5,0.5,1,1,1", "IMPERFECT_APC_FACTOR:1,1,1,1,1",
                "DIVERSITY_GAIN:3,3,3,3,3", "# REQUIRED_SIGNAL:1,1,1,1,1", "FADE_MARGIN:7,6,5,4,3",
                "BUILDING_PENETRATION_LOSS:20,15,10,5,0", "# MAXIMUM_PATH_LOSS:1,1,1,1,1", "# CELL_RANGE:1,1,1,1,1",
            });
            LinkBudgetCalculator dlg = new LinkBudgetCalculator();
            dlg.load(file);
            bool abcAccepted = true;

            DialogRunner.Run(dlg, () =>
            {
                DataGridView grid = DialogRunner.Find<DataGridView>(dlg, "dataGridView1");
                // Mobile TX power of the first area type, then a base antenna gain typed as text.
                grid.CurrentCell = grid[1, 2];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "23";
                grid.CurrentCell = grid[2, 5];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "abc";
                abcAccepted = grid.EndEdit();
                grid.CancelEdit();
                dlg.Close();
            });

            Assert.False(abcAccepted);
            string[] lines = File.ReadAllLines(file);
            Assert.Contains("BASE_RX_ANTENNA_GAIN:18,18,18,18,18", lines);
            Assert.Contains("# MOBILE_ERPI:39.0000,37.0000,37.0000,37.0000,37.0000", lines);
            Assert.Contains("# MAXIMUM_PATH_LOSS:136.2758,140.2758,137.0673,140.5455,143.2858", lines);
            Assert.Contains("# CELL_RANGE:0.9525,1.2371,1.0030,1.2591,1.5061", lines);
        }

        [Fact]
        public void AStaticValueEditRecomputesEveryAreaType()
        {
            string file = Path.Combine(DialogRunner.TempDir(), "lbc.state");
            // No file yet: every input is seeded at 1, and each column's range is 135.8195 km; at a 30 m base it is 1987.6848 km.
            // The base height (row 21), shared by all five area types, raised to 30 m.
            EditFirstAreaType(file, 21, "30");

            Assert.Contains("# CELL_RANGE:1987.6848,1987.6848,1987.6848,1987.6848,1987.6848", File.ReadAllLines(file));
        }

        [Fact]
        public void StateSavedInACommaCultureReadsBackTheSame()
        {
            string file = Path.Combine(DialogRunner.TempDir(), "lbc.state");
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The fade margin (row 16) of the first area type.
                EditFirstAreaType(file, 16, "1.5");
                // Opened again, it reads the state as saved and saves it once more.
                LinkBudgetCalculator dlg = new LinkBudgetCalculator();
                dlg.load(file);
                DialogRunner.Run(dlg, () => dlg.Close());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            string[] lines = File.ReadAllLines(file);
            Assert.Contains("FADE_MARGIN:1.5, 1.0000, 1.0000, 1.0000, 1.0000", lines);
            Assert.Contains("# MAXIMUM_PATH_LOSS:141.5000,142.0000,142.0000,142.0000,142.0000", lines);
        }
    }
}
