namespace AMeshModel
{
    partial class RepeaterSelection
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
            this.butOK = new System.Windows.Forms.Button();
            this.butCan = new System.Windows.Forms.Button();
            this.butSelectN = new System.Windows.Forms.Button();
            this.butUnSelectAll = new System.Windows.Forms.Button();
            this.numMaxChain = new System.Windows.Forms.NumericUpDown();
            this.butTransferRepeaters = new System.Windows.Forms.Button();
            this.butTrimRepFile = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label_inUSE = new System.Windows.Forms.Label();
            this.butRestore = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numDown = new System.Windows.Forms.NumericUpDown();
            this.butSelDown = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.butSaveToFile = new System.Windows.Forms.Button();
            this.butSelAll = new System.Windows.Forms.Button();
            this.clb_Repeaters = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labelVeto = new System.Windows.Forms.Label();
            this.clb_Veto = new System.Windows.Forms.ListBox();
            this.butUnselectAllVeto = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.butOKRUN = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.butMoveFromVeto = new System.Windows.Forms.Button();
            this.butMoveToVeto = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxChain)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDown)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOK
            // 
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(562, 10);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(100, 23);
            this.butOK.TabIndex = 1;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCan
            // 
            this.butCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCan.Location = new System.Drawing.Point(675, 10);
            this.butCan.Name = "butCan";
            this.butCan.Size = new System.Drawing.Size(100, 23);
            this.butCan.TabIndex = 2;
            this.butCan.Text = "Cancel";
            this.butCan.UseVisualStyleBackColor = true;
            this.butCan.Click += new System.EventHandler(this.butCan_Click);
            // 
            // butSelectN
            // 
            this.butSelectN.Location = new System.Drawing.Point(6, 17);
            this.butSelectN.Name = "butSelectN";
            this.butSelectN.Size = new System.Drawing.Size(291, 23);
            this.butSelectN.TabIndex = 3;
            this.butSelectN.Text = "Select repeaters from chains (equal or less) than";
            this.butSelectN.UseVisualStyleBackColor = true;
            this.butSelectN.Click += new System.EventHandler(this.butSelectN_Click);
            // 
            // butUnSelectAll
            // 
            this.butUnSelectAll.Location = new System.Drawing.Point(9, 34);
            this.butUnSelectAll.Name = "butUnSelectAll";
            this.butUnSelectAll.Size = new System.Drawing.Size(83, 23);
            this.butUnSelectAll.TabIndex = 4;
            this.butUnSelectAll.Text = "Unselect All";
            this.butUnSelectAll.UseVisualStyleBackColor = true;
            this.butUnSelectAll.Click += new System.EventHandler(this.butUnSelectAll_Click);
            // 
            // numMaxChain
            // 
            this.numMaxChain.Location = new System.Drawing.Point(312, 20);
            this.numMaxChain.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMaxChain.Name = "numMaxChain";
            this.numMaxChain.Size = new System.Drawing.Size(83, 20);
            this.numMaxChain.TabIndex = 5;
            this.numMaxChain.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // butTransferRepeaters
            // 
            this.butTransferRepeaters.Location = new System.Drawing.Point(6, 47);
            this.butTransferRepeaters.Name = "butTransferRepeaters";
            this.butTransferRepeaters.Size = new System.Drawing.Size(206, 23);
            this.butTransferRepeaters.TabIndex = 6;
            this.butTransferRepeaters.Text = "Copy selected repeaters to meters file";
            this.butTransferRepeaters.UseVisualStyleBackColor = true;
            this.butTransferRepeaters.Click += new System.EventHandler(this.butTransferRepeaters_Click);
            // 
            // butTrimRepFile
            // 
            this.butTrimRepFile.Location = new System.Drawing.Point(6, 18);
            this.butTrimRepFile.Name = "butTrimRepFile";
            this.butTrimRepFile.Size = new System.Drawing.Size(206, 23);
            this.butTrimRepFile.TabIndex = 7;
            this.butTrimRepFile.Text = "Trim repeaters file";
            this.butTrimRepFile.UseVisualStyleBackColor = true;
            this.butTrimRepFile.Click += new System.EventHandler(this.butTrimRepFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numMaxChain);
            this.groupBox1.Controls.Add(this.butSelectN);
            this.groupBox1.Location = new System.Drawing.Point(9, 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(403, 48);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(282, 15);
            this.label1.TabIndex = 9;
            this.label1.Text = "Select repeaters to be removed from consideration";
            // 
            // label_inUSE
            // 
            this.label_inUSE.AutoSize = true;
            this.label_inUSE.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_inUSE.Location = new System.Drawing.Point(6, 167);
            this.label_inUSE.Name = "label_inUSE";
            this.label_inUSE.Size = new System.Drawing.Size(95, 15);
            this.label_inUSE.TabIndex = 10;
            this.label_inUSE.Text = "repeaters in use";
            // 
            // butRestore
            // 
            this.butRestore.Location = new System.Drawing.Point(3, 36);
            this.butRestore.Name = "butRestore";
            this.butRestore.Size = new System.Drawing.Size(76, 23);
            this.butRestore.TabIndex = 14;
            this.butRestore.Text = "Select all";
            this.butRestore.UseVisualStyleBackColor = true;
            this.butRestore.Click += new System.EventHandler(this.butRestore_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numDown);
            this.groupBox2.Controls.Add(this.butSelDown);
            this.groupBox2.Location = new System.Drawing.Point(9, 117);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(403, 42);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            // 
            // numDown
            // 
            this.numDown.Location = new System.Drawing.Point(312, 17);
            this.numDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numDown.Name = "numDown";
            this.numDown.Size = new System.Drawing.Size(83, 20);
            this.numDown.TabIndex = 5;
            this.numDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // butSelDown
            // 
            this.butSelDown.Location = new System.Drawing.Point(6, 14);
            this.butSelDown.Name = "butSelDown";
            this.butSelDown.Size = new System.Drawing.Size(285, 23);
            this.butSelDown.TabIndex = 3;
            this.butSelDown.Text = "Select repeaters with (equal or less) downstream than";
            this.butSelDown.UseVisualStyleBackColor = true;
            this.butSelDown.Click += new System.EventHandler(this.butSelDown_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.Controls.Add(this.butSaveToFile);
            this.groupBox3.Controls.Add(this.butSelAll);
            this.groupBox3.Controls.Add(this.clb_Repeaters);
            this.groupBox3.Controls.Add(this.label_inUSE);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.butUnSelectAll);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Location = new System.Drawing.Point(7, 39);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(423, 824);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Candiate Repeaters";
            // 
            // butSaveToFile
            // 
            this.butSaveToFile.Location = new System.Drawing.Point(196, 34);
            this.butSaveToFile.Name = "butSaveToFile";
            this.butSaveToFile.Size = new System.Drawing.Size(216, 23);
            this.butSaveToFile.TabIndex = 17;
            this.butSaveToFile.Text = "Save selected repeaters to File";
            this.butSaveToFile.UseVisualStyleBackColor = true;
            this.butSaveToFile.Click += new System.EventHandler(this.butSaveToFile_Click);
            // 
            // butSelAll
            // 
            this.butSelAll.Location = new System.Drawing.Point(107, 34);
            this.butSelAll.Name = "butSelAll";
            this.butSelAll.Size = new System.Drawing.Size(83, 23);
            this.butSelAll.TabIndex = 16;
            this.butSelAll.Text = "Select All";
            this.butSelAll.UseVisualStyleBackColor = true;
            this.butSelAll.Click += new System.EventHandler(this.butSelAll_Click);
            // 
            // clb_Repeaters
            // 
            this.clb_Repeaters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clb_Repeaters.FormattingEnabled = true;
            this.clb_Repeaters.HorizontalScrollbar = true;
            this.clb_Repeaters.Location = new System.Drawing.Point(3, 200);
            this.clb_Repeaters.Name = "clb_Repeaters";
            this.clb_Repeaters.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.clb_Repeaters.Size = new System.Drawing.Size(417, 615);
            this.clb_Repeaters.TabIndex = 11;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.labelVeto);
            this.groupBox4.Controls.Add(this.clb_Veto);
            this.groupBox4.Controls.Add(this.butUnselectAllVeto);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.butRestore);
            this.groupBox4.Location = new System.Drawing.Point(477, 156);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(298, 707);
            this.groupBox4.TabIndex = 17;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Rejected Repeaters";
            // 
            // labelVeto
            // 
            this.labelVeto.AutoSize = true;
            this.labelVeto.Location = new System.Drawing.Point(3, 66);
            this.labelVeto.Name = "labelVeto";
            this.labelVeto.Size = new System.Drawing.Size(0, 13);
            this.labelVeto.TabIndex = 18;
            // 
            // clb_Veto
            // 
            this.clb_Veto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clb_Veto.FormattingEnabled = true;
            this.clb_Veto.HorizontalScrollbar = true;
            this.clb_Veto.Location = new System.Drawing.Point(0, 85);
            this.clb_Veto.Name = "clb_Veto";
            this.clb_Veto.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.clb_Veto.Size = new System.Drawing.Size(298, 615);
            this.clb_Veto.TabIndex = 17;
            this.clb_Veto.SelectedIndexChanged += new System.EventHandler(this.clb_Veto_SelectedIndexChanged);
            // 
            // butUnselectAllVeto
            // 
            this.butUnselectAllVeto.Location = new System.Drawing.Point(85, 36);
            this.butUnselectAllVeto.Name = "butUnselectAllVeto";
            this.butUnselectAllVeto.Size = new System.Drawing.Size(90, 23);
            this.butUnselectAllVeto.TabIndex = 16;
            this.butUnselectAllVeto.Text = "Unselect All";
            this.butUnselectAllVeto.UseVisualStyleBackColor = true;
            this.butUnselectAllVeto.Click += new System.EventHandler(this.butUnselectAllVeto_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(229, 15);
            this.label2.TabIndex = 15;
            this.label2.Text = "Select repeaters to restore as candidates";
            // 
            // butOKRUN
            // 
            this.butOKRUN.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOKRUN.Location = new System.Drawing.Point(562, 39);
            this.butOKRUN.Name = "butOKRUN";
            this.butOKRUN.Size = new System.Drawing.Size(100, 24);
            this.butOKRUN.TabIndex = 18;
            this.butOKRUN.Text = "OK and run study";
            this.butOKRUN.UseVisualStyleBackColor = true;
            this.butOKRUN.Click += new System.EventHandler(this.butOKRUN_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.butTrimRepFile);
            this.groupBox5.Controls.Add(this.butTransferRepeaters);
            this.groupBox5.Location = new System.Drawing.Point(508, 73);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(241, 77);
            this.groupBox5.TabIndex = 19;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Finialize Repeater Selection";
            // 
            // butMoveFromVeto
            // 
            this.butMoveFromVeto.Location = new System.Drawing.Point(436, 286);
            this.butMoveFromVeto.Name = "butMoveFromVeto";
            this.butMoveFromVeto.Size = new System.Drawing.Size(35, 23);
            this.butMoveFromVeto.TabIndex = 20;
            this.butMoveFromVeto.Text = "<";
            this.butMoveFromVeto.UseVisualStyleBackColor = true;
            this.butMoveFromVeto.Click += new System.EventHandler(this.butMoveFromVeto_Click);
            // 
            // butMoveToVeto
            // 
            this.butMoveToVeto.Location = new System.Drawing.Point(436, 328);
            this.butMoveToVeto.Name = "butMoveToVeto";
            this.butMoveToVeto.Size = new System.Drawing.Size(35, 23);
            this.butMoveToVeto.TabIndex = 21;
            this.butMoveToVeto.Text = ">";
            this.butMoveToVeto.UseVisualStyleBackColor = true;
            this.butMoveToVeto.Click += new System.EventHandler(this.butMoveToVeto_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(468, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 22;
            this.button1.Text = "help";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // RepeaterSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(787, 860);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.butMoveToVeto);
            this.Controls.Add(this.butMoveFromVeto);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.butOKRUN);
            this.Controls.Add(this.butCan);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Name = "RepeaterSelection";
            this.Text = "Repeater Selection Dialog";
            this.Load += new System.EventHandler(this.RepeaterSelection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numMaxChain)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numDown)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCan;
        private System.Windows.Forms.Button butSelectN;
        private System.Windows.Forms.Button butUnSelectAll;
        private System.Windows.Forms.NumericUpDown numMaxChain;
        private System.Windows.Forms.Button butTransferRepeaters;
        private System.Windows.Forms.Button butTrimRepFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_inUSE;
        private System.Windows.Forms.Button butRestore;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown numDown;
        private System.Windows.Forms.Button butSelDown;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button butOKRUN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button butUnselectAllVeto;
        private System.Windows.Forms.Button butMoveFromVeto;
        private System.Windows.Forms.Button butMoveToVeto;
        private System.Windows.Forms.ListBox clb_Repeaters;
        private System.Windows.Forms.ListBox clb_Veto;
        private System.Windows.Forms.Label labelVeto;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butSelAll;
        private System.Windows.Forms.Button butSaveToFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
