using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core;
using ALLATIA.Core.Flattened;
using ALLATIA.Core.Query;
using static ALLATIA.Core.Query.Study;
using ALLATIA.Geo;
using SyleRa;
using SyleRa.Grid_Stuff;

namespace BraleVio.Query
{
    public partial class ClutterResultsCtl : StudyResultsCtl
    {

        #region Data Members

        private SortableBindList <ClutterQueryResultsFlattened > dataSourceResults;

        // for resizing from designer to actual
        private bool _hasDPIChange;
        // dpi settings
        private double _dpiX = 0.0;
        private double _dpiY = 0.0;

        #endregion

        #region dpi scaling methods
        public int dpiScaleX(int x)
        {
            // This turns a designer pixel value at 96 DPI into the current DPI, truncating toward
            // zero. At 144 DPI, 865 becomes 1297 and 288 becomes 432.
            return (int)(x * _dpiX / 96.0);
        }
        public int dpiScaleY(int y)
        {
            return (int)(y * _dpiY / 96.0);
        }
        #endregion  // dpi scaling methods

		#region Constructor
        public ClutterResultsCtl()
        {
            InitializeComponent();
			_gridTxResults.GridType = "ClutterQuery";
			_gridTxResults.KeyColumn = "Clutter";
			_TextOutputBox = _tbThresholdResults;
            // CreateGraphics needs a window handle, so the DPI is read after InitializeComponent.
            // The Graphics object is disposed right after reading.
            using (Graphics graphObj = this.CreateGraphics())
            {
                this._dpiX = graphObj.DpiX;
                this._dpiY = graphObj.DpiY;
                // Layout scaling runs only when the horizontal DPI differs from 96. A screen with
                // only a different vertical DPI is left at the designer sizes.
                this._hasDPIChange = ((int)this._dpiX) != 96;
            }  
            UpdateComponentsSizePos(); 
        }
        #endregion // Constructor

        #region Form Events

		private void _gridTxResults_Load(object sender, EventArgs e)
		{
			// Add columns we want visible in the Details tab of properties, instead of in default form
			m_Details.AddTextColumn("Clutter", 25, true, -1, true);

            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC)
            {
                m_Details.AddTextColumn("Area (km^2)", 10, true, -1, true);
            }
            else
            {
                m_Details.AddTextColumn("Area (mi^2)", 10, true, -1, true);
            }
            
            m_Details.AddTextColumn("Area Percent (%)",6, true, -1, true);
			m_Details.AddTextColumn("ObjectState", 30, true, -1, false);

			dataSourceResults = new SortableBindList<ClutterQueryResultsFlattened >();
			_gridTxResults.DataSource = dataSourceResults;

			// Column index i follows the order in which columns were added above.
			// UpdateGridResultsData relies on index 1 being the area column.
			int i = 0;
			foreach (GridColumnDef col in m_Details.ColumnDefs)
			{
				_gridTxResults.UpdateColumnInfo(i, col.GridViewColumn);
				++i;
			}

			_gridTxResults.SetColumnSettings();
			_gridTxResults.ResetFilter(true);
		}

        #endregion

        #region updating values and components

        /// <summary>
        /// At 96 DPI the designer layout is used as is. Otherwise the grid and text box are resized
        /// from their designer pixel values.
        /// </summary>
        public void UpdateComponentsSizePos()
        {
            if (_hasDPIChange == true)
            {
                _gridTxResults.Location = new Point(dpiScaleX(0), dpiScaleY(50));
                _gridTxResults.Size = new Size(dpiScaleX(865), dpiScaleY(288));
                _gridTxResults.ChangeDataGridSize(new Size(dpiScaleX(865), dpiScaleY(200)));
                _tbThresholdResults.Size = new Size(dpiScaleX(350), dpiScaleY(162));

            }
        }

        /// <summary>
        /// Method converts square meter to square kilometer/miles, based on 
        /// the display setting in the preference (Edit->Options<-Display
        /// </summary>
        /// <param name="squareAreaInKMorM">the Area to be converted</param>
        /// <param name="bAreaInKM">true, square area is in KM^2;false otherwise (M^2)</param>
        /// <returns>Converted Area</returns>
        private double ConvertSquareArea(double squareAreaInKMorM, bool bAreaInKM)
        {
            // In metric the value passes through unchanged. Only the English system scales it,
            // using factor 0.386102 from km^2 to mi^2 or 10.7639 from m^2 to ft^2. For example, 10
            // km^2 becomes 3.86102 mi^2.
            double dArea = squareAreaInKMorM;
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                if (bAreaInKM == true)
                {                    
                    dArea = squareAreaInKMorM * 0.386102; //from KM^2 to Miles^2
                }
                else
                {
                    dArea = squareAreaInKMorM * 10.7639; // from M^2 to Feet^2
                }
            }
            return dArea;
        }
        
        public override void UpdateResultsData(StudyResult studyResult, int kmap)
        {
            // Used to format the text based on the measurement system preference, squre area
            bool bMeterFlag = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            // Used to format the text based on the measurement system preference, km^2 to square miles
            string szAreaTypeText = bMeterFlag ? " km^2" : " mi^2";

            // Used to format the text based on the measurement system preference, m^2 to square feet
            string szMeterTypeText = bMeterFlag ? "  m^2" : " ft^2";


            // Area totals show three decimals when the study reports km^2 and one decimal when it
            // reports m^2. For example, 12.3456 km^2 shows as "12.346 km^2", and 1234.56 m^2 shows
            // as "1234.6  m^2".
            string szTypeText = studyResult.AreaInKM ? szAreaTypeText : szMeterTypeText;
            string szFormatType = studyResult.AreaInKM ? "F3" : "F1";

            UpdateGridResultsData(studyResult.ResultData, studyResult.AreaInKM);

            // Update total area
            double dArea = ConvertSquareArea(studyResult.AreaCoverageData.TotalArea, studyResult.AreaInKM);
            // InvariantCulture keeps the decimal point as '.' whatever the user's regional
            // settings are.
            _lblTotalAreaResult.Text = dArea.ToString(szFormatType, CultureInfo.InvariantCulture) + szTypeText;
            // Update valid area

            double dCovArea = ConvertSquareArea(studyResult.AreaCoverageData.ValidArea, studyResult.AreaInKM);
            _lblValidAreaResult.Text = dCovArea.ToString(szFormatType, CultureInfo.InvariantCulture) + szTypeText;
            _lblPercentValidArea.Text = studyResult.AreaCoverageData.PercentValidArea.ToString("F2", CultureInfo.InvariantCulture) + "%";

            // Update min and max values
            _lblMinValue.Text = (studyResult.AreaCoverageData).MinValue.ToString("F2", CultureInfo.InvariantCulture);
            _lblMaxValue.Text = (studyResult.AreaCoverageData).MaxValue.ToString("F2", CultureInfo.InvariantCulture);
           
            // The base update runs last, after every label of this control has been filled.
            base.UpdateResultsData(studyResult, kmap);
        }

        protected void UpdateGridResultsData(List<ResultData> resultsData, bool bAreaIsKM)
        {
            // The second column header is set for each study: a square km or mile label when the
            // areas are in km, a square meter or square foot label otherwise.
            bool bMeterFlag = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            string szTxNumberHeader = bAreaIsKM ? (bMeterFlag ? "Area (km^2)" : "Area (mi^2)") : (bMeterFlag ? "Area (m^2)" : "Area (ft^2)");

            GridInfoData tempColTextProperties = new GridInfoData();

            tempColTextProperties.AddTextColumn(szTxNumberHeader, 10, true, -1, true); 
            // Update display header, mainly the TX Number Header based on measurement system
            _gridTxResults.UpdateColumnInfo(1, tempColTextProperties.ColumnDefs[0].GridViewColumn);
            if (dataSourceResults != null)
            {
                dataSourceResults.Clear();
            }
            _gridTxResults.Rows.Clear();

            SortableBindList<ClutterQueryResultsFlattened> tempDataSourceResults =
                new SortableBindList<ClutterQueryResultsFlattened>();

            // The foreach casts each element to ResultDataClutter, so a list holding any other
            // ResultData type throws InvalidCastException. An empty list leaves an empty grid.
            foreach (ResultDataClutter data in resultsData)
            {
                ClutterQueryResultsFlattened pointer = new ClutterQueryResultsFlattened(data, bAreaIsKM);
                tempDataSourceResults.Add(pointer);
            }

            // Rows are built in a separate list and attached in one step, so the grid is rebound
            // to a complete set rather than filling row by row.
            dataSourceResults = tempDataSourceResults;

            _gridTxResults.DataSource = dataSourceResults;
        }

        #endregion

        private void _btnWriteCSV_Click(object sender, EventArgs e)
        {
            _gridTxResults.WriteCSV(_cxUseCsvHeaders.Checked, _cxIncludeUnits.Checked);

        }

        private void _cxUseCsvHeaders_CheckedChanged(object sender, EventArgs e)
        {
            // The units option means nothing without headers, so it is enabled only while "Use
            // headers" is checked. The designer starts it disabled.
            this._cxIncludeUnits.Enabled = _cxUseCsvHeaders.Checked;

        }
    }
}
