using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using allatia.hybridDriver.tests;
using allatia.mxxHeader;
using Xunit;

namespace Allatia.Tests.Hybrid
{
    [Collection("AreaStudyDefs")]
    public class HybridDriverTests
    {
        [Fact]
        public void BestSignalOfTwoStudies()
        {
            string dir = MxxFiles.NewDir();
            string a = MxxFiles.Write(dir, "a.mxx", "SiteA", c => c == 14 ? (double?)null : -60 - c);
            string b = MxxFiles.Write(dir, "b.mxx", "SiteB", c => -74 + c);
            string output = Path.Combine(dir, "out.mxx");

            Assert.Equal(0, MainWrapper.proxyMain(new[] { dir, "10", output, a, b }));

            var h = new MxxHeader(output);
            Assert.Equal(10, h.AreaStudyDefId);
            Assert.Equal(new[] { "SiteA", "SiteB" }, h.Transmitters.Select(t => t.TxName));
            var cells = h.getMxxValueDecodedOutGrid();
            // cell 0: A -60 beats B -74; cell 14: only B, -60
            Assert.Equal(1, cells[0].t1);
            Assert.Equal(-60, cells[0].v1, 1);
            Assert.Equal(2, cells[0].t2);
            Assert.Equal(-74, cells[0].v2, 1);
            Assert.Equal(2, cells[14].t1);
            Assert.Equal(-60, cells[14].v1, 1);
            Assert.Equal(0, cells[14].t2);
        }

        [Theory]
        [InlineData("missing", "Missing mxxInFileNames[1]")]
        [InlineData("one", "mxxInFileNames.Length bad: 1")]
        [InlineData("usage", "Bad command line args")]
        public void RefusesBadCommandLines(string bad, string message)
        {
            string dir = MxxFiles.NewDir();
            string a = MxxFiles.Write(dir, "a.mxx", "SiteA", c => -60);
            string output = Path.Combine(dir, "out.mxx");
            string[] args = bad == "missing" ? new[] { dir, "10", output, a, Path.Combine(dir, "none.mxx") }
                : bad == "one" ? new[] { dir, "10", output, a }
                : new[] { dir, "10", output };

            var e = Assert.Throws<ArgumentException>(() => MainWrapper.proxyMain(args));
            Assert.Contains(message, e.Message);
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void ViewerOpensWithoutArguments()
        {
            Task<int> run = Task.Run(() => MainWrapper.proxyMain(new string[0]));
            Form viewer = null;
            for (int i = 0; i < 100 && viewer == null; i++)
            {
                Thread.Sleep(100);
                viewer = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Mxx Viewer");
            }
            Assert.NotNull(viewer);
            viewer.BeginInvoke(new Action(viewer.Close));
            Assert.True(run.Wait(10000));
            Assert.Equal(0, run.Result);
        }
    }
}
