/*
 * Sets up a dialog that shows area query results in a grid, with a text box beside it and buttons
 * to export CSV or close. When the grid loads, it builds the column definitions in m_Details,
 * binds an empty sortable list of flattened area results, and copies each definition into the grid
 * in order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Core;
using ALLATIA.Core.Flattened;
using ALLATIA.Core.Query;
using SyleRa;
using SyleRa.Grid_Stuff;

namespace BraleVio.Query {
  public partial class ResultDetailsDlg : Form {
    /// <summary>
    /// Column definitions filled in during grid load; their order decides the grid column
    /// positions.
    /// </summary>
    protected GridInfoData m_Details = new GridInfoData();
    private Dictionary<string, TxData> _TxData;

    public ResultDetailsDlg() {
      InitializeComponent();
      // Set after InitializeComponent because the designer code also assigns KeyColumn, which
      // would overwrite an earlier value.
      _gridTxResults.GridType = "AreaQuery";
      _gridTxResults.KeyColumn = "Server ID";
    }
    public ResultDetailsDlg(Dictionary<string, TxData> txData) {
      InitializeComponent();
      _TxData = txData;
      _gridTxResults.GridType = "AreaQuery";
      _gridTxResults.KeyColumn = "Server ID";
    }

    private void ResultDetailsDlg_Load(object sender, EventArgs e) {
    }

    private void _btnClose_Click(object sender, EventArgs e) {
      // Hide rather than Close, so the instance and its grid stay available.
      Hide();
    }

    private void _gridTxResults_Load(object sender, EventArgs e) {
      m_Details.AddTextColumn("Server ID", 8, true, -1, true);
      // Only the unit in the header text depends on the measurement preference; the range and
      // format arguments are the same.
      if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC) {
        m_Details.AddNumericColumn("Area (km^2)", 0, 9999.9, 3, 1, true, -1, true);
      } else {
        m_Details.AddNumericColumn("Area (mi^2)", 0, 9999.9, 3, 1, true, -1, true);
      }
      m_Details.AddNumericColumn("Area Percent (%)", 0, 100.0, 2, 1, true, -1, true);
      m_Details.AddNumericColumn("Average Value", 0, 9999.9, 1, 1, true, -1, true);
      m_Details.AddNumericColumn("Maximum EiRP", 0, 9999, 2, 10, true, -1, true);
      m_Details.AddNumericColumn("Antenna Height (m)", 0, 100000, 1, 10, true, -1, true);
      m_Details.AddNumericColumn("Antenna Azimuth (o)", 0, 360, 1, 10, true, -1, true);
      m_Details.AddNumericColumn("Frequency", 0, 100000, 1, 10, true, -1, true);
      m_Details.AddTextColumn("ObjectState", 30, true, -1, false);

      _gridTxResults.DataSource = new SyleRa.Grid_Stuff.SortableBindList<AreaQueryResultsFlattened>();

      int i = 0;
      // Grid column i gets the i-th definition, so reordering the Add calls above moves the grid
      // columns.
      foreach (GridColumnDef columnDef in m_Details.ColumnDefs) {
        _gridTxResults.UpdateColumnInfo(i, columnDef.GridViewColumn);
        i++;
      }
      _gridTxResults.SetColumnSettings();
      _gridTxResults.ResetFilter(true);
    }

    private void _btnWriteCSV_Click(object sender, EventArgs e) {
      // Whether a header row is written follows the checkbox; the second flag is always false
      // here.
      _gridTxResults.WriteCSV(_cxUseCsvHeaders.Checked, false);
    }

  }
}
