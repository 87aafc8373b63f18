namespace BraleVio.RF_Systems.Links
{
    partial class LinkDetailsDlg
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._lbLinkNames = new System.Windows.Forms.ListBox();
            this._lbcxLinkGroups = new System.Windows.Forms.CheckedListBox();
            this._cmbLinkDirection = new System.Windows.Forms.ComboBox();
            this._tabFilter = new System.Windows.Forms.TabControl();
            this._dgvLinkDetails = new BraleVio.RF_Systems.Links.LinkDataGrid();
            this._nudPathLength = new System.Windows.Forms.NumericUpDown();
            this._nudAzimuth = new System.Windows.Forms.NumericUpDown();
            this._btnSiteDetailsColor = new System.Windows.Forms.Button();
            this._btnStudyOptionsColor = new System.Windows.Forms.Button();
            this._btnTxAntennaColor = new System.Windows.Forms.Button();
            this._btnTxParmsColor = new System.Windows.Forms.Button();
            this._btnRxAntennaColor = new System.Windows.Forms.Button();
            this._btnRxParms = new System.Windows.Forms.Button();
            this._btnRunLinkStudy = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this._lblLinks = new System.Windows.Forms.Label();
            this._lblGroups = new System.Windows.Forms.Label();
            this._lblDirection = new System.Windows.Forms.Label();
            this._lblPathLength = new System.Windows.Forms.Label();
            this._lblAzimuth = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._dgvLinkDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudPathLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAzimuth)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblLinks
            // 
            this._lblLinks.AutoSize = true;
            this._lblLinks.Location = new System.Drawing.Point(8, 8);
            this._lblLinks.Name = "_lblLinks";
            this._lblLinks.Text = "Links:";
            // 
            // _lbLinkNames
            // 
            this._lbLinkNames.Location = new System.Drawing.Point(8, 24);
            this._lbLinkNames.Name = "_lbLinkNames";
            this._lbLinkNames.Size = new System.Drawing.Size(180, 160);
            this._lbLinkNames.TabIndex = 0;
            this._lbLinkNames.SelectedIndexChanged += new System.EventHandler(this._lbLinkNames_SelectedIndexChanged);
            // 
            // _lblGroups
            // 
            this._lblGroups.AutoSize = true;
            this._lblGroups.Location = new System.Drawing.Point(8, 192);
            this._lblGroups.Name = "_lblGroups";
            this._lblGroups.Text = "Link groups:";
            // 
            // _lbcxLinkGroups
            // 
            this._lbcxLinkGroups.CheckOnClick = true;
            this._lbcxLinkGroups.Location = new System.Drawing.Point(8, 208);
            this._lbcxLinkGroups.Name = "_lbcxLinkGroups";
            this._lbcxLinkGroups.Size = new System.Drawing.Size(180, 154);
            this._lbcxLinkGroups.TabIndex = 1;
            this._lbcxLinkGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._lbcxLinkGroups_ItemCheck);
            // 
            // _lblDirection
            // 
            this._lblDirection.AutoSize = true;
            this._lblDirection.Location = new System.Drawing.Point(8, 370);
            this._lblDirection.Name = "_lblDirection";
            this._lblDirection.Text = "Direction:";
            // 
            // _cmbLinkDirection
            // 
            this._cmbLinkDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbLinkDirection.Items.AddRange(new object[] { "Both", "-->", "<--" });
            this._cmbLinkDirection.Location = new System.Drawing.Point(8, 386);
            this._cmbLinkDirection.Name = "_cmbLinkDirection";
            this._cmbLinkDirection.Size = new System.Drawing.Size(180, 21);
            this._cmbLinkDirection.TabIndex = 2;
            this._cmbLinkDirection.SelectedIndexChanged += new System.EventHandler(this._cmbLinkDirection_SelectedIndexChanged);
            // 
            // _lblPathLength
            // 
            this._lblPathLength.AutoSize = true;
            this._lblPathLength.Location = new System.Drawing.Point(8, 416);
            this._lblPathLength.Name = "_lblPathLength";
            this._lblPathLength.Text = "Path length:";
            // 
            // _nudPathLength
            // 
            this._nudPathLength.DecimalPlaces = 3;
            this._nudPathLength.Location = new System.Drawing.Point(96, 414);
            this._nudPathLength.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this._nudPathLength.Name = "_nudPathLength";
            this._nudPathLength.Size = new System.Drawing.Size(92, 20);
            this._nudPathLength.TabIndex = 3;
            this._nudPathLength.Leave += new System.EventHandler(this.OnPathAzimuth_Leave);
            this._nudPathLength.Validating += new System.ComponentModel.CancelEventHandler(this._nudPathLength_Validating);
            // 
            // _lblAzimuth
            // 
            this._lblAzimuth.AutoSize = true;
            this._lblAzimuth.Location = new System.Drawing.Point(8, 442);
            this._lblAzimuth.Name = "_lblAzimuth";
            this._lblAzimuth.Text = "Path azimuth:";
            // 
            // _nudAzimuth
            // 
            this._nudAzimuth.DecimalPlaces = 2;
            this._nudAzimuth.Location = new System.Drawing.Point(96, 440);
            this._nudAzimuth.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this._nudAzimuth.Name = "_nudAzimuth";
            this._nudAzimuth.Size = new System.Drawing.Size(92, 20);
            this._nudAzimuth.TabIndex = 4;
            this._nudAzimuth.Leave += new System.EventHandler(this.OnPathAzimuth_Leave);
            // 
            // _btnSiteDetailsColor
            // 
            this._btnSiteDetailsColor.BackColor = System.Drawing.Color.LightYellow;
            this._btnSiteDetailsColor.Location = new System.Drawing.Point(8, 470);
            this._btnSiteDetailsColor.Name = "_btnSiteDetailsColor";
            this._btnSiteDetailsColor.Size = new System.Drawing.Size(180, 22);
            this._btnSiteDetailsColor.Text = "Site Details";
            this._btnSiteDetailsColor.UseVisualStyleBackColor = false;
            this._btnSiteDetailsColor.Click += new System.EventHandler(this._btnGroupColor_Click);
            // 
            // _btnStudyOptionsColor
            // 
            this._btnStudyOptionsColor.BackColor = System.Drawing.Color.Honeydew;
            this._btnStudyOptionsColor.Location = new System.Drawing.Point(8, 494);
            this._btnStudyOptionsColor.Name = "_btnStudyOptionsColor";
            this._btnStudyOptionsColor.Size = new System.Drawing.Size(180, 22);
            this._btnStudyOptionsColor.Text = "Study Options";
            this._btnStudyOptionsColor.UseVisualStyleBackColor = false;
            this._btnStudyOptionsColor.Click += new System.EventHandler(this._btnGroupColor_Click);
            // 
            // _btnTxAntennaColor
            // 
            this._btnTxAntennaColor.BackColor = System.Drawing.Color.AliceBlue;
            this._btnTxAntennaColor.Location = new System.Drawing.Point(8, 518);
            this._btnTxAntennaColor.Name = "_btnTxAntennaColor";
            this._btnTxAntennaColor.Size = new System.Drawing.Size(180, 22);
            this._btnTxAntennaColor.Text = "TX Antenna";
            this._btnTxAntennaColor.UseVisualStyleBackColor = false;
            this._btnTxAntennaColor.Click += new System.EventHandler(this._btnGroupColor_Click);
            // 
            // _btnTxParmsColor
            // 
            this._btnTxParmsColor.BackColor = System.Drawing.Color.Lavender;
            this._btnTxParmsColor.Location = new System.Drawing.Point(8, 542);
            this._btnTxParmsColor.Name = "_btnTxParmsColor";
            this._btnTxParmsColor.Size = new System.Drawing.Size(180, 22);
            this._btnTxParmsColor.Text = "TX Parameters";
            this._btnTxParmsColor.UseVisualStyleBackColor = false;
            this._btnTxParmsColor.Click += new System.EventHandler(this._btnGroupColor_Click);
            // 
            // _btnRxAntennaColor
            // 
            this._btnRxAntennaColor.BackColor = System.Drawing.Color.MistyRose;
            this._btnRxAntennaColor.Location = new System.Drawing.Point(8, 566);
            this._btnRxAntennaColor.Name = "_btnRxAntennaColor";
            this._btnRxAntennaColor.Size = new System.Drawing.Size(180, 22);
            this._btnRxAntennaColor.Text = "RX Antenna";
            this._btnRxAntennaColor.UseVisualStyleBackColor = false;
            this._btnRxAntennaColor.Click += new System.EventHandler(this._btnGroupColor_Click);
            // 
            // _btnRxParms
            // 
            this._btnRxParms.BackColor = System.Drawing.Color.Linen;
            this._btnRxParms.Location = new System.Drawing.Point(8, 590);
            this._btnRxParms.Name = "_btnRxParms";
            this._btnRxParms.Size = new System.Drawing.Size(180, 22);
            this._btnRxParms.Text = "RX Parameters";
            this._btnRxParms.UseVisualStyleBackColor = false;
            this._btnRxParms.Click += new System.EventHandler(this._btnGroupColor_Click);
            // 
            // _tabFilter
            // 
            this._tabFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tabFilter.Location = new System.Drawing.Point(196, 8);
            this._tabFilter.Name = "_tabFilter";
            this._tabFilter.Size = new System.Drawing.Size(580, 22);
            this._tabFilter.TabIndex = 5;
            this._tabFilter.SelectedIndexChanged += new System.EventHandler(this._tabFilter_SelectedIndexChanged);
            // 
            // _dgvLinkDetails
            // 
            this._dgvLinkDetails.AllowUserToAddRows = false;
            this._dgvLinkDetails.AllowUserToDeleteRows = false;
            this._dgvLinkDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dgvLinkDetails.ColumnCount = 2;
            this._dgvLinkDetails.Columns[0].HeaderText = "First";
            this._dgvLinkDetails.Columns[1].HeaderText = "Second";
            this._dgvLinkDetails.Columns[0].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._dgvLinkDetails.Columns[1].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._dgvLinkDetails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dgvLinkDetails.RowHeadersWidth = 260;
            this._dgvLinkDetails.Location = new System.Drawing.Point(196, 32);
            this._dgvLinkDetails.Name = "_dgvLinkDetails";
            this._dgvLinkDetails.Size = new System.Drawing.Size(580, 580);
            this._dgvLinkDetails.TabIndex = 6;
            this._dgvLinkDetails.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._dgvLinkDetails_CellValidating);
            // 
            // _btnRunLinkStudy
            // 
            this._btnRunLinkStudy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnRunLinkStudy.Location = new System.Drawing.Point(8, 622);
            this._btnRunLinkStudy.Name = "_btnRunLinkStudy";
            this._btnRunLinkStudy.Size = new System.Drawing.Size(120, 24);
            this._btnRunLinkStudy.TabIndex = 7;
            this._btnRunLinkStudy.Text = "Run Link Study";
            this._btnRunLinkStudy.Click += new System.EventHandler(this._btnRunLinkStudy_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Location = new System.Drawing.Point(536, 622);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 24);
            this._btnOK.TabIndex = 8;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.CausesValidation = false;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(618, 622);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 24);
            this._btnCancel.TabIndex = 9;
            this._btnCancel.Text = "Cancel";
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.CausesValidation = false;
            this._btnHelp.Location = new System.Drawing.Point(700, 622);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 24);
            this._btnHelp.TabIndex = 10;
            this._btnHelp.Text = "Help";
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // LinkDetailsDlg
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 654);
            this.Controls.Add(this._lblLinks);
            this.Controls.Add(this._lbLinkNames);
            this.Controls.Add(this._lblGroups);
            this.Controls.Add(this._lbcxLinkGroups);
            this.Controls.Add(this._lblDirection);
            this.Controls.Add(this._cmbLinkDirection);
            this.Controls.Add(this._lblPathLength);
            this.Controls.Add(this._nudPathLength);
            this.Controls.Add(this._lblAzimuth);
            this.Controls.Add(this._nudAzimuth);
            this.Controls.Add(this._btnSiteDetailsColor);
            this.Controls.Add(this._btnStudyOptionsColor);
            this.Controls.Add(this._btnTxAntennaColor);
            this.Controls.Add(this._btnTxParmsColor);
            this.Controls.Add(this._btnRxAntennaColor);
            this.Controls.Add(this._btnRxParms);
            this.Controls.Add(this._tabFilter);
            this.Controls.Add(this._dgvLinkDetails);
            this.Controls.Add(this._btnRunLinkStudy);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnHelp);
            this.Name = "LinkDetailsDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Details";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LinkDetailsDlg_FormClosing);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.LinkDetailsDlg_Validating);
            ((System.ComponentModel.ISupportInitialize)(this._dgvLinkDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudPathLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAzimuth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox _lbLinkNames;
        private System.Windows.Forms.CheckedListBox _lbcxLinkGroups;
        private System.Windows.Forms.ComboBox _cmbLinkDirection;
        private System.Windows.Forms.TabControl _tabFilter;
        private LinkDataGrid _dgvLinkDetails;
        private System.Windows.Forms.NumericUpDown _nudPathLength;
        private System.Windows.Forms.NumericUpDown _nudAzimuth;
        private System.Windows.Forms.Button _btnSiteDetailsColor;
        private System.Windows.Forms.Button _btnStudyOptionsColor;
        private System.Windows.Forms.Button _btnTxAntennaColor;
        private System.Windows.Forms.Button _btnTxParmsColor;
        private System.Windows.Forms.Button _btnRxAntennaColor;
        private System.Windows.Forms.Button _btnRxParms;
        private System.Windows.Forms.Button _btnRunLinkStudy;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnHelp;
        private System.Windows.Forms.Label _lblLinks;
        private System.Windows.Forms.Label _lblGroups;
        private System.Windows.Forms.Label _lblDirection;
        private System.Windows.Forms.Label _lblPathLength;
        private System.Windows.Forms.Label _lblAzimuth;
    }
}
