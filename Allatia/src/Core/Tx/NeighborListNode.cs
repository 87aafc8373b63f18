using System.Xml;

namespace ALLATIA.Core.Tx
{
    /// <summary>
    /// A neighbor list node has a neighbor reference to the relevant sector.
    /// Within calculation this sector is used by the respective solver as the
    /// neighboring sector to the current sector (sector is deducted from node's
    /// ParentNode property because the node is child of a neighbor list.
    /// </summary>
    public class NeighborListNode : ALLATIABaseObject
    {

        private string m_SectorId;
        /// <summary>
        /// Unlike MeasAnalysisInfo, this setter does not change ObjectState.
        /// </summary>
        public string SectorId
        {
            get
            {
                return m_SectorId;
            }
            set
            {
                m_SectorId = value;
            }
        }

        public NeighborListNode()
        {

        }

        public NeighborListNode(string sectorID)
        {
            m_SectorId = sectorID;
        }

        /// <summary>
        /// Nodes are equal when their sector ids match, regardless of which list they belong to. A
        /// null operand equals only another null.
        /// </summary>
        public static bool operator ==(NeighborListNode lhs, NeighborListNode rhs)
        {
            return object.ReferenceEquals(lhs, rhs) || (!object.ReferenceEquals(lhs, null) && !object.ReferenceEquals(rhs, null) && lhs.m_SectorId == rhs.m_SectorId);
        }
        public static bool operator !=(NeighborListNode lhs, NeighborListNode rhs)
        {
            return !(lhs == rhs);
        }

        #region Workspace management.
        public bool ReadXML(XmlNode txNode)
        {
            return true;
        }

        public bool UpdateXML(XmlNode txNode)
        {
            return true;
        }

        public bool WriteXML(XmlNode txNode)
        {
            return true;
        }
        #endregion

    }
}
