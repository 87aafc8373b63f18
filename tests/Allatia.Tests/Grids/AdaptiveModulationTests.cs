using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.Grids
{
    using ALLATIA.Util;
    using DravoRo;

    public class AdaptiveModulationTests
    {
        [Fact]
        public void OkSavesAnEditedRequiredCIToTheTableFile()
        {
            string common = DialogRunner.TempDir();
            string saved = DataPath.CommonDir;
            DataPath.CommonDir = common;
            try
            {
                string dir = Path.Combine(common, "config", "Library Data", "Equipment", "Adaptive Modulation Tables");
                Directory.CreateDirectory(dir);
                List<string> lines = new List<string> { "\"Global Table\",16,16" };
                for (int i = 0; i < 32; i++)
                {
                    lines.Add(i % 16 == 0 ? "Y,\"QPSK\",\"1/2\",1,8,2,0" : "N,\"BPSK\",\"1/2\",1,5,1,0");
                }
                File.WriteAllLines(Path.Combine(dir, "Global Table.amod"), lines);

                AdaptiveModulationDlg dlg = new AdaptiveModulationDlg();
                DialogResult result = DialogRunner.Run(dlg, () =>
                {
                    DataGridView downLink = DialogRunner.Find<DataGridView>(dlg, "dataGridViewDownLink");
                    downLink.Rows[0].Cells["dnRequiredCI"].Value = 9.5;
                    DialogRunner.Find<Button>(dlg, "_btnOK").PerformClick();
                });

                Assert.Equal(DialogResult.OK, result);
                string[] written = File.ReadAllLines(Path.Combine(dir, "Global Table.amod"));
                Assert.Equal("Y,\"QPSK\",\"1/2\",1,9.5,2,0", written[1]);
                Assert.Equal("Y,\"QPSK\",\"1/2\",1,8,2,0", written[17]);
            }
            finally
            {
                DataPath.CommonDir = saved;
            }
        }
    }
}
