/*
 * A generic user control that shows a list of items in one grid as checkbox-and-title rows, and
 * the selected item's key/value description in a second, read-only grid. Grid selection events and
 * list change events both lead to doSelectionUpdate, which stores the selected index and item,
 * raises SelectionChanged and refills the description grid. Checkbox clicks are committed at once,
 * so CellValueChanged fires and raises CheckChanged with that row's item. Setting TransientItem
 * clears the grid selection and shows that item's description until a later selection replaces it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraleVio
{
    public partial class SelectionViewer<SO> : UserControl where SO : SelectableObject, new()
    {
        private int selectedIndex = -1;
        /// <summary>
        /// Assignments have no effect, because selectedIndex only follows the grid selection
        /// through doSelectionUpdate and listChanged.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { }
        }
        private SO selectedItem = null;
        public SO SelectedItem
        {
            get { return selectedItem; }
        }
        /// <summary>
        /// This initial list is neither bound to the grid nor hooked to listChanged until
        /// SelectedList is assigned.
        /// </summary>
        private BindingList<SO> selectedList = new BindingList<SO>();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public BindingList<SO> SelectedList
        {
            get { return selectedList; }
            set
            {
                if (value != null)
                {
                    // The old list is unhooked first so its later changes stop driving this
                    // control; removing a handler that was never added does nothing.
                    selectedList.ListChanged -= listChanged;
                    selectedList = value;
                    // A new BindingSource rebinds the grid, which rebuilds its rows, and RowsAdded
                    // then selects a title cell.
                    System.Windows.Forms.BindingSource newSource =
                      new System.Windows.Forms.BindingSource();
                    newSource.DataSource = selectedList;
                    multipleGridView.DataSource = newSource;
                    selectedList.ListChanged += listChanged;
                }
                else
                {
                    // A null assignment gets an empty list that is bound to the grid and hooked to
                    // listChanged in place of the old one.
                    selectedList.ListChanged -= listChanged;
                    selectedList = new BindingList<SO>();
                    System.Windows.Forms.BindingSource emptySource =
                      new System.Windows.Forms.BindingSource();
                    emptySource.DataSource = selectedList;
                    multipleGridView.DataSource = emptySource;
                    selectedList.ListChanged += listChanged;
                }
            }
        }
        public delegate void SelectionChangedDelegate();
        /// <summary>
        /// Public delegate fields stay null without subscribers, so each call site checks for null
        /// before invoking.
        /// </summary>
        public SelectionChangedDelegate SelectionChanged;
        public delegate void CheckChangedDelegate(SO so);
        public CheckChangedDelegate CheckChanged;
        // this is an item that temporarily substitutes for the selected item, until reset
        private SO transientItem = null;
        public SO TransientItem
        {
            set
            {
                // Deselecting fires the grid's SelectionChanged first, which clears selectedItem;
                // only after that is transientItem stored and shown, so the update cannot
                // overwrite it.
                foreach (DataGridViewCell cell in multipleGridView.SelectedCells)
                {
                    cell.Selected = false;
                }
                multipleGridView.Refresh();
                transientItem = value;
                updateHighlightedGridViewWithItem(transientItem);
            }
        }

        public SelectionViewer()
        {
            InitializeComponent();

            // These bind the columns to SelectableObject.IsChecked and Title and to the Key and
            // Value of each description pair.
            this.CheckBoxColumn.DataPropertyName = "IsChecked";
            this.TitleColumn.DataPropertyName = "Title";
            this.KeyColumn.DataPropertyName = "Key";
            this.ValueColumn.DataPropertyName = "Value";

            // Turning off auto-sizing lets the 16-pixel template height give every description row
            // a fixed height.
            highlightedGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            DataGridViewRow template = highlightedGridView.RowTemplate;
            template.MinimumHeight = 16;
            template.Height = 16;
        }
        private void multipleGridView_SelectionChanged(object sender, EventArgs e)
        {
            doSelectionUpdate();
        }
        private void doSelectionUpdate()
        {
            if (multipleGridView.SelectedCells.Count > 0)
            {
                // Only the first selected cell counts, matching MultiSelect being false. A
                // negative row index keeps the old selectedItem and raises no event.
                selectedIndex = multipleGridView.SelectedCells[0].RowIndex;
                if (selectedIndex >= 0)
                {
                    selectedItem = selectedList[selectedIndex];
                    if (SelectionChanged != null) { SelectionChanged(); }
                }
            }
            else
            {
                selectedIndex = -1;
                selectedItem = null;
                if (SelectionChanged != null) { SelectionChanged(); }
            }
            multipleGridView.Refresh();
            // A null item leaves the description grid showing what it showed before.
            updateHighlightedGridViewWithItem(selectedItem);
        }

        private void updateHighlightedGridViewWithItem(SO item)
        {
            if (item == null) { return; }
            List<KeyValuePair<string, string>> descript = item.Description();
            highlightedGridView.DataSource = descript;
            // Binding a new list can select a cell, so that selection is cleared to show no
            // highlight.
            if ((highlightedGridView.CurrentCell != null) && highlightedGridView.CurrentCell.Selected)
            {
                highlightedGridView.CurrentCell.Selected = false;
            }
            highlightedGridView.Refresh();
        }

        private void multipleGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // e.RowIndex is the first row of the added batch; selecting its title cell moves the
            // single selection there, which runs doSelectionUpdate.
            multipleGridView.Rows[e.RowIndex].Cells[multipleGridView.Columns["TitleColumn"].Index].Selected = true;
        }
        private int getPreferredHeightForHighlightedView()
        {
            int height;
            if (this.Visible)
            {
                // Sums every row's height, adds the header height and 2; for example three
                // 16-pixel rows give 48 plus ColumnHeadersHeight plus 2. A hidden control reports
                // 0.
                height = highlightedGridView.Rows.GetRowsHeight(DataGridViewElementStates.None) +
                      highlightedGridView.ColumnHeadersHeight + 2;
            }
            else
            {
                height = 0;
            }
            return height;
        }

        private void listChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                // For an edited item, its title cell becomes the only selected cell; the bound
                // check skips indexes the grid has no row for yet.
                int i = e.NewIndex;
                if (i < multipleGridView.Rows.Count)
                {
                    foreach (DataGridViewCell cell in multipleGridView.SelectedCells)
                    {
                        cell.Selected = false;
                    }
                    multipleGridView.Rows[i].Cells[multipleGridView.Columns["TitleColumn"].Index].Selected = true;
                }
            }
            else if (e.ListChangedType != ListChangedType.ItemDeleted && e.ListChangedType != ListChangedType.ItemMoved)
            {
                // Resets, additions and similar changes clear selectedIndex, while deletions and
                // moves keep it; either way doSelectionUpdate then reads it again from the grid.
                selectedIndex = -1;
            }
            doSelectionUpdate();
        }

        private void multipleGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The current cell is read rather than the event's cell, and only checkbox cells raise
            // CheckChanged, so title edits are ignored.
            var theCell = multipleGridView.CurrentCell;
            Type type = theCell.GetType();
            if (type == typeof(DataGridViewCheckBoxCell))
            {
                // The row index is used as the list index, since the grid is bound to this list in
                // order.
                var so = this.selectedList[theCell.RowIndex];
                if (this.CheckChanged != null)
                {
                    this.CheckChanged(so);
                }
            }
        }
        private void multipleGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // send immediately - needed for checkbox column
            if (multipleGridView.IsCurrentCellDirty)
            {
                // Committing at once makes CellValueChanged fire on each click, not only when the
                // cell loses focus.
                multipleGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
    }
}
