namespace AutoRouterPlacement
{
    partial class OptimizedCapacityPlanner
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.butRunOptCapPlan = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.butCan = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butFineTue = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.numLevelingPenalty = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numGridSizeKM = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numMeterType4Hoping = new System.Windows.Forms.NumericUpDown();
            this.numericThreshold = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numMaxRouterRange = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.cx_use_bna4Calc = new System.Windows.Forms.CheckBox();
            this.butSampleBNA = new System.Windows.Forms.Button();
            this.numMaxMesh = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.chk_free = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numcoolingSteps = new System.Windows.Forms.NumericUpDown();
            this.butBounds = new System.Windows.Forms.Button();
            this.labGridKM = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numMinRouterCap = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.numRouterGoal = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numTrials = new System.Windows.Forms.NumericUpDown();
            this.numSeparationKM = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numGridPerCell = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numRouterCap = new System.Windows.Forms.NumericUpDown();
            this.rtbGrid = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numRepHop = new System.Windows.Forms.NumericUpDown();
            this.tbBoundaryBNA = new System.Windows.Forms.TextBox();
            this.butMakeCellSize = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.rtb = new System.Windows.Forms.RichTextBox();
            this.panX = new System.Windows.Forms.Panel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.butPrintReport = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLevelingPenalty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridSizeKM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterType4Hoping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMesh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numcoolingSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinRouterCap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterGoal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSeparationKM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridPerCell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterCap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRepHop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // butRunOptCapPlan
            // 
            this.butRunOptCapPlan.Location = new System.Drawing.Point(12, 5);
            this.butRunOptCapPlan.Name = "butRunOptCapPlan";
            this.butRunOptCapPlan.Size = new System.Drawing.Size(228, 23);
            this.butRunOptCapPlan.TabIndex = 0;
            this.butRunOptCapPlan.Text = "Run Optimized Capacity Planning";
            this.butRunOptCapPlan.UseVisualStyleBackColor = true;
            this.butRunOptCapPlan.Click += new System.EventHandler(this.butRunOptCapPlan_Click);
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(668, 797);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 2;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCan
            // 
            this.butCan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCan.Location = new System.Drawing.Point(762, 797);
            this.butCan.Name = "butCan";
            this.butCan.Size = new System.Drawing.Size(75, 23);
            this.butCan.TabIndex = 3;
            this.butCan.Text = "Cancel";
            this.butCan.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.butFineTue);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.numLevelingPenalty);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.numGridSizeKM);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.numMeterType4Hoping);
            this.groupBox1.Controls.Add(this.numericThreshold);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.numMaxRouterRange);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.cx_use_bna4Calc);
            this.groupBox1.Controls.Add(this.butSampleBNA);
            this.groupBox1.Controls.Add(this.numMaxMesh);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.chk_free);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.numcoolingSteps);
            this.groupBox1.Controls.Add(this.butBounds);
            this.groupBox1.Controls.Add(this.labGridKM);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numMinRouterCap);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.numRouterGoal);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.numTrials);
            this.groupBox1.Controls.Add(this.numSeparationKM);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.numGridPerCell);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.numRouterCap);
            this.groupBox1.Controls.Add(this.rtbGrid);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numRepHop);
            this.groupBox1.Controls.Add(this.tbBoundaryBNA);
            this.groupBox1.Location = new System.Drawing.Point(8, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(927, 220);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Setting for mesh-aware study";
            // 
            // butFineTue
            // 
            this.butFineTue.Location = new System.Drawing.Point(706, 133);
            this.butFineTue.Name = "butFineTue";
            this.butFineTue.Size = new System.Drawing.Size(153, 23);
            this.butFineTue.TabIndex = 47;
            this.butFineTue.Text = "Detailed settings";
            this.butFineTue.UseVisualStyleBackColor = true;
            this.butFineTue.Click += new System.EventHandler(this.butFineTue_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(425, 135);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(98, 13);
            this.label13.TabIndex = 46;
            this.label13.Text = "Overload penalty %";
            // 
            // numLevelingPenalty
            // 
            this.numLevelingPenalty.Location = new System.Drawing.Point(529, 131);
            this.numLevelingPenalty.Name = "numLevelingPenalty";
            this.numLevelingPenalty.Size = new System.Drawing.Size(65, 20);
            this.numLevelingPenalty.TabIndex = 45;
            this.numLevelingPenalty.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(441, 76);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(79, 13);
            this.label11.TabIndex = 44;
            this.label11.Text = "Inner Grid  (km)";
            // 
            // numGridSizeKM
            // 
            this.numGridSizeKM.DecimalPlaces = 3;
            this.numGridSizeKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numGridSizeKM.Location = new System.Drawing.Point(529, 72);
            this.numGridSizeKM.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numGridSizeKM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numGridSizeKM.Name = "numGridSizeKM";
            this.numGridSizeKM.Size = new System.Drawing.Size(65, 20);
            this.numGridSizeKM.TabIndex = 43;
            this.numGridSizeKM.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numGridSizeKM.ValueChanged += new System.EventHandler(this.numGridSizeKM_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(221, 106);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(113, 13);
            this.label10.TabIndex = 42;
            this.label10.Text = "Meter type for hopping";
            // 
            // numMeterType4Hoping
            // 
            this.numMeterType4Hoping.Location = new System.Drawing.Point(339, 102);
            this.numMeterType4Hoping.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numMeterType4Hoping.Name = "numMeterType4Hoping";
            this.numMeterType4Hoping.Size = new System.Drawing.Size(65, 20);
            this.numMeterType4Hoping.TabIndex = 41;
            this.numMeterType4Hoping.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // numericThreshold
            // 
            this.numericThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numericThreshold.DecimalPlaces = 1;
            this.numericThreshold.Location = new System.Drawing.Point(145, 73);
            this.numericThreshold.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numericThreshold.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.numericThreshold.Name = "numericThreshold";
            this.numericThreshold.Size = new System.Drawing.Size(66, 20);
            this.numericThreshold.TabIndex = 40;
            this.numericThreshold.Value = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.Location = new System.Drawing.Point(11, 77);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(127, 13);
            this.label15.TabIndex = 39;
            this.label15.Text = "Threshold direct (dBm)";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numMaxRouterRange
            // 
            this.numMaxRouterRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numMaxRouterRange.DecimalPlaces = 2;
            this.numMaxRouterRange.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMaxRouterRange.Location = new System.Drawing.Point(144, 43);
            this.numMaxRouterRange.Name = "numMaxRouterRange";
            this.numMaxRouterRange.Size = new System.Drawing.Size(66, 20);
            this.numMaxRouterRange.TabIndex = 38;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.Location = new System.Drawing.Point(33, 47);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 13);
            this.label12.TabIndex = 37;
            this.label12.Text = "Router range (km)";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cx_use_bna4Calc
            // 
            this.cx_use_bna4Calc.AutoSize = true;
            this.cx_use_bna4Calc.Location = new System.Drawing.Point(706, 17);
            this.cx_use_bna4Calc.Name = "cx_use_bna4Calc";
            this.cx_use_bna4Calc.Size = new System.Drawing.Size(83, 17);
            this.cx_use_bna4Calc.TabIndex = 36;
            this.cx_use_bna4Calc.Text = "Use Bna file";
            this.cx_use_bna4Calc.UseVisualStyleBackColor = true;
            this.cx_use_bna4Calc.CheckedChanged += new System.EventHandler(this.cx_using_bna_CheckedChanged);
            // 
            // butSampleBNA
            // 
            this.butSampleBNA.Location = new System.Drawing.Point(46, 14);
            this.butSampleBNA.Name = "butSampleBNA";
            this.butSampleBNA.Size = new System.Drawing.Size(130, 23);
            this.butSampleBNA.TabIndex = 35;
            this.butSampleBNA.Text = "Select sample bna";
            this.butSampleBNA.UseVisualStyleBackColor = true;
            this.butSampleBNA.Click += new System.EventHandler(this.butSampleBNA_Click);
            // 
            // numMaxMesh
            // 
            this.numMaxMesh.DecimalPlaces = 2;
            this.numMaxMesh.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMaxMesh.Location = new System.Drawing.Point(338, 133);
            this.numMaxMesh.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numMaxMesh.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMaxMesh.Name = "numMaxMesh";
            this.numMaxMesh.Size = new System.Drawing.Size(66, 20);
            this.numMaxMesh.TabIndex = 34;
            this.numMaxMesh.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(208, 135);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(121, 13);
            this.label6.TabIndex = 33;
            this.label6.Text = "Prop calc threshold (km)";
            // 
            // chk_free
            // 
            this.chk_free.AutoSize = true;
            this.chk_free.Location = new System.Drawing.Point(20, 134);
            this.chk_free.Name = "chk_free";
            this.chk_free.Size = new System.Drawing.Size(167, 17);
            this.chk_free.TabIndex = 32;
            this.chk_free.Text = "Treat short hops as freespace";
            this.chk_free.UseVisualStyleBackColor = true;
            this.chk_free.CheckedChanged += new System.EventHandler(this.chk_free_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(702, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "Cooling steps";
            // 
            // numcoolingSteps
            // 
            this.numcoolingSteps.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numcoolingSteps.Location = new System.Drawing.Point(785, 100);
            this.numcoolingSteps.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numcoolingSteps.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numcoolingSteps.Name = "numcoolingSteps";
            this.numcoolingSteps.Size = new System.Drawing.Size(65, 20);
            this.numcoolingSteps.TabIndex = 30;
            this.numcoolingSteps.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // butBounds
            // 
            this.butBounds.Location = new System.Drawing.Point(570, 14);
            this.butBounds.Name = "butBounds";
            this.butBounds.Size = new System.Drawing.Size(123, 23);
            this.butBounds.TabIndex = 9;
            this.butBounds.Text = "Browse bounding box";
            this.butBounds.UseVisualStyleBackColor = true;
            this.butBounds.Click += new System.EventHandler(this.butBounds_Click);
            // 
            // labGridKM
            // 
            this.labGridKM.AutoSize = true;
            this.labGridKM.Location = new System.Drawing.Point(599, 103);
            this.labGridKM.Name = "labGridKM";
            this.labGridKM.Size = new System.Drawing.Size(66, 13);
            this.labGridKM.TabIndex = 29;
            this.labGridKM.Text = "grids per cell";
            this.labGridKM.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(233, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Min router capacity";
            // 
            // numMinRouterCap
            // 
            this.numMinRouterCap.Location = new System.Drawing.Point(338, 71);
            this.numMinRouterCap.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numMinRouterCap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinRouterCap.Name = "numMinRouterCap";
            this.numMinRouterCap.Size = new System.Drawing.Size(65, 20);
            this.numMinRouterCap.TabIndex = 27;
            this.numMinRouterCap.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(688, 47);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 13);
            this.label9.TabIndex = 26;
            this.label9.Text = "Router max count";
            // 
            // numRouterGoal
            // 
            this.numRouterGoal.Location = new System.Drawing.Point(783, 43);
            this.numRouterGoal.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numRouterGoal.Name = "numRouterGoal";
            this.numRouterGoal.Size = new System.Drawing.Size(65, 20);
            this.numRouterGoal.TabIndex = 25;
            this.numRouterGoal.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(701, 77);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 13);
            this.label8.TabIndex = 24;
            this.label8.Text = "Number trials";
            // 
            // numTrials
            // 
            this.numTrials.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numTrials.Location = new System.Drawing.Point(784, 71);
            this.numTrials.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numTrials.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTrials.Name = "numTrials";
            this.numTrials.Size = new System.Drawing.Size(65, 20);
            this.numTrials.TabIndex = 23;
            this.numTrials.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // numSeparationKM
            // 
            this.numSeparationKM.DecimalPlaces = 3;
            this.numSeparationKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numSeparationKM.Location = new System.Drawing.Point(529, 45);
            this.numSeparationKM.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numSeparationKM.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numSeparationKM.Name = "numSeparationKM";
            this.numSeparationKM.Size = new System.Drawing.Size(65, 20);
            this.numSeparationKM.TabIndex = 22;
            this.numSeparationKM.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numSeparationKM.ValueChanged += new System.EventHandler(this.numSeparationPC_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(430, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Tx separation (km)";
            // 
            // numGridPerCell
            // 
            this.numGridPerCell.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numGridPerCell.Location = new System.Drawing.Point(528, 99);
            this.numGridPerCell.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numGridPerCell.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.numGridPerCell.Name = "numGridPerCell";
            this.numGridPerCell.Size = new System.Drawing.Size(65, 20);
            this.numGridPerCell.TabIndex = 15;
            this.numGridPerCell.ValueChanged += new System.EventHandler(this.numGridPerCell_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(452, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Grids per cell";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(252, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Router capacity";
            // 
            // numRouterCap
            // 
            this.numRouterCap.Location = new System.Drawing.Point(339, 43);
            this.numRouterCap.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numRouterCap.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numRouterCap.Name = "numRouterCap";
            this.numRouterCap.Size = new System.Drawing.Size(65, 20);
            this.numRouterCap.TabIndex = 12;
            this.numRouterCap.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // rtbGrid
            // 
            this.rtbGrid.Location = new System.Drawing.Point(5, 162);
            this.rtbGrid.Name = "rtbGrid";
            this.rtbGrid.Size = new System.Drawing.Size(905, 48);
            this.rtbGrid.TabIndex = 11;
            this.rtbGrid.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Inter-sample hopping";
            // 
            // numRepHop
            // 
            this.numRepHop.Location = new System.Drawing.Point(145, 101);
            this.numRepHop.Name = "numRepHop";
            this.numRepHop.Size = new System.Drawing.Size(66, 20);
            this.numRepHop.TabIndex = 4;
            this.numRepHop.ValueChanged += new System.EventHandler(this.numGridSizeKM_ValueChanged);
            // 
            // tbBoundaryBNA
            // 
            this.tbBoundaryBNA.Location = new System.Drawing.Point(182, 15);
            this.tbBoundaryBNA.Name = "tbBoundaryBNA";
            this.tbBoundaryBNA.Size = new System.Drawing.Size(382, 20);
            this.tbBoundaryBNA.TabIndex = 2;
            this.tbBoundaryBNA.TextChanged += new System.EventHandler(this.tbBoundaryBNA_TextChanged);
            // 
            // butMakeCellSize
            // 
            this.butMakeCellSize.Location = new System.Drawing.Point(748, 3);
            this.butMakeCellSize.Name = "butMakeCellSize";
            this.butMakeCellSize.Size = new System.Drawing.Size(189, 23);
            this.butMakeCellSize.TabIndex = 8;
            this.butMakeCellSize.Text = "Show setup stats";
            this.butMakeCellSize.UseVisualStyleBackColor = true;
            this.butMakeCellSize.Click += new System.EventHandler(this.butTestBounds_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 257);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.rtb);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panX);
            this.splitContainer1.Size = new System.Drawing.Size(947, 500);
            this.splitContainer1.SplitterDistance = 914;
            this.splitContainer1.TabIndex = 5;
            // 
            // rtb
            // 
            this.rtb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb.Location = new System.Drawing.Point(0, 0);
            this.rtb.Name = "rtb";
            this.rtb.Size = new System.Drawing.Size(914, 500);
            this.rtb.TabIndex = 0;
            this.rtb.Text = "";
            // 
            // panX
            // 
            this.panX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panX.Location = new System.Drawing.Point(0, 0);
            this.panX.Name = "panX";
            this.panX.Size = new System.Drawing.Size(29, 500);
            this.panX.TabIndex = 0;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // butPrintReport
            // 
            this.butPrintReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butPrintReport.Location = new System.Drawing.Point(518, 798);
            this.butPrintReport.Name = "butPrintReport";
            this.butPrintReport.Size = new System.Drawing.Size(130, 23);
            this.butPrintReport.TabIndex = 6;
            this.butPrintReport.Text = "Save Report";
            this.butPrintReport.UseVisualStyleBackColor = true;
            this.butPrintReport.Click += new System.EventHandler(this.butPrintReport_Click);
            // 
            // OptimizedCapacityPlanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 827);
            this.Controls.Add(this.butPrintReport);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butCan);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butRunOptCapPlan);
            this.Controls.Add(this.butMakeCellSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "OptimizedCapacityPlanner";
            this.Text = "OptimizedCapacityPlanner";
            this.Load += new System.EventHandler(this.OptimizedCapacityPlanner_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLevelingPenalty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridSizeKM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterType4Hoping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMesh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numcoolingSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinRouterCap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterGoal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSeparationKM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridPerCell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRouterCap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRepHop)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button butRunOptCapPlan;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCan;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button butMakeCellSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numRepHop;
        private System.Windows.Forms.TextBox tbBoundaryBNA;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button butBounds;
        private System.Windows.Forms.RichTextBox rtb;
        private System.Windows.Forms.Panel panX;
        private System.Windows.Forms.RichTextBox rtbGrid;
        private System.Windows.Forms.NumericUpDown numGridPerCell;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numRouterCap;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.NumericUpDown numSeparationKM;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numTrials;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numRouterGoal;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numMinRouterCap;
        private System.Windows.Forms.Label labGridKM;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numcoolingSteps;
        private System.Windows.Forms.CheckBox chk_free;
        private System.Windows.Forms.NumericUpDown numMaxMesh;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button butSampleBNA;
        private System.Windows.Forms.CheckBox cx_use_bna4Calc;
        private System.Windows.Forms.Button butPrintReport;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.NumericUpDown numMaxRouterRange;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericThreshold;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numMeterType4Hoping;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numGridSizeKM;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numLevelingPenalty;
        private System.Windows.Forms.Button butFineTue;
    }
}
