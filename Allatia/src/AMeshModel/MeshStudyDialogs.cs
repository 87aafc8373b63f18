using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
    /// <summary>
    /// Auxiliary displays of the mesh study: patches of isolated meters, or sample points for a
    /// hop count and meters per sample.
    /// </summary>
    public class auxilaryStudy : Form
    {
        public auxilaryStudy(MeshStudyForm msf)
        {
            Text = "Auxilary display";
            ClientSize = new Size(300, 110);
            Button patches = new Button { Text = "Show patches", Location = new Point(10, 10), Size = new Size(130, 25) };
            NumericUpDown hops = new NumericUpDown { Location = new Point(150, 45), Size = new Size(60, 20), Minimum = 1, Maximum = 50, Value = 3 };
            NumericUpDown meters = new NumericUpDown { Location = new Point(220, 45), Size = new Size(70, 20), Minimum = 1, Maximum = 100000, Value = 100 };
            Button samples = new Button { Text = "Show sample points", Location = new Point(10, 43), Size = new Size(130, 25) };
            Label l = new Label { Text = "hops / meters per sample", Location = new Point(150, 72), AutoSize = true };
            patches.Click += delegate { msf.ShowPatches(); };
            samples.Click += delegate { msf.ShowSamplePts((int)hops.Value, (int)meters.Value); };
            Controls.AddRange(new Control[] { patches, samples, hops, meters, l });
        }
    }

    /// <summary>
    /// Writes all links of the mesh study to one file, in the format of the link report files.
    /// </summary>
    public class ExportLinks : Form
    {
        public ExportLinks(MeshStudyForm msf)
        {
            Text = "Export all links";
            ClientSize = new Size(320, 80);
            StartPosition = FormStartPosition.CenterParent;
            Label l = new Label { Text = msf.theLinks.Count + " links", Location = new Point(10, 14), AutoSize = true };
            Button export = new Button { Text = "Export to file...", Location = new Point(10, 42), Size = new Size(120, 25) };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(235, 42) };
            export.Click += delegate
            {
                SaveFileDialog sfd = new SaveFileDialog { Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*", FileName = "links.txt" };
                if (sfd.ShowDialog(this) != DialogResult.OK) return;
                List<string> lines = new List<string>();
                foreach (PtLink x in msf.theLinks)
                {
                    lines.Add(new ReportLink(x.pt1, x.pt2, x.pt2.hops, x.pt1.getTxIndex(), x.pt2.RSSI, x.pt1.getMeterIndex().ToString()).ToReportString(msf.model));
                }
                File.WriteAllLines(sfd.FileName, lines.ToArray());
                l.Text = lines.Count + " links written to " + sfd.FileName;
            };
            Controls.AddRange(new Control[] { l, export, close });
            CancelButton = close;
        }
    }

    /// <summary>
    /// A list of style entries; the selected one is edited in a FieldEditDlg.
    /// </summary>
    public class ListFieldEditDlg<T> : Form
    {
        protected List<T> items;
        ListBox list = new ListBox();

        public ListFieldEditDlg(string title, List<T> items)
        {
            this.items = items;
            Text = title;
            ClientSize = new Size(360, 300);
            StartPosition = FormStartPosition.CenterParent;
            list.Location = new Point(8, 8);
            list.Size = new Size(344, 250);
            list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button edit = new Button { Text = "Edit...", Location = new Point(8, 266), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(196, 266), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(277, 266), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            edit.Click += delegate { editSelected(); };
            list.DoubleClick += delegate { editSelected(); };
            Controls.AddRange(new Control[] { list, edit, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            fill();
        }

        void fill()
        {
            int sel = list.SelectedIndex;
            list.Items.Clear();
            for (int i = 0; i < items.Count; i++) list.Items.Add(i + ": " + items[i]);
            if (sel >= 0 && sel < list.Items.Count) list.SelectedIndex = sel;
        }

        void editSelected()
        {
            if (list.SelectedIndex < 0) return;
            if (new FieldEditDlg(Text, items[list.SelectedIndex]).ShowDialog(this) == DialogResult.OK) fill();
        }
    }

    public class MifSymbolSelection : ListFieldEditDlg<MifSymbol>
    {
        public MifSymbolSelection(List<MifSymbol> symbols) : base("MIF Symbols", symbols) { }
    }

    public class MeterTypeSymbols : ListFieldEditDlg<MeterTypeSymbol>
    {
        public List<MeterTypeSymbol> mtSymbols { get { return items; } }

        public MeterTypeSymbols(List<MeterTypeSymbol> symbols) : base("Meter Type Symbols", symbols) { }
    }

    /// <summary>
    /// Shows a repeater candidates file, one candidate a line numbered from firstRepeater, and
    /// lets the user veto candidates; known bad candidates are marked.
    /// </summary>
    public class EditRepeaterCandidatesFileDlg : Form
    {
        public EditRepeaterCandidatesFileDlg(string file, List<int> vetoList, int firstRepeater, List<int> badRepeaters)
        {
            Text = "Repeater candidates: " + file;
            ClientSize = new Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            DataGridView grid = new DataGridView { Location = new Point(8, 8), Size = new Size(584, 350), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Index", ReadOnly = true, Width = 60 });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Veto", Width = 45 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Bad", ReadOnly = true, Width = 40 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Candidate", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                int id = firstRepeater + i;
                grid.Rows.Add(id, vetoList.Contains(id), badRepeaters.Contains(id) ? "bad" : "", lines[i]);
            }
            Button ok = new Button { Text = "OK", Location = new Point(436, 367), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(517, 367), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            ok.Click += delegate
            {
                grid.EndEdit();
                foreach (DataGridViewRow r in grid.Rows)
                {
                    int id = (int)r.Cells[0].Value;
                    bool veto = r.Cells[1].Value is bool && (bool)r.Cells[1].Value;
                    if (veto && !vetoList.Contains(id)) vetoList.Add(id);
                    if (!veto) vetoList.Remove(id);
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { grid, ok, cancel });
            CancelButton = cancel;
        }
    }
}
