/*
 * Holds the settings for one UplinkIX entry: a temperature mode, an RF group name, which kind of
 * value applies, and two numbers, Absolute and NoiseLevel. Every property setter marks the object
 * Updated through ObjectState, but the constructor assigns the fields directly and does not.
 * WriteXML names the element UplinkIX and fixes the property order before handing the work to the
 * base class writer.
 */
using System;
using System.Xml;

using ALLATIA.Geo;

namespace ALLATIA.Core.Studies
{
    public class UplinkIX : ALLATIABaseObject
    {
        public enum TemperatureType
        {
            STANDARD = 0,
            LOW_KELVIN,
        };

        public enum UplinkIxTypes
        {
            ABSOLUTE = 0,
            NOISE_LEVEL,
            STOCH_50,
            STOCH_90
        };

        private TemperatureType m_TemperatureType = TemperatureType.STANDARD;
        private string m_GroupName = RFGroups.GetMasterGroupName();
        private UplinkIxTypes m_UplinkIxType = UplinkIxTypes.ABSOLUTE;
        private double m_Absolute = -160.0;
        private double m_NoiseLevel = 0.0;

        public TemperatureType Temperature
        {
            get { return m_TemperatureType; }
            set
            {
                m_TemperatureType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public System.String GroupName
        {
            get { return m_GroupName; }
            set
            {
                m_GroupName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public UplinkIxTypes UplinkIxType
        {
            get { return m_UplinkIxType; }
            set
            {
                m_UplinkIxType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double Absolute
        {
            get { return m_Absolute; }
            set
            {
                m_Absolute = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double NoiseLevel
        {
            get { return m_NoiseLevel; }
            set
            {
                m_NoiseLevel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Copies all five arguments straight into the fields, so unlike the setters it leaves
        /// ObjectState unchanged. groupName is stored as given, even if it is null.
        /// </summary>
        public UplinkIX(TemperatureType temperatureType, string groupName, UplinkIxTypes uplinkIxType, double absolute, double noiseLevel)
        {
            m_TemperatureType = temperatureType;
            m_GroupName = groupName;
            m_UplinkIxType = uplinkIxType;
            m_Absolute = absolute;
            m_NoiseLevel = noiseLevel;
        }

        /// <summary>
        /// Sets the element name and the order in which the five properties go to the base writer,
        /// and returns whatever base.WriteXML reports.
        /// </summary>
        public override bool WriteXML(XmlNode txNode)
        {
            this.m_XMLName = "UplinkIX";

            // The entries are the public property names written as strings, so renaming a property
            // means changing this list as well.
            string[] orderArray = new string[] {  "Temperature",  "GroupName",
			  "UplinkIxType",  "Absolute",  "NoiseLevel" };

            this.m_XMLWriteOrder = orderArray;

            return base.WriteXML(txNode);
        }
    }
}
