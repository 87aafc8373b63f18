using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.SmartGrid;
using Allatia.Tests.Grids;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The meter report files are written to the nodes folder and read back by the style
    /// dialog, which takes the hop count and signal range from them.
    /// </summary>
    public class TopologyReportsTests
    {
        static ReportPt pt(double lon, double lat, double signal, int hops, int index)
        {
            ReportPt rp = new ReportPt(index);
            rp.longitude = lon;
            rp.latitude = lat;
            rp.worstSignal = signal;
            rp.hops = hops;
            rp.meterID = "M" + index;
            return rp;
        }

        /// <summary>Writes the report files of three meters (hops 1 to 3) into dir.</summary>
        static void writeReports(string dir)
        {
            ALLATIA.Util.DataPath.SetProjectDir(dir + "/");
            ModelParameters mp = new ModelParameters();
            const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(ModelParameters).GetMethod("setopen_data_path", bf).Invoke(mp, new object[] { dir });
            typeof(ModelParameters).GetMethod("WriteReportFiles", bf).Invoke(mp, new object[] { new List<ReportPt>
                { pt(-97.101, 32.70, -71.5, 1, 1), pt(-97.102, 32.71, -88.5, 3, 2), pt(-97.25, 32.72, -80, 2, 3) } });
        }

        [Fact]
        public void StyleDialogKeepsTheMeterStyleAndItsHopColours()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshTopology_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                writeReports(dir);
                StyleInfoPair saved;
                StyleInfoPair.LoadAction(dir + "/none.xml", out saved);
                saved.nodeStyle.filter_by_hop = true;
                saved.nodeStyle.displayedHopStates = new List<int> { 1, 2 };
                saved.nodeStyle.colorby_HOP_RSSI_ROUTER = 1;
                saved.nodeStyle.hop_colormap = new ALLATIAColorMap();
                foreach (Color c in new[] { Color.Red, Color.Lime, Color.Blue })
                    saved.nodeStyle.hop_colormap.add(new ALLATIAColorMapEntry { Color = c });
                StyleInfoPair.SaveAction(dir + "/styledlg.xml", saved);

                // Opened for links, the dialog switches to the links tab on load; the meter style
                // is kept when saved.
                SGStyleDlg links = new SGStyleDlg(dir, false);
                DialogRunner.Run(links, () => DialogRunner.Find<Button>(links, "saveButton").PerformClick());
                StyleInfoPair reopened;
                StyleInfoPair.LoadAction(dir + "/styledlg.xml", out reopened);
                Assert.True(reopened.nodeStyle.filter_by_hop);
                Assert.Equal(new[] { 1, 2 }, reopened.nodeStyle.displayedHopStates.ToArray());

                // The hop list has four rows (0..3) for three colours: only the added fourth
                // colour is set, the user's three stay.
                SGStyleDlg meters = new SGStyleDlg(dir);
                DialogRunner.Run(meters, () =>
                {
                    Timer ok = new Timer { Interval = 100 };
                    ok.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms)
                            if (f is global::BraleVio.ALLATIAColorMapDialog && f.Visible)
                            {
                                ok.Stop();
                                ((Button)f.AcceptButton).PerformClick();
                                break;
                            }
                    };
                    ok.Start();
                    DialogRunner.Find<Button>(meters, "butNodeColorMapEdit").PerformClick();
                    DialogRunner.Find<Button>(meters, "saveButton").PerformClick();
                });
                StyleInfoPair.LoadAction(dir + "/styledlg.xml", out reopened);
                Assert.Equal(4, reopened.nodeStyle.hop_colormap.Count());
                Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb() },
                    new[] { 0, 1, 2 }.Select(i => reopened.nodeStyle.hop_colormap.get(i).Color.ToArgb()).ToArray());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ReportsAreWrittenAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshTopology_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                writeReports(dir);
                Assert.Equal(2, Directory.GetFiles(dir + "/nodes").Length);

                SGStyleDlg dlg = new SGStyleDlg(dir);
                const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
                Assert.Equal(3, (int)typeof(SGStyleDlg).GetField("maxHop", bf).GetValue(dlg));
                Assert.Equal("(-88.5)", ((System.Windows.Forms.Label)typeof(SGStyleDlg).GetField("labMinSig", bf).GetValue(dlg)).Text);
                Assert.Equal("(-71.5)", ((System.Windows.Forms.Label)typeof(SGStyleDlg).GetField("labMaxSig", bf).GetValue(dlg)).Text);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>A meter without an RSSI of its own (NaN or the no-result value) keeps its
        /// worst signal in its report point.</summary>
        [Fact]
        public void ReportPointKeepsTheWorstSignalOfAMeterWithoutRSSI()
        {
            var p = new PtResult { WorstSignal = -80 };
            Assert.Equal(-80, new ReportPt(p).worstSignal);
            typeof(PtResult).GetMethod("SetRSSI", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p, new object[] { double.NaN });
            Assert.Equal(-80, new ReportPt(p).worstSignal);
        }
    }
}
