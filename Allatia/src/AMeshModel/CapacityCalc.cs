using System;
using System.Collections.Generic;
using System.Linq;
using BraleVio;

namespace AMeshModel
{
    /// <summary>
    /// Capacity-limited routing. Graph IDs 1..txCount are routers and a meter or repeater is its
    /// raw index plus txCount; the edge lists are router-meter (tm), router-repeater (tr),
    /// meter-meter (mm) and repeater links (rrm), each edge carrying its margin. Meters are
    /// chained onto routers nearest first: each chain starts at a meter linked to a router, and
    /// grows through the strongest links while a node has room for children (meterLimit, or
    /// repeaterBaseLimit for a base repeater), the hop limit is kept and the router has room
    /// (routerLimit). A node joins a chain no more hops from its router than it is from its
    /// nearest router; when sideways hopping is allowed, the nodes no chain took so are then
    /// joined one hop more.
    /// </summary>
    public class CapacityCalc
    {
        public int txCount;
        int firstRep, lastRep, firstBase;
        public List<Edgez> tm, tr, mm, rrm;
        public CapacityRouting capacityRouting = new CapacityRouting();
        public ProgressBarDlg m_ProgressBarDlg = new ProgressBarDlg();
        public List<meterConnectingTable> meterCNXTable = new List<meterConnectingTable>();
        public List<simpleMeterChain> goodMeterChains = new List<simpleMeterChain>();
        public List<int> RF_IsolatedPtsList = new List<int>();
        public List<int> IsolatedPtsList = new List<int>();
        public List<int> failedMeters = new List<int>();
        public Dictionary<int, int> edgeToMeterType = new Dictionary<int, int>();
        public List<int> activeTx = new List<int>();
        public string outputOfStudy = "";
        public bool UseOptionalRepeaters;
        public int[] ServerLoading;

        List<int> vetoList = new List<int>();
        List<int> priorityList = new List<int>();
        Dictionary<int, List<Edgez>> links = new Dictionary<int, List<Edgez>>();
        int[] hopFromRouter = new int[0];
        bool[] allowedTx;
        int maxAssign = int.MaxValue;
        bool balancedAssign;

        public CapacityCalc(int maxtxid, int firstrep, int lastrep, List<Edgez> tm, List<Edgez> tr, List<Edgez> mm, List<Edgez> rrm)
        {
            txCount = maxtxid;
            firstRep = firstrep;
            lastRep = lastrep;
            firstBase = lastrep + 1;
            this.tm = tm;
            this.tr = tr;
            this.mm = mm;
            this.rrm = rrm;
            ResetServerLoading();
            SetupActiveTXList();
        }

        public int getfirstRepeaterIndex() { return firstRep; }
        public int getLastRepeaterIndex() { return lastRep; }
        public int getfirstRepeaterWithOffset() { return firstRep + txCount; }
        public void setfirstBaseRepeaterIndex(int i) { firstBase = i; }
        public int getfirstBaseRepeaterIndexWithOffset() { return firstBase + txCount; }

        /// <summary>Bridge or base repeater.</summary>
        public bool IsMeterIDAnyRepeater(int id) { return id >= getfirstRepeaterWithOffset() && id <= lastRep + txCount; }

        public bool IsMeterABaseRepeater(int id) { return id >= getfirstBaseRepeaterIndexWithOffset() && id <= lastRep + txCount; }

        bool isBridgeRepeater(int id) { return IsMeterIDAnyRepeater(id) && !IsMeterABaseRepeater(id); }

        public void SetOptionalRepeaters(bool use) { UseOptionalRepeaters = use; }

        public void setRunParameters(CapacityRouting cr)
        {
            capacityRouting = cr;
            simpleMeterChain.maxMeterCapacity = cr.meterLimit;
            simpleMeterChain.maxRepeaterCapacity = cr.repeaterBaseLimit;
        }

        public void SetVetoList(List<int> veto) { vetoList = new List<int>(veto); }

        public void SetupActiveTXList()
        {
            activeTx = Enumerable.Range(1, Math.Max(0, txCount)).ToList();
        }

        public void ResetServerLoading() { ServerLoading = new int[txCount + 1]; }

        /// <summary>
        /// Adds the reverse of every link between two meters or repeaters, then sorts the lists.
        /// </summary>
        public void SymmetrizeAndSortLists()
        {
            foreach (List<Edgez> l in new List<Edgez>[] { mm, rrm })
            {
                HashSet<long> have = new HashSet<long>(l.Select(e => key(e.head, e.tail)));
                foreach (Edgez e in l.ToList())
                {
                    if (have.Add(key(e.tail, e.head)))
                    {
                        Edgez r = new Edgez(e.tail, e.head, e.limited);
                        r.setPower(e.getPower());
                        l.Add(r);
                    }
                }
                l.Sort();
            }
        }

        static long key(int a, int b) { return ((long)a << 32) | (uint)b; }

        bool usable(int id)
        {
            if (vetoList.Contains(id)) return false;
            return !isBridgeRepeater(id) || UseOptionalRepeaters;
        }

        int maxNode()
        {
            int max = txCount;
            foreach (int k in edgeToMeterType.Keys) max = Math.Max(max, k);
            foreach (List<Edgez> l in new List<Edgez>[] { tm, tr, mm, rrm })
                foreach (Edgez e in l) max = Math.Max(max, Math.Max(e.head, e.tail));
            return max;
        }

        /// <summary>
        /// True when Cancel was pressed in the progress window: the window is then closed and the
        /// user told, as the propagation step does.
        /// </summary>
        bool cancelled(int done, int all)
        {
            if (!m_ProgressBarDlg.UpdateUserProgress(done, all)) return false;
            m_ProgressBarDlg.SetUserProgressDone();
            System.Windows.Forms.MessageBox.Show("Cancel Pressed - calculation aborted.");
            return true;
        }

        /// <summary>
        /// The links each node can use (vetoed and unused optional repeaters left out), and the
        /// hops of each node from the nearest router. False only when the user cancelled; a study
        /// without links still completes.
        /// </summary>
        public bool setupAllHoppingPairsWithVetoList()
        {
            links = new Dictionary<int, List<Edgez>>();
            int list = 0;
            foreach (List<Edgez> l in new List<Edgez>[] { tm, tr, mm, rrm })
            {
                if (cancelled(list++, 4)) return false;
                foreach (Edgez e in l)
                {
                    if ((e.head > txCount && !usable(e.head)) || (e.tail > txCount && !usable(e.tail))) continue;
                    addLink(e.head, e);
                    addLink(e.tail, e);
                }
            }
            int n = maxNode() + 1;
            hopFromRouter = new int[n];
            for (int i = 0; i < n; i++) hopFromRouter[i] = -1;
            Queue<int> q = new Queue<int>();
            foreach (int t in activeTx) if (t < n) { hopFromRouter[t] = 0; q.Enqueue(t); }
            while (q.Count > 0)
            {
                int u = q.Dequeue();
                List<Edgez> lu;
                if (!links.TryGetValue(u, out lu)) continue;
                foreach (Edgez e in lu)
                {
                    int v = other(e, u);
                    if (v <= txCount || hopFromRouter[v] >= 0) continue;
                    hopFromRouter[v] = hopFromRouter[u] + 1;
                    q.Enqueue(v);
                }
            }
            return true;
        }

        void addLink(int node, Edgez e)
        {
            List<Edgez> l;
            if (!links.TryGetValue(node, out l)) links[node] = l = new List<Edgez>();
            if (!l.Contains(e)) l.Add(e);
        }

        static int other(Edgez e, int u) { return e.head == u ? e.tail : e.head; }

        public void SetupMeterConnectTableList()
        {
            int n = maxNode() + 1;
            meterCNXTable = new List<meterConnectingTable>(n);
            for (int i = 0; i < n; i++)
            {
                meterConnectingTable t = new meterConnectingTable(i);
                int mt;
                if (edgeToMeterType.TryGetValue(i, out mt)) t.theMeterType = mt;
                meterCNXTable.Add(t);
            }
        }

        /// <summary>
        /// Each node's table lists the nodes nearer a router that it links to: their hop from the
        /// router and the link margin in whole dB.
        /// </summary>
        public void AddAllMeterToTableInOneGo()
        {
            foreach (meterConnectingTable t in meterCNXTable)
            {
                t.mhb.Clear();
                List<Edgez> l;
                if (t.id <= txCount || t.id >= hopFromRouter.Length || !links.TryGetValue(t.id, out l)) continue;
                foreach (Edgez e in l)
                {
                    int v = other(e, t.id);
                    if (v < hopFromRouter.Length && hopFromRouter[v] >= 0 && hopFromRouter[v] < hopFromRouter[t.id])
                        t.mhb.Add(new MeterHopBars(v, hopFromRouter[v], (short)e.getPower()));
                }
            }
        }

        public void SortMeterConnectingTable()
        {
            foreach (meterConnectingTable t in meterCNXTable) t.mhb.Sort();
        }

        /// <summary>
        /// Meters and usable repeaters, fewest hops from a router first, then strongest link.
        /// </summary>
        public void CreateMeterPriorityList(int firstRepeaterWithOffset)
        {
            priorityList = meterCNXTable.Where(t => t.id > txCount && usable(t.id))
                .OrderBy(t => t.id < hopFromRouter.Length && hopFromRouter[t.id] >= 0 ? hopFromRouter[t.id] : int.MaxValue)
                .ThenByDescending(t => t.mhb.Count > 0 ? t.mhb[0].bars : short.MinValue)
                .ThenBy(t => t.id)
                .Select(t => t.id).ToList();
        }

        Edgez bestRouterLink(int node)
        {
            List<Edgez> l;
            if (!links.TryGetValue(node, out l)) return null;
            return l.Where(e => other(e, node) <= txCount && activeTx.Contains(other(e, node)) && ServerLoading[other(e, node)] < capacityRouting.routerLimit)
                .OrderByDescending(e => e.getPower()).FirstOrDefault();
        }

        /// <summary>
        /// Builds the chains; the repeaters in vetoRepeaters are not used. Unplaced nodes end up
        /// in RF_IsolatedPtsList (no link at all), IsolatedPtsList (no route to a router, the RF
        /// isolated included) or failedMeters (routes exist but no capacity or hops were left).
        /// False only when the user cancelled; finding no chain is no failure.
        /// </summary>
        public bool ConstructChainsfromPriorityList(List<int> vetoRepeaters, List<int> startList)
        {
            foreach (int v in vetoRepeaters) if (!vetoList.Contains(v)) vetoList.Add(v);
            goodMeterChains = new List<simpleMeterChain>();
            RF_IsolatedPtsList = new List<int>();
            IsolatedPtsList = new List<int>();
            failedMeters = new List<int>();
            ResetServerLoading();
            foreach (meterConnectingTable t in meterCNXTable) t.indexChainList = -1;

            List<int> roots = startList ?? priorityList;
            for (int r = 0; r < roots.Count; r++)
            {
                int root = roots[r];
                if (r % 100 == 0 && cancelled(r, roots.Count)) return false;
                if (meterCNXTable[root].indexChainList != -1 || vetoList.Contains(root)) continue;
                Edgez toRouter = bestRouterLink(root);
                if (toRouter == null) continue;
                int tx = other(toRouter, root);
                simpleMeterChain chain = new simpleMeterChain(goodMeterChains.Count + 1);
                chain.meterIDS.Add(root);
                chain.parentIndices.Add((short)tx);
                chain.hopValues.Add(0);
                meterCNXTable[root].indexChainList = chain.listID;
                ServerLoading[tx]++;
                grow(chain, 0);
                goodMeterChains.Add(chain);
            }
            // Sideways links only take the nodes no chain reached forward, so a node another
            // router hears directly is not drawn one hop deeper onto this one.
            for (int c = 0; c < goodMeterChains.Count && capacityRouting.AllowSidewaysHoping; c++)
            {
                if (c % 100 == 0 && cancelled(c, goodMeterChains.Count)) return false;
                grow(goodMeterChains[c], 1);
            }

            foreach (meterConnectingTable t in meterCNXTable)
            {
                if (t.id <= txCount || t.indexChainList != -1 || !usable(t.id)) continue;
                if (!links.ContainsKey(t.id))
                {
                    RF_IsolatedPtsList.Add(t.id);
                    IsolatedPtsList.Add(t.id);
                }
                else if (t.id >= hopFromRouter.Length || hopFromRouter[t.id] < 0)
                {
                    IsolatedPtsList.Add(t.id);
                }
                else
                {
                    failedMeters.Add(t.id);
                    t.indexChainList = -99;
                }
            }
            outputOfStudy = "\nchains: " + goodMeterChains.Count + "  meters on chains: " + goodMeterChains.Sum(c => c.meterCount())
                + "  isolated: " + IsolatedPtsList.Count + " (no link " + RF_IsolatedPtsList.Count + ")  failed: " + failedMeters.Count + "\n";
            return true;
        }

        /// <summary>
        /// Adds to the chain, strongest links first, the free nodes its members link to that lie
        /// no more than extra hops deeper than from their nearest router.
        /// </summary>
        void grow(simpleMeterChain chain, int extra)
        {
            int tx = chain.parentIndices[0];
            List<int> children = chain.meterIDS.Select(i => 0).ToList();
            for (int i = 1; i < chain.parentIndices.Count; i++) children[chain.parentIndices[i]]++;
            for (int p = 0; p < chain.meterIDS.Count && ServerLoading[tx] < capacityRouting.routerLimit; p++)
            {
                int u = chain.meterIDS[p];
                if (chain.hopValues[p] + 1 > capacityRouting.HoppingMax) continue;
                int room = (IsMeterABaseRepeater(u) ? simpleMeterChain.maxRepeaterCapacity : simpleMeterChain.maxMeterCapacity) - children[p];
                List<Edgez> lu;
                if (!links.TryGetValue(u, out lu)) continue;
                foreach (Edgez e in lu.OrderByDescending(x => x.getPower()))
                {
                    int v = other(e, u);
                    if (room <= 0 || ServerLoading[tx] >= capacityRouting.routerLimit) break;
                    if (v <= txCount || meterCNXTable[v].indexChainList != -1 || !usable(v)) continue;
                    if (chain.hopValues[p] + 2 > hopFromRouter[v] + extra) continue;
                    chain.meterIDS.Add(v);
                    chain.parentIndices.Add((short)p);
                    chain.hopValues.Add((short)(chain.hopValues[p] + 1));
                    children.Add(0);
                    meterCNXTable[v].indexChainList = chain.listID;
                    chain.HasBaseRepeaters |= IsMeterABaseRepeater(v);
                    ServerLoading[tx]++;
                    room--;
                }
            }
        }

        /// <summary>
        /// Before a second pass: failed meters are tried again, first in the priority list, and
        /// each node may take extraNodes more children.
        /// </summary>
        public void AddExtraNodesForBigChainsAndFailingMeters(int extraNodes)
        {
            simpleMeterChain.maxMeterCapacity += extraNodes;
            priorityList = failedMeters.Concat(priorityList.Where(i => !failedMeters.Contains(i))).ToList();
            foreach (int f in failedMeters) meterCNXTable[f].indexChainList = -1;
        }

        public simpleMeterChain GetChainFromID(int id)
        {
            return goodMeterChains.Find(c => c.listID == id);
        }

        public Edgez GetEdgeXXFromAllPairs(int a, int b)
        {
            List<Edgez> l;
            if (!links.TryGetValue(a, out l)) return null;
            return l.Find(e => (e.head == a && e.tail == b) || (e.head == b && e.tail == a));
        }

        public List<int> GetRepeatersInUse(out int firstBaseRepeaterWithOffset)
        {
            firstBaseRepeaterWithOffset = getfirstBaseRepeaterIndexWithOffset();
            return goodMeterChains.SelectMany(c => c.meterIDS).Where(IsMeterIDAnyRepeater).ToList();
        }

        public int GetNumberOfReapetersInUse()
        {
            int first;
            return GetRepeatersInUse(out first).Count(isBridgeRepeater);
        }

        /// <summary>
        /// The optional (bridge) repeaters that carry other nodes, and those that carry none.
        /// </summary>
        public void getOptionalRepeaterUsage(out List<int> good, out List<int> bad)
        {
            good = new List<int>();
            bad = new List<int>();
            for (int id = getfirstRepeaterWithOffset(); id < getfirstBaseRepeaterIndexWithOffset() && id <= lastRep + txCount; id++)
            {
                simpleMeterChain c = id < meterCNXTable.Count ? GetChainFromID(meterCNXTable[id].indexChainList) : null;
                int pos = c == null ? -1 : c.meterIDS.IndexOf(id);
                if (pos >= 0 && c.parentIndices.Skip(1).Contains((short)pos)) good.Add(id); else bad.Add(id);
            }
        }

        public int[] GetRawAssignmentsPerTX()
        {
            int[] a = new int[txCount + 1];
            foreach (simpleMeterChain c in goodMeterChains)
            {
                int tx = c.parentIndices[0];
                if (tx > 0 && tx <= txCount) a[tx] += c.partialAssignment > 0 ? c.partialAssignment : c.meterCount();
            }
            return a;
        }

        /// <summary>
        /// Meters per router into loading; unassigned counts the meters on chains with no router
        /// or beyond a router's share.
        /// </summary>
        public void GetAssignmentStats(int[] loading, out int unassigned)
        {
            unassigned = 0;
            int[] a = GetRawAssignmentsPerTX();
            Array.Copy(a, loading, Math.Min(a.Length, loading.Length));
            foreach (simpleMeterChain c in goodMeterChains)
            {
                int tx = c.parentIndices[0];
                if (tx <= 0 || tx > txCount) unassigned += c.meterCount();
                else if (c.partialAssignment > 0) unassigned += c.meterCount() - c.partialAssignment;
            }
        }

        public void ServerDiagostic()
        {
            outputOfStudy = "\nRouter loading:";
            for (int t = 1; t <= txCount; t++) outputOfStudy += "\n router " + t + ": " + ServerLoading[t];
            outputOfStudy += "\n";
        }

        public string ServerDiagosticAndTraffic(double[] traffic, List<string> txNames)
        {
            int[] a = GetRawAssignmentsPerTX();
            string s = "Router loading and traffic:";
            for (int t = 1; t <= txCount; t++)
            {
                string name = t < txNames.Count ? txNames[t] : t.ToString();
                s += "\n " + name + ": meters " + a[t] + "  traffic " + (t < traffic.Length ? traffic[t] : 0).ToString("0.##");
            }
            return s + "\n";
        }

        public void InitializeServerAssignment(bool balanced, bool nearest, bool[] selectedTx, int maxAssignPerTx)
        {
            balancedAssign = balanced || !nearest;
            allowedTx = selectedTx;
            maxAssign = maxAssignPerTx;
        }

        bool txAllowed(int tx) { return tx > 0 && tx <= txCount && (allowedTx == null || (tx < allowedTx.Length && allowedTx[tx])); }

        /// <summary>
        /// Each chain (largest first) goes to a selected router its root links to: the least
        /// loaded with balancing, else the strongest link, as long as it has room; a chain that
        /// only partly fits is cut to the room left, one that does not fit at all gets no router.
        /// </summary>
        public void MakeAssignmenstForGoodChains()
        {
            assign(goodMeterChains.OrderByDescending(c => c.meterCount()).ToList());
        }

        /// <summary>
        /// As MakeAssignmenstForGoodChains, the chains whose root is nearest a router (strongest
        /// link) first.
        /// </summary>
        public void MakeAssignmenstForGoodChainsNearest()
        {
            assign(goodMeterChains.OrderByDescending(c => rootLinks(c).Select(e => e.getPower()).DefaultIfEmpty(double.MinValue).Max()).ToList());
        }

        IEnumerable<Edgez> rootLinks(simpleMeterChain c)
        {
            List<Edgez> l;
            int root = c.meterIDS[0];
            return links.TryGetValue(root, out l) ? l.Where(e => txAllowed(other(e, root))) : Enumerable.Empty<Edgez>();
        }

        void assign(List<simpleMeterChain> chains)
        {
            ResetServerLoading();
            foreach (simpleMeterChain c in chains)
            {
                int root = c.meterIDS[0];
                List<Edgez> cands = rootLinks(c).ToList();
                c.partialAssignment = 0;
                if (cands.Count == 0) { c.parentIndices[0] = -1; continue; }
                Edgez best = balancedAssign
                    ? cands.OrderBy(e => ServerLoading[other(e, root)]).ThenByDescending(e => e.getPower()).First()
                    : cands.OrderByDescending(e => e.getPower()).First();
                int tx = other(best, root);
                int room = maxAssign - ServerLoading[tx];
                if (room <= 0) { c.parentIndices[0] = -1; continue; }
                c.parentIndices[0] = (short)tx;
                if (room < c.meterCount()) c.partialAssignment = room;
                ServerLoading[tx] += Math.Min(room, c.meterCount());
            }
        }
    }
}
