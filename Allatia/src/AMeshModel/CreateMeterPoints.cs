/*
 * Generates device locations inside a geographic boundary and stores them as the model's raw
 * points, driven from a Windows Forms dialog. GetSAB supplies the boundary, either a polygon file
 * or a rectangle built from the study grid in the constructor. RunPointCreation then picks a
 * source from cpp.generationSourceType: random or gridded points inside the boundary, points
 * spaced along BNA street polylines with a Gaussian sideways setback, points in, on a grid within,
 * or around building polygons, or tower/pole records. Every generator drops points outside the
 * boundary before the list goes to model.InitializeRawPoints. The form keeps cpp in step with its
 * controls and backs up the raw points file once per showing so Cancel can restore it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core;
using ALLATIA.Core.Meters;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using ALLATIA.Util.Help;
using ALLATIA.WinUtil;
using allatia.mcs;

namespace AMeshModel
{
    /// <summary>
    /// This class provides the UI that generates points from geo files.
    /// </summary>
    public class CreateMeterPoints : Form
    {
        #region Class Variables

        /// <summary>
        /// This exception is thrown when the geographic polygon is missing.
        /// </summary>
        public class EmptyStructureException : Exception
        {
            /// <summary>
            /// The ID of the building.
            /// </summary>
            public int ID;

            /// <summary>
            /// Stores the building ID so Message can name the structure; the Structure overload of
            /// GetPointInside throws this when a structure has no vertices.
            /// </summary>
            public EmptyStructureException(int ID)
            {
                this.ID = ID;
            }

            /// <summary>
            /// This method formats the exception for faster creation in the code.
            /// </summary>
            public override string Message
            {
                // Built from ID on every read, so the text reflects the field's current value.
                get { return "Structure with BuildingID '" + ID + "' is empty."; }
            }
        }

        /// <summary>
        /// Path returned by MoveFileToBakup for this showing of the form; empty means no backup
        /// yet, which is how RunPointCreation and butAddPoints_Click back up only once. On failure
        /// it holds one of MoveFileToBakup's status strings instead of a path, and
        /// cancel_but_Click's File.Exists check then finds no file to restore.
        /// </summary>
        private string theBakupFileName = "";

        /// <summary>
        /// Set when the last RunPointCreation wrote a new raw points file.
        /// </summary>
        private bool pointsCreated = false;

        /// <summary>
        /// State of getMarsagliaPolarMethodGaussian: each pass of the polar method yields two
        /// normal values and the second is parked here for the next call. Being static, it is
        /// shared by every instance and caller, so a draw depends on all earlier calls, not only on
        /// the Random passed in.
        /// </summary>
        private static bool isSpareReady = false;
        private static double spareDouble;



        /// <summary>
        /// The model parameters.
        /// </summary>
        public ModelParameters model;

        /// <summary>
        /// ControlsToInfo writes the control values into this object and the generators read it
        /// back, so it must be refreshed from the form before any run reads it.
        /// </summary>
        public CreatePointsParameters cpp;


        /// <summary>
        /// The study grid.
        /// </summary>
        LatLngBounds studyGridBounds;

        /// <summary>
        /// Tower/pole file read by CreatePointsFileFromTowerPolesDatabase; it may be null or empty,
        /// which the load handler reports as not set up and RunPointCreation refuses before
        /// reading.
        /// </summary>
        string towers_poles_database_path;

        /// <summary>
        /// Shared generator for street and building placement; RunPointCreation replaces it with a
        /// new seed-1 generator on each run so the sequence restarts.
        /// </summary>
        Random random = new Random(1);


        #endregion

        /// <summary>
        /// This is the base constructor.
        /// </summary>
        /// <param name="cpp">The create points parameters.</param>
        /// <param name="mp">The model parameters.</param>
        /// <param name="studyGridInfo">Info derived from the Signal Pro study grid.</param>
        public CreateMeterPoints(CreatePointsParameters cpp, ModelParameters mp, StudyGridInfo studyGridInfo, string towers_poles_database_path)
        {
            // Controls must exist before anything below or the load handler touches them.
            InitializeComponent();
            this.towers_poles_database_path = towers_poles_database_path;
            model = mp;
            // Computed once here; GetSAB's study-grid case and the latitude used for street
            // spacing both read it later.
            studyGridBounds = BoundsFromStudyGrid(studyGridInfo);
            this.cpp = cpp;
        }

        /// <summary>
        /// Opens the file dialog in the folder of the current polygon path, or in the project
        /// directory when the box is empty.
        /// </summary>
        private void BrowsePolyBut_Click(object sender, EventArgs e)
        {
            openFileDialog1.DefaultExt = "";
            openFileDialog1.Filter = "";
            openFileDialog1.FileName = Path.GetFileName(polygon.Text);
            if (polygon.Text.Length > 0)
            {
                openFileDialog1.InitialDirectory = Directory.GetParent(polygon.Text).FullName;
            }
            else
            {
                openFileDialog1.InitialDirectory = DataPath.GetProjectDir(); ;
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                polygon.Text = openFileDialog1.FileName;
            }
            // Runs whether or not the dialog was accepted, so cpp picks up any text typed into the
            // box as well.
            ControlsToInfo();
        }

        /// <summary>
        /// Replaces the &lt;DeviceType&gt; placeholder in the designer texts, fills the source
        /// combo, pushes cpp into the controls and then calls three CheckedChanged handlers
        /// directly so enabled states match the loaded values.
        /// </summary>
        private void CreateMeterPoints_Load(object sender, EventArgs e)
        {
            this.Text = this.Text.Replace("<DeviceType>", DeviceDescription);
            but_CreatePoints.Text = but_CreatePoints.Text.Replace("<DeviceType>", DeviceDescription.ToLower());
            label_Number.Text = label_Number.Text.Replace("<DeviceType>", DeviceDescription.ToLower());
            cx_StreetsOutsideBuildingOnly.Text = cx_StreetsOutsideBuildingOnly.Text.Replace("<DeviceType>", DeviceDescription.ToLower());
            but_Filter.Text = but_Filter.Text.Replace("<DeviceType>", DeviceDescription.ToLower());
            lab_GenerateUsing.Text = lab_GenerateUsing.Text.Replace("<DeviceType>", DeviceDescription.ToLower());
            label_Database.Text = label_Database.Text.Replace("<DeviceType>", DeviceDescription.ToLower());
            gb_Boundary.Text = gb_Boundary.Text.Replace("<DeviceType>", DeviceDescription.ToLower());
            if (!string.IsNullOrEmpty(towers_poles_database_path))
            {
                pathLabel_Database.Text = towers_poles_database_path;
            }
            else
            {
                // This text is shown only; the Database generator checks the path itself before
                // use.
                pathLabel_Database.Text = "(Tower/Poles database has not been set up.)";
            }
            // Each showing of the form starts without a backup, so the first create or append of
            // this showing makes a fresh one.
            theBakupFileName = "";
            // Must precede InfoToControls, which sets cb_GenerationSource.SelectedIndex; a
            // ComboBox throws if the index is beyond its items.
            setupTabComboBox();
            InfoToControls();
            rb_useStudyGrid_CheckedChanged(sender, e);
            cx_BuildingOutsideOnly_CheckedChanged(sender, e);
            rb_BoundaryUniform_CheckedChanged(sender, e);
        }

        /// <summary>
        /// This method copies the create points parameters to the controls.
        /// </summary>
        private void InfoToControls()
        {
            polygon.Text = cpp.PolygonFilepath;
            rb_UseSAB.Checked = cpp.useSAB;
            rb_useStudyGrid.Checked = !cpp.useSAB;
            // NumericUpDown.Value throws when assigned a value outside the control's
            // Minimum/Maximum, so cpp values must lie in the designer ranges, for example 3 to
            // 10000 for num_BoundarySpacing and 1 upward for num_BuildingSpacing.
            num_Meters.Value = (decimal)cpp.numberPts;
            // The combo index is the enum value, so the GenerationSourceType numbering must follow
            // the tab page order Boundary, Streets, Database, Buildings.
            cb_GenerationSource.SelectedIndex = (int)cpp.generationSourceType;
            num_BoundarySpacing.Value = (decimal)cpp.boundarySpacing;
            // If boundaryType is neither value, both radio buttons end unchecked.
            rb_BoundaryUniform.Checked = cpp.boundaryType == BoundaryType.Uniform;
            rb_BoundaryRandom.Checked = cpp.boundaryType == BoundaryType.Random;
            textBNADIR.Text = cpp.BNAStreetsDirectory;
            num_StreetSetbackStdDev.Value = (decimal)cpp.streetsSetbackStdDev;
            num_StreetSetbackMean.Value = (decimal)cpp.streetsSetbackMean;
            num_StreetBuildingSetbackFilterMean.Value = (decimal)cpp.streetsBuildingSetbackMean;
            cx_StreetsOutsideBuildingOnly.Checked = cpp.streetsOutsideBuildingsOnly;
            num_BuildingSpacing.Value = (decimal)cpp.buildingsSpacing;
            num_BuildingsSetbackMean.Value = (decimal)cpp.buildingsSetbackMean;
            num_BuildingsSetbackStdDev.Value = (decimal)cpp.buildingsSetbackStdDev;
            rb_BuildingsUniform.Checked = cpp.buildingType == BuildingType.Uniform;
            rb_BuildingsInside.Checked = cpp.buildingType == BuildingType.Inside;
            rb_BuildingsOutside.Checked = cpp.buildingType == BuildingType.Outside;
        }

        /// <summary>
        /// This method copies the values of the controls to the create points parameters.
        /// </summary>
        private void ControlsToInfo()
        {
            // Called before every action that reads cpp, so cpp mirrors the form at that moment.
            cpp.PolygonFilepath = polygon.Text;
            cpp.useSAB = rb_UseSAB.Checked;
            cpp.numberPts = (int)num_Meters.Value;
            cpp.generationSourceType = (GenerationSourceType)cb_GenerationSource.SelectedIndex;
            cpp.boundarySpacing = (double)num_BoundarySpacing.Value;
            // When neither radio is checked, boundaryType keeps whatever value it already had.
            if (rb_BoundaryUniform.Checked)
            {
                cpp.boundaryType = BoundaryType.Uniform;
            }
            if (rb_BoundaryRandom.Checked)
            {
                cpp.boundaryType = BoundaryType.Random;
            }
            cpp.BNAStreetsDirectory = textBNADIR.Text;
            cpp.streetsSetbackStdDev = (double)num_StreetSetbackStdDev.Value;
            // These two means are cast to int; the designer gives their controls no decimal
            // places, so nothing is lost from normal entry.
            cpp.streetsSetbackMean = (int)num_StreetSetbackMean.Value;
            cpp.streetsBuildingSetbackMean = (int)num_StreetBuildingSetbackFilterMean.Value;
            cpp.streetsOutsideBuildingsOnly = cx_StreetsOutsideBuildingOnly.Checked;
            cpp.buildingsSetbackMean = (double)num_BuildingsSetbackMean.Value;
            cpp.buildingsSetbackStdDev = (double)num_BuildingsSetbackStdDev.Value;
            cpp.buildingsSpacing = (double)num_BuildingSpacing.Value;
            // Checked in order; with no radio checked, buildingType is left unchanged.
            if (rb_BuildingsUniform.Checked)
            {
                cpp.buildingType = BuildingType.Uniform;
            }
            if (rb_BuildingsInside.Checked)
            {
                cpp.buildingType = BuildingType.Inside;
            }
            if (rb_BuildingsOutside.Checked)
            {
                cpp.buildingType = BuildingType.Outside;
            }
        }

        /// <summary>
        /// This method fills the generation source combo box with the names of the tab pages.
        /// </summary>
        private void setupTabComboBox()
        {
            // One item per tab page in tab order, so SelectedIndex doubles as the tab index and as
            // the GenerationSourceType value.
            cb_GenerationSource.Items.Clear();
            foreach (TabPage page in tablessTabControl.TabPages)
            {
                cb_GenerationSource.Items.Add(page.Text);
            }
        }


        #region Helpers
        /// <summary>
        /// Gets the descriptive type used device being used to auto-route
        /// </summary>
        internal string DeviceDescription { get { return "Small Cell/Meter"; } }


        #endregion

        /// <summary>
        /// Only syncs cpp; the button's designer DialogResult.OK closes the form.
        /// </summary>
        private void OK_BUT_Click(object sender, EventArgs e)
        {
            ControlsToInfo();
        }

        /// <summary>
        /// Reports how many raw points carry each meter type ID from the meter types file, plus the
        /// total.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<PtResult> pts = new List<PtResult>(0);
            model.getRawPtsFromFileAsPtResults(out pts);



            // Reloads the meter types into the model; CreateMeters later draws type IDs from
            // model.meterTypes.
            model.meterTypes = MeterTypeList.GetMeterTypesFromFile(model);

            List<int> uniqueTypes = new List<int>();
            foreach (MeterType castmt in model.meterTypes.Types)
            {
                uniqueTypes.Add(castmt.meterTypeID);
            }

            int[] uniqueCounts = new int[uniqueTypes.Count];
            foreach (PtResult cpe in pts)
            {
                // Every point's meterTypeID must appear in the type list; otherwise IndexOf gives
                // -1 and the array access throws IndexOutOfRangeException.
                int index = uniqueTypes.IndexOf(cpe.meterTypeID);
                uniqueCounts[index]++;
            }
            // Example: points with types 1, 1, 2 and types [1, 2] give "Total MeterCount: 3", then
            // counts 2 and 1.
            string total = "Total MeterCount: " + pts.Count.ToString() + "\n";
            for (int k = 0; k < uniqueTypes.Count; k++)
            {
                total += "meterType " + uniqueTypes[k].ToString() + " has count " + uniqueCounts[k].ToString() + "\n";
            }
            MessageBox.Show(total);
        }

        #region Methods

        /// <summary>
        /// Collects the street polylines that touch the boundary under a cancellable wait dialog
        /// and offers to save them together as one BNA file.
        /// </summary>
        private void butSaveBnaFile_Click(object sender, EventArgs e)
        {

            ServiceBoundaryFile sab = null;
            bool useStudyGrid = rb_useStudyGrid.Checked;
            if (!GetSAB(out sab))
            {
                MessageBox.Show("Boundary file could not be found.");
            }

            List<LatLongPts> bna = new List<LatLongPts>();
            // Wrapped in a lambda so TaskOwner can run it with its wait dialog; bna is assigned
            // through the closure and holds the result only after RunWithWait returns.
            Action act = () => { create_BnaStuff(useStudyGrid, sab, out bna); };
            TaskOwner ownTask = new TaskOwner();
            string title = "Creating bounded BNA file from BNA streets directory";
            // The return value is read as a cancel flag: the save dialog appears only when it is
            // false.
            bool userCancel = ownTask.RunWithWait(title, act, true, "Cancel", false);

            if (!userCancel)
            {
                string curdir = DataPath.GetProjectDir();
                saveFileDialog1.InitialDirectory = curdir;
                saveFileDialog1.FileName = "";
                saveFileDialog1.Filter = "BNA File (*.bna)|*.bna";
                saveFileDialog1.AddExtension = true;
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                Bna.WriteBna(saveFileDialog1.FileName, bna);
            }
        }

        /// <summary>
        /// Rejection sampling: candidates are drawn around the bounds' centre, scaled by half of
        /// LatHi and LngWide, and kept only when PointIsIn accepts them, until cpp.numberPts are
        /// found. A fresh Random from initSeed makes the set repeat for the same seed (99 from the
        /// create button, 929 from append). The loop has no attempt limit; with numberPts 0 it
        /// returns an empty list at once.
        /// </summary>
        internal List<LatLongPt> CreateRandomlyInServiceArea(ServiceBoundaryFile sabf, int initSeed)
        {
            Random sr = new Random(initSeed);
            LatLngBounds bounds = sabf.theBounds;
            double centerLat = bounds.getAverageLatitude();
            double centerLng = bounds.getAverageLongitude();
            double halfHeight = bounds.LatHi() / 2.0;
            double halfWidth = bounds.LngWide() / 2.0;

            List<LatLongPt> results = new List<LatLongPt>(cpp.numberPts);
            int j = 0;
            while (j < cpp.numberPts)
            {
                double lat = centerLat + ModelParameters.getRand(sr) * halfHeight;
                double lon = centerLng + ModelParameters.getRand(sr) * halfWidth;
                LatLongPt pt = new LatLongPt(lat, lon);
                if (sabf.PointIsIn(pt))
                {
                    results.Add(pt);
                    j++;
                }
            }
            return results;
        }

        /// <summary>
        /// Lays a grid with spacingInMeters steps over the boundary's bounding box, centred so the
        /// leftover margin is split equally on both sides, and keeps the nodes inside the boundary.
        /// </summary>
        internal List<LatLongPt> CreateUniformlyInServiceArea(ServiceBoundaryFile sabf, double spacingInMeters)
        {
            // A zero or negative spacing would stop the loops from advancing, so it yields an
            // empty list instead.
            if (spacingInMeters <= 0)
            {
                return new List<LatLongPt>();
            }
            LatLngBounds bounds = sabf.theBounds;
            double sinLat = (Math.PI / 180) * bounds.getAverageLatitude();
            double oneKM_Lat = (spacingInMeters * 0.001) / BnaLength.KM_PER_DEGREE;
            // The longitude step is divided by the cosine of the average latitude so the east-west
            // spacing in metres matches the north-south spacing.
            double oneKM_Lng = (spacingInMeters * 0.001) /
            (BnaLength.KM_PER_DEGREE * Math.Cos(sinLat));
            // Example: a LatHi of 0.0105 and a step of 0.001 give numY 10, shortCenterHeight 0.010
            // and a margin of 0.00025, so the first row is at latMin + 0.00025.
            int numY = (int)(bounds.LatHi() / oneKM_Lat);
            int numX = (int)(bounds.LngWide() / oneKM_Lng);
            double shortCenterHeight = numY * oneKM_Lat;
            double shortCenterWidth = numX * oneKM_Lng;
            double unCenteredBorderMarginLat = (bounds.LatHi() - shortCenterHeight) / 2.0;
            double unCenteredBorderMarginLng = (bounds.LngWide() - shortCenterWidth) / 2.0;
            double startLat = bounds.latMin + unCenteredBorderMarginLat;
            double startLng = bounds.lngMin + unCenteredBorderMarginLng;
            int minGridWidth = numX + 1;
            // Only presizes the list; the loops below are bounded by latMax and lngMax, not by
            // these counts.
            int maxNumCells = (numY + 1) * minGridWidth;
            List<LatLongPt> centeredResults = new List<LatLongPt>(maxNumCells);
            // Floating-point stepping can give one row or column more or fewer than numY + 1 or
            // numX + 1.
            for (double lat = startLat; lat < bounds.latMax; lat += oneKM_Lat)
            {
                for (double lng = startLng; lng < bounds.lngMax; lng += oneKM_Lng)
                {
                    LatLongPt newPt = new LatLongPt(lat, lng);
                    if (sabf.PointIsIn(newPt))
                    {
                        centeredResults.Add(newPt);
                    }
                }
            }
            return centeredResults;
        }


        /// <summary>
        /// Reads every *.bna file in the directory box and keeps each polyline that has at least
        /// one vertex inside sab. A polyline is added once, at its first inside vertex, and is kept
        /// whole even where it runs outside the boundary.
        /// </summary>
        private void create_BnaStuff(bool useStudyGrid, ServiceBoundaryFile sab, out List<LatLongPts> bna)
        {
            bna = new List<LatLongPts>();

            // Syncs cpp here because the BNA save button reaches this method without an earlier
            // ControlsToInfo.
            ControlsToInfo();
            string bnaDir = textBNADIR.Text;
            if (!Directory.Exists(bnaDir))
            {
                MessageBox.Show("The BNA directory: " + bnaDir.ToString() + " does not exist.");
                // A missing directory leaves bna empty, so the street generators place no points.
                return;
            }
            string[] allFiles = Directory.GetFiles(bnaDir, "*.bna");
            List<LatLongPts> frags = new List<LatLongPts>();


            foreach (string file in allFiles)
            {
                string whyBad;
                bool goodRead = Bna.ReadItemsFromBna(file, out frags, out whyBad);
                // A failed read shows its reason, and the loop below still iterates whatever frags
                // holds for that file.
                if (!goodRead)
                {
                    MessageBox.Show(whyBad);
                }

                foreach (LatLongPts l in frags)
                {
                    foreach (LatLongPt pt in l)
                    {
                        if (sab.PointIsIn(pt))
                        {
                            bna.Add(l);
                            // The break stops after the first inside vertex so the same polyline
                            // is not added twice.
                            break;
                        }
                    }
                }
            }

        }
        #endregion

        private void CreatePointsUsingGIS(bool useStudyGrid, ServiceBoundaryFile sab)
        {
        }



        /// <summary>
        /// This method creates a random value centered around 'mean' whose standard deviation is 'stdDev'..
        /// </summary>
        /// <param name="ra">The random number generator.</param>
        /// <param name="mean">The mean.</param>
        /// <param name="stdDev">The standard deviation.</param>
        /// <returns>Returns a random value based on the described distribution.</returns>
        /// <remarks>This method is based on a description from Wikipedia (http://en.wikipedia.org/wiki/Box-Muller_transform).  Variables were split to fit a class structure.</remarks>
        static internal double getMarsagliaPolarMethodGaussian(Random ra, double mean, double stdDev)
        {
            // A spare left by the previous call is returned first, scaled by this call's mean and
            // stdDev, so consecutive callers can share one pair.
            if (isSpareReady)
            {
                isSpareReady = false;
                return (mean + stdDev * spareDouble);
            }
            double u1, u2, sqr;
            // Draws u1 and u2 uniformly in [-1, 1) until the point lies strictly inside the unit
            // circle and is not the origin, where Log(0) would be infinite.
            do
            {
                u1 = ra.NextDouble() * 2 - 1;
                u2 = ra.NextDouble() * 2 - 1;
                sqr = u1 * u1 + u2 * u2;
            }
            while (sqr >= 1 || sqr == 0);
            // Example: u1 0.3 and u2 0.4 give sqr 0.25 and modifier sqrt(-2 ln 0.25 / 0.25) ≈
            // 3.33, so the call returns mean + stdDev × 1.0 and keeps ≈ 1.33 as the spare.
            double modifier = Math.Sqrt((-2 * Math.Log(sqr)) / sqr);
            spareDouble = u2 * modifier;
            isSpareReady = true;
            return (mean + stdDev * u1 * modifier);
        }

        /// <summary>
        /// Draws a Gaussian offset with mean meanKM and a standard deviation given in metres,
        /// converted to km by the 0.001 factor. The sign is then flipped with even odds, so points
        /// fall on either side of the street line. Example: meanKM 0.03 and stddevM 1 give about
        /// +0.03 or -0.03.
        /// </summary>
        internal static double getKMStreetSetBack(double meanKM, double stddevM,
            Random r)
        {
            double stdKM = stddevM * .001;
            double dist = getMarsagliaPolarMethodGaussian(r, meanKM, stdKM);
            bool flip = (r.NextDouble() > 0.5);
            if (flip)
            {
                return dist;
            }
            return -dist;
        }


        /// <summary>
        /// Builds an offset of length dist_meterkm perpendicular to the segment p1-p2. The
        /// longitude difference is scaled by cosLat so both components are comparable, the vector
        /// is normalised, and the returned point carries the negated scaled longitude difference as
        /// its latitude and the latitude difference times invCosLat as its longitude, a quarter
        /// turn of the segment direction. Identical p1 and p2 would divide by zero; the segment
        /// processors return before calling it for zero-length segments.
        /// </summary>
        internal static LatLongPt getPointDisplacement(double dist_meterkm, LatLongPt p1, LatLongPt p2,
            double cosLat, double invCosLat)
        {
            double diff_latKM = p1.latitude - p2.latitude;
            double diff_lngKM = (p1.longitude - p2.longitude) * cosLat;
            double norm = 1.0 / Math.Sqrt(diff_latKM * diff_latKM + diff_lngKM * diff_lngKM);
            double newLat = 0.008994423457456376 * dist_meterkm * invCosLat * diff_latKM * norm;
            double newLong = -0.008994423457456376 * dist_meterkm * diff_lngKM * norm;
            return new LatLongPt(newLong, newLat);
        }

        /// <summary>
        /// Walks one polyline segment, placing points every km_meter_par km and carrying unused
        /// length to the next segment through dist. If segment plus carry is shorter than one
        /// spacing, nothing is placed and their sum becomes the new carry. Otherwise num + 1 points
        /// are placed with a random perpendicular offset. Example: par 0.1, dist 0.03, segment 0.25
        /// give front_length 0.07, num 2, p1 weights 0.22, 0.53 and 0.84, and a carry of max(0,
        /// 0.28 − 0.3) = 0.
        /// </summary>
        internal static double ProcessSegStandard(Random rand, BnaLength bl, List<LatLongPt> results,
            LatLongPt p1, LatLongPt p2, double dist,
            double km_meter_par, double km_meter_prp, double dev_mean,
            double cosLat, double invCosLat)
        {
            double segLength = bl.getDistanceKM(p1, p2);
            if (segLength == 0)
            {
                return dist;
            }
            double front_length = km_meter_par - dist;
            if (segLength + dist < km_meter_par)
            {
                return dist + segLength;
            }

            int num = (int)((segLength + dist) / km_meter_par);
            int cpcount = 0;
            for (int i = 0; i <= num; i++)
            {
                double prp = getKMStreetSetBack(km_meter_prp, dev_mean, rand);

                LatLongPt prpOffset = getPointDisplacement(prp, p1, p2, cosLat, invCosLat);
                // p2fraction is the weight given to p1 and p1fraction the weight given to p2 in
                // the blend below.
                double p2fraction = (front_length + i * km_meter_par) / (segLength + front_length);
                double p1fraction = 1.0 - p2fraction;
                LatLongPt d = new LatLongPt(p1.latitude * p2fraction + p2.latitude * p1fraction + prpOffset.latitude,
                    p1.longitude * p2fraction + p2.longitude * p1fraction + prpOffset.longitude);
                results.Add(d);
                cpcount++;
            }


            // The remainder is clamped at zero because num + 1 spacings can exceed the available
            // length.
            double remainder = segLength + dist - (cpcount * km_meter_par);
            return Math.Max(0, remainder);
        }
        /// <summary>
        /// Spreads points along the whole BNA length with a spacing of total length divided by
        /// numberMeters, shrunk by 1 + dev/(1 + offset) so more points are placed. Points outside
        /// sab are then dropped. Example: 50 km of streets, 1000 points, offset 30 m and dev 1 m
        /// give 0.05 / 1.032 ≈ 0.0484 km. A numberMeters of 0 makes the spacing infinite in double
        /// arithmetic, so no points are placed.
        /// </summary>
        internal List<LatLongPt> CreatePointsFileNoBuildings(ServiceBoundaryFile sab, List<LatLongPts> bna,
             int numberMeters, double offsetMeter, double dev_mean, double aveLat)
        {
            double cosLat = Math.Cos(aveLat * (Math.PI / 180.0));
            double cosLatInv = 1.0 / cosLat;
            BnaLength bl = new BnaLength(aveLat);
            double bnaLength = bl.getLength(bna);


            double kmPerMeter = (bnaLength / (numberMeters)); //meters per cell
            List<LatLongPt> results = new List<LatLongPt>();
            double offsetScaled = kmPerMeter / (1.0 + (dev_mean / (1.0 + offsetMeter))); //This only makes sense if dev_mean is small
            // The mean setback goes from metres to km here, while dev_mean stays in metres and is
            // converted inside getKMStreetSetBack.
            double offsetKM_Mean = 0.001 * offsetMeter;
            double distance = 0;
            // distance carries over between polylines as well as segments, so a new street starts
            // with the previous one's leftover.
            foreach (LatLongPts ll in bna)
            {
                for (int m = 1; m < ll.Count; m++)
                {
                    distance = ProcessSegStandard(random, bl, results, ll[m - 1], ll[m], distance,
                        offsetScaled, offsetKM_Mean, dev_mean, cosLat, cosLatInv);
                }
            }
            ;
            List<LatLongPt> subset = new List<LatLongPt>();
            foreach (LatLongPt mtrpt in results)
            {
                if (sab.PointIsIn(mtrpt))
                {
                    subset.Add(mtrpt);
                }
            }
            return subset;
        }

        /// <summary>
        /// Uses the same spacing and carry scheme as CreatePointsFileNoBuildings, but each segment
        /// goes through ProcessSegAwareOfBuildings, which moves or drops points that land in a
        /// building, using buildSetback metres.
        /// </summary>
        internal List<LatLongPt> CreatePointsFileAwareOfBuildings(ServiceBoundaryFile sab, List<LatLongPts> bna,
            int numberMeters, double offsetMeanM, double offsetStdDevM, double aveLat, int buildSetback)
        {
            double cosLat = Math.Cos(aveLat * (Math.PI / 180.0));
            double cosLatInv = 1.0 / cosLat;
            BnaLength bl = new BnaLength(aveLat);
            double bnaLength = bl.getLength(bna);


            double kmPerMeter = (bnaLength / (numberMeters)); //meters per cell
            double offsetScaled = kmPerMeter / (1.0 + offsetStdDevM / (1.0 + offsetMeanM)); //This only makes sense if dev_mean is small

            List<LatLongPt> results = new List<LatLongPt>();
            double offsetKM_Mean = 0.001 * offsetMeanM;
            double distance = 0;
            foreach (LatLongPts ll in bna)
            {
                for (int m = 1; m < ll.Count; m++)
                {
                    distance = ProcessSegAwareOfBuildings(random, bl, results, ll[m - 1], ll[m], distance,
                        offsetScaled, offsetKM_Mean, offsetStdDevM, buildSetback, cosLat, cosLatInv);
                }
            }
            ;
            List<LatLongPt> subset = new List<LatLongPt>();
            foreach (LatLongPt mtrpt in results)
            {
                if (sab.PointIsIn(mtrpt))
                {
                    subset.Add(mtrpt);
                }
            }
            return subset;
        }

        /// <summary>
        /// Plain average of the two coordinates; GetPointOuside uses it as its bisection step.
        /// </summary>
        private static LatLongPt getCenter(LatLongPt a, LatLongPt b)
        {
            double latSum = a.latitude + b.latitude;
            double lngSum = a.longitude + b.longitude;
            return new LatLongPt(latSum * .5, lngSum * .5);
        }

        /// <summary>
        /// Flat-earth approximation: the longitude difference is scaled by the cosine of a's
        /// latitude and the degree distance is multiplied by a fixed factor; GetPointOuside
        /// compares the result with a setback in metres over short spans.
        /// </summary>
        private static double getApproxDistMeter(LatLongPt a, LatLongPt b)
        {
            double cosLat = Math.Cos(a.latitude * (Math.PI / 180));
            double diff_latKM = a.latitude - b.latitude;
            double diff_lngKM = (a.longitude - b.longitude) * cosLat;
            return 111170.59999999999 * (Math.Sqrt((diff_latKM * diff_latKM) + (diff_lngKM * diff_lngKM)));
        }

        /// <summary>
        /// For every 2D polygon in every structure list, tiles it in projected x/y with
        /// processAPolygonForTiling, converts each tile point to lat/lng with that list's
        /// projection and keeps those inside sabf. Holes and polylines are passed over, and any
        /// other figure type throws ApplicationException.
        /// </summary>
        private void createPointsUniformlyWithinBuildings(List<Mcs> mcss, ServiceBoundaryFile sabf, double spacing,
          out List<LatLongPt> buildingPts)
        {
            buildingPts = new List<LatLongPt>();
            foreach (Mcs mcs in mcss)
            {
                allatia.geoMap.Projection proj = mcs.header.projection;
                for (int i = 0; i < mcs.Count; i++)
                    switch (mcs[i].figureType)
                    {
                        case FigureType.FT_2D_HOLE:
                        case FigureType.FT_2D_POLYLINE:
                        case FigureType.FT_3D_POLYLINE:
                            break;
                        case FigureType.FT_2D_POLYGON:
                            List<Point2d> tilePts = processAPolygonForTiling(mcs[i], spacing);
                            foreach (Point2d pdw in tilePts)
                            {
                                LatLongPt tempPt = new LatLongPt();
                                // xy2LatDLngD fills the point's fields through ref, so a new
                                // tempPt is made for each tile.
                                proj.xy2LatDLngD(pdw.X, pdw.Y, ref tempPt.latitude, ref tempPt.longitude);
                                if (sabf.PointIsIn(tempPt))
                                {
                                    LatLongPt usePt = new LatLongPt(tempPt.latitude, tempPt.longitude);
                                    buildingPts.Add(usePt);
                                }
                            }
                            break;
                        default:
                            throw new ApplicationException("Unknown option in switch: " + mcs[i].figureType);
                    }
            }

        }

        /// <summary>
        /// This method creates a point inside each polygon contained in a list of structures.  The result is stored in a list of 2d points.
        /// </summary>
        /// <param name="mcss">The list of mcs structures containing the polygons.</param>
        /// <param name="sabf">The geographic polygon.</param>
        /// <param name="buildingPts">The list of resultant 2d points.</param>
        private void createPointsInsideBuildings(List<Mcs> mcss, ServiceBoundaryFile sabf,
            out List<LatLongPt> buildingPts)
        {
            buildingPts = new List<LatLongPt>();
            foreach (Mcs mcs in mcss)
            {
                allatia.geoMap.Projection proj = mcs.header.projection;
                for (int i = 0; i < mcs.Count; i++)
                    switch (mcs[i].figureType)
                    {
                        case FigureType.FT_2D_HOLE:
                        case FigureType.FT_2D_POLYLINE:
                        case FigureType.FT_3D_POLYLINE:
                            break;
                        case FigureType.FT_2D_POLYGON:
                            CreateMeterPoints.Point2d[] collection;
                            // One point per polygon, drawn from the form's random, so results
                            // repeat after RunPointCreation reseeds it; an empty polygon throws
                            // EmptyStructureException and ends the run.
                            CreateMeterPoints.Point2d p = GetPointInside(mcs[i], this.random, out collection);
                            LatLongPt latLongPt = new LatLongPt();
                            proj.xy2LatDLngD(p.X, p.Y, ref latLongPt.latitude, ref latLongPt.longitude);
                            if (sabf.PointIsIn(latLongPt))
                            {
                                buildingPts.Add(latLongPt);
                            }
                            break;
                        default:
                            throw new ApplicationException("Unknown option in switch: " + mcs[i].figureType);
                    }
            }
        }

        /// <summary>
        /// This method creates a point outside each polygon contained in a list of structures.  The result is stored in a list of 2d points.
        /// </summary>
        /// <param name="mcss">The list of mcs structures containing the polygons.</param>
        /// <param name="sabf">The geographic polygon.</param>
        /// <param name="offsetMeanM">The mean setback distance from the building in meters.</param>
        /// <param name="offsetStdDevM">The standard deviation of the setback distance in meters.</param>
        /// <param name="buildingPts">The list of resultant 2d points.</param>
        private void createPointsOutsideBuildings(List<Mcs> mcss, ServiceBoundaryFile sabf,
            double offsetMeanM, double offsetStdDevM, out List<LatLongPt> buildingPts)
        {
            buildingPts = new List<LatLongPt>();
            foreach (Mcs mcs in mcss)
            {
                allatia.geoMap.Projection proj = mcs.header.projection;
                for (int i = 0; i < mcs.Count; i++)
                    switch (mcs[i].figureType)
                    {
                        case FigureType.FT_2D_HOLE:
                        case FigureType.FT_2D_POLYLINE:
                        case FigureType.FT_3D_POLYLINE:
                            break;
                        case FigureType.FT_2D_POLYGON:
                            // Each building gets its own Gaussian setback, passed to
                            // GetPointOutside as distanceM; a negative draw shifts the point to
                            // the opposite side of the chosen edge.
                            double distance = getMarsagliaPolarMethodGaussian(random, offsetMeanM, offsetStdDevM);
                            // GetPointOutside returns null for a structure with fewer than two
                            // vertices, and reading p.X would then throw.
                            Point2d p = GetPointOutside(mcs[i], distance, random);
                            LatLongPt latLongPt = new LatLongPt();
                            proj.xy2LatDLngD(p.X, p.Y, ref latLongPt.latitude, ref latLongPt.longitude);
                            if (sabf.PointIsIn(latLongPt))
                            {
                                buildingPts.Add(latLongPt);
                            }
                            break;
                        default:
                            throw new ApplicationException("Unknown option in switch: " + mcs[i].figureType);
                    }
            }
        }

        /// <summary>
        /// Finds the x/y bounding box, lays a square grid of tileSizeMeters centred in it with
        /// equal margins, and keeps the nodes InsidePolygon accepts. Example: width 23 and size 5
        /// give numX 4 and a margin of 1.5, so the columns are at minX + 1.5, 6.5, ..., 21.5. An
        /// empty structure makes Min throw on the empty list; num_BuildingSpacing's designer
        /// minimum of 1 keeps the size positive.
        /// </summary>
        internal List<Point2d> processAPolygonForTiling(Structure st, double tileSizeMeters)
        {

            Point2d[] closedStruct = new Point2d[st.Count];
            List<Point2d> results = new List<Point2d>();

            List<double> xs = new List<double>();
            List<double> ys = new List<double>();

            for (int j = 0; j < st.Count; j++)
            {
                xs.Add(st[j].x);
                ys.Add(st[j].y);
                closedStruct[j] = new Point2d(st[j].x, st[j].y);
            }

            double minX = xs.Min();
            double maxX = xs.Max();

            double minY = ys.Min();
            double maxY = ys.Max();

            double w = maxX - minX;
            double h = maxY - minY;
            int numX = (int)(w / tileSizeMeters);
            int numY = (int)(h / tileSizeMeters);

            double unCenteredBorderMarginX = (w - (numX * tileSizeMeters)) / 2;
            double unCenteredBorderMarginY = (h - (numY * tileSizeMeters)) / 2;

            double startX = minX + unCenteredBorderMarginX;
            double startY = minY + unCenteredBorderMarginY;

            for (int lngStep = 0; lngStep <= numX; lngStep++)
            {
                for (int latStep = 0; latStep <= numY; latStep++)
                {
                    Point2d cpew = new Point2d(startX + lngStep * tileSizeMeters, startY + latStep * tileSizeMeters);
                    if (Point2d.InsidePolygon(cpew, closedStruct))
                    {
                        results.Add(cpew);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Copies the structure's vertices into Point2d form and delegates; unlike the array
        /// overload, an empty structure throws EmptyStructureException instead of returning null.
        /// </summary>
        internal Point2d GetPointInside(Structure st, Random r, out Point2d[] vertices)
        {
            int polySize = st.Count;
            if (polySize == 0)
                throw new EmptyStructureException(st.buildingId);
            vertices = new Point2d[st.Count];
            for (int i = 0; i < polySize; i++)
            {
                double x = st[i].x, y = st[i].y;
                vertices[i] = new Point2d(x, y);
            }
            Point2d returnPt = GetPointInside(vertices, r);
            return returnPt;
        }

        /// <summary>
        /// This method generates a 2d point located inside a polygon.
        /// </summary>
        /// <param name="vertices">The points making up the polygon.</param>
        /// <param name="r">The random number generator.</param>
        /// <returns>Returns the 2d point or null if the list of polygon points is empty.</returns>
        /// <remarks>This method creates a point in the rectangle created from the maximum x and y values and the minimum x and y values of the polygon.  If this point is inside the polygon, it is returned.  Otherwise a new point is made and this process continues until a point inside the polygon is found.</remarks>
        internal Point2d GetPointInside(Point2d[] vertices, Random r)
        {
            int polySize = vertices.Length;
            if (polySize == 0)
                return null;
            double x = vertices[0].X, y = vertices[0].Y;
            double minX = x, maxX = x, minY = y, maxY = y;
            // The first vertex seeds both minimum and maximum, so the else-if branches are enough:
            // no value can be below the minimum and above the maximum at once.
            for (int i = 1; i < polySize; i++)
            {
                x = vertices[i].X;
                y = vertices[i].Y;
                if (x < minX) minX = x;
                else if (x > maxX) maxX = x;
                if (y < minY) minY = y;
                else if (y > maxY) maxY = y;
            }
            Point2d p = null;

            // the width and height of the random range.
            double width = maxX - minX, height = maxY - minY;

            // There is no attempt limit; the loop ends only when InsidePolygon accepts a sample
            // from the bounding box.
            while (p == null)
            {
                double newX = minX + width * r.NextDouble();
                double newY = minY + height * r.NextDouble();
                Point2d q = new Point2d(newX, newY);
                if (Point2d.InsidePolygon(q, vertices))
                {
                    p = q;
                    break;
                }
            }
            return p;
        }

        /// <summary>
        /// Picks a spot uniformly by length along the polygon's edges and pushes it distanceM along
        /// that edge's normal. Lengths are summed only for edges i to i+1, so the closing edge
        /// counts only if the last vertex repeats the first.
        /// </summary>
        internal Point2d GetPointOutside(Structure closedSt, double distanceM, Random r)
        {
            int n = closedSt.Count;
            if (n < 2)
            {
                return null;
            }
            double pointsTotal = 0.0;
            double[] cache = new double[n];
            for (int i = 0; i < n - 1; i++)
            {
                double fromX = closedSt[i].x;
                double fromY = closedSt[i].y;
                double toX = closedSt[i + 1].x;
                double toY = closedSt[i + 1].y;

                double dirX = toX - fromX;
                double dirY = toY - fromY;
                double lengthSq = (dirX * dirX) + (dirY * dirY);
                double lengthActual = Math.Sqrt(lengthSq);
                cache[i] = lengthActual;
                pointsTotal += lengthActual;
            }
            // Example: edges of 3, 4 and 5 (total 12) and a draw of 0.5 give randLen 6; running
            // totals 3 and 7 select the second edge, with ratio (7 − 6) / 4 = 0.25.
            double randLen = pointsTotal * r.NextDouble();
            double runningTotal = 0.0;
            Point2d result = null;
            int j;
            // cache[n-1] stays 0, so the last vertex is reached only through the zero-length
            // branch and closedSt[j + 1] is never read past the end.
            for (j = 0; j < n; j++)
            {
                double segLen = cache[j];
                runningTotal += segLen;

                if (runningTotal >= randLen)
                {
                    double fromX = closedSt[j].x;
                    double fromY = closedSt[j].y;
                    /* Found the segment the random number points us
                     * to: now find the point on the segment randLength
                     * metres along then add the normal vector */
                    double x, y, nX, nY;
                    if (segLen > 0.0)
                    {
                        double ratio = (runningTotal - randLen) / segLen;
                        double toX = closedSt[j + 1].x;
                        double toY = closedSt[j + 1].y;
                        double dirX = toX - fromX;
                        double dirY = toY - fromY;

                        x = fromX + (ratio * dirX);
                        y = fromY + (ratio * dirY);
                        // The edge angle comes from Atan plus a half turn when dirX is negative;
                        // vertical edges get a quarter or three-quarter turn. Adding another
                        // quarter turn gives the normal, to the left of the direction of travel.
                        double angle = Math.PI / 2;
                        if (dirX != 0)
                        {
                            angle = Math.Atan(dirY / dirX);
                            if (dirX < 0) angle += Math.PI;
                        }

                        else if (dirY < 0)
                            angle += Math.PI;
                        angle += Math.PI / 2;
                        nX = (distanceM * Math.Cos(angle));
                        nY = (distanceM * Math.Sin(angle));
                    }
                    else
                    {
                        // A zero-length edge yields its start vertex with no offset.
                        x = fromX;
                        y = fromY;
                        nX = 0;
                        nY = 0;
                    }
                    result = new Point2d(x + nX, y + nY);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Bisects between a point clear of buildings and one inside a building. If OutsidePt is
        /// itself in a building, the midpoint is tried once, and the method returns null when that
        /// is also in a building. Each loop keeps OutsidePt clear and InsidePt in a building and
        /// halves the gap until it is at most buildingSetBack metres.
        /// </summary>
        internal static LatLongPt GetPointOuside(LatLongPt OutsidePt, LatLongPt InsidePt, double buildingSetBack)
        {
            if (Propagation.IsThereABuildingHere(OutsidePt))
            {
                LatLongPt pt = getCenter(OutsidePt, InsidePt);
                if (Propagation.IsThereABuildingHere(pt))
                {
                    return null;
                }
                OutsidePt = pt;
            }
            double distMeter = getApproxDistMeter(OutsidePt, InsidePt);
            while (distMeter > buildingSetBack)
            {
                LatLongPt mid = getCenter(OutsidePt, InsidePt);
                if (Propagation.IsThereABuildingHere(mid))
                {
                    InsidePt = mid;
                }
                else
                {
                    OutsidePt = mid;
                }
                // The gap is halved rather than remeasured, which matches the true gap because
                // each step keeps one half. Example: 100 m with a 30 m setback goes 100, 50, 25,
                // so two midpoints are tested.
                distMeter *= .5;
            }
            return OutsidePt;
        }

        /// <summary>
        /// Uses the same spacing and carry rule as ProcessSegStandard, but each displaced point is
        /// checked with Propagation.IsThereABuildingHere. A point in a building is replaced by
        /// GetPointOuside's result, or dropped when that is null.
        /// </summary>
        internal static double ProcessSegAwareOfBuildings(Random rand, BnaLength bl, List<LatLongPt> results,
            LatLongPt p1, LatLongPt p2, double dist,
            double km_meter_par, double km_meter_prp, double dev_mean, double buildingSetBack, double cosLat, double cosLatInv)
        {
            double segLength = bl.getDistanceKM(p1, p2);
            if (segLength == 0)
            {
                return dist;
            }
            double front_length = km_meter_par - dist;
            if (segLength + dist < km_meter_par)
            {
                return dist + segLength;
            }

            int num = (int)((segLength + dist) / km_meter_par);
            int cpCount = 0;
            for (int i = 0; i <= num; i++)
            {
                double p2fraction = (front_length + i * km_meter_par) / (segLength + front_length);
                double p1fraction = 1.0 - p2fraction;
                LatLongPt centerPt = new LatLongPt(p1.latitude * p2fraction + p2.latitude * p1fraction,
                    p1.longitude * p2fraction + p2.longitude * p1fraction);


                double prp = getKMStreetSetBack(km_meter_prp, dev_mean, rand);

                LatLongPt prpOffset = getPointDisplacement(prp, p1, p2, cosLat, cosLatInv);
                LatLongPt outsideSz = new LatLongPt(centerPt.latitude + prpOffset.latitude,
                    centerPt.longitude + prpOffset.longitude);
                if (Propagation.IsThereABuildingHere(outsideSz) == false)
                {
                    results.Add(outsideSz);
                }
                else
                {
                    // The street point is passed as the clear end and the displaced point as the
                    // building end, so the search pulls the point back toward the street until it
                    // is clear and within the setback of the building.
                    LatLongPt pt = GetPointOuside(centerPt, outsideSz, buildingSetBack);
                    if (pt != null)
                    {
                        results.Add(pt);
                    }
                }
                // Dropped points still count, so the carry depends only on spacing and not on how
                // many points were kept.
                cpCount++;
            }


            double remainder = segLength + dist - (cpCount * km_meter_par);
            return Math.Max(0, remainder);
        }

        /// <summary>
        /// Starts the folder browser at the typed directory when its folder exists, and otherwise
        /// at the project directory.
        /// </summary>
        private void butBrowseBNADir_Click(object sender, EventArgs e)
        {
            string currentDir = textBNADIR.Text.Trim();
            folderBrowserDialog1.SelectedPath = DataPath.GetProjectDir();
            if (currentDir.Length != 0)
            {
                // FileInfo.Directory is the parent of the typed path, so the existence check
                // applies to that parent folder.
                FileInfo info = new FileInfo(currentDir);
                if (info.Directory.Exists)
                {
                    folderBrowserDialog1.SelectedPath = currentDir;
                }
            }
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                textBNADIR.Text = folderBrowserDialog1.SelectedPath;
            }
        }


        #region Bounds related code

        /// <summary>
        /// This method retrieves the geographic boundary for the current item.
        /// </summary>
        /// <param name="sab">The returned object.</param>
        /// <returns>Returns TRUE on success, or FALSE otherwise.</returns>
        private bool GetSAB(out ServiceBoundaryFile sab)
        {
            bool useSAB = rb_UseSAB.Checked;
            if (useSAB)
            {
                string fullFilepath = polygon.Text;
                // A missing polygon file still yields a boundary object built from an empty path,
                // returned with false.
                if (!File.Exists(fullFilepath))
                {
                    sab = new ServiceBoundaryFile("");
                    return false;
                }
                else
                {
                    sab = new ServiceBoundaryFile(fullFilepath);
                    sab.SetupBounds();
                }
            }
            else
            //Use Study Grid, Type
            {
                // Study-grid case: a four-corner rectangle from studyGridBounds wrapped as a
                // one-polygon boundary; this branch returns true.
                LatLongPts pts = new LatLongPts();
                double minLat = studyGridBounds.latMin;
                double maxLat = studyGridBounds.latMax;
                double minLong = studyGridBounds.lngMin;
                double maxLong = studyGridBounds.lngMax;
                LatLongPt a = new LatLongPt(maxLat, maxLong);
                LatLongPt b = new LatLongPt(maxLat, minLong);
                LatLongPt c = new LatLongPt(minLat, minLong);
                LatLongPt d = new LatLongPt(minLat, maxLong);

                pts.Add(a);
                pts.Add(b);
                pts.Add(c);
                pts.Add(d);
                List<LatLongPts> geoPitsList = new List<LatLongPts>(1);
                geoPitsList.Add(pts);
                sab = new ServiceBoundaryFile(geoPitsList);
                sab.SetupBounds();
            }
            return true;
        }

        /// <summary>
        /// This method creates a meter point from each latitude/longitude point and adds each to the raw points file.
        /// </summary>
        /// <param name="pts">The list of latitude/longitude points.</param>
        private void CreateMeters(List<LatLongPt> pts)
        {
            // Numbers points from 1 as "Meter1", "Meter2", and so on, and gives each a type ID
            // from a 1000-entry table indexed by count % 1000. Example: point 999 uses entry 999,
            // point 1000 entry 0 and point 1001 entry 1. Heights are set from the meter type
            // before the list is handed to the model.
            List<MeterPt> mtrpts = new List<MeterPt>(pts.Count);

            int[] idvalues = model.meterTypes.getIDValues(1000);
            int count = 1;
            foreach (LatLongPt ll in pts)
            {
                int max = idvalues[((count) % 1000)];
                string numString = "Meter" + (count).ToString();
                MeterPt mtpt = new MeterPt(ll.latitude, ll.longitude, count, numString, max);
                model.SetHeightBasedOnMeterType(mtpt);
                mtrpts.Add(mtpt);
                count++;
            }


            // Hands the new list to the model as the raw points and sets pointsCreated, which
            // butAddPoints_Click checks.
            model.InitializeRawPoints(mtrpts, null);
            pointsCreated = true;
        }

        /// <summary>
        /// This method is used to provide labels for each latitude/longitude point.
        /// </summary>
        /// <param name="pts">The points.</param>
        /// <returns>Returns the new set of labeled points.</returns>
        private List<LatLongLabelPt> NameLocations(List<LatLongPt> pts)
        {
            // Labels are "Meter" followed by the point's 1-based position in the list.
            List<LatLongLabelPt> labplts = new List<LatLongLabelPt>(pts.Count);
            int count = 1;
            foreach (LatLongPt ll in pts)
            {
                string numString = "Meter" + count++;
                LatLongLabelPt ALL = new LatLongLabelPt(ll, numString);
                labplts.Add(ALL);
            }
            return labplts;
        }

        /// <summary>
        /// This method chooses randomly from the list of supplied latitude/longitude points.
        /// </summary>
        /// <param name="pts">The points from which to choose.</param>
        /// <param name="number">The number to choose.</param>
        /// <returns>Returns a random list of points.</returns>
        private List<LatLongPt> RandomSelection(List<LatLongPt> pts, int number)
        {


            // An empty input gives an empty list; asking for more points than exist returns a copy
            // of all of them.
            if (pts.Count == 0)
                return new List<LatLongPt>();
            if (number > pts.Count)
                return new List<LatLongPt>(pts);
            // Each point is kept independently with probability number/count, so the result size
            // is only about number, not exact. Example: 1200 points and number 1000 give a limit
            // of 0.833, so about 1000 are kept; equal counts give a limit of 1 and keep all.
            double limit = ((double)number) / ((double)pts.Count);
            List<LatLongPt> subList = new List<LatLongPt>(number);
            foreach (LatLongPt mtrpt in pts)
            {

                if (random.NextDouble() <= limit)
                    subList.Add(mtrpt);
            }
            return subList;
        }
        #endregion

        #region Towers/Poles Database

        /// <summary>
        /// This method creates a points file from the data referenced by a tower and pole database file.
        /// </summary>
        /// <param name="sabf">The bounding geographic polygon.</param>
        internal void CreatePointsFileFromTowerPolesDatabase(ServiceBoundaryFile sabf)
        {
            // Reads every tower/pole record, keeps those inside sabf, and stores them as raw
            // points with the record's mounting height, its list position as index and its Id as
            // label.
            List<TowerLocation> records = new List<TowerLocation>();
            string err;
            bool readOk = TowerLocation.ReadPoleFile(towers_poles_database_path, out records, out err);
            if (!readOk)
            {
                MessageBox.Show(err);
                return;
            }

            List<MeterPt> pts = new List<MeterPt>();
            // Indexes come from the record position, so records outside the boundary leave gaps in
            // the numbering, unlike CreateMeters.
            for (int i = 0; i < records.Count; i++)
            {
                MeterPt pt = new MeterPt(records[i].Lat, records[i].Lon, (float)records[i].MountingHeight, i);
                if (sabf.PointIsIn(pt))
                {
                    pt.MeterLabel = records[i].Id;
                    pts.Add(pt);
                }
            }

            model.InitializeRawPoints(pts, null);
            pointsCreated = true;
        }

        #endregion

        #region UI control event handlers - Butt and inner methods

        /// <summary>
        /// This method provides an event handler for the create points button.  It take the values from the UI 
        /// to determine which points to create or add and then creates those points, adding them to the points file.
        /// </summary>
        /// <param name="sender">The object sending the message.</param>
        /// <param name="e">ignored</param>
        private void butAddPoints_Click(object sender, EventArgs e)
        {
         

            // Appends a new batch: it reads the current points, runs a fresh creation that
            // replaces the raw points, reads that batch back, renumbers it after the highest
            // existing meterIndex, and stores old and new together.
            if (theBakupFileName == "")
            {
                theBakupFileName = MoveFileToBakup(model.getRawPointsFilePath());
            }


            /// preserve current points
            string oldFilePath = model.getRawPointsFilePath();
            // The check comes after the backup call; MoveFileToBakup returns a status string when
            // its copy fails.
            if (!File.Exists(oldFilePath))
            {
                MessageBox.Show("Can't add to file that isn't there:" + oldFilePath);
                return;
            }
            List<MeterPt> mtrpts;
            model.getRawPtsFromFile(out mtrpts);
            int max = 0;
            // Example: existing indexes up to 250 make the new batch Meter251, Meter252, and so
            // on.
            foreach (MeterPt mtp in mtrpts)
            {
                if (mtp.meterIndex > max)
                    max = mtp.meterIndex;
            }
            /// overwrite meter file with new points instead
            RunPointCreation(929);
            // RunPointCreation clears pointsCreated at its start, so a run that placed nothing
            // leaves the points read above unsaved here.
            if (!pointsCreated)
            {
                return;
            }


            List<MeterPt> newmtppts;
            model.getRawPtsFromFile(out newmtppts);

            // Seed 929 differs from the create button's 99, so appended random boundary points
            // differ from the first set.
            int index = max + 1;
            foreach (MeterPt mtp in newmtppts)
            {
                mtp.meterID = "Meter" + index;
                mtp.meterIndex = index;
                mtrpts.Add(mtp);
                index++;
            }
            model.InitializeRawPoints(mtrpts, null);
        }
        #endregion

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("createmeterpoints");
        }

        /// <summary>
        /// This method filters the existing raw points list and creates a new file that contains the 'filtered' points.
        /// </summary>
        /// <param name="sender">The object initiating the message.</param>
        /// <param name="e">Ignored.</param>
        private void butFilta_Click(object sender, EventArgs e)
        {
            // Keeps only the raw points inside the boundary and, after confirmation, writes them
            // with WriteToCSV to a chosen file; the raw points file itself is not changed.
            ServiceBoundaryFile sab;
            bool ok = GetSAB(out sab);
            if (!ok)
            {
                MessageBox.Show("Boundary file not found");
            }

            List<PtResult> rowpoints = new List<PtResult>();
            List<PtResult> pts = new List<PtResult>();
            model.getRawPtsFromFileAsPtResults(out rowpoints);
            foreach (PtResult mtr in rowpoints)
            {
                if (sab.PointIsIn(mtr))
                {
                    pts.Add(mtr);
                }
            }
            string info = "Original file has " + rowpoints.Count + "points.\n";
            info += "Filtered file has " + pts.Count + "points.";
            DialogResult res = MessageBox.Show(info, "Save filtered file?", MessageBoxButtons.YesNo);
            if (res == DialogResult.No)
            {
                return;
            }

            // The suggested name is the polygon path plus "_out.csv" in the polygon's folder; the
            // button is enabled only in polygon mode.
            string filepath = polygon.Text + "_out.csv";

            if (filepath.Length > 0)
                saveFileDialog1.InitialDirectory = Directory.GetParent(filepath).FullName;
            else
            {
                saveFileDialog1.InitialDirectory = DataPath.GetProjectDir();
            }

            saveFileDialog1.FileName = Path.GetFileName(filepath);
            saveFileDialog1.DefaultExt = "csv";
            saveFileDialog1.Filter = "CSV files (*.csv)|*.csv|TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                filepath = saveFileDialog1.FileName;
                List<string> toWrite = new List<string>(pts.Count);
                foreach (PtResult mtrpt in pts)
                {
                    toWrite.Add(mtrpt.WriteToCSV());
                }
                File.WriteAllLines(filepath, toWrite.ToArray());

                MessageBox.Show("the file: " + filepath + " was written.");
            }
        }

        private void cancel_but_Click(object sender, EventArgs e)
        {
            // Restores this showing's backup over the raw points file by deleting and copying.
            // Without a backup file nothing is touched, and the designer's DialogResult.Cancel
            // closes the form.
            if (File.Exists(theBakupFileName))
            {
                /// preserve current points
                if (File.Exists(model.getRawPointsFilePath()))
                    File.Delete(model.getRawPointsFilePath());
                File.Copy(theBakupFileName, model.getRawPointsFilePath());
            }
        }


        private void rb_useStudyGrid_CheckedChanged(object sender, EventArgs e)
        {
            // Filtering needs a polygon boundary, so the button is off in study-grid mode.
            but_Filter.Enabled = !rb_useStudyGrid.Checked;
        }

        private void cx_BuildingOutsideOnly_CheckedChanged(object sender, EventArgs e)
        {
            // The building setback applies only when street points avoid buildings.
            bool enable = cx_StreetsOutsideBuildingOnly.Checked;
            num_StreetBuildingSetbackFilterMean.Enabled = enable;
            labBuildingSetback.Enabled = enable;
        }

        private void cb_GenerationSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cb_GenerationSource.SelectedIndex;
            // Combo items mirror the tab pages, so the same index selects the matching options
            // page.
            tablessTabControl.SelectedIndex = index;
            checkNumMetersEnable();
        }

        private void rb_BoundaryUniform_CheckedChanged(object sender, EventArgs e)
        {
            checkNumMetersEnable();
        }

        /// <summary>
        /// The count box is enabled only where the generator reads cpp.numberPts: random boundary
        /// placement and streets. Uniform boundary, buildings and database placement take their
        /// counts from spacing or from the source data.
        /// </summary>
        private void checkNumMetersEnable()
        {
            GenerationSourceType gst = (GenerationSourceType)cb_GenerationSource.SelectedIndex;
            bool enable = true;
            if (gst == GenerationSourceType.Boundary)
            {
                enable = !rb_BoundaryUniform.Checked;
            }
            else if (gst == GenerationSourceType.Buildings)
            {
                enable = false;
            }
            else if (gst == GenerationSourceType.Database)
            {
                enable = false;
            }
            else if (gst == GenerationSourceType.Streets)
            {
                enable = true;
            }
            num_Meters.Enabled = enable;
        }

        #region Point creation

        private void m_btnCreatePoints_Click(object sender, EventArgs e)
        {
            // The seed reaches only the random boundary placement; other sources use the form's
            // random field.
            RunPointCreation(99);
        }

        /// <summary>
        /// This method resets the underlying data points.
        /// </summary>
        /// <param name="seedStart"></param>
        internal void RunPointCreation(int seedStart)
        {
            // Syncing first means every branch below reads the current form values through cpp.
            ControlsToInfo();
            pointsCreated = false;

            // Ensure a valid meter file name.
            if (!AutoRouterPlacement.AutoCollectorPlacement.CanCreate(model.getRawPointsFilePath()))
            {
                MessageBox.Show("Improper choice of meter file name: " + model.getRawPointsFilePath());
                return;
            }

            // The first run of a showing copies the current raw points file before it is replaced.
            if (theBakupFileName == "") {
                theBakupFileName = MoveFileToBakup(model.getRawPointsFilePath());
            }
            // Restarting the shared generator makes street and building placement repeat for the
            // same inputs.
            random = new Random(1);

            ServiceBoundaryFile sab;
            if (!GetSAB(out sab)) {
                MessageBox.Show("Boundary file not found.");
                return;
            }
            bool useStudyGrid = rb_useStudyGrid.Checked;

            if (cpp.generationSourceType == AMeshModel.GenerationSourceType.Boundary) {
                if (rb_BoundaryRandom.Checked) {
                    // random inside a boundary
                    List<LatLongPt> boundaryPts = CreateRandomlyInServiceArea(sab, seedStart);
                    NameLocations(boundaryPts);
                    CreateMeters(boundaryPts);
                } else if (rb_BoundaryUniform.Checked) {
                    // even spaced inside a boundary
                    double spaceMeters = (double)num_BoundarySpacing.Value;
                    List<LatLongPt> boundaryPts = CreateUniformlyInServiceArea(sab, spaceMeters);
                    NameLocations(boundaryPts);
                    CreateMeters(boundaryPts);
                }

            } else if (cpp.generationSourceType == GenerationSourceType.Streets) {
                // The wait cursor covers reading every BNA file and walking all segments.
                this.Cursor = Cursors.WaitCursor;
                List<LatLongPts> bna;
                create_BnaStuff(useStudyGrid, sab, out bna);

                double offsetMeanM = cpp.streetsSetbackMean;
                double offsetStdDevM = cpp.streetsSetbackStdDev;

                // Street spacing uses the study grid's average latitude for its cosine scaling,
                // whichever boundary is selected.
                double theLat = studyGridBounds.getAverageLatitude();

                List<LatLongPt> bnaEndPoint;
                if (cpp.streetsOutsideBuildingsOnly) {
                    bnaEndPoint = CreatePointsFileAwareOfBuildings(sab, bna, cpp.numberPts, offsetMeanM, offsetStdDevM, theLat, cpp.streetsBuildingSetbackMean);
                } else {
                    bnaEndPoint = CreatePointsFileNoBuildings(sab, bna, cpp.numberPts, offsetMeanM, offsetStdDevM, theLat);
                }

                // The street generators can place more points than requested, and RandomSelection
                // thins them toward cpp.numberPts before numbering.
                List<LatLongPt> randomlySelectBnaEndPts = RandomSelection(bnaEndPoint, cpp.numberPts);
                NameLocations(bnaEndPoint);
                CreateMeters(randomlySelectBnaEndPts);
                this.Cursor = Cursors.Default;


            }

            else if (cpp.generationSourceType == GenerationSourceType.Buildings) {
                List<Mcs> mcss;
                string error;
                // A failed building load shows its error and stops before any points are replaced.
                if (!MeshUtilities.GetBuildings(out mcss, out error)) {
                    MessageBox.Show(error);
                    return;
                }

                List<LatLongPt> buildingPts = new List<LatLongPt>(); ;
                // If neither the uniform nor the inside option is checked, the outside placement
                // runs.
                if (rb_BuildingsUniform.Checked) {
                    /// even spaced inside the buildings.
                    double spaceMeters = (double)num_BuildingSpacing.Value;
                    createPointsUniformlyWithinBuildings(mcss, sab, spaceMeters, out buildingPts);
                } else if (rb_BuildingsInside.Checked) {
                    /// place a point inside the building.
                    createPointsInsideBuildings(mcss, sab, out buildingPts);
                } else {
                    /// place a point outside the building.
                    double offsetMeanM = (double)num_BuildingsSetbackMean.Value;
                    double offsetStdDevM = (double)num_BuildingsSetbackStdDev.Value;
                    createPointsOutsideBuildings(mcss, sab, offsetMeanM, offsetStdDevM, out buildingPts);
                }
                NameLocations(buildingPts);
                CreateMeters(buildingPts);
            } else if (cpp.generationSourceType == GenerationSourceType.Database) {
                /// check to see if a valid tower and pole database has been set up.
                if (string.IsNullOrWhiteSpace(towers_poles_database_path)) {
                    MessageBox.Show("The tower and poles database path has not been set. Please set it from the Databases menu and try again.");
                    return;
                } else if (!File.Exists(towers_poles_database_path)) {
                    MessageBox.Show(string.Format("The tower and poles database file could not be found at {0}. Please ensure the file exists on disk.", towers_poles_database_path));
                    return;
                } else {
                    CreatePointsFileFromTowerPolesDatabase(sab);
                }
            }
        }


        /// <summary>
        /// Copies fileToReplace to fileToReplace.N.bak, where N is a random number below 9999,
        /// trying up to 1000 names, and returns the new path. When the folder already holds 10 or
        /// more .bak files of any origin, the one with the oldest creation time is deleted first.
        /// Failures return "fails1" for a missing folder, "fails2" when no free name is found and
        /// "fails3" for any exception, such as a missing source file.
        /// </summary>
        internal static string MoveFileToBakup(string fileToReplace)
        {

            try
            {
                /// keep 10 backup files or fewer in the project directory
                int maximumSaves = 10;
                string dir = Path.GetDirectoryName(fileToReplace);
                if (!Directory.Exists(dir))
                {
                    return "fails1";
                }

                string[] allfiles = Directory.GetFiles(dir, "*.bak");
                // Only one file is deleted per call, so a folder already above ten stays at its
                // count rather than shrinking.
                if (allfiles.Length >= maximumSaves)
                {
                    int oldest = 0;
                    DateTime cursmallestCreateTime = File.GetCreationTime(allfiles[0]);
                    for (int i = 0; i < allfiles.Length; i++)
                    {
                        DateTime curCreateTim = File.GetCreationTime(allfiles[i]);
                        if (curCreateTim < cursmallestCreateTime)
                        {
                            cursmallestCreateTime = curCreateTim;
                            oldest = i;
                        }
                    }
                    string toDelete = allfiles[oldest];
                    File.Delete(toDelete);

                }
                // A time-seeded generator, separate from the form's seeded one, so backup names do
                // not disturb placement sequences.
                Random ran = new Random();
                for (int i = 1000; i > 0; i--)
                {
                    string targetFile = fileToReplace + "." + ran.Next(9999).ToString() + ".bak";

                    if (!File.Exists(targetFile))
                    {
                        File.Copy(fileToReplace, targetFile);
                        return targetFile;
                    }
                }
                return "fails2";
            }
            catch (Exception)
            {
                return "fails3";
            }
        }
        #endregion


        #region Creating studygrid boundary
        /// <summary>
        /// Turns the grid's centre plus Height and Width (divided by KM_PER_DEGREE, so taken as km)
        /// into a lat/lng box; the longitude half-width is widened by the cosine of the centre
        /// latitude. It sets the field and also returns it.
        /// </summary>
        private LatLngBounds BoundsFromStudyGrid(StudyGridInfo studyGridInfo)
        {
            studyGridBounds = new LatLngBounds();
            studyGridBounds.latMin = studyGridInfo.Latitude - studyGridInfo.Height / 2.0 / BnaLength.KM_PER_DEGREE;
            studyGridBounds.lngMin = studyGridInfo.Longitude - studyGridInfo.Width / 2.0 / (BnaLength.KM_PER_DEGREE * Math.Cos(studyGridInfo.Latitude / 57.29577951308232));
            studyGridBounds.latMax = studyGridInfo.Latitude + studyGridInfo.Height / 2.0 / BnaLength.KM_PER_DEGREE;
            studyGridBounds.lngMax = studyGridInfo.Longitude + studyGridInfo.Width / 2.0 / (BnaLength.KM_PER_DEGREE * Math.Cos(studyGridInfo.Latitude / 57.29577951308232));
            return studyGridBounds;
        }

        #endregion

        /// <summary>
        /// Mutable x/y pair in a polygon's projected coordinates, used for tiling and for
        /// inside/outside tests.
        /// </summary>
        internal class Point2d
        {
            internal double X;

            internal double Y;


            internal Point2d(double xx, double yy)
            {
                X = xx;
                Y = yy;
            }



            public override string ToString()
            {
                // The format prints at least one and at most nine decimals with optional integer
                // digits, so 0.5 shows as ".5".
                return X.ToString("#####.0########") + ", " + Y.ToString("#####.0########");
            }

            /// <summary>
            /// This method determines if the supplied point lies inside the supplied polygon.
            /// </summary>
            /// <param name="pd">The point to test.</param>
            /// <param name="vertices">The set of boundary points.</param>
            /// <returns>Returns TRUE if the point lies within the polygon or FALSE otherwise.</returns>
            internal static bool InsidePolygon(Point2d pd, Point2d[] vertices)
            {
                // Even-odd crossing test: counts edges that span the point's x and lie above it at
                // that x; an odd count means inside. Example: square (0,0), (2,0), (2,2), (0,2)
                // and point (1,1) cross only the top edge, giving 1, so inside.
                double pdX = pd.X, pdY = pd.Y;

                if (vertices == null) throw new ArgumentNullException();

                int prevLineCount = 0;
                // Starting from the last vertex tests the closing edge even when the list does not
                // repeat the first vertex; an empty array fails on this read.
                Point2d pv = vertices[vertices.Length - 1];
                double vxj, vyj, nextVx = pv.X, nextVy = pv.Y;
                for (int i = 0; i < vertices.Length; i++)
                {
                    vxj = nextVx;
                    vyj = nextVy;
                    pv = vertices[i];
                    nextVx = pv.X; nextVy = pv.Y;

                    /// check to see if the point is entirely outside
                    /// the polygon.
                    bool sameX = (pdX < nextVx) == (pdX < vxj);
                    if (sameX)
                        continue;
                    if (pdY > vyj && pdY > nextVy)
                        continue;
                    if (pdY < vyj && pdY < nextVy)
                    {
                        prevLineCount++;
                        continue;
                    }

                    // This slope is reached only when the two x values differ, because equal x
                    // values make sameX true, so the division never has a zero denominator.
                    double leftSide = ((pdX - vxj) * ((nextVy - vyj) / (nextVx - vxj)));
                    if (pdY < (leftSide + vyj))
                    {
                        prevLineCount++;
                    }
                }
                bool isInside = ((prevLineCount & 1) != 0);
                return isInside;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer components released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OpenFileDialog openFileDialog1;
        private Button OK_BUT;
        private Button cancel_but;
        private Button butTest;
        private FolderBrowserDialog folderBrowserDialog1;
        private SaveFileDialog saveFileDialog1;
        private Button m_btnHelp;
        private Button but_Filter;
        private Button butSaveBnaFile;
        private Label label_dev;
        private Label label1;
        private NumericUpDown num_StreetSetbackStdDev;
        private NumericUpDown num_StreetSetbackMean;
        private Button butBrowseBNADir;
        private TextBox textBNADIR;
        private RadioButton rb_BoundaryRandom;
        private GroupBox gb_Boundary;
        private Button BrowsePolyBut;
        private TextBox polygon;
        private NumericUpDown num_Meters;
        private Label label_Number;
        private Button but_CreatePoints;
        private Button butAddPoints;
        private Label labBuildingSetback;
        private NumericUpDown num_StreetBuildingSetbackFilterMean;
        private CheckBox cx_StreetsOutsideBuildingOnly;
        private RadioButton rb_useStudyGrid;
        private RadioButton rb_UseSAB;
        private Label label4;
        private GroupBox groupBox3;
        private RadioButton rb_BuildingsOutside;
        private RadioButton rb_BuildingsInside;
        private NumericUpDown num_BuildingSpacing;
        private RadioButton rb_BuildingsUniform;
        private Label label5;
        private NumericUpDown num_BuildingsSetbackStdDev;
        private NumericUpDown num_BuildingsSetbackMean;
        private Label label3;
        private Label label7;
        private RadioButton rb_BoundaryUniform;
        private Label label6;
        private NumericUpDown num_BoundarySpacing;
        private TablessTabControl tablessTabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private ComboBox cb_GenerationSource;
        private Label lab_GenerateUsing;
        private Label label_Database;
        private PathLabel pathLabel_Database;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the "&lt;DeviceType&gt;" texts set here are replaced in the load
        /// handler, and the order of the four tab pages fixes the generation source indexes.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new OpenFileDialog();
            this.OK_BUT = new Button();
            this.cancel_but = new Button();
            this.butTest = new Button();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.m_btnHelp = new Button();
            this.but_Filter = new Button();
            this.gb_Boundary = new GroupBox();
            this.rb_useStudyGrid = new RadioButton();
            this.rb_UseSAB = new RadioButton();
            this.BrowsePolyBut = new Button();
            this.polygon = new TextBox();
            this.num_Meters = new NumericUpDown();
            this.label_Number = new Label();
            this.but_CreatePoints = new Button();
            this.butAddPoints = new Button();
            this.groupBox3 = new GroupBox();
            this.cb_GenerationSource = new ComboBox();
            this.lab_GenerateUsing = new Label();
            this.tablessTabControl = new TablessTabControl();
            this.tabPage1 = new TabPage();
            this.label7 = new Label();
            this.rb_BoundaryRandom = new RadioButton();
            this.rb_BoundaryUniform = new RadioButton();
            this.num_BoundarySpacing = new NumericUpDown();
            this.tabPage2 = new TabPage();
            this.num_StreetBuildingSetbackFilterMean = new NumericUpDown();
            this.labBuildingSetback = new Label();
            this.label4 = new Label();
            this.cx_StreetsOutsideBuildingOnly = new CheckBox();
            this.num_StreetSetbackStdDev = new NumericUpDown();
            this.label_dev = new Label();
            this.label1 = new Label();
            this.textBNADIR = new TextBox();
            this.num_StreetSetbackMean = new NumericUpDown();
            this.butSaveBnaFile = new Button();
            this.butBrowseBNADir = new Button();
            this.tabPage3 = new TabPage();
            this.pathLabel_Database = new PathLabel();
            this.label_Database = new Label();
            this.tabPage4 = new TabPage();
            this.rb_BuildingsOutside = new RadioButton();
            this.rb_BuildingsUniform = new RadioButton();
            this.label6 = new Label();
            this.label3 = new Label();
            this.rb_BuildingsInside = new RadioButton();
            this.num_BuildingsSetbackMean = new NumericUpDown();
            this.num_BuildingsSetbackStdDev = new NumericUpDown();
            this.label5 = new Label();
            this.num_BuildingSpacing = new NumericUpDown();
            this.gb_Boundary.SuspendLayout();
            ((ISupportInitialize)(this.num_Meters)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tablessTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)(this.num_BoundarySpacing)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.num_StreetBuildingSetbackFilterMean)).BeginInit();
            ((ISupportInitialize)(this.num_StreetSetbackStdDev)).BeginInit();
            ((ISupportInitialize)(this.num_StreetSetbackMean)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((ISupportInitialize)(this.num_BuildingsSetbackMean)).BeginInit();
            ((ISupportInitialize)(this.num_BuildingsSetbackStdDev)).BeginInit();
            ((ISupportInitialize)(this.num_BuildingSpacing)).BeginInit();
            this.SuspendLayout();
            // 
            // OK_BUT
            // 
            this.OK_BUT.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.OK_BUT.DialogResult = DialogResult.OK;
            this.OK_BUT.Location = new Point(313, 436);
            this.OK_BUT.Name = "OK_BUT";
            this.OK_BUT.Size = new Size(75, 23);
            this.OK_BUT.TabIndex = 2;
            this.OK_BUT.Text = "OK";
            this.OK_BUT.UseVisualStyleBackColor = true;
            this.OK_BUT.Click += new EventHandler(this.OK_BUT_Click);
            // 
            // cancel_but
            // 
            this.cancel_but.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancel_but.DialogResult = DialogResult.Cancel;
            this.cancel_but.Location = new Point(394, 436);
            this.cancel_but.Name = "cancel_but";
            this.cancel_but.Size = new Size(75, 23);
            this.cancel_but.TabIndex = 3;
            this.cancel_but.Text = "Cancel";
            this.cancel_but.UseVisualStyleBackColor = true;
            this.cancel_but.Click += new EventHandler(this.cancel_but_Click);
            // 
            // butTest
            // 
            this.butTest.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.butTest.Location = new Point(12, 436);
            this.butTest.Name = "butTest";
            this.butTest.Size = new Size(128, 23);
            this.butTest.TabIndex = 1;
            this.butTest.Text = "Get meter type counts";
            this.butTest.UseVisualStyleBackColor = true;
            this.butTest.Click += new EventHandler(this.button1_Click);
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_btnHelp.Location = new Point(475, 436);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new Size(75, 23);
            this.m_btnHelp.TabIndex = 4;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new EventHandler(this.m_btnHelp_Click);
            // 
            // but_Filter
            // 
            this.but_Filter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.but_Filter.Location = new Point(237, 75);
            this.but_Filter.Name = "but_Filter";
            this.but_Filter.Size = new Size(295, 23);
            this.but_Filter.TabIndex = 5;
            this.but_Filter.Text = "Reduce existing <DeviceType> file to within boundary";
            this.but_Filter.UseVisualStyleBackColor = true;
            this.but_Filter.Click += new EventHandler(this.butFilta_Click);
            // 
            // gb_Boundary
            // 
            this.gb_Boundary.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gb_Boundary.Controls.Add(this.rb_useStudyGrid);
            this.gb_Boundary.Controls.Add(this.but_Filter);
            this.gb_Boundary.Controls.Add(this.rb_UseSAB);
            this.gb_Boundary.Controls.Add(this.BrowsePolyBut);
            this.gb_Boundary.Controls.Add(this.polygon);
            this.gb_Boundary.Location = new Point(12, 12);
            this.gb_Boundary.Name = "gb_Boundary";
            this.gb_Boundary.Size = new Size(538, 107);
            this.gb_Boundary.TabIndex = 2;
            this.gb_Boundary.TabStop = false;
            this.gb_Boundary.Text = "Geographical boundary for <DeviceType> locations";
            // 
            // rb_useStudyGrid
            // 
            this.rb_useStudyGrid.AutoSize = true;
            this.rb_useStudyGrid.Location = new Point(6, 78);
            this.rb_useStudyGrid.Name = "rb_useStudyGrid";
            this.rb_useStudyGrid.Size = new Size(213, 17);
            this.rb_useStudyGrid.TabIndex = 3;
            this.rb_useStudyGrid.TabStop = true;
            this.rb_useStudyGrid.Text = "Use study grid boundary from Signal Pro";
            this.rb_useStudyGrid.UseVisualStyleBackColor = true;
            this.rb_useStudyGrid.CheckedChanged += new EventHandler(this.rb_useStudyGrid_CheckedChanged);
            // 
            // rb_UseSAB
            // 
            this.rb_UseSAB.AutoSize = true;
            this.rb_UseSAB.Location = new Point(6, 19);
            this.rb_UseSAB.Name = "rb_UseSAB";
            this.rb_UseSAB.Size = new Size(163, 17);
            this.rb_UseSAB.TabIndex = 2;
            this.rb_UseSAB.TabStop = true;
            this.rb_UseSAB.Text = "Use polygon bounding region";
            this.rb_UseSAB.UseVisualStyleBackColor = true;
            // 
            // BrowsePolyBut
            // 
            this.BrowsePolyBut.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BrowsePolyBut.Location = new Point(455, 19);
            this.BrowsePolyBut.Name = "BrowsePolyBut";
            this.BrowsePolyBut.Size = new Size(77, 23);
            this.BrowsePolyBut.TabIndex = 1;
            this.BrowsePolyBut.Text = "Browse...";
            this.BrowsePolyBut.UseVisualStyleBackColor = true;
            this.BrowsePolyBut.Click += new EventHandler(this.BrowsePolyBut_Click);
            // 
            // polygon
            // 
            this.polygon.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.polygon.Location = new Point(24, 48);
            this.polygon.Name = "polygon";
            this.polygon.Size = new Size(508, 20);
            this.polygon.TabIndex = 0;
            // 
            // num_Meters
            // 
            this.num_Meters.Anchor = AnchorStyles.Top;
            this.num_Meters.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
            this.num_Meters.Location = new Point(295, 19);
            this.num_Meters.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
            this.num_Meters.Name = "num_Meters";
            this.num_Meters.Size = new Size(65, 20);
            this.num_Meters.TabIndex = 6;
            this.num_Meters.ThousandsSeparator = true;
            // 
            // label_Number
            // 
            this.label_Number.Anchor = AnchorStyles.Top;
            this.label_Number.Location = new Point(55, 21);
            this.label_Number.Name = "label_Number";
            this.label_Number.Size = new Size(234, 13);
            this.label_Number.TabIndex = 5;
            this.label_Number.Text = "Number of <DeviceType>s to create:";
            this.label_Number.TextAlign = ContentAlignment.TopRight;
            // 
            // but_CreatePoints
            // 
            this.but_CreatePoints.Location = new Point(37, 45);
            this.but_CreatePoints.Name = "but_CreatePoints";
            this.but_CreatePoints.Size = new Size(245, 23);
            this.but_CreatePoints.TabIndex = 7;
            this.but_CreatePoints.Text = "Create new <DeviceType> locations file";
            this.but_CreatePoints.UseVisualStyleBackColor = true;
            this.but_CreatePoints.Click += new EventHandler(this.m_btnCreatePoints_Click);
            // 
            // butAddPoints
            // 
            this.butAddPoints.Location = new Point(288, 45);
            this.butAddPoints.Name = "butAddPoints";
            this.butAddPoints.Size = new Size(211, 23);
            this.butAddPoints.TabIndex = 8;
            this.butAddPoints.Tag = "    ";
            this.butAddPoints.Text = "Append new locations to existing file                                                           ";
            this.butAddPoints.UseVisualStyleBackColor = true;
            this.butAddPoints.Click += new EventHandler(this.butAddPoints_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.num_Meters);
            this.groupBox3.Controls.Add(this.label_Number);
            this.groupBox3.Controls.Add(this.butAddPoints);
            this.groupBox3.Controls.Add(this.but_CreatePoints);
            this.groupBox3.Location = new Point(12, 350);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(538, 78);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            // 
            // cb_GenerationSource
            // 
            this.cb_GenerationSource.FormattingEnabled = true;
            this.cb_GenerationSource.Location = new Point(206, 125);
            this.cb_GenerationSource.Name = "cb_GenerationSource";
            this.cb_GenerationSource.Size = new Size(129, 21);
            this.cb_GenerationSource.TabIndex = 11;
            this.cb_GenerationSource.SelectedIndexChanged += new EventHandler(this.cb_GenerationSource_SelectedIndexChanged);
            // 
            // lab_GenerateUsing
            // 
            this.lab_GenerateUsing.AutoSize = true;
            this.lab_GenerateUsing.Location = new Point(12, 128);
            this.lab_GenerateUsing.Name = "lab_GenerateUsing";
            this.lab_GenerateUsing.Size = new Size(160, 13);
            this.lab_GenerateUsing.TabIndex = 12;
            this.lab_GenerateUsing.Text = "Generate <DeviceType>s using:";
            // 
            // tablessTabControl
            // 
            this.tablessTabControl.Controls.Add(this.tabPage1);
            this.tablessTabControl.Controls.Add(this.tabPage2);
            this.tablessTabControl.Controls.Add(this.tabPage3);
            this.tablessTabControl.Controls.Add(this.tabPage4);
            this.tablessTabControl.Location = new Point(12, 152);
            this.tablessTabControl.Name = "tablessTabControl";
            this.tablessTabControl.SelectedIndex = 0;
            this.tablessTabControl.Size = new Size(538, 197);
            this.tablessTabControl.TabIndex = 10;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.rb_BoundaryRandom);
            this.tabPage1.Controls.Add(this.rb_BoundaryUniform);
            this.tabPage1.Controls.Add(this.num_BoundarySpacing);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(530, 171);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Boundary";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Location = new Point(204, 28);
            this.label7.Name = "label7";
            this.label7.Size = new Size(87, 18);
            this.label7.TabIndex = 4;
            this.label7.Text = "Spacing (m):";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // rb_BoundaryRandom
            // 
            this.rb_BoundaryRandom.AutoSize = true;
            this.rb_BoundaryRandom.Location = new Point(6, 6);
            this.rb_BoundaryRandom.Name = "rb_BoundaryRandom";
            this.rb_BoundaryRandom.Size = new Size(192, 17);
            this.rb_BoundaryRandom.TabIndex = 2;
            this.rb_BoundaryRandom.Text = "Randomly inside selected boundary\r\n";
            this.rb_BoundaryRandom.UseVisualStyleBackColor = true;
            // 
            // rb_BoundaryUniform
            // 
            this.rb_BoundaryUniform.AutoSize = true;
            this.rb_BoundaryUniform.Location = new Point(6, 29);
            this.rb_BoundaryUniform.Name = "rb_BoundaryUniform";
            this.rb_BoundaryUniform.Size = new Size(188, 17);
            this.rb_BoundaryUniform.TabIndex = 7;
            this.rb_BoundaryUniform.TabStop = true;
            this.rb_BoundaryUniform.Text = "Uniformly inside selected boundary";
            this.rb_BoundaryUniform.UseVisualStyleBackColor = true;
            this.rb_BoundaryUniform.CheckedChanged += new EventHandler(this.rb_BoundaryUniform_CheckedChanged);
            // 
            // num_BoundarySpacing
            // 
            this.num_BoundarySpacing.DecimalPlaces = 1;
            this.num_BoundarySpacing.Location = new Point(297, 29);
            this.num_BoundarySpacing.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.num_BoundarySpacing.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.num_BoundarySpacing.Name = "num_BoundarySpacing";
            this.num_BoundarySpacing.Size = new Size(65, 20);
            this.num_BoundarySpacing.TabIndex = 1;
            this.num_BoundarySpacing.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.num_StreetBuildingSetbackFilterMean);
            this.tabPage2.Controls.Add(this.labBuildingSetback);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.cx_StreetsOutsideBuildingOnly);
            this.tabPage2.Controls.Add(this.num_StreetSetbackStdDev);
            this.tabPage2.Controls.Add(this.label_dev);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.textBNADIR);
            this.tabPage2.Controls.Add(this.num_StreetSetbackMean);
            this.tabPage2.Controls.Add(this.butSaveBnaFile);
            this.tabPage2.Controls.Add(this.butBrowseBNADir);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(530, 171);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Streets";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // num_StreetBuildingSetbackFilterMean
            // 
            this.num_StreetBuildingSetbackFilterMean.Anchor = AnchorStyles.Top;
            this.num_StreetBuildingSetbackFilterMean.Location = new Point(275, 143);
            this.num_StreetBuildingSetbackFilterMean.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.num_StreetBuildingSetbackFilterMean.Name = "num_StreetBuildingSetbackFilterMean";
            this.num_StreetBuildingSetbackFilterMean.Size = new Size(65, 20);
            this.num_StreetBuildingSetbackFilterMean.TabIndex = 10;
            this.num_StreetBuildingSetbackFilterMean.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // labBuildingSetback
            // 
            this.labBuildingSetback.Anchor = AnchorStyles.Top;
            this.labBuildingSetback.Location = new Point(20, 145);
            this.labBuildingSetback.Name = "labBuildingSetback";
            this.labBuildingSetback.Size = new Size(249, 13);
            this.labBuildingSetback.TabIndex = 9;
            this.labBuildingSetback.Text = "Average setback distance from buildings (m):";
            this.labBuildingSetback.TextAlign = ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 11);
            this.label4.Name = "label4";
            this.label4.Size = new Size(104, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "BNA street directory:";
            // 
            // cx_StreetsOutsideBuildingOnly
            // 
            this.cx_StreetsOutsideBuildingOnly.AutoSize = true;
            this.cx_StreetsOutsideBuildingOnly.Location = new Point(6, 123);
            this.cx_StreetsOutsideBuildingOnly.Name = "cx_StreetsOutsideBuildingOnly";
            this.cx_StreetsOutsideBuildingOnly.Size = new Size(392, 17);
            this.cx_StreetsOutsideBuildingOnly.TabIndex = 7;
            this.cx_StreetsOutsideBuildingOnly.Text = "Avoid creating <DeviceType>s inside of buildings  (from SignalPro main menu)";
            this.cx_StreetsOutsideBuildingOnly.UseVisualStyleBackColor = true;
            this.cx_StreetsOutsideBuildingOnly.CheckedChanged += new EventHandler(this.cx_BuildingOutsideOnly_CheckedChanged);
            // 
            // num_StreetSetbackStdDev
            // 
            this.num_StreetSetbackStdDev.Anchor = AnchorStyles.Top;
            this.num_StreetSetbackStdDev.DecimalPlaces = 1;
            this.num_StreetSetbackStdDev.Location = new Point(275, 87);
            this.num_StreetSetbackStdDev.Name = "num_StreetSetbackStdDev";
            this.num_StreetSetbackStdDev.Size = new Size(65, 20);
            this.num_StreetSetbackStdDev.TabIndex = 3;
            this.num_StreetSetbackStdDev.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            // 
            // label_dev
            // 
            this.label_dev.Anchor = AnchorStyles.Top;
            this.label_dev.Location = new Point(20, 89);
            this.label_dev.Name = "label_dev";
            this.label_dev.Size = new Size(249, 13);
            this.label_dev.TabIndex = 2;
            this.label_dev.Text = "Standard deviation of setback  from street (m):";
            this.label_dev.TextAlign = ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top;
            this.label1.Location = new Point(17, 63);
            this.label1.Name = "label1";
            this.label1.Size = new Size(252, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Average setback distance from street (m):";
            this.label1.TextAlign = ContentAlignment.TopRight;
            // 
            // textBNADIR
            // 
            this.textBNADIR.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBNADIR.Location = new Point(6, 35);
            this.textBNADIR.Name = "textBNADIR";
            this.textBNADIR.Size = new Size(518, 20);
            this.textBNADIR.TabIndex = 5;
            // 
            // num_StreetSetbackMean
            // 
            this.num_StreetSetbackMean.Anchor = AnchorStyles.Top;
            this.num_StreetSetbackMean.Location = new Point(275, 61);
            this.num_StreetSetbackMean.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.num_StreetSetbackMean.Name = "num_StreetSetbackMean";
            this.num_StreetSetbackMean.Size = new Size(65, 20);
            this.num_StreetSetbackMean.TabIndex = 1;
            this.num_StreetSetbackMean.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // butSaveBnaFile
            // 
            this.butSaveBnaFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.butSaveBnaFile.Location = new Point(192, 6);
            this.butSaveBnaFile.Name = "butSaveBnaFile";
            this.butSaveBnaFile.Size = new Size(235, 23);
            this.butSaveBnaFile.TabIndex = 4;
            this.butSaveBnaFile.Text = "Save street selection as single BNA file";
            this.butSaveBnaFile.UseVisualStyleBackColor = true;
            this.butSaveBnaFile.Click += new EventHandler(this.butSaveBnaFile_Click);
            // 
            // butBrowseBNADir
            // 
            this.butBrowseBNADir.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.butBrowseBNADir.Location = new Point(433, 6);
            this.butBrowseBNADir.Name = "butBrowseBNADir";
            this.butBrowseBNADir.Size = new Size(91, 23);
            this.butBrowseBNADir.TabIndex = 6;
            this.butBrowseBNADir.Text = "Browse ...";
            this.butBrowseBNADir.UseVisualStyleBackColor = true;
            this.butBrowseBNADir.Click += new EventHandler(this.butBrowseBNADir_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.pathLabel_Database);
            this.tabPage3.Controls.Add(this.label_Database);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(530, 171);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Database";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // pathLabel_Database
            // 
            this.pathLabel_Database.Location = new Point(20, 78);
            this.pathLabel_Database.Name = "pathLabel_Database";
            this.pathLabel_Database.Size = new Size(489, 20);
            this.pathLabel_Database.TabIndex = 5;
            // 
            // label_Database
            // 
            this.label_Database.AutoSize = true;
            this.label_Database.Location = new Point(22, 38);
            this.label_Database.Name = "label_Database";
            this.label_Database.Size = new Size(483, 13);
            this.label_Database.TabIndex = 4;
            this.label_Database.Text = "Create <DeviceType>s at  every tower/pole in the Tower/Pole database (from SignalPro main menu):";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.rb_BuildingsOutside);
            this.tabPage4.Controls.Add(this.rb_BuildingsUniform);
            this.tabPage4.Controls.Add(this.label6);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.rb_BuildingsInside);
            this.tabPage4.Controls.Add(this.num_BuildingsSetbackMean);
            this.tabPage4.Controls.Add(this.num_BuildingsSetbackStdDev);
            this.tabPage4.Controls.Add(this.label5);
            this.tabPage4.Controls.Add(this.num_BuildingSpacing);
            this.tabPage4.Location = new Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(530, 171);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Buildings";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // rb_BuildingsOutside
            // 
            this.rb_BuildingsOutside.AutoSize = true;
            this.rb_BuildingsOutside.Location = new Point(6, 53);
            this.rb_BuildingsOutside.Name = "rb_BuildingsOutside";
            this.rb_BuildingsOutside.Size = new Size(129, 17);
            this.rb_BuildingsOutside.TabIndex = 2;
            this.rb_BuildingsOutside.TabStop = true;
            this.rb_BuildingsOutside.Text = "Outside every building";
            this.rb_BuildingsOutside.UseVisualStyleBackColor = true;
            // 
            // rb_BuildingsUniform
            // 
            this.rb_BuildingsUniform.AutoSize = true;
            this.rb_BuildingsUniform.Location = new Point(6, 6);
            this.rb_BuildingsUniform.Name = "rb_BuildingsUniform";
            this.rb_BuildingsUniform.Size = new Size(142, 17);
            this.rb_BuildingsUniform.TabIndex = 0;
            this.rb_BuildingsUniform.TabStop = true;
            this.rb_BuildingsUniform.Text = "Uniformly inside buildings";
            this.rb_BuildingsUniform.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Location = new Point(169, 5);
            this.label6.Name = "label6";
            this.label6.Size = new Size(87, 18);
            this.label6.TabIndex = 4;
            this.label6.Text = "Spacing (m):";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top;
            this.label3.Location = new Point(10, 105);
            this.label3.Name = "label3";
            this.label3.Size = new Size(249, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Standard deviation of setback from building (m):";
            this.label3.TextAlign = ContentAlignment.TopRight;
            // 
            // rb_BuildingsInside
            // 
            this.rb_BuildingsInside.AutoSize = true;
            this.rb_BuildingsInside.Location = new Point(6, 30);
            this.rb_BuildingsInside.Name = "rb_BuildingsInside";
            this.rb_BuildingsInside.Size = new Size(121, 17);
            this.rb_BuildingsInside.TabIndex = 2;
            this.rb_BuildingsInside.TabStop = true;
            this.rb_BuildingsInside.Text = "Inside every building";
            this.rb_BuildingsInside.UseVisualStyleBackColor = true;
            // 
            // num_BuildingsSetbackMean
            // 
            this.num_BuildingsSetbackMean.Anchor = AnchorStyles.Top;
            this.num_BuildingsSetbackMean.Location = new Point(265, 77);
            this.num_BuildingsSetbackMean.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.num_BuildingsSetbackMean.Name = "num_BuildingsSetbackMean";
            this.num_BuildingsSetbackMean.Size = new Size(65, 20);
            this.num_BuildingsSetbackMean.TabIndex = 1;
            this.num_BuildingsSetbackMean.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // num_BuildingsSetbackStdDev
            // 
            this.num_BuildingsSetbackStdDev.Anchor = AnchorStyles.Top;
            this.num_BuildingsSetbackStdDev.DecimalPlaces = 1;
            this.num_BuildingsSetbackStdDev.Location = new Point(265, 103);
            this.num_BuildingsSetbackStdDev.Name = "num_BuildingsSetbackStdDev";
            this.num_BuildingsSetbackStdDev.Size = new Size(65, 20);
            this.num_BuildingsSetbackStdDev.TabIndex = 3;
            this.num_BuildingsSetbackStdDev.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top;
            this.label5.Location = new Point(7, 79);
            this.label5.Name = "label5";
            this.label5.Size = new Size(252, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Average setback distance from building (m):";
            this.label5.TextAlign = ContentAlignment.TopRight;
            // 
            // num_BuildingSpacing
            // 
            this.num_BuildingSpacing.DecimalPlaces = 1;
            this.num_BuildingSpacing.Location = new Point(262, 6);
            this.num_BuildingSpacing.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_BuildingSpacing.Name = "num_BuildingSpacing";
            this.num_BuildingSpacing.Size = new Size(65, 20);
            this.num_BuildingSpacing.TabIndex = 1;
            this.num_BuildingSpacing.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // CreateMeterPoints
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(562, 471);
            this.Controls.Add(this.lab_GenerateUsing);
            this.Controls.Add(this.cb_GenerationSource);
            this.Controls.Add(this.tablessTabControl);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.cancel_but);
            this.Controls.Add(this.OK_BUT);
            this.Controls.Add(this.gb_Boundary);
            this.Controls.Add(this.butTest);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "CreateMeterPoints";
            this.Text = "Create <DeviceType> Location List";
            this.Load += new EventHandler(this.CreateMeterPoints_Load);
            this.gb_Boundary.ResumeLayout(false);
            this.gb_Boundary.PerformLayout();
            ((ISupportInitialize)(this.num_Meters)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.tablessTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((ISupportInitialize)(this.num_BoundarySpacing)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((ISupportInitialize)(this.num_StreetBuildingSetbackFilterMean)).EndInit();
            ((ISupportInitialize)(this.num_StreetSetbackStdDev)).EndInit();
            ((ISupportInitialize)(this.num_StreetSetbackMean)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((ISupportInitialize)(this.num_BuildingsSetbackMean)).EndInit();
            ((ISupportInitialize)(this.num_BuildingsSetbackStdDev)).EndInit();
            ((ISupportInitialize)(this.num_BuildingSpacing)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
