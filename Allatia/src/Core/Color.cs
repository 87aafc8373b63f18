/*
 * Wraps a System.Drawing.Color behind byte channel properties so it can be stored through
 * ALLATIABaseObject's XML handling. It also offers static helpers that build brightness-adjusted
 * or summed System.Drawing colors. Only R, G and B are listed for writing. Reading accepts either
 * a Color element or a parent whose first child is one.
 */
using System;
using System.Xml;

namespace ALLATIA.Core
{
    public class Color : ALLATIABaseObject
    {
        /// <summary>
        /// Default (fully opaque) alpha value; also used as the modulus when adding colors.
        /// </summary>
        public const Int32 ALPHA_DEFAULT = 255;

        public static Color GetBlack()
        {
            return new Color(System.Drawing.Color.Black);
        }

        public static Color GetLtRed()
        {
            return new Color(System.Drawing.Color.FromArgb(255, 255, 0, 0));
        }

        /// <summary>
        /// Defaults to opaque white. A System.Drawing.Color can't be changed in place, so each
        /// channel setter builds a new one from the new value and the other three channels.
        /// </summary>
        System.Drawing.Color m_SysColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);

        public Byte A
        {
            get { return m_SysColor.A; }
            set
            {
                m_SysColor = System.Drawing.Color.FromArgb(value, m_SysColor.R, m_SysColor.G, m_SysColor.B);
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public Byte R
        {
            get { return m_SysColor.R; }
            set
            {
                m_SysColor = System.Drawing.Color.FromArgb(m_SysColor.A, value, m_SysColor.G, m_SysColor.B);
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public Byte G
        {
            get { return m_SysColor.G; }
            set
            {
                m_SysColor = System.Drawing.Color.FromArgb(m_SysColor.A, m_SysColor.R, value, m_SysColor.B);
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public Byte B
        {
            get { return m_SysColor.B; }
            set
            {
                m_SysColor = System.Drawing.Color.FromArgb(m_SysColor.A, m_SysColor.R, m_SysColor.G, value);
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public System.Drawing.Color ManagedColor
        {
            get { return m_SysColor; }
        }

        public Color()
        {
        }

        public Color(System.Drawing.Color sysColor)
        {
            m_SysColor = sysColor;
        }

        /// <summary>
        /// Converts through allatia.colorSelections.HslColor, adds brightnessAdjustment to the
        /// lightness only, and converts back. Alpha is copied from baseColor, because only RGB
        /// bytes come back.
        /// </summary>
        public static System.Drawing.Color AdjustBrightness(System.Drawing.Color baseColor, double brightnessAdjustment)
        {
            allatia.colorSelections.HslColor initHSL
                = allatia.colorSelections.HslColor.RGBint2HSL(baseColor.ToArgb());
            allatia.colorSelections.HslColor adjustedHSL = new allatia.colorSelections.HslColor(
                initHSL.hue, initHSL.saturation, initHSL.lightness + brightnessAdjustment);
            byte[] rgbBytes = adjustedHSL.RGBbytes();
            return System.Drawing.Color.FromArgb(baseColor.A, rgbBytes[0], rgbBytes[1], rgbBytes[2]);
        }

        /// <summary>
        /// Each channel is summed and then taken modulo 255. For example, 200 + 100 = 300 gives 45,
        /// and 255 + 0 gives 0. Alpha comes from first only.
        /// </summary>
        public static System.Drawing.Color Add(System.Drawing.Color first, System.Drawing.Color second)
        {
            int rr = (first.R + second.R) % ALPHA_DEFAULT;
            byte r = (byte)rr;

            int gg = (first.G + second.G) % ALPHA_DEFAULT;
            byte g = (byte)gg;

            int bb = (first.B + second.B) % ALPHA_DEFAULT;
            byte b = (byte)bb;

            System.Drawing.Color summation
                = System.Drawing.Color.FromArgb(first.A, r, g, b);

            return summation;
        }

        public override bool ReadXML(XmlNode node)
        {
            // A node not named "Color" is treated as a wrapper, such as a "group" element, and its
            // first child is read instead. UpdateXML follows the same rule.
            bool bOK = node.Name == "Color";
            if (bOK) return base.ReadXML(node);
            else return base.ReadXML(node.FirstChild);
        }
        public override bool UpdateXML(System.Xml.XmlNode node)
        {
            bool bOK = node.Name == "Color";
            if (bOK) return base.UpdateXML(node);
            else return base.UpdateXML(node.FirstChild);
        }
        /// <summary>
        /// With a non-empty nodeName, a new element of that name is appended to node and the color
        /// is written inside it. With "", the color is written directly under node. A is not part
        /// of the write order.
        /// </summary>
        public virtual bool WriteXML(XmlNode node, string nodeName)
        {
            m_XMLName = "Color";
            m_XMLWriteOrder = new string[]{"R","G","B"};
            XmlNode anode = node;
            if (nodeName != "")
            {
                XmlDocument aDoc = node.OwnerDocument;
                anode = aDoc.CreateNode(XmlNodeType.Element, nodeName, null);
                node.AppendChild(anode);
            }
            return base.WriteXML(anode);
        }
    }
}
