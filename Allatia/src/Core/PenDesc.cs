/*
 * Describes a drawing pen by color, width and dash style, and converts the dash style to and from
 * text through DashStyleTypeStrings. The property setters and SetStyle mark the object Updated,
 * while the constructors assign the fields directly. WriteXML appends a new element named by the
 * caller and lets the base write Width and Style into it. It then writes the color into the first
 * child the base produced. ReadXML and UpdateXML follow the same nesting: the pen comes from the
 * node's first child and the color from that child's first child.
 */
namespace ALLATIA.Core
{
    using System;
    using System.Drawing;
    using System.Xml;
    using ALLATIA.Util;

    public class PenDesc : ALLATIABaseObject
    {
        public enum DashStyleType
        {
            SOLID = 0, DASH, DOT, DASH_DOT, DASH_DOT_DOT, INVISIBLE, INSIDE_FRAME
        }
        /// <summary>
        /// Indexed by the DashStyleType value, so the order must match the enum. SOLID (0) maps to
        /// "solid" and INSIDE_FRAME (6) maps to "inside frame".
        /// </summary>
        public static string[] DashStyleTypeStrings = { "solid", "dash", "dot", "dash dot", "dash dot dot", "invisible", "inside frame" };

        System.Drawing.Pen m_Pen = new Pen(System.Drawing.Color.Black);
        Color m_Color = new Color();
        double m_Width = 0;
        DashStyleType m_Style = DashStyleType.SOLID;

        public Color Color
        {
            get { return m_Color; }
            set
            {
                m_Color = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public DashStyleType Style
        {
            get { return m_Style; }
            set
            {
                m_Style = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public PenDesc()
        {
        }
        public PenDesc(DashStyleType dashStyle, double width, Color color)
        {
            m_Style = dashStyle;
            m_Width = width;
            m_Color = color;
        }
        public string GetStyle()
        {
            return DashStyleTypeStrings[(int)m_Style];
        }
        public void SetStyle(String value)
        {
            // The match is exact and case-sensitive. A string not in the table makes IndexOf
            // return -1, which is stored as a DashStyleType that names no member.
            m_Style = (DashStyleType)Array.IndexOf(DashStyleTypeStrings, value);
            ObjectState = ObjectStateType.Updated;
        }

        public override bool ReadXML(XmlNode node)
        {
            // The color is read only when the base read succeeds, so a false result from either
            // step is returned.
            bool bPass = base.ReadXML(node.FirstChild);
            bPass = bPass ? m_Color.ReadXML(node.FirstChild.FirstChild) : bPass;
            return bPass;
        }
        public override bool UpdateXML(XmlNode node)
        {
            bool bPass = base.UpdateXML(node.FirstChild);
            bPass = bPass ? m_Color.UpdateXML(node.FirstChild.FirstChild) : bPass;
            return bPass;
        }
        public virtual bool WriteXML(XmlNode node, String nodeName)
        {
            m_XMLName = "PenDesc";
            string[] order = { "Width", "Style" };
            m_XMLWriteOrder = order;

            XmlDocument doc = node.OwnerDocument;
            System.Xml.XmlNode mapNode = doc.CreateNode(System.Xml.XmlNodeType.Element, nodeName, null);
            node.AppendChild(mapNode);

            bool bPass = base.WriteXML(mapNode);
            bPass = bPass ? m_Color.WriteXML(mapNode.FirstChild, "") : bPass;
            return bPass;
        }
    }
}
