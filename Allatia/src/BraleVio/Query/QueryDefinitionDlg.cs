/*
 * Lets the user pick an area, multipoint or route study, or a clutter or terrain query, choose a
 * query boundary, edit the study's colour-map thresholds, run the query, and then show, print,
 * save as text or export as PDF the results. Radio buttons hold all of the mode: the study-type
 * group picks the StudyInfos list, the results control and the query field in use, and the
 * boundary group picks how the boundary string or file is built. Native calls draw boundaries and
 * read shape coordinates back from .mif files. Printing and both exports read the current mode's
 * query field, so a query must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BraleVio.Query
{
    using System.Drawing.Imaging;
    using MigraDocCore.DocumentObjectModel;
    using MigraDocCore.DocumentObjectModel.Tables;
    using MigraDocCore.Rendering;
    using PdfSharpCore.Pdf;
    using allatia.areaStudy;
    using ALLATIA;
    using ALLATIA.Core;
    using ALLATIA.Core.ALLATIAColor;
    using ALLATIA.Core.Query;
    using ALLATIA.Core.StudyInfo;
    using ALLATIA.Geo;
    using ALLATIA.Util;
    using ALLATIA.Util.Help;
    using ALLATIA.WinUtil;
    
    using MigraDocCore.DocumentObjectModel.Shapes;
    using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;

    using Color = System.Drawing.Color;
    using Font = System.Drawing.Font;

    public class QueryDefinitionDlg : Form
    {
        #region enums
        /// <summary>
        /// Boundary kinds that the BoundaryType property maps to and from the boundary radio
        /// buttons. Each value is numbered explicitly, and STUDY_GRID is the fallback in both
        /// directions.
        /// </summary>
        public enum BoundaryTypes
        {
            STUDY_GRID = 0,
            ELLIPSE = 1,
            RECTANGLE = 2,
            POLYGON = 3,
            PRECISE_CIRCLE = 4,
            PRECISE_RECTANGLE = 5,
            POLYGON_FILE = 6
        };

        public StudyInfos StudyInfosArea { get; set; }
        public StudyInfos StudyInfosMpt { get; set; }
        public StudyInfos StudyInfosRoute { get; set; }

        /// <summary>
        /// The getter tests the boundary buttons in a fixed order and returns the first one
        /// checked, or STUDY_GRID when none is. The setter clears all seven buttons first and then
        /// checks one, so a value outside the enum also selects the study grid.
        /// </summary>
        public BoundaryTypes BoundaryType
        {
            get
            {
                if (_rbStudyGrid.Checked) return BoundaryTypes.STUDY_GRID;

                if (_rbEllipse.Checked) return BoundaryTypes.ELLIPSE;

                if (_rbCircle.Checked) return BoundaryTypes.PRECISE_CIRCLE;

                if (_rbRectangle.Checked) return BoundaryTypes.RECTANGLE;

                if (_rbRectanglePrecise.Checked) return BoundaryTypes.PRECISE_RECTANGLE;

                if (_rbPolygon.Checked) return BoundaryTypes.POLYGON;

                if (_rbPolygonFile.Checked) return BoundaryTypes.POLYGON_FILE;

                return BoundaryTypes.STUDY_GRID;
            }
            set
            {
                _rbStudyGrid.Checked = false;
                _rbEllipse.Checked = false;
                _rbCircle.Checked = false;
                _rbRectangle.Checked = false;
                _rbRectanglePrecise.Checked = false;
                _rbPolygon.Checked = false;
                _rbPolygonFile.Checked = false;

                if (value == BoundaryTypes.STUDY_GRID)
                    _rbStudyGrid.Checked = true;
                else if (value == BoundaryTypes.ELLIPSE)
                    _rbEllipse.Checked = true;
                else if (value == BoundaryTypes.PRECISE_CIRCLE)
                    _rbCircle.Checked = true;
                else if (value == BoundaryTypes.RECTANGLE)
                    _rbRectangle.Checked = true;
                else if (value == BoundaryTypes.PRECISE_RECTANGLE)
                    _rbRectanglePrecise.Checked = true;
                else if (value == BoundaryTypes.POLYGON)
                    _rbPolygon.Checked = true;
                else if (value == BoundaryTypes.POLYGON_FILE)
                    _rbPolygonFile.Checked = true;
                else
                    _rbStudyGrid.Checked = true;
            }
        }

        /// <summary>
        /// Reads and writes the polygon-file text box directly. DbQuery, AreaStudyQuery and
        /// _btnRun_Click use this text only while the Polygon File boundary is chosen.
        /// </summary>
        public string PolygonFilename
        {
            get { return _tbPolygonFilename.Text; }
            set { _tbPolygonFilename.Text = value; }
        }

        /// <summary>
        /// Mirrors the Last Used check box. When it is checked and the boundary file from an
        /// earlier draw exists, _btnRun_Click skips drawing a new shape and runs on that file.
        /// </summary>
        public bool UseLast
        {
            get { return _cxLastUsed.Checked; }
            set { _cxLastUsed.Checked = value; }
        }

        /// <summary>
        /// Returns the StudyInfo selected in the shared list box, taken from whichever of the three
        /// lists the study-type buttons pick. Route is the fallback when neither area nor
        /// multipoint is checked, so clutter and terrain modes test the route list. Null comes back
        /// for a missing or empty list, an index past the end, or no selection. Example: with 3
        /// area studies and index 3, the test 3 &gt; 2 fails and null is returned.
        /// </summary>
        private StudyInfo CurStudyInfo
        {
            get
            {
                if (_rbAreaStudy.Checked)
                {
                    if (StudyInfosArea == null || StudyInfosArea.Count == 0)
                        return null;

                    if (_lbAreaStudies.SelectedIndex > StudyInfosArea.Count - 1)
                        return null;
                }
                else if (_rbMptStudy.Checked)
                {
                    if (StudyInfosMpt == null || StudyInfosMpt.Count == 0) 
                        return null;

                    if (_lbAreaStudies.SelectedIndex > StudyInfosMpt.Count - 1) 
                        return null;
                }
                else
                {
                    if (StudyInfosRoute == null || StudyInfosRoute.Count == 0) 
                        return null;

                    if (_lbAreaStudies.SelectedIndex > StudyInfosRoute.Count - 1)
                        return null;
                }

                // An index of -1 passes every upper-bound test above, so no selection is caught
                // here before the list is indexed.
                if (_lbAreaStudies.SelectedIndex < 0) 
                    return null;

                // Picks the list with the same area, multipoint, route order used in the tests
                // above, so the bounds checked are the bounds of the list indexed.
                return _rbAreaStudy.Checked ? StudyInfosArea[_lbAreaStudies.SelectedIndex] : _rbMptStudy.Checked ? StudyInfosMpt[_lbAreaStudies.SelectedIndex] : StudyInfosRoute[_lbAreaStudies.SelectedIndex];
            }
        }


        /// <summary>
        /// Sequential layout with no padding so the struct matches the value returned from the
        /// native calls below; field order must not change. The query code formats only the two
        /// latitude/longitude pairs into its boundary string, and _btnRun_Click treats all five
        /// fields at zero as no shape drawn.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct QueryEllipse
        {
            public double latitude1; // location of center
            public double longitude1;
            public double radius;
            public double latitude2;
            public double longitude2;
        }

        /// <summary>
        /// Same packed layout rule as QueryEllipse. When CreateRectangle(true) returns all four
        /// fields at zero, _btnRun_Click treats it as no rectangle drawn.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct QueryRectangle
        {
            public double latitude1; // upper-left corner
            public double longitude1;
            public double latitude2; // lower-right corner
            public double longitude2;
        }
        #endregion

        #region DLLImports
        /// <summary>
        /// Starts an ellipse or circle draw on the map. With bPrecise true, _btnRun_Click reads the
        /// returned struct and runs the query at once. With false, it ignores the return and
        /// finishes through the wait thread and Done.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern QueryEllipse CreateEllipse(bool bPrecise);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern QueryRectangle CreateRectangle(bool bPrecise);

        /// <summary>
        /// Starts a polygon draw. A false return makes _btnRun_Click stop before it starts the wait
        /// thread.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CreateQueryPolygon();

        /// <summary>
        /// Called only through WaitForModalThread, which runs asynchronously through BeginInvoke,
        /// so its wait does not hold up the UI thread.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CheckForQueryDone();

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool QueryDrawBoundary(int boundaryType, StringBuilder sabFile);

        #endregion

        #region DLLImports
        /// <summary>
        /// Read a boundary saved as a .mif file under the project directory into the structs above.
        /// The path is passed as a StringBuilder, which marshals as a character buffer.
        /// </summary>
        [DllImport("GraphicUtil.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern QueryEllipse ParseMapInfoFmtEllipse(StringBuilder filename);

        [DllImport("GraphicUtil.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern QueryRectangle ParseMapInfoFmtRectangle(StringBuilder filename);
        #endregion

        /// <summary>
        /// Index of the next text line to print. It persists between PrintPage calls so each page
        /// resumes where the last one stopped. Print and the end of the text both reset it to 0.
        /// </summary>
        private int _CurPrintLine;
        /// <summary>
        /// Set when the histogram did not fit on the page after the text. The next PrintPage call
        /// then prints only the graphs and clears it.
        /// </summary>
        private bool _bPrintGraphsOnNewPage;
        /// <summary>
        /// Passed to every query constructor and set once, in the constructor.
        /// </summary>
        private readonly int _ViewIndex;

        /// <summary>
        /// True when the horizontal DPI is not 96. Only X is tested, and the flag gates the
        /// resizing of the area results control and the histogram.
        /// </summary>
        private bool _hasDPIChange;

        private double _dpiX;
        private double _dpiY;

        /// <summary>
        /// Scale a design-time pixel value from 96 DPI to the screen's DPI, truncating. Example: at
        /// 144 DPI, 1321 * 144 / 96 = 1981.5, which becomes 1981.
        /// </summary>
        public int dpiScaleX(int x) { return (int)(x * _dpiX / 96.0); }
        public int dpiScaleY(int y) { return (int)(y * _dpiY / 96.0); }

        /// <summary>
        /// Grid settings for terrain queries. When null, the Terrain button is hidden. DbQuery
        /// overwrites its PointSpacing from the spin box on each terrain run.
        /// </summary>
        private ALLATIA.Core.StudyGridInfo _StudyGridInfo;
        /// <summary>
        /// Given to the results controls as TxDataList just before each results update.
        /// </summary>
        public Dictionary<string, TxData> TxData { get; set; }
        /// <summary>
        /// Given only to the multipoint results control, as CpeDataList.
        /// </summary>
        public Dictionary<string, CPEData> CpeData { get; set; }
        /// <summary>
        /// Colour map passed into each new clutter query.
        /// </summary>
        public ALLATIAColorMap ClutterColorMap { get; set; }
        /// <summary>
        /// Passed to the terrain query twice: as its colour map, and through GetThresholds as its
        /// thresholds.
        /// </summary>
        public ALLATIAColorMap TerrainColorMap { get; set; }

        /// <summary>
        /// The latest query of each kind. Each run replaces it, and it stays null until the first
        /// run. Printing, text export, PDF export and the histogram refresh on a study-type switch
        /// all read these fields.
        /// </summary>
        private ALLATIA.Core.Query.Area _AreaQuery;
        private ALLATIA.Core.Query.Multipoint _MptQuery;
        private ALLATIA.Core.Query.Route _RteQuery;
        private ALLATIA.Core.Query.Clutter _ClutterQuery;
        private ALLATIA.Core.Query.Terrain _TerrainQuery;
        /// <summary>
        /// Set around changes the code makes to the levels spin box so that
        /// _nudNumberOfLevels_ValueChanged does not resize the colour map in response.
        /// </summary>
        private bool _bSuppressNumLevelsChanged;
        /// <summary>
        /// Last list index chosen in each study mode. UpdateListBox restores it when the user
        /// switches back to that mode. All three start at 0.
        /// </summary>
        private int _AreaQuerySelection;
        private int _RouteQuerySelection;
        private int _MptQuerySelection;

        /// <summary>
        /// Text lines of the current mode's query, read by PrintQueryResults_PrintPage. Unlike
        /// ActiveQueryTableString it has no null test, so it is reached only through Print, which
        /// refuses to print until the current mode's query exists.
        /// </summary>
        private List<string> ActiveQueryString
        {
            get
            {
                if(_rbClutter.Checked)
                    return _ClutterQuery.ToStringList();
                
                if (_rbTerrain.Checked)
                    return _TerrainQuery.ToStringList();

                // Neither clutter nor terrain: multipoint first, then route, with area as the
                // fallback.
                return _rbMptStudy.Checked ? _MptQuery.ToStringList() : _rbRouteStudy.Checked ? _RteQuery.ToStringList() : _AreaQuery.ToStringList();
            }
        }

        /// <summary>
        /// Table form of the current mode's results, one inner list per table. It is null when that
        /// mode's query has not run, and buttonWritePDF_Click reports that case as no query.
        /// </summary>
        private List<List<string>> ActiveQueryTableString
        {
            get 
            {
                if (_rbClutter.Checked)
                {
                    return _ClutterQuery == null ? null : _ClutterQuery.ToTableList();
                }

                if (_rbTerrain.Checked)
                {
                    return _TerrainQuery == null ? null : _TerrainQuery.ToTableList();
                }
                
                if (_rbMptStudy.Checked)
                {
                    return _MptQuery == null ? null : _MptQuery.ToTableList();
                }

                if (_rbRouteStudy.Checked)
                {
                    return _RteQuery == null ? null : _RteQuery.ToTableList();
                }

                return _AreaQuery == null ? null : _AreaQuery.ToTableList();
            }
        }

        /// <summary>
        /// Threshold row controls that UpdateRows builds in colour-map order, so row i matches
        /// colour-map entry i in UpdateUserThresholds.
        /// </summary>
        private List<Control> thresholdRows = new List<Control>();
        /// <summary>
        /// These four results controls are created here rather than in InitializeComponent. The
        /// constructor sizes and places them and adds them to Controls.
        /// </summary>
        private MptStudyResultsCtl _MptStudyResultsCtl = new MptStudyResultsCtl();
        private RouteStudyResultsCtl _RouteStudyResultsCtl = new RouteStudyResultsCtl();
        private ClutterResultsCtl _ClutterResultsCtl = new ClutterResultsCtl();
        private TerrainResultsCtl _TerrainResultsCtl = new TerrainResultsCtl();

        /// <summary>
        /// Threshold colour maps saved by _btnSaveThresholds_Click, keyed by study type ("Area",
        /// "Route", "Multipoint") and then by list index. The constructor creates the three inner
        /// dictionaries.
        /// </summary>
        private Dictionary<string, Dictionary<int, ALLATIAColorMap>> _SavedColorMaps =
            new Dictionary<string, Dictionary<int, ALLATIAColorMap>>();

        /// <summary>
        /// The constructor adds all three keys and nothing removes them, so these properties return
        /// a dictionary, possibly empty, for the caller to read.
        /// </summary>
        public Dictionary<int, ALLATIAColorMap> UpdatedColorMapsArea
        {
            get { return !_SavedColorMaps.ContainsKey("Area") ? null : _SavedColorMaps["Area"]; }
        }

        public Dictionary<int, ALLATIAColorMap> UpdatedColorMapsRoute
        {
            get { return !_SavedColorMaps.ContainsKey("Route") ? null : _SavedColorMaps["Route"]; }
        }

        public Dictionary<int, ALLATIAColorMap> UpdatedColorMapsMpt
        {
            get { return !_SavedColorMaps.ContainsKey("Multipoint") ? null : _SavedColorMaps["Multipoint"]; }
        }

        /// <summary>
        /// Logo image for the PDF footer. The logo option is offered, and the logo drawn, only when
        /// this file exists.
        /// </summary>
        private string _LogoPath;

        #region Constructor
        /// <summary>
        /// Builds the controls, scales them for the screen DPI, and sets the starting state:
        /// study-grid boundary, Terrain hidden when there is no grid info, three empty saved
        /// colour-map groups, and the point-spacing box filled from the grid info in the user's
        /// unit. Load reads the StudyInfos properties, so they must be set before the form is
        /// shown.
        /// </summary>
        public QueryDefinitionDlg(int viewIndex, string logoPath, StudyGridInfo studyGridInfo = null)
        {
            InitializeComponent();
            HWNDForCSharpDlg.LocateDlgOverParent(this);
            _rbStudyGrid.Checked = true;

            using (Graphics g = CreateGraphics()) // need to scale image based on DPI.
            {
                _dpiX = g.DpiX;
                _dpiY = g.DpiY;

                _hasDPIChange = (int)_dpiX != 96;
            }

            if (_hasDPIChange)
            {
                // Only the area control built in InitializeComponent needs resizing here. The four
                // controls below always get scaled sizes.
                _AreaStudyResultsCtl.Size = new Size(dpiScaleX(1321), dpiScaleY(321));
                _AreaStudyResultsCtl.UpdateComponentsSizePos();
            }

            // Multipoint controls
            _MptStudyResultsCtl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            // The same position, size and tab index as the area control: the five results controls
            // overlap, and StudyType_CheckedChanged shows one at a time.
            _MptStudyResultsCtl.CpeDataList = null;
            _MptStudyResultsCtl.Location = new Point(dpiScaleX(12), dpiScaleY(277));
            _MptStudyResultsCtl.Name = "_MptStudyResultsCtl";
            _MptStudyResultsCtl.Size = new Size(dpiScaleX(1321), dpiScaleY(321));
            _MptStudyResultsCtl.TabIndex = 24;
            _MptStudyResultsCtl.TxDataList = null;
            _MptStudyResultsCtl.UpdateComponentsSizePos();
            Controls.Add(_MptStudyResultsCtl);

            // Route study controls
            _RouteStudyResultsCtl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            _RouteStudyResultsCtl.CpeDataList = null;
            _RouteStudyResultsCtl.Location = new Point(dpiScaleX(12), dpiScaleY(277));
            _RouteStudyResultsCtl.Name = "_RouteStudyResultsCtl";
            _RouteStudyResultsCtl.Size = new Size(dpiScaleX(1321), dpiScaleY(321));
            _RouteStudyResultsCtl.TabIndex = 24;
            _RouteStudyResultsCtl.TxDataList = null;
            _RouteStudyResultsCtl.UpdateComponentsSizePos();
            Controls.Add(_RouteStudyResultsCtl);

            // Clutter control
            _ClutterResultsCtl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            _ClutterResultsCtl.CpeDataList = null;
            _ClutterResultsCtl.Location = new Point(dpiScaleX(12), dpiScaleY(277));
            _ClutterResultsCtl.Name = "_RouteStudyResultsCtl";
            _ClutterResultsCtl.Size = new Size(dpiScaleX(1321), dpiScaleY(321));
            _ClutterResultsCtl.TabIndex = 24;
            _ClutterResultsCtl.TxDataList = null;
            _ClutterResultsCtl.UpdateComponentsSizePos();
            Controls.Add(_ClutterResultsCtl);

            // Terrain control
            _TerrainResultsCtl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            _TerrainResultsCtl.CpeDataList = null;
            _TerrainResultsCtl.Location = new Point(dpiScaleX(12), dpiScaleY(277));
            _TerrainResultsCtl.Name = "_TerrainResultsCtl";
            _TerrainResultsCtl.Size = new Size(dpiScaleX(1321), dpiScaleY(321));
            _TerrainResultsCtl.TabIndex = 24;
            _TerrainResultsCtl.TxDataList = null;
            _TerrainResultsCtl.UpdateComponentsSizePos();
            Controls.Add(_TerrainResultsCtl);
            // Area is checked at start, so the other four start hidden: under Mono the form's font scaling
            // moves the designer's area control down but not these, whose tops showed above it.
            _MptStudyResultsCtl.Visible = _RouteStudyResultsCtl.Visible = _ClutterResultsCtl.Visible = _TerrainResultsCtl.Visible = false;

            if (_hasDPIChange)
            {
                // Places the histogram just right of the thresholds panel and sizes it from the
                // rest of the form width and the bottom of the boundary box, enlarged by a quarter
                // in width and a fifth in height. Example: a panel ending at 881 on a 1236-wide
                // form gives w = 355 and a width of 355 + 88 = 443.
                var x = _flpThresholds.Location.X + _flpThresholds.Width;
                var w = Size.Width - x;
                var h = groupBox1.Location.Y + groupBox1.Height;
                _StudyHistogram.Location = new Point(x + 5, dpiScaleY(5));
                _StudyHistogram.Size = new Size(w + w / 4, h + h / 5);
            }

            _ViewIndex = viewIndex;
            _StudyGridInfo = studyGridInfo;
            if (_StudyGridInfo == null)
                _rbTerrain.Visible = false;

            _SavedColorMaps.Add("Area", new Dictionary<int, ALLATIAColorMap>());
            _SavedColorMaps.Add("Route", new Dictionary<int, ALLATIAColorMap>());
            _SavedColorMaps.Add("Multipoint", new Dictionary<int, ALLATIAColorMap>());

            // Under English units the spin box shows the grid spacing with the "mi" label, scaled
            // by 0.621371192237334, and DbQuery multiplies it back by MI_TO_KM. Example: a stored
            // spacing of 10 shows as about 6.2137.
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                _lblPointSpacingUnits.Text = "mi";
                if (_StudyGridInfo != null)
                    _nudPointSpacing.Value = (decimal)(_StudyGridInfo.PointSpacing * 0.621371192237334);
            }
            else if (_StudyGridInfo != null)
            {
                _nudPointSpacing.Value = (decimal)_StudyGridInfo.PointSpacing;
            }

            _LogoPath = logoPath;
        }
        #endregion

        #region UpdateListBox
        /// <summary>
        /// Rebinds the shared study list to the current mode's StudyInfos, showing
        /// DescriptionOrNote, or empties it for clutter and terrain. It then restores the index
        /// last remembered for that mode, or selects 0, and rebinds the notes label's Text to the
        /// current study's Note. Setting the source and the index can raise SelectedIndexChanged,
        /// which rebuilds the threshold rows.
        /// </summary>
        private void UpdateListBox()
        {
            if (_rbClutter.Checked || _rbTerrain.Checked)
            {
                _lbAreaStudies.DisplayMember = "";
                _lbAreaStudies.DataSource = null;
                return;
            }

            // Area, then multipoint, with route as the fallback, matching the order CurStudyInfo
            // uses.
            _lbAreaStudies.DataSource = _rbAreaStudy.Checked ? StudyInfosArea : _rbMptStudy.Checked ? StudyInfosMpt : StudyInfosRoute;
            _lbAreaStudies.DisplayMember = "DescriptionOrNote";

            // A mode's saved index is used only when the list has items. Otherwise, or when the
            // saved index is negative, the first item is chosen if any exist.
            if (_rbAreaStudy.Checked && _lbAreaStudies.Items.Count > 0 && _AreaQuerySelection >= 0)
                _lbAreaStudies.SelectedIndex = _AreaQuerySelection;
            else if (_rbRouteStudy.Checked && _lbAreaStudies.Items.Count > 0 && _RouteQuerySelection >= 0)
                _lbAreaStudies.SelectedIndex = _RouteQuerySelection;
            else if (_rbMptStudy.Checked && _lbAreaStudies.Items.Count > 0 && _MptQuerySelection >= 0)
                _lbAreaStudies.SelectedIndex = _MptQuerySelection;
            else if(_lbAreaStudies.Items.Count > 0)
            _lbAreaStudies.SelectedIndex = 0;

            // The notes label keeps at most one binding. The old one is removed first because
            // adding a second Text binding to the same control throws.
            if (_lblNotes.DataBindings != null && _lblNotes.DataBindings.Count > 0)
                _lblNotes.DataBindings.RemoveAt(0);

            // Binds to the study now selected; with no study the label is left unbound.
            if (CurStudyInfo != null)
                _lblNotes.DataBindings.Add("Text", CurStudyInfo, "Note");
        }
        #endregion

        #region QueryDefinitionDlg_Load
        /// <summary>
        /// Hides each study-type button that has no studies. If Area is hidden, it checks the first
        /// remaining of Multipoint and Route, or Clutter when both are gone. It then fills the
        /// list, syncs the polygon-file controls, hooks the histogram's graph-type event and the
        /// print handler, and shows the default printer's name.
        /// </summary>
        private void QueryDefinitionDlg_Load(object sender, EventArgs e)
        {
            if (StudyInfosArea == null || StudyInfosArea.Count == 0)
                _rbAreaStudy.Visible = false;
            
            if (StudyInfosMpt == null || StudyInfosMpt.Count == 0)
                _rbMptStudy.Visible = false;

            if (StudyInfosRoute == null || StudyInfosRoute.Count == 0)
                _rbRouteStudy.Visible = false;

            if (!_rbAreaStudy.Visible && _rbMptStudy.Visible)
            {
                _rbMptStudy.Checked = true;
                _rbAreaStudy.Checked = false;
                _rbRouteStudy.Checked = false;
                _rbClutter.Checked = false;
            }
            else if (!_rbAreaStudy.Visible && _rbRouteStudy.Visible)
            {
                _rbRouteStudy.Checked = true;
                _rbAreaStudy.Checked = false;
                _rbMptStudy.Checked = false;
                _rbClutter.Checked = false;
            }
            else if (!_rbAreaStudy.Visible && !_rbMptStudy.Visible && !_rbRouteStudy.Visible)
            {
                _rbClutter.Checked = true;
                _rbMptStudy.Checked = false;
                _rbAreaStudy.Checked = false;
                _rbRouteStudy.Checked = false;
            }

            UpdateListBox();

            // The handler ignores its arguments, so nulls are fine. It enables the file box and
            // the Browse button only for Polygon File.
            _rbPolygonFile_CheckedChanged(null, null);

            // These handlers are attached here rather than in InitializeComponent, so they are
            // added once for each Load.
            _StudyHistogram.RaiseGraphTypeEvent += HandleGraphTypeEvent;
            _PrintDocument.PrintPage += PrintQueryResults_PrintPage;
            // Puts the printer's name in the print group box title, as _btnPrintSetup_Click also
            // does after the user picks a printer.
            if ((_PrintDocument != null) && (_PrintDocument.DefaultPageSettings != null) &&
                (_PrintDocument.DefaultPageSettings.PrinterSettings != null))
            {
                _gbPrint.Text = "Print: " + _PrintDocument.DefaultPageSettings.PrinterSettings.PrinterName;
            }

            // Mono stacks the results controls above the Run Query, Save Text and Print buttons before
            // them in Controls; bringing the last control to the front once per control restacks them
            // all in the order of Controls, as on .NET.
            for (int i = 0; i < Controls.Count; i++)
                Controls[Controls.Count - 1].BringToFront();
        }
        #endregion

        #region _lbAreaStudies_SelectedIndexChanged
        /// <summary>
        /// Remembers the new index for the current mode, shows the study's note, and sets up the
        /// levels spin box from the study's definition. The box is visible only for Ratio data, its
        /// maximum is 10 for Ratio or the colour-map count otherwise, and its value is the count.
        /// _bSuppressNumLevelsChanged fences these changes so they leave the colour map alone.
        /// UpdateRows then rebuilds the threshold rows.
        /// </summary>
        private void _lbAreaStudies_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurStudyInfo == null)
            {
                // With no study selected the box is hidden and reset without the suppress flag.
                // The levels handler still runs, but it returns at once because CurStudyInfo is
                // null.
                _nudNumberOfLevels.Visible = false;
                _nudNumberOfLevels.Value = _nudNumberOfLevels.Minimum;
                return;
            }

            if (_rbAreaStudy.Checked)
                _AreaQuerySelection = _lbAreaStudies.SelectedIndex;
            else if (_rbRouteStudy.Checked)
                _RouteQuerySelection = _lbAreaStudies.SelectedIndex;
            else if (_rbMptStudy.Checked)
                _MptQuerySelection = _lbAreaStudies.SelectedIndex;

            _lblNotes.Text = CurStudyInfo.Note;

            var studyInfo = CurStudyInfo;
            var areaStudyDefs = AreaStudyDefs.getInstance();
            // StudyKMap indexes the shared study definitions. An unknown index hides the level
            // controls and shows a warning instead of building rows.
            var areaStudyDef = areaStudyDefs[studyInfo.StudyKMap];

            if (areaStudyDef == null)
            {
                _nudNumberOfLevels.Visible = false;
                _bSuppressNumLevelsChanged = true;
                _nudNumberOfLevels.Value = _nudNumberOfLevels.Minimum;
                _bSuppressNumLevelsChanged = false;
                _lblNumberOfLevels.Visible = false;
                MessageBox.Show("The Study index " + studyInfo.StudyKMap + " does not exist.", "Study Index Warning");
                return;
            }

            _lblNumberOfLevels.Visible = _nudNumberOfLevels.Visible = areaStudyDef.DataType == DataType.Ratio;

            _bSuppressNumLevelsChanged = true;
            
            // Maximum is set before Value because NumericUpDown throws when Value is set above the
            // current Maximum.
            _nudNumberOfLevels.Maximum = areaStudyDef.DataType == DataType.Ratio ? 10 : studyInfo.ColorMap.Count();
            _nudNumberOfLevels.Value = studyInfo.ColorMap.Count();
            _bSuppressNumLevelsChanged = false;

            UpdateRows();
        }
        #endregion

        #region _btnBrowse_Click
        /// <summary>
        /// Opens the file dialog in the project directory, or in the folder of the typed file name
        /// when there is one. Only an OK result replaces the text box.
        /// </summary>
        private void _btnBrowse_Click(object sender, EventArgs e)
        {
            _ofdPolygonFile.InitialDirectory = DataPath.GetProjectDir();
            if (_tbPolygonFilename.Text != "")
                _ofdPolygonFile.InitialDirectory = Path.GetDirectoryName(_tbPolygonFilename.Text);
            if (_ofdPolygonFile.ShowDialog() != DialogResult.OK) 
                return;
            _tbPolygonFilename.Text = _ofdPolygonFile.FileName;
        }
        #endregion

        #region _rbPolygonFile_CheckedChanged
        /// <summary>
        /// Enables the file box and the Browse button only while Polygon File is checked. Every
        /// boundary button and the Last Used box reach it through BoundaryType_CheckedChanged.
        /// </summary>
        private void _rbPolygonFile_CheckedChanged(object sender, EventArgs e)
        {
            _tbPolygonFilename.Enabled = _rbPolygonFile.Checked;
            _btnBrowse.Enabled = _rbPolygonFile.Checked;
        }
        #endregion

        #region WaitForModalThread
        /// <summary>
        /// Body of the wait started with BeginInvoke in _btnRun_Click. When it returns, Done runs
        /// as the completion callback on that same worker thread.
        /// </summary>
        private static void WaitForModalThread()
        {
            // This will block this thread until the modal thread is finished
            CheckForQueryDone();
        }
        #endregion

        #region UpdateUserThresholds
        /// <summary>
        /// Copies the From value typed in each range row back into the current study's colour map
        /// before a study query, turning feet into metres. Row i writes entry i. Rows that are not
        /// RowRangeQueryThreshold are skipped and leave their entry unchanged. CurStudyInfo is used
        /// without a null test, so a study must be selected.
        /// </summary>
        private void UpdateUserThresholds()
        {
            // Range rows show feet when the study's unit is feet; the colour map holds metres.
            var areaStudyDef = AreaStudyDefs.getInstance()[CurStudyInfo.StudyKMap];
            // Units[0] decides the conversion. A missing definition means the value is stored
            // unchanged.
            bool feet = areaStudyDef != null && areaStudyDef.Units[0] == "ft";
            for (int i = 0; i < thresholdRows.Count; i++)
            {
                var row = thresholdRows[i] as RowRangeQueryThreshold;

                if (row == null)
                    continue;
                var textValue = row.FromVal;
                double value;
                // The TryParse result is not checked, so text that fails to parse stores 0.
                // Example: "328.084" in a feet study stores 328.084 / 3.2808399 = 100.0.
                double.TryParse(textValue, out value);
                CurStudyInfo.ColorMap.get(i).Value = feet ? value / 3.2808399 : value;
            }
        }
        #endregion

        #region DbQuery
        /// <summary>
        /// Runs a clutter or terrain query. It checks that the matching button is set, builds the
        /// boundary argument from the boundary buttons, creates and runs the query object, and
        /// passes the result to the results control and the histogram. Any type other than CLUTTER
        /// takes the terrain branch. It restores the window first because the drawing paths
        /// minimize it.
        /// </summary>
        private void DbQuery(DB.QueryType queryType)
        {
            WindowState = FormWindowState.Normal;
            if ((queryType == DB.QueryType.CLUTTER) && !_rbClutter.Checked)
            {
                MessageBox.Show("Not currently set to run a Clutter Query.", "Clutter Query Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((queryType == DB.QueryType.TERRAIN) && !_rbTerrain.Checked)
            {
                MessageBox.Show("Not currently set to run a Terrain Query.", "Terrain Query Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            StringBuilder boundaryFilename = new StringBuilder();
            // The boundary argument is a file path for Polygon File and drawn polygons, an
            // "Ellipse;…" or "Rectangle;…" string from the parsed .mif for the other shapes, and
            // empty for the study grid. Example: an ellipse parsed as 40, -75, 41, -74 gives
            // "Ellipse;40;-75;41;-74". String.Format writes the numbers in the current culture's
            // format.
            string fileName = _rbPolygonFile.Checked ? _tbPolygonFilename.Text : "";
            // handle specialized query definition drawing here
            if ((_rbEllipse.Checked) || (_rbCircle.Checked))
            {
                boundaryFilename.Append(DataPath.GetProjectDir() +
                    (_rbEllipse.Checked ? "query_circle.mif" : "query_prec_circle.mif"));
                QueryEllipse queryEllipse = ParseMapInfoFmtEllipse(boundaryFilename);
                fileName = String.Format("Ellipse;{0};{1};{2};{3}", queryEllipse.latitude1, queryEllipse.longitude1,
                    queryEllipse.latitude2, queryEllipse.longitude2);
            }
            else if ((_rbRectangle.Checked) || (_rbRectanglePrecise.Checked))
            {
                boundaryFilename.Append(DataPath.GetProjectDir() +
                    (_rbRectangle.Checked ? "query_rect.mif" : "query_prec_rect.mif"));
                QueryRectangle queryRectangle = ParseMapInfoFmtRectangle(boundaryFilename);
                fileName = String.Format("Rectangle;{0};{1};{2};{3}", queryRectangle.latitude1, queryRectangle.longitude1,
                    queryRectangle.latitude2, queryRectangle.longitude2);
            }
            else if (_rbPolygon.Checked)
            {
                fileName = DataPath.GetProjectDir() + "query_poly.bna"; // Always same name for irregular polygon queries
            }

            if (queryType == DB.QueryType.CLUTTER)
            {
                _ClutterQuery = new ALLATIA.Core.Query.Clutter(_ViewIndex, fileName, ClutterColorMap);
                ALLATIA.Core.Query.Study.StudyResult studyResult = _ClutterQuery.RunQuery();
                _ClutterResultsCtl.TxDataList = TxData;
                _ClutterResultsCtl.UpdateResultsData(studyResult, -1);
                _StudyHistogram.UpdateClutter(studyResult);
            }
            else  // TERRAIN
            {
                // The spin-box value is written into the shared grid info, converted back with
                // MI_TO_KM under English units, before the terrain query is built from it.
                _StudyGridInfo.PointSpacing = (double)_nudPointSpacing.Value;
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                    _StudyGridInfo.PointSpacing *= MapPrefInfo.MI_TO_KM;
                // Terrain uses TerrainColorMap for both its map and its thresholds. Unlike the
                // clutter branch, its results control is not given TxData.
                _TerrainQuery = new ALLATIA.Core.Query.Terrain(_ViewIndex, fileName, TerrainColorMap, _StudyGridInfo, TerrainColorMap.GetThresholds());
                ALLATIA.Core.Query.Study.StudyResult studyResult = _TerrainQuery.RunQuery();
                _TerrainResultsCtl.UpdateResultsData(studyResult, -1);
                _StudyHistogram.UpdateTerrain(studyResult);
            }
        }
        #endregion

        #region MptStudyQuery
        /// <summary>
        /// Runs a multipoint query for the selected study. It writes the typed thresholds into the
        /// colour map, builds the query from the list index and StudyKMap, and runs it with the
        /// map's thresholds. The results control gets Tx and CPE data, and the histogram is
        /// updated. Multipoint and route queries take no boundary.
        /// </summary>
        private void MptStudyQuery()
        {
            if (!_rbMptStudy.Checked)
            {
                MessageBox.Show("Not currently set to run Multipoint Studies.", "Multipoint Study Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Thresholds must be copied in before GetThresholds is called below, or the query
            // would run with the map's previous values.
            UpdateUserThresholds();

            _MptQuery = new ALLATIA.Core.Query.Multipoint(_ViewIndex, _lbAreaStudies.SelectedIndex, CurStudyInfo.StudyKMap);
            ALLATIA.Core.Query.Study.StudyResult studyResult = _MptQuery.RunQuery(CurStudyInfo.ColorMap.GetThresholds());
            _MptStudyResultsCtl.TxDataList = TxData;
            _MptStudyResultsCtl.CpeDataList = CpeData;
            _MptStudyResultsCtl.UpdateResultsData(studyResult, CurStudyInfo.StudyKMap);

            // Decoded results feed the histogram. The constant 5 passed with them is the same in
            // all three study queries and in the study-type switch.
            var decodedResults = _MptQuery.GetDecodedResults(false);
            _StudyHistogram.UpdateHistrogramChart(decodedResults, studyResult, CurStudyInfo.ColorMap, 5, CurStudyInfo.StudyKMap);
        }
        #endregion

        #region RouteStudyQuery
        /// <summary>
        /// The same flow as MptStudyQuery for route studies, except that the results control gets
        /// only Tx data.
        /// </summary>
        private void RouteStudyQuery()
        {
            if (!_rbRouteStudy.Checked)
            {
                MessageBox.Show("Not currently set to run Route Studies.", "Route Study Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            UpdateUserThresholds();

            _RteQuery = new ALLATIA.Core.Query.Route(_ViewIndex, _lbAreaStudies.SelectedIndex, CurStudyInfo.StudyKMap);
            ALLATIA.Core.Query.Study.StudyResult studyResult = _RteQuery.RunQuery(CurStudyInfo.ColorMap.GetThresholds());
            _RouteStudyResultsCtl.TxDataList = TxData;
            _RouteStudyResultsCtl.UpdateResultsData(studyResult, CurStudyInfo.StudyKMap);

            var decodedResults = _RteQuery.GetDecodedResults(false);
            _StudyHistogram.UpdateHistrogramChart(decodedResults, studyResult, CurStudyInfo.ColorMap, 5, CurStudyInfo.StudyKMap);
        }
        #endregion

        #region AreaStudyQuery
        /// <summary>
        /// Runs an area query. It restores the window, checks Area mode, builds the boundary
        /// argument exactly as DbQuery does, copies thresholds into the colour map, and builds the
        /// query from the list index, StudyKMap, boundary and the study's file name. The result
        /// fills the area results control and the histogram. It is called directly from
        /// _btnRun_Click and, through Done, after a drawn shape completes.
        /// </summary>
        private void AreaStudyQuery()
        {
            WindowState = FormWindowState.Normal;

            if (!_rbAreaStudy.Checked)
            {
                MessageBox.Show("Not currently set to run Area Studies.", "Area Study Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            StringBuilder boundaryFilename = new StringBuilder();
            string fileName = _rbPolygonFile.Checked ? _tbPolygonFilename.Text : "";
            // handle specialized query definition drawing here
            if ((_rbEllipse.Checked) || (_rbCircle.Checked))
            {
                boundaryFilename.Append(DataPath.GetProjectDir() +
                    (_rbEllipse.Checked ? "query_circle.mif" : "query_prec_circle.mif"));
                QueryEllipse queryEllipse = ParseMapInfoFmtEllipse(boundaryFilename);
                fileName = String.Format("Ellipse;{0};{1};{2};{3}", queryEllipse.latitude1, queryEllipse.longitude1,
                    queryEllipse.latitude2, queryEllipse.longitude2);
            }
            else if ((_rbRectangle.Checked) || (_rbRectanglePrecise.Checked))
            {
                boundaryFilename.Append(DataPath.GetProjectDir() +
                    (_rbRectangle.Checked ? "query_rect.mif" : "query_prec_rect.mif"));
                QueryRectangle queryRectangle = ParseMapInfoFmtRectangle(boundaryFilename);
                fileName = String.Format("Rectangle;{0};{1};{2};{3}", queryRectangle.latitude1, queryRectangle.longitude1,
                    queryRectangle.latitude2, queryRectangle.longitude2);
            }
            else if (_rbPolygon.Checked)
            {
                fileName = DataPath.GetProjectDir() + "query_poly.bna"; // Always same name for irregular polygon queries
            }

            UpdateUserThresholds();
            // Unlike the shorter constructor used in Done, this call passes the study's file name
            // and a final false.
            _AreaQuery = new ALLATIA.Core.Query.Area(_ViewIndex, _lbAreaStudies.SelectedIndex, CurStudyInfo.StudyKMap, fileName, CurStudyInfo.StudyFileName, false);
            ALLATIA.Core.Query.Study.StudyResult studyResults = _AreaQuery.RunQuery(CurStudyInfo.ColorMap.GetThresholds()); 
            _AreaStudyResultsCtl.TxDataList = TxData;
            _AreaStudyResultsCtl.UpdateResultsData(studyResults, CurStudyInfo.StudyKMap);

            var decodedResults = _AreaQuery.GetDecodedResults(false);
            _StudyHistogram.UpdateHistrogramChart(decodedResults, studyResults, CurStudyInfo.ColorMap, 5, CurStudyInfo.StudyKMap);
        }
        #endregion

        #region Done
        /// <summary>
        /// Completion callback of the wait thread. Off the UI thread, InvokeRequired is true, so it
        /// runs the query on the UI thread, AreaStudyQuery in Area mode or otherwise DbQuery for
        /// Clutter or Terrain, and returns once that finishes. The lower part, an area query built
        /// from the ThreadData fields with the ellipse file whose thresholds are shown in a message
        /// box, runs only if Done is entered on the UI thread.
        /// </summary>
        private void Done(IAsyncResult result)
        {
            if (InvokeRequired)
            {
                // run this function in the parent thread
                if (_rbAreaStudy.Checked)
                {
                    var areaStudyQuery = new AreaStudyQueryDelegate(AreaStudyQuery);
                    Invoke(areaStudyQuery); // This is done synchronously to the caller (waits for inner function to complete/return before returning).
                }
                else
                {
                    var dbQuery = new ModalWaitDelegateForDB(DbQuery);
                    Invoke(dbQuery, _rbClutter.Checked ? DB.QueryType.CLUTTER : DB.QueryType.TERRAIN); // This is done synchronously to the caller (waits for inner function to complete/return before returning).
                }
                return;
            }

            // ThreadData is null when the draw was started in clutter or terrain mode.
            var threadData = result.AsyncState as ThreadData;
            if (threadData == null) 
                return;

            StringBuilder boundaryFilename = new StringBuilder();
            boundaryFilename.Append(DataPath.GetProjectDir() + "query_circle.mif");
            QueryEllipse queryEllipse = ParseMapInfoFmtEllipse(boundaryFilename);
            string fileName = String.Format("Ellipse;{0};{1};{2};{3}", queryEllipse.latitude1, queryEllipse.longitude1,
                queryEllipse.latitude2, queryEllipse.longitude2);
            _AreaQuery = new ALLATIA.Core.Query.Area(_ViewIndex, threadData.SelectedIndex, threadData.Kmap, fileName);
            ALLATIA.Core.Query.Study.StudyResult studyResult = _AreaQuery.RunQuery(threadData.Thresholds);

            // for some reason we ended up back here...
            MessageBox.Show(studyResult.Thresholds, "Query Results");
        }

        /// <summary>
        /// Delegate types for Invoke and BeginInvoke. The area and wait delegates take no
        /// arguments, and the DB delegate takes the query type.
        /// </summary>
        private delegate void AreaStudyQueryDelegate();
        private delegate void ModalWaitDelegate();
        private delegate void ModalWaitDelegateForDB(DB.QueryType queryType);

        /// <summary>
        /// Study values captured on the UI thread when a draw starts and passed as the BeginInvoke
        /// state, so Done does not read form controls from the worker thread.
        /// </summary>
        private class ThreadData
        {
            public int SelectedIndex;
            public int Kmap;

            public List<double> Thresholds;
        }
        #endregion

        #region _btnRun_Click
        /// <summary>
        /// Handles Run Query. Study modes need a selected study. Multipoint and route run at once
        /// with no boundary. Otherwise the boundary file name for the chosen shape is worked out.
        /// When Last Used is off, or that file does not exist, the user draws a new shape. Precise
        /// circle and rectangle return coordinates at once and the query runs. Ellipse, rectangle
        /// and polygon minimize the dialog and finish in Done after the wait thread. Exceptions are
        /// shown as a warning.
        /// </summary>
        private void _btnRun_Click(object sender, EventArgs e)
        {
            if (!_rbClutter.Checked && !_rbTerrain.Checked && _lbAreaStudies.SelectedIndex < 0) 
                return;

            try
            {
                // Handling for MPT Queries
                if (_rbMptStudy.Checked)
                {
                    MptStudyQuery();
                    return;
                }

                if (_rbRouteStudy.Checked)
                {
                    RouteStudyQuery();
                    return;
                }

                // Handling for Area Queries

                string fileName = _rbPolygonFile.Checked ? _tbPolygonFilename.Text : "";
                // handle specialized query definition drawing here
                if ((_rbEllipse.Checked) || (_rbCircle.Checked))
                {
                    // This name only feeds the File.Exists test for Last Used. The query methods
                    // rebuild their own boundary argument.
                    fileName = DataPath.GetProjectDir() + (_rbEllipse.Checked ? "query_circle.mif" : "query_prec_circle.mif");
                }
                else if ((_rbRectangle.Checked) || (_rbRectanglePrecise.Checked))
                {
                    fileName = DataPath.GetProjectDir() + (_rbRectangle.Checked ? "query_rect.mif" : "query_prec_rect.mif");
                }
                else if (_rbPolygon.Checked)
                {
                    fileName = DataPath.GetProjectDir() + "query_poly.bna";
                        // Always same name for irregular polygon queries
                }

                bool bFileExists = File.Exists(fileName);


                if (_rbCircle.Checked)
                {
                    // Draw unless Last Used is on and the file exists. Example: Last Used on with
                    // the file present skips drawing and falls through to the run at the end,
                    // which uses the existing file.
                    if (!_cxLastUsed.Checked || (_cxLastUsed.Checked && !bFileExists))
                    {
                        QueryEllipse queryEllipse = CreateEllipse(true);
                        // All five fields at zero are taken as no circle drawn, and the run stops
                        // without a message.
                        if ((queryEllipse.latitude1 == 0.0) && (queryEllipse.latitude2 == 0.0) &&
                            (queryEllipse.longitude1 == 0.0) && (queryEllipse.longitude2 == 0.0) &&
                            (queryEllipse.radius == 0.0))
                            return;

                        if (_rbAreaStudy.Checked)
                            AreaStudyQuery();
                        else
                            DbQuery(_rbClutter.Checked ? DB.QueryType.CLUTTER : DB.QueryType.TERRAIN);

                        return;
                    }
                }
                if (_rbEllipse.Checked)
                {
                    if (!_cxLastUsed.Checked || (_cxLastUsed.Checked && !bFileExists))
                    {
                        MessageBox.Show("Click on the map window to draw your Ellipse.", "Create Query Ellipse",
                            MessageBoxButtons.OK);
                        // The dialog is minimized so the user can click on the map. AreaStudyQuery
                        // and DbQuery set it back to Normal.
                        WindowState = FormWindowState.Minimized;
                        CreateEllipse(false);
                        // after query definition graphic is shown return control here to finish off query

                        ModalWaitDelegate modalWait = WaitForModalThread;
                        // get the info we want to pass to the anonymous function...
                        ThreadData data = _rbClutter.Checked || _rbTerrain.Checked
                            ? null
                            : new ThreadData()
                            {
                                Kmap = CurStudyInfo.StudyKMap,
                                // Yep...I have to capture this to send back to the code that will run in the parent thread...
                                Thresholds = CurStudyInfo.ColorMap.GetThresholds(),
                                SelectedIndex = _lbAreaStudies.SelectedIndex
                            };
                        // this will run the WaitForModalThread on a new thread
                        modalWait.BeginInvoke(Done, data);
                        // Returns at once and the query finishes later through Done, so errors
                        // raised there do not reach this method's catch block.
                        return;
                    }
                }
                if (_rbRectangle.Checked)
                {
                    if (!_cxLastUsed.Checked || (_cxLastUsed.Checked && !bFileExists))
                    {
                        MessageBox.Show("Click on the map window to draw your Rectangle.", "Create Query Rectangle",
                            MessageBoxButtons.OK);
                        WindowState = FormWindowState.Minimized;
                        CreateRectangle(false);

                        ModalWaitDelegate modalWait = WaitForModalThread;
                        // get the info we want to pass to the anonymous function...
                        ThreadData data = _rbClutter.Checked || _rbTerrain.Checked
                            ? null
                            : new ThreadData()
                            {
                                Kmap = CurStudyInfo.StudyKMap,
                                Thresholds = CurStudyInfo.ColorMap.GetThresholds(),
                                SelectedIndex = _lbAreaStudies.SelectedIndex
                            };
                        modalWait.BeginInvoke(Done, data);
                        return;
                    }
                }
                if (_rbRectanglePrecise.Checked)
                {
                    if (!_cxLastUsed.Checked || (_cxLastUsed.Checked && !bFileExists))
                    {
                        // Four zero coordinates mean no rectangle was drawn, and the run stops.
                        QueryRectangle queryRectangle = CreateRectangle(true);
                        if ((queryRectangle.latitude1 == 0.0) && (queryRectangle.latitude2 == 0.0) &&
                            (queryRectangle.longitude1 == 0.0) && (queryRectangle.longitude2 == 0.0))
                            return;

                        if (_rbAreaStudy.Checked)
                            AreaStudyQuery();
                        else
                            DbQuery(_rbClutter.Checked ? DB.QueryType.CLUTTER : DB.QueryType.TERRAIN);

                        return;
                    }
                }
                if (_rbPolygon.Checked)
                {
                    if (!_cxLastUsed.Checked || (_cxLastUsed.Checked && !bFileExists))
                    {
                        MessageBox.Show("Click on the map window to draw your Polygon.  Double-click to finish and " +
                            "close the polygon.", "Create Query Polygon", MessageBoxButtons.OK);
                        WindowState = FormWindowState.Minimized;
                        if (!CreateQueryPolygon())
                            return;

                        ModalWaitDelegate modalWait = WaitForModalThread;
                        // get the info we want to pass to the anonymous function...
                        ThreadData data = _rbClutter.Checked || _rbTerrain.Checked
                            ? null
                            : new ThreadData()
                            {
                                Kmap = CurStudyInfo.StudyKMap,
                                Thresholds = CurStudyInfo.ColorMap.GetThresholds(),
                                SelectedIndex = _lbAreaStudies.SelectedIndex
                            };
                        modalWait.BeginInvoke(Done, data);
                        return;
                    }
                }

                // Reached with the study grid, Polygon File, or a shape whose last-used file
                // exists.
                if (_rbAreaStudy.Checked)
                    AreaStudyQuery();
                else
                    DbQuery(_rbClutter.Checked ? DB.QueryType.CLUTTER : DB.QueryType.TERRAIN);
            }
            catch (Exception ex)
            {
// ReSharper disable LocalizableElement
                MessageBox.Show(ex.Message, "Problem running the Query", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
// ReSharper restore LocalizableElement
            }
        }
        #endregion

        #region _btnClose_Click
        /// <summary>
        /// Needs no code: the designer gives the button DialogResult OK, which closes the dialog
        /// when it is shown modally.
        /// </summary>
        private void _btnClose_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region _btnCancel_Click
        /// <summary>
        /// Needs no code: the button's DialogResult Cancel closes the dialog when it is shown
        /// modally.
        /// </summary>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region PrintQueryResults_PrintPage
        /// <summary>
        /// Called for each printed page. The text pass prints the current mode's lines in 8-point
        /// Courier New, starting at _CurPrintLine. When a line would pass the bottom, it sets
        /// HasMorePages and returns so the next page starts at that line. After the last line the
        /// histogram is printed below the text. If that call returns true, the next PrintPage call,
        /// if one comes, prints only the graphs.
        /// </summary>
        private void PrintQueryResults_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font currentFont = new Font("Courier New", 8);
            SizeF size = new SizeF(0, 0);
            float cumulativeVertOffset = 0;
            // PrintableArea is in hundredths of an inch. Its X and Y serve as the left and top
            // start of the text.
            RectangleF margins = e.PageSettings.PrintableArea;
            if (_bPrintGraphsOnNewPage)
            {
                // Now print out graph portion.
                bool bMorePages = true;
                while (bMorePages)
                    bMorePages = _StudyHistogram.Print(_PrintDocument, e,
                        new PointF(margins.X, margins.Y + cumulativeVertOffset), false);
                _bPrintGraphsOnNewPage = false;

                return;
            }

            // measure the height it takes to print a line in current font.
            SizeF baseLineSize = e.Graphics.MeasureString("A", currentFont, new PointF(0, 0), StringFormat.GenericDefault);
            PointF baseLinePoint = baseLineSize.ToPointF();
            // Height of one line in this font. It adjusts the offset after each line and leaves a
            // gap before the graphs.
            float lineHeight = baseLinePoint.Y;

            // Output text lines
            List<string> lines = ActiveQueryString;
            for (; _CurPrintLine < lines.Count(); _CurPrintLine++)
            {
                /************************* Text Printing Portion *************************/
                string line = lines[_CurPrintLine];

                PointF curPoint = new PointF(margins.X, margins.Y + cumulativeVertOffset);

                size = e.Graphics.MeasureString(line, currentFont, new PointF(0, 0), StringFormat.GenericDefault);
                // Page-full test: the line's top plus its measured height, compared with the
                // printable height.
                if (curPoint.Y + size.ToPointF().Y > margins.Height)
                {
                    e.HasMorePages = true;
                    return; // text goes off page - we didn't print current line.
                }

                e.Graphics.DrawString(line, currentFont, new SolidBrush(Color.Black), new PointF(margins.X, curPoint.Y));
                // The offset grows by the line's measured height less one base line. Example: a
                // line measuring two base lines high moves the next one down by one line height.
                cumulativeVertOffset += size.ToPointF().Y - lineHeight;
            }

            // Leaves one line of space between the text and the histogram.
            cumulativeVertOffset += lineHeight;
            _bPrintGraphsOnNewPage = _StudyHistogram.Print(_PrintDocument, e,
                new PointF(margins.X, margins.Y + cumulativeVertOffset), true);
            // Reset so the next print job starts again from the first line.
            _CurPrintLine = 0;
        }
        #endregion

        #region _btnPrintSetup_Click
        /// <summary>
        /// Shows the print dialog for the shared print document and refreshes the printer name
        /// shown whatever the result. It prints only when the dialog returns OK.
        /// </summary>
        private void _btnPrintSetup_Click(object sender, EventArgs e)
        {
            
            _PrintDialog.Document = _PrintDocument;

            var res = _PrintDialog.ShowDialog();
            if ((_PrintDocument != null) && (_PrintDocument.DefaultPageSettings != null) && (_PrintDocument.DefaultPageSettings.PrinterSettings != null))
            {
                // Update the print group box label with the name of the printer the user selected.
                _gbPrint.Text = "Print: " + _PrintDocument.DefaultPageSettings.PrinterSettings.PrinterName;
            }

            if (res != DialogResult.OK) { return; }

            Print();
        }

        private void Print()
        {
            bool noQueryRun = false;
            // The first test covers no query run at all. The rest cover the current mode's own
            // query being missing while another kind exists.
            if (_AreaQuery == null && _MptQuery == null && _RteQuery == null && _ClutterQuery == null && _TerrainQuery == null)
                noQueryRun = true;
            else if (_rbAreaStudy.Checked && _AreaQuery == null)
                noQueryRun = true;
            else if (_rbRouteStudy.Checked && _RteQuery == null)
                noQueryRun = true;
            else if (_rbMptStudy.Checked && _MptQuery == null)
                noQueryRun = true;
            else if (_rbClutter.Checked && _ClutterQuery == null)
                noQueryRun = true;
            else if (_rbTerrain.Checked && _TerrainQuery == null)
                noQueryRun = true;

            if (noQueryRun)
            {
                MessageBox.Show("You must run a query before printing.", "Print Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            _CurPrintLine = 0;
            _bPrintGraphsOnNewPage = false;

            _PrintDocument.Print();
        }
        #endregion

        #region _btnPrint_Click
        private void _btnPrint_Click(object sender, EventArgs e)
        {
            Print();
        }
        #endregion

        #region _btnSaveText_Click
        /// <summary>
        /// Writes the current mode's ToStringList output to the chosen file in the system default
        /// encoding, replacing its contents. Entries are joined with nothing between them, so any
        /// line breaks must be inside the strings. If the current mode's query is missing, it warns
        /// and stops before the file dialog opens.
        /// </summary>
        private void _btnSaveText_Click(object sender, EventArgs e)
        {
            if ((_rbAreaStudy.Checked && _AreaQuery == null) || (_rbMptStudy.Checked && _MptQuery == null) ||
                (_rbRouteStudy.Checked && _RteQuery == null) || (_rbClutter.Checked && _ClutterQuery == null) ||
                (_rbTerrain.Checked && _TerrainQuery == null))
            {
                MessageBox.Show("You must run a query before trying to save.", "Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            _sfdQueryText.InitialDirectory = DataPath.GetProjectDir();
            if (_sfdQueryText.ShowDialog() != DialogResult.OK) return;

            string file = _sfdQueryText.FileName;
            if (file == "") return;

            using (TextWriter writer = new StreamWriter(file, false, Encoding.Default))
            {
                List<string> strList = new List<string>();
                if (_rbAreaStudy.Checked)
                    strList = _AreaQuery.ToStringList();
                else if (_rbMptStudy.Checked)
                    strList = _MptQuery.ToStringList();
                else if (_rbRouteStudy.Checked)
                    strList = _RteQuery.ToStringList();
                else if (_rbClutter.Checked)
                    strList = _ClutterQuery.ToStringList();
                else
                    strList = _TerrainQuery.ToStringList();
                StringBuilder buffer = new StringBuilder();

                foreach (string result in strList)
                    buffer.Append(result);
                writer.Write(buffer.ToString());
                writer.Close();
            }
        }
        #endregion

        #region buttonWritePDF_Click
        /// <summary>
        /// Builds a PDF report from the current mode's table lists. Each list holds a title,
        /// colon-separated column names, then colon-separated rows. A first pass collects sections,
        /// widths and row names for the setup dialog. After the user confirms the title,
        /// orientation, date, logo, path and included rows and sections, a second pass builds
        /// MigraDoc tables, arranges them in a container table, adds graph images, and renders and
        /// opens the file.
        /// </summary>
        private void buttonWritePDF_Click(object sender, EventArgs e)
        {
            List<Table> tableList = new List<Table>();
            List<List<string>> queryContents = ActiveQueryTableString;
            if (queryContents == null)
            {
                MessageBox.Show("No query has been run.");
                return;
            }

            string title = "";         
            string queryName = "";
            bool displayDate = false;
            bool displayLogo = false;
            bool landscape = false;
            bool dynamicColumns = false; // -- > not ready yet
            // maxRowsPerTable is compared with the widest column count to choose the container
            // layout. numColsToCreate is passed to createTable as its rows-per-table limit: 26 by
            // default, 16 for multipoint, and 30 for landscape area and route reports.
            int maxRowsPerTable = 6;
            int maxCols = 0;
            int numColsToCreate = 26;
            // The default output name is new on each click and sits in the project directory. The
            // setup dialog may replace it.
            string fileName = DataPath.GetProjectDir() + "QueryResults_" + Guid.NewGuid() + ".pdf";

            List<string> sections = new List<string>();
            // Starts with four enabled flags. The layout maps any table index past the end of this
            // list to the last flag.
            List<bool> enabledSections = new List<bool>() {true, true, true, true};
            List<List<KeyValuePair<string, bool>>> reportSettings = new List<List<KeyValuePair<string, bool>>>();
            List<Dictionary<string, bool>> reportList = new List<Dictionary<string, bool>>();
            int tableNum = 0;

            foreach (List<string> q in queryContents)
            {
                // A null title marks a failed query result. Its second element, if present, is
                // shown as the reason, and nothing is written.
                if (q[0] == null)
                {
                    string message = "";
                    if (q.Count == 2)
                        message = q[1];
                    MessageBox.Show(message, "Failed to create PDF file");
                    return;
                }

                if (q.Count == 1) // There is just a single element for some reason
                {
                    // tableNum stays 0 through this first pass, so every single-element list sets
                    // queryName and the last one wins.
                    if (tableNum == 0)
                        queryName = q[0];
                }
                else
                {
                    sections.Add(q[0]);

                    // Column count is the number of colon-separated names. The widest table sets
                    // maxCols for the container layout.
                    int colsInTable = q[1].Split(':').Length;
                    if (colsInTable > maxCols) maxCols = colsInTable;

                    List<KeyValuePair<string, bool>> data = new List<KeyValuePair<string, bool>>();

                    // Not setup to track context for individual cells yet
                    bool isRedundant = false;
                    HashSet<string> names = new HashSet<string>();
                    // Rows follow the title and header entries. Each row's first field is its name
                    // in the setup dialog.
                    var rows = q.GetRange(2, q.Count - 2); // Skip first two entries that are used as Table Title and Column Titles

                    foreach(string rowStr in rows)
                    {
                        var rowAttributes = rowStr.Split(new char[]{':'}, StringSplitOptions.RemoveEmptyEntries);
                        // A repeated row name marks the table as redundant, and its list is
                        // emptied, so the dialog is given no row names for that table.
                        if (!names.Add(rowAttributes[0]))
                        {
                            isRedundant = true;
                            break;
                        }

                        data.Add(new KeyValuePair<string, bool>(rowAttributes[0], true));
                    }

                    if (isRedundant)
                        data = new List<KeyValuePair<string, bool>>();

                    // One settings slot for each list with more than one element, so slot i lines
                    // up with tableNum in the second pass.
                    reportSettings.Add(data);
                }
            }

            // Multipoint reports default to landscape with the logo, and a limit of 16 rows per
            // table.
            if (_rbMptStudy.Checked)
            {
                numColsToCreate = 16;
                landscape = true;
                displayLogo = true;
            }

            // The logo option is offered only when the logo file exists.
            QueryPrintReportSetupDlg dlg = new QueryPrintReportSetupDlg(title, landscape, displayLogo, displayDate, dynamicColumns, File.Exists(_LogoPath), fileName, sections, enabledSections, reportSettings);

            if (dlg.ShowDialog(this) != DialogResult.OK) // Needed to allow logo setup before publishing this feature.
                return;

            // From here on only the dialog's values are used. Section and row choices come back as
            // SectionEnabledList and ReportList.
            title = dlg.TitleString;
            landscape = dlg.Landscape;
            displayDate = dlg.DisplayDate;
            displayLogo = dlg.DisplayLogo;

            fileName = dlg.PDFPath;
            enabledSections = dlg.SectionEnabledList;
            reportList = dlg.ReportList;

            // Landscape area and route reports allow 30 rows per table.
            if (((_rbRouteStudy.Checked || _rbAreaStudy.Checked) && landscape))
                numColsToCreate = 30;

            /* Document and page setup */
            if (ImageSource.ImageSourceImpl == null)
                ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();
            // MigraDoc needs ImageSource.ImageSourceImpl set before ImageSource.FromFile can load
            // images. The line above sets an ImageSharp-based one when none exists.
            Document theDocument = new Document();
            {
                theDocument.Info.Title = title;
                // The subject joins the query name with today's date in the current culture's long
                // format.
                theDocument.Info.Subject = "QueryReport: " + queryName + " " + DateTime.Now.ToLongDateString();
                theDocument.Info.Author = "SignalPro";

                // In landscape, height and width are swapped so that width is the long side. Width
                // later sizes the container columns.
                Unit height = theDocument.DefaultPageSetup.PageHeight;
                Unit width = theDocument.DefaultPageSetup.PageWidth;

                if (landscape)
                {
                    theDocument.DefaultPageSetup.Orientation = Orientation.Landscape;
                    height = theDocument.DefaultPageSetup.PageWidth;
                    width = theDocument.DefaultPageSetup.PageHeight;
                }
                else
                {
                    theDocument.DefaultPageSetup.Orientation = Orientation.Portrait;
                }

                /* Actual page section setup */
                Section section = theDocument.AddSection();
                section.PageSetup.StartingNumber = 1;
                if (title.Length > 0)
                    section.Headers.Primary.AddParagraph(title);

                // The query name is always added as a header line, even when it is empty.
                section.Headers.Primary.AddParagraph(queryName);

                // Footer order: page number, then a tab and the date if chosen, then two tabs and
                // the logo if chosen and the file exists.
                Paragraph paragraph = section.Footers.Primary.AddParagraph();
                paragraph.AddPageField();
                if (displayDate)
                {
                    paragraph.AddTab();
                    paragraph.AddDateField();
                }
                if(displayLogo && File.Exists(_LogoPath))
                {
                    paragraph.AddTab();
                    paragraph.AddTab();
                    paragraph.AddImage(ImageSource.FromFile(_LogoPath));
                }

                // Header style is 16-point, bold, black and centred, set on the header format that
                // its title and query-name paragraphs use.
                section.Headers.Primary.Format.Font.Size = 16;
                section.Headers.Primary.Format.Font.Color = Colors.Black;
                section.Headers.Primary.Format.Font.Bold = true;
                section.Headers.Primary.Format.Alignment = ParagraphAlignment.Center;

                // In this pass tableNum counts every table given a settings slot in the first
                // pass, built or skipped, and indexes reportList.
                tableNum = 0;
                foreach (List<string> q in queryContents)
                {
                    if (q[0] == null)
                    {
                        string message = "";
                        if (q.Count == 2)
                            message = q[1];
                        MessageBox.Show(message, "Failed to create PDF file");
                        return;
                    }

                    if (q.Count == 1) // There is just a single element for some reason
                    {
                        if (tableNum == 0)
                            title = q[0];
                    }
                    else
                    {
                        // A table with only a title and a header has no rows. It is skipped but
                        // still uses up its reportList slot.
                        if (q.Count <= 2)
                        {
                            tableNum++;
                            continue;
                        }

                        var qCurList = q.GetRange(2, q.Count - 2); // Skip first two, which are table title and column names

                        var columnNames = q[1].Split(':');
                        // A header with a single column is skipped the same way.
                        if (columnNames.Length <= 1) 
                        {
                            tableNum++;
                            continue;
                        }

                        // reportList[tableNum] holds the rows the user kept for this table.
                        // createTable may split it into several tables.
                        List<Table> createdTables = createTable(tableNum, q[0], columnNames, qCurList, reportList[tableNum], numColsToCreate, landscape);
                        foreach (var createdTable in createdTables)
                        {
                            tableList.Add(createdTable);
                        }
                        tableNum++;
                    }
                }

                // Wait cursor while the document is laid out and rendered. It is set back before
                // the file is saved.
                Cursor currentCursor = Cursor;
                Cursor = Cursors.WaitCursor;
                {
                    // Create the table to position all the result tables in
                    Table tableContainer = new Table();
                    // Create the necessary columns  0 is the parent column, extra columns are for sub tables sets to always have value (number of columns is max columns of sub tables generated)            
                    if (maxCols >= maxRowsPerTable)
                    {
                        // With dynamic columns - may be a better way of doing this - going with single column for now
                        tableContainer.AddColumn(Unit.FromCentimeter(width.Centimeter - 2));
                    }
                    else if (landscape && (_rbAreaStudy.Checked || _rbRouteStudy.Checked))
                    {
                        // Landscape area or route with narrow tables gets two equal columns across
                        // the page width less 1 cm. Example: a 29.7 cm page gives two columns of
                        // 14.35 cm. When any table has six or more columns, the branch above uses
                        // one column of the width less 2 cm instead.
                        Unit colSize = (width.Centimeter - 1.0)/2.0;
                        // If on landscape and area or route studies - two columns
                        tableContainer.AddColumn(Unit.FromCentimeter(colSize));
                        tableContainer.AddColumn(Unit.FromCentimeter(colSize));
                    }
                    else
                    {
                        // Otherwise two fixed columns of 10 cm each.
                        tableContainer.AddColumn(Unit.FromCentimeter(10));
                        tableContainer.AddColumn(Unit.FromCentimeter(10));
                    }

                    // Moves the container rows 1.5 cm left of the section margin.
                    tableContainer.Rows.LeftIndent = Unit.FromCentimeter(-1.5);

                    Row rowA = null;
                    Row rowB = null;
                    int width_1 = 0; // current column in the table to put the tables at
                    // inc is passed as AssignTableLocation's column count, so at most two tables
                    // sit side by side before a new pair of rows starts.
                    int inc = 2; // leave X columns to the right (the width of the sub result tables), then fill in at following row 
                    foreach (var table in tableList)
                    {
                        // IndexOf gives the table's place in tableList, and indexes past the
                        // section flags use the last flag. Example: with four flags, tables 4 and
                        // 5 both use flag 3.
                        int nextMod = tableList.IndexOf(table);
                        if (nextMod >= enabledSections.Count)
                            nextMod = enabledSections.Count - 1;

                        width_1 = AssignTableLocation(enabledSections[nextMod], width_1, inc, tableContainer, table, ref rowA, ref rowB);
                        // With a single container column, every table starts again at column 0 on
                        // new rows.
                        if (maxCols >= maxRowsPerTable)
                            width_1 = 0; // dynamic columns, always restart to 0 - may want to warn user which outputs won't be able to live in one container
                    }

                    theDocument.LastSection.Add(tableContainer);

                    if (_rbAreaStudy.Checked || _rbMptStudy.Checked || _rbRouteStudy.Checked)
                    {
                        // Study modes get two images: the first goes under "Histogram Graph" and
                        // the second under "Distribution Graph".
                        var graphHistBitamp = _StudyHistogram.GetGraphicBitMap(true, true);
                        var graphDistBitamp = _StudyHistogram.GetGraphicBitMap(true, false);

                        section.AddParagraph("");

                        var paragraphHist = section.AddParagraph("Histogram Graph");
                        // Each image is saved as a BMP with a fixed name in the working directory
                        // and then loaded by path, so each export overwrites the last one's files.
                        var imageHistPath = "_Temp_ForPDFGen_HistBitMap.bmp";
                        graphHistBitamp.Save(imageHistPath, ImageFormat.Bmp);
                        paragraphHist.AddLineBreak();
                        MigraDocCore.DocumentObjectModel.Shapes.Image imgHist = paragraphHist.AddImage(ImageSource.FromFile(imageHistPath));
                        // Both graph images are shifted 2.4 cm left.
                        imgHist.Left = Unit.FromCentimeter(-2.4);

                        var paragraphDist = section.AddParagraph("Distribution Graph");
                        var imageDistPath = "_Temp_ForPDFGen_DistBitMap.bmp";
                        graphDistBitamp.Save(imageDistPath, ImageFormat.Bmp);
                        paragraphDist.AddLineBreak();
                        MigraDocCore.DocumentObjectModel.Shapes.Image imgDist = paragraphDist.AddImage(ImageSource.FromFile(imageDistPath));
                        imgDist.Left = Unit.FromCentimeter(-2.4);
                    }
                    else
                    {
                        if (_rbTerrain.Checked || _rbClutter.Checked)
                        {
                            var graphHistBitamp = _StudyHistogram.GetGraphicBitMap(false, true);

                            section.AddParagraph("");

                            var paragraphHist = section.AddParagraph("Histogram Graph");
                            var imageHistPath = "_Temp_ForPDFGen_HistBitMap.bmp";
                            graphHistBitamp.Save(imageHistPath, ImageFormat.Bmp);
                            paragraphHist.AddLineBreak();
                            MigraDocCore.DocumentObjectModel.Shapes.Image imgHist = paragraphHist.AddImage(ImageSource.FromFile(imageHistPath));
                            imgHist.Left = Unit.FromCentimeter(-2.4);
                        }
                    }

                    // An existing file needs a Yes to be replaced. Its attributes are reset to
                    // Normal so that a read-only file can be deleted. A failed delete or a No
                    // restores the cursor and stops.
                    if (File.Exists(fileName))
                    {
                        if (
                            MessageBox.Show(fileName + " exists.\r\nOverwrite?", "File Exists", MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                        {
                            try
                            {
                                var fileAttributes = FileAttributes.Normal;

                                File.SetAttributes(fileName, fileAttributes);
                                File.Delete(fileName);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.ToString(), "Error trying to overwrite pdf file!");
                                Cursor = currentCursor;
                                return;
                            }
                        }
                        else
                        {
                            Cursor = currentCursor;
                            return;
                        }
                    }

                    // Checked again after the delete attempt. If the file is still there, the
                    // export stops.
                    if (File.Exists(fileName))
                    {
                        MessageBox.Show("Error trying to overwrite pdf file!", "Error trying to overwrite pdf file!");
                        return;
                    }

                    // The true argument is the renderer's Unicode flag.
                    PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
                    {
                        renderer.Document = theDocument;
                        renderer.RenderDocument();
                        Cursor = currentCursor;

                        renderer.PdfDocument.Save(fileName);
                        // Passes the saved file to Process.Start so it opens after saving.
                        Process.Start(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Places a table in the container when its section is enabled and returns the next column.
        /// A disabled table is dropped and the column does not move. At column 0 it adds two rows,
        /// and the table goes in the second row's cell, leaving the first row empty. Columns wrap
        /// to 0 past numColsToCreate - 1. Example with 2: tables go to columns 0 and 1, then to
        /// column 0 on two new rows.
        /// </summary>
        private int AssignTableLocation(bool enabled, int column, int numColsToCreate, Table tableContainer, Table table, ref Row rowA, ref Row rowB)
        {
            if (enabled)
            {
                if (column > numColsToCreate - 1)
                    column = 0;

                if (column == 0)
                    rowA = tableContainer.AddRow();

                Cell cell = rowA.Cells[column];

                if (column == 0)
                    rowB = tableContainer.AddRow();

                cell = rowB.Cells[column++];
                cell.Elements.Add(table);
            }
            return column;
        }

        /// <summary>
        /// Builds one or more MigraDoc tables for a single result table, each holding up to
        /// maxRowsPerTable data rows. Column widths depend on the mode, the column count and the
        /// orientation. Each table has a title row merged across all columns and a header row. A
        /// data row is kept when its first field is ticked in reportDict, or always when reportDict
        /// is empty. Field k of a row goes in column k.
        /// </summary>
        private List<Table> createTable(int tableNum, string tableTitle, string[] columnNames, List<string> tableListStr, Dictionary<string, bool> reportDict, int maxRowsPerTable, bool landscape)
        {
            List<Table> toRet = new List<Table>();

            int numTables = 1;
            // The table count is the row count divided by the limit, rounded up. Example: 60 rows
            // with a limit of 26 gives (59 / 26) + 1 = 3 tables holding 26, 26 and 8 rows.
            if (tableListStr.Count > 1 && maxRowsPerTable > 0 && tableListStr.Count > maxRowsPerTable)
                numTables = ((tableListStr.Count - 1)/maxRowsPerTable) + 1;

            int curTableRow = 0;

            for(int i = 0; i < numTables; i++) 
            {
                Table table = new Table();
                table.Borders.Width = 0.75;

                // Default widths in cm: 6 for the first column and 3.5 for each other. There are
                // eleven entries, so a table may have at most eleven columns.
                double[] sizes = new double[] { 6.0, 3.5, 3.5, 3.5, 3.5, 3.5, 3.5, 3.5, 3.5, 3.5, 3.5 };

                if (_rbAreaStudy.Checked)
                {
                    if (columnNames.Length == 3)
                    {
                        if (landscape)
                            sizes[2] = 4.0;
                        else
                        {
                            sizes[0] = 4.0;
                            sizes[1] = 2.0;
                            sizes[2] = 3.5;
                        }
                    }
                    else if (columnNames.Length > 3)
                    {
                        if (landscape)
                        {
                            sizes[0] = 6.0;
                            sizes[1] = 2.5;
                            sizes[2] = 2;
                            sizes[3] = 3;
                        }
                        else
                        {
                            sizes[0] = 3.0;
                            sizes[1] = 2.5;
                            sizes[2] = 2.0;
                            sizes[3] = 2.0;
                        }
                    } 
                }
                else if (_rbRouteStudy.Checked)
                {
                    if (columnNames.Length <= 3)
                    {
                        sizes[0] = 5.0;
                        sizes[1] = 2.0;
                        sizes[2] = 2.0;
                    }
                    else if (landscape)
                    {
                        sizes[0] = 2.5;
                        sizes[1] = 2.5;
                        sizes[2] = 3.0;
                        sizes[3] = 3.0;
                        sizes[4] = 3.0;
                    }
                    else
                    {
                        sizes[0] = 2.5;
                        sizes[1] = 2.5;
                        sizes[2] = 1.8;
                        sizes[3] = 1.5;
                        sizes[4] = 1.5;
                    }
                }
                else if (_rbMptStudy.Checked)
                {
                    sizes[0] = 4.2;
                    sizes[1] = 2.5;
                    sizes[2] = 2.5;
                    sizes[3] = 1.8;
                    sizes[4] = 1.8;
                    sizes[5] = 2.0;
                    sizes[6] = 2.0;
                    sizes[7] = 2.0;
                    sizes[8] = 2.0;
                    sizes[9] = 2.0;
                    sizes[10] = 4.5;
                } 
                // Else - case for clutter or terrain table
                else if (columnNames.Length == 3)
                {
                    // Clutter or terrain tables with three columns narrow the first two columns.
                    sizes[0] = 4.0;
                    sizes[1] = 2.0;
                }

                for (int j = 0; j < columnNames.Length; j++)
                {
                    // Only the first column's paragraphs are centred. The title row is centred
                    // separately below.
                    Column c = table.AddColumn(Unit.FromCentimeter(sizes[j]));

                    // Align first column center
                    if (j == 0)
                        c.Format.Alignment = ParagraphAlignment.Center;
                }

                // Before you can add a row , you must define the table columns
                Row row1 = table.AddRow();
                row1.HeadingFormat = true;
                row1.Format.Alignment = ParagraphAlignment.Center;
                row1.Format.Font.Bold = true;
                row1.Shading.Color = Colors.Beige;
                row1.Cells[0].AddParagraph(tableTitle);
                // MergeRight counts the extra cells, so a 4-column table merges 3 more cells into
                // the title cell.
                row1.Cells[0].MergeRight = columnNames.Length - 1;

                Row row2 = table.AddRow();
                row2.Shading.Color = Colors.PaleGoldenrod;
                for (int j = 0; j < columnNames.Length; j++)
                {
                    var cell = row2.Cells[j];
                    cell.AddParagraph(columnNames[j].Trim());
                }

                for (int j = curTableRow; j < tableListStr.Count; j++)
                {
                    // At the limit, records where the next table starts and stops filling this
                    // one.
                    if ((j - curTableRow) >= maxRowsPerTable)
                    {
                        curTableRow = j;
                        break;
                    }

                    string raw = tableListStr[j];
                    string[] res = raw.Split(new char[] { ':' });

                    string pdfEntryTitle = res[0].Trim();

                    // The match is on the trimmed first field, so spaces around a row name do not
                    // stop it from being found.
                    if((reportDict.Keys.Contains(pdfEntryTitle) && reportDict[pdfEntryTitle] == true) || reportDict.Keys.Count == 0)
                    {
                        Row row = table.AddRow();

                        for (int k = 0; k < columnNames.Length; k++)
                        {
                            var cell = row.Cells[k];
                            // Every row must have at least as many fields as there are columns.
                            cell.AddParagraph(res[k].Trim());
                        }
                    }
                }

                // Draws a 1.5-wide box border around the first two columns of every row, title and
                // header included.
                table.SetEdge(0, 0, 2, table.Rows.Count, Edge.Box,
                            BorderStyle.Single, 1.5, Colors.Black);
                toRet.Add(table);
            }

            return toRet;
        }
        #endregion

        #region BoundaryType_CheckedChanged
        /// <summary>
        /// Shared by all boundary buttons and the Last Used box. Only the polygon-file controls
        /// depend on them.
        /// </summary>
        private void BoundaryType_CheckedChanged(object sender, EventArgs e)
        {
            _rbPolygonFile_CheckedChanged(null, null);
        }
        #endregion

        #region _nudNumberOfLevels_ValueChanged
        /// <summary>
        /// Grows or shrinks the current study's colour map to match the spin box, then rebuilds the
        /// rows. Each new entry takes the original last entry's value minus 1, a line symbol and a
        /// random colour. Example: last value -80, going from 3 to 5 levels, adds two entries of
        /// -81. Shrinking drops entries from the end and then copies the value before the last into
        /// the last: [-60, -70, -80, -90] to 3 gives [-60, -70, -70].
        /// </summary>
        private void _nudNumberOfLevels_ValueChanged(object sender, EventArgs e)
        {
            if (_bSuppressNumLevelsChanged)
                return;

            var studyInfo = CurStudyInfo;

            if (null == studyInfo)
                return;

            // Review: size of color map should only be changed here -
            // in the QueryDefinitionDlg.cs. Client code is reviewing
            // the size of the map in its own event handler on OK.
            if (_nudNumberOfLevels.Value > studyInfo.ColorMap.Count())
            {
                // Add cells to set the cuts
                int nDeltaCount = Decimal.ToInt32(_nudNumberOfLevels.Value) - studyInfo.ColorMap.Count();
                ALLATIAColorMapEntry lastEntry = studyInfo.ColorMap.get(studyInfo.ColorMap.Count() - 1);

                for (int i = 0; i < nDeltaCount; i++)
                {
                    ALLATIAColorMapEntry newEntry = new ALLATIAColorMapEntry();
                    newEntry.Value = lastEntry.Value - 1;
                    newEntry.SymbolEntry = M_SymbolType.Line; 
                    studyInfo.ColorMap.add(newEntry);

                    // A new Random is created for each entry. Its three bytes become the red,
                    // green and blue of a fully opaque colour.
                    Random rnd = new Random();
                    Byte[] b = new Byte[3];
                    rnd.NextBytes(b);
                    var color = Color.FromArgb(b[0], b[1], b[2]);
                    newEntry.Color = Color.FromArgb(color.R, color.G, color.B);
                }
            }
            else if (_nudNumberOfLevels.Value < studyInfo.ColorMap.Count())
            {
                int nDeltaCount = studyInfo.ColorMap.Count() - Decimal.ToInt32(_nudNumberOfLevels.Value);

                for (int i = 0; i < nDeltaCount; i++)
                {
                    studyInfo.ColorMap.remove(studyInfo.ColorMap.Count() - 1);
                }

                // The copy needs at least two entries left.
                if (studyInfo.ColorMap.Count() > 1)
                {
                    double newVal = studyInfo.ColorMap.ColorMapEntry[studyInfo.ColorMap.Count() - 2].Value;
                    studyInfo.ColorMap.ColorMapEntry[studyInfo.ColorMap.Count() - 1].Value = newVal;
                }
            }

            UpdateRows();
        }
        #endregion

        #region UpdateRows
        /// <summary>
        /// Clears the panel and rebuilds one threshold row per colour-map entry, numbered from 1.
        /// Ratio data gets range rows that show the study's first unit with one decimal. Other data
        /// gets discrete rows. Each row is given the colour map and the shared row list. Scrolling
        /// turns on above eight rows.
        /// </summary>
        private void UpdateRows()
        {
            _flpThresholds.Controls.Clear();
            thresholdRows.Clear();

            var studyInfo = CurStudyInfo;

            if (studyInfo == null) 
                return;

            var areaStudyDefs = AreaStudyDefs.getInstance();
            var areaStudyDef = areaStudyDefs[studyInfo.StudyKMap];

            if (areaStudyDef == null) // This shouldn't happen
            {
                MessageBox.Show("The Study index " + studyInfo.StudyKMap + " does not exist.", "Study Index Warning");
                return;
            }

            for (int i = 0; i < studyInfo.ColorMap.Count(); i++)
            {
                IRowQuery item;
                if (areaStudyDef != null && areaStudyDef.DataType == DataType.Ratio)
                {
                    item =
                        new RowRangeQueryThreshold(studyInfo.ColorMap, thresholdRows, (i + 1), areaStudyDef.Units[0], "{0:0.0}");
                }
                else
                    item = new RowDiscreteQueryThreshold(studyInfo.ColorMap, thresholdRows, (i + 1));

                item.UpdateData();
                _flpThresholds.Controls.Add((Control)item);
                thresholdRows.Add((Control)item);
            }

            _flpThresholds.AutoScroll = ((thresholdRows.Count > 8) ? true : false);
            _flpThresholds.Refresh();
            _flpThresholds.Update();
        }
        #endregion

        #region _btnSaveThresholds_Click
        /// <summary>
        /// Stores the current study's ColorMap under its mode and list index, replacing any earlier
        /// entry for that index. The caller reads these through the UpdatedColorMaps properties.
        /// </summary>
        private void _btnSaveThresholds_Click(object sender, EventArgs e)
        {
            if (_rbClutter.Checked)
                return;

            int index = _lbAreaStudies.SelectedIndex;
            if (index == -1)
            {
                MessageBox.Show("Please select a study first.", "Save Thresholds Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Falls back to "Multipoint" when neither Area nor Route is checked.
            string type = _rbAreaStudy.Checked ? "Area" : _rbRouteStudy.Checked ? "Route" : "Multipoint";

            if (_SavedColorMaps[type].ContainsKey(index))
                _SavedColorMaps[type].Remove(index);

            _SavedColorMaps[type].Add(index, CurStudyInfo.ColorMap);
        }
        #endregion

        #region StudyType_CheckedChanged
        /// <summary>
        /// Runs on every study-type button change, including for the button losing its check. It
        /// shows only the matching results control, rebinds the list, and redraws the histogram
        /// from the new mode's stored query if there is one. Threshold controls are shown only in
        /// study modes and point-spacing controls only in terrain mode.
        /// </summary>
        private void StudyType_CheckedChanged(object sender, EventArgs e)
        {
            _AreaStudyResultsCtl.Visible = _rbAreaStudy.Checked;
            _MptStudyResultsCtl.Visible = _rbMptStudy.Checked;
            _RouteStudyResultsCtl.Visible = _rbRouteStudy.Checked;
            _ClutterResultsCtl.Visible = _rbClutter.Checked;
            _TerrainResultsCtl.Visible = _rbTerrain.Checked;
            // Multipoint and route queries use no boundary, so the boundary box is hidden for
            // them.
            groupBox1.Visible = (_AreaStudyResultsCtl.Visible || _ClutterResultsCtl.Visible || _TerrainResultsCtl.Visible);

            UpdateListBox();

            if (_rbAreaStudy.Checked && _AreaQuery != null)
            {
                var results = _AreaQuery.GetDecodedResults(false); // doing this returns offsets in the case of DINA due to scaling issue
                _StudyHistogram.UpdateHistrogramChart(results, _AreaQuery.StudyResults, CurStudyInfo.ColorMap, 5, CurStudyInfo.StudyKMap);
            }
            else if (_rbRouteStudy.Checked && _RteQuery != null)
            {
                var results = _RteQuery.GetDecodedResults(false); // doing this returns offsets in the case of DINA due to scaling issue
                _StudyHistogram.UpdateHistrogramChart(results, _RteQuery.StudyResults, CurStudyInfo.ColorMap, 5, CurStudyInfo.StudyKMap);
            }
            else if (_rbMptStudy.Checked && _MptQuery != null)
            {
                var results = _MptQuery.GetDecodedResults(false); // doing this returns offsets in the case of DINA due to scaling issue
                _StudyHistogram.UpdateHistrogramChart(results, _MptQuery.StudyResults, CurStudyInfo.ColorMap, 5, CurStudyInfo.StudyKMap);
            }
            else if(_rbClutter.Checked && _ClutterQuery != null)
            {
                _StudyHistogram.UpdateClutter(_ClutterQuery.StudyResults);
            }
            else if (_rbTerrain.Checked && _TerrainQuery != null)
            {
                _StudyHistogram.UpdateTerrain(_TerrainQuery.StudyResults);
            }

            _StudyHistogram.ToggleSelections(_rbClutter.Checked, _rbTerrain.Checked);

            _lblThresholdTxt.Visible = !_rbClutter.Checked && !_rbTerrain.Checked;
            _lblNumberOfLevels.Visible = !_rbClutter.Checked && !_rbTerrain.Checked;
            _nudNumberOfLevels.Visible = !_rbClutter.Checked && !_rbTerrain.Checked;
            _flpThresholds.Visible = !_rbClutter.Checked && !_rbTerrain.Checked;
            _btnSaveThresholds.Visible = !_rbClutter.Checked && !_rbTerrain.Checked;

            // Terrain controls.
            _lblPointSpacing.Visible = _rbTerrain.Checked;
            _lblPointSpacingUnits.Visible = _rbTerrain.Checked;
            _nudPointSpacing.Visible = _rbTerrain.Checked;
        }
        #endregion

        #region HandleGraphTypeEvent
        /// <summary>
        /// Maps the histogram's graph type to a text output type (Distribution to CDF, Clutter to
        /// CLUTTER, anything else to BASIC) and applies it to every results control except terrain,
        /// which is always set to TERRAIN.
        /// </summary>
        private void HandleGraphTypeEvent(object sender, StudyHistogram.GraphTypeEventArgs args)
        {
            // Update MPT and Area Text Editors
            var textOutputType = StudyResultsCtl.TextOutputTypes.BASIC;
            if (args.GraphType == StudyHistogram.GraphTypeEventArgs.GraphTypes.DISTRIBUTION)
                textOutputType = StudyResultsCtl.TextOutputTypes.CDF;
            else if (args.GraphType == StudyHistogram.GraphTypeEventArgs.GraphTypes.CLUTTER)
               textOutputType = StudyResultsCtl.TextOutputTypes.CLUTTER;

            // Update all text output types
            _AreaStudyResultsCtl.UpdateTextOutputType(textOutputType);
            _MptStudyResultsCtl.UpdateTextOutputType(textOutputType);
            _RouteStudyResultsCtl.UpdateTextOutputType(textOutputType);
            _ClutterResultsCtl.UpdateTextOutputType(textOutputType);
            _TerrainResultsCtl.UpdateTextOutputType(StudyResultsCtl.TextOutputTypes.TERRAIN);
        }
        #endregion

        #region _btnHelp_Click
        private void _btnHelp_Click(object sender, EventArgs e)
        {
            // Open query help.
            CSharpHelpEngine.openHelpContents("querydefinitiondlg");
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose passes straight on to the
        /// base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout at 96 DPI with font auto-scaling on a 6 by 13 base. Area Study
        /// starts checked, the point-spacing controls start hidden, the levels spin box runs from 2
        /// to 10, and Close and Cancel carry the OK and Cancel dialog results. The other four
        /// results controls are added by the constructor, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnClose = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lbAreaStudies = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this._lblNotes = new System.Windows.Forms.Label();
            this._rbStudyGrid = new System.Windows.Forms.RadioButton();
            this._rbPolygon = new System.Windows.Forms.RadioButton();
            this._rbEllipse = new System.Windows.Forms.RadioButton();
            this._rbRectangle = new System.Windows.Forms.RadioButton();
            this._rbCircle = new System.Windows.Forms.RadioButton();
            this._rbRectanglePrecise = new System.Windows.Forms.RadioButton();
            this._rbPolygonFile = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._cxLastUsed = new System.Windows.Forms.CheckBox();
            this._tbPolygonFilename = new System.Windows.Forms.TextBox();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._ofdPolygonFile = new System.Windows.Forms.OpenFileDialog();
            this._btnRun = new System.Windows.Forms.Button();
            this._flpThresholds = new System.Windows.Forms.FlowLayoutPanel();
            this._lblThresholdTxt = new System.Windows.Forms.Label();
            this._btnPrint = new System.Windows.Forms.Button();
            this._btnSaveText = new System.Windows.Forms.Button();
            this._sfdQueryText = new System.Windows.Forms.SaveFileDialog();
            this._lblNumberOfLevels = new System.Windows.Forms.Label();
            this._nudNumberOfLevels = new System.Windows.Forms.NumericUpDown();
            this._btnSaveThresholds = new System.Windows.Forms.Button();
            this._PrintDocument = new System.Drawing.Printing.PrintDocument();
            this._PrintDialog = new System.Windows.Forms.PrintDialog();
            this._gbPrint = new System.Windows.Forms.GroupBox();
            this._btnPrintSetup = new System.Windows.Forms.Button();
            this._rbAreaStudy = new System.Windows.Forms.RadioButton();
            this._rbMptStudy = new System.Windows.Forms.RadioButton();
            this._rbRouteStudy = new System.Windows.Forms.RadioButton();
            this._btnHelp = new System.Windows.Forms.Button();
            this._rbClutter = new System.Windows.Forms.RadioButton();
            this._rbTerrain = new System.Windows.Forms.RadioButton();
            this._lblPointSpacing = new System.Windows.Forms.Label();
            this._nudPointSpacing = new System.Windows.Forms.NumericUpDown();
            this._lblPointSpacingUnits = new System.Windows.Forms.Label();
            this._StudyHistogram = new StudyHistogram();
            this._AreaStudyResultsCtl = new AreaStudyResultsCtl();
            this.buttonWritePDF = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudNumberOfLevels)).BeginInit();
            this._gbPrint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPointSpacing)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnClose.Location = new System.Drawing.Point(1068, 564);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 0;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(987, 564);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "C&ancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lbAreaStudies
            // 
            this._lbAreaStudies.FormattingEnabled = true;
            this._lbAreaStudies.Location = new System.Drawing.Point(6, 25);
            this._lbAreaStudies.Name = "_lbAreaStudies";
            this._lbAreaStudies.Size = new System.Drawing.Size(543, 108);
            this._lbAreaStudies.TabIndex = 2;
            this._lbAreaStudies.SelectedIndexChanged += new System.EventHandler(this._lbAreaStudies_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Label:";
            // 
            // _lblNotes
            // 
            this._lblNotes.AutoSize = true;
            this._lblNotes.Location = new System.Drawing.Point(56, 136);
            this._lblNotes.Name = "_lblNotes";
            this._lblNotes.Size = new System.Drawing.Size(114, 13);
            this._lblNotes.TabIndex = 4;
            this._lblNotes.Text = "The notes will go here.";
            // 
            // _rbStudyGrid
            // 
            this._rbStudyGrid.AutoSize = true;
            this._rbStudyGrid.Location = new System.Drawing.Point(6, 19);
            this._rbStudyGrid.Name = "_rbStudyGrid";
            this._rbStudyGrid.Size = new System.Drawing.Size(100, 17);
            this._rbStudyGrid.TabIndex = 7;
            this._rbStudyGrid.TabStop = true;
            this._rbStudyGrid.Text = "View Study Grid";
            this._rbStudyGrid.UseVisualStyleBackColor = true;
            this._rbStudyGrid.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // _rbPolygon
            // 
            this._rbPolygon.AutoSize = true;
            this._rbPolygon.Location = new System.Drawing.Point(6, 41);
            this._rbPolygon.Name = "_rbPolygon";
            this._rbPolygon.Size = new System.Drawing.Size(135, 17);
            this._rbPolygon.TabIndex = 8;
            this._rbPolygon.TabStop = true;
            this._rbPolygon.Text = "Irregular Area (Polygon)";
            this._rbPolygon.UseVisualStyleBackColor = true;
            this._rbPolygon.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // _rbEllipse
            // 
            this._rbEllipse.AutoSize = true;
            this._rbEllipse.Location = new System.Drawing.Point(147, 19);
            this._rbEllipse.Name = "_rbEllipse";
            this._rbEllipse.Size = new System.Drawing.Size(55, 17);
            this._rbEllipse.TabIndex = 9;
            this._rbEllipse.TabStop = true;
            this._rbEllipse.Text = "Ellipse";
            this._rbEllipse.UseVisualStyleBackColor = true;
            this._rbEllipse.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // _rbRectangle
            // 
            this._rbRectangle.AutoSize = true;
            this._rbRectangle.Location = new System.Drawing.Point(251, 19);
            this._rbRectangle.Name = "_rbRectangle";
            this._rbRectangle.Size = new System.Drawing.Size(74, 17);
            this._rbRectangle.TabIndex = 10;
            this._rbRectangle.TabStop = true;
            this._rbRectangle.Text = "Rectangle";
            this._rbRectangle.UseVisualStyleBackColor = true;
            this._rbRectangle.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // _rbCircle
            // 
            this._rbCircle.AutoSize = true;
            this._rbCircle.Location = new System.Drawing.Point(147, 41);
            this._rbCircle.Name = "_rbCircle";
            this._rbCircle.Size = new System.Drawing.Size(89, 17);
            this._rbCircle.TabIndex = 11;
            this._rbCircle.TabStop = true;
            this._rbCircle.Text = "Precise Circle";
            this._rbCircle.UseVisualStyleBackColor = true;
            this._rbCircle.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // _rbRectanglePrecise
            // 
            this._rbRectanglePrecise.AutoSize = true;
            this._rbRectanglePrecise.Location = new System.Drawing.Point(251, 41);
            this._rbRectanglePrecise.Name = "_rbRectanglePrecise";
            this._rbRectanglePrecise.Size = new System.Drawing.Size(112, 17);
            this._rbRectanglePrecise.TabIndex = 12;
            this._rbRectanglePrecise.TabStop = true;
            this._rbRectanglePrecise.Text = "Precise Rectangle";
            this._rbRectanglePrecise.UseVisualStyleBackColor = true;
            this._rbRectanglePrecise.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // _rbPolygonFile
            // 
            this._rbPolygonFile.AutoSize = true;
            this._rbPolygonFile.Location = new System.Drawing.Point(6, 65);
            this._rbPolygonFile.Name = "_rbPolygonFile";
            this._rbPolygonFile.Size = new System.Drawing.Size(82, 17);
            this._rbPolygonFile.TabIndex = 13;
            this._rbPolygonFile.TabStop = true;
            this._rbPolygonFile.Text = "Polygon File";
            this._rbPolygonFile.UseVisualStyleBackColor = true;
            this._rbPolygonFile.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._cxLastUsed);
            this.groupBox1.Controls.Add(this._tbPolygonFilename);
            this.groupBox1.Controls.Add(this._btnBrowse);
            this.groupBox1.Controls.Add(this._rbStudyGrid);
            this.groupBox1.Controls.Add(this._rbPolygonFile);
            this.groupBox1.Controls.Add(this._rbPolygon);
            this.groupBox1.Controls.Add(this._rbRectanglePrecise);
            this.groupBox1.Controls.Add(this._rbEllipse);
            this.groupBox1.Controls.Add(this._rbCircle);
            this.groupBox1.Controls.Add(this._rbRectangle);
            this.groupBox1.Location = new System.Drawing.Point(12, 161);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(543, 96);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Query Boundary Type:";
            // 
            // _cxLastUsed
            // 
            this._cxLastUsed.AutoSize = true;
            this._cxLastUsed.Location = new System.Drawing.Point(382, 20);
            this._cxLastUsed.Name = "_cxLastUsed";
            this._cxLastUsed.Size = new System.Drawing.Size(74, 17);
            this._cxLastUsed.TabIndex = 17;
            this._cxLastUsed.Text = "Last Used";
            this._cxLastUsed.UseVisualStyleBackColor = true;
            this._cxLastUsed.CheckedChanged += new System.EventHandler(this.BoundaryType_CheckedChanged);
            // 
            // _tbPolygonFilename
            // 
            this._tbPolygonFilename.Location = new System.Drawing.Point(94, 64);
            this._tbPolygonFilename.Name = "_tbPolygonFilename";
            this._tbPolygonFilename.Size = new System.Drawing.Size(362, 20);
            this._tbPolygonFilename.TabIndex = 15;
            this._tbPolygonFilename.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Location = new System.Drawing.Point(462, 62);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnBrowse.TabIndex = 14;
            this._btnBrowse.Text = "Browse...";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            // 
            // _ofdPolygonFile
            // 
            this._ofdPolygonFile.Filter = "BNA files|*.bna|KML Files|*.kml|MIF files|*.mif|SHP files|*.shp|All files|*.*";
            // 
            // _btnRun
            // 
            this._btnRun.Location = new System.Drawing.Point(12, 287);
            this._btnRun.Name = "_btnRun";
            this._btnRun.Size = new System.Drawing.Size(75, 23);
            this._btnRun.TabIndex = 15;
            this._btnRun.Text = "Run Query";
            this._btnRun.UseVisualStyleBackColor = true;
            this._btnRun.Click += new System.EventHandler(this._btnRun_Click);
            // 
            // _flpThresholds
            // 
            this._flpThresholds.Location = new System.Drawing.Point(561, 31);
            this._flpThresholds.Name = "_flpThresholds";
            this._flpThresholds.Size = new System.Drawing.Size(320, 215);
            this._flpThresholds.TabIndex = 18;
            // 
            // _lblThresholdTxt
            // 
            this._lblThresholdTxt.AutoSize = true;
            this._lblThresholdTxt.Location = new System.Drawing.Point(585, 12);
            this._lblThresholdTxt.Name = "_lblThresholdTxt";
            this._lblThresholdTxt.Size = new System.Drawing.Size(89, 13);
            this._lblThresholdTxt.TabIndex = 19;
            this._lblThresholdTxt.Text = "Threshold Values";
            // 
            // _btnPrint
            // 
            this._btnPrint.Location = new System.Drawing.Point(72, 35);
            this._btnPrint.Name = "_btnPrint";
            this._btnPrint.Size = new System.Drawing.Size(66, 23);
            this._btnPrint.TabIndex = 22;
            this._btnPrint.Text = "Print";
            this._btnPrint.UseVisualStyleBackColor = true;
            this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
            // 
            // _btnSaveText
            // 
            this._btnSaveText.Location = new System.Drawing.Point(95, 287);
            this._btnSaveText.Name = "_btnSaveText";
            this._btnSaveText.Size = new System.Drawing.Size(75, 23);
            this._btnSaveText.TabIndex = 23;
            this._btnSaveText.Text = "Save Text";
            this._btnSaveText.UseVisualStyleBackColor = true;
            this._btnSaveText.Click += new System.EventHandler(this._btnSaveText_Click);
            // 
            // _sfdQueryText
            // 
            this._sfdQueryText.Filter = "Text files|*.txt|All files|*.*";
            // 
            // _lblNumberOfLevels
            // 
            this._lblNumberOfLevels.AutoSize = true;
            this._lblNumberOfLevels.Location = new System.Drawing.Point(713, 12);
            this._lblNumberOfLevels.Name = "_lblNumberOfLevels";
            this._lblNumberOfLevels.Size = new System.Drawing.Size(93, 13);
            this._lblNumberOfLevels.TabIndex = 25;
            this._lblNumberOfLevels.Text = "Number of Levels:";
            // 
            // _nudNumberOfLevels
            // 
            this._nudNumberOfLevels.Location = new System.Drawing.Point(812, 10);
            this._nudNumberOfLevels.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudNumberOfLevels.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this._nudNumberOfLevels.Name = "_nudNumberOfLevels";
            this._nudNumberOfLevels.Size = new System.Drawing.Size(69, 20);
            this._nudNumberOfLevels.TabIndex = 26;
            this._nudNumberOfLevels.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this._nudNumberOfLevels.ValueChanged += new System.EventHandler(this._nudNumberOfLevels_ValueChanged);
            // 
            // _btnSaveThresholds
            // 
            this._btnSaveThresholds.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnSaveThresholds.Location = new System.Drawing.Point(776, 252);
            this._btnSaveThresholds.Name = "_btnSaveThresholds";
            this._btnSaveThresholds.Size = new System.Drawing.Size(105, 19);
            this._btnSaveThresholds.TabIndex = 27;
            this._btnSaveThresholds.Text = "Save Threshold Data";
            this._btnSaveThresholds.UseVisualStyleBackColor = true;
            this._btnSaveThresholds.Click += new System.EventHandler(this._btnSaveThresholds_Click);
            // 
            // _PrintDialog
            // 
            this._PrintDialog.UseEXDialog = true;
            // 
            // _gbPrint
            // 
            this._gbPrint.Controls.Add(this.buttonWritePDF);
            this._gbPrint.Controls.Add(this._btnPrint);
            this._gbPrint.Controls.Add(this._btnPrintSetup);
            this._gbPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gbPrint.Location = new System.Drawing.Point(176, 254);
            this._gbPrint.Name = "_gbPrint";
            this._gbPrint.Size = new System.Drawing.Size(215, 60);
            this._gbPrint.TabIndex = 28;
            this._gbPrint.TabStop = false;
            this._gbPrint.Text = "Print: ";
            // 
            // _btnPrintSetup
            // 
            this._btnPrintSetup.Location = new System.Drawing.Point(144, 35);
            this._btnPrintSetup.Name = "_btnPrintSetup";
            this._btnPrintSetup.Size = new System.Drawing.Size(65, 23);
            this._btnPrintSetup.TabIndex = 23;
            this._btnPrintSetup.Text = "Setup";
            this._btnPrintSetup.UseVisualStyleBackColor = true;
            this._btnPrintSetup.Click += new System.EventHandler(this._btnPrintSetup_Click);
            // 
            // _rbAreaStudy
            // 
            this._rbAreaStudy.AutoSize = true;
            this._rbAreaStudy.Checked = true;
            this._rbAreaStudy.Location = new System.Drawing.Point(12, 2);
            this._rbAreaStudy.Name = "_rbAreaStudy";
            this._rbAreaStudy.Size = new System.Drawing.Size(77, 17);
            this._rbAreaStudy.TabIndex = 29;
            this._rbAreaStudy.TabStop = true;
            this._rbAreaStudy.Text = "Area Study";
            this._rbAreaStudy.UseVisualStyleBackColor = true;
            this._rbAreaStudy.CheckedChanged += new System.EventHandler(this.StudyType_CheckedChanged);
            // 
            // _rbMptStudy
            // 
            this._rbMptStudy.AutoSize = true;
            this._rbMptStudy.Location = new System.Drawing.Point(95, 2);
            this._rbMptStudy.Name = "_rbMptStudy";
            this._rbMptStudy.Size = new System.Drawing.Size(100, 17);
            this._rbMptStudy.TabIndex = 30;
            this._rbMptStudy.Text = "Multipoint Study";
            this._rbMptStudy.UseVisualStyleBackColor = true;
            this._rbMptStudy.CheckedChanged += new System.EventHandler(this.StudyType_CheckedChanged);
            // 
            // _rbRouteStudy
            // 
            this._rbRouteStudy.AutoSize = true;
            this._rbRouteStudy.Location = new System.Drawing.Point(201, 2);
            this._rbRouteStudy.Name = "_rbRouteStudy";
            this._rbRouteStudy.Size = new System.Drawing.Size(84, 17);
            this._rbRouteStudy.TabIndex = 31;
            this._rbRouteStudy.TabStop = true;
            this._rbRouteStudy.Text = "Route Study";
            this._rbRouteStudy.UseVisualStyleBackColor = true;
            this._rbRouteStudy.CheckedChanged += new System.EventHandler(this.StudyType_CheckedChanged);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(1149, 564);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 32;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // _rbClutter
            // 
            this._rbClutter.AutoSize = true;
            this._rbClutter.Location = new System.Drawing.Point(291, 2);
            this._rbClutter.Name = "_rbClutter";
            this._rbClutter.Size = new System.Drawing.Size(55, 17);
            this._rbClutter.TabIndex = 33;
            this._rbClutter.TabStop = true;
            this._rbClutter.Text = "Clutter";
            this._rbClutter.UseVisualStyleBackColor = true;
            this._rbClutter.CheckedChanged += new System.EventHandler(this.StudyType_CheckedChanged);
            // 
            // _rbTerrain
            // 
            this._rbTerrain.AutoSize = true;
            this._rbTerrain.Location = new System.Drawing.Point(352, 2);
            this._rbTerrain.Name = "_rbTerrain";
            this._rbTerrain.Size = new System.Drawing.Size(58, 17);
            this._rbTerrain.TabIndex = 34;
            this._rbTerrain.TabStop = true;
            this._rbTerrain.Text = "Terrain";
            this._rbTerrain.UseVisualStyleBackColor = true;
            this._rbTerrain.CheckedChanged += new System.EventHandler(this.StudyType_CheckedChanged);
            // 
            // _lblPointSpacing
            // 
            this._lblPointSpacing.AutoSize = true;
            this._lblPointSpacing.Location = new System.Drawing.Point(416, 4);
            this._lblPointSpacing.Name = "_lblPointSpacing";
            this._lblPointSpacing.Size = new System.Drawing.Size(76, 13);
            this._lblPointSpacing.TabIndex = 35;
            this._lblPointSpacing.Text = "Point Spacing:";
            this._lblPointSpacing.Visible = false;
            // 
            // _nudPointSpacing
            // 
            this._nudPointSpacing.DecimalPlaces = 4;
            this._nudPointSpacing.Location = new System.Drawing.Point(498, 2);
            this._nudPointSpacing.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            262144});
            this._nudPointSpacing.Name = "_nudPointSpacing";
            this._nudPointSpacing.Size = new System.Drawing.Size(67, 20);
            this._nudPointSpacing.TabIndex = 36;
            this._nudPointSpacing.Visible = false;
            // 
            // _lblPointSpacingUnits
            // 
            this._lblPointSpacingUnits.AutoSize = true;
            this._lblPointSpacingUnits.Location = new System.Drawing.Point(571, 4);
            this._lblPointSpacingUnits.Name = "_lblPointSpacingUnits";
            this._lblPointSpacingUnits.Size = new System.Drawing.Size(21, 13);
            this._lblPointSpacingUnits.TabIndex = 37;
            this._lblPointSpacingUnits.Text = "km";
            this._lblPointSpacingUnits.Visible = false;
            // 
            // _StudyHistogram
            // 
            this._StudyHistogram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._StudyHistogram.Location = new System.Drawing.Point(887, 32);
            this._StudyHistogram.Name = "_StudyHistogram";
            this._StudyHistogram.Size = new System.Drawing.Size(338, 277);
            this._StudyHistogram.TabIndex = 21;
            // 
            // _AreaStudyResultsCtl
            // 
            this._AreaStudyResultsCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._AreaStudyResultsCtl.CpeDataList = null;
            this._AreaStudyResultsCtl.Location = new System.Drawing.Point(12, 277);
            this._AreaStudyResultsCtl.Name = "_AreaStudyResultsCtl";
            this._AreaStudyResultsCtl.Size = new System.Drawing.Size(1221, 321);
            this._AreaStudyResultsCtl.TabIndex = 24;
            this._AreaStudyResultsCtl.TxDataList = null;
            // 
            // buttonWritePDF
            // 
            this.buttonWritePDF.Location = new System.Drawing.Point(6, 18);
            this.buttonWritePDF.Name = "buttonWritePDF";
            this.buttonWritePDF.Size = new System.Drawing.Size(55, 40);
            this.buttonWritePDF.TabIndex = 24;
            this.buttonWritePDF.Text = "Write PDF";
            this.buttonWritePDF.UseVisualStyleBackColor = true;
            this.buttonWritePDF.Click += new System.EventHandler(this.buttonWritePDF_Click);
            // 
            // QueryDefinitionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1236, 599);
            this.Controls.Add(this._lblPointSpacingUnits);
            this.Controls.Add(this._nudPointSpacing);
            this.Controls.Add(this._lblPointSpacing);
            this.Controls.Add(this._rbTerrain);
            this.Controls.Add(this._rbClutter);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnSaveThresholds);
            this.Controls.Add(this._gbPrint);
            this.Controls.Add(this._btnSaveText);
            this.Controls.Add(this._btnRun);
            this.Controls.Add(this._rbRouteStudy);
            this.Controls.Add(this._rbMptStudy);
            this.Controls.Add(this._rbAreaStudy);
            this.Controls.Add(this._nudNumberOfLevels);
            this.Controls.Add(this._lblNumberOfLevels);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._StudyHistogram);
            this.Controls.Add(this._lblThresholdTxt);
            this.Controls.Add(this._flpThresholds);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._lblNotes);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._lbAreaStudies);
            this.Controls.Add(this._AreaStudyResultsCtl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "QueryDefinitionDlg";
            this.ShowInTaskbar = false;
            this.Text = "Query Studies";
            this.Load += new System.EventHandler(this.QueryDefinitionDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudNumberOfLevels)).EndInit();
            this._gbPrint.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudPointSpacing)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Button _btnCancel;
        /// <summary>
        /// The one study list shared by all three study modes. UpdateListBox switches its data
        /// source.
        /// </summary>
        private System.Windows.Forms.ListBox _lbAreaStudies;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lblNotes;
        private System.Windows.Forms.RadioButton _rbStudyGrid;
        private System.Windows.Forms.RadioButton _rbPolygon;
        private System.Windows.Forms.RadioButton _rbEllipse;
        private System.Windows.Forms.RadioButton _rbRectangle;
        private System.Windows.Forms.RadioButton _rbCircle;
        private System.Windows.Forms.RadioButton _rbRectanglePrecise;
        private System.Windows.Forms.RadioButton _rbPolygonFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox _tbPolygonFilename;
        private System.Windows.Forms.Button _btnBrowse;
        private System.Windows.Forms.OpenFileDialog _ofdPolygonFile;
        private System.Windows.Forms.Button _btnRun;
        /// <summary>
        /// Holds the threshold rows that UpdateRows builds.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel _flpThresholds;
        private System.Windows.Forms.Label _lblThresholdTxt;
        private System.Windows.Forms.CheckBox _cxLastUsed;
        /// <summary>
        /// Chart updated after each query and on mode switches. It is also used for printing and
        /// for the PDF graph images.
        /// </summary>
        private StudyHistogram _StudyHistogram;
        private System.Windows.Forms.Button _btnPrint;
        private System.Windows.Forms.Button _btnSaveText;
        private System.Windows.Forms.SaveFileDialog _sfdQueryText;
        /// <summary>
        /// The area results control built here. The other results controls are created in the
        /// constructor.
        /// </summary>
        private AreaStudyResultsCtl _AreaStudyResultsCtl;
        private System.Windows.Forms.Label _lblNumberOfLevels;
        private System.Windows.Forms.NumericUpDown _nudNumberOfLevels;
        private System.Windows.Forms.Button _btnSaveThresholds;
        /// <summary>
        /// Shared by print setup and Print. Load hooks its PrintPage handler.
        /// </summary>
        private System.Drawing.Printing.PrintDocument _PrintDocument;
        private System.Windows.Forms.PrintDialog _PrintDialog;
        private System.Windows.Forms.GroupBox _gbPrint;
        private System.Windows.Forms.Button _btnPrintSetup;
        private System.Windows.Forms.RadioButton _rbAreaStudy;
        private System.Windows.Forms.RadioButton _rbMptStudy;
        private System.Windows.Forms.RadioButton _rbRouteStudy;
        private System.Windows.Forms.Button _btnHelp;
        private System.Windows.Forms.RadioButton _rbClutter;
        private System.Windows.Forms.RadioButton _rbTerrain;
        private System.Windows.Forms.Label _lblPointSpacing;
        /// <summary>
        /// Terrain point spacing, shown in mi or km according to the measurement system.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _nudPointSpacing;
        private System.Windows.Forms.Label _lblPointSpacingUnits;
        private System.Windows.Forms.Button buttonWritePDF;
        #endregion
    }
}
