using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// Job M8: the meter report files are written to the nodes folder and read back by the style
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

        [Fact]
        public void ReportsAreWrittenAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshM8_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir + "/");
                ModelParameters mp = new ModelParameters();
                const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
                typeof(ModelParameters).GetMethod("setopen_data_path", bf).Invoke(mp, new object[] { dir });
                typeof(ModelParameters).GetMethod("WriteReportFiles", bf).Invoke(mp, new object[] { new List<ReportPt>
                    { pt(-97.101, 32.70, -71.5, 1, 1), pt(-97.102, 32.71, -88.5, 3, 2), pt(-97.25, 32.72, -80, 2, 3) } });
                Assert.Equal(2, Directory.GetFiles(dir + "/nodes").Length);

                SGStyleDlg dlg = new SGStyleDlg(dir);
                Assert.Equal(3, (int)typeof(SGStyleDlg).GetField("maxHop", bf).GetValue(dlg));
                Assert.Equal("(-88.5)", ((System.Windows.Forms.Label)typeof(SGStyleDlg).GetField("labMinSig", bf).GetValue(dlg)).Text);
                Assert.Equal("(-71.5)", ((System.Windows.Forms.Label)typeof(SGStyleDlg).GetField("labMaxSig", bf).GetValue(dlg)).Text);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
