/*
 * Edits the sampling settings held in a DefaultCPE and turns the model's isolated meters into
 * sample-point files and BNA cluster-boundary polygon files. On load the meter-type list fills the
 * combo box and InfoToControls copies the settings into the controls. Each action first calls
 * ControlsToInfo to write the controls back. Long work then runs through
 * model.taskOwner.RunWithWait, and the result is saved through a file dialog and reparsed by
 * testSampleMeter. The repeater-cluster path needs a strict order: the click handler sets
 * theCacheHolder and outPath, CreateDecoratedSampleMetersAction fills planz, and FinishActivity
 * writes planz to outPath. The boundary methods group points with PealFromPatchNoProp, and
 * ReducePatch regroups heavy groups at shrinking ranges.
 */
using AMeshModel;
using SyleRa;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using BraleVio;
using allatia.geoMap;
using ALLATIA.Util;
using ALLATIA.Util.Help;

namespace AutoRouterPlacement
{
    public partial class SelectSampleNodesDlg : Form
    {
        /// <summary>
        /// Settings object read by InfoToControls and written by ControlsToInfo. Its representative
        /// meter path names the sample file that the test, bounds and create methods read or
        /// replace.
        /// </summary>
        private DefaultCPE           defaultCPE;
        /// <summary>
        /// Shared model supplying isolated points, propagation settings and the task owner.
        /// butCreateSamFree_Click and CreateBoundsPolyFileShrinkToFitControl swap its propagate
        /// member for a free-space copy and put the saved one back afterwards.
        /// </summary>
        private ModelParameters            model;
        /// <summary>
        /// Created anew in butCreateRepCluster_click, used by the MiniMesh in
        /// CreateDecoratedSampleMetersAction and saved in FinishActivity, so those two depend on
        /// the click having assigned it first.
        /// </summary>
        private ALLATIA.Core.Cache.CacheHolder theCacheHolder;
        public static Dictionary<int, List<int>> dictNeighbors;
        /// <summary>
        /// Hop limit for repeater clustering. It starts at 3 and is replaced by numMeshHop (range 2
        /// to 5) whenever ControlsToInfo runs, so the starting value is only seen if nothing called
        /// ControlsToInfo.
        /// </summary>
        private int                  fabricHop = 3;
        /// <summary>
        /// Output of CreateDecoratedSampleMetersAction, which replaces the list. FinishActivity
        /// writes one file line per entry.
        /// </summary>
        private List<CPEForPlanning> planz = new List<CPEForPlanning>();
        /// <summary>
        /// Destination chosen in the save dialog before the repeater-cluster work starts.
        /// FinishActivity writes planz here.
        /// </summary>
        private string               outPath = "";

        /// <summary>
        /// Only stores the references. Controls receive values later, in the Load handler.
        /// </summary>
        public SelectSampleNodesDlg(DefaultCPE defaultCPE, ModelParameters modelParameters)
        {
            this.defaultCPE = defaultCPE;
            model = modelParameters;
            InitializeComponent();
        }

        /// <summary>
        /// Enables the free-space button only when the model uses external propagation, and then
        /// renames the main create button after that propagation. The combo box is filled in
        /// MeterTypeList order, so a combo index equals an index into Types. ControlsToInfo and
        /// GetDefaultCPEforLeveling rely on that correspondence.
        /// </summary>
        private void SelectSampleNodesDlg_Load(object sender, EventArgs e)
        {
            bool fromExt         = model.propagate.prop_model == Propagation.propModel.FromExternal;
            butCreateSamFree.Enabled = fromExt;
            if (fromExt )
            {
              string des =  model.propagate.PropName;
              this.but_create_sample_meters.Text = "Create sample file using " + des;
            }
               
            // Cleared first so that loading again does not append duplicate descriptions and break
            // the index correspondence.
            cb_MeterType.Items.Clear();
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);
            foreach (MeterType mt in meterTypes.Types)
            {
                cb_MeterType.Items.Add(mt.description);
            }
            // Must follow the combo fill because it sets SelectedIndex, which is only meaningful
            // once the items exist.
            InfoToControls();
        }

        /// <summary>
        /// Copies stored settings into the controls. NumericUpDown.Value throws
        /// ArgumentOutOfRangeException outside the control's Minimum..Maximum, so stored values
        /// must fit the designer ranges. For example, NumMaxRadiusKM accepts 0.01 to 20 and
        /// numMeshHop accepts 2 to 5.
        /// </summary>
        private void InfoToControls()
        {
            num_max_hops.Value            = defaultCPE.max_hops;
            numMaxMetersPerSample.Value   = defaultCPE. max_meters_per_sample;
            NumMaxRadiusKM.Value = (decimal)defaultCPE.max_radius_for_sampling;
            numClusterRange.Value         = (decimal)defaultCPE.cluster_boundary_widthKM;
            numSamMetsPerCluster.Value = defaultCPE.max_sam_mets_per_cluster;
            string              cpePath  = defaultCPE.getRepresentativeMeterPath();
            // An empty or missing stored path is replaced by samplePoints.txt in the smart-grid
            // folder. The fallback only appears in the text box, and it becomes the stored path at
            // the next ControlsToInfo.
            if (cpePath == "" || !File.Exists(cpePath))
                cpePath = DataPath.GetSmartGridDir() + "\\samplePoints.txt";

            this.textsampleMeter.Text     = cpePath;
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);
            // FindIndex gives -1 when no type matches the stored ID, and SelectedIndex = -1 leaves
            // the combo unselected.
            int idx = meterTypes.Types.FindIndex(item => item.meterTypeID == defaultCPE.meterType);
            cb_MeterType.SelectedIndex = idx;
        }

        /// <summary>
        /// meterType is stored as the meterTypeID of the selected type and read back in
        /// InfoToControls by matching meterTypeID. With no selection the stored value is kept.
        /// </summary>
        private void ControlsToInfo()
        {

           // These writes are the only way dialog edits reach defaultCPE, which is why every
           // action handler calls this before reading defaultCPE.
           defaultCPE. max_hops             = (int)num_max_hops.Value;
           defaultCPE. max_meters_per_sample= (int)numMaxMetersPerSample.Value;
           // Whatever the text box holds becomes the stored path, including the fallback path set
           // by InfoToControls.
           defaultCPE.setRepresentativeMeterPath(textsampleMeter.Text);
           if (cb_MeterType.SelectedIndex >= 0)
               defaultCPE .meterType        = MeterTypeList.GetMeterTypes(model).Types[cb_MeterType.SelectedIndex].meterTypeID;
           // Kept in this dialog's field, not in defaultCPE, so the mesh hop count is not carried
           // to later dialogs by the settings object.
           fabricHop                        = (int)numMeshHop.Value;
           defaultCPE.max_radius_for_sampling = (double) NumMaxRadiusKM.Value;
           defaultCPE.cluster_boundary_widthKM = (double)numClusterRange.Value;
           defaultCPE.max_sam_mets_per_cluster = (int)numSamMetsPerCluster.Value;
        }

        /// <summary>
        /// Carries inputs into a background Action and carries fileLines back out. The lambda
        /// captures the instance, so the caller reads fileLines from it after RunWithWait.
        /// </summary>
        private class CreateSampleMetersParameters
        {
            /// <summary>
            /// MeshType and hopLimit are read only by CreateDecoratedSampleMetersAction.
            /// butCreateRepCluster_click sets them to the stored meter type and fabricHop.
            /// </summary>
            public int MeshType;
            public int hopLimit = 2;
            public double maxDist = 3.2;
            public bool usingRep = false;
            public string[] fileLines;
        }

        /// <summary>
        /// Reloads isolated points, sets up the per-type traffic table, and builds patches of
        /// radius max_radius_for_sampling in ProcessorCount partitions. It flattens those into one
        /// list and has CreateSamplePtsFilePar produce the sample-file lines into csmp.fileLines.
        /// </summary>
        private void CreateSampleMetersAction(CreateSampleMetersParameters csmp)
        {

            model.FillIsolatedfromRead();
            Patch.SetupMeterTypeTrafficDictionary(model);
            int processorcnt = Environment.ProcessorCount;
            List<Patch>[] pterRet = model.getPatchesFromIsolatedPts(defaultCPE.max_radius_for_sampling, processorcnt);
            List<Patch> container = new List<Patch>();
            // Reads exactly processorcnt entries from the returned array, matching the partition
            // count passed to getPatchesFromIsolatedPts.
            for (int idx = 0; idx < processorcnt; ++idx)
                container.AddRange(pterRet[idx]);

            model.CreateSamplePtsFilePar(out csmp.fileLines, defaultCPE.max_hops, defaultCPE.   max_meters_per_sample, container, defaultCPE. max_radius_for_sampling);

        }

        /// <summary>
        /// Same preparation as CreateSampleMetersAction. The partitioned patch arrays are passed
        /// unflattened, together with the stored meter type and the processor count.
        /// </summary>
        private void CreateSampleMetersActionWithReps(CreateSampleMetersParameters csmp)
        {
            int processorcnt = Environment.ProcessorCount;
            model.FillIsolatedfromRead();
            Patch.SetupMeterTypeTrafficDictionary(model);
            List<Patch>[] pterRet = model.getPatchesFromIsolatedPts(defaultCPE.max_radius_for_sampling, processorcnt);
            model.CreateSamplePtsFileWithReps(out csmp.fileLines, defaultCPE.max_hops, defaultCPE. max_meters_per_sample, pterRet, defaultCPE.meterType, defaultCPE.max_radius_for_sampling,  processorcnt);
        }

        /// <summary>
        /// Counts raw meters per meter-type ID and sums count × per-type traffic. For example, 30
        /// meters of type 2 at traffic 5 plus 10 meters of a type with no traffic entry gives 150,
        /// with Mcount = 40. The count array has getMaxID()+1 slots, so each type ID must lie in
        /// 0..getMaxID().
        /// </summary>
        internal static double GetTotalTraffic(ModelParameters model, out int Mcount)
        {
            double grandTotalTraffic = 0;
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);
            int[] meterCounts = new int[meterTypes.getMaxID() + 1];
            List<PtResult> rawPts = new List<PtResult>();
            model.getRawPtsFromFileAsPtResults(out rawPts);
            Mcount = rawPts.Count;
            int lastIndx;
            foreach (PtResult pt in rawPts)
            {
                lastIndx = pt.meterTypeID;
                ++meterCounts[lastIndx];
            }
            // The traffic dictionary must be built before the lookups below.
            Patch.SetupMeterTypeTrafficDictionary(model);
            for (int idx = 0; idx < meterCounts.Length; ++idx)
            {
                int count = meterCounts[idx];
                if (count > 0)
                {
                    double trat = 0;
                    // Types missing from the dictionary add nothing to the total.
                    if (Patch.dictMeterTypetoTraffic.TryGetValue(idx, out trat))
                        grandTotalTraffic +=count * trat ;
                }
            }
            return grandTotalTraffic;
        }

        /// <summary>
        /// Runs the normal create handler with a free-space clone of the propagation settings
        /// (clutter type 0), then restores the saved settings. Because prop_model is no longer
        /// FromExternal during the call, the progress text says fast propagation.
        /// </summary>
        private void butCreateSamFree_Click(object sender, EventArgs e)
        {
            Propagation saveProp = model.propagate.ClonePropagation();
            model.propagate.prop_model = Propagation.propModel.FreeSpace;
            model.propagate.clutterType = 0;
           
            but_create_sample_meters_Click(sender, e);
            model.propagate = saveProp;
        }

        /// <summary>
        /// ControlsToInfo runs first so the action uses the current control values. After the work,
        /// the save dialog opens at the stored path; on OK the lines are written, that file becomes
        /// the stored path, and the controls are refreshed and the file retested. On cancel the
        /// generated lines are discarded.
        /// </summary>
        private void but_create_sample_meters_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            model.FillIsolatedfromRead();
            string propMode = model.propagate.prop_model == Propagation.propModel.FromExternal ? 
                "using external propagation from setup." : 
                "using fast propagation from setup.";

            CreateSampleMetersParameters csmp = new CreateSampleMetersParameters();
            ALLATIA.Util.TaskOwner waitOwner = model.taskOwner;
            waitOwner.progressControl = null;
            Action theAction = new Action( ()=>  { CreateSampleMetersAction(csmp); });
            string description = "Creating Sample meters " + propMode;
            waitOwner.RunWithWait (description, theAction, true, "Cancel");
            string pathSample = defaultCPE.getRepresentativeMeterPath();
            string pathOut;

            if (MeshUtilities.RunSaveFileDialog(pathSample, out pathOut))
            {
                File.WriteAllLines(pathOut, csmp.fileLines);
                defaultCPE.setRepresentativeMeterPath(pathOut);
                InfoToControls();
                testSampleMeter();
            }
        }

        /// <summary>
        /// Builds a random sample file with no meshing. numFastCount has a minimum of 10, so the
        /// zero check only matters if that minimum changes.
        /// </summary>
        private void butFastRandom_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            int createCount = (int)numFastCount.Value;
            if (createCount == 0)
            {
                MessageBox.Show("Please designate a number to use");
                return;
            }
            int meterCount = 0;
            double grandTotal = GetTotalTraffic(model, out meterCount);
            // Per-cluster traffic target. For example, 40000 total traffic over 1000 requested
            // clusters gives 40 each.
            double meanTraffic = grandTotal / createCount;
             model.FillIsolatedfromRead();

             int totalPts;

             List<string> fileLines;
             // The returned cluster count can differ from createCount, which is why both it and
             // the point total are shown.
             int actualClusterCount = model.CreateRandomSamplePtsFile(out fileLines, createCount, meanTraffic, out totalPts);
             MessageBox.Show("File has " + actualClusterCount + " clusters of " + totalPts + " points");

             string pathSample = defaultCPE.getRepresentativeMeterPath();
             string pathOut;
             if (MeshUtilities.RunSaveFileDialog(pathSample, out pathOut))
             {
                 File.WriteAllLines(pathOut, fileLines);
                 defaultCPE.setRepresentativeMeterPath(pathOut);
                 InfoToControls();
                 testSampleMeter();
             }
        }
        
        /// <summary>
        /// Prefills the save dialog from the trimmed text, or points it at the project folder when
        /// the text is blank. The text box is updated and true is returned only when the user
        /// confirms.
        /// </summary>
        private bool SaveFD(ref TextBox tb)
        {
            if (tb.Text.Trim().Length != 0)
            {
                saveFileDialog.FileName = tb.Text.Trim();
            }
            else
            {
                saveFileDialog.InitialDirectory = DataPath.GetProjectDir();
                saveFileDialog.FileName = "";
            }

            bool result = false;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                tb.Text = saveFileDialog.FileName;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Only updates the text box. The path is stored at the next ControlsToInfo.
        /// </summary>
        private void browse_sample_file_Click(object sender, EventArgs e)
        {
            string initPathSM = textsampleMeter.Text ;
            string pathGetSM;
            if (MeshUtilities.RunOpenFileDialog(initPathSM, out pathGetSM))
            {
                textsampleMeter.Text =pathGetSM;
            }
        }

        /// <summary>
        /// Template for parsing sample lines. It takes the antenna gain, height and location loss
        /// of Types[selIndex], the population from max_meters_per_sample and the given traffic.
        /// selIndex must be a valid index into Types, which testSampleMeter ensures.
        /// </summary>
        internal CPEForLeveling GetDefaultCPEforLeveling( double traffix,ModelParameters model, int selIndex)
        {
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);
          MeterType    mt  = meterTypes.Types[selIndex];
            CPEForLeveling cpe = new CPEForLeveling()
            {
                sample_population = defaultCPE.max_meters_per_sample,
                gain = mt. antenna_gain,
                height =mt.antenna_height,
                loss = mt.antenna_location_loss,
                traffic = traffix
            };
            return cpe;
        }

        /// <summary>
        /// Returns the type with the highest creationPercentage. Because the test is &gt;=, a later
        /// type wins ties and a 0% type can be chosen. An empty type list gives null.
        /// </summary>
        private MeterType GetMostCommonMeterType(ModelParameters model)
        {
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);
            double percentage = 0;
            MeterType chosenOne = null;
            foreach (MeterType mt in meterTypes.Types)
            {
                if (mt.creationPercentage >= percentage)
                {
                    percentage = mt.creationPercentage;
                    chosenOne = mt;

                }
            }
            return chosenOne;
        }

        private void butTest_Click(object sender, EventArgs e)
        {
            testSampleMeter();            
        }

        /// <summary>
        /// ControlsToInfo first makes the stored path match the text box. An unselected or
        /// out-of-range combo index falls back to type 0 before parsing, and the outcome is shown
        /// on the test button.
        /// </summary>
        private void testSampleMeter()
        {

            ControlsToInfo();
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);
            int selIndex               = cb_MeterType.SelectedIndex;
            if (selIndex < 0 || selIndex > meterTypes.Types.Count - 1)
                selIndex = 0;
            string ret = testSampleMeterInner(selIndex);
            this.butTest.Text = "Test Sample File: " + ret;

        }
     
 
        public static List<CPEForLeveling> GetsamplesPts(string path)
        {
            List<CPEForLeveling> cpez = new List<CPEForLeveling>();
            int lineCount = 0;
            if (!System.IO.File.Exists(path))
                return cpez;

            string[] lines = System.IO.File.ReadAllLines(path);
            if (lines.Length == 0)
                return cpez;

            CPEForLeveling incoming = new CPEForLeveling();
            int goodCount = 0;
            int badCount = 0;
            int manyCount = 0;
            double sumPop = 0;
            double sumTraffic = 0;
            for (int idx = 0; idx < lines.Length; ++idx)
            {
                bool promotedToDefault = false;
                CPEForLeveling p;
                // promotedToDefault is counted separately from plain parse success, and it does
                // not stop the point from being kept.
                if  (CPEForLeveling.TryParseLineWithDefaultForLatLngConvert(lines[idx], incoming, out p, out promotedToDefault))
                {
                    p.index = manyCount++;
                    if (promotedToDefault)
                    {
                        ++goodCount;
                    }
                     sumPop    += p.sample_population;
                    sumTraffic += p.traffic;
                    cpez.Add(p);
                    ++lineCount ;
                }
                else
                {
                    ++badCount;
                }

            }
            return cpez;
        }
        /// <summary>
        /// Parses the stored sample file with a template from GetDefaultCPEforLeveling. If any line
        /// failed or was promoted, it offers to rewrite the file in sample format; otherwise it
        /// returns a summary. Unlike GetsamplesPts, indexes here start at 1 because of the
        /// pre-increment.
        /// </summary>
        private string testSampleMeterInner(
              int selIndex)
        {

            int lineCount  = 0;
            if (!System.IO.File.Exists(defaultCPE.getRepresentativeMeterPath()))
                return "file not found";

            string[] lines = System.IO.File.ReadAllLines(defaultCPE.getRepresentativeMeterPath());
            if (lines.Length == 0)
                return "no readable lines in file: ";
            int mcount = 0;
            double grandTotal = GetTotalTraffic(model, out mcount);
            // The divisor counts every line, including those that will fail to parse. For example,
            // 12000 total traffic over 300 lines gives 40 per sample.
            double meanTraffic = grandTotal / lines.Length;

            CPEForLeveling incoming = GetDefaultCPEforLeveling(meanTraffic, model, selIndex);

            int goodCount = 0;
            int badCount = 0;
            int manyCount = 0;
            List<CPEForLeveling> allCPE = new List<CPEForLeveling> ( lines.Length);
            double sumPop = 0;
            double sumTraffic = 0;
            for (int idx = 0; idx < lines.Length; ++idx)
            {
                bool promotedToDefault = false;
                CPEForLeveling p;
                if (CPEForLeveling.TryParseLineWithDefaultForLatLngConvert(lines[idx], incoming, out p, out promotedToDefault))
                {
                    p.index = ++manyCount;
                    if (promotedToDefault)
                    {
                        ++goodCount;
                    }
                    sumPop += p.sample_population;
                    sumTraffic += p.traffic;                                        
                       allCPE.Add(p);
                       ++lineCount;
                }
                else
                {
                    ++badCount;
                }
            }
 
            string the_result = "";
            the_result = "good points in file:" + allCPE.Count.ToString();
            // Any bad or promoted line makes the method return the short "found good meters"
            // result instead of the count/weight/traffic summary.
            if (badCount > 0 || goodCount > 0)
            {
                if (badCount > 0)
                    the_result += "\n bad long /lat points: " + badCount.ToString();              
                if (goodCount > 0)
                    the_result += "\n long / lat points were promoted to default sample " + goodCount.ToString();
                  the_result += "\n Hit Yes to update file to sample points format";
                DialogResult rez =  MessageBox.Show(the_result, "Update file" + defaultCPE.getRepresentativeMeterPath()  + " ?", MessageBoxButtons.YesNo);
                if (rez == DialogResult.Yes)
                {
                    List<string> newLines = new List<string>(allCPE.Count);
                    for (int idx = 0; idx < allCPE.Count; ++idx)
                    {
                        newLines.Add(allCPE[idx].ToSampleLine( "x"));
                    }
                    // Rewrites the file with only the parsed points, so failed lines are dropped
                    // for good and promoted lines keep their template-filled values.
                    System.IO.File.WriteAllLines(defaultCPE.getRepresentativeMeterPath(), newLines.ToArray());
                    this.butTest.Text = "Test Sample File:  " + newLines.Count;
                   }
                // testSampleMeter replaces this text with the returned string straight afterwards.
                // FinishActivity does the same through Invoke.
                this.butTest.Text = "Test Sample File:";
                return ("found good meters" + lineCount);
            }
            else{
                // In this branch badCount is 0, so every line parsed and lines.Length equals the
                // parsed count. For example, 300 lines whose traffic sums to 12000 give 40.
                double avTraffic = sumTraffic / lines.Length;
                return "Count=" + lines.Length.ToString() + " Total Weight="+ sumPop + " Av traffic(kbps)="+ avTraffic.ToString("##########.###");
            }
        }

        /// <summary>
        /// The designer gives this button DialogResult.OK, so the form closes after this handler
        /// copies the controls into defaultCPE.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("SelectSampleNodesDlg");
        }

        /// <summary>
        /// Refuses to run when the model has no isolated meters. Otherwise it derives defaults from
        /// the meter count. For 20000 meters, numFastCount becomes 1000 (5%, clamped to 10..40000)
        /// and max meters per sample becomes 100 (0.5%). Only the controls change; defaultCPE is
        /// updated at the next ControlsToInfo.
        /// </summary>
        private void butReset_Click(object sender, EventArgs e)
        {
            model.FillIsolatedfromRead();
            int fileCount = model.getIsolatedPts().Count;
            if (fileCount < 1)
            {
                MessageBox.Show("Please setup a meters file before making a sample file");
                return;
            }

            num_max_hops.Value            = 3;
           // Clamped because Value outside Minimum..Maximum throws. For example, 100 meters gives
           // 5, raised to 10.
           this.numFastCount.Value        = Math.Max(numFastCount.Minimum, Math.Min(numFastCount.Maximum, (int)(fileCount*.05)));
            // Not clamped, so numMaxMetersPerSample's 0..10000 range holds only up to about
            // 2,000,000 meters.
            numMaxMetersPerSample. Value  = (int)(fileCount*0.005) ;
            this.numClusterRange.Value    = (decimal)model.scaleableMeshControl.Repeater2RouterHopMaxKM;
            // Six times the router loading. It must stay within numSamMetsPerCluster's 0..100000
            // range.
            numSamMetsPerCluster.Value  = this.model.scalableMeshData.routerLoading *6;
        }

        /// <summary>
        /// Order matters here. Settings are read, the cache is created, and the output path is
        /// chosen before any work, so a cancelled dialog returns without running. RunWithWait then
        /// builds planz, and FinishActivity writes planz to outPath.
        /// </summary>
        private  void butCreateRepCluster_click(object sender, EventArgs e)
        {
            ControlsToInfo();
            string propMode = model.propagate.prop_model == Propagation.propModel.FromExternal ?
                "using external propagation from setup." :
                "using fast propagation from setup.";

            CreateSampleMetersParameters csmp = new CreateSampleMetersParameters();
            csmp.MeshType = defaultCPE.meterType;
            csmp.hopLimit = fabricHop;
            ALLATIA.Util.TaskOwner waitOwner = model.taskOwner;
            waitOwner.progressControl = null;
            string cachePath = DataPath.GetCacheDir() + "sampleCache";
            theCacheHolder = new ALLATIA.Core.Cache.CacheHolder(cachePath);
            // Fresh cache in the sampleCache folder under the "sampleCreate" name. FinishActivity
            // saves it after the run.
            theCacheHolder.ACache.initializeCache("sampleCreate", true);

            string pathSample = defaultCPE.getRepresentativeMeterPath();
            string pathOut;

            if (MeshUtilities.RunSaveFileDialog(pathSample, out  pathOut))
            {
                this.outPath = pathOut;
                defaultCPE.setRepresentativeMeterPath(pathOut);
                this.textsampleMeter.Text = pathOut;
                // Reads the text box again, now holding pathOut, so the stored path and fabricHop
                // are current before the background action captures csmp.
                ControlsToInfo ();

            }
            else
                return;
             Action theAction = new Action(() => { CreateDecoratedSampleMetersAction (csmp); });
            string description = "Creating multiple-Sample clusters  about repeaters " + propMode;
            waitOwner.RunWithWait(description, theAction, false, "Cancel");
          
            // Runs after RunWithWait returns and reads the planz produced by the action.
            FinishActivity(waitOwner);
            

        }
        /// <summary>
        /// Writes one line per plan to outPath, saves the cache, and retests the new file. The test
        /// always uses meter type index 0, not the combo selection. The button is updated through
        /// Invoke, which marshals the change to the form's thread.
        /// </summary>
        void FinishActivity(ALLATIA.Util.TaskOwner waitOwner )
        {
            List<string> fileLines = new List<string>();
            int totalPop = 0;
            int totalRaps = 0;
            foreach (CPEForPlanning cpe in planz)
            {
                totalPop += cpe.sample_population;
                if (cpe.sample_population > 0)
                    ++totalRaps;
                fileLines.Add(cpe.ToString());
            }
            System.IO.File.WriteAllLines(this.outPath, fileLines);
            theCacheHolder.ACache.SaveCacheFiles();
            string ret = testSampleMeterInner(0);
            this.Invoke(new Action (() => this.butTest.Text = "Test:Cluster-sample File: " + ret));
        }
        /// <summary>
        /// Builds one planning entry per repeater-centred cluster. Installed devices of the chosen
        /// type, plus poles from the tower database, act as repeaters, and all other isolated
        /// points are drops. A MiniMesh links drops toward repeaters, and its answer is grouped
        /// into SampleClusters keyed by parent index. Repeaters are attached to clusters without
        /// one, and root-less clusters merge into their parent's cluster. Repeater adjacency feeds
        /// ClusterSet hop setup before planz is built. The local defaultCPE declared below shadows
        /// the field inside this method.
        /// </summary>
        private void CreateDecoratedSampleMetersAction(CreateSampleMetersParameters csmp)
        {
            Dictionary<int, SampleCluster> allMiniMeshes = new Dictionary<int, SampleCluster>();
           
           // 
           //     Parameters setting
           //
            int meterType = csmp.MeshType;
            // Repeater bridge/base types use the repeater-to-repeater hop range; every other type
            // uses the general HopMaxKM.
            bool isRepeater = meterType == this.model.capacity.repeaterBridgeID ||
                              meterType == this.model.capacity.repeaterBaseID;
            double sampRad = isRepeater ?
               model.scaleableMeshControl.Repeater2RepeaterHopMaxKM : model.scaleableMeshControl.HopMaxKM;

            int hopLimit = csmp.hopLimit;
            MeterTypeList meterTypes = MeterTypeList.GetMeterTypes(model);
            // The chosen type must exist in the list, because its Frequency and antenna data are
            // read next.
            MeterType chosenOne = meterTypes.Types.Find(item => item.meterTypeID == meterType);
            double sampFreq = chosenOne.Frequency;
            CPEForLeveling defaultCPE = new CPEForLeveling(chosenOne);
                                    
            //
            //  Get the  input file setup
            //
            model.FillIsolatedfromRead();
            // Whenever an index exceeds maxIso, maxIso jumps to that index + 1000. It therefore
            // ends at least as large as every meter index, and pole IDs, which start at maxIso+1,
            // cannot collide with meters. For example, indexes 5, 3, 1200 give 1005, then 2200, so
            // the poles get 2201, 2202 and so on. An empty list leaves -1 and the poles start at
            // 0.
            int maxIso = -1;
            foreach (PtResult pt in model.getIsolatedPts())
            {
                if (pt.meterIndex > maxIso)
                    maxIso = pt.meterIndex + 1000;  // It's a kludge, but work
                pt.isInstalled = true;
            }
            // Index → repeater point for both installed devices and poles. It is used later to
            // attach a repeater to clusters that have none.
            Dictionary<int, PtResultI> repeaterCenterPts = new Dictionary<int, PtResultI>();
                //
                //  first get the install repeaters into the dictionary.  Hope there are at least one
                //
                List<PtResultI> useRepeaters = new List<PtResultI>();
                List<PtResultI> drops        = new List<PtResultI>();
                //
                //
                foreach (PtResult pt in model.getIsolatedPts())
                {
                    PtResultI pti = new PtResultI(pt);

                    // Installed devices of the chosen type become hop-0 cluster centres and each
                    // seeds its own SampleCluster. All other points are drops.
                    if (pt.meterTypeID == meterType)
                    {
                        repeaterCenterPts[pti.meterIndex] = pti;
                        pti.IsaRepeater = true;
                        pti.isInstalled = true;
                        pti.hops = 0;
                        allMiniMeshes[pti.meterIndex] = new SampleCluster(pti);
                        useRepeaters.Add(pti);
                    }
                    else
                        drops.Add(pti);
                 
                }
                // get repeaters as PtResults, then convert to PtResultI
                List<PtResult> repeaters = getMetersOfSelectedType(maxIso, meterType);
                // Pole candidates go to raps, which MiniMesh gets separately from the drops. They
                // get no cluster here, only one created from mm.answer.
                List<PtResultI> raps    = new List<PtResultI>();
                foreach (PtResult pt in repeaters)
                {
                    PtResultI pti = new PtResultI(pt);
                    pti.IsaRepeater = true;
                    pti.meterTypeID = meterType;
                    raps.Add(pti);
                    useRepeaters.Add(pti);
                    repeaterCenterPts[pt.meterIndex] = pti ;

                }
               //
               // making the minimesh
               //       Get a center, make a mesh
               //
               PtResult center = getCenterPt (drops);
               // The mesh starts from the average position of the drops and uses the chosen hop
               // limit and radius in RepeaterAsConnected setup. RunLazyStepping then fills
               // mm.answer, which the grouping below reads for IsaRepeater and parentIndex.
               MiniMesh mm = new MiniMesh(theCacheHolder, this.model, center, raps, drops, hopLimit, sampRad, meterType, MiniMesh.SetupTask.RepeaterAsConnected );
                //
                //   now run the minimesh connecting  meters IN NW to closest repeater via the ConatctedTask
                //
               mm.RunLazyStepping(extraMargin: 0, freqency: sampFreq, propI: model.propagate.propGroup, space: model.propagate.Pass_thru_spacing, maxkm: sampRad);

                #region constructingClusters

                #region addingAndsubdividing
                // Each repeater ensures a cluster keyed by its own index. Other points join the
                // cluster keyed by their parentIndex, or start one under that key. Because
                // parentIndex need not be a repeater, clusters without any repeater can arise
                // here.
                foreach (PtResultI pt in mm.answer)
                {
                //  Takes repeaters and pts and  puts (or fixes up) them into clusters
                    SampleCluster sc;
                    if (pt.IsaRepeater)
                    {
                        if (!allMiniMeshes.TryGetValue(pt.meterIndex, out sc))
                            allMiniMeshes[pt.meterIndex] = new SampleCluster(pt);
                    }
                    else if (allMiniMeshes.TryGetValue(pt.parentIndex, out sc))
                        sc.Addem(pt);
                    else
                        allMiniMeshes[pt.parentIndex] = new SampleCluster(pt); // It's an adoption

                }
                // Shallowest clusters first. A cluster lacking a repeater receives the repeater
                // whose index equals its parIndex, when one is known.
                foreach (var kvp in allMiniMeshes.OrderBy(key => key.Value.maxHopDepth))
                {//
                    // Clusters without repeaters get their parent repeater added
                    //
                    if (kvp.Value.theRepeaters.Count == 0)
                    {
                        PtResultI pti;
                        if (repeaterCenterPts.TryGetValue(kvp.Value.parIndex, out pti))
                            kvp.Value.Addem(pti);
                    }
                }
                // Meter index → parIndex of the cluster holding it. If a meter appears in several
                // clusters, the last one enumerated wins.
                Dictionary<int, int> revAllMiniMeshes = new Dictionary<int, int>();
                foreach (var kvpk in allMiniMeshes)
                {
                    foreach (PtResultI pti in kvpk.Value.theMeters)
                        revAllMiniMeshes[pti.meterIndex] = kvpk.Value.parIndex;
                }
              	// Merged keys are collected and removed only after the pass, so every cluster
              	// stays available as a survivor while the ordered loop runs.
              	List<int> removers = new List<int>();
                foreach (var kvp in allMiniMeshes.OrderBy(key => key.Value .maxHopDepth))
                {   //
                    // Now need to merge some small clusters
                    int mommy;
                    SampleCluster survivor;
                    // A cluster with rootIndex 0 merges when its parIndex is a meter of some
                    // cluster and that meter's mapped parIndex keys an existing cluster. All its
                    // meters then move into that survivor.
                    if (kvp.Value.rootIndex == 0 && revAllMiniMeshes.TryGetValue(kvp.Value.parIndex, out mommy) && allMiniMeshes.TryGetValue(mommy, out survivor))
                    {
                        survivor.MoveClusterMeters( kvp.Value);
                        removers.Add(kvp.Key);
                    }
                } 
                //
                // now slowly clean out the clusters merged in above.
                //
                foreach (int remmer in removers)
                    allMiniMeshes.Remove(remmer);
	
                #endregion addingAndsubdividin
                    
                #endregion //constructingClusters
                #region  HopCalculation 
                // Links between all repeater candidates, installed and poles, computed with the
                // same frequency, propagation group, spacing and radius as the mesh run.
                ConcurrentBag<PairInt> repPairs = mm.getRepeaterRepeaterConnections(useRepeaters, extraMargin: 0, freqency: sampFreq, propI: model.propagate.propGroup, space: model.propagate.Pass_thru_spacing, maxkm: sampRad);

                // This local shadows the static dictNeighbors field, which this method leaves
                // unchanged.
                Dictionary<int, List<int>> dictNeighbors = MakeNeighborDict(repPairs);

                int totalHop = 0;
                int totalHopCount = 0;

                HashSet<int> preservers = new HashSet<int>();
                StringBuilder mtcmi = new StringBuilder();


                planz = new List<CPEForPlanning>();
                // Clusters are taken in descending order of total required, and only those with a
                // positive total produce a plan. Each cluster needs at least one repeater, because
                // reps[0] is read.
                foreach (var kvp in allMiniMeshes.OrderBy(key => -key.Value.getTotalRequired()))
                {
                    if (kvp.Value.getTotalRequired() > 0)
                    {
                        var cset = kvp.Value;
                        ClusterSet Bill = new ClusterSet(1, cset);
                        int totalHopIn = Bill.setupRepHoping(dictNeighbors);
                        totalHop += totalHopIn;
                        totalHopCount++;
                        CPEForLeveling selclaim = new CPEForLeveling(defaultCPE);
                        List<PtResultI> reps = kvp.Value.theRepeaters;
                        PtResultI rep0 = reps[0];
                        // Every repeater of the cluster, and every index ClusterSet reports, is
                        // preserved so it can get a plan entry later if it has no cluster of its
                        // own.
                        preservers.Add(rep0.meterIndex);
                        if (reps.Count  > 1)
                        {
                            for (int xr2 = 1; xr2 < reps.Count; ++xr2)
                                preservers.Add(reps[xr2].meterIndex );
                        }
                        List<PtResultI> drops2 = kvp.Value.theMeters;
                        selclaim.latitude = rep0.latitude;
                        selclaim.longitude = rep0.longitude;
                        selclaim.id =  rep0.meterIndex.ToString();
                        selclaim.index = rep0.meterIndex  ;
                        // Served population counts the drops plus the first repeater when it is
                        // installed, with a floor of 1. For example, 12 drops and an installed
                        // rep0 give 13, while an uninstalled pole with no drops gives 1.
                        int drck = drops2.Count + (rep0.isInstalled ? 1 : 0);
                        selclaim.sample_population =drck ==0?1:drck;
                        selclaim.height  = rep0.Antenna_height;
                        CPEForPlanning cpez = new CPEForPlanning(selclaim);
                        cpez.primaryRep = rep0;
                        List<int> othreps = Bill.GetRepeaterIndexes();
                        foreach (int yt in othreps)
                            preservers.Add(yt);
                        cpez.served = drck;
                        planz.Add(cpez);
                        mtcmi.AppendLine(kvp.Value.getInstalledMeterIndexes());
                    }
                }
                // One line of installed meter indexes per planned cluster, written to a fixed CSV
                // in the smart-grid folder and replacing any earlier file.
                string csMeterlocationfile = DataPath.GetSmartGridDir() + @"\APclustermaptometerindex.csv";
                System.IO.File.WriteAllText(csMeterlocationfile, mtcmi.ToString());
                // Preserved repeaters whose index keys no cluster get a standalone plan entry. A
                // repeater keying a zero-requirement cluster is excluded here as well, even though
                // that cluster produced no plan.
                List<int> final = new List<int>();
                foreach (int k in preservers)
                {
                    SampleCluster deadBeats;
                    if (!allMiniMeshes.TryGetValue(k, out deadBeats))
                        final.Add(k);
                }
                foreach (PtResultI ptr in useRepeaters  )
                {
                    if (final.Contains(ptr.meterIndex))
                        planz.Add (new CPEForPlanning( ptr));
                }
                #endregion HopCalulation
          
        }
        /// <summary>
        /// Collects the cluster's meter indexes in cluster order. Duplicates are kept.
        /// </summary>
        private List<int> getIntsFromCluster(SampleCluster sc)
        {
            List<int> container = new List<int>();
            foreach (PtResultI pti in sc.theMeters)
                container.Add(pti.meterIndex);
            return container;
        }
        /// <summary>
        /// Builds an undirected adjacency list from the pairs. For example, (1,2) and (2,3) give
        /// 1:[2], 2:[1,3], 3:[2]. A repeated pair repeats the entries, and a pair whose head equals
        /// its tail lists the node twice in its own list. Neighbour order follows the bag's
        /// enumeration order.
        /// </summary>
        public static Dictionary<int, List<int>>  MakeNeighborDict(ConcurrentBag<PairInt> repPairs)
	{
        // 
        //       Get a set of unique IDs of repeaters SINour = node set
        //     for each id create an empty list as a PairDict entry
        //     for each pair in the list, add them both to the head lists, both directions OP
        //     
        //
            HashSet<int> uniqs = new HashSet<int>();
            foreach(PairInt  p  in repPairs)
            {
                uniqs.Add(p.head);
                uniqs.Add (p.tail );
        }
            Dictionary<int, List<int>> dictNeighbors  = new Dictionary<int, List<int>>() ;
            foreach(int p  in   uniqs )
            {
                dictNeighbors[p] = new List<int> ();
        }

            foreach(PairInt p  in   repPairs)
            {
                int head = p.head;
                int tail = p.tail;
                dictNeighbors[head].Add(tail);
                dictNeighbors[tail].Add(head);
        }            
        return dictNeighbors;

	}

        /// <summary>
        /// Plain arithmetic mean of latitude and longitude, not a spherical centroid. An empty list
        /// gives 0/0, which is NaN for doubles, so no exception is raised. The result uses fixed
        /// index and type values.
        /// </summary>
        private PtResult getCenterPt(List<PtResultI> pat)
        {
            double Lat = 0;
            double Lng = 0;
            foreach (PtResultI pti in pat)
            {
                Lat +=  pti.latitude;
                Lng +=  pti.longitude  ;
            }
            Lat /= pat.Count;
            Lng /=  pat.Count;
            PtResult center = new PtResult(Lat, Lng, -911 , 0);
            return center;
        }

      
        private void doSomeHopping(ALLATIA.Core.Cache.CacheHolder theCacheHolder, List<PtResult > connected, List<PtResult> uncon)
        {
            
        }

    /// <summary>
    /// Turns every tower-database entry into a point of the given type, numbered startI+1,
    /// startI+2, … in file order. For example, startI 2200 gives 2201 and 2202. A blank database
    /// path shows a message and returns an empty list, so clustering proceeds with installed
    /// repeaters only.
    /// </summary>
    private List<PtResult> getMetersOfSelectedType(int startI, int meshType)
        {
            string path = this.model.towers_poles_database_path;
            List<PtResult> ret = new List<PtResult>();
            if (string.IsNullOrEmpty(path))
            {
                string message = "The tower database path is blank. Please specify a valid path by going to the Databases menu and selecting Tower/Poles Database.";
                MessageBox.Show(message);
                return new List<PtResult>();
            }

            //  Get path for databases
            List<TowerProxy> repeaters = CalculateRouterToDevice.ReadTowersFromDatabaseFile(path);
            foreach (TowerProxy tp in repeaters)
            {
                ++startI;
                PtResult pt = new PtResult(tp.latitude, tp.longitude, startI, meshType);
                pt.Antenna_height = (float)tp.height;
                ret.Add(pt);
            }
            return ret;
        }

        /// <summary>
        /// Same flow as but_create_sample_meters_Click but runs the repeater-aware action, which
        /// passes the stored meter type.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            model.FillIsolatedfromRead();
            string propMode = model.propagate.prop_model == Propagation.propModel.FromExternal ?
                "using external propagation from setup." :
                "using fast propagation from setup.";

            CreateSampleMetersParameters csmp = new CreateSampleMetersParameters();
            ALLATIA.Util.TaskOwner waitOwner = model.taskOwner;
            waitOwner.progressControl = null;
            Action theAction = new Action(() => { CreateSampleMetersActionWithReps(csmp); });
            string description = "Creating Sample meters special using repeaters " + propMode;
            waitOwner.RunWithWait(description, theAction, true, "Cancel");
            string pathSample = defaultCPE.getRepresentativeMeterPath();
            string pathOut;

            if (MeshUtilities.RunSaveFileDialog(pathSample, out pathOut))
            {
                File.WriteAllLines(pathOut, csmp.fileLines);
                defaultCPE.setRepresentativeMeterPath(pathOut);
                InfoToControls();
                testSampleMeter();
            }
        }

        /// <summary>
        /// Uses the stored boundary width and per-cluster maximum, so ControlsToInfo must run
        /// first.
        /// </summary>
        private void butBounds_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            CreateBoundsPolyFile(defaultCPE.cluster_boundary_widthKM, defaultCPE.max_sam_mets_per_cluster );
        }

        /// <summary>
        /// Parses the stored sample file into polar points, skipping lines that give null. It
        /// groups them with PealFromPatchNoProp using the boundary width as link range and up to 99
        /// expansion rounds. Each group is projected with a transverse Mercator centred on its
        /// bounds, inflated and smoothed by the width, and written as a BNA polygon. The message
        /// reports the largest group's point count and load.
        /// </summary>
        public string CreateBoundsPolyFile(double clusterWidthKM, int maxCountPerClusta)
        {
            string pathIn = defaultCPE.getRepresentativeMeterPath();
            if (!System.IO.File.Exists(pathIn))
            {
                MessageBox.Show("the path file not found: " + pathIn);
                return "file not found";
            }
            string[] lines = System.IO.File.ReadAllLines(pathIn);
            if (lines.Length == 0)
            {
                MessageBox.Show("No useful lines in path: " + pathIn);
                return "no readable lines in file: ";
            }
            PatchPolar aCollection = new PatchPolar();
            for (int src = 0; src < lines.Length; ++src)
            {
                PtResultIPolar p = PtResultIPolar.TryParseLineWithDefaultForLatLngConvert(lines[src]);
                    if (p != null )
                    {
                        aCollection.Add(p);
                    }
               
            } 
            ALLATIA.Geo.LatLng.LatLngBounds bouz;
            PatchPolar.SetupPtResults(aCollection, false);
            List<BraleVio.BNAPolygon> pPls = new List<BNAPolygon>();
      
            ListPatchPolar petz = PealFromPatchNoProp(aCollection, 99, clusterWidthKM);
            if (petz.Count == 0)
            {
                MessageBox.Show("No useful lines in path: " + pathIn);
                return "no readable lines in file: ";
            }
            // Descending by point count, so petz[0] is the biggest group reported below.
            petz.Sort(delegate (PatchPolar a, PatchPolar b) { return b.Count - a.Count; });
            int aMaxCount = petz[0].Count;
            petz[0].SetupLoad();
            int aMaxLoad = petz[0].TheLoad ;
            foreach (PatchPolar pa in petz)
            {
                bouz = PatchPolar.SetupPtResults(pa, true);
                Projection idx = quickCalcHolder.getTransverseMercatorProjection(bouz.CenterLng, bouz.CenterLat);
                List<PtResultIPolar> purPlz = PatchPolar.GetBNAListFromPatch(pa, idx);

                ALLATIA.Geo.LatLng.LatLongPts nuc2 = PatchPolar.InflateAndSmooth(purPlz, idx, 1.01 , clusterWidthKM);
                // BNA record header: two quoted name fields followed by the point count of the
                // ring.
                string[] heads = new string[] { "\"*ALLATIA_SAB_Polygon*\"", "\"2|\"", nuc2.Count.ToString() };
                BNAPolygon pl = new BNAPolygon(heads.ToList(), nuc2, true);
                pPls.Add(pl);

            }
            // Replaces any existing BNA file at the stored bounds path.
            BNASpreader.WriteBNAPOLY(defaultCPE.getRepresentativeMeterBoundsBNA(), pPls);
            MessageBox.Show("Bna file with " + pPls .Count+ " items written to " +
 " path: " + defaultCPE.getRepresentativeMeterBoundsBNA() + " using boundary padding:" + clusterWidthKM.ToString("f2") + " km\n" +
 "max sample count " + " is " + aMaxCount + "max Load is " + aMaxLoad);
            return "ok";
        }


        private void butBoundsLimtitedSize_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            CreateBoundsPolyFileShrinkToFitControl(defaultCPE.max_radius_for_sampling,defaultCPE.cluster_boundary_widthKM, defaultCPE.max_sam_mets_per_cluster);
        }

        /// <summary>
        /// Does not read the sample file. It regenerates sample points from the isolated meters
        /// with free-space propagation at half the sampling radius, capping meters per sample at
        /// min(200, 10 × setting); for example, a setting of 15 gives 150 and 30 gives 200. Groups
        /// whose load reaches maxMetersPerClusta are split by ReducePatch. Only groups with load
        /// above maxMetersPerClusta/40 are listed and written.
        /// </summary>
        public void CreateBoundsPolyFileShrinkToFitControl(double initSampleKM, double clusterWidthKM, int maxMetersPerClusta)
        {
            // Integer division. For example, 4000 gives 100, and anything under 40 gives 0.
            int thresh = maxMetersPerClusta / 40;
            ControlsToInfo();
            model.FillIsolatedfromRead();
            Patch.SetupMeterTypeTrafficDictionary(model);
            Propagation saveProp = model.propagate.ClonePropagation();
            model.propagate.prop_model = Propagation.propModel.FreeSpace;
            model.propagate.clutterType = 0;
            int processorcnt = Environment.ProcessorCount;
            List<Patch>[] pterRet = model.getPatchesFromIsolatedPts(defaultCPE.max_radius_for_sampling, processorcnt);
            List<Patch> container = new List<Patch>();
            for (int idx = 0; idx < processorcnt; ++idx)
                container.AddRange(pterRet[idx]);
            string[] fileLines;
            double useSamKM = initSampleKM / 2;
            int quarterMaxMeters = Math.Min(200, 10 * defaultCPE.max_meters_per_sample);
            List<PtResult> allpts = model.CreateSamplePtsFilePar(out fileLines, defaultCPE.max_hops, quarterMaxMeters, container, useSamKM);
            // Propagation is restored as soon as the samples exist, because the later steps do not
            // propagate.
            model.propagate = saveProp;

            PatchPolar aCollection = new PatchPolar();
            foreach (PtResult pt in allpts)
            {
                // The point's scratchInt is passed along with it when building the polar point.
                aCollection.Add(new PtResultIPolar(pt,pt.scratchInt )) ;
            }
            ALLATIA.Geo.LatLng.LatLngBounds bouz;
            PatchPolar.SetupPtResults(aCollection, false);
             List<BraleVio.BNAPolygon> pPls = new List<BNAPolygon>();
            ListPatchPolar petz = PealFromPatchNoProp(aCollection, 99, clusterWidthKM);
            petz.Sort(delegate (PatchPolar a, PatchPolar b) { return b.TheLoad - a.TheLoad; });
            #region boundaryShrink
            ListPatchPolar answer = new ListPatchPolar();
            foreach (PatchPolar pa in petz)
            {
                pa.SetupLoad();
                // Strictly below the limit is kept as is; equal or above is regrouped starting at
                // 93% of the width with depth 1.
                if (pa.TheLoad < maxMetersPerClusta)
                    answer.Add(pa);
                else
                    answer.AddRange(ReducePatch(pa, clusterWidthKM * .93, maxMetersPerClusta, 1));
            }
            // Sorted again after SetupLoad has run on every group, so answer[0] is the heaviest
            // group reported below.
            answer.Sort(delegate (PatchPolar a, PatchPolar b) { return b.TheLoad - a.TheLoad; });
            #endregion boundaryShrink
            if (answer.Count == 0)
            {
                MessageBox.Show("Faile no useful regions found in CreateBoundsPolyFileShrinkToFitControl");
                return;
            }
            string moreStats = "\n med patch stats\n";
            foreach (PatchPolar pa in answer)
            {
                if (pa.SetupLoad() > thresh)
                    moreStats += "samCount= " + pa.Count + "  load=" + pa.TheLoad + "\n" ;
            }
            MessageBox.Show(moreStats);
            int qMaxCount = answer[0].Count;
            int qMaxLoad = answer[0].TheLoad;
            foreach (PatchPolar pa in answer)
            {
                if (pa.SetupLoad() > thresh)
                {
                    bouz = PatchPolar.SetupPtResults(pa, true);
                    Projection idx = quickCalcHolder.getTransverseMercatorProjection(bouz.CenterLng, bouz.CenterLat);
                    List<PtResultIPolar> purPlz = PatchPolar.GetBNAListFromPatch(pa, idx);

                    // Smaller inflation factor and 80% of the width compared with
                    // CreateBoundsPolyFile, giving tighter outlines for the split groups.
                    ALLATIA.Geo.LatLng.LatLongPts nuc2 = PatchPolar.InflateAndSmooth(purPlz, idx, 1.005, .8 * clusterWidthKM);
                    string[] heads = new string[] { "\"*ALLATIA_SAB_Polygon*\"", "\"2|\"", nuc2.Count.ToString() };
                    BNAPolygon pl = new BNAPolygon(heads.ToList(), nuc2, true);
                    pPls.Add(pl);
                }
            }

            BNASpreader.WriteBNAPOLY(defaultCPE.getRepresentativeMeterBoundsBNA(), pPls);
            MessageBox.Show("Bna file with " + pPls.Count + " items written to " +
              " path: " + defaultCPE.getRepresentativeMeterBoundsBNA() + " using boundary padding:" + clusterWidthKM.ToString("f2") + " km\n" +
              "max sample count " + " is " + qMaxCount + "max Load is " + qMaxLoad);



        }

        /// <summary>
        /// Regroups a heavy patch at a smaller range. Subgroups below the limit are accepted, and
        /// the rest recurse at range × 0.93 with the depth raised by one. At depth 11 the patch is
        /// returned unchanged. For example, from a 2 km width the first call uses 1.86 km, and the
        /// tenth and last regrouping uses about 0.97 km.
        /// </summary>
        private ListPatchPolar ReducePatch(PatchPolar inPatch,double newClusterWidthKM, int maxMetersPerClusta, int countIN )
        {
            if (countIN > 10)
            {
                return new ListPatchPolar() { inPatch };
            }
            ListPatchPolar answer = new ListPatchPolar();

            ListPatchPolar lpp = PealFromPatchNoProp(inPatch, 99, newClusterWidthKM);
            foreach (PatchPolar pp in lpp)
            {
                pp.SetupLoad();
                if (pp.TheLoad < maxMetersPerClusta)
                {
                    answer.Add(pp);
                    continue;
                }
                double newRange = newClusterWidthKM * .93;
                // so repeat the while thing with separate patch and smaller range
                answer.AddRange(ReducePatch(pp, newRange, maxMetersPerClusta, countIN+1));                
            }
            return answer;
        }

        /// <summary>
        /// Reads the sample file through GetsamplesPts, groups the points at the boundary width,
        /// sorts the groups by load, and writes an inflated outline for every group. The report
        /// gives the point count of the first group after the load sort.
        /// </summary>
        public string CreateBoundsPolyFileShrinkToFit(double samplingKM, double clusterWidthKM, int maxLoadPerCluster)
        {
            ListPatchPolar petz = new ListPatchPolar() ;
            string pathIn = defaultCPE.getRepresentativeMeterPath();
            if (!System.IO.File.Exists(pathIn))
            {
                MessageBox.Show("the path file not found: " + pathIn);
                return "file not found";
            }

            List<CPEForLeveling> samPts = GetsamplesPts(pathIn);
            PatchPolar aCollection = new PatchPolar();
            foreach (CPEForLeveling cfl in samPts)
            {
                PtResultIPolar p = new PtResultIPolar(cfl)    ;
                if (p != null)
                {
                    aCollection.Add(p);
                }

            }

            ALLATIA.Geo.LatLng.LatLngBounds bouz;
            PatchPolar.SetupPtResults(aCollection, false);
            List<BraleVio.BNAPolygon> pPls = new List<BNAPolygon>();
           petz = PealFromPatchNoProp(aCollection, 99, clusterWidthKM);
            if (petz.Count == 0)
            {
                MessageBox.Show("No useful lines in path: " + pathIn);
                return "no readable lines in file: ";
            }
            petz.Sort(delegate (PatchPolar a, PatchPolar b) { return b.TheLoad - a.TheLoad; });
            #region boundaryShrink
            // Groups are split by load against maxLoadPerCluster. The outline loop below walks
            // petz, so it covers both lists.
            ListPatchPolar pkjA = new ListPatchPolar();
            ListPatchPolar pkjB = new ListPatchPolar();
            foreach (PatchPolar pa in petz)
            {
                if (pa.TheLoad > maxLoadPerCluster)
                    pkjB.Add(pa);
                else
                    pkjA.Add(pa);
            }
            int aMaxCount = petz[0].Count;
            
            foreach (PatchPolar pa in petz)
            {
                 bouz = PatchPolar.SetupPtResults(pa, true);
                 Projection idx = quickCalcHolder.getTransverseMercatorProjection(bouz.CenterLng, bouz.CenterLat );
                 List<PtResultIPolar> purPlz = PatchPolar.GetBNAListFromPatch(pa, idx);

                 ALLATIA.Geo.LatLng.LatLongPts nuc2 = PatchPolar.InflateAndSmooth(purPlz, idx, 1.01, clusterWidthKM);
                 string[] heads = new string[] { "\"*ALLATIA_SAB_Polygon*\"", "\"2|\"", nuc2.Count.ToString() };
                 BNAPolygon pl = new BNAPolygon(heads.ToList(), nuc2, true);
                 pPls.Add(pl);

            }
            #endregion boundaryShrink
            BNASpreader.WriteBNAPOLY(defaultCPE.getRepresentativeMeterBoundsBNA(), pPls);
            MessageBox.Show("Bna file with " + pPls.Count + " items written to " +
              " path: " + defaultCPE.getRepresentativeMeterBoundsBNA() + " using boundary padding:" + clusterWidthKM.ToString("f2") + " km" +
              "max patch count " + " is " + aMaxCount );
            return "ok";

        }
        /// <summary>
        /// Greedy distance grouping. The first remaining point seeds a group, then up to hop_count
        /// rounds each pull in every remaining point within maxRange km of a point found in the
        /// previous round. Every point ends in exactly one group, and empty input gives an empty
        /// list. The latitude break below assumes p.Sort orders points by ascending latitude.
        /// </summary>
        internal ListPatchPolar PealFromPatchNoProp(PatchPolar p, int hop_count, double maxRange)
        {

            ListPatchPolar morePolz = new ListPatchPolar();
            // Compared against getKM2, which the test below treats as a squared distance. For
            // example, a range of 2 km gives 4.
            double maxRangeSqrd = maxRange * maxRange;
            // Latitude window in degrees, used to skip points and stop the scan early without
            // computing distances.
            double latDegreeLimit = maxRange / ALLATIA.Geo.LatLng.BnaLength.KM_PER_DEGREE;   
            LinkedList<PtResultIPolar> allPts = new LinkedList<PtResultIPolar>();
            p.Sort();
            foreach (PtResultIPolar prp in p)
                allPts.AddLast(prp);
            while (allPts.Count > 0)
            {
                PatchPolar cur = new PatchPolar();
                cur.Add(allPts.First.Value); // cur is one patch long
                PatchPolar axe = new PatchPolar();
                axe.Add(allPts.First.Value);
                allPts.Remove(allPts.First); // we don't need the trailing node to die gracefully

                for (int ii = 0; ii < hop_count; ++ii)
                {
                    PatchPolar rv = new PatchPolar();

                    foreach (PtResultIPolar p1 in cur)
                    {
                        double testLat = p1.latitude;
                        LinkedListNode<PtResultIPolar> untarget = null;
                        for (LinkedListNode<PtResultIPolar> target = allPts.First; target != null; target = untarget)
                        {
                             // Next node is captured before any Remove, so the scan keeps going
                             // after the current node is unlinked.
                             untarget = target.Next;

                            PtResultIPolar p2 = target.Value;
                            // Points south of the window are skipped but stay available for later
                            // frontier points.
                            if (p2.latitude > testLat - latDegreeLimit)
                            {
                                if (p2.latitude > testLat + latDegreeLimit)

                                    break;
                                double rangeSqrd = PtResultIPolar.getKM2(p1, p2);

                                // Strict comparison, so a point at exactly maxRange is not joined.
                                if (rangeSqrd < maxRangeSqrd)
                                {
                                    allPts.Remove(target);
                                    rv.Add(p2);
                                    axe.Add(p2);
                                }
                            }

                        }
                    }
                    // The next round expands only from points just added. Once a round adds none,
                    // the later rounds find nothing.
                    cur = rv;

                }
                // axe holds the seed plus every point pulled in during all rounds.
                morePolz.Add(axe);


            }
            return morePolz;
        }



    }
}
