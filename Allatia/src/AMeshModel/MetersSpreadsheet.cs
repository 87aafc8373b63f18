/*
 * A dialog that shows a list of meter points in an editable grid and lets the user export it to
 * CSV. The constructor picks the grid kind and columns from the exact generic point type, binds
 * the shared list and marks every item Unchanged. The grid's Load handler then hooks the grid
 * callbacks and the new-row defaults. OK uses each item's ObjectState and the list's DeletedItems
 * to decide whether to prompt. Export merges the saved column mapping with the type's default
 * mapping, trims and renames a DataTable to match, shows the export dialog and saves the mapping
 * the user accepts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using SyleRa.Grid_Stuff;
using ALLATIA.Core;
using AMeshModel.Meters;
using ALLATIA.Util;

namespace AMeshModel
{
  /// <summary>
  /// GridPt must derive from GridMeterPt, but the constructor matches types exactly, so a subclass
  /// other than the four listed ones is classed as Error.
  /// </summary>
  public class MetersSpreadsheet<GridPt> : Form where  GridPt : AMeshModel.Meters.GridMeterPt
  {
    /// <summary>
    /// Error is the fallback kind: it gets no columns, an empty grid type and no result columns.
    /// </summary>
    public enum GridType
    {
      Meter,
      MeterResult,
      MeterPick,
      MeterInstalled,
      Error
    }

    private GridType m_GridType;
    private bool m_bCanShowResults;
    private string m_ImportFilePath;
    private string m_ExportFilePath;
    /// <summary>
    /// These paths are built when each instance is created; the export path is read and then
    /// rewritten by the export button.
    /// </summary>
    private string m_importColMappingFilePath = DataPath.GetSmartGridDir() + @"\RawMeterImportParameters.xml";
    private string m_exportColMappingFilePath = DataPath.GetSmartGridDir() + @"\RawMeterExportParameters.xml";
    private string m_rawPointsFilePath;

    /// <summary>
    /// The same list instance is bound to the grid, so grid edits change these items and
    /// GridWasModified reads their states.
    /// </summary>
    protected SortableBindList<GridPt> m_DataSource;

    private IContainer components;
    private Button m_BtnOK;
    private Button m_BtnCancel;
    private Button m_BtnHelp;
    private ALLATIA_Grid_Mesh m_DetailsGrid;
    private Button m_BtnShowResults;
    private OpenFileDialog openFileDialog;
    private Button m_ExportButton;

    public string RawPointsFilePath
    {
      get { return m_rawPointsFilePath; }
      set { m_rawPointsFilePath = value; }
    }
     
    public SortableBindList<GridPt> DataSource
    {
      get { return m_DataSource; }
    }

    private ALLATIA_Grid_Mesh DetailsGrid
    {
      get { return m_DetailsGrid; }
    }

    /// <summary>
    /// The setter also enables or disables the button once it exists; the constructor writes the
    /// field directly, and the Load handler applies it to the button.
    /// </summary>
    protected bool CanShowResults
    {
      get { return m_bCanShowResults ; }
      set
      {
        m_bCanShowResults = value;
        if (m_BtnShowResults != null)
        {
          m_BtnShowResults.Enabled = m_bCanShowResults;
        }
      }
    }
    

    public MetersSpreadsheet(SortableBindList<GridPt> dataSource, bool canShowResults = true)
    {
      m_DataSource = dataSource;

      Type currentType = typeof(GridPt);
      // Equals on Type compares exact types, so inheritance between the point classes does not
      // affect which branch is taken.
      if(currentType.Equals(typeof(GridMeterPt)))
      {
        m_GridType = GridType.Meter;
      }
      else if (currentType.Equals(typeof(GridMeterResultPt)))
      {
          m_GridType = GridType.MeterResult;
      }
      else if (currentType.Equals(typeof(GridMeterPickPt)))
      {
          m_GridType = GridType.MeterPick;
      }
      else if (currentType.Equals(typeof(GridInstalledMeterPt)))
      {
          m_GridType = GridType.MeterInstalled;
      }
      else
      {
          m_GridType = GridType.Error;
      }

      // This has to run before the switch below, which uses DetailsGrid and m_BtnShowResults, both
      // created here.
      InitializeComponent();

      List<DataGridViewColumn> lstColumns;
      switch (m_GridType)
      {
          case GridType.Meter:
              lstColumns = GridMeterPt.GetColumns();
              DetailsGrid.GridType = "MetersGrid";
              // A plain meter grid has no result columns, so the canShowResults argument is
              // ignored for it.
              m_bCanShowResults = false;
              break;
          case GridType.MeterResult:
              lstColumns = GridMeterResultPt.GetColumns();
              DetailsGrid.GridType = "MetersResultGrid";
              m_bCanShowResults = canShowResults;
              break;
          case GridType.MeterPick:
              lstColumns = GridMeterPickPt.GetColumns();
              DetailsGrid.GridType = "MetersPickGrid";
              m_bCanShowResults = canShowResults;
              break;
          case GridType.MeterInstalled:
              lstColumns = GridInstalledMeterPt.GetColumns();
              DetailsGrid.GridType = "MetersInstalledGrid";
              // The installed kind leaves m_bCanShowResults at its default false and hides the
              // button outright.
              m_BtnShowResults.Visible = false;
              break;
          default:
              lstColumns = new List<DataGridViewColumn>();
              DetailsGrid.GridType = string.Empty;
              m_bCanShowResults = false;
              break;
      }

      foreach (DataGridViewColumn column in lstColumns)
      {
        DetailsGrid.AddColumn(column);
      }
      // Columns are added before binding so the bound properties land in the configured columns;
      // states are reset afterwards so items loaded from outside do not count as edits.
      DetailsGrid.DataSource = dataSource;
      ResetObjectState();

      this.Text = "Edit Small Cell/Meter Locations List";
      DetailsGrid.KeyColumn = "Index";
    }
    
    /// <summary>
    /// Handles the grid's Load event, wired in InitializeComponent; any failure shows the stack
    /// trace and closes the form.
    /// </summary>
    private void m_SiteGrid_Load(object sender, EventArgs e)
    {
      try
      {
        
        m_DetailsGrid.CellValueChangedCallback = GridCellValueChanged;
        m_DetailsGrid.AddNewRowCallback = GridAddNewRow;
        m_DetailsGrid.DeleteRowCallback = GridDeleteRow;
        // New rows created through the list get their Index, MeterID and Added state from
        // GetDefaultValuesForNewObject.
        DataSource.GetDefaultValuesForNewObject += GetDefaultValuesForNewObject;
        //until grid created there are no metrics there
        m_BtnShowResults.Enabled = m_bCanShowResults;
        DetailsGrid.SetContextMenus();
        DetailsGrid.ModifyContextMenusForColumns();
        m_DetailsGrid.SetColumnSettings();

        // The pick kind may keep m_bCanShowResults true from the constructor, but its toggle
        // button is hidden here.
        if (m_GridType == GridType.MeterPick)
        {
            m_BtnShowResults.Visible = false;
        }
      }
      catch (Exception err)
      {
        MessageBox.Show(err.StackTrace, "Unexpected Behavior.  Unable to open the dialog." + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        Close();
      }
    }

    private void ResetObjectState()
    {
      foreach (var item in DataSource)
      {
        item.ObjectState = ALLATIABaseObject.ObjectStateType.Unchanged;
      }
    }

    /// <summary>
    /// Returns true if any row was deleted or any remaining item is not Unchanged; an empty list
    /// with no deletions gives false.
    /// </summary>
    public bool GridWasModified()
    {
      if (DataSource.DeletedItems.Count > 0)
        return true;
      //Find out if an item has been modified
      foreach (var item in DataSource)
      {
        if (item.ObjectState != ALLATIABaseObject.ObjectStateType.Unchanged)
        {
          return true;
        }
      }
      return false;
    }

    private void m_BtnOK_Click(object sender, EventArgs e)
    {
      try
      {
        if (GridWasModified())
        {
            if (m_GridType != GridType.MeterPick)
            {
                // Yes closes with OK and No closes with Cancel; in both cases the list's filter is
                // removed first so the caller sees every row.
                DialogResult response = MessageBox.Show("There are unsaved changes. Do you want to save changes?", "Save File changes?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (response == System.Windows.Forms.DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.OK;
                    DataSource.RemoveFilter();
                }
                else if (response == DialogResult.No)
                {
                    this.DialogResult = DialogResult.Cancel;
                    DataSource.RemoveFilter();
                }
            }
        }
        else
        {
          this.DialogResult = DialogResult.OK;
          DataSource.RemoveFilter();

          
        }
      }
      catch (Exception )
      {
      }
    }

    /// <summary>
    /// Only GridMeterPt instances are filled in; marking them Added makes GridWasModified report
    /// the new row.
    /// </summary>
    private void GetDefaultValuesForNewObject(ALLATIABaseObject obj)
    {
      GridMeterPt gridMeterPt = obj as GridMeterPt;
      if (gridMeterPt != null)
      {
        int newIndex = GetNextAvailableIndex();
        gridMeterPt.Index = newIndex;
        gridMeterPt.MeterID = "Meter" + newIndex;
        gridMeterPt.ObjectState = ALLATIABaseObject.ObjectStateType.Added;
      }
    }

    /// <summary>
    /// Returns one more than the largest Index, starting from -1, so an empty list yields 0.
    /// Indexes 0, 3 and 7 give 8, and gaps are not reused. If the grid's source is not this list
    /// type, the result is 0.
    /// </summary>
    private int GetNextAvailableIndex()
    {
      int max = -1;
      SortableBindList<GridPt> dataSource = DetailsGrid.DataSource as SortableBindList<GridPt>;
      if (dataSource != null)
      {
        foreach (var data in dataSource)
        {
          if (data.Index > max)
            max = data.Index;
        }
      }
      return max+1;
    }

    private void m_BtnCancel_Click(object sender, EventArgs e)
    {
    }

    private void m_BtnExport_Click(object sender, EventArgs e)
    {
        // get the default columns
        BindingList<ALLATIA.Core.Meters.ColumnMapping> defaultColumns;
        // The pick kind reuses the result mapping; the installed kind falls to the empty default,
        // so every exported column is later dropped.
        switch (m_GridType)
        {
            case GridType.Meter:
                defaultColumns = GridMeterPt.GetColumnMapping();
                break;
            case GridType.MeterResult:
                defaultColumns = GridMeterResultPt.GetColumnMapping();
                break;
            case GridType.MeterPick:
                defaultColumns = GridMeterResultPt.GetColumnMapping();
                break;
            default:
                defaultColumns = new BindingList<ALLATIA.Core.Meters.ColumnMapping>();
                break;
        }
        
        //get column mappings
        ALLATIA.Core.Meters.FileColumnMappingParameters fcmp = ALLATIA.Core.Meters.FileColumnMappingParameters.ReadXML(m_exportColMappingFilePath);
        // A saved mapping only supplies MappedColumnName values to defaults with the same
        // PropertyName; saved entries with no default counterpart are discarded when the defaults
        // replace ColumnMappingParams below.
        if (fcmp != null)
        {
            //merge defaultcolumns to columns
            var currentColumns = fcmp.ColumnMappingParams.ToList();
            // Change events are suspended during the copy, and ResetBindings then raises one reset
            // notification for any bound view.
            defaultColumns.RaiseListChangedEvents = false;
            for (int i = 0; i < defaultColumns.Count; i++)
            {
                var defaultCM = defaultColumns[i];

                var cm = currentColumns.Find(item => 
                {
                    return item.PropertyName == defaultCM.PropertyName;
                });
                if (cm != null)
                {
                    defaultCM.MappedColumnName = cm.MappedColumnName;
                }
            }
            defaultColumns.RaiseListChangedEvents = true;
            defaultColumns.ResetBindings();
        }
        else
        {
            fcmp = new ALLATIA.Core.Meters.FileColumnMappingParameters();
        }
        fcmp.ColumnMappingParams = defaultColumns;

        //create data to export...
        var dt = ALLATIA.Core.Meters.Export.ConvertToDataTable(m_DataSource);

        //adjust columns based on mappings
        var currentDataSet = fcmp.ColumnMappingParams.ToList();
        var columnsToRemove = new List<DataColumn>();
        // Each table column is matched to a mapping by PropertyName. A match renames the column to
        // NotMappedColumnName and consumes the mapping, so leftovers are mappings with no data.
        // For example, with columns Index, MeterID and X and mappings Index, MeterID and Y, X is
        // removed from the table and Y from the mapping.
        foreach (DataColumn dc in dt.Columns)
        {
            var foundIndex = currentDataSet.FindIndex(item => 
                {
                    return item.PropertyName == dc.ColumnName;
                });
            if (foundIndex == -1)
            {
                columnsToRemove.Add(dc);
                continue;
            }
            var found = currentDataSet[foundIndex];
            dc.ColumnName = found.NotMappedColumnName;
            currentDataSet.RemoveAt(foundIndex);
        }

        // Removal waits until after the loop so the Columns collection is not changed while it is
        // being enumerated.
        foreach (var dc in columnsToRemove)
        {
            dt.Columns.Remove(dc);
        }
        foreach (var item in currentDataSet)
        {
            fcmp.ColumnMappingParams.Remove(item);
        }

        //now show the export dialog
        { 
            // If the dialog returns OK, its mapping is saved to the export path and becomes the
            // starting point for the next export; cancelling saves nothing.
            var dlg = new ALLATIA.Core.Meters.ExportDlg(fcmp, dt, "Export Meters");

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fcmp = dlg.mappingParameters;
                fcmp.WriteXML(m_exportColMappingFilePath);
            }
        }

        return;
      
    }

    private void m_BtnHelp_Click(object sender, EventArgs e)
    {
      ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("HelpMe");
    }

    #region ALLATIA_Grid_Support_Functions
    /// <summary>
    /// These callbacks are assigned in the Load handler and take no action, so edits are tracked
    /// through ObjectState and DeletedItems.
    /// </summary>
    private void GridCellValueChanged(string value)
    {
    }

    private void GridAddNewRow(string value)
    {
    }

    private void GridDeleteRow(string value)
    {
    }
    #endregion
   
    /// <summary>
    /// The out value is never null on return: a missing file or a null from ReadXML both yield an
    /// empty mapping and false.
    /// </summary>
    private bool TryGetColumnMapping(string path, out ALLATIA.Core.Meters.FileColumnMappingParameters fcmp)
    {
        
        fcmp = new ALLATIA.Core.Meters.FileColumnMappingParameters();

        if (!System.IO.File.Exists(path))
        {
            return false;
        }

        fcmp = ALLATIA.Core.Meters.FileColumnMappingParameters.ReadXML(path);
        if (fcmp == null)
        {
            fcmp = new ALLATIA.Core.Meters.FileColumnMappingParameters();
            return false;
        }
        return true;
    }

    private bool TryGetImportColumnMapping(out ALLATIA.Core.Meters.FileColumnMappingParameters fcmp)
    { 
        return TryGetColumnMapping(m_importColMappingFilePath, out fcmp);
    }

    private bool TryGetExportColumnMapping(out ALLATIA.Core.Meters.FileColumnMappingParameters fcmp)
    {
        return TryGetColumnMapping(m_exportColMappingFilePath, out fcmp);
    }

    /// <summary>
    /// The button text holds the toggle state. Showing requires m_bCanShowResults, but hiding does
    /// not, and both use the result type's output column names whatever the grid kind.
    /// </summary>
    private void m_BtnShowResults_Click(object sender, EventArgs e)
    {
        if (m_BtnShowResults.Text.Equals("Show Result Columns"))
        {
            if (m_bCanShowResults)
            {
                List<string> lstResultColumnNames = GridMeterResultPt.GetOutputColumnNames();
                DetailsGrid.ShowColumns(lstResultColumnNames);
                m_BtnShowResults.Text = "Hide Results";
            }
        }
        else
        {
            m_BtnShowResults.Text = "Show Result Columns";
            List<string> lstResultColumnNames = GridMeterResultPt.GetOutputColumnNames();
            DetailsGrid.HideColumns(lstResultColumnNames);
        }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and wires their handlers. The Cancel button has DialogResult Cancel, so
    /// clicking it closes the modal form without running any code of its own.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_BtnOK = new System.Windows.Forms.Button();
      this.m_BtnCancel = new System.Windows.Forms.Button();
      this.m_BtnShowResults = new System.Windows.Forms.Button();
      this.m_BtnHelp = new System.Windows.Forms.Button();
      this.m_DetailsGrid = new SyleRa.Grid_Stuff.ALLATIA_Grid_Mesh();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.m_ExportButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // m_BtnOK
      // 
      this.m_BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_BtnOK.Location = new System.Drawing.Point(804, 334);
      this.m_BtnOK.Name = "m_BtnOK";
      this.m_BtnOK.Size = new System.Drawing.Size(75, 23);
      this.m_BtnOK.TabIndex = 1;
      this.m_BtnOK.Text = "&OK";
      this.m_BtnOK.UseVisualStyleBackColor = true;
      this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
      // 
      // m_BtnCancel
      // 
      this.m_BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_BtnCancel.CausesValidation = false;
      this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_BtnCancel.Location = new System.Drawing.Point(885, 334);
      this.m_BtnCancel.Name = "m_BtnCancel";
      this.m_BtnCancel.Size = new System.Drawing.Size(75, 23);
      this.m_BtnCancel.TabIndex = 2;
      this.m_BtnCancel.Text = "&Cancel";
      this.m_BtnCancel.UseVisualStyleBackColor = true;
      this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
      // 
      // m_BtnShowResults
      // 
      this.m_BtnShowResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_BtnShowResults.Location = new System.Drawing.Point(655, 334);
      this.m_BtnShowResults.Name = "m_BtnShowResults";
      this.m_BtnShowResults.Size = new System.Drawing.Size(124, 23);
      this.m_BtnShowResults.TabIndex = 10;
      this.m_BtnShowResults.Text = "Show Result Columns";
      this.m_BtnShowResults.UseVisualStyleBackColor = true;
      this.m_BtnShowResults.Click += new System.EventHandler(this.m_BtnShowResults_Click);
      // 
      // m_BtnHelp
      // 
      this.m_BtnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_BtnHelp.Location = new System.Drawing.Point(966, 334);
      this.m_BtnHelp.Name = "m_BtnHelp";
      this.m_BtnHelp.Size = new System.Drawing.Size(75, 23);
      this.m_BtnHelp.TabIndex = 12;
      this.m_BtnHelp.Text = "Help";
      this.m_BtnHelp.UseVisualStyleBackColor = true;
      this.m_BtnHelp.Click += new System.EventHandler(this.m_BtnHelp_Click);
      // 
      // m_DetailsGrid
      // 
      this.m_DetailsGrid.AllowToolBarNavigation = true;
      this.m_DetailsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_DetailsGrid.CSV_Dir = null;
      this.m_DetailsGrid.CSV_DisplayFileDialog = true;
      this.m_DetailsGrid.CSV_File = null;
      this.m_DetailsGrid.CSV_NoHeaderUseTmpFile = false;
      this.m_DetailsGrid.DataSource = null;
      this.m_DetailsGrid.DisplayContextColShowHide = true;
      this.m_DetailsGrid.GridModified = false;
      this.m_DetailsGrid.KeyColumn = "";
      this.m_DetailsGrid.Location = new System.Drawing.Point(12, 12);
      this.m_DetailsGrid.Name = "m_DetailsGrid";
      this.m_DetailsGrid.Size = new System.Drawing.Size(1029, 311);
      this.m_DetailsGrid.TabIndex = 0;
      this.m_DetailsGrid.Load += new System.EventHandler(this.m_SiteGrid_Load);
      // 
      // m_ExportButton
      // 
      this.m_ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_ExportButton.Location = new System.Drawing.Point(12, 334);
      this.m_ExportButton.Name = "m_ExportButton";
      this.m_ExportButton.Size = new System.Drawing.Size(98, 23);
      this.m_ExportButton.TabIndex = 4;
      this.m_ExportButton.Text = "Export to CSV";
      this.m_ExportButton.UseVisualStyleBackColor = true;
      this.m_ExportButton.Click += new System.EventHandler(this.m_BtnExport_Click);
      // 
      // MetersSpreadsheet
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1053, 369);
      this.Controls.Add(this.m_ExportButton);
      this.Controls.Add(this.m_BtnShowResults);
      this.Controls.Add(this.m_BtnHelp);
      this.Controls.Add(this.m_BtnCancel);
      this.Controls.Add(this.m_BtnOK);
      this.Controls.Add(this.m_DetailsGrid);
      this.Name = "MetersSpreadsheet";
      this.ShowIcon = false;
      this.Text = "Meters Data";
      this.ResumeLayout(false);
    }
  }
}
