namespace BraleVio.Studies.Link
{
    partial class LinkChart
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend4 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend5 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series9 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series10 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series11 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series12 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series13 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series14 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series15 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series16 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series17 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series18 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this._Chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this._Chart)).BeginInit();
            this.SuspendLayout();
            // 
            // _Chart
            // 
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "_ChartAreaSignal";
            chartArea1.Visible = false;
            chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.Name = "_ChartAreaLink";
            this._Chart.ChartAreas.Add(chartArea1);
            this._Chart.ChartAreas.Add(chartArea2);
            this._Chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Enabled = false;
            legend1.Name = "_LegendSignal";
            legend2.Enabled = false;
            legend2.Name = "_LegendTerrain";
            legend3.Enabled = false;
            legend3.Name = "_LegendClutter";
            legend4.Enabled = false;
            legend4.Name = "_LegendPath";
            legend5.Enabled = false;
            legend5.Name = "_LegendFresnel";
            this._Chart.Legends.Add(legend1);
            this._Chart.Legends.Add(legend2);
            this._Chart.Legends.Add(legend3);
            this._Chart.Legends.Add(legend4);
            this._Chart.Legends.Add(legend5);
            this._Chart.Location = new System.Drawing.Point(0, 0);
            this._Chart.Margin = new System.Windows.Forms.Padding(0);
            this._Chart.Name = "_Chart";
            series1.ChartArea = "_ChartAreaLink";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Range;
            series1.Legend = "_LegendClutter";
            series1.Name = "_SeriesClutter";
            series1.YValuesPerPoint = 2;
            series2.ChartArea = "_ChartAreaLink";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series2.Legend = "_LegendTerrain";
            series2.Name = "_SeriesTerrain";
            series3.ChartArea = "_ChartAreaLink";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series3.Legend = "_LegendFresnel";
            series3.Name = "_SeriesFresnel3_1";
            series4.ChartArea = "_ChartAreaLink";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series4.Legend = "_LegendFresnel";
            series4.Name = "_SeriesFresnel2_1";
            series5.ChartArea = "_ChartAreaLink";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series5.Legend = "_LegendFresnel";
            series5.Name = "_SeriesFresnel1_1";
            series6.ChartArea = "_ChartAreaLink";
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Range;
            series6.Legend = "_LegendSignal";
            series6.Name = "_SeriesBuilding";
            series6.YValuesPerPoint = 2;
            series7.ChartArea = "_ChartAreaLink";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series7.Legend = "_LegendSignal";
            series7.Name = "_SeriesCurvedYAxis";
            series8.ChartArea = "_ChartAreaSignal";
            series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series8.Legend = "_LegendSignal";
            series8.Name = "_SeriesSignal";
            series9.ChartArea = "_ChartAreaLink";
            series9.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series9.Legend = "_LegendFresnel";
            series9.Name = "_SeriesFresnel3_2";
            series10.ChartArea = "_ChartAreaLink";
            series10.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series10.Legend = "_LegendFresnel";
            series10.Name = "_SeriesFresnel3_3";
            series11.ChartArea = "_ChartAreaLink";
            series11.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series11.Legend = "_LegendFresnel";
            series11.Name = "_SeriesFresnel2_2";
            series12.ChartArea = "_ChartAreaLink";
            series12.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series12.Legend = "_LegendFresnel";
            series12.Name = "_SeriesFresnel2_3";
            series13.ChartArea = "_ChartAreaLink";
            series13.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series13.Legend = "_LegendFresnel";
            series13.Name = "_SeriesFresnel1_2";
            series14.ChartArea = "_ChartAreaLink";
            series14.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series14.Legend = "_LegendFresnel";
            series14.Name = "_SeriesFresnel1_3";
            series15.ChartArea = "_ChartAreaLink";
            series15.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series15.Legend = "_LegendPath";
            series15.Name = "_SeriesPath1";
            series16.ChartArea = "_ChartAreaLink";
            series16.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series16.Legend = "_LegendPath";
            series16.Name = "_SeriesPath2";
            series17.ChartArea = "_ChartAreaLink";
            series17.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series17.Legend = "_LegendPath";
            series17.Name = "_SeriesPath3";
            series18.ChartArea = "_ChartAreaLink";
            series18.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series18.Legend = "_LegendFresnel";
            series18.Name = "_TempLineSeries";
            this._Chart.Series.Add(series1);
            this._Chart.Series.Add(series2);
            this._Chart.Series.Add(series3);
            this._Chart.Series.Add(series4);
            this._Chart.Series.Add(series5);
            this._Chart.Series.Add(series6);
            this._Chart.Series.Add(series7);
            this._Chart.Series.Add(series8);
            this._Chart.Series.Add(series9);
            this._Chart.Series.Add(series10);
            this._Chart.Series.Add(series11);
            this._Chart.Series.Add(series12);
            this._Chart.Series.Add(series13);
            this._Chart.Series.Add(series14);
            this._Chart.Series.Add(series15);
            this._Chart.Series.Add(series16);
            this._Chart.Series.Add(series17);
            this._Chart.Series.Add(series18);
            this._Chart.Size = new System.Drawing.Size(643, 501);
            this._Chart.TabIndex = 0;
            this._Chart.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this._Chart_AxisViewChanged);
            this._Chart.PostPaint += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ChartPaintEventArgs>(this._Chart_PostPaint);
            this._Chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Chart_MouseDown);
            this._Chart.MouseMove += new System.Windows.Forms.MouseEventHandler(this._Chart_MouseMove);
            this._Chart.MouseUp += new System.Windows.Forms.MouseEventHandler(this._Chart_MouseUp);
            // 
            // LinkChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Chart);
            this.Name = "LinkChart";
            this.Size = new System.Drawing.Size(643, 501);
            ((System.ComponentModel.ISupportInitialize)(this._Chart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart _Chart;
    }
}
