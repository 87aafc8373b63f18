/*
 * Shows a NumericMapping as a grid of sources beside numeric up-down target cells with one decimal
 * place. Setting MappingSource binds the mapping's Assignments through a new BindingSource, so
 * target edits go straight into the mapping. It also subscribes a handler that redraws the grid
 * whenever the list reports a change. HeightChangeForFit and PreferredHeightWhenVisible measure
 * the rows so a host can resize the control to fit them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALLATIAUtilM;

namespace Mapping
{
    public class NumericMappingControl<S>:UserControl
        where S : new()
    {
        /// <summary>
        /// The same list object as mapping.Assignments, kept so its ListChanged event can be
        /// subscribed.
        /// </summary>
        BindingList<NumericAssignment<S>> assignments;
        public NumericMapping<S> mapping;

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView;
        private DGVCustomTextBoxColumn Source;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn Target;

        public NumericMappingControl()
        {
            InitializeComponent();
            dataGridView.AutoGenerateColumns = false;
        }

        /// <summary>
        /// A null value leaves the current binding untouched. Assignments is read before the
        /// BindingSource is created, and only the Source and Target columns stay visible.
        /// </summary>
        public NumericMapping<S> MappingSource
        {
            set
            {
                if (value == null)
                    return;
                mapping = value;
                Source.DescriptionProperty = "Description";
                assignments = value.Assignments;

                var bindingSource = new BindingSource();
                bindingSource.DataSource = assignments;
                dataGridView.DataSource = bindingSource;

                assignments.ListChanged += listChanged;

                foreach (var column in dataGridView.Columns)
                {
                    var c = (DataGridViewColumn)column;
                    if (c.DataPropertyName!="Source" && c.DataPropertyName!="Target")
                        c.Visible = false;
                }
            }
            get { return mapping; }
        }
         
        public string SourceColumnName
        {
            set
            {
                if (value != null)
                {
                    Source.HeaderText = value;
                }
            }
        }

        public string TargetColumnName
        {
            set
            {
                if (value != null)
                {
                    Target.HeaderText = value;
                }
            }
        }

        /// <summary>
        /// The change in pixels to use for the control height to make it fit the number of rows visible
        /// </summary>
        /// <remarks> If the height of the control is changed by this value the control should fit the number of 
        /// rows visible, both if fewer, just enough larger and more rows than visible</remarks>
        public int HeightChangeForFit()
        {
            // Row heights plus header plus 2 pixels, minus the grid's height. For example, 3 rows
            // of 22 px and a 23 px header give 91, so a 284 px grid returns -193; a hidden or
            // empty grid gives minus the current height.
            int rowHeight;
            if (Visible && dataGridView.Rows.Count > 0)
                rowHeight = dataGridView.Rows.GetRowsHeight(DataGridViewElementStates.None) + dataGridView.ColumnHeadersHeight + 2;
            else
                rowHeight = 0;

            int currentDisplayHeight = dataGridView.Size.Height;
            int heightChange = rowHeight - currentDisplayHeight;

            return heightChange;
        }

        public int PreferredHeightWhenVisible()
        {
            // Absolute height needed for all rows and the header, regardless of Visible; 0 when
            // there are no rows.
            int rowHeight;
            if (dataGridView.Rows.Count > 0)
                rowHeight = dataGridView.Rows.GetRowsHeight(DataGridViewElementStates.None) + dataGridView.ColumnHeadersHeight + 2;
            else
                rowHeight = 0;

            return rowHeight;
        }


        /// <summary>
        /// Keep the DataGridView up to date if the content of the list (mapping) changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listChanged(object sender, ListChangedEventArgs e)
        {
            // Redraws cells after single item changes and after the one Reset raised by
            // ResetBindings following bulk updates.
            dataGridView.Refresh();
        }

        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            var context = e.Context;
            if ((context & DataGridViewDataErrorContexts.Commit) ==
                DataGridViewDataErrorContexts.Commit)
            {
            }
        }

        private void MappingControl_EnabledChanged(object sender, EventArgs e)
        {
            dataGridView.Enabled = this.Enabled;
            if (dataGridView.Enabled)
            {
                dataGridView.DefaultCellStyle.BackColor = SystemColors.Window;
                dataGridView.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                dataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Window;
                dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.ControlText;
                dataGridView.ReadOnly = false;
                dataGridView.EnableHeadersVisualStyles = true;
            }
            else
            {
                dataGridView.DefaultCellStyle.BackColor = SystemColors.Control;
                dataGridView.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                dataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.GrayText;
                dataGridView.ClearSelection();
                dataGridView.ReadOnly = true;
                dataGridView.EnableHeadersVisualStyles = false;
            }
        }


        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// FillWeight splits the width about 70 to 30 between Source and Target (139.09 and 60.91
        /// of 200), and MinimumWidth keeps Target at least 60 px wide when the control narrows.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView = new DataGridView();
            this.Source = new DGVCustomTextBoxColumn();
            this.Target = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Source,
            this.Target});
            this.dataGridView.Location = new Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new Size(356, 284);
            this.dataGridView.TabIndex = 0;
            // 
            // Source
            // 
            this.Source.DataPropertyName = "Source";
            this.Source.DescriptionProperty = null;
            this.Source.FillWeight = 139.0863F;
            this.Source.HeaderText = "Source";
            this.Source.Name = "Source";
            // 
            // Target
            // 
            this.Target.DataPropertyName = "Target";
            this.Target.DecimalPlaces = 1;
            this.Target.FillWeight = 60.9137F;
            this.Target.HeaderText = "Target";
            this.Target.MinimumWidth = 60;
            this.Target.Name = "Target";
            this.Target.Resizable = DataGridViewTriState.True;
            this.Target.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // NumericMappingControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Name = "NumericMappingControl";
            this.Size = new Size(356, 284);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
