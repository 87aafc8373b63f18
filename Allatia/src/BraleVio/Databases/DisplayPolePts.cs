/*
 * Shows a window that plots each pole as a small crimson square on a black panel and reports the
 * longitude and latitude under the mouse pointer. The constructor finds the bounding box of the
 * poles, pads it, and derives a vertical scale from the cosine of the middle latitude. Painting
 * records the panel's client size in clientRec, and the four conversion methods map between
 * degrees and panel pixels with that size, the padded box and yScale. Resizing keeps the window
 * height at width times yScale so that east-west and north-south distances appear at about the
 * same scale.
 */
using ALLATIA.Geo.LatLng;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static System.Math;

namespace BraleVio.Databases
{
    public class DisplayPolePts : Form
    {
        /// <summary>
        /// A private copy of the caller's list, so later changes to the caller's list do not alter
        /// what is drawn.
        /// </summary>
        private List<PolePt> poleList;
        private Rectangle clientRec;

        // store values that limit the area from which to draw lat and long
        private double lngMin = 180;
        /// <summary>
        /// The starting extremes are set past their opposite limits so that the first pole replaces
        /// every one of them.
        /// </summary>
        private double lngMax = -180;
        private double latMin = 90;
        private double latMax = -90;
        private double lngWidth;
        private double latHeight;

        // store the scale factor so that vertical direction has same scale as East/West direction
        private double yScale = 1;
        private IContainer components;
        private Panel panelDraw;
        private Label labelLatLng;

        public DisplayPolePts(List<PolePt> poleList)
        {
            this.poleList = new List<PolePt>(poleList);
            InitializeComponent();
            foreach (PolePt pl in poleList)
            {
                if (pl.LngD < lngMin)
                    lngMin = pl.LngD;
                if (pl.LngD > lngMax)
                    lngMax = pl.LngD;
                if (pl.LatD < latMin)
                    latMin = pl.LatD;
                if (pl.LatD > latMax)
                    latMax = pl.LatD;
            }
            // give a little room on each border so points are included
            lngMin = lngMin - .002;
            // The padding is 0.002 degrees on each side, so lngWidth and latHeight are each 0.004
            // degrees larger than the span of the poles.
            lngMax = lngMax + .002;
            latMin = latMin - .002;
            latMax = latMax + .002;

            lngWidth = lngMax - lngMin;
            latHeight = latMax - latMin;
            // Sets yScale to the cosine of the middle latitude. For example, a middle latitude of
            // 60 degrees gives 0.5, so the window is made half as tall as it is wide.
            yScale = Cos((latMin + (latHeight / 2)) * Math.PI / 180); //convert to radians
            // Latitudes past 60 degrees would give a cosine below 0.5. For example, 70 degrees
            // gives about 0.34, which this floors to 0.5 so the window does not become a thin
            // strip.
            if (yScale < .5)
                yScale = .5;

            // Called with null arguments to set the first window height; the handler does not read
            // either argument.
            DisplayPolePts_ResizeEnd(null, null);
        }

        private void PlotPoleList(Graphics g, List<PolePt> poleList)
        {
            // This is the only place clientRec is updated, so the conversion methods use the panel
            // size from the most recent paint.
            clientRec = panelDraw.ClientRectangle;
            SolidBrush sb = new SolidBrush(Color.Black);
            g.FillRectangle(sb, 0, 0, clientRec.Width, clientRec.Height);
            sb = new SolidBrush(Color.Crimson);
            foreach (PolePt pl in poleList)
            {  // use doubles instead of integers to avoid round off errors
                float x = (float)LngToClientD(pl.longitude);
                float y = (float)LatToClientD(pl.latitude);
                float width = 2f;
                // Centres a 2 by 2 pixel square on the computed point.
                RectangleF rect = new RectangleF(x - (width / 2), y - (width / 2), width, width);
                g.FillRectangle(sb, rect);
            }
            sb.Dispose();
        }
        public double LngToClientD(double lng)
        {
            double lngOffset = lng - lngMin;
            return clientRec.Width * lngOffset / lngWidth;
        }

        public double LatToClientD(double lat)
        {
            // Measures downward from latMax, because screen y grows toward the south; yScale then
            // compresses the result. For example, a latitude at the middle of the box on a 300
            // pixel panel gives 150, times 0.5 equals 75.
            double yNorth = clientRec.Height * (latMax - lat) / latHeight;
            return yNorth * yScale;
        }

        public double ClientDToLng(int x)
        {
            double lng;
            // Reverses LngToClientD: x = 0 gives lngMin and x = clientRec.Width gives lngMax.
            lng = lngWidth * x / clientRec.Width;    // lngWidth * x
            lng = lng + lngMin;
            return lng;
        }
        public double ClientDToLat(int y)
        {
            // Reverses LatToClientD: y = 0 gives latMax and y = clHt gives latMin, so the scaled
            // plotting height and the mouse position agree.
            double clHt = clientRec.Height * yScale;  // compensate for vertical scaling
            double yDiff = latHeight * ((clHt - y) / clHt);
            return latMin + yDiff;
        }
        private void panelDraw_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
            PlotPoleList(e.Graphics, poleList);
        }

        /// <summary>
        /// Repaints the whole panel on any size change, because every point's position depends on
        /// the panel size.
        /// </summary>
        private void panelDraw_SizeChanged(object sender, EventArgs e)
        {
            ((Control)sender).Invalidate();
        }

        private void DisplayPolePts_ResizeEnd(object sender, EventArgs e)
        {
            // Called only when a user resize ends and once from the constructor; the Width the
            // user sets is kept and the Height follows it.
            this.Height = (int)(this.Width * yScale);
        }

        private void panelDraw_MouseMove(object sender, MouseEventArgs e)
        {
            // The pointer position is in panel coordinates, which matches the coordinates used
            // when plotting.
            string latLng = "Lng: " + ClientDToLng(e.X).ToString("F6") + "  Lat: " + ClientDToLat(e.Y).ToString("F6");
            labelLatLng.Text = latLng;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelDraw = new System.Windows.Forms.Panel();
            this.labelLatLng = new System.Windows.Forms.Label();
            this.panelDraw.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDraw
            // 
            this.panelDraw.Controls.Add(this.labelLatLng);
            this.panelDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDraw.Location = new System.Drawing.Point(0, 0);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(459, 303);
            this.panelDraw.TabIndex = 0;
            this.panelDraw.SizeChanged += new System.EventHandler(this.panelDraw_SizeChanged);
            this.panelDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDraw_Paint);
            this.panelDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseMove);
            // 
            // labelLatLng
            // 
            this.labelLatLng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelLatLng.AutoSize = true;
            this.labelLatLng.Location = new System.Drawing.Point(6, 286);
            this.labelLatLng.Name = "labelLatLng";
            this.labelLatLng.Size = new System.Drawing.Size(10, 13);
            this.labelLatLng.TabIndex = 0;
            this.labelLatLng.Text = ".";
            // 
            // DisplayPolePts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 303);
            this.Controls.Add(this.panelDraw);
            this.Name = "DisplayPolePts";
            this.Text = "Display Pole Points";
            this.ResizeEnd += new System.EventHandler(this.DisplayPolePts_ResizeEnd);
            this.panelDraw.ResumeLayout(false);
            this.panelDraw.PerformLayout();
            this.ResumeLayout(false);
        }
    }// class
}// namespace
