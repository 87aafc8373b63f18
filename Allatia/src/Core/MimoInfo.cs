/*
 * Holds one MIMO configuration: a type-and-size choice plus downlink and uplink coverage gain,
 * interference correction and data-throughput multiplier values. Values enter through the
 * constructors or SetValues, which store them without touching the object state, or through the
 * properties, whose setters mark the object Updated. GetMimoType and GetMimoSize split a choice
 * into its technique and antenna-size labels. The XML methods pass reading and writing to the base
 * class, supplying the element name and the property write order.
 */
namespace ALLATIA.Core
{
    using System.Xml;

    public class MimoInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Numbering starts at 1 for MIMO_NONE and runs consecutively, so a member's value minus
        /// one indexes its entry in TypeAndSizeTypeStrings; for example MIMO_B_SPATIAL_TWO_X_TWO is
        /// 4 and maps to the fourth string, the 2x2 spatial multiplexing label.
        /// </summary>
        public enum TypeAndSizeType
        {
            MIMO_NONE = 1,
            MIMO_A_STC_TWO_X_ONE_MISO,
            MIMO_A_STC_TWO_X_TWO,
            MIMO_B_SPATIAL_TWO_X_TWO,
            MIMO_A_STC_FOUR_X_TWO,
            MIMO_B_SPATIAL_FOUR_X_TWO,
            SDMA_ADAPTIVE_FDD_FOUR_X_TWO,
            SDMA_ADAPTIVE_TDD_FOUR_X_TWO,
            MIMO_A_STC_FOUR_X_FOUR,
            MIMO_B_SPATIAL_FOUR_X_FOUR,
            MIMO_B_SPATIAL_EIGHT_X_EIGHT,
            SDMA_ADAPTIVE_FDD_EIGHT_X_ONE,
            SDMA_ADAPTIVE_TDD_EIGHT_X_ONE,
            SDMA_ADAPTIVE_FDD_EIGHT_X_TWO,
            SDMA_ADAPTIVE_TDD_EIGHT_X_TWO,
            SDMA_ADAPTIVE_FDD_CUSTOM,
            SDMA_ADAPTIVE_TDD_CUSTOM
        }

        /// <summary>
        /// The 17 labels follow the enum's declaration order, so adding, removing or reordering a
        /// member needs the same change here or the value-minus-one lookup lands on the wrong
        /// label.
        /// </summary>
        public static string[] TypeAndSizeTypeStrings =
        {
            "None",
            "MIMO-A (Space-Time Coding) - 2x1 (MISO)",
            "MIMO-A (Space-Time Coding) - 2x2",
            "MIMO-B (Spatial Multiplexing) - 2x2",
            "MIMO-A (Space-Time Coding) - 4x2",
            "MIMO-B (Spatial Multiplexing) - 4x2",
            "SDMA/Adaptive (FDD) - 4x2",
            "SDMA/Adaptive (TDD) - 4x2",
            "MIMO-A (Space-Time Coding) - 4x4",
            "MIMO-B (Spatial Multiplexing) - 4x4",
            "MIMO-B (Spatial Multiplexing) - 8x8",
            "SDMA/Adaptive (FDD) - 8x1",
            "SDMA/Adaptive (TDD) - 8x1",
            "SDMA/Adaptive (FDD) - 8x2",
            "SDMA/Adaptive (TDD) - 8x2",
            "SDMA/Adaptive (FDD) - Custom",
            "SDMA/Adaptive (TDD) - Custom"
        };

        /// <summary>
        /// A new object defaults to the 2x1 MISO choice rather than MIMO_NONE, and its six values
        /// start at 0.
        /// </summary>
        private MimoInfo.TypeAndSizeType _TypeAndSize = MimoInfo.TypeAndSizeType.MIMO_A_STC_TWO_X_ONE_MISO;
        private double m_dlSDMA_InterferenceCorrection;
        private double m_dlSTC_CoverageGain;
        private double m_dlSM_DataThroughputMultiplier;
        private double m_ulSDMA_InterferenceCorrection;
        private double m_ulSTC_CoverageGain;
        private double m_ulSM_DataThroughputMultiplier;

        public MimoInfo()
        {
        }

        /// <summary>
        /// Parameters run coverage gain, interference correction, throughput multiplier for
        /// downlink and then the same three for uplink, which differs from the field declaration
        /// order; SetValues takes the same order.
        /// </summary>
        public MimoInfo(MimoInfo.TypeAndSizeType typeAndSize, double stcCoverageGainDL, double sdmaInterfDL, double smDTM_DL,
                        double stcCoverageGainUL, double sdmaInterfUL, double smDTM_UL)
        {
            _TypeAndSize = typeAndSize;
            m_dlSTC_CoverageGain = stcCoverageGainDL;
            m_dlSDMA_InterferenceCorrection = sdmaInterfDL;
            m_dlSM_DataThroughputMultiplier = smDTM_DL;
            m_ulSTC_CoverageGain = stcCoverageGainUL;
            m_ulSDMA_InterferenceCorrection = sdmaInterfUL;
            m_ulSM_DataThroughputMultiplier = smDTM_UL;
        }

        /// <summary>
        /// Copies the choice and all six values field by field; only these seven fields are copied
        /// here.
        /// </summary>
        public MimoInfo(MimoInfo rhs)
        {
            _TypeAndSize = rhs._TypeAndSize;
            m_dlSDMA_InterferenceCorrection = rhs.m_dlSDMA_InterferenceCorrection;
            m_dlSTC_CoverageGain = rhs.m_dlSTC_CoverageGain;
            m_dlSM_DataThroughputMultiplier = rhs.m_dlSM_DataThroughputMultiplier;
            m_ulSDMA_InterferenceCorrection = rhs.m_ulSDMA_InterferenceCorrection;
            m_ulSTC_CoverageGain = rhs.m_ulSTC_CoverageGain;
            m_ulSM_DataThroughputMultiplier = rhs.m_ulSM_DataThroughputMultiplier;
        }

        /// <summary>
        /// Returns the technique part of the label without the antenna size. MIMO_NONE gives an
        /// empty string, while a value outside the enum, such as an integer cast to the enum type,
        /// gives "None"; GetMimoSize returns these two results the other way round.
        /// </summary>
        public string GetMimoType()
        {
            switch (_TypeAndSize)
            {
                case TypeAndSizeType.MIMO_NONE:
                    return "";

                case TypeAndSizeType.MIMO_A_STC_TWO_X_ONE_MISO:
                    return "MIMO-A (Space-Time Coding)";

                case TypeAndSizeType.MIMO_A_STC_TWO_X_TWO:
                    return "MIMO-A (Space-Time Coding)";

                case TypeAndSizeType.MIMO_B_SPATIAL_TWO_X_TWO:
                    return "MIMO-B (Spatial Multiplexing)";

                case TypeAndSizeType.MIMO_A_STC_FOUR_X_TWO:
                    return "MIMO-A (Space-Time Coding)";

                case TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_TWO:
                    return "MIMO-B (Spatial Multiplexing)";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_FOUR_X_TWO:
                    return "SDMA/Adaptive (FDD)";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_FOUR_X_TWO:
                    return "SDMA/Adaptive (TDD)";

                case TypeAndSizeType.MIMO_A_STC_FOUR_X_FOUR:
                    return "MIMO-A (Space-Time Coding)";

                case TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_FOUR:
                    return "MIMO-B (Spatial Multiplexing)";

                case TypeAndSizeType.MIMO_B_SPATIAL_EIGHT_X_EIGHT:
                    return "MIMO-B (Spatial Multiplexing)";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_ONE:
                    return "SDMA/Adaptive (FDD)";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_ONE:
                    return "SDMA/Adaptive (TDD)";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_TWO:
                    return "SDMA/Adaptive (FDD)";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_TWO:
                    return "SDMA/Adaptive (TDD)";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_CUSTOM:
                    return "SDMA/Adaptive (FDD)";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_CUSTOM:
                    return "SDMA/Adaptive (TDD)";

                default:
                    return "None";
            }
        }

        /// <summary>
        /// Returns the antenna-size part, such as "8x2" for SDMA_ADAPTIVE_TDD_EIGHT_X_TWO or
        /// "Custom" for either custom SDMA choice. Joined to GetMimoType's result with " - ", it
        /// rebuilds the matching TypeAndSizeTypeStrings entry for every member except MIMO_NONE.
        /// </summary>
        public string GetMimoSize()
        {
            switch (_TypeAndSize)
            {
                case TypeAndSizeType.MIMO_NONE:
                    return "None";

                case TypeAndSizeType.MIMO_A_STC_TWO_X_ONE_MISO:
                    return "2x1 (MISO)";

                case TypeAndSizeType.MIMO_A_STC_TWO_X_TWO:
                    return "2x2";

                case TypeAndSizeType.MIMO_B_SPATIAL_TWO_X_TWO:
                    return "2x2";

                case TypeAndSizeType.MIMO_A_STC_FOUR_X_TWO:
                    return "4x2";

                case TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_TWO:
                    return "4x2";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_FOUR_X_TWO:
                    return "4x2";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_FOUR_X_TWO:
                    return "4x2";

                case TypeAndSizeType.MIMO_A_STC_FOUR_X_FOUR:
                    return "4x4";

                case TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_FOUR:
                    return "4x4";

                case TypeAndSizeType.MIMO_B_SPATIAL_EIGHT_X_EIGHT:
                    return "8x8";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_ONE:
                    return "8x1";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_ONE:
                    return "8x1";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_TWO:
                    return "8x2";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_TWO:
                    return "8x2";

                case TypeAndSizeType.SDMA_ADAPTIVE_FDD_CUSTOM:
                    return "Custom";

                case TypeAndSizeType.SDMA_ADAPTIVE_TDD_CUSTOM:
                    return "Custom";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Sets all seven values at once without changing ObjectState, so a bulk reset such as
        /// MimoInfoList.SetDefaults does not by itself flag the object as updated.
        /// </summary>
        public void SetValues(MimoInfo.TypeAndSizeType typeAndSize, double stcCoverageGainDL, double sdmaInterfDL, double smDTM_DL,
                              double stcCoverageGainUL, double sdmaInterfUL, double smDTM_UL)
        {
            _TypeAndSize = typeAndSize;
            m_dlSTC_CoverageGain = stcCoverageGainDL;
            m_dlSDMA_InterferenceCorrection = sdmaInterfDL;
            m_dlSM_DataThroughputMultiplier = smDTM_DL;
            m_ulSTC_CoverageGain = stcCoverageGainUL;
            m_ulSDMA_InterferenceCorrection = sdmaInterfUL;
            m_ulSM_DataThroughputMultiplier = smDTM_UL;
        }

        public MimoInfo.TypeAndSizeType TypeAndSize
        {
            get
            {
                return _TypeAndSize;
            }
            set
            {
                _TypeAndSize = value;
                // Each property setter marks the object Updated on every assignment, even when the
                // new value equals the old one.
                base.ObjectState = ObjectStateType.Updated;
            }
        }

        public double DownlinkSdmaInterferenceCorrection
        {
            get
            {
                return m_dlSDMA_InterferenceCorrection;
            }
            set
            {
                m_dlSDMA_InterferenceCorrection = value;
                base.ObjectState = ObjectStateType.Updated;
            }
        }

        public double DownlinkStcCoverageGain
        {
            get
            {
                return m_dlSTC_CoverageGain;
            }
            set
            {
                m_dlSTC_CoverageGain = value;
                base.ObjectState = ObjectStateType.Updated;
            }
        }

        public double DownlinkSmDataThroughputMultiplier
        {
            get
            {
                return m_dlSM_DataThroughputMultiplier;
            }
            set
            {
                m_dlSM_DataThroughputMultiplier = value;
                base.ObjectState = ObjectStateType.Updated;
            }
        }

        public double UplinkSdmaInterferenceCorrection
        {
            get
            {
                return m_ulSDMA_InterferenceCorrection;
            }
            set
            {
                m_ulSDMA_InterferenceCorrection = value;
                base.ObjectState = ObjectStateType.Updated;
            }
        }

        public double UplinkStcCoverageGain
        {
            get
            {
                return m_ulSTC_CoverageGain;
            }
            set
            {
                m_ulSTC_CoverageGain = value;
                base.ObjectState = ObjectStateType.Updated;
            }
        }

        public double UplinkSmDataThroughputMultiplier
        {
            get
            {
                return m_ulSM_DataThroughputMultiplier;
            }
            set
            {
                m_ulSM_DataThroughputMultiplier = value;
                base.ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Rejects a null node or one not named "MimoInfo" before the base class reads the values.
        /// This is the same name WriteXML assigns, so the two must change together or written data
        /// stops reading back.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            if ((node == null) || (node.Name != "MimoInfo"))
                return false;

            return base.ReadXML(node);
        }

        public override bool UpdateXML(XmlNode node)
        {
            return base.UpdateXML(node);
        }

        /// <summary>
        /// The write order holds the public property names of this class, listed in the order the
        /// base class is asked to write them; the choice comes first, then the downlink and uplink
        /// values.
        /// </summary>
        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "MimoInfo";
            string[] writeOrder = new string[] {"TypeAndSize", "DownlinkSdmaInterferenceCorrection", 
                                             "DownlinkStcCoverageGain", "DownlinkSmDataThroughputMultiplier", 
                                             "UplinkSdmaInterferenceCorrection", "UplinkStcCoverageGain",
                                             "UplinkSmDataThroughputMultiplier" };

            m_XMLWriteOrder = writeOrder;
            return base.WriteXML(node);
        }
    }
}
