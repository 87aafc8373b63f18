/*
 * Drives a mesh planning workflow on one shared CalcProj, cp, and shows the results in a drawing
 * panel and a rich text report. Meters come from the raw point file or from a saved XML list.
 * Gateways come from that list or are generated from streets, and they fill cp.theUros,
 * cp.gateways and the gateway combo box. A gateway search in RunGraph builds a street graph once
 * in cp.reach, finds paths to nearby candidate routers and adds them to cp.calcSetup.CFib;
 * Calculate All runs every gateway and then keeps one best path per router. Grid setup and
 * propagation run through RunGrid and unlock in order: a meter list enables grid setup, and grid
 * setup enables propagation. In this form, calcSetup is created only by Calculate All or comes
 * with an opened config, and both the gateway search and grid setup depend on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;
using System.Xml.Serialization;
using ALLATIA.Util;
using ALLATIA.Geo;

// ReSharper disable once CheckNamespace
namespace AMeshModel.SOLNEVAN
{
    /// <summary>
    /// Planning form for the meter mesh. All model state lives in cp, and each button runs one step
    /// of the workflow against it.
    /// </summary>
    public class SOLNEVANForm : Form
    {
        IContainer components;
        private Panel pan1;
        private Button butManageTrafficNodes;
        private Button butImportTrafficLoad;
        private Button importBaseStations;
        private Button butImportRepeaters;
        private Button saveUros;
        private ComboBox cbConfig;
        private Label label1;
        private Button butCalcAll;
        private GroupBox gbDisplay;
        private GroupBox gbCalculateFiber;
        private GroupBox gbTN;
        private GroupBox gbTrafficload;
        private Button butSetupNewModel;
        private Button butSetupFiberAndGateways;
        private ComboBox cbGateway;
        private SplitContainer splitContainer1;
        private RichTextBox rtb;
        private GroupBox groupBox1;
        private Button butSetupBaseRepMeshing;
        private Button butLoadUros;
        private Button butBRMCalc;
        private Button butClearCache;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Button butOpenConfig;
        private Button butSaveConfig;
        private Button butCalcdialog;
        private Button butGridDlg;
        private Button button1;
        /// <summary>
        /// butOpenConfig_Click replaces this whole object, so handlers read cp when they run and do
        /// not keep a reference to an earlier cp.
        /// </summary>
        CalcProj cp = new CalcProj();
        
        public SOLNEVANForm(ModelParameters _model_params )
        {
            // model_params is set before the controls are built so that handlers raised during
            // setup already see it.
            cp.model_params = _model_params;
            InitializeComponent();
        }

        /// <summary>
        /// base.Dispose on the Form also releases the child controls, so only the separate
        /// components container is handled here, and only during explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SOLNEVANForm_Load(object sender, EventArgs e)
        {
            cbConfig.Items.Add("new config");
            // Colors are indexed by router ID modulo the palette length, so IDs past 99 reuse
            // colors. For example, ID 100 gets the same color as ID 1.
            cp.SetupRouterColors(10101, 99);  // 99 routers with this seed give unique colors
        }

        private void butSetupNewModel_Click(object sender, EventArgs e)
        {
            // This replaces any previous meter list. NextUROID is passed by ref so the new IDs
            // continue from the last one issued.
            cp.theUros = new UROList();
            // Grid setup becomes available as soon as a fresh meter list exists, before its points
            // are filled in.
            butSetupBaseRepMeshing.Enabled = true;
            
            List<PtResult> ptResults;
            // Points are read from the file named by model_params. AddBulkItems turns them into
            // meters using conversionSettings, which the Simulation size dialog edits.
            cp.model_params.getRawPtsFromFileAsPtResults(out ptResults);

            cp.theUros.AddBulkItems(ptResults,cp.conversionSettings,ref cp.NextUROID);
            // Invalidate only queues a repaint. pan1_Paint then rebuilds the whole view from cp.
            pan1.Invalidate();
        }

        private void pan1_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn, not even the white background, until a meter list exists, because
            // the view bounds are taken from it.
            if (cp.theUros == null)
            {
                return;
            }
            if (cp.theUros.uros == null)
            {
                return;
            }
            // The view bounds are recomputed from the meter list on every paint, so gateways or
            // streets outside those bounds are clipped.
            LatLngBounds bnd = UROList.getBounds(cp.theUros);

            // Longitude is passed as x and latitude as y, with the minimum corner first.
            cp.viewPlot.SetBounds(bnd.lngMin, bnd.latMin, bnd.lngMax, bnd.latMax);
            
            Rectangle r = pan1.ClientRectangle;

            // Layers are drawn in order and each covers the one before: base candidates, streets,
            // gateways, meters, then fiber on top.
            cp.viewPlot.WhiteOut(e, r);

            // A pen width of 0 draws one-pixel lines whatever transform the Graphics uses.
            var HighwayPEN = new Pen(Color.LightGray, 0f);
            var RoadsPEN = new Pen(Color.LightSlateGray, 0f);
            var g = e.Graphics;
            if (cp.calcSetup != null)
            {
                if (cp.calcSetup.BaseCandidates != null)
                {
                    // These are the same points that pan1_MouseClick searches when the panel is
                    // clicked.
                    cp.viewPlot.DoPlotResultsMarker(g, cp.calcSetup.BaseCandidates.uros,22,Color.Silver,true);
                }
            }

            cp.viewPlot.DoPlotStreets(g, cp.bnaStreets, HighwayPEN, RoadsPEN);
            cp.viewPlot.DoPlotGateWays(g, cp.gateways, Color.Red, 7,true);
            cp.viewPlot.DoPlotResultsURO(g, cp.theUros.uros);
            
            // In baseRep mode nothing is drawn over the meters.
            if (cp.paintSelection == CalcProj.panelPaint.fiber)
            {
                if (cp.finalFiberPaths != null)
                {
                    // After Calculate All has chosen one path per router, only those paths are
                    // drawn and no gateway is highlighted.
                    cp.viewPlot.DoPlotFiberPaths(g, cp.finalFiberPaths, cp.routerColors, 3);
                }
                else
                {
                    // Otherwise the candidate paths from the last gateway run are drawn. With no
                    // selection, getSelectedGateway returns its fallback point and that point is
                    // highlighted.
                    cp.viewPlot.DoPlotFiberPaths(g, cp.candidatefiberPaths, cp.routerColors, 3);
                    int GWSelect;
                    LatLongPt GWPt=getSelectedGateway(out GWSelect);
                    cp.viewPlot.DoPlotSelectedGateWay(g, GWPt, Color.MediumPurple, 11);
                }
            }
        }

        private void butSetupFiberAndGateways_Click(object sender, EventArgs e)
        {
            // cp.bnaStreets is the street data used both for generating gateways here and for
            // building the Reaching graph in RunGraph.
            cp.SetupBNA();
            // Gateways are generated from streets only when none exist, so gateways loaded from
            // file are kept.
            if (cp.gateways.uros.Count == 0)
                cp.gateways = meshPlotter.utility.CreateSomeGateways(cp.bnaStreets, cp.fagpo.estimatedGatewaysDesired, ref cp.NextUROID);
            // Gateways are appended to whatever the box already holds. butLoadUros_Click clears
            // the box before refilling it.
            foreach (uro gw in cp.gateways.uros)
                cbGateway.Items.Add(gw);

        }

        private void pan1_SizeChanged(object sender, EventArgs e)
        {
            pan1.Invalidate();
        }


        /// <summary>
        /// Returns only MeterAsTx meters. Candidates are the non-Actual ones and actuals are the
        /// Actual ones. Returns null when no meter list is loaded.
        /// </summary>
        internal List<uro> createRouterList(bool candidates, bool actuals)
        {
            // return router list
            if (cp.theUros == null)
            {
                return null;
            }
            if (cp.theUros.uros == null)
            {
                return null;
            }
            // With both flags true, every MeterAsTx meter is returned. With both false, the result
            // is an empty list rather than null.
            var uroList = new List<uro>();
            foreach (uro u in cp.theUros.uros)
            {
                if (u.UroType == UROType.MeterAsTx)
                {
                    if (u.Actual)
                    {
                        if (actuals != false)
                        {
                            uroList.Add(u);
                        }
                    }
                    else if (!u.Actual)
                    {
                        if (candidates)
                        {
                            uroList.Add(u);
                        }
                    }
                }

            }
            return uroList;
        }

        /// <summary>
        /// Requires cp.calcSetup to be non-null, because the paths found here are added to its
        /// CFib.
        /// </summary>
        private void RunGraph(LatLongPt GWSelect, int gatewayIndex)
        {
            // for single Gateway with index
            // update line route tables, and report

            List<uro> uroList = createRouterList(true,false);
            // Without a meter list, nothing is reported and candidatefiberPaths keeps its previous
            // value.
            if (uroList == null)
            {
                return;
            }
            // setup reach when we run the first one.
            if (cp.reach == null)
            {
                // Nothing in this form resets reach, so the projection stays centred on the first
                // gateway run and the street graph is not rebuilt for later gateways.
                cp.reach = new Reaching(cp.gcalcSettings);
                 cp.reach.ATMProjection = quickCalcHolder.getTransverseMercatorProjection(GWSelect.longitude, GWSelect.latitude);
                cp.reach.SetupBnaPoints(cp.bnaStreets);
                cp.reach.SetUpIndexToPointDictionary();
                cp.reach.MakeImplicitConnectionsForCloseEnoughPts(cp.fagpo.implicitConnectionDistanceKM);
                
                cp.reach.SetupArrays();
            }
            if (cp.routerColors == null)
            {
                cp.SetupRouterColors(10101, 99);  // 99 routers with this seed give unique colors
            }
            // The search queue is seeded from this gateway on every call, while the graph and its
            // arrays are shared across calls.
            cp.reach.FillInitialQueWithCloseEnoughPts(GWSelect);
            // Only candidate routers within maxGatewayToBaseKM of this gateway are searched.
            List<uro> routersNotDone = cp.reach.getCandidateRoutersCloseToGateway(GWSelect, uroList,cp.gcalcSettings.maxGatewayToBaseKM);

             // gatewayIndex is the gateway's UroID from getSelectedGateway, or -1 when nothing is
             // selected.
             cp.candidatefiberPaths = cp.reach.FindBestPaths(gatewayIndex, GWSelect,routersNotDone);
             
            // Paths accumulate in CFib across calls until Calculate All replaces calcSetup with a
            // new one.
            cp.calcSetup.CFib.AddFiberPaths(cp.candidatefiberPaths);
            rtb.AppendText(" report for gateway " + GWSelect.ToFixedString() + "\n");
            foreach (FiberPath fpath in cp.candidatefiberPaths)
            {
                // The palette entry is the router ID modulo the palette length. If the palette had
                // 99 entries, router 150 would use entry 51.
                Color fcolor = cp.routerColors[fpath.RouterID % cp.routerColors.Length];
                rtb.SelectionColor = fcolor;
                rtb.AppendText(fpath.ToString() + "\n");
            }

        }


        private void butCalcSelectedGW_Click(object sender, EventArgs e)
        {
            int gatewayIndex;
            LatLongPt GWSelect = getSelectedGateway(out gatewayIndex);
            
            // The status text only says whether the shared graph already exists; RunGraph builds
            // it if it does not.
            if (cp.reach == null)
            {
                rtb.Text = "reach not setup size";
            }
            else
            {
                rtb.Text = "reach setup size";
            }
            RunGraph(GWSelect, gatewayIndex);
            // Clearing the final paths makes the panel show this gateway's candidate paths
            // instead.
            cp.finalFiberPaths = null;
            pan1.Invalidate();
        }

        private void butCalcAll_Click(object sender, EventArgs e)
        {
            cp.SetupBNA();
            rtb.Clear();
            cp.paintSelection = CalcProj.panelPaint.fiber;  // force fiber paint
            // A fresh calcSetup gives an empty CFib, so it collects paths only from the gateways
            // run in this loop.
            cp.calcSetup = new calculationUrosAndGrid();
            int gwi;
            for (gwi = 0; gwi < cbGateway.Items.Count;gwi++ )
            {
                // Setting SelectedIndex raises SelectedIndexChanged when the index changes. That
                // handler also calls RunGraph and clears finalFiberPaths.
                cbGateway.SelectedIndex = gwi;
                int gatewayIndex;
                LatLongPt GWSelect = getSelectedGateway(out gatewayIndex);
                RunGraph(GWSelect, gatewayIndex);
            }

            // Assigning Text replaces the per-gateway reports written by RunGraph.
            rtb.Text = "BestFiber for candidate Routers \n";
            // Only candidate meters, the non-Actual MeterAsTx ones, are given a best path.
            List<uro> candidateRoutersList = createRouterList(true, false);
            if (candidateRoutersList == null)
            {
                return;
            }
            double CostSlop = 5.0;  // allow paths with cost bigger than best..this allows for better diversity
            cp.finalFiberPaths = new List<FiberPath>();
            foreach (uro u in candidateRoutersList)
            {
                int ii = u.UroID;
                // The lookup key is the meter's UroID, and the same value picks the report colour
                // below.
                FiberPath fabestfiber = cp.calcSetup.CFib.GetBestFiberPerBase(ii,CostSlop );
                // Null means no gateway produced a path to this router.
                if (fabestfiber == null)
                {
                    rtb.SelectionColor = Color.Black;
                    rtb.AppendText("ROID=" + ii + " has no gateway avaliable\n");
                }else  
                {
                    Color fcolor = cp.routerColors[ii % cp.routerColors.Length];
                    rtb.SelectionColor = fcolor;
                    rtb.AppendText("ROID=" + fabestfiber.RouterID + " has cost=" + fabestfiber.cost + "   " + fabestfiber.ToString() + "\n");
                    cp.finalFiberPaths.Add(fabestfiber);
                }
            }
            // Stores the chosen path per router back on CFib, alongside the copy kept for
            // painting.
            cp.calcSetup.CFib.BestPathPerRouter = cp.finalFiberPaths;
            pan1.Invalidate();
        }

        private void butSetFitnessCost_Click(object sender, EventArgs e)
        {

        }

        private void cbGateway_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs for user picks and also for the index changes that Calculate All makes while
            // looping.
            int GWSelect;
            LatLongPt GWPt = getSelectedGateway(out GWSelect);
            RunGraph(GWPt, GWSelect);
            cp.finalFiberPaths = null;
            pan1.Invalidate();
        }

        /// <summary>
        /// Returns the chosen gateway's position and its UroID in gwi. With no gateways or no
        /// selection, gwi stays -1 and a fixed fallback point is returned.
        /// </summary>
        private LatLongPt getSelectedGateway(out int gwi)
        {
            // gwi is set first so that every return path leaves it defined. Callers tell the
            // fallback case apart by -1, not by the returned point.
            gwi = -1;
            if ((cp.gateways == null) || (cp.gateways.uros.Count == 0))
            {
                return new LatLongPt(44, 123);
            }

            
            int index = cbGateway.SelectedIndex;
            if (index >= 0)
            {
                // Items are the uro objects added by the gateway handlers. Anything else in the
                // box falls through to the fallback point.
                var u = cbGateway.Items[index] as uro;
                if (u != null)
                {
                    gwi = u.UroID;
                    return new LatLongPt(u.latitude, u.longitude);
                }
            }
            return new LatLongPt(44, 123);

        }

        private void butBRMCalc_Click(object sender, EventArgs e)
        {
            // The report is cleared first, so after a refused run only the list of missing inputs
            // remains.
            rtb.Clear();
            // Every check runs before returning, so the report lists each missing input, not just
            // the first.
            bool goodgo = true;
            if (cp.calcSetup.BaseCandidates == null)
            {
                rtb.Text += "BaseCandidates not setup \n";
                goodgo = false;
            }
            if (cp.calcSetup.RepeaterCandidates == null)
            {
                rtb.Text += "repeaters not setup \n";
                goodgo = false;
            }
            if (cp.calcSetup.SampleMeters == null)
            {
                rtb.Text += "sample pts not setup \n";
                goodgo = false;
            }
            if (!goodgo)
            {
                return;
            }

            // RunGrid is built from cp and writes its report into rtb.
            var runG = new RunGrid(cp);
            runG.RunCalc(rtb);

            
        }
        /// <summary>
        /// Does nothing until uroConnections has been set. The hop depth limits how far meters are
        /// gathered from this router.
        /// </summary>
        private void DisplayCalStatsforRouterWithUROID(int uroID)
        {
            if (cp.uroConnections == null)
            {
               return;
            }
            List<int> uroIDsVisited;
            HashSet<int> uroIDsConnectedToBase;
            // getAllMetersPerBase gathers meter IDs from this router up to the combined hop depth.
            // The report shows the count and then each ID, for example "count=3 5 9 12".
            var returnedMetersPerBase = cp.uroConnections.getAllMetersPerBase(cp.depthAndRange.GetCombinedHopDepth(), uroID,out uroIDsVisited,out uroIDsConnectedToBase);
            string s = "\ncount=" + returnedMetersPerBase.Count;
            foreach (int ii in returnedMetersPerBase)
            {
                s += " " + ii;
            }
            rtb.AppendText(s);
            
        }

        private void butSetupBaseRepMeshing_Click(object sender, EventArgs e)
        {

            // The paint mode is switched before the checks, so it stays baseRep even when setup is
            // refused.
            cp.paintSelection = CalcProj.panelPaint.baseRep;
            if (cp.calcSetup == null)
            {
                MessageBox.Show(" configuration setup not ready");
                return;
            }
            if (cp.theUros == null)
            {
                MessageBox.Show("Uros not loaded");
                return;
            }
            var runG = new RunGrid(cp);
             // SetupGrid writes its progress into rtb.
             runG.SetupGrid(rtb);
            // Propagation can only be calculated after the sample grids are set up here.
            butBRMCalc.Enabled = true;
        }



        #region open , save, and configurations

        private void butSaveUros_Click(object sender, EventArgs e)
        {
            try
            {
                // A separate list is built for the file, so adding gateways to it does not change
                // cp.theUros.
                var ul = new UROList();
                // Gateways and meters go into one file. Loading splits them again by UroType.
                ul.uros.AddRange(cp.gateways.uros);
                ul.uros.AddRange(cp.theUros.uros);

                // Saving and loading use the same fixed file in the smart-grid data directory, so
                // each save overwrites the one before.
                string uroFilePath = DataPath.GetSmartGridDir() + "\\uroListDefault.xml";
                var writer = new StreamWriter(uroFilePath);
                var serializer = new XmlSerializer(typeof(UROList));
                serializer.Serialize(writer, ul);
                // Close flushes the serialized XML to disk and releases the file.
                writer.Close();

            }
            catch (Exception err)
            {
                MessageBox.Show("The following error was encountered while saving project:\n\n" + err.Message);
            }
            finally
            {
                // Runs even when saving failed, so the label shows the in-memory counts, not what
                // was written.
                if (cp.theUros != null && cp.gateways != null)
                    butLoadUros.Text = "uro # " + cp.theUros.uros.Count + " gw # " + cp.gateways.uros.Count;
            }
        }

        private void butLoadUros_Click(object sender, EventArgs e)
        {
            var inUL = new UROList();
            string uroFilePath = DataPath.GetSmartGridDir() + "\\uroListDefault.xml";
            // When the file is missing, cp is left unchanged and the message is shown on the
            // button.
            if (!File.Exists(uroFilePath))
            {
                butLoadUros.Text = "file not found.";
                return;
            }
            var reader = new StreamReader(uroFilePath);
            try
            {
                var deserializer = new XmlSerializer(typeof(UROList));
                // The file must hold a serialized UROList such as butSaveUros_Click writes.
                // Gateways and meters are then recovered by UroType.
                inUL = (UROList)deserializer.Deserialize(reader);
                // The second argument selects items of the type or items not of it. This splits
                // gateways from everything else.
                cp.gateways = inUL.GetAllOftype(UROType.GateWay, true);

                cp.theUros = inUL.GetAllOftype(UROType.GateWay, false);

            }
            catch (Exception)
            {
                // On a read failure the meter list is emptied, but gateways keep their previous
                // value.
                cp.theUros = new UROList();
            }
            finally
            {
                // The finally block refreshes the label, the button state and the gateway box even
                // after a failed read.
                reader.Close();
                butLoadUros.Text = "uro # " + cp.theUros.uros.Count + " gw #" + cp.gateways.uros.Count;
                // A loaded file with no meters leaves grid setup in whatever state it was before.
                if (cp.theUros.uros.Count > 0)
                    butSetupBaseRepMeshing.Enabled = true;
                // The box is cleared before refilling, so it lists exactly the current gateways.
                cbGateway.Items.Clear();
                foreach (uro gw in cp.gateways.uros)
                    cbGateway.Items.Add(gw);

            }

        }

        #endregion open save and configurations

        #region hit test form

        private void butClearCache_Click(object sender, EventArgs e)
        {
            // The cache files are removed first, then the in-memory cache is replaced, so neither
            // keeps stale path loss values.
            UROCaching.DeleteCacheFiles(cp.thePropModel);
            cp.theCache = new pathlossCache();
        }

        private void pan1_MouseClick(object sender, MouseEventArgs e)
        {
            if (cp.calcSetup == null)
            {
                return;
            }
            if (cp.calcSetup.BaseCandidates == null)
            {
                return;
            }
            // Panel pixels are mapped to a geographic point using the bounds set during the last
            // paint.
            LatLongPt pt = cp.viewPlot.getPtFromMouse(e.X, e.Y);
            // Linear nearest search over base candidates. On a tie the first one wins. With no
            // candidates the ID stays -1.
            double mindist = double.MaxValue;
            int bestuROID=-1;
            foreach (uro u in cp.calcSetup.BaseCandidates.uros)
            {
                // Distances are in kilometres and reported with three decimals, so 0.25 km prints
                // as 0.250.
                double d = u.getDistanceKM(pt);
                if (d < mindist)
                {
                    mindist = d;
                    bestuROID = u.UroID;
                }
            }
            rtb.AppendText("\n uro id selected=" + bestuROID + "dist(km)=" + mindist.ToString("f3"));
            // The hop report only appears once cp.uroConnections has been set.
            DisplayCalStatsforRouterWithUROID(bestuROID);
        }

        #endregion hit test form

        private void butSaveConfig_Click(object sender, EventArgs e)
        {
            // Save and Open use this same base name, so Open reads back what Save last wrote under
            // it.
            const string bname = "\\simple";  // generic base name
            cp.Save(bname);
        }

        private void butOpenConfig_Click(object sender, EventArgs e)
        {
            // The loaded project replaces cp entirely, but the current meter and gateway lists are
            // carried over onto it.
            var uroL = cp.theUros;
            var gateways = cp.gateways;
            const string  bname = "\\simple";  // generic base name
            CalcProj cpr;
            // Because cpr replaces cp, every field apart from the two lists restored below,
            // including reach, calcSetup, paths and colours, now comes from the loaded object.
            CalcProj.LoadACalcProj(out cpr, bname);

            cp = cpr;
            cp.theUros = uroL;
            cp.gateways = gateways;

            
        }

        private void butCalcdialog_Click(object sender, EventArgs e)
        {
            var psD = new CalculationSettings(cp);

            // ShowDialog is modal, so this form waits until the settings dialog closes.
            psD.ShowDialog();
        }

        private void butGridDlg_Click(object sender, EventArgs e)
        {
            // The grid dialog is given only cp.sampleGrids, not the rest of cp.
            var sGD=new SamplingGridSetup(cp.sampleGrids);
            sGD.ShowDialog();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            List<PtResult> ptResults;        
            // The raw point file is read again each time this dialog opens.
            cp.model_params.getRawPtsFromFileAsPtResults(out ptResults);
            // Only the raw point count is given to the dialog, which edits conversionSettings.
            SetupSimulation ss = new SetupSimulation(cp.conversionSettings, ptResults.Count);
            ss.ShowDialog();
        }

        /// <summary>
        /// Builds the controls. pan1 and rtb sit in the two halves of splitContainer1 and are
        /// anchored on all sides like it, so resizing the form resizes pan1 and raises
        /// pan1_SizeChanged. butSetupBaseRepMeshing and butBRMCalc start disabled, and the meter
        /// and grid setup handlers enable them in turn.
        /// </summary>
        private void InitializeComponent()
        {
            this.pan1 = new Panel();
            this.butManageTrafficNodes = new Button();
            this.butImportTrafficLoad = new Button();
            this.importBaseStations = new Button();
            this.butImportRepeaters = new Button();
            this.saveUros = new Button();
            this.cbConfig = new ComboBox();
            this.label1 = new Label();
            this.butCalcAll = new Button();
            this.gbDisplay = new GroupBox();
            this.gbCalculateFiber = new GroupBox();
            this.butSetupFiberAndGateways = new Button();
            this.butSetupNewModel = new Button();
            this.cbGateway = new ComboBox();
            this.gbTN = new GroupBox();
            this.gbTrafficload = new GroupBox();
            this.splitContainer1 = new SplitContainer();
            this.rtb = new RichTextBox();
            this.groupBox1 = new GroupBox();
            this.butGridDlg = new Button();
            this.butCalcdialog = new Button();
            this.butClearCache = new Button();
            this.butBRMCalc = new Button();
            this.butSetupBaseRepMeshing = new Button();
            this.butLoadUros = new Button();
            this.groupBox2 = new GroupBox();
            this.butOpenConfig = new Button();
            this.butSaveConfig = new Button();
            this.groupBox3 = new GroupBox();
            this.button1 = new Button();
            this.gbCalculateFiber.SuspendLayout();
            this.gbTN.SuspendLayout();
            this.gbTrafficload.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pan1
            // 
            this.pan1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pan1.Location = new Point(7, 9);
            this.pan1.Name = "pan1";
            this.pan1.Size = new Size(690, 1012);
            this.pan1.TabIndex = 0;
            this.pan1.SizeChanged += new EventHandler(this.pan1_SizeChanged);
            this.pan1.Paint += new PaintEventHandler(this.pan1_Paint);
            this.pan1.MouseClick += new MouseEventHandler(this.pan1_MouseClick);
            // 
            // butManageTrafficNodes
            // 
            this.butManageTrafficNodes.Location = new Point(7, 19);
            this.butManageTrafficNodes.Name = "butManageTrafficNodes";
            this.butManageTrafficNodes.Size = new Size(204, 23);
            this.butManageTrafficNodes.TabIndex = 4;
            this.butManageTrafficNodes.Text = "Manage Traffic Nodes";
            this.butManageTrafficNodes.UseVisualStyleBackColor = true;
            // 
            // butImportTrafficLoad
            // 
            this.butImportTrafficLoad.Location = new Point(33, 19);
            this.butImportTrafficLoad.Name = "butImportTrafficLoad";
            this.butImportTrafficLoad.Size = new Size(147, 23);
            this.butImportTrafficLoad.TabIndex = 2;
            this.butImportTrafficLoad.Text = "Import traffic Load points";
            this.butImportTrafficLoad.UseVisualStyleBackColor = true;
            // 
            // importBaseStations
            // 
            this.importBaseStations.Location = new Point(7, 48);
            this.importBaseStations.Name = "importBaseStations";
            this.importBaseStations.Size = new Size(118, 23);
            this.importBaseStations.TabIndex = 5;
            this.importBaseStations.Text = "Import BaseStations";
            this.importBaseStations.UseVisualStyleBackColor = true;
            // 
            // butImportRepeaters
            // 
            this.butImportRepeaters.Location = new Point(130, 48);
            this.butImportRepeaters.Name = "butImportRepeaters";
            this.butImportRepeaters.Size = new Size(118, 23);
            this.butImportRepeaters.TabIndex = 6;
            this.butImportRepeaters.Text = "Import Repeaters";
            this.butImportRepeaters.UseVisualStyleBackColor = true;
            // 
            // saveUros
            // 
            this.saveUros.Location = new Point(8, 59);
            this.saveUros.Name = "saveUros";
            this.saveUros.Size = new Size(195, 23);
            this.saveUros.TabIndex = 7;
            this.saveUros.Text = "Save uros";
            this.saveUros.UseVisualStyleBackColor = true;
            this.saveUros.Click += new EventHandler(this.butSaveUros_Click);
            // 
            // cbConfig
            // 
            this.cbConfig.FormattingEnabled = true;
            this.cbConfig.Location = new Point(12, 32);
            this.cbConfig.Name = "cbConfig";
            this.cbConfig.Size = new Size(191, 21);
            this.cbConfig.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(84, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(102, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "switch Configuration";
            // 
            // butCalcAll
            // 
            this.butCalcAll.Location = new Point(5, 51);
            this.butCalcAll.Name = "butCalcAll";
            this.butCalcAll.Size = new Size(226, 23);
            this.butCalcAll.TabIndex = 10;
            this.butCalcAll.Text = "Calculate All";
            this.butCalcAll.UseVisualStyleBackColor = true;
            this.butCalcAll.Click += new EventHandler(this.butCalcAll_Click);
            // 
            // gbDisplay
            // 
            this.gbDisplay.Location = new Point(15, 552);
            this.gbDisplay.Name = "gbDisplay";
            this.gbDisplay.Size = new Size(258, 33);
            this.gbDisplay.TabIndex = 11;
            this.gbDisplay.TabStop = false;
            this.gbDisplay.Text = "DisplayProperties";
            // 
            // gbCalculateFiber
            // 
            this.gbCalculateFiber.Controls.Add(this.button1);
            this.gbCalculateFiber.Controls.Add(this.butSetupFiberAndGateways);
            this.gbCalculateFiber.Controls.Add(this.butSetupNewModel);
            this.gbCalculateFiber.Location = new Point(14, 17);
            this.gbCalculateFiber.Name = "gbCalculateFiber";
            this.gbCalculateFiber.Size = new Size(254, 113);
            this.gbCalculateFiber.TabIndex = 12;
            this.gbCalculateFiber.TabStop = false;
            this.gbCalculateFiber.Text = "Setup nodes and fiber";
            // 
            // butSetupFiberAndGateways
            // 
            this.butSetupFiberAndGateways.Location = new Point(11, 19);
            this.butSetupFiberAndGateways.Name = "butSetupFiberAndGateways";
            this.butSetupFiberAndGateways.Size = new Size(226, 23);
            this.butSetupFiberAndGateways.TabIndex = 16;
            this.butSetupFiberAndGateways.Text = "Setup Fiber and Gateways From roads";
            this.butSetupFiberAndGateways.UseVisualStyleBackColor = true;
            this.butSetupFiberAndGateways.Click += new EventHandler(this.butSetupFiberAndGateways_Click);
            // 
            // butSetupNewModel
            // 
            this.butSetupNewModel.Location = new Point(11, 84);
            this.butSetupNewModel.Name = "butSetupNewModel";
            this.butSetupNewModel.Size = new Size(226, 23);
            this.butSetupNewModel.TabIndex = 15;
            this.butSetupNewModel.Text = "Setup (base & reps from meters file)";
            this.butSetupNewModel.UseVisualStyleBackColor = true;
            this.butSetupNewModel.Click += new EventHandler(this.butSetupNewModel_Click);
            // 
            // cbGateway
            // 
            this.cbGateway.FormattingEnabled = true;
            this.cbGateway.Location = new Point(7, 80);
            this.cbGateway.Name = "cbGateway";
            this.cbGateway.Size = new Size(226, 21);
            this.cbGateway.TabIndex = 16;
            this.cbGateway.SelectedIndexChanged += new EventHandler(this.cbGateway_SelectedIndexChanged);
            // 
            // gbTN
            // 
            this.gbTN.Controls.Add(this.butImportRepeaters);
            this.gbTN.Controls.Add(this.importBaseStations);
            this.gbTN.Controls.Add(this.butManageTrafficNodes);
            this.gbTN.Location = new Point(18, 409);
            this.gbTN.Name = "gbTN";
            this.gbTN.Size = new Size(254, 83);
            this.gbTN.TabIndex = 13;
            this.gbTN.TabStop = false;
            this.gbTN.Text = "Manage Traffic Nodes";
            // 
            // gbTrafficload
            // 
            this.gbTrafficload.Controls.Add(this.butImportTrafficLoad);
            this.gbTrafficload.Location = new Point(19, 496);
            this.gbTrafficload.Name = "gbTrafficload";
            this.gbTrafficload.Size = new Size(252, 47);
            this.gbTrafficload.TabIndex = 14;
            this.gbTrafficload.TabStop = false;
            this.gbTrafficload.Text = "Manage Traffic Load";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(280, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.pan1);
            this.splitContainer1.Panel2.Controls.Add(this.rtb);
            this.splitContainer1.Size = new Size(1076, 1027);
            this.splitContainer1.SplitterDistance = 697;
            this.splitContainer1.TabIndex = 17;
            // 
            // rtb
            // 
            this.rtb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtb.Location = new Point(3, 3);
            this.rtb.Name = "rtb";
            this.rtb.Size = new Size(369, 1021);
            this.rtb.TabIndex = 0;
            this.rtb.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.butGridDlg);
            this.groupBox1.Controls.Add(this.butCalcdialog);
            this.groupBox1.Controls.Add(this.butClearCache);
            this.groupBox1.Controls.Add(this.butBRMCalc);
            this.groupBox1.Controls.Add(this.butSetupBaseRepMeshing);
            this.groupBox1.Location = new Point(13, 590);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(232, 147);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Strudy Base-repeater Meshing";
            // 
            // butGridDlg
            // 
            this.butGridDlg.Location = new Point(115, 30);
            this.butGridDlg.Name = "butGridDlg";
            this.butGridDlg.Size = new Size(93, 23);
            this.butGridDlg.TabIndex = 4;
            this.butGridDlg.Text = " Sample grid ...";
            this.butGridDlg.UseVisualStyleBackColor = true;
            this.butGridDlg.Click += new EventHandler(this.butGridDlg_Click);
            // 
            // butCalcdialog
            // 
            this.butCalcdialog.Location = new Point(16, 30);
            this.butCalcdialog.Name = "butCalcdialog";
            this.butCalcdialog.Size = new Size(93, 23);
            this.butCalcdialog.TabIndex = 3;
            this.butCalcdialog.Text = "edit Calc dialog";
            this.butCalcdialog.UseVisualStyleBackColor = true;
            this.butCalcdialog.Click += new EventHandler(this.butCalcdialog_Click);
            // 
            // butClearCache
            // 
            this.butClearCache.Location = new Point(14, 118);
            this.butClearCache.Name = "butClearCache";
            this.butClearCache.Size = new Size(202, 23);
            this.butClearCache.TabIndex = 2;
            this.butClearCache.Text = "clear Cache";
            this.butClearCache.UseVisualStyleBackColor = true;
            this.butClearCache.Click += new EventHandler(this.butClearCache_Click);
            // 
            // butBRMCalc
            // 
            this.butBRMCalc.Enabled = false;
            this.butBRMCalc.Location = new Point(14, 89);
            this.butBRMCalc.Name = "butBRMCalc";
            this.butBRMCalc.Size = new Size(204, 23);
            this.butBRMCalc.TabIndex = 1;
            this.butBRMCalc.Text = "calculate propagations";
            this.butBRMCalc.UseVisualStyleBackColor = true;
            this.butBRMCalc.Click += new EventHandler(this.butBRMCalc_Click);
            // 
            // butSetupBaseRepMeshing
            // 
            this.butSetupBaseRepMeshing.Enabled = false;
            this.butSetupBaseRepMeshing.Location = new Point(12, 60);
            this.butSetupBaseRepMeshing.Name = "butSetupBaseRepMeshing";
            this.butSetupBaseRepMeshing.Size = new Size(204, 23);
            this.butSetupBaseRepMeshing.TabIndex = 0;
            this.butSetupBaseRepMeshing.Text = "setup sample grids";
            this.butSetupBaseRepMeshing.UseVisualStyleBackColor = true;
            this.butSetupBaseRepMeshing.Click += new EventHandler(this.butSetupBaseRepMeshing_Click);
            // 
            // butLoadUros
            // 
            this.butLoadUros.Location = new Point(6, 88);
            this.butLoadUros.Name = "butLoadUros";
            this.butLoadUros.Size = new Size(195, 23);
            this.butLoadUros.TabIndex = 19;
            this.butLoadUros.Text = "Load uros";
            this.butLoadUros.UseVisualStyleBackColor = true;
            this.butLoadUros.Click += new EventHandler(this.butLoadUros_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.butOpenConfig);
            this.groupBox2.Controls.Add(this.butSaveConfig);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.butLoadUros);
            this.groupBox2.Controls.Add(this.cbConfig);
            this.groupBox2.Controls.Add(this.saveUros);
            this.groupBox2.Location = new Point(13, 136);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(242, 158);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Open and Save";
            // 
            // butOpenConfig
            // 
            this.butOpenConfig.Location = new Point(111, 128);
            this.butOpenConfig.Name = "butOpenConfig";
            this.butOpenConfig.Size = new Size(75, 23);
            this.butOpenConfig.TabIndex = 21;
            this.butOpenConfig.Text = "Open config";
            this.butOpenConfig.UseVisualStyleBackColor = true;
            this.butOpenConfig.Click += new EventHandler(this.butOpenConfig_Click);
            // 
            // butSaveConfig
            // 
            this.butSaveConfig.Location = new Point(14, 127);
            this.butSaveConfig.Name = "butSaveConfig";
            this.butSaveConfig.Size = new Size(80, 24);
            this.butSaveConfig.TabIndex = 20;
            this.butSaveConfig.Text = "Save Config";
            this.butSaveConfig.UseVisualStyleBackColor = true;
            this.butSaveConfig.Click += new EventHandler(this.butSaveConfig_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbGateway);
            this.groupBox3.Controls.Add(this.butCalcAll);
            this.groupBox3.Location = new Point(14, 294);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(240, 112);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "groupBox3";
            // 
            // button1
            // 
            this.button1.Location = new Point(11, 55);
            this.button1.Name = "button1";
            this.button1.Size = new Size(118, 23);
            this.button1.TabIndex = 17;
            this.button1.Text = "Simulation size setup";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // SOLNEVANForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1378, 1059);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.gbTrafficload);
            this.Controls.Add(this.gbTN);
            this.Controls.Add(this.gbCalculateFiber);
            this.Controls.Add(this.gbDisplay);
            this.Name = "SOLNEVANForm";
            this.Text = "SOLNEVANForm";
            this.Load += new EventHandler(this.SOLNEVANForm_Load);
            this.gbCalculateFiber.ResumeLayout(false);
            this.gbTN.ResumeLayout(false);
            this.gbTrafficload.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }

}
