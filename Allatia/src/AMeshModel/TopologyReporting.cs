/*
 * Runs a graph analysis of a mesh of routers (transmitters) and meters inside a form, then shows
 * two text reports: a topology summary with cut, vulnerable and unserved meters, and an optional
 * per-meter report of hop chains back to routers. A button click copies the controls into
 * linkRedundancyData and starts RunLinkAnalysisAction on a background task through
 * qCalcHolder.waitOwner. That method gathers edges with CollectAllEdges, flattens them into
 * formEdgeList and calls MakeGraphPresentation. For the link report it then builds a sorted
 * adjacency list and a table of best hop chains per router. Results travel back in
 * actionReturnTuple to RunCompleted, which writes both text boxes on the UI thread. Edges, point
 * lists and the adjacency list are cached in fields and reused when the depth and flags allow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Threading.Tasks;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using PairIntVector = System.Collections.Generic.List<AMeshModel.PairIntVal>;
using GraphListType = System.Collections.Generic.List<System.Collections.Generic.Dictionary<AMeshModel.PairInt, float>>;
using EdgeList = System.Collections.Generic.Dictionary<AMeshModel.PairInt, float>;
using allatia.arrayGraphs;

namespace AMeshModel
{
    /// <summary>
    /// A tool window that owns all state for repeated analysis runs. Fields cache work between
    /// runs, so the order of settings changes and button clicks affects how much gets recomputed.
    /// </summary>
    public class TopologyReporting : Form
    {
        /// <summary>
        /// Set by the click handlers just before each run. When false, RunLinkAnalysisAction
        /// returns after the topology summary and skips building the hop-chain table.
        /// </summary>
        bool ShowLinkReport;
        

       
         bool EdgeInit = false;
        /// <summary>
        /// Guards each graphEE slot write and the shared edgeCount and finCount counters inside the
        /// parallel edge collection.
        /// </summary>
        readonly object graphObjectLock = new object();
        /// <summary>
        /// Cache key for bigList. The start value -999 can never match the limit key, which is 0 or
        /// the numeric control's value, so the first link report always builds bigList.
        /// </summary>
        int bigListrunwithLimit = -999;
        /// <summary>
        /// Set by RunCompleted when the run reported user cancellation, so EnableControls keeps
        /// Save disabled until a run finishes normally.
        /// </summary>
        bool badRun;
        
        /// <summary>
        /// Stores the collaborators only. Control values are loaded later in
        /// TopologyReporting_Load, and the mesh cache is prepared on the first run.
        /// </summary>
        public TopologyReporting(quickCalcHolder qch, int activeTx, LinkRedundancyData _lard)
        {
            linkRedundancyData = _lard;
            activeTXID = activeTx;
            qCalcHolder = qch;
            
            this.InitializeComponent();
        }

        /// <summary>
        /// Maps each point's meterIndex to its Local_index, which is its node number in the graph.
        /// Every point must be a MeterBase, or the cast throws. If two points share a meterIndex,
        /// the later one wins.
        /// </summary>
        private Dictionary<int, int> createDictMIToLocalIndex( List<PtResultI> pts )
        {
            Dictionary<int, int> ret = new Dictionary<int, int>();
            foreach ( PtResultI pt in pts )
            {
                ret[((MeterBase)pt).meterIndex] = pt.Local_index;
            }
            return ret;
        }

        /// <summary>
        /// Copies num_of_servers into routerCount, but only for meters that already have an entry.
        /// New meters are never added. Each changed value is written back into the dictionary under
        /// its key.
        /// </summary>
        void updateSortEssentials(Dictionary<int, SortEssentials> dictSortEssentials, List<ReportPt> pts )
        {
            foreach ( ReportPt rpt in pts )
            {
                SortEssentials se;
                if ( dictSortEssentials.TryGetValue(rpt.meterIndex , out se ))
                {
                    if (se.routerCount != rpt.num_of_servers)
                    {
                        se.routerCount = rpt.num_of_servers;
                        dictSortEssentials[rpt.meterIndex] = se;
                    }
                }
            }
        }
        

        /// <summary>
        /// Builds one adjacency graph from formEdgeList with routers 1..LLPI.Count-1. The graph
        /// report is made at hopNo+1. Then, for each router, the method reads that router's report
        /// points from file and marks cut nodes, server coverage and cut counts on them. It writes
        /// each router's report file back and returns the assembled notes text. formEdgeList must
        /// be filled before the call.
        /// </summary>
        private string MakeGraphPresentation(List<List<PtResultI>> LLPI, int maxID, int hopNo )
        {
            
            List<AMeshModel.TopoResult> theResults = new List<AMeshModel.TopoResult>();

            // Stored server counts are refreshed only when the run depth equals the configured
            // HopLimit. Runs at any other depth only report.
            bool updateServerCounts = hopNo == qCalcHolder.scaleableMeshControl.HopLimit;
            string notes = (updateServerCounts ? " Updating " : "  Not updating") + " server counts for results," +
                (runEntire ? " using entre network" : " only using routers indepdently") + " to set reports for cut and vulnerable points and number of servers available.\n";
            // When not updating, an empty dictionary is used. It is neither filled nor saved
            // afterwards.
            var sortEssentials = updateServerCounts ? ScalableMesh.GetSortEssentialsAsDictinaryofMI() : new Dictionary<int, SortEssentials>();
            // Emptied here so the vulnerable-meter list reflects only this run before the link
            // report reads it.
            this.cutNodesMI.Clear();


            int numberofRoutes = LLPI.Count;
            List<int> routerList = new List<int>();

            // Index 0 of LLPI is not a router. For example, LLPI.Count 4 gives routers 1, 2, 3.
            for ( int ii = 1; ii < numberofRoutes ; ii++ )
            {
                routerList.Add(ii);
            }

            var adjList = new allatia.arrayGraphs.AdjacencyListGraph(maxID, routerList, formEdgeList);
            var gr = adjList.makeGraphReport(routerList, hopNo + 1);

            // The graph counts the routers, one extra node and the meters. For example, NodeCount
            // 100 with 4 routes gives 100-4-1 = 95 meters.
            int meterCounts = gr.NodeCount - numberofRoutes - 1;
            notes += "Meter count" + meterCounts + "   edgecount " + this.formEdgeList.Count + "  hopping depth " + hopNo + "\n";

            // The arrays have one slot per router index plus one. serverCounts is indexed by a
            // meter's coverage count, so coverage must stay between 0 and numberofRoutes.
            var cutNodesByRouter = new List<int>[numberofRoutes+1];
            var vulNodesByRouter = new List<int>[numberofRoutes+1];
            var serverCounts = new int [numberofRoutes + 1];
            for ( int ii = 0 ; ii < numberofRoutes + 1 ; ii ++ )
            {
                cutNodesByRouter[ii] = new List<int>();
                vulNodesByRouter[ii] = new List<int>();
                serverCounts[ii] = 0;
            }
            int TxCount = qCalcHolder.txPoints.Count;

            // Walks the transmitters, not LLPI. LLPI therefore needs at least txPoints.Count
            // lists.
            for ( int ii = 1; ii < qCalcHolder.txPoints.Count ; ii ++)
            {
                Dictionary<int, int> Index2NodeNumber = createDictMIToLocalIndex(LLPI[ii]);

                int meterCount = 0, notTopoAnalysised = 0, vulnerableCount=0, cutCount=0, noServerConnection=0;
                // Process each tx to 
                // count number of meters
                // flag cut nodes
                // count number of vulnerable
                // count number of no links
                string txName = qCalcHolder.txPoints[ii].Label;

                List<ReportPt> meterReports;
                // The report points come from the saved per-router file, with the router identity
                // forced to ii. The file must already exist for every router.
                ModelParameters.getReportPtsFromFileAndForceTXIdentity(out meterReports,txName, ii );
                
                foreach(ReportPt mrp in meterReports)
                {
                    int meterInGraphIndex;
                    // Meters in the file but not in this router's point list are tallied on their
                    // own and skip every other count and flag.
                    if ( Index2NodeNumber.TryGetValue(mrp.meterIndex, out meterInGraphIndex))
                    {
                        meterCount++;
                        if ( gr.CutNodes.Contains(meterInGraphIndex))
                        {
                            cutNodesByRouter[ii].Add(mrp.meterIndex);
                            mrp.is_a_cut = true;
                        }
                        // coverageCount is the number of servers that reach the meter. It also
                        // selects the histogram bucket.
                        int num_of_serv = gr[meterInGraphIndex].coverageCount;
                        serverCounts[num_of_serv]++;
                        if ( num_of_serv == 0 )
                        {
                            noServerConnection++;
                        }
                        mrp.num_of_servers = num_of_serv;
                        int graphNodeCounts = gr[meterInGraphIndex].cutCount;
                        mrp.num_of_cuts = graphNodeCounts;
                        // int.MaxValue marks a node the graph report did not analyse. The report
                        // file stores -1 for it instead.
                        if ( graphNodeCounts == int.MaxValue)
                        {
                            notTopoAnalysised++;
                            mrp.num_of_cuts = -1;
                        }
                        else if ( graphNodeCounts > 0 )
                        {
                            vulnerableCount++;
                            vulNodesByRouter[ii].Add(mrp.meterIndex);
                            // Vulnerable meters (cutCount > 0) are recorded here. The link report
                            // uses this list to flag hop links. The list is cleared at the start
                            // of each run.
                            this.cutNodesMI.Add(mrp.meterIndex);
                        }
                    } else
                    {
                        cutCount++;      
                    }
                   
                }
               int cutNum =  cutNodesByRouter[ii].Count;
                string routerId = qCalcHolder.txPoints[ii].Label;
                // The total is taken from the llpi field, which is the same list
                // RunLinkAnalysisAction passes in as LLPI.
                int total = llpi[ii].Count;
                notes += "TXID : " + ii.ToString().PadRight(3) + " " + routerId.PadRight(8) + "  num meters " + total.ToString().PadRight(4) +
                    "  cut nodes " + cutNum.ToString().PadRight(3) +"  vulnerable nodes " + vulnerableCount.ToString().PadRight(3) +
                    "  no Coverage " + noServerConnection.ToString().PadRight(3) +
                    "\n";
                if ( updateServerCounts ) updateSortEssentials(sortEssentials, meterReports);
                // The report file is rewritten with the cut flags, server counts and cut counts
                // set above.
                qCalcHolder.WriteOutReportFile(ii, (meterReports));
                theResults.Add(new TopoResult(ii, meterReports.Count, 0, cutNum, vulnerableCount, noServerConnection));

            }

            notes += TopoResult.GetsumReport(theResults, formEdgeList.Count) + "\n";
            int anyServerMI = 0;
            int cutNodesMI = 0, notTopoAnalysisedMI = 0;

            // Runs up to numberofRoutes inclusive to cover every histogram bucket. anyServerMI
            // skips bucket 0, so it counts meters reached by at least one server. Only non-empty
            // buckets are printed.
            for ( int ii = 0 ; ii <= numberofRoutes ; ii ++ )
            {
                cutNodesMI += cutNodesByRouter[ii].Count;
                notTopoAnalysisedMI += vulNodesByRouter[ii].Count;
                if ( ii > 0) anyServerMI += serverCounts[ii];
                if (serverCounts[ii] > 0)
                {
                    notes += "Nodes connected to " + ii + " Servers:  count is " + serverCounts[ii] + "\n";
                }
            }

            // Saving the sort file and then rebuilding the model's sort dictionaries must happen
            // in this order, so the dictionaries see the new router counts.
            if (updateServerCounts)
            {
                ScalableMesh.SaveSortEssentialsDictToFile(sortEssentials);
                qCalcHolder.Model.CreateSortFileDictionaries();
            }
            return (notes);
        }

        /// <summary>
        /// Callback run after the background action. Item1 replaces the summary box only when it is
        /// longer than 9 characters, so the 5-character "happy" placeholder never overwrites it.
        /// Item2 always goes to the link-report box.
        /// </summary>
        private void RunCompleted(TaskOwner w)
        {

            if (actionReturnTuple.Item1.Length > 9)
            {


                setTextSafeDfs(actionReturnTuple.Item1);
            }
            this.setTextSafeRep(actionReturnTuple.Item2);
            if (actionReturnTuple.Item2 == "user cancellation")
                badRun = true;
            else
                badRun = false;

            EnableControls(true);

        }

        /// <summary>
        /// BeginInvoke queues the call and returns at once, so the text may appear after this
        /// method has returned on a worker thread.
        /// </summary>
        private void setTextSafeDfs( string s )
        {
            if ( rtb_dfs.InvokeRequired )
            {
                rtb_dfs.BeginInvoke(new Action<string>(setTextSafeDfs), new object[] { s } );
                return;
            }
            rtb_dfs.Text = s;
            rtb_dfs.Refresh();
        }

        private void setTextSafeRep( string s )
        {
            if ( rtb_rep.InvokeRequired )
            {
                rtb_rep.BeginInvoke(new Action<string>(setTextSafeRep), new object[] { s } );
                return;
            }
            rtb_rep.Text = s;
            rtb_rep.Refresh();
        }

        /// <summary>
        /// Invoke is synchronous, so controls are enabled or disabled before the caller continues.
        /// </summary>
        internal void EnableControls(bool bEnable)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(EnableControls), new object[] { bEnable } );
                return;
            }
            butCalcAprox.Enabled = bEnable;
            butSaveReport.Enabled = bEnable;
            butClose.Enabled = bEnable;
            // Save also requires that the last run was not cancelled.
            butSave.Enabled = bEnable && (!badRun);
            butLinkRedundancy.Enabled = bEnable;
            butPrintLinks.Enabled = bEnable;
            but_format.Enabled = bEnable;
            numDepth.Enabled = bEnable;
            cx_run_entire.Enabled = bEnable;

        }

        /// <summary>
        /// Topology summary only. The link report is skipped.
        /// </summary>
        private void butCalcAprox_Click(object sender, EventArgs e)
        {
            ShowLinkReport = false;
            butLinkRedundancy_Inner(sender, e);
        }

        /// <summary>
        /// Topology summary followed by the inter-router hop-chain report.
        /// </summary>
        private void butLinkRedundancy_Click(object sender, EventArgs e)
        {
            ShowLinkReport = true;
            butLinkRedundancy_Inner(sender, e);
        }

        /// <summary>
        /// Shared start path for both run buttons. ControlsToInfo must come first, because the
        /// background action reads linkRedundancyData rather than the controls. If qCalcHolder is
        /// null, nothing starts and the controls stay enabled.
        /// </summary>
        private void butLinkRedundancy_Inner(object sender, EventArgs e)
        {
            ControlsToInfo();

            CleanupOnFirstStart();

            Action actFun;

            string progressText;
            if (qCalcHolder != null)
            {
                actFun = () =>
                {
                    // summaryText is cleared on the worker before each run.
                    qCalcHolder.summaryText = "";
                    RunLinkAnalysisAction();
                };
                progressText = "Run inter-router study";
                // Controls are disabled until RunCompleted re-enables them, which blocks a second
                // run while this one is active.
                EnableControls(false);
                qCalcHolder.waitOwner.progressControl = theProgress;
                qCalcHolder.waitOwner.RunWithCallback(progressText, true, actFun, RunCompleted, false);
            }
            return;
        }

        /// <summary>
        /// Runs once per form. It creates the TaskOwner tied to the progress control, turns on
        /// sideways streaming and reloads the saved cache into memory. TopologyReporting_FormClosed
        /// undoes the last two steps.
        /// </summary>
        private void CleanupOnFirstStart()
        {
            if (BeenStarted) return;
            if ( qCalcHolder != null )
            {
                qCalcHolder.waitOwner = new TaskOwner(theProgress, false);
                qCalcHolder.Model.pathManager.StreamingSideways = true;
                qCalcHolder.Model.pathManager.RereadSavedCacheIntoMemory();
            }

            BeenStarted = true;
        }

        string tempHeader = "";
        /// <summary>
        /// Running totals added to by ProcessGraph and ProcessGraphApprox. They accumulate across
        /// calls.
        /// </summary>
        int sumNum = 0, edgeNum = 0, cutNum = 0, vulNum = 0, noCoverNum = 0, nocoAnalysisNum = 0;
        quickCalcHolder qCalcHolder;

        int activeTXID;

        bool BeenStarted = false;

        bool showDetails = false;

        /// <summary>
        /// Item1 carries the summary text and Item2 the link report. On cancellation both hold
        /// "user cancellation", which RunCompleted tests to set badRun.
        /// </summary>
        Tuple<string, string> actionReturnTuple = new Tuple<string, string>("happy", "bad");

        /// <summary>
        /// Refreshed from linkRedundancyData only inside CollectAllEdges. When a run reuses cached
        /// edges, it keeps its previous value for the notes and the bigList key.
        /// </summary>
        bool runEntire = true;

        /// <summary>
        /// Returns true when the run was cancelled, otherwise false. It also returns false at once
        /// when neither flag is set. Base edges are stored one EdgeList per transmitter at its own
        /// index, with slot 0 left empty. Inter-router edges are added as up to two extra lists,
        /// transmitter-meter and then meter-meter. The resulting graphE layout is what
        /// RunLinkAnalysisAction checks through graphE.Count.
        /// </summary>
        bool CollectAllEdges(
            ref GraphListType graphE,
            List<List<PtResultI>> LLPI,
            ref string rtb_dfsText,
            bool getBase,
            bool getInterRouter)
        {

            bool returnValue = false;


            if (!(getBase || getInterRouter)) return (false);

            int LastTX = qCalcHolder.txPoints.Count;

            // The token source is handed to the progress control so its cancel can stop
            // Parallel.For, which then throws OperationCanceledException.
            var tokenSource = new System.Threading.CancellationTokenSource();
            var token = tokenSource.Token;

            theProgress.SetTokenSource(tokenSource);
            ParallelOptions parallelOptions = new ParallelOptions
            {
                CancellationToken = token,
            };

            int numThreads = AMeshModel.AdvancedMesh.numberOfThreads;

            // useProcessorCount overrides the configured thread count with the machine's processor
            // count.
            if (AMeshModel.AdvancedMesh.useProcessorCount)
            {
                numThreads = System.Environment.ProcessorCount;
            }

            parallelOptions.MaxDegreeOfParallelism = numThreads;

            theProgress.EnableCancel(true);

            int hopNo;

            rtb_dfsText = "";

            hopNo = linkRedundancyData.HopDepth;
            runEntire = linkRedundancyData.useInterRouterEdges;
            int vertexCount = LLPI.Count;
            // Kept in a field because RunLinkAnalysisAction later sizes the chain table from
            // transmitters.Count.
            transmitters = qCalcHolder.Model.GetTransmitters();

            bool SkipCache = false;

            rtb_dfsText = "Topology analysis: collecting graph edges.\n";
            
            GraphListType graphEE = new GraphListType();
            GraphListType GraphET = new GraphListType();

            // Recorded before collection starts. RunLinkAnalysisAction sets it to -1 after a
            // cancel so the next run collects again.
            graphCollectionDepth = hopNo;
            int edgeCount = 0;
            int finCount = 0;
            if ( getBase)
            {
                
                graphEE = new GraphListType();
                // One placeholder per transmitter, including unused slot 0, so each parallel
                // iteration writes to graphEE[txIndex] without resizing the list.
                for ( int ii = 0; ii < LastTX;  ii++ )
                {
                    graphEE.Add(new EdgeList());
                }
                try
                {
                    // The upper bound is exclusive, so transmitters 1..LastTX-1 are processed.
                    System.Threading.Tasks.Parallel.For(1, LastTX, parallelOptions, txIndex =>
                    {
                        TransmitterData txsite = transmitters[txIndex];
                        // The heavy edge computation runs outside the lock so iterations overlap.
                        // Only the store and the counters are serialized.
                        EdgeList edges = qCalcHolder.SetUpEdgesForLinkAnalysisNEW(txIndex, txsite, hopNo, LLPI[txIndex], SkipCache);
                        bool gotLock = false;
                        try
                        {
                            System.Threading.Monitor.Enter(graphObjectLock, ref gotLock);
                            graphEE[txIndex] = edges;
                            edgeCount += edges.Count;
                            finCount++;
                            qCalcHolder.waitOwner.SetText(" finished  " + finCount + "of " + (LastTX - 1) + "sectors,   edge count =" + edgeCount);
                            // return only ends this iteration's body, and other iterations keep
                            // running. The cancellation check after collection reports the cancel.
                            if (qCalcHolder.waitOwner.IsCancelled())
                            {
                                actionReturnTuple = new Tuple<string, string>("user cancellation", "user cancellation");
                                return;
                            }
                        }
                        finally
                        {
                            // The lock is released only if Monitor.Enter actually took it.
                            if (gotLock) System.Threading.Monitor.Exit(graphObjectLock);
                        }
                     
                    });
                }
                catch (OperationCanceledException )
                {
                    return true;
                }
            

            }
            // Only true when base edges were collected, because otherwise graphEE is empty and
            // this per-router listing is skipped.
            if ( graphEE.Count >= LastTX)
            {
                for ( int ii = 1; ii < qCalcHolder.txPoints.Count ; ii++ )
                {
                    rtb_dfsText += " edges_ " + ii + " " + graphEE[ii].Count + ", " ;
                }
            }
            rtb_dfsText += "total " + edgeCount + "\n";

            qCalcHolder.waitOwner.IsCancelled();

            if (getInterRouter && !qCalcHolder.waitOwner.IsCancelled())
            {
                bool taskCancel = false;

                rtb_dfsText += "Computing edges between radios assigned to different Routers \n";
                qCalcHolder.waitOwner.SetProgressAndText(55, "compute all   transmitter - meter edges");
                // When taskCancel comes back true, the transmitter-meter edges are dropped and not
                // appended.
                var txmsEdges = qCalcHolder.GetTMEdges(LLPI, parallelOptions, out taskCancel);
                if (!taskCancel)
                {
                    GraphET.Add(txmsEdges);
                    edgeCount += txmsEdges.Count;

                    rtb_dfsText += "Computing alternative transmitter-meter edges,  found:" + txmsEdges.Count + "\n";
                }

                qCalcHolder.waitOwner.SetProgressAndText(55, "Computing trans-router   meter to meter edges.");
                bool limitEdgeCount = linkRedundancyData.limitInterRouterEdgeCount;
                int edgeLimit = linkRedundancyData.interRouterEdgeCountLimit;

                // The meter-to-meter edges between routers can be capped per the edge-limit
                // settings.
                var mmEdges = qCalcHolder.setupEdgeforTransRouterLinking(LLPI, parallelOptions, limitEdgeCount,edgeLimit,out taskCancel );
                if (!taskCancel)
                {
                    GraphET.Add(mmEdges);
                    edgeCount += mmEdges.Count;
                    rtb_dfsText += "Computing edges between meters assigned to different routers, found: " + mmEdges.Count + " \n";
                }
                qCalcHolder.waitOwner.SetProgressAndText(98, "Finished building dictionaries and running topological analysis for whole system.");
            }
            else
            {
                rtb_dfsText += "Not collecting Trans-router edges. Cut nodes and vulnerabilites will be reported for the partial graphs. ";
                qCalcHolder.waitOwner.SetProgressAndText(98, "Finished  building dictionaries and running topological analysis each router indepently");
            }

            // With inter-router only, the new lists are appended to the cached base in graphE.
            // With base only, graphE is replaced. With both, graphE becomes the fresh base
            // followed by the inter-router lists.
            if (getInterRouter && !getBase)
            {
                graphE.AddRange(GraphET);
            }
            else if (getBase && !getInterRouter)
            {
                graphE = graphEE;
            }
            else if (getBase)
            {
                if (getInterRouter)
                {
                    graphE = graphEE;
                    graphE.AddRange(GraphET);
                }
            }
            if ( qCalcHolder.waitOwner.IsCancelled() )
            {
                actionReturnTuple = new Tuple<string, string>("user cancellation", "user cancellation"); 
                return ( true );
            }
            return (returnValue);



        }

        /// <summary>
        /// bigListCollectionDepth, bigListCollectEntire and bigListrunwithLimit record the settings
        /// bigList was built with. A mismatch on any of them forces a rebuild.
        /// </summary>
        int bigListCollectionDepth;
        bool bigListCollectEntire = false;
        List<PairIntVal> bigList;
        /// <summary>
        /// Returns one more than the Local_index of the last point in the last router's list. This
        /// assumes local indexes rise along the lists and the last list is not empty. For example,
        /// a last Local_index of 499 gives 500.
        /// </summary>
        int getMaxID( List<List<PtResultI>> llpi)
        {
            int lastLocalRouter = llpi.Count -1;
            int lastMI = llpi[lastLocalRouter].Count -1;
            return llpi[lastLocalRouter][lastMI].Local_index + 1;
        }

        /// <summary>
        /// Holds meter indexes of vulnerable meters filled by MakeGraphPresentation.
        /// makeSingleReportChain marks each hop whose meter is in it.
        /// </summary>
        List<int> cutNodesMI = new List<int>();
        /// <summary>
        /// Loaded once in TopologyReporting_Load. ProcessGraph and ProcessGraphApprox read each
        /// meter's server count from it.
        /// </summary>
        Dictionary<int, int> dictMi2RouterNumber = new Dictionary<int, int>();

        /// <summary>
        /// Cached edges: one list per transmitter index, optionally followed by inter-router lists.
        /// Its Count tells RunLinkAnalysisAction which layout it holds.
        /// </summary>
        GraphListType graphE = new GraphListType();
        /// <summary>
        /// Per-router point lists, loaded on the first run by ResetLLPI and reused after that.
        /// </summary>
        List<List<PtResultI>> llpi = new List<List<PtResultI>>();
        /// <summary>
        /// Rebuilt every run from graphE. Weights are dropped, and only head and tail are kept.
        /// </summary>
        allatia.arrayGraphs.EdgeList formEdgeList;

        /// <summary>
        /// Background body of a run. It decides which edges to recollect, builds formEdgeList and
        /// the topology summary, and, if ShowLinkReport is set, runs a level-by-level hop search
        /// from each router over bigList. The outcome is always left in actionReturnTuple, either
        /// the two reports or the cancellation markers.
        /// </summary>
        void RunLinkAnalysisAction()
        {

            int hopNo = linkRedundancyData.HopDepth;
            
            string rtb_dfsText = "RunLinAnalysis";

            int maxID;
            // An empty llpi means the first run, so the point lists and maxID come from
            // qCalcHolder. Later runs derive maxID from the cached lists.
            if ( llpi.Count == 0)
            {
                qCalcHolder.ResetLLPI(out maxID, out llpi);
            }
            else
            {
                maxID = getMaxID(llpi);
            }
            // Only a deeper depth forces recollection, because edges gathered deeper also serve
            // shallower runs. For example, collected at 3 and now 5 recollects, but now 2 reuses.
            bool hopDepthChanged = this.graphCollectionDepth < linkRedundancyData.HopDepth;

            bool getBaseGraph = (graphE.Count == 0 ? true : hopDepthChanged);

            bool getInterRouterEdgs = linkRedundancyData.useInterRouterEdges;

            // When inter-router edges are wanted and graphE is not exactly the base lists, the
            // base is rebuilt so inter-router lists are not appended twice. For example, with 5
            // transmitters, base gives 5 lists and a full run 7. The next full run sees 7 ≠ 5,
            // rebuilds 5 and appends 2 again.
            if ( !getBaseGraph)
            {
            if ( getInterRouterEdgs )
                    if ( graphE.Count != qCalcHolder.txPoints.Count)
                    {
                        getBaseGraph = true;
                    }
            }
            // When inter-router edges are no longer wanted, the cached extra lists are trimmed
            // off, leaving the first txPoints.Count base lists.
            if (  !getBaseGraph && !getInterRouterEdgs && graphE.Count > qCalcHolder.txPoints.Count)
            {
                GraphListType thinList = new GraphListType();
                for ( int ii = 0; ii < qCalcHolder.txPoints.Count; ii++ )
                {
                    thinList.Add(graphE[ii]);
                }
                graphE = thinList;
            }

            if (getBaseGraph || getInterRouterEdgs)
            {
                bool cancelationOccurred = CollectAllEdges(ref graphE, llpi, ref rtb_dfsText, getBaseGraph, getInterRouterEdgs);
                if (cancelationOccurred)
                {
                    actionReturnTuple = new Tuple<string, string>("user cancellation", "user cancellation");
                    // -1 makes the next run see a deeper requested depth and a bigList depth
                    // mismatch, so both are rebuilt.
                    this.graphCollectionDepth = -1;
                    this.bigListCollectionDepth = -1;
                    return;
                }
                graphCollectionDepth = hopNo;
            }

            formEdgeList = new allatia.arrayGraphs.EdgeList();
            foreach (var vv in graphE )
            {
                foreach ( KeyValuePair<PairInt, float> kvp in vv )
                {
                    formEdgeList.addEdge(kvp.Key.head, kvp.Key.tail);
                }
            }

            rtb_dfsText += "Total edges " + formEdgeList.Count + " collected at depth " + graphCollectionDepth + "\n";

            // here  make the graphs and generate the report
            var fakeListOfRouters = Enumerable.Range(1, qCalcHolder.txPoints.Count - 1).ToList< int >();


            var adjList = new AdjacencyListGraph(maxID, fakeListOfRouters, formEdgeList);

            string report = MakeGraphPresentation(llpi, maxID, hopNo);
            rtb_dfsText += report;


            if ( !ShowLinkReport)
            {
                this.actionReturnTuple = new Tuple<string, string>(rtb_dfsText, " no link report generated");
                return;
            }

            // The limit key is 0 whenever no limit applies, so turning limiting on or off, or
            // changing the limit value, triggers a rebuild.
            bool shouldlimitMaxGraphSize = linkRedundancyData.limitInterRouterEdgeCount && runEntire;
            int limitEdgeCount = shouldlimitMaxGraphSize ? linkRedundancyData.interRouterEdgeCountLimit : 0;

            if (   this.bigListCollectEntire != runEntire || 
                this.bigListCollectionDepth != hopNo ||
                this.bigListrunwithLimit != limitEdgeCount)
            {
                this.bigListCollectEntire = runEntire;
                this.bigListCollectionDepth = hopNo;
                this.bigListrunwithLimit = shouldlimitMaxGraphSize ? linkRedundancyData.interRouterEdgeCountLimit : 0;
                // these two are used to determine if reload needed,
                // note that the values could have changed for some configurations, so we need to keep track of it

                this.bigList = new PairIntVector();

                foreach(EdgeList vv in graphE)
                {
                    
                    foreach(KeyValuePair<PairInt ,float> kvp in vv)
                    {
                        // this adds the edge, from as edge ( head, tail ) and ( tail , head ) 
                        this.bigList.Add(new PairIntVal(kvp.Key, kvp.Value));
                        // The reverse copy is added only for edges whose head is at or above
                        // txPoints.Count, a meter head. Edges from a router head stay one-way, so
                        // the search never walks back into a router.
                        if ( kvp.Key.head >= qCalcHolder.txPoints.Count)
                        {
                            PairInt otherEdge = new PairInt(kvp.Key.tail, kvp.Key.head);
                            this.bigList.Add(new PairIntVal(otherEdge, kvp.Value));
                        }
                    }
                }

                // The index built below assumes this sort groups all entries with equal head
                // together.
                this.bigList.Sort();
            }

            int lastRouter = qCalcHolder.txPoints.Count - 1;
            int lastLocalIndex = llpi[lastRouter].Count -1;
            // This is the largest local index, not a count. With indexes 0..499 it is 499.
            int numberOfMeters = llpi[qCalcHolder.txPoints.Count - 1][lastLocalIndex].Local_index; // zero based ok
            
            // firstBigIndex[h] is where entries with head h start in bigList, and
            // firstBigIndex[h+1] is where they end. The extra two slots keep h+1 valid for the
            // largest index. bigList needs at least one entry for the lookups below.
            var firstBigIndex = new int[numberOfMeters+2];
            int bigListHead = bigList[0].head;
            firstBigIndex[bigListHead] = 0;
            for (int ii = 1; ii < bigList.Count; ii++)
            {
                if (bigList[ii].head != bigListHead)
                {
                    firstBigIndex[bigList[ii].head] = ii;
                    bigListHead = bigList[ii].head;
                }
            }
            int bigListEndIndex = bigList.Count - 1;
            int biglistEndHead = bigList[bigListEndIndex].head;
            // Every slot after the last head points past the end, so its ranges come out empty.
            firstBigIndex[biglistEndHead + 1] = bigList.Count;
            for (int ii = biglistEndHead + 2; ii < firstBigIndex.Length; ii++) firstBigIndex[ii] = bigList.Count;
            // Heads with no entries still hold 0 and take the next head's start, giving an empty
            // range. For example, if head 2 has no edges and head 3 starts at 3, slot 2 becomes 3
            // and the range 3..3 is empty. The loop stops above 1 because the first head's start
            // is a real 0 that cannot be told from an unset slot.
            for (int ii = biglistEndHead; ii > 1; ii--)
            {
                if (firstBigIndex[ii] == 0) firstBigIndex[ii] = firstBigIndex[ii + 1];
            }


            // Row tx-1 holds, for every node, the best link found from router tx: hop, value and
            // parent.
            var links = new ChainLink[transmitters.Count - 1, numberOfMeters + 2];
 
            for (int ii = 1; ii < transmitters.Count ; ii++)
            {
                int indx = ii - 1;
                int countProcessedTXstoMI = 0;

                for (int jj = 0; jj <= numberOfMeters; jj++)
                {
                    // The sentinel has hop -1 and value -333.33. getReportStrings treats either
                    // one as unreached.
                    links[indx, jj] = new ChainLink(-1, -333.33f, 0, 0);
                }

                // The first frontier is every bigList entry whose head is this router, meaning its
                // direct edges.
                var nextLevel = Enumerable.Range(firstBigIndex[ii], firstBigIndex[ii + 1] - firstBigIndex[ii]).ToList<int>();

                // A level-by-level search up to hopNo. pickBest decides whether the tail node
                // takes this hop, value and parent. Accepted nodes are collected in a set, so a
                // node reached by several edges is expanded only once at the next level.
                for (int hop = 0; hop <= hopNo; hop++)
                {
                    var unconnected = new HashSet<int>();
                    foreach (var bigIndex in nextLevel)
                    {
                        float val = bigList[bigIndex].val;
                        int nodeIndex = bigList[bigIndex].tail;
                        int parent = bigList[bigIndex].head;
                        if (links[indx, nodeIndex].pickBest(hop, val, parent))
                        {
                            unconnected.Add(nodeIndex);
                        }
                    }
                    nextLevel = new List<int>();
                    countProcessedTXstoMI += unconnected.Count;
                    foreach (var uc in unconnected)
                    {
                        nextLevel.AddRange(Enumerable.Range(firstBigIndex[uc], firstBigIndex[uc + 1] - firstBigIndex[uc]).ToList<int>());
                    }
                }
                // test results
                int controlCount = 0;
                // Counts meter nodes reached from this router. If pickBest accepts a node at more
                // than one level, or accepts a node below transmitters.Count, the running count
                // and this count differ and the difference is written into the summary.
                for (int jj = transmitters.Count; jj <= numberOfMeters; jj++)
                {
                    if (links[indx, jj].hop >= 0) controlCount++;
                }
                if (countProcessedTXstoMI != controlCount)
                {
                    rtb_dfsText += "problem for tx=" + ii + " total served for server" + controlCount + " inconsistent data collection =" + (countProcessedTXstoMI - controlCount) + "\n";
                }
            }

            // The number of router chains printed per meter is capped by MaxRoutersToDisplay and
            // by the number of routers.
            int numTxPointMax = Math.Min(linkRedundancyData.MaxRoutersToDisplay,(transmitters.Count - 1));
            StringBuilder linkReport = GenerateReports(llpi, links, numTxPointMax);
            
            qCalcHolder.waitOwner.SetProgressAndText(99, "done Link analysis");

            actionReturnTuple = new Tuple<string, string>(rtb_dfsText, linkReport.ToString());


        }

        /// <summary>
        /// Keys 1..TxCount-1 map to router display strings, either the index or the label. Meter
        /// local indexes map to meterIndex or meterID. If a meter's local index equals a router
        /// index, the meter string overwrites it.
        /// </summary>
        private Dictionary < int, string> createDictLocalIndex2DisplayString ( List<List<PtResultI>> llpi )
        {
            int TxCount = qCalcHolder.txPoints.Count;

            Dictionary<int, string> ret = new Dictionary<int, string>();
            bool useIndex = linkRedundancyData.useIndexForMeters;
            for ( int ii = 1 ; ii < TxCount; ii ++ )
            {
                if ( linkRedundancyData.useIndexForTx )
                {
                    ret[ii] = ii.ToString();
                }
                else
                {
                    ret[ii] = qCalcHolder.txPoints[ii].Label;
                }
            }
            foreach ( var rr in llpi )
            {
                foreach ( PtResultI pt in rr )
                {
                    if ( useIndex )
                    {
                        ret[pt.Local_index] = ((MeterBase)pt).meterIndex.ToString();
                    } else
                    {
                        ret[pt.Local_index] = pt.meterID;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Sizes come from the table shape. For example, 4 transmitters and a largest index of 99
        /// give links[3,101], so numTxPoints is 4 and numberofMeters is 99. The loop then reports
        /// nodes 4..99 inclusive, which are the meter nodes.
        /// </summary>
        StringBuilder GenerateReports( List<List<PtResultI>> llpi, ChainLink[,] links, int RouterRepNo  )
        {
            StringBuilder ret = new StringBuilder();
            
            var numTxPoints = links.GetLength(0)+1;
            var numberofMeters = links.GetLength(1)-2;

            // The header is written only when both a header and CSV output are requested.
            if (linkRedundancyData.MakeHeader && linkRedundancyData.PrintAsCSV)
            {
                ret.AppendLine(linkRedundancyData.MakeTheHeader());
            }

            var dictLI2String = createDictLocalIndex2DisplayString(llpi);
            var dictPt = new Dictionary < int, PtResultI > ();

            foreach ( var rr in llpi)
            {
                foreach ( var pt in rr )
                {
                    dictPt[pt.Local_index] = pt;
                }
            }

            for ( int ii = numTxPoints; ii <= numberofMeters; ii++)
            {
                var strings= 
                    getReportStrings(ii, RouterRepNo, links, dictPt, dictLI2String );
                foreach ( var ss in strings )
                {
                    ret.AppendLine(ss);
                }
            }

            return ret;

        }

      
 
      

        /// <summary>
        /// Builds one chain for a meter and a router row by following parent entries in that row
        /// back toward the router. Here numberofMeters is the number of router rows, so the walk
        /// continues only while the parent is above every router index. It also stops after hop+1
        /// steps, or when a parent has no point. For example, with routers 1..3, reaching parent 3
        /// ends the walk.
        /// </summary>
        RawChain makeSingleReportChain(
            string mass,
            int index, int zeroBasedTx, ChainLink[,] links, Dictionary < int, PtResultI > dict, Dictionary<int, string > dictLI2String )
        {
            int numberofMeters = links.GetLength(0);

            int zeroCount = zeroBasedTx;
            int incrementedTx = zeroBasedTx + 1;

            string txName = qCalcHolder.txPoints[zeroCount + 1].Label;

            PtResultI pt;
            // index must be a key of dict, because otherwise pt is null when its meterIndex is
            // read.
            dict.TryGetValue(index, out pt);
            RawChain rc = new RawChain(incrementedTx, txName, ((MeterBase)pt).meterIndex, pt.meterID, pt.MeterLabel);

            bool thisNodeCut = cutNodesMI.Contains(((MeterBase)pt).meterIndex);
            HopLink h = new HopLink(pt, links[zeroCount, index], thisNodeCut);
            rc.hopLinks.Add(h);
            int nextParent = links[zeroCount, index].parent;

            // A parent of 0 skips the walk, and the chain holds only the meter itself.
            if ( nextParent != 0 )
            {
                for ( int jj = links[zeroCount,index].hop; nextParent > numberofMeters && jj >= 0  ; jj-- )
                {

                    PtResultI mpr;
                    if ( !dict.TryGetValue(nextParent, out mpr))
                    {
                        break;
                    }
                    bool nodeIsCut = cutNodesMI.Contains(((MeterBase)mpr).meterIndex);

                    HopLink t = new HopLink(mpr, links[zeroCount, nextParent], nodeIsCut);
                    rc.hopLinks.Add(t);
                    nextParent = links[zeroCount, nextParent].parent;
                }
                return (rc);

            }
            return (rc);
        }

        /// <summary>
        /// Returns the report lines for one meter: one chain per reachable router, best first, up
        /// to routerN. If no router reaches it, the result is one unconnected line when that option
        /// is on, otherwise an empty list.
        /// </summary>
        List < string > getReportStrings (int index, int routerN,ChainLink[,] links , Dictionary<int, PtResultI> dict, Dictionary<int, string > dictLI2String )
        {
            List<string> ret = new List<string>();
            
            string mass = "xxx";
            // A meter with no display string is shown as "bad" followed by its index.
            if ( !dictLI2String.TryGetValue( index, out mass))
            {
                mass = "bad" + index;
            }

            int numberofMeters = links.GetLength(0);

            var finiteLinks =new List< TxHopSig >();
            for ( int ii = 1; ii <= numberofMeters; ii++)
            {
                var zeroCount = ii - 1;
                // The -333 test excludes the -333.33 sentinel left on unreached cells, along with
                // any real value below -333.
                if ( links[zeroCount,index].hop >= 0 && links[zeroCount, index].val >= -333)
                {
                    finiteLinks.Add( new TxHopSig(zeroCount, links[zeroCount,index].hop, links[zeroCount, index].val));
                }
            }
            if ( finiteLinks.Count == 0 ) {
                if ( linkRedundancyData.showchainResults.showUnconnected )
                {
                    var badRC = new RawChain(index, mass);
                    if ( linkRedundancyData.PrintAsCSV )
                    {
                        ret.Add(badRC.ToCSV(linkRedundancyData));
                    }
                    else
                    {
                        ret.Add(badRC.ToFancy(linkRedundancyData));
                    }
                }
                return ret;
            }
            // The order of "best" comes from TxHopSig's own comparison. Only the first numreps
            // entries are printed.
            finiteLinks.Sort();
            int numreps = Math.Min(finiteLinks.Count, routerN);
            for (int jj = 0; jj < numreps; jj++)
            {
                RawChain rc = makeSingleReportChain(mass,index, finiteLinks[jj].tx, links, dict, dictLI2String);
                rc.CalcIt();

                if ( linkRedundancyData.PrintAsCSV )
                {
                    ret.Add(rc.ToCSV(linkRedundancyData));
                }
                else
                {
                    ret.Add(rc.ToFancy(linkRedundancyData));
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds report points from pureMeterQCalc.pointList, mapping each graph node to a list
        /// position through that point's Local_index. It then flags cut nodes, counts coverage,
        /// unassigned meters (hops &lt; 0) and vulnerability, adds to the running totals and
        /// returns the summary text. Position 0 is never flagged or counted, and the report file is
        /// written only when SaveResults is set.
        /// </summary>
        string ProcessGraphApprox( allatia.arrayGraphs.GraphReporter gr, int txid, 
            string sectorName, int hopNo, bool SaveResults, out TopoResult topoResult, int eCount)
        {

            List<ReportPt> thisOne = new List<ReportPt>();
            Dictionary<int, int> meterNumbers = new Dictionary<int, int>();
            for (int ii = 0; ii < qCalcHolder.pureMeterQCalc.pointList.Count; ii++)
            {
                ReportPt rpt = new ReportPt((PtResult)qCalcHolder.pureMeterQCalc.pointList[ii]);
                thisOne.Add(rpt);
                meterNumbers[qCalcHolder.pureMeterQCalc.pointList[ii].Local_index] = ii;
            }

            // Position 0 is excluded from the meter count, which matches the indx > 0 and
            // startIndex checks below.
            int npoints = thisOne.Count - 1;

            qCalcHolder.summaryText = "TXID: " + txid.ToString().PadRight(3) + "  "
                + sectorName.PadRight(8) + "   num of meters " + npoints.ToString().PadRight(5) + "   edge count " + eCount.ToString().PadRight(5);
            tempHeader = qCalcHolder.summaryText;

            string cutpart = " CutNodes ";
            string vulpart = " Vulnerable ";
            string cvpart = "Unassigned ";

            var cuts = gr.CutNodes;
            // The router's own node is dropped so it is not counted as a cut.
            cuts.Remove(txid);

            if (cuts.Count == 0) cutpart += " none";
            int startIndex = 1;
            foreach (int cval in cuts)
            {
                int indx;
                if (meterNumbers.TryGetValue(cval, out indx))
                {
                    if (indx > 0 && thisOne[indx] != null)
                    {
                        thisOne[indx].is_a_cut = true;
                        if (showDetails)
                        {
                            cutpart += " " + thisOne[indx].meterIndex;
                        }
                    }
                }
            }
            int vulcount = 0;
            int novulcount = 0;
            int numberCantDoCount = 0;
            int noServerConnection = 0;
            for (int node = startIndex; node < gr.NodeCount; node++)
            {
                int indx;
                if (meterNumbers.TryGetValue(node, out indx))
                {
                    if (indx < 1 || indx >= thisOne.Count) continue;
                    int coverageOfMI = gr[node].coverageCount;
                    if (coverageOfMI == 0)
                    {
                        noServerConnection++;
                    }

                    if (thisOne[indx].hops < 0)
                    {
                        numberCantDoCount++;
                        if (showDetails)
                        {
                            cvpart += " " + thisOne[indx].meterIndex;
                        }
                    }
                    var count = gr[node].cutCount;
                    thisOne[indx].num_of_cuts = count;
                    // int.MaxValue marks an unanalysed node. It is stored as -1 and counted
                    // separately from vulnerable ones.
                    if (count == int.MaxValue)
                    {
                        novulcount++;
                        thisOne[indx].num_of_cuts = -1;
                    } else if (count > 0)
                    {
                        vulcount++;
                        if (showDetails)
                        {
                            vulpart += " " + thisOne[indx].meterIndex;
                        }
                    }
                }
            }
            if (vulcount == 0) vulpart += " none";
            if (numberCantDoCount == 0) cvpart += " none";

            string sumpart = "";
            sumpart += "    cut nodes " + cuts.Count.ToString().PadRight(5) + "  vulnerable " + vulcount.ToString().PadRight(5);
            sumpart += "  No Coverage for run depth(" + hopNo + ")  " + numberCantDoCount.ToString().PadRight(5);
            sumpart += " \n";
           
            qCalcHolder.summaryText += sumpart;
            tempHeader += sumpart;
            sumNum += thisOne.Count - startIndex;
            edgeNum += eCount;
            cutNum += cuts.Count;
            vulNum += vulcount;
            noCoverNum += numberCantDoCount;
            nocoAnalysisNum += noServerConnection;
            topoResult = new TopoResult(txid, npoints, eCount, cuts.Count, vulcount, numberCantDoCount);
            if (showDetails)
            {
                qCalcHolder.summaryText += cutpart + "\n";
                qCalcHolder.summaryText += vulpart + "\n";
                qCalcHolder.summaryText += cvpart + "\n";
                qCalcHolder.summaryText += "\n";
            }
            foreach ( ReportPt rpt in thisOne)
            {
                // TryGetValue overwrites the initial 1, so a meter missing from
                // dictMi2RouterNumber gets 0 servers.
                int servers = 1;
                dictMi2RouterNumber.TryGetValue(rpt.meterIndex, out servers);
                rpt.num_of_servers = servers;
            }

            if (SaveResults) qCalcHolder.WriteOutReportFile(txid, thisOne);
            return qCalcHolder.summaryText;
        }

        /// <summary>
        /// Same tallies as ProcessGraphApprox, but graph node n is assumed to be list position n-1.
        /// For example, node 5 maps to thisOne[4]. Node 1, which is position 0, is removed from the
        /// cuts and never flagged. The edge count comes from formEdgeList, and the report file is
        /// always written.
        /// </summary>
        string ProcessGraph(allatia.arrayGraphs.GraphReporter gr, int txid, string sectorName, int hopNo)
        {

            List<ReportPt> thisOne = new List<ReportPt>();
            for (int ii = 0; ii < qCalcHolder.pureMeterQCalc.pointList.Count; ii++)
            {
                ReportPt rpt = new ReportPt((PtResult)qCalcHolder.pureMeterQCalc.pointList[ii]);
                thisOne.Add(rpt);
            }
            int npoints = thisOne.Count - 1;
            qCalcHolder.summaryText = "TXID: " + txid.ToString().PadRight(3) + "  "
                + sectorName.PadRight(8) + "   num of meters " + npoints.ToString().PadRight(5) + "   edge count " + formEdgeList.Count.ToString().PadRight(5);
            tempHeader = qCalcHolder.summaryText;

                string cutpart = " CutNodes ";
            string vulpart = " Vulnerable ";
            string cvpart = "Unassigned ";

            var cuts = gr.CutNodes;
            cuts.Remove(1);

            if (cuts.Count == 0) cutpart += " none";
            int startIndex = 1;
            foreach (int cval in cuts)
            {
                int indx = cval - startIndex;
                if (indx > 0 && thisOne[indx] != null)
                {
                    thisOne[indx].is_a_cut = true;
                    if (showDetails)
                    {
                        cutpart += " " + thisOne[indx].meterIndex;
                    }
                }
            }
            int vulcount = 0;
            int novulcount = 0;
            int numberCantDoCount = 0;
            int noServerConnection = 0;
            for (int node = startIndex; node < gr.NodeCount; node++)
            {
                int indx = node - startIndex;
                if (indx < 1 || indx >= thisOne.Count) continue;
                int covCount = gr[node].coverageCount;
                if ( covCount == 0 ) {
                    noServerConnection++;
                }

                if (thisOne[indx].hops < 0)
                {
                    numberCantDoCount++;
                    if (showDetails)
                    {
                        cvpart += " " + thisOne[indx].meterIndex;  
                    }
                }
                var count = gr[node].cutCount;

                thisOne[indx].num_of_cuts = count;
                if (count == int.MaxValue)
                {
                    novulcount++;
                    thisOne[indx].num_of_cuts = -1;
                }
                else if ( count > 0)
                {
                    vulcount++;
                    if (showDetails)
                    {
                        vulpart += " " + thisOne[indx].meterIndex;
                    }
                }
            }
            if (vulcount == 0) vulpart += " none";
            if (numberCantDoCount == 0) cvpart += " none";

            string sumpart = "";

            sumpart += "    cut nodes " + cuts.Count.ToString().PadRight(5) + "  vulnerable " + vulcount.ToString().PadRight(5);
            sumpart += "  No Coverage for run depth(" + hopNo + ")  " + numberCantDoCount.ToString().PadRight(5);
            sumpart += " \n";
            qCalcHolder.summaryText += sumpart;
            tempHeader += sumpart;
            sumNum += thisOne.Count - startIndex;
            edgeNum += formEdgeList.Count;
            cutNum += cuts.Count;
            vulNum += vulcount;
            noCoverNum += numberCantDoCount;
            nocoAnalysisNum += noServerConnection;

            if (showDetails)
            {
                qCalcHolder.summaryText += cutpart + "\n";
                qCalcHolder.summaryText += vulpart + "\n";
                qCalcHolder.summaryText += cvpart + "\n";
                qCalcHolder.summaryText += "\n";
            }

            foreach (ReportPt rpt in thisOne)
            {
                int servers = 1;
                dictMi2RouterNumber.TryGetValue(rpt.meterIndex, out servers);
                rpt.num_of_servers = servers;
            }

            qCalcHolder.WriteOutReportFile(txid, thisOne);
            return qCalcHolder.summaryText;
        }

        /// <summary>
        /// The hop depth of the edges cached in graphE. RunLinkAnalysisAction compares it with the
        /// requested depth to decide on recollection.
        /// </summary>
        int graphCollectionDepth;

        

     

        

        /// <summary>
        /// The depth control starts from the mesh's HopLimit, not from linkRedundancyData.HopDepth.
        /// Assigning Value throws if a value falls outside the control's range, which is 1..100 for
        /// depth and 0..100 for the edge limit.
        /// </summary>
        private void TopologyReporting_Load(object sender, EventArgs e)
        {
            int hopLimit = qCalcHolder.scaleableMeshControl.HopLimit;
            
            numDepth.Value = (decimal)hopLimit;
            int relevantId = this.activeTXID;

            
            cx_run_entire.Checked = linkRedundancyData.useInterRouterEdges;
            cx_inter_router_edge_count.Checked = linkRedundancyData.limitInterRouterEdgeCount;
            numInterRouterEdgeCount.Value = linkRedundancyData.interRouterEdgeCountLimit;

            // Loaded here so ProcessGraph and ProcessGraphApprox have server counts before any
            // run.
            dictMi2RouterNumber = SetupScalableMesh.GetNumRoutersPerMeterMI();

            SetupEdgeEnable();
            
        }


        /// <summary>
        /// Saves the summary box one line per '\n'-separated piece.
        /// </summary>
        private void butSaveReport_Click(object sender, EventArgs e)
        {
            string theFolder = DataPath.GetProjectDir();
            this.saveFileDialog1.InitialDirectory = theFolder;
            DialogResult result = saveFileDialog1.ShowDialog(); // Show the dialog.
            if (result == DialogResult.OK) // Test result.
            {
                string[] lines = rtb_dfs.Text.Split('\n');
                string fileName = saveFileDialog1.FileName;
                System.IO.File.WriteAllLines(fileName, lines);
            }
        }

        /// <summary>
        /// Undoes the streaming setup from CleanupOnFirstStart. It runs even if no analysis was
        /// started.
        /// </summary>
        private void TopologyReporting_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.qCalcHolder.Model.pathManager.RemoveSidewaysCacheFromMemory();
            this.qCalcHolder.Model.pathManager.StreamingSideways = false;
        }

        LinkRedundancyData linkRedundancyData;
        IReadOnlyList<TransmitterData> transmitters;

        

        /// <summary>
        /// Wired to the format button. Depth and scope are copied in first so the style dialog
        /// edits current values through the ref. On OK the controls are reloaded from the edited
        /// data.
        /// </summary>
        private void button1_Click(object sender, EventArgs e )
        {
            this.linkRedundancyData.HopDepth = (int)numDepth.Value;
            this.linkRedundancyData.useInterRouterEdges = this.cx_run_entire.Checked;

            LinkRedundancyStyleReport cmd = new LinkRedundancyStyleReport(ref linkRedundancyData);
            var result = cmd.ShowDialog();

            if ( result == DialogResult.OK )
            {
                // reload the window with these values
                numDepth.Value = (decimal)linkRedundancyData.HopDepth;
                this.cx_run_entire.Checked = linkRedundancyData.useInterRouterEdges;

            }
        }

       

        /// <summary>
        /// Saves the link-report box one line per '\n'-separated piece.
        /// </summary>
        private void butPrintLinks_Click(object sender, EventArgs e)
        {
            string theFolder = ALLATIA.Util.DataPath.GetProjectDir();
            this.saveFileDialog1.InitialDirectory = theFolder;
            DialogResult result = saveFileDialog1.ShowDialog(); // Show the dialog.
            if ( result == System.Windows.Forms.DialogResult.OK ) // Test result.
            {
                string[] lines = rtb_rep.Text.Split('\n');
                string fileName = saveFileDialog1.FileName;
                File.WriteAllLines(fileName, lines);
            }
        }

        /// <summary>
        /// The only place all four run settings move from the controls into linkRedundancyData.
        /// Runs and Save both depend on it.
        /// </summary>
        private void ControlsToInfo ()
        {
            this.linkRedundancyData.HopDepth = (int)numDepth.Value;
            this.linkRedundancyData.useInterRouterEdges = cx_run_entire.Checked;
            this.linkRedundancyData.limitInterRouterEdgeCount = cx_inter_router_edge_count.Checked;
            this.linkRedundancyData.interRouterEdgeCountLimit = (int)numInterRouterEdgeCount.Value;
        }

        /// <summary>
        /// Wired to Save. The button's DialogResult of OK also closes the form when it is shown
        /// modally.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
        }

        /// <summary>
        /// The button's DialogResult of Ignore closes the form when it is shown modally.
        /// </summary>
        private void butClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to both checkboxes, so either change refreshes which edge-limit controls are
        /// enabled.
        /// </summary>
        private void cx_run_entire_CheckedChanged(object sender, EventArgs e)
        {
            SetupEdgeEnable();
        }

        /// <summary>
        /// The limit checkbox is usable only for whole-network runs. The limit number is usable
        /// only when both boxes are checked.
        /// </summary>
        private void SetupEdgeEnable()
        {
            this.cx_inter_router_edge_count.Enabled = cx_run_entire.Checked;
            this.numInterRouterEdgeCount.Enabled = cx_inter_router_edge_count.Checked && cx_run_entire.Checked;
        }

        /// <summary>
        /// Holds designer components released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox rtb_dfs;
        private System.Windows.Forms.Button butSaveReport;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.NumericUpDown numDepth;
        private System.Windows.Forms.Label label1;
        private ALLATIA.Util.TaskProgress theProgress;
        private System.Windows.Forms.Button butCalcAprox;
        private System.Windows.Forms.CheckBox cx_run_entire;
        private System.Windows.Forms.Button butLinkRedundancy;
        private System.Windows.Forms.Button but_format;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.RichTextBox rtb_rep;
        private System.Windows.Forms.Button butPrintLinks;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.CheckBox cx_inter_router_edge_count;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numInterRouterEdgeCount;

        /// <summary>
        /// Releases designer components only when called from Dispose, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. Depth defaults to 10 with a minimum of 1, and the
        /// edge limit defaults to 8. The format button is wired to button1_Click, Save to
        /// button2_Click, and both checkboxes to cx_run_entire_CheckedChanged. Close and Save carry
        /// the dialog results Ignore and OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtb_dfs = new System.Windows.Forms.RichTextBox();
            this.butSaveReport = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.butClose = new System.Windows.Forms.Button();
            this.numDepth = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.butCalcAprox = new System.Windows.Forms.Button();
            this.theProgress = new ALLATIA.Util.TaskProgress();
            this.cx_run_entire = new System.Windows.Forms.CheckBox();
            this.butLinkRedundancy = new System.Windows.Forms.Button();
            this.but_format = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.rtb_rep = new System.Windows.Forms.RichTextBox();
            this.butPrintLinks = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.cx_inter_router_edge_count = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numInterRouterEdgeCount = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInterRouterEdgeCount)).BeginInit();
            this.SuspendLayout();
            // 
            // rtb_dfs
            // 
            this.rtb_dfs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_dfs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtb_dfs.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_dfs.Location = new System.Drawing.Point(3, 3);
            this.rtb_dfs.Name = "rtb_dfs";
            this.rtb_dfs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rtb_dfs.Size = new System.Drawing.Size(1302, 207);
            this.rtb_dfs.TabIndex = 1;
            this.rtb_dfs.Text = "";
            // 
            // butSaveReport
            // 
            this.butSaveReport.Location = new System.Drawing.Point(935, 6);
            this.butSaveReport.Name = "butSaveReport";
            this.butSaveReport.Size = new System.Drawing.Size(161, 23);
            this.butSaveReport.TabIndex = 4;
            this.butSaveReport.Text = "Save topo report to file";
            this.butSaveReport.UseVisualStyleBackColor = true;
            this.butSaveReport.Click += new System.EventHandler(this.butSaveReport_Click);
            // 
            // butClose
            // 
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.butClose.Location = new System.Drawing.Point(1110, 6);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(99, 23);
            this.butClose.TabIndex = 5;
            this.butClose.Text = "Close";
            this.butClose.UseVisualStyleBackColor = true;
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // numDepth
            // 
            this.numDepth.Location = new System.Drawing.Point(458, 7);
            this.numDepth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDepth.Name = "numDepth";
            this.numDepth.Size = new System.Drawing.Size(53, 20);
            this.numDepth.TabIndex = 6;
            this.numDepth.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(338, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Hop depth for analysis";
            // 
            // butCalcAprox
            // 
            this.butCalcAprox.Location = new System.Drawing.Point(741, 6);
            this.butCalcAprox.Name = "butCalcAprox";
            this.butCalcAprox.Size = new System.Drawing.Size(177, 23);
            this.butCalcAprox.TabIndex = 62;
            this.butCalcAprox.Text = "Run topological analysis";
            this.butCalcAprox.UseVisualStyleBackColor = true;
            this.butCalcAprox.Click += new System.EventHandler(this.butCalcAprox_Click);
            // 
            // theProgress
            // 
            this.theProgress.Location = new System.Drawing.Point(8, 7);
            this.theProgress.MaximumSize = new System.Drawing.Size(1000, 53);
            this.theProgress.MinimumSize = new System.Drawing.Size(154, 53);
            this.theProgress.Name = "theProgress";
            this.theProgress.Size = new System.Drawing.Size(315, 53);
            this.theProgress.TabIndex = 61;
            // 
            // cx_run_entire
            // 
            this.cx_run_entire.AutoSize = true;
            this.cx_run_entire.Location = new System.Drawing.Point(536, 6);
            this.cx_run_entire.Name = "cx_run_entire";
            this.cx_run_entire.Size = new System.Drawing.Size(159, 17);
            this.cx_run_entire.TabIndex = 63;
            this.cx_run_entire.Text = "Run study for entire network";
            this.cx_run_entire.UseVisualStyleBackColor = true;
            this.cx_run_entire.CheckedChanged += new System.EventHandler(this.cx_run_entire_CheckedChanged);
            // 
            // butLinkRedundancy
            // 
            this.butLinkRedundancy.Location = new System.Drawing.Point(741, 38);
            this.butLinkRedundancy.Name = "butLinkRedundancy";
            this.butLinkRedundancy.Size = new System.Drawing.Size(177, 23);
            this.butLinkRedundancy.TabIndex = 64;
            this.butLinkRedundancy.Text = "Run inter-router links report";
            this.butLinkRedundancy.UseVisualStyleBackColor = true;
            this.butLinkRedundancy.Click += new System.EventHandler(this.butLinkRedundancy_Click);
            // 
            // but_format
            // 
            this.but_format.Location = new System.Drawing.Point(1110, 38);
            this.but_format.Name = "but_format";
            this.but_format.Size = new System.Drawing.Size(212, 23);
            this.but_format.TabIndex = 65;
            this.but_format.Text = "Inter-router-report format...";
            this.but_format.UseVisualStyleBackColor = true;
            this.but_format.Click += new System.EventHandler(this.button1_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(15, 67);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.rtb_dfs);
            this.splitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rtb_rep);
            this.splitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitContainer1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitContainer1.Size = new System.Drawing.Size(1308, 454);
            this.splitContainer1.SplitterDistance = 213;
            this.splitContainer1.TabIndex = 66;
            // 
            // rtb_rep
            // 
            this.rtb_rep.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_rep.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtb_rep.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_rep.Location = new System.Drawing.Point(3, 3);
            this.rtb_rep.Name = "rtb_rep";
            this.rtb_rep.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rtb_rep.Size = new System.Drawing.Size(1302, 231);
            this.rtb_rep.TabIndex = 2;
            this.rtb_rep.Text = "";
            // 
            // butPrintLinks
            // 
            this.butPrintLinks.Location = new System.Drawing.Point(935, 38);
            this.butPrintLinks.Name = "butPrintLinks";
            this.butPrintLinks.Size = new System.Drawing.Size(161, 23);
            this.butPrintLinks.TabIndex = 67;
            this.butPrintLinks.Text = "Save links report to file";
            this.butPrintLinks.UseVisualStyleBackColor = true;
            this.butPrintLinks.Click += new System.EventHandler(this.butPrintLinks_Click);
            // 
            // butSave
            // 
            this.butSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butSave.Location = new System.Drawing.Point(1227, 6);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(95, 23);
            this.butSave.TabIndex = 68;
            this.butSave.Text = "Save";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.button2_Click);
            // 
            // cx_inter_router_edge_count
            // 
            this.cx_inter_router_edge_count.AutoSize = true;
            this.cx_inter_router_edge_count.Location = new System.Drawing.Point(536, 27);
            this.cx_inter_router_edge_count.Name = "cx_inter_router_edge_count";
            this.cx_inter_router_edge_count.Size = new System.Drawing.Size(196, 17);
            this.cx_inter_router_edge_count.TabIndex = 69;
            this.cx_inter_router_edge_count.Text = "Limit edge count for inter-router links";
            this.cx_inter_router_edge_count.UseVisualStyleBackColor = true;
            this.cx_inter_router_edge_count.CheckedChanged += new System.EventHandler(this.cx_run_entire_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(528, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 13);
            this.label2.TabIndex = 71;
            this.label2.Text = "Max inter-router edge count";
            // 
            // numInterRouterEdgeCount
            // 
            this.numInterRouterEdgeCount.Location = new System.Drawing.Point(671, 45);
            this.numInterRouterEdgeCount.Name = "numInterRouterEdgeCount";
            this.numInterRouterEdgeCount.Size = new System.Drawing.Size(53, 20);
            this.numInterRouterEdgeCount.TabIndex = 70;
            this.numInterRouterEdgeCount.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // TopologyReporting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1336, 524);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numInterRouterEdgeCount);
            this.Controls.Add(this.cx_inter_router_edge_count);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.butPrintLinks);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.but_format);
            this.Controls.Add(this.butLinkRedundancy);
            this.Controls.Add(this.cx_run_entire);
            this.Controls.Add(this.butCalcAprox);
            this.Controls.Add(this.theProgress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numDepth);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.butSaveReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "TopologyReporting";
            this.Text = "TopologyReporting";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TopologyReporting_FormClosed);
            this.Load += new System.EventHandler(this.TopologyReporting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numInterRouterEdgeCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
