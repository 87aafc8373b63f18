using System;
using System.Windows.Forms;

namespace DataGridViewNumericUpDownElements
{
    /// <summary>
    /// A grid column whose cells are edited with a NumericUpDown spinner.
    /// </summary>
    public class DataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        public DataGridViewNumericUpDownColumn() : base(new DataGridViewNumericUpDownCell())
        {
        }

        private DataGridViewNumericUpDownCell NumericTemplate
        {
            get { return (DataGridViewNumericUpDownCell)this.CellTemplate; }
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if (value != null && !(value is DataGridViewNumericUpDownCell))
                {
                    throw new InvalidCastException("The cell template must be a DataGridViewNumericUpDownCell.");
                }
                base.CellTemplate = value;
            }
        }

        public int DecimalPlaces
        {
            get { return NumericTemplate.DecimalPlaces; }
            set { NumericTemplate.DecimalPlaces = value; }
        }

        public decimal Increment
        {
            get { return NumericTemplate.Increment; }
            set { NumericTemplate.Increment = value; }
        }

        public decimal Minimum
        {
            get { return NumericTemplate.Minimum; }
            set { NumericTemplate.Minimum = value; }
        }

        public decimal Maximum
        {
            get { return NumericTemplate.Maximum; }
            set { NumericTemplate.Maximum = value; }
        }
    }

    /// <summary>
    /// A text cell that is edited with a NumericUpDown limited to Minimum..Maximum.
    /// </summary>
    public class DataGridViewNumericUpDownCell : DataGridViewTextBoxCell
    {
        private int m_DecimalPlaces = 0;
        private decimal m_Increment = 1;
        private decimal m_Minimum = 0;
        private decimal m_Maximum = 100;

        public int DecimalPlaces { get { return m_DecimalPlaces; } set { m_DecimalPlaces = value; } }
        public decimal Increment { get { return m_Increment; } set { m_Increment = value; } }
        public decimal Minimum { get { return m_Minimum; } set { m_Minimum = value; } }
        public decimal Maximum { get { return m_Maximum; } set { m_Maximum = value; } }

        public override Type EditType
        {
            get { return typeof(DataGridViewNumericUpDownEditingControl); }
        }

        public override object Clone()
        {
            DataGridViewNumericUpDownCell cell = (DataGridViewNumericUpDownCell)base.Clone();
            cell.DecimalPlaces = m_DecimalPlaces;
            cell.Increment = m_Increment;
            cell.Minimum = m_Minimum;
            cell.Maximum = m_Maximum;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            NumericUpDown control = DataGridView.EditingControl as NumericUpDown;
            if (control == null)
            {
                return;
            }
            control.DecimalPlaces = m_DecimalPlaces;
            control.Increment = m_Increment;
            control.Minimum = m_Minimum;
            control.Maximum = m_Maximum;
            decimal value;
            if (!decimal.TryParse(Convert.ToString(initialFormattedValue), out value))
            {
                value = m_Minimum;
            }
            control.Value = Math.Max(m_Minimum, Math.Min(m_Maximum, value));
        }
    }

    /// <summary>
    /// The spinner shown while a DataGridViewNumericUpDownCell is edited.
    /// </summary>
    public class DataGridViewNumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
            set { decimal v; if (decimal.TryParse(Convert.ToString(value), out v)) { Value = v; } }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Value.ToString("F" + DecimalPlaces);
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                Select(0, Text.Length);
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditingControlValueChanged = true;
            if (EditingControlDataGridView != null)
            {
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }
    }
}
