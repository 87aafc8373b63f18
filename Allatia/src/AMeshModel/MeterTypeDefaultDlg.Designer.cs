namespace AMeshModel
{
    partial class MeterTypeDefaultDlg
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
            this.m_NumericMeterHeight = new System.Windows.Forms.NumericUpDown();
            this.m_LabelMeterHeight = new System.Windows.Forms.Label();
            this.m_NumericAntennaGain = new System.Windows.Forms.NumericUpDown();
            this.m_LabelAntennaGain = new System.Windows.Forms.Label();
            this.m_NumericMeterLoss = new System.Windows.Forms.NumericUpDown();
            this.m_LabelMeterLoss = new System.Windows.Forms.Label();
            this.m_NumericMeterFreq = new System.Windows.Forms.NumericUpDown();
            this.m_LabelMeterFreq = new System.Windows.Forms.Label();
            this.m_NumericMeterPower = new System.Windows.Forms.NumericUpDown();
            this.m_LabelMeterPower = new System.Windows.Forms.Label();
            this.m_NumericRxSensitivity = new System.Windows.Forms.NumericUpDown();
            this.m_LabelRxSensitivity = new System.Windows.Forms.Label();
            this.m_BtnOK = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.m_numeric_FanOut = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericAntennaGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterLoss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericRxSensitivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numeric_FanOut)).BeginInit();
            this.SuspendLayout();
            // 
            // m_NumericMeterHeight
            // 
            this.m_NumericMeterHeight.Location = new System.Drawing.Point(174, 132);
            this.m_NumericMeterHeight.Name = "m_NumericMeterHeight";
            this.m_NumericMeterHeight.Size = new System.Drawing.Size(86, 20);
            this.m_NumericMeterHeight.TabIndex = 4;
            this.m_NumericMeterHeight.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_LabelMeterHeight
            // 
            this.m_LabelMeterHeight.AutoSize = true;
            this.m_LabelMeterHeight.Location = new System.Drawing.Point(82, 134);
            this.m_LabelMeterHeight.Name = "m_LabelMeterHeight";
            this.m_LabelMeterHeight.Size = new System.Drawing.Size(86, 13);
            this.m_LabelMeterHeight.TabIndex = 8;
            this.m_LabelMeterHeight.Text = "Meter height (m):";
            // 
            // m_NumericAntennaGain
            // 
            this.m_NumericAntennaGain.Location = new System.Drawing.Point(174, 52);
            this.m_NumericAntennaGain.Name = "m_NumericAntennaGain";
            this.m_NumericAntennaGain.Size = new System.Drawing.Size(86, 20);
            this.m_NumericAntennaGain.TabIndex = 1;
            this.m_NumericAntennaGain.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_LabelAntennaGain
            // 
            this.m_LabelAntennaGain.AutoSize = true;
            this.m_LabelAntennaGain.Location = new System.Drawing.Point(43, 54);
            this.m_LabelAntennaGain.Name = "m_LabelAntennaGain";
            this.m_LabelAntennaGain.Size = new System.Drawing.Size(126, 13);
            this.m_LabelAntennaGain.TabIndex = 2;
            this.m_LabelAntennaGain.Text = "Meter antenna gain (dBi):";
            // 
            // m_NumericMeterLoss
            // 
            this.m_NumericMeterLoss.Location = new System.Drawing.Point(174, 79);
            this.m_NumericMeterLoss.Name = "m_NumericMeterLoss";
            this.m_NumericMeterLoss.Size = new System.Drawing.Size(86, 20);
            this.m_NumericMeterLoss.TabIndex = 2;
            this.m_NumericMeterLoss.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_LabelMeterLoss
            // 
            this.m_LabelMeterLoss.AutoSize = true;
            this.m_LabelMeterLoss.Location = new System.Drawing.Point(77, 81);
            this.m_LabelMeterLoss.Name = "m_LabelMeterLoss";
            this.m_LabelMeterLoss.Size = new System.Drawing.Size(91, 13);
            this.m_LabelMeterLoss.TabIndex = 4;
            this.m_LabelMeterLoss.Text = "Meter losses (dB):";
            // 
            // m_NumericMeterFreq
            // 
            this.m_NumericMeterFreq.Location = new System.Drawing.Point(174, 162);
            this.m_NumericMeterFreq.Name = "m_NumericMeterFreq";
            this.m_NumericMeterFreq.Size = new System.Drawing.Size(86, 20);
            this.m_NumericMeterFreq.TabIndex = 5;
            this.m_NumericMeterFreq.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_LabelMeterFreq
            // 
            this.m_LabelMeterFreq.AutoSize = true;
            this.m_LabelMeterFreq.Location = new System.Drawing.Point(79, 164);
            this.m_LabelMeterFreq.Name = "m_LabelMeterFreq";
            this.m_LabelMeterFreq.Size = new System.Drawing.Size(91, 13);
            this.m_LabelMeterFreq.TabIndex = 10;
            this.m_LabelMeterFreq.Text = "Frequency (MHz):";
            // 
            // m_NumericMeterPower
            // 
            this.m_NumericMeterPower.Location = new System.Drawing.Point(174, 106);
            this.m_NumericMeterPower.Name = "m_NumericMeterPower";
            this.m_NumericMeterPower.Size = new System.Drawing.Size(86, 20);
            this.m_NumericMeterPower.TabIndex = 3;
            this.m_NumericMeterPower.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_LabelMeterPower
            // 
            this.m_LabelMeterPower.AutoSize = true;
            this.m_LabelMeterPower.Location = new System.Drawing.Point(73, 108);
            this.m_LabelMeterPower.Name = "m_LabelMeterPower";
            this.m_LabelMeterPower.Size = new System.Drawing.Size(95, 13);
            this.m_LabelMeterPower.TabIndex = 6;
            this.m_LabelMeterPower.Text = "Meter EIRP (dBm):";
            // 
            // m_NumericRxSensitivity
            // 
            this.m_NumericRxSensitivity.Location = new System.Drawing.Point(174, 25);
            this.m_NumericRxSensitivity.Name = "m_NumericRxSensitivity";
            this.m_NumericRxSensitivity.Size = new System.Drawing.Size(86, 20);
            this.m_NumericRxSensitivity.TabIndex = 0;
            this.m_NumericRxSensitivity.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_LabelRxSensitivity
            // 
            this.m_LabelRxSensitivity.AutoSize = true;
            this.m_LabelRxSensitivity.Location = new System.Drawing.Point(12, 27);
            this.m_LabelRxSensitivity.Name = "m_LabelRxSensitivity";
            this.m_LabelRxSensitivity.Size = new System.Drawing.Size(156, 13);
            this.m_LabelRxSensitivity.TabIndex = 11;
            this.m_LabelRxSensitivity.Text = "Meter receiver sensitivity (dBm):";
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_BtnOK.Location = new System.Drawing.Point(31, 233);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(75, 23);
            this.m_BtnOK.TabIndex = 6;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point(112, 233);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_BtnCancel.TabIndex = 7;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Location = new System.Drawing.Point(193, 233);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 12;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_numeric_FanOut
            // 
            this.m_numeric_FanOut.Location = new System.Drawing.Point(174, 192);
            this.m_numeric_FanOut.Name = "m_numeric_FanOut";
            this.m_numeric_FanOut.Size = new System.Drawing.Size(86, 20);
            this.m_numeric_FanOut.TabIndex = 13;
            this.m_numeric_FanOut.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 194);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Fan Out (0 for leaf nodes)";
            // 
            // MeterTypeDefaultDlg
            // 
            this.AcceptButton = this.m_BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_BtnCancel;
            this.ClientSize = new System.Drawing.Size(280, 271);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_numeric_FanOut);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnOK);
            this.Controls.Add(this.m_NumericMeterHeight);
            this.Controls.Add(this.m_LabelMeterHeight);
            this.Controls.Add(this.m_NumericAntennaGain);
            this.Controls.Add(this.m_LabelAntennaGain);
            this.Controls.Add(this.m_NumericMeterLoss);
            this.Controls.Add(this.m_LabelMeterLoss);
            this.Controls.Add(this.m_NumericMeterFreq);
            this.Controls.Add(this.m_LabelMeterFreq);
            this.Controls.Add(this.m_NumericMeterPower);
            this.Controls.Add(this.m_LabelMeterPower);
            this.Controls.Add(this.m_NumericRxSensitivity);
            this.Controls.Add(this.m_LabelRxSensitivity);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MeterTypeDefaultDlg";
            this.Text = "Meter Type Default Values";
            this.Load += new System.EventHandler(this.MeterTypeDefaultDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericAntennaGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterLoss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericMeterPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericRxSensitivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numeric_FanOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown m_NumericMeterHeight;
        private System.Windows.Forms.Label m_LabelMeterHeight;
        private System.Windows.Forms.NumericUpDown m_NumericAntennaGain;
        private System.Windows.Forms.Label m_LabelAntennaGain;
        private System.Windows.Forms.NumericUpDown m_NumericMeterLoss;
        private System.Windows.Forms.Label m_LabelMeterLoss;
        private System.Windows.Forms.NumericUpDown m_NumericMeterFreq;
        private System.Windows.Forms.Label m_LabelMeterFreq;
        private System.Windows.Forms.NumericUpDown m_NumericMeterPower;
        private System.Windows.Forms.Label m_LabelMeterPower;
        private System.Windows.Forms.NumericUpDown m_NumericRxSensitivity;
        private System.Windows.Forms.Label m_LabelRxSensitivity;
        private System.Windows.Forms.Button m_BtnOK;
        private System.Windows.Forms.Button m_BtnCancel;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.NumericUpDown m_numeric_FanOut;
        private System.Windows.Forms.Label label1;
    }
}
