/*
 * Holds the map marker settings for one meter type (type id, symbol key, size, a use flag, label
 * and colour) and draws that marker centred on a point with GDI+. Both public drawAt overloads
 * build a brush and pass it to _drawAt. For keys below FastDrawChar.POINT, _drawAt prints a glyph
 * from the Map Symbols font; for POINT and the keys above it, it fills a rectangle or polygon.
 * DrawDescription makes the same key tests to give a readable name for the chosen shape. The
 * colour reaches XML only through the Argb integer property, not through the Color field itself.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace ALLATIA.Core.SmartGrid
{
    public class MeterTypeSymbol
    {
        /// <summary>
        /// Matched by StyleInfoPair.LoadAction against the caller's meter types; the parameterless
        /// constructor leaves it 0.
        /// </summary>
        public int meterTypeID = 0;

        /// <summary>
        /// symbol type for fast drawing, all are ints
        /// that represent a character in map symbols or 
        /// a fake char for fast drawing
        /// </summary>
        public int symbolKey = 70; // square
        /// <summary>
        /// Used in _drawAt both as the side of the square box around the point and as the font em
        /// size; 8 gives a box reaching 4 units either side of (x, y).
        /// </summary>
        public double symbolSize = 8; // display size

        /// <summary>
        /// member that controls uses
        /// </summary>
        public bool use = true;

        [System.NonSerialized]
        public string Label = ""; // name

        /// <summary>
        /// Colors
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color colour = System.Drawing.Color.GreenYellow;
        /// <summary>
        /// Serialized in place of colour under the element name Color. The getter returns the
        /// packed ARGB value. The setter drops whatever alpha it is given and stores an opaque
        /// colour, so 0x80FF0000 loads back as 0xFFFF0000.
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
        /// XmlSerializer needs a parameterless constructor; every field keeps its declared default.
        /// </summary>
        public MeterTypeSymbol(){}
        public MeterTypeSymbol(int m)
        {
            meterTypeID = m;
        }

        /// <summary>
        /// StyleInfoPair.LoadAction calls this to make a size-8 square entry for meter types with
        /// no saved entry; Label and colour keep their defaults.
        /// </summary>
        public MeterTypeSymbol(int typeID, int symbolKey, double symbolSize, bool use)
        {
            meterTypeID = typeID;
            this.symbolKey = symbolKey;
            this.symbolSize = symbolSize;
            this.use = use;
        }

        /// <summary>
        /// Draws with the stored colour; the other overload lets a caller draw in another colour
        /// without changing the object.
        /// </summary>
        public void drawAt(Graphics g, float x, float y)
        {
            drawAt(g, x, y, colour);
        }

        public void drawAt(Graphics g, float x, float y, System.Drawing.Color theColor)
        {
            float sz = (float)symbolSize;
            // The brush is created for each call and disposed once _drawAt returns.
            SolidBrush brush = new SolidBrush(theColor);

            _drawAt(g, x, y, sz, brush);

            brush.Dispose();
        }

        private void _drawAt(Graphics g, float x, float y,
               float sz, SolidBrush b)
        {
            // Keys below POINT pick a font glyph, POINT itself fills a square, and keys above
            // POINT pick a polygon; a key above POINT that matches none of the shapes below draws
            // nothing.
            if (symbolKey < (int)FastDrawChar.POINT)
            {
                // The glyph's code point is the key plus one, so key 35 prints code point 36; a
                // key below -1 gives a negative code point, and ConvertFromUtf32 throws.
                string character = char.ConvertFromUtf32( symbolKey+1);
                StringFormat format = new StringFormat( );
                format.Alignment = StringAlignment.Center;

                Font drawFont = new Font("Map Symbols", sz);

                // The text box is sz by sz and centred on (x, y); the StringFormat centres the
                // glyph horizontally only.
                RectangleF rect = new RectangleF(x - sz / 2, y - sz / 2, sz, sz);
                g.DrawString(character, drawFont, b, rect, format);
            }
            else
            {
                float hsz = sz / 2;

                if (symbolKey == (int)FastDrawChar.POINT)
                {
                    RectangleF rect = new RectangleF(x - sz / 2, y - sz / 2,
                       sz, sz);
                    g.FillRectangle(b, rect);
                }
                if (symbolKey > (int)FastDrawChar.POINT)
                {
                    // Inset of the octagon's flat sides, 22% of the size: sz = 8 gives ovl = 1.76
                    // against a half-size of 4. That ratio is close to the 0.207 of a regular
                    // octagon.
                    float ovl = sz * 0.22f;
                    // p0 is the centre. p1 to p4 are the mid-points of the bottom, top, right and
                    // left edges of the sz box, and p5 to p8 its bottom-left, top-left,
                    // bottom-right and top-right corners, with y growing downward as in GDI+.
                    PointF p0 = new PointF(x, y);
                    PointF p1 = new PointF(x, y + hsz);
                    PointF p2 = new PointF(x, y - hsz);
                    PointF p3 = new PointF(x + hsz, y);
                    PointF p4 = new PointF(x - hsz, y);
                    PointF p5 = new PointF(x - hsz, y + hsz);
                    PointF p6 = new PointF(x - hsz, y - hsz);
                    PointF p7 = new PointF(x + hsz, y + hsz);
                    PointF p8 = new PointF(x + hsz, y - hsz);

                    if (symbolKey == (int)FastDrawChar.SQUARE)
                    {
                        RectangleF rect = new RectangleF(x - sz / 2, y - sz / 2,
                            sz, sz);
                        g.FillRectangle(b, rect);
                    } //square
                    else if (symbolKey == (int)FastDrawChar.DIAMOND)
                    {
                        PointF[] corners = { p1, p3, p2, p4 };
                        g.FillPolygon(b, corners);
                    }
                    else if (symbolKey == (int)FastDrawChar.VARROW)
                    {
                        // Two triangles that meet at the centre, one resting on the bottom edge
                        // and one on the top edge.
                        PointF[] corners = { p7, p5, p0 };
                        PointF[] corners2 = { p8, p6, p0 };
                        g.FillPolygon(b, corners);
                        g.FillPolygon(b, corners2);
                    }
                    else if (symbolKey == (int)FastDrawChar.HARROW)
                    {
                        PointF[] corners = { p7, p8, p0 };
                        PointF[] corners2 = { p6, p5, p0 };
                        g.FillPolygon(b, corners);
                        g.FillPolygon(b, corners2);
                    }

                    else if (symbolKey == (int)FastDrawChar.UARROW)
                    {
                        // Base on the bottom edge, apex at the top mid-point; the DARROW branch
                        // below flips it.
                        PointF[] corners = { p7, p5, p2 };
                        g.FillPolygon(b, corners);
                    }

                    else if (symbolKey == (int)FastDrawChar.DARROW)
                    {
                        PointF[] corners = { p8, p6, p1 };
                        g.FillPolygon(b, corners);
                    }

                    else if (symbolKey == (int)FastDrawChar.LARROW)
                    {
                        // Base on the left edge, apex at the right mid-point; the RARROW branch
                        // below mirrors it so the apex sits at the left mid-point.
                        PointF[] corners = { p5, p6, p3 };
                        g.FillPolygon(b, corners);
                    }
                    else if (symbolKey == (int)FastDrawChar.RARROW)
                    {
                        PointF[] corners = { p7, p8, p4 };
                        g.FillPolygon(b, corners);
                    }
                    else if (symbolKey == (int)FastDrawChar.OCTAGON)
                    {
                        // Eight vertices set in by ovl from each corner. They are listed clockwise
                        // on screen, starting on the right edge just below centre.
                        PointF pA = new PointF(x + hsz, y + ovl);
                        PointF pB = new PointF(x + ovl, y + hsz);
                        PointF pC = new PointF(x - ovl, y + hsz);
                        PointF pD = new PointF(x - hsz, y + ovl);
                        PointF pE = new PointF(x - hsz, y - ovl);
                        PointF pF = new PointF(x - ovl, y - hsz);
                        PointF pG = new PointF(x + ovl, y - hsz);
                        PointF pH = new PointF(x + hsz, y - ovl);
                        PointF[] corners = { pA, pB, pC, pD, pE, pF, pG, pH };
                        g.FillPolygon(b, corners);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same comparisons as _drawAt. Keys above POINT that match no shape return an
        /// empty string, and these are the same keys that draw nothing.
        /// </summary>
        public string DrawDescription()
        {
            if (symbolKey < (int)FastDrawChar.POINT) return "Symbol from Map Symbols font";
            if (symbolKey == (int)FastDrawChar.POINT) return "Fast drawing point";
            if (symbolKey == (int)FastDrawChar.SQUARE) return "Fast drawing square";
            if (symbolKey == (int)FastDrawChar.DIAMOND) return "Fast drawing diamond";
            if (symbolKey == (int)FastDrawChar.VARROW) return "Fast drawing triangle pair N/S";
            if (symbolKey == (int)FastDrawChar.HARROW) return "Fast drawing triangle pair E/W";
            if (symbolKey == (int)FastDrawChar.UARROW) return "Fast drawing triangle North";
            if (symbolKey == (int)FastDrawChar.DARROW) return "Fast drawing triangle South";
            if (symbolKey == (int)FastDrawChar.LARROW) return "Fast drawing triangle East";
            if (symbolKey == (int)FastDrawChar.RARROW) return "Fast drawing triangle West";
            if (symbolKey == (int)FastDrawChar.OCTAGON) return "Fast drawing octagon";
            return "";
        }
    }
}
