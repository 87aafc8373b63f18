using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.Grids
{
    using SyleRa;

    public class RFEquipmentTests
    {
        /// <summary>The equipment dialog on a transmitter list holding TX-100 and empty other lists.</summary>
        static RFEquipmentDlg Dialog(out string tx)
        {
            string dir = DialogRunner.TempDir();
            tx = Path.Combine(dir, "tx.lst");
            File.WriteAllLines(tx, new[] { "'TX-100','A',40,10,0" });
            foreach (string name in new[] { "rx.lst", "mobile.lst", "antenna.lst" })
            {
                File.WriteAllText(Path.Combine(dir, name), "");
            }
            RFEquipmentDlg dlg = new RFEquipmentDlg();
            dlg.TransmitterFile = tx;
            dlg.ReceiverFile = Path.Combine(dir, "rx.lst");
            dlg.MobileFile = Path.Combine(dir, "mobile.lst");
            dlg.AntennaFile = Path.Combine(dir, "antenna.lst");
            return dlg;
        }

        /// <summary>Types the text into the cell as the user would: the cell made current, then its editor.</summary>
        static void TypeInto(DataGridView grid, int row, int col, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[col];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        /// <summary>Save, with the focus on it as after a click, then the dialog closed.</summary>
        static void SaveAndClose(RFEquipmentDlg dlg)
        {
            Button save = DialogRunner.Find<Button>(dlg, "m_BtnSave");
            save.Focus();
            save.PerformClick();
            dlg.Close();
        }

        [Fact]
        public void AnAddedTransmitterIsSavedToTheTransmitterList()
        {
            string tx;
            RFEquipmentDlg dlg = Dialog(out tx);
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                DialogRunner.Run(dlg, () =>
                {
                    TabbedGridDataControl tabs = DialogRunner.Find<TabbedGridDataControl>(dlg, "m_TabbedGridControl");
                    tabs.SetCurTab(0);
                    tabs.AddNewRow(new object[] { "TX-200", "B", 43.5, 13, 7 });
                    DialogRunner.Find<Button>(dlg, "m_BtnSave").PerformClick();
                    dlg.Close();
                });
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            // Saved under a comma-decimal culture: the comma separates the fields, so the decimal point stays a point.
            Assert.Equal(new[] { "'TX-100','A',40,10,0", "'TX-200','B',43.5,13,7" }, File.ReadAllLines(tx));
        }

        [Fact]
        public void AnEditedAndATypedTransmitterAreSaved()
        {
            string tx;
            RFEquipmentDlg dlg = Dialog(out tx);

            DialogRunner.Run(dlg, () =>
            {
                DataGridView grid = DialogRunner.Find<DataGridView>(dlg, "dataGridTransmitters");
                grid.Focus();
                int row = 0;
                foreach (string[] texts in new[] { new[] { null, null, "45" }, new[] { "TX-200", "B", "43.5", "13", "7" } })
                {
                    for (int col = 0; col < texts.Length; col++)
                    {
                        if (texts[col] != null)
                        {
                            TypeInto(grid, row, col, texts[col]);
                        }
                    }
                    row = grid.NewRowIndex;
                }
                SaveAndClose(dlg);
            });

            Assert.Equal(new[] { "'TX-100','A',45,10,0", "'TX-200','B',43.5,13,7" }, File.ReadAllLines(tx));
        }

        [Fact]
        public void DirectoryBrowseRowsOnAnEmptyAntennaTabAreSavedAsTyped()
        {
            string tx;
            RFEquipmentDlg dlg = Dialog(out tx);
            string patterns = DialogRunner.TempDir();
            File.WriteAllText(Path.Combine(patterns, "a.pat"), "");
            File.WriteAllText(Path.Combine(patterns, "b.pat"), "");

            DialogRunner.Run(dlg, () =>
            {
                TabbedGridDataControl tabs = DialogRunner.Find<TabbedGridDataControl>(dlg, "m_TabbedGridControl");
                DataGridView grid = DialogRunner.Find<DataGridView>(dlg, "dataGridAntenna");
                tabs.SetCurTab(3);
                grid.Focus();
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(true);
                // The folder dialog opens on the pattern folder and is accepted as the user would.
                ((FolderBrowserDialog)typeof(RFEquipmentDlg).GetField("m_DlgFolderBrowse", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).SelectedPath = patterns;
                Timer accept = new Timer();
                accept.Interval = 200;
                accept.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form != dlg && form.AcceptButton != null)
                        {
                            accept.Stop();
                            form.AcceptButton.PerformClick();
                            return;
                        }
                    }
                };
                accept.Start();
                Button browse = DialogRunner.Find<Button>(dlg, "m_BtnBrowseForDir");
                browse.Focus();
                browse.PerformClick();
                for (int row = 0; row < 2; row++)
                {
                    for (int col = 2; col < 4; col++)
                    {
                        TypeInto(grid, row, col, col + "" + row);
                    }
                }
                SaveAndClose(dlg);
            });

            Assert.Equal(new[] { "'','" + Path.Combine(patterns, "a.pat") + "',20,30", "'','" + Path.Combine(patterns, "b.pat") + "',21,31" },
                File.ReadAllLines(Path.Combine(Path.GetDirectoryName(tx), "antenna.lst")));
        }
    }
}
