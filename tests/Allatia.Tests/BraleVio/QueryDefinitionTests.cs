using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    using ALLATIA.Core.ALLATIAColor;
    using ALLATIA.Core.StudyInfo;
    using ALLATIA.WinUtil;
    using global::BraleVio.Query;

    /// <summary>
    /// The map view's query definition over an area study: the thresholds typed in the
    /// rows are queried and handed back to the frame; its area, clutter and terrain results headed
    /// in each study's area unit.
    /// </summary>
    public class QueryDefinitionTests
    {
        /// <summary>
        /// Opens the query definition on a grid of 15 cells of 0.25 km^2 (cell c from the given
        /// value) with levels -80, -90 and -100 dBm, and hands it and its field reader to query.
        /// </summary>
        static void WithQuery(Func<int, double?> cell, Action<QueryDefinitionDlg, Func<string, object>> query)
        {
            string dir = Hybrid.MxxFiles.NewDir();
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                ALLATIA.Core.MapPrefInfo.MeasurementSystem = ALLATIA.Geo.MeasurementSystem.METRIC;
                string mxx = Hybrid.MxxFiles.Write(dir, "view.0.1.mxx", "Site 1", cell);
                var levels = new ALLATIAColorMap();
                levels.load("<ColorMapData><ColorMap><ColorMapEntry val='-80' r='0' g='255' b='0' symbol='SOLID'/>"
                    + "<ColorMapEntry val='-90' r='255' g='255' b='0' symbol='SOLID'/><ColorMapEntry val='-100' r='255' g='0' b='0' symbol='SOLID'/></ColorMap></ColorMapData>");
                using (var dlg = new QueryDefinitionDlg(0, ""))
                {
                    dlg.StudyInfosArea = new StudyInfos { new StudyInfo(1, "", levels, mxx) };
                    dlg.Show();
                    query(dlg, name => typeof(QueryDefinitionDlg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg));
                }
            }
            finally
            {
                ALLATIA.Util.DataPath.SetProjectDir("");
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TypedThresholdIsQueriedAndSavedForTheFrame()
        {
            // From -105 dBm up in steps of 3, the middle cell empty.
            WithQuery(c => c == 7 ? (double?)null : -105 + 3 * c, (dlg, field) =>
            {
                ((RowRangeQueryThreshold)((List<Control>)field("thresholdRows"))[0]).FromVal = "-85";
                ((Button)field("_btnRun")).PerformClick();
                ((Button)field("_btnSaveThresholds")).PerformClick();

                string text = string.Concat(((ALLATIA.Core.Query.Area)field("_AreaQuery")).ToStringList());
                Assert.Contains("Total query area: 3.750 km^2", text);
                Assert.Contains(" >= -85.00            :    46.667%      1.750 km^2", text);
                Assert.Equal(-85, dlg.UpdatedColorMapsArea[0].get(0).Value);
            });
        }

        [Fact]
        public void EveryBandBetweenThresholdsHasItsRow()
        {
            // From -105 dBm up in steps of 3: three cells in [-100, -90).
            WithQuery(c => -105 + 3 * c, (dlg, field) =>
            {
                ((Button)field("_btnRun")).PerformClick();

                string text = string.Concat(((ALLATIA.Core.Query.Area)field("_AreaQuery")).ToStringList());
                Assert.Contains(" >= -100.00 < -90.00  :    20.000%      0.750 km^2", text);
                Assert.Contains(" <  -100.00           :    13.333%      0.500 km^2", text);
            });
        }

        [Theory]
        [InlineData(typeof(ClutterResultsCtl))]
        [InlineData(typeof(TerrainResultsCtl))]
        [InlineData(typeof(AreaStudyResultsCtl))]
        public void TheAreaHeaderFollowsEachStudysUnit(Type resultsCtl)
        {
            ALLATIA.Core.MapPrefInfo.MeasurementSystem = ALLATIA.Geo.MeasurementSystem.METRIC;
            using (var form = new Form())
            {
                var ctl = (StudyResultsCtl)Activator.CreateInstance(resultsCtl);
                form.Controls.Add(ctl);
                form.Show();
                DataGridView grid = ctl.Controls.Find("_gridTxResults", true)[0].Controls.OfType<DataGridView>().Single();

                // A study of m^2 areas, then one of km^2 areas.
                ctl.UpdateResultsData(new ALLATIA.Core.Query.Study.StudyResult { AreaInKM = false }, -1);
                Assert.Equal("Area (m^2)", grid.Columns[1].HeaderText);
                ctl.UpdateResultsData(new ALLATIA.Core.Query.Study.StudyResult { AreaInKM = true }, -1);
                Assert.Equal("Area (km^2)", grid.Columns[1].HeaderText);
            }
        }
    }
}
