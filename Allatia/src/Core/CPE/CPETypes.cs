using System;
using System.Xml;
using ALLATIA.Util;

namespace ALLATIA.Core.CPE
{
    /// <summary>CPE types class.  Parses a CPE types XML list.</summary>
    public class CPETypes : System.Collections.Generic.List<CPEType>
    {
        /// <summary>Read a CPE XML list.</summary>
        /// <param name="cpeTypesXML">XML text of the CPE types list.</param>
        public bool ReadXML(string cpeTypesXML)
        {
            // Returns false without reading anything when the text does not parse to a node, so
            // the list keeps whatever entries it already held.
            XmlNode cpeListNode = ALLATIABaseObject.XmlStringToNode(cpeTypesXML);
            if (cpeListNode == null)
                return false;

            foreach (XmlNode node in cpeListNode.ChildNodes)
            {
                CPEType term = new CPEType();
                // Stops at the first child that fails to read; entries read before it stay in the
                // list, so a false result can leave it partly filled.
                bool bret = term.ReadXML(node);
                if (!bret)
                    return false;
                this.Add(term);
            }

            return true;
        }

        /// <summary>Write the CPE list.</summary>
        /// <param name="cpeListNode">Pointer to XmlNode.</param>
        public bool WriteXML(XmlNode cpeListNode)
        {
            XmlDocument doc = cpeListNode.OwnerDocument;
            XmlNode headNode = cpeListNode;

            // Create Head Node
            XmlNode cpeTypesNode = doc.CreateNode(XmlNodeType.Element, "CPETypes", null);
            // Reports success even when no head node is made, so callers cannot tell an empty
            // write from a skipped one.
            if (cpeTypesNode == null)
                return true;
            headNode.AppendChild(cpeTypesNode);

            // Add Attribute - Size of CPEs
            XmlAttribute theAttr = doc.CreateAttribute("size");
            theAttr.Value = this.Count.ToString();
            cpeTypesNode.Attributes.Append(theAttr);

            // Add each CPE
            for (int i = 0; i < this.Count; i++)
                this[i].WriteXML(cpeTypesNode);

            return true;
        }
    } // end of CPETypes class

} // end of namespace
