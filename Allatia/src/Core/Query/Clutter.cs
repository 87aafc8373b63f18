/*
 * Computes clutter-code statistics for a query area from a gridded view file and formats them as
 * report text and table rows. ReadPoints walks every cell of the file's grid and keeps the cells
 * that fall inside the optional boundary polygon and ellipse, collecting their short codes in
 * _DataPoints. It then calls CalculateStatsDiscrete, which counts the cells for each code, writes
 * a header and one text line per code to _ResultText, and fills _StudyResult. ToStringList and
 * ToTableList only read what those two methods stored in _StudyResult, so ReadPoints has to run
 * before either of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.OleDb;

using allatia.groundCover;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Geo.LatLng;
using ALLATIA.Geo;
using ALLATIA.Util;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// A DB query whose cells hold discrete clutter codes rather than continuous values, so its
    /// statistics are counts per code instead of ranges.
    /// </summary>
    public class Clutter : DB
    {
        /// Data buffers
        protected List<short> _DataPoints;

        /// <summary>
        ///  Constructor
        /// </summary>
        public Clutter(int view, string polygonFile, ALLATIAColorMap colorMap)
            : base(view, polygonFile, colorMap)
        {
        }

        /// <summary>
        ///  Reads the clutter information in for
        ///  the given bounding area.
        /// </summary>
        protected override void ReadPoints(double ellipseCenterLng, 
                                            double ellipseCenterLat, 
                                            double a2, double b2, 
                                            ServiceBoundaryFile bna)
        {
            /// Setup return vectors
            if (_DataPoints != null)
            {
                _DataPoints.Clear();
            }
            // A fresh list is allocated on every call, so each query starts empty even when the
            // file is missing and the method returns early.
            _DataPoints = new List<short>();

            // Get the file name
            string file = "view." + _View + ".gxx";
            // The file name is built only from the view number, for example view 7 gives
            // "view.7.gxx" under the project's gxx folder.
            file = DataPath.PrependProjectDir("gxx\\" + file);
            if (!File.Exists(file))
            {
                // With no file, _DataPoints stays empty and _StudyResult is left untouched by this
                // query.
                return;
            }

            /// Attach gxx reader to file 
            GxxReader gxx = new GxxReader( file );

            /// Read the position information from the header
            int nx = gxx.nx2;
            // nx2 and ny2 are half-extents, so the grid spans 2*nx+1 columns and 2*ny+1 rows
            // centred on the file's centre point.
            int ny = gxx.ny2;
            // _GridSpacingOrig keeps the header value as read, and the later code uses it to
            // choose km or m units and the number format.
            _GridSpacing = _GridSpacingOrig = gxx.gridSpacingKm;
            if (_GridSpacing < .001)
            {
                // Spacings below 0.001 are scaled by 1000; for example a header value of 0.00003
                // becomes 0.03, and the area output for that case switches to m^2 or ft^2.
                _GridSpacing = gxx.gridSpacingKm * 1000.0F;
            }

            /// Load up first data  block
            short[,] buffer;
            // The whole grid is fetched into one array indexed [row, col].
            gxx.getArrays(out buffer);

            // Loop through data
            for (int y = -ny; y <= ny; y++)
            {
                // Latitude steps by the spacing converted to degrees, so row offset y=-ny is the
                // southern edge and y=+ny is the northern edge.
                double lat = gxx.centerLatD + y * _GridSpacing / BnaLength.KM_PER_DEGREE;
                int row = y + ny;
                // The latitude is turned into radians for Math.Cos, and the cosine widens the
                // longitude step per column as latitude grows, keeping the cells square on the
                // ground.
                double cosLat = Math.Cos(lat / 57.29577951308232);
                for (int x = -nx; x <= nx; x++)
                {
                    // Geometric filtering runs only when a polygon file name is set; with an empty
                    // name every cell of the grid is kept.
                    if ((_PolygonFile.Length > 0))
                    {
                        double lng = gxx.centerLngD + x * _GridSpacing / (BnaLength.KM_PER_DEGREE * cosLat);
                        LatLongPt Pt = new LatLongPt(lat, lng);
                        // A null boundary skips the polygon test, but the ellipse test below can
                        // still reject the point.
                        if (bna != null && !bna.PointIsIn(Pt))
                        {
                            continue;
                        }

                        // Do ellipse checking
                        if (_PolygonFile.Contains("Ellipse"))
                        {
                            // The ellipse test compares a2*dLng^2 + b2*dLat^2 with 1 in degrees.
                            // For example, with a2=4, b2=1, dLng=0.4 and dLat=0.5 the sum is
                            // 0.64+0.25=0.89, so the point is kept.
                            double a = Math.Pow((lng - ellipseCenterLng), 2.0);
                            double b = Math.Pow((lat - ellipseCenterLat), 2.0);
                            if (a2 * a + b2 * b > 1.0)
                            {
                                continue;
                            }

                        }
                    }
                    // Offsets are shifted to array indices; with nx=2, x from -2 to 2 maps to
                    // columns 0 to 4.
                    int col = x + nx;
                    _DataPoints.Add(buffer[row, col]);
                }
            }


            // Compute results
            CalculateStatsDiscrete();
            // These values feed ToStringList and ToTableList, which read only _StudyResult and not
            // the member fields.
            _StudyResult.GxxData = _DataPoints;
            _StudyResult.ClutterColorMap = _ColorMap;
            _StudyResult.ClutterText = _ResultText;
            // The flag is true when the header spacing is already in km-scale units, using the
            // same 0.001 threshold as the unit choice.
            _StudyResult.AreaInKM = (_GridSpacingOrig >= 0.0010);
        }
        /// <summary>
        ///  Calculates the stats for Clutter in discrete mode
        /// </summary>
        protected string CalculateStatsDiscrete()
        {
            // Results text header
            _ResultText.Add("Clutter Codes" + "Percent".PadLeft(19) + "Area".PadLeft(11));
            // The leading line break makes the dashes start a new line when the text lines are
            // concatenated, because the header line has no break of its own.
            _ResultText.Add("\r\n---------------------------------------------------");


            // Do calc
            double pixelArea = Math.Pow(_GridSpacing, 2);
            double totalPixels = (double)(_DataPoints.Count);
            // Each kept cell counts as one spacing-squared pixel; for example 1000 cells at 0.03
            // spacing give 0.9.
            double totalArea = pixelArea * totalPixels;

            double validPixels = _DataPoints.Count(p => !double.IsNaN((double)p));
            // With no cells this computes 0/0, which yields NaN rather than throwing an exception.
            double percentValid = validPixels / totalPixels * 100.0;
            double validArea = validPixels * pixelArea;

            // Do output
            bool areaInKM = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC);
            string outputUnit = (areaInKM) ? " km^2" : " mi^2";
            string outputAreaUnit = (areaInKM) ? " m^2" : " ft^2";
            // The unit and format depend only on the original header spacing and on the preferred
            // measurement system, so the text and the tables stay consistent.
            string gridAreaUnit = (_GridSpacingOrig >= .001) ? outputUnit : outputAreaUnit;
            string formatString = (_GridSpacingOrig >= .001) ? "F3" : "F1";
            int padNumber = (_GridSpacingOrig >= .001) ? 9 : 10;

            short minval = 0;
            short maxval = 0;
            // Min and Max throw an exception on an empty sequence, so an empty query reports 0 for
            // both values.
            if (_DataPoints.Count > 0)
            {
                minval = _DataPoints.Min();
                maxval = _DataPoints.Max();
            }
            int sizeDataPoints = _DataPoints.Count;
            int nValidPoints = (sizeDataPoints == 0) 
                ? 0 
                : _DataPoints.Count(p => !double.IsNaN((double)p));

            List<double> codes = new List<double>();
            if (_ColorMap != null)
            {
                // With a colour map, the codes listed are its thresholds, and the min and max are
                // overwritten with the threshold extremes. Min throws an exception if the map
                // returns no thresholds.
                codes = _ColorMap.GetThresholds();
                minval = (short)codes.Min();
                maxval = (short)codes.Max();
            }
            else
            {
                // Without a map, every integer from min to max is listed even if no cell has it;
                // for example min 2 and max 5 give the codes 2, 3, 4 and 5.
                for (int i = minval; i <= maxval; ++i)
                {
                    codes.Add(i);
                }
            }

            /// Fill in the base results
            AreaCoverageResult resultCoverage = new AreaCoverageResult
            {
                TotalArea = totalArea,
                ValidArea = validArea,
                PercentValidArea = percentValid,
                MinValue =  minval,
                MaxValue = maxval
            };

            /// set groundCover data type for study result
            _StudyResult.AreaCoverageData = resultCoverage;
            
            /// handle case where last code theshold has same value
            /// as prior to it by removing it from computation
            if (codes.Count > 1 && codes[codes.Count-2] == codes[codes.Count-1]) {
                // Only one trailing duplicate is dropped: [1,2,3,3] becomes [1,2,3], but [1,3,3,3]
                // keeps [1,3,3].
                codes.RemoveAt(codes.Count - 1);
            }

            /// generate out of 100 % result
            List<ResultData> data = new List<ResultData>();
            // curr pairs the n-th remaining code with the n-th annotated description of the colour
            // map, so the order of the thresholds must match the order of the descriptions.
            int curr = 0;
            foreach (double code in codes)
            {
                // Codes are matched exactly; a cell whose value is not a listed code is counted in
                // the totals but in no row.
                int nPoints = _DataPoints.Count(p => p == code && !double.IsNaN((double)p));
                // This is a floating-point division, so 30 of 120 cells gives 25.00, and zero kept
                // cells gives NaN instead of an exception.
                double percentArea = (double)nPoints / nValidPoints * 100.0;

                double totIndArea = pixelArea * nPoints;
                double dispArea = totIndArea;
                String strClutterType = "";
                // Both t and strClutterType get the full label; only t is cut for the fixed-width
                // text, and the stored result keeps the whole label.
                String t = strClutterType = (_ColorMap != null)
                    ? _ColorMap.getAnnoatedDescription(curr++)
                    : code.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Labels are cut to 16 characters and padded to 17 so that the " : " column lines
                // up in every row.
                if (t.Length > 16)
                {
                     t = t.Remove(16);
                }
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                {
                    if (_GridSpacingOrig >= .001)
                    {
                        // For English units, km^2 becomes mi^2 through the factor 0.386102, and
                        // m^2 becomes ft^2 through 10.7639 below.
                        dispArea = totIndArea * 0.386102;
                    }
                    else
                    {
                        dispArea = totIndArea * 10.7639;
                    }
                }
                // Each row reads label, " : ", the percent padded to 9 characters with "%  ", then
                // the area; ToTableList later splits rows on these exact separators.
                string str = "\r\n" + t.PadRight(17) + " : "
                                    + (percentArea.ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(9)) + "%  "
                                    + (dispArea.ToString( formatString, System.Globalization.CultureInfo.InvariantCulture).PadLeft(padNumber) )
                                    + gridAreaUnit;
                _ResultText.Add(str);

                /// set groundCover data type for study result
                ResultDataClutter resultClutter = new ResultDataClutter
                {
                    ClutterType = strClutterType,
                    Area = totIndArea,
                    AreaPercent = percentArea
                };
                // The stored area is totIndArea in the grid's own units, not the English-converted
                // dispArea that is shown in the text.
                data.Add(resultClutter);
            }

            /// loop through and inject area result atomic components
            foreach (ResultData dataItem in data)
            {
                // The results are appended to the existing list of the study result rather than
                // replacing it.
                _StudyResult.ResultData.Add(dataItem);
            }

            // return results
            StringBuilder sb = new StringBuilder();
            // All lines in _ResultText are joined, including any lines already there before this
            // call, because the method never clears the list.
            foreach (string line in _ResultText)
            {
                sb.Append( line );
            }
            return sb.ToString();
        }
        /// <summary>
        /// Builds the text report from the totals stored in _StudyResult, then appends the per-code
        /// lines that CalculateStatsDiscrete saved as ClutterText.
        /// </summary>
        public override List<string> ToStringList()
        {
            /// True if metric
            bool isMetric = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC);

            // Get the area units
            string outputUnit = (isMetric) ? " km^2" : " mi^2";
            string outputAreaUnit = (isMetric) ? " m^2" : " ft^2";
            // These rules repeat the unit selection in CalculateStatsDiscrete so the summary lines
            // match the per-code lines.
            string gridAreaUnit = (_GridSpacingOrig >= .001) ? outputUnit : outputAreaUnit;
            string formatString = (_GridSpacingOrig >= .001) ? "F3" : "F1";

            List<string> contents = new List<string>();

            /// append total area string to content
            if (isMetric)
            {
                /// String version of double
                contents.Add("\r\n    Total query area: "
                     + _StudyResult.AreaCoverageData.TotalArea.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                contents.Add("\r\n    Total valid clutter area: "
                     + _StudyResult.AreaCoverageData.ValidArea.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                contents.Add("\r\n    Percent valid area: "
                    + _StudyResult.AreaCoverageData.PercentValidArea.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)
                    + "% of total query area");
            }
            else
            {
                // In English mode the two areas pass through ConvertSquareArea, while the
                // percentage is shown as stored because it has no unit.
                double value = ConvertSquareArea(_StudyResult.AreaCoverageData.TotalArea);
                contents.Add("\r\n    Total query area: "
                     + value.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                value = ConvertSquareArea(_StudyResult.AreaCoverageData.ValidArea);
                contents.Add("\r\n    Total valid clutter area: "
                     + value.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                value = _StudyResult.AreaCoverageData.PercentValidArea;
                contents.Add("\r\n    Percent valid area: "
                    + value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)
                    + "% of total query area");
            }

            /// add clutter query-specific content
            if (_StudyResult.ClutterText.Count > 0)
            {
                // terminate results
                contents.Add("\r\n\r\n");

                // append results
                contents.Add("\r\n\r\n");

                // The per-code lines follow two pairs of blank lines, and each line carries its
                // own leading break.
                foreach (string line in _StudyResult.ClutterText)
                {
                    contents.Add( line );
                }
            }
            return contents;
        }
        /// <summary>
        /// Returns rows of strings whose first entry is a section title; the remaining entries use
        /// ':' between cells, and the caller presumably splits on it.
        /// </summary>
        public override List<List<string>> ToTableList()
        {
            List<List<string>> QueryTable = new List<List<string>>();

            // Without a prior ReadPoints there is nothing to report, so a single message row is
            // returned instead of the totals.
            if (null == _StudyResult)
            {
                var row = new List<string> { "No query has been run." };
                QueryTable.Add(row);
                return QueryTable;
            }

            // title
            List<string> tempRow = new List<string> { "Clutter Query" };
            QueryTable.Add(tempRow);

            // True if metric
            bool isMetric = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC);

            // Get the area units
            string outputUnit = (isMetric) ? " km^2" : " mi^2";
            string outputAreaUnit = (isMetric) ? " m^2" : " ft^2";
            string gridAreaUnit = (_GridSpacingOrig >= .001) ? outputUnit : outputAreaUnit;
            string formatString = (_GridSpacingOrig >= .001) ? "F3" : "F1";

            // Base Clutter Query Information
            tempRow = new List<string>();
            tempRow.Add("Base Clutter Query Information");
            // This entry follows the same "label:value" pattern as the lines after it, giving the
            // column headings for the section.
            tempRow.Add("Description:Data");
            if (isMetric)
            {
                tempRow.Add("Total query area: "
                     + _StudyResult.AreaCoverageData.TotalArea.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                tempRow.Add("Total valid clutter area: "
                     + _StudyResult.AreaCoverageData.ValidArea.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                tempRow.Add("Percent valid area: "
                    + _StudyResult.AreaCoverageData.PercentValidArea.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)
                    + "% of total query area");
            }
            else
            {
                double value = ConvertSquareArea(_StudyResult.AreaCoverageData.TotalArea);
                tempRow.Add("Total query area: "
                     + value.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                value = ConvertSquareArea(_StudyResult.AreaCoverageData.ValidArea);
                tempRow.Add("Total valid clutter area: "
                     + value.ToString(formatString, System.Globalization.CultureInfo.InvariantCulture)
                     + gridAreaUnit);
                value = _StudyResult.AreaCoverageData.PercentValidArea;
                tempRow.Add("Percent valid area: "
                    + value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)
                    + "% of total query area");
            }
            QueryTable.Add(tempRow);

            /// add clutter query-specific content
            if (_StudyResult.ClutterText.Count > 0)
            {
                string line;
                tempRow = new List<string>();
                tempRow.Add("Clutter Percentage Results");

                int lineIndex = 0;
                foreach (string textLine in _StudyResult.ClutterText)
                {
                    // Line breaks are removed and the text trimmed, so the padding that aligned
                    // the text report does not start or end a cell.
                    line = textLine.Replace("\r\n", "");
                    line = line.Trim();
                    // The dashed separator line is skipped and does not advance lineIndex, so
                    // index 0 is the header and the later indexes are code rows.
                    if (!line.Contains("-------------------"))
                    {
                        if (lineIndex == 0)
                        {
                            /// first header line
                            string[] words = line.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                            line = "";
                            for (int i = 0; i < words.Length; i++)
                            {
                                string str = words[i];
                                line += str;
                                if (i < words.Length - 1)
                                {
                                    line += ":";
                                }
                            }
                        }
                        else if (lineIndex > 0) {
                            /// first data row
                            line = line.Replace("%  ", "%:");
                        }
                        tempRow.Add(line);
                        lineIndex++;
                    }
                }
                
                // The results row is added only when per-code text exists, so an empty query
                // produces just the title and the totals rows.
                QueryTable.Add(tempRow);
            }

            return QueryTable;
        }

    }
}
