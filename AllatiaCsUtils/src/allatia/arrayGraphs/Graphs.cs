using System;
using System.Collections.Generic;
using System.Linq;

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

    /// <summary>How one node stands toward the roots.</summary>
    public class NodeReport
    {
        /// <summary>Roots that reach the node within the hop limit.</summary>
        public int coverageCount;
        /// <summary>Other nodes whose loss would cut this node off from every root; int.MaxValue when no root reaches it.</summary>
        public int cutCount = int.MaxValue;
    }

    /// <summary>What a hop-limited look at the graph from its root nodes found, per node id.</summary>
    public class GraphReporter
    {
        /// <summary>Nodes whose loss cuts some reached node off from every root.</summary>
        public List<int> CutNodes = new List<int>();
        private readonly NodeReport[] nodes;

        public GraphReporter(int nodeCount)
        {
            nodes = new NodeReport[nodeCount];
            for (int i = 0; i < nodeCount; i++)
                nodes[i] = new NodeReport();
        }

        /// <summary>Node ids run from 0 to NodeCount - 1.</summary>
        public int NodeCount { get { return nodes.Length; } }

        public NodeReport this[int node] { get { return nodes[node]; } }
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
            var report = new GraphReporter(n);
            foreach (int r in rootNodes.Distinct())
                foreach (int v in Reached(r, maxHops))
                    report[v].coverageCount++;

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
            // The cut nodes between a node and the roots are its tree ancestors a whose child c
            // on the way down has low[c] >= disc[a].
            for (int v = 0; v < n; v++)
            {
                if (disc[v] == 0)
                    continue;
                int count = 0;
                for (int c = v, a = parent[v]; a != super && a >= 0; c = a, a = parent[a])
                    if (low[c] >= disc[a])
                        count++;
                report[v].cutCount = count;
            }
            return report;
        }

        private IEnumerable<int> Reached(int root, int maxHops)
        {
            var hops = new Dictionary<int, int> { { root, 0 } };
            var queue = new Queue<int>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                int u = queue.Dequeue();
                if (hops[u] >= maxHops) continue;
                foreach (int v in adjacency[u])
                    if (!hops.ContainsKey(v)) { hops[v] = hops[u] + 1; queue.Enqueue(v); }
            }
            return hops.Keys;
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
