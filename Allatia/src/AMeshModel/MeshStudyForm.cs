/*
 * Runs a mesh-network study over meter points and routers (transmitters) and shows it on a map.
 * Meter points are loaded into theResults, and each one gets a direct router, either from decoded
 * area-study (mxx) values or from saved transmitter-to-meter edges. Hop generations are then grown
 * through model.Run and model.Bump, drawn on panel1 and counted in tb_report. The checked list
 * cx_lb_tx holds a "use all" entry at index 0 and then one entry per transmitter index;
 * GetTxAllowed turns its check states into the per-transmitter bool array that the run, paint and
 * report paths use. run_count is shared by step_click and run_Action: generation 0 calls InitRun,
 * later generations call Run and then Bump, and ResetModel sets it back to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using allatia.sphericalGeometry;
using allatia.mxxData;
using ALLATIA.Geo.LatLng;
using ALLATIA.Geo;
using ALLATIA.Util;



namespace AMeshModel
{
    public partial class MeshStudyForm : Form
    {
        /// <summary>
        /// Patches drawn by panel1_Paint when the list is not empty; ShowPatches and ShowSamplePts
        /// fill it and ResetModel clears it.
        /// </summary>
        public List<Patch> patches = new List<Patch>(0);
        /// <summary>
        /// One PtResult per meter point, in the order getRawPtsFromFileAsPtResults returns them.
        /// The mxx decode path indexes this list in parallel with the decoded array built from it,
        /// so the order must not change between the two.
        /// </summary>
        public List<PtResult> theResults = new List<PtResult>(0);
        /// <summary>
        /// Links drawn by PlotPaint. Each generation replaces the list with model.Run's result
        /// instead of adding to it; zero-hop links are appended only when "Show links to router" is
        /// checked.
        /// </summary>
        public List<PtLink> theLinks = new List<PtLink>(0);
        public List<string> theFilter;    
        /// <summary>
        /// Report list handed to InitRun, Bump, geHopRatio and WriteReportFiles during a run.
        /// </summary>
        public List<ReportPt> theReport = new List<ReportPt>();
        public ModelParameters model = new ModelParameters();
        /// <summary>
        /// Holds the lat/lng bounds set by the last panel1_Paint. Panel1_click converts mouse
        /// pixels back to a point through it, so clicks use whatever bounds were last painted.
        /// </summary>
        public meshPlotter.meshPlot thePlot = new meshPlotter.meshPlot();
        /// <summary>
        /// Router positions for the "Show routers" overlay; rebuilt by ReadTxMarkers each time the
        /// router list is initialised.
        /// </summary>
        public List<txMarker> txMarkers = new List<txMarker>();
        /// <summary>
        /// Text of list entry 0. It is also the marker stored in model.txFilterList that means all
        /// transmitters are on.
        /// </summary>
        const string USE_ALL_TXS = "Use all transmitters";
        /// <summary>
        /// Built by SetupReportPoints. Afterwards entry i is the point whose meterIndex is i, or
        /// null where no point has that index.
        /// </summary>
        public List<ReportPt> AllReportPts;
        public List<ReportPt> getAllReportPts()
        {
            return AllReportPts;
        }
        /// <summary>
        /// True when the filter box is unchecked, meaning every transmitter counts.
        /// </summary>
        public bool UseAll()
        {
            return !cb_use_filter.Checked;
        }
        /// <summary>
        /// Recreated on every paint while opacity is above zero and set to null otherwise;
        /// MeshStudyForm_Resize reads it only to show tile status.
        /// </summary>
        private Binger bing;
        /// <summary>
        /// True until InitTxListFromMxxFile first applies the saved filter. While it is true, a
        /// change in the study-file combo only sets the mxx path and does not rebuild the router
        /// list.
        /// </summary>
        private bool m_bInitProcess = true;
        /// <summary>
        /// Generation counter. Zero means the next step initialises the run; each step press or
        /// loop pass adds one.
        /// </summary>
        int run_count;
        /// <summary>
        /// Set by the "Draw within BNA" box; chooses where panel1_Paint takes its first bounds.
        /// </summary>
        public bool drawUsingBNA = false;
        public bool drawOnlyLinks = false;
        public bool useZeroHops = false;
        /// <summary>
        /// True when the MakeReports dialog returned OK. When it is false, "Close and Report" also
        /// writes the isolated points.
        /// </summary>
        public bool ReportWasMade;
        /// <summary>
        /// Links from each directly served meter to its router. step_click computes them at
        /// generation 0 and adds them at generation 1 if the box is checked by then.
        /// </summary>
        List<PtLink> zeroHopLinks;

        /// <summary>
        /// Created here rather than by the designer; MeshStudyForm_Load hosts it in toolStrip1. In
        /// run_Action a value of 0 means 1000 steps.
        /// </summary>
        NumericUpDown m_TS_NumUD_NumSteps = new NumericUpDown();
        /// <summary>
        /// Hosted in toolStrip1 by MeshStudyForm_Load. A value of 0 means no per-router limit
        /// (Int32.MaxValue) when passed to Bump.
        /// </summary>
        NumericUpDown numMaxMeterPerRouter = new NumericUpDown();
        /// <summary>
        /// Created in the constructor and reset or recreated after the propagation dialog; passed
        /// to every model.Run and prepareMatrix call.
        /// </summary>
        ManagedPropagation _managedPropagation;
        public MeshStudyForm(ModelParameters the_model)
        {
            model = the_model;
            // Bounds and centre are read before InitializeComponent, so the model is positioned
            // before any control exists.
            model.getBoundsFromFile();

            model.SetCenterFromBounds();

            InitializeComponent();
            // Setup is bracketed by SetPropSelectionState and EndPropSelectionState for the MESH
            // choice; the propagation object is built between them.
            model.SetPropSelectionState(MeshParams.propagationChoice.MESH);
            model.UsingMxxFiles = model.CanInitMxx();

            // Without a usable mxx file, the transmitter list comes straight from the model's
            // selected tx group.
            if (!model.UsingMxxFiles)
            {
                model.SetupTxGroupToUse(model.selectedTxGroup);
                model.InitTxDataList(true);
                model.ResetNoMxx();
            }

            if (model.pathManager != null)
            {
                // The path manager is told to reset its cache before the propagation object is
                // built from the model.
                model.pathManager.TheCacheNeedsToBeResetDueToMxxFileChanges();
            }

            _managedPropagation = new ManagedPropagation(model);
            model.EndPropSelectionState(MeshParams.propagationChoice.MESH);
        }
        /// <summary>
        /// Clears results, links and patches and sets run_count to 0, so the next step or run
        /// restarts at generation 0; model.updatePriorCalc is called after model.Reset.
        /// </summary>
        internal void ResetModel()
        {
            model.Reset();
            theResults.Clear();
            theLinks.Clear();
            patches.Clear();  
            model.updatePriorCalc();
            run_count = 0;
        }

        /// <summary>
        /// Fits the lat/lng bounds to the panel's aspect and then draws in layers: map tiles,
        /// patches, results with links, and router markers. The notdone flag makes a paint that
        /// arrives while one is in progress return at once.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            float iop = getOpacity();
            if(iop> 0.0F )
            {
                // The tile object is rebuilt on every paint when the map layer has opacity, and
                // dropped when it has none.
                bing = new Binger();
            }
            else
            {
                bing = null;
            }

            if (notdone)
            {
                return;
            }
            notdone = true;


            // The service-area polygon gives the first bounds here; the aspect fitting below may
            // replace them.
            if (drawUsingBNA) 
            {
                ServiceBoundaryFile sbf = new ServiceBoundaryFile(model.getservice_area_polygon());
                sbf.SetupBounds();
                LatLngBounds ler = sbf.theBounds;
                thePlot.SetBounds(ler.lngMin, ler.latMin, ler.lngMax, ler.latMax);
            }
            else
            {
                thePlot.SetBounds(model.lngMin, model.latMin, model.lngMax, model.latMax);
            }

            Rectangle rect = panel1.ClientRectangle;

            // The centre and spans below come from the model's bounds in both branches above.
            double lngCtr = 0.5 * (model.lngMin + model.lngMax);
            double latCtr = 0.5 * (model.latMin + model.latMax);
            double lngTot = model.lngMax - model.lngMin;

            // Latitude span that fills the panel height at the current longitude span, with
            // longitude degrees shrunk by cos(latitude). Example: an 800×400 panel, 2° of
            // longitude and a centre at 60° (cos 0.5) give 400·2·0.5/800 = 0.5°. A latitude span
            // of 0.3° is then widened to 0.5° around the centre.
            double pixDensity = (double)rect.Height*lngTot* Math.Cos(latCtr*(Math.PI / 180.0)) / (double)rect.Width;
            double latTot = model.latMax - model.latMin;
            if (pixDensity > latTot)
            {
                thePlot.SetBounds(model.lngMin, latCtr - pixDensity / 2.0, model.lngMax, latCtr + pixDensity / 2.0);
            }
            // The other case widens longitude instead. With a 1.0° latitude span in the example
            // above, lngNeeded = 800·1.0/(400·0.5) = 4°, and lngTot becomes 4 for the tile
            // request.
            if (pixDensity < latTot)
            {
                double lngNeeded = rect.Width * latTot / ((double)rect.Height * Math.Cos(latCtr*(Math.PI / 180.0)));
                thePlot.SetBounds(lngCtr - lngNeeded / 2.0, model.latMin, lngCtr + lngNeeded / 2.0, model.latMax);
                lngTot = lngNeeded;
            }

            if (BingDisplayed())
            {
                // The tile request takes the centre and half the longitude span, after the aspect
                // fitting above.
                bing.ReloadClientRect(iop, lngCtr, latCtr, lngTot / 2.0, rect, 0, 0);
                SetupBing();
                bing.DeprecatedDrawAllTheBingTiles(e.Graphics);
            }

            if (patches.Count > 0)
            {
                thePlot.PatchPaint(sender, e, rect, patches);
            }


            // With the filter off, GetTxAllowed marks every transmitter as allowed for both result
            // and marker drawing.
            bool use_all = !cb_use_filter.Checked;
            if (theResults.Count > 0)
            {
                thePlot.PlotPaint(sender, e, rect, theResults, theLinks, model,GetTxAllowed(use_all), drawOnlyLinks);
            }

            if (cb_show_tx.Checked)
            {
                thePlot.PlotPaintTX(sender, e, rect, txMarkers, GetTxAllowed(use_all));
            }

            notdone = false;
        }

        /// <summary>
        /// Loads the raw points into theResults and repaints. With no mxx file, it also writes each
        /// loaded point as an isolated-point line to IsOlAtEdPtS.txt in the open-nodes directory;
        /// the status text changes only when at least one line was written.
        /// </summary>
        private void read_click(object sender, EventArgs e)
        {
            bool usingMXX = model.CanInitMxx();
            
            model.getRawPtsFromFileAsPtResults(out theResults);           

            panel1.Invalidate();

            if (!usingMXX)
            {
                string filename = model.getOpenNodesDirectory() + "\\IsOlAtEdPtS.txt";
                List<string> theRes = new List<string>();
                foreach (PtResult pt in theResults)
                {
                    ReportPt rp = new ReportPt(pt);
                    theRes.Add(rp.ToReportStringForIsolatedPoints());
                }
                if (theRes.Count > 0)
                {

                    System.IO.File.WriteAllLines(filename, theRes.ToArray());
                    m_ToolStripStatusText.Text = "no mxx file available. " + theRes.Count.ToString() + " isolated pts written to file";
                }
            }
        }

        /// <summary>
        /// Advances one generation per press. Generation 0 prepares the report directory, calls
        /// InitRun and prints counts. Generation 1 takes Run's links plus the zero-hop links if the
        /// box is checked. Later generations take Run's links only, so zero-hop links are no longer
        /// shown from then on. Every generation from 1 calls Bump with the router capacity.
        /// </summary>
        private void step_click(object sender, EventArgs e)
        {
            useZeroHops = cb_showZero.Checked;
            if(ValidateMeters()) 
            { 
                Cursor.Current = Cursors.WaitCursor;
                bool doBalance = cx_balanced_calc.Checked;
                bool[] txAllowed = GetTxAllowed(!cb_use_filter.Checked);
                int maxMeterPerRouter = (int)numMaxMeterPerRouter.Value;
                // A capacity of 0 becomes Int32.MaxValue, so Bump gets no real limit; 25 stays 25.
                int i_maxMeterPerRouter = maxMeterPerRouter == 0 ? Int32.MaxValue : maxMeterPerRouter;
                if (run_count < 1)
                {
                    model.PrepareReportDirectory();
                    m_ToolStripStatusText.Text = model.InitRun(theResults, theReport, txAllowed);
                    tb_report.AppendText("Connected: " + model.getConnectedTotal().ToString());
                    tb_report.AppendText("\nIsolated: " + model.getNumInsolated());
                    // Kept even with the box off, since the second press adds them if it is
                    // checked by then.
                    zeroHopLinks = GetZeroHopLinks(model.getConnectedPts());
                    if (useZeroHops)
                    {
                        theLinks = zeroHopLinks;
                    }
                    


                    panel1.Invalidate();
                }

                else
                {
                    // Zero-hop links are joined only at generation 1; later generations replace
                    // theLinks with Run's result alone.
                    if (run_count == 1)
                    {
                        theLinks = model.Run(_managedPropagation, run_count, txAllowed, doBalance);
                        if (useZeroHops)
                        {
                            theLinks.AddRange(zeroHopLinks);
                        }
                    }
                    else
                    {
                        theLinks = model.Run(_managedPropagation, run_count, txAllowed, doBalance);
                    }
                    // Bump's return value is reported as this generation's new link count.
                    int inc = model.Bump(run_count, theReport, i_maxMeterPerRouter);
                    Font orig = tb_report.Font;
                    Font bold = new Font(tb_report.Font, FontStyle.Bold);
                    tb_report.Font = bold;
                    tb_report.AppendText("\n\nGeneration: " + run_count.ToString());
                    tb_report.Font = orig;
                    tb_report.AppendText("\nLinks: " + inc.ToString());
                    tb_report.AppendText("\nConnected: " + model.getConnectedTotal().ToString());
                    tb_report.AppendText("\nIsolated: " + model.getNumInsolated());
                    panel1.Invalidate();
                    m_ToolStripStatusText.Text = "Generation: " + run_count.ToString() + "  New link count: " + inc.ToString();

                }

                // When no point is connected or isolated, the run had nothing to work on;
                // run_count still advances below.
                if (model.getConnectedTotal() + model.getNumInsolated() == 0)
                {
                    MessageBox.Show("Please start by pressing the \"Mxx Sample\" button first.\nWith out doing so causes no operation to occur.");
                }
                run_count++;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Starts at index 1, since transmitter 0 is never treated as a router in this form. Marker
        /// k therefore belongs to transmitter k+1.
        /// </summary>
        internal static List<txMarker> ReadTxMarkers(IReadOnlyList<TransmitterData> transmitters)
        {
            List<txMarker> tmz = new List<txMarker>();
            tmz.Clear();
            for (int i = 1; i < transmitters.Count; i++)
            {
                TransmitterData td = transmitters[i];
                txMarker tm = new txMarker();
                tm.latitude = td.latLong.latitude;
                tm.longitude = td.latLong.longitude;
                tm.server = td.sectorName;
                tmz.Add(tm);
            }
            return tmz;
        }


        /// <summary>
        /// Fallback when no mxx header exists. The router list is emptied and disabled, so
        /// GetTxAllowed returns its 1000-entry array filled with use_all, and the filter box is
        /// disabled. Points are loaded only when readModel is set and none are loaded yet.
        /// </summary>
        private bool InitNoMxxFile(bool readModel)
        {
            model.UsingMxxFiles = false;
            txMarkers = ReadTxMarkers(model.GetTransmitters());
            cx_lb_tx.Items.Clear();
            cx_lb_tx.Enabled = false;
            if (readModel && theResults.Count == 0)
            {
                model.getRawPtsFromFileAsPtResults(out theResults);
            }

            run_count = 0;
            theLinks = new List<PtLink>(0);
            cb_use_filter.Enabled = false;
            return true;
        }

        /// <summary>
        /// Rebuilds the router list and per-run state from the current mxx file, or hands off to
        /// InitNoMxxFile when there is no header. bRefreshData forces the list to be rebuilt and
        /// the saved filter to be reapplied; readModel chooses whether meter points are reloaded.
        /// </summary>
        private bool InitTxListFromMxxFile(bool bRefreshData, bool readModel) 
        {
            ResetModel();
            if (model.getMxxHeader() == null)
            {
                return InitNoMxxFile(readModel);
            }
            txMarkers = ReadTxMarkers(model.GetTransmitters());
            tb_report.Clear();
            // ResetModel has just cleared theResults, so readModel alone decides whether the
            // points are reloaded here.
            if (readModel && theResults.Count == 0)
            {
                model.getRawPtsFromFileAsPtResults(out theResults);
            }

            run_count = 0;
            theLinks = new List<PtLink>(0);
            if (bRefreshData)
            {
                cx_lb_tx.Items.Clear();
            }

            if (cx_lb_tx.Items.Count == 0)
            {
                cx_lb_tx.Items.Add(USE_ALL_TXS);
                cx_lb_tx.SelectedItem = USE_ALL_TXS;
                // List entry i is transmitter i; the filter loop below, Panel1_click and
                // CreateMetersReport all rely on this. For a sector named AB12 at index 7, the
                // entry reads "AB12      [  7 ]".
                IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
                for (short i = 1; i < transmitters.Count; i++)
                {
                    TransmitterData datum = transmitters[i];
                    // The label shows the transmitter index right-aligned in 3 characters after
                    // the name padded to 8. CreateSelectedTxList and butSaveActive_Click read the
                    // name back from what stands before the "  [".
                    string I = "  [" + (i.ToString()).PadLeft(3) + " ]";
                    cx_lb_tx.Items.Add(datum.sectorName.PadRight(8) + I);
                }
            }
            if (m_bInitProcess || bRefreshData)
            {
                // Dictionary.Add throws ArgumentException if txFilterList holds the same name
                // twice.
                if (model.txFilterList.Count > 0)
                {
                    Dictionary<string, bool> txFilter = new Dictionary<string, bool>();
                    foreach (string s in model.txFilterList)
                    {
                        txFilter.Add(s, true);
                    }
                    // Transmitter 0 is not listed, so N counts the routers only.
                    int N = model.GetTransmitters().Count - 1;

                    bool allTxCheckd = txFilter.ContainsKey(USE_ALL_TXS);
                    cx_lb_tx.SetItemCheckState(0, allTxCheckd ? CheckState.Checked : CheckState.Unchecked);
                    // Setting the filter box raises cb_use_filter_CheckedChanged, which sets item
                    // 0 to the same state again.
                    cb_use_filter.Checked = !allTxCheckd;
                    cb_use_filter.Enabled = true;

                    int checks = 0;
                    for (short i = 1; i <= N; i++)
                    {
                        // Names are matched against what butSaveFilter_Click stored, so a router
                        // renamed since the save stays unchecked.
                        if (txFilter.ContainsKey(model.getTxIDFromIndex(i)))
                        {
                            cx_lb_tx.SetItemCheckState(i, CheckState.Checked);
                            checks++;
                        }
                    }
                    m_ToolStripStatusText.Text = "Mxx file has " + N.ToString() + " transmitters: " + checks.ToString() + " are on";
                }
                // Cleared once the list is first set up, saved filter or not. From then on the
                // study-file combo reloads the router list.
                m_bInitProcess = false;
            }

            return true;
        }

        /// <summary>
        /// Meter type IDs index model.meterTypes.Types, so the largest ID must be below its count.
        /// Example: with 3 types (IDs 0–2), a point with type 3 shows the message and returns
        /// false. With no points the maximum is 0, which fails only when no types exist.
        /// </summary>
        internal bool ValidateMeters()
        {
            int max_meter_type = 0;
            foreach (PtResult result in theResults)
            {
                max_meter_type = Math.Max(result.meterTypeID, max_meter_type);
            }

            if (max_meter_type >= model.meterTypes.Types.Count)
            {
                MessageBox.Show("The max meter type " + max_meter_type + " exceeds the range of allowed meterTypes.\n Please make sure meterTypes are consistent with meter Points");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true both on success and when no study file is available. Only a failed meter
        /// check gives false, which run_Click and butBackbone_Click treat as a reason to stop.
        /// </summary>
        internal bool UpdateResultBasedOnMXX()
        {
            bool retval = true;
            bool[] TxSelected;
            MxxValueDecodedOut[] mdo;
            // The first stage reloads the list and points and decodes mxx values; the second
            // stage, run only after the meter check, assigns routers from them.
            if (!UpdateMXXBasedOnRouterSelection(out mdo, out TxSelected))
            {
                panel1.Invalidate();
                string disp = "No area study file available ";
                m_ToolStripStatusText.Text = disp;
                return retval;
            }

            if (ValidateMeters())
            {
                UpdateMXXBasedOnRouterSelection2(mdo, TxSelected);
            }
            else
            {
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// With an mxx header, direct routers come from the decoded file values. Otherwise the
        /// propagation matrix is built and each meter takes its strongest transmitter-to-meter
        /// edge.
        /// </summary>
        private void mxx_Click(object sender, EventArgs e)
        {
            model.ResetBasicMeshCalc();
            if (model.getMxxHeader() != null)
            {
                UpdateResultBasedOnMXX();
                return;
            }

            SetupMXXAlternative();
            UpdateResultsWithNoMXX();
        }

        private void Panel1_click(object sender, EventArgs e)
        {
            // Click events from the mouse carry a MouseEventArgs, which gives the pixel used
            // below.
            MouseEventArgs mea = (MouseEventArgs)e;
            if (!model.CanInitMxx())
            {
                m_ToolStripStatusText.Text = "There is no mxx file available";
                model.UsingMxxFiles = false;
            }

            // Builds the list on first use so the entries toggled below exist.
            if (cx_lb_tx.Items.Count == 0)
            {
                InitTxListFromMxxFile(false,true);
            }

            LatLongPt llp = thePlot.getPtFromMouse(mea.X, mea.Y);
            string disp;
            PtResult pr= model.DisplayClosestEntity(llp,out disp);
            m_ToolStripStatusText.Text = disp;


            if (model.getMxxHeader() == null)
            {

                m_ToolStripStatusText.Text = "There is no mxx file available:            " + disp;
                return ;
            }
            


            IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
            // A click near a meter toggles the check of the router serving it; a click elsewhere
            // toggles the nearest router. SetSelected can raise SelectedIndexChanged, which
            // reapplies the filter through cx_lb_tx_Change.
            if (pr != null)
            {
                string name_of_router = model.getTxIDFromIndex(pr.getTxIndex());
                for (int i = 1; i < transmitters.Count; i++)
                {
                    if (transmitters[i].sectorName == name_of_router )
                    {
                        // List index i equals transmitter index i, as laid out by
                        // InitTxListFromMxxFile.
                        bool vis = (cx_lb_tx.GetItemCheckState(i) == CheckState.Checked);
                        CheckState cs = vis ? CheckState.Unchecked : CheckState.Checked;
                        cx_lb_tx.SetItemCheckState(i, cs);
                        cx_lb_tx.SetSelected(i, true);
                    }
                }
                return;
            }

            // Nearest-router search by approximate km distance. index_in_list stays 0 when there
            // are no routers, and then nothing is toggled.
            double min_dist = double.MaxValue;
            int index_in_list = 0;
            for (short j = 1; j < transmitters.Count; j++)
            {
                TransmitterData tx_data = transmitters[j];
                double dist = model.kmDist2Approx(llp, tx_data.latLong);
                if (dist < min_dist)
                {
                    index_in_list = j;
                    min_dist = dist;
                }
            }
            if (index_in_list > 0)
            {
                bool vis = (cx_lb_tx.GetItemCheckState(index_in_list) == CheckState.Checked);
                CheckState cs = vis ? CheckState.Unchecked : CheckState.Checked;
                cx_lb_tx.SetItemCheckState(index_in_list, cs);
                cx_lb_tx.SetSelected(index_in_list, true);
            }
        }



        private void butReInit_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Gives each meter its strongest allowed direct router from transmitter-to-meter edges.
        /// Edges are grouped by tail, which is meterOffset plus the meter index. Example: with an
        /// offset of 5, meter index 3 has key 8; for edges (8, head 2, −80), (8, head 4, −72) and
        /// (8, head 1, −90) with router 4 filtered out, the meter gets router 2 at −80 and hops 0.
        /// Meters with no allowed edge keep no_result and hops −1.
        /// </summary>
        internal bool UpdateResultBasedOnTM(List<Edgez> tmEdges, int meterOffset)
        {
            if (!InitTxListFromMxxFile(false,true))
            {
                return false;
            }
            // The sort is done in place on the caller's list, which here is the model's tmEdges.
            tmEdges.Sort((a, b) => a.tail - b.tail);//tails are the keys to meters
            bool[] txAllowed = GetTxAllowed(!cb_use_filter.Checked);
            theResults.Clear();
            model.getRawPtsFromFileAsPtResults(out theResults);
            Dictionary<int, int> indexLookup = new Dictionary<int, int>();
            {
                for (int i = 0; i < theResults.Count; i++)
                {
                    theResults[i].SetRSSI(ReportPt.no_result);
                    theResults[i].WorstSignal = Double.PositiveInfinity;
                    theResults[i].hops = -1;
                    int id = meterOffset + theResults[i].getMeterIndex();
                    // Dictionary.Add throws ArgumentException if two points share a meter index.
                    indexLookup.Add(id, i);
                }
            }
            // Start values that no tail matches, so the first edge opens a new group.
            int curr_meterID = -999999;
            int currMeterIndex = -909090;
            int num_direct_routed = 0;
            List<Edgez> curr = new List<Edgez>();

            for (int index = 0; index < tmEdges.Count; ++index)
            {
                Edgez edge = tmEdges[index];
                // A new tail closes the previous group. Its highest-power allowed edge wins, and
                // ties keep the earlier edge.
                if (edge.tail != curr_meterID)
                {
                    if (curr.Count > 0)
                    {
                        double bestPower = curr[0].getPower();
                        int best_router = curr[0].head;
                        for (int k = 1; k < curr.Count; k++)
                        {
                            if (curr[k].getPower() > bestPower)
                            {
                                bestPower = curr[k].getPower();
                                best_router = curr[k].head;
                            }
                        }
                        if (currMeterIndex >= 0)
                        {
                            theResults[currMeterIndex].SetTxIndex(best_router);
                            theResults[currMeterIndex].SetRSSI(bestPower);
                            theResults[currMeterIndex].hops = 0;
                            num_direct_routed++;
                        }
                        curr.Clear();
                    }

                    curr_meterID = edge.tail;
                    int dict_index;
                    if (indexLookup.TryGetValue(edge.tail, out dict_index))
                    {
                        currMeterIndex = dict_index;
                    }
                    else
                    {
                        // Edges whose tail is not a loaded meter are still grouped, but their
                        // result is discarded.
                        currMeterIndex = -1;
                    }
                }

                // Only edges to allowed routers compete; txAllowed must be long enough for every
                // head index.
                if (txAllowed[edge.head])
                {
                    curr.Add(edge);
                }
            }

            // The last group has no following tail to close it, so it is settled after the loop.
            if (curr.Count > 0)
            {
                double bestPower = curr[0].getPower();
                int best_router = curr[0].head;
                for (int k = 1; k < curr.Count; k++)
                {
                    if (curr[k].getPower() > bestPower)
                    {
                        bestPower = curr[k].getPower();
                        best_router = curr[k].head;
                    }
                }
                if (currMeterIndex >= 0)
                {
                    theResults[currMeterIndex].SetRSSI(bestPower);
                    theResults[currMeterIndex].SetTxIndex(best_router);
                    theResults[currMeterIndex].hops = 0;
                }
            }
            string info = "update TM Meters with direct service " + num_direct_routed.ToString();

            return true;
        }

        /// <summary>
        /// Restarts the study from scratch. A saved mesh with pairs takes priority; otherwise the
        /// mxx path is used; otherwise the matrix is built and strongest edges are used. The
        /// generations run only when the chosen setup reports success, and the no-mxx setup always
        /// does.
        /// </summary>
        private void run_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            model.KillMXX();
            ResetModel();
            tb_report.Clear();
            bool use_mesh_component = false;
            bool hasvalidmesh = model.getBasicMeshCalc().allPairs != null;
            if (hasvalidmesh && model.getBasicMeshCalc().allPairs.Count > 0)
            {
                use_mesh_component = UpdateResultBasedOnTM(model.getBasicMeshCalc().tmEdges, model.getBasicMeshCalc().meterOffset);
            }
            else
            {
                if (model.UsingMxxFiles)
                {
                    use_mesh_component = UpdateResultBasedOnMXX();
                }
                else
                {
                    use_mesh_component = SetupMXXAlternative();
                    UpdateResultsWithNoMXX();
                }
            }
            if (use_mesh_component)
            {
                run_Action();
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Builds one PtResult per router at its position, with hops 0 and meterIndex −t, so list
        /// slot t is router t and slot 0 is an empty PtResult. Each input point with a router and
        /// hops 0 then gets a link from that router to itself. A router index at or beyond the
        /// transmitter count would fall outside this list.
        /// </summary>
        internal List<PtLink> GetZeroHopLinks(List<PtResult> resultz)
        {
            IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
            List<PtResult> noMoreThanThreeHop = new List<PtResult>();
            noMoreThanThreeHop.Add(new PtResult());

            for (int t = 1; t < transmitters.Count; t++)
            {//the first is just a dummy

                PtResult router = new PtResult();
                TransmitterData tx = transmitters[t];
                router.latitude = tx.latLong.latitude;
                router.longitude = tx.latLong.longitude;
                router.hops = 0;
                router.SetTxIndex(t);
                router.MeterLabel = tx.sectorName;
                router.meterTypeID = -1;
                router.meterIndex = -t;
                noMoreThanThreeHop.Add(router);
            }
            int countz = 0;
            List<PtLink> retval = new List<PtLink>();
            foreach (PtResult pr in resultz)
            {
                if (pr.getTxIndex() != 0)
                {
                    if (pr.hops != 0)
                    {
                        countz++;
                    }
                    else
                    {
                        PtResult tx = noMoreThanThreeHop[pr.getTxIndex()];
                        retval.Add(new PtLink(tx, pr, 0));
                    }
                }
            }
            return retval;
        }


        /// <summary>
        /// Runs generations from the current run_count until the step limit is reached, a step adds
        /// no links, or the isolated count stops changing. inc starts positive so the first pass
        /// always runs. Example: with 5 steps from run_count 0, the passes run InitRun and then up
        /// to four Run/Bump pairs. Because it continues from run_count, the Continue button resumes
        /// a partial run.
        /// </summary>
        private void run_Action()
        {
            useZeroHops = cb_showZero.Checked;
            bool doBalance = cx_balanced_calc.Checked;
            bool[] txAllowed = GetTxAllowed(!cb_use_filter.Checked);
            int maxMeterPerRouter = (int)numMaxMeterPerRouter.Value;
            int i_maxMeterPerRouter = maxMeterPerRouter == 0 ? Int32.MaxValue : maxMeterPerRouter;






            int num_steps = (int)m_TS_NumUD_NumSteps.Value;
            if (num_steps <= 0)
            {
                num_steps = 1000;
            }
            int inc = 9999;
            bool repeated_steps_that_make_no_change = true;

            // Filled only when the loop passes generation 0 in this call; a resumed run adds no
            // zero-hop links.
            List<PtLink> zeroHops = new List<PtLink>();

            while (repeated_steps_that_make_no_change && inc > 0 && run_count < num_steps)
            {
                if (run_count < 1)
                {
                    model.PrepareReportDirectory();
                    m_ToolStripStatusText.Text = model.InitRun(theResults, theReport, txAllowed);
                    tb_report.AppendText("Connected: " + model.getConnectedTotal().ToString());
                    tb_report.AppendText("\nIsolated: " + model.getNumInsolated());
                    if (useZeroHops)
                    {
                        zeroHops = GetZeroHopLinks(model.getConnectedPts());
                    }
                    
                }

                else
                {
                    theLinks = model.Run(_managedPropagation, run_count, txAllowed, doBalance);
                    int prev = model.getNumInsolated();
                    inc = model.Bump(run_count, theReport, i_maxMeterPerRouter);
                    // The loop continues only while a generation changed the isolated count.
                    repeated_steps_that_make_no_change = prev != model.getNumInsolated();

                    if (inc > 0)
                    {
                        tb_report.AppendText("\n\nGeneration: " + run_count.ToString());
                        tb_report.AppendText("\nLinks: " + inc.ToString());
                        tb_report.AppendText("\nConnected: " + model.getConnectedTotal().ToString());
                        tb_report.AppendText("\nIsolated: " + model.getNumInsolated());
                    }
                   
                    m_ToolStripStatusText.Text = "Generation: " + run_count.ToString() + "  New link count: " + inc.ToString();
                }

                run_count++;
                // Forces the log and status bar to redraw during the loop, which otherwise holds
                // the UI thread.
                tb_report.Update();
                m_StatusStrip.Update();
                if (model.getConnectedTotal() + model.getNumInsolated() == 0)
                {
                    MessageBox.Show("Please start by pressing the \"Area Lookup\" button first.\nWith out doing so causes no operation to occur.");
                    break;
                }
            }

            // Report, link and cache files are written after the loop; theLinks holds only the
            // last generation's links plus any zero-hop links.
            double hopRatio = model.geHopRatio(theReport);
            tb_report.AppendText("\n\nHop ratio: " + string.Format("{0:0.####}", hopRatio));
           

            model.WriteReportFiles(theReport);
            if (useZeroHops)
            {
                theLinks.AddRange(zeroHops);
            }
            model.WriteLinkReportFiles(theLinks);
            panel1.Invalidate();
            model.pathManager.WriteAllCacheFiles(model.theTxDataList);
        }
        /// <summary>
        /// Set while panel1_Paint is drawing, so a paint that arrives during it returns at once.
        /// </summary>
        bool notdone;
        private void patch_Click(object sender, EventArgs e)
        {
            // Opened without waiting; the auxiliary window gets this form to call back into.
            auxilaryStudy pds = new auxilaryStudy(this);
            pds.Show();
        }

        /// <summary>
        /// Stops mxx use, resets, groups the isolated points into patches and draws them. It asks
        /// for a single list and uses a fixed 2.0 where ShowSamplePts passes the meter-to-meter
        /// distance.
        /// </summary>
        internal void ShowPatches()
        {
            model.KillMXX();
            ResetModel();
            tb_report.Clear();
            Cursor.Current = Cursors.WaitCursor;
            model.FillIsolatedfromRead();



            patches = model.getPatchesFromIsolatedPts(2.0, 1)[0];
            m_ToolStripStatusText.Text = "Patches: " + patches.Count.ToString();
            panel1.Invalidate();
            Cursor.Current = Cursors.Default;

        }


        private void patchN_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Groups isolated points into patches over one list per processor and merges the lists. It
        /// then builds sample points under the task owner's wait dialog, wraps each one as a Patch
        /// for drawing, and writes the generated lines to cache\mesh_ct2.tmp in the project
        /// directory.
        /// </summary>
        internal void ShowSamplePts(int HopCount, int max_meter)
        {
            model.KillMXX();
            ResetModel();
            tb_report.Clear();
            Cursor.Current = Cursors.WaitCursor;
            model.FillIsolatedfromRead();

            double RADIUS = model.MAX_METER_METER_DISTANCE;
            int received_count = System.Environment.ProcessorCount;
            List<Patch>[] porg = model.getPatchesFromIsolatedPts(RADIUS, received_count);
            List<Patch> tpatches = new List<Patch>();
            for (int p = 0; p < received_count; ++p)
            {
                tpatches.AddRange(porg[p]);
            }
            string file = DataPath.GetProjectDir() + "\\cache\\mesh_ct2.tmp";
            Patch.SetupMeterTypeTrafficDictionary(model);
            List<PtResult> dummy_ptz = new List<PtResult>();
            string[] fileLines = new string[0];
            

            TaskOwner owner = model.taskOwner;
            Action action = () =>
            {
                // The action assigns the captured locals; they are read after RunWithWait returns.
                dummy_ptz = model.CreateSamplePtsFilePar(out fileLines, HopCount, max_meter, tpatches, model.MAX_METER_METER_DISTANCE);
            };
            owner.RunWithWait("Creating sample points", action, true, "Cancel", false);
            patches = new List<Patch>();
            foreach (PtResult pr in dummy_ptz)
            {
                patches.Add(new Patch(pr));
            }

            System.IO.File.WriteAllLines(file, fileLines);
            m_ToolStripStatusText.Text = "Sample patches: " + patches.Count.ToString();
            Cursor.Current = Cursors.Default;
            panel1.Invalidate();
        }

        private void butClear_Click(object sender, EventArgs e)
        {
            model.KillMXX();
            ResetModel();
            tb_report.Clear();
            panel1.Invalidate();
        }

        /// <summary>
        /// Returns the transmitter indices to use. If "use all" is checked, every index from 1 up
        /// is returned; otherwise names are parsed from the checked entries and matched to sectors.
        /// An empty list shows a message and returns an empty result. A sector name shared by two
        /// transmitters adds both indices.
        /// </summary>
        internal List<int> CreateSelectedTxList()
        {
            List<int> txIndexEach = new List<int>();
            if (cx_lb_tx.Items.Count < 1)
            {
                MessageBox.Show("No transmitters found for mxx file " + model.getMxxPath() + "\n Please Run/Load Mxx file.");
                return txIndexEach;
            }
            

            // Item 0 is checked only through "use all", so the else branch never sees that entry
            // in CheckedItems.
            if (cx_lb_tx.GetItemCheckState(0) == CheckState.Checked)
            {
                for (short i = 1; i < model.GetTransmitters().Count; i++)
                {
                    txIndexEach.Add(i);
                }
            }
            else
            {
                for (int j = 0; j < cx_lb_tx.CheckedItems.Count; j++)
                {
                    string name = (string)cx_lb_tx.CheckedItems[j];
                    // The sector name, padded by PadRight(8) in InitTxListFromMxxFile, stands before
                    // the "  [" of the index. Changing one layout without the other breaks this
                    // match.
                    name = name.Substring(0, name.LastIndexOf("  [")).Trim();
                    IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
                    for (int j1 = 1; j1 < transmitters.Count; j1++)
                    {
                        if (transmitters[j1].sectorName == name)
                        {
                            txIndexEach.Add(j1);
                        }
                    }
                }
            }
            return txIndexEach;
        }
        /// <summary>
        /// Turns the list into an allowed flag per transmitter index. An empty list gives 1000
        /// entries all set to use_all; a missing header gives 1000 false entries. Otherwise the
        /// array has one entry per transmitter: all true for use_all, or the selected indices plus
        /// slot 0. Example: with transmitters 0–3 and only item 2 checked, the result is [true,
        /// false, true, false].
        /// </summary>
        internal bool[] GetTxAllowed(bool use_all)
        {
            if (cx_lb_tx.Items.Count == 0)
            {
                bool[] retval = new bool[1000];
                for (int i = 0; i < retval.Length; i++)
                {
                    retval[i] = use_all;
                }
                return retval;
            }
            if (model.getMxxHeader() == null)
            {
                return new bool[1000];
            }
            int num_txs = model.GetTransmitters().Count;
            bool[] res = new bool[num_txs];
            if (use_all)
            {
                for (int i = 0; i < num_txs; i++)
                {
                    res[i] = true;
                }
                return res;
            }
            List<int> bits = CreateSelectedTxList();
            // Nothing selected falls back to checking "use all", so every router is allowed rather
            // than none.
            if (bits.Count == 0)
            {
                cx_lb_tx.SetItemChecked(0, true);
                bits = CreateSelectedTxList();
            }

            res[0] = true;
            foreach (int bitz in bits)
            {
                res[bitz] = true;
            }
            return res;
        }
        /// <summary>
        /// First stage of the mxx path. It rebuilds the list and points, then decodes one mxx value
        /// set per point, in theResults order. Without mxx files it returns true with all
        /// transmitters selected and mdo still null, which makes the second stage return at once.
        /// </summary>
        internal bool UpdateMXXBasedOnRouterSelection(out MxxValueDecodedOut[] mdo, out bool[] TxSelected)
        {
            mdo = null;
            TxSelected = null;

            if (!InitTxListFromMxxFile(false,true))
            {
                return false;
            }

            if (!model.UsingMxxFiles)
            {
                TxSelected = GetTxAllowed(true);
                return true;
            }

            if (cx_lb_tx.Items.Count < 1)
            {
                MessageBox.Show("Error reading Mxx file: " + model.getMxxPath() + "\n Please run the area study.");
                return false;
            }

            if (model.getMxxHeader() == null)
            {
                MessageBox.Show("Error reading Mxx file: " + model.getMxxPath() + "\n Please run the area study.");
                return false;
            }
            TxSelected = GetTxAllowed(!cb_use_filter.Checked);
            theResults.Clear();
            model.getRawPtsFromFileAsPtResults(out theResults);


            // lds[i] is built from theResults[i], so mdo[i] lines up with theResults[i] for the
            // second stage.
            int n = theResults.Count;
            LatLngD[] lds = new LatLngD[n];
            for (int i = 0; i < n; i++)
            {
                lds[i] = new LatLngD((theResults[i]).latitude, (theResults[i]).longitude);
            }
            allatia.mxxHeader.MxxHeader mxx = model.getMxxHeader();
            mdo = mxx.getMxxValueDecodedOut(lds);
            return true;
        }


        

        /// <summary>
        /// Direct routing without mxx files. Every point is reset to no_result and hops −1, and
        /// each transmitter-to-meter edge that beats a meter's current RSSI then becomes its router
        /// at hops 0. No router filter applies here. The indexer throws KeyNotFoundException for an
        /// edge whose tail is not a loaded meter.
        /// </summary>
        internal void UpdateResultsWithNoMXX( )
        {
            BasicMeshCalc bmc = model.getBasicMeshCalc();
            if (bmc == null)
            {
                return;
            }

            theResults.Clear();
            model.getRawPtsFromFileAsPtResults(out theResults);
            Dictionary<int, int> indexLookup = new Dictionary<int, int>();
            for (int i = 0; i < theResults.Count; i++)
            {
                int id = bmc.meterOffset + theResults[i].getMeterIndex();
                indexLookup.Add(id, i);
            }
            foreach (PtResult ptr in theResults)
            {
                ptr.SetRSSI(ReportPt.no_result);
                ptr.hops = -1;
            }

            foreach (Edgez edge in bmc.tmEdges)
            {
                int meter = indexLookup[edge.tail];
                if (edge.getPower() > theResults[meter].RSSI)
                {
                    theResults[meter].SetRSSI(edge.getPower());
                    theResults[meter].hops = 0;
                    theResults[meter].SetTxIndex( edge.head);
                }
            }


            int routed = 0;
            foreach (PtResult pr1 in theResults)
            {
                // A meter counts as routed only when its RSSI is above −3333.33, the value the mxx
                // path writes for points with no decoded entry.
                if (pr1.RSSI > -3333.33)
                {
                    routed++;
                }
            }

            panel1.Invalidate();

            string disp = "Meters with direct service(no mxx) " + routed.ToString();
            m_ToolStripStatusText.Text = disp;
        }
        /// <summary>
        /// Second stage of the mxx path. Meter types are reloaded from file first, since the
        /// sensitivity test depends on them. For each point, the first allowed candidate in the
        /// order t1, t2, t3 is taken; the v values are not compared. Example: if t1 = 5 is filtered
        /// out and t2 = 2 is allowed, the point gets router 2 with v2. If no candidate is allowed,
        /// the point keeps the RSSI it was loaded with.
        /// </summary>
        internal void UpdateMXXBasedOnRouterSelection2(MxxValueDecodedOut[] mdo, bool[] TxSelected)
        {
            model.meterTypes = MeterTypeList.GetMeterTypesFromFile(model);
            int routed = 0;

            int N;
            int rx_ret;
            if (mdo == null)
            {
                return;
            }
            for (N = mdo.Length, rx_ret = 0; rx_ret < N; ++rx_ret)
            {
                // Points with no decoded entry get −3333.33 and hops −1.
                if (mdo[rx_ret] == null)
                {
                    theResults[rx_ret].SetRSSI(-3333.33);
                    theResults[rx_ret].hops = -1;
                }
                else
                {
                    if (TxSelected[mdo[rx_ret].t1])
                    {
                        theResults[rx_ret].SetTxIndex(mdo[rx_ret].t1);
                        model.SetResultPtFromMxxValue(theResults[rx_ret], mdo[rx_ret].v1);
                    }
                    else if (TxSelected[mdo[rx_ret].t2])
                    {
                        theResults[rx_ret].SetTxIndex(mdo[rx_ret].t2);
                        model.SetResultPtFromMxxValue(theResults[rx_ret], mdo[rx_ret].v2);
                    }
                    else if (TxSelected[mdo[rx_ret].t3])
                    {
                        theResults[rx_ret].SetTxIndex(mdo[rx_ret].t3);
                        model.SetResultPtFromMxxValue(theResults[rx_ret], mdo[rx_ret].v3);
                    }


                    // A point counts as routed when its RSSI reaches the sensitivity of its meter
                    // type; otherwise its hops are set to −1.
                    if (theResults[rx_ret].RSSI >= theResults[rx_ret].getSensitivity(model.meterTypes))
                    {
                        routed++;
                    }
                    else
                    {
                        theResults[rx_ret].hops = -1;
                    }
                }
            }


            panel1.Invalidate();

            string disp = "Meters with direct service " + routed.ToString();
            m_ToolStripStatusText.Text = disp;
        }

        private void cx_lb_tx_ItemCheck(object sender, ItemCheckEventArgs e)
        {     
        }

        /// <summary>
        /// Saves the checked router names into the currently selected tx group, leaving out the
        /// "use all" entry. With an empty group name nothing is written.
        /// </summary>
        private void butSaveActive_Click(object sender, EventArgs e)
        {
            string currSet = model.auto_placement.selected_tx_group;
            if (currSet == "")
            {
                return;
            }
            List<string> routers = new List<string>();
            for (int j = 0; j < cx_lb_tx.CheckedItems.Count; j++)
            {
                string name = (string)cx_lb_tx.CheckedItems[j];
                if (name != USE_ALL_TXS)
                {
                    routers.Add(name.Substring(0, name.LastIndexOf("  [")).Trim());
                }
            }
            TransmitterLookup.CreateRoutersMeshStudy(routers, currSet);
        }

        /// <summary>
        /// Setupfetch(true) is called before the logo is initialised and Setupfetch(false) after it
        /// succeeds. On failure the Show Bing box is unchecked, which raises its CheckedChanged
        /// handler and a repaint.
        /// </summary>
        private void SetupBing()
        {
            if (this.BingDisplayed())
            {
                bing.Setupfetch(true);
                if (!this.bing.DeprecatedInitLogo())
                {
                    MessageBox.Show("bad bing connection...turning off bing layer");
                    cx_ShowBing.Checked = false;
                }
                else
                {
                    bing.Setupfetch(false);
                }
            }
        }


        private void MeshStudyForm_Load(object sender, EventArgs e)
        {
            this.ReportWasMade = false;
            
            // Setting Value raises _nudMaxMeshDistance_ValueChanged when the value differs, which
            // writes the distance back to the model.
            _nudMaxMeshDistance.Value = (decimal)model.MAX_METER_METER_DISTANCE;
            this.updateMaxFromControls();
            string[] mxx_file_files = ModelParameters.getMxxFiles();
            int selectedIndex = 0;
            ArrayList faster = new ArrayList();
            allatia.mxxHeader.MxxHeader mxx;
            int N3 = mxx_file_files.Length;
            // One MxxHeader per study file. The one whose file name matches the model's current
            // path, ignoring case, is preselected, with index 0 as the default.
            for(int q2=0;q2<N3;++q2)
            {
                mxx = new allatia.mxxHeader.MxxHeader(mxx_file_files[q2]);
                faster.Add(mxx);
                string curr = model.getMxxPath();
                if (mxx.FileName.ToLower() == curr.ToLower())
                {
                    selectedIndex = q2;
                }
            }

            if (mxx_file_files.Length > 0)
            {
                // Mono gives a tool strip's combo box no binding context, so it would take no
                // items from the list; on .NET it inherits the form's, the same one.
                m_TSCmb_MxxFile.ComboBox.BindingContext = BindingContext;
                m_TSCmb_MxxFile.ComboBox.DataSource = faster;
                m_TSCmb_MxxFile.ComboBox.DisplayMember= "StudyName";
                m_TSCmb_MxxFile.ComboBox.ValueMember = "FileName";
                // Setting SelectedIndex raises m_TSCmb_MxxFile_SelectedIndexChanged, which sets
                // the model's mxx path. While m_bInitProcess is true the list is not rebuilt. If
                // no file matched, the path becomes the first file's.
                m_TSCmb_MxxFile.ComboBox.SelectedIndex = selectedIndex;
            }
            cb_use_filter.Enabled = false;

            m_TS_NumUD_NumSteps.Maximum = 1000;
            m_TS_NumUD_NumSteps.Increment = 1;
            ToolStripControlHost host = new ToolStripControlHost(m_TS_NumUD_NumSteps);
            host.AutoSize = false;
            host.Size = new Size(55, host.Height);
            host.ToolTipText = "Number of steps to run.";
            // Index 2 places the steps box right after the "Hops:" label.
            toolStrip1.Items.Insert(2, host);
            
            numMaxMeterPerRouter.Maximum = 9999999;
            ToolStripControlHost host2 = new ToolStripControlHost(numMaxMeterPerRouter);
            host2.AutoSize = false;
            host2.Size = new Size(55, host.Height);
            host2.ToolTipText = "Maximum number of meters per router.";
            // After the first insert, "Router capacity:" sits at index 9, so index 10 places this
            // box between it and "Study for RSSI:".
            toolStrip1.Items.Insert(10, host2);
            setMarginButText();
            // With no pairs, run_Click takes the mxx or matrix path until allPairs is filled
            // again.
            this.model.getBasicMeshCalc().allPairs = null;
            butUsedSaved.Enabled = ModelParameters.CanEnableUseSavedPropagation(model);

            // Called directly so the form is sized for the designer's initial check state of the
            // diagnostics box.
            Diagnostics_CheckedChanged(null, null);
            cx_lb_tx.Height = tb_report.Height;
            this.butExportLinks.Enabled = false;
            this.butCreateRep.Enabled = false;

            cx_ShowBing.Checked = model.ShowBing;
            // Setting Value in code does not raise the Scroll event, so the Show Bing label is not
            // changed by this line.
            this.trackBarBing.Value = model.InitialStaticMapOpacityPC;
        }

        /// <summary>
        /// Labels the margin button. It shows "Add Margin" when no margin is running; otherwise it
        /// shows the threshold, for example "Margin Set(7.5)" for 7.46. "R*!" is appended when the
        /// hop distance is below OMAX_METER_METER_DISTANCE.
        /// </summary>
        internal void setMarginButText()
        {
            string mar_bt = "Add Margin";
            if (model.margin_and_radius.is_running)
            {
                mar_bt = "Margin Set(" + model.margin_and_radius.threshold_drop.ToString("##0.#") + ")";
                if (model.margin_and_radius.max_hop_distance < model.OMAX_METER_METER_DISTANCE)
                {
                    mar_bt += "R*!";
                }

            }
            m_ToolStripBtnBackbones.Text = mar_bt;
        }

        /// <summary>
        /// Counts, per generation of the master connector list, the points whose router is
        /// routerID. It adds one line per generation with a nonzero count and a total line, and
        /// returns the total.
        /// </summary>
        internal int AddRouterToReport(int routerID, ref List<string> theReport)
        {
            int dio = 0;
            for (int gen = 0; gen < model.getMasterConnectorList().Count; gen++)
            {
                int count = 0;
                foreach (PtResult pr in model.getMasterConnectorList()[gen])
                {
                    if (pr.getTxIndex() == routerID)
                    {
                        count++;
                    }
                }
                if (count > 0)
                {
                    theReport.Add("Router: " + model.getTxIDFromIndex(routerID) + "  Generation: " + gen.ToString() + " Count: " + count.ToString());
                }
                dio += count;
            }

            theReport.Add("Router " + model.getTxIDFromIndex(routerID) + " total meter count " + dio.ToString());
            return dio;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            CreateMetersReport();
        }


        /// <summary>
        /// Builds the meters-per-router report: one line per counted router, the total, then the
        /// average and population standard deviation, a separator and the per-generation detail.
        /// Example: counts 10, 20 and 30 give an average of 20 and sqrt(1400/3 − 400) ≈ 8.2. With
        /// no router counted, both values come out as NaN.
        /// </summary>
        internal List<string> CreateMetersReport()
        {
            List<string> retval = new List<string>();
            string info = "Meters per router \n";
            int total = 0;
            List<string> theReport = new List<string>();
            int fixed_count=0;
            // When "use all" is checked, or there is no list (no area study), every router is
            // counted, whatever its own check state; list item t stands for transmitter t.
            bool use_all = cx_lb_tx.Items.Count == 0 || cx_lb_tx.GetItemCheckState(0) == CheckState.Checked;
            int n_tx = model.GetTransmitters().Count;
            for (int t = 1; t < n_tx; t++)
            {
                if (use_all || cx_lb_tx.GetItemCheckState(t) == CheckState.Checked)
                {
                    fixed_count++;
                }
            }


            double sum_meters = 0;
            double sum_meters_sq = 0;
            double routerz = 0;

            for (int t = 1; t < n_tx; t++)
            {
                if (use_all || cx_lb_tx.GetItemCheckState(t) == CheckState.Checked)
                {
                    int added = AddRouterToReport(t, ref theReport);
                    retval.Add("Router " + model.getTxIDFromIndex(t) + " serves " + added.ToString());
                    total += added;
                    sum_meters += added;
                    sum_meters_sq += added*added;
                    routerz += 1;
                }
            }
            double avg_meters = sum_meters / routerz;
            double std_dev = Math.Sqrt(sum_meters_sq/routerz - avg_meters*avg_meters);
            string info2 = "\nAverage is "+string.Format("{0:0.#}",avg_meters)+ "  std. dev. is " + string.Format("{0:0.#}", std_dev); 
            string total_meters = info + "\nTotal meters: " + total.ToString();
            retval.Add(total_meters);
            retval.Add(info2);

            retval.Add("= = = = = = = = = = = = = = = = = =");
            foreach (string str in theReport)
            {
                retval.Add(str);
            }
            return retval;

        }

        private void cb_show_tx_CheckedChanged(object sender, EventArgs e)
        {
            panel1.Invalidate();
        }

        /// <summary>
        /// Checks every router entry but leaves "use all" as it was, then reapplies the filter.
        /// </summary>
        private void butSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < cx_lb_tx.Items.Count; i++)
            {
                cx_lb_tx.SetItemChecked(i, true);
            }
            cx_lb_tx_Change();
        }

        /// <summary>
        /// Flips each router entry's check and leaves "use all" alone, then reapplies the filter.
        /// </summary>
        private void butInvert_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < cx_lb_tx.Items.Count; i++)
            {
                bool isChecked = !cx_lb_tx.GetItemChecked(i);
                cx_lb_tx.SetItemChecked(i, isChecked);
            }
            cx_lb_tx_Change();
        }

        /// <summary>
        /// Entry 0 drives the filter box, whose handler sets entry 0 to the same state. The
        /// resulting allowed array is passed to RealignPassivePts. An empty list does nothing.
        /// </summary>
        private void cx_lb_tx_Change()
        {
            if (cx_lb_tx.Items.Count == 0)
            {
                return;
            }
            
            bool allChecked = cx_lb_tx.GetItemCheckState(0) == CheckState.Checked;
            cb_use_filter.Checked = !allChecked;
            bool[] txAllowed = GetTxAllowed(allChecked);

            model.RealignPassivePts(txAllowed);
        }
        private void cx_lb_tx_SelectedIndexChanged(object sender, EventArgs e)
        {
            cx_lb_tx_Change();
        }

        private void cx_lb_tx_Leave(object sender, EventArgs e)
        {
            cx_lb_tx_Change();
        }

        private void cx_lb_tx_SelectedValueChanged(object sender, EventArgs e)
        {
            cx_lb_tx_Change();
        }

        /// <summary>
        /// Without a header it first tries the mxx path and stops if that returns false. The dialog
        /// edits the model's MarginAndRadius object directly. is_running is cleared before the
        /// result is checked, so cancelling turns the margin off. OK or Yes turns it on and
        /// reinitialises the backbone with the allowed set read before the dialog.
        /// </summary>
        private void butBackbone_Click(object sender, EventArgs e)
        {
            if (this.model.getMxxHeader() == null )
            {
                if (!UpdateResultBasedOnMXX())
                {
                    return;
                }
            }
            MarginAndRadius mar = this.model.margin_and_radius;
            bool[] txAllowed = GetTxAllowed(!cb_use_filter.Checked);
            Backbone btb = new Backbone(mar);
            DialogResult bok = btb.ShowDialog();
            mar.is_running = false;
            if( bok==DialogResult.OK || bok==DialogResult.Yes)
            {
                mar.is_running = true;
                this.model.margin_and_radius = mar;
                this.model.updatePriorCalc();
                this.model.BackboneReInit(txAllowed, theReport);
            }
            setMarginButText();
        }


        /// <summary>
        /// Continues from the current run_count without resetting, after the meter check.
        /// </summary>
        private void but_continue_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ValidateMeters())
            {
                run_Action();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds model.txFilterList from scratch with the "use all" marker and the checked
        /// sector names. InitTxListFromMxxFile reapplies this list on first setup or on refresh.
        /// </summary>
        private void butSaveFilter_Click(object sender, EventArgs e)
        {
            if (cx_lb_tx.Items.Count == 0)
            {
                return;
            }
            model.txFilterList.Clear();
            if (cx_lb_tx.GetItemChecked(0))
            {
                model.txFilterList.Add(USE_ALL_TXS);
            }
            for (int i = 1; i < cx_lb_tx.Items.Count; i++)
            {
                if (cx_lb_tx.GetItemChecked(i))
                {
                    model.txFilterList.Add(model.GetTransmitters()[i].sectorName);
                }
            }
        }


        private void cx_lb_tx_Click(object sender, EventArgs e)
        {

        }

        private void MeshStudyForm_ClientSizeChanged(object sender, EventArgs e)
        {
            panel1.Invalidate();
        }

        /// <summary>
        /// Returns the nominal data rate for a meter type index, or 0 when the index is past the
        /// end of the list.
        /// </summary>
        internal double getTrafficFromMeterIndex(int index, MeterTypeList mtl)
        {
            if (index < mtl.getCount())
            {
                return mtl.Types[index].nominal_data_rate;
            }
            return 0;
        }

        /// <summary>
        /// Collects the isolated points and every generation's connected points as ReportPts,
        /// sorted by meterIndex. If the indices are not exactly 0..n−1, the list is rebuilt densely
        /// with nulls in the gaps. Example: indices 1 and 2 give [null, p1, p2]. When two points
        /// share an index, the later one in sorted order takes the slot.
        /// </summary>
        private void SetupReportPoints()
        {
            AllReportPts = new List<ReportPt>();
            foreach (PtResult pt in model.getIsolatedPts())
            {
                ReportPt rp = new ReportPt(pt);
                AllReportPts.Add(rp);
            }

            for (int i = 0; i < model.getMasterConnectorList().Count; i++)
            {
                foreach (PtResult pt in model.getMasterConnectorList()[i])
                {
                    ReportPt rp = new ReportPt(pt);
                    AllReportPts.Add(rp);
                }
            }
            AllReportPts.Sort((ReportPt a, ReportPt b) => Comparer<int>.Default.Compare(a.meterIndex, b.meterIndex));
            bool cool = true;
            {
                int maxdex = AllReportPts.Count - 1;

                for (int i = 0; i < AllReportPts.Count; i++)
                {
                    int qid = AllReportPts[i].meterIndex;
                    if (qid > maxdex)
                    {
                        maxdex = qid;
                    }
                    if (qid != i)
                    {
                        cool = false;
                    }
                }

                if (!cool)
                {
                    ReportPt[] bad = new ReportPt[maxdex + 1];
                    for (int i = 0; i < AllReportPts.Count; i++)
                    {
                        int ids = AllReportPts[i].meterIndex;
                        bad[ids] = AllReportPts[i];
                    }

                    AllReportPts = new List<ReportPt>();
                    for (int k = 0; k <= maxdex; k++)
                    {
                        AllReportPts.Add(bad[k]);
                    }

                }
            }
        }
        /// <summary>
        /// Loads the saved propagation first when no transmitter-to-meter edges exist, then builds
        /// report points and shows MakeReports. "Close and Report" is disabled once the dialog says
        /// a report was created.
        /// </summary>
        private void butCreateRep_Click(object sender, EventArgs e)
        {
            if (model.getBasicMeshCalc().tmEdges == null)
            {
                butUsedSaved_Click(sender, e);
            }

            this.SetupReportPoints();
            MakeReports mo = new MakeReports(this);
            ReportWasMade = mo.ShowDialog() == DialogResult.OK;
            this.butReportSimple.Enabled = !mo.ReportWasCreated;
        }

        /// <summary>
        /// Allowed router indices from 1 upward. Slot 0, which GetTxAllowed sets true in its
        /// filtered case, is skipped.
        /// </summary>
        internal List<int> getRouterList()
        {
            bool[] txAllowed = GetTxAllowed(!cb_use_filter.Checked);
            List<int> routerIndeces = new List<int>();
            IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
            for (short i = 1; i < transmitters.Count; i++)
            {
                if (txAllowed[i])
                {
                    routerIndeces.Add(i);
                }
            }
            return routerIndeces;
        }
      
        /// <summary>
        /// Keeps entry 0 opposite to the filter box. The box is enabled only after the list has
        /// entries, which SetItemCheckState on index 0 needs.
        /// </summary>
        private void cb_use_filter_CheckedChanged(object sender, EventArgs e)
        {
            bool useFilter = cb_use_filter.Checked;
            cx_lb_tx.SetItemCheckState(0, useFilter ? CheckState.Unchecked : CheckState.Checked);
        }

        /// <summary>
        /// Widens the form to include the report box, or narrows it to end just past the router
        /// list. Positions and sizes are saved and restored because resizing the form moves the
        /// anchored panel and report box.
        /// </summary>
        private void Diagnostics_CheckedChanged(object sender, EventArgs e)
        {
            Point txP = cx_lb_tx.Location;
            Point same = panel1.Location;
            Size same_size = panel1.Size;
            Point p = tb_report.Location;
            if (m_cbDiagnostics.Checked)
            {
                Size = new Size(tb_report.Location.X + tb_report.Width + 20, Height);
            }
            else
            {
                Size = new Size(cx_lb_tx.Location.X + cx_lb_tx.Width + 20, Height);
            }
            tb_report.Visible = m_cbDiagnostics.Checked;

            cx_lb_tx.Location = txP;
            panel1.Location = same;
            panel1.Size = same_size;
            tb_report.Location = p;
        }
        /// <summary>
        /// Switches the study file. After initial setup, the router list is rebuilt, the points are
        /// reloaded and the saved filter is reapplied.
        /// </summary>
        private void m_TSCmb_MxxFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_TSCmb_MxxFile.SelectedItem != null)
            {
                allatia.mxxHeader.MxxHeader curr = m_TSCmb_MxxFile.SelectedItem as allatia.mxxHeader.MxxHeader;
                if (curr == null)
                {
                    return;
                }
                model.setMxxPath(curr.FileName);
                if (!m_bInitProcess)
                {
                    InitTxListFromMxxFile(true,true);
                }
            }
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("meshstudyform");
        }

        private void checkDrawBNA_CheckedChanged(object sender, EventArgs e)
        {
            drawUsingBNA = checkDrawBNA.Checked;
            panel1.Invalidate();
        }

        private void chLinksOnly_CheckedChanged(object sender, EventArgs e)
        {
            drawOnlyLinks = checkLinksOnly.Checked;
            panel1.Invalidate();
        }

        private void butCapacityStudy_Click(object sender, EventArgs e)
        {
            CapacityLimitedRouting clr = new CapacityLimitedRouting(model);
            clr.ShowDialog();
        }

        /// <summary>
        /// The propagate flags choose the file names exactly as butPrecompute_Click does when
        /// saving, so each setting reads back its own files. meterOffset is set to the router
        /// count, matching the tail keys of the form meterOffset plus meter index. The list is
        /// rebuilt without reloading points, and the report and export buttons are enabled on
        /// success.
        /// </summary>
        private void butUsedSaved_Click(object sender, EventArgs e)
        {
            // The model gets the distance box value before the saved-propagation check.
            updateMaxFromControls();
            string fs = AdvancedMesh.makeFileInSmartGridDir(model.propagate.UseFortran ? "fort_mm_Edges.csv" : "the_mm_Edges.csv");
            string tf = AdvancedMesh.makeFileInSmartGridDir(model.propagate.getTMDirect ? "direct_tm_Edges.csv" : "the_tm_Edges.csv");
            if (ModelParameters.CanEnableUseSavedPropagation(model))
            {
                if (!InitTxListFromMxxFile(false,false))
                {
                    return;
                }

                model.getBasicMeshCalc().mmEdges = CapacityLimitedRouting.getListEdges(fs);
                model.getBasicMeshCalc().tmEdges = CapacityLimitedRouting.getListEdges(tf);
                model.getBasicMeshCalc().meterOffset = model.GetTransmitters().Count - 1;
                List<PtResult> rpt;
                model.getRawPtsFromFileAsPtResults(out rpt);
                
                model.getBasicMeshCalc().SetupHoppingList(rpt);


                string info = "Saved prop calc has " + model.getBasicMeshCalc().tmEdges.Count.ToString() + "t-m edges ";
                info += "& " + model.getBasicMeshCalc().mmEdges.Count.ToString() + "m-m edges ";
                m_ToolStripStatusText.Text = info;
                butExportLinks.Enabled = true;
                butCreateRep.Enabled = true;
            }
            else
            {
                MessageBox.Show("Propagation elements must be recomputed");
            }
        }

        /// <summary>
        /// No-mxx setup. It builds the transmitter list from the propagation settings' tx group,
        /// prepares the matrix and writes the path cache. It always returns true.
        /// </summary>
        private bool SetupMXXAlternative()
        {
            this.model.UsingMxxFiles = false;
            model.SetupTxGroupToUse(this.model.propagate.selected_tx_group);
            this.model.InitTxDataList(true);

            propCalcMode pcm = new propCalcMode(false, 0, -1, -1, null);
            this.model.prepareMatrix(pcm, _managedPropagation);
            model.pathManager.WriteAllCacheFiles(model.theTxDataList);

            return true;
        }

        /// <summary>
        /// Shows the propagation dialog on a clone of the model with Run disabled. OK or Yes copies
        /// the propagation settings and tx group back and rebuilds the transmitter list and
        /// propagation object. Only Yes computes: the matrix is rebuilt when saved results cannot
        /// be used or a recalculation is forced, and the edges are saved to CSV. The buttons are
        /// re-enabled afterwards whatever the dialog returned.
        /// </summary>
        private void butPrecompute_Click(object sender, EventArgs e)
        {
            this.updateMaxFromControls();
            this.m_ToolStripBtnRun.Enabled = false;
            model.SetPropSelectionState(MeshParams.propagationChoice.MESH);
            ModelParameters mp_new = model.CloneModelParameters();
            List<PtResult> results_ = model.GetRawPoints();
            model.getRawPtsFromFileAsPtResults(out results_);

            model.SetRawPoints(results_);

            PreparePropagation pp = new PreparePropagation(_managedPropagation, mp_new, false, false, true);    
            pp.EnableGroupSelection = false;
            DialogResult inits = pp.ShowDialog();
            if (inits == DialogResult.Yes || inits==DialogResult.OK)
            {
                model.propagate = mp_new.propagate;
                model.propagate.getTMDirect = pp.GetTMDirect();
                model.propagate.selected_tx_group = pp.GetSelectedTXGroup();
                model.propagate.initial_sector_range = pp.GetSectorRange();
                model.SetupTxGroupToUse(pp.GetSelectedTXGroup());
                model.InitTxDataList(true);
                if (_managedPropagation != null)
                {
                    _managedPropagation.ResetManagedPropagation(model, model.propagate, true);
                }
                else
                {
                    _managedPropagation = new ManagedPropagation(model);
                }
                model.EndPropSelectionState(MeshParams.propagationChoice.MESH);
            }
            if (inits == DialogResult.Yes)
            {
                if (!InitTxListFromMxxFile(false,false))
                {
                    return;
                }
                if ( !ModelParameters.CanEnableUseSavedPropagation(model) || pp.ForceRecalc)
                {
                    propCalcMode pcm = new propCalcMode(false, 0, -1, -1, null);

                    model.prepareMatrix(pcm, _managedPropagation);
                    model.pathManager.WriteAllCacheFiles(model.theTxDataList);
                    List<Edgez> newMesh = model.getBasicMeshCalc().mmEdges;

                    string newfile = AdvancedMesh.makeFileInSmartGridDir(model.propagate.UseFortran ? "fort_mm_Edges.csv" : "the_mm_Edges.csv");
                    CapacityLimitedRouting.SaveListEdges(newfile, newMesh);
                    List<Edgez> newTMMesh = model.getBasicMeshCalc().tmEdges;


                    string newfileTM = AdvancedMesh.makeFileInSmartGridDir(model.propagate.getTMDirect ? "direct_tm_Edges.csv" : "the_tm_Edges.csv");
                    CapacityLimitedRouting.SaveListEdges(newfileTM, newTMMesh);

                    // The CRC header is written to the meter-to-meter file only.
                    CapacityLimitedRouting.SaveListEdgeHeader(newfile, ModelParameters.GetCRCList(model));
                    model.getBasicMeshCalc().SetupHoppingList(model.GetRawPoints());
                    string info = "PropCalc produced " + model.getBasicMeshCalc().tmEdges.Count.ToString() + "t-m edges ";
                    info += "& " + model.getBasicMeshCalc().mmEdges.Count.ToString() + "m-m edges ";
                    m_ToolStripStatusText.Text = info;
                }
                else
                {
                    m_ToolStripStatusText.Text = "Propagation calculations appear up-to-date.";
                }
            }
            this.butUsedSaved.Enabled = ModelParameters.CanEnableUseSavedPropagation(model);
            m_ToolStripBtnRun.Enabled = true;
            this.butExportLinks.Enabled = true;
            this.butCreateRep.Enabled = true;
            m_ToolStripBtnRun.Select();
            this.Focus();
        }
        /// <summary>
        /// Maps meter index plus offset, the same key used for edge tails, to meter type. Two
        /// points with the same index make Add throw.
        /// </summary>
        internal Dictionary<int, int> CreateDictFrombigIndexToMeterType(int m_offset)
        {
            Dictionary<int, int> retval = new Dictionary<int, int>();
            List<PtResult> results;
            model.getRawPtsFromFileAsPtResults(out results);
            foreach (PtResult pt in results)
            {
                retval.Add(pt.getMeterIndex() + m_offset, pt.meterTypeID);
            }
            return retval;
        }

        /// <summary>
        /// Only repaints; the link list itself changes at the next step or run.
        /// </summary>
        private void cb_showZero_CheckedChanged(object sender, EventArgs e)
        {
            useZeroHops = cb_showZero.Checked;
            panel1.Invalidate();
        }

        private void butExportLinks_Click(object sender, EventArgs e)
        {
            ExportLinks el = new ExportLinks(this);
            el.ShowDialog();

        }
        /// <summary>
        /// Writes the isolated points to IsOlAtEdPtS.txt. When there are none the file is not
        /// touched, so any earlier file stays.
        /// </summary>
        internal void WriteOutIsolatedPts()
        {
            string filename = model.getOpenNodesDirectory() + "\\IsOlAtEdPtS.txt";
            List<string> theRes = new List<string>();

            foreach (PtResult pt in model.getIsolatedPts())
            {
                ReportPt rp = new ReportPt(pt);
                theRes.Add(rp.ToReportStringForIsolatedPoints());
            }
            if (theRes.Count > 0)
            {
                System.IO.File.WriteAllLines(filename, theRes.ToArray());
            }
        }
        /// <summary>
        /// Stores the distance and map settings in the model, builds report points and saves every
        /// non-null point from index 1. Isolated points are also written when no report was made.
        /// The button's DialogResult of OK closes the form when it is shown as a dialog.
        /// </summary>
        private void butReportSimple_Click(object sender, EventArgs e)
        {
            this.model.OMAX_METER_METER_DISTANCE = (double)this._nudMaxMeshDistance.Value;
            this.model.MAX_METER_METER_DISTANCE = (double)this._nudMaxMeshDistance.Value;
            this.model.InitialStaticMapOpacityPC =this.trackBarBing.Value;
            this.model.ShowBing = this.cx_ShowBing.Checked;


            this.SetupReportPoints();
            List<ReportPt> bads = new List<ReportPt>();
            //Report Tx as pt 0.
            for (int i = 1; i < this.getAllReportPts().Count; i++)
            {
                ReportPt pt = getAllReportPts()[i];
                if (pt == null)
                {
                    continue;
                }
                bads.Add(pt);
            }
            this.model.SaveAllReportPtsToFile(bads);

            if (!ReportWasMade)
            {
                WriteOutIsolatedPts();                  
            }
        }

        /// <summary>
        /// Keeps the router list as tall as the report box and shows the tile status when a tile
        /// object exists.
        /// </summary>
        private void MeshStudyForm_Resize(object sender, EventArgs e)
        {
            cx_lb_tx.Height = tb_report.Height;
            if (bing == null)
            {
                return;
            }
            string curr = bing.DeprecatedGetTilesNoLabel();
            if (curr != "")
            {
                m_ToolStripStatusText.Text = curr;
            }
        }
        /// <summary>
        /// Maps the trackbar's 0–100 to 0–1, for example 66 to 0.66, and gives 0 while Show Bing is
        /// unchecked.
        /// </summary>
        private float getOpacity()
        {
            if (!cx_ShowBing.Checked)
            {
                return 0.0F;
            }
            else
            {
                return (float)(0.01 * this.trackBarBing.Value);
            }
        }
        private float getRawOpacity()
        {
            return (float)(0.01 * this.trackBarBing.Value);
        }
        /// <summary>
        /// A trackbar at 0 hides the tiles even when the box is checked.
        /// </summary>
        private bool BingDisplayed()
        {
            return this.cx_ShowBing.Checked && this.getOpacity() > 0.0F;
        }
        /// <summary>
        /// getOpacity is 0 while the box is unchecked, so moving the slider alone never turns the
        /// map on; at 45 with the box checked the label reads "bing on 45". A value of 0 unchecks
        /// the box.
        /// </summary>
        private void trackBarBing_Scroll(object sender, EventArgs e)
        {
            float iop = getOpacity();
            if (iop > (0.0F))
            {
                cx_ShowBing.Text = "bing on " + (100F * iop).ToString("####");
                cx_ShowBing.Checked = true;
            }
            else
            {
                cx_ShowBing.Text = "bing off";
                cx_ShowBing.Checked = false;
            }
            panel1.Invalidate();
        }

        /// <summary>
        /// Writes the map and distance settings back to the model; the button's DialogResult of OK
        /// closes the form when it is shown as a dialog.
        /// </summary>
        private void butClose_Click(object sender, EventArgs e)
        {
            this.model.InitialStaticMapOpacityPC = this.trackBarBing.Value;
            this.model.OMAX_METER_METER_DISTANCE = (double)this._nudMaxMeshDistance.Value;
            this.model.MAX_METER_METER_DISTANCE = (double)this._nudMaxMeshDistance.Value;
            this.model.ShowBing = this.cx_ShowBing.Checked;
        }

        /// <summary>
        /// A new distance updates the model and re-evaluates whether saved propagation can be used.
        /// </summary>
        private void _nudMaxMeshDistance_ValueChanged(object sender, EventArgs e)
        {
            this.updateMaxFromControls();
            this.butUsedSaved.Enabled = ModelParameters.CanEnableUseSavedPropagation(model);
        }

        /// <summary>
        /// Both distances get the same value; setMarginButText compares the hop distance against
        /// OMAX_METER_METER_DISTANCE.
        /// </summary>
        private void updateMaxFromControls( )
        {         
            this.model.MAX_METER_METER_DISTANCE = (double)this._nudMaxMeshDistance.Value;
            this.model.OMAX_METER_METER_DISTANCE = model.MAX_METER_METER_DISTANCE;
        }

        /// <summary>
        /// Label shows the current opacity percentage when checked; the repaint applies the change.
        /// </summary>
        private void cb_showBing_CheckedChanged(object sender, EventArgs e)
        {
            if (cx_ShowBing.Checked)
            {
                cx_ShowBing.Text = "bing on " + (100F*this.getOpacity()).ToString("####");
            }
            else
            {
                cx_ShowBing.Text = "bing off";

            }
            panel1.Invalidate();
        }

        /// <summary>
        /// Does nothing until a propagation object exists; otherwise it deletes the path manager's
        /// cache files.
        /// </summary>
        private void butClearCache_Click(object sender, EventArgs e)
        {
            if (_managedPropagation == null)
            {
                return;
            }
            model.pathManager.DeleteAllCacheFiles();
        }
    }
}
