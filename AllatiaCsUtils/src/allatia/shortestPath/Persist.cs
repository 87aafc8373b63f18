using System.Collections.Generic;

namespace allatia.shortestPath
{
    /// <summary>A routing graph of a map view.</summary>
    public class Graph
    {
        public PathFinder getPathFinder()
        {
            return new PathFinder(this);
        }
    }

    public class PathFinder
    {
        public readonly Graph graph;

        public PathFinder(Graph graph)
        {
            this.graph = graph;
        }
    }

    /// <summary>Graphs by map-view key and the path finders in use, kept for the process.</summary>
    public static class Persist
    {
        public static readonly Dictionary<string, Graph> Graphs = new Dictionary<string, Graph>();
        public static readonly Dictionary<string, PathFinder> PathFinders = new Dictionary<string, PathFinder>();
    }
}
