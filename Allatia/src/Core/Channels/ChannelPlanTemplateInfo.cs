/*
 * Holds the channel plan template settings and the channel assignment options, and saves them to
 * and loads them from XML. Most values are plain properties, written in the order WriteXML lists.
 * The template file name goes through PathTokenizer except while the XML flags are set. Group
 * colors have no property. ReadXML appends one Color per "group" child after the base read, and
 * WriteXML adds one "group" element per color, each holding a Color with r, g and b attributes,
 * under the element the base write just produced.
 */
using System;
using System.Collections.Generic;

namespace ALLATIA.Core.Channels
{
    /// <summary>
    /// Contains the parameters for the Channel Plan terminology and Button
    /// Also contains the Channel assignment parameters for when the Channel is used.
    /// </summary>
    public class ChannelPlanTemplateInfo : ALLATIABaseObject
    {
        #region Assignment modes
        /// <summary>
        /// Has the same entries, in the same order, as ChannelAssignmentModeMappedStrings. Entry n
        /// matches ChannelAssignmentEnumMode value n+1, because that enum starts at 1.
        /// </summary>
        public static string[] ChannelAssignmentEnumModeStrings = new string[]
        {
            "assign_any_uplink_non_interfering_to_CT",
            "assign_paired_uplink_FDD_to_CT",
            "assign_same_downlink_uplink_TDD_to_CT",
            "do_not_assign_uplink_channels"
        };

        public static string[] ChannelAssignmentModeMappedStrings = new string[]
        {
            "assign_any_uplink_non_interfering_to_CT",
            "assign_paired_uplink_FDD_to_CT",
            "assign_same_downlink_uplink_TDD_to_CT",
            "do_not_assign_uplink_channels"
        };
        /// <summary>
        /// Values run from 1 to 4, so the zero held by an unset _ChannelAssignmentMode matches no
        /// named member.
        /// </summary>
        public enum ChannelAssignmentEnumMode
        {
            ANY_UPLINK_NON_INTERF = 1,
            PAIRED_UPLINK_FDD,
            SAME_DOWNLINK_UPLINK_TDD,
            DO_NOT_ASSIGN_UPLINK_CHANNELS
        };



		/// <summary>
		/// Six entries for six enum values; entry n matches AssignmentModeEnum value n+1.
		/// </summary>
		public static string[] AssignmentModeEnumStrings = new string[]
		{
            "find_and_set_all_servers",
            "find_and_set_3_servers",
            "find_assigned_server_and_channels",
            "find_assigned_server_only",
			"Set CPE Channels to match assigned server",
			"Make files for mpt planning"
		};
        public static string[] AssignmentModeMappedStrings = new string[]
		{
            "find_and_set_all_servers",
            "find_and_set_3_servers",
            "find_assigned_server_and_channels",
            "find_assigned_server_only",
			"Set CPE Channels to match assigned server",
			"Make files for mpt planning"
		};
        /// <summary>
        /// Starts at 1 like ChannelAssignmentEnumMode, so an unset _AssignmentMode holds 0, which
        /// names no member.
        /// </summary>
        public enum AssignmentModeEnum
		{
			FIND_AND_SET_ALL_SERVERS = 1,
			FIND_AND_SET_3_SERVERS,
			FIND_ASSIGNED_SERVER_AND_CHANNELS,
            FIND_ASSIGNED_SERVER_ONLY,
            ASSIGN_CHANNELS_TO_MATCH_ASSIGNED_SERVER,
			MAKE_MPT_FILES
		};
        #endregion

        /// <summary>
        /// Outside XML reading and writing, the getter passes the value through UntokenizePath and
        /// the setter through TokenizedPathInstall. Only that branch marks the object Updated.
        /// </summary>
        private string _ChannelPlanTemplateFilename;
        public string ChannelPlanTemplateFilename
        {
            get
            {
                if (ReadingXML || WritingXML) return _ChannelPlanTemplateFilename;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_ChannelPlanTemplateFilename, false);
            }
            set
            {
                if (ReadingXML || WritingXML)
                {
                    _ChannelPlanTemplateFilename = value;
                }
                else
                {
                    this._ChannelPlanTemplateFilename = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                }
            }
        }

        /// <summary>
        /// Filled only by ReadXML and cleared nowhere in this class, so reading twice into one
        /// object repeats the colors.
        /// </summary>
        List<Color> _ChannelGroupColors = new List<Color>();

        /// <summary>
        /// Stored as given; nothing in this class ties it to the number of entries in
        /// _ChannelGroupColors.
        /// </summary>
        int _NoOfChannelGroupColors;
        public int NoOfChannelGroupColors
        {
            get { return _NoOfChannelGroupColors; }
            set { this._NoOfChannelGroupColors = value; }
        }

        private double _DownlinkFadeMarginObjective;
        public double DownlinkFadeMarginObjective
        {
            get { return _DownlinkFadeMarginObjective; }
            set { this._DownlinkFadeMarginObjective = value; }
        }

        private double _UplinkFadeMarginObjective;
        public double UplinkFadeMarginObjective
        {
            get { return _UplinkFadeMarginObjective; }
            set { this._UplinkFadeMarginObjective = value; }
        }

        private double _MaximumChannelOverbookingPc;
        public double MaximumChannelOverbookingPc
        {
            get { return _MaximumChannelOverbookingPc; }
            set { this._MaximumChannelOverbookingPc = value; }
        }

        private bool _AssignMultipleAccessChannels;
        public bool AssignMultipleAccessChannels
        {
            get { return _AssignMultipleAccessChannels; }
            set { this._AssignMultipleAccessChannels = value; }
        }

        private bool _AssignFrequencyHoppingSequences;
        public bool AssignFrequencyHoppingSequences
        {
            get { return _AssignFrequencyHoppingSequences; }
            set { this._AssignFrequencyHoppingSequences = value; }
        }

        private string _FrequencyHoppingSequencyFilename;
        public string FrequencyHoppingSequencyFilename
        {
            get { return _FrequencyHoppingSequencyFilename; }
            set { this._FrequencyHoppingSequencyFilename = value; }
        }

        private int _RandomSeed;
        public int RandomSeed
        {
            get { return _RandomSeed; }
            set { this._RandomSeed = value; }
        }

        private ChannelAssignmentEnumMode _ChannelAssignmentMode;
        public ChannelAssignmentEnumMode ChannelAssignmentMode
        {
            get { return _ChannelAssignmentMode; }
            set { this._ChannelAssignmentMode = value; }
        }

		private AssignmentModeEnum _AssignmentMode;
		public AssignmentModeEnum AssignmentMode
		{
			get { return _AssignmentMode; }
			set { this._AssignmentMode = value; }
		}



        #region XML functions
        public override bool ReadXML(System.Xml.XmlNode node)
        {
            bool bOk = base.ReadXML(node);
            // Only direct children named "group" are taken by this loop; other children are
            // skipped here.
            for (int ll = 0; ll < node.ChildNodes.Count; ll++)
            {
                System.Xml.XmlNode lNode = node.ChildNodes[ll];
                if (lNode != null)
                {
                    if (lNode.Name == "group")
                    {
                        Color lBorderColor = new Color();
                        // The node passed is the "group" element. Color.ReadXML sees a name other
                        // than "Color" and reads the group's first child instead, which is the
                        // Color element that WriteXML puts there.
                        lBorderColor.ReadXML(lNode);
                        _ChannelGroupColors.Add(lBorderColor);
                    }
                }
            }
            return bOk; 
        }

        public override bool WriteXML(System.Xml.XmlNode channelPlanTemplateInfoNode)
        {
            m_XMLName = "ChannelPlanTemplate";
            m_XMLWriteOrder = new string[]{"ChannelPlanTemplateFilename", "NoOfChannelGroupColors", "DownlinkFadeMarginObjective", "UplinkFadeMarginObjective",
                "MaximumChannelOverbookingPc", "AssignMultipleAccessChannels", "AssignFrequencyHoppingSequences", "FrequencyHoppingSequencyFilename",
                "RandomSeed","AssignmentMode","ChannelAssignmentMode"};
            bool bOk = base.WriteXML(channelPlanTemplateInfoNode);
			// After base.WriteXML, the parent's LastChild is used as this object's element: its
			// OwnerDocument creates the group nodes, and they are appended under it. This relies
			// on base.WriteXML having appended that element last.
			System.Xml.XmlDocument xmlDoc = channelPlanTemplateInfoNode.LastChild.OwnerDocument;
            for (int ll = 0; ll < _ChannelGroupColors.Count; ll++)
            {
                System.Xml.XmlElement lGroupNode = xmlDoc.CreateElement("group");
                Color aColor = _ChannelGroupColors[ll];
                System.Xml.XmlElement lColorNode = xmlDoc.CreateElement("Color");
                // Only R, G and B are written, as integer text; alpha is not written. The
                // attributes are created in b, g, r order but appended as r, g, b.
                System.Xml.XmlAttribute lBAttr = xmlDoc.CreateAttribute("b");
                lBAttr.Value = Convert.ToInt32(aColor.B).ToString();
                System.Xml.XmlAttribute lGAttr = xmlDoc.CreateAttribute("g");
                lGAttr.Value = Convert.ToInt32(aColor.G).ToString();
                System.Xml.XmlAttribute lRAttr = xmlDoc.CreateAttribute("r");
                lRAttr.Value = Convert.ToInt32(aColor.R).ToString();
                lColorNode.Attributes.Append(lRAttr);
                lColorNode.Attributes.Append(lGAttr);
                lColorNode.Attributes.Append(lBAttr);
                lGroupNode.AppendChild(lColorNode);
                channelPlanTemplateInfoNode.LastChild.AppendChild(lGroupNode);
            }
            return bOk; 
        }

        #endregion
    }
}
