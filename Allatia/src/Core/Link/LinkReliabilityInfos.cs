using System;
using System.Collections.Generic;
using System.Xml;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.FileIO.XML;

namespace ALLATIA.Core.Link
{
    /// <summary>
    /// utility operations on the collection of link reliability info.
    /// This refactor allows us to persist up to this one level in this EXAMPLE method where the
    /// parent object "holds" this data collection but we can add, delete, edit, etc.
    /// </summary>
    public class LinkReliabilityInfos : List<LinkReliabilityInfo>
    {
        /// <summary>
        /// Handle raw XML
        /// </summary>
        /// <param name="xmlLinkRelInfosText"></param>
        /// <returns></returns>
        public bool ReadXML(string xmlLinkRelInfosText)
        {
            // Clears before parsing, so a string that fails to parse still leaves the list empty
            // rather than keeping its old entries.
            Clear();
            XmlNode linkRelInfosNode = XMLHelper.PrepareXML(xmlLinkRelInfosText);

            return ReadXML(linkRelInfosNode);
        }

        /// <summary>
        /// What is the nature of the call here?
        /// Within a really big object tree loading, we can just call a parent object
        /// and pass it the node that it becomes responsible for reading in..
        /// </summary>
        /// <param name="linkRelInfosNode"></param>
        /// <returns></returns>
        public bool ReadXML(XmlNode linkRelInfosNode)
        {
            // A null node or one not named "LinkReliabilities" returns false and leaves the list
            // untouched.
            if (linkRelInfosNode == null || linkRelInfosNode.Name != "LinkReliabilities")
            {
                return false;
            }

            Clear();
            XmlNodeList childNodes = linkRelInfosNode.ChildNodes;
            // Every child node becomes an entry, whatever its name; the "size" attribute written
            // by WriteXML is not checked on read.
            foreach (XmlNode childNode in childNodes)
            {
                LinkReliabilityInfo linkRelInfo = new LinkReliabilityInfo();
                // The result of the child's ReadXML is ignored, so an unreadable child still adds
                // an entry to the list.
                linkRelInfo.ReadXML(childNode);
                Add(linkRelInfo);
            }
            return true;
        }

        /// <summary>
        /// Streaming the collection might be useful in certain cases, so why not
        /// provide an option?
        /// </summary>
        /// <returns></returns>
        public string WriteXML()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode linkRelInfosNode = xmlDoc.CreateNode(XmlNodeType.Element, "LinkReliabilities", null);
            // Records the entry count at write time. The reader does not rely on it.
            XmlAttribute sizeAttr = xmlDoc.CreateAttribute("size");
            sizeAttr.Value = Count.ToString();
            linkRelInfosNode.Attributes.Append(sizeAttr);
            foreach (LinkReliabilityInfo relInfo in this)
            {
                // Each child writes its own node
                relInfo.WriteXML(linkRelInfosNode);
            }

            // Only this element's markup is returned; the node is never appended to xmlDoc.
            return linkRelInfosNode.OuterXml;
        }

        /// <summary>
        /// utility method to populate a name-only list
        /// For name-displaying purposes only
        /// </summary>
        /// <returns></returns>
        public List<string> GetLinkReliabilityNames()
        {
            // Names come out in list order, so position i here matches index i in the list.
            List<String> names = new List<string>();
            for (int i = 0; i < Count; i++)
            {
                names.Add(this[i].Name);
            }
            return names;
        }

        /// <summary>
        /// Given a user selected name, what is the zero based index for this link reliability?
        /// It may or may not be the same as the logic parameter that is set on the propinfo object
        /// </summary>
        /// <param name="named"></param>
        /// <returns></returns>
        public int GetZeroIndexFromLinkReliabilityName(string named)
        {
            for (int i = 0; i < Count; i++)
            {
                // The first match wins when names repeat, and the comparison is case-sensitive.
                if (named == this[i].Name) return i;
            }
            // An unknown or null name returns 0, the same as a match on the first entry; callers
            // cannot tell the two apart.
            return 0;
        }
    }
}
