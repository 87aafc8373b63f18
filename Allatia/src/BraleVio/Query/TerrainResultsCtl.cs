/*
 * Shows the results of a terrain study: a grid with one row per threshold result, labels for
 * roughness, slope, area and the min/max value, and a text box that is handed to the base class as
 * its text output. The constructor reads the screen DPI and, when it is not 96, rescales the grid
 * and text box. When the grid loads, its columns are defined through m_Details and an empty list
 * is bound. Each UpdateResultsData call sets the labels, converting to English units when that
 * preference is chosen, and binds a new list to the grid. The CSV export reads two check boxes,
 * and the units box is enabled only while the headers box is checked.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Core.Query;
using static ALLATIA.Core.Query.Study;
using ALLATIA.Core.Flattened;
using SyleRa;
using SyleRa.Grid_Stuff;

using System.Drawing;
using System.Windows.Forms;

namespace BraleVio.Query
{
	public partial class TerrainResultsCtl : StudyResultsCtl
	{
		/// <summary>
		/// Bound to the grid; each update replaces it with a new list rather than refilling it.
		/// </summary>
		SortableBindList<TerrainQueryResultsFlattened> dataSourceResults;

        private bool _hasDPIChange;
        private double _dpiX;
        private double _dpiY;

		/// <summary>
		/// Scales a 96-DPI layout value to the screen, truncating; at 144 DPI, 865 * 144 / 96 =
		/// 1297.5 becomes 1297.
		/// </summary>
		public int dpiScaleX(int x) { return (int)(x * _dpiX / 96.0); } // dpiX is device specific.
		public int dpiScaleY(int y) { return (int)(y * _dpiY / 96.0); } // dpiY is device specific.

		public TerrainResultsCtl()
		{
			InitializeComponent();
            _TextOutputType = TextOutputTypes.TERRAIN;

			_gridTxResults.GridType = "TerrainQuery";
			_gridTxResults.KeyColumn = "";
			_TextOutputBox = _tbThresholdResults;

            // DPI is read from a temporary Graphics object, which the finally block always
            // disposes.
            Graphics g = this.CreateGraphics();
            try
            {
                _dpiX = g.DpiX;
                _dpiY = g.DpiY;
                // Only the truncated horizontal DPI decides whether rescaling happens.
                _hasDPIChange = (int)_dpiX != 96;
            }
            finally
            {
                g.Dispose();
            }

            // Must run after the DPI fields are set, since the scaling helpers divide by them.
            UpdateComponentsSizePos();
		}
		
		private void _gridTxResults_Load(object sender, EventArgs e)
		{
			// Column order matters: index 1 is the area column, whose header UpdateGridResultsData
			// later replaces.
			m_Details.AddNumericColumn("Threshold Index", 0, 9999, 0, 0, true);
			if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC)
			{
				m_Details.AddTextColumn("Area (km^2)", 10);
			}
			else
			{
				m_Details.AddTextColumn("Area (mi^2)", 10);
			}
			m_Details.AddTextColumn("Area Percent (%)", 6);
			if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC)
			{
				m_Details.AddTextColumn("Average (m)", 6);
			}
			else
			{
				m_Details.AddTextColumn("Average (ft)", 6);
			}
			m_Details.AddTextColumn("ObjectState", 30, true, -1, false);

			// Create source of items for grid
			dataSourceResults = new SortableBindList<TerrainQueryResultsFlattened>();
			_gridTxResults.DataSource = dataSourceResults;

			// only run after the headers have been defined
			int index = 0;
			// The running index pairs each definition with the grid column at the same position.
			foreach (GridColumnDef colDef in m_Details.ColumnDefs)
			{
				_gridTxResults.UpdateColumnInfo(index, colDef.GridViewColumn);
				++index;
			}
			_gridTxResults.SetColumnSettings();
			const bool addHiddenFields = true;
			_gridTxResults.ResetFilter(addHiddenFields);

			_tbThresholdResults.ScrollBars = ScrollBars.Vertical;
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

		/// <summary>
		/// Metric preference returns the input unchanged; for English, 10 km^2 with bAreaInKM gives
		/// 3.86102 mi^2, and 10 m^2 without it gives 107.639 ft^2.
		/// </summary>
		private double ConvertSquareArea(double squareAreaInKMorM, bool bAreaInKM)
		{
			double squareArea = squareAreaInKMorM;
			if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
			{
				if (bAreaInKM)
				{
					squareArea = squareAreaInKMorM * 0.386102; // to mi^2
				}
				else
				{
					squareArea = squareAreaInKMorM * 10.7639;  // to ft^2
				}
			}
			return squareArea;
		}

		#region StudyResultsCtl overrides
		public override void UpdateResultsData(StudyResult studyResult, int kmap)
		{
			bool bMetric = (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC);
			string degGlyph = (bMetric) ? " km^2" : " mi^2";
			string degGlyphM = (bMetric) ? "  m^2" : " ft^2";
			// Area results in km use km^2 or mi^2 with three decimals; otherwise m^2 or ft^2 with
			// one.
			string units = studyResult.AreaInKM ? degGlyph : degGlyphM;
			string format = studyResult.AreaInKM ? "F3" : "F1";
			UpdateGridResultsData(studyResult.ResultData, studyResult.AreaInKM);

			double roughnessIndex = studyResult.TerrainCoverageData.RoughnessIndex;
			_lblRougnessIndex.Text = roughnessIndex.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			double avgSlope = studyResult.TerrainCoverageData.AverageSlope;
			_lblAvgSlope.Text = avgSlope.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			// Slope deviation always uses three decimals, whatever the area units.
			_lblSlopeStdDev.Text = studyResult.TerrainCoverageData.StdDevSlope.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
			double totalArea = ConvertSquareArea(studyResult.TerrainCoverageData.ValidArea, studyResult.AreaInKM);
			_lblValidAreaResult.Text = totalArea.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + units;
			double minValue = studyResult.TerrainCoverageData.MinValue;
			double maxValue = studyResult.TerrainCoverageData.MaxValue;
			// Min and max are converted from metres to feet; 100 m shows as 328.08.
			if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
			{
				minValue *= 3.280839895013123; // from m to ft.
				maxValue *= 3.280839895013123;
			}
			_lblMinValue.Text = minValue.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
			_lblMaxValue.Text = maxValue.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);

			// The base update runs only after every label has been set.
			base.UpdateResultsData(studyResult, kmap);
		}

		protected void UpdateGridResultsData(List<ResultData> resultsData, bool bAreaIsKM)
		{
			// Create list (grid source) of named objects, one for each threshold results result.
			bool bMetric = (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC);
			string areaHeaderText = bAreaIsKM ? ((bMetric) ? "Area (km^2)" : "Area (mi^2)") : ((bMetric) ? "Area (m^2)" : "Area (ft^2)");

            GridInfoData areaM2 = new GridInfoData();
            areaM2.AddTextColumn(areaHeaderText, 10);
			// Sets only the header of column 1, for each study: km^2/mi^2 when areas are in km,
			// m^2/ft^2 otherwise.
			_gridTxResults.UpdateColumnInfo(1, areaM2.ColumnDefs[0].GridViewColumn);
			// Old rows are cleared before the new list is bound, so rows from an earlier study
			// never stay visible.
			if (dataSourceResults != null) dataSourceResults.Clear();
			_gridTxResults.Rows.Clear();
			SortableBindList<TerrainQueryResultsFlattened> dataObjects = new SortableBindList<TerrainQueryResultsFlattened>();
			// Each element is cast to ResultDataTerrain; an element of any other type throws
			// InvalidCastException.
			foreach (ResultDataTerrain resultData in resultsData)
			{
				TerrainQueryResultsFlattened namedData = new TerrainQueryResultsFlattened(resultData, bAreaIsKM);
				dataObjects.Add(namedData);
			}
			dataSourceResults = dataObjects;
			_gridTxResults.DataSource = dataSourceResults;
		}

		private void _btnWriteCSV_Click(object sender, EventArgs e)
		{
			_gridTxResults.WriteCSV(_cxUseCsvHeaders.Checked, _cxIncludeUnits.Checked);
		}

		private void _cxUseCsvHeaders_CheckedChanged(object sender, EventArgs e)
		{
			// Unit headers only make sense when headers are written, so the units option follows
			// the headers box.
			_cxIncludeUnits.Enabled = _cxUseCsvHeaders.Checked;
		}
		#endregion


	}

}
