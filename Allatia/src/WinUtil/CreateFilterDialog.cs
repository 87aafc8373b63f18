using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// Asks for one filter condition: attribute, selection, operator, value and data type.
    /// FilterCondition is the result after OK, null after Cancel; set it first to edit one.
    /// </summary>
    public class CreateFilterDialog : Form
    {
        private static readonly string[] FILTERS = { "Include And", "Include Or", "Exclude" };
        private static readonly string[] CONDITIONS = { "=", "!=", "<", ">", "<=", ">=" };
        private static readonly string[] DATA_TYPES = { "string", "int", "long", "float", "double" };

        private readonly ComboBox m_CbFilter = new ComboBox();
        private readonly ComboBox m_CbAttribute = new ComboBox();
        private readonly ComboBox m_CbCondition = new ComboBox();
        private readonly TextBox m_TbValue = new TextBox();
        private readonly ComboBox m_CbDataType = new ComboBox();
        private FilterCondition m_FilterCondition;

        public CreateFilterDialog()
        {
            Text = "Filter Condition";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 200);

            int y = 10;
            AddRow("Selection:", m_CbFilter, FILTERS, ref y);
            AddRow("Attribute:", m_CbAttribute, null, ref y);
            AddRow("Operator:", m_CbCondition, CONDITIONS, ref y);
            AddRow("Value:", m_TbValue, null, ref y);
            AddRow("Data type:", m_CbDataType, DATA_TYPES, ref y);

            Button ok = new Button { Text = "OK", Location = new Point(130, y + 5), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Location = new Point(215, y + 5), DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) => m_FilterCondition = new FilterCondition
            {
                Filter = m_CbFilter.Text,
                IsAnd = m_CbFilter.Text == FILTERS[0],
                Name = m_CbAttribute.Text,
                Path = m_CbAttribute.Text,
                Condition = m_CbCondition.Text,
                ConditionValue = m_TbValue.Text,
                DataType = m_CbDataType.Text
            };
            cancel.Click += (sender, e) => m_FilterCondition = null;
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(string label, Control input, string[] choices, ref int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            input.Location = new Point(90, y);
            input.Width = 200;
            ComboBox combo = input as ComboBox;
            if (combo != null)
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                if (choices != null)
                {
                    combo.Items.AddRange(choices);
                    combo.SelectedIndex = 0;
                }
            }
            Controls.Add(input);
            y += 30;
        }

        /// <summary>The attribute names offered.</summary>
        public List<string> ItemsList
        {
            set
            {
                m_CbAttribute.Items.Clear();
                m_CbAttribute.Items.AddRange(value.ToArray());
                if (m_CbAttribute.Items.Count > 0)
                    m_CbAttribute.SelectedIndex = 0;
            }
        }

        public FilterCondition FilterCondition
        {
            get { return m_FilterCondition; }
            set
            {
                m_FilterCondition = value;
                if (value == null)
                    return;
                m_CbFilter.SelectedItem = value.Filter;
                m_CbAttribute.SelectedItem = value.Name;
                m_CbCondition.SelectedItem = value.Condition;
                m_TbValue.Text = value.ConditionValue;
                m_CbDataType.SelectedItem = value.DataType;
            }
        }
    }
}
