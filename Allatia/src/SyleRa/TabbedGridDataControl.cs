/*
 * Shows one DataGridView per tab, each filled from a GridInfo's row data, and lets a host add
 * tabs, rows and cell values and save the selected tab's GridInfo. AddNewTab appends to
 * m_GridInfos and to m_Tabber together, so the selected tab index picks the matching GridInfo
 * everywhere. Each grid is named "dataGrid" plus its tab text, which is how FindDataGrid and the
 * sizing code find it again. Row edits flow back into the GridInfo's row lists through
 * RowValidated, where m_bOnNewRow chooses between appending a row and overwriting one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using ALLATIA.WinUtil;

namespace SyleRa
{
	public class TabbedGridDataControl : UserControl
	{
        public delegate void TabIndexChangedDelegate();
        
		#region Data members

		/// <summary>
		/// Set on entering the grid's new row or by AddNewRow; when true, the next validation
		/// appends a data row instead of overwriting one, then clears it.
		/// </summary>
		private bool m_bOnNewRow = false;
		/// <summary>
		/// Entry i holds the data for tab page i, in the order tabs were added.
		/// </summary>
		private List<GridInfo> m_GridInfos = new List<GridInfo>();
        private TabbedGridDataControl.TabIndexChangedDelegate m_IndexChangedDelegate = null;
    	private Container components = null;
		private System.Windows.Forms.TabControl m_Tabber;
		private System.Windows.Forms.Button m_BtnAddType;
		private System.Windows.Forms.Button m_BtnDelType;
		private System.Windows.Forms.Button m_BtnDelRow;
		private Button m_BtnSave;
		private TokenInfo m_PrependToken = new TokenInfo();

		#endregion

        #region Properties

        /// <summary>
        /// Called with no arguments whenever the selected tab changes; null means no callback.
        /// </summary>
        public TabbedGridDataControl.TabIndexChangedDelegate IndexChangedDelegate
        {
            set { m_IndexChangedDelegate = value; }
        }

        public TabbedGridDataControl.TokenInfo PrependToken
        {
            get { return m_PrependToken; }
            set { m_PrependToken = value; }
        }

        /// <summary>
        /// Text of the selected tab, or an empty string when there are no tabs.
        /// </summary>
        public string TabName
        {
            get
            {
                if (m_Tabber.TabCount > 0)
                    return m_Tabber.TabPages[m_Tabber.SelectedIndex].Text;
                else
                    return "";
            }
        }

        #endregion

        #region Public Methods

        public TabbedGridDataControl()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Asks for a name and adds a tab whose new data file has a text and a numeric column;
		/// cancelling the dialog adds nothing.
		/// </summary>
		private void m_BtnAddType_Click( object sender, EventArgs e )
		{
			UserInputDlg dlg = new UserInputDlg();
			dlg.Question = "Name of new type:";
			if ( dlg.ShowDialog( this ) != DialogResult.OK )
				return;

			GridInfoDataFile gridInfo = new GridInfoDataFile();
            gridInfo.AddTextColumn("Name", 32, false, -1, true);
            gridInfo.AddNumericColumn("Value", 0, 25, 3, 0.2, false, -1, true);

			AddNewTab( dlg.Input, gridInfo );
		}

		public void AddNewTab( string tabName, GridInfo gridInfo )
		{
			m_GridInfos.Add(gridInfo);

            TabPage page = new TabPage(tabName);
			System.Windows.Forms.DataGridView grid = new Grid_Stuff.RowValidatingDataGridView();

			// Default the sizes to those of the first tab, if there is one.
			System.Drawing.Size firstPageSize = new System.Drawing.Size();
			System.Drawing.Size firstGridSize = new System.Drawing.Size();
			bool isFirstTab = false;
			// When tabs already exist, the new page and grid copy the first tab's sizes, its grid
			// found by the naming rule used below.
			if (m_Tabber.TabCount > 0)
			{
				firstPageSize = m_Tabber.TabPages[0].Size;
				Control[] firstgridControls = m_Tabber.TabPages[0].Controls.Find("dataGrid" + m_Tabber.TabPages[0].Text, true);
				firstGridSize = firstgridControls[0].Size;
				isFirstTab = true;
			}

			// Layout stays suspended and the grid in init mode while the page, columns and rows
			// are added.
			m_Tabber.SuspendLayout();
			page.SuspendLayout();
			((ISupportInitialize)grid).BeginInit();
			this.SuspendLayout();

			m_Tabber.Controls.Add(page);
			page.Controls.Add(grid);

			page.Location = new System.Drawing.Point(4, 22);
            page.Name = "page" + tabName;
			page.Padding = new System.Windows.Forms.Padding(3);
			page.Size = new System.Drawing.Size(477, 221);
			if (isFirstTab)
				page.Size = firstPageSize;
			// The page's TabIndex equals its position, which the last line uses to select it.
			page.TabIndex = m_Tabber.TabPages.Count - 1;
            page.Text = tabName;
			page.UseVisualStyleBackColor = true;

            grid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));
			grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            foreach (GridColumnDef colDef in gridInfo.ColumnDefs)
			{
				// With sorting off, grid row i stays matched to data row i, which RowValidated and
				// m_BtnDelRow_Click both index by.
				colDef.GridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				grid.Columns.Add(colDef.GridViewColumn);
			}

            grid.Location = new System.Drawing.Point(6, 6);
            // FindDataGrid looks up the grid on the shown page by this name.
            grid.Name = "dataGrid" + tabName;
            grid.Size = new System.Drawing.Size(465, 209);
            grid.Dock = DockStyle.Fill;
            grid.EditMode = DataGridViewEditMode.EditOnEnter;
			if (isFirstTab)
				grid.Size = firstGridSize;
			grid.TabIndex = 0;
			grid.RowEnter += new DataGridViewCellEventHandler(GridView_RowEnter);
			grid.RowValidated += new DataGridViewCellEventHandler(GridView_RowValidated);

			if (grid.Columns.Count > 0)
			{
				// Each stored row becomes one grid row, its strings in column order.
				List<List<string>> dataRows = gridInfo.GetRowData();
				for (int iRow = 0; iRow < dataRows.Count; iRow++)
				{
					List<string> currRow = dataRows[iRow];
					object[] objArray = new object[currRow.Count];
					for (int iCol = 0; iCol < currRow.Count; iCol++)
					{
						objArray[iCol] = currRow[iCol].ToString();
					}
					grid.Rows.Add(objArray); 
				}
			}

            m_Tabber.ResumeLayout(false);
            page.ResumeLayout(false);
            ((ISupportInitialize)grid).EndInit();
            this.ResumeLayout(false);

			m_Tabber.SelectedIndex = page.TabIndex;
		}

		/// <summary>
		/// An index past the last tab is ignored.
		/// </summary>
		public void SetCurTab(int index)
		{
			if (index <= m_Tabber.TabPages.Count - 1)
				m_Tabber.SelectedIndex = index;
		}

		public void SetDataInCell(int col, object value)
		{
			DataGridView grid = FindDataGrid();
			DataGridViewRow currRow = grid.CurrentRow;

			// Moving the current cell to the column and running an edit cycle commits the value in
			// the current row.
			grid.CurrentCell = currRow.Cells[col];
			grid.CurrentCell.Value = value;
			grid.BeginEdit(false);
			grid.EndEdit();
		}

		public object GetDataFromCell(int col)
		{
			DataGridView grid = FindDataGrid();
			DataGridViewRow currRow = grid.CurrentRow;
			if ( currRow == null )
				return null;

			return currRow.Cells[col].Value;
		}

		/// <summary>
		/// Adds the row to the grid, then calls RowValidated with null args and the flag set, so
		/// the same values are appended to the selected tab's row data.
		/// </summary>
		public void AddNewRow(object[] values)
		{
			DataGridView grid = FindDataGrid();

			grid.Rows.Add( values );
			m_bOnNewRow = true;
			GridView_RowValidated( grid, null );
			m_bOnNewRow = false;
		}

		public void SetPrependTokenInfo( TokenInfo tokenInfo )
		{
			m_PrependToken = tokenInfo;
			// Token is set on the cell type itself, so every TokenizedTextCell shares it.
			GridColumnDef.TokenizedTextCell.Token = tokenInfo.Token;

			GridColumnDef.TokenizedTextCell tokenCell = new GridColumnDef.TokenizedTextCell();
            // Only the selected tab's column at tokenInfo.Column gets the new template, and only
            // when it is a text box column.
            DataGridViewColumn gridCol = m_GridInfos[m_Tabber.SelectedIndex].ColumnDefs[tokenInfo.Column].GridViewColumn;
			if ( gridCol as DataGridViewTextBoxColumn != null )
			{
				gridCol.CellTemplate = tokenCell;
			}
		}

		#endregion

		#region Private Methods

        private void m_BtnSave_Click(object sender, EventArgs e)
        {
            GridInfo gridInfo = m_GridInfos[ m_Tabber.SelectedIndex ];
            gridInfo.Save();
        }

        /// <summary>
        /// Returns null when no tab is shown or its page holds no grid with the expected name.
        /// </summary>
        private DataGridView FindDataGrid()
        {
            TabPage shownPage = m_Tabber.SelectedTab;
            if (shownPage == null)
                return null;
            string gridName = "dataGrid" + shownPage.Text;
            Control[] list = shownPage.Controls.Find(gridName, true);
            if (list.Length > 0)
                return list[0] as DataGridView;

            return null;
        }

		private void GridView_RowEnter( object sender, DataGridViewCellEventArgs e )
		{
			DataGridView grid = sender as DataGridView;
			if ( grid == null )
				return;

			// Entering the grid's trailing new row marks the next validation as an append.
			if ( e.RowIndex == grid.NewRowIndex )
            {
				m_bOnNewRow = true;
            }
		}

		private void GridView_RowValidated( object sender, DataGridViewCellEventArgs e )
		{
			DataGridView grid = sender as DataGridView;
			if ( grid == null )
				return;

            // Skip the "new" row that appears in the data grid view in edit mode; a row AddNewRow
            // added is taken even while the "new" row is current.
            if (e != null && grid.CurrentRow != null && grid.CurrentRow.IsNewRow)
			{
				m_bOnNewRow = false;
				return;
			}

			GridInfo gridInfo = m_GridInfos[ m_Tabber.SelectedIndex ];
			List<List<string>> dataSets= gridInfo.GetRowData();

			// Get the object in the grid that we need to populate
			List<string> dataSet = new List<string>();
			// For an edit, starts from the stored row at the same index; an index past the stored
			// rows leaves an empty list.
			if ( e != null && e.RowIndex < dataSets.Count)
				dataSet = dataSets[e.RowIndex];

			DataGridViewRow curRow = grid.CurrentRow;

			// A row added by AddNewRow sits just above the grid's "new" row.
			if (m_bOnNewRow && e == null)
			{
				// Example: with four data rows plus the new row, RowCount is 5 and index 3 is the
				// row AddNewRow just added.
				curRow = grid.Rows[grid.RowCount - 2];
			}

			if ( curRow == null )
				return;

			int numCol = curRow.Cells.Count;
			for (int iCol = 0; iCol < numCol; iCol++)
			{
				// FormattedValue is stored, so the data keeps the text shown in the cell.
				string cellValue = curRow.Cells[iCol].FormattedValue.ToString();
				if (m_bOnNewRow)
					dataSet.Add( cellValue );
				else
					dataSet[iCol] = cellValue;
			}

			// An appended row goes to the end of the data; an edited one replaces the stored row
			// at the grid row's index.
			if (m_bOnNewRow) 
				dataSets.Add(dataSet);
			else
				dataSets[e.RowIndex] = dataSet;
			
			m_bOnNewRow = false;
		}

		private void m_BtnDelType_Click( object sender, EventArgs e )
		{
			MessageBox.Show( "This button is not implemented." );
		}

		/// <summary>
		/// After the user confirms, removes the current row from the grid and, when its index is
		/// within the stored rows, the same-index data row; the new row is left alone.
		/// </summary>
		private void m_BtnDelRow_Click( object sender, EventArgs e )
		{
			DataGridView grid = FindDataGrid();
			if ( grid == null || grid.CurrentRow.IsNewRow )
				return;

			DialogResult result =
				MessageBox.Show( "Are you sure you want to delete this row?", "Deleting Row",
							 MessageBoxButtons.YesNo, MessageBoxIcon.Question );
			if ( result == DialogResult.Yes )
			{
				DataGridViewRow currRow = grid.CurrentRow;

				GridInfo gridInfo = m_GridInfos[ m_Tabber.SelectedIndex ];
				List<List<string>> dataRows= gridInfo.GetRowData();
                if ( currRow.Index < dataRows.Count )
				{
					List<string> currDataRow= dataRows[currRow.Index];
					dataRows.Remove( currDataRow );
                }

                grid.Rows.Remove(grid.CurrentRow);
			}
		}
		
        #endregion

        /// <summary>
        /// Forwards tab changes to the host's callback, if one is set.
        /// </summary>
        private void m_Tabber_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_IndexChangedDelegate != null)
                m_IndexChangedDelegate();
        }

		#region Component Designer generated code

    	/// <summary>
    	/// On explicit disposal, frees the designer components container before the base control.
    	/// </summary>
    	protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_Tabber = new System.Windows.Forms.TabControl();
            this.m_BtnAddType = new System.Windows.Forms.Button();
            this.m_BtnDelType = new System.Windows.Forms.Button();
            this.m_BtnDelRow = new System.Windows.Forms.Button();
            this.m_BtnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_Tabber
            // 
            this.m_Tabber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_Tabber.Location = new System.Drawing.Point(3, 3);
            this.m_Tabber.Name = "m_Tabber";
            this.m_Tabber.SelectedIndex = 0;
            this.m_Tabber.Size = new System.Drawing.Size(485, 255);
            this.m_Tabber.TabIndex = 1;
            this.m_Tabber.SelectedIndexChanged += new System.EventHandler(this.m_Tabber_SelectedIndexChanged);
            // 
            // m_BtnAddType
            // 
            this.m_BtnAddType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnAddType.Location = new System.Drawing.Point(494, 59);
            this.m_BtnAddType.Name = "m_BtnAddType";
            this.m_BtnAddType.Size = new System.Drawing.Size(75, 23);
            this.m_BtnAddType.TabIndex = 2;
            this.m_BtnAddType.Text = "Add Type";
            this.m_BtnAddType.UseVisualStyleBackColor = true;
            this.m_BtnAddType.Visible = false;
            this.m_BtnAddType.Click += new System.EventHandler(this.m_BtnAddType_Click);
            // 
            // m_BtnDelType
            // 
            this.m_BtnDelType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnDelType.Location = new System.Drawing.Point(494, 88);
            this.m_BtnDelType.Name = "m_BtnDelType";
            this.m_BtnDelType.Size = new System.Drawing.Size(75, 23);
            this.m_BtnDelType.TabIndex = 3;
            this.m_BtnDelType.Text = "Delete Type";
            this.m_BtnDelType.UseVisualStyleBackColor = true;
            this.m_BtnDelType.Visible = false;
            this.m_BtnDelType.Click += new System.EventHandler(this.m_BtnDelType_Click);
            // 
            // m_BtnDelRow
            // 
            this
                .m_BtnDelRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnDelRow.Location = new System.Drawing.Point(494, 24);
            this.m_BtnDelRow.Name = "m_BtnDelRow";
            this.m_BtnDelRow.Size = new System.Drawing.Size(75, 23);
            this.m_BtnDelRow.TabIndex = 4;
            this.m_BtnDelRow.Text = "Delete Row";
            this.m_BtnDelRow.UseVisualStyleBackColor = true;
            this.m_BtnDelRow.Click += new System.EventHandler(this.m_BtnDelRow_Click);
            // 
            // m_BtnSave
            // 
            this.m_BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnSave.Location = new System.Drawing.Point(575, 24);
            this.m_BtnSave.Name = "m_BtnSave";
            this.m_BtnSave.Size = new System.Drawing.Size(75, 23);
            this.m_BtnSave.TabIndex = 5;
            this.m_BtnSave.Text = "Save";
            this.m_BtnSave.UseVisualStyleBackColor = true;
            this.m_BtnSave.Click += new System.EventHandler(this.m_BtnSave_Click);
            // 
            // TabbedGridDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_BtnSave);
            this.Controls.Add(this.m_BtnDelRow);
            this.Controls.Add(this.m_BtnDelType);
            this.Controls.Add(this.m_BtnAddType);
            this.Controls.Add(this.m_Tabber);
            this.Name = "TabbedGridDataControl";
            this.Size = new System.Drawing.Size(658, 261);
            this.ResumeLayout(false);
        }
		#endregion

		#region Token Info

		/// <summary>
		/// Pairs the token text with the index of the column whose cell template
		/// SetPrependTokenInfo replaces.
		/// </summary>
		public class TokenInfo
		{
            public string Token = "";
            public int Column = 0;
		}

		#endregion
	}
}
