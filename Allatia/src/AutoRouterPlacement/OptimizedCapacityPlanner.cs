/*
 * Edits a high-capacity placement model and the router range and threshold of the collector's auto
 * placement, then runs the study or reports on boundary polygons. `hiCapModel` is loaded in `Load`
 * and pushed into the controls. `ControlsToInfo` copies the controls back, and every action calls
 * it (directly or through `MakeCellSize`) before using the model. The grid-size and grids-per-cell
 * controls recompute each other from the mesh hop distances. `GetBnaFrags` assigns sample meters
 * to the boundary polygons; it drives both the setup report and whether region-based calculation
 * may be enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AMeshModel;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;

namespace AutoRouterPlacement
{
    public partial class OptimizedCapacityPlanner : Form
    {
        /// <summary>
        /// Runs the study through `CalculateVersionII` and `CalculateOut`, and supplies the result
        /// text that is shown.
        /// </summary>
        AutoCollectorPlacement acp;
        ModelParameters model;
        /// <summary>
        /// Assigned only in `Load`; nearly every handler reads or writes it.
        /// </summary>
        HiCapModel hiCapModel;
        AutoPlacement auto_placement;
        /// <summary>
        /// Static, so one value is shared by every instance; `UpdateLabRad` passes it to the radius
        /// calculation as the default load.
        /// </summary>
        public static double loadForProject = 50000;

        /// <summary>
        /// Overwritten in the constructor with the placement's new Tx group name, which then
        /// appears in the saved report's file name.
        /// </summary>
        string newGroupName = "Idono";
        /// <summary>
        /// The model is not loaded here, so the form's state is complete only after `Load` has run.
        /// </summary>
        internal OptimizedCapacityPlanner(AutoCollectorPlacement _acp, ModelParameters m_p)
        {
            newGroupName = _acp.AutoPlacement.newTxGroupName;
            auto_placement = _acp.AutoPlacement;

            acp = _acp;
            model = m_p;
            InitializeComponent();
        }

        /// <summary>
        /// `MakeCellSize` copies the controls into the model, recomputes grid and cell sizes and
        /// saves the model before the cluster calculation reads it. The result text and the model's
        /// JSON are shown whether or not the calculation succeeded. `CalculateOut` runs only on
        /// success.
        /// </summary>
        private void butRunOptCapPlan_Click(object sender, EventArgs e)
        {
            string filex = DataPath.GetProjectDirNoSlash() + "\\OptimizedCapcityLog.txt";

            MakeCellSize();

            Dictionary<int, List<CpeWeight>> heat_map;
            Dictionary<int, List<CpeWeight>> free_map;
            List<TowerProxy> towersToWeigh;
            Boolean OK = acp.CalculateVersionII(out heat_map, out free_map, out towersToWeigh, CalculateRouterToDevice.SolutionType.CLUSTER);

            rtb.Text = acp.result;
            rtb.Text += AMeshModel.HiCapModel.GetJSONAsString(hiCapModel);
            if(OK)
                acp.CalculateOut(heat_map, free_map, towersToWeigh, true);

        }

        private void rtb_TextChanged(object sender, EventArgs e)
        {

        }

        private void tbRepPole_TextChanged(object sender, EventArgs e)
        {
            MakeCellSize();
        }

        /// <summary>
        /// Setup report: the grid figures go to `rtbGrid`, and the fragment summary is appended to
        /// `rtb`. Unassigned samples are counted as an extra cluster.
        /// </summary>
        private void butTestBounds_Click(object sender, EventArgs e)
        {
            MakeCellSize();
            ControlsToInfo();

            string info;
            GetBnaFrags(model, hiCapModel, out info);
            rtb.Text += info;

        }

        private void Testbounds()
        { 
            ControlsToInfo();
        }

        /// <summary>
        /// Cell size is the router reach plus the chosen number of repeater hops, times √2. The
        /// internal grid is that size divided by the square root of `gridsPerCell`. Example: router
        /// hop 1 km, repeater hop 0.5 km, 2 hops gives 2 km, so the cell is 2.828 km; 16 grids per
        /// cell gives a 0.707 km grid.
        /// </summary>
        private void MakeCellSize()
        {
            ControlsToInfo();

            double meterSpace = model.scaleableMeshControl.Repeater2RepeaterHopMaxKM;
            double d = model.scaleableMeshControl.Repeater2RouterHopMaxKM;

            double dNow = d + hiCapModel.hopToUse * meterSpace;
            double unit = dNow * Math.Sqrt(2);
            double div = hiCapModel.gridsPerCell;
            double nowGrid = unit / Math.Sqrt(div);

            rtbGrid.Text = "Router-Repeater " + d.ToString("f2");
            rtbGrid.Text += "  Repeater-Repeater " + meterSpace.ToString("f2");
            rtbGrid.Text += "nominal cell size: " + unit.ToString("f3") + "\n";
            rtbGrid.Text += "(div by grid squares per cell: " + div + "  using internal grid size: " + nowGrid.ToString("f3");

            // Both sizes are written into the model and saved to disk each time this runs.
            hiCapModel.gridSpaceKM = nowGrid;
            hiCapModel.cellSizeKM = unit;
            hiCapModel.SaveModel();
        }

        /// <summary>
        /// Setting a NumericUpDown value outside its Minimum/Maximum throws, so a saved model value
        /// below a control's minimum (e.g. router capacity under 20) makes loading fail. Setting
        /// `numRepHop` and `numGridPerCell` also fires their ValueChanged handlers, which rewrite
        /// the grid controls.
        /// </summary>
        private void OptimizedCapacityPlanner_Load(object sender, EventArgs e)
        {

            //quick hack to fix the direct/override
            Propagation.Override_sector_settings = true;
            // Assigned after the static propagation flag is set; that flag is global and stays set
            // after this form closes.
            hiCapModel = HiCapModel.LoadModel();

            numRepHop.Value = (decimal)hiCapModel.hopToUse;
            numRouterCap.Value = (decimal)hiCapModel.nominalRouterLoading;
            numMinRouterCap.Value = (decimal)hiCapModel.minRouterLoading;

            numGridPerCell.Value = (decimal)hiCapModel.gridsPerCell;
            numSeparationKM.Value = (decimal)hiCapModel.TXseperationKM;

            numTrials.Value = (decimal)hiCapModel.numberOfTrials;
            numRouterGoal.Value = (decimal)hiCapModel.maxRouterCount;
            numcoolingSteps.Value = (decimal)hiCapModel.numberOfStepsToDecay;

            chk_free.Checked =  hiCapModel.treatShortHopsAsConnected;
            numMaxMesh.Value = (decimal)hiCapModel.overrideMeshDistance;
            cx_use_bna4Calc.Checked = hiCapModel.calc_using_bna_regions; 

            //Not hiCap
            numMaxRouterRange.Value = (decimal)auto_placement.max_router_range_km;
            numericThreshold.Value = (decimal)auto_placement.threshold;
            numMeterType4Hoping.Value = hiCapModel.repType;
            numLevelingPenalty.Value = hiCapModel.leveling_penalty;

            // A changed text fires `TextChanged`, which validates. The explicit call covers an
            // unchanged text (such as an empty path), which raises no event.
            tbBoundaryBNA.Text = hiCapModel.boundaryfile;
            ValidateCXBNA();
        }

        /// <summary>
        /// Region-based calculation can be enabled only when more than one polygon holds sample
        /// meters. Unassigned samples are not counted, and a missing or invalid file yields zero.
        /// If the check fails, both the checkbox and the model flag are cleared. This runs on every
        /// text change and re-reads the file and the samples each time.
        /// </summary>
        private void ValidateCXBNA()
        {
            hiCapModel.boundaryfile = tbBoundaryBNA.Text;
            string info;
            List<ClusterFrag> frags = GetBnaFrags(model, hiCapModel, out info, false);
            bool OK = frags.Count > 1;
            cx_use_bna4Calc.Enabled = OK;
            if (!OK)
            {
                hiCapModel.calc_using_bna_regions = false;
                cx_use_bna4Calc.Checked = false;
            }
        }

        /// <summary>
        /// Copies each control into the model without saving it. Integer fields take the decimal
        /// value truncated toward zero. `nominalLoadedRadius` comes from the mesh control's router
        /// hop distance, not from a control.
        /// </summary>
        void ControlsToInfo()
        {
            auto_placement.max_router_range_km = (double)numMaxRouterRange.Value;
            auto_placement.threshold = (double)numericThreshold.Value;

            hiCapModel.hopToUse = (int)numRepHop.Value;
            hiCapModel.boundaryfile = tbBoundaryBNA.Text;

            hiCapModel.nominalRouterLoading = (double)numRouterCap.Value;
            hiCapModel.minRouterLoading = (double)numMinRouterCap.Value;

            hiCapModel.gridsPerCell = (double)numGridPerCell.Value;
            hiCapModel.repType = (int)numMeterType4Hoping.Value;

            hiCapModel.boundaryfile = tbBoundaryBNA.Text;
            
            hiCapModel.TXseperationKM = (double)numSeparationKM.Value;

            hiCapModel.numberOfTrials = (int)numTrials.Value;
            hiCapModel.maxRouterCount = (int)numRouterGoal.Value;
            hiCapModel.numberOfStepsToDecay = (int)numcoolingSteps.Value;

            hiCapModel.treatShortHopsAsConnected = chk_free.Checked;
            hiCapModel.overrideMeshDistance = (double)numMaxMesh.Value;
            hiCapModel.calc_using_bna_regions = cx_use_bna4Calc.Checked;
            hiCapModel.nominalLoadedRadius = model.scaleableMeshControl.Repeater2RouterHopMaxKM;
            hiCapModel.leveling_penalty = (int)numLevelingPenalty.Value;
        }

        /// <summary>
        /// Serializes the whole model to an XML string through `XmlSerializer`.
        /// </summary>
        string GetStringFromModel()
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(HiCapModel));

            using (System.IO.StringWriter result = new System.IO.StringWriter())
            {
                xs.Serialize(result,hiCapModel);
                return result.ToString();
            }
        }
       
        /// <summary>
        /// Passes the static project load and the model's boundary area to the solver's radius
        /// calculation.
        /// </summary>
        private void UpdateLabRad()
        {
            double defaultLoad = loadForProject;

            AMeshModel.HighCapacitySolver.getRadiusFromLoad(hiCapModel, defaultLoad, hiCapModel.boundaryAreaKMSQ);
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler has copied and
        /// saved the settings.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            hiCapModel.SaveModel();

             UpdateLabRad();
        }

        private void makeLogReport()
        { 
            List<string> lines = rtbGrid.Text.Split('\n').ToList();
            lines.AddRange(rtb.Text.Split('\n').ToList());
            foreach(string line in lines)
            {
                if (line == null)
                    continue;
            }
     }

        /// <summary>
        /// Converts the samples in order, one point each; an empty list gives an empty list.
        /// </summary>
        List<LatLongPt> GetAsLatLongPts(List<CPEForLeveling> cpes)
        {
            List<LatLongPt> pts = new List<LatLongPt>();
            foreach (CPEForLeveling cpe in cpes)
            {
                pts.Add(cpe.getAsLatLongPt());
            }
            return pts;
        }

        /// <summary>
        /// Appends the fragment summary to `rtb`, with unassigned samples counted as an extra
        /// cluster.
        /// </summary>
        private void butGridReport_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            string messa;
            OptimizedCapacityPlanner.GetBnaFrags(model, hiCapModel, out messa); 
            rtb.Text  += messa;



        }
        /// <summary>
        /// Returns the boundary polygons that hold at least one sample meter, with their summed
        /// sample population. It also writes a text summary to `messa`. A missing or invalid
        /// boundary file returns an empty list with only an explanatory message.
        /// </summary>
        internal static List<ClusterFrag> GetBnaFrags(ModelParameters model, HiCapModel hiCapModel, out string messa, bool countUnbound = true)
        {
            List<LatLongPts> bnaPolys = new List<LatLongPts>();
            List<ClusterFrag> reports = new List<ClusterFrag>();

            string boundex = hiCapModel.boundaryfile;

            messa = "Fragments from input bnafile:" + boundex + " \n";
            if (!File.Exists(boundex))
            {
                messa += "Bounding File not found" + boundex;
                return reports;
            }

            ServiceBoundaryFile sbfile = new ServiceBoundaryFile(boundex);
            Boolean bndrsOK = sbfile.IsValid();

            if (!bndrsOK)
            {
                messa += "Bounding file is not an SAB or BNA Polygon file";
                return reports;
            }
            sbfile.SetupBounds();
            string rx;
            string repPath = model.auto_placement.defaultCPE.getRepresentativeMeterPath();
            List<CPEForLeveling> samplePop = SelectSampleNodesDlg.GetsamplesPts(repPath);
            List<CPEForLeveling> leftOvers = new List<CPEForLeveling>();
            HashSet<CPEForLeveling> grabBag = new HashSet<CPEForLeveling>();
            Bna.ReadItemsFromBna(boundex, out bnaPolys, out rx);

            messa += "found items=" + bnaPolys.Count + "\n";

            List<ClusterFrag> clusFrags = new List<ClusterFrag>();
            foreach (LatLongPts bnaFrag in bnaPolys)
            {
                ClusterFrag reportForFrag = new ClusterFrag(new BoundaryPolygon(bnaFrag));
                clusFrags.Add(reportForFrag);
            }

            double lost = 0;
            // Each sample goes to the first polygon that contains it (note the `break`), so
            // overlapping polygons never share a sample. A sample inside no polygon goes to
            // `leftOvers`, and its population adds to `lost`.
            foreach (CPEForLeveling cpe in samplePop)
            {
                bool found = false;

                for (int iterfrags = 0; iterfrags < clusFrags.Count; iterfrags++)
                {
                    ClusterFrag rptprincip = clusFrags[iterfrags];
                    if (PlacementUtilities.InsidePolygonApprox(cpe.getAsLatLongPt(), rptprincip.frag))
                    {
                        rptprincip.cpes.Add(cpe);
                        rptprincip.totalCPELoad += cpe.sample_population;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    leftOvers.Add(cpe);
                    lost += cpe.sample_population;
                }
            }

            foreach (ClusterFrag report in clusFrags)
            {
                if (report.cpes.Count > 0)
                {
                    reports.Add(report);
                }
            }

            int iter = 1;
            double totalarea = 0;
            double totalload = 0;
            foreach (ClusterFrag frag in reports)
            {
                double area = LatLongPts.PolygonArea((List<LatLongPt>)frag.frag);
                totalarea += area;
                totalload += frag.totalCPELoad;
                messa += iter++ + " :Area in km_squared = " + area.ToString("f4") + "  sample pops = " + frag.cpes.Count + " load = " + frag.totalCPELoad + "\n";
            }
            messa += "Total area in km_squared = " + totalarea.ToString("f4") + "  total sample pts = " + samplePop.Count;
            messa += "totalLoad" + totalload.ToString("f1") + " unused sample pts = " + leftOvers.Count + "lost pops =" + lost.ToString("f1") + "\n";

            // Allows 20% more routers than load ÷ capacity. Example: load 1000, capacity 20 gives
            // 60 routers. For 300 km² that is 5 km² per router, a radius of √5 ≈ 2.24 km, and a
            // twelve-router cluster of √12 × 2.24 ≈ 7.75 km. With no load, the router count is 0
            // and these figures print as infinity or NaN.
            double estimated_routers = 1.2 * totalload / hiCapModel.nominalRouterLoading;

            double expected_area_covered_km_sq = totalarea / estimated_routers;
            double approximate_radius = Math.Sqrt(expected_area_covered_km_sq);

            messa += " estimated size single router" + approximate_radius.ToString("f2") + "km\n";

            double grid_height_in_km = Math.Sqrt(12) * approximate_radius;   //4*3

            messa += " estimated size cluster of dozen router" + grid_height_in_km.ToString("f2") + "km\n";

      
            // When requested, the unassigned samples are appended last as a cluster without a
            // polygon. Callers that count polygons, like `ValidateCXBNA`, pass false so it is not
            // included.
            if (countUnbound && leftOvers.Count > 0)
            {
                ClusterFrag lostCluster = new ClusterFrag();
                lostCluster.cpes = leftOvers;
                lostCluster.totalCPELoad = lost;
                reports.Add(lostCluster);   //arbitrary holder class
            }
            return reports;
        }


        /// <summary>
        /// Returns only the raw polygons and does no sample assignment. It returns null, not an
        /// empty list, when the file is missing or invalid.
        /// </summary>
        internal static List<LatLongPts> GetBNaFrags(ModelParameters model, HiCapModel hiCapModel)
        {
            string boundex = hiCapModel.boundaryfile;
            if (!File.Exists(boundex))
            {
                return null;
            }

            ServiceBoundaryFile sbfile = new ServiceBoundaryFile(boundex);
            Boolean bndrsOK = sbfile.IsValid();

            if (!bndrsOK)
            {
                return null;
            }



            List<LatLongPts> bnaPolys = new List<LatLongPts>();
            string repPath = model.auto_placement.defaultCPE.getRepresentativeMeterPath();
            string rx;
            Bna.ReadItemsFromBna(boundex, out bnaPolys, out rx);
            return bnaPolys;
        }

        private string getGridReport(double area)
        {
            return "notdone";
        }
        private void butBounds_Click(object sender, EventArgs e)
        {
            OpenFD(ref tbBoundaryBNA);
        }
        /// <summary>
        /// Opens at the current path, or at the project directory when the box is blank. Choosing a
        /// file sets the text and validates it. The explicit call matters when the same path is
        /// picked again, because no `TextChanged` follows.
        /// </summary>
        void OpenFD(ref TextBox tb)
        {
            if (tb.Text.Trim().Length != 0)
            {
                openFileDialog1.FileName = tb.Text.Trim();
            }
            else
            {
                openFileDialog1.InitialDirectory = DataPath.GetProjectDir();
                openFileDialog1.FileName = "";
            }
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tb.Text = openFileDialog1.FileName;
                ValidateCXBNA();
            }
        }
        private void numGridPerCell_ValueChanged(object sender, EventArgs e)
        {
            // The control's minimum is -100, so the divisor is raised to at least 1 before its
            // square root is taken.
            double gridDiv = Math.Max(1,(double)numGridPerCell.Value);
            SetGridLabel(gridDiv);
        }

        /// <summary>
        /// Inverse of the grid-size handler: grid = cell size / √gridDiv. It is clamped to 0.1–20
        /// km, the grid-size control's own range, so the assignment cannot throw. That assignment
        /// fires `numGridSizeKM_ValueChanged`. Example: cell 2.828 km with gridDiv 16 gives 0.707
        /// km.
        /// </summary>
        private void SetGridLabel(double gridDiv)
        {
            hiCapModel.hopToUse = (int)numRepHop.Value;

            double meterSpace = model.scaleableMeshControl.Repeater2RepeaterHopMaxKM;
            double d = model.scaleableMeshControl.Repeater2RouterHopMaxKM;

            double dNow = d + hiCapModel.hopToUse * meterSpace;
            double unit = dNow * Math.Sqrt(2);
            double div = hiCapModel.gridsPerCell;
            double nowGrid = unit / Math.Sqrt(gridDiv);
            nowGrid = Math.Max(0.1, nowGrid);
            nowGrid = Math.Min(20, nowGrid);
            numGridSizeKM.Value = (decimal)nowGrid;
        }

        /// <summary>
        /// Also fired when the hop count changes. Grids per cell = (cell size / grid)², kept
        /// between 4 and the control's maximum. Example: cell 2.828 km with grid 0.707 km gives 16.
        /// The two handlers set each other's control, and NumericUpDown raises ValueChanged only
        /// when a value actually changes, so the exchange stops once the values agree.
        /// </summary>
        private void numGridSizeKM_ValueChanged(object sender, EventArgs e)
        {
            hiCapModel.hopToUse = (int)numRepHop.Value;

            double nowGrid = (double)numGridSizeKM.Value;
            double meterSpace = model.scaleableMeshControl.Repeater2RepeaterHopMaxKM;
            double d = model.scaleableMeshControl.Repeater2RouterHopMaxKM;

            double dNow = d + hiCapModel.hopToUse * meterSpace;
            double unit = dNow * Math.Sqrt(2);
            double div = unit * unit / (nowGrid * nowGrid);
            div = Math.Min(div,(double)numGridPerCell.Maximum);
            div = Math.Max(div, 4);

            numGridPerCell.Value = (decimal)div;

        }

        private void numSeparationPC_ValueChanged(object sender, EventArgs e)
        {
            UpdateLabRad();
        }

        /// <summary>
        /// The mesh distance limit is editable only while short hops are treated as free space.
        /// </summary>
        private void chk_free_CheckedChanged(object sender, EventArgs e)
        {
            numMaxMesh.Enabled = chk_free.Checked;

        }

        /// <summary>
        /// The path is set only when the representative meter's bounds file exists; the text change
        /// then triggers validation.
        /// </summary>
        private void butSampleBNA_Click(object sender, EventArgs e)
        {
            string rep = model.auto_placement.defaultCPE.getRepresentativeMeterBoundsBNA();
            if (System.IO.File.Exists(rep))
            {
                tbBoundaryBNA.Text = rep;
                
            }

        }

        private void cx_using_bna_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The report is the setup text followed by the results text. The default file name sits in
        /// the smart grid directory and carries the group name. Nothing is written unless the
        /// dialog returns OK.
        /// </summary>
        private void butPrintReport_Click(object sender, EventArgs e)
        {
            // save report
            string entirepath = AMeshModel.AdvancedMesh.makeFileInSmartGridDir(@"AP_Report" +newGroupName + ".txt");
            List<string> lines = rtbGrid.Text.Split('\n').ToList();
            lines.AddRange(rtb.Text.Split('\n').ToList());
            saveFileDialog1.FileName = entirepath;
            saveFileDialog1.InitialDirectory = DataPath.GetProjectDir();
            saveFileDialog1.Title = "Save the AP report";
            saveFileDialog1.Filter = "AP report/txt file|*.txt|All files (*.*)|*.*";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string outpath = saveFileDialog1.FileName;
                File.WriteAllLines(outpath, lines);
            }

        }

        /// <summary>
        /// Validator for the settings editor: it accepts text only if it parses as
        /// `OptimizationSettings`.
        /// </summary>
        public static bool delegateToTestJasonReadingforOS(string rawMessage)
        {
            OptimizationSettings xset = new OptimizationSettings();
            bool OK = JSON.Read<OptimizationSettings>(rawMessage, out xset);
            return OK;
        }
        /// <summary>
        /// Saves the current controls first, then lets the user edit the optimization settings as
        /// JSON. The settings are replaced only when the dialog returns OK and the text parses. The
        /// new settings are not saved here; they reach disk the next time the model is saved, for
        /// example by OK or a run.
        /// </summary>
        private void butFineTue_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
            hiCapModel.SaveModel();

            string os;
            JSON.Write(hiCapModel.opts, out os);
            AMeshModel.AutoPlacement.GenericForm gf = new AMeshModel.AutoPlacement.GenericForm(os, delegateToTestJasonReadingforOS);
            if (gf.ShowDialog() == DialogResult.OK)
            {
                OptimizationSettings xx = new OptimizationSettings();
                if (JSON.Read<OptimizationSettings>(gf.Raw, out xx))
                {
                    hiCapModel.opts = xx;
                }
            }
        }

        /// <summary>
        /// Re-validates the boundary file on every edit of the path.
        /// </summary>
        private void tbBoundaryBNA_TextChanged(object sender, EventArgs e)
        {
            ValidateCXBNA();
        }

 
    }
}
