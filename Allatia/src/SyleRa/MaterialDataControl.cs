namespace SyleRa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;


    using DataGridViewNumericUpDownElements;


    /// <summary>
    /// Material data control.
    /// </summary>
    public class MaterialDataControl : UserControl
    {
        #region Public Properties

        #region MaterialFile
        /// <summary>
        /// Gets the ObstacleMaterialFile object.
        /// </summary>
        public ObstacleMaterialFile MaterialFile
        {
            get
            {
                // Stays null until SetBuildingMaterialFile succeeds, so callers must check it
                // before use.
                return m_MaterialFile;
            }
        }
        #endregion
        #endregion
        #region Private Members
        #region _Materials

        /// <summary>
        /// The materials.
        /// </summary>
        private List<Material> _Materials;
        #endregion
        #region m_bOnNewRow

        /// <summary>
        /// True if the grid's current row index equals the new row index.
        /// </summary>
        private bool m_bOnNewRow;
        #endregion
        #region _bOnNewDataTypeRow

        /// <summary>
        /// True if on a new data type reading.
        /// </summary>
        private bool _bOnNewDataTypeRow;
        #endregion
        #region _bPerformSortOnValidation

        /// <summary>
        /// True if the data grid should perform sorting after the current row has been validated.
        /// </summary>
        private bool _bPerformSortOnValidation;
        #endregion
        #region _bCurrentRowDirty

        /// <summary>
        /// True if the current row is dirty.
        /// </summary>
        private bool _bCurrentRowDirty;
        #endregion
        #region m_MaterialFile

        /// <summary>
        /// The ObstacleMaterialFile object.
        /// </summary>
        private ObstacleMaterialFile m_MaterialFile;
        #endregion
        #region m_MaterialTypes

        /// <summary>
        /// The material types.
        /// </summary>
        private Dictionary<string, List<Material>> m_MaterialTypes;
        #endregion
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MaterialDataControl class.
        /// </summary>
        public MaterialDataControl()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
            this.m_GridViewTypeData.Sorted += this.m_GridViewTypeData_Sorted;

            // Set the min/max values for the Thickness data grid column.
            this.m_dgcThickness.ValueType = typeof(decimal); // Must have this to set the Minimum and Maximum values.
            // These run after InitializeComponent, so they replace any Minimum or Maximum the
            // designer set on the column, such as the roughness Maximum. The column's ValueType
            // must already be decimal when they are assigned.
            this.m_dgcThickness.Minimum = (decimal)ObstacleMaterialFile.MIN_THICKNESS;
            this.m_dgcThickness.Maximum = (decimal)ObstacleMaterialFile.MAX_THICKNESS;

            // Set the min/max values for the RoughHeight data grid column.
            this.m_dgcRoughness.ValueType = typeof(decimal); // Must have this to set the Minimum and Maximum values.
            // The constants are cast to decimal because the numeric column takes its limits as
            // decimal.
            this.m_dgcRoughness.Minimum = (decimal)ObstacleMaterialFile.MIN_DELTA_H;
            this.m_dgcRoughness.Maximum = (decimal)ObstacleMaterialFile.MAX_DELTA_H;

            // Set the min/max values for the Attenuation data grid column.
            this.m_dgcAttenutation.ValueType = typeof(decimal); // Must have this to set the Minimum and Maximum values.
            this.m_dgcAttenutation.Minimum = (decimal)ObstacleMaterialFile.MIN_ATTENUATION;
            this.m_dgcAttenutation.Maximum = (decimal)ObstacleMaterialFile.MAX_ATTENUATION;

            // Set the min/max values for the Conductivity data grid column.
            this.m_dgcConductivity.ValueType = typeof(decimal); // Must have this to set the Minimum and Maximum values.
            this.m_dgcConductivity.Minimum = (decimal)ObstacleMaterialFile.MIN_CONDUCTIVITY;
            this.m_dgcConductivity.Maximum = (decimal)ObstacleMaterialFile.MAX_CONDUCTIVITY;

            // Set the min/max values for the Frequency data grid column.
            this.m_dgcFrequency.ValueType = typeof(decimal); // Must have this to set the Minimum and Maximum values.
            this.m_dgcFrequency.Minimum = (decimal)ObstacleMaterialFile.MIN_FREQUENCY;
            this.m_dgcFrequency.Maximum = (decimal)ObstacleMaterialFile.MAX_FREQUENCY;

            // Set the min/max values for the Permittivity data grid column.
            this.m_dgcPermittivity.ValueType = typeof(decimal); // Must have this to set the Minimum and Maximum values.
            this.m_dgcPermittivity.Minimum = (decimal)ObstacleMaterialFile.MIN_PERMITTIVITY;
            this.m_dgcPermittivity.Maximum = (decimal)ObstacleMaterialFile.MAX_PERMITTIVITY;
        }
        #endregion
        #region public bool SetBuildingMaterialFile ( string buildingMaterialFilename )

        /// <summary>
        /// Sets the material file to be used.
        /// </summary>
        /// <param name="buildingMaterialFilename">
        /// The material file name.
        /// </param>
        /// <returns>
        /// Returns true if material file name was valid and file  found.
        /// </returns>
        public bool SetBuildingMaterialFile(string buildingMaterialFilename)
        {
            // Null, empty and whitespace-only names are all rejected before the file system is
            // touched.
            if (string.IsNullOrWhiteSpace(buildingMaterialFilename) == true)
            {
                MessageBox.Show("Must have a valid material file name.", "Material File error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Validate the material file.
            if (File.Exists(buildingMaterialFilename) == false)
            {
                // File.Exists also returns false for a malformed path or one the process cannot
                // read, so this message covers those cases too.
                MessageBox.Show("Unable to find the material file: " + buildingMaterialFilename, "Material File error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The file object is only replaced after both checks pass, so a failed call keeps the
            // previous file and lists.
            this.m_MaterialFile = new ObstacleMaterialFile(buildingMaterialFilename);
            this.m_MaterialTypes = this.m_MaterialFile.GetObstacleMaterialTypes();
            // The file must yield a "Wall" key, because the dictionary indexer throws
            // KeyNotFoundException otherwise. The list is passed by reference, so edits made in
            // the grids change the lists held in m_MaterialTypes.
            this.SetMaterialTypes(this.m_MaterialTypes["Wall"]);
            return true;
        }
        #endregion
        #region public void SetMaterialTypes (List<Material> materials)

        /// <summary>
        /// Adds items to be edited.
        /// </summary>
        /// <param name="materials">
        /// Material types.
        /// </param>
        public void SetMaterialTypes(List<Material> materials)
        {
            // This keeps the caller's list, not a copy. Every add, edit and delete below goes
            // straight into it.
            this._Materials = materials;

            // Fill the DataGridView with the data.
            foreach (var material in materials)
            {
                object[] rowItems = { material.Name, material.Roughness, material.Thickness };
                // Rows are appended to any rows already in the grid. Grid row i matches
                // _Materials[i] only when the grid starts empty, and every handler below relies on
                // that match.
                this.m_GridViewType.Rows.Add(rowItems);
            }

            // Finish by showing the data of the first type.
            this.FillDataGrid(0);
        }
        #endregion
        #region Public Methods

        #region public void SetWallTypeFocusRow (int row, bool bFocusOnTypeData = true)

        /// <summary>
        /// Sets the focus to the row.
        /// </summary>
        /// <param name="row">
        /// The row.
        /// </param>
        /// <param name="bFocusOnTypeData">
        /// if set to <c>true</c> the type data grid gets the focus.
        /// </param>
        public void SetWallTypeFocusRow(int row, bool bFocusOnTypeData = true)
        {
            this.m_GridViewType.CurrentCell = this.m_GridViewType.Rows[row].Cells[0];
            this.m_GridViewType.Rows[row].Selected = true;

            // Finish by focusing on the first column.
            if (bFocusOnTypeData)
            {
                // Row 0 exists even for a type with no data, because the placeholder new row is
                // always there.
                this.m_GridViewTypeData.CurrentCell = this.m_GridViewTypeData.Rows[0].Cells[0];
                this.m_GridViewTypeData.Focus();
            }
        }
        #endregion

        #region public void Sort ( DataGridViewColumn column, ListSortDirection sortDirection )

        /// <summary>
        /// Sorts the type data grid on the specified column in the specified sort direction.
        /// </summary>
        /// <param name="column">
        /// The column to sort on.
        /// </param>
        /// <param name="sortDirection">
        /// The sort direction to use.
        /// </param>
        public void Sort(DataGridViewColumn column, ListSortDirection sortDirection)
        {
            // Sorting goes through m_GridViewTypeData_SortCompare, so the order is numeric. The
            // Sorted handler then puts the DataRows list in the same order as the grid.
            this.m_GridViewTypeData.Sort(column, sortDirection);
        }
        #endregion
        #endregion
        #region Private Methods

        #region private void FillDataGrid (int typeIndex)

        /// <summary>
        /// Fills the data grid view  with the data for the type.
        /// </summary>
        /// <param name="typeIndex">
        /// Index of the material type.
        /// </param>
        private void FillDataGrid(int typeIndex)
        {
            // The grid is cleared first so the new-row path below also leaves it empty.
            this.m_GridViewTypeData.Rows.Clear();

            //// Allow  empty row for data entry.
            if (typeIndex == this.m_GridViewType.NewRowIndex)
            {
                // m_GridViewType_RowValidated reads this flag to decide whether a committed row
                // becomes a new Material.
                this.m_bOnNewRow = true;
                return;
            }

            // Rows past the end of the list have no Material yet, so nothing is shown for them.
            if (this._Materials.Count > 0 && typeIndex < this._Materials.Count)
            {
                // Fill the DataGridView with the data.
                foreach (var data in this._Materials[typeIndex].DataRows)
                {
                    object[] rowItems = { data.Frequency, data.Conductivity, data.Permittivity, data.Attenuation };
                    int rowIndex = this.m_GridViewTypeData.Rows.Add(rowItems);
                    this.m_GridViewTypeData.Rows[rowIndex].Tag = data;
                }
            }
            
        }
        #endregion
        #region private void m_GridViewTypeData_SortCompare ( object sender, DataGridViewSortCompareEventArgs e )

        /// <summary>
        /// Handles the SortCompare event of the m_GridViewTypeData control.  Need to do our sorting,
        /// as it is handled as text and not numbers.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewSortCompareEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewTypeData_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // With a null on either side, the grid falls back to its own comparison.
            if (e.CellValue1 == null || e.CellValue2 == null)
            {
                e.Handled = false;
                return;
            }

            var key1 = 0.0;
            var key2 = 0.0;

            // Text that does not parse sorts as 0.
            double.TryParse(e.CellValue1.ToString(), out key1);
            double.TryParse(e.CellValue2.ToString(), out key2);

            // This compares numbers, not text. Sorted as text, "100.0" would come before "12.5";
            // here 12.5 < 100 gives -1.
            e.SortResult = key1 > key2 ? 1 : key1 < key2 ? -1 : 0;

            // Handle sorting by Double type.
            e.Handled = true;
        }
        #endregion
        #region private void m_GridViewTypeData_Sorted ( object sender, EventArgs e )

        /// <summary>
        /// Handles the Sorted event of the m_GridViewTypeData control.  Keeps the data list in grid order.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewTypeData_Sorted(object sender, EventArgs e)
        {
            if (this.m_GridViewType.CurrentRow == null || this._Materials == null || this.m_GridViewType.CurrentRow.Index >= this._Materials.Count)
            {
                return;
            }

            var dataRows = this._Materials[this.m_GridViewType.CurrentRow.Index].DataRows;
            var ordered = this.m_GridViewTypeData.Rows.Cast<DataGridViewRow>().Select(row => row.Tag as Material.Data).Where(data => data != null).ToList();
            if (ordered.Count != dataRows.Count)
            {
                return;
            }

            for (int i = 0; i < ordered.Count; i++)
            {
                dataRows[i] = ordered[i];
            }
        }
        #endregion

        #region private void m_GridViewType_RowEnter ( object sender, DataGridViewCellEventArgs e )

        /// <summary>
        /// Handles the RowEnter event of the m_GridViewType control.  Fill in the Data grid with the new material data.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewType_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Cleared for a row entered without the row before being validated (Mono's Rows.Add
            // moves the current cell off the new row so); FillDataGrid sets it for the new row.
            this.m_bOnNewRow = false;
            this.FillDataGrid(e.RowIndex);
        }
        #endregion
        #region private void m_BtnDelType_Click ( object sender, EventArgs e )

        /// <summary>
        /// Handles the Click event of the m_BtnDelType control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void m_BtnDelType_Click(object sender, EventArgs e)
        {
            // The count includes the placeholder new row, so a count of 1 means there is no real
            // type to delete.
            if (this.m_GridViewType.Rows.Count <= 1)
            {
                return;
            }

            // The button has CausesValidation off, so clicking it does not validate the grid. The
            // current row may still hold unvalidated edits.
            if (this.m_GridViewType.CurrentRow == null || this.m_GridViewType.CurrentRow.IsNewRow)
            {
                return;
            }

            var result = MessageBox.Show(
                "Deleting the currently selected entry will delete all information with this entry!\nAre you sure you want to delete this entry?",
                "Query",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                var dataType = this.m_GridViewType.CurrentRow;
                // The match is on the displayed name, compared ordinally and case-sensitively. If
                // several materials share a name, only the first is removed.
                var key = dataType.Cells[0].FormattedValue.ToString();
                foreach (var material in this._Materials)
                {
                    if (material.Name != key)
                    {
                        continue;
                    }

                    // The break must follow Remove. Going on with the foreach after changing the
                    // list would throw InvalidOperationException.
                    this._Materials.Remove(material);
                    break;
                }

                // The grid row is removed whether or not a material with that name was found.
                this.m_GridViewType.Rows.Remove(dataType);
            }
        }
        #endregion

        #region private void m_BtnDelData_Click (object sender, EventArgs e)

        /// <summary>
        /// Handles the Click event of the m_BtnDelData control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void m_BtnDelData_Click(object sender, EventArgs e)
        {
            // As with types, a count of 1 means only the placeholder row is left.
            if (this.m_GridViewTypeData.Rows.Count <= 1)
            {
                return;
            }

            if (this.m_GridViewTypeData.CurrentRow == null || this.m_GridViewTypeData.CurrentRow.IsNewRow)
            {
                return;
            }

            var result = MessageBox.Show(
                "Deleting the currently selected entry will delete all information with this entry!\nAre you sure you want to delete this entry?",
                "Query",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                var dataType = this.m_GridViewTypeData.CurrentRow;
                // double.Parse throws when the text is not a number. The key is the displayed
                // frequency, shown with one decimal place.
                var key = double.Parse(dataType.Cells[0].FormattedValue.ToString());

                var materialType = this.m_GridViewType.CurrentRow;
                var type = materialType.Cells[0].FormattedValue.ToString();
                foreach (var material in this._Materials)
                {
                    if (material.Name != type)
                    {
                        continue;
                    }

                    foreach (var data in material.DataRows)
                    {
                        // The match uses exact double equality, and only the first equal entry is
                        // removed.
                        if (data.Frequency != key)
                        {
                            continue;
                        }

                        // Removing ends the loop here, because the enumerator would throw if
                        // iteration went on.
                        material.DataRows.Remove(data);
                        break;
                    }

                    break;
                }

                // The grid row is removed even if no data entry matched.
                this.m_GridViewTypeData.Rows.Remove(dataType);
            }
        }
        #endregion

        #region private void UpdateMaterialType (Material material)

        /// <summary>
        /// Update the material object with the current data in the grid.
        /// </summary>
        /// <param name="material">
        /// The material.
        /// </param>
        private void UpdateMaterialType(Material material)
        {
            // Values are read from the current row, not from the row named in an event. Callers
            // must use this only while the row being edited is current.
            var dataRow = this.m_GridViewType.CurrentRow;
            if (dataRow == null || dataRow.Cells.Count == 0)
            {
                return;
            }

            // Get current row it the data grid view.
            string strWallType = dataRow.Cells[0].FormattedValue.ToString();
            double delta = 0.0;
            double thickness = 0.0;
            // An empty roughness cell formats as its NullValue "0.01", so delta becomes 0.01. An
            // empty thickness cell likewise gives 0.1. Text that does not parse leaves the value
            // at 0.
            double.TryParse(dataRow.Cells[1].FormattedValue.ToString(), out delta);
            double.TryParse(dataRow.Cells[2].FormattedValue.ToString(), out thickness);

            // Update the material object.
            material.Name = strWallType;
            material.Roughness = delta;
            material.Thickness = thickness;
        }
        #endregion

        #region private void UpdateMaterialTypeData (Material.Data data)

        /// <summary>
        /// Update the meterial data object with the current data in the grid.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        private void UpdateMaterialTypeData(Material.Data data)
        {
            // Values come from the current row of the data grid.
            var dataRow = this.m_GridViewTypeData.CurrentRow;
            if (dataRow == null || dataRow.Cells.Count == 0)
            {
                return;
            }

            // Get current row it the data grid view.
            double frequency = 0.0;
            // These columns have no NullValue, so an empty cell formats as "". TryParse then fails
            // and the field stays 0.
            double conductivity = 0.0;
            double permittivity = 0.0;
            double attenuation = 0.0;
            double.TryParse(dataRow.Cells[0].FormattedValue.ToString(), out frequency);
            double.TryParse(dataRow.Cells[1].FormattedValue.ToString(), out conductivity);
            double.TryParse(dataRow.Cells[2].FormattedValue.ToString(), out permittivity);
            double.TryParse(dataRow.Cells[3].FormattedValue.ToString(), out attenuation);

            // Update the material object.
            data.Frequency = frequency;
            data.Conductivity = conductivity;
            data.Permittivity = permittivity;
            data.Attenuation = attenuation;
        }
        #endregion
        #region private void m_GridViewType_RowValidating ( object sender, DataGridViewCellCancelEventArgs e )

        /// <summary>
        /// Handles the RowValidating event of the m_GridViewType control.  Make sure there is a name in the first column.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellCancelEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewType_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
          var theRow = this.m_GridViewType.CurrentRow;
          if (theRow == null)
          {
            return;
          }

          // An untouched placeholder row is let through, so moving off it does not ask for a name.
          if (theRow.IsNewRow && !this.m_GridViewType.IsCurrentRowDirty)
          {
            return;
          }

          // check the first cell for a valid name  
          if (theRow.Cells[0].Value == null || string.IsNullOrWhiteSpace(theRow.Cells[0].Value.ToString()))
          {
            // Cancelling keeps the user on this row until a name is entered.
            e.Cancel = true;
            MessageBox.Show("Please enter a name for this material type.", "Type Name");
            
            // Focus goes to the name cell so the user can type the missing name right away.
            this.m_GridViewType.CurrentCell = this.m_GridViewType.Rows[theRow.Index].Cells[0];
          }
        }
        #endregion
        #region private void m_GridViewType_RowValidated ( object sender, DataGridViewCellEventArgs e )

        /// <summary>
        /// Handles the RowValidated event of the m_GridViewType control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewType_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Get the current row in the data grid.
            if (this.m_GridViewType.CurrentRow.IsNewRow)
            {
                // The user left the placeholder without committing it, so nothing is added.
                this.m_bOnNewRow = false; 
                return;
            }

            // Once typed into, the former placeholder is no longer IsNewRow. The flag set in
            // FillDataGrid marks it as the row to append. Appending at the end keeps grid row i
            // matched to _Materials[i].
            if (this.m_bOnNewRow)
            {
                Material newMaterial = new Material();
                // This reads the current row, which is still the committed row while RowValidated
                // runs.
                this.UpdateMaterialType(newMaterial);
                this._Materials.Add(newMaterial);
            }

            this.m_bOnNewRow = false;
        }
        #endregion
        #region private void m_GridViewType_RowLeave ( object sender, DataGridViewCellEventArgs e )

        /// <summary>
        /// Handles the RowLeave event of the m_GridViewType control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewType_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
        }
        #endregion
        #region private void m_GridViewType_CellValueChanged ( object sender, DataGridViewCellEventArgs e )

        /// <summary>
        /// Handles the CellValueChanged event of the m_GridViewType control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.
        /// </param>

        private void m_GridViewType_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header events (-1) and rows not yet in the list are skipped. New rows reach the list
            // through RowValidated.
            // UpdateMaterialType reads the current row, so only a change in the current row is
            // taken (rows filled in by Rows.Add may raise this for other rows).
            if (e.RowIndex == -1 || this._Materials == null || e.RowIndex >= this._Materials.Count
                || this.m_GridViewType.CurrentRow == null || e.RowIndex != this.m_GridViewType.CurrentRow.Index)
            {
                return;
            }

            Material material = this._Materials[e.RowIndex];
            this.UpdateMaterialType(material);
        }
        #endregion

        #region private void m_GridViewTypeData_RowEnter ( object sender, DataGridViewCellEventArgs e )

        /// <summary>
        /// Handles the RowEnter event of the m_GridViewTypeData control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewTypeData_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The flag is set here, and cleared here too for a row entered without the row before
            // being validated (Mono's Rows.Add moves the current cell off the new row so).
            // m_GridViewTypeData_RowValidated clears it.
            this._bOnNewDataTypeRow = e.RowIndex == this.m_GridViewTypeData.NewRowIndex;
        }
        #endregion
        #region private void m_GridViewTypeData_RowValidating ( object sender, DataGridViewCellCancelEventArgs e )

        /// <summary>
        /// Handles the RowValidating event of the m_GridViewTypeData control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellCancelEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewTypeData_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // A typed-into placeholder has already stopped being IsNewRow, so this only skips an
            // untouched one.
            if (this.m_GridViewTypeData.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }

            // Rows with no edits neither add data nor trigger a re-sort.
            if (!this.m_GridViewTypeData.IsCurrentRowDirty)
            {
                return;
            }

            // Both flags are read and cleared by m_GridViewTypeData_RowValidated.
            this._bPerformSortOnValidation = true; // Changed the data; need to sort the data after validating the row.
            this._bCurrentRowDirty = true;
        }
        #endregion
        #region private void m_GridViewTypeData_RowValidated ( object sender, DataGridViewCellEventArgs e )

        /// <summary>
        /// Handles the RowValidated event of the m_GridViewTypeData control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewTypeData_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (this.m_GridViewTypeData.CurrentCell == null
                || this.m_GridViewType.CurrentCell == null)
            {
                return;
            }

            // The selected type is a row with no Material yet, so there is nowhere to add data.
            if (this.m_GridViewType.CurrentCell.RowIndex >= this._Materials.Count)
            {
                return;
            }

            // A Data entry is added only when the row was entered as the placeholder and then
            // edited.
            if (this._bOnNewDataTypeRow && this._bCurrentRowDirty)
            {
                Material.Data newData = new Material.Data();
                this.UpdateMaterialTypeData(newData);
                this._Materials[this.m_GridViewType.CurrentCell.RowIndex].DataRows.Add(newData);
                this.m_GridViewTypeData.Rows[e.RowIndex].Tag = newData;
            }

            // These flags are cleared on every validated row, so a stale flag cannot carry over to
            // the next row.
            this._bCurrentRowDirty = false;
            this._bOnNewDataTypeRow = false;

            if (!this._bPerformSortOnValidation)
            {
                return;
            }

            // Cleared before sorting, because the grid sort can raise more row events.
            this._bPerformSortOnValidation = false;

            //// Sort the data in the Material Data list.
            this._Materials[this.m_GridViewType.CurrentCell.RowIndex].DataRows.Sort((x, y) => x.Frequency.CompareTo(y.Frequency));

            //// Sort the data in the Data grid view.
            this.m_GridViewTypeData.Sort(this.m_GridViewTypeData.Columns[0], ListSortDirection.Ascending);
        }
        #endregion
        #region private void m_GridViewTypeData_CellValueChanged ( object sender, DataGridViewCellEventArgs e )

        /// <summary>
        /// Handles the CellValueChanged event of the m_GridViewTypeData control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.
        /// </param>
        private void m_GridViewTypeData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // There is no selected type, so there is no Material to write to.
            if (this.m_GridViewType.CurrentRow == null)
            {
                return;
            }

            // Header events, a missing list and a type row that is not yet a Material are all
            // ignored.
            if (e.RowIndex == -1 || this._Materials == null || this.m_GridViewType.CurrentRow.Index >= this._Materials.Count)
            {
                return;
            }

            Material material = this._Materials[this.m_GridViewType.CurrentRow.Index];
            // Rows past the end of DataRows are new entries. m_GridViewTypeData_RowValidated adds
            // them. UpdateMaterialTypeData reads the current row, so only its changes are taken.
            if (e.RowIndex < material.DataRows.Count && this.m_GridViewTypeData.CurrentRow != null
                && e.RowIndex == this.m_GridViewTypeData.CurrentRow.Index)
            {
                this.UpdateMaterialTypeData(material.DataRows[e.RowIndex]);
            }
        }
        #endregion

        #endregion

        #region Designer Components

        private System.Windows.Forms.GroupBox m_GBMaterialType;
        private System.Windows.Forms.Button m_BtnDelType;
        private Grid_Stuff.RowValidatingDataGridView m_GridViewType;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_dgcRoughness;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_dgcThickness;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_dgcFrequency;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_dgcConductivity;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_dgcPermittivity;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_dgcAttenutation;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_dgcTypeName;
        private System.Windows.Forms.GroupBox m_GBMaterialData;
        private System.Windows.Forms.Button m_BtnDelData;
        private Grid_Stuff.RowValidatingDataGridView m_GridViewTypeData;
        private System.ComponentModel.IContainer components;
        #endregion

        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// This method is required for Windows Forms Designer support.  Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_GBMaterialType = new System.Windows.Forms.GroupBox();
            this.m_BtnDelType = new System.Windows.Forms.Button();
            this.m_GridViewType = new Grid_Stuff.RowValidatingDataGridView();
            this.m_dgcTypeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_dgcRoughness = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.m_dgcThickness = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.m_GridViewTypeData = new Grid_Stuff.RowValidatingDataGridView();
            this.m_dgcFrequency = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.m_dgcConductivity = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.m_dgcPermittivity = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.m_dgcAttenutation = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.m_GBMaterialData = new System.Windows.Forms.GroupBox();
            this.m_BtnDelData = new System.Windows.Forms.Button();
            this.m_GBMaterialType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridViewType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridViewTypeData)).BeginInit();
            this.m_GBMaterialData.SuspendLayout();
            this.SuspendLayout();
            // m_GBMaterialType
            this.m_GBMaterialType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_GBMaterialType.Controls.Add(this.m_BtnDelType);
            this.m_GBMaterialType.Controls.Add(this.m_GridViewType);
            this.m_GBMaterialType.Location = new System.Drawing.Point(3, 3);
            this.m_GBMaterialType.MinimumSize = new System.Drawing.Size(0, 155);
            this.m_GBMaterialType.Name = "m_GBMaterialType";
            this.m_GBMaterialType.Size = new System.Drawing.Size(605, 155);
            this.m_GBMaterialType.TabIndex = 11;
            this.m_GBMaterialType.TabStop = false;
            this.m_GBMaterialType.Text = "Wall Types:";
            // m_BtnDelType
            this.m_BtnDelType.CausesValidation = false;
            this.m_BtnDelType.Location = new System.Drawing.Point(522, 15);
            this.m_BtnDelType.Name = "m_BtnDelType";
            this.m_BtnDelType.Size = new System.Drawing.Size(75, 23);
            this.m_BtnDelType.TabIndex = 5;
            this.m_BtnDelType.Text = "Delete Type";
            this.m_BtnDelType.UseVisualStyleBackColor = true;
            this.m_BtnDelType.Click += new System.EventHandler(this.m_BtnDelType_Click);
            // m_GridViewType
            this.m_GridViewType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_GridViewType.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_GridViewType.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_GridViewType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_dgcTypeName,
            this.m_dgcRoughness,
            this.m_dgcThickness});
            this.m_GridViewType.Location = new System.Drawing.Point(16, 15);
            this.m_GridViewType.MultiSelect = false;
            this.m_GridViewType.Name = "m_GridViewType";
            this.m_GridViewType.Size = new System.Drawing.Size(500, 134);
            this.m_GridViewType.TabIndex = 4;
            this.m_GridViewType.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_GridViewType_CellValueChanged);
            this.m_GridViewType.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_GridViewType_RowEnter);
            this.m_GridViewType.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_GridViewType_RowLeave);
            this.m_GridViewType.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_GridViewType_RowValidated);
            this.m_GridViewType.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.m_GridViewType_RowValidating);
            // m_dgcTypeName
            this.m_dgcTypeName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.m_dgcTypeName.HeaderText = "Type Name";
            this.m_dgcTypeName.Name = "m_dgcTypeName";
            this.m_dgcTypeName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_dgcTypeName.Width = 61;
            // m_dgcRoughness
            this.m_dgcRoughness.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_dgcRoughness.DecimalPlaces = 2;
            dataGridViewCellStyle1.Format = "N4";
            dataGridViewCellStyle1.NullValue = "0.01";
            this.m_dgcRoughness.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_dgcRoughness.FillWeight = 60F;
            this.m_dgcRoughness.HeaderText = "Delta h surface roughness (m)";
            this.m_dgcRoughness.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_dgcRoughness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.m_dgcRoughness.Name = "m_dgcRoughness";
            this.m_dgcRoughness.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // m_dgcThickness
            this.m_dgcThickness.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_dgcThickness.DecimalPlaces = 2;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = "0.1";
            this.m_dgcThickness.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_dgcThickness.FillWeight = 40F;
            this.m_dgcThickness.HeaderText = "Thickness (m)";
            this.m_dgcThickness.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_dgcThickness.Name = "m_dgcThickness";
            this.m_dgcThickness.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // m_GridViewTypeData
            this.m_GridViewTypeData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_GridViewTypeData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_GridViewTypeData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_GridViewTypeData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_dgcFrequency,
            this.m_dgcConductivity,
            this.m_dgcPermittivity,
            this.m_dgcAttenutation});
            this.m_GridViewTypeData.Location = new System.Drawing.Point(18, 19);
            this.m_GridViewTypeData.MultiSelect = false;
            this.m_GridViewTypeData.Name = "m_GridViewTypeData";
            this.m_GridViewTypeData.Size = new System.Drawing.Size(500, 150);
            this.m_GridViewTypeData.TabIndex = 5;
            this.m_GridViewTypeData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_GridViewTypeData_CellValueChanged);
            this.m_GridViewTypeData.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_GridViewTypeData_RowEnter);
            this.m_GridViewTypeData.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_GridViewTypeData_RowValidated);
            this.m_GridViewTypeData.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.m_GridViewTypeData_RowValidating);
            this.m_GridViewTypeData.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.m_GridViewTypeData_SortCompare);
            // m_dgcFrequency
            this.m_dgcFrequency.DecimalPlaces = 1;
            dataGridViewCellStyle3.Format = "N1";
            this.m_dgcFrequency.DefaultCellStyle = dataGridViewCellStyle3;
            this.m_dgcFrequency.HeaderText = "Frequency (MHz)";
            this.m_dgcFrequency.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_dgcFrequency.Name = "m_dgcFrequency";
            this.m_dgcFrequency.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.m_dgcFrequency.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // m_dgcConductivity
            this.m_dgcConductivity.DecimalPlaces = 6;
            dataGridViewCellStyle4.Format = "N6";
            this.m_dgcConductivity.DefaultCellStyle = dataGridViewCellStyle4;
            this.m_dgcConductivity.HeaderText = "Conductivity (mS/m)";
            this.m_dgcConductivity.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_dgcConductivity.Name = "m_dgcConductivity";
            this.m_dgcConductivity.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // m_dgcPermittivity
            this.m_dgcPermittivity.DecimalPlaces = 1;
            dataGridViewCellStyle5.Format = "N1";
            this.m_dgcPermittivity.DefaultCellStyle = dataGridViewCellStyle5;
            this.m_dgcPermittivity.HeaderText = "Permittivity";
            this.m_dgcPermittivity.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_dgcPermittivity.Name = "m_dgcPermittivity";
            this.m_dgcPermittivity.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // m_dgcAttenutation
            this.m_dgcAttenutation.DecimalPlaces = 1;
            dataGridViewCellStyle6.Format = "N1";
            this.m_dgcAttenutation.DefaultCellStyle = dataGridViewCellStyle6;
            this.m_dgcAttenutation.HeaderText = "Attenuation (dB)";
            this.m_dgcAttenutation.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_dgcAttenutation.Name = "m_dgcAttenutation";
            this.m_dgcAttenutation.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // m_GBMaterialData
            this.m_GBMaterialData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_GBMaterialData.Controls.Add(this.m_BtnDelData);
            this.m_GBMaterialData.Controls.Add(this.m_GridViewTypeData);
            this.m_GBMaterialData.Location = new System.Drawing.Point(3, 179);
            this.m_GBMaterialData.MinimumSize = new System.Drawing.Size(0, 179);
            this.m_GBMaterialData.Name = "m_GBMaterialData";
            this.m_GBMaterialData.Size = new System.Drawing.Size(605, 179);
            this.m_GBMaterialData.TabIndex = 10;
            this.m_GBMaterialData.TabStop = false;
            this.m_GBMaterialData.Text = "Wall Type Data:";
            // m_BtnDelData
            this.m_BtnDelData.Location = new System.Drawing.Point(524, 19);
            this.m_BtnDelData.Name = "m_BtnDelData";
            this.m_BtnDelData.Size = new System.Drawing.Size(75, 23);
            this.m_BtnDelData.TabIndex = 6;
            this.m_BtnDelData.Text = "Delete Data";
            this.m_BtnDelData.UseVisualStyleBackColor = true;
            this.m_BtnDelData.Click += new System.EventHandler(this.m_BtnDelData_Click);
            // MaterialDataControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_GBMaterialType);
            this.Controls.Add(this.m_GBMaterialData);
            this.Name = "MaterialDataControl";
            this.Size = new System.Drawing.Size(613, 365);
            this.m_GBMaterialType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_GridViewType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridViewTypeData)).EndInit();
            this.m_GBMaterialData.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
