/*
 * Shows a Mapping as a two-column grid: each row's Source is read-only, and its Target is picked
 * from a combo box. MappingSource binds the mapping's Assignments through a BindingSource and
 * fills the Target column with every target that any row could hold. EditingControlShowing then
 * narrows the open editor to the current row's own choices. The list's ListChanged event triggers
 * a grid refresh, and the two height methods let a host resize the control to its rows.
 * MappingSource must be assigned before the grid is edited, because the Targets setter and the
 * editor handler read the assignments and targets it stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALLATIAUtilM;

namespace Mapping
{
    public class MappingControl<S,T>:UserControl
        where S : MappingElement, new()
        where T : MappingElement, new()
    {
        /// <summary>
        /// Common targets from the mapping; GetCombinedTargetList appends them after each row's own
        /// options.
        /// </summary>
        List<T> targets;
        /// <summary>
        /// The same list object as mapping.Assignments, so grid edits land directly in the mapping.
        /// </summary>
        BindingList<Assignment<S, T>> assignments;
        public Mapping<S, T> mapping;

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView;
        private DGVCustomTextBoxColumn Source;
        private DGVCustomComboBoxColumn Target;

        public MappingControl()
        {
            InitializeComponent();
            dataGridView.AutoGenerateColumns = false;
        }

        /// <summary>
        /// The column's item list must contain every value any cell holds, or the grid raises
        /// DataError. So the list is built from the common targets plus each assignment's special
        /// targets not yet present (checked with Contains, hence Equals), with NoTarget added last.
        /// For example, common {A,B} with specials {B} and {C} give A, B, C, NoTarget.
        /// </summary>
        private List<T> Targets
        {
            set
            {
                if (value != null)
                {
                    targets = value;

                    List<T> combinedTargets = new List<T>(targets);
                    if (assignments != null)
                    {
                        foreach (Assignment<S, T> assigment in assignments)
                        {
                            foreach (T specialTarget in assigment.SpecialTargets)
                            {
                                if (!combinedTargets.Contains(specialTarget))
                                {
                                    combinedTargets.Add(specialTarget);
                                }
                            }
                        }
                    }
                    combinedTargets.Add(Assignment<S, T>.NoTarget);
                    // Clearing DataSource first detaches the previous item list before the new one
                    // is bound.
                    Target.DataSource = null;
                    Target.DataSource = combinedTargets;
                }
            }
        }

        public Mapping<S, T> MappingSource
        {
            set
            {
                if (value == null)
                    return;
                mapping = value;
                // ValueType and ValueMember are set before binding so each combo cell takes its
                // value from the item's This property as a T.
                Source.DescriptionProperty = "Description";

                Target.ValueType = typeof(T);
                Target.ValueMember = "This";

                // Assignments must be stored before Targets is set, because the Targets setter
                // reads them to gather the special targets.
                assignments = value.Assignments;
                Targets = value.Targets;

                var bindingSource = new BindingSource();
                bindingSource.DataSource = assignments;
                dataGridView.DataSource = bindingSource;

                assignments.ListChanged += listChanged;

                Target.DisplayMember = "Description";

                // Hides any column bound to a property other than Source or Target.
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
            // Sums the heights of all rows (the None filter matches every row), adds the header
            // height and 2 pixels, then subtracts the grid's current height. For example, 5 rows
            // of 22 px with a 23 px header give 135, so a 394 px grid returns -259. When hidden or
            // empty the wanted height is 0, so the result is minus the current height.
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
            // Same total as HeightChangeForFit, but it ignores Visible and returns the absolute
            // height, which is 0 when there are no rows.
            int rowHeight;
            if (dataGridView.Rows.Count > 0)
                rowHeight = dataGridView.Rows.GetRowsHeight(DataGridViewElementStates.None) + dataGridView.ColumnHeadersHeight + 2;
            else
                rowHeight = 0;

            return rowHeight;
        }

        private BindingList<T> GetCombinedTargetList(Assignment<S,T> assignment)
        {
            // Builds the choices for one row: NoTarget first when that assignment allows it, then
            // its special targets, then the common targets.
            var orderedList = new List<T>();
            if (assignment.AllowNoTarget)  // Set NoTarget first
            {
                orderedList.Add(Assignment<S,T>.NoTarget);
            }
            orderedList.AddRange(assignment.SpecialTargets);
            orderedList.AddRange(targets);
            return new BindingList<T>(orderedList);
        }


        private void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Set proper list of Targets for combobox
            var binding = dataGridView.DataSource as BindingSource;
            // Current of the BindingSource is the assignment of the row being edited; EditMode
            // EditOnEnter makes this handler run as soon as a Target cell gets focus.
            var assignment = binding.Current as Assignment<S,T>;
            var combinedTargetList = GetCombinedTargetList(assignment);
            var comboBox = e.Control as DataGridViewComboBoxEditingControl;
            if (comboBox != null)
            {
                // DataSource is set before SelectedItem so the assignment's target can be found in
                // the new list and shown as selected.
                comboBox.DataSource = combinedTargetList;
                comboBox.SelectedItem = assignment.Target;
            }
        }

        /// <summary>
        /// Keep the DataGridView up to date if the content of the list (Assignments) changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listChanged(object sender, ListChangedEventArgs e)
        {
            // Also covers the single Reset raised by ResetBindings after the mapping's batch
            // updates.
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

        /// <summary>
        /// EnableHeadersVisualStyles is turned off when disabled because, with visual styles on,
        /// the header cell style colors are not used and the gray headers would not show.
        /// </summary>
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
            var cell = sender as DGVCustomComboBoxCell;
            if (cell!=null && dataGridView.IsCurrentCellDirty)
            {
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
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
        /// The Source column is read-only, so only Target cells can be edited, and users cannot
        /// add, delete or resize rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView = new DataGridView();
            this.Source = new DGVCustomTextBoxColumn();
            this.Target = new DGVCustomComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Source,
            this.Target});
            this.dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridView.Location = new Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new Size(439, 394);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridView_EditingControlShowing);
            // 
            // Source
            // 
            this.Source.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Source.DataPropertyName = "Source";
            this.Source.DescriptionProperty = null;
            this.Source.HeaderText = "Source";
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            this.Source.Resizable = DataGridViewTriState.False;
            // 
            // Target
            // 
            this.Target.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Target.DataPropertyName = "Target";
            this.Target.HeaderText = "Target";
            this.Target.Name = "Target";
            this.Target.Resizable = DataGridViewTriState.True;
            // 
            // MappingControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.dataGridView);
            this.Name = "MappingControl";
            this.Size = new Size(439, 394);
            this.EnabledChanged += new EventHandler(this.MappingControl_EnabledChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
