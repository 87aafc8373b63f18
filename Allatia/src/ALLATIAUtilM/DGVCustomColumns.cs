using System;
using System.Windows.Forms;

namespace ALLATIAUtilM
{
    /// <summary>
    /// Text column whose cells show the property named DescriptionProperty of their value object.
    /// </summary>
    public class DGVCustomTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DGVCustomTextBoxColumn()
        {
            CellTemplate = new DGVCustomTextBoxCell();
            ReadOnly = true;
        }

        public string DescriptionProperty { get; set; }
    }

    public class DGVCustomTextBoxCell : DataGridViewTextBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            DGVCustomTextBoxColumn column = OwningColumn as DGVCustomTextBoxColumn;
            if (value != null && column != null && !String.IsNullOrEmpty(column.DescriptionProperty))
            {
                var property = value.GetType().GetProperty(column.DescriptionProperty);
                if (property != null)
                    return Convert.ToString(property.GetValue(value, null));
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
    }

    /// <summary>
    /// Combo box column whose cells hold objects (ValueMember "This") rather than strings.
    /// </summary>
    public class DGVCustomComboBoxColumn : DataGridViewComboBoxColumn
    {
        public DGVCustomComboBoxColumn()
        {
            CellTemplate = new DGVCustomComboBoxCell();
        }
    }

    public class DGVCustomComboBoxCell : DataGridViewComboBoxCell
    {
    }
}
