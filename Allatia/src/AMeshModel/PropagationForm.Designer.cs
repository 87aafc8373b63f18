namespace AMeshModel {
    partial class PropagationForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.rb_freespace = new System.Windows.Forms.RadioButton();
            this.testHataButton = new System.Windows.Forms.Button();
            this.numCrossOver = new System.Windows.Forms.NumericUpDown();
            this.ch_useFreeUpClose = new System.Windows.Forms.CheckBox();
            this.hataDetailsButton = new System.Windows.Forms.Button();
            this.rb_hata = new System.Windows.Forms.RadioButton();
            this.clutterGroupBox = new System.Windows.Forms.GroupBox();
            this.constPassThruClutterPanel = new System.Windows.Forms.Panel();
            this.numConstPassThru = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.passThruClutterPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.num_spacing = new System.Windows.Forms.NumericUpDown();
            this.rb_no_clutter = new System.Windows.Forms.RadioButton();
            this.rb_useConstPassThru = new System.Windows.Forms.RadioButton();
            this.rb_UseClutter = new System.Windows.Forms.RadioButton();
            this.rb_UsePassThru = new System.Windows.Forms.RadioButton();
            this.ok_but = new System.Windows.Forms.Button();
            this.cancel_but = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.propNameComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numSpacingKM = new System.Windows.Forms.NumericUpDown();
            this.rb_external = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cx_use_buildings = new System.Windows.Forms.CheckBox();
            this.hataPanel = new System.Windows.Forms.Panel();
            this.externalPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numCrossOver)).BeginInit();
            this.clutterGroupBox.SuspendLayout();
            this.constPassThruClutterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConstPassThru)).BeginInit();
            this.passThruClutterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_spacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacingKM)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.hataPanel.SuspendLayout();
            this.externalPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rb_freespace
            // 
            this.rb_freespace.AutoSize = true;
            this.rb_freespace.Location = new System.Drawing.Point(12, 106);
            this.rb_freespace.Name = "rb_freespace";
            this.rb_freespace.Size = new System.Drawing.Size(80, 17);
            this.rb_freespace.TabIndex = 0;
            this.rb_freespace.Text = "Free Space";
            this.rb_freespace.UseVisualStyleBackColor = true;
            this.rb_freespace.CheckedChanged += new System.EventHandler(this.rb_freeSpace_CheckedChanged);
            // 
            // testHataButton
            // 
            this.testHataButton.Location = new System.Drawing.Point(139, 3);
            this.testHataButton.Name = "testHataButton";
            this.testHataButton.Size = new System.Drawing.Size(109, 23);
            this.testHataButton.TabIndex = 13;
            this.testHataButton.Text = "Test Custom Hata";
            this.testHataButton.UseVisualStyleBackColor = true;
            this.testHataButton.Click += new System.EventHandler(this.butTest_Click);
            // 
            // numCrossOver
            // 
            this.numCrossOver.Location = new System.Drawing.Point(260, 30);
            this.numCrossOver.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numCrossOver.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCrossOver.Name = "numCrossOver";
            this.numCrossOver.Size = new System.Drawing.Size(87, 20);
            this.numCrossOver.TabIndex = 12;
            this.numCrossOver.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // ch_useFreeUpClose
            // 
            this.ch_useFreeUpClose.AutoSize = true;
            this.ch_useFreeUpClose.Location = new System.Drawing.Point(3, 31);
            this.ch_useFreeUpClose.Name = "ch_useFreeUpClose";
            this.ch_useFreeUpClose.Size = new System.Drawing.Size(246, 17);
            this.ch_useFreeUpClose.TabIndex = 11;
            this.ch_useFreeUpClose.Text = "Use Free Space below crossover distance (m):";
            this.ch_useFreeUpClose.UseVisualStyleBackColor = true;
            this.ch_useFreeUpClose.CheckedChanged += new System.EventHandler(this.ch_useFreeUpClose_CheckedChanged);
            // 
            // hataDetailsButton
            // 
            this.hataDetailsButton.Location = new System.Drawing.Point(3, 3);
            this.hataDetailsButton.Name = "hataDetailsButton";
            this.hataDetailsButton.Size = new System.Drawing.Size(130, 22);
            this.hataDetailsButton.TabIndex = 10;
            this.hataDetailsButton.Text = "Custom Hata Details";
            this.hataDetailsButton.UseVisualStyleBackColor = true;
            this.hataDetailsButton.Click += new System.EventHandler(this.hataDlg_Click);
            // 
            // rb_hata
            // 
            this.rb_hata.AutoSize = true;
            this.rb_hata.Location = new System.Drawing.Point(12, 129);
            this.rb_hata.Name = "rb_hata";
            this.rb_hata.Size = new System.Drawing.Size(86, 17);
            this.rb_hata.TabIndex = 2;
            this.rb_hata.Text = "Custom Hata";
            this.rb_hata.UseVisualStyleBackColor = true;
            this.rb_hata.CheckedChanged += new System.EventHandler(this.rb_hata_CheckedChanged);
            // 
            // clutterGroupBox
            // 
            this.clutterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.clutterGroupBox.Controls.Add(this.constPassThruClutterPanel);
            this.clutterGroupBox.Controls.Add(this.passThruClutterPanel);
            this.clutterGroupBox.Controls.Add(this.rb_no_clutter);
            this.clutterGroupBox.Controls.Add(this.rb_useConstPassThru);
            this.clutterGroupBox.Controls.Add(this.rb_UseClutter);
            this.clutterGroupBox.Controls.Add(this.rb_UsePassThru);
            this.clutterGroupBox.Location = new System.Drawing.Point(12, 213);
            this.clutterGroupBox.Name = "clutterGroupBox";
            this.clutterGroupBox.Size = new System.Drawing.Size(509, 172);
            this.clutterGroupBox.TabIndex = 7;
            this.clutterGroupBox.TabStop = false;
            this.clutterGroupBox.Text = "Clutter for Custom Hata and Free Space";
            // 
            // constPassThruClutterPanel
            // 
            this.constPassThruClutterPanel.Controls.Add(this.numConstPassThru);
            this.constPassThruClutterPanel.Controls.Add(this.label3);
            this.constPassThruClutterPanel.Location = new System.Drawing.Point(18, 114);
            this.constPassThruClutterPanel.Name = "constPassThruClutterPanel";
            this.constPassThruClutterPanel.Size = new System.Drawing.Size(305, 27);
            this.constPassThruClutterPanel.TabIndex = 19;
            // 
            // numConstPassThru
            // 
            this.numConstPassThru.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numConstPassThru.Location = new System.Drawing.Point(219, 3);
            this.numConstPassThru.Name = "numConstPassThru";
            this.numConstPassThru.Size = new System.Drawing.Size(83, 20);
            this.numConstPassThru.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(9, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(204, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Constant pass thru loss (dB/km):";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // passThruClutterPanel
            // 
            this.passThruClutterPanel.Controls.Add(this.label1);
            this.passThruClutterPanel.Controls.Add(this.num_spacing);
            this.passThruClutterPanel.Location = new System.Drawing.Point(18, 35);
            this.passThruClutterPanel.Name = "passThruClutterPanel";
            this.passThruClutterPanel.Size = new System.Drawing.Size(305, 27);
            this.passThruClutterPanel.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(210, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Landuse lookup spacing (meters):";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // num_spacing
            // 
            this.num_spacing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.num_spacing.Location = new System.Drawing.Point(219, 3);
            this.num_spacing.Name = "num_spacing";
            this.num_spacing.Size = new System.Drawing.Size(83, 20);
            this.num_spacing.TabIndex = 8;
            // 
            // rb_no_clutter
            // 
            this.rb_no_clutter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rb_no_clutter.AutoSize = true;
            this.rb_no_clutter.Location = new System.Drawing.Point(6, 147);
            this.rb_no_clutter.Name = "rb_no_clutter";
            this.rb_no_clutter.Size = new System.Drawing.Size(109, 17);
            this.rb_no_clutter.TabIndex = 17;
            this.rb_no_clutter.TabStop = true;
            this.rb_no_clutter.Text = "Do not use clutter";
            this.rb_no_clutter.UseVisualStyleBackColor = true;
            this.rb_no_clutter.CheckedChanged += new System.EventHandler(this.rb_no_clutter_CheckedChanged);
            // 
            // rb_useConstPassThru
            // 
            this.rb_useConstPassThru.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rb_useConstPassThru.AutoSize = true;
            this.rb_useConstPassThru.Location = new System.Drawing.Point(6, 91);
            this.rb_useConstPassThru.Name = "rb_useConstPassThru";
            this.rb_useConstPassThru.Size = new System.Drawing.Size(195, 17);
            this.rb_useConstPassThru.TabIndex = 14;
            this.rb_useConstPassThru.TabStop = true;
            this.rb_useConstPassThru.Text = "Use constant pass thru clutter value";
            this.rb_useConstPassThru.UseVisualStyleBackColor = true;
            this.rb_useConstPassThru.CheckedChanged += new System.EventHandler(this.rb_useConstPassThru_CheckedChanged);
            // 
            // rb_UseClutter
            // 
            this.rb_UseClutter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rb_UseClutter.AutoSize = true;
            this.rb_UseClutter.Location = new System.Drawing.Point(6, 68);
            this.rb_UseClutter.Name = "rb_UseClutter";
            this.rb_UseClutter.Size = new System.Drawing.Size(140, 17);
            this.rb_UseClutter.TabIndex = 13;
            this.rb_UseClutter.TabStop = true;
            this.rb_UseClutter.Text = "Use clutter at Tx and Rx";
            this.rb_UseClutter.UseVisualStyleBackColor = true;
            this.rb_UseClutter.CheckedChanged += new System.EventHandler(this.rb_UseClutter_CheckedChanged);
            // 
            // rb_UsePassThru
            // 
            this.rb_UsePassThru.AutoSize = true;
            this.rb_UsePassThru.Location = new System.Drawing.Point(6, 19);
            this.rb_UsePassThru.Name = "rb_UsePassThru";
            this.rb_UsePassThru.Size = new System.Drawing.Size(122, 17);
            this.rb_UsePassThru.TabIndex = 12;
            this.rb_UsePassThru.TabStop = true;
            this.rb_UsePassThru.Text = "Use pass thru clutter";
            this.rb_UsePassThru.UseVisualStyleBackColor = true;
            this.rb_UsePassThru.CheckedChanged += new System.EventHandler(this.rb_UsePassThru_CheckedChanged);
            // 
            // ok_but
            // 
            this.ok_but.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ok_but.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_but.Location = new System.Drawing.Point(425, 568);
            this.ok_but.Name = "ok_but";
            this.ok_but.Size = new System.Drawing.Size(75, 23);
            this.ok_but.TabIndex = 8;
            this.ok_but.Text = "OK";
            this.ok_but.UseVisualStyleBackColor = true;
            this.ok_but.Click += new System.EventHandler(this.ok_but_Click);
            // 
            // cancel_but
            // 
            this.cancel_but.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel_but.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_but.Location = new System.Drawing.Point(506, 568);
            this.cancel_but.Name = "cancel_but";
            this.cancel_but.Size = new System.Drawing.Size(75, 23);
            this.cancel_but.TabIndex = 9;
            this.cancel_but.Text = "Cancel";
            this.cancel_but.UseVisualStyleBackColor = true;
            this.cancel_but.Click += new System.EventHandler(this.cancel_but_Click);
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnHelp.Location = new System.Drawing.Point(587, 568);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 10;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // propNameComboBox
            // 
            this.propNameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propNameComboBox.FormattingEnabled = true;
            this.propNameComboBox.Location = new System.Drawing.Point(106, 3);
            this.propNameComboBox.Name = "propNameComboBox";
            this.propNameComboBox.Size = new System.Drawing.Size(529, 21);
            this.propNameComboBox.TabIndex = 6;
            this.propNameComboBox.SelectedIndexChanged += new System.EventHandler(this.propNameComboBox_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Lookup spacing (meters):";
            // 
            // numSpacingKM
            // 
            this.numSpacingKM.Location = new System.Drawing.Point(135, 30);
            this.numSpacingKM.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numSpacingKM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSpacingKM.Name = "numSpacingKM";
            this.numSpacingKM.Size = new System.Drawing.Size(59, 20);
            this.numSpacingKM.TabIndex = 4;
            this.numSpacingKM.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // rb_external
            // 
            this.rb_external.AutoSize = true;
            this.rb_external.Location = new System.Drawing.Point(12, 12);
            this.rb_external.Name = "rb_external";
            this.rb_external.Size = new System.Drawing.Size(223, 17);
            this.rb_external.TabIndex = 3;
            this.rb_external.TabStop = true;
            this.rb_external.Text = "Use propagation model from main program";
            this.rb_external.UseVisualStyleBackColor = true;
            this.rb_external.CheckedChanged += new System.EventHandler(this.rb_useExternal_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Propagation group:";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.cx_use_buildings);
            this.groupBox5.Location = new System.Drawing.Point(12, 416);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(650, 44);
            this.groupBox5.TabIndex = 12;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Building database options";
            // 
            // cx_use_buildings
            // 
            this.cx_use_buildings.AutoSize = true;
            this.cx_use_buildings.Location = new System.Drawing.Point(6, 19);
            this.cx_use_buildings.Name = "cx_use_buildings";
            this.cx_use_buildings.Size = new System.Drawing.Size(254, 17);
            this.cx_use_buildings.TabIndex = 0;
            this.cx_use_buildings.Text = "Use building heights for terrain elevation lookups";
            this.cx_use_buildings.UseVisualStyleBackColor = true;
            // 
            // hataPanel
            // 
            this.hataPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hataPanel.Controls.Add(this.hataDetailsButton);
            this.hataPanel.Controls.Add(this.numCrossOver);
            this.hataPanel.Controls.Add(this.ch_useFreeUpClose);
            this.hataPanel.Controls.Add(this.testHataButton);
            this.hataPanel.Location = new System.Drawing.Point(15, 152);
            this.hataPanel.Name = "hataPanel";
            this.hataPanel.Size = new System.Drawing.Size(497, 55);
            this.hataPanel.TabIndex = 14;
            // 
            // externalPanel
            // 
            this.externalPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.externalPanel.Controls.Add(this.propNameComboBox);
            this.externalPanel.Controls.Add(this.label4);
            this.externalPanel.Controls.Add(this.label5);
            this.externalPanel.Controls.Add(this.numSpacingKM);
            this.externalPanel.Location = new System.Drawing.Point(24, 35);
            this.externalPanel.Name = "externalPanel";
            this.externalPanel.Size = new System.Drawing.Size(638, 54);
            this.externalPanel.TabIndex = 13;
            // 
            // PropagationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 604);
            this.Controls.Add(this.hataPanel);
            this.Controls.Add(this.externalPanel);
            this.Controls.Add(this.rb_freespace);
            this.Controls.Add(this.clutterGroupBox);
            this.Controls.Add(this.rb_external);
            this.Controls.Add(this.rb_hata);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.cancel_but);
            this.Controls.Add(this.ok_but);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(999, 999);
            this.MinimumSize = new System.Drawing.Size(403, 503);
            this.Name = "PropagationForm";
            this.ShowIcon = false;
            this.Text = "Propagation Model Details";
            this.Load += new System.EventHandler(this.Propagation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCrossOver)).EndInit();
            this.clutterGroupBox.ResumeLayout(false);
            this.clutterGroupBox.PerformLayout();
            this.constPassThruClutterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numConstPassThru)).EndInit();
            this.passThruClutterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.num_spacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacingKM)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.hataPanel.ResumeLayout(false);
            this.hataPanel.PerformLayout();
            this.externalPanel.ResumeLayout(false);
            this.externalPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rb_freespace;
        private System.Windows.Forms.GroupBox clutterGroupBox;
        private System.Windows.Forms.Button ok_but;
        private System.Windows.Forms.Button cancel_but;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown num_spacing;
        private System.Windows.Forms.RadioButton rb_hata;
        private System.Windows.Forms.Button hataDetailsButton;
        private System.Windows.Forms.NumericUpDown numConstPassThru;
        private System.Windows.Forms.RadioButton rb_useConstPassThru;
        private System.Windows.Forms.RadioButton rb_UseClutter;
        private System.Windows.Forms.RadioButton rb_UsePassThru;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rb_no_clutter;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.NumericUpDown numCrossOver;
        private System.Windows.Forms.CheckBox ch_useFreeUpClose;
        private System.Windows.Forms.Button testHataButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rb_external;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numSpacingKM;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox cx_use_buildings;
        private System.Windows.Forms.ComboBox propNameComboBox;
        private System.Windows.Forms.Panel hataPanel;
        private System.Windows.Forms.Panel externalPanel;
        private System.Windows.Forms.Panel constPassThruClutterPanel;
        private System.Windows.Forms.Panel passThruClutterPanel;
    }
}
