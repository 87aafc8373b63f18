using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO.Compression;

using allatia.terrain;
using ALLATIA.Geo.Coords;
using ALLATIA.Geo.LatLng;
using ALLATIA.Geo;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// A Terrain class with Terrain roughness index calculation
    /// </summary>
    public class Terrain : DB
    {
        /// <summary>
        /// A grid selection class representing a rectangular area
        /// </summary>
        private class GridData
        {
            /// <summary>
            /// ref Latitude
            /// </summary>
            public double RefLatitude;

            /// <summary>
            /// ref Longitude
            /// </summary>
            public double RefLongitude;

            /// <summary>
            /// num points between center and west or east of grid.
            /// </summary>
            public int nx2_;

            /// <summary>
            /// num points between center and north or south of grid.
            /// </summary>
            public int ny2_;

            /// <summary>
            /// point spacing
            /// </summary>
            public double GridSpacing;

            /// <summary>
            /// Min elevation in meters
            /// </summary>
            public double MinElevInM = double.MaxValue;

            /// <summary>
            /// Max elevation in meters
            /// </summary>
            public double MaxElevInM = double.MinValue;

            /// <summary>
            /// Constructor
            /// </summary>
            public GridData()
            {
            }
        }

        /// <summary>
        /// terrain grid
        /// </summary>
        private GridData _GridData = null;

        /// <summary>
        /// data points
        /// </summary>
        protected List<double> _DataPoints = null;

        /// <summary>
        /// list of thresholds
        /// </summary>
        protected List<double> _Thresholds = null;

        /// <summary>
        /// Study Grid Info
        /// </summary>
        private StudyGridInfo _StudyGridInfo = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">terrain attribute</param>
        /// <param name="polygonFile">file name</param>
        /// <param name="colorMap">colormap</param>
        /// <param name="studyGridInfo"></param>
        /// <param name="thresholds"></param>
        public Terrain(int view, string polygonFile, ALLATIAColorMap colorMap, StudyGridInfo studyGridInfo, List<double> thresholds)
            : base(view, polygonFile, colorMap)
        {
            this._StudyGridInfo = studyGridInfo;
            this._Thresholds = thresholds;
        }

        /// <summary>
        /// Initialize the terrain grid
        /// </summary>
        /// <param name="pointSpacing">point spacing</param>
        private bool InitializeTerrainGrid(double pointSpacing)
        {
            double refLatitude = 0.0;
            double refLongitude = 0.0;
            double gridSpacing = 0.0;
            int nx2 = 0;
            int ny2 = 0;

            if (_StudyGridInfo.AutoGrid)
            {
                MessageBox.Show("Terrain query can not be run if the study grid is set to 'Auto Grid'.", "Terrain Query Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            refLatitude = (double)_StudyGridInfo.Latitude;
            refLongitude = (double)_StudyGridInfo.Longitude;
            gridSpacing = pointSpacing;
            // Width and Height are divided by the point spacing and halved to give the points on
            // each side of the centre. Width 10 with spacing 0.5 gives nx2 = 10, so the grid has
            // 21 columns.
            nx2 = (int)Math.Round((_StudyGridInfo.Width / gridSpacing) / 2);
            ny2 = (int)Math.Round((_StudyGridInfo.Height / gridSpacing) / 2);

            // One grid for all bins
            _GridData = new GridData
            {
                RefLatitude = refLatitude,
                RefLongitude = refLongitude,
                GridSpacing = gridSpacing,
                nx2_ = nx2,
                ny2_ = ny2,
            };

            return true;
        }

        /// <summary>
        /// Calculate specialized TRI, normalized to a 1x1 km grid by quotient
        /// </summary>
        /// <param name="tris">list of TRIs</param>
        /// <returns>List of SPECIAL TRIs</returns>
        private List<double> CalcSpecialTRI(List<double> tris)
        {
            // New results
            List<double> aTRISpecs = new List<double>();

            // Take corner distances into account
            // Use pythagorean theorem to get distance between opposite corners
            double CornerDist = Math.Pow(_GridSpacingOrig, 2) + Math.Pow(_GridSpacingOrig, 2);
            CornerDist = Math.Sqrt(CornerDist);

            // Divide by num distances measure (8: 4 edge and 4 corners)
            double DistQuotient = ((_GridSpacingOrig * 4) + (CornerDist * 4)) / 8;

            foreach (double tri in tris)
            {
                // Divide the TRI of each point by the quotient calculated above
                double dTRIdownsize = (double)tri;
                // Divide by furthest corner distance
                double dRevisedTRI = dTRIdownsize / DistQuotient;
                aTRISpecs.Add(dRevisedTRI);
            }

            return aTRISpecs;
        }

        /// <summary>
        /// get Terrain slope
        /// </summary>
        /// <returns>Terrain slope</returns>
        private List<double> CalcSlopes()
        {
            List<double> aSlopes = new List<double>();

            // _DataPoints is stored row by row from south to north, each row running west to east,
            // so the point at (iy, ix) is at iy·numX + ix. This must match the loop order in
            // ReadPoints.
            int numX = _GridData.nx2_ * 2 + 1;

            for (int iy = 0; iy <= _GridData.ny2_ * 2; iy++)
            {
                for (int ix = 0; ix <= _GridData.nx2_ * 2; ix++)
                {
                    double dAlt = 0;
                    double dAlt2 = 0;
                    double dSlope = 0;

                    // N/S
                    int iy1 = iy - 1;
                    int iy2 = iy + 1;

                    if ((iy1 >= 0) && (iy2 <= _GridData.ny2_ * 2))
                    {
                        dAlt = _DataPoints[iy1 * numX + ix];
                        dAlt2 = _DataPoints[iy2 * numX + ix];
                        // This is a central difference across two steps. Spacing is in km, so
                        // ×1000 gives metres. A 10 m rise over a 0.5 km spacing gives 10 / 1000 =
                        // 0.01. Edge points add no slope in the direction they cannot span. A
                        // slope with a NaN neighbour is left out of the list.
                        dSlope = Math.Abs(dAlt2 - dAlt) / ((_GridSpacingOrig * 1000) * 2);
                        if (!double.IsNaN(dSlope))
                            aSlopes.Add(dSlope);
                    }

                    // E/W
                    int ix1 = ix - 1;
                    int ix2 = ix + 1;

                    if ((ix1 >= 0) && ix2 <= _GridData.nx2_ * 2)
                    {
                        dAlt = _DataPoints[iy * numX + ix1];
                        dAlt2 = _DataPoints[iy * numX + ix2];
                        dSlope = Math.Abs(dAlt2 - dAlt) / ((_GridSpacingOrig * 1000) * 2);
                        if (!double.IsNaN(dSlope))
                            aSlopes.Add(dSlope);
                    }

                }   // next iX1
            }   // Next iY1

            return aSlopes;
        }

        /// <summary>
        /// get Terrain Roughness Index
        /// </summary>
        /// <returns>List of TerrainRoughnessIndex</returns>
        private List<double> CalcTRI()
        {
            List<double> aTRIs = new List<double>();

            int numX = _GridData.nx2_ * 2 + 1;

            for (int iy = 0; iy <= _GridData.ny2_ * 2; iy++)
            {
                for (int ix = 0; ix <= _GridData.nx2_ * 2; ix++)
                {
                    // Get center terrain
                    int iValidPixel = 0;
                    double dTRI = 0;
                    double dTRItotal = 0;
                    double dTerrainCtr = _DataPoints[iy * numX + ix];

                    // Cannot calculate terrain index when center grid is not defined
                    if (double.IsNaN(dTerrainCtr))
                    {
                        aTRIs.Add(0);
                        continue;
                    }

                    // With j and i both running from -1 up to but not including 1, only the west,
                    // south and south-west neighbours are visited.
                    for (int j = -1; j < 1; j++)
                    {
                        for (int i = -1; i < 1; i++)
                        {
                            // Skip center grid
                            if (j == 0 && i == 0)
                                continue;

                            int newY = iy + j;
                            int newX = ix + i;

                            // Sets in- and out-of-bounds parameters for the TRI/slope calculations
                            if ((newY >= 0) && (newX >= 0) && (newY <= _GridData.ny2_ * 2) && (newX <= _GridData.nx2_ * 2))
                            {
                                // Get adjacent terrain
                                double dTerrainAdj = _DataPoints[newY * numX + newX];

                                // Skip point if it is missing terrain
                                if (!double.IsNaN(dTerrainAdj))
                                {
                                    // Calculate surrounding terrain
                                    double difference = dTerrainCtr - dTerrainAdj;
                                    dTRItotal += Math.Pow(difference, 2);
                                    iValidPixel += 1;
                                }   // dValidTerrain
                            }   // outofbounds
                        }   // next iY2
                    }   // next iX2

                    // The terrain roughness index is the sum of the squared values
                    double tri = iValidPixel > 0 ? dTRItotal / iValidPixel : 0;

                    // Calculate terrain roughness index
                    dTRI = Math.Sqrt(tri);
                    aTRIs.Add(dTRI);
                }   // Next iX1
            }   // Next iY1

            return aTRIs;
        }

        /// <summary>
        /// get Terrain Slope standard deviation
        /// </summary>
        /// <param name="values">list of values</param>
        /// <returns>Terrain Slope standard deviation</returns>
        private double CalcStdDev(List<double> values)
        {
            double ret = 0.0;

            // Get the Average
            double dataAvg = values.Average();

            // each points' (value-avg)^2
            List<double> algDevs = new List<double>();
            foreach (double val in values)
            {
                double algDev = Math.Pow(val - dataAvg, 2);
                algDevs.Add(algDev);
            }

            // Compute the Average of those
            double avgAlgDev = algDevs.Average();

            // sqrt to get the STD Dev
            ret = Math.Sqrt(avgAlgDev);
            return ret;
        }

        /// <summary>
        /// Read points of the area
        /// </summary>
        /// <param name="ellipseCenterLng"></param>
        /// <param name="ellipseCenterLat"></param>
        /// <param name="a2"></param>
        /// <param name="b2"></param>
        /// <param name="bna">a polygon boundary</param>
        protected override void ReadPoints(double ellipseCenterLng, double ellipseCenterLat, double a2, double b2, ServiceBoundaryFile bna)
        {
            // A new list is assigned right after, so the old list's contents are cleared first.
            // Any earlier holder of that reference, such as a previous TerrainData, is emptied
            // too.
            if (_DataPoints != null)
                _DataPoints.Clear();

            _DataPoints = new List<double>();

            _GridSpacing = _GridSpacingOrig = (float)_StudyGridInfo.PointSpacing;

            // Set default gridSpacing if input is empty
            if (_GridSpacing < 0.001)
            {
                _GridSpacing = _GridSpacingOrig * 1000;
            }

            // determine this from the grid
            double dPointDistance = _GridSpacingOrig;

            // Initialize Terrain grid
            bool ret = InitializeTerrainGrid(dPointDistance);
            if (ret == false || _GridData == null)
                return;

            // loop through grid
            TerrainDBType dbType = new TerrainDBType();
            double dLat = 0.0;
            double dLong = 0.0;
            double dHeight = 0.0;
            for (int iLat = -_GridData.ny2_; iLat <= _GridData.ny2_; iLat++)
            {
                // 111.18 km is one degree of latitude here. Longitude steps are widened by
                // 1/cos(latitude), with 57.2957… converting degrees to radians, so the spacing in
                // km stays even across each row.
                dLat = _GridData.RefLatitude + (double)iLat * _GridSpacingOrig / BnaLength.KM_PER_DEGREE;
                for (int iLong = -_GridData.nx2_; iLong <= _GridData.nx2_; iLong++)
                {
                    dLong = _GridData.RefLongitude + (double)iLong * _GridSpacingOrig / (BnaLength.KM_PER_DEGREE * Math.Cos((double)dLat / 57.29577951308232));
                    Singleton.GetElevation(dLat, dLong, ref dHeight, ref dbType);

                    // Clipping applies only when a polygon file name is set. When bna is given it
                    // takes precedence. Otherwise a file name containing "Ellipse" selects the
                    // ellipse test, where a2 and b2 scale the squared degree offsets and any value
                    // above 1 lies outside.
                    if (_PolygonFile.Length > 0)
                    {
                        LatLongPt curPt = new LatLongPt(dLat, dLong);
                        if (null != bna && !bna.PointIsIn(curPt))
                        {
                            dHeight = double.NaN;
                        }
                        else if (_PolygonFile.Contains("Ellipse"))
                        {
                            double dbX = Math.Pow(dLong - ellipseCenterLng, 2);
                            double dbY = Math.Pow(dLat - ellipseCenterLat, 2);
                            if (a2 * dbX + b2 * dbY > 1)
                                dHeight = double.NaN;
                        }
                    }
                    _DataPoints.Add(dHeight);
                }
            }

            // If every point is NaN, for example when the whole grid falls outside the boundary,
            // both are set to 0.
            _GridData.MinElevInM = _DataPoints.Where(p => !double.IsNaN(p)).DefaultIfEmpty(0).Min();
            _GridData.MaxElevInM = _DataPoints.Where(p => !double.IsNaN(p)).DefaultIfEmpty(0).Max();

            // Get List of normalized vertical and horizontal slope values for each point 
            List<double> slopes = CalcSlopes();
            if (slopes.Count == 0)
                slopes.Add(0);

            // The roughness figure reported is the mean slope, the same value as avgSlope, and not
            // the CalcTRI or CalcSpecialTRI output.
            double avgTRI = slopes.Average();

            // The Average slope (this is effectively equal to the avgTRI, but using a more standard definition of slope)
            double avgSlope = slopes.Average();

            // Calculate Slope Std Deviation
            double stdDevSlope = CalcStdDev(slopes);

            CalculateStatsRange(avgTRI, avgSlope, stdDevSlope);

            _StudyResult.TerrainData = _DataPoints;
            _StudyResult.TerrainColorMap = this._ColorMap;
            _StudyResult.TerrainText = _ResultText;
            // This flags whether areas are in km² or, for sub-0.001 spacing, in the scaled small
            // unit.
            _StudyResult.AreaInKM = (this._GridSpacingOrig >= 0.001);
        }


        protected string CalculateStatsRange(double avgTRI, double avgSlope, double stdDevSlope)
        {
            _ResultText.Clear();
            // Calculate the area of two adjacent points.
            double onePointArea = Math.Pow(_GridSpacing, 2);
            // Total area counts every grid point, including NaN points outside the boundary. The
            // band percentages below are therefore shares of the whole rectangle, not of the valid
            // area.
            double numAllPoints = _DataPoints.Count;
            double totalArea = onePointArea * numAllPoints;

            double numValidPointes = _DataPoints.Count(p => !double.IsNaN(p));

            double validAreaPercent = (numValidPointes / numAllPoints) * 100;

            // The total area of valid points, which have data. Therefore, this area is
            // within the polygon and also contains a height.
            double validArea = numValidPointes * onePointArea;

            // Min/Max
            double dMin = 0;
            double dMax = 0;
            if (_DataPoints.Count > 0)
            {
                dMin = _GridData.MinElevInM;
                dMax = _GridData.MaxElevInM;
            }

            // Total area inside contour
            int npoints = _DataPoints.Count;
            if (npoints > 0)
                numValidPointes = _DataPoints.Count(p => !double.IsNaN(p));

            TerrainCoverageResult coverageResult = new TerrainCoverageResult
            {
                TotalArea = totalArea,
                ValidArea = validArea,
                PercentValidArea = validAreaPercent,
                MinValue = dMin,
                MaxValue = dMax,
                RoughnessIndex = avgTRI,
                AverageSlope = avgSlope,
                StdDevSlope = stdDevSlope
            };

            _StudyResult.TerrainCoverageData = coverageResult;

            _ResultText.Add("Terrain Percentage Results");
            _ResultText.Add("\r\nThreshold Ranges" + "Percent".PadLeft(19) + "Area".PadLeft(11));
            _ResultText.Add("\r\n---------------------------------------------------");

            List<ResultData> terrainResults = new List<ResultData>();

            bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            string onePointAreaNaming = isMetric ? " km^2" : " mi^2";
            string miSqName = isMetric ? " m^2" : " ft^2";
            string SquareName = _GridSpacingOrig >= 0.001 ? onePointAreaNaming : miSqName;
            string areaFormat = _GridSpacingOrig >= 0.001 ? "F3" : "F1";
            int width = _GridSpacingOrig >= 0.001 ? 9 : 10;

            // The thresholds are in km and are taken in descending order. The first gives a "≥"
            // band, each next one spans [t[i], t[i-1]), and one more band after them holds "<" the
            // last. With one threshold only the "≥" band is produced. Comparisons with NaN are
            // false, so NaN points fall into no band.
            for (int i = 0; i < _Thresholds.Count || (i == _Thresholds.Count && i > 1); i++)
            {
                double thresholdInM = _Thresholds[Math.Min(i, _Thresholds.Count - 1)] * 1000;

                // Total data inside contour
                double numValidPointsInRange = 0;
                double areaInRange = 0;
                double areaPercentInRange = 0;
                double averageInRange = 0;

                string fromThreshInMStr = thresholdInM.ToString("F2", CultureInfo.InvariantCulture);
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                {
                    // Converts metres to feet for display only. The comparisons still use metres.
                    double tempOut = thresholdInM * 3.280839895013123;
                    fromThreshInMStr = tempOut.ToString("F2", CultureInfo.InvariantCulture);
                }

                if (i == 0)
                {
                    var gThanThresh = _DataPoints.Where(p => p >= thresholdInM);

                    numValidPointsInRange = gThanThresh.Count();
                    areaInRange = onePointArea * numValidPointsInRange;
                    areaPercentInRange = (areaInRange / totalArea) * 100;
                    averageInRange = gThanThresh.Count() > 0 ? gThanThresh.Average() : 0.0;

                    double GThanThreshSqArea = ConvertSquareArea(areaInRange);
                    _ResultText.Add("\r\n >= " + fromThreshInMStr.PadRight(17) + " : " + areaPercentInRange.ToString("F3", CultureInfo.InvariantCulture).PadLeft(9) + "%  " + GThanThreshSqArea.ToString(areaFormat, CultureInfo.InvariantCulture).PadLeft(width) + SquareName);
                }
                else if (i == _Thresholds.Count)
                {
                    var lThanPrevThresh = _DataPoints.Where(p => p < thresholdInM && !double.IsNaN(p));

                    numValidPointsInRange = lThanPrevThresh.Count();
                    areaInRange = onePointArea * numValidPointsInRange;
                    areaPercentInRange = (areaInRange / totalArea) * 100;
                    averageInRange = lThanPrevThresh.Count() > 0 ? lThanPrevThresh.Average() : 0.0;

                    double LThanPrevThreshSqArea = ConvertSquareArea(areaInRange);
                    _ResultText.Add("\r\n <  " + fromThreshInMStr.PadRight(17) + " : " + areaPercentInRange.ToString("F3", CultureInfo.InvariantCulture).PadLeft(9) + "%  " + LThanPrevThreshSqArea.ToString(areaFormat, CultureInfo.InvariantCulture).PadLeft(width) + SquareName);
                }
                else
                {
                    double toThresholdInM = _Thresholds[i - 1] * 1000;

                    string toThreshInMStr = toThresholdInM.ToString("F2", CultureInfo.InvariantCulture);
                    if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                    {
                        double tempOut = toThresholdInM * 3.280839895013123;
                        toThreshInMStr = tempOut.ToString("F2", CultureInfo.InvariantCulture);
                    }

                    var gtrLss = _DataPoints.Where(p => p >= thresholdInM && p < toThresholdInM);

                    numValidPointsInRange = gtrLss.Count();
                    areaInRange = onePointArea * numValidPointsInRange;
                    areaPercentInRange = (areaInRange / totalArea) * 100;
                    // The Where query is re-run on each Count() and Average(), so the points are
                    // enumerated three times.
                    averageInRange = gtrLss.Count() > 0 ? gtrLss.Average() : 0.0;

                    double GtrLssThreshSqArea = ConvertSquareArea(areaInRange);
                    _ResultText.Add("\r\n >= " + fromThreshInMStr.PadRight(7) + " < " + toThreshInMStr.PadRight(7) + " : " + areaPercentInRange.ToString("F3", CultureInfo.InvariantCulture).PadLeft(9) + "%  " + GtrLssThreshSqArea.ToString(areaFormat, CultureInfo.InvariantCulture).PadLeft(width) + SquareName);
                }

                ResultDataTerrain trRslt = new ResultDataTerrain
                {
                    ThresholdIndex = i,
                    Area = areaInRange,
                    AreaPercent = areaPercentInRange,
                    AverageValue = averageInRange
                };

                terrainResults.Add(trRslt);
            }

            foreach (ResultData results in terrainResults)
                _StudyResult.ResultData.Add(results);

            StringBuilder sb = new StringBuilder();

            foreach (string theString in _ResultText)
                sb.Append(theString);

            return sb.ToString();
        }

        /// <summary>
        /// Serialize the object to a list of strings
        /// </summary>
        /// <returns>list of string which represents the object</returns>
        public override List<string> ToStringList()
        {
            // If Kilometers Specified
            bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            string onePointAreaNaming = isMetric ? " km^2" : " mi^2";
            string miSqName = isMetric ? " m^2" : " ft^2";
            string SquareName = _GridSpacingOrig >= 0.001 ? onePointAreaNaming : miSqName;
            string areaFormat = _GridSpacingOrig >= 0.001 ? "F3" : "F1";
            string elevFormat = isMetric ? " m" : " ft";

            List<string> aTemp = new List<string>();

            // If Kilometers Specified
            if (isMetric == true)
            {
                aTemp.Add("\r\n    Terrain Roughness Index (TRI): " + _StudyResult.TerrainCoverageData.RoughnessIndex.ToString(areaFormat, CultureInfo.InvariantCulture));
                aTemp.Add("\r\n    Average Slope: " + _StudyResult.TerrainCoverageData.AverageSlope.ToString(areaFormat, CultureInfo.InvariantCulture));
                aTemp.Add("\r\n    Slope Standard Deviation: " + _StudyResult.TerrainCoverageData.StdDevSlope.ToString("F3", CultureInfo.InvariantCulture));
                aTemp.Add("\r\n    Total valid terrain area: " + _StudyResult.TerrainCoverageData.ValidArea.ToString(areaFormat, CultureInfo.InvariantCulture) + SquareName);
            }
            else
            {
                aTemp.Add("\r\n    Terrain Roughness Index (TRI): " + _StudyResult.TerrainCoverageData.RoughnessIndex.ToString(areaFormat, CultureInfo.InvariantCulture));
                aTemp.Add("\r\n    Average Slope: " + _StudyResult.TerrainCoverageData.AverageSlope.ToString(areaFormat, CultureInfo.InvariantCulture));
                aTemp.Add("\r\n    Slope Standard Deviation: " + _StudyResult.TerrainCoverageData.StdDevSlope.ToString("F3", CultureInfo.InvariantCulture));

                double aSqArea = ConvertSquareArea(_StudyResult.TerrainCoverageData.ValidArea);
                aTemp.Add("\r\n    Total valid terrain area: " + aSqArea.ToString(areaFormat, CultureInfo.InvariantCulture) + SquareName);
            }

            // Min and max are stored in metres and converted only for display. Elevations always
            // use the F1 format, whatever the spacing.
            double minVal = _GridData.MinElevInM, maxVal = _GridData.MaxElevInM;
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                minVal *= 3.280839895013123;
                maxVal *= 3.280839895013123;
            }

            aTemp.Add("\r\n    Minimum Elevation: " + minVal.ToString("F1", CultureInfo.InvariantCulture) + elevFormat);
            aTemp.Add("\r\n    Maximum Elevation: " + maxVal.ToString("F1", CultureInfo.InvariantCulture) + elevFormat);

            if (_StudyResult.TerrainText.Count > 0)
            {
                aTemp.Add("\r\n\r\n");
                aTemp.Add("\r\n\r\n");

                foreach (string s in _StudyResult.TerrainText)
                    aTemp.Add(s);
            }

            return aTemp;
        }

        /// <summary>
        /// Serialize the object for a table plugin.
        /// </summary>
        /// <returns></returns>
        public override List<List<string>> ToTableList()
        {
            List<List<string>> final = new List<List<string>>();
            if (this._StudyResult == null)
            {
                List<string> no_query = new List<string>();
                no_query.Add("No query has been run.");
                final.Add(no_query);
                return final;
            }
            List<string> header = new List<string>();
            header.Add("Terrain Query");
            final.Add(header);

            // If Kilometers Specified
            bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            string onePointAreaNaming = isMetric ? " km^2" : " mi^2";
            string miSqName = isMetric ? " m^2" : " ft^2";
            string SquareName = _GridSpacingOrig >= 0.001 ? onePointAreaNaming : miSqName;
            string areaFormat = _GridSpacingOrig >= 0.001 ? "F3" : "F1";

            string elevFormat = isMetric ? " m" : " ft";

            List<string> baseCated = new List<string>();

            baseCated.Add("Base Terrain Query Information");
            baseCated.Add("Description:Data");


            // If Kilometers Specified
            if (isMetric == true)
            {
                baseCated.Add("Terrain Roughness Index (TRI): " + _StudyResult.TerrainCoverageData.RoughnessIndex.ToString(areaFormat, CultureInfo.InvariantCulture));
                baseCated.Add("Average Slope: " + _StudyResult.TerrainCoverageData.AverageSlope.ToString(areaFormat, CultureInfo.InvariantCulture));
                baseCated.Add("Slope Standard Deviation: " + _StudyResult.TerrainCoverageData.StdDevSlope.ToString("F3", CultureInfo.InvariantCulture));
                baseCated.Add("Total valid terrain area: " + _StudyResult.TerrainCoverageData.ValidArea.ToString(areaFormat, CultureInfo.InvariantCulture) + SquareName);
            }
            else
            {
                baseCated.Add("Terrain Roughness Index (TRI): " + _StudyResult.TerrainCoverageData.RoughnessIndex.ToString(areaFormat, CultureInfo.InvariantCulture));
                baseCated.Add("Average Slope: " + _StudyResult.TerrainCoverageData.AverageSlope.ToString(areaFormat, CultureInfo.InvariantCulture));
                baseCated.Add("Slope Standard Deviation: " + _StudyResult.TerrainCoverageData.StdDevSlope.ToString("F3", CultureInfo.InvariantCulture));

                double aSqArea = ConvertSquareArea(_StudyResult.TerrainCoverageData.ValidArea);

                baseCated.Add("Total valid terrain area: " + aSqArea.ToString(areaFormat, CultureInfo.InvariantCulture) + SquareName);
            }

            // Min and max heights
            double minVal = _GridData.MinElevInM, maxVal = _GridData.MaxElevInM;
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                minVal *= 3.280839895013123;
                maxVal *= 3.280839895013123;
            }

            baseCated.Add("Minimum Elevation: " + minVal.ToString("F1", CultureInfo.InvariantCulture) + elevFormat);
            baseCated.Add("Maximum Elevation: " + maxVal.ToString("F1", CultureInfo.InvariantCulture) + elevFormat);

            final.Add(baseCated);

            if (_StudyResult.TerrainText.Count > 0)
            {
                List<string> ThreshRslts = new List<string>();

                int lineIndex = 0;

                foreach (string s in _StudyResult.TerrainText)
                {
                    string line = s.Replace("\r\n", "");
                    line = line.Trim();

                    if (!line.Contains("-------------------"))
                    {
                        // Line 0 is the title. Line 1, the column header, is split on double
                        // spaces and the pieces joined with ':'. Later rows turn "%  " into "%:"
                        // to form a percent and area column. This depends on the exact padding
                        // written in CalculateStatsRange.
                        if (lineIndex == 1)
                        {
                            string[] parts = line.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                            line = "";
                            for (int i = 0; i < parts.Length; i++)
                            {
                                string part = parts[i];
                                line += part;
                                if (i < parts.Length - 1)
                                {
                                    line += ":";
                                }
                            }
                        }
                        else if (lineIndex > 1)
                        {
                            line = line.Replace("%  ", "%:");
                        }

                        ThreshRslts.Add(line);
                        lineIndex++;
                    }
                }

                final.Add(ThreshRslts);
            }

            return final;
        }
    }
}
