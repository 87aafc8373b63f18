/*
 * Shows a grid that computes an uplink link budget over five area-type columns and keeps it in a
 * plain-text state file. Run parses its argument, builds the form and calls load. load reads the
 * file into a DataTable, writing a default file first when none exists; the order of the rows
 * fixes the row-index fields, and load ends with updateAll. An accepted cell edit passes
 * CellValidating and then CellValueChanged. That handler refreshes the shared static parameters
 * and recomputes the dependent rows of one column, or of all five when a static row changed. Each
 * column recomputation rewrites the file through saveState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using ALLATIA.Core;
using Color = System.Drawing.Color;

namespace BraleVio
{

	/// <summary>
	/// Column 0 of the grid holds row labels and columns 1–5 hold one area type each; the area
	/// types come from the tilde line of the state file.
	/// </summary>
	public class LinkBudgetCalculator : System.Windows.Forms.Form
	{
		/// <summary>
		/// These are grid row positions, not file keys. load adds the instance rows in the file's
		/// line order (0–19) and then the static rows CHIP_RATE, BASE_HEIGHT, MOBILE_HEIGHT,
		/// FREQUENCY and A (20–24), so these numbers hold only while the file keeps that order.
		/// CHIP_RATE is also the boundary: rows at or past it are static and have a value in column
		/// 1 only.
		/// </summary>
		private int SERVICE_DATA_RATE = 0;
		private int SS_PROCESSING_GAIN = 1;
		private int MOBILE_TX_POWER = 2;
		private int MOBILE_ANTENNA_GAIN = 3;
		private int MOBILE_ERPI = 4;
		private int BASE_RX_ANTENNA_GAIN = 5;
		private int BASE_RX_LINE_LOSS = 6;
		private int NOISE_FIGURE = 7;
		private int THERMAL_NOISE = 8;
		private int NOISE_RISE = 9;
		private int FREQ_RE_USE_FACTOR = 10;
		private int REQUIRED_EB = 11;
		private int ACTIVITY_FACTOR = 12;
		private int IMPERFECT_APC_FACTOR = 13;
		private int DIVERSITY_GAIN = 14;
		private int REQUIRED_SIGNAL = 15;
		private int FADE_MARGIN = 16;
		private int BUILDING_PENETRATION_LOSS = 17;
		private int MAXIMUM_PATH_LOSS = 18;
		private int CELL_RANGE = 19;
		private int CHIP_RATE = 20;
		private int BASE_HEIGHT = 21;
		private int MOBILE_HEIGHT = 22;
		private int FREQUENCY = 23;
		private int A = 24;
		/// <summary>
		/// varList keeps the VarConfig entries in registration order, and varMap finds the same
		/// entries by key name. load uses varMap to turn a file key such as NOISE_FIGURE into the
		/// row label.
		/// </summary>
		private List<VarConfig> varList = new List<VarConfig>();
		private Dictionary<string, VarConfig> varMap = new Dictionary<string, VarConfig>();
		/// <summary>
		/// Holds the static-section key/value text read by load; each entry becomes one row after
		/// the instance rows.
		/// </summary>
		private Dictionary<string, string> varDic = new Dictionary<string, string>();
		/// <summary>
		/// This table backs the grid; load adds its columns and rows, and edits and computed values
		/// are written into it through the grid.
		/// </summary>
		private DataTable dataTable = new DataTable();

		/// <summary>
		/// These are static, so every open calculator shares them. updateStaticVariable and
		/// updateDynamicVariable overwrite them from the grid before use, so the initial values
		/// matter only before the first refresh.
		/// </summary>
		private static double a = 0;
		private static double chip_rate = 1;
		private static double base_height = 33;
		private static double mobile_height = 440;
		private static double frequency = 2 ;
		/// <summary>
		/// The custom format ends in a required zero, so values show four decimals; for example
		/// 135.81953 becomes 135.8195.
		/// </summary>
		private static string doubleFormat = "0.###0";
	
		/// <summary>
		/// Holds the labels of dependent rows (the '#' lines of the instance section) plus A.
		/// CellFormatting paints these rows blue, and SelectionChanged locks the grid while one of
		/// them is selected.
		/// </summary>
		private List<string> readOnlyString = new List<string>();
		private List<string> readOnlyString2 = new List<string>();
		private System.Windows.Forms.DataGridView dataGridView1;
		/// <summary>
		/// Path of the state file. load sets it and saveState rewrites it after each column
		/// recomputation; it stays null when Run received no file.
		/// </summary>
		private string fileName = null;
		/// <summary>
		/// Re-entrancy guard for CellValueChanged, set while a recomputation writes cells.
		/// </summary>
		private bool updating = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// loadVarList must fill varMap before any load call looks keys up. The handlers are
		/// attached before binding, so every later edit is validated and recomputed.
		/// </summary>
		public LinkBudgetCalculator()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			loadVarList();
			CreateHeadersAndFillListView();
			//---------------------------------------------
			dataGridView1.DataMemberChanged += new EventHandler(dataGridView1_DataMemberChanged);
			dataGridView1.SelectionChanged += new EventHandler(dataGridView1_SelectionChanged);
			// EditOnEnter opens the editor as soon as a cell is selected, so the ReadOnly switch
			// in SelectionChanged alone decides whether typing is possible.
			dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
			dataGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView1_CellFormatting);
			dataGridView1.ColumnSortModeChanged += new DataGridViewColumnEventHandler(dataGridView1_ColumnSortModeChanged);
			//---------------------------------------------
			dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(dataGridView1_CellValueChanged);
			dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridView1_CellValidating);
			// The grid is bound while the table is still empty; load fills the table and rebinds
			// it.
			dataGridView1.DataSource = dataTable;
		}

		private void loadTable()
		{
		}

		private void CreateHeadersAndFillListView()
		{
		}

		/// <summary>
		/// Blocks commits of non-numeric text, so the Double.Parse calls of the recomputation can
		/// read every value cell a user can change.
		/// </summary>
		void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			try
			{
				int row = e.RowIndex;
				int col = e.ColumnIndex;
				// Static rows hold a value in column 1 only. Their other cells hold DBNull, whose
				// formatted text is empty and would fail the parse, so leaving those cells must
				// not be blocked.
				if (row >= CHIP_RATE && col > 1)
					return;
				// Column 0 holds labels. Any other cell must parse as a double, or the edit is
				// cancelled and the editor keeps focus. Cells hold dot-decimal text in every culture,
				// as the state file does, whose columns are comma-separated.
				if (e.ColumnIndex != 0)
				{
					// Float allows a sign, a decimal point and an exponent such as 1e3, but no
					// thousands separator, so "1,000" is refused.
					Double.Parse(e.FormattedValue.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
			}
			catch
			{
				// Any exception, including a null FormattedValue, lands here and keeps the user in
				// the cell.
				e.Cancel = true;
			}
		}

		private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
            Console.WriteLine(e);
			// The cells the recomputation sets raise this again; Mono raises it for every value
			// set, equal or not, so only the edit itself recomputes.
			if (updating)
				return;
			updating = true;
			// Recomputes only the edited column; a static value, shared by all five area types,
			// recomputes them all through updateAll.
			try
			{
				// The static parameters are reread first because updateDynamicVariable uses
				// chip_rate and base_height without reading them itself.
				updateStaticVariable();
				if (e.RowIndex >= CHIP_RATE)
					updateAll();
				else
					updateDynamicVariable(e.ColumnIndex, e.RowIndex);
			}
			finally
			{
				// Cleared in finally, so a parse failure during recomputation does not make later
				// edits return early.
				updating = false;
			}
		}

        /// <summary>
        /// Thin wrappers over Math. log10 of 0 is negative infinity and of a negative number is
        /// NaN, and these values pass through the formulas without an exception.
        /// </summary>
        public double log10(double v)
        {
            return Math.Log10(v);
        }
        public double pow10(double v)
        {
            return Math.Pow(10, v);
        }

		/// <summary>
		/// Reads the four static parameters from column 1 of their rows and derives the
		/// mobile-antenna correction a from frequency and mobile height.
		/// </summary>
		private void updateStaticVariable()
		{
			frequency = 
				Double.Parse(dataGridView1.Rows[FREQUENCY].Cells[1].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			mobile_height = 
				Double.Parse(dataGridView1.Rows[MOBILE_HEIGHT].Cells[1].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			chip_rate= 
				Double.Parse(dataGridView1.Rows[CHIP_RATE].Cells[1].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			base_height = 
				Double.Parse(dataGridView1.Rows[BASE_HEIGHT].Cells[1].FormattedValue.ToString(), CultureInfo.InvariantCulture);

			// With the default file, frequency and mobile height are both 1 and log10(1) is 0, so
			// a = (−0.7)(1) − (−0.8) = 0.1, the A value the default file shows.
			a = (1.1 * log10(frequency) - 0.7) * mobile_height - (1.56 * log10(frequency) - 0.8);
		}

		/// <summary>
		/// Recomputes all five area-type columns. Each column also saves the file, so one call
		/// writes the state file five times.
		/// </summary>
		private void updateAll()
		{
			updateStaticVariable();
			updateDynamicVariable(1, 2);
			updateDynamicVariable(2, 2);
			updateDynamicVariable(3, 2);
			updateDynamicVariable(4, 2);
			updateDynamicVariable(5, 2);
		}

		/// <summary>
		/// Recomputes the dependent rows of one column from its input rows and the shared static
		/// values. Each result is written into the grid before the next step runs. chip_rate and
		/// base_height come from the last updateStaticVariable call, so that call must come first.
		/// Traced with the default file, where every input is 1, the chain gives processing gain
		/// 1000, ERPi 2, thermal noise −113, required signal −142, maximum path loss 142 and cell
		/// range 135.8195.
		/// </summary>
		private void updateDynamicVariable(int columnIndex, int rowIndex)
		{
			frequency = 
				Double.Parse(dataGridView1.Rows[FREQUENCY].Cells[1].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			mobile_height = 
				Double.Parse(dataGridView1.Rows[MOBILE_HEIGHT].Cells[1].FormattedValue.ToString(), CultureInfo.InvariantCulture);

            a = (1.1 * log10(frequency) - 0.7) * mobile_height - (1.56 * log10(frequency) - 0.8);
			// A sits in column 1 of its row and is rewritten whichever column is being recomputed.
			dataGridView1.Rows[A].Cells[1].Value = a.ToString(doubleFormat, CultureInfo.InvariantCulture);

			double iService_data_rate = Double.Parse(dataGridView1.Rows[SERVICE_DATA_RATE].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double ss_processing_gain = 0;
			// With a rate of zero or below, the gain stays 0 and its cell keeps its earlier text.
			// The 1 / ss_processing_gain term below then yields infinity as a double instead of
			// throwing.
			if (iService_data_rate > 0)
			{
                // The chip rate is in Mchips and the rate in kbps, so ×1000 gives a plain ratio: 1
                // Mchip/s over 1 kbps is 1000.
                ss_processing_gain = chip_rate * 1000 / iService_data_rate;
                dataGridView1.Rows[SS_PROCESSING_GAIN].Cells[columnIndex].Value = ss_processing_gain.ToString(doubleFormat, CultureInfo.InvariantCulture);
			}
	
			double mobile_tx_power = Double.Parse(dataGridView1.Rows[MOBILE_TX_POWER].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double mobile_antenna_gain = Double.Parse(dataGridView1.Rows[MOBILE_ANTENNA_GAIN].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double base_rx_antenna_gain = Double.Parse(dataGridView1.Rows[BASE_RX_ANTENNA_GAIN].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double base_rx_line_loss= Double.Parse(dataGridView1.Rows[BASE_RX_LINE_LOSS].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
            // Sum in dB; with the defaults, 1 + 1 + 1 − 1 = 2.
            double mobile_erpi = mobile_tx_power + mobile_antenna_gain + base_rx_antenna_gain - base_rx_line_loss;
            dataGridView1.Rows[MOBILE_ERPI].Cells[columnIndex].Value = mobile_erpi.ToString(doubleFormat, CultureInfo.InvariantCulture);
	
			double noise_figure = Double.Parse(dataGridView1.Rows[NOISE_FIGURE].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
            // Noise density of −174 dBm/Hz, plus the noise figure, plus 10·log10 of the chip rate
            // in Hz. A chip rate of 1 gives 10·log10(1e6) = 60, so −174 + 1 + 60 = −113.
            double thermal_noise = -174 + noise_figure + 10 * log10(chip_rate * 1000000);	
            dataGridView1.Rows[THERMAL_NOISE].Cells[columnIndex].Value = thermal_noise.ToString(doubleFormat, CultureInfo.InvariantCulture);	

			double r_eb = Double.Parse(dataGridView1.Rows[REQUIRED_EB].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double activity_factor = Double.Parse(dataGridView1.Rows[ACTIVITY_FACTOR].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double imperfect_apc_factor = Double.Parse(dataGridView1.Rows[IMPERFECT_APC_FACTOR].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double freqReUseFactor = Double.Parse(dataGridView1.Rows[FREQ_RE_USE_FACTOR].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double noiseRise = Double.Parse(dataGridView1.Rows[NOISE_RISE].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double diversityGain = Double.Parse(dataGridView1.Rows[DIVERSITY_GAIN].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);

            // Converts Eb/No from dB to linear, divides by the linear processing gain, scales by
            // activity / (APC × reuse), and converts back to dB. Defaults: 10^0.1 / 1000 gives
            // 10·(0.1 − 3) = −29 dB, and −29 − 113 + 1 − 1 = −142.
            double required_signal = 10 * log10(pow10(r_eb * 0.1) * (1 / ss_processing_gain) * (activity_factor / (imperfect_apc_factor * freqReUseFactor))) +thermal_noise + noiseRise - diversityGain;
            // Written with the default invariant format, not doubleFormat, so this row can show
            // more digits than the others.
            dataGridView1.Rows[REQUIRED_SIGNAL].Cells[columnIndex].Value = required_signal.ToString(CultureInfo.InvariantCulture);

			double fadeMargin = Double.Parse(dataGridView1.Rows[FADE_MARGIN].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);
			double building_penetration_loss = Double.Parse(dataGridView1.Rows[BUILDING_PENETRATION_LOSS].Cells[columnIndex].FormattedValue.ToString(), CultureInfo.InvariantCulture);

            // Defaults: 2 − (−142) − 1 − 1 = 142.
            double maximum_path_loss = mobile_erpi - required_signal - fadeMargin - building_penetration_loss;
            dataGridView1.Rows[MAXIMUM_PATH_LOSS].Cells[columnIndex].Value = maximum_path_loss.ToString(doubleFormat, CultureInfo.InvariantCulture);

			// COST231
            double cell_range = maximum_path_loss - (46.33 + 33.9 * log10(frequency) - 13.82 * log10(base_height) - a);
            double cell_range_divisor = 44.9 - 6.55 * log10(base_height);
            cell_range = pow10(cell_range / cell_range_divisor);
            dataGridView1.Rows[CELL_RANGE].Cells[columnIndex].Value = cell_range.ToString(doubleFormat, CultureInfo.InvariantCulture);

            // Each column recomputation rewrites the whole file from the grid.
            saveState(fileName);
		}
		//---------------------------------------------
		private void dataGridView1_ColumnSortModeChanged(object sender, DataGridViewColumnEventArgs e)
		{}

		/// <summary>
		/// Matches the column-0 label of the cell's row against readOnlyString, so every cell of a
		/// dependent row or of the A row is drawn blue.
		/// </summary>
		void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			Console.WriteLine(sender);
			DataGridViewRow selectedRow1 = dataGridView1.Rows[e.RowIndex];
			if(readOnlyString.Contains(selectedRow1.Cells[0].Value.ToString()))
			{
				e.CellStyle.ForeColor = Color.Blue;
			}
		}

		private void dataGridView1_DataMemberChanged(object sender, EventArgs args)
		{
			Console.WriteLine(sender);
		}
		/// <summary>
		/// ReadOnly applies to the whole grid, so each selection change decides it again from the
		/// first selected cell. The grid is locked on static rows past column 1, on rows whose
		/// label is in readOnlyString, and on column 0; otherwise it is editable.
		/// </summary>
		private void dataGridView1_SelectionChanged(object sender, EventArgs args)
		{
			Console.WriteLine(sender);
			if(dataGridView1.SelectedCells == null)
				return;
			if (dataGridView1.SelectedCells.Count > 0)
			{
				DataGridViewRow selectedRow1 = dataGridView1.SelectedCells[0].OwningRow;
				int row = dataGridView1.SelectedCells[0].RowIndex;
				int col = dataGridView1.SelectedCells[0].ColumnIndex;
				// Same boundary as in CellValidating: the empty cells of static rows cannot be
				// edited.
				if (row >= CHIP_RATE && col > 1)
				{
					dataGridView1.ReadOnly = true;
					return;
				}
				if(readOnlyString.Contains(selectedRow1.Cells[0].Value.ToString()))
				{
					dataGridView1.ReadOnly = true;
				}
				else
				{
					try
					{
						dataGridView1.ReadOnly = false;
					}
					catch
					{
						// If switching ReadOnly throws, the selection is cleared instead.
						dataGridView1.ClearSelection();
					}
				}
			}
			// Checked after the branches, so column 0 is locked even on an editable row.
			if (dataGridView1.SelectedCells.Count > 0 && dataGridView1.SelectedCells[0].ColumnIndex == 0)
			{
				dataGridView1.ReadOnly = true;
			}

		}
		//---------------------------------------------
		private void loadVarList () {
			// Registers each known key with its row label; each varMap.Add points at the varList
			// entry just added, at indices 0–25. An exception stops registration at that entry,
			// and the empty catch swallows it.
			try
			{
				varList.Add(new VarConfig(VarConfig.Var.AREA_TYPE, "Area Type", VarConfig.StaticVar.F, VarConfig.DoubleVar.F, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.AREA_TYPE.ToString() , varList[0]);
				varList.Add(new VarConfig(VarConfig.Var.SERVICE_DATA_RATE, "Service Data Rate (kbps)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.SERVICE_DATA_RATE.ToString() , varList[1]);
				varList.Add(new VarConfig(VarConfig.Var.SS_PROCESSING_GAIN, "SS processing gain", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.T));
				varMap.Add(VarConfig.Var.SS_PROCESSING_GAIN.ToString() , varList[2]);
				varList.Add(new VarConfig(VarConfig.Var.MOBILE_TX_POWER, "Mobile TX Power (dBmW)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.MOBILE_TX_POWER.ToString() , varList[3]);
				varList.Add(new VarConfig(VarConfig.Var.MOBILE_ANTENNA_GAIN, "Mobile antenna gain (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.MOBILE_ANTENNA_GAIN.ToString() , varList[4]);
				varList.Add(new VarConfig(VarConfig.Var.MOBILE_ERPI, "Mobile ERPi (dBmW)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.T));							
				varMap.Add(VarConfig.Var.MOBILE_ERPI.ToString() , varList[5]);
				varList.Add(new VarConfig(VarConfig.Var.BASE_RX_ANTENNA_GAIN, "Base RX Antenna gain (dBi)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.BASE_RX_ANTENNA_GAIN.ToString() , varList[6]);
				varList.Add(new VarConfig(VarConfig.Var.BASE_RX_LINE_LOSS, "Base RX line loss (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.BASE_RX_LINE_LOSS.ToString() , varList[7]);
				varList.Add(new VarConfig(VarConfig.Var.NOISE_FIGURE,"Noise Figure (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.NOISE_FIGURE.ToString() , varList[8]);
				varList.Add(new VarConfig(VarConfig.Var.THERMAL_NOISE, "Thermal noise (dBmW)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.T));
				varMap.Add(VarConfig.Var.THERMAL_NOISE.ToString() , varList[9]);
				varList.Add(new VarConfig(VarConfig.Var.NOISE_RISE, "Noise rise (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.NOISE_RISE.ToString() , varList[10]);
				varList.Add(new VarConfig(VarConfig.Var.FREQ_RE_USE_FACTOR, "Freq. Re-use factor", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.FREQ_RE_USE_FACTOR.ToString() , varList[11]);
				varList.Add(new VarConfig(VarConfig.Var.REQUIRED_EB, "Required Eb/No (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.REQUIRED_EB.ToString() , varList[12]);
				varList.Add(new VarConfig(VarConfig.Var.ACTIVITY_FACTOR, "Activity factor", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.ACTIVITY_FACTOR.ToString() , varList[13]);
				varList.Add(new VarConfig(VarConfig.Var.IMPERFECT_APC_FACTOR, "Imperfect APC factor", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.IMPERFECT_APC_FACTOR.ToString() , varList[14]);
				varList.Add(new VarConfig(VarConfig.Var.DIVERSITY_GAIN, "Diversity gain (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.DIVERSITY_GAIN.ToString() , varList[15]);
				varList.Add(new VarConfig(VarConfig.Var.REQUIRED_SIGNAL, "Required Signal (dBmW)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.T));
				varMap.Add(VarConfig.Var.REQUIRED_SIGNAL.ToString() , varList[16]);
				varList.Add(new VarConfig(VarConfig.Var.FADE_MARGIN, "Fade margin (dB)",  VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.FADE_MARGIN.ToString() , varList[17]);
				varList.Add(new VarConfig(VarConfig.Var.BUILDING_PENETRATION_LOSS, "Building penetration loss (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.BUILDING_PENETRATION_LOSS.ToString() , varList[18]);
				varList.Add(new VarConfig(VarConfig.Var.MAXIMUM_PATH_LOSS, "Maximum pathloss (dB)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.T));
				varMap.Add(VarConfig.Var.MAXIMUM_PATH_LOSS.ToString() , varList[19]);
				varList.Add(new VarConfig(VarConfig.Var.CELL_RANGE, "Cell range (km)", VarConfig.StaticVar.F, VarConfig.DoubleVar.T, VarConfig.DependentVar.T));
				varMap.Add(VarConfig.Var.CELL_RANGE.ToString() , varList[20]);
				varList.Add(new VarConfig(VarConfig.Var.CHIP_RATE, "Chip rate (Mchips)", VarConfig.StaticVar.T, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.CHIP_RATE.ToString() , varList[21]);
				varList.Add(new VarConfig(VarConfig.Var.BASE_HEIGHT, "Hb: Base height (m)", VarConfig.StaticVar.T, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.BASE_HEIGHT.ToString() , varList[22]);
				varList.Add(new VarConfig(VarConfig.Var.MOBILE_HEIGHT, "Hm: mobile height (m)", VarConfig.StaticVar.T, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.MOBILE_HEIGHT.ToString() , varList[23]);
				varList.Add(new VarConfig(VarConfig.Var.FREQUENCY, "Frequency (MHz)", VarConfig.StaticVar.T, VarConfig.DoubleVar.T, VarConfig.DependentVar.F));
				varMap.Add(VarConfig.Var.FREQUENCY.ToString() , varList[24]);
				varList.Add(new VarConfig(VarConfig.Var.A, "A (Hm)", VarConfig.StaticVar.T, VarConfig.DoubleVar.T, VarConfig.DependentVar.T));
				varMap.Add(VarConfig.Var.A.ToString() , varList[25]);

			}
			catch {}
		}
		#region Run
		/// <summary>
		/// Takes either an XML SendCommand element with handle and file attributes or, if that
		/// fails, text of the form path::handle::number. It builds a form, loads the file and shows
		/// it modally, owned by the given window handle when one parsed. It returns an empty string
		/// in every case.
		/// </summary>
		public static string Run(string xmlArgs)
		{
			string filePath = null;
			int hwndInt = -1;
			bool failedToParse = false;
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, LoadXml does not fetch external DTDs or entities named in the
				// argument.
				doc.XmlResolver = null;
				doc.LoadXml(xmlArgs);
				XmlElement sendCommand = doc["SendCommand"];
				string hwndStr = sendCommand.Attributes["handle"].Value;
				string file = sendCommand.Attributes["file"].Value;
				filePath = file;
				// An unparsable handle leaves hwndInt at −1, and the dialog then opens without an
				// owner.
				try { hwndInt = Int32.Parse(hwndStr); }
				catch { }
			}
			catch
			{
				// Reached for malformed XML, and also for well-formed XML that lacks the element
				// or an attribute, because dereferencing the missing node throws.
				failedToParse = true;
			}
			if (failedToParse)
			{
				// RemoveEmptyEntries drops empty pieces, so exactly one separator with text on
				// both sides is needed; any other result leaves filePath null.
				string[] args = xmlArgs.Split(new string[] {"::handle::"}, StringSplitOptions.RemoveEmptyEntries);
				int numArgs = args.Length;
				if (numArgs == 2)
				{
					filePath = args[0];
					try { hwndInt = Int32.Parse(args[1]); }
					catch { }
				}
			}
			LinkBudgetCalculator dlg = new LinkBudgetCalculator();
            
			// Load errors are swallowed, so the dialog still opens. With a null path, the reader
			// in load fails and load returns before filling the table, leaving the grid empty.
			try { dlg.load(filePath); }
			catch { }
			if (hwndInt == -1)
                        {
				dlg.ShowDialog();
                        }
			else
			{
				dlg.ShowDialog(new ALLATIA.WinUtil.HWNDWrap((IntPtr)hwndInt));
			}
			return "";
		}
		#endregion
		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
		}
		
        /// <summary>
        /// Writes a starter state file at fileName, with every input at 1.0000 and the dependent
        /// rows as '#' lines; load then reads it like any saved file. It does nothing without a
        /// file name, and a failed write is swallowed.
        /// </summary>
        private void loadDefault()
        {
            if (fileName == null)
            {
                return;
            }
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                sw.Write("#==============================================================================\n");
                sw.Write("#                        " + fileName + "\n");
                sw.Write("#------------------------------------------------------------------------------\n");
                sw.Write("# Generated:" + DateTime.Now.ToString() + "\n");
                sw.Write("# This file contains the state information for the Link Budget Calculator.\n");
                sw.Write("# Entries preceeded by a '#' are comments.");
                sw.Write("# In particular, variables preceed by '#' are dependent variables.\n");
                sw.Write("#==============================================================================\n");
                sw.Write("# The static variables:\n");
                // Static section: plain KEY:value lines before the instance marker. A stays
                // commented because load adds A itself, and a second A would fail varDic.Add.
                sw.Write("CHIP_RATE:1.0000\n");
                sw.Write("BASE_HEIGHT:1.0000\n");
                sw.Write("MOBILE_HEIGHT:1.0000\n");
                sw.Write("FREQUENCY:1.0000\n");
                sw.Write("# A:0.1000\n");
                sw.Write("#------------------------------------------------------------------------------\n");
                // load switches to instance parsing on this exact text. From here on, '#' lines
                // are dependent rows, not comments.
                sw.Write("# The instance variables:\n");
                // The tilde line defines the columns, one per comma-separated name with the tildes
                // removed.
                sw.Write("AREA_TYPE: ~AreaTypeLabel0~, ~AreaTypeLabel1~, ~AreaTypeLabel2~, ~AreaTypeLabel3~, ~AreaTypeLabel4~\n");
                sw.Write("SERVICE_DATA_RATE:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("# SS_PROCESSING_GAIN:1000.0000,1000.0000,1000.0000,1000.0000,1000.0000\n");
                sw.Write("MOBILE_TX_POWER:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("MOBILE_ANTENNA_GAIN:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("# MOBILE_ERPI:2.0000,2.0000,2.0000,2.0000,2.0000\n");
                sw.Write("BASE_RX_ANTENNA_GAIN:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("BASE_RX_LINE_LOSS:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("NOISE_FIGURE:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("# THERMAL_NOISE:-113.0000,-113.0000,-113.0000,-113.0000,-113.0000\n");
                sw.Write("NOISE_RISE:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("FREQ_RE_USE_FACTOR:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("REQUIRED_EB:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("ACTIVITY_FACTOR:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("IMPERFECT_APC_FACTOR:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("DIVERSITY_GAIN:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("# REQUIRED_SIGNAL:-142,-142,-142,-142,-142\n");
                sw.Write("FADE_MARGIN:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("BUILDING_PENETRATION_LOSS:1.0000, 1.0000, 1.0000, 1.0000, 1.0000\n");
                sw.Write("# MAXIMUM_PATH_LOSS:142.0000,142.0000,142.0000,142.0000,142.0000\n");
                sw.Write("# CELL_RANGE:135.8195,135.8195,135.8195,135.8195,135.8195\n");
                sw.Close();

            }
            catch
            {
            }
        }
		/// <summary>
		/// Reads the state file line by line. Before the instance marker, uncommented KEY:value
		/// lines go to varDic. After it, the tilde line adds columns, uncommented lines add
		/// editable rows, and '#' lines add dependent rows whose labels go into readOnlyString.
		/// Static rows are appended last, then the grid is rebound and updateAll fills every
		/// computed cell and saves.
		/// </summary>
		public void load(string filePath)
		{
            
            fileName = filePath;
            if (!System.IO.File.Exists(filePath))
            {
                // A missing file is first replaced by defaults. If that write fails, the reader
                // below fails and load returns with an empty table.
                loadDefault();
            }
            StreamReader m_strmReader;
            bool isInstVar = false;
			//-------------------------------------------------
			// Text File In
            try
            {
                m_strmReader = new StreamReader(filePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }
			while (m_strmReader.Peek() >= 0)
			{
			    string inputData = m_strmReader.ReadLine();
			    // The marker line itself starts with '#', so it reaches the else branch, where the
			    // second marker check skips it.
			    if(inputData.Contains("# The instance variables:"))
				{
					isInstVar = true;
				}

			    if (!inputData.StartsWith("#"))
				{
					if(!isInstVar)
					{
						if(inputData.Contains(":"))
						{
							// A repeated key makes varDic.Add throw, and the empty catch skips the
							// line.
							string[] parts = inputData.Split(new char[] {':'});
							string key = parts[0].Trim();
							string value = parts[1].Trim();
							try
							{
								varDic.Add(key, value);
								readOnlyString2.Add(varMap[key].getLabelString());
							}
							catch{}
						}
						continue;
					}
					// instance Var Before
					if(inputData.Contains("~"))
					{
						// Splitting on ',' keeps the blank after each comma, so every column name
						// after the first starts with a space. Column 0 gets the AREA_TYPE label.
						string[] parts = inputData.Split(new char[] {':'});
						string key = parts[0].Trim();
						string value = parts[1].Trim();
							
						string[] columns = value.Split(new char[] {','});

						ColumnHeader ch = new ColumnHeader();
						ch.Text = varMap[key].getLabelString();
						ch.Width = 160;
						dataTable.Columns.Add(varMap[key].getLabelString());
						foreach(string col in columns)
						{
							string columnName = col.Replace("~","");
							ch = new ColumnHeader();
							ch.Width = 120;
							ch.Text = columnName;
							dataTable.Columns.Add(columnName);
						}

						continue;
					}
					// Instance Var After
					string[] parts3 = inputData.Split(new char[] {':'});
					DataRow dataRow = dataTable.NewRow();
					string key3 = parts3[0].Trim();
					string value3 = parts3[1].Trim();
					string[] columns3 = value3.Split(new char[] {','});

					System.Windows.Forms.ListViewItem item = new ListViewItem();
					item.Text = varMap[key3].getLabelString();
					dataRow[0] = varMap[key3].getLabelString();
					int varIndex = 1;
					foreach(string col in columns3)
					{
						item.SubItems.Add(col);
						dataRow[varIndex] = col;
						varIndex = varIndex + 1;
					}
					//Add it to the Var list
					dataTable.Rows.Add(dataRow);
				}
				else
				{
					// Each '#' line after the marker must be KEY:values with a key known to
					// varMap; otherwise the split or the lookup throws and load stops.
					if (isInstVar && !inputData.Contains("# The instance variables:"))
					{
						DataRow dataRow = dataTable.NewRow();
						string[] parts = inputData.Split(new char[] {':'});
						string key = parts[0].Trim();
						key = key.Replace("#","");
						key = key.Trim();
						string value = parts[1].Trim();
						string[] columns = value.Split(new char[] {','});
	
						System.Windows.Forms.ListViewItem item = new ListViewItem();
						item.Text = varMap[key].getLabelString();
						dataRow[0] = varMap[key].getLabelString();
						int varIndex = 1;
						foreach(string col in columns)
						{
							item.SubItems.Add(col);
							dataRow[varIndex] = col;
							varIndex = varIndex + 1;
						}
						// Adds the label that CellFormatting and SelectionChanged look up to paint
						// and lock this row.
						readOnlyString.Add(varMap[key].getLabelString());
						dataTable.Rows.Add(dataRow);
					}
				}
			}
			m_strmReader.Close();
			// A is computed, so its label joins the locked list, and it gets a starting value that
			// updateAll replaces.
			readOnlyString.Add("A (Hm)");
			varDic.Add("A", "0.1000");
			// Static rows follow the instance rows, in the order varDic enumerates them, with the
			// value in column 1 only. The row-index fields assume the order CHIP_RATE,
			// BASE_HEIGHT, MOBILE_HEIGHT, FREQUENCY, A.
			foreach(string key in varDic.Keys)
			{
				DataRow dataRow0 = dataTable.NewRow();
				dataRow0[0] = varMap[key].getLabelString();
				dataRow0[1] = varDic[key];
				dataTable.Rows.Add(dataRow0);
			}
			// Mono's grid takes the columns and rows added to its table since it was bound only
			// once it is shown; bound again, it has them now, as on .NET.
			dataGridView1.DataSource = null;
			dataGridView1.DataSource = dataTable;
			// Sorting is turned off because every computation reads and writes rows by fixed
			// index.
			for(int index = 0; index < dataGridView1.Columns.Count; index ++)
			{
				dataGridView1.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
			}			
			// Fills all dependent cells and, through updateDynamicVariable, saves the file.
			updateAll();
		}	
		/// <summary>
		/// Rewrites the whole file in the format load reads: static values from column 1, the tilde
		/// column line, then each instance row as KEY:v1,...,v5. Dependent rows are prefixed with
		/// '#' so load marks them read-only again. On any exception the writer is closed and the
		/// file deleted.
		/// </summary>
		private void saveState(string filePath)
		{
			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(filePath);
				sw.Write("#==============================================================================\n#                        " + filePath + "\n#------------------------------------------------------------------------------\n# Generated: " +  System.DateTime.Now.ToString() + "\n" +"# This file contains the state information for the Link Budget Calculator.\n" +"# Entries preceeded by a '#' are comments.\n" +"# In particular, variables preceed by '#' are dependent variables.\n"+"#==============================================================================\n");
 				sw.Write("# The static variables:\n");
				// The grid indexer takes [column, row], so this reads column 1 of the CHIP_RATE
				// row.
				sw.Write("CHIP_RATE:" + dataGridView1[1, CHIP_RATE].Value.ToString() + "\n");
				sw.Write("BASE_HEIGHT:" + dataGridView1[1, BASE_HEIGHT].Value.ToString() + "\n");
				sw.Write("MOBILE_HEIGHT:" + dataGridView1[1, MOBILE_HEIGHT].Value.ToString() + "\n");
				sw.Write("FREQUENCY:" + dataGridView1[1, FREQUENCY].Value.ToString() + "\n");
				sw.Write("# A:" + dataGridView1[1, A].Value.ToString() + "\n");
				sw.Write("#------------------------------------------------------------------------------\n");
				sw.Write("# The instance variables:\n");
				// Area-type names are written as fixed tilde placeholders, not taken from the
				// grid's column headers.
				sw.Write("AREA_TYPE: "+ "~AreaTypeLabel0~" + ", " + "~AreaTypeLabel1~" + ", " + "~AreaTypeLabel2~" + ", " + "~AreaTypeLabel3~" + ", "+ "~AreaTypeLabel4~\n");
				sw.Write("SERVICE_DATA_RATE:" + dataGridView1[1, SERVICE_DATA_RATE].Value.ToString() + "," + dataGridView1[2, SERVICE_DATA_RATE].Value.ToString() +","+ dataGridView1[3, SERVICE_DATA_RATE].Value.ToString() +"," + dataGridView1[4, SERVICE_DATA_RATE].Value.ToString() +"," + dataGridView1[5, SERVICE_DATA_RATE].Value.ToString() + "\n");
				sw.Write("# SS_PROCESSING_GAIN:" + dataGridView1[1, SS_PROCESSING_GAIN].Value.ToString() + "," + dataGridView1[2, SS_PROCESSING_GAIN].Value.ToString() +","+ dataGridView1[3, SS_PROCESSING_GAIN].Value.ToString() + "," + dataGridView1[4, SS_PROCESSING_GAIN].Value.ToString() +"," + dataGridView1[5, SS_PROCESSING_GAIN].Value.ToString() +  "\n");
				sw.Write("MOBILE_TX_POWER:" + dataGridView1[1, MOBILE_TX_POWER].Value.ToString() + "," + dataGridView1[2, MOBILE_TX_POWER].Value.ToString() +","+ dataGridView1[3, MOBILE_TX_POWER].Value.ToString() + "," + dataGridView1[4, MOBILE_TX_POWER].Value.ToString() +"," + dataGridView1[5, MOBILE_TX_POWER].Value.ToString() + "\n");
				sw.Write("MOBILE_ANTENNA_GAIN:" + dataGridView1[1, MOBILE_ANTENNA_GAIN].Value.ToString() + "," + dataGridView1[2, MOBILE_ANTENNA_GAIN].Value.ToString() +","+ dataGridView1[3, MOBILE_ANTENNA_GAIN].Value.ToString() + "," + dataGridView1[4, MOBILE_ANTENNA_GAIN].Value.ToString() +"," + dataGridView1[5, MOBILE_ANTENNA_GAIN].Value.ToString() + "\n");
				sw.Write("# MOBILE_ERPI:" + dataGridView1[1, MOBILE_ERPI].Value.ToString() + "," + dataGridView1[2, MOBILE_ERPI].Value.ToString() +","+ dataGridView1[3, MOBILE_ERPI].Value.ToString() + "," + dataGridView1[4, MOBILE_ERPI].Value.ToString() +"," + dataGridView1[5, MOBILE_ERPI].Value.ToString() + "\n");
				sw.Write("BASE_RX_ANTENNA_GAIN:" + dataGridView1[1, BASE_RX_ANTENNA_GAIN].Value.ToString() + "," + dataGridView1[2, BASE_RX_ANTENNA_GAIN].Value.ToString() +","+ dataGridView1[3, BASE_RX_ANTENNA_GAIN].Value.ToString() + "," + dataGridView1[4, BASE_RX_ANTENNA_GAIN].Value.ToString() +"," + dataGridView1[5, BASE_RX_ANTENNA_GAIN].Value.ToString() + "\n");
				sw.Write("BASE_RX_LINE_LOSS:" + dataGridView1[1, BASE_RX_LINE_LOSS].Value.ToString() + "," + dataGridView1[2, BASE_RX_LINE_LOSS].Value.ToString() +","+ dataGridView1[3, BASE_RX_LINE_LOSS].Value.ToString() + "," + dataGridView1[4, BASE_RX_LINE_LOSS].Value.ToString() +"," + dataGridView1[5, BASE_RX_LINE_LOSS].Value.ToString() + "\n");
				sw.Write("NOISE_FIGURE:" + dataGridView1[1, NOISE_FIGURE].Value.ToString() + "," + dataGridView1[2, NOISE_FIGURE].Value.ToString() +","+ dataGridView1[3, NOISE_FIGURE].Value.ToString() + "," + dataGridView1[4, NOISE_FIGURE].Value.ToString() +"," + dataGridView1[5, NOISE_FIGURE].Value.ToString() + "\n");
				sw.Write("# THERMAL_NOISE:" + dataGridView1[1, THERMAL_NOISE].Value.ToString() + "," + dataGridView1[2, THERMAL_NOISE].Value.ToString() +","+ dataGridView1[3, THERMAL_NOISE].Value.ToString() + "," + dataGridView1[4, THERMAL_NOISE].Value.ToString() + "," + dataGridView1[5, THERMAL_NOISE].Value.ToString() + "\n");
				sw.Write("NOISE_RISE:" + dataGridView1[1, NOISE_RISE].Value.ToString() + "," + dataGridView1[2, NOISE_RISE].Value.ToString() +","+ dataGridView1[3, NOISE_RISE].Value.ToString() + "," + dataGridView1[4, NOISE_RISE].Value.ToString() +"," + dataGridView1[5, NOISE_RISE].Value.ToString() + "\n");
				sw.Write("FREQ_RE_USE_FACTOR:" + dataGridView1[1, FREQ_RE_USE_FACTOR].Value.ToString() + "," + dataGridView1[2, FREQ_RE_USE_FACTOR].Value.ToString() +","+ dataGridView1[3, FREQ_RE_USE_FACTOR].Value.ToString() + "," + dataGridView1[4, FREQ_RE_USE_FACTOR].Value.ToString() +"," + dataGridView1[5, FREQ_RE_USE_FACTOR].Value.ToString() + "\n");
				sw.Write("REQUIRED_EB:" + dataGridView1[1, REQUIRED_EB].Value.ToString() + "," + dataGridView1[2, REQUIRED_EB].Value.ToString() +","+ dataGridView1[3, REQUIRED_EB].Value.ToString() + "," + dataGridView1[4, REQUIRED_EB].Value.ToString()  +"," + dataGridView1[5, REQUIRED_EB].Value.ToString() + "\n");
				sw.Write("ACTIVITY_FACTOR:" + dataGridView1[1, ACTIVITY_FACTOR].Value.ToString() + "," + dataGridView1[2, ACTIVITY_FACTOR].Value.ToString() +","+ dataGridView1[3, ACTIVITY_FACTOR].Value.ToString() + "," + dataGridView1[4, ACTIVITY_FACTOR].Value.ToString()  +"," + dataGridView1[5, ACTIVITY_FACTOR].Value.ToString() + "\n");
				sw.Write("IMPERFECT_APC_FACTOR:" + dataGridView1[1, IMPERFECT_APC_FACTOR].Value.ToString() + "," + dataGridView1[2, IMPERFECT_APC_FACTOR].Value.ToString() +","+ dataGridView1[3, IMPERFECT_APC_FACTOR].Value.ToString() + "," + dataGridView1[4, IMPERFECT_APC_FACTOR].Value.ToString() +"," + dataGridView1[5, IMPERFECT_APC_FACTOR].Value.ToString() + "\n");
				sw.Write("DIVERSITY_GAIN:" + dataGridView1[1, DIVERSITY_GAIN].Value.ToString() + "," + dataGridView1[2, DIVERSITY_GAIN].Value.ToString() +","+ dataGridView1[3, DIVERSITY_GAIN].Value.ToString() + "," + dataGridView1[4, DIVERSITY_GAIN].Value.ToString() +"," + dataGridView1[5, DIVERSITY_GAIN].Value.ToString() + "\n");
				sw.Write("# REQUIRED_SIGNAL:" + dataGridView1[1, REQUIRED_SIGNAL].Value.ToString() + "," + dataGridView1[2, REQUIRED_SIGNAL].Value.ToString() +","+ dataGridView1[3, REQUIRED_SIGNAL].Value.ToString() + "," + dataGridView1[4, REQUIRED_SIGNAL].Value.ToString() +"," + dataGridView1[5, REQUIRED_SIGNAL].Value.ToString() + "\n");
				sw.Write("FADE_MARGIN:" + dataGridView1[1, FADE_MARGIN].Value.ToString() + "," + dataGridView1[2, FADE_MARGIN].Value.ToString() +","+ dataGridView1[3, FADE_MARGIN].Value.ToString() + "," + dataGridView1[4, FADE_MARGIN].Value.ToString() +"," + dataGridView1[5, FADE_MARGIN].Value.ToString() + "\n");
				sw.Write("BUILDING_PENETRATION_LOSS:" + dataGridView1[1, BUILDING_PENETRATION_LOSS].Value.ToString() + "," + dataGridView1[2, BUILDING_PENETRATION_LOSS].Value.ToString() +","+ dataGridView1[3, BUILDING_PENETRATION_LOSS].Value.ToString() + "," + dataGridView1[4, BUILDING_PENETRATION_LOSS].Value.ToString() +"," + dataGridView1[5, BUILDING_PENETRATION_LOSS].Value.ToString() + "\n");
				sw.Write("# MAXIMUM_PATH_LOSS:" + dataGridView1[1, MAXIMUM_PATH_LOSS].Value.ToString() + "," + dataGridView1[2, MAXIMUM_PATH_LOSS].Value.ToString() +","+ dataGridView1[3, MAXIMUM_PATH_LOSS].Value.ToString() + "," + dataGridView1[4, MAXIMUM_PATH_LOSS].Value.ToString() +"," + dataGridView1[5, MAXIMUM_PATH_LOSS].Value.ToString() + "\n");	
				sw.Write("# CELL_RANGE:" + dataGridView1[1, CELL_RANGE].Value.ToString() + "," + dataGridView1[2, CELL_RANGE].Value.ToString() +","+ dataGridView1[3, CELL_RANGE].Value.ToString() + "," + dataGridView1[4, CELL_RANGE].Value.ToString() +"," + dataGridView1[5, CELL_RANGE].Value.ToString() + "\n");

				sw.Close();
				sw = null;
			}
			catch
			{
				if (sw != null)
				{
					try { sw.Close(); }
					catch { }
				}
				// With the file gone, the next load finds none and writes defaults.
				try { System.IO.File.Delete(filePath); }
				catch { }
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on explicit disposal; base.Dispose then
			// releases the form and its controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(647, 586);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // LinkBudgetCalculator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 586);
            this.Controls.Add(this.dataGridView1);
            this.Name = "LinkBudgetCalculator";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "LinkBudgetCalculator";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
