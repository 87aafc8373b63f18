/*
 * Hosts a WinForms chart that draws a radio link profile: terrain, clutter and building fills, up
 * to three Tx-to-Rx signal lines (one per k-factor) and their Fresnel zone lines, plus user
 * obstacles painted directly in PostPaint. The host must set the pens, flags and terrain heights
 * through the setters, call SetupLinkDelegate, then Init once per link; after that UpdateDisplay
 * rebuilds the series whenever display options change. pathYTrueValues holds the Tx and Rx total
 * heights that all path, Fresnel and auto-height code reads and writes. Mouse handlers let the
 * user drag antenna heights and add, edit or delete obstacles; each change is written to the
 * terrain path file and reported through named LinkDelegate commands. All plotted values are in
 * display units (km and m, or mi and ft), chosen by isMetric.
 */
using ALLATIA.Core;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.Link;
using allatia.pathProfile;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using allatia;
using allatia.geoMap;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using ALLATIA.Core.PropModel;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using ClutterPathInfo = ALLATIA.Core.Link.PathLossInfo.ClutterPathInfo;
using GcvrProperties = allatia.gcvrAttn.GcvrProperties;

namespace BraleVio.Studies.Link
{
    public partial class LinkChart : UserControl
    {
        #region --  Fields --
        /// <summary>
        /// Host callback, invoked with a command name such as "TerrainPathRebuild" and an optional
        /// argument list. The mouse and menu handlers call it without a null check, so
        /// SetupLinkDelegate must run before the user can interact with the chart.
        /// </summary>
        private LinkDelegate theLinkDelegate;
        /// <summary>
        /// Cleared at the start of Init and UpdateDisplay and set again at the end of each
        /// PostPaint. MouseMove does nothing while it is false, so the link-area pixel bounds it
        /// tests are always the ones from the latest paint.
        /// </summary>
        private bool setupComplete;
        private ChartArea linkArea;
        private ChartArea signalArea;
        private Series terrainSeries;
        private Series clutterSeries;
        private Series pathSeries1;
        private Series pathSeries2;
        private Series pathSeries3;
        private Series fresnelSeries1_1;
        private Series fresnelSeries2_1;
        private Series fresnelSeries3_1;
        private Series fresnelSeries1_2;
        private Series fresnelSeries2_2;
        private Series fresnelSeries3_2;
        private Series fresnelSeries1_3;
        private Series fresnelSeries2_3;
        private Series fresnelSeries3_3;
        /// <summary>
        /// Two entries built by Init: [0] is the Tx total height and [1] the Rx total height, both
        /// terrain plus antenna in display units. Dragging, the auto-height search and the endpoint
        /// clamping in MouseUp all write here, and the path and Fresnel series are drawn from these
        /// values.
        /// </summary>
        private List<double> pathYTrueValues;
        /// <summary>
        /// Shared scratch reference that SetAxisYForAllSeries and UpdateFresnelSeries reassign on
        /// each pass of their loops; it holds no lasting state.
        /// </summary>
        private Series fresnelSeries;
        private Series buildingSeries;
        private Series curvedYAxisSeries;
        private Series tempLineSeries;
        /// <summary>
        /// Current interaction mode; MouseDown branches on it, and most completed gestures set it
        /// back to NONE and tell the host with "ResetZoomMoveAdd".
        /// </summary>
        private ZoomMoveAddMode zoomMoveMode;
        private MoveTxRxEnum txRxMoveMode;
        private CurvedFlatDisplay curvedFlatDisplay;
        private TerrainPathFile terrainPathFile;
        /// <summary>
        /// Kept in step with clutterSeries: every clutter point added also appends its profile
        /// point here, so a clutter point index can be used to look up the terrain, clutter height
        /// and distance behind it in the tooltip.
        /// </summary>
        private List<TerrainPathPoint> clutterPathList;
        /// <summary>
        /// Each inner list is a run of triples read in steps of three: a distance in km, then two
        /// heights in meters (a base height and a height above it), converted to display units when
        /// drawn.
        /// </summary>
        private List<List<double>> buildingList;
        /// <summary>
        /// Tx and Rx coordinates, copied from the terrain path file in Init; GetLatLngFromDist uses
        /// them to map a chart distance back to a position.
        /// </summary>
        private double txLat;
        private double txLng;
        private double rxLat;
        private double rxLng;
        /// <summary>
        /// Antenna heights above terrain in display units; Init converts the caller's meters, and
        /// dragging or UpdateAfterTxRxMoveEndPoints recompute them from pathYTrueValues minus the
        /// stored terrain heights.
        /// </summary>
        private double txAntHeight;
        private double rxAntHeight;
        private double txTerrainHt;
        private double rxTerrainHt;
        /// <summary>
        /// Passed unchanged to the Fresnel helpers; BestSignalMovingTxRx divides it by 1000 inside
        /// its Fresnel radius formula.
        /// </summary>
        private double txFreq;
        /// <summary>
        /// Received signal level; a value of exactly -300 with a non-empty terrain file leaves
        /// every Fresnel series blank.
        /// </summary>
        private double rxSignalLevel;
        /// <summary>
        /// Link length in km; converted with XToUnits wherever it is plotted, and used to turn
        /// obstacle distances around when the link runs in reverse.
        /// </summary>
        private double rxDist;
        private PropModel propModel;
        private Brush buildingBrush;
        private bool showBuilding;
        private System.Drawing.Color noLandUseColor;
        private bool showClutter;
        private ALLATIAColorMap groundCoverColorMap;
        private Brush groundCoverBrush;
        /// <summary>
        /// Extra k-factors for the second and third signal lines. A value of 0 makes
        /// SetAxisYForAllSeries and UpdateFresnelSeries skip that k-factor's three Fresnel series
        /// entirely.
        /// </summary>
        private double kFactor2;
        private double kFactor3;
        private bool showKFactor2;
        private bool showKFactor3;
        private Pen kFactorPen2;
        private Pen kFactorPen3;
        /// <summary>
        /// Fresnel zone multipliers; each radius gets its own series per k-factor.
        /// BestSignalMovingTxRx uses only fresnelZoneRadius1 when searching for the clearance
        /// height.
        /// </summary>
        private double fresnelZoneRadius1;
        private double fresnelZoneRadius2;
        private double fresnelZoneRadius3;
        private bool showFresnelZone;
        private bool showFresnelZoneRadius1;
        private bool showFresnelZoneRadius2;
        private bool showFresnelZoneRadius3;
        private Pen fresnelPen;
        private Pen fresnelZoneRadiusPen1;
        private Pen fresnelZoneRadiusPen2;
        private Pen fresnelZoneRadiusPen3;
        private bool showSignalPath;
        private Pen signalPathPen;
        private bool showTerrainPath;
        private Pen terrainPathPen;
        private bool showObstacles;
        private Pen obstaclesPen;
        private bool showGrid;
        private Pen gridPen;
        private double gridVerticalScaleDivision;
        private bool gridUseVerticalScale;
        /// <summary>
        /// Pixel bounds of the link area, computed in PostPaint from the area's percent position
        /// and the chart size; MouseMove only reacts inside them.
        /// </summary>
        private int linkAreaXMin;
        private int linkAreaXMax;
        private int linkAreaYMin;
        private int linkAreaYMax;
        /// <summary>
        /// Obstacle hover menu; non-null only while it is shown. The next chart mouse move, or
        /// moving close to its own edge, closes it and sets it back to null.
        /// </summary>
        private ContextMenuStrip obstacleMenuStrip;
        public bool showDebugInfo;
        private PrintPageEventHandler _PrintPageEventHandler;
        /// <summary>
        /// When false, stored obstacle distances count from the other end, so every reader converts
        /// them with rxDist minus the stored distance before plotting or hit testing.
        /// </summary>
        private bool isLinkForward = true;
        /// <summary>
        /// Obstruction points in km and meters. The path and Fresnel builders walk them in list
        /// order, moving their segment start to each point in turn, so the drawn lines follow the
        /// list sequence.
        /// </summary>
        private List<ClutterPathInfo> obstructionDistHeights = new List<ClutterPathInfo>();
        private ALLATIA.Core.Tx.BaseStationInfo.ElevType txElevType = ALLATIA.Core.Tx.BaseStationInfo.ElevType.TRN_AND_BLDG;
        private ALLATIA.Core.Tx.BaseStationInfo.ElevType rxElevType = ALLATIA.Core.Tx.BaseStationInfo.ElevType.TRN_AND_BLDG;
        /// <summary>
        /// Index into pathSeries1 of the point being dragged, or -1 when no drag is active.
        /// MouseDown sets it, MouseMove moves that point, and MouseUp commits and clears it.
        /// </summary>
        private int txRxPos = -1;
        /// <summary>
        /// Last cursor position inside the plot, recorded by MouseMove when no drag is active.
        /// MouseDown reads this instead of its own event coordinates when picking terrain samples
        /// and obstacle locations.
        /// </summary>
        private Point lastMouseMovePoint = Point.Empty;
        /// <summary>
        /// When true, clutter heights are added to terrain in the clearance curve that
        /// BestSignalMovingTxRx tries to clear.
        /// </summary>
        private bool includeClutterHt = true;
        /// <summary>
        /// Index of the user obstacle drawn with the thick highlight pen, or -1 for none; MouseMove
        /// sets it while hovering an obstacle.
        /// </summary>
        private int ObstacleHiLightPos = -1;
        /// <summary>
        /// Refreshed from the map preferences on each Init; every unit conversion and axis title
        /// depends on it.
        /// </summary>
        private bool isMetric = true;
        /// <summary>
        /// Printing state kept between PrintPage calls so a chart that does not fit on the current
        /// page can be drawn on the next one.
        /// </summary>
        private PrintStatusTypes _CurPrintStatus = PrintStatusTypes.DONE;
        #endregion

        #region --  Constructor --
        /// <summary>
        /// The designer code creates the chart, its two areas, five legends and eighteen named
        /// series, which Init later looks up by name.
        /// </summary>
        public LinkChart()
        {
            InitializeComponent();

            // Delays are in milliseconds. The newToolTip field initializer runs before this
            // constructor body, so the object already exists here.
            newToolTip.AutoPopDelay = 1000;
            newToolTip.InitialDelay = 500;
            newToolTip.ReshowDelay = 200;
        }

        /// <summary>
        /// Write-only. The previous handler is removed before the new one is stored and added, so
        /// repeated sets never leave two handlers on the print document; removing a null handler
        /// does nothing.
        /// </summary>
        public PrintPageEventHandler PrintPageEventHandler
        {
            set
            {
                _Chart.Printing.PrintDocument.PrintPage -= _PrintPageEventHandler;
                _PrintPageEventHandler = value;
                _Chart.Printing.PrintDocument.PrintPage += _PrintPageEventHandler;
            }
        }
        public PrintDocument PrintDocument
        {
            get { return _Chart.Printing.PrintDocument; }
            set { _Chart.Printing.PrintDocument = value; }
        }
        #endregion

        #region --  Properties --
        public double TxLat
        {
            get { return txLat; }
        }
        public double TxLng
        {
            get { return txLng; }
        }
        public double RxLat
        {
            get { return rxLat; }
        }
        public double RxLng
        {
            get { return rxLng; }
        }
        /// <summary>
        /// Reads pathYTrueValues directly, so it is valid only after an Init whose terrain file had
        /// at least two points.
        /// </summary>
        public double TxTotalHeight
        {
            get { return pathYTrueValues[0]; }
        }
        /// <summary>
        /// Link length in km, read and written by the host; Init does not set it, so the host must
        /// supply it before the path series are drawn.
        /// </summary>
        public double RxDist
        {
            get { return rxDist; }
            set { rxDist = value; }
        }
        /// <summary>
        /// Write-only: chooses whether a drag in MOVETXRX mode changes the Tx end (ChangeTxHt) or
        /// the Rx end (ChangeRxHt).
        /// </summary>
        public MoveTxRxEnum TxRxMoveMode
        {
            set { txRxMoveMode = value; }
        }
        public TerrainPathFile TerrainPathFile
        {
            get { return terrainPathFile; }
        }
        /// <summary>
        /// Same precondition as TxTotalHeight; reads the Rx entry of pathYTrueValues.
        /// </summary>
        public double RxTotalHeight
        {
            get { return pathYTrueValues[1]; }
        }
        public double TxAntHeight
        {
            get { return txAntHeight; }
            set { txAntHeight = value; }
        }
        public double RxAntHeight
        {
            get { return rxAntHeight; }
            set { rxAntHeight = value; }
        }
        /// <summary>
        /// Terrain heights under Tx and Rx in display units. Init adds the antenna heights to
        /// these, so they must be set before Init is called.
        /// </summary>
        public double TxTerrainHt
        {
            get { return txTerrainHt; }
            set { txTerrainHt = value; }
        }
        public double RxTerrainHt
        {
            get { return rxTerrainHt; }
            set { rxTerrainHt = value; }
        }
        public ALLATIA.Core.Tx.BaseStationInfo.ElevType TxElevType
        {
            get { return txElevType; }
            set { txElevType = value; }
        }
        public ALLATIA.Core.Tx.BaseStationInfo.ElevType RxElevType
        {
            get { return rxElevType; }
            set { rxElevType = value; }
        }
        public List<ClutterPathInfo> ObstacleDistHeights
        {
            get { return obstructionDistHeights; }
            set { obstructionDistHeights = value; }
        }
        /// <summary>
        /// Number of profile points in the terrain file; terrainPathFile is only assigned in Init.
        /// </summary>
        public int PathCount
        {
            get { return terrainPathFile.Count; }
        }
        /// <summary>
        /// True when either axis of the link area is currently showing a zoomed view.
        /// </summary>
        public bool IsZoomed
        {
            get { return linkArea.AxisX.ScaleView.IsZoomed || linkArea.AxisY.ScaleView.IsZoomed; }
        }
        public ZoomMoveAddMode ZoomMoveMode
        {
            get { return zoomMoveMode; }
        }
        public bool ShowBuilding
        {
            set { showBuilding = value; }
        }
        public Brush BuildingBrush
        {
            set { buildingBrush = value; }
        }
        public Brush GroundCoverBrush
        {
            set { groundCoverBrush = value; }
        }
        public System.Drawing.Color NoLandUseColor
        {
            set { noLandUseColor = value; }
        }
        public bool ShowClutter
        {
            set { showClutter = value; }
        }
        public double KFactor2
        {
            set { kFactor2 = value; }
        }
        public double KFactor3
        {
            set { kFactor3 = value; }
        }
        public bool ShowKFactor2
        {
            set { showKFactor2 = value; }
        }
        public bool ShowKFactor3
        {
            set { showKFactor3 = value; }
        }
        public Pen KFactorPen2
        {
            set { kFactorPen2 = value; }
        }
        public Pen KFactorPen3
        {
            set { kFactorPen3 = value; }
        }
        public double FresnelZoneRadius1
        {
            set { fresnelZoneRadius1 = value; }
        }
        public double FresnelZoneRadius2
        {
            set { fresnelZoneRadius2 = value; }
        }
        public double FresnelZoneRadius3
        {
            set { fresnelZoneRadius3 = value; }
        }
        public bool ShowFresnelZoneRadius1
        {
            set { showFresnelZoneRadius1 = value; }
        }
        public bool ShowFresnelZoneRadius2
        {
            set { showFresnelZoneRadius2 = value; }
        }
        public bool ShowFresnelZoneRadius3
        {
            set { showFresnelZoneRadius3 = value; }
        }
        public bool ShowFresnelZone
        {
            set { showFresnelZone = value; }
        }
        public Pen FresnelZoneRadiusPen1
        {
            set { fresnelZoneRadiusPen1 = value; }
        }
        public Pen FresnelZoneRadiusPen2
        {
            set { fresnelZoneRadiusPen2 = value; }
        }
        public Pen FresnelZoneRadiusPen3
        {
            set { fresnelZoneRadiusPen3 = value; }
        }
        public Pen FresnelPen
        {
            set { fresnelPen = value; }
        }
        public bool ShowSignalPath
        {
            set { showSignalPath = value; }
        }
        public Pen SignalPathPen
        {
            set { signalPathPen = value; }
        }
        public bool ShowTerrainPath
        {
            set { showTerrainPath = value; }
        }
        public Pen TerrainPathPen
        {
            set { terrainPathPen = value; }
        }
        public bool ShowObstacles
        {
            set { showObstacles = value; }
        }
        public Pen ObstaclesPen
        {
            set { obstaclesPen = value; }
        }
        public bool ShowGrid
        {
            set { showGrid = value; }
        }
        public Pen GridPen
        {
            set { gridPen = value; }
        }
        public double GridVerticalScaleDivision
        {
            set { gridVerticalScaleDivision = value; }
        }
        public bool GridUseVerticalScale
        {
            set { gridUseVerticalScale = value; }
        }
        /// <summary>
        /// Writes straight into linkArea, which Init assigns, so this setter needs Init to have run
        /// first.
        /// </summary>
        public Font GraphLabelFontX
        {
            set { linkArea.AxisX.LabelStyle.Font = value; }
        }
        public Font GraphLabelFontY
        {
            set { linkArea.AxisY.LabelStyle.Font = value; }
        }
        #endregion

        #region --  Private Methods --
        /// <summary>
        /// Must be called before any mouse interaction, because the handlers invoke the delegate
        /// without checking it.
        /// </summary>
        public void SetupLinkDelegate(LinkDelegate linkDelegate)
        {
            theLinkDelegate = linkDelegate;
        }

        /// <summary>
        /// Looks up the chart title named "Title". An empty or whitespace title removes it if
        /// present; any other text creates it once and updates its text on later calls.
        /// </summary>
        public void UpdateTitle(string title)
        {
            Title cTitle = _Chart.Titles.FindByName("Title");
            if (string.IsNullOrWhiteSpace(title))
            {
                if (cTitle != null)
                {
                    _Chart.Titles.Remove(cTitle);
                }
            }
            else
            {
                if (cTitle == null)
                {
                    // Created once with a bold 11.25 pt font and the name used by the lookup
                    // above, so later calls reuse the same title object.
                    cTitle = new Title()
                    {
                        Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold,
                        GraphicsUnit.Point, 0),
                        Name = "Title"
                    };
                    _Chart.Titles.Add(cTitle);
                }

                cTitle.Text = title;
            }
        }

        // Should be called once per page with new parameters. Does setup. 
        // All other changes are handled with UpdateDisplay()
        public void Init(string title, double txAntHtInMeters, double rxAntHtInMeters,
            double txFreq, double rxSignalLvl, PropModel propModel,
            TerrainPathFile terrainPathFile,
            List<List<double>> buildingList,
            ALLATIAColorMap groundCoverColorMap,
            bool linkIsForward)
        {
            // Blocks MouseMove until the next PostPaint has recomputed the link-area bounds.
            setupComplete = false;
            // Must be read before the antenna heights are converted below, since YToUnits and
            // XToUnits branch on it.
            isMetric = (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC);
            this.txLat = terrainPathFile.TxLat;
            this.txLng = terrainPathFile.TxLng;
            this.rxLat = terrainPathFile.RxLat;
            this.rxLng = terrainPathFile.RxLng;

            // The caller passes meters; the chart keeps display units, e.g. 30 m becomes about
            // 98.43 ft in imperial mode.
            this.txAntHeight = this.YToUnits(txAntHtInMeters);
            this.rxAntHeight = this.YToUnits(rxAntHtInMeters);
            this.txFreq = txFreq;
            this.rxSignalLevel = rxSignalLvl;
            this.propModel = propModel;
            this.terrainPathFile = terrainPathFile;
            this.buildingList = buildingList;
            this.groundCoverColorMap = groundCoverColorMap;
            this.isLinkForward = linkIsForward;

            // Any drag in progress is abandoned when a new link is loaded.
            this.txRxPos = -1;
            UpdateTitle(title);

            // linkArea is first assigned here; every later method and several property setters
            // depend on it.
            linkArea = _Chart.ChartAreas["_ChartAreaLink"];
            if (isMetric)
            {
                linkArea.AxisX.Title = "Distance (km)";
            }
            else
            {
                linkArea.AxisX.Title = "Distance (mi)";
            }
            // Provisional limits. The Y minimum of double.MaxValue is a marker that
            // UpdateClutterSeries checks, falling back to a clutter floor of -100 instead of
            // deriving one from the axis.
            linkArea.AxisX.Minimum = 0;
            linkArea.AxisX.Maximum = 14;
            linkArea.AxisY.Minimum = double.MaxValue;

            if (isMetric)
            {
                linkArea.AxisY.Title = "Elevation (m)";
            }
            else
            {
                linkArea.AxisY.Title = "Elevation (ft)";
            }
            // Axis title fonts; the printing and bitmap methods enlarge these temporarily and
            // restore the saved objects afterwards.
            linkArea.AxisX.TitleFont = new Font("Arial", 10);
            linkArea.AxisY.TitleFont = new Font("Arial", 10);

            // Set Grid Properties stuff
            linkArea.AxisX.MajorGrid.LineColor = gridPen.Color;
            // Both grids take the grid pen's color and dash style; the width is truncated to an
            // integer with a minimum of 1, so a 0.5 pen still gives 1-pixel lines. gridPen must be
            // set before Init.
            linkArea.AxisY.MajorGrid.LineColor = gridPen.Color;
            linkArea.AxisX.MajorGrid.LineDashStyle = PenDashStyleToChart(gridPen.DashStyle);
            linkArea.AxisY.MajorGrid.LineDashStyle = PenDashStyleToChart(gridPen.DashStyle);
            linkArea.AxisX.MajorGrid.LineWidth = (int)gridPen.Width < 1 ? 1 : (int)gridPen.Width;
            linkArea.AxisY.MajorGrid.LineWidth = (int)gridPen.Width < 1 ? 1 : (int)gridPen.Width;

            // With showGrid off, the whole Y axis (labels and grid) is hidden, not just the grid
            // lines.
            linkArea.AxisY.Enabled = showGrid ? AxisEnabled.True : AxisEnabled.False;
            // Labels show at most two decimals, e.g. 3.14159 appears as 3.14.
            linkArea.AxisX.LabelStyle.Format = "#.##";

            // Configure and populate initial series data
            this.terrainSeries = _Chart.Series["_SeriesTerrain"];
            UpdateTerrainSeries();

            buildingSeries = _Chart.Series["_SeriesBuilding"];
            UpdateBuildingSeries();

            // Besides filling points, this assigns the clutterSeries field, so it must run before
            // clutterSeries is read further down.
            UpdateClutterSeries();

            // Path and Fresnel series are bound here, before UpdatePathSeries and
            // UpdateFresnelSeries use them.
            pathSeries1 = _Chart.Series["_SeriesPath1"];
            pathSeries2 = _Chart.Series["_SeriesPath2"];
            pathSeries3 = _Chart.Series["_SeriesPath3"];
            fresnelSeries1_1 = _Chart.Series["_SeriesFresnel1_1"];
            fresnelSeries2_1 = _Chart.Series["_SeriesFresnel2_1"];
            fresnelSeries3_1 = _Chart.Series["_SeriesFresnel3_1"];
            fresnelSeries1_2 = _Chart.Series["_SeriesFresnel1_2"];
            fresnelSeries2_2 = _Chart.Series["_SeriesFresnel2_2"];
            fresnelSeries3_2 = _Chart.Series["_SeriesFresnel3_2"];
            fresnelSeries1_3 = _Chart.Series["_SeriesFresnel1_3"];
            fresnelSeries2_3 = _Chart.Series["_SeriesFresnel2_3"];
            fresnelSeries3_3 = _Chart.Series["_SeriesFresnel3_3"];
            this.tempLineSeries = _Chart.Series["_TempLineSeries"];

            // Index of the last profile point; with fewer than two points pathYTrueValues is not
            // built and the path series are left as they were.
            int size = terrainPathFile.Count - 1;
            if (size > 0)
            {
                // IMPORTANT NOTE: YES, we are retaining the Tx and Rx Antenna heights and YES we
                // are adding the Tx- and Rx-height into the 'pathYTrueValues'. This is
                // done so that we can test (in 'BestSignalMovingTxRx()') how changing
                // the Tx and Rx heights affects the signal level.
                pathYTrueValues = new List<double>();
                // X range spans the first to the last profile distance, which the path builders
                // use to size their end shift.
                linkArea.AxisX.Minimum = terrainPathFile[0].DistanceInUnits;
                linkArea.AxisX.Maximum = terrainPathFile[size].DistanceInUnits;
                // Total height = terrain under the antenna plus antenna height, e.g. 120 m terrain
                // and 30 m antenna give 150 m at the Tx end.
                double tempHt = this.txTerrainHt;
                pathYTrueValues.Add(tempHt + this.txAntHeight);
                tempHt = this.rxTerrainHt;
                pathYTrueValues.Add(tempHt + this.rxAntHeight);
                UpdatePathSeries();
            }
            // The no-obstruction Fresnel case reads pathSeries1's first point for its start
            // height, so the path series must be filled first.
            UpdateFresnelSeries();

            this.curvedYAxisSeries = _Chart.Series["_SeriesCurvedYAxis"];

            // The signal area is hidden by the designer settings but its X range and interval are
            // kept equal to the link area's.
            this.signalArea = _Chart.ChartAreas["_ChartAreaSignal"];
            Legend legend = _Chart.Legends["_LegendSignal"];
            legend.Enabled = false;
            this.signalArea.AxisX.Minimum = linkArea.AxisX.Minimum;
            this.signalArea.AxisX.Maximum = linkArea.AxisX.Maximum;
            this.signalArea.AxisY.Title = "Signal level (dBmW)";

            // Starts from the highest point of the main signal line and raises it to the clutter
            // or terrain maximum when those are higher; a maximum of 500 gives an axis top of 600
            // here, before SetAxisYForAllSeries recomputes the Y range.
            double max = pathSeries1.Points.FindMaxByValue().YValues[0];
            if (clutterSeries.Points.Count > 0 && clutterSeries.Points.FindMaxByValue().YValues[0] > max)
            {
                max = clutterSeries.Points.FindMaxByValue().YValues[0];
            }
            if (terrainSeries.Points.Count > 0 && terrainSeries.Points.FindMaxByValue().YValues[0] > max)
            {
                max = terrainSeries.Points.FindMaxByValue().YValues[0];
            }
            linkArea.AxisY.Maximum = max * 1.2;
            // X always starts at 0 after the path series have been placed.
            linkArea.AxisX.Minimum = 0;

            // Set the initial Interval (makes the ticks look easier to use)
            linkArea.AxisX.Interval = CalcMajorTicMarks(0, linkArea.AxisX.Maximum, 10);

            linkArea.AxisX.MinorTickMark.Enabled = true;
            linkArea.AxisY.MinorTickMark.Enabled = true;

            signalArea.AxisY.Interval = linkArea.AxisY.Interval;
            this.signalArea.AxisX.Minimum = 0;
            this.signalArea.AxisX.Interval = linkArea.AxisX.Interval;

            // Final Y range, covering path, terrain, clutter, buildings and Fresnel series.
            SetAxisYForAllSeries();

            // Vertical alignment makes the hidden signal area share the link area's inner plot so
            // both X axes line up.
            linkArea.InnerPlotPosition.Auto = true;
            signalArea.InnerPlotPosition.Auto = true;
            signalArea.AlignmentOrientation = AreaAlignmentOrientations.Vertical;
            signalArea.AlignmentStyle = AreaAlignmentStyles.All;
            signalArea.AlignWithChartArea = "_ChartAreaLink";

            _Chart.GetToolTipText += new EventHandler<ToolTipEventArgs>(this._Chart_GetToolTipText);

            // Forces the pending repaint to run now; its PostPaint builds the Fresnel and curved
            // grid series, draws the obstacles and sets setupComplete.
            _Chart.Update();
        }

        // Can be called many times to update the chart and display setups.
        // Does not zero out terrainPathFile or buildingList. The call may have been made by the 
        // Dialog that collected the information.
        public void UpdateDisplay(ZoomMoveAddMode zoomMoveMode, CurvedFlatDisplay curvedFlatDisplay, ALLATIAColorMap groundCoverColorMap)
        {
            // Mouse moves are ignored until the next PostPaint has rebuilt the chart under the new
            // settings.
            setupComplete = false;
            this.groundCoverColorMap = groundCoverColorMap;
            this.txRxPos = -1;
            this.zoomMoveMode = zoomMoveMode;

            // Range selection with the mouse is only available in ZOOM2POINTS mode; the cursor
            // then snaps to a twentieth of the axis maximum, e.g. 0.7 km steps on a 14 km axis.
            linkArea.CursorX.IsUserSelectionEnabled = (zoomMoveMode == ZoomMoveAddMode.ZOOM2POINTS);
            linkArea.CursorY.IsUserSelectionEnabled = (zoomMoveMode == ZoomMoveAddMode.ZOOM2POINTS);
            if (zoomMoveMode == ZoomMoveAddMode.ZOOM2POINTS)
            {
                linkArea.CursorX.Interval = ((double)linkArea.AxisX.Maximum / 20);
            }

            this.curvedFlatDisplay = curvedFlatDisplay;
            // Visibility flags are applied before the points are rebuilt; UpdateTerrainSeries also
            // checks showTerrainPath on its own.
            this.terrainSeries.Enabled = showTerrainPath;
            this.clutterSeries.Enabled = showClutter;
            this.pathSeries1.Enabled = showSignalPath;
            // Straight horizontal grid lines are only shown for flat earth; in curved mode
            // UpdateCurvedYAxisSeries draws bent grid lines instead.
            this.linkArea.AxisY.MajorGrid.Enabled = curvedFlatDisplay == CurvedFlatDisplay.FLATEARTH;

            terrainSeries.Points.Clear();
            clutterSeries.Points.Clear();
            buildingSeries.Points.Clear();
            // In the other cases UpdateFresnelSeries, run from PostPaint, clears and refills each
            // series whose k-factor is non-zero.
            if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH && obstructionDistHeights.Count > 0)
            {
                fresnelSeries1_1.Points.Clear();
                fresnelSeries2_1.Points.Clear();
                fresnelSeries3_1.Points.Clear();
                fresnelSeries1_2.Points.Clear();
                fresnelSeries2_2.Points.Clear();
                fresnelSeries3_2.Points.Clear();
                fresnelSeries1_3.Points.Clear();
                fresnelSeries2_3.Points.Clear();
                fresnelSeries3_3.Points.Clear();
            }
            UpdatePathSeries();

            UpdateTerrainSeries();
            UpdateClutterSeries();
            UpdateBuildingSeries();

            // Recomputed after all series are rebuilt, since it reads the point values of each of
            // them.
            SetAxisYForAllSeries();

            // Schedules a repaint; its PostPaint then rebuilds the Fresnel and curved grid series
            // for the new display mode.
            _Chart.Invalidate();               // This prompts the chart to refresh...it's like "Draw" in Java
        }

        /// <summary>
        /// Returns both axes of the link area to their full, unzoomed view.
        /// </summary>
        public void ZoomReset()
        {
            linkArea.AxisX.ScaleView.ZoomReset();
            linkArea.AxisY.ScaleView.ZoomReset();
        }

        // SEE ALSO UpdateFresnelSeries() ... 
        private void SetAxisYForAllSeries()
        {
            // Sentinels: if no series contributes a value they stay at these extremes and are
            // turned into 0 below.
            double overallMin = double.MaxValue;
            double overallMax = double.MinValue;
            Series[] pathSeriesArr = { pathSeries1, pathSeries2, pathSeries3 };
            string[] fresnelSeriesName = { "_SeriesFresnel1_1", "_SeriesFresnel1_2", "_SeriesFresnel1_3",
                    "_SeriesFresnel2_1", "_SeriesFresnel2_2", "_SeriesFresnel2_3",
                    "_SeriesFresnel3_1", "_SeriesFresnel3_2", "_SeriesFresnel3_3"};
            // Parallel to the name table: k-factor kNum uses names kNum*3 to kNum*3+2, e.g. kNum 1
            // with radius 2 (index 2) picks entry 5, "_SeriesFresnel2_3".
            double[] KFactorArr = { propModel.KFactor, kFactor2, kFactor3 };
            bool[] showFresnelZoneRadiusArr = { showFresnelZoneRadius1, showFresnelZoneRadius2, showFresnelZoneRadius3 };

            double min = 0;
            double max = 0;
            for (int pathNum = 0; pathNum < pathSeriesArr.Length; pathNum++)
            {
                Series S = pathSeriesArr[pathNum];
                if (S.Points.Count > 0)
                {
                    min = S.Points.FindMinByValue().YValues[0];
                    if (min < overallMin)
                    {
                        overallMin = min;
                    }
                    max = S.Points.FindMaxByValue().YValues[0];
                    if (max > overallMax)
                    {
                        overallMax = max;
                    }
                }
            }
            if (terrainSeries.Points.Count > 0)
            {
                min = terrainSeries.Points.FindMinByValue().YValues[0];
                if (min < overallMin) overallMin = min;
                max = terrainSeries.Points.FindMaxByValue().YValues[0];
                if (max > overallMax) overallMax = max;
            }
            if (clutterSeries.Points.Count > 0)
            {
                min = clutterSeries.Points.FindMinByValue().YValues[0];
                if (min < overallMin) overallMin = min;
                max = clutterSeries.Points.FindMaxByValue().YValues[0];
                if (max > overallMax) overallMax = max;
            }
            // Building points are range values, so the minimum comes from the first Y value while
            // the maximum is taken from each point's second (upper) Y value.
            if (buildingSeries.Points.Count > 0)
            {
                min = buildingSeries.Points.FindMinByValue().YValues[0];
                if (min < overallMin) overallMin = min;
                for (int n = 0; n < buildingSeries.Points.Count; n++)
                {
                    if (buildingSeries.Points[n].YValues[1] > overallMax)
                    {
                        overallMax = buildingSeries.Points[n].YValues[1];
                    }
                }
            }

            // Only k-factors with a non-zero value contribute, matching the series
            // UpdateFresnelSeries fills.
            for (int kNum = 0; kNum < KFactorArr.Length; kNum++)
            {
                double kFacVal = KFactorArr[kNum];
                if (kFacVal != 0)
                {
                    for (int size = 0; size < showFresnelZoneRadiusArr.Length; size++)
                    {
                        fresnelSeries = _Chart.Series[fresnelSeriesName[kNum * 3 + size]];
                        if (fresnelSeries.Points.Count > 0)
                        {
                            min = fresnelSeries.Points.FindMinByValue().YValues[0];
                            if (min < overallMin)
                            {
                                overallMin = min;
                            }
                            max = fresnelSeries.Points.FindMaxByValue().YValues[0];
                            if (max > overallMax)
                            {
                                overallMax = max;
                            }
                        }
                    }
                }
            }

            // add a little space so the labels don't run off the display
            overallMax = overallMax + ((overallMax - overallMin) * 0.2);

            linkArea.AxisY.MinorTickMark.Enabled = true;
            if (overallMin == double.MaxValue)
            {
                overallMin = 0;
            }
            if (overallMax == double.MinValue)
            {
                overallMax = 0;
            }

            // When both limits are zero (nothing plotted) the axis falls back to a fixed 0 to 100
            // range.
            if (overallMax != 0 || overallMin != 0)
            {
                // Rounds the minimum down to a multiple of 10, e.g. 103.7 becomes 100 and -3
                // becomes -10.
                double rDown = Math.Floor(overallMin / 10) * 10;
                linkArea.AxisY.Minimum = (int)rDown;
                // Fixed vertical scale: exactly ten divisions above the rounded minimum, e.g.
                // minimum 100 with division 50 gives a top of 600 and a tick every 50, whatever
                // the data maximum is.
                if (gridUseVerticalScale && overallMax - linkArea.AxisY.Minimum > 0)
                {
                    double range10 = gridVerticalScaleDivision * 10;
                    linkArea.AxisY.Maximum = linkArea.AxisY.Minimum + range10;
                    linkArea.AxisY.MinorTickMark.Enabled = false;
                    linkArea.AxisY.Interval = gridVerticalScaleDivision;
                }
                else
                {
                    // Rounds the top up to a multiple of 10, e.g. 457.2 becomes 460; with a
                    // minimum of 100 the 360 span gives a tick interval of 25.
                    double rUp = (int)(Math.Ceiling(overallMax / 10) * 10);
                    linkArea.AxisY.Maximum = rUp;
                    // Set the initial Interval (makes the ticks look easier to use)
                    linkArea.AxisY.Interval = CalcMajorTicMarks(linkArea.AxisY.Minimum, linkArea.AxisY.Maximum, 10);
                }
            }
            else
            {
                linkArea.AxisY.Minimum = 0;
                linkArea.AxisY.Maximum = 100;
                linkArea.AxisY.MinorTickMark.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the top of the fixed vertical scale when that mode is on, otherwise
        /// double.MaxValue, so callers can clamp drawing to it without a separate check.
        /// </summary>
        private double GetMaxYForChart()
        {
            double retMax = double.MaxValue;

            if (gridUseVerticalScale && (linkArea.AxisY.Maximum - linkArea.AxisY.Minimum) > 0)
            {
                double range10 = gridVerticalScaleDivision * 10;
                retMax = linkArea.AxisY.Minimum + range10;
            }

            return retMax;
        }

        /// <summary>
        /// Cleared on every call; in curved-earth mode it draws one bent grid line per Y interval
        /// from the axis minimum up to the maximum, each with 200 points, using the grid pen's
        /// color and a width of at least 1.
        /// </summary>
        private void UpdateCurvedYAxisSeries()
        {
            curvedYAxisSeries.Points.Clear();
            if (this.curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
            {
                int numPtsForSeries = 200;
                System.Drawing.Color gridColor = gridPen.Color;
                int gridLineWidth = (int)gridPen.Width;
                if (gridLineWidth < 1)
                {
                    gridLineWidth = 1;
                }

                ChartDashStyle chartDashStyle = ChartDashStyle.Solid;
                // For this series ModifySeriesWithEffEarth ignores the start and end Y passed here
                // and loops over the axis values itself.
                ModifySeriesWithEffEarth(curvedYAxisSeries, numPtsForSeries, gridColor, gridLineWidth, chartDashStyle,
                    terrainPathFile[0].DistanceInUnits, terrainPathFile[terrainPathFile.Count - 1].DistanceInUnits,
                    linkArea.AxisY.Minimum, 0,
                    propModel.KFactor);
                Console.WriteLine("UpdateCurvedYAxisSeries() lineWidth:" + gridLineWidth);
            }
        }

        /// <summary>
        /// Chooses the builder for the current display mode; PostPaint does not call this, so it
        /// runs only from Init, UpdateDisplay and the height-changing paths.
        /// </summary>
        private void UpdatePathSeries()
        {
            if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
            {
                UpdatePathSeriesCurvedEarth();
            }
            else
            {
                UpdatePathSeriesFlatEarth();
            }
            // Rebuilding can change the point count, so a drag index above 1 is moved onto the new
            // last point, the Rx end.
            if (txRxPos > 1)
            {
                txRxPos = pathSeries1.Points.Count - 1;
            }
        }

        /// <summary>
        /// Builds one line per k-factor: the first uses the propagation model's k-factor and is
        /// always drawn, the other two only when their show flags are set. Each line bends by its
        /// own k-factor's effective-earth curve.
        /// </summary>
        private void UpdatePathSeriesFlatEarth()
        {
            Series[] pathSeriesArr = { pathSeries1, pathSeries2, pathSeries3 };
            double[] KFactorArr = { propModel.KFactor, kFactor2, kFactor3 };
            bool[] showKFactorArr = { true, showKFactor2, showKFactor3 };
            Pen[] penArr = { signalPathPen, kFactorPen2, kFactorPen3 };
            for (int pnum = 0; pnum < pathSeriesArr.Length; pnum++)
            {
                Series series = pathSeriesArr[pnum];
                // Chart borders take whole pixels, so pen widths below 1 are raised to 1.
                int lineWidth = (int)penArr[pnum].Width;
                if (lineWidth < 1)
                {
                    lineWidth = 1;
                }
                ChartDashStyle chartDashStyle = PenDashStyleToChart(penArr[pnum].DashStyle);
                double kFactor = KFactorArr[pnum];
                series.Points.Clear();
                if (showKFactorArr[pnum])
                {
                    // Just a little shift of the points to will "MIMIC" the endpoints
                    double leftShift = (linkArea.AxisX.Maximum - linkArea.AxisX.Minimum) / (_Chart.Width / 2);

                    // Without obstructions a single curved line of 100 points runs from the Tx to
                    // the Rx height.
                    if (obstructionDistHeights == null || obstructionDistHeights.Count == 0)
                    {
                        ModifySeriesWithEffEarth(series, 100, penArr[pnum].Color, lineWidth, chartDashStyle, XToUnits(terrainPathFile[0].DistanceInUnits) + leftShift,
                                XToUnits(this.rxDist) - leftShift, pathYTrueValues[0], pathYTrueValues[1], kFactor);
                    }
                    else
                    {
                        series.Points.AddXY(terrainPathFile[0].DistanceInUnits + leftShift, pathYTrueValues[0]);
                        series.Points[series.Points.Count - 1].Color = penArr[pnum].Color;
                        series.Points[series.Points.Count - 1].BorderWidth = lineWidth;
                        series.Points[series.Points.Count - 1].BorderDashStyle = chartDashStyle;

                        double startX = terrainPathFile[0].DistanceInUnits + leftShift;
                        double startY = pathYTrueValues[0];
                        double endX = XToUnits(this.rxDist);
                        // Full horizontal span of the line; each segment's point count is its
                        // length as a percentage of this.
                        double lastXDone = endX - leftShift - startX;
                        // Runs one step more than there are obstructions; the final step closes
                        // the line at the Rx end.
                        for (int i = 0; i <= obstructionDistHeights.Count; i++)
                        {
                            if (i == obstructionDistHeights.Count)
                            {
                                double obsX = endX - leftShift;
                                double obsY = pathYTrueValues[1];
                                double distanceToEnd = obsX - startX;
                                // Short segments become a single straight point, e.g. on a 10 km
                                // span a 0.3 km segment is 3% and gets one point, while a 2.5 km
                                // segment is 25% and gets 25 curve points.
                                double percentDistance = (distanceToEnd / lastXDone * 100);
                                if (percentDistance < 5)
                                {
                                    series.Points.AddXY(obsX, obsY);
                                    series.Points[series.Points.Count - 1].Color = penArr[pnum].Color;
                                    series.Points[series.Points.Count - 1].BorderWidth = lineWidth;
                                    series.Points[series.Points.Count - 1].BorderDashStyle = chartDashStyle;
                                }
                                else
                                {
                                    int numPtsToCreate = (int)percentDistance;
                                    ModifySeriesWithEffEarth(series, numPtsToCreate, penArr[pnum].Color, lineWidth,
                                        chartDashStyle, startX, obsX, startY, obsY, kFactor);
                                }
                            }
                            else
                            {
                                double obsX = XToUnits(obstructionDistHeights[i].obstructionDistance);
                                double obsY = YToUnits(obstructionDistHeights[i].obstructionHeight);
                                double distanceToThis = obsX - startX;
                                double percentDistance = (distanceToThis / lastXDone * 100);
                                if (percentDistance < 5)
                                {
                                    series.Points.AddXY(obsX, obsY);
                                    series.Points[series.Points.Count - 1].Color = penArr[pnum].Color;
                                    series.Points[series.Points.Count - 1].BorderWidth = lineWidth;
                                    series.Points[series.Points.Count - 1].BorderDashStyle = chartDashStyle;
                                }
                                else
                                {
                                    int numPtsToCreate = (int)percentDistance;
                                    ModifySeriesWithEffEarth(series, numPtsToCreate, penArr[pnum].Color, lineWidth, chartDashStyle, startX, obsX, startY, obsY, kFactor);
                                }
                                // The next segment starts from this obstruction's top.
                                startX = obsX;
                                startY = obsY;
                            }
                        }
                        // Add an endcap on the right side. Need to be sure we are not 
                        // hitting the same point twice or the chart may go crazy
                        double finalX = endX - leftShift;
                        // Drops the last point if it is at or beyond the end X, so X keeps
                        // increasing before the final points are appended.
                        if (finalX <= series.Points[series.Points.Count - 1].XValue)
                        {
                            series.Points.RemoveAt(series.Points.Count - 1);
                        }
                        series.Points.AddXY(finalX, pathYTrueValues[1]);

                        // Add the second point at the same height for the endcaps
                        series.Points.AddXY(endX - leftShift, pathYTrueValues[1]);
                        series.Points[series.Points.Count - 1].Color = penArr[pnum].Color;
                        series.Points[series.Points.Count - 1].BorderWidth = lineWidth;
                        series.Points[series.Points.Count - 1].BorderDashStyle = chartDashStyle;
                    }

                    // Add the endpoint caps...
                    series.Points[0].MarkerStyle = MarkerStyle.Diamond;
                    series.Points[series.Points.Count - 1].MarkerStyle = MarkerStyle.Diamond;
                    series.Points[0].MarkerColor = System.Drawing.Color.OrangeRed;
                    series.Points[series.Points.Count - 1].MarkerColor = System.Drawing.Color.OrangeRed;
                    series.Points[0].MarkerSize = 8;
                    series.Points[series.Points.Count - 1].MarkerSize = 8;
                }
            }
        }


        /// <summary>
        /// In curved-earth mode only the first series is filled and the other two stay empty. It is
        /// drawn as straight segments from the Tx height through each obstruction top to the Rx
        /// height, all with the signal path pen.
        /// </summary>
        private void UpdatePathSeriesCurvedEarth()
        {
            int lineWidth = (int)signalPathPen.Width;
            if (lineWidth < 1)
            {
                lineWidth = 1;
            }
            ChartDashStyle chartDashStyle = PenDashStyleToChart(signalPathPen.DashStyle);
            Series[] pathSeriesArr = { pathSeries1, pathSeries2, pathSeries3 };
            for (int pnum = 0; pnum < pathSeriesArr.Length; pnum++)
            {
                Series series = pathSeriesArr[pnum];
                series.Points.Clear();
                if (pnum == 0 || curvedFlatDisplay != CurvedFlatDisplay.CURVEDEARTH)
                {
                    // Just a little shift of the points to will "MIMIC" the endpoints
                    double leftShift = (linkArea.AxisX.Maximum - linkArea.AxisX.Minimum) / (_Chart.Width / 2);

                    double xEnd = XToUnits(this.rxDist);
                    double startX = terrainPathFile[0].DistanceInUnits + leftShift;
                    double endX = xEnd - leftShift;
                    series.Points.AddXY(startX, pathYTrueValues[0]);
                    series.Points[series.Points.Count - 1].Color = signalPathPen.Color;
                    series.Points[series.Points.Count - 1].BorderWidth = lineWidth;
                    series.Points[series.Points.Count - 1].BorderDashStyle = chartDashStyle;

                    foreach (ClutterPathInfo distHep in obstructionDistHeights)
                    {
                        double obstrDistance = distHep.obstructionDistance;
                        double obsHt = distHep.obstructionHeight;
                        double obsX = XToUnits(obstrDistance);
                        double obsY = YToUnits(obsHt);
                        if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                        {
                            // The obstruction top is raised by the earth bulge at its distance so
                            // it sits on the curved terrain.
                            obsY += YToUnits(GetEffEarthUseAxisMinMax(obstrDistance, propModel.KFactor));
                        }

                        series.Points.AddXY(obsX, obsY);
                        series.Points[series.Points.Count - 1].Color = signalPathPen.Color;
                        series.Points[series.Points.Count - 1].BorderWidth = lineWidth;
                        series.Points[series.Points.Count - 1].BorderDashStyle = chartDashStyle;
                    }
                    series.Points.AddXY(endX, pathYTrueValues[1]);
                    series.Points[series.Points.Count - 1].Color = signalPathPen.Color;
                    series.Points[series.Points.Count - 1].BorderWidth = lineWidth;
                    series.Points[series.Points.Count - 1].BorderDashStyle = chartDashStyle;

                    // Add the endpoint caps...
                    series.Points[0].MarkerStyle = MarkerStyle.Diamond;
                    series.Points[series.Points.Count - 1].MarkerStyle = MarkerStyle.Diamond;
                    series.Points[0].MarkerColor = System.Drawing.Color.OrangeRed;
                    series.Points[series.Points.Count - 1].MarkerColor = System.Drawing.Color.OrangeRed;
                    series.Points[0].MarkerSize = 8;
                    series.Points[series.Points.Count - 1].MarkerSize = 8;
                }
            }
        }

        /// <summary>
        /// For each non-zero k-factor, all three radius series are cleared and then refilled where
        /// allowed: in curved mode only the first k-factor is drawn, and each line needs the master
        /// Fresnel flag, its radius flag and its k-factor flag.
        /// </summary>
        private void UpdateFresnelSeries()
        {
            double[] kFactorArr = { propModel.KFactor, kFactor2, kFactor3 };
            bool[] showKFactorArr = { true, showKFactor2, showKFactor3 };
            string[] fresnelSeriesName = { "_SeriesFresnel1_1", "_SeriesFresnel1_2", "_SeriesFresnel1_3",
                    "_SeriesFresnel2_1", "_SeriesFresnel2_2", "_SeriesFresnel2_3",
                    "_SeriesFresnel3_1", "_SeriesFresnel3_2", "_SeriesFresnel3_3"};
            bool[] showFresnelZoneRadiusArr = { showFresnelZoneRadius1, showFresnelZoneRadius2, showFresnelZoneRadius3 };
            Pen[] fresnelZoneRadiusPenArr = { fresnelZoneRadiusPen1, fresnelZoneRadiusPen2, fresnelZoneRadiusPen3 };
            double[] fresnelZoneRadiusArr = { fresnelZoneRadius1, fresnelZoneRadius2, fresnelZoneRadius3 };
            for (int kNum = 0; kNum < kFactorArr.Length; kNum++)
            {
                double kFacVal = kFactorArr[kNum];
                if (kFacVal != 0)
                {
                    for (int rNum = 0; rNum < showFresnelZoneRadiusArr.Length; rNum++)
                    {
                        fresnelSeries = _Chart.Series[fresnelSeriesName[kNum * 3 + rNum]];
                        fresnelSeries.Points.Clear();

                        if (curvedFlatDisplay != CurvedFlatDisplay.CURVEDEARTH || kNum == 0)
                        {
                            // Sometimes the signal is way off and we default to blank
                            if (!(terrainPathFile.Count > 0 && rxSignalLevel == -300))
                            {
                                if (showFresnelZone && showFresnelZoneRadiusArr[rNum] && showKFactorArr[kNum])
                                {
                                    // Width and dash come from the shared Fresnel pen while the
                                    // color comes from the pen for that radius.
                                    int fresnelZoneWidth = (int)fresnelPen.Width;
                                    if (fresnelZoneWidth < 1)
                                    {
                                        fresnelZoneWidth = 1;
                                    }
                                    System.Drawing.Color fresnelZoneColor = fresnelZoneRadiusPenArr[rNum].Color;
                                    ChartDashStyle fresnelChartDashStyle = PenDashStyleToChart(fresnelPen.DashStyle);
                                    double fresnelZoneRadius = fresnelZoneRadiusArr[rNum];
                                    UpdateFresnelForObstructions(fresnelSeries, kFacVal,
                                        fresnelZoneRadius, fresnelZoneColor, fresnelZoneWidth, fresnelChartDashStyle);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills one Fresnel line that follows the obstructions like the signal line does, and
        /// returns how many points each segment added; the right endcap is counted in the last
        /// segment.
        /// </summary>
        private List<int> UpdateFresnelForObstructions(Series aFresnelSeries, double kFactor,
                     double fresnelZoneRadius, System.Drawing.Color fresnelZoneColor, int lineWidth, ChartDashStyle chartDashStyle)
        {
            List<int> numPointsPerObst = new List<int>();
            int numPathPoints = terrainPathFile.Count - 1;
            // Scratch buffer handed to GetCoordsAndYForFresnel by reference on each call.
            double[] tmpCoordAndY = new double[300];
            List<ClutterPathInfo> retFresnelInMeters = new List<ClutterPathInfo>();
            // Just a little shift of the points to will "MIMIC" the endpoints
            double leftShift = (linkArea.AxisX.Maximum - linkArea.AxisX.Minimum) / (_Chart.Width / 2);
            double xEnd = XToUnits(rxDist);
            // With no obstructions the whole line comes from one 100-point request, starting at
            // the height of pathSeries1's first point, so that series must already have its start
            // point.
            if (obstructionDistHeights == null || obstructionDistHeights.Count == 0)
            {
                // If we have no obstructions...we only need one line segment
                LinkStudyUtils.GetCoordsAndYForFresnel(100, txLat, txLng, rxLat, rxLng,
                        xEnd, pathYTrueValues[1],
                        terrainPathFile[0].DistanceInUnits, pathSeries1.Points[0].YValues[0], txFreq, kFactor, fresnelZoneRadius,
                        isMetric, curvedFlatDisplay, ref tmpCoordAndY, retFresnelInMeters);
                // Points are copied only when at least three came back.
                int numReturned = retFresnelInMeters.Count - 1;
                if (numReturned > 1)
                {
                    foreach (ClutterPathInfo latnginmeters in retFresnelInMeters)
                    {
                        aFresnelSeries.Points.AddXY(latnginmeters.obstructionDistance, latnginmeters.obstructionHeight);
                        aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].Color = fresnelZoneColor;
                        aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderWidth = lineWidth;
                        aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                    }
                }
                numPointsPerObst.Add(aFresnelSeries.Points.Count);
            }
            else
            {
                // With obstructions the line starts at the shifted Tx point, at the Tx total
                // height.
                aFresnelSeries.Points.AddXY(terrainPathFile[0].DistanceInUnits + leftShift, pathYTrueValues[0]);
                aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].Color = fresnelZoneColor;
                aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderWidth = lineWidth;
                aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                // These are to keep track of the next beginning
                double startX = terrainPathFile[0].DistanceInUnits + leftShift;
                double startY = pathYTrueValues[0];
                // The percentage base runs to the last terrain point, while the closing segment
                // ends at the Rx distance.
                double endX = terrainPathFile[numPathPoints].DistanceInUnits - leftShift;
                double lastXDone = endX - startX;
                int lastPointNum = 0;

                for (int i = 0; i <= obstructionDistHeights.Count; i++)
                {
                    // Emptied per segment so only that segment's new points are copied into the
                    // series.
                    retFresnelInMeters.Clear();
                    if (i == obstructionDistHeights.Count)
                    {
                        double obsX = xEnd - leftShift;
                        double obsY = pathYTrueValues[1];
                        double distanceToEnd = obsX - startX;
                        double percentDistance = (distanceToEnd / lastXDone * 100.0);
                        if (percentDistance < 5)
                        {
                            aFresnelSeries.Points.AddXY(obsX, obsY);
                            aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].Color = fresnelZoneColor;
                            aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderWidth = lineWidth;
                            aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                        }
                        else
                        {
                            int numPtsToCreate = (int)percentDistance;
                            // The closing segment is capped at 100 generated points.
                            if (numPtsToCreate > 100)
                            {
                                numPtsToCreate = 100;
                            }

                            LinkStudyUtils.GetCoordsAndYForFresnel(numPtsToCreate, txLat, txLng, rxLat, rxLng,
                                obsX, obsY, startX, startY, txFreq, kFactor, fresnelZoneRadius,
                                isMetric, curvedFlatDisplay,
                                ref tmpCoordAndY, retFresnelInMeters);
                            int numReturned = retFresnelInMeters.Count - 1;
                            if (numReturned > 1)
                            {
                                foreach (ClutterPathInfo latnginmeters in retFresnelInMeters)
                                {
                                    aFresnelSeries.Points.AddXY(latnginmeters.obstructionDistance, latnginmeters.obstructionHeight);
                                    aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].Color = fresnelZoneColor;
                                    aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderWidth = lineWidth;
                                    aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Values in units
                        double obstrDistance = obstructionDistHeights[i].obstructionDistance;
                        double obsX = XToUnits(obstructionDistHeights[i].obstructionDistance);
                        double obsY = YToUnits(obstructionDistHeights[i].obstructionHeight);
                        double distanceToThis = obsX - startX;
                        double percentDistance = (distanceToThis / lastXDone * 100.0);
                        // In curved mode the obstruction top is raised by the earth bulge for this
                        // line's own k-factor.
                        if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                        {
                            obsY += YToUnits(GetEffEarthUseAxisMinMax(obstrDistance, kFactor));
                        }
                        if (percentDistance < 5)
                        {
                            aFresnelSeries.Points.AddXY(obsX, obsY);
                            aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].Color = fresnelZoneColor;
                            aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderWidth = lineWidth;
                            aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                        }
                        else
                        {
                            int numPtsToCreate = (int)percentDistance;
                            LinkStudyUtils.GetCoordsAndYForFresnel(numPtsToCreate, txLat, txLng, rxLat, rxLng,
                                obsX, obsY, startX, startY, txFreq, kFactor, fresnelZoneRadius,
                                isMetric, curvedFlatDisplay,
                                ref tmpCoordAndY, retFresnelInMeters);
                            int numReturned = retFresnelInMeters.Count - 1;
                            if (numReturned > 1)
                            {
                                foreach (ClutterPathInfo latnginmeters in retFresnelInMeters)
                                {
                                    aFresnelSeries.Points.AddXY(latnginmeters.obstructionDistance, latnginmeters.obstructionHeight);
                                    aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].Color = fresnelZoneColor;
                                    aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderWidth = lineWidth;
                                    aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                                }
                            }
                        }
                        startX = obsX;
                        startY = obsY;
                    }
                    // Counts how many points this segment contributed since the previous one.
                    int delta = aFresnelSeries.Points.Count - lastPointNum;
                    numPointsPerObst.Add(delta);
                    lastPointNum = aFresnelSeries.Points.Count;
                }
                // Endcap on the right side
                aFresnelSeries.Points.AddXY(xEnd - leftShift, pathYTrueValues[1]);
                aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].Color = fresnelZoneColor;
                aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderWidth = lineWidth;
                aFresnelSeries.Points[aFresnelSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                // The endcap belongs to the last segment's count.
                numPointsPerObst[numPointsPerObst.Count - 1] += 1;
            }
            return numPointsPerObst;
        }

        /// <summary>
        /// Cleared on every call and refilled only when the terrain path is shown; in curved mode
        /// each elevation is raised by the earth bulge at that point's distance.
        /// </summary>
        private void UpdateTerrainSeries()
        {
            terrainSeries.Points.Clear();
            if (this.showTerrainPath)
            {
                System.Drawing.Color terrainColor = terrainPathPen.Color;
                int terrainLineWidth = (int)terrainPathPen.Width;
                if (terrainLineWidth < 1)
                {
                    terrainLineWidth = 1;
                }
                ChartDashStyle chartDashStyle = PenDashStyleToChart(terrainPathPen.DashStyle);

                if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                {
                    for (int tnum = 0; tnum < terrainPathFile.Count; tnum++)
                    {
                        TerrainPathPoint TerrainPathPoint = terrainPathFile[tnum];
                        double effEarthChange = GetEffEarthUseAxisMinMax(TerrainPathPoint.DistanceOrig, propModel.KFactor);
                        terrainSeries.Points.AddXY(TerrainPathPoint.DistanceInUnits, TerrainPathPoint.TerrainElevationInUnits + YToUnits(effEarthChange));
                        terrainSeries.Points[terrainSeries.Points.Count - 1].Color = terrainColor;
                        terrainSeries.Points[terrainSeries.Points.Count - 1].BorderWidth = terrainLineWidth;
                        terrainSeries.Points[terrainSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                    }
                }
                else
                {
                    for (int tnum = 0; tnum < terrainPathFile.Count; tnum++)
                    {
                        TerrainPathPoint TerrainPathPoint = terrainPathFile[tnum];
                        terrainSeries.Points.AddXY(TerrainPathPoint.DistanceInUnits, TerrainPathPoint.TerrainElevationInUnits);
                        terrainSeries.Points[terrainSeries.Points.Count - 1].Color = terrainColor;
                        terrainSeries.Points[terrainSeries.Points.Count - 1].BorderWidth = terrainLineWidth;
                        terrainSeries.Points[terrainSeries.Points.Count - 1].BorderDashStyle = chartDashStyle;
                    }
                }
            }
        }

        /// <summary>
        /// Called from PostPaint with the chart's graphics: each user obstacle becomes a vertical
        /// line from the terrain up to its top, plus a symbol on top. The base is clipped to the
        /// visible bottom and the top to the fixed vertical scale.
        /// </summary>
        private void UpdateUserCreatedObstructions(ChartGraphics chartGraphics)
        {
            if (this.showObstacles)
            {
                Graphics theGraphics = chartGraphics.Graphics;
                Pen drawPen = obstaclesPen;
                // The hovered obstacle is drawn five times as thick as the normal obstacle pen.
                Pen obstacleHiLightPen = new Pen(drawPen.Color, drawPen.Width * 5);
                int numTerrainPoints = terrainSeries.Points.Count;
                int numObsts = terrainPathFile.UserObstacleCount;
                // Needs more than two terrain points as well as at least one obstacle.
                if (numObsts > 0 && numTerrainPoints > 2)
                {
                    for (int i = 0; i < terrainPathFile.UserObstacleCount; i++)
                    {
                        if (ObstacleHiLightPos == i)
                        {
                            drawPen = obstacleHiLightPen;
                        }
                        else
                        {
                            drawPen = obstaclesPen;
                        }

                        // Do not draw obstacles that are below the visible area
                        double yMin = linkArea.AxisY.ScaleView.ViewMinimum;
                        LinkObstacle lo = terrainPathFile.GetObstacle(i);
                        double obstacleDistance = lo.ObstacleDistance;
                        // Reverse links store distances from the other end, so they are turned
                        // around before plotting.
                        if (!isLinkForward)
                        {
                            obstacleDistance = rxDist - lo.ObstacleDistance;
                        }
                        double obstacleX = XToUnits(obstacleDistance);
                        double effEarthChange = 0;
                        if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                        {
                            effEarthChange = YToUnits(GetEffEarthUseAxisMinMax(obstacleDistance, propModel.KFactor));
                        }
                        // Terrain height is looked up by the display-unit X and then lifted by any
                        // earth bulge.
                        double terrainElevAtThis = terrainPathFile.GetTerrainElevation(obstacleX, false);
                        terrainElevAtThis = terrainElevAtThis + effEarthChange;
                        double obsHeight = YToUnits(lo.ObstacleHeight);
                        LinkObstacle.LinkObstaclesType obstructionType = lo.ObstacleType;
                        double maxY = GetMaxYForChart();
                        double topY = obsHeight + terrainElevAtThis;
                        bool doDrawStub = true;
                        // A clipped top gets no symbol, so a symbol is never drawn at a height the
                        // obstacle does not reach.
                        if (topY > maxY)
                        {
                            topY = maxY;
                            doDrawStub = false;
                        }
                        // Obstacles whose top lies below the visible bottom are not drawn at all.
                        if (!(topY < yMin))
                        {
                            PointF basePoint = PointF.Empty;
                            // GetPositionFromAxis returns a position relative to the chart (0 to
                            // 100); GetAbsolutePoint turns it into pixels.
                            basePoint.X = (float)chartGraphics.GetPositionFromAxis("_ChartAreaLink", AxisName.X, obstacleX);
                            if (terrainElevAtThis < yMin)
                            {
                                terrainElevAtThis = yMin;
                            }
                            basePoint.Y = (float)chartGraphics.GetPositionFromAxis("_ChartAreaLink", AxisName.Y, terrainElevAtThis);
                            basePoint = chartGraphics.GetAbsolutePoint(basePoint);

                            PointF topPoint = PointF.Empty;
                            topPoint.X = (float)chartGraphics.GetPositionFromAxis("_ChartAreaLink", AxisName.X, obstacleX);
                            topPoint.Y = (float)chartGraphics.GetPositionFromAxis("_ChartAreaLink", AxisName.Y, topY);
                            topPoint = chartGraphics.GetAbsolutePoint(topPoint);

                            theGraphics.DrawLine(drawPen, basePoint.X, basePoint.Y, basePoint.X, topPoint.Y);

                            // Draw a symbol on top of the obstacle
                            if (doDrawStub)
                            {
                                float stubWidth = 8;
                                if (obstructionType == LinkObstacle.LinkObstaclesType.BUILDING_EDIT)
                                {
                                    // Buildings get an 8-pixel square whose top edge sits at the
                                    // obstacle top.
                                    theGraphics.DrawRectangle(drawPen, basePoint.X - stubWidth / 2, topPoint.Y, stubWidth, stubWidth);
                                }
                                else
                                {
                                    // Other obstacles get two stacked chevrons: with the top at y
                                    // 50, lines run from (x, 50) to (x±4, 54) and from (x, 54) to
                                    // (x±4, 58).
                                    theGraphics.DrawLine(drawPen, basePoint.X, topPoint.Y, basePoint.X - stubWidth / 2, topPoint.Y + stubWidth / 2);
                                    theGraphics.DrawLine(drawPen, basePoint.X, topPoint.Y, basePoint.X + stubWidth / 2, topPoint.Y + stubWidth / 2);
                                    theGraphics.DrawLine(drawPen, basePoint.X, topPoint.Y + stubWidth / 2, basePoint.X - stubWidth / 2, topPoint.Y + stubWidth);
                                    theGraphics.DrawLine(drawPen, basePoint.X, topPoint.Y + stubWidth / 2, basePoint.X + stubWidth / 2, topPoint.Y + stubWidth);
                                }
                            }
                            SetAxisYForAllSeries();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maps a GDI+ dash style to the chart's equivalent; any style without a case, such as a
        /// custom pattern, becomes Solid.
        /// </summary>
        private ChartDashStyle PenDashStyleToChart(DashStyle penDashStyle)
        {
            ChartDashStyle retDashStyle = ChartDashStyle.Solid;
            switch (penDashStyle)
            {
                case DashStyle.Solid:
                    retDashStyle = ChartDashStyle.Solid;
                    break;
                case DashStyle.Dash:
                    retDashStyle = ChartDashStyle.Dash;
                    break;
                case DashStyle.DashDot:
                    retDashStyle = ChartDashStyle.DashDot;
                    break;
                case DashStyle.DashDotDot:
                    retDashStyle = ChartDashStyle.DashDotDot;
                    break;
                case DashStyle.Dot:
                    retDashStyle = ChartDashStyle.Dot;
                    break;
                default:
                    break;
            }
            return retDashStyle;
        }

        /// <summary>
        /// Rebuilds the clutter fill as a range series whose points go from terrain plus clutter
        /// height down to a floor below the axis, producing vertical steps at each profile sample.
        /// Each point is colored by its clutter type with alpha 210, and clutterPathList is rebuilt
        /// alongside.
        /// </summary>
        private void UpdateClutterSeries()
        {
            clutterPathList = new List<TerrainPathPoint>();
            clutterSeries = _Chart.Series["_SeriesClutter"];
            // Default floor; when the Y axis already has a minimum, the floor sits 10 below it,
            // e.g. minimum 100 gives 90, so the fill always reaches past the bottom of the view.
            double clutterMinY = -100;
            if (linkArea.AxisY.Minimum != double.NaN && linkArea.AxisY.Minimum != double.MaxValue)
            {
                clutterMinY = (linkArea.AxisY.Minimum - 10);
            }

            // Handle the boolean style of ChartHatchStyle (within DataVisualization)
            clutterSeries.BackHatchStyle = ChartHatchStyle.None;
            if (groundCoverBrush is System.Drawing.Drawing2D.HatchBrush)
            {
                System.Drawing.Drawing2D.HatchBrush groundCoverHatch =
                    (System.Drawing.Drawing2D.HatchBrush)groundCoverBrush;
                string styleName = groundCoverHatch.HatchStyle.ToString();
                string[] chartHatchList = Enum.GetNames(typeof(ChartHatchStyle));
                for (int i = 0; i < chartHatchList.Length; i++)
                {
                    if (styleName == chartHatchList[i])
                    {
                        clutterSeries.BackHatchStyle =
                            (ChartHatchStyle)Enum.Parse(typeof(ChartHatchStyle), styleName, true);
                        break;
                    }
                }
            }

            clutterSeries.Points.Clear();
            for (int i = 0; i < terrainPathFile.Count; i++)
            {
                TerrainPathPoint TerrainPathPoint = terrainPathFile[i];
                int clutterCode = TerrainPathPoint.ClutterCode;
                // Antenna profile points carry no clutter and are skipped.
                if (TerrainPathPoint.ProfilePtType != ProfilePoint.Type.ANT_BOTTOM
                    && TerrainPathPoint.ProfilePtType != ProfilePoint.Type.ANT_TOP)
                {
                    string clutterType = "";
                    // Only positive clutter codes are looked up; the resulting name is then
                    // matched against the color map descriptions.
                    if (clutterCode > 0)
                    {
                        GcvrProperties gcvr = allatia.gcvrAttn.Singleton.GetGcvrPropertiesByClutterID(clutterCode);
                        if (gcvr != null)
                        {
                            clutterType = gcvr.name;
                        }
                    }

                    // Starting color when no color map entry matches the clutter name.
                    System.Drawing.Color pointColor = noLandUseColor;
                    if (this.groundCoverColorMap != null && this.groundCoverColorMap.getDescriptions().Contains(clutterType))
                    {
                        for (int j = 0; j < this.groundCoverColorMap.Count(); j++)
                        {
                            if (clutterType == groundCoverColorMap.getDescription(j))
                            {
                                pointColor = this.groundCoverColorMap.get(j).Color;
                                break;
                            }
                        }
                    }
                    else if (this.groundCoverColorMap == null)
                    {
                        pointColor = System.Drawing.Color.FromArgb(clutterCode * 500000);
                    }
                    // The color is now set...so set the point. Mimic the color of the path points, but use a lower alpha channel
                    double effEarthChange = 0;
                    if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                    {
                        effEarthChange = YToUnits(GetEffEarthUseAxisMinMax(TerrainPathPoint.DistanceOrig, propModel.KFactor));
                    }

                    // The first profile point opens the fill at its own terrain plus clutter
                    // height.
                    if (i == 0)
                    {
                        // Add the first one...
                        clutterSeries.Points.AddXY(TerrainPathPoint.DistanceInUnits, (TerrainPathPoint.TerrainElevationInUnits + TerrainPathPoint.ClutterHtInUnits + effEarthChange));
                        clutterSeries.Points[clutterSeries.Points.Count - 1].Color = System.Drawing.Color.FromArgb(210, pointColor.R, pointColor.G, pointColor.B);
                        double valuesForArea = clutterSeries.Points[clutterSeries.Points.Count - 1].YValues[0];
                        clutterSeries.Points[clutterSeries.Points.Count - 1].YValues = new double[] { valuesForArea, clutterMinY };
                        clutterPathList.Add(TerrainPathPoint);
                    }
                    else
                    {
                        // Add the last point if the previous one wasn't clutter...to make blocks
                        if (clutterCode > 0 && terrainPathFile[i - 1].ProfilePtType != ProfilePoint.Type.ANT_BOTTOM
                            && terrainPathFile[i - 1].ProfilePtType != ProfilePoint.Type.ANT_TOP && terrainPathFile[i - 1].ClutterCode <= 0)
                        {
                            clutterSeries.Points.AddXY(TerrainPathPoint.DistanceInUnits, (TerrainPathPoint.TerrainElevationInUnits + effEarthChange));
                            clutterSeries.Points[clutterSeries.Points.Count - 1].Color = clutterSeries.Points[clutterSeries.Points.Count - 2].Color;
                            double valuesForArea = clutterSeries.Points[clutterSeries.Points.Count - 1].YValues[0];
                            clutterSeries.Points[clutterSeries.Points.Count - 1].YValues = new double[] { valuesForArea, clutterMinY };
                            clutterPathList.Add(TerrainPathPoint);
                        }
                        else
                        {
                            // After a cluttered point, the previous clutter height is carried to
                            // this X so the block top stays flat until here before stepping.
                            if (terrainPathFile[i - 1].ClutterCode > 0)
                            {
                                clutterSeries.Points.AddXY(TerrainPathPoint.DistanceInUnits, (TerrainPathPoint.TerrainElevationInUnits + terrainPathFile[i - 1].ClutterHtInUnits + effEarthChange));
                            }
                            else
                            {
                                clutterSeries.Points.AddXY(TerrainPathPoint.DistanceInUnits, (TerrainPathPoint.TerrainElevationInUnits + TerrainPathPoint.ClutterHtInUnits + effEarthChange));
                            }
                            clutterSeries.Points[clutterSeries.Points.Count - 1].Color = clutterSeries.Points[clutterSeries.Points.Count - 2].Color;
                            double valuesForArea = clutterSeries.Points[clutterSeries.Points.Count - 1].YValues[0];
                            clutterSeries.Points[clutterSeries.Points.Count - 1].YValues = new double[] { valuesForArea, clutterMinY };
                            clutterPathList.Add(TerrainPathPoint);
                        }
                        // ...and now add the last point...either way
                        clutterSeries.Points.AddXY(TerrainPathPoint.DistanceInUnits, (TerrainPathPoint.TerrainElevationInUnits + TerrainPathPoint.ClutterHtInUnits + effEarthChange));
                        clutterSeries.Points[clutterSeries.Points.Count - 1].Color = System.Drawing.Color.FromArgb(210, pointColor.R, pointColor.G, pointColor.B);
                        double valuesForArea1 = clutterSeries.Points[clutterSeries.Points.Count - 1].YValues[0];
                        clutterSeries.Points[clutterSeries.Points.Count - 1].YValues = new double[] { valuesForArea1, clutterMinY };
                        clutterPathList.Add(TerrainPathPoint);
                    }
                }
            }
        }

        /// <summary>
        /// Adds points along a straight line from start to end and bends each by the
        /// effective-earth curve for the given k-factor. Normal series run the outer loop once; the
        /// curved grid series runs it once per Y interval, drawing a horizontal line at each level.
        /// </summary>
        private void ModifySeriesWithEffEarth(Series seriesToModify, int numPtsToCreate, System.Drawing.Color colorOfLine,
                int widthOfLine, ChartDashStyle chartDashStyle, double startXInUnits, double endXInUnits,
                double startYInUnits, double endYInUnits, double kFactor)
        {
            int begVal, endVal, delta, aSign;
            begVal = 0;
            endVal = 0;
            delta = 1;
            aSign = -1;

            // THIS FOR LOOP IS ONLY USED FOR THE CURVED Y AXIS!!!
            if (seriesToModify == this.curvedYAxisSeries)
            {
                // Grid mode: levels run from the start Y up to one below the axis maximum in steps
                // of the axis interval, and the bulge is added instead of subtracted.
                begVal = (int)startYInUnits;
                endVal = ((int)linkArea.AxisY.Maximum - 1);
                delta = (int)linkArea.AxisY.Interval;
                aSign = 1;
            }

            for (int v = begVal; v <= endVal; v = v + delta)
            {
                double startY = startYInUnits;
                double endY = endYInUnits;
                if (seriesToModify == this.curvedYAxisSeries)
                {
                    startY = v;
                    endY = v;
                }
                double X1 = startXInUnits;
                double Y1 = startY;
                double X2 = endXInUnits;
                double Y2 = endY;
                double lenOfLine = X2 - X1;
                // For a non-zero span this equals numPtsToCreate, since the length divided by the
                // span is 1.
                int numPoints = (int)((float)numPtsToCreate * lenOfLine / (X2 - X1));
                // The angle is atan(span / rise); a level line keeps pi/2, so the sine is 1 and X
                // alone advances.
                double slope = Math.PI / 2;
                if ((Y2 - Y1) != 0)
                {
                    slope = Math.Atan(lenOfLine / (Y2 - Y1));
                }
                double sinOfAng = Math.Sin(slope);
                double cosOfAng = Math.Cos(slope);
                double percMove = 1.0 / (numPoints - 1.0);
                // Together these reduce to linear steps: X advances span/(n-1) and Y advances
                // rise/(n-1) per point, e.g. (0,100) to (10,200) with 11 points moves 1 in X and
                // 10 in Y each step.
                double moveByInPts = lenOfLine * percMove / sinOfAng;
                bool isPathPoint = seriesToModify == pathSeries1 ||
                               seriesToModify == pathSeries2 ||
                               seriesToModify == pathSeries3;

                for (int i = 0; i < numPoints; i++)
                {
                    double curX = X1 + Math.Abs((i) * sinOfAng * moveByInPts);
                    double curY = Y1 + (i) * cosOfAng * moveByInPts;
                    // Path series in curved mode are left straight; everything else is bent.
                    if (!isPathPoint || curvedFlatDisplay != CurvedFlatDisplay.CURVEDEARTH)
                    {
                        double kmCurX = XUnitsToKm(curX);
                        double kmX2 = XUnitsToKm(endXInUnits);
                        double kmX1 = XUnitsToKm(startXInUnits);
                        // The bulge is measured from this segment's start over this segment's
                        // length in km; aSign lowers path and Fresnel lines and raises grid lines.
                        double effEarthChange = (aSign * LinkStudyUtils.GetEffEarth(kmCurX - kmX1, kFactor, kmX2 - kmX1));
                        curY = curY + YToUnits(effEarthChange);
                    }
                    seriesToModify.Points.AddXY(curX, curY);
                    // THIS IF IS ONLY USED FOR THE CURVED Y AXIS!!!
                    if (seriesToModify == this.curvedYAxisSeries)
                    {
                        // Even-indexed grid points are transparent, so each grid line appears as
                        // alternating visible and hidden pieces.
                        if (i == 0 || i % 2 == 0)
                        {
                            seriesToModify.Points[seriesToModify.Points.Count - 1].Color = System.Drawing.Color.Transparent;
                            continue;
                        }
                    }
                    seriesToModify.Points[seriesToModify.Points.Count - 1].Color = colorOfLine;
                    seriesToModify.Points[seriesToModify.Points.Count - 1].BorderWidth = widthOfLine;
                    seriesToModify.Points[seriesToModify.Points.Count - 1].BorderDashStyle = chartDashStyle;
                }
            }
        }


        /// <summary>
        /// Rebuilds the building fill as a range series from buildingList, one outline per
        /// building, each offset by the earth bulge in curved mode.
        /// </summary>
        private void UpdateBuildingSeries()
        {
            buildingSeries.Points.Clear();
            if (this.showBuilding)
            {
                buildingSeries.BorderColor = System.Drawing.Color.Black;
                buildingSeries.Color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Black);
                // Handle the boolean style of ChartHatchStyle (within DataVisualization)
                buildingSeries.BackHatchStyle = ChartHatchStyle.None;
                if (buildingBrush is System.Drawing.Drawing2D.HatchBrush)
                {
                    System.Drawing.Drawing2D.HatchBrush buildingHatch =
                        (System.Drawing.Drawing2D.HatchBrush)buildingBrush;
                    string styleName = buildingHatch.HatchStyle.ToString();
                    string[] chartHatchList = Enum.GetNames(typeof(ChartHatchStyle));
                    for (int i = 0; i < chartHatchList.Length; i++)
                    {
                        if (styleName == chartHatchList[i])
                        {
                            buildingSeries.BackHatchStyle =
                                (ChartHatchStyle)Enum.Parse(typeof(ChartHatchStyle), styleName, true);
                            buildingSeries.Color = buildingHatch.ForegroundColor;
                            break;
                        }
                    }
                }
                else
                {
                    // Any brush that is not a hatch brush is cast to a solid brush, so the
                    // building brush must be one of these two types.
                    System.Drawing.SolidBrush buildingBrushSolid = (System.Drawing.SolidBrush)buildingBrush;
                    buildingSeries.Color = buildingBrushSolid.Color;
                }

                bool isFirst = true;
                foreach (List<double> buildItem in buildingList)
                {
                    double topY = 0;
                    for (int i = 0; i < buildItem.Count; i = i + 3)
                    {
                        // x value is p1
                        double xVal = XToUnits(buildItem[i]);
                        double effEarthChange = 0;
                        if (this.curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                        {
                            // The display-unit X is turned back into km because the bulge helper
                            // expects km.
                            effEarthChange = YToUnits(GetEffEarthUseAxisMinMax(XUnitsToKm(xVal), propModel.KFactor));
                        }
                        double p2 = YToUnits(buildItem[i + 1]) + effEarthChange;
                        double p3 = YToUnits(buildItem[i + 2]);
                        double otherTopY = p2 + p3;

                        // The first triple opens the building with a zero-height range at its base
                        // height.
                        if (i == 0)
                        {
                            topY = p2;
                            // Before each building after the first, a transparent zero-height
                            // point at the same X separates it from the previous building's fill.
                            if (!isFirst)
                            {
                                buildingSeries.Points.AddXY(xVal, topY);
                                buildingSeries.Points[buildingSeries.Points.Count - 1].YValues = new double[] { topY, topY };
                                buildingSeries.Points[buildingSeries.Points.Count - 1].Color = System.Drawing.Color.Transparent;
                                buildingSeries.Points[buildingSeries.Points.Count - 1].BorderColor = System.Drawing.Color.Transparent;
                            }
                            buildingSeries.Points.AddXY(xVal, topY);
                            buildingSeries.Points[buildingSeries.Points.Count - 1].YValues = new double[] { topY, topY };
                            isFirst = false;
                        }
                        else if (i > buildItem.Count - 4)
                        {
                            // Here the roof is horizontial
                            buildingSeries.Points.AddXY(xVal, otherTopY);
                            buildingSeries.Points[buildingSeries.Points.Count - 1].YValues = new double[] { p2, p2 };
                        }
                        else
                        {
                            // Here the roof is slanted
                            buildingSeries.Points.AddXY(xVal, otherTopY);
                            buildingSeries.Points[buildingSeries.Points.Count - 1].YValues = new double[] { p2, otherTopY };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks a readable tick step for roughly n divisions by rounding range/n to 1, 2, 2.5, 5
        /// or 10 times a power of ten. E.g. 0 to 360 with n 10: log10 is 2.556, 10^0.556 = 3.6, /10
        /// = 0.36 rounds to 0.25, times 10^2 gives 25. For ranges under 1 the power truncates
        /// toward zero: 0.5 gives 0.05, which rounds up to 0.1.
        /// </summary>
        private double CalcMajorTicMarks(double begin, double end, int n)
        {
            double logOfRange = Math.Log10(end - begin);
            double tValue = ((Math.Pow(10, logOfRange - (int)(logOfRange))) / n);
            double powerOf10 = (int)logOfRange;
            if (tValue == 0)
            {
                tValue = 1.0 / n;
                powerOf10 = powerOf10 + 1;
            }

            if (tValue < 0.15)
                tValue = 0.1;
            else if (tValue < 0.225)
                tValue = 0.2;
            else if (tValue < 0.375)
                tValue = 0.25;
            else if (tValue < 0.75)
                tValue = 0.5;
            else if (tValue < 1.5)
                tValue = 1;
            else if (tValue < 2.25)
                tValue = 2;
            else if (tValue < 3.75)
                tValue = 2.5;
            else if (tValue < 7.5)
                tValue = 5;
            else
                tValue = 10;
            return (tValue * ((Math.Pow(10, powerOf10))));
        }

        /// <summary>
        /// Distance to display units; metric keeps km unchanged.
        /// </summary>
        public double XToUnits(double kmValue)
        {
            double retValue = kmValue;
            if (!isMetric)
            {
                // km to miles...
                retValue = retValue * 0.621371192237334;
            }
            return retValue;
        }

        /// <summary>
        /// Height to display units; metric keeps meters unchanged.
        /// </summary>
        public double YToUnits(double metersValue)
        {
            double retValue = metersValue;
            if (!isMetric)
            {
                // meters to feet
                retValue = retValue * 3.280839895013123;
            }
            return retValue;
        }

        /// <summary>
        /// Inverse of XToUnits, used wherever a chart X must be passed to helpers that take km.
        /// </summary>
        public double XUnitsToKm(double unitsValue)
        {
            double retValue = unitsValue;
            if (!isMetric)
            {
                // miles to km...
                retValue = retValue * 1.609344;
            }
            return retValue;
        }

        /// <summary>
        /// Inverse of YToUnits, used when cursor heights are stored as obstacle heights in meters.
        /// </summary>
        public double YUnitsToMeters(double unitsValue)
        {
            double retValue = unitsValue;
            if (!isMetric)
            {
                // feet to meters
                retValue = retValue * 0.3048;
            }
            return retValue;
        }

        /// <summary>
        /// Returns the height stored at the fourth-from-last entry of the first building whose
        /// first and last triple distances strictly enclose the given distance; buildings with 8 or
        /// fewer values are ignored and 0 is returned when nothing matches.
        /// </summary>
        public double GetBuildingHt(double distanceInUnits)
        {
            double buildingHt = 0;
            foreach (List<double> bItem in buildingList)
            {
                if (bItem.Count > 8)
                {
                    double begX = XToUnits(bItem[0]);
                    double endX = XToUnits(bItem[bItem.Count - 3]);
                    if (begX < distanceInUnits && endX > distanceInUnits)
                    {
                        buildingHt = YToUnits(bItem[bItem.Count - 4]);
                        break;
                    }
                }
            }
            return buildingHt;
        }
        #endregion

        #region --  Private and Protected Events --
        /// <summary>
        /// Persistent tooltip used for the signal line, so its text stays shown while the pointer
        /// moves along the line.
        /// </summary>
        private ToolTip newToolTip = new ToolTip();
        
        /// <summary>
        /// Handles three things: dragging an endpoint height, reporting the cursor position to the
        /// host, and hover feedback for the signal line and user obstacles.
        /// </summary>
        private void _Chart_MouseMove(object sender, MouseEventArgs e)
        {
            if (setupComplete)
            {
                // Any chart move closes an open obstacle menu and clears the highlight, repainting
                // at once.
                if (obstacleMenuStrip != null)
                {
                    obstacleMenuStrip.Close();
                    obstacleMenuStrip = null;
                    ObstacleHiLightPos = -1;
                    _Chart.Invalidate(); // This prompts the chart to refresh...it's like "Draw" in Java
                    _Chart.Update();
                }

                // Checked first against the pixel bounds from PostPaint, then against the axis
                // value limits.
                if (e.X >= linkAreaXMin && e.X <= linkAreaXMax && e.Y >= linkAreaYMin && e.Y <= linkAreaYMax)
                {
                    double x = (linkArea.AxisX.PixelPositionToValue(e.X));
                    double y = (linkArea.AxisY.PixelPositionToValue(e.Y));
                    if (x >= linkArea.AxisX.Minimum && x <= linkArea.AxisX.Maximum && y >= linkArea.AxisY.Minimum && y <= linkArea.AxisY.Maximum)
                    {
                        // While dragging, the dragged point follows the cursor height. Points in
                        // the first half of the line count as Tx and the rest as Rx, e.g. with 5
                        // points the middle index is 2, so indices 0 and 1 are Tx.
                        if (txRxPos > -1)
                        {
                            int pathMidPoint = pathSeries1.Points.Count / 2;
                            if ((txRxPos >= pathMidPoint && txRxMoveMode == MoveTxRxEnum.ChangeRxHt))
                            {
                                this.pathSeries1.Points[txRxPos].SetValueY(y);
                                pathYTrueValues[((txRxPos < pathMidPoint) ? 0 : 1)] = y;
                                // The antenna height is recomputed as the new total minus the
                                // stored terrain height.
                                this.rxAntHeight = y - this.rxTerrainHt;
                            }
                            else if (txRxPos < pathMidPoint && txRxMoveMode == MoveTxRxEnum.ChangeTxHt)
                            {
                                this.pathSeries1.Points[txRxPos].SetValueY(y);
                                pathYTrueValues[((txRxPos < pathMidPoint) ? 0 : 1)] = y;
                                this.txAntHeight = y - this.txTerrainHt;
                            }
                            // Returning here skips the hover handling for the rest of the drag.
                            return;
                        }
                        else
                        {
                            this.lastMouseMovePoint = new Point(e.X, e.Y);
                            // Handle the axis as given...convert to km
                            double tx_distanceInKm = XUnitsToKm(x);
                            GetLatLngFromDist(tx_distanceInKm, out double outLat, out double outLng);
                            List<object> columnList = new List<object>();
                            // In curved mode the bulge is taken out so the reported height is
                            // relative to the flat reference.
                            if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                            {
                                double effEarthChange = GetEffEarthUseAxisMinMax(tx_distanceInKm, propModel.KFactor);
                                y = y - YToUnits(effEarthChange);
                            }

                            // The host receives, in this order: X, Y, latitude, longitude, link
                            // length in km, frequency, and terrain plus building height.
                            columnList.Add(x);
                            columnList.Add(y);
                            columnList.Add(outLat);
                            columnList.Add(outLng);
                            columnList.Add(this.rxDist);
                            columnList.Add(txFreq);
                            double terrainElev = terrainPathFile.GetTerrainElevation(x, false);
                            double buildingHt = GetBuildingHt(x);
                            columnList.Add(terrainElev + buildingHt);
                            theLinkDelegate("MouseMoveXY", columnList);
                        }
                    }
                }
                // Plain chart hit test, used to choose which hover feedback applies.
                HitTestResult tmpHit = _Chart.HitTest(e.X, e.Y);
                if (tmpHit.ChartArea == linkArea)
                {
                    int oldHiLightPos = ObstacleHiLightPos;
                    int lineWidth = (int)signalPathPen.Width;
                    if (lineWidth < 1)
                    {
                        lineWidth = 1;
                    }
                    if (tmpHit.Series == pathSeries1)
                    {
                        // Highlight the two endpoints
                        if (pathSeries1.Points[0].MarkerBorderWidth != 2)
                        {
                            pathSeries1.Points[0].MarkerBorderColor = System.Drawing.Color.BlueViolet;
                            pathSeries1.Points[0].MarkerBorderWidth = 2;
                            pathSeries1.Points[pathSeries1.Points.Count - 1].MarkerBorderColor = System.Drawing.Color.BlueViolet;
                            pathSeries1.Points[pathSeries1.Points.Count - 1].MarkerBorderWidth = 2;
                            foreach (DataPoint dPnt in pathSeries1.Points)
                            {
                                dPnt.BorderWidth = lineWidth + 2;
                            }
                        }
                    }
                    else
                    {
                        if (pathSeries1.Points[0].MarkerBorderWidth != 1)
                        {
                            pathSeries1.Points[0].MarkerBorderColor = pathSeries1.Points[0].MarkerColor;
                            pathSeries1.Points[0].MarkerBorderWidth = 1;
                            pathSeries1.Points[pathSeries1.Points.Count - 1].MarkerBorderColor = pathSeries1.Points[0].MarkerColor;
                            pathSeries1.Points[pathSeries1.Points.Count - 1].MarkerBorderWidth = 1;
                            foreach (DataPoint dPnt in pathSeries1.Points)
                            {
                                dPnt.BorderWidth = lineWidth;
                            }
                        }

                        // Obstacles are hit-tested only in obstacle-editing mode and when they are
                        // shown.
                        if (showObstacles && this.zoomMoveMode == ZoomMoveAddMode.ADDMODCLUTTER &&
                                terrainPathFile.UserObstacleCount > 0)
                        {
                            double xPos = linkArea.AxisX.PixelPositionToValue(e.X);
                            double yPos = linkArea.AxisY.PixelPositionToValue(e.Y);
                            // Accepts obstacles within a thousandth of the axis maximum of the
                            // cursor, e.g. ±0.014 km on a 14 km axis.
                            double bottom = xPos - linkArea.AxisX.Maximum / 1000;
                            double top = xPos + linkArea.AxisX.Maximum / 1000;
                            ObstacleHiLightPos = -1;
                            for (int i = 0; i < terrainPathFile.UserObstacleCount; i++)
                            {
                                LinkObstacle lo = terrainPathFile.GetObstacle(i);
                                double dist = lo.ObstacleDistance;
                                if (!isLinkForward)
                                {
                                    dist = rxDist - lo.ObstacleDistance;  //Distance the other way...When the link is computed the "isLinkForward" helps this
                                }
                                double obsDist = XToUnits(dist);
                                if (obsDist > bottom && obsDist < top)
                                {
                                    double terrainHt = terrainPathFile.GetTerrainElevation(obsDist, false);
                                    double obsHt = YToUnits(lo.ObstacleHeight);
                                    // The cursor must lie between the terrain and the obstacle
                                    // top, compared without any earth bulge.
                                    if (yPos >= terrainHt && yPos <= (terrainHt + obsHt))
                                    {
                                        ObstacleHiLightPos = i;
                                        // Show contextmenu for Deletion. Get mouse position & compare with top & bottom points in terms of displayed units
                                        this.obstacleMenuStrip = new System.Windows.Forms.ContextMenuStrip();

                                        // Set details for obstacle to menu strip
                                        string heightUnit = " m";
                                        string obsDistUnit = " km";
                                        if (!isMetric)
                                        {
                                            heightUnit = " ft";
                                            obsDistUnit = " mi";
                                        }
                                        double fHeight = terrainHt;
                                        string obstacleDetails = "Obstacle" +
                                            "\r\n height:    " + (obsHt).ToString("F3") + heightUnit +
                                            "\r\n terrain height: " + (fHeight).ToString("F3") + heightUnit +
                                            "\r\n total height:  " + (obsHt + fHeight).ToString("F3") + heightUnit +
                                            "\r\n distance: " + (obsDist).ToString("F3") + obsDistUnit +
                                            "\r\n type:     " + (lo.ObstacleType == LinkObstacle.LinkObstaclesType.TREE_EDIT ? "Tree" : "Building");
                                        obstacleMenuStrip.Items.Add(new ToolStripLabel(obstacleDetails));
                                        obstacleMenuStrip.Items[0].Enabled = false;
                                        obstacleMenuStrip.Items.Add(new ToolStripSeparator());
                                        ToolStripMenuItem newItem1 = new ToolStripMenuItem();
                                        // The obstacle index is carried in the item name; the
                                        // click handler parses it with a fixed-offset substring.
                                        newItem1.Name = "Edit: " + i;
                                        newItem1.Text = "Edit";
                                        obstacleMenuStrip.Items.Add(newItem1);
                                        ToolStripMenuItem newItem2 = new ToolStripMenuItem();
                                        newItem2.Name = "Delete: " + i;
                                        newItem2.Text = "Delete";
                                        obstacleMenuStrip.Items.Add(newItem2);
                                        obstacleMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuObstacle_ItemClicked);
                                        obstacleMenuStrip.MouseMove += new MouseEventHandler(this.obstacleMenuStrip_MouseMove);
                                        // Opened slightly up and left so the menu appears under
                                        // the cursor.
                                        obstacleMenuStrip.Show(this, e.X - 50, e.Y - 30);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Repaints only when the highlighted obstacle actually changed.
                    if (oldHiLightPos != ObstacleHiLightPos)
                    {
                        _Chart.Invalidate(); // This prompts the chart to refresh...it's like "Draw" in Java
                        _Chart.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Closes the hover menu once the pointer is within 10 pixels of its left edge or 20 pixels
        /// of its top, right or bottom edge.
        /// </summary>
        private void obstacleMenuStrip_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.X < 10 || e.Y < 20 || e.X > (obstacleMenuStrip.Width - 20) || e.Y > (obstacleMenuStrip.Height - 20))
            {
                obstacleMenuStrip.Close();
                obstacleMenuStrip = null;
            }
        }
        /// <summary>
        /// Runs after each chart element paints: refreshes the link-area pixel bounds, rebuilds the
        /// Fresnel and curved grid series, draws user obstacles when the link area itself is
        /// painted, and marks setup as complete.
        /// </summary>
        private void _Chart_PostPaint(object sender, ChartPaintEventArgs e)
        {
           if (this.DesignMode) return;
            linkAreaXMin = (int)linkArea.Position.X;
            // Area positions are percentages of the chart, e.g. X 3 plus width 94 on a 643-pixel
            // chart puts the right edge at pixel 623.
            linkAreaXMax = (int)((linkArea.Position.X + linkArea.Position.Width) * _Chart.Width / 100);
            linkAreaYMin = (int)linkArea.Position.Y;
            linkAreaYMax = (int)((linkArea.Position.Y + linkArea.Position.Height) * _Chart.Height / 100);

            UpdateFresnelSeries();
            UpdateFresnelSeries();
            UpdateCurvedYAxisSeries();
            // Obstacles are drawn only in the post-paint of the link area.
            if (e.ChartElement == linkArea)
            {
                UpdateUserCreatedObstructions(e.ChartGraphics);
            }

            setupComplete = true;
        }

        /// <summary>
        /// Zoom mode is left to the chart's own selection. MOVETXRX mode selects an endpoint to
        /// drag or shows the endpoint menu; ADDMODCLUTTER mode places or offers to edit obstacles
        /// near the last cursor position.
        /// </summary>
        private void _Chart_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.zoomMoveMode == ZoomMoveAddMode.ZOOM2POINTS)
            {
                // don't do anything
                return;
            }
            if (this.zoomMoveMode == ZoomMoveAddMode.MOVETXRX)
            {
                if (txRxMoveMode == MoveTxRxEnum.ChangeTxHt || txRxMoveMode == MoveTxRxEnum.ChangeRxHt)
                {
                    // The custom hit test prefers the signal line over other series under the
                    // cursor.
                    HitTestResult hitResult = hitTest(e.X, e.Y);
                    int pointMoving = hitResult.PointIndex;
                    if (hitResult.ChartArea == _Chart.ChartAreas["_ChartAreaLink"] && hitResult.Series == pathSeries1)
                    {
                        // This is to move the endpoints...for some diff curve-gen...should not normally be used.
                        if (e.Button == MouseButtons.Right)
                        {
                            double xPos = linkArea.AxisX.PixelPositionToValue(lastMouseMovePoint.X);
                            double pathDiff = this.pathSeries1.Points[pathSeries1.Points.Count - 1].XValue - this.pathSeries1.Points[0].XValue;
                            if (pointMoving == 0 || (xPos - this.pathSeries1.Points[0].XValue) < pathDiff * 0.1)
                            {
                                ContextMenuStrip contextMenuStripEndpoints = new ContextMenuStrip();
                                ToolStripMenuItem newItem2 = new ToolStripMenuItem();
                                newItem2.Name = "Min Tx AGL:";
                                newItem2.Text = "Min Tx AGL";
                                contextMenuStripEndpoints.Items.Add(newItem2);
                                ToolStripMenuItem newItem3 = new ToolStripMenuItem();
                                newItem3.Name = "Auto Antenna AGL:";
                                newItem3.Text = "Auto Antenna AGL";
                                contextMenuStripEndpoints.Items.Add(newItem3);
                                contextMenuStripEndpoints.ItemClicked += new ToolStripItemClickedEventHandler(contextMenuEndPoints_ItemClicked);
                                contextMenuStripEndpoints.Show(this, e.X, e.Y);
                            }
                            else if (pointMoving == (this.pathSeries1.Points.Count - 1) || (this.pathSeries1.Points[this.pathSeries1.Points.Count - 1].XValue - xPos) < pathDiff * 0.1)
                            {
                                ContextMenuStrip contextMenuStripEndpoints = new ContextMenuStrip();
                                ToolStripMenuItem newItem4 = new ToolStripMenuItem();
                                newItem4.Name = "Min Rx AGL:";
                                newItem4.Text = "Min Rx AGL";
                                contextMenuStripEndpoints.Items.Add(newItem4);
                                ToolStripMenuItem newItem5 = new ToolStripMenuItem();
                                newItem5.Name = "Auto Antenna AGL:";
                                newItem5.Text = "Auto Antenna AGL";
                                contextMenuStripEndpoints.Items.Add(newItem5);
                                contextMenuStripEndpoints.ItemClicked += new ToolStripItemClickedEventHandler(contextMenuEndPoints_ItemClicked);
                                contextMenuStripEndpoints.Show(this, e.X, e.Y);
                            }
                        }
                        else
                        {
                            // Left-click starts a drag only on the half of the line that matches
                            // the selected Tx or Rx mode; any other click cancels the drag.
                            int pathMidPoint = (this.pathSeries1.Points.Count / 2);
                            if (((hitResult.PointIndex) < pathMidPoint && txRxMoveMode == MoveTxRxEnum.ChangeTxHt) ||
                                (hitResult.PointIndex >= pathMidPoint && txRxMoveMode == MoveTxRxEnum.ChangeRxHt))
                            {
                                txRxPos = hitResult.PointIndex;
                                this.Cursor = Cursors.NoMoveVert;
                            }
                            else
                            {
                                txRxPos = -1;
                            }
                        }
                    }
                    else
                    {
                        txRxPos = -1;
                    }
                }
            }
            else if (zoomMoveMode == ZoomMoveAddMode.ADDMODCLUTTER)
            {
                // Finds the terrain sample nearest the last cursor X by splitting the gaps at
                // their midpoints, e.g. samples at 0, 1 and 2 km map X 1.4 to sample 1.
                int pointMoving = -1;
                int countOfTimes = terrainSeries.Points.Count;
                if (countOfTimes > 2)
                {
                    HitTestResult hitTest = _Chart.HitTest(this.lastMouseMovePoint.X, this.lastMouseMovePoint.Y);
                    if (hitTest.ChartArea == linkArea)
                    {
                        double xPos = linkArea.AxisX.PixelPositionToValue(this.lastMouseMovePoint.X);
                        if (xPos >= linkArea.AxisX.Minimum && xPos <= linkArea.AxisX.Maximum)
                        {
                            double halfBetween = (terrainSeries.Points[countOfTimes - 1].XValue - terrainSeries.Points[countOfTimes - 2].XValue) / 2;
                            if (xPos >= (terrainSeries.Points[countOfTimes - 1].XValue - halfBetween))
                            {
                                pointMoving = countOfTimes - 1;
                            }
                            else
                            {
                                halfBetween = (terrainSeries.Points[1].XValue - terrainSeries.Points[0].XValue) / 2;
                                if (xPos <= (terrainSeries.Points[1].XValue - halfBetween))
                                {
                                    pointMoving = 0;
                                }
                                else
                                {
                                    for (int i = 1; i < countOfTimes - 1; i++)
                                    {
                                        if (xPos >= (terrainSeries.Points[i].XValue - (terrainSeries.Points[i].XValue - terrainSeries.Points[i - 1].XValue) / 2) &&
                                            xPos <= (terrainSeries.Points[i].XValue + (terrainSeries.Points[i + 1].XValue - terrainSeries.Points[i].XValue) / 2))
                                        {
                                            pointMoving = i;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (pointMoving > -1)
                {
                    // Right-click shows an edit and delete menu for each obstacle within the hover
                    // window.
                    if (e.Button == MouseButtons.Right)
                    {
                        double xPos = linkArea.AxisX.PixelPositionToValue(lastMouseMovePoint.X);
                        double bottom = xPos - linkArea.AxisX.Maximum / 1000;
                        double top = xPos + linkArea.AxisX.Maximum / 1000;
                        for (int i = 0; i < terrainPathFile.UserObstacleCount; i++)
                        {
                            LinkObstacle lo = terrainPathFile.GetObstacle(i);
                            double dist = lo.ObstacleDistance;
                            if (!isLinkForward)
                            {
                                dist = rxDist - lo.ObstacleDistance;  //Distance the other way...When the link is computed the "isLinkForward" helps this
                            }
                            double obsDist = XToUnits(dist);
                            if (obsDist > bottom && obsDist < top)
                            {
                                // Show contextmenu for Deletion. Get mouse position & compare with top & bottom points in terms of displayed units
                                ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                                ToolStripMenuItem newItem2 = new ToolStripMenuItem();
                                newItem2.Name = "Edit:" + i;
                                newItem2.Text = "Edit";
                                contextMenuStrip.Items.Add(newItem2);
                                ToolStripMenuItem newItem3 = new ToolStripMenuItem();
                                newItem3.Name = "Delete:" + i;
                                newItem3.Text = "Delete";
                                contextMenuStrip.Items.Add(newItem3);
                                contextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(contextMenuObstacle_ItemClicked);
                                contextMenuStrip.Show(this, e.X, e.Y);
                            }
                        }
                    }
                    else
                    {
                        // We need to add a point to move (or remove)
                        double xPos = linkArea.AxisX.PixelPositionToValue(lastMouseMovePoint.X);
                        double yPos = linkArea.AxisY.PixelPositionToValue(lastMouseMovePoint.Y);
                        double terrainElev = terrainPathFile.GetTerrainElevation(xPos, false);
                        double obstrHt = YUnitsToMeters(yPos - terrainElev);
                        double terrainElev2 = YUnitsToMeters(terrainElev);
                        if (obstrHt > 0)
                        {
                            LinkObstacle.LinkObstaclesType ot = LinkObstacle.LinkObstaclesType.TREE_EDIT;
                            PlaceObstacleDlg addObstacle = new PlaceObstacleDlg(obstrHt, ot, terrainElev2, isMetric);
                            if (addObstacle.ShowDialog(this) == DialogResult.OK)
                            {
                                // Stored in km from the Tx end, or from the other end when the
                                // link is reversed.
                                double obstrKmLoc = XUnitsToKm(xPos);
                                if (!isLinkForward)
                                {
                                    obstrKmLoc = rxDist - obstrKmLoc;    // Handle the link reverse
                                }

                                LinkObstacle lo =
                                    new LinkObstacle(addObstacle.TheObstacleType, addObstacle.ObstacleHeight,
                                    obstrKmLoc);
                                // The new obstacle is saved to the file before the host is told to
                                // rebuild the path and then refresh the chart and buttons.
                                terrainPathFile.AddObstacle(lo, isLinkForward);
                                terrainPathFile.WriteFile();
                                theLinkDelegate("TerrainPathRebuild", null);
                                theLinkDelegate("UpdateChartFromFileAndButtons", null);
                                SetAxisYForAllSeries();
                                _Chart.Invalidate();
                            }
                            // The mode is reset whether the dialog was accepted or cancelled.
                            theLinkDelegate("ResetZoomMoveAdd", null);
                            zoomMoveMode = ZoomMoveAddMode.NONE;
                            return;
                        }
                        else
                        {
                            MessageBox.Show("Cannot add an obstacle below ground!", "Add Obstacle");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends an endpoint drag: saves and notifies the host, then keeps the new total height from
        /// falling below the ground.
        /// </summary>
        private void _Chart_MouseUp(object sender, MouseEventArgs e)
        {
            if (txRxPos > -1)
            {
                terrainPathFile.WriteFile();
                theLinkDelegate("UpdateTxRxChangesFromChart", null);
                theLinkDelegate("TerrainPathRebuild", null);
                theLinkDelegate("UpdateChartFromFileAndButtons", null);
                this.Cursor = Cursors.Default;
                txRxPos = -1;
                int numPoints = terrainPathFile.Count - 1;
                Boolean hasChanged = false;

                if (txRxMoveMode == MoveTxRxEnum.ChangeTxHt)
                {
                    double terrainEleTx = terrainPathFile[0].TerrainElevationInUnits;
                    // With TRN_AND_BLDG the floor is the rounded-up terrain plus rounded-up
                    // building height, e.g. 120.3 and 10.2 give 132; otherwise the floor is the
                    // terrain height alone.
                    double aglHt = Math.Ceiling(terrainEleTx) + Math.Ceiling(terrainPathFile[0].BuildingHtInUnits);
                    if (this.txElevType == ALLATIA.Core.Tx.BaseStationInfo.ElevType.TRN_AND_BLDG)
                    {
                        if (pathYTrueValues[0] < aglHt)
                        {
                            pathYTrueValues[0] = aglHt;
                            hasChanged = true;
                        }
                    }
                    else
                    {
                        if (pathYTrueValues[0] < terrainEleTx)
                        {
                            pathYTrueValues[0] = terrainEleTx;
                            hasChanged = true;
                        }
                    }
                }
                else if (txRxMoveMode == MoveTxRxEnum.ChangeRxHt)
                {
                    // The Rx floor takes terrain from the second-to-last point and building height
                    // from the last point.
                    if (numPoints > 1)
                    {
                        double terrainEleRx = terrainPathFile[numPoints - 1].TerrainElevationInUnits;
                        double newValue = Math.Ceiling(terrainEleRx) + Math.Ceiling(terrainPathFile[numPoints].BuildingHtInUnits);

                        if (this.rxElevType == ALLATIA.Core.Tx.BaseStationInfo.ElevType.TRN_AND_BLDG)
                        {
                            if (pathYTrueValues[1] < newValue)
                            {
                                pathYTrueValues[1] = newValue;
                                hasChanged = true;
                            }
                        }
                        else if (pathYTrueValues[1] < terrainEleRx)
                        {
                            pathYTrueValues[1] = terrainEleRx;
                            hasChanged = true;
                        }
                    }
                }

                // When a height was raised, the antenna heights are recomputed and the host is
                // notified again.
                if (hasChanged)
                {
                    this.UpdateAfterTxRxMoveEndPoints();
                }
                theLinkDelegate("ResetZoomMoveAdd", null);
                zoomMoveMode = ZoomMoveAddMode.NONE;
            }
            // Finishing a zoom selection returns to the neutral mode.
            if (zoomMoveMode == ZoomMoveAddMode.ZOOM2POINTS)
            {
                theLinkDelegate("ResetZoomMoveAdd", null);
                zoomMoveMode = ZoomMoveAddMode.NONE;
            }
        }

        /// <summary>
        /// Any zoom or scroll of an axis view ends the current interaction mode.
        /// </summary>
        private void _Chart_AxisViewChanged(object sender, ViewEventArgs e)
        {
            theLinkDelegate("ResetZoomMoveAdd", null);
            zoomMoveMode = ZoomMoveAddMode.NONE;
        }

        /// <summary>
        /// Clutter points answer through the event text; the signal line uses the persistent
        /// tooltip, and other series clear it.
        /// </summary>
        private void _Chart_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            HitTestResult tmpHit = hitTest(e.X, e.Y);
            if (tmpHit.ChartArea == linkArea)
            {
                int testIn = tmpHit.PointIndex;
                if (testIn > -1)
                {
                    if (tmpHit.Series == clutterSeries)
                    {
                        // Uses the clutter record one before the hit point, except at index 0.
                        if (testIn > 0)
                        {
                            testIn--;
                        }
                        int clutterCode = clutterPathList[testIn].ClutterCode;
                        if (clutterCode > 0)
                        {
                            GcvrProperties gcvr = allatia.gcvrAttn.Singleton.GetGcvrPropertiesByClutterID(clutterCode);
                            if (gcvr != null)
                            {
                                e.Text = string.Format(
                                    "Clutter type: " + gcvr.name +
                                    "\nClutter height: " +
                                    (clutterPathList[testIn].TerrainElevationInUnits + clutterPathList[testIn].ClutterHtInUnits).ToString("F2") +
                                    "\nTerrain height: " + (clutterPathList[testIn].TerrainElevationInUnits).ToString("F2") +
                                    "\nDistance: " + (clutterPathList[testIn].DistanceInUnits).ToString("F2"));
                            }
                        }
                    }
                    else if (tmpHit.Series == pathSeries1)
                    {
                        double XPosPercent = linkArea.AxisX.PixelPositionToValue(e.X);
                        double YPosPercent = linkArea.AxisY.PixelPositionToValue(e.Y);
                        string distUnits = (isMetric ? " (km)" : " (mi)");
                        string heightUnits = (isMetric ? " (m)" : " (ft)");
                        newToolTip.SetToolTip(_Chart,
                            "height: " + YPosPercent.ToString("F3") + heightUnits +
                            "\nDistance: " + XPosPercent.ToString("F3") + distUnits);
                        // The above statement works in lieu of e.Text. We need a "Persistant Tool Tip...
                    }
                    else
                    {
                        newToolTip.SetToolTip(_Chart, "");
                    }
                }
            }
        }
        #endregion

        #region -- Internal Methods --
        /// <summary>
        /// Among all data points under the position, prefers the signal line, then the clutter
        /// fill, otherwise the first result.
        /// </summary>
        public HitTestResult hitTest(int x, int y)
        {
            HitTestResult[] hitResults = _Chart.HitTest(x, y, false, ChartElementType.DataPoint);
            HitTestResult hitTest = hitResults[0];
            if (hitTest.ChartArea == linkArea)
            {
                int testIn = hitTest.PointIndex;
                if (testIn > -1)
                {
                    HitTestResult hitTestClutter = null;
                    HitTestResult hitTestPath = null;
                    foreach (HitTestResult hitSeries in hitResults)
                    {
                        if (hitSeries.Series != null)
                        {
                            if (hitSeries.Series == pathSeries1)
                            {
                                hitTestPath = hitSeries;
                            }
                            else if (hitSeries.Series == clutterSeries)
                            {
                                hitTestClutter = hitSeries;
                            }
                        }
                    }

                    if (hitTestPath != null)
                    {
                        hitTest = hitTestPath;
                    }
                    else if (hitTestClutter != null)
                    {
                        hitTest = hitTestClutter;
                    }
                }
            }
            return hitTest;
        }

        #endregion

        #region  Debug (Popup) ToolStrip UI Events

        private void contextMenuEndPoints_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem item = e.ClickedItem;
            TxRxMoveEndPoints(item.Text);
        }

        /// <summary>
        /// Applies the endpoint action matching the menu text and always finishes by recomputing
        /// antenna heights and notifying the host, even for unknown text.
        /// </summary>
        public void TxRxMoveEndPoints(string typeMoveString)
        {
            if (typeMoveString == "Min Tx AGL")
            {
                TxUnblocked();
            }
            else if (typeMoveString == "Min Rx AGL")
            {
                RxUnblocked();
            }
            else if (typeMoveString == "Auto Antenna AGL")
            {
                AutoAntennaAGL();
            }
            this.UpdateAfterTxRxMoveEndPoints();
        }

        /// <summary>
        /// Grows the Y axis when an end lies above it, to 120% of that end, e.g. Tx 700 on an 800
        /// axis gives 840. Antenna heights are then recomputed from the totals minus terrain, the
        /// file is saved, and the host is told in the same order as after a drag.
        /// </summary>
        private void UpdateAfterTxRxMoveEndPoints()
        {
            // Need to be sure the axis.max and axis.min is updated...we may have
            // moved a point way below or way above the viewing pane!!!
            if (this.pathYTrueValues[0] * 1.2 > linkArea.AxisY.Maximum)
            {
                linkArea.AxisY.Maximum = this.pathYTrueValues[0] * 1.2;
            }
            if (this.pathYTrueValues[1] * 1.2 > linkArea.AxisY.Maximum)
            {
                linkArea.AxisY.Maximum = this.pathYTrueValues[1] * 1.2;
            }
            if (this.pathYTrueValues[0] > linkArea.AxisY.Maximum)
            {
                linkArea.AxisY.Maximum = this.pathYTrueValues[0] * 1.2;
            }
            if (this.pathYTrueValues[1] > linkArea.AxisY.Maximum)
            {
                linkArea.AxisY.Maximum = this.pathYTrueValues[1] * 1.2;
            }
            double tempAj = rxTerrainHt;
            this.rxAntHeight = pathYTrueValues[1] - tempAj;

            this.txAntHeight = pathYTrueValues[0] - this.txTerrainHt;
            terrainPathFile.WriteFile();
            theLinkDelegate("UpdateTxRxChangesFromChart", null);
            theLinkDelegate("TerrainPathRebuild", null);
            theLinkDelegate("UpdateChartFromFileAndButtons", null);
        }

        /// <summary>
        /// Both menus share this handler; the obstacle index is parsed from the item name after the
        /// fixed prefix, and the mode is reset afterwards.
        /// </summary>
        private void contextMenuObstacle_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem item = e.ClickedItem;
            if (item.Text == "Edit")
            {
                // "Edit: 3" and "Edit:3" both parse, because TryParse accepts the leading space
                // left by the substring.
                string posS = item.Name.Substring(5);
                int posI = -1;
                int.TryParse(posS, out posI);
                if (posI > -1)
                {
                    LinkObstacle lo = terrainPathFile.GetObstacle(posI);
                    double obstrHt = lo.ObstacleHeight;
                    double obsDist = XToUnits(lo.ObstacleDistance);
                    double terrainHt = terrainPathFile.GetTerrainElevation(obsDist, false);
                    double terrainHt2 = YUnitsToMeters(terrainHt);
                    // Only obstacles with a positive height are opened for editing.
                    if (obstrHt > 0)
                    {
                        LinkObstacle.LinkObstaclesType ot = lo.ObstacleType;
                        PlaceObstacleDlg editObstacle = new PlaceObstacleDlg(obstrHt, ot, terrainHt2, isMetric);
                        if (editObstacle.ShowDialog(this) == DialogResult.OK)
                        {
                            lo.ObstacleType = editObstacle.TheObstacleType;
                            lo.ObstacleHeight = editObstacle.ObstacleHeight;
                            terrainPathFile.WriteFile();
                            theLinkDelegate("TerrainPathRebuild", null);
                            theLinkDelegate("UpdateChartFromFileAndButtons", null);
                            SetAxisYForAllSeries();
                            _Chart.Invalidate();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Cannot add an obstacle below ground!", "Add Obstacle");
                    }
                }
            }
            else if (item.Text == "Delete")
            {
                string posS = item.Name.Substring(7);
                int posI = -1;
                int.TryParse(posS, out posI);
                if (posI > -1)
                {
                    // Deleting by index shifts the indices of later obstacles, so the menus are
                    // always rebuilt from scratch.
                    terrainPathFile.DeleteObstacle(posI);
                    terrainPathFile.WriteFile();
                    theLinkDelegate("TerrainPathRebuild", null);
                    theLinkDelegate("UpdateChartFromFileAndButtons", null);
                    _Chart.Invalidate();
                    _Chart.Update();
                }
            }
            theLinkDelegate("ResetZoomMoveAdd", null);
            zoomMoveMode = ZoomMoveAddMode.NONE;
        }
        #endregion

        #region  Graph Math Stuff
        /// <summary>
        /// The bulge uses the current X axis span, converted to km, as the total link length.
        /// </summary>
        private double GetEffEarthUseAxisMinMax(double tx_distanceInKm, double k_factor)
        {
            double totalDistance = XUnitsToKm((linkArea.AxisX.Maximum - linkArea.AxisX.Minimum));
            return LinkStudyUtils.GetEffEarth(tx_distanceInKm, k_factor, totalDistance);
        }

        /// <summary>
        /// Finds the bearing from Tx to Rx, then projects the given distance along it from the Tx.
        /// </summary>
        private void GetLatLngFromDist(double tx_distanceInKm, out double lat, out double lng)
        {
            lat = 10;
            lng = 10;
            double dist = 0;
            double bearing = 0;
            SphereUtils.GetBearingAndDistance_ALLATIA_Radius(this.txLat, this.txLng, this.rxLat, this.rxLng,
                out bearing, out dist);
            SphereUtils.GetRemoteLatLng_ALLATIA_Radius(this.txLat, this.txLng, bearing,
                tx_distanceInKm, out lat, out lng);
        }
        #endregion

        #region -- Print stuff --

        /// <summary>
        /// CHART means the chart image is still to be printed; DONE means a new print run may
        /// start.
        /// </summary>
        private enum PrintStatusTypes { CHART = 0, PANELINFORMATION, DONE }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
        }

        /// <summary>
        /// Draws the chart image on the print page at the start point and reports whether another
        /// page is needed. With no document or page arguments it opens the chart's own print dialog
        /// and returns false.
        /// </summary>
        public bool Print(PrintDocument printDoc, PrintPageEventArgs e, PointF startPoint, bool bStartNewPrint, out float bitmapHeight)
        {
            bitmapHeight = 0.0f;
            if (bStartNewPrint)
            {
                _CurPrintStatus = PrintStatusTypes.DONE;
            }

            if (_PrintPageEventHandler == null)
            {
                // Attached when no handler was provided, so the chart's print document always has
                // one.
                _PrintPageEventHandler = new PrintPageEventHandler(this.PrintDocument_PrintPage);
                _Chart.Printing.PrintDocument.PrintPage += _PrintPageEventHandler;
            }
            try
            {
                if (printDoc == null || e == null)
                {
                    this._Chart.Printing.Print(true);
                    return false;
                }

                // In landscape the printable width and height are swapped.
                RectangleF pageBounds = e.PageSettings.PrintableArea;
                float pageWidth = e.PageSettings.Landscape ? pageBounds.Height : pageBounds.Width;
                float pageHeight = e.PageSettings.Landscape ? pageBounds.Width : pageBounds.Height;

                int graphImageHeight = 0;

                if (_CurPrintStatus == PrintStatusTypes.DONE || _CurPrintStatus == PrintStatusTypes.CHART)
                {
                    _CurPrintStatus = PrintStatusTypes.CHART;

                    MemoryStream strm1 = new MemoryStream();
                    _Chart.SaveImage(strm1, ImageFormat.Bmp);
                    Bitmap bmp1 = new Bitmap(strm1);
                    Rectangle rect = new Rectangle((int)startPoint.X, (int)startPoint.Y, bmp1.Width, bmp1.Height);
                    // A chart narrower than 80% or wider than 105% of the page is scaled to 95% of
                    // the page width, with height capped at 80% of the page. E.g. 1200 by 501 on
                    // an 800 page gives 760 by 317, and font scale 1200/760 = 1 (integer division)
                    // plus 0.5 = 1.5.
                    if (bmp1.Width < pageWidth * 0.8 || bmp1.Width > pageWidth * 1.05)
                    {
                        double scaleBack = bmp1.Width / (pageWidth * 0.95);
                        int newW = (int)Math.Floor(bmp1.Width / scaleBack);
                        int newH = (int)(Math.Min(Math.Floor(bmp1.Height / scaleBack), 0.8 * pageHeight));
                        float resizeRatio = Math.Min(bmp1.Width / newW, bmp1.Height / newH) + 0.5f;

                        // Save off the font sizes
                        Font oldXTitleFont = this.linkArea.AxisX.TitleFont;
                        Font oldYTitleFont = this.linkArea.AxisY.TitleFont;
                        Font oldXLabelFont = this.linkArea.AxisX.LabelStyle.Font;
                        Font oldYLabelFont = this.linkArea.AxisY.LabelStyle.Font;
                        this.linkArea.AxisX.TitleFont = new Font(this.linkArea.AxisX.TitleFont.Name,
                            (float)(this.linkArea.AxisX.TitleFont.Size * resizeRatio));
                        this.linkArea.AxisY.TitleFont = new Font(this.linkArea.AxisY.TitleFont.Name,
                            (float)(this.linkArea.AxisY.TitleFont.Size * resizeRatio));
                        this.linkArea.AxisX.LabelStyle.Font = new Font(this.linkArea.AxisX.LabelStyle.Font.Name,
                            (float)(this.linkArea.AxisX.LabelStyle.Font.Size * resizeRatio));
                        this.linkArea.AxisY.LabelStyle.Font = new Font(this.linkArea.AxisY.LabelStyle.Font.Name,
                            (float)(this.linkArea.AxisY.LabelStyle.Font.Size * resizeRatio));

                        // The chart is rendered again with the enlarged fonts before being scaled,
                        // so text stays legible after shrinking.
                        this._Chart.SaveImage(strm1, ImageFormat.Bmp);
                        bmp1 = new Bitmap(strm1);
                        Bitmap objResized = new Bitmap(bmp1, new Size(newW, newH));
                        bmp1 = objResized;

                        // Set the rectangle size based on the resize
                        rect = new Rectangle((int)startPoint.X, (int)startPoint.Y, bmp1.Width, bmp1.Height);

                        // Restore the font size
                        this.linkArea.AxisX.TitleFont = oldXTitleFont;
                        this.linkArea.AxisY.TitleFont = oldYTitleFont;
                        this.linkArea.AxisX.LabelStyle.Font = oldXLabelFont;
                        this.linkArea.AxisY.LabelStyle.Font = oldYLabelFont;
                    }


                    // If the image would run past the page bottom, nothing is drawn and the chart
                    // is deferred to the next page.
                    PointF NewPoint = new PointF(e.PageSettings.PrintableArea.X, (float)((int)startPoint.Y + bmp1.Height));
                    graphImageHeight = bmp1.Height;
                    bitmapHeight = graphImageHeight;
                    if (NewPoint.Y > pageHeight)
                    {
                        e.HasMorePages = true;
                        _CurPrintStatus = PrintStatusTypes.CHART;
                        return true;
                    }
                    e.Graphics.DrawImage(bmp1, rect);
                    _CurPrintStatus = PrintStatusTypes.PANELINFORMATION;
                }
                _CurPrintStatus = PrintStatusTypes.DONE;
            }
            catch (System.Exception e1)
            {
                // Print errors are shown to the user rather than thrown.
                MessageBox.Show(e1.Message, "Printer Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (e == null)
            {
                return false;
            }
            else
            {
                return e.HasMorePages;
            }
        }
        /// <summary>
        /// Renders a high-resolution image: fonts scale by the given factor and line pens by four
        /// times it (twice it when the X axis is under 4 units). The series are rebuilt, the
        /// control is resized and rendered, then everything is restored and rebuilt.
        /// </summary>
        public Bitmap GetGraphicBitMap(double printWidth, double printHt, float scaleForHighRes)
        {
            // Hidden while its size and pens are changed so the user does not see the enlarged
            // chart.
            this.Visible = false;
            // Save the entire thing and set the widths...This will make a high-res graph to print

            float lineWidthFactor = scaleForHighRes * 4;
            if (linkArea.AxisX.Maximum < 4)
            {
                lineWidthFactor = scaleForHighRes * 2;
            }

            // Save off the font sizes
            Font saveXTitleFont = linkArea.AxisX.TitleFont;
            Font saveYTitleFont = linkArea.AxisY.TitleFont;
            Font saveXLabelFont = linkArea.AxisX.LabelStyle.Font;
            Font saveYLabelFont = linkArea.AxisY.LabelStyle.Font;
            int saveXMajorGridWidth = linkArea.AxisX.MajorGrid.LineWidth;
            int saveYMajorGridWidth = linkArea.AxisY.MajorGrid.LineWidth;

            float saveTerPathWidth = terrainPathPen.Width;
            float saveSigPathWidth = signalPathPen.Width;
            float saveObsWidth = obstaclesPen.Width;
            float saveGridWidth = gridPen.Width;
            float saveFresnelWidth = fresnelPen.Width;

            // Increase the line sizes...
            this.linkArea.AxisX.TitleFont = new Font(this.linkArea.AxisX.TitleFont.Name, 
                (float)(this.linkArea.AxisX.TitleFont.Size * scaleForHighRes));
            this.linkArea.AxisY.TitleFont = new Font(this.linkArea.AxisY.TitleFont.Name, 
                (float)(this.linkArea.AxisY.TitleFont.Size * scaleForHighRes));
            this.linkArea.AxisX.LabelStyle.Font = new Font(this.linkArea.AxisX.LabelStyle.Font.Name, 
                (float)(this.linkArea.AxisX.LabelStyle.Font.Size * scaleForHighRes));
            this.linkArea.AxisY.LabelStyle.Font = new Font(this.linkArea.AxisY.LabelStyle.Font.Name,
                (float)(this.linkArea.AxisY.LabelStyle.Font.Size * scaleForHighRes));
            linkArea.AxisX.MajorGrid.LineWidth = (int)(saveXMajorGridWidth * scaleForHighRes);
            linkArea.AxisY.MajorGrid.LineWidth = (int)(saveYMajorGridWidth * scaleForHighRes);

            terrainPathPen.Width = saveTerPathWidth * lineWidthFactor;
            signalPathPen.Width = saveSigPathWidth * lineWidthFactor;
            gridPen.Width = saveSigPathWidth * lineWidthFactor;
            fresnelPen.Width = saveFresnelWidth * lineWidthFactor;
            obstaclesPen.Width = saveObsWidth * scaleForHighRes * 2;
            this.UpdateCurvedYAxisSeries();
            this.UpdateFresnelSeries();
            // Rebuilds the series so their points pick up the enlarged pen widths.
            this.UpdateDisplay(zoomMoveMode, curvedFlatDisplay, groundCoverColorMap);

            // Output size is the requested print size times the scale factor.
            int imgWidthCm = (int)(printWidth * scaleForHighRes);
            int imgHeightCm = (int)(printHt * scaleForHighRes);
            Size saveSize = Size;
            this.Size = new Size(imgWidthCm, imgHeightCm);

            MemoryStream strm1 = new MemoryStream();
            _Chart.SaveImage(strm1, ImageFormat.Bmp);
            Bitmap bmp1 = new Bitmap(strm1);

            // Now set the axis and such sizes back
            linkArea.AxisX.TitleFont = saveXTitleFont;
            linkArea.AxisY.TitleFont = saveYTitleFont;
            linkArea.AxisX.LabelStyle.Font = saveXLabelFont;
            linkArea.AxisY.LabelStyle.Font = saveYLabelFont;
            linkArea.AxisX.MajorGrid.LineWidth = saveXMajorGridWidth;
            linkArea.AxisY.MajorGrid.LineWidth = saveYMajorGridWidth;

            terrainPathPen.Width = saveTerPathWidth;
            signalPathPen.Width = saveSigPathWidth;
            gridPen.Width = saveGridWidth;
            fresnelPen.Width = saveFresnelWidth;
            obstaclesPen.Width = saveObsWidth;
            // Rebuilds the series with the restored pens before the original size is put back.
            this.UpdateDisplay(zoomMoveMode, curvedFlatDisplay, groundCoverColorMap);

            this.Size = saveSize;
            this.Visible = true;

            return bmp1;
        }

        /// <summary>
        /// Matches the link area by its element string, because the copied chart does not share the
        /// linkArea object.
        /// </summary>
        private void printChart_PostPaint(object sender, ChartPaintEventArgs e)
        {
            if (e.ChartElement.ToString() == "ChartArea-_ChartAreaLink")
            {
                UpdateUserCreatedObstructions(e.ChartGraphics);
            }

        }

        // Some testing
        public Bitmap GetGraphicBitMapTest1(double printWidth, double printHt, float scaleForHighRes)
        {
            // Save the entire thing and set the widths...This will make a high-res graph to print

            float lineWidthFactor = scaleForHighRes * 4;
            // Same enlarge, render and restore sequence as GetGraphicBitMap, but the image comes
            // from a serialized copy of the chart.
            if (linkArea.AxisX.Maximum < 4)
            {
                lineWidthFactor = scaleForHighRes * 2;
            }

            // Save off the font sizes
            Font saveXTitleFont = linkArea.AxisX.TitleFont;
            Font saveYTitleFont = linkArea.AxisY.TitleFont;
            Font saveXLabelFont = linkArea.AxisX.LabelStyle.Font;
            Font saveYLabelFont = linkArea.AxisY.LabelStyle.Font;
            int saveXMajorGridWidth = linkArea.AxisX.MajorGrid.LineWidth;
            int saveYMajorGridWidth = linkArea.AxisY.MajorGrid.LineWidth;

            float saveTerPathWidth = terrainPathPen.Width;
            float saveSigPathWidth = signalPathPen.Width;
            float saveObsWidth = obstaclesPen.Width;
            float saveGridWidth = gridPen.Width;
            float saveFresnelWidth = fresnelPen.Width;

            // Increase the line sizes...
            this.linkArea.AxisX.TitleFont = new Font(this.linkArea.AxisX.TitleFont.Name,
                (float)(this.linkArea.AxisX.TitleFont.Size * scaleForHighRes));
            this.linkArea.AxisY.TitleFont = new Font(this.linkArea.AxisY.TitleFont.Name,
                (float)(this.linkArea.AxisY.TitleFont.Size * scaleForHighRes));
            this.linkArea.AxisX.LabelStyle.Font = new Font(this.linkArea.AxisX.LabelStyle.Font.Name,
                (float)(this.linkArea.AxisX.LabelStyle.Font.Size * scaleForHighRes));
            this.linkArea.AxisY.LabelStyle.Font = new Font(this.linkArea.AxisY.LabelStyle.Font.Name,
                (float)(this.linkArea.AxisY.LabelStyle.Font.Size * scaleForHighRes));
            linkArea.AxisX.MajorGrid.LineWidth = (int)(saveXMajorGridWidth * scaleForHighRes);
            linkArea.AxisY.MajorGrid.LineWidth = (int)(saveYMajorGridWidth * scaleForHighRes);

            terrainPathPen.Width = saveTerPathWidth * lineWidthFactor;
            signalPathPen.Width = saveSigPathWidth * lineWidthFactor;
            gridPen.Width = saveSigPathWidth * lineWidthFactor;
            fresnelPen.Width = saveFresnelWidth * lineWidthFactor;
            obstaclesPen.Width = saveObsWidth * scaleForHighRes * 2;
            this.UpdateCurvedYAxisSeries();
            this.UpdateFresnelSeries();
            this.UpdateDisplay(zoomMoveMode, curvedFlatDisplay, groundCoverColorMap);

            Chart printChart = new Chart();
            MemoryStream memoryStreamforChart = new MemoryStream();
            // The serializer copies the chart's settings and points into a separate chart; its
            // PostPaint handler redraws the obstacles.
            _Chart.Serializer.Save(memoryStreamforChart);
            printChart.Serializer.Load(memoryStreamforChart);

            int imgWidthCm = (int)(printWidth * scaleForHighRes);
            int imgHeightCm = (int)(printHt * scaleForHighRes);
            printChart.PostPaint += new EventHandler<ChartPaintEventArgs>(this.printChart_PostPaint);
            printChart.Size = new Size(imgWidthCm, imgHeightCm);

            MemoryStream strm1 = new MemoryStream();
            if (showObstacles && terrainSeries.Points.Count > 0)
            {
                printChart.SaveImage(strm1, ImageFormat.Bmp);
            }
            printChart.SaveImage(strm1, ImageFormat.Bmp);
            Bitmap bmp1 = new Bitmap(strm1);

            // Now set the axis and such sizes back
            linkArea.AxisX.TitleFont = saveXTitleFont;
            linkArea.AxisY.TitleFont = saveYTitleFont;
            linkArea.AxisX.LabelStyle.Font = saveXLabelFont;
            linkArea.AxisY.LabelStyle.Font = saveYLabelFont;
            linkArea.AxisX.MajorGrid.LineWidth = saveXMajorGridWidth;
            linkArea.AxisY.MajorGrid.LineWidth = saveYMajorGridWidth;

            terrainPathPen.Width = saveTerPathWidth;
            signalPathPen.Width = saveSigPathWidth;
            gridPen.Width = saveGridWidth;
            fresnelPen.Width = saveFresnelWidth;
            obstaclesPen.Width = saveObsWidth;
            this.UpdateDisplay(zoomMoveMode, curvedFlatDisplay, groundCoverColorMap);

            return bmp1;
        }

        /// <summary>
        /// Scales the chart image to a size in centimeters: centimeters divided by 2.54 times the
        /// image DPI, e.g. 15 cm at 96 DPI gives 566 pixels, then the same 95% width and 80% height
        /// fitting used for printing.
        /// </summary>
        public Bitmap GetGraphicBitMap(double scaleToWidthInCm, double scaleToHtInCm)
        {
            MemoryStream strm1 = new MemoryStream();
            _Chart.SaveImage(strm1, ImageFormat.Bmp);
            Bitmap bmp1 = new Bitmap(strm1);

            int newWidthFitIn = (int)((scaleToWidthInCm / 2.54) * bmp1.HorizontalResolution);
            int newHeightFitIn = (int)((scaleToHtInCm / 2.54) * bmp1.VerticalResolution);
            double scaleBack = bmp1.Width / (newWidthFitIn * 0.95);
            int newW = (int)Math.Floor(bmp1.Width / scaleBack);
            int newH = (int)(Math.Min(Math.Floor(bmp1.Height / scaleBack), 0.8 * newHeightFitIn));
            float resizeRatio = Math.Min(bmp1.Width / newW, bmp1.Height / newH) + 0.5f;

            // Save off the font sizes
            Font oldXTitleFont = this.linkArea.AxisX.TitleFont;
            Font oldYTitleFont = this.linkArea.AxisY.TitleFont;
            Font oldXLabelFont = this.linkArea.AxisX.LabelStyle.Font;
            Font oldYLabelFont = this.linkArea.AxisY.LabelStyle.Font;
            this.linkArea.AxisX.TitleFont = new Font(this.linkArea.AxisX.TitleFont.Name,
                (float)(this.linkArea.AxisX.TitleFont.Size * resizeRatio));
            this.linkArea.AxisY.TitleFont = new Font(this.linkArea.AxisY.TitleFont.Name,
                (float)(this.linkArea.AxisY.TitleFont.Size * resizeRatio));
            this.linkArea.AxisX.LabelStyle.Font = new Font(this.linkArea.AxisX.LabelStyle.Font.Name,
                (float)(this.linkArea.AxisX.LabelStyle.Font.Size * resizeRatio));
            this.linkArea.AxisY.LabelStyle.Font = new Font(this.linkArea.AxisY.LabelStyle.Font.Name,
                (float)(this.linkArea.AxisY.LabelStyle.Font.Size * resizeRatio));

            this._Chart.SaveImage(strm1, ImageFormat.Bmp);
            bmp1 = new Bitmap(strm1);
            Bitmap objResized = new Bitmap(bmp1, new Size(newW, newH));
            bmp1 = objResized;

            // Restore the font size
            this.linkArea.AxisX.TitleFont = oldXTitleFont;
            this.linkArea.AxisY.TitleFont = oldYTitleFont;
            this.linkArea.AxisX.LabelStyle.Font = oldXLabelFont;
            this.linkArea.AxisY.LabelStyle.Font = oldYLabelFont;
            return bmp1;
        }

        #endregion

        #region  Blocked stuff
        public void TxUnblocked()
        {
            try
            {
                // Replaces only the Tx total height; the Rx end keeps its value. With no terrain
                // to search, the Tx end keeps its value too.
                if (BestSignalMovingTxRx(true, out double outX, out double outY))
                {
                    pathYTrueValues[0] = outY;
                }
                UpdatePathSeries();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Raises only the Rx total height to the clearance height found by the search; the Tx end
        /// keeps its value.
        /// </summary>
        public void RxUnblocked()
        {
            try
            {
                if (BestSignalMovingTxRx(false, out double outX, out double outY))
                {
                    pathYTrueValues[1] = outY;
                }
                UpdatePathSeries();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Tries six orders of moving the ends, measures how far each moves the two heights in
        /// total from where they started, and restores them after each trial. The first order with
        /// the smallest total is then applied for real, with 0.5 added to each moved end.
        /// </summary>
        public void AutoAntennaAGL()
        {
            string[] possMovesTypes = { "T", "R", "TR", "RT", "TRT", "RTR" };
            List<double> distMovedList = new List<double>();
            double min = double.MaxValue;
            List<double> keepTrueValue = new List<double>(pathYTrueValues);
            foreach (string possMove in possMovesTypes)
            {
                foreach (char movChar in possMove.ToCharArray())
                {
                    // With no terrain to search, no end is moved at all.
                    if (!BestSignalMovingTxRx(movChar == 'T', out double _, out double outY))
                    {
                        return;
                    }
                    if (movChar == 'T')
                    {
                        pathYTrueValues[0] = outY;
                    }
                    else
                    {
                        pathYTrueValues[1] = outY;
                    }
                }
                // Total movement of both ends, e.g. Tx lowered 12 and Rx unchanged gives 12.
                double dist = (Math.Abs(keepTrueValue[0] - pathYTrueValues[0])
                    + Math.Abs(keepTrueValue[1] - pathYTrueValues[1]));
                distMovedList.Add(dist);
                if (dist < min)
                {
                    min = dist;       // Keep track of minimum distance moved
                }
                // return to state before found true best
                pathYTrueValues = new List<double>(keepTrueValue);
            }
            for (int i = 0; i < possMovesTypes.Count(); i++)
            {
                if (min == distMovedList[i])
                {
                    string key = possMovesTypes[i];
                    foreach (char movChar in key.ToCharArray())
                    {
                        BestSignalMovingTxRx(movChar == 'T', out double _, out double outY);
                        if (movChar == 'T')
                        {
                            // The 0.5 margin keeps the final line just above the found clearance.
                            pathYTrueValues[0] = outY + 0.5;
                        }
                        else
                        {
                            pathYTrueValues[1] = outY + 0.5;
                        }
                    }
                    break;
                }
            }
            UpdatePathSeries();
        }

        // Iteratively moves the Tx (or Rx) until the lower edge of the first
        // Fresnel zone just clears the highest terrain, building and clutter points
        // along the link.
        private bool BestSignalMovingTxRx(bool moveTx, out double outX, out double outY)
        {
            // Sentinel outputs returned with false when there is no terrain to search.
            outX = double.MaxValue;
            outY = double.MaxValue;

            if (terrainSeries.Points.Count == 0)
            {
                return false;
            }
            double endX = XToUnits(this.rxDist);

            List<double> terrainDistance = new List<double>();
            List<double> terrainHtGood = new List<double>();
            List<double> clutterHtGood = new List<double>();
            // Builds the obstacle profile up to the Rx distance: terrain plus building height,
            // each rounded up, with clutter kept separate. A point at or beyond the Rx distance is
            // replaced by one interpolated sample at that distance.
            for (int i = 0; i < terrainPathFile.Count; i++)
            {
                TerrainPathPoint TerrainPathPoint = terrainPathFile[i];
                double terrainElevGood = Math.Ceiling(TerrainPathPoint.TerrainElevationInUnits);
                double aglElevGood = terrainElevGood + Math.Ceiling(TerrainPathPoint.BuildingHtInUnits);
                if (TerrainPathPoint.DistanceInUnits >= endX)
                {
                    if (terrainDistance[terrainDistance.Count - 1] != endX)
                    {
                        terrainDistance.Add(endX);
                        double clutterHt = TerrainPathPoint.ClutterHtInUnits;
                        if (terrainPathFile.Count > 1)
                        {
                            double distPart = terrainPathFile[i].DistanceInUnits - terrainPathFile[i - 1].DistanceInUnits;
                            double proportionX = (endX - terrainPathFile[i - 1].DistanceInUnits) / distPart;
                            double deltaTerrainValues = terrainPathFile[i].TerrainElevationInUnits - terrainPathFile[i - 1].TerrainElevationInUnits;
                            // The interpolation base is the second-to-last profile point, e.g. 100
                            // there and 120 next with the Rx halfway between gives 110.
                            double interpolatedY = terrainPathFile[terrainPathFile.Count - 2].TerrainElevationInUnits + proportionX * deltaTerrainValues;
                            aglElevGood = Math.Ceiling(interpolatedY) + Math.Ceiling(TerrainPathPoint.BuildingHtInUnits);

                            double deltaClutterValues = terrainPathFile[i].ClutterHtInUnits - terrainPathFile[i - 1].ClutterHtInUnits;
                            clutterHt = terrainPathFile[terrainPathFile.Count - 2].ClutterHtInUnits + proportionX * deltaClutterValues;
                        }
                        terrainHtGood.Add(aglElevGood);
                        clutterHtGood.Add(clutterHt);
                    }
                }
                else
                {
                    terrainDistance.Add(TerrainPathPoint.DistanceInUnits);
                    terrainHtGood.Add(aglElevGood);
                    clutterHtGood.Add(TerrainPathPoint.ClutterHtInUnits);
                }
            }

            // Generate the minimum curve
            double startPathX = terrainPathFile[0].DistanceInUnits;
            double startPathXMeters = terrainPathFile[0].DistanceOrig;
            double startPathY = this.pathYTrueValues[0];
            double endPathX = endX;
            double endPathY = this.pathYTrueValues[1];
            double deltaPath = endPathX - startPathX;
            double deltaPathMeters = XUnitsToKm(deltaPath);
            double percentOfCurve = 1.0 / (100 - 1.0);
            List<double> minCurvePts = new List<double>();
            int tPntPos = 0;
            for (int i = 0; i < 100; i++)
            {
                double xPos = startPathX + deltaPath * i * percentOfCurve;
                double maxOverTerrain = 0;
                for (int j = tPntPos; j < terrainDistance.Count; j++)
                {
                    double curTDistX = terrainDistance[j];
                    if (curTDistX > xPos)
                    {
                        break;
                    }
                    // Adds an earth-bulge term from the distance and the remaining distance,
                    // divided by the model's k-factor.
                    double effEarthChange = (0.0785 * curTDistX * (deltaPathMeters - curTDistX))
                        / (this.propModel.KFactor);
                    double htTotalHere = terrainHtGood[j] + ((includeClutterHt) ? clutterHtGood[j] : 0) + effEarthChange;

                    if (htTotalHere > maxOverTerrain)
                    {
                        maxOverTerrain = htTotalHere;
                    }
                    tPntPos = j + 1;
                }
                minCurvePts.Add(maxOverTerrain);
            }

            // Move the Tx or Rx down - the test is for the least values in the fresnel zone to be above the terrainPoints.
            double deltaAdj = 0;
            double minDiff = 0;
            int sameCount = 0;
            int maxIterations = 30;
            for (int k = 0; k < maxIterations; k++)
            {
                if (moveTx)
                {
                    startPathY -= deltaAdj;
                }
                else
                {
                    endPathY -= deltaAdj;
                }
                double ang = Math.PI / 2;
                if ((endPathY - startPathY) != 0)
                {
                    ang = Math.Atan(deltaPathMeters / (endPathY - startPathY));
                }
                double sinOfAng = Math.Sin(ang);
                double cosOfAng = Math.Cos(ang);
                double moveByInPts = deltaPathMeters * percentOfCurve / sinOfAng;
                double minDiffWorst = double.MaxValue;
                for (int i = 0; i < 100; i++)
                {
                    double curY = startPathY + (i) * cosOfAng * moveByInPts;
                    double curXMet = startPathXMeters + deltaPathMeters * i * percentOfCurve;
                    double thatLenOfLine = Math.Abs(curXMet * (deltaPathMeters - curXMet));
                    // Fresnel radius from the first radius factor, the distances to both ends and
                    // the frequency divided by 1000, converted to display units and subtracted
                    // from the line height.
                    double fZone = YToUnits(this.fresnelZoneRadius1 * 17.3145 * Math.Sqrt(thatLenOfLine / ((this.txFreq / 1000) * deltaPathMeters)));
                    curY = curY - fZone;
                    double diffBtw = curY - minCurvePts[i];
                    if (diffBtw < minDiffWorst)
                    {
                        minDiffWorst = diffBtw;
                    }
                }
                if (minDiffWorst > -.01 && minDiffWorst < .01)
                {
                    // Found it!!
                    break;
                }
                else
                {
                    // If the worst clearance stays within 0.001 of the last new value for more
                    // than 24 passes, both ends fall back to the terrain heights at the ends of
                    // the terrain series.
                    if (minDiffWorst + .001 > minDiff && minDiffWorst - .001 < minDiff)
                    {
                        sameCount++;
                        if (sameCount > 4 * maxIterations / 5)
                        {
                            // We can't seem to find a higher move...something is wrong...
                            // probably better to punt 
                            startPathY = terrainSeries.Points[0].YValues[0];
                            endPathY = terrainSeries.Points[terrainSeries.Points.Count - 1].YValues[0];
                            break;
                        }
                        deltaAdj = minDiffWorst * .6;
                    }
                    else
                    {
                        deltaAdj = minDiffWorst * .6;
                        minDiff = minDiffWorst;
                        sameCount = 0;
                    }
                }
            }
            // Returns the moved end's X and its new height; after 30 passes the last height is
            // returned even if not converged.
            outX = (moveTx) ? startPathX : endPathX;
            outY = (moveTx) ? startPathY : endPathY;
            return true;
        }

        #endregion
    }
}
