using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Allatia.Tests.Grids;
using BraleVio.Network_Design_Analysis.Traffic;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The traffic definitions grid, hosted by the frame's stand-in (traffic-definitions) on a
    /// definitions file: a row for each service in use, filled from its definition; on OK the file gets the
    /// definitions back.
    /// </summary>
    public class TrafficDefinitionsDataGridTests
    {
        [Fact]
        public void ShowsTheServicesInUseAndWritesTheDefinitionsBack()
        {
            string file = DefinitionsFile();
            string[] rows = null;
            string output = DialogRunner.RunCommand<Form>(new[] { "traffic-definitions", "use", file, "Video", "Voice" }, null, dlg =>
            {
                TrafficDefinitionsDataGrid grid = dlg.Controls.OfType<TrafficDefinitionsDataGrid>().Single();
                rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
                dlg.Controls.OfType<Button>().Single().PerformClick();
            });

            Assert.Equal(new[] { "Video AM 512 64 80", "Voice UM 12.2 12.2 50" }, rows);
            Assert.Equal("OK, in use: Video, Voice", output.Trim());
            Assert.Contains("servicename=\"Video\" downlinkdatarate=\"512\"", File.ReadAllText(file));
        }

        [Fact]
        public void EditedNamesAreCheckedForDuplicatesWhenTheRowIsLeftAndWrittenBack()
        {
            string file = DefinitionsFile();
            List<string> messages = new List<string>();
            string output = DialogRunner.RunCommand<Form>(new[] { "traffic-definitions", "edit", file }, messages, dlg =>
            {
                TrafficDefinitionsDataGrid grid = dlg.Controls.OfType<TrafficDefinitionsDataGrid>().Single();
                grid.CurrentCell = grid.Rows[1].Cells[0];
                grid.Rows[1].Cells[0].Value = "Voice";
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.Rows[1].Cells[0].Value = "Video HD";
                grid.CurrentCell = grid.Rows[0].Cells[0];
                dlg.Controls.OfType<Button>().Single().PerformClick();
            });

            Assert.Equal(new[] { "This Service Name is already being used.  Please use a different name." }, messages);
            Assert.StartsWith("OK", output);
            Assert.Contains("servicename=\"Video HD\" downlinkdatarate=\"512\"", File.ReadAllText(file));
        }

        [Fact]
        public void TextThatIsNoNumberInARateTakesTheDefaultWhenTheRowIsLeft()
        {
            string file = DefinitionsFile();
            Exception error = null;
            string output = DialogRunner.RunCommand<Form>(new[] { "traffic-definitions", "edit", file }, null, dlg =>
            {
                TrafficDefinitionsDataGrid grid = dlg.Controls.OfType<TrafficDefinitionsDataGrid>().Single();
                grid.CurrentCell = grid.Rows[0].Cells[2];
                grid.Rows[0].Cells[2].Value = "fast";
                try
                {
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                dlg.Controls.OfType<Button>().Single().PerformClick();
            });

            Assert.Null(error);
            Assert.StartsWith("OK", output);
            Assert.Contains("servicename=\"Voice\" downlinkdatarate=\"0\" uplinkdatarate=\"12.2\"", File.ReadAllText(file));
        }

        static string DefinitionsFile()
        {
            string file = Path.Combine(DialogRunner.TempDir(), "traffic.xml");
            File.WriteAllText(file, "<TrafficDefinitions>"
                + "<PsTrafficDefinitionsInfo servicename=\"Voice\" downlinkdatarate=\"12.2\" uplinkdatarate=\"12.2\" activitypercent=\"50\" serviceflow=\"UM\" />"
                + "<PsTrafficDefinitionsInfo servicename=\"Video\" downlinkdatarate=\"512\" uplinkdatarate=\"64\" activitypercent=\"80\" serviceflow=\"AM\" />"
                + "</TrafficDefinitions>");
            return file;
        }
    }
}
