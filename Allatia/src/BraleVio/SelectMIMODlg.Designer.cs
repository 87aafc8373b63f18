namespace BraleVio
{
    partial class SelectMIMODlg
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
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnHelp = new System.Windows.Forms.Button();
			this.m_dgvMimoOptions = new System.Windows.Forms.DataGridView();
			this.m_ColMimoType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_ColMimoSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_ColCoverageGainDownlink = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.m_ColCoverageGainUplink = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.m_InterferenceReductionDownlink = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.m_InterferenceReductionUplink = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.m_ColDataThroughputMultDownlink = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.m_ColDataThroughputMultUplink = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewNumericUpDownColumn1 = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.dataGridViewNumericUpDownColumn2 = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.dataGridViewNumericUpDownColumn3 = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
			this.m_btnAssign = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_dgvMimoOptions)).BeginInit();
			this.SuspendLayout();
			// 
			// m_btnOK
			// 
			this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(10, 412);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.TabIndex = 3;
			this.m_btnOK.Text = "&OK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnCancel.CausesValidation = false;
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(293, 412);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 4;
			this.m_btnCancel.Text = "&Cancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// m_btnHelp
			// 
			this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnHelp.Location = new System.Drawing.Point(374, 412);
			this.m_btnHelp.Name = "m_btnHelp";
			this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
			this.m_btnHelp.TabIndex = 5;
			this.m_btnHelp.Text = "&Help";
			this.m_btnHelp.UseVisualStyleBackColor = true;
			this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
			// 
			// m_dgvMimoOptions
			// 
			this.m_dgvMimoOptions.AllowUserToAddRows = false;
			this.m_dgvMimoOptions.AllowUserToDeleteRows = false;
			this.m_dgvMimoOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.m_dgvMimoOptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dgvMimoOptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_ColMimoType,
            this.m_ColMimoSize,
            this.m_ColCoverageGainDownlink,
            this.m_ColCoverageGainUplink,
            this.m_InterferenceReductionDownlink,
            this.m_InterferenceReductionUplink,
            this.m_ColDataThroughputMultDownlink,
            this.m_ColDataThroughputMultUplink});
			this.m_dgvMimoOptions.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.m_dgvMimoOptions.Location = new System.Drawing.Point(12, 12);
			this.m_dgvMimoOptions.MultiSelect = false;
			this.m_dgvMimoOptions.Name = "m_dgvMimoOptions";
			this.m_dgvMimoOptions.RowHeadersVisible = false;
			this.m_dgvMimoOptions.Size = new System.Drawing.Size(936, 385);
			this.m_dgvMimoOptions.TabIndex = 7;
			// 
			// m_ColMimoType
			// 
			this.m_ColMimoType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.m_ColMimoType.HeaderText = "MIMO/Adaptive Type";
			this.m_ColMimoType.Name = "m_ColMimoType";
			this.m_ColMimoType.ReadOnly = true;
			this.m_ColMimoType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.m_ColMimoType.Width = 150;
			// 
			// m_ColMimoSize
			// 
			this.m_ColMimoSize.HeaderText = "eNodeB/UE antenna config";
			this.m_ColMimoSize.Name = "m_ColMimoSize";
			this.m_ColMimoSize.ReadOnly = true;
			this.m_ColMimoSize.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.m_ColMimoSize.Width = 105;
			// 
			// m_ColCoverageGainDownlink
			// 
			this.m_ColCoverageGainDownlink.DecimalPlaces = 2;
			this.m_ColCoverageGainDownlink.HeaderText = "Downlink Coverage Gain (dB)";
			this.m_ColCoverageGainDownlink.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_ColCoverageGainDownlink.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.m_ColCoverageGainDownlink.Name = "m_ColCoverageGainDownlink";
			this.m_ColCoverageGainDownlink.Width = 111;
			// 
			// m_ColCoverageGainUplink
			// 
			this.m_ColCoverageGainUplink.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.m_ColCoverageGainUplink.DecimalPlaces = 2;
			this.m_ColCoverageGainUplink.HeaderText = "Uplink Coverage Gain (dB)";
			this.m_ColCoverageGainUplink.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_ColCoverageGainUplink.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.m_ColCoverageGainUplink.Name = "m_ColCoverageGainUplink";
			this.m_ColCoverageGainUplink.Width = 105;
			// 
			// m_InterferenceReductionDownlink
			// 
			this.m_InterferenceReductionDownlink.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.m_InterferenceReductionDownlink.DecimalPlaces = 2;
			this.m_InterferenceReductionDownlink.HeaderText = "Downlink Interference Reduction (dB)";
			this.m_InterferenceReductionDownlink.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_InterferenceReductionDownlink.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.m_InterferenceReductionDownlink.Name = "m_InterferenceReductionDownlink";
			this.m_InterferenceReductionDownlink.Width = 125;
			// 
			// m_InterferenceReductionUplink
			// 
			this.m_InterferenceReductionUplink.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.m_InterferenceReductionUplink.DecimalPlaces = 2;
			this.m_InterferenceReductionUplink.HeaderText = "Uplink Interference Reduction (dB)";
			this.m_InterferenceReductionUplink.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_InterferenceReductionUplink.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.m_InterferenceReductionUplink.Name = "m_InterferenceReductionUplink";
			this.m_InterferenceReductionUplink.Width = 105;
			// 
			// m_ColDataThroughputMultDownlink
			// 
			this.m_ColDataThroughputMultDownlink.DecimalPlaces = 2;
			this.m_ColDataThroughputMultDownlink.HeaderText = "Downlink Data Throughput Multiplier";
			this.m_ColDataThroughputMultDownlink.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_ColDataThroughputMultDownlink.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
			this.m_ColDataThroughputMultDownlink.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_ColDataThroughputMultDownlink.Name = "m_ColDataThroughputMultDownlink";
			this.m_ColDataThroughputMultDownlink.Width = 112;
			// 
			// m_ColDataThroughputMultUplink
			// 
			this.m_ColDataThroughputMultUplink.DecimalPlaces = 2;
			this.m_ColDataThroughputMultUplink.HeaderText = "Uplink Data Throughput Multiplier";
			this.m_ColDataThroughputMultUplink.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_ColDataThroughputMultUplink.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
			this.m_ColDataThroughputMultUplink.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_ColDataThroughputMultUplink.Name = "m_ColDataThroughputMultUplink";
			this.m_ColDataThroughputMultUplink.Width = 120;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "MIMO/Adaptive Type";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.HeaderText = "MIMO Size";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridViewNumericUpDownColumn1
			// 
			this.dataGridViewNumericUpDownColumn1.HeaderText = "Effective Gain (dB)";
			this.dataGridViewNumericUpDownColumn1.Name = "dataGridViewNumericUpDownColumn1";
			// 
			// dataGridViewNumericUpDownColumn2
			// 
			this.dataGridViewNumericUpDownColumn2.HeaderText = "Interference Reduction (dB)";
			this.dataGridViewNumericUpDownColumn2.Name = "dataGridViewNumericUpDownColumn2";
			// 
			// dataGridViewNumericUpDownColumn3
			// 
			this.dataGridViewNumericUpDownColumn3.HeaderText = "Data Throughput Multiplier";
			this.dataGridViewNumericUpDownColumn3.Name = "dataGridViewNumericUpDownColumn3";
			// 
			// m_btnAssign
			// 
			this.m_btnAssign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnAssign.Location = new System.Drawing.Point(91, 412);
			this.m_btnAssign.Name = "m_btnAssign";
			this.m_btnAssign.Size = new System.Drawing.Size(196, 23);
			this.m_btnAssign.TabIndex = 8;
			this.m_btnAssign.Text = "Assign default (theoretical) values";
			this.m_btnAssign.UseVisualStyleBackColor = true;
			this.m_btnAssign.Click += new System.EventHandler(this.m_btnAssign_Click);
			// 
			// SelectMIMODlg
			// 
			this.AcceptButton = this.m_btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(962, 451);
			this.Controls.Add(this.m_btnAssign);
			this.Controls.Add(this.m_dgvMimoOptions);
			this.Controls.Add(this.m_btnHelp);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectMIMODlg";
			this.ShowInTaskbar = false;
			this.Text = "MIMO / Adaptive Antennas";
			this.Load += new System.EventHandler(this.SelectMIMODlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_dgvMimoOptions)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.DataGridView m_dgvMimoOptions;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dataGridViewNumericUpDownColumn1;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dataGridViewNumericUpDownColumn2;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dataGridViewNumericUpDownColumn3;
        private System.Windows.Forms.Button m_btnAssign;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_ColMimoType;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_ColMimoSize;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_ColCoverageGainDownlink;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_ColCoverageGainUplink;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_InterferenceReductionDownlink;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_InterferenceReductionUplink;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_ColDataThroughputMultDownlink;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn m_ColDataThroughputMultUplink;
    }
}
