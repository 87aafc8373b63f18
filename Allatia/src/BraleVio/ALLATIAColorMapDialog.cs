using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ALLATIA.Controls.ColorMapping;
using ALLATIA.Core.ALLATIAColor;

namespace BraleVio
{
    /// <summary>
    /// Edits a colour map as ColorDialogSettings describe it: for a Range map the level control
    /// lays out the levels between min and max; each row holds a level's value, colour (click to
    /// change) and description, plus a Show check for CheckedStudyDiscrete maps (kept as the
    /// annotated description "show"). The caller's map is changed, in place, only on OK.
    /// </summary>
    public class ALLATIAColorMapDialog : Form
    {
        private ALLATIAColorMap _ColorMap;
        private ALLATIAColorMap _CallersColorMap;
        private ColorDialogSettings _Settings;
        private LevelControl _LevelControl;
        private DataGridView _Grid;

        public ALLATIAColorMapDialog(ALLATIAColorMap colorMap, ColorDialogSettings settings)
        {
            _ColorMap = colorMap;
            _CallersColorMap = colorMap;
            _Settings = settings;
            InitializeComponent();
            if (!String.IsNullOrEmpty(settings.caption))
                Text = settings.caption;

            LevelSetter setter = new LevelSetter();
            setter.MaxNumberOfLevels = settings.maxNumberLevels;
            setter.NumberOfLevels = Math.Max(1, colorMap.Count());
            setter.Min = settings.min;
            setter.Max = settings.max;
            setter.DecimalPlaces = settings.decimalPrecision;
            setter.UnitsScalingFactor = settings.scalingFactor;
            _LevelControl.Setter = setter;
            _LevelControl.UnitsDescription = settings.units;
            _LevelControl.Visible = settings.levelControlVisible && settings.dialogType == ColorDialogTypes.Range;
            _Grid.Columns[0].Visible = settings.valueLabelVisible;
            _Grid.Columns[3].Visible = settings.dialogType == ColorDialogTypes.CheckedStudyDiscrete;
            setter.LevelsChanged += (s, e) => ValuesToGrid(setter.Values);
            MapToGrid();
        }

        /// <summary>
        /// Lays the levels out between the settings' min and max.
        /// </summary>
        public void SetLevels()
        {
            _LevelControl.Setter.SetLevels();
        }

        public ALLATIAColorMap getColorMap()
        {
            return _CallersColorMap;
        }

        private void MapToGrid()
        {
            _Grid.Rows.Clear();
            for (int i = 0; i < _ColorMap.Count(); i++)
            {
                ALLATIAColorMapEntry entry = _ColorMap.get(i);
                int row = _Grid.Rows.Add((entry.Value * _Settings.scalingFactor).ToString("F" + _Settings.decimalPrecision),
                    "", _ColorMap.getDescription(i), _ColorMap.getAnnoatedDescription(i) == "show");
                _Grid.Rows[row].Cells[1].Style.BackColor = entry.Color;
            }
        }

        private void ValuesToGrid(double[] values)
        {
            ALLATIAColorMap map = new ALLATIAColorMap();
            for (int i = 0; i < values.Length; i++)
            {
                ALLATIAColorMapEntry entry = new ALLATIAColorMapEntry();
                entry.Value = values[i];
                if (i < _ColorMap.Count())
                    entry.Color = _ColorMap.get(i).Color;
                map.add(entry);
            }
            if (values.Length > _ColorMap.Count())
                map.ResetColors(_ColorMap.Count(), values.Length - 1);
            _ColorMap = map;
            MapToGrid();
        }

        private void _Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 1)
                return;
            DataGridViewCell cell = _Grid.Rows[e.RowIndex].Cells[1];
            ColorDialog dlg = new ColorDialog();
            dlg.Color = cell.Style.BackColor;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                cell.Style.BackColor = dlg.Color;
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            double[] values = new double[_Grid.Rows.Count];
            string[] descriptions = new string[_Grid.Rows.Count];
            string[] shown = new string[_Grid.Rows.Count];
            for (int i = 0; i < _Grid.Rows.Count; i++)
            {
                DataGridViewRow row = _Grid.Rows[i];
                if (!double.TryParse(Convert.ToString(row.Cells[0].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out values[i]))
                {
                    MessageBox.Show("Row " + (i + 1) + " has no valid value.", Text);
                    return;
                }
                descriptions[i] = Convert.ToString(row.Cells[2].Value);
                shown[i] = (bool)row.Cells[3].Value ? "show" : "";
            }
            ALLATIAColorMapEntry[] entries = new ALLATIAColorMapEntry[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                entries[i] = i < _ColorMap.Count() ? _ColorMap.get(i) : new ALLATIAColorMapEntry();
                entries[i].Value = values[i] / _Settings.scalingFactor;
                entries[i].Color = _Grid.Rows[i].Cells[1].Style.BackColor;
            }
            _CallersColorMap.ColorMapEntry = entries;
            _CallersColorMap.setDescriptions(new System.Collections.Generic.List<string>(descriptions));
            if (_Settings.dialogType == ColorDialogTypes.CheckedStudyDiscrete)
                _CallersColorMap.setAnnoatedDescriptions(new System.Collections.Generic.List<string>(shown));
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this._LevelControl = new LevelControl();
            this._Grid = new DataGridView();
            Button ok = new Button();
            Button cancel = new Button();
            this.SuspendLayout();
            this._LevelControl.Location = new Point(12, 12);
            this._Grid.Location = new Point(12, 12 + this._LevelControl.Height);
            this._Grid.Size = new Size(420, 260);
            this._Grid.AllowUserToAddRows = false;
            this._Grid.RowHeadersVisible = false;
            this._Grid.Columns.Add("value", "Value");
            this._Grid.Columns.Add("color", "Color");
            this._Grid.Columns.Add("description", "Description");
            this._Grid.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "Show" });
            this._Grid.Columns[1].ReadOnly = true;
            this._Grid.CellClick += new DataGridViewCellEventHandler(this._Grid_CellClick);
            ok.Text = "OK";
            ok.Location = new Point(276, this._Grid.Bottom + 8);
            ok.Click += new EventHandler(this._btnOK_Click);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(357, this._Grid.Bottom + 8);
            this.Controls.AddRange(new Control[] { this._LevelControl, this._Grid, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.ClientSize = new Size(444, ok.Bottom + 10);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Color Map";
            this.ResumeLayout(false);
        }
    }
}
