using System;
using System.Linq;
using System.Xml;



namespace ALLATIA.Core.DatabaseInfo
{
    /// <summary>
    /// Building-database settings; each path property keeps its token handling to the times when
    /// XML is not being read or written.
    /// </summary>
    public class BuildingDatabaseInfo : ALLATIABaseObject
    {
        public BuildingDatabaseInfo()
        {
            m_XMLName = "BuildingDatabase";
        }

        private bool _PreprocessBuildingDataForWallClosuresConnections = false;
        private bool _UseBuildingDasDesignFiles = false;

        /// <summary>
        /// This member variable saves the index of the chosen Tx template in the list of Transmitter Templates that
        /// are enabled for performing dominant signal analysis inside building structures
        /// </summary>
        private int _BuildingDasTxTemplateIndex = 0;


        /// <summary>
        /// gets/sets the path to the building floor plan database
        /// </summary>
        private string _BuildingFloorplanDatabasePath = "";

        /// <summary>
        /// gets/sets the path to the data file containing the indices to custom wall material data
        /// This data file contains the names and constants used for user-defined wall materials
        /// </summary>
        private string _WallMaterialTypeDataFilename = "";
        /// <summary>
        /// While XML is being read or written, the raw tokenized path is used; at other times the
        /// getter expands tokens and the setter stores a tokenized form and marks the object
        /// updated.
        /// </summary>
        public string BuildingFloorplanDatabasePath
        {
            get
            {
                // Checking this flag keeps tokenized paths in the file and stops them from being
                // expanded twice on load.
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    return _BuildingFloorplanDatabasePath;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_BuildingFloorplanDatabasePath, false);
            }
            set
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    _BuildingFloorplanDatabasePath = value;
                else
                {
                    this._BuildingFloorplanDatabasePath = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        public string WallMaterialTypeDataFilename
        {
            get
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    return _WallMaterialTypeDataFilename;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_WallMaterialTypeDataFilename, false);
            }
            set
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    _WallMaterialTypeDataFilename = value;
                else
                {
                    this._WallMaterialTypeDataFilename = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

		private string _BuildingAttributeFilename = "";
        /// <summary>
        /// gets/sets the path to the file containing the user-entered attributes for individual buildings
        /// The file contains coded values to determine if a building is fully exposed/partially exposed/
        /// completely completely buried inside a building. Also has wall material skew-angle information
        /// </summary>
        public string BuildingAttributeFilename
        {
            get
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    return _BuildingAttributeFilename;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_BuildingAttributeFilename, false);
            }
            set
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    _BuildingAttributeFilename = value;
                else
                {
                    this._BuildingAttributeFilename = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        private string _BuildingDasDatabasePath = "";

        /// <summary>
        /// gets/sets the path to the building DAS publish database that saves applicable sites,
        /// Rx points and Tx transmitter templates for automatically performing dominant multipath analysis
        /// for inside building structures
        /// </summary>
        public string BuildingDasDatabasePath
        {
            get
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    return _BuildingDasDatabasePath;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_BuildingDasDatabasePath, false);
            }
            set
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    _BuildingDasDatabasePath = value;
                else
                {
                    this._BuildingDasDatabasePath = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        /// <summary>
        /// Gets/sets the flag for enabling choices to process building floor plan data for
        /// wall closures and connections
        /// </summary>
        public bool PreprocessBuildingDataForWallClosuresConnections
        {
            get { return _PreprocessBuildingDataForWallClosuresConnections; }
            set { _PreprocessBuildingDataForWallClosuresConnections = value; this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated; }
        }

        /// <summary>
        /// Gets/sets the flag for enabling the choice of using building DAS design files
        /// instead of routinely generating RKTER results for every building
        /// </summary>
        public bool UseBuildingDasDesignFiles
        {
            get { return _UseBuildingDasDesignFiles; }
            set { _UseBuildingDasDesignFiles = value; this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated; }
        }

        private double _BuildingHeightErrorMargin = 2.0;

        /// <summary>
        /// Gets/sets the value of the building height error in meters.
        /// This value will be added to the geometric building height to
        /// required for computing transmission loss. This number can represent an improved estimate of the
        /// building height
        /// </summary>
        public double BuildingHeightErrorMargin
        {
            get { return _BuildingHeightErrorMargin; }
            set { _BuildingHeightErrorMargin = value; this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated; }
        }
        /// <summary>
        /// Gets/sets the index of the Tx template chosen to perform building DAS signal analysis from the
        /// TxTemplates container member variable of the building retrieval collection class "BuildingDasRetrievalData"
        /// </summary>
        public int BuildingDasTxTemplateIndex
        {
            get { return _BuildingDasTxTemplateIndex; }
            set { _BuildingDasTxTemplateIndex = value; this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated; }
        }
    }

    /// <summary>
    /// GroundCoverDatabaseInfo contains the necessary information used by the calculation engine to access USGS .151 format
    /// ground measurements. 
    /// </summary>
    /// <remarks>
    /// Datasheet:
    /// 
    ///		<tr>
    ///			<td>Attenuation File</td>
    ///			<td>The attenuation file used to calculate the attenuation loss from clutter</td>
    ///		</tr>
    ///		<tr>
    ///			<td>Data Set Type</td>
    ///			<td>The USGS or Planet database type of land use data (clutter heights)</td>
    ///		</tr>
    ///		<tr>
    ///			<td>Directory Path</td>
    ///			<td>The directory path for folder containing the USGS .151 formatted data</td>
    ///		</tr>
    /// End datasheet
    /// </remarks>
    public class GroundCoverDatabaseInfo : ALLATIABaseObject
    {
        public GroundCoverDatabaseInfo()
        {
            m_XMLName = "LandUseClutterDatabase";
        }

        public string AttenuationFile
        {
            get
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    return _AttenuationFile;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_AttenuationFile, false);
            }
            set
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    _AttenuationFile = value;
                else
                {
                    this._AttenuationFile = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        public string BnaClutterRegion
        {
            get
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    return _BnaClutterRegion;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_BnaClutterRegion, false);
            }
            set
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    _BnaClutterRegion = value;
                else
                {
                    this._BnaClutterRegion = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        public string BnaNewClutterDatafile
        {
            get
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    return _BnaNewClutterDatafile;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_BnaNewClutterDatafile, false);
            }
            set
            {
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                    _BnaNewClutterDatafile = value;
                else
                {
                    this._BnaNewClutterDatafile = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        public double GridSpacing
        {
            get { return _GridSpacing; }
            set { _GridSpacing = value; ObjectState = ALLATIABaseObject.ObjectStateType.Updated; }
        }

        /// <summary>
        /// Replacing the path object marks this object updated, but edits made inside the returned
        /// object only mark that object.
        /// </summary>
        public GroundcoverPath GoundcoverData
        {
            get { return _GroundcoverPath; }
            set { _GroundcoverPath = value; ObjectState = ALLATIABaseObject.ObjectStateType.Updated; }
        }

        /// <summary>
        /// Holds attenuation file
        /// </summary>
        private string _AttenuationFile = "gcattn.dat";

        string _BnaClutterRegion = "";

        string _BnaNewClutterDatafile = "";


        /// <summary>
        /// spacing of the groundocver grid in arc seconds
        /// </summary>
        double _GridSpacing = 0.1;

        GroundcoverPath _GroundcoverPath = new GroundcoverPath();


        #region XMLMethods

        public override bool ReadXML(XmlNode landUseClutterDbNode)
        {
            if (landUseClutterDbNode.Name != "LandUseClutterDatabase")
                return false;

            bool retVal = base.ReadXML(landUseClutterDbNode);
            // The groundcover path has to be the first child of the database node, both for
            // reading and updating.
            retVal = retVal ? _GroundcoverPath.ReadXML(landUseClutterDbNode.ChildNodes[0]) : retVal;
            return retVal;
        }

        public override bool UpdateXML(XmlNode landUseClutterDbNode)
        {
            bool retVal = base.UpdateXML(landUseClutterDbNode);
            retVal = retVal ? _GroundcoverPath.UpdateXML(landUseClutterDbNode.ChildNodes[0]) : retVal;
            return retVal;
        }

        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "LandUseClutterDatabase";
            m_XMLWriteOrder = new string[] { "AttenuationFile", "BnaClutterRegion", "BnaNewClutterDatafile", "GridSpacing"};

            bool retVal = base.WriteXML(node);
            // This assumes the database element just written is node's first child; if node
            // already had children, the path goes under the wrong element.
            XmlNode childNode = node.FirstChild;
            retVal = retVal ? _GroundcoverPath.WriteXML(childNode) : retVal;
            return retVal;
        }
        #endregion

        /// <summary>
        /// Represents a path to a groundcover folder and and its associated type
        /// </summary>
        public class GroundcoverPath : ALLATIABaseObject
        {
            public GroundcoverPath()
            {
                m_XMLName = "GroundcoverPath";
            }

            //2. GcvrDBType types enumeration
            public static String[] GcvrDBTypeStrings = { "-None-", "USGS-ALLATIA format (.151 files)", "ALLATIA .GCV format", "MSI Planet land use (clutter) data format", "ALLATIA-ASCII land use (clutter) data format", "ALLATIA .GCE format"};


            private allatia.groundCover.GcvrDBType _Type = allatia.groundCover.GcvrDBType.USGS;
            public string Type
            {
                // Reading a type that maps to zero or below gives an index out of range.
                get { return GcvrDBTypeStrings[(int)_Type - 1]; }
                // A string that is not in the list gives IndexOf -1, so the type is set to enum
                // value 0.
                set { _Type = (allatia.groundCover.GcvrDBType)(Array.IndexOf(GcvrDBTypeStrings, value) + 1); ObjectState = ObjectStateType.Updated; }
            }

            private string _Path = @"c:\gcvr\";
            public string Path
            {
                get
                {
                    if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                        return _Path;
                    return ALLATIA.Util.PathTokenizer.UntokenizePath(_Path, false);
                }
                set
                {
                    if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                        _Path = value;
                    else
                    {
                        this._Path = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                        this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                    }
                }
            }

            private bool _Active = true;
            public bool Active
            {
                get { return _Active; }
                set { _Active = value; ObjectState = ObjectStateType.Updated; }
            }

            /// <summary>
            /// This hides object.GetType, so the result depends on the static type of the reference
            /// used.
            /// </summary>
            public allatia.groundCover.GcvrDBType GetType()
            {
                return _Type;
            }

            public void SetType(allatia.groundCover.GcvrDBType dbType)
            {
                _Type = dbType;
                ObjectState = ObjectStateType.Updated;
            }
        }
    }

}
