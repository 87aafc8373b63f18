using System.Collections.Generic;
using System.Linq;
using System.Windows;
using allatia.WPFViews;
using Xunit;

namespace Allatia.Tests.Wpf
{
    /// <summary>The walls View3D draws for each floor of the frame's dictionary.</summary>
    public class View3DModelTests
    {
        [Fact]
        public void FloorWallStringsGiveTheWallsPlanPointsAndHeights()
        {
            Dictionary<string, object> floor = new Dictionary<string, object>
            {
                { "BaseHt", 8.2105263157894761 }, { "TopHt", 8.5 }, { "FloorId", 3 }, { "Name", "Floor 3" },
                { "WallStrList", new List<string> {
                    "{\"ESIMWallData\": ESIMWallData, \"pt1\": \"(1492, 1327)\", \"pt2\": \"(1598, 1327)\", \"baseHt\": 8.2105263157894761, \"topHt\": 11.5, \"ordNum\": 1}",
                    "{\"ESIMWallData\": ESIMWallData, \"pt1\": \"(1598, 1327)\", \"pt2\": \"(1598.5, 1400.25)\", \"baseHt\": 8.2105263157894761, \"topHt\": 11.5, \"ordNum\": 2}" } }
            };

            List<WallData> walls = ((List<string>)floor["WallStrList"]).Select(WallData.FromJson).ToList();

            Assert.Equal(new[] { new Point(1492, 1327), new Point(1598, 1327) }, walls.Select(w => w.Point1));
            Assert.Equal(new[] { new Point(1598, 1327), new Point(1598.5, 1400.25) }, walls.Select(w => w.Point2));
            Assert.All(walls, w => Assert.Equal((double)floor["BaseHt"], w.BaseHt));
            Assert.All(walls, w => Assert.Equal(11.5, w.TopHt));
            Assert.Equal(new[] { 1, 2 }, walls.Select(w => w.OrdNum));
        }

        [Fact]
        public void WallTextWrittenByToStringReadsBack()
        {
            WallData wall = new WallData(0, new Point(1492, 1327), new Point(1598.5, 1400.25), 8.5, 11.5, 4);

            WallData back = WallData.FromJson(wall.ToString());

            Assert.Equal(wall.Point1, back.Point1);
            Assert.Equal(wall.Point2, back.Point2);
            Assert.Equal(8.5, back.BaseHt);
            Assert.Equal(11.5, back.TopHt);
            Assert.Equal(4, back.OrdNum);
        }
    }
}
