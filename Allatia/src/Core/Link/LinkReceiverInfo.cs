/*
 * Adds link-specific receiver settings on top of ReceiverInfoBase and reads and writes them as an
 * outer element whose child holds the base receiver settings. Each XML method first runs the
 * ALLATIABaseObject version on the outer node. Only if that succeeds does it run the
 * ReceiverInfoBase version on a child node.
 */
using System;
using System.Xml;
using ALLATIA.Core.Tx;

namespace ALLATIA.Core.Link
{
    public class LinkReceiverInfo : ReceiverInfoBase
    {
        private double m_AdjacentChannelRejection;
        private double m_DiversitySpacing;
        private string m_LinkReliabilityName = "Reliability Method 1";

        public double AdjacentChannelRejection
        {
            get { return m_AdjacentChannelRejection; }
            set
            {
                m_AdjacentChannelRejection = value;
                ObjectState=ObjectStateType.Updated;
            }
        }
        public double DiversitySpacing
        {
            get { return m_DiversitySpacing; }
            set
            {
                m_DiversitySpacing = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public string LinkReliabilityName
        {
            get { return m_LinkReliabilityName; }
            set
            {
                m_LinkReliabilityName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public bool ReadXML(XmlNode node)
        {
            // The cast reaches the ALLATIABaseObject method, because ReceiverInfoBase and this
            // class declare ReadXML without override and so hide it. base.ReadXML then reads
            // node.FirstChild, the nested ReceiverBase element in the layout shown in WriteXML.
            bool bRetVal = ((ALLATIABaseObject)this).ReadXML(node);
            bRetVal = (bRetVal) ? base.ReadXML(node.FirstChild) : bRetVal;
            return bRetVal;
        }

        public bool UpdateXML(XmlNode node)
        {
            bool bRetVal = ((ALLATIABaseObject)this).UpdateXML(node);
            bRetVal = (bRetVal) ? base.UpdateXML(node.FirstChild) : bRetVal;
            return bRetVal;
        }

        // Write a receiver XML Node
        public bool WriteXML(XmlNode node)
        {
// 			<LinkReceiver 
//               AdjacentChannelRejection="25" 
//               LinkReliabilityName="ITU-R P.530-7" 
//               DiversitySpacing="0">
// 				<ReceiverBase 
//                      RequiredServiceCIN_Ratio="16" 
//                      SystemNoiseFigure="6"  
//                      EffNoiseBandwidth="0.05" 
//                      FilterFileCode="101" 
//                      DiversityType="unprotected"
//                      EffectiveDiversityGain="5">
// 				</ReceiverBase>
// 			</LinkReceiver>
            m_XMLName = "LinkReceiver";
            string[] OrderedElements = new String[] { "AdjacentChannelRejection", 
                                                      "DiversitySpacing",
                                                      "LinkReliabilityName"};
            m_XMLWriteOrder = OrderedElements;
            // These fields are shared with ReceiverInfoBase.WriteXML, which replaces them with its
            // own name and order, so the outer write has to run first. The inner write then gets
            // the last child of node.
            bool bRetVal = ((ALLATIABaseObject)this).WriteXML(node);
            bRetVal = (bRetVal) ? base.WriteXML(node.LastChild) : bRetVal;

            return bRetVal;
        }
    }
}
