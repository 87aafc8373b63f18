/*
 * A modal dialog that builds candidate placement points for routers or hub/AP units. It either
 * snaps points to streets and intersections through Snappy or lays a square grid inside a bounding
 * polygon, can drop candidates that are far from target points, and saves the result as CSV lines.
 * The static entry points fill a SnapStuff, show the dialog, and copy the edited values back only
 * when it returns OK. Load copies snap into the controls, and SetLabel recomputes spacing and the
 * snap-radius limit whenever the polygon or the candidate count changes. Create runs the
 * generation under TaskOwner's wait dialog, saves the file, commits the controls into snap and
 * closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraleVio;
using ALLATIA.Util;
using System.IO;
using ALLATIA.Geo.LatLng;
using AutoRouterPlacement;

namespace AMeshModel {
    public class RepeaterSnap : Form {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox7;
        private Button but_browse_poly;
        private TextBox txt_boundingPoly;
        private GroupBox routerGroupbox;
        private CheckBox ch_use_snapping;
        private GroupBox SnapBox;
        private CheckBox ch_use_snap_to_intersection;
        private CheckBox ch_use_snap_to_street;
        private NumericUpDown numSnapRad;
        private CheckBox ch_keep_unsnapped;
        private Label label9;
        private Label label1;
        private TextBox txt_streetDir;
        private Label label_density;
        private Label labelCC;
        private Label label3;
        private NumericUpDown num_candidates;
        private Button butCancel;
        private Button createButton;
        private Label label2;
        private OpenFileDialog openFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button butHelp;
        private GroupBox gb_Culling;
        private CheckBox cx_cull_far_from_meters;
        private NumericUpDown numCullDistance;
        private Label label4;
        private Label label5;
        private SaveFileDialog saveFileDialog1;

        #region Public access
        /// <summary>
        /// Set during Load so that the cull handlers do not write half-loaded control values back
        /// into snap.
        /// </summary>
        bool LOADING = false;
        /// <summary>
        /// Target points that the cull routines measure candidates against. The constructor takes
        /// them from the caller's SnapStuff, and runSnapper fills them from the meters file or the
        /// CPE list.
        /// </summary>
        List<LatLngHeightLabelPt> meterTargets;
        AutoRouterPlacement.SnapStuff snap;
        /// <summary>
        /// Candidate spacing in km, written only by SetLabel. It holds 0 when no density could be
        /// found, and CreatePointsFromList rejects any value below 0.001.
        /// </summary>
        double spacing;
        
        /// <summary>
        /// The static entry points read this only after ShowDialog returns OK, once
        /// createButton_Click has written the control values into it.
        /// </summary>
        public AutoRouterPlacement.SnapStuff getSnap() { return snap; }
        /// <summary>
        /// SetLabel is the only caller here, so spacing always follows the current polygon and
        /// candidate count.
        /// </summary>
        public void SetSpacing(double d) {
            spacing = d;
        }
        public double GetSpacing() { return spacing; }
        #endregion

        /// <summary>
        /// The same TaskOwner runs CreateCandidates behind the wait dialog, is handed to the street
        /// snapper, and is polled and given progress by the cull routines.
        /// </summary>
        ALLATIA.Util.TaskOwner taskOwner = new ALLATIA.Util.TaskOwner(); 

        #region Constructor
        public RepeaterSnap(AutoRouterPlacement.SnapStuff isnap, bool cpeLanguage) {
            // The form edits its own SnapStuff built from isnap. Callers take it through getSnap
            // only on OK.
            snap = new SnapStuff(isnap);
            // Taken from isnap, not from the new snap.
            meterTargets = isnap.meterTargets;
            InitializeComponent();
            // The two branches exclude each other. The hub/AP wording only swaps captions, while
            // the router wording path is the one that checks for an empty target list.
            if (cpeLanguage) {
                this.Text = "Create candidate locations for hub/AP placement";
                routerGroupbox.Text = "Hub / AP candidate selection";
                label3.Text = "Hub / AP candidates file:";
                labelCC.Text = "Number of Hub / AP candidates:";
                cx_cull_far_from_meters.Text = "Only keep cadidates near target CPES.";
            }
            else if (meterTargets.Count == 0) {
                cx_cull_far_from_meters.Text += " (no known targets)";
                snap.cull_by_meter_distance = false;
                gb_Culling.Enabled = false;
            }
        }
        #endregion
        /// <summary>
        /// Copies every snap setting into its control before the form is first shown, then derives
        /// the limits that depend on them.
        /// </summary>
        private void RepeaterSnap_Load(object sender, EventArgs e) {
            LOADING = true;
            // Setting these values fires their change handlers. The two cull handlers return at
            // once under LOADING, but the num_candidates and txt_boundingPoly handlers still call
            // SetLabel.
            cx_cull_far_from_meters.Checked = snap.cull_by_meter_distance;
            labAntennaHeight.Text = snap.AntennaHeight.ToString("#.0") + " m";
            numCullDistance.Value = (decimal)snap.CullDistanceKM;
            txt_boundingPoly.Text = snap.boundaryFile;
            txt_streetDir.Text = snap.streetDir;
            ch_use_snap_to_street.Checked = snap.use_street_snap;
            ch_keep_unsnapped.Checked = snap.use_unsnapped;
            ch_use_snapping.Checked = snap.use_snapping;
            ch_use_snap_to_intersection.Checked = snap.use_intersection_snap;
            num_candidates.Value = snap.number_candidates;
            try {
                // NumericUpDown.Value throws when the value is outside Minimum..Maximum, and the
                // catch then keeps the designer default. Maximum is still the designer's 20 here
                // because SetLabel runs after, so a stored radius of exactly 20 becomes 19.98 and
                // fits.
                numSnapRad.Value = (decimal)(0.999 * snap.max_snap_radius);
            } catch (Exception) {
            }

            // SetLabel lowers numSnapRad.Maximum from the polygon and candidate count.
            // NumericUpDown pulls Value down to a new Maximum that is below it, so the radius
            // loaded above can shrink here.
            SetLabel();
            // Enabled states are set by hand because CheckedChanged fires only when the value
            // actually changes, and the cull handler returned early under LOADING.
            SnapBox.Enabled = ch_use_snapping.Checked;
            numCullDistance.Enabled = cx_cull_far_from_meters.Checked;
            LOADING = false;
        }


        #region Surface functions
        /// <summary>
        /// Opens the dialog with hub/AP wording. On OK the caller's snap is replaced by the form's
        /// edited one, and on cancel the caller's reference is left as passed in.
        /// </summary>
        public static bool runSnappingForRouters(ref SnapStuff snap) {
            RepeaterSnap rs = new RepeaterSnap(snap, true);
            if (rs.ShowDialog() == DialogResult.OK) {
                snap = rs.getSnap();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills a SnapStuff from auto_placement and the meter file, shows the dialog, and copies
        /// the edited values back only on OK.
        /// </summary>
        internal static bool runSnapper(ref AutoRouterPlacement.AutoPlacement auto_placement, ref string boundingPoly,
                            ref string candidates, ref string streetDir, string metersFile, double antennaHeight) {
            SnapStuff snap = new SnapStuff();
            // The meter file is read first, and its points become the targets for culling.
            snap.meterTargets = ModelParameters.GetMeterPtsFromFileAsLatLongHeightPts(metersFile);
            // With no meters, the targets fall back to the CPE list in the project folder.
            if (snap.meterTargets.Count == 0) {
                // else look for cpes
                List<CPEForLeveling> cpeList;
                // The fallback CPE list is a fixed file name in the project folder.
                string cpeFile = ALLATIA.Util.DataPath.GetProjectDir() + @"\autoroutercpe.tmp";
                // Points are added only when the CPE file parses, each labelled with the CPE id
                // and keeping its own height.
                if (CPEForLeveling.GetCPEListFromFileForMultiPoint(cpeFile, out cpeList)) {
                    foreach (CPEForLeveling cpe in cpeList) {
                        LatLngHeightLabelPt pt = new LatLngHeightLabelPt(cpe.latitude, cpe.longitude, cpe.height, cpe.id);
                        snap.meterTargets.Add(pt);
                    }
                }
            }
            snap.boundaryFile = boundingPoly;
            snap.candidatesFile = candidates;
            snap.streetDir = streetDir;
            // The candidate count comes from max_collector_candidates and the snap options from
            // auto_placement.snap. The cull on/off choice is neither read from nor written back to
            // auto_placement here; only the distance is.
            snap.number_candidates = auto_placement.max_collector_candidates;
            snap.max_snap_radius = auto_placement.snap.max_snap_radius;

            snap.use_snapping = auto_placement.snap.use_snapping;
            snap.use_unsnapped = auto_placement.snap.use_unsnapped;
            snap.use_street_snap = auto_placement.snap.use_street_snap;
            snap.use_intersection_snap = auto_placement.snap.use_intersection_snap;

            snap.CullDistanceKM = (double)auto_placement.snap.CullDistanceKM;
            snap.AntennaHeight = antennaHeight;

            // False selects the router wording, which also disables culling when no targets were
            // found.
            RepeaterSnap rs = new RepeaterSnap(snap, false);
            if (rs.ShowDialog() == DialogResult.OK) {
                //snap was modified by RepeaterSnap rs
                snap = rs.getSnap();

                // These writes mirror the reads above, one for one, so every value shown in the
                // dialog returns to the same place.
                boundingPoly = snap.boundaryFile;
                candidates = snap.candidatesFile;
                streetDir = snap.streetDir;
                auto_placement.max_collector_candidates = snap.number_candidates;
                auto_placement.snap.max_snap_radius = snap.max_snap_radius;

                auto_placement.snap.use_snapping = snap.use_snapping;
                auto_placement.snap.use_unsnapped = snap.use_unsnapped;
                auto_placement.snap.use_street_snap = snap.use_street_snap;
                auto_placement.snap.use_intersection_snap = snap.use_intersection_snap;

                auto_placement.snap.CullDistanceKM = snap.CullDistanceKM;
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// The candidate count feeds the density, so spacing and the snap-radius limit must be
        /// recomputed on every change.
        /// </summary>
        private void num_candidates_ValueChanged(object sender, EventArgs e) {
            SetLabel();
        }

        /// <summary>
        /// True only for a non-empty name of a file that exists on disk.
        /// </summary>
        internal static bool IsFileOK(string fn) {
            if (fn == "" || !File.Exists(fn)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The spacing comes from an even spread of the candidates over the polygon area: spacing =
        /// 1/√density. For 100 candidates over 4 km², density is 25 and spacing is 0.2 km. The snap
        /// radius limit is then 1.4142 × 0.2 ≈ 0.283 km.
        /// </summary>
        internal void SetLabel() {
            // A missing or unreadable polygon gives 0 here, which takes the else branch.
            double density = getDensityKm2();
            label_density.Text = "Density is  " + String.Format("{0:0.####}", density) + " routers/km_sq";
            if (density > 0.0) {
                SetSpacing(1.0/Math.Sqrt(density)); // in km
                label_density.Text = "Spacing is " + String.Format("{0:0.####}", GetSpacing()) + "km";
                double newRad = 10;
                // At a spacing of 0.1 km or less, the radius limit stays at 10 instead of 1.4142 ×
                // spacing.
                if (spacing > 0.1) {
                    newRad = 1.4142 * GetSpacing();
                }
                numSnapRad.Maximum = (decimal)newRad;
            } else {
                SetSpacing(0.0);
                // With no polygon, the radius limit falls back to 10 and spacing to 0, so any
                // later snapping attempt is stopped by the spacing checks.
                numSnapRad.Maximum = 10;
                label_density.Text = "";
            }
        }

        /// <summary>
        /// Returns 0 when the polygon file is missing or cannot be read as BNA.
        /// </summary>
        private double getDensityKm2() {
            // The BNA file is read again on every call, which means on every keystroke in the
            // polygon box and every change of the candidate count.
            if (IsFileOK(txt_boundingPoly.Text)) {
                List<LatLongPt> thePoints = null; // in lat lon degrees
                if (Bna.ReadTopItemFromBna(txt_boundingPoly.Text, ref thePoints)) {
                    double RPOLE_FILE_AREA_MERTERS = LatLongPts.PolygonArea(thePoints);
                    // The candidate count divided by the area of the first BNA item. SetLabel
                    // treats this as candidates per km².
                    return (double)num_candidates.Value / RPOLE_FILE_AREA_MERTERS;
                }
            }
            return 0.0;
        }

        private void groupBox1_Enter(object sender, EventArgs e) {
        }

        /// <summary>
        /// Returns false on cancel and leaves filename as it was. On OK, a missing file is created
        /// empty so that the name exists on disk before the write.
        /// </summary>
        private bool RunSaveDialogWithDefault(ref string filename) {
            SaveFileDialog sd = saveFileDialog1;
            // With no name, the dialog opens in the project folder with csv as the default
            // extension. Otherwise DefaultExt is left as an earlier call set it.
            if (filename.Length == 0) {
                sd.InitialDirectory = DataPath.GetProjectDir();
                sd.FileName = "";
                sd.DefaultExt = "csv";
            } else {
                if (!File.Exists(filename)) {
                    sd.InitialDirectory = DataPath.GetProjectDir();
                } else {
                    // An existing file opens the dialog in its own folder. Otherwise the dialog
                    // opens in the project folder.
                    sd.InitialDirectory = Directory.GetParent(filename).FullName;
                }
                // The name is trimmed before it is shown, so leading or trailing spaces from the
                // stored name do not reach the saved path.
                sd.FileName = filename.Trim();
            }
            if (sd.ShowDialog() == DialogResult.OK) {
                filename = sd.FileName;
                if (!File.Exists(filename)) {
                    FileStream fs = File.Create(filename);
                    fs.Close();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// CreateCandidates runs under RunWithWait. Its result and message come back through the
        /// captured locals.
        /// </summary>
        private void createButton_Click(object sender, EventArgs e) {
            // These initial values are replaced through the out parameters when the action runs.
            // msg stays empty if it never runs.
            List<LatLngHeightLabelPt> candidateList = new List<LatLngHeightLabelPt>();
            bool success = false;
            string msg = "";
            //CreateCandidates() takes a while to run - run with wait
            Action drawCandidates = () => success = CreateCandidates(out candidateList, out msg);
            String retTitle = "Creating candidates";
            taskOwner.RunWithWait(retTitle,drawCandidates, true, "Cancel", false);
            // On failure, including a cancelled snap, msg holds the reason and the dialog stays
            // open with snap unchanged.
            if (!success) {
                MessageBox.Show(msg);
                return;
            }
            // A Cancel result leaves the dialog open with nothing written.
            if (CustomMessageBox.Show("Create", msg, "Save", "Discard") == DialogResult.Cancel) {
                return;
            }

            // The save dialog starts from the previous candidates file. Cancelling it also leaves
            // the dialog open with snap unchanged.
            string candidatesFileName = snap.candidatesFile;
            if (RunSaveDialogWithDefault(ref candidatesFileName)) {
                List<string> lines = new List<string>(candidateList.Count);
                // One CSV line per point, in generation order, with no header line.
                foreach (LatLngHeightLabelPt pt in candidateList) {
                    lines.Add(pt.ToCSV());
                }
                File.WriteAllLines(candidatesFileName, lines.ToArray());

                // Settings go back into snap only after the file is written. Setting DialogResult
                // then closes the modal dialog with OK.
                snap.number_candidates = (int)num_candidates.Value;
                snap.max_snap_radius = (double)numSnapRad.Value;
                snap.boundaryFile = txt_boundingPoly.Text;
                snap.candidatesFile = candidatesFileName;
                snap.streetDir = txt_streetDir.Text;
                snap.use_snapping = ch_use_snapping.Checked;
                snap.use_unsnapped = ch_keep_unsnapped.Checked;
                snap.use_street_snap = ch_use_snap_to_street.Checked;
                snap.use_intersection_snap = ch_use_snap_to_intersection.Checked;
                snap.cull_by_meter_distance = cx_cull_far_from_meters.Checked;
                snap.CullDistanceKM = (double)numCullDistance.Value;
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Reached only through F1 on the Create button. It writes straight to snap.candidatesFile
        /// with no save dialog, and does nothing unless snapping is checked.
        /// </summary>
        private void CreatePointsFromList(List<LatLngHeightLabelPt> thePoints, double distMeters) {
            // first read boundary file
            ServiceBoundaryFile polyBounds = new ServiceBoundaryFile(txt_boundingPoly.Text);
            if (!polyBounds.IsValid()) {
                MessageBox.Show("service area bounding file is invalid");
                return;
            }

            if (ch_use_snapping.Checked) {
                bool use_unsnapped = ch_keep_unsnapped.Checked;
                bool use_street_snap = ch_use_snap_to_street.Checked;
                bool use_intersection_snap = ch_use_snap_to_intersection.Checked;
                string sdir = txt_streetDir.Text;
                double spacing = GetSpacing(); //in km

                // The radius is in km, as shown by the label beside numSnapRad.
                double maxSnapDist = (double)numSnapRad.Value;
                // A spacing below 0.001 km means SetLabel found no density.
                if (spacing < 0.001) {
                    MessageBox.Show("spacing must first be set");
                    return;
                }
                if (use_street_snap || use_intersection_snap) {
                    if (maxSnapDist < 0.001) {
                        MessageBox.Show("snap radius is too small to use");
                        return;
                    }
                }
                string msg;
                List<LatLngHeightLabelPt> outPts;
                // load street file
                outPts = Snappy.ReducePoleFile(distMeters, thePoints,
                            polyBounds, sdir, spacing, maxSnapDist,
                            use_unsnapped, use_street_snap,
                            use_intersection_snap, out msg);

                //cull
                if (cx_cull_far_from_meters.Checked) {
                    // The cull distance is written into snap here, before any save or OK.
                    snap.CullDistanceKM = (double)numCullDistance.Value;
                    int orig_count = outPts.Count;
                    int meterTargetsCount = meterTargets.Count;
                    // This route always uses the exhaustive cull, whatever useNew holds.
                    outPts = CullCandidatesFromMetersFiletoDistance(snap.CullDistanceKM, outPts, meterTargets);
                    int deleted = orig_count - outPts.Count;
                    if (deleted > 0) msg += "\nOf " + orig_count + " orignal points, " + deleted + "were culled.";
                }

                //Save
                List<string> lst = new List<string>();
                foreach (LatLngHeightLabelPt pxtpt in outPts) {
                    // Every output point takes the antenna height, whatever height the source list
                    // had.
                    pxtpt.height = snap.AntennaHeight;
                    lst.Add(pxtpt.ToCSV());
                }
                // This writes straight over whatever file snap.candidatesFile names, with no
                // confirmation.
                File.WriteAllLines(snap.candidatesFile, lst.ToArray());
                MessageBox.Show(msg + "\n wrote " + lst.Count + " lines to file: " + snap.candidatesFile);
            }
        }



        /// <summary>
        /// Returns false with a message for fewer than 1 candidate, an invalid boundary, or a
        /// failed snap. The grid path always succeeds once past those checks.
        /// </summary>
        private bool CreateCandidates(out List<LatLngHeightLabelPt> output, out string message) {
            output = new List<LatLngHeightLabelPt>();
            message = "";
            // The decimal control value is truncated to int. The control shows whole numbers, so
            // nothing is lost.
            int number_of_candidates_wanted = (int)num_candidates.Value;
            if (number_of_candidates_wanted < 1) {
                message = "Not enough candidates.";
                return false;
            }

            // Both branches need a valid polygon: the snapper limits points to it, and the grid
            // uses its bounds and PointIsIn.
            ServiceBoundaryFile polyBounds = new ServiceBoundaryFile(txt_boundingPoly.Text);
            if (!polyBounds.IsValid()) {
                message = "Service area bounding file is invalid.";
                return false;
            }

            // The snapping branch takes points from the street snapper, using the spacing from
            // SetLabel and the radius from numSnapRad.
            if (ch_use_snapping.Checked) {
                bool use_unsnapped = ch_keep_unsnapped.Checked;
                bool use_street_snap = ch_use_snap_to_street.Checked;
                bool use_intersection_snap = ch_use_snap_to_intersection.Checked;
                string sdir = txt_streetDir.Text;
                double spacing = GetSpacing(); //in km
                double maxSnapDist = (double)numSnapRad.Value;
                List<LatLongPt> outPts;
                bool success = Snappy.getSnappedStreetPoints(out outPts, polyBounds,
                            sdir, spacing, maxSnapDist,
                            use_unsnapped, use_street_snap,
                            use_intersection_snap, out message, taskOwner);
                // Any false result is reported as a cancellation, and the snapper's own message is
                // replaced.
                if (!success) {
                    message = "Operation cancelled.";
                    return false;
                }
                double snapHeight = snap.AntennaHeight;

                //convert to LatLngHeightLabelPt list
                List<LatLngHeightLabelPt> lst = new List<LatLngHeightLabelPt>();
                foreach (LatLongPt p in outPts) {
                    // Each snapped point gets the antenna height at conversion, before culling.
                    lst.Add(new LatLngHeightLabelPt(p, snapHeight));
                }

                //cull
                if (cx_cull_far_from_meters.Checked) {
                    // Like the grid branch, this records the cull distance in snap even if the
                    // result is later discarded.
                    snap.CullDistanceKM = (double)numCullDistance.Value;
                    int orig_count = lst.Count;
                    int meterTargetsCount = meterTargets.Count;

                    // useNew is static and false here, so the exhaustive search runs unless it is
                    // changed.
                    if(useNew) 
                        lst = CullCandidatesFromMetersFiletoDistanceNew(snap.CullDistanceKM, lst, meterTargets);
                    else
                        lst = CullCandidatesFromMetersFiletoDistance(snap.CullDistanceKM, lst, meterTargets);

                    int deleted = orig_count - lst.Count;
                    if (deleted > 0) message += "\nOf " + orig_count + " orignal points, " + deleted + " were culled.";
                }

                //output list
                output.Capacity = lst.Count;
                foreach (LatLngHeightLabelPt pxtpt in lst) {
                    pxtpt.height = snapHeight;
                    output.Add(pxtpt);
                }

                // The point count is put in front of any cull note the snapper or the cull added.
                message = "Created file has " + output.Count + " points \n" + message;
            } else {
                //use square grid points
                double height = snap.AntennaHeight;
                // The grid spans the latitude and longitude bounds of the polygon, and points
                // outside the polygon are then dropped.
                LatLngBounds bounds = polyBounds.SetupBounds();
                // Despite the name, this is the centre latitude of the bounds in radians, used
                // only for its cosine.
                double latInc = (Math.PI / 180.0) * 0.5 * (bounds.latMin + bounds.latMax); // center (radians)
                // Spacing in km converted to degrees of latitude. At 60° latitude, 0.5 km gives
                // 0.0044978° in latitude and 0.0089957° in longitude, because the longitude step
                // is divided by cos(60°) = 0.5.
                double distanceBetweenPoles = GetSpacing() / 111.1706;
                double lngInc = distanceBetweenPoles / Math.Cos(latInc);

                List<LatLngHeightLabelPt> lst = new List<LatLngHeightLabelPt>();
                // The grid starts at the south-west corner of the bounds, steps up to but not
                // including the maximum, and keeps only points inside the polygon.
                for (double Lat = bounds.latMin; Lat < bounds.latMax; Lat += distanceBetweenPoles) {
                    // Each loop runs ceil(span/step) times when the span is not an exact multiple
                    // of the step. A 0.02° latitude span with 0.0044978° steps gives 5 rows, at
                    // offsets 0 through 0.0179912°.
                    for (double Lon = bounds.lngMin; Lon < bounds.lngMax; Lon += lngInc) {
                        // Grid points carry an empty label. Only points inside the polygon are
                        // kept.
                        LatLngHeightLabelPt p = new LatLngHeightLabelPt(Lat, Lon, height, "");
                        if (polyBounds.PointIsIn(p)) {
                            lst.Add(p);
                        }
                    }
                }
                string outputMessqage= "";

                //cull
                if (cx_cull_far_from_meters.Checked) {
                    snap.CullDistanceKM = (double)numCullDistance.Value;
                    int orig_count = lst.Count;
                    int meterTargetsCount = meterTargets.Count;
                    // The grid branch always uses the exhaustive cull, with no useNew switch.
                    lst = CullCandidatesFromMetersFiletoDistance(snap.CullDistanceKM, lst, meterTargets);
                    int deleted = orig_count - lst.Count;
                    if (deleted > 0) outputMessqage += "Of " + orig_count + " orignal points, " + deleted + " were culled.";
                }
                //output list
                output = new List<LatLngHeightLabelPt>(lst.Count);
                foreach (LatLngHeightLabelPt pxtpt in lst) {
                    pxtpt.height = height;
                    output.Add(pxtpt);
                }

                // The count is taken after culling, so it matches the points returned.
                message = "Using square grid points, no snapping: file has " + lst.Count + " points.\n" + outputMessqage;
            }
            return true;
        }
        /// <summary>
        /// Squared planar distance in degrees, with longitude shortened by cosCenterLat. That field
        /// must be set by a cull routine before this is called. At cos = 0.5, a 0.01° longitude gap
        /// gives 0.005² = 2.5e-5.
        /// </summary>
        internal double degDist2Prox( LatLongPt p1, LatLongPt p2) {
            double dLat = p1.latitude - p2.latitude;
            double dLng = (p1.longitude - p2.longitude) * cosCenterLat;
            double latSqPlusLongSq = dLat * dLat + dLng * dLng;
            return latSqPlusLongSq;
        }

        /// <summary>
        /// Written by the cull routines, read by degDist2Prox.
        /// </summary>
        double cosCenterLat;

        static bool useNew = false;
        /// <summary>
        /// Keeps a candidate as soon as any target is within cull_km. The cost is candidates ×
        /// targets comparisons.
        /// </summary>
        private List<LatLngHeightLabelPt> CullCandidatesFromMetersFiletoDistance(
                    double cull_km,
                    List<LatLngHeightLabelPt> inPts,
                    List<LatLngHeightLabelPt> target_cpes) {
            double cullKm2 = cull_km * cull_km;
            // Degrees of latitude per km is taken as 1/111.1706, and the comparison uses squares
            // to avoid a square root. For 1 km the limit is (1/111.1706)² ≈ 8.09e-5 deg².
            double cullDistLatLng2 = cullKm2 / (111.1706 * 111.1706);
            const double deg2rad = Math.PI / 180.0;
            List<LatLngHeightLabelPt> outp = new List<LatLngHeightLabelPt>();

            //important to lower computation time.
            double sumLat = 0.0;
            // The mean latitude is taken over the targets, not the candidates, so the cosine fits
            // the area around the targets.
            foreach (LatLongPt pt in target_cpes) {
                sumLat += pt.latitude;
            }
            // One cosine taken at the mean target latitude scales every longitude difference. With
            // no targets the mean is NaN, every comparison fails and no candidate is kept.
            cosCenterLat = Math.Cos(deg2rad * sumLat / target_cpes.Count);

            // Progress restarts at 0 with its own text, on the same TaskOwner the caller is
            // already using.
            taskOwner.SetProgressAndText(0,"Culling candidates not near meters");
            int thecnt = 0; 
            int tent = inPts.Count;
            int tn; 
            foreach (LatLngHeightLabelPt inpt in inPts) {
                if (taskOwner.IsCancelled()) {
                    // On cancel, the whole input comes back uncut, not the part culled so far.
                    return inPts; // if cancel clicked, return list that has not been culled
                }
                // The percentage uses the count before the increment. An empty input never enters
                // the loop, so tent is never a divisor of zero.
                tn = (100 * thecnt) / tent;
                taskOwner.SetProgress(tn);
                thecnt++;
                // The loop stops at the first target in range, so each input point is added at
                // most once. Duplicates in inPts stay duplicates.
                foreach (LatLngHeightLabelPt target in target_cpes) {
                    double dist2 = degDist2Prox(inpt, target);
                    // The test uses <=, so a target at exactly cull_km keeps the candidate.
                    if (dist2 <= cullDistLatLng2) {
                        outp.Add(inpt);
                        break;
                    }
                }
            }
            return outp;
        }

        /// <summary>
        /// Same rule as the routine above, but the nearest target comes from a spatial hash, and
        /// cancellation is polled only every 100 candidates.
        /// </summary>
        private List<LatLngHeightLabelPt> CullCandidatesFromMetersFiletoDistanceNew(
            // target_cpes is usually a multipoint meter file, but if there is no file
            // the cpest are loaded to the list
            double cull_km,
            List<LatLngHeightLabelPt> inPts,
            List<LatLngHeightLabelPt> target_cpes
            ) {

            double cullKm2 = cull_km * cull_km;
            double cullDistLatLng2 = cullKm2 / (111.1706 * 111.1706);
            const double deg2rad = Math.PI / 180.0;
            List<LatLngHeightLabelPt> outp = new List<LatLngHeightLabelPt>();

            //important to lower computation time.
            double sumLat = 0.0;
            foreach (LatLongPt pt in target_cpes) {
                sumLat += pt.latitude;
            }
            cosCenterLat = Math.Cos(deg2rad * sumLat / target_cpes.Count);

            taskOwner.SetProgressAndText(0, "Culling candidates not near meters");
            // The hash holds the target points themselves, projected by identity.
            LatLngHash<LatLngHeightLabelPt> hash = new LatLngHash<LatLngHeightLabelPt>(p => p);
            hash.AddRange(target_cpes);

            hash.Form(11);
            int thecnt = 0;
            int tent = inPts.Count;
            int tn;
            foreach (LatLngHeightLabelPt inpt in inPts) {
                if ((thecnt % 100 == 0)&& taskOwner.IsCancelled()) {
                    return inPts; // if cancel clicked, return list that has not been culled
                }
                tn = (100 * thecnt) / tent;
                taskOwner.SetProgress(tn);
                thecnt++;
                // The candidate is kept when the point the hash returns is within range. This is
                // the same test as the exhaustive loop, made on one target.
                LatLngHeightLabelPt closestCPE = hash.GetClosestPoint(inpt);
                if (degDist2Prox(inpt, closestCPE) <= cullDistLatLng2) {
                    outp.Add(inpt);
                }
            }
            return outp;
        }

        #region INTERFACE BUTTONS

        private void but_browse_poly_Click(object sender, EventArgs e) {
            OpenFD(ref txt_boundingPoly);
        }

        /// <summary>
        /// With an empty box, the dialog opens in the project folder. Otherwise it preselects the
        /// typed name and leaves InitialDirectory as an earlier call set it.
        /// </summary>
        private void OpenFD(ref TextBox tb) {
            if (tb.Text.Trim().Length == 0) {
                openFileDialog1.InitialDirectory = DataPath.GetProjectDir();
                openFileDialog1.FileName = "";
            } else {
                openFileDialog1.FileName = tb.Text.Trim();
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                // Setting the text fires TextChanged, so choosing a polygon file recomputes the
                // spacing and the radius limit at once.
                tb.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// An existing file path starts the browser in its folder. The typed path itself is then
        /// selected whenever its parent folder exists.
        /// </summary>
        private void browseStreetDir_Click(object sender, EventArgs e) {
            string trimmed = txt_streetDir.Text.Trim();
            string projectDir = DataPath.GetProjectDir();
            if (File.Exists(trimmed)) {
                projectDir = Path.GetDirectoryName(trimmed);
            }
            folderBrowserDialog1.SelectedPath = projectDir;
            if (trimmed.Length != 0) {
                FileInfo fi = new FileInfo(trimmed);
                if (fi.Directory.Exists) {
                    folderBrowserDialog1.SelectedPath = trimmed;
                }
            }
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK) {
                txt_streetDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// The snap options are usable only while snapping is checked. Their values are kept when
        /// disabled.
        /// </summary>
        private void ch_use_snapping_CheckedChanged(object sender, EventArgs e) {
            SnapBox.Enabled = ch_use_snapping.Checked;
        }

        /// <summary>
        /// Opens the help contents at the topic key for this dialog.
        /// </summary>
        private void butHelp_Click(object sender, EventArgs e) {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("repeatersnapper");
        }

        /// <summary>
        /// These handlers write straight into snap, so the two cull values stay changed even if the
        /// user later discards.
        /// </summary>
        private void cx_cull_far_from_meters_CheckedChanged(object sender, EventArgs e) {
            if (LOADING) return;
            snap.cull_by_meter_distance = cx_cull_far_from_meters.Checked;
            numCullDistance.Enabled = cx_cull_far_from_meters.Checked;
            // The distance is written together with the on/off state, so snap keeps the distance
            // that goes with the current choice.
            snap.CullDistanceKM = (double)numCullDistance.Value;
        }

        private void numCullDistance_ValueChanged(object sender, EventArgs e) {
            if (LOADING) return;
            snap.CullDistanceKM = (double)numCullDistance.Value;
        }

        /// <summary>
        /// Each text change re-reads the BNA file, but only when the text names an existing file.
        /// </summary>
        private void txt_boundingPoly_TextChanged(object sender, EventArgs e) {
            SetLabel();
        }
        #endregion


        /// <summary>
        /// F1 here opens the pole-file route instead of help.
        /// </summary>
        private void butCreateCandidate_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F1) {
                PoleFileParser dlg = new PoleFileParser();
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // dlg.SnapDistance reaches ReducePoleFile as distMeters, and the spacing and
                    // radius still come from this form.
                    CreatePointsFromList(dlg.ListPts, dlg.SnapDistance);
                }
            }
        }

        private void labelCC_Click(object sender, EventArgs e) {

        }

        #region form overrides
        /// <summary>
        /// Releases the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) { //overriding Dispose() to dispose(!) components
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates and places every control, wires the event handlers, and sets
        /// the designer ranges, such as numSnapRad Maximum 20 and num_candidates Maximum 100000,
        /// that Load and SetLabel then work against.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.but_browse_poly = new System.Windows.Forms.Button();
            this.txt_boundingPoly = new System.Windows.Forms.TextBox();
            this.routerGroupbox = new System.Windows.Forms.GroupBox();
            this.gb_Culling = new System.Windows.Forms.GroupBox();
            this.cx_cull_far_from_meters = new System.Windows.Forms.CheckBox();
            this.numCullDistance = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ch_use_snapping = new System.Windows.Forms.CheckBox();
            this.SnapBox = new System.Windows.Forms.GroupBox();
            this.numSnapRad = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.ch_use_snap_to_intersection = new System.Windows.Forms.CheckBox();
            this.ch_use_snap_to_street = new System.Windows.Forms.CheckBox();
            this.ch_keep_unsnapped = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_streetDir = new System.Windows.Forms.TextBox();
            this.label_density = new System.Windows.Forms.Label();
            this.labelCC = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.num_candidates = new System.Windows.Forms.NumericUpDown();
            this.butCancel = new System.Windows.Forms.Button();
            this.createButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.butHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Button browseStreetDir = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label7 = new System.Windows.Forms.Label();
            this.labAntennaHeight = new System.Windows.Forms.Label();
            this.groupBox7.SuspendLayout();
            this.routerGroupbox.SuspendLayout();
            this.gb_Culling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCullDistance)).BeginInit();
            this.SnapBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSnapRad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_candidates)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox7.Controls.Add(this.label6);
            this.groupBox7.Controls.Add(this.but_browse_poly);
            this.groupBox7.Controls.Add(this.txt_boundingPoly);
            this.groupBox7.Location = new System.Drawing.Point(12, 12);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(430, 78);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Bounding polygon";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(111, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Bounding polygon file:";
            // 
            // but_browse_poly
            // 
            this.but_browse_poly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.but_browse_poly.Location = new System.Drawing.Point(332, 19);
            this.but_browse_poly.Name = "but_browse_poly";
            this.but_browse_poly.Size = new System.Drawing.Size(92, 23);
            this.but_browse_poly.TabIndex = 1;
            this.but_browse_poly.Text = "Browse ...";
            this.but_browse_poly.UseVisualStyleBackColor = true;
            this.but_browse_poly.Click += new System.EventHandler(this.but_browse_poly_Click);
            // 
            // txt_boundingPoly
            // 
            this.txt_boundingPoly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_boundingPoly.Location = new System.Drawing.Point(6, 48);
            this.txt_boundingPoly.Name = "txt_boundingPoly";
            this.txt_boundingPoly.Size = new System.Drawing.Size(418, 20);
            this.txt_boundingPoly.TabIndex = 0;
            this.txt_boundingPoly.TextChanged += new System.EventHandler(this.txt_boundingPoly_TextChanged);
            // 
            // routerGroupbox
            // 
            this.routerGroupbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.routerGroupbox.Controls.Add(this.labAntennaHeight);
            this.routerGroupbox.Controls.Add(this.label7);
            this.routerGroupbox.Controls.Add(this.gb_Culling);
            this.routerGroupbox.Controls.Add(this.ch_use_snapping);
            this.routerGroupbox.Controls.Add(this.SnapBox);
            this.routerGroupbox.Controls.Add(this.label_density);
            this.routerGroupbox.Controls.Add(this.labelCC);
            this.routerGroupbox.Controls.Add(this.label3);
            this.routerGroupbox.Controls.Add(this.num_candidates);
            this.routerGroupbox.Location = new System.Drawing.Point(12, 96);
            this.routerGroupbox.Name = "routerGroupbox";
            this.routerGroupbox.Size = new System.Drawing.Size(430, 323);
            this.routerGroupbox.TabIndex = 2;
            this.routerGroupbox.TabStop = false;
            this.routerGroupbox.Text = "Router candidate selection";
            this.routerGroupbox.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // gb_Culling
            // 
            this.gb_Culling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_Culling.Controls.Add(this.cx_cull_far_from_meters);
            this.gb_Culling.Controls.Add(this.numCullDistance);
            this.gb_Culling.Controls.Add(this.label4);
            this.gb_Culling.Controls.Add(this.label5);
            this.gb_Culling.Location = new System.Drawing.Point(6, 243);
            this.gb_Culling.Name = "gb_Culling";
            this.gb_Culling.Size = new System.Drawing.Size(415, 70);
            this.gb_Culling.TabIndex = 9;
            this.gb_Culling.TabStop = false;
            // 
            // cx_cull_far_from_meters
            // 
            this.cx_cull_far_from_meters.AutoSize = true;
            this.cx_cull_far_from_meters.Location = new System.Drawing.Point(6, 12);
            this.cx_cull_far_from_meters.Name = "cx_cull_far_from_meters";
            this.cx_cull_far_from_meters.Size = new System.Drawing.Size(239, 17);
            this.cx_cull_far_from_meters.TabIndex = 0;
            this.cx_cull_far_from_meters.Text = "Only keep candidates near small cells/meters";
            this.cx_cull_far_from_meters.UseVisualStyleBackColor = true;
            this.cx_cull_far_from_meters.CheckedChanged += new System.EventHandler(this.cx_cull_far_from_meters_CheckedChanged);
            // 
            // numCullDistance
            // 
            this.numCullDistance.DecimalPlaces = 3;
            this.numCullDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCullDistance.InterceptArrowKeys = false;
            this.numCullDistance.Location = new System.Drawing.Point(215, 40);
            this.numCullDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numCullDistance.Name = "numCullDistance";
            this.numCullDistance.Size = new System.Drawing.Size(74, 20);
            this.numCullDistance.TabIndex = 2;
            this.numCullDistance.Value = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numCullDistance.ValueChanged += new System.EventHandler(this.numCullDistance_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(295, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "km";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(128, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Culling distance:";
            // 
            // ch_use_snapping
            // 
            this.ch_use_snapping.AutoSize = true;
            this.ch_use_snapping.Location = new System.Drawing.Point(9, 68);
            this.ch_use_snapping.Name = "ch_use_snapping";
            this.ch_use_snapping.Size = new System.Drawing.Size(200, 17);
            this.ch_use_snapping.TabIndex = 7;
            this.ch_use_snapping.Text = "Use snap to streets and intersections";
            this.ch_use_snapping.UseVisualStyleBackColor = true;
            this.ch_use_snapping.CheckedChanged += new System.EventHandler(this.ch_use_snapping_CheckedChanged);
            // 
            // SnapBox
            // 
            this.SnapBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SnapBox.Controls.Add(this.numSnapRad);
            this.SnapBox.Controls.Add(this.label2);
            this.SnapBox.Controls.Add(this.ch_use_snap_to_intersection);
            this.SnapBox.Controls.Add(this.ch_use_snap_to_street);
            this.SnapBox.Controls.Add(this.ch_keep_unsnapped);
            this.SnapBox.Controls.Add(this.label9);
            this.SnapBox.Controls.Add(this.label1);
            this.SnapBox.Controls.Add(this.txt_streetDir);
            this.SnapBox.Controls.Add(browseStreetDir);
            this.SnapBox.Location = new System.Drawing.Point(6, 91);
            this.SnapBox.Name = "SnapBox";
            this.SnapBox.Size = new System.Drawing.Size(415, 146);
            this.SnapBox.TabIndex = 8;
            this.SnapBox.TabStop = false;
            this.SnapBox.Text = "Snap to intersections and streets";
            // 
            // numSnapRad
            // 
            this.numSnapRad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numSnapRad.DecimalPlaces = 3;
            this.numSnapRad.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numSnapRad.InterceptArrowKeys = false;
            this.numSnapRad.Location = new System.Drawing.Point(299, 119);
            this.numSnapRad.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numSnapRad.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numSnapRad.Name = "numSnapRad";
            this.numSnapRad.Size = new System.Drawing.Size(74, 20);
            this.numSnapRad.TabIndex = 7;
            this.numSnapRad.Value = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(379, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "km";
            // 
            // ch_use_snap_to_intersection
            // 
            this.ch_use_snap_to_intersection.AutoSize = true;
            this.ch_use_snap_to_intersection.Location = new System.Drawing.Point(6, 120);
            this.ch_use_snap_to_intersection.Name = "ch_use_snap_to_intersection";
            this.ch_use_snap_to_intersection.Size = new System.Drawing.Size(140, 17);
            this.ch_use_snap_to_intersection.TabIndex = 5;
            this.ch_use_snap_to_intersection.Text = "Use snap to intersection";
            this.ch_use_snap_to_intersection.UseVisualStyleBackColor = true;
            // 
            // ch_use_snap_to_street
            // 
            this.ch_use_snap_to_street.AutoSize = true;
            this.ch_use_snap_to_street.Location = new System.Drawing.Point(6, 97);
            this.ch_use_snap_to_street.Name = "ch_use_snap_to_street";
            this.ch_use_snap_to_street.Size = new System.Drawing.Size(117, 17);
            this.ch_use_snap_to_street.TabIndex = 4;
            this.ch_use_snap_to_street.Text = "Use snap to streets";
            this.ch_use_snap_to_street.UseVisualStyleBackColor = true;
            // 
            // ch_keep_unsnapped
            // 
            this.ch_keep_unsnapped.AutoSize = true;
            this.ch_keep_unsnapped.Location = new System.Drawing.Point(6, 74);
            this.ch_keep_unsnapped.Name = "ch_keep_unsnapped";
            this.ch_keep_unsnapped.Size = new System.Drawing.Size(138, 17);
            this.ch_keep_unsnapped.TabIndex = 3;
            this.ch_keep_unsnapped.Text = "Keep unsnapped points";
            this.ch_keep_unsnapped.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(218, 122);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Snap to radius:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Streets directory:";
            // 
            // txt_streetDir
            // 
            this.txt_streetDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_streetDir.Location = new System.Drawing.Point(6, 48);
            this.txt_streetDir.Name = "txt_streetDir";
            this.txt_streetDir.Size = new System.Drawing.Size(403, 20);
            this.txt_streetDir.TabIndex = 2;
            // 
            // label_density
            // 
            this.label_density.AutoSize = true;
            this.label_density.Location = new System.Drawing.Point(246, 42);
            this.label_density.Name = "label_density";
            this.label_density.Size = new System.Drawing.Size(43, 13);
            this.label_density.TabIndex = 2;
            this.label_density.Text = "density ";
            // 
            // labelCC
            // 
            this.labelCC.AutoSize = true;
            this.labelCC.Location = new System.Drawing.Point(6, 42);
            this.labelCC.Name = "labelCC";
            this.labelCC.Size = new System.Drawing.Size(144, 13);
            this.labelCC.TabIndex = 0;
            this.labelCC.Text = "Number of router candidates:";
            this.labelCC.Click += new System.EventHandler(this.labelCC_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 3;
            // 
            // num_candidates
            // 
            this.num_candidates.Location = new System.Drawing.Point(156, 40);
            this.num_candidates.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.num_candidates.Name = "num_candidates";
            this.num_candidates.Size = new System.Drawing.Size(84, 20);
            this.num_candidates.TabIndex = 1;
            this.num_candidates.ValueChanged += new System.EventHandler(this.num_candidates_ValueChanged);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(286, 425);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // createButton
            // 
            this.createButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.createButton.Location = new System.Drawing.Point(205, 425);
            this.createButton.Name = "createButton";
            this.createButton.Size = new System.Drawing.Size(75, 23);
            this.createButton.TabIndex = 5;
            this.createButton.Text = "Create";
            this.createButton.UseVisualStyleBackColor = true;
            this.createButton.Click += new System.EventHandler(this.createButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(367, 425);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 3;
            this.butHelp.Text = "Help";
            this.butHelp.UseVisualStyleBackColor = true;
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // browseStreetDir
            // 
            browseStreetDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            browseStreetDir.Location = new System.Drawing.Point(323, 19);
            browseStreetDir.Name = "browseStreetDir";
            browseStreetDir.Size = new System.Drawing.Size(86, 23);
            browseStreetDir.TabIndex = 1;
            browseStreetDir.Text = " Browse ...";
            browseStreetDir.UseVisualStyleBackColor = true;
            browseStreetDir.Click += new System.EventHandler(this.browseStreetDir_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Antenna height:";
            // 
            // labAntennaHeight
            // 
            this.labAntennaHeight.AutoSize = true;
            this.labAntennaHeight.Location = new System.Drawing.Point(94, 21);
            this.labAntennaHeight.Name = "labAntennaHeight";
            this.labAntennaHeight.Size = new System.Drawing.Size(119, 13);
            this.labAntennaHeight.TabIndex = 11;
            this.labAntennaHeight.Text = "(default antenna height)";
            // 
            // RepeaterSnap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(454, 460);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.createButton);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.routerGroupbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RepeaterSnap";
            this.Text = "Create Candidate Router Locations";
            this.Load += new System.EventHandler(this.RepeaterSnap_Load);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.routerGroupbox.ResumeLayout(false);
            this.routerGroupbox.PerformLayout();
            this.gb_Culling.ResumeLayout(false);
            this.gb_Culling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCullDistance)).EndInit();
            this.SnapBox.ResumeLayout(false);
            this.SnapBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSnapRad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_candidates)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Label label7;
        /// <summary>
        /// Shows snap.AntennaHeight as text only. The height cannot be edited here, yet every
        /// candidate written is given it.
        /// </summary>
        private Label labAntennaHeight;
        private Label label6;
    }
}
