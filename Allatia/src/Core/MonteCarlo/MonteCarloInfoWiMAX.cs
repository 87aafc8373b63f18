/*
 * Holds the settings of a WiMAX Monte Carlo simulation run and saves them through the XML routines
 * of MonteCarloInfoBase. Every property setter stores its value and then marks the object Updated
 * through ObjectState, so any change made through a property flags the object as modified.
 * WriteXML sets the element name and the list of property names to write, then calls the base
 * writer. ReadXML and UpdateXML call the base methods directly.
 */
namespace ALLATIA.Core.MonteCarlo
{
    using System;
    using System.Xml;

    public class MonteCarloInfoWiMAX : MonteCarloInfoBase
    {
        /// <summary>
        /// The members start at 1, not 0. SimulationMode stores them as a plain int, so a number
        /// outside 1 to 3 is accepted without a check.
        /// </summary>
        public enum SimulationType
        {
            DO_NOT_MOD_TRAFFIC_DATA = 1,
            MULT_UES_NUM = 2,
            INCREASE_TRAFFIC_PER_ITERATION = 3,
        }
        private int m_SimulationMode = (int)SimulationType.DO_NOT_MOD_TRAFFIC_DATA;
        private double m_RemotesIncreasePercentage = 1;
        private int m_NumIterations = 1;
        /// <summary>
        /// Set from RFGroups.GetMasterGroupName() each time an instance is constructed, so GroupId
        /// holds that name until it is assigned.
        /// </summary>
        private string m_TX_GroupID = ALLATIA.Core.RFGroups.GetMasterGroupName();

        private double m_MultiplyRemotesNum;
        private bool m_bUseTerminateUGS_Blocked;
        private double m_UGS_BlockedPercentage;
        private bool m_bUseTerminateBE_Held;
        private double m_BE_HeldPercentage;
        private Int32 m_Seed;
        private double m_MaxCapacityReservedForUGS;
        public enum OutputTypes
        {
            /// <summary>
            /// CIN is 0 and AMOD is 1. OutputType exposes these as Int32 values.
            /// </summary>
            CIN = 0, AMOD
        }
        private OutputTypes m_OutputType = OutputTypes.CIN;

        public int SimulationMode
        {
            get { return m_SimulationMode; }
            set
            {
                m_SimulationMode = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double MultiplyRemotesNum
        {
            get { return m_MultiplyRemotesNum; }
            set
            {
                m_MultiplyRemotesNum = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double RemotesIncreasePercentage
        {
            get { return m_RemotesIncreasePercentage; }
            set
            {
                m_RemotesIncreasePercentage = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public bool UseTerminateUGS_Blocked
        {
            get { return m_bUseTerminateUGS_Blocked; }
            set
            {
                m_bUseTerminateUGS_Blocked = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double UGS_BlockedPercentage
        {
            get { return m_UGS_BlockedPercentage; }
            set
            {
                m_UGS_BlockedPercentage = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public bool UseTerminateBE_Held
        {
            get { return m_bUseTerminateBE_Held; }
            set
            {
                m_bUseTerminateBE_Held = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double BE_HeldPercentage
        {
            get { return m_BE_HeldPercentage; }
            set
            {
                m_BE_HeldPercentage = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public int NumIterations
        {
            get { return m_NumIterations; }
            set
            {
                m_NumIterations = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public string GroupId
        {
            get { return m_TX_GroupID; }
            set
            {
                m_TX_GroupID = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public int Seed
        {
            get { return m_Seed; }
            set
            {
                m_Seed = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double MaxCapacityReservedForUGS
        {
            get { return m_MaxCapacityReservedForUGS; }
            set
            {
                m_MaxCapacityReservedForUGS = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The setter casts an Int32 to the enum without checking that the number names a defined
        /// member, so any Int32 is stored.
        /// </summary>
        public Int32 OutputType
        {
            get { return (int)m_OutputType; }
            set
            {
                m_OutputType = (OutputTypes)value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Declared with new, so this hides the base method rather than overriding it. A call made
        /// through a MonteCarloInfoBase reference runs the base version.
        /// </summary>
        public new bool ReadXML(System.Xml.XmlNode node)
        {
            return base.ReadXML(node);
        }

        public new bool UpdateXML(System.Xml.XmlNode node)
        {
            return base.UpdateXML(node);
        }

        /// <summary>
        /// m_XMLName and m_XMLWriteOrder are assigned before the base call, so both are in place
        /// when the base writer runs. A call made through a base-typed reference skips these two
        /// assignments.
        /// </summary>
        public new bool WriteXML(System.Xml.XmlNode node)
        {
            m_XMLName = "MonteCarloInfoWiMAX";
            // Each of the twelve entries is the name of one of this class's public properties, and
            // the list sets their order.
            string[] order = { "SimulationMode", "MultiplyRemotesNum", "RemotesIncreasePercentage", "UseTerminateUGS_Blocked", "UGS_BlockedPercentage", "UseTerminateBE_Held", 
                "BE_HeldPercentage", "NumIterations", "Seed", "GroupId", "MaxCapacityReservedForUGS", "OutputType" };

            m_XMLWriteOrder = order;

            // Save Monte Carlo settings in ALLATIA file.
            return base.WriteXML(node);
        }
    }
}
