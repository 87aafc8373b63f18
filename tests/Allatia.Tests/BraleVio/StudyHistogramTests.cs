using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.Query;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The study histogram of the query definition dialog over a study's values, and its pie of
    /// the servers' shares.
    /// </summary>
    public class StudyHistogramTests
    {
        [Fact]
        public void EachThresholdBinIsABarInItsColourAsHighAsItsCount()
        {
            var map = new ALLATIAColorMap();
            map.load("<ColorMapData><AnnotatedColorMap><Annotation desc='a'/><Annotation desc='b'/><Annotation desc='c'/><Annotation desc='d'/><ColorMap>"
                + "<ColorMapEntry val='-70' r='255' g='0' b='0' symbol='XCROSS'/><ColorMapEntry val='-80' r='255' g='200' b='0' symbol='XCROSS'/>"
                + "<ColorMapEntry val='-90' r='0' g='160' b='0' symbol='XCROSS'/><ColorMapEntry val='-100' r='0' g='0' b='255' symbol='XCROSS'/>"
                + "</ColorMap></AnnotatedColorMap></ColorMapData>");
            var histogram = new global::BraleVio.Query.StudyHistogram();

            // Nothing above -70; two values in (-80, -70], one in (-90, -80], one at or below -100.
            histogram.UpdateHistrogramChart(new List<double> { -75, -72, -85, -105 }, null, map, 5, -1);

            using (Bitmap chart = histogram.GetGraphicBitMap(false, true))
            {
                Func<Color, int> top = colour => Enumerable.Range(0, chart.Height)
                    .Where(y => Enumerable.Range(0, chart.Width).Any(x => chart.GetPixel(x, y).ToArgb() == colour.ToArgb())).DefaultIfEmpty(-1).First();
                Assert.Equal(-1, top(Color.FromArgb(255, 0, 0)));
                int two = top(Color.FromArgb(255, 200, 0)), one = top(Color.FromArgb(0, 160, 0));
                Assert.True(two > 0 && one > two, "the bar of two values stands above the bar of one");
                Assert.Equal(one, top(Color.FromArgb(0, 0, 255)));
            }
        }

        [Fact]
        public void EachServersPieSliceIsItsShareOfThePoints()
        {
            var histogram = new global::BraleVio.Query.StudyHistogram();
            var result = new ALLATIA.Core.Query.Study.StudyResult();
            // Three of the four route points are served by North Hill.
            foreach (string server in new[] { "North Hill", "River", "North Hill", "North Hill" })
                result.ResultData.Add(new ResultDataPoint { Server = server, Latitude = 45 + result.ResultData.Count / 10.0 });

            histogram.UpdateHistrogramChart(null, result, null, 5, -1);

            var chart = (Chart)typeof(global::BraleVio.Query.StudyHistogram).GetField("_ChartHistogram", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(histogram);
            Assert.Equal(new[] { "North Hill 75", "River 25" }, chart.Series["Pie"].Points.Select(p => p.Label + " " + p.YValues[0]));
        }
    }
}
