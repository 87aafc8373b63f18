namespace AutoRouterPlacement
{
	partial class SelectSampleNodesDlg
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
            this._btnHelp = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.butReset = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.butFastRandom = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numFastCount = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butCreateSamFree = new System.Windows.Forms.Button();
            this.NumMaxRadiusKM = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.numMaxMetersPerSample = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.num_max_hops = new System.Windows.Forms.NumericUpDown();
            this.but_create_sample_meters = new System.Windows.Forms.Button();
            this.butTest = new System.Windows.Forms.Button();
            this.browse_sample_file = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textsampleMeter = new System.Windows.Forms.TextBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.cb_MeterType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numMeshHop = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.butBounds = new System.Windows.Forms.Button();
            this.gbBNAcluster = new System.Windows.Forms.GroupBox();
            this.numClusterRange = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numSamMetsPerCluster = new System.Windows.Forms.NumericUpDown();
            this.butBoundsLimtitedSize = new System.Windows.Forms.Button();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFastCount)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumMaxRadiusKM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMetersPerSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_max_hops)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMeshHop)).BeginInit();
            this.gbBNAcluster.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numClusterRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSamMetsPerCluster)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnHelp
            // 
            this._btnHelp.Location = new System.Drawing.Point(560, 512);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 5;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(468, 512);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 4;
            this._btnCancel.Text = "C&ancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(376, 512);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 3;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // butReset
            // 
            this.butReset.Location = new System.Drawing.Point(250, 512);
            this.butReset.Name = "butReset";
            this.butReset.Size = new System.Drawing.Size(109, 23);
            this.butReset.TabIndex = 38;
            this.butReset.Text = "Set default values";
            this.butReset.UseVisualStyleBackColor = true;
            this.butReset.Click += new System.EventHandler(this.butReset_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.butFastRandom);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.numFastCount);
            this.groupBox3.Location = new System.Drawing.Point(12, 242);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(648, 79);
            this.groupBox3.TabIndex = 37;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Fast random sampling without meshing";
            // 
            // butFastRandom
            // 
            this.butFastRandom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butFastRandom.Location = new System.Drawing.Point(214, 46);
            this.butFastRandom.Name = "butFastRandom";
            this.butFastRandom.Size = new System.Drawing.Size(245, 23);
            this.butFastRandom.TabIndex = 33;
            this.butFastRandom.Text = "Create random sample  file";
            this.butFastRandom.UseVisualStyleBackColor = true;
            this.butFastRandom.Click += new System.EventHandler(this.butFastRandom_Click);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.Location = new System.Drawing.Point(190, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Number of cluster nodes for file:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numFastCount
            // 
            this.numFastCount.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numFastCount.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numFastCount.Location = new System.Drawing.Point(386, 19);
            this.numFastCount.Maximum = new decimal(new int[] {
            40000,
            0,
            0,
            0});
            this.numFastCount.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numFastCount.Name = "numFastCount";
            this.numFastCount.Size = new System.Drawing.Size(73, 20);
            this.numFastCount.TabIndex = 35;
            this.numFastCount.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.butCreateSamFree);
            this.groupBox1.Controls.Add(this.NumMaxRadiusKM);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.numMaxMetersPerSample);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.num_max_hops);
            this.groupBox1.Controls.Add(this.but_create_sample_meters);
            this.groupBox1.Location = new System.Drawing.Point(12, 94);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(648, 142);
            this.groupBox1.TabIndex = 36;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sample meters for meshing";
            // 
            // butCreateSamFree
            // 
            this.butCreateSamFree.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butCreateSamFree.Location = new System.Drawing.Point(354, 97);
            this.butCreateSamFree.Name = "butCreateSamFree";
            this.butCreateSamFree.Size = new System.Drawing.Size(253, 23);
            this.butCreateSamFree.TabIndex = 41;
            this.butCreateSamFree.Text = "Create sample file (freespace)";
            this.butCreateSamFree.UseVisualStyleBackColor = true;
            this.butCreateSamFree.Click += new System.EventHandler(this.butCreateSamFree_Click);
            // 
            // NumMaxRadiusKM
            // 
            this.NumMaxRadiusKM.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.NumMaxRadiusKM.DecimalPlaces = 3;
            this.NumMaxRadiusKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NumMaxRadiusKM.Location = new System.Drawing.Point(396, 71);
            this.NumMaxRadiusKM.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.NumMaxRadiusKM.MaximumSize = new System.Drawing.Size(99, 0);
            this.NumMaxRadiusKM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.NumMaxRadiusKM.Name = "NumMaxRadiusKM";
            this.NumMaxRadiusKM.Size = new System.Drawing.Size(71, 20);
            this.NumMaxRadiusKM.TabIndex = 39;
            this.NumMaxRadiusKM.Value = new decimal(new int[] {
            12,
            0,
            0,
            65536});
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label7.Location = new System.Drawing.Point(190, 75);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(190, 13);
            this.label7.TabIndex = 40;
            this.label7.Text = "Maximum sample radius (KM)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label14.Location = new System.Drawing.Point(171, 47);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(217, 13);
            this.label14.TabIndex = 25;
            this.label14.Text = "Max number of meters per sample:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numMaxMetersPerSample
            // 
            this.numMaxMetersPerSample.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numMaxMetersPerSample.Location = new System.Drawing.Point(396, 45);
            this.numMaxMetersPerSample.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numMaxMetersPerSample.Name = "numMaxMetersPerSample";
            this.numMaxMetersPerSample.Size = new System.Drawing.Size(71, 20);
            this.numMaxMetersPerSample.TabIndex = 26;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Location = new System.Drawing.Point(179, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(206, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Hop count in sample creation:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // num_max_hops
            // 
            this.num_max_hops.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.num_max_hops.Location = new System.Drawing.Point(396, 19);
            this.num_max_hops.Name = "num_max_hops";
            this.num_max_hops.Size = new System.Drawing.Size(71, 20);
            this.num_max_hops.TabIndex = 3;
            // 
            // but_create_sample_meters
            // 
            this.but_create_sample_meters.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.but_create_sample_meters.Location = new System.Drawing.Point(6, 97);
            this.but_create_sample_meters.Name = "but_create_sample_meters";
            this.but_create_sample_meters.Size = new System.Drawing.Size(296, 23);
            this.but_create_sample_meters.TabIndex = 16;
            this.but_create_sample_meters.Text = "Create sample file";
            this.but_create_sample_meters.UseVisualStyleBackColor = true;
            this.but_create_sample_meters.Click += new System.EventHandler(this.but_create_sample_meters_Click);
            // 
            // butTest
            // 
            this.butTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butTest.Location = new System.Drawing.Point(12, 65);
            this.butTest.Name = "butTest";
            this.butTest.Size = new System.Drawing.Size(648, 23);
            this.butTest.TabIndex = 29;
            this.butTest.Text = "Test sample File";
            this.butTest.UseVisualStyleBackColor = true;
            this.butTest.Click += new System.EventHandler(this.butTest_Click);
            // 
            // browse_sample_file
            // 
            this.browse_sample_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browse_sample_file.Location = new System.Drawing.Point(572, 12);
            this.browse_sample_file.Name = "browse_sample_file";
            this.browse_sample_file.Size = new System.Drawing.Size(88, 21);
            this.browse_sample_file.TabIndex = 15;
            this.browse_sample_file.Text = "Browse...";
            this.browse_sample_file.UseVisualStyleBackColor = true;
            this.browse_sample_file.Click += new System.EventHandler(this.browse_sample_file_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(198, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Sample small cell/meter cluster node file:";
            // 
            // textsampleMeter
            // 
            this.textsampleMeter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textsampleMeter.Location = new System.Drawing.Point(12, 39);
            this.textsampleMeter.Name = "textsampleMeter";
            this.textsampleMeter.Size = new System.Drawing.Size(648, 20);
            this.textsampleMeter.TabIndex = 13;
            // 
            // cb_MeterType
            // 
            this.cb_MeterType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_MeterType.FormattingEnabled = true;
            this.cb_MeterType.Location = new System.Drawing.Point(220, 334);
            this.cb_MeterType.Name = "cb_MeterType";
            this.cb_MeterType.Size = new System.Drawing.Size(440, 21);
            this.cb_MeterType.TabIndex = 39;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 332);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(202, 22);
            this.label3.TabIndex = 40;
            this.label3.Text = "Meter type for propagation calculations:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.numMeshHop);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Location = new System.Drawing.Point(20, 615);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(640, 90);
            this.groupBox2.TabIndex = 41;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Sample-cluster creation ";
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button2.Location = new System.Drawing.Point(117, 19);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(361, 23);
            this.button2.TabIndex = 38;
            this.button2.Text = "Create sample file  using repeaters.(not finished)";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(278, 13);
            this.label6.TabIndex = 37;
            this.label6.Text = " Sample-cluster creation for projection onto repeater poles";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label5.Location = new System.Drawing.Point(235, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(206, 13);
            this.label5.TabIndex = 35;
            this.label5.Text = "Hop count for sample meshing:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numMeshHop
            // 
            this.numMeshHop.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numMeshHop.Location = new System.Drawing.Point(447, 43);
            this.numMeshHop.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numMeshHop.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numMeshHop.Name = "numMeshHop";
            this.numMeshHop.Size = new System.Drawing.Size(63, 20);
            this.numMeshHop.TabIndex = 36;
            this.numMeshHop.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button1.Location = new System.Drawing.Point(9, 59);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(463, 23);
            this.button1.TabIndex = 34;
            this.button1.Text = "Create meshing cluster from pole database";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.butCreateRepCluster_click);
            // 
            // butBounds
            // 
            this.butBounds.Location = new System.Drawing.Point(7, 22);
            this.butBounds.Name = "butBounds";
            this.butBounds.Size = new System.Drawing.Size(339, 23);
            this.butBounds.TabIndex = 42;
            this.butBounds.Text = "Create simple bounding polygons for cluster calculation";
            this.butBounds.UseVisualStyleBackColor = true;
            this.butBounds.Click += new System.EventHandler(this.butBounds_Click);
            // 
            // gbBNAcluster
            // 
            this.gbBNAcluster.Controls.Add(this.butBoundsLimtitedSize);
            this.gbBNAcluster.Controls.Add(this.numClusterRange);
            this.gbBNAcluster.Controls.Add(this.label8);
            this.gbBNAcluster.Controls.Add(this.label9);
            this.gbBNAcluster.Controls.Add(this.numSamMetsPerCluster);
            this.gbBNAcluster.Controls.Add(this.butBounds);
            this.gbBNAcluster.Location = new System.Drawing.Point(14, 365);
            this.gbBNAcluster.Name = "gbBNAcluster";
            this.gbBNAcluster.Size = new System.Drawing.Size(646, 129);
            this.gbBNAcluster.TabIndex = 43;
            this.gbBNAcluster.TabStop = false;
            this.gbBNAcluster.Text = "CreateClusterBounds";
            // 
            // numClusterRange
            // 
            this.numClusterRange.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numClusterRange.DecimalPlaces = 3;
            this.numClusterRange.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numClusterRange.Location = new System.Drawing.Point(553, 26);
            this.numClusterRange.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numClusterRange.MaximumSize = new System.Drawing.Size(99, 0);
            this.numClusterRange.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numClusterRange.Name = "numClusterRange";
            this.numClusterRange.Size = new System.Drawing.Size(71, 20);
            this.numClusterRange.TabIndex = 45;
            this.numClusterRange.Value = new decimal(new int[] {
            12,
            0,
            0,
            65536});
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label8.Location = new System.Drawing.Point(359, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(190, 13);
            this.label8.TabIndex = 46;
            this.label8.Text = "Cluster Boundary width (KM)";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label9.Location = new System.Drawing.Point(233, 103);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(284, 13);
            this.label9.TabIndex = 43;
            this.label9.Text = "Max number of sampled meters per cluster:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numSamMetsPerCluster
            // 
            this.numSamMetsPerCluster.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numSamMetsPerCluster.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numSamMetsPerCluster.Location = new System.Drawing.Point(545, 101);
            this.numSamMetsPerCluster.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numSamMetsPerCluster.Name = "numSamMetsPerCluster";
            this.numSamMetsPerCluster.Size = new System.Drawing.Size(71, 20);
            this.numSamMetsPerCluster.TabIndex = 44;
            // 
            // butBoundsLimtitedSize
            // 
            this.butBoundsLimtitedSize.Location = new System.Drawing.Point(6, 64);
            this.butBoundsLimtitedSize.Name = "butBoundsLimtitedSize";
            this.butBoundsLimtitedSize.Size = new System.Drawing.Size(377, 23);
            this.butBoundsLimtitedSize.TabIndex = 47;
            this.butBoundsLimtitedSize.Text = "Create count limited  bounding polygons for cluster calculation";
            this.butBoundsLimtitedSize.UseVisualStyleBackColor = true;
            this.butBoundsLimtitedSize.Click += new System.EventHandler(this.butBoundsLimtitedSize_Click);
            // 
            // SelectSampleNodesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 545);
            this.Controls.Add(this.gbBNAcluster);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cb_MeterType);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this.butReset);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this.butTest);
            this.Controls.Add(this.textsampleMeter);
            this.Controls.Add(this.browse_sample_file);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "SelectSampleNodesDlg";
            this.ShowInTaskbar = false;
            this.Text = "Create Small Cell/Meter Cluster Nodes";
            this.Load += new System.EventHandler(this.SelectSampleNodesDlg_Load);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numFastCount)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumMaxRadiusKM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMetersPerSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_max_hops)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMeshHop)).EndInit();
            this.gbBNAcluster.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numClusterRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSamMetsPerCluster)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button _btnHelp;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.NumericUpDown numFastCount;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button butFastRandom;
		private System.Windows.Forms.Button butTest;
        private System.Windows.Forms.NumericUpDown numMaxMetersPerSample;
        private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button but_create_sample_meters;
		private System.Windows.Forms.Button browse_sample_file;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textsampleMeter;
		private System.Windows.Forms.NumericUpDown num_max_hops;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button butReset;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cb_MeterType;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numMeshHop;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown NumMaxRadiusKM;
        private System.Windows.Forms.Button butCreateSamFree;
        private System.Windows.Forms.Button butBounds;
        private System.Windows.Forms.GroupBox gbBNAcluster;
        private System.Windows.Forms.NumericUpDown numClusterRange;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numSamMetsPerCluster;
        private System.Windows.Forms.Button butBoundsLimtitedSize;
    }
}
