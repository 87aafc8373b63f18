/*
 * Builds a property-sheet style grid where each row is one named setting and each column holds a
 * value, filled by the Create and Update helpers with text, check box, numeric, combo box or
 * button cells. The helpers work on the last added row, so CreateCellText, CreateCellCheck or
 * CreateCellButton add the row and CreateCellNumeric or CreateCellCombo then replace cells in it.
 * Edits to check box and combo box cells are committed at once, so CellValueChanged fires right
 * away and is passed to the matching public callback; button clicks go to their own callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataGridViewNumericUpDownElements;
using ALLATIA;

namespace SyleRa.Grid_Stuff
{
	public class VerticalDataGrid: DataGridView
	{
		/// <summary>
		/// Callback for a changed check box cell; it receives the grid's current cell, not the cell
		/// from the event arguments.
		/// </summary>
		public delegate void UpdateForCheckBoxDelegate(DataGridViewCheckBoxCell cxCell);
		public UpdateForCheckBoxDelegate UpdateCheckBoxDelegate { get; set;}

		public delegate void UpdateForComboBoxDelegate(DataGridViewComboBoxCell cmbCell);
		public UpdateForComboBoxDelegate UpdateComboBoxDelegate { get; set; }

		public delegate void UpdateForNumericCellDelegate(DataGridViewNumericUpDownCell nudCell);
		public UpdateForNumericCellDelegate UpdateNumericCellDelegate { get; set; }

		public delegate void UpdateForButtonCellDelegate(DataGridViewButtonCell btnCell);
		public UpdateForButtonCellDelegate UpdateButtonCellDelegate { get; set; }

		/// <summary>
		/// Removes the value-changed handler on true and adds it on false; each false call adds one
		/// subscription, so calls should alternate to keep exactly one.
		/// </summary>
		public void SuppressCellValueChanged(bool bSuppress)
		{
			if (bSuppress)
			{
				CellValueChanged -= new DataGridViewCellEventHandler(_CellValueChanged);
			}
			else
			{
				CellValueChanged += new DataGridViewCellEventHandler(_CellValueChanged);
			}
		}

		public VerticalDataGrid() : base()
		{
			CellValueChanged += new DataGridViewCellEventHandler(_CellValueChanged);
			CurrentCellDirtyStateChanged += new EventHandler(_CurrentCellDirtyStateChanged);
			CellClick += new DataGridViewCellEventHandler(_CellClick);
			CellValidating += new DataGridViewCellValidatingEventHandler(_CellValidating);
		}

		/// <summary>
		/// Changes one cell only when its state differs: the cell changes when it is read-only and
		/// bEnable is true, or editable and bEnable is false. Its back colour comes from the row
		/// header, darkened by the -0.05 brightness step when disabled, and its text turns gray.
		/// </summary>
		public void EnableRow(int row, int col, bool bEnable)
		{
			// see if currect value differs
			bool bChange = Rows[row].Cells[col].ReadOnly == bEnable;
			if (!bChange) return;
			// do the change
			Color color = Rows[row].HeaderCell.Style.BackColor;
			if (!bEnable) color = ALLATIA.Core.Color.AdjustBrightness(color, -0.05);
			Rows[row].Cells[col].ReadOnly = !bEnable;
			Rows[row].Cells[col].Style.BackColor = color;
			Rows[row].Cells[col].Style.ForeColor = (bEnable ? Color.Black : Color.Gray);
		}

		public void CreateCellText(string rowName, int maxLength, List<string> vals)
		{
			// Adding the strings as an array creates a new row with one value per column.
			Rows.Add(vals.ToArray());
            Rows[Rows.Count - 1].HeaderCell.Value = rowName;
			for (int c=0; c<vals.Count(); c++)
			{
                DataGridViewCell cell = Rows[Rows.Count - 1].Cells[c];
                // Only text box cells take a maximum length, so other cell types in the row are
                // skipped.
                if (cell is DataGridViewTextBoxCell)
                {
                    DataGridViewTextBoxCell cellTextBox = cell as DataGridViewTextBoxCell;
                    cellTextBox.MaxInputLength = maxLength;
                }
			}
		}

        public void CreateCellCheck(string rowName, List<bool> vals)
        {
            // The row is first added with plain values and each cell is then swapped for a check
            // box cell holding the same bool.
            Rows.Add(vals.ToArray());
            Rows[Rows.Count - 1].HeaderCell.Value = rowName;

            // replace existing cells
            for (int x = 0; x < vals.Count(); x++)
            {
                DataGridViewCheckBoxCell cxCell = new DataGridViewCheckBoxCell();
                cxCell.Value = vals[x];
                Rows[Rows.Count - 1].Cells[x] = cxCell;
                // Mono's cell collection inserts the new cell instead of replacing the old one: drop the old one.
                if (Rows[Rows.Count - 1].Cells.Count > ColumnCount) Rows[Rows.Count - 1].Cells.RemoveAt(x + 1);
            }
        }

		/// <summary>
		/// Adds no row: it replaces the first vals.Count cells of the last row, so a row must
		/// already exist.
		/// </summary>
		public void CreateCellNumeric (decimal min, decimal max, int decimalPlaces, List<decimal> vals)
		{
			for (int c=0; c<vals.Count(); c++)
			{
				DataGridViewNumericUpDownCell cellNumericUpDown = new DataGridViewNumericUpDownCell();
                cellNumericUpDown.Minimum = min;
                cellNumericUpDown.Maximum = max;
                cellNumericUpDown.DecimalPlaces = decimalPlaces;
                cellNumericUpDown.Value = vals[c];
				// Assigning a new cell swaps out the cell at that column, keeping the row's value
				// and bounds.
				Rows[Rows.Count - 1].Cells[c] = cellNumericUpDown;
				if (Rows[Rows.Count - 1].Cells.Count > ColumnCount) Rows[Rows.Count - 1].Cells.RemoveAt(c + 1);
			}                        
		}

        // a combobox with a list of strings and an enum as currently selected value
        public void CreateCellCombo (string[] stringEnumType, List<object> vals)
        {
            Array itemList = stringEnumType.ToArray<string>();
            List<string> stringifiedNames = new List<string>();

            if (itemList.Length == 0)
            {
                for (int c = 0; c < vals.Count(); c++)
                {
                    vals[c] = ("");
                }
            }

            for (int index = 0; index < vals.Count; index++)
            {
                DataGridViewComboBoxCell cellCombo = new DataGridViewComboBoxCell();
                // Every new cell gets the full item list; stringifiedNames gathers the item names
                // again for each cell, which leaves the Contains check unchanged.
                foreach (object item in itemList)
                {
                    cellCombo.Items.Add(item.ToString());
                    stringifiedNames.Add(item.ToString());
                }
                Rows[Rows.Count - 1].Cells[index] = cellCombo;
                if (Rows[Rows.Count - 1].Cells.Count > ColumnCount) Rows[Rows.Count - 1].Cells.RemoveAt(index + 1);

                Rows[Rows.Count - 1].Cells[index].Value = vals[index].ToString();
                string cellColIndexVal = Rows[Rows.Count - 1].Cells[index].Value.ToString();

                // A value that is empty or not one of the items falls back to the first item; with
                // items A and B, a value of C shows A. With no items the cell stays empty.
                if ((cellColIndexVal == "") || stringifiedNames.Contains(cellColIndexVal) == false)
                {
                    if (itemList.Length > 0) cellCombo.Value = itemList.GetValue(0);
                }
            }
        }

        /// <summary>
        /// Same as CreateCellCombo but rebuilds the cells of the given row index instead of the
        /// last row.
        /// </summary>
        public void UpdateCellCombo(int row, string[] stringEnumType, List<object> vals)
        {
            Array itemList = stringEnumType.ToArray<string>();
            List<string> stringifiedNames = new List<string>();

            if (itemList.Length == 0)
            {
                for (int c = 0; c < vals.Count(); c++)
                {
                    vals[c] = ("");
                }
            }

            for (int index = 0; index < vals.Count; index++)
            {
                DataGridViewComboBoxCell cellCombo = new DataGridViewComboBoxCell();
                foreach (object item in itemList)
                {
                    cellCombo.Items.Add(item.ToString());
                    stringifiedNames.Add(item.ToString());
                }
                Rows[row].Cells[index] = cellCombo;
                if (Rows[row].Cells.Count > ColumnCount) Rows[row].Cells.RemoveAt(index + 1);

                Rows[row].Cells[index].Value = vals[index].ToString();
                string cellColIndexVal = Rows[row].Cells[index].Value.ToString();

                if ((cellColIndexVal == "") || stringifiedNames.Contains(cellColIndexVal) == false)
                {
                    if (itemList.Length > 0) cellCombo.Value = itemList.GetValue(0);
                }
            }
        }

        public void CreateCellButton(string rowName, List<string> texts, DataGridViewContentAlignment alignment)
        {
            // The texts fill the new row first and are then copied into button cells that use the
            // given alignment.
            Rows.Add(texts.ToArray());
            Rows[Rows.Count - 1].HeaderCell.Value = rowName;

            for (int i = 0; i < texts.Count; i++)
            {
                DataGridViewButtonCell cell = new DataGridViewButtonCell();

                cell.Value = texts[i];
                cell.Style.Alignment = alignment;

                Rows[Rows.Count - 1].Cells[i] = cell;
                if (Rows[Rows.Count - 1].Cells.Count > ColumnCount) Rows[Rows.Count - 1].Cells.RemoveAt(i + 1);
            }
        }

		// value triggered event handlers: cell changed, checkbox, dropdown lists
	
		private void _CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Validation is cancelled only when the sender is not a DataGridView; every other edit
			// passes.
			DataGridView dg = sender as DataGridView;
			if (dg == null)
            { 
				e.Cancel = true; 
				return; 
			}
		}


		private void _CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView dg = sender as DataGridView;
			if (dg == null){ return; }
			// The handler unsubscribes itself while the callbacks run, so values they change in
			// the grid do not re-enter it; it subscribes again at the end.
			CellValueChanged -= new DataGridViewCellEventHandler(_CellValueChanged);

			// handlers...
			if (dg.CurrentCell is DataGridViewCheckBoxCell){
				if (UpdateCheckBoxDelegate != null)
				{
					UpdateCheckBoxDelegate.Invoke(dg.CurrentCell as DataGridViewCheckBoxCell);
				}
			}

			if (dg.CurrentCell is DataGridViewComboBoxCell){
				if (UpdateComboBoxDelegate != null)
				{
					UpdateComboBoxDelegate.Invoke(dg.CurrentCell as DataGridViewComboBoxCell );
				}
			}

			if (dg.CurrentCell is DataGridViewNumericUpDownCell){
				if (UpdateNumericCellDelegate != null)
				{
					UpdateNumericCellDelegate.Invoke(dg.CurrentCell as DataGridViewNumericUpDownCell );
				}
			}

			CellValueChanged += new DataGridViewCellEventHandler(_CellValueChanged);
		}

		// manage changes to checkbox and combox values
		private void _CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			DataGridView dg = sender as DataGridView;
			if (dg == null){ return; }

			// Check box and combo box edits are committed at once, so CellValueChanged fires on
			// the click or selection instead of when the user leaves the cell.
			DataGridViewCheckBoxCell cxCell = dg.CurrentCell as DataGridViewCheckBoxCell;
			if (cxCell != null)
			{
				dg.CommitEdit(DataGridViewDataErrorContexts.Commit); 
			}

			DataGridViewComboBoxCell cmbCell = dg.CurrentCell as DataGridViewComboBoxCell;
			if (cmbCell != null)
			{
				dg.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}

		}

        private void _CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = sender as DataGridView;
            if (dg == null) { return; }

            DataGridViewComboBoxCell cmbCell = dg.CurrentCell as DataGridViewComboBoxCell;
            if (cmbCell != null)
            {
                // Sending F4 opens the drop-down list, so one click both selects the combo box
                // cell and shows its items.
                if (!cmbCell.IsInEditMode)
                {
                    SendKeys.Send("{F4}");
                }
            }

            DataGridViewButtonCell btnCell = dg.CurrentCell as DataGridViewButtonCell;
            if (btnCell != null)
            {
                // Button cells have no value change to react to, so clicks are passed straight to
                // the button callback.
                if (UpdateButtonCellDelegate != null)
                {
                    UpdateButtonCellDelegate.Invoke(btnCell);
                }
            }
        }
		
	}
}
