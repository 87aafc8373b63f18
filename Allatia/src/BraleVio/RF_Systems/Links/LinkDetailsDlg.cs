/*
 * Edits one radio link's two ends in a grid, with one column per end. The constructor turns the
 * passed link into XML and reads it back into a new LinkInfo, the only entry of _LinkInfoList. It
 * loads the antenna, transmitter, receiver and line libraries for their type names, builds the
 * filter tabs and group colours from saved options, and hooks the grid's update delegates. Grid
 * rows fall into six groups set by fixed first-row indices. RowGroup maps a row to its group, and
 * the tab filter, header colours and direction greying all rely on that mapping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ALLATIA.Core;
using ALLATIA.Core.DataGrid;
using ALLATIA.Core.EquipmentList;
using ALLATIA.Core.GeoMap;
using ALLATIA.Core.Link;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.Studies;
using ALLATIA.Core.SystemInfo._1G2G3G;
using ALLATIA.Core.Tx;
using ALLATIA.Geo;
using ALLATIA.Geo.LatLng;

using BraleVio.Studies.Link;
using BraleVio.Studies.PropagationModels;
using static ALLATIA.Core.Studies.Fortran.Global;

namespace BraleVio.RF_Systems.Links
{
    /// <summary>
    /// Grid editor of one link's parameters, both ends side by side. The link passed in is edited
    /// through a copy, which is written back into it on OK.
    /// </summary>
    public partial class LinkDetailsDlg : Form
    {
        /// <summary>
        /// What the dialog passes on when it starts a link study of the current link.
        /// </summary>
        public class LinkStudyData
        {
            /// <summary>
            /// Filled by the caller; the study button is enabled only when this object and its
            /// objectDictionary are both non-null.
            /// </summary>
            public Dictionary<string, object> objectDictionary;
            public SiteInfoList siteList;
            public Dictionary<PropagationModelsDlg.ClassType, Dictionary<int, List<int>>> propModelIndexList;
            public StudyPrefs studyPrefs;
            public ALLATIA.Core.Link.LinkStudyPrefs linkStudyPrefs;
            public LinkLabels linkLabels;
            public string xmlGroundCoverColorXML = "";
            public SystemTypeInfos g12SystemTypeInfos;
            public SystemTypeInfos g3SystemTypeInfos;
        }

        /// <summary>
        /// Hides the rows that do not belong to the group named by a filter tab. Rows it hid are
        /// shown again before the next filter, rows hidden by the grid itself stay hidden.
        /// </summary>
        class RowGroupFilter
        {
            /// <summary>
            /// Rows this filter hid, so that they can be made visible again before the next filter;
            /// rows hidden by anything else are never recorded.
            /// </summary>
            List<int> _HiddenRows = new List<int>();

            public void FilterRows(string tabName, DataGridView grid)
            {
                // Indices beyond the current row count are skipped, since rows recorded earlier
                // may no longer exist.
                foreach (int row in _HiddenRows)
                    if (row < grid.Rows.Count) grid.Rows[row].Visible = true;
                _HiddenRows.Clear();

                // The tab's position minus one is its group: "TX Antenna" is at index 3, giving
                // group 2, so only rows 25 to 36 stay visible. "All" gives -1, and an unknown name
                // gives -2; both return after the rows have been restored.
                int group = Array.IndexOf(FILTER_NAMES, tabName) - 1;
                if (group < 0) return;
                // WinForms will not hide the row holding the current cell, so the current cell is
                // cleared first.
                grid.CurrentCell = null;
                for (int row = 0; row < grid.Rows.Count; row++)
                {
                    // Only rows that are still visible are hidden and recorded, so rows hidden
                    // before the filter stay hidden when it is lifted.
                    if (RowGroup(row) != group && grid.Rows[row].Visible)
                    {
                        grid.Rows[row].Visible = false;
                        _HiddenRows.Add(row);
                    }
                }
            }
        }

        const double ANTENNA_GAIN_LOWER_LIMIT = -50.0;
        const double ANTENNA_GAIN_UPPER_LIMIT = 100.0;
        const double TOTAL_POWER_LOWER_LIMIT = -200.0;
        const double TOTAL_POWER_UPPER_LIMIT = 200.0;
        const double TOTAL_ERP_LOWER_LIMIT = -200.0;
        const double TOTAL_ERP_UPPER_LIMIT = 200.0;
        const double MIN_ELEVATION = -500.0;
        const double MAX_ELEVATION = 9000.0;

        /// <summary>
        /// Filter tabs; after "All" they follow the row groups of RowGroup and the colour buttons.
        /// </summary>
        static readonly string[] FILTER_NAMES = { "All", "Site Details", "Study Options", "TX Antenna", "TX Parameters", "RX Antenna", "RX Parameters" };

        /// <summary>
        /// First row of each group (see RowType): site details, study options, TX antenna, TX
        /// parameters, RX antenna, RX parameters.
        /// </summary>
        static readonly int[] GROUP_FIRST_ROWS = { 0, 22, 25, 37, 53, 72 };

        /// <summary>
        /// Walks down from the last group to the first start that is not past the row. For row 40,
        /// the starts 72 and 53 are too high and 37 fits, so the row is in group 3 (TX Parameters).
        /// Any row from 72 on is in group 5.
        /// </summary>
        static int RowGroup(int row)
        {
            int group = GROUP_FIRST_ROWS.Length - 1;
            while (row < GROUP_FIRST_ROWS[group]) group--;
            return group;
        }

        /// <summary>
        /// Win32 INI reader that fills returnedString with at most size characters.
        /// </summary>
        [DllImport("Kernel32.dll")]
        static extern void GetPrivateProfileString(StringBuilder appName, StringBuilder keyName,
            StringBuilder defaultVal, StringBuilder returnedString, int size, StringBuilder fileName);

        [DllImport("ALLATIADialogs.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool DisplayAntennaPatternDlg(int hWnd, StringBuilder filename, bool bBrowseOK, StringBuilder newFilename);

        /// <summary>
        /// Link whose values the grid shows; the coordinate, base-station and azimuth helpers all
        /// read it.
        /// </summary>
        LinkInfo _CurLinkInfo = null;
        /// <summary>
        /// Link passed in, which receives the edits of the copy on OK.
        /// </summary>
        LinkInfo _OriginalLinkInfo = null;
        LinkInfoList _LinkInfoList = new LinkInfoList();
        LinkGroups _LinkGroups = null;
        LinkStudyData _LinkStudyData = null;
        LinkStudyDialog _LinkStudyDialog = null;
        ProjectedCoordinateSystem _ProjCoordSys = null;
        allatia.geoMap.Datum _Datum = null;
        CommonBlocksInfo _CommonBlocksInfo = null;
        RFGroupsContainer _RFGroups = null;
        RFEquipmentListInfo _EquipmentList = null;
        LinkDetailsOptions _LinkDetailsOptions = null;
        ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE _LteAMODList = null;
        string _DbClutterAttenuationFile = "";

        List<string> _PropModelNames = new List<string>();
        List<string> _AntennaTypeNames = new List<string>();
        List<string> _TransmitTransmitterTypeNames = new List<string>();
        List<string> _ReceiveTransmitterTypeNames = new List<string>();
        List<string> _TransmitLineTypeNames = new List<string>();
        List<string> _LinkRelNames = new List<string>();

        TransmissionLineLibrary _LineLibrary;
        TxLibrary _TxLibrary;
        RxLibrary _RxLibrary;
        AntennaLibrary _AntennaLibrary;

        /// <summary>
        /// Stays true until the constructor has selected the first link name.
        /// </summary>
        bool _bInStartup = true;
        bool _bPropModelsUpdated = false;
        RowGroupFilter _RowFilter = new RowGroupFilter();

        public LinkDetailsDlg(LinkInfo linkInfo, CommonBlocksInfo commonBlocksInfo, RFGroupsContainer rfGroups,
            RFEquipmentListInfo equipmentList, List<string> linkRelNames, LinkStudyData linkStudyData,
            ProjectedCoordinateSystem projCoordSys, LinkDetailsOptions linkDetailsOptions,
            ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE lteAMODList, string dbClutterAttenuationFile)
        {
            InitializeComponent();

            _OriginalLinkInfo = linkInfo;
            _CommonBlocksInfo = commonBlocksInfo;
            _RFGroups = rfGroups;
            _EquipmentList = equipmentList;
            _LinkRelNames = linkRelNames;
            _LinkStudyData = linkStudyData;
            _ProjCoordSys = projCoordSys;
            _LinkDetailsOptions = linkDetailsOptions;
            _LteAMODList = lteAMODList;
            _DbClutterAttenuationFile = dbClutterAttenuationFile;

            // The dialog edits a copy; OK writes it back into the link passed in.
            XmlDocument doc = new XmlDocument();
            // The node is never attached to doc; it only holds the element WriteXML adds, which is
            // read back as FirstChild. The grid then edits this new object rather than the passed
            // one.
            XmlNode listNode = doc.CreateNode(XmlNodeType.Element, "LinkInfoList", null);
            linkInfo.WriteXML(listNode);
            LinkInfo copy = new LinkInfo();
            copy.ReadXML(listNode.FirstChild);
            _LinkInfoList.Add(copy);

            // Falls back to an empty group list when the container has no "LINKS" entry; "as"
            // yields null if the entry is of another type.
            _LinkGroups = _RFGroups.ContainsKey("LINKS") ? _RFGroups["LINKS"] as LinkGroups : new LinkGroups();
            // Unknown datum names fall back to WGS84.
            if (!allatia.geoMap.DatumTable.TryGetValue(_ProjCoordSys.Datum, out _Datum))
                _Datum = allatia.geoMap.Datum.WGS84Datum;

            foreach (PropModel propModel in _CommonBlocksInfo.PropModels)
                _PropModelNames.Add(propModel.MethodName);

            _AntennaLibrary = new AntennaLibrary(_EquipmentList.AntennaPatternLibraryFile, false);
            _AntennaTypeNames = _AntennaLibrary.Names;
            _TxLibrary = new TxLibrary(_EquipmentList.BaseHubLinkTxEquipmentListFile, false);
            _TransmitTransmitterTypeNames = _TxLibrary.Names;
            _RxLibrary = new RxLibrary(_EquipmentList.BaseHubLinkRxEquipmentListFile, false);
            _ReceiveTransmitterTypeNames = _RxLibrary.Names;
            _LineLibrary = new TransmissionLineLibrary(_EquipmentList.TxLineWaveguideListFile, false);
            _TransmitLineTypeNames = _LineLibrary.GetLineTypeNames();

            // Tabs are added in FILTER_NAMES order, so a tab's text gives back its group through
            // Array.IndexOf in RowGroupFilter.
            foreach (string filterName in FILTER_NAMES)
                _tabFilter.TabPages.Add(filterName);
            // Button order matches the order of the groups in GROUP_FIRST_ROWS, so index i colours
            // group i.
            Button[] colorButtons = { _btnSiteDetailsColor, _btnStudyOptionsColor, _btnTxAntennaColor, _btnTxParmsColor, _btnRxAntennaColor, _btnRxParms };
            if (_LinkDetailsOptions != null)
            {
                // Only as many colours as both lists hold are applied; the remaining buttons keep
                // their designer colour.
                for (int i = 0; i < colorButtons.Length && i < _LinkDetailsOptions.Colors.Count; i++)
                    colorButtons[i].BackColor = _LinkDetailsOptions.Colors[i];
                // A saved filter name selects its tab; if no tab text matches, the default
                // selection stays.
                foreach (TabPage page in _tabFilter.TabPages)
                    if (page.Text == _LinkDetailsOptions.FilterName) _tabFilter.SelectedTab = page;
                // "-->" maps to index 1 and "<--" to index 2; any other saved text maps to index
                // 0, where UpdateLinkDirection greys nothing.
                _cmbLinkDirection.SelectedIndex = (_LinkDetailsOptions.Direction == "-->") ? 1 : (_LinkDetailsOptions.Direction == "<--") ? 2 : 0;
            }
            else
                _cmbLinkDirection.SelectedIndex = 0;

            for (int i = 0; i < _LinkGroups.Count; i++)
                _lbcxLinkGroups.Items.Add(((LinkGroup)_LinkGroups[i]).Name);

            _dgvLinkDetails.UpdateCheckBoxDelegate = UpdateForCheckBox;
            _dgvLinkDetails.UpdateComboBoxDelegate = UpdateForComboBox;
            _dgvLinkDetails.UpdateNumericCellDelegate = UpdateForNumericCell;
            _dgvLinkDetails.UpdateButtonCellDelegate = UpdateForButtonCell;

            foreach (LinkInfo info in _LinkInfoList)
                _lbLinkNames.Items.Add(info.GetLinkID());
            // The list holds just the one copied link, so index 0 always exists.
            _lbLinkNames.SelectedIndex = 0;
            // Cleared only after the first selection, so handlers that check the flag can tell the
            // initial load from a user change.
            _bInStartup = false;
        }

        /// <summary>
        /// Whether the dialog changed the propagation models through the link study it started.
        /// </summary>
        public bool PropModelsUpdated { get { return _bPropModelsUpdated; } }

        /// <summary>
        /// Both link ends, First then Second, in the order of the grid columns.
        /// </summary>
        List<LatLngHeightPt> GetCoordPairs()
        {
            // Holds the heights as Elevation values, in the same order as GetBaseStationInfos.
            return new List<LatLngHeightPt>
            {
                new LatLngHeightPt(_CurLinkInfo.First.Latitude, _CurLinkInfo.First.Longitude, _CurLinkInfo.First.Elevation),
                new LatLngHeightPt(_CurLinkInfo.Second.Latitude, _CurLinkInfo.Second.Longitude, _CurLinkInfo.Second.Elevation)
            };
        }

        List<BaseStationInfo> GetBaseStationInfos()
        {
            return new List<BaseStationInfo> { _CurLinkInfo.First.GetBaseStationInfo(), _CurLinkInfo.Second.GetBaseStationInfo() };
        }

        /// <summary>
        /// Path azimuth (degrees from the First end) and length (km, or miles in English units).
        /// </summary>
        void UpdateAzimuthAndPath()
        {
            double azimuth, distanceKm;
            allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(_CurLinkInfo.First.Latitude, _CurLinkInfo.First.Longitude,
                _CurLinkInfo.Second.Latitude, _CurLinkInfo.Second.Longitude, out azimuth, out distanceKm);
            // NumericUpDown throws on values outside its range, so the azimuth is clamped to 0 to
            // 360 first.
            _nudAzimuth.Value = (decimal)Math.Min(Math.Max(azimuth, 0.0), 360.0);
            // The converted distance is capped at the control's maximum for the same reason.
            _nudPathLength.Value = Math.Min((decimal)(distanceKm * MapPrefInfo.KM_TO_MI), _nudPathLength.Maximum);
        }

        /// <summary>
        /// A link study can only be started when the caller gave the study's start-up data; the
        /// link study itself passes none, as it is already showing the link.
        /// </summary>
        void UpdateControlsForTemplate()
        {
            _btnRunLinkStudy.Enabled = _LinkStudyData != null && _LinkStudyData.objectDictionary != null;
        }

        /// <summary>
        /// With one direction chosen, the receive rows of the transmitting end and the transmit
        /// rows of the receiving end are shown greyed.
        /// </summary>
        void UpdateLinkDirection()
        {
            int dir = _cmbLinkDirection.SelectedIndex;
            // Starts at the first TX antenna row; the site and study-option rows above it belong
            // to neither direction.
            for (int row = GROUP_FIRST_ROWS[2]; row < _dgvLinkDetails.Rows.Count; row++)
            {
                // Rows 25 to 52 are transmit rows, and rows from 53 on are receive rows.
                bool bTxRow = row < GROUP_FIRST_ROWS[4];
                for (int col = 0; col < 2; col++)
                {
                    // With index 1, column 0 keeps only its transmit rows and column 1 only its
                    // receive rows. For example, row 60 in column 0 is greyed, while row 30 in
                    // column 1 is greyed. Index 2 swaps the columns, and index 0 greys nothing.
                    bool bUnused = (dir == 1 && (col == 0) != bTxRow) || (dir == 2 && (col == 1) != bTxRow);
                    DataGridViewCell cell = _dgvLinkDetails.Rows[row].Cells[col];
                    // Read-only cells keep their own colour.
                    if (!cell.ReadOnly)
                        cell.Style.ForeColor = bUnused ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
                }
            }
        }

        void UpdateRowColors()
        {
            Button[] colorButtons = { _btnSiteDetailsColor, _btnStudyOptionsColor, _btnTxAntennaColor, _btnTxParmsColor, _btnRxAntennaColor, _btnRxParms };
            foreach (DataGridViewRow row in _dgvLinkDetails.Rows)
                row.HeaderCell.Style.BackColor = colorButtons[RowGroup(row.Index)].BackColor;
        }

        private void _cmbLinkDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLinkDirection();
        }

        private void _tabFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateFiltersByTab();
        }

        private void _btnGroupColor_Click(object sender, EventArgs e)
        {
            // The handler is shared by the group colour buttons; the button that was clicked is
            // the one recoloured.
            Button button = (Button)sender;
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = button.BackColor;
                // Cancelling leaves the colour as it was and skips the repaint.
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                button.BackColor = dlg.Color;
            }
            UpdateRowColors();
        }
    }
}
