using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using allatia.areaStudy.codecs;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// Query of a route study result (rte\view.V.S.rte): the share of the route points in each
    /// threshold range, and each point with its serving site.
    /// </summary>
    public class Route : Study
    {
        public Route(int view, int studyIdx, int kMap, string studyFile = "")
            : this(view, studyIdx, kMap, "rte", studyFile)
        {
        }

        protected Route(int view, int studyIdx, int kMap, string fileExt, string studyFile)
            : base(view, studyIdx, kMap, fileExt, studyFile)
        {
        }

        /// <summary>
        /// One data point per study point: the first result, NaN where the point has no server
        /// (result -32000 or server 0). Each point counts as one unit of "area".
        /// </summary>
        public override void ReadRawData(string filename)
        {
            _RxxData = new allatia.rxx.Rxx(filename, true);
            _GridSpacing = _GridSpacingOrig = 1;
            _DataPoints = new List<DataPoint>();
            for (int i = 0; i < _RxxData.PointEntryCount; i++)
            {
                allatia.rxx.PointEntry entry = _RxxData.getPointEntry(i);
                bool noResult = entry.res1 == -32000 || entry.serv1 == 0;
                _DataPoints.Add(new DataPoint() { result = noResult ? double.NaN : entry.res1, bestServer = entry.serv1 });
            }
        }

        protected override string CalculateStatsRange(List<double> thresholds, double areaForTotal)
        {
            string stats = "Point Percentage Results";
            stats += "\r\nThreshold Ranges" + "Percent".PadLeft(19) + "Points".PadLeft(11);
            stats += "\r\n---------------------------------------------------";
            for (int i = 0; i < thresholds.Count || (i == thresholds.Count && i > 1); i++)
            {
                string range = i == 0 ? " >= " + Format(thresholds[i], "F2").PadRight(17)
                    : i == thresholds.Count ? " <  " + Format(thresholds[i - 1], "F2").PadRight(17)
                    : " >= " + Format(thresholds[i], "F2").PadRight(7) + " < " + Format(thresholds[i - 1], "F2").PadRight(7);
                int count = _DataPoints.Count(p => i == 0 ? p.result >= thresholds[i]
                    : i == thresholds.Count ? p.result < thresholds[i - 1]
                    : p.result >= thresholds[i] && p.result < thresholds[i - 1]);
                stats += "\r\n" + range + " : " + Format(count / areaForTotal * 100, "F3").PadLeft(9) + "%  " + count.ToString().PadLeft(9);
            }
            return stats;
        }

        protected override string CalculateStatsDiscrete(List<double> thresholds, double areaForTotal, CodecBaseString codec)
        {
            CodecStringDiscrete stringCodec = codec as CodecStringDiscrete;
            int padValueLength = stringCodec == null ? 0 : stringCodec.Values.Max(v => v.Length);
            allatia.areaStudy.AreaStudyDef def = GetAreaStudyDef();
            bool isMLSStudy = def.Properties.Equals("MLS1") || def.Properties.Equals("MLS2");

            string stats = "Values".PadRight(padValueLength + 4) + "   Percent".PadLeft(10) + "   Points";
            stats += "\r\n---------------------------------------------------";
            for (int i = 0; i < thresholds.Count; i++)
            {
                string value = stringCodec != null ? stringCodec.Values[i].PadRight(padValueLength) : Format(thresholds[i], "F0");
                int count = isMLSStudy ? _DataPoints.Count(p => p.bestServer == thresholds[i]) : _DataPoints.Count(p => p.result == thresholds[i]);
                stats += "\r\n" + value + " : " + Format(count / areaForTotal * 100, "F3").PadLeft(9) + "%   " + count.ToString().PadLeft(9);
            }
            return stats;
        }

        /// <summary>
        /// Every study point with its serving site (the rxx transmitter entry of its first server)
        /// and its first result as the study shows it.
        /// </summary>
        protected override List<ResultData> CalculateSpecialData()
        {
            Func<allatia.rxx.PointEntry, string> formatResult = FormatResult(_Kmap).UnitFunction;
            Dictionary<int, string> siteIds = new Dictionary<int, string>();
            for (int i = 0; i < _RxxData.numOfTx; i++)
                siteIds[_RxxData.getTxEntry(i).txIndex] = _RxxData.getTxEntry(i).SiteId.Trim();

            List<ResultData> points = new List<ResultData>();
            for (int i = 0; i < _RxxData.PointEntryCount; i++)
            {
                allatia.rxx.PointEntry entry = _RxxData.getPointEntry(i);
                string server;
                points.Add(new ResultDataPoint()
                {
                    ID = entry.serialNumber.Trim(),
                    Latitude = entry.latD,
                    Longitude = entry.lngD,
                    Elevation = entry.elevation,
                    Server = siteIds.TryGetValue(entry.serv1, out server) ? server : "",
                    ServerResult = formatResult(entry)
                });
            }
            return points;
        }

        public override List<string> ToStringList()
        {
            List<string> lines = base.ToStringList();
            lines.Add("\r\n    Points in study: " + _StudyResult.PointCoverageData.TotalPoints);
            lines.Add("\r\n    Points with a result: " + _StudyResult.PointCoverageData.ValidPoints
                + " (" + Format(_StudyResult.PointCoverageData.PercentValidPoints, "F2") + "%)");
            lines.Add("\r\n\r\n" + _StudyResult.Thresholds);
            lines.AddRange(_StudyResult.DistributionCDF);
            return lines;
        }

        static string Format(double value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Query of a multipoint study result (mpt\view.V.S.rxx); its points are the CPEs, named by
    /// their serial numbers.
    /// </summary>
    public class Multipoint : Route
    {
        public Multipoint(int view, int studyIdx, int kMap, string studyFile = "")
            : base(view, studyIdx, kMap, "mpt", studyFile)
        {
        }
    }
}
