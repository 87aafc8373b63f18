/*
 * Plots transmitter points, CPE points and the links between them on a panel, turning latitude and
 * longitude into panel pixels through the bounds that CalculateBounds derives from the transmitter
 * points alone. Callers push data in through write-only properties and Display. Only TxPoints and
 * Mesh repaint on assignment; the rest show up at the next Display, RefreshAndShow or resize.
 * panel_Paint draws its layers in a fixed order, so labels, crosses, per-transmitter outlines and
 * the selected pair land on top of mesh lines and transmitter squares. SetInfoText and
 * RefreshAndShow re-post themselves to the UI thread, so non-UI threads can call them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    public partial class DebugGraphics : Form
    {
        /// <summary>
        /// View extent for LatLngToView, in latitude and longitude; CalculateBounds starts from its
        /// previous value rather than from empty.
        /// </summary>
        private LatLngBounds bounds = new LatLngBounds();

        private List<LatLongPt> txPoints = new List<LatLongPt>();
        /// <summary>
        /// The position of each point in this list is the transmitter index used by Mesh, Tx, the
        /// keys of Display's labels and both ends of its movements.
        /// </summary>
        public  List<LatLongPt> TxPoints {
            set {
                this.txPoints = value;
                CalculateBounds();
                this.panel.Invalidate();
            }
        }

        /// <summary>
        /// Indexed by the CPE numbers in UnassignedCPEs, UnreachableCPEs, ConnectionsForTx and CPE;
        /// assigning it does not repaint.
        /// </summary>
        private List<LatLongPt> cpePoints;
        public  List<LatLongPt> CpePoints
        {
            set {
                cpePoints = value;
            }
        }

        private List<int> unassignedCPEs;
        public  List<int> UnassignedCPEs
        {
            set {
                unassignedCPEs = value;
            }
        }

        private List<int> unreachableCPEs;
        public List<int> UnreachableCPEs
        {
            set
            {
                unreachableCPEs = value;
            }
        }

        /// <summary>
        /// CPE indices joined by lines to the transmitter chosen by Tx; drawn only while Tx is
        /// above -1 and cpePoints is set.
        /// </summary>
        private List<int> connectionsForTx;
        public  List<int> ConnectionsForTx {
            set {
                connectionsForTx = value;
            }
        }

        private List<LatLongPt> auxPoints;
        public List<LatLongPt> AuxPoints
        {
            set
            {
                auxPoints  = value;
            }
        }

        /// <summary>
        /// One list per transmitter. Each entry carries its own CPE latitude and longitude, so
        /// cpePoints is not consulted. A new length regenerates txColors so every index has a
        /// colour; assigning null leaves the colours as they were.
        /// </summary>
        private List< AutoRouterPlacement.CpeConnection > [] connectionsPerTx;
        public List<AutoRouterPlacement.CpeConnection>[] ConnectionsPerTx {
            set {
                connectionsPerTx = value;
                if (connectionsPerTx != null)
                {
                    if (this.txColors.Length != connectionsPerTx.Length) resetColors(connectionsPerTx.Length);
                }
            }
        }

        /// <summary>
        /// -1 means no transmitter is selected; any larger value is used directly as an index into
        /// txPoints.
        /// </summary>
        private int tx = -1;
        public int Tx {
            set {
                tx = value;
            }
        }

        /// <summary>
        /// -1 means none; when Tx is also set, panel_Paint joins the pair with a turquoise arrow.
        /// </summary>
        private int cpe = -1;
        public int CPE {
            set {
                cpe = value;
            }
        }

        /// <summary>
        /// Entry d lists the transmitter indices linked to transmitter d; one line is drawn per
        /// listed neighbour, so a pair listed in both directions is drawn twice over the same line.
        /// </summary>
        private List<int[]> mesh = new List<int[]>();
        public List<int[]> Mesh {
            set {
                mesh = value;
                panel.Invalidate();
            }
        }

        private bool show = true;
        /// <summary>
        /// Declaring this property hides the inherited Form.Show method, which is why
        /// RefreshAndShow calls base.Show(). It changes only when the checkbox is toggled.
        /// </summary>
        public bool Show {
            get {
                return show;
            }
        }

        /// <summary>
        /// Colours for the per-transmitter outlines, indexed like connectionsPerTx; empty until
        /// ConnectionsPerTx first arrives non-null.
        /// </summary>
        private Color[] txColors = new Color[0];
        public DebugGraphics()
        {
            InitializeComponent();
        }

        private void panel_Paint(object sender, PaintEventArgs e)
        {
            // Transmitter squares are 5 px and CPE boxes 10 px; the selected-transmitter markers
            // are 2.5 px squares centred by shifting 1.25 px.
            float txRectDim   = 5.0f;
            float txRectHalf  = txRectDim / 2.0f;
            float cpeConnHalf = txRectHalf / 2.0f;
            float cpeRectDim  = 10.0f;
            float cpeRectHalf = cpeRectDim / 2.0f;

            Pen pen_noconn = new Pen(Color.Blue);
            // Row d of the mesh is drawn from txPoints[d], so the mesh may not have more rows than
            // there are transmitter points.
            for(int d=0; d<mesh.Count; ++d)
            {
                LatLongPt sitept = txPoints[d];
                PointF pt0 = LatLngToView(sitept);
                int[] neighs = mesh[d];
                foreach(int n in neighs)
                {
                    LatLongPt nsite = txPoints[n];
                    PointF pt1 = LatLngToView(nsite);
                    e.Graphics.DrawLine(pen_noconn, pt0, pt1);
                }
            }
            pen_noconn.Dispose();

            // Each entry is a 2 px arrow from transmitter Key to transmitter Value, with the head
            // at Value.
            if(movements!=null)
            {
                Pen pen_movement = new Pen(Color.Turquoise);
                pen_movement.Width = 2.0f;
                pen_movement.EndCap = LineCap.ArrowAnchor;
                foreach(KeyValuePair<int,int> kvp in movements)
                {
                    int s = kvp.Key;
                    int d = kvp.Value;
                    LatLongPt locS = txPoints[s];
                    PointF s_store = LatLngToView(locS);

                    LatLongPt locD = txPoints[d];
                    PointF d_store = LatLngToView(locD);
                    e.Graphics.DrawLine(pen_movement, s_store, d_store);
                }
                pen_movement.Dispose();
            }

            if (txPoints != null)
            {
                Brush fb = new SolidBrush(Color.Orange);
                foreach (LatLongPt loc in txPoints)
                {
                    PointF pt_store = LatLngToView(loc);
                    e.Graphics.FillRectangle(fb, pt_store.X - txRectHalf, pt_store.Y - txRectHalf, txRectDim, txRectDim);
                }
                fb.Dispose();
            }

            // The selected transmitter and each CPE connected to it get a small black square, and
            // a line joins each CPE to the transmitter.
            if(tx>-1 && connectionsForTx!=null && cpePoints!=null)
            {
                Brush cpeFb = new SolidBrush(Color.Black);
                Pen   cpePn = new Pen(Color.Black);

                LatLongPt txLoc = txPoints[tx];
                PointF txView = LatLngToView(txLoc);
                e.Graphics.FillRectangle(cpeFb, txView.X -cpeConnHalf, txView.Y -cpeConnHalf, txRectHalf, txRectHalf);

                foreach(int cpeRef in connectionsForTx)
                {
                    LatLongPt cpeLoc = cpePoints[cpeRef];
                    PointF cpeView = LatLngToView(cpeLoc);
                    e.Graphics.FillRectangle(cpeFb, cpeView.X-cpeConnHalf, cpeView.Y-cpeConnHalf, txRectHalf, txRectHalf);
                    e.Graphics.DrawLine(cpePn, txView, cpeView);
                }

                cpePn.Dispose();
                cpeFb.Dispose();
            }

            // Display has already dropped the whole list if any key was past the transmitter list.
            // Each label starts to the right of and above its square: a point at (100, 50) puts
            // the text at (102.5, 45).
            if (displayList!=null)
            {
                Brush fb = new SolidBrush(Color.Crimson);
                foreach(var kvp in displayList)
                {
                    int index = kvp.Key;
                    string label = kvp.Value;
                    LatLongPt locseed = txPoints[index];
                    PointF ptscreen = LatLngToView(locseed);
                    e.Graphics.FillRectangle(fb, ptscreen.X - txRectHalf, ptscreen.Y - txRectHalf, txRectDim, txRectDim);
                    e.Graphics.DrawString(label, this.Font, fb, new PointF(ptscreen.X + txRectHalf, ptscreen.Y - txRectDim));
                }
                fb.Dispose();
            }

            // Each listed CPE is crossed by both diagonals of a 10 px box; unreachable CPEs get
            // the same cross in black afterwards, so a CPE in both lists ends up with a black
            // cross.
            if(unassignedCPEs!=null)
            {
                Pen pen_unassigned = new Pen(Color.Red);
                pen_unassigned.Width = 1.5f;
                foreach(int unassigned in unassignedCPEs)
                {
                    LatLongPt loc = cpePoints[unassigned];
                    PointF screenpt = LatLngToView(loc);
                    RectangleF rect = new RectangleF(screenpt.X-cpeRectHalf, screenpt.Y-cpeRectHalf, cpeRectDim, cpeRectDim);

                    e.Graphics.DrawLine(pen_unassigned, rect.Left, rect.Bottom, rect.Right, rect.Top);
                    e.Graphics.DrawLine(pen_unassigned, rect.Left, rect.Top, rect.Right, rect.Bottom);
                }
                pen_unassigned.Dispose();
            }

            if(unreachableCPEs!=null)
            {
                Pen unreachablePen = new Pen(Color.Black);
                unreachablePen.Width = 1.5f;
                foreach(int unreachable in unreachableCPEs)
                {
                    LatLongPt loc = cpePoints[unreachable];
                    PointF screenpt = LatLngToView(loc);
                    RectangleF rect = new RectangleF(screenpt.X - cpeRectHalf, screenpt.Y - cpeRectHalf, cpeRectDim, cpeRectDim);
                    e.Graphics.DrawLine(unreachablePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
                    e.Graphics.DrawLine(unreachablePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                }
                unreachablePen.Dispose();
            }

            if (auxPoints != null)
            {
                Brush ab = new SolidBrush(Color.Black);
                foreach (LatLongPt ap in auxPoints)
                {
                    PointF pt_store = LatLngToView(ap);
                    e.Graphics.FillRectangle(ab, pt_store.X - txRectHalf, pt_store.Y - txRectHalf, txRectDim, txRectDim);
                }
                ab.Dispose();
            }

            if(connectionsPerTx!=null)
            {
                for(int tx_current=0; tx_current<connectionsPerTx.Length; ++tx_current)
                {
                    // The offset runs from -2 to 2 with the transmitter number and applies to both
                    // axes, moving each outline diagonally so up to five transmitters that share a
                    // CPE stay apart: transmitter 0 shifts by -2, 7 by 0, 9 by +2.
                    float sqX = ((tx_current % 5) - 2);
                    float sqY = ((tx_current % 5) - 2);
                    Pen peng = new Pen(txColors[tx_current]);
                    foreach(AutoRouterPlacement.CpeConnection conn in connectionsPerTx[tx_current])
                    {
                        AutoRouterPlacement.CPEForLeveling cpe = conn.cpe;
                        LatLongPt cpeLoc = new LatLongPt(cpe.latitude, cpe.longitude);
                        PointF cpeFloater = LatLngToView(cpeLoc);
                        e.Graphics.DrawRectangle(peng, cpeFloater.X - cpeRectHalf + sqX, cpeFloater.Y - cpeRectHalf + sqY, cpeRectDim, cpeRectDim);
                    }
                    peng.Dispose();
                }
            }

            // Arrow from the selected CPE to the selected transmitter, with the head at the
            // transmitter and 5 px outlines around both ends.
            if(tx>-1 && cpe>-1)
            {
                Pen pen_movement = new Pen(Color.Turquoise);
                pen_movement.EndCap = LineCap.ArrowAnchor;
                LatLongPt txLoc = txPoints[tx];
                PointF txFloater = LatLngToView(txLoc);
                LatLongPt cpeLoc = cpePoints[cpe];
                PointF cpeFloater = LatLngToView(cpeLoc);
                e.Graphics.DrawLine(pen_movement, cpeFloater, txFloater);
                e.Graphics.DrawRectangle(pen_movement, txFloater.X - txRectHalf, txFloater.Y - txRectHalf, txRectDim, txRectDim);
                e.Graphics.DrawRectangle(pen_movement, cpeFloater.X - txRectHalf, cpeFloater.Y - txRectHalf, txRectDim, txRectDim);
                pen_movement.Dispose();
            }
        }

        /// <summary>
        /// Each call widens the existing bounds to take in every transmitter point and then applies
        /// ExpandBoundsByFraction(1.1) on top of the result, so repeated assignments never shrink
        /// the view.
        /// </summary>
        private void CalculateBounds()
        {
            foreach(LatLongPt loc in txPoints)
            {
                this.bounds.ExpandBoundsToContain(loc);
            }
            bounds = bounds.ExpandBoundsByFraction(1.1);
        }


        /// <summary>
        /// Scales longitude across the panel width and latitude up the panel height, flipping y
        /// because screen y grows downward. For a 1090 by 749 panel, a point at lngMin and latMin
        /// maps to (0, 749), and a point halfway along both spans maps to (545, 374.5).
        /// </summary>
        private PointF LatLngToView(LatLongPt pt)
        {
            int w = panel.Width;
            int h = panel.Height;
            double fullWidth  = bounds.LngWide();
            double fullHeight = bounds.LatHi();
            float x_prime = (float)(w * (pt.longitude - bounds.lngMin) / fullWidth);
            float y_prime = (float)(h * (1.0 - (pt.latitude  - bounds.latMin) / fullHeight));
            return new PointF(x_prime, y_prime);
        }

        /// <summary>
        /// Splits c colours into two halves that reuse the same hue ramp, with the luminance
        /// argument 1.0 only after the midpoint. For c = 4, halfTx is 2 and the colours are hue 0
        /// and 0.5 at 0.5, then hue 0 at 0.5 (i equals halfTx), then hue 0.5 at 1.0.
        /// </summary>
        private void resetColors(int c)
        {
            List<Color> box = new List<Color>(c);
            int halfTx = c / 2;
            for (int i = 0; i < c; i++)
            {
                double luminance = i > halfTx ? 1.0 : 0.5;
                double hue = (i < halfTx ? ((double)i) / ((double)halfTx) : ((double)(i - halfTx)) / ((double)halfTx));
                box.Add(ColorRGB.HSL2RGB(hue, luminance, 0.50));
            }
            txColors = box.ToArray();
        }

        private Dictionary<int,string> displayList;
        private Dictionary<int, int> movements;
        /// <summary>
        /// Discards every label, not just the bad one, if any key is not below the transmitter
        /// count, since panel_Paint would otherwise index past txPoints; movements are stored
        /// unchecked. Ends by repainting and showing the form.
        /// </summary>
        public void Display(Dictionary<int,string> indexToLabel, Dictionary<int,int> movements=null)
        {
            this.displayList = indexToLabel;
            int txCount = txPoints.Count;
            if(indexToLabel!=null)
            {
                foreach(var kvp in indexToLabel)
                {
                    int index = kvp.Key;
                    if(index>=txCount)
                    {
                        this.displayList = null;
                        break;
                    }
                }
            }

            this.movements = movements;
            this.RefreshAndShow();
        }

        public void SetInfoText(string s)
        {
            // BeginInvoke queues the call on the UI thread and returns before the label changes.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(SetInfoText), new object [] { s });
            }
            else
            {
                this.infoLabel.Text = s;
            }
        }

        /// <summary>
        /// Refresh repaints synchronously instead of just invalidating, and BringToFront raises a
        /// window that is already open.
        /// </summary>
        public void RefreshAndShow()
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new Action(RefreshAndShow));
            }
            else
            {
                this.panel.Refresh();
                this.infoLabel.Refresh();
                base.Show();
                this.BringToFront();
            }
        }

        /// <summary>
        /// Every screen position depends on the panel size, and the panel is anchored on all four
        /// sides, so a resize has to redraw.
        /// </summary>
        private void DebugGraphics_SizeChanged(object sender, EventArgs e)
        {
            this.panel.Invalidate();
        }

        private void showCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.show = showCheckBox.CheckState == CheckState.Checked;
        }
    }
}
