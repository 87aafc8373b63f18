/*
 * Holds where a DAS transmitter sits inside a building: building, floor and entity IDs plus the
 * floor's base and top heights. Setters mark the object Updated, the copy constructor copies all
 * five values, and WriteXML emits them as an "InfoDAS" element.
 */
using System.Xml;

namespace ALLATIA.Core.Tx
{
    public class InfoDAS : ALLATIABaseObject
    {
        #region Declarations and Declarations 

        private int _BuildingId = -1;
        private int _FloorId = -1;
        private int _EntityId = -1;
        private double _FloorBaseHeight = -9999.0;
        private double _FloorTopHeight = -9999.0;
        #endregion

        #region Properties

        public int BuildingId
        {
            get { return _BuildingId; }
            set
            {
                _BuildingId = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int FloorId
        {
            get { return _FloorId; }
            set
            {
                _FloorId = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int EntityId
        {
            get { return _EntityId; }
            set
            {
                _EntityId = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double FloorBaseHeight
        {
            get { return _FloorBaseHeight; }
            set
            {
                _FloorBaseHeight = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double FloorTopHeight
        {
            get { return _FloorTopHeight; }
            set
            {
                _FloorTopHeight = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        #endregion

        #region Creation and Setting Functions

        public InfoDAS()
        {
        }

        /// <summary>
        /// Copies fields directly, so the copy's ObjectState is not marked Updated; the GUID is
        /// kept only when bKeepGUID is true.
        /// </summary>
        public InfoDAS(InfoDAS newInfo, bool bKeepGUID)
        {
            if (bKeepGUID)
            {
                SetGUID(newInfo.GetGUID());
            }
            _BuildingId = newInfo._BuildingId;
            _FloorId = newInfo._FloorId;
            _EntityId = newInfo._EntityId;
            _FloorBaseHeight = newInfo._FloorBaseHeight;
            _FloorTopHeight = newInfo._FloorTopHeight;
        }

        #endregion

        #region Write & Update Functions

        public override bool WriteXML(XmlNode node)
        {
            // BaseStationInfo reads and updates this child only when the node is named "InfoDAS",
            // so the name here must stay in step with that check.
            m_XMLName = "InfoDAS";
            // Every property is in the write order, so a written element carries the initial
            // values for any field that was never set.
            m_XMLWriteOrder = new string[] {
                "BuildingId", "FloorId", "EntityId", "FloorBaseHeight", "FloorTopHeight"};
            return base.WriteXML(node);
        }
        #endregion
    }
}
