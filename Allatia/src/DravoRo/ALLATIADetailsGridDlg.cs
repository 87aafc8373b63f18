/*
 * Base dialog for viewing and editing site, sector, channel or CPE records in an editable grid,
 * with optional RF templates, RF groups, group filtering and CSV/KML import or CSV/MIF export. On
 * Load it parses the map-preference XML and the data XML (read from a file for the four site and
 * CPE classes, and from XML text otherwise). It then lets the derived class build columns and rows
 * through InitMe, copies the column definitions to the grid and fills coordinate cells from
 * m_CoordData, which AddCoordData fills or SetCoordData replaces. Group actions go through
 * m_RFGroups, and the selected group becomes a grid filter through CreateGroupFilter. On OK the
 * loaded node goes to UpdateXMLData and is then saved to the file or returned as text through
 * UpdatedXML; Cancel calls UpdateXMLData with null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using ALLATIA.Util;
using ALLATIA.Core;
using ALLATIA.Core.Flattened;
using ALLATIA.Core.GeoMap;
using ALLATIA.WinUtil;
using System.Threading;
using System.Xml;
using System.Globalization;
using System.Data.SqlClient;

namespace DravoRo
{
    /// <summary>
    /// This form is used for entry/editing/viewing of site information
    /// </summary>
    public abstract partial class ALLATIADetailsGridDlg : Form
    {
        /// <summary>
        /// Keep a valid mapPref validatePref on the top level so that sub_dialogs (CreateNewGroup) can get the current info.
        /// </summary>
        protected MapPrefInfo m_MapPrefInfo = MapPrefInfo.GetInstance();

        /// <summary>
        /// This is where displayed data is stored
        /// </summary>
        protected SyleRa.GridInfoData m_Details = new SyleRa.GridInfoData();
        /// <summary>
        /// Set during Load when at least one non-empty template name exists; the grid-panel toggle
        /// uses it to put the grid at Y 41 (below the template picker) or Y 15 (no picker).
        /// </summary>
        private bool m_bHasTemplates = false;

        protected WaitDlg waitDlg;
        /// <summary>
        /// Left null by this class; Load reads it, and while it is null the Groups and Filtering
        /// tabs and the group controls are removed. A derived class must assign it before the Load
        /// event for the group UI to stay.
        /// </summary>
        protected RFGroups m_RFGroups;
        /// <summary>
        /// Ensures the illegal-character warning in AddCoordData is shown at most once per dialog
        /// instance, however many names are converted.
        /// </summary>
        private bool m_bDisplayedConvertMessage = false;
        /// <summary>
        /// Both flags are read only once, in Load, to show or hide the MIF export and KML import
        /// buttons, so they must be set before the form loads.
        /// </summary>
        protected bool _bAllowMifExport;
        protected bool _bAllowKMLImport;

        /// <summary>
        /// Coordinate cache keyed by record name; each inner dictionary holds only the keys for the
        /// current DataEntryDisplay (for example "X"/"Y" or "LatDeg"/"LatMin"/"LatSec"/...). Load
        /// copies these values into the matching grid cells.
        /// </summary>
        Dictionary<string, Dictionary<string, double>> m_CoordData =
            new Dictionary<string, Dictionary<string, double>>();

        /// <summary>
        /// Replaces the cache reference, so the caller and the dialog then share one dictionary;
        /// ResetCoordData and the OK button clear that shared instance.
        /// </summary>
        public void SetCoordData(Dictionary<string, Dictionary<string, double>> coordData)
        {
            m_CoordData = coordData;
        }

        public Dictionary<string, Dictionary<string, double>> GetCoordData()
        {
            return m_CoordData;
        }

        /// <summary>
        /// Clears the current dictionary in place rather than allocating a new one, so a dictionary
        /// handed in through SetCoordData is emptied as well.
        /// </summary>
        protected void ResetCoordData()
        {
            m_CoordData.Clear();
        }

        /// <summary>
        /// This is the file name used to pull in data
        /// </summary>
        string m_XML_Filename = "";
        private string m_MapPrefXML = "";
        /// <summary>
        /// Write-only; Load parses the value as XML text (not a file name) and, if it is non-blank,
        /// feeds it to m_MapPrefInfo.ReadXML.
        /// </summary>
        public string MapPrefXML
        {
            set { m_MapPrefXML = value; }
        }

        /// <summary>
        /// Set by the OK button: for the site and CPE classes it holds the data file name that was
        /// rewritten, for other classes the OuterXml of the edited node, or empty if nothing was
        /// loaded.
        /// </summary>
        string m_UpdatedDetailsXML = "";

        public string UpdatedXML()
        {
            return m_UpdatedDetailsXML;
        }

        /// <summary>
        /// Chooses which coordinate columns AddCoordSysColumns shows, which keys AddCoordData
        /// stores and which cells Load fills; change it before Load for it to affect the grid.
        /// </summary>
        protected ProjectedCoordinateSystem.DataEntryDisplayTypes m_DataEntryDisplay = ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DECIMAL_DEGREES;

        public ProjectedCoordinateSystem.DataEntryDisplayTypes DataEntryDisplay
        {
            get { return m_DataEntryDisplay; }
            set { m_DataEntryDisplay = value; }
        }

        protected string m_GroupsXML = "";

        public string GroupsXML
        {
            get { return m_GroupsXML; }
            set { m_GroupsXML = value; }
        }

        /// <summary>
        /// The accessors below return these same list instances, so anything a derived class adds
        /// later is visible to a caller holding the list.
        /// </summary>
        protected List<string> m_AddedXML = new List<string>();
        protected List<string> m_DeletedXML = new List<string>();

        public List<string> AddedXML()
        {
            return m_AddedXML;
        }

        public List<string> DeletedXML()
        {
            return m_DeletedXML;
        }

        protected SyleRa.Grid_Stuff.ALLATIA_Grid DetailsGrid
        {
            get { return m_DetailsGrid; }
        }

        protected ListBox ListBoxGroups
        {
            get { return m_LBGroups; }
        }

        /// <summary>
        /// Input for LoadXML, which passes it to InitXMLNode on the dialog it is given.
        /// </summary>
        protected XmlNodeList xmlChildrenNode = null;
        /// <summary>
        /// This is the possible sector templates
        /// </summary>
        string[] m_XMLTemplates = null;

        /// <summary>
        /// Parallel to m_XMLTemplates: the template picker shows these names and its SelectedIndex
        /// is used as the index into m_XMLTemplates.
        /// </summary>
        string[] m_XMLTemplateNames = null;
        /// <summary>
        /// Applied in Load only when it lies in 0..Length-1 of the name array; -1 or any
        /// out-of-range value keeps the first template selected.
        /// </summary>
        private int _PreSelectedTemplate = -1; 

        /// <summary>
        /// Fully qualified name of the flattened record type; PrepareXML, Load, AddCoordData, the
        /// OK button and the import calls compare it against literal class names to choose XML
        /// navigation, name rules and save mode.
        /// </summary>
        string m_DataBoundClass = "";

        /// <summary>
        /// Used to initialize this dialog with the required resources
        /// </summary>
        /// <param name="dataBoundClass"></param>
        public ALLATIADetailsGridDlg(string dataBoundClass)
        {
            // Leaves the template arrays null and the projection pointer zero; a derived class
            // using this constructor must call InitData before Load, since Load reads
            // m_XMLTemplateNames.Length directly.
            m_DataBoundClass = dataBoundClass;
            InitializeComponent();
            // Recorded straight after InitializeComponent, so it is the OK button's designer
            // location before any resizing done by this class.
            m_OKBtnLocation = m_BtnOK.Location;
            m_DetailsGrid.CppProjectionPtr = IntPtr.Zero;

            // Get global DPI setting for scaling
            Graphics g = this.CreateGraphics();
            // DpiX/DpiY of the form's drawing surface; dpiScaleX/dpiScaleY divide by 96, so a 96
            // DPI display means no scaling and Load and the panel toggle use fixed designer
            // coordinates in that case.
            try
            {
                m_dpiX = g.DpiX;
                m_dpiY = g.DpiY;
            }
            finally
            {
                g.Dispose();
            }
        }

        /// <summary>
        /// Full initialisation: xmlFilename is a file path for the site and CPE classes and XML
        /// text otherwise (see PrepareXML); cppProjection defaults to a zero pointer.
        /// </summary>
        public ALLATIADetailsGridDlg(string xmlFilename, string[] xmlTemplateNames, string[] xmlTemplates, int preselectedTemplate, 
                                string dataBoundClass, IntPtr cppProjection = new IntPtr())
        {
            m_XML_Filename = xmlFilename;
            m_XMLTemplates = xmlTemplates;
            m_XMLTemplateNames = xmlTemplateNames;
            _PreSelectedTemplate = preselectedTemplate; 
            m_DataBoundClass = dataBoundClass;
            InitializeComponent();
            m_OKBtnLocation = m_BtnOK.Location;
            m_DetailsGrid.CppProjectionPtr = cppProjection;

            // Get global DPI setting for scaling
            Graphics g = this.CreateGraphics();
            try
            {
                m_dpiX = g.DpiX;
                m_dpiY = g.DpiY;
            }
            finally
            {
                g.Dispose();
            }
        }

        /// <summary>
        /// Sets the same data and template fields as the full constructor for a dialog built with
        /// the short one; the preselected template and projection pointer are left as they were.
        /// </summary>
        protected void InitData(string xmlFilename, string[] xmlTemplateNames, string[] xmlTemplates, int preselectedTemplate)
        {
            m_XML_Filename = xmlFilename;
            m_XMLTemplates = xmlTemplates;
            m_XMLTemplateNames = xmlTemplateNames;

        }

        /// <summary>
        /// Converts a 96 DPI design value to the current DPI, truncating: at 120 DPI, 180 becomes
        /// (180*120)/96 = 225 and 1009 becomes 1261.
        /// </summary>
        private int dpiScaleX(int x)
        {
            return (int)((x * m_dpiX) / 96);
        }

        private int dpiScaleY(int y)
        {
            return (int)((y * m_dpiY) / 96);
        }

        /// <summary>
        /// May be implemented in derived class to enable data service
        /// </summary>
        protected virtual void SendMyRESTfulData()
        { }

        /// <summary>
        /// Adds the full coordinate column block at startIndex..startIndex+16 for every display
        /// type and passes, as the last argument, a flag that is true only for the columns of the
        /// current display type. For UTM_COORDS that is Zone, East and North; for
        /// AUSTRALIAN_MAP_GRID Zone, East and South; for UK_COORDS Zone Letters, East and North.
        /// Load later addresses these cells by the same names without spaces, such as
        /// "LatitudeDegrees".
        /// </summary>
        protected void AddCoordSysColumns(int startIndex)
        {
            // bLLDecDeg is true for LAT_LONG_DEG_MIN_SEC and bLLDecMinutes for
            // LAT_LONG_DEG_MIN_THOUSANDS; Latitude and Longitude get true only when none of the
            // six flags is set, which is the decimal-degree case.
            bool bLLDecDeg = m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC;
            bool bLLDecMinutes = m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS;
            bool bProjection = m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY;
            bool bUSNationalGrid = m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS;
            bool bAU = m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID;
            bool bUK = m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS;

            m_Details.AddNumericColumn("Latitude", -90, 90, 6, 5, false, startIndex, !(bProjection) && !(bLLDecDeg) && !(bLLDecMinutes) && !(bUSNationalGrid) && !(bAU) && !(bUK));
            m_Details.AddNumericColumn("Longitude", -180, 180, 6, 5, false, startIndex + 1, !(bProjection) && !(bLLDecDeg) && !(bLLDecMinutes) && !(bUSNationalGrid) && !(bAU) && !(bUK));

            m_Details.AddNumericColumn("X", -9999, 9999, 4, 5, false, startIndex + 2, bProjection);
            m_Details.AddNumericColumn("Y", -9999, 9999, 4, 5, false, startIndex + 3, bProjection);

            #region Degrees, Minutes, Seconds

            // Degrees columns are shared by both degree-minute formats; Minutes and Seconds belong
            // to LAT_LONG_DEG_MIN_SEC only, and Minute Thousands to LAT_LONG_DEG_MIN_THOUSANDS
            // only.
            m_Details.AddNumericColumn("Latitude Degrees", -89, 89, 0, 5, false, startIndex + 4, bLLDecDeg || bLLDecMinutes);
            m_Details.AddNumericColumn("Latitude Minutes", 0, 59, 0, 5, false, startIndex + 5, bLLDecDeg);
            m_Details.AddNumericColumn("Latitude Seconds", 0, 59.99, 2, 5, false, startIndex + 6, bLLDecDeg);
            m_Details.AddNumericColumn("Latitude Minute Thousands", 0, 59.999, 3, 5, false, startIndex + 7, bLLDecMinutes);

            m_Details.AddNumericColumn("Longitude Degrees", -179, 179, 0, 5, false, startIndex + 8, bLLDecDeg || bLLDecMinutes);
            m_Details.AddNumericColumn("Longitude Minutes", 0, 59, 0, 5, false, startIndex + 9, bLLDecDeg);
            m_Details.AddNumericColumn("Longitude Seconds", 0, 59.99, 2, 5, false, startIndex + 10, bLLDecDeg);
            m_Details.AddNumericColumn("Longitude Minute Thousands", 0, 59.999, 3, 5, false, startIndex + 11, bLLDecMinutes);

            #endregion

            // The Zone column gets different numeric arguments for the Australian grid (31 to 60)
            // than for every other type (-60 to 60), but it sits at the same index either way.
            if (bAU)
            {
                m_Details.AddNumericColumn("Zone", 31, 60, 0, 1, false, startIndex + 12, bAU);
            }
            else
            {
                m_Details.AddNumericColumn("Zone", -60, 60, 0, 1, false, startIndex + 12, bUSNationalGrid);
            }
            // The choices come from CoordSysFlattened.UKCodes; Load writes a code string from
            // CoordSysFlattened.GetCode into this column.
            m_Details.AddComboBoxColumn("Zone Letters", CoordSysFlattened.UKCodes, false, startIndex + 13, bUK );
            #region East North/South

            // Only the numeric arguments for East and North change between these branches; the
            // flag arguments are the same expressions in all three.
            if (bUSNationalGrid)
            {
                m_Details.AddNumericColumn("East", 165000, 850000, 1, 10, false, startIndex + 14, bUSNationalGrid || bAU || bUK);
                m_Details.AddNumericColumn("North", 0, 9999999, 1, 10, false, startIndex + 15, bUSNationalGrid || bUK);
            }
            else if (bAU)
            {
                m_Details.AddNumericColumn("East", -9999999, 9999999, 1, 10, false, startIndex + 14, bUSNationalGrid || bAU || bUK);
                m_Details.AddNumericColumn("North", 0, 99999.9, 1, 10, false, startIndex + 15, bUSNationalGrid || bUK);
            }
            else
            {
                m_Details.AddNumericColumn("East", 0, 99999.9, 1, 10, false, startIndex + 14, bUSNationalGrid || bAU || bUK);
                m_Details.AddNumericColumn("North", 0, 99999.9, 1, 10, false, startIndex + 15, bUSNationalGrid || bUK);
            }

            // South is shown only for the Australian grid, where Load fills it from the "South"
            // cache key instead of "North".
            m_Details.AddNumericColumn("South", 0, 9999999, 1, 10, false, startIndex + 16, bAU);
            #endregion
            // ObjectState is appended after the coordinate block with -1 instead of an explicit
            // column index.
            m_Details.AddTextColumn("ObjectState", 30, true, -1, false);
        }
        #region For Import/Export

        /// <summary>
        /// Returns null for a null or blank input. With bFilename true the argument is a file path;
        /// otherwise it is the XML text itself. In file mode the reader skips to the first
        /// "Talvania" element. For the three site and sector classes it then moves on to
        /// "Transmitters", and for the CPE class to "CPEs". For any other class it stays on
        /// "Talvania", so that whole element is returned.
        /// </summary>
        protected XmlNode PrepareXML(string xmlString, bool bFilename)
        {
            // A blank map-preference or data string is a normal case: Load then passes null to
            // InitMe.
            if (string.IsNullOrWhiteSpace(xmlString))
            {
                return null;
            }

            XmlReader myReader = null;
            StreamReader fin = null;
            StringReader stbin = null;
         
            Encoding oldFileEncoding;
            XmlReaderSettings settings = new XmlReaderSettings();

            if (bFilename)
            {
                // The system wants to use an computer-specific encoding - Most systems use (Windows Latin 1 (ANSI)) 
                oldFileEncoding = Encoding.GetEncoding(1252);

                // File mode decodes the file with code page 1252 whatever encoding the file
                // declares; XmlReader.Create over a TextReader ignores the XML declaration's
                // encoding.
                fin = new StreamReader(xmlString, oldFileEncoding);
                settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = true;

                myReader = XmlReader.Create(fin, settings);

                // Scans forward to the first "Talvania" element; if none exists the reader ends at
                // end of file.
                while (myReader.Read())
                {
                    if (myReader.NodeType == XmlNodeType.Element && 
                        myReader.Name == "Talvania")
                    {
                        if (m_DataBoundClass == "ALLATIA.Core.Flattened.SectorInfoFlattened" ||
                            m_DataBoundClass == "ALLATIA.Core.Flattened.SectorChannelInfoFlattened" ||
                            m_DataBoundClass == "ALLATIA.Core.Flattened.SiteInfoFlattened")
                        {
                            // ReadToFollowing leaves the reader on the first "Transmitters"
                            // element after "Talvania", so ReadNode below returns that element
                            // with its whole subtree.
                            myReader.ReadToFollowing("Transmitters");
                            break;
                        }
                        else if (m_DataBoundClass == "ALLATIA.Core.Flattened.CPEInfoFlattened")
                        {
                            myReader.ReadToFollowing("CPEs");
                            break;
                        }
                        // Only the first "Talvania" element is looked at; the scan stops there for
                        // every class.
                        break;
                    }
                }
            }
            else
            {
                // Text mode reads the first node of the string, so the XML text is expected to
                // start with its element.
                stbin = new StringReader(xmlString);
                settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = true;

                myReader = XmlReader.Create(stbin, settings);

                myReader.Read();
            }
                        
            XmlDocument doc = new XmlDocument();
            // ReadNode reads the node the reader is on, with all its descendants, into a new
            // XmlDocument; the returned node's OwnerDocument is later used by the OK button to
            // build the "Talvania" wrapper.
            XmlNode xmlReturn = doc.ReadNode(myReader);
            
            // XmlReaderSettings.CloseInput defaults to false, so closing the XmlReader leaves the
            // underlying StringReader or StreamReader open; they are closed explicitly here.
            myReader.Close();

            if (stbin != null)
            { 
                stbin.Close();
            }
            else if (fin != null)
            {
                fin.Close();
            }
            
            return xmlReturn;
        }
        #endregion

        #region Event Handlers/Callback

        /// <summary>
        /// Called when we want to read in the XML file and parse it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SiteGrid_Load(object sender, EventArgs e)
        {
            try
            {
                // Callbacks are set before any data is loaded so that edits, ID changes, binding
                // completion and imports in the grid call back into this dialog; add-row and
                // delete-row callbacks are cleared.
                m_DetailsGrid.GroupAddCallback = AddIdToCurrentGroup;
                m_DetailsGrid.KeyColChangedCallback = ChangeID;
                m_DetailsGrid.CellValueChangedCallback = GridCellValueChanged;
                m_DetailsGrid.AddNewRowCallback = null;
                m_DetailsGrid.DeleteRowCallback = null;
                m_DetailsGrid.DataBindingCompleteCallback = GridDataBindingComplete;
                m_DetailsGrid.ImportFinishedCallback = ImportFinishedCallback;


                // The template picker is used only when the first name is non-empty; an empty
                // array or a first entry of "" hides the picker and its label.
                if (m_XMLTemplateNames.Length > 0 && m_XMLTemplateNames[0].Length > 0)
                {
                    // Setting the data source and SelectedIndex can raise SelectedIndexChanged and
                    // so run TemplateChanged here, before InitMe has built the grid data.
                    m_CBTemplateNames.DataSource = m_XMLTemplateNames;
                    m_CBTemplateNames.SelectedIndex = 0;

                    if (_PreSelectedTemplate >= 0 && _PreSelectedTemplate < m_XMLTemplateNames.Length)
                        m_CBTemplateNames.SelectedIndex = _PreSelectedTemplate;
                    
                    // With the OK button at 23 pixels high, extraHeightNeeded is 30 - 46 = -16 and
                    // newCVX is 0 (any height under 29 gives 0). At 120 DPI the 1009x282 grid
                    // becomes dpiScaleX(1009) = 1261 by dpiScaleY(266) = 332.
                    if (m_dpiX != 96.0)
                    {
                        int extraHeightNeeded = 30 - (m_BtnOK.Size.Height * 2);
                        int newCVX = m_BtnOK.Size.Height < 29 ? 0 : (23 - m_BtnOK.Size.Height) * 14;
                        m_DetailsGrid.Size = new System.Drawing.Size(dpiScaleX(m_DetailsGrid.Size.Width + newCVX),
                            dpiScaleY(m_DetailsGrid.Size.Height+extraHeightNeeded));
                    }
                    m_bHasTemplates = true;
                }
                else
                {
                    // The Template name and picker shouldn't be needed if there are no template names.
                    m_LblTemplate.Visible = false;
                    m_CBTemplateNames.Visible = false;

                    // With no picker the grid moves up to Y 15 and gains its height: at 96 DPI it
                    // is set to 308 high; at other DPIs extraHeightNeeded is 64 - 2*23 = 18 for a
                    // 23-pixel OK button, so 282 + 18 = 300 scales to 375 at 120 DPI.
                    if (m_dpiX == 96.0)
                    {
                        m_DetailsGrid.Location = new System.Drawing.Point(180, 15);
                        m_DetailsGrid.Size = new System.Drawing.Size(1009, 308);
                    }
                    else
                    {
                        m_DetailsGrid.Location = new Point(dpiScaleX(180), dpiScaleY(15));
                        int extraHeightNeeded = 64 - (m_BtnOK.Size.Height * 2);
                        int newCVX = m_BtnOK.Size.Height < 29 ? 0 : (23 - m_BtnOK.Size.Height) * 14;
                        m_DetailsGrid.Size = new System.Drawing.Size(dpiScaleX(m_DetailsGrid.Size.Width + newCVX),
                            dpiScaleY(m_DetailsGrid.Size.Height + extraHeightNeeded));
                    }
                    m_bHasTemplates = false;
                }

                // Without a group set, only the Import/Export tab remains; the tab control moves
                // to the grid's top and narrows by 5 pixels, and the group box title becomes
                // "Import/Export".
                if (m_RFGroups == null)
                {

                    m_BtnTabHide.Visible = true;
                    m_BtnTabReveal.Visible = false;
                    m_TabExtra.TabPages.Remove(m_TabFilter);
                    m_TabExtra.TabPages.Remove(m_TabGroups);
                    m_TabExtra.Location = new Point(15, m_DetailsGrid.Location.Y);
                    m_TabExtra.Size = new Size(m_TabExtra.Size.Width - 5, m_TabExtra.Size.Height);
                    Controls.Remove(m_LBGroups);
                    Controls.Remove(m_BtnCreateGroup);
                    Controls.Remove(m_TBGroupName);
                    Controls.Remove(_cbGroupAdd);

                    m_GBGroups.Text = "Import/Export";
                }


                if (!_bAllowMifExport)
                {
                    m_BtnMifMidWrite.Visible = false;
                }

                _btnImportKML.Visible = _bAllowKMLImport;

                // Map preferences are read before the data XML so that m_MapPrefInfo, shared with
                // sub-dialogs, holds the current settings while InitMe runs.
                XmlNode mapPrefXmlNode = PrepareXML(m_MapPrefXML, false);
                if (mapPrefXmlNode != null)
                {
                    m_MapPrefInfo.ReadXML(mapPrefXmlNode);
                }

                // For these four classes m_XML_Filename is a file path and PrepareXML navigates
                // inside it; for any other class it is treated as XML text.
                bool bSIteInfo = m_DataBoundClass == "ALLATIA.Core.Flattened.SectorInfoFlattened" ||
                    m_DataBoundClass == "ALLATIA.Core.Flattened.SectorChannelInfoFlattened" ||
                    m_DataBoundClass == "ALLATIA.Core.Flattened.SiteInfoFlattened" ||
                    m_DataBoundClass == "ALLATIA.Core.Flattened.CPEInfoFlattened";
                m_XmlNodeTop = PrepareXML(m_XML_Filename, bSIteInfo);

                // InitMe receives the children of the loaded node, or null when nothing was
                // loaded, and must cope with both.
                XmlNodeList childNodes = (m_XmlNodeTop == null) ? null : m_XmlNodeTop.ChildNodes;
   
                InitMe(childNodes);
                int colIndex = 0;
                // InitMe fills m_Details.ColumnDefs; each definition is copied to the grid column
                // at the same position, so the definitions' order must match the grid's column
                // order.
                foreach (SyleRa.GridColumnDef col in m_Details.ColumnDefs)
                {
                    m_DetailsGrid.UpdateColumnInfo(colIndex, col.GridViewColumn);
                    colIndex++;
                }

                m_DetailsGrid.SetColumnSettings();

                string strCode;

                // Coordinate cells are filled for every class except SectorChannelInfoFlattened,
                // and only when the cache holds at least one entry.
                if(m_DataBoundClass != "ALLATIA.Core.Flattened.SectorChannelInfoFlattened")
                { 
                if (m_CoordData.Count > 0)
                {
                    int rowIndex = 0;
                    foreach (DataGridViewRow row in m_DetailsGrid.Rows)
                    {
                        // The loop stops before the grid's last row, so that row never receives
                        // coordinates.
                        if (rowIndex == m_DetailsGrid.Rows.Count - 1)
                        {
                            break;
                        }

                        double value = 0;
                        // The row is looked up first by its first cell and, if that is not a key,
                        // by "first,second" (for example "SiteA,2"). Every other row must have one
                        // of these keys: otherwise the indexer below throws and the catch at the
                        // end shows the error and closes the dialog.
                        string id = row.Cells[0].Value.ToString();
                        if (!m_CoordData.ContainsKey(id))
                        {
                            id = id + "," + row.Cells[1].Value.ToString();
                        }
                        Dictionary<string, double> d = m_CoordData[id];

                        // Each branch copies only the keys AddCoordData stores for the same
                        // display type; a missing key leaves value at 0 from TryGetValue, so the
                        // cell is set to 0.
                        if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
                        {
                            d.TryGetValue("X", out value);
                            row.Cells["X"].Value = value;

                            d.TryGetValue("Y", out value);
                            row.Cells["Y"].Value = value;
                        }
                        else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC)
                        {
                            d.TryGetValue("LatDeg", out value);
                            row.Cells["LatitudeDegrees"].Value = value;

                            d.TryGetValue("LatMin", out value);
                            row.Cells["LatitudeMinutes"].Value = value;

                            d.TryGetValue("LatSec", out value);
                            row.Cells["LatitudeSeconds"].Value = value;

                            d.TryGetValue("LongDeg", out value);
                            row.Cells["LongitudeDegrees"].Value = value;

                            d.TryGetValue("LongMin", out value);
                            row.Cells["LongitudeMinutes"].Value = value;

                            d.TryGetValue("LongSec", out value);
                            row.Cells["LongitudeSeconds"].Value = value;
                        }
                        else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS)
                        {
                            d.TryGetValue("LatDeg", out value);
                            row.Cells["LatitudeDegrees"].Value = value;

                            d.TryGetValue("LatMinThous", out value);
                            row.Cells["LatitudeMinuteThousands"].Value = value;

                            d.TryGetValue("LongDeg", out value);
                            row.Cells["LongitudeDegrees"].Value = value;

                            d.TryGetValue("LongMinThous", out value);
                            row.Cells["LongitudeMinuteThousands"].Value = value;
                        }
                        else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DECIMAL_DEGREES)
                        {
                            d.TryGetValue("Latitude", out value);
                            row.Cells["Latitude"].Value = value;

                            d.TryGetValue("Longitude", out value);
                            row.Cells["Longitude"].Value = value;
                        }
                        else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS)
                        {
                            d.TryGetValue("Zone", out value);
                            row.Cells["Zone"].Value = value;

                            d.TryGetValue("East", out value);
                            row.Cells["East"].Value = value;

                            d.TryGetValue("North", out value);
                            row.Cells["North"].Value = value;
                        }
                        else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID)
                        {
                            d.TryGetValue("Zone", out value);
                            row.Cells["Zone"].Value = value;

                            d.TryGetValue("East", out value);
                            row.Cells["East"].Value = value;

                            d.TryGetValue("South", out value);
                            row.Cells["South"].Value = value;
                        }
                        else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
                        {
                            d.TryGetValue("East", out value);
                            row.Cells["East"].Value = value;

                            d.TryGetValue("North", out value);
                            row.Cells["North"].Value = value;

                            d.TryGetValue("ZoneLetters", out value);
                            // The cache stores UK zone letters as a numeric index from GetCodeLoc;
                            // only a negative stored index clears the cell, and anything else is
                            // turned back into the code string by GetCode.
                            if (value < 0)
                            {
                                row.Cells["ZoneLetters"].Value = "";
                            }
                            else
                            {
                                strCode = CoordSysFlattened.GetCode((int)value);
                                row.Cells["ZoneLetters"].Value = strCode;
                            }
                        }

                        rowIndex++;
                    }
                }
                }

                // Object state is reset after all cells, including coordinates, have been written,
                // followed by clearing the grid filter.
                ResetObjectState();
                m_DetailsGrid.ResetFilter(true);


                // Selecting the first group raises SelectedIndexChanged, which sets the button
                // states and applies that group's filter.
                if (m_LBGroups.Items.Count>0)
                {
                    m_LBGroups.SelectedIndex = 0;
                }
            }
            catch (Exception exceptionInEventHandler)
            {
                // Any failure during loading is reported with its stack trace and the dialog
                // closes instead of showing partial data.
                MessageBox.Show(exceptionInEventHandler.StackTrace, "Unexpected Behavior.  Unable to open the dialog." + exceptionInEventHandler.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Stores one record's coordinates in the cache under its cleaned name, using the key set
        /// for the current DataEntryDisplay; any other display type stores an empty dictionary.
        /// </summary>
        protected void AddCoordData(CoordSysFlattened coordsObj, string name)
        {
            Dictionary<string, double> listItems = new Dictionary<string, double>();
            if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC)
            {
                // Dec/Deg
                listItems.Add("LatDeg", coordsObj.LatitudeDegrees);
                listItems.Add("LatMin", coordsObj.LatitudeMinutes);
                listItems.Add("LatSec", coordsObj.LatitudeSeconds);
                listItems.Add("LongDeg", coordsObj.LongitudeDegrees);
                listItems.Add("LongMin", coordsObj.LongitudeMinutes);
                listItems.Add("LongSec", coordsObj.LongitudeSeconds);
            }
            else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS)
            {
                // Dec/Minute
                listItems .Add("LatDeg", coordsObj.LatitudeDegrees);
                listItems.Add("LatMinThous", coordsObj.LatitudeMinuteThousands);
                listItems.Add("LongDeg", coordsObj.LongitudeDegrees);
                listItems.Add("LongMinThous", coordsObj.LongitudeMinuteThousands);
            }
            else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
            {
                // Projection
                listItems.Add("X", coordsObj.X);
                listItems.Add("Y", coordsObj.Y);
            }
            else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DECIMAL_DEGREES)
            {
                // Dec/Deg Hide CC2
                listItems.Add("Latitude", coordsObj.Latitude);
                listItems.Add("Longitude", coordsObj.Longitude);
            }
            else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS)
            {
                // USNational
                listItems.Add("Zone", coordsObj.Zone);
                listItems.Add("East", coordsObj.East);
                listItems.Add("North", coordsObj.North);
            }
            else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID)
            {
                // AU National
                listItems.Add("Zone", coordsObj.Zone);
                listItems.Add("East", coordsObj.East);
                listItems.Add("South", coordsObj.South);
            }
            else if (m_DataEntryDisplay == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
            {
                //UK
                listItems.Add("ZoneLetters", CoordSysFlattened.GetCodeLoc(coordsObj.ZoneLetters));
                listItems.Add("East", coordsObj.East);
                listItems.Add("North", coordsObj.North);
            }

            // The trimmed name is cleaned with the CPE rules for the CPE class and the site rules
            // for all other classes; the warning appears the first time cleaning changes a name.
            name = name.Trim();
            string strStart = name;
       
            if (m_DataBoundClass == "ALLATIA.Core.Flattened.CPEInfoFlattened" )
            {
                name = ALLATIA.Util.StringUtil.MakeValidRFSystemName(name, ALLATIA.Util.StringUtil.RFType.CPE);
            }
            else
            {
                name = ALLATIA.Util.StringUtil.MakeValidRFSystemName(name, ALLATIA.Util.StringUtil.RFType.SITE);
            }

            if (!m_bDisplayedConvertMessage && strStart != name)
            { 
                MessageBox.Show("Some names contain illegal characters.  Converting these to use an underscore (_) instead.");
                m_bDisplayedConvertMessage = true;
            }

            Dictionary<string, double> temp = new Dictionary<string,double>();
            // If the cleaned name is already a key, the new values are dropped, so the first
            // coordinates added for a name are kept.
            if (!m_CoordData.TryGetValue(name, out temp))
            { 
                m_CoordData.Add(name, listItems);
            }
        }

        /// <summary>
        /// Called when the 'OK' button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                 // The OK button's DialogResult is OK in the designer, so setting None here is
                 // what keeps the dialog open when the derived check fails.
                 if (!(OKClickedOverride()))
                 {
                     this.DialogResult = DialogResult.None;
                     return;
                 }

                this.Cursor = Cursors.WaitCursor;

                // Clears the shared coordinate cache in place before the data is written back.
                ResetCoordData();
 
                m_DetailsGrid.ResetFilter(true);

                // With nothing loaded, a detached, empty "Transmitters" element is passed to
                // UpdateXMLData instead of null.
                XmlNode newHeadNode = m_XmlNodeTop != null ? m_XmlNodeTop : (new XmlDocument()).CreateNode(XmlNodeType.Element, "Transmitters", null);
                UpdateXMLData(newHeadNode);

                bool bSIteInfo = m_DataBoundClass == "ALLATIA.Core.Flattened.SectorInfoFlattened" ||
                    m_DataBoundClass == "ALLATIA.Core.Flattened.SectorChannelInfoFlattened" ||
                    m_DataBoundClass == "ALLATIA.Core.Flattened.SiteInfoFlattened" ||
                    m_DataBoundClass == "ALLATIA.Core.Flattened.CPEInfoFlattened";


                // For the site and CPE classes the edited node is wrapped in a new "Talvania"
                // element (the root PrepareXML reads) and written back over the file it was
                // loaded from. UpdatedXML then returns that file name, not XML text.
                if (bSIteInfo)
                {
                        // Add the full XML string to the object
                        m_UpdatedDetailsXML = m_XML_Filename;
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Indent = true;
                        // XmlWriter.Create on a path creates or overwrites the data file; when no
                        // node was loaded the writer is opened and closed without writing an
                        // element.
                        XmlWriter xmlWriter = XmlWriter.Create(m_XML_Filename, settings);

                        if (m_XmlNodeTop != null)
                        {
                            // AppendChild moves m_XmlNodeTop under the new "Talvania" element,
                            // giving the file the root that PrepareXML searches for on the next
                            // load.
                            XmlNode newTopNode = m_XmlNodeTop.OwnerDocument.CreateNode(XmlNodeType.Element,"Talvania", null);
                            newTopNode.AppendChild(m_XmlNodeTop);  
                            newTopNode.WriteTo(xmlWriter);
                        }

                        xmlWriter.Flush();

                        xmlWriter.Close();
                }
                else
                {
                        // For other classes the file name is cleared and the result is the edited
                        // node's outer XML, or empty when nothing was loaded.
                        m_XML_Filename = "";
                        if (m_XmlNodeTop == null)
                        {
                            m_UpdatedDetailsXML = "";
                        }
                        else
                        { 
                            m_UpdatedDetailsXML = m_XmlNodeTop.OuterXml;
                        }
                    }
                // The node's children and attributes are removed only after they have been saved
                // or copied into m_UpdatedDetailsXML.
                if(m_XmlNodeTop != null)
                {
                    m_XmlNodeTop.RemoveAll();
                }

                // Results remain available after Dispose because UpdatedXML, AddedXML and
                // DeletedXML return plain fields, not control state.
                this.Dispose();
                GC.Collect();
            }
            catch (Exception exceptionInEventHandler)
            {
                MessageBox.Show(exceptionInEventHandler.StackTrace, "Error while trying to close window:  " + exceptionInEventHandler.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Called when the 'CANCEL' button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            // UpdateXMLData is also called on Cancel, with null, so overrides must accept a null
            // node.
            UpdateXMLData(null);
            if (m_XmlNodeTop != null)
            {
                m_XmlNodeTop.RemoveAll();
            }
            this.Dispose();
            GC.Collect();
        }

        private void m_BtnCSVLoad_Click(object sender, EventArgs e)
        {
            LoadCSV();
        }

        private void m_BtnCSVWrite_Click(object sender, EventArgs e)
        {
            WriteCSV();
        }

        private void LoadCSV()
        {
            // Import and export use the header checkbox; KML import passes the same checkbox, and
            // the units option applies to CSV export only.
            m_DetailsGrid.Import(m_DataBoundClass, m_CkCSVHasHeaders.Checked, SyleRa.Grid_Stuff.ALLATIA_Grid.ImportType.CSV);
        }

        private void WriteCSV()
        {
            m_DetailsGrid.WriteCSV(m_CkCSVHasHeaders.Checked, _cxIncludeUnits.Checked);
        }

        private void m_BtnMifMidWrite_Click(object sender, EventArgs e)
        {
            WriteMIFMID();
        }

        private void WriteMIFMID()
        {

            m_DetailsGrid.WriteMIFMID();
        }

        private void _btnImportKML_Click(object sender, EventArgs e)
        {
            ImportKML();
        }

        private void ImportKML()
        {
            m_DetailsGrid.Import(m_DataBoundClass, 
                m_CkCSVHasHeaders.Checked, SyleRa.Grid_Stuff.ALLATIA_Grid.ImportType.KML);
        }

        protected string GetCurrentRFTemplate()
        {
            // Indexes the template XML by the picker's position, so the two template arrays must
            // be parallel; with no selection SelectedIndex is -1, which is out of range for the
            // array.
            return m_XMLTemplates[m_CBTemplateNames.SelectedIndex];
        }

        protected int GetCurrentRFTemplateIndex()
        {
            return m_CBTemplateNames.SelectedIndex;
        }

        protected string GetRFTemplate(int index)
        {
            return m_XMLTemplates[index];
        }

        /// <summary>
        /// Derived classes return false to keep the dialog open after OK; the base always allows
        /// closing.
        /// </summary>
        protected virtual bool OKClickedOverride()
        {
            return true;
        }

        /// <summary>
        /// Called by LoadXML with the dialog's xmlChildrenNode; the base does nothing.
        /// </summary>
        protected virtual void InitXMLNode(System.Xml.XmlNodeList xmlChildren)
        { }

        /// <summary>
        /// Implemented in derived classes
        /// </summary>
        /// <param name="xmlChildren"></param>
        protected abstract void InitMe(System.Xml.XmlNodeList xmlChildren);
        /// <summary>
        /// Implement if state needs to be reset on load/reload
        /// </summary>
        protected abstract void ResetObjectState();
        /// <summary>
        /// Implement if overriding data can not be added the the XMLData for you
        /// </summary>
        protected abstract bool UpdateXMLData(System.Xml.XmlNode topXmlNode);
        /// <summary>
        /// Must return a grid that GroupFilterDlg can query without touching the displayed grid.
        /// </summary>
        protected abstract SyleRa.Grid_Stuff.ALLATIA_Grid CloneGrid();
        protected abstract void m_BtnHelp_Click(object sender, EventArgs e);

        /// <summary>
        /// Hook run on every template picker selection change, including those made during Load.
        /// </summary>
        protected virtual void TemplateChanged()
        {}
        private void m_CBTemplateNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            TemplateChanged();
        }

        private double m_dpiX;
        private double m_dpiY;
        protected Point m_OKBtnLocation = new Point();

        /// <summary>
        /// Shows or hides the side panel controls together; the grid-panel toggle calls it after
        /// resizing the grid.
        /// </summary>
        private void SetControlVisibility(bool bVisible)
        {
            m_LBGroups.Visible = bVisible;
            m_BtnCreateGroup.Visible = bVisible;
            m_TBGroupName.Visible = bVisible;
            m_GBGroups.Visible = bVisible;
            m_TabExtra.Visible = bVisible;
            m_BtnTabHide.Visible = bVisible;
            m_BtnCSVLoad.Visible = bVisible;
            m_BtnCSVWrite.Visible = bVisible;
        }

        /// <summary>
        /// Both the "&lt;&lt;" and "&gt;&gt;" buttons are wired to this handler, and
        /// m_BtnTabHide.Visible decides the direction: when visible the panel is collapsed,
        /// otherwise it is expanded again.
        /// </summary>
        private void m_BtnTabReveal_Click(object sender, EventArgs e)
        {
            // Collapsing moves the template label and picker to the left edge, moves the grid to X
            // 33 and widens it by the tab control's width, then shows the ">>" button at X 10.
            if (m_BtnTabHide.Visible)
            {
                if (m_dpiX == 96.0)
                {
                    m_CBTemplateNames.Location = new System.Drawing.Point(72, 12);
                    m_LblTemplate.Location = new System.Drawing.Point(12, 15);
                }
                else
                {
                    m_CBTemplateNames.Location = new Point(dpiScaleX(72), dpiScaleY(12));
                    m_LblTemplate.Location = new Point(dpiScaleX(12), dpiScaleY(15));
                }

                if (m_dpiX == 96.0)
                {
                    m_DetailsGrid.Location = new System.Drawing.Point(33, m_bHasTemplates ? 41 : 15);
                }
                else
                { 
                    m_DetailsGrid.Location = new Point(dpiScaleX(33), dpiScaleY(m_bHasTemplates ? 41 : 15));
                }
                // Width is adjusted by the current tab control width rather than set absolutely,
                // so collapse and expand add and subtract the same amount and cancel out.
                m_DetailsGrid.Size = new System.Drawing.Size(m_DetailsGrid.Size.Width + m_TabExtra.Size.Width, m_DetailsGrid.Size.Height);
                m_DetailsGrid.Update();
                this.Update();

                SetControlVisibility(false);
                m_BtnTabReveal.Visible = true;
                if (m_dpiX == 96.0)
                {
                    m_BtnTabReveal.Location = new System.Drawing.Point(10, m_BtnTabReveal.Location.Y);
                }
                else
                {
                    m_BtnTabReveal.Location = new Point(dpiScaleX(10), m_BtnTabReveal.Location.Y);
                }
            }
            else
            {
                // Expanding restores the designer positions at 96 DPI; at other DPIs the X
                // positions are scaled from the designer value plus 13.
                m_BtnTabReveal.Visible = false;

                if (m_dpiX == 96.0)
                {
                    m_CBTemplateNames.Location = new System.Drawing.Point(237, 12);
                    m_LblTemplate.Location = new System.Drawing.Point(177, 15);
                    m_DetailsGrid.Location = new System.Drawing.Point(180, m_bHasTemplates ? 41 : 15);
                }
                else
                { 
                    m_CBTemplateNames.Location = new Point(dpiScaleX(237 + 13), dpiScaleY(12)); ;
                    m_LblTemplate.Location = new Point(dpiScaleX(177 + 13), dpiScaleY(15));
                    m_DetailsGrid.Location = new Point(dpiScaleX(177 + 13), dpiScaleY(m_bHasTemplates ? 41 : 15));
                }

                m_DetailsGrid.Size = new System.Drawing.Size(m_DetailsGrid.Size.Width - m_TabExtra.Size.Width, m_DetailsGrid.Size.Height);
                m_DetailsGrid.Update();
                this.Update();

                SetControlVisibility(true);
            }
        }

       /// <summary>
       /// Returns the row filter string for a group; the base returns "", which leaves every row
       /// visible.
       /// </summary>
       public virtual string CreateGroupFilter(string groupName)
        {
            return "";
        }

       /// <summary>
       /// Clears any filter, then installs the group's filter as both the active and the default
       /// filter; the master group always gets "", showing all rows.
       /// </summary>
       protected virtual void SetGroupFilter(string groupName)
        {
            // Note, this will now clear any filter active before this call.
            m_DetailsGrid.ResetFilter(true);

            // Create a filter string and set it.
            string groupFilter = "";

            if (!StringUtil.StringCaseEqual(groupName, RFGroups.GetMasterGroupName()))
            {
                groupFilter = CreateGroupFilter(groupName);
            }

            m_DetailsGrid.SetFilter(groupFilter);
            m_DetailsGrid.SetDefaultFilter(groupFilter);
        }


        private void m_LBGroups_SelectedIndexChanged(object sender, EventArgs e)
        {         
            string groupName = m_LBGroups.Text;

            // The master group cannot be deleted, emptied or refiltered, so these four buttons are
            // disabled while it is selected.
            m_BtnDeleteGroup.Enabled = groupName == RFGroups.GetMasterGroupName() ? false : true;
            m_BtnRemoveFromGroup.Enabled = groupName == RFGroups.GetMasterGroupName() ? false : true;
            m_BtnFilterAdd.Enabled = groupName == RFGroups.GetMasterGroupName() ? false : true;
            m_BtnFilterReplace.Enabled = groupName == RFGroups.GetMasterGroupName() ? false : true;

            SetGroupFilter(groupName);
        }

        /// <summary>
        /// Lets a derived class drop any of the three side tabs.
        /// </summary>
        protected void RemoveTabs(bool bImportExport, bool bGroups, bool bFiltering)
        {
            if (bImportExport)
            {
                m_TabExtra.TabPages.Remove(m_TabImportExport);
            }

            if (bGroups)
            {
                m_TabExtra.TabPages.Remove(m_TabGroups);
            }

            if (bFiltering)
            {
                m_TabExtra.TabPages.Remove(m_TabFilter);
            }
        }

        /// <summary>
        /// Base does nothing; an override must add the group to m_RFGroups, because the UI list is
        /// rebuilt from it right afterwards.
        /// </summary>
        protected virtual void CreateNewGroup(string groupName)
        {
       
        }

       private void m_BtnCreateGroup_Click(object sender, EventArgs e)
        {
           string groupName = m_TBGroupName.Text;

           // Blank names are ignored silently; duplicates are refused with a message using a
           // case-insensitive comparison.
           if (String.IsNullOrWhiteSpace(groupName))
           {
               return;
           }

           foreach (RFGroup group in m_RFGroups)
           {
               if (StringUtil.StringCaseEqual(group.Name, groupName))
               {
                   MessageBox.Show("The group name '" + group.Name + "' already exists.");
                   return;
               }
           }

           // After rebuilding the lists the last entry is selected, which selects the new group
           // only if CreateNewGroup appended it at the end; the selection change also applies that
           // group's filter.
           CreateNewGroup(m_TBGroupName.Text);
           
           UpdateGroupListsUI();

           m_LBGroups.SelectedIndex = m_LBGroups.Items.Count - 1;

        }

       /// <summary>
       /// Base does nothing; the delete button passes the selected group's displayed text.
       /// </summary>
       protected virtual void RemoveRowsFromGroup(string groupName)
       { }

       private void m_BtnRemoveFromGroup_Click(object sender, EventArgs e)
       {
           RemoveRowsFromGroup(m_LBGroups.Text);
       }

       private void m_CBGroupNames_SelectedIndexChanged(object sender, EventArgs e)
       {
           bool bIsMasterGroup = m_TBGroupName.Text == RFGroups.GetMasterGroupName();
           m_BtnRemoveFromGroup.Enabled = bIsMasterGroup ? false : true;
        }

       /// <summary>
       /// Rebuilds both lists from m_RFGroups in order; the add-to-group combo omits the master
       /// group, and its first entry is selected when any exist.
       /// </summary>
       protected virtual void UpdateGroupListsUI()
       {
           m_LBGroups.Items.Clear();
           _cbGroupAdd.Items.Clear();

           // ValueMember "Name" refers to each RFGroup item's Name property.
           m_LBGroups.ValueMember = "Name";
           _cbGroupAdd.ValueMember = "Name";

           foreach (RFGroup group in m_RFGroups)
           {
               m_LBGroups.Items.Add(group);
               if (group.Name != RFGroups.GetMasterGroupName())
               {
                   _cbGroupAdd.Items.Add(group);
               }

           }

           if (_cbGroupAdd.Items.Count > 0)
           {
               _cbGroupAdd.SelectedIndex = 0;
           }
       }

       /// <summary>
       /// Finds the group by case-insensitive name, removes it from m_RFGroups and from both lists,
       /// then reselects the same position or the one before it. Example: deleting index 2 of three
       /// items leaves two, so index 1 is selected; deleting the only item sets -1, leaving nothing
       /// selected.
       /// </summary>
       protected virtual void DeleteGroupNamed(string groupName)
       {
           if (String.IsNullOrWhiteSpace(groupName))
           {
               return;
           }

           RFGroup curGroup = null;
           foreach (RFGroup group in m_RFGroups)
           {
               if (StringUtil.StringCaseEqual(group.Name, groupName))
               {
                   curGroup = group;
                   break;
               }
           }

           if (curGroup == null)
           {
               return;
           }

           m_RFGroups.Remove(curGroup);

           // The index is read before the item is removed so that the neighbouring group can be
           // selected afterwards.
           int index = m_LBGroups.SelectedIndex;

           m_LBGroups.Items.Remove(curGroup);
           _cbGroupAdd.Items.Remove(curGroup);

           if (index >= m_LBGroups.Items.Count)
           {
               m_LBGroups.SelectedIndex = index - 1;
           }
           else
           {
               m_LBGroups.SelectedIndex = index;
           }
       }

       private void m_BtnDeleteGroup_Click(object sender, EventArgs e)
       {
           DeleteGroupNamed(m_LBGroups.Text);
       }

       /// <summary>
       /// Base returns null; derived classes may return an empty XML data element.
       /// </summary>
       protected virtual XmlElement GetEmptyXMLData()
       {
           return null;
       }

       /// <summary>
       /// Opens GroupFilterDlg over a cloned grid and puts the keys it returns into the selected
       /// group, either replacing the group's IDs (bReplace true) or adding to them.
       /// </summary>
       private void UpdateGroupWithQueryResults(bool bReplace)
       {
           if (m_LBGroups.SelectedItem == null)
           {
               MessageBox.Show("You must have a Group name selected.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return;
           }

           GroupFilterDlg filterDlg = new GroupFilterDlg();
           filterDlg.GroupName = m_LBGroups.Text;
           filterDlg.GridData = CloneGrid();


           Dictionary<string, string> groupFilterInfo = new Dictionary<string, string>();

           // The filter dialog receives every listed group's filter string keyed by the group's
           // display text.
           foreach (object groupItem in m_LBGroups.Items)
           {
               string groupFilterValue = CreateGroupFilter(groupItem.ToString());
               groupFilterInfo.Add(groupItem.ToString(), groupFilterValue);
           }

           filterDlg.GroupFilters = groupFilterInfo;

           filterDlg.Key = m_DetailsGrid.KeyColumn;

           // Cancelling the filter dialog resets the grid filter with false and leaves the group
           // unchanged.
           if (filterDlg.ShowDialog() != DialogResult.OK)
           {
               m_DetailsGrid.ResetFilter(false);
               return;
           }

           List<string> filterResults = filterDlg.GetFilterResults();
 
           m_DetailsGrid.ResetFilter(true);

           string filterStatement = "";
           foreach (string result in filterResults)
           {
               if (filterStatement != "")
               {
                   filterStatement += " or ";
               }

               filterStatement += m_DetailsGrid.KeyColumn + " = " + result;
           }

           if (filterStatement == "")
           {
               filterStatement = m_DetailsGrid.KeyColumn + " = " + "CompletelyBogusName@@@@$#$#!$#!$@$";
           }

           // Replace empties the group before the results are added; Add keeps the existing IDs.
           if (bReplace)
           {
               // Delete the current 
               if (m_LBGroups.SelectedItem != null)
               {
                   m_RFGroups.RemoveAllIDsFromGroup(m_LBGroups.SelectedItem.ToString());
               }
           }

           // Add all of the new items
           if (m_LBGroups.SelectedItem != null)
           {
               string groupName = m_LBGroups.SelectedItem.ToString();

               // IDs are added without sorting and the group is sorted once afterwards, then its
               // filter is reapplied so the grid shows the updated membership.
               foreach (string result in filterResults)
               {
                   m_RFGroups.AddIDToGroup(groupName, result, false);
               }

               m_RFGroups.SortGroup(groupName);

               // Update the record ordering and display
               RFGroup selectedItem = m_LBGroups.SelectedItem as RFGroup;
               if (selectedItem != null)
               {
                   SetGroupFilter(selectedItem.Name);
               }
           }
       }

       private void m_BtnFilterReplace_Click(object sender, EventArgs e)
       {
           UpdateGroupWithQueryResults(true);
       }

       private void m_BtnFilterAdd_Click(object sender, EventArgs e)
       {
           UpdateGroupWithQueryResults(false);
       }
 
        /// <summary>
        /// Grid callback for a new key value: it is always added to the master group and, unless
        /// the master group is selected, also to the selected group. A blank ID or no selected
        /// group adds nothing.
        /// </summary>
        public void AddIdToCurrentGroup(string idValue, bool bSort)
        {
            string groupName = m_LBGroups.Text;

            if (String.IsNullOrWhiteSpace(groupName) || String.IsNullOrWhiteSpace(idValue))
            {
                return;
            }
        
            // Always add the row to the master list.
            m_RFGroups.AddIDToMasterGroup(idValue, bSort);

            // Do not have to update any other lists since the master list is all RFSystems.
            if (groupName == RFGroups.GetMasterGroupName())
            {
                return;
            }

            // Add the ID to the current group as well.
            m_RFGroups.AddIDToGroup(groupName, idValue, bSort);
        }
       
        /// <summary>
        /// Grid callback for a key change; does nothing when there are no groups.
        /// </summary>
        public void ChangeID(string oldID, string newID)
        {
            if (m_RFGroups == null)
            {
                return;
            }

            m_RFGroups.ChangeID(oldID, newID);
            
        }

        /// <summary>
        /// The object parameter matches ParameterizedThreadStart; the calling thread's culture
        /// becomes invariant, so any number parsing on that thread after this point uses '.' as the
        /// decimal separator.
        /// </summary>
        protected void LoadXML(Object theObject)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            ALLATIADetailsGridDlg sGrid = theObject as ALLATIADetailsGridDlg;
            if (sGrid == null)
            {
                return;
            }
            sGrid.InitXMLNode(sGrid.xmlChildrenNode);
        }

        /// <summary>
        /// This idea is that derived classes will handle logic for a cell value changed here.
        /// </summary>
        /// <param name="value"></param>
        protected virtual void GridCellValueChanged(string value)
        {
            // Intentionally left empty.
        }

        /// <summary>
        /// Empty hooks for derived classes; Load installs only the cell-changed and
        /// binding-complete hooks on the grid and sets the add-row and delete-row callbacks to
        /// null.
        /// </summary>
        protected virtual void GridAddNewRow(string value)
        {
            // Intentionally left empty.
        }

        protected virtual void GridDeleteRow(string value)
        {
            // Intentionally left empty.
        }

        protected virtual void GridDataBindingComplete(string value)
        {
            // Intentionally left empty.
        }

        /// <summary>
        /// After an import that allowed duplicates, the selected non-master group's filter is
        /// reapplied so the grid again shows only that group's rows.
        /// </summary>
        protected virtual void ImportFinishedCallback(string keyValue)
        {
            if (!this.m_DetailsGrid.DuplicatesOnImport)
            {
                return;
            }

            string groupName = m_LBGroups.Text;
            // Do not have to update any other lists since the master list is all RFSystems.
            if (groupName == RFGroups.GetMasterGroupName())
            {
                return;
            }

            SetGroupFilter(groupName);
        }

        /// <summary>
        /// Node read from the data XML in Load; the OK button writes it out and both OK and Cancel
        /// empty it.
        /// </summary>
        private XmlNode m_XmlNodeTop = null;
        #endregion

        /// <summary>
        /// Including units is only offered when the CSV is written with headers.
        /// </summary>
        private void m_CkCSVHasHeaders_CheckedChanged(object sender, EventArgs e)
        {
            _cxIncludeUnits.Enabled = m_CkCSVHasHeaders.Checked;
        }

        /// <summary>
        /// Adds the key values of the selected rows, read from the grid's ConvertedKey column, to
        /// the group chosen in the combo; without a selected RFGroup nothing happens.
        /// </summary>
        private void _btnAddRowToGroup_Click(object sender, EventArgs e)
        {
            if (_cbGroupAdd.SelectedItem == null)
            {
                return;
            }

            string groupName = _cbGroupAdd.SelectedItem.ToString();
            if (String.IsNullOrWhiteSpace(groupName))
            {
                return;
            }

            RFGroup selectedItem = _cbGroupAdd.SelectedItem as RFGroup;
            if (selectedItem == null)
            {
                return;
            }

            System.Collections.Generic.List<string> allIds = DetailsGrid.GetSelectedColValues(this.m_DetailsGrid.ConvertedKey);

            foreach (string id in allIds)
            {
                m_RFGroups.AddIDToGroup(groupName, id, false);
            }

            // IDs are added unsorted and the group is sorted once through the RFGroup item itself;
            // the grid filter is not reapplied here.
            selectedItem.Sort();
        }
    }


}
