/*
 * Keeps a fixed table of sixteen MimoInfo entries, one slot for each MIMO choice other than
 * MIMO_NONE, with each choice tied to a fixed index. The constructor fills the table with defaults
 * through SetDefaults. ReadXML resets to those defaults and then replaces each slot whose choice
 * appears in the XML. WriteXML writes a container element with a count attribute, followed by
 * every entry in slot order.
 */
namespace ALLATIA.Core
{
    using System;
    using System.Xml;
    using System.Collections.Generic;

    using ALLATIA.Core;

    public class MimoInfoList : ALLATIABaseObject
    {
        private List<MimoInfo> m_MimoInfoList = new List<MimoInfo>();

        public enum MimoInfoType
        {
            LOW,
            MED,
            HIGH
        }

        public MimoInfoList()
        {
            SetDefaults();
        }

        /// <summary>
        /// Returns the internal list itself, so changes made through it change this object. Add and
        /// Clear work on the same list and can break the sixteen-slot layout that SetDefaults and
        /// ReadXML index into.
        /// </summary>
        public List<MimoInfo> GetInfoList()
        {
            return m_MimoInfoList;
        }

        public void Add(MimoInfo mimoInfo)
        {
            m_MimoInfoList.Add(mimoInfo);
        }

        public void Clear()
        {
            m_MimoInfoList.Clear();
        }

        public int Count
        {
            get { return m_MimoInfoList.Count; }
        }

        public MimoInfo GetAt(int index)
        {
            return m_MimoInfoList[index];
        }

        /// <summary>
        /// With exactly sixteen entries the existing objects are overwritten in place, so
        /// references handed out earlier also see the reset; any other count rebuilds the table
        /// from new objects. The arguments run downlink gain, interference correction and
        /// multiplier, then uplink: slot 5, FDD 4x2, gets 8, 10, 1.5 downlink and 9, 15, 2 uplink.
        /// </summary>
        public void SetDefaults()
        {
            try
            {
                if (m_MimoInfoList.Count != 16)
                {
                    m_MimoInfoList.Clear();
                    for (int i = 0; i < 16; i++)
                        m_MimoInfoList.Add(new MimoInfo());
                }

                m_MimoInfoList[0].SetValues(MimoInfo.TypeAndSizeType.MIMO_A_STC_TWO_X_ONE_MISO, 3, 0, 1, 3, 0, 1);
                m_MimoInfoList[1].SetValues(MimoInfo.TypeAndSizeType.MIMO_A_STC_TWO_X_TWO, 6, 0, 1, 6, 0, 1);
                m_MimoInfoList[2].SetValues(MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_TWO_X_TWO, 3, 0, 1.9, 3, 0, 1);
                m_MimoInfoList[3].SetValues(MimoInfo.TypeAndSizeType.MIMO_A_STC_FOUR_X_TWO, 9, 0, 1, 3, 0, 1);
                m_MimoInfoList[4].SetValues(MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_TWO, 6, 0, 1.9, 3, 0, 1);
                m_MimoInfoList[5].SetValues(MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_FOUR_X_TWO, 8, 10, 1.5, 9, 15, 2);
                m_MimoInfoList[6].SetValues(MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_FOUR_X_TWO, 9, 15, 3, 9, 15, 3);
                m_MimoInfoList[7].SetValues(MimoInfo.TypeAndSizeType.MIMO_A_STC_FOUR_X_FOUR, 12, 0, 1, 6, 0, 1);
                m_MimoInfoList[8].SetValues(MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_FOUR, 6, 0, 3.8, 6, 0, 1);
                m_MimoInfoList[9].SetValues(MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_EIGHT_X_EIGHT, 9, 0, 8, 9, 0, 8);
                m_MimoInfoList[10].SetValues(MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_ONE, 8, 15, 1.5, 9, 20, 2);
                m_MimoInfoList[11].SetValues(MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_ONE, 9, 20, 3, 9, 20, 3);
                m_MimoInfoList[12].SetValues(MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_TWO, 11, 15, 2, 12, 20, 2.5);
                m_MimoInfoList[13].SetValues(MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_TWO, 12, 20, 4, 12, 20, 4);
                // The two custom slots only get their choice, set through the property setter,
                // which marks them Updated. Their six values keep whatever they held, which is 0
                // for freshly created entries.
                m_MimoInfoList[14].TypeAndSize = MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_CUSTOM;
                m_MimoInfoList[15].TypeAndSize = MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_CUSTOM;
            }
            catch (System.Exception)
            {
            }
        }

        //***********************************************************************************************

        public override bool ReadXML(XmlNode node)
        {
            // Accepts either element name; WriteXML produces "MimoInfos".
            if ((node == null) || ((node.Name != "MimoInfos") && (node.Name != "MimoInfoList")))
                return false;

            bool rc = true;
            // Resetting first means that any choice absent from the XML keeps its default slot
            // values.
            SetDefaults();
            int count = node.ChildNodes.Count;
            for (int i = 0; i < count; i++)
            {
                MimoInfo mimo = new MimoInfo();
                // Once one child fails to read, rc stays false and the remaining children are
                // neither read nor placed; a child not named "MimoInfo" counts as a failure.
                rc = rc ? mimo.ReadXML(node.ChildNodes[i]) : rc;
                if (rc)
                {
                    // A read entry replaces the slot for its choice, so when two children carry
                    // the same choice the later one wins; MIMO_NONE and unknown values are not
                    // placed.
                    switch (mimo.TypeAndSize)
                    {
                        case MimoInfo.TypeAndSizeType.MIMO_A_STC_TWO_X_ONE_MISO:
                            m_MimoInfoList[0] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.MIMO_A_STC_TWO_X_TWO:
                            m_MimoInfoList[1] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_TWO_X_TWO:
                            m_MimoInfoList[2] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.MIMO_A_STC_FOUR_X_TWO:
                            m_MimoInfoList[3] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_TWO:
                            m_MimoInfoList[4] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_FOUR_X_TWO:
                            m_MimoInfoList[5] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_FOUR_X_TWO:
                            m_MimoInfoList[6] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.MIMO_A_STC_FOUR_X_FOUR:
                            m_MimoInfoList[7] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_FOUR_X_FOUR:
                            m_MimoInfoList[8] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.MIMO_B_SPATIAL_EIGHT_X_EIGHT:
                            m_MimoInfoList[9] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_ONE:
                            m_MimoInfoList[10] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_ONE:
                            m_MimoInfoList[11] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_EIGHT_X_TWO:
                            m_MimoInfoList[12] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_EIGHT_X_TWO:
                            m_MimoInfoList[13] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_FDD_CUSTOM:
                            m_MimoInfoList[14] = mimo;
                            break;

                        case MimoInfo.TypeAndSizeType.SDMA_ADAPTIVE_TDD_CUSTOM:
                            m_MimoInfoList[15] = mimo;
                            break;

                        default:
                            break;
                    }
                }
            }
            return rc;
        }

        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "MimoInfos";
            string[] writeOrder = new string[0];

            m_XMLWriteOrder = writeOrder;
            bool rc = base.WriteXML(node);

            // The node's first child is taken as the container for the entries, and the count
            // attribute is attached there; when there is no first child the attribute is not
            // added.
            XmlNode outerNode = node.FirstChild;

            XmlAttribute nodeAttribute = node.OwnerDocument.CreateAttribute("count");
            nodeAttribute.Value = m_MimoInfoList.Count.ToString();
            if (outerNode != null)
            {
                outerNode.Attributes.Append(nodeAttribute);
            }

            // Entries are written in slot order into that container, and writing stops after the
            // first entry that fails.
            foreach (MimoInfo mimo in m_MimoInfoList)
                rc = rc ? mimo.WriteXML(outerNode) : rc;

            return rc;
        }
    }
}
