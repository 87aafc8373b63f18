/*
 * CalcProj is the root object XmlSerializer writes to and reads from SOLNEVAN.xml, and only its
 * public members (model parameters, range, grid, conversion, placement and graph settings) are
 * saved. Its internal fields hold the working state of a calculation and are rebuilt after
 * loading. The file also defines grid, which maps projected kilometre coordinates to row-major
 * cell indices, and DepthAndRangeParms, which compares squared distances against squared ranges.
 * It also defines calculationUrosAndGrid, which holds candidate lists and points two GridSetups at
 * the bounds of a URO list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using ALLATIA.Util;
using ALLATIA.Geo.LatLng;
using System.Drawing;
using System.Linq;

namespace AMeshModel.SOLNEVAN {
    /// <summary>
    /// CalcProj is the root object for the xml file that saves a calculation.
    /// </summary>
    public class CalcProj {

        internal enum panelPaint { fiber = 1, baseRep = 2, meterRep = 3 };
        internal List<FiberPath> candidatefiberPaths;
        internal List<FiberPath> finalFiberPaths;
        internal uroConnectionList uroConnections;
        internal Reaching reach;
        internal UROList theUros;
        internal int thePropModel = 1;
        internal pathlossCache theCache = new pathlossCache();
        internal panelPaint paintSelection = panelPaint.fiber;
        internal meshPlotter.meshUROPlot viewPlot = new meshPlotter.meshUROPlot();
        internal List<LatLongPts> bnaStreets = new List<LatLongPts>();
        internal UROList gateways = new UROList();
        public ModelParameters model_params;
        internal calculationUrosAndGrid calcSetup = new calculationUrosAndGrid();
        internal Color[] routerColors;
        public DepthAndRangeParms depthAndRange = new DepthAndRangeParms();
        public SamplingGrid sampleGrids = new SamplingGrid();
        public CreateUrosAndConvertSettings conversionSettings = new CreateUrosAndConvertSettings();
        public fiberAndGatewayPlacementOptions fagpo = new fiberAndGatewayPlacementOptions();
        public GraphCalcSettings gcalcSettings = new GraphCalcSettings();
        internal int NextUROID = 1;

        /// <summary>
        /// A seeded Random gives the same palette for the same seed. Alpha is fixed at 150, and
        /// each channel falls in 0..189 because Next(190) excludes 190.
        /// </summary>
        internal void SetupRouterColors(int seed, int num) {
            int maxLevel = 190;
            Random random = new Random(seed);
            this.routerColors = new Color[num];
            for (int i = 0; i < num; i++) {
                this.routerColors[i] = Color.FromArgb(150, random.Next(maxLevel), random.Next(maxLevel), random.Next(maxLevel));
            }
        }



        /// <summary>
        /// Writes SOLNEVAN.xml under the smart-grid directory plus the config name, creating the folder
        /// if needed. Errors are shown in a message box and false is returned.
        /// </summary>
        internal bool Save(string config) {
            try {
                // The config name is appended directly, with no separator inserted.
                string dir = DataPath.GetSmartGridDir() + config;
                if (!Directory.Exists(dir)) {
                    Directory.CreateDirectory(dir);
                }
                string fn = dir + @"\SOLNEVAN.xml";
                // StreamWriter(path) overwrites any existing SOLNEVAN.xml.
                TextWriter tw = new StreamWriter(fn);
                System.Xml.Serialization.XmlSerializer cp_ser = new System.Xml.Serialization.XmlSerializer(typeof(CalcProj));
                cp_ser.Serialize(tw, this);
                tw.Close();
            }
            catch (Exception e) {
                MessageBox.Show("The following error was encountered while saving SOLNEVAN calcOrg:\n\n" + e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// On a missing file or a failed deserialization it returns false and cproj is a fresh
        /// default CalcProj, so callers always receive a non-null object.
        /// </summary>
        internal static bool LoadACalcProj(out CalcProj cproj, string config) {
            string fn = DataPath.GetSmartGridDir() + config + @"\SOLNEVAN.xml";
            cproj = new CalcProj();
            if (!File.Exists(fn)) return false;
            TextReader tr = new StreamReader(fn);
            try {
                System.Xml.Serialization.XmlSerializer cp_ser = new System.Xml.Serialization.XmlSerializer(typeof(CalcProj));
                cproj = (CalcProj)cp_ser.Deserialize(tr);
            }
            catch (Exception e) {
                cproj = new CalcProj();
                tr.Close();
                return false;
            }
            finally {
                // Runs on success and failure alike. It recomputes the squared ranges from the
                // loaded range values, because those private fields are not part of the XML.
                cproj.depthAndRange.Setup();
                tr.Close();
            }
            return true;
        }
        /// <summary>
        /// Rebuilds bnaStreets from every *.bna file in the configured directory. Each street
        /// polyline with at least one point inside the service area polygon is kept whole.
        /// </summary>
        internal void SetupBNA() {
            string dir = this.model_params.createMetersParameters.BNAStreetsDirectory;
            string fn = this.model_params.getservice_area_polygon();

            // Reset before the existence checks, so an early return leaves an empty list rather
            // than stale streets.
            this.bnaStreets = new List<LatLongPts>();

            if (!Directory.Exists(dir)) {
                MessageBox.Show("The BNA directory: " + dir.ToString() + " does not exist.");
                return;
            }
            if (!File.Exists(fn)) {
                MessageBox.Show("The service area boundary file: " + fn.ToString() + " does not exist.");
                return;
            }

            ServiceBoundaryFile serviceArea = new ServiceBoundaryFile(fn);

            serviceArea.SetupBounds();

            string[] fns = Directory.GetFiles(dir, "*.bna");

            List<LatLongPts> bnas = new List<LatLongPts>();
            string msg;

            foreach (string fileName in fns) {
                bool b = Bna.ReadItemsFromBna(fileName, out bnas, out msg);
                // A read failure is reported, but the loop still walks the bnas returned by that
                // call and goes on to the next file.
                if (!b) MessageBox.Show(msg);

                foreach (LatLongPts ls in bnas) { 
                    foreach (LatLongPt llp in ls) { 
                        if (serviceArea.PointIsIn(llp))
                        {
                            this.bnaStreets.Add(ls);
                            // Stops after the first inside point so each polyline is added only
                            // once.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A grid of square cells laid over bounds projected to kilometres, centred on the projection
    /// origin and indexed row-major.
    /// </summary>
    class grid {

        internal int cellsWide, cellsHigh;
        internal int halfCellx, halfCelly;
        internal double gridSpace;
        double inverseGS;
        internal int maxIndex;
        internal grid(LatLngBounds bounds, allatia.geoMap.Projection centerTMProjection, double gs_km, int totalCells) {
            xy tr, bl;
            centerTMProjection.latDLngD2xy(bounds.latMax, bounds.lngMax, out tr.x, out tr.y);
            centerTMProjection.latDLngD2xy(bounds.latMin, bounds.lngMin, out bl.x, out bl.y);
            tr.toKM();
            bl.toKM();
            double x_delta = tr.x - bl.x;
            double y_delta = tr.y - bl.y;

            /* if a total cell count is given, derive the grid spacing from it
             */
            this.gridSpace = gs_km;
            // Cell count at the requested spacing. A positive totalCells rescales the spacing by
            // sqrt(count/total). With 10 km by 6 km at 1 km, the count is 60, totalCells 15 gives
            // r=4 and spacing 2 km, and the grid becomes 5→6 wide and 3→4 high.
            double cellCount = Math.Ceiling(x_delta / this.gridSpace) * Math.Ceiling(y_delta / this.gridSpace);
            if (totalCells > 0)
            {
                double r = cellCount / totalCells;
                this.gridSpace = gs_km * Math.Sqrt(r);
            }
            this.cellsWide = (int)Math.Ceiling(x_delta / this.gridSpace);
            this.cellsHigh = (int)Math.Ceiling(y_delta / this.gridSpace);
            // Odd counts are bumped to even so the half counts below are exact integers.
            if (cellsWide % 2 == 1) { this.cellsWide++; }
            if (cellsHigh % 2 == 1) { this.cellsHigh++; }

            this.halfCellx = this.cellsWide / 2;
            this.halfCelly = this.cellsHigh / 2;
            this.inverseGS = 1.0 / this.gridSpace;
            // Index of the top-right corner, used as the upper index bound.
            this.maxIndex = getTheIndex(tr.x, tr.y);
        }
        internal int getGridX(double x) { // assumes x is in kilometers
            // halfCellx shifts x=0 to the middle column. With halfCellx 3 and spacing 2 km, x=-2.5
            // gives 3-1.25=1.75, which rounds up to column 2.
            return (int)Math.Ceiling(halfCellx + inverseGS * x);
        }
        internal int getGridY(double y) {// assumes y is in kilometers            
            return (int)Math.Ceiling(halfCelly + inverseGS * y);
        }
        internal int getTheIndex(double x, double y) {
            return getGridX(x) + cellsWide * getGridY(y);
        }
        /// <summary>
        /// Same formula as getTheIndex; the ref parameter lets the caller's variable receive the
        /// cell id.
        /// </summary>
        internal void SetCellIndex(ref LatLongXYID l) {
            l.cellID = this.getGridX(l.x) + cellsWide * this.getGridY(l.y);
        }
    }
    /// <summary>
    /// For each service area there is a grid of points.
    /// Different adjustments are applied to the grid depending what kind of node is being places.
    /// </summary>
    public class SamplingGrid {
        public int cellsForLoadSample = 1000;
        public int LoadMinSpaceMeter = 20;
        public int cellsForBaseGrid = 50;
        public int BaseMinSpaceMeter = 30;
        public int NumberOfGridAttempts = 1;
    }
    /// <summary>
    /// Ranges and Depths
    /// </summary>
    public class DepthAndRangeParms {
        /// <summary>
        /// The public ranges are compared as squares. After changing any of them, Setup must run or
        /// the checks keep the old squared values.
        /// </summary>
        public int maxMeterCount = 66;
        public int repeaterHopDepth = 2;
        public double BaseRepRange = 1.2;
        public double RepRepRange = 1.1;
        public double BaseMeterRange = 1.0;
        public double RepMeterRange = 1.0;
        double BaseRepRange2 = 1.0;
        double RepRepRange2 = 1.0;
        double BaseMeterRange2 = 1.0;
        double RepMeterRange2 = 1.0;
        internal DepthAndRangeParms() {
            this.Setup();
        }
        public int GetCombinedHopDepth() {
            // With repeaterHopDepth 2 this returns 3: the base plus two repeaters.
            return this.repeaterHopDepth + 1; // base and 2 repeaters along the route -> 1 base 2 Reps.
        }
        public void Setup() {
            this.BaseRepRange2 = BaseRepRange * BaseRepRange;
            this.RepRepRange2 = RepRepRange * RepRepRange;
            this.BaseMeterRange2 = BaseMeterRange * BaseMeterRange;
            this.RepMeterRange2 = RepMeterRange * RepMeterRange;
        }
        /// <summary>
        /// Strict comparison of squared planar distance. With BaseRepRange 1.2, dx 0.6 and dy 0.9
        /// give 0.36+0.81=1.17, which is under 1.44, so the result is true.
        /// </summary>
        internal bool BRInRange(uro a, uro b) {
            double x = a.X - b.X;
            double y = a.Y - b.Y;
            return x * x + y * y < this.BaseRepRange2;
        }
        internal bool BMInRange(uro a, uro b) {
            double x = a.X - b.X;
            double y = a.Y - b.Y;
            return x * x + y * y < this.BaseMeterRange2;
        }

        internal bool RepRepInRange(uro a, uro b) {
            double x = a.X - b.X;
            double y = a.Y - b.Y;
            return x * x + y * y < this.RepRepRange2;
        }
        internal bool repMeterInRange(uro a, uro b) {
            double x = a.X - b.X;
            double y = a.Y - b.Y;
            return x * x + y * y < this.RepMeterRange2;
        }

    }
    public class calculationUrosAndGrid {
        public UROList BaseCandidates { get { return baseCandidates; } set { baseCandidates = value; } }
        public UROList RepeaterCandidates { get { return repeaterCandidates; } set { repeaterCandidates = value; } }
        public UROList SampleMeters { get { return sampleMeters; } set { sampleMeters = value; } }
        internal calcFiber CFib { get { return cFib; } set { cFib = value; } }
        public int getMaxUROID() {
            // Starting from the total list size means the result is never below the candidate
            // count. Counts 3+2+5 with a largest ID of 7 return 10.
            int mc = this.baseCandidates.uros.Count + this.RepeaterCandidates.uros.Count + this.SampleMeters.uros.Count;
            foreach (uro u in this.BaseCandidates.uros)
                if (u.UroID > mc) {
                    mc = u.UroID;
                }
            foreach (uro u in this.RepeaterCandidates.uros) {
                if (u.UroID > mc) {
                    mc = u.UroID;
                }
            }
            foreach (uro u in this.SampleMeters.uros) {
                if (u.UroID > mc) {
                    mc = u.UroID;
                }
            }
            return mc;
        }

        internal calcFiber cFib = new calcFiber();
        internal GridSetup samplingGrid = new GridSetup();
        internal GridSetup intialBaseGrid = new GridSetup();

        /* SetupCalc when a priori placement is given
         */
        internal void SetupCalc(UROList _uroList) {
            // Both grids take the same bounds from the list and build their own centre and
            // projection from them.
            this.uroList = _uroList;
            this.samplingGrid.TheBounds = this.uroList.getBounds();
            this.samplingGrid.setupCenterAndProjection();
            this.intialBaseGrid.TheBounds = this.uroList.getBounds();
            this.intialBaseGrid.setupCenterAndProjection();
        }

        /* Setup URO grid points.
         */
        internal void SetupUrosProjection(ref UROList theUros) {
            // Uses the sampling grid's projection, so SetupCalc must have set it up first; each
            // uro is projected in place.
            for (int i = 0; i < theUros.uros.Count; i++) {
                uro m = theUros.uros[i];
                m.applyProjectionToPt(this.samplingGrid.centerTMProjection);
            }
        }
        private UROList uroList;
        private UROList baseCandidates;
        private UROList repeaterCandidates;
        private UROList sampleMeters;
    }
}
