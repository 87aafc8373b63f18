namespace DravoRo
{
    partial class AdaptiveModulationDlg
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
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageDownlink = new System.Windows.Forms.TabPage();
            this.dataGridViewDownLink = new System.Windows.Forms.DataGridView();
            this.tabPageUplink = new System.Windows.Forms.TabPage();
            this.dataGridViewUpLink = new System.Windows.Forms.DataGridView();
            this._cmbAmodNames = new System.Windows.Forms.ComboBox();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._TxtAmodFilename = new System.Windows.Forms.TextBox();
            this._btnNewAmod = new System.Windows.Forms.Button();
            this._btnSave = new System.Windows.Forms.Button();
            this.dataGridViewNumericUpDownColumn1 = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.dataGridViewNumericUpDownColumn2 = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this._btnDelete = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnRename = new System.Windows.Forms.Button();
            this._btnCopyDownToUp = new System.Windows.Forms.Button();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn5 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn6 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dnActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dnType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dnRate = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dnRepeat = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dnRequiredCI = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.dnUserData = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.dnPowerOffset = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.upActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.upType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.upRate = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.upRepeat = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.upRequiredCI = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.upUserData = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.upPowerOffset = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.tabControl.SuspendLayout();
            this.tabPageDownlink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDownLink)).BeginInit();
            this.tabPageUplink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUpLink)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageDownlink);
            this.tabControl.Controls.Add(this.tabPageUplink);
            this.tabControl.Location = new System.Drawing.Point(12, 46);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(670, 437);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageDownlink
            // 
            this.tabPageDownlink.Controls.Add(this.dataGridViewDownLink);
            this.tabPageDownlink.Location = new System.Drawing.Point(4, 22);
            this.tabPageDownlink.Name = "tabPageDownlink";
            this.tabPageDownlink.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDownlink.Size = new System.Drawing.Size(662, 411);
            this.tabPageDownlink.TabIndex = 0;
            this.tabPageDownlink.Text = "Downlink";
            this.tabPageDownlink.UseVisualStyleBackColor = true;
            // 
            // dataGridViewDownLink
            // 
            this.dataGridViewDownLink.AllowUserToAddRows = false;
            this.dataGridViewDownLink.AllowUserToDeleteRows = false;
            this.dataGridViewDownLink.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDownLink.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dnActive,
            this.dnType,
            this.dnRate,
            this.dnRepeat,
            this.dnRequiredCI,
            this.dnUserData,
            this.dnPowerOffset});
            this.dataGridViewDownLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDownLink.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewDownLink.Name = "dataGridViewDownLink";
            this.dataGridViewDownLink.Size = new System.Drawing.Size(656, 405);
            this.dataGridViewDownLink.TabIndex = 2;
            this.dataGridViewDownLink.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDownLink_CellClick);
            // 
            // tabPageUplink
            // 
            this.tabPageUplink.Controls.Add(this.dataGridViewUpLink);
            this.tabPageUplink.Location = new System.Drawing.Point(4, 22);
            this.tabPageUplink.Name = "tabPageUplink";
            this.tabPageUplink.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUplink.Size = new System.Drawing.Size(662, 411);
            this.tabPageUplink.TabIndex = 1;
            this.tabPageUplink.Text = "Uplink";
            this.tabPageUplink.UseVisualStyleBackColor = true;
            // 
            // dataGridViewUpLink
            // 
            this.dataGridViewUpLink.AllowUserToAddRows = false;
            this.dataGridViewUpLink.AllowUserToDeleteRows = false;
            this.dataGridViewUpLink.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUpLink.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.upActive,
            this.upType,
            this.upRate,
            this.upRepeat,
            this.upRequiredCI,
            this.upUserData,
            this.upPowerOffset});
            this.dataGridViewUpLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewUpLink.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewUpLink.Name = "dataGridViewUpLink";
            this.dataGridViewUpLink.Size = new System.Drawing.Size(656, 405);
            this.dataGridViewUpLink.TabIndex = 3;
            // 
            // _cmbAmodNames
            // 
            this._cmbAmodNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbAmodNames.FormattingEnabled = true;
            this._cmbAmodNames.Location = new System.Drawing.Point(12, 12);
            this._cmbAmodNames.Name = "_cmbAmodNames";
            this._cmbAmodNames.Size = new System.Drawing.Size(316, 21);
            this._cmbAmodNames.Sorted = true;
            this._cmbAmodNames.TabIndex = 1;
            this._cmbAmodNames.SelectedIndexChanged += new System.EventHandler(this._cmbAmodNames_SelectedIndexChanged);
            this._cmbAmodNames.Click += new System.EventHandler(this._cmbAmodNames_Click);
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._btnBrowse.Location = new System.Drawing.Point(12, 493);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnBrowse.TabIndex = 2;
            this._btnBrowse.Text = "Browse...";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Visible = false;
            // 
            // _TxtAmodFilename
            // 
            this._TxtAmodFilename.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._TxtAmodFilename.Location = new System.Drawing.Point(93, 495);
            this._TxtAmodFilename.Name = "_TxtAmodFilename";
            this._TxtAmodFilename.Size = new System.Drawing.Size(424, 20);
            this._TxtAmodFilename.TabIndex = 3;
            this._TxtAmodFilename.Visible = false;
            // 
            // _btnNewAmod
            // 
            this._btnNewAmod.Location = new System.Drawing.Point(334, 12);
            this._btnNewAmod.Name = "_btnNewAmod";
            this._btnNewAmod.Size = new System.Drawing.Size(75, 21);
            this._btnNewAmod.TabIndex = 4;
            this._btnNewAmod.Text = "New";
            this._btnNewAmod.UseVisualStyleBackColor = true;
            this._btnNewAmod.Click += new System.EventHandler(this._btnNewAmod_Click);
            // 
            // _btnSave
            // 
            this._btnSave.Location = new System.Drawing.Point(591, 12);
            this._btnSave.Name = "_btnSave";
            this._btnSave.Size = new System.Drawing.Size(75, 21);
            this._btnSave.TabIndex = 6;
            this._btnSave.Text = "Save";
            this._btnSave.UseVisualStyleBackColor = true;
            this._btnSave.Visible = false;
            this._btnSave.Click += new System.EventHandler(this._btnSave_Click);
            // 
            // dataGridViewNumericUpDownColumn1
            // 
            this.dataGridViewNumericUpDownColumn1.HeaderText = "Average RF Power Offset";
            this.dataGridViewNumericUpDownColumn1.Name = "dataGridViewNumericUpDownColumn1";
            // 
            // dataGridViewNumericUpDownColumn2
            // 
            this.dataGridViewNumericUpDownColumn2.HeaderText = "Average RF Power Offset";
            this.dataGridViewNumericUpDownColumn2.Name = "dataGridViewNumericUpDownColumn2";
            this.dataGridViewNumericUpDownColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewNumericUpDownColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // _btnDelete
            // 
            this._btnDelete.Location = new System.Drawing.Point(415, 12);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(75, 21);
            this._btnDelete.TabIndex = 7;
            this._btnDelete.Text = "Delete";
            this._btnDelete.UseVisualStyleBackColor = true;
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(604, 493);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(523, 493);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 8;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnRename
            // 
            this._btnRename.Location = new System.Drawing.Point(496, 12);
            this._btnRename.Name = "_btnRename";
            this._btnRename.Size = new System.Drawing.Size(75, 21);
            this._btnRename.TabIndex = 9;
            this._btnRename.Text = "Rename";
            this._btnRename.UseVisualStyleBackColor = true;
            this._btnRename.Click += new System.EventHandler(this._btnRename_Click);
            // 
            // _btnCopyDownToUp
            // 
            this._btnCopyDownToUp.Location = new System.Drawing.Point(334, 37);
            this._btnCopyDownToUp.Name = "_btnCopyDownToUp";
            this._btnCopyDownToUp.Size = new System.Drawing.Size(156, 25);
            this._btnCopyDownToUp.TabIndex = 4;
            this._btnCopyDownToUp.Text = "Copy Downlink to Uplink";
            this._btnCopyDownToUp.UseVisualStyleBackColor = true;
            this._btnCopyDownToUp.Click += new System.EventHandler(this._btnCopyLink_Click);
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.HeaderText = "Type";
            this.dataGridViewComboBoxColumn1.Items.AddRange(new object[] {
            "BPSK",
            "QPSK",
            "16QAM",
            "64QAM",
            "256QAM"});
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.HeaderText = "Rate";
            this.dataGridViewComboBoxColumn2.Items.AddRange(new object[] {
            "1/2",
            "2/3",
            "3/4",
            "5/6"});
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.Width = 80;
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.HeaderText = "Repeat";
            this.dataGridViewComboBoxColumn3.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "6",
            "8"});
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            this.dataGridViewComboBoxColumn3.Width = 80;
            // 
            // dataGridViewComboBoxColumn4
            // 
            this.dataGridViewComboBoxColumn4.HeaderText = "Type";
            this.dataGridViewComboBoxColumn4.Items.AddRange(new object[] {
            "BPSK",
            "QPSK",
            "16QAM",
            "64QAM",
            "256QAM"});
            this.dataGridViewComboBoxColumn4.Name = "dataGridViewComboBoxColumn4";
            // 
            // dataGridViewComboBoxColumn5
            // 
            this.dataGridViewComboBoxColumn5.HeaderText = "Rate";
            this.dataGridViewComboBoxColumn5.Items.AddRange(new object[] {
            "1/2",
            "2/3",
            "3/4",
            "5/6"});
            this.dataGridViewComboBoxColumn5.Name = "dataGridViewComboBoxColumn5";
            this.dataGridViewComboBoxColumn5.Width = 80;
            // 
            // dataGridViewComboBoxColumn6
            // 
            this.dataGridViewComboBoxColumn6.HeaderText = "Repeat";
            this.dataGridViewComboBoxColumn6.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "6",
            "8"});
            this.dataGridViewComboBoxColumn6.Name = "dataGridViewComboBoxColumn6";
            this.dataGridViewComboBoxColumn6.Width = 80;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Required Average C/I Ratio (db)";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "Throughput (mbps)";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Required Average C/I Ratio (db)";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.HeaderText = "Throughput (mbps)";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dnActive
            // 
            this.dnActive.HeaderText = "Active";
            this.dnActive.Name = "dnActive";
            this.dnActive.Width = 50;
            // 
            // dnType
            // 
            this.dnType.HeaderText = "Type";
            this.dnType.Items.AddRange(new object[] {
            "BPSK",
            "QPSK",
            "16QAM",
            "64QAM",
            "256QAM",
            "512QAM",
            "1024QAM",
            "2048QAM"});
            this.dnType.Name = "dnType";
            // 
            // dnRate
            // 
            this.dnRate.HeaderText = "Rate";
            this.dnRate.Items.AddRange(new object[] {
            "1/2",
            "2/3",
            "3/4",
            "5/6"});
            this.dnRate.Name = "dnRate";
            this.dnRate.Width = 80;
            // 
            // dnRepeat
            // 
            this.dnRepeat.HeaderText = "Repeat";
            this.dnRepeat.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "6",
            "8"});
            this.dnRepeat.Name = "dnRepeat";
            this.dnRepeat.Width = 80;
            // 
            // dnRequiredCI
            // 
            this.dnRequiredCI.DecimalPlaces = 1;
            this.dnRequiredCI.HeaderText = "Required Average C/I Ratio (dB)";
            this.dnRequiredCI.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dnRequiredCI.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.dnRequiredCI.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.dnRequiredCI.Name = "dnRequiredCI";
            this.dnRequiredCI.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dnRequiredCI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dnUserData
            // 
            this.dnUserData.DecimalPlaces = 4;
            this.dnUserData.HeaderText = "Throughput (Mbps)";
            this.dnUserData.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dnUserData.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.dnUserData.Name = "dnUserData";
            this.dnUserData.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dnUserData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dnPowerOffset
            // 
            this.dnPowerOffset.DecimalPlaces = 1;
            this.dnPowerOffset.HeaderText = "Tx Power Reduction (dB)";
            this.dnPowerOffset.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dnPowerOffset.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.dnPowerOffset.Name = "dnPowerOffset";
            // 
            // upActive
            // 
            this.upActive.HeaderText = "Active";
            this.upActive.Name = "upActive";
            this.upActive.Width = 50;
            // 
            // upType
            // 
            this.upType.HeaderText = "Type";
            this.upType.Items.AddRange(new object[] {
            "BPSK",
            "QPSK",
            "16QAM",
            "64QAM",
            "256QAM",
            "512QAM",
            "1024QAM",
            "2048QAM"});
            this.upType.Name = "upType";
            // 
            // upRate
            // 
            this.upRate.HeaderText = "Rate";
            this.upRate.Items.AddRange(new object[] {
            "1/2",
            "2/3",
            "3/4",
            "5/6"});
            this.upRate.Name = "upRate";
            this.upRate.Width = 80;
            // 
            // upRepeat
            // 
            this.upRepeat.HeaderText = "Repeat";
            this.upRepeat.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "6",
            "8"});
            this.upRepeat.Name = "upRepeat";
            this.upRepeat.Width = 80;
            // 
            // upRequiredCI
            // 
            this.upRequiredCI.DecimalPlaces = 1;
            this.upRequiredCI.HeaderText = "Required Average C/I Ratio (dB)";
            this.upRequiredCI.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.upRequiredCI.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.upRequiredCI.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.upRequiredCI.Name = "upRequiredCI";
            this.upRequiredCI.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.upRequiredCI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // upUserData
            // 
            this.upUserData.DecimalPlaces = 1;
            this.upUserData.HeaderText = "Throughput (Mbps)";
            this.upUserData.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.upUserData.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.upUserData.Name = "upUserData";
            this.upUserData.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.upUserData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // upPowerOffset
            // 
            this.upPowerOffset.DecimalPlaces = 1;
            this.upPowerOffset.HeaderText = "Tx Power Reduction (dB)";
            this.upPowerOffset.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.upPowerOffset.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.upPowerOffset.Name = "upPowerOffset";
            this.upPowerOffset.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // AdaptiveModulationDlg
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(691, 528);
            this.Controls.Add(this._btnCopyDownToUp);
            this.Controls.Add(this._btnRename);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnDelete);
            this.Controls.Add(this._btnSave);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnNewAmod);
            this.Controls.Add(this._TxtAmodFilename);
            this.Controls.Add(this._btnBrowse);
            this.Controls.Add(this._cmbAmodNames);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AdaptiveModulationDlg";
            this.Text = "Adaptive Modulation Tables";
            this.Load += new System.EventHandler(this.AdaptiveModulationDlg_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageDownlink.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDownLink)).EndInit();
            this.tabPageUplink.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUpLink)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageDownlink;
        private System.Windows.Forms.TabPage tabPageUplink;
        private System.Windows.Forms.DataGridView dataGridViewDownLink;
        private System.Windows.Forms.DataGridView dataGridViewUpLink;
        private System.Windows.Forms.ComboBox _cmbAmodNames;
        private System.Windows.Forms.Button _btnBrowse;
        private System.Windows.Forms.TextBox _TxtAmodFilename;
        private System.Windows.Forms.Button _btnNewAmod;
        private System.Windows.Forms.Button _btnSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dataGridViewNumericUpDownColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dataGridViewNumericUpDownColumn2;
        private System.Windows.Forms.Button _btnDelete;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnRename;
        private System.Windows.Forms.Button _btnCopyDownToUp;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn5;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dnActive;
        private System.Windows.Forms.DataGridViewComboBoxColumn dnType;
        private System.Windows.Forms.DataGridViewComboBoxColumn dnRate;
        private System.Windows.Forms.DataGridViewComboBoxColumn dnRepeat;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dnRequiredCI;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dnUserData;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn dnPowerOffset;
        private System.Windows.Forms.DataGridViewCheckBoxColumn upActive;
        private System.Windows.Forms.DataGridViewComboBoxColumn upType;
        private System.Windows.Forms.DataGridViewComboBoxColumn upRate;
        private System.Windows.Forms.DataGridViewComboBoxColumn upRepeat;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn upRequiredCI;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn upUserData;
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn upPowerOffset;
    }
}
