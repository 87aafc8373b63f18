using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;


using allatia.transmitter;
using allatia.rxx;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// This is the base class for a prediction study.  Prediction studies allow a user to query the results of 
    /// a coverage prediction in various ways to build custom data sets and statistics.
    /// </summary>
    public abstract class Study
    {
        protected string _StudyFile = "";
        public const double METER_BREAK_GRID_SPACING = .001;
        protected allatia.rxx.Rxx _RxxData;
        protected List<int> _KmapsFor0 = new List<int>();
        protected int _View;
        protected int _StudyIdx;
        protected int _Kmap;
        protected StudyResult _StudyResult = new StudyResult();
        protected List<DataPoint> _DataPoints;
        protected float _GridSpacingOrig;
        protected float _GridSpacing;
        protected Transmitters _Transmitters;

        /// <summary>
        /// Base constructor for studies
        /// </summary>
        /// <param name="view">The view ID of the coverage associated with this query</param>
        /// <param name="studyIdx">The index of the study associated with this query (0, 1 or 2)</param>
        /// <param name="kMap">The KMap of the study asset type (Distribution, Dominance, etc.)</param>
        /// <param name="fileExt">Extension of the file associated with this study</param>
        /// <param name="studyFile">File path to the study file (optional)</param>
        public Study(int view, int studyIdx, int kMap, string fileExt, string studyFile = "")
        {
            _View = view;
            // The index is stored one-based, so a study index of 0 maps to file
            // "view.<view>.1.<ext>".
            _StudyIdx = studyIdx + 1;
            _Kmap = kMap;
            _StudyFile = studyFile;

            if (studyFile == "")
            {
                // The mpt studies read the rxx file, but the folder still uses the mpt extension.
                string fileName = "view." + _View + "." + _StudyIdx + "." + (fileExt == "mpt" ? "rxx" : fileExt);
                _StudyFile = ALLATIA.Util.DataPath.PrependProjectDir(fileExt + "\\" + fileName);
            }

            // These are the KMaps where a zero result is treated as no data when counting valid
            // points.
            _KmapsFor0.Add(137);
            _KmapsFor0.Add(140);
            _KmapsFor0.Add(149);
            _KmapsFor0.Add(150);
            _KmapsFor0.Add(147);
            _KmapsFor0.Add(148);
        }

        public StudyResult StudyResults
        {
            get
            {
                return _StudyResult;
            }
        }

        /// <summary>
        /// Get a list of results from the query
        /// </summary>
        /// <param name="bIncludeNaN">Whether to include null values</param>
        /// <returns></returns>
        public List<double> GetDecodedResults(bool bIncludeNaN = false)
        {
            List<double> decodedResults = new List<double>();

            if (_DataPoints == null)
                return decodedResults;

            foreach (DataPoint dataPt in _DataPoints)
            {
                // NaN marks a point without a result, and it is skipped unless the caller asks for
                // it to be included.
                if (bIncludeNaN || !double.IsNaN(dataPt.result))
                    decodedResults.Add(dataPt.result);
            }

            return decodedResults;
        }

        #region Base Calls
        /// <summary>
        /// This is the main function for running the query.  This function call assumes the query instance 
        /// has been setup and will take over to read the raw data files and process the data into what 
        /// the user is expecting as a result set based on the parameters used to construct the instance.
        /// </summary>
        /// <param name="thresholds">A list of thresholds that define range from start to finish that need to be analyzed</param>
        /// <returns></returns>
        public StudyResult RunQuery(List<double> thresholds)
        {
            // The raw file has to be read before the statistics, because reading fills the data
            // points and the grid spacing that the statistics depend on.
            PrepareData();
            return CalculateStats(thresholds, true);
        }

        public abstract void ReadRawData(string filename);

        /// <summary>
        /// Convenience method for retrieving a study definitition from the <see cref="allatia.areaStudy.AreaStudyDefs">AreaStudyDefs</see> singleton for the current study KMap.
        /// </summary>
        /// <returns></returns>
        protected allatia.areaStudy.AreaStudyDef GetAreaStudyDef()
        {
            allatia.areaStudy.AreaStudyDefs asdInst = allatia.areaStudy.AreaStudyDefs.getInstance();

            allatia.areaStudy.AreaStudyDef asd = asdInst[_Kmap];

            if (asd == null)
            {
                throw new Exception("Unable to find the requested study: " + _Kmap);
            }
            return asd;
        }

        /// <summary>
        /// Should return this study as a string format that can be sent to a file
        /// </summary>
        /// <returns></returns>
        public virtual List<string> ToStringList()
        {
            // This section is responsible for exporting this study's results as a string to a file.

            #region Failure Condition
            if (_StudyResult == null)
            {
                return new List<string>() { "No query has been run." };
            }
            #endregion

            allatia.areaStudy.AreaStudyDef asd = GetAreaStudyDef();

            return new List<string>() {
                "'" + asd.Label + "'"
            };
        }

        /// <summary>
        /// Output this study as a list of lists. This will output each line item as a separate column.
        /// </summary>
        /// <returns></returns>
        public virtual List<List<string>> ToTableList()
        {
            List<List<string>> ret = new List<List<string>>();

            if (_StudyResult == null)
            {
                // The null first row stands in place of the label row that a normal run would put
                // there.
                ret.Add(null);
                List<string> list = new List<string>();
                list.Add("No query has been run.");
                ret.Add(list);
                return ret;
            }

            allatia.areaStudy.AreaStudyDef asd = GetAreaStudyDef();

            List<string> temp = new List<string>();
            temp.Add("'" + asd.Label + "'");
            ret.Add(temp);
       
            return ret;
        }

        /// <summary>
        /// This function returns the CDF text that should be output from this study
        /// </summary>
        /// <param name="thresholds"></param>
        /// <param name="studyUnits"></param>
        /// <returns></returns>
        protected List<string> DistributionCDFOutput(List<double> thresholds, string studyUnits)
        {

            List<string> CDFLines = new List<string>();

            CDFLines.Add("Distribution Results");
            CDFLines.Add("\r\nThreshold Ranges" + "Percent".PadLeft(19));
            CDFLines.Add("\r\n---------------------------------------------------");

            // The last threshold only closes the range and gets no line of its own. If no point
            // has data, the division below gives NaN.
            for (int i = 0; i < thresholds.Count - 1; i++)
            {
                int numPixels = _DataPoints.Count;
                int numPixelsWithData = _DataPoints.Where(p => !double.IsNaN(p.result)).Count();

                // Each line is cumulative: it counts every valid point at or above this threshold,
                // not only those below the next one. With thresholds -90, -80, -70 and valid
                // results -95, -85, -75, the output is 66.667% for -90 and 33.333% for -80.
                int threshRangePixels = _DataPoints.Where(p => p.result >= thresholds[i] && !double.IsNaN(p.result)).Count();

                double threshHoldPercent = (double)threshRangePixels / numPixelsWithData;
                double threshHoldPercentAdj = threshHoldPercent * 100f;

                string thresholdDisplay = thresholds[i].ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " " + studyUnits;

                // Invariant culture keeps the decimal point fixed whatever the machine locale, so
                // the exported text reads the same everywhere.
                CDFLines.Add("\r\n >= " + thresholdDisplay.PadRight(18) + " : " + threshHoldPercentAdj.ToString("F3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(9) + "%");
            }

            return CDFLines;
            
        }

        /// <summary>
        /// This function should perform a post query statistical analysis on the resulting data.  See <see cref="Distribution.cs"/> as an example implementation.
        /// </summary>
        /// <param name="thresholds"></param>
        /// <param name="bFullInclusion"></param>
        /// <returns></returns>
        private StudyResult CalculateStats(List<double> thresholds, bool bFullInclusion)
        {
            // Each point stands for one square grid cell, so the area per point is the spacing
            // squared. A spacing of 0.1 gives 0.01 per point, and 2,500 points give a total of 25.
            double areaPer = Math.Pow(_GridSpacing, 2);
            double dataPointCount = (double)_DataPoints.Count;
            double totalCoveredArea = areaPer * dataPointCount;

            double resultsWithData = 0;

            if(_KmapsFor0.Contains(_Kmap))
            {
                // For these KMaps a result of 0 counts as no data, so only non-NaN, non-zero
                // points add to the valid count and valid area; every other KMap counts any
                // non-NaN result.
                resultsWithData = _DataPoints.Where(p => !Double.IsNaN(p.result) && p.result != 0).Count();
            }
            else
            {
                resultsWithData = _DataPoints.Where(p => !Double.IsNaN(p.result)).Count();
            }
                
            
            // Despite the name this is a percentage, not a count. With 400 points and 300 valid,
            // it is 300 / 400 * 100 = 75.0. With no points at all it divides zero by zero and
            // yields NaN.
            double numPixelsWithData = resultsWithData / dataPointCount * 100.0;
            double dataAreaCovered = resultsWithData * areaPer;

            // The unit choice is made from the spacing as read from the file, not the working
            // spacing, compared against the 0.001 break.
            bool bAreaInKM = _GridSpacingOrig >= METER_BREAK_GRID_SPACING;

            // Get the AreaCoverage
            var grouped = _DataPoints.Where(dataPt => !double.IsNaN(dataPt.result)).GroupBy(dataPt => dataPt.result);
            // Grouping leaves one entry per distinct value, so the min and max below run over
            // distinct non-NaN results rather than every point.
            var ac = grouped.Select(g => new { result = g.Key });

            // Setup the data structures
            double vmax = 0, vmin = 0;
            // With no valid results, both the minimum and the maximum stay at 0 instead of
            // throwing on an empty sequence.
            if (ac.Count() > 0)
            {
                vmin = ac.Min(p => p.result);
                vmax = ac.Max(p => p.result);
            }
            AreaCoverageResult areaCoverageData = new AreaCoverageResult()
            {
                TotalArea = totalCoveredArea,
                ValidArea = dataAreaCovered,
                PercentValidArea = numPixelsWithData,
                MinValue = vmin,
                MaxValue = vmax
            };

            PointCoverageResult pointCoverageData = new PointCoverageResult()
            {
                TotalPoints = dataPointCount,
                ValidPoints = resultsWithData,
                PercentValidPoints = numPixelsWithData,
                MinValue = vmin,
                MaxValue = vmax
            };

            allatia.areaStudy.AreaStudyDefs asdInst = allatia.areaStudy.AreaStudyDefs.getInstance();
            allatia.areaStudy.AreaStudyDef asd = asdInst[_Kmap];

            if (asd == null)
            {
                throw new Exception("Unable to find the requested study: " + _Kmap);
            }


            string thresholdString = "";
            List<string> distributionCDFOutput = new List<string>();

            // Range studies get a threshold summary and CDF text. Discrete studies are summarised
            // through their codec and leave the CDF list empty.
            if (asd.isRangeDataType())
            {
                thresholdString += CalculateStatsRange(thresholds, totalCoveredArea);
                distributionCDFOutput = DistributionCDFOutput(thresholds, asd.Units[0]);
            }
            else // is metadatatype discrete char string codec
            {
                thresholdString += CalculateStatsDiscrete(thresholds, totalCoveredArea, asd.CodecString);
            }

            List<ResultData> ret = CalculateSpecialData();

            // Each run replaces the stored result, so StudyResults always reflects the most recent
            // query.
            _StudyResult = new StudyResult()
            {
                Thresholds = thresholdString,
                DistributionCDF = distributionCDFOutput,
                AreaCoverageData = areaCoverageData,
                PointCoverageData = pointCoverageData,
                AreaInKM = bAreaInKM
            };

            foreach(ResultData r in ret)
            {
                _StudyResult.ResultData.Add(r);
            }

            return _StudyResult;
        }

        private bool PrepareData()
        {
            // The file is checked before calling ReadRawData, so a missing file reports its path.
            if (File.Exists(_StudyFile) == false)
                throw new FileLoadException("Unable to find the specified file: " + _StudyFile);

            ReadRawData(_StudyFile);
            return true;
        }

        protected abstract string CalculateStatsRange(List<double> thresholds, double areaForTotal);
        protected abstract string CalculateStatsDiscrete(List<double> thresholds, double areaForTotal, 
            allatia.areaStudy.codecs.CodecBaseString codec);
        protected abstract List<ResultData> CalculateSpecialData();

        protected class DataPoint
        {
            public double result;
            public int bestServer;
        }

        public static List<string > Units(int kmap)
        {
            allatia.areaStudy.AreaStudyDefs asdInst = allatia.areaStudy.AreaStudyDefs.getInstance();
            // An unknown KMap returns three empty unit strings instead of failing on lookup.
            if (!asdInst.hasAsdId(kmap))  // Check added because Users was throwing error
                return new List<string> { "", "", "" };
  
            allatia.areaStudy.AreaStudyDef asd = asdInst[kmap];

            if (asd == null)
            {
                throw new Exception("Unable to find the requested study: " + kmap);
            }
            return asd.Units;

        }
        #endregion

        #region Decoding

        /// <summary>
        /// Get a delegate function to decode char strin clutter results
        /// </summary>
        /// <param name="kmap"></param>
        /// <returns></returns>
        protected UnitResult FormatResult(int kmap)
        {
            allatia.areaStudy.AreaStudyDefs asdInst = allatia.areaStudy.AreaStudyDefs.getInstance();

            allatia.areaStudy.AreaStudyDef asd = asdInst[kmap];

            if (asd == null)
            {
                throw new Exception("Unable to find the requested study: " + kmap);
            }

            bool bIsDiscrete = asd.isDiscreteDataType();
            allatia.areaStudy.codecs.CodecStringDiscrete codecDiscrete = null;
            
            if(bIsDiscrete)
            {
                codecDiscrete = asd.CodecString as allatia.areaStudy.codecs.CodecStringDiscrete;
            }

            // MLS is flagged when the study definition carries either the MLS1 or the MLS2
            // property.
            bool bIsMLS = asd.Properties.Contains("MLS1") || asd.Properties.Contains("MLS2");

            Func<allatia.rxx.PointEntry, string> formatResult = entry =>
            {
                // A result of -32000, or a server value of 0, means no result, and this gives an
                // empty string. Only non-empty values are passed through the discrete codec.
                string retVal = (entry.res1 == -32000 || entry.serv1 == 0) ? string.Empty : Convert.ToString(entry.res1);

                if (bIsDiscrete && codecDiscrete != null)
                {
                    retVal = retVal == string.Empty ? string.Empty : codecDiscrete.decode((short)entry.res1);
                }

                return retVal;
            };

            return new UnitResult()
            {
                UnitFunction = formatResult,
                isMLS = bIsMLS
            };
        }

        #endregion

        public class StudyResult
        {
            public string Thresholds { get; set; }
            public List<string> DistributionCDF { get; set; }
            public List<string> ClutterText { get; set; }
            public List<string> TerrainText { get; set; }
            public List<ResultData> ResultData { get; set; }
            public AreaCoverageResult AreaCoverageData { get; set; }
            public PointCoverageResult PointCoverageData { get; set; }
            public TerrainCoverageResult TerrainCoverageData { get; set; }
            public List<short> GxxData {get;set;}
            public List<double> TerrainData { get; set; }
            public ALLATIAColorMap ClutterColorMap { get; set; }
            public ALLATIAColorMap TerrainColorMap { get; set; }
            public bool AreaInKM { get; set; }

            public StudyResult()
            {
                Thresholds = "";
                DistributionCDF = new List<string>();
                ClutterText = new List<string>();
                TerrainText = new List<string>();
                ResultData = new List<ResultData>();
                AreaCoverageData = new AreaCoverageResult();
                PointCoverageData = new PointCoverageResult();
                TerrainCoverageData = new TerrainCoverageResult();
                GxxData = new List<short>();
                AreaInKM = true;
            }
        }
    }
}
