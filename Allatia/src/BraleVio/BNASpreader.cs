/*
 * Generates parallel offset copies of the polygons and polylines in a BNA file and writes them to
 * a new BNA file. The form collects an input path, an output path, how many copies to make on each
 * side, a spacing in meters and whether to keep the unshifted shape. Convert reads the file with
 * ReadItemsFromBna, builds the copies with ProcessBnaFile and saves them with WriteBNAPOLY.
 * ProcessBnaFile steps a signed offset index across the requested range and turns each index into
 * a displacement in degrees. It builds each shifted vertex with SegSeg or LLSeg and drops vertices
 * that land too close to the original shape. One cosine of the first point's latitude scales
 * longitude for the whole file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util.Help;
using ALLATIA.WinUtil;

namespace BraleVio
{
    public class BNASpreader : Form
    {
        private IContainer components;
        private TextBox _tbNameInput;
        private Button butBrowse;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private Button butConvert;
        /// <summary>
        /// Count of offset copies on the outside of polygons or the left of polylines.
        /// </summary>
        private NumericUpDown _numOutsideLeft;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Offset spacing in meters, converted to degrees in ProcessBnaFile.
        /// </summary>
        private NumericUpDown numSpacing;
        private Label label3;
        private TextBox _tbNameOutput;
        private Label label4;
        private NumericUpDown _numInsideRight;
        /// <summary>
        /// When checked, the zero-offset copy (index 0) is kept in the output.
        /// </summary>
        private CheckBox _cxUseOriginal;
        private Button _btnClose;
        private Button _btnHelp;

        public BNASpreader()
        {
            InitializeComponent();
            HWNDForCSharpDlg.LocateDlgOverParent(this);
        }

        private void butBrowse_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = _tbNameInput.Text;
            openFileDialog1.DefaultExt = "bna";
            openFileDialog1.Filter = "BNA files (*.bna)|*.bna|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                _tbNameInput.Text = openFileDialog1.FileName;
                // Suggests an output name by appending to the full input path, so "roads.bna"
                // becomes "roads.bnaSpread.BNA".
                _tbNameOutput.Text = _tbNameInput.Text + "Spread.BNA";
            }
        }

        private void butConvert_Click(object sender, EventArgs e)
        {
            int Outline = (int)_numOutsideLeft.Value;
            int innerd = (int)_numInsideRight.Value;
            double space = (double)numSpacing.Value; // meters

            // If the input path does not exist, nothing happens and no message is shown.
            if (File.Exists(_tbNameInput.Text))
            {
                List<BNAPolygon> polygons;
                // Also fails when the first polygon has no points, because ProcessBnaFile reads
                // polygons[0].pts[0] for its longitude scale.
                if (!ReadItemsFromBna(_tbNameInput.Text, out polygons) || (polygons.Count == 0) || (polygons[0].pts.Count == 0))
                {
                    MessageBox.Show("Could not read file named:" + _tbNameInput.Text);
                    return;
                }
                polygons = ProcessBnaFile(polygons, _cxUseOriginal.Checked, innerd, Outline, space);

                string outfilen = _tbNameOutput.Text;
                // Case-insensitive check: "out" becomes "out.BNA", while "out.bna" is kept as is.
                if (!outfilen.ToLower().EndsWith(".bna"))
                {
                    outfilen += ".BNA";
                }
                MessageBox.Show("Writting file named:" + outfilen);
                WriteBNAPOLY(outfilen, polygons);
            }
        }

        /// <summary>
        /// True when two points are within 1e-5 degrees (squared sum below 1e-10), with no
        /// longitude scaling; used to spot a closing vertex that repeats the first.
        /// </summary>
        private bool PtsTooClose(double lat0, double lng0, double lat1, double lng1)
        {
            double dlat = lat0 - lat1;
            double dlng = lng0 - lng1;
            double dist = dlat * dlat + dlng * dlng;
            return (dist < 1e-10);
        }

        /// <summary>
        /// Sums the shoelace cross terms with longitude as x and latitude as y, and returns true
        /// when the sum is positive. For (lat,lng) points (0,0),(0,1),(1,1),(1,0) the terms are
        /// 0,1,1,0, so the result is true. The caller passes this as bClockwise.
        /// </summary>
        private bool GetWindingForPoly(BNAPolygon bp)
        {
            double dval = 0;
            for (int i = 0; i < bp.pts.Count; i++)
            {
                int j = (i + 1) % bp.pts.Count;
                dval += bp.pts[i].longitude * bp.pts[j].latitude - bp.pts[i].latitude * bp.pts[j].longitude;
            }
            return (dval > 0);
        }

        /// <summary>
        /// Returns a new list, which is empty when nothing is requested. Index i runs from
        /// -max(inside,outside) to +max and the displacement is i*dispI, so the sign of i picks the
        /// side and its size sets the distance; i=0 reproduces the original. Overwrites header[2]
        /// of each input shape.
        /// </summary>
        public List<BNAPolygon> ProcessBnaFile(List<BNAPolygon> polygons, bool bIncludeOriginal, int numInsideRight, int numOutsideLeft, double space)
        {
            List<BNAPolygon> retval = new List<BNAPolygon>();

            if ( (numInsideRight==0) && (numOutsideLeft==0) && !bIncludeOriginal)
            {
                return retval;
            }

            // Longitude scale is taken once from the first point of the first polygon and used for
            // every shape.
            double cosTheta = Math.Cos((Math.PI / 180) * polygons[0].pts[0].latitude);
            // Converts meters to kilometres to degrees: 250 m gives 0.25 / LLPT.KM_PER_DEGREE
            // degrees per step.
            double dispI = 0.001 * space / LLPT.KM_PER_DEGREE; // degrees
            // Example: inside 2 and outside 1 give i from -2 to 2; ShouldWeAddThis then drops
            // indices beyond the count for their side.
            int stidx = (numInsideRight > numOutsideLeft) ? -numInsideRight : -numOutsideLeft;
            int eidx = (numInsideRight > numOutsideLeft) ? numInsideRight : numOutsideLeft;
            foreach (BNAPolygon bp in polygons)
            {
                // Closed shapes with fewer than three vertices fall to the polyline branch, where
                // the Count > 3 test skips them.
                if (bp.closed&&(bp.pts.Count>2))
                {
                    bool bClockwise = GetWindingForPoly(bp);
                    for (int i=stidx;i<=eidx;i++)
                    {
                        if (bIncludeOriginal || (i!=0))
                        {
                            bool ok2Add = ShouldWeAddThis(i, numInsideRight, numOutsideLeft, bClockwise);
                            if (ok2Add)
                            {
                                double disp = i * dispI;
                                List<LatLongPt> items = new List<LatLongPt>();
                                int count = bp.pts.Count;
                                // Drops a repeated closing vertex from the wrap-around count, so
                                // corners at the seam use distinct neighbours.
                                if (PtsTooClose(bp.pts[0].latitude, bp.pts[0].longitude,
                                    bp.pts[count-1].latitude, bp.pts[count-1].longitude))
                                {
                                    count--;
                                }
                                // numIters stays the full vertex count. With 5 vertices whose last
                                // repeats the first, count is 4 and the last pass (j=4) uses
                                // vertices 4,1,2, the same coordinates as j=0, so the ring ends
                                // where it began if both points pass the distance check.
                                GenerateLatLongPts(bp, items, bp.pts.Count, count, disp, cosTheta);
                                // WriteBNAPOLY recomputes the count from the point list rather
                                // than reading this field.
                                bp.header[2] = items.Count.ToString();
                                retval.Add(new BNAPolygon(bp.header, items, bp.closed));
                            }
                        }
                    }
                }
                else
                {
                    // Open polylines need at least four vertices; shorter ones produce no output.
                    if (bp.pts.Count > 3)
                    {
                        for (int i = stidx; i <= eidx; i++)
                        {
                            if (bIncludeOriginal || (i != 0))
                            {
                                // Winding is fixed to true here, so negative indices use the
                                // inside/right count and positive indices use the outside/left
                                // count.
                                bool ok2Add = ShouldWeAddThis(i, numInsideRight, numOutsideLeft, true);
                                if (ok2Add)
                                {
                                    List<LatLongPt> items = new List<LatLongPt>();

                                    double disp = i * dispI;
                                    // make the beginning point and the end point...
                                    double lat0 = bp.pts[0].latitude;
                                    double lng0 = bp.pts[0].longitude;
                                    double lat1 = bp.pts[1].latitude;
                                    double lng1 = bp.pts[1].longitude;
                                    // The start point is offset from the first segment alone,
                                    // since it has no preceding vertex.
                                    LLSeg ss = new LLSeg(lat0, lng0, lat1, lng1);
                                    LLPT pt = ss.getOffsetPt(disp, cosTheta);
                                    if (isPointFarEnuffToBeValid(pt, bp, items, bp.pts.Count-2, bp.pts.Count, disp, cosTheta))
                                    {
                                        items.Add(new LatLongPt(pt.lat, pt.lng));
                                    }

                                    // numIters n-2 with count n: j runs from 0 to n-3 and j+2
                                    // reaches n-1 without wrapping.
                                    GenerateLatLongPts(bp, items, bp.pts.Count - 2, bp.pts.Count, disp, cosTheta);

                                    int last3 = (bp.pts.Count - 2);
                                    // make the last point
                                    // reverse lat long indices to recalc display offset in vector polygon
                                    lat0 = bp.pts[last3 + 1].latitude;
                                    lng0 = bp.pts[last3 + 1].longitude;
                                    lat1 = bp.pts[last3].latitude;
                                    lng1 = bp.pts[last3].longitude;
                                    LLSeg ss1 = new LLSeg(lat0, lng0, lat1, lng1);
                                    // The segment runs backwards here, so negating the
                                    // displacement keeps the end point on the same side as the
                                    // rest of the line.
                                    LLPT pt1 = ss1.getOffsetPt(-disp, cosTheta);
                                    if (isPointFarEnuffToBeValid(pt1, bp, items, bp.pts.Count - 2, bp.pts.Count, disp, cosTheta))
                                    {
                                        items.Add(new LatLongPt(pt1.lat, pt1.lng));
                                    }
                                    // A negative count marks an open line, the same convention
                                    // ReadItemsFromBna reads.
                                    int npts = -items.Count;
                                    bp.header[2] = npts.ToString();  // since this is a polyline...
                                    retval.Add(new BNAPolygon(bp.header, items, bp.closed));
                                }
                            }
                        } // for multi-lines
                    } // if this is a polyline
                } // else polyline
            } // for all polygons

            return retval;
        }

        /// <summary>
        /// With bClockwise true, iter ≤ 0 passes while |iter| ≤ numInsideRight and iter ≥ 0 passes
        /// while |iter| ≤ numOutsideLeft; false swaps the two counts. Example: inside 2, outside 1,
        /// true gives -2,-1,0,1 passing and 2 failing. Index 0 passes whenever either count is
        /// non-negative.
        /// </summary>
        private bool ShouldWeAddThis(int iter, int numInsideRight, int numOutsideLeft, bool bClockwise)
        {
            bool bSnapInside = false;
            bool bSnapOutside = false;
            if (Math.Abs(iter) <= numInsideRight)
            {
                bSnapInside = true;
            }
            if (Math.Abs(iter) <= numOutsideLeft)
            {
                bSnapOutside = true;
            }

            // if clockwise, then negative numbers snap to inside, 
            // and if counter clockwise, then negative numbers snap to outside

            bool bNegNumSnapInside = ((bSnapInside && bClockwise) || (bSnapOutside && !bClockwise));
            bool bNegNumSnapOutside = ((bSnapOutside && bClockwise) || (bSnapInside && !bClockwise));
            bool ok2Add = (((iter <= 0) && bNegNumSnapInside) || ((iter >= 0) && bNegNumSnapOutside));

            return ok2Add;
        }

        /// <summary>
        /// Appends one point per j from 0 to numIters-1, built by SegSeg from vertices j,
        /// (j+1)%count and (j+2)%count; count sets where indices wrap. Rejected points are skipped,
        /// so items can end up shorter than numIters.
        /// </summary>
        private void GenerateLatLongPts(BNAPolygon bp, List<LatLongPt> items, int numIters, int count, double dispI, double cosTheta)
        {
            for (int j = 0; j < numIters; j++)
            {
                int j1 = (j + 1) % count;
                int j2 = (j + 2) % count;
                double lat0 = bp.pts[j].latitude;
                double lng0 = bp.pts[j].longitude;
                double lat1 = bp.pts[j1].latitude;
                double lng1 = bp.pts[j1].longitude;
                double lat2 = bp.pts[j2].latitude;
                double lng2 = bp.pts[j2].longitude;

                SegSeg ss = new SegSeg(lat0, lng0, lat1, lng1, lat2, lng2);
                LLPT pt = ss.getOffsetPt(dispI, cosTheta);
                if (isPointFarEnuffToBeValid(pt, bp, items, numIters, count, dispI, cosTheta))
                {
                    items.Add(new LatLongPt(pt.lat, pt.lng));
                }
            }
        }

        /// <summary>
        /// Squared distance in degrees, with longitude shrunk by cosTheta; it is only compared with
        /// squared thresholds, so no root is taken.
        /// </summary>
        private double getdistLongUnitsAppoxSquared(LLPT a, LatLongPt b, double cosTheta)
        {
            double dlat = a.lat - b.latitude;
            double dlng = (a.lng - b.longitude) * cosTheta;
            return (dlat * dlat + dlng * dlng);
        }

        /// <summary>
        /// Rejects pt if any of the first numIters original vertices lies closer than 0.996 of the
        /// displacement. Squaring makes the sign of dispI irrelevant. The 0.4% slack lets points
        /// sitting exactly at the offset distance survive rounding. With dispI 0 (the original
        /// shape) the threshold is 0, so every point passes.
        /// </summary>
        private bool isPointFarEnuffToBeValid(LLPT pt, BNAPolygon bp, List<LatLongPt> items, int numIters, int count, double dispI, double cosTheta)
        {
            double fac = 0.996 * dispI; // back off this amount
            double distMin2 = fac * fac;
            for (int j = 0; j < numIters; j++)
            {
                double dist = getdistLongUnitsAppoxSquared(pt, bp.pts[j], cosTheta);
                if (dist < distMin2)
                {
                    return false;
                }
            }
            return true;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            _tbNameInput.Text = "";
        }


        /// <summary>
        /// Each record is a header whose third comma field is the point count, followed by that
        /// many "longitude,latitude" lines parsed in invariant culture; a negative count marks an
        /// open polyline. Returns false on a short or non-numeric header. Returns true with the
        /// shapes read so far when a record would run past the end of the file.
        /// </summary>
        public static bool ReadItemsFromBna(string filen, out List<BNAPolygon> polygons)
        {
            polygons = new List<BNAPolygon>();

            // first read the bna file
            if (!File.Exists(filen))
            {
                return false;
            }

            string[] lines = File.ReadAllLines(filen);
            int off = 0;
            // A final line standing alone is never read as a header.
            while (off < (lines.Length - 1))
            {
                // get the pt header...
                List<LatLongPt> items = new List<LatLongPt>();
                string[] sa = lines[off].Split(new char[] { ',' });
                if (sa.Length < 3)
                {
                    return false;
                }
                int numPts = 0;
                bool bok = int.TryParse(sa[2].Trim(), out numPts);
                if (!bok)
                {
                    return false;
                }
                bool IsClosed2;
                // The whole split header is kept, including any quotes or spaces inside its
                // fields.
                List<string> header = new List<string>(sa);
                if (numPts < 0)
                {
                    numPts = Math.Abs(numPts);
                    IsClosed2 = false;
                }
                else
                {
                    IsClosed2 = true;
                }
                if ((off + numPts) >= lines.Length)
                {
                    break;
                }
                // Lines with fewer than two fields or unparsable numbers are skipped silently, so
                // a shape can hold fewer points than its header states; off still advances by the
                // header count.
                for (int i = off + 1; (i <= (off + numPts)) && i < lines.Length; i++)
                {
                    sa = lines[i].Split(new char[] { ',' });
                    if (sa.Length > 1)
                    {
                        LatLongPt pt = new LatLongPt();
                        if (double.TryParse(sa[0], NumberStyles.Float, CultureInfo.InvariantCulture, out pt.longitude))
                        {
                            if (double.TryParse(sa[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pt.latitude))
                            {
                                items.Add(pt);
                            }
                        }
                    }
                }
                off += numPts + 1;
                polygons.Add(new BNAPolygon(header, items, IsClosed2));
            }
            return true;
        }

        /// <summary>
        /// Writes each shape as a header built from the first two header fields and a count
        /// recomputed from its points, negative for open shapes, followed by one line per point.
        /// The array holds the points plus one header per shape, so k fills it exactly.
        /// </summary>
        public static void WriteBNAPOLY(string filen, List<BNAPolygon> frags)
        {
            int totalPathNum = 0;
            foreach (BNAPolygon bp in frags)
            {
                totalPathNum += bp.pts.Count + 1;
            }
            string[] lines = new string[totalPathNum];
            int k = 0;
            foreach (BNAPolygon bp in frags)
            {
                int d = bp.closed ? bp.pts.Count : -bp.pts.Count;
                lines[k++] = bp.header[0] + ", " + bp.header[1]
                    + ", " + d.ToString();
                foreach (LatLongPt pt in bp.pts)
                {
                    lines[k++] = pt.ToBnaString();
                }
            }
            File.WriteAllLines(filen, lines);
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("BNASpreader");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both copy counts default to 1. Spacing runs from 0 to 50000 with one decimal place, and
        /// the keep-original box starts checked. Close returns DialogResult.OK, which closes the
        /// form when it is shown as a dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this._tbNameInput = new System.Windows.Forms.TextBox();
            this.butBrowse = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.butConvert = new System.Windows.Forms.Button();
            this._numOutsideLeft = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numSpacing = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this._tbNameOutput = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._numInsideRight = new System.Windows.Forms.NumericUpDown();
            this._cxUseOriginal = new System.Windows.Forms.CheckBox();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._numOutsideLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numInsideRight)).BeginInit();
            this.SuspendLayout();
            // 
            // _tbNameInput
            // 
            this._tbNameInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbNameInput.Location = new System.Drawing.Point(146, 15);
            this._tbNameInput.Name = "_tbNameInput";
            this._tbNameInput.Size = new System.Drawing.Size(556, 20);
            this._tbNameInput.TabIndex = 1;
            // 
            // butBrowse
            // 
            this.butBrowse.Location = new System.Drawing.Point(12, 12);
            this.butBrowse.Name = "butBrowse";
            this.butBrowse.Size = new System.Drawing.Size(128, 23);
            this.butBrowse.TabIndex = 0;
            this.butBrowse.Text = "Browse for BNA file...";
            this.butBrowse.UseVisualStyleBackColor = true;
            this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // butConvert
            // 
            this.butConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butConvert.Location = new System.Drawing.Point(15, 159);
            this.butConvert.Name = "butConvert";
            this.butConvert.Size = new System.Drawing.Size(125, 23);
            this.butConvert.TabIndex = 11;
            this.butConvert.Text = "Convert";
            this.butConvert.UseVisualStyleBackColor = true;
            this.butConvert.Click += new System.EventHandler(this.butConvert_Click);
            // 
            // _numOutsideLeft
            // 
            this._numOutsideLeft.Location = new System.Drawing.Point(393, 67);
            this._numOutsideLeft.Name = "_numOutsideLeft";
            this._numOutsideLeft.Size = new System.Drawing.Size(87, 20);
            this._numOutsideLeft.TabIndex = 5;
            this._numOutsideLeft.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(143, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(235, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Number of outside polygons or left side polylines:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 129);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Spacing between lines (meters):";
            // 
            // numSpacing
            // 
            this.numSpacing.DecimalPlaces = 1;
            this.numSpacing.Location = new System.Drawing.Point(193, 127);
            this.numSpacing.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.numSpacing.Name = "numSpacing";
            this.numSpacing.Size = new System.Drawing.Size(110, 20);
            this.numSpacing.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(53, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Output Filename:";
            // 
            // _tbNameOutput
            // 
            this._tbNameOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbNameOutput.Location = new System.Drawing.Point(146, 41);
            this._tbNameOutput.Name = "_tbNameOutput";
            this._tbNameOutput.Size = new System.Drawing.Size(556, 20);
            this._tbNameOutput.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(143, 97);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Number of inside polygons or right side polylines:";
            // 
            // _numInsideRight
            // 
            this._numInsideRight.Location = new System.Drawing.Point(393, 95);
            this._numInsideRight.Name = "_numInsideRight";
            this._numInsideRight.Size = new System.Drawing.Size(87, 20);
            this._numInsideRight.TabIndex = 7;
            this._numInsideRight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _cxUseOriginal
            // 
            this._cxUseOriginal.AutoSize = true;
            this._cxUseOriginal.Checked = true;
            this._cxUseOriginal.CheckState = System.Windows.Forms.CheckState.Checked;
            this._cxUseOriginal.Location = new System.Drawing.Point(330, 128);
            this._cxUseOriginal.Name = "_cxUseOriginal";
            this._cxUseOriginal.Size = new System.Drawing.Size(243, 17);
            this._cxUseOriginal.TabIndex = 10;
            this._cxUseOriginal.Text = "Keep original polyline or polygon in output file?";
            this._cxUseOriginal.UseVisualStyleBackColor = true;
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnClose.Location = new System.Drawing.Point(546, 159);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 12;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(627, 159);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 13;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // BNASpreader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(714, 194);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._cxUseOriginal);
            this.Controls.Add(this._numInsideRight);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._tbNameOutput);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numSpacing);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._numOutsideLeft);
            this.Controls.Add(this.butConvert);
            this.Controls.Add(this.butBrowse);
            this.Controls.Add(this._tbNameInput);
            this.Name = "BNASpreader";
            this.Text = "BNA Route or Polygon Spreading";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this._numOutsideLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numInsideRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }


}
