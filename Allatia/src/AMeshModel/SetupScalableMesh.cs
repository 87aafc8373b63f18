/*
 * Runs a two-phase, hop-by-hop connection of meters to routers on a ScalableMesh built from the
 * model, then gives each meter one router and writes per-router result files. A run copies the
 * controls into scalable_setup and grows connections ring by ring in RunPhase1 and then RunPhase2.
 * Each step goes through sm.ConnectNextStep, with sm.connectionsFromPreviousStep as the shared
 * frontier between steps and phases. After both phases, preexisting meters are added, router loads
 * are either leveled by swapping meters or taken from each meter's best router, and leftovers get
 * the nearest router before the files are written. Work runs on a worker thread through
 * theWaitOwner, which also carries progress and the Cancel request, and text and enable updates
 * are marshalled back to the form thread. Static helpers build per-router directories and file
 * paths, and a set of matrix helpers estimates router loads from pairwise meter-sharing counts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using ALLATIA.WinUtil;
using ALLATIA.Util.Help;

namespace AMeshModel
{
	/// <summary>
	/// The form owns one ScalableMesh, created in the constructor. Every run started from this
	/// dialog reuses that mesh and its point lists, so state left by one run is still present for
	/// the next.
	/// </summary>
	public class SetupScalableMesh: Form
	{
		/// <summary>
		/// Holds the caller's model object itself, not a copy, so changes made here are visible to
		/// the caller. Examples are UsingMxxFiles in the constructor and the propagation settings
		/// edited through butEditProp.
		/// </summary>
		internal ModelParameters model;
		/// <summary>
		/// Phases, leveling and file writing all read and reorder this mesh's allPoints list and
		/// its connectionsFromPreviousStep frontier.
		/// </summary>
		private ScalableMesh sm;
        /// <summary>
        /// Per-router fractional meter counts from the latest GetRouterLoading call. It is indexed
        /// by router number, and slot 0 is left at zero.
        /// </summary>
        double[] txLoading;
		int maxHopping;
		/// <summary>
		/// Rebuilt on every LevelByHopDist call. It lists routers whose load is above the leveling
		/// target, and the swap search uses it to pick donor points.
		/// </summary>
		List<int> overloadedTX;
		
		Thread _RunThread;
		ALLATIA.WinUtil.BackgroundThread _BackgroundThread;
    	
		private System.ComponentModel.IContainer components;
		NumericUpDown numPhase1MaxHop;
		NumericUpDown numPhase1MaxKM;
		Label label1;
		Label label2;
		GroupBox groupBox1;
		SplitContainer splitContainer1;
		RichTextBox rtb_log;
        GroupBox groupBox2;
        NumericUpDown numPhase2MaxKM;
        Label label4;
        NumericUpDown numPhase2MaxHop;
        Label label5;
        NumericUpDown numParentsToTrack;
        Label label8;
        RichTextBox rtb_routers;
        NumericUpDown numhopLag;
        Label label6;
        NumericUpDown numRouterLoading;
        Label label7;
        NumericUpDown numOverbooking;
        Label label9;
        Button butRunAll;

        Button butSave;
        Button butCancel;
        Button butEditProp;
        Button butCacheClear;
        Button butLocking;
        Panel _pnlButtons;
        Panel pnlRightSide;
        Panel _pnlLeftSide;
        Button _btnHelp;
        CheckBox _ckDiagnostics;
        /// <summary>
        /// Height of the diagnostics split panel, read once in Load. The diagnostics checkbox
        /// handler adds or subtracts it from the form height.
        /// </summary>
        int SPLITCONTAINER1_HEIGHT;
        ALLATIA.Util.TaskProgress progress;
        /// <summary>
        /// Written after each phase-1 step and read at the start of RunPhase2. Only the value from
        /// phase 1's last step decides whether phase 2 runs.
        /// </summary>
        bool skipphase2;
        /// <summary>
        /// Once the free-space run sets this, SavetheCachesToMemory returns without writing
        /// anything for the rest of the dialog's life.
        /// </summary>
        bool CACHE_IS_UNSAFE = false;
        Panel panel1;
        CheckBox cb_Leveling;
        Button butRunFree;

        /// <summary>
        /// Returns false until the mesh exists, and after that reports the mesh's own flag.
        /// </summary>
        internal bool InitializaionIsValid() 
		{
            // No mesh means setup has not been initialized.
            if (sm == null)
            {
                return false;
            }
			return sm.InitializaionIsValid;
		}

        /// <summary>
        /// The field initializer's instance is replaced in the constructor by a clone of the
        /// model's settings. Every run reads its hop, distance and loading limits from this object
        /// after ControlsToInfo fills it.
        /// </summary>
        public ScalableMeshData scalable_setup = new ScalableMeshData();
        LargeScaleMeshControls qControl = new LargeScaleMeshControls();
        /// <summary>
        /// Log text for the current phase. RunPhase1 sets it to the phase-1 report, and RunPhase2
        /// starts it over with its own header.
        /// </summary>
        string study_return = "";
        /// <summary>
        /// Shared by both run buttons, the phases and the Cancel button. It runs the work on a
        /// worker thread and carries the progress text and the cancellation flag that the hop loops
        /// check after each step.
        /// </summary>
        ALLATIA.Util.TaskOwner theWaitOwner = new ALLATIA.Util.TaskOwner();
        private string txgroup_;
        
		/// <summary>
		/// The order of steps matters here. The transmitter data list is built before the mesh is
		/// created from the same model, and the controls exist only after InitializeComponent,
		/// while their values are filled later in Load.
		/// </summary>
		public SetupScalableMesh(ModelParameters _model, string theGroup)
		{
            txgroup_ = theGroup;
            model = _model;
            // Cleared before the transmitter data list is built and before the mesh is created.
            model.UsingMxxFiles = false;
            model.InitTxDataList(true);
            // A group mismatch only warns; setup continues with the model's data.
            bool b = theGroup == model.selectedTxGroup;
            if (!b)
            {
                MessageBox.Show("GroupSwith==>" + theGroup + " <> " + model.selectedTxGroup);
            }
            // Created after InitTxDataList, so the mesh is built from a model whose transmitter
            // list is already initialized.
            sm = new ScalableMesh(model);
            // The dialog edits a clone. Save copies the controls into scalable_setup, and
            // model.scalableMeshData is not changed here.
            scalable_setup = model.scalableMeshData.CloneScalableMeshData();
            //
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

            Text = "Pre-Process and Sort for TxGroup: "+theGroup;
        }
		
		/// <summary>
		/// Only copies the controls into scalable_setup. The button carries DialogResult.OK, and
		/// scalable_setup is public, so the chosen settings can be read after the dialog closes.
		/// </summary>
		private void butSave_Click(object sender, EventArgs e)
		{
            ControlsToInfo();
		}

        /// <summary>
        /// Runs after the constructor's InitializeComponent and before the form is first shown, so
        /// the controls exist but hold designer defaults until InfoToControls runs.
        /// </summary>
        private void SetupScalableMesh_Load(object sender, EventArgs e)
		{
            // Must be captured before the first toggle below changes the form size.
            SPLITCONTAINER1_HEIGHT = splitContainer1.Size.Height;
            _ckDiagnostics_CheckedChanged(sender,e);
            PropagationForm.ValidatePropagation(model.propagate);
            // A free-space run is offered only when the chosen model is not already free space.
            butRunFree.Enabled = !(model.propagate.prop_model == Propagation.propModel.FreeSpace);
            // Fills the controls from the cloned settings. Each phase later reads them back
            // through ControlsToInfo, so edits made in the dialog take effect on the next run.
            InfoToControls();
            if (model.UsingMxxFiles)
            {
                // If CanInitMxx fails, Load stops here, before txCount and the progress control
                // link are set.
                if (sm.CanInitMxx())
                {
                    rtb_log.Text = "initialize mxx";
                }
                else
                {
                    rtb_log.Text = "failed to initialize mxx";
                    return;
                }
            }
            else
            {
                int numtx = model.txGroupForSetup.Count;
            }
            // The count includes the non-router entry 0, which is why one is subtracted below.
            List<ALLATIA.Geo.LatLng.LatLongLabelPt> txList = model.GetTransmittersAsLatLongLabelPts();
            // Entry 0 of the transmitter list is not a router, so routers are numbered 1..txCount.
            sm.txCount = txList.Count - 1;
            // Links the wait owner to the form's progress bar, so SetProgressAndText calls made
            // during the phases update it.
            theWaitOwner.progressControl = progress;
		}

        /// <summary>
        /// Each value must fit its control's range, because setting NumericUpDown.Value outside
        /// Minimum..Maximum throws ArgumentOutOfRangeException. Most of these controls keep the
        /// default 0..100 range, router loading allows up to 9999999, and hop lag goes down to -1.
        /// </summary>
        private void InfoToControls()
        {
            numPhase1MaxHop.Value = (decimal)scalable_setup.hop_1;
            numPhase1MaxKM.Value = (decimal)scalable_setup.hopDistanceKM_1;
            numPhase2MaxHop.Value = (decimal)scalable_setup.hop_2;
            numPhase2MaxKM.Value = (decimal)scalable_setup.hopDistanceKM_2;
            numParentsToTrack.Value = (decimal)scalable_setup.maxTracking;
            numhopLag.Value = (decimal)scalable_setup.hopLag;
            numRouterLoading.Value = (decimal)scalable_setup.routerLoading;
            numOverbooking.Value = (decimal)scalable_setup.overbookingPC;
            cb_Leveling.Checked = scalable_setup.performLeveling;
        }

        /// <summary>
        /// Called at the start of each phase and of leveling, so settings changed between runs are
        /// picked up. The int casts drop fractions, so an overbooking of 12.5 is stored as 12.
        /// </summary>
        private void ControlsToInfo()
        {
            scalable_setup.hopLag = (int)numhopLag.Value;
            scalable_setup.hop_1 = (int)numPhase1MaxHop.Value;
            scalable_setup.hopDistanceKM_1 = (double)numPhase1MaxKM.Value;
            scalable_setup.hop_2 = (int)numPhase2MaxHop.Value;
            scalable_setup.hopDistanceKM_2 = (double)numPhase2MaxKM.Value;
            scalable_setup.maxTracking = (int)numParentsToTrack.Value;
            scalable_setup.routerLoading = (int)numRouterLoading.Value;
            scalable_setup.overbookingPC = (int)numOverbooking.Value;
            scalable_setup.performLeveling = cb_Leveling.Checked;
            // Keeps the overall hop limit in step with phase 2.
            maxHopping = scalable_setup.hop_2;
        }

        /// <summary>
        /// Used from the worker thread for both log boxes. bAppend chooses between adding to the
        /// existing text and replacing it.
        /// </summary>
        private void UpdateControlText(Control theControl, string text, bool bAppend)
        {
            // Queues the update on the UI thread and returns at once; queued updates run in order.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<Control, string, bool>(UpdateControlText), theControl, text, bAppend);
                return;
            }
            if (bAppend)
            {
                theControl.Text += text;
            }
            else
            {
                theControl.Text = text;
            }
        }

		/// <summary>
		/// Walks every point, asks it for its tied best routers through GetBestHoppers, and adds
		/// each point's share to those routers. It returns a per-router text report, and the counts
		/// come back through txLoading.
		/// </summary>
		internal string GetRouterLoading(int maxGen, out double[] txLoading)
        {
            string stats = "Hopping statistics";
            // Sized txCount + 1 because index 0 is not a router; the report loop starts at 1.
            txLoading = new double[sm.txCount + 1];
            try
            {
                foreach (PtHopResult p in sm.AllPoints)
                {
                    short maxHop;
                    List<int> winners;
                    // A point with no winners matches none of the cases below and adds no load.
                    int numwinners = p.GetBestHoppers(out maxHop, out winners);
                    // Each meter's load is split evenly among its tied best routers. Three winners
                    // get 0.33333 each, so the total is slightly under one. Four or more get 1/n
                    // each, e.g. 0.25.
                    if (numwinners == 1) { txLoading[winners[0]]++; }
                    if (numwinners == 2) { txLoading[winners[0]] += 0.5; txLoading[winners[1]] += 0.5; }
                    if (numwinners == 3) { txLoading[winners[0]] += 0.33333; txLoading[winners[1]] += 0.33333; txLoading[winners[2]] += 0.33333; }
                    if (numwinners > 3)
                    {
                        double u = 1.0 / (double)numwinners;
                        for (int r = 0; r < numwinners; r++)
                        {
                            txLoading[winners[r]] += u;
                        }
                    }
                }
                stats += "\n Approximate Router loading statistics ";
                // Router names come from theTxDataList at the same index, so that list needs at
                // least txCount + 1 entries, or the indexer throws and the catch below returns its
                // failure text.
                for (int i = 1; i <= sm.txCount; i++)
                {
                    string theName = model.theTxDataList[i].sectorName;
                    stats += "\n router" + i + "  " + theName + " loading [" + txLoading[i].ToString("#####.##") + "]";
                }
                stats += "\n\nAbove estimates loading before and swapping.\n ";
                return stats;
            }
            catch (Exception)
            {
                // txLoading is already allocated, so callers still get an array on failure.
                return "failed to level";
            }
		}
        /// <summary>
		/// if using mxx files, then the routers must come from the mxx files.
		/// If so, then we need the various propagation models setup, so we open
		/// the mxx files. hen an mxx is opened, it fills in the transmitter list.
		/// base router and 
		/// </summary>
		/// <returns></returns>
		private bool RunPhase1()
        {
            // Clears the log, then reads the controls so phase 1 runs with the settings currently
            // shown.
            UpdateControlText(rtb_log,"",false);
            ControlsToInfo();
            theWaitOwner.SetText("Selecting meters per router...");

            // Entry 0 counts toward transmitters.Count, so two entries mean exactly one router.
            IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
            // Fewer than two entries means no router exists beyond entry 0.
            if (transmitters.Count < 2)
            {
                MessageBox.Show("The transmitter list needs to be setup properly.\n Please run an mxx file and sync with tx group in propagation dialog");
                return false;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Filled by Init with the number of meters that have a direct connection; it feeds the
            // percent-connected line of the report.
            int numberWithConnection = 0;
            ScalableMesh.ErrorCode theCode = ScalableMesh.ErrorCode.NoError;
            try
            {

                theCode = sm.Init(out numberWithConnection);
            }
            catch (PathLossException pathLossException)
            {
                // Marking the owner cancelled makes the check below abandon phase 1. theCode is
                // still NoError at that point.
                this.theWaitOwner.SetCancellation();
                pathLossException.HandleMessageIfDemo();
            }
            // This check also catches a Cancel pressed while Init was running.
            if (theWaitOwner.IsCancelled())
            {
                return false;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            bool success = false;
            // Any code other than NoError ends phase 1 with false. Three of the codes show a
            // message first, and the rest return without one.
            switch (theCode)
            {
                case ScalableMesh.ErrorCode.NoError:
                    success = true;
                    break;
                case ScalableMesh.ErrorCode.MxxFileDoesntExist:
                    MessageBox.Show("Transmitter data not found.");
                    break;
                case ScalableMesh.ErrorCode.PreexistingPtFileDoesntExist:
                    MessageBox.Show("Preexisting point file not found.");
                    break;
                case ScalableMesh.ErrorCode.PreexistingPtIsOrphan:
                    MessageBox.Show("An preexisting meter point is orphaned.");
                    break;
                default:
                    break;
            }
            string stats = "";
            if (success)
            {
                // The router count leaves out entry 0.
                stats = "Transmitter count is " + (transmitters.Count - 1) + "\n";
                stats += RunHoppingPhase1(scalable_setup.hop_1, scalable_setup.maxTracking, scalable_setup.hopLag, numberWithConnection);
            }
            else
            {
                return false;
            }
            study_return = stats;
            // A cancel inside the hop loop is caught here, so no load report is made and the
            // caller does not go on to phase 2.
            if (theWaitOwner.IsCancelled())
            {
                UpdateControlText(rtb_log, "\nPhase 1 was cancelled\n", true);
                return false;
            }

            // Runs only after a completed phase 1. The load report replaces the routers box, while
            // the phase log is appended to the log box.
            string loadStats = GetRouterLoading(scalable_setup.hop_1, out txLoading);
            UpdateControlText(rtb_routers, loadStats, false);
            UpdateControlText(rtb_log, study_return, true);
            return true;
        }


        /// <summary>
        /// Grows connections outward one hop at a time. Each step passes the previous step's newly
        /// connected points to ConnectNextStep, which returns the next ring. That ring, plus any
        /// preexisting meters recorded at that hop, becomes the frontier for the following step.
        /// </summary>
        private string RunHoppingPhase1(int maxGen, int maxTrack, int hopLag, int numberWithConnection)
        {
            string stats_this_step = "";
            int maxTracking = maxTrack;
            // Passes phase 1's km limit to the model before any step runs.
            model.updatePriorCalcExternal(scalable_setup.hopDistanceKM_1);

            // With no points, the double division gives NaN instead of throwing.
            double pctConnected = ((double)numberWithConnection) * 100.0 / sm.AllPoints.Count;
            stats_this_step += "Direct connection " + numberWithConnection + " out of total meters " + sm.AllPoints.Count + "   percent connected :" + pctConnected.ToString("###.##");
            theWaitOwner.SetText("Run phase 1");
            // Sorted with PtHopResult's default ordering before stepping.
            // WriteOutAssignmentToRouters later puts allPoints back in original index order before
            // writing.
            sm.AllPoints.Sort();
            DateTime theStart = DateTime.Now;
            // Same list object as sm.allPoints, not a copy.
            List<PtHopResult> initialPoints = sm.allPoints;

            // hop_2 is used here only for the progress text and bar, so the display covers both
            // phases as one span.
            int lastHop = scalable_setup.hop_2;
            // Installed meters recorded at hop 0 act as relays from the first step.
            List<PtHopResult> installedAtHop0;
            if (sm.hopToInstalled.TryGetValue(0, out installedAtHop0)) { sm.connectionsFromPreviousStep.AddRange(installedAtHop0); }
            // Hop numbers run from 1 to hop_1. The hop-0 installed meters added above form the
            // starting frontier.
            for (int hopping = 1; hopping <= maxGen; hopping++)
            {
                // The frontier is read fresh on each pass, because the end of the previous pass
                // replaced it with that step's newly connected points.
                List<PtHopResult> previousInstalled = sm.connectionsFromPreviousStep;
                List<PtHopResult> newlyInstalled;
                // maxTrack and maxTracking hold the same value, so their order in the two phase
                // calls does not matter.
                sm.ConnectNextStep(hopping, previousInstalled, initialPoints, out newlyInstalled, scalable_setup.hopDistanceKM_1, maxTrack, maxTracking,theWaitOwner);
                if (theWaitOwner.IsCancelled())
                {
                    UpdateControlText(rtb_log, "Phase 1 was cancelled\n", true);
                    theWaitOwner.SetText("Phase 1 was cancelled");
                    return "Phase 1 was cancelled";
                }

                // Progress uses hop_2 as the denominator, so phase 1 fills only part of the bar.
                // For example, hop_1 3 and hop_2 10 reach 30% at step 3. If hop_2 is below hop_1,
                // hop_1 is the denominator instead.
                int go = 100 * hopping / Math.Max(lastHop, maxGen);
                string txt = "Phase 1, step " + hopping + " of " + lastHop;
                theWaitOwner.SetProgressAndText(go, txt);

                List<PtHopResult> valuesWithHopping;
                // Preexisting meters installed at this hop join the newly connected ones, so the
                // next step can also grow from them.
                if (!sm.hopToInstalled.TryGetValue(hopping, out valuesWithHopping)) { valuesWithHopping = new List<PtHopResult>(); }
                newlyInstalled.AddRange(valuesWithHopping);
                sm.connectionsFromPreviousStep = newlyInstalled;
                int total;
                int atLast;
                // total counts every point with a router entry, and atLast counts those whose
                // minimum hop equals this step.
                getSimpleStatsWithMinHop(hopping, out total, out atLast);
                pctConnected = ((double)total) * 100.0 / sm.AllPoints.Count;
                stats_this_step += "\nNumber at hop[" + hopping + "]  " + atLast + " " + GetUnconnectedAtGen(hopping) + "  total  " + total + "  percent connected :" + pctConnected.ToString("###.##");
                // Only the last step's value survives. Phase 2 is skipped when every meter is
                // connected after the final phase-1 step.
                skipphase2 = total == sm.AllPoints.Count;
            }

            // Wall-clock time from just before the first step, so it includes the time spent
            // building the report text.
            DateTime theStop = DateTime.Now;
            TimeSpan theSpan = theStop - theStart;
            stats_this_step += "\nElapsed time for phase 1:  " + theSpan.ToString();
            return stats_this_step;
        }

        /// <summary>
        /// Continues from sm.connectionsFromPreviousStep as phase 1 left it. It must therefore
        /// follow RunHoppingPhase1 on the same mesh, and it shares the same cancellation owner.
        /// </summary>
        internal bool RunPhase2()
        {
            if (skipphase2)
            {
                theWaitOwner.SetProgressAndText(100, "Skip Phase 2");
                return true;
            }
            // The controls are read again, so any change made between phases takes effect.
            ControlsToInfo();
            theWaitOwner.SetText("long range selection of meters per router...");
            // Phase 2 continues the hop numbering after phase 1. If hop_2 is not greater than
            // hop_1, no step runs.
            int firstHop = scalable_setup.hop_1 + 1;
            int lastHop = scalable_setup.hop_2;
            int maxTracking = scalable_setup.maxTracking;
            double distancePhase2 = scalable_setup.hopDistanceKM_2;
            int maxTrack = maxTracking;
            DateTime theStart = DateTime.Now;
            // Starts over with phase 2's header, since phase 1's text was already appended to the
            // log.
            study_return = "\nStarting second phase:";
            List<PtHopResult> initialPoints = sm.allPoints;
            for (int hopping = firstHop; hopping <= lastHop; hopping++)
            {
                List<PtHopResult> previousInstalled = sm.connectionsFromPreviousStep;
                List<PtHopResult> newlyInstalled;
                // The stepping is the same as in phase 1, except that the phase-2 km limit is
                // used.
                sm.ConnectNextStep(hopping, previousInstalled, initialPoints, out newlyInstalled, distancePhase2, maxTracking, maxTrack,theWaitOwner);
                if (theWaitOwner.IsCancelled())
                {
                    UpdateControlText(rtb_log, "Phase 2 was cancelled\n", true);
                    return false;
                }

                // Inside the loop lastHop is at least firstHop, which is at least 1, so this never
                // divides by zero. For example, step 5 of 10 gives 50%.
                int go = 100 * hopping / lastHop;
                string txt = "Phase 2, step " + hopping + " of " + lastHop;
                theWaitOwner.SetProgressAndText(go, txt);

                List<PtHopResult> justInstalledPts;
                if (!sm.hopToInstalled.TryGetValue(hopping, out justInstalledPts)) { justInstalledPts = new List<PtHopResult>(); }
                newlyInstalled.AddRange(justInstalledPts);
                sm.connectionsFromPreviousStep = newlyInstalled;
                int total = 0;
                int atLastHop = 0;
                // This count includes the preexisting meters added just above, not only those
                // found by ConnectNextStep.
                int foundCount = newlyInstalled.Count();
                getSimpleStatsWithMinHop(hopping, out total, out atLastHop);
                double pctConnected = ((double)total) * 100.0 / sm.AllPoints.Count;
                this.study_return += "\nfound = " + foundCount + " Number at hop[" + hopping + "]  " + atLastHop + " " + GetUnconnectedAtGen(hopping) + "  total  " + total + "  percent connected :" + pctConnected.ToString("###.##");
            }

            DateTime theStop = DateTime.Now;
            TimeSpan theSpan = theStop - theStart;
            study_return += "\nElapsed time for phase 2:  " + theSpan.ToString();
            if (theWaitOwner.IsCancelled())
            {
                UpdateControlText(rtb_log, "Phase 2 was cancelled\n", true);
                return false;
            }

            // The load report reflects assignments after both phases and replaces the report from
            // phase 1.
            string loadStats = GetRouterLoading(scalable_setup.hop_2, out txLoading);
            UpdateControlText(rtb_routers, loadStats, false);
            UpdateControlText(rtb_log, study_return, true);
            return true;

        }

		internal string GetUnconnectedAtGen(int gen)
        {
            int unconnected = 0;
            foreach (PtHopResult p in sm.AllPoints)
            {
                // A negative minimum hop means the meter is not connected. gen does not affect the
                // count.
                int hop = p.getMinHop();
                if (hop < 0) { unconnected++; }
            }
            return " unconnected  " + unconnected;
        }
        /// <summary>
        /// Counts points by minimum hop up to gen, but reports only the count at gen and the
        /// unconnected total. For example, gen 3 needs a count array of 4 slots for hops 0 to 3.
        /// </summary>
        internal string GetHoppingStatsAtGeneration(int gen)
        {
            string stats = "hopping stats";
            int unconnected = 0;
            int[] count = new int[gen + 1];
            foreach (PtHopResult p in sm.AllPoints)
            {
                int hop = p.getMinHop();
                // Hops above gen are ignored, and negative hops count as unconnected. count needs
                // gen + 1 slots for hop values 0..gen.
                if (hop <= gen)
                {
                    if (hop >= 0 && hop <= gen)
                    {
                        count[hop]++;
                    }
                    else { unconnected++; }
                }
            }
            stats += "\nUnconnected count " + unconnected;
            return stats + "hop_" + gen + "[" + count[gen] + "]";
        }

		/// <summary>
		/// A point reached at an earlier hop counts toward total but not toward
		/// numconnectedatMaxHop. Connection is judged here by a non-empty router list, whereas
		/// GetUnconnectedAtGen looks for a negative minimum hop.
		/// </summary>
		private void getSimpleStatsWithMinHop(int gen, out int total, out int numconnectedatMaxHop)
		{
            numconnectedatMaxHop = 0;
            total = 0;
            foreach (PtHopResult p in sm.AllPoints)
            {
                // A meter with no router entries is unconnected and stays out of the total.
                if (p.txhopdist.innerList.Count == 0) { continue; }
                ++total;
                if (p.txhopdist.getMinHop() == gen) {
                    ++numconnectedatMaxHop; 
                }
            }
		}

		/// <summary>
		/// Single-winner meters are counted on the diagonal, multi-winner meters under their first
		/// two winners. stats must be square and cover every router index.
		/// </summary>
		internal void getZeroStats(int dim, ref int[,] stats)
		{
			// Adds to whatever stats already holds, so a caller that wants the counts from a
			// single pass must start from a zeroed array.
			foreach (PtHopResult p in sm.AllPoints)
			{
				short maxHop;
				List<int> winners;
				int numwinners = p.GetBestHoppers(out maxHop,out winners);
				if (numwinners == 1)
				{
					int a = winners[0];
                    ++stats[a,a];
				}
				else if (numwinners > 1)
				{
                    int a = winners[0];
                    int b = winners[1];
					// The pair is recorded in winner order, so [a,b] and [b,a] are separate cells.
					++stats[a,b];
				}
			}
		}

		

		
		/// <summary>
		/// Fills in the distance from the point to each of its candidate routers. Leveling later
		/// compares these distances against the service range when it looks for swaps.
		/// </summary>
		internal void setupDistanceToTx(IReadOnlyList<TransmitterData> transmitters, PtHopResult pt)
		{
			var theList = pt.txhopdist.innerList;
			foreach (var L in theList)
			{
				// L.i indexes the transmitter list, so it must be within the list's range.
				L.distance = Bearing.getDistance(pt, transmitters[L.i].latLong);
			}
		}


        #region File saving stats to Bump the results during network rebuilding
        /// <summary>
        /// For routers 1..n, passes each router's existing input file to
        /// ModelParameters.BumpResultsFile along with the meter-type height map. Entry 0 has no
        /// file.
        /// </summary>
        internal static void BumpAllSmartgridFiles(ModelParameters model, Dictionary<int, float> mapMeterTypeToAntennaHeight)
        {
            List<ALLATIA.Geo.LatLng.LatLongLabelPt> txList = model.GetTransmittersAsLatLongLabelPts();
            for (int i = 1; i < txList.Count; i++)
            {
                string fileResults = SetupScalableMesh.GetResultFileForTXInput(txList[i].Label);
                // Building the path creates the router's directory even when no results file
                // exists.
                if (File.Exists(fileResults))
                {
                    ModelParameters.BumpResultsFile(fileResults, mapMeterTypeToAntennaHeight);
                }
            }
        }

        /// <summary>
        /// Sorts every point into a bucket by AssignedTx, records that value as txIndex, and saves
        /// one file per router, ordered by meterIndex.
        /// </summary>
        private void SaveInputMetersToFiles()
        {
            List<ALLATIA.Geo.LatLng.LatLongLabelPt> txList = model.GetTransmittersAsLatLongLabelPts();
            // Index 0 collects meters with no router; the write loop below never saves it.
            List<PtResult>[] results = new List<PtResult>[txList.Count];
            for (int i = 0; i < txList.Count; i++)
            {
                results[i] = new List<PtResult>();
            }
            foreach (PtHopResult ptRes in this.sm.allPoints)
            {
                // WriteOut runs AssignRoutersToUnassigned first, which replaces values of 0 or
                // less with a non-negative index below txList.Count, so t is a valid bucket here.
                int t = ptRes.AssignedTx;
                ptRes.txIndex = t;
                results[t].Add(new PtResult(ptRes));
            }
            int total = 0;
            // skip the zero entry
            for (int t = 1; t < txList.Count; t++)
            {
                // Ascending meterIndex order in each router's file.
                results[t].Sort(delegate(PtResult pt1, PtResult pt2) { return pt1.meterIndex - pt2.meterIndex; });

                // The router's Label names the per-router file written here.
                ModelParameters.SavePtResultsToFileForTx(results[t], txList[t].Label);
                total += results[t].Count();
            }
            DetachedPts.ResetFile();
        }
		#endregion
        /// <summary>
        /// Builds a map from meterIndex to routerCount out of the list returned by
        /// ScalableMesh.GetSortEssentials.
        /// </summary>
        internal static Dictionary<int,int> GetNumRoutersPerMeterMI()
		{
			Dictionary<int, int> theData = new Dictionary<int, int>();
			var theList  = ScalableMesh.GetSortEssentials();
			foreach (var res in theList)
			{
				// If a meterIndex repeats, the last entry wins.
				theData[res.meterIndex] = res.routerCount;
			}
			return theData;
		}

        /// <summary>
        /// Clears earlier results in the model and restores original point order. It then saves one
        /// SortEssentials entry per point in that order, followed by the edits file and the
        /// per-router meter files.
        /// </summary>
        internal void WriteOutAssignmentToRouters()
        {
            model.ClearAllResults();
            // Phase 1 and leveling both reorder allPoints. They are put back in original order
            // before the sort file and the per-router files are built.
            PtHopResult.RestoreToOriginalIndex(ref sm.allPoints);
            sm.SetRSIIForAllPointsToChosenServerFromMxx();

            List<SortEssentials> SortEssentialsList = new List<SortEssentials>();
            foreach (PtHopResult res in this.sm.AllPoints)
            {
                // The saved entries follow allPoints' restored order, so they line up with meter
                // indexes.
                SortEssentialsList.Add(new SortEssentials(res));
            }
            ScalableMesh.SaveSortEssentialsToFile(SortEssentialsList);
            // Order matters: the edits file, then removal of the detached file, then the router
            // files, which reset the detached file again.
            SetupEditsFile();
            DetachedPts.DeleteDetachedFile();
            model.scaleableMeshControl.GatherHasBeenDone = false;
            SaveInputMetersToFiles();
        }


        private void SetupEditsFile()
        {
            // File.WriteAllLines replaces any existing ScalableMeshEdits.txt with the single line
            // built below.
            var filename = AdvancedMesh.makeFileInSmartGridDir("ScalableMeshEdits.txt");
            // The next free ID is above both the point count and the largest meterIndex. For
            // example, 100 points with a largest index of 120 give 121; indexes 0..99 give 100.
            int nextID =  this.sm.AllPoints.Count - 1;
            for (int i = 0; i < this.sm.AllPoints.Count; i++ )
            {
                if (this.sm.AllPoints[i].meterIndex > nextID)
                {
                    nextID = this.sm.AllPoints[i].meterIndex;
                }
            }
            nextID++;
            List<string> vals = new List<string>();
            vals.Add("nextMeterID =" + nextID);
            File.WriteAllLines(filename, vals.ToArray());

        }
        /// <summary>
        /// Gives each point without a router the router with the smallest straight-line distance.
        /// An installed meter is measured from its ancestor meter, and the per-router counts are
        /// appended to the routers box.
        /// </summary>
        internal void AssignRoutersToUnassigned()
        {
            string results = "\n Making assignments to meters based on min distance to routers";
            List<ALLATIA.Geo.LatLng.LatLongLabelPt> txList = model.GetTransmittersAsLatLongLabelPts();
            int[] theCounter = new int[txList.Count];
            var count = 0;
            for (int p = 0; p < this.sm.AllPoints.Count; p++)
            {
                PtHopResult hopRes = this.sm.AllPoints[p];
                // AssignedTx of 0 or less means unassigned. An installed meter is measured from
                // the meter named by its txName when that meter is found, otherwise from itself.
                if (hopRes.AssignedTx <= 0)
                {
                    double minDist = Double.MaxValue;
                    int indexTx = 0;
                    PtHopResult ancestor = hopRes;
                    if (hopRes.isInstalled)
                    {
                        string ancestorID = hopRes.txName;
                        // Takes the first point whose meterID equals txName. List.Find returns
                        // null when no point matches.
                        PtHopResult foundAncestor = this.sm.allPoints.Find(delegate(PtHopResult item)
                        {
                            return item.meterID == ancestorID;
                        });
                        if (foundAncestor != null) ancestor = foundAncestor;
                    }
                    // A strict less-than keeps the lowest-numbered router when two distances are
                    // equal.
                    for (int t = 1; t < txList.Count; t++)
                    {
                        double dist = Bearing.getDistance(ancestor, txList[t]);
                        if (dist < minDist)
                        {
                            indexTx = t;
                            minDist = dist;
                        }
                    }
                    // indexTx stays 0 if no router entry beyond index 0 exists. Such meters are
                    // then counted at slot 0.
                    theCounter[indexTx]++;
                    hopRes.AssignedTx = indexTx;
                    count++;
                }
            }
            results += "reassignment count:" + count;
            results += "\nmeters with assignment based on distance ";
            // Slot 0 is included, so points that could get no router are reported as well.
            for (int t = 0; t < txList.Count; t++)
            {
                int count2 = theCounter[t];
                if (count2 > 0)
                {
                    results += "\nTXid " + t + "  ," + txList[t].Label + " has " + count2 + " assigns";
                }
            }
            UpdateControlText(rtb_routers, results, true);
        }

        private double getServiceRange()
        {
            // Upper bound for a swap distance: the larger km limit times the larger hop count. For
            // example, 0.5 km and 12 hops give 6 km.
            return (Math.Max((double)this.numPhase1MaxKM.Value, (double)this.numPhase2MaxKM.Value) * Math.Max((int)this.numPhase1MaxHop.Value, (int)this.numPhase2MaxHop.Value));
        }

        /// <summary>
        /// Makes the same initial assignment as the first loop of LevelByHopDist, but without
        /// counting loads or swapping meters.
        /// </summary>
        private void SetupAssignedForNoLeveling()
        {
            IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
            foreach (PtHopResult hopR in this.sm.allPoints)
            {
                // Preexisting installed meters keep the router they already had.
                if (hopR.isInstalled) { hopR.AssignedTx = hopR.txIndex; continue; }
                setupDistanceToTx(transmitters, hopR);
                // A meter with a single candidate router is locked to it, so the swap loop skips
                // it. If hd is null, the lock is still applied but AssignedTx is left unchanged.
                if (hopR.txhopdist.getCount() == 1)
                {
                    HopAndDistance hd;
                    int tx = hopR.getFirstTX(out hd);
                    hopR.LockToTxID(tx);
                    if (hd != null)
                    {
                        hopR.AssignedTx = tx;
                        hopR.hops = hd.hop;
                    }

                }
                else if (hopR.txhopdist.getCount() > 0)
                {
                    // A point with no candidate routers keeps its current AssignedTx, and
                    // AssignRoutersToUnassigned handles it later if that value is 0 or less.
                    IHopAndDistance hd = hopR.getBestTXHopAndDistance();
                    hopR.AssignedTx = hd.i;
                    hopR.hops = hd.hop;
                }
            }
        }
        /// <summary>
        /// Assigns each point its best router, counts the load per router, and splits routers into
        /// those above and those below the target. It then collects at most one swap per movable
        /// point on an overloaded router and applies the sorted swaps while the live counts still
        /// allow them.
        /// </summary>
        private void LevelByHopDist()
        {
            // Lag and range are read from the controls before ControlsToInfo; they hold the same
            // values the settings will get.
            int lag = (int)this.numhopLag.Value;
            // The range is the larger km limit times the larger hop count from the controls, and
            // it bounds how far away a swap target may be.
            double serviceRangeKM = getServiceRange();

            ControlsToInfo();
            double rlDouble = (double)scalable_setup.routerLoading;
            // Leveling target adds half of the overbooking percent. For example, routerLoading 500
            // and overbookingPC 20 give 500 + 20 * 500 * 0.005 = 550. The overbooking control
            // shows one decimal, but ControlsToInfo stores it as an int, so any fraction is
            // dropped first.
            int rlAdjustedForOverload = (int)(rlDouble + (scalable_setup.overbookingPC * rlDouble * 0.005));
            string stats = "Leveling target is set for" + scalable_setup.routerLoading + "  after including half of overbooking," + rlAdjustedForOverload;
            double rangeMax = scalable_setup.serviceRange;
            IReadOnlyList<TransmitterData> transmitters = model.GetTransmitters();
            DateTime startLevel = DateTime.Now;
            foreach (PtHopResult hopR in this.sm.allPoints)
            {
                if (hopR.isInstalled) {hopR.AssignedTx = hopR.txIndex; continue; }
                setupDistanceToTx(transmitters, hopR);
                if (hopR.txhopdist.getCount() == 1)
                {
                    HopAndDistance hd;
                    int tx = hopR.getFirstTX(out hd);
                    hopR.LockToTxID(tx);
                    if (hd != null)
                    {
                        hopR.AssignedTx = tx;
                        hopR.hops = hd.hop;
                    }

                }
                else if (hopR.txhopdist.getCount() > 0)
                {
                    IHopAndDistance hd = hopR.getBestTXHopAndDistance();
                    hopR.AssignedTx = hd.i;
                    hopR.hops = hd.hop;
                }
            }

            // Built after the first pass, so it counts the final initial assignment of every
            // point, including installed ones.
            int[] loading = new int[transmitters.Count];
            foreach (PtHopResult hopR in this.sm.AllPoints)
            {
                // Index 0 counts meters with no router. AssignedTx must lie in
                // 0..transmitters.Count-1.
                loading[hopR.AssignedTx]++;
            }
            overloadedTX = new List<int>();
            // Routers strictly below the target. Only these can receive a swap.
            List<int> notloaded = new List<int>();
            int totaloverload = 0;
            for (int t = 1; t < transmitters.Count; t++)
            {
                string sectorName = transmitters[t].sectorName;
                stats += "\n router" + t + "  " + sectorName + " loading [" + loading[t].ToString("#####.##") + "]";
                // A router exactly at the target is neither overloaded nor a receiver of swaps.
                if (loading[t] > rlAdjustedForOverload)
                {
                    overloadedTX.Add(t);
                    int over = loading[t] - rlAdjustedForOverload;
                    stats += "  Overloaded by " + over;
                    totaloverload += over;
                }
                else if (loading[t] < rlAdjustedForOverload)
                {
                    notloaded.Add(t);
                }
            }
            stats += "\nTotal overload is " + totaloverload;

            // A negative lag skips swapping entirely. The lag control's minimum is -1 for this
            // purpose.
            if (lag >= 0)
            {
                // The swap index recorded below is a position in this sorted order. allPoints must
                // not be reordered between collecting the swaps and applying them.
                PtHopResult.SortPointsForBest(ref this.sm.allPoints);

                List<hopSwap> swaps = new List<hopSwap>();
                for (int indx = 0; indx < this.sm.AllPoints.Count; indx++)
                {
                    PtHopResult p = this.sm.AllPoints[indx];
                    // Installed points, locked points, and points on a router that is not
                    // overloaded are left where they are.
                    if (p.isInstalled) { continue; }
                    if (p.IsLocked()) { continue; }
                    if (!overloadedTX.Contains(p.AssignedTx)) { continue; }

                    List<hopSwap> s = getSwapsForPt(indx, p, notloaded, serviceRangeKM,lag);
                    if (s.Count > 0)
                    {
                        // Each point contributes at most one swap: the one whose target router had
                        // the lowest load when the swaps were collected. Loads are not updated
                        // during collection.
                        swaps.Add(extractLeastUnderLoadedSwap(loading, s));
                    }
                }
                if (swaps.Count == 0)
                {
                    stats += "\nNo swapping of intial router assignment is possible if all sectors are overloaded.";
                }
                else
                {
                    stats += "\nThe swapping count" + swaps.Count;
                    // hopSwap.Comparer sets the order in which swaps are applied, so it decides
                    // which candidates are used first once a donor's surplus runs out.
                    SortTheSwapz(ref swaps);

                }
                // Swaps are applied in sorted order, and each one re-checks the live counts. A
                // router stops giving meters once it is down to the target, and stops taking them
                // once it reaches it. For example, with a target of 550 and a donor at 560 holding
                // 15 candidate swaps, only the first 10 are applied.
                for (int i = 0; i < swaps.Count; i++)
                {
                    hopSwap theSwap = swaps[i];
                    if (loading[theSwap.from] > rlAdjustedForOverload
                        && loading[theSwap.to] < rlAdjustedForOverload)
                    {
                        loading[theSwap.to]++;
                        loading[theSwap.from]--;
                        // Only AssignedTx changes for the moved point; its hops value is still the
                        // one set by the first pass.
                        this.sm.AllPoints[theSwap.index].AssignedTx = theSwap.to;
                    }
                }


            }


            // Reset so the second report sums excess loads after swapping only.
            totaloverload = 0;
            stats += "\nLoading after permitted swapping";
            for (int t = 1; t < transmitters.Count; t++)
            {
                // Names are read from theTxDataList at the same index as transmitters.
                string sectorName = model.theTxDataList[t].sectorName;
                stats += "\n router" + t + "  " + sectorName + " loading [" + loading[t].ToString("#####.##") + "]";
                if (loading[t] > rlAdjustedForOverload)
                {
                    int over = loading[t] - rlAdjustedForOverload;
                    stats += "  Overloaded by " + over;
                    totaloverload += over;
                }
            }
            stats += "\nTotal overload is " + totaloverload;
            int unassignedCount = 0;
            for (int i = 0; i < sm.AllPoints.Count; i++)
            {
                // Meters still at 0 here get a router in AssignRoutersToUnassigned, which WriteOut
                // runs next.
                if (sm.AllPoints[i].AssignedTx == 0) unassignedCount++;
            }

            stats += "\nTotal unassigned count is " + unassignedCount;
            UpdateControlText(rtb_routers, stats, true);
        }

        /// <summary>
        /// Keeps, in input order, the swaps whose getHopDrop is at most maxHopDropPermitted.
        /// </summary>
        private List<hopSwap> FilterSwapsPerMaxDrop(List<hopSwap> swapz, int maxHopDropPermitted)
        {
            List<hopSwap> retList = new List<hopSwap>();
            foreach (hopSwap h in swapz)
            {
                if (h.getHopDrop() <= maxHopDropPermitted)
                {
                    retList.Add(h);
                }
            }
            return retList;
        }

        /// <summary>
        /// List.Sort is not stable, so swaps that compare equal may end up in any order relative to
        /// each other.
        /// </summary>
        private void SortTheSwapz(ref List<hopSwap> swapz)
        {
            swapz.Sort(delegate(hopSwap a, hopSwap b)
            {
                return hopSwap.Comparer(a, b);
            });
        }

        private hopSwap extractLeastUnderLoadedSwap(int[] loading, List<hopSwap> tempswaps)
        {
            // The list must be non-empty. On ties, the earliest swap wins.
            int minloaded = loading[tempswaps[0].to];
            int which = 0;
            for (int i = 1; i < tempswaps.Count; i++)
            {
                // For example, targets 4 and 7 with loads 300 and 280 select the swap to router 7.
                if (loading[tempswaps[i].to] < minloaded) { minloaded = loading[tempswaps[i].to]; which = i; }
            }
            return tempswaps[which];
        }
        /// <summary>
        /// indx is stored in each hopSwap so the move can be applied later by position in
        /// allPoints. The from, hop and distance fields record the point's current router for
        /// comparison.
        /// </summary>
        private List<hopSwap> getSwapsForPt(int indx, PtHopResult p, List<int> underLoaded, double maxRange,int hopLag)
        {
            List<hopSwap> swaps = new List<hopSwap>();
            int from = p.AssignedTx;
            // never inherit an orphan to swap unless the TX is invalid and we are setting it to a valid TX.
            if (from == 0) { return swaps; }
            // No entry for the current router means this meter has no swap candidates.
            HopAndDistance am = p.txhopdist.getHopforTx(from);
            if (am !=null)
            {
                foreach (var k in p.txhopdist.innerList)
                {
                    // A target router qualifies only if it is underloaded, closer than the service
                    // range, and at no more than the current hop plus the lag. For example,
                    // current hop 3 with lag 1 allows target hops up to 4; lag 0 allows no worse
                    // hop.
                    if (underLoaded.Contains(k.i) && k.distance < maxRange && k.hop <= am.hop + hopLag)
                        swaps.Add(new hopSwap(indx, from, am.hop, am.distance, k.i, k.hop, k.distance));
                }
            }
            return swaps;
        }


        /// <param name="dim"></param>
        /// <param name="stats"></param>
        /// <param name="solution"></param>
        /// <param name="maxLoad"></param>
        internal string UpdateSolutionforRouter(int theRouter, int dim, int[,] stats, ref double[,] solution, double maxLoad)
        {

            string retString = "no changes";
            // solution[i,j] is the share of meters split between routers i and j that goes to i;
            // solution[j,i] is kept as 1 minus it.
            double[] txLoading = EvaluateTxLoading(dim, stats, solution);
            int[] availRoom = new int[dim];
            double[] rtrLoadAdj = new double[dim];
            // Spare room is truncated to whole meters and never negative.
            for (int i = 1; i < dim; i++)
            {
                // For example, maxLoad 100 and a load of 96.7 leave room for 3 whole meters.
                double available = (maxLoad - txLoading[i]);
                if (available > 0) availRoom[i] = (int)(available);
                else availRoom[i] = 0;
            }
            double overload = txLoading[theRouter] - maxLoad;
            double reduction = 0;
            for (int i = 1; i < dim; i++)
            {
                if (i != theRouter)
                {
                    // calculate how much reduction is needed for this one.
                    int initialLoading1 = (int)(stats[theRouter, i] * solution[theRouter, i]);
                    // If the other router has room for the whole shared load, all of it may move.
                    // Otherwise only the fraction that fits may move.
                    if (availRoom[i] > initialLoading1)
                    {
                        rtrLoadAdj[i] = solution[theRouter, i];
                        reduction += initialLoading1;
                    }
                    else if (initialLoading1 == 0)
                    {
                        rtrLoadAdj[i] = 0.000;
                    }
                    else
                    {
                        // For example, room 3 against a shared load of 6 gives ratio 0.5, so half
                        // of the current share may move.
                        double ratio = (double)availRoom[i] / initialLoading1;
                        rtrLoadAdj[i] = ratio * solution[theRouter, i];
                        reduction += availRoom[i];
                    }
                }
            }
            // Less than one meter can move, so the solution is left as is.
            if (reduction < 1)
            {
                return retString;
            }
            // Capped at 1 so no more than the movable amount is shifted. For example, overload 30
            // with 60 movable gives scale 0.5.
            double scale = overload / reduction;
            if (scale > 1) scale = 1.0;
            retString = "";
            for (int i = 1; i < dim; i++)
            {
                if (i != theRouter)
                {
                    double currSolution = solution[theRouter, i];
                    // For example, a share of 0.8 with adjustment 0.4 and scale 0.5 becomes 0.6,
                    // and the partner's cell becomes 0.4.
                    double newSolution = currSolution - (rtrLoadAdj[i] * scale);
                    solution[theRouter, i] = newSolution;
                    solution[i, theRouter] = 1.0 - newSolution;
                    retString += i + "[" + (newSolution).ToString(" ##.0## ") + "],";
                }
            }

            return retString;

        }


        /// <summary>
        /// Each router's load is the sum of its row in stats times its row in solution, plus the
        /// diagonal. Row and column 0 are skipped. For example, stats[1,2] 10 at share 0.6 plus
        /// stats[1,1] 5 at share 1 give 11.
        /// </summary>
        internal double[] EvaluateTxLoading(int dim, int[,] stats, double[,] solution)
        {
            double[] routerLoading = new double[dim];
            for (int i = 1; i < dim; i++)
            {
                for (int j = 1; j < dim; j++)
                {
                    if (i != j)
                    {
                        routerLoading[i] += stats[i, j] * solution[i, j];
                    }

                }
                // The diagonal, for meters with a single router, is added once outside the pair
                // loop.
                routerLoading[i] += stats[i, i] * solution[i, i];
            }
            return routerLoading;
        }
        /// <summary>
        /// Computes the same row sums as EvaluateTxLoading and returns their total excess over
        /// maxLoad. For example, loads 120 and 80 against 100 give 20.
        /// </summary>
        internal double EvaluateTxLoadingSolution(int dim, int[,] stats, double[,] solution, double maxLoad)
        {
            double[] routerLoading = new double[dim];
            double overload = 0;
            for (int i = 1; i < dim; i++)
            {
                for (int j = 1; j < dim; j++)
                {
                    if (i != j)
                    {
                        routerLoading[i] += stats[i, j] * solution[i, j];
                    }

                }
                routerLoading[i] += stats[i, i] * solution[i, i];
                // Only excess above maxLoad is summed; spare room on other routers does not offset
                // it.
                double ov = routerLoading[i] - maxLoad;
                if (ov > 0)
                {
                    overload += ov;
                }
            }
            return overload;
        }


        /// <summary>
        /// Runs the whole setup through sm.RunSimple on the caller's task owner, without the phased
        /// steps or the dialog's controls. On success it assigns routers and writes the files.
        /// </summary>
        internal bool RunSetupWithNoDialog(ALLATIA.Util.TaskOwner taskOwner, out string message)
        {
            // Reset before the run, as in the dialog's own run buttons.
            this.model.SetMetersCRCFromfile();
            this.model.ModelWasAlteredInSpreadsheet = false;
            bool taskRunSuccess = false;
            string msg = "";
            // The lambda writes taskRunSuccess and msg, and both are read after RunWithWait
            // returns.
            Action run = () => { taskRunSuccess = sm.RunSimple(taskOwner, scalable_setup, out msg); };

            var txt = "Running setup process";
            taskOwner.RunWithWait(txt, run, true, "Cancel", false);
            message = msg;
            if (taskRunSuccess)
            {
                // This path never levels; assignment comes straight from the best hop and
                // distance.
                SetupAssignedForNoLeveling();
                WriteOut();
            }
            return taskRunSuccess;
        }

        private void butRunAll_Click(object sender, EventArgs e)
        {
            try
            {
                // The controls are disabled before the worker starts, so settings cannot change
                // during the run; RunCompleted turns them back on.
                EnableControls(false);
                var r = new Action(() =>
                    {
                        this.model.SetMetersCRCFromfile();
                        this.model.ModelWasAlteredInSpreadsheet = false;
                        // Each stage returns early if it fails, so WriteOut runs only after both
                        // phases have succeeded.
                        bool success = RunPhase1();
                        if (!success)
                        {
                            return;
                        }
                        success = RunPhase2();
                        // Caches are written even when phase 2 was cancelled, before its result is
                        // checked.
                        SavetheCachesToMemory();
                        if (!success)
                        {
                            return;
                        }
                        // Preexisting meters join allPoints only after both phases, so they are
                        // assigned and written out along with the rest.
                        this.addPreexistingPtsToAllPoints();
                        if (scalable_setup.performLeveling)
                        {
                            LevelByHopDist();
                        }
                        else
                        {
                            SetupAssignedForNoLeveling();
                        }
                        // Router assignment and file writing run last, after every point,
                        // including preexisting ones, has its initial AssignedTx.
                        WriteOut();
                    });
                // Runs on a worker through theWaitOwner. UI updates go through UpdateControlText
                // and EnableControls, and RunCompleted re-enables the controls.
                theWaitOwner.RunWithCallback("Running...", true, r, this.RunCompleted, false);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Sync issue in running setup\n" + ex.Message);
            }
        }

        /// <summary>
        /// The completion callback for the normal run; it turns every control back on.
        /// </summary>
        private void RunCompleted(ALLATIA.Util.TaskOwner w)
        {
            EnableControls(true);
        }
        private void RunCompletedRestoreProp(ALLATIA.Util.TaskOwner w)
        {
            EnableControls(true);
            // After a free-space run, the normal run stays disabled.
            butRunAll.Enabled = false;
        }

        private void EnableControls(bool bEnable)
        {
            if (this.InvokeRequired)
            {
                // Synchronous here, unlike the queued BeginInvoke used for text updates.
                this.Invoke(new Action<bool>(EnableControls), bEnable);
                return;
            }
            
            _pnlButtons.Enabled = bEnable;
            _pnlLeftSide.Enabled = bEnable;
            pnlRightSide.Enabled = bEnable;
            butSave.Enabled = bEnable;
            butRunAll.Enabled = bEnable;
            // The free-space button stays off when the model already uses free space.
            butRunFree.Enabled = bEnable && !(model.propagate.prop_model == Propagation.propModel.FreeSpace);
		}

        /// <summary>
        /// Appends the installed meters from every hop entry of hopToInstalled to allPoints.
        /// </summary>
        private void addPreexistingPtsToAllPoints()
        {
            foreach (var p in this.sm.hopToInstalled)
            {
                var hopNdPts = p.Value;
                this.sm.allPoints.AddRange(hopNdPts);
            }
        }
		/// <summary>
		/// The order of the two calls matters. Points without a router get one first, so every
		/// AssignedTx is 0 or more before the files are sorted into buckets by it.
		/// </summary>
		private void WriteOut()
		{

            AssignRoutersToUnassigned();
            WriteOutAssignmentToRouters();
		}
		
		/// <summary>
		/// Sets the shared cancellation flag, which the hop loops check after each step. The button
		/// also carries DialogResult.Cancel.
		/// </summary>
		private void butCan_Click(object sender, EventArgs e)
		{
            this.theWaitOwner.SetCancellation();
		}
        /// <summary>
        /// Shows the propagation dialog on a cloned model. On Yes or OK it copies the propagation
        /// settings and the three values chosen in the dialog back into _model, then resets the
        /// given manager. It returns whether the user confirmed.
        /// </summary>
        internal static bool SetupMxxAndTxGroupForModel(ManagedPropagation propMan, ref ModelParameters _model)
        {
            // Edits go to a clone and are copied back only on Yes or OK.
            ModelParameters new_model = _model.CloneModelParameters();
            PreparePropagation prepForm = new PreparePropagation(propMan, new_model, false, true, false);
            var result = prepForm.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.Yes || result == System.Windows.Forms.DialogResult.OK)
            {
                _model.propagate = new_model.propagate.ClonePropagation();
                _model.propagate.getTMDirect = prepForm.GetTMDirect();
                _model.propagate.selected_tx_group = prepForm.GetSelectedTXGroup();
                _model.propagate.initial_sector_range = prepForm.GetSectorRange();
                if (propMan != null)
                {
                    // The existing manager is reset to the updated model and propagation settings.
                    propMan.ResetManagedPropagation(_model, _model.propagate, false);
                }
                else
                {
                    propMan = new ManagedPropagation(_model);
                }
                return true;
            }
            return false;
        }
		#region Cache control mechanism
		private void butEditProp_Click(object sender, EventArgs e)
		{
            // On confirmation this updates model.propagate in place, and the free-space button is
            // then checked again against the new propagation model.
            SetupMxxAndTxGroupForModel(this.sm.propManSC, ref model);
            butRunFree.Enabled = !(model.propagate.prop_model == Propagation.propModel.FreeSpace);
        }
		/// <summary>
		/// Writes propagation cache files for the current transmitter list. It needs a mesh
		/// propagation manager, a path manager and at least one router beyond entry 0.
		/// </summary>
		private void SavetheCachesToMemory()
		{
            if (CACHE_IS_UNSAFE)
            {
                return;
            }
            if (sm.propManSC != null && model.pathManager != null && model.theTxDataList.Count > 1)
            {
                // With a single sector name, no cache files are written.
                if (model.pathManager.usingSingleSectorName)
                {
                    return;
                }
                theWaitOwner.SetText("Writing Cache");
                model.pathManager.WriteAllCacheFiles(model.theTxDataList);
            }
		}
		
		/// <summary>
		/// Caches are also written when the dialog closes, subject to the same checks.
		/// </summary>
		private void SetupScalableMesh_FormClosed(object sender, FormClosedEventArgs e)
		{
			SavetheCachesToMemory();
		}
		/// <summary>
		/// Deletes the cache files through the model's path manager.
		/// </summary>
		private void butCacheClear_Click(object sender, EventArgs e)
		{
            if (sm == null)
            {
                return;
            }
            // Cache files are deleted only when a propagation manager exists.
            if (sm.propManSC == null)
            {
                return;
            }
            model.pathManager.DeleteAllCacheFiles();
        }

        private void butLocking_Click(object sender, EventArgs e)
        {
            MeterLockEditor lockEditor = new MeterLockEditor(model);
            DialogResult r = lockEditor.ShowDialog();
            if (r == DialogResult.OK)
            {
                // The locking editor writes into the model's settings, so the two flags are copied
                // into the clone for the next run.
                this.scalable_setup.useLocking = this.model.scalableMeshData.useLocking;
                this.scalable_setup.lockDownstreamMeters = this.model.scalableMeshData.lockDownstreamMeters;
            }
        }
		#endregion
        #region UI Controls
        private void _ckDiagnostics_CheckedChanged(object sender, EventArgs e)
        {
            splitContainer1.Visible = _ckDiagnostics.Checked;

            // The form grows or shrinks by the diagnostics panel height. Load calls this while
            // unchecked, so the form first shrinks by the height captured just before.
            int directionFactor = _ckDiagnostics.Checked ? 1 : -1;
            Size = new Size(Size.Width, Size.Height + (SPLITCONTAINER1_HEIGHT * directionFactor));
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("SetupScalableMesh");
        }
        #endregion

        /// <summary>
        /// The path is the router's directory plus \nodes.
        /// </summary>
        internal static string GetNodesDirectoryForTX(string label)
        {
            // Directory.CreateDirectory also creates any missing parent directories.
            string dir1 = SetupScalableMesh.GetDirectoryForTX(label) + "\\nodes";
            // These path getters create missing directories as a side effect.
            if (!Directory.Exists(dir1))
            {
                Directory.CreateDirectory(dir1);
            }
            return dir1;

        }
        internal static string GetLinksDirectoryForTX(string label)
        {
            string dir1 = SetupScalableMesh.GetDirectoryForTX(label) + "\\links";
            if (!Directory.Exists(dir1))
            {
                Directory.CreateDirectory(dir1);
            }
            return dir1;
        }
        /// <summary>
        /// label is used as a directory name as it stands, so it must be valid in a file path.
        /// </summary>
        internal static string GetDirectoryForTX(string label)
        {
            string dir1 = GetScalableMeshDirectory() + "\\" + label;
            if (!Directory.Exists(dir1))
            {
                Directory.CreateDirectory(dir1);
            }
            return dir1;
        }
        /// <summary>
        /// Creates the router's directory but not the file itself.
        /// </summary>
        internal static string GetResultFileForTXInput(string label)
        {
            return GetDirectoryForTX(label) + "\\MeterPtsPerRouter.csv";
        }

        internal static string GetResultFileForTXOutput(string label)
        {
            return GetDirectoryForTX(label) + "\\Results.csv";
        }


        /// <summary>
        /// Returns a path only; unlike GetDirectoryForTX, it creates no directories.
        /// </summary>
        internal static string GetRepeaterFileForTX(string label,bool isBase)
        {
            var smartgriDir = AdvancedMesh.makeFileInSmartGridDir("scalableMesh");
            if (isBase)
            {
                return smartgriDir + "\\" + label + "\\baseRepeater.csv";
            }
            return smartgriDir + "\\" + label + "\\bridgeRepeater.csv";          
        }

        /// <summary>
        /// All the per-router directories are placed under this one, which is created on demand.
        /// </summary>
        internal static string GetScalableMeshDirectory()
        {
            var datadir = DataPath.GetSmartGridDir();
			var theNewDir = datadir + "\\ScalableMesh";
			if (!Directory.Exists(theNewDir))
			{
				Directory.CreateDirectory(theNewDir);
			}
            return theNewDir;
		}

        /// <summary>
        /// Runs the same pipeline as butRunAll_Click with a free-space propagation manager. Its
        /// completion callback leaves the normal run disabled.
        /// </summary>
        private void butRunFree_Click(object sender, EventArgs e)
        {
            // Stays set for the life of the dialog, so no cache files are written from it
            // afterward, including on close.
            CACHE_IS_UNSAFE = true;
            Propagation prop = model.propagate.ClonePropagation();
            // Changes apply to a clone; model.propagate itself is unchanged.
            prop.clutterType = 0;
            prop.prop_model = Propagation.propModel.FreeSpace;
            // sm keeps this free-space manager for later runs in this dialog.
            sm.propManSC = new ManagedPropagation(model, prop); 
            try
            {
                EnableControls(false);
                var r = new Action(() =>
                {
                    this.model.SetMetersCRCFromfile();
                    this.model.ModelWasAlteredInSpreadsheet = false;
                    bool success = RunPhase1();
                    if (!success)
                    {
                        return;
                    }
                    success = RunPhase2();
                    SavetheCachesToMemory();
                    if (!success)
                    {
                        return;
                    }
                    this.addPreexistingPtsToAllPoints();
                    if (scalable_setup.performLeveling)
                    {
                        LevelByHopDist();
                    }
                    else
                    {
                        SetupAssignedForNoLeveling();
                    }
                    WriteOut();
                });
                theWaitOwner.RunWithCallback("Running...", true, r, this.RunCompletedRestoreProp, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sync issue in running setup\n" + ex.Message);
            }
        }

            #region Window Event Handling
            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

       

		/// <summary>
		/// Designer layout. The two km controls show two decimals, router loading allows up to
		/// 9999999 in steps of 10, overbooking shows one decimal, and Save and Cancel carry the OK
		/// and Cancel dialog results.
		/// </summary>
		void InitializeComponent()
		{
            this.numPhase1MaxHop = new System.Windows.Forms.NumericUpDown();
            this.numPhase1MaxKM = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.rtb_log = new System.Windows.Forms.RichTextBox();
            this.rtb_routers = new System.Windows.Forms.RichTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numPhase2MaxKM = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numPhase2MaxHop = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numParentsToTrack = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numhopLag = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numRouterLoading = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numOverbooking = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.butRunAll = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.butEditProp = new System.Windows.Forms.Button();
            this.butCacheClear = new System.Windows.Forms.Button();
            this.butLocking = new System.Windows.Forms.Button();
            this._pnlButtons = new System.Windows.Forms.Panel();
            this.pnlRightSide = new System.Windows.Forms.Panel();
            this.cb_Leveling = new System.Windows.Forms.CheckBox();
            this._pnlLeftSide = new System.Windows.Forms.Panel();
            this._btnHelp = new System.Windows.Forms.Button();
            this._ckDiagnostics = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butRunFree = new System.Windows.Forms.Button();
            this.progress = new ALLATIA.Util.TaskProgress();
            ((System.ComponentModel.ISupportInitialize)(this.numPhase1MaxHop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhase1MaxKM)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPhase2MaxHop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhase2MaxKM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numParentsToTrack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numhopLag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverbooking)).BeginInit();
            this._pnlButtons.SuspendLayout();
            this.pnlRightSide.SuspendLayout();
            this._pnlLeftSide.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // numPhase1MaxHop
            // 
            this.numPhase1MaxHop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numPhase1MaxHop.Location = new System.Drawing.Point(144, 19);
            this.numPhase1MaxHop.Name = "numPhase1MaxHop";
            this.numPhase1MaxHop.Size = new System.Drawing.Size(71, 20);
            this.numPhase1MaxHop.TabIndex = 2;
            // 
            // numPhase1MaxKM
            // 
            this.numPhase1MaxKM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numPhase1MaxKM.DecimalPlaces = 2;
            this.numPhase1MaxKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numPhase1MaxKM.Location = new System.Drawing.Point(144, 45);
            this.numPhase1MaxKM.Name = "numPhase1MaxKM";
            this.numPhase1MaxKM.Size = new System.Drawing.Size(71, 20);
            this.numPhase1MaxKM.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(15, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Max hop distance (km):";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(22, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Max hop count:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.numPhase1MaxKM);
            this.groupBox1.Controls.Add(this.numPhase1MaxHop);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(1, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(221, 72);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Phase 1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(11, 306);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.rtb_log);
            this.splitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rtb_routers);
            this.splitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer1.Size = new System.Drawing.Size(487, 394);
            this.splitContainer1.SplitterDistance = 138;
            this.splitContainer1.TabIndex = 9;
            // 
            // rtb_log
            // 
            this.rtb_log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_log.Location = new System.Drawing.Point(0, 1);
            this.rtb_log.Margin = new System.Windows.Forms.Padding(1);
            this.rtb_log.Name = "rtb_log";
            this.rtb_log.Size = new System.Drawing.Size(486, 136);
            this.rtb_log.TabIndex = 0;
            this.rtb_log.Text = "";
            // 
            // rtb_routers
            // 
            this.rtb_routers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_routers.Location = new System.Drawing.Point(0, 2);
            this.rtb_routers.Name = "rtb_routers";
            this.rtb_routers.Size = new System.Drawing.Size(486, 250);
            this.rtb_routers.TabIndex = 0;
            this.rtb_routers.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.numPhase2MaxHop);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.numPhase2MaxKM);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(2, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(221, 72);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Phase 2";
            // 
            // numPhase2MaxKM
            // 
            this.numPhase2MaxKM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numPhase2MaxKM.DecimalPlaces = 2;
            this.numPhase2MaxKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numPhase2MaxKM.Location = new System.Drawing.Point(144, 45);
            this.numPhase2MaxKM.Name = "numPhase2MaxKM";
            this.numPhase2MaxKM.Size = new System.Drawing.Size(71, 20);
            this.numPhase2MaxKM.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(10, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Max hop distance (km):";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numPhase2MaxHop
            // 
            this.numPhase2MaxHop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numPhase2MaxHop.Location = new System.Drawing.Point(144, 19);
            this.numPhase2MaxHop.Name = "numPhase2MaxHop";
            this.numPhase2MaxHop.Size = new System.Drawing.Size(71, 20);
            this.numPhase2MaxHop.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(24, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(114, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Max hop count:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numParentsToTrack
            // 
            this.numParentsToTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numParentsToTrack.Location = new System.Drawing.Point(179, 23);
            this.numParentsToTrack.Name = "numParentsToTrack";
            this.numParentsToTrack.Size = new System.Drawing.Size(71, 20);
            this.numParentsToTrack.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.Location = new System.Drawing.Point(34, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(139, 13);
            this.label8.TabIndex = 13;
            this.label8.Text = "Max routers per meter:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numhopLag
            // 
            this.numhopLag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numhopLag.Location = new System.Drawing.Point(179, 0);
            this.numhopLag.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numhopLag.Name = "numhopLag";
            this.numhopLag.Size = new System.Drawing.Size(71, 20);
            this.numhopLag.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Location = new System.Drawing.Point(34, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(139, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Permitted hop lag:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numRouterLoading
            // 
            this.numRouterLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numRouterLoading.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numRouterLoading.Location = new System.Drawing.Point(179, 46);
            this.numRouterLoading.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numRouterLoading.Name = "numRouterLoading";
            this.numRouterLoading.Size = new System.Drawing.Size(71, 20);
            this.numRouterLoading.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.Location = new System.Drawing.Point(37, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(136, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Router loading:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numOverbooking
            // 
            this.numOverbooking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numOverbooking.DecimalPlaces = 1;
            this.numOverbooking.Location = new System.Drawing.Point(179, 69);
            this.numOverbooking.Name = "numOverbooking";
            this.numOverbooking.Size = new System.Drawing.Size(71, 20);
            this.numOverbooking.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.Location = new System.Drawing.Point(3, 71);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(170, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "Router overbooking percent:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // butRunAll
            // 
            this.butRunAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butRunAll.Location = new System.Drawing.Point(14, 9);
            this.butRunAll.Name = "butRunAll";
            this.butRunAll.Size = new System.Drawing.Size(212, 23);
            this.butRunAll.TabIndex = 25;
            this.butRunAll.Text = "Setup large scale meshing";
            this.butRunAll.UseVisualStyleBackColor = true;
            this.butRunAll.Click += new System.EventHandler(this.butRunAll_Click);
            // 
            // butSave
            // 
            this.butSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butSave.Location = new System.Drawing.Point(261, 277);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(75, 23);
            this.butSave.TabIndex = 29;
            this.butSave.Text = "Save";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(342, 277);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 30;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCan_Click);
            // 
            // butEditProp
            // 
            this.butEditProp.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butEditProp.Location = new System.Drawing.Point(21, 0);
            this.butEditProp.Name = "butEditProp";
            this.butEditProp.Size = new System.Drawing.Size(183, 23);
            this.butEditProp.TabIndex = 32;
            this.butEditProp.Text = "Propagation for selecting routers";
            this.butEditProp.UseVisualStyleBackColor = true;
            this.butEditProp.Click += new System.EventHandler(this.butEditProp_Click);
            // 
            // butCacheClear
            // 
            this.butCacheClear.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butCacheClear.Location = new System.Drawing.Point(21, 29);
            this.butCacheClear.Name = "butCacheClear";
            this.butCacheClear.Size = new System.Drawing.Size(183, 23);
            this.butCacheClear.TabIndex = 33;
            this.butCacheClear.Text = "Clear propagation caches";
            this.butCacheClear.UseVisualStyleBackColor = true;
            this.butCacheClear.Click += new System.EventHandler(this.butCacheClear_Click);
            // 
            // butLocking
            // 
            this.butLocking.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butLocking.Location = new System.Drawing.Point(21, 58);
            this.butLocking.Name = "butLocking";
            this.butLocking.Size = new System.Drawing.Size(183, 23);
            this.butLocking.TabIndex = 35;
            this.butLocking.Text = "Locking options";
            this.butLocking.UseVisualStyleBackColor = true;
            this.butLocking.Click += new System.EventHandler(this.butLocking_Click);
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this.butLocking);
            this._pnlButtons.Controls.Add(this.butCacheClear);
            this._pnlButtons.Controls.Add(this.butEditProp);
            this._pnlButtons.Location = new System.Drawing.Point(12, 181);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(225, 83);
            this._pnlButtons.TabIndex = 37;
            // 
            // pnlRightSide
            // 
            this.pnlRightSide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRightSide.Controls.Add(this.cb_Leveling);
            this.pnlRightSide.Controls.Add(this.numOverbooking);
            this.pnlRightSide.Controls.Add(this.label9);
            this.pnlRightSide.Controls.Add(this.numRouterLoading);
            this.pnlRightSide.Controls.Add(this.label7);
            this.pnlRightSide.Controls.Add(this.numhopLag);
            this.pnlRightSide.Controls.Add(this.label6);
            this.pnlRightSide.Controls.Add(this.numParentsToTrack);
            this.pnlRightSide.Controls.Add(this.label8);
            this.pnlRightSide.Location = new System.Drawing.Point(247, 12);
            this.pnlRightSide.Name = "pnlRightSide";
            this.pnlRightSide.Size = new System.Drawing.Size(250, 119);
            this.pnlRightSide.TabIndex = 38;
            // 
            // cb_Leveling
            // 
            this.cb_Leveling.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cb_Leveling.AutoSize = true;
            this.cb_Leveling.Location = new System.Drawing.Point(95, 95);
            this.cb_Leveling.Name = "cb_Leveling";
            this.cb_Leveling.Size = new System.Drawing.Size(101, 17);
            this.cb_Leveling.TabIndex = 20;
            this.cb_Leveling.Text = "Perform leveling";
            this.cb_Leveling.UseVisualStyleBackColor = true;
            // 
            // _pnlLeftSide
            // 
            this._pnlLeftSide.Controls.Add(this.groupBox2);
            this._pnlLeftSide.Controls.Add(this.groupBox1);
            this._pnlLeftSide.Location = new System.Drawing.Point(12, 12);
            this._pnlLeftSide.Name = "_pnlLeftSide";
            this._pnlLeftSide.Size = new System.Drawing.Size(225, 163);
            this._pnlLeftSide.TabIndex = 39;
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._btnHelp.Location = new System.Drawing.Point(423, 277);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 40;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // _ckDiagnostics
            // 
            this._ckDiagnostics.AutoSize = true;
            this._ckDiagnostics.Location = new System.Drawing.Point(12, 281);
            this._ckDiagnostics.Name = "_ckDiagnostics";
            this._ckDiagnostics.Size = new System.Drawing.Size(111, 17);
            this._ckDiagnostics.TabIndex = 41;
            this._ckDiagnostics.Text = "Show Diagnostics";
            this._ckDiagnostics.UseVisualStyleBackColor = true;
            this._ckDiagnostics.CheckedChanged += new System.EventHandler(this._ckDiagnostics_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.butRunFree);
            this.panel1.Controls.Add(this.butRunAll);
            this.panel1.Location = new System.Drawing.Point(247, 194);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(251, 70);
            this.panel1.TabIndex = 43;
            // 
            // butRunFree
            // 
            this.butRunFree.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butRunFree.Location = new System.Drawing.Point(14, 39);
            this.butRunFree.Name = "butRunFree";
            this.butRunFree.Size = new System.Drawing.Size(212, 23);
            this.butRunFree.TabIndex = 26;
            this.butRunFree.Text = "Setup large scale meshing freespace";
            this.butRunFree.UseVisualStyleBackColor = true;
            this.butRunFree.Click += new System.EventHandler(this.butRunFree_Click);
            // 
            // progress
            // 
            this.progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progress.Location = new System.Drawing.Point(247, 137);
            this.progress.MaximumSize = new System.Drawing.Size(1000, 49);
            this.progress.MinimumSize = new System.Drawing.Size(154, 49);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(251, 49);
            this.progress.TabIndex = 42;
            // 
            // SetupScalableMesh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 711);
            this.Controls.Add(this.progress);
            this.Controls.Add(this._ckDiagnostics);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._pnlLeftSide);
            this.Controls.Add(this.pnlRightSide);
            this.Controls.Add(this._pnlButtons);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.MaximumSize = new System.Drawing.Size(1000, 750);
            this.MinimumSize = new System.Drawing.Size(505, 350);
            this.Name = "SetupScalableMesh";
            this.ShowIcon = false;
            this.Text = "Pre-Process and Sort MegaMesh Scalable Mesh";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetupScalableMesh_FormClosed);
            this.Load += new System.EventHandler(this.SetupScalableMesh_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPhase1MaxHop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhase1MaxKM)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numPhase2MaxHop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhase2MaxKM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numParentsToTrack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numhopLag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverbooking)).EndInit();
            this._pnlButtons.ResumeLayout(false);
            this.pnlRightSide.ResumeLayout(false);
            this.pnlRightSide.PerformLayout();
            this._pnlLeftSide.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
