using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AMeshModel;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;


namespace meshPlotter
{
    public class meshPlot
    {

        /// <summary>
        /// Pixels taken off both width and height of the client rectangle before scaling, so an
        /// 800x600 client maps onto a 798x598 plot.
        /// </summary>
        const int margin = 2;
        /// <summary>
        /// Axis sizes are zero, so tics and axis labels sit on the bottom edge of the plot rather
        /// than in a reserved strip.
        /// </summary>
        public const int VAxisWidth = 0;
        public const int HAxisHeight = 0;

        /// <summary>
        /// Pixel width and height that a full longitude or latitude span maps onto; both stay zero
        /// until SetupXYRange runs, which puts every scaled point at the left or top edge.
        /// </summary>
        private int XRange;
        private int YRange;

        /// <summary>
        /// Client rectangle minus the margin; it keeps the client's X and Y and is what the border
        /// and the line and tic helpers measure against.
        /// </summary>
        private Rectangle deMarginCR;

        /// <summary>
        /// World window: x is longitude and y is latitude, with bot the minimum and top the maximum
        /// as given to SetBounds.
        /// </summary>
        private double xtop;
        private double ytop;
        private double xbot;
        private double ybot;

        /// <summary>
        /// Takes the lower-left corner first (x1 = min longitude, y1 = min latitude) and the
        /// upper-right second; if a min equals its max, the later scaling divides by zero in
        /// doubles and yields infinity or NaN.
        /// </summary>
        public void SetBounds(double x1, double y1, double x2, double y2) 
        {
            xbot = x1;
            ybot = y1;
            xtop = x2;
            ytop = y2;
        } 
        
        /// <summary>
        /// Longitude bounds become the x range and latitude bounds the y range, matching the first
        /// overload's order.
        /// </summary>
        public void SetBounds(LatLngBounds lb)
        {
            xbot = lb.lngMin;
            ybot = lb.latMin;
            xtop = lb.lngMax;
            ytop = lb.latMax;
        }



        /// <summary>
        /// Absolute value, so the result is positive even if the bounds were given with max below
        /// min.
        /// </summary>
        public double getLatWidth()
        {
            return Math.Abs(ytop - ybot);
        }
        public double getLngWidth()
        {
            return Math.Abs(xtop - xbot);
        }


        /// <summary>
        /// ScaleX converts lat/long position to pixel positions in the plot. 
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        /// 
        internal float ScaleX(double x)
        {
           
            // Fraction of the way across the longitude window; for xbot -100, xtop -90 and x -95
            // it is 0.5, and with XRange 798 the result is pixel 399. Values outside the window
            // give pixels off the plot.
            double range = (x - xbot) / (xtop - xbot);
            return (float) range * XRange + 0;
        }

        internal float ScaleY(double y)
        {

            // Latitude grows upward but pixels grow downward, so the fraction is flipped: ybot 40,
            // ytop 50, y 47.5 gives 0.75 and a pixel at a quarter of YRange from the top.
            double range = (y - ybot) / (ytop - ybot);
            return (float) (1 - range) * YRange;
        }

        /// <summary>
        /// Inverse of ScaleX and ScaleY for a mouse position in plot pixels; X 0 maps to xbot and Y
        /// 0 to ytop. The returned point takes latitude first, then longitude.
        /// </summary>
        internal LatLongPt getPtFromMouse(int X, int Y)
        {

            double longi = xbot + X * (xtop - xbot) / XRange;
            double lati = ytop - Y * (ytop - ybot) / YRange;


            return new LatLongPt(lati, longi);
        }


        /// <summary>
        /// A new black pen is made per call, and the line spans from the left edge to the margined
        /// width at the scaled latitude.
        /// </summary>
        private void DrawHLine(Graphics g, double y)
        {
            float yf = ScaleY(y);
          
                g.DrawLine(new Pen(Color.Black, 1), 0, yf, deMarginCR.Width, yf);
        }

        private void DrawVLine(Graphics g, double x)
        {
            float xf = ScaleX(x);
            g.DrawLine(new Pen(Color.Black, 1), xf, 0, xf, deMarginCR.Height);
        }

        /// <summary>
        /// The tic runs from -sz to +sz pixels horizontally, so it straddles the left edge of the
        /// surface.
        /// </summary>
        private void DrawHTic(Graphics g, double y, int sz)
        {
            float yf = ScaleY(y);
            g.DrawLine(new Pen(Color.Silver, 1), -sz, yf, sz, yf);
        }

        /// <summary>
        /// The tic is centred vertically on the bottom of the margined rectangle, half its size
        /// above and half below.
        /// </summary>
        private void DrawVTic(Graphics g, double x, int sz)
        {
            float xf = ScaleX(x);
            float sz2 = sz / 2f;
            float height = deMarginCR.Height - HAxisHeight;
            g.DrawLine(new Pen(Color.Silver, 1), xf, height + sz2, xf, height - sz2);
        }


        /// <summary>
        /// The label is lifted 10 pixels so its text sits around the line it marks; the value is
        /// printed with the default double format.
        /// </summary>
        private void DrawVAxisLabel(Graphics g, double y)
        {
            float yf = ScaleY(y);
            yf -= 10;
            string label = y.ToString();
            g.DrawString(label, new Font("Arial", 13), Brushes.Black, new Point(0, (int) yf));
        }
        /// <summary>
        /// The label is shifted 20 pixels left of the tic, printed with two decimals and drawn at
        /// the bottom of the margined rectangle.
        /// </summary>
        private void DrawHAxisLabel(Graphics g, double x)
        {
            float xf = ScaleX(x);
            xf = xf - 20;
            int beef = (int)(deMarginCR.Height - HAxisHeight);
            string label = string.Format("{0:0.00}", x);
            g.DrawString(label, new Font("Arial", 13), Brushes.Black, new Point((int) xf, beef));
         }

        /// <summary>
        /// Black square whose top-left corner, not its centre, is at the scaled point.
        /// </summary>
        private void DrawNoVal(Graphics g, PtResult p, int icon_sz)
        {
            float x = ScaleX(p.longitude);
            float y = ScaleY(p.latitude);
            g.FillRectangle(blackBrush, x, y, icon_sz, icon_sz);
        }//end DrawNoVal.

        /// <summary>
        /// Three-way colouring: an RSSI that is NaN or exactly -3333.33 gets a black square, one
        /// below the threshold a filled red square, and any other an unfilled blue outline. Squares
        /// hang down and right from the scaled point.
        /// </summary>
        private void DrawVal(Graphics g, PtResult p, double threshold, int icon_sz)
        {
            float x = ScaleX(p.longitude);
            float y = ScaleY(p.latitude);

            if (double.IsNaN(p.RSSI) || (p.RSSI == -3333.33))
            {
                g.FillRectangle(blackBrush, x, y, icon_sz, icon_sz);
            }
            else if (p.RSSI < threshold)
            {
                g.FillRectangle(redBrush, x, y, icon_sz, icon_sz);
            }
            else
            {
                g.DrawRectangle(bluePen, x, y, icon_sz, icon_sz);
            }
        }//end DrawVal.

        /// <summary>
        /// Random.Next(255) returns 0 to 254, so no channel reaches full intensity.
        /// </summary>
        Color getRandColor(Random r)
        {
            return Color.FromArgb(r.Next(255), r.Next(255), r.Next(255));
        }

        /// <summary>
        /// Same channel range as getRandColor; the pen has the default width of one pixel.
        /// </summary>
        Pen getRandPen(Random r)
        {
            int R = r.Next(255);
            int G = r.Next(255);
            int B = r.Next(255);

            return new Pen(Color.FromArgb(R, G, B));
        }


        /// <summary>
        /// Shared brushes and pens that DrawNoVal and DrawVal reuse on every point instead of
        /// creating new ones.
        /// </summary>
        private SolidBrush redBrush = new SolidBrush(Color.Red);
        private SolidBrush blackBrush = new SolidBrush(Color.Black);
        private SolidBrush greenBrush = new SolidBrush(Color.Green);
        private Pen bluePen = new Pen(Color.Blue);
        private Pen blackPen = new Pen(Color.Black);

        
            


        /// <summary>
        /// Passing Color.Lime selects colouring by link generation through PenProvider; any other
        /// colour draws every link in that colour at width pwide. A link is drawn when plotAll is
        /// set, or when its first point's transmitter index is above zero and selected in txSelect,
        /// so txSelect must be longer than the largest transmitter index.
        /// </summary>
        internal void DoPlotLinks(Graphics g, List<PtLink> links, Boolean[] txSelect, Color theColor, bool plotAll, int pwide)
        {
            bool singleColorOnly = (theColor != Color.Lime);
            PenProvider p = new PenProvider(1);

            if (links.Count < 1)
                return;

            // The starting pen comes from the first link's generation, wrapped into 0 to 49; for
            // example generation 123 becomes 23 and generation -3 becomes 47.
            int gener = links[0].generation;
            gener = (gener + 50) % 50;
            Pen apen;
            apen = p.GetPen(gener);

            if (singleColorOnly)
            {
                apen = new Pen(theColor, pwide);
            }

            float x1;
            float y1;
            float x2;
            float y2;

            int w;

            foreach (PtLink link in links)
            {
                w = link.pt1.getTxIndex();
                if (plotAll || (  (w > 0) && txSelect[w])) // plot only selected links.
                {
                    x1 = ScaleX(link.pt1.longitude);
                    y1 = ScaleY(link.pt1.latitude);
                    x2 = ScaleX(link.pt2.longitude);
                    y2 = ScaleY(link.pt2.latitude);

                    // For generations 0 to 49 the wrapped value equals the raw one, so a new pen
                    // is fetched only when consecutive drawn links change generation; lists sorted
                    // by generation therefore change pens rarely.
                    if (link.generation != gener)
                    {
                        gener = link.generation;
                        gener = (gener + 50) % 50;
                        if (!singleColorOnly)
                        {
                            apen = p.GetPen(gener, pwide);
                        }
                    } // next link generation has a new color

                    g.DrawLine(apen, x1, y1, x2, y2);
                }//if in selected or 'all' set.
            }//for all links
        }//end DoPlotLinks.



        /// <summary>
        /// Each point whose transmitter is not selected is drawn as a black square; a selected one
        /// is coloured by DrawVal against a threshold of getSensitivity for the meter type list
        /// plus getHedge. For example, a sensitivity of -110 plus a hedge of 5 gives -105, so an
        /// RSSI of -108 is drawn red. txSelect must hold an entry for every transmitter index that
        /// appears.
        /// </summary>
        internal void DoPlot(Graphics g, List<PtResult> results, ModelParameters model, Boolean[] txSelect)
        {
            MeterTypeList mtl = model.meterTypes;

            if (results.Count < 1)
                return;

            // Squares shrink from 2 to 1 pixel once there are more than 15000 points.
            int icon_sz = results.Count > 15000 ? 1 : 2;// trim a pixel for huge plots - they really slow down

            int meterTypeCount = model.meterTypes.Types.Count;
            int mtype = -1;
            double TH;

            foreach (PtResult p in results)
            {
                if (!txSelect[p.getTxIndex()])
                {
                    DrawNoVal(g, p, icon_sz);
                }
                else
                {
                    // A meter type ID past the end of the type list stops the loop, so remaining
                    // points are left undrawn, and one message box names the offending ID
                    // afterwards.
                    if (p.meterTypeID >= meterTypeCount)
                    {
                        mtype = p.meterTypeID;
                        break;
                    }


                    TH = p.getSensitivity(mtl) + model.getHedge();
                    DrawVal(g, p, TH, icon_sz);
                }
            }//end foreach result.
            if (mtype > -1)
                MessageBox.Show("The meter type " + mtype + " exceeds the range of allowed meterTypes.\n Please make sure meterTypes are consistent with meter Points");
        }//end DoPlotPaint.

        /// <summary>
        /// Relies on the scaling already set by an earlier paint. Every result whose meter index
        /// equals focus_id gets six orange ellipses of sizes 2, 5, 8, 11, 14 and 17 pixels, all
        /// with their top-left at the point, so they fan out down and right.
        /// </summary>
        internal void PaintFocusID(object sender, PaintEventArgs e, Rectangle ClientRect, int focus_id, List<PtResult> theResults)
        {
            foreach (PtResult p in theResults)
            {
                if (p.getMeterIndex() == focus_id)
                {
                    float x = ScaleX(p.longitude);
                    float y = ScaleY(p.latitude);

                    Pen p1 = new Pen(Color.Orange, 2.0F);
                    for (int i = 2; i < 19; i += 3)
                    {
                        e.Graphics.DrawEllipse(p1, x, y, i, i);
                    }
                }
            }
        }//end focus.

        /// <summary>
        /// Rectangle is a value type, so the margin is taken off a copy and the caller's rectangle
        /// stays as passed.
        /// </summary>
        internal Rectangle SetupXYRange(Rectangle ClientRect)
        {
            deMarginCR = ClientRect;
            deMarginCR.Height -= margin;
            deMarginCR.Width -= margin;

            YRange = deMarginCR.Height;
            XRange = deMarginCR.Width;
            return deMarginCR;

        }

        /// <summary>
        /// The white fill covers the whole client rectangle, including the margin strip, after the
        /// scaling extent is refreshed.
        /// </summary>
        internal void WhiteOut(PaintEventArgs e, Rectangle ClientRect)
        {
            Graphics g = e.Graphics;
            SolidBrush c1 = new SolidBrush(Color.White);
            deMarginCR = SetupXYRange(ClientRect);
            g.FillRectangle(c1, ClientRect);

        }//end WhitePaint.

        /// <summary>
        /// Marker f is tied to txON[f + 1], so selection flags are indexed from 1 and txON needs at
        /// least one more entry than there are markers. A selected marker gets two small orange
        /// circles and a bold green label; an unselected one gets one pale circle and a plain
        /// crimson label, both anchored at the marker's scaled position.
        /// </summary>
        internal void PlotPaintTX(object sender, PaintEventArgs e, Rectangle ClientRect, List<txMarker> txMarkers, Boolean[] txON)
        {
            Graphics g = e.Graphics;
            Pen p1 = new Pen(Color.Orange, 2.0F);
            Pen p0 = new Pen(Color.BlanchedAlmond, 2.0F);

            Font fon = new Font("Arial", 12F, FontStyle.Bold);
            Font foff = new Font("Arial", 12);

            for(int f = 0; f < txMarkers.Count; f++)
            {
                txMarker tx = txMarkers[f];
                float x = ScaleX(tx.longitude);
                float y = ScaleY(tx.latitude);

                if (txON[f + 1])
                {
                    for (int i = 3; i < 5; i++)
                    {
                        e.Graphics.DrawEllipse(p1, x, y, i, i);
                    }
                    e.Graphics.DrawString(tx.server, fon, Brushes.ForestGreen, x, y);

                }
                else
                {
                    e.Graphics.DrawEllipse(p0, x, y, 4, 4);
                    e.Graphics.DrawString(tx.server, foff, Brushes.Crimson, x, y);

                }

            }

        }

        /// <summary>
        /// Refreshes the extent, outlines the margined plot in blue, then draws points before links
        /// so links lie on top. Points are skipped only when onlyLinks is set and there are links
        /// to show; links always use generation colouring and only selected transmitters.
        /// </summary>
        internal void PlotPaint(object sender, PaintEventArgs e, Rectangle ClientRect, List<PtResult> results, List<PtLink> links, ModelParameters model, Boolean[] txSelect, Boolean onlyLinks)
        {
            Graphics g = e.Graphics;
            Pen p1 = new Pen( Color.Blue, 1 );
            Pen blackPen = new Pen(Color.Black, 1);
            deMarginCR = SetupXYRange(ClientRect);

            g.DrawRectangle(p1, deMarginCR);

            if ((!onlyLinks)||(links.Count == 0))
            DoPlot(g, results, model, txSelect);

            DoPlotLinks(g, links, txSelect, Color.Lime, false, 1);
        }//end  Pointpaint.


        /// <summary>
        /// Refreshes the extent, then draws every result as a plain square of size siz in one
        /// colour.
        /// </summary>
        internal void PlotResultsPaint(object sender, PaintEventArgs e, Rectangle ClientRect, List<PtResult> results, 
                                   ModelParameters model, int siz, Color colour)
        {
            Graphics g = e.Graphics;
            deMarginCR = SetupXYRange(ClientRect);
            DoPlotsimpleResult(g, results, model,siz, colour);
        }//end  Pointpaint.


        /// <summary>
        /// Draws every point with no filtering, each square hanging down and right from its scaled
        /// position.
        /// </summary>
        internal void DoPlotsimpleResult(Graphics g, List<PtResult> results, ModelParameters model, int icon_sz, Color c)
        {

            if (results.Count < 1)
                return;

            SolidBrush tx_brush = new SolidBrush(c);

            float x, y;
            foreach (PtResult p in results)
            {
                    x = ScaleX(p.longitude);
                    y = ScaleY(p.latitude);
                    g.FillRectangle(tx_brush, x, y, icon_sz, icon_sz);
            }
        }//end DoPlotPaint.



        /// <summary>
        /// Colours each point by its transmitter index: an index from 1 up to one less than the
        /// number of colours uses that colour, an index of 0 or less gets a black square one pixel
        /// larger, and any higher index is not drawn. With OnlyHOP0 set, points with one or more
        /// hops are skipped.
        /// </summary>
        internal void DoPlotResultbyTxAssignment(Graphics g, List<PtResult> results, ModelParameters model, int icon_sz, 
                                        Color[] colors, Boolean OnlyHOP0)
        {
            if (results.Count < 1)
                return;

            List<SolidBrush> brushes = new List<SolidBrush>();
            for (int i = 0; i < colors.Length; i++)
            {
                brushes.Add(new SolidBrush(colors[i]));
            }
            SolidBrush clear = new SolidBrush(Color.Black);


            // Any exception ends drawing of the remaining points without being reported.
            try
            {
                float x, y;
                int txIndx;
                int hops;
                foreach (PtResult p in results)
                {
                    x = ScaleX(p.longitude);
                    y = ScaleY(p.latitude);

                    txIndx = p.getTxIndex();
                    hops = p.hops;

                    if (OnlyHOP0 && (hops > 0))
                        continue;

                    if ((txIndx > 0) && (txIndx < brushes.Count))
                        g.FillRectangle(brushes[txIndx], x, y, icon_sz, icon_sz);
                    else if (txIndx <= 0)
                        g.FillRectangle(clear, x, y, icon_sz + 1, icon_sz + 1);
               }
            }
            catch (Exception)
            {
            }
        }//end DoPlotPaint.



        /// <summary>
        /// Draws one marker per colour, so tx must have at least colors.Length entries and marker i
        /// takes colour i. With sz 5, the black fill is 12 pixels wide from x-5, y-5 while the
        /// coloured ring is 10 wide from the same corner, so the fill shows two pixels past the
        /// ring on the right and bottom.
        /// </summary>
        internal void ViewPlotTX(Graphics g, List<LatLongLabelPt> tx, ModelParameters model, 
                                 int sz, Color[] colors)
        {
            int edge = 2 + 2 * sz;
            Pen bluePen = new Pen(Color.Black, 2);
            Font stationFont = new Font("Arial", 12, FontStyle.Bold); 
            for(int i = 0; i < colors.Length; i++)
            {
                Pen p1 = new Pen(colors[i], 2);
                SolidBrush p2 = new SolidBrush(Color.Black);
                float x = ScaleX(tx[i].longitude);
                float y = ScaleY(tx[i].latitude);
                g.FillEllipse(p2, x - sz, y - sz, edge, edge);
                g.DrawEllipse(p1, x - sz, y - sz, 2 * sz, 2 * sz);
                g.DrawString(tx[i].Label, stationFont, Brushes.SaddleBrown, x+6, y);
            }
        }//end DoPlotTx.

        /// <summary>
        /// Same marker shape as ViewPlotTX for a single transmitter, with the ring in acolor and
        /// the label in orange-red six pixels to the right.
        /// </summary>
        internal void ViewPlotSingleTX(Graphics g, LatLongLabelPt tx, ModelParameters model,
                         int sz, Color acolor)
        {
            Font stationFont = new Font("Arial", 12, FontStyle.Bold);
            Pen bluePen = new Pen(acolor, 2);
            SolidBrush blackBrush = new SolidBrush(Color.Black);
            float x = ScaleX(tx.longitude);
            float y = ScaleY(tx.latitude);

            int edge = 2 + 2 * sz;
            g.FillEllipse(blackBrush, x - sz, y - sz, edge, edge);
            g.DrawEllipse(bluePen, x - sz, y - sz, 2 * sz, 2 * sz);
            g.DrawString(tx.Label, stationFont, Brushes.OrangeRed, x + 6, y);
           
        }//end DoPlotTx.



        /// <summary>
        /// Brushes come from the node router colour map, or when that map is empty from 20 colours
        /// drawn from a Random with a fixed seed, so the fallback palette is the same on every
        /// call. Squares are centred on the point: iconSz 5 gives r 2 and a square from x-2 to x+3.
        /// </summary>
        internal void ViewPlotResultbyTxAssignment(Graphics g,  StyleInfoPair styleInfoPair,
                                           List<PtResult> results,int iconSz)
        {
            int r = iconSz / 2;
            List<SolidBrush> brushes = new List<SolidBrush>();

            ALLATIA.Core.ALLATIAColor.ALLATIAColorMap cMap = styleInfoPair.nodeStyle.router_colormap;
            int maxMapIndx = cMap.Count();
            if (maxMapIndx > 0)
            {
                for (int i = 0; i < maxMapIndx; i++)
                {
                    var entry = cMap.get(i);
                    Color color = entry.Color;
                    brushes.Add(new SolidBrush(color));

                }
            }//if there's a valid colormap

            else//no valid colormap - build a default.
            {
                Random r1 = new Random(314159);
                for (int i = 0; i < 20; i++)
                {
                    Color c = Color.FromArgb(r1.Next(255), r1.Next(255), r1.Next(255));
                    brushes.Add(new SolidBrush(c));
                }

            }
            int brushesCount = brushes.Count;

            float x, y;
            int txIndx;
            foreach (PtResult p in results)
            {
                x = ScaleX(p.longitude);
                y = ScaleY(p.latitude);
                txIndx = p.txIndex;
                // Wraps txIndex onto the palette; two transmitters differing by brushesCount share
                // a color. A negative txIndex is wrapped onto the palette as well.
                g.FillRectangle(brushes[((txIndx % brushesCount) + brushesCount) % brushesCount], x - r, y - r, iconSz, iconSz);
            }
        }//end DoPlotPaint.

        /// <summary>
        /// overDone holds 1-based meter IDs, so ID k is drawn from results[k - 1]; IDs of 0 or
        /// less, or past the end of results, are skipped. Each remaining point is drawn as a red
        /// square.
        /// </summary>
        internal void ViewPlotResultbyOverload(Graphics g, List<PtResult> results, ModelParameters model, int icon_sz, 
                                List<int> overDone, int routerCountOffset)
        {
            SolidBrush overBrush = new SolidBrush(Color.Red);
            int i;
            foreach( int k in overDone)
            {
                i = k - 1; //convert to meter ID converted to index in results.
                if((i<0) || (i >= results.Count))
                    continue;

                PtResult p = results[i];
                float x = ScaleX(p.longitude);
                float y = ScaleY(p.latitude);
                g.FillRectangle(overBrush, x, y, icon_sz, icon_sz);
            }
        }//end DoPlotPaint.

        /// <summary>
        /// Colours come from the hop colour map or the same seeded 20-colour fallback; hop counts
        /// wrap onto the palette, so with 20 colours hop 23 uses colour 3. A hop count of -1 takes
        /// the first status symbol's colour, or hot pink when there is none, and any lower value is
        /// not drawn.
        /// </summary>
        internal void ViewPlotResultbyHopcount(Graphics g, StyleInfoPair styleInfoPair, List<PtResult> results, int iconSz)
        {
            int r = iconSz / 2;
            List<SolidBrush> brushes = new List<SolidBrush>();

            ALLATIA.Core.ALLATIAColor.ALLATIAColorMap cMap = styleInfoPair.nodeStyle.hop_colormap;
            int maxMapIndx = cMap.Count();
            if (maxMapIndx > 0)
            {
                for (int i = 0; i < maxMapIndx; i++)
                {
                    var entry = cMap.get(i);
                    Color color = entry.Color;
                    brushes.Add(new SolidBrush(color));

                }
            }//if there's a valid colormap

            else//no valid colormap - build a default.
            {
                Random r1 = new Random(314159);
                for (int i = 0; i < 20; i++)
                {
                    Color c = Color.FromArgb(r1.Next(255), r1.Next(255), r1.Next(255));
                    brushes.Add(new SolidBrush(c));
                }

            }
            int brushesCount = brushes.Count;

            StatusDisplay sd;
            List<StatusDisplay> statusList = styleInfoPair.StatusSymbols;
            if (statusList.Count > 0) 
                    sd = statusList[0];
            else sd = new StatusDisplay("", Color.HotPink);

            SolidBrush nonRoutedBrush = new SolidBrush(sd.colour);

            float x, y;
            int hops;
            foreach(PtResult p in results)
            {
                x = ScaleX(p.longitude);
                y = ScaleY(p.latitude);
                hops = p.hops;
                if(hops >= 0)
                    g.FillRectangle(brushes[hops % brushesCount], x - r, y - r, iconSz, iconSz);
                else if (hops == -1)
                    g.FillRectangle(nonRoutedBrush, x - r, y - r, iconSz, iconSz);
            }
        }//end DoPlotPaint.


        /// <summary>
        /// Each edge's head and tail are turned into result indexes by subtracting edgeOffset. The
        /// line takes the colour at the head's transmitter index modulo the palette size, which
        /// requires a non-negative txIndex. Pens come from the link router colour map or the seeded
        /// fallback and are one pixel wide.
        /// </summary>
        internal void ViewPlotEdgesByTx(Graphics g, StyleInfoPair styleInfoPair,List<PtResult> results,
                                         int lineWidth, List<Edgez> edges,int edgeOffset)
        {
            List<Pen> brushes = new List<Pen>();
            
            ALLATIA.Core.ALLATIAColor.ALLATIAColorMap cMap = styleInfoPair.linkStyle.router_colormap;
            int maxMapIndx = cMap.Count();
            if (maxMapIndx > 0)
            {
                for (int i = 0; i < maxMapIndx; i++)
                {
                    var entry = cMap.get(i);
                    Color color = entry.Color;
                    brushes.Add(new Pen(color));
                }
            }//if there's a valid colormap

            else//no valid colormap - build a default.
            {
                Random r1 = new Random(314159);
                for (int i = 0; i < 20; i++)
                {
                    Color c = Color.FromArgb(r1.Next(255), r1.Next(255), r1.Next(255));
                    brushes.Add(new Pen(c));
                }

            }
            int brushesCount = brushes.Count;

            PtResult p1, p2;
            float x1,y1,x2,y2;
            int txIndx;
            foreach (Edgez e in edges)
            {
                p1 = results[e.head - edgeOffset];
                p2 = results[e.tail - edgeOffset];
                x1 = ScaleX(p1.longitude);
                y1 = ScaleY(p1.latitude);
                x2 = ScaleX(p2.longitude);
                y2 = ScaleY(p2.latitude);
                txIndx = p1.txIndex;
                g.DrawLine(brushes[txIndx % brushesCount], x1, y1, x2, y2);
            }
        }//end DoPlotPaint.

        /// <summary>
        /// One pen colour is used for the whole call, picked from the first result's transmitter
        /// index (0 when results is empty). Lines run from lp to each result named in zeroHopIndx,
        /// after subtracting edgeOffset.
        /// </summary>
        internal void ViewZeroPlotEdgesByTx(Graphics g, StyleInfoPair styleInfoPair, LatLongPt lp, List<PtResult> results,
                                        int lineWidth, List<int> zeroHopIndx, int edgeOffset)
        {
            int txIndx = 0;
            if (results.Count > 0)
                txIndx = results[0].txIndex;
            Pen p;

            ALLATIA.Core.ALLATIAColor.ALLATIAColorMap cMap = styleInfoPair.linkStyle.router_colormap;
            int maxMapIndx = cMap.Count();
            if (maxMapIndx > 0)
            {
                // Same modulo choice that ViewPlotEdgesByTx makes, so these lines match that
                // transmitter's edges.
                var entry = cMap.get(txIndx % maxMapIndx);
                Color color = entry.Color;
                p = new Pen(color);
            }//if there's a valid colormap

            else//no valid colormap - build a default.
            {
                // Advancing the seeded generator txIndx colours before taking one reproduces entry
                // txIndx of the 20-colour fallback palette, as long as txIndx is below 20.
                Random r1 = new Random(314159);
                for (int i = 0; i < txIndx; i++)
                {
                    Color c = Color.FromArgb(r1.Next(255), r1.Next(255), r1.Next(255));
                }
                Color d = Color.FromArgb(r1.Next(255), r1.Next(255), r1.Next(255));
                p = new Pen(d);
            }
            float X = ScaleX(lp.longitude);
            float Y = ScaleY(lp.latitude);

            PtResult p1;
            float x1, y1;

            foreach (int i0 in zeroHopIndx)
            {
                p1 = results[i0 - edgeOffset];
                 x1 = ScaleX(p1.longitude);
                y1 = ScaleY(p1.latitude);
                g.DrawLine(p, X, Y, x1, y1);
            }
        }//end DoPlotPaint.

        /// <summary>
        /// Edge heads and tails are 1-based and converted to result indexes; edges pointing outside
        /// results are skipped. Under-capacity edges are drawn first in green-yellow at lineWidth,
        /// then over-capacity edges in red at twice that width, so overloaded links stay visible
        /// where they cross.
        /// </summary>
        internal void ViewPlotEdgesByCapacity(Graphics g,List<PtResult> results, ModelParameters model,int lineWidth,
                                        List<Edgez> overEdges,List<Edgez> underEdges)
        {


            if (results.Count < 1)
                return;

            Pen red = new Pen(Color.Red,2.0F * lineWidth);
            Pen green = new Pen(Color.GreenYellow,lineWidth);

            int maxOffset = results.Count;

            // Any exception ends the drawing silently, leaving only the edges drawn so far.
            try
            {
                int index0, index1;
                PtResult p0, p1;
                float x0, x1, y0, y1;

                foreach (Edgez l in underEdges)
                {
                    index0 = l.head - 1;
                    index1 = l.tail - 1;

                    if ((index0 >= 0) && (index1 >= 0) && (index0 < maxOffset) && (index1 < maxOffset))
                    {
                        p0 = results[index0];
                        p1 = results[index1];

                        x0 = ScaleX(p0.longitude);
                        y0 = ScaleY(p0.latitude);
                        x1 = ScaleX(p1.longitude);
                        y1 = ScaleY(p1.latitude);
                        g.DrawLine(green, x0, y0, x1, y1);

                    }//if valid nodes addressed.
                }//for all links

                foreach (Edgez l in overEdges)
                {
                    index0 = l.head - 1;
                    index1 = l.tail - 1;

                    if ((index0 >= 0) && (index1 >= 0) && (index0 < maxOffset) && (index1 < maxOffset))
                    {
                        p0 = results[index0];
                        p1 = results[index1];

                        x0 = ScaleX(p0.longitude);
                        y0 = ScaleY(p0.latitude);
                        x1 = ScaleX(p1.longitude);
                        y1 = ScaleY(p1.latitude);

                        g.DrawLine(red, x0, y0, x1, y1);


                    }//if valid nodes addressed.
                }//for all links

            }//end try

            catch (Exception)
            {
            }
        }//end PlotPaintHOP.


        /// <summary>
        /// Refreshes the extent, outlines the plot in blue and hands all link options to
        /// DoPlotLinks; passing Color.Lime as theColor switches to per-generation colours.
        /// </summary>
        internal void PlotCapicatatedLinks(object sender, PaintEventArgs e, Rectangle ClientRect, List<PtLink> links, ModelParameters model, Boolean[] txSelect, Color theColor, bool plotAll, int pwide)
        {
            bool singleColorOnly = (theColor != Color.Lime);

            Graphics g = e.Graphics;
            Pen p1 = new Pen(Color.Blue, 1);
            Pen blackPen = new Pen(Color.Black, 1);
            deMarginCR = SetupXYRange(ClientRect);

            g.DrawRectangle(p1, deMarginCR);

                DoPlotLinks(g, links, txSelect, theColor, plotAll, pwide);

        }//end 
        /// <summary>
        /// Fixed 5-pixel square with its top-left at the point, using whatever brush the caller
        /// supplies.
        /// </summary>
        private void DrawPt(Graphics g, PtResult p,SolidBrush sb)
        {
            int r = 5;
                float x = ScaleX(p.longitude);
                float y = ScaleY(p.latitude);
                g.FillRectangle(sb, x, y, r, r);
        }//end drawpt. 

        /// <summary>
        /// Only patches holding fewer than half of all points are drawn, each in its own random
        /// colour. For patches of 600, 300 and 100 points the limit is 500, so the 600-point patch
        /// is skipped; a single non-empty patch is never drawn. The fixed seed, advanced only for
        /// drawn patches, gives each patch the same colour on every repaint while patch order is
        /// unchanged.
        /// </summary>
        internal void PatchPaint(object sender, PaintEventArgs e, Rectangle ClientRect, List<Patch> patches)
        {
            SetupXYRange(ClientRect);
            int maxResults = 0;
            foreach (Patch p in patches)
                maxResults += p.Count;
            Color aCol;
            SolidBrush sb;
            {//scope vars vor garbage collection goodness
                int stopIndex = maxResults / 2;
                {//scope r for garbage collection goodness.
                    Random r = new Random(11323);

                    foreach (Patch p in patches)
                        if (p.Count < stopIndex)
                        {
                            {
                                aCol = getRandColor(r);
                                sb = new SolidBrush(aCol);
                                foreach (PtResult pt in p)
                                {
                                    DrawPt(e.Graphics, pt, sb);
                                }
                            }
                        }
                }//end random scope.

            }//end class variable garbage collection scope
        }//end patch paint
    }

}
