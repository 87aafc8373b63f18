using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ALLATIA.Core.Meters;

namespace AMeshModel.Meters
{
    /// <summary>
    /// A two-column grid mapping each field (left, fixed) to a file column or target (right,
    /// chosen from a list); edits go straight into the bound ColumnMapping list.
    /// </summary>
    public class FileColumnMappingControl : UserControl
    {
        DataGridView grid = new DataGridView();
        DataGridViewTextBoxColumn fieldColumn = new DataGridViewTextBoxColumn();
        DataGridViewComboBoxColumn targetColumn = new DataGridViewComboBoxColumn();
        BindingList<ColumnMapping> mappings;
        List<string> fixedTargets;
        int numberOfColumns;

        public FileColumnMappingControl()
        {
            fieldColumn.DataPropertyName = "NotMappedColumnName";
            fieldColumn.ReadOnly = true;
            targetColumn.DataPropertyName = "MappedColumnName";
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.AddRange(new DataGridViewColumn[] { fieldColumn, targetColumn });
            grid.Dock = DockStyle.Fill;
            grid.DataError += (s, e) => { e.ThrowException = false; };
            grid.CurrentCellDirtyStateChanged += (s, e) => { if (grid.IsCurrentCellDirty) grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            Controls.Add(grid);
        }

        /// <summary>
        /// The choices are "Column 1" ... "Column n", plus "No Column" and the special targets of
        /// the mappings that allow them.
        /// </summary>
        public void setMappingSource(BindingList<ColumnMapping> source, int columnCount, string fieldHeader, string targetHeader)
        {
            fixedTargets = null;
            numberOfColumns = columnCount;
            bind(source, fieldHeader, targetHeader);
        }

        /// <summary>
        /// The choices are the given targets.
        /// </summary>
        public void setMappingSource(BindingList<ColumnMapping> source, List<string> targets, string fieldHeader, string targetHeader)
        {
            fixedTargets = targets;
            bind(source, fieldHeader, targetHeader);
        }

        public int NumberOfColumns
        {
            get { return numberOfColumns; }
            set { numberOfColumns = value; setChoices(); }
        }

        public int getPreferredHeightWhenVisible()
        {
            return grid.ColumnHeadersHeight + grid.RowTemplate.Height * (mappings == null ? 1 : mappings.Count) + 3;
        }

        public int getHeightChangeForFit()
        {
            return getPreferredHeightWhenVisible() - Height;
        }

        void bind(BindingList<ColumnMapping> source, string fieldHeader, string targetHeader)
        {
            mappings = source;
            fieldColumn.HeaderText = fieldHeader;
            targetColumn.HeaderText = targetHeader;
            setChoices();
            grid.DataSource = source;
        }

        void setChoices()
        {
            List<string> choices = new List<string>();
            if (fixedTargets != null)
            {
                choices.AddRange(fixedTargets);
            }
            else
            {
                choices.Add(ColumnMapping.NoColumn);
                for (int i = 1; i <= numberOfColumns; i++)
                {
                    choices.Add(ColumnMapping.Column(i));
                }
                if (mappings != null)
                {
                    foreach (ColumnMapping m in mappings)
                    {
                        foreach (string t in m.SpecialTargets)
                        {
                            if (!choices.Contains(t)) choices.Add(t);
                        }
                    }
                }
            }
            if (mappings != null)
            {
                // A value already mapped stays selectable even if the file has fewer columns.
                foreach (ColumnMapping m in mappings)
                {
                    if (m.MappedColumnName != null && !choices.Contains(m.MappedColumnName)) choices.Add(m.MappedColumnName);
                }
            }
            targetColumn.DataSource = choices;
        }
    }
}
