/*
 * Shows the pole count and an area for a list of poles, and can list either every pole or the
 * outline points in a text box. The constructor calls GetAreaOfPoles once. That method builds
 * Point2d values from the poles, passes them to ConvexHull2d, turns the points it returns into
 * borderList, and computes the area of borderList as a polygon. The two display buttons only
 * format the stored poleList or borderList. If the list is empty, the area is 0 and borderList is
 * empty.
 */
using allatia.geometry;
using ALLATIA.Geo.LatLng;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BraleVio.Databases
{
    public class PoleFileStatisticsDlg : Form
    {
        private List<PolePt> poleList;
        /// <summary>
        /// This is filled by the constructor from GetAreaOfPoles, and it is what the outside points
        /// button lists.
        /// </summary>
        private List<LatLongPt> borderList = new List<LatLongPt>();
        private IContainer components;
        private Button buttonClose;
        private Label label1;
        private Label label2;
        private Label labelNumPoles;
        private Label labelAreaOfPoles;
        private Button buttonDisplayPoles;
        private Button buttonDisplayOutsidePts;
        private TextBox textBoxDisplay;

        public PoleFileStatisticsDlg(List<PolePt> poleList)
        {
            InitializeComponent();

            double area = 0.0;
            List<LatLongPt> borderList = new List<LatLongPt>();
            GetAreaOfPoles(poleList, out borderList, out area);
            labelNumPoles.Text = poleList.Count.ToString();
            labelAreaOfPoles.Text = area.ToString();
            // Keeps the caller's list itself, not a copy, so the pole list button shows its
            // contents at the time of the click.
            this.poleList = poleList;
            this.borderList = borderList;
        }
        /// <summary>
        /// returns area in square meters
        /// longitude is x coordinate, latitude is y coordinate
        /// </summary>
        /// <param name="poleList"></param>
        /// <param name="borderList"></param>
        /// <param name="area"></param>
        private void GetAreaOfPoles(List<PolePt> poleList, out List<LatLongPt> borderList, out double area)
        {
            area = 0.0;
            borderList = new List<LatLongPt>();
            // With no poles, the outputs stay at an area of 0 and an empty border list, and the
            // hull is never built.
            if (poleList.Count > 0)
            {
                List<Point2d> pts = new List<Point2d>();
                foreach (PolePt plpt in poleList)
                {
                    pts.Add(new Point2d(plpt.Latitude, plpt.Longitude));  //NOTE: lat lng IS INTENTIONAL TO GET CORRECT X DIR 
                }
                ConvexHull2d<Point2d> vexHull = new ConvexHull2d<Point2d>(pts);

                // getConvexHull runs before ToList is read, so the points copied below are the
                // ones it produces.
                vexHull.getConvexHull();
                foreach (Point2d outPt in vexHull.ToList())
                {   // NOTE:  lng NEXT, lat SECOND IS CORRECT, X IS LNG, Y IS LAT 
                    borderList.Add(new LatLongPt(outPt.X, outPt.Y));
                }
                // get the area in square meters;
                area = LatLongPts.PolygonArea(borderList);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonDisplayPoles_Click(object sender, EventArgs e)
        {
            // Above 50000 poles, the user must confirm before the long table is built.
            if (poleList.Count > 50000)
            {
                DialogResult dr = MessageBox.Show("The pole list contains " + poleList.Count + " poles.\r\n"
                    + "This will take some time to display.\r\nDo you want to display anyway?", "Large List", MessageBoxButtons.YesNo);
                if(dr == DialogResult.No)
                {
                    return;
                }
            }
            textBoxDisplay.Clear();
            textBoxDisplay.Text = "   Longitude\t   Latitude\t\t Mounting Ht\t Overall Ht\t Pole ID\t\t Cost\r\n";
            // Builds all the rows in one StringBuilder and appends it to the text box once, so the
            // text box is updated a single time for the whole table.
            StringBuilder sb = new StringBuilder();
            foreach (PolePt plpt in poleList)
            {
                sb.AppendLine(plpt.Longitude.ToString("F8") + "\t" + plpt.Latitude.ToString("F8") + "\t" 
                    + plpt.MountingHeight.ToString("F3") + "\t\t" + plpt.OverallHeight.ToString("F3") + "\t\t"
                    + plpt.PoleID + "\t\t" + plpt.Cost.ToString("F2"));
            }
            textBoxDisplay.Text += sb;
        }

        private void buttonDisplayOutsidePts_Click(object sender, EventArgs e)
        {
            textBoxDisplay.Clear();
            textBoxDisplay.Text = "   Longitude\t\t   Latitude";
            // The columns are longitude then latitude, each with 12 decimal places, one point per
            // line, in the order of borderList.
            foreach(LatLongPt ll in borderList)
            {
                textBoxDisplay.Text += "\r\n" + ll.longitude.ToString("F12") + "\t" + ll.latitude.ToString("F12");
            }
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
            this.buttonClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelNumPoles = new System.Windows.Forms.Label();
            this.labelAreaOfPoles = new System.Windows.Forms.Label();
            this.buttonDisplayPoles = new System.Windows.Forms.Button();
            this.buttonDisplayOutsidePts = new System.Windows.Forms.Button();
            this.textBoxDisplay = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(198, 544);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Number of Poles:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Area of Poles:";
            // 
            // labelNumPoles
            // 
            this.labelNumPoles.AutoSize = true;
            this.labelNumPoles.Location = new System.Drawing.Point(108, 5);
            this.labelNumPoles.Name = "labelNumPoles";
            this.labelNumPoles.Size = new System.Drawing.Size(10, 13);
            this.labelNumPoles.TabIndex = 3;
            this.labelNumPoles.Text = ".";
            // 
            // labelAreaOfPoles
            // 
            this.labelAreaOfPoles.AutoSize = true;
            this.labelAreaOfPoles.Location = new System.Drawing.Point(107, 29);
            this.labelAreaOfPoles.Name = "labelAreaOfPoles";
            this.labelAreaOfPoles.Size = new System.Drawing.Size(10, 13);
            this.labelAreaOfPoles.TabIndex = 4;
            this.labelAreaOfPoles.Text = ".";
            // 
            // buttonDisplayPoles
            // 
            this.buttonDisplayPoles.Location = new System.Drawing.Point(19, 60);
            this.buttonDisplayPoles.Name = "buttonDisplayPoles";
            this.buttonDisplayPoles.Size = new System.Drawing.Size(130, 23);
            this.buttonDisplayPoles.TabIndex = 5;
            this.buttonDisplayPoles.Text = "Display Pole List";
            this.buttonDisplayPoles.UseVisualStyleBackColor = true;
            this.buttonDisplayPoles.Click += new System.EventHandler(this.buttonDisplayPoles_Click);
            // 
            // buttonDisplayOutsidePts
            // 
            this.buttonDisplayOutsidePts.Location = new System.Drawing.Point(19, 92);
            this.buttonDisplayOutsidePts.Name = "buttonDisplayOutsidePts";
            this.buttonDisplayOutsidePts.Size = new System.Drawing.Size(130, 23);
            this.buttonDisplayOutsidePts.TabIndex = 6;
            this.buttonDisplayOutsidePts.Text = "Display outside points";
            this.buttonDisplayOutsidePts.UseVisualStyleBackColor = true;
            this.buttonDisplayOutsidePts.Click += new System.EventHandler(this.buttonDisplayOutsidePts_Click);
            // 
            // textBoxDisplay
            // 
            this.textBoxDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDisplay.Location = new System.Drawing.Point(1, 126);
            this.textBoxDisplay.Multiline = true;
            this.textBoxDisplay.Name = "textBoxDisplay";
            this.textBoxDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDisplay.Size = new System.Drawing.Size(740, 397);
            this.textBoxDisplay.TabIndex = 7;
            // 
            // PoleFileStatisticsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 579);
            this.Controls.Add(this.textBoxDisplay);
            this.Controls.Add(this.buttonDisplayOutsidePts);
            this.Controls.Add(this.buttonDisplayPoles);
            this.Controls.Add(this.labelAreaOfPoles);
            this.Controls.Add(this.labelNumPoles);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Name = "PoleFileStatisticsDlg";
            this.Text = "Pole File Statistics";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
