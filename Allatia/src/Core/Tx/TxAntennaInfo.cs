/*
 * Extends AntennaInfo with transmit-side cable and coupling losses, the distance at which the
 * coupling loss is specified, and a coax routing name. It also sets its own defaults for transmit
 * power per channel and antenna gain. Each XML method first handles this class's properties on
 * node through an ALLATIABaseObject reference, then runs AntennaInfo's version on a child node.
 */
using ALLATIA.Util;
using System.Xml;
using System.Drawing.Imaging;
using System.Runtime.Remoting.Messaging;

namespace ALLATIA.Core.Tx
{
    public class TxAntennaInfo : AntennaInfo
    {
        public double CoaxCableLoss
        {
            get { return m_CoaxCableLoss; }
            set 
            { 
                m_CoaxCableLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CouplingLoss
        {
            get { return m_CouplingLoss; }
            set 
            { 
                m_CouplingLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CouplingLossSpecDistance
        {
            get { return m_CouplingLossSpecDistance; }
            set
            {
                m_CouplingLossSpecDistance = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string CoaxRoutingName
        {
            get { return m_CoaxRoutingName; }
            set
            {
                m_CoaxRoutingName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The cable loss starts at 1 and the other numbers at zero.
        /// </summary>
        private double m_CoaxCableLoss = 1;
        private double m_CouplingLoss;
        private double m_CouplingLossSpecDistance;
        private string m_CoaxRoutingName = "";

        /// <summary>
        /// Replaces the inherited defaults with 20 for transmit power per channel and 10.0 for
        /// antenna gain.
        /// </summary>
        public TxAntennaInfo()
        {
            m_MaxTransmitPowerPerChannel = 20;
            m_AntennaGain = 10.0;
        }
        
        public bool ReadXML(System.Xml.XmlNode node)
        {
            bool bResult = ((ALLATIABaseObject)this).ReadXML(node);
            bResult = bResult ? base.ReadXML(node.FirstChild) : bResult;
            return bResult;
        }

        public bool UpdateXML(System.Xml.XmlNode node)
        {
            bool bResult = ((ALLATIABaseObject)this).UpdateXML(node);
            bResult = bResult ? base.UpdateXML(node.FirstChild) : bResult;
            return bResult;
        }

        public bool WriteXML(System.Xml.XmlNode node)
        {
            m_XMLName = "TxAntenna";
            m_XMLWriteOrder = new string[] {"CoaxCableLoss", "CouplingLoss","CouplingLossSpecDistance", "CoaxRoutingName"};

            bool bResult = ((ALLATIABaseObject)this).WriteXML(node);

            // AntennaInfo writes under node.LastChild, which is expected to be the "TxAntenna"
            // element just added. When reading and updating, node is that element, and its first
            // child is handed to AntennaInfo.
            bResult = bResult ? base.WriteXML(node.LastChild) : bResult;
            return bResult;
        }
    }
}
