/*
 * Holds the settings of one transmitter: frequency, simulcast, propagation, MIMO, AMOD table and
 * repeater values, plus owned sub-objects for two antennas, channel data, measurement analysis,
 * receiver, optimization and two neighbor lists. Each scalar setter marks the object Updated
 * through ObjectState, while the sub-objects are reached through getters and edited in place.
 * WriteXML builds a Tx element whose children follow a fixed order. ReadXML and UpdateXML walk the
 * same children by index, handing each sub-object either its own element or the first child of its
 * wrapper. An optional Parent element carries _ParentSite.
 */
using System;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;

using ALLATIA.Util;
using System.Xml.Serialization;

namespace ALLATIA.Core.Tx
{
    #region TxInfo

    /// <summary>
    /// One sector transmitter. ReadXML and UpdateXML find the child elements by position, so the
    /// order used in WriteXML must not change.
    /// </summary>
    public class TxInfo : BaseTxInfo
    {
        #region Private and Local variables
        /// <summary>
        /// Both antennas share the TxAntennaInfo type; WriteXML puts the transmit one under a
        /// TransmitterAntenna wrapper and the receive one under ReceiverAntenna.
        /// </summary>
        TxAntennaInfo m_RxAntennaInfo = new TxAntennaInfo();
        TxAntennaInfo m_TxAntennaInfo = new TxAntennaInfo();

        /// <summary>
        /// These are created with the object and have no setters, so callers edit them through the
        /// getters below, and ReadXML and UpdateXML fill these same instances.
        /// </summary>
        ChannelInfo m_ChannelInfo = new ChannelInfo();
        CdmaChannelsInfo m_CdmaChannelsInfo = new CdmaChannelsInfo();
        WimaxChannelsInfo m_WimaxChannelsInfo = new WimaxChannelsInfo();
        LTEChannelsInfo m_LTEChannelsInfo = new LTEChannelsInfo();
        MeasAnalysisInfo m_MeasAnalysisInfo = new MeasAnalysisInfo();
        ReceiverInfo m_ReceiverInfo = new ReceiverInfo();

        /// <summary>
        /// Written after ReceiverInfo; a file without its element is still read, with the neighbor
        /// lists one position earlier.
        /// </summary>
        OptimizationData m_Optimization = new OptimizationData();

        /// <summary>
        /// Frequency defaults to 870 MHz.
        /// </summary>
        double m_Frequency = 870;
        double m_SimulcastDelayOffset = 0;
        bool m_OverrideMostLikelyServerColor = false;
        UInt32 m_PropagationGroup = 1;
        int m_AdaptiveAntenna = 0;
        MimoInfo.TypeAndSizeType m_MIMO_TypeAndSize = MimoInfo.TypeAndSizeType.MIMO_NONE;
        bool m_Repeater = false;
        /// <summary>
        /// Starts false, and its table name below is kept whether or not the table is in use.
        /// </summary>
        bool _bUseAMODTable;
        string _AMOD_TableName = "Global Table";
        /// <summary>
        /// Each list is written inside its own wrapper element, so reading hands the list the
        /// wrapper's first child.
        /// </summary>
        NeighborListInfo m_PredictedNeighborListInfo = new NeighborListInfo();
        NeighborListInfo m_ActualNeighborListInfo = new NeighborListInfo();
        String m_RepeaterOwner = "";
        double m_RptGain = 0.0;
        UInt32 m_RptInterfere = 0;
        UInt32 m_RptType = 1;
        #endregion


        #region Public Accessors

        /// <summary>
        /// Unlike the scalar properties, replacing an antenna through these setters does not set
        /// ObjectState to Updated.
        /// </summary>
        public TxAntennaInfo RxAntennaInfo
        {
            get { return m_RxAntennaInfo; }
            set { m_RxAntennaInfo = value; }
        }
        public TxAntennaInfo TxAntennaInfo
        {
            get { return m_TxAntennaInfo; }
            set { m_TxAntennaInfo = value; }
        }
        public ChannelInfo ChannelInfo
        { get { return m_ChannelInfo; } }
        public CdmaChannelsInfo CdmaChannelsInfo
        { get { return m_CdmaChannelsInfo; } }
        public WimaxChannelsInfo WiMAX_ChannelsInfo
        { get { return m_WimaxChannelsInfo; } }
        public LTEChannelsInfo LTE_ChannelsInfo
        { get { return m_LTEChannelsInfo; } }
        public MeasAnalysisInfo MeasAnalysisInfo
        { get { return m_MeasAnalysisInfo; } }
        public ReceiverInfo ReceiverInfo
        { get { return m_ReceiverInfo; } }
        public NeighborListInfo PredictedNeighborListInfo
        { get { return m_PredictedNeighborListInfo; } }
        public NeighborListInfo ActualNeighborListInfo
        { get { return m_ActualNeighborListInfo; } }
        public OptimizationData Optimization
        { get { return m_Optimization; } }

        /// <summary> Transmission frequency in MHz.</summary>
        public double Frequency
        {
            get { return m_Frequency; }
            set
            {
                m_Frequency = value;
                // Every scalar setter marks the object Updated, even when the new value equals the
                // old one.
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double SimulcastDelayOffset
        {
            get { return m_SimulcastDelayOffset; }
            set
            {
                m_SimulcastDelayOffset = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public bool OverrideMostLikelyServerColor
        {
            get { return m_OverrideMostLikelyServerColor; }
            set
            {
                m_OverrideMostLikelyServerColor = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public UInt32 PropagationGroup
        {
            get { return m_PropagationGroup; }
            set
            {
                m_PropagationGroup = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public int AdaptiveAntenna
        {
            get { return m_AdaptiveAntenna; }
            set
            {
                m_AdaptiveAntenna = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backed by m_Repeater; the name HasRepeater is the one listed in WriteXML's dataOrder.
        /// </summary>
        public bool HasRepeater
        {
            get { return m_Repeater; }
            set
            {
                m_Repeater = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string MimoTypeAndSize
        {
            get
            {
                // The enum is taken to start at 1, so MIMO_NONE and the other values map to string
                // index value-1.
                return MimoInfo.TypeAndSizeTypeStrings[(int)m_MIMO_TypeAndSize - 1];
            }
            set
            {
                // A string that is not in the list gives IndexOf -1, which is stored as enum value
                // 0.
                m_MIMO_TypeAndSize = (MimoInfo.TypeAndSizeType)(Array.IndexOf(MimoInfo.TypeAndSizeTypeStrings, value) + 1);
                ObjectState = ObjectStateType.Updated;
            }
        }

        public bool UseAmodTable
        {
            get
            {
                return _bUseAMODTable;
            }
            set
            {
                _bUseAMODTable = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string AmodTableName
        {
            get
            {
                return _AMOD_TableName;
            }
            set
            {
                _AMOD_TableName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string RepeaterOwner
        {
            get { return m_RepeaterOwner; }
            set
            {
                m_RepeaterOwner = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double RptGain
        {
            get { return m_RptGain; }
            set
            {
                m_RptGain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public UInt32 RptInterfere
        {
            get { return m_RptInterfere; }
            set
            {
                m_RptInterfere = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public UInt32 RptType
        {
            get { return m_RptType; }
            set
            {
                m_RptType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        #endregion

        #region TxInfo methods

        public bool HasMimo()
        {
            return m_MIMO_TypeAndSize == MimoInfo.TypeAndSizeType.MIMO_NONE ? false : true;
        }

        /// <summary>
        /// Returns the stored enum itself, where MimoTypeAndSize converts it to a display string.
        /// </summary>
        public MimoInfo.TypeAndSizeType GetMimoTypeAndSize()
        {
            return m_MIMO_TypeAndSize;
        }

        public bool ReadXML(XmlNode txNode)
        {
            // The cast chooses the overload that takes a node, so this class's own fields are read
            // from txNode first. The base fields are then read from the first child.
            bool bRet = ((ALLATIABaseObject)this).ReadXML(txNode);

            // && short-circuits, so after the first failure no later sub-object is read and false
            // is returned, although the index lookups below still run.
            bRet = bRet && base.ReadXML(txNode.FirstChild);
            
            // The antennas are read from inside their wrapper elements at positions 1 and 2.
            bRet = bRet && m_TxAntennaInfo.ReadXML(txNode.ChildNodes[1].ChildNodes[0]);
            bRet = bRet && m_RxAntennaInfo.ReadXML(txNode.ChildNodes[2].ChildNodes[0]);
            // Elements 3 to 8 are the sub-objects' own elements, which WriteXML lets each one
            // append directly, so they are passed as they stand rather than through a wrapper.
            bRet = bRet && m_ChannelInfo.ReadXML(txNode.ChildNodes[3]);
            bRet = bRet && m_CdmaChannelsInfo.ReadXML(txNode.ChildNodes[4]);
            bRet = bRet && m_WimaxChannelsInfo.ReadXML(txNode.ChildNodes[5]);
            bRet = bRet && m_LTEChannelsInfo.ReadXML(txNode.ChildNodes[6]);
            bRet = bRet && m_MeasAnalysisInfo.ReadXML(txNode.ChildNodes[7]);
            bRet = bRet && m_ReceiverInfo.ReadXML(txNode.ChildNodes[8]);
            // Worked case: with Optimization at index 9 the predicted list is at 10 and the actual
            // list at 11; without it they are at 9 and 10.
            int optimizationStepDisplacement = 0;
            // Older files may not have an Optimization element. When it is missing, the neighbor
            // lists are one position earlier.
            if (txNode.ChildNodes[9].Name == m_Optimization.GetXmlName())
            {
                bRet = bRet && m_Optimization.ReadXML(txNode.ChildNodes[9]);
                optimizationStepDisplacement = 1;
            }
            bRet = bRet && m_PredictedNeighborListInfo.ReadXML(txNode.ChildNodes[9 + optimizationStepDisplacement].FirstChild);
            bRet = bRet && m_ActualNeighborListInfo.ReadXML(txNode.ChildNodes[10 + optimizationStepDisplacement].FirstChild);
            
            // Older files may not contain the parent node
            if (txNode.ChildNodes.Count >= 13 && txNode.ChildNodes[12].Name == "Parent")
            {
                // Needed to create the object to be able to read inside
                if (_ParentSite == null)
                    _ParentSite = new BaseStationInfo();
                // WriteXML hands the Parent wrapper to _ParentSite.WriteXML, so the site data is
                // read from the wrapper's first child.
                bRet = bRet && _ParentSite.ReadXML(txNode.ChildNodes[12].FirstChild);
            }

            return bRet;
        }

        public bool UpdateXML(XmlNode txNode)
        {
            // Walks the same child positions as ReadXML, passing each element to the sub-object's
            // UpdateXML; the Parent element is not visited here.
            bool bRet = ((ALLATIABaseObject)this).UpdateXML(txNode);

            bRet = bRet && base.UpdateXML(txNode.FirstChild);

            bRet = bRet && m_TxAntennaInfo.UpdateXML(txNode.ChildNodes[1].ChildNodes[0]);
            bRet = bRet && m_RxAntennaInfo.UpdateXML(txNode.ChildNodes[2].ChildNodes[0]);
            bRet = bRet && m_ChannelInfo.UpdateXML(txNode.ChildNodes[3]);
            bRet = bRet && m_CdmaChannelsInfo.UpdateXML(txNode.ChildNodes[4]);
            bRet = bRet && m_WimaxChannelsInfo.UpdateXML(txNode.ChildNodes[5]);
            bRet = bRet && m_LTEChannelsInfo.UpdateXML(txNode.ChildNodes[6]);
            bRet = bRet && m_MeasAnalysisInfo.UpdateXML(txNode.ChildNodes[7]);
            bRet = bRet && m_ReceiverInfo.UpdateXML(txNode.ChildNodes[8]);
            // As in ReadXML, older files may not have an Optimization element. When it is missing,
            // the neighbor lists are one position earlier.
            int optimizationStepDisplacement = 0;
            if (txNode.ChildNodes[9].Name == m_Optimization.GetXmlName())
            {
                bRet = bRet && m_Optimization.UpdateXML(txNode.ChildNodes[9]);
                optimizationStepDisplacement = 1;
            }
            bRet = bRet && m_PredictedNeighborListInfo.UpdateXML(txNode.ChildNodes[9 + optimizationStepDisplacement].FirstChild);
            bRet = bRet && m_ActualNeighborListInfo.UpdateXML(txNode.ChildNodes[10 + optimizationStepDisplacement].FirstChild);
            
            return bRet;
        }

        /// <summary>
        /// Adds a "Tx" element to antennasNode, then fills it through LastChild. The children must
        /// be appended in the order ReadXML reads them.
        /// </summary>
        public bool WriteXML(XmlNode antennasNode)
        {
            // m_XMLName and m_XMLWriteOrder are assigned just before the base call that appends
            // the Tx element; the names in dataOrder are this class's scalar properties, in the
            // order they are to be written.
            m_XMLName = "Tx";
            string[] dataOrder = {"Frequency", "AdaptiveAntenna", "SimulcastDelayOffset", "OverrideMostLikelyServerColor",
								  "PropagationGroup", "MimoTypeAndSize", "UseAmodTable", "AmodTableName",
                                  "HasRepeater", "RepeaterOwner", "RptInterfere", "RptGain", "RptType"};
            m_XMLWriteOrder = dataOrder;
            bool bRet = ((ALLATIABaseObject)this).WriteXML(antennasNode);

            // The base call is expected to append the Tx element last, so LastChild is that new
            // element and becomes the parent for everything written below.
            XmlNode txInfoNode = antennasNode.LastChild;

            // Written first so that it becomes child 0, which ReadXML reads through FirstChild.
            bRet = bRet && base.WriteXML(txInfoNode);

            XmlDocument doc = txInfoNode.OwnerDocument;
            // The antenna writes into a fresh wrapper that is appended afterwards; the wrapper is
            // appended even if the antenna write failed, which keeps positions 1 and 2 in place.
            XmlNode xmlTxAntMain = doc.CreateNode(XmlNodeType.Element, "TransmitterAntenna", null);
            bRet = bRet && m_TxAntennaInfo.WriteXML(xmlTxAntMain);
            txInfoNode.AppendChild(xmlTxAntMain);

            XmlNode xmlRxAntMain = doc.CreateNode(XmlNodeType.Element, "ReceiverAntenna", null);
            bRet = bRet && m_RxAntennaInfo.WriteXML(xmlRxAntMain);
            txInfoNode.AppendChild(xmlRxAntMain);

            // These append their own elements directly, filling positions 3 to 9 in the order
            // ReadXML expects, with Optimization last at 9.
            bRet = bRet && m_ChannelInfo.WriteXML(txInfoNode);
            bRet = bRet && m_CdmaChannelsInfo.WriteXML(txInfoNode);
            bRet = bRet && m_WimaxChannelsInfo.WriteXML(txInfoNode);
            bRet = bRet && m_LTEChannelsInfo.WriteXML(txInfoNode);
            bRet = bRet && m_MeasAnalysisInfo.WriteXML(txInfoNode);
            bRet = bRet && m_ReceiverInfo.WriteXML(txInfoNode);
            bRet = bRet && m_Optimization.WriteXML(txInfoNode);

            // The two neighbor list wrappers land at positions 10 and 11, after Optimization,
            // matching ReadXML's shifted indexes.
            XmlNode xmlTxpredictedNeighborListMain = doc.CreateNode(XmlNodeType.Element, "Predicted_Neighbor_List", null);
            bRet = bRet && m_PredictedNeighborListInfo.WriteXML(xmlTxpredictedNeighborListMain);
            txInfoNode.AppendChild(xmlTxpredictedNeighborListMain);

            XmlNode xmlTxActualNeighborListMain = doc.CreateNode(XmlNodeType.Element, "Actual_Neighbor_List", null);
            bRet = bRet && m_ActualNeighborListInfo.WriteXML(xmlTxActualNeighborListMain);
            txInfoNode.AppendChild(xmlTxActualNeighborListMain);

            // When _ParentSite is null no Parent element is written, and ReadXML's child count
            // check then skips it.
            if (_ParentSite != null)
            {
                XmlNode parentNode = doc.CreateNode(XmlNodeType.Element, "Parent", null);
                bRet = bRet && _ParentSite.WriteXML(parentNode);
                // Parent is appended only when everything so far has succeeded; older readers may
                // skip it.
                if (bRet)
                    txInfoNode.AppendChild(parentNode);
            }

            // True only if every write ran and succeeded; a false result can still leave a partly
            // filled Tx element in the document.
            return bRet;
        }

        #endregion
    }

    #endregion
}
