/*
 * A Windows Forms dialog that works out a per-meter latency figure for the mesh below one
 * transmitter, or below every transmitter, and shows the result as text or CSV that can be saved
 * to a file. CreateLatencyList loads each transmitter's saved point results and report points and
 * walks the parent links hop level by hop level to sum the great-circle distance back to the
 * transmitter. The button handlers first read the device latency from the form, then build,
 * optionally range-filter and sort the lists, and render them into the shared StringBuilder, which
 * the save button writes out as shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

using ALLATIA.Util;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
	public class LatencyReport : Form {
		
		private readonly string theCSVHeader = "meter_id, latency, hopcount, distance\n";
		
		readonly double sp_Light = .29979;
		readonly double inverseSpeedLight = 1 / .29979;
		
		/// <summary>
		/// Holds the last rendered report; it stays null until a report runs, and saving does
		/// nothing before then.
		/// </summary>
		StringBuilder sb;

		double latencyDevice = 1;
		
		quickCalcHolder qch;
		/// <summary>
		/// Index into qch.txPoints; a value of zero or below leaves the single-transmitter button
		/// disabled.
		/// </summary>
		int activeTx;
	
		public LatencyReport(quickCalcHolder _qch, int _activeTx){
			qch = _qch;
			activeTx = _activeTx;
			InitializeComponent();
		}

		/// <summary>
		/// Enables the min/max inputs only while range filtering is checked; it runs on load and
		/// whenever the checkbox changes.
		/// </summary>
		internal void updateFilta(){
			bool ison = cx_filter.Checked;
			numMaxRange.Enabled = ison;
			numMinRange.Enabled = ison;
		}
		void LatencyReport_Load(object sender, EventArgs e)
		{
			updateFilta();
			
			if (activeTx > 0){
				LatLongLabelPt ptll = qch.txPoints[activeTx];
				String label = ptll.Label;
				butRunLatency.Text = "Calculate latency for " + label;
				butRunLatency.Enabled = true;
			} else {
				butRunLatency.Enabled = false;
				butRunLatency.Text = "no selected sector";
			}
		}
		
		void butRunLatency_Click(object sender, EventArgs e)
		{
			// Read here, before the list is built, because CreateLatencyList passes it to
			// MakeReportLine.
			latencyDevice = Decimal.ToDouble(numDeviceLatency.Value);
			GetLatencyFor(activeTx);
		}
		
		/// <summary>
		/// Keys each result by meterIndex; on duplicate indexes the later entry wins.
		/// </summary>
		internal static Dictionary <int, PtResult > createDictMI_To_Result(List<PtResult> pointList){
			Dictionary<int, PtResult > res = new Dictionary<int, PtResult>();
			for (int i = 0;i < pointList.Count; i++){
				res[pointList[i].meterIndex] = pointList[i];
			}
			return res;
		}
		
		internal List <Latency> CreateLatencyList(int selection){
			
			LatLongLabelPt ptll = qch.txPoints[selection];
			String label = ptll.Label;
			// create a base transmitting point result
			PtResult basePtResult = new PtResult(
				ptll.latitude,
				ptll.longitude,
				0,
				-9999);
			
			List<ReportPt> theIndividualReports; ModelParameters.getReportPtsFromFileForTx(out theIndividualReports, label);;
			List <PtResult> listOfPointResults = ModelParameters.getPtResultsFromFileForTx(label);
			Dictionary<int, PtResult> dictMI_pr = createDictMI_To_Result(listOfPointResults);
			// Key 0 stands for the transmitter, so hop-0 meters can find it as their parent; any
			// loaded result with index 0 is replaced.
			dictMI_pr[0] = basePtResult;
			
			Dictionary<int, double> distancesPerMeter = new Dictionary<int, double>();
			Dictionary<int, double> latencyPerMeter = new Dictionary<int, double>();

			// update the results with the individual report information.
			int depthOfAssociations = 0;
			foreach(ReportPt rp in theIndividualReports){
				int index = rp.meterIndex;
				PtResult myPtRes;
				if (dictMI_pr.TryGetValue(index, out myPtRes)){
					myPtRes.updateWithReportPtInfo(rp);
					if (rp.hops > depthOfAssociations){
						depthOfAssociations = rp.hops;
					}
				}
			}
			// calculate the hop distances for each section
			for(int hops = 0 ; hops <= depthOfAssociations ; hops ++ ){
				foreach(PtResult ptResult in listOfPointResults){
					if (ptResult.hops != hops){
						continue;
					};
					PtResult parent;
					if (dictMI_pr.TryGetValue(ptResult.parentIndex, out parent)){
						double currentDistance = Bearing.getDistanceGreatCircleHaversine(ptResult, parent);
						distancesPerMeter[ptResult.meterIndex] = currentDistance;
						if (hops == 0){
							latencyPerMeter[ptResult.meterIndex] = currentDistance;
						}
						
						double partiial = 0;
						if (latencyPerMeter.TryGetValue(ptResult.parentIndex, out partiial)){
							latencyPerMeter[ptResult.meterIndex] = partiial + currentDistance;
						}
					}
				}
			}
			// final summing.
			List<Latency> theReptList = new List<Latency>();
			foreach(PtResult ptResult in listOfPointResults){
				double hops;
				// Only meters that received a cumulative distance are reported; the out value is
				// that distance, not a hop count.
				if (latencyPerMeter.TryGetValue(ptResult.meterIndex, out hops)){
					Latency reptLine = new Latency(ptResult, hops);
					reptLine.MakeReportLine(latencyDevice);
					theReptList.Add(reptLine);
				}
			}
				return theReptList;
		}
		
		void GetLatencyFor(int selection){
			
			bool doFilter = cx_filter.Checked;
			bool doCSV = cx_asCSV.Checked;
			// A header is only written in CSV mode.
			bool doCSVHeader = cx_add_header.Checked && doCSV;

			List<Latency> reptLines = CreateLatencyList(selection);
			
			// Sorts in descending order of latency; the scaled difference is truncated, so values
			// closer than 0.001 compare as equal.
			reptLines.Sort((Latency a, Latency b)=>{return (int) (1000 * (b.latency - a.latency));});
			sb = new StringBuilder();
			
			if (doCSVHeader){
				sb.Append(theCSVHeader);
			}
			
			if (doFilter){
				reptLines = FilterLatList(reptLines);
			}
			
			
			foreach(Latency repLine in reptLines){
				if (doCSV) {
					// CSV lines are recomputed with the current device latency; plain text uses
					// the rep line prepared in CreateLatencyList.
					repLine.calculateLatency(latencyDevice);
					sb.Append(repLine.getCSV() + "\n");
				} else {	
					sb.Append(repLine.rep + "\n");			
				}
			}
			
			rtb_dfs.Text = sb.ToString();
		}
		
		internal List<Latency> FilterLatList (List <Latency> list){
			double minrange = Decimal.ToDouble(this.numMinRange.Value);
			double maxrange = Decimal.ToDouble(this.numMaxRange.Value);
			List <Latency> ret = new List<Latency>();
			foreach(Latency rep in list){
				double lateny = rep.calculateLatency(latencyDevice);
				// Both bounds are exclusive, so a value equal to min or max is dropped.
				if ((lateny > minrange) && (lateny < maxrange)){
					ret.Add(rep);
				}
			}
			return ret;
		}

		
		void butReportAll_Click(object sender, EventArgs e)
		{
			bool doFilter = cx_filter.Checked;
			bool doCSV = cx_asCSV.Checked;
			bool doCSVHeader = cx_add_header.Checked && doCSV;
			
			latencyDevice = Decimal.ToDouble(numDeviceLatency.Value);
			List <Latency> allReports = new List<Latency>();
			// Starts at 1, matching the load check that treats index 0 as no transmitter.
			for(int i = 1 ; i < qch.txPoints.Count ; i ++ ){
				List<Latency> reptLines = CreateLatencyList(i);
				// Filtering is done per transmitter, and the merged list is sorted once across all
				// of them.
				if (doFilter){
					reptLines = FilterLatList(reptLines);
				}
				allReports.AddRange(reptLines);
			}

			allReports.Sort( (Latency a, Latency b)=>
							{return (int) (1000 * (b.latency - a.latency));});
						
			sb = new StringBuilder();
			
			if (doCSVHeader){
				sb.Append(theCSVHeader);
			}

			foreach(Latency repLine in allReports){
				if (doCSV) {
					repLine.calculateLatency(latencyDevice);
					sb.Append(repLine.getCSV() + "\n");
				} else {	
					sb.Append(repLine.rep + "\n");			
				}
			}
			
			rtb_dfs.Text = sb.ToString();
		}
		
		void cx_add_header_CheckedChanged(object sender, EventArgs e)
		{
			
		}
		
		void butSaveReport_Click(object sender, EventArgs e)
		{
			if (sb == null) return;
			saveFileDialog1.InitialDirectory = DataPath.GetProjectDir();
			if(saveFileDialog1.ShowDialog() == DialogResult.OK){
				String filename = saveFileDialog1.FileName;
				// Writes exactly the text last rendered, in whatever format was chosen at that
				// time.
				File.WriteAllText(filename, sb.ToString());
			}
			
		}
		
		void cx_filter_CheckedChanged(object sender, EventArgs e)
		{
			updateFilta();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private IContainer components;
		private NumericUpDown numDeviceLatency;
		private Button butClose;
		private Button butSaveReport;
		private Button butRunLatency;
		private RichTextBox rtb_dfs;
		private Label label1;
		private Button butReportAll;
		private CheckBox cx_asCSV;
		private CheckBox cx_add_header;
		private SaveFileDialog saveFileDialog1;
		private CheckBox cx_filter;
		private GroupBox groupBox1;
		private Label label3;
		private Label label2;
		private NumericUpDown numMaxRange;
		private NumericUpDown numMinRange;
		void InitializeComponent()
		{
			this.numDeviceLatency = new System.Windows.Forms.NumericUpDown();
			this.butClose = new System.Windows.Forms.Button();
			this.butSaveReport = new System.Windows.Forms.Button();
			this.butRunLatency = new System.Windows.Forms.Button();
			this.rtb_dfs = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.butReportAll = new System.Windows.Forms.Button();
			this.cx_asCSV = new System.Windows.Forms.CheckBox();
			this.cx_add_header = new System.Windows.Forms.CheckBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.cx_filter = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numMaxRange = new System.Windows.Forms.NumericUpDown();
			this.numMinRange = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numDeviceLatency)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMinRange)).BeginInit();
			this.SuspendLayout();
			// 
			// numDeviceLatency
			// 
			this.numDeviceLatency.DecimalPlaces = 3;
			this.numDeviceLatency.Increment = new decimal(new int[] {
									1,
									0,
									0,
									65536});
			this.numDeviceLatency.Location = new System.Drawing.Point(217, 47);
			this.numDeviceLatency.Maximum = new decimal(new int[] {
									10000,
									0,
									0,
									0});
			this.numDeviceLatency.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									131072});
			this.numDeviceLatency.Name = "numDeviceLatency";
			this.numDeviceLatency.Size = new System.Drawing.Size(84, 20);
			this.numDeviceLatency.TabIndex = 13;
			this.numDeviceLatency.Value = new decimal(new int[] {
									10,
									0,
									0,
									65536});
			// 
			// butClose
			// 
			this.butClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butClose.Location = new System.Drawing.Point(1070, 12);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(75, 23);
			this.butClose.TabIndex = 12;
			this.butClose.Text = "Close";
			this.butClose.UseVisualStyleBackColor = true;
			// 
			// butSaveReport
			// 
			this.butSaveReport.Location = new System.Drawing.Point(535, 16);
			this.butSaveReport.Name = "butSaveReport";
			this.butSaveReport.Size = new System.Drawing.Size(143, 23);
			this.butSaveReport.TabIndex = 11;
			this.butSaveReport.Text = "Save display  to file";
			this.butSaveReport.UseVisualStyleBackColor = true;
			this.butSaveReport.Click += new System.EventHandler(this.butSaveReport_Click);
			// 
			// butRunLatency
			// 
			this.butRunLatency.Location = new System.Drawing.Point(268, 16);
			this.butRunLatency.Name = "butRunLatency";
			this.butRunLatency.Size = new System.Drawing.Size(242, 23);
			this.butRunLatency.TabIndex = 9;
			this.butRunLatency.Text = "Calculate latency reports";
			this.butRunLatency.UseVisualStyleBackColor = true;
			this.butRunLatency.Click += new System.EventHandler(this.butRunLatency_Click);
			// 
			// rtb_dfs
			// 
			this.rtb_dfs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.rtb_dfs.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rtb_dfs.Location = new System.Drawing.Point(28, 75);
			this.rtb_dfs.Name = "rtb_dfs";
			this.rtb_dfs.Size = new System.Drawing.Size(1117, 454);
			this.rtb_dfs.TabIndex = 8;
			this.rtb_dfs.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(48, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(155, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Device latency (micro seconds)";
			// 
			// butReportAll
			// 
			this.butReportAll.Location = new System.Drawing.Point(32, 16);
			this.butReportAll.Name = "butReportAll";
			this.butReportAll.Size = new System.Drawing.Size(217, 23);
			this.butReportAll.TabIndex = 15;
			this.butReportAll.Text = "Calculate Latency for entire project";
			this.butReportAll.UseVisualStyleBackColor = true;
			this.butReportAll.Click += new System.EventHandler(this.butReportAll_Click);
			// 
			// cx_asCSV
			// 
			this.cx_asCSV.AutoSize = true;
			this.cx_asCSV.Location = new System.Drawing.Point(351, 52);
			this.cx_asCSV.Name = "cx_asCSV";
			this.cx_asCSV.Size = new System.Drawing.Size(94, 17);
			this.cx_asCSV.TabIndex = 16;
			this.cx_asCSV.Text = "Display as csv";
			this.cx_asCSV.UseVisualStyleBackColor = true;
			// 
			// cx_add_header
			// 
			this.cx_add_header.AutoSize = true;
			this.cx_add_header.Location = new System.Drawing.Point(472, 52);
			this.cx_add_header.Name = "cx_add_header";
			this.cx_add_header.Size = new System.Drawing.Size(113, 17);
			this.cx_add_header.TabIndex = 17;
			this.cx_add_header.Text = "Add header to csv";
			this.cx_add_header.UseVisualStyleBackColor = true;
			this.cx_add_header.CheckedChanged += new System.EventHandler(this.cx_add_header_CheckedChanged);
			// 
			// cx_filter
			// 
			this.cx_filter.AutoSize = true;
			this.cx_filter.Location = new System.Drawing.Point(6, 13);
			this.cx_filter.Name = "cx_filter";
			this.cx_filter.Size = new System.Drawing.Size(92, 17);
			this.cx_filter.TabIndex = 18;
			this.cx_filter.Text = "Filter by range";
			this.cx_filter.UseVisualStyleBackColor = true;
			this.cx_filter.CheckedChanged += new System.EventHandler(this.cx_filter_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.numMaxRange);
			this.groupBox1.Controls.Add(this.numMinRange);
			this.groupBox1.Controls.Add(this.cx_filter);
			this.groupBox1.Location = new System.Drawing.Point(699, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(333, 66);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "FilterResults";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(134, 42);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 13);
			this.label3.TabIndex = 22;
			this.label3.Text = "Max latency";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(133, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(61, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "Min latency";
			// 
			// numMaxRange
			// 
			this.numMaxRange.DecimalPlaces = 3;
			this.numMaxRange.Location = new System.Drawing.Point(230, 38);
			this.numMaxRange.Maximum = new decimal(new int[] {
									10000,
									0,
									0,
									0});
			this.numMaxRange.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									131072});
			this.numMaxRange.Name = "numMaxRange";
			this.numMaxRange.Size = new System.Drawing.Size(84, 20);
			this.numMaxRange.TabIndex = 20;
			this.numMaxRange.Value = new decimal(new int[] {
									10,
									0,
									0,
									0});
			// 
			// numMinRange
			// 
			this.numMinRange.DecimalPlaces = 3;
			this.numMinRange.Increment = new decimal(new int[] {
									1,
									0,
									0,
									65536});
			this.numMinRange.Location = new System.Drawing.Point(230, 12);
			this.numMinRange.Maximum = new decimal(new int[] {
									10000,
									0,
									0,
									0});
			this.numMinRange.Name = "numMinRange";
			this.numMinRange.Size = new System.Drawing.Size(84, 20);
			this.numMinRange.TabIndex = 19;
			this.numMinRange.Value = new decimal(new int[] {
									10,
									0,
									0,
									65536});
			// 
			// LatencyReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1177, 541);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cx_add_header);
			this.Controls.Add(this.cx_asCSV);
			this.Controls.Add(this.butReportAll);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numDeviceLatency);
			this.Controls.Add(this.butClose);
			this.Controls.Add(this.butSaveReport);
			this.Controls.Add(this.butRunLatency);
			this.Controls.Add(this.rtb_dfs);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "LatencyReport";
			this.Text = "LatencyReport";
			this.Load += new System.EventHandler(this.LatencyReport_Load);
			((System.ComponentModel.ISupportInitialize)(this.numDeviceLatency)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMinRange)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
	
}
