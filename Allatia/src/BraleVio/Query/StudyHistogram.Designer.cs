namespace BraleVio.Query
{
    partial class StudyHistogram
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this._ChartHistogram = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._rbHistogramOnly = new System.Windows.Forms.RadioButton();
            this._rbPieSectors = new System.Windows.Forms.RadioButton();
            this._rbDistributionChart = new System.Windows.Forms.RadioButton();
            this._rbClutter = new System.Windows.Forms.RadioButton();
            this._rbTerrain = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this._ChartHistogram)).BeginInit();
            this.SuspendLayout();
            // 
            // _ChartHistogram
            // 
            this._ChartHistogram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ChartHistogram.BackColor = System.Drawing.Color.LightBlue;
            this._ChartHistogram.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            this._ChartHistogram.BackImageTransparentColor = System.Drawing.Color.White;
            this._ChartHistogram.BorderlineColor = System.Drawing.Color.Navy;
            this._ChartHistogram.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this._ChartHistogram.BorderlineWidth = 2;
            this._ChartHistogram.BorderSkin.PageColor = System.Drawing.SystemColors.Control;
            this._ChartHistogram.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea1.AxisX.Title = "Area Study Type (Units)";
            chartArea1.AxisY.LabelStyle.Enabled = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorTickMark.Enabled = false;
            chartArea1.Name = "_HistogramArea";
            chartArea2.Name = "PieArea";
            chartArea2.Visible = false;
            chartArea3.Name = "_DistributionArea";
            chartArea3.Visible = false;
            chartArea4.Name = "ClutterBarArea";
            chartArea4.Visible = false;
            this._ChartHistogram.ChartAreas.Add(chartArea1);
            this._ChartHistogram.ChartAreas.Add(chartArea2);
            this._ChartHistogram.ChartAreas.Add(chartArea3);
            this._ChartHistogram.ChartAreas.Add(chartArea4);
            legend1.Enabled = false;
            legend1.Name = "_Legend";
            this._ChartHistogram.Legends.Add(legend1);
            this._ChartHistogram.Location = new System.Drawing.Point(0, 0);
            this._ChartHistogram.Name = "_ChartHistogram";
            series1.BorderColor = System.Drawing.Color.PaleGoldenrod;
            series1.ChartArea = "_HistogramArea";
            series1.Legend = "_Legend";
            series1.LegendText = "Power";
            series1.Name = "Histogram";
            series2.ChartArea = "PieArea";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series2.IsValueShownAsLabel = true;
            series2.Legend = "_Legend";
            series2.Name = "Pie";
            series3.ChartArea = "_DistributionArea";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area;
            series3.Legend = "_Legend";
            series3.Name = "_SeriesDistribution";
            series4.ChartArea = "ClutterBarArea";
            series4.Legend = "_Legend";
            series4.Name = "ClutterBar";
            this._ChartHistogram.Series.Add(series1);
            this._ChartHistogram.Series.Add(series2);
            this._ChartHistogram.Series.Add(series3);
            this._ChartHistogram.Series.Add(series4);
            this._ChartHistogram.Size = new System.Drawing.Size(335, 325);
            this._ChartHistogram.TabIndex = 22;
            // 
            // _rbHistogramOnly
            // 
            this._rbHistogramOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbHistogramOnly.AutoSize = true;
            this._rbHistogramOnly.Checked = true;
            this._rbHistogramOnly.Location = new System.Drawing.Point(3, 331);
            this._rbHistogramOnly.Name = "_rbHistogramOnly";
            this._rbHistogramOnly.Size = new System.Drawing.Size(72, 17);
            this._rbHistogramOnly.TabIndex = 23;
            this._rbHistogramOnly.TabStop = true;
            this._rbHistogramOnly.Text = "Histogram";
            this._rbHistogramOnly.UseVisualStyleBackColor = true;
            this._rbHistogramOnly.CheckedChanged += new System.EventHandler(this.CheckedChanged_ChartType);
            // 
            // _rbPieSectors
            // 
            this._rbPieSectors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbPieSectors.AutoSize = true;
            this._rbPieSectors.Location = new System.Drawing.Point(81, 331);
            this._rbPieSectors.Name = "_rbPieSectors";
            this._rbPieSectors.Size = new System.Drawing.Size(40, 17);
            this._rbPieSectors.TabIndex = 24;
            this._rbPieSectors.Text = "Pie";
            this._rbPieSectors.UseVisualStyleBackColor = true;
            this._rbPieSectors.CheckedChanged += new System.EventHandler(this.CheckedChanged_ChartType);
            // 
            // _rbDistributionChart
            // 
            this._rbDistributionChart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbDistributionChart.AutoSize = true;
            this._rbDistributionChart.Location = new System.Drawing.Point(127, 331);
            this._rbDistributionChart.Name = "_rbDistributionChart";
            this._rbDistributionChart.Size = new System.Drawing.Size(77, 17);
            this._rbDistributionChart.TabIndex = 25;
            this._rbDistributionChart.Text = "Distribution";
            this._rbDistributionChart.UseVisualStyleBackColor = true;
            this._rbDistributionChart.CheckedChanged += new System.EventHandler(this.CheckedChanged_ChartType);
            // 
            // _rbClutter
            // 
            this._rbClutter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbClutter.AutoSize = true;
            this._rbClutter.Location = new System.Drawing.Point(210, 331);
            this._rbClutter.Name = "_rbClutter";
            this._rbClutter.Size = new System.Drawing.Size(55, 17);
            this._rbClutter.TabIndex = 26;
            this._rbClutter.TabStop = true;
            this._rbClutter.Text = "Clutter";
            this._rbClutter.UseVisualStyleBackColor = true;
            this._rbClutter.Visible = false;
            this._rbClutter.CheckedChanged += new System.EventHandler(this.CheckedChanged_ChartType);
            // 
            // _rbTerrain
            // 
            this._rbTerrain.AutoSize = true;
            this._rbTerrain.Location = new System.Drawing.Point(271, 331);
            this._rbTerrain.Name = "_rbTerrain";
            this._rbTerrain.Size = new System.Drawing.Size(58, 17);
            this._rbTerrain.TabIndex = 27;
            this._rbTerrain.TabStop = true;
            this._rbTerrain.Text = "Terrain";
            this._rbTerrain.UseVisualStyleBackColor = true;
            this._rbTerrain.Visible = false;
            // 
            // StudyHistogram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._rbTerrain);
            this.Controls.Add(this._rbClutter);
            this.Controls.Add(this._rbDistributionChart);
            this.Controls.Add(this._rbPieSectors);
            this.Controls.Add(this._rbHistogramOnly);
            this.Controls.Add(this._ChartHistogram);
            this.Name = "StudyHistogram";
            this.Size = new System.Drawing.Size(336, 351);
            this.Load += new System.EventHandler(this.StudyHistogram_Load);
            ((System.ComponentModel.ISupportInitialize)(this._ChartHistogram)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart _ChartHistogram;
        private System.Windows.Forms.RadioButton _rbHistogramOnly;
        private System.Windows.Forms.RadioButton _rbPieSectors;
        private System.Windows.Forms.RadioButton _rbDistributionChart;
        private System.Windows.Forms.RadioButton _rbClutter;
        private System.Windows.Forms.RadioButton _rbTerrain;
    }
}
