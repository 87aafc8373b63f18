/*
 * Holds the settings of a multi-link study: link group, report type, APC objectives, CIN and LOS
 * settings, and a set of boolean flags. It serializes them to an XML fragment, and every setter
 * marks the object Updated. The enum-to-string helpers map values through small string arrays in
 * which the first entry is the fallback. WriteXML builds a detached MultiLinkStudy element, lets
 * the base class fill it in the listed order, and returns only the inner markup.
 */
using System;

using System.Linq;
using System.Xml;

namespace ALLATIA.Core.Link
{
    public class MultiLinkStudyInfo : ALLATIABaseObject
    {
        #region ReportType ENUMS
        /// <summary>
        /// Order pairs with the enum as ReportTypeString uses it: index 0 for Simple, index 1 for
        /// Detailed.
        /// </summary>
        public string[] ReportTypeEnumStrings = new string[] { "Simple", "Detailed" };

        public enum ReportTypeEnum
        {
            Simple = 1,
            Detailed = 2
        }

        /// <summary>
        /// Any value other than Detailed yields "Simple". This includes 0, which a new object holds
        /// in _ReportType because that field has no initializer and 0 is not a declared member.
        /// </summary>
        public String ReportTypeString(ReportTypeEnum reportTypeEnum)
        {
            string reportTypeString = ReportTypeEnumStrings[0];
            if (reportTypeEnum == ReportTypeEnum.Detailed)
            {
                reportTypeString = ReportTypeEnumStrings[1];
            }
            return reportTypeString;
        }
        #endregion


        #region APC ENUMS
        public enum ApcObjectiveTypeEnum
        {
            PERCENT_SERVICE_AVAILABILITY = 1,
            FADE_MARGIN = 2
        };

        /// <summary>
        /// Index 0 is the fallback in both conversion methods, and index 1 is the only string that
        /// maps to FADE_MARGIN.
        /// </summary>
        public string[] ApcObjectiveTypeEnumStrings = new string[]{ "Percent service availability", 
                                                                    "Fade margin"};

        /// <summary>
        /// The match is exact and case-sensitive against "Fade margin", so any other text, such as
        /// "fade margin" or null, yields PERCENT_SERVICE_AVAILABILITY.
        /// </summary>
        public ApcObjectiveTypeEnum GetAPC_ObjectiveTypeFromString(string apcObjectiveString)
        {
            // NOTE: first entry is default
            ApcObjectiveTypeEnum returnObjective = ApcObjectiveTypeEnum.PERCENT_SERVICE_AVAILABILITY;

            // Change, if requested objective is different from default one
            if (apcObjectiveString == ApcObjectiveTypeEnumStrings[1])
            {
                returnObjective = ApcObjectiveTypeEnum.FADE_MARGIN;
            }

            return returnObjective;
        }

        /// <summary>
        /// Only FADE_MARGIN maps to the second string. Every other value maps to "Percent service
        /// availability", including the 0 that _APC_ObjectiveType holds before it is set.
        /// </summary>
        public string GetAPC_ObjectiveTypeFromEnum(ApcObjectiveTypeEnum apcObjectiveEnum)
        {
            // NOTE: first entry is default
            string returnObjectiveString = ApcObjectiveTypeEnumStrings[0];

            // Change, if requested objective is different from default one
            if (apcObjectiveEnum == ApcObjectiveTypeEnum.FADE_MARGIN)
            {
                returnObjectiveString = ApcObjectiveTypeEnumStrings[1];
            }

            return returnObjectiveString;
        }
        #endregion

        #region multiLinkInfoData
        /// <summary>
        /// _LinkGroup starts as null, while the two name fields start as empty strings.
        /// IncludeGraph and EndpointEquipment start true, the other flags start false, and the
        /// numeric fields start at 0.
        /// </summary>
        private string _LinkGroup;
        private ReportTypeEnum _ReportType;
        private bool _UseAPC_OnLinks;
        private ApcObjectiveTypeEnum _APC_ObjectiveType;
        private double _APC_ServiceAvailabilityPercentageObjective;
        private double _APC_FadeMarginObjective;
        private bool _UseCIN;
        private string _CIN_Name = "";
        private double _CIN_dB;
        private bool _UseLOS;
        private string _LOS_Name = "";
        private double _LOS_Clearance;
        private bool _IncludeGraph = true;
        private bool _IncludeGraphHiRes;
        private bool _CrossLinkInterference;
        private bool _EndpointEquipment = true;
        private bool _LinkPerformance;
        private bool _CompositeLinkReliability;
        private bool _LinkStudyParameters;
        #endregion


        #region multiLink Properties
        public string LinkGroup
        {
            get { return _LinkGroup; }
            set
            {
                _LinkGroup = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public ReportTypeEnum ReportType
        {
            get { return _ReportType; }
            set
            {
                _ReportType = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool UseAPC_OnLinks
        {
            get { return _UseAPC_OnLinks; }
            set
            {
                _UseAPC_OnLinks = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public ApcObjectiveTypeEnum APC_ObjectiveType
        {
            get { return _APC_ObjectiveType; }
            set
            {
                _APC_ObjectiveType = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public double APC_ServiceAvailabilityPercentageObjective
        {
            get { return _APC_ServiceAvailabilityPercentageObjective; }
            set
            {
                _APC_ServiceAvailabilityPercentageObjective = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public double APC_FadeMarginObjective
        {
            get { return _APC_FadeMarginObjective; }
            set
            {
                _APC_FadeMarginObjective = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool UseCIN
        {
            get { return _UseCIN; }
            set
            {
                _UseCIN = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public string CIN_Name
        {
            get { return _CIN_Name; }
            set
            {
                _CIN_Name = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public double CIN_DB
        {
            get { return _CIN_dB; }
            set
            {
                _CIN_dB = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool UseLOS
        {
            get { return _UseLOS; }
            set
            {
                _UseLOS = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public string LOS_Name
        {
            get { return _LOS_Name; }
            set
            {
                _LOS_Name = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public double LOS_Clearance
        {
            get { return _LOS_Clearance; }
            set
            {
                _LOS_Clearance = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool IncludeGraph
        {
            get { return _IncludeGraph; }
            set
            {
                _IncludeGraph = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool IncludeGraphHiRes
        {
            get { return _IncludeGraphHiRes; }
            set
            {
                _IncludeGraphHiRes = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool CrossLinkInterference
        {
            get { return _CrossLinkInterference; }
            set
            {
                _CrossLinkInterference = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool EndpointEquipment
        {
            get { return _EndpointEquipment; }
            set
            {
                _EndpointEquipment = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool LinkPerformance
        {
            get { return _LinkPerformance; }
            set
            {
                _LinkPerformance = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool CompositeLinkReliability
        {
            get { return _CompositeLinkReliability; }
            set
            {
                _CompositeLinkReliability = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public bool LinkStudyParameters
        {
            get { return _LinkStudyParameters; }
            set
            {
                _LinkStudyParameters = value;
                ObjectState=ObjectStateType.Updated;
            }
        }
        #endregion

        /// <summary>
        /// Delegates straight to the base reader; no values are adjusted afterwards here.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            return base.ReadXML(node);
        }

        public string WriteXML()
        {
            // Create XML document, then Write Xml from the object data elements list
            System.Xml.XmlDocument xmlDoc = new XmlDocument();
            // The element is created in a new document but never appended to it, so it serves only
            // as a container for the base write.
            XmlNode subjectNode = xmlDoc.CreateNode(XmlNodeType.Element, "MultiLinkStudy", null);
            m_XMLName = "MultiLinkStudy";
            // Elements are written in this order.
            String[] OrderedElements = new String[] { 
                                                    "LinkGroup",
                                                    "ReportType",
                                                    "UseAPC_OnLinks",
                                                    "APC_ObjectiveType", 
                                                    "APC_ServiceAvailabilityPercentageObjective",
                                                    "APC_FadeMarginObjective",
                                                    "UseCIN",
                                                    "UseLOS",
                                                    "CIN_Name",
                                                    "LOS_Name",
                                                    "CIN_DB",
                                                    "LOS_Clearance",
                                                    "IncludeGraph",
                                                    "IncludeGraphHiRes",
                                                    "CrossLinkInterference",
                                                    "EndpointEquipment",
                                                    "LinkPerformance",
                                                    "CompositeLinkReliability",
                                                    "LinkStudyParameters"};
            // Entries use the property names, such as CIN_DB rather than the field _CIN_dB. The
            // write follows this list order rather than declaration order, so UseCIN and UseLOS
            // come before the two names.
            m_XMLWriteOrder = OrderedElements;
            // The bool result is not consulted, so the caller gets InnerXml either way. InnerXml
            // is the markup inside MultiLinkStudy, not the element itself.
            base.WriteXML(subjectNode);

            return subjectNode.InnerXml;
        }
    }
}
