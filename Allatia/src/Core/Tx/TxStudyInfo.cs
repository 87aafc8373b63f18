/*
 * Keeps one base station with its transmitters and converts them to and from XML. ReadXML expects
 * a wrapper whose first child holds the base-station node and then an antennas node with a
 * no_of_antennas count, and WriteXML builds that shape in a TxStudy element. Copy and
 * SetDataFromTemplate reuse ReadXML and then adjust GUIDs; the template path also resets elevation
 * and can set antenna heights. SiteList reads several studies from one XML string, and
 * WimaxChannelsInfo writes three channel numbers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using ALLATIA.Util;

namespace ALLATIA.Core.Tx
{
    public class TxStudyInfo : ALLATIABaseObject
    {
        private BaseStationInfo m_BaseStationInfo = new BaseStationInfo();
        private BaseTxInfoList m_TxInfoList = new BaseTxInfoList();
        public BaseStationInfo BaseStationInfo
        {
            get { return m_BaseStationInfo; }
            set { m_BaseStationInfo = value; }
        }
        public BaseTxInfoList TxInfoList
        {
            get { return m_TxInfoList; }
            set { m_TxInfoList = value; }
        }
        public TxStudyInfo() { }
        public TxStudyInfo(BaseStationInfo baseInfo, BaseTxInfo txInfo)
        {
            m_BaseStationInfo = baseInfo;
            m_TxInfoList.Add(txInfo);
        }
        public BaseTxInfo GetTx(string name)
        {
            return m_TxInfoList.GetTx(name);
        }
        public void AddTxInfo(BaseTxInfo txInfo)
        {
            m_TxInfoList.Add(txInfo);
        }
        public bool ContainsSectorId(string id)
        {
            return m_TxInfoList.ContainsSectorId(id);
        }
        /// <summary>
        /// Reads from baseNode.FirstChild, so the study node is two levels below baseNode. The
        /// result is then turned into a duplicate: each transmitter loses its TxId and focus and
        /// takes a new Guido's GUID. Every list entry must be a TxInfo, or the loop's cast throws.
        /// Always returns true.
        /// </summary>
        public bool Copy(XmlNode baseNode)
        {
            XmlNode node = baseNode.FirstChild;

            // Saved before ReadXML so that a non-nil GUID can be put back afterwards, replacing
            // whatever ReadXML left.
            string bGUID = this.BaseStationInfo.GetGUID();
            ReadXML(node);

            Guido guido = new Guido();
            guido.SetGUID(bGUID);
            if (!guido.Nil())
                this.BaseStationInfo.SetGUID(bGUID); // don't change name

            foreach (TxInfo info in TxInfoList)
            {
                info.TxId = "";
                info.Focus = false;
                // force new GUID
                Guido tGUID = new Guido();
                info.SetGUID(tGUID.GetGUID());
            }

            return true;
        }
        /// <summary>
        /// Returns false for an empty string or for a root with no first child. That child goes to
        /// ReadXML, so the study node sits two levels below the root. A nil base GUID is made
        /// unique, and the base elevation is always reset to 0.
        /// </summary>
        public bool SetDataFromTemplate(string templateXML, Dictionary<string, object> sectorInfo)
        {
            if (templateXML == "") return false;

            StringReader reader = new StringReader(templateXML);

            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.IgnoreComments = true;
            xmlReaderSettings.IgnoreWhitespace = true;

            XmlReader xmlReader = XmlReader.Create(reader, xmlReaderSettings);

            xmlReader.Read();
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode node = xmlDocument.ReadNode(xmlReader);//template XML

            XmlNode baseNode = node.FirstChild;//BaseInfo

            if (baseNode == null) return false;

            ReadXML(node.FirstChild);

            string guid = m_BaseStationInfo.GetGUID();
            Guido guido = new Guido();
            guido.SetGUID(guid);

            if (guido.Nil())
            {
                guido.MakeUnique();
                m_BaseStationInfo.SetGUID(guido.GetGUID());
            }

            xmlReader.Close();

            m_BaseStationInfo.Elevation = 0;

            if (sectorInfo == null) return true;

            // Only a key equal to extradata:elevation, ignoring case, has an effect: it sets the
            // tx and rx antenna heights of every TxInfo. A value of 30 sets both heights to 30,
            // while 0 or unparseable text leaves TryParse at 0, so the heights stay unchanged.
            // Entries that are not TxInfo are skipped.
            foreach (KeyValuePair<string, object> extraData in sectorInfo)
            {
                foreach (BaseTxInfo info in m_TxInfoList)
                {
                    TxInfo txinfo = info as TxInfo;
                    if (txinfo != null)
                    {
                        double number = 0;
                        if (extraData.Key.ToLower() == "extradata:elevation")
                        {
                            string c = extraData.Value.ToString();
                            double.TryParse(c, out number);
                            if (number != 0)
                            {
                                txinfo.TxAntennaInfo.AntennaHeight = number;
                                txinfo.RxAntennaInfo.AntennaHeight = number;
                            }

                        }
                    }
                }

            }
            return true;
        }
        /// <summary>
        /// Replaces the list with exactly no_of_antennas transmitters read from the antennas node's
        /// children, and a missing or non-integer attribute throws. Only the base-station result is
        /// returned, because the transmitter results are discarded.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            XmlNode txStudyNode = node.FirstChild;

            bool success = m_BaseStationInfo.ReadXML(txStudyNode.ChildNodes[0]);

            XmlNode antennasNode = txStudyNode.ChildNodes[1];
            int numOfChildren = int.Parse(antennasNode.Attributes["no_of_antennas"].Value);
            m_TxInfoList.Clear();
            for (int i=0;i<numOfChildren;++i)
            {
                TxInfo txInfo = new TxInfo();
                txInfo.ReadXML(antennasNode.ChildNodes[i]);

                m_TxInfoList.Add(txInfo);
            }

            return success;
        }
        /// <summary>
        /// The base station updates from the first child, and the i-th transmitter updates the i-th
        /// child of node's second child, so the list order must match the XML order. Only the
        /// base-station result is returned.
        /// </summary>
        public override bool UpdateXML(XmlNode node)
        {
            XmlNode txStudyNode = node.FirstChild;

            bool success = m_BaseStationInfo.UpdateXML(txStudyNode);

            XmlNode antsNode = node.ChildNodes[1];
            int numOfChildren = int.Parse(antsNode.Attributes["no_of_antennas"].Value);
            int index = 0;
            foreach (TxInfo txInfo in m_TxInfoList)
            {
                txInfo.UpdateXML(antsNode.ChildNodes[index]);
                ++index;
            }
         
            return success;
        }

        /// <summary>
        /// TxStudy is attached to txSiteNode only if the base station writes into it. Transmitters
        /// go under Antennas until the first failure, and no_of_antennas counts only those written
        /// before it: with three transmitters and the second one failing, the count is 1 and false
        /// is returned.
        /// </summary>
        public override bool WriteXML(XmlNode txSiteNode)
        {
            XmlDocument doc = txSiteNode.OwnerDocument;
            
            XmlNode node = doc.CreateNode(XmlNodeType.Element, "TxStudy", null);
            bool success = m_BaseStationInfo.WriteXML(node);

            if (success)
            {
                txSiteNode.AppendChild(node);

                int numChildren = 0;
                XmlNode antsNode = doc.CreateNode(XmlNodeType.Element, "Antennas", null);
                foreach (TxInfo txInfo in m_TxInfoList)
                {
                    success = txInfo.WriteXML(antsNode);
                    if (!success)
                        break;
                    ++numChildren;
                }
                AddXMLAttribute(antsNode, "no_of_antennas", numChildren.ToString());
                node.AppendChild(antsNode);
               
            }
            return success;
        }        
    }

    /// <summary>
    /// Null or whitespace input returns false and leaves the list untouched. Past that check the
    /// list is cleared, so input for which PrepareXML returns null leaves it empty. Each root child
    /// becomes one study, and because per-study results are ignored, true is returned.
    /// </summary>
    public class SiteList : List<TxStudyInfo>
    {
        public bool ReadXML(string xmlSiteList)
        {
            if (String.IsNullOrWhiteSpace(xmlSiteList)) return false;

            this.Clear();

            XmlNode siteListNode = FileIO.XML.XMLHelper.PrepareXML(xmlSiteList);
            XmlNodeList siteNodes = (siteListNode == null) ? null : siteListNode.ChildNodes;
            if (siteNodes == null) return false;
            foreach(XmlNode siteNode in siteNodes)
            {
                TxStudyInfo txStudyInfo = new TxStudyInfo();
                txStudyInfo.ReadXML(siteNode);
                this.Add(txStudyInfo);
            }
            
            return true;
        }        
    }

    public class WimaxChannelsInfo : ALLATIABaseObject
    {
        // Private variables
        private UInt32 m_Segment;
        private UInt32 m_IdCell;
        private UInt32 m_PreamblePn;

        // Properties
        public UInt32 Segment
        {
            get { return m_Segment; }
            set { m_Segment = value; ObjectState = ObjectStateType.Updated; }
        }
        public UInt32 IdCell
        {
            get { return m_IdCell; }
            set { m_IdCell = value; ObjectState = ObjectStateType.Updated; }
        }
        public UInt32 PreamblePn
        {
            get { return m_PreamblePn; }
            set { m_PreamblePn = value; ObjectState = ObjectStateType.Updated; }
        }

        // WriteXML
        public override bool WriteXML(XmlNode txNode)
        {
            // Sets the element name and the ordered property names that base.WriteXML takes from
            // these fields.
            m_XMLName = "WiMAXChannels";
            m_XMLWriteOrder = new String[] { "Segment", "IdCell", "PreamblePn" };
            return base.WriteXML(txNode);
        }

    }
}
