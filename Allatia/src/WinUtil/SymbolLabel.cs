using System.Drawing;
using System.Windows.Forms;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A label that paints a plot symbol in ForeColor on BackColor.
    /// </summary>
    public class SymbolLabel : Label
    {
        private M_SymbolType m_Symbol = M_SymbolType.NO_SYMBOL;

        public M_SymbolType Symbol
        {
            get { return m_Symbol; }
            set { m_Symbol = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            DrawSymbol(e.Graphics, m_Symbol, ForeColor, ClientRectangle);
        }

        /// <summary>Draws the symbol centred in the rectangle.</summary>
        public static void DrawSymbol(Graphics g, M_SymbolType symbol, Color color, Rectangle bounds)
        {
            int s = System.Math.Min(bounds.Width, bounds.Height) - 8;
            if (s < 4)
                s = 4;
            int cx = bounds.X + bounds.Width / 2;
            int cy = bounds.Y + bounds.Height / 2;
            Rectangle r = new Rectangle(cx - s / 2, cy - s / 2, s, s);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(color, 2))
            using (Brush brush = new SolidBrush(color))
            {
                switch (symbol)
                {
                    case M_SymbolType.SOLID:
                        g.FillRectangle(brush, r);
                        break;
                    case M_SymbolType.CHECKED_SQUARE:
                        g.DrawRectangle(pen, r);
                        g.DrawLines(pen, new Point[] { new Point(r.Left + 2, cy), new Point(cx - 1, r.Bottom - 2), new Point(r.Right - 2, r.Top + 2) });
                        break;
                    case M_SymbolType.CIRCLE:
                        g.DrawEllipse(pen, r);
                        break;
                    case M_SymbolType.DIAMOND:
                        g.DrawPolygon(pen, new Point[] { new Point(cx, r.Top), new Point(r.Right, cy), new Point(cx, r.Bottom), new Point(r.Left, cy) });
                        break;
                    case M_SymbolType.OCTAGON:
                        int q = s / 3;
                        g.DrawPolygon(pen, new Point[] { new Point(r.Left + q, r.Top), new Point(r.Right - q, r.Top), new Point(r.Right, r.Top + q), new Point(r.Right, r.Bottom - q),
                            new Point(r.Right - q, r.Bottom), new Point(r.Left + q, r.Bottom), new Point(r.Left, r.Bottom - q), new Point(r.Left, r.Top + q) });
                        break;
                    case M_SymbolType.PLUS:
                        g.DrawLine(pen, cx, r.Top, cx, r.Bottom);
                        g.DrawLine(pen, r.Left, cy, r.Right, cy);
                        break;
                    case M_SymbolType.XCROSS:
                        g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                        g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                        break;
                    case M_SymbolType.ASTERISK:
                        g.DrawLine(pen, cx, r.Top, cx, r.Bottom);
                        g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                        g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                        break;
                    case M_SymbolType.STAR:
                        PointF[] star = new PointF[10];
                        for (int i = 0; i < 10; i++)
                        {
                            double angle = System.Math.PI * (i / 5.0 - 0.5);
                            double radius = (i % 2 == 0 ? s : s * 0.4) / 2.0;
                            star[i] = new PointF((float)(cx + radius * System.Math.Cos(angle)), (float)(cy + radius * System.Math.Sin(angle)));
                        }
                        g.FillPolygon(brush, star);
                        break;
                    case M_SymbolType.Line:
                        g.DrawLine(pen, bounds.Left + 3, cy, bounds.Right - 3, cy);
                        break;
                }
            }
        }
    }
}
