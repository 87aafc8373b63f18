using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;
using allatia.geoMap;

namespace AMeshModel.SOLNEVAN
{
    /// <summary>A projected position; the projection gives metres, toKM makes them km.</summary>
    internal struct xy
    {
        public double x;
        public double y;
        public void toKM() { x *= 0.001; y *= 0.001; }
    }

    /// <summary>A place with its projected km position, its URO id and its grid cell.</summary>
    public class LatLongXYID : LatLongPt
    {
        public double x;
        public double y;
        public int ID;
        public int cellID;

        public LatLongXYID(uro u) : base(u.getLatLongPt().latitude, u.getLatLongPt().longitude)
        {
            x = u.X;
            y = u.Y;
            ID = u.UroID;
        }

        public LatLongXYID(double lat, double lng, double x, double y, int cellID) : base(lat, lng)
        {
            this.x = x;
            this.y = y;
            this.cellID = cellID;
        }
    }

    /// <summary>Settings of the gateway-to-base fiber search.</summary>
    public class GraphCalcSettings
    {
        /// <summary>Only bases within this distance of a gateway are searched.</summary>
        public double maxGatewayToBaseKM = 5.0;
    }

    /// <summary>
    /// Computed path losses of the SOLNEVAN project, kept between runs in memory.
    /// </summary>
    internal class pathlossCache : Dictionary<long, double>
    {
    }

    /// <summary>
    /// A grid of square cells over the UROs' area, in km of a transverse Mercator projection
    /// centred on the area; cells gather the UROs (sample meters, base candidates) they hold.
    /// </summary>
    internal class GridSetup
    {
        public LatLngBounds TheBounds = new LatLngBounds();
        public Projection centerTMProjection;
        grid theGrid;
        Dictionary<int, List<uro>> cellToUros = new Dictionary<int, List<uro>>();

        public void setupCenterAndProjection()
        {
            centerTMProjection = quickCalcHolder.getTransverseMercatorProjection(
                (TheBounds.lngMin + TheBounds.lngMax) / 2.0, (TheBounds.latMin + TheBounds.latMax) / 2.0);
        }

        /// <summary>
        /// About estimatedCount cells, none smaller than minSpaceMeter.
        /// </summary>
        public void setupGridFromEstimedCount(int estimatedCount, int minSpaceMeter)
        {
            if (centerTMProjection == null) setupCenterAndProjection();
            double minKM = Math.Max(1, minSpaceMeter) / 1000.0;
            theGrid = new grid(TheBounds, centerTMProjection, minKM, estimatedCount);
            if (theGrid.gridSpace < minKM) theGrid = new grid(TheBounds, centerTMProjection, minKM, 0);
        }

        /// <summary>True when the grid has been set up with at least one cell.</summary>
        public bool gridTest()
        {
            return theGrid != null && theGrid.cellsWide > 0 && theGrid.cellsHigh > 0;
        }

        public void SetupCellGridIDForUros(ref UROList list)
        {
            foreach (uro u in list.uros)
            {
                u.applyProjectionToPt(centerTMProjection);
                u.CellID = theGrid.getTheIndex(u.X, u.Y);
            }
        }

        /// <summary>Number of UROs per cell.</summary>
        public Dictionary<int, int> CreateDictionaryOfSampleLoads(UROList list)
        {
            Dictionary<int, int> load = new Dictionary<int, int>();
            foreach (uro u in list.uros)
            {
                u.applyProjectionToPt(centerTMProjection);
                int cell = theGrid.getTheIndex(u.X, u.Y);
                int n;
                load.TryGetValue(cell, out n);
                load[cell] = n + 1;
            }
            return load;
        }

        public void CreateListOfSamplePts(UROList list)
        {
            cellToUros = new Dictionary<int, List<uro>>();
            foreach (uro u in list.uros)
            {
                List<uro> l;
                if (!cellToUros.TryGetValue(u.CellID, out l)) cellToUros[u.CellID] = l = new List<uro>();
                l.Add(u);
            }
        }

        /// <summary>The centre of each cell holding UROs, with how many it holds.</summary>
        public Dictionary<LatLongXYID, int> CreateDictionaryIndexCenterstoLoad(UROList list)
        {
            Dictionary<LatLongXYID, int> result = new Dictionary<LatLongXYID, int>();
            foreach (var kv in CreateDictionaryOfSampleLoads(list))
            {
                int cx = kv.Key % theGrid.cellsWide;
                int cy = kv.Key / theGrid.cellsWide;
                double x = (cx - theGrid.halfCellx - 0.5) * theGrid.gridSpace;
                double y = (cy - theGrid.halfCelly - 0.5) * theGrid.gridSpace;
                double lat = 0, lng = 0;
                centerTMProjection.xy2LatDLngD(x * 1000.0, y * 1000.0, ref lat, ref lng);

                result[new LatLongXYID(lat, lng, x, y, kv.Key)] = kv.Value;
            }
            return result;
        }

        /// <summary>For each centre, the nearest base (each base at most once).</summary>
        public List<uro> GetClosestBaseStations(List<LatLongXYID> centers, UROList bases)
        {
            List<uro> closest = new List<uro>();
            foreach (LatLongXYID c in centers)
            {
                uro best = null;
                double bestD = double.MaxValue;
                foreach (uro b in bases.uros)
                {
                    double d = b.getKMD2(c.x, c.y);
                    if (d < bestD) { bestD = d; best = b; }
                }
                if (best != null && !closest.Contains(best)) closest.Add(best);
            }
            return closest;
        }

        /// <summary>One URO per occupied cell: the one nearest the cell centre.</summary>
        public UROList CreateListOfSampledPts(UROList list)
        {
            UROList sampled = new UROList();
            foreach (var kv in CreateDictionaryIndexCenterstoLoad(list))
            {
                uro best = list.uros.Where(u => u.CellID == kv.Key.cellID).OrderBy(u => u.getKMD2(kv.Key.x, kv.Key.y)).FirstOrDefault();
                if (best != null) sampled.AddURO(best);
            }
            return sampled;
        }
    }

    /// <summary>
    /// The fiber paths found from every gateway, and the one chosen per base router.
    /// </summary>
    internal class calcFiber
    {
        List<FiberPath> allPaths = new List<FiberPath>();
        public List<FiberPath> BestPathPerRouter = new List<FiberPath>();

        public void AddFiberPaths(List<FiberPath> paths)
        {
            if (paths != null) allPaths.AddRange(paths);
        }

        /// <summary>
        /// The cheapest path to the router; among those within costSlop of it, the one from the
        /// gateway already used least, for diversity. Null when no gateway reaches the router.
        /// </summary>
        public FiberPath GetBestFiberPerBase(int routerID, double costSlop)
        {
            List<FiberPath> mine = allPaths.Where(p => p.RouterID == routerID).ToList();
            if (mine.Count == 0) return null;
            double best = mine.Min(p => p.cost);
            return mine.Where(p => p.cost <= best + costSlop)
                .OrderBy(p => BestPathPerRouter.Count(b => b.gwIndex == p.gwIndex)).ThenBy(p => p.cost).First();
        }
    }

    /// <summary>
    /// Shortest routes along the streets (BNA polylines) from a gateway to base routers: the
    /// street points are graph nodes joined along each polyline and wherever two points are
    /// closer than the implicit connection distance.
    /// </summary>
    internal class Reaching
    {
        GraphCalcSettings settings;
        public Projection ATMProjection;
        List<LatLongPt> points = new List<LatLongPt>();
        Dictionary<int, LatLongPt> indexToPoint = new Dictionary<int, LatLongPt>();
        List<List<KeyValuePair<int, double>>> adjacency = new List<List<KeyValuePair<int, double>>>();
        double[] dist;
        int[] previous;
        double implicitKM = 0.05;
        List<int> seeds = new List<int>();

        public Reaching(GraphCalcSettings settings) { this.settings = settings; }

        public void SetupBnaPoints(List<LatLongPts> streets)
        {
            points = new List<LatLongPt>();
            adjacency = new List<List<KeyValuePair<int, double>>>();
            foreach (LatLongPts line in streets)
            {
                for (int i = 0; i < line.Count; i++)
                {
                    points.Add(line[i]);
                    adjacency.Add(new List<KeyValuePair<int, double>>());
                    if (i > 0) link(points.Count - 2, points.Count - 1);
                }
            }
        }

        void link(int a, int b)
        {
            double d = Bearing.getDistance(points[a], points[b]);
            adjacency[a].Add(new KeyValuePair<int, double>(b, d));
            adjacency[b].Add(new KeyValuePair<int, double>(a, d));
        }

        public void SetUpIndexToPointDictionary()
        {
            indexToPoint = new Dictionary<int, LatLongPt>();
            for (int i = 0; i < points.Count; i++) indexToPoint[i] = points[i];
        }

        /// <summary>Joins street points closer than km (cells of that size find the pairs).</summary>
        public void MakeImplicitConnectionsForCloseEnoughPts(double km)
        {
            implicitKM = km;
            if (km <= 0) return;
            double degLat = km / BnaLength.KM_PER_DEGREE;
            Dictionary<long, List<int>> cells = new Dictionary<long, List<int>>();
            for (int i = 0; i < points.Count; i++)
            {
                long cx = (long)Math.Floor(points[i].longitude / degLat), cy = (long)Math.Floor(points[i].latitude / degLat);
                for (long dx = -1; dx <= 1; dx++)
                    for (long dy = -1; dy <= 1; dy++)
                    {
                        List<int> l;
                        if (!cells.TryGetValue(((cx + dx) << 32) ^ (cy + dy), out l)) continue;
                        foreach (int j in l)
                            if (Bearing.getDistance(points[i], points[j]) < km && !adjacency[i].Any(kv => kv.Key == j)) link(i, j);
                    }
                List<int> mine;
                if (!cells.TryGetValue((cx << 32) ^ cy, out mine)) cells[(cx << 32) ^ cy] = mine = new List<int>();
                mine.Add(i);
            }
        }

        public void SetupArrays()
        {
            dist = new double[points.Count];
            previous = new int[points.Count];
        }

        /// <summary>
        /// Starts the search at the street points within the implicit connection distance of
        /// the gateway, or at the nearest one.
        /// </summary>
        public void FillInitialQueWithCloseEnoughPts(LatLongPt gateway)
        {
            SetupArrays();
            seeds = new List<int>();
            int nearest = -1;
            double nearestD = double.MaxValue;
            for (int i = 0; i < points.Count; i++)
            {
                dist[i] = double.MaxValue;
                previous[i] = -1;
                double d = Bearing.getDistance(gateway, points[i]);
                if (d < implicitKM) { seeds.Add(i); dist[i] = d; }
                if (d < nearestD) { nearestD = d; nearest = i; }
            }
            if (seeds.Count == 0 && nearest >= 0) { seeds.Add(nearest); dist[nearest] = nearestD; }
        }

        public List<uro> getCandidateRoutersCloseToGateway(LatLongPt gateway, List<uro> routers, double maxKM)
        {
            return routers.Where(r => r.getDistanceKM(gateway) <= maxKM).ToList();
        }

        /// <summary>
        /// Shortest street routes from the seeded gateway to each router (joined at its nearest
        /// street point); the cost is the route length in km.
        /// </summary>
        public List<FiberPath> FindBestPaths(int gatewayIndex, LatLongPt gateway, List<uro> routers)
        {
            SortedSet<Tuple<double, int>> queue = new SortedSet<Tuple<double, int>>();
            foreach (int s in seeds) queue.Add(Tuple.Create(dist[s], s));
            while (queue.Count > 0)
            {
                var top = queue.Min;
                queue.Remove(top);
                int u = top.Item2;
                foreach (var kv in adjacency[u])
                {
                    double nd = dist[u] + kv.Value;
                    if (nd < dist[kv.Key])
                    {
                        if (dist[kv.Key] != double.MaxValue) queue.Remove(Tuple.Create(dist[kv.Key], kv.Key));
                        dist[kv.Key] = nd;
                        previous[kv.Key] = u;
                        queue.Add(Tuple.Create(nd, kv.Key));
                    }
                }
            }
            List<FiberPath> paths = new List<FiberPath>();
            foreach (uro r in routers)
            {
                LatLongPt rp = r.getLatLongPt();
                int best = -1;
                double bestD = double.MaxValue;
                for (int i = 0; i < points.Count; i++)
                {
                    if (dist[i] == double.MaxValue) continue;
                    double d = Bearing.getDistance(rp, points[i]);
                    if (d < bestD) { bestD = d; best = i; }
                }
                if (best < 0) continue;
                LatLongPts route = new LatLongPts();
                route.Add(rp);
                for (int i = best; i >= 0; i = previous[i]) route.Add(points[i]);
                paths.Add(new FiberPath(gatewayIndex, gateway, r, route, bestD + dist[best]));
            }
            return paths;
        }
    }

    /// <summary>Calculation settings: depth and ranges of the hops, fiber options.</summary>
    internal class CalculationSettings : FieldEditDlg
    {
        public CalculationSettings(CalcProj cp) : base("Calculation Settings", cp.depthAndRange) { }
    }

    internal class SamplingGridSetup : FieldEditDlg
    {
        public SamplingGridSetup(SamplingGrid grids) : base("Sampling Grids", grids) { }
    }

    internal class SetupSimulation : FieldEditDlg
    {
        public SetupSimulation(CreateUrosAndConvertSettings settings, int rawCount)
            : base("Setup Simulation (" + rawCount + " meters)", settings) { }
    }
}
