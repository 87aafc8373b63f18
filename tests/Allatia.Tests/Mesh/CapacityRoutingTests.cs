using System.Collections.Generic;
using System.Linq;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The capacity limits of capacity-limited routing, run in the order the routing
    /// form's forward calculation uses: router 1; meters 2..5 in a line from it, meter 6 with no
    /// link at all, meters 7 and 8 linked only to each other.
    /// </summary>
    public class CapacityRoutingTests
    {
        static Edgez edge(int a, int b, double power)
        {
            Edgez e = new Edgez(a, b, false);
            e.setPower(power);
            return e;
        }

        static CapacityCalc run(int routerLimit, int meterLimit, int hopLimit, List<Edgez> mm = null, List<Edgez> tm = null, int routers = 1, bool sideways = false)
        {
            tm = tm ?? new List<Edgez> { edge(1, 2, 10) };
            mm = mm ?? new List<Edgez> { edge(2, 3, 8), edge(3, 4, 8), edge(4, 5, 8), edge(7, 8, 9) };
            // no repeaters: the first repeater index lies past the last
            CapacityCalc cc = new CapacityCalc(routers, 100, 99, tm, new List<Edgez>(), mm, new List<Edgez>());
            cc.edgeToMeterType = Enumerable.Range(2, 7).ToDictionary(i => i, i => 0);
            cc.SymmetrizeAndSortLists();
            CapacityRouting cr = new CapacityRouting { routerLimit = routerLimit, meterLimit = meterLimit, HoppingMax = hopLimit, AllowSidewaysHoping = sideways };
            cc.setRunParameters(cr);
            cc.SetOptionalRepeaters(false);
            cc.SetVetoList(new List<int>());
            Assert.True(cc.setupAllHoppingPairsWithVetoList());
            cc.SetupMeterConnectTableList();
            cc.AddAllMeterToTableInOneGo();
            cc.SortMeterConnectingTable();
            cc.CreateMeterPriorityList(cc.getfirstRepeaterWithOffset());
            cc.ConstructChainsfromPriorityList(new List<int>(), null);
            cc.m_ProgressBarDlg.SetUserProgressDone();
            return cc;
        }

        static List<int> chained(CapacityCalc cc) { return cc.goodMeterChains.SelectMany(c => c.meterIDS).OrderBy(i => i).ToList(); }

        [Fact]
        public void MetersChainOntoTheRouterAndUnlinkedMetersAreIsolated()
        {
            CapacityCalc cc = run(100, 10, 7);
            Assert.Equal(new List<int> { 2, 3, 4, 5 }, chained(cc));
            Assert.Equal(1, cc.goodMeterChains[0].parentIndices[0]);
            Assert.Equal(new List<int> { 6 }, cc.RF_IsolatedPtsList);
            Assert.Equal(new List<int> { 6, 7, 8 }, cc.IsolatedPtsList.OrderBy(i => i).ToList());
            Assert.Empty(cc.failedMeters);
        }

        [Fact]
        public void HopLimitLeavesFartherMetersFailed()
        {
            CapacityCalc cc = run(100, 10, 2);
            Assert.Equal(new List<int> { 2, 3, 4 }, chained(cc));
            Assert.Equal(new List<int> { 5 }, cc.failedMeters);
        }

        [Fact]
        public void RouterLimitCapsTheMetersServed()
        {
            CapacityCalc cc = run(2, 10, 7);
            Assert.Equal(new List<int> { 2, 3 }, chained(cc));
            Assert.Equal(2, cc.ServerLoading[1]);
            Assert.Equal(new List<int> { 4, 5 }, cc.failedMeters.OrderBy(i => i).ToList());
        }

        [Fact]
        public void MeterLimitCapsChildrenPerMeter()
        {
            // meter 2 hears 3, 4 and 5 directly; with room for one child only the strongest joins
            var star = new List<Edgez> { edge(2, 3, 5), edge(2, 4, 9), edge(2, 5, 7) };
            CapacityCalc cc = run(100, 1, 7, star);
            Assert.Equal(new List<int> { 2, 4 }, chained(cc));
        }

        [Fact]
        public void MetersChainOntoTheRouterFewestHopsAway()
        {
            // routers 1 and 2 at the ends of meters 3..8 in a line; router 2's chain starts first
            var line = new List<Edgez> { edge(3, 4, 8), edge(4, 5, 8), edge(5, 6, 8), edge(6, 7, 8), edge(7, 8, 8) };
            CapacityCalc cc = run(100, 10, 7, line, new List<Edgez> { edge(1, 3, 10), edge(2, 8, 20) }, 2);
            var byRouter = cc.goodMeterChains.ToLookup(c => (int)c.parentIndices[0], c => c.meterIDS);
            Assert.Equal(new List<int> { 3, 4, 5 }, byRouter[1].SelectMany(m => m).OrderBy(i => i).ToList());
            Assert.Equal(new List<int> { 6, 7, 8 }, byRouter[2].SelectMany(m => m).OrderBy(i => i).ToList());
        }

        [Fact]
        public void SidewaysHopsTakeOnlyMetersNoRouterReachesForward()
        {
            // router 1 hears meter 3, router 2 meter 4; 3 links best to 4, and 5 hears only 4.
            // With room for two meters per router, router 2's chain (started first) takes 5, not
            // 3, which router 1 hears directly.
            var mm = new List<Edgez> { edge(3, 4, 15), edge(4, 5, 8) };
            CapacityCalc cc = run(2, 10, 7, mm, new List<Edgez> { edge(1, 3, 10), edge(2, 4, 20) }, 2, true);
            var byRouter = cc.goodMeterChains.ToLookup(c => (int)c.parentIndices[0], c => c.meterIDS);
            Assert.Equal(new List<int> { 3 }, byRouter[1].SelectMany(m => m).ToList());
            Assert.Equal(new List<int> { 4, 5 }, byRouter[2].SelectMany(m => m).OrderBy(i => i).ToList());
        }

        [Fact]
        public void AStudyWithoutLinksStillCompletes()
        {
            // the routing form reads false as a cancelled run
            var none = new List<Edgez>();
            CapacityCalc cc = new CapacityCalc(1, 100, 99, none, none, none, none);
            cc.edgeToMeterType = new Dictionary<int, int> { { 2, 0 }, { 3, 0 } };
            Assert.True(cc.setupAllHoppingPairsWithVetoList());
            cc.SetupMeterConnectTableList();
            cc.AddAllMeterToTableInOneGo();
            cc.CreateMeterPriorityList(cc.getfirstRepeaterWithOffset());
            Assert.True(cc.ConstructChainsfromPriorityList(new List<int>(), null));
            cc.m_ProgressBarDlg.SetUserProgressDone();
            Assert.Equal(new List<int> { 2, 3 }, cc.RF_IsolatedPtsList);
        }

        [Fact]
        public void AssignmentCutsAChainToTheRoomLeft()
        {
            CapacityCalc cc = run(100, 10, 7);
            cc.InitializeServerAssignment(true, false, new[] { false, true }, 3);
            cc.MakeAssignmenstForGoodChains();
            int unassigned;
            cc.GetAssignmentStats(cc.ServerLoading, out unassigned);
            Assert.Equal(3, cc.goodMeterChains[0].partialAssignment);
            Assert.Equal(1, unassigned);
        }
    }
}
