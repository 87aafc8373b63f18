/*
 * Loads a study grid from an mxx file, clips it to a query region and turns the kept cells into
 * area reports. ReadRawData must run first: it fills _DataPoints with one decoded value and one
 * owner index per kept cell, and sets _Transmitters and the two grid spacings that every later
 * method reads. CalculateStatsRange, CalculateStatsDiscrete and CalculateSpecialData count those
 * points and multiply by the square of _GridSpacing to get areas, which go through
 * ConvertSquareArea when English units are chosen. ToStringList and ToTableList then format the
 * results held in _StudyResult, as text lines or as rows of colon-separated cells.
 * GetDistanceAndBearing is a standalone static great-circle helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using allatia;
using allatia.bna;
using allatia.enums;
using allatia.geoPolygons;
using allatia.transmitter;
using allatia.mxxData;
using allatia.mxxHeader;
using allatia.areaStudy;
using allatia.areaStudy.codecs;
using ALLATIA.Geo;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// Study over a grid of signal and best-server values, restricted to the cells that fall inside
    /// the polygon, boundary or ellipse described by _PolygonFile.
    /// </summary>
    public class Area : Study
    {

        /// <summary>
        /// Query region spec: a path ending in .mif, .shp or .bna, or a semicolon-separated list
        /// that ReadRawData splits for ellipse parameters when it contains "Ellipse;". An empty
        /// string turns clipping off.
        /// </summary>
        protected string _PolygonFile;
        private bool _bSignalIQMxxGridSpacing;

        /// <summary>
        /// Forwards the view, study index and map key to the base with the fixed study file kind
        /// "mxx"; no data is read until ReadRawData is called.
        /// </summary>
        public Area(int view, int studyIdx, int kMap, string polygonFile, string studyFileName = "", bool bSignalIQMxxGridSpacing = false)
            : base(view, studyIdx, kMap, "mxx", studyFileName)
        {
            _PolygonFile = polygonFile;
            _bSignalIQMxxGridSpacing = bSignalIQMxxGridSpacing;
        }

        public override void ReadRawData(string filename)
        {
            // The study definition decides how raw shorts are decoded and whether the topo fix-up
            // at the end applies. An unknown _Kmap stops the load before any grid is read.
            AreaStudyDefs defs = AreaStudyDefs.getInstance();
            AreaStudyDef def = defs[_Kmap];
            if (def == null)
            {
                throw new Exception("Unable to find the requested study: " + _Kmap);
            }

            char[] delimiterchar = { ';' };
            // Only the ellipse branch uses these pieces.
            string[] mifpolyFileListSplit = _PolygonFile.Split(delimiterchar);

            // Fetched on every call, but consulted per cell only when no polygon set is built
            // below, as a fallback clip.
            ServiceBoundaryFile ServiceBounary = ShapeHelper.GimmeBNA(_PolygonFile);
            // Stays null for specs without one of the three extensions, which routes the per-cell
            // test to the boundary and ellipse checks.
            GeoPolygons geoPolyList = null;

            // we'll need the bailout in the polygon loop later, so we'll use this
            // flag to short cut the extra checks...
            if ((_PolygonFile.ToLower().EndsWith(".mif")) ||
                (_PolygonFile.ToLower().EndsWith(".shp")) ||
                (_PolygonFile.ToLower().EndsWith(".bna")))
            {
                // A .bna query reads its own file. For .mif and .shp queries the polygons come
                // instead from a BNA file of fixed name in the cache directory. The extension
                // tests ignore case.
                string FileName = "";
                if (_PolygonFile.ToLower().EndsWith(".bna"))
                {
                    FileName = _PolygonFile;
                }
                else
                {
                    bool isMifFile = _PolygonFile.ToLower().EndsWith(".mif");
                    string type = isMifFile ? "MifQuery.BNA" : "ShpQuery.BNA";
                    FileName = DataPath.GetCacheDir() + "\\" + type;
                }

                // Every polygon in the file is gathered into one set, so each cell is tested
                // against all of them together.
                SimpleBnaPolygonFileReader polyFileReader = new SimpleBnaPolygonFileReader(FileName);
                geoPolyList = new GeoPolygons();
                foreach (BnaPolygon poly in polyFileReader)
                {
                    geoPolyList.Add(poly.geoPolygon);
                }
            }

            // The header supplies the half-extents Nx and Ny, the center point, the spacing and
            // the transmitter list that the rest of the class relies on.
            MxxHeader hdr = new MxxHeader(filename);
            // Both grids are read with the same rank and the same row order, so one index
            // addresses the same cell in each.
            FullMxxDataGrid gridDataSignal = null;
            FullMxxDataGrid gridDataOwner = null;

            //read the signal data
            gridDataSignal = hdr.getFullMxxDataGrid(DataRank.DR_SUPER_AUG_ORIG_ALL_SAT, DataType.MXX_TERR, OrderOfRows.LAT_ZERO_INDEX_FIRST);
            //read the server id data
            gridDataOwner = hdr.getFullMxxDataGrid(DataRank.DR_SUPER_AUG_ORIG_ALL_SAT, DataType.MXX_OWNER, OrderOfRows.LAT_ZERO_INDEX_FIRST);

            // Transmitters
            _Transmitters = hdr.Transmitters;

            // Nx and Ny are half-widths: the grid spans 2*Nx+1 columns and 2*Ny+1 rows around the
            // center, so Nx=2 and Ny=1 give 5 by 3 = 15 cells.
            int Nx = hdr.Nx;
            int Ny = hdr.Ny;

            // _GridSpacingOrig keeps the header value for stepping through latitude and longitude
            // and for choosing units, while _GridSpacing is what areas are built from. A spacing
            // below METER_BREAK_GRID_SPACING is multiplied by 1000: if 0.03 is below the break it
            // becomes 30, each cell counts as 900 square units, and the reports label such areas
            // m^2 or ft^2.
            _GridSpacing = _GridSpacingOrig = hdr.GridSpacing;
            if (_GridSpacing < METER_BREAK_GRID_SPACING)
            {
                _GridSpacing = hdr.GridSpacing * 1000f;
            }

            // DataArray holds one short per cell, in the row order requested above.
            short[] signalArray = gridDataSignal.DataArray;
            short[] ownerArray = gridDataOwner.DataArray;
            // Signal and owner values are paired by index, so a length mismatch stops the load
            // instead of pairing the wrong cells.
            if (signalArray.Length != ownerArray.Length)
            {
                throw new Exception("Number of raw signal values does not match the number of server results.");
            }

            // Only the indices of kept cells are written and the rest stay 0; the array serves the
            // topo fix-up after the loop.
            double[] values = new double[signalArray.Length];

            // The old list is emptied before a new one replaces it, so any holder of the previous
            // reference sees it empty.
            if (_DataPoints != null)
            {
                _DataPoints.Clear();
            }
            _DataPoints = new List<DataPoint>();

            // isRangeDataType selects the topo fix-up after the loop, and lastCellKept records
            // whether the final raw cell survived clipping.
            bool isTopoStudy = def.isRangeDataType();
            bool lastCellKept = false;

            double a = 0, b = 0, h = 0, k = 0;
            // Fills the ellipse coefficients a and b and the center h and k from the split spec
            // only when the marker with a semicolon is present; otherwise all four stay 0.
            if (_PolygonFile.Contains("Ellipse;"))
            {
                ShapeHelper.EllipseData(mifpolyFileListSplit, ref a, ref b, ref h, ref k);
            }

            CodecBaseDouble codec = def.CodecDouble;
            // Rows run from offset -Ny to +Ny and columns from -Nx to +Nx, which visits raw
            // indices in increasing order. _DataPoints therefore keeps grid order, and its last
            // entry is the highest kept index.
            for (int i = -Ny; i <= Ny; i++)
            {
                // Latitude steps by the original spacing divided by 111.180 per row, starting from
                // the header center.
                double lat = hdr.CenterLat + i * (double)_GridSpacingOrig / 111.180;
                int latInd = i + Ny;
                // Cosine of the row latitude after conversion to radians, computed once per row.
                // Longitude steps are widened by its inverse: at latitude 60 the factor is 0.5, so
                // a longitude step is twice the latitude step.
                double ScaleFactor = Math.Cos(lat / (180 / Math.PI)); //this is an approaximation.  should probably be calculated for each point

                for (int j = -Nx; j <= Nx; j++)
                {
                    // With an empty spec no clip runs and every cell is kept.
                    if (_PolygonFile.Length > 0)
                    {
                        double Long = hdr.CenterLng + j * _GridSpacingOrig / (111.180 * ScaleFactor);
                        var latlong = new LatLongPt(lat, Long);

                        if (geoPolyList != null)
                        {
                            // The gathered set is tested with the odd-parity rule; a false result
                            // drops the cell.
                            if (geoPolyList.containsLatLng(latlong.LatD, latlong.LngD, SetsOpType.SOT_ODD_PARITY) == false)
                            {
                                continue;
                            }
                        }
                        else if (ServiceBounary != null)
                        {
                            // Reached only when no polygon set was built, that is, for specs
                            // without one of the three file extensions.
                            if (ServiceBounary.PointIsIn(latlong) == false)
                            {
                                continue;
                            }
                        }
                        // The ellipse test runs after the boundary test whenever no polygon set
                        // exists, so a cell must pass both. It keeps points where a*(Long-k)^2 +
                        // b*(lat-h)^2 is at most 1, with k paired to longitude and h to latitude.
                        // If the coefficients were left at 0 the sum is 0 and nothing is dropped.
                        if (geoPolyList == null && _PolygonFile.Contains("Ellipse"))
                        {
                            double distDif1 = Math.Pow(Long - k, 2);
                            double distDif2 = Math.Pow(lat - h, 2);
                            if (a * distDif1 + b * distDif2 > 1)
                            {
                                continue;
                            }
                        }
                    }

                    //block we wish to measure and add to _DataPoints
                    {
                        //if we are here then we wish to calculate the result for this point on the
                        //final output grid and add the result to our _DataPoints
                        int lngInd = j + Nx;
                        // Row-major index: with Nx=2 (5 columns) and Ny=1, the cell at i=0, j=1
                        // has latInd 1 and lngInd 3, giving index 1*5+3 = 8.
                        int iind = latInd * (2 * Nx + 1) + lngInd;
                        // The study codec turns the stored short into the study's value.
                        values[iind] = codec.decode(signalArray[iind]);
                        // Reassigned for each kept cell, so after the loop it tells whether the
                        // last kept cell was the final raw cell.
                        lastCellKept = iind == signalArray.Length - 1;

                        // Negative owner shorts are shifted up by 0xFFFE, so -2 becomes 65532 and
                        // -1 becomes 65533; non-negative values pass through unchanged.
                        int ownerValue = ownerArray[iind] >= 0 ? ownerArray[iind] : ownerArray[iind] + 0xFFFE;
                        DataPoint newDataPoint = new DataPoint()
                        {
                            result = values[iind],
                            bestServer = ownerValue
                        };

                        _DataPoints.Add(newDataPoint);
                    }
                }
            }

            if (isTopoStudy)
            {
                // For range studies, a last raw cell holding -32768 is replaced with its
                // neighbour's value and owner. This only applies when the query clip kept that
                // cell, in which case it is the last entry of _DataPoints.
                if (lastCellKept && signalArray.Length > 1 && signalArray[signalArray.Length - 1] == -32768) //special case for topo data
                {
                    // The replacement is decoded from the second-to-last raw cell, whether or not
                    // the clip kept that cell.
                    values[signalArray.Length - 1] = codec.decode(signalArray[signalArray.Length - 2]);
                    _DataPoints[_DataPoints.Count - 1].result = values[signalArray.Length - 1];
                    // The owner comes from the same neighbour, with the same negative shift as in
                    // the main loop.
                    int ownerValue = ownerArray[ownerArray.Length - 2] >= 0 ? ownerArray[ownerArray.Length - 2] : ownerArray[ownerArray.Length - 2] + 0xFFFE;
                    _DataPoints[_DataPoints.Count - 1].bestServer = ownerValue;
                }
            }
        }

        /// <summary>
        /// Used to convert units, from meters to feet or km to miles, depending on system.
        /// </summary>
        /// <param name="squareAreaInKMorM">The given area, which may not be modified depending on
        /// the system and magnitude of the given area.</param>
        /// <returns>area based on the Measurement System, possibly converting units</returns>
        private double ConvertSquareArea(double squareAreaInKMorM)
        {
            // Any system other than ENGLISH returns the input unchanged. For English units the
            // factor follows the same break as the labels: 0.386102 for km^2, so 10 km^2 gives
            // 3.86102 mi^2, and 10.7639 for m^2, so 100 m^2 gives 1076.39 ft^2.
            double convertSquareArea = squareAreaInKMorM;
            //if we want Imperial system, we need to convert...
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                //period of fence between metric and imperial
                if (this._GridSpacingOrig >= METER_BREAK_GRID_SPACING)
                {
                    //convert area to miles
                    convertSquareArea = squareAreaInKMorM * 0.386102;
                }
                else
                {
                    convertSquareArea = squareAreaInKMorM * 10.7639;
                }

            }
            return convertSquareArea;
        }
        /// <summary>
        /// Creates a set of statistics for a Range study type based on the thresholds.  If calculations
        /// are desired on a discrete study type, CalculateStatsDiscrete should be used instead.
        /// Calculates the number of grid points and resulting area for certain thresholds and gives the
        /// percentage of the total area.
        /// </summary>
        /// <param name="thresholds">The range of values over which to look for grid points whose
        /// value falls between thresholds</param>
        /// <param name="areaForTotal">the total area with signal for this region</param>
        /// <returns>The created report of grid points and areas</returns>
        protected override string CalculateStatsRange(List<double> thresholds, double areaForTotal)
        {
            // Builds a fixed-width text table with invariant-culture numbers, so the output does
            // not change with the locale.
            string areaStats = "Area Percentage Results";
            areaStats += "\r\nThreshold Ranges" + "Percent".PadLeft(19) + "Area".PadLeft(11);
            areaStats += "\r\n---------------------------------------------------";
            // Each data point stands for one cell of _GridSpacing squared. NaN results fail every
            // comparison below, so they fall into no band.
            double pxArea = Math.Pow((double)_GridSpacing, 2);
            bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            String unitStrKM = isMetric ? " km^2" : " mi^2";
            String unitStrM = isMetric ? " m^2" : " ft^2";
            //should be >= otherwise area starts to break down in small areas
            String postfixStr = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? unitStrKM : unitStrM;
            // Kilometre-scale areas print with three decimals and a pad of 9, metre-scale areas
            // with one decimal and a pad of 10.
            String formatType = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? "F3" : "F1";
            int padAmt = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? 9 : 10;

            // Row 0 counts values at or above thresholds[0], and row i counts values in
            // [thresholds[i], thresholds[i-1]). An extra row at i == Count counts values below the
            // last edge, and it appears only when there are at least two thresholds. With edges
            // -70, -80, -90 the rows are >= -70, -80 to -70, -90 to -80 and < -90. With one edge
            // only the >= row is written, and an empty list gives the header alone.
            for (int i = 0; i < thresholds.Count || (i == thresholds.Count && i > 1); i++)
            {
                double numPx = 0;
                if (i == 0)
                {
                    numPx = (from p in _DataPoints
                             where p.result >= thresholds[i]
                             select p.result).Count();
                    double area = pxArea * numPx;
                    // The percentage is taken against areaForTotal from the caller, not against
                    // the sum of the bands.
                    double percentArea = area / areaForTotal * 100;
                    double convertedArea = ConvertSquareArea(area);

                    // A single edge is padded to 17 characters so its colon lines up with two-edge
                    // rows, whose 7-character edges around " < " also total 17.
                    areaStats += "\r\n >= " + thresholds[i].ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadRight(17) + " : " + percentArea.ToString("F3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(9) + "%  " + convertedArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture).PadLeft(padAmt) + postfixStr;
                }
                else if (i == thresholds.Count)
                {
                    numPx = (from p in _DataPoints
                             where p.result < thresholds[i - 1] && !Double.IsNaN(p.result)
                             select p.result).Count();
                    double area = pxArea * numPx;
                    double percentArea = area / areaForTotal * 100;
                    double convertedArea = ConvertSquareArea(area);
                    areaStats += "\r\n <  " + thresholds[i - 1].ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadRight(17) + " : " + percentArea.ToString("F3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(9) + "%  " + convertedArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture).PadLeft(padAmt) + postfixStr;

                }
                else
                {
                    numPx = (from p in _DataPoints
                             where p.result >= thresholds[i] && p.result < thresholds[i - 1]
                             select p.result).Count();
                    double area = pxArea * numPx;
                    double percentArea = area / areaForTotal * 100;
                    double convertedArea = ConvertSquareArea(area);
                    areaStats += "\r\n >= " + thresholds[i].ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadRight(7) + " < " + thresholds[i - 1].ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadRight(7) + " : " + percentArea.ToString("F3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(9) + "%  " + convertedArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture).PadLeft(padAmt) + postfixStr;
                }
            }
            return areaStats;
        }
        /// <summary>
        /// Creates a set of statistics for a Discrete study type based on the thresholds.  If calculations
        /// are desired on a range study type, CalculateStatsRange should be used instead.
        /// Calculates the percentage of region covered for each discrete value in the study
        /// </summary>
        /// <param name="thresholds">A set of all values in the study</param>
        /// <param name="areaForTotal">the total area with signal for this region</param>
        /// <param name="codec">The means to convert the study value for display</param>
        /// <returns>The created report with the discrete values, their percent and area</returns>
        protected override string CalculateStatsDiscrete(List<double> thresholds, double areaForTotal, CodecBaseString codec)
        {
            // Each point again counts as one cell of _GridSpacing squared.
            double pxArea = Math.Pow((double)_GridSpacing, 2);
            CodecStringDiscrete stringCodec = codec as CodecStringDiscrete;

            // The label width is the longest codec label, so the rows line up. For a non-string
            // codec the width stays 0 and raw threshold values are printed instead.
            int padValueLength = 0;
            if (stringCodec != null)
            {
                foreach (string val in stringCodec.Values)
                {
                    if (val.Length > padValueLength)
                    {
                        padValueLength = val.Length;
                    }
                }
            }

            AreaStudyDefs defs = AreaStudyDefs.getInstance();
            AreaStudyDef def = defs[_Kmap];
            if (def == null)
            {
                throw new Exception("Unable to find the requested study: " + _Kmap);
            }
            // For these two property values, points are counted by owner index rather than by
            // decoded value.
            bool isMLSStudy = def.Properties.Equals("MLS1") || def.Properties.Equals("MLS2");

            bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            String unitStrKM = isMetric ? " km^2" : " mi^2";
            String unitStrM = isMetric ? " m^2" : " ft^2";
            //should be >= otherwise area starts to break down in small areas
            String postfixStr = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? unitStrKM : unitStrM;
            String formatType = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? "F3" : "F1";
            int padAmt = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? 9 : 10;

            string areaStats = "Values".PadRight(padValueLength + 4) + "   Percent".PadLeft(10) + "      Coverage Area (" + postfixStr.Trim() + ")";
            areaStats += "\r\n---------------------------------------------------";

            for (int i = 0; i < thresholds.Count; i++)
            {
                // Label i comes from position i of the codec values, so the thresholds must follow
                // the codec's order. Without a string codec the value prints as a whole number.
                string dictString = stringCodec != null ? stringCodec.Values[i].PadRight(padValueLength) : thresholds[i].ToString("F0", System.Globalization.CultureInfo.InvariantCulture);

                // Matching uses exact double equality, so only points whose value or owner equals
                // the threshold exactly are counted.
                double numPx = isMLSStudy ? (from p in _DataPoints where p.bestServer == thresholds[i] select p.result).Count() : (from p in _DataPoints where p.result == thresholds[i] select p.result).Count();
                double area = pxArea * numPx;
                double percentArea = area / areaForTotal * 100;
                double convertedArea = ConvertSquareArea(area);

                areaStats += "\r\n" + dictString + " : " + percentArea.ToString("F3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(padAmt) + "%   " + convertedArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture).PadLeft(padAmt) + postfixStr;

            }
            return areaStats;
        }
        /// <summary>
        /// Creates a set of results for a Range study type based on the percentage
        /// of area covered and the average signal behind the point for each
        /// transmitter.
        /// </summary>
        /// <returns>The created report with the Server ID, Percent Area,
        /// and name of the average value</returns>
        protected override List<ResultData> CalculateSpecialData()
        {
            // Transmitters are matched to owners by position through curTx: the first transmitter
            // in _Transmitters is owner 1, the second owner 2, and so on.
            List<ResultData> resultString = new List<ResultData>();
            int curTx = 1;
            //find the total area
            double pxArea = Math.Pow((double)_GridSpacing, 2);
            // The total includes every kept cell, NaN values too, while the per-server counts
            // below skip NaN, so server percentages can sum to less than 100. With no data points
            // the total is 0 and each percentage becomes NaN.
            double numPx = (double)_DataPoints.Count;
            double totalArea = pxArea * numPx;

            //now that we have that, we can find the percent area
            AreaStudyDefs defs = AreaStudyDefs.getInstance();
            AreaStudyDef def = defs[_Kmap];
            if (def == null)
            {
                throw new Exception("Unable to find the requested study: " + _Kmap);
            }
            // For discrete studies, codec keys and labels are zipped into pairs so that an average
            // can be mapped back to the nearest label.
            bool isDiscreteDataType = def.isDiscreteDataType();
            List<KeyValuePair<double, string>> discreteCodec = new List<KeyValuePair<double, string>>();
            if (isDiscreteDataType)
            {
                CodecStringDiscrete codec = def.CodecString as CodecStringDiscrete;
                discreteCodec = codec.Keys.Zip(codec.Values, (first, second) => new KeyValuePair<double, string>(first, second)).ToList();
            }

            foreach (Transmitter t in _Transmitters)
            {
                //caclulate area and percent area
                int numPx2 = (from p in _DataPoints where p.bestServer == (curTx) && !Double.IsNaN(p.result) select p.result).Count();
                double numPx2double = (double)numPx2;
                double area = pxArea * numPx2double;
                double percentArea = area / totalArea * 100;

                //calc the average value;
                double average = 0;
                // The mean is computed only for servers with at least one valid point; the others
                // keep 0.
                if (numPx2double != 0)
                {
                    // The filter already fixes one server, so the grouping yields at most one
                    // group, and the mean is taken over that group.
                    var groupResults = from dataPt in _DataPoints
                                       where dataPt.bestServer == curTx && !Double.IsNaN(dataPt.result)
                                       group dataPt by dataPt.bestServer into g
                                       select new
                                           {
                                               bestServer = g.Key,
                                               Avg = g.Average(dataPt => dataPt.result),
                                           };

                    // groupResults is a deferred query, so it is evaluated twice here, once by
                    // ToList and once by ElementAt.
                    average = groupResults.ToList().Count > 0 ? groupResults.ElementAt(0).Avg : 0;

                }

                //translate into a string type
                string sAvg = area != 0 ? average.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) : "----";
                // A server with no area shows "----"; otherwise the mean prints with one decimal,
                // or becomes a codec label for discrete studies.
                string sAvgDict = "";
                if (isDiscreteDataType && sAvg != "----")
                {
                    // Picks the codec label whose key is closest to the mean. OrderBy is stable,
                    // so on a tie the earlier key wins: keys 1, 2 and 3 with a mean of 2.5 give
                    // differences 1.5, 0.5 and 0.5, and the label of key 2 is chosen.
                    sAvgDict = discreteCodec.Select(n => new { key = n, difference = Math.Abs(n.Key - average) })
                                              .OrderBy(p => p.difference)
                                              .First()
                                              .key.Value;
                }
                else
                {
                    sAvgDict = sAvg;
                }
                // Area is stored in the same square units as pxArea, unconverted; the reports
                // convert it when printing.
                ResultDataArea newGuy = new ResultDataArea()
                {
                    ServerID = t.TxName,
                    Area = numPx2double * pxArea,
                    AreaPercent = percentArea,
                    AverageValue = sAvgDict
                };
                resultString.Add(newGuy);

                curTx++;
            }
            return resultString;
        }
        public override List<string> ToStringList()
        {
            // Appends to the base header lines. Each added entry carries its own leading line
            // breaks.
            List<string> header = base.ToStringList();

            bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            String unitStrKM = isMetric ? " km^2" : " mi^2";
            String unitStrM = isMetric ? " m^2" : " ft^2";
            //should be >= otherwise area starts to break down in small areas
            String postfixStr = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? unitStrKM : unitStrM;
            String formatType = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? "F3" : "F1";

            header.Add("\r\n    Minimum value:" + _StudyResult.AreaCoverageData.MinValue.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(8));
            header.Add("\r\n    Maximum value:" + _StudyResult.AreaCoverageData.MaxValue.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(8));
            header.Add("\r\n    All areas based on study grid cell counts in query area");

            // In metric mode the stored areas print as they are; otherwise the total and valid
            // areas go through ConvertSquareArea. The percentage is a ratio and is never
            // converted.
            if (isMetric)
            {
                header.Add("\r\n    Total query area: " + _StudyResult.AreaCoverageData.TotalArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                header.Add("\r\n    Total valid signal area: " + _StudyResult.AreaCoverageData.ValidArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                header.Add("\r\n    Percent valid area: " + _StudyResult.AreaCoverageData.PercentValidArea.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "% of total query area");
            }
            else
            {
                double area = ConvertSquareArea(_StudyResult.AreaCoverageData.TotalArea);
                header.Add("\r\n    Total query area: " + area.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                area = ConvertSquareArea(_StudyResult.AreaCoverageData.ValidArea);
                header.Add("\r\n    Total valid signal area: " + area.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                area = _StudyResult.AreaCoverageData.PercentValidArea;
                header.Add("\r\n    Percent valid area: " + area.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "% of total query area");
            }
            // Thresholds holds the pre-built statistics table as a single string.
            header.Add("\r\n\r\n" + _StudyResult.Thresholds);

            // Each optional block is preceded by blank lines and skipped when it is empty.
            if (_StudyResult.DistributionCDF.Count > 0)
            {
                header.Add("\r\n\r\n");
                header.Add("\r\n\r\n");
                foreach (string text in _StudyResult.DistributionCDF)
                {
                    header.Add(text);
                }
            }

            header.Add("\r\n\r\n");

            if (_StudyResult.ClutterText.Count > 0)
            {
                header.Add("\r\n\r\n");
                header.Add("\r\n\r\n");
                foreach (string text in _StudyResult.ClutterText)
                {
                    header.Add(text);
                }
            }
            if (_StudyResult.TerrainText.Count > 0)
            {
                header.Add("\r\n\r\n");
                header.Add("\r\n\r\n");
                foreach (string text in _StudyResult.TerrainText)
                {
                    header.Add(text);
                }
            }
            header.Add("\r\n\r\n");

            // The units label printed after each average is the first entry of the definition's
            // Units.
            AreaStudyDef def = GetAreaStudyDef();
            foreach (ResultDataArea serverResult in _StudyResult.ResultData)
            {
                StringBuilder curResult = new StringBuilder("\r\n   Server ID: " + serverResult.ServerID.PadRight(12));
                // Server areas always print with three decimals, unlike the totals, which follow
                // formatType.
                string areaStr = serverResult.Area.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
                if (!isMetric)
                {
                    double area = ConvertSquareArea(serverResult.Area);
                    areaStr = area.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
                }
                curResult.Append("Area:" + areaStr.PadLeft(12) + postfixStr);

                string percentAreaStr = serverResult.AreaPercent.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                curResult.Append(percentAreaStr.PadLeft(8) + "%");
                string value = serverResult.AverageValue;
                curResult.Append("  Ave. value: " + value.PadLeft(8) + " " + def.Units[0]);
                header.Add(curResult.ToString());
            }

            return header;
        }

        /// <summary>
        /// Provides a breakdown of the area statistics on Servers
        /// </summary>
        /// <returns>A List of the results as a table (list of List of String).</returns>
        public override List<List<string>> ToTableList()
        {
            // Builds the report as rows of cells: a title row, a summary row, the thresholds
            // table, the optional CDF, clutter and terrain blocks, and finally the per-server
            // rows.
            List<List<string>> result = new List<List<string>>();
            // When the base table has no first row, the base result is returned instead, which
            // calls the base a second time.
            if (base.ToTableList()[0] == null)
            {
                return base.ToTableList();
            }
            AreaStudyDef def = GetAreaStudyDef();
            List<string> row = new List<string>();
            row.Add(def.Label);
            result.Add(row);
            row = new List<string>();
            row.Add("Base Area Study Information");
            row.Add("Description:Data");
            row.Add("Minimum value:" + _StudyResult.AreaCoverageData.MinValue.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(8));
            row.Add("Maximum value:" + _StudyResult.AreaCoverageData.MaxValue.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(8));
            row.Add("All areas based on study grid cell counts in query area: ");

            bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            String unitStrKM = isMetric ? " km^2" : " mi^2";
            String unitStrM = isMetric ? " m^2" : " ft^2";
            //should be >= otherwise area starts to break down in small areas
            String postfixStr = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? unitStrKM : unitStrM;
            String formatType = _GridSpacingOrig >= METER_BREAK_GRID_SPACING ? "F3" : "F1";

            if (isMetric)
            {
                row.Add("Total query area: " + _StudyResult.AreaCoverageData.TotalArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                row.Add("Total valid signal area: " + _StudyResult.AreaCoverageData.ValidArea.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                row.Add("Percent valid area: " + _StudyResult.AreaCoverageData.PercentValidArea.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "% of total query area");
            }
            else
            {
                double area = ConvertSquareArea(_StudyResult.AreaCoverageData.TotalArea);
                row.Add("Total query area: " + area.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                area = ConvertSquareArea(_StudyResult.AreaCoverageData.ValidArea);
                row.Add("Total valid signal area: " + area.ToString(formatType, System.Globalization.CultureInfo.InvariantCulture) + postfixStr);
                area = _StudyResult.AreaCoverageData.PercentValidArea;
                row.Add("Percent valid area: " + area.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "% of total query area");
            }
            result.Add(row);
            row = new List<string>();

            // The text table is split on CRLF, leftover bare newlines are removed and dashed
            // separator lines are dropped. The second kept line is split on runs of two spaces and
            // rejoined with colons; for the range header this yields "Threshold Ranges:Percent:
            // Area", with the odd leftover space staying on the last piece. Later lines turn "%  "
            // into "%:" so that percent and area become separate cells.
            string[] lines = _StudyResult.Thresholds.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            int count = 0;
            foreach (string line in lines)
            {
                string writeString = line.Replace("\n", "");
                writeString = writeString.Trim();
                if (!writeString.Contains("-------------------"))
                {
                    if (count == 1)
                    {
                        string[] fields = writeString.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                        writeString = "";
                        for (int i = 0; i < fields.Length; i++)
                        {
                            writeString += fields[i];
                            if (i < fields.Length - 1)
                            {
                                writeString += ":";
                            }
                        }
                    }
                    else if (count > 1)
                    {
                        writeString = writeString.Replace("%  ", "%:");
                    }
                    row.Add(writeString);
                    count++;
                }
            }
            result.Add(row);
            // CDF lines strip CRLF rather than bare newlines and follow the same separator and
            // second-line rules, without the percent split.
            if (_StudyResult.DistributionCDF.Count > 0)
            {
                row = new List<string>();
                count = 0;
                foreach (string line in _StudyResult.DistributionCDF)
                {
                    string writeString = line.Replace("\r\n", "");
                    writeString = writeString.Trim();
                    if (!writeString.Contains("-------------------"))
                    {
                        if (count == 1)
                        {
                            string[] fields = writeString.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                            writeString = "";
                            for (int i = 0; i < fields.Length; i++)
                            {
                                writeString += fields[i];
                                if (i < fields.Length - 1)
                                {
                                    writeString += ":";
                                }
                            }
                        }
                        row.Add(writeString);
                        count++;
                    }
                }
                result.Add(row);
            }
            // Clutter and terrain blocks keep every line, dashed ones included, and only their
            // second line is split into colon cells.
            if (_StudyResult.ClutterText.Count > 0)
            {
                row = new List<string>();
                count = 0;
                foreach (string line in _StudyResult.ClutterText)
                {
                    string writeString = line.Replace("\r\n", "");
                    writeString = writeString.Trim();
                    if (count == 1)
                    {
                        string[] fields = writeString.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                        writeString = "";
                        for (int i = 0; i < fields.Length; i++)
                        {
                            writeString += fields[i];
                            if (i < fields.Length - 1)
                            {
                                writeString += ":";
                            }
                        }
                    }
                    row.Add(writeString);
                    count++;
                }
                result.Add(row);
            }
            if (_StudyResult.TerrainText.Count > 0)
            {
                row = new List<string>();
                count = 0;
                foreach (string line in _StudyResult.TerrainText)
                {
                    string writeString = line.Replace("\r\n", "");
                    writeString = writeString.Trim();
                    if (count == 1)
                    {
                        string[] fields = writeString.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                        writeString = "";
                        for (int i = 0; i < fields.Length; i++)
                        {
                            writeString += fields[i];
                            if (i < fields.Length - 1)
                            {
                                writeString += ":";
                            }
                        }
                    }
                    row.Add(writeString);
                    count++;
                }
                result.Add(row);
            }

            row = new List<string>();
            // Per-server rows are colon-joined in the order given by the header cell. Areas are
            // converted for English units but carry no unit label.
            if (_StudyResult.ResultData.Count > 0)
            {
                string special = "Result Data";
                row.Add(special);
                special = "Server ID:Area:Area Percent:Ave. value";
                row.Add(special);
                foreach (ResultDataArea serverResult in _StudyResult.ResultData)
                {
                    string areaStr = serverResult.Area.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
                    if (!isMetric)
                    {
                        double area = ConvertSquareArea(serverResult.Area);
                        areaStr = area.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    string AreaPercent = serverResult.AreaPercent.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "%";
                    string av = serverResult.AverageValue;

                    row.Add(serverResult.ServerID + ":" + areaStr + ":" + AreaPercent + ":" + av);
                }
                result.Add(row);
            }
            return result;
        }
        /// <summary>
        /// Plain degree and radian conversions used by GetDistanceAndBearing.
        /// </summary>
        public static double ToRad(double deg)
        {
            return deg * Math.PI / 180.0;
        }
        public static double ToDeg(double rad)
        {
            return rad * 180.0 / Math.PI;
        }
        /// <summary>
        /// Takes longitude before latitude for each point. Returns the great-circle distance by the
        /// haversine formula and the initial bearing from the first point to the second, in degrees
        /// clockwise from north, in the range [0, 360).
        /// </summary>
        public static void GetDistanceAndBearing(double dlon1, double dlat1, double dlon2, double dlat2, out double distance, out double bearing)
        {
            // Convert degree to radian
            double lat1 = ToRad(dlat1);
            double lat2 = ToRad(dlat2);
            // Both longitudes are negated, so dLong = lon1 - lon2 equals the eastward difference
            // dlon2 - dlon1 in radians; going from (0,0) to longitude 1, latitude 0 gives about
            // +0.01745.
            double lon1 = -ToRad(dlon1);
            double lon2 = -ToRad(dlon2);

            double dLong = lon1 - lon2;
            double dLat = lat1 - lat2;

            // aHarv is the haversine of the central angle, and cHarv recovers the angle itself
            // through atan2 of the two square roots.
            double aHarv = Math.Sin(dLat / 2.0) * Math.Sin(dLat / 2.0) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLong / 2) * Math.Sin(dLong / 2);
            double cHarv = 2 * Math.Atan2(Math.Sqrt(aHarv), Math.Sqrt(1.0 - aHarv));
            // The distance is the angle times 6369.6083, so its unit is whatever unit that radius
            // uses.
            distance = cHarv * 6369.6083;
            double y = Math.Sin(dLong) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLong);
            // In the eastward example y is positive and x is 0, so theta is pi/2 and the bearing
            // is 90.
            double theta = Math.Atan2(y, x);
            // Adding 360 before the modulo moves atan2's range of -180 to 180 degrees into [0,
            // 360).
            bearing = (ToDeg(theta) + 360) % 360;
        }
    }
}
