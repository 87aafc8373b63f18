using System.Windows.Forms;

namespace BraleVio.Databases
{
	partial class CreateModifyPoleDBFileDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.buttonDisplay = new System.Windows.Forms.Button();
			this.buttonShowStats = new System.Windows.Forms.Button();
			this.labelPolesForSaveNum = new System.Windows.Forms.Label();
			this.labelPolesForSave = new System.Windows.Forms.Label();
			this.butSave = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxBoundingFile = new System.Windows.Forms.TextBox();
			this.buttonBrowseBounds = new System.Windows.Forms.Button();
			this.labAreaKM = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonLoadPoleDatabase = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.numDefaultOverallHeight = new System.Windows.Forms.NumericUpDown();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.numPoints = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.numGridSizeKM = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.butCreate = new System.Windows.Forms.Button();
			this.rbStreetCreate = new System.Windows.Forms.RadioButton();
			this.rbCreateGrid = new System.Windows.Forms.RadioButton();
			this.rbCreateRand = new System.Windows.Forms.RadioButton();
			this.butKMLConversion = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.numDefaultMountingHeight = new System.Windows.Forms.NumericUpDown();
			this.tbLabelPrefix = new System.Windows.Forms.TextBox();
			this.groupBoxReducePts = new System.Windows.Forms.GroupBox();
			this.rbBoundayFilter = new System.Windows.Forms.RadioButton();
			this.butReduce = new System.Windows.Forms.Button();
			this.numGridSample = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.rbSampleOnGrid = new System.Windows.Forms.RadioButton();
			this.numMinDistSampleKM = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.rbSampleOnRad = new System.Windows.Forms.RadioButton();
			this.groupBoxExport = new System.Windows.Forms.GroupBox();
			this._lblNumPoles = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.buttonExportCSV = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.butHelp = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDefaultOverallHeight)).BeginInit();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPoints)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGridSizeKM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDefaultMountingHeight)).BeginInit();
			this.groupBoxReducePts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGridSample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMinDistSampleKM)).BeginInit();
			this.groupBoxExport.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add( this.buttonDisplay );
			this.groupBox4.Controls.Add( this.buttonShowStats );
			this.groupBox4.Location = new System.Drawing.Point( 400, 523 );
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size( 241, 48 );
			this.groupBox4.TabIndex = 82;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "View";
			// 
			// buttonDisplay
			// 
			this.buttonDisplay.Location = new System.Drawing.Point( 151, 15 );
			this.buttonDisplay.Name = "buttonDisplay";
			this.buttonDisplay.Size = new System.Drawing.Size( 75, 23 );
			this.buttonDisplay.TabIndex = 9;
			this.buttonDisplay.Text = "Display";
			this.buttonDisplay.UseVisualStyleBackColor = true;
			this.buttonDisplay.Click += new System.EventHandler( this.buttonDisplay_Click );
			// 
			// buttonShowStats
			// 
			this.buttonShowStats.Location = new System.Drawing.Point( 6, 15 );
			this.buttonShowStats.Name = "buttonShowStats";
			this.buttonShowStats.Size = new System.Drawing.Size( 107, 23 );
			this.buttonShowStats.TabIndex = 0;
			this.buttonShowStats.Text = "Show Statistics";
			this.buttonShowStats.UseVisualStyleBackColor = true;
			this.buttonShowStats.Click += new System.EventHandler( this.buttonShowStats_Click );
			// 
			// labelPolesForSaveNum
			// 
			this.labelPolesForSaveNum.AutoSize = true;
			this.labelPolesForSaveNum.Location = new System.Drawing.Point( 333, 586 );
			this.labelPolesForSaveNum.Name = "labelPolesForSaveNum";
			this.labelPolesForSaveNum.Size = new System.Drawing.Size( 13, 13 );
			this.labelPolesForSaveNum.TabIndex = 81;
			this.labelPolesForSaveNum.Text = "0";
			this.labelPolesForSaveNum.Visible = false;
			// 
			// labelPolesForSave
			// 
			this.labelPolesForSave.AutoSize = true;
			this.labelPolesForSave.Location = new System.Drawing.Point( 139, 586 );
			this.labelPolesForSave.Name = "labelPolesForSave";
			this.labelPolesForSave.Size = new System.Drawing.Size( 174, 13 );
			this.labelPolesForSave.TabIndex = 80;
			this.labelPolesForSave.Text = "Number of Poles available to save: ";
			this.labelPolesForSave.Visible = false;
			// 
			// butSave
			// 
			this.butSave.Location = new System.Drawing.Point( 5, 580 );
			this.butSave.Name = "butSave";
			this.butSave.Size = new System.Drawing.Size( 119, 23 );
			this.butSave.TabIndex = 79;
			this.butSave.Text = "Save Points to File";
			this.butSave.UseVisualStyleBackColor = true;
			this.butSave.Visible = false;
			this.butSave.Click += new System.EventHandler( this.butSave_Click );
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add( this.groupBox1 );
			this.groupBox3.Controls.Add( this.groupBox2 );
			this.groupBox3.Controls.Add( this.groupBoxReducePts );
			this.groupBox3.Location = new System.Drawing.Point( 5, 6 );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size( 641, 511 );
			this.groupBox3.TabIndex = 78;
			this.groupBox3.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.textBoxBoundingFile );
			this.groupBox1.Controls.Add( this.buttonBrowseBounds );
			this.groupBox1.Controls.Add( this.labAreaKM );
			this.groupBox1.Location = new System.Drawing.Point( 19, 436 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 558, 67 );
			this.groupBox1.TabIndex = 67;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Bounding File";
			// 
			// textBoxBoundingFile
			// 
			this.textBoxBoundingFile.Location = new System.Drawing.Point( 10, 41 );
			this.textBoxBoundingFile.Name = "textBoxBoundingFile";
			this.textBoxBoundingFile.Size = new System.Drawing.Size( 540, 20 );
			this.textBoxBoundingFile.TabIndex = 33;
			// 
			// buttonBrowseBounds
			// 
			this.buttonBrowseBounds.Location = new System.Drawing.Point( 12, 14 );
			this.buttonBrowseBounds.Name = "buttonBrowseBounds";
			this.buttonBrowseBounds.Size = new System.Drawing.Size( 150, 23 );
			this.buttonBrowseBounds.TabIndex = 32;
			this.buttonBrowseBounds.Text = "Browse for bounding file";
			this.buttonBrowseBounds.UseVisualStyleBackColor = true;
			this.buttonBrowseBounds.Click += new System.EventHandler( this.buttonBrowseBounds_Click );
			// 
			// labAreaKM
			// 
			this.labAreaKM.AutoSize = true;
			this.labAreaKM.Location = new System.Drawing.Point( 229, 18 );
			this.labAreaKM.Name = "labAreaKM";
			this.labAreaKM.Size = new System.Drawing.Size( 108, 13 );
			this.labAreaKM.TabIndex = 42;
			this.labAreaKM.Text = "polygon area (sq. km)";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add( this.groupBox7 );
			this.groupBox2.Controls.Add( this.groupBox5 );
			this.groupBox2.Controls.Add( this.groupBox6 );
			this.groupBox2.Location = new System.Drawing.Point( 19, 9 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 602, 255 );
			this.groupBox2.TabIndex = 63;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Import/Create Points";
			// 
			// buttonLoadPoleDatabase
			// 
			this.buttonLoadPoleDatabase.Location = new System.Drawing.Point( 10, 15 );
			this.buttonLoadPoleDatabase.Name = "buttonLoadPoleDatabase";
			this.buttonLoadPoleDatabase.Size = new System.Drawing.Size( 193, 23 );
			this.buttonLoadPoleDatabase.TabIndex = 65;
			this.buttonLoadPoleDatabase.Text = "Load Data From Current Pole DB";
			this.buttonLoadPoleDatabase.UseVisualStyleBackColor = true;
			this.buttonLoadPoleDatabase.Click += new System.EventHandler( this.buttonLoadPoleDatabase_Click );
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 6, 52 );
			this.label2.MaximumSize = new System.Drawing.Size( 96, 0 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 80, 26 );
			this.label2.TabIndex = 63;
			this.label2.Text = "Default Overall height (m)";
			// 
			// numDefaultOverallHeight
			// 
			this.numDefaultOverallHeight.DecimalPlaces = 3;
			this.numDefaultOverallHeight.Increment = new decimal( new int[] {
            1,
            0,
            0,
            65536} );
			this.numDefaultOverallHeight.Location = new System.Drawing.Point( 99, 53 );
			this.numDefaultOverallHeight.Maximum = new decimal( new int[] {
            1000,
            0,
            0,
            0} );
			this.numDefaultOverallHeight.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.numDefaultOverallHeight.Name = "numDefaultOverallHeight";
			this.numDefaultOverallHeight.Size = new System.Drawing.Size( 100, 20 );
			this.numDefaultOverallHeight.TabIndex = 64;
			this.numDefaultOverallHeight.Value = new decimal( new int[] {
            5,
            0,
            0,
            0} );
			this.numDefaultOverallHeight.ValueChanged += new System.EventHandler( this.numDefaultOverallHeight_ValueChanged );
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add( this.numPoints );
			this.groupBox6.Controls.Add( this.label1 );
			this.groupBox6.Controls.Add( this.numGridSizeKM );
			this.groupBox6.Controls.Add( this.label3 );
			this.groupBox6.Controls.Add( this.butCreate );
			this.groupBox6.Controls.Add( this.rbStreetCreate );
			this.groupBox6.Controls.Add( this.rbCreateGrid );
			this.groupBox6.Controls.Add( this.rbCreateRand );
			this.groupBox6.Location = new System.Drawing.Point( 6, 17 );
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size( 371, 162 );
			this.groupBox6.TabIndex = 62;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Create Points";
			// 
			// numPoints
			// 
			this.numPoints.Increment = new decimal( new int[] {
            1000,
            0,
            0,
            0} );
			this.numPoints.Location = new System.Drawing.Point( 245, 28 );
			this.numPoints.Maximum = new decimal( new int[] {
            2000000,
            0,
            0,
            0} );
			this.numPoints.Minimum = new decimal( new int[] {
            10,
            0,
            0,
            0} );
			this.numPoints.Name = "numPoints";
			this.numPoints.Size = new System.Drawing.Size( 120, 20 );
			this.numPoints.TabIndex = 66;
			this.numPoints.Value = new decimal( new int[] {
            10000,
            0,
            0,
            0} );
			this.numPoints.ValueChanged += new System.EventHandler( this.numPoints_ValueChanged );
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 154, 32 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 85, 13 );
			this.label1.TabIndex = 65;
			this.label1.Text = "number of points";
			// 
			// numGridSizeKM
			// 
			this.numGridSizeKM.DecimalPlaces = 3;
			this.numGridSizeKM.Increment = new decimal( new int[] {
            1,
            0,
            0,
            65536} );
			this.numGridSizeKM.Location = new System.Drawing.Point( 244, 58 );
			this.numGridSizeKM.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            196608} );
			this.numGridSizeKM.Name = "numGridSizeKM";
			this.numGridSizeKM.Size = new System.Drawing.Size( 120, 20 );
			this.numGridSizeKM.TabIndex = 64;
			this.numGridSizeKM.Value = new decimal( new int[] {
            2,
            0,
            0,
            65536} );
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 154, 63 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 87, 13 );
			this.label3.TabIndex = 63;
			this.label3.Text = "grid spacing (km)";
			// 
			// butCreate
			// 
			this.butCreate.Location = new System.Drawing.Point( 17, 112 );
			this.butCreate.Name = "butCreate";
			this.butCreate.Size = new System.Drawing.Size( 127, 22 );
			this.butCreate.TabIndex = 60;
			this.butCreate.Text = "Create Points";
			this.butCreate.UseVisualStyleBackColor = true;
			this.butCreate.Click += new System.EventHandler( this.butCreate_Click );
			// 
			// rbStreetCreate
			// 
			this.rbStreetCreate.AutoSize = true;
			this.rbStreetCreate.Location = new System.Drawing.Point( 19, 84 );
			this.rbStreetCreate.Name = "rbStreetCreate";
			this.rbStreetCreate.Size = new System.Drawing.Size( 119, 17 );
			this.rbStreetCreate.TabIndex = 59;
			this.rbStreetCreate.Text = "Create along streets";
			this.rbStreetCreate.UseVisualStyleBackColor = true;
			// 
			// rbCreateGrid
			// 
			this.rbCreateGrid.AutoSize = true;
			this.rbCreateGrid.Location = new System.Drawing.Point( 19, 59 );
			this.rbCreateGrid.Name = "rbCreateGrid";
			this.rbCreateGrid.Size = new System.Drawing.Size( 75, 17 );
			this.rbCreateGrid.TabIndex = 58;
			this.rbCreateGrid.Text = "CreateGrid";
			this.rbCreateGrid.UseVisualStyleBackColor = true;
			// 
			// rbCreateRand
			// 
			this.rbCreateRand.AutoSize = true;
			this.rbCreateRand.Checked = true;
			this.rbCreateRand.Location = new System.Drawing.Point( 19, 29 );
			this.rbCreateRand.Name = "rbCreateRand";
			this.rbCreateRand.Size = new System.Drawing.Size( 125, 17 );
			this.rbCreateRand.TabIndex = 57;
			this.rbCreateRand.TabStop = true;
			this.rbCreateRand.Text = "Create random points";
			this.rbCreateRand.UseVisualStyleBackColor = true;
			// 
			// butKMLConversion
			// 
			this.butKMLConversion.Location = new System.Drawing.Point( 9, 128 );
			this.butKMLConversion.Name = "butKMLConversion";
			this.butKMLConversion.Size = new System.Drawing.Size( 126, 23 );
			this.butKMLConversion.TabIndex = 53;
			this.butKMLConversion.Text = "Import From KML File";
			this.butKMLConversion.UseVisualStyleBackColor = true;
			this.butKMLConversion.Click += new System.EventHandler( this.butKMLImport_Click );
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point( 9, 157 );
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size( 125, 23 );
			this.button1.TabIndex = 61;
			this.button1.Text = "Import From CSV File";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler( this.butCSVImport_Click );
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point( 6, 16 );
			this.label4.MaximumSize = new System.Drawing.Size( 96, 0 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 91, 26 );
			this.label4.TabIndex = 44;
			this.label4.Text = "Default Mounting height (m)";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point( 7, 93 );
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size( 64, 13 );
			this.label7.TabIndex = 60;
			this.label7.Text = "Label prefix:";
			// 
			// numDefaultMountingHeight
			// 
			this.numDefaultMountingHeight.DecimalPlaces = 3;
			this.numDefaultMountingHeight.Increment = new decimal( new int[] {
            1,
            0,
            0,
            65536} );
			this.numDefaultMountingHeight.Location = new System.Drawing.Point( 98, 17 );
			this.numDefaultMountingHeight.Maximum = new decimal( new int[] {
            1000,
            0,
            0,
            0} );
			this.numDefaultMountingHeight.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.numDefaultMountingHeight.Name = "numDefaultMountingHeight";
			this.numDefaultMountingHeight.Size = new System.Drawing.Size( 100, 20 );
			this.numDefaultMountingHeight.TabIndex = 45;
			this.numDefaultMountingHeight.Value = new decimal( new int[] {
            5,
            0,
            0,
            0} );
			this.numDefaultMountingHeight.ValueChanged += new System.EventHandler( this.numDefaultMountingHeight_ValueChanged );
			// 
			// tbLabelPrefix
			// 
			this.tbLabelPrefix.Location = new System.Drawing.Point( 99, 90 );
			this.tbLabelPrefix.Name = "tbLabelPrefix";
			this.tbLabelPrefix.Size = new System.Drawing.Size( 64, 20 );
			this.tbLabelPrefix.TabIndex = 59;
			this.tbLabelPrefix.Text = "xx";
			// 
			// groupBoxReducePts
			// 
			this.groupBoxReducePts.Controls.Add( this.rbBoundayFilter );
			this.groupBoxReducePts.Controls.Add( this.butReduce );
			this.groupBoxReducePts.Controls.Add( this.numGridSample );
			this.groupBoxReducePts.Controls.Add( this.label6 );
			this.groupBoxReducePts.Controls.Add( this.rbSampleOnGrid );
			this.groupBoxReducePts.Controls.Add( this.numMinDistSampleKM );
			this.groupBoxReducePts.Controls.Add( this.label5 );
			this.groupBoxReducePts.Controls.Add( this.rbSampleOnRad );
			this.groupBoxReducePts.Location = new System.Drawing.Point( 19, 270 );
			this.groupBoxReducePts.Name = "groupBoxReducePts";
			this.groupBoxReducePts.Size = new System.Drawing.Size( 602, 154 );
			this.groupBoxReducePts.TabIndex = 57;
			this.groupBoxReducePts.TabStop = false;
			this.groupBoxReducePts.Text = "Filter Points by:";
			// 
			// rbBoundayFilter
			// 
			this.rbBoundayFilter.AutoSize = true;
			this.rbBoundayFilter.Location = new System.Drawing.Point( 25, 86 );
			this.rbBoundayFilter.Name = "rbBoundayFilter";
			this.rbBoundayFilter.Size = new System.Drawing.Size( 152, 17 );
			this.rbBoundayFilter.TabIndex = 48;
			this.rbBoundayFilter.Text = "Filter poles by boundary file";
			this.rbBoundayFilter.UseVisualStyleBackColor = true;
			// 
			// butReduce
			// 
			this.butReduce.Location = new System.Drawing.Point( 21, 120 );
			this.butReduce.Name = "butReduce";
			this.butReduce.Size = new System.Drawing.Size( 175, 23 );
			this.butReduce.TabIndex = 47;
			this.butReduce.Text = "Reduce point set by sampling";
			this.butReduce.UseVisualStyleBackColor = true;
			this.butReduce.Click += new System.EventHandler( this.butReduce_Click );
			// 
			// numGridSample
			// 
			this.numGridSample.DecimalPlaces = 3;
			this.numGridSample.Increment = new decimal( new int[] {
            1,
            0,
            0,
            65536} );
			this.numGridSample.Location = new System.Drawing.Point( 463, 55 );
			this.numGridSample.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            196608} );
			this.numGridSample.Name = "numGridSample";
			this.numGridSample.Size = new System.Drawing.Size( 120, 20 );
			this.numGridSample.TabIndex = 46;
			this.numGridSample.Value = new decimal( new int[] {
            2,
            0,
            0,
            65536} );
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point( 322, 57 );
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size( 127, 13 );
			this.label6.TabIndex = 45;
			this.label6.Text = "grid size for sampling (km)";
			// 
			// rbSampleOnGrid
			// 
			this.rbSampleOnGrid.AutoSize = true;
			this.rbSampleOnGrid.Location = new System.Drawing.Point( 25, 55 );
			this.rbSampleOnGrid.Name = "rbSampleOnGrid";
			this.rbSampleOnGrid.Size = new System.Drawing.Size( 237, 17 );
			this.rbSampleOnGrid.TabIndex = 44;
			this.rbSampleOnGrid.Text = "Sample points based on min seperation (Grid)";
			this.rbSampleOnGrid.UseVisualStyleBackColor = true;
			// 
			// numMinDistSampleKM
			// 
			this.numMinDistSampleKM.DecimalPlaces = 3;
			this.numMinDistSampleKM.Increment = new decimal( new int[] {
            1,
            0,
            0,
            65536} );
			this.numMinDistSampleKM.Location = new System.Drawing.Point( 463, 25 );
			this.numMinDistSampleKM.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            196608} );
			this.numMinDistSampleKM.Name = "numMinDistSampleKM";
			this.numMinDistSampleKM.Size = new System.Drawing.Size( 120, 20 );
			this.numMinDistSampleKM.TabIndex = 43;
			this.numMinDistSampleKM.Value = new decimal( new int[] {
            2,
            0,
            0,
            65536} );
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point( 295, 27 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size( 157, 13 );
			this.label5.TabIndex = 42;
			this.label5.Text = "min seperation for sampling (km)";
			// 
			// rbSampleOnRad
			// 
			this.rbSampleOnRad.AutoSize = true;
			this.rbSampleOnRad.Checked = true;
			this.rbSampleOnRad.Location = new System.Drawing.Point( 25, 23 );
			this.rbSampleOnRad.Name = "rbSampleOnRad";
			this.rbSampleOnRad.Size = new System.Drawing.Size( 244, 17 );
			this.rbSampleOnRad.TabIndex = 0;
			this.rbSampleOnRad.TabStop = true;
			this.rbSampleOnRad.Text = "Sample points based on min seperation (meter)";
			this.rbSampleOnRad.UseVisualStyleBackColor = true;
			// 
			// groupBoxExport
			// 
			this.groupBoxExport.Controls.Add( this._lblNumPoles );
			this.groupBoxExport.Controls.Add( this.label9 );
			this.groupBoxExport.Controls.Add( this.buttonExportCSV );
			this.groupBoxExport.Location = new System.Drawing.Point( 5, 523 );
			this.groupBoxExport.Name = "groupBoxExport";
			this.groupBoxExport.Size = new System.Drawing.Size( 389, 49 );
			this.groupBoxExport.TabIndex = 77;
			this.groupBoxExport.TabStop = false;
			this.groupBoxExport.Text = "Export";
			// 
			// _lblNumPoles
			// 
			this._lblNumPoles.AutoSize = true;
			this._lblNumPoles.Location = new System.Drawing.Point( 329, 25 );
			this._lblNumPoles.Name = "_lblNumPoles";
			this._lblNumPoles.Size = new System.Drawing.Size( 13, 13 );
			this._lblNumPoles.TabIndex = 69;
			this._lblNumPoles.Text = "0";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point( 134, 25 );
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size( 177, 13 );
			this.label9.TabIndex = 68;
			this.label9.Text = "Number of Poles available to export:";
			// 
			// buttonExportCSV
			// 
			this.buttonExportCSV.Location = new System.Drawing.Point( 11, 19 );
			this.buttonExportCSV.Name = "buttonExportCSV";
			this.buttonExportCSV.Size = new System.Drawing.Size( 107, 23 );
			this.buttonExportCSV.TabIndex = 66;
			this.buttonExportCSV.Text = "Export to CSV File";
			this.buttonExportCSV.UseVisualStyleBackColor = true;
			this.buttonExportCSV.Click += new System.EventHandler( this.buttonExportCSV_Click );
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 400, 583 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 75, 23 );
			this.buttonOK.TabIndex = 76;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler( this.butOK_Click );
			// 
			// butHelp
			// 
			this.butHelp.Location = new System.Drawing.Point( 566, 583 );
			this.butHelp.Name = "butHelp";
			this.butHelp.Size = new System.Drawing.Size( 75, 23 );
			this.butHelp.TabIndex = 75;
			this.butHelp.Text = "Help";
			this.butHelp.UseVisualStyleBackColor = true;
			this.butHelp.Click += new System.EventHandler( this.butHelp_Click );
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point( 481, 583 );
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size( 75, 23 );
			this.butCancel.TabIndex = 74;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add( this.label4 );
			this.groupBox5.Controls.Add( this.tbLabelPrefix );
			this.groupBox5.Controls.Add( this.label2 );
			this.groupBox5.Controls.Add( this.numDefaultMountingHeight );
			this.groupBox5.Controls.Add( this.numDefaultOverallHeight );
			this.groupBox5.Controls.Add( this.label7 );
			this.groupBox5.Controls.Add( this.button1 );
			this.groupBox5.Controls.Add( this.butKMLConversion );
			this.groupBox5.Location = new System.Drawing.Point( 384, 8 );
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size( 211, 190 );
			this.groupBox5.TabIndex = 66;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Import";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add( this.buttonLoadPoleDatabase );
			this.groupBox7.Location = new System.Drawing.Point( 384, 201 );
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size( 211, 44 );
			this.groupBox7.TabIndex = 67;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Load Current DB";
			// 
			// CreateModifyPoleDBFileDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 656, 609 );
			this.Controls.Add( this.groupBox4 );
			this.Controls.Add( this.labelPolesForSaveNum );
			this.Controls.Add( this.labelPolesForSave );
			this.Controls.Add( this.butSave );
			this.Controls.Add( this.groupBox3 );
			this.Controls.Add( this.groupBoxExport );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.butHelp );
			this.Controls.Add( this.butCancel );
			this.Name = "CreateModifyPoleDBFileDlg";
			this.Text = "Create/Modify Pole DataBase File(s)";
			this.Shown += new System.EventHandler( this.CreateModifyPoleDBFile_Shown );
			this.groupBox4.ResumeLayout( false );
			this.groupBox3.ResumeLayout( false );
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.numDefaultOverallHeight ) ).EndInit();
			this.groupBox6.ResumeLayout( false );
			this.groupBox6.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.numPoints ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.numGridSizeKM ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.numDefaultMountingHeight ) ).EndInit();
			this.groupBoxReducePts.ResumeLayout( false );
			this.groupBoxReducePts.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.numGridSample ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.numMinDistSampleKM ) ).EndInit();
			this.groupBoxExport.ResumeLayout( false );
			this.groupBoxExport.PerformLayout();
			this.groupBox5.ResumeLayout( false );
			this.groupBox5.PerformLayout();
			this.groupBox7.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button buttonDisplay;
		private System.Windows.Forms.Button buttonShowStats;
		private System.Windows.Forms.Label labelPolesForSaveNum;
		private System.Windows.Forms.Label labelPolesForSave;
		private System.Windows.Forms.Button butSave;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxBoundingFile;
		private System.Windows.Forms.Button buttonBrowseBounds;
		private System.Windows.Forms.Label labAreaKM;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numDefaultOverallHeight;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.NumericUpDown numPoints;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numGridSizeKM;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button butCreate;
		private System.Windows.Forms.RadioButton rbStreetCreate;
		private System.Windows.Forms.RadioButton rbCreateGrid;
		private System.Windows.Forms.RadioButton rbCreateRand;
		private System.Windows.Forms.Button butKMLConversion;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown numDefaultMountingHeight;
		private System.Windows.Forms.TextBox tbLabelPrefix;
		private System.Windows.Forms.GroupBox groupBoxReducePts;
		private System.Windows.Forms.RadioButton rbBoundayFilter;
		private System.Windows.Forms.Button butReduce;
		private System.Windows.Forms.NumericUpDown numGridSample;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RadioButton rbSampleOnGrid;
		private System.Windows.Forms.NumericUpDown numMinDistSampleKM;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton rbSampleOnRad;
		private System.Windows.Forms.GroupBox groupBoxExport;
		private System.Windows.Forms.Label _lblNumPoles;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button buttonExportCSV;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button butHelp;
		private System.Windows.Forms.Button butCancel;
		private OpenFileDialog openFileDialog1;
		private SaveFileDialog saveFileDialog1;
		private Button buttonLoadPoleDatabase;
		private GroupBox groupBox7;
		private GroupBox groupBox5;
	}
}
