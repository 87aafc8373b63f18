/*
 * Holds the LTE Monte Carlo simulation settings, namely iteration count, seed, traffic scaling and
 * termination thresholds, together with a nested UE_Categories object. Every property setter marks
 * the object Updated. The XML methods let the base class handle the listed properties. They then
 * read, update or write the categories through the node's first child, but only when the base step
 * succeeded.
 */
using System.Xml;

namespace ALLATIA.Core.MonteCarlo
{
    using ALLATIA.Core.SystemInfo.LTE;

    public class MonteCarloInfoLTE : MonteCarloInfoBase
    {
        /// <summary>
        /// SimulationMode stores this as a plain int, so these explicit values are what the field
        /// actually holds; the default is 1.
        /// </summary>
        public enum SimulationType
        {
            DO_NOT_MOD_TRAFFIC_DATA = 1,
            MULT_UES_NUM = 2,
            INCREASE_TRAFFIC_PER_ITERATION = 3
        }

        private int m_SimulationMode = (int)SimulationType.DO_NOT_MOD_TRAFFIC_DATA;
        private double m_MultiplyUEsNum = 0;
        private double m_UEsIncreasePercentage = 1.0;
        private bool m_bUseTerminateUM_Blocked = false;
        private double m_UM_BlockedPercentage = 0;
        private bool m_bUseTerminateAM_Held = false;
        private double m_AM_HeldPercentage = 0;
        private int m_NumIterations = 1;
        /// <summary>
        /// Evaluated as each object is constructed, so the default group is whatever name RFGroups
        /// reports at that moment.
        /// </summary>
        private string m_TX_GroupID = RFGroups.GetMasterGroupName();
        private int m_Seed = 0;

        private double m_MaxCapacityReservedForUM = 0;

        private bool m_bUseLTE_UE_Categories = false;
        private UE_Categories m_UECategories = new UE_Categories();


        public int SimulationMode
        {
            get { return m_SimulationMode; }
            set { m_SimulationMode = value; ObjectState = ObjectStateType.Updated; }
        }

        public double MultiplyUEsNum
        {
            get { return m_MultiplyUEsNum; }
            set { m_MultiplyUEsNum = value; ObjectState = ObjectStateType.Updated; }
        }

        public double UEsIncreasePercentage
        {
            get { return m_UEsIncreasePercentage; }
            set { m_UEsIncreasePercentage = value; ObjectState = ObjectStateType.Updated; }
        }

        public bool UseTerminateUM_Blocked
        {
            get { return m_bUseTerminateUM_Blocked; }
            set { m_bUseTerminateUM_Blocked = value; ObjectState = ObjectStateType.Updated; }
        }

        public double UM_BlockedPercentage
        {
            get { return m_UM_BlockedPercentage; }
            set { m_UM_BlockedPercentage = value; ObjectState = ObjectStateType.Updated; }
        }

        public bool UseTerminateAM_Held
        {
            get { return m_bUseTerminateAM_Held; }
            set { m_bUseTerminateAM_Held = value; ObjectState = ObjectStateType.Updated; }
        }

        public double AM_HeldPercentage
        {
            get { return m_AM_HeldPercentage; }
            set { m_AM_HeldPercentage = value; ObjectState = ObjectStateType.Updated; }
        }

        public int NumIterations
        {
            get { return m_NumIterations; }
            set { m_NumIterations = value; ObjectState = ObjectStateType.Updated; }
        }

        public string GroupId
        {
            get { return m_TX_GroupID; }
            set { m_TX_GroupID = value; ObjectState = ObjectStateType.Updated; }
        }

        public int Seed
        {
            get { return m_Seed; }
            set { m_Seed = value; ObjectState = ObjectStateType.Updated; }
        }

        public double MaxCapacityReservedForUM
        {
            get { return m_MaxCapacityReservedForUM; }
            set { m_MaxCapacityReservedForUM = value; ObjectState = ObjectStateType.Updated; }
        }

        public bool UseLTE_UE_Categories
        {
            get { return m_bUseLTE_UE_Categories; }
            set { m_bUseLTE_UE_Categories = value; ObjectState = ObjectStateType.Updated; }
        }

        public UE_Categories UE_Categories
        {
            get { return m_UECategories; }
            set { m_UECategories = value; ObjectState = ObjectStateType.Updated; }
        }

        //***********************************************************************************************

        public new bool ReadXML(XmlNode node)
        {
            // These methods hide rather than override the base methods, so a call through a
            // MonteCarloInfoBase reference runs only the base version and skips the UE categories.
            // Here the categories are read from the node's first child only after the base read
            // succeeds.
            bool rc = base.ReadXML(node);
            rc = rc ? m_UECategories.ReadXML(node.ChildNodes[0]) : rc;

            return rc;
        }

        public new bool UpdateXML(XmlNode node)
        {
            bool rc = base.UpdateXML(node);
            // Follows the same order as ReadXML: the categories are updated from the first child
            // only after the base update succeeds.
            rc = rc ? m_UECategories.UpdateXML(node.ChildNodes[0]) : rc;

            return rc;
        }

        public new bool WriteXML(XmlNode node)
        {
            m_XMLName = "MonteCarloInfoLTE";
            // The write order names every property except UE_Categories, which is written
            // afterwards into the node's first child. If the base write fails, rc stays false and
            // the categories are not written.
            string[] writeOrder = new string[] {"SimulationMode", "MultiplyUEsNum", "UEsIncreasePercentage",
                "UseTerminateUM_Blocked", "UM_BlockedPercentage", "UseTerminateAM_Held", "AM_HeldPercentage",
                "NumIterations", "Seed", "GroupId", "MaxCapacityReservedForUM", "UseLTE_UE_Categories"};

            m_XMLWriteOrder = writeOrder;
            bool rc = base.WriteXML(node);
            rc = rc ? m_UECategories.WriteXML(node.ChildNodes[0]) : rc;

            return rc;
        }
    }
}
