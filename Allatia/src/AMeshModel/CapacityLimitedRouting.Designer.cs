namespace AMeshModel
{
  partial class CapacityLimitedRouting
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

    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.butLaunchTxt = new System.Windows.Forms.Button();
      this.butCreateReports = new System.Windows.Forms.Button();
      this.butHelp = new System.Windows.Forms.Button();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.cx_ShowBing = new System.Windows.Forms.CheckBox();
      this.trackBarBing = new System.Windows.Forms.TrackBar();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.ch_direct_Assignment = new System.Windows.Forms.CheckBox();
      this.ch_server_Assign = new System.Windows.Forms.CheckBox();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.ch_assigned_links_only = new System.Windows.Forms.CheckBox();
      this.ch_Links = new System.Windows.Forms.CheckBox();
      this.chAll = new System.Windows.Forms.CheckBox();
      this.chTransmitters = new System.Windows.Forms.CheckBox();
      this.chRepeaters = new System.Windows.Forms.CheckBox();
      this.chUnconnected = new System.Windows.Forms.CheckBox();
      this.chIsolated = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.numRouterLimit = new System.Windows.Forms.NumericUpDown();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.label2 = new System.Windows.Forms.Label();
      this._nudMaxMeshDistance = new System.Windows.Forms.NumericUpDown();
      this.label3 = new System.Windows.Forms.Label();
      this.numMeterLimit = new System.Windows.Forms.NumericUpDown();
      this.label5 = new System.Windows.Forms.Label();
      this.numHopLimit = new System.Windows.Forms.NumericUpDown();
      this.butCan = new System.Windows.Forms.Button();
      this.butSaveAndClose = new System.Windows.Forms.Button();
      this.groupoCalculationes = new System.Windows.Forms.GroupBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.labSpeed = new System.Windows.Forms.Label();
      this.trackBar1 = new System.Windows.Forms.TrackBar();
      this.button1 = new System.Windows.Forms.Button();
      this.groupBoxCalcAssignRouters = new System.Windows.Forms.GroupBox();
      this.butActivateAllRouters = new System.Windows.Forms.Button();
      this.butAssignRouters = new System.Windows.Forms.Button();
      this.butRouterAssignmentSetup = new System.Windows.Forms.Button();
      this.groupBoxCalcRepeaters = new System.Windows.Forms.GroupBox();
      this.butRepeaterSelection = new System.Windows.Forms.Button();
      this.butRepeaterReset = new System.Windows.Forms.Button();
      this.butRepeaterStudy = new System.Windows.Forms.Button();
      this.groupBoxCalcLinks = new System.Windows.Forms.GroupBox();
      this.butCalcAssign = new System.Windows.Forms.Button();
      this.butQuick = new System.Windows.Forms.Button();
      this.butRecalc = new System.Windows.Forms.Button();
      this.groupBoxCalcPropagation = new System.Windows.Forms.GroupBox();
      this.butCalcAndAssign = new System.Windows.Forms.Button();
      this.butPropagate = new System.Windows.Forms.Button();
      this.butUseSaved = new System.Windows.Forms.Button();
      this.butReset = new System.Windows.Forms.Button();
      this.groupBoxRepeaterOptions = new System.Windows.Forms.GroupBox();
      this.numBaseRepeaterLimit = new System.Windows.Forms.NumericUpDown();
      this.label4 = new System.Windows.Forms.Label();
      this.cb_UseRepeaters = new System.Windows.Forms.CheckBox();
      this.butRepeaterOptions = new System.Windows.Forms.Button();
      this.tb_report = new System.Windows.Forms.RichTextBox();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.label4tool = new System.Windows.Forms.Label();
      this.rt_status = new System.Windows.Forms.RichTextBox();
      this.panel2.SuspendLayout();
      this.groupBox4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBarBing)).BeginInit();
      this.groupBox6.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numRouterLimit)).BeginInit();
      this.groupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudMaxMeshDistance)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numMeterLimit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHopLimit)).BeginInit();
      this.groupoCalculationes.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
      this.groupBoxCalcAssignRouters.SuspendLayout();
      this.groupBoxCalcRepeaters.SuspendLayout();
      this.groupBoxCalcLinks.SuspendLayout();
      this.groupBoxCalcPropagation.SuspendLayout();
      this.groupBoxRepeaterOptions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numBaseRepeaterLimit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.AutoSize = true;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(640, 434);
      this.panel1.TabIndex = 2;
      this.panel1.Click += new System.EventHandler(this.panel1_Click);
      this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
      this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
      this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
      this.panel1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseWheel);
      this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.butLaunchTxt);
      this.panel2.Controls.Add(this.butCreateReports);
      this.panel2.Controls.Add(this.butHelp);
      this.panel2.Controls.Add(this.groupBox4);
      this.panel2.Controls.Add(this.groupBox1);
      this.panel2.Controls.Add(this.groupBox3);
      this.panel2.Controls.Add(this.butCan);
      this.panel2.Controls.Add(this.butSaveAndClose);
      this.panel2.Controls.Add(this.groupoCalculationes);
      this.panel2.Controls.Add(this.groupBoxRepeaterOptions);
      this.panel2.Location = new System.Drawing.Point(13, 2);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(1008, 251);
      this.panel2.TabIndex = 3;
      this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
      // 
      // butLaunchTxt
      // 
      this.butLaunchTxt.Location = new System.Drawing.Point(836, 199);
      this.butLaunchTxt.Name = "butLaunchTxt";
      this.butLaunchTxt.Size = new System.Drawing.Size(94, 23);
      this.butLaunchTxt.TabIndex = 31;
      this.butLaunchTxt.Text = "Save run report";
      this.butLaunchTxt.UseVisualStyleBackColor = true;
      this.butLaunchTxt.Click += new System.EventHandler(this.butLaunchTxt_Click);
      // 
      // butCreateReports
      // 
      this.butCreateReports.Location = new System.Drawing.Point(730, 199);
      this.butCreateReports.Name = "butCreateReports";
      this.butCreateReports.Size = new System.Drawing.Size(94, 23);
      this.butCreateReports.TabIndex = 30;
      this.butCreateReports.Text = "Create Reports";
      this.butCreateReports.UseVisualStyleBackColor = true;
      this.butCreateReports.Click += new System.EventHandler(this.butCreateReports_Click_1);
      // 
      // butHelp
      // 
      this.butHelp.Location = new System.Drawing.Point(927, 226);
      this.butHelp.Name = "butHelp";
      this.butHelp.Size = new System.Drawing.Size(75, 23);
      this.butHelp.TabIndex = 29;
      this.butHelp.Text = "Help";
      this.butHelp.UseVisualStyleBackColor = true;
      this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.cx_ShowBing);
      this.groupBox4.Controls.Add(this.trackBarBing);
      this.groupBox4.Controls.Add(this.groupBox6);
      this.groupBox4.Controls.Add(this.groupBox5);
      this.groupBox4.Controls.Add(this.chAll);
      this.groupBox4.Controls.Add(this.chTransmitters);
      this.groupBox4.Controls.Add(this.chRepeaters);
      this.groupBox4.Controls.Add(this.chUnconnected);
      this.groupBox4.Controls.Add(this.chIsolated);
      this.groupBox4.Location = new System.Drawing.Point(0, 189);
      this.groupBox4.Margin = new System.Windows.Forms.Padding(2);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.groupBox4.Size = new System.Drawing.Size(725, 60);
      this.groupBox4.TabIndex = 17;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Display";
      // 
      // cx_ShowBing
      // 
      this.cx_ShowBing.AutoSize = true;
      this.cx_ShowBing.Location = new System.Drawing.Point(610, 14);
      this.cx_ShowBing.Name = "cx_ShowBing";
      this.cx_ShowBing.Size = new System.Drawing.Size(77, 17);
      this.cx_ShowBing.TabIndex = 36;
      this.cx_ShowBing.Text = "Show Bing";
      this.cx_ShowBing.UseVisualStyleBackColor = true;
      this.cx_ShowBing.CheckedChanged += new System.EventHandler(this.cx_ShowBing_CheckedChanged);
      // 
      // trackBarBing
      // 
      this.trackBarBing.AutoSize = false;
      this.trackBarBing.Location = new System.Drawing.Point(611, 34);
      this.trackBarBing.Margin = new System.Windows.Forms.Padding(1);
      this.trackBarBing.Maximum = 100;
      this.trackBarBing.Name = "trackBarBing";
      this.trackBarBing.Size = new System.Drawing.Size(111, 22);
      this.trackBarBing.TabIndex = 36;
      this.trackBarBing.TickStyle = System.Windows.Forms.TickStyle.None;
      this.trackBarBing.Value = 44;
      this.trackBarBing.Scroll += new System.EventHandler(this.trackBarBing_Scroll);
      // 
      // groupBox6
      // 
      this.groupBox6.Controls.Add(this.ch_direct_Assignment);
      this.groupBox6.Controls.Add(this.ch_server_Assign);
      this.groupBox6.Location = new System.Drawing.Point(341, 9);
      this.groupBox6.Margin = new System.Windows.Forms.Padding(2);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Padding = new System.Windows.Forms.Padding(2);
      this.groupBox6.Size = new System.Drawing.Size(218, 49);
      this.groupBox6.TabIndex = 10;
      this.groupBox6.TabStop = false;
      // 
      // ch_direct_Assignment
      // 
      this.ch_direct_Assignment.AutoSize = true;
      this.ch_direct_Assignment.Location = new System.Drawing.Point(7, 25);
      this.ch_direct_Assignment.Name = "ch_direct_Assignment";
      this.ch_direct_Assignment.Size = new System.Drawing.Size(202, 17);
      this.ch_direct_Assignment.TabIndex = 7;
      this.ch_direct_Assignment.Text = "Show only Directly connected nodes ";
      this.ch_direct_Assignment.UseVisualStyleBackColor = true;
      this.ch_direct_Assignment.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // ch_server_Assign
      // 
      this.ch_server_Assign.AutoSize = true;
      this.ch_server_Assign.Location = new System.Drawing.Point(7, 10);
      this.ch_server_Assign.Margin = new System.Windows.Forms.Padding(2);
      this.ch_server_Assign.Name = "ch_server_Assign";
      this.ch_server_Assign.Size = new System.Drawing.Size(120, 17);
      this.ch_server_Assign.TabIndex = 5;
      this.ch_server_Assign.Text = "Router Assignments";
      this.ch_server_Assign.UseVisualStyleBackColor = true;
      this.ch_server_Assign.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.ch_assigned_links_only);
      this.groupBox5.Controls.Add(this.ch_Links);
      this.groupBox5.Location = new System.Drawing.Point(198, 8);
      this.groupBox5.Margin = new System.Windows.Forms.Padding(2);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Padding = new System.Windows.Forms.Padding(2);
      this.groupBox5.Size = new System.Drawing.Size(139, 50);
      this.groupBox5.TabIndex = 9;
      this.groupBox5.TabStop = false;
      // 
      // ch_assigned_links_only
      // 
      this.ch_assigned_links_only.AutoSize = true;
      this.ch_assigned_links_only.Location = new System.Drawing.Point(13, 26);
      this.ch_assigned_links_only.Name = "ch_assigned_links_only";
      this.ch_assigned_links_only.Size = new System.Drawing.Size(115, 17);
      this.ch_assigned_links_only.TabIndex = 8;
      this.ch_assigned_links_only.Text = "Assigned links only";
      this.ch_assigned_links_only.UseVisualStyleBackColor = true;
      this.ch_assigned_links_only.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // ch_Links
      // 
      this.ch_Links.AutoSize = true;
      this.ch_Links.Location = new System.Drawing.Point(13, 11);
      this.ch_Links.Margin = new System.Windows.Forms.Padding(2);
      this.ch_Links.Name = "ch_Links";
      this.ch_Links.Size = new System.Drawing.Size(51, 17);
      this.ch_Links.TabIndex = 4;
      this.ch_Links.Text = "Links";
      this.ch_Links.UseVisualStyleBackColor = true;
      this.ch_Links.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // chAll
      // 
      this.chAll.AutoSize = true;
      this.chAll.Location = new System.Drawing.Point(567, 14);
      this.chAll.Name = "chAll";
      this.chAll.Size = new System.Drawing.Size(37, 17);
      this.chAll.TabIndex = 6;
      this.chAll.Text = "All";
      this.chAll.UseVisualStyleBackColor = true;
      this.chAll.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // chTransmitters
      // 
      this.chTransmitters.AutoSize = true;
      this.chTransmitters.Location = new System.Drawing.Point(111, 35);
      this.chTransmitters.Margin = new System.Windows.Forms.Padding(2);
      this.chTransmitters.Name = "chTransmitters";
      this.chTransmitters.Size = new System.Drawing.Size(63, 17);
      this.chTransmitters.TabIndex = 3;
      this.chTransmitters.Text = "Routers";
      this.chTransmitters.UseVisualStyleBackColor = true;
      this.chTransmitters.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // chRepeaters
      // 
      this.chRepeaters.AutoSize = true;
      this.chRepeaters.Location = new System.Drawing.Point(111, 18);
      this.chRepeaters.Margin = new System.Windows.Forms.Padding(2);
      this.chRepeaters.Name = "chRepeaters";
      this.chRepeaters.Size = new System.Drawing.Size(75, 17);
      this.chRepeaters.TabIndex = 2;
      this.chRepeaters.Text = "Repeaters";
      this.chRepeaters.UseVisualStyleBackColor = true;
      this.chRepeaters.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // chUnconnected
      // 
      this.chUnconnected.AutoSize = true;
      this.chUnconnected.Location = new System.Drawing.Point(9, 35);
      this.chUnconnected.Margin = new System.Windows.Forms.Padding(2);
      this.chUnconnected.Name = "chUnconnected";
      this.chUnconnected.Size = new System.Drawing.Size(91, 17);
      this.chUnconnected.TabIndex = 1;
      this.chUnconnected.Text = "Unconnected";
      this.chUnconnected.UseVisualStyleBackColor = true;
      this.chUnconnected.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // chIsolated
      // 
      this.chIsolated.AutoSize = true;
      this.chIsolated.Location = new System.Drawing.Point(9, 18);
      this.chIsolated.Margin = new System.Windows.Forms.Padding(2);
      this.chIsolated.Name = "chIsolated";
      this.chIsolated.Size = new System.Drawing.Size(63, 17);
      this.chIsolated.TabIndex = 0;
      this.chIsolated.Text = "Isolated";
      this.chIsolated.UseVisualStyleBackColor = true;
      this.chIsolated.CheckedChanged += new System.EventHandler(this.chIsolated_CheckedChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.numRouterLimit);
      this.groupBox1.Location = new System.Drawing.Point(11, 3);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(260, 36);
      this.groupBox1.TabIndex = 16;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Routers/Collectors";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(6, 14);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(165, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Router  downstream capacity limit";
      // 
      // numRouterLimit
      // 
      this.numRouterLimit.Location = new System.Drawing.Point(188, 12);
      this.numRouterLimit.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
      this.numRouterLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numRouterLimit.Name = "numRouterLimit";
      this.numRouterLimit.Size = new System.Drawing.Size(63, 20);
      this.numRouterLimit.TabIndex = 0;
      this.numRouterLimit.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.label2);
      this.groupBox3.Controls.Add(this._nudMaxMeshDistance);
      this.groupBox3.Controls.Add(this.label3);
      this.groupBox3.Controls.Add(this.numMeterLimit);
      this.groupBox3.Controls.Add(this.label5);
      this.groupBox3.Controls.Add(this.numHopLimit);
      this.groupBox3.Location = new System.Drawing.Point(9, 108);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(260, 81);
      this.groupBox3.TabIndex = 15;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Meters";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(8, 58);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(151, 13);
      this.label2.TabIndex = 12;
      this.label2.Text = "Meter-meter distance max (km)";
      this.label2.Click += new System.EventHandler(this.label2_Click);
      // 
      // _nudMaxMeshDistance
      // 
      this._nudMaxMeshDistance.DecimalPlaces = 3;
      this._nudMaxMeshDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this._nudMaxMeshDistance.Location = new System.Drawing.Point(166, 58);
      this._nudMaxMeshDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
      this._nudMaxMeshDistance.Name = "_nudMaxMeshDistance";
      this._nudMaxMeshDistance.Size = new System.Drawing.Size(70, 20);
      this._nudMaxMeshDistance.TabIndex = 11;
      this._nudMaxMeshDistance.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this._nudMaxMeshDistance.ValueChanged += new System.EventHandler(this._nudMaxMeshDistance_ValueChanged);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(6, 16);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(157, 13);
      this.label3.TabIndex = 5;
      this.label3.Text = "Meter downstream capacity limit";
      // 
      // numMeterLimit
      // 
      this.numMeterLimit.Location = new System.Drawing.Point(188, 9);
      this.numMeterLimit.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
      this.numMeterLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numMeterLimit.Name = "numMeterLimit";
      this.numMeterLimit.Size = new System.Drawing.Size(48, 20);
      this.numMeterLimit.TabIndex = 4;
      this.numMeterLimit.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(6, 35);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(108, 13);
      this.label5.TabIndex = 10;
      this.label5.Text = "Total Meter Hop Limit";
      // 
      // numHopLimit
      // 
      this.numHopLimit.Location = new System.Drawing.Point(188, 32);
      this.numHopLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numHopLimit.Name = "numHopLimit";
      this.numHopLimit.Size = new System.Drawing.Size(48, 20);
      this.numHopLimit.TabIndex = 9;
      this.numHopLimit.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
      // 
      // butCan
      // 
      this.butCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCan.Location = new System.Drawing.Point(836, 226);
      this.butCan.Name = "butCan";
      this.butCan.Size = new System.Drawing.Size(75, 23);
      this.butCan.TabIndex = 13;
      this.butCan.Text = "Cancel";
      this.butCan.UseVisualStyleBackColor = true;
      // 
      // butSaveAndClose
      // 
      this.butSaveAndClose.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.butSaveAndClose.Location = new System.Drawing.Point(730, 226);
      this.butSaveAndClose.Name = "butSaveAndClose";
      this.butSaveAndClose.Size = new System.Drawing.Size(94, 23);
      this.butSaveAndClose.TabIndex = 25;
      this.butSaveAndClose.Text = "Save and Close";
      this.butSaveAndClose.UseVisualStyleBackColor = true;
      this.butSaveAndClose.Click += new System.EventHandler(this.butSaveAndClose_Click);
      // 
      // groupoCalculationes
      // 
      this.groupoCalculationes.Controls.Add(this.groupBox2);
      this.groupoCalculationes.Controls.Add(this.groupBoxCalcAssignRouters);
      this.groupoCalculationes.Controls.Add(this.groupBoxCalcRepeaters);
      this.groupoCalculationes.Controls.Add(this.groupBoxCalcLinks);
      this.groupoCalculationes.Controls.Add(this.groupBoxCalcPropagation);
      this.groupoCalculationes.Location = new System.Drawing.Point(275, 3);
      this.groupoCalculationes.Name = "groupoCalculationes";
      this.groupoCalculationes.Size = new System.Drawing.Size(732, 183);
      this.groupoCalculationes.TabIndex = 11;
      this.groupoCalculationes.TabStop = false;
      this.groupoCalculationes.Text = "Calculations";
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.labSpeed);
      this.groupBox2.Controls.Add(this.trackBar1);
      this.groupBox2.Controls.Add(this.button1);
      this.groupBox2.Location = new System.Drawing.Point(371, 119);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(358, 64);
      this.groupBox2.TabIndex = 34;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = " Mesh parameters";
      // 
      // labSpeed
      // 
      this.labSpeed.AutoSize = true;
      this.labSpeed.Location = new System.Drawing.Point(30, 14);
      this.labSpeed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.labSpeed.Name = "labSpeed";
      this.labSpeed.Size = new System.Drawing.Size(87, 13);
      this.labSpeed.TabIndex = 35;
      this.labSpeed.Text = "Quality vs Speed";
      // 
      // trackBar1
      // 
      this.trackBar1.AutoSize = false;
      this.trackBar1.Location = new System.Drawing.Point(5, 33);
      this.trackBar1.Margin = new System.Windows.Forms.Padding(2);
      this.trackBar1.Name = "trackBar1";
      this.trackBar1.Size = new System.Drawing.Size(173, 23);
      this.trackBar1.TabIndex = 34;
      this.trackBar1.Value = 5;
      this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(194, 26);
      this.button1.Margin = new System.Windows.Forms.Padding(2);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(159, 21);
      this.button1.TabIndex = 19;
      this.button1.Text = "Calculation Settings...";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.runCalcParms_Click);
      // 
      // groupBoxCalcAssignRouters
      // 
      this.groupBoxCalcAssignRouters.Controls.Add(this.butActivateAllRouters);
      this.groupBoxCalcAssignRouters.Controls.Add(this.butAssignRouters);
      this.groupBoxCalcAssignRouters.Controls.Add(this.butRouterAssignmentSetup);
      this.groupBoxCalcAssignRouters.Location = new System.Drawing.Point(538, 14);
      this.groupBoxCalcAssignRouters.Name = "groupBoxCalcAssignRouters";
      this.groupBoxCalcAssignRouters.Size = new System.Drawing.Size(185, 105);
      this.groupBoxCalcAssignRouters.TabIndex = 33;
      this.groupBoxCalcAssignRouters.TabStop = false;
      this.groupBoxCalcAssignRouters.Text = "Router Selection";
      // 
      // butActivateAllRouters
      // 
      this.butActivateAllRouters.Location = new System.Drawing.Point(6, 22);
      this.butActivateAllRouters.Name = "butActivateAllRouters";
      this.butActivateAllRouters.Size = new System.Drawing.Size(173, 23);
      this.butActivateAllRouters.TabIndex = 23;
      this.butActivateAllRouters.Text = "Reset and Activate All Routers ";
      this.butActivateAllRouters.UseVisualStyleBackColor = true;
      this.butActivateAllRouters.Click += new System.EventHandler(this.butActivateAllRouters_Click);
      // 
      // butAssignRouters
      // 
      this.butAssignRouters.Location = new System.Drawing.Point(6, 75);
      this.butAssignRouters.Name = "butAssignRouters";
      this.butAssignRouters.Size = new System.Drawing.Size(173, 23);
      this.butAssignRouters.TabIndex = 22;
      this.butAssignRouters.Text = "Assign Routers";
      this.butAssignRouters.UseVisualStyleBackColor = true;
      this.butAssignRouters.Click += new System.EventHandler(this.butAssignRouters_Click);
      // 
      // butRouterAssignmentSetup
      // 
      this.butRouterAssignmentSetup.Location = new System.Drawing.Point(6, 49);
      this.butRouterAssignmentSetup.Name = "butRouterAssignmentSetup";
      this.butRouterAssignmentSetup.Size = new System.Drawing.Size(173, 23);
      this.butRouterAssignmentSetup.TabIndex = 21;
      this.butRouterAssignmentSetup.Text = "Router Assignment Setup";
      this.butRouterAssignmentSetup.UseVisualStyleBackColor = true;
      this.butRouterAssignmentSetup.Click += new System.EventHandler(this.butRouterAssignmentSetup_Click);
      // 
      // groupBoxCalcRepeaters
      // 
      this.groupBoxCalcRepeaters.Controls.Add(this.butRepeaterSelection);
      this.groupBoxCalcRepeaters.Controls.Add(this.butRepeaterReset);
      this.groupBoxCalcRepeaters.Controls.Add(this.butRepeaterStudy);
      this.groupBoxCalcRepeaters.Location = new System.Drawing.Point(357, 18);
      this.groupBoxCalcRepeaters.Name = "groupBoxCalcRepeaters";
      this.groupBoxCalcRepeaters.Size = new System.Drawing.Size(175, 101);
      this.groupBoxCalcRepeaters.TabIndex = 32;
      this.groupBoxCalcRepeaters.TabStop = false;
      this.groupBoxCalcRepeaters.Text = "Repeater Studies";
      // 
      // butRepeaterSelection
      // 
      this.butRepeaterSelection.Location = new System.Drawing.Point(10, 70);
      this.butRepeaterSelection.Name = "butRepeaterSelection";
      this.butRepeaterSelection.Size = new System.Drawing.Size(159, 23);
      this.butRepeaterSelection.TabIndex = 29;
      this.butRepeaterSelection.Text = "Optional Repeater Selection";
      this.butRepeaterSelection.UseVisualStyleBackColor = true;
      this.butRepeaterSelection.Click += new System.EventHandler(this.butRepeaterSelection_Click);
      // 
      // butRepeaterReset
      // 
      this.butRepeaterReset.Location = new System.Drawing.Point(10, 17);
      this.butRepeaterReset.Name = "butRepeaterReset";
      this.butRepeaterReset.Size = new System.Drawing.Size(159, 23);
      this.butRepeaterReset.TabIndex = 24;
      this.butRepeaterReset.Text = "Reset Repeaters";
      this.butRepeaterReset.UseVisualStyleBackColor = true;
      this.butRepeaterReset.Click += new System.EventHandler(this.butResetRepeaters_Click);
      // 
      // butRepeaterStudy
      // 
      this.butRepeaterStudy.Enabled = false;
      this.butRepeaterStudy.Location = new System.Drawing.Point(10, 44);
      this.butRepeaterStudy.Name = "butRepeaterStudy";
      this.butRepeaterStudy.Size = new System.Drawing.Size(159, 23);
      this.butRepeaterStudy.TabIndex = 22;
      this.butRepeaterStudy.Text = "Repeater study";
      this.butRepeaterStudy.UseVisualStyleBackColor = true;
      this.butRepeaterStudy.Visible = false;
      // 
      // groupBoxCalcLinks
      // 
      this.groupBoxCalcLinks.Controls.Add(this.butCalcAssign);
      this.groupBoxCalcLinks.Controls.Add(this.butQuick);
      this.groupBoxCalcLinks.Controls.Add(this.butRecalc);
      this.groupBoxCalcLinks.Location = new System.Drawing.Point(202, 17);
      this.groupBoxCalcLinks.Name = "groupBoxCalcLinks";
      this.groupBoxCalcLinks.Size = new System.Drawing.Size(147, 105);
      this.groupBoxCalcLinks.TabIndex = 31;
      this.groupBoxCalcLinks.TabStop = false;
      this.groupBoxCalcLinks.Text = "Mesh Link Analysis";
      // 
      // butCalcAssign
      // 
      this.butCalcAssign.Location = new System.Drawing.Point(9, 72);
      this.butCalcAssign.Name = "butCalcAssign";
      this.butCalcAssign.Size = new System.Drawing.Size(135, 23);
      this.butCalcAssign.TabIndex = 28;
      this.butCalcAssign.Text = "Calculate and Assign";
      this.butCalcAssign.UseVisualStyleBackColor = true;
      this.butCalcAssign.Click += new System.EventHandler(this.butCalcAssign_Click);
      // 
      // butQuick
      // 
      this.butQuick.Location = new System.Drawing.Point(10, 19);
      this.butQuick.Name = "butQuick";
      this.butQuick.Size = new System.Drawing.Size(135, 23);
      this.butQuick.TabIndex = 27;
      this.butQuick.Text = "Quick calculation";
      this.butQuick.UseVisualStyleBackColor = true;
      this.butQuick.Click += new System.EventHandler(this.butForwardCalc_Click);
      // 
      // butRecalc
      // 
      this.butRecalc.Location = new System.Drawing.Point(10, 46);
      this.butRecalc.Name = "butRecalc";
      this.butRecalc.Size = new System.Drawing.Size(135, 23);
      this.butRecalc.TabIndex = 17;
      this.butRecalc.Text = "Calculate";
      this.butRecalc.UseVisualStyleBackColor = true;
      this.butRecalc.Click += new System.EventHandler(this.butRecalc_Click);
      // 
      // groupBoxCalcPropagation
      // 
      this.groupBoxCalcPropagation.Controls.Add(this.butCalcAndAssign);
      this.groupBoxCalcPropagation.Controls.Add(this.butPropagate);
      this.groupBoxCalcPropagation.Controls.Add(this.butUseSaved);
      this.groupBoxCalcPropagation.Controls.Add(this.butReset);
      this.groupBoxCalcPropagation.Location = new System.Drawing.Point(8, 14);
      this.groupBoxCalcPropagation.Name = "groupBoxCalcPropagation";
      this.groupBoxCalcPropagation.Size = new System.Drawing.Size(187, 149);
      this.groupBoxCalcPropagation.TabIndex = 30;
      this.groupBoxCalcPropagation.TabStop = false;
      this.groupBoxCalcPropagation.Text = "Propagation File setup";
      // 
      // butCalcAndAssign
      // 
      this.butCalcAndAssign.Location = new System.Drawing.Point(6, 22);
      this.butCalcAndAssign.Name = "butCalcAndAssign";
      this.butCalcAndAssign.Size = new System.Drawing.Size(175, 25);
      this.butCalcAndAssign.TabIndex = 28;
      this.butCalcAndAssign.Text = "Run and Assign All Routers";
      this.butCalcAndAssign.UseVisualStyleBackColor = true;
      this.butCalcAndAssign.Click += new System.EventHandler(this.butRunAllClk);
      // 
      // butPropagate
      // 
      this.butPropagate.Location = new System.Drawing.Point(6, 54);
      this.butPropagate.Name = "butPropagate";
      this.butPropagate.Size = new System.Drawing.Size(175, 23);
      this.butPropagate.TabIndex = 8;
      this.butPropagate.Text = "Prepare propagation elements";
      this.butPropagate.UseVisualStyleBackColor = true;
      this.butPropagate.Click += new System.EventHandler(this.butPropagate_Click);
      // 
      // butUseSaved
      // 
      this.butUseSaved.Location = new System.Drawing.Point(6, 82);
      this.butUseSaved.Name = "butUseSaved";
      this.butUseSaved.Size = new System.Drawing.Size(175, 23);
      this.butUseSaved.TabIndex = 20;
      this.butUseSaved.Text = "Read saved propagation files";
      this.butUseSaved.UseVisualStyleBackColor = true;
      this.butUseSaved.Click += new System.EventHandler(this.butSaveProp_Click);
      // 
      // butReset
      // 
      this.butReset.Location = new System.Drawing.Point(6, 111);
      this.butReset.Name = "butReset";
      this.butReset.Size = new System.Drawing.Size(175, 23);
      this.butReset.TabIndex = 26;
      this.butReset.Text = "Reset paths";
      this.butReset.UseVisualStyleBackColor = true;
      this.butReset.Click += new System.EventHandler(this.butReset_Click);
      // 
      // groupBoxRepeaterOptions
      // 
      this.groupBoxRepeaterOptions.Controls.Add(this.numBaseRepeaterLimit);
      this.groupBoxRepeaterOptions.Controls.Add(this.label4);
      this.groupBoxRepeaterOptions.Controls.Add(this.cb_UseRepeaters);
      this.groupBoxRepeaterOptions.Controls.Add(this.butRepeaterOptions);
      this.groupBoxRepeaterOptions.Location = new System.Drawing.Point(11, 42);
      this.groupBoxRepeaterOptions.Name = "groupBoxRepeaterOptions";
      this.groupBoxRepeaterOptions.Size = new System.Drawing.Size(260, 60);
      this.groupBoxRepeaterOptions.TabIndex = 18;
      this.groupBoxRepeaterOptions.TabStop = false;
      this.groupBoxRepeaterOptions.Text = "Repeaters";
      // 
      // numBaseRepeaterLimit
      // 
      this.numBaseRepeaterLimit.Location = new System.Drawing.Point(187, 13);
      this.numBaseRepeaterLimit.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
      this.numBaseRepeaterLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numBaseRepeaterLimit.Name = "numBaseRepeaterLimit";
      this.numBaseRepeaterLimit.Size = new System.Drawing.Size(64, 20);
      this.numBaseRepeaterLimit.TabIndex = 7;
      this.numBaseRepeaterLimit.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(6, 14);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(136, 13);
      this.label4.TabIndex = 6;
      this.label4.Text = "Base repeater capacity limit";
      // 
      // cb_UseRepeaters
      // 
      this.cb_UseRepeaters.AutoSize = true;
      this.cb_UseRepeaters.Location = new System.Drawing.Point(121, 39);
      this.cb_UseRepeaters.Name = "cb_UseRepeaters";
      this.cb_UseRepeaters.Size = new System.Drawing.Size(132, 17);
      this.cb_UseRepeaters.TabIndex = 5;
      this.cb_UseRepeaters.Text = "Use optional repeaters";
      this.cb_UseRepeaters.UseVisualStyleBackColor = true;
      this.cb_UseRepeaters.CheckedChanged += new System.EventHandler(this.checkBoxUseRepeaters_CheckedChanged);
      // 
      // butRepeaterOptions
      // 
      this.butRepeaterOptions.Location = new System.Drawing.Point(9, 33);
      this.butRepeaterOptions.Name = "butRepeaterOptions";
      this.butRepeaterOptions.Size = new System.Drawing.Size(105, 23);
      this.butRepeaterOptions.TabIndex = 4;
      this.butRepeaterOptions.Text = "Repeater Options";
      this.butRepeaterOptions.UseVisualStyleBackColor = true;
      this.butRepeaterOptions.Click += new System.EventHandler(this.butRepeaterOptions_Click);
      // 
      // tb_report
      // 
      this.tb_report.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_report.Location = new System.Drawing.Point(1, 90);
      this.tb_report.Name = "tb_report";
      this.tb_report.Size = new System.Drawing.Size(444, 361);
      this.tb_report.TabIndex = 12;
      this.tb_report.Text = "";
      // 
      // splitContainer1
      // 
      this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.splitContainer1.Location = new System.Drawing.Point(10, 259);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.label4tool);
      this.splitContainer1.Panel1.Controls.Add(this.panel1);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.rt_status);
      this.splitContainer1.Panel2.Controls.Add(this.tb_report);
      this.splitContainer1.Size = new System.Drawing.Size(1092, 450);
      this.splitContainer1.SplitterDistance = 643;
      this.splitContainer1.TabIndex = 13;
      this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
      // 
      // label4tool
      // 
      this.label4tool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.label4tool.AutoSize = true;
      this.label4tool.Location = new System.Drawing.Point(0, 437);
      this.label4tool.Name = "label4tool";
      this.label4tool.Size = new System.Drawing.Size(16, 13);
      this.label4tool.TabIndex = 36;
      this.label4tool.TabStop = true;
      this.label4tool.Text = "...";
      // 
      // rt_status
      // 
      this.rt_status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.rt_status.Location = new System.Drawing.Point(0, 4);
      this.rt_status.Name = "rt_status";
      this.rt_status.Size = new System.Drawing.Size(442, 83);
      this.rt_status.TabIndex = 13;
      this.rt_status.Text = "";
      // 
      // CapacityLimitedRouting
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1116, 710);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.panel2);
      this.Name = "CapacityLimitedRouting";
      this.ShowIcon = false;
      this.Text = "Capacity Limited Routing Study";
      this.Load += new System.EventHandler(this.CapacityLimitedRouting_Load);
      this.panel2.ResumeLayout(false);
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBarBing)).EndInit();
      this.groupBox6.ResumeLayout(false);
      this.groupBox6.PerformLayout();
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numRouterLimit)).EndInit();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudMaxMeshDistance)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numMeterLimit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHopLimit)).EndInit();
      this.groupoCalculationes.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
      this.groupBoxCalcAssignRouters.ResumeLayout(false);
      this.groupBoxCalcRepeaters.ResumeLayout(false);
      this.groupBoxCalcLinks.ResumeLayout(false);
      this.groupBoxCalcPropagation.ResumeLayout(false);
      this.groupBoxRepeaterOptions.ResumeLayout(false);
      this.groupBoxRepeaterOptions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numBaseRepeaterLimit)).EndInit();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.NumericUpDown numMeterLimit;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.NumericUpDown numRouterLimit;
    private System.Windows.Forms.Button butPropagate;
    private System.Windows.Forms.RichTextBox tb_report;
    private System.Windows.Forms.GroupBox groupoCalculationes;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.NumericUpDown numHopLimit;
    private System.Windows.Forms.Button butCan;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.Button butRecalc;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button butUseSaved;
    private System.Windows.Forms.Button butRouterAssignmentSetup;
    private System.Windows.Forms.Button butRepeaterStudy;
    private System.Windows.Forms.Button butRepeaterReset;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.CheckBox ch_server_Assign;
    private System.Windows.Forms.CheckBox ch_Links;
    private System.Windows.Forms.CheckBox chTransmitters;
    private System.Windows.Forms.CheckBox chRepeaters;
    private System.Windows.Forms.CheckBox chUnconnected;
    private System.Windows.Forms.CheckBox chIsolated;
    private System.Windows.Forms.RichTextBox rt_status;
    private System.Windows.Forms.CheckBox chAll;
    private System.Windows.Forms.Button butSaveAndClose;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.CheckBox ch_direct_Assignment;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.CheckBox ch_assigned_links_only;
    private System.Windows.Forms.Button butReset;
    private System.Windows.Forms.Button butQuick;
    private System.Windows.Forms.Button butRepeaterSelection;
    private System.Windows.Forms.GroupBox groupBoxRepeaterOptions;
    private System.Windows.Forms.Button butRepeaterOptions;
    private System.Windows.Forms.GroupBox groupBoxCalcLinks;
    private System.Windows.Forms.GroupBox groupBoxCalcPropagation;
    private System.Windows.Forms.GroupBox groupBoxCalcRepeaters;
    private System.Windows.Forms.GroupBox groupBoxCalcAssignRouters;
    private System.Windows.Forms.CheckBox cb_UseRepeaters;
    private System.Windows.Forms.Button butHelp;
    private System.Windows.Forms.Button butAssignRouters;
    private System.Windows.Forms.Button butActivateAllRouters;
    private System.Windows.Forms.Button butCalcAndAssign;
    private System.Windows.Forms.TrackBar trackBar1;
    private System.Windows.Forms.Label labSpeed;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Button butCreateReports;
    private System.Windows.Forms.Button butCalcAssign;
    private System.Windows.Forms.NumericUpDown numBaseRepeaterLimit;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button butLaunchTxt;
    private System.Windows.Forms.TrackBar trackBarBing;
    private System.Windows.Forms.Label label4tool;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.NumericUpDown _nudMaxMeshDistance;
    private System.Windows.Forms.CheckBox cx_ShowBing;
  }
}
