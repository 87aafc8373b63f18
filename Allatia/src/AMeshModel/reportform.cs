/*
 * Builds text reports and a MapInfo contour file from a capacity-limited routing study held by the
 * CapacityLimitedRouting object passed to the constructor. Each report button clears the rich text
 * box and rebuilds it from clr_form. One handler counts meters, and another sums traffic, per
 * serving router and hop level. A third builds an adjacency-list graph from the study's edge lists
 * and lists coverage, critical nodes and vulnerable nodes. The contour handler turns per-hop point
 * spreads into closed 360-segment polylines and writes them to a MIF/MID file. The Load handler
 * seeds the hop spinner, and Save writes whatever text the box currently holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using allatia.arrayGraphs;


namespace AMeshModel
{
    public partial class ReportForm : Form
    {
        public List<string> inList;
        /// <summary>
        /// Marks node IDs that appeared as an edge endpoint in the last analysis run; butAnalysis
        /// recreates it, SetMaxMeter fills it, and the no-service listing reads it.
        /// </summary>
        public int[] tempI;
 
    /// <summary>
    /// Source of the model, capacity calculation, settings and point lists that every handler
    /// reads.
    /// </summary>
    private CapacityLimitedRouting clr_form;
        private List<PtResult> results;

        /// <summary>
        /// Leaves clr_form null, and the Load handler and the report buttons all dereference it, so
        /// a working form needs the two-argument constructor.
        /// </summary>
        public ReportForm()
        {
            InitializeComponent();
        }
        public ReportForm(CapacityLimitedRouting clrForm, List<PtResult> resultz)
        {
            clr_form = clrForm;
            results = resultz;
            InitializeComponent();
        }

        /// <summary>
        /// Splitting on '\n' lets WriteAllLines write each report line with the platform newline;
        /// the dialog opens in the project directory, and any result other than OK writes nothing.
        /// </summary>
        private void butSave_Click(object sender, EventArgs e)
        {
            string[] lines = rt_text.Text.Split('\n');
            saveFileDialog1.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
            DialogResult res = saveFileDialog1.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                string file = saveFileDialog1.FileName;
                System.IO.File.WriteAllLines(file, lines);
            }
        }

        /// <summary>
        /// Counts meters per serving router and per hop level. Each chain in goodMeterChains is
        /// charged wholly to the router at parentIndices[0], and each entry of its hopValues adds
        /// one to that router's hop bucket. For example, a chain with parent 3 and hops {1,2,2}
        /// adds 1 to [3,1] and 2 to [3,2].
        /// </summary>
        private void butRouterLoading_Click(object sender, EventArgs e)
        {
            rt_text.Clear();
            rt_text.AppendText("router loading report    ");
            // Each early exit leaves only the heading text in the box.
            if (clr_form.model.getMxxHeader() == null)
            {
                rt_text.AppendText("no study run ");
                return;
            }
            if (clr_form.capacityCalculation == null)
                return;
            if (clr_form.capacityCalculation.goodMeterChains == null)
                return;
            int router_count = clr_form.model.GetTransmitters().Count;
            // Hop values run from 0 to HoppingMax, so the arrays need HoppingMax+1 slots; a hop
            // value or router index outside those bounds throws IndexOutOfRangeException.
            int hops = 1 + clr_form.theCapacity.HoppingMax;
            int[,] count_rep_hops = new int[router_count, hops];
            int[] totalHops = new int[hops];
            int[] unservedHops = new int[hops];


            for (int i = 0; i < clr_form.capacityCalculation.goodMeterChains.Count; i++)
            {
                simpleMeterChain mc = clr_form.capacityCalculation.goodMeterChains[i];
                int indx = mc.parentIndices[0];
                foreach (short bi in mc.hopValues)
                {
                    int hops1 = bi;
                    // A parent index of zero or below marks the whole chain as unserved, so its
                    // meters go to unservedHops instead of any router row.
                    if (indx <= 0)
                        unservedHops[hops1]++;
                    else
                        count_rep_hops[indx, hops1]++;
                }
            }
            int total = 0;
            for (int hops1 = 0; hops1 < hops; hops1++)
                total += unservedHops[hops1];
            rt_text.AppendText(" report for unserved meters:  total unserved " + total.ToString() + " \n");
            if (total > 0)
            {
                for (int hops1 = 0; hops1 < hops; hops1++)
                    rt_text.AppendText("hop count " + hops1.ToString() + " is" + unservedHops[hops1].ToString() + "\n");
            }
            else
                rt_text.AppendText("\nNo meters are unassigned or \"capacity limited\"");

            rt_text.AppendText("\n");
            rt_text.AppendText("\nMeters with Service");
            rt_text.AppendText("\n");
            // summary of each repeater
            IReadOnlyList<TransmitterData> repeaters = clr_form.model.GetTransmitters();
            // Starts at 1 because index 0 was counted as unserved above. totalHops is filled only
            // inside this loop, so the grand totals cover routers 1 to Count-1.
            for (int serverIndx = 1; serverIndx < repeaters.Count; serverIndx++)
            {
                int counter_r = 0;
                for (int hops1 = 0; hops1 < hops; hops1++)
                {
                    counter_r += count_rep_hops[serverIndx, hops1];
                    totalHops[hops1] += count_rep_hops[serverIndx, hops1];
                }
                rt_text.AppendText(" report for " + repeaters[serverIndx].sectorName + " serves  " + counter_r.ToString() + "\n");
                if (counter_r > 0)
                    for (int hops1 = 0; hops1 < hops; hops1++)
                    {
                        rt_text.AppendText("hop count " + hops1.ToString() + "  is  " 
                            + count_rep_hops[serverIndx, hops1].ToString() + "\n");
                    }
                rt_text.AppendText("\n");
            }
            int sumAll = 0;
            for (int hops1 = 0; hops1 < hops; hops1++)
                sumAll += totalHops[hops1];
            rt_text.AppendText("Total count all service  is  " + sumAll.ToString() + "\n");
            for (int hops1 = 0; hops1 < hops; hops1++)
                rt_text.AppendText(" all servers at hop count "  + hops1.ToString() + "  is  " + totalHops[hops1].ToString() + "\n");
        }

        /// <summary>
        /// Mirrors the router loading report but sums each meter's traffic instead of counting
        /// meters. The traffic array and the fallback value are fetched before the study checks
        /// run.
        /// </summary>
        private void butTraffic_Click(object sender, EventArgs e)
        {
            double unassignedRequest;
            double[] trafficOrig = clr_form.getTrafficFromMeterID(out unassignedRequest);
            rt_text.Clear();
            rt_text.AppendText("router traffic loading report  \n");
            if (clr_form.model.getMxxHeader() == null)
            {
                rt_text.AppendText("no study run ");
                return;
            }
            if (clr_form.capacityCalculation == null)
                return;
            if (clr_form.capacityCalculation.goodMeterChains == null)
                return;
            int router_count = clr_form.model.GetTransmitters().Count;
            int hops = 1 + clr_form.theCapacity.HoppingMax;
            double[,] count_rep_hops = new double[router_count, hops];
            double[] totalHops = new double[hops];
            double[] unservedTraffic = new double[hops];


            for (int i = 0; i < clr_form.capacityCalculation.goodMeterChains.Count; i++)
            {
                simpleMeterChain mc = clr_form.capacityCalculation.goodMeterChains[i];
                int indx = mc.parentIndices[0];
                if (indx <= 0)
                {
                    for (int mi = 0; mi < mc.meterCount(); mi++)
                    {
                        int h = mc.hopValues[mi];
                        int meterID = mc.meterIDS[mi];
                        // Meter IDs at or past the end of trafficOrig have no per-meter entry, so
                        // they add unassignedRequest instead; with 100 entries, meter 120 adds the
                        // fallback.
                        if (meterID < trafficOrig.Length)
                            unservedTraffic[h] += trafficOrig[meterID];
                        else
                            unservedTraffic[h] += unassignedRequest;
                    }
                }
                else
                {
                    for (int mi = 0; mi < mc.meterCount(); mi++)
                    {
                        int h = mc.hopValues[mi];
                        int meterID = mc.meterIDS[mi];
                        if (meterID < trafficOrig.Length)
                            count_rep_hops[indx, h] += trafficOrig[meterID];
                        else
                            count_rep_hops[indx, h] += unassignedRequest;
                    }
                }
            }
             // Shows at most two decimals and no thousands separator; for example, 1234.5678
             // prints as "1234.57" and 0 prints as "0".
             string s = "##########0.##";
            double total = 0;
            for (int hops1 = 0; hops1 < hops; hops1++)
                total += unservedTraffic[hops1];
            rt_text.AppendText("traffic report for unserved meters:  total unserved traffic " + total.ToString(s) + " \n");
            if (total > 0)
            {
                for (int hops1 = 0; hops1 < hops; hops1++)
                    rt_text.AppendText(" traffic load  generated at hop level " + hops1.ToString() 
                        + " is" + unservedTraffic[hops1].ToString(s) + "\n");
            }
            else
                rt_text.AppendText("\nNo meters are unassigned or \"capacity limited\"");

            rt_text.AppendText("\n");
            rt_text.AppendText("\nMeters with Service");
            rt_text.AppendText("\n");
            // summary of each repeater
            
            IReadOnlyList<TransmitterData> repeaters = clr_form.model.GetTransmitters();
            for (int serverIndx = 1; serverIndx < repeaters.Count; serverIndx++)
            {
                double counter_r = 0;
                for (int hops1 = 0; hops1 < hops; hops1++)
                {
                    counter_r += count_rep_hops[serverIndx, hops1];
                    totalHops[hops1] += count_rep_hops[serverIndx, hops1];
                }
                rt_text.AppendText(" report for " + repeaters[serverIndx].sectorName + " serves " + counter_r.ToString(s) + "\n");
                if (counter_r > 0)
                    for (int hops1 = 0; hops1 < hops; hops1++)
                    {
                        rt_text.AppendText(" traffic load generated at hop level " + hops1.ToString() + "  is  "
                            + count_rep_hops[serverIndx, hops1].ToString(s) + "\n");
                    }
                rt_text.AppendText("\n");
            }
            double sumAll = 0;
            for (int hops1 = 0; hops1 < hops; hops1++)
                sumAll += totalHops[hops1];
            rt_text.AppendText("\nTotal count all service  is  " + sumAll.ToString(s) + "\n");
            for (int hops1 = 0; hops1 < hops; hops1++)
                rt_text.AppendText(" total served traffic  generated at hop count " + hops1.ToString() + "  is  " + totalHops[hops1].ToString(s) + "\n");
        }

        /// <summary>
        /// Returns candidate repeaters that are not in the veto list. If either list is null it
        /// returns an empty list, which makes butAnalysis skip all repeater edges.
        /// </summary>
        List<int> GetActiveRepeaters()
        {
            CapacityCalc capacityCalculation = clr_form.capacityCalculation;
            List<int> actives = new List<int>();
            if (clr_form.RepeaterChainGoodCandidates == null)
                return actives;
            if (clr_form.vetoRepeatersList == null)
                return actives;
            foreach (int i in clr_form.RepeaterChainGoodCandidates)
                if (!clr_form.vetoRepeatersList.Contains(i))
                    actives.Add(i);
            return actives;
        }
        /// <summary>
        /// Returns the larger of Count-1 and the biggest element; for example, {2,9,4} starts at 2
        /// and returns 9, and an empty list returns -1.
        /// </summary>
        int getMax(List<int> all)
        {
            int allMeters = all.Count -1;
            foreach (int i in all)
                if (i > allMeters) allMeters = i;
            return allMeters;
        }
        /// <summary>
        /// Raises allMeters to j so the graph is sized to cover every endpoint seen. IDs beyond
        /// tempI still raise the maximum but are not marked.
        /// </summary>
        void SetMaxMeter(int j, ref int allMeters)
        {
            if (j > allMeters)
                allMeters = j;
            if (j < tempI.Length)
                tempI[j] = 1;
        }

        /// <summary>
        /// IDs below first_rep always pass; IDs at or above it must be listed repeaters. For
        /// example, with first_rep 500 and good {503}, 499 and 503 pass but 504 fails.
        /// </summary>
        private bool IsValidMeterOrRepeater(int x, int first_rep, List<int> good )
        {
            if (x < first_rep)
                return true;
            else
                return good.Contains(x);
        }

        /// <summary>
        /// Builds one uncapacitated edge list from router-meter (tm) and meter-meter (mm) edges,
        /// adding repeater edges when optional repeaters are on. It passes the list, with the
        /// largest endpoint ID and the active transmitters, to AdjacencyListGraph, then reads
        /// coverage and cut counts per node from the graph report. The output is a histogram of how
        /// many routers reach each node, plus lists of critical, vulnerable and unserved nodes.
        /// </summary>
        private void butAnalysis_Click(object sender, EventArgs e)
        {
            rt_text.Clear();
            CapacityCalc capacityCalculation = clr_form.capacityCalculation;
            if (capacityCalculation == null)
                return;

            bool repeatersActive = clr_form.theCapacity.useOptionalRepeaters;
            int numberOfHops = (int)numHopCalc.Value;
            int firstRepeaterWithOffset = capacityCalculation.getfirstRepeaterWithOffset();
            // Recreated on every run so marks from an earlier study do not leak in; indexing stays
            // within bounds for every node the tally loop visits, because those are all below
            // firstRepeaterWithOffset.
            tempI = new int[2 * firstRepeaterWithOffset];
            int servers = capacityCalculation.txCount;
            List<int> transmittersToUse = capacityCalculation.activeTx;

            string tBase = "";
            // Router names are only listed when a study header exists; otherwise the second line
            // is blank.
            if (clr_form.model.getMxxHeader() != null)
                foreach (int i in transmittersToUse)
                    tBase += clr_form.model.GetTransmitters()[i].sectorName + " ";


            rt_text.AppendText("\nAnalysis of uncapacitated graph using " + transmittersToUse.Count + " routers");
            rt_text.AppendText("\n" + tBase);
            rt_text.AppendText("\nAnalysis of uncapacitated graph using hop count " + numberOfHops.ToString() + " \n");
            List<int> repeaters = new List<int>();
            if (repeatersActive)
                repeaters = GetActiveRepeaters();
            EdgeList m_all = new EdgeList();
            int tEdges = 0;
            int mEdges = 0;
            // Starts at the repeater offset and only grows, so the node count handed to the graph
            // is at least firstRepeaterWithOffset.
            int allMeters = firstRepeaterWithOffset;
            foreach (Edgez e1 in capacityCalculation.tm)
            {
                tEdges++;
                m_all.addEdge(e1.head, e1.tail);
                // Only the tail of a router-meter edge is marked; meter-meter edges below mark
                // both ends.
                SetMaxMeter(e1.tail, ref allMeters);
            }
            foreach (Edgez e1 in capacityCalculation.mm)
            {
                mEdges++;
                m_all.addEdge(e1.head, e1.tail);
                SetMaxMeter(e1.head, ref allMeters);
                SetMaxMeter(e1.tail, ref allMeters);
            }

            rt_text.AppendText("\nAnalysis using  " + tEdges + "  router-meter edges and " + mEdges + " meter-meter edges");
            if (repeaters.Count > 0)
            {
                int rxmEdges = 0;
                int rrmEdges = 0;
                rt_text.AppendText("\nAnalysis using  " + repeaters.Count + "   repeaters");
                // Router-repeater edges need only a valid tail, while repeater-meter edges need
                // both ends valid, so vetoed repeaters drop out of the graph.
                foreach (Edgez e1 in capacityCalculation.tr)
                {
                    if (IsValidMeterOrRepeater(e1.tail, firstRepeaterWithOffset, repeaters))
                    {
                        rxmEdges++;
                        m_all.addEdge(e1.head, e1.tail);
                        SetMaxMeter(e1.tail, ref allMeters);
                    }
                }
                foreach (Edgez e1 in capacityCalculation.rrm)
                {
                    if (IsValidMeterOrRepeater(e1.head, firstRepeaterWithOffset, repeaters))
                        if (IsValidMeterOrRepeater(e1.tail, firstRepeaterWithOffset, repeaters))
                        {
                            m_all.addEdge(e1.head, e1.tail);
                            SetMaxMeter(e1.head, ref allMeters);
                            SetMaxMeter(e1.tail, ref allMeters);
                            rrmEdges++;
                        }
                }
                rt_text.AppendText("\nAnalysis using  additional" + rxmEdges + "new tx-rep edges" + rrmEdges + "new rp-m edges");
            }
            MakeReports.GarbageCollect();
            AdjacencyListGraph g;
            // Any exception while building the graph reports the edge count and the exception text
            // and ends the run with no analysis output.
            try
            {
                g = new AdjacencyListGraph(allMeters, transmittersToUse, m_all);
            }
            catch (Exception x)
            {
                rt_text.AppendText(   "\nFailure to build adjaceny list with "
                    + m_all.Count.ToString("###,###,###,###") + " elements\n");
                MessageBox.Show("exception" + x);
                MakeReports.GarbageCollect();
                return;
            }
            // Passes one hop more than the spinner shows.
            GraphReporter report = g.makeGraphReport(transmittersToUse,numberOfHops + 1);
            List<int> cutNodes = report.CutNodes;
            // Meter nodes follow the transmitter IDs. The printed node number is node minus
            // txCount, and nodes where that is zero or below are skipped.
            int startFirstMeterID = transmittersToUse.Count + 1;
            // Indexed by coverage count, so sizes 0 to transmittersToUse.Count fit; a larger
            // coverage would throw.
            int[] serveCounts = new int[transmittersToUse.Count + 1];
            for (int k = 0; k < transmittersToUse.Count + 1; k++)
                serveCounts[k] = 0;
            List<string> vulnerable = new List<string>();
            List<string> noservice = new List<string>();
            int metersWithNoService = 0;
            for (int node = startFirstMeterID; node < firstRepeaterWithOffset; node++)
            {
                int indx = node - servers;
                if (indx <= 0)
                    continue;
                int coverage = report[node].coverageCount;
                serveCounts[coverage]++;
                int cuts = report[node].cutCount;
                if (coverage == 0)
                {
                    metersWithNoService++;
                }
                // int.MaxValue is read as "no coverage/no cuts", and such nodes are listed only if
                // tempI shows they were an edge endpoint; any other positive cut count marks the
                // node vulnerable.
                if (cuts == int.MaxValue)
                {
                    if (tempI[node] > 0)
                        noservice.Add("Node " + indx.ToString() + " coverage " + coverage.ToString() + " no coverage/no cuts");
                }
                else if (cuts > 0)
                    vulnerable.Add("Node " + indx.ToString() + " coverage " + coverage.ToString() + " cuts" + cuts.ToString());
            }
            // Scans down for the highest coverage with a nonzero count, stopping above 1. With 4
            // routers and counts [3,10,5,0,0], it settles on 2, prints coverage 0 to 2, and sums
            // only k>0 to give 15.
            int maxServeCount = transmittersToUse.Count;
            for (int k = transmittersToUse.Count; k > 1; k--)
                if (serveCounts[k] != 0)
                {
                    maxServeCount = k;
                    break;
                }
            int sumAllServeCount = 0;
            for (int k = 0; k <= maxServeCount; k++)
            {
                if (k > 0)
                    sumAllServeCount += serveCounts[k];
                if (serveCounts[k] > 0)
                    rt_text.AppendText("\nNodes connected to " + k.ToString() + " Servers:  count is " + serveCounts[k].ToString());
            }
            rt_text.AppendText("\nTotal connected count is " + sumAllServeCount.ToString());
            rt_text.AppendText("\nNodes which are critical: " + cutNodes.Count.ToString());
            rt_text.AppendText("\nNodes with vulnerabilities: " + vulnerable.Count.ToString());
            rt_text.AppendText("\nNodes with no service: " + noservice.Count.ToString());
            foreach (int cut in cutNodes)
                rt_text.AppendText("\nCritical node " + cut.ToString() );
            if (noservice.Count > 0)
            {
                rt_text.AppendText("\n\nNodes with no service");
                foreach (string cut in noservice)
                    rt_text.AppendText("\n" + cut);
            }
            if (vulnerable.Count > 0)
            {
                rt_text.AppendText("\n\nNodes with vulnerabilities");
                foreach (string cut in vulnerable)
                    rt_text.AppendText("\n" + cut);
            }
            return;
        }


        /// <summary>
        /// Seeds the spinner from HoppingMax; NumericUpDown throws ArgumentOutOfRangeException if
        /// that exceeds its Maximum, which defaults to 100.
        /// </summary>
        private void ReportForm_Load(object sender, EventArgs e)
        {
            numHopCalc.Value = clr_form.theCapacity.HoppingMax;
        }

        /// <summary>
        /// Fills a 360-entry bearing table from its positive entries. With three or more entries,
        /// each is first smoothed as half itself plus a quarter of each circular neighbour. The
        /// smoothed values are built in a separate list so every entry uses unsmoothed neighbours;
        /// for example, 4, 8 and 12 become 7, 8 and 9. Gaps are then filled by linear
        /// interpolation, including the wrap from the last entry past 359 to the first. Fewer than
        /// two entries return false and leave the table untouched.
        /// </summary>
        private bool AverageOutValues(ref double[] vals)
        {
 
            List<int> pos = new List<int>();
            for (int i = 0; i < 360; i++)
                if (vals[i] > 0)
                    pos.Add(i);
            if (pos.Count > 2)
            {
                List<double> newVals = new List<double>();
                int all_count = pos.Count;
                for (int k = 0; k < all_count; k++)
                {
                    double cur = vals[pos[k]];
                    double next = vals[pos[(k + 1) % all_count]];
                    double prev = vals[pos[(k + all_count - 1) % all_count]];
                    double val = 0.5 * (cur + 0.5 * (prev + next));
                    newVals.Add(val);
                }
                for (int k = 0; k < all_count; k++)
                    vals[pos[k]] = newVals[k];
            }
            if (pos.Count < 2)
                return false;
            for (int j = 0; j < pos.Count-1; j++)
            {
                int l = pos[j];
                int m = pos[j + 1]; 
                double cur = vals[l];
                double next = vals[m];
                double diff = Math.Abs(m - l);
                for (int i = l + 1; i < m; i++)
                {
                    double intr = i - l;
                    vals[i] = (cur * (diff - intr) + next * intr) / diff;
                }
            }
            int first = pos[pos.Count-1];
            int last = pos[0];
            double cur1 = vals[first];
            double next1 = vals[last];
            // For example, entries at 350 (10) and 10 (20) give a gap of 20; i runs from 351 to
            // 369, and at i=360 it writes vals[0] = (10·10+20·10)/20 = 15.
            int diff1 = 360 -first + last;
            double wetDif = Math.Abs(diff1);
            for (int i = first + 1; i < first + diff1; i++)
            {
                double intr = i - first;
                vals[i%360] = (cur1 * (wetDif - intr) + next1 * intr) / wetDif;
            }
            return true;
        }
        /// <summary>
        /// Reads Styledlg.xml from the model's data path and returns the hop colour map of its node
        /// style.
        /// </summary>
        internal ALLATIA.Core.ALLATIAColor.ALLATIAColorMap GetHoppingColors()
        {
            string ppath = clr_form.model.getopen_data_path().Trim() + "\\Styledlg.xml";  
            ALLATIA.Core.SmartGrid.StyleInfoPair result;
            ALLATIA.Core.SmartGrid.StyleInfoPair.LoadAction(ppath, out result);
            ALLATIA.Core.SmartGrid.StyleInfo si = result.nodeStyle;
            return si.hop_colormap;
            
        }
        /// <summary>
        /// Linear scan for the nearest point by the model's approximate distance. A strict
        /// comparison keeps the first point on ties, and an empty list returns a bearing of 0.
        /// </summary>
        double getBearingToClosestTX(List<ALLATIA.Geo.LatLng.LatLongPt> pts, ALLATIA.Geo.LatLng.LatLongPt test)
        {
            if (pts.Count == 0)
                return 0;
            double bestDistance = clr_form.model.kmDist2Approx(pts[0], test);
            int bestIndex = 0;
            for (int i = 1; i < pts.Count; i++)
            {
                double dist = clr_form.model.kmDist2Approx(pts[i], test);
                if (dist < bestDistance)
                {
                    bestIndex = i;
                    bestDistance = dist;
                }
            }
            return Bearing.getBearing(test, pts[bestIndex]);
        }
        /// <summary>
        /// Places each report point into a whole-degree bearing bucket around the plain centroid,
        /// keeping the farthest distance per hop level. Each level is then smoothed and
        /// interpolated round the circle before it pushes the next level outward by a tilt.
        /// Finally, levels 0 to maxHops-1 are written as closed 360-segment polylines in per-level
        /// colours and line types.
        /// </summary>
        private void butMifContour_Click(object sender, EventArgs e)
        {
            List<ALLATIA.Geo.LatLng.LatLongPt> txSites = clr_form.GetSelectedTransmittersAsLatLongPts();
            // Scales the outward push between levels; the tilt never exceeds this divided by 1.01.
            double modelMaxDist = 0.75 * clr_form.model.MAX_METER_METER_DISTANCE;

            // only use router facing meters.

            List<ReportPt> pts = clr_form.PreparePtsForReport();
    
            int maxHops = 0;
            double sumlats = 0;
            double sumlons = 0;
            foreach (ReportPt p in pts)
            {
                sumlats += p.latitude;
                sumlons += p.longitude;
                if (p.hops > maxHops)
                    maxHops = p.hops;
            }
            // Also returns when there are no points, before the centroid division can run with a
            // zero count.
            if (maxHops == 0)
                return;
            // method we use gets distances and bearings relative to arbitrary point
             // we want to use weighted centroid but that is expensive.
            double lat = sumlats / pts.Count;
            double lon = sumlons / pts.Count;
            ALLATIA.Geo.LatLng.LatLongPt center = new ALLATIA.Geo.LatLng.LatLongPt(lat, lon);
            // we all segments of the counters from {0,  1 .. maxHops}
            // contours[0] contains a(n up to) 360, direction high point for the 0 hopping routers etc. 
            double[][] maxContours = new double[maxHops + 1][];
            int kk;
            for (kk = 0; kk <= maxHops; kk++)
                maxContours[kk] = new double[360];

            double dist;
            double bear;

            foreach (ReportPt pt in pts)
            {
                Bearing.GetDistanceAndBearing(center, pt, out dist, out bear);
                // Truncates to a whole degree and wraps negatives; for example, -0.5 gives 359,
                // and 45.7 gives 45.
                int counter = (int)(bear + 360) % 360;
                double cur = maxContours[pt.hops][counter];
                maxContours[pt.hops][counter] = Math.Max(dist, cur);
            }

            // null valued subscripts with valid regions by averaging the max at both ends..
           
            for ( kk = 0; kk <= maxHops; kk++)
            {
                // Each level is smoothed before it is used to raise the next one. The next level
                // is raised before its own smoothing, which happens on the following pass, so
                // reordering would change every outer contour.
                AverageOutValues(ref maxContours[kk]);
                if (kk < maxHops)
                {
                    for (int l = 0; l < 360; l++)
                    {
                        double a = maxContours[kk][l];
                        double inner_dist = maxContours[kk][(l + 1) % 360];
                        ALLATIA.Geo.LatLng.LatLongPt endPt;
                        ALLATIA.Geo.LatLng.LatLongPt nextpt;
                        Bearing.GetEndpoint(center, a, l, out endPt);
                        Bearing.GetEndpoint(center, inner_dist, l, out nextpt);
                        double bScan = getBearingToClosestTX(txSites, endPt);
                        double thisScan = Bearing.getBearing(endPt, nextpt);
                        double diffRad = Math.Abs(thisScan - bScan) * Math.PI / 180.0;
                        double diff = Math.Abs(thisScan - l) * Math.PI / 180.0;
                        // The numerator follows how closely the scan direction lines up with the
                        // bearing to the nearest transmitter, and the 1.01 keeps the denominator
                        // at least 1.01. When both angles match, tilt is modelMaxDist/1.01.
                        double tilt = (modelMaxDist * Math.Abs(Math.Cos(diffRad)) / (1.01 + Math.Abs(Math.Sin(diff))));
                        // The next level is lifted to at least this level plus tilt at the same
                        // bearing, so each outer contour starts no closer than the inner one.
                        double nextVal = Math.Max(maxContours[kk][l] + tilt, maxContours[kk + 1][l]);
                        maxContours[kk + 1][l] = nextVal;
                    }

                }
            }
             // for each band we prepare 360 segments. the band consists of both its polyline and the band to the 
            // higher hop(the next band).
            string mapinfoDirOut = AdvancedMesh.makeFileInProjectDir(AdvancedMesh.SmartGridDir + "\\HoppingContours");
            ALLATIA.Core.FileIO.MifMid.MifMid m_mifmid = new ALLATIA.Core.FileIO.MifMid.MifMid(mapinfoDirOut);
            int lineWidth = 2;
            int lineType = 2;
            ALLATIA.Core.ALLATIAColor.ALLATIAColorMap cmap =  GetHoppingColors();
            // The top level is computed but only used to bound the level below it; it is not
            // drawn.
            for (int k = 0; k < maxHops; k++)
            {
                // Colours repeat once k reaches the map's entry count, while the line type keeps
                // rising as 2+k.
                int weight = k % cmap.Count();
                ALLATIA.Core.ALLATIAColor.ALLATIAColorMapEntry z = cmap.get(weight);
                lineType = 2 + k;
                ALLATIA.Geo.LatLng.LatLongPt[] allpts = new ALLATIA.Geo.LatLng.LatLongPt[360];
                for (int jj = 0; jj < 360; jj++)
                {
                    double dist1 = maxContours[k][jj];
                    ALLATIA.Geo.LatLng.LatLongPt endPt;
                    Bearing.GetEndpoint(center, dist1, jj, out endPt);
                    allpts[jj] = endPt;
                }
                for (int jj = 0; jj < 360; jj++)
                {
                    ALLATIA.Geo.LatLng.LatLongPt st = allpts[jj];
                    // The modulo joins bearing 359 back to 0, closing the ring; AddLine takes both
                    // longitudes first, then both latitudes.
                    ALLATIA.Geo.LatLng.LatLongPt en = allpts[(jj + 1) % 360];
                    m_mifmid.AddLine(
                        (decimal)st.longitude,
                        (decimal)en.longitude,
                        (decimal)st.latitude,
                        (decimal)en.latitude,
                        lineWidth, lineType, z.Color);
                }
            }

              m_ToolStripStatusText.Text = "writting file " + mapinfoDirOut;
              // all done, write it out
              m_mifmid.Write();

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens the help contents under the "reportform" topic.
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("reportform");
        }
    }
}
