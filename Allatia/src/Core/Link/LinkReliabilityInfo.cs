/*
 * Holds the fade and rain outage settings for one link, each starting from a field default. The
 * enums start at 1, and each has a static label array for list boxes, indexed by enum value minus
 * 1. WriteXML sets the element name and a fixed list of property names, then hands the node to the
 * base class writer. The latitude and longitude values set through plain methods are kept only in
 * memory, because they are not in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using ALLATIA.Core.FileIO.XML;
using ALLATIA.Util;

namespace ALLATIA.Core.Link
{
    /// <summary>
    /// Holds the fade and rain outage settings for one link. Every public setter marks the object
    /// as Updated; the latitude and longitude setters do not.
    /// </summary>
    public class LinkReliabilityInfo: ALLATIABaseObject {
        /// <summary>
        /// No setter here compares the new value with the old one, so assigning the same value
        /// again still marks the object Updated.
        /// </summary>
        public string Name { get { return _Name; } set { _Name = value; ObjectState = ObjectStateType.Updated; } }
        private string _Name = "Default Name";

        /// <summary>
        /// Enum values start at 1 and run in the same order as FadeOutageAnalysisMethodTypeStrings,
        /// so the display index is the value minus 1. For example, ITUR_530_10 = 5 maps to entry 4,
        /// "ITU-R 530-10".
        /// </summary>
        public enum FadeOutageAnalysisMethodType { VigantsBarnett = 1, ITUR_530_7 = 2, FadeOutageTable = 3, NoFadeAnalysis = 4, ITUR_530_10 = 5 };
        /// <summary>
        /// The default, VigantsBarnett, has value 1, so a list box shows entry 0,
        /// "Vigants-Barnett", for a new object.
        /// </summary>
        public FadeOutageAnalysisMethodType FadeOutageAnalysisMethod { 
            get { return _FadeOutageAnalysisMethod; }
            set
            {
                _FadeOutageAnalysisMethod = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private FadeOutageAnalysisMethodType _FadeOutageAnalysisMethod = FadeOutageAnalysisMethodType.VigantsBarnett;

        /// <summary>
        /// Stored as given with no range check; a new object holds 1.00.
        /// </summary>
        public double CFactor { get { return _CFactor; } set { _CFactor = value; ObjectState = ObjectStateType.Updated; } }
        private double _CFactor = 1.00;

        /// <summary>
        /// Values 1 to 5 line up with PathRegionsTypeStrings by value minus 1; for example,
        /// COASTAL_MEDIUM_WATER = 3 selects entry 2, "Coastal over/near medium body of water".
        /// </summary>
        public enum PathRegionsType { INLAND = 1, COASTAL_LARGE_WATER = 2, COASTAL_MEDIUM_WATER = 3, COASTAL_UNKNOWN_WATER = 4, MANY_LAKES = 5 };
        public PathRegionsType PathRegionType { 
            get { return _PathRegionType; } 
            set
            {
                _PathRegionType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private PathRegionsType _PathRegionType = PathRegionsType.INLAND;

        /// <summary>
        /// The property is saved under the name IturIturMethod while its value lives in
        /// _IturMethod, so the XML name and the field name differ; the default is 2.
        /// </summary>
        public int IturIturMethod { 
            get { return _IturMethod; } 
            set
            {
                _IturMethod = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private int _IturMethod = 2;

        /// <summary>
        /// Any int is accepted here; only 0 and 1 are given a meaning by the field comment.
        /// </summary>
        public int IturAutoCalcRoughness { 
            get { return _IturAutoCalcRoughness; } 
            set
            {
                _IturAutoCalcRoughness = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private int _IturAutoCalcRoughness = 0; // Auto Calc = 0, Manual = 1

        /// <summary>
        /// Plain get and set methods that bypass the Updated state, and they are not listed in
        /// WriteXML, so these values are never saved.
        /// </summary>
        public double GetIturAutoLat() { return _IturAutoLat; }
        public void SetIturAutoLat(double lat) { _IturAutoLat = lat; } 
        private double _IturAutoLat = 0.0; // Average of the two Site Latitudes

        public double GetIturAutoLon() { return _IturAutoLon; }
        public void SetIturAutoLon(double lon) { _IturAutoLon = lon; }                      
        private double _IturAutoLon = 0.0; // Average of the two Site Longitudes

        /// <summary>
        /// Saved with the other settings even though it starts at 0.0 rather than from a loaded
        /// value.
        /// </summary>
        public double IturRoughness { 
            get { return _IturRoughness; } 
            set
            {
                _IturRoughness = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _IturRoughness = 0.0; // missing from .ini

        /// <summary>
        /// Default 10.0, stored as given without a range check.
        /// </summary>
        public double PercentRefractGrad { 
            get { return _PercentRefractGrad; } 
            set
            {
                _PercentRefractGrad = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _PercentRefractGrad = 10.0;

        public double AntennaHeightCoeffecient { 
            get { return _AntHeightCoeff; } 
            set
            {
                _AntHeightCoeff = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _AntHeightCoeff = 0.0; // missing from .ini

        /// <summary>
        /// Starts at 0.01 and is kept exactly as assigned; nothing here limits it to the range 0 to
        /// 1.
        /// </summary>
        public double FractionOverWater { 
            get { return _FractionOverWater; } 
            set
            {
                _FractionOverWater = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _FractionOverWater = 0.01; // for Crane model 

        /// <summary>
        /// Default -100.0; like the other doubles, it is neither clamped nor checked.
        /// </summary>
        public double OtherExtInterf { 
            get { return _OtherExtInterf; } 
            set
            {
                _OtherExtInterf = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _OtherExtInterf = -100.0; // missing from .ini

        /// <summary>
        /// A new object reports 50.0 until this is set.
        /// </summary>
        public double DispFadeMargin { 
            get { return _DispFadeMargin; } 
            set
            {
                _DispFadeMargin = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _DispFadeMargin = 50.0;

        /// <summary>
        /// Values start at 1 and match RainOutageAnalysisMethodTypeStrings by value minus 1.
        /// </summary>
        public enum RainOutageAnalysisMethodType { Crane = 1, ITUR_Rec_530_7 = 2, ITUR_R_rain_rate = 3, RainOutageTable = 4, NoRainAnalysis = 5 };
        /// <summary>
        /// The default, RainOutageTable = 4, selects entry 3 of
        /// RainOutageAnalysisMethodTypeStrings, "User Rain Outage Table".
        /// </summary>
        public RainOutageAnalysisMethodType RainOutageAnalysisMethod { 
            get { return _RainOutageAnalysisMethod; }
            set
            {
                _RainOutageAnalysisMethod = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private RainOutageAnalysisMethodType _RainOutageAnalysisMethod = RainOutageAnalysisMethodType.RainOutageTable;

        public string RainRegion
        {
            get { return _RainRegion; }
            set
            {
                // The region is stored in upper case, so "a" and "A" are kept the same; a null
                // value throws.
                _RainRegion = value.ToUpper();
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// The default is already upper case, so the getter returns upper case text both before and
        /// after any assignment.
        /// </summary>
        private string _RainRegion = "A";

        /// <summary>
        /// Default 1.0; stored without a check.
        /// </summary>
        public double IturSpecifiedRainRate { 
            get { return _IturSpecifiedRainRate; } 
            set
            {
                _IturSpecifiedRainRate = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _IturSpecifiedRainRate = 1.0;

        public double FadeOccurenceFactor { get { return _FadeOccurenceFactor; } set { _FadeOccurenceFactor = value; ObjectState = ObjectStateType.Updated; } }
        private double _FadeOccurenceFactor = 1.0;

        /// <summary>
        /// Both flags start false and are saved as booleans with the other settings.
        /// </summary>
        public bool UseCorrelatedRainFadeAnalysis { get { return _UseCorrelatedRainFadeAnalysis; } set { _UseCorrelatedRainFadeAnalysis = value; ObjectState = ObjectStateType.Updated; } }
        private bool _UseCorrelatedRainFadeAnalysis = false; 
        public bool UseAlternateDistribution { 
            get { return _UseAlternateDistribution; } 
            set
            {
                _UseAlternateDistribution = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private bool _UseAlternateDistribution = false;

        /// <summary>
        /// Starts at 1; AltFadeDistribution has a FIXED_STD_DEV choice, but nothing in this class
        /// links the two values.
        /// </summary>
        public double FixedStdDev { 
            get { return _FixedStdDev; } 
            set
            {
                _FixedStdDev = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _FixedStdDev = 1;

        /// <summary>
        /// Values start at 1 and line up with RainRateDataTypeStrings by value minus 1. For
        /// example, CRANE = 2 maps to "Crane data".
        /// </summary>
        public enum RainRateDataType { ITUR=1, CRANE= 2, CRANE_1996 = 3, ITUR_P837_5 = 4, ITUR_LEGACY = 5 };
        /// <summary>
        /// With the default CRANE, a new object shows entry 1 of RainRateDataTypeStrings.
        /// </summary>
        public RainRateDataType RainRateData { 
            get { return _RainRateData; } 
            set
            {
                _RainRateData = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private RainRateDataType _RainRateData = RainRateDataType.CRANE;

        /// <summary>
        /// Values 1 to 3 map to AltFadeDistributionTypeStrings by value minus 1. Those labels
        /// repeat the member names, so FIXED_STD_DEV = 3 selects entry 2, "FIXED_STD_DEV".
        /// </summary>
        public enum AltFadeDistributionType { SET_STD_DEV_FROM_LAND_USE = 1, SET_STD_DEV_FROM_PATH_LENGTH = 2, FIXED_STD_DEV =3 };
        public AltFadeDistributionType AltFadeDistribution
        {
            get { return _AltFadeDistribution; }
	        set 
            { 
                _AltFadeDistribution = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private AltFadeDistributionType _AltFadeDistribution = AltFadeDistributionType.SET_STD_DEV_FROM_LAND_USE;

        // List boxes for a user interface
        public static string[] FadeOutageAnalysisMethodTypeStrings = {
            "Vigants-Barnett", "ITU-R 530-8", "User Fade Outage Table", "None", "ITU-R 530-10"};

        /// <summary>
        /// These arrays are public, static and not readonly, so a change to one entry alters the
        /// label for every instance.
        /// </summary>
        public static string[] PathRegionsTypeStrings = {
            "Inland", "Coastal over/near large body of water", "Coastal over/near medium body of water", "Coastal over/near unknown size body of water", "Many Lakes"};

        public static string[] RainOutageAnalysisMethodTypeStrings = {
            "Crane","ITU-R Rec 530-8/9/10", "ITU-R specified rain rate", "User Rain Outage Table", "None"};

        /// <summary>
        /// Each label array has as many entries as its enum has members: five for each of the first
        /// four and three for the alternate distribution list.
        /// </summary>
        public static string[] RainRateDataTypeStrings = {
            "ITU-R Rain Region", "Crane data","Crane 1996 data", "ITU-R P.837-5 data", "ITU-R data"};
        
        public static string[] AltFadeDistributionTypeStrings = {
            "SET_STD_DEV_FROM_LAND_USE", "SET_STD_DEV_FROM_PATH_LENGTH", "FIXED_STD_DEV"};

        /// <summary>
        /// Sets nothing, so every property starts from its field initializer and ObjectState is
        /// left as the base class leaves it.
        /// </summary>
        public LinkReliabilityInfo()
        {
        }

        /// <summary>
        /// The element name and write order are assigned to base fields on every call, so they are
        /// set only once a write has run.
        /// </summary>
        public override bool WriteXML(XmlNode linkRelsNode)
        {
            // Written under the element name LinkReliability. Only the properties named here are
            // saved, in this order.
            m_XMLName = "LinkReliability";
            // Each string repeats a property name exactly as it is declared, spellings included,
            // so a renamed property needs its entry changed here too. All 21 public properties
            // appear in this list.
            string[] m_Order = new string[]{
                  "Name"
                , "FadeOutageAnalysisMethod"
                , "CFactor"
                , "PathRegionType"
                , "IturIturMethod"
                , "IturAutoCalcRoughness"
                , "IturRoughness"
                , "PercentRefractGrad"
                , "AntennaHeightCoeffecient"
                , "FractionOverWater"
                , "OtherExtInterf"
                , "DispFadeMargin"
                , "RainOutageAnalysisMethod"
                , "RainRegion"
                , "IturSpecifiedRainRate"
                , "FadeOccurenceFactor"
                , "UseCorrelatedRainFadeAnalysis"
                , "UseAlternateDistribution"
                , "FixedStdDev"
                , "RainRateData"
                , "AltFadeDistribution"
            };
            // The base writer receives the list through m_XMLWriteOrder rather than as an
            // argument, so it must be assigned before the call below.
            m_XMLWriteOrder = m_Order;

            // The result is whatever the base writer returns; this override adds no checks of its
            // own.
            return base.WriteXML(linkRelsNode);
        }
    }
}
