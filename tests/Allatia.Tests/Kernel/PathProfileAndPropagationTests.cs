using System;
using System.Collections.Generic;
using allatia.enums;
using allatia.geoDBUtils;
using allatia.propBasics;
using allatia.propModel;
using allatia.propModel.modelers;
using Xunit;

namespace Allatia.Tests.Kernel
{
    /// <summary>Rules of the signal kernel: path profiles from the terrain grid and the propagation models.</summary>
    public class PathProfileAndPropagationTests
    {
        [Fact]
        public void PathProfile_ReadsTerrainAlongTheBearing_CountsFromOne()
        {
            using (var data = new KernelData())
            {
                // Terrain rising 10 m per cell eastward: 0.01 degree cells from 0E.
                string grid = data.Grid("terrain.asc", 200, 20, 0.0, 44.9, 0.01, (r, c) => 10.0 * c);
                allatia.terrain.Singleton.InitSingleton(grid, 1, "", 0, "", 0, "", 0, "", 0, 2.5);

                allatia.pathProfile.Singleton.New_PathProfile(45.0, 0.005, 90.0, 10.25, 1.0, true, true, false, false, true);
                Assert.Equal(12, allatia.pathProfile.Singleton.Count);
                allatia.pathProfile.Singleton.New_PathProfile(45.0, 0.005, 90.0, 10.25, 1.0, false, true, false, false, true);
                Assert.Equal(11, allatia.pathProfile.Singleton.Count);

                var first = allatia.pathProfile.Singleton.GetItem(1);
                var last = allatia.pathProfile.Singleton.GetItem(11);
                Assert.Equal(0.0, first.Dst_2Tx_Km);
                Assert.Equal(0.0, first.Trn_elev, 6);
                Assert.Equal(2.5, first.Margin);
                // 10 km east at 45N is 0.1272 degrees: 12.72 cells of 10 m.
                Assert.Equal(127.2, last.Trn_elev, 0);
                Assert.Equal(1, last.kel);
                Assert.Throws<ArgumentOutOfRangeException>(() => allatia.pathProfile.Singleton.GetItem(0));

                allatia.pathProfile.Singleton.New_PathProfile(10.0, 10.0, 0.0, 1.0, 0.1, true, true, false, false, false);
                Assert.Equal(0, allatia.pathProfile.Singleton.GetItem(2).kel);
            }
        }

        [Fact]
        public void Hata_UrbanLoss_MatchesTheModel()
        {
            // Okumura-Hata, large city, 900 MHz, base 30 m, mobile 1.5 m, 1 km: 126.4 dB.
            Assert.Equal(126.42, Hata.Loss(PropModelType.PMT_OKUMURA_HATA, 900, 1.0, 30, 1.5, HataEnvironmentType.URBAN), 1);
            // Each decade of distance adds 44.9 - 6.55 log10(hb).
            double slope = Hata.Loss(PropModelType.PMT_OKUMURA_HATA, 900, 10.0, 30, 1.5, HataEnvironmentType.URBAN) - 126.42;
            Assert.Equal(35.22, slope, 1);
            Assert.True(Hata.Loss(PropModelType.PMT_OKUMURA_HATA, 900, 1.0, 30, 1.5, HataEnvironmentType.OPEN)
                < Hata.Loss(PropModelType.PMT_OKUMURA_HATA, 900, 1.0, 30, 1.5, HataEnvironmentType.SUBURBAN));
        }

        [Fact]
        public void Dstc_SolvesEachUnknownConsistently_AndRefusesCurveModels()
        {
            double erp = 0, fs = 0, dst = 1.0;
            Utils_Fcc_Ccir_Hata.dstc(PropModelType.PMT_FREE_SPACE_RMD, DstcType.FS_FROM_ERP_AND_DISTANCE, 100, 0, 30, 0, 0, ref erp, ref fs, ref dst, 0, 0, HataEnvironmentType.URBAN, 1.5, 0, 0);
            Assert.Equal(106.92, fs, 2);   // 1 kW ERP, 1 km, free space

            erp = 10; fs = 40; dst = 0;
            Utils_Fcc_Ccir_Hata.dstc(PropModelType.PMT_COST_231_HATA, DstcType.DISTANCE_FROM_ERP_AND_FS, 1800, 0, 30, 0, 0, ref erp, ref fs, ref dst, 0, 0, HataEnvironmentType.SUBURBAN, 1.5, 0, 0);
            double fsBack = 0, erpBack = 0, dstKeep = dst, fsKeep = fs;
            Utils_Fcc_Ccir_Hata.dstc(PropModelType.PMT_COST_231_HATA, DstcType.FS_FROM_ERP_AND_DISTANCE, 1800, 0, 30, 0, 0, ref erp, ref fsBack, ref dstKeep, 0, 0, HataEnvironmentType.SUBURBAN, 1.5, 0, 0);
            Utils_Fcc_Ccir_Hata.dstc(PropModelType.PMT_COST_231_HATA, DstcType.ERP_FROM_FS_AND_DISTANCE, 1800, 0, 30, 0, 0, ref erpBack, ref fsKeep, ref dstKeep, 0, 0, HataEnvironmentType.SUBURBAN, 1.5, 0, 0);
            Assert.Equal(40, fsBack, 6);
            Assert.Equal(10, erpBack, 6);

            Assert.Throws<NotSupportedException>(() => Utils_Fcc_Ccir_Hata.dstc(PropModelType.PMT_FCC_FCC, DstcType.FS_FROM_ERP_AND_DISTANCE, 100, 0, 30, 0, 0, ref erp, ref fs, ref dst, 0, 0, HataEnvironmentType.URBAN, 1.5, 0, 0));
        }

        [Fact]
        public void PropModel_FreeSpaceOverARidge_AddsKnifeEdgeLossAndReportsTheObstacle()
        {
            using (var data = new KernelData())
            {
                // Flat ground at 0 m with a 200 m ridge two cells wide half way along a 10 km path east.
                string grid = data.Grid("ridge.asc", 200, 10, 0.0, 44.995, 0.001, (r, c) => c >= 62 && c <= 64 ? 200.0 : 0.0);
                allatia.terrain.Singleton.InitSingleton(grid, 1, "", 0, "", 0, "", 0, "", 0, 0);
                Singleton_PropGroup.Clear();
                Singleton_PropGroup.Add(new PropGroup(1, PropModelType.PMT_FREE_SPACE_RMD));
                var model = new PropModel(1, new TxSpec(45.0, 0.0005, 0, 30, 20, 900, PolarizationAxisType.VERTICAL), 0.05, false, false);

                double dist = 0, az = 0, loss = 0, clearance = 0;
                Pathloss_Response r = model.calc_pathloss(45.0, 0.1275, RemoteHeight.Type.AGL, 10, ref dist, ref az, ref loss, ref clearance);
                Assert.Equal(90.0, az, 0);
                Assert.True(r.ObstacleCount > 1);
                Assert.True(clearance < 0);
                Assert.True(r.Xpl > 20, "ridge well above the ray gives over 20 dB knife-edge loss, got " + r.Xpl);
                Assert.Equal(model.freeSpacePathloss_Km(dist) + r.Xpl, loss, 6);

                Singleton_PropGroup.Add(new PropGroup(2, PropModelType.PMT_FCC_FCC));
                Assert.Throws<NotSupportedException>(() => new PropModel(2, new TxSpec(45, 0, 0, 30, 20, 900, PolarizationAxisType.VERTICAL), 0.05, false, false));
                Assert.Throws<KeyNotFoundException>(() => Singleton_PropGroup.Get(3));
            }
        }

        [Fact]
        public void CachePropagation_WithBuildingHeights_RaisesTheReceiverOntoItsRoof()
        {
            using (var data = new KernelData())
            {
                // The ridge of the test above, and a 150 m building under the receiver 10 km east.
                string grid = data.Grid("ridge.asc", 200, 10, 0.0, 44.995, 0.001, (r, c) => c >= 62 && c <= 64 ? 200.0 : 0.0);
                allatia.terrain.Singleton.InitSingleton(grid, 1, "", 0, "", 0, "", 0, "", 0, 0);
                data.Write("buildings/tower.mcs", "MCS 1\nORIGIN 45.0 0.1275\nELEVATION agl\nSTRUCTURE 7 0 0 150 0 0 4\n-20 -20\n20 -20\n20 20\n-20 20\n");
                allatia.features.Singleton.InitSingleton_WithoutList(System.IO.Path.Combine(data.Dir, "buildings"), true, 0, "", 0, false);
                try
                {
                    Singleton_PropGroup.Clear();
                    Singleton_PropGroup.Add(new PropGroup(1, PropModelType.PMT_FREE_SPACE_RMD));
                    var tx = new ALLATIA.Core.Cache.PropagationTX(new ALLATIA.Geo.LatLng.LatLongPt(45.0, 0.0005), 30, 900, 1, 0.05, 20);
                    var rx = new ALLATIA.Core.Cache.RxLocate(0.1275, 45.0, 10, 0, 1);

                    float onGround = ALLATIA.Core.Cache.CacheHolder.getPropagationFromCalc(tx, rx, false).pathlossDB;
                    float onRoof = ALLATIA.Core.Cache.CacheHolder.getPropagationFromCalc(tx, rx, true).pathlossDB;
                    Assert.Equal(tx.GetPathLoss(rx, 10), onGround, 3);
                    Assert.Equal(tx.GetPathLoss(rx, 160), onRoof, 3);
                    Assert.True(onRoof < onGround);
                }
                finally
                {
                    typeof(allatia.features.Singleton).GetField("features", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }
            }
        }

        [Fact]
        public void FresnelZone_FlatEarth_SignFollowsTheSideOfTheRay()
        {
            double below = allatia.propBasics.Utils.FresnelZone_FlatEarth(100, 5, 50, 10, 100, 1000);
            double above = allatia.propBasics.Utils.FresnelZone_FlatEarth(100, 5, 150, 10, 100, 1000);
            Assert.True(below > 0);
            Assert.True(above < 0);
            Assert.Equal(below, -above, 6);
        }
    }
}
