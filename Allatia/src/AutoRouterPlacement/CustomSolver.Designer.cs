namespace AutoRouterPlacement
{
    partial class CustomSolver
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomSolver));
            this.numUplinkNoiseFloor = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numUplinkPower = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numMaxRouterCount = new System.Windows.Forms.NumericUpDown();
            this.butCalculate = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.butCan = new System.Windows.Forms.Button();
            this.numRouterCost = new System.Windows.Forms.NumericUpDown();
            this.numPercentCoverage = new System.Windows.Forms.NumericUpDown();
            this.rb_stopOnCount = new System.Windows.Forms.RadioButton();
            this.rb_StopOnCost = new System.Windows.Forms.RadioButton();
            this.rb_StopOnCoverage = new System.Windows.Forms.RadioButton();
            this.rb_stopOnMarginalImprovement = new System.Windows.Forms.RadioButton();
            this.numMarginalImprovement = new System.Windows.Forms.NumericUpDown();
            this.ch_twoAnt = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numDefaultRouterCost = new System.Windows.Forms.NumericUpDown();
            this.numIncrementalCostperPopSTOP = new System.Windows.Forms.NumericUpDown();
            this.cx_use_costing = new System.Windows.Forms.CheckBox();
            this.rb_ROI = new System.Windows.Forms.RadioButton();
            this.butSaveText = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.labUplinkBuget = new System.Windows.Forms.Label();
            this.labDnLinkBudget = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numMaxRouterRange = new System.Windows.Forms.NumericUpDown();
            this.numExtraLoss = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.numDnlinkPower = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numUplinkNoiseFloor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUplinkPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPercentCoverage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMarginalImprovement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultRouterCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIncrementalCostperPopSTOP)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExtraLoss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDnlinkPower)).BeginInit();
            this.SuspendLayout();
            // 
            // numUplinkNoiseFloor
            // 
            this.numUplinkNoiseFloor.DecimalPlaces = 1;
            this.numUplinkNoiseFloor.Location = new System.Drawing.Point(734, 4);
            this.numUplinkNoiseFloor.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numUplinkNoiseFloor.Minimum = new decimal(new int[] {
            160,
            0,
            0,
            -2147483648});
            this.numUplinkNoiseFloor.Name = "numUplinkNoiseFloor";
            this.numUplinkNoiseFloor.Size = new System.Drawing.Size(76, 20);
            this.numUplinkNoiseFloor.TabIndex = 8;
            this.numUplinkNoiseFloor.Value = new decimal(new int[] {
            110,
            0,
            0,
            -2147483648});
            this.numUplinkNoiseFloor.ValueChanged += new System.EventHandler(this.numUplinkNoiseFloor_ValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(580, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Min uplink RX noise (dBm)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numUplinkPower
            // 
            this.numUplinkPower.DecimalPlaces = 1;
            this.numUplinkPower.Location = new System.Drawing.Point(734, 29);
            this.numUplinkPower.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numUplinkPower.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            -2147483648});
            this.numUplinkPower.Name = "numUplinkPower";
            this.numUplinkPower.Size = new System.Drawing.Size(76, 20);
            this.numUplinkPower.TabIndex = 10;
            this.numUplinkPower.Value = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.numUplinkPower.ValueChanged += new System.EventHandler(this.numUplinkPower_ValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(584, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Max uplink power (dBm)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numMaxRouterCount
            // 
            this.numMaxRouterCount.Location = new System.Drawing.Point(1050, 8);
            this.numMaxRouterCount.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numMaxRouterCount.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            -2147483648});
            this.numMaxRouterCount.Name = "numMaxRouterCount";
            this.numMaxRouterCount.Size = new System.Drawing.Size(95, 20);
            this.numMaxRouterCount.TabIndex = 14;
            // 
            // butCalculate
            // 
            this.butCalculate.Location = new System.Drawing.Point(8, 7);
            this.butCalculate.Name = "butCalculate";
            this.butCalculate.Size = new System.Drawing.Size(277, 23);
            this.butCalculate.TabIndex = 0;
            this.butCalculate.Text = "Run Coverage Solver";
            this.butCalculate.UseVisualStyleBackColor = true;
            this.butCalculate.Click += new System.EventHandler(this.butCalculate_Click);
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(1166, 771);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 31;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCan
            // 
            this.butCan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCan.Location = new System.Drawing.Point(1248, 771);
            this.butCan.Name = "butCan";
            this.butCan.Size = new System.Drawing.Size(75, 23);
            this.butCan.TabIndex = 32;
            this.butCan.Text = "Cancel";
            this.butCan.UseVisualStyleBackColor = true;
            // 
            // numRouterCost
            // 
            this.numRouterCost.Location = new System.Drawing.Point(1050, 86);
            this.numRouterCost.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.numRouterCost.Name = "numRouterCost";
            this.numRouterCost.Size = new System.Drawing.Size(95, 20);
            this.numRouterCost.TabIndex = 20;
            // 
            // numPercentCoverage
            // 
            this.numPercentCoverage.DecimalPlaces = 2;
            this.numPercentCoverage.Location = new System.Drawing.Point(1050, 34);
            this.numPercentCoverage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPercentCoverage.Name = "numPercentCoverage";
            this.numPercentCoverage.Size = new System.Drawing.Size(95, 20);
            this.numPercentCoverage.TabIndex = 16;
            this.numPercentCoverage.Value = new decimal(new int[] {
            97,
            0,
            0,
            0});
            // 
            // rb_stopOnCount
            // 
            this.rb_stopOnCount.AutoSize = true;
            this.rb_stopOnCount.Location = new System.Drawing.Point(919, 11);
            this.rb_stopOnCount.Name = "rb_stopOnCount";
            this.rb_stopOnCount.Size = new System.Drawing.Size(111, 17);
            this.rb_stopOnCount.TabIndex = 13;
            this.rb_stopOnCount.TabStop = true;
            this.rb_stopOnCount.Text = "Stop on site count";
            this.rb_stopOnCount.UseVisualStyleBackColor = true;
            this.rb_stopOnCount.CheckedChanged += new System.EventHandler(this.rb_stopOnCount_CheckedChanged);
            // 
            // rb_StopOnCost
            // 
            this.rb_StopOnCost.AutoSize = true;
            this.rb_StopOnCost.Location = new System.Drawing.Point(865, 86);
            this.rb_StopOnCost.Name = "rb_StopOnCost";
            this.rb_StopOnCost.Size = new System.Drawing.Size(164, 17);
            this.rb_StopOnCost.TabIndex = 19;
            this.rb_StopOnCost.TabStop = true;
            this.rb_StopOnCost.Text = "Stop on total network cost ($)";
            this.rb_StopOnCost.UseVisualStyleBackColor = true;
            this.rb_StopOnCost.CheckedChanged += new System.EventHandler(this.rb_stopOnCount_CheckedChanged);
            // 
            // rb_StopOnCoverage
            // 
            this.rb_StopOnCoverage.AutoSize = true;
            this.rb_StopOnCoverage.Location = new System.Drawing.Point(890, 36);
            this.rb_StopOnCoverage.Name = "rb_StopOnCoverage";
            this.rb_StopOnCoverage.Size = new System.Drawing.Size(140, 17);
            this.rb_StopOnCoverage.TabIndex = 15;
            this.rb_StopOnCoverage.TabStop = true;
            this.rb_StopOnCoverage.Text = "Stop at percent covered";
            this.rb_StopOnCoverage.UseVisualStyleBackColor = true;
            this.rb_StopOnCoverage.CheckedChanged += new System.EventHandler(this.rb_stopOnCount_CheckedChanged);
            // 
            // rb_stopOnMarginalImprovement
            // 
            this.rb_stopOnMarginalImprovement.AutoSize = true;
            this.rb_stopOnMarginalImprovement.Location = new System.Drawing.Point(844, 61);
            this.rb_stopOnMarginalImprovement.Name = "rb_stopOnMarginalImprovement";
            this.rb_stopOnMarginalImprovement.Size = new System.Drawing.Size(188, 17);
            this.rb_stopOnMarginalImprovement.TabIndex = 17;
            this.rb_stopOnMarginalImprovement.TabStop = true;
            this.rb_stopOnMarginalImprovement.Text = "Stop at incremental pop. coverage";
            this.rb_stopOnMarginalImprovement.UseVisualStyleBackColor = true;
            this.rb_stopOnMarginalImprovement.CheckedChanged += new System.EventHandler(this.rb_stopOnCount_CheckedChanged);
            // 
            // numMarginalImprovement
            // 
            this.numMarginalImprovement.DecimalPlaces = 2;
            this.numMarginalImprovement.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numMarginalImprovement.Location = new System.Drawing.Point(1050, 60);
            this.numMarginalImprovement.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numMarginalImprovement.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numMarginalImprovement.Name = "numMarginalImprovement";
            this.numMarginalImprovement.Size = new System.Drawing.Size(95, 20);
            this.numMarginalImprovement.TabIndex = 18;
            this.numMarginalImprovement.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            // 
            // ch_twoAnt
            // 
            this.ch_twoAnt.AutoSize = true;
            this.ch_twoAnt.Location = new System.Drawing.Point(145, 35);
            this.ch_twoAnt.Name = "ch_twoAnt";
            this.ch_twoAnt.Size = new System.Drawing.Size(174, 17);
            this.ch_twoAnt.TabIndex = 2;
            this.ch_twoAnt.Text = "Use two antennas at end point ";
            this.ch_twoAnt.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(346, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(138, 14);
            this.label7.TabIndex = 11;
            this.label7.Text = "Default site cost ($)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numDefaultRouterCost
            // 
            this.numDefaultRouterCost.Location = new System.Drawing.Point(499, 52);
            this.numDefaultRouterCost.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numDefaultRouterCost.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDefaultRouterCost.Name = "numDefaultRouterCost";
            this.numDefaultRouterCost.Size = new System.Drawing.Size(75, 20);
            this.numDefaultRouterCost.TabIndex = 12;
            this.numDefaultRouterCost.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numIncrementalCostperPopSTOP
            // 
            this.numIncrementalCostperPopSTOP.DecimalPlaces = 3;
            this.numIncrementalCostperPopSTOP.Location = new System.Drawing.Point(1050, 112);
            this.numIncrementalCostperPopSTOP.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numIncrementalCostperPopSTOP.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numIncrementalCostperPopSTOP.Name = "numIncrementalCostperPopSTOP";
            this.numIncrementalCostperPopSTOP.Size = new System.Drawing.Size(95, 20);
            this.numIncrementalCostperPopSTOP.TabIndex = 22;
            this.numIncrementalCostperPopSTOP.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cx_use_costing
            // 
            this.cx_use_costing.AutoSize = true;
            this.cx_use_costing.Checked = true;
            this.cx_use_costing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cx_use_costing.Location = new System.Drawing.Point(8, 35);
            this.cx_use_costing.Name = "cx_use_costing";
            this.cx_use_costing.Size = new System.Drawing.Size(122, 17);
            this.cx_use_costing.TabIndex = 1;
            this.cx_use_costing.Text = "Plan using cost data";
            this.cx_use_costing.UseVisualStyleBackColor = true;
            this.cx_use_costing.CheckedChanged += new System.EventHandler(this.cx_use_costing_CheckedChanged);
            // 
            // rb_ROI
            // 
            this.rb_ROI.AutoSize = true;
            this.rb_ROI.Location = new System.Drawing.Point(804, 111);
            this.rb_ROI.Name = "rb_ROI";
            this.rb_ROI.Size = new System.Drawing.Size(224, 17);
            this.rb_ROI.TabIndex = 21;
            this.rb_ROI.TabStop = true;
            this.rb_ROI.Text = "Stop at incremental cost per population ($)";
            this.rb_ROI.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rb_ROI.UseVisualStyleBackColor = true;
            this.rb_ROI.CheckedChanged += new System.EventHandler(this.rb_stopOnCount_CheckedChanged);
            // 
            // butSaveText
            // 
            this.butSaveText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSaveText.Location = new System.Drawing.Point(1001, 771);
            this.butSaveText.Name = "butSaveText";
            this.butSaveText.Size = new System.Drawing.Size(160, 23);
            this.butSaveText.TabIndex = 30;
            this.butSaveText.Text = "Export report to csv";
            this.butSaveText.UseVisualStyleBackColor = true;
            this.butSaveText.Click += new System.EventHandler(this.butSaveText_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.Location = new System.Drawing.Point(3, 146);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1360, 614);
            this.panel1.TabIndex = 35;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Size = new System.Drawing.Size(1360, 614);
            this.dataGridView1.TabIndex = 0;
            // 
            // labUplinkBuget
            // 
            this.labUplinkBuget.AutoSize = true;
            this.labUplinkBuget.Location = new System.Drawing.Point(8, 19);
            this.labUplinkBuget.Name = "labUplinkBuget";
            this.labUplinkBuget.Size = new System.Drawing.Size(93, 13);
            this.labUplinkBuget.TabIndex = 0;
            this.labUplinkBuget.Text = "labelUplinkBudget";
            // 
            // labDnLinkBudget
            // 
            this.labDnLinkBudget.AutoSize = true;
            this.labDnLinkBudget.Location = new System.Drawing.Point(8, 45);
            this.labDnLinkBudget.Name = "labDnLinkBudget";
            this.labDnLinkBudget.Size = new System.Drawing.Size(103, 13);
            this.labDnLinkBudget.TabIndex = 1;
            this.labDnLinkBudget.Text = "labDownLinkBudget";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labDnLinkBudget);
            this.groupBox1.Controls.Add(this.labUplinkBuget);
            this.groupBox1.Location = new System.Drawing.Point(12, 71);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(715, 68);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            // 
            // numMaxRouterRange
            // 
            this.numMaxRouterRange.DecimalPlaces = 2;
            this.numMaxRouterRange.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMaxRouterRange.Location = new System.Drawing.Point(499, 28);
            this.numMaxRouterRange.Name = "numMaxRouterRange";
            this.numMaxRouterRange.Size = new System.Drawing.Size(75, 20);
            this.numMaxRouterRange.TabIndex = 6;
            this.numMaxRouterRange.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // numExtraLoss
            // 
            this.numExtraLoss.DecimalPlaces = 1;
            this.numExtraLoss.Location = new System.Drawing.Point(499, 4);
            this.numExtraLoss.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numExtraLoss.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
            this.numExtraLoss.Name = "numExtraLoss";
            this.numExtraLoss.Size = new System.Drawing.Size(75, 20);
            this.numExtraLoss.TabIndex = 4;
            this.numExtraLoss.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(316, 31);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(168, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "Max propagation range (km)";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(320, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(171, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Additional path attenuation (dB)";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numDnlinkPower
            // 
            this.numDnlinkPower.DecimalPlaces = 1;
            this.numDnlinkPower.Location = new System.Drawing.Point(734, 54);
            this.numDnlinkPower.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numDnlinkPower.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            -2147483648});
            this.numDnlinkPower.Name = "numDnlinkPower";
            this.numDnlinkPower.Size = new System.Drawing.Size(76, 20);
            this.numDnlinkPower.TabIndex = 39;
            this.numDnlinkPower.Value = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.numDnlinkPower.ValueChanged += new System.EventHandler(this.numUplinkPower_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(584, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 13);
            this.label3.TabIndex = 38;
            this.label3.Text = "Max dnlink power (dBm)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CustomSolver
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1356, 806);
            this.Controls.Add(this.numDnlinkPower);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.numExtraLoss);
            this.Controls.Add(this.rb_ROI);
            this.Controls.Add(this.numDefaultRouterCost);
            this.Controls.Add(this.numIncrementalCostperPopSTOP);
            this.Controls.Add(this.rb_stopOnMarginalImprovement);
            this.Controls.Add(this.numMarginalImprovement);
            this.Controls.Add(this.rb_StopOnCoverage);
            this.Controls.Add(this.rb_StopOnCost);
            this.Controls.Add(this.rb_stopOnCount);
            this.Controls.Add(this.numPercentCoverage);
            this.Controls.Add(this.numRouterCost);
            this.Controls.Add(this.numMaxRouterCount);
            this.Controls.Add(this.numUplinkPower);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numUplinkNoiseFloor);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numMaxRouterRange);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.ch_twoAnt);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butSaveText);
            this.Controls.Add(this.cx_use_costing);
            this.Controls.Add(this.butCan);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCalculate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(1504, 1632);
            this.MinimumSize = new System.Drawing.Size(950, 449);
            this.Name = "CustomSolver";
            this.Text = "Bralarex Access Point Placement and Selection";
            this.Load += new System.EventHandler(this.CustomSolver_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numUplinkNoiseFloor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUplinkPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPercentCoverage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMarginalImprovement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDefaultRouterCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIncrementalCostperPopSTOP)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExtraLoss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDnlinkPower)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown numUplinkNoiseFloor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numUplinkPower;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numMaxRouterCount;
        private System.Windows.Forms.Button butCalculate;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCan;
        private System.Windows.Forms.NumericUpDown numRouterCost;
        private System.Windows.Forms.NumericUpDown numPercentCoverage;
        private System.Windows.Forms.RadioButton rb_stopOnCount;
        private System.Windows.Forms.RadioButton rb_StopOnCost;
        private System.Windows.Forms.RadioButton rb_StopOnCoverage;
        private System.Windows.Forms.RadioButton rb_stopOnMarginalImprovement;
        private System.Windows.Forms.NumericUpDown numMarginalImprovement;
        private System.Windows.Forms.NumericUpDown numIncrementalCostperPopSTOP;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numDefaultRouterCost;
        private System.Windows.Forms.CheckBox cx_use_costing;
        private System.Windows.Forms.RadioButton rb_ROI;
        private System.Windows.Forms.Button butSaveText;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.CheckBox ch_twoAnt;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label labUplinkBuget;
        private System.Windows.Forms.Label labDnLinkBudget;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numMaxRouterRange;
        private System.Windows.Forms.NumericUpDown numExtraLoss;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numDnlinkPower;
        private System.Windows.Forms.Label label3;
    }
}
