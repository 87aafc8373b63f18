/*
 * Describes one status class on the map (label, visibility, colour, size and symbol key) and draws
 * its marker centred on a point. drawAt skips drawing when show is false. Otherwise it builds a
 * brush in the caller's colour and hands it to _drawAt. _drawAt uses the same key scheme as
 * MeterTypeSymbol: a Map Symbols font glyph below FastDrawChar.POINT, a filled square at POINT,
 * and filled polygons above it. StyleInfoPair keeps lists of these objects and rebuilds or
 * reorders them when it loads saved styles; the colour reaches XML only through the Argb property.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace ALLATIA.Core.SmartGrid
{
    public class StatusDisplay
    {

        /// <summary>
        /// Status note text
        /// </summary>
        public string label = "none";
        /// <summary>
        /// Show this note
        /// </summary>
        public bool show = true;
        /// <summary>
        /// Color
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color colour = System.Drawing.Color.Chocolate;
        /// <summary>
        /// Size of status symbol
        /// </summary>
        public double size = 10;
        /// <summary>
        /// Map font char
        /// </summary>
        public int symbol = (int)FastDrawChar.DIAMOND;

        /// <summary>
        /// XmlSerializer needs this constructor; it leaves label "none", show true, size 10 and the
        /// diamond key.
        /// </summary>
        public StatusDisplay() { }

        /// <summary>
        /// Leaves show true, size 10 and the diamond key; StyleInfoPair.LoadAction uses this for
        /// its ten default entries.
        /// </summary>
        public StatusDisplay(string init, System.Drawing.Color col)
        { label = init; colour = col; }

        public StatusDisplay(string init, System.Drawing.Color col, bool sh)
        { label = init; colour = col; show = sh; }

        /// <summary>
        /// Saved as the Color element. Reading it back forces alpha to 255, so any transparency in
        /// colour is lost over a save and load.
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
        /// The colour comes from the caller, not from the colour field, so the stored colour is
        /// used only if the caller passes it in.
        /// </summary>
        public void drawAt(Graphics g, float x, float y, System.Drawing.Color theColor)
        {
            if (!show) return;
            float sz = (float)size;
            // The brush is created for each call and disposed after _drawAt returns.
            SolidBrush brush = new SolidBrush(theColor);

            _drawAt(g, x, y, sz, brush);

            brush.Dispose();
        }

        private void _drawAt(Graphics g, float x, float y,
                       float sz, SolidBrush b)
        {

            // Copied once into a local, so every branch below tests the same value.
            int key = symbol;
            // Below POINT the key picks a font glyph at code point key + 1 (key 10 prints code
            // point 11). POINT fills a square. Above POINT the shape branches run, and a key that
            // matches none of them draws nothing.
            if (key < (int)FastDrawChar.POINT)
            {
                string character = char.ConvertFromUtf32(key+1);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;

                Font drawFont = new Font("Map Symbols", sz);

                // A box sz wide and high, centred on (x, y); the format centres the glyph
                // horizontally only.
                RectangleF rect = new RectangleF(x - sz / 2, y - sz / 2, sz, sz);
                g.DrawString(character, drawFont, b, rect, format);
            }
            else
            {
                float hsz = sz / 2.0f;

                if (key == (int)FastDrawChar.POINT)
                {
                    RectangleF rect = new RectangleF(x - sz / 2, y - sz / 2,
                       sz, sz);
                    g.FillRectangle(b, rect);
                }
                if (key > (int)FastDrawChar.POINT)
                {
                    // With the default size 10, hsz is 5 and ovl is 2.2, so each flat octagon side
                    // is 4.4 long.
                    float ovl = sz * 0.22f;
                    // p0 is the centre, p1 to p4 the bottom, top, right and left mid-points, and
                    // p5 to p8 the bottom-left, top-left, bottom-right and top-right corners, with
                    // y growing downward.
                    PointF p0 = new PointF(x, y);
                    PointF p1 = new PointF(x, y + hsz);
                    PointF p2 = new PointF(x, y - hsz);
                    PointF p3 = new PointF(x + hsz, y);
                    PointF p4 = new PointF(x - hsz, y);
                    PointF p5 = new PointF(x - hsz, y + hsz);
                    PointF p6 = new PointF(x - hsz, y - hsz);
                    PointF p7 = new PointF(x + hsz, y + hsz);
                    PointF p8 = new PointF(x + hsz, y - hsz);


                    if (key == (int)FastDrawChar.SQUARE)
                    {
                        RectangleF rect = new RectangleF(x - sz / 2, y - sz / 2,
                            sz, sz);
                        g.FillRectangle(b, rect);
                    } //square
                    else if (key == (int)FastDrawChar.DIAMOND)
                    {
                        // Vertices at the bottom, right, top and left mid-points.
                        PointF[] corners = { p1, p3, p2, p4 };
                        g.FillPolygon(b, corners);
                    }
                    else if (key == (int)FastDrawChar.VARROW)
                    {
                        PointF[] corners = { p7, p5, p0 };
                        PointF[] corners2 = { p8, p6, p0 };
                        g.FillPolygon(b, corners);
                        g.FillPolygon(b, corners2);
                    }
                    else if (key == (int)FastDrawChar.HARROW)
                    {
                        // Two triangles that meet at the centre, one on the right edge and one on
                        // the left edge.
                        PointF[] corners = { p7, p8, p0 };
                        PointF[] corners2 = { p6, p5, p0 };
                        g.FillPolygon(b, corners);
                        g.FillPolygon(b, corners2);
                    }

                    else if (key == (int)FastDrawChar.UARROW)
                    {
                        PointF[] corners = { p7, p5, p2 };
                        g.FillPolygon(b, corners);
                    }

                    else if (key == (int)FastDrawChar.DARROW)
                    {
                        PointF[] corners = { p8, p6, p1 };
                        g.FillPolygon(b, corners);
                    }

                    else if (key == (int)FastDrawChar.LARROW)
                    {
                        // Apex at the right mid-point; the RARROW branch puts its apex at the left
                        // mid-point instead.
                        PointF[] corners = { p5, p6, p3 };
                        g.FillPolygon(b, corners);
                    }
                    else if (key == (int)FastDrawChar.RARROW)
                    {
                        PointF[] corners = { p7, p8, p4 };
                        g.FillPolygon(b, corners);
                    }
                    else if (key == (int)FastDrawChar.OCTAGON)
                    {
                        // Eight vertices set in by ovl from each corner, running clockwise on
                        // screen from the right edge.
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
    }
}
