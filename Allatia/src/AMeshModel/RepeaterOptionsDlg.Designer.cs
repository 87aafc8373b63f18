namespace AMeshModel
{
    partial class RepeaterOptionsDlg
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
            this.groupBoxRepeaterCandidates = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.cx_no_bridge_repeaters = new System.Windows.Forms.CheckBox();
            this.cx_use_optional_bridge_repeaters = new System.Windows.Forms.CheckBox();
            this.butDisplayRepeaterFile = new System.Windows.Forms.Button();
            this.textBridgeRepeatersCandidates = new System.Windows.Forms.TextBox();
            this.but_browse_bridge = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.numBridgeRepeaterID = new System.Windows.Forms.NumericUpDown();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.butHelp = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.numRepTxCull = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butCheckforDuplication = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.but_CreateRepeaters = new System.Windows.Forms.Button();
            this.cx_no_base_repeaters = new System.Windows.Forms.CheckBox();
            this.cx_use_optional_base_repeaters = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.textBaseRepeatersCandidates = new System.Windows.Forms.TextBox();
            this.butBrowseBase = new System.Windows.Forms.Button();
            this.numBaseRepeaterChainDepth = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.numBaseRepeaterID = new System.Windows.Forms.NumericUpDown();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxRepeaterCandidates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBridgeRepeaterID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRepTxCull)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBaseRepeaterChainDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaseRepeaterID)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxRepeaterCandidates
            // 
            this.groupBoxRepeaterCandidates.Controls.Add(this.button3);
            this.groupBoxRepeaterCandidates.Controls.Add(this.cx_no_bridge_repeaters);
            this.groupBoxRepeaterCandidates.Controls.Add(this.cx_use_optional_bridge_repeaters);
            this.groupBoxRepeaterCandidates.Controls.Add(this.butDisplayRepeaterFile);
            this.groupBoxRepeaterCandidates.Controls.Add(this.textBridgeRepeatersCandidates);
            this.groupBoxRepeaterCandidates.Controls.Add(this.but_browse_bridge);
            this.groupBoxRepeaterCandidates.Controls.Add(this.label4);
            this.groupBoxRepeaterCandidates.Controls.Add(this.numBridgeRepeaterID);
            this.groupBoxRepeaterCandidates.Location = new System.Drawing.Point(12, 203);
            this.groupBoxRepeaterCandidates.Name = "groupBoxRepeaterCandidates";
            this.groupBoxRepeaterCandidates.Size = new System.Drawing.Size(469, 128);
            this.groupBoxRepeaterCandidates.TabIndex = 15;
            this.groupBoxRepeaterCandidates.TabStop = false;
            this.groupBoxRepeaterCandidates.Text = "Bridge repeaters Candidates file";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(218, 12);
            this.button3.Margin = new System.Windows.Forms.Padding(2);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(244, 23);
            this.button3.TabIndex = 27;
            this.button3.Text = "Create Bridge Repeater candidates file";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.butCreateBridgeRepeatersFile_Click);
            // 
            // cx_no_bridge_repeaters
            // 
            this.cx_no_bridge_repeaters.AutoSize = true;
            this.cx_no_bridge_repeaters.Location = new System.Drawing.Point(21, 98);
            this.cx_no_bridge_repeaters.Name = "cx_no_bridge_repeaters";
            this.cx_no_bridge_repeaters.Size = new System.Drawing.Size(165, 17);
            this.cx_no_bridge_repeaters.TabIndex = 26;
            this.cx_no_bridge_repeaters.Text = "No bridge repeaters permitted";
            this.cx_no_bridge_repeaters.UseVisualStyleBackColor = true;
            this.cx_no_bridge_repeaters.CheckedChanged += new System.EventHandler(this.cx_no_bridge_repeaters_CheckedChanged);
            // 
            // cx_use_optional_bridge_repeaters
            // 
            this.cx_use_optional_bridge_repeaters.AutoSize = true;
            this.cx_use_optional_bridge_repeaters.Location = new System.Drawing.Point(10, 19);
            this.cx_use_optional_bridge_repeaters.Name = "cx_use_optional_bridge_repeaters";
            this.cx_use_optional_bridge_repeaters.Size = new System.Drawing.Size(172, 17);
            this.cx_use_optional_bridge_repeaters.TabIndex = 25;
            this.cx_use_optional_bridge_repeaters.Text = "Use Optional Bridge Repeaters";
            this.cx_use_optional_bridge_repeaters.UseVisualStyleBackColor = true;
            // 
            // butDisplayRepeaterFile
            // 
            this.butDisplayRepeaterFile.Location = new System.Drawing.Point(389, 70);
            this.butDisplayRepeaterFile.Name = "butDisplayRepeaterFile";
            this.butDisplayRepeaterFile.Size = new System.Drawing.Size(73, 23);
            this.butDisplayRepeaterFile.TabIndex = 14;
            this.butDisplayRepeaterFile.Text = "Display File";
            this.butDisplayRepeaterFile.UseVisualStyleBackColor = true;
            this.butDisplayRepeaterFile.Click += new System.EventHandler(this.butDisplayFile_Click);
            // 
            // textBridgeRepeatersCandidates
            // 
            this.textBridgeRepeatersCandidates.Location = new System.Drawing.Point(6, 41);
            this.textBridgeRepeatersCandidates.Name = "textBridgeRepeatersCandidates";
            this.textBridgeRepeatersCandidates.Size = new System.Drawing.Size(390, 20);
            this.textBridgeRepeatersCandidates.TabIndex = 13;
            // 
            // but_browse_bridge
            // 
            this.but_browse_bridge.Location = new System.Drawing.Point(399, 41);
            this.but_browse_bridge.Name = "but_browse_bridge";
            this.but_browse_bridge.Size = new System.Drawing.Size(64, 23);
            this.but_browse_bridge.TabIndex = 12;
            this.but_browse_bridge.Text = "Browse";
            this.but_browse_bridge.UseVisualStyleBackColor = true;
            this.but_browse_bridge.Click += new System.EventHandler(this.butBrowse_Bridge_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Bridge repeater (meter ID)";
            // 
            // numBridgeRepeaterID
            // 
            this.numBridgeRepeaterID.Location = new System.Drawing.Point(176, 64);
            this.numBridgeRepeaterID.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numBridgeRepeaterID.Name = "numBridgeRepeaterID";
            this.numBridgeRepeaterID.Size = new System.Drawing.Size(49, 20);
            this.numBridgeRepeaterID.TabIndex = 18;
            this.numBridgeRepeaterID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBridgeRepeaterID.ValueChanged += new System.EventHandler(this.numBrdigeRepeaterID_ValueChanged);
            // 
            // butOK
            // 
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(117, 448);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 22;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(205, 448);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 23;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(293, 448);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 24;
            this.butHelp.Text = "Help";
            this.butHelp.UseVisualStyleBackColor = true;
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Min Repeater Router seperation";
            // 
            // numRepTxCull
            // 
            this.numRepTxCull.DecimalPlaces = 3;
            this.numRepTxCull.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numRepTxCull.Location = new System.Drawing.Point(174, 45);
            this.numRepTxCull.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numRepTxCull.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numRepTxCull.Name = "numRepTxCull";
            this.numRepTxCull.Size = new System.Drawing.Size(67, 20);
            this.numRepTxCull.TabIndex = 26;
            this.numRepTxCull.Value = new decimal(new int[] {
            3,
            0,
            0,
            65536});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(256, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "km";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.butCheckforDuplication);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.numRepTxCull);
            this.groupBox1.Location = new System.Drawing.Point(13, 341);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(468, 76);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            // 
            // butCheckforDuplication
            // 
            this.butCheckforDuplication.Location = new System.Drawing.Point(6, 12);
            this.butCheckforDuplication.Name = "butCheckforDuplication";
            this.butCheckforDuplication.Size = new System.Drawing.Size(291, 23);
            this.butCheckforDuplication.TabIndex = 34;
            this.butCheckforDuplication.Text = "Check repeater proximity to Routers";
            this.butCheckforDuplication.UseVisualStyleBackColor = true;
            this.butCheckforDuplication.Click += new System.EventHandler(this.butCheckforDuplication_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.but_CreateRepeaters);
            this.groupBox2.Controls.Add(this.cx_no_base_repeaters);
            this.groupBox2.Controls.Add(this.cx_use_optional_base_repeaters);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.textBaseRepeatersCandidates);
            this.groupBox2.Controls.Add(this.butBrowseBase);
            this.groupBox2.Controls.Add(this.numBaseRepeaterChainDepth);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.numBaseRepeaterID);
            this.groupBox2.Location = new System.Drawing.Point(11, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(469, 181);
            this.groupBox2.TabIndex = 33;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Base repeaters Candidates file";
            // 
            // but_CreateRepeaters
            // 
            this.but_CreateRepeaters.Location = new System.Drawing.Point(203, 18);
            this.but_CreateRepeaters.Margin = new System.Windows.Forms.Padding(2);
            this.but_CreateRepeaters.Name = "but_CreateRepeaters";
            this.but_CreateRepeaters.Size = new System.Drawing.Size(228, 23);
            this.but_CreateRepeaters.TabIndex = 26;
            this.but_CreateRepeaters.Text = "Create base Repeater candidates file";
            this.but_CreateRepeaters.UseVisualStyleBackColor = true;
            this.but_CreateRepeaters.Click += new System.EventHandler(this.butCreateBaseRepeatersFile_Click);
            // 
            // cx_no_base_repeaters
            // 
            this.cx_no_base_repeaters.AutoSize = true;
            this.cx_no_base_repeaters.Location = new System.Drawing.Point(18, 154);
            this.cx_no_base_repeaters.Name = "cx_no_base_repeaters";
            this.cx_no_base_repeaters.Size = new System.Drawing.Size(159, 17);
            this.cx_no_base_repeaters.TabIndex = 25;
            this.cx_no_base_repeaters.Text = "No base repeaters permitted";
            this.cx_no_base_repeaters.UseVisualStyleBackColor = true;
            this.cx_no_base_repeaters.CheckedChanged += new System.EventHandler(this.cx_no_base_repeaters_CheckedChanged);
            // 
            // cx_use_optional_base_repeaters
            // 
            this.cx_use_optional_base_repeaters.AutoSize = true;
            this.cx_use_optional_base_repeaters.Location = new System.Drawing.Point(21, 31);
            this.cx_use_optional_base_repeaters.Name = "cx_use_optional_base_repeaters";
            this.cx_use_optional_base_repeaters.Size = new System.Drawing.Size(166, 17);
            this.cx_use_optional_base_repeaters.TabIndex = 24;
            this.cx_use_optional_base_repeaters.Text = "Use Optional Base Repeaters";
            this.cx_use_optional_base_repeaters.UseVisualStyleBackColor = true;
            this.cx_use_optional_base_repeaters.CheckedChanged += new System.EventHandler(this.cx_use_optional_base_repeaters_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(389, 101);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(73, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "Display File";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBaseRepeatersCandidates
            // 
            this.textBaseRepeatersCandidates.Location = new System.Drawing.Point(6, 71);
            this.textBaseRepeatersCandidates.Name = "textBaseRepeatersCandidates";
            this.textBaseRepeatersCandidates.Size = new System.Drawing.Size(390, 20);
            this.textBaseRepeatersCandidates.TabIndex = 13;
            // 
            // butBrowseBase
            // 
            this.butBrowseBase.Location = new System.Drawing.Point(399, 71);
            this.butBrowseBase.Name = "butBrowseBase";
            this.butBrowseBase.Size = new System.Drawing.Size(64, 23);
            this.butBrowseBase.TabIndex = 12;
            this.butBrowseBase.Text = "Browse";
            this.butBrowseBase.UseVisualStyleBackColor = true;
            this.butBrowseBase.Click += new System.EventHandler(this.butBrowse_Base_Click);
            // 
            // numBaseRepeaterChainDepth
            // 
            this.numBaseRepeaterChainDepth.Location = new System.Drawing.Point(177, 123);
            this.numBaseRepeaterChainDepth.Name = "numBaseRepeaterChainDepth";
            this.numBaseRepeaterChainDepth.Size = new System.Drawing.Size(49, 20);
            this.numBaseRepeaterChainDepth.TabIndex = 20;
            this.numBaseRepeaterChainDepth.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 99);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(122, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Base repeater (meter ID)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(132, 13);
            this.label8.TabIndex = 21;
            this.label8.Text = "Base repeater chain depth";
            // 
            // numBaseRepeaterID
            // 
            this.numBaseRepeaterID.Location = new System.Drawing.Point(177, 96);
            this.numBaseRepeaterID.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numBaseRepeaterID.Name = "numBaseRepeaterID";
            this.numBaseRepeaterID.Size = new System.Drawing.Size(49, 20);
            this.numBaseRepeaterID.TabIndex = 18;
            this.numBaseRepeaterID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBaseRepeaterID.ValueChanged += new System.EventHandler(this.numBaseRepeaterID_ValueChanged);
            // 
            // RepeaterOptionsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 496);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.groupBoxRepeaterCandidates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RepeaterOptionsDlg";
            this.Text = "Repeater Options Dialog";
            this.Load += new System.EventHandler(this.RepeaterOptionsDlg_Load);
            this.groupBoxRepeaterCandidates.ResumeLayout(false);
            this.groupBoxRepeaterCandidates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBridgeRepeaterID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRepTxCull)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBaseRepeaterChainDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaseRepeaterID)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBoxRepeaterCandidates;
        private System.Windows.Forms.Button butDisplayRepeaterFile;
        private System.Windows.Forms.TextBox textBridgeRepeatersCandidates;
        private System.Windows.Forms.Button but_browse_bridge;
        private System.Windows.Forms.NumericUpDown numBridgeRepeaterID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butHelp;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numRepTxCull;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBaseRepeatersCandidates;
        private System.Windows.Forms.Button butBrowseBase;
        private System.Windows.Forms.NumericUpDown numBaseRepeaterChainDepth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numBaseRepeaterID;
        private System.Windows.Forms.CheckBox cx_use_optional_base_repeaters;
        private System.Windows.Forms.CheckBox cx_use_optional_bridge_repeaters;
        private System.Windows.Forms.CheckBox cx_no_bridge_repeaters;
        private System.Windows.Forms.CheckBox cx_no_base_repeaters;
        private System.Windows.Forms.Button but_CreateRepeaters;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button butCheckforDuplication;
    }
}
