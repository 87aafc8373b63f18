/*
 * Draws a chart of link fade in dB against K-earth curvature for a main and a diversity signal
 * path, read from a file into a KFactorDataSet when the dialog is built. PaintAction does all the
 * drawing into a given rectangle, so the same code serves the on-screen panel's Paint event and
 * the printer's PrintPage callback. It first sets the shared fields deMarginCR, XRange and YRange,
 * and ScaleX, ScaleY and the axis helpers read them, so those helpers give correct coordinates
 * only after PaintAction has set them for the current surface. The pens, font and string format
 * are disposed when the form closes.
 */
namespace BraleVio
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Printing;
    using System.Collections.Generic;
    
    public partial class KFactorPlotterDialog : Form
    {
        const int margin = 22;
        const int VAxisWidth = 80;
        const int HAxisHeight = 85;

        Boolean isLandscape = false;
        
        Font drawFont = new Font ("Arial", 13);

        Pen bluePen  = new Pen(Color.Blue , 1);
        Pen rPen     = new Pen(Color.Red  , 1);
        Pen gPen     = new Pen(Color.Green, 1);
        Pen blackPen = new Pen(Color.Black, 1);
        Pen silverPen= new Pen(Color.Silver, 1);

        StringFormat drawFormat = new StringFormat (StringFormatFlags.DirectionVertical);
        
        int XRange, YRange;
        Rectangle deMarginCR;
        
        KFactorDataSet kd = new KFactorDataSet();

        /// <summary>
        /// Fixed plot window: x runs from 0 (xbot's default) to 3, and y from -30 dB up to 1 dB.
        /// </summary>
        double xbot, xtop = 3.0;
        double ytop = 1.0, ybot = -30.0;

        string label_Y = "Link Fade (dB)";
        string label_X = "K-Earth Curvature";
        
        string legend1 = "Main signal path";
        string legend2 = "Diversity signal path";

        public KFactorPlotterDialog(string path)
        {
            InitializeComponent();
            if (kd.Read(path))
            {
                this.Text = kd.theLabel;
            }
        }

        /// <summary>
        /// Maps a curvature value to a pixel column right of the vertical axis strip; with XRange
        /// 700, x = 1.5 gives 0.5 * 700 + 80 = 430.
        /// </summary>
        float ScaleX (double x)
        {
            double per = (x - xbot)/(xtop-xbot);
            return (float) per * XRange + VAxisWidth;
        }
        
        /// <summary>
        /// Pixel rows grow downward, so ytop maps to row 0 and ybot maps to YRange, which is the
        /// row of the horizontal axis.
        /// </summary>
        float ScaleY  (double y)
        {
            double per = ( y - ybot) / (ytop - ybot);
            return (float) (1 - per) * YRange;
        }
        
        void DrawHLine(Graphics g, double y)
        {
            float ny = ScaleY(y);
            g.DrawLine(blackPen, VAxisWidth , ny, deMarginCR.Width , ny);
        }

        void DrawVLine(Graphics g, double x)
        {
            float nx = ScaleX(x);
            // Vertical grid lines start at the 0 dB row, not at ytop, and run down to the
            // horizontal axis.
            float ny = ScaleY(0);
          
            g.DrawLine(blackPen, nx, ny, nx, deMarginCR.Height - HAxisHeight);
        }
        
        void DrawHTic(Graphics g, double y, int sz)
        {
            float ny = ScaleY(y);
            g.DrawLine(silverPen, VAxisWidth- sz, ny, VAxisWidth + sz, ny);
        }

        void DrawVTic(Graphics g, double x, int sz)
        {
            float nx = ScaleX(x);
            float dsz = sz/2f;
            // Ticks are centred on a fixed row 80 pixels above the bottom of the bordered
            // rectangle.
            float y = deMarginCR.Height - 80f;
            g.DrawLine(silverPen, nx, y + dsz, nx, y - dsz);
        }
        
        void DrawVAxisLabel(Graphics g, double y)
        {
            float ny = ScaleY(y);
            ny -= 10;
            g.DrawString(y.ToString(), drawFont, Brushes.Black, new Point (40, (int)ny));
        }
        
        void DrawHAxisLabel(Graphics g, double x)
        {
            float nx = ScaleX(x);
            nx -= 20;
            int ny = deMarginCR.Height - 60;
            string str = string.Format("{0:0.00}", x);
            g.DrawString(str, drawFont, Brushes.Black, new Point (((int)nx ), ny));
        }

        void DrawStringLabel(Graphics g, string val, int x, int y)
        {
            g.DrawString (val, drawFont, Brushes.Black, new Point (x, y));
        }
        
        void DrawStringLabelVertical(Graphics g, string val, int x, int y)
        {
            g.DrawString (val, drawFont, Brushes.Black, x, y, drawFormat );
        }
        
        void DrawStringLegend(Graphics g, string legendString, Pen legendPen, int x, int y, int lineLocationX, int lineLength)
        {
            DrawStringLabel(g, legendString, x, y);
            g.DrawLine(legendPen, lineLocationX, y + 10, lineLocationX + lineLength, y + 10);
        }
        
        /// <summary>
        /// Shifts every RSSI in the list so that its maximum becomes 0 dB, then draws the curve.
        /// The shift is made in place, but a second call finds a maximum of 0 and changes nothing,
        /// so repainting is stable. The list must hold at least one entry.
        /// </summary>
        public void KPlot(Graphics g, List<Kfactor> klist, Pen aPen)
        {
            float ny = ScaleY(ybot);
            double max = klist[0].RSSI;
            
            for (int i = 1; i < klist.Count; i++)
            {
                if (max < klist[i].RSSI)
                {
                    max = klist[i].RSSI;
                }
            }
            for (int i = 0; i < klist.Count; i++)
            {
                klist[i].RSSI -= max;
            }
            
            float nx1 = ScaleX(klist[0].kval);
            float ny1 = ScaleY(klist[0].RSSI);
            for (int i = 1; i < klist.Count; i++)
            {
                float nx2 = ScaleX(klist[i].kval);
                float ny2 = ScaleY(klist[i].RSSI);
                // ny is the axis row; a larger row means a lower value. A segment fully above the
                // axis is drawn whole, one that crosses it is cut at the axis, and one fully below
                // is skipped.
                if (ny1 < ny && ny2 < ny)
                {
                  g.DrawLine(aPen, nx1, ny1, nx2, ny2);
                }
                else if (ny1 > ny && ny2 < ny)
                {
                  // Linear interpolation to the axis row: with ny1 = 500, ny2 = 300 and ny = 400,
                  // per = 0.5, so the drawn segment starts midway, at row 400.
                  float per = (ny - ny2) / (ny1 - ny2);
                  float ny1_1 = (1 - per) * ny2 + per * ny1;
                  float nx1_1 = (1 - per) * nx2 + per * nx1;
                  g.DrawLine(aPen, nx1_1, ny1_1, nx2, ny2);
                }
                else if (ny1 < ny && ny2 > ny)
                {
                  float per = ( ny - ny1) / (ny2 - ny1);
                  float ny2_1 = (1.0f - per) * ny1 + per * ny2;
                  float nx2_1 = (1.0f - per) * nx1 + per * nx2;
                  g.DrawLine(aPen, nx1, ny1, nx2_1, ny2_1);
                }
                
                nx1 = nx2;
                ny1 = ny2;
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            
            PaintAction(g, panel1.ClientRectangle);
        }

        private void PaintAction(Graphics g, Rectangle crect)
        {
            // The whole area is filled white before it is shrunk by the margin, so the border and
            // the plot sit inside a white frame.
            deMarginCR = crect;
            
            g.FillRectangle (Brushes.White, deMarginCR);

            deMarginCR.Height -= margin;
            deMarginCR.Width  -= margin;
            
            g.DrawRectangle(blackPen, deMarginCR);


            // The plot area is what remains after the bottom axis strip and the left axis strip
            // are taken off.
            YRange = deMarginCR.Height- HAxisHeight;
            XRange = deMarginCR.Width- VAxisWidth;
            
            DrawStringLabelVertical(g, label_Y, 5, deMarginCR.Height - 250);
            DrawStringLabel(g, label_X, 450, deMarginCR.Height - 30);
            
            DrawStringLegend(g, legend1, rPen,  30, deMarginCR.Height - 30, 160, 40);
            DrawStringLegend(g, legend2, gPen, 230, deMarginCR.Height - 30, 390, 40);
          
            
            // At least two points are needed for one segment. The diversity curve is drawn first
            // so that the main curve is painted over it.
            if (kd.kfactors_div.Count > 1)
            {
                KPlot(g, kd.kfactors_div, gPen);
            }
            if (kd.kfactors.Count > 1)
            {
                KPlot(g, kd.kfactors, rPen);
            }
 
          // The bound of -30.1 rather than -30 keeps the tick at -30 despite floating-point drift.
          for (double y = 0; y > -30.1; y -= 1.0)
              DrawHTic(g, y, 12);

          for (double y = 0; y > -31.0; y -= 5.0)
          {
              DrawVAxisLabel(g, y);
              DrawHLine(g, y);
          }

          // A step of 0.33334 gives nine lines, from 0 to about 2.667. The ninth step reaches
          // 3.00006, which fails the test, so no line is drawn at 3.
          for (double x = 0; x < 3.0; x += 0.33334)
          {
              DrawHAxisLabel(g,x);
              DrawVLine(g,x);
          }
          
          // This gives 29 ticks, from 0.1 to 2.9. The bound of 2.999 stops the loop even when the
          // accumulated value falls just below 3.
          for (double x = 0.1; x < 2.999; x += 0.1)
              DrawVTic(g, x, 20);
        }

        private void KFactorPlotterDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The drawing resources live as long as the form and are released only here.
            drawFont.Dispose();
            bluePen.Dispose();
            rPen.Dispose();
            gPen.Dispose();
            blackPen.Dispose();
            silverPen.Dispose();
            drawFormat.Dispose();
        }

        private void KFactorPlotterDialog_Load(object sender, EventArgs e)
        {
            // Printing is disabled up front when the system reports no printers.
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("No installed printers are found!");
                butPrint.Enabled = false;
            }
        }

        private void KFactorPlotterDialog_Resize(object sender, EventArgs e)
        {
            panel1.Invalidate();
        }
        
        public void  pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // The page rectangle is built from the printable area less a small margin. Width and
            // height are swapped for landscape pages, so PaintAction lays the chart out across the
            // longer side.
            System.Drawing.RectangleF area = ev.PageSettings.PrintableArea;
            int marg = 8;
            
            Rectangle pcrect = new Rectangle(marg, marg, (int)area.Width - marg, (int)area.Height - marg);
            if (isLandscape == true)
                pcrect = new Rectangle(marg, marg, (int)area.Height - marg, (int)area.Width - marg);

            Graphics g= ev.Graphics;
            PaintAction(g, pcrect);
        }

        private void butPrint_Click(object sender, EventArgs e)        
        {
            PrintDocument printDocument1 = new PrintDocument();
            printDocument1.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            
            PrintDialog pdialog = new PrintDialog();

            pdialog.AllowSomePages = false;
            pdialog.ShowHelp = true;
            DialogResult res = pdialog.ShowDialog();            
            
            // The chosen settings are copied even if the dialog is cancelled, but printing happens
            // only on OK.
            printDocument1.PrinterSettings = pdialog.PrinterSettings;

            if (res == DialogResult.OK)
            {
                // The orientation is stored before Print so that pd_PrintPage can read it during
                // the print callbacks.
                isLandscape = printDocument1.DefaultPageSettings.Landscape;
                printDocument1.Print();
            }
            
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
