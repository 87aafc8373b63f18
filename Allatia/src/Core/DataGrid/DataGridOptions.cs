/*
 * Stores the grid's filter name and a list of row colors, and marks the object Updated when either
 * property is replaced. WriteXML has the base writer emit a DataGridOptions element with
 * FilterName, then nests inside it a RowColors element holding a num_colors count and one child
 * per color. ReadXML reads that count and the colors back from the first child of the node it is
 * given.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;

using ALLATIA.Core;

namespace ALLATIA.Core.DataGrid
{
    /// <summary>
    /// Used to generate an ALLATIA-XML file that stores data grid color choices, so that when
    /// a new synchronization is performed, those user-chosen colors are preserved
    /// </summary>
    public class DataGridOptions : ALLATIABaseObject
    {
        private string _FilterName = "All";
        public string FilterName
        {
            get
            {
                return _FilterName;
            }
            set
            {
                _FilterName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private List<System.Drawing.Color> _Colors = new List<System.Drawing.Color>();
        public List<System.Drawing.Color> Colors
        {
            get
            {
                return _Colors;
            }
            set
            {
                _Colors = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public DataGridOptions() : base() { }

        /// <summary>
        /// Hides rather than overrides the base ReadXML, so it runs only through a DataGridOptions
        /// reference. The first child must carry num_colors; a value that fails to parse leaves
        /// numColors at 0, and then no colors are read.
        /// </summary>
        public bool ReadXML(XmlNode dataGridOptionsNode)
        {
            _Colors.Clear();
            bool retVal = base.ReadXML(dataGridOptionsNode);

            XmlNode listOfColorsNode = dataGridOptionsNode.ChildNodes[0];
            //Get the attributes
            string szNumColors = listOfColorsNode.Attributes["num_colors"].Value;
            int numColors = 0;
            Int32.TryParse(szNumColors, out numColors);

            for (int i = 0; i < numColors; ++i)
            {
                Color color = new Color();
                color.ReadXML(listOfColorsNode.ChildNodes[i]);
                _Colors.Add(color.ManagedColor);
            }

            return retVal;
        }

        /// <summary>
        /// Also hides the base WriteXML. The last child of node is taken as the element the base
        /// writer just appended, and RowColors goes inside it. With three colors it gets
        /// num_colors="3" and three children, each written by Color.WriteXML with "filter".
        /// </summary>
        public bool WriteXML(XmlNode node)
        {
            m_XMLName = "DataGridOptions";
            m_XMLWriteOrder = new string[] { "FilterName" };

            m_bUseBaseType = true;
            bool retVal = base.WriteXML(node);
            m_bUseBaseType = false;

            XmlNode childNode = node.ChildNodes[node.ChildNodes.Count - 1];
            
            //Create a RowColor child node
            XmlNode listOfColorsNode = node.OwnerDocument.CreateNode(XmlNodeType.Element, "RowColors", null);

            
            if (listOfColorsNode != null)
            {
                childNode.AppendChild(listOfColorsNode);
                int numColors = _Colors.Count;
                AddXMLAttribute(listOfColorsNode, "num_colors", numColors.ToString());
                for (int i = 0; i < numColors; ++i)
                {
                    Color color = new Color(_Colors[i]);
                    color.WriteXML(listOfColorsNode, "filter");
                }
            }

            return retVal;
        }
    }
}
