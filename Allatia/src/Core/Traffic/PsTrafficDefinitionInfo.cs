using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ALLATIA.Core.Traffic
{
    /// <summary>
    /// Data storage unit for the Packet Switch Traffic
    /// </summary>
    public abstract class PsTrafficDefinitionInfo : ALLATIABaseObject
    {
        #region Fields

        /// <summary>
        /// The setters below mark ObjectState as Updated. The constructor assigns the fields
        /// directly, so a new object is not marked.
        /// </summary>
        private bool _bInUse = true;

        private string m_ServiceName = "";
        private double m_DownlinkDataRate = 0;
        private double m_UplinkDataRate = 0;
        private double m_ActivityPercent = 100.0;

        #endregion

        #region Properties

        /// <summary>
        /// Parameter that tells whether the service is checked on the User
        /// </summary>
        public bool InUse
        {
            get { return _bInUse; }
            set
            {
                _bInUse = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Property Description
        /// </summary>
        public string ServiceName
        {
            get { return m_ServiceName; }
            set
            {
                m_ServiceName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Property Description
        /// </summary>
        public double DownlinkDataRate
        {
            get { return m_DownlinkDataRate; }
            set
            {
                m_DownlinkDataRate = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Property Description
        /// </summary>
        public double UplinkDataRate
        {
            get { return m_UplinkDataRate; }
            set
            {
                m_UplinkDataRate = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Property Description
        /// </summary>
        public double ActivityPercent
        {
            get { return m_ActivityPercent; }
            set
            {
                m_ActivityPercent = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
	

        #endregion

        #region Constructors

        /// <summary>
        /// Blank Constructor
        /// </summary>
        public PsTrafficDefinitionInfo()
        {

        }

        /// <summary>
        /// Constructor that takes service name, downlink, uplink dataRate and activityPercent as arguments.
        /// </summary>
        public PsTrafficDefinitionInfo(string serviceName, double downlinkDataRate, double uplinkDataRate, double activityPercent, bool bInUse)
        {
            m_ServiceName = serviceName;
            m_DownlinkDataRate = downlinkDataRate;
            m_UplinkDataRate = uplinkDataRate;
            m_ActivityPercent = activityPercent;
            _bInUse = bInUse;
        }
        #endregion

        #region XML

        /// <summary>
        /// See XML guidelines in ALLATIASystem
        /// </summary>
        /// <returns>Success of operation</returns>
        public override bool ReadXML(XmlNode node)
        {
            return base.ReadXML(node);
        }

        /// <summary>
        /// See XML guidelines in ALLATIASystem
        /// </summary>
        /// <returns>Success of operation</returns>
        public override bool UpdateXML(XmlNode node)
        {
            return base.UpdateXML(node);
        }

        /// <summary>
        /// See XML guidelines in ALLATIASystem
        /// </summary>
        /// <returns>Success of operation</returns>
        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "PsTrafficDefinitionsInfo";
            // The base serializer writes properties in this order. "ServiceFlow" exists only on
            // the WiMAX and LTE subclasses.
            m_XMLWriteOrder = new string[] { "InUse", "ServiceName", "DownlinkDataRate", "UplinkDataRate", "ActivityPercent", "ServiceFlow" };

            return base.WriteXML(node);
        }

        #endregion

    }

    public class PsTrafficDefinitionInfoWiMAX : PsTrafficDefinitionInfo
    {
        /// <summary>
        /// The order must match ServiceFlowTypes, which starts at 1, so the string index is enum
        /// value - 1.
        /// </summary>
        public static string[] ServiceFlowTypesStrings = new string[] { "UGS", "rtPS", "ntPS", "BE", "ErtPS" };

        public enum ServiceFlowTypes { UGS = 1, RTPS, NTPS, BE, ERTPS };
        private ServiceFlowTypes m_ServiceFlow = ServiceFlowTypes.UGS;

        public string ServiceFlow
        {
            get { return ServiceFlowTypesStrings[(int)m_ServiceFlow - 1]; }
            set
            {
                // IndexOf returns -1 for unknown text, which gives 0. The check below then falls
                // back to UGS. Matching is case-sensitive.
                m_ServiceFlow = (ServiceFlowTypes)(Array.IndexOf(ServiceFlowTypesStrings, value) + 1);

                if (m_ServiceFlow <= 0)
                {
                    m_ServiceFlow = ServiceFlowTypes.UGS;
                }
                ObjectState = ObjectStateType.Updated;
            }
        }

        public PsTrafficDefinitionInfoWiMAX() : base() { }

        public PsTrafficDefinitionInfoWiMAX(string serviceName, double downlinkDataRate, double uplinkDataRate, double activityPercent, string serviceFlow, bool bInUse)
            : base(serviceName, downlinkDataRate, uplinkDataRate, activityPercent, bInUse)
        {
            ServiceFlow = serviceFlow;
        }
    }

    public class PsTrafficDefinitionInfoLTE : PsTrafficDefinitionInfo
    {
        /// <summary>
        /// The order must match ServiceFlowTypes, which starts at 1.
        /// </summary>
        public static string[] ServiceFlowTypesStrings = new string[] { "UM", "AM", "TM" };

        public enum ServiceFlowTypes { UM = 1, AM, TM };
        private ServiceFlowTypes m_ServiceFlow = ServiceFlowTypes.UM;

        public string ServiceFlow
        {
            get { return ServiceFlowTypesStrings[(int)m_ServiceFlow - 1]; }
            set
            {
                // Unknown text gives 0 and falls back to UM.
                m_ServiceFlow = (ServiceFlowTypes)(Array.IndexOf(ServiceFlowTypesStrings, value) + 1);

                if (m_ServiceFlow <= 0)
                {
                    m_ServiceFlow = ServiceFlowTypes.UM;
                }
                ObjectState = ObjectStateType.Updated;
            } 
        }

        public PsTrafficDefinitionInfoLTE() : base() { }

        public PsTrafficDefinitionInfoLTE(string serviceName, double downlinkDataRate, double uplinkDataRate, double activityPercent, string serviceFlow, bool bInUse)
            : base(serviceName, downlinkDataRate, uplinkDataRate, activityPercent, bInUse)
        {
            ServiceFlow = serviceFlow;
        }
    }

    /// <summary>
    /// A list of the PSTrafficInfo. Traffic for LTE, WIMAX, etc
    /// </summary>
    public class PsTrafficDefinitionsInfo : List<PsTrafficDefinitionInfo>
    {
        /// <summary>
        /// Blank Constructor
        /// </summary>
        public PsTrafficDefinitionsInfo()
            : base()
        {
        }

        /// <summary>
        /// Adds a PsTrafficDefinitionInfo to the PsTrafficDefinitionsInfo list
        /// </summary>
        /// <param name="info">PsTrafficDefinitionInfo to add</param>
        public void AddInfo(PsTrafficDefinitionInfo info)
        {
            this.Add(info);
        }

        /// <summary>
        /// Returns an index from the index returned from the TrafficFunction
        /// </summary>
        /// <param name="index">Index from TrafficFunction combobox</param>
        public PsTrafficDefinitionInfo GetInfo(int index)
        {
            if (index < 0 || index >= this.Count)
                return null;
            else
                return this[index];
        }

        /// <summary>
        /// Returns an PsTrafficDefinitionInfo from a given string of service name
        /// </summary>
        /// <param name="serviceName">A string of service name</param>
        public PsTrafficDefinitionInfo GetInfo(string serviceName)
        {
            foreach (PsTrafficDefinitionInfo info in this)
            {
                if (info.ServiceName == serviceName)
                {
                    return info;
                }

            }
            return null;
        }

        #region Xml

        /// <summary>
        /// Reads nothing and always reports success.
        /// </summary>
        public virtual bool ReadXML(XmlNode xmlNode)
        {
            return true;
        }
        /// <summary>
        /// See XML guidelines in ALLATIASystem
        /// </summary>
        /// <returns>Success of operation</returns>
        public virtual bool WriteXML(XmlNode xmlNode)
        {
            return true;
        }
        #endregion
    }
}
