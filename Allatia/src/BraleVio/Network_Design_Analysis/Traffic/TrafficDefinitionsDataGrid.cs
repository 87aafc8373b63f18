/*
 * Shows traffic service definitions in a grid with two modes chosen by AllowEditing. In editing
 * mode each row is one definition with a typed name and a service-flow combo. In selection mode
 * each row is one in-use service picked from a combo of defined names, and the other columns are
 * read-only. SetData takes the in-use names and the definitions and rebuilds the rows for the
 * current mode. RowValidating rejects duplicate names, and blank ones when editing; RowValidated
 * then writes each edited row back into the definitions or the in-use list.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ALLATIA.Core.Traffic;

#endregion

namespace BraleVio.Network_Design_Analysis.Traffic
{
  /// <summary>
  /// Grid whose first two columns are swapped between the name/flow pairs by AllowEditing, while
  /// the rate and activity columns stay at positions 2 to 4 that the handlers read by index.
  /// </summary>
  public class TrafficDefinitionsDataGrid : SyleRa.Grid_Stuff.RowValidatingDataGridView
  {
    #region Constructors

    public TrafficDefinitionsDataGrid()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The grid registers itself with the container before its columns are built, so the container
    /// will dispose it.
    /// </summary>
    public TrafficDefinitionsDataGrid(System.ComponentModel.IContainer container)
    {
      container.Add(this);

      InitializeComponent();
    }
    #endregion

    #region Variables

    private const int MAX_NUM_OF_ROWS = 5;

    private bool m_bAllowEditing;
    /// <summary>
    /// One entry per row in selection mode, kept in row order because UpdateRow and RowValidated
    /// index it by row number.
    /// </summary>
    private List<string> m_InUseServiceNames = new List<string>();

    private PsTrafficDefinitionsInfo m_DefsInfo = new PsTrafficDefinitionsInfo();

    /// <summary>
    /// Set while rows are removed in bulk so RowValidated ignores the validation events those
    /// removals raise.
    /// </summary>
    private bool m_bDeletingRows;

    private System.ComponentModel.IContainer components;
    private DataGridViewComboBoxColumn m_ColServiceName;
    private DataGridViewTextBoxColumn m_ColServiceNameEdit;
    private DataGridViewTextBoxColumn m_ColServiceFlow;
    private DataGridViewComboBoxColumn m_ColServiceFlowCombo;
    private DataGridViewTextBoxColumn m_ColDLDataRate;
    private DataGridViewTextBoxColumn m_ColULDataRate;
    private DataGridViewTextBoxColumn m_ColActivityPercent;

    #endregion

    #region Properties

    /// <summary>
    /// The setter assumes the two name/flow columns sit at indexes 0 and 1; it only swaps columns
    /// and read-only flags, so SetData must be called again to rebuild the rows.
    /// </summary>
    public bool AllowEditing
    {
      get { return m_bAllowEditing; }
      set
      {
        m_bAllowEditing = value;

        // The second RemoveAt(0) removes what was column 1, since the first removal shifts it to
        // index 0.
        Columns.RemoveAt(0);
        Columns.RemoveAt(0);
        foreach (DataGridViewColumn col in Columns)
        {
          // Only the rate and activity columns remain here; the inserted name and flow columns
          // keep their own read-only settings.
          col.ReadOnly = !m_bAllowEditing;
        }
        if (m_bAllowEditing)
        {
          // Inserting the flow column first and then the name column at index 0 leaves the name at
          // 0 and the flow at 1.
          Columns.Insert(0, m_ColServiceFlowCombo);
          Columns.Insert(0, m_ColServiceNameEdit);
        }
        else
        {
          Columns.Insert(0, m_ColServiceFlow);
          Columns.Insert(0, m_ColServiceName);
        }
      }
    }
    /// <summary>
    /// Returns the live list, so the caller sees every rename that the grid applies to it.
    /// </summary>
    public List<string> InUseServiceNames
    {
      get { return m_InUseServiceNames; }
    }

    public PsTrafficDefinitionsInfo Definitions
    {
      get { return m_DefsInfo; }
    }

    #endregion

    #region Public Procedures

    /// <summary>
    /// Replaces the choices of the flow combo that is shown only in editing mode.
    /// </summary>
    public void SetServiceFlowTypes(string[] serviceFlowTypes)
    {
      m_ColServiceFlowCombo.Items.Clear();
      m_ColServiceFlowCombo.Items.AddRange(serviceFlowTypes);
    }

    /// <summary>
    /// New rows are appended after the old ones, and then the old ones are removed from the top.
    /// For example, 3 old rows and 2 definitions give 5 rows, and removing 3 leaves the 2 new ones.
    /// A definition that is not the LTE type gets a row of default values.
    /// </summary>
    private void SetDataEditable()
    {
      //clear all the rows
      int numRows = AllowUserToAddRows ? Rows.Count-1 : Rows.Count;
      foreach (PsTrafficDefinitionInfo defn in m_DefsInfo)
      {
        PsTrafficDefinitionInfoLTE pLte = defn as PsTrafficDefinitionInfoLTE;
        if (pLte != null)
        {
          object[] val = { pLte.ServiceName, pLte.ServiceFlow, pLte.DownlinkDataRate, pLte.UplinkDataRate, pLte.ActivityPercent };
          Rows.Add(val);
        }
        else
        {
          PsTrafficDefinitionInfoLTE info = new PsTrafficDefinitionInfoLTE();
          object[] values = { info.ServiceName, info.ServiceFlow, info.DownlinkDataRate, info.UplinkDataRate, info.ActivityPercent };
          Rows.Add(values);
        }
      }

      m_bDeletingRows = true;
      for (int i = 0; i < numRows; i++)
      {
        Rows.RemoveAt(0);
      }
      m_bDeletingRows = false;
    }

    /// <summary>
    /// The flag stays set for the whole rebuild, so both the removals and the additions are ignored
    /// by RowValidated.
    /// </summary>
    private void SetDataUnEditable()
    {
      m_bDeletingRows = true;
      m_ColServiceName.Items.Clear();
      //clear all the rows
      int numRows = Rows.Count;
      for (int i = 0; i < numRows; i++)
      {
        DataGridViewRow row = Rows[0];
        Rows.Remove(row);
      }
      foreach (PsTrafficDefinitionInfo defn in m_DefsInfo)
      {
        // Every definition name is offered in the combo, with a null definition listed as an empty
        // string.
        m_ColServiceName.Items.Add(defn == null ? "" : defn.ServiceName);
      }
      //add a blank value
      m_ColServiceName.Items.Add("");

      // One row per in-use name; a name with no LTE definition gets a row of default values.
      foreach (string serviceInUse in m_InUseServiceNames)
      {
        PsTrafficDefinitionInfoLTE pLte = m_DefsInfo.GetInfo(serviceInUse) as PsTrafficDefinitionInfoLTE;
        if (pLte != null)
        {
          object[] val = { pLte.ServiceName, pLte.ServiceFlow, pLte.DownlinkDataRate, pLte.UplinkDataRate, pLte.ActivityPercent };
          Rows.Add(val);
        }
        else
        {
          PsTrafficDefinitionInfoLTE info = new PsTrafficDefinitionInfoLTE();
          object[] values = { info.ServiceName, info.ServiceFlow, info.DownlinkDataRate, info.UplinkDataRate, info.ActivityPercent };
          Rows.Add(values);
        }
      }
      m_bDeletingRows = false;
    }

    /// <summary>
    /// Both arguments are stored by reference, so edits made in the grid change the caller's list
    /// in place.
    /// </summary>
    public void SetData(List<string> inUseServiceNames, PsTrafficDefinitionsInfo defsInfo)
    {
      m_InUseServiceNames = inUseServiceNames;
      m_DefsInfo = defsInfo;

      m_ColServiceName.Items.Clear();
      if (m_bAllowEditing)
        SetDataEditable();
      else
        SetDataUnEditable();
    }

    #endregion

    #region Private Procedures

    /// <summary>
    /// The cell is made current first, and then the display is refreshed so the new value shows at
    /// once.
    /// </summary>
    private void UpdateCell(int rowIndex, int cellIndex, object value)
    {
      CurrentCell = this[cellIndex, rowIndex];
      Rows[rowIndex].Cells[cellIndex].Value = value;
      UpdateCellValue(cellIndex, rowIndex);
    }

    /// <summary>
    /// EditedFormattedValue is read because the combo's choice has not yet been committed to the
    /// cell. An unknown name fills the row with default values, and the in-use list grows by one
    /// when the row is past its end.
    /// </summary>
    private void UpdateRow(int rowIndex)
    {
      //get the combobox Edited value
      string serviceName = Rows[rowIndex].Cells[0].EditedFormattedValue.ToString();

      PsTrafficDefinitionInfoLTE pLte = m_DefsInfo.GetInfo(serviceName) as PsTrafficDefinitionInfoLTE;
      if (pLte == null)
        pLte = new PsTrafficDefinitionInfoLTE();

      UpdateCell(rowIndex, 0, serviceName);
      UpdateCell(rowIndex, 1, pLte.ServiceFlow);
      UpdateCell(rowIndex, 2, pLte.DownlinkDataRate);
      UpdateCell(rowIndex, 3, pLte.UplinkDataRate);
      UpdateCell(rowIndex, 4, pLte.ActivityPercent);

      if (rowIndex >= m_InUseServiceNames.Count)
        m_InUseServiceNames.Add(serviceName);
      else
        m_InUseServiceNames[rowIndex] = serviceName;
    }

    /// <summary>
    /// The grid reuses its editing ComboBox, so removing the handler before adding it keeps it
    /// attached only once.
    /// </summary>
    private void this_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      ComboBox cbo = e.Control as ComboBox;
      if (cbo == null)
        return;

      cbo.SelectionChangeCommitted -= ComboBox_SelectionChangeCommitted;
      cbo.SelectionChangeCommitted += ComboBox_SelectionChangeCommitted;
    }

    private void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
    {
      DataGridViewCell cell = CurrentCell;
      // Only the name column reloads the row; the flow combo also reaches here and is ignored.
      if (cell == null || cell.ColumnIndex != 0)
        return;

      UpdateRow(cell.RowIndex);
    }


    private void TrafficDefinitionsDataGrid_RowValidating(object sender, CancelEventArgs e)
    {
      if (CurrentRow.IsNewRow)
        return;

      int rowIndex = CurrentCell.RowIndex;
      object objValue = Rows[rowIndex].Cells[0].Value;

      string serviceName = objValue == null ? "" : objValue.ToString();

      //can't have a names at other points... that doesn't fit the rules
      if (!m_bAllowEditing && serviceName == "")
        return;

      // A blank name cancels but still falls through to the duplicate check, which can show a
      // second message.
      if (serviceName == "")
      {
        MessageBox.Show("Can not have a blank service name.  Please use a valid service name.", "Invalid Service Name", MessageBoxButtons.OK);
        e.Cancel = true;
      }

      // A duplicate is found by comparing against the stored values of every other committed row.
      foreach (DataGridViewRow row in Rows)
      {
        if (row != CurrentRow && !row.IsNewRow 
          && row.Cells[0].Value != null 
          && serviceName == row.Cells[0].Value.ToString())
        {
          MessageBox.Show("This Service Name is already being used.  Please use a different name.", "Duplicate Service Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          CurrentRow.Cells[0].Selected = true;
          e.Cancel = true;
          return;
        }
      }
    }

    /// <summary>
    /// Empty cells take the defaults "UM", 0, 0 and 100 before a definition is built from the row.
    /// </summary>
    private void TrafficDefinitionsDataGrid_RowValidated(object sender, EventArgs e)
    {
      if (CurrentRow.IsNewRow || m_bDeletingRows)
        return;

      int rowIndex = CurrentCell.RowIndex;

      object objValue = Rows[rowIndex].Cells[0].Value;
      string serviceName = objValue == null ? "" : objValue.ToString();

      objValue = Rows[rowIndex].Cells[1].Value;
      string serviceFlow = objValue == null ? "UM" : objValue.ToString();

      objValue = Rows[rowIndex].Cells[2].Value;
      // double.TryParse uses the current culture; text that does not parse under it takes the default.
      double dlDataRate;
      if (objValue == null || !double.TryParse(objValue.ToString(), out dlDataRate))
        dlDataRate = 0;

      objValue = Rows[rowIndex].Cells[3].Value;
      double ulDataRate;
      if (objValue == null || !double.TryParse(objValue.ToString(), out ulDataRate))
        ulDataRate = 0;

      objValue = Rows[rowIndex].Cells[4].Value;
      double activityPercent;
      if (objValue == null || !double.TryParse(objValue.ToString(), out activityPercent))
        activityPercent = 100;

      PsTrafficDefinitionInfoLTE pLte = new PsTrafficDefinitionInfoLTE(serviceName, dlDataRate, ulDataRate, activityPercent, serviceFlow, true);

      // A row past the end of the definitions is only added in editing mode; otherwise an existing
      // entry is replaced or the in-use list is used.
      if (rowIndex >= m_DefsInfo.Count && m_bAllowEditing)
        m_DefsInfo.Add(pLte);
      else
      {
        string origServiceName = "";
        if (m_bAllowEditing)
        {
          origServiceName = m_DefsInfo[rowIndex].ServiceName;
          m_DefsInfo[rowIndex] = pLte;
        }
        else
          origServiceName = m_InUseServiceNames[rowIndex];
        // Every in-use entry equal to the old name takes the new one. For example, ["A","B","A"]
        // with row 0 renamed from A to C becomes ["C","B","C"].
        if (origServiceName == "")
          return;

        for (int i = 0; i < m_InUseServiceNames.Count; i++)
        {
          if (origServiceName == m_InUseServiceNames[i])
            m_InUseServiceNames[i] = pLte.ServiceName;
        }
      }
    }
    #endregion

    /// <summary>
    /// Handling DataError with no body keeps the grid from showing its default error dialog for
    /// cell values it cannot format or parse.
    /// </summary>
    private void TrafficDefinitionsDataGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the grid in selection layout: the name combo, then the read-only flow text, then the
    /// read-only rates and activity, with empty numeric cells shown as "0.00".
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      Columns.Clear();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      m_ColServiceName = new DataGridViewComboBoxColumn();
      m_ColServiceNameEdit = new DataGridViewTextBoxColumn();
      m_ColServiceFlow = new DataGridViewTextBoxColumn();
      m_ColServiceFlowCombo = new DataGridViewComboBoxColumn();
      m_ColDLDataRate = new DataGridViewTextBoxColumn();
      m_ColULDataRate = new DataGridViewTextBoxColumn();
      m_ColActivityPercent = new DataGridViewTextBoxColumn();
      this.SuspendLayout();
      // 
      // TrafficDefinitionsDataGrid
      // 
      AllowUserToAddRows = false;
      AllowUserToDeleteRows = false;
      ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      Columns.AddRange(new DataGridViewColumn[] { m_ColServiceName, m_ColServiceFlow, m_ColDLDataRate, m_ColULDataRate, m_ColActivityPercent });
      this.Location = new Point(12, 13);
      this.Size = new Size(644, 212);
      this.TabIndex = 4;
      EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this_EditingControlShowing);
      // 
      // m_ColServiceName
      // 
      m_ColServiceName.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
      m_ColServiceName.FillWeight = 200F;
      m_ColServiceName.HeaderText = "Service Name";
      m_ColServiceName.Name = "m_ColServiceName";
      m_ColServiceName.Width = 200;
      // 
      // m_ColServiceNameEdit
      // 
      m_ColServiceNameEdit.FillWeight = 200F;
      m_ColServiceNameEdit.HeaderText = "Service Name";
      m_ColServiceNameEdit.Name = "m_ColServiceNameEdit";
      m_ColServiceNameEdit.Width = 200;
      // 
      // m_ColServiceFlow
      // 
      m_ColServiceFlow.HeaderText = "Service Flow";
      m_ColServiceFlow.Name = "m_ColServiceFlow";
      m_ColServiceFlow.ReadOnly = true;
      // 
      // m_ColServiceFlowCombo
      // 
      m_ColServiceFlowCombo.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
      m_ColServiceFlowCombo.HeaderText = "Service Flow";
      m_ColServiceFlowCombo.Name = "m_ColServiceFlowCombo";
      // 
      // m_ColDLDataRate
      // 
      dataGridViewCellStyle1.Format = "N2";
      dataGridViewCellStyle1.NullValue = "0.00";
      m_ColDLDataRate.DefaultCellStyle = dataGridViewCellStyle1;
      m_ColDLDataRate.HeaderText = "Avg. Downlink Data Rate (kbps)";
      m_ColDLDataRate.Name = "m_ColDLDataRate";
      m_ColDLDataRate.ReadOnly = true;
      // 
      // m_ColULDataRate
      // 
      dataGridViewCellStyle2.Format = "N2";
      dataGridViewCellStyle2.NullValue = "0.00";
      m_ColULDataRate.DefaultCellStyle = dataGridViewCellStyle2;
      m_ColULDataRate.HeaderText = "Avg. Uplink Traffic Data Rate (kbps)";
      m_ColULDataRate.Name = "m_ColULDataRate";
      m_ColULDataRate.ReadOnly = true;
      // 
      // m_ColActivityPercent
      // 
      dataGridViewCellStyle3.Format = "N2";
      dataGridViewCellStyle3.NullValue = "0.00";
      m_ColActivityPercent.DefaultCellStyle = dataGridViewCellStyle3;
      m_ColActivityPercent.HeaderText = "Activity (%)";
      m_ColActivityPercent.Name = "m_ColActivityPercent";
      m_ColActivityPercent.ReadOnly = true;
      RowValidated += new DataGridViewCellEventHandler(TrafficDefinitionsDataGrid_RowValidated);
      RowValidating += new DataGridViewCellCancelEventHandler(TrafficDefinitionsDataGrid_RowValidating);
      DataError += new DataGridViewDataErrorEventHandler(TrafficDefinitionsDataGrid_DataError);
      this.ResumeLayout(false);
    }

    #endregion

  }
}
