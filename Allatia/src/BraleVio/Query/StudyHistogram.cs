/*
 * A WinForms user control that draws study results on one chart holding four areas: a histogram, a
 * server pie, a cumulative distribution and a clutter bar chart. Radio buttons choose which area
 * is visible and raise RaiseGraphTypeEvent. UpdateHistrogramChart stores the raw values and study
 * results, fills the pie and histogram, then calls UpdateDistribution, which reads the stored raw
 * values. UpdateClutter and UpdateTerrain replace the stored results, and terrain reuses the
 * histogram series. Print and GetGraphicBitMap switch the radio buttons so the chart shows the
 * wanted area, then save the chart as a bitmap; _CurPrintStatus lets Print resume across pages.
 */
using ALLATIA.Core;
using ALLATIA.Geo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.Query;
using static ALLATIA.Core.Query.Study;
using Color = System.Drawing.Color;

namespace BraleVio.Query
{
    public partial class StudyHistogram : UserControl
    {
        /// <summary>
        /// Stages of a multi-page print job. The numeric order matters: Print's loop steps from the
        /// current stage up to TERRAIN with status++, and DONE marks that no job is in progress.
        /// </summary>
        private enum PrintStatusTypes
        {
            HISTOGRAM = 0,
            DISTRIBUTION = 1,
            CLUTTER = 2,
            TERRAIN = 3,
            DONE = 4
        }
        /// <summary>
        /// Sent to RaiseGraphTypeEvent subscribers to say which chart area CheckedChanged_ChartType
        /// has just made visible.
        /// </summary>
        public class GraphTypeEventArgs : EventArgs
        {
            /// <summary>
            /// AREA is the value reported for the histogram view. TERRAIN is reported for the
            /// terrain view, which uses the histogram area.
            /// </summary>
            public enum GraphTypes { AREA, PIE, DISTRIBUTION, CLUTTER, TERRAIN };

            private GraphTypeEventArgs.GraphTypes _GraphType;
            public GraphTypeEventArgs.GraphTypes GraphType { get { return _GraphType; } }

            public GraphTypeEventArgs(GraphTypeEventArgs.GraphTypes graphType)
            {
                _GraphType = graphType;
            }
        }

        /// <summary>
        /// Values from the last UpdateHistrogramChart call. UpdateDistribution reads them, so it
        /// must run after this field is set. The Load handler sets it to null, but
        /// UpdateDistribution is not reached on that path.
        /// </summary>
        private List<double> _RawResultData = new List<double>();
        /// <summary>
        /// Shared by the pie, clutter, terrain and print code. UpdateHistrogramChart, UpdateClutter
        /// and UpdateTerrain each overwrite it, so the last of them called decides what Print
        /// checks for clutter and terrain data.
        /// </summary>
        private StudyResult _StudyResults = new StudyResult();

        public event EventHandler<GraphTypeEventArgs> RaiseGraphTypeEvent;

        /// <summary>
        /// The PrintPage handler currently attached to the chart's own PrintDocument. It is set
        /// through the property below, or by Print to the default handler when none was given.
        /// </summary>
        private PrintPageEventHandler _PrintPageEventHandler;
        /// <summary>
        /// The stage where the next Print call resumes. It stays DONE between jobs.
        /// </summary>
        private StudyHistogram.PrintStatusTypes _CurPrintStatus = PrintStatusTypes.DONE;

        /// <summary>
        /// Write-only. The old handler is detached before the new one is attached, so a second
        /// assignment replaces the first instead of adding to it. Removing a null delegate has no
        /// effect in C#.
        /// </summary>
        public PrintPageEventHandler PrintPageEventHandler
        {
            set
            {
                _ChartHistogram.Printing.PrintDocument.PrintPage -= _PrintPageEventHandler;
                _PrintPageEventHandler = value;
                _ChartHistogram.Printing.PrintDocument.PrintPage += _PrintPageEventHandler;
            }
        }

        public StudyHistogram()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts with an empty histogram and a hidden pie. With null data and kmap -1 no study
        /// definition is looked up, and UpdateHistrogramChart returns before binning, so the
        /// interval of 5 is never used.
        /// </summary>
        private void StudyHistogram_Load(object sender, EventArgs e)
        {
            UpdateHistrogramChart(null, null, null, 5, -1);
        }

        /// <summary>
        /// Builds a cumulative distribution. It takes 101 evenly spaced sample values from min
        /// upward in steps of (max-min)/101; for each one it plots the percent of non-NaN values at
        /// or below it. Example: values {0, 10} at i = 50 give a sample of about 4.95; one value is
        /// at or below it, so the point is 50%. The last sample lies just below max. Throws when
        /// kmap names no known study.
        /// </summary>
        private void UpdateDistribution(int intervalRange, int kmap, ALLATIAColorMap colorMap, string studyName = "")
        {
            ChartArea area = _ChartHistogram.ChartAreas["_DistributionArea"];
            Series seriesDistribution = _ChartHistogram.Series["_SeriesDistribution"];

            seriesDistribution.Points.Clear();
            // Leaves the series empty when no study results are stored, even if raw values exist.
            if (_StudyResults == null)
            {
                return;
            }

            // Default fill with alpha 210. The colour map loop below replaces it per point when a
            // map is given.
            seriesDistribution.Color = Color.FromArgb(210, 252, 180, 65);
            String areaTitle = "Area Study Type";
            String units = "(Units)";

            // When a study index is given, the title and units come from its definition. A
            // non-empty studyName replaces the label with studyName followed by " -- ". Without an
            // index the placeholder title "Area Study Type(Units)" stays.
            if (kmap != -1)
            {
                allatia.areaStudy.AreaStudyDefs studyCatagory = allatia.areaStudy.AreaStudyDefs.getInstance();
                allatia.areaStudy.AreaStudyDef studyDef = studyCatagory[kmap];
                if (studyDef == null)
                {
                    throw new Exception("Unable to find the requested study: " + kmap);
                }
                areaTitle = studyDef.Label;
                units = "";
                if (studyName != "")
                {
                    areaTitle = studyName + " -- ";
                }

                if (studyDef.Units != null && studyDef.Units[0] != "")
                {
                    units = " (" + studyDef.Units[0] + ")";
                }

                // Discrete studies get only an explanatory axis title and an empty series. The
                // axis range from an earlier call is left as it was.
                if (studyDef.isDiscreteDataType())
                {
                    //set a message in the x-axis to just say in distribution is available for Discreete studies.
                    area.AxisX.Title = "No Distribution available for Discrete valued studies.";
                    _ChartHistogram.Update();
                    return;
                }
            }

            // With no raw values, min and max stay 0, and the loop below adds no points because
            // numResults is 0.
            double max = 0;
            double min = 0;
            if (_RawResultData.Count > 0)
            {
                min = _RawResultData.Min();
                max = _RawResultData.Max();
            }

            if ((max - min) <= 10 && intervalRange > 1)
            {
                intervalRange = 1;
            }

            int numResults = _RawResultData.Count;
            // The denominator counts only non-NaN values, so the percents reach 100 at the top
            // sample value.
            int numNonNaN = numResults == 0 ? 0 : _RawResultData.Count(p => !Double.IsNaN(p));
            for (int i = 0; i <= 100 && numResults > 0; i++)
            {
                double studyResult = min + (max - min) / 101 * i;
                int count = _RawResultData.Count(p => p <= studyResult && !Double.IsNaN(p));
                var percent = ((double)count / numNonNaN) * 100;
                seriesDistribution.Points.AddXY(studyResult - .05, percent);

                // Each point takes the colour map's colour for its sample value.
                // Color.FromArgb(int) decodes the packed value, and only its RGB is kept, with
                // alpha forced to 210 to match the default fill.
                if (colorMap != null)
                {
                    int colorMapColor = colorMap.getMIFColorForValue(studyResult);
                    Color color = Color.FromArgb(colorMapColor);
                    seriesDistribution.Points[seriesDistribution.Points.Count - 1].Color = Color.FromArgb(210, color.R, color.G, color.B);
                }
            }
            // X spans the data range and Y is fixed at 0 to 100 because the values are cumulative
            // percents.
            area.AxisX.Title = areaTitle + units;
            area.AxisX.Minimum = min;
            area.AxisX.Maximum = max;
            area.AxisY.Minimum = 0;
            area.AxisY.Maximum = 100;

            _ChartHistogram.Update();
        }

        /// <summary>
        /// Draws one bar per clutter code at x positions 0, 1, 2 and so on, labelled with the code
        /// and sized as a percent of non-NaN codes. The codes come from the clutter colour map's
        /// thresholds or, without a map, from every integer between the smallest and largest code.
        /// Example without a map: data {3, 3, 5} gives codes 3, 4, 5 and bars of 66.67%, 0% and
        /// 33.33%. It stores studyResults first, so a null argument clears the stored results too.
        /// </summary>
        public void UpdateClutter(StudyResult studyResults)
        {
            _StudyResults = studyResults;
            ChartArea area = _ChartHistogram.ChartAreas["ClutterBarArea"];
            Series series = _ChartHistogram.Series["ClutterBar"];

            series.Points.Clear();
            if (_StudyResults == null)
            {
                return;
            }

            if (_StudyResults.GxxData == null)
            {
                return;
            }

            String areaTitle = "Clutter Code";
            int numResults = _StudyResults.GxxData.Count;
            int numNonNaN = numResults == 0 ? 0 : _StudyResults.GxxData.Count(p => !Double.IsNaN(p));
            // When there is nothing to count, the series is left cleared and the axes keep their
            // previous settings.
            if (numNonNaN == 0)
            {
                _ChartHistogram.Update();
                return;
            }

            List<double> thresholds = new List<double>();
            if (_StudyResults.ClutterColorMap != null)
            {
                thresholds = _StudyResults.ClutterColorMap.GetThresholds();
            }
            else
            {
                short min = 0;
                short max = 0;
                if (_StudyResults.GxxData.Count > 0)
                {
                    min = _StudyResults.GxxData.Min();
                    max = _StudyResults.GxxData.Max();
                }

                // Codes in the range that do not occur still get a zero-height bar, so the x
                // positions stay contiguous.
                for (int i = min; i <= max; i++)
                {
                    thresholds.Add(i);
                }
            }

            double maxHeight = 0;
            int idx = 0;
            foreach (var code in thresholds)
            {
                // Counted by exact equality of the code with the threshold value, so a colour map
                // threshold only matches codes equal to it.
                var count = numResults == 0 ? 0 : _StudyResults.GxxData.Count(p => p == code && !Double.IsNaN(p));
                var percent = ((double)count / numNonNaN) * 100;
                if (percent > maxHeight)
                {
                    maxHeight = percent;
                }
                series.Points.AddXY(idx, percent);
                series.Points[series.Points.Count - 1].ToolTip = percent.ToString("F2", CultureInfo.InvariantCulture) + "%";
                series.Points[series.Points.Count - 1].AxisLabel = ((double)code).ToString("F0", CultureInfo.InvariantCulture);

                // Apply ColorMap Information
                if (_StudyResults.ClutterColorMap != null)
                {
                    // Colours and descriptions are looked up by bar index, so the map's entries
                    // must be in the same order as its thresholds. The description is put in front
                    // of the percent tooltip.
                    Color color = _StudyResults.ClutterColorMap.GetMIFColorByIndex(idx);

                    series.Points[series.Points.Count - 1].Color = Color.FromArgb(255, color.R, color.G, color.B);

                    string colorDesc = _StudyResults.ClutterColorMap.getAnnoatedDescription(idx);
                    string toolTipText = series.Points[series.Points.Count - 1].ToolTip;
                    series.Points[series.Points.Count - 1].ToolTip = colorDesc + "\n" + toolTipText;
                }

                idx++;
            }

            area.AxisX.Title = areaTitle;
            area.AxisX.Minimum = 0;
            area.AxisX.Maximum = thresholds.Count() - 1;
            area.AxisY.Minimum = 0;
            if (maxHeight > 0)
            {
                // Rounds the tallest bar up to a multiple of 10 with headroom. Example: 66.67
                // gives (76.67/10) = 7.667, which rounds to 8, so the axis top is 80. A tallest
                // bar of 3 gives 1.3, which rounds to 1, so the top is 10.
                maxHeight = Math.Round((maxHeight + 10) / 10);
                maxHeight = maxHeight * 10;
                if (maxHeight == 0)
                    maxHeight = 10;
            }
            // If every bar is zero the axis falls back to 0 to 100.
            area.AxisY.Maximum = (maxHeight != 0) ? maxHeight : 100;

            // Doubles the label step until at most 10 steps span the axis. Example: 40 codes span
            // 39; 39/1 and 39/2 exceed 10, so the step becomes 4.
            double i2 = 1;
            while (((thresholds.Count() - 1) / i2) > 10)
                i2 = i2 * 2;
            area.AxisX.Interval = (i2);

            area.AxisX.LabelStyle.IntervalOffset = double.NaN;


            _ChartHistogram.Update();
        }

        /// <summary>
        /// Plots an elevation histogram into the shared "Histogram" series, replacing any study
        /// histogram drawn there. The terrain radio button shows that same area. Without a terrain
        /// colour map it uses unit-wide bins from the floor of the minimum to the ceiling of the
        /// maximum. With a map it uses one bar per threshold, with thresholds scaled by 1000 before
        /// they are compared with the elevations.
        /// </summary>
        public void UpdateTerrain(StudyResult studyResults)
        {
	        // Fixed at 1, so the check below never changes it and bins are always one unit wide.
	        int scale = 1;
            _StudyResults = studyResults;

            if (_StudyResults == null)
            {
                return;
            }

            if (_StudyResults.TerrainData == null)
            {
                return;
            }

            String areaTitle = "Terrain Elevation";

            int numResults = _StudyResults.TerrainData.Count;
            int numNonNaN = numResults == 0 ? 0 : _StudyResults.TerrainData.Count(p => !Double.IsNaN(p));
            // The series is not cleared on these early returns, so the previous bars remain.
            if (numNonNaN == 0)
            {
                _ChartHistogram.Update();
                return;
            }

            //get the data.
            List<double> terrainValues = _StudyResults.TerrainData;
            ALLATIAColorMap terrainColorMap = _StudyResults.TerrainColorMap;

            //get the chart area object.
            Series series = _ChartHistogram.Series["Histogram"];
            ChartArea area = _ChartHistogram.ChartAreas[series.ChartArea];
            series.Points.Clear();
            area.AxisX.CustomLabels.Clear();
            bool bDoScale = true;

            if (terrainValues == null || terrainValues.Count == 0)
            {
                return;
            }

            double min = terrainValues.Min();
            double max = terrainValues.Max();

            if ((max - min) <= 10 && scale > 1)
            {
                scale = 1;
            }

            // Snaps the range outward to whole bins. Example: 12.3 to 57.8 becomes 12 to 58.
            min = Math.Floor(min / scale) * scale;
            max = Math.Ceiling(max / scale) * scale;

            double start = min ;
            int count = terrainValues.Count;

            if (terrainColorMap == null)
            {
                start = min ;
                // Each bin is [start, end); once end reaches max the upper edge also counts. The
                // loop runs while start <= max, so it adds a bin that begins at max. Bars sit at
                // bin centres.
                for (double end = start + scale; start <= max; start = end, end += scale)
                {
                    int seriesData = terrainValues.Count(p => (p >= start & p < end) || (end >= max && p >= start && p <= end));
                    series.Points.AddXY((start + (scale / 2.0)), seriesData);
                }
            }
            else
            {
                // Walks the thresholds from the last index to the first so bars are added left to
                // right. Index i is read as the lower edge and index i-1 as the upper edge, which
                // assumes the thresholds fall as the index rises. The first index collects every
                // value above it, and the last collects every value at or below it.
                List<double> thresholds = terrainColorMap.GetThresholds();

                for (int i = (thresholds.Count - 1); i >= 0; i--)
                {
                    double threshold = thresholds[i] * 1000;
                    string displayText = threshold.ToString();
                    if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                    {
                        // Only the label text is converted to feet; the counts still compare the
                        // unconverted values.
                        var thresholdInFeet = threshold * 3.280839895013123;  // 1m = 3.280839895013123 feet
                        displayText = thresholdInFeet.ToString("F0", CultureInfo.InvariantCulture);
                    }
                    int idata = 0;
                    if (i == 0)
                    {
                        idata = terrainValues.Count(p => p > threshold);
                        // Each custom label is centred on the integer x between two bars, so the
                        // threshold shows at the boundary. Bars sit at 0.5, 1.5 and so on.
                        area.AxisX.CustomLabels.Add(series.Points.Count - .4,
                                            series.Points.Count + .4, displayText);
                    }
                    else if (i == thresholds.Count - 1)
                    {
                        idata = terrainValues.Count(p => p <= threshold && !double.IsNaN(p));
                    }
                    else
                    {
                        double toThreshold = thresholds[i - 1] * 1000;
                        idata = terrainValues.Count(p => (p > threshold && p <= toThreshold));
                        area.AxisX.CustomLabels.Add(series.Points.Count - .4,
                                            series.Points.Count + .4, displayText);
                    }

                    series.Points.AddXY((series.Points.Count + .5), idata);
                    int idx = (series.Points.Count - 1);
                    series.Points[idx].AxisLabel = displayText.ToString();
                    // The tooltip percent is over all terrain values, including NaN, unlike the
                    // non-NaN check above.
                    var percent = ((double)idata / count) * 100;
                    series.Points[idx].ToolTip = percent.ToString("F2", CultureInfo.InvariantCulture) + "%";

                    if (terrainColorMap != null && terrainColorMap.ColorMapEntry.Length > i)
                    {
                        ALLATIAColorMapEntry entry = terrainColorMap.get(i);
                        series.Points[idx].Color = entry.Color;
                    }
                }
                // In the colour map layout, the x axis counts bars instead of elevations: one unit
                // per threshold, with no label offset.
                min = 0;
                max = thresholds.Count;
                scale = 1;
                bDoScale = false;
            }

            // Makes each bar fill its whole slot so adjacent bins touch.
            series["PointWidth"] = "1";
            String distanceText = " (m)";
            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                distanceText = " (ft)";
            }
            area.AxisX.Title = areaTitle + distanceText;
            area.AxisX.Minimum = min;
            area.AxisX.Maximum = max;

            double interval = scale;
            while (((max - min) / interval) > 10)
                interval = interval * 2;
            area.AxisX.Interval = (interval);
            // Binned data gets a label offset of 1; the colour map layout uses NaN instead.
            area.AxisX.LabelStyle.IntervalOffset = bDoScale?1:double.NaN;

            _ChartHistogram.Update();
        }

        /// <summary>
        /// perfroms the updating of the histogram, distribution and pie chart.
        /// </summary>
        /// <param name="rawResultData"></param>
        /// <param name="studyResults"></param>
        /// <param name="colorMap"></param>
        /// <param name="intervalRange"></param>
        /// <param name="kmap"></param>
        /// <param name="studyName"></param>
        public void UpdateHistrogramChart(List<double> rawResultData, StudyResult studyResults, ALLATIAColorMap colorMap, int intervalRange, int kmap, string studyName = "")
        {
            // Both fields are replaced before anything else; UpdateDistribution, called at the
            // end, depends on the new raw values.
            _RawResultData = rawResultData;
            _StudyResults = studyResults;

            ChartArea pieArea = _ChartHistogram.ChartAreas["PieArea"];
            Series pieSeries = _ChartHistogram.Series["Pie"];
            pieSeries.Points.Clear();

            if( studyResults != null )
            {
                // Area results add one slice each, sized by their area percent and labelled with
                // their server. Point results are merged into one slice per server, looked up by
                // label.
                foreach(ResultData resultData in studyResults.ResultData )
                {
                    if( resultData is ResultDataArea )
                    { 
                        ResultDataArea resultDataArea = resultData as ResultDataArea;
                        DataPoint pieDataPoint = new DataPoint( 0, resultDataArea.AreaPercent );
                        pieDataPoint.Label = resultDataArea.ServerID;
                        pieSeries.LegendText = resultDataArea.ServerID;
                        pieSeries.Points.Add( pieDataPoint );
                    }
                    else if( resultData is ResultDataPoint )
                    { 
                        ResultDataPoint resultDataPoint = resultData as ResultDataPoint;
                        // Each point adds its percent of all points to its server's slice, so a
                        // slice is the share of the points that server serves.
                        double pointPercent = 100.0 / studyResults.ResultData.Count;
                        // Example: 4 point results, 3 served by one server and 1 by another, give
                        // slices of 75 and 25.
                        DataPoint pieDataPoint = pieSeries.Points.FirstOrDefault( p => p.Label == resultDataPoint.Server );
                        if( pieDataPoint != null )
                        {
                            pieDataPoint.YValues[0] += pointPercent;
                            continue;
                        }
                        pieDataPoint = new DataPoint( 0, pointPercent );
                        pieDataPoint.Label = resultDataPoint.Server;
                        pieSeries.LegendText = resultDataPoint.Server;
                        pieSeries.Points.Add( pieDataPoint );
                    }
                }

                // Pie custom attributes: slices below 5 percent are merged into one slice labelled
                // "Other".
                pieSeries["CollectedThreshold"] = "5.0";
                pieSeries["CollectedLabel"] = "Other";
                pieSeries["CollectedLegendText"] = "Other";
            }

            // The pie is only hidden here. It becomes visible again only through
            // CheckedChanged_ChartType.
            if( studyResults == null )
            { 
                pieArea.Visible = false;
            }

            Series series = _ChartHistogram.Series["Histogram"];
            ChartArea area = _ChartHistogram.ChartAreas[series.ChartArea];
            series.Points.Clear();
            area.AxisX.CustomLabels.Clear();
            String areaTitle = "Area Study Type";
            String units = "(Units)";
            // Stays true for continuous data, which is binned or split by colour thresholds. It is
            // false for discrete studies, which get one bar per codec key; the flag also selects
            // the x label offset below.
            bool addLastLabel = true;
            List<short> discreteVals = new List<short>();
            List<String> descriptions = new List<String>();

            if (kmap != -1)
            {
                allatia.areaStudy.AreaStudyDefs studyCatagory = allatia.areaStudy.AreaStudyDefs.getInstance();
                allatia.areaStudy.AreaStudyDef studyDef = studyCatagory[kmap];
                if (studyDef == null)
                {
                    throw new Exception("Unable to find the requested study: " + kmap);
                }
                areaTitle = studyDef.Label;
                units = "";
                if (studyName != "")
                {
                    areaTitle = studyName + " -- ";
                }


                if (studyDef.Units != null && studyDef.Units[0] != "")
                {
                    units = " (" + studyDef.Units[0] + ")";
                }

                if (studyDef.isDiscreteDataType())
                {
                    addLastLabel = false;
                    // If the study's codec is not a discrete one, the key and description lists
                    // stay empty and no bars are drawn.
                    allatia.areaStudy.codecs.CodecStringDiscrete codec = studyDef.CodecString as allatia.areaStudy.codecs.CodecStringDiscrete;
                    if (codec != null)
                    {
                        short[] keys = codec.Keys;
                        string[] values = codec.Values;
                        for (int i = 0; i < keys.Length; i++)
                        {
                            discreteVals.Add(keys[i]);
                            descriptions.Add(values[i]);
                        }
                    }
                }
            }

            // Returning here also skips UpdateDistribution, so the distribution area keeps its
            // previous points.
            if (rawResultData == null || rawResultData.Count == 0)
            {
                return;
            }

            double min = rawResultData.Min();
            double max = rawResultData.Max();

            // Narrow ranges always get unit bins. Example: 2.3 to 7.8 with interval 5 switches to
            // interval 1, and the range becomes 2 to 8.
            if ((max - min) <= 10 && intervalRange > 1)
            {
                intervalRange = 1;
            }

            // Snaps to whole intervals. Example: 3.2 to 47.9 with interval 5 becomes 0 to 50,
            // giving bins [0,5) up to [45,50) plus a bin starting at 50, centred at 2.5, 7.5 and
            // so on.
            min = Math.Floor(min / intervalRange) * intervalRange;
            max = Math.Ceiling(max / intervalRange) * intervalRange;

            double start = min;
            int count = rawResultData.Count;
            
            if (addLastLabel)
            {
                if (colorMap == null)
                {
                    start = min;
                    for (double end = start + intervalRange; start <= max; start = end, end += intervalRange)
                    {
                        int seriesData = rawResultData.Count(p => (p >= start & p < end) || (end >= max && p >= start && p <= end));
                        series.Points.AddXY((start + (intervalRange / 2.0)), seriesData);
                    }
                }
                else
                {
                    // Same threshold layout as the terrain chart, but with no scaling of the
                    // thresholds. A bar at or below the lowest threshold comes first, and the
                    // final bar counts values above thresholds[0].
                    List<double> thresholds = colorMap.GetThresholds();

                    for (int i = thresholds.Count - 1; i >= 0; i--)
                    {
                        int idata = 0;
                        if (i == 0)
                        {
                            idata = rawResultData.Count(p => (p > thresholds[i]));
                            area.AxisX.CustomLabels.Add(series.Points.Count - .4,
                                                series.Points.Count + .4, thresholds[i].ToString());
                        }
                        else if (i == thresholds.Count - 1)
                        {
                            idata = rawResultData.Count(p => p <= thresholds[i] && !double.IsNaN(p));
                        }
                        else
                        {
                            idata = rawResultData.Count(p => (p > thresholds[i] && p <= thresholds[i - 1]));
                            area.AxisX.CustomLabels.Add(series.Points.Count - .4,
                                                series.Points.Count + .4, thresholds[i].ToString());
                        }

                        series.Points.AddXY((series.Points.Count + .5), idata);
                        int idx = (series.Points.Count - 1);
                        series.Points[idx].AxisLabel = thresholds[i].ToString();
                        // Percents here and in the discrete branch divide by every raw value, NaN
                        // included.
                        var percent = ((double)idata / count) * 100;
                        series.Points[idx].ToolTip = percent.ToString("F2", CultureInfo.InvariantCulture) + "%";

                        if (colorMap != null && colorMap.ColorMapEntry.Length > i)
                        {
                            ALLATIAColorMapEntry entry = colorMap.get(i);
                            series.Points[idx].Color = entry.Color;
                        }
                    }
                    min = 0;
                    max = thresholds.Count;
                    intervalRange = 1;
                }
            }
            else
            {
                for (int i = 0; i < discreteVals.Count; i++)
                {
                    // Discrete bars count exact matches with each codec key. Each bar's x is its
                    // index, and its label is the key's description. Colour map entries are taken
                    // by the same index.
                    int idata = rawResultData.Count(p => p == discreteVals[i]);
                    var percent = ((double)idata / count) * 100;
                    series.Points.AddXY(i, idata);
                    series.Points[i].ToolTip = percent.ToString("F2", CultureInfo.InvariantCulture) + "%";
                    series.Points[i].AxisLabel = descriptions[i];
                    if (colorMap != null && colorMap.ColorMapEntry.Length > i)
                    {
                        ALLATIAColorMapEntry entry = colorMap.get(i);
                        series.Points[i].Color = entry.Color;
                    }
                }
                min = 0;
                // With no keys this gives an axis from 0 to -1.
                max = discreteVals.Count - 1;
                intervalRange = 1;
            }

            series["PointWidth"] = "1";
            area.AxisX.Title = areaTitle + units;
            area.AxisX.Minimum = min;
            area.AxisX.Maximum = max;

            double interval = intervalRange;
            // Example: the 0 to 50 range with interval 5 gives 10 steps, which is not above 10, so
            // the interval stays 5.
            while (((max - min) / interval) > 10)
                interval = interval * 2;
            area.AxisX.Interval = (interval);
            area.AxisX.LabelStyle.IntervalOffset = addLastLabel?1:double.NaN;

            _ChartHistogram.Update();
            // Receives intervalRange after it may have been forced to 1 by the colour map or
            // discrete branch.
            UpdateDistribution(intervalRange, kmap, colorMap, studyName);
        }

        /// <summary>
        /// This is the default Print Document Print Page EventHandler.
        /// It is attached in the Print method if no print page handler has been defined.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Used only when no page handler was supplied. It prints a fixed text line instead of
            // the chart.
            Font font = new Font("Arial", 25);
            e.Graphics.DrawString("Testing print", font, new SolidBrush(Color.Black), 150, 150);
        }

        /// <summary>
        /// With a null printDoc or e, it prints through the chart's own printing with a dialog and
        /// returns false. Otherwise it is meant to be called from a caller's PrintPage. It draws
        /// chart images stacked downward from startPoint and returns e.HasMorePages, and the caller
        /// calls it again with bStartNewPrint false while that is true. Each image is taken by
        /// checking a radio button, which switches the visible area, and then saving the chart.
        /// These temporary switches also raise RaiseGraphTypeEvent.
        /// </summary>
        public bool Print(System.Drawing.Printing.PrintDocument printDoc, System.Drawing.Printing.PrintPageEventArgs e, 
                            PointF startPoint, bool bStartNewPrint )
        {
            // A new job starts at the clutter or terrain stage when one of those views is
            // selected; otherwise it starts at the histogram.
            if (bStartNewPrint == true)
            {
                _CurPrintStatus = PrintStatusTypes.DONE;
                if (_rbClutter.Checked == true)
                {
                    _CurPrintStatus = PrintStatusTypes.CLUTTER;
                }
                else if (_rbTerrain.Checked == true)
                {
                    _CurPrintStatus = PrintStatusTypes.TERRAIN;
                }
            }

            bool bHistogramSeries = false;
            bool bClutterSeries = false;

            if (_PrintPageEventHandler == null)
            { 
                _PrintPageEventHandler = new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument_PrintPage);
                _ChartHistogram.Printing.PrintDocument.PrintPage += _PrintPageEventHandler;
            }

            try
            {
                if (printDoc == null || e == null)
                {
                    _ChartHistogram.Printing.Print(true);
                    return false;
                }

                bool bHistogramOnly = _rbHistogramOnly.Checked;
                bool bDistributionGraph = _rbDistributionChart.Checked;
                bool bPrintClutter = _rbClutter.Checked;
                bool bPrintTerrain = _rbTerrain.Checked;

                if (_CurPrintStatus == PrintStatusTypes.DONE || _CurPrintStatus == PrintStatusTypes.HISTOGRAM)
                {
                    _CurPrintStatus = PrintStatusTypes.HISTOGRAM;

                    // Checking the histogram button makes the chart show only the histogram area
                    // before it is saved. Clutter and terrain are unchecked here, so a job begun
                    // at the histogram prints only the histogram and distribution.
                    _rbDistributionChart.Checked = false;
                    _rbClutter.Checked = false;
                    _rbTerrain.Checked = false;
                    _rbHistogramOnly.Checked = true;

                    MemoryStream memStream = new MemoryStream();
                    _ChartHistogram.SaveImage(memStream, ImageFormat.Bmp);
                    Bitmap bitmap = new Bitmap(memStream);

                    Rectangle rectangle = new Rectangle((int)startPoint.X,
                                                       (int)startPoint.Y, bitmap.Width, bitmap.Height);

                    // check to see if the y was so large that we need to make a new page.
                    PointF endPt = new PointF(e.PageSettings.PrintableArea.X, (int)startPoint.Y + bitmap.Height);
                    // If the image's bottom edge would pass the printable height, nothing is
                    // drawn. The radio buttons are restored, and the stage stays HISTOGRAM so the
                    // next page retries it. The pie button is rechecked when none of the other
                    // saved buttons was checked.
                    if (endPt.Y > e.PageSettings.PrintableArea.Height)
                    {
                        //we need to draw in another page.
                        e.HasMorePages = true;

                        //resort back to proper settings.
                        _rbHistogramOnly.Checked = bHistogramOnly;
                        _rbDistributionChart.Checked = bDistributionGraph;
                        _rbClutter.Checked = bPrintClutter;
                        _rbTerrain.Checked = bPrintTerrain;

                        _rbPieSectors.Checked = !bDistributionGraph && !bHistogramOnly && !bPrintClutter && !bPrintTerrain;
                        _CurPrintStatus = PrintStatusTypes.HISTOGRAM;
                        return true;
                    }
                    else
                    {
                        e.Graphics.DrawImage(bitmap, rectangle);
                        bHistogramSeries = true;
                        _CurPrintStatus = PrintStatusTypes.DISTRIBUTION;
                    }
                }

                int histHeight = 0;
                // Resumes from the saved stage. A stage is drawn only when it fits; an overflow
                // returns with _CurPrintStatus left at that stage.
                for (PrintStatusTypes status = _CurPrintStatus; status <= PrintStatusTypes.TERRAIN; status++)
                {
                    _CurPrintStatus = status;

                    if (_CurPrintStatus == PrintStatusTypes.CLUTTER)
                    {
                        // Clutter and terrain are printed only if their button is still checked
                        // when the loop reaches them and their data is present.
                        if (_rbClutter.Checked == false || _StudyResults.GxxData == null || _StudyResults.GxxData.Count == 0)
                        {
                            continue;
                        }
                    }
                    else if (_CurPrintStatus == PrintStatusTypes.TERRAIN)
                    {
                        if (_rbTerrain.Checked == false || _StudyResults.TerrainData == null ||
                            _StudyResults.TerrainData.Count == 0)
                        {
                            continue;
                        }
                    }

                    _rbHistogramOnly.Checked = false;
                    _rbClutter.Checked = _CurPrintStatus == PrintStatusTypes.CLUTTER ? true : false;
                    _rbTerrain.Checked = _CurPrintStatus == PrintStatusTypes.TERRAIN ? true : false;
                    _rbDistributionChart.Checked =
                        _CurPrintStatus == PrintStatusTypes.DISTRIBUTION ? true : false;

                    MemoryStream memStream = new MemoryStream();
                    _ChartHistogram.SaveImage(memStream, ImageFormat.Bmp);
                    Bitmap bitmap = new Bitmap(memStream);

                    // Images drawn earlier in the same call push this one down. Example: with
                    // startPoint.Y 100 and bitmaps 325 high, the histogram covers 100 to 425 and
                    // the distribution starts at 425. If that overflows, the next page draws the
                    // distribution at startPoint.Y, because no histogram was drawn in that call.
                    int yOff = (int)startPoint.Y + histHeight;
                    if( _CurPrintStatus == PrintStatusTypes.DISTRIBUTION )
                    { 
                        if ( bHistogramSeries == true)
                        {
                            yOff += bitmap.Height;
                            histHeight = bitmap.Height;
                        }
                    }
                    if (_CurPrintStatus == PrintStatusTypes.CLUTTER && bClutterSeries != false)
                    {
                        yOff += bitmap.Height;
                    }
                    else if( _CurPrintStatus == PrintStatusTypes.TERRAIN )
                    { 
                        if (bClutterSeries == true)
                        {
                            yOff += bitmap.Height;
                        }
                    }

                    Rectangle rectangle = new Rectangle((int)startPoint.X, yOff,
                                                       bitmap.Width, bitmap.Height);

                    // check to see if the y was so large that we need to make a new page.
                    PointF endPt = new PointF(e.PageSettings.PrintableArea.X, rectangle.Y + bitmap.Height);
                    if (endPt.Y > e.PageSettings.PrintableArea.Height)
                    {
                        //we need to draw in another page.
                        e.HasMorePages = true;

                        //resort back to proper settings.
                        _rbHistogramOnly.Checked = bHistogramOnly;
                        _rbDistributionChart.Checked = bDistributionGraph;
                        _rbClutter.Checked = bPrintClutter;
                        _rbTerrain.Checked = bPrintTerrain;

                        _rbPieSectors.Checked = !bDistributionGraph && !bHistogramOnly && !bPrintClutter && !bPrintTerrain;
                        return true;
                    }
                    else
                    {
                        e.Graphics.DrawImage(bitmap, rectangle);
                        // After the distribution is drawn, later images on this page are offset by
                        // one more image height.
                        if (_CurPrintStatus == PrintStatusTypes.DISTRIBUTION)
                        {
                            _CurPrintStatus = PrintStatusTypes.CLUTTER;
                            bClutterSeries = true;
                        }
                    }
                }

                //resort back to proper settings.
                _rbHistogramOnly.Checked = bHistogramOnly;
                _rbDistributionChart.Checked = bDistributionGraph;
                _rbClutter.Checked = bPrintClutter;
                _rbTerrain.Checked = bPrintTerrain;

                _rbPieSectors.Checked = !bDistributionGraph && !bHistogramOnly && !bPrintClutter && !bPrintTerrain;
                _CurPrintStatus = PrintStatusTypes.DONE;
            }
            catch (Exception ex)
            {
                // Errors are reported in a message box instead of being passed to the caller. The
                // radio buttons may then be left in their temporary state.
                MessageBox.Show(ex.Message, "Printer Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            return ( e == null ) ? false : e.HasMorePages;
        }

        /// <summary>
        /// Returns a snapshot of the chart. When useRtnHistSetting is true, it temporarily switches
        /// to the histogram (rtnHistogram true) or the distribution (false) and then restores those
        /// two buttons.
        /// </summary>
        public Bitmap GetGraphicBitMap(bool useRtnHistSetting, bool rtnHistogram)
        {
            MemoryStream memStream = new MemoryStream();
            bool hist = _rbHistogramOnly.Checked;
            bool distrib = _rbDistributionChart.Checked;

            if (useRtnHistSetting)
            {
                _rbHistogramOnly.Checked = rtnHistogram;
                _rbDistributionChart.Checked = !rtnHistogram;
            }

            _ChartHistogram.SaveImage(memStream, ImageFormat.Bmp);
            Bitmap bitmap = new Bitmap(memStream);

            if (useRtnHistSetting)
            {
                _rbHistogramOnly.Checked = hist;
                _rbDistributionChart.Checked = distrib;
            }

            return bitmap;
        }

        /// <summary>
        /// Clutter or terrain mode hides the three standard view buttons and checks the matching
        /// button. Otherwise it shows them and checks the histogram. The clutter and terrain
        /// buttons' own visibility is not changed here.
        /// </summary>
        public void ToggleSelections(bool bForClutter, bool bForTerrain)
        {
            _rbHistogramOnly.Visible = (bForClutter || bForTerrain) ? false : true;
            _rbPieSectors.Visible = (bForClutter || bForTerrain) ? false : true;
            _rbDistributionChart.Visible = (bForClutter || bForTerrain) ? false : true;
            _rbTerrain.Checked = bForTerrain;
            _rbClutter.Checked = bForClutter;
            _rbHistogramOnly.Checked = (bForClutter || bForTerrain) ? false : true;
        }

        /// <summary>
        /// call back for the radioButton events that change the charts..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckedChanged_ChartType(object sender, EventArgs e)
        {
            // Runs on every checked-state change of a wired button, so one switch can run it
            // twice. Each run hides all four areas and recomputes from all the buttons, so the
            // final state wins.
            ChartArea pieArea = _ChartHistogram.ChartAreas["PieArea"];
            ChartArea histArea = _ChartHistogram.ChartAreas["_HistogramArea"];
            ChartArea distArea = _ChartHistogram.ChartAreas["_DistributionArea"];
            ChartArea clutterArea = _ChartHistogram.ChartAreas["ClutterBarArea"];

            GraphTypeEventArgs.GraphTypes graphType = GraphTypeEventArgs.GraphTypes.AREA;
            pieArea.Visible = false;
            histArea.Visible = false;
            distArea.Visible = false;
            clutterArea.Visible = false;

            // The first checked button in this order decides the view. If none is checked, every
            // area stays hidden and AREA is reported.
            if (_rbDistributionChart.Checked)
            {
                distArea.Visible = true;
                graphType = GraphTypeEventArgs.GraphTypes.DISTRIBUTION;
            }
            else if (_rbHistogramOnly.Checked)
            {
                histArea.Visible = true;
                graphType = GraphTypeEventArgs.GraphTypes.AREA;
            }
            else if (_rbPieSectors.Checked)
            {
                pieArea.Visible = true;
                graphType = GraphTypeEventArgs.GraphTypes.PIE;
            }
            else if (_rbClutter.Checked)
            {
                clutterArea.Visible = true;
                graphType = GraphTypeEventArgs.GraphTypes.CLUTTER;
            }
            else if (_rbTerrain.Checked)
            {
                histArea.Visible = true;
                graphType = GraphTypeEventArgs.GraphTypes.TERRAIN;
            }

            _ChartHistogram.Update();

            GraphTypeEventArgs eventArgs = new GraphTypeEventArgs(graphType);
            // The delegate is copied to a local before the null check, so a subscriber removed in
            // between cannot leave it null at the call.
            EventHandler<GraphTypeEventArgs> handler = RaiseGraphTypeEvent;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }
    }
}
