/*
 * Describes one configured radio system and a fixed-size list of such systems. SystemTypeInfo
 * keeps its settings in properties whose setters mark it Updated. It answers capability questions
 * by comparing its SystemType string with fixed names, and it owns four nested parts: a channel
 * plan template, two CdmaSystemParametersInfo sets and an OtherSystemParametersInfo. Its WriteXML
 * writes the scalars through the base writer and then nests the parts under Gen1 and Gen3
 * wrappers, and ReadXML finds them again by child name. SystemTypeInfos creates its entries up
 * front in the constructor and reads or writes them by position.
 */
using System.Collections.Generic;
using System.Xml;

using ALLATIA.Core.Channels;
using _1G2G3GInfo = ALLATIA.Core.SystemInfo._1G2G3G;

namespace ALLATIA.Core.SystemInfo._1G2G3G
{
    public class SystemTypeInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Static ID for fortran purpose
        /// </summary>
        private int fortranIndex = 1;

        private string systemName = "";
        public string SystemName
        {
            get
            {
                return systemName;   
            }
            set
            {
                systemName = value; 
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// E.g. 3G, AMPS, GSM
        /// One of the string inside TechnologyType.GetInstance().m_hashTabJLayer
        /// </summary>
        private string systemType = "AMPS";
        /// <summary>
        /// Every Uses* check compares this string exactly, including case, so a differently spelled
        /// value matches none of them. UsesVoiceTraffic still returns true in that case.
        /// </summary>
        public string SystemType
        {
            get { return systemType; }
            set
            {
                systemType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public enum FrequencyBandType
        {
            FB_870 = 1,
            FB_935,
            FB_1800,
            FB_1900,
            FB_CUSTOM1,
            FB_CUSTOM2,
            FB_CUSTOM3,
            FB_CUSTOM4
        };

        /// <summary>
        /// The enum starts at 1 while this array starts at 0, so a band's label sits at its value
        /// minus 1. For example, FB_1800 is 3 and its label, 1800 MHz, is at index 2.
        /// </summary>
        public static string[] FrequencyBandTypeStrings =
        {
            @"870 MHz", @"935 MHz", @"1800 MHz", @"1900 MHz", @"Custom 1", @"Custom 2", @"Custom 3", @"Custom 4"
        };
        private FrequencyBandType frequencyBand = FrequencyBandType.FB_870;

        public FrequencyBandType FrequencyBand
        {
            get { return frequencyBand; }
            set
            {
                frequencyBand = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Four slots shared by the numbered properties below: CustomLowerBandEdgeN and
        /// CustomUpperBandEdgeN use index N - 1 of their array. Elements start at 0, which ReadXML
        /// treats as out of range and replaces with 1000.
        /// </summary>
        private double[] customLowerBandEdge = new double[4];

        /* The custom band edges are only used for custom systems. These would
        be the out-band decibel down values from the Normalizer program.*/
        public double CustomLowerBandEdge1
        {
            get
            {
                return customLowerBandEdge[0];
            }
            set
            {
                customLowerBandEdge[0] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double[] customUpperBandEdge = new double[4];
        public double CustomUpperBandEdge1
        {
            get { return customUpperBandEdge[0]; }
            set
            {
                customUpperBandEdge[0] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CustomLowerBandEdge2
        {
            get { return customLowerBandEdge[1]; }
            set
            {
                customLowerBandEdge[1] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CustomUpperBandEdge2
        {
            get { return customUpperBandEdge[1]; }
            set
            {
                customUpperBandEdge[1] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CustomLowerBandEdge3
        {
            get { return customLowerBandEdge[2]; }
            set
            {
                customLowerBandEdge[2] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CustomUpperBandEdge3
        {
            get { return customUpperBandEdge[2]; }
            set
            {
                customUpperBandEdge[2] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CustomLowerBandEdge4
        {
            get { return customLowerBandEdge[3]; }
            set
            {
                customLowerBandEdge[3] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CustomUpperBandEdge4
        {
            get { return customUpperBandEdge[3]; }
            set
            {
                customUpperBandEdge[3] = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double forwardLinkLowerBandEdge = 869.0;
        public double ForwardLinkLowerBandEdge
        {
            get { return forwardLinkLowerBandEdge; }
            set
            {
                forwardLinkLowerBandEdge = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double forwardLinkUpperBandEdge = 894.0;
        public double ForwardLinkUpperBandEdge
        {
            get { return forwardLinkUpperBandEdge; }
            set
            {
                forwardLinkUpperBandEdge = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double systemCarrierSpacing = 30.0;
        public double SystemCarrierSpacing
        {
            get { return systemCarrierSpacing; }
            set
            {
                systemCarrierSpacing = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int voiceChannelsPerRF_Channel = 1;

        public int VoiceChannelsPerRF_Channel
        {
            get { return voiceChannelsPerRF_Channel; }
            set
            {
                voiceChannelsPerRF_Channel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Minimum Signal Level for OWF
        /// </summary>
        private double signalLevelMinimum = 1;
        public double SignalLevelMinimum
        {
            get { return signalLevelMinimum; }
            set
            {
                signalLevelMinimum = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private bool trackTraffic = true;
        public bool TrackTraffic
        {
            get { return trackTraffic; }
            set
            {
                trackTraffic = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Public field behind TrackTrafficType. Assigning it directly skips the Updated mark that
        /// the property setter makes.
        /// </summary>
        public int trackTrafficType = 1;
        public int TrackTrafficType
        {
            get { return trackTrafficType; }
            set
            {
                trackTrafficType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double trackTrafficCap = 9.6;
        public double TrackTrafficCap
        {
            get { return trackTrafficCap; }
            set
            {
                trackTrafficCap = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The nested parts are created with the object, exposed read-only and left out of the base
        /// write order. ReadXML and WriteXML handle them by element name.
        /// </summary>
        private ChannelPlanTemplateInfo channelPlan = new ChannelPlanTemplateInfo();
        public ChannelPlanTemplateInfo ChannelPlanTemplate
        {
            get { return channelPlan; }
        }

        private _1G2G3GInfo.CdmaSystemParametersInfo cdmaSystemParametersInfo = new _1G2G3GInfo.CdmaSystemParametersInfo();
        public _1G2G3GInfo.CdmaSystemParametersInfo CdmaSystemParametersInfo
        {
            get { return cdmaSystemParametersInfo; }
        }

        /// <summary>
        /// Second parameter set. It is stored under Gen3 inside a PMPCdmaSystemParameters element
        /// rather than directly under Gen1.
        /// </summary>
        private _1G2G3GInfo.CdmaSystemParametersInfo cdmaSystemParametersInfo3G = new _1G2G3GInfo.CdmaSystemParametersInfo();
        public _1G2G3GInfo.CdmaSystemParametersInfo CdmaSystemParametersInfo3G
        {
            get { return cdmaSystemParametersInfo3G; }
        }

        private _1G2G3GInfo.OtherSystemParametersInfo otherSystemParametersInfo = new _1G2G3GInfo.OtherSystemParametersInfo();
        public _1G2G3GInfo.OtherSystemParametersInfo OtherSystemParametersInfo
        {
            get { return otherSystemParametersInfo; }
        }

        public void SetFortranIndex(int index)
        {
            fortranIndex = index;
        }

        public int GetFortranIndex()
        {
            return fortranIndex;
        }

        /// <summary>
        /// True for every system type, known or not, except WiMAX.
        /// </summary>
        public bool UsesVoiceTraffic()
        {
            if (systemType == "WiMAX")
                return false;

            return true;
        }

        /// <summary>
        /// WiMAX is listed here, so a WiMAX system uses data traffic but not voice traffic. AMPS,
        /// the default type, is not listed.
        /// </summary>
        public bool UsesDataTraffic()
        {
            return (systemType == "CDMA (IS-95)"
                 || systemType == "CDMA 1XRTT"
                 || systemType == "W-CDMA"
                 || systemType == "3XRTT cdma2000"
                 || systemType == "Multipoint"
                 || systemType == "GSM"
                 || systemType == "GPRS"
                 || systemType == "EDGE"
                 || systemType == "iDEN"
                 || systemType == "WiMAX"
                 || systemType == "custom");
        }

        public bool UsesMultipoint()
        {
            return systemType == "Multipoint";
        }

        public bool UsesCDMA()
        {
            return systemType == "CDMA (IS-95)" || systemType == "3XRTT cdma2000" || systemType == "CDMA 1XRTT" || systemType == "W-CDMA";
        }

        public bool UsesSAT()
        {
            return systemType == "AMPS" || systemType == "TACS" || systemType == "NAMPS";
        }

        public bool UsesDCC()
        {
            return systemType == "AMPS" || systemType == "TACS" || systemType == "CDPD" || systemType == "NAMPS";
        }

        public bool UsesBand()
        {
            return systemType == "NAMPS";
        }

        public bool UsesDVCC()
        {
            return systemType == "TDMA (IS-136)";
        }

        public bool UsesBCC()
        {
            return systemType == "GSM" || systemType == "GPRS" || systemType == "EDGE";
        }

        public bool UsesNCC()
        {
            return systemType == "GSM" || systemType == "GPRS" || systemType == "EDGE";
        }

        public bool UsesDCCH()
        {
            return systemType == "iDEN";
        }

        public bool UsesLCI()
        {
            return systemType == "CDPD";
        }

        public bool UsesFreqHop()
        {
            return systemType == "GSM";
        }

        public bool UsesCustom()
        {
            return systemType == "custom";
        }

        public bool UsesWiMAX()
        {
            return systemType == "WiMAX";
        }

        /// <summary>
        /// Looks up the current SystemType string in the TechnologyType singleton and returns that
        /// entry's Type.
        /// </summary>
        public int GetFortranKey()
        {
            return TechnologyType.GetInstance().GetEntry(systemType).Type;
        }

        /// <summary>
        /// Requires a node named SystemType. The scalars come from the base read, and only its
        /// result is returned; the results of the nested reads are ignored.
        /// </summary>
        override public bool ReadXML(XmlNode node)
        {
            if (node == null || node.Name != "SystemType")
                return false;

            bool success = base.ReadXML(node);

            // Children are matched by name in any order, and unknown names are skipped. A Gen1
            // node is passed whole, but for Gen3 its first child is passed, which is the
            // PMPCdmaSystemParameters element WriteXML creates. This is needed because
            // CdmaSystemParametersInfo.ReadXML looks one level below the node it receives.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];

                if (child != null)
                {
                    if (child.Name == "ChannelPlanTemplate")
                        channelPlan.ReadXML(child);
                    else if (child.Name == "Gen1")
                        cdmaSystemParametersInfo.ReadXML(child);
                    else if (child.Name == "Gen3")
                    {
                        XmlNode child0 = child.ChildNodes[0];
                        cdmaSystemParametersInfo3G.ReadXML(child0);
                    }
                    else if (child.Name == "OtherSystemParameters")
                        otherSystemParametersInfo.ReadXML(child);
                }
            }

            // Any custom edge outside 30 to 100000 is reset to 1000, including edges never set and
            // still at 0. The limits 30 and 100000 themselves are kept. The fields are set
            // directly, so this does not mark the object Updated.
            for (int i = 0; i < 4; i++)
            {
                if (customLowerBandEdge[i] < 30.0 || customLowerBandEdge[i] > 100000.0)
                    customLowerBandEdge[i] = 1000.0;
                if (customUpperBandEdge[i] < 30.0 || customUpperBandEdge[i] > 100000.0)
                    customUpperBandEdge[i] = 1000.0;
            }

            return success;
        }

        override public bool WriteXML(XmlNode node)
        {
            this.m_XMLName = "SystemType";

            string[] orderArray = new string[] {  "SystemName",  "SystemType",  "FrequencyBand",
			  "CustomLowerBandEdge1",  "CustomUpperBandEdge1",  "CustomLowerBandEdge2",
			  "CustomUpperBandEdge2",  "CustomLowerBandEdge3",  "CustomUpperBandEdge3",
			  "CustomLowerBandEdge4",  "CustomUpperBandEdge4",  "ForwardLinkLowerBandEdge",
			  "ForwardLinkUpperBandEdge",  "SystemCarrierSpacing",  "VoiceChannelsPerRF_Channel",
			  "SignalLevelMinimum",  "TrackTraffic",  "TrackTrafficType",  "TrackTrafficCap" };

            this.m_XMLWriteOrder = orderArray;

            // Everything below is attached to node.LastChild, so this relies on the base write
            // leaving this object's element as the last child of node.
            bool success = base.WriteXML(node);
            // success is overwritten by each nested write, so the value returned comes only from
            // the last one, otherSystemParametersInfo.
            success = channelPlan.WriteXML(node.LastChild);

            XmlNode parent = node.LastChild;
            XmlDocument doc = parent.OwnerDocument;
            // The layout matches ReadXML: Gen1 holds the first parameter set directly, and Gen3
            // holds the second inside a PMPCdmaSystemParameters element.
            XmlNode newChild = doc.CreateNode(XmlNodeType.Element, "Gen1", null);
            parent.AppendChild(newChild);
            success = cdmaSystemParametersInfo.WriteXML(newChild);

            XmlNode newChild3G = doc.CreateNode(XmlNodeType.Element, "Gen3", null);
            parent.AppendChild(newChild3G);

            XmlNode newChild0 = doc.CreateNode(XmlNodeType.Element, "PMPCdmaSystemParameters", null);
            newChild3G.AppendChild(newChild0);
            success = cdmaSystemParametersInfo3G.WriteXML(newChild0);

            success = otherSystemParametersInfo.WriteXML(node.LastChild);

            return success;
        }
    }

    public class SystemTypeInfos : ALLATIABaseObject
    {
        private List<SystemTypeInfo> _systemTypeInfoList;
        public List<SystemTypeInfo> List
        {
            get { return _systemTypeInfoList; }
        }

        private string serviceAreaBoundaryFilename = "";
        public string ServiceAreaBoundaryFilename
        {
            get { return serviceAreaBoundaryFilename; }
            set
            {
                serviceAreaBoundaryFilename = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int lastSelectedIndex;
        public int LastSelectedIndex
        {
            get { return lastSelectedIndex; }
            set
            {
                lastSelectedIndex = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Builds the fixed entries up front. Normally there are five, named Cellular/CDMA system 1
        /// to 5, with fortran indexes 1 to 5. For 3G there are two W-CDMA entries, named 3G
        /// Cellular/CDMA system 1 and 2. Later reads fill these entries but never add or remove
        /// any.
        /// </summary>
        public SystemTypeInfos(bool is3G)
        {
            _systemTypeInfoList = new List<SystemTypeInfo>();
            string defaultName = @"Cellular/CDMA system ";
            int numSystems = 5;

            if (is3G)
            {
                defaultName = @"3G Cellular/CDMA system ";
                numSystems = 2;
            }

            for (int i = 0; i < numSystems; i++)
            {
                var systemTypeInfo = new SystemTypeInfo();
                systemTypeInfo.SystemName = defaultName + (i + 1);
                systemTypeInfo.SetFortranIndex(i + 1);
                if (is3G)
                    systemTypeInfo.SystemType = @"W-CDMA";

                _systemTypeInfoList.Add(systemTypeInfo);
            }
        }

        /// <summary>
        /// Parses the text with XMLHelper.PrepareXML and passes the result to the node overload,
        /// which requires it to be named SystemTypeList.
        /// </summary>
        public bool ReadXML(string xmlText)
        {
            XmlNode node = ALLATIA.Core.FileIO.XML.XMLHelper.PrepareXML(xmlText);
            return ReadXML(node);
        }

        public override bool ReadXML(XmlNode node)
        {
            if (node == null || node.Name != "SystemTypeList")
                return false;

            bool success = base.ReadXML(node);

            // Child i fills entry i, so the XML order must match the list order. Extra children
            // are ignored. For a missing child, ChildNodes[i] is null, which
            // SystemTypeInfo.ReadXML rejects by returning false. The results of the entry reads
            // are not checked.
            for (int i = 0; i < _systemTypeInfoList.Count; i++)
                _systemTypeInfoList[i].ReadXML(node.ChildNodes[i]);

            return success;
        }

        public override bool WriteXML(XmlNode node)
        {
            this.m_XMLName = "SystemTypeList";

            string[] orderArray = new string[] { "LastSelectedIndex", "ServiceAreaBoundaryFilename" };
            this.m_XMLWriteOrder = orderArray;

            bool success = base.WriteXML(node);

            // Every entry is appended under node.FirstChild, relying on the base write having
            // placed the list element first under node. The results of the entry writes do not
            // affect the returned value.
            for (int i = 0; i < _systemTypeInfoList.Count; i++)
                _systemTypeInfoList[i].WriteXML(node.FirstChild);

            return success;
        }
    }
}
