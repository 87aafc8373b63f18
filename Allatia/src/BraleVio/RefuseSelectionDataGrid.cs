using System;
using System.Windows.Forms;

namespace BraleVio
{
    /// <summary>
    /// DataGrid that will refuse to allow selection of button and checkbox
    /// cells but will keep the current selection if a button or checkbox
    /// cell is clicked on.
    /// </summary>
    public class RefuseSelectionDataGrid : DataGridView
    {
        /// <summary>
        /// Stays -1 until a data cell has been deselected; performReselection guards its use.
        /// </summary>
        private int unselectedColumnIndex = -1;
        private int unselectedRowIndex = -1;

        private bool performReselection;
        private bool genuineSelection;

        /// <summary>
        /// if the cell is the correct type, perform a reselection, otherwise 
        /// see if we can restore the current position
        /// </summary>
        /// <param name="columnIndex">the column index</param>
        /// <param name="rowIndex">the row index</param>
        /// <param name="selected">is the cell selected?</param>
        protected override void SetSelectedCellCore(int columnIndex, int rowIndex, bool selected)
        {
            var cell = this[columnIndex, rowIndex];
            if (cell.OwningColumn.GetType() == typeof(DataGridViewCheckBoxColumn) ||
                cell.OwningColumn.GetType() == typeof(DataGridViewButtonColumn))
            {
                // Exact type match only, so columns derived from the checkbox or button column
                // types are treated as ordinary data cells.
                base.SetSelectedCellCore(columnIndex, rowIndex, false);
                if (performReselection)
                {
                    performReselection = false;
                    // Reselects through the base call, which bypasses this override and so cannot
                    // loop back into it.
                    base.SetSelectedCellCore(unselectedColumnIndex, unselectedRowIndex, true);
                }
            }
            else
            {
                if (!selected)
                {
                    performReselection = true;
                    this.unselectedColumnIndex = columnIndex;
                    this.unselectedRowIndex = rowIndex;
                }
                else
                {
                    this.genuineSelection = true;
                }

                base.SetSelectedCellCore(columnIndex, rowIndex, selected);
            }
        }

        /// <summary>
        /// only handle a selection change we actually want
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnSelectionChanged(EventArgs e)
        {
            // Suppresses the notification unless a data cell was selected since the last one
            // raised, so clicks on checkbox or button cells raise nothing.
            if (this.genuineSelection)
            {
                this.genuineSelection = false;
                base.OnSelectionChanged(e);
            }
        }
    }
}
