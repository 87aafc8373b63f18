using System.Drawing;
using System.Xml.Serialization;

namespace ALLATIA.Core.SmartGrid
{
    /// <summary>
    /// One marker written to the MIF export. size and symbol are stored as given and are not
    /// checked here.
    /// </summary>
    public class MifSymbol
    {
        /// <summary>
        /// symbol sizes for points
        /// </summary>
        public int size = 20;

        /// <summary>
        /// symbol types for points, font symbol codes are better, maybe in the future we can
        /// can create an enumeration here
        /// </summary>
        public int symbol = 44;
        public string label = "";
        public bool show = true;

        /// <summary>
        /// Colors
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color colour = System.Drawing.Color.Chocolate;

        public MifSymbol(){}

        public MifSymbol(int sz, int sy, System.Drawing.Color c, string s)
        {
            size = sz;
            symbol = sy;
            colour = c;
            label = s;
        }
        /// <summary>
        /// Stored as ARGB in XML, and loaded as fully opaque.
        /// </summary>
        [XmlElement("Color")]
        public int Argb
        {
            get { return (colour.ToArgb()); }
            set
            {
                System.Drawing.Color c = System.Drawing.Color.FromArgb(value);
                colour = System.Drawing.Color.FromArgb(255, c);
            }
        }//externalize color

        /// <summary>
        /// Packs RGB as R*65536 + G*256 + B with no alpha. For example, Red (255,0,0) gives
        /// 16711680.
        /// </summary>
        public int getMIFColorAsInt()
        {
            return ((colour.B) + 256 * ((colour.G) + 256 * (colour.R)));
        }
    }
}
