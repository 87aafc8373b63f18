/*
 * Turns a tower/pole database into a CSV file of router candidate points through a modal dialog.
 * runTowerSnapper builds a SnapStuff from its arguments, and the constructor copies it. Load fills
 * the controls, and their change handlers derive a grid spacing from the candidate count and the
 * polygon area. On Create, CreateCandidates reads the towers, keeps those inside the boundary
 * polygon when that file is valid, and then keeps either every tower or one tower per grid cell.
 * The lines are saved, and the settings are copied back when the dialog closes with OK.
 * getSnappedTowerPoints is a separate static per-cell snapper over TowerLocation values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Linq;

using ALLATIA.Geo.LatLng;
using ALLATIA.Geo;
using ALLATIA.Util;
using ALLATIA.Util.Help;
using ALLATIA.Core.Meters;

namespace AMeshModel
{
    public class CreateRoutersFromTowerDB : Form
    {
        /// <summary>
        /// Working settings for this dialog. createButton_Click stores the candidate file, the
        /// boundary file and the count here, and runTowerSnapper reads them back through getSnap.
        /// </summary>
        AutoRouterPlacement.SnapStuff snap;
        private double spacing;

        private IContainer components = null;
        private GroupBox groupBox1;
        private Label labelCC;
        private NumericUpDown num_candidates;
        private Button butHelp;
        private Button createButton;
        private Button butCancel;
        private RadioButton rbUseMostCentral;
        private RadioButton rbTallest;
        private GroupBox groupBox7;
        private Button but_browse_poly;
        private TextBox txt_boundingPoly;
        private OpenFileDialog openFileDialog1;
        private GroupBox groupBox2;
        private NumericUpDown numSpacingKM;
        private Label label_density;
        private Label label2;
        private Label label1;
        private RadioButton rbUseALL;
        private SaveFileDialog saveFileDialog1;
        private Label label3;

        /// <summary>
        /// Hands back the snap settings as edited by createButton_Click. Callers should read it
        /// only after the dialog returns OK.
        /// </summary>
        public AutoRouterPlacement.SnapStuff getSnap()
        {
            return snap;
        }

        public void SetSpacing(double d)
        {
            // The value must lie within the control's range of 0 to 100000, or the assignment
            // throws.
            numSpacingKM.Value = (decimal) d;
        }

        /// <summary>
        /// Returns the spacing shown in the control, which SetLabel fills and which the user may
        /// then edit, so it can differ from the value SetLabel computed.
        /// </summary>
        public double GetSpacing()
        {
            return (double) numSpacingKM.Value;
        }

        /// <summary>
        /// Chooses the per-cell rule in getSnappedTowerPoints: the highest MountingHeight or the
        /// tower nearest the cell centre.
        /// </summary>
        public enum SnapTypes {SnapOnHeight, SnapOnCentrality}
        private SnapTypes SnapStrategy { get; set; }

        /// <summary>
        /// Path handed to TowerProxy.ReadPoleFile each time Create is pressed.
        /// </summary>
        private string TowerPolesDBPath { get; set; }

        /// <summary>
        /// Output path. Load sets it from snap, RunSaveDialogWithDefault replaces it when the user
        /// confirms, and createButton_Click stores it back in snap after writing.
        /// </summary>
        string candidatesFile = "";

        public CreateRoutersFromTowerDB(AutoRouterPlacement.SnapStuff isnap, List<LatLngHeightLabelPt> _targets, string towerPolesPath)
        {
            // The dialog edits a new SnapStuff built from isnap, and the caller gets it back
            // through getSnap.
            snap = new AutoRouterPlacement.SnapStuff(isnap);
            // The list object is shared with the caller rather than copied element by element.
            snap.meterTargets = _targets;
            TowerPolesDBPath = towerPolesPath;

            InitializeComponent();
            // Sets the default strategy after InitializeComponent, because the radio buttons exist
            // only from then on.
            rbTallest.Checked = true;
        }

        /// <summary>
        /// Shows the dialog and returns true only when the user created and saved a candidates
        /// file. boundingPoly and candidates give the starting paths and receive the chosen ones.
        /// </summary>
        internal static bool runTowerSnapper(ref AutoRouterPlacement.AutoPlacement auto_placement, ref string boundingPoly, ref string candidates, string towerPolesPath, bool useBuildingHeight)
        {
            AutoRouterPlacement.SnapStuff isnap = new AutoRouterPlacement.SnapStuff();
            isnap.boundaryFile = boundingPoly;
            isnap.candidatesFile = candidates;
            isnap.streetDir = "none";
            isnap.use_snapping = auto_placement.snap.use_snapping;
            isnap.useBuildingHeight = useBuildingHeight;
            
            // An empty list is passed as the meter targets. Nothing in this dialog adds to it.
            List<LatLngHeightLabelPt> meter_targets = new List<LatLngHeightLabelPt>();
            CreateRoutersFromTowerDB opt = new CreateRoutersFromTowerDB(isnap, meter_targets, towerPolesPath);

            // The ref arguments and auto_placement change only on OK. Cancel leaves them as they
            // were.
            if (opt.ShowDialog() == DialogResult.OK)
            {
                isnap = opt.getSnap();
                boundingPoly = isnap.boundaryFile;
                candidates = isnap.candidatesFile;
                // number_candidates holds the candidate count the user set, stored by
                // createButton_Click.
                auto_placement.max_collector_candidates = isnap.number_candidates;
                auto_placement.snap.max_snap_radius = isnap.max_snap_radius;
                auto_placement.snap.use_snapping = isnap.use_snapping;

                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds one CSV line per kept tower and returns false, after a message box, when the pole
        /// file can't be read or no bounds exist. A true result can still come with an empty output
        /// list.
        /// </summary>
        private bool CreateCandidates(out List<string> output)
        {
            output = new List<string>();

            List<AutoRouterPlacement.TowerProxy> towerList;
            string ErrorMessage;
            bool success = AutoRouterPlacement.TowerProxy.ReadPoleFile(TowerPolesDBPath, out towerList, out ErrorMessage);

            if (!success)
            {
                MessageBox.Show("The Tower/Poles database has not been set, or the file has been deleted. Please configure the database path and try again." + ErrorMessage);
                return false;
            }

            // Spacing in km taken from the control. It sets the grid cell size for the tallest and
            // most-central strategies.
            double spacingKm = GetSpacing();

            LatLngBounds llb;
            // The boundary is re-read from the text box path each time, so edits made since Load
            // are used.
            ServiceBoundaryFile sabf = new ServiceBoundaryFile(txt_boundingPoly.Text);
            if (sabf.IsValid())
            {
                llb = sabf.SetupBounds();
                // Towers are filtered only when the boundary is valid. Otherwise the grid spans
                // every tower in the database.
                towerList = getTowersInServiceAreaBounds(towerList, sabf);
            }
            else
            {
                llb = getBoundsforTowers(towerList);
            }
            if(llb == null)
            {
                MessageBox.Show("Error with boundary file");
                return false;
            }

            // Each grid strategy keeps at most one tower per occupied cell. For example, 40 towers
            // spread over 12 occupied cells give 12 lines.
            if (rbTallest.Checked)
            {
                Dictionary<int, AutoRouterPlacement.TowerProxy> TowerDict = GetDictForHighestTowers(towerList, spacingKm, llb, snap.useBuildingHeight);

                foreach(KeyValuePair<int, AutoRouterPlacement.TowerProxy> pair in TowerDict)
                {
                    output.Add(pair.Value.ToCSV());
                }
            }
            else if (rbUseMostCentral.Checked)
            {
                Dictionary<int, AutoRouterPlacement.TowerProxy> TowerDict = GetDictForCellCenters(towerList, spacingKm, llb);

                foreach (KeyValuePair<int, AutoRouterPlacement.TowerProxy> pair in TowerDict)
                {
                    output.Add(pair.Value.ToCSV());
                }
            }

            // The radio buttons are exclusive, so only one branch adds points. This branch keeps
            // every tower inside the boundary and applies no grid.
            if (rbUseALL.Checked)
            {
                foreach (AutoRouterPlacement.TowerProxy tower in towerList)
                {
                    LatLngHeightLabelPt pt = tower;
                    output.Add(pt.ToCSV());
                }
            }
			
			// The count is shown before the save dialog opens, even when it is zero.
			MessageBox.Show("Snapped file has " + output.Count.ToString() + " points \n");
			
            return true;
        }

        // returns a list of lat/lon and height
        internal static List<LatLngHeightLabelPt> getSnappedTowerPoints(ServiceBoundaryFile sabf, double grid_km, List<TowerLocation> towers, SnapTypes strategy, out string message)
        {

            // This uses about 111.18 km per degree of latitude. For example, a 2 km grid becomes
            // about 0.018 degrees.
            double GridDeg = grid_km / BnaLength.KM_PER_DEGREE;

            // The grid is laid over the polygon's bounding box, not over the towers' own extent.
            var llb = sabf.SetupBounds();

            var latave = llb.getAverageLatitude();
            // Scales longitude by the cosine of the mean latitude so that a grid step covers about
            // the same ground east-west as north-south. For example, at 60° latitude fac is 0.5.
            var fac = Math.Cos(latave*(Math.PI / 180));
            var invFac = 1 / fac;

            message = "";

            // Only longitudes are scaled by fac. Latitudes stay in degrees, so the grid step
            // GridDeg applies to both axes.
            LatLngBounds llbProjection = new LatLngBounds(llb.latMin, llb.latMax, 
                                                            llb.lngMin*fac, llb.lngMax*fac);
            // The extra cell covers the leftover part of the extent. For example, a 0.05 degree
            // span with a 0.018 degree step gives 1 + 2 = 3 cells.
            var ncellsLat = 1 + (int) (llbProjection.LatHi() / GridDeg);
            var ncellsLon = 1 + (int) (llbProjection.LngWide() / GridDeg);

            // Gets exactly one entry per cell, in row-major order, with null for a cell that holds
            // no tower.
            var reallyWeird = new List<TowerLocation>(ncellsLon * ncellsLat);

            for (var iRow = 0; iRow < ncellsLat; iRow++)
            {
                for (var iCol = 0; iCol < ncellsLon; iCol++)
                {
                    // Each window is one GridDeg wide and starts at the bounds minimum.
                    double theLat = llbProjection.latMin + iRow * GridDeg;
                    double theLng = llbProjection.lngMin + iCol * GridDeg;
                    double latCeiling = llbProjection.latMin + (iRow + 1) * GridDeg;
                    double lonCeiling = llbProjection.lngMin + (iCol + 1) * GridDeg;

                    // The evaluator is rebuilt for each cell because the centre-distance version
                    // captures that cell's centre.
                    Func<TowerLocation, TowerLocation, TowerLocation> evalFun;
                    if(strategy == SnapTypes.SnapOnHeight)
                        evalFun = (TowerLocation acc, TowerLocation next) => (next.MountingHeight > acc.MountingHeight) ? next : acc;
                    else
                    {
                        double centerLat = (theLat + latCeiling) / 2;
                        double centerLon = (theLng + lonCeiling) / 2;
                        // This is Manhattan distance in scaled degrees. The test is strict, so on a tie
                        // the tower met first is kept.
                        evalFun = (TowerLocation acc, TowerLocation next) => (Math.Abs(next.Lat - centerLat) + Math.Abs(next.Lon / invFac - centerLon)
                                                                            < Math.Abs(acc.Lat - centerLat) + Math.Abs(acc.Lon / invFac - centerLon)) ? next : acc;

                    }

                    // Three-value IsPartialOrder tests lo <= x <= hi, inclusive at both ends, so a
                    // tower lying exactly on a cell edge matches both neighbouring cells. e.Lon /
                    // invFac equals e.Lon * fac, which puts the tower in the scaled grid space.
                    // For an empty cell, DefaultIfEmpty yields a single null, and Aggregate
                    // without a seed returns it without calling evalFun. One match is returned as
                    // it is.
                    var query_answer = (  from e in towers
			                              where IsPartialOrder(theLat, e.Lat, latCeiling)
				                              && IsPartialOrder(theLng, e.Lon / invFac, lonCeiling)
			                              select e).DefaultIfEmpty().Aggregate(evalFun);

                    reallyWeird.Add(query_answer);
                }
            }

            // Removes the null entries left by empty cells.
            var reallyWeirdList = (from e in reallyWeird
			                       where e != null
			                       select new LatLngHeightLabelPt(e.Lat, e.Lon, e.MountingHeight, e.Id)).ToList();

            return reallyWeirdList;
        }

        /// <summary>
        /// Builds the smallest latitude/longitude box that holds every tower. It is used when no
        /// valid boundary file is given.
        /// </summary>
        private static LatLngBounds getBoundsforTowers(List<AutoRouterPlacement.TowerProxy> towers)
        {
            // An empty list gives default bounds rather than null, so the null check in
            // CreateCandidates does not stop it. The grid methods then return empty dictionaries.
            if (towers.Count < 1)
                return new LatLngBounds();

            // Seeds the bounds with a real point so that expanding starts from the first tower.
            double lat = (double)towers[0].latitude, lon = (double)towers[0].longitude;
            LatLngBounds llb = new LatLngBounds(lat, lat, lon, lon);

            foreach (AutoRouterPlacement.TowerProxy tower in towers)
            {
                llb.ExpandBoundsToContain((double)tower.latitude, (double)tower.longitude);
            }

            return llb;
        }

        /// <summary>
        /// Keeps the towers for which sabf.PointIsIn is true, in their input order.
        /// </summary>
        private static List<AutoRouterPlacement.TowerProxy> getTowersInServiceAreaBounds(List<AutoRouterPlacement.TowerProxy> towers, ServiceBoundaryFile sabf)
        {
            var towersInBound = new List<AutoRouterPlacement.TowerProxy>();
            foreach (var t in towers)
            {
                if (sabf.PointIsIn(t))
                {
                    towersInBound.Add(t);
                }
            }

            return towersInBound;
        }

        /// <summary>
        /// Maps each grid cell index from GridIndexManager to the tower that wins that cell. gim is
        /// built before the empty check, so the bounds reach its constructor even for an empty
        /// list.
        /// </summary>
        private static Dictionary<int, AutoRouterPlacement.TowerProxy> GetDictForHighestTowers(List<AutoRouterPlacement.TowerProxy> towers, double gridKM, LatLngBounds llb, bool useBuildingHeight)
        {
            GridIndexManager gim = new GridIndexManager(gridKM, llb);
            Dictionary<int, AutoRouterPlacement.TowerProxy> TowerDict = new Dictionary<int, AutoRouterPlacement.TowerProxy>();

            if (towers.Count < 1)
                return TowerDict;

            int ind;
            AutoRouterPlacement.TowerProxy t;
            bool isIn;

            foreach (AutoRouterPlacement.TowerProxy tower in towers)
            {
                //find the tallest tower per cell
                ind = gim.getIndex(tower.latitude, tower.longitude);
                isIn = TowerDict.TryGetValue(ind, out t);
                // Every tower gets an elevation lookup, even one that will lose its cell. A tower
                // is ranked by ground elevation plus mast height. On a tie the tower met first
                // stays.
                tower.elevation = MeshUtilities.GetTerrainElevationWrapper((double)tower.latitude, (double)tower.longitude, useBuildingHeight);

                if (!isIn)
                    TowerDict[ind] = tower;
                else if (tower.elevation + tower.height > t.elevation + t.height)
                    TowerDict[ind] = tower;
            }

            return TowerDict;
        }

        /// <summary>
        /// Same cell indexing as GetDictForHighestTowers, but the winner in each cell is the tower
        /// with the smallest squared distance reported by getIndexAndDistanceSquared.
        /// </summary>
        private static Dictionary<int, AutoRouterPlacement.TowerProxy> GetDictForCellCenters(List<AutoRouterPlacement.TowerProxy> towers, double gridKM, LatLngBounds llb)
        {
            GridIndexManager gim = new GridIndexManager(gridKM, llb);
            Dictionary<int, AutoRouterPlacement.TowerProxy> TowerDict = new Dictionary<int, AutoRouterPlacement.TowerProxy>();

            if (towers.Count < 1)
                return TowerDict;

            double dsq;
            int ind;
            AutoRouterPlacement.TowerProxy t;
            bool isIn;

            foreach (AutoRouterPlacement.TowerProxy tower in towers)
            {
                //find the tower closest to the center of each cell
                ind = gim.getIndexAndDistanceSquared(tower.latitude, tower.longitude, out dsq);
                isIn = TowerDict.TryGetValue(ind, out t);
                // The elevation field is overwritten with the squared distance from the cell
                // centre and used as the sort key. After this runs, the towers in the list no
                // longer hold terrain elevation.
                tower.elevation = dsq;

                if (!isIn)
                    TowerDict[ind] = tower;
                else if (tower.elevation < t.elevation) 
                    TowerDict[ind] = tower;
            }

            return TowerDict;
        }

        /// <summary>
        /// Writing the path back fires txt_boundingPoly_TextChanged when the text changed, and that
        /// handler recomputes the spacing.
        /// </summary>
        private void but_browse_poly_Click(object sender, EventArgs e)
        {
            string fn = txt_boundingPoly.Text;
            OpenFD(ref fn);
            txt_boundingPoly.Text = fn;
        }

        /// <summary>
        /// filename changes only on OK. On cancel the caller keeps its old text. A non-empty name
        /// preselects that file, and an empty one starts in the project directory.
        /// </summary>
        private void OpenFD(ref string filename)
        {
            //
            // open file dialog and handle getting user selection if nonempty
            // 

            if ((filename.Trim()).Length != 0)
                openFileDialog1.FileName = filename.Trim() ;
            else
            {
                openFileDialog1.InitialDirectory = DataPath.GetProjectDir();
                openFileDialog1.FileName = "";
            }

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                filename = openFileDialog1.FileName;

        }

        /// <summary>
        /// Recomputes the spacing from the density and shows it. The density text set first is
        /// replaced in both branches, so the label ends up showing the spacing or nothing.
        /// </summary>
        internal void SetLabel()
        {
            double density = getDensityKm2();
            label_density.Text = "Density is  " + String.Format("{0:0.####}", density) + " routers/km_sq";
            if (density > 0)
            {
                // Each cell has area spacing², which equals 1/density, so the cell count roughly
                // matches the wanted number of candidates. For example, 100 candidates over 25 km²
                // gives a density of 4 and a spacing of 0.5 km.
                SetSpacing(1.0 / Math.Sqrt(density));
                label_density.Text = "Spacing is " + String.Format("{0:0.####}", GetSpacing()) + " km";
            }
            else
            {
                // Density is 0 when the polygon file is missing or cannot be read.
                SetSpacing(0);
                // A candidate count of zero also lands here, since 0 divided by the area is not
                // greater than zero.
                label_density.Text = "";
            }
        }

        /// <summary>
        /// Divides the candidate count by the polygon area from LatLongPts.PolygonArea, and returns
        /// 0 when the file is missing or Bna.ReadTopItemFromBna fails. A zero area gives positive
        /// infinity, which SetLabel turns into a spacing of 0. A count of 0 over a zero area gives
        /// NaN, which fails the density &gt; 0 test.
        /// </summary>
        private double getDensityKm2()
        {
            if (IsFileOK(txt_boundingPoly.Text))
            {
                List<LatLongPt> polypts = null;
                if (Bna.ReadTopItemFromBna(txt_boundingPoly.Text, ref polypts))
                {
                    double area = LatLongPts.PolygonArea(polypts);
                    return (double)num_candidates.Value / area;
                }
            }
            return 0.0;
        }

        private void txt_boundingPoly_TextChanged(object sender, EventArgs e)
        {
            SetLabel();
        }

        internal static bool IsFileOK(string fn)
        {
            // The empty-string check comes first, before File.Exists is called.
            return (fn != "") && File.Exists(fn);
        }

        private void num_candidates_ValueChanged(object sender, EventArgs e)
        {
            SetLabel();
        }

        /// <summary>
        /// Returns true when the values never decrease, with equal values allowed. Fewer than two
        /// values also returns true.
        /// </summary>
        static bool IsPartialOrder(params double[] set)
        {
            for(int i = 1; i < set.Length; i++)
            {
                if (set[i] < set[i - 1])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reuses the designer's saveFileDialog1 and sets its title and filter on every call. It
        /// returns true and updates filename only on OK.
        /// </summary>
        bool RunSaveDialogWithDefault(ref string filename)
        {
            SaveFileDialog saveDlg = saveFileDialog1;

            // The length check is made on the untrimmed name, so a name of spaces takes this
            // branch. File.Exists is false for it, and the dialog then starts in the project
            // directory.
            if (filename.Length != 0)
            {
                // Starts in the file's own folder only if the file exists. Otherwise it starts in
                // the project directory.
                if (!File.Exists(filename))
                    saveDlg.InitialDirectory = DataPath.GetProjectDir();
                else
                    saveDlg.InitialDirectory = (Directory.GetParent(filename)).FullName;
                saveDlg.FileName = filename.Trim();
            }
            else
            {
                saveDlg.InitialDirectory = DataPath.GetProjectDir();
                saveDlg.FileName = "";
            }
            saveDlg.Title = "Save Pole Database File";
            saveDlg.Filter = "pole/csv file|*.csv";

            if (saveDlg.ShowDialog() == DialogResult.OK)
            {
                filename = saveDlg.FileName;
                // Creates an empty file so the chosen path exists. WriteAllLines later overwrites
                // it.
                if (!File.Exists(filename))
                {
                    FileStream fs = File.Create(filename);
                    fs.Close();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// When candidate creation fails or the save is cancelled, the dialog stays open and snap
        /// is left unchanged.
        /// </summary>
        private void createButton_Click(object sender, EventArgs e)
        {
            List<string> csvStrings;
            // Short-circuit evaluation means the save dialog opens only after candidates were
            // built and their count was shown.
            if (CreateCandidates(out csvStrings) && RunSaveDialogWithDefault(ref candidatesFile))
            {
                // Replaces any existing content of the chosen file with the new lines.
                System.IO.File.WriteAllLines(candidatesFile, csvStrings.ToArray());
                snap.candidatesFile = candidatesFile;
                snap.boundaryFile = txt_boundingPoly.Text;
                snap.number_candidates = (int)num_candidates.Value;

                // Setting DialogResult closes the modal dialog, and runTowerSnapper then reads
                // back snap.
                DialogResult = DialogResult.OK;
            }
        }

        private void CreateRoutersFromTowerDB_Load(object sender, EventArgs e)
        {
            // Restores the previous output path, so the save dialog opens on it.
            candidatesFile = snap.candidatesFile;
            txt_boundingPoly.Text = snap.boundaryFile;
            // Setting these controls fires their change handlers, which recompute the spacing. The
            // value must lie between 0 and 100000.
            num_candidates.Value = snap.number_candidates;
        }

        /// <summary>
        /// Opens the help page keyed by this dialog's name.
        /// </summary>
        private void butHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("CreateRoutersFromTowerDB");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the text, count, browse, create, help and load handlers.
        /// Cancel needs no handler, because its DialogResult closes the modal form and
        /// runTowerSnapper then returns false.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numSpacingKM = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbUseALL = new System.Windows.Forms.RadioButton();
            this.rbUseMostCentral = new System.Windows.Forms.RadioButton();
            this.rbTallest = new System.Windows.Forms.RadioButton();
            this.label_density = new System.Windows.Forms.Label();
            this.labelCC = new System.Windows.Forms.Label();
            this.num_candidates = new System.Windows.Forms.NumericUpDown();
            this.butHelp = new System.Windows.Forms.Button();
            this.createButton = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.but_browse_poly = new System.Windows.Forms.Button();
            this.txt_boundingPoly = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacingKM)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_candidates)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.numSpacingKM);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label_density);
            this.groupBox1.Controls.Add(this.labelCC);
            this.groupBox1.Controls.Add(this.num_candidates);
            this.groupBox1.Location = new System.Drawing.Point(12, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(442, 173);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Router candidate selection";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(47, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(164, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Cell size or tower spacing:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(294, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "km";
            // 
            // numSpacingKM
            // 
            this.numSpacingKM.DecimalPlaces = 4;
            this.numSpacingKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numSpacingKM.Location = new System.Drawing.Point(217, 45);
            this.numSpacingKM.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numSpacingKM.Name = "numSpacingKM";
            this.numSpacingKM.Size = new System.Drawing.Size(71, 20);
            this.numSpacingKM.TabIndex = 20;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.rbUseALL);
            this.groupBox2.Controls.Add(this.rbUseMostCentral);
            this.groupBox2.Controls.Add(this.rbTallest);
            this.groupBox2.Location = new System.Drawing.Point(6, 76);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 91);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Snapping Strategy";
            // 
            // rbUseALL
            // 
            this.rbUseALL.AutoSize = true;
            this.rbUseALL.Location = new System.Drawing.Point(21, 19);
            this.rbUseALL.Name = "rbUseALL";
            this.rbUseALL.Size = new System.Drawing.Size(99, 17);
            this.rbUseALL.TabIndex = 18;
            this.rbUseALL.TabStop = true;
            this.rbUseALL.Text = "Use All Towers ";
            this.rbUseALL.UseVisualStyleBackColor = true;
            // 
            // rbUseMostCentral
            // 
            this.rbUseMostCentral.AutoSize = true;
            this.rbUseMostCentral.Location = new System.Drawing.Point(21, 65);
            this.rbUseMostCentral.Name = "rbUseMostCentral";
            this.rbUseMostCentral.Size = new System.Drawing.Size(182, 17);
            this.rbUseMostCentral.TabIndex = 17;
            this.rbUseMostCentral.TabStop = true;
            this.rbUseMostCentral.Text = "Use Towers closest to cell center";
            this.rbUseMostCentral.UseVisualStyleBackColor = true;
            // 
            // rbTallest
            // 
            this.rbTallest.AutoSize = true;
            this.rbTallest.Location = new System.Drawing.Point(21, 42);
            this.rbTallest.Name = "rbTallest";
            this.rbTallest.Size = new System.Drawing.Size(116, 17);
            this.rbTallest.TabIndex = 16;
            this.rbTallest.TabStop = true;
            this.rbTallest.Text = "Use Tallest Towers";
            this.rbTallest.UseVisualStyleBackColor = true;
            // 
            // label_density
            // 
            this.label_density.AutoSize = true;
            this.label_density.Location = new System.Drawing.Point(294, 21);
            this.label_density.Name = "label_density";
            this.label_density.Size = new System.Drawing.Size(43, 13);
            this.label_density.TabIndex = 5;
            this.label_density.Text = "density ";
            // 
            // labelCC
            // 
            this.labelCC.Location = new System.Drawing.Point(27, 21);
            this.labelCC.Name = "labelCC";
            this.labelCC.Size = new System.Drawing.Size(182, 13);
            this.labelCC.TabIndex = 3;
            this.labelCC.Text = "Max number of router candidates:";
            this.labelCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // num_candidates
            // 
            this.num_candidates.Location = new System.Drawing.Point(217, 19);
            this.num_candidates.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.num_candidates.Name = "num_candidates";
            this.num_candidates.Size = new System.Drawing.Size(71, 20);
            this.num_candidates.TabIndex = 4;
            this.num_candidates.ValueChanged += new System.EventHandler(this.num_candidates_ValueChanged);
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(379, 276);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 12;
            this.butHelp.Text = "Help";
            this.butHelp.UseVisualStyleBackColor = true;
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // createButton
            // 
            this.createButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.createButton.Location = new System.Drawing.Point(217, 276);
            this.createButton.Name = "createButton";
            this.createButton.Size = new System.Drawing.Size(75, 23);
            this.createButton.TabIndex = 14;
            this.createButton.Text = "Create";
            this.createButton.UseVisualStyleBackColor = true;
            this.createButton.Click += new System.EventHandler(this.createButton_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(298, 276);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 13;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.but_browse_poly);
            this.groupBox7.Controls.Add(this.txt_boundingPoly);
            this.groupBox7.Location = new System.Drawing.Point(12, 12);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(442, 78);
            this.groupBox7.TabIndex = 15;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Bounding polygon ";
            // 
            // but_browse_poly
            // 
            this.but_browse_poly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.but_browse_poly.Location = new System.Drawing.Point(333, 19);
            this.but_browse_poly.Name = "but_browse_poly";
            this.but_browse_poly.Size = new System.Drawing.Size(103, 23);
            this.but_browse_poly.TabIndex = 1;
            this.but_browse_poly.Text = "Browse...";
            this.but_browse_poly.UseVisualStyleBackColor = true;
            this.but_browse_poly.Click += new System.EventHandler(this.but_browse_poly_Click);
            // 
            // txt_boundingPoly
            // 
            this.txt_boundingPoly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_boundingPoly.Location = new System.Drawing.Point(6, 48);
            this.txt_boundingPoly.Name = "txt_boundingPoly";
            this.txt_boundingPoly.Size = new System.Drawing.Size(430, 20);
            this.txt_boundingPoly.TabIndex = 0;
            this.txt_boundingPoly.TextChanged += new System.EventHandler(this.txt_boundingPoly_TextChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Bounding polygon file:";
            // 
            // CreateRoutersFromTowerDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 311);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.createButton);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(1000, 350);
            this.MinimumSize = new System.Drawing.Size(469, 350);
            this.Name = "CreateRoutersFromTowerDB";
            this.ShowIcon = false;
            this.Text = "Create Candidate Router Locations from Tower/Poles Database";
            this.Load += new System.EventHandler(this.CreateRoutersFromTowerDB_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacingKM)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_candidates)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
