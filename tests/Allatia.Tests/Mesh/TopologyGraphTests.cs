using System.Collections.Generic;
using allatia.arrayGraphs;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The graph report the topology reports (MakeReports, TopologyReporting) rest on: how many
    /// routers reach each meter within the hop limit, and which meters every route passes
    /// through.
    /// </summary>
    public class TopologyGraphTests
    {
        // router 0; meters 1..5: 0-1, 1-2, 2-3, 1-4, 4-3 (a ring through 1), 3-5 beyond the limit
        static AdjacencyListGraph ring()
        {
            EdgeList e = new EdgeList();
            e.addEdge(0, 1); e.addEdge(1, 2); e.addEdge(2, 3); e.addEdge(1, 4); e.addEdge(4, 3); e.addEdge(3, 5);
            return new AdjacencyListGraph(5, new List<int> { 0 }, e);
        }

        [Fact]
        public void CutNodesAreTheNodesEveryRoutePassesThrough()
        {
            // The router itself is listed too: the topology report removes it (ProcessGraphApprox).
            GraphReporter gr = ring().makeGraphReport(new List<int> { 0 }, 3);
            Assert.Equal(new List<int> { 0, 1 }, gr.CutNodes);
            Assert.Equal(gr[1].cutCount + 1, gr[3].cutCount);
            Assert.Equal(gr[3].cutCount, gr[4].cutCount);
            Assert.Equal(1, gr[3].coverageCount);
        }


        [Fact]
        public void MeterBeyondTheHopLimitHasNoCoverage()
        {
            GraphReporter gr = ring().makeGraphReport(new List<int> { 0 }, 3);
            Assert.Equal(0, gr[5].coverageCount);
            Assert.Equal(int.MaxValue, gr[5].cutCount);
        }

        [Fact]
        public void SecondRouterRemovesTheCutAndAddsCoverage()
        {
            EdgeList e = new EdgeList();
            e.addEdge(0, 1); e.addEdge(1, 2); e.addEdge(6, 2);
            GraphReporter gr = new AdjacencyListGraph(6, new List<int> { 0, 6 }, e).makeGraphReport(new List<int> { 0, 6 }, 3);
            Assert.Empty(gr.CutNodes);
            Assert.Equal(2, gr[1].coverageCount);
            Assert.Equal(0, gr[2].cutCount);
        }
    }
}
