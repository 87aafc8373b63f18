/*
 * Runs the capacity-limited mesh routing study behind this form. It first gets propagation edges,
 * either by recomputing them through the model and writing them to CSV files with CRC header
 * files, or by reading those files back. From the edges it builds a CapacityCalc. It then runs a
 * forward pass without sideways hops, a second pass that allows them, and router assignment, and
 * draws the resulting chains on panel1. capacityCalculation is the shared state: nearly every
 * calculation, drawing and report method returns early or fails until UpDatePropagationFiles,
 * butSaveProp_ClickAction or ResetCapacityCalculation has set it. The settings in theCapacity are
 * copied from the controls by UpdateCapacityRouting before each pass.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.IO;

using System.Runtime.InteropServices;

using ALLATIA.Geo.LatLng;

using ALLATIA.Core.SmartGrid;

using System.Drawing;

using ALLATIA.Util;
using ALLATIA.Util.Help;





namespace AMeshModel
{
  public partial class CapacityLimitedRouting : Form
  {
    /// <summary>
    /// Native entry point exported with the C calling convention; the StringBuilder is marshalled
    /// as a writable character buffer, so its capacity must be set before the call.
    /// </summary>
    [DllImport("ALLATIADialogs.dll", EntryPoint = "CalculatePathlossElements", CallingConvention = CallingConvention.Cdecl)]
    public static extern int CalculatePathlossElements(StringBuilder message1 );

    //elements that used to be in seperate class

    public List<PtLink> theLinks;
    /// <summary>
    /// Links whose two ends are both base repeaters, rebuilt by SetupDrawing and drawn only when
    /// repeaters are shown; it starts as an empty list so Paint can read Count before any drawing
    /// setup.
    /// </summary>
    public List<PtLink> repeaterLinks = new List<PtLink>();

    /// <summary>
    /// Points of failedMeters, rebuilt by SetupDrawing; SetStatus reports its Count as the
    /// unconnected total.
    /// </summary>
    private List<PtResult> unconnected = new List<PtResult>();
    /// <summary>
    /// Points of IsolatedPtsList, rebuilt by SetupDrawing; SetStatus subtracts the RF-isolated
    /// count from its Count to get the hop-isolated count.
    /// </summary>
    private List<PtResult> isolated = new List<PtResult>();
    /// <summary>
    /// One entry per chain node with hops and transmitter index set by SetupDrawing; it stays null
    /// until Load, which is why SetupDrawing and Paint test it first.
    /// </summary>
    private List<PtResult> ptAssignments;
    /// <summary>
    /// Display lists for repeater candidates: ON is drawn blue, OFF light sea green and vetoed
    /// orange red.
    /// </summary>
    private List<PtResult> repeaterCanON;
    private List<PtResult> repeaterCanOFF;
    private List<PtResult> repeaterCanVeto;
    /// <summary>
    /// Per-transmitter meter counts taken from the router assignment dialog; when present, Paint
    /// uses them in place of the raw assignment counts to mark loaded transmitters.
    /// </summary>
    public List<int> TxMeterLoading;

    /// <summary>
    /// Transmitter positions read by SetupTX and drawn when the Routers or All box is checked;
    /// Paint skips transmitter drawing while this is null.
    /// </summary>
    public List<txMarker> txMarkers;

    /// <summary>
    /// Repeater edge IDs that CalculationPump reads back from the calculation after the second
    /// pass; getRepFromLatLngPt only reports repeaters found in this list as active.
    /// </summary>
    public List<int> RepeaterChainGoodCandidates;
    /// <summary>
    /// Repeater edge IDs excluded by the last run; getVetoRepeatersList merges them with the user
    /// vetoes for feedback runs.
    /// </summary>
    public List<int> RepeaterChainBadCandidates;
    public List<simpleMeterChain> baseRepeaterChains;  //list of the good chains of non-bridge repeaters.  for Gui
    /// <summary>
    /// Repeater edge IDs vetoed by the user through right-clicks on the map; it must be non-null
    /// for panel1_Click to offer a toggle.
    /// </summary>
    public List<int> vetoRepeatersList;

    public List<int> LimboRepeaters = new List<int>();  // put repeaters here that are orphans during cleanup so that they can be ignored later in code.

    /// <summary>
    /// Bound to no text box until Load replaces it with one that writes to rt_status.
    /// </summary>
    public StatusReport statusReport = new StatusReport(null);

    /// <summary>
    /// Set while SetupDrawing rebuilds the display lists so that panel1_Paint returns at once
    /// instead of reading lists that are half built.
    /// </summary>
    public bool IN_PAINT_SETUP = false;
    public int numOptionalBaseRepeaters = 0;

    /// <summary>
    /// Width and height text written by Paint and reused as the prefix of the mouse-move coordinate
    /// readout.
    /// </summary>
    public string displayScale = "";

    // Member variables
    //-----------------------------------------------------------------------
    public ModelParameters model;
    /// <summary>
    /// The central study object; it is created from edge lists by UpDatePropagationFiles,
    /// butSaveProp_ClickAction or ResetCapacityCalculation, and most handlers return early while it
    /// is null.
    /// </summary>
    public CapacityCalc capacityCalculation;
    //-----------------------
    public meshPlotter.meshPlot aPlot = new meshPlotter.meshPlot();

    /// <summary>
    /// Propagation engine handed to model.prepareMatrix and to the PreparePropagation dialog;
    /// CalcPropagationElements resets it when the dialog changes settings.
    /// </summary>
    ManagedPropagation managedPropagation;

    /// <summary>
    /// Study settings; both constructors replace this instance with the model's own capacity
    /// object, so edits made through it reach model.capacity until butRepeaterOptions_Click swaps
    /// in a clone.
    /// </summary>
    public CapacityRouting theCapacity = new CapacityRouting();

    //allow user to pick the best base of 2 candidates
      public string RepeaterSelectionDisplayLabel = "";


    /// <summary>
    /// Whole wheel notches, held between -4 and 4 by panel1_MouseWheel; each notch trims a tenth of
    /// the model extent from every side of the view.
    /// </summary>
    private double zoomValue = 0;
    /// <summary>
    /// Accumulated drag offsets; Paint divides them by the panel size before shifting the bounds.
    /// </summary>
    private double panX = 0, panY = 0;
    /// <summary>
    /// Last mouse position seen while the left button is held; MouseMove measures each drag step
    /// from it and then moves it forward.
    /// </summary>
    private Point mouseDown;
    /// <summary>
    /// Tile layer made anew on each paint when opacity is above zero and cleared otherwise;
    /// panel1_Resize only reads it when it exists.
    /// </summary>
    private Binger bing = null;

    /// <summary>
    /// Set when the repeater options dialog changes the base or bridge type ID;
    /// CalcPropagationElements then forces the meter edges to be recomputed and clears the flag.
    /// </summary>
    public bool RepeaterIDSHaveChanged = false;

    /// <summary>
    /// When true, UpDatePropagationFiles skips writing the path cache files and
    /// butSaveProp_ClickAction skips its message box; RunNamedTxWithoutShow sets it for batch runs.
    /// </summary>
    internal bool RunSilentRunDeep;


    //construtor
    public CapacityLimitedRouting(ModelParameters _model)
    {
      // InitializeComponent must run before any control is touched, and theCapacity is then shared
      // with the model rather than kept separate.
      this.model = _model;
		  this.InitializeComponent();
      this.theCapacity = this.model.capacity;
      // The MESH propagation choice is selected only while ManagedPropagation is built from the
      // model, and EndPropSelectionState closes that bracket right after.
      this.model.SetPropSelectionState(MeshParams.propagationChoice.MESH );
      //................allay to build MeterToMeterEdges dotnet must be 64 bit
      this.managedPropagation = new ManagedPropagation(this.model);
      //cleanup
      this.model.EndPropSelectionState(MeshParams.propagationChoice.MESH);
      
    }

    /// <summary>
    /// Reuses a propagation engine owned by the caller instead of building one, so the model's
    /// propagation selection state is not changed here.
    /// </summary>
    public CapacityLimitedRouting(ModelParameters _model, ManagedPropagation _managedPropagation )
    {
      this.model = _model;
      this.InitializeComponent();
      this.theCapacity = this.model.capacity;
      this.managedPropagation = _managedPropagation;
      if (this.managedPropagation == null)
      {
        MessageBox.Show("no managed prop Wow dude");
      }
    }

    /// <summary>
    /// Returns true unconditionally, so every caller that tests it takes the enabled path.
    /// </summary>
    private bool IsRepeaterStudyEnabled()
    {
      return true;
    }

    private bool EnableOptionalRepeaterSelection()
    {
      // The button is disabled first so that it stays off when there is no calculation; it is then
      // enabled only when the last run left at least one good meter chain.
      this.butRepeaterSelection.Enabled = false;
      if (this.capacityCalculation == null)
      {
        return false;
      }
      this.butRepeaterSelection.Enabled = this.capacityCalculation.goodMeterChains != null &&
                                          this.capacityCalculation.goodMeterChains.Count > 0;
      return this.butRepeaterSelection.Enabled;
    }

    //internal routines
    void InfoToEdits()
    {
      // Copies the stored settings into the controls. NumericUpDown throws when given a value
      // outside its Minimum..Maximum range, so the stored limits must fit the ranges set in the
      // designer.
      this.numHopLimit.Value = theCapacity.HoppingMax;
      this.numMeterLimit.Value = theCapacity.meterLimit;
      this.numBaseRepeaterLimit.Value = theCapacity.repeaterBaseLimit;
      this.numRouterLimit.Value = theCapacity.routerLimit;
      this.cb_UseRepeaters.Checked = theCapacity.useOptionalRepeaters;
      // Clamped because SidewaysCount can be larger than the track bar maximum; a count of 12 on a
      // bar with maximum 10 shows as 10.
      this.trackBar1.Value = Math.Min(trackBar1.Maximum, theCapacity.SidewaysCount);
      // Setting the same value the control already holds raises no ValueChanged, so this does not
      // re-enter _nudMaxMeshDistance_ValueChanged after a user edit.
      this._nudMaxMeshDistance.Value = (decimal)this.model.MAX_METER_METER_DISTANCE;
    }

    void ReloadAfterMaxMeshDistanceChange()
    {
      // Called after the meter-meter distance changes; the distance is part of the repeater CRC
      // list, so saved repeater edges usually stop matching and the Read saved button turns off.
      this.InfoToEdits();
      bool repeatersOK;
      bool IsCurrentAndCorrect = PropFilesUptoDateAndValid(out repeatersOK);
      // A repeater CRC mismatch is ignored when optional repeaters are not in use, since only the
      // meter edges then matter.
      repeatersOK = repeatersOK || (!theCapacity.useOptionalRepeaters);
      this.butUseSaved.Enabled = IsCurrentAndCorrect && repeatersOK;
    }

    // event handlers
    private void CapacityLimitedRouting_Load(object sender, EventArgs e)
    {
      // The controls are filled first because PropFilesUptoDateAndValid reads the distance back
      // from its control before it compares CRCs.
      this.InfoToEdits();
      bool repeatersOK;
      bool IsCurrentAndCorrect = this.PropFilesUptoDateAndValid(out repeatersOK);
      repeatersOK = repeatersOK || (!theCapacity.useOptionalRepeaters);
      this.butUseSaved.Enabled = IsCurrentAndCorrect && repeatersOK;
      this.chIsolated.Checked = true;
      this.chUnconnected.Checked = true;
      this.ch_Links.Checked = true;
      this.ch_server_Assign.Checked = true;
      // From here on, status text goes to the rt_status box.
      this.statusReport = new StatusReport(this.rt_status);
      this.ptAssignments = new List<PtResult>();

      this.butRepeaterStudy.Enabled = this.IsRepeaterStudyEnabled();

      // Router assignment needs good meter chains from a finished run; on a fresh form
      // capacityCalculation is null, so both assignment buttons start disabled.
      this.butRouterAssignmentSetup.Enabled = this.capacityCalculation != null && 
                                              this.capacityCalculation.goodMeterChains != null && 
                                              this.capacityCalculation.goodMeterChains.Count > 0;

      butAssignRouters.Enabled = this.butRouterAssignmentSetup.Enabled;

      this.groupBoxCalcRepeaters.Enabled = true;
      this.SettingTrackBar();

      SetupBingTrack(true);

      this.vetoRepeatersList = new List<int>();

      EnableOptionalRepeaterSelection();
      
      // Enable butUseSaved only if the propoagation file is up-to-date
      this.butUseSaved.Enabled = CanUseSavedPropagation();
    }

    /// <summary>
    ///  prepare matrix
    ///  save propagation files
    ///  create interal object structures
    ///  write out to screen
    /// </summary>
    /// <returns> success == true or if user cancelled == false </returns>
    /// 
    public bool GetPropagationElements(object sender, EventArgs e)
    {
      // Passes true for skipQuestion, so no prompt is shown: saved files are used when their CRCs
      // match and the propagation is recomputed otherwise.
      return SetupProp(sender, e, true);
    }

    public string RunNamedTxWithoutShow(string txName, string tempBridgeFile, out string fullReport, out bool wasCancelled)
    {
      // Batch entry point for a single transmitter. Its steps are: limit the transmitters to
      // txName, recompute propagation without a dialog, reload it, reset the study, run both
      // passes, assign routers and dump Results.csv. It returns a status line and puts the report
      // text in fullReport.
      wasCancelled = false;
      RunSilentRunDeep = true;
      fullReport = "Calculation not finished";

      // The transmitter list holds only txName, so SetupAndTrimActiveTxList and GetSelectedTX
      // later restrict the run to that sector.
      this.theCapacity.TransmittersInUse = new List<string>();
      this.theCapacity.TransmittersInUse.Add(txName);

      this.InfoToEdits();
      this.CheckRawPtsFileForZeroElements();
      // CalcPropagationElements returns false when the update fails or is cancelled, and that is
      // reported as a cancel for this transmitter.
      bool cancelHit = !this.CalcPropagationElements(false);  //need to decided if we want the popup
      if (cancelHit)
      {
        wasCancelled = true;
        return "calculation was canceled for " + txName;
      }
      // The files just written are read back here, and that read builds capacityCalculation from
      // them.
      this.butSaveProp_ClickAction(); // write out propagation elements for global use

      // these need to  be propergated int along with the txName to back out the totals.
      this.ResetCapacityCalculation(false);  //reset study but leave repeaters on

      AdvancedMesh.makeFileInSmartGridDir("generic");

      bool useFeedback = false;

      // capacityCalculation stays null when the saved files did not pass the CRC check, so the run
      // stops here.
      if (this.capacityCalculation == null)
      {
        wasCancelled = true;
        MessageBox.Show("study cancelled because capacityCalculation == null");
        return "no run";
      }

      this.SetupAndTrimActiveTxList();
      this.capacityCalculation.m_ProgressBarDlg.SetProgressDialogButtonText("Calculate - forward & sideways links", "Cancel");
      this.capacityCalculation.m_ProgressBarDlg.SetProgressText("Calculate Forward");
      // useFeedback is false, so the forward pass sends no veto list and ignores earlier repeater
      // exclusions.
      if (!this.calcForward(false, useFeedback))
      {
        wasCancelled = true;
        return "failed forward";
      }

      if (!CalculationPump(useFeedback))
      {
        wasCancelled = true;
        return "run for Tx " + txName + " was cancelled.";
      }

      // Router assignment runs after both passes because it works on the good chains that
      // CalculationPump produced.
      this.runRouterAssignments();

      string statusLine = this.SetStatus(false);
      MakeResultDump();
      // write out the results that get associated with the database


      fullReport = this.tb_report.Text;

      return "Tx " + txName + " " + statusLine + "\n";
    }

    internal void MakeResultDump()
    {
      // The data path is pointed at the project's smart-grid directory first, because Results.csv
      // is written beneath getopen_data_path.
      this.model.setopen_data_path(DataPath.GetProjectDir() + this.model.RelativeSmartGridDir);
      List<PtResult> results = this.WriteOutResults(true);
      if (results != null)
      {
        string[] csvLine = new string[results.Count];
        for (int i = 0; i < results.Count; i++)
        {
          ReportPt b = new ReportPt(results[i]);
          csvLine[i] = b.ToCSV();
        }
        string fileName = this.model.getopen_data_path() + @"\Results.csv";

        // WriteOutResults returns the raw points sorted by meterIndex, so the CSV rows come out in
        // meter index order, one per point.
        File.WriteAllLines(fileName, csvLine);
      }
    }

    internal bool SetupProp(object sender, EventArgs e, bool skipQuestion)
    {
      // Saved files are reused only when both CRC checks pass. Returns true once a load or a
      // recalculation has been started; false means the user declined both prompts.
      bool IsCurrentAndCorrect = CanUseSavedPropagation();
      if (IsCurrentAndCorrect)
      {
        if (skipQuestion)
        {
          this.tb_report.AppendText("using saved propagation files.\n");
          this.butSaveProp_Click(sender, e);
          return true;
        }
      }
      if (IsCurrentAndCorrect)
      {
        if (MessageBox.Show("Do you want to use the saved Propagation calculation?", "Propagation Elements not read?", MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          this.butSaveProp_Click(sender, e);
          return true;
        }
      }
      else
      {
        if (skipQuestion)
        {
          this.tb_report.AppendText("recacalculating propagation files.\n");
          this.butPropagate_Click(sender, e);
          return true;
        }

        if (MessageBox.Show("Do you want to run the Propagation calculation?", "Propagation Elements not setup?", MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          this.butPropagate_Click(sender, e);
          return true;
        }
      }
      return false;
    }

    internal void SetupAndTrimActiveTxList()
    {
      // SetupActiveTXList sets the default active list; it is replaced below only when some
      // transmitter names are stored and at least one of them matches a sector name.
      if (this.capacityCalculation == null) return;
      this.capacityCalculation.SetupActiveTXList();

      List<int> activeranges = new List<int>();
      bool isdefined = this.theCapacity.TransmittersInUse != null && this.theCapacity.TransmittersInUse.Count > 0;
      if (!isdefined) return;

      // The transmitter list comes from the mxx header, so the model is reset when no header is
      // loaded.
      if (this.model.getMxxHeader() == null)
        this.model.Reset();

      var Sectors = this.model.GetTransmitters();

      // Index 0 of the transmitter list is skipped here as in every other loop over transmitters,
      // so activeTx holds indices starting at 1.
      for (int i = 1; i < Sectors.Count; i++)
      {
        TransmitterData td = Sectors[i];
        string name = td.sectorName;
        if ((!isdefined || this.theCapacity.TransmittersInUse.Contains(name)))
          activeranges.Add(i);
      }
      // An empty match leaves the default list from SetupActiveTXList in place.
      if (activeranges.Count != 0) this.capacityCalculation.activeTx = activeranges;
    }

    internal List<LatLongLabelPt> GetBridgeRepeatersFromFile(out int count)
    {
      // A read error is shown in a message box, and the caller then gets an empty list and a count
      // of 0.
      List<LatLongLabelPt> repeaters1 = new List<LatLongLabelPt>();
      count = 0;
      try
      {
        count = ReadLatLongLabelFile(theCapacity.getBridgeRepeaterFilename(), out repeaters1);
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      return repeaters1;
    }

    internal List<LatLongLabelPt> GetBaseRepeatersFromFile(out int count)
    {
      List<LatLongLabelPt> repeaters1 = new List<LatLongLabelPt>();
      count = 0;
      try
      {
        count = ReadLatLongLabelFile(theCapacity.getBaseRepeaterFilename(), out repeaters1);
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }

      return repeaters1;
    }

    void butPropagate_Click(object sender, EventArgs e)
    {
      // Offers to renumber bad meter indices before the propagation dialog runs, since meter
      // indices become edge IDs.
      this.tb_report.AppendText("Begin calculation of propagation elements\n");
      this.CheckRawPtsFileForZeroElements();
      this.CalcPropagationElements(true);
    }

    internal void CheckRawPtsFileForZeroElements()
    {
      // Counts raw points whose meter index is zero or below and tracks the largest index. If the
      // user agrees, the bad points get fresh indices above that maximum and the raw points file
      // is rewritten sorted by index.
      List<PtResult> rawresults;
      model.getRawPtsFromFileAsPtResults(out rawresults);

      int numzeroes = 0;
      int biggestindex = 0;
      foreach (PtResult pr in rawresults)
      {
        if (pr.getMeterIndex() >= biggestindex)
        {
          biggestindex = pr.getMeterIndex();
        }
        if (pr.getMeterIndex() <= 0)
        {
          numzeroes++;
        }
      }

      // ask user if he wants to fix
      if (numzeroes>0 && MessageBox.Show(numzeroes.ToString() + " bad elements in " + model.getRawPointsFilePath(), "do you want to renumber zero and negative items", MessageBoxButtons.YesNo) == DialogResult.Yes)
      {
        // Worked example: with indices 5, 0, -2 and 3 the maximum is 5, so 0 becomes 6 and -2
        // becomes 7 in file order, and the sorted file lists 3, 5, 6, 7.
        biggestindex++;
        foreach (PtResult pr in rawresults)
        {
          if (pr.getMeterIndex() <= 0)
          {
            pr.meterIndex =biggestindex++;
          }
        }
        // Sorting puts the renumbered points after the originals so that the rewritten file stays
        // in ascending index order.
        rawresults.Sort((PtResult a, PtResult b) => { return Comparer<int>.Default.Compare(a.meterIndex, b.meterIndex); });

        String[] output = new String[rawresults.Count];
        
        for (int i=0;i<rawresults.Count;i++)
        {
          output[i] = rawresults[i].WriteToCSV();
        }
        
        System.IO.File.WriteAllLines(model.getRawPointsFilePath(), output);
      }
    }

    bool UpDatePropagationFiles(bool TDIRTY, bool RDIRTY, bool showDialog = true)
    {
      // TDIRTY asks for the meter edges and RDIRTY for the repeater edges to be recomputed. It
      // rebuilds capacityCalculation, runs up to two prepareMatrix passes whose edges are sorted
      // into five lists, writes each list to its file and header, then reads everything back
      // through butSaveProp_ClickAction. Returns false only when prepareMatrix fails.
      this.updateMaxFromControls();

      bool success = true;
      // With nothing marked dirty the saved files are left as they are and success is returned
      // without rebuilding anything.
      if (!TDIRTY && !RDIRTY)
      {
        this.tb_report.AppendText("\nPropagation elements are up to date, no recalculation.\n");
        return success;
      }

      // get big list of inputs latest raw upper case repeaters
      List<LatLongLabelPt> repeaters1;
      List<LatLongLabelPt> repeaters2;

      int firstrep;
      int lastrep;
      int firstbasererp;

      // The repeaters are appended to the raw points here with edge IDs above the largest meter
      // index, and the first and last repeater indices are reported back for CapacityCalc.
      this.updateRawPoints(out repeaters1, out repeaters2, out firstrep, out lastrep, out firstbasererp);

      int maxtxid;
      if (!this.InitMXXInModel(out maxtxid))
      {
        MessageBox.Show("You must first run an area study to use capacity limited mesh.\nCan not initialize mxx file");
        return success;
      }

      List<Edgez> tmEdges = new List<Edgez>();
      List<Edgez> rmEdges = new List<Edgez>();
      List<Edgez> rrEdges = new List<Edgez>();
      List<Edgez> trEdges = new List<Edgez>();
      List<Edgez> mmEdges = new List<Edgez>();

      // The five lists are handed over while still empty; they are filled below in place, so the
      // calculation sees the edges through these same list objects.
      capacityCalculation = new CapacityCalc(maxtxid, firstrep, lastrep, rmEdges, tmEdges, mmEdges, rrEdges);
      capacityCalculation.capacityRouting = this.theCapacity;
      this.capacityCalculation.setfirstBaseRepeaterIndex(firstbasererp);
      //  for saving all mm edges to a file
      capacityCalculation.edgeToMeterType = this.CreateBigDictionaryFromEdge2MeterType(maxtxid);

      // BasicMeshCalc collects the edges that prepareMatrix produces; Clear runs before each pass
      // so that edges from one pass are not sorted twice.
      BasicMeshCalc BsC = this.model.getBasicMeshCalc();

      int repeaterPropType = -1;
      int bridgePropType = -1;
      bool allRepPropToTerrain = this.model.repeaterProp.includeRepeaterMeterLinks;
      bool repeaterPropEnabled = this.model.repeaterProp.useRepeaterPropagation;
      // Picks the prepareMatrix mode for the repeater pass and for the bridge pass, where -1 skips
      // that pass. With both dirty: propagation off gives 0 and -1; on with repeater-meter links
      // gives 1 and 3; on without them gives 2 and 4.
      if (!repeaterPropEnabled)
      {
        repeaterPropType = 0;
        bridgePropType = -1;
      }
      else
      {
        repeaterPropType = (this.model.repeaterProp.includeRepeaterMeterLinks) ? 1 : 2;
        bridgePropType = (this.model.repeaterProp.includeRepeaterMeterLinks) ? 3 : 4;
      }

      bool TMDirty = TDIRTY;
      if (!TDIRTY)
        repeaterPropType = -1;

      // When only the repeaters are dirty the meter pass is skipped: propagation on without
      // repeater-meter links gives 5 and 4, on with them gives -1 and 3, and off gives 3 and -1.
      if (!TDIRTY)
      {
        if (RDIRTY)
        {
          if (repeaterPropEnabled)
          {
            if (!this.model.repeaterProp.includeRepeaterMeterLinks)
            {
              // case of mm terrain and no TR links
              repeaterPropType = 5;
              bridgePropType = 4;
            }
            else
            {
              // case of terrain for all edges.
              repeaterPropType = -1;
              bridgePropType = 3;
            }
          }
        }
      }
      if (!TDIRTY)
      {
        if (RDIRTY && !repeaterPropEnabled)
        {
          repeaterPropType = 3;
        }
      }

      RepeaterPropagation prop = this.model.repeaterProp;
      // here we setup the tables for p2p prop
      propCalcMode pMode;
      
      // First pass. The transmitter-side edges are split by whether the tail is a repeater, and
      // the mesh edges by which ends are repeaters.
      if (repeaterPropType != -1)
      {
        BsC.Clear();  //remove old edges

        pMode = new propCalcMode(false, repeaterPropType, // we want tables starting at zero and adding all the bridge repeaters
                                          this.theCapacity.repeaterBaseID,
                                          this.theCapacity.repeaterBridgeID, prop);
        success = this.model.prepareMatrix(pMode, this.managedPropagation);
        if (!success) return false; // bail

        // tmEdges gets edges whose tail is any repeater, which the report below counts as router
        // to repeater; all other transmitter edges go to rmEdges, counted as router to meter.
        foreach (Edgez edz in BsC.tmEdges)
        {
          bool tailIsAnyRep = this.capacityCalculation.IsMeterIDAnyRepeater(edz.tail );
          if (tailIsAnyRep)
            tmEdges.Add(edz);
          else
            rmEdges.Add(edz);
        }

        // Both ends repeaters go to rrEdges, neither end to mmEdges, and one end to trEdges; an
        // edge whose repeater end is the tail is reversed so that it has the same orientation as
        // the head-repeater case.
        foreach (Edgez edz in BsC.mmEdges)
        {
          bool headIsAnyRep = this.capacityCalculation.IsMeterIDAnyRepeater(edz.head );
          bool tailIsAnyRep = this.capacityCalculation.IsMeterIDAnyRepeater(edz.tail );
          if (headIsAnyRep )
          {
            if (tailIsAnyRep)
              rrEdges.Add(edz);
            else
              trEdges.Add( edz); // we like to have our edges start with the meter ID
          }
          else
          {
            if (tailIsAnyRep)
              trEdges.Add(edz.GetReversed()); // we like to have our edges start with the meter ID
            else
              mmEdges.Add(edz);
          }
        }
      }
      // Second pass, run with the bridge-repeater flag set; its edges are sorted into the same
      // five lists, so they add to the first pass's edges.
      if (bridgePropType != -1)
      {
        BsC.Clear();

        pMode = new propCalcMode(true, bridgePropType, capacityCalculation.capacityRouting.repeaterBaseID, capacityCalculation.capacityRouting.repeaterBridgeID, prop);
        success = this.model.prepareMatrix(pMode, this.managedPropagation);
        if (!success) return false; // bail

        foreach (Edgez edz in BsC.tmEdges)
        {
          bool tailIsAnyRep = this.capacityCalculation.IsMeterIDAnyRepeater(edz.tail );
          if (tailIsAnyRep )
            tmEdges.Add(edz);
          else
            rmEdges.Add(edz);
        }

        foreach (Edgez edz in BsC.mmEdges)
        {
          bool headIsAnyRep = this.capacityCalculation.IsMeterIDAnyRepeater(edz.head );
          bool tailIsAnyRep = this.capacityCalculation.IsMeterIDAnyRepeater(edz.tail );
          if (headIsAnyRep )
          {
            if (tailIsAnyRep)
              rrEdges.Add(edz);
            else
              trEdges.Add(edz); // we like to have our edges start with the meter ID
          }
          else
          {
            if (tailIsAnyRep)
              trEdges.Add(edz.GetReversed()); // we like to have our edges start with the meter ID
            else
              mmEdges.Add(edz);
          }
        }
      }
      // Each file name records how its edges were made (the Fortran path, direct transmitter edges
      // or repeater terrain), so switching a setting reads a different file.
      // butSaveProp_ClickAction must build the same names from the same settings.
      string mmEdgeFile = AdvancedMesh.makeFileInSmartGridDir(model.propagate.UseFortran?"fort_mmEdges.csv":"the_mmEdges.csv");
      string tmEdgefile = AdvancedMesh.makeFileInSmartGridDir(model.propagate.getTMDirect ?"direct_tmEdges.csv":"the_tmEdges.csv");
      string rmEdgeFile = AdvancedMesh.makeFileInSmartGridDir((allRepPropToTerrain ? prop.useTerrain : this.model.propagate.UseFortran)?"fort_rmEdges.csv":"the_rmEdges.csv");
      string rrEdgeFile = AdvancedMesh.makeFileInSmartGridDir((repeaterPropEnabled ? prop.useTerrain : this.model.propagate.UseFortran) ? "fort_rrEdges.csv" : "the_rrEdges.csv" );
      string trEdgeFile = AdvancedMesh.makeFileInSmartGridDir("tr__Edges.csv");

      // Meter and transmitter edge files are rewritten only when the meter side was recalculated;
      // otherwise the files from the earlier run stay in place.
      if (TMDirty)
      {
        SaveListEdges(mmEdgeFile, mmEdges);
        SaveListEdges(tmEdgefile, rmEdges);
      }
      // The lists go to files named for other roles: trEdges to the rm file, tmEdges to the tr
      // file and rmEdges to the tm file. butSaveProp_ClickAction reads each file into the matching
      // variable, so the CapacityCalc arguments keep their order.
      SaveListEdges(rmEdgeFile, trEdges);
      SaveListEdges(rrEdgeFile, rrEdges);
      SaveListEdges(trEdgeFile, tmEdges);

      // header for all saved propagation elements

      List<uint> uint32s = ModelParameters.GetCRCList(this.model);
      // The meter header must be written before GetRepeaterCRCList, because that call appends the
      // repeater CRCs to uint32s in place; the tr header then holds the meter CRCs followed by
      // five repeater entries.
      SaveListEdgeHeader(mmEdgeFile, uint32s);
      SaveListEdgeHeader(trEdgeFile, GetRepeaterCRCList(uint32s));

      // Batch runs skip writing the path cache files.
      if (!RunSilentRunDeep && model.theTxDataList != null)
      {
        this.model.pathManager.WriteAllCacheFiles(this.model.theTxDataList);
      }

      MakeReports.GarbageCollect();

      this.tb_report.Clear();

      String report = "\n  meter to meter: " + mmEdges.Count.ToString();
      report += "  router to meter: " + rmEdges.Count.ToString();
      report += "  router to repeater: " + tmEdges.Count.ToString();
      report += "  repeater to meter: " + trEdges.Count.ToString();
      report += "  repeater to repeater: " + rrEdges.Count.ToString();
      this.tb_report.AppendText("\nFinished saving  propagation elements to files." + report);
      // The files now match the current CRCs, so they can be read back, and the next line reloads
      // them into a fresh CapacityCalc.
      this.butUseSaved.Enabled = true;

      this.butSaveProp_ClickAction();

      this.tb_report.Refresh();

      return (success);
    }

    bool CalcPropagationElements(bool showDialog)
    {
      // Shows PreparePropagation on a cloned model when showDialog is set, copies the accepted
      // settings back, and then recomputes only the edge files whose CRCs no longer match. Returns
      // false only when UpDatePropagationFiles fails.
      bool success = true;

      int maxtxid;
      this.InitMXXInModel(out maxtxid);

      this.updateMaxFromControls();

      // The dialog edits a copy, so Cancel leaves the model's propagation settings as they were.
      ModelParameters modelCopy = this.model.CloneModelParameters();
      PreparePropagation wind = new PreparePropagation(this.managedPropagation, modelCopy, true, false, true);


      DialogResult RS = DialogResult.Yes;
      // Without a dialog RS stays Yes, so the recalculation below runs with the model's current
      // settings and the dialog object's default ForceRecalc.
      if (showDialog)
      {
        
        RS = wind.ShowDialog();
        // Both Yes and OK apply the settings and reset the propagation engine, but only Yes goes
        // on to recompute the edges.
        if ((RS == DialogResult.Yes) || (RS == DialogResult.OK))
        {
          this.model.propagate = modelCopy.propagate;
          this.model.repeaterProp = modelCopy.repeaterProp;
          this.model.propagate.getTMDirect = wind.GetTMDirect();
          this.model.propagate.selected_tx_group = wind.GetSelectedTXGroup();
          this.model.propagate.initial_sector_range = wind.GetSectorRange();
          this.butUseSaved.Enabled = this.CanUseSavedPropagation();

          if (this.managedPropagation != null)
          {
            this.managedPropagation.ResetManagedPropagation(this.model, this.model.propagate,false);
          }
          else
            this.managedPropagation = new ManagedPropagation(this.model);
        }
      }
      if (RS == DialogResult.Yes)
      {
        if (wind.ForceRecalc)
        {
          // recalculate propagation elements
          success = this.UpDatePropagationFiles(true, true, showDialog);
          if (!success) return false; // cancelled
        }
        else
        {
          bool repeatersOK;
          // PropFilesUptoDateAndValid returns true when the meter files are current, so TDIRTY
          // here means up to date, and its negation is passed as the meter-dirty flag.
          bool TDIRTY = this.PropFilesUptoDateAndValid(out repeatersOK);
          // A change in repeater type IDs forces the meter edges to be recomputed as well, because
          // edges are split by whether an end is a repeater.
          if (this.RepeaterIDSHaveChanged) { TDIRTY = false; };
          success = this.UpDatePropagationFiles(!TDIRTY, !repeatersOK, showDialog);
          if (!success) return false; // cancelled
        }
        this.RepeaterIDSHaveChanged = false;
      }
      return success;
    }

    private bool InitMXXInModel(out int maxTXID)
    {
      // With no mxx header it warns, then tries Reset, then fetches an initial mxx file and tries
      // Reset again. Returns false with maxTXID 0 only when both attempts fail.
      if (this.model.getMxxHeader() == null)
      {
        MessageBox.Show("You must first run an area study to use capacity limited mesh.\nCan not initialize mxx file");
        bool isa = this.model.Reset();
        if (!isa)
        {
          var str = this.model.getInitialMxxfile();
          isa = this.model.Reset();
          if (!isa)
          {
            maxTXID = 0;
            this.tb_report.AppendText("Calculation of propagation elements, failed to init mxx(3)\n");
            return false;
          }
          else
            this.tb_report.AppendText("Arbitrary selection of area study with file " + str + "\n");
        }
      }
      // Transmitter index 0 is not a transmitter, so the highest usable ID is Count - 1; for
      // example, 6 entries give IDs 1 to 5.
      maxTXID = this.model.GetTransmitters().Count - 1;
      return true;
    }

    public bool PropFilesUptoDateAndValid(out bool repeatersOK)
    {
      // Reports whether the meter edge header matches the current CRC list, and sets repeatersOK
      // to whether the tr header matches that list plus the repeater CRCs. The distance is read
      // from its control first because it feeds the repeater CRCs.
      this.updateMaxFromControls();
      repeatersOK = true;

      bool result = true;
      bool fortran = this.model.propagate.UseFortran;
      string theFile = AdvancedMesh.makeFileInSmartGridDir(fortran ? "fort_mmEdges.csv" : "the_mmEdges.csv" );
      // A missing header file gives an empty list, which fails the count check unless the current
      // CRC list is also empty.
      List <uint> mm = getListEdgeHeaderUints(theFile);
      
      List<uint > newid =  ModelParameters.GetCRCList(this.model);

      // Any difference in count or in any single value marks the meter edges as stale.
      if (mm.Count != newid.Count)
      {
        result = false;
      }

      if (result)
      {
        for (int i = 0; i < mm.Count; i++)
        {
          if (mm[i] != newid[i])
          {
            result = false;
          }
        }
      }

      theFile = AdvancedMesh.makeFileInSmartGridDir("tr__Edges.csv" );
      List<uint> tm = getListEdgeHeaderUints(theFile);
      
      
      // This appends five repeater CRCs to newid in place; the meter comparison above has already
      // used newid, so its result is not affected.
      List<uint> aNewOrderList  = this.GetRepeaterCRCList(newid);

      if (tm.Count != aNewOrderList.Count)
      {
        repeatersOK = false;
        return result;
      }
      for (int i = 0; i < tm.Count; i++)
      {
        if (tm[i] != aNewOrderList[i])
        {
          repeatersOK = false;
          return result;
        }
      }
      return result;
    }

    internal static List<Edgez> getListEdges(string filename)
    {
      // A missing file gives an empty list, which matches SaveListEdges deleting the file when a
      // list is empty; lines that fail ParseCSV are dropped.
      List<Edgez> edges = new List<Edgez>();
      if (!File.Exists(filename)) return edges;
      string[] lines = System.IO.File.ReadAllLines(filename);
      foreach (string line in lines)
      {
        Edgez edz = new Edgez();
        if (edz.ParseCSV(line))
        {
          edges.Add(edz);
        }
      }
      return edges;
    }

    internal static void SaveListEdgeHeader(string filename, List<uint> uint32s)
    {
      // Writes one decimal CRC per line to filename + "header", the name that
      // getListEdgeHeaderUints reads.
      List<string> uintsAsStrings = new List<string>();
      foreach (uint crc in uint32s)
      {
         uintsAsStrings.Add(crc.ToString());
      }
      System.IO.File.WriteAllLines(filename +="header", uintsAsStrings.ToArray());
    }

    internal static List<uint> getListEdgeHeaderUints(string filename)
    {
      List<uint> uint32s = new List<uint>();
      // Lines that do not parse as uint are skipped, so a damaged header comes back shorter and
      // fails the count comparison.
      if (!File.Exists(filename + "header")) return uint32s;
      string[] lines = System.IO.File.ReadAllLines(filename + "header");
      foreach (string line in lines)
      {
        uint crc;
        if ( uint.TryParse(line, out crc))
        {
          uint32s.Add(crc);
        }
      }
      return uint32s;
    }

    internal static void SaveListEdges(string filename, List<Edgez> listEdges)
    {
      // An empty list removes any old file, so a later read cannot pick up stale edges.
      if (listEdges.Count == 0)
      {
        if (File.Exists(filename))
          File.Delete(filename);
        return;
      }
      string[] lines = new string[listEdges.Count];
      int Ids = 0;
      foreach (Edgez z in listEdges)
      {
         lines[Ids++] = z.ToCSV();
      }
      System.IO.File.WriteAllLines(filename, lines);
    }

    void butSaveProp_Click(object sender, EventArgs e)
    {
      butSaveProp_ClickAction();
    }

    
    /// <summary>
    /// Same check as the Load and reload handlers, except that the repeater files are ignored when
    /// the Use optional repeaters box is unchecked.
    /// </summary>
    internal bool CanUseSavedPropagation() 
    {
      bool repeatersOK;
      bool IsCurrentAndCorrect = PropFilesUptoDateAndValid(out repeatersOK);
      repeatersOK = repeatersOK || (!cb_UseRepeaters.Checked);
      return IsCurrentAndCorrect && repeatersOK;

    }

    private void butSaveProp_ClickAction()
    {
      // These names must match those built in UpDatePropagationFiles from the same settings, or
      // the read below looks at different files.
      string mmEdgeFile = AdvancedMesh.makeFileInSmartGridDir(this.model.propagate.UseFortran ? "fort_mmEdges.csv" : "the_mmEdges.csv");
      string tmEdgefile = AdvancedMesh.makeFileInSmartGridDir(this.model.propagate.getTMDirect ? "direct_tmEdges.csv" : "the_tmEdges.csv");
      string rmEdgeFile = AdvancedMesh.makeFileInSmartGridDir((this.model.repeaterProp.includeRepeaterMeterLinks ? this.model.repeaterProp.useTerrain : this.model.propagate.UseFortran) ? "fort_rmEdges.csv" : "the_rmEdges.csv");
      string rrEdgeFile = AdvancedMesh.makeFileInSmartGridDir((this.model.repeaterProp.useRepeaterPropagation ? this.model.repeaterProp.useTerrain : this.model.propagate.UseFortran) ? "fort_rrEdges.csv" : "the_rrEdges.csv"); 
      string trEdgeFile = AdvancedMesh.makeFileInSmartGridDir("tr__Edges.csv");

      // Rebuilds capacityCalculation only when the saved files pass the CRC checks; otherwise it
      // leaves the existing calculation, which may be null, and only updates the status.
      if (CanUseSavedPropagation())
      {
         int maxtxid;
         if (!this.InitMXXInModel(out maxtxid))
         {
            MessageBox.Show("You must first run an area study to use capacity limited mesh.\nCan not initialize mxx file");
            return;
         }
        // get big list of inputs latest raw upper case repeaters
        List<LatLongLabelPt> repeaters1;
        List<LatLongLabelPt> repeaters2;

        int firstrep;
        int lastrep;
        int firstbas;

        this.updateRawPoints(out repeaters1, out repeaters2, out firstrep, out lastrep, out firstbas);

        // Each variable receives the list written under that file name, which undoes the role swap
        // made when the files were written.
        List<Edgez> mmEdges = getListEdges(mmEdgeFile);
        List<Edgez> tmEdges = getListEdges(tmEdgefile);
        List<Edgez> trEdges = getListEdges(trEdgeFile);
        List<Edgez> rmEdges = getListEdges(rmEdgeFile);
        List<Edgez> rrEdges = getListEdges(rrEdgeFile);

        String report = "\n  meter to meter: " + mmEdges.Count.ToString();
        report += "  router to meter: " + tmEdges.Count.ToString();
        report += "  router to repeater: " + trEdges.Count.ToString();
        report += "  repeater to meter: " + rmEdges.Count.ToString();
        report += "  repeater to repeater: " + rrEdges.Count.ToString();

        // The repeater-repeater edges are merged into the last constructor argument, so the
        // calculation receives one combined list for them.
        rmEdges.AddRange(rrEdges);   // put into combined in memory calceEdges array

        // Arguments are passed in the same order as in UpDatePropagationFiles: transmitter edges
        // first, then repeater edges, mesh edges and the combined list.
        this.capacityCalculation = new CapacityCalc(maxtxid, firstrep, lastrep, tmEdges, trEdges, mmEdges, rmEdges);
        this.capacityCalculation.setfirstBaseRepeaterIndex(firstbas);

        //  for saving all mm edges to a file
        capacityCalculation.edgeToMeterType = this.CreateBigDictionaryFromEdge2MeterType(this.capacityCalculation.txCount);
        // Optional repeater use has to be set before SymmetrizeAndSortLists finishes the in-memory
        // tables.
        this.InitialRepeaterSetup();           // forward edges all set up now.
        this.capacityCalculation.SymmetrizeAndSortLists();

        this.SetupAndTrimActiveTxList();

        this.tb_report.AppendText("\nFinished reading  propagation elements from files." + report);
        this.tb_report.Refresh();
      }
      else
      {
        // Batch runs suppress this prompt; capacityCalculation is left unchanged in that case.
        if (!RunSilentRunDeep) 
          MessageBox.Show("Propagation elements must be recomputed");
      }
      this.SetStatus(true);
    }

    internal List<uint> GetRepeaterCRCList(List<uint> lis)
    {
      // append for repeater file
      string txt = this.model.MAX_METER_METER_DISTANCE.ToString("###.##");
      // Adds the CRCs of both repeater files, of the distance text plus both repeater type IDs, of
      // the repeater propagation settings, and of the repeater mxx file. The distance uses format
      // ###.##, so 0.5 gives ".5". The list passed in is extended and returned.
      lis.Add(CRC_32.getCRCforFile(this.theCapacity.getBridgeRepeaterFilename()));
      lis.Add(CRC_32.getCRCforFile(this.theCapacity.getBaseRepeaterFilename()));
      lis.Add(CRC_32.getCRCforString(txt + theCapacity.repeaterBaseID.ToString() + theCapacity.repeaterBridgeID.ToString()));
      lis.Add(CRC_32.getCRCforString(this.model.repeaterProp.getCRC_String()));
      lis.Add(CRC_32.getCRCforFile(this.model.repeaterProp.mxxFile));
      return (lis);
    }
    void butReset_Click(object sender, EventArgs e)
    {
      // Rebuilds the study from the current edges without turning optional repeaters off.
      ResetCapacityCalculation(false);
    }

    void butResetRepeaters_Click(object sender, EventArgs e)
    {
      // Clears every candidate and veto list so that the next run starts with no repeater
      // exclusions; the study itself is not rebuilt.
      this.butRepeaterSelection.Enabled = false;
      this.repeaterCanON = new List<PtResult>();
      this.repeaterCanOFF = new List<PtResult>();
      this.repeaterCanVeto = new List<PtResult>();
      this.RepeaterChainGoodCandidates = new List<int>();
      this.RepeaterChainBadCandidates = new List<int>();
      this.baseRepeaterChains = new List<simpleMeterChain>();
      this.vetoRepeatersList = new List<int>();
      this.LimboRepeaters = new List<int>();
    }

    internal void ResetCapacityCalculation(bool noRepeaters)
    {
      // Builds a fresh CapacityCalc from the existing edge lists and current raw points, keeps the
      // optional-repeater choice, clears the form's display lists and candidates, and refreshes
      // the status. Does nothing more when no calculation exists.
      this.LimboRepeaters = new List<int>();
      // With noRepeaters set, SetOptionalRepeaters is called on capacityCalculation before the
      // null check below, so this case needs an existing calculation.
      if (noRepeaters)
      {
        this.cb_UseRepeaters.Checked = false;
        this.capacityCalculation.SetOptionalRepeaters(false);
      }

      // get big list of inputs latest raw upper case repeaters
      List<LatLongLabelPt> repeaters1;
      List<LatLongLabelPt> repeaters2;
      int firstrep;
      int lastrep;
      int firstBase;
      this.updateRawPoints(out repeaters1, out repeaters2, out firstrep, out lastrep, out firstBase);

      this.RepeaterChainGoodCandidates = new List<int>();
      this.RepeaterChainBadCandidates = new List<int>();
      this.baseRepeaterChains = new List<simpleMeterChain>();
      this.vetoRepeatersList = new List<int>();
      if (this.capacityCalculation != null)
      {
        CapacityCalc s = this.capacityCalculation;
        // The new calculation reuses the edge lists of the old one, so no files are read; only the
        // repeater index range comes from the raw points just rebuilt.
        this.capacityCalculation = new CapacityCalc(s.txCount, firstrep, lastrep, s.tm, s.tr, s.mm, s.rrm);
        this.capacityCalculation.setfirstBaseRepeaterIndex(firstBase);
        this.capacityCalculation.SetOptionalRepeaters(s.UseOptionalRepeaters);
        this.capacityCalculation.edgeToMeterType = this.CreateBigDictionaryFromEdge2MeterType(this.capacityCalculation.txCount);
        // Repeater optionality is set both before and after ResetTheForm, and
        // SymmetrizeAndSortLists runs after the second call.
        this.InitialRepeaterSetup();

        // now clean up and redisplay forms

        ResetTheForm();
        // kill them again.
        this.InitialRepeaterSetup();
        this.capacityCalculation.SymmetrizeAndSortLists();
        this.SetupAndTrimActiveTxList();

        tb_report.Clear();
        this.SetStatus(true);

        this.EnableOptionalRepeaterSelection();
      }
    }


    internal void ResetTheForm()
    {
      // Setting theLinks to null also makes panel1_Paint stop after the scale text until
      // SetupDrawing runs again.
      this.theLinks = null;
      this.repeaterLinks = new List<PtLink>();
      this.unconnected = new List<PtResult>();
      this.isolated = new List<PtResult>();
      this.ptAssignments = new List<PtResult>();

      this.repeaterCanON = new List<PtResult>();
      this.repeaterCanOFF = new List<PtResult>();
      this.repeaterCanVeto = new List<PtResult>();
    }
    private void SendVetoedMeterListToCalculation(bool usual)
    {
        // With usual false an empty veto list is sent, which clears earlier exclusions in the
        // calculation.
        List<int> VetoedMeterList = new List<int>();
        if (usual)
        {
            if (this.vetoRepeatersList != null) VetoedMeterList.AddRange(this.vetoRepeatersList);
            // If no bad candidates exist yet, it returns without calling SetVetoList, and the
            // calculation keeps its previous veto list.
            if (this.RepeaterChainBadCandidates == null) return;
            VetoedMeterList.AddRange(this.RepeaterChainBadCandidates);
        }
        this.capacityCalculation.SetVetoList( VetoedMeterList);
    }

    internal List<int> getVetoRepeatersList()
    {
      // Union of the user vetoes and the bad chain candidates. Bad candidates already present are
      // skipped, while duplicates inside the user list are kept.
      List<int> ret = new List<int>();
      if (this.vetoRepeatersList != null)
        ret.AddRange(this.vetoRepeatersList);
      if (this.RepeaterChainBadCandidates != null)
      {
        foreach (int s in this.RepeaterChainBadCandidates)
        {
          if (!ret.Contains(s))
            ret.Add(s);
        }
      }
      return ret;
    }

    int InitialRepeaterSetup()
    {
      // Returns the repeater count from SetOptionalityOfRepeaters and sets the calculation's
      // optional-repeater flag.
      int num_repeaters = this.SetOptionalityOfRepeaters();
      return num_repeaters;
    }

    internal int SetOptionalityOfRepeaters()
    {
      // The count is last minus first, so it is one less than the number of repeaters; for example
      // 101..105 gives 4. Optional repeaters switch on only with the box checked and a count above
      // 1, which means at least three repeaters.
      int num_repeaters = this.capacityCalculation.getLastRepeaterIndex() - this.capacityCalculation.getfirstRepeaterIndex();
      bool isaSwitched = this.cb_UseRepeaters.Checked && num_repeaters > 1;
      this.capacityCalculation.SetOptionalRepeaters(isaSwitched );
      return num_repeaters;
    }
    bool calcForward(bool skipLastBit, bool useFeedback)
    {
      // First pass, with sideways hopping off. It builds the hopping pairs with vetoes, fills and
      // sorts the meter connection table, builds the priority list and, unless skipLastBit is set,
      // builds the chains. Returns false if the hopping setup or chain building is cancelled.
      this.tb_report.AppendText("\n+++++++++calcForward (Find Isolated MeterSet)");

      CapacityRouting rtg = this.UpdateCapacityRouting();  // make sure the forms have the last of the parameters
      // Sideways hops stay off for this pass; CalculationPump sets the flag to true for the second
      // pass.
      rtg.AllowSidewaysHoping = false;

      this.capacityCalculation.setRunParameters(rtg);
      this.SetOptionalityOfRepeaters();                        // decide  enable repeaters yes/no?

      this.SendVetoedMeterListToCalculation(useFeedback);

      // Must run after setRunParameters and the veto list, because the hopping tables are built
      // from both.
      if (!this.capacityCalculation.setupAllHoppingPairsWithVetoList())  // now sets up sideways and hopping tables with repeater sideway links
        return false;
      this.capacityCalculation.SetupMeterConnectTableList();
      this.capacityCalculation.AddAllMeterToTableInOneGo();
      this.capacityCalculation.SortMeterConnectingTable();


      this.capacityCalculation.CreateMeterPriorityList(this.capacityCalculation.getfirstRepeaterWithOffset());

      // skipLastBit stops after the priority list, so no chains are built.
      if (skipLastBit) return true;
      // Without feedback an empty veto list is used, so earlier exclusions do not shape the
      // forward chains.
      List<int> vetoRepeaters = useFeedback ? this.getVetoRepeatersList() : new List<int>() { };
      return this.capacityCalculation.ConstructChainsfromPriorityList(vetoRepeaters, null);
    }
    
    internal string SetStatus(bool useNuLine = true)
    {
      // Refreshes the assignment buttons from the presence of good chains and writes the point
      // counts to the status box. Returns an empty string when no calculation exists.
      if (this.capacityCalculation == null) return "";
      bool examplesExist = this.capacityCalculation.goodMeterChains != null && this.capacityCalculation.goodMeterChains.Count > 0;
      this.butRouterAssignmentSetup.Enabled = examplesExist;
      this.butAssignRouters.Enabled = this.butRouterAssignmentSetup.Enabled;
      this.butRepeaterStudy.Enabled = this.IsRepeaterStudyEnabled();

      this.statusReport.rf_isolated = this.capacityCalculation.RF_IsolatedPtsList.Count;
      this.statusReport.unconnected = 0;
      // The isolated list is the one built by SetupDrawing, so these counts reflect the last
      // drawing setup, not only the last run.
      this.statusReport.hop_isolated = this.isolated.Count - this.statusReport.rf_isolated;
      this.statusReport.unconnected = this.unconnected.Count;
      this.statusReport.optionalRepeatersInUse = this.capacityCalculation.GetNumberOfReapetersInUse();
      return this.statusReport.Report(useNuLine);
    }

    void butForwardCalc_Click(object sender, EventArgs e)
    {
      // Runs only the forward pass. The propagation is loaded first when no calculation exists or
      // the saved files are not known to be current.
      this.butRepeaterSelection.Enabled = false;
      if (this.capacityCalculation == null || !this.butUseSaved.Enabled)
      {
        if (!this.GetPropagationElements(sender, e))
          return;
      }
      if (this.capacityCalculation == null) return;
      // With no meter-meter edges no chains can form, so the run stops here.
      if (this.capacityCalculation.mm.Count == 0)
      {
        MessageBox.Show("no meter-to-meter elements computed, check repeater settings please.");
        return;
      }
      if (!this.calcForward(false, false))
      {
        this.tb_report.AppendText("cancel study");
        return;
      }
      this.tb_report.AppendText(this.capacityCalculation.outputOfStudy);
      this.tb_report.AppendText("first pass " + this.capacityCalculation.failedMeters.Count.ToString() + "failed");
      this.SetupPanel1(true);
      this.capacityCalculation.m_ProgressBarDlg.SetUserProgressDone();
      this.SetStatus(true);
    }


    void butCalcAssign_Click(object sender, EventArgs e)
    {
      // Runs the full study and router assignment using the routers already chosen.
      this.doAll(sender, e, false);
      this.EnableOptionalRepeaterSelection();
    }
    void butRunAllClk(object sender, EventArgs e)
    {
      this.doAll(sender, e, true);
      this.EnableOptionalRepeaterSelection();
    }

    void doAll(object sender, EventArgs e, bool doReset)
    {
      // Full study with assignment; with doReset set, every transmitter is activated first, which
      // needs an mxx header.
      this.tb_report.Clear();
      if (doReset)
      {
        this.tb_report.AppendText("Turning on all available routers.\n");
        if (this.model.getMxxHeader() != null)
        {
          this.butActivateAllRouters_Click(sender, e);
        }
        else
        {
          MessageBox.Show("You need to create an mxx file to run this study.");
          return;
        }
      }
      CapacityRouting cp = this.UpdateCapacityRouting();      // retrieve the latest random parameters
      bool useFeedback = cp.use_feedback;
      this.CalculationMain(sender, e, useFeedback);
      this.runRouterAssignments();
      this.SetupPanel1(true);
      this.DisplayAssignmentStats(false);
    }

    void butRecalc_Click(object sender, EventArgs e)
    {
      // Runs both passes without router assignment.
      this.tb_report.Clear();
      CapacityRouting cp = this.UpdateCapacityRouting();      // retrieve the latest random parameters
      bool useFeedback = cp.use_feedback;
      this.CalculationMain(sender, e, useFeedback);
      this.EnableOptionalRepeaterSelection();
    }

    internal void CalculationMain(object sender, EventArgs e, bool usingFeedback)
    {
      // Loads propagation when needed, then runs the forward pass followed by the second pass. It
      // returns quietly when the propagation load is declined or the forward pass is cancelled.
      this.butRepeaterSelection.Enabled = true;
      this.tb_report.Clear();
      // A disabled Read saved button means the saved files are not known to be current, so the
      // propagation is set up again.
      if (this.capacityCalculation == null || !this.butUseSaved.Enabled)
      {
        if (!this.GetPropagationElements(sender, e))
          return;
      }
      if (this.capacityCalculation == null) return;

      this.capacityCalculation.m_ProgressBarDlg.SetProgressDialogButtonText("Calculate - forward & sideways links", "Cancel");

      this.capacityCalculation.m_ProgressBarDlg.SetProgressText("Calculate Forward");

      this.SetupAndTrimActiveTxList();
      if (!this.calcForward(false, usingFeedback))
      {
        this.tb_report.AppendText("cancel study");
        return;
      }
      this.CalculationPump(usingFeedback);
    }

    internal bool CalculationPump(bool usingFeedback)
    {
      // Second pass, with sideways hopping on and the full veto list. It adds extra nodes for
      // large chains and failing meters, rebuilds the table and priority list, clears server
      // loading, builds chains and records the good and bad repeater candidates. Returns false if
      // chain building is cancelled.
      CapacityRouting cp = this.UpdateCapacityRouting();  // make sure the forms have the last of the parameters
      cp.AllowSidewaysHoping = true;
      this.capacityCalculation.setRunParameters(cp);
      this.capacityCalculation.m_ProgressBarDlg.SetProgressText("Second pass of recursion calculation.");
      // Always sends the vetoes in the second pass, whatever usingFeedback is set to.
      this.SendVetoedMeterListToCalculation(true);
      this.capacityCalculation.AddExtraNodesForBigChainsAndFailingMeters(2);

      this.capacityCalculation.AddAllMeterToTableInOneGo();
      this.capacityCalculation.SortMeterConnectingTable();


      this.capacityCalculation.CreateMeterPriorityList(this.capacityCalculation.getfirstRepeaterWithOffset());

      this.tb_report.AppendText("\nRF_Isolated pts:" + this.capacityCalculation.RF_IsolatedPtsList.Count.ToString());
      
      int numHoppeyIsol = this.capacityCalculation.IsolatedPtsList.Count - this.capacityCalculation.RF_IsolatedPtsList.Count;
      this.tb_report.AppendText("\nHopping Isolated pts:" + numHoppeyIsol.ToString());
      // Loading is cleared so that the chains built below start from empty router loads.
      this.capacityCalculation.ResetServerLoading();
      List<int> vetoRepeaters = usingFeedback ? this.getVetoRepeatersList() : new List<int>(){};
      bool success = this.capacityCalculation.ConstructChainsfromPriorityList(vetoRepeaters, null);
      if (!success) return false;

      // save repeaters created during this run so we can renumber and correct them later if required
      this.capacityCalculation.getOptionalRepeaterUsage(out this.RepeaterChainGoodCandidates,out this.RepeaterChainBadCandidates);
      // These candidate lists drive the repeater colours in SetupDrawing and the right-click
      // toggling on the map.
      if (this.RepeaterChainGoodCandidates != null)
        this.tb_report.AppendText("\nUsing repeater chain candidates: " + this.RepeaterChainGoodCandidates.Count.ToString());
      if (this.RepeaterChainBadCandidates != null)
        this.tb_report.AppendText("\nThere are now " + this.RepeaterChainBadCandidates.Count.ToString() + " excluded repeaters.");
      
      this.capacityCalculation.ServerDiagostic();
      this.tb_report.AppendText(this.capacityCalculation.outputOfStudy);
      this.SetupPanel1(true);
      this.capacityCalculation.m_ProgressBarDlg.SetUserProgressDone();
      this.SetStatus(true);

      return true;
    }

    internal CapacityRouting UpdateCapacityRouting()
    {
      // Copies the control values into theCapacity, creating it if needed, and returns it; every
      // pass calls this first so that it runs with the values on screen.
      if (this.theCapacity == null)
        this.theCapacity = new CapacityRouting();
      this.theCapacity.HoppingMax = (int)this.numHopLimit.Value;
      this.theCapacity.meterLimit = (int)this.numMeterLimit.Value;
      this.theCapacity.repeaterBaseLimit = (int)this.numBaseRepeaterLimit.Value;
      this.theCapacity.routerLimit = (int)this.numRouterLimit.Value;
      this.theCapacity.useOptionalRepeaters = this.cb_UseRepeaters.Checked;

      this.updateMaxFromControls();

      return this.theCapacity;
    }

    private void butOK_Click(object sender, EventArgs e)
    {
      // Copies the control values into theCapacity.
      this.UpdateCapacityRouting();
    }

    private void panel2_Paint(object sender, PaintEventArgs e)
    {

    }

    internal static int ReadLatLongLabelFile(string filen, out List<LatLongLabelPt> llpairs)
    {
      // A missing file gives an empty list and 0. Every line is kept, whatever ReadLine makes of
      // it, and the list is sorted with the point type's default ordering.
      llpairs = new List<LatLongLabelPt>();
      if (!System.IO.File.Exists(filen ))return 0;

      string[] lines = System.IO.File.ReadAllLines(filen);

      foreach (string z in lines)
      {
        LatLongLabelPt llp = new LatLongLabelPt();
        llp.ReadLine(z);
        llpairs.Add(llp);
      }

      // Sorting fixes the order of the repeaters, and that order decides their edge IDs in
      // GetInnerRawResults.
      llpairs.Sort();

      return llpairs.Count;
    }


    private void runCalcParms_Click(object sender, EventArgs e)
    {
      // The parameter dialog edits theCapacity directly; the result is then pushed into any
      // existing calculation and back to the track bar and hop limit controls.
      this.UpdateCapacityRouting();
      CalculationParameters cp = new CalculationParameters(this.theCapacity);
      cp.ShowDialog();
      if (this.capacityCalculation != null)
        this.capacityCalculation.setRunParameters(this.theCapacity);

      // Setting Value in code does not raise Scroll, so LinksPerMeter and MaxPathsPerCluster keep
      // the values the dialog gave them.
      this.trackBar1.Value = Math.Min(this.trackBar1.Maximum, this.theCapacity.SidewaysCount);
      this.SettingTrackBar();
      this.numHopLimit.Value = this.theCapacity.HoppingMax;
    }
    internal List<ReportPt> GetRepeatersFromRawPoints(List<PtResult> raw_results, Dictionary<int, int> dictToRaw)
    {
      int firstBaseRepeater;
      // Collects raw repeater points placed below the first base repeater, then the points of
      // every repeater the calculation reports in use.
      List<int> useThese = this.capacityCalculation.GetRepeatersInUse(out firstBaseRepeater);
      


      List<ReportPt> repeaters = new List<ReportPt>();
      
      // Only raw positions below the first base repeater index are scanned, and never past the end
      // of the list.
      int theirCount = Math.Min(firstBaseRepeater, raw_results.Count);
      for (int i = 0; i < theirCount; i++)
      {
        PtResult pt = raw_results[i];
        if (this.theCapacity.isaRepeater(pt.meterTypeID))
        {
          if (pt.meterIndex + this.capacityCalculation.txCount < firstBaseRepeater) //
            repeaters.Add(new ReportPt(pt));
        }
      }
      // In-use IDs that do not map to a raw point, or map past its end, are skipped.
      foreach (int k in useThese)
      {
        int s;
        if (dictToRaw.TryGetValue(k, out s))
        {

          if (s < raw_results.Count)
          {
            PtResult rs = raw_results[s];
            repeaters.Add(new ReportPt(rs));
          }
        }
      }

      return repeaters;
    }

    /// <summary>
    ///   Helper for putting legacy data into calls to processing functions
    /// </summary>
    /// <param name="failedMeters"></param>
    /// <returns></returns>
    internal List<ReportPt> GetFailurePtsFromRawResults(List<int> failedMeters, ref List<PtResult> raw_results, Dictionary<int, int> dictToRaw, int failmode)
    {
      // Marks each failed meter found in dictToRaw with failmode and zero downstream meters, both
      // in the returned report copy and in raw_results itself; IDs not in the dictionary are
      // skipped.
      List<ReportPt> ret = new List<ReportPt>();
      int value = 0;
      foreach (int i in failedMeters)
      {
        if (dictToRaw.TryGetValue(i, out value))
        {
          ReportPt b = new ReportPt(raw_results[value]);
          
          b.failureMode = failmode;
          raw_results[value].failureMode = failmode;
          raw_results[value].downstream_meters = 0;
          b.downstream_meters = 0;
          ret.Add(b);
        }
      }
      return ret;
    }
    internal double[] getTrafficFromMeterID(out double repTraffic)
    {
      // Builds a table indexed by edge ID (meter index plus txCount) that holds each meter's
      // traffic from its type, and returns the bridge repeater traffic through repTraffic.
      int tot_elements;
      int offset = this.capacityCalculation.txCount;
      var meterTypeList = MeterTypeList.GetMeterTypes(this.model);
      double[] lookup_table = meterTypeList.getTrafficLookupArray();
      int repBridge_ID = theCapacity.repeaterBridgeID;
      // The bridge type ID is used as an index into the traffic table, so it must be below the
      // table's length.
      repTraffic = lookup_table[repBridge_ID];
      List<MeterPt> raw_results;
      this.model.getRawPtsFromFile(out raw_results);
      int biggestindex = 0;
      foreach (MeterPt pr in raw_results)
      {
        if (pr.getMeterIndex() > biggestindex)
        {
          biggestindex = pr.getMeterIndex();
        }
      }
      // Worked example: with txCount 3 and largest meter index 10 the array has 14 entries and
      // meter 10 lands at 13; transmitter slots and gaps stay 0.
      tot_elements = biggestindex + offset;

      double[] traffic_from_meter_id = new double[tot_elements + 1];

      foreach (MeterPt pt in raw_results)
      {
        int offsetPoint = pt.meterIndex + offset;
        int type = pt.meterTypeID;
        traffic_from_meter_id[offsetPoint] = lookup_table[type];
      }
 
      return traffic_from_meter_id;
    }
    private double getTrafficForSimpleMeterChain(simpleMeterChain smc, List<PtResult> raw_results, Dictionary<int, int> dictToRaw, int repeaterTypeID )
    {
      // Sums the traffic of every node in a chain. Nodes that are missing from dictToRaw or map
      // beyond the raw points count as repeaters and add the repeater type's traffic.
      var meterTypeList = MeterTypeList.GetMeterTypes(this.model);
      double[] lookup_table = meterTypeList.getTrafficLookupArray(); 

      double traffic = 0;
      double repTraffic = 0;
      // A repeater type ID outside the table leaves the repeater traffic at 0.
      if (repeaterTypeID < lookup_table.Length)
      {
        repTraffic = lookup_table[repeaterTypeID];  //rep bridge
      }
      for (int place = 0; place < smc.meterCount(); place++)
      {
        int meterID = smc.meterIDS[place];

        int rawindex;
        if (dictToRaw.TryGetValue(meterID, out rawindex))
        {
          if (rawindex < raw_results.Count)
          {
            PtResult pt = raw_results[rawindex];
            traffic += lookup_table[pt.meterTypeID];
          }
          else  // must be repeater
          {
            traffic += repTraffic;
          }
        }
        else  // must be repeater
        {
          traffic += repTraffic;
        }
      }
      return traffic;

    }



    private int getResultsFromSimpleMeterChain(int txCount, simpleMeterChain smc, ref List<ReportPt> pts, ref List<PtLink> lnks, ref List<PtResult> raw_results, Dictionary<int, int> dictToRaw)
    {
      // Turns one chain into report points and links, filling hops, transmitter index, RSSI, worst
      // signal, downstream count and traffic. Returns the number of parent edges not found, or -1
      // for an empty chain.
      int numholes = smc.meterCount();  // populate how many active nodes there are, default is all nodes
      if (smc.partialAssignment > 0)
      {
        numholes = smc.partialAssignment;
      }
      int hole_on_parent_side;
      ReportPt r2;
      int r1;


      var bListEdges = new List<allatia.arrayGraphs.Edge>();
      var meterTypeList = MeterTypeList.GetMeterTypes(this.model);
      double[] lookup_table = meterTypeList.getTrafficLookupArray(); 

      // An empty chain returns -1 before the per-node arrays are made.
      if (smc.meterCount() == 0)
      {
        return -1;
      }
      double[] worst_signals = new double[numholes];
      int[] downstream_meter_count = new int[numholes];
      double[] traffic_on_node = new double[numholes];


      //get counts of db before loop
      for (int marcher = 0; marcher < numholes; marcher++)
      {
        downstream_meter_count[marcher] = 1;
      }
      // Parents must come before their children in the chain for this backward sweep to work. For
      // example, parents [tx, 0, 1] start as counts [1, 1, 1], then node 2 adds to node 1 giving
      // 2, and node 1 adds to node 0 giving 3.
      for (int n_marcher = numholes - 1; n_marcher > 0; n_marcher--)
      {
        int parent_index = smc.parentIndices[n_marcher];
        downstream_meter_count[parent_index] = downstream_meter_count[parent_index] + downstream_meter_count[n_marcher];
      }
      // Entry 0 of parentIndices holds the chain's router ID rather than a node position, and it
      // becomes the transmitter index of every node.
      hole_on_parent_side = smc.parentIndices[0];
      // With a partial assignment, the nodes past the assigned count that map to raw points are
      // reported with failure mode 3.
      if ((smc.partialAssignment > 0) && (hole_on_parent_side >= 0))  // case where some repeaters have no assignments.
      {
        for (int i = smc.partialAssignment; i < (smc.meterCount()); i++)
        {
          int id = smc.meterIDS[i];
          if (dictToRaw.TryGetValue(id, out r1))  // only do something for convert the repeaters 
          {
            ReportPt rep_extra = new ReportPt(raw_results[r1]);
            rep_extra.failureMode = 3;
            raw_results[r1].failureMode = 3;
            pts.Add(rep_extra);
          }
        }
      }


      // A router ID below 1 means the chain was never assigned, so every mapped node is reported
      // with failure mode 3 and no links; the edge list is still empty here, so this returns 0.
      if (hole_on_parent_side < 1)  // parent isn't another meter, so this a chain with no assignments, set failure code to maxed out
      {
        foreach (int id in smc.meterIDS)
        {
          if (dictToRaw.TryGetValue(id, out r1))
          {

            if (r1 < raw_results.Count)
            {
              ReportPt ro = new ReportPt(raw_results[r1]);
              ro.failureMode = 3;
              raw_results[r1].failureMode = 3;
              pts.Add(ro);
            }
          }
        }
        if (bListEdges.Count > 0)
        {
          MessageBox.Show("show bad edges" + bListEdges.ToString());
        }
        return bListEdges.Count;
      }
      else  //normal case, add all of the nodes
      {
        Boolean addOptionalBlank;  //
        // Nodes whose ID maps beyond the raw points are optional repeaters, so they get a blank
        // placeholder labelled with their ID.
        PtResult[] PT = new PtResult[numholes];
        for (int place = 0; place < numholes; place++)
        {


          int id = smc.meterIDS[place];
          addOptionalBlank = false;

          if (dictToRaw.TryGetValue(id, out r1))
          {
            if (r1 < raw_results.Count)
            {
              addOptionalBlank = false;
              PT[place] = raw_results[r1];
              traffic_on_node[place] = lookup_table[PT[place].meterTypeID];
            }
            else addOptionalBlank = true;
          }
          // Placeholders keep their traffic at 0, so optional repeaters add nothing to the
          // upstream traffic sum below.
          if (addOptionalBlank)
          {
            PT[place] = new PtResult();
            PT[place].meterIndex = id;
            PT[place].MeterLabel = "optional" + id.ToString();
          }
        }
        //now sum db up stream, not worst is infinity for all nodes
        for (int o_marcer = numholes - 1; o_marcer > 0; o_marcer--)
        {
          // Same backward sweep as the downstream counts, here adding each node's traffic into its
          // parent.
          int n_parentIndex = smc.parentIndices[o_marcer];
          traffic_on_node[n_parentIndex] += traffic_on_node[o_marcer];  // update stream results
        }
        //ready to write worst signals
        for (int p_marcher = 0; p_marcher < numholes; p_marcher++)
        {
          int id_one = smc.meterIDS[p_marcher];
          PT[p_marcher].hops = smc.hopValues[p_marcher];
          PT[p_marcher].SetTxIndex(hole_on_parent_side);
          if (p_marcher == 0)
          {
            // The first node links straight to the router, so the router-to-meter edge sets both
            // its RSSI and the starting worst signal.
            Edgez dLink = this.capacityCalculation.GetEdgeXXFromAllPairs(hole_on_parent_side, id_one);
            double inner_rssi = dLink.getPower();
            PT[p_marcher].SetRSSI(inner_rssi);
            worst_signals[0] = inner_rssi;
            PT[p_marcher].downstream_meters = downstream_meter_count[0];
            PT[p_marcher].traffic = traffic_on_node[p_marcher];

            r2 = new ReportPt(PT[p_marcher]);
            pts.Add(r2);

          }
          else
          {
            int local_parentIndex = (int)smc.parentIndices[p_marcher];
            int local_mom = smc.meterIDS[local_parentIndex];
            // Nodes after the first look up the edge to their parent in the chain; a missing edge
            // is recorded and that node is left out of the report.
            Edgez xLink = this.capacityCalculation.GetEdgeXXFromAllPairs(id_one, local_mom);
            if (xLink == null)
            {
              bListEdges.Add(new allatia.arrayGraphs.Edge(id_one, local_mom));

            }
            // Nodes are reported only when the parent is a real raw point; a parent that is an
            // optional repeater placeholder does not produce a point or link here.
            if ((xLink != null) && (dictToRaw.TryGetValue(local_mom, out r1)) && (r1 < raw_results.Count))
            {
              double meterRSSI = xLink.getPower();
              // The worst signal is the minimum along the path. For example, links of -70, -85 and
              // -80 give worst signals of -70, -85 and -85.
              double worstSignal = Math.Min(worst_signals[smc.parentIndices[p_marcher]], meterRSSI);
              worst_signals[p_marcher] = worstSignal;

              PT[p_marcher].WorstSignal = worstSignal;
              PT[p_marcher].SetRSSI(meterRSSI);
              PT[p_marcher].parentIndex = raw_results[r1].getMeterIndex();
              PT[p_marcher].downstream_meters = downstream_meter_count[p_marcher];
              PT[p_marcher].traffic = traffic_on_node[p_marcher];
              r2 = new ReportPt(PT[p_marcher]);
              pts.Add(r2);
              lnks.Add(new PtLink(raw_results[r1], PT[p_marcher]));
            }
          }
        }

        return bListEdges.Count;
      }
    }
    internal void SetNull(PtResult ptr)
    {
      // Marks a failed point by setting RSSI and worst signal to a fixed sentinel and clearing its
      // transmitter and parent indices.
      double basevalue = -3333.33;

      ptr.SetRSSI( basevalue);
      ptr.txIndex = 0;
      ptr.parentIndex = 0;
      ptr.WorstSignal = basevalue;

    }
    internal int getMaxIndex(List<PtResult> Pts)
    {
      // Returns int.MinValue for an empty list.
      int ret = int.MinValue;
      foreach (PtResult pt in Pts)
      {
        ret = Math.Max(ret, pt.meterIndex);
      }
      return ret;
    }

    internal Dictionary<int, int> CreateBigDictionaryFromEdge2MeterType(int txCount)
    {
      // Maps edge IDs to meter type: keys 0..txCount map to -1 for the transmitter side, and each
      // raw point maps at meterIndex + txCount. For example, txCount 4 and meter 7 give key 11.
      List<PtResult> r = this.model.GetRawPoints();
      Dictionary<int, int> dictm = new Dictionary<int, int>();
      for (int i = 0; i <= txCount; i++)
      {
        dictm.Add(i, -1);
      }

      for (int i = 0; i < r.Count; i++)
      {
        // Dictionary.Add throws on a repeated key, so meter indices must be unique and above 0;
        // index 0 would clash with the transmitter key txCount.
        dictm.Add(r[i].getMeterIndex() + txCount, (int)r[i].meterTypeID);
      }

      return dictm;
    }
    internal Dictionary<int, int> CreateBigDictionaryFromEdge2Raw()
    {
      // Maps edge ID (meterIndex + txCount) to the point's position in the model's raw list, which
      // is what SetupDrawing needs to find the point for a chain node.
      int txCount = this.capacityCalculation.txCount;

      List<PtResult> r = this.model.GetRawPoints();
      Dictionary<int, int> dictr = new Dictionary<int, int>();

      for (int i = 0; i < r.Count; i++)
      {
        dictr.Add(r[i].getMeterIndex() + txCount, i);
      }
      return dictr;
    }

    internal List<PtResult> GetRawResults(out int firstRepeater, out int lastRepeater, out int bridgeCount)
    {
      List<LatLongLabelPt> tmp1, tmp2;
      int tmp3 = 0;
      // Gives raw points with repeaters appended, discarding the repeater lists and first base
      // index.
      return GetInnerRawResults(out tmp1, out tmp2, out firstRepeater, out lastRepeater, out tmp3, out bridgeCount);
    }

    internal void updateRawPoints(out List<LatLongLabelPt> repeaters1,
                           out List<LatLongLabelPt> repeaters2, out int firstRepeaterIndex, out int lastRepeater, out int firstBaseRepeater)
    {
      int bridgeCount;
      // The combined list is stored in the model, so later GetRawPoints calls include the
      // repeaters at their appended indices.
      List<PtResult> rawresults = this.GetInnerRawResults(out repeaters1, out repeaters2, out firstRepeaterIndex, out lastRepeater,out firstBaseRepeater, out bridgeCount);
      this.model.SetRawPoints(rawresults);
    }


    internal List<PtResult> GetInnerRawResults(out List<LatLongLabelPt> repeaters1,
                                         out List<LatLongLabelPt> repeaters2,
                                         out int firstRepeater, out int lastRepeater, out int firstBaseRepeater,  out int bridgeCount)
    {
      // Reads the meters from the raw points file and appends the bridge repeaters and then the
      // base repeaters, numbering them upward from the largest meter index + 1, and reports the
      // index range. A repeater type ID that is not a known meter type skips that file.
      int repeaterBridgeID = this.theCapacity.repeaterBridgeID;
      int repeaterBaseID = this.theCapacity.repeaterBaseID;
      MeterTypeList.GetMeterTypes(model);

      int maxRepeaterType = MeterTypeList.GetMeterTypes(model).getCount();


      repeaters1 = new List<LatLongLabelPt>();
      bridgeCount = 0;
      if (repeaterBridgeID < maxRepeaterType)
      {
        repeaters1 = this.GetBridgeRepeatersFromFile(out bridgeCount);
      }

      repeaters2 = new List<LatLongLabelPt>();
      int baseCount;
      if (repeaterBaseID < maxRepeaterType)
      {
        repeaters2 = this.GetBaseRepeatersFromFile(out baseCount);

      }

      List<LatLongLabelPt> temprereps = new List<LatLongLabelPt>();
      temprereps.AddRange(repeaters1);
      temprereps.AddRange(repeaters2);

      List<PtResult> raw_results;
      this.model.getRawPtsFromFileAsPtResults(out raw_results);
      // An unreadable or empty points file only triggers a message; the repeaters are still
      // appended.
      if (raw_results.Count < 1)
      {
        MessageBox.Show("fails to read file:" + this.model.getRawPointsFilePath());
      }
      int biggestindex = this.getMaxIndex(raw_results);
      int offsetindex = biggestindex + 1;  

      // Worked example: largest meter index 100 with 3 bridge and 2 base repeaters gives
      // firstRepeater 101, firstBaseRepeater 104 and lastRepeater 105.
      firstBaseRepeater = offsetindex + repeaters1.Count;
      firstRepeater = offsetindex;
      for (int i = 0; i < temprereps.Count; i++)
      {
        int RepeaterType = i < bridgeCount ? repeaterBridgeID : repeaterBaseID;
        // Quotes, spaces and tabs are trimmed from the label; an empty label is replaced by a name
        // built from the repeater type ID.
        string repName = temprereps[i].Label.Trim(new char[] { '\"', ' ', '\t' });
        if (repName.Length == 0)
        {
          repName = "rep" + RepeaterType.ToString();
        }
        PtResult fromR1 = new PtResult(temprereps[i].latitude, temprereps[i].longitude, offsetindex + i,
                                       repName, RepeaterType);
        fromR1.MeterLabel = repName;
        fromR1.meterID = repName;
        raw_results.Add(fromR1);
      }
      lastRepeater = firstRepeater + temprereps.Count - 1;
      return raw_results;
    }

    internal List<ReportPt> PreparePtsForReport()
    {
      // Builds report points from every good chain. Each chain writes its failure codes into the
      // model's raw points, which are stored back after each one; returns an empty list when there
      // is no calculation or no chain.
      List<ReportPt> a = new List<ReportPt>() { };
      List<PtLink> b = new List<PtLink>() { };
      if (this.capacityCalculation == null)
      {
        return (a);
      }

      int repeaters_index;
      int lastRepeater;
      int bridgeCount;
      List<PtResult> raw_results = this.GetRawResults(out repeaters_index, out lastRepeater, out bridgeCount);
      bool isaError = !this.PreCreateDictionary();
      if (isaError)
      {
        return (a);
      }
      Dictionary<int, int> dictm = this.model.CreateDictionaryFromEdgeBackToRawPts(this.model.GetRawPoints(), this.capacityCalculation.txCount);


      foreach (simpleMeterChain ptr in this.capacityCalculation.goodMeterChains)
      {
        List<PtResult> raw_results_tmp = this.model.GetRawPoints();
        this.getResultsFromSimpleMeterChain(this.capacityCalculation.txCount, ptr, ref a, ref b, ref raw_results_tmp, dictm);
        this.model.SetRawPoints(raw_results_tmp);
      }


      return a;
    }

    internal List<PtResult> WriteOutResults(bool outputForCSV)
    {
      // Resets failed and isolated points to the null sentinel, keeping their transmitter index
      // first. With outputForCSV set, it builds report points from every chain, marks failure
      // modes and writes the link, report and repeater files. Returns the raw points sorted by
      // meterIndex and stores them in the model.
      if (this.capacityCalculation == null)
      {
        MessageBox.Show("No results available to save.\nRun calculations before saving. None saved");

        return null;
      }
      int repeaters_index;
      // With no good chains an empty list is returned, so nothing is written from results that do
      // not match the chains.
      bool isaError = !this.PreCreateDictionary();
      if (isaError)
      {
        if (outputForCSV)
        {
          MessageBox.Show("Be sure to rerun study after moving repeaters to main meters file to produce consistent results.");
        }
        return new List<PtResult>();
      }

      Dictionary<int, int> DictionaryFromEdgesToRaw;
      {
        List<PtResult> raw_results = this.model.GetRawPoints();
        DictionaryFromEdgesToRaw = this.model.CreateDictionaryFromEdgeBackToRawPts(raw_results, this.capacityCalculation.txCount);
        // Failed and isolated meters are both reset; a meter that is in both lists is reset twice.
        List<int> nulledMeters = new List<int>(this.capacityCalculation.failedMeters);
        nulledMeters.AddRange(this.capacityCalculation.IsolatedPtsList);
        Dictionary<int, int> rep2TX = new Dictionary<int, int>();
        foreach (int i in nulledMeters)
        {
          if (DictionaryFromEdgesToRaw.TryGetValue(i, out repeaters_index))
          {
            // The transmitter index is kept before SetNull clears it; a negative index is replaced
            // by the nearest transmitter from the path manager.
            int txi_index = raw_results[repeaters_index].txIndex;
            if (txi_index < 0)
            {
              txi_index = this.model.pathManager.GetClosestTxIndex(raw_results[repeaters_index], true);
            }
            int metrID = raw_results[repeaters_index].meterIndex;
            rep2TX[metrID] = txi_index;
            this.SetNull(raw_results[repeaters_index]);
          }
        }

        // Isolated points that are not RF-isolated are collected as hop-isolated and later
        // reported with mode 1.
        List<int> weirdPts = new List<int>();
        foreach (int i in this.capacityCalculation.IsolatedPtsList)
        {
          if (!this.capacityCalculation.RF_IsolatedPtsList.Contains(i))
          {
            weirdPts.Add(i);
          }
        }

        List<ReportPt> repeaters;
        List<ReportPt> tmpRepeats;
        List<ReportPt> tmpMeters;
        List<PtLink> links;
        if (outputForCSV)
        {
          tmpMeters = new List<ReportPt>();
          links = new List<PtLink>();
          foreach (simpleMeterChain ptr in this.capacityCalculation.goodMeterChains)
          {
            this.getResultsFromSimpleMeterChain(this.capacityCalculation.txCount, ptr, ref tmpMeters, ref links, ref raw_results, DictionaryFromEdgesToRaw);
          }
          //Now create 
          repeaters = new List<ReportPt>();
          List<ReportPt> notConnected = new List<ReportPt>();
          // Mode 3 marks capacity-limited nodes from unassigned chains; they go to
          // CapacityLimitedPts.txt.
          foreach (ReportPt b in tmpMeters)
          {
            if (b.failureMode == 3)
              notConnected.Add(b);
            if (b.failureMode == 0)
              repeaters.Add(b);
          }
          this.model.WriteLinkReportFiles(links);

          // Failure codes written into the raw points: 2 for failed meters, 1 for hop-isolated, 4
          // for RF-isolated; getResultsFromSimpleMeterChain uses 3 for unassigned chain nodes.
          List<ReportPt> failedMeterList = this.GetFailurePtsFromRawResults(this.capacityCalculation.failedMeters, ref raw_results, DictionaryFromEdgesToRaw, 2);
          List<ReportPt> weirdMeterList = this.GetFailurePtsFromRawResults(weirdPts, ref raw_results, DictionaryFromEdgesToRaw, 1);
          List<ReportPt> rf_isolated = this.GetFailurePtsFromRawResults(this.capacityCalculation.RF_IsolatedPtsList, ref raw_results, DictionaryFromEdgesToRaw, 4);

          tmpMeters.AddRange(failedMeterList);
          tmpMeters.AddRange(weirdMeterList);
          // Report points still without a transmitter take the index kept before SetNull, or 1
          // when none was kept.
          foreach (ReportPt rp in tmpMeters)
          {
            if (rp.TxIndex < 0)
            {
              int z = 0;
              if (rep2TX.TryGetValue(rp.meterIndex, out z))
                rp.TxIndex = z;
              else
                rp.TxIndex = 1;
            }
          }
      

          // RF-isolated points go only to their own text file; they are not added to tmpMeters, so
          // this report leaves them out.
          this.model.WriteReportFiles(tmpMeters);

          MakeReports.WriteANodeReportPtFile("CapacityUnconnectedPts.txt", failedMeterList, this.model);
          MakeReports.WriteANodeReportPtFile("CapacityIsolatedpts.txt", weirdMeterList, this.model);
          MakeReports.WriteANodeReportPtFile("CapacityLimitedPts.txt", notConnected, this.model);
          MakeReports.WriteANodeReportPtFile("CapacityRFIsolatedPts.txt", rf_isolated, this.model);

          tmpRepeats = this.GetRepeatersFromRawPoints(raw_results, DictionaryFromEdgesToRaw);
          MakeReports.WriteANodeReportPtFile("RepeaterPts.txt", tmpRepeats, this.model);

        }
        // Sorted by meterIndex so that the stored raw points and the Results.csv rows come out in
        // index order.
        raw_results.Sort((PtResult a, PtResult b) => { return Comparer<int>.Default.Compare(a.meterIndex, b.meterIndex); });
        this.model.SetRawPoints(raw_results);
        return raw_results;
      }
    }

    internal bool PreCreateDictionary()
    {
      // True only when a calculation exists and has at least one good chain; report and drawing
      // code returns early otherwise.
      if (this.capacityCalculation == null)
      {
        return false;
      }
      if (this.capacityCalculation.goodMeterChains == null)
      {
        return false;
      }
      if (this.capacityCalculation.goodMeterChains.Count == 0)
      {
        return false;
      }
      return true;
    }


    private bool isaRepeater(PtResult p)
    {
      // Compares against the type IDs held by the calculation's routing settings, so a calculation
      // must exist.
      return IsARepeater(p.meterTypeID);
    }

    private bool IsARepeater(int id)
    {
      if (id == this.capacityCalculation.capacityRouting.repeaterBridgeID)
        return true;
      if (id == this.capacityCalculation.capacityRouting.repeaterBaseID)
        return true;
      return false;
    }

    private void SetupDrawing()
    {
      // Rebuilds every list the paint handler draws from the good chains: links, base-repeater
      // links, unconnected and isolated points, repeater candidates and per-node assignments. Does
      // nothing when there are no chains.
      bool ONLY_ASSIGNED_LINKS = this.ch_assigned_links_only.Checked;

      if (this.capacityCalculation == null)
      {
        return;
      }
      if (this.capacityCalculation.goodMeterChains == null)
      {
        return;
      }
      if (this.capacityCalculation.goodMeterChains.Count == 0)
      {
        return;
      }
      // The flag stays set until the end of the rebuild so that a repaint in the meantime draws
      // nothing.
      this.IN_PAINT_SETUP = true;

      this.SetupTX();

      List<PtResult> raw_results = this.model.GetRawPoints();
      // Chain edges carry edge IDs, so each end is looked up through this map to find its raw
      // point.
      Dictionary<int, int> dictm = this.CreateBigDictionaryFromEdge2Raw();

      this.theLinks = new List<PtLink>();
      this.repeaterLinks = new List<PtLink>();

      foreach (simpleMeterChain ptr in this.capacityCalculation.goodMeterChains)
      {
        List<Edgez> meterEdges = ptr.getAllEdges();

        for (int i = 0; i < meterEdges.Count; i++)
        {
          Edgez edz = meterEdges[i];
          // An edge is drawn as a repeater link only when both ends are base repeaters; all other
          // edges are meter links.
          bool isaHole = this.capacityCalculation.IsMeterABaseRepeater(edz.head) && this.capacityCalculation.IsMeterABaseRepeater(edz.tail);
          if (!isaHole)
          {
            int raw_index_head = dictm[(int)edz.head];
            int raw_index_tail = dictm[(int)edz.tail];
            if (raw_index_head < raw_results.Count && raw_index_tail < raw_results.Count)
            {
              var wht = edz.getShortVal();
              PtLink e = new PtLink(raw_results[raw_index_head], raw_results[raw_index_tail], wht);
              // With Assigned links only checked, links of chains whose router ID is 0 or less are
              // left out.
              if ((!ONLY_ASSIGNED_LINKS) || (ptr.parentIndices[0] > 0))
                this.theLinks.Add(e);
            }
          }
          else
          {
            PtResult head = raw_results[dictm[(int)edz.head]];
            PtResult tail = raw_results[dictm[(int)edz.tail]];

            var wht = edz.getShortVal();
            this.repeaterLinks.Add(new PtLink(head, tail, wht));
          }

        }
      }


      this.unconnected = new List<PtResult>();
      this.isolated = new List<PtResult>();

      {
        // Every failed or isolated ID is expected to be a key of the map; a missing one throws
        // KeyNotFoundException.
        List<int> nulledMeters = new List<int>(this.capacityCalculation.failedMeters);
        foreach (int i in nulledMeters)
        {
          int indx = dictm[i];
          this.unconnected.Add(raw_results[indx]);
        }

        foreach (int i in this.capacityCalculation.IsolatedPtsList)
        {
          int indx = dictm[i];
          this.isolated.Add(raw_results[indx]);
        }

        this.repeaterCanON = new List<PtResult>();
        this.repeaterCanOFF = new List<PtResult>();
        this.repeaterCanVeto = new List<PtResult>();
        if (this.RepeaterChainGoodCandidates != null)
        {
          foreach (int ON in this.RepeaterChainGoodCandidates)
          {
            // IDs outside 1..raw point count are skipped before the lookup.
            if ((ON > 0) && (ON < raw_results.Count))
            {
              int indx = dictm[ON];
              this.repeaterCanON.Add(raw_results[indx]);
            }
          }
          if (this.RepeaterChainBadCandidates != null)
          {
            foreach (int OFF in this.RepeaterChainBadCandidates)
            {
              if ((OFF > 0) && (OFF < raw_results.Count))
              {
                int indx = dictm[OFF];
                this.repeaterCanOFF.Add(raw_results[indx]);
              }
            }
          }
          if (this.vetoRepeatersList != null)
          {
            foreach (int VETO in this.vetoRepeatersList)
            {
              if ((VETO > 0) && (VETO < raw_results.Count))
              {
                this.repeaterCanVeto.Add(raw_results[dictm[VETO]]);
              }
            }
          }

        }
        // Every node of every good chain is added again; nodes past a partial assignment get hops
        // 0 and transmitter 0 so that they are drawn as unassigned.
        if (this.ptAssignments != null)
        {
          this.ptAssignments.Clear();
          foreach (simpleMeterChain ptr in this.capacityCalculation.goodMeterChains)
          {
            int parentIndex = ptr.parentIndices[0];
            bool lastMIdeplayed = (ptr.partialAssignment > 0);
            for (int i = 0; i < ptr.meterCount(); i++)
            {
              int meterID = ptr.meterIDS[i];
              PtResult PT = raw_results[dictm[meterID]];

              if (lastMIdeplayed && (i >= ptr.partialAssignment))
              {
                PT.hops = 0;
                PT.SetTxIndex(0);
              }
              else
              {
                PT.hops = ptr.hopValues[i];
                PT.SetTxIndex(parentIndex);
              }
              this.ptAssignments.Add(PT);
            }
          }
        }

        this.IN_PAINT_SETUP = false;
      }
    }


    // Can be drawn if the user had issued a bing command when the form is displayed after loading
    private float getBingOpacity()
    {
      // Returns the raw track bar value, 0 to 100, not a fraction.
      return trackBarBing.Value;
    }

    private float getOpacity()
    {
      // Zero when the checkbox is off, otherwise the track bar value over 100; the designer
      // default of 44 gives 0.44.
      if (!cx_ShowBing.Checked) return (float)0.00;
      return (float)(0.01 * trackBarBing.Value);
    }

    //  meat and potatoes paint handler
    //
    private void panel1_Paint(object sender, PaintEventArgs e)
    {
      // Skips the whole paint while SetupDrawing rebuilds the lists it reads.
      if (IN_PAINT_SETUP) return;
      float opacity = getOpacity();
      if (opacity > 0)
        this.bing = new Binger();
      else
        this.bing = null;

      // Always false here, so the view bounds come from the model extent shifted by zoom and pan.
      bool serviceAreaMap = false;
      Rectangle myRect = panel1.ClientRectangle;

      this.aPlot.WhiteOut(e, myRect);

      //-------------------------------------------------------
      //  Setup the bounds for the main drawing surface...
      //    Either service area map bounds...or a bounds shifted by zoom and pan.
      //-------------------------------------------------------
      LatLngBounds bounds;
      if (serviceAreaMap)
      {
        ServiceBoundaryFile svcBound = new ServiceBoundaryFile(this.model.getservice_area_polygon());
        svcBound.SetupBounds();
        LatLngBounds serviceAreaBound = svcBound.theBounds;

        this.aPlot.SetBounds(serviceAreaBound.lngMin, serviceAreaBound.latMin, serviceAreaBound.lngMax, serviceAreaBound.latMax);
        bounds = new LatLngBounds(this.model.latMin, this.model.latMax,
                                  this.model.lngMin, this.model.lngMax);
      }
      else
      {
        // Each zoom notch takes a tenth of the range off every side; for example, at zoom 2 with a
        // 1 degree longitude range, 0.2 degree is cut from each side, leaving 0.6 degree.
        double longRange = this.model.lngMax - this.model.lngMin;
        double latRange = this.model.latMax - this.model.latMin;
        //
        //
        double xOffset = longRange / 10.0 * zoomValue;
        double yOffset = latRange / 10.0 * zoomValue;

        // The pan offsets are divided by the panel size in pixels before being applied to the
        // bounds in degrees.
        double xPanOffset = panX / panel1.Width;
        double yPanOffset = panY / panel1.Height;
        this.aPlot.SetBounds(this.model.lngMin + xOffset - xPanOffset,       // left
                this.model.latMin + yOffset + yPanOffset,        // top
                this.model.lngMax - xOffset - xPanOffset,        // right
                this.model.latMax - yOffset + yPanOffset);       // bottom

        bounds = new LatLngBounds(this.model.latMin + yOffset + yPanOffset,
                                  this.model.latMax - yOffset + yPanOffset,
                                  this.model.lngMin + xOffset - xPanOffset,
                                  this.model.lngMax - xOffset - xPanOffset);

      }
      //--------------------------------
      //  Finish computing the bound.
      //-------------------------------
      if (bing != null)
      {
        //-------------------------------------------------------------------
        // this is the center latitude and longitude of the drawn map...

        double midX = 0.5 * (bounds.lngMin + bounds.lngMax);
        double midY = 0.5 * (bounds.latMin + bounds.latMax);
        double deltaX = bounds.lngMax - bounds.lngMin;

        // Fits the tile layer's aspect ratio. For example, a 640 by 434 panel showing 1 degree of
        // longitude at 60 degrees latitude (cosine 0.5) needs 434 x 1 x 0.5 / 640, about 0.339
        // degree of latitude; a smaller latitude span is widened to that, and a larger one widens
        // the longitude instead.
        double fixHt = (myRect.Height) * deltaX * Math.Cos(midY * (Math.PI / 180.0)) / myRect.Width;
        double deltaY = bounds.latMax - bounds.latMin;
        if (fixHt > deltaY)
        {
          this.aPlot.SetBounds(bounds.lngMin, midY - fixHt / 2.0, bounds.lngMax, midY + fixHt / 2.0);
        }
        if (fixHt < deltaY)
        {
          double fixLng = (myRect.Width) * deltaY / ((myRect.Height) * Math.Cos(midY * (Math.PI / 180.0)));
          this.aPlot.SetBounds(midX - fixLng / 2.0, bounds.latMin, midX + fixLng / 2.0, bounds.latMax);
          deltaX = fixLng;
        }

        // Half the final longitude span is passed as the horizontal radius of the view.
        bing.ReloadClientRect(opacity, midX, midY, deltaX / 2, myRect, 0, 0);

        bing.Setupfetch(true);
        // A failed tile connection sets the opacity slider to 0 and ends the paint before any
        // results are drawn.
        if (!bing.DeprecatedInitLogo())
        {
          MessageBox.Show("bad bing connection...turning off bing layer");
          this.trackBarBing.Value = 0;
          return;
        }
        bing.Setupfetch(false);
        bing.DeprecatedDrawAllTheBingTiles(e.Graphics);

      }
      // Converts degrees to km at about 111 km per degree for the scale text.
      double Height_km = this.aPlot.getLatWidth() * 111.1706;
      double Width_km = this.aPlot.getLngWidth() * 111.1706;

      this.displayScale = "width= " + Width_km.ToString("####.0# km ") + "      height= " + Height_km.ToString("####.0# km ");  // this is for mouse move to inherit.
      this.label4tool.Text = this.displayScale;
      // Nothing more is drawn until SetupDrawing has built the link list.
      if (this.theLinks == null)
      {
        return;
      }

      // Transmitter selection flags passed to link drawing.
      bool[] isselected = this.GetSelectedTX();


      {
        Color isolated_color = Color.FromArgb(222, 222, 33);  //yellow
        bool doTheDrawing = (this.chUnconnected.Checked || this.chAll.Checked);
        if (doTheDrawing) this.aPlot.PlotResultsPaint(sender, e, myRect, this.unconnected, this.model, 3, isolated_color);


        doTheDrawing = (this.chIsolated.Checked || this.chAll.Checked);
        if (doTheDrawing) this.aPlot.PlotResultsPaint(sender, e, myRect, this.isolated, this.model, 4, Color.OrangeRed);
      }

      // Any exception while drawing repeaters is swallowed so that the rest of the map still
      // draws.
      if (this.chRepeaters.Checked || this.chAll.Checked)
      {
        try
        {
          if (this.repeaterCanOFF != null)
          {
            if (this.repeaterCanOFF.Count > 0)
              this.aPlot.PlotResultsPaint(sender, e, myRect, this.repeaterCanOFF, this.model, 4, Color.LightSeaGreen);
          }

          if (this.repeaterCanON != null)
          {
            if (this.repeaterCanON.Count > 0)
              this.aPlot.PlotResultsPaint(sender, e, myRect, this.repeaterCanON, this.model, 4, Color.Blue);
          }
          if (this.repeaterCanVeto != null)
          {
            if (this.repeaterCanVeto.Count > 0)
              this.aPlot.PlotResultsPaint(sender, e, myRect, this.repeaterCanVeto, this.model, 3, Color.OrangeRed);
          }


          if (this.repeaterLinks.Count > 0)
          {
            this.aPlot.PlotCapicatatedLinks(sender, e, myRect, this.repeaterLinks, this.model, isselected, Color.Lime, true, 2);
          }
        }
        catch (Exception)
        {
        }

      }

      if (this.ch_server_Assign.Checked || this.chAll.Checked)
      {
        if (this.ptAssignments != null)
        {
          if (this.ptAssignments.Count > 0)
          {
            // A fixed seed gives each transmitter the same colour on every repaint.
            Random r = new Random(1338);
            bool isDirect = this.ch_direct_Assignment.Checked;
            // One colour slot per transmitter index plus slot 0.
            Color[] color = new Color[this.capacityCalculation.txCount + 1];
            for (int i = 0; i < color.Length; i++)
            {
              color[i] = Color.FromArgb(r.Next(255), r.Next(255), r.Next(255));
            }
            Graphics aGraph = e.Graphics;
            if (this.ptAssignments != null)
            {
              if (this.ptAssignments.Count > 0)
                this.aPlot.DoPlotResultbyTxAssignment(aGraph, this.ptAssignments, this.model, 1, color, isDirect);
            }
          }
        }
      }

      if (this.txMarkers != null)
      {
        if (this.chTransmitters.Checked || this.chAll.Checked)
        {
          this.aPlot.SetupXYRange(myRect);
          // Index i of the flags marks transmitter i as carrying load; assignment counts longer
          // than the marker list would overrun this array.
          int[] raw_asignments = this.capacityCalculation.GetRawAssignmentsPerTX();
          bool[] assignmentsPerTX = new bool[this.txMarkers.Count + 1];
          for (int i = 0; i < raw_asignments.Length; i++)
          {
            assignmentsPerTX[i] = (raw_asignments[i] > 0);
          }
          // Counts from the assignment dialog replace the calculation's counts for the marker
          // highlighting.
          if (this.TxMeterLoading != null)
          {
            for (int i = 0; i < this.TxMeterLoading.Count; i++)
            {
              int dude = this.TxMeterLoading[i];
              assignmentsPerTX[i] = (dude > 0);
            }

          }
          this.aPlot.PlotPaintTX(sender, e, myRect, this.txMarkers, assignmentsPerTX);
        }
      }
      //Case for meter-meter
      if (this.ch_Links.Checked || this.chAll.Checked)
      {
        // The show-all flag given to link drawing is the inverse of the Assigned links only box.
        bool showAllLinks = ch_assigned_links_only.Checked ? false : true;
        Color linkColor = Color.Lime;
        if (this.theLinks != null)
        {
          if (this.theLinks.Count > 0)
           this.aPlot.PlotCapicatatedLinks(sender, e, myRect, this.theLinks, this.model, isselected, linkColor, showAllLinks, 1);
        }

      }
    }

    private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
    {
      // Splitter moves only repaint; the drawing lists are not rebuilt.
      SetupPanel1(false);
    }

    internal void SetupTX()
    {
      // Loads the transmitter markers, resetting the model when no mxx header is loaded; any
      // failure shows a message and leaves the old markers.
      try
      {
        if (model.getMxxHeader() == null)
          model.Reset();
        this.txMarkers = MeshStudyForm.ReadTxMarkers(this.model.GetTransmitters());
      }
      catch (Exception)
      {
        MessageBox.Show("You must first run an area study to use capacity limited mesh.\nCan not initialize mxx file");
      }
    }

    private void butRouterAssignmentSetup_Click(object sender, EventArgs e)
    {
      // Opens the router selection dialog on the current calculation; the dialog gets
      // capacityCalculation by ref and may replace it.
      if (this.capacityCalculation == null) return;
      this.UpdateCapacityRouting();// get latest from form
      List<string> txlist = this.getAllTxNames();
      SelectAndAssignServers sas = new SelectAndAssignServers(this.model, this.theCapacity, ref this.capacityCalculation, txlist);
      
      // create the layout and do the assignment potenitially.
      if (sas.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // On OK the per-transmitter loads and router limit are copied back from the dialog before
        // redrawing and showing statistics.
        if (sas.loadedTX == null)
          this.TxMeterLoading = new List<int>();
        else
          this.TxMeterLoading = new List<int>(sas.loadedTX);
        this.numRouterLimit.Value = this.capacityCalculation.capacityRouting.routerLimit;
        this.statusReport.unAssigned = sas.numberOfUnassignedmeters;
        this.SetupPanel1(true);
        this.DisplayAssignmentStats(true);
      }
      else
      {
        // Cancelling clears the per-node assignments, so no assignment colours are drawn.
        this.ptAssignments = new List<PtResult>();
      }
      this.SetStatus(true);
    }

    private void butAssignRouters_Click(object sender, EventArgs e)
    {
      // Assigns routers to the current chains, then redraws and adds the statistics to the top of
      // the report.
      this.runRouterAssignments();  // do the assignment and populate the form
      this.SetupPanel1(true);
      this.DisplayAssignmentStats(false);

    }
    internal void DisplayAssignmentStats(bool doClear)
    {
      // Sums chain traffic per router, with index 0 unused, then fetches the assignment statistics
      // and writes them to the status and report boxes.
      int unassigned = 0;
      if (this.capacityCalculation == null) return;
      double[] traffic = new double[this.capacityCalculation.txCount + 1];
      int repeater_bridge_id = this.theCapacity.repeaterBridgeID;
      int repeaters_index;
      int lastRepeater;
      int bridgeCount;
      List<PtResult> raw_results = this.GetRawResults(out repeaters_index, out lastRepeater, out bridgeCount);
      bool isaError = !this.PreCreateDictionary();
      if (!isaError)
      {
        Dictionary<int, int> dictm = this.model.CreateDictionaryFromEdgeBackToRawPts(this.model.GetRawPoints(), this.capacityCalculation.txCount);

        foreach (simpleMeterChain ptr in this.capacityCalculation.goodMeterChains)
        {
          // Only chains whose router ID is in 1..txCount add traffic; unassigned chains are left
          // out.
          int tx_ids = ptr.parentIndices[0];
          //add trafic per server
          if (tx_ids > 0 && tx_ids <= this.capacityCalculation.txCount)
          {
            traffic[tx_ids] += this.getTrafficForSimpleMeterChain(ptr, raw_results, dictm, repeater_bridge_id);
          }
        }
      }

      this.capacityCalculation.GetAssignmentStats(this.capacityCalculation.ServerLoading, out unassigned);
      this.statusReport.unAssigned = unassigned;

      this.statusReport.Report(true);
      List<string> txlist = this.getAllTxNames();
      // With doClear the report is replaced; otherwise the statistics are put in front of the
      // existing text.
      if (doClear)
      {
        this.tb_report.Clear();
        this.tb_report.AppendText(this.capacityCalculation.ServerDiagosticAndTraffic(traffic, txlist));
      }
      else
        this.tb_report.Text = this.capacityCalculation.ServerDiagosticAndTraffic(traffic, txlist) + this.tb_report.Text;


    }
    private void runRouterAssignments()
    {
      // Uses the routing flags for balanced or nearest-by-limits assignment, the selected
      // transmitters and the router limit on screen, and then chooses nearest-first or standard
      // assignment.
      if (this.capacityCalculation == null) return;
      bool useNearestAssignement = this.capacityCalculation.capacityRouting.assignTxUsingLimits;
      bool useBalancedLink = this.capacityCalculation.capacityRouting.assignTxUsingBalanceLinking;
      int maxAssign = (int)this.numRouterLimit.Value;

      this.capacityCalculation.InitializeServerAssignment(useBalancedLink, useNearestAssignement, this.GetSelectedTX(), maxAssign);

      if (this.capacityCalculation.capacityRouting.assignNearestFirst)
        this.capacityCalculation.MakeAssignmenstForGoodChainsNearest();
      else
        this.capacityCalculation.MakeAssignmenstForGoodChains();//  takes a struct that can be port list
    }

    private bool[] GetSelectedTX()
    {
      // Returns one flag per transmitter index, with index 0 left false. With no mxx header it
      // shows a warning and returns 999 false flags; with no names stored, everything is false.
      bool[] ret = new bool[999];
      if (this.model.getMxxHeader() == null)
      {
        MessageBox.Show("Mxx file: \"" + this.model.getMxxPath() + "\" not found.  Assignments will not be correct.");
        return ret;
      }
      if (this.theCapacity.TransmittersInUse == null)
      {
        // A null name list is replaced by an empty one, which the rest of the form treats as no
        // transmitter chosen.
        this.theCapacity.TransmittersInUse = new List<string>();
      }
      bool isdefined = this.theCapacity.TransmittersInUse != null && this.theCapacity.TransmittersInUse.Count > 0;
      if (isdefined)
      {

        var ds = this.model.GetTransmitters();
        // Sized to fit both the transmitter list and the stored names, so indexing by transmitter
        // number stays in range.
        int max = Math.Max(this.theCapacity.TransmittersInUse.Count + 1, ds.Count);
        ret = new bool[max];

        for (short i = 1; i < ds.Count; i++)
        {
          TransmitterData td = ds[i];
          string name = td.sectorName;
          ret[i] = this.theCapacity.TransmittersInUse.Contains(name);
        }
      }
      return ret;
    }

    List<string> getAllTxNames()
    {
      // Slot 0 holds a filler so that each name's position equals its transmitter index.
      List<string> ret = new List<string>();
      ret.Add("dog");
      if (this.model.getMxxHeader() == null)
      {
        return ret;
      }

      var ds = this.model.GetTransmitters();
      for (short i = 1; i < ds.Count; i++)
      {
        TransmitterData td = ds[i];
        string name = td.sectorName;
        ret.Add(name);

      }
      return ret;
    }

    internal List<LatLongPt> GetSelectedTransmittersAsLatLongPts()
    {
      bool[] isSelected = this.GetSelectedTX();
      List<LatLongPt> tx_locals = this.model.GetTransmittersAsLatLongPts();
      List<LatLongPt> rot = new List<LatLongPt>();
      // A default point fills slot 0; after that only selected transmitters are added, so
      // positions no longer equal transmitter indices once one is skipped.
      rot.Add(new LatLongPt());
      for (int i = 1; i < tx_locals.Count; i++)
      {
        if (isSelected[i])
        {
          LatLongPt pr = tx_locals[i];
          rot.Add(pr);
        }
      }
      return rot;
    }

  internal void SetupPanel1(bool isaCalc)
    {
      // With isaCalc the drawing lists and active transmitters are rebuilt; without it the panel
      // is only repainted.
      if (isaCalc)
      {
        this.SetupDrawing();
        this.SetupAndTrimActiveTxList();
      }
      this.panel1.Invalidate();
    }

    private void chIsolated_CheckedChanged(object sender, EventArgs e)
    {
      this.SetupPanel1(true);
    }

private void butSaveAndClose_Click(object sender, EventArgs e)
    {
    // Writes the results and report files, stores every raw point as a report point, saves
    // settings and map opacity into the model, and disposes the form; the button's OK result goes
    // to the caller.
    List<PtResult> results = this.WriteOutResults(true);
    if (results != null)
    {
      List<ReportPt> cleanedRes = new List<ReportPt>();
      for (int i = 0; i < results.Count; i++)
      {
        ReportPt b = new ReportPt(results[i]);
        cleanedRes.Add(b);
      }
      this.model.SaveAllReportPtsToFile(cleanedRes);
    }
    // theCapacity may be a clone from the repeater options dialog, so it is assigned back to the
    // model here.
    this.theCapacity = this.UpdateCapacityRouting();
    this.model.InitialStaticMapOpacityPC =   this.trackBarBing.Value;
    this.model.capacity = this.theCapacity;
    this.Dispose();
  }

  private void butRepeaterSelection_Click(object sender, EventArgs e)
  {
    // Offers to run propagation when there is no calculation, then opens the repeater selection
    // dialog on it by ref; any exception is shown in a message box.
    if (this.capacityCalculation == null)
    {
      if (MessageBox.Show("Do you want to run the Propagation calculation?", "Propagation Elements not setup?", MessageBoxButtons.YesNo) == DialogResult.Yes)
      { this.butPropagate_Click(sender, e); }
      else { return; }
    }
    if (this.capacityCalculation == null) return;
    try
    {
     RepeaterSelection rs = new RepeaterSelection(this, this.model, this.theCapacity, ref this.capacityCalculation);
      bool runAstudy = rs.ShowDialog() == DialogResult.OK;
      runAstudy = runAstudy && rs.RunAStudy;
      if (runAstudy )
      {
        // A study asked for by the dialog runs only the second pass, with feedback, so that the
        // new vetoes take effect.
        this.CalculationPump(true);
      }
      // When the dialog changed the repeater files, the Read saved button is rechecked and the
      // study is rebuilt from the existing edges.
      if (rs.ResetThePropFile)
      {
        bool repsOK;
        bool isCurrent = PropFilesUptoDateAndValid(out repsOK);
        repsOK = repsOK || (!cb_UseRepeaters.Checked);
        this.butUseSaved.Enabled = isCurrent && repsOK;
        butReset_Click(sender, e);
      }
    }

    catch (Exception excto)
    {
      MessageBox.Show(excto.Message);
    }
  }
  /** simple local function to find the candidates for base repeaters
   * in an unbiased way.
   **/
  private int GetClosestOptionalRepeater(LatLongPt llp, Boolean isaBase, out double distance)
  {
    // Linear scan of the repeater file, re-read on each call. Returns -1 with distance
    // double.MaxValue when the file is empty or missing.
    double dist = double.MaxValue;
    int indxMin = -1;
    if (!isaBase)
    {
      int bridgeCount;
      List<LatLongLabelPt> repeaters2 = this.GetBridgeRepeatersFromFile(out bridgeCount);
      for (int i = 0; i < repeaters2.Count; i++)
      {
        double d = this.model.kmDist2Approx(llp, repeaters2[i]);
        if (d < dist)
        {
          dist = d;
          indxMin = i;
        }
      }
    }
    else
    {
      int baseCount;
      List<LatLongLabelPt> repeaters2 = this.GetBaseRepeatersFromFile(out baseCount);
      for (int i = 0; i < repeaters2.Count; i++)
      {
        double d = this.model.kmDist2Approx(llp, repeaters2[i]);
        if (d < dist)
        {
          dist = d;
          indxMin = i;
        }
      }
    }
    distance = dist;
    return indxMin;
  }

  internal string getRepFromLatLngPt(LatLongPt here, out int index, out Boolean isActive)
  {
    // Finds the nearest base and bridge repeaters and turns them into edge IDs. Only repeaters in
    // the good candidate list count; when both count, the nearer is chosen. The label shows the
    // 1-based position in the file.
    index = -1;
    isActive = false;
    if (this.capacityCalculation == null)
    {
      return "no candidate repeaters";
    }
    double dist1;
    double dist2;
    Boolean hasbase = false;
    Boolean hasbridge = false;
    int indz = this.GetClosestOptionalRepeater(here, true, out dist1);
    if (indz != -1) { hasbase = true; }
    int indx = this.GetClosestOptionalRepeater(here, false, out dist2);
    if (indx != -1) { hasbridge = true; }
    if (this.RepeaterChainGoodCandidates == null)
    {
      return "no candidate repeaters";
    }
    // Edge ID = first repeater index of that kind + position in its file.
    int indxBridge = this.capacityCalculation.getfirstRepeaterWithOffset() + indx;
    int indxBase = this.capacityCalculation.getfirstBaseRepeaterIndexWithOffset() + indz;

    if (this.RepeaterChainGoodCandidates == null)
    {
      return "no repeaters in use";
    }

    Boolean baseactive = hasbase && this.RepeaterChainGoodCandidates.Contains(indxBase);
    Boolean bridgeactive = hasbridge && this.RepeaterChainGoodCandidates.Contains(indxBridge);
    if (!baseactive && !bridgeactive)
    {
      return "no repeater found";
    }
    // When only one kind is active, the other kind's distance is scaled up fivefold.
    if (baseactive && !bridgeactive)
    {
      dist2 *= 5;
    }
    if (!baseactive && bridgeactive)
    {
      dist1 *= 5;
    }
    // Base wins only when the bridge is farther; for example, an active base at 1 km and an active
    // bridge at 0.5 km give the bridge.
    Boolean usingBase = dist2 > dist1;
    string ret = "repeater selected is ";
    if (usingBase && baseactive)
    {
      ret += "base-" + (indz + 1).ToString();
      ret += baseactive ? " (active)" : " (inactive)";
      index = indxBase;
      isActive = baseactive;
    }
    else if (bridgeactive)
    {
      ret += "bridge-" + (indx + 1).ToString();
      ret += bridgeactive ? " (active)" : " (inactive)";
      index = indxBridge;
      isActive = bridgeactive;
    }
    return ret;
  }

  private void panel1_Click(object sender, EventArgs e)
  {
    // Click events from the mouse arrive as MouseEventArgs. Left clicks do nothing, since the left
    // button is used for panning.
    MouseEventArgs me = (MouseEventArgs)e;
    panel1.Focus();

    if (me.Button == MouseButtons.Left)
    {
      return;
    }
    if (me.Button == MouseButtons.Right)
    {

      // A right click on an active candidate repeater asks to add or remove its edge ID from the
      // user veto list and redraws; the vetoes only affect the next pass.
      if (this.capacityCalculation != null && this.RepeaterChainGoodCandidates != null && this.vetoRepeatersList != null)
      {
        LatLongPt here = aPlot.getPtFromMouse(me.X, me.Y);
        Boolean isa;
        int indx;

        this.RepeaterSelectionDisplayLabel = this.getRepFromLatLngPt(here, out indx, out isa);
        if (isa)
        {
          bool isaVetoed = this.vetoRepeatersList.Contains(indx);
          string mrB = this.RepeaterSelectionDisplayLabel + (isaVetoed ? " is in veto List\n" : " is not in Veto list\n");
          DialogResult DResult = MessageBox.Show(mrB + "click at pt" + here.ToBnaString(), "Toggle Optional Repeater?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (DResult == DialogResult.Yes)
          {
            if (isaVetoed)
            {
              this.vetoRepeatersList.Remove(indx);
            }
            else
            {
              this.vetoRepeatersList.Add(indx);
            }
            this.SetupPanel1(true);

          }
        }
      }



    }

  }

  private void panel1_MouseMove(object sender, EventArgs e)
  {
    // Dragging with the left button pans, and every move also updates the coordinate and
    // nearest-repeater text.
    MouseEventArgs me = e as MouseEventArgs;
    if (me.Button == MouseButtons.Left)
    {
      Point currentMouseLocation = me.Location;
      int changeX = currentMouseLocation.X - mouseDown.X;
      int changeY = currentMouseLocation.Y - mouseDown.Y;

      // Each pixel step adds its share of 60 divided by the zoom when zoom is above 0; for
      // example, a 64 pixel drag on a 640 pixel panel at zoom 0 adds 6 to panX.
      double longitudeBeforePan = 60;
      if (zoomValue > 0) longitudeBeforePan /= zoomValue;


      if (changeX != 0) panX += ((double)changeX) / ((double)panel1.Width) * longitudeBeforePan;
      if (changeY != 0) panY += ((double)changeY) / ((double)panel1.Height) * longitudeBeforePan;
      mouseDown = currentMouseLocation;
      panel1.Invalidate();
    }
    // A NaN latitude means the point is off the plotted area, so the readout is left unchanged.
    LatLongPt pt = aPlot.getPtFromMouse(me.X, me.Y);

    if (!  double.IsNaN(pt.latitude))
    {
      int indx;
      Boolean i;
      this.RepeaterSelectionDisplayLabel = this.getRepFromLatLngPt(pt, out indx, out i);
      this.label4tool.Text = this.displayScale + "   longitude = " + pt.longitude.ToString( "####.0####" ) + "  latitude = " + pt.latitude.ToString( "####.#####0") + "  " + this.RepeaterSelectionDisplayLabel;
    }
  }

  private void panel1_MouseDown(object sender, EventArgs e)
  {
    // Remembers where a left drag starts.
    MouseEventArgs me = e as MouseEventArgs;
    if (me.Button == MouseButtons.Left)
    {
      mouseDown = me.Location;
    }
  }

  private void panel1_MouseWheel(object sender, MouseEventArgs e)
  {
    // One notch is a delta of 120, and zoom stays within -4..4; for example, at zoom 4 another
    // notch up would reach 5, so it is ignored.
    if (!((e.Delta > 0 && this.zoomValue + e.Delta / 120 > 4) || (e.Delta < 0 && zoomValue + e.Delta / 120 < -4)))
    {
      zoomValue += e.Delta / 120;
      panel1.Invalidate();
    }
  }

  private void ValidateRepeaterFile(string newRepeaterName)
  {
    // The Read saved button is turned off when the bridge file name changed or the file is
    // missing.
    Boolean tryAgain = false;
    if (newRepeaterName != this.theCapacity.getBridgeRepeaterFilename())
    {
      tryAgain = true;
    }
    this.butUseSaved.Enabled = this.CanUseSavedPropagation();
    if (!System.IO.File.Exists(this.theCapacity.getBridgeRepeaterFilename()) || tryAgain)
    {
      this.butUseSaved.Enabled = false;
    }
    this.butRepeaterStudy.Enabled = this.IsRepeaterStudyEnabled();
    if (!this.butRepeaterStudy.Enabled)
    {
      this.ResetCapacityCalculation(true);
    }
  }

  internal void ResetRepeaterFileNames(bool kill_the_file)
  {
    // Clears both repeater file names only when asked to.
    if (kill_the_file)
    {
      this.theCapacity.setBridgeRepeaterFilename("");
      this.theCapacity.setBaseRepeaterFilename("");
    }
  }

  // dialog to input repeater info
  private void butRepeaterOptions_Click(object sender, EventArgs e)
  {
    // The first bridge and base indices are -1 when there is no calculation yet.
    int firstRepeaterWithOffset = -1;
    int firstBaseRepeaterWithOffset = -1;
    if (this.capacityCalculation != null)
    {
       firstRepeaterWithOffset = this.capacityCalculation.getfirstRepeaterWithOffset();
      firstBaseRepeaterWithOffset = this.capacityCalculation.getfirstBaseRepeaterIndexWithOffset();
    }

    int numtypes = MeterTypeList.GetMeterTypes(this.model).getMaxID();
    numtypes++;
    // The dialog edits a clone, so Cancel leaves the current settings untouched.
    CapacityRouting clone = this.theCapacity.cloneCapacityRouting();
    
    //  2nd to last param is needed because numoptional repeaters depends on repeater radius parameter.
    RepeaterOptionsDlg rod = new RepeaterOptionsDlg( ref this.model, clone, this.vetoRepeatersList, firstRepeaterWithOffset,  firstBaseRepeaterWithOffset, this.RepeaterChainBadCandidates, numtypes);

    int repeaterBaseID = this.theCapacity.repeaterBaseID;
    int repeaterBridgeID = this.theCapacity.repeaterBridgeID;
    if (rod.ShowDialog() == DialogResult.OK)
    {
      // On OK the clone replaces theCapacity, which then stops being the model's object until Save
      // and Close assigns it back.
      this.theCapacity = clone;
      if ((repeaterBaseID != this.theCapacity.repeaterBaseID) || (repeaterBridgeID != this.theCapacity.repeaterBridgeID))
      {
        this.RepeaterIDSHaveChanged = true;
      }
    }
    // The checkbox stays the source of the optional-repeater setting whatever the dialog did.
    this.theCapacity.useOptionalRepeaters = this.cb_UseRepeaters.Checked;
  }

  private void butActivateAllRouters_Click(object sender, EventArgs e)
  {
    // Needs an mxx header; it then stores every sector name from index 1, which marks every
    // transmitter as in use.
    if (this.model.getMxxHeader() == null)
    {
      MessageBox.Show("You need to run an area study in the main program prior to running this study.");
      return;
    }
    this.GetSelectedTX();
    this.theCapacity.TransmittersInUse = new List<string>();
    var ds = this.model.GetTransmitters();
    for (short i = 1; i < ds.Count; i++)
    {
      TransmitterData td = ds[i];
      string name = td.sectorName;
      this.theCapacity.TransmittersInUse.Add(name);
    }
  }

  void SettingTrackBar()
  {
    // Label for each track bar position; positions above 11 have no label.
    String[] speeds = { "Very Fast ", "Fast", "still fast", "moderate speed", "balanced", " balanced more paths", "conservative", "careful", "meticulous", "crazy-slow", "ocd", "SPINAL tap 11" };
    int val = trackBar1.Value;
    labSpeed.Text = "Quality vs. Speed;   " + speeds[val];
  }
  private void trackBar1_Scroll(object sender, EventArgs e)
  {
    // The track bar value indexes three tables of 11 entries for positions 0..10; for example, 5
    // sets 10 links per meter, 150000 paths per cluster and a sideways count of 5.
    int val = trackBar1.Value;
    int[] sidewayValue = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    int[] Paths = { 3, 4, 6, 8, 9, 10, 12, 14, 14, 16, 16 };
    int[] clusters = { 10000, 20000, 40000, 60000, 100000, 150000, 200000, 250000, 500000, 1000000, 2000000 };
    this.SettingTrackBar();
    this.theCapacity.LinksPerMeter = Paths[val];
    this.theCapacity.MaxPathsPerCluster = clusters[val];
    this.theCapacity.SidewaysCount = sidewayValue[val];
  }

  private void checkBoxUseRepeaters_CheckedChanged(object sender, EventArgs e)
  {
    // Stores the choice; turning repeaters on with no repeater edges loaded only shows a warning.
    this.groupBoxCalcRepeaters.Enabled = true;
    this.theCapacity.useOptionalRepeaters = this.cb_UseRepeaters.Checked;
    if (this.cb_UseRepeaters.Checked == true)
    {
      if (this.capacityCalculation == null)
      {
        return;
      }
      // No repeater edge list, or an empty one, means the saved propagation has no repeater links.
      Boolean critter = this.capacityCalculation.rrm == null;
      if (!critter)
      {
        critter = this.capacityCalculation.rrm.Count == 0;
      }
      if (critter)
      {
        MessageBox.Show("please rerun read saved files,or run propagation to get repeater-meter links");
      }
    }
  }

  private void butCreateReports_Click_1(object sender, EventArgs e)
  {
    // Passing false builds results without writing report files.
    List<PtResult> tmr = WriteOutResults(false);
    ReportForm report = new ReportForm(this, tmr);
    report.ShowDialog();
  }

  private List<BaseRepeater> GatherBaseRepeaters()
  {
    // Lists raw points of base repeater type, giving each its edge ID (meter index + txCount); a
    // base repeater counts as active when that ID is at or below the first repeater index with
    // offset.
    int txCount = this.capacityCalculation.txCount;
    List <BaseRepeater> baseRepeaters = new List<BaseRepeater>();
    for (int i = 0; i < this.model.GetRawPoints().Count; i++)
    {
      PtResult pt = this.model.GetRawPoints()[i];
      if (pt.meterTypeID == this.capacityCalculation.capacityRouting.repeaterBaseID)
      {
        int matchedValueOfBase = pt.getMeterIndex() + txCount;
        bool active = matchedValueOfBase <= this.capacityCalculation.getfirstRepeaterWithOffset();
        baseRepeaters.Add(new BaseRepeater(i, pt.getMeterIndex(), i, matchedValueOfBase, active, pt.latitude, pt.longitude, pt.MeterLabel));
      }
    }
    return baseRepeaters;
  }

  private void butHelp_Click(object sender, EventArgs e)
  {
    // Opens the help contents at this study's topic.
    CSharpHelpEngine.openHelpContents("capacitylimitedrouting");
  }

  private void butLaunchTxt_Click(object sender, EventArgs e)
  {
    // Joins the status and report text, splits it on newlines into output.txt in the smart-grid
    // directory, and opens that file with its default program.
    string composite = this.rt_status.Text + this.tb_report.Text;
    string output_file = AdvancedMesh.makeFileInProjectDir(AdvancedMesh.SmartGridDir) + @"\output.txt";
    string[] lines = composite.Split(new char[] { '\n' });
    System.IO.File.WriteAllLines(output_file, lines);
    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(output_file);
    System.Diagnostics.Process.Start(startInfo);
  }

  private void panel1_Resize(object sender, EventArgs e)
  {
    // Shows the tile text in the scale label when the tile layer returns any.
    if (bing != null)
    {
      string s = bing.DeprecatedGetTilesNoLabel();
      if (s != "")
      {
        label4tool.Text = s;
      }
    }
  }
  
  private void SetupBingTrack(bool initialize)
  {
    // With initialize set, the opacity comes from the model's stored percentage rather than the
    // controls; above zero the box is checked and labelled with the percentage, for example 44
    // gives opacity44.
    float opacity = getOpacity();
    if (initialize) opacity = 0.01f * model.InitialStaticMapOpacityPC;
    if (opacity > 0)
    {
      cx_ShowBing.Text = "bing opacity" + (100.0f * opacity).ToString("###");
      cx_ShowBing.Checked = true;
    }
    else
    {
      cx_ShowBing.Text = "bing is off";
      cx_ShowBing.Checked = false;
    }
  }


  private void trackBarBing_Scroll(object sender, EventArgs e)
  {
    // Updates the checkbox label and repaints at the new opacity.
    SetupBingTrack(false);
    panel1.Invalidate();
  }

  private void cx_ShowBing_CheckedChanged(object sender, EventArgs e)
  {
    SetupBingTrack(false);
    panel1.Invalidate();
  }

  private void updateMaxFromControls()
  {
    // Both distance fields of the model are kept equal.
    this.model.MAX_METER_METER_DISTANCE = (double)this._nudMaxMeshDistance.Value;
    this.model.OMAX_METER_METER_DISTANCE = this.model.MAX_METER_METER_DISTANCE;
  }

  private void _nudMaxMeshDistance_ValueChanged(object sender, EventArgs e)
  {
    // The new distance goes into the model first, because ReloadAfterMaxMeshDistanceChange rereads
    // it and rechecks the saved repeater CRCs.
    this.updateMaxFromControls();
    this.ReloadAfterMaxMeshDistanceChange();
  }

  private void label2_Click(object sender, EventArgs e)
  {

  }
}

}
