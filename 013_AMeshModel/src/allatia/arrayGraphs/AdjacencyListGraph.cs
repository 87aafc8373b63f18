using System.Collections.Generic;

namespace allatia.arrayGraphs
{
    /// <summary>
    /// An undirected link between two graph nodes.
    /// </summary>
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

    /// <summary>
    /// Per node: how many servers reach it, and how many other nodes its routes to the servers
    /// all pass through (int.MaxValue when no server reaches it).
    /// </summary>
    public class GraphNodeReport
    {
        public int coverageCount;
        public int cutCount = int.MaxValue;
    }

    public class GraphReporter
    {
        GraphNodeReport[] nodes;
        /// <summary>
        /// Nodes (servers left out) whose loss cuts some other node off from every server.
        /// </summary>
        public List<int> CutNodes = new List<int>();

        internal GraphReporter(int count)
        {
            nodes = new GraphNodeReport[count];
            for (int i = 0; i < count; i++) nodes[i] = new GraphNodeReport();
        }

        public int NodeCount { get { return nodes.Length; } }

        public GraphNodeReport this[int node] { get { return nodes[node]; } }
    }

    /// <summary>
    /// An undirected graph of nodes 0..maxNode with some nodes marked as servers (routers).
    /// </summary>
    public class AdjacencyListGraph
    {
        List<int>[] adjacency;
        List<int> servers;

        public AdjacencyListGraph(int maxNode, List<int> servers, List<Edge> edges)
        {
            adjacency = new List<int>[maxNode + 1];
            for (int i = 0; i <= maxNode; i++) adjacency[i] = new List<int>();
            foreach (Edge e in edges)
            {
                if (e.fromNode == e.toNode || e.fromNode < 0 || e.toNode < 0 || e.fromNode > maxNode || e.toNode > maxNode) continue;
                adjacency[e.fromNode].Add(e.toNode);
                adjacency[e.toNode].Add(e.fromNode);
            }
            this.servers = servers;
        }

        public AdjacencyListGraph(int maxNode, List<int> servers, EdgeList edges) : this(maxNode, servers, (List<Edge>)edges) { }

        public int NodeCount { get { return adjacency.Length; } }

        /// <summary>
        /// Looks only at nodes within maxHops links of a server. The cut count of a node is the
        /// number of non-server nodes every route from a server to it passes through (its
        /// dominators from a source joined to all servers).

        /// </summary>
        public GraphReporter makeGraphReport(List<int> serverList, int maxHops)
        {
            int n = adjacency.Length;
            GraphReporter gr = new GraphReporter(n);
            HashSet<int> serverSet = new HashSet<int>();
            foreach (int s in serverList) if (s >= 0 && s < n) serverSet.Add(s);

            // coverage: servers reaching each node within maxHops
            int[] depth = new int[n];
            foreach (int s in serverSet)
            {
                for (int i = 0; i < n; i++) depth[i] = -1;
                Queue<int> q = new Queue<int>();
                depth[s] = 0;
                q.Enqueue(s);
                while (q.Count > 0)
                {
                    int u = q.Dequeue();
                    gr[u].coverageCount++;
                    if (depth[u] == maxHops) continue;
                    foreach (int v in adjacency[u])
                    {
                        if (depth[v] < 0) { depth[v] = depth[u] + 1; q.Enqueue(v); }
                    }
                }
            }

            // nodes within maxHops of any server; the source is node n, joined to every server
            int source = n;
            for (int i = 0; i < n; i++) depth[i] = -1;
            Queue<int> q2 = new Queue<int>();
            foreach (int s in serverSet) { depth[s] = 0; q2.Enqueue(s); }
            while (q2.Count > 0)
            {
                int u = q2.Dequeue();
                if (depth[u] == maxHops) continue;
                foreach (int v in adjacency[u])
                {
                    if (depth[v] < 0) { depth[v] = depth[u] + 1; q2.Enqueue(v); }
                }
            }

            // reverse postorder of a depth-first walk from the source over the reached nodes
            int[] order = new int[n + 1];
            for (int i = 0; i <= n; i++) order[i] = -1;
            List<int> post = new List<int>();
            Stack<KeyValuePair<int, int>> stack = new Stack<KeyValuePair<int, int>>();
            List<int> sourceNext = new List<int>(serverSet);
            order[source] = 0;
            stack.Push(new KeyValuePair<int, int>(source, 0));
            while (stack.Count > 0)
            {
                KeyValuePair<int, int> top = stack.Pop();
                List<int> next = top.Key == source ? sourceNext : adjacency[top.Key];
                if (top.Value < next.Count)
                {
                    stack.Push(new KeyValuePair<int, int>(top.Key, top.Value + 1));
                    int v = next[top.Value];
                    if (depth[v] >= 0 && order[v] < 0)
                    {
                        order[v] = 0;
                        stack.Push(new KeyValuePair<int, int>(v, 0));
                    }
                }
                else
                {
                    post.Add(top.Key);
                }
            }
            for (int i = 0; i < post.Count; i++) order[post[i]] = i;

            // immediate dominators (Cooper, Harvey and Kennedy)
            int[] idom = new int[n + 1];
            for (int i = 0; i <= n; i++) idom[i] = -1;
            idom[source] = source;
            bool changed = true;
            while (changed)
            {
                changed = false;
                for (int k = post.Count - 2; k >= 0; k--)
                {
                    int b = post[k];
                    int newIdom = -1;
                    IEnumerable<int> preds = serverSet.Contains(b) ? (IEnumerable<int>)new int[] { source } : adjacency[b];
                    foreach (int p in preds)
                    {
                        if (p != source && (depth[p] < 0 || idom[p] < 0)) continue;
                        if (p == source && idom[p] < 0) continue;
                        newIdom = newIdom < 0 ? p : intersect(p, newIdom, idom, order);
                    }
                    if (serverSet.Contains(b)) newIdom = source;
                    if (newIdom >= 0 && idom[b] != newIdom) { idom[b] = newIdom; changed = true; }
                }
            }

            HashSet<int> cuts = new HashSet<int>();
            for (int v = 0; v < n; v++)
            {
                if (idom[v] < 0) continue;
                int count = 0;
                for (int d = idom[v]; d != source; d = idom[d])
                {
                    if (serverSet.Contains(d)) continue;
                    count++;
                    cuts.Add(d);
                }
                gr[v].cutCount = count;
            }
            gr.CutNodes.AddRange(cuts);
            gr.CutNodes.Sort();
            return gr;
        }

        static int intersect(int a, int b, int[] idom, int[] order)
        {
            while (a != b)
            {
                while (order[a] < order[b]) a = idom[a];
                while (order[b] < order[a]) b = idom[b];
            }
            return a;
        }
    }
}
