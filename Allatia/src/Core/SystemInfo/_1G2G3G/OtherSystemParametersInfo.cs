/*
 * Holds the handoff, adjacent-channel attenuation and measured-interference file settings for a
 * system, and saves and loads them as XML. Each property setter stores its value and marks the
 * object Updated. WriteXML sets the element name and value order before handing off to the base
 * write. ReadXML checks the element name before handing off to the base read.
 */
using System.Xml;

namespace ALLATIA.Core.SystemInfo._1G2G3G
{
    /// <summary>
    /// Handoff, adjacent-channel and measured-interference settings for a non-CDMA system.
    /// </summary>
    public class OtherSystemParametersInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Defaults to ABSOLUTE_LEVEL (1), which maps to HandoffTypeEnumStrings[0], "absolute
        /// level"; POWER_RATIO (2) maps to index 1, "power ratio".
        /// </summary>
        private HandoffTypeEnum handoffType = HandoffTypeEnum.ABSOLUTE_LEVEL;
        public HandoffTypeEnum HandoffType
        {
            get
            {
                return handoffType;
            }
            set
            {
                handoffType = value;
                // The state is set on every assignment without comparing values, so writing back
                // the same value still flags the object Updated.
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// This field, like minimumUseableLevel, powerRatio and adjChannelAttenuation, has no
        /// initializer and so starts at 0.0 until it is set or read.
        /// </summary>
        private double handoffThreshold;

        public double HandoffThreshold
        {
            get
            {
                return handoffThreshold;
            }
            set
            {
                handoffThreshold = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double minimumUseableLevel;

        public double MinimumUseableLevel
        {
            get
            {
                return minimumUseableLevel;
            }
            set
            {
                minimumUseableLevel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double powerRatio;

        public double PowerRatio
        {
            get
            {
                return powerRatio;
            }
            set
            {
                powerRatio = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Display strings are indexed from zero while the enum starts at 1, so use (int)value - 1
        /// to map an enum value to its string.
        /// </summary>
        public static string[] HandoffTypeEnumStrings =
        {
            @"absolute level", @"power ratio"
        };

        /// <summary>
        /// Because numbering starts at 1, the enum's default value 0 is not a named member.
        /// </summary>
        public enum HandoffTypeEnum
        {
            ABSOLUTE_LEVEL = 1,
            POWER_RATIO = 2
        }

        private double adjChannelAttenuation;
        public double AdjChannelAttenuation
        {
            get
            {
                return adjChannelAttenuation;
            }
            set
            {
                adjChannelAttenuation = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Starts as null until a filename is assigned or read.
        /// </summary>
        private string measuredIntrfFilename;
        public string MeasuredIntrfFilename
        {
            get
            {
                return measuredIntrfFilename;
            }

            set
            {
                measuredIntrfFilename = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public override bool ReadXML(XmlNode node)
        {
            // Unlike the CDMA reader, this expects the OtherSystemParameters element itself, not
            // its parent.
            if (node == null || node.Name != "OtherSystemParameters")
                return false;
            
            // The base read runs only after the name check passes.
            return base.ReadXML(node);
        }

        public override bool WriteXML(XmlNode node)
        {
            // ReadXML accepts only this same element name, so the two strings must stay equal for
            // saved data to load.
            this.m_XMLName = "OtherSystemParameters";

            // Fixes the order of the saved values; each name must match a public property for it
            // to be written.
            string[] orderArray = new string[]
            {
                "HandoffType",
                "HandoffThreshold",
                "MinimumUseableLevel",
                "PowerRatio",
                "AdjChannelAttenuation",
                "MeasuredIntrfFilename"
            };
            
            this.m_XMLWriteOrder = orderArray;
            
            // Returns the base write's result unchanged.
            return base.WriteXML(node);
        }
    }
}
