/*
 * Shows the per-point results of an MPT study in a grid, with total and valid point counts,
 * minimum and maximum values, a threshold text box and CSV export. The constructor reads the
 * screen DPI and rescales the layout, and the grid's Load handler defines the columns and binds an
 * empty list. Each UpdateResultsData call rebuilds the rows by joining every result point with
 * CpeDataList and TxDataList, fills the summary labels, and then passes the result to the base
 * class. UpdateUnitsColumn relies on the column order set up at Load, because it replaces column 6
 * by index.
 */
using ALLATIA.Core.Flattened;
using ALLATIA.Core.Query;
using static ALLATIA.Core.Query.Study;
using SyleRa;
using SyleRa.Grid_Stuff;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BraleVio.Query
{
    public partial class MptStudyResultsCtl : StudyResultsCtl
    {
        /// <summary>
        /// Converts a 96-DPI design coordinate to the current DPI, truncating the result; at 144
        /// DPI, 865 becomes (int)(865 * 144 / 96) = 1297.
        /// </summary>
        public int dpiScaleX(int x) { return (int)(x * _dpiX / 96); }
        public int dpiScaleY(int y) { return (int)(y * _dpiY / 96); }

        /// <summary>
        /// Stays null until the grid's Load handler runs, and each UpdateGridResultsData call
        /// replaces it with a new list.
        /// </summary>
        private SortableBindList<QueryResultsMptFlattened> _DataSourceResults;
        private String unitType;
        /// <summary>
        /// Only the horizontal DPI is compared with 96, so a change in vertical DPI alone leaves
        /// the layout unscaled.
        /// </summary>
        private bool _hasDPIChange;
        private double _dpiX;
        private double _dpiY;

        public MptStudyResultsCtl()
            : base()
        {
            InitializeComponent();
            _gridTxResults.GridType = "MptQuery";
            _gridTxResults.KeyColumn = "ID";

            // Points the inherited _TextOutputBox at the multiline threshold box.
            _TextOutputBox = _tbThresholdResults;

            // The Graphics object is used only to read the DPI and is disposed even if reading
            // fails.
            Graphics graphics = this.CreateGraphics();
            try
            {
                _dpiX = graphics.DpiX;
                _dpiY = graphics.DpiY;
                _hasDPIChange = ((int)_dpiX != 96);
            }
            finally
            {
                graphics.Dispose();
            }
            // Must run after the DPI fields are set, since the scale functions read them.
            UpdateComponentsSizePos();
        }

        #region Events
        /// <summary>
        /// Column order matters: each definition is mapped to a grid column by its position, so
        /// "Server 1 Result" ends up as column 6. The elevation unit suffix is chosen once, when
        /// the grid loads.
        /// </summary>
        private void _gridTxResults_Load(object sender, EventArgs e)
        {
            String elev = ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC ? "(m)" : "(ft)";
            m_Details.AddTextColumn("ID", 8, true);
            m_Details.AddTextColumn("Latitude", 10, true);
            m_Details.AddTextColumn("Longitude", 6, true);
            m_Details.AddTextColumn("Elevation " + elev, 10, true);
            m_Details.AddTextColumn("CPE Antenna Height " + elev, 5, true);
            m_Details.AddTextColumn("Server 1", 10, true);
            m_Details.AddTextColumn("Server 1 Result " + unitType, 10, true);
            m_Details.AddTextColumn("Azimuth To Server 1 (deg)", 10, true);
            m_Details.AddTextColumn("Elevation To Server 1 (deg)", 10, true);
            if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC)
                m_Details.AddTextColumn("Distance To Server 1 (km)", 10, true);
            else
                m_Details.AddTextColumn("Distance To Server 1 (mi)", 10, true);
            m_Details.AddTextColumn("Text", 50, true);
            m_Details.AddTextColumn("ObjectState", 30, true, -1, false);


            _DataSourceResults = new SortableBindList<QueryResultsMptFlattened>();
            _gridTxResults.DataSource = _DataSourceResults;
            int i = 0;
            // The counter i keeps each definition paired with the grid column at the same
            // position.
            foreach (GridColumnDef def in m_Details.ColumnDefs)
            {
                _gridTxResults.UpdateColumnInfo(i, def.GridViewColumn);
                ++i;
            }

            _gridTxResults.SetColumnSettings();
            _gridTxResults.ResetFilter(true);
        }
        #endregion

        #region public Functions
        public void UpdateComponentsSizePos()
        {
            // At 96 DPI the designer layout is kept unchanged.
            if (_hasDPIChange)
            {
                _gridTxResults.Location = new System.Drawing.Point(dpiScaleX(0), dpiScaleY(50));
                _gridTxResults.Size = new System.Drawing.Size(dpiScaleX(865), dpiScaleY(288));
                _gridTxResults.ChangeDataGridSize(new System.Drawing.Size(dpiScaleX(865), dpiScaleY(200)));
                _tbThresholdResults.Size = new System.Drawing.Size(dpiScaleX(350), dpiScaleY(162));
            }
        }

        /// <summary>
        /// The grid is filled first, then the labels, and only then is the base update called.
        /// </summary>
        public override void UpdateResultsData(StudyResult studyResult, int kmap)
        {
            UpdateGridResultsData(studyResult.ResultData);
            // Counts use no decimals and values use two, formatted with the invariant culture; a
            // PercentValidPoints value of 12.5 is shown as "12.50%".
            _lblTotalPoints.Text = studyResult.PointCoverageData.TotalPoints.ToString("F0", CultureInfo.InvariantCulture);
            _lblValidPoints.Text = studyResult.PointCoverageData.ValidPoints.ToString("F0", CultureInfo.InvariantCulture);
            _lblPercentValidPoints.Text = studyResult.PointCoverageData.PercentValidPoints.ToString("F2", CultureInfo.InvariantCulture) + "%";
            _lblMinValue.Text = studyResult.AreaCoverageData.MinValue.ToString("F2", CultureInfo.InvariantCulture);
            _lblMaxValue.Text = studyResult.AreaCoverageData.MaxValue.ToString("F2", CultureInfo.InvariantCulture);
            base.UpdateResultsData(studyResult, kmap);
        }

        protected override void UpdateUnitsColumn(String units)
        {
            GridInfoData infoData = new GridInfoData();
            // A null units value gives an empty suffix; "x" gives "(x)".
            string unitType = units != null ? "(" + units + ")" : string.Empty;

            infoData.AddTextColumn("Server 1 Result " + unitType, 10, true);
            _gridTxResults.UpdateColumnInfo(6, infoData.ColumnDefs[0].GridViewColumn);
        }

        protected void UpdateGridResultsData(List<ResultData> resultsData)
        {
            // Old rows are cleared before the rebuild, so an early return below leaves the grid
            // empty.
            if (_DataSourceResults != null)
                _DataSourceResults.Clear();

            _gridTxResults.Rows.Clear();

            SortableBindList<QueryResultsMptFlattened> bindList = new SortableBindList<QueryResultsMptFlattened>();

            foreach (ResultData resultData in resultsData)
            {
                // The cast throws InvalidCastException for any entry that is not a
                // ResultDataPoint.
                ResultDataPoint resultDataPoint = (ResultDataPoint)resultData;

                CPEData cpeData = null;
                // CPE lookup is skipped when the list is null or empty, and then cpeData stays
                // null for every row.
                if ((CpeDataList != null) && (CpeDataList.Count > 0))
                {
                    if (!CpeDataList.ContainsKey(resultDataPoint.ID))
                    {
                        System.Windows.Forms.MessageBox.Show("The study is out of date.  The Study result contains data for CPE \"" + resultDataPoint.ID + "\" which does not exist in the current project.  Please re-run the study.");
                        return;
                    }
                    cpeData = CpeDataList[resultDataPoint.ID];
                    double cpeAntennaHeight = (cpeData != null) ? cpeData.AntennaHeight : 0.0;
                    // The height is scaled by CALC_M_FT and rounded to one decimal; a product of
                    // 9.8425 is stored as 9.8.
                    resultDataPoint.CpeAntennaHeight = Math.Round(cpeAntennaHeight * ALLATIA.Core.MapPrefInfo.CALC_M_FT, 1);
                }

                // The exact server key is tried first and then the trimmed one, so "TX1 " can
                // match "TX1". If neither matches, the server-derived fields and Text are left
                // unchanged.
                if (resultDataPoint.Server != "")
                {
                    String key = resultDataPoint.Server;
                    if (!TxDataList.ContainsKey(key))
                        key = key.Trim();
                    if (TxDataList.ContainsKey(key))
                    {
                        TxData txData = TxDataList[key];
                        if (txData != null)
                        {
                            resultDataPoint.UpdateDataToServer(txData.Longitude, txData.Latitude, txData.Elevation, txData.AntennaHeight, cpeData != null ? cpeData.AntennaHeight : 0.0);
                            resultDataPoint.Text = cpeData != null ? cpeData.Text : "";
                        }
                    }
                }

                QueryResultsMptFlattened qrMpt = new QueryResultsMptFlattened(resultDataPoint, cpeData);
                bindList.Add(qrMpt);
            }

            // Rebinding the new list replaces the one that was cleared above.
            _DataSourceResults = bindList;
            _gridTxResults.DataSource = _DataSourceResults;
        }

        #endregion
        private void _btnWriteCSV_Click(object sender, EventArgs e)
        {
            _gridTxResults.WriteCSV(_cxUseCsvHeaders.Checked, _cxIncludeUnits.Checked);
        }

        /// <summary>
        /// Units can only be chosen for export when headers are enabled.
        /// </summary>
        private void _cxUseCsvHeaders_CheckedChanged(object sender, EventArgs e)
        {
            _cxIncludeUnits.Enabled = _cxUseCsvHeaders.Checked;
        }
    }
}
