using System;
using System.Collections.Generic;
using System.Xml;

namespace ALLATIA.Core.Studies.Area
{

    /// <summary>
    /// Summary description for AreaStudyInfo.
    /// </summary>
	public class AreaStudyInfo : ALLATIABaseObject
	{
        // Struct definitions 
        private struct FCC
        {
            /// <summary>
            /// Defaults for these three members are set in the constructor, because a struct field
            /// cannot carry an initializer.
            /// </summary>
            public bool show_contour_labels_;
            public bool show_contour_txnames_;

            public double contour_line_width_;
        }
		// Private methods
		private int getInterferenceSourceCode()
		{
			// Bit code for the interference sources: bit 0 (value 1) is set when the remote is
			// included and bit 1 (value 2) when base-to-base interference is included. So both
			// flags on give 3 and neither gives 0.
			return (_IncludeInterferingRemote ? 1 : 0) + (_IncludeBaseToBaseInterference ? 2 : 0);
		}

		private const int MAX_NO_OF_FCC_CONTOURS = 5;

		/// <summary>
		/// Both group identifiers start as the master group name, so a freshly built study refers
		/// to that group until one is set.
		/// </summary>
		private string _GroupId = RFGroups.GetMasterGroupName();
		private string _SecondGroupId = RFGroups.GetMasterGroupName();
		/// <summary>
		/// GroupID2 has been added to the background study for the case when there are two transmitter files
		/// and we want to consider their combined effect; we need a new RF Group in order to plot signals
		/// from the second TX file on the grid, but keep the current information on the grid for the first set
		/// of transmitters selected.	03/17/2006
		/// </summary>
		private int _GroupID2;
        private int _AreaStudyType;
        private PlotType.PlotTypeEnum _PlotType;
        
		/// <summary>
		/// The numeric values are explicit, so any code that stores or compares them as integers
		/// depends on them; keep existing numbers unchanged when adding members.
		/// </summary>
		public enum CalculationMethod
		{
			RADIAL_LINE = 1,
			DIRECT_TO_GRID = 2,
			ROUTE_STUDY = 3,
			MPT_STUDY = 4
		}

		private CalculationMethod _CalcMethod = CalculationMethod.RADIAL_LINE;
		/// <summary>
		/// Values start at 1 and are explicit; do not renumber them, since other code may hold them
		/// as integers.
		/// </summary>
		public enum NoiseInterferenceTypeType
		{
			NOISE_AND_INTERFERENCE = 1,
			NOISE_ONLY = 2,
			INTERFERENCE_ONLY = 3,
			NOISE_AND_MEAS_INTRF = 4,
			MEAS_INTRF_ONLY = 5
		}

		private NoiseInterferenceTypeType _NoiseInterferenceType = NoiseInterferenceTypeType.NOISE_AND_INTERFERENCE;

		private bool _CalculateStudy = true;
		private string _Notes = "";

		private bool _bUseUplinkIndependentCalc;
		
		/// <summary>
		/// We want to show study info in the info section of the Background Study Summary window but don't
		/// want to haveaccess to the site's DataID.ID (just its DataID.Type) so we just store it too.  We 
		/// also need to access it from the designer class.   06/13/2006
		/// </summary>
		private int _ReceiveUnitId;

		/// <summary>
		/// COMPOSITE_GRID is 0, so a study whose display type is never set shows as a composite
		/// grid.
		/// </summary>
		public enum StudyDisplayTypeType
		{
			COMPOSITE_GRID = 0,
			COMPOSITE_CONTOURS = 1,
			FCC_TYPE_CONTOURS = 2,
			RADIAL_LINES = 3,
			_3D_COMPOSITE = 4,
			COLOR_GRADIENT = 5,
			GRID_ON_TERRAIN = 6,
			CONTOUR_ON_TERRAIN = 7,
			GRADIENT_ON_TERRAIN = 8
		}

		private StudyDisplayTypeType _StudyDisplayType;

		/// <summary>
		/// FCC Document Specific Parameters
		/// </summary>
		private FCC _FCC;

		/// <summary>
		/// The contour labels and transmitter names start switched on, and the contour line width
		/// starts at 0.5.
		/// </summary>
		public AreaStudyInfo()
		{
			this._FCC.show_contour_labels_ = true;
			this._FCC.show_contour_txnames_ = true;
			this._FCC.contour_line_width_ = .5;
		}

          // Public interface
		public string GroupIdentifier
		{
			get { return _GroupId; }
			// Every setter in this class marks the object Updated, so any assignment, even of an
			// unchanged value, flags the study as modified.
			set { _GroupId = value; ObjectState = ObjectStateType.Updated; }
		}


		public string SecondGroupIdentifier
		{
			get { return _SecondGroupId; }
			set { _SecondGroupId = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// GroupID2 has been added to the background study for the case when there are two transmitter files
		/// and we want to consider their combined effect; we need a new RF Group in order to plot signals
		/// from the second TX file on the grid, but keep the current information on the grid for the first set
		/// of transmitters selected.	03/17/2006
		/// </summary>
		public int GroupId2
		{
			get { return _GroupID2; }
			set { _GroupID2 = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// This integer is used to indicate that the available data is all converted to
		/// dB units, as in previous version.  If the value is 2 then the data is in dB*dB units and
		/// the data file needs to be converted.   2/8/2007
		/// </summary>
		public int AreaStudyType
		{
            get { return _AreaStudyType; }
            set { _AreaStudyType = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// PlotType is used in the calculation plane generation code to set the mode for study calculations.
		/// supported values are {1=Radial, 2=Gridded, 3=Route, 4=MPT} corresponding to the CalcMethodEnum below.
		/// </summary>
		public PlotType.PlotTypeEnum PlotType
		{
			get { return _PlotType; }
			set { _PlotType = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// There are now two modes of display - plan view contours and drive route.
		/// </summary>
		public CalculationMethod CalcMethod
		{
			get { return _CalcMethod; }
			set { _CalcMethod = value; ObjectState = ObjectStateType.Updated; }
		}


		public NoiseInterferenceTypeType NoiseInterferenceType
		{
			get { return _NoiseInterferenceType; }
			set { _NoiseInterferenceType = value; ObjectState = ObjectStateType.Updated; }
		}

		public bool CalculateStudy
		{
			get { return _CalculateStudy; }
			set { _CalculateStudy = value; ObjectState = ObjectStateType.Updated; }
		}


		/// <summary>
		/// Flag that will enable the Background Study computation to generate a grid of path loss values
		/// relative to the downlink path loss whenever the BS is detracting from the uplink SINR. 
		/// Implemented based on a legacy behavior for the TIC version of CoSim.  05/26/06
		/// </summary>
		public bool UseUplinkIndependentCalc
		{
			get { return _bUseUplinkIndependentCalc; }
			set { _bUseUplinkIndependentCalc = value; ObjectState = ObjectStateType.Updated; }
		}
		
		
		public string Notes
		{
			get { return _Notes; }
			set { _Notes = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// We want to show study info in the info section of the Background Study Summary window but don't
		/// want to haveaccess to the site's DataID.ID (just its DataID.Type) so we just store it too.  We 
		/// also need to access it from the designer class. 
		/// </summary>
		public int ReceiveUnitId
		{
			get { return _ReceiveUnitId; }
			set { _ReceiveUnitId = value; ObjectState = ObjectStateType.Updated; }
		}
		
		
		public StudyDisplayTypeType StudyDisplayType
		{
			get { return _StudyDisplayType; }
			set { _StudyDisplayType = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// Flag for showing all group identifiers associated with the groups displayed.
		/// </summary>

		public bool FCC_ShowContourLabels
		{
			get { return _FCC.show_contour_labels_; }
			set { _FCC.show_contour_labels_ = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// Flag for showing all SID ids comprising the group identifier.   
		/// </summary>
		public bool FCC_ShowContourTxnames
		{
			get { return _FCC.show_contour_txnames_; }
			set { _FCC.show_contour_txnames_ = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// Contour line width in pixels when drawn on screen.
		/// </summary>
		public double FCC_ContourLineWidth
		{
			get { return _FCC.contour_line_width_; }
			set { _FCC.contour_line_width_ = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// Contour line width in pixels when drawn on screen.
		/// </summary>
		private double _SignalContourLineWidth = 0.5;
		public double SignalContourLineWidth
		{
			get { return _SignalContourLineWidth; }
			set { _SignalContourLineWidth = value; ObjectState = ObjectStateType.Updated; }
		}


		private double _RadialLineWidth = 0.5;
		/// <summary>
		/// Width of radial lines in pixels when drawn on screen.
		/// </summary>
		public double RadialLineWidth
		{
			get { return _RadialLineWidth; }
			set { _RadialLineWidth = value; ObjectState = ObjectStateType.Updated; }
		}


		private double _EffectiveDisplayHeight = 10.0;
		public double EffectiveDisplayHeight
		{
			get { return _EffectiveDisplayHeight; }
			set { _EffectiveDisplayHeight = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// EffectiveDisplayHeightUseMobileHeight is used to lock the Effective Diaplay Height to the actual
		/// mobile height.
		/// </summary>
		private bool _EffectiveDisplayHeightUseMobileHeight = false;
		public bool EffectiveDisplayHeightUseMobileHeight
		{
			get { return _EffectiveDisplayHeightUseMobileHeight; }
			set { _EffectiveDisplayHeightUseMobileHeight = value; ObjectState = ObjectStateType.Updated; }
		}


		private double _GridEdgeDisplay = 1.0;
		public double GridEdgeDisplay
		{
			get { return _GridEdgeDisplay; }
			set { _GridEdgeDisplay = value; ObjectState = ObjectStateType.Updated; }
		}
		

		private bool _bShowGridLinesSignalOnly = false;

		public bool GridLinesSignalOnly
		{
			get { return _bShowGridLinesSignalOnly; }
			set { _bShowGridLinesSignalOnly = value; ObjectState = ObjectStateType.Updated;	}
		}

		/// <summary>
		/// The default of -120.0 is a signal level; it is used as given, with no range check in
		/// this class.
		/// </summary>
		private double _SignalLevelDisplayThreshold = -120.0;
		public double SignalLevelDisplayThreshold
		{
			get { return _SignalLevelDisplayThreshold; }
			set { _SignalLevelDisplayThreshold = value; ObjectState = ObjectStateType.Updated; }
		}


		private bool _ShowRemoteOnLegend = true;

		/// <summary>
		/// The trailing underscore is part of the public name, and callers refer to it by that
		/// name.
		/// </summary>
		public bool ShowRemoteOnLegend_
		{
			get { return _ShowRemoteOnLegend; }
			set { _ShowRemoteOnLegend = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// This flag is used to turn on an approximate procedure for computing the MLS server boundaries from
		/// the signal range values produced by the radial lines.   This was originally used to enable the
		/// MLS calculation for TD-LTE because of lack of information about server-blocker relationship to
		/// the user.  05/19/2010
		/// </summary>
		private bool _ControlMlsUsingApproxRange = false;
		public bool ControlMlsUsingApproxRange
		{
			get { return _ControlMlsUsingApproxRange; }
			set { _ControlMlsUsingApproxRange = value; ObjectState = ObjectStateType.Updated; }
		}

		private bool _ControlUsingSectorStudyRadius = false;
		/// <summary>
		/// This flag is used when we want to compute and carry out the study operations on a sector by sector basis,
		/// which means we do not want to base the particular MLS or T-C-O display operation on a neighbor sector's 
		/// study radius that matches the current 'BackgroundSignalCalcMethod'.  06/10/2010
		/// </summary>
		public bool ControlUsingSectorStudyRadius
		{
			get { return _ControlUsingSectorStudyRadius; }
			set { _ControlUsingSectorStudyRadius = value; ObjectState = ObjectStateType.Updated; }
		}

		private bool _IncludeInterferingRemote = true;
		/// <summary>
		/// Flag that is used to indicate whether or not the Remote is to be included in the interference estimates
		/// for the study. 
		/// </summary>
		public bool IncludeInterferingRemote
		{
			get { return _IncludeInterferingRemote; }
			set { _IncludeInterferingRemote = value; ObjectState = ObjectStateType.Updated; }
		}

		private bool _IncludeBaseToBaseInterference = false;
		/// <summary>
		/// Flag that is used to indicate whether or not inter-sector interference is to be considered 
		/// for the case of non-server transmitters.
		/// </summary>
		public bool IncludeBaseToBaseInterference
		{
			get { return _IncludeBaseToBaseInterference; }
			set { _IncludeBaseToBaseInterference = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// The limit defaults to 6. The setter accepts zero or negative values without checking
		/// them.
		/// </summary>
		private int _MaximumNumberInterferingSectors = 6;
		/// <summary>
		/// For cases where there are many sectors present (i.e. large transmitter databases)
		/// this variable controls the maximum number of interfering sectors that are to be
		/// considered.
		/// </summary>
		public int MaximumNumberInterferingSectors
		{
			get { return _MaximumNumberInterferingSectors; }
			set { _MaximumNumberInterferingSectors = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// The default is matched by name, so it has to equal an existing reliability method name
		/// exactly.
		/// </summary>
		private string _LinkReliabilityName = "Reliability Method 1";
		/// <summary>
		/// This data member is used to control the method used to determine the RangeDistribution percentages to be used
		/// for the points on the radial lines.
		/// </summary>
		public string LinkReliabilityName
		{
			get { return _LinkReliabilityName; }
			set { _LinkReliabilityName = value; ObjectState = ObjectStateType.Updated; }
		}

		private bool _bUseMIMOAdjustments = true;
		/// <summary>
		/// Flag used to control the use of MIMO adjustments in the study calculation, that is, to
		/// turn them on or off as desired.
		/// </summary>
		public bool UseMIMO_Adjustments
		{
			get { return _bUseMIMOAdjustments; }
			set { _bUseMIMOAdjustments = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// The default clearance fraction is 0.6; the setter applies no range check.
		/// </summary>
		private double _FresnelZoneClearance = 0.6;
		public double FresnelZoneClearance
		{
			get { return _FresnelZoneClearance; }
			set { _FresnelZoneClearance = value; ObjectState = ObjectStateType.Updated; }
		}

		/// <summary>
		/// The property names (UseFilterPolygon, FilterFileName) differ from these field names.
		/// </summary>
		private bool _bUseFilterFile = false;
		private string _FilterFileName = "";
		public bool UseFilterPolygon
		{
			get { return _bUseFilterFile; }
			set { _bUseFilterFile = value; ObjectState = ObjectStateType.Updated; }
		}

		public string FilterFileName
		{
			get { return _FilterFileName; }
			set { _FilterFileName = value; ObjectState = ObjectStateType.Updated; }
		}


		private bool _bUseChannelColorMLS = false;
		public bool UseChannelColorMls
		{
			get { return _bUseChannelColorMLS; }
			set { _bUseChannelColorMLS = value; ObjectState = ObjectStateType.Updated; }
		}
	}	// End of class AreaStudyInfo
}	// End of namespace ALLATIA.Core.Studies.Area

namespace ALLATIA.Core.Studies
{
	/// <summary>
	/// Summary description for StudyInfos.
	/// </summary>
	public class StudyInfos : ALLATIABaseObject
	{
		public enum StudyType
		{
			AREA = 1,
			ROUTE = 2,
			MPT = 3
		}

		private StudyType _StudyType = StudyType.AREA;

		/// <summary>
		/// The list holds AreaStudyInfo for every study type. The multipoint branch in ReadXML adds
		/// MptStudyInfo objects to it as well.
		/// </summary>
		protected List<ALLATIA.Core.Studies.Area.AreaStudyInfo> _Studies = new List<ALLATIA.Core.Studies.Area.AreaStudyInfo>();
		private int _Size = 0;
		private uint _Index = 0;
		private int _OverRideCalc = -1;
		private int _UiTrackIndex = -1;

		public List<ALLATIA.Core.Studies.Area.AreaStudyInfo> Studies
		{
			get { return _Studies; }
		}

		/// <summary>
		/// The getter returns the live list count. The setter only stores _Size, which the getter
		/// never reads, so assigning Size does not change what it returns.
		/// </summary>
		public int Size
		{
			get { return _Studies.Count; }
			set { _Size = value; ObjectState = ObjectStateType.Updated; }
		}

		public uint LastSelectedIndex
		{
			get { return _Index; }
			set { _Index = value; ObjectState = ObjectStateType.Updated; }
		}

		public int UiTrackIndex
		{
			get { return _UiTrackIndex; }
			set { _UiTrackIndex = value; ObjectState = ObjectStateType.Updated; }
		}

		public StudyInfos(StudyType studyType)
		{
			_StudyType = studyType;
		}

		/// <summary>
		/// Returns false when the node is null or its element name does not match this collection's
		/// study type. In that case the current list is left untouched.
		/// </summary>
		public override bool ReadXML(XmlNode node)
		{
			if (node == null)
				return false;

			if (_StudyType == StudyType.AREA && node.Name != "AreaStudies")
				return false;

			if (_StudyType == StudyType.ROUTE && node.Name != "RouteStudies")
				return false;

			if (_StudyType == StudyType.MPT && node.Name != "MultipointStudies")
			    return false;

			// The list is cleared only after the node name has been accepted, so a rejected node
			// keeps the existing studies.
			_Studies.Clear();

			bool b = base.ReadXML(node);

			// Every child node becomes a study entry. For ROUTE neither branch runs, so a route
			// collection reads back empty.
			foreach (XmlNode n in node)
			{
				if (_StudyType == StudyType.AREA)
				{
					ALLATIA.Core.Studies.Area.AreaStudyInfo st = new ALLATIA.Core.Studies.Area.AreaStudyInfo();
					// After the first failure, later children are still created and added but are
					// no longer read. They keep their default values, and the method returns
					// false.
					b = b ? st.ReadXML(n) : b;
					_Studies.Add(st);
				}
				else if (_StudyType == StudyType.MPT)
				{
					ALLATIA.Core.Studies.Multipoint.MptStudyInfo st = new ALLATIA.Core.Studies.Multipoint.MptStudyInfo();
					b = b ? st.ReadXML(n) : b;
					_Studies.Add(st);
				}
			}

			return b;
		}

		public override bool UpdateXML(XmlNode node)
		{
			// Only the first child of the given node is passed to the base update.
			return base.UpdateXML(node.FirstChild);
		}

		public override bool WriteXML(XmlNode node)
		{
			if (_StudyType == StudyType.AREA)
				m_XMLName = "AreaStudies";
			if (_StudyType == StudyType.ROUTE)
				m_XMLName = "RouteStudies";
			if (_StudyType == StudyType.MPT)
				m_XMLName = "MultipointStudies";

			bool b = base.WriteXML(node);

			// The size attribute is added to node.LastChild, which assumes the base write has just
			// appended this collection's element as the last child.
			XmlAttribute attribute = node.OwnerDocument.CreateAttribute("size");
			attribute.Value = _Studies.Count.ToString();
			node.LastChild.Attributes.Append(attribute);

			// Each study is written as a child of the collection element. Once one
			// write fails, the remaining studies are skipped.
			XmlNode collectionNode = node.LastChild;
			foreach(ALLATIA.Core.Studies.Area.AreaStudyInfo st in _Studies)
				b = b ? st.WriteXML(collectionNode) : b;

			return b;
		}
	}
}
  
namespace ALLATIA.Core.Studies.Area
{
	/// <summary>
	/// Summary description for AreaStudyInfos.
	/// </summary>
	public class AreaStudyInfos : StudyInfos
	{
		public AreaStudyInfos() : base(StudyType.AREA)
		{
		}
	}
}

namespace ALLATIA.Core.Studies.Count
{
	/// <summary>
	/// Summary description for CountStudyInfo.
	/// </summary>
	public class CountStudyInfo : ALLATIABaseObject
	{
		#region Properties

		public enum AnalysisSourceType
		{
			INVALID_SOURCE = 0,
			CURRENT_GRID_FILE = 1,
			CONTOUR_FILE = 2,
			POLYGON_FILE = 3,
			OVERLAPPING_CONTOUR_FILE = 4,
			FIRST_MLS_SERVERS_STUDY_GRID_FILE_1 = 5,
			SECOND_MLS_SERVERS_STUDY_GRID_FILE_1 = 6,
			ASSIGNED_SERVERS_FROM_MP_CT_FILE = 7
		}

		/// <summary>
		/// These strings are indexed by the AnalysisSourceType value, so the order must match the
		/// enum values 0 to 7.
		/// </summary>
		public static string[] AnalysisSourceTypeStrings = { "invalid source",
												 "area study selected for status bar",
												 "contour file",
												 "polygon file",
												 "overlapping contour file",
											     "first MLS servers from study grid file 1",
												 "second MLS servers from study grid file 1",
												 "assigned servers from multipoint CPE file" };

		AnalysisSourceType _AnalysisSource = AnalysisSourceType.CURRENT_GRID_FILE;
		public AnalysisSourceType AnalysisSource
		{
			get { return _AnalysisSource; }
			set { _AnalysisSource = value; ObjectState = ObjectStateType.Updated; }
		}

		private double _AnalysisLevelLowerBound;
		public double AnalysisLevelLowerBound
		{
			get { return _AnalysisLevelLowerBound; }
			set { _AnalysisLevelLowerBound = value; ObjectState = ObjectStateType.Updated; }
		}

		private double _AnalysisLevelUpperBound;
		public double AnalysisLevelUpperBound
		{
			get { return _AnalysisLevelUpperBound; }
			set { _AnalysisLevelUpperBound = value; ObjectState = ObjectStateType.Updated; }
		}

		private string _PolygonFilename = "";
		public string PolygonFilename
		{
			get
			{
				// While XML is being read or written the stored tokenized path passes through
				// unchanged, so the project file keeps the token form. Everywhere else the getter
				// expands tokens and the setter tokenizes the path.
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
					return _PolygonFilename;

				return Util.PathTokenizer.UntokenizePath(_PolygonFilename, false);
			}

			set
			{
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
				{
					_PolygonFilename = value;
					return;
				}

				// The setter marks the object Updated only outside XML reading and writing, so
				// loading a project does not flag it as modified.
				_PolygonFilename = Util.PathTokenizer.TokenizedPathInstall(value);
				ObjectState = ObjectStateType.Updated;
			}
		}


		private string _FilterFilename = "";
		public string FilterFilename
		{
			get
			{
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
					return _FilterFilename;

				return Util.PathTokenizer.UntokenizePath(_FilterFilename, false);
			}

			set
			{
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
				{
					_FilterFilename = value;
					return;
				}

				_FilterFilename = Util.PathTokenizer.TokenizedPathInstall(value);
				ObjectState = ObjectStateType.Updated;
			}
		}


		private bool _UsePolygonFilter;
		public bool UsePolygonFilter
		{
			get { return _UsePolygonFilter; }
			// Unlike the other setters, this one does not mark the object Updated.
			set { _UsePolygonFilter = value; }
		}


		private string _DetailedFilename = "";
		public string DetailedFilename
		{
			get
			{
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
					return _DetailedFilename;

				return Util.PathTokenizer.UntokenizePath(_DetailedFilename, false);
			}

			set
			{
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
				{
					_DetailedFilename = value;
					return;
				}

				_DetailedFilename = Util.PathTokenizer.TokenizedPathInstall(value);
				ObjectState = ObjectStateType.Updated;
			}
		}

		#endregion  // Properties
 
		#region Methods 

		public CountStudyInfo()
		{
		}

		
		/// <summary>
		/// This method hides the base method instead of overriding it, so a call through a
		/// ALLATIABaseObject reference runs the base version.
		/// </summary>
		public bool ReadXML(XmlNode node)
		{
			return base.ReadXML(node);
		}

		public bool WriteXML(XmlNode node)
		{
			m_XMLName = "CountStudy";
			return base.WriteXML(node);
		}
		#endregion
	}

	/// <summary>
	/// the demographic study shares most data members with its parent class
	/// </summary>
	public class DemographicStudyInfo : CountStudyInfo
	{
		private uint _AttributeToPlot;
		/// what is the attribute to plot

		#region Properties
		public uint AttributeToPlot
		{
			get { return _AttributeToPlot;}	
			set { _AttributeToPlot = value; this.ObjectState = CountStudyInfo.ObjectStateType.Updated; }
		}

		#endregion

		public bool ReadXML(XmlNode node)
		{
			// The cast calls the ALLATIABaseObject reading on the root node, and then
			// CountStudyInfo reading on its first child. The base part must therefore come first
			// in the XML.
			bool b = ((ALLATIABaseObject)this).ReadXML(node);   // read in ALLATIABaseObject root portion of XML
			b = b ? base.ReadXML(node.FirstChild) : b;   // read in CountStudyInfo-specific portion of XML
			return b;
		}

		public bool WriteXML(XmlNode node)
		{
			m_XMLName = "DemographicStudy";
			bool b = ((ALLATIABaseObject)this).WriteXML(node);   // write out ALLATIABaseObject root portion of XML
			// The CountStudyInfo part is written as a child of the node the base write just
			// appended, which is why it uses LastChild.
			b = b ? base.WriteXML(node.LastChild) : b;   // write out CountStudyInfo-specific portion of XML
			return b;
		}
	}

	/// <summary>
	/// the traffic study currently shares most data members with its parent class
	/// </summary>
	public class TrafficStudyInfo : CountStudyInfo
	{
		public enum AttributeToPlotType
		{
			MILLI_ERLANGS_PER_KM_SQ = 1,
			MBPS_PER_KM_SQ = 2
		}

		/// <summary>
		/// These labels are matched by index to the enum values minus 1, because the enum starts at
		/// 1.
		/// </summary>
		public static string[] AttributeToPlotTypeStrings = { "milliErlangs/km²", "Mbps/km²" };

		public AttributeToPlotType _AttributeToPlot = AttributeToPlotType.MILLI_ERLANGS_PER_KM_SQ;
		/// what is the attribute to plot

		private double _BlockingProbability;

		#region Properties

		public AttributeToPlotType AttributeToPlot
		{
			get { return _AttributeToPlot; }
			// This setter does not mark the object Updated.
			set { _AttributeToPlot = value; }
		}


		public double BlockingProbability
		{
			get { return _BlockingProbability; }
			set { _BlockingProbability = value; ObjectState = ObjectStateType.Updated; }
		}

		#endregion

		public bool ReadXML(XmlNode node)
		{
			bool b = ((ALLATIABaseObject)this).ReadXML(node);   // read in ALLATIABaseObject root portion of XML
			b = b ? base.ReadXML(node.FirstChild) : b;   // read in CountStudyInfo-specific portion of XML
			return b;
		}

		public bool WriteXML(XmlNode node)
		{
			m_XMLName = "TrafficStudy";
			bool b = ((ALLATIABaseObject)this).WriteXML(node);   // write out ALLATIABaseObject root portion of XML
			b = b ? base.WriteXML(node.LastChild) : b;   // write out CountStudyInfo-specific portion of XML
			return b;
		}
	}
}	// End of namespace ALLATIA.Core.Studies.Count
