/*
 * Prepares and shows a point-to-point link profile study. DialogSetupData takes the caller's link,
 * site, preference and propagation data, derives the .link, .build and ray-tracing file names from
 * the terrain file name, and adapts the toolbar to the requested display type. It then rebuilds
 * the terrain path of the focused link before drawing it in linkChart1. One shared instance is
 * handed out through GetDlg, so every caller sees the same field state. After setup succeeds, the
 * read-only properties serialize the current preferences, labels, links and reliability data back
 * to XML and export the chart as bitmaps, while native calls in ALLATIAFrame.dll report whether
 * the GE view is available.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using ALLATIA.Core;
using ALLATIA.Core.Studies;
using ALLATIA.Core.Link;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.Tx;
using ALLATIA.Core.EquipmentList;
using ALLATIA.Core.DataGrid;
using ALLATIA.Core.GeoMap;
using ALLATIA.Core.SystemInfo._1G2G3G;

using ALLATIA.Geo;
using ALLATIA.Util;
using System.Drawing.Printing;

using static ALLATIA.Core.Studies.Fortran.Global;
using ALLATIA.Core.Studies.Fortran.RayTracing;
using allatia.geoMap;
using BraleVio.Studies.PropagationModels;

namespace BraleVio.Studies.Link {
    public partial class LinkStudyDialog : Form {
        // For TxRx Move
        MoveTxRxEnum _moveTxRxStatus = MoveTxRxEnum.ChangeTxHt;
        /// <summary>
        /// Extra panel created with the form but only placed, sized and added to the form by
        /// DialogSetupData, for the MeshProfile and SmartGridProfile display types.
        /// </summary>
        Panel panelBottom5 = new Panel();
        /// <summary>
        /// Starts true and is overwritten from the displayDialog argument in DialogSetupData.
        /// </summary>
        bool _DialogIsVisible = true;

        /// <summary>
        /// Shared instance created lazily by GetDlg; IsAvailable reports whether it exists yet, and
        /// nothing here sets it back to null.
        /// </summary>
        static LinkStudyDialog _Me = null;
        LinkDialogTypeEnum _LinkDialogType;
        /// <summary>
        /// Rows of print text; PrintStringList returns this same list object, so a caller that
        /// changes it changes the dialog's rows.
        /// </summary>
        List<List<string>> _printStringList = new List<List<string>>();
        bool isMetric = true;
        /// <summary>
        /// Both file names are replaced in DialogSetupData by the trn file name with its extension
        /// swapped, e.g. site.trn gives site.link and site.build.
        /// </summary>
        string _TxRxLinkFileName = "";
        string _TxRxBuildFileName = "";
        GenericDelegate theGenericDelegate;
        PropModelsUpdateDelegate _PropModelsUpdateDelegate;
        string _ViewName = "";
        ZoomMoveAddMode modeZoomMoveAdd;
        CurvedFlatDisplay curvedFlatDisplay;
        int _CurPrintLine = 0;
        int _CurPrintColNum = 0;
        PrintEnum _CurPrintGroup = PrintEnum.Title;
        string _StartedFromDialogName = "";
        bool inNotes = false;
        List<string> _OptionalDisplayStrings = new List<string>();
        Dictionary<string, TerrainPathFile> _TerrainPathFileDict = new Dictionary<string, TerrainPathFile>();
        ALLATIA.Core.ALLATIAColor.ALLATIAColorMap _GroundCoverColorMap;
        LinkReliabilityInfos _LinkReliabilityInfos = new LinkReliabilityInfos();
        protected RFEquipmentListInfo _EquipmentList = new RFEquipmentListInfo();
        string _XMLGroundCoverColorXML = "";
        bool _StartedFromAnotherDialog = false;
        double _FlatFadeMargin = 0;
        double _FadeMargin = 0;
        double _FadeOutageTime = 0;
        double _RainOutageTime = 0;
        double _TotalReliability = 0;

        /// <summary>
        /// These starting objects are replaced by the ones passed to DialogSetupData.
        /// </summary>
        ALLATIA.Core.Link.LinkStudyPrefs _LinkStudyPrefs = new ALLATIA.Core.Link.LinkStudyPrefs();
        LinkLabels _LinkLabels = new LinkLabels();
        protected LinkInfoList _LinkInfoList = new LinkInfoList();
        protected SiteInfoList _SiteList = new SiteInfoList();
        protected RFGroupsContainer _RFGroups = new RFGroupsContainer();
        protected LinkGroups _LinkGroups = new LinkGroups();
        protected StudyPrefs _StudyPrefs = new StudyPrefs();
        SystemTypeInfos _1G2GSystemTypeInfos = new SystemTypeInfos(false); // need to get from FDatabase structure
        SystemTypeInfos _3GSystemTypeInfos = new SystemTypeInfos(true);
        LinkDetailsOptions _LinkDetailsOptions;
        protected ProjectedCoordinateSystem _ProjectedCoordSystem = new ProjectedCoordinateSystem();
        /// <summary>
        /// Null until DialogSetupData runs; PropModelsXML, ReceiveUnitsXML and the setup steps that
        /// load propagation models all read it, so they need setup first.
        /// </summary>
        ALLATIA.Core.Studies.Fortran.Global.CommonBlocksInfo _CommonBlocksInfo = null;
        ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE _LteAMODList = new ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE();
        string _DbClutterAttenuationFile = "";
        protected Datum _Datum;
        /// <summary>
        /// Starts null and FresnelZoneRadiusNo1 reads through it, so that property needs this set
        /// first.
        /// </summary>
        public LinkStudyPrefs _StyleDialog = null;
        PathLossInfo _PathLossInfo = new PathLossInfo();
        /// <summary>
        /// Replaced by the propModelIndexList argument, which defaults to null, so after setup this
        /// can be null.
        /// </summary>
        Dictionary<PropagationModelsDlg.ClassType, Dictionary<int, List<int>>> _PropModelIndexList = new Dictionary<PropagationModelsDlg.ClassType, Dictionary<int, List<int>>>();
        /// <summary>
        /// Null until setup; DialogSetupData substitutes an empty dictionary when no link colors
        /// are passed, so it is non-null afterwards.
        /// </summary>
        Dictionary<string, string> _LinkColorDictionary = null;
        bool _bStudyFilesRemoved = false;
        protected bool _PreventGEUpdateOnIndexChange = false;
        bool _IStartedGoogleEearth = false;
        string _logoPath = "";
        /// <summary>
        /// Built in DialogSetupData by appending "remcom" straight onto the trn base name with no
        /// separator, so site.trn gives siteremcom.
        /// </summary>
        string remcomDataDir;

        IContainer components;
        ToolStrip toolStrip1;
        ToolStripButton toolStripButtonZoomWith2Points;
        ToolStripButton toolStripButtonAddClutter;
        ToolStripSeparator toolStripSeparator4;
        ToolStripButton toolStripButtonFlatEarthDisplay;
        ToolStripSeparator toolStripSeparator3;
        ToolStripSeparator toolStripSeparator7;
        ToolStripSeparator toolStripSeparator8;
        ToolStripButton toolStripButtonShowGEarthy;
        ToolStripComboBox _tsLinkNames;
        ToolStripButton _tsbDirection;
        GroupBox groupBox1;
        Button _btnPropModel;
        LinkChart linkChart1;
        GroupBox groupBoxLocation;
        Button buttonPrint;
        Button buttonCancel;
        Button buttonOK;
        Button buttonPrintSetup;
        PrintDocument _PrintDocument;
        PrintDialog _PrintDialog;
        GroupBox groupBoxPrint;
        Panel panelBottom1;
        Panel panelBottom2;
        Panel panelBottom3;
        Panel panelBottom4;
        ToolStripButton toolStripButtonStyleDialog;
        ToolStripSeparator toolStripSeparator9;
        ToolStripSeparator toolStripSeparator10;
        ToolStripButton toolStripButtonCurvedEarthDisplay;
        ToolStripSplitButton toolStripSplitButtonTxRxMove;
        ToolStripMenuItem toolStripMenuItemChangeTxHt;
        ToolStripMenuItem toolStripMenuItemChangeRxHt;
        ToolStripMenuItem toolStripMenuItemMinTxAGL;
        ToolStripMenuItem toolStripMenuItemMinRxAGL;
        ToolStripMenuItem toolStripMenuItemAutoAntennaAGL;
        ToolStripSeparator toolStripSeparator1;
        ToolStripSeparator toolStripSeparator2;
        Button _btnLinkDetails;
        Button _btnReport;
        Button _btnExportKMZ;
        SaveFileDialog saveFileDialogReport;
        Label labelDistanceFromTx;
        Label labelHeight;
        Label labelLocation1;
        Button buttonHelp;
        Label label2;
        Label label1;
        Label labelLocText3;
        Label labelLocText2;
        Label labelLocText1;
        Label labelLocation3;
        Label labelLocation2;
        Button buttonPathLoss;
        Button _btnKFactor;
        Label label3;
        Label labelFresnelClearance;
        Button buttonWritePDF;

        /// <summary>
        /// Builds the controls first, then positions the window over its parent through the native
        /// helper, which needs the form's handle and size to exist.
        /// </summary>
        public LinkStudyDialog() {
            InitializeComponent();
            ALLATIA.WinUtil.HWNDForCSharpDlg.LocateDlgOverParent(this);
        }

        public static bool IsAvailable() {
            return (!(_Me == null));
        }

        /// <summary>
        /// Creates the form on the first call only; later calls return the same form, so state from
        /// an earlier setup stays in its fields.
        /// </summary>
        public static LinkStudyDialog GetDlg() {
            if (_Me == null)
                _Me = new LinkStudyDialog();
            return _Me;
        }

        public PropModelsUpdateDelegate PropagationModelsUpdateDelegate {
            set { _PropModelsUpdateDelegate = value; }
        }
        public List<List<string>> PrintStringList {
            get {
                return _printStringList;
            }
        }

        public string LinkReliabilityInfosXML { get { return _LinkReliabilityInfos.WriteXML(); } }

        public string GroundCoverColorXML { get { return _XMLGroundCoverColorXML; } }

        /// <summary>
        /// Writes the preferences into a detached "LinkStudy" element and returns only its inner
        /// XML, so the wrapper tag is not part of the result and the node is never appended to
        /// xdoc.
        /// </summary>
        public string LinkStudyPrefsXML {
            get {
                XmlDocument xdoc = new XmlDocument();
                XmlNode topNode = xdoc.CreateNode(XmlNodeType.Element, "LinkStudy", null);
                _LinkStudyPrefs.WriteXML(topNode);
                return topNode.InnerXml;
            }
        }

        /// <summary>
        /// Same pattern as LinkStudyPrefsXML, here with a "TPathLabels" wrapper that is dropped
        /// from the returned text.
        /// </summary>
        public string LinkLabelsXML {
            get {
                XmlDocument xdoc = new XmlDocument();
                XmlNode topNode = xdoc.CreateNode(XmlNodeType.Element, "TPathLabels", null);
                _LinkLabels.WriteXML(topNode);
                return topNode.InnerXml;
            }
        }

        public string LinkInfoListXML { get { return _LinkInfoList.WriteXML(); } }

        /// <summary>
        /// Dereferences _CommonBlocksInfo, so it is only usable after DialogSetupData has stored
        /// the common blocks.
        /// </summary>
        public string PropModelsXML { get { return _CommonBlocksInfo.PropModels.WriteXML(); } }

        public bool StudyFilesRemoved { get { return _bStudyFilesRemoved; } }

        public string ReceiveUnitsXML {
            get {
                // Returns an empty string instead of XML when the common blocks carry no receive
                // units.
                if (_CommonBlocksInfo.ReceiveUnitInfos == null) return "";
                return _CommonBlocksInfo.ReceiveUnitInfos.WriteXML(); }
        }

        public PathLossInfo PathLossInfo { get { return _PathLossInfo; } }

        /// <summary>
        /// Free-space loss for the focused link, using the frequency of whichever end transmits in
        /// the current direction and the chart's Rx distance, which DialogSetupData sets from the
        /// path length in km; a focus link must exist.
        /// </summary>
        public double FreeSpace {
            get {
                double result = 0;
                LinkInfo focusLinkInfo = _LinkInfoList.GetFocusLink();
                // When the link is reverse focused the Second site transmits, so its frequency is
                // used instead of the First site's.
                LinkSiteInfo tx = focusLinkInfo.IsReverseFocused() ? focusLinkInfo.Second : focusLinkInfo.First;
                double freq = tx.Frequency; ;
                double rxDist = linkChart1.RxDist;
                result = CalcFreeSpaceLoss(freq, rxDist);
                return result;
            }
        }

        public string ErrorString { get; set; }

        public double FresnelZoneRadiusNo1 {
            get { return _StyleDialog.FresnelZoneRadiusNo1; }
        }

        /// <summary>
        /// These native entry points use the C calling convention; a StringBuilder is marshalled as
        /// a writable character buffer for the link ID.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void LinkSetFocus(StringBuilder linkID, bool bForward);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ShowLink(bool bShowPrompt, StringBuilder linkID);

        /// <summary>
        /// Checked at the end of DialogSetupData in 32-bit processes to decide whether to run the
        /// link selection handler once by hand.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GE_IsAvailable();

        /// <summary>
        /// Stores the caller's data, configures the dialog for the requested display type and runs
        /// the first study for the focus link. It returns false, after a message box or
        /// ErrorAndExit, when there is no LINKS group, no link, the modulation tables fail to load,
        /// the terrain rebuild returns a message, or the chart update fails. objectDictionary must
        /// hold string values under "viewName" and "trnFileName"; all other keys are optional.
        /// </summary>
        public bool DialogSetupData(Dictionary<string, object> objectDictionary, LinkInfoList linkInfoList, SiteInfoList siteList,
                        ALLATIA.Core.Link.LinkStudyPrefs linkStudyPrefs, LinkLabels linkLabels, string xmlGroundCoverColorXML,
                        RFGroupsContainer rfGroups, bool displayDialog, StudyPrefs studyPrefs, RFEquipmentListInfo rfEquipmentListInfo,
                        ProjectedCoordinateSystem projectedCoordSystem, SystemTypeInfos g12SystemTypeInfos, SystemTypeInfos g3SystemTypeInfos,
                        CommonBlocksInfo commonBlocksInfo, LinkDetailsOptions linkDetailsOptions,
                        ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE lteAMODList, string dbClutterAttenuationFile,
                        Dictionary<PropagationModelsDlg.ClassType, Dictionary<int, List<int>>> propModelIndexList = null,
                        Dictionary<string, string> linkColorDictionary = null) {

            _EquipmentList = rfEquipmentListInfo;
            _CommonBlocksInfo = commonBlocksInfo;
            _LinkDetailsOptions = linkDetailsOptions;
            _SiteList = siteList;
            _LinkInfoList = linkInfoList;
            _LinkStudyPrefs = linkStudyPrefs;
            _LinkLabels = linkLabels;
            // Reliability infos come from the common blocks rather than a separate argument, so
            // commonBlocksInfo must not be null.
            _LinkReliabilityInfos = _CommonBlocksInfo.LinkRelInfos;
            _1G2GSystemTypeInfos = g12SystemTypeInfos;
            _3GSystemTypeInfos = g3SystemTypeInfos;
            _ProjectedCoordSystem = projectedCoordSystem;
            _LinkColorDictionary = (linkColorDictionary == null) ? new Dictionary<string, string>() : linkColorDictionary;
            _StudyPrefs = studyPrefs;
            _RFGroups = rfGroups;
            _LteAMODList = lteAMODList;
            _DbClutterAttenuationFile = dbClutterAttenuationFile;


            // The link groups live under the "LINKS" key; a missing key and a value of another
            // type both yield null here and stop setup.
            _LinkGroups = _RFGroups.ContainsKey("LINKS") ? _RFGroups["LINKS"] as LinkGroups : null;
            if (_LinkGroups == null) {
                MessageBox.Show("Error:  No Link Groups found.", "Error", MessageBoxButtons.OK); ;
                return false;
            }

            String projectDataDir = Path.GetFullPath(@"..\..\..\Data");
            _TxRxLinkFileName = @"..\..\..\Data\Tx002-Rx002.link";
            _TxRxBuildFileName = @"..\..\..\Data\Tx002-Rx002.build";
            _DialogIsVisible = displayDialog;
            _PropModelIndexList = propModelIndexList;
            theGenericDelegate = new GenericDelegate(ProcessGenericDelegateInformation);
            // Both of these keys are required, and their values must be strings for the casts to
            // succeed.
            _ViewName = (string)objectDictionary["viewName"];
            String tmpStr = (string) objectDictionary["trnFileName"];
            // Cuts at the last ".trn" in the name, which must be present; for site.trn the base is
            // "site", giving site.link, site.build and siteremcom.
            int index = tmpStr.LastIndexOf(".trn");
            _TxRxLinkFileName = String.Format("{0}.link", tmpStr.Substring(0, index));
            _TxRxBuildFileName = String.Format("{0}.build", tmpStr.Substring(0, index));

            remcomDataDir = String.Format("{0}remcom", tmpStr.Substring(0, index));

            // Check for some optional parameters
            if (objectDictionary.ContainsKey("startedFromAnotherDialog")) {
                // ErrorString is cleared only when the caller says the dialog was started from
                // another dialog.
                ErrorString = "";
                _StartedFromAnotherDialog = (bool)objectDictionary["startedFromAnotherDialog"];
                if (objectDictionary.ContainsKey("startedFromDialogName"))
                    _StartedFromDialogName = (string)objectDictionary["startedFromDialogName"];
            }
            // Set only for "LinkStudyForCPE"; it lets RunARaytraceLink try the MPT cache before
            // generating files.
            bool cpeLookup = false;
            // A type string matching no branch leaves every control enabled and _LinkDialogType
            // unchanged, the same as "LinkStudy".
            if (objectDictionary.ContainsKey("typeOfLinkToDisplay")) {
                string typeOfLinkToDisplay = (string)objectDictionary["typeOfLinkToDisplay"];
                if (typeOfLinkToDisplay == "LinkStudyForCPE") {
                    cpeLookup = true;
                } else if (typeOfLinkToDisplay == "LinkStudy") {

                    // This is okay
                } else if (typeOfLinkToDisplay == "ProfileToPoint") {
                    // A profile to a point disables antenna moves, height changes, clutter, the GE
                    // button and OK, but keeps printing, link details and the style dialog.
                    toolStripButtonShowGEarthy.Enabled = false;
                    toolStripButtonAddClutter.Enabled = false;
                    toolStripSplitButtonTxRxMove.Enabled = false;
                    toolStripMenuItemChangeTxHt.Enabled = false;
                    toolStripMenuItemChangeRxHt.Enabled = false;
                    toolStripMenuItemMinTxAGL.Enabled = false;
                    toolStripMenuItemMinRxAGL.Enabled = false;
                    toolStripMenuItemAutoAntennaAGL.Enabled = false;
                    buttonOK.Enabled = false;
                    this._LinkDialogType = LinkDialogTypeEnum.PROFILETOPOINT;
                } else if (typeOfLinkToDisplay == "LiveProfileToPoint") {
                    // The live variant also disables styling, zooming, printing, link details and
                    // propagation model changes, and hides the second and third Fresnel zones and
                    // the vertical scale.
                    toolStripButtonShowGEarthy.Enabled = false;
                    toolStripButtonAddClutter.Enabled = false;
                    toolStripSplitButtonTxRxMove.Enabled = false;
                    toolStripMenuItemChangeTxHt.Enabled = false;
                    toolStripMenuItemChangeRxHt.Enabled = false;
                    toolStripMenuItemMinTxAGL.Enabled = false;
                    toolStripMenuItemMinRxAGL.Enabled = false;
                    toolStripMenuItemAutoAntennaAGL.Enabled = false;
                    toolStripButtonStyleDialog.Enabled = false;
                    toolStripButtonZoomWith2Points.Enabled = false;
                    buttonOK.Enabled = false;
                    buttonPrint.Enabled = false;
                    buttonPrintSetup.Enabled = false;
                    _btnLinkDetails.Enabled = false;
                    _btnPropModel.Enabled = false;
                    this._LinkDialogType = LinkDialogTypeEnum.LIVEPROFILETOPOINT;
                    // set some vars for Live 
                    this._LinkStudyPrefs.ShowFresnelZoneRadiusNo2 = false;
                    this._LinkStudyPrefs.ShowFresnelZoneRadiusNo3 = false;
                    this._LinkStudyPrefs.UseVerticalScale = false;
                } else if (typeOfLinkToDisplay == "MeshProfile") {

                    // Mesh profiles disable the same controls as the live profile but add a fifth
                    // bottom panel for optional text strings.
                    toolStripButtonShowGEarthy.Enabled = false;
                    toolStripButtonAddClutter.Enabled = false;
                    toolStripSplitButtonTxRxMove.Enabled = false;
                    toolStripMenuItemChangeTxHt.Enabled = false;
                    toolStripMenuItemChangeRxHt.Enabled = false;
                    toolStripMenuItemMinTxAGL.Enabled = false;
                    toolStripMenuItemMinRxAGL.Enabled = false;
                    toolStripMenuItemAutoAntennaAGL.Enabled = false;
                    toolStripButtonStyleDialog.Enabled = false;
                    toolStripButtonZoomWith2Points.Enabled = false;
                    buttonOK.Enabled = false;
                    buttonPrint.Enabled = false;
                    buttonPrintSetup.Enabled = false;
                    _btnLinkDetails.Enabled = false;
                    _btnPropModel.Enabled = false;


                    this._LinkDialogType = LinkDialogTypeEnum.MESHPROFILE;

                    // panelBottom5 copies panelBottom4's colors, border and size and sits 5 pixels
                    // to its right, and the form grows by half a panel width; with panelBottom4 at
                    // X 10 and 200 wide, panelBottom5 lands at X 215 and the form widens by 100.
                    Point panelPt1 = panelBottom4.Location;
                    int width1 = panelBottom4.Width;
                    int height1 = panelBottom4.Height;
                    panelBottom5.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
                    panelBottom5.BackColor = panelBottom4.BackColor;
                    panelBottom5.BorderStyle = panelBottom4.BorderStyle;
                    panelBottom5.Location = new Point(panelPt1.X + panelBottom4.Width + 5, panelPt1.Y);
                    panelBottom5.Size = new System.Drawing.Size(panelBottom4.Width, panelBottom4.Height);
                    this.Controls.Add(panelBottom5);
                    Size = new Size(this.Size.Width + panelBottom4.Width / 2, this.Size.Height);

                    // vectorStrings is optional; without it the panel keeps whatever list
                    // _OptionalDisplayStrings already holds.
                    if (objectDictionary.ContainsKey("vectorStrings"))
                        _OptionalDisplayStrings = (List<string>)objectDictionary["vectorStrings"];
                    panelBottom5.Paint += new PaintEventHandler(this.PanelBottom5_Paint);
                } else if (typeOfLinkToDisplay == "SmartGridProfile") {
                    // Smart grid profiles keep the GE button, clutter, styling, printing, link
                    // details and propagation models enabled but block antenna moves, zoom and OK,
                    // and add the same fifth panel as MeshProfile.
                    toolStripButtonShowGEarthy.Enabled = true;
                    toolStripButtonAddClutter.Enabled = true;
                    toolStripSplitButtonTxRxMove.Enabled = false;
                    toolStripMenuItemChangeTxHt.Enabled = false;
                    toolStripMenuItemChangeRxHt.Enabled = false;
                    toolStripMenuItemMinTxAGL.Enabled = false;
                    toolStripMenuItemMinRxAGL.Enabled = false;
                    toolStripMenuItemAutoAntennaAGL.Enabled = false;
                    toolStripButtonStyleDialog.Enabled = true;
                    toolStripButtonZoomWith2Points.Enabled = false;
                    buttonOK.Enabled = false;
                    buttonPrint.Enabled = true;
                    buttonPrintSetup.Enabled = true;
                    _btnLinkDetails.Enabled = true;
                    _btnPropModel.Enabled = true;
                    this._LinkDialogType = LinkDialogTypeEnum.SMARTGRID;

                    Point panelPt1 = panelBottom4.Location;
                    int width1 = panelBottom4.Width;
                    int height1 = panelBottom4.Height;

                    panelBottom5.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
                    panelBottom5.BackColor = panelBottom4.BackColor;
                    panelBottom5.BorderStyle = panelBottom4.BorderStyle;
                    panelBottom5.Location = new Point(panelPt1.X + panelBottom4.Width + 5, panelPt1.Y);
                    panelBottom5.Size = new System.Drawing.Size(panelBottom4.Width, panelBottom4.Height);
                    this.Controls.Add(panelBottom5);
                    Size = new Size(this.Size.Width + panelBottom4.Width / 2, this.Size.Height);

                    if (objectDictionary.ContainsKey("vectorStrings"))
                        _OptionalDisplayStrings = (List<string>)objectDictionary["vectorStrings"];
                    panelBottom5.Paint += new PaintEventHandler(this.PanelBottom5_Paint);
                }
            }

            if (objectDictionary.ContainsKey("logoPath"))
                _logoPath = (string)objectDictionary["logoPath"];

            // Runs before the focus-link fallback further down, which is why RunARaytraceLink does
            // its own fallback to the first link.
            RunARaytraceLink(remcomDataDir, _LinkInfoList, _CommonBlocksInfo, cpeLookup);

            // The unit system is read from the map preferences once, at setup time.
            isMetric = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC);

            // The GE button is forced off whenever IsSignalPro returns false, even if a
            // display-type branch above enabled it.
            if (!ProgTypeAndOptions.IsSignalPro())
                toolStripButtonShowGEarthy.Enabled = false;

            // Each link is listed as FirstID-SecondID; the SelectedItem assignment below only
            // selects an entry if GetLinkID produces the same text.
            foreach (LinkInfo linkInfo in _LinkInfoList) {
                _tsLinkNames.Items.Add(String.Format("{0}-{1}", linkInfo.First.ID, linkInfo.Second.ID));
            }

            _XMLGroundCoverColorXML = xmlGroundCoverColorXML;
            // An empty XML string leaves _GroundCoverColorMap unset; the check list returned
            // alongside it is discarded.
            if (_XMLGroundCoverColorXML.Length > 0) {
                GetGroundCoverColorResult(_XMLGroundCoverColorXML, out _GroundCoverColorMap, out List<bool> _checkList);
            }
            // A datum missing from DatumTable falls back to WGS84.
            if (!DatumTable.TryGetValue(_ProjectedCoordSystem.Datum, out _Datum))
                _Datum = Datum.WGS84Datum;


            // The handler is hooked again only after the terrain rebuild succeeds, so any early
            // return below leaves the selection handler unhooked.
            _tsLinkNames.SelectedIndexChanged -= new System.EventHandler(this._tsLinkNames_SelectedIndexChanged); // Or else double effort up to ProcessLInkPathProfileUpdate

            // With no focus link, the first link is forward-focused and used; an empty list ends
            // setup with a message.
            LinkInfo linkInfo0 = _LinkInfoList.GetFocusLink();
            if (linkInfo0 == null) {
                if (_LinkInfoList.Count > 0) {
                    _LinkInfoList[0].SetForwardFocused(true);
                    linkInfo0 = _LinkInfoList[0];
                } else {
                    MessageBox.Show("No Links defined - No study done!");
                    return false;
                }
            }

            // The radii are copied to the chart before the per-type overrides below, which
            // therefore change only visibility and scale flags.
            linkChart1.RxDist = LinkStudyUtils.PathLengthInKM(linkInfo0);
            linkChart1.FresnelZoneRadius1 = _LinkStudyPrefs.FresnelZoneRadiusNo1;
            linkChart1.FresnelZoneRadius2 = _LinkStudyPrefs.FresnelZoneRadiusNo2;
            linkChart1.FresnelZoneRadius3 = _LinkStudyPrefs.FresnelZoneRadiusNo3;
            // For the live type these reapply the flags already set in its branch above.
            if (_LinkDialogType == LinkDialogTypeEnum.PROFILETOPOINT) {
                _LinkStudyPrefs.UseVerticalScale = false;
            }
            else if (_LinkDialogType == LinkDialogTypeEnum.LIVEPROFILETOPOINT) {
                _LinkStudyPrefs.ShowFresnelZoneRadiusNo2 = false;
                _LinkStudyPrefs.ShowFresnelZoneRadiusNo3 = false;
                _LinkStudyPrefs.UseVerticalScale = false;
            }

            string linkID = linkInfo0.GetLinkID();
            this._tsLinkNames.SelectedItem = linkID;
            FileInfo fInfo;

            // An existing link file shorter than 30 bytes is deleted before the terrain rebuild.
            if (File.Exists(_TxRxLinkFileName)) {
                fInfo = new FileInfo(_TxRxLinkFileName);
                if (fInfo.Length < 30) {
                    File.Delete(_TxRxLinkFileName);
                }
            }

            // The modulation tables and propagation models are loaded into the engine before
            // TerrainPathRebuild, which is given the same common blocks.
            if (!ALLATIA.Core.SystemInfo.AdaptiveModulationTables.InitToEngineStatic(_LteAMODList)) {
                return ErrorAndExit("Link Study not setup, Link Study not run!");
            }

            ALLATIA.Core.Studies.Fortran.PropModel.F_InitPropModels(_CommonBlocksInfo.PropModels, _CommonBlocksInfo.BuildingDbInfo, _CommonBlocksInfo.GcvrDbInfo);

            string msg = ALLATIA.Core.Studies.Fortran.Links.Link.TerrainPathRebuild(ALLATIA.Core.Studies.Fortran.Links.Link.RebuildStatus.AUTO_REBUILD, linkInfo0, _LinkGroups, _LinkReliabilityInfos,
                    _CommonBlocksInfo, out allatia.pathProfile.PathProfile termPath);

            // Any non-empty message from the rebuild aborts setup and is shown with the standard
            // suffix.
            if (msg.Length > 0)
                return ErrorAndExit(msg + "\nLink Study not setup, Link Study not run!");

            this._tsLinkNames.SelectedIndexChanged += new System.EventHandler(this._tsLinkNames_SelectedIndexChanged); // Or else double effort up to ProcessLInkPathProfileUpdate
            // The direction button shows the direction it would switch to, so a reverse-focused
            // link labels it Forward; SelectedTsbDirectionForward reads the label the same way.
            if (linkInfo0.IsReverseFocused())
                _tsbDirection.Text = "Forward";

            SetupStyleDialog();
            SetFlatOrCurvedEarth(this._LinkStudyPrefs.FlatEarth);

            SetupLocationTextLayout();
            linkChart1.TxTerrainHt = linkInfo0.First.Elevation;
            linkChart1.RxTerrainHt = linkInfo0.Second.Elevation;
            // Tx and Rx terrain heights swap for a reverse-focused link, so the chart's Tx side is
            // always the transmitting end.
            if (linkInfo0.IsReverseFocused()) {
                linkChart1.TxTerrainHt = linkInfo0.Second.Elevation;
                linkChart1.RxTerrainHt = linkInfo0.First.Elevation;
            }
            // Elevations are multiplied by the number of feet in a metre when English units are
            // selected.
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH) { // Convert to English units
                linkChart1.TxTerrainHt = linkChart1.TxTerrainHt * 3.280839895013123;
                linkChart1.RxTerrainHt = linkChart1.RxTerrainHt * 3.280839895013123;
            }

            // Write out the terrain path file(s) to windows *******
            TerrainPathFile terrainPath = new TerrainPathFile(_TxRxLinkFileName, linkInfo0.ObstacleList, linkInfo0.IsForwardFocused());
            // The terrain path file is written only when the link carries user obstacles; its
            // direction comes from the forward-focus flag.
            if (terrainPath.UserObstacleCount > 0)
                terrainPath.WriteFile();
            // ErrorAndExit's result is returned directly, so setup reports the failure through it.
            if (!UpdateChartFromFileAndButtons())
                return ErrorAndExit("Link Study failed!\nLink Study not run!");

            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one; each checks its own
            // viewer service, and when that is up the selection handler runs once by hand, since
            // it was unhooked while the initial selection was set.
            if (IntPtr.Size == 8 && ALLATIA.Util.Comm.SPCommService.SPServer.IsAvailable()) {
                _tsLinkNames_SelectedIndexChanged(null, null);
            } else if (IntPtr.Size == 4 && GE_IsAvailable()) {
                _tsLinkNames_SelectedIndexChanged(null, null);
            }
            return true;
        }

        /// <summary>
        /// Generates ray-tracing input files for the focus link, or the first link, only when its
        /// propagation model is the ray-tracing type checked below. With CPE lookup it first tries
        /// the MPT cache and stops there when grid data is available from it; otherwise it uses the
        /// building floorplan and wall material files from the common blocks.
        /// </summary>
        private static void RunARaytraceLink(string remcomDataDir, LinkInfoList _LinkInfoList, CommonBlocksInfo _CommonBlocksInfo, bool CPELookup) {
            // Image up a Link to pass to runARaytraceLink
            LinkInfo linkInfo = _LinkInfoList.GetFocusLink() ?? (_LinkInfoList.Count > 0 ? _LinkInfoList[0] : null);
            if (linkInfo == null) return;
            ALLATIA.Core.PropModel.PropModel propModel =
                _CommonBlocksInfo.PropModels.GetOneBasedPropModel((int)linkInfo.First.PropagationGroup);
            if (propModel.ModelType != ALLATIA.Core.PropModel.PropModel.PropModelType.PMT_REMCOM_X3D_RAY_TRACING) return;

            if (CPELookup) {
                if (Remcom.CanGetGridDataFromMPT(linkInfo)) {
                    Remcom.GenerateLinkFilesFromMPTCache(remcomDataDir, linkInfo);
                    return;
                }
            }

            // add the files for this Link not generated by the cinterface CPE GridData function
            string dbBFouts = _CommonBlocksInfo.BuildingDbInfo.BuildingFloorplanDatabasePath;
            string dbWMouts = _CommonBlocksInfo.BuildingDbInfo.WallMaterialTypeDataFilename;
            LatLong latLong = new LatLong(linkInfo.First.Longitude, linkInfo.First.Latitude);
            LatLong rxLatLong = new LatLong(linkInfo.Second.Longitude, linkInfo.Second.Latitude);
            var propGroup = linkInfo.First.PropagationGroup;
            Remcom.GenerateLinkFiles(propModel, remcomDataDir, dbBFouts, dbWMouts, linkInfo);
        }

        public void ShowGEButton(bool bShow) {
            toolStripButtonShowGEarthy.Visible = bShow;
        }

        /// <summary>
        /// Renders the chart through LinkChart at its on-screen width and height with a factor of
        /// 4.
        /// </summary>
        public Bitmap ChartBitmapHiResolution {
            get {
                return linkChart1.GetGraphicBitMap(linkChart1.Width, linkChart1.Height, 4f);
            }
        }

        /// <summary>
        /// Returns a new Bitmap of the chart at screen resolution on each call; the caller owns it
        /// and should dispose it.
        /// </summary>
        public Bitmap ChartBitmap {
            get {
                Bitmap memoryImage = new Bitmap(linkChart1.Width, linkChart1.Height);
                linkChart1.DrawToBitmap(memoryImage, new System.Drawing.Rectangle(0, 0, linkChart1.Width, linkChart1.Height));
                return memoryImage;
            }
        }

        public string SelectedTsLinkName {
            // The getter requires an item to be selected in the link list.
            get { return this._tsLinkNames.SelectedItem.ToString(); }
            set { this._tsLinkNames.SelectedItem = value; }
        }

        /// <summary>
        /// True when the button reads "Reverse", which means the link is currently forward.
        /// </summary>
        public bool SelectedTsbDirectionForward { get { return this._tsbDirection.Text == "Reverse"; } }
    }
}
