/*
 * One threshold of a colour map: a numeric Value, a symbol and a colour, with the colour exposed
 * to XmlSerializer as a packed ARGB int in a Color element.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

namespace ALLATIA.Core.ALLATIAColor
{
    public class ALLATIAColorMapEntry
    {
        public M_SymbolType SymbolEntry
        {
            get;
            set;
        }
        public double Value
        {
            get;
            set;
        }

        [XmlIgnore()]
        public System.Drawing.Color Color
        {
            get;
            set;
        }

        [XmlElement("Color")]
        public int Argb
        {
            get
            {
                return Color.ToArgb();
            }
            // Alpha from the packed value is replaced with 255, so every colour set this way is
            // opaque.
            set
            {
                System.Drawing.Color color = System.Drawing.Color.FromArgb(value);
                Color = System.Drawing.Color.FromArgb(255, color);
            }
        }

        public ALLATIAColorMapEntry()
        {
            Value = 0;
            SymbolEntry = M_SymbolType.SOLID;
            Color = System.Drawing.Color.FromArgb(255, 1, 1, 1);
        }

        public void setColor(int r, int g, int b)
        {
            // FromArgb throws for any channel outside 0..255.
            Color = System.Drawing.Color.FromArgb(r, g, b);
        }
    }
}
