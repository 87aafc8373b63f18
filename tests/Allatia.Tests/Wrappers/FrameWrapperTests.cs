using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Allatia.Tests.Wrappers
{
    /// <summary>The frame's wrapper entry points, called as the frame calls them.</summary>
    public unsafe class FrameWrapperTests
    {
        [Fact]
        public void MfcColourAndFont()
        {
            System.Drawing.Color colour = Module1.ConvertMfcColorToColor(0x00FF8000);
            Assert.Equal(new[] { 255, 0, 0x80, 0xFF }, new int[] { colour.A, colour.R, colour.G, colour.B });

            Font font = new Font { lfWeight = 700, lfItalic = 1, lfUnderline = 0, lfStrikeOut = 1 };
            Assert.Equal(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Strikeout, (System.Drawing.FontStyle)Module1.GetFontStyleFlags(&font));
            font = new Font { lfWeight = 400 };
            Assert.Equal(System.Drawing.FontStyle.Regular, (System.Drawing.FontStyle)Module1.GetFontStyleFlags(&font));
        }

        [Theory]
        [InlineData(8, 1, 0)]
        [InlineData(8, 3, 77)]
        public void LoadStampsTheRunningVersionAndUpgradesOnlyProjectsBefore821(int major, int minor, int candidatesAfterLoad)
        {
            string dir = Path.Combine(Path.GetTempPath(), "projectload-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ALLATIA.Util.DataPath.SetProjectDir(dir);
            ALLATIA.Core.Project.Instance = new ALLATIA.Core.Project();
            ALLATIA.Core.Project.Instance.version = new ALLATIA.Util.Version(major, minor, 0, 0);
            ALLATIA.Core.Project.Instance.autoPlacementForMultipoint.max_collector_candidates = 77;
            Assert.True(ALLATIA.StudyUtil.StudyUtilModule.SaveProject());

            Assert.True(ALLATIA.StudyUtil.StudyUtilModule.LoadProject(new MapFile(), 9, 0, 0, 0));
            Assert.Equal("9.0.0.0", ALLATIA.Core.Project.Instance.version.ToString());
            Assert.Equal(candidatesAfterLoad, ALLATIA.Core.Project.Instance.autoPlacementForMultipoint.max_collector_candidates);

            ALLATIA.StudyUtil.StudyUtilModule.CancelTask();
            Assert.True(allatia.taskUtils.Singleton.CancelPressed);
        }

        [Fact]
        public void LicenceChecksStayRefused()
        {
            Assert.False(Module1.IsAnythingExpiring2());
            Assert.Throws<UnauthorizedAccessException>(() => new ALLATIA.Core.Cirrus.ExpirationChecker().IsAnythingExpiring());
            Assert.True(Module1.HasNoLeasedTerrainFiles());
            Assert.True(Module1.HasNoLeasedGroundCoverFiles());
        }

        [Fact]
        public void QuickStudyTypeOfACachedBuilding()
        {
            NetWrapper4MDL wrapper = new NetWrapper4MDL();
            foreach (KeyValuePair<int, NetWrapper4MDL.QSTUDYTYPES> expected in new Dictionary<int, NetWrapper4MDL.QSTUDYTYPES> { { 0, NetWrapper4MDL.QSTUDYTYPES.None }, { 1, NetWrapper4MDL.QSTUDYTYPES.WiFi }, { 2, NetWrapper4MDL.QSTUDYTYPES.Fire } })
            {
                ALLATIA.ZalraRix.MDLCacheEntry entry = new ALLATIA.ZalraRix.MDLCacheEntry();
                entry.mdl.studyData.studyRun.DisplayQuickStudy = expected.Key;
                ALLATIA.ZalraRix.MDLCache.mdlDict[100 + expected.Key] = entry;
                Assert.Equal(expected.Value, ALLATIA.ZalraRix.Module1.GetQuickStudyType(&wrapper, 100 + expected.Key));
            }
            NetWrapper4MDL* pointer = &wrapper;
            Assert.Throws<KeyNotFoundException>(() => ALLATIA.ZalraRix.Module1.GetQuickStudyType(pointer, 99));
        }

        [Fact]
        public void TileBoundsAndZoomLevel()
        {
            double latMin, lngMin, latMax, lngMax;
            Module1.GetTileLatLngBounds(1, 0, 1, &latMin, &lngMin, &latMax, &lngMax);
            Assert.Equal(new[] { 0.0, 0.0, 85.0511, 180.0 }, new[] { Math.Round(latMin, 4), Math.Round(lngMin, 4), Math.Round(latMax, 4), Math.Round(lngMax, 4) });

            // 0.5 m/px at the equator needs zoom 19 (0.30 m/px); zoom 18 gives only 0.60 m/px.
            Assert.Equal(19, Module1.GetZoomLevelForResolution(0.5, 0));
            Assert.Equal(18, Module1.GetZoomLevelForResolution(0.5, 60));
        }
    }
}
