/*
 * Holds a font's name, point size, orientation angle, style bit flags and foreground colour, and
 * moves them to and from XML. Property setters mark the object as Updated, while the style helpers
 * and the two Set methods write the fields directly. ReadXML reads the four values by attribute
 * position from the first child node, then the colour from that child's first child, and stops at
 * the first value that fails. WriteXML sets the element name and property order, lets the base
 * class write the properties, then adds the colour under a fore_color element.
 */
using System;
using System.Xml;

namespace ALLATIA.Core
{
    public class ALLATIAFont : ALLATIABaseObject
    {
        private string _FontName = "Arial";
        public string FontName
        {
            get
            {
                return _FontName;
            }
            set
            {
                _FontName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _PointSize = 10;
        public double PointSize
        {
            get
            {
                return _PointSize;
            }
            set
            {
                _PointSize = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private double _OrientationAngle;
        public double OrientationAngle
        {
            get
            {
                return _OrientationAngle;
            }
            set
            {
                _OrientationAngle = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// The default of 2 equals FLAG_BOLD, so a new font starts out bold.
        /// </summary>
        private int _StyleFlag = 2;
        public int StyleFlag
        {
            get
            {
                return _StyleFlag;
            }
            set
            {
                _StyleFlag = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private Color _ForeColor = Color.GetBlack();
        public Color ForeColor
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                _ForeColor = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Each flag is a single bit of _StyleFlag, so flags combine freely: bold plus underline is
        /// 2 | 8 = 10.
        /// </summary>
        private int FLAG_BOLD= 2;
        private int FLAG_ITALIC = 4;
        private int FLAG_UNDERLINE = 8;
        private int FLAG_STRIKE_OUT = 32;

        /// <summary>
        /// Sets or clears only the bold bit and keeps the others. For example, 6 (bold and italic)
        /// becomes 4 after Bold(false).
        /// </summary>
        public void Bold(bool bold = true)
        {
            if(bold)
            {
                _StyleFlag |= FLAG_BOLD;
            }
            else
            {
                _StyleFlag &= ~FLAG_BOLD;
            }
        }

        public void Italicize(bool italicize = true)
        {
            if (italicize)
            {
                _StyleFlag |= FLAG_ITALIC;
            }
            else
            {
                _StyleFlag &= ~FLAG_ITALIC;
            }
        }

        public void Underline(bool underline = true)
        {
            if (underline)
            {
                _StyleFlag |= FLAG_UNDERLINE;
            }
            else
            {
                _StyleFlag &= ~FLAG_UNDERLINE;
            }
        }

        public void StrikeOut(bool strike_out = true)
        {
            if (strike_out)
            {
                _StyleFlag |= FLAG_STRIKE_OUT;
            }
            else
            {
                _StyleFlag &= ~FLAG_STRIKE_OUT;
            }
        }

        /// <summary>
        /// The int argument widens to double, so a fractional size can only be set through the
        /// PointSize property.
        /// </summary>
        public void SetPointSize(int new_point_size)
        {
            _PointSize = new_point_size;
        }

        public void SetForegroundColor(Color new_color)
        {
            _ForeColor = new_color;
        }

        public override bool ReadXML(XmlNode node)
        {
            bool success = true;

            try
            {
                // Attributes are read by index, not by name, so the file must list name, size,
                // angle and flag in that order. A missing child or attribute throws, and the catch
                // returns false, with any earlier values already set.
                FontName = node.ChildNodes[0].Attributes[0].Value.ToString();

                if (success)
                {
                    string pointSizeStr = node.ChildNodes[0].Attributes[1].Value.ToString();
                    double pointSize = -1;
                    // TryParse uses the current culture and sets pointSize to 0 when parsing
                    // fails. Only a parsed negative value such as -2 fails this check.
                    double.TryParse(pointSizeStr, out pointSize);
                    if (pointSize > -1)
                    {
                        PointSize = pointSize;
                    }
                    else
                    {
                        success = false;
                    }
                }

                if (success)
                {
                    string orientAngleStr = node.ChildNodes[0].Attributes[2].Value.ToString();
                    double orientAngle = -1;
                    double.TryParse(orientAngleStr, out orientAngle);
                    // Negative angles such as -45 are accepted; only NaN fails the whole read, and
                    // after that the style flag and colour are not read.
                    if (!double.IsNaN(orientAngle))
                    {
                        OrientationAngle = orientAngle;
                    }
                    else
                    {
                        success = false;
                    }
                }

                if (success)
                {
                    string styleFlagStr = node.ChildNodes[0].Attributes[3].Value.ToString();
                    int styleFlag = -1;
                    // As with point size, an unparseable flag becomes 0, which is accepted, while
                    // a parsed negative number fails.
                    int.TryParse(styleFlagStr, out styleFlag);
                    if (styleFlag > -1)
                    {
                        StyleFlag = styleFlag;
                    }
                    else
                    {
                        success = false;
                    }
                }

                // The colour is read only if every earlier step succeeded. node.FirstChild is the
                // same node as ChildNodes[0], so the colour comes from that node's first child.
                success = success ? _ForeColor.ReadXML(node.FirstChild.ChildNodes[0]) : success;
            }
            catch (Exception)
            {
                return false;
            }

            return success;
        }

        public virtual bool WriteXML(XmlNode node, string nodeName)
        {
            m_XMLName = "Font";
            // This order matches the attribute indexes 0 to 3 that ReadXML reads back.
            m_XMLWriteOrder = new string[] { "FontName", "PointSize", "OrientationAngle", "StyleFlag" };

            XmlNode node2 = node;

            // An empty nodeName writes straight into node. Otherwise a new child element with that
            // name is appended and written into.
            if (nodeName != "")
            {
                XmlDocument doc = node.OwnerDocument;
                node2 = doc.CreateNode(XmlNodeType.Element, nodeName, null);
                node.AppendChild(node2);
            }

            bool success = base.WriteXML(node2);
            // The colour is written only when the base write succeeded, as a fore_color child of
            // the same element.
            success = success ? _ForeColor.WriteXML(node2, "fore_color") : success;

            return success;
        }
    }
}
