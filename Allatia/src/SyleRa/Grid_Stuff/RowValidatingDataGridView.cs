using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyleRa.Grid_Stuff
{
	/// <summary>
	/// DataGridView whose rows are validated under Mono as on .NET: Mono's grid never raises
	/// RowValidating/RowValidated and never marks its current row dirty, so here a row left for
	/// another row, or with the grid, raises both once its edit is committed; RowEnter is raised
	/// only when the row changes. On .NET it is a plain DataGridView.
	/// </summary>
	public class RowValidatingDataGridView : DataGridView
	{
		private static readonly bool s_OnMono = Type.GetType("Mono.Runtime") != null;

		// Set when an edit of the current row is accepted; cleared once the row is validated.
		private bool m_bRowEdited;

		// The current row when the current cell began to move (-1 when there was none).
		private int m_iRowBefore = -1;

		/// <summary>
		/// Whether the current row has uncommitted or committed, not yet validated, changes.
		/// </summary>
		public new bool IsCurrentRowDirty
		{
			get { return base.IsCurrentRowDirty || m_bRowEdited; }
		}

		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			base.OnCellValidating(e);
			// Mono marks no cell dirty, so an accepted edit that changes the value marks its row here.
			if (s_OnMono && !e.Cancel && !Equals(e.FormattedValue, Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue))
				m_bRowEdited = true;
		}

		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);
			// Mono starts editing the current cell of a shown grid that edits on enter before Rows.Add
			// sets its value; the editor is given the value, as on .NET.
			if (s_OnMono && IsCurrentCellInEditMode && e.RowIndex == CurrentCellAddress.Y && e.ColumnIndex == CurrentCellAddress.X)
				RefreshEdit();
		}

		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
			CancelUntypedNewRowEdit();
			// Mono's EndEdit of a typed-into new row moves the current cell itself, so the edit is
			// ended before the row left is known.
			if (s_OnMono && rowIndex >= 0 && IsCurrentCellInEditMode && !EndEdit())
				return false;
			if (s_OnMono && rowIndex >= 0 && CurrentCellAddress.Y >= 0 && rowIndex != CurrentCellAddress.Y && !ValidateCurrentRow())
				return false;
			int rowBefore = m_iRowBefore;
			m_iRowBefore = CurrentCellAddress.Y;
			try
			{
				return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
			}
			finally
			{
				m_iRowBefore = rowBefore;
			}
		}

		protected override void OnRowEnter(DataGridViewCellEventArgs e)
		{
			// Mono raises RowEnter on every move of the current cell, and on those its rebinding makes
			// in an unfocused unbound grid; .NET only when the row changes.
			if (s_OnMono && (e.RowIndex == m_iRowBefore || !ContainsFocus))
				return;
			base.OnRowEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			CancelUntypedNewRowEdit();
			base.OnLeave(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (s_OnMono && CurrentCellAddress.Y >= 0 && !ValidateCurrentRow())
			{
				e.Cancel = true;
				return;
			}
			base.OnValidating(e);
		}

		/// <summary>
		/// Cancels an edit of the new row in which nothing was typed: Mono's EndEdit makes the new
		/// row a row even then; .NET leaves it the new row.
		/// </summary>
		private void CancelUntypedNewRowEdit()
		{
			if (s_OnMono && IsCurrentCellInEditMode && CurrentCellAddress.Y == NewRowIndex && !IsCurrentRowDirty
				&& Equals(CurrentCell.EditedFormattedValue, CurrentCell.FormattedValue))
				CancelEdit();
		}

		/// <summary>
		/// Commits the current cell's edit, then raises RowValidating and, unless cancelled,
		/// RowValidated for the current row, which is still current while they run.
		/// </summary>
		private bool ValidateCurrentRow()
		{
			if (!EndEdit())
				return false;

			DataGridViewCellCancelEventArgs args = new DataGridViewCellCancelEventArgs(CurrentCellAddress.X, CurrentCellAddress.Y);
			OnRowValidating(args);
			if (args.Cancel)
				return false;

			OnRowValidated(new DataGridViewCellEventArgs(CurrentCellAddress.X, CurrentCellAddress.Y));
			m_bRowEdited = false;
			return true;
		}
	}
}
