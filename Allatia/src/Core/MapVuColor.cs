/*
 * Loads a project's settings from three XML files in the project directory. Common reads
 * project.prj.xml (databases, color maps, study, tooltip and display options, and the project pane
 * tree), MapViews reads project.map.xml, and Standard reads project.std.xml (propagation models,
 * Monte Carlo, system, group and equipment settings). Each loader opens its file under a fixed
 * root element and walks that element's direct children. For each known child name it builds a
 * fresh object and hands it that element, so any section the file lacks keeps the default instance
 * created by the field initializers. Reads are bracketed by
 * ALLATIABaseObject.GlobalReadingXML(true) and GlobalReadingXML(false); ProjectPaneInfo is the
 * object Common builds from the PROJECT_PANE_TREE element.
 */
namespace ALLATIA.Core
{
    using ALLATIA.Core.ALLATIAColor;
    using ALLATIA.Core.FileIO.XML;
    using ALLATIA.Geo;
    using ALLATIA.Util;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Holds the saved numeric states of the project pane tree. There is one value for each of four
    /// single nodes and, for each repeated node kind, a state list and a text list filled in step,
    /// so index i of one matches index i of the other.
    /// </summary>
    public class ProjectPaneInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Replaces all stored state with what the node holds. Returns false when the node is not
        /// PROJECT_PANE_TREE or has no children, and true otherwise, even if no TreeNode child was
        /// recognized.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            if (node.Name != "PROJECT_PANE_TREE") return false;

            // The reset runs before the child check, so an empty PROJECT_PANE_TREE still wipes
            // earlier values, leaving every state at 0 and every list empty.
            _RfSystemsState = 0;
            _SiteState = 0;
            _LinkState = 0;
            _ViewsState = 0;

            _MapViewStates.Clear();
            _LayersStates.Clear();
            _StudiesStates.Clear();
            _RteStudiesStates.Clear();
            _MptStudiesStates.Clear();

            _MapViewTexts.Clear();
            _LayersTexts.Clear();
            _StudiesTexts.Clear();
            _RteStudiesTexts.Clear();
            _MptStudiesTexts.Clear();

            // Assumed true until a Views node turns it off, so after a read it is true exactly
            // when the tree had no Views node.
            _bUpgrade8MapViews = true;

            if (!node.HasChildNodes) return false;

            foreach (XmlNode child in node.ChildNodes)
            {
                // Only TreeNode children count; other elements and non-element children such as
                // comments are skipped.
                if (child.Name != "TreeNode") continue;

                string strNodeType = "cancel";

                // NodeType and state are both required. XmlAttributeCollection's string indexer
                // returns null for a missing attribute, so reading .Value then throws
                // NullReferenceException out of this method.
                strNodeType = child.Attributes["NodeType"].Value;
                string strState = child.Attributes["state"].Value;

                // Single-valued nodes: UInt32.TryParse writes 0 on a failed parse (empty,
                // negative, non-numeric or above 4294967295). A repeated node of the same type
                // overwrites the earlier value, so the last one wins.
                if (strNodeType == "RFSystems")
                {
                    UInt32.TryParse(strState, out _RfSystemsState);

                    continue;
                }

                if (strNodeType == "Site")
                {
                    UInt32.TryParse(strState, out _SiteState);
                    continue;
                }

                if (strNodeType == "Link")
                {
                    UInt32.TryParse(strState, out _LinkState);
                    continue;
                }

                if (strNodeType == "Views")
                {
                    _bUpgrade8MapViews = false;
                    UInt32.TryParse(strState, out _ViewsState);
                    continue;
                }

                // Repeated nodes: each appends its state (0 when it does not parse) and then its
                // NodeText, which is also required, keeping the state and text lists the same
                // length. For example, two MapView nodes with states "1" and "x" give
                // _MapViewStates {1, 0} alongside their two texts.
                if (strNodeType == "MapView")
                {
                    UInt32 state = 0;
                    UInt32.TryParse(strState, out state);
                    _MapViewStates.Add(state);

                    string strText = child.Attributes["NodeText"].Value;
                    _MapViewTexts.Add(strText);

                    continue;
                }

                if (strNodeType == "MapViewLayer")
                {
                    UInt32 state = 0;
                    UInt32.TryParse(strState, out state);
                    _LayersStates.Add(state);

                    string strText = child.Attributes["NodeText"].Value;
                    _LayersTexts.Add(strText);

                    continue;
                }

                if (strNodeType == "MapViewAreaStudy")
                {
                    UInt32 state = 0;
                    UInt32.TryParse(strState, out state);

                    _StudiesStates.Add(state);

                    string strText = child.Attributes["NodeText"].Value;
                    _StudiesTexts.Add(strText);

                    continue;
                }

                if (strNodeType == "MapViewRteAreaStudy")
                {
                    UInt32 state = 0;
                    UInt32.TryParse(strState, out state);

                    _RteStudiesStates.Add(state);

                    string strText = child.Attributes["NodeText"].Value;
                    _RteStudiesTexts.Add(strText);

                    continue;
                }

                if (strNodeType == "MapViewMptStudy")
                {
                    UInt32 state = 0;
                    UInt32.TryParse(strState, out state);

                    _MptStudiesStates.Add(state);

                    string strText = child.Attributes["NodeText"].Value;
                    _MptStudiesTexts.Add(strText);

                    continue;
                }
            }

            // Reached after the loop whatever the children were; TreeNodes whose NodeType matches
            // no branch above have been ignored.
            return true;
        }

        /// <summary>
        /// State of the RFSystems node; 0 when the node is absent or its state does not parse.
        /// </summary>
        private UInt32 _RfSystemsState;

        private UInt32 _SiteState;

        private UInt32 _LinkState;

        /// <summary>
        /// State of the Views node; like the three fields above, it stays 0 when its node is absent
        /// or unparsable.
        /// </summary>
        private UInt32 _ViewsState;

        // false once a "Views" node has been read
        private bool _bUpgrade8MapViews = true;

        /// <summary>
        /// Parallel to _MapViewTexts: entry i of each comes from the same MapView TreeNode, in
        /// document order.
        /// </summary>
        private List<UInt32> _MapViewStates = new List<UInt32>();

        /// <summary>
        /// Parallel to _LayersTexts, one entry per MapViewLayer node.
        /// </summary>
        private List<UInt32> _LayersStates = new List<UInt32>();

        /// <summary>
        /// Parallel to _StudiesTexts, one entry per MapViewAreaStudy node.
        /// </summary>
        private List<UInt32> _StudiesStates = new List<UInt32>();

        /// <summary>
        /// Parallel to _RteStudiesTexts, one entry per MapViewRteAreaStudy node.
        /// </summary>
        private List<UInt32> _RteStudiesStates = new List<UInt32>();

        /// <summary>
        /// Parallel to _MptStudiesTexts, one entry per MapViewMptStudy node.
        /// </summary>
        private List<UInt32> _MptStudiesStates = new List<UInt32>();

        private List<string> _MapViewTexts = new List<string>();

        private List<string> _LayersTexts = new List<string>();

        private List<string> _StudiesTexts = new List<string>();

        private List<string> _RteStudiesTexts = new List<string>();

        private List<string> _MptStudiesTexts = new List<string>();
    } // Class ProjectPaneInfo

    /// <summary>
    /// Holds project-wide settings read from project.prj.xml. Each property returns the instance
    /// currently in its backing field, which ReadXML may replace. A reference taken before ReadXML
    /// can therefore differ from the one Common holds afterwards.
    /// </summary>
    public class Common
    {
        public DatabaseInfo.BuildingDatabaseInfo BuildingDbInfo { get { return _BuildingDbInfo; } }

        private DatabaseInfo.BuildingDASDatabase BuildingDasDatabase { get { return _BuildingDasDatabase; } }

        public DatabaseInfo.TowerDatabase TowerDatabase { get { return _TowerDatabase; } }

        public DatabaseInfo.DemographicDatabase DemographicDatabase { get { return _DemographicDatabase; } }

        public DatabaseInfo.GroundCoverDatabaseInfo GcvrDbInfo { get { return _GcvrDbInfo; } }

        public DatabaseInfo.TrafficDatabase TrafficDatabase { get { return _TrafficDatabase; } }

        public DatabaseInfo.TerrainDatabase TerrainDatabase { get { return _TerrainDatabase; } }

        public ALLATIAColor.ColorMapVector ColorMapVector { get { return _ColorMapVector; } }

        public MobileRemoteUnit.ReceiveUnitInfos ReceiveUnitInfos { get { return _ReceiveUnitInfos; } }

        public Core.Studies.Count.DemographicStudyInfo DemographicStudyInfo { get { return _DemographicStudyInfo; } }

        public Core.Studies.Count.TrafficStudyInfo TrafficStudyInfo { get { return _TrafficStudyInfo; } }

        public Core.Views.ToolTipOptions ToolTipOptions { get { return _ToolTipOptions; } }

        public Core.Studies.ServerSelectionCriteria ServerSelectionCriteria { get { return _ServerSelectionCriteria; } }

        public Layers.RayLayerOptions RayLayerOptions { get { return _RayLayerOptions; } }

        public DataGrid.LinkDetailsOptions LinkDetailsOptions { get { return _LinkDetailsOptions; } }

        public ProjectPaneInfo ProjectPaneInfo { get { return _ProjectPaneInfo; } }

        /// <summary>
        /// Construction does no I/O; every field already holds a default object, and ReadXML must
        /// be called to load the file.
        /// </summary>
        public Common()
        { }

        /// <summary>
        /// Reads the different external databases from the xml file.
        /// </summary>
        public bool ReadXML()
        {
            // The fixed file name is appended to the project directory with a backslash. A missing
            // file returns false before any field is changed.
            string commonXmlFileName = DataPath.GetProjectDir() + "\\project.prj.xml";

            if (!File.Exists(commonXmlFileName)) return false;

            // The CommonData element is requested; a null result also returns false with all
            // fields left as they were.
            XmlNode commonXmlNode = XMLHelper.PrepareXMLFromFile(commonXmlFileName, "CommonData");
            if (commonXmlNode == null) return false;

            XmlNodeList xmlChildren = commonXmlNode.ChildNodes;
            // The flag is on for the whole loop and off at the end. An exception from any child
            // reader propagates out of this method, so the reset below does not run.
            ALLATIABaseObject.GlobalReadingXML(true);

            // Read Each subgroup node and call it's readxml
            foreach (XmlNode xmlChildNode in xmlChildren)
            {
                // Each recognized element replaces its field with a new object fed the element's
                // outer XML. An element that appears twice is read twice and the later one wins.
                // Unknown names are ignored, and the bool results of the child readers are not
                // checked.
                if (xmlChildNode.Name == "BuildingDatabase")
                {
                    _BuildingDbInfo = new DatabaseInfo.BuildingDatabaseInfo();
                    _BuildingDbInfo.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "BuildingDASDatabase")
                {
                    _BuildingDasDatabase = new DatabaseInfo.BuildingDASDatabase();
                    _BuildingDasDatabase.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "TowerDatabase")
                {
                    _TowerDatabase = new DatabaseInfo.TowerDatabase();
                    _TowerDatabase.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "DemographicDatabase")
                {
                    _DemographicDatabase = new DatabaseInfo.DemographicDatabase();
                    _DemographicDatabase.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "LandUseClutterDatabase")
                {
                    _GcvrDbInfo = new DatabaseInfo.GroundCoverDatabaseInfo();
                    _GcvrDbInfo.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "TrafficDatabase")
                {
                    _TrafficDatabase = new DatabaseInfo.TrafficDatabase();
                    _TrafficDatabase.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "TerrainDatabase")
                {
                    _TerrainDatabase = new DatabaseInfo.TerrainDatabase();
                    _TerrainDatabase.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "ColorMapVector")
                {
                    _ColorMapVector = new ALLATIAColor.ColorMapVector();
                    _ColorMapVector.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "ReceiveUnits")
                {
                    _ReceiveUnitInfos = new MobileRemoteUnit.ReceiveUnitInfos();
                    _ReceiveUnitInfos.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "DemographicStudy")
                {
                    // The study infos take an XmlNode, so the outer XML is parsed again first. If
                    // that yields null, the field keeps its previous instance instead of being
                    // replaced.
                    XmlNode demographicStudyNode = XMLHelper.PrepareXML(xmlChildNode.OuterXml);

                    if (demographicStudyNode != null)
                    {
                        _DemographicStudyInfo = new Core.Studies.Count.DemographicStudyInfo();
                        _DemographicStudyInfo.ReadXML(demographicStudyNode);
                    }
                } // DemographicStudy
                else if (xmlChildNode.Name == "TrafficStudy")
                {
                    XmlNode trafficStudyNode = XMLHelper.PrepareXML(xmlChildNode.OuterXml);

                    if (trafficStudyNode != null)
                    {
                        _TrafficStudyInfo = new Core.Studies.Count.TrafficStudyInfo();
                        _TrafficStudyInfo.ReadXML(trafficStudyNode);
                    }
                }
                else if (xmlChildNode.Name == "SiteToolTipOptionsInfo")
                {
                    // Tooltip options are read into the existing _ToolTipOptions object, replacing
                    // only its Site, CPE or Link part. The three elements can come in any order,
                    // and the ToolTipOptions property keeps returning the same object.
                    _ToolTipOptions.Site = new Core.Views.SiteToolTipOptionsInfo();
                    _ToolTipOptions.Site.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "CPEToolTipOptionsInfo")
                {
                    _ToolTipOptions.CPE = new Core.Views.CpeToolTipOptionsInfo();
                    _ToolTipOptions.CPE.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "LinkToolTipOptionsInfo")
                {
                    _ToolTipOptions.Link = new Core.Views.LinkToolTipOptionsInfo();
                    _ToolTipOptions.Link.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "ServerSelectionCriteria")
                {
                    _ServerSelectionCriteria = new Core.Studies.ServerSelectionCriteria();
                    _ServerSelectionCriteria.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "RayLayerOptions")
                {
                    _RayLayerOptions = new Layers.RayLayerOptions();
                    _RayLayerOptions.ReadXML(xmlChildNode.OuterXml);
                } // Ray Layer Options
                else if (xmlChildNode.Name == "LinkDetailsOptions")
                {
                    _LinkDetailsOptions = new DataGrid.LinkDetailsOptions();
                    _LinkDetailsOptions.ReadXML(xmlChildNode.OuterXml);
                } // Link Details Options
                else if (xmlChildNode.Name == "PROJECT_PANE_TREE")
                {
                    _ProjectPaneInfo = new ProjectPaneInfo();
                    // The element handed over is the PROJECT_PANE_TREE element itself, the root
                    // name ProjectPaneInfo's node reader checks for.
                    _ProjectPaneInfo.ReadXML(xmlChildNode.OuterXml);
                } // Project Pane

            } // foreach, loop for each child node

            ALLATIABaseObject.GlobalReadingXML(false);
            // Returns true once the file was opened, regardless of which sections were present or
            // read successfully.
            return true;

        } // ReadXML

        /// <summary>
        /// Default instances: each stays in place until ReadXML meets the matching element, so a
        /// file without that section leaves a freshly constructed object here.
        /// </summary>
        private DatabaseInfo.BuildingDatabaseInfo _BuildingDbInfo = new DatabaseInfo.BuildingDatabaseInfo();

        public DatabaseInfo.BuildingDASDatabase _BuildingDasDatabase = new DatabaseInfo.BuildingDASDatabase();

        private DatabaseInfo.TowerDatabase _TowerDatabase = new DatabaseInfo.TowerDatabase();

        private DatabaseInfo.DemographicDatabase _DemographicDatabase = new DatabaseInfo.DemographicDatabase();

        private DatabaseInfo.GroundCoverDatabaseInfo _GcvrDbInfo = new DatabaseInfo.GroundCoverDatabaseInfo();

        private DatabaseInfo.TrafficDatabase _TrafficDatabase = new DatabaseInfo.TrafficDatabase();

        private DatabaseInfo.TerrainDatabase _TerrainDatabase = new DatabaseInfo.TerrainDatabase();

        private ALLATIAColor.ColorMapVector _ColorMapVector = new ALLATIAColor.ColorMapVector();

        private MobileRemoteUnit.ReceiveUnitInfos _ReceiveUnitInfos = new MobileRemoteUnit.ReceiveUnitInfos();

        private Core.Studies.Count.DemographicStudyInfo _DemographicStudyInfo = new Core.Studies.Count.DemographicStudyInfo();

        private Core.Studies.Count.TrafficStudyInfo _TrafficStudyInfo = new Core.Studies.Count.TrafficStudyInfo();

        private Core.Views.ToolTipOptions _ToolTipOptions = new Core.Views.ToolTipOptions();

        private Core.Studies.ServerSelectionCriteria _ServerSelectionCriteria = new Core.Studies.ServerSelectionCriteria();

        private Layers.RayLayerOptions _RayLayerOptions = new Layers.RayLayerOptions();

        private DataGrid.LinkDetailsOptions _LinkDetailsOptions = new DataGrid.LinkDetailsOptions();
        
        private ProjectPaneInfo _ProjectPaneInfo=new ProjectPaneInfo();

    } // class Common

    /// <summary>
    /// Loads the map views from project.map.xml in the project directory.
    /// </summary>
    public class MapViews
    {
        public Views.Views Views { get { return _Views; } }

        public MapViews()
        { }

        /// <summary>
        /// Follows the same pattern as Common.ReadXML. It returns false when the file is missing or
        /// has no ViewFile root. Otherwise it replaces _Views for each Views child (the last one
        /// wins), ignores other children and returns true.
        /// </summary>
        public bool ReadXML()
        {
            string projMapFileName = DataPath.GetProjectDir() + "\\project.map.xml";
            
            if (!File.Exists(projMapFileName)) return false;

            XmlNode mapNode = XMLHelper.PrepareXMLFromFile(projMapFileName, "ViewFile");
            if (mapNode == null) return false;

            XmlNodeList xmlChildren = mapNode.ChildNodes;
            ALLATIABaseObject.GlobalReadingXML(true);

            // Read Each subgroup node and call it's readxml
            foreach (XmlNode xmlChildNode in xmlChildren)
            {
                if (xmlChildNode.Name == "Views")
                {
                    _Views = new Views.Views();
                    _Views.ReadXML(xmlChildNode.OuterXml);
                }
            } // foreach, loop for each child node

            ALLATIABaseObject.GlobalReadingXML(false);

            return true;
        }

        /// <summary>
        /// Default views, kept when the file has no Views element or ReadXML is never called.
        /// </summary>
        private Views.Views _Views = new Views.Views();
    } // Class MapViews

    /// <summary>
    /// Holds the standard project settings read from project.std.xml. As in Common, each property
    /// returns whatever instance ReadXML last stored in its field.
    /// </summary>
    public class Standard
    {
        public PropModel.PropModels PropModels { get { return _PropModels; } }

        public Link.LinkReliabilityInfos LinkRelInfos { get { return _LinkRelInfos; } }

        // STUDY PREFERENCES XML SECTION
        public Studies.StudyPrefs StudyPrefs { get { return _StudyPrefs; } }

        /// <summary>
        /// Older monte-carlo reliability preferences, some of which were moved when necessary into the monte-carlo New Study Reliability reference point
        /// </summary>
        public MonteCarlo.MonteCarloInfo MonteCarloInfo { get { return _MonteCarloInfo; } }

        public MonteCarlo.MonteCarloInfo MonteCarloInfo3G { get { return _MonteCarloInfo3G; } }

        public MonteCarlo.MonteCarloInfoLTE MonteCarloLTE { get { return _MonteCarloLTE; } }

        public MonteCarlo.MonteCarloInfoWiMAX MonteCarloWiMax { get { return _MonteCarloWiMax; } }

        public Link.LinkLabels LinkLabels { get { return _LinkLabels; } }

        public Link.LinkStudyPrefs LinkPrefs { get { return _LinkPrefs; } }

        /// <summary>
        /// Digital Link system parameters
        /// </summary>
        public SystemInfo.DigitalSystemParametersInfo DigSysInfo { get { return _DigSysInfo; } }

        /// <summary>
        /// TSB88 System parameters
        /// </summary>
        public SystemInfo.TSB88SysParamsInfo TSB88SysParamsInfo { get { return _TSB88SysParamsInfo; } }

        public Studies.UplinkIX UplinkIX { get { return _UplinkIX; } }

        // Measurement Data Analysis
        public Tx.MeasAnalysisInfo MeasurementAnalysisInfo { get { return _MeasAnalysis; } }

        // List<MimoInfo> , not thread-safe
        public MimoInfoList MimoInfoList { get { return _MimoInfoList; } }

        public SystemInfo.OFDMInfoVectorLTE LteAMODList { get { return _LteAMODList; } }

        public RF_Templates RF_Templates
        {
            get { return _RFTemplates; }
        }

        public SystemInfo._1G2G3G.SystemTypeInfos G12Systems { get { return _G12SystemTypeInfos; } }

        public SystemInfo._1G2G3G.SystemTypeInfos G3Systems { get { return _G3SystemTypeInfos; } }

        public EquipmentList.RFEquipmentListInfo RfEquipmentListInfo { get { return _RfEquipmentListInfo; } }

        public Tx.Group.TxGroups TxGroups { get { return _TxGroups; } }

        public Core.Link.Group.LinkGroups LinkGroups { get { return _LinkGroups; } }

        public Core.CPE.Group.CPEGroups CPEGroups { get { return _CPEGroups; } }
       

        /// <summary>
        /// Construction does no I/O; ReadXML must be called to replace the defaults with the file's
        /// contents.
        /// </summary>
        public Standard()
        { }

        /// <summary>
        /// Reads the standard project settings from the xml file and formats it in the project objects.
        /// </summary>
        /// <returns>bool</returns>
        public bool ReadXML()
        {
            // Fixed file name under the project directory; a missing file or a missing
            // StandardData root returns false without touching any field.
            string projStdFileName = DataPath.GetProjectDir() + "\\project.std.xml";
            if (!File.Exists(projStdFileName)) return false;

            XmlNode globalProjNode = XMLHelper.PrepareXMLFromFile(projStdFileName, "StandardData");
            if (globalProjNode == null) return false;

            XmlNodeList xmlChildren = globalProjNode.ChildNodes;

            // Note: If any element is copied/pasted into the standard xml file with a
            // name not in the ObjectModel.xsd, it can corrupt the xml and we cannot
            // read it since we're checking the schema.  This is why certain pastes into
            // places can cause the error
            // Exception thrown: 'System.InvalidOperationException' in System.Xml.dll
            // Additional information: There is an error in XML document

            bool success = false;
            // Any exception from the child readers ends the read. The catch turns the global
            // reading flag off again, because the inner reader never reached its own reset, and
            // success stays false. Sections read before the failure keep their new values.
            try
            {
                success = ReadXML(xmlChildren);
            }
            catch (Exception)
            {
                ALLATIABaseObject.GlobalReadingXML(false);
            }

            return success;
        }

        /// <summary>
        /// Loops through each child node of the standard xml file and formats it into the right project objects.
        /// </summary>
        /// <param name="xmlChildren">The children to the node</param>
        /// <returns>bool</returns>
        private bool ReadXML(XmlNodeList xmlChildren)
        {
            // Read Each subgroup node and call it's readxml
            ALLATIABaseObject.GlobalReadingXML(true); 
            // Dispatches each child of StandardData by element name, replacing the matching field
            // with a new object. Unknown names are ignored, a duplicate is read again with the
            // last one winning, and the method returns true whenever the loop finishes.
            foreach (XmlNode xmlChildNode in xmlChildren)
            {
                if (xmlChildNode.Name == "PropModels")
                {
                    _PropModels = new PropModel.PropModels();
                    _PropModels.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "FirstGen")
                {
                    _MonteCarloInfo = new MonteCarlo.MonteCarloInfo();
                    // FirstGen and ThirdGen are wrapper elements. The Monte Carlo reader is given
                    // their first child, not the wrapper, and both use the same MonteCarloInfo
                    // type.
                    _MonteCarloInfo.ReadXML(xmlChildNode.FirstChild);
                }
                else if (xmlChildNode.Name == "ThirdGen")
                {
                    _MonteCarloInfo3G = new MonteCarlo.MonteCarloInfo();
                    _MonteCarloInfo3G.ReadXML(xmlChildNode.FirstChild);
                }
                else if (xmlChildNode.Name == "MeasAnalysis")
                {
                    _MeasAnalysis = new Tx.MeasAnalysisInfo();
                    _MeasAnalysis.ReadXML(xmlChildNode.OuterXml);
                }
                else if (xmlChildNode.Name == "RF_Templates")
                {
                    // From here on, most readers receive the XmlNode itself rather than its outer
                    // XML string.
                    _RFTemplates = new RF_Templates();
                    _RFTemplates.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "TPathLabels")
                {
                    _LinkLabels = new Link.LinkLabels();
                    _LinkLabels.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "LinkStudy")
                {
                    _LinkPrefs = new Link.LinkStudyPrefs();
                    _LinkPrefs.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "TSB88SysParams")
                {
                    _TSB88SysParamsInfo = new SystemInfo.TSB88SysParamsInfo();
                    _TSB88SysParamsInfo.ReadXML(xmlChildNode);
                } // TSB88 System Parameters
                else if (xmlChildNode.Name == "UplinkIX")
                {
                    // Built with the same constructor arguments as the field initializer, so any
                    // value the element does not set keeps that default.
                    _UplinkIX = new Studies.UplinkIX(Studies.UplinkIX.TemperatureType.STANDARD, RFGroups.GetMasterGroupName(), Studies.UplinkIX.UplinkIxTypes.ABSOLUTE, -160d, 0d);
                    _UplinkIX.ReadXML(xmlChildNode);
                } // Uplink IX
                else if (xmlChildNode.Name == "LinkReliabilities")
                {
                    _LinkRelInfos = new Link.LinkReliabilityInfos();
                    _LinkRelInfos.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "StudyPrefs")
                {
                    _StudyPrefs = new Studies.StudyPrefs();
                    _StudyPrefs.ReadXML(xmlChildNode);
                } // Study Preferences
                else if (xmlChildNode.Name == "MonteCarloInfoLTE")
                {
                    _MonteCarloLTE = new MonteCarlo.MonteCarloInfoLTE();
                    _MonteCarloLTE.ReadXML(xmlChildNode);
                }  // LTE Monte Carlo
                else if (xmlChildNode.Name == "MonteCarloInfoWiMAX")
                {
                    _MonteCarloWiMax = new MonteCarlo.MonteCarloInfoWiMAX();
                    _MonteCarloWiMax.ReadXML(xmlChildNode);
                }  // WiMAX Monte Carlo
                else if (xmlChildNode.Name == "TxGroups")
                {
                    _TxGroups = new ALLATIA.Core.Tx.Group.TxGroups();
                    _TxGroups.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "LinkGroups")
                {
                    _LinkGroups = new ALLATIA.Core.Link.Group.LinkGroups();
                    _LinkGroups.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "CPEGroups")
                {
                    _CPEGroups = new Core.CPE.Group.CPEGroups();
                    _CPEGroups.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "DigSysParams")
                {
                    _DigSysInfo = new SystemInfo.DigitalSystemParametersInfo();
                    _DigSysInfo.ReadXML(xmlChildNode);
                } // Digital System Parameters
                else if (xmlChildNode.Name == "FirstGenSystem")
                {
                    // The wrapper's first child is read. The constructor flag is false for the
                    // 1G/2G list and true for the 3G list, matching the two field initializers.
                    _G12SystemTypeInfos = new SystemInfo._1G2G3G.SystemTypeInfos(false);
                    _G12SystemTypeInfos.ReadXML(xmlChildNode.FirstChild);
                } // 1G/2G System Type Info
                else if (xmlChildNode.Name == "ThirdGenSystem")
                {
                    _G3SystemTypeInfos = new SystemInfo._1G2G3G.SystemTypeInfos(true);
                    _G3SystemTypeInfos.ReadXML(xmlChildNode.FirstChild);
                } //3G Info
                else if (xmlChildNode.Name == "RFEquipmentList")
                {
                    _RfEquipmentListInfo = new ALLATIA.Core.EquipmentList.RFEquipmentListInfo();
                    _RfEquipmentListInfo.ReadXML(xmlChildNode);
                }
                else if (xmlChildNode.Name == "MimoInfoList")
                {
                    // The count comes from the first attribute, whatever its name; no attributes
                    // or an unparsable value give 0 and an empty list. Only the first count
                    // children are read: with a value of "3", children 0, 1 and 2 become MimoInfo
                    // entries and any later children are ignored.
                    int count = 0;
                    _MimoInfoList = new MimoInfoList();
                    if (xmlChildNode.Attributes.Count > 0)
                    {
                        string strCnt = xmlChildNode.Attributes[0].Value;
                        int.TryParse(strCnt, out count);
                    }
                    _MimoInfoList.Clear();
                    for (int i = 0; i < count; i++)
                    {
                        var mimo = new MimoInfo();
                        mimo.ReadXML(xmlChildNode.ChildNodes[i]);
                        _MimoInfoList.Add(mimo);
                    }
                }
                else if (xmlChildNode.Name == "OFDMLISTLTE")
                {
                    _LteAMODList = new SystemInfo.OFDMInfoVectorLTE();
                    _LteAMODList.ReadXML(xmlChildNode);
                } // AMOD List

            } // foreach, loop for each childnode of standard node

            // Turned off here on normal completion; on an exception, the caller's catch does it
            // instead.
            ALLATIABaseObject.GlobalReadingXML(false);
            return true;
        }

        /// <summary>
        /// Defaults kept when the standard file lacks the matching section, or until ReadXML is
        /// called.
        /// </summary>
        private PropModel.PropModels _PropModels = new PropModel.PropModels();

        private Link.LinkReliabilityInfos _LinkRelInfos = new Link.LinkReliabilityInfos();

        private Studies.StudyPrefs _StudyPrefs = new Studies.StudyPrefs();

        private MonteCarlo.MonteCarloInfo _MonteCarloInfo = new MonteCarlo.MonteCarloInfo();

        public MonteCarlo.MonteCarloInfo _MonteCarloInfo3G = new MonteCarlo.MonteCarloInfo();

        private MonteCarlo.MonteCarloInfoLTE _MonteCarloLTE = new MonteCarlo.MonteCarloInfoLTE();

        private MonteCarlo.MonteCarloInfoWiMAX _MonteCarloWiMax = new MonteCarlo.MonteCarloInfoWiMAX();

        private Link.LinkLabels _LinkLabels = new Link.LinkLabels();

        private Link.LinkStudyPrefs _LinkPrefs = new Link.LinkStudyPrefs();

        private SystemInfo.DigitalSystemParametersInfo _DigSysInfo = new SystemInfo.DigitalSystemParametersInfo();

        private SystemInfo.TSB88SysParamsInfo _TSB88SysParamsInfo = new SystemInfo.TSB88SysParamsInfo();

        /// <summary>
        /// Default uplink settings; the UplinkIX branch in ReadXML rebuilds with these same
        /// arguments before reading the element.
        /// </summary>
        private Studies.UplinkIX _UplinkIX = new Studies.UplinkIX(Studies.UplinkIX.TemperatureType.STANDARD, RFGroups.GetMasterGroupName(), Studies.UplinkIX.UplinkIxTypes.ABSOLUTE, -160d, 0d);

        private Tx.MeasAnalysisInfo _MeasAnalysis = new Tx.MeasAnalysisInfo();

        private MimoInfoList _MimoInfoList = new MimoInfoList();

        private SystemInfo.OFDMInfoVectorLTE _LteAMODList = new SystemInfo.OFDMInfoVectorLTE();

        private RF_Templates _RFTemplates = new RF_Templates();

        private SystemInfo._1G2G3G.SystemTypeInfos _G12SystemTypeInfos = new SystemInfo._1G2G3G.SystemTypeInfos(false);

        private SystemInfo._1G2G3G.SystemTypeInfos _G3SystemTypeInfos = new SystemInfo._1G2G3G.SystemTypeInfos(true);

        private EquipmentList.RFEquipmentListInfo _RfEquipmentListInfo = new EquipmentList.RFEquipmentListInfo();

        private Tx.Group.TxGroups _TxGroups = new Tx.Group.TxGroups();

        private Core.Link.Group.LinkGroups _LinkGroups = new Core.Link.Group.LinkGroups();

        private Core.CPE.Group.CPEGroups _CPEGroups = new Core.CPE.Group.CPEGroups();

    } // Class Standard

} // namespace ALLATIA.Core
