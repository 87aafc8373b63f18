/*
 * Runs and displays mesh coverage studies router by router, then merges the per-router result
 * files into the model-wide files. Each study is built as a RouterStudy around a quickCalcHolder
 * and run through runTPLoop, which calls back into LoopFin or LoopFinRedundant. Those callbacks
 * store each router's quickSectorReport in DictQSectorReports, refresh the list box and can chain
 * the next step, such as the isolated-point pass, the sync, or another leveling round. In every
 * combo, list and txPoints index, 0 is the "all" entry and routers run from 1 to Count-1. Calls
 * from background threads reach the controls through the delegate fields, which Viewer_Load
 * assigns, so Load must run before any study.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using ALLATIA.Util.Help;

namespace AMeshModel
{
    public partial class Viewer : Form
    {
        /// <summary>
        /// Static, so all Viewer instances share it. The constructor resets it, and
        /// RemoveDeleteIndices empties it once a sync with rundelete has removed those meter
        /// indices.
        /// </summary>
        internal static List<int> meterIndicesToDelete = new List<int>();
        /// <summary>
        /// Counts how often attemptLeveling saw the task owner cancelled. LevelGuts resets it to
        /// zero, and levelInner stops once it is above 3.
        /// </summary>
        private static int CANCEL_COUNT = 0;
        public meshPlotter.meshViewPlot viewPlot = new meshPlotter.meshViewPlot();
        /// <summary>
        /// Set by SetViewBounds. RunRouterView then uses it to pick out the repeaters near the
        /// router and to size the router dialog.
        /// </summary>
        LatLngBounds theCurrentPlottingBounds = new LatLngBounds();
        public ModelParameters model;
        /// <summary>
        /// The constructor replaces this default instance with model.scaleableMeshControl, and
        /// butQC_Click swaps in the one the setup dialog returns.
        /// </summary>
        LargeScaleMeshControls scaleableMeshControl = new LargeScaleMeshControls();
        public List<LatLongLabelPt> txPoints;
        public bool colorByHop;
        public bool showLinks;
        public bool showOverLoaded;
        /// <summary>
        /// Set true in the constructor. Viewer_Load only fills the combo box and list box with
        /// routers while it is true.
        /// </summary>
        bool enableTx_selection;
        /// <summary>
        /// Set when a multi-router loop starts. RunCompleted clears it and uses it to decide
        /// whether to restore preLoopSelection. While it or inSecondPass is set, changing the
        /// selection does not start a calculation.
        /// </summary>
        bool inFirstPass;
        bool inSecondPass;
        /// <summary>
        /// One bounds entry per router index, filled from QCalcHolder.GetBounds whenever the "all"
        /// entry is selected. Viewer_Load selects index 0, which fills it before SetViewBounds or
        /// SetupSingleRouterStudy index into it.
        /// </summary>
        internal LatLngBounds[] allBounds;
        /// <summary>
        /// Exposed as a property so the static LoopFin callback can read it through the Viewer it
        /// is handed.
        /// </summary>
        internal bool InLevelingCalculation
        {
            get
            {return inLevelingCalculation;}
            set
            {inLevelingCalculation = value;}
        }
        /// <summary>
        /// The holder the view draws from and most single-router actions run on.
        /// SetupQuickCalcHolder replaces it with a new instance, so anything set on the old one
        /// (repeater sets, detached points) is no longer reachable through this field afterwards.
        /// </summary>
        internal quickCalcHolder QCalcHolder;
        List<PtResult> allPoints = new List<PtResult>();
        public bool SolveWithRepeaters;
        public bool SolveWithIsolated;
        public bool drawEachCalc;
        public bool drawNext;
        internal bool showReporting;
        /// <summary>
        /// 0 means "all routers"; values above 0 are router indices into txPoints. Paint and the
        /// single-router actions check for &gt; 0.
        /// </summary>
        public int theSelectedItem = -1;
        bool inLevelingCalculation;
        /// <summary>
        /// Leveling rounds still allowed. butLeveling_Click loads it from LevelingSteps, and
        /// LoopFin decrements it after each leveling rerun.
        /// </summary>
        internal int LevelCounter;
        /// <summary>
        /// Total meters above the maximum loading, summed over routers by butRepoSum_Click. LoopFin
        /// compares the value before and after a leveling rerun to decide whether to go on.
        /// </summary>
        internal double LastReportedOverloadCount
        {
            get { return lastReportedOverloadCount; }
            set { lastReportedOverloadCount = value; }
        }
        double lastReportedOverloadCount;
        /// <summary>
        /// Router index to its latest quickSectorReport. updateTotalAssignment compares its Count
        /// with the router count to tell whether every router has reported.
        /// </summary>
        Dictionary<int, quickSectorReport> DictQSectorReports = new Dictionary<int, quickSectorReport>();
        private UpdateControlTextDelegate _UpdateControlTextDelegate;
        private SelectIndexDelegate _SelectIndexDelegate;
        private GetIndexDelegate _GetIndexDelegate;
        private SetLBItemDelegate _SetLBItemDelegate;
        private SetupPaintDelegate _SetupPaintDelegate;
        /// <summary>
        /// The combo selection to return to after a loop (0 means "all"). LevelGuts uses this
        /// field, not its parameter, to choose between leveling one router and leveling all of
        /// them.
        /// </summary>
        private int preLoopSelection = 0;
        /// <summary>
        /// Chains the steps of "Run All". 1 means that after the initial pass, the isolated-point
        /// pass must start and the value becomes 2. 2 means that when that pass ends, the sync runs
        /// and the value goes back to 0. 0 means nothing is chained.
        /// </summary>
        private int loopFinClosureCount = 0;

        /// <summary>
        /// Set by EnableControls(false) and cleared by EnableControls(true). While it is set,
        /// painting is skipped and the form refuses to close.
        /// </summary>
        internal bool RunIsHappening;
        /// <summary>
        /// Fetched from the model the first time panel1 is painted and kept for later paints.
        /// </summary>
        private StyleInfoPair drawStyle;
        /// <summary>
        /// Created by PreLevel. attemptLeveling reports progress and checks for cancel through it,
        /// so PreLevel must run before LevelGuts.
        /// </summary>
        private TaskOwner viewTaskOwner;

        public Viewer(ModelParameters _model)
        {
            // InitializeComponent later sets Text to the designer title, so this caption does not
            // last.
            Text = "Viewer: selected " + 0;
            theSelectedItem = 0;
            preLoopSelection = 0;  //Always start clipped to a single tx
            model = _model;
            // The RUN propagation selection state stays set during the setup below and is ended at
            // the end of the constructor.
            model.SetPropSelectionState(MeshParams.propagationChoice.RUN);
            scaleableMeshControl = model.scaleableMeshControl;
            // Must come before SetupQuickCalcHolder and the Load handler, because it creates
            // theProgress and every control the rest of the form uses.
            InitializeComponent();
            enableTx_selection = true;
            SetupQuickCalcHolder(theProgress);
            model.CreateSortFileDictionaries();
            model.InitTxDataList(true);
            txPoints = model.GetTransmittersAsLatLongLabelPts();
            // Entry 0 of theTxDataList is not a router, so 5 entries mean 4 routers. If the path
            // manager holds a different number of cache dictionaries, say 3, the live cache is
            // dropped and reread from the saved files.
            int txCount = model.theTxDataList.Count -1;
            int numberOfDictionaries = model.pathManager.getCacheDictCount();
            if(numberOfDictionaries != txCount)
            {
                model.KillLiveCache();
                model.pathManager.RereadSavedCacheIntoMemory();
            }
            meterIndicesToDelete = new List<int>(); 
            model.EndPropSelectionState(MeshParams.propagationChoice.RUN);
        }
        /// <summary>
        /// Builds a new holder on this form's own model object (not a clone) and makes it the
        /// current QCalcHolder. Whatever the previous holder held is not carried over.
        /// </summary>
        internal void SetupQuickCalcHolder(TaskProgress theProgress) 
        {
            QCalcHolder = new quickCalcHolder(model, false);
        }
        /// <summary>
        /// With true, the holder gets the model returned by model.CloneModelParameters(). With
        /// false, it works on this form's model object itself. SetupSingleRouterStudy asks for the
        /// clone only for studies with a nonzero seed shift.
        /// </summary>
        internal quickCalcHolder getAQuickCalcHolder(bool needtoCloneModel)
        {
            if (needtoCloneModel)
            {
                var clonedModel = model.CloneModelParameters();
                var holder = new quickCalcHolder(clonedModel, false);
                return holder;
            }
            var quickCalcHolderA = new quickCalcHolder(model, false);
            return quickCalcHolderA;
        }
        internal int getItemsCount()
        {
            return cb_tx_view.Items.Count;
        }
        /// <summary>
        /// Widens one axis of the lat/long box so that it has the same aspect ratio as panel1 once
        /// longitude is scaled by cos(latitude). For example, a 1000x500 panel at latitude 60 (cos
        /// 0.5) with a 2-degree longitude span needs 500*2*0.5/1000 = 0.5 degrees of latitude. If
        /// the box already spans 1 degree of latitude, the longitude is widened instead, to
        /// 1000*1/(500*0.5) = 4 degrees, centred on the average longitude.
        /// </summary>
        private LatLngBounds RescaleDisplayBounds(LatLngBounds inbounds)
        {
            var rec = panel1.ClientRectangle;
            var longAvg = inbounds.getAverageLongitude();
            var latAvg = inbounds.getAverageLatitude();
            double inLongWide = inbounds.LngWide();
            double rectangleOfSameAspectInLat = (rec.Height * inLongWide * Math.Cos(latAvg * (Math.PI / 180))) / rec.Width;
            // The value from LatHi() is used as the latitude extent of the box and compared with
            // the latitude span the panel's aspect ratio needs.
            double inLatWid = inbounds.LatHi();
            if (rectangleOfSameAspectInLat > inLatWid)
            { return new LatLngBounds(latAvg - rectangleOfSameAspectInLat / 2, latAvg + rectangleOfSameAspectInLat / 2, inbounds.lngMin, inbounds.lngMax); }
            else if (rectangleOfSameAspectInLat < inLatWid)
            {
                var latConvF = (double)rec.Width * inLatWid / (rec.Height * Math.Cos(latAvg * (Math.PI / 180)));
                return new LatLngBounds(inbounds.latMin, inbounds.latMax, longAvg - latConvF / 2, longAvg + latConvF / 2);
            }
            else
                return inbounds;
        } 
        /// <summary>
        /// Index 0 shows the union of every router's bounds, starting at 1 so entry 0 is never
        /// used. Any other index shows that router alone. The box is grown by 12%, fitted to the
        /// panel's aspect ratio and handed to viewPlot.
        /// </summary>
        internal void SetViewBounds(int selItem)
        {
            if (selItem == 0)
            {
                theCurrentPlottingBounds = new LatLngBounds();
                for (int i = 1; i < allBounds.Length; i++)
                    theCurrentPlottingBounds.UnionWith(allBounds[i]);
            }
            else
            {
                theCurrentPlottingBounds = allBounds[selItem];
            }
            var innerbounds = theCurrentPlottingBounds.ExpandBoundsByFraction(.12);
            var otherbounds = RescaleDisplayBounds(innerbounds);
            viewPlot.SetBounds(otherbounds);

        }
        /// <summary>
        /// Shows either the machine's processor count or the configured thread count, depending on
        /// AdvancedMesh.useProcessorCount, followed by "by" and the CPU thread count from the
        /// scalable mesh controls.
        /// </summary>
        private void setupProcLabel()
        {
            var threadCount = scaleableMeshControl.CPUThreadCount;
            var threads = ("Threads: " + ((AdvancedMesh.useProcessorCount
                ? Environment.ProcessorCount.ToString() : AdvancedMesh.numberOfThreads.ToString())));
            label_Processors.Text = threads + " by " + threadCount;
        }
        /// <summary>
        /// Copies the saved display flags into the check boxes, fills the combo box and list box
        /// with "all" plus one entry per router, then selects index 0. That selection runs
        /// cb_tx_view_SelectedIndexChanged, which loads all results and fills allBounds.
        /// </summary>
        private void Viewer_Load(object sender, EventArgs e)
        {
            setupProcLabel();
            butRerun.Enabled = false;
            lb_sector.Items.Clear();
            cx_color_by_hop.Checked = scaleableMeshControl.Color_by_hop;
            cx_show_links.Checked = scaleableMeshControl.Show_links;
            cx_showZero.Checked = scaleableMeshControl.ShowZero;
            cx_showOverload.Checked = scaleableMeshControl.ShowOverload;

            if (enableTx_selection)
            {
                cb_tx_view.Items.Add("all");
                lb_sector.Items.Add("All " + (txPoints.Count - 1).ToString() + " routers");
                for (var i = 1; i < txPoints.Count; i++)
                {
                    cb_tx_view.Items.Add(txPoints[i].Label);
                    lb_sector.Items.Add(txPoints[i].Label);
                }
            }
            // Runs on the UI thread, so SetupPaint calls SetupPaintDel directly and does not need
            // _SetupPaintDelegate, which is only assigned further down.
            SetupPaint();
            panel1.Invalidate();
            cb_tx_view.SelectedIndex = 0;
            cb_tx_view.Focus();
            // Save and Close is enabled only when every router already has its output result file
            // on disk.
            EnableSave(ReadyToGather());

            // These delegates carry cross-thread control updates. Study callbacks that call
            // SetSectorListboxItem, SetListBoxItem or the Invoke-based updates depend on their
            // being assigned here.
            _SelectIndexDelegate = SelectIndexCB;
            _GetIndexDelegate = GetIndexCBDelg;
            _UpdateControlTextDelegate = UpdateControlText;
            _SetLBItemDelegate = SetLBItemDelg;
            _SetupPaintDelegate = SetupPaintDel;
            // Called with null arguments only to make the diagnostics pane's collapsed state match
            // the check box at start-up.
            _ckDiagnostics_CheckedChanged(null, null);

            SetupPropagtionDisplayLabel();
            // Gives the model's task owner this form's progress control, so tasks the model starts
            // report into it.
            model.taskOwner.progressControl = theProgress;

        }
        /// <summary>
        /// Copies the check box state and the selection into the paint fields, marshalling to the
        /// UI thread first when called from a worker.
        /// </summary>
        private void SetupPaint()
        {
            if (InvokeRequired)
            {
                Invoke(_SetupPaintDelegate);
                return;
            }
            SetupPaintDel();
        }
        /// <summary>
        /// Paints in layers: a white background, then meters coloured by hop count or by router,
        /// all router points, the selected router highlighted, and finally link edges. Each stage
        /// returns early when its data is missing. Any exception thrown while drawing is caught and
        /// ignored, which leaves whatever was already drawn.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Painting is skipped while a run is active, because the holder's results may be
            // changing under it.
            if (RunIsHappening)
                return;
            if (drawStyle == null)
                drawStyle = model.getStyleInfoPair();
            try
            {
                var ra1 = new Random(3);
                var ra2 = new Random(314159);
                var rec = panel1.ClientRectangle;
                viewPlot.WhiteOut(e, rec);
                var g = e.Graphics;

                // One colour per txPoints entry. Seed 3 makes the same sequence on every paint, so
                // a router keeps its colour between repaints.
                var colors = new Color[txPoints.Count];
                for (var i = 0; i < colors.Length; i++)
                    colors[i] = Color.FromArgb(ra1.Next(255), ra1.Next(255), ra1.Next(255));
                // With no holder, only the white background is shown.
                if (QCalcHolder == null)
                    return;
                if (QCalcHolder.results == null)
                {
                    g.DrawString("No results to draw.",
                        new Font("Arial", 11),
                        Brushes.BlanchedAlmond, 22, 22);
                    return;
                }
                if (colorByHop)
                {
                    viewPlot.ViewPlotResultbyHopcount(g,
                            drawStyle, QCalcHolder.results, 5);
                }
                else
                {

                    viewPlot.ViewPlotResultbyTxAssignment(g,
                            drawStyle, QCalcHolder.results, 3);
                }

                viewPlot.ViewPlotTX(g, txPoints, model, 4, colors);
                // The sky-blue highlight is drawn only for a specific router, never for the "all"
                // entry.
                if (theSelectedItem > 0)
                    viewPlot.ViewPlotSingleTX(g, txPoints[theSelectedItem], model, 6, System.Drawing.Color.SkyBlue);
                if (QCalcHolder.pureMeterQCalc == null)
                    return;
                if (QCalcHolder.pureMeterQCalc.underEdges == null)
                    return;

                // The overload view draws nothing unless a single router is selected.
                if (showOverLoaded)
                {
                    var penwidth = 1;
                    if (theSelectedItem > 0)
                    {
                        viewPlot.ViewPlotEdgesByCapacity(g,
                                 QCalcHolder.results, 
                                model, penwidth, QCalcHolder.pureMeterQCalc.overEdges, QCalcHolder.pureMeterQCalc.underEdges);
                        viewPlot.ViewPlotResultbyOverload(g, 
                                QCalcHolder.results, 
                                model, 6, QCalcHolder.pureMeterQCalc.overDone, 1);
                               
                    }
                }
                else
                {
                    // A new list is built from underEdges before overEdges is added, so the
                    // holder's underEdges list itself is not extended.
                    var justUnder = new List<Edgez>(QCalcHolder.pureMeterQCalc.underEdges);
                    justUnder.AddRange(QCalcHolder.pureMeterQCalc.overEdges);
                    // Links are drawn only for a selected router, with "Show links" on, and only
                    // when there is at least one edge.
                    if (theSelectedItem > 0 && showLinks && justUnder.Count > 0)
                    {
                        var penwidth = 1;
                        var dittowidth = 1;
                        viewPlot.ViewPlotEdgesByTx(g, drawStyle, QCalcHolder.results, 
                                penwidth, justUnder, dittowidth);
                        // With ShowZero on, it also draws the links from the router itself to its
                        // directly connected points.
                        if(scaleableMeshControl.ShowZero)
                        {
                            var theZpt = txPoints[theSelectedItem];
                            viewPlot.ViewZeroPlotEdgesByTx(g, drawStyle, theZpt, QCalcHolder.results, penwidth,QCalcHolder.pureMeterQCalc.directlyConnectedPoints, dittowidth);
                        }
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// SetupPaint reads the new check box state into colorByHop; Invalidate then repaints with
        /// it.
        /// </summary>
        private void cb_color_by_hop_CheckedChanged(object sender, EventArgs e)
        {
            SetupPaint();
            panel1.Invalidate();
        }
        private void cx_show_links_CheckedChanged(object sender, EventArgs e)
        {
            SetupPaint();
            panel1.Invalidate();
        }
        /// <summary>
        /// The panel size changed, so its aspect ratio changed. Repainting makes the plot use the
        /// new client rectangle.
        /// </summary>
        private void panel1_ClientSizeChanged_1(object sender, EventArgs e)
        {
            SetupPaint();
            panel1.Invalidate();
        }
        /// <summary>
        /// Skipped while a first or second pass is running. Otherwise it reloads the selected
        /// router's saved meter results and recalculates that router. drawNext forces a repaint
        /// once and is cleared afterwards.
        /// </summary>
        private void KickoffTxSelectionChanged(object sender, EventArgs e)
        {
            if (!inFirstPass && !inSecondPass)
            {
                QCalcHolder.readResultsFromSelectedMetersFile(theSelectedItem);
                bool wasCancel;
                RunSelected(theSelectedItem, (drawEachCalc || drawNext), out wasCancel);
            }
            drawNext = false;
        }
        private void cb_tx_view_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means the selection was cleared, which has no router to show.
            if (cb_tx_view.SelectedIndex < 0)
                return;
            theSelectedItem = cb_tx_view.SelectedIndex;
            // Keeps the list box in step with the combo box. The list box handler sets the combo
            // box back to the same index, which is not a change, so the two handlers do not keep
            // calling each other.
            lb_sector.SelectedIndex = theSelectedItem;
            // These actions need a single router, so they are disabled while "all" is selected.
            butRunSpread.Enabled = (theSelectedItem > 0);
            butAddBaseReps.Enabled = (theSelectedItem > 0);
            butAddBridgeReps.Enabled = (theSelectedItem > 0);
            butFastCap.Enabled = (theSelectedItem > 0);
            // Selecting "all" shows every router's results and recomputes allBounds from the
            // holder before the bounds are applied.
            if(theSelectedItem == 0)
            {
                QCalcHolder.SetResultsToAll();
                allBounds = QCalcHolder.GetBounds();
                SetViewBounds(0);
                SetupPaint();
                panel1.Invalidate();
                return;
            }
            if (theSelectedItem > 0)
            {
                // For a single router, the calculation runs on selection only when "Display each
                // calculation" is checked. Otherwise the selection just changes.
                if (!cx_showEachCalc.Checked)
                    return;
                if (!inFirstPass && !inSecondPass)
                {
                    // A fresh holder is used for the run, and RunCompleted then re-enables the
                    // controls and updates the totals line.
                    SetupQuickCalcHolder(theProgress);
                    KickoffTxSelectionChanged(sender, e);
                    RunCompleted();
                }
                else
                {
                    drawNext = false;
                }
            }
        }
        private void RefreshViewForAllPoints()
        {
            QCalcHolder.SetResultsToAll();
            SetViewBounds(theSelectedItem);
            SetupPaint();
            panel1.Invalidate();
        }

        /// <summary>
        /// Forwards the list box selection to the combo box, whose handler does the actual work. -1
        /// (nothing selected) is ignored.
        /// </summary>
        private void lb_sector_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = lb_sector.SelectedIndex;
            if (index >= 0)
                cb_tx_view.SelectedIndex = index;
        }

        private void lb_sector_DoubleClick(object sender, EventArgs e)
        {
            int index = lb_sector.SelectedIndex;
            // Index 0 is the "all" row and has no router dialog, so only router rows open it.
            if (index > 0)
            {
                cb_tx_view.SelectedIndex = index;
                RunRouterView();

            }
        }
        /// <summary>
        /// Out-of-range rows are ignored. The update always goes through Invoke, which also works
        /// from the UI thread, and it needs _SetLBItemDelegate from Viewer_Load.
        /// </summary>
        private void SetSectorListboxItem(int i, string s)
        {
            if (i >= 0 && i < lb_sector.Items.Count)
                lb_sector.Invoke(_SetLBItemDelegate, lb_sector, i, s);
            return;
        }
        /// <summary>
        /// Recalculates one router on a fresh holder without isolated points. If the study was
        /// cancelled, it returns 911 before writing any cache, report or file. Otherwise it writes
        /// the router's cache files, updates its list row and the text pane, stores its report,
        /// repaints if asked, and promotes the router's .tmp result file. It then returns 0.
        /// </summary>
        internal int RunSelected(int item, bool doPaint, out bool wasCancel)
        {
            SetupQuickCalcHolder(theProgress);
            wasCancel = false;
            QCalcHolder.summaryText = "";
            var returnValue = 0;
            SetViewBounds(item);
            wasCancel = QCalcHolder.RunIndividualStudy(item, false, theProgress);
            if (wasCancel)
                return 911;
            model.pathManager.WriteSingleCacheFiles(item);
            SetSectorListboxItem(item,
                QCalcHolder.pureMeterQCalc.QSectorReport.getSummary(false));
            rtb_top.Invoke(_UpdateControlTextDelegate,
                rtb_top,QCalcHolder.pureMeterQCalc.QSectorReport.ToString(), false);
            DictQSectorReports[item] = QCalcHolder.pureMeterQCalc.QSectorReport;
            if (doPaint)
            {
                SetupPaint();
                panel1.Invalidate();
            }
            MoveTempFileBackForIndex(item);
            return returnValue;
        }
        /// <summary>
        /// Turns one CSV report line into a point whose Label is the rebuilt line and whose
        /// latitude holds the second field. Lines with fewer than two fields or a non-numeric
        /// second field, such as a header, return null. For example, "12,45.5,a,b,c,d,x" with txCol
        /// 6 becomes "12,45.5,a,b,c,d,&lt;txid&gt;". A line with no column txCol is kept as it is.
        /// </summary>
        internal static LatLongLabelPt ReadReportPt(string line, string txid, int txCol)
        {
            var newline = new LatLongLabelPt();
            string[] words = line.Split(',');
            if (words.Length > 1)
            {
                if (!Double.TryParse(words[1], out newline.latitude))
                    return null;
            }
            else
            {
                return null;
            }
            if (words.Length > txCol)
            {
                words[txCol] = txid;
            }
            newline.Label = words[0];
            // Joins the fields back with commas, so only the txCol field changes from the input
            // line.
            for (var j = 1; j < words.Length; j++)
                newline.Label += ("," + words[j]);
            return newline;
        }
        /// <summary>
        /// Returns the name of the folder two levels above the file. For "C:\proj\R1\links\a.txt",
        /// the directory is "C:\proj\R1\links", the parts are C:, proj, R1 and links, and the
        /// result is "R1". gatherAll's merges use that name as the router label.
        /// </summary>
        private static string getTxNamefromDir(string theDir)
        {
            theDir = Path.GetDirectoryName(theDir);
            // Mono's GetDirectoryName gives '/' separators; splitting on both is the same on .NET.
            var parts = theDir.Split('\\', '/');
            // With only one part there is no folder two levels up, so the method returns "bad".
            int lastA = parts.Length - 2;
            if (lastA < 0)
                return "bad"; //shouldnt happen
            return parts[parts.Length - 2];
        }
        /// <summary>
        /// Reads every same-named link file from the routers in parallel and writes one file of
        /// that name into targetDir. Each line gets the router name, padded to 8 characters, in
        /// column 6, and the lines are sorted by the numeric value of their second field.
        /// </summary>
        internal static void MergeLinkFilesAndWrite(string targetDir, List<string> thereportfiles)
        {
            var options = new ParallelOptions();
            options.MaxDegreeOfParallelism = Environment.ProcessorCount;
            // An empty list returns before thereportfiles[0] is read. gatherAll relies on this,
            // because its first merge call always receives an empty list.
            if (thereportfiles.Count == 0)
                return;
            // Lines are added from several threads at once, so a ConcurrentBag collects them. It
            // keeps no order, which is why the lines are sorted afterwards. Lines with equal
            // latitude may come out in a different order from run to run.
            var theLatLongPts = new ConcurrentBag<LatLongLabelPt>();
            Parallel.For(0, thereportfiles.Count, options, (ifi) =>
            {
                var thefile = thereportfiles[ifi];
                var theTxLabel = getTxNamefromDir(thefile).PadRight(8); ;
                var lines = File.ReadAllLines(thefile);
                foreach (string line in lines)
                {
                    var newline = ReadReportPt(line, theTxLabel, 6);
                    if (newline == null)
                        continue;
                    theLatLongPts.Add(newline);
                }
            });
            var mergedLines = new List<string>();
            foreach (var rip in theLatLongPts.OrderBy(x => x.latitude))
            {
                mergedLines.Add(rip.Label);
            }
            {
                var mfile = targetDir + "\\" + Path.GetFileName(thereportfiles[0]);
                File.WriteAllLines(mfile, mergedLines.ToArray());
            }
        }
        /// <summary>
        /// ext is a search pattern such as "*.txt". The first file that fails to delete shows a
        /// message, and the files after it are left in place.
        /// </summary>
        internal static void DeleteAllFilesInDirWithExtenstion(string dir, string ext)
        {
            try
            {
                string[] theFilesFound = Directory.GetFiles(dir, ext);
                foreach (string thefilefound in theFilesFound)
                    File.Delete(thefilefound);
            }

            catch (Exception e)
            {
                MessageBox.Show("Failed to delete in gather operation:\n" + e.Message + "\n"
                    + e.InnerException);
            }
        }
        /// <summary>
        /// Same merge as MergeLinkFilesAndWrite, except that the router name goes into column 4 of
        /// each node line.
        /// </summary>
        internal static void MergeNodeFilesAndWrite(string targetDir, List<string> thereportfiles)
        {
            var options = new ParallelOptions();
            options.MaxDegreeOfParallelism = Environment.ProcessorCount;
            if (thereportfiles.Count == 0)
                return;
            var theLatLongPts = new ConcurrentBag<LatLongLabelPt>();
            Parallel.For(0, thereportfiles.Count, options, (ifi) =>
            {
                var thefile = thereportfiles[ifi];
                var theTxLabel = getTxNamefromDir(thefile).PadRight(8); ;
                var lines = File.ReadAllLines(thefile);
                foreach (string line in lines)
                {
                    var newline = ReadReportPt(line, theTxLabel, 4);
                    if (newline == null)
                        continue;
                    theLatLongPts.Add(newline);
                }
            });
            var mergedLines = new List<string>();
            foreach (var rip in theLatLongPts.OrderBy(x => x.latitude))
            {
                mergedLines.Add(rip.Label);
            }
            {
                var mfile = targetDir + "\\" + Path.GetFileName(thereportfiles[0]);
                File.WriteAllLines(mfile, mergedLines.ToArray());
            }
        }
        private void SetupPropagtionDisplayLabel()
        {
            labPropState.Text = "Using: " + model.propagate.PropName;
            setupProcLabel();
        }
        /// <summary>
        /// Opens the study setup dialog on a validated copy of the holder's propagation. Only OK
        /// applies the changes: it adopts the dialog's scalable mesh controls and propagation,
        /// rebuilds the transmitter data, and gives the holder a new ManagedPropagation built from
        /// the new propagation.
        /// </summary>
        private void butQC_Click(object sender, EventArgs e)
        {
            model.SetPropSelectionState(MeshParams.propagationChoice.RUN);
            var clonedProp = QCalcHolder.propManQCH.CloneThePropagation();
            PropagationForm.ValidatePropagation(clonedProp);
            
            var quickStudy = new QuickStudyControls(model, scaleableMeshControl, clonedProp);
            if (quickStudy.ShowDialog() == DialogResult.OK)
            {
                
                scaleableMeshControl = quickStudy.theLargeScaleMeshControl;
                model.propagate = quickStudy.propagate;
                model.InitTxDataList(false);
                // and just clone our new prop for quik holder
                QCalcHolder.propManQCH = new ManagedPropagation(model, model.propagate);
                model.EndPropSelectionState(MeshParams.propagationChoice.RUN);
                SetupPropagtionDisplayLabel();
            }
        }
        /// <summary>
        /// Reruns the selected router on the current holder, honouring the isolated-points check
        /// box. It then updates that router's list row, the text pane (set directly, so this must
        /// run on the UI thread), the stored report and the totals row. "All" is ignored.
        /// </summary>
        void UpdateDictforSelected()
        {
            if (theSelectedItem > 0)
            {
                QCalcHolder.summaryText = "";
                QCalcHolder.RunIndividualStudy(
                    theSelectedItem, SolveWithIsolated, theProgress);
                SetSectorListboxItem(theSelectedItem,
                    QCalcHolder.pureMeterQCalc.QSectorReport.getSummary(false));
                rtb_top.Text = QCalcHolder.pureMeterQCalc.QSectorReport.ToString();
                DictQSectorReports[theSelectedItem] = QCalcHolder.pureMeterQCalc.QSectorReport;
                updateTotalAssignment();
            }
        }
        /// <summary>
        /// Recalculates only the selected router on a fresh holder. Then it fits the view to that
        /// router, repaints, and promotes the router's .tmp result file.
        /// </summary>
        private void butFastCap_Click(object sender, EventArgs e)
        {
            SetupQuickCalcHolder(theProgress);
            QCalcHolder.RepeaterCreateStatus = 1;
            SolveWithRepeaters = false;
            SolveWithIsolated = cx_useIsolated.Checked;
            scaleableMeshControl.ShowZero = cx_showZero.Checked;
            var txid = cb_tx_view.SelectedIndex;
            drawNext = true;
            UpdateDictforSelected();
            SetViewBounds(txid);
            SetupPaint();
            panel1.Invalidate();
            MoveTempFileBackForIndex(txid);

        }

        private void cx_showOverload_CheckedChanged(object sender, EventArgs e)
        {
            showOverLoaded = cx_showOverload.Checked;
        }

        /// <summary>
        /// Moves the selection one router on and stops at the last one. With 5 items and index 4
        /// selected, Math.Min(5, 4) keeps index 4.
        /// </summary>
        private void butNextCalc_Click(object sender, EventArgs e)
        {
            drawNext = true;

            var nummin = cb_tx_view.Items.Count;
            var theindex = cb_tx_view.SelectedIndex;
            cb_tx_view.SelectedIndex = Math.Min(theindex + 1, nummin - 1);
            lb_sector.SelectedIndex = cb_tx_view.SelectedIndex;
        }
        /// <summary>
        /// Start and end are the same router, so RunMTInner takes its redundant multi-seed path for
        /// this bridge repeater run.
        /// </summary>
        void RunBridgeARP(object sender, EventArgs e)
        {
            preLoopSelection = cb_tx_view.SelectedIndex;
            RunBridgeReps(preLoopSelection, preLoopSelection);
        }
        private void butAddBaseReps_Click(object sender, EventArgs e)
        {
            SetupQuickCalcHolder(theProgress);
            QCalcHolder.RepeaterCreateStatus = 2;
            preLoopSelection = cb_tx_view.SelectedIndex;
            // Base repeater placement for one router cannot start while "all" is selected.
            if (preLoopSelection == 0)
            {
                MessageBox.Show("Please select and indivdiual router to run Indidvidual automated repeater placement");
                return;
            }
            RunBaseRepLoop(preLoopSelection, preLoopSelection);
        }
        /// <summary>
        /// Bridge repeater placement for every router, starting with an empty report dictionary so
        /// the totals count only this run.
        /// </summary>
        private void butRerunRepeaters_Click(object sender, EventArgs e)
        {
            var lastToRun = cb_tx_view.Items.Count - 1;
            DictQSectorReports = new Dictionary<int, quickSectorReport>();
            RunBridgeReps(1, lastToRun);
        }
        /// <summary>
        /// Runs bridge repeater placement for routers fst to lst. Controls are disabled first, and
        /// they are re-enabled here only if no bridge repeater file can be loaded. Otherwise the
        /// detached points are reset, the gather flag is cleared, and the loop is started.
        /// </summary>
        void RunBridgeReps(int fst, int lst)
        {
            preLoopSelection = cb_tx_view.SelectedIndex; //Always start clipped to a single tx
            QCalcHolder.ResetTheRandomToArp(0);
            QCalcHolder.RepeaterCreateStatus = 1;
            showReporting = _ckDiagnostics.Checked;
            scaleableMeshControl.ShowZero = cx_showZero.Checked;
            EnableControls(false); // we'll re-enable in the Fin routine
            if (!SetupBridgeRepeaters())
            {
                MessageBox.Show("Can not add repeaters without an optional bridge repeaters file\n");
                EnableControls(true);
                return;
            }
            inFirstPass = true;
            QCalcHolder.theDetachedResultPts.Reset(true);
            model.scaleableMeshControl.GatherHasBeenDone = false;

            RunMTInner(RunMode.AddBridgeReps, fst, lst);  //add Bridge Reps
        }
        private void butRunBase_Click(object sender, EventArgs e)
        {
            var lastToRun = cb_tx_view.Items.Count - 1;
            RunBaseRepLoop(1, lastToRun);
        }
        /// <summary>
        /// Runs base repeater placement for routers fst to lst. Missing capacity limits or chain
        /// rules only produce a warning and the run still goes ahead. If no base repeater file can
        /// be loaded, it returns before any control is disabled.
        /// </summary>
        void RunBaseRepLoop(int fst, int lst)
        {
            QCalcHolder.ResetTheRandomToArp(0);
            QCalcHolder.RepeaterCreateStatus = 2;
            showReporting = _ckDiagnostics.Checked;
            preLoopSelection = cb_tx_view.SelectedIndex; //Always start clipped to a single tx
            if (!scaleableMeshControl.RespectBaseRepeaterLogic || !scaleableMeshControl.limitbyCap)
            {
                var msg = "";
                if(!scaleableMeshControl.limitbyCap)
                {
                    msg = "Not using capacity limits.  ";
                }
                if (!scaleableMeshControl.RespectBaseRepeaterLogic)
                {
                    msg += "Not respecting Base repeater chain rules.";
                }
                MessageBox.Show(msg);
            }
            if (!SetupBaseRepeaters())
            {
                MessageBox.Show("Can not add repeaters without an optional base repeaters file\n");
                return;
            }
            showReporting = _ckDiagnostics.Checked;
            scaleableMeshControl.ShowZero = cx_showZero.Checked;
            inFirstPass = true;
            QCalcHolder.theDetachedResultPts.Reset(true);
            model.scaleableMeshControl.GatherHasBeenDone = false;
            EnableControls(false); // we'll re-enable in the Fin routine

            RunMTInner(RunMode.AddBaseReps, fst, lst);

        }

        private void butRunWithIsolated_Click(object sender, EventArgs e)
        {
            butRunWithIsolatedAction();
        }
        /// <summary>
        /// Runs the isolated-point pass over all routers with an empty report dictionary, and
        /// enables the sync button. inFirstPass is left false, so RunCompleted will not restore the
        /// selection after this pass.
        /// </summary>
        private void butRunWithIsolatedAction()
        {
            QCalcHolder.RepeaterCreateStatus = 1;
            showReporting = _ckDiagnostics.Checked;
            scaleableMeshControl.ShowZero = cx_showZero.Checked;
            preLoopSelection = GetSelectedIndex(cb_tx_view);
            DictQSectorReports = new Dictionary<int, quickSectorReport>();
            inFirstPass = false;
            EnableControls(false);  // we'll re-enable in the Fin routine
            RunMT(RunMode.AddIsolated);
            EnableControl(butSyncAFterPass, true);
        }

        /// <summary>
        /// After a manual sync, the isolated-point rerun is disabled until a new pass finds
        /// detached points again.
        /// </summary>
        private void buSyncAFterPass_Click(object sender, EventArgs e)
        {
            butSyncAFterPassAction();
            butRerun.Enabled = false;
        }

        /// <summary>
        /// Rewrites row 0 of the list box with the overall total. With 10 routers and 7 stored
        /// reports, the row reads " 7 of 10 routers, total unassigned N". Once all 10 have
        /// reported, it reads "All 10 routers, ...".
        /// </summary>
        private void updateTotalAssignment()
        {
            var numberOfTxs = txPoints.Count - 1;
            var totunassigned = getUnassignedCountFromDictQSectorReports();
            if (DictQSectorReports.Count == numberOfTxs)
            {
                SetListBoxItem(lb_sector, 0,
                    "All " + numberOfTxs + " routers, total unassigned " + totunassigned);
            }
            else
            {
                SetListBoxItem(lb_sector, 0,
                    " " + DictQSectorReports.Count + " of " +
                    numberOfTxs + " routers, total unassigned " + totunassigned);
            }
        }
        /// <summary>
        /// Syncs all router result files, applying pending deletions, and writes the new totals
        /// into DictQSectorReports. It then refreshes row 0 and the router rows. The loop reads
        /// DictQSectorReports[i] for i from 1, so it expects routers 1 to Count-1 to be keys.
        /// </summary>
        private void butSyncAFterPassAction()
        {
            var theCount = cb_tx_view.Items.Count;
            bool haveAllResults;
            runTheMiniSyncStatic(out haveAllResults,
                QCalcHolder, txPoints, true, ref DictQSectorReports, model.scalableMeshData.syncDetatchedToClosestTx);
            updateTotalAssignment();
            for (var i = 1; i < DictQSectorReports.Count; i++)
            {
                SetSectorListboxItem(i,
                    DictQSectorReports[i].getSummary(false));
            }
            EnableControl(butSyncAFterPass, false);
        }
        string PadInt(int k, int pad)
        {
            string s = k.ToString();
            return s.PadLeft(pad);
        }
        private void EnableControlDelg(Control theControl, bool bEnable)
        {
            theControl.Enabled = bEnable;
        }
        /// <summary>
        /// From a worker thread, BeginInvoke queues the change on the UI thread and returns without
        /// waiting, so the control changes a little later.
        /// </summary>
        private void EnableControl(Control theControl, bool bEnable)
        {
            if (InvokeRequired)
            {
                theControl.BeginInvoke(new Action<Control, bool>(EnableControl), theControl, bEnable);
                return;
            }
            theControl.Enabled = bEnable;
        }
        private void UpdateControlText(Control theControl, string text, bool bAppend)
        {
            if (bAppend)
                theControl.Text += text;
            else
                theControl.Text = text;
        }
        private void SelectIndexCB(ComboBox theCB, int newIndex)
        {
            theCB.SelectedIndex = newIndex;
        }
        private void SetSelectedCBIndex(ComboBox theCB, int selectedIndex)
        {
            if (InvokeRequired)
            {
                theCB.Invoke(_SelectIndexDelegate, theCB, selectedIndex);
                return;
            }
            theCB.SelectedIndex = selectedIndex;
        }
        /// <summary>
        /// Invoke returns the index boxed as an object, and it is read back through ToString and
        /// TryParse. If parsing failed, the result would be 0, the "all" entry.
        /// </summary>
        private int GetSelectedIndex(ComboBox theCB)
        {
            int i = 0;
            if (InvokeRequired)
            {
                object o = theCB.Invoke(_GetIndexDelegate, theCB);
                int.TryParse(o.ToString(), out i);

            }
            else
            {
                i = theCB.SelectedIndex;
            }
            return i;
        }
        private int GetIndexCBDelg(ComboBox theCB)
        {
            return theCB.SelectedIndex;
        }
        /// <summary>
        /// Copies the UI state that panel1_Paint reads into fields, so painting does not need to
        /// query the controls.
        /// </summary>
        private void SetupPaintDel()
        {
            theSelectedItem = cb_tx_view.SelectedIndex;
            colorByHop = cx_color_by_hop.Checked;
            showLinks = cx_show_links.Checked;
            showOverLoaded = cx_showOverload.Checked;
        }
        private void SetLBItemDelg(ListBox theLB, int index, string value)
        {
            if (index < 0 || index >= theLB.Items.Count)
                return;
            theLB.Items[index] = value;
        }
        /// <summary>
        /// Unlike SetLBItemDelg, the direct path does not check the index, so an out-of-range index
        /// throws here.
        /// </summary>
        private void SetListBoxItem(ListBox theLB, int index, string value)
        {
            if (InvokeRequired)
            {
                theLB.Invoke(_SetLBItemDelegate, theLB, index, value);
                return;
            }
            theLB.Items[index] = value;
        }
        /// <summary>
        /// Disables or re-enables the whole working area together. RunIsHappening is the inverse of
        /// bEnable, so disabling also blocks painting and closing.
        /// </summary>
        void EnableControls(bool bEnable)
        {
            RunIsHappening = !bEnable;
            EnableControl(splitContainer1, bEnable);
            EnableControl(_UpperPanel, bEnable);
            EnableControl(_LowerPanel, bEnable);
            EnableControl(_ButtonPanel, bEnable);
            EnableControl(lb_sector, bEnable);
            EnableControl(butClose, bEnable);
        }
        private void EnableSave(bool enable)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(EnableSave), enable);
                return;
            }
            butSave.Enabled = enable;
        }
        /// <summary>
        /// Ends a run: clears the pass flags, restores the pre-loop selection after a first or
        /// second pass, refreshes the totals, redraws all points when "all" was selected, and
        /// re-enables the controls. With diagnostics on, a finished pass also builds the summary
        /// report, and that updates LastReportedOverloadCount.
        /// </summary>
        void RunCompleted()
        {
            var wasFirstOrSecond = inFirstPass || inSecondPass;
            inFirstPass = false;
            inSecondPass = false;
            if (wasFirstOrSecond)
                SetSelectedCBIndex(cb_tx_view, preLoopSelection);
            updateTotalAssignment();
            if (preLoopSelection == 0)
                RefreshViewForAllPoints();
            EnableControls(true);
            if (showReporting)
            {
                if (wasFirstOrSecond)
                    butRepoSum_Click(null, null);
            }
        }
        private void butRunAll_Click_1(object sender, EventArgs e)
        {
            // Setting 1 makes LoopFin start the isolated-point pass after the initial pass and
            // then the sync, so one click runs all three steps.
            loopFinClosureCount = 1;
            inLevelingCalculation = false;
            FirstPassAction();
            butReportTopology.Enabled = true;
        }
        private void FirstPass_Click(object sender, EventArgs e)
        {
            loopFinClosureCount = 0;
            inLevelingCalculation = false;
            // The run is refused if the propagation group in the current settings fails the check
            // in PropagationTX.
            if (!ALLATIA.Core.Cache.PropagationTX.TestThePropIndex(QCalcHolder.Model.propagate.propGroup))
            {
                    MessageBox.Show("Can not run propagtions due to problem with settings for prop group # "
                                   + QCalcHolder.Model.propagate.propGroup);
                    return;
            }
            FirstPassAction();
            butReportTopology.Enabled = true;
        }
        /// <summary>
        /// Starts the initial pass. With no list, it covers every router and clears
        /// DictQSectorReports first. With a list, as leveling passes, only those routers rerun, and
        /// the other routers' reports stay in the dictionary.
        /// </summary>
        void FirstPassAction(List<int> selected = null)
        {
            QCalcHolder.RepeaterCreateStatus = 1;
            showReporting = _ckDiagnostics.Checked;
            scaleableMeshControl.ShowZero = cx_showZero.Checked;
            preLoopSelection = GetSelectedIndex(cb_tx_view); //Always start clipped to a single tx
            inFirstPass = true;
            QCalcHolder.theDetachedResultPts.Reset(true);
            model.scaleableMeshControl.GatherHasBeenDone = false;

            EnableControls(false); // we'll re-enable in the Fin routine

            if (selected == null)
            {
                DictQSectorReports = new Dictionary<int, quickSectorReport>();
                RunMT(RunMode.Initial);  // single pass at current level
            }
            else
            {
                RunMTInner(RunMode.Initial, selected);  // single pass at current level
            }
        }
        void RunMT(RunMode mode)
        {
            var lastToRun = cb_tx_view.Items.Count - 1;
            RunMTInner(mode, 1, lastToRun);

        }
        void RunMTSingle(RunMode mode, int singleTXID)
        {
            RunMTInner(mode, singleTXID, singleTXID);
        }
        /// <summary>
        /// Repeater placement on one router runs the same study singleCalcRedundancy times with
        /// different seed shifts, and LoopFinRedundant keeps the best one. Every other case runs
        /// one study per router, from start to last inclusive, and finishes in LoopFin.
        /// </summary>
        void RunMTInner(RunMode mode, int start, int last)
        {
            EnableControls(false);
            bool dualRedundantRun = (mode == RunMode.AddBridgeReps || mode == RunMode.AddBaseReps)
                && start == last;
            if (dualRedundantRun)
            {
                var redundancy = scaleableMeshControl.theAutoRepeaterPlacement.singleCalcRedundancy;
                var redundantStudies = SetupListRouterStudiesSingle(mode, start, redundancy);
                runTPLoop redundada = new runTPLoop(theProgress, QCalcHolder, mode, redundantStudies);
                redundada.RunWithFinish(LoopFinRedundant, this);
                return;
            }
            var theStudies = SetupListRouterStudies(mode, start, last);
            runTPLoop da = new runTPLoop(theProgress, QCalcHolder, mode, theStudies);
            da.RunWithFinish(LoopFin, this);
        }
        void RunMTInner(RunMode mode, List<int> selected)
        {
            EnableControls(false);
            List<RouterStudy> theStudies = SetupListRouterStudies(mode, selected);
            runTPLoop dda = new runTPLoop(theProgress, QCalcHolder, mode, theStudies);
            dda.RunWithFinish(LoopFin, this);
        }
        /// <summary>
        /// Finish callback for the ordinary loop. On success, it stores each study's report,
        /// updates its row, adds detached points from an initial pass, and promotes each router's
        /// .tmp result file. On cancel, it deletes those .tmp files so the previous results stay.
        /// It then completes the run and drives the chained steps: the Run All sequence and the
        /// leveling rounds.
        /// </summary>
        internal static void LoopFin(runTPLoop rtpl, object obj)
        {
            var theView = (Viewer)obj;
            // Taken before RunCompleted, because RunCompleted can build the summary report, which
            // overwrites LastReportedOverloadCount with the count after this run.
            double lastOverLoaded = (theView.InLevelingCalculation) ? theView.LastReportedOverloadCount : 0;
            if (!rtpl.IsCanceled)
            {
                var count = rtpl.rStudy.Count;
                for (var i = 0; i < count; i++)
                {
                    RouterStudy tpl = rtpl.rStudy[i];
                    int txID = tpl.id;
                    quickSectorReport qsr = rtpl.getQuickSectorReport(i);
                    theView.DictQSectorReports[txID] = qsr;
                    theView.SetSectorListboxItem(txID, qsr.getSummary(false));
                    // Only the initial pass collects detached points into the shared holder. Those
                    // points are what the isolated-point rerun later works from.
                    if (rtpl.taskType == RunMode.Initial)
                        theView.QCalcHolder.theDetachedResultPts.AddPoints(tpl.detachedPts);

                    // Index 0 is the "all" entry and has no result file of its own.
                    if (txID > 0)
                        theView.MoveTempFileBackForIndex(txID);
                }
            }
            else
            {
                foreach (RouterStudy tpl in rtpl.rStudy)
                {
                    var id = tpl.id;
                    if (id > 0)
                    {
                        theView.DeleteTempFileIfExistsForIndex(id);
                    }
                }
            }

            // RunCompleted changes controls, so it is marshalled onto the UI thread with Invoke.
            theView.Invoke(new Action(() =>
            {
                theView.RunCompleted();
            }));
            if (!rtpl.IsCanceled)
            {
                if (theView.QCalcHolder.theDetachedResultPts.getCount() > 0)
                    theView.EnableControl(theView.butRerun, true);
                // The sync button is enabled only when this loop was the isolated-point pass,
                // judged by the first study's mode.
                theView.EnableControl(theView.butSyncAFterPass, (rtpl.rStudy[0].runMode == RunMode.AddIsolated));
                theView.EnableControl(theView.butLeveling, true);
                theView.model.scaleableMeshControl.GatherHasBeenDone = true;
                // The value 2 is checked before 1. Raising it from 1 to 2 below therefore does not
                // also run the sync in this same call; the sync waits for the callback that ends
                // the isolated-point pass.
                if (theView.loopFinClosureCount == 2)
                {
                    theView.butSyncAFterPassAction();
                    theView.loopFinClosureCount = 0;
                    theView.inSecondPass = true;
                    theView.RunCompleted();
                }
                if (theView.loopFinClosureCount == 1)
                {
                    theView.butRunWithIsolatedAction();
                    theView.loopFinClosureCount++;
                }

                if (theView.InLevelingCalculation)
                {
                    if (theView.loopFinClosureCount != 2)
                    {
                        theView.LevelCounter--;
                        theView.RunCompleted();
                        theView.SetOverloadStatus();

                        // For example, a previous overload of 120 and a new one of 80 give a diff
                        // of 40. That is at least 0.1, so another round runs while LevelCounter is
                        // above 0. A change under 0.1 ends the rounds. A previous value of 0 or
                        // less always goes on.
                        double diff = lastOverLoaded - theView.LastReportedOverloadCount;
                        if (lastOverLoaded <= 0 || diff >= 0.1)
                        {
                            if (theView.LevelCounter > 0)
                            {
                                // When overload has just dropped to 0, one full Run All round is
                                // scheduled, including the isolated-point pass, and LevelCounter
                                // is capped at 1 so leveling stops after it.
                                if (lastOverLoaded > 0 && theView.LastReportedOverloadCount == 0)
                                {
                                    // need to run a single round to kick in the isolated points
                                    theView.loopFinClosureCount = 1;
                                    theView.LevelCounter = Math.Min(1, theView.LevelCounter);
                                    theView.FirstPassAction();
                                }
                                else
                                theView.LevelGuts(theView.preLoopSelection);
                            }
                            else
                                theView.inLevelingCalculation = false;
                        }
                    }
                }
            }
            theView.EnableSave(theView.ReadyToGather());

        }

        /// <summary>
        /// Puts the current overload on the leveling button. For example, 12.34 shows as "Run
        /// Leveling: 12.3 overload", and 0 shows just "Run Leveling: ". Invoking through rtb_top
        /// still runs on the UI thread that also owns butLeveling.
        /// </summary>
        internal void SetOverloadStatus()
        {
            var msg = "Run Leveling: " + LastReportedOverloadCount.ToString("f1") + " overload";
            if (LastReportedOverloadCount == 0)
                msg = "Run Leveling: ";
            if (InvokeRequired)
            {
                rtb_top.Invoke(_UpdateControlTextDelegate, butLeveling, msg, false);
            }
            else
                butLeveling.Text = msg;
        }

        /// <summary>
        /// Finish callback for a redundant single-router repeater run. It picks the copy with the
        /// lowest fitnessScore and reruns that copy's study from files with its chosen repeaters.
        /// It then stores its report, updates its row and promotes its .tmp file. A cancelled rerun
        /// deletes the .tmp file instead. A cancelled loop deletes the .tmp files of all copies.
        /// </summary>
        internal static void LoopFinRedundant(runTPLoop rtpl, object obj)
        {
            var theView = (Viewer)obj;
            if (!rtpl.IsCanceled)
            {
                var vv = theView;
                // Starting at Int32.MaxValue means any lower score takes its place. With ties, the
                // first copy with that score wins, and copy 0 is kept if no score is lower than
                // the start value.
                int currentLow = Int32.MaxValue;
                int currentLowIndex = 0;
                var count = rtpl.rStudy.Count;
                var runMode = rtpl.rStudy[0].runMode;
                if (runMode == RunMode.AddBridgeReps
                        || runMode == RunMode.AddBaseReps)
                {
                    for (var i = 0; i < count; i++)
                    {
                        RouterStudy tpl = rtpl.rStudy[i];
                        rtpl.getQuickSectorReport(i);
                        if (tpl.fitnessScore < currentLow)
                        {
                            currentLow = tpl.fitnessScore;
                            currentLowIndex = i;
                        }
                    }
                    RouterStudy tl = rtpl.rStudy[currentLowIndex];
                    var thelist = tl.qch.prepareStudyGutsFromFilesForReps(tl.id, tl.repeaters_to_add);
                    if (!tl.qch.waitOwner.IsCancelled())
                    {
                        tl.qch.ResetParentNodesAndSort(thelist);
                        tl.qch.RunStudyGutsInner(thelist, true); // is part of redundantCalc
                        vv.DictQSectorReports[tl.id]
                            = tl.qch.pureMeterQCalc.QSectorReport;
                        vv.SetSectorListboxItem(tl.id,
                            tl.qch.pureMeterQCalc.QSectorReport.getSummary(false));
                        vv.MoveTempFileBackForIndex(tl.id);
                        // Only a base repeater run marks the chosen study with inital_final_pass
                        // 2.
                        if(runMode == RunMode.AddBaseReps)
                            tl.inital_final_pass = 2;
                    }
                    else
                    {
                        vv.DeleteTempFileIfExistsForIndex(tl.id);
                    }
                }
                vv.model.scaleableMeshControl.GatherHasBeenDone = true;
            }
            else
            {
                foreach (RouterStudy tpl2 in rtpl.rStudy)
                {
                    var id = tpl2.id;
                    if (id > 0)
                    {
                        theView.DeleteTempFileIfExistsForIndex(id);
                    }
                }
            }
            theView.EnableSave(theView.ReadyToGather());
            theView.RunCompleted();
        }
        /// <summary>
        /// True only if every router from index 1 up has its output result file. A model with no
        /// routers past entry 0 counts as ready.
        /// </summary>
        private bool ReadyToGather()
        {
            IReadOnlyList<TransmitterData> tds = model.GetTransmitters();
            var ready = true;
            for (int i = 1; i < tds.Count; i++)
            {
                var td = tds[i];
                var txname = td.sectorName;
                var afile = SetupScalableMesh.GetResultFileForTXOutput(txname);

                if (!File.Exists(afile))
                {
                    ready = false;
                }
            }
            return ready;
        }
        /// <summary>
        /// One study per router, from bot to top inclusive. Seed shift 0 means none of these
        /// holders gets a cloned model.
        /// </summary>
        List<RouterStudy> SetupListRouterStudies(RunMode studyType, int bot, int top)
        {
            List<RouterStudy> toreturn = new List<RouterStudy>();
            for (int lpc = bot; lpc <= top; lpc++)
            {
                var RouterStudy = SetupSingleRouterStudy(lpc, studyType, 0);
                RouterStudy.inital_final_pass = 3;
                toreturn.Add(RouterStudy);
            }
            return toreturn;
        }
        /// <summary>
        /// Same as the range version but over an explicit list. LevelGuts passes indices already
        /// made unique with a HashSet.
        /// </summary>
        List<RouterStudy> SetupListRouterStudies(RunMode studyType, List<int> selected)
        {
            List<RouterStudy> toreturn = new List<RouterStudy>();
            foreach (int SomeTx in selected)
            {
                var RouterStudy = SetupSingleRouterStudy(SomeTx, studyType, 0);
                RouterStudy.inital_final_pass = 3;
                toreturn.Add(RouterStudy);
            }
            return toreturn;
        }
        /// <summary>
        /// Builds copycount studies of the same router with seed shifts 0 to copycount-1. Copy 0
        /// works on the shared model and the others on cloned models.
        /// </summary>
        List<RouterStudy> SetupListRouterStudiesSingle(RunMode studyType, int single, int copycount)
        {
            int baseLoops = model.scaleableMeshControl.theAutoRepeaterPlacement.baseLoops;
            List<RouterStudy> toreturn = new List<RouterStudy>();
            for (int lpc = 0; lpc < copycount; lpc++)
            {
                var RouterStudy = SetupSingleRouterStudy(single, studyType, lpc);
                RouterStudy.inital_final_pass = 1;
                toreturn.Add(RouterStudy);
            }
            return toreturn;
        }
        /// <summary>
        /// Builds one router's study. An initial pass keeps the detached points inside the router's
        /// bounds expanded by a fraction of 1.4. Bridge or base placement copies the repeaters from
        /// the shared holder that lie inside the bounds expanded by 0.25. An isolated-point pass
        /// gets the router's own bounds.
        /// </summary>
        RouterStudy SetupSingleRouterStudy(int txSel, RunMode studyType, int seedShift)
        {
            var copyTheSeed = seedShift != 0;
            var qch = getAQuickCalcHolder(copyTheSeed);
            if (studyType == RunMode.Initial)
                qch.theDetachedResultPts.seperatePointsInBounds(allBounds[txSel].ExpandBoundsByFraction(1.4));
            double boundsExtraBridge = 0.25;
            if (studyType == RunMode.AddBridgeReps)
            {
                qch.theBridgeRepeaters.SetInsideSetFromExternal(QCalcHolder.theBridgeRepeaters,
                    allBounds[txSel].ExpandBoundsByFraction(boundsExtraBridge));

            }
            double boundsExtraBase = 0.25;
            if (studyType == RunMode.AddBaseReps)
            {
                qch.theBaseRepeaters.SetInsideSetFromExternal(QCalcHolder.theBaseRepeaters,
                    allBounds[txSel].ExpandBoundsByFraction(boundsExtraBase));

            }

            var label = txPoints[txSel].Label;
            var RSto = new RouterStudy(txSel, label, qch, seedShift);
            if (studyType == RunMode.AddIsolated)
                RSto.latLongBnds = allBounds[txSel];
            return RSto;
        }
        /// <summary>
        /// Clones the model and points it at the router's folder. For label "R7", the raw points
        /// path becomes the project folder plus "SmartGrid\scalableMesh\R7\MeterPtsPerRouter.csv".
        /// It then copies the capacity routing, the repeater files for that router, and the hop and
        /// range limits from the scalable mesh controls.
        /// </summary>
        internal ModelParameters getRunModelforSelectedIndex(int tx)
        {
            ModelParameters clonedModel = model.CloneModelParameters();
            var label = txPoints[tx].Label;
            clonedModel.RelativeSmartGridDir = "SmartGrid\\scalableMesh\\" + label;
            clonedModel.set_active_directory("SmartGrid\\scalableMesh\\" + label);
            clonedModel.setRawPointsFilePath(
                DataPath.GetProjectDir() + clonedModel.RelativeSmartGridDir + "\\MeterPtsPerRouter.csv");
            CapacityRouting cr = scaleableMeshControl.theCapacityRouting;
            clonedModel.capacity = cr.cloneCapacityRouting();
            clonedModel.capacity.setBaseRepeaterFilename(SetupScalableMesh.GetRepeaterFileForTX(txPoints[tx].Label, true));
            clonedModel.capacity.setBridgeRepeaterFilename(SetupScalableMesh.GetRepeaterFileForTX(txPoints[tx].Label, false));
            clonedModel.capacity.useOptionalRepeaters = true;
            clonedModel.capacity.meterLimit = scaleableMeshControl.MaxMeterCapacity;
            clonedModel.capacity.HoppingMax = scaleableMeshControl.HopLimit;
            clonedModel.MAX_METER_METER_DISTANCE = scaleableMeshControl.HopMaxKM;
            clonedModel.repeaterProp.propagate = clonedModel.propagate.ClonePropagation();
            clonedModel.repeaterProp.maxRangeR_R = scaleableMeshControl.MaxKMForAllRepeterMeterHops;
            return clonedModel;
        }
        internal void ClearTheText()
        {
            rtb_top.Text = "";
        }
        /// <summary>
        /// Writes the whole ModelParameters as XML. StreamWriter replaces any existing file at that
        /// path.
        /// </summary>
        internal static void SaveModelAsXML(ModelParameters theModel, string thefile)
        {
            TextWriter writer = new StreamWriter(thefile);
            XmlSerializer serializer = new XmlSerializer(typeof(ModelParameters));
            serializer.Serialize(writer, theModel);
            writer.Close();
        }
        /// <summary>
        /// Writes the model as AdvancedMesh.xml inside the router's folder under scalableMesh,
        /// replacing any file already there.
        /// </summary>
        internal void SaveSubProjectSettings(CapacityLimitedRouting theClr
                        , ModelParameters theModel, string label)
        {
            var fileName = AdvancedMesh.makeFileInSmartGridDir("scalableMesh")
                + "\\" + label + "\\AdvancedMesh.xml";
            TextWriter writer = new StreamWriter(fileName);
            XmlSerializer serializer = new XmlSerializer(typeof(ModelParameters));
            serializer.Serialize(writer, theModel);
            writer.Close();

        }
        internal static string CreateDirFor(string label)
        {
            var theBaseDir = AdvancedMesh.makeFileInSmartGridDir(label);
            if (!Directory.Exists(theBaseDir))
            {
                Directory.CreateDirectory(theBaseDir);
            }
            return theBaseDir;
        }
        /// <summary>
        /// Parses the text before the first comma, so "42,1.5,x" gives 42. A non-numeric prefix
        /// makes TryParse set index to 0. A line with no comma makes IndexOf return -1, and
        /// Substring then throws.
        /// </summary>
        internal static int getIntFromString(string s)
        {
            int index = -1;
            int comma = s.IndexOf(',');
            string substr = s.Substring(0, comma);
            int.TryParse(substr, out index);
            return index;
        }
        /// <summary>
        /// Keeps the first line seen for each meter index and counts later lines with the same
        /// index as duplicates. Lines whose index is 0 or less, including a header that parses as
        /// 0, are never stored, so they are never counted as duplicates either.
        /// </summary>
        private static int ReadMetersIntoDict(string rawName,
            ref SortedDictionary<int, string> meterLines, bool doLog)
        {
            int duplicateCount = 0;
            string[] lines = File.ReadAllLines(rawName);
            foreach (string line in lines)
            {
                var theIndex = getIntFromString(line);
                string oldLine;
                if (meterLines.TryGetValue(theIndex, out oldLine))
                // duplicate - should be handled out in the spreadsheet
                {
                    duplicateCount++;
                }
                else if (theIndex > 0)
                {
                    meterLines[theIndex] = line;
                }
            }
            return duplicateCount;
        }
        /// <summary>
        /// Saves the display flags and detached points, then gathers every router's results into
        /// the model files. If the gather returns false or throws, Save is disabled and the form
        /// stays open. On success, it marks the gather as done, records the meters file CRC and
        /// sets DialogResult OK, which closes the modal form.
        /// </summary>
        private void butSave_Click(object sender, EventArgs e)
        {
            scaleableMeshControl.Color_by_hop = cx_color_by_hop.Checked;
            scaleableMeshControl.Show_links = cx_show_links.Checked;
            scaleableMeshControl.ShowZero = cx_showZero.Checked;
            scaleableMeshControl.ShowOverload = cx_showOverload.Checked;
            QCalcHolder.theDetachedResultPts.WriteToFile();
            bool gathered = false;
            try
            {

                gathered = gatherAll(model,txPoints,QCalcHolder);
                }
            catch (Exception)
            {
            }
            if (!gathered)
            {
                EnableControl(butSave,false);
                return;
            }
            model.scaleableMeshControl.GatherHasBeenDone = true;
            model.SetMetersCRCFromfile();
            this.DialogResult = DialogResult.OK;

        }
        /// <summary>
        /// A finished study leaves its results in "&lt;input file&gt;.tmp". This makes that file
        /// the router's input file, deleting the old one first because File.Move does not
        /// overwrite. With no .tmp file, nothing changes.
        /// </summary>
        internal void MoveTempFileBackForIndex(int txid)
        {
            var thefile = SetupScalableMesh.GetResultFileForTXInput(txPoints[txid].Label);
            var thetempfile  = thefile + ".tmp";
            
            if (File.Exists(thetempfile))
            {
                if (File.Exists(thefile))
                    File.Delete(thefile);
                File.Move(thetempfile, thefile);
            }
        }
        internal void DeleteTempFileIfExistsForIndex(int txid)
        {
            var thefile = SetupScalableMesh.GetResultFileForTXInput(txPoints[txid].Label);
            var thetempfile = thefile + ".tmp";
            if (File.Exists(thetempfile))
            {
                    File.Delete(thetempfile);
            }
        }
        /// <summary>
        /// Returns the router index, from 1 up, with the smallest relative distance to the point.
        /// On ties the first router is kept. With no routers past entry 0, it returns 0.
        /// </summary>
        private static int getFastClosestServer(ModelParameters model,LatLongPt mp)
        {
            int retid = 0;
            double dsofar = double.MaxValue;
            for (var lpc = 1; lpc < model.theTxDataList.Count; lpc++)
            {
                var d = model.theTxDataList[lpc].getFastRelativeDistance2(mp);
                if (d < dsofar)
                {
                    dsofar = d;
                    retid = lpc;
                }
            }
            return retid;
        }
        /// <summary>
        /// Rewrites each router's input file so it holds exactly the meters dictIndexToTXID maps to
        /// that router. The lines come from the current input files, first line per index, and are
        /// written in the dictionary's enumeration order. A mapped index with no line in any file
        /// throws.
        /// </summary>
        private void UpdateAllInputFiles(Dictionary<int, int> dictIndexToTXID)
        {

            var meterLines = new SortedDictionary<int, string>();
            for (var i = 1; i < txPoints.Count; i++)
            {
                var theFile = SetupScalableMesh.GetResultFileForTXInput(txPoints[i].Label);
                ReadMetersIntoDict(theFile, ref meterLines, false);
            }
            for (var i = 1; i < txPoints.Count; i++)
            {
                var theFile = SetupScalableMesh.GetResultFileForTXInput(txPoints[i].Label);
                var lines = new List<string>();
                foreach (var kvp in dictIndexToTXID)
                {
                    if (kvp.Value == i)
                        lines.Add(meterLines[kvp.Key]);
                }
                File.WriteAllLines(theFile, lines);
            }
        }
        #region reporting streamlining
        /// <summary>
        /// Splits into at most 4 fields, so only fields 1 and 2 are parsed, as longitude and
        /// latitude. For "7,-97.1,32.8,a,b", the fields are "7", "-97.1", "32.8" and "a,b". Fewer
        /// than 3 fields, or a non-numeric coordinate, returns false.
        /// </summary>
        private static bool SetLongLatFromLine(string line, ref ReportPt rip)
        {
            var theSep = new char[1];
            theSep[0] = ',';
            string[] words = line.Split(theSep, 4);
            if (words.Length < 3)
                return false;
            if (!Double.TryParse(words[1], out rip.longitude) ||
                !Double.TryParse(words[2], out rip.latitude))
                return false;
            return true;
        }

        /// <summary>
        /// Loads every router's meter results keyed by meter index. When a meter appears under
        /// several routers, the later router's entry replaces the earlier one.
        /// </summary>
        private static SortedDictionary<int, PtResult> MakeIndexToPtResultDictionary(List<LatLongLabelPt> txPoints)
        {
            var dictReladitoNeed = new SortedDictionary<int, PtResult>();
            for (var lpc = 1; lpc < txPoints.Count; lpc++)
            {
                var theLabel = txPoints[lpc].Label;
                List<PtResult> somePtResults = ModelParameters.getPtResultsFromFileForTx(theLabel, lpc);
                foreach (var Pt in somePtResults)
                {

                    dictReladitoNeed[Pt.meterIndex] = Pt;
                }
            }
            return dictReladitoNeed;
        }
        /// <summary>
        /// Returns 1 if first is better, -1 if worse and 0 on a tie. A connected point (hops &gt;=
        /// 0) beats an unconnected one, then fewer hops win, then higher rssi. For example, hops 2
        /// at rssi -80 against hops 2 at rssi -90 returns 1.
        /// </summary>
        private static int IsFirstPtBetter(ReportPt first, ReportPt second)
        {
            if (first.hops < 0 && second.hops >= 0)
                return -1;
            if (first.hops >= 0 && second.hops < 0)
                return 1;
            if (first.hops < second.hops)
                return 1;
            if (first.hops > second.hops)
                return -1;
            if (first.rssi > second.rssi)
                return 1;
            if (first.rssi == second.rssi)
                return 0;
            return -1;
        }
        /// <summary>
        /// Maps router labels to their indices and loads the meter locks as meter index to router
        /// index. The sync uses it to keep locked meters on their router.
        /// </summary>
        private static ConcurrentDictionary<int, int> CreateMeterToServerDictionary(
            List<LatLongLabelPt> txPoints)
        {
            var theserverIndex = new Dictionary<string, int>();
            for (var lpc = 1; lpc < txPoints.Count; lpc++)
                theserverIndex[txPoints[lpc].Label] = lpc;
            //this reads from file sorted to sorted dictionary of lock indices.  Meter to server
            ConcurrentDictionary<int, int> lockMIToServerDictinary
                = MeterLockEditor.GetLocksAsMeterIndexToTxID(theserverIndex);
            return lockMIToServerDictinary;
        }
        /// <summary>
        /// Gives each meter one final router and rewrites every router's result and report files to
        /// match. It needs every router's output file; if one is missing, it shows the names and
        /// returns an empty dictionary with haveAllResults false. It returns the chosen PtResult
        /// for each meter index and stores per-router totals and unassigned counts into
        /// dictQSector.
        /// </summary>
        internal static ConcurrentDictionary<int, PtResult> runTheMiniSyncStatic(out bool haveAllResults,
            quickCalcHolder theQuickCalcHolder, List<LatLongLabelPt> txPoints,
           bool rundelete,
            ref Dictionary<int, quickSectorReport> dictQSector, bool sync2closest)
        {
            var options = new ParallelOptions();
            options.MaxDegreeOfParallelism = Environment.ProcessorCount;
            haveAllResults = true;
            string missing = "";
            for (var lpc = 1; lpc < txPoints.Count; lpc++)
            {

                var td = txPoints[lpc];
                var theFile = SetupScalableMesh.GetResultFileForTXOutput(td.Label);
                if (!File.Exists(theFile))
                {
                    haveAllResults = false;
                    if (missing != "")
                        missing += ", ";
                    missing += " " + td.Label;
                }
            }
            if (!haveAllResults)
            {
                MessageBox.Show("Failed to synchronize results. File(s) missing for the following routers: " + missing);
                return new ConcurrentDictionary<int, PtResult>();
            }
            var lockMIToServerDictinary = CreateMeterToServerDictionary(txPoints);
            var dictmeterIndexandPtResultNeedsSorting = new ConcurrentDictionary<int, PtResult>();
            var resultSortedDict = MakeIndexToPtResultDictionary(txPoints);
            // Pending deletions are applied only when rundelete is set. RemoveDeleteIndices then
            // empties the static list, so each deletion is applied once.
            if (rundelete && meterIndicesToDelete.Count > 0)
            {

                theQuickCalcHolder.theDetachedResultPts.DeletePoints(meterIndicesToDelete);
                RemoveDeleteIndices(resultSortedDict);
            }
            var meterIndexToReportDictionary = new ConcurrentDictionary<int, ReportPt>();
            var innerDict = theQuickCalcHolder.theDetachedResultPts.GetInnerConDict();
            // Routers are read in parallel, so entries for one meter index from different routers
            // can arrive in any order. The lock below decides between them.
            Parallel.For(1, txPoints.Count, options, (txid) =>
            {
                List<ReportPt> pshere;
                ModelParameters.getReportPtsFromFileAndForceTXIdentity(out pshere,
                        txPoints[txid].Label, txid);
                foreach (var Ptlist in pshere)
                {
                    if (resultSortedDict.TryGetValue(Ptlist.meterIndex, out PtResult ploc))
                    {
                        Ptlist.latitude = ploc.latitude;
                        Ptlist.longitude = ploc.longitude;
                        var rip = new ReportPt();
                        // The lock makes the lookup, the comparison and the two writes one step,
                        // so two routers cannot both decide they hold a meter. A continue inside
                        // it still releases the lock.
                        lock (meterIndexToReportDictionary)
                        {
                        // An existing entry stays if the meter is locked to the router that entry
                        // came from, or, for an unlocked meter, if the entry is better by
                        // IsFirstPtBetter. A locked meter whose stored entry came from another
                        // router is replaced by the incoming one.
                        if (meterIndexToReportDictionary.TryGetValue(Ptlist.meterIndex, out rip))
                        {
                            // we only want to write the assigned one
                            var serverID = 0;
                            if (lockMIToServerDictinary.TryGetValue(Ptlist.meterIndex, out serverID))
                            {
                                if (rip.TxIndex == serverID)
                                    continue;
                            }
                            else
                            {
                                if (IsFirstPtBetter(rip, Ptlist) > 0)
                                    continue;
                            }

                        }

                        // Reassignment is considered only for a meter that is not installed, or
                        // one that is unconnected (hops < 0) while ConnectUnconnected is set. It
                        // also needs the point's worstSignal below -3333 and no lock on the meter.
                        if (!ploc.isInstalled || (ploc.hops < 0 && theQuickCalcHolder.Model.installedNetworkParameters.ConnectUnconnected))
                        {
                            if (Ptlist.worstSignal < -3333)
                            {
                                // and it is unconnected  This is where we attach
                                int serverID = 0;
                                if (!lockMIToServerDictinary.TryGetValue(Ptlist.meterIndex, out serverID))
                                {
                                    // Without sync2closest, a meter goes back to the router its
                                    // detached point recorded, if there is one. Otherwise, and
                                    // always with sync2closest, it goes to the nearest router.
                                    if(!sync2closest)
                                    {
                                        var ptresultzero = new PtResult();
                                        if (innerDict.TryGetValue(Ptlist.meterIndex, out ptresultzero))
                                            serverID = ptresultzero.txIndex;
                                        else
                                        
                                            serverID = getFastClosestServer(theQuickCalcHolder.Model, Ptlist);
                                    }
                                    else
                                        serverID = getFastClosestServer(theQuickCalcHolder.Model, Ptlist);
                                    if (serverID != Ptlist.TxIndex)
                                    {
                                        Ptlist.TxIndex = serverID;
                                        ploc.txIndex = serverID;
                                    }
                                }
                            }

                        }

                        // Whoever passed the checks last holds the meter in both dictionaries.
                        dictmeterIndexandPtResultNeedsSorting[Ptlist.meterIndex] = ploc;
                        meterIndexToReportDictionary[Ptlist.meterIndex] = Ptlist;
                        }
                    }
                }
            });
            // Keeps only the detached points whose merged result is still below -3333, which the
            // inline comment marks as unconnected. Those points become the holder's new detached
            // set.
            var innerPTR = new ConcurrentDictionary<int, PtResult>();
            foreach (var kvp in innerDict)
            {
                var key = kvp.Key;
                var ptresult = new PtResult();
                if (resultSortedDict.TryGetValue(key, out ptresult))
                {
                    if (ptresult.RSSI < -3333)//unconnected
                        innerPTR[key] = kvp.Value;
                }
            }
            theQuickCalcHolder.theDetachedResultPts.SetInnerDict(innerPTR);
            var failcount = 0;
            // Indexed by router, so the arrays need room up to txPoints.Count - 1.
            var totalm = new int[txPoints.Count + 1];
            var unass = new int[txPoints.Count + 1];
            // Each router writes its own files in parallel. It removes its stale .tmp input file,
            // collects the meters now assigned to it in meter index order, counts those above
            // -3333 as assigned, and saves the results and reports.
            Parallel.For(1, txPoints.Count, options, (txidea) =>
            {
                var Label = txPoints[txidea].Label;
                var resultsfs = SetupScalableMesh.GetResultFileForTXOutput(Label);
                var theFilePathi = SetupScalableMesh.GetResultFileForTXInput(Label)+".tmp";

                if (File.Exists(theFilePathi))
                {
                    File.Delete(theFilePathi);
                }
                var myList = new List<PtResult>();
                var myListReportPt = new List<ReportPt>();
                int assinedCount = 0;
                foreach (var ptpair in
                    meterIndexToReportDictionary.OrderBy(i => i.Key))
                {
                    var key = ptpair.Key;
                    var rpt = ptpair.Value;
                    // limit this to one tx's points
                    if (rpt.TxIndex == txidea)
                    {
                        if (resultSortedDict.TryGetValue(key, out PtResult sPt))
                        {
                            myListReportPt.Add(rpt);
                            myList.Add(sPt);
                            if (rpt.rssi > -3333)
                                assinedCount++;
                        }
                        else
                        {
                            failcount++;
                        }
                    }
                }
                totalm[txidea] = myList.Count;
                unass[txidea] = myList.Count - assinedCount;
                ModelParameters.SavePtResultsToFileForTx(myList, Label);
                ModelParameters.SaveReportPtsToFileForTx(myListReportPt, Label);

                });

            // gatherAll passes an empty dictionary, so there this loop changes nothing. From
            // butSyncAFterPassAction, it expects keys 1 and up to be present.
            for (var i = 1; i <Math.Min(dictQSector.Count,txPoints.Count); i++)
            {
                dictQSector[i].unassignedMeters = unass[i];
                dictQSector[i].totalMeters = totalm[i];
            }
            return dictmeterIndexandPtResultNeedsSorting;
        }
        private static int RemoveDeleteIndices(SortedDictionary<int, PtResult> meterSortedDict)
        {
            int removed = 0;
            foreach (int theIndex in meterIndicesToDelete)
                if (meterSortedDict.Remove(theIndex))
                    removed++;
            meterIndicesToDelete = new List<int>();
            return removed;
        }
        #endregion

        /// <summary>
        /// Builds the model-wide outputs from the per-router runs. It syncs, backs up and rewrites
        /// the raw meter points, writes one report point per meter, and merges the same-named node
        /// and link files of all routers. Finally it writes the reports, including the repeater
        /// reports. It returns false, having written nothing, if any router's output file is
        /// missing.
        /// </summary>
        internal static bool gatherAll(ModelParameters model,
            List<LatLongLabelPt> txPoints, quickCalcHolder theQuickCalcHolder)
        {
            var options = new ParallelOptions();
            options.MaxDegreeOfParallelism = Environment.ProcessorCount;
            var indexBaseRep = model.scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            var indexBridgeRep = model.scaleableMeshControl.theCapacityRouting.repeaterBridgeID;
            var Repeaters = new List<int>();
            string TxrLinkDirectory = model.getActiveLinksDirectory();
            string TxrNodesDirectory = model.getActiveNodesDirectory();
            var dictQSector = new Dictionary<int, quickSectorReport>();
            var haveAllResults = false;
            var collatedServingPts
                = runTheMiniSyncStatic(out haveAllResults,  theQuickCalcHolder
                , txPoints, true, ref dictQSector,
                model.scalableMeshData.syncDetatchedToClosestTx);
            if (!haveAllResults)
                return false;
            CreateMeterPoints.MoveFileToBakup(model.getRawPointsFilePath());
            var meterPts
                = new List<MeterPt>(collatedServingPts.Count);
                foreach (var kvp in collatedServingPts.OrderBy(z => z.Key))
                {
                    var meterPtResult = kvp.Value;
                    // Only meters not marked installed go into the raw points file, but every
                    // collated point is checked for the repeater meter types.
                    if (!meterPtResult.isInstalled)
                        meterPts.Add(meterPtResult);
                    var metaindex = meterPtResult.meterTypeID;
                    if (metaindex == indexBaseRep || metaindex == indexBridgeRep)
                        Repeaters.Add(meterPtResult.meterIndex);
            }
            model.saveRawPtsToFile(meterPts);
            model.ModelWasAlteredInSpreadsheet = false;  // since we're putting the revised meter points there
                                            // so no chance that inserted points would be lost
            meterPts = null;

            var meterIndexToReportDict = new SortedDictionary<int, ReportPt>();
            var failCount = 0;
            for (var txid = 1; txid < txPoints.Count; txid++)
            {
                String theLabel = txPoints[txid].Label;
                List<ReportPt> somePtsHere;
                ModelParameters.getReportPtsFromFileAndForceTXIdentity(out somePtsHere,theLabel, txid);
                foreach (var Pt in somePtsHere)
                {

                    {
                        int index = Pt.meterIndex;
                        PtResult thePt;
                        if (collatedServingPts.TryGetValue(index, out thePt))
                        {
                            ReportPt oldpt = new ReportPt();
                            // A meter reported by several routers is counted in failCount. A later
                            // report replaces the stored one only when it comes from the router
                            // the sync assigned. If neither report comes from that router, the
                            // first one seen stays.
                            if (meterIndexToReportDict.TryGetValue(index, out oldpt))
                            {
                                failCount++; // happens for multiply assigned meters
                                if (thePt.txIndex != txid)   // in which case, we need to keep it only from the tx that its
                                    continue; // actually assigned to, and toss the secondary assignments
                            }
                            meterIndexToReportDict[index] = Pt;
                        }
                        //else it was deleted in sync mode by the user, silently discard it
                    }
                }
            }
            // Report points take their coordinates from the synced meter results.
            foreach (var Pt in meterIndexToReportDict)
            {
                int index = Pt.Key;
                PtResult thePt;
                if (collatedServingPts.TryGetValue(
                    index, out thePt))
                {
                    Pt.Value.latitude = thePt.latitude;
                    Pt.Value.longitude = thePt.longitude;
                }
            }
            collatedServingPts.Clear();
            var reportPts = new List<ReportPt>();
            foreach (var kvp in meterIndexToReportDict)
            {
                reportPts.Add(kvp.Value);
            }
            model.SaveAllReportPtsToFile(reportPts);reportPts.Clear();
            // Old merged files are removed first, so no earlier merge is left behind once the new
            // ones are written.
            DeleteAllFilesInDirWithExtenstion(TxrNodesDirectory, "*.txt");
            DeleteAllFilesInDirWithExtenstion(TxrLinkDirectory, "*.txt");
            var fullLinkFiles = new List<string>();
            var fullNodeFiles = new List<string>();
            for (var i = 1; i < txPoints.Count; i++)
            {
                var theLabel = txPoints[i].Label;
                var tnf = SetupScalableMesh.GetNodesDirectoryForTX(theLabel);
                var nodeFiles = Directory.GetFiles(tnf, "*.txt");
                foreach (String nodefile in nodeFiles)
                    fullNodeFiles.Add(nodefile);
                var tlf = SetupScalableMesh.GetLinksDirectoryForTX(theLabel);
                var linkFiles = Directory.GetFiles(tlf, "*.txt");
                foreach (String linkFile in linkFiles)
                    fullLinkFiles.Add(linkFile);
            }
            // Sorting by file name alone, not the full path, puts files with the same name from
            // different routers next to each other for the grouping below.
            fullNodeFiles.Sort((a, b) =>
            {
                return string.Compare(Path.GetFileName(a),
                                            Path.GetFileName(b));
            });
            fullLinkFiles.Sort((a, b) =>
            {
                return string.Compare(Path.GetFileName(a),
                                            Path.GetFileName(b));
            });
            // The start key is meant to match no real file name. For example, with sorted files
            // R1\a.txt, R2\a.txt and R1\b.txt: the first "a" merges the empty group, which returns
            // at once, and starts a new group. The second "a" joins that group. "b" merges both
            // "a" files into TxrNodesDirectory\a.txt and starts its own group, which the call
            // after the loop merges.
            var skeyn = "nonnooo";
            var mergelist = new List<string>();
            foreach (var theFile in fullNodeFiles)
            {
                var thenamenow = Path.GetFileName(theFile);
                if (thenamenow == skeyn)
                {
                    mergelist.Add(theFile);
                }
                else
                {
                    MergeNodeFilesAndWrite(TxrNodesDirectory, mergelist);
                    mergelist.Clear();
                    mergelist.Add(theFile);
                    skeyn = thenamenow;
                }
            }
            MergeNodeFilesAndWrite(TxrNodesDirectory, mergelist);
            var skeyl = "nonnooo";
            mergelist.Clear();
            foreach (var theFile in fullLinkFiles)
            {
                var thenamenow = Path.GetFileName(theFile);
                if (thenamenow == skeyl)
                {
                    mergelist.Add(theFile);
                }
                else
                {
                    MergeLinkFilesAndWrite(TxrLinkDirectory, mergelist);
                    mergelist.Clear();
                    mergelist.Add(theFile);
                    skeyl = thenamenow;
                }
            }
            MergeLinkFilesAndWrite(TxrLinkDirectory, mergelist);
            MakeReports.WriteAllReports(model, meterIndexToReportDict);
            MakeReports.WriteRepeaterReports(model,meterIndexToReportDict,Repeaters);
            return true;
        }
        /// <summary>
        /// Opens the router dialog for the selected router, then recalculates that router and
        /// repaints. "All" does nothing.
        /// </summary>
        void RunRouterViewAndCalc(object sender, EventArgs e)
        {
            {
                if (theSelectedItem <= 0)
                    return;
                RunRouterView();
                lb_sector.SelectedIndex = theSelectedItem;
                UpdateDictforSelected();
                panel1.Invalidate();
            }
        }
        /// <summary>
        /// Fits the view to the selected router, loads the repeater files if the holder has none
        /// yet, and keeps the repeaters inside the router's bounds expanded by 0.25. It then opens
        /// the router dialog. On OK, it copies the dialog's sector report to the selected router
        /// and to every router the dialog altered.
        /// </summary>
        void RunRouterView()
        {
            var useIso = cx_useIsolated.Checked;
            if (theSelectedItem <= 0)
                return;
            QCalcHolder.inputIsolated = null;
            SetViewBounds(theSelectedItem);
            if(!QCalcHolder.theBridgeRepeaters.IsInitialized())
                SetupBridgeRepeaters();
            QCalcHolder.theBridgeRepeaters.seperatePointsInBounds
                (theCurrentPlottingBounds.ExpandBoundsByFraction(0.25));
            if (!QCalcHolder.theBaseRepeaters.IsInitialized())
                SetupBaseRepeaters();
            QCalcHolder.theBaseRepeaters.seperatePointsInBounds
                (theCurrentPlottingBounds.ExpandBoundsByFraction(0.25));
            List<LatLongLabelPt> theTransmitterlist = model.GetTransmittersAsLatLongLabelPts();
            LatLongLabelPt theTX = theTransmitterlist[theSelectedItem];
            var repLabel = new RouterView(QCalcHolder,
                model, theCurrentPlottingBounds, theTX, useIso);
            if (repLabel.ShowDialog() == DialogResult.OK)
            {
                var selectedtx = repLabel.TheQuickCalcHolder.theSelectedIndex;
                        DictQSectorReports[selectedtx]
                            = repLabel.TheQuickCalcHolder.pureMeterQCalc.QSectorReport;
                        SetSectorListboxItem(selectedtx,
                            repLabel.TheQuickCalcHolder.pureMeterQCalc.QSectorReport.getSummary(false));
                var HSpillover = repLabel.TransmittersAlteredByRV;
                // Each altered router is given the same QSectorReport object from the dialog's
                // holder, and its row shows that report's summary.
                foreach (var InHash in HSpillover)
                    {
                        DictQSectorReports[InHash]
                            = repLabel.TheQuickCalcHolder.pureMeterQCalc.QSectorReport;
                        SetSectorListboxItem(InHash,
                            repLabel.TheQuickCalcHolder.pureMeterQCalc.QSectorReport.getSummary(false));
                    }
                // With isolated points in use, the selected router's detached points are pruned
                // against the holder's unconnected list.
                if (useIso)
                    QCalcHolder.theDetachedResultPts.RemoveInnerPointsforTxNotInTheUnconnectedList(
                        theSelectedItem, QCalcHolder.ptsUnconnected);
            }

            panel1.Invalidate();
        }
        /// <summary>
        /// Closing comes from the button's DialogResult of Cancel set in the designer, which ends a
        /// modal ShowDialog.
        /// </summary>
        private void butClose_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Refuses to close while a run is active. Otherwise it writes the detached points to file
        /// and ignores any error from that write.
        /// </summary>
        private void Viewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (RunIsHappening)
            {
                e.Cancel = true;
                MessageBox.Show("Process is still running.");
                return;
            }

            try
            {
                QCalcHolder.theDetachedResultPts.WriteToFile();
            }
            catch (Exception)
            {
            }
        }
        private bool SetupBridgeRepeaters()
        {
         return SetupBridgeRepeatersInner(model, scaleableMeshControl, QCalcHolder);
        }
        private bool SetupBaseRepeaters()
        {
            return SetupBaseRepeatersInner(model,scaleableMeshControl, QCalcHolder);
        }
        /// <summary>
        /// Loads the bridge repeaters into the holder and gives them meter indices starting at
        /// startIndex. The same file with a stored first index reuses that index. Otherwise the
        /// start is the next available index plus 10000, and the model's next available index moves
        /// past the loaded repeaters. For example, 5000 gives a start of 15000, and 30 repeaters
        /// move it to 15030. It returns false, leaving the holder as it was, when the file does not
        /// exist.
        /// </summary>
        internal static bool SetupBridgeRepeatersInner(ModelParameters model, LargeScaleMeshControls scaleableMeshControl, quickCalcHolder QCalc)
        {
            var fileName = scaleableMeshControl.theCapacityRouting.getBridgeRepeaterFilename();
            if (!File.Exists(fileName))
                return false;
            var metertypeIndex = scaleableMeshControl.theCapacityRouting.repeaterBridgeID;
            var used_same_repeater_file =
                scaleableMeshControl.theCapacityRouting.used_bridge_repeater_file == fileName &&
                scaleableMeshControl.theCapacityRouting.bridge_repeater_first_index > 0;
            int startIndex;
            if (used_same_repeater_file)
                startIndex = scaleableMeshControl.theCapacityRouting.bridge_repeater_first_index;
            else
            {
                var kballs = 10000;
                var nextAvailable = model.getNextAvailableIndex(true) + kballs;
                startIndex = nextAvailable;
                scaleableMeshControl.theCapacityRouting.bridge_repeater_first_index = startIndex;
                scaleableMeshControl.theCapacityRouting.used_bridge_repeater_file = fileName;
            }
            double defCHeight = MeterTypeList.GetMeterTypes(QCalc.Model).getDefaultAntennaHeight(metertypeIndex);
            QCalc.theBridgeRepeaters = new RepeaterPts(fileName, true, metertypeIndex, startIndex, defCHeight);
            if (!used_same_repeater_file)
                model.setNextAvailableIndex(startIndex + QCalc.theBridgeRepeaters.getCount());
            return true;
        }
        /// <summary>
        /// Same as the bridge setup, but for base repeaters, with an offset of 20000. For example,
        /// next available 5000 gives a first base index of 25000.
        /// </summary>
        internal static bool SetupBaseRepeatersInner(ModelParameters model, LargeScaleMeshControls scaleableMeshControl, quickCalcHolder QCalc)
        {
            var fileName = scaleableMeshControl.theCapacityRouting.getBaseRepeaterFilename();
            if (!File.Exists(fileName))
                return false;
            var metertypeIndex = scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            var used_same_repeater_file =
                scaleableMeshControl.theCapacityRouting.used_base_repeater_file == fileName &&
                scaleableMeshControl.theCapacityRouting.base_repeater_first_index > 0;
            int startIndex;
            if (used_same_repeater_file)
                startIndex = scaleableMeshControl.theCapacityRouting.base_repeater_first_index;
            else
            {
                var kballs = 20000;
                var nextAvailable = model.getNextAvailableIndex(true) + kballs;
                startIndex = nextAvailable;
                scaleableMeshControl.theCapacityRouting.base_repeater_first_index = startIndex;
                scaleableMeshControl.theCapacityRouting.used_base_repeater_file = fileName;
            }
            double defCHeight = MeterTypeList.GetMeterTypes(QCalc.Model).getDefaultAntennaHeight(metertypeIndex);
            QCalc.theBaseRepeaters = new RepeaterPts(fileName, true, metertypeIndex, startIndex, defCHeight);
            if( !used_same_repeater_file)
                model.setNextAvailableIndex(startIndex + QCalc.theBaseRepeaters.getCount());
            return true;
        }
        private void cx_useIsolated_CheckedChanged(object sender, EventArgs e)
        {
            SolveWithIsolated = cx_useIsolated.Checked;
        }

        private void cx_showEachCalc_CheckedChanged(object sender, EventArgs e)
        {
            drawEachCalc = cx_showEachCalc.Checked;
        }

        private void butReportTopology_Click(object sender, EventArgs e)
        {
            // The list box index is passed as it is: 0 for "all", a router index otherwise, or -1
            // if nothing is selected.
            var index = lb_sector.SelectedIndex;
            var Top = new TopologyReporting(QCalcHolder, index, model.linkRedundancy);
            Top.ShowDialog();
            // This has corrupted the cache files - without centralized triggering, the below is needed - SLOW!
            model.pathManager.StreamingSideways = false;
            model.KillLiveCache();
            model.pathManager.RereadSavedCacheIntoMemory();
        }
        private void butLatentcy_Click(object sender, EventArgs e)
        {
            var index = lb_sector.SelectedIndex;
            LatencyReport lReporter = new LatencyReport(QCalcHolder, index);
            lReporter.ShowDialog();
        }
        int getUnassignedCountFromDictQSectorReports()
        {
            var totalUnassigned = 0;
            foreach (var kvp in DictQSectorReports)
            {
                totalUnassigned += kvp.Value.unassignedMeters;
            }
            return totalUnassigned;
        }
        /// <summary>
        /// Adds all stored sector reports into one summary. It then appends every router row and
        /// the load statistics, and records the total overload that leveling compares. For example,
        /// with routerLoading 400 and overbookingPC 10, the maximum is 440, and a router with 460
        /// meters is overloaded by 20. Checking diagnostics first opens the text pane.
        /// </summary>
        private void butRepoSum_Click(object sender, EventArgs e)
        {
            _ckDiagnostics.Checked = true;
            var overAllQSR = new quickSectorReport(0, "summary");
            var meterTypes = MeterTypeList.GetMeterTypes(model);
            var hoplimit = model.scaleableMeshControl.HopLimit;
            overAllQSR.initReport(meterTypes.getMaxID(), hoplimit, true);
            var overList = new List<String>();
            int numTxs = DictQSectorReports.Count;
            double sumT = 0;
            double sumT2 = 0;
            double launchStr = 0;
            var averageLoading = model.scalableMeshData.routerLoading;
            var maxloading = averageLoading * (1 + model.scalableMeshData.overbookingPC * 0.01);
            foreach (KeyValuePair<int, quickSectorReport> kvp in DictQSectorReports)
            {
                overAllQSR.AddEm(kvp.Value);
                sumT += kvp.Value.totalMeters;
                sumT2 += kvp.Value.totalMeters *  kvp.Value.totalMeters;
                double overbooked = kvp.Value.totalMeters - maxloading;
                if (overbooked > 0)
                {
                    launchStr += overbooked;
                    overList.Add("router (" + kvp.Value.Txid + ") " + kvp.Value.sectorName + " is overloaded by " + overbooked.ToString("######.0#"));
                }
            }
            // Leveling depends on this assignment. LoopFin reads the value after each rerun, and
            // it is only refreshed when this report runs.
            LastReportedOverloadCount = launchStr;
            var lb_item = new List<String>();
            var ssof = overAllQSR.getSummary(true);
            var sosplits = ssof.Split('\n');
            foreach (string ssofx in sosplits)
                lb_item.Add(ssofx);
            for (int i = 1; i < lb_sector.Items.Count; i++)
                lb_item.Add(lb_sector.Items[i].ToString());
            if (numTxs > 0)
            {
                double avg = sumT / numTxs;
                // Population standard deviation computed as sqrt(mean of squares - mean squared).
                // Loads 400 and 460 give a mean of 430, (160000+211600)/2 - 184900 = 900, and a
                // deviation of 30. With the "####.0#" format, a value below 1 such as 0.5 prints
                // as ".5".
                double stdDev = Math.Sqrt((sumT2 / numTxs) - (avg * avg));
                lb_item.Add("Average load is " + avg.ToString("####.0#") + "   Standard Deviation for loading is " + stdDev.ToString("####.0#"));
                lb_item.Add("Number of routers overloaded: " + overList.Count + "   Total router overloading " + launchStr.ToString("####.0#"));
                foreach (string ss in overList)
                    lb_item.Add(ss);

            }
            var completesummary = "";
            foreach (string s in lb_item)
            {
                completesummary += s + "\n";
            }
            // A worker thread writes the text through the update delegate; the UI thread sets it
            // directly.
            if (InvokeRequired)
            {
                rtb_top.Invoke(_UpdateControlTextDelegate
                    , rtb_top,
                    completesummary, false);
                return;
            }
            rtb_top.Text = completesummary;
        }

        /// <summary>
        /// Saves the text pane's current contents, one line per line break, to a file the user
        /// picks. Cancelling the dialog writes nothing.
        /// </summary>
        private void butPrint_Click(object sender, EventArgs e)
        {
            var lb_item = new List<String>();
            var stricks = rtb_top.Text.Split('\n');
            foreach (string stick in stricks)
                lb_item.Add(stick);
            saveFileDialog1.InitialDirectory =
                ALLATIA.Util.DataPath.GetProjectDir();
         saveFileDialog1.DefaultExt = "txt";
         saveFileDialog1.Filter = "TXT files (*.txt)|*.txt|All files (*.*)|*.*";
         if (saveFileDialog1.ShowDialog() == DialogResult.OK)
         {
                    var thefile = saveFileDialog1.FileName;
                    File.WriteAllLines(thefile, lb_item);

                }

        }

        /// <summary>
        /// The diagnostics check box shows or hides the text pane below the plot.
        /// </summary>
        private void _ckDiagnostics_CheckedChanged(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = !_ckDiagnostics.Checked;

        }

        private void studyResultsCtl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the combined report for all stored routers, followed by each router's full
        /// report, with dashed separators between them. It returns without changing the text when
        /// no router has a report yet.
        /// </summary>
        private void butFullReport_Click(object sender, EventArgs e)
        {
            _ckDiagnostics.Checked = true;
            var space = "\n--------------------------------------------------------\n";
            var overAllQSR = new quickSectorReport(0, "summary");
            var meterTypes = MeterTypeList.GetMeterTypes(model);
            var hoplimit = model.scaleableMeshControl.HopLimit;
            overAllQSR.initReport(meterTypes.getMaxID(), hoplimit, true);

            if (DictQSectorReports.Count == 0)
                return;
            foreach (KeyValuePair<int, quickSectorReport> kvp in DictQSectorReports)
            {
                overAllQSR.AddEm(kvp.Value);
            }
            var lb_item = new List<String>();
            var ssof = overAllQSR.ToStringReport().Split('\n');
            foreach (string ssofx in ssof)
                lb_item.Add(ssofx);
            lb_item.Add(space);
            foreach (KeyValuePair<int, quickSectorReport> kvp in DictQSectorReports)
            {
                var ssofi = kvp.Value.ToString().Split('\n');
                foreach (string ssif in ssofi)
                    lb_item.Add(ssif);
                lb_item.Add(space);
            }

            var completesummary = new StringBuilder();
            foreach(var item in lb_item)
            {
                completesummary.AppendLine(item);
            }

            rtb_top.Text = completesummary.ToString();
        }

        /// <summary>
        /// The button is only enabled for a single router, so index 0 does not reach here from the
        /// UI.
        /// </summary>
        private void butRunSpread_Click(object sender, EventArgs e)
        {
            var index = cb_tx_view.SelectedIndex;
            var label = txPoints[index].Label;
            model.RunNewMetersSpreadsheetForTx(label, index);


        }

        /// <summary>
        /// The dialog's result is not read. Any change can only come through the araSetup object
        /// handed to it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var araSetup = scaleableMeshControl.theAutoRepeaterPlacement;
            var araDiag = new AutomatedRepeaterPlacementOptions(araSetup);
            araDiag.ShowDialog();
        }

        private void cx_showZero_CheckedChanged(object sender, EventArgs e)
        {
            scaleableMeshControl.ShowZero = cx_showZero.Checked;
            panel1.Invalidate();
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("RunScalableMesh");
            
        }

        private void butSpreadSheetSync_Click(object sender, EventArgs e)
        {
            butSpreadSheetSyncInner();
        }
        /// <summary>
        /// Makes the router input files match the spreadsheet meters. Each router keeps only the
        /// meters still in the spreadsheet, using the spreadsheet's version of each. Meters that
        /// moved or changed type or antenna height are removed from all caches. Spreadsheet meters
        /// in no router file can, after a prompt, be added to their closest router.
        /// </summary>
        private void butSpreadSheetSyncInner()
        {
            var res = true;
            var unlockTheMeter = new List<int>();
            List<PtResult> rawPtList = model.GetRawPoints();
            var indexAssigned = new HashSet<int>();
            var theMap = new Dictionary<int, PtResult>();
            foreach (var p in rawPtList)
            {
                theMap[p.meterIndex] = p;
            }
            var MissingID = 0;
            var Moved = 0;
            for (var i = 1; i < txPoints.Count; i++)
            {
                string label = txPoints[i].Label;
                List<PtResult> theMetersFromTxFile
                    = ModelParameters.getPtResultsFromFileForTx(label);
                var localMissing = 0;
                var pleaseTOSS_ThisTList = new List<PtResult>();
                foreach (var p in theMetersFromTxFile)
                {
                    indexAssigned.Add(p.meterIndex);
                    // A meter found in the spreadsheet is kept using the spreadsheet's values. A
                    // meter absent from it counts as deleted and is dropped from the router file.
                    if (theMap.TryGetValue(p.meterIndex, out PtResult s))
                    {
                        if (s.latitude != p.latitude ||
                            s.longitude != p.longitude ||
                            s.meterTypeID != p.meterTypeID ||
                            s.Antenna_height != p.Antenna_height)
                        {
                            unlockTheMeter.Add(p.meterIndex);
                        }

                        pleaseTOSS_ThisTList.Add(s);
                        continue;
                    }

                    //we have deleted this one
                    localMissing++;

                }
                MissingID += localMissing;
                Moved += pleaseTOSS_ThisTList.Count;
                    ModelParameters.SavePtResultsToFileForTx(pleaseTOSS_ThisTList, label);
            }
            if (MissingID + unlockTheMeter.Count > 0)
            {
                res = false; //spreadsheet takes precedence
                MessageBox.Show(MissingID + " meters were deleted. "
                    + unlockTheMeter.Count + " meters were moved or had altered meter types");

                if (unlockTheMeter.Count > 0)
                    model.pathManager.RemoveAlteredMetersFromAllCaches(unlockTheMeter);
            }
            int spreadSheetCount = theMap.Count;
            // Moved counts the meters kept across all router files. With 100 spreadsheet meters
            // and 98 kept, the extra ones are those assigned to no router, and each goes to its
            // closest router.
            if (spreadSheetCount > Moved)
            {
                // we need to add points to appropriate sector files
                var addListFile = new Dictionary<PtResult, int>();
                foreach (var kvp in theMap)
                {
                    if (!indexAssigned.Contains(kvp.Key))
                    {
                        var serverIndex = model.pathManager.GetClosestTxIndex(kvp.Value, true);
                        addListFile[kvp.Value] = serverIndex;
                    }
                }
                var dr = MessageBox.Show(addListFile.Count + " points were added to the meters csv file. Do you want to add those to run directories?", "Add meters?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                res = false;
                // Answering No returns before the spreadsheet flag and the CRC are updated, so the
                // change is still detected the next time the form is shown.
                if (dr != DialogResult.Yes) return;
                for (int i = 1; i < txPoints.Count; i++)
                {
                    var label = txPoints[i].Label;
                    var thePtsToAdd = new List<PtResult>();
                    foreach (var toadd in addListFile)
                    {
                        if (toadd.Value == i) thePtsToAdd.Add(toadd.Key);
                    }
                    if (thePtsToAdd.Count > 0)
                        ModelParameters.AddPointstoFileForTx(thePtsToAdd, label);
                }
            }
            model.ModelWasAlteredInSpreadsheet = false;
            model.SetMetersCRCFromfile();
            RefreshViewForAllPoints();
        }

        private void butLevAll_Click(object sender, EventArgs e)
        {
            RouterLoadingAndLeveling rLL = new RouterLoadingAndLeveling(model.scalableMeshData);
            rLL.ShowDialog();
        }

        /// <summary>
        /// Starts leveling. Diagnostics is turned on so each rerun's RunCompleted builds the
        /// summary report, which refreshes the overload count LoopFin compares. LevelCounter limits
        /// the number of rounds. PreLevel must run before LevelGuts, which needs viewTaskOwner.
        /// </summary>
        private void butLeveling_Click(object sender, EventArgs e)
        {
            _ckDiagnostics.Checked = true;
            InLevelingCalculation = true;
            LevelCounter = model.scalableMeshData.LevelingSteps;
            preLoopSelection = cb_tx_view.SelectedIndex;
            PreLevel();
            LevelGuts(preLoopSelection);
        }
        void PreLevel()
        {
            viewTaskOwner = new TaskOwner();
        }
        /// <summary>
        /// Moves meters off overloaded routers and then reruns the routers that changed. With one
        /// router selected, only that router is leveled, and only if its load reaches the maximum.
        /// With "all", every overloaded router is leveled, most loaded first. If nothing moved,
        /// leveling is switched off for "all"; for a single router, the message from levelInner is
        /// shown when it failed.
        /// </summary>
        void LevelGuts(int preloopSelection)
        {
            CANCEL_COUNT = 0;
            var lastCount = LastReportedOverloadCount;
            int swapAttempts = 0;
            bool doAll = (preLoopSelection == 0);
            double averageLoading = model.scalableMeshData.routerLoading;
            // For example, routerLoading 400 with overbookingPC 10 gives a maximum of 440 meters
            // per router.
            double maxloading = averageLoading * (1 + model.scalableMeshData.overbookingPC * 0.01);
            if (!doAll)
            {
                // Reads the selected router's stored report, so that router must already have one
                // in DictQSectorReports.
                if (DictQSectorReports[preLoopSelection].totalMeters < maxloading)
                {
                    MessageBox.Show("Selected router is not overloaded.");
                    return; // if you're not overlaoaded, that was easy;
                }
                string msg = "";
                List<int> fiddles = new List<int>();
                var foundSomething = false;
                Action levelAction = () => { foundSomething = levelInner(preLoopSelection, out msg, out swapAttempts, out fiddles); };
                var name = txPoints[preLoopSelection].Label;
                var overallmessage = "Attempting leveling for " + name;
                viewTaskOwner.RunWithWait(overallmessage, levelAction, true, "Cancel", false);
                if (!foundSomething)
                    MessageBox.Show(msg);
                // The touched router indices are made unique before rerunning, because each move
                // lists both its source router and its destination router.
                if (fiddles.Count > 0)
                {
                    HashSet<int> fiddleHash = new HashSet<int>();
                    foreach(int i in fiddles)
                    {
                        fiddleHash.Add(i);
                    }
                    FirstPassAction(fiddleHash.ToList());
                    return;
                }

            }
            else
            {
                var OverloadedList = new List<quickSectorReport>();
                foreach (var kvp in DictQSectorReports)
                {
                    var amount = kvp.Value.totalMeters;
                    if (amount > maxloading)
                        OverloadedList.Add(kvp.Value);
                }
                if (OverloadedList.Count == 0)
                {
                    LastReportedOverloadCount = 0;
                    SetOverloadStatus();
                    return;
                }
                OverloadedList.Sort((a, b) =>
                        {
                            // Sorted by descending meter count, so the most loaded router is
                            // leveled first and gets first use of the spare capacity.
                            return b.totalMeters - a.totalMeters;
                        });
                var lastMsg = "";
                var thefiddles = new List<int>();
                foreach(var qsr in OverloadedList)
                {
                    List<int> newfiddles = new List<int>();
                    var foundSomething = false;
                    Action levelAction = () => { foundSomething = levelInner(qsr.Txid, out lastMsg, out swapAttempts, out newfiddles); };
                    var name = txPoints[qsr.Txid].Label;
                    var overallmessage = "Attempting leveling for " + name;
                    viewTaskOwner.RunWithWait(overallmessage, levelAction, true, "Cancel", false);
                    thefiddles.AddRange(newfiddles);
                }
                if(thefiddles.Count > 0)
                {
                    HashSet<int> fiddleHash = new HashSet<int>();
                    foreach (int i in thefiddles)
                    {
                        fiddleHash.Add(i);
                    }
                    FirstPassAction(fiddleHash.ToList());

                }
                else
                {
                    inLevelingCalculation = false;
                }
            }
        }
        /// <summary>
        /// Two routers count as in range when the distance between them is less than the sum of
        /// their maximum radii plus the repeater-to-meter hop range. For example, radii 3 and 4
        /// with a hop range of 1 need a distance under 8. Both routers must already have reports.
        /// </summary>
        internal bool AreTxWithinRange(int a, int b)
        {
            double distAtoB = Bearing.getDistance(txPoints[a], txPoints[b]);
            double distA = DictQSectorReports[a].maxRadiusKM;
            double distB = DictQSectorReports[b].maxRadiusKM;
            double distmax = scaleableMeshControl.MaxKMForAllRepeterMeterHops;
            return (distAtoB < distA + distB + distmax);

        }
        /// <summary>
        /// Tries to move meters from one overloaded router to routers with spare capacity, the
        /// least loaded first. Each destination takes up to the smaller of its spare room and the
        /// remaining excess. A meter picked for one destination is not offered to later ones. The
        /// moves are applied to the holder, and the touched routers are returned in selectedList.
        /// </summary>
        bool levelInner(int overloadIndex, out string msg
            , out int swapcount, out List<int> selectedList)
        {
            selectedList = new List<int>();
            swapcount = 0;
            msg = "";
            var theSource = DictQSectorReports[overloadIndex];
            double averageLoading = model.scalableMeshData.routerLoading;
            // Truncated to an int. For example, routerLoading 400 with overbookingPC 10 gives
            // (int)(400 * 1.05) = 420, and only routers below 420 can receive meters.
            int maxloading = (int)(averageLoading * (1 + model.scalableMeshData.overbookingPC * 0.005));
            var destinations = new List<quickSectorReport>();
            foreach (var kvp in DictQSectorReports)
            {
                if (kvp.Value.totalMeters < maxloading)
                    destinations.Add(kvp.Value);
            }
            if (destinations.Count == 0)
            {
                msg = "No routers with excess capacity. (Max load from setup = "
                    + maxloading + ".)";
                return false;
            }
            destinations.Sort((a, b) =>
            {
                return a.totalMeters - b.totalMeters;
            });
            var meterLevelingSwap = new List<MeterPt>[txPoints.Count];
            var repeaterLevelingSwap = new List<MeterPt>[txPoints.Count];
            for(int i = 0; i < txPoints.Count; i++)
            {
                meterLevelingSwap[i] = new List<MeterPt>();
                repeaterLevelingSwap[i] = new List<MeterPt>();
            }
            // For example, a 470-meter source against 420 has an excess of 50, and a 400-meter
            // destination has room for 20, so it takes at most 20. Once the excess reaches zero,
            // later destinations get a limit of zero or less, and attemptLeveling adds nothing for
            // them.
            int excess = theSource.totalMeters - maxloading;
            var alteredTx = new HashSet<int>();
            foreach (var dChild in destinations)
            {
                var eachTxLevelSwaps = new List<MeterPt>();
                var cr = maxloading - dChild.totalMeters;
                var cMaxToAddMeters = Math.Min(cr, excess);

                string fromTX = theSource.sectorName;
                string toTx = dChild.sectorName;

                if(AreTxWithinRange(theSource.Txid,dChild.Txid))
                { 
                    var levelingSwap =
                        attemptLeveling(theSource.Txid, dChild.Txid, false, cMaxToAddMeters);
                    if(levelingSwap == null && CANCEL_COUNT > 3)
                        return false;
                    if (levelingSwap.Count > 0)
                    {
                        foreach (MeterPt metePt in levelingSwap)
                        {
                            // alteredTx holds meter indices. It keeps one meter from being moved
                            // to two destinations.
                            if(!alteredTx.Contains(metePt.meterIndex))
                            {
                                eachTxLevelSwaps.Add(metePt);
                                alteredTx.Add(metePt.meterIndex);
                            }
                        }
                        excess -= eachTxLevelSwaps.Count;
                    }
                    if (eachTxLevelSwaps.Count > 0)
                    {
                        meterLevelingSwap[theSource.Txid].AddRange(eachTxLevelSwaps);
                        repeaterLevelingSwap[dChild.Txid].AddRange(eachTxLevelSwaps);
                    }
                }
            }
            if (alteredTx.Count == 0)
            {
                msg = "No meters assigned to overloaded router "
                    + "were within range of underloaded router. (Range defined in setup "
                    + "as max-router-to-meter-range + hopping-limit "
                    + "* max-meter-to-meter-range.)";
                return false;
            }
            swapcount = alteredTx.Count;
            var selectedSet = new HashSet<int>();
            for (int i = 1; i < txPoints.Count; i++)
            {
                if (meterLevelingSwap[i].Count > 0)
                {
                    // Removal from the source and addition to the destination go through the
                    // shared holder. The returned routers are then rerun to get their new results.
                    QCalcHolder.RemoveSomeMeters(i, meterLevelingSwap[i]);
                    selectedSet.Add(i);
                }
                if (repeaterLevelingSwap[i].Count > 0)
                {
                    QCalcHolder.AddSomeMeters(i, repeaterLevelingSwap[i]);
                    selectedSet.Add(i);
                }
            }
            selectedList = selectedSet.ToList();
            return true;
        }
        /// <summary>
        /// For example, a router hop range of 5, a HopLimit of 4 and a repeater-to-meter range of 1
        /// give 5 + 3 * 1 = 8.
        /// </summary>
        private double getMaxLevelRange()
        {
            return scaleableMeshControl.RouterHopMaxKM + (scaleableMeshControl.HopLimit - 1) * scaleableMeshControl.MaxKMForAllRepeterMeterHops;
        }
        /// <summary>
        /// Maps each parent meter index to the highest hop count among the meters whose parent it
        /// is. Hops are scanned from HopLimit down, and Math.Max keeps the largest value found.
        /// attemptLeveling uses it to judge how many hops a meter and its children would need after
        /// a move.
        /// </summary>
        private Dictionary<int, int> getlastHopMap(Dictionary<int, PtResult> dictMiPtResults)
        {
            var lastHopByMeterIndex = new Dictionary<int, int>();
            var hoplimit = scaleableMeshControl.HopLimit;
            for (var hopqueue = hoplimit; hopqueue > 0; hopqueue--)
            {
                foreach (var meterkvp in dictMiPtResults)
                {
                    if (meterkvp.Value.hops == hopqueue)
                    {
                        var firstTimeSeenly = hopqueue;
                        var theParentIndex = meterkvp.Value.parentIndex;
                        int oldHop;
                        if (lastHopByMeterIndex.TryGetValue(theParentIndex, out oldHop))
                        {
                            firstTimeSeenly = Math.Max(firstTimeSeenly, oldHop);
                        }
                        lastHopByMeterIndex[theParentIndex] = firstTimeSeenly;
                    }
                }
            }
            return lastHopByMeterIndex;
        }
        private List<MeterPt> getAllChildrenMP(PtResult theParent, Dictionary<int, PtResult> dictMiPtResults)
        {
            var toReturn = getAllChildren(theParent, dictMiPtResults);
            var meterPTlist = new List<MeterPt>();
            foreach (var ptRes in toReturn)
            {
                meterPTlist.Add(new MeterPt(ptRes));
            }
            return meterPTlist;
        }
        /// <summary>
        /// Collects a meter's descendants one hop level at a time. Each round keeps the meters at
        /// the next hop whose parent was found in the previous round. For example, a parent at hop
        /// 1 with HopLimit 4 checks hops 2, 3 and 4. An empty round means nothing deeper is found.
        /// </summary>
        private List<PtResult> getAllChildren(PtResult theParent, Dictionary<int, PtResult> dictMiPtResults)
        {
            var toReturn = new List<PtResult>();
            var hoplimit = scaleableMeshControl.HopLimit;
            List<int> lastPath = new List<int>();
            lastPath.Add(theParent.meterIndex);
            for (int hoperparent = theParent.hops + 1; hoperparent <= hoplimit; hoperparent++)
            {
                List<int> thisRound = new List<int>();
                foreach (var meterkvp in dictMiPtResults)
                {
                    if (meterkvp.Value.hops == hoperparent && lastPath.Contains(meterkvp.Value.parentIndex))
                    {
                        thisRound.Add(meterkvp.Value.meterIndex);
                        toReturn.Add(meterkvp.Value);
                    }
                }
                lastPath = thisRound;
            }
            return toReturn;
        }
        /// <summary>
        /// Picks meters of txOver that a meter of txUnder could serve, each taken together with all
        /// its descendants, up to maxNumbertoSwap meters. Candidates are txOver's meters within
        /// reach of txUnder, nearest first. A host must have spare hops, be close enough and pass
        /// the signal-margin check. If cancelled, it returns what it has so far.
        /// </summary>
        internal List<MeterPt> attemptLeveling(int txOver, int txUnder, bool useChildren, int maxNumbertoSwap)
        {
            var percent = 1;
            viewTaskOwner.SetProgressAndText(percent, "AttemptLeveling over:=" + txOver + " under:=" + txUnder);
            var tester = new ClosenessForRepeatersMeters(scaleableMeshControl);
            var label1 = txPoints[txOver].Label;
            var thePtList1 = ModelParameters.getPtResultsFromFileForTx(label1);
            List<PtResult> rawPointsOver;
            var collatedBool = ModelParameters.combineResultsForTx(thePtList1, out rawPointsOver, label1, txOver);
            thePtList1 = rawPointsOver;
            var label2 = txPoints[txUnder].Label;
            var thePtList2 = ModelParameters.getPtResultsFromFileForTx(label2);
            List<PtResult> rawPointsUnder;
            collatedBool = ModelParameters.combineResultsForTx(thePtList2, out rawPointsUnder, label2, txUnder);
            thePtList2 = rawPointsUnder;
            List<PtResult> overPtList = thePtList1;
            // Only meters of the underloaded router below HopLimit can host moved meters, since a
            // host at the limit has no hop left.
            List<PtResult> safeLeaves = FindMetersBelowMaxHop(thePtList2, scaleableMeshControl.HopLimit);
            if (overPtList.Count == 0 || safeLeaves.Count == 0)
            {
                return new List<MeterPt>();
            }
            var dictMiPtResults = ModelParameters.BuildMeterIndexToPtResult(thePtList1);
            var lastHomeMaps = getlastHopMap(dictMiPtResults);
            var newpoints = new List<MeterPt>();
            LatLongPt underTX = txPoints[txUnder];
            {
                List<PtResultI> ptsunder = CreateListWithLocalIndex(safeLeaves, scaleableMeshControl, underTX);
                PtResultI PtResultMin = getFurthestPt(ptsunder);
                // The search radius is the distance to txUnder's furthest host meter plus one
                // repeater-to-meter hop. Over meters outside it cannot reach any host.
                double underdist = Bearing.getDistance(PtResultMin, underTX);
                underdist += scaleableMeshControl.MaxKMForAllRepeterMeterHops;
                List<PtResultI> ptsover = CreateListWithLocalIndex(overPtList, scaleableMeshControl, underTX);
                List<PtResultI> ptssmaller = keepPointsInRange(ptsover, underdist);
                List<PtResultIC> ptsoverChildren
                    = CreateListWithLocalIndexC(overPtList, scaleableMeshControl, underTX);
                SetupChildrenWithLocalIndex(ptsoverChildren);
                
                // Nearest meters to the underloaded router are tried first, so the ones most
                // likely to connect are taken before the limit is reached.
                ptssmaller.Sort((x, y) => { return x.getDistance2M() - y.getDistance2M(); });
                var alreadyAdded = new HashSet<int>();

                var tooManyToSwap = false;

                var localCountInitial = 0;
                var percentOverestimate = 1;
                foreach (PtResultI over in ptssmaller)
                {
                    {
                        // find meters that are worse that can serve this one.
                        var adder = 0;
                        var hoophop = 1;
                        if (lastHomeMaps.TryGetValue(over.meterIndex, out adder))
                        {
                            // For example, a meter at hop 2 whose children are at hop 3 gives 1 +
                            // 3 - 2 = 2 levels that must fit under the new host.
                            hoophop = 1 + adder - over.hops;
                        }
                        if (!alreadyAdded.Contains(over.Local_index))
                        {
                            // Integer percent. For example, the 50th of 200 meters gives 99 * 50 /
                            // 200 = 24. Progress and cancel are checked only when the percent
                            // rises, so at most about 99 times per call.
                            percent = 99 * localCountInitial++ / ptssmaller.Count;
                            if (percent > percentOverestimate)
                            {
                                percentOverestimate = percent;
                                var strAdd = " mets found" + alreadyAdded.Count;
                                viewTaskOwner.SetProgressAndText(percent, "AttemptLeveling over:=" + txOver + " under:=" + txUnder + strAdd);
                                if (viewTaskOwner.IsCancelled())
                                {
                                    // Adds to the count that levelInner checks, and returns the
                                    // meters found so far.
                                    CANCEL_COUNT++;
                                    return newpoints;
                                }
                            }
                            foreach (PtResultI under in ptsunder)
                            {
                                // For example, a host at hop 2 with 2 levels to carry gives 4,
                                // which is under a HopLimit of 5, so it passes the hop check.
                                if (!tooManyToSwap && under.hops + hoophop < scaleableMeshControl.HopLimit
                                    && tester.IsCloseEnough(over, under) &&
                                    QCalcHolder.propManQCH.getMarginAndSignal(over, under, out double margin, txUnder))
                                {
                                    var localChildList
                                    = new List<int>();
                                    localChildList.Add(over.Local_index);
                                    var children 
                                        = getAllchildrenLocal(ptsoverChildren, over.Local_index);
                                    children.Insert(0, over.Local_index);
                                    var numberToAdd = 0;
                                    foreach (var local in children)
                                    {
                                        if (!alreadyAdded.Contains(local))
                                            numberToAdd++;
                                    }
                                    // For example, with 15 meters already taken and 8 new ones in
                                    // this subtree, 23 exceeds a limit of 20. That sets
                                    // tooManyToSwap, and no further meters are added in this call.
                                    if ((alreadyAdded.Count + numberToAdd) > maxNumbertoSwap)
                                    {
                                        tooManyToSwap = true;
                                    }
                                    else
                                    {
                                        foreach (var local in children)
                                        {
                                            if (alreadyAdded.Add(local))
                                                newpoints.Add(ptsoverChildren[local]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return newpoints;

        }
        /// <summary>
        /// Keeps the first MeterPt for each meter index and drops later ones, in input order.
        /// </summary>
        private List<MeterPt> GetUniqueList(List<MeterPt> pts)
        {
            var toAdd = new HashSet<int>();
            var toret = new List<MeterPt>();
            foreach(MeterPt mp in pts)
            {
                if(toAdd.Add(mp.meterIndex))
                    {
                    toret.Add(mp);
                }
            }
            return toret;
        }
        /// <summary>
        /// Returns the point with the largest squared distance. With an empty list, or when every
        /// distance is 0, it returns null.
        /// </summary>
        private PtResultI getFurthestPt(List<PtResultI> pts)
        {
            var furthestSofar = 0.0;
            PtResultI furthestPtReturn = null;
            foreach (PtResultI A in pts)
            {
                var r2 = A.getDistance2KM();
                if (r2 > furthestSofar)
                {
                    furthestPtReturn = A;
                    furthestSofar = r2;
                }
            }
            return furthestPtReturn;
        }
        /// <summary>
        /// Compares squared distances against range squared times 1.01, which allows about 0.5%
        /// more than the range. For a range of 10, the threshold is 101.
        /// </summary>
        private List<PtResultI> keepPointsInRange(List<PtResultI> pts, double rangeKM)
        {
            var thereturn = new List<PtResultI>();
            var thresh = rangeKM * rangeKM * 1.01;
            foreach (PtResultI A in pts)
            {
                if (A.getDistance2KM() < thresh) thereturn.Add(A);
            }
            return thereturn;
        }
        /// <summary>
        /// A leaf here is a meter whose downstream_meters count is 0.
        /// </summary>
        private List<PtResult> FindLeafMeters(List<PtResult> pts)
        {
            var theReturn = new List<PtResult>();
            foreach (PtResult A in pts)
            {
                if (A.downstream_meters == 0) theReturn.Add(A);
            }
            return theReturn;
        }
        /// <summary>
        /// Keeps meters strictly below maxHop, so a meter at exactly maxHop is left out.
        /// </summary>
        private List<PtResult> FindMetersBelowMaxHop(List<PtResult> pts, int maxHop)
        {
            var theReturn = new List<PtResult>();
            foreach (PtResult A in pts)
            {
                if (A.hops < maxHop) theReturn.Add(A);
            }
            return theReturn;
        }
        /// <summary>
        /// Returns the meters that no other meter in the list names as its parent.
        /// </summary>
        private List<PtResult> FindSafeLeafMeters(List<PtResult> Allpts)
        {
            var hash = new HashSet<int>();
            foreach (PtResult A in Allpts)
            {
                hash.Add(A.parentIndex);
            }
            var theReturn = new List<PtResult>();
            foreach (PtResult A in Allpts)
            {
                if (!hash.Contains(A.meterIndex)) theReturn.Add(A);
            }
            return theReturn;
        }
        /// <summary>
        /// Wraps each result with its position in kilometres, projected around point u, and a
        /// repeater flag. Local_index equals the item's position in the returned list, which the
        /// child lookups rely on.
        /// </summary>
        private List<PtResultI> CreateListWithLocalIndex(List<PtResult> pts,
            LargeScaleMeshControls lsmc, LatLongPt u)
        {
            var proj = quickCalcHolder.getTransverseMercatorProjection(u.longitude, u.latitude);
            var bridgeRepID = lsmc.theCapacityRouting.repeaterBridgeID;
            var baseRepID = lsmc.theCapacityRouting.repeaterBaseID;
            var lindex = 0;
            var thereturn = new List<PtResultI>();
            foreach (PtResult A in pts)
            {
                var z = new PtResultI(A);
                z.SetRelativePositionKM(proj);
                var mi = z.meterTypeID;
                z.IsaRepeater = (mi == bridgeRepID || mi == baseRepID);
                z.Local_index = lindex++;
                thereturn.Add(z);
            }
            return thereturn;
        }
        private List<PtResultIC> CreateListWithLocalIndexC(List<PtResult> pts,
            LargeScaleMeshControls lsmc, LatLongPt u)
        {
            var proj = quickCalcHolder.getTransverseMercatorProjection(u.longitude, u.latitude);
            var bridgeRepID = lsmc.theCapacityRouting.repeaterBridgeID;
            var baseRepID = lsmc.theCapacityRouting.repeaterBaseID;
            var lindex = 0;
            var thereturn = new List<PtResultIC>();
            foreach (PtResult A in pts)
            {
                var z = new PtResultIC(new PtResultI(A));
                z.SetRelativePositionKM(proj);
                var mi = z.meterTypeID;
                z.IsaRepeater = (mi == bridgeRepID || mi == baseRepID);
                z.Local_index = lindex++;
                thereturn.Add(z);
            }
            return thereturn;
        }
        /// <summary>
        /// Links each child (hops &gt; 0) to its parent by local index. This depends on Local_index
        /// matching list positions, as CreateListWithLocalIndexC sets it. Calling it twice on the
        /// same list would add every child a second time.
        /// </summary>
        private void SetupChildrenWithLocalIndex(List<PtResultIC> pts)
        {
            var ptsunderDict = new Dictionary<int, int>();
            foreach (var pt in pts)
                ptsunderDict[pt.meterIndex] = pt.Local_index;
            var childPts = 0;
            foreach (var child in pts)
            {
                int parentLocalIndex;
                if (child.hops > 0 && ptsunderDict.TryGetValue(child.parentIndex, out parentLocalIndex))
                {
                    pts[parentLocalIndex].childrenListLocal.Add(child.Local_index);
                    childPts++;
                }
            }
        }
        /// <summary>
        /// Returns all descendants of LI: first its immediate children, then each child's
        /// descendants in turn. For example, if A has children B and C, and B has D, the result for
        /// A is B, C, D. Parent links must form a tree, or the recursion would not end.
        /// </summary>
        private List<int> getAllchildrenLocal(List<PtResultIC> pts, int LI)
        {
            var children = new List<int>();
            var immediateChildren = pts[LI].childrenListLocal;
            if (immediateChildren.Count == 0) return children;
            children.AddRange(immediateChildren);
            foreach (var im in immediateChildren)
            {
                var X = getAllchildrenLocal(pts, im);
                if (X.Count > 0)
                {
                    children.AddRange(X);
                }
            }
            return children;
        }
        /// <summary>
        /// Keeps the meters whose distance to the given router is strictly less than maxLevelRange.
        /// </summary>
        private List<PtResult> FindMetersInRange(List<PtResult> pts, int txIndex,
            double maxLevelRange)
        {
            var tx = model.GetTransmittersAsLatLongLabelPts();
            var thisTx = tx[txIndex];
            var thereturn = new List<PtResult>();
            foreach (PtResult A in pts)
            {
                if (maxLevelRange > Bearing.getDistance(A, thisTx))
                    thereturn.Add(A);
            }
            return thereturn;
        }

        /// <summary>
        /// Once the form is visible, it offers to sync the router files from the meters file if the
        /// spreadsheet or the meters file changed. Answering Yes runs the same sync as the
        /// spreadsheet sync button.
        /// </summary>
        private void Viewer_Shown(object sender, EventArgs e)
        {
            string msg = null;
            if(model.ModelWasAlteredInSpreadsheet)
            {
                msg = "The meters file was altered in the main spreadsheet. \nSelect yes to keep those changes.";
            }else if(model.HasMetersFileChanged())
            {
                msg = "The meters file has changed. \nSelect yes to maintain alterations to meter points file.";
            }
            if (msg != null)
            {
                if(MessageBox.Show(msg, "Do you want to sync meters to spreadsheet?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    butSpreadSheetSyncInner();
                }
            }
        }

        /// <summary>
        /// Signatures for the Invoke calls that let worker threads read and set controls on the UI
        /// thread.
        /// </summary>
        private delegate int GetIndexDelegate(ComboBox theCB);
        private delegate void SelectIndexDelegate(ComboBox theCB, int newIndex);
        private delegate void SetLBItemDelegate(ListBox theLB, int index, string item);
        private delegate void SetupPaintDelegate();
        private delegate void UpdateControlTextDelegate(Control theControl, string text, bool bAppend);
    }
}
