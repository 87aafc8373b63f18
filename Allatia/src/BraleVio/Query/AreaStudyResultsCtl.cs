/*
 * A results control for an area study that shows one grid row per transmitter plus labels with
 * total area, signal area, coverage percent and min/max values. The constructor reads the screen
 * DPI and rescales the grid and text box when it is not 96. The grid's Load handler defines the
 * columns, with units taken from the map measurement system. UpdateResultsData fills the grid from
 * the study's result rows, joined to the inherited TxDataList by server ID, then formats the
 * summary labels and hands on to the base class. The CSV button exports the grid, with header and
 * unit options taken from the two check boxes.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ALLATIA.Core.Query;
using static ALLATIA.Core.Query.Study;
using ALLATIA.Core.Flattened;
using ALLATIA.Core;
using System.Globalization;
using SyleRa;
using SyleRa.Grid_Stuff;

#endregion

namespace BraleVio.Query
{
    public partial class AreaStudyResultsCtl : StudyResultsCtl
    {
        /// <summary>
        /// Current bound row list; it is replaced, not reused, on each grid update.
        /// </summary>
        SortableBindList<AreaQueryResultsFlattened> dataSourceResults;

        private bool _hasDPIChange;
        private double _dpiX;
        private double _dpiY;

        public AreaStudyResultsCtl()
        {
            InitializeComponent();

            //Determine the DPI setting of the monitor and
            //try to in fact adjust the size of the UC
            Graphics myGraphics = this.CreateGraphics();
            try
            {
                _dpiX = myGraphics.DpiX;
                _dpiY = myGraphics.DpiY;
                // The horizontal DPI alone decides, truncated to int: 120 DPI gives true, 96 gives
                // false.
                _hasDPIChange = ((int)_dpiX != 96);
            }
            finally
            {
                myGraphics.Dispose();
            }
            // Must follow InitializeComponent, because it overwrites the designer's sizes and
            // positions.
            UpdateComponentsSizePos();

            _gridTxResults.GridType = "AreaQuery";
            _gridTxResults.KeyColumn = "Server ID";

            // The threshold text box is handed to the inherited _TextOutputBox field as the base
            // class's text output.
            _TextOutputBox = _tbThresholdResults;
        }

        private void _gridTxResults_Load(object sender, EventArgs e)
        {
            // Column order matters: index 1 is the area column that UpdateGridResultsData retitles
            // for each study.
            m_Details.AddTextColumn("Server ID", 8, true, -1, true);
            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC)
            {
                m_Details.AddTextColumn("Area (km^2)", 10, true, -1, true);
            }
            else
            {
                m_Details.AddTextColumn("Area (mi^2)", 10, true, -1, true);
            }
            m_Details.AddTextColumn("Area Percent (%)", 6, true, -1, true);
            m_Details.AddTextColumn("Average Value", 10, true, -1, true);
            m_Details.AddTextColumn("Maximum EiRP", 10, true, -1, true);
            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC)
            {
                m_Details.AddTextColumn("Antenna Height (m)", 10, true, -1, true);
            }
            else
            {
                m_Details.AddTextColumn("Antenna Height (ft)", 10, true, -1, true);
            }
            m_Details.AddTextColumn("Antenna Azimuth (o)", 6, true, -1, true);
            m_Details.AddTextColumn("Frequency", 10, true, -1, true);
            m_Details.AddTextColumn("ObjectState", 30, true, -1, false);
            dataSourceResults = new SortableBindList<AreaQueryResultsFlattened>();
            _gridTxResults.DataSource = dataSourceResults;
            int i = 0;
            // Column defs are pushed to the grid by position, so index i matches the order of the
            // AddTextColumn calls above.
            foreach (GridColumnDef col in m_Details.ColumnDefs)
            {
                _gridTxResults.UpdateColumnInfo(i, col.GridViewColumn);
                i++;
            }
            _gridTxResults.SetColumnSettings();
            _gridTxResults.ResetFilter(true);
        }

        #region Generated Constructor/Resizing Routines

        public int dpiScaleX(int x)
        {
            // Multiplies before dividing and truncates: at 120 DPI, 865 * 120 / 96 = 1081.25 gives
            // 1081.
            return (int)((x * _dpiX) / 96);
        }

        public int dpiScaleY(int y)
        {
            return (int)((y * _dpiY) / 96);
        }

        public void UpdateComponentsSizePos()
        {
            if (_hasDPIChange)
            {
                _gridTxResults.Location = new System.Drawing.Point(dpiScaleX(0), dpiScaleY(50));
                _gridTxResults.Size = new System.Drawing.Size(dpiScaleX(865), dpiScaleY(288));
                _gridTxResults.ChangeDataGridSize(new System.Drawing.Size(dpiScaleX(865), dpiScaleY(200)));
                _tbThresholdResults.Size = new System.Drawing.Size(dpiScaleX(350), dpiScaleY(162));
            }
        }

        #endregion

        #region Method Definitions

        /// <summary>
        /// Only the ENGLISH system converts: km^2 to mi^2 by 0.386102, or m^2 to ft^2 by 10.7639;
        /// any other system returns the input unchanged.
        /// </summary>
        private double ConvertSquareArea(double squareAreaInKMorM, bool bAreaInKM)
        {
            double Area = squareAreaInKMorM;

            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                if (bAreaInKM)
                    Area = squareAreaInKMorM * 0.386102;
                else
                    Area = squareAreaInKMorM * 10.7639;
            }
            return Area;
        }

        public override void UpdateResultsData(StudyResult studyResult, int kmap)
        {
            bool bUseMKS = (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC);
            string sRangeUnits = bUseMKS ? " km^2" : " mi^2";
            string sRangeUnits2 = bUseMKS ? "  m^2" : " ft^2";
            // The unit suffix and decimals follow the study's area scale: km^2 or mi^2 with three
            // decimals, otherwise m^2 or ft^2 with one. For example, a total of 12.5 km^2 in
            // ENGLISH shows "4.826 mi^2".
            string sRangeUnits3 = studyResult.AreaInKM ? sRangeUnits : sRangeUnits2;
            string sDecForm = studyResult.AreaInKM ? "F3" : "F1";

            //Populate Grid Rows
            UpdateGridResultsData(studyResult.ResultData, studyResult.AreaInKM);

            double Area = ConvertSquareArea(studyResult.AreaCoverageData.TotalArea, studyResult.AreaInKM);
            // The invariant culture keeps '.' as the decimal separator whatever the user's locale.
            _lblTotalAreaResult.Text = Area.ToString(sDecForm, CultureInfo.InvariantCulture) + sRangeUnits3;
            Area = ConvertSquareArea(studyResult.AreaCoverageData.ValidArea, studyResult.AreaInKM);
            _lblValidAreaResult.Text = Area.ToString(sDecForm, CultureInfo.InvariantCulture) + sRangeUnits3;
            _lblPercentValidArea.Text = studyResult.AreaCoverageData.PercentValidArea.ToString("F2", CultureInfo.InvariantCulture) + "%";
            _lblMinValue.Text = studyResult.AreaCoverageData.MinValue.ToString("F2", CultureInfo.InvariantCulture);
            _lblMaxValue.Text = studyResult.AreaCoverageData.MaxValue.ToString("F2", CultureInfo.InvariantCulture);

            // Called after the labels are set, so the base class sees the grid and labels already
            // filled.
            base.UpdateResultsData(studyResult, kmap);
        }

        protected void UpdateGridResultsData(List<ResultData> resultsData, bool bAreaIsKM)
        {
            // Area column 1 is titled for each study: km^2 or mi^2 when the study area is in km^2,
            // m^2 or ft^2 otherwise. This relies on the column order set in _gridTxResults_Load.
            bool bUseMKS = (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC);
            string headerColName = bAreaIsKM ? (bUseMKS ? "Area (km^2)" : "Area (mi^2)") : (bUseMKS ? "Area (m^2)" : "Area (ft^2)");

            // A throwaway GridInfoData is used only to build a column object with the new area
            // title.
            GridInfoData fakedetails = new GridInfoData();
            fakedetails.AddTextColumn(headerColName, 10, true, -1, true);
            _gridTxResults.UpdateColumnInfo(1, fakedetails.ColumnDefs[0].GridViewColumn);

            // The old list and grid rows are cleared first, so an early return below leaves the
            // grid empty rather than stale.
            if (dataSourceResults != null)
            {
                dataSourceResults.Clear();
            }

            _gridTxResults.Rows.Clear();

            SortableBindList<AreaQueryResultsFlattened> GridResultRows = new SortableBindList<AreaQueryResultsFlattened>();

            foreach (ResultData uResultRow in resultsData)
            {
                // Every entry must be a ResultDataArea, or this cast throws.
                ResultDataArea resultRow = (ResultDataArea)uResultRow;
                TxData TxRow = null;

                // With no transmitter list, rows are built with a null TxRow; with one, any
                // unknown server ID stops the whole update.
                if (TxDataList != null && TxDataList.Count > 0)
                {
                    if (!TxDataList.ContainsKey(resultRow.ServerID))
                    {
                        MessageBox.Show("The study is out of date.  The Study result contains data for transmitter \"" + resultRow.ServerID + "\" which does not exist in the current project.  Please re-run the study.");
                        return;
                    }
                    TxRow = TxDataList[resultRow.ServerID];
                }

                AreaQueryResultsFlattened flatRow = new AreaQueryResultsFlattened(resultRow, TxRow, bAreaIsKM);
                GridResultRows.Add(flatRow);
            }
            dataSourceResults = GridResultRows;
            // Binding the new list replaces the cleared one as the grid's data source.
            _gridTxResults.DataSource = dataSourceResults;
        }

        #endregion Method Definitions

        private void _btnWriteCSV_Click(object sender, EventArgs e)
        {
            _gridTxResults.WriteCSV(_cxUseCsvHeaders.Checked, _cxIncludeUnits.Checked);
        }

        private void _cxUseCsvHeaders_CheckedChanged(object sender, EventArgs e)
        {
            // Units can only be chosen while headers are on; the designer starts this box disabled
            // and the headers box unchecked.
            _cxIncludeUnits.Enabled = _cxUseCsvHeaders.Checked;
        }


   }
}
