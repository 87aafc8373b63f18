/*
 * Holds the settings of one propagation pathloss model and saves and restores them as XML. The
 * settings include the model type, the time and location percentages, ground constants,
 * Longley-Rice and 5G options, a coefficient array and five sub-objects with model-specific
 * settings. Each enum used by a setting is paired with a public static array of display strings,
 * and two static helpers find that array by reflection and map between values and text by
 * position. Most property setters mark the inherited ObjectState as Updated, while the copy
 * constructor assigns fields directly. WriteXML gives the base class an ordered list of property
 * names, then appends the coefficients and each sub-object's element; ReadXML reads those back by
 * element position and name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

using ALLATIA.Util;

namespace ALLATIA.Core.PropModel
{
    /// <summary>
    /// Prpagation pathloss model class
    /// </summary>
    public class PropModel : ALLATIABaseObject
    {
#region Declarations

        /// <summary>
        /// The values are not contiguous: 1 to 21, then 40 to 43, 45, 50, 60 to 65, 80 to 82 and
        /// 100 to 109. PropModelTypeStrings is matched by a value's position in sorted order, not
        /// by the number itself. For example, PMT_ANDERSON_HYBRID = 45 is the 26th value, so it
        /// maps to index 25, "Anderson Outdoor/Indoor v1.00". Adding a value means inserting its
        /// string at the same sorted position.
        /// </summary>
        public enum PropModelType
        {
            PMT_FREE_SPACE_RMD = 1,
            PMT_FCC_RMD = 2,
            PMT_ITUR_RMD = 3,
            PMT_OKUMURA_HATA = 4,
            PMT_HATA_EXTENDED_EP_DIFFRACTION = 5,
            PMT_TIREM_ALLATIA = 6,
            PMT_FCC_ALLATIA = 7, //R6602
            PMT_FCC_FCC = 8,
            PMT_ITUR = 9, //ITU-R 370 - HF: NBS Tech Memos(Propagation 4.18 -4.23 & 4.42 -4.79, ITU-R 533), VHF/UHF/SHF: ITU-R 370's
            PMT_FCC_PT22 = 10,
            PMT_COST_231_HATA = 11,
            PMT_CUSTOM_MODEL = 12,
            PMT_FCC_MARITIME = 13,
            PMT_LONGLEY_RICE = 14,
            PMT_ANDERSON_2D = 15,
            PMT_ITUR_1546 = 16,
            PMT_ITUR_1812 = 17,
            PMT_MODIFIED_SHORTRANGE_HATA = 18,
            PMT_ITUR_452 = 19,
            PMT_EMPIRICAL_FIVEG = 20,
            PMT_MEASUREMENT_DEFINED = 21,
			PMT_2D_RAYTRACING = 40,
			PMT_3D_RAYTRACING = 41,
            PMT_WALFISCH_IKEGAMI = 42,
            PMT_SIMPLIFIED_INDOOR = 43,
            PMT_ANDERSON_HYBRID = 45,
            PMT_REMCOM_X3D_RAY_TRACING = 50,
            PMT_IEEE802SUI1 = 60,
            PMT_IEEE802SUI2 = 61,
            PMT_IEEE802SUI3 = 62,
            PMT_IEEE802SUI4 = 63,
            PMT_IEEE802SUI5 = 64,
            PMT_IEEE802SUI6 = 65,
			PMT_ALLATIA_TUNED = 80,
			PMT_SLOPE_INTERCEPT = 81,
			PMT_ALLATIA_PATHLOSS_SURFACE_MODEL = 82,
            PMT_USER_DEFINED_101 = 100,
            PMT_USER_DEFINED_102 = 101,
            PMT_USER_DEFINED_103 = 102,
            PMT_USER_DEFINED_104 = 103,
            PMT_USER_DEFINED_105 = 104,
            PMT_USER_DEFINED_106 = 105,
            PMT_USER_DEFINED_107 = 106,
            PMT_USER_DEFINED_108 = 107,
            PMT_USER_DEFINED_109 = 108,
            PMT_USER_DEFINED_110 = 109
        };

        public enum OkumuraHataEnvironmentType
        {
            OPEN = 1,
            SUBURBAN = 2,
            URBAN = 3
        };

        /// <summary>
        /// Display names for the FCC-ALLATIA table choices. There is no matching enum here, so the
        /// enum/string lookups cannot reach this array.
        /// </summary>
        public static string[] FccAllatiaTableTypeStrings =
        {
            "R6602 Fig. 17 & 18 (54-108MHz)",
            "R6602 Fig. 19 & 20 (174-230MHz)",
            "R6602 Fig. 29 & 30 (470-806MHz)",
            "R6406 Fig. 1 & 2 (35-162MHz)",
            "R6406 Fig. 3 & 4 (450-460MHz)"
        };

        /// <summary>
        /// These 46 entries line up one-to-one with the 46 PropModelType values in ascending value
        /// order, and EnumTypeToString and StringToEnum depend on that alignment. Past the first 21
        /// entries, the index is no longer the value minus one. For example, index 21 is "2D
        /// ray-tracing" for value 40.
        /// </summary>
        public static string[] PropModelTypeStrings =
        {
            "Free Space + RMD",
            "FCC + RMD",
            "ITU-R 370 + RMD",
            "Okumura (Hata)",
            "Hata-Extended/E-P diff.",
            "TIREM-ALLATIA",
            "FCC-ALLATIA",
            "FCC-FCC",
            "ITU-R 370",
            "FCC-Pt22",
            "COST 231 (Hata)",
            "Custom model",
            "FCC Maritime",
            "Longley-Rice v1.2.2",
            "Anderson-2D v1.00",
            "ITU-R 1546",
            "ITU-R 1812 (TIA-TSB88)",
            "Modified Short Range Hata",
            "ITU-R 452",
            "3GPP Empirical 5G",
            "Measurement",
			"2D ray-tracing",
			"3D ray-tracing",
            "COST-231 Walfisch-Ikegami",
            "ALLATIA simplified indoor",
            "Anderson Outdoor/Indoor v1.00",
            "Remcom X3D Ray Model",
            "IEEE 802.16, Terrain type C (SUI-1)",
            "IEEE 802.16, Terrain type C (SUI-2)",
            "IEEE 802.16, Terrain type B (SUI-3)",
            "IEEE 802.16, Terrain type B (SUI-4)",
            "IEEE 802.16, Terrain type A (SUI-5)",
            "IEEE 802.16, Terrain type A (SUI-6)",
			"ALLATIA Tuned",
			"Slope Intercept",
			"Pathloss Surface Model",
            "User defined 101",
            "User defined 102",
            "User defined 103",
            "User defined 104",
            "User defined 105",
            "User defined 106",
            "User defined 107",
            "User defined 108",
            "User defined 109",
            "User defined 110"
        };

        /// <summary>
        /// Three entries for the three OkumuraHataEnvironmentType values 1 to 3, so each index is
        /// the value minus one. The trailing comma adds no fourth element.
        /// </summary>
        public static string[] OkumuraHataEnvironmentTypeStrings =
        {
            "open",
            "suburban",
            "urban",
        };

        /// <summary>
        /// Starts at 0, so a value's position in AtmosphericAbsorptionTypeStrings equals its
        /// numeric value.
        /// </summary>
        public enum AtmosphericAbsorptionType
        {
            NoAbsorption = 0,
            dry_02_vapor_density_0_gm = 1,
            dry_02_vapor_density_2_5_gm = 2,
            dry_02_vapor_density_5_0_gm = 3,
            dry_02_vapor_density_7_5_gm = 4,
            dry_02_vapor_density_10_0_gm = 5,
            dry_02_vapor_density_12_0_gm = 6
        }

        /// <summary>
        /// StringToEnum compares these texts exactly, including the padding spaces. "dry 02, vapor
        /// density= 0   gm" must be passed with the same three spaces to map back to
        /// dry_02_vapor_density_0_gm.
        /// </summary>
        public static string[] AtmosphericAbsorptionTypeStrings =
        {
            "none",
            "dry 02, vapor density= 0   gm",
            "dry 02, vapor density= 2.5 gm",
            "dry 02, vapor density= 5.0 gm",
            "dry 02, vapor density= 7.5 gm",
            "dry 02, vapor density=10.0 gm",
            "dry 02, vapor density=12.0 gm"
        };

        /// <summary>
        /// Values run 1 to 7 with no gaps, so ClimateTypesStrings index = value - 1. For example,
        /// Desert = 7 is at index 6.
        /// </summary>
        public enum ClimateTypes
        {
            Continental_Temperate = 1,
            Maritime_Temperate_Land = 2,
            Maritime_Temperate_Sea = 3,
            Equatorial = 4,
            Continental_Subtropical = 5,
            Maritime_Subtropical = 6,
            Desert = 7
        }

        public static string[] ClimateTypesStrings =
        {
            "Continental Temperate",
            "Maritime Temperate (Land)",
            "Maritime Temperate (Sea)",
            "Equatorial",
            "Continental Subtropical",
            "Maritime Subtropical",
            "Desert"
        };

        /// <summary>
        /// Six values from 1 to 6 that pair land, cold sea and warm sea curves with and without
        /// delta H. They map to IturCurveTypeStrings at index value - 1.
        /// </summary>
        public enum IturCurveType
        {
            ICT_LAND = 1,
            ICT_LAND_NO_DELTA_H = 2,
            ICT_COLD_SEA = 3,
            ICT_COLD_SEA_NO_DELTA_H = 4,
            ICT_WARM_SEA = 5,
            ICT_WARM_SEA_NO_DELTA_H = 6
        }

        public static string[] IturCurveTypeStrings =
        {
            "Land curves with delta H",
            "Land curves without delta H",
            "Cold sea curves with delta H",
            "Cold sea curves without delta H",
            "Warm sea curves with delta H",
            "Warm sea curves without delta H"
        };

        /// <summary>
        /// Starts at 0, so LongleyRiceVariabilityModeTypeStrings index equals the value. For
        /// example, BROADCAST = 3 is "Broadcast".
        /// </summary>
        public enum LongleyRiceVariabilityModeType
        {
            SINGLE_MSG = 0,  // Single message
            INDIVIDUAL = 1,  // Individual
            MOBILE = 2,  // Mobile
            BROADCAST = 3  // Broadcast
        }

        /// <summary>
        /// The case differs between entries ("single message" against "Individual"), and
        /// StringToEnum's exact comparison keeps that difference.
        /// </summary>
        public static string[] LongleyRiceVariabilityModeTypeStrings =
        {
            "single message",
            "Individual",
            "Mobile",
            "Broadcast"
        };

        /// <summary>
        /// Includes None = 0, so the six entries of EmpiricalFivegPathlossModelTypeStrings start
        /// with "None". A value's index equals its number.
        /// </summary>
        public enum EmpiricalFivegPathlossModelType
        {
            None = 0,
            Rural_Macro = 1,
            Urban_Macro = 2,
            Urban_Micro_Street_Canyon = 3,
            Indoor_Hotspot_Office = 4,
            Indoor_Hotspot_Shopping_Mall = 5
        }

        public static string[] EmpiricalFivegPathlossModelTypeStrings =
        {
            "None",
            "Rural Macro",
            "Urban Macro",
            "Urban Micro - Street Canyon",
            "Indoor Hotspot - Office",
            "Indoor Hotspot - Shopping Mall"
        };

        /// <summary>
        /// A new model defaults to free space plus RMD, with 50% time and 50% location.
        /// </summary>
        PropModelType _ModelType = PropModelType.PMT_FREE_SPACE_RMD;
        double _PercentageOfTime = 50.0;
        double _PercentageOfLocation = 50.0;
        double _Margin = 3.0;
        /// <summary>
        /// Ten default coefficients. The length is not fixed: ReadXML replaces the array with
        /// however many values were stored, and the copy constructor sizes its copy from the
        /// source.
        /// </summary>
        double[] _Coeffs = { 46.3, 33.9, 13.82, 44.9, 6.55, 3.0, 1.1, 0.7, 1.56, 0.8 };
        double _HataRange = 15.0; // km
        /// <summary>
        /// The five sub-objects are created eagerly. ReadXML and WriteXML call into them without
        /// null checks, and the copy constructor passes each one to a constructor.
        /// </summary>
        COST231SimplifiedIndoorModelInfo _Cost231SimplifiedIndoorModelInfo = new COST231SimplifiedIndoorModelInfo();
        RayTraceInfo _RayTraceModelInfo = new RayTraceInfo();
        RemcomModelInfo _RemcomModelInfo = new RemcomModelInfo();
        SlopeInterceptInfo _SlopeInterceptInfo = new SlopeInterceptInfo();
        ModifiedShortRangeHata _ModifiedShortRangeHata = new ModifiedShortRangeHata();
        double _KFactor = 1.333;
        double _Conductivity = 8.0;
        double _DielectricConst = 15.0;
        double _ClutterHeightDistance = 0.0; // km
        bool _UseLandUseClutterData = true;
        bool _UseBuildingData = false;
        bool _InclGroundReflection = false;
        bool _InclFresnelZoneLoss = false;
        bool _InclClutterHeight = false;
        bool _UseClutterPassThroughLoss = false;
        bool _UseRMD = true;
        bool _ShowOnLegend = false;

        OkumuraHataEnvironmentType _OkumuraHataEnvironment = OkumuraHataEnvironmentType.OPEN;

        AtmosphericAbsorptionType _AtmosphericAbsorption = AtmosphericAbsorptionType.NoAbsorption;

        ClimateTypes _ClimateType = ClimateTypes.Continental_Temperate;

        IturCurveType _ITUR_CurveType = IturCurveType.ICT_LAND;

        bool _TroposphericScatter = false;

        /// <summary>
        /// Broadcast variability, a 50% situation value and excluded situation variability are the
        /// Longley-Rice defaults.
        /// </summary>
        LongleyRiceVariabilityModeType _LRVarMode = LongleyRiceVariabilityModeType.BROADCAST;
        double _LRSituationVar = 50.0;
        bool _LRExcludeSituationVar = true;
        bool _LRExcludeLocationVar = false;
		int _FccAllatiaOverride = 0;
		double _FccAllatiaExtraLoss = 0.0;

        EmpiricalFivegPathlossModelType _EmpiricalFivegModelType = EmpiricalFivegPathlossModelType.Rural_Macro;

        double _EmpiricalFivegAvgBldHeight = 5.0;
        double _EmpiricalFivegAvgStWidth = 20;

        /// <summary>
        /// Holds the path in the tokenized form produced by PathTokenizer.TokenizedPathInstall,
        /// which is also the form written to XML. The GcattnFile property converts it for callers
        /// outside XML reading and writing.
        /// </summary>
        string _GCAttnFile = "";
        // Use dB land use file for zero clutter height environment
        bool _UseDbLandUseFile = true;

        /// <summary>
        /// PropMethodIndex and MethodName are plain stored values here. Both are copied, written to
        /// XML and marked Updated like the other settings.
        /// </summary>
        int _PropMethodIndex = 0;
        string _MethodName = "initial";

#endregion

#region Properties
        /// <summary>
        /// Like the other setters below, this one stores the value and then sets the inherited
        /// ObjectState to Updated. Assigning the same value again still marks the object as
        /// changed.
        /// </summary>
        public PropModelType ModelType
        {
            get
            {
                return _ModelType;
            }
            set
            {
                _ModelType = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double PercentageOfTime
        {
            get
            {
                return _PercentageOfTime;
            }
            set
            {
                _PercentageOfTime = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double PercentageOfLocation
        {
            get 
            { 
                return _PercentageOfLocation;
            }
            set 
            { 
                _PercentageOfLocation = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double Margin 
        {
            get 
            { 
                return _Margin; 
            }
            set 
            { 
                _Margin = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// The getter returns the live array and the setter keeps the caller's reference. Element
        /// edits made through either one change this model without passing through the setter, so
        /// ObjectState is not set to Updated for them.
        /// </summary>
        public double[] Coeffs 
        {
            get 
            { 
                return _Coeffs; 
            }
            set 
            { 
                _Coeffs = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double HataRange 
        {
            get 
            { 
                return _HataRange;
            }
            set
            { 
                _HataRange = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// The setter replaces the whole sub-object. Edits made on the returned instance do not go
        /// through this setter.
        /// </summary>
        public COST231SimplifiedIndoorModelInfo Cost231_SimplifiedIndoorModelInfo
        {
            get {
                return _Cost231SimplifiedIndoorModelInfo;
            }
            set { 
                _Cost231SimplifiedIndoorModelInfo = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public RayTraceInfo RayTraceInfo
        {
            get
            {
                return _RayTraceModelInfo;
            }
            set
            {
                _RayTraceModelInfo = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public RemcomModelInfo RemcomModelInfo
        {
            get
            {
                return _RemcomModelInfo;
            }
            set
            {
                _RemcomModelInfo = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public SlopeInterceptInfo SlopeInterceptInfo
        {
            get
            {
                return _SlopeInterceptInfo;
            }
            set
            {
                _SlopeInterceptInfo = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public ModifiedShortRangeHata ModifiedShortRangeHata
        {
            get
            {
                return _ModifiedShortRangeHata;
            }
            set
            {
                _ModifiedShortRangeHata = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double KFactor 
        {
            get 
            { 
                return _KFactor;
            }
            set 
            { 
                _KFactor = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double Conductivity 
        {
            get 
            { 
                return _Conductivity;
            }
            set 
            { 
                _Conductivity = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double DielectricConst 
        {
            get 
            { 
                return _DielectricConst;
            }
            set 
            { 
                _DielectricConst = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double ClutterHeightDistance 
        {
            get 
            { 
                return _ClutterHeightDistance;
            }
            set 
            { 
                _ClutterHeightDistance = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool UseLandUseClutterData 
        {
            get 
            { 
                return _UseLandUseClutterData;
            }
            set 
            { 
                _UseLandUseClutterData = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool UseBuildingData 
        {
            get 
            { 
                return _UseBuildingData;
            }
            set 
            { 
                _UseBuildingData = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool InclGroundReflection 
        {
            get 
            { 
                return _InclGroundReflection;
            }
            set 
            { 
                _InclGroundReflection = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool InclFresnelZoneLoss 
        {
            get 
            { 
                return _InclFresnelZoneLoss;
            }
            set 
            { 
                _InclFresnelZoneLoss = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool InclClutterHeight 
        {
            get 
            { 
                return _InclClutterHeight;
            }
            set 
            { 
                _InclClutterHeight = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool UseClutterPassThroughLoss 
        {
            get 
            { 
                return _UseClutterPassThroughLoss;
            }
            set 
            { 
                _UseClutterPassThroughLoss = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool UseRMD 
        {
            get 
            { 
                return _UseRMD;
            }
            set 
            { 
                _UseRMD = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool ShowOnLegend 
        {
            get 
            { 
                return _ShowOnLegend;
            }
            set 
            { 
                _ShowOnLegend = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public OkumuraHataEnvironmentType OkumuraHataEnvironment 
        {
            get 
            { 
                return _OkumuraHataEnvironment;
            }
            set 
            { 
                _OkumuraHataEnvironment = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public AtmosphericAbsorptionType AtmosphericAbsorption 
        {
            get 
            { 
                return _AtmosphericAbsorption;
            }
            set 
            { 
                _AtmosphericAbsorption = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public ClimateTypes ClimateType 
        {
            get 
            { 
                return _ClimateType;
            }
            set 
            { 
                _ClimateType = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public IturCurveType ITUR_CurveType 
        {
            get 
            { 
                return _ITUR_CurveType;
            }
            set 
            { 
                _ITUR_CurveType = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// This setter stores the value only and leaves ObjectState unchanged.
        /// </summary>
        public bool TroposphericScatter 
        {
            get 
            { 
                return _TroposphericScatter;
            }
            set 
            { 
                _TroposphericScatter = value;
            }
        }
        public LongleyRiceVariabilityModeType LongleyRiceVariabilityMode 
        {
            get 
            { 
                return _LRVarMode;
            }
            set 
            { 
                _LRVarMode = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LR_SituationVar 
        {
            get 
            { 
                return _LRSituationVar;
            }
            set 
            { 
                _LRSituationVar = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool LR_ExcludeSituationVar 
        {
            get 
            { 
                return _LRExcludeSituationVar;
            }
            set 
            { 
                _LRExcludeSituationVar = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public bool LR_ExcludeLocationVar 
        {
            get 
            { 
                return _LRExcludeLocationVar;
            }
            set 
            { 
                _LRExcludeLocationVar = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
		public int FccAllatiaOverride
		{
            get
            {
                return _FccAllatiaOverride;
            }
            set
            {
                _FccAllatiaOverride = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
		}
		public double FccAllatiaExtraLoss
		{
            get
            {
                return _FccAllatiaExtraLoss;
            }
            set
            {
                _FccAllatiaExtraLoss = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
		}
        public EmpiricalFivegPathlossModelType EmpiricalFivegModelType 
        {
            get 
            { 
                return _EmpiricalFivegModelType;
            }
            set 
            { 
                _EmpiricalFivegModelType = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double EmpiricalFivegAvgBldHeight 
        {
            get 
            { 
                return _EmpiricalFivegAvgBldHeight;
            }
            set 
            { 
                _EmpiricalFivegAvgBldHeight = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double EmpiricalFivegAvgStWidth 
        {
            get 
            { 
                return _EmpiricalFivegAvgStWidth;
            }
            set 
            { 
                _EmpiricalFivegAvgStWidth = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public int PropMethodIndex
        {
            get
            {
                return _PropMethodIndex;
            }
            set
            {
                _PropMethodIndex = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The path has two forms depending on the static XML flags on ALLATIABaseObject. While XML
        /// is being read or written, the stored tokenized text passes through unchanged, so files
        /// keep the portable token form. At other times, callers see an untokenized path and any
        /// path they set is tokenized before it is stored.
        /// </summary>
        public string GcattnFile
        {
            get
            {
                // During WriteXML the base writer reaches this getter by the "GcattnFile" name in
                // the write order, so this branch is what puts the tokenized text into the file.
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                {
                    return _GCAttnFile;
                }
                else
                {
                    string fileName;
                    fileName = PathTokenizer.UntokenizePath(_GCAttnFile, false);
                    return fileName;
                }
            }
            set
            {
                // On the XML branch the value is taken as already tokenized and ObjectState is
                // left alone, so loading a file does not mark the model Updated through this
                // property.
                if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
                {
                    _GCAttnFile = value;
                }
                else
                {
                    // Only setting the path from outside XML runs it through TokenizedPathInstall
                    // and marks the model Updated.
                    _GCAttnFile = PathTokenizer.TokenizedPathInstall(value);
                    base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        public bool UseDbLandUseFile 
        {
            get 
            { 
                return _UseDbLandUseFile;
            }
            set 
            { 
                _UseDbLandUseFile = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string MethodName
        {
            get
            {
                return _MethodName;
            }
            set
            {
                _MethodName = value;
                base.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
#endregion

        /// <summary>
        /// All defaults come from the field initializers above.
        /// </summary>
        public PropModel()
        {
        }
        //copy constructor
        public PropModel(PropModel propModel)
        {
            // Fields are assigned directly rather than through the setters, so none of the
            // setters' ObjectState updates run during the copy.
            _ModelType = propModel._ModelType;
            _PercentageOfLocation = propModel._PercentageOfLocation;
            _PercentageOfTime = propModel._PercentageOfTime;
            _MethodName = propModel.MethodName;
            _OkumuraHataEnvironment = propModel.OkumuraHataEnvironment;
            _AtmosphericAbsorption = propModel.AtmosphericAbsorption;
            _ClimateType = propModel.ClimateType;
            _ClutterHeightDistance = propModel.ClutterHeightDistance;
            _Conductivity = propModel.Conductivity;
            _DielectricConst = propModel.DielectricConst;
            // The raw tokenized field is copied, which skips the untokenize/tokenize round trip
            // the GcattnFile property would make.
            _GCAttnFile = propModel._GCAttnFile;
            _UseDbLandUseFile = propModel._UseDbLandUseFile;
            _HataRange = propModel.HataRange;
            _InclClutterHeight = propModel.InclClutterHeight;
            _InclFresnelZoneLoss = propModel.InclFresnelZoneLoss;
            _InclGroundReflection = propModel.InclGroundReflection;
            _ITUR_CurveType = propModel.ITUR_CurveType;
            _TroposphericScatter = propModel.TroposphericScatter;
            _KFactor = propModel.KFactor;
            _LRVarMode = propModel._LRVarMode;
            _LRExcludeLocationVar = propModel._LRExcludeLocationVar;
            _LRExcludeSituationVar = propModel._LRExcludeSituationVar;
            _LRSituationVar = propModel._LRSituationVar;
			_FccAllatiaOverride = propModel._FccAllatiaOverride;
			_FccAllatiaExtraLoss = propModel._FccAllatiaExtraLoss;
            _EmpiricalFivegModelType = propModel._EmpiricalFivegModelType;
            _EmpiricalFivegAvgBldHeight = propModel._EmpiricalFivegAvgBldHeight;
            _EmpiricalFivegAvgStWidth = propModel._EmpiricalFivegAvgStWidth;
            _ShowOnLegend = propModel._ShowOnLegend;
            _UseBuildingData = propModel._UseBuildingData;
            _UseClutterPassThroughLoss = propModel._UseClutterPassThroughLoss;
            _UseLandUseClutterData = propModel._UseLandUseClutterData;
            _UseRMD = propModel._UseRMD;
            _Margin = propModel._Margin;
            _PropMethodIndex = propModel._PropMethodIndex;

            // Copies into a new array sized to the source's coefficients.
            _Coeffs = new double[propModel._Coeffs.Length];
            // The new model gets its own array, so later edits to either model's coefficients
            // leave the other untouched.
            for (int i = 0; i < propModel._Coeffs.Length; i++)
            {
                _Coeffs[i] = propModel._Coeffs[i];
            }

            // Each sub-object is rebuilt with new from the source's instance, so the two models
            // never hold the same sub-object references.
            _Cost231SimplifiedIndoorModelInfo = new COST231SimplifiedIndoorModelInfo(propModel._Cost231SimplifiedIndoorModelInfo);
            _RayTraceModelInfo = new RayTraceInfo(propModel._RayTraceModelInfo);
            _RemcomModelInfo = new RemcomModelInfo(propModel._RemcomModelInfo);
            _SlopeInterceptInfo = new SlopeInterceptInfo(propModel._SlopeInterceptInfo);
            _ModifiedShortRangeHata = new ModifiedShortRangeHata(propModel._ModifiedShortRangeHata);
        }

        /// <summary>
        /// First the base class reads the node, then the coefficient list is rebuilt, then each
        /// known child element is passed to its sub-object. The returned flag starts as the base
        /// result and turns false at the first failing step.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            bool found = base.ReadXML(node);
            List<double> newCoeffs = new List<double>();
            // The first child is taken as the coefficient list without checking its name. A round
            // trip therefore needs the coeffs element to be the model element's first child.
            XmlNode coeffsNode = node.ChildNodes[0];
            foreach (XmlNode childNode in coeffsNode.ChildNodes)
            {
                double val = 0.0;
                // On a failed parse TryParse leaves val at 0.0, so a bad entry becomes a zero
                // coefficient rather than an error. AllowThousands with the invariant culture
                // reads "1,234.5" as 1234.5.
                double.TryParse(childNode.InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val);
                newCoeffs.Add(val);
            }
            // The new length is the number of child elements found. The "size" attribute that
            // WriteXML writes is not read, and an empty coeffs element gives an empty array.
            _Coeffs = newCoeffs.ToArray();

            // Children are matched by exact element name, so their order does not matter. Names
            // not listed here, including "coeffs", are skipped.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "COST231SimplifiedIndoorModel")
                {
                    // The ternary skips the call once found is false. After a failed base read or
                    // a failed sub-object read, no later sub-object is read and their current
                    // values stay.
                    found = found ? _Cost231SimplifiedIndoorModelInfo.ReadXML(childNode) : found;
                }
                else if (childNode.Name == "RayTracPropModel")
                {
                    found = found ? _RayTraceModelInfo.ReadXML(childNode) : found;
                }
                else if (childNode.Name == "RemcomModelInfo")
                {
                    found = found ? _RemcomModelInfo.ReadXML(childNode) : found;
                }
                else if (childNode.Name == "SlopeIntercept")
                {
                    found = found ? _SlopeInterceptInfo.ReadXML(childNode) : found;
                }
                else if (childNode.Name == "ModifiedShortRangeHata")
                {
                    found = found ? _ModifiedShortRangeHata.ReadXML(childNode) : found;
                }
            }

            return found;
        }

        /// <summary>
        /// Writes the scalar settings through the base writer, then appends the coeffs element and
        /// each sub-object's element under the element the base writer just added.
        /// </summary>
        public override bool WriteXML(XmlNode propModelsNode)
        {
            // The element name and the ordered property list are stored in inherited fields just
            // before base.WriteXML runs. Coeffs and the five sub-objects are not in the list and
            // are written by hand below.
            m_XMLName = "PropModel";

            // The order of these names sets the order in which properties are handed to the base
            // writer. Each name must match a public property of this class.
            string[] arrayToWrite = 
                {
                    "ModelType",
                    "PercentageOfTime",
                    "PercentageOfLocation",
                    "Margin",
                    "HataRange",
                    "KFactor",
                    "Conductivity",
                    "DielectricConst",
                    "ClutterHeightDistance",
                    "UseLandUseClutterData",
                    "UseBuildingData",
                    "InclGroundReflection",
                    "InclFresnelZoneLoss",
                    "InclClutterHeight",
                    "UseClutterPassThroughLoss",
                    "UseRMD",
                    "ShowOnLegend",
                    "OkumuraHataEnvironment",
                    "AtmosphericAbsorption",
                    "ClimateType",
                    "ITUR_CurveType",
                    "TroposphericScatter",
                    "LongleyRiceVariabilityMode",
                    "LR_SituationVar",
                    "LR_ExcludeSituationVar",
                    "LR_ExcludeLocationVar",
					"FccAllatiaOverride",
					"FccAllatiaExtraLoss",
                    "EmpiricalFivegModelType",
                    "EmpiricalFivegAvgBldHeight",
                    "EmpiricalFivegAvgStWidth",
                    "PropMethodIndex",
                    "GcattnFile",
                    "UseDbLandUseFile",
                    "MethodName"
                };

            m_XMLWriteOrder = arrayToWrite;

            bool bSuccess = base.WriteXML(propModelsNode);

            // LastChild is taken to be the element the base write just appended to propModelsNode,
            // so the extra elements land inside this model's element.
            XmlNode propModelNode = propModelsNode.LastChild;
            XmlDocument doc = propModelsNode.OwnerDocument;
            XmlNode coeffsNode = doc.CreateNode(XmlNodeType.Element, "coeffs", null);
            // The size attribute records the coefficient count. ReadXML recomputes the length from
            // the child elements instead of reading this attribute.
            AddXMLAttribute(coeffsNode, "size", _Coeffs.Count().ToString());
            foreach (double brknptht in _Coeffs)
            {
                double weight = (double)brknptht;
                XmlNode weightNode = doc.CreateNode(XmlNodeType.Element, "double", null);
                // Written with the invariant culture, as ReadXML's double.TryParse also uses it, so
                // a file reads back the same under any locale.
                weightNode.InnerText = weight.ToString(CultureInfo.InvariantCulture);
                coeffsNode.AppendChild(weightNode);
            }
            // The coeffs element is appended after whatever the base write put in the model
            // element. ReadXML expects it to come first.
            propModelNode.AppendChild(coeffsNode);

            // The write chain mirrors ReadXML: once one step fails, the remaining sub-objects are
            // not written and false is returned.
            bSuccess = bSuccess ? _Cost231SimplifiedIndoorModelInfo.WriteXML(propModelNode) : bSuccess;
            bSuccess = bSuccess ? _RayTraceModelInfo.WriteXML(propModelNode) : bSuccess;
            bSuccess = bSuccess ? _RemcomModelInfo.WriteXML(propModelNode) : bSuccess;
            bSuccess = bSuccess ? _SlopeInterceptInfo.WriteXML(propModelNode) : bSuccess;
            bSuccess = bSuccess ? _ModifiedShortRangeHata.WriteXML(propModelNode) : bSuccess;
            return bSuccess;
        }

        /// <summary>
        /// Finds the display text for an enum value. propName plus "Strings" must name one of the
        /// public static arrays above, for example "IturCurveType" to reach IturCurveTypeStrings.
        /// The value's position among the enum's sorted values is then used as the array index.
        /// With PMT_ITUR_1546 (16, the 16th value) it returns index 15, "ITU-R 1546". It returns ""
        /// when nothing matches.
        /// </summary>
        public static string EnumTypeToString(Object enumVal, string propName)
        {
            string retString = "";
            // A throwaway instance serves as the target object for FieldInfo.GetValue. For a
            // static field the target is ignored, so any instance works.
            PropModel tempObj = new PropModel();
            Type tempMyClass = tempObj.GetType();

            FieldInfo strArrayField = tempMyClass.GetField(propName + "Strings");
            // If the field is not an array, the as cast gives null, the loop below does not run
            // and the result stays "".
            Array strArray = strArrayField.GetValue(tempObj) as System.Array;

            Type valType = enumVal.GetType();
            // GetEnumValues returns the values sorted by their numeric value, not by declaration
            // text. That sorted position is what the string arrays must line up with.
            Array vals = valType.GetEnumValues();
            for (int index = 0; strArray != null && index < vals.Length; index++)
            {
                object valObj = vals.GetValue(index);
                // Equals on a boxed enum also compares the type. Passing a plain int such as 16
                // instead of the enum value matches nothing and returns "".
                if (valObj.Equals(enumVal))
                {
                    retString = strArray.GetValue(index).ToString();
                    break;
                }
            }
            return retString;
        }

        /// <summary>
        /// The reverse of EnumTypeToString. enumTypeObj is any value of the target enum and
        /// supplies only its type. The string's index in the propertyName + "Strings" array picks
        /// the value at the same sorted position. For example, "Urban Macro" at index 2 of
        /// EmpiricalFivegPathlossModelTypeStrings gives Urban_Macro. It returns null when no entry
        /// matches.
        /// </summary>
        public static object StringToEnum(object enumTypeObj, string propertyName, string sEnumString)
        {
            object enumRet = null;
            PropModel tempObj = new PropModel();

            Type valType = enumTypeObj.GetType();
            Array vals = valType.GetEnumValues();

            Type tempMyClass = tempObj.GetType();
            FieldInfo strArrayField = tempMyClass.GetField(propertyName + "Strings");
            Array strArray = strArrayField.GetValue(tempObj) as System.Array;
            for (int index = 0; strArray != null && index < strArray.Length; index++)
            {
                // The comparison is exact and case-sensitive, with no trimming. Padding spaces and
                // capitals must match the array text.
                if (strArray.GetValue(index).ToString() == sEnumString)
                {
                    // The array index is reused as the index into the sorted enum values. That is
                    // why each string array must keep the same order and length as its enum.
                    object valObj = vals.GetValue(index);
                    enumRet = valObj;
                    break;
                }
            }
            return enumRet;
        }

    }
}
