using System;
using System.Collections.Generic;

namespace allatia.arrayGraphs
{
    public class Edge
    {
        public int fromNode;
        public int toNode;

        public Edge(int fromNode, int toNode)
        {
            this.fromNode = fromNode;
            this.toNode = toNode;
        }
    }

    public class EdgeList : List<Edge>
    {
        public void addEdge(int fromNode, int toNode)
        {
            Add(new Edge(fromNode, toNode));
        }
    }

    /// <summary>What a hop-limited look at the graph from its root nodes found.</summary>
    public class GraphReporter
    {
        /// <summary>Nodes whose loss cuts some reached node off from every root.</summary>
        public List<int> CutNodes = new List<int>();
        /// <summary>Nodes reached from the roots within the hop limit.</summary>
        public int NodeCount;
    }

    /// <summary>An undirected graph over node ids 0..maxId, with root nodes (e.g. routers).</summary>
    public class AdjacencyListGraph
    {
        private readonly List<int>[] adjacency;
        private readonly List<int> roots;

        public AdjacencyListGraph(int maxId, List<int> roots, List<Edge> edges)
        {
            adjacency = new List<int>[maxId + 1];
            for (int i = 0; i <= maxId; i++)
                adjacency[i] = new List<int>();
            foreach (Edge e in edges)
            {
                adjacency[e.fromNode].Add(e.toNode);
                adjacency[e.toNode].Add(e.fromNode);
            }
            this.roots = new List<int>(roots);
        }

        public int NodeCount { get { return adjacency.Length; } }

        /// <summary>
        /// Reaches out from the roots over at most maxHops edges and finds the articulation
        /// points of what was reached, the roots being joined through one virtual node.
        /// </summary>
        public GraphReporter makeGraphReport(List<int> rootNodes, int maxHops)
        {
            int n = adjacency.Length, super = n;
            var hops = new int[n];
            for (int i = 0; i < n; i++) hops[i] = -1;
            var queue = new Queue<int>();
            foreach (int r in rootNodes)
                if (hops[r] < 0) { hops[r] = 0; queue.Enqueue(r); }
            while (queue.Count > 0)
            {
                int u = queue.Dequeue();
                if (hops[u] >= maxHops) continue;
                foreach (int v in adjacency[u])
                    if (hops[v] < 0) { hops[v] = hops[u] + 1; queue.Enqueue(v); }
            }
            Func<int, IEnumerable<int>> neighbours = u => u == super ? (IEnumerable<int>)rootNodes : Around(u, hops, rootNodes, super);
            var report = new GraphReporter();
            for (int i = 0; i < n; i++) if (hops[i] >= 0) report.NodeCount++;

            // Iterative Tarjan from the virtual node.
            var disc = new int[n + 1]; var low = new int[n + 1]; var parent = new int[n + 1];
            var cut = new bool[n + 1];
            int time = 0;
            var stack = new Stack<KeyValuePair<int, IEnumerator<int>>>();
            disc[super] = low[super] = ++time; parent[super] = -1;
            stack.Push(new KeyValuePair<int, IEnumerator<int>>(super, neighbours(super).GetEnumerator()));
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                int u = top.Key;
                if (top.Value.MoveNext())
                {
                    int v = top.Value.Current;
                    if (disc[v] == 0)
                    {
                        parent[v] = u;
                        disc[v] = low[v] = ++time;
                        stack.Push(new KeyValuePair<int, IEnumerator<int>>(v, neighbours(v).GetEnumerator()));
                    }
                    else if (v != parent[u])
                        low[u] = Math.Min(low[u], disc[v]);
                }
                else
                {
                    stack.Pop();
                    int p = parent[u];
                    if (p >= 0)
                    {
                        low[p] = Math.Min(low[p], low[u]);
                        if (p != super && low[u] >= disc[p])
                            cut[p] = true;
                    }
                }
            }
            for (int i = 0; i < n; i++)
                if (cut[i]) report.CutNodes.Add(i);
            return report;
        }

        private IEnumerable<int> Around(int u, int[] hops, List<int> rootNodes, int super)
        {
            if (rootNodes.Contains(u))
                yield return super;
            foreach (int v in adjacency[u])
                if (hops[v] >= 0)
                    yield return v;
        }
    }
}
