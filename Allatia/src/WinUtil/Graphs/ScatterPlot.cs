/*
 * Plots measured against predicted signal levels over distance inside a Windows Forms user
 * control, reading them from a comma-separated test file. UpdateData drives the flow. LoadFileData
 * refills _Data, _CodeQuantity, _MaxDistance, _MinY and _MaxY, and the legend statistics are then
 * computed from _Data. UpdateChart turns the stored ranges into axis limits through
 * CalcNiceStartAndEnd, which relies on GetMantissaAndExponent and CalcNiceRange. AttenuationList
 * should be set before UpdateData, since it supplies per-code dB offsets, the Use filter and
 * tooltip names. Print, ScalingCheckedChanged and ResultDataText all read the same _Data
 * afterwards, so they reflect the last load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using ALLATIA.Core;

namespace ALLATIA.WinUtil.Graphs
{
    public class ScatterPlot : UserControl
    {
        /// <summary>
        /// Points that passed every filter in the last LoadFileData run. The list is cleared once
        /// the file is found, so a load that fails afterwards can leave it empty or partly filled.
        /// </summary>
        private List<DataPoint> _Data = new List<DataPoint>();
        /// <summary>
        /// Largest distance seen, including points later dropped by the Use filter. It is used as
        /// the x-axis end and as the fallback logarithmic maximum.
        /// </summary>
        private double _MaxDistance;
        /// <summary>
        /// Sentinel start values. LoadFileData resets them on each run and only overwrites them
        /// with the real y range when the load succeeds.
        /// </summary>
        private double _MaxY = -99999;
        private double _MinY = 99999;
        private enum PrintStatusTypes { SCATTER, DONE };
        /// <summary>
        /// Counted only for six-field files with clutter data enabled, and before the Use filter,
        /// so a code can have a count here yet no points in _Data.
        /// </summary>
        private Dictionary<int, int> _CodeQuantity = new Dictionary<int, int>();   // <ClutterCode, Quantity>
        /// <summary>
        /// Carries the multi-page print state between successive Print calls. SCATTER means the
        /// chart image still has to be drawn on a following page.
        /// </summary>
        private PrintStatusTypes _CurPrintStatus = PrintStatusTypes.DONE;
        /// <summary>
        /// The handler currently attached to the chart's PrintDocument, kept so it can be detached
        /// later.
        /// </summary>
        System.Drawing.Printing.PrintPageEventHandler _PrintPageEventHandler;
        public string Filename { get; set; }
        public bool UseClutterCodeData { get; set; }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataVisualization.Charting.Chart _ScatterPlot;
        private System.Windows.Forms.RadioButton _rbLinear;
        private System.Windows.Forms.RadioButton _rbLogarithmic;
        private System.Windows.Forms.CheckBox _cxDisplaySignal;

        public ScatterPlot()
        {
            Filename = "";
            // Stays null until the caller assigns it; LoadFileData warns while it is still null.
            AttenuationList = null;
            UseClutterCodeData = false;
            InitializeComponent();
        }

        /// <summary>
        /// Write-only. Turns value labels on or off for both series together; the series names must
        /// match those created in InitializeComponent.
        /// </summary>
        public bool ShowSignalValue
        {
            set
            {
                var scatter = _ScatterPlot.Series["Measured"];
                scatter.IsValueShownAsLabel = value;

                var predicted = _ScatterPlot.Series["Predicted"];
                predicted.IsValueShownAsLabel = value;
            }
        }

        /// <summary>
        /// Detaches the previously stored handler from the chart's current PrintDocument before
        /// attaching the new one, so repeated assignment does not stack handlers. Removing a null
        /// handler does nothing.
        /// </summary>
        public System.Drawing.Printing.PrintPageEventHandler PrintPageEventHandler
        {
            set
            {
                this._ScatterPlot.Printing.PrintDocument.PrintPage -= _PrintPageEventHandler;
                _PrintPageEventHandler = value;
                this._ScatterPlot.Printing.PrintDocument.PrintPage += _PrintPageEventHandler;
            }
        }

        /// <summary>
        /// Replacing the document does not move _PrintPageEventHandler, which stays attached to the
        /// previous document.
        /// </summary>
        public System.Drawing.Printing.PrintDocument PrintDocument
        {
            get { return this._ScatterPlot.Printing.PrintDocument; }
            set { this._ScatterPlot.Printing.PrintDocument = value; }
        }

        public AttenuationList AttenuationList { get; set; }

        /// <summary>
        /// Returns 0 for codes never counted, which includes every code when the last file had
        /// three fields.
        /// </summary>
        public int CodeQuantity(int code)
        {
            if (!_CodeQuantity.ContainsKey(code))
                return 0;

            return _CodeQuantity[code];
        }

        /// <summary>
        /// Returns the negated mean error (Measured minus Predicted) of the code's points plus the
        /// code's dB entry. Example: errors of 3 and 5 dB average 4; with a dB entry of 2 the
        /// result is -4 + 2 = -2. When LoadFileData already subtracted the same dB from Predicted,
        /// each error grew by that dB, so adding it back yields the negated error before the
        /// offset. Single throws unless exactly one entry has this code.
        /// </summary>
        public double GetAutoTuneForCode(int code)
        {
            double userTune = 0.0f;

            if (UseClutterCodeData && AttenuationList != null)
            {
                AttenuationInfo info = AttenuationList.Single(p => p.Code == code.ToString());
                if (info != null)
                    userTune = info.dB;
            }

            var dataList = (_Data.Any()) ? _Data.FindAll(p => p.ClutterCode == code) : new List<DataPoint>();
            double avgErr = (dataList.Any()) ? dataList.Average(p => (p.Measured - p.Predicted)) : 0.0f;
            return (-avgErr + userTune);
        }

        /// <summary>
        /// Reloads the file, refreshes the legend, then redraws; returns false when loading or
        /// chart scaling fails. A load that stops before clearing (design mode or a missing file)
        /// keeps the previous points in _Data, and the legend and chart keep showing them.
        /// </summary>
        public bool UpdateData(AttenuationList attenuationList = null)
        {
            // Update the attenuation list
            if (attenuationList != null)
                AttenuationList = attenuationList;

            // Load the data...
            bool bRetVal = LoadFileData();

            // Update the legend...
            var legendList = _ScatterPlot.Legends["Legend"].CustomItems;
            // Sample statistics over Measured minus Predicted, with the standard deviation
            // dividing by n-1. Example: errors of 1 and 3 dB give mean 2, a squared-deviation sum
            // of 2 and a std. dev. of sqrt(2/1) = 1.41. Max error takes the absolute value, so -6
            // outranks +4.
            double mean = (_Data.Any()) ? _Data.Average(p => (p.Measured - p.Predicted)) : 0.0f;
            double sigma = (_Data.Any()) ? _Data.Sum(p => Math.Pow((p.Measured - p.Predicted - mean), 2)) : 0.0f;
            double stdDev = (_Data.Count > 1) ? Math.Sqrt(sigma / (_Data.Count - 1)) : 0.0f;
            double maxErr = (_Data.Any()) ? _Data.Max(p => Math.Abs(p.Measured - p.Predicted)) : 0.0f;
            // Custom items are addressed by index, in the order InitializeComponent adds them.
            // Item 0 is "No Data", shown only when _Data is empty; item 1 is the point count,
            // shown otherwise.
            legendList[0].Enabled = (_Data.Count > 0) ? false : true;
            legendList[1].Cells["PointsVal"].Text = _Data.Count.ToString("F0", System.Globalization.CultureInfo.InvariantCulture);
            legendList[1].Enabled = !(legendList[0].Enabled);
            legendList[2].Cells["MeanVal"].Text = mean.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dB";
            legendList[3].Cells["StdDevVal"].Text = stdDev.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dB";
            legendList[4].Cells["MaxErrVal"].Text = maxErr.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dB";

            // Try to update the chart.  If there is no chart data, then return false...
            if (!bRetVal)
            {
                // With no loaded points this empties both series; otherwise the chart keeps what
                // it had.
                ValidateData();
                return false;
            }
            else
            {
                // UpdateChart computes its own x interval, so the 5 passed here is replaced.
                return UpdateChart(5);
            }
        }

        /// <summary>
        /// Picks the file, parses each line, and fills _Data and the ranges. On any failure it
        /// shows a message and returns false. The cache copy is read as six fields per line, with a
        /// clutter code in the fourth. The project copy is read as three fields, and every point
        /// gets code 1.
        /// </summary>
        private bool LoadFileData()
        {
            // No file access while the control is hosted in the designer.
            if (DesignMode) return false;

            // Only a warning: loading goes on, and without a list no dB offsets or Use filter are
            // applied.
            if (AttenuationList == null)
                MessageBox.Show("Developer:  You must set the AttenuationList from the caller.", "Prop Model Test Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

             bool usingPlotPoints = true;
            // usingPlotPoints stays true only when the cache copy exists; the expected field count
            // and the clutter handling below depend on it.
            Filename = ALLATIA.Util.DataPath.GetCacheDir() + "prp_test.tmp";
            if (!System.IO.File.Exists(Filename))
            {
                Filename = ALLATIA.Util.DataPath.GetProjectDir() + "prp_test.tmp";
                usingPlotPoints = false;
            }

            if (!System.IO.File.Exists(Filename))
            {
                MessageBox.Show("The Propagation Model Test file '" + Filename + "' does not exist.", "Scatter Plot Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }


            _Data.Clear();
            _CodeQuantity.Clear();
            string[] strArr = System.IO.File.ReadAllLines(Filename);
            // An empty file is reached after _Data was cleared, so UpdateData then empties the
            // chart.
            if (strArr.Count() == 0)
            {
                MessageBox.Show("There is no data in the file: " + Filename, "Scatter Plot Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Reset on every load so ranges from a previous file do not leak into this one.
            _MaxDistance = 0.0f;
            _MaxY = -99999;
            _MinY = 99999;
            double minMeasured = 99999;
            double maxMeasured = -99999;
            double minPredicted = 99999;
            double maxPredicted = -99999;

            foreach (string str in strArr)
            {
                DataPoint dp = new DataPoint();
                char[] delim = { ',' };
                string[] strArr2 = str.Split(delim);
                // The expected count is fixed per file, so one malformed line rejects the whole
                // file, even after earlier lines were added to _Data.
                int expectedNumArrayElems = usingPlotPoints ? 6 : 3;
                if (strArr2.Length != expectedNumArrayElems)
                {
                    MessageBox.Show("Invalid study file.  Expecting " + expectedNumArrayElems + " items per line.", "Error Running Analysis", MessageBoxButtons.OK);
                    return false;
                }

                // Distance...
                double val = 0.0;
                // TryParse uses the invariant culture and leaves 0 on failure, so an unparsable
                // field becomes 0 instead of rejecting the line.
                Double.TryParse(strArr2[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val);
                // The stored distance is the parsed value multiplied by MapPrefInfo.KM_TO_MI.
                dp.Distance = val * MapPrefInfo.KM_TO_MI;

                // Measured...
                Double.TryParse(strArr2[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val);
                dp.Measured = val;
                // A measured value of exactly -3200.0 drops the line before it can affect any
                // range or count.
                if (val == -3200.0)
                    continue;

                // Predicted...
                Double.TryParse(strArr2[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val);
                dp.Predicted = val;

                // ClutterCode...
                int clutterCode = 1;
                if (usingPlotPoints)
                    Int32.TryParse(strArr2[3], out clutterCode);
                dp.ClutterCode = clutterCode;

                // Any exception inside, such as one from Single, skips only the current line, and
                // loading continues.
                try
                {
                    // Offsets apply only to six-field files. Example: a predicted -80 dB with an
                    // entry of 3 dB becomes -83 dB. Single throws unless exactly one entry has the
                    // code; the catch then drops the point without counting it.
                    if (usingPlotPoints && UseClutterCodeData && AttenuationList != null)
                    {
                        AttenuationInfo info = AttenuationList.Single(p => p.Code == clutterCode.ToString());
                        if (info != null)
                        {
                            if (_CodeQuantity.ContainsKey(clutterCode))
                                _CodeQuantity[clutterCode] += 1;
                            else
                                _CodeQuantity.Add(clutterCode, 1);

                            dp.Predicted -= info.dB;
                        }
                    }

                    // Track the max distance and other data...
                    _MaxDistance = (_MaxDistance < dp.Distance) ? dp.Distance : _MaxDistance;
                    minMeasured = (minMeasured > dp.Measured) ? dp.Measured : minMeasured;
                    maxMeasured = (maxMeasured < dp.Measured) ? dp.Measured : maxMeasured;
                    minPredicted = (minPredicted > dp.Predicted) ? dp.Predicted : minPredicted;
                    maxPredicted = (maxPredicted < dp.Predicted) ? dp.Predicted : maxPredicted;

                    if (UseClutterCodeData && AttenuationList != null)
                    {
                        // Keeps the point only if some entry with this code has Use set. This
                        // filter also applies to three-field files, where every point has code 1.
                        bool isPresent = AttenuationList.Any(p => (p.Code == clutterCode.ToString()) && p.Use);
                        if (!isPresent)
                            continue;
                    }

                    // Add the data...
                    _Data.Add(dp);
                }
                catch (System.Exception)
                {
                }
            }

            // Handle the case where some of the data is filtered out on the .tmp file...
            if (usingPlotPoints && UseClutterCodeData && AttenuationList != null && _CodeQuantity.Count == 0)
            {
                // Reached when clutter data is on but no line of a six-field file matched a single
                // entry, so nothing was counted.
                MessageBox.Show("Insufficient clutter code data in the analysis file.", "Error Running Analysis", MessageBoxButtons.OK);
                return false;
            }

            // Handle the case where no data is in the study file...
            if (_Data.Count == 0)
            {
                MessageBox.Show("No valid data in the analysis file.  No data to display.", "Error Running Analysis", MessageBoxButtons.OK);
                return false;
            }

            // Save the max range...
            _MinY = Math.Min(minMeasured, minPredicted);
            _MaxY = Math.Max(maxMeasured, maxPredicted);

            return true;
        }

        /// <summary>
        /// Returns false and empties both series when there is nothing to plot; otherwise it leaves
        /// the chart alone.
        /// </summary>
        private bool ValidateData()
        {
            // Handle no data
            if (_Data.Count == 0)
            {
                _ScatterPlot.Series["Measured"].Points.Clear();
                _ScatterPlot.Series["Predicted"].Points.Clear();
                _ScatterPlot.Update();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds both series from _Data and sets the axis ranges and intervals. Returns false
        /// when there is no data or no nice interval is found. Series points are cleared before the
        /// scaling steps, so a false return from those leaves an empty plot. The xIntervalRange
        /// argument is overwritten by the computed step.
        /// </summary>
        public bool UpdateChart(double xIntervalRange)
        {
            // Validate the data...
            bool isValid = ValidateData();
            if (!isValid) return false;

            // Get references to the charts...
            Series chartMeasured = this._ScatterPlot.Series["Measured"];
            chartMeasured.Points.Clear();
            Series chartPredicted = this._ScatterPlot.Series["Predicted"];
            chartPredicted.Points.Clear();
            ChartArea chartArea = this._ScatterPlot.ChartAreas["DefaultArea"];
            chartArea.AxisX.CustomLabels.Clear();
            double xEnd = _MaxDistance;
            double yStart = _MinY;
            double yOldStart = yStart;
            double yEnd = _MaxY;

            // Calculate the nice range for start and end...
            double xPowExponent = 0, xPowMantissa = 0;
            // x always starts at 0, and xEnd is rounded up to the returned step further below.
            xIntervalRange = CalcNiceStartAndEnd(0.0f, xEnd, true, ref xPowMantissa, ref xPowExponent);
            // A zero step means CalcNiceStartAndEnd has already shown a message.
            if (xIntervalRange == 0.0f) return false;

            // Calculate Y increment...
            double yIntervalRange = CalcNiceStartAndEnd(yStart, yEnd, false, ref yStart, ref yEnd);
            if (yIntervalRange == 0.0f) return false;

            // Calc y start...
            double yOldRem = yOldStart % yIntervalRange;
            double yOldStartMinusRem = yOldStart - yOldRem;
            int yNewStart = (int)(yOldStartMinusRem - yIntervalRange);

            // Verify it works best with the dBm level...
            if ((Math.Abs(yNewStart - yOldStart) < yIntervalRange) && (Math.Abs(yNewStart - yOldStart) < (yIntervalRange * 0.4)))
                yNewStart -= (int)yIntervalRange;   // Heck, just move down an interval...
            yStart = yNewStart;

            // Now get the values rounded to this increment...
            xEnd = Math.Ceiling(xEnd / xIntervalRange) * xIntervalRange;

            // Add the data series...
            string label = "";
            for (int i=0; i<_Data.Count; i++) 
            {
                label = "";
                // Single needs exactly one entry for the code and throws otherwise; nothing in
                // this method catches it.
                if (UseClutterCodeData && AttenuationList != null)
                {
                    AttenuationInfo info = AttenuationList.Single(p => p.Code == _Data[i].ClutterCode.ToString());
                    if (info != null)
                        label = info.Name;
                }

                // AddXY returns the index of the new point, which is used to attach its tooltip.
                // Both series get one point per DataPoint at the same distance.
                int dpIndex = chartMeasured.Points.AddXY(_Data[i].Distance, _Data[i].Measured);
                string toolCap = _Data[i].Measured.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                if (!String.IsNullOrEmpty(label)) toolCap += "\n" + label;
                chartMeasured.Points[dpIndex].ToolTip = toolCap;

                dpIndex = chartPredicted.Points.AddXY(_Data[i].Distance, _Data[i].Predicted);
                toolCap = _Data[i].Predicted.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                if (!String.IsNullOrEmpty(label)) toolCap += "\n" + label;
                chartPredicted.Points[dpIndex].ToolTip = toolCap;
            }
            // Chart custom property, set by name on both series.
            chartMeasured["PointWidth"] = "1";
            chartPredicted["PointWidth"] = "1";

            // Now set the range for the chart...
            chartArea.AxisY.Minimum = yStart;
            chartArea.AxisY.Maximum = yEnd;
            // The axis title follows MapPrefInfo.MeasurementSystem.
            chartArea.AxisX.Title = (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC) ? "Distance (km)" : "Distance (mi)";
            chartArea.AxisX.Minimum = 0;
            chartArea.AxisX.Maximum = xEnd;
            chartArea.AxisY.Interval = yIntervalRange;
            chartArea.AxisX.Interval = xIntervalRange;

            // Update the charts...
            this._ScatterPlot.Update();

            return true;
        }

        /// <summary>
        /// Splits x into mantissa × 10^exponent, with the mantissa's absolute value in [1, 10) and
        /// the sign carried on the mantissa. IEEERemainder rounds the quotient to the nearest
        /// integer, so the fractional part can fall in [-0.5, 0.5], and a negative one is shifted
        /// up by 1. Example: for x = 350, log10 is 2.544, the remainder is -0.456 and the exponent
        /// is 3. The shift gives 0.544 and exponent 2, so the mantissa is 10^0.544 = 3.5. Zero
        /// yields 0 and 0.
        /// </summary>
        private void GetMantissaAndExponent(double x, ref double mantissa, ref double exponent)
        {
            if (x == 0.0f)
            {
                mantissa = exponent = 0.0f;
                return;
            }

            bool isNeg = (x < 0.0f);
            if (isNeg)
                x = Math.Abs(x);
            double dLog = Math.Log10(x);
            double dTemp = Math.IEEERemainder(dLog, 1.0f);
            exponent = dLog - dTemp;
            if (dTemp < 0.0f)
            {
                dTemp++;
                exponent = exponent - 1.0f;
            }
            
            mantissa = Math.Pow(10.0f, dTemp);
            
            if (isNeg)
                mantissa *= -1.0f;
        }

        /// <summary>
        /// Finds a step of 1, 2 or 5 times a power of ten giving about ten divisions. It fills
        /// niceStart and niceEnd through CalcNiceRange and returns the step, or 0 after a message.
        /// Example: data from 0 to 47 gives a raw step of 4.7 and power 0. Steps 1 and 2 end at 10
        /// and 20, short of 47, so step 5 is returned with the range 0 to 50. bStartInCrit picks
        /// which data end must fall in its critical division: the first for the start, the ninth
        /// for the end.
        /// </summary>
        private double CalcNiceStartAndEnd(double dataStart, double dataEnd, bool bStartInCrit, ref double niceStart, ref double niceEnd)
        {
            uint cNoOfMajorDivisions = 10;
            int criticalMajorDivision = bStartInCrit == true ? 1 : 9;
            double dUserPowerOfTen = 10.0;

            // Equal ends would give a zero raw step and no usable power of ten.
            if (dataStart == dataEnd)
            {
                string strStart = dataStart.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dB";
                string strEnd = dataEnd.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dB";
                MessageBox.Show("The data begin (" + strStart + ") and end (" + strEnd + ") values can not be the same.", "Scatter Plot Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0.0f;
            }

            int minPower = (int)(Math.Log10(Double.MinValue)) + 1;
            // Log10 of Double.MaxValue is about 308.25, so maxPower is 307.
            int maxPower = (int)(Math.Log10(Double.MaxValue)) - 1;
            bool bIsIncreasing = (dataEnd > dataStart) ? true : false;

            double nValueStep = bIsIncreasing ? (dataEnd - dataStart) / (float)(cNoOfMajorDivisions) : -(dataStart - dataEnd) / (float)(cNoOfMajorDivisions);
            double xPowExponent = 0;
            double xPowMantissa = 0;
            GetMantissaAndExponent(nValueStep, ref xPowMantissa, ref xPowExponent);
            // Dividing the step by its mantissa leaves 10^exponent, so this recovers the exponent
            // as an int.
            int powerOfTenValue = (int)Math.Round(Math.Log10(Math.Abs(nValueStep / xPowMantissa)));
            double[] uiPossibleMantissaArray = { 1, 2, 5 };
            // For decreasing data the candidate steps are negated so they point the same way as
            // the data.
            if (!bIsIncreasing)
            {
                for (uint i = 0; i < 3; i++)
                    uiPossibleMantissaArray[i] *= -1;
            }

            int iVal = 0;
            dUserPowerOfTen = uiPossibleMantissaArray[iVal] * Math.Pow(10, powerOfTenValue);
            while (!CalcNiceRange(dUserPowerOfTen, dataStart, dataEnd, cNoOfMajorDivisions, bStartInCrit, criticalMajorDivision, ref niceStart, ref niceEnd))
            {
                // Candidates advance 1, 2, 5, then the next power: 10, 20, 50, and so on, so steps
                // only grow until one covers the data.
                iVal = (++iVal) % 3;
                if (iVal == 0)
                    powerOfTenValue++;
                if (powerOfTenValue <= minPower)
                {
                    MessageBox.Show("Power is less than the minimum allowed value.", "Scatter Plot Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0;
                }

                if (powerOfTenValue >= maxPower)
                {
                    MessageBox.Show("Power is less than the minimum allowed value.", "Scatter Plot Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0.0f;
                }

               dUserPowerOfTen =  uiPossibleMantissaArray[iVal] * Math.Pow(10,powerOfTenValue);
            }

            return dUserPowerOfTen;
        }

        /// <summary>
        /// One parsed line; Predicted already includes any dB offset subtracted during loading.
        /// </summary>
        protected class DataPoint
        {
            public double Distance { get; set; }
            public double Measured { get; set; }
            public double Predicted { get; set; }
            public int ClutterCode { get; set; }
        }

        /// <summary>
        /// Comparisons that reverse in FLIP_OPERATIONS mode, letting CalcNiceRange treat a
        /// decreasing range with the same code as an increasing one.
        /// </summary>
        protected class CompareFunction
        {
            public enum OperationType
            {
                LITERAL_OPERATIONS,
                FLIP_OPERATIONS
            };

            private OperationType _OperationType;

            public CompareFunction(OperationType opType = OperationType.LITERAL_OPERATIONS)
            {
                _OperationType = opType;
            }

            public bool GreaterThan(double lhs, double rhs)
            {
                if (_OperationType == OperationType.LITERAL_OPERATIONS)
                    return lhs > rhs;
                else
                    return lhs < rhs;
            }

            public bool GreaterThanEqual(double lhs, double rhs)
            {
                if (_OperationType == OperationType.LITERAL_OPERATIONS)
                    return lhs >= rhs;
                else
                    return lhs <= rhs;
            }

            public bool LessThan(double lhs, double rhs)
            {
                if (_OperationType == OperationType.LITERAL_OPERATIONS)
                    return lhs < rhs;
                else
                    return lhs > rhs;
            }

            public bool LessThanEqual(double lhs, double rhs)
            {
                if (_OperationType == OperationType.LITERAL_OPERATIONS)
                    return lhs <= rhs;
                else
                    return lhs >= rhs;
            }
        };

        /// <summary>
        /// Tests one step. It aligns the start to a step multiple at or below the data start and
        /// spans the given number of divisions. It then slides the window by whole steps until the
        /// critical value lies in the critical division, and returns whether the shifted window
        /// still covers the data. Example: data -98.5 to -60.2, step 5, end-critical at division 9.
        /// The start is -100 and the end -50. Since -60.2 is not in (-60, -55], the window moves
        /// down one step to -105 to -55, which still covers the data.
        /// </summary>
        private bool CalcNiceRange(double nice_value_step, double data_start, double data_end, uint no_of_major_subdivisions, bool bStartInCrit, int critical_major_subdivision, ref double nice_start_value, ref double nice_end_value)
        {
            CompareFunction CompareLessThan = new CompareFunction((data_end > data_start) ? CompareFunction.OperationType.LITERAL_OPERATIONS : CompareFunction.OperationType.FLIP_OPERATIONS);
            // IEEERemainder can be positive or negative, so the aligned start may land above the
            // data start; the next step corrects that.
            nice_start_value = (data_start - Math.IEEERemainder(data_start, nice_value_step));

            if (CompareLessThan.GreaterThan(nice_start_value, data_start))
                nice_start_value = nice_start_value - nice_value_step;

            nice_end_value = nice_start_value + no_of_major_subdivisions * nice_value_step;

            // Failing here lets the caller try the next larger step.
            if (CompareLessThan.GreaterThan(nice_start_value, data_start) ||
                CompareLessThan.LessThan(nice_end_value, data_end))
                return false;

            double nCmpValue = data_start;
            if (!bStartInCrit)
                nCmpValue = data_end;

            // Division k spans from start + (k-1) steps to start + k steps. The comparison value
            // is the data start when bStartInCrit is set, otherwise the data end.
            double nRightBoundVal = nice_start_value + critical_major_subdivision * nice_value_step;
            double nLeftBoundVal = nice_start_value + (critical_major_subdivision - 1) * nice_value_step;
            int iCntr = 0;
            // The start case uses the half-open interval [left, right) and the end case uses
            // (left, right], so a value on a boundary belongs to exactly one division.
            while (bStartInCrit == true ?
                    !(CompareLessThan.GreaterThanEqual(nCmpValue, nLeftBoundVal) &&
                    CompareLessThan.LessThan(nCmpValue, nRightBoundVal))
                    :
                    !(CompareLessThan.GreaterThan(nCmpValue, nLeftBoundVal)
                    && CompareLessThan.LessThanEqual(nCmpValue, nRightBoundVal)))
            {
                if (CompareLessThan.LessThanEqual(nCmpValue, nLeftBoundVal))
                {
                    iCntr--;
                    nRightBoundVal -= nice_value_step;
                    nLeftBoundVal -= nice_value_step;
                }
                else
                {
                    iCntr++;
                    nRightBoundVal += nice_value_step;
                    nLeftBoundVal += nice_value_step;
                }
            }

            // iCntr counts how many steps the bounds moved, and the whole window moves by the same
            // amount.
            nice_start_value = nice_start_value + iCntr * nice_value_step;
            nice_end_value = nice_end_value + iCntr * nice_value_step;

            // Shifting can push the window past the data; returning false then sends the caller on
            // to the next step.
            return CompareLessThan.LessThanEqual(nice_start_value, data_start) && CompareLessThan.GreaterThanEqual(nice_end_value, data_end);
        }

        /// <summary>
        /// Attached by Print when no other handler is set; it draws nothing.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
        }

        /// <summary>
        /// Works in two modes. Without a document or event args, it prints the chart itself and
        /// returns false. Otherwise it draws a bitmap of the chart onto the caller's page at
        /// startPoint. If the image would pass the printable height, it sets HasMorePages and stays
        /// in SCATTER so the next call, with bStartNewPrint false, tries again. Returns the
        /// caller's HasMorePages, or false without event args.
        /// </summary>
        public bool Print(System.Drawing.Printing.PrintDocument printDoc, System.Drawing.Printing.PrintPageEventArgs e, PointF startPoint, bool bStartNewPrint)
        {
            if (bStartNewPrint == true)
                _CurPrintStatus = PrintStatusTypes.DONE;
            if (_PrintPageEventHandler == null)
            {
                _PrintPageEventHandler = new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument_PrintPage);
                this._ScatterPlot.Printing.PrintDocument.PrintPage += _PrintPageEventHandler;
            }
            try
            {
                // No printDoc: print the chart directly...
                if (printDoc == null || e == null)
                {
                    _ScatterPlot.Printing.PrintDocument.DefaultPageSettings.Landscape = true;
                    ChartArea chartArea = _ScatterPlot.ChartAreas["DefaultArea"];

                    // PrintDocument.DefaultPageSettings in this type of chart will reset the axes
                    // and you end up with numbers like .10 and non whole numbers for the x and y axis
                    int xres = _ScatterPlot.Printing.PrintDocument.DefaultPageSettings.PrinterResolution.X;
                    int yres = _ScatterPlot.Printing.PrintDocument.DefaultPageSettings.PrinterResolution.Y;

                    // Make the major grid lines thicker
                    double linewidth = xres * 0.021;
                    // Example: a printer resolution of 600 by 600 gives (int)(600 × 0.021) = 12
                    // for both axes.
                    chartArea.AxisX.MajorGrid.LineWidth = (int)linewidth;
                    linewidth = yres * 0.021;
                    chartArea.AxisY.MajorGrid.LineWidth = (int)linewidth;

                    // Set the page size to the chart's area...
                    _ScatterPlot.Printing.PrintDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                    _ScatterPlot.Printing.Print(false);

                    // Reset the major grid lines back to their original thickness
                    chartArea.AxisX.MajorGrid.LineWidth = 2;
                    chartArea.AxisY.MajorGrid.LineWidth = 2;
                    // The direct-print path never reports more pages.
                    return false;
                }

                bool wasLinear = _rbLinear.Checked;
                if (_CurPrintStatus == PrintStatusTypes.DONE || _CurPrintStatus == PrintStatusTypes.SCATTER)
                {   // Print the scatter chart...
                    _CurPrintStatus = PrintStatusTypes.SCATTER;
                    // Forcing linear raises CheckedChanged when the selection changes, which
                    // rescales through UpdateChart before the image is saved; the previous choice
                    // is restored afterwards.
                    _rbLinear.Checked = true;
                    System.IO.MemoryStream stream = new System.IO.MemoryStream();
                    // The chart is rendered to an in-memory BMP and reloaded as a Bitmap so it can
                    // be drawn at its own pixel size.
                    _ScatterPlot.SaveImage(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                    Bitmap bmpScatter = new Bitmap(stream);
                    Rectangle destRect = new Rectangle((int)startPoint.X, (int)startPoint.Y, bmpScatter.Width, bmpScatter.Height);
                    PointF pt = new PointF(e.PageSettings.PrintableArea.X, (int)startPoint.Y + bmpScatter.Height);
                    // pt.Y is the image's bottom edge, compared with the printable area's height.
                    if (pt.Y > e.PageSettings.PrintableArea.Height)
                    {
                        e.HasMorePages = true;
                        _rbLinear.Checked = wasLinear;
                        _rbLogarithmic.Checked = !wasLinear;
                        _CurPrintStatus = PrintStatusTypes.SCATTER;
                        return true;
                    }
                    else
                    {
                        e.Graphics.DrawImage(bmpScatter, destRect);
                        _CurPrintStatus = PrintStatusTypes.DONE;
                    }
                }

                _rbLinear.Checked = wasLinear;
                _rbLogarithmic.Checked = !wasLinear;
                _CurPrintStatus = PrintStatusTypes.DONE;
            }
            catch (System.Exception ex)
            {
                // Any printing error is shown and swallowed, so the return value then reflects
                // whatever HasMorePages held.
                MessageBox.Show(ex.Message, "Printer Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return (e == null) ? false : e.HasMorePages;
        }

        private void _cxDisplaySignal_CheckedChanged(object sender, EventArgs e)
        {
            ShowSignalValue = _cxDisplaySignal.Checked;
        }

        /// <summary>
        /// Handles both radio buttons through _rbLinear's CheckedChanged, which fires whenever the
        /// selection changes, since checking one unchecks the other. Logarithmic mode starts the
        /// axis at 0.1, or at 1 when every distance exceeds 0.1, because a log axis cannot start at
        /// 0. Linear mode rebuilds the chart with UpdateChart.
        /// </summary>
        private void ScalingCheckedChanged(object sender, EventArgs e)
        {
            ChartArea chartArea = _ScatterPlot.ChartAreas["DefaultArea"];
            chartArea.AxisX.IsLogarithmic = _rbLogarithmic.Checked;

            double min = 0.1f;
            if (_Data.Count > 0)
            {
                double dataMin = _Data.Min(p => p.Distance);
                if (dataMin > 0.1f)
                    min = 1.0f;
            }

            chartArea.AxisX.Minimum = (chartArea.AxisX.IsLogarithmic) ? min : 0;

            if (_rbLogarithmic.Checked)
            {
                chartArea.AxisX.MinorGrid.Interval = 1;

                // The digit count of the current maximum, rounded up to a whole number, is used as
                // a power of ten: 25 gives 2, so the maximum becomes 100.
                double axisMax = Double.IsNaN(chartArea.AxisX.Maximum) ? _MaxDistance : chartArea.AxisX.Maximum;
                int tempVal = ((long)Math.Ceiling(axisMax)).ToString(System.Globalization.CultureInfo.InvariantCulture).Length;
                chartArea.AxisX.Maximum = Math.Pow(10.0, tempVal);
                chartArea.AxisX.IsStartedFromZero = false;
                chartArea.AxisX.Interval = 1;
            }
            else
            {
                chartArea.AxisX.IsStartedFromZero = true;
                chartArea.AxisX.MinorGrid.Interval = 0;

                UpdateChart(5);
            }
        }

        /// <summary>
        /// Builds a fixed-width table with the point count, mean error and sample standard
        /// deviation for each AttenuationList entry, in list order. An ALL row over every plotted
        /// point follows. Returns an empty builder unless clutter data is enabled and the list has
        /// entries. Entries whose points were filtered out report 0 points and 0.0. Padding to 10,
        /// 9, 13 and 8 characters lines up the columns.
        /// </summary>
        public StringBuilder ResultDataText()
        {
            if (!UseClutterCodeData || AttenuationList == null || AttenuationList.Count == 0)
                return new StringBuilder();

            StringBuilder sb = new StringBuilder();

            sb.AppendLine("clut_code, #points, mean_err_dB, std_dev_DB");

            double mean = 0.0f;
            double sigma = 0.0f;
            double stdDev = 0.0f;

            List<DataPoint> analysisDataList;
            int numDataPoints;

            foreach (AttenuationInfo info in AttenuationList)
            {
                int clutterCode = 0;
                // A non-numeric Code parses to 0 and is matched against points with code 0.
                Int32.TryParse(info.Code, out clutterCode);

                analysisDataList = (_Data.Any()) ? _Data.FindAll(p => p.ClutterCode == clutterCode) : new List<DataPoint>();
                numDataPoints = analysisDataList.Count;
                mean = (analysisDataList.Any()) ? analysisDataList.Average(p => (p.Measured - p.Predicted)) : 0.0f;
                sigma = (analysisDataList.Any()) ? analysisDataList.Sum(p => Math.Pow((p.Measured - p.Predicted - mean), 2)) : 0.0f;
                stdDev = (analysisDataList.Count > 1) ? Math.Sqrt(sigma / (analysisDataList.Count - 1)) : 0.0f;

                sb.AppendLine((info.Code + ",").PadLeft(10) + (numDataPoints + ",").PadLeft(9) + (mean.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ",").PadLeft(13) + stdDev.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(8));
            }

            // Add the final overall numbers...
            mean = (_Data.Any()) ? _Data.Average(p => (p.Measured - p.Predicted)) : 0.0f;
            // The same statistics as the legend in UpdateData, printed with one decimal.
            sigma = (_Data.Any()) ? _Data.Sum(p => Math.Pow((p.Measured - p.Predicted - mean), 2)) : 0.0f;
            stdDev = (_Data.Count > 1) ? Math.Sqrt(sigma / (_Data.Count - 1)) : 0.0f;
            sb.AppendLine("ALL,".PadLeft(10) + (_Data.Count + ",").PadLeft(9) + (mean.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ",").PadLeft(13) + stdDev.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(8));

            return sb;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the chart, the legend, both series and the three controls. Other methods look up
        /// "DefaultArea", "Legend", "Measured" and "Predicted" by name, and the legend's custom
        /// items by index, so the names and item order here must stay in step with them. Only
        /// _rbLinear gets a CheckedChanged handler. The grid line width of 2 is what Print restores
        /// after printing.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem1 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell1 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem2 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell2 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell3 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem3 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell4 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell5 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem4 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell6 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell7 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem5 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell8 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendCell legendCell9 = new System.Windows.Forms.DataVisualization.Charting.LegendCell();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem6 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem7 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this._ScatterPlot = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._rbLinear = new System.Windows.Forms.RadioButton();
            this._rbLogarithmic = new System.Windows.Forms.RadioButton();
            this._cxDisplaySignal = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._ScatterPlot)).BeginInit();
            this.SuspendLayout();
            // 
            // _ScatterPlot
            // 
            this._ScatterPlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ScatterPlot.BackColor = System.Drawing.Color.Transparent;
            this._ScatterPlot.BackImageTransparentColor = System.Drawing.Color.White;
            this._ScatterPlot.BorderlineColor = System.Drawing.Color.Transparent;
            this._ScatterPlot.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this._ScatterPlot.BorderlineWidth = 2;
            this._ScatterPlot.BorderSkin.PageColor = System.Drawing.SystemColors.Control;
            chartArea1.AxisX.MajorGrid.LineWidth = 2;
            chartArea1.AxisX.MinorGrid.Enabled = true;
            chartArea1.AxisX.Title = "Distance (km)";
            chartArea1.AxisX.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisY.MajorGrid.LineWidth = 2;
            chartArea1.AxisY.MinorGrid.Enabled = true;
            chartArea1.AxisY.Title = "Received Power (dBmW)";
            chartArea1.AxisY.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.Name = "DefaultArea";
            this._ScatterPlot.ChartAreas.Add(chartArea1);
            legend1.Alignment = System.Drawing.StringAlignment.Far;
            legendCell1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            legendCell1.ForeColor = System.Drawing.Color.Red;
            legendCell1.Name = "NoData";
            legendCell1.Text = "No Data";
            legendItem1.Cells.Add(legendCell1);
            legendItem1.Enabled = false;
            legendItem1.Name = "NoData";
            legendCell2.Name = "Points";
            legendCell2.Text = "Points:";
            legendCell3.Name = "PointsVal";
            legendCell3.Text = "N/A";
            legendItem2.Cells.Add(legendCell2);
            legendItem2.Cells.Add(legendCell3);
            legendItem2.Name = "Points";
            legendCell4.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            legendCell4.Name = "Mean";
            legendCell4.Text = "Mean Err:";
            legendCell5.Name = "MeanVal";
            legendCell5.Text = "N/A";
            legendItem3.Cells.Add(legendCell4);
            legendItem3.Cells.Add(legendCell5);
            legendItem3.Name = "Mean";
            legendCell6.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            legendCell6.Name = "StdDev";
            legendCell6.Text = "Std. Dev. Err:";
            legendCell7.Name = "StdDevVal";
            legendCell7.Text = "N/A";
            legendItem4.Cells.Add(legendCell6);
            legendItem4.Cells.Add(legendCell7);
            legendItem4.Name = "StdDev";
            legendCell8.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            legendCell8.Name = "MaxErr";
            legendCell8.Text = "Max Err:";
            legendCell9.Name = "MaxErrVal";
            legendCell9.Text = "N/A";
            legendItem5.Cells.Add(legendCell8);
            legendItem5.Cells.Add(legendCell9);
            legendItem5.Name = "MaxErr";
            legendItem6.ImageStyle = System.Windows.Forms.DataVisualization.Charting.LegendImageStyle.Marker;
            legendItem6.MarkerColor = System.Drawing.Color.Blue;
            legendItem6.MarkerSize = 50;
            legendItem6.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            legendItem6.Name = "Measured";
            legendItem7.ImageStyle = System.Windows.Forms.DataVisualization.Charting.LegendImageStyle.Marker;
            legendItem7.MarkerColor = System.Drawing.Color.Red;
            legendItem7.MarkerSize = 50;
            legendItem7.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Cross;
            legendItem7.Name = "Predicted";
            legend1.CustomItems.Add(legendItem1);
            legend1.CustomItems.Add(legendItem2);
            legend1.CustomItems.Add(legendItem3);
            legend1.CustomItems.Add(legendItem4);
            legend1.CustomItems.Add(legendItem5);
            legend1.CustomItems.Add(legendItem6);
            legend1.CustomItems.Add(legendItem7);
            legend1.DockedToChartArea = "DefaultArea";
            legend1.IsTextAutoFit = false;
            legend1.LegendStyle = System.Windows.Forms.DataVisualization.Charting.LegendStyle.Row;
            legend1.Name = "Legend";
            this._ScatterPlot.Legends.Add(legend1);
            this._ScatterPlot.Location = new System.Drawing.Point(0, 0);
            this._ScatterPlot.Name = "_ScatterPlot";
            series1.ChartArea = "DefaultArea";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series1.IsVisibleInLegend = false;
            series1.Legend = "Legend";
            series1.MarkerColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            series1.MarkerSize = 10;
            series1.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            series1.Name = "Measured";
            series2.BorderColor = System.Drawing.Color.PaleGoldenrod;
            series2.ChartArea = "DefaultArea";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series2.IsVisibleInLegend = false;
            series2.Legend = "Legend";
            series2.LegendText = "Predicted";
            series2.MarkerColor = System.Drawing.Color.Red;
            series2.MarkerSize = 10;
            series2.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Cross;
            series2.Name = "Predicted";
            this._ScatterPlot.Series.Add(series1);
            this._ScatterPlot.Series.Add(series2);
            this._ScatterPlot.Size = new System.Drawing.Size(580, 429);
            this._ScatterPlot.TabIndex = 22;
            title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.Name = "Title";
            title1.Text = "Measured vs. Predicted Signal Levels";
            this._ScatterPlot.Titles.Add(title1);
            // 
            // _rbLinear
            // 
            this._rbLinear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbLinear.AutoSize = true;
            this._rbLinear.Checked = true;
            this._rbLinear.Location = new System.Drawing.Point(12, 435);
            this._rbLinear.Name = "_rbLinear";
            this._rbLinear.Size = new System.Drawing.Size(54, 17);
            this._rbLinear.TabIndex = 23;
            this._rbLinear.TabStop = true;
            this._rbLinear.Text = "Linear";
            this._rbLinear.UseVisualStyleBackColor = true;
            this._rbLinear.CheckedChanged += new System.EventHandler(this.ScalingCheckedChanged);
            // 
            // _rbLogarithmic
            // 
            this._rbLogarithmic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbLogarithmic.AutoSize = true;
            this._rbLogarithmic.Location = new System.Drawing.Point(72, 435);
            this._rbLogarithmic.Name = "_rbLogarithmic";
            this._rbLogarithmic.Size = new System.Drawing.Size(79, 17);
            this._rbLogarithmic.TabIndex = 24;
            this._rbLogarithmic.Text = "Logarithmic";
            this._rbLogarithmic.UseVisualStyleBackColor = true;
            // 
            // _cxDisplaySignal
            // 
            this._cxDisplaySignal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cxDisplaySignal.AutoSize = true;
            this._cxDisplaySignal.Location = new System.Drawing.Point(157, 436);
            this._cxDisplaySignal.Name = "_cxDisplaySignal";
            this._cxDisplaySignal.Size = new System.Drawing.Size(122, 17);
            this._cxDisplaySignal.TabIndex = 25;
            this._cxDisplaySignal.Text = "Display Signal Value";
            this._cxDisplaySignal.UseVisualStyleBackColor = true;
            this._cxDisplaySignal.CheckedChanged += new System.EventHandler(this._cxDisplaySignal_CheckedChanged);
            // 
            // ScatterPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cxDisplaySignal);
            this.Controls.Add(this._rbLogarithmic);
            this.Controls.Add(this._rbLinear);
            this.Controls.Add(this._ScatterPlot);
            this.Name = "ScatterPlot";
            this.Size = new System.Drawing.Size(581, 455);
            ((System.ComponentModel.ISupportInitialize)(this._ScatterPlot)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
