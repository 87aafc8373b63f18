/*
 * Builds reports for the mesh network study held in the MeshStudyForm passed in, shows them in a
 * text box and writes results back into the study's report points. The traffic report pushes each
 * meter's nominal traffic up the link tree from the deepest hop to hop 1, then lists the meters
 * whose totals reach a threshold. The network analysis builds an adjacency graph from the mesh
 * calculation's edges, and FinishGraphAnalysis stores per-point server coverage, cut counts and
 * critical nodes. The link list is copied at load. The graph, router list and meter offset are
 * kept from the last network analysis, so a rerun with a new hop limit can reuse them. Running all
 * reports goes traffic, network, files, then saving, because each step reads values that the
 * earlier ones stored in the report points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using allatia.arrayGraphs;
using System.Collections;

namespace AMeshModel
{
    // class used to identify meters with the most traffic
    public class MakeReports : Form
    {
        /// <summary>
        /// Hop limit used by the last graph analysis, which is the control value plus one. It is -1
        /// until an analysis has run, and that keeps the rerun button disabled.
        /// </summary>
        int lastHopUsed = -1;
        /// <summary>
        /// Meter loading lines, built at load and rebuilt on demand when null or empty.
        /// </summary>
        List<String> MetersReportResults;
        public MeshStudyForm meshstudyform;
        /// <summary>
        /// Private copy of the study's links taken at load. The traffic report reads parent (pt1)
        /// and child (pt2) meters from it.
        /// </summary>
        private List<PtLink> theLinks;
        /// <summary>
        /// Passed to FinishGraphAnalysis by the rerun button.
        /// </summary>
        private int maxID;
        private List<int> theRouters;
        /// <summary>
        /// Graph built by the network analysis and reused unchanged by a rerun.
        /// </summary>
        private allatia.arrayGraphs.AdjacencyListGraph alg;
        private int edgecount;
        /// <summary>
        /// Taken from the mesh calculation and subtracted from graph node ids to get report point
        /// indices.
        /// </summary>
        private int meter_offset;
        /// <summary>
        /// Reset to false at load and set to true only when the run-all sequence completes.
        /// </summary>
        public bool ReportWasCreated;
        private IContainer components;
        private Button butTrafficRpt;
        private Button butNetWork;
        private NumericUpDown numMinTraf;
        private Label lab_min_Traffic;
        private RichTextBox rtb_report;
        private Button butMeterLoads;
        private Button butRunAll;
        private Button butSaveToFile;
        private Button butClose;
        private Label label_hop;
        private NumericUpDown numHopNo;
        private Button butReRun;
        private SaveFileDialog saveFileDialog1;
        private Button m_btnHelp;
        private Button butMifLink;
        private Button butMifMidMeters;
        private Button butOK;
        private GroupBox groupBox1;
        public MakeReports(MeshStudyForm _meshstudyform)
        {
            // The study form must be stored before anything else, since load and every report read
            // their data through it.
            this.meshstudyform = _meshstudyform;
            this.InitializeComponent();
        }
        // time to generate a traffic report based on the current
        // settings
        private void butTrafficRpt_Click(object sender, EventArgs e)
        {
            double val = (double)this.numMinTraf.Value;
            List<string> reportLines;
            this.CreateTrafficReport(val, out reportLines);
            StringBuilder sb = new StringBuilder();
            foreach (string s in reportLines)
            {
                sb.AppendLine(s);
            }
            // CreateTrafficReport has already cleared the text box, so appending here shows only
            // the new report.
            this.rtb_report.AppendText(sb.ToString());
        }
        internal double getTrafficFromMeterIndex(int index, MeterTypeList mtl)
        {
            // A meter type id indexes the type list directly. An id at or past the list's count
            // yields zero traffic instead of an error.
            if (index < mtl.getCount())
            {
                return mtl.Types[index].nominal_data_rate;
            }
            else
            {
                return 0;
            }

        }

        // does the heavy work that is done with a button press of butTrafficRpt_Click(...)
        internal void CreateTrafficReport(double min_val_to_report, out List<String> output)
        {
            Cursor.Current = Cursors.WaitCursor;
            MeterTypeList mtl = MeterTypeList.GetMeterTypes(this.meshstudyform.model); // get nominal traffic for this meter type
            output = new List<String>();
            // The array is sized by the highest meter index on any link, so a report point with a
            // higher index that appears on no link gets no slot.
            int max_meter_index = 0;
            // determine the maximum meter index 
            foreach(PtLink pl in this.theLinks)
            {
                int index1 = pl.pt1.getMeterIndex();
                int index2 = pl.pt2.getMeterIndex();
                if (index1 > max_meter_index)
                    max_meter_index = index1;
                if (index2 > max_meter_index)
                    max_meter_index = index2;
            }
            // create an array for each meter type/traffic
            Traffix[] tfxs = new Traffix[max_meter_index + 1];

            {
                {
                    // Slot 0 holds no meter; it only collects traffic passed to a parent of index 0.
                    tfxs[0] = new Traffix(0, 0, 0);
                    // Every slot starts as a root-level entry with hop 0, parent 0 and its own
                    // nominal traffic. Slots with no report point, which are gaps in the index,
                    // start with zero traffic.
                    for (int i = 1; i < max_meter_index + 1; i++)
                    {
                        double traffic = 0;
                        // may occur as a gap in the meter index       
                        if (this.meshstudyform.getAllReportPts()[i] != null)
                        {
                            traffic = getTrafficFromMeterIndex(this.meshstudyform.getAllReportPts()[i].meterTypeID, mtl);
                        }
                        tfxs[i] = new Traffix(0, 0, traffic);
                    }

                    int biggest_hop = 0;

                    // Each link treats pt1 as the parent and pt2 as the child. The child's slot is
                    // replaced by an entry holding the parent index, the child's hop and the
                    // child's own traffic. A meter that is the child of two links keeps only the
                    // later one. A meter that is never a child keeps hop 0 and so passes nothing
                    // upward.
                    foreach (PtLink pl in this.theLinks)
                    {
                        int index1 = pl.pt1.getMeterIndex();
                        int index2 = pl.pt2.getMeterIndex();
                        int hopNo = pl.pt2.hops;
                        if (hopNo > biggest_hop)
                            biggest_hop = hopNo;
                        double traffic = 0;
                        // may occur as a gap in the meter index       
                        if (this.meshstudyform.getAllReportPts()[index2] != null)
                        {
                            traffic = getTrafficFromMeterIndex(this.meshstudyform.getAllReportPts()[index2].meterTypeID, mtl);
                        }
                        
                        Traffix tfx = new Traffix(index1, hopNo, traffic);
                        tfxs[index2] = tfx;
                    }
                    {
                        {
                            {
                                // The deepest hop is processed first, so a node's total already
                                // includes all its descendants before it is added to its parent.
                                // Example: meter 3 at hop 2 with 5 sits under meter 2 at hop 1
                                // with 4, which sits under 0. The hop-2 pass makes slot 2 hold 9,
                                // and the hop-1 pass adds 9 to slot 0.
                                for (int sub_hop = biggest_hop; sub_hop > 0; sub_hop--)
                                {
                                    for (int index = 1; index <= max_meter_index; index++)
                                    {
                                        Traffix tfx = tfxs[index];
                                        if (tfx.hop == sub_hop)
                                        {
                                            tfxs[tfx.parID].traffic += tfx.traffic;
                                        }
                                    }
                                }
                                // Bounded by both the report point list and the array, so neither
                                // is indexed past its end. Slot 0's total is written too when a
                                // point exists at index 0.
                                int n = Math.Min(this.meshstudyform.getAllReportPts().Count, max_meter_index + 1);
                                for (int i = 0; i < n; i++)
                                {
                                    if (this.meshstudyform.getAllReportPts()[i] != null && tfxs[i] != null)
                                    {
                                        this.meshstudyform.getAllReportPts()[i].traffic = tfxs[i].traffic;
                                    }
                                }

                                // Slot 0 is left out of the listing. theIndex is stamped on each
                                // entry so every line can still name its meter after sorting.
                                List<Traffix> lt = new List<Traffix>();
                                for (int id = 1; id <= max_meter_index; id++)
                                {
                                    {
                                        Traffix tfx = tfxs[id];
                                        if (tfx.traffic >= min_val_to_report)
                                        {
                                            tfx.theIndex = id;
                                            lt.Add(tfx);
                                        }
                                    }
                                }
                                // An ascending sort followed by Reverse puts the highest traffic
                                // first. The order among equal totals is not fixed, since
                                // List.Sort is not stable.
                                Comparison<Traffix> nq = delegate(Traffix ta, Traffix tb)
                                {
                                    return Comparer<double>.Default.Compare(ta.traffic, tb.traffic);
                                };
                                lt.Sort(nq);
                                lt.Reverse();
                                // Clearing here means any caller that appends the returned lines
                                // shows only this report.
                                this.rtb_report.Clear();

                                foreach (Traffix tfx in lt)
                                {
                                    output.Add(tfx.ToString());
                                }

                                Cursor.Current = Cursors.Default;


                            }
                        }
                    }
                }
            }
        }


        private void outerCullNodes(int maxID, ref List<Edge> elements, int MaxCalcSize, int nodeCutOff)
        {
        }
        /// <summary>
        /// Reduces an edge list toward MaxCalcSize entries by node degree. An edge is always kept
        /// when either endpoint has a degree at or below nodeCutOff. The remaining edges are scored
        /// and added lowest score first until the list reaches MaxCalcSize.
        /// </summary>
        private void CullNodes(int maxID, ref List<Edge> elements, int MaxCalcSize, int nodeCutOff)
        {
            // The fixed seed makes the random part of the scores repeat from run to run.
            Random rand = new Random(818);
            int[] counts = new int[maxID + 1];
            for (int i = 0; i <= maxID; i++)
                counts[i] = 0;

            foreach (Edge e in elements)
            {
                counts[e.fromNode]++;
                counts[e.toNode]++;
            }

            {
                List<Edge> returnLinks = new List<Edge>();
                {

                    List<EdgeStat> estats = new List<EdgeStat>();
                    for (int i = 0; i < elements.Count; i++)
                    {
                        int from_count = counts[elements[i].fromNode];
                        int to_count = counts[elements[i].toNode];
                        if (from_count > nodeCutOff && to_count > nodeCutOff)
                        {
                            // The score grows with how far both endpoints exceed the cutoff.
                            // Example: cutoff 3 and degrees 5 and 4 give a random 0–99 value times
                            // 2 times 1, so edges between busier nodes tend to sort later and be
                            // dropped.
                            int rn = rand.Next(100) * (from_count - nodeCutOff) * (to_count - nodeCutOff);
                            estats.Add(new EdgeStat(i, rn));
                        }
                        else
                        {
                            returnLinks.Add(elements[i]);
                        }

                    }
                    Comparison<EdgeStat> nq = delegate(EdgeStat a, EdgeStat b)
                    {
                        return Comparer<int>.Default.Compare(a.stat, b.stat);
                    };
                    estats.Sort(nq);
                    int cnt = 0;
                    // If the always-kept edges already reach MaxCalcSize, none of the scored edges
                    // are added.
                    while (returnLinks.Count < MaxCalcSize)
                    {
                        int id = estats[cnt++].id;
                        returnLinks.Add(elements[id]);

                    }
                    elements = returnLinks;
                }
            }
        } // end of CullNodes

        /// <summary>
        /// Forces a collection and waits up to 20 seconds (20000 ms) for a full collection. It is
        /// called before the large graph is allocated and again after an allocation fails.
        /// </summary>
        internal static void GarbageCollect()
        {
            DateTime t1 = DateTime.Now;
            GC.Collect();
            try
            {
                GC.WaitForFullGCComplete(1000 * 20);
            }
            catch (NotImplementedException)
            {
                // Mono has no full-GC notification; with none registered the wait is a no-op anyway.
            }
            DateTime t2 = DateTime.Now;

            TimeSpan ts = t2 - t1;
        }
        private void butNetWork_Click(object sender, EventArgs e)
        {
            int max_num_of_passes_for_network = (int)this.numHopNo.Value;
            string myNumFmt = @"###,###,###,###";
            this.rtb_report.Clear();
            Cursor.Current = Cursors.WaitCursor;

            List<String> reports = new List<string>();

            EdgeList theLinks = null;
            // this will throw an exception if there is no valid meshcalc
            List<Edgez> ez;
            ez = this.meshstudyform.model.getBasicMeshCalc().tmEdges;
            // nothing to report
            if (ez == null)
            {
                return;
            }
            // computed above, unlikely to be null
            this.theRouters = this.meshstudyform.getRouterList();
            theLinks = new EdgeList();
            this.meter_offset = this.meshstudyform.model.getBasicMeshCalc().meterOffset;


            // max tracks the highest node id seen. For tmEdges only the tail is compared; for
            // mmEdges both ends are.
            int max = 0;
            foreach (Edgez ed in ez)
            {
                theLinks.addEdge(ed.head, ed.tail);
                if (ed.tail > max)
                    max = ed.tail;
            }
            List<Edgez> mmEdgez = this.meshstudyform.model.getBasicMeshCalc().mmEdges;

            // add all the m2m edges to the links, these are routing edges only
            foreach (Edgez ed in mmEdgez)
            {
                theLinks.addEdge(ed.head, ed.tail);
                if (ed.head > max)
                    max = ed.head;
                if (ed.tail > max)
                    max = ed.tail;
            }
            GarbageCollect();
            try
            {
                // The highest id is passed as the graph's size. On failure the message shows the
                // edge count, and the method returns without running the analysis.
                this.alg = new allatia.arrayGraphs.AdjacencyListGraph(max, this.theRouters, theLinks);
            }
            catch (Exception ex)
            {
                this.rtb_report.AppendText("\nFailure to build adjaceny list with " + theLinks.Count.ToString(myNumFmt) + " elements\n");
                MessageBox.Show("exception" + ex);
                GarbageCollect();
                return;
            }
            // Fills the report points' coverage and cut values and returns the summary lines shown
            // below.
            FinishGraphAnalysis(max, this.theRouters, this.alg, this.meshstudyform, this.meter_offset, out reports);


            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in reports)
                {
                    sb.AppendLine(s);
                }
                this.rtb_report.AppendText(sb.ToString());
            }
            Cursor.Current = Cursors.Default;
            // Called after the analysis has set lastHopUsed, so the rerun button is disabled until
            // the hop count is changed.
            this.numHopNo_ValueChanged(sender, e);

        }

        private void MakeReports_Load(object sender, EventArgs e)
        {
            this.ReportWasCreated = false;
            bool b1 = this.meshstudyform.model.getBasicMeshCalc().allPairs != null;
            if (b1)
            {
                b1 = this.meshstudyform.model.getBasicMeshCalc().allPairs.Count > 0;

            }
            // A new list is made so later changes to the study's list don't alter this one. The
            // link objects themselves are shared.
            this.theLinks = new List<PtLink>(this.meshstudyform.theLinks);

            // A count above one means there is at least one point beyond index 0, which the
            // traffic listing and run-all steps skip.
            bool ReportsHaveBeenGenerated = this.meshstudyform.getAllReportPts().Count > 1;
            lastHopUsed = -1;
            this.butReRun.Enabled = false;
            this.butMeterLoads.Enabled = ReportsHaveBeenGenerated;
            this.butTrafficRpt.Enabled = ReportsHaveBeenGenerated;
            this.butRunAll.Enabled = ReportsHaveBeenGenerated;
            if (ReportsHaveBeenGenerated)
            {
                // find maximum number of hops
                int max_hop = 0;
                foreach (ReportPt rp in this.meshstudyform.getAllReportPts())
                {
                    if (rp != null && rp.hops > max_hop)
                    {
                        max_hop = rp.hops;
                    }
                }
                // Setting the value raises ValueChanged, but with lastHopUsed reset to -1 the
                // rerun button stays off.
                this.numHopNo.Value = max_hop;
            }
            this.MetersReportResults = this.meshstudyform.CreateMetersReport();
        }

        // butMeter Loads
        private void butMeterLoads_Click(object sender, EventArgs e)
        {
            // Rebuilds only when the cached lines are missing or empty. Otherwise the lines built
            // at load are shown again.
            if (this.MetersReportResults == null || this.MetersReportResults.Count == 0)
            {
                this.MetersReportResults = this.meshstudyform.CreateMetersReport();
            }
            this.rtb_report.Clear();
            this.rtb_report.Lines = MetersReportResults.ToArray<string>();
        }

        //  method held out from the network analysis button
        internal void FinishGraphAnalysis(
            int maxID,
            List<int> theRouters,
            AdjacencyListGraph alg,
            MeshStudyForm meshstudyform,
            int meterOffset,
            out List<String> reports)
        {
            /* purpose here is to do the graph analysis and also ensure that resulting 
             * information is placed in the reportpts 
             * Further, we place isolation information from the graph elsewhere
             * so that subroutine can be shared with the repeater report
             */
            reports = new List<string>();

            // Graph ids not taken by report points or routers are counted as meters. Example:
            // maxID 120 with no report points and 20 routers gives 101 new points, indices 0 to
            // 100.
            int meter_count = 1 + maxID - (meshstudyform.getAllReportPts().Count + theRouters.Count);
            // if there are no reportpoints, create one per meter
            if (meshstudyform.getAllReportPts().Count == 0)
            {
                meshstudyform.AllReportPts = new List<ReportPt>();
                for (int i = 0; i < meter_count; i++)
                {
                    meshstudyform.getAllReportPts().Add(new ReportPt(i));

                }
            }
            // The hop limit is read from the form's control rather than from a parameter, plus
            // one. It is stored so ValueChanged can tell when the control no longer matches.
            int max_hops = 1 + (int)numHopNo.Value;
            lastHopUsed = max_hops;
            
            GraphReporter gr = alg.makeGraphReport(theRouters, max_hops);
            List<int> cn = gr.CutNodes;
            // Cut node ids are shifted by the meter offset, and results at or below zero are
            // skipped. is_a_cut is only ever set here, never cleared.
            foreach (int isolate in cn)
            {
                int modifiedIndex = isolate - meterOffset;
                if (modifiedIndex > 0)
                {
                    if (meshstudyform.getAllReportPts()[modifiedIndex] != null)
                    {
                        meshstudyform.getAllReportPts()[modifiedIndex].is_a_cut = true;
                    }
                }
            }
            // Graph ids below startID are not examined. coverageReport has one bucket for each
            // server count from 0 up to the number of routers.
            int startID = theRouters.Count + 1;
            int[] coverageReport = new int[theRouters.Count + 1]; ;

            for (int i = 0; i < theRouters.Count + 1; i++)
            {
                coverageReport[i] = 0;
            }
            // for successive reports
            List<String> vulnerabilities = new List<string>();
            List<String> noCut = new List<string>();

            int noservice = 0;
            {
                {
                    {
                        {
                            for (int id = startID; id < gr.NodeCount; id++)
                            {
                                int modifedID = id - meterOffset;
                                // meshpoints do not have an ID
                                if (modifedID > 0)
                                {

                                    int count = gr[id].coverageCount;
                                    coverageReport[count]++;
                                    int cnt1 = gr[id].cutCount;
                                    // A node counts as having no service only when it has a report
                                    // point with a nonzero meterIndex. Bucket 0 counts every
                                    // zero-coverage id and is replaced by this tally before
                                    // printing.
                                    if (count == 0)
                                    {
                                        if (
                                            meshstudyform.getAllReportPts()[modifedID] != null &&
                                            meshstudyform.getAllReportPts()[modifedID].meterIndex != 0
                                            )
                                        {
                                            noservice++;
                                        }
                                    }
                                    // set the coverage value for the node within the 
                                    // BasicMeshCalc context
                                    if (meshstudyform.getAllReportPts()[modifedID] != null)
                                    {
                                        meshstudyform.getAllReportPts()[modifedID].num_of_servers = count;
                                    }
                                    // Int32.MaxValue from the graph report marks a node with no
                                    // way to connect, and it is stored as -1. A cut count of zero
                                    // leaves num_of_cuts as it was.
                                    if (cnt1 == Int32.MaxValue)
                                    {
                                        // set the cuts with num of cuts  = -1 if there is 
                                        // no way to connect this reportpt to the network
                                        if (meshstudyform.getAllReportPts()[modifedID] != null)
                                        {
                                            meshstudyform.getAllReportPts()[modifedID].num_of_cuts = -1;
                                        }
                                        noCut.Add("Node " + modifedID.ToString() + " coverage " + count.ToString() + " no coverage/no cuts");

                                    }
                                    else if (cnt1 > 0)
                                    {
                                        vulnerabilities.Add("Node " + modifedID.ToString() + " coverage " + count.ToString() + " cuts" + cnt1.ToString());
                                        if (meshstudyform.getAllReportPts()[modifedID] != null)
                                        {
                                            meshstudyform.getAllReportPts()[modifedID].num_of_cuts = cnt1;
                                        }
                                    }

                                }
                            }
                            {
                                {
                                    int Count8 = 0;
                                    foreach (ReportPt lrp in meshstudyform.getAllReportPts())
                                    {
                                        if (lrp != null && lrp.num_of_servers > 0)
                                        {
                                            Count8++;
                                        }
                                    }
                                    // Searches from the router count down to 2 for the highest
                                    // nonzero bucket. If none is found, max stays at the router
                                    // count. Example: 3 routers with buckets 4,10,2,0 give max 2,
                                    // lines for buckets 0, 1 and 2, and a connected total of 12.
                                    int max = theRouters.Count;
                                    {
                                        for (int i = max; i > 1; i--)
                                        {
                                            if (coverageReport[i] != 0)
                                            {
                                                max = i;
                                                break;
                                            }
                                        }

                                        coverageReport[0] = noservice;
                                        int connectedCount = 0;
                                        // Only buckets 1 to max add to the connected total, and
                                        // empty buckets produce no line.
                                        for (int i = 0; i <= max; i++)
                                        {
                                            if (i > 0)
                                                connectedCount += coverageReport[i];
                                            if (coverageReport[i] > 0)
                                            {
                                                reports.Add("Nodes connected to " + i.ToString() + " Servers:  count is " + coverageReport[i].ToString());
                                            }
                                        }
                                        reports.Add("Total connected count is " + connectedCount.ToString());
                                        reports.Add("Nodes with no service: " + noservice.ToString());
                                        reports.Add("Nodes with vulnerabilities: " + vulnerabilities.Count.ToString());
                                        reports.Add("Nodes which are critical: " + cn.Count.ToString());
                                        foreach (int critpt in cn)
                                        {
                                            reports.Add("Critical node " + critpt.ToString());
                                        }
                                        if (noCut.Count > 0)
                                        {
                                            reports.Add("\nNodes with no service");
                                            foreach (String s in noCut)
                                            {
                                                reports.Add(s);
                                            }
                                        }
                                        if (vulnerabilities.Count > 0)
                                        {
                                            reports.Add("\nNodes with vulnerabilities");
                                            foreach (String s in vulnerabilities)
                                            {
                                                reports.Add(s);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        private void butSaveToFile_Click(object sender, EventArgs e)
        {
            // Opens in the project directory. Nothing is written if the dialog is cancelled.
            saveFileDialog1.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
            DialogResult Result = saveFileDialog1.ShowDialog();
            // If the output is OK then process the data 
            if (Result == DialogResult.OK)
            {
                // Splitting on newline gives one file line per text box line, and WriteAllLines
                // restores the line endings.
                string[] lines = rtb_report.Text.Split('\n');
                string fileName = saveFileDialog1.FileName;
                System.IO.File.WriteAllLines(fileName, lines);
            }
        }

        private void butRunAll_Click(object sender, EventArgs e)
        {
            // December 2012 -- this is the point of all this -- butRunAll (MakeAllReports)
            // does all the reports simultaneously and fills values into the model.
            /*
             * report number 1 is the traffic report (which does not yield any values, except meter number)
             */
            double val = (double)this.numMinTraf.Value;
            // The returned lines are discarded, and the network step clears the text box. Only the
            // traffic values stored in the report points matter here.
            List<string> reportLines;
            this.CreateTrafficReport(val, out reportLines);
            /*
             * report 2 sets connectivrty analysis
             */
            this.butNetWork_Click(sender, e);
            // 1st dual table
            /*
             * report 3 sets ISOLATED POINTS -> meshstudyform.model
             */
            this.WriteAllReports();

            /*
             * report 4 all meters, with loads specified -- use just like clicking butMeterLoad
             */

            List<ReportPt> folio = new List<ReportPt>();
            // Starts at 1 so index 0 is not saved, and null gaps are dropped. If the network step
            // returned early, the saved points keep whatever coverage values they already held.
            for (int i = 1; i < this.meshstudyform.getAllReportPts().Count; i++)
            {
                ReportPt rp = this.meshstudyform.getAllReportPts()[i];
                if (rp != null)
                {
                    folio.Add(rp);
                }
            }
            this.meshstudyform.model.SaveAllReportPtsToFile(folio);
            this.ReportWasCreated = true;
        }

        /// <summary>
        /// Joins the file name to the open nodes directory with a hard-coded backslash. Writes one
        /// display line per point in list order, replacing any existing file.
        /// </summary>
        internal static void WriteANodeReportPtFile(String filename, List<ReportPt> pts, ModelParameters mp)
        {
            String path2 = mp.getOpenNodesDirectory() + "\\" + filename;
            String[] output = new String[pts.Count];
            int count = 0;
            foreach (ReportPt rp in pts)
            {
                output[count++] = rp.ToDisplayString(mp);
            }
            System.IO.File.WriteAllLines(path2, output);
        }

        // writes the results of isolation analysis -- ie buildings
        // that lie outside the network context
        internal void WriteAllReports()
        {
            // Five files in the open nodes directory, each rewritten even when its list is empty.
            // A point can land in several files, for example one with a single server that is also
            // a cut point.
            String path = this.meshstudyform.model.getOpenNodesDirectory() + "\\ISOlAtEdPtS.txt";
            String path2 = this.meshstudyform.model.getOpenNodesDirectory() + "\\singlePts.txt";
            String path3 = this.meshstudyform.model.getOpenNodesDirectory() + "\\doublepts.txt";
            String path4 = this.meshstudyform.model.getOpenNodesDirectory() + "\\PtsWithBranch.txt";
            String path5 = this.meshstudyform.model.getOpenNodesDirectory() + "\\BranchPts.txt";

            List<String> isolated = new List<String>();
            List<String> count_eq_1 = new List<String>();
            List<String> count_eq_2 = new List<String>();
            List<String> vuls = new List<String>();
            List<String> cutpts = new List<String>();

            // first table
            foreach (ReportPt rp in this.meshstudyform.getAllReportPts())
            {
                {
                    if (rp != null)
                    {
                        // Categories are tested independently rather than as exclusive branches,
                        // so the server-count files and the cut files overlap.
                        if (rp.num_of_servers == 0)
                        {
                            isolated.Add(rp.ToDisplayString(this.meshstudyform.model));
                        }
                        if (rp.num_of_servers == 1)
                        {
                            count_eq_1.Add(rp.ToDisplayString(this.meshstudyform.model));
                        }
                        if (rp.num_of_servers == 2)
                        {
                            count_eq_2.Add(rp.ToDisplayString(this.meshstudyform.model));
                        }
                        if (rp.num_of_cuts > 0)
                        {
                            vuls.Add(rp.ToDisplayString(this.meshstudyform.model));
                        }
                        if (rp.is_a_cut)
                        {
                            cutpts.Add(rp.ToDisplayString(this.meshstudyform.model));
                        }
                    }
                }
            }
            System.IO.File.WriteAllLines(path2, count_eq_1);
            System.IO.File.WriteAllLines(path3, count_eq_2);
            System.IO.File.WriteAllLines(path4, vuls);
            System.IO.File.WriteAllLines(path, isolated);
            System.IO.File.WriteAllLines(path5, cutpts);

        }

        /// <summary>
        /// Writes the same five file names as the instance version, but into the active nodes
        /// directory, from a dictionary in key order. Here isolation is judged by a negative hop
        /// count rather than by zero servers. Values are used without a null check.
        /// </summary>
        internal static void WriteAllReports(
            ModelParameters model,
            SortedDictionary<int, ReportPt> reportPts)
        {
            // week of feb 11, 2013 corrected AverageOpenNodeDirectory to ActiveNodesDirectory in the function getActiveNodesDirectory
            String path = model.getActiveNodesDirectory();
            String path1 = path + "\\ISOlAtEdPtS.txt";
            String path2 = path + "\\singlePts.txt";
            String path3 = path + "\\doublepts.txt";
            String path4 = path + "\\PtsWithBranch.txt";
            String path5 = path + "\\BranchPts.txt";

            List<String> isolated = new List<String>();
            List<String> count_eq_1 = new List<String>();
            List<String> count_eq_2 = new List<String>();
            List<String> vuls = new List<String>();
            List<String> cutpts = new List<String>();

            // first table
            foreach (KeyValuePair<int, ReportPt> kvp in reportPts)
            {
                ReportPt rp = kvp.Value;
                if (rp.hops < 0)
                {
                    isolated.Add(rp.ToDisplayString(model));
                }
                if (rp.num_of_servers == 1)
                {
                    count_eq_1.Add(rp.ToDisplayString(model));
                }
                if (rp.num_of_servers == 2)
                {
                    count_eq_2.Add(rp.ToDisplayString(model));
                }
                if (rp.num_of_cuts > 0)
                {
                    vuls.Add(rp.ToDisplayString(model));
                }
                if (rp.is_a_cut)
                {
                    cutpts.Add(rp.ToDisplayString(model));
                }
            }

            System.IO.File.WriteAllLines(path2, count_eq_1);
            System.IO.File.WriteAllLines(path3, count_eq_2);
            System.IO.File.WriteAllLines(path4, vuls);
            System.IO.File.WriteAllLines(path1, isolated);
            System.IO.File.WriteAllLines(path5, cutpts);

        }

        internal static void WriteRepeaterReports(
            ModelParameters model,
            SortedDictionary<int, ReportPt> reportPts,
            List<int> repeaterIndex)
        {
            // week of feb 11, 2013 corrected AverageOpenNodeDirectory to ActiveNodesDirectory in the function getActiveNodesDirectory
            String path = model.getActiveNodesDirectory();
            String path1 = path + "\\RePeateRpTs.txt";

            List<String> repeaterpts = new List<String>();


            // first table
            foreach (int index in repeaterIndex)
            {
                ReportPt rp;
                // Output follows repeaterIndex order. Indices missing from the dictionary are
                // skipped, and repeated indices give repeated lines.
                if (reportPts.TryGetValue(index, out rp))
                {
                    repeaterpts.Add(rp.ToDisplayString(model));
                }
            }

            System.IO.File.WriteAllLines(path1, repeaterpts);
        }

        // numHop No has been changed, the recalculation is only
        // offered after a previous computation with a different hop count

        private void numHopNo_ValueChanged(object sender, EventArgs e)
        {
            // Example: a run with the control at 5 stores 6. Changing the control to 7 compares 8
            // with 6 and enables rerun; changing it back to 5 disables rerun again.
            bool can_reset = false;

            if (lastHopUsed > 0)
            {
                can_reset = lastHopUsed != 1 + (int)numHopNo.Value;
            }
            this.butReRun.Enabled = can_reset;
        }

        private void butReRun_Click(object sender, EventArgs e)
        {
            this.rtb_report.Clear();
            this.rtb_report.Invalidate();
            
            Cursor.Current = Cursors.WaitCursor;

            // This is reachable only after an analysis has set lastHopUsed, so alg has been built.
            // The graph is reused and not rebuilt, only the hop limit changes.
            this.rtb_report.AppendText("The node count is: " + alg.NodeCount.ToString() + "\n");
            List<String> reports = null;
            FinishGraphAnalysis(this.maxID,this.theRouters, this.alg, this.meshstudyform, this.meter_offset, out reports);

            StringBuilder sb = new StringBuilder();
            foreach (string s in reports)
            {
                sb.AppendLine(s);
            }
            this.rtb_report.AppendText(sb.ToString());
            Cursor.Current = Cursors.Default;
            this.numHopNo_ValueChanged(sender, e);
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("makereports");
        }

        /*****************
         * following section does MIF links and meters
         */
        private void butMifLink_Click(object sender, EventArgs e)
        {
            string pathfortables = this.meshstudyform.model.getopen_data_path();
            string pathToLinksDir = this.meshstudyform.model.getOpenLinksDirectory();
            MifMidLink mml = new MifMidLink(pathfortables, pathToLinksDir, this.meshstudyform.theLinks, this.meshstudyform.model);
            // The row count comes from the study's current link list, not from the copy taken at
            // load.
            int rows = this.meshstudyform.theLinks.Count;
            string rowscount = rows.ToString();
            string pth = pathToLinksDir + "\\links.mif";
            this.rtb_report.AppendText("\nMif Links created: " + pathToLinksDir + "  number of rows :  " + rowscount + "\n");
            this.rtb_report.AppendText("mif link file name is:" + pth);

        }
        private void butMifMidMeters_Click(object sender, EventArgs e)
        {
            MifMidMeter mmm = new MifMidMeter(this.meshstudyform);
            string pathfortables = this.meshstudyform.model.getopen_data_path();
            string pth = pathfortables + "\\meters.mif";
            // The count includes index 0 and any null gaps in the point list.
            int rows = this.meshstudyform.getAllReportPts().Count;
            string rowscount = rows.ToString();
            mmm.CreateFiles();

            this.rtb_report.AppendText("\nMif  Points created: " + pathfortables + "  number of rows :  " + rowscount + "\n");
            this.rtb_report.AppendText("mif link file name is:" + pth);
        }

        /// <summary>
        /// The button's DialogResult of OK, set in the layout code, closes the form when it is
        /// shown modally. This handler adds nothing.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container's components before the base form's cleanup.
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
        /// Both numeric boxes keep the default minimum of 0. numMinTraf allows up to 100000 and
        /// numHopNo up to 1001. Close and OK end a modal dialog through their DialogResult values.
        /// </summary>
        private void InitializeComponent()
        {
            this.butTrafficRpt = new System.Windows.Forms.Button();
            this.butNetWork = new System.Windows.Forms.Button();
            this.numMinTraf = new System.Windows.Forms.NumericUpDown();
            this.lab_min_Traffic = new System.Windows.Forms.Label();
            this.rtb_report = new System.Windows.Forms.RichTextBox();
            this.butMeterLoads = new System.Windows.Forms.Button();
            this.butRunAll = new System.Windows.Forms.Button();
            this.butSaveToFile = new System.Windows.Forms.Button();
            this.butClose = new System.Windows.Forms.Button();
            this.label_hop = new System.Windows.Forms.Label();
            this.numHopNo = new System.Windows.Forms.NumericUpDown();
            this.butReRun = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.butMifLink = new System.Windows.Forms.Button();
            this.butMifMidMeters = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numMinTraf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHopNo)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // butTrafficRpt
            // 
            this.butTrafficRpt.Location = new System.Drawing.Point(12, 70);
            this.butTrafficRpt.Name = "butTrafficRpt";
            this.butTrafficRpt.Size = new System.Drawing.Size(127, 23);
            this.butTrafficRpt.TabIndex = 0;
            this.butTrafficRpt.Text = "Traffic Report";
            this.butTrafficRpt.UseVisualStyleBackColor = true;
            this.butTrafficRpt.Click += new System.EventHandler(this.butTrafficRpt_Click);
            // 
            // butNetWork
            // 
            this.butNetWork.Location = new System.Drawing.Point(12, 99);
            this.butNetWork.Name = "butNetWork";
            this.butNetWork.Size = new System.Drawing.Size(127, 23);
            this.butNetWork.TabIndex = 1;
            this.butNetWork.Text = "Network Analysis";
            this.butNetWork.UseVisualStyleBackColor = true;
            this.butNetWork.Click += new System.EventHandler(this.butNetWork_Click);
            // 
            // numMinTraf
            // 
            this.numMinTraf.Location = new System.Drawing.Point(284, 73);
            this.numMinTraf.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numMinTraf.Name = "numMinTraf";
            this.numMinTraf.Size = new System.Drawing.Size(86, 20);
            this.numMinTraf.TabIndex = 2;
            // 
            // lab_min_Traffic
            // 
            this.lab_min_Traffic.AutoSize = true;
            this.lab_min_Traffic.Location = new System.Drawing.Point(145, 75);
            this.lab_min_Traffic.Name = "lab_min_Traffic";
            this.lab_min_Traffic.Size = new System.Drawing.Size(131, 13);
            this.lab_min_Traffic.TabIndex = 3;
            this.lab_min_Traffic.Text = "Minimum Traffic to Report:";
            // 
            // rtb_report
            // 
            this.rtb_report.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_report.Location = new System.Drawing.Point(12, 135);
            this.rtb_report.Name = "rtb_report";
            this.rtb_report.Size = new System.Drawing.Size(808, 417);
            this.rtb_report.TabIndex = 4;
            this.rtb_report.Text = "";
            // 
            // butMeterLoads
            // 
            this.butMeterLoads.Location = new System.Drawing.Point(12, 41);
            this.butMeterLoads.Name = "butMeterLoads";
            this.butMeterLoads.Size = new System.Drawing.Size(127, 23);
            this.butMeterLoads.TabIndex = 5;
            this.butMeterLoads.Text = "Meter Loading";
            this.butMeterLoads.UseVisualStyleBackColor = true;
            this.butMeterLoads.Click += new System.EventHandler(this.butMeterLoads_Click);
            // 
            // butRunAll
            // 
            this.butRunAll.Location = new System.Drawing.Point(12, 12);
            this.butRunAll.Name = "butRunAll";
            this.butRunAll.Size = new System.Drawing.Size(127, 23);
            this.butRunAll.TabIndex = 6;
            this.butRunAll.Text = "Run All reports";
            this.butRunAll.UseVisualStyleBackColor = true;
            this.butRunAll.Click += new System.EventHandler(this.butRunAll_Click);
            // 
            // butSaveToFile
            // 
            this.butSaveToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSaveToFile.Location = new System.Drawing.Point(497, 558);
            this.butSaveToFile.Name = "butSaveToFile";
            this.butSaveToFile.Size = new System.Drawing.Size(75, 23);
            this.butSaveToFile.TabIndex = 7;
            this.butSaveToFile.Text = "Save to file";
            this.butSaveToFile.UseVisualStyleBackColor = true;
            this.butSaveToFile.Click += new System.EventHandler(this.butSaveToFile_Click);
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.Location = new System.Drawing.Point(664, 558);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 8;
            this.butClose.Text = "Close";
            this.butClose.UseVisualStyleBackColor = true;
            // 
            // label_hop
            // 
            this.label_hop.AutoSize = true;
            this.label_hop.Location = new System.Drawing.Point(145, 104);
            this.label_hop.Name = "label_hop";
            this.label_hop.Size = new System.Drawing.Size(133, 13);
            this.label_hop.TabIndex = 10;
            this.label_hop.Text = "Maximum Hop for Analysis:";
            // 
            // numHopNo
            // 
            this.numHopNo.Location = new System.Drawing.Point(284, 102);
            this.numHopNo.Maximum = new decimal(new int[] {
            1001,
            0,
            0,
            0});
            this.numHopNo.Name = "numHopNo";
            this.numHopNo.Size = new System.Drawing.Size(86, 20);
            this.numHopNo.TabIndex = 9;
            this.numHopNo.ValueChanged += new System.EventHandler(this.numHopNo_ValueChanged);
            // 
            // butReRun
            // 
            this.butReRun.Location = new System.Drawing.Point(376, 99);
            this.butReRun.Name = "butReRun";
            this.butReRun.Size = new System.Drawing.Size(172, 23);
            this.butReRun.TabIndex = 11;
            this.butReRun.Text = "Recalc with different hop count";
            this.butReRun.UseVisualStyleBackColor = true;
            this.butReRun.Click += new System.EventHandler(this.butReRun_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.AddExtension = false;
            this.saveFileDialog1.DefaultExt = "txt";
            this.saveFileDialog1.SupportMultiDottedExtensions = true;
            this.saveFileDialog1.ValidateNames = false;
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnHelp.Location = new System.Drawing.Point(745, 558);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 12;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // butMifLink
            // 
            this.butMifLink.Location = new System.Drawing.Point(13, 23);
            this.butMifLink.Name = "butMifLink";
            this.butMifLink.Size = new System.Drawing.Size(183, 23);
            this.butMifLink.TabIndex = 13;
            this.butMifLink.Text = "Create MIF/MID files for Links";
            this.butMifLink.UseVisualStyleBackColor = true;
            this.butMifLink.Click += new System.EventHandler(this.butMifLink_Click);
            // 
            // butMifMidMeters
            // 
            this.butMifMidMeters.Location = new System.Drawing.Point(13, 52);
            this.butMifMidMeters.Name = "butMifMidMeters";
            this.butMifMidMeters.Size = new System.Drawing.Size(183, 23);
            this.butMifMidMeters.TabIndex = 14;
            this.butMifMidMeters.Text = "Create MIF/MID files for Meters";
            this.butMifMidMeters.UseVisualStyleBackColor = true;
            this.butMifMidMeters.Click += new System.EventHandler(this.butMifMidMeters_Click);
            // 
            // butOK
            // 
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(583, 559);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 22;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.butMifLink);
            this.groupBox1.Controls.Add(this.butMifMidMeters);
            this.groupBox1.Location = new System.Drawing.Point(515, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(297, 81);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Export planned links and meters as MIF/MID";
            // 
            // MakeReports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 593);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.butReRun);
            this.Controls.Add(this.label_hop);
            this.Controls.Add(this.numHopNo);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.butSaveToFile);
            this.Controls.Add(this.butRunAll);
            this.Controls.Add(this.butMeterLoads);
            this.Controls.Add(this.rtb_report);
            this.Controls.Add(this.lab_min_Traffic);
            this.Controls.Add(this.numMinTraf);
            this.Controls.Add(this.butNetWork);
            this.Controls.Add(this.butTrafficRpt);
            this.Name = "MakeReports";
            this.ShowIcon = false;
            this.Text = "Create Reports";
            this.Load += new System.EventHandler(this.MakeReports_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numMinTraf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHopNo)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }

} // end of namespace
