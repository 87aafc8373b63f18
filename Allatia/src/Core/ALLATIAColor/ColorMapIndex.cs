/*
 * Holds one color map index and moves it to and from XML as an element with a caller-chosen name
 * that wraps a single ColorMapIndex child carrying an "index" attribute. Reading checks the index
 * against the ColorMapVector singleton's list, so the maps should be loaded before indexes are
 * read. Each accepted index is also recorded in a static set shared by all instances.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ALLATIA.Core.ALLATIAColor

{
    public class ColorMapIndex
    {
        /// <summary>
        /// Shared by every instance; within this class only ReadXMLNamed adds to it and only
        /// ClearIndexSet empties it.
        /// </summary>
        private static SortedSet<uint> sIndexInUse = new SortedSet<uint>();

        private static SortedSet<uint> GetSetOfIndexInUse() { return sIndexInUse; }
        private static void AddToSetInUse(uint j) { sIndexInUse.Add(j); }
        private static void ClearIndexSet() { sIndexInUse.Clear(); }
        
        private uint _Value;
        public uint Value
        {
            set { _Value = value; }
            get { return _Value; }
        }

        public ColorMapIndex(uint u = 0)
        {
            _Value = u;
        }

        public bool ReadXMLNamed(XmlNode node, string name)
        {
            if (node.Name != name)
                return false; // a sanity check - we are not where we where supposed to be !!!

            if (node.FirstChild == null)
                return false;

            if (node.FirstChild.Name != "ColorMapIndex") // a sanity check - we are not where we where supposed to be !!!
                return false;

            uint val = 0;
            // Attributes other than "index" are ignored. A missing index attribute leaves 0, and a
            // non-numeric or negative value makes uint.Parse throw.
            foreach (XmlAttribute attr in node.FirstChild.Attributes)
            {
                switch (attr.Name)
                {
                    case "index": val = uint.Parse(attr.Value); break;
                }
            }
            // deal with invalid indexes
            if (!ColorMapVector.IsInRange(val))
                val = 0;

            // An out-of-range value has already been replaced by 0 at this point. With four maps
            // loaded, index 7 is stored as 0, and 0 is what goes into the set.
            AddToSetInUse(val);
            Value = val;
            return true;
        }

        public bool WriteXMLNamed(XmlNode node, string name)
        {
            XmlDocument xDoc = node.OwnerDocument;

            // Writes the same two-level shape that ReadXMLNamed expects, so a written index reads
            // back unchanged as long as it is still in range.
            XmlNode myColorMapNode = xDoc.CreateNode(XmlNodeType.Element, name, null);
            node.AppendChild(myColorMapNode);

            XmlNode colorMapIndexNode = xDoc.CreateNode(XmlNodeType.Element, "ColorMapIndex", null);
            myColorMapNode.AppendChild(colorMapIndexNode);

            // Add the "index" attribute to the output XML
            XmlAttribute attr = xDoc.CreateAttribute("index");
            attr.Value = Value.ToString();
            colorMapIndexNode.Attributes.Append(attr);

            return true;

        }
    }
}
