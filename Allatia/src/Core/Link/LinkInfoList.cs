/*
 * Holds an ordered collection of links, answers lookups over it, tracks which link is focused and
 * in which direction, and moves the whole set to and from XML. Lookups by link or site ID
 * lowercase both sides and return the first match in list order. Focus is a forward or reverse
 * flag on each LinkInfo; the focus setters clear every flag before raising one, and GetTx/GetRx
 * read that flag to pick which end transmits. XML can be read from a string, a node, a web
 * response wrapping escaped markup, or the project link file, and written to a string or file; the
 * file paths work in parallel but keep list order by keying results on their index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Xml;
using ALLATIA.Core.FileIO.XML;
using ALLATIA.Util;

using System.Windows.Forms;

namespace ALLATIA.Core.Link
{
    /// <summary>
    /// LinkInfoList
    /// This serves as the director for this class. It operates on the entire set of LinkInfo.
    /// That data is stored in each LinkInfo so it can keeps its own integrity.
    /// </summary>
    public class LinkInfoList : List<LinkInfo>,IEDXBaseObject
    {
        public LinkInfoList() { }
        /// <summary>
        /// Returns the transmitting antenna of a link according to its focus direction.
        /// </summary>
        public static LinkAntennaInfo GetTx(LinkInfo linkInfo)
        {
            // Reverse focus, or no focus at all, takes the transmit antenna from the Second site;
            // only forward focus uses First.
            if (!linkInfo.IsForwardFocused())
            {
                return linkInfo.Second.TXLinkAntennaInfo;
            }
            return linkInfo.First.TXLinkAntennaInfo;
        }

        /// <summary>
        /// Mirror of GetTx: the receiving end is always the site opposite the transmitting one, so
        /// forward focus reads Second's RX and anything else reads First's RX.
        /// </summary>
        public static LinkAntennaInfo GetRx(LinkInfo linkInfo)
        {
            if (!linkInfo.IsForwardFocused())
            {
                return linkInfo.First.RXLinkAntennaInfo;
            }
            return linkInfo.Second.RXLinkAntennaInfo;
        }

        /// <summary>
        /// GetOneBasedIndexOfFocusLink
        /// </summary>
        public int GetOneBasedIndexOfFocusLink()
        {
            // Each link occupies two consecutive positions, forward then reverse, so zero-based
            // link k maps to 2k+1 forward and 2k+2 reverse. With three links and reverse focus on
            // the second, the loop passes 1 and 2 for the first link, then 3 and returns 4.
            int i = 1;
            foreach (LinkInfo linkInfo in this)
            {
                if (linkInfo.IsForwardFocused()) return i;
                ++i;
                if (linkInfo.IsReverseFocused()) return i;
                ++i;
            }

            // 0 means no link carries either focus flag; valid results start at 1.
            return 0;
        }

        /// <summary>
        /// ContainsLinkId
        /// </summary>
        /// <returns></returns>
        public bool ContainsLinkId(string id)
        {
            foreach (LinkInfo linkInfo in this)
            {
                // The match ignores case by lowercasing both sides and stops at the first hit.
                if (linkInfo.GetLinkID().ToLower() == id.ToLower()) return true;
            }

            return false;
        }

        /// <summary>
        /// ContainsLinkSiteId
        /// </summary>
        public bool ContainsLinkSiteId(string id)
        {
            foreach (LinkInfo linkInfo in this)
            {
                // A site ID matches either end of any link.
                if (linkInfo.GetFirstID().ToLower() == id.ToLower()) return true;
                if (linkInfo.GetSecondID().ToLower() == id.ToLower()) return true;
            }

            return false;
        }

        /// <summary>
        /// Find
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public LinkInfo Find(string id)
        {
            foreach (LinkInfo linkInfo in this)
            {
                if (linkInfo.GetLinkID().ToLower() == id.ToLower()) return linkInfo;
            }

            return null;
        }

        /// <summary>
        /// FindSite
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public LinkSiteInfo FindSite(string id)
        {
            foreach (LinkInfo linkInfo in this)
            {
                // First is checked before Second, so when both ends share an ID the First site is
                // returned; when several links share a site, the earliest link in the list wins.
                if (linkInfo.GetFirstID().ToLower() == id.ToLower()) return linkInfo.First;
                if (linkInfo.GetSecondID().ToLower() == id.ToLower()) return linkInfo.Second;
            }

            return null;
        }

        /// <summary>
        /// ClearListFocus
        /// </summary>
        private void ClearListFocus()
        {
            foreach (LinkInfo linkInfo in this)
            {
                linkInfo.SetForwardFocused(false);
                linkInfo.SetReverseFocused(false);
            }
        }

        /// <summary>
        /// GetFocusLink
        /// </summary>
        /// <returns></returns>
        public LinkInfo GetFocusLink()
        {
            foreach (LinkInfo linkInfo in this)
            {
                // Returns the first link with either flag set; the caller must ask the link itself
                // which direction is focused.
                if (linkInfo.IsForwardFocused() || linkInfo.IsReverseFocused())
                    return linkInfo;
            }

            return null; // no focused link
        }

        /// <summary>
        /// SetListFocusForward
        /// </summary>
        /// <param name="focus"></param>
        public void SetListFocusForward(LinkInfo focus)
        {
            // Every link's flags are cleared first, so afterwards the passed link is the only
            // focused one and only in the forward direction; GetFocusLink and
            // GetOneBasedIndexOfFocusLink return the first focus they meet.
            ClearListFocus();
            focus.SetForwardFocused(true);
        }

        public void SetListFocusReverse(LinkInfo focus)
        {
            ClearListFocus();
            focus.SetReverseFocused(true);
        }


        /// <summary>
        /// ReadXMLWebResponse: read the XMLNode with the response string
        /// </summary>
        /// <param name="xmlLinkInfoListText"></param>
        /// <returns></returns>
        public bool ReadXMLWebResponse(string xmlLinkInfoListText)
        {
            // The response is parsed once to reach its message node; its first child's Value, the
            // text of a text or CDATA node, carries the LinkInfoList markup, which ReadXML(string)
            // then parses again.
            XmlNode xmlMsgNode = XMLHelper.PrepareXML(xmlLinkInfoListText);
            if (xmlMsgNode == null)
                return false;

            XmlNodeList nodeList = xmlMsgNode.ChildNodes;
            if (nodeList.Count == 0)
                return false;

            return ReadXML(nodeList[0].Value);
        }

        /// <summary>
        /// ReadXML
        /// </summary>
        /// <param name="xmlLinkText"></param>
        /// <returns></returns>
        public bool ReadXML(string xmlLinkText)
        {
            XmlNode xmlLinkInfoListNode = XMLHelper.PrepareXML(xmlLinkText);
            return ReadXML(xmlLinkInfoListNode);
        }

        /// <summary>
        /// ReadXML: Obtain XML node representing links and create a LinkInfoList.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public bool ReadXML(XmlNode xmlNode)
        {
            // The list is emptied before validation, so a false return leaves it empty rather than
            // holding earlier links.
            Clear();
            // Only a root named LinkInfoList is accepted; a null node, such as one from a failed
            // parse in ReadXML(string), returns false.
            if (xmlNode == null || xmlNode.Name != "LinkInfoList")
                return false;

            XmlNodeList linkInfoList = (xmlNode == null) ? null : xmlNode.ChildNodes;
            // Each child node becomes one LinkInfo, appended in document order.
            foreach (XmlNode linkInfoNode in linkInfoList)
            {
                LinkInfo linkInfo = new LinkInfo();
                linkInfo.ReadXML(linkInfoNode);
                Add(linkInfo);
            }
            return true;
        }

        /// <summary>
        /// UpdateXML
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public bool UpdateXML(XmlNode xmlNode)
        {
            // No reason why we would want to update the Link Info list
            return true;
        }

        /// <summary>
        /// WriteXML: Writes LinkInfoList to an XML string.
        /// </summary>
        /// <returns></returns>
        public string WriteXML()
        {
            // Builds a standalone LinkInfoList element with a count attribute, lets each LinkInfo
            // write its own content under it, and returns OuterXml, so the LinkInfoList tag itself
            // is part of the result.
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode linkInfoListNode = xmlDocument.CreateNode(XmlNodeType.Element, "LinkInfoList", null);

            XmlAttribute LinkInfoListCountAttr = xmlDocument.CreateAttribute("count");
            LinkInfoListCountAttr.Value = Count.ToString();
            linkInfoListNode.Attributes.Append(LinkInfoListCountAttr);

            foreach (LinkInfo linkInfo in this)
            {
                linkInfo.WriteXML(linkInfoListNode);
            }
            return linkInfoListNode.OuterXml;
        }

        /// <summary>
        /// ReadXML: Reads the LinkInfoList from the project link file.
        /// </summary>
        public bool ReadXML()
        {

            // Reads project.lnx.xml from the project directory; a missing file or a file without a
            // LinkInfoList node returns false with the list already cleared.
            Clear();
            string xmlFile = DataPath.GetProjectDir() + "\\" + "project.lnx.xml";
            if (!File.Exists(xmlFile)) return false;

            XmlNode linkInfoListNode = XMLHelper.PrepareXMLFromFile(xmlFile, "LinkInfoList");
            if (linkInfoListNode == null) return false;

            XmlNodeList xmlChildren = linkInfoListNode.ChildNodes;

            // The global reading flag stays raised for the whole parallel parse and is lowered
            // only after the links are added.
            ALLATIABaseObject.GlobalReadingXML(true);

            // Try to make reading more efficient
            Dictionary<int, LinkInfo> linkList = new Dictionary<int, LinkInfo>();
            // Children are parsed concurrently, each into its own LinkInfo; results are keyed by
            // child index under a lock because Dictionary is not thread-safe.
            Parallel.For(0,xmlChildren.Count, childNum =>
                {
                    LinkInfo linkInfo = new LinkInfo();
                    XmlNode linkInfoNode = xmlChildren[childNum];
                    linkInfo.ReadXML(linkInfoNode);
                    lock(linkList)
                    {
                        linkList.Add(childNum, linkInfo);
                    }
                });

            // Adding by index 0 to n-1 restores document order regardless of which thread finished
            // first.
            for (int i = 0; i < linkList.Count; i++)
            {
                Add(linkList[i]);
            }

            ALLATIABaseObject.GlobalReadingXML(false);

            return true;
        }


        /// <summary>
        /// WriteXML: Writes LinkInfoList to XML, optionally saving it to the project file.
        /// </summary>
        /// <returns></returns>
        public string WriteXML(bool bToFile)
        {
            // The target file is project.linkcsharp.xml; the writer is opened only when bToFile is
            // true, so with false the method just builds and returns markup.
            string xmlFile = DataPath.GetProjectDir() + "\\" + "project.linkcsharp.xml";
            
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;
            XmlWriter xw = null;
            if (bToFile)
            {
                xw = XmlWriter.Create(xmlFile, xws);
            }

            XmlNode linkListNode = new XmlDocument().CreateNode(XmlNodeType.Element, "LinkList", null);
            XmlAttribute versionAttr = linkListNode.OwnerDocument.CreateAttribute("Version");
            Util.Version version = ProgTypeAndOptions.Version;
            // Version is written as Major.Minor.Patch, for example 2.5.1 for Major 2, Minor 5,
            // Patch 1.
            versionAttr.Value = version.Major + "." + version.Minor + "." + version.Patch;
            linkListNode.Attributes.Append(versionAttr);

            if (linkListNode != null)
            {
                XmlNode linkInfoListNode = linkListNode.OwnerDocument.CreateNode(XmlNodeType.Element, "LinkInfoList", null);

                XmlAttribute linkInfoListCountAttr = linkInfoListNode.OwnerDocument.CreateAttribute("count");
                linkInfoListCountAttr.Value = Count.ToString();
                linkInfoListNode.Attributes.Append(linkInfoListCountAttr);

                // Try to make writing more efficient
                Dictionary<int, XmlNode> linkXmlNodes = new Dictionary<int, XmlNode>();
                
                // We run into tons of memory issues here, so let set up a cap on the number of processes the computer is allowed to use to perform this task.
                ParallelOptions po = new ParallelOptions();
                // Caps the number of worker threads at the processor count.
                po.MaxDegreeOfParallelism = Environment.ProcessorCount;

                // The global writing flag stays raised until after the file is flushed and closed.
                ALLATIABaseObject.GlobalWritingXML(true);

                Parallel.For(0, Count, po, childNum =>
                {
                    XmlNode linkNode;
                    // XmlDocument is not thread-safe, so node creation and each LinkInfo's
                    // WriteXML into the shared document run under a lock on it, which serializes
                    // that part of the work.
                    lock (linkListNode.OwnerDocument)
                    {
                        linkNode = linkListNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Link", null);
                        LinkInfo linkInfo = this[childNum];
                        linkInfo.WriteXML(linkNode);
                    }
                    lock (linkXmlNodes)
                    {
                        // Only the first child that LinkInfo.WriteXML placed under the temporary
                        // Link element is kept, keyed by list index.
                        linkXmlNodes.Add(childNum, linkNode.FirstChild);
                    }
                });

                // Appending by index keeps the output in list order.
                for (int i = 0; i < linkXmlNodes.Count; i++)
                {
                    linkInfoListNode.AppendChild(linkXmlNodes[i]);
                }

                linkListNode.AppendChild(linkInfoListNode);

                // The whole LinkList tree, including its Version attribute, goes to the file.
                if (xw != null)
                    linkListNode.WriteTo(xw);
            }

            if (xw != null)
            {
                xw.Flush();
                xw.Close();
            }

            ALLATIABaseObject.GlobalWritingXML(false);

            // InnerXml of LinkList yields the LinkInfoList markup without the LinkList wrapper or
            // its Version attribute.
            return linkListNode.InnerXml;
        }


        /// <summary>
        /// ReadXMLDir:
        /// </summary>
        /// <param name="files"></param>
        private bool ReadXMLDir(List<string> files)
        {
            return true; // unimplemented function
        }

        /// <summary>
        /// WriteXMLDir:
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool WriteXMLDir(string path)
        {
            return true; // unimplemented function
        }
    }
}
