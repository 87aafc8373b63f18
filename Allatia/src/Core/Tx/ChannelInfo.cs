/*
 * Holds one transmitter's channel configuration: its assigned and excluded channel lists, control
 * codes, GSM gain settings and traffic statistics. Each public setter that marks ObjectState as
 * Updated flags the object for saving. ReadXML, UpdateXML and WriteXML rely on a fixed child
 * layout under the Channel element: position 0 is ChannelSet, position 1 is ChannelSetExcluded and
 * position 2 is TrafficStatSet. WriteXML builds that layout, and the other two methods find their
 * nodes by those positions rather than by name. TrafficStatSet nests a Measured and a Predicted
 * TrafficStat, and ChannelSet is a list of signed shorts.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace ALLATIA.Core.Tx
{
    #region ChannelInfo
    /// <summary>This class simply holds information about a transmitter's channels.</summary>
    public class ChannelInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Persisted through the XML methods at child position 2. The repeater set below is
        /// reachable only through its property.
        /// </summary>
        private TrafficStatSet m_TrafficData = new TrafficStatSet();
        private TrafficStatSet m_RepeaterData = new TrafficStatSet();

        /// <summary>
        /// Stored sorted whenever it is read or written. Entries are signed, and ClearUpLink and
        /// ClearDownLink filter them by sign.
        /// </summary>
        private ChannelSet m_ChannelSet = new ChannelSet();
        private ChannelSet m_ExcludedChannels = new ChannelSet();

        private uint m_DVCC = 1;

        /// <summary>
        /// Defaults to UN_LOCKED (0). Its integer value is used directly as an index into
        /// LockTypeStrings.
        /// </summary>
        private Lock_Type m_LockStatus;
        private uint m_BCC = 1;
        private uint m_NCC = 1;
        private uint m_DCCH = 1;
        private uint m_LCI = 1;
        private bool m_UseFreqHop = false;

        // GSM Specific Parameters.
        private double m_FreqHopGain = 3.0;
        private uint m_GsmDiversityGainType = 1;
        private double m_GsmFixedDiversityGain = 3.0;
        private double m_GsmDbPerFreqGain = 3.0;
        private uint m_GsmFhSequenceNo = 0;
        private uint m_GsmMaioOffset = 0;
        private uint m_GsmAMROn = 0;
        private uint m_GsmDtxOn = 0;
        private double m_GsmDtxIntrfGain = 3.0;

        private uint m_NumAssignableDownlinkChannels = 0;
        private uint m_NumAssignableUplinkChannels = 0;

        /// <summary>
        /// The array order must match the Lock_Type values 0 to 2, because the LockStatus property
        /// converts between them by index.
        /// </summary>
        public static string[] LockTypeStrings = {"unlocked", "locked and specified", "locked not specified"};
        public enum Lock_Type
        {
            UN_LOCKED = 0,
            LOCKED_AND_SPECIFIED,
            LOCKED_AND_UNSPECIFIED
        }

        /// <summary>
        /// The enum values here are the numbers themselves, not array indices, so GetSATType and
        /// SetSATType map between the two with explicit comparisons.
        /// </summary>
        public static string[] SATTypeStrings = {"5970", "6000", "6030"};
        public enum SATType
        {
            SAT_5970 = 5970,
            SAT_6000 = 6000,
            SAT_6030 = 6030
        }
        private SATType m_SAT = SATType.SAT_5970;

        //Mainly used for GSM and SET
        public static string[] DCCTypeStrings = { "1", "2", "3", "4"};
        public enum DCC_Type
        {
            DCC_1 = 1,
            DCC_2 = 2,
            DCC_3 = 3,
            DCC_4 = 4
        }
        private DCC_Type m_DCC = DCC_Type.DCC_1;

        /// <summary>
        /// The BandType values equal the array indices, so GetBandType and SetBandType cast
        /// directly.
        /// </summary>
        public static string[] BandTypeStrings = { "L", "M", "H" };
        public enum BandType
        {
            BAND_L = 0,
            BAND_M = 1,
            BAND_H = 2
        }
        private BandType m_Band = BandType.BAND_L;
        /// <summary>
        /// The count from the last XML read, update or write, not a live count. ChannelSet edits
        /// change it only after the next UpdateXML or WriteXML.
        /// </summary>
        private uint m_NumAssignedChannels;

        public TrafficStatSet RepeaterTrafficStats { get { return m_RepeaterData; } set { m_RepeaterData = value; ObjectState = ObjectStateType.Updated; } }

        public ChannelSet ChannelSet { get { return m_ChannelSet; } set { m_ChannelSet = value; ObjectState = ObjectStateType.Updated; } }
        public ChannelSet ExcludedChannels { get { return m_ExcludedChannels; } set { m_ExcludedChannels = value; ObjectState = ObjectStateType.Updated; } }

        /// <summary>
        /// Converts by position in LockTypeStrings, so the string must match an entry exactly, case
        /// included. For example, "locked not specified" gives index 2, which is
        /// LOCKED_AND_UNSPECIFIED.
        /// </summary>
        public string LockStatus { get { return LockTypeStrings[(int)m_LockStatus]; } set { m_LockStatus = (Lock_Type)Array.IndexOf(LockTypeStrings, value); ObjectState = ObjectStateType.Updated; } }
        public uint Dvcc { get { return m_DVCC; } set { m_DVCC = value; ObjectState = ObjectStateType.Updated; } }
        public uint Bcc { get { return m_BCC; } set { m_BCC = value; ObjectState = ObjectStateType.Updated; } }
        public uint Ncc { get { return m_NCC; } set { m_NCC = value; ObjectState = ObjectStateType.Updated; } }
        public uint Dcch { get { return m_DCCH; } set { m_DCCH = value; ObjectState = ObjectStateType.Updated; } }
        public uint Lci { get { return m_LCI; } set { m_LCI = value; ObjectState = ObjectStateType.Updated; } }
        public bool UseFreqHop { get { return m_UseFreqHop; } set { m_UseFreqHop = value; ObjectState = ObjectStateType.Updated; } }

        // GSM gain parameters.
        public double FreqHopGain { get { return m_FreqHopGain; } set { m_FreqHopGain = value; ObjectState = ObjectStateType.Updated; } }
        public uint GsmDiversityGainType { get { return m_GsmDiversityGainType; } set { m_GsmDiversityGainType = value; ObjectState = ObjectStateType.Updated; } }
        public double GsmFixedDiversityGain { get { return m_GsmFixedDiversityGain; } set { m_GsmFixedDiversityGain = value; ObjectState = ObjectStateType.Updated; } }
        public double GsmDbPerFreqGain { get { return m_GsmDbPerFreqGain; } set { m_GsmDbPerFreqGain = value; ObjectState = ObjectStateType.Updated; } }
        public uint GsmFhSequenceNo { get { return m_GsmFhSequenceNo; } set { m_GsmFhSequenceNo = value; ObjectState = ObjectStateType.Updated; } }
        public uint GsmMaioOffset {get { return m_GsmMaioOffset;} set { m_GsmMaioOffset = value; ObjectState = ObjectStateType.Updated; } }
        public uint GsmAMR_On { get { return m_GsmAMROn; } set { m_GsmAMROn = value; ObjectState = ObjectStateType.Updated; } }
        public uint GsmDTX_On { get { return m_GsmDtxOn; } set { m_GsmDtxOn = value; ObjectState = ObjectStateType.Updated; } }
        public double GsmDtxIntrfGain { get { return m_GsmDtxIntrfGain; } set { m_GsmDtxIntrfGain = value; ObjectState = ObjectStateType.Updated; } }

        public uint NumberOfAssignableDownlinkChannels { get { return m_NumAssignableDownlinkChannels; } set { m_NumAssignableDownlinkChannels = value; ObjectState = ObjectStateType.Updated; } }
        public uint NumberOfAssignableUplinkChannels { get { return m_NumAssignableUplinkChannels; } set { m_NumAssignableUplinkChannels = value; ObjectState = ObjectStateType.Updated; } }

        /// <summary>
        /// Unlike SetSATType, this setter leaves ObjectState unchanged.
        /// </summary>
        public SATType Sat { get { return m_SAT; } set { m_SAT = value; } }
        /// <summary>
        /// Any value other than SAT_6000 or SAT_6030 keeps index 0. For example, SAT_6030 gives i =
        /// 2 and returns "6030".
        /// </summary>
        public string GetSATType()
        {
            int i=0;            
            if(m_SAT==SATType.SAT_6000)
            {
                i = 1;
            }
            else if (m_SAT == SATType.SAT_6030)
            {
                i = 2;
            }
            return SATTypeStrings[i];
        }
        /// <summary>
        /// A string not found in SATTypeStrings gives index -1, so the value resets to SAT_5970.
        /// For example, "6000" gives index 1, which is SAT_6000.
        /// </summary>
        public void SetSATType(string value)
        {
            int i = System.Array.IndexOf(SATTypeStrings, value);
            m_SAT = SATType.SAT_5970;
            if (i == 1)
            {
                m_SAT = SATType.SAT_6000;
            }
            else if (i == 2)
            {
                m_SAT = SATType.SAT_6030;
            }
            ObjectState = ObjectStateType.Updated; 
        }

        /// <summary>
        /// The getter subtracts one from the enum value: DCC_3 gives index 2, which is "3". The
        /// setter adds one back: "4" is found at index 3, which becomes DCC_4.
        /// </summary>
        public string Dcc { get { return DCCTypeStrings[(int)(m_DCC) - 1]; } set { m_DCC = (DCC_Type)(System.Array.IndexOf(DCCTypeStrings, value) + 1); ObjectState = ObjectStateType.Updated; } }

        /// <summary>
        /// Unlike SetBandType, this setter leaves ObjectState unchanged.
        /// </summary>
        public BandType Band { get { return m_Band; } set { m_Band = value; } }
        public string GetBandType()
        {
            return BandTypeStrings[(int)(m_Band)];
        }
        public void SetBandType(string value)
        {
            // The array index is cast straight to the enum. For example, "M" is found at index 1,
            // which is BAND_M.
            m_Band = (BandType)(System.Array.IndexOf(BandTypeStrings, value));
            ObjectState = ObjectStateType.Updated;
        }
        public Lock_Type GetLockType() { return m_LockStatus; }
        public DCC_Type GetDCCType() { return m_DCC; }
        /// <summary>
        /// Returns the value cached by the XML methods, which can differ from ChannelSet.Count
        /// after in-memory edits.
        /// </summary>
        public uint GetNumberOfAssignedChannels() { return (m_NumAssignedChannels); }
        
        public TrafficStatSet GetTrafficStats() { return m_TrafficData; }

        public ChannelInfo()
        {
        }
        /// <summary>
        /// Both lists are cleared first so that a re-read replaces their contents instead of
        /// appending to them. The scalar properties are left to base.ReadXML.
        /// </summary>
        public override bool ReadXML(XmlNode channelNode)
        {
            m_ChannelSet.Clear();
            m_ExcludedChannels.Clear();
            bool bOk = base.ReadXML(channelNode);

            // channel sets
            m_NumAssignedChannels = 0;
            // XmlNodeList returns null for an index past its end, so a Channel element without
            // this child just leaves the list empty.
            XmlNode channelSetNode = channelNode.ChildNodes[0];
            XmlNode childChannelNode;
            if (channelSetNode != null)
            {
                // The count attribute, not the number of child nodes, bounds the loop. Children
                // beyond the count are ignored, and a count higher than the child total skips the
                // missing entries through the null check.
                m_NumAssignedChannels = UInt32.Parse(channelSetNode.Attributes["assigned_channels"].Value);

                for (uint i = 0; i < m_NumAssignedChannels; ++i)
                {
                    childChannelNode = channelSetNode.ChildNodes[(int)i];
                    if (childChannelNode != null)
                    {                        
                        int chan = Int32.Parse(childChannelNode.Attributes["num"].Value);
                        // Each parsed value is narrowed to short, the element type of ChannelSet.
                        m_ChannelSet.Add((short)chan);                        	
                    }
                }
                // Sorting keeps the order the rest of the class expects, for example the
                // control-channel count in ChannelSet.
                m_ChannelSet.Sort();
            }


            // excluded charts
            XmlNode channelSetExcludedNode = channelNode.ChildNodes[1];
            if (channelSetExcludedNode != null)
            {
                // Follows the same count-driven read as the assigned list, but the count is kept
                // in a local instead of m_NumAssignedChannels.
                UInt32 numAssignedExcludedChannels = UInt32.Parse(channelSetExcludedNode.Attributes["assigned_channels"].Value);

                for (uint i = 0; i < numAssignedExcludedChannels; ++i)
                {
                    childChannelNode = channelSetExcludedNode.ChildNodes[(int)i];
                    if (childChannelNode != null)
                    {
                        int chan = Int32.Parse(childChannelNode.Attributes["num"].Value);
                        m_ExcludedChannels.Add((short)(chan));
                    }
                }
                m_ExcludedChannels.Sort();
            }

            // The traffic statistics are read only if the earlier steps succeeded. Once bOk is
            // false it stays false and later reads are skipped.
            bOk = bOk? m_TrafficData.ReadXML(channelNode.ChildNodes[2]):bOk;
            return (bOk)? true : false;
        }
        /// <summary>
        /// Rewrites the existing child nodes in place instead of creating new ones, so the Channel
        /// element must already have the layout that WriteXML produces.
        /// </summary>
        public override bool UpdateXML(XmlNode channelNode)
        {
            bool bOk = base.UpdateXML(channelNode);

            // channel sets
            XmlNode channelSetNode = channelNode.ChildNodes[0];
            XmlNode childChannelNode = null;
            if (channelSetNode != null)
            {
                // RemoveAll drops attributes as well as children, which is why the count attribute
                // is added again below.
                channelSetNode.RemoveAll();
                m_ChannelSet.Sort();
                // Refreshes the cached count so that GetNumberOfAssignedChannels matches what is
                // saved.
                m_NumAssignedChannels = (uint)m_ChannelSet.Count;
                this.AddXMLAttribute(channelSetNode, "assigned_channels", m_NumAssignedChannels.ToString());
                for (uint i = 0; i < m_NumAssignedChannels; ++i)
                {
                    // New elements must come from the node's own document to be appended to it.
                    childChannelNode = channelNode.OwnerDocument.CreateNode(XmlNodeType.Element, "chan", null);
                    if (childChannelNode != null)
                    {
                        this.AddXMLAttribute(childChannelNode, "num", m_ChannelSet[(int)i].ToString());
                        channelSetNode.AppendChild(childChannelNode);
                    }
                }
            }


            // excluded charts
            XmlNode channelSetExcludedNode = channelNode.ChildNodes[1];
            if (channelSetExcludedNode != null)
            {
                channelSetExcludedNode.RemoveAll();
                m_ExcludedChannels.Sort();
                // The excluded count is written from the list itself and is not cached in a field.
                this.AddXMLAttribute(channelSetExcludedNode, "assigned_channels", m_ExcludedChannels.Count.ToString());
                for (uint i = 0; i < m_ExcludedChannels.Count; ++i)
                {
                    childChannelNode = channelNode.OwnerDocument.CreateNode(XmlNodeType.Element, "chan", null);
                    if (childChannelNode != null)
                    {
                        this.AddXMLAttribute(childChannelNode, "num", m_ExcludedChannels[(int)i].ToString());
                        channelSetExcludedNode.AppendChild(childChannelNode);
                    }
                }
            }
            // Updates the existing TrafficStatSet node at position 2 only if the earlier steps
            // succeeded.
            bOk = bOk? m_TrafficData.UpdateXML(channelNode.ChildNodes[2]):bOk;

            return (bOk)? true : false;
        }
        /// <summary>
        /// The property names in strVers are handed to the base class through m_XMLWriteOrder
        /// before base.WriteXML runs. The channel lists and traffic statistics are then added as
        /// child elements.
        /// </summary>
        public override bool WriteXML(XmlNode txNode)
        {
            m_XMLName = "Channel";

            string[] strVers = { "LockStatus",
                               "Dvcc",
                               "Bcc",
                               "Ncc",
                               "Dcch",
                               "Lci",
                               "UseFreqHop",

                               "FreqHopGain",
                               "GsmDiversityGainType",
                               "GsmFixedDiversityGain",
                               "GsmDbPerFreqGain",
                               "GsmFhSequenceNo",
                               "GsmMaioOffset",
                               "GsmAMR_On",
                               "GsmDTX_On",
                               "GsmDtxIntrfGain",

                               "NumberOfAssignableDownlinkChannels",
                               "NumberOfAssignableUplinkChannels",
                               "Sat",
                               "Dcc",
                               "Band"};
            m_XMLWriteOrder = strVers;
            bool bOk = base.WriteXML(txNode);

            // Assumes base.WriteXML has just appended the Channel element as the last child of
            // txNode.
            XmlNode channelNode = txNode.ChildNodes[txNode.ChildNodes.Count-1];


            // channel sets
            XmlNode channelSetNode = txNode.OwnerDocument.CreateNode(XmlNodeType.Element, "ChannelSet", null);
            XmlNode childChannelNode = null;
            if (channelSetNode != null)
            {
                // Appended before the traffic statistics, so the final child order is ChannelSet,
                // ChannelSetExcluded, TrafficStatSet. ReadXML and UpdateXML depend on positions 0,
                // 1 and 2.
                channelNode.AppendChild(channelSetNode);
                m_ChannelSet.Sort();
                // Caches the count so that GetNumberOfAssignedChannels matches the written data.
                m_NumAssignedChannels = (UInt32)m_ChannelSet.Count;
                this.AddXMLAttribute(channelSetNode, "assigned_channels",  m_NumAssignedChannels.ToString());
                for (uint i = 0; i < m_NumAssignedChannels; ++i)
                {
                    childChannelNode = channelSetNode.OwnerDocument.CreateNode(XmlNodeType.Element, "chan", null);
                    if (childChannelNode != null)
                    {
                        this.AddXMLAttribute(childChannelNode, "num", m_ChannelSet[(int)i].ToString());
                        channelSetNode.AppendChild(childChannelNode);
                    }
                }
            }


            // excluded charts
            XmlNode channelSetExcludedNode = txNode.OwnerDocument.CreateNode(XmlNodeType.Element, "ChannelSetExcluded", null);
            if (channelSetExcludedNode != null)
            {
                channelNode.AppendChild(channelSetExcludedNode);
                m_ExcludedChannels.Sort();
                this.AddXMLAttribute(channelSetExcludedNode, "assigned_channels",  m_ExcludedChannels.Count.ToString());
                for (uint i = 0; i < m_ExcludedChannels.Count; ++i)
                {
                    childChannelNode = channelSetExcludedNode.OwnerDocument.CreateNode(XmlNodeType.Element, "chan", null);
                    if (childChannelNode != null)
                    {
                        this.AddXMLAttribute(childChannelNode, "num", m_ExcludedChannels[( int) i].ToString());
                        channelSetExcludedNode.AppendChild(childChannelNode);
                    }
                }
            }

            // Goes third, and TrafficStatSet.WriteXML relies on its node landing at child position
            // 2 of channelNode.
            bOk = bOk? m_TrafficData.WriteXML(channelNode):bOk;

            return (bOk)? true : false;
        }

        /// <summary>
        /// Keeps only strictly positive channels, dropping zero and negative entries. For example,
        /// {-2, 0, 3, 5} becomes {3, 5}. A new list replaces m_ChannelSet, so outside references to
        /// the old list keep the old contents, and ObjectState is not changed.
        /// </summary>
        private void ClearUpLink()
        {
            ChannelSet tempGSMChannel = new ChannelSet();
            m_ChannelSet.Sort();
            foreach (short item in m_ChannelSet)
            {
                if (item > 0)
                {
                    tempGSMChannel.Add(item);
                }
            }
            tempGSMChannel.Sort();
            m_ChannelSet = tempGSMChannel;
        }

        /// <summary>
        /// Keeps only strictly negative channels, so zero is dropped here as well. For example,
        /// {-2, 0, 3} becomes {-2}. A new list replaces m_ChannelSet, as in ClearUpLink.
        /// </summary>
        private void ClearDownLink()
        {
            ChannelSet tempGSMChannel = new ChannelSet();
            m_ChannelSet.Sort();
            foreach (short item in m_ChannelSet)
            {
                if (item < 0)
                {
                    tempGSMChannel.Add(item);
                }
            }
            tempGSMChannel.Sort();
            m_ChannelSet = tempGSMChannel;
        }
    }
    #endregion

    #region ChannelSet
    // Used in ChannelInfo, the channel set is organized as signed numbers.
    public class ChannelSet : List<short>
    {
        /// <summary>
        /// Sorts the list in place as a side effect, then counts the entries before the first
        /// positive one, so zero counts as a control channel. For example, {5, -3, 0, 7} sorts to
        /// {-3, 0, 5, 7} and returns 2.
        /// </summary>
        private int GetNumberOfControlChannels()
        {
            this.Sort();
            int numChannel = 0;
            foreach (short channel in this)
            {
                if (channel > 0)
                {
                    return numChannel;
                }
                ++numChannel;
            }
            return numChannel;
        }
        /// <summary>
        /// Returns the number of strictly positive entries. For example, {-3, 0, 5, 7} gives 4 - 2
        /// = 2.
        /// </summary>
        private int GetNumberOfChannels()
        {
            return Count - GetNumberOfControlChannels();
        }
    }
    #endregion

    #region TrafficStat
    /// <summary>This class simply holds traffic statistics.</summary>
    public class TrafficStat : ALLATIABaseObject
    {
        private double m_AverageData=0;
        private double m_AverageVoice=0;
        private double m_AverageUplinkData=0;

        public double AverageData { get { return m_AverageData; } set { m_AverageData = value; ObjectState = ObjectStateType.Updated; } }
        public double AverageVoice { get { return m_AverageVoice; } set { m_AverageVoice = value; ObjectState = ObjectStateType.Updated; } }
        public double AverageUplinkData { get { return m_AverageUplinkData; } set { m_AverageUplinkData = value; ObjectState = ObjectStateType.Updated; } }

        public TrafficStat() {}
        /// <summary>
        /// Sets the fields directly, so ObjectState is not marked Updated.
        /// </summary>
        public TrafficStat(double avgData, double avgVoice, double avgUplinkData)
        {
            m_AverageData = avgData;
            m_AverageVoice = avgVoice;
            m_AverageUplinkData = avgUplinkData;
        }
        /// <summary>
        /// Adds into lhs and returns that same object, so a + b changes a. AddRepeaterTraffic
        /// depends on this.
        /// </summary>
        public static TrafficStat operator +(TrafficStat lhs, TrafficStat rhs)
        {
            lhs.m_AverageData += rhs.m_AverageData;
            lhs.m_AverageVoice += rhs.m_AverageVoice;
            lhs.m_AverageUplinkData += rhs.m_AverageUplinkData;
            return lhs;
        }
        /// <summary>
        /// Like operator +, this changes lhs in place and returns it.
        /// </summary>
        public static TrafficStat operator -(TrafficStat lhs, TrafficStat rhs)
        {
            lhs.m_AverageData -= rhs.m_AverageData;
            lhs.m_AverageVoice -= rhs.m_AverageVoice;
            lhs.m_AverageUplinkData -= rhs.m_AverageUplinkData;
            return lhs;
        }
        /// <summary>
        /// Fields are compared directly; a null operand equals only another null. Equals and
        /// GetHashCode are left as inherited.
        /// </summary>
        public static bool operator ==(TrafficStat lhs, TrafficStat rhs)
        {
            if (object.ReferenceEquals(lhs, rhs)) return true;
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null)) return false;
            return (lhs.m_AverageData == rhs.m_AverageData && lhs.m_AverageVoice == rhs.m_AverageVoice && lhs.m_AverageUplinkData == rhs.m_AverageUplinkData);
        }
        public static bool operator !=(TrafficStat lhs, TrafficStat rhs)
        {
            return !(lhs == rhs);
        }
        /// <summary>
        /// The properties are written in this order, with AverageVoice before AverageData.
        /// </summary>
        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "TrafficStat";
            string[] strVers = { "AverageVoice", "AverageData", "AverageUplinkData" };
            m_XMLWriteOrder = strVers;
            return base.WriteXML(node);
        }
    }
    #endregion

    #region TrafficStatSet
    /// <summary>This class simply holds a set of traffic statistics which is
    /// composed of the measured and estimated statistics.</summary>
    public class TrafficStatSet : ALLATIABaseObject
    {
        private TrafficStat m_Measured = new TrafficStat();
        private TrafficStat m_Predicted = new TrafficStat();
        /// <summary>
        /// Summed by AddRepeaterTraffic. It is also the only property listed for base.WriteXML in
        /// TrafficStatSet.
        /// </summary>
        private UInt32 m_NumCalcChannel;

        public TrafficStat Measured { get { return m_Measured; } set { m_Measured = value; ObjectState = ObjectStateType.Updated; } }
        public TrafficStat Predicted { get { return m_Predicted; } set { m_Predicted = value; ObjectState = ObjectStateType.Updated; } }
        public UInt32 NumCalcChannel { get { return m_NumCalcChannel; } set { m_NumCalcChannel = value; ObjectState = ObjectStateType.Updated; } }

        public TrafficStatSet()
        {
        }
        /// <summary>
        /// Expects Measured at child 0 and Predicted at child 1, each wrapping its TrafficStat
        /// element as its first child. Predicted is read only if Measured succeeded.
        /// </summary>
        public override bool ReadXML(XmlNode trafficStatSetNode)
        {
            bool bOk = base.ReadXML(trafficStatSetNode);

            bOk = bOk? m_Measured.ReadXML(trafficStatSetNode.ChildNodes[0].FirstChild):bOk;
            bOk = bOk? m_Predicted.ReadXML(trafficStatSetNode.ChildNodes[1].FirstChild):bOk;
            return (bOk)? true : false;
        }
        /// <summary>
        /// Uses the same positional layout as ReadXML and updates the existing TrafficStat nodes in
        /// place.
        /// </summary>
        public override bool UpdateXML(XmlNode trafficStatSetNode)
        {
            bool bOk = base.UpdateXML(trafficStatSetNode);

            bOk = bOk? m_Measured.UpdateXML(trafficStatSetNode.ChildNodes[0].FirstChild):bOk;
            bOk = bOk? m_Predicted.UpdateXML(trafficStatSetNode.ChildNodes[1].FirstChild):bOk;
            return (bOk)? true : false;
        }
        public override bool WriteXML(XmlNode channelNode)
        {
            m_XMLName = "TrafficStatSet";
            string[] strVers = { "NumCalcChannel"};
            m_XMLWriteOrder = strVers;
            bool bOk = base.WriteXML(channelNode);

            // Assumes base.WriteXML appended the TrafficStatSet element as the third child, after
            // ChannelSet and ChannelSetExcluded.
            XmlNode trafficStatSetNode = channelNode.ChildNodes[2];
            XmlNode measuredNode = channelNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Measured", null);
            if (measuredNode != null)
            {
                bOk = bOk? m_Measured.WriteXML(measuredNode):bOk;
                // The wrapper is attached only after a successful write, and a failure skips the
                // Predicted write as well.
                if (bOk)
                    trafficStatSetNode.AppendChild(measuredNode);
            }

            XmlNode predictedNode = channelNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Predicted", null);
            if (predictedNode != null)
            {
                bOk = bOk? m_Predicted.WriteXML(predictedNode):bOk;
                if (bOk)
                    trafficStatSetNode.AppendChild(predictedNode);
            }
            return (bOk)? true : false;
        }
        /// <summary>
        /// Adds the other set's figures into this one and returns this. Because TrafficStat +
        /// changes its left operand, Measured and Predicted are updated in place and then
        /// reassigned, which marks this set Updated. For example, NumCalcChannel 4 plus 2 gives 6.
        /// </summary>
        public TrafficStatSet AddRepeaterTraffic(TrafficStatSet tss)
        {
            this.NumCalcChannel += tss.NumCalcChannel;
            this.Measured = this.Measured + tss.Measured;
            this.Predicted = this.Predicted + tss.Predicted;
            return this;
        }
    }
    #endregion
}
