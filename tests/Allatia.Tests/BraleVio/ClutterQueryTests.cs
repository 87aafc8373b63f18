using System;
using System.IO;
using System.Linq;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.Query;
using ALLATIA.Geo;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The clutter query that the query definition dialog runs over a map view's gxx grid and
    /// shows in its histogram (the dialog's chart does not run under Mono).
    /// </summary>
    public class ClutterQueryTests
    {
        static ALLATIAColorMap Codes(params int[] codes)
        {
            var map = new ALLATIAColorMap();
            map.load("<ColorMapData><AnnotatedColorMap>" + string.Concat(codes.Select(c => "<Annotation desc='Code " + c + "'/>"))
                + "<ColorMap>" + string.Concat(codes.Select(c => "<ColorMapEntry val='" + c + "' r='0' g='0' b='255' symbol='XCROSS'/>")) + "</ColorMap></AnnotatedColorMap></ColorMapData>");
            return map;
        }

        [Fact]
        public void CodesAreTalliedInsideTheBoundaryAndAMissingGridGivesNoResult()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bv_gxx_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "gxx"));
            try
            {
                DataPath.SetProjectDir(dir);
                ALLATIA.Core.MapPrefInfo.MeasurementSystem = MeasurementSystem.METRIC;
                File.WriteAllText(Path.Combine(dir, "gxx", "view.0.gxx"), "GXX 1\nCENTER 45 -122\nSPACING 0.1\nSIZE 1 1\n1 2 2\n1 3 2\n1 2 2\n");

                // A repeated last threshold is dropped: codes 1 and 2 are reported, 3 is not.
                var whole = new Clutter(0, "", Codes(1, 2, 2));
                var all = whole.RunQuery();
                Assert.Equal(new[] { 33.333333, 55.555556 }, all.ResultData.Cast<ResultDataClutter>().Select(r => Math.Round(r.AreaPercent, 6)));
                Assert.Equal(0.09, all.AreaCoverageData.TotalArea, 6);
                Assert.Contains("\r\nCode 1            :     33.33%      0.030 km^2", all.ClutterText);

                // An ellipse round the centre cell keeps that cell alone.
                var ellipse = new Clutter(0, "Ellipse;44.9995;-122.0005;45.0005;-121.9995", Codes(1, 2, 3));
                Assert.Equal(new short[] { 3 }, ellipse.RunQuery().GxxData);

                Assert.Empty(new Clutter(1, "", Codes(1)).RunQuery().ResultData);
            }
            finally
            {
                DataPath.SetProjectDir("");
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WithoutAColorMapCodesAreNamedByValueAndEnglishUnitsLeaveThePercentAlone()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bv_gxx_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "gxx"));
            MeasurementSystem units = ALLATIA.Core.MapPrefInfo.MeasurementSystem;
            try
            {
                DataPath.SetProjectDir(dir);
                ALLATIA.Core.MapPrefInfo.MeasurementSystem = MeasurementSystem.ENGLISH;
                File.WriteAllText(Path.Combine(dir, "gxx", "view.0.gxx"), "GXX 1\nCENTER 45 -122\nSPACING 0.1\nSIZE 1 1\n1 2 2\n1 3 2\n1 2 2\n");

                var clutter = new Clutter(0, "", null);
                var result = clutter.RunQuery();
                Assert.Equal(new[] { "1", "2", "3" }, result.ResultData.Cast<ResultDataClutter>().Select(r => r.ClutterType));
                Assert.Contains("\r\n    Percent valid area: 100.00% of total query area", clutter.ToStringList());
            }
            finally
            {
                ALLATIA.Core.MapPrefInfo.MeasurementSystem = units;
                DataPath.SetProjectDir("");
                Directory.Delete(dir, true);
            }
        }
    }
}
