/*
 * Sets up and launches automatic placement of routers or access points for a multipoint model.
 * Load restores the saved settings from multipointModel, copies the saved propagation into the
 * shared modelHolder, fills the remote unit list from ReceiveUnits and lays out the form for
 * signal grid or plain mode. The run button sets static link budgets and a receive threshold, then
 * rewrites the sample file in signal grid mode. The run then edits a copy of autoPlacement. The
 * sample file is either a reduced grid around the study grid centre or a converted user file,
 * filtered by service and exclusion boundary files. OK saves the control state, and a CRC of the
 * .tmp file records whether the sample file is current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AMeshModel;

namespace AutoRouterPlacement
{
    public class multipointRouterPlacement : Form
    {
        /// <summary>
        /// These are static so the link budgets and thresholds set by the run button can be read
        /// without a reference to this form. Each run overwrites them.
        /// </summary>
        public static LinkBudget dnlinkBudget = null;
        public static LinkBudget uplinkBudget = null;
        /// <summary>
        /// Replaced in butrun_Click by the active remote's noise level plus its C/(I+N) whenever an
        /// active remote exists. Otherwise it keeps the value from the last run or this initial
        /// value.
        /// </summary>
        public static double receiverThreshold = -99.999999; // set it low
        /// <summary>
        /// Set from the active remote's RfMax in butrun_Click, under the same condition as
        /// receiverThreshold.
        /// </summary>
        public static double cpe_power_dbW = -999.0;

        /// <summary>
        /// Created in Load by multipointModel.LoadModel and written back by SaveModel in
        /// butOK_Click. It carries the boundary paths, reduction, remote index, sample file choice,
        /// densities and propagation between sessions.
        /// </summary>
        multipointModel miniModel = null;
        /// <summary>
        /// Shared with the caller. Load creates its model when missing, and butProp_Click writes
        /// the chosen propagation into it.
        /// </summary>
        ModelHolder modelHolder;

        /// <summary>
        /// Replaced only when the candidate or run dialog returns OK, each time by the copy that
        /// dialog edited. Callers read the result through AutoPlacement after the form closes.
        /// </summary>
        AutoPlacement autoPlacement = null;
        
        /// <summary>
        /// Must be set through UsingSignalGrid before the form loads. Load reads it to choose the
        /// layout, and the run writes a sample file only when it is true.
        /// </summary>
        bool usingSignalGrid = false;
        /// <summary>
        /// Set once in Load. It changes only captions.
        /// </summary>
        bool CANRUNLPWA = false;
       
        public AutoPlacement AutoPlacement { get { return autoPlacement; } }
        ALLATIA.Core.StudyGridInfo studygrid = null;
        public ALLATIA.Core.StudyGridInfo Studygrid { get { return studygrid; } set { studygrid = value; } }

        /// <summary>
        /// Stays 1.0 until SetupTargetPoints computes a per-cell value in signal grid mode. In
        /// plain mode the report totals therefore equal the point counts.
        /// </summary>
        private double kpbsPerGridCell = 1.0;
        private double popsPerGridCell = 1.0;
        private int xSample = 1;
        private int ySample = 1;
        private int selectedRemote = -1;
        /// <summary>
        /// Grid points before reduction, set by numReductionX_ValueChanged. For example, 101 by 80
        /// gives 8080.
        /// </summary>
        private int totalPoints = 0;
        private int samplePoints = 0;

        /// <summary>
        /// Set in Load and whenever the combo selection changes. ConvertFile, SetupTargetPoints,
        /// the link budgets and the receive threshold all read it.
        /// </summary>
        private ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo theActiveRemote = null;
        /// <summary>
        /// May be null. The combo then holds the single entry "not applicable", and a default
        /// remote is used.
        /// </summary>
        private ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfos receiveUnits = null;
        public ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfos ReceiveUnits { get { return receiveUnits; } set { receiveUnits = value; } }
        public bool UsingSignalGrid { get { return usingSignalGrid; } set { usingSignalGrid = value; } }

        private IContainer components = null;
        private Button butProp;
        private Button butSetup;
        private Button butrun;
        private Button butOK;
        private Button butCan;
        private Label labelProp;
        private Label labTXSource;
        private GroupBox groupBox1;
        private GroupBox groupBoxRouter;
        private GroupBox gbReduceCPE;
        private Button butReduceCPESample;
        private Label labCPESample;
        private Label label1;
        private NumericUpDown numExcludeDistance;
        private Button butClearSample;
        private GroupBox gbForGrids;
        private Label labelSampled;
        private NumericUpDown numReductionX;
        private Button button1;
        private Label label5;
        private TextBox tbExclusionArea;
        private Button butBrowseSA;
        private Label label4;
        private TextBox tbServiceArea;
        private Label label3;
        private Label label2;
        private ComboBox cbRemoteUnit;
        private Label labGridCount;
        private OpenFileDialog openFileDialog1;
        private Button butTestFilter;
        private NumericUpDown numTrafficPerArea;
        private Label labTrafficperArea;
        private GroupBox gb_sampleFile;
        private Button button2;
        private TextBox tbSampleFile;
        private NumericUpDown numPopPerKMSquared;
        private Label label6;
        private RadioButton rb_useArea;
        private RadioButton rb_sampleFile;
        private GroupBox groupBoxUseGrid;
        private Label labTestFilter;

        /// <summary>
        /// Only stores the two references. Controls are filled later in Load, so ReceiveUnits,
        /// Studygrid and UsingSignalGrid can still be set after construction.
        /// </summary>
        public multipointRouterPlacement(AutoPlacement ap, ModelHolder _modelHolder)
        {
            this.autoPlacement = ap;
            this.modelHolder = _modelHolder;
            InitializeComponent();
        }



        private void multipointRouterPlacement_Load(object sender, EventArgs e)
        {
            // The propagation assignment below needs a model object to write into.
            if (modelHolder.model == null) 
                modelHolder.model = new AMeshModel.ModelParameters();

            CANRUNLPWA = AutoCollectorPlacement.CanRunLPWA(modelHolder.IsMultiPoint());
           
            // Each load reads the stored settings afresh, so changes are kept only if a previous
            // session pressed OK.
            miniModel = multipointModel.LoadModel();

            // The tower path always comes from the holder and overrides whatever the stored model
            // had.
            miniModel.towerPath = modelHolder.towerPath;

            // The saved propagation replaces the holder's, so the holder's model uses what this
            // form last saved.
            modelHolder.model.propagate = miniModel.propagate;
            // If the stored transmitter group is empty or no longer among the model's groups, it
            // falls back to "Master group".
            bool groupNotFound = true;
            // The comparison is exact and case-sensitive, so a group differing only in case is
            // treated as not found.
            foreach (string groupName in modelHolder.group_names)
            {
                if (groupName == autoPlacement.selected_tx_group)
                    groupNotFound = false;
            }
            if (groupNotFound || string.IsNullOrEmpty(autoPlacement.selected_tx_group))
                autoPlacement.selected_tx_group = "Master group";

            labelProp.Text = modelHolder.model.propagate.GetPropNameDisplay();
            labTXSource.Text = autoPlacement.GetTransmitterSourceLabel();

            // The stored paths are shown as they are. Their existence is checked only when Test
            // filter or Run is pressed.
            tbServiceArea.Text = miniModel.ServiceAreaBoundary;
            tbExclusionArea.Text = miniModel.ExclusionAreaBoundary;

            numPopPerKMSquared.Value = (decimal) miniModel.popsPerKM2;
            numTrafficPerArea.Value = (decimal) miniModel.trafficKBSperM2;

            // NumericUpDown throws when a value is outside its Minimum/Maximum. Stored values must
            // stay within the designer ranges: reduction at least 1, population and traffic from 0
            // to 100000000.
            numReductionX.Value = miniModel.sampleReduction;
            // Setting Checked raises rb_useArea_CheckedChanged, which toggles the group boxes. The
            // assignments near the end of Load set them again from the model.
            rb_sampleFile.Checked = miniModel.UseSampleFile;
            rb_useArea.Checked = ! miniModel.UseSampleFile;
            tbSampleFile.Text = miniModel.SampleFilePath;
            // Reads autoPlacement.snap.meterTargets, so the AutoPlacement passed to the
            // constructor must have a snap with targets.
            SetupSampleLabelandEnableClear(0);

            // This is read before SetupGridSample fills the combo box, so that the stored index
            // can be clamped to the number of items.
            int oldSelection = miniModel.remoteIndex;
            SetupGridSample(); // populate cbRemoteUnit

            // In signal grid mode the CPE reduction tools are hidden and disabled, and the traffic
            // density controls are shown.
            if (usingSignalGrid)
            {
                butReduceCPESample.Enabled = false;
                    butClearSample.Enabled = false;
                gbReduceCPE.Visible = false;
                labTrafficperArea.Visible = true;
                numTrafficPerArea.Visible = true;
                gbForGrids.Location = gbReduceCPE.Location;
                // The grid group is moved into the place of the hidden reduce group, so the form
                // is shortened by the freed space.
                this.Size = new Size(this.Size.Width, this.Size.Height - 134);
                // This is overridden further down, where the grid group is enabled only when no
                // sample file is used.
                groupBoxUseGrid.Enabled = true;
            }
            else
            {
                labTrafficperArea.Visible = false;
                numTrafficPerArea.Visible = false;
                gbForGrids.Visible = false;
                // In plain mode the whole grid group is hidden, so the form is shortened by a
                // larger amount than in grid mode.
                this.Size = new Size(this.Size.Width, this.Size.Height - 260);
            }
            // After the Math.Max the index is never negative. The real test is whether
            // ReceiveUnits exists.
            int remoteIndex = Math.Min(cbRemoteUnit.Items.Count - 1, oldSelection);
            remoteIndex = Math.Max(0, remoteIndex);
            if (remoteIndex >= 0 && this.ReceiveUnits != null)
            {
                // Setting SelectedIndex also raises cbRemoteUnit_SelectedIndexChanged, which sets
                // theActiveRemote to the same unit.
                cbRemoteUnit.SelectedIndex = remoteIndex;
                theActiveRemote = this.ReceiveUnits[remoteIndex];
            } 
            else
            {
                // With no receive units, a default remote is used so that the height reference and
                // link budget code still has an object to read.
                theActiveRemote = new ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo();
            }

            // These two lines decide the final enabled state of both groups, whatever the radio
            // button handler did earlier.
            groupBoxUseGrid.Enabled = (! this.miniModel.UseSampleFile);
            gb_sampleFile.Enabled = (this.miniModel.UseSampleFile);

            // Only the window title, the group title and two button captions change. The
            // computation paths are the same.
            if (CANRUNLPWA)
            {
                this.Text = "Access Point Placement Setup and Run";
                this.groupBoxRouter.Text = "Access point candidate source:";
                this.butSetup.Text = "Setup Access point candidates";
                this.rb_sampleFile.Text = "Select sample file for end points";
            }

        }

       /// <summary>
       /// Point is a value type, so Location is copied, its Y is lowered by h pixels, and the copy
       /// is assigned back.
       /// </summary>
       void MoveUpBut(ref Button but, int h)
        {
            Point pt = but.Location;
            pt.Y -= h;
            but.Location = pt;
        }
        /// <summary>
        /// Each call appends to cbRemoteUnit without clearing it first. Load calls it once.
        /// </summary>
        public void SetupGridSample()
        {
            if (this.ReceiveUnits == null)
            {
                cbRemoteUnit.Items.Add("not applicable");
            }
            else
            {
                // Items are added in ReceiveUnits order, so a combo index maps directly to
                // ReceiveUnits[index].
                foreach (var r in this.ReceiveUnits)
                {
                    // For example, a unit named R1 at 1.5 gives "R1 antenna height:1.50", plus a
                    // note on the pattern when it is isotropic or taken from a file.
                    string s = r.Name + " antenna height:" + r.AntennaHeight.ToString("f2");
                    if (r.CoPolarizedAntennaType == ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo.AntennaType.ISOTROPIC)
                        s += " using  isotropic antenna pattern";
                    if (r.CoPolarizedAntennaType == ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo.AntennaType.USE_FILE)
                        s += " using pattern " + r.CoPolarizedAntennaPatternFile;

                    cbRemoteUnit.Items.Add(s);
                }
                // Counts are refreshed only when there are receive units, and this needs
                // studygrid.
                numReductionX_ValueChanged(null, null);
            }
        }

       
        /// <summary>
        /// Refreshes the grid and sample counts. studygrid must be set before the form loads:
        /// setting numReductionX.Value in Load raises this handler whenever the stored reduction
        /// differs from the designer default of 1.
        /// </summary>
        private void numReductionX_ValueChanged(object sender, EventArgs e)
        {
            ALLATIA.Geo.LatLng.LatLngBounds bounds;
            int pointsx, pointsy;
            bool useSmallGridDimensions = false;  // ignored

            // The bounds are returned by the call but only the two dimensions are used for the
            // counts.
            studygrid.GetBoundsAndDimension(out bounds, out pointsx, out pointsy, useSmallGridDimensions);
            string s1 = pointsx.ToString() + " points by ";
            s1 += pointsy.ToString() + " points   ";
            totalPoints = pointsx * pointsy;
            string s2 = "  total points  " + totalPoints;
                labGridCount.Text = s1 + s2;

            // The same reduction is applied to both axes, and integer division drops partial
            // blocks. For example, 101 by 80 points with reduction 4 gives 25 * 20 = 500 samples.
            int sampleX = (int)numReductionX.Value;
            int sampleY = (int)numReductionX.Value;
            samplePoints = (pointsx / sampleX) * (pointsy / sampleY);
            labelSampled.Text = "Sample size is now " + samplePoints;
       }

        /// <summary>
        /// Builds the template that every sample point is created from. Height, gain and combined
        /// losses come from the selected unit, or from a default ReceiveUnitInfo.
        /// </summary>
        CPEForLeveling SetupCpeTemplate()
        {
            ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo r = new ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo();
            int idx = cbRemoteUnit.SelectedIndex;
            // With no selection, the first receive unit is picked. When there are none, a default
            // ReceiveUnitInfo supplies the height, gain and losses.
            if (idx < 0)
            {
                idx = 0;
                if (receiveUnits != null)
                {
                    MessageBox.Show("Please select a remote unit!,fists is chosen by default is chosen\n ");
                    // Moving the selection to item 0 also raises SelectedIndexChanged, which makes
                    // the first unit the active remote.
                    cbRemoteUnit.SelectedIndex = 0;
                    r = receiveUnits[0];
                }
            }
            else if (receiveUnits != null)
                r = receiveUnits[idx];

            // Population, served and traffic are placeholders of 1. SetupTargetPoints overwrites
            // traffic and population for signal grids.
            CPEForLeveling cpTemplate = new CPEForLeveling
            {
                height = r.AntennaHeight,
                sample_population = 1,  // place holder don't write the file
                served = 1.0,   // place holder don't write the file
                traffic = 1.0, // place holder don't write the file
                gain = r.CoPolarizedGain,
                loss = r.AntennaCableLosses + r.AntennaObstacleLosses,

            };
            return cpTemplate;
        }


        /// <param name="servicefile">not used if DoFilter false</param>
        /// <param name="exclusionfile">not used if DoFilter false</param>
        string ConvertFile(string SampleFile, bool DoFilter, string servicefile, string exclusionfile, bool WriteIT = true)
        {
            // The whole file is read into memory at once.
            string[] lines = File.ReadAllLines(SampleFile);

            CPEForLeveling cpStat =  SetupCpeTemplate();

            bool buildings = false;
            var heightReference = theActiveRemote.HeightReferenceType;
            // This uses theActiveRemote, while the template uses the combo selection. The
            // selection handler keeps the two on the same unit.
            buildings = (heightReference == ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo.HeightReferenceTypes.TRN_BLDG);

            List<CPEForLeveling> lis = new List<CPEForLeveling>();
            bool useLatLongOrder = false;  // it was use lat LON order UNTIL noon 15 July 2020
                                           // example is the following
                                           //! referring to computedvalsforleveling.datalongitude,  latitude,height
                                           //!       -93.3183569858052 33.3042238287612 1.7
                                           // this is determined by sniffing the file. The keywords LATLON
                                           // or LatLon Lat Lon LAT LON , and recognizing LA comes before LO 
            if (lines.Length > 0)
            {
                // The coordinate order is sniffed from the first line only. If "la" occurs before
                // "lo", the order is lat-lon. For example, "latitude longitude pop" gives ila = 0
                // and ilo = 9, so lat-lon. "longitude, latitude,height" gives ilo = 0, which is
                // not after ila, so it stays lon-lat. A first line with neither keyword keeps
                // lon-lat.
                string ss = lines[0].ToLower();
                int ila = ss.IndexOf("la");
                int ilo = ss.IndexOf("lo");
                if (ila >= 0 && ilo > ila)
                    useLatLongOrder = true;
            }
           
            foreach (var s in lines)
            {
                bool happy;
                // Every line, including the header, goes through the reader. Lines it rejects are
                // skipped.
                CPEForLeveling cp = GetNextLine(cpStat, s, out happy, useLatLongOrder);
                if (happy)
                {
                    // The building height is looked up per point only when the remote's height is
                    // referenced to buildings. This needs one database query per point.
                    if (buildings)
                    {
                        double h = 0; int toploc = 0;
                        ALLATIA.Core.Studies.Fortran.Databases.Building.GetBuildingHeight(cp.latitude, cp.longitude, out h, out toploc);
                        // The looked-up building height h is added to the template height that
                        // this point was created with.
                        cp.AddToHeightForBuildings(h);
                    }
                }

                // Lines the reader rejects are dropped silently, so the reported count covers only
                // the parsed points.
                if (happy) lis.Add(cp);
            }
            // Without filtering, only the plain sample file is written. The filtered path also
            // writes an .allatia symbol file.
            if (DoFilter == false)
            {   // no need to filter
                if (WriteIT) 
                    CPEForLeveling.WriteCpeList(lis, GetSampleFileName());
                int inreg = 0;
                foreach (var l in lis) inreg += l.sample_population;
                // For example, three points with populations 2, 2 and 3 give "found 3 items  Pop
                // in region=7".
                return "found " + lis.Count + " items  Pop in region=" + inreg;
            }
            // Count and population are taken before filtering, so the report can show both totals.
            int origcount = lis.Count;
            {
                int cnttotpop = 0;
                foreach (var l in lis) cnttotpop += l.sample_population;
                int tot = cnttotpop;
                // When both paths are empty, the same list comes back and the before and after
                // figures match.
                lis = GeFilteredCollection(servicefile, exclusionfile, lis);
                if (WriteIT)
                {
                    CPEForLeveling.WriteCpeList(lis, GetSampleFileName());
                    CPEForLeveling.WriteCpeListAsSymbols(lis, GetSampleFileName() + ".allatia");
                }
                cnttotpop = 0;
                foreach (var l in lis) cnttotpop += l.sample_population;
                return "Orignal count =  " + origcount + "    pop total = " + tot + "\nAfter filtering count = " + lis.Count + "   pop in service area = " + cnttotpop;
            }
        }
        /// <summary>
        /// Turns one text line into a point copied from the template. It returns null with happy
        /// set to false when ReadItem rejects the line, as it may for a header.
        /// </summary>
        CPEForLeveling GetNextLine(CPEForLeveling cpStat, string s, out bool happy, bool useLatLongOrder)
        {
            ALLATIA.Geo.LatLng.LatLngHeightPt pt = new ALLATIA.Geo.LatLng.LatLngHeightPt();
            happy = pt.ReadItem(s, 1.0, useLatLongOrder);
            if (!happy) return null;
            // Every point read from a file gets ID 0, unlike grid points.
            CPEForLeveling cp = new CPEForLeveling(cpStat, 0, pt.latitude, pt.longitude);
            // The third column is used as the point's population, not its height. Math.Round
            // rounds halves to even, so 1.7 gives 2 and 2.5 gives 2.
            cp.sample_population = (int)Math.Round(pt.height);
            return cp;
        }

 
        /// <summary>
        /// Lays out a reduced square grid of points around the study grid centre, filters it by the
        /// boundary files and optionally writes the sample file. It returns a report text.
        /// </summary>
        string SetupTargetPoints(string servicefile, string exclusionfile, bool WriteIT = true)
        {
            CPEForLeveling cpStat = SetupCpeTemplate();

            bool buildings = false;
            var heightReference = theActiveRemote.HeightReferenceType;
            buildings = (heightReference == ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfo.HeightReferenceTypes.TRN_BLDG);


            List<CPEForLeveling> lis = new List<CPEForLeveling>();

            ALLATIA.Geo.LatLng.LatLngBounds bounds;
            int pointsx, pointsy;
            bool useSmallGridDimensions = false;  // ignored

            studygrid.GetBoundsAndDimension(out bounds, out pointsx, out pointsy, useSmallGridDimensions);

            // Converts the grid spacing from km to degrees of latitude at about 111.18 km per
            // degree. For example, 0.03 km gives about 0.00027 degrees.
            double lat_pointspacing = studygrid.PointSpacing / ALLATIA.Geo.LatLng.BnaLength.KM_PER_DEGREE;
            // The same reduction is used for rows and columns, so each sample stands for a square
            // block of sampleX by sampleX grid points.
            int sampleX = (int)numReductionX.Value;
            {  // we need to compute a density in kpbs per meter ^2
                // In plain mode the template keeps the placeholder traffic and population of 1,
                // and the per-cell fields keep their previous values.
                if (usingSignalGrid)
                {
                    // Copying the control values into miniModel here means a later OK saves the
                    // densities used for this run.
                    this.miniModel.trafficKBSperM2 = (double)this.numTrafficPerArea.Value;
                    this.miniModel.popsPerKM2 = (double)this.numPopPerKMSquared.Value;

                    // Here PointSpacing is taken as km. dx is the side of one sampled cell in
                    // meters and dx2 is the same side in km. This lets traffic use a per-m²
                    // density and population a per-km² density.
                    double dx = 1000.0 * studygrid.PointSpacing * sampleX;  // this is now the dim in meters
                    double area = dx * dx;  // area in square meters
                    double dx2 = studygrid.PointSpacing * sampleX;
                    double area2 = dx2 * dx2;
                    // For example, spacing 0.03 km and reduction 2 give dx = 60 m, so the area is
                    // 3600 m². At 1 kbps/m² that is 3600 kbps per cell. At 1000 pop/km², 0.0036
                    // km² gives 3.6, which the int cast truncates to 3.
                    kpbsPerGridCell = miniModel.trafficKBSperM2 * area;
                    popsPerGridCell = miniModel.popsPerKM2 * area2;
                    cpStat.traffic = kpbsPerGridCell;
                    cpStat.sample_population = (int) popsPerGridCell;
                }
            }

            // Points are indexed from the grid centre (studygrid.Latitude/Longitude), from -ll to
            // +ll. The first index is offset by skipOver/2 so each sample sits inside its block.
            // For example, pointsx = 11 and skipOver = 3 give llx = 5 and columns -4, -1, 2, 5.
            int skipOver = sampleX;
            int countedTotal = 0;
            int llx = (pointsx - 1) / 2;
            int lly = (pointsy - 1) / 2;

            // Rows use the same offset rule as the columns. For example, pointsy = 7 and skipOver
            // = 2 give lly = 3 and rows -2, 0, 2.
            for (int j = skipOver / 2 - lly; j <= lly; j += skipOver)
            {
                double y = studygrid.Latitude + j * lat_pointspacing;
                // Longitude spacing is widened by 1/cos(latitude) so the east-west distance
                // matches the north-south spacing. At 60° it is doubled.
                double lng_pointspacing = lat_pointspacing / Math.Cos(Math.PI / 180.0 * y);

                for (int i = (skipOver / 2 - llx); i <= llx; i += skipOver)
                {
                    // Each column step is one lng_pointspacing, which depends on the row's
                    // latitude.
                    double x = (studygrid.Longitude + (i) * lng_pointspacing);
                    // This is incremented before use, so grid point IDs start at 1.
                    countedTotal++;

                    // now let's handle the X
                    { 
                        if (buildings)
                        {
                            // With building references, each point gets its own height lookup
                            // before it is added, which is one database query per point.
                            CPEForLeveling cp = new CPEForLeveling(cpStat, countedTotal, y, x);
                            double h = 0; int toploc = 0; 
                            ALLATIA.Core.Studies.Fortran.Databases.Building.GetBuildingHeight(y, x, out h, out toploc);
                            cp.AddToHeightForBuildings(h);
                            lis.Add(cp);
                        }
                        else
                            lis.Add(new CPEForLeveling(cpStat, countedTotal, y, x));
                    }
                }
            }


            int preFilter = lis.Count;
            lis = GeFilteredCollection(servicefile, exclusionfile, lis);

            string working = "Test::No filtering effect";
            // This relies on the callers replacing a missing service path with "".
            if (servicefile == "") working += "  The service file was not found.";
            // The count changed, so the filter removed points. In grid mode, kbps and population
            // totals are shown before and after.
            if (preFilter != lis.Count)
            {
                working = "Unfiltered count is " + preFilter + "              filtered count is" + lis.Count;
                if (usingSignalGrid)
                {
                    working += "\n Total kpbs   :" + (preFilter * kpbsPerGridCell).ToString("f4") + "    total pop  :" + (preFilter * popsPerGridCell).ToString("f0");
                    working += "\n filter kpbs  :" + (lis.Count * kpbsPerGridCell).ToString("f4") + "    filter pop :" + (lis.Count * popsPerGridCell).ToString("f0");
                }
            }
            else
            {
                // The count did not change, so only the unfiltered figures are shown.
                working = "Unfiltered count is " + preFilter;
                working += "\n Total kpbs   :" + (preFilter * kpbsPerGridCell).ToString("f4") + "    total pop  :" + (preFilter * popsPerGridCell).ToString("f0");
            }

            // The Test filter button passes false, so only the run writes the grid to the sample
            // file.
            if (WriteIT)
            {
                CPEForLeveling.WriteCpeList(lis, GetSampleFileName());
            }
            return working;
        }

        /// <summary>
        /// An empty or whitespace path skips that pass. The inclusion pass runs first, so a kept
        /// point is inside the service area and outside the exclusion area. When both paths are
        /// empty, the input list is returned as is.
        /// </summary>
        List<CPEForLeveling> GeFilteredCollection(string servicefile, string exclusionfile, List<CPEForLeveling> collect)
        {
            // Trim needs non-null paths. Callers pass text box text or "".
            bool inServiceFile = (servicefile.Trim() != "");
            bool outServiceFile = (exclusionfile.Trim() != "");

            ALLATIA.Geo.LatLng.ServiceBoundaryFile serInclude = new ALLATIA.Geo.LatLng.ServiceBoundaryFile(servicefile);
            ALLATIA.Geo.LatLng.ServiceBoundaryFile serExclude = new ALLATIA.Geo.LatLng.ServiceBoundaryFile(exclusionfile);
            if (inServiceFile)
            {

                List<CPEForLeveling> newList = new List<CPEForLeveling>();
                foreach (var item in collect)
                {
                    // Only points the boundary reports as inside are kept.
                    if (serInclude.PointIsIn(item.getAsLatLongPt())) newList.Add(item);
                }
                collect = new List<CPEForLeveling>(newList);
            }

            if (outServiceFile)
            {
                List<CPEForLeveling> newList = new List<CPEForLeveling>();
                foreach (var item in collect)
                {
                    // Points inside the exclusion boundary are removed. The rest are kept.
                    if (!serExclude.PointIsIn(item.getAsLatLongPt())) newList.Add(item);
                }
                collect = new List<CPEForLeveling>(newList);
            }
            return collect;
        }



        /// <summary>
        /// Destination written by ConvertFile, SetupTargetPoints and the reduce button, and read
        /// back when the lines are counted for the label.
        /// </summary>
        static public string GetSampleFileName()
        {
            string dir = ALLATIA.Util.DataPath.GetProjectDir();
            return dir + @"\autoroutercpe.sample";
        }
        /// <summary>
        /// Input point list for the reduce button, and the file whose CRC decides whether the
        /// sample file is current.
        /// </summary>
        static public string GetFortranFileName()
        {
            string dir = ALLATIA.Util.DataPath.GetProjectDir();
            return dir + @"\autoroutercpe.tmp";
        }
        /// <summary>
        /// Holds the decimal text of the .tmp file's CRC, written by MakeHeaderFile.
        /// </summary>
        static public string GetHeaderFileName()
        {
            string dir = ALLATIA.Util.DataPath.GetProjectDir();
            return dir + @"\autoroutercpe.tmp.crc";
        }
        /// <summary>
        /// Runs the same point building and filtering as the run without writing any file, and
        /// shows the report in labTestFilter.
        /// </summary>
        private void butTestFilter_Click(object sender, EventArgs e)
        {
            string servicefile = tbServiceArea.Text;
            string exclusionfile = tbExclusionArea.Text;
            // Paths that don't exist are turned into "" so GeFilteredCollection skips that
            // boundary instead of opening a missing file.
            if (!File.Exists(servicefile)) servicefile = "";
            if (!File.Exists(exclusionfile)) exclusionfile = "";

            if (!rb_sampleFile.Checked)
            {
                // WriteIT is false here, so the test only reports counts and never overwrites the
                // sample file.
                labTestFilter.Text = SetupTargetPoints(servicefile, exclusionfile, false);
            }
            else
            {
                string strSampleFile = tbSampleFile.Text;
                if (!File.Exists(strSampleFile))
                {
                    MessageBox.Show("sample file not found");
                    return;
                }
                string serviceFilePath = tbServiceArea.Text;
                string exfilePath = tbExclusionArea.Text;
                // Filtering is requested when at least one boundary path is non-blank and exists.
                // With neither, ConvertFile only counts the points and their population.
                bool def = (serviceFilePath.Trim() != "" && File.Exists(serviceFilePath));
                bool def2 = (exfilePath.Trim() != "" && File.Exists(exfilePath));
                bool do_filtering = (def || def2);

               // The paths passed here have already been blanked when missing, so ConvertFile
               // skips each missing boundary.
               string rep = ConvertFile(strSampleFile, do_filtering, servicefile, exclusionfile,false);
                labTestFilter.Text = rep;
               }
        }

        /// <summary>
        /// Builds the downlink from the router template's power to the remote's receiver, and the
        /// uplink from the remote's ERP to the router's receiver. Each is built from power, gain,
        /// noise, loss and required C/(I+N). It needs theActiveRemote to be non-null, which Load
        /// ensures.
        /// </summary>
        private void SetupLinkBudgetValues()
        {

            var remote = theActiveRemote;
            // The router parameters come from the candidate template currently selected in
            // autoPlacement.
            var router = CalculateRouterToDevice.GetSectorTemplate(autoPlacement.selected_template);
            multipointRouterPlacement.dnlinkBudget = new LinkBudget(
                                           router.Power_dbm,
                                            remote.CoPolarizedGain,
                                            remote.NoiseLevel(true),
                        remote.AntennaCableLosses + remote.AntennaObstacleLosses,
                                            remote.MobileRxCIN_Ratio);

            // The + 30 converts the remote's ERP from dBW to dBm to match the router power used
            // for the downlink.
            multipointRouterPlacement.uplinkBudget = new LinkBudget(remote.MaxRemoteTxERP + 30.0,  // in dbm
                                                   router.RecGain,
                                                   router.RecNoise, router.ExtraLoss, router.RequiredCIN);


        }
        private void butrun_Click(object sender, EventArgs e)
        {
            // The order matters. Link budgets and thresholds are set, and the sample file is
            // rewritten, before the run dialog opens.
            SetupLinkBudgetValues();
            if (theActiveRemote != null)
            {
                // The receive threshold is the noise level plus the required C/(I+N), both in dB.
                // For example, -100 + 10 gives -90.
                receiverThreshold = theActiveRemote.NoiseLevel(true) + theActiveRemote.MobileRxCIN_Ratio;
                cpe_power_dbW = theActiveRemote.RfMax;
            }
            // In plain mode no sample file is written here, so the run uses whatever sample file
            // already exists.
            if (usingSignalGrid)
            {
                this.miniModel.trafficKBSperM2 = (double)this.numTrafficPerArea.Value;
                string servicefile = tbServiceArea.Text;
                string exclusionfile = tbExclusionArea.Text;
                if (!File.Exists(servicefile)) servicefile = "";
                if (!File.Exists(exclusionfile)) exclusionfile = "";
                if (! rb_sampleFile.Checked)
                {
                    SetupTargetPoints(servicefile, exclusionfile);
                }
                else
                {
                    string strSampleFile = tbSampleFile.Text;
                    if (!File.Exists(strSampleFile))
                    {
                        MessageBox.Show("sample file not found");
                        return;
                    }
                    // This branch runs only when the sample file button is checked, so filtering
                    // is always requested. Each blank boundary path is still skipped.
                    bool do_filtering = rb_sampleFile.Checked;
                    ConvertFile(strSampleFile, do_filtering, servicefile, exclusionfile);   
                }
            }

            // The run works on a copy. The result replaces autoPlacement only when the run dialog
            // returns OK.
            AutoPlacement setup = new AutoPlacement(autoPlacement);
            // The run dialog receives the shared model holder and the grid flag along with the
            // copy.
            AutoCollectorPlacement auto = new AutoCollectorPlacement(setup, modelHolder, usingSignalGrid);
            if (auto.ShowDialog() == DialogResult.OK)
            {
                autoPlacement = auto.AutoPlacement;
            }
        }


        private void butProp_Click(object sender, EventArgs e)
        {
            // The dialog edits a clone so that Cancel leaves the current propagation untouched.
            // The label is refreshed either way.
            Propagation original = miniModel.propagate.ClonePropagation();
            PropagationSimple propage = new PropagationSimple(original);
            if (propage.ShowDialog() == DialogResult.OK)
            {
                // The same propagation object is given to both models, so the saved model and the
                // holder agree.
                miniModel.propagate = propage.propagate;
                modelHolder.model.propagate = propage.propagate;
            }
            labelProp.Text = modelHolder.model.propagate.GetPropNameDisplay();
        }

        /// <summary>
        /// Copies the control state into miniModel and saves it. The button's DialogResult then
        /// closes the form. Traffic and population densities reach miniModel only through the grid
        /// and run paths.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            miniModel.SampleFilePath = tbSampleFile.Text;
            miniModel.UseSampleFile = rb_sampleFile.Checked;
            miniModel.sampleReduction = (int)numReductionX.Value;
            miniModel.ServiceAreaBoundary = tbServiceArea.Text;
            miniModel.ExclusionAreaBoundary = tbExclusionArea.Text;

            // This can be -1 when nothing is selected. Load clamps the stored index back into
            // range.
            miniModel.remoteIndex = cbRemoteUnit.SelectedIndex;
            miniModel.SaveModel();
        }

        private void butSetup_Click(object sender, EventArgs e)
        {
            AutoSelectionSetup data = new AutoSelectionSetup(
                                                  true,  "badfilenameNOtused", modelHolder.template_names, modelHolder.towerPath);
            // The candidate dialog edits a copy. autoPlacement is replaced only on OK.
            AutoPlacement setup = new AutoPlacement(autoPlacement);
            SelectCandidateLocationsDlg dlg = new SelectCandidateLocationsDlg(data, setup);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The candidate dialog edited setup in place, so setup itself becomes the new
                // autoPlacement.
                autoPlacement = setup;
                labTXSource.Text = dlg.the_auto_placement.GetTransmitterSourceLabel();
            }
        }

        /// <summary>
        /// Reduces the .tmp point list to points spaced by at least the exclusion distance in
        /// meters and writes the result as the sample file. The header CRC is then recorded so the
        /// sample counts as up to date.
        /// </summary>
        private void butReduceCPESample_Click(object sender, EventArgs e)
        {
            int dist = (int)numExcludeDistance.Value;
            string fortranFile = multipointRouterPlacement.GetFortranFileName();
            List<CPEForLeveling> orig = CPEForLeveling.getCpeList(fortranFile);
            // The exclusion distance is in meters, from 1 to 10000 in the designer, with a default
            // of 100.
            var collect = CPEForLeveling.ReduceList(orig, dist);

            string sampleFile = GetSampleFileName();
            CPEForLeveling.WriteCpeList(collect, sampleFile);
            // The count is passed in, so the label does not need to read the new file again.
            SetupSampleLabelandEnableClear(collect.Count);
            MakeHeaderFile();
                
        }

        /// <summary>
        /// Stores the CRC of the .tmp source, not of the sample. Any later change to the .tmp file
        /// makes isSampleUpToDate return false.
        /// </summary>
        private void MakeHeaderFile()
        {
            // The CRC is taken after the sample is written, so isSampleUpToDate sees a match until
            // the .tmp file changes.
            UInt32 code = ALLATIA.Util.CRC_32.getCRCforFile(GetFortranFileName());
            File.WriteAllText(GetHeaderFileName(), code.ToString()); // just over write it with no regard to availability
        }

        /// <summary>
        /// Returns true only when the sample and CRC files both exist and the stored CRC still
        /// matches the current .tmp file.
        /// </summary>
        static internal bool isSampleUpToDate()
        {
            string sampleFile = multipointRouterPlacement.GetSampleFileName();
           if (! File.Exists(sampleFile)) return false;
            string crcFile = multipointRouterPlacement.GetHeaderFileName();
            if (!File.Exists(crcFile)) return false;

            string storedCRC = File.ReadAllText(crcFile);
            UInt32 code = ALLATIA.Util.CRC_32.getCRCforFile(multipointRouterPlacement.GetFortranFileName());
            // The match is a string comparison of the stored text with the current CRC in decimal.
            return (storedCRC == code.ToString());
        }

        

        private void SetupSampleLabelandEnableClear( int Incoming)
       {   

            // This shows the number of targets held by autoPlacement, which is separate from the
            // sample file's line count.
            int count = this.autoPlacement.snap.meterTargets.Count;
            labCPESample.Text = "CPE list has size: " + count;
            if (isSampleUpToDate())
            {
                string sampleFile = multipointRouterPlacement.GetSampleFileName();
                // Incoming == 0 means the count is unknown, so the whole sample file is read just
                // to count its lines.
                if (Incoming == 0)
                {
                    string[] lns = File.ReadAllLines(sampleFile);
                    Incoming = lns.Length; // in case of high volume files do not want to do this.
                }
                // The line count includes any header or blank lines in the file.
                butClearSample.Text = "Clear sample file: line count=" + Incoming;
                butClearSample.Enabled = true; ;
            }
            else
            {
                butClearSample.Text = "Sample file not available:";
                butClearSample.Enabled = false;

            }
        }

        private void butClearSample_Click(object sender, EventArgs e)
        {
            // Deleting the sample makes isSampleUpToDate false, which disables this button again.
            string sampleFile = multipointRouterPlacement.GetSampleFileName();
            if (File.Exists(sampleFile))
                File.Delete(sampleFile);
            SetupSampleLabelandEnableClear( 0);
        }

        private void butBrowseSA_Click(object sender, EventArgs e)
        {
            OpenFD(ref tbServiceArea); 
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenFD(ref tbExclusionArea); 

        }

        /// <summary>
        /// Lets the user pick a file with the shared dialog and writes the chosen path into the
        /// given text box. Cancel leaves the text unchanged.
        /// </summary>
        void OpenFD(ref TextBox tb)
        {
            // An existing path preselects that file. Otherwise the dialog opens in the project
            // directory.
            if (tb.Text.Trim().Length != 0)
            {
                // Only FileName is set here, so InitialDirectory keeps whatever value it had
                // before.
                openFileDialog1.FileName = tb.Text.Trim();
            }
            else
            {
                openFileDialog1.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
                openFileDialog1.FileName = "";
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                tb.Text = openFileDialog1.FileName; ;

        }

        /// <summary>
        /// A selection of -1 or a null ReceiveUnits leaves the previous active remote in place.
        /// </summary>
        private void cbRemoteUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = cbRemoteUnit.SelectedIndex;
            if (this.ReceiveUnits != null && idx >= 0)
                theActiveRemote = this.ReceiveUnits[idx];
        }

        private void numTrafficPerArea_ValueChanged(object sender, EventArgs e)
        {

        }

        private void button2_Click(object sender, EventArgs e)
        {
            OpenFD(ref tbSampleFile);
        }

        /// <summary>
        /// Enabling one group and disabling the other keeps only the controls for the chosen source
        /// active.
        /// </summary>
        private void rb_useArea_CheckedChanged(object sender, EventArgs e)
        {
            // Only rb_useArea has a handler. The two radio buttons share a container, so this
            // handler also fires when the sample file button is chosen.
            bool useArea = rb_useArea.Checked;
            groupBoxUseGrid.Enabled = useArea;
            gb_sampleFile.Enabled = !useArea;
        }

        /// <summary>
        /// Disposes the component container when called with disposing true, then lets the base
        /// form dispose itself and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It creates the controls, sets numeric ranges and defaults, and wires
        /// the event handlers. OK and Cancel carry DialogResult values that close the form when it
        /// is shown as a dialog, and Load later shrinks the 639 by 809 client area. numReductionX
        /// has a minimum of 1 and no maximum set. The density inputs allow 0 to 100000000 with six
        /// decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.butProp = new System.Windows.Forms.Button();
            this.butSetup = new System.Windows.Forms.Button();
            this.butrun = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.butCan = new System.Windows.Forms.Button();
            this.labelProp = new System.Windows.Forms.Label();
            this.labTXSource = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxRouter = new System.Windows.Forms.GroupBox();
            this.gbReduceCPE = new System.Windows.Forms.GroupBox();
            this.butClearSample = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.numExcludeDistance = new System.Windows.Forms.NumericUpDown();
            this.butReduceCPESample = new System.Windows.Forms.Button();
            this.labCPESample = new System.Windows.Forms.Label();
            this.gbForGrids = new System.Windows.Forms.GroupBox();
            this.labTestFilter = new System.Windows.Forms.Label();
            this.rb_useArea = new System.Windows.Forms.RadioButton();
            this.rb_sampleFile = new System.Windows.Forms.RadioButton();
            this.groupBoxUseGrid = new System.Windows.Forms.GroupBox();
            this.numPopPerKMSquared = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numTrafficPerArea = new System.Windows.Forms.NumericUpDown();
            this.labTrafficperArea = new System.Windows.Forms.Label();
            this.labelSampled = new System.Windows.Forms.Label();
            this.numReductionX = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.labGridCount = new System.Windows.Forms.Label();
            this.gb_sampleFile = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.tbSampleFile = new System.Windows.Forms.TextBox();
            this.butTestFilter = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbExclusionArea = new System.Windows.Forms.TextBox();
            this.cbRemoteUnit = new System.Windows.Forms.ComboBox();
            this.butBrowseSA = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.tbServiceArea = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBoxRouter.SuspendLayout();
            this.gbReduceCPE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExcludeDistance)).BeginInit();
            this.gbForGrids.SuspendLayout();
            this.groupBoxUseGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPopPerKMSquared)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrafficPerArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReductionX)).BeginInit();
            this.gb_sampleFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // butProp
            // 
            this.butProp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.butProp.Location = new System.Drawing.Point(50, 44);
            this.butProp.Name = "butProp";
            this.butProp.Size = new System.Drawing.Size(508, 23);
            this.butProp.TabIndex = 0;
            this.butProp.Text = "Setup propagation ...";
            this.butProp.UseVisualStyleBackColor = true;
            this.butProp.Click += new System.EventHandler(this.butProp_Click);
            // 
            // butSetup
            // 
            this.butSetup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.butSetup.Location = new System.Drawing.Point(50, 48);
            this.butSetup.Name = "butSetup";
            this.butSetup.Size = new System.Drawing.Size(508, 23);
            this.butSetup.TabIndex = 1;
            this.butSetup.Text = "Setup router candidates ...";
            this.butSetup.UseVisualStyleBackColor = true;
            this.butSetup.Click += new System.EventHandler(this.butSetup_Click);
            // 
            // butrun
            // 
            this.butrun.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.butrun.Location = new System.Drawing.Point(97, 778);
            this.butrun.Name = "butrun";
            this.butrun.Size = new System.Drawing.Size(299, 23);
            this.butrun.TabIndex = 2;
            this.butrun.Text = "Run autoplacement calculation ...";
            this.butrun.UseVisualStyleBackColor = true;
            this.butrun.Click += new System.EventHandler(this.butrun_Click);
            // 
            // butOK
            // 
            this.butOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(418, 774);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 3;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCan
            // 
            this.butCan.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.butCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCan.Location = new System.Drawing.Point(512, 774);
            this.butCan.Name = "butCan";
            this.butCan.Size = new System.Drawing.Size(75, 23);
            this.butCan.TabIndex = 4;
            this.butCan.Text = "Cancel";
            this.butCan.UseVisualStyleBackColor = true;
            // 
            // labelProp
            // 
            this.labelProp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelProp.AutoSize = true;
            this.labelProp.Location = new System.Drawing.Point(8, 23);
            this.labelProp.Name = "labelProp";
            this.labelProp.Size = new System.Drawing.Size(51, 13);
            this.labelProp.TabIndex = 5;
            this.labelProp.Text = "labelProp";
            // 
            // labTXSource
            // 
            this.labTXSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labTXSource.AutoSize = true;
            this.labTXSource.Location = new System.Drawing.Point(8, 27);
            this.labTXSource.Name = "labTXSource";
            this.labTXSource.Size = new System.Drawing.Size(35, 13);
            this.labTXSource.TabIndex = 6;
            this.labTXSource.Text = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.labelProp);
            this.groupBox1.Controls.Add(this.butProp);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(615, 75);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Propagation Selection";
            // 
            // groupBoxRouter
            // 
            this.groupBoxRouter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRouter.Controls.Add(this.butSetup);
            this.groupBoxRouter.Controls.Add(this.labTXSource);
            this.groupBoxRouter.Location = new System.Drawing.Point(12, 93);
            this.groupBoxRouter.Name = "groupBoxRouter";
            this.groupBoxRouter.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxRouter.Size = new System.Drawing.Size(615, 79);
            this.groupBoxRouter.TabIndex = 8;
            this.groupBoxRouter.TabStop = false;
            this.groupBoxRouter.Text = "Router Candidate Setup";
            // 
            // gbReduceCPE
            // 
            this.gbReduceCPE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbReduceCPE.Controls.Add(this.butClearSample);
            this.gbReduceCPE.Controls.Add(this.label1);
            this.gbReduceCPE.Controls.Add(this.numExcludeDistance);
            this.gbReduceCPE.Controls.Add(this.butReduceCPESample);
            this.gbReduceCPE.Controls.Add(this.labCPESample);
            this.gbReduceCPE.Location = new System.Drawing.Point(12, 183);
            this.gbReduceCPE.Name = "gbReduceCPE";
            this.gbReduceCPE.Padding = new System.Windows.Forms.Padding(5);
            this.gbReduceCPE.Size = new System.Drawing.Size(615, 126);
            this.gbReduceCPE.TabIndex = 9;
            this.gbReduceCPE.TabStop = false;
            this.gbReduceCPE.Text = "Reduce CPE Sample Size";
            // 
            // butClearSample
            // 
            this.butClearSample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.butClearSample.Location = new System.Drawing.Point(21, 96);
            this.butClearSample.Name = "butClearSample";
            this.butClearSample.Size = new System.Drawing.Size(548, 23);
            this.butClearSample.TabIndex = 9;
            this.butClearSample.Text = "Clear sample file";
            this.butClearSample.UseVisualStyleBackColor = true;
            this.butClearSample.Click += new System.EventHandler(this.butClearSample_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Sample pt exclusion (meters)";
            // 
            // numExcludeDistance
            // 
            this.numExcludeDistance.Location = new System.Drawing.Point(190, 37);
            this.numExcludeDistance.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numExcludeDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numExcludeDistance.Name = "numExcludeDistance";
            this.numExcludeDistance.Size = new System.Drawing.Size(120, 20);
            this.numExcludeDistance.TabIndex = 7;
            this.numExcludeDistance.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // butReduceCPESample
            // 
            this.butReduceCPESample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.butReduceCPESample.Location = new System.Drawing.Point(21, 67);
            this.butReduceCPESample.Name = "butReduceCPESample";
            this.butReduceCPESample.Size = new System.Drawing.Size(548, 23);
            this.butReduceCPESample.TabIndex = 1;
            this.butReduceCPESample.Text = "Reduce CPE size by sampling";
            this.butReduceCPESample.UseVisualStyleBackColor = true;
            this.butReduceCPESample.Click += new System.EventHandler(this.butReduceCPESample_Click);
            // 
            // labCPESample
            // 
            this.labCPESample.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labCPESample.AutoSize = true;
            this.labCPESample.Location = new System.Drawing.Point(8, 23);
            this.labCPESample.Name = "labCPESample";
            this.labCPESample.Size = new System.Drawing.Size(35, 13);
            this.labCPESample.TabIndex = 6;
            this.labCPESample.Text = "label1";
            // 
            // gbForGrids
            // 
            this.gbForGrids.Controls.Add(this.labTestFilter);
            this.gbForGrids.Controls.Add(this.rb_useArea);
            this.gbForGrids.Controls.Add(this.rb_sampleFile);
            this.gbForGrids.Controls.Add(this.groupBoxUseGrid);
            this.gbForGrids.Controls.Add(this.gb_sampleFile);
            this.gbForGrids.Controls.Add(this.butTestFilter);
            this.gbForGrids.Controls.Add(this.button1);
            this.gbForGrids.Controls.Add(this.label5);
            this.gbForGrids.Controls.Add(this.label2);
            this.gbForGrids.Controls.Add(this.tbExclusionArea);
            this.gbForGrids.Controls.Add(this.cbRemoteUnit);
            this.gbForGrids.Controls.Add(this.butBrowseSA);
            this.gbForGrids.Controls.Add(this.label4);
            this.gbForGrids.Controls.Add(this.tbServiceArea);
            this.gbForGrids.Location = new System.Drawing.Point(13, 318);
            this.gbForGrids.Name = "gbForGrids";
            this.gbForGrids.Size = new System.Drawing.Size(601, 437);
            this.gbForGrids.TabIndex = 10;
            this.gbForGrids.TabStop = false;
            // 
            // labTestFilter
            // 
            this.labTestFilter.AutoSize = true;
            this.labTestFilter.Location = new System.Drawing.Point(92, 390);
            this.labTestFilter.Name = "labTestFilter";
            this.labTestFilter.Size = new System.Drawing.Size(16, 13);
            this.labTestFilter.TabIndex = 23;
            this.labTestFilter.Text = "...";
            // 
            // rb_useArea
            // 
            this.rb_useArea.AutoSize = true;
            this.rb_useArea.Location = new System.Drawing.Point(16, 51);
            this.rb_useArea.Name = "rb_useArea";
            this.rb_useArea.Size = new System.Drawing.Size(153, 17);
            this.rb_useArea.TabIndex = 22;
            this.rb_useArea.TabStop = true;
            this.rb_useArea.Text = "Setup Sample Grid for Area";
            this.rb_useArea.UseVisualStyleBackColor = true;
            this.rb_useArea.CheckedChanged += new System.EventHandler(this.rb_useArea_CheckedChanged);
            // 
            // rb_sampleFile
            // 
            this.rb_sampleFile.AutoSize = true;
            this.rb_sampleFile.Location = new System.Drawing.Point(15, 180);
            this.rb_sampleFile.Name = "rb_sampleFile";
            this.rb_sampleFile.Size = new System.Drawing.Size(151, 17);
            this.rb_sampleFile.TabIndex = 21;
            this.rb_sampleFile.TabStop = true;
            this.rb_sampleFile.Text = "Select sample file for  cpes";
            this.rb_sampleFile.UseVisualStyleBackColor = true;
            // 
            // groupBoxUseGrid
            // 
            this.groupBoxUseGrid.Controls.Add(this.numPopPerKMSquared);
            this.groupBoxUseGrid.Controls.Add(this.label6);
            this.groupBoxUseGrid.Controls.Add(this.numTrafficPerArea);
            this.groupBoxUseGrid.Controls.Add(this.labTrafficperArea);
            this.groupBoxUseGrid.Controls.Add(this.labelSampled);
            this.groupBoxUseGrid.Controls.Add(this.numReductionX);
            this.groupBoxUseGrid.Controls.Add(this.label3);
            this.groupBoxUseGrid.Controls.Add(this.labGridCount);
            this.groupBoxUseGrid.Location = new System.Drawing.Point(12, 69);
            this.groupBoxUseGrid.Name = "groupBoxUseGrid";
            this.groupBoxUseGrid.Size = new System.Drawing.Size(574, 107);
            this.groupBoxUseGrid.TabIndex = 20;
            this.groupBoxUseGrid.TabStop = false;
            // 
            // numPopPerKMSquared
            // 
            this.numPopPerKMSquared.DecimalPlaces = 6;
            this.numPopPerKMSquared.Location = new System.Drawing.Point(161, 77);
            this.numPopPerKMSquared.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numPopPerKMSquared.Name = "numPopPerKMSquared";
            this.numPopPerKMSquared.Size = new System.Drawing.Size(91, 20);
            this.numPopPerKMSquared.TabIndex = 19;
            this.numPopPerKMSquared.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(135, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Population per KM squared";
            // 
            // numTrafficPerArea
            // 
            this.numTrafficPerArea.DecimalPlaces = 6;
            this.numTrafficPerArea.Location = new System.Drawing.Point(161, 50);
            this.numTrafficPerArea.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numTrafficPerArea.Name = "numTrafficPerArea";
            this.numTrafficPerArea.Size = new System.Drawing.Size(91, 20);
            this.numTrafficPerArea.TabIndex = 16;
            this.numTrafficPerArea.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTrafficPerArea.ValueChanged += new System.EventHandler(this.numTrafficPerArea_ValueChanged);
            // 
            // labTrafficperArea
            // 
            this.labTrafficperArea.AutoSize = true;
            this.labTrafficperArea.Location = new System.Drawing.Point(18, 51);
            this.labTrafficperArea.Name = "labTrafficperArea";
            this.labTrafficperArea.Size = new System.Drawing.Size(118, 13);
            this.labTrafficperArea.TabIndex = 15;
            this.labTrafficperArea.Text = "kbps per meter squared";
            // 
            // labelSampled
            // 
            this.labelSampled.AutoSize = true;
            this.labelSampled.Location = new System.Drawing.Point(318, 29);
            this.labelSampled.Name = "labelSampled";
            this.labelSampled.Size = new System.Drawing.Size(141, 13);
            this.labelSampled.TabIndex = 14;
            this.labelSampled.Text = "Grid after sampling reduction";
            // 
            // numReductionX
            // 
            this.numReductionX.Location = new System.Drawing.Point(255, 24);
            this.numReductionX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numReductionX.Name = "numReductionX";
            this.numReductionX.Size = new System.Drawing.Size(50, 20);
            this.numReductionX.TabIndex = 11;
            this.numReductionX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numReductionX.ValueChanged += new System.EventHandler(this.numReductionX_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(227, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Select sample reduction(size of square sample)";
            // 
            // labGridCount
            // 
            this.labGridCount.AutoSize = true;
            this.labGridCount.Location = new System.Drawing.Point(11, 6);
            this.labGridCount.Name = "labGridCount";
            this.labGridCount.Size = new System.Drawing.Size(106, 13);
            this.labGridCount.TabIndex = 0;
            this.labGridCount.Text = "Grid before reduction";
            // 
            // gb_sampleFile
            // 
            this.gb_sampleFile.Controls.Add(this.button2);
            this.gb_sampleFile.Controls.Add(this.tbSampleFile);
            this.gb_sampleFile.Location = new System.Drawing.Point(16, 206);
            this.gb_sampleFile.Name = "gb_sampleFile";
            this.gb_sampleFile.Size = new System.Drawing.Size(570, 65);
            this.gb_sampleFile.TabIndex = 17;
            this.gb_sampleFile.TabStop = false;
            this.gb_sampleFile.Text = "Use sample file";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(234, 10);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(231, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "Browse for  sample file";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // tbSampleFile
            // 
            this.tbSampleFile.Location = new System.Drawing.Point(31, 37);
            this.tbSampleFile.Name = "tbSampleFile";
            this.tbSampleFile.Size = new System.Drawing.Size(436, 20);
            this.tbSampleFile.TabIndex = 8;
            // 
            // butTestFilter
            // 
            this.butTestFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.butTestFilter.Location = new System.Drawing.Point(10, 384);
            this.butTestFilter.Name = "butTestFilter";
            this.butTestFilter.Size = new System.Drawing.Size(74, 23);
            this.butTestFilter.TabIndex = 11;
            this.butTestFilter.Text = "Test filter";
            this.butTestFilter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.butTestFilter.UseVisualStyleBackColor = true;
            this.butTestFilter.Click += new System.EventHandler(this.butTestFilter_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(419, 331);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(167, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "Browse exclusion area";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 361);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Exclusion  area";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Remote unit for grid";
            // 
            // tbExclusionArea
            // 
            this.tbExclusionArea.Location = new System.Drawing.Point(97, 361);
            this.tbExclusionArea.Name = "tbExclusionArea";
            this.tbExclusionArea.Size = new System.Drawing.Size(489, 20);
            this.tbExclusionArea.TabIndex = 8;
            // 
            // cbRemoteUnit
            // 
            this.cbRemoteUnit.FormattingEnabled = true;
            this.cbRemoteUnit.Location = new System.Drawing.Point(120, 14);
            this.cbRemoteUnit.Name = "cbRemoteUnit";
            this.cbRemoteUnit.Size = new System.Drawing.Size(389, 21);
            this.cbRemoteUnit.TabIndex = 1;
            this.cbRemoteUnit.SelectedIndexChanged += new System.EventHandler(this.cbRemoteUnit_SelectedIndexChanged);
            // 
            // butBrowseSA
            // 
            this.butBrowseSA.Location = new System.Drawing.Point(419, 277);
            this.butBrowseSA.Name = "butBrowseSA";
            this.butBrowseSA.Size = new System.Drawing.Size(167, 23);
            this.butBrowseSA.TabIndex = 7;
            this.butBrowseSA.Text = "Browse service area";
            this.butBrowseSA.UseVisualStyleBackColor = true;
            this.butBrowseSA.Click += new System.EventHandler(this.butBrowseSA_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 311);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Service area";
            // 
            // tbServiceArea
            // 
            this.tbServiceArea.Location = new System.Drawing.Point(97, 305);
            this.tbServiceArea.Name = "tbServiceArea";
            this.tbServiceArea.Size = new System.Drawing.Size(489, 20);
            this.tbServiceArea.TabIndex = 5;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // multipointRouterPlacement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 809);
            this.Controls.Add(this.gbForGrids);
            this.Controls.Add(this.gbReduceCPE);
            this.Controls.Add(this.groupBoxRouter);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butCan);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butrun);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "multipointRouterPlacement";
            this.Text = "Multipoint Router Placement Setup and Run";
            this.Load += new System.EventHandler(this.multipointRouterPlacement_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxRouter.ResumeLayout(false);
            this.groupBoxRouter.PerformLayout();
            this.gbReduceCPE.ResumeLayout(false);
            this.gbReduceCPE.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExcludeDistance)).EndInit();
            this.gbForGrids.ResumeLayout(false);
            this.gbForGrids.PerformLayout();
            this.groupBoxUseGrid.ResumeLayout(false);
            this.groupBoxUseGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPopPerKMSquared)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrafficPerArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReductionX)).EndInit();
            this.gb_sampleFile.ResumeLayout(false);
            this.gb_sampleFile.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
