/*
 * Reads a text file that describes routers and links, builds an adjacency-list graph from it and
 * writes a coverage report into the rich text box each time the button is clicked. The first line
 * lists router ids, and each later line gives one edge as two integers. The hop limit from the
 * numeric box, which is set to 5 on load, plus one is passed to makeGraphReport. Per-node results
 * are tallied by coverage count and sorted into nodes with no service and nodes with cuts. The
 * file is read again and the graph rebuilt on every click, so changes to the file show up without
 * reopening the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using allatia.arrayGraphs;

namespace AMeshModel {
    public class GraphAnalaysisReport : System.Windows.Forms.Form {
        private string input;
        private int meter_offset;
        private AdjacencyListGraph alg;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RichTextBox rtb_report;
        private System.Windows.Forms.NumericUpDown numHopNo;
        private System.Windows.Forms.Label label1;

        public GraphAnalaysisReport(string inputFile, MeshStudyForm meshstudyform, int meterOffset) {
            this.meter_offset = (meterOffset);
            this.input = inputFile;
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e) {
            if (!System.IO.File.Exists(input)) {
                return;
            }
            string[] lines = System.IO.File.ReadAllLines(input);
            if (lines.Length == 0) {
                return;
            }
            this.rtb_report.Clear();
            // The first line holds space-separated router ids. An empty file returns above before
            // reaching here.
            rtb_report.AppendText("routers=" + lines[0] + "\n");
            List<int> master_list = new List<int>();
            string[] tmp_list = lines[0].Split(new char[] { ' ' });
            // Starts at 1 and is raised only by edge endpoints, so router ids that appear in no
            // edge do not affect the graph size.
            int max_id = 1;
            int number;
            foreach (string numS in tmp_list) {
                if (int.TryParse(numS, out number)) {
                    master_list.Add(number);
                }
            }
            List<Edge> edges_l = new List<Edge>();
            for (int i = 1; i < lines.Length; i++) {
                string[] t_array = lines[i].Split(new char[] { ' ' });
                // Only lines with exactly two single-space-separated integers become edges; any
                // other line is skipped without notice.
                if (t_array.Length == 2) {
                    int first, next; 
                    if (int.TryParse(t_array[0], out first) && int.TryParse(t_array[1],out next)) {
                        edges_l.Add(new Edge(first, next));
                        if (first > max_id) {
                            max_id = first;
                        }
                        if (next > max_id) {
                            max_id = next;
                        }
                    }
                }
            }
            alg = new AdjacencyListGraph(max_id, master_list, edges_l);
            // With the load default of 5, the report is asked for 6 hops.
            int maxNumberOfHops = 1 + (int)this.numHopNo.Value;

            GraphReporter gr = alg.makeGraphReport(master_list, maxNumberOfHops);
            int arrIndx = master_list.Count + 1;
            // Sized from the raw token count of the first line, including tokens that failed to
            // parse, so "1 2 3" gives four buckets, indexed 0 to 3.
            int[] limitArray = new int[tmp_list.Length + 1];
            for (int i = 0; i < (tmp_list.Length + 1); i++) {
                limitArray[i] = 0;
            }
            List<string> cutList = new List<string>();
            List<string> noCov = new List<string>();
            for (int i = arrIndx; i < gr.NodeCount; i++) {
                // Report indices are shifted down by the meter offset, and only positive results
                // are tallied. For example, with an offset of 10, index 12 is reported as node 2,
                // while index 10 is dropped.
                int mapId = i - meter_offset;
                if (mapId > 0) {
                    limitArray[gr[i].coverageCount]++;
                    int cov = gr[i].coverageCount;
                    int cutCount = gr[i].cutCount;
                    // A cut count of int.MaxValue marks a node with no coverage; nodes with zero
                    // cuts appear in neither list.
                    if (cutCount == int.MaxValue) {
                        noCov.Add("node " + mapId.ToString() + " coverage " + cov.ToString() + " no coverage/no cuts");
                    } else if (cutCount > 0) {
                        cutList.Add("node " + mapId.ToString() + " coverage " + cov.ToString() + " cuts" + cutCount.ToString());
                    }
                }
            }
            // Finds the highest bucket from the top down to 2 that holds a count. For buckets
            // [1,2,1,0] this gives 2, and lines are printed for coverage 0, 1 and 2.
            int cutIndx = tmp_list.Length;
            for (int i = tmp_list.Length; i > 1; i--) {
                if (limitArray[i] != 0) {
                    cutIndx = i;
                    break;
                }
            }
            for (int i = 0; i <= cutIndx; i++) {
                if (limitArray[i] > 0) {
                    rtb_report.AppendText("connected " + i.ToString() + "  count is " + limitArray[i].ToString() + "\n");
                }
            }
            rtb_report.AppendText(" Nodes with no service \n");
            foreach (string s in noCov) {
                rtb_report.AppendText(s + "\n");
            }
            
            rtb_report.AppendText(" Nodes with vulnerabilities \n");
            foreach (string s in cutList) {
                rtb_report.AppendText(s + "\n");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            button1 = new System.Windows.Forms.Button();
            rtb_report = new System.Windows.Forms.RichTextBox();
            numHopNo = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numHopNo)).BeginInit();
            SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(button1_Click);
            // 
            // rtb_report
            // 
            this.rtb_report.Location = new System.Drawing.Point(3, 41);
            this.rtb_report.Name = "rtb_report";
            this.rtb_report.Size = new System.Drawing.Size(973, 383);
            this.rtb_report.TabIndex = 1;
            this.rtb_report.Text = "";
            // 
            // numHopNo
            // 
            this.numHopNo.Location = new System.Drawing.Point(278, 16);
            this.numHopNo.Name = "numHopNo";
            this.numHopNo.Size = new System.Drawing.Size(120, 20);
            this.numHopNo.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(142, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Maximum Hop for Analysis";
            // 
            // GraphAnalaysisReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(988, 529);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numHopNo);
            this.Controls.Add(this.rtb_report);
            this.Controls.Add(this.button1);
            this.Name = "GraphAnalaysisReport";
            this.Text = "Graph Analysis Report";
            this.Load += new System.EventHandler(GraphAnalaysisReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numHopNo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Sets the default hop limit before the first click, which feeds the hop count used in
        /// button1_Click.
        /// </summary>
        private void GraphAnalaysisReport_Load(object sender, EventArgs e) {
            this.numHopNo.Value = 5;
        }

    }
}
