using System.Collections.Generic;
using System.Linq;
using ALLATIA.Core;
using ALLATIA.Core.Query;
using ALLATIA.Geo;
using Allatia.Tests.Kernel;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>The terrain query that the query definition dialog runs over the study grid.</summary>
    public class TerrainQueryTests
    {
        [Fact]
        public void EveryPointFallsInOneBandBetweenTheDescendingThresholds()
        {
            MeasurementSystem units = ALLATIA.Core.MapPrefInfo.MeasurementSystem;
            using (var data = new KernelData())
            {
                try
                {
                    ALLATIA.Core.MapPrefInfo.MeasurementSystem = MeasurementSystem.METRIC;
                    // Ground at 50 m in the west, 150 m in the middle and 250 m in the east, 0.01 degree cells from 0E.
                    string grid = data.Grid("terrain.asc", 10, 10, 0.0, 44.95, 0.01, (r, c) => c <= 3 ? 50.0 : c <= 6 ? 150.0 : 250.0);
                    allatia.terrain.Singleton.InitSingleton(grid, 1, "", 0, "", 0, "", 0, "", 0, 0);
                    // Three points 2 km apart along 45N, one on each level.
                    StudyGridInfo study = new StudyGridInfo { AutoGrid = false, Latitude = 45.0, Longitude = 0.05, Width = 4, Height = 0, PointSpacing = 2 };

                    var query = new Terrain(0, "", null, study, new List<double> { 0.2, 0.1 });
                    Study.StudyResult result = query.RunQuery();

                    Assert.Equal(new[] { 0, 1, 2 }, result.ResultData.Cast<ResultDataTerrain>().Select(r => r.ThresholdIndex));
                    Assert.Equal(new[] { 33.333, 33.333, 33.333 }, result.ResultData.Cast<ResultDataTerrain>().Select(r => System.Math.Round(r.AreaPercent, 3)));
                    Assert.Equal(new[] { 250.0, 150.0, 50.0 }, result.ResultData.Cast<ResultDataTerrain>().Select(r => System.Math.Round(r.AverageValue, 3)));
                }
                finally
                {
                    ALLATIA.Core.MapPrefInfo.MeasurementSystem = units;
                }
            }
        }
    }
}
