namespace BraleVio
{
    partial class MeshSystemLayoutDialog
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
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonHex = new System.Windows.Forms.RadioButton();
            this.radioButtonSquare = new System.Windows.Forms.RadioButton();
            this.label_km_equivalent = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label_km = new System.Windows.Forms.Label();
            this.textBox_orientation = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_nodeSpacing = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBox_txTemplate = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_txgroup = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox_node_per_backhaul = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_cpeType = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_cpe_group_backhauls = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBox_snapToBuildingLocations = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.numericUpDown_snapToMaximum = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.checkBox_snapToIntersection = new System.Windows.Forms.CheckBox();
            this.button_snapToStreets = new System.Windows.Forms.Button();
            this.textBox_snapToStreets = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.checkBox_snapToStreets = new System.Windows.Forms.CheckBox();
            this.checkBox_snapToTowerPoleLocations = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.button_browseExclusionArea = new System.Windows.Forms.Button();
            this.textBox_exclusionArea = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.button_browse_serviceArea = new System.Windows.Forms.Button();
            this.textBox_serviceAreaPolygon = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_cancel = new System.Windows.Forms.Button();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_createNB = new System.Windows.Forms.Button();
            this.button_createNode = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBox_node_per_backhaul)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_snapToMaximum)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupBox1);
            this.flowLayoutPanel1.Controls.Add(this.groupBox2);
            this.flowLayoutPanel1.Controls.Add(this.groupBox3);
            this.flowLayoutPanel1.Controls.Add(this.groupBox4);
            this.flowLayoutPanel1.Controls.Add(this.groupBox5);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.WrapContents = false;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(538, 556);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonHex);
            this.groupBox1.Controls.Add(this.radioButtonSquare);
            this.groupBox1.Controls.Add(this.label_km_equivalent);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label_km);
            this.groupBox1.Controls.Add(this.textBox_orientation);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBox_nodeSpacing);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(532, 105);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // radioButtonHex
            // 
            this.radioButtonHex.AutoSize = true;
            this.radioButtonHex.Location = new System.Drawing.Point(171, 82);
            this.radioButtonHex.Name = "radioButtonHex";
            this.radioButtonHex.Size = new System.Drawing.Size(136, 17);
            this.radioButtonHex.TabIndex = 10;
            this.radioButtonHex.TabStop = true;
            this.radioButtonHex.Text = "Create hexagonal mesh";
            this.radioButtonHex.UseVisualStyleBackColor = true;
            this.radioButtonHex.CheckedChanged += new System.EventHandler(this.hexChecked);
            // 
            // radioButtonSquare
            // 
            this.radioButtonSquare.AutoSize = true;
            this.radioButtonSquare.Location = new System.Drawing.Point(22, 82);
            this.radioButtonSquare.Name = "radioButtonSquare";
            this.radioButtonSquare.Size = new System.Drawing.Size(119, 17);
            this.radioButtonSquare.TabIndex = 9;
            this.radioButtonSquare.TabStop = true;
            this.radioButtonSquare.Text = "Create square mesh";
            this.radioButtonSquare.UseVisualStyleBackColor = true;
            this.radioButtonSquare.CheckedChanged += new System.EventHandler(this.squareChecked);
            // 
            // label_km_equivalent
            // 
            this.label_km_equivalent.AutoSize = true;
            this.label_km_equivalent.Location = new System.Drawing.Point(174, 56);
            this.label_km_equivalent.Name = "label_km_equivalent";
            this.label_km_equivalent.Size = new System.Drawing.Size(0, 13);
            this.label_km_equivalent.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(255, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(248, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Valid Range is between -360 degree to 360 degree";
            // 
            // label_km
            // 
            this.label_km.AutoSize = true;
            this.label_km.Location = new System.Drawing.Point(19, 54);
            this.label_km.Name = "label_km";
            this.label_km.Size = new System.Drawing.Size(149, 13);
            this.label_km.TabIndex = 5;
            this.label_km.Text = "Nodes per sq. Km equivalent: ";
            // 
            // textBox_orientation
            // 
            this.textBox_orientation.Location = new System.Drawing.Point(421, 22);
            this.textBox_orientation.Name = "textBox_orientation";
            this.textBox_orientation.Size = new System.Drawing.Size(82, 20);
            this.textBox_orientation.TabIndex = 4;
            this.textBox_orientation.TextChanged += new System.EventHandler(this.textBox_orientation_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(283, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Mesh orientation (degrees):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(248, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "km";
            // 
            // textBox_nodeSpacing
            // 
            this.textBox_nodeSpacing.Location = new System.Drawing.Point(139, 22);
            this.textBox_nodeSpacing.Name = "textBox_nodeSpacing";
            this.textBox_nodeSpacing.Size = new System.Drawing.Size(100, 20);
            this.textBox_nodeSpacing.TabIndex = 1;
            this.textBox_nodeSpacing.TextChanged += new System.EventHandler(this.textBox_nodeSpacing_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Nominal node spacing:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox_txTemplate);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.textBox_txgroup);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(3, 114);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(532, 86);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // comboBox_txTemplate
            // 
            this.comboBox_txTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_txTemplate.FormattingEnabled = true;
            this.comboBox_txTemplate.Location = new System.Drawing.Point(139, 45);
            this.comboBox_txTemplate.Name = "comboBox_txTemplate";
            this.comboBox_txTemplate.Size = new System.Drawing.Size(151, 21);
            this.comboBox_txTemplate.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(115, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Tx template for routers:";
            // 
            // textBox_txgroup
            // 
            this.textBox_txgroup.Location = new System.Drawing.Point(139, 18);
            this.textBox_txgroup.Name = "textBox_txgroup";
            this.textBox_txgroup.Size = new System.Drawing.Size(203, 20);
            this.textBox_txgroup.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(36, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Tx group to create:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox_node_per_backhaul);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.comboBox_cpeType);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.textBox_cpe_group_backhauls);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(3, 206);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(531, 92);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "GateWay/Backhaul Creation";
            // 
            // textBox_node_per_backhaul
            // 
            this.textBox_node_per_backhaul.Location = new System.Drawing.Point(421, 65);
            this.textBox_node_per_backhaul.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBox_node_per_backhaul.Name = "textBox_node_per_backhaul";
            this.textBox_node_per_backhaul.Size = new System.Drawing.Size(54, 20);
            this.textBox_node_per_backhaul.TabIndex = 5;
            this.textBox_node_per_backhaul.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(309, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(106, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Nodes per backhaul:";
            // 
            // comboBox_cpeType
            // 
            this.comboBox_cpeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_cpeType.FormattingEnabled = true;
            this.comboBox_cpeType.Location = new System.Drawing.Point(148, 64);
            this.comboBox_cpeType.Name = "comboBox_cpeType";
            this.comboBox_cpeType.Size = new System.Drawing.Size(143, 21);
            this.comboBox_cpeType.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 67);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(120, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "CPE Type for backhaul:";
            // 
            // textBox_cpe_group_backhauls
            // 
            this.textBox_cpe_group_backhauls.Location = new System.Drawing.Point(148, 28);
            this.textBox_cpe_group_backhauls.Name = "textBox_cpe_group_backhauls";
            this.textBox_cpe_group_backhauls.Size = new System.Drawing.Size(197, 20);
            this.textBox_cpe_group_backhauls.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 31);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(130, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "CPE Group for backhauls:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBox_snapToBuildingLocations);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.numericUpDown_snapToMaximum);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.checkBox_snapToIntersection);
            this.groupBox4.Controls.Add(this.button_snapToStreets);
            this.groupBox4.Controls.Add(this.textBox_snapToStreets);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.checkBox_snapToStreets);
            this.groupBox4.Controls.Add(this.checkBox_snapToTowerPoleLocations);
            this.groupBox4.Location = new System.Drawing.Point(3, 304);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(531, 161);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Distribution";
            // 
            // checkBox_snapToBuildingLocations
            // 
            this.checkBox_snapToBuildingLocations.AutoSize = true;
            this.checkBox_snapToBuildingLocations.Enabled = false;
            this.checkBox_snapToBuildingLocations.Location = new System.Drawing.Point(12, 44);
            this.checkBox_snapToBuildingLocations.Name = "checkBox_snapToBuildingLocations";
            this.checkBox_snapToBuildingLocations.Size = new System.Drawing.Size(147, 17);
            this.checkBox_snapToBuildingLocations.TabIndex = 12;
            this.checkBox_snapToBuildingLocations.Text = "Snap to building locations";
            this.checkBox_snapToBuildingLocations.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(385, 125);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(15, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "%";
            // 
            // numericUpDown_snapToMaximum
            // 
            this.numericUpDown_snapToMaximum.Enabled = false;
            this.numericUpDown_snapToMaximum.Location = new System.Drawing.Point(311, 123);
            this.numericUpDown_snapToMaximum.Name = "numericUpDown_snapToMaximum";
            this.numericUpDown_snapToMaximum.Size = new System.Drawing.Size(68, 20);
            this.numericUpDown_snapToMaximum.TabIndex = 10;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(164, 125);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(141, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "Snap to maximum excursion:";
            // 
            // checkBox_snapToIntersection
            // 
            this.checkBox_snapToIntersection.AutoSize = true;
            this.checkBox_snapToIntersection.Location = new System.Drawing.Point(12, 124);
            this.checkBox_snapToIntersection.Name = "checkBox_snapToIntersection";
            this.checkBox_snapToIntersection.Size = new System.Drawing.Size(125, 17);
            this.checkBox_snapToIntersection.TabIndex = 8;
            this.checkBox_snapToIntersection.Text = "Snap to intersections";
            this.checkBox_snapToIntersection.UseVisualStyleBackColor = true;
            this.checkBox_snapToIntersection.CheckedChanged += new System.EventHandler(this.checkBox_snapToIntersection_CheckedChanged);
            // 
            // button_snapToStreets
            // 
            this.button_snapToStreets.Enabled = false;
            this.button_snapToStreets.Location = new System.Drawing.Point(450, 86);
            this.button_snapToStreets.Name = "button_snapToStreets";
            this.button_snapToStreets.Size = new System.Drawing.Size(75, 23);
            this.button_snapToStreets.TabIndex = 7;
            this.button_snapToStreets.Text = "Browse";
            this.button_snapToStreets.UseVisualStyleBackColor = true;
            this.button_snapToStreets.Click += new System.EventHandler(this.button_snapToStreets_Click);
            // 
            // textBox_snapToStreets
            // 
            this.textBox_snapToStreets.Enabled = false;
            this.textBox_snapToStreets.Location = new System.Drawing.Point(139, 89);
            this.textBox_snapToStreets.Name = "textBox_snapToStreets";
            this.textBox_snapToStreets.Size = new System.Drawing.Size(305, 20);
            this.textBox_snapToStreets.TabIndex = 6;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(32, 91);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(95, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "Snap to streets dir:";
            // 
            // checkBox_snapToStreets
            // 
            this.checkBox_snapToStreets.AutoSize = true;
            this.checkBox_snapToStreets.Location = new System.Drawing.Point(12, 71);
            this.checkBox_snapToStreets.Name = "checkBox_snapToStreets";
            this.checkBox_snapToStreets.Size = new System.Drawing.Size(117, 17);
            this.checkBox_snapToStreets.TabIndex = 4;
            this.checkBox_snapToStreets.Text = "Use snap to streets";
            this.checkBox_snapToStreets.UseVisualStyleBackColor = true;
            this.checkBox_snapToStreets.CheckedChanged += new System.EventHandler(this.checkBox_snapToStreets_CheckedChanged);
            // 
            // checkBox_snapToTowerPoleLocations
            // 
            this.checkBox_snapToTowerPoleLocations.AutoSize = true;
            this.checkBox_snapToTowerPoleLocations.Location = new System.Drawing.Point(12, 19);
            this.checkBox_snapToTowerPoleLocations.Name = "checkBox_snapToTowerPoleLocations";
            this.checkBox_snapToTowerPoleLocations.Size = new System.Drawing.Size(162, 17);
            this.checkBox_snapToTowerPoleLocations.TabIndex = 0;
            this.checkBox_snapToTowerPoleLocations.Text = "Snap to tower/pole locations";
            this.checkBox_snapToTowerPoleLocations.UseVisualStyleBackColor = true;
            this.checkBox_snapToTowerPoleLocations.CheckedChanged += new System.EventHandler(this.checkBox_snapToPoints_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.button_browseExclusionArea);
            this.groupBox5.Controls.Add(this.textBox_exclusionArea);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.button_browse_serviceArea);
            this.groupBox5.Controls.Add(this.textBox_serviceAreaPolygon);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Location = new System.Drawing.Point(541, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(531, 90);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            // 
            // button_browseExclusionArea
            // 
            this.button_browseExclusionArea.Location = new System.Drawing.Point(450, 60);
            this.button_browseExclusionArea.Name = "button_browseExclusionArea";
            this.button_browseExclusionArea.Size = new System.Drawing.Size(75, 23);
            this.button_browseExclusionArea.TabIndex = 5;
            this.button_browseExclusionArea.Text = "Browse";
            this.button_browseExclusionArea.UseVisualStyleBackColor = true;
            this.button_browseExclusionArea.Click += new System.EventHandler(this.button_browseExclusionArea_Click);
            // 
            // textBox_exclusionArea
            // 
            this.textBox_exclusionArea.Location = new System.Drawing.Point(152, 63);
            this.textBox_exclusionArea.Name = "textBox_exclusionArea";
            this.textBox_exclusionArea.Size = new System.Drawing.Size(292, 20);
            this.textBox_exclusionArea.TabIndex = 4;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(11, 65);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(130, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "Exclusion area(s) polygon:";
            // 
            // button_browse_serviceArea
            // 
            this.button_browse_serviceArea.Location = new System.Drawing.Point(450, 21);
            this.button_browse_serviceArea.Name = "button_browse_serviceArea";
            this.button_browse_serviceArea.Size = new System.Drawing.Size(75, 23);
            this.button_browse_serviceArea.TabIndex = 2;
            this.button_browse_serviceArea.Text = "Browse";
            this.button_browse_serviceArea.UseVisualStyleBackColor = true;
            this.button_browse_serviceArea.Click += new System.EventHandler(this.button_browse_serviceArea_Click);
            // 
            // textBox_serviceAreaPolygon
            // 
            this.textBox_serviceAreaPolygon.Location = new System.Drawing.Point(152, 23);
            this.textBox_serviceAreaPolygon.Name = "textBox_serviceAreaPolygon";
            this.textBox_serviceAreaPolygon.Size = new System.Drawing.Size(292, 20);
            this.textBox_serviceAreaPolygon.TabIndex = 1;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(31, 23);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(110, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Service area polygon:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button_cancel);
            this.panel1.Controls.Add(this.button_ok);
            this.panel1.Controls.Add(this.button_createNB);
            this.panel1.Controls.Add(this.button_createNode);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 521);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(538, 35);
            this.panel1.TabIndex = 1;
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(451, 9);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(398, 9);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(47, 23);
            this.button_ok.TabIndex = 2;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // button_createNB
            // 
            this.button_createNB.Location = new System.Drawing.Point(129, 9);
            this.button_createNB.Name = "button_createNB";
            this.button_createNB.Size = new System.Drawing.Size(181, 23);
            this.button_createNB.TabIndex = 1;
            this.button_createNB.Text = "Create Nodes and Backhaul COE";
            this.button_createNB.UseVisualStyleBackColor = true;
            this.button_createNB.Click += new System.EventHandler(this.button_createNodesAndBackhaul_Click);
            // 
            // button_createNode
            // 
            this.button_createNode.Location = new System.Drawing.Point(12, 9);
            this.button_createNode.Name = "button_createNode";
            this.button_createNode.Size = new System.Drawing.Size(111, 23);
            this.button_createNode.TabIndex = 0;
            this.button_createNode.Text = "Create Nodes Only";
            this.button_createNode.UseVisualStyleBackColor = true;
            this.button_createNode.Click += new System.EventHandler(this.button_createNodesOnly_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // MeshSystemLayoutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(538, 556);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(548, 592);
            this.Name = "MeshSystemLayoutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Mesh System Layout";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBox_node_per_backhaul)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_snapToMaximum)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_createNB;
        private System.Windows.Forms.Button button_createNode;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label_km;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_nodeSpacing;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBox_txTemplate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_txgroup;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBox_cpeType;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_cpe_group_backhauls;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button_snapToStreets;
        private System.Windows.Forms.TextBox textBox_snapToStreets;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox checkBox_snapToStreets;
        private System.Windows.Forms.CheckBox checkBox_snapToTowerPoleLocations;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numericUpDown_snapToMaximum;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox checkBox_snapToIntersection;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button button_browseExclusionArea;
        private System.Windows.Forms.TextBox textBox_exclusionArea;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button button_browse_serviceArea;
        private System.Windows.Forms.TextBox textBox_serviceAreaPolygon;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox textBox_orientation;
        private System.Windows.Forms.Label label_km_equivalent;
        private System.Windows.Forms.NumericUpDown textBox_node_per_backhaul;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.RadioButton radioButtonHex;
        private System.Windows.Forms.RadioButton radioButtonSquare;
        private System.Windows.Forms.CheckBox checkBox_snapToBuildingLocations;
    }
}
