namespace AMeshModel
{
    partial class RepeaterFileSetup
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
            this.groupBoxShowCLR = new System.Windows.Forms.GroupBox();
            this.cx_useBaseLogic = new System.Windows.Forms.CheckBox();
            this.butTestBase = new System.Windows.Forms.Button();
            this.butCreateBasesFromTowers = new System.Windows.Forms.Button();
            this.butCreateBaseCan = new System.Windows.Forms.Button();
            this.label_RepeaterCapacity = new System.Windows.Forms.Label();
            this.num_BaseRepCapacity = new System.Windows.Forms.NumericUpDown();
            this.butBrowseBaseFile = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tbBaseFile = new System.Windows.Forms.TextBox();
            this.label_ChainDepth = new System.Windows.Forms.Label();
            this.num_BaseChainDepth = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numBaseMeterType = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCreateBridgesFromTowers = new System.Windows.Forms.Button();
            this.butTestBridge = new System.Windows.Forms.Button();
            this.butCreateBridgeCan = new System.Windows.Forms.Button();
            this.butBrowseBridgeFile = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tbBridgeFile = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.numBridgeMeterType = new System.Windows.Forms.NumericUpDown();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            groupBoxShowCLR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_BaseRepCapacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_BaseChainDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaseMeterType)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBridgeMeterType)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxShowCLR
            // 
            groupBoxShowCLR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBoxShowCLR.Controls.Add(this.cx_useBaseLogic);
            groupBoxShowCLR.Controls.Add(this.butTestBase);
            groupBoxShowCLR.Controls.Add(this.butCreateBasesFromTowers);
            groupBoxShowCLR.Controls.Add(this.butCreateBaseCan);
            groupBoxShowCLR.Controls.Add(this.label_RepeaterCapacity);
            groupBoxShowCLR.Controls.Add(this.num_BaseRepCapacity);
            groupBoxShowCLR.Controls.Add(this.butBrowseBaseFile);
            groupBoxShowCLR.Controls.Add(this.label5);
            groupBoxShowCLR.Controls.Add(this.tbBaseFile);
            groupBoxShowCLR.Controls.Add(this.label_ChainDepth);
            groupBoxShowCLR.Controls.Add(this.num_BaseChainDepth);
            groupBoxShowCLR.Controls.Add(this.label3);
            groupBoxShowCLR.Controls.Add(this.numBaseMeterType);
            groupBoxShowCLR.Location = new System.Drawing.Point(12, 205);
            groupBoxShowCLR.Name = "groupBoxShowCLR";
            groupBoxShowCLR.Size = new System.Drawing.Size(513, 263);
            groupBoxShowCLR.TabIndex = 4;
            groupBoxShowCLR.TabStop = false;
            groupBoxShowCLR.Text = "Base Repeaters";
            // 
            // cx_useBaseLogic
            // 
            this.cx_useBaseLogic.AutoSize = true;
            this.cx_useBaseLogic.Location = new System.Drawing.Point(12, 51);
            this.cx_useBaseLogic.Name = "cx_useBaseLogic";
            this.cx_useBaseLogic.Size = new System.Drawing.Size(191, 17);
            this.cx_useBaseLogic.TabIndex = 37;
            this.cx_useBaseLogic.Text = "Respect base repeater constraints:";
            this.cx_useBaseLogic.UseVisualStyleBackColor = true;
            this.cx_useBaseLogic.CheckedChanged += new System.EventHandler(this.cx_useBaseLogic_CheckedChanged);
            // 
            // butTestBase
            // 
            this.butTestBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butTestBase.Location = new System.Drawing.Point(9, 213);
            this.butTestBase.Name = "butTestBase";
            this.butTestBase.Size = new System.Drawing.Size(498, 44);
            this.butTestBase.TabIndex = 16;
            this.butTestBase.Text = "Test base file";
            this.butTestBase.UseVisualStyleBackColor = true;
            this.butTestBase.Click += new System.EventHandler(this.butTestBase_Click);
            // 
            // butCreateBasesFromTowers
            // 
            this.butCreateBasesFromTowers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCreateBasesFromTowers.Location = new System.Drawing.Point(294, 186);
            this.butCreateBasesFromTowers.Name = "butCreateBasesFromTowers";
            this.butCreateBasesFromTowers.Size = new System.Drawing.Size(213, 23);
            this.butCreateBasesFromTowers.TabIndex = 15;
            this.butCreateBasesFromTowers.Text = "Create base repeaters file from Towers";
            this.butCreateBasesFromTowers.UseVisualStyleBackColor = true;
            this.butCreateBasesFromTowers.Click += new System.EventHandler(this.butCreateBasesFromTowers_Click);
            // 
            // butCreateBaseCan
            // 
            this.butCreateBaseCan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCreateBaseCan.Location = new System.Drawing.Point(343, 131);
            this.butCreateBaseCan.Name = "butCreateBaseCan";
            this.butCreateBaseCan.Size = new System.Drawing.Size(164, 23);
            this.butCreateBaseCan.TabIndex = 14;
            this.butCreateBaseCan.Text = "Create base repeaters file";
            this.butCreateBaseCan.UseVisualStyleBackColor = true;
            this.butCreateBaseCan.Click += new System.EventHandler(this.butCreateBaseCan_Click);
            // 
            // label_RepeaterCapacity
            // 
            this.label_RepeaterCapacity.Location = new System.Drawing.Point(36, 76);
            this.label_RepeaterCapacity.Name = "label_RepeaterCapacity";
            this.label_RepeaterCapacity.Size = new System.Drawing.Size(138, 13);
            this.label_RepeaterCapacity.TabIndex = 11;
            this.label_RepeaterCapacity.Text = "Base repeater capacity:";
            this.label_RepeaterCapacity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // num_BaseRepCapacity
            // 
            this.num_BaseRepCapacity.Location = new System.Drawing.Point(180, 74);
            this.num_BaseRepCapacity.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.num_BaseRepCapacity.Name = "num_BaseRepCapacity";
            this.num_BaseRepCapacity.Size = new System.Drawing.Size(75, 20);
            this.num_BaseRepCapacity.TabIndex = 10;
            // 
            // butBrowseBaseFile
            // 
            this.butBrowseBaseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butBrowseBaseFile.Location = new System.Drawing.Point(154, 131);
            this.butBrowseBaseFile.Name = "butBrowseBaseFile";
            this.butBrowseBaseFile.Size = new System.Drawing.Size(180, 23);
            this.butBrowseBaseFile.TabIndex = 9;
            this.butBrowseBaseFile.Text = "Browse for base repeater file";
            this.butBrowseBaseFile.UseVisualStyleBackColor = true;
            this.butBrowseBaseFile.Click += new System.EventHandler(this.butBrowseBaseFile_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(114, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "File for base repeaters:";
            // 
            // tbBaseFile
            // 
            this.tbBaseFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBaseFile.Location = new System.Drawing.Point(9, 160);
            this.tbBaseFile.Name = "tbBaseFile";
            this.tbBaseFile.Size = new System.Drawing.Size(498, 20);
            this.tbBaseFile.TabIndex = 7;
            // 
            // label_ChainDepth
            // 
            this.label_ChainDepth.Location = new System.Drawing.Point(6, 102);
            this.label_ChainDepth.Name = "label_ChainDepth";
            this.label_ChainDepth.Size = new System.Drawing.Size(168, 13);
            this.label_ChainDepth.TabIndex = 6;
            this.label_ChainDepth.Text = "Chain depth for base repeaters:";
            this.label_ChainDepth.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // num_BaseChainDepth
            // 
            this.num_BaseChainDepth.Location = new System.Drawing.Point(180, 100);
            this.num_BaseChainDepth.Name = "num_BaseChainDepth";
            this.num_BaseChainDepth.Size = new System.Drawing.Size(75, 20);
            this.num_BaseChainDepth.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(171, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Meter type for base repeaters:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numBaseMeterType
            // 
            this.numBaseMeterType.Location = new System.Drawing.Point(180, 19);
            this.numBaseMeterType.Name = "numBaseMeterType";
            this.numBaseMeterType.Size = new System.Drawing.Size(75, 20);
            this.numBaseMeterType.TabIndex = 2;
            this.numBaseMeterType.ValueChanged += new System.EventHandler(this.numBaseMeterType_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btnCreateBridgesFromTowers);
            this.groupBox2.Controls.Add(this.butTestBridge);
            this.groupBox2.Controls.Add(this.butCreateBridgeCan);
            this.groupBox2.Controls.Add(this.butBrowseBridgeFile);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.tbBridgeFile);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.numBridgeMeterType);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(513, 187);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Bridge Repeaters";
            // 
            // btnCreateBridgesFromTowers
            // 
            this.btnCreateBridgesFromTowers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateBridgesFromTowers.Location = new System.Drawing.Point(294, 155);
            this.btnCreateBridgesFromTowers.Name = "btnCreateBridgesFromTowers";
            this.btnCreateBridgesFromTowers.Size = new System.Drawing.Size(210, 23);
            this.btnCreateBridgesFromTowers.TabIndex = 12;
            this.btnCreateBridgesFromTowers.Text = "Create bridge repeaters file from Towers";
            this.btnCreateBridgesFromTowers.UseVisualStyleBackColor = true;
            this.btnCreateBridgesFromTowers.Click += new System.EventHandler(this.btnCreateBridgesFromTowers_Click);
            // 
            // butTestBridge
            // 
            this.butTestBridge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butTestBridge.Location = new System.Drawing.Point(8, 105);
            this.butTestBridge.Name = "butTestBridge";
            this.butTestBridge.Size = new System.Drawing.Size(496, 44);
            this.butTestBridge.TabIndex = 11;
            this.butTestBridge.Text = "Test bridge file";
            this.butTestBridge.UseVisualStyleBackColor = true;
            this.butTestBridge.Click += new System.EventHandler(this.butTestBridge_Click);
            // 
            // butCreateBridgeCan
            // 
            this.butCreateBridgeCan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCreateBridgeCan.Location = new System.Drawing.Point(340, 50);
            this.butCreateBridgeCan.Name = "butCreateBridgeCan";
            this.butCreateBridgeCan.Size = new System.Drawing.Size(164, 23);
            this.butCreateBridgeCan.TabIndex = 10;
            this.butCreateBridgeCan.Text = "Create bridge repeaters file";
            this.butCreateBridgeCan.UseVisualStyleBackColor = true;
            this.butCreateBridgeCan.Click += new System.EventHandler(this.butCreateBridgeCan_Click);
            // 
            // butBrowseBridgeFile
            // 
            this.butBrowseBridgeFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butBrowseBridgeFile.Location = new System.Drawing.Point(154, 50);
            this.butBrowseBridgeFile.Name = "butBrowseBridgeFile";
            this.butBrowseBridgeFile.Size = new System.Drawing.Size(180, 23);
            this.butBrowseBridgeFile.TabIndex = 9;
            this.butBrowseBridgeFile.Text = "Browse for bridge repeater file";
            this.butBrowseBridgeFile.UseVisualStyleBackColor = true;
            this.butBrowseBridgeFile.Click += new System.EventHandler(this.butBrowseBridgeFile_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 55);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "File for bridge repeaters:";
            // 
            // tbBridgeFile
            // 
            this.tbBridgeFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBridgeFile.Location = new System.Drawing.Point(8, 79);
            this.tbBridgeFile.Name = "tbBridgeFile";
            this.tbBridgeFile.Size = new System.Drawing.Size(496, 20);
            this.tbBridgeFile.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(168, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "Meter type for bridge repeaters:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numBridgeMeterType
            // 
            this.numBridgeMeterType.Location = new System.Drawing.Point(180, 19);
            this.numBridgeMeterType.Name = "numBridgeMeterType";
            this.numBridgeMeterType.Size = new System.Drawing.Size(75, 20);
            this.numBridgeMeterType.TabIndex = 2;
            this.numBridgeMeterType.ValueChanged += new System.EventHandler(this.numBridgeMeterType_ValueChanged);
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(369, 477);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 7;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(450, 477);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 8;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // RepeaterFileSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(537, 512);
            this.Controls.Add(groupBoxShowCLR);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RepeaterFileSetup";
            this.Text = "Repeater Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RepeaterFileSetup_FormClosing);
            this.Load += new System.EventHandler(this.RepeaterFileSetup_Load);
            groupBoxShowCLR.ResumeLayout(false);
            groupBoxShowCLR.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_BaseRepCapacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_BaseChainDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaseMeterType)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBridgeMeterType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxShowCLR;
        private System.Windows.Forms.Label label_RepeaterCapacity;
        private System.Windows.Forms.NumericUpDown num_BaseRepCapacity;
        private System.Windows.Forms.Button butBrowseBaseFile;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbBaseFile;
        private System.Windows.Forms.Label label_ChainDepth;
        private System.Windows.Forms.NumericUpDown num_BaseChainDepth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numBaseMeterType;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button butBrowseBridgeFile;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbBridgeFile;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numBridgeMeterType;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button butCreateBridgeCan;
        private System.Windows.Forms.Button butTestBridge;
        private System.Windows.Forms.Button butCreateBaseCan;
        private System.Windows.Forms.Button btnCreateBridgesFromTowers;
        private System.Windows.Forms.Button butTestBase;
        private System.Windows.Forms.Button butCreateBasesFromTowers;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.CheckBox cx_useBaseLogic;
    }
}
