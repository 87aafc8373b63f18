namespace BraleVio.Studies
{
    public partial class UplinkInterferenceDlg
    {
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) )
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
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_lblTxGroup = new System.Windows.Forms.Label();
            this.m_cbTxGroups = new System.Windows.Forms.ComboBox();
            this.m_gbUplinkIXChoice = new System.Windows.Forms.GroupBox();
            this.m_rbStoch90 = new System.Windows.Forms.RadioButton();
            this.m_rbStoch50 = new System.Windows.Forms.RadioButton();
            this.m_rbNoiseRiseIXLevel = new System.Windows.Forms.RadioButton();
            this.m_rbAbsoluteLevel = new System.Windows.Forms.RadioButton();
            this.m_numNoiseRise = new System.Windows.Forms.NumericUpDown();
            this.m_numAbsolute = new System.Windows.Forms.NumericUpDown();
            this.m_lblNoiseRise = new System.Windows.Forms.Label();
            this.m_lblNoiseRiseUnits = new System.Windows.Forms.Label();
            this.m_lblAbsoluteUnits = new System.Windows.Forms.Label();
            this.m_gbIX = new System.Windows.Forms.GroupBox();
            this.m_gbNoise = new System.Windows.Forms.GroupBox();
            this.m_rbLowKelvinModel = new System.Windows.Forms.RadioButton();
            this.m_rbGeneralModel = new System.Windows.Forms.RadioButton();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_gbUplinkIXChoice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numNoiseRise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numAbsolute)).BeginInit();
            this.m_gbNoise.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point(268, 272);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 0;
            this.m_btnOK.Text = "&OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(349, 272);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 1;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_lblTxGroup
            // 
            this.m_lblTxGroup.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_lblTxGroup.AutoSize = true;
            this.m_lblTxGroup.Location = new System.Drawing.Point(20, 107);
            this.m_lblTxGroup.Name = "m_lblTxGroup";
            this.m_lblTxGroup.Size = new System.Drawing.Size(94, 13);
            this.m_lblTxGroup.TabIndex = 2;
            this.m_lblTxGroup.Text = "Transmitter Group:";
            // 
            // m_cbTxGroups
            // 
            this.m_cbTxGroups.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_cbTxGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbTxGroups.FormattingEnabled = true;
            this.m_cbTxGroups.Location = new System.Drawing.Point(120, 104);
            this.m_cbTxGroups.Name = "m_cbTxGroups";
            this.m_cbTxGroups.Size = new System.Drawing.Size(288, 21);
            this.m_cbTxGroups.TabIndex = 3;
            // 
            // m_gbUplinkIXChoice
            // 
            this.m_gbUplinkIXChoice.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_gbUplinkIXChoice.Controls.Add(this.label1);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_numNoiseRise);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_numAbsolute);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_lblNoiseRise);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_lblNoiseRiseUnits);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_lblAbsoluteUnits);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_rbStoch90);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_rbStoch50);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_rbNoiseRiseIXLevel);
            this.m_gbUplinkIXChoice.Controls.Add(this.m_rbAbsoluteLevel);
            this.m_gbUplinkIXChoice.Location = new System.Drawing.Point(23, 131);
            this.m_gbUplinkIXChoice.Name = "m_gbUplinkIXChoice";
            this.m_gbUplinkIXChoice.Size = new System.Drawing.Size(467, 128);
            this.m_gbUplinkIXChoice.TabIndex = 5;
            this.m_gbUplinkIXChoice.TabStop = false;
            this.m_gbUplinkIXChoice.Text = "Uplink interference method:";
            // 
            // m_rbStoch90
            // 
            this.m_rbStoch90.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_rbStoch90.AutoSize = true;
            this.m_rbStoch90.Location = new System.Drawing.Point(6, 101);
            this.m_rbStoch90.Name = "m_rbStoch90";
            this.m_rbStoch90.Size = new System.Drawing.Size(406, 17);
            this.m_rbStoch90.TabIndex = 3;
            this.m_rbStoch90.TabStop = true;
            this.m_rbStoch90.Text = "Use Stochastics study 90% confidence prediction (LTE and WiMAX sectors only)";
            this.m_rbStoch90.UseVisualStyleBackColor = true;
            // 
            // m_rbStoch50
            // 
            this.m_rbStoch50.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_rbStoch50.AutoSize = true;
            this.m_rbStoch50.Location = new System.Drawing.Point(6, 78);
            this.m_rbStoch50.Name = "m_rbStoch50";
            this.m_rbStoch50.Size = new System.Drawing.Size(433, 17);
            this.m_rbStoch50.TabIndex = 2;
            this.m_rbStoch50.TabStop = true;
            this.m_rbStoch50.Text = "Use Stochastics study 50% confidence (mean value) prediction (LTE and WiMAX only)";
            this.m_rbStoch50.UseVisualStyleBackColor = true;
            // 
            // m_rbNoiseRiseIXLevel
            // 
            this.m_rbNoiseRiseIXLevel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_rbNoiseRiseIXLevel.AutoSize = true;
            this.m_rbNoiseRiseIXLevel.Location = new System.Drawing.Point(6, 55);
            this.m_rbNoiseRiseIXLevel.Name = "m_rbNoiseRiseIXLevel";
            this.m_rbNoiseRiseIXLevel.Size = new System.Drawing.Size(14, 13);
            this.m_rbNoiseRiseIXLevel.TabIndex = 1;
            this.m_rbNoiseRiseIXLevel.TabStop = true;
            this.m_rbNoiseRiseIXLevel.UseVisualStyleBackColor = true;
            // 
            // m_rbAbsoluteLevel
            // 
            this.m_rbAbsoluteLevel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_rbAbsoluteLevel.AutoSize = true;
            this.m_rbAbsoluteLevel.Location = new System.Drawing.Point(6, 32);
            this.m_rbAbsoluteLevel.Name = "m_rbAbsoluteLevel";
            this.m_rbAbsoluteLevel.Size = new System.Drawing.Size(14, 13);
            this.m_rbAbsoluteLevel.TabIndex = 0;
            this.m_rbAbsoluteLevel.TabStop = true;
            this.m_rbAbsoluteLevel.UseVisualStyleBackColor = true;
            // 
            // m_numNoiseRise
            // 
            this.m_numNoiseRise.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_numNoiseRise.DecimalPlaces = 1;
            this.m_numNoiseRise.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numNoiseRise.Location = new System.Drawing.Point(26, 52);
            this.m_numNoiseRise.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.m_numNoiseRise.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            this.m_numNoiseRise.Name = "m_numNoiseRise";
            this.m_numNoiseRise.Size = new System.Drawing.Size(86, 20);
            this.m_numNoiseRise.TabIndex = 8;
            this.m_numNoiseRise.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // m_numAbsolute
            // 
            this.m_numAbsolute.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_numAbsolute.DecimalPlaces = 1;
            this.m_numAbsolute.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numAbsolute.Location = new System.Drawing.Point(26, 26);
            this.m_numAbsolute.Maximum = new decimal(new int[] {
            3200,
            0,
            0,
            65536});
            this.m_numAbsolute.Minimum = new decimal(new int[] {
            3200,
            0,
            0,
            -2147418112});
            this.m_numAbsolute.Name = "m_numAbsolute";
            this.m_numAbsolute.Size = new System.Drawing.Size(86, 20);
            this.m_numAbsolute.TabIndex = 7;
            this.m_numAbsolute.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // m_lblNoiseRise
            // 
            this.m_lblNoiseRise.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_lblNoiseRise.AutoSize = true;
            this.m_lblNoiseRise.Location = new System.Drawing.Point(134, 55);
            this.m_lblNoiseRise.Name = "m_lblNoiseRise";
            this.m_lblNoiseRise.Size = new System.Drawing.Size(149, 13);
            this.m_lblNoiseRise.TabIndex = 6;
            this.m_lblNoiseRise.Text = "above the receiver noise level";
            // 
            // m_lblNoiseRiseUnits
            // 
            this.m_lblNoiseRiseUnits.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_lblNoiseRiseUnits.AutoSize = true;
            this.m_lblNoiseRiseUnits.Location = new System.Drawing.Point(118, 55);
            this.m_lblNoiseRiseUnits.Name = "m_lblNoiseRiseUnits";
            this.m_lblNoiseRiseUnits.Size = new System.Drawing.Size(20, 13);
            this.m_lblNoiseRiseUnits.TabIndex = 5;
            this.m_lblNoiseRiseUnits.Text = "dB";
            // 
            // m_lblAbsoluteUnits
            // 
            this.m_lblAbsoluteUnits.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_lblAbsoluteUnits.AutoSize = true;
            this.m_lblAbsoluteUnits.Location = new System.Drawing.Point(118, 32);
            this.m_lblAbsoluteUnits.Name = "m_lblAbsoluteUnits";
            this.m_lblAbsoluteUnits.Size = new System.Drawing.Size(39, 13);
            this.m_lblAbsoluteUnits.TabIndex = 4;
            this.m_lblAbsoluteUnits.Text = "dBmW";
            // 
            // m_gbIX
            // 
            this.m_gbIX.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_gbIX.Location = new System.Drawing.Point(12, 84);
            this.m_gbIX.Name = "m_gbIX";
            this.m_gbIX.Size = new System.Drawing.Size(493, 182);
            this.m_gbIX.TabIndex = 6;
            this.m_gbIX.TabStop = false;
            this.m_gbIX.Text = "Uplink Interference";
            // 
            // m_gbNoise
            // 
            this.m_gbNoise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_gbNoise.Controls.Add(this.m_rbLowKelvinModel);
            this.m_gbNoise.Controls.Add(this.m_rbGeneralModel);
            this.m_gbNoise.Location = new System.Drawing.Point(12, 12);
            this.m_gbNoise.Name = "m_gbNoise";
            this.m_gbNoise.Size = new System.Drawing.Size(493, 66);
            this.m_gbNoise.TabIndex = 7;
            this.m_gbNoise.TabStop = false;
            this.m_gbNoise.Text = "Noise Level Calculations";
            // 
            // m_rbLowKelvinModel
            // 
            this.m_rbLowKelvinModel.AutoSize = true;
            this.m_rbLowKelvinModel.Location = new System.Drawing.Point(6, 42);
            this.m_rbLowKelvinModel.Name = "m_rbLowKelvinModel";
            this.m_rbLowKelvinModel.Size = new System.Drawing.Size(200, 17);
            this.m_rbLowKelvinModel.TabIndex = 1;
            this.m_rbLowKelvinModel.TabStop = true;
            this.m_rbLowKelvinModel.Text = "Use Low Noise Temperature Formula";
            this.m_rbLowKelvinModel.UseVisualStyleBackColor = true;
            // 
            // m_rbGeneralModel
            // 
            this.m_rbGeneralModel.AutoSize = true;
            this.m_rbGeneralModel.Location = new System.Drawing.Point(6, 19);
            this.m_rbGeneralModel.Name = "m_rbGeneralModel";
            this.m_rbGeneralModel.Size = new System.Drawing.Size(220, 17);
            this.m_rbGeneralModel.TabIndex = 0;
            this.m_rbGeneralModel.TabStop = true;
            this.m_rbGeneralModel.Text = "Use Standard Noise Temperature (290 K)";
            this.m_rbGeneralModel.UseVisualStyleBackColor = true;
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Location = new System.Drawing.Point(430, 272);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 8;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(153, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "static interference level at receiver";
            // 
            // UplinkInterferenceDlg
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(517, 307);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_gbNoise);
            this.Controls.Add(this.m_gbUplinkIXChoice);
            this.Controls.Add(this.m_cbTxGroups);
            this.Controls.Add(this.m_lblTxGroup);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_gbIX);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UplinkInterferenceDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Noise and Uplink Interference";
            this.Load += new System.EventHandler(this.UplinkInterferenceDlg_Load);
            this.m_gbUplinkIXChoice.ResumeLayout(false);
            this.m_gbUplinkIXChoice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numNoiseRise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numAbsolute)).EndInit();
            this.m_gbNoise.ResumeLayout(false);
            this.m_gbNoise.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label m_lblTxGroup;
        private System.Windows.Forms.ComboBox m_cbTxGroups;
        private System.Windows.Forms.GroupBox m_gbUplinkIXChoice;
        private System.Windows.Forms.RadioButton m_rbStoch90;
        private System.Windows.Forms.RadioButton m_rbStoch50;
        private System.Windows.Forms.RadioButton m_rbNoiseRiseIXLevel;
        private System.Windows.Forms.RadioButton m_rbAbsoluteLevel;
        private System.Windows.Forms.NumericUpDown m_numNoiseRise;
        private System.Windows.Forms.NumericUpDown m_numAbsolute;
        private System.Windows.Forms.Label m_lblNoiseRise;
        private System.Windows.Forms.Label m_lblNoiseRiseUnits;
        private System.Windows.Forms.Label m_lblAbsoluteUnits;
        private System.Windows.Forms.GroupBox m_gbIX;
        private System.Windows.Forms.GroupBox m_gbNoise;
        private System.Windows.Forms.RadioButton m_rbLowKelvinModel;
        private System.Windows.Forms.RadioButton m_rbGeneralModel;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.Label label1;
    }
}
