namespace AMeshModel
{
    partial class SpecifyEquipmentDlg
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnHelp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnBrowseAdditional;
        private System.Windows.Forms.Button _btnEditTypes;
        private System.Windows.Forms.TextBox _tbMeterPointsFile;
        private System.Windows.Forms.Button _btnCreateLocations;
        private System.Windows.Forms.Button _btnSelectAntennas;
        private System.Windows.Forms.OpenFileDialog _ofdBrowse;
        private System.Windows.Forms.Button butConsistencyCheck;
        private System.Windows.Forms.Button ImportLocationsButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button butClutterToMeterType;
        private System.Windows.Forms.Button butSabToMeterType;
        private System.Windows.Forms.GroupBox groupBox1;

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
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnBrowseAdditional = new System.Windows.Forms.Button();
            this._btnEditTypes = new System.Windows.Forms.Button();
            this._tbMeterPointsFile = new System.Windows.Forms.TextBox();
            this._btnCreateLocations = new System.Windows.Forms.Button();
            this._btnSelectAntennas = new System.Windows.Forms.Button();
            this._ofdBrowse = new System.Windows.Forms.OpenFileDialog();
            this.butConsistencyCheck = new System.Windows.Forms.Button();
            this.ImportLocationsButton = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.butClutterToMeterType = new System.Windows.Forms.Button();
            this.butSabToMeterType = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Location = new System.Drawing.Point(306, 203);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(387, 203);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "C&ancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(468, 203);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 2;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 147);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(176, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Small Cell/Meters Locations List file:";
            // 
            // btnBrowseAdditional
            // 
            this.btnBrowseAdditional.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseAdditional.Location = new System.Drawing.Point(443, 140);
            this.btnBrowseAdditional.Name = "btnBrowseAdditional";
            this.btnBrowseAdditional.Size = new System.Drawing.Size(100, 23);
            this.btnBrowseAdditional.TabIndex = 6;
            this.btnBrowseAdditional.Text = "Browse...";
            this.btnBrowseAdditional.UseVisualStyleBackColor = true;
            this.btnBrowseAdditional.Click += new System.EventHandler(this._btnBrowseFile_Click);
            // 
            // _btnEditTypes
            // 
            this._btnEditTypes.Location = new System.Drawing.Point(12, 99);
            this._btnEditTypes.Name = "_btnEditTypes";
            this._btnEditTypes.Size = new System.Drawing.Size(271, 23);
            this._btnEditTypes.TabIndex = 5;
            this._btnEditTypes.Text = "Edit small cell/meter types";
            this._btnEditTypes.UseVisualStyleBackColor = true;
            this._btnEditTypes.Click += new System.EventHandler(this._btnEditTypes_Click);
            // 
            // _tbMeterPointsFile
            // 
            this._tbMeterPointsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._tbMeterPointsFile.Location = new System.Drawing.Point(12, 173);
            this._tbMeterPointsFile.Name = "_tbMeterPointsFile";
            this._tbMeterPointsFile.Size = new System.Drawing.Size(531, 20);
            this._tbMeterPointsFile.TabIndex = 4;
            // 
            // _btnCreateLocations
            // 
            this._btnCreateLocations.Location = new System.Drawing.Point(12, 12);
            this._btnCreateLocations.Name = "_btnCreateLocations";
            this._btnCreateLocations.Size = new System.Drawing.Size(271, 23);
            this._btnCreateLocations.TabIndex = 8;
            this._btnCreateLocations.Text = "Create small cell/meter locations list";
            this._btnCreateLocations.UseVisualStyleBackColor = true;
            this._btnCreateLocations.Click += new System.EventHandler(this._btnCreateLocations_Click);
            // 
            // _btnSelectAntennas
            // 
            this._btnSelectAntennas.Location = new System.Drawing.Point(12, 70);
            this._btnSelectAntennas.Name = "_btnSelectAntennas";
            this._btnSelectAntennas.Size = new System.Drawing.Size(271, 23);
            this._btnSelectAntennas.TabIndex = 10;
            this._btnSelectAntennas.Text = "Select directional antennas for small cells/meters";
            this._btnSelectAntennas.UseVisualStyleBackColor = true;
            this._btnSelectAntennas.Click += new System.EventHandler(this._btnSelectAntennas_Click);
            // 
            // _ofdBrowse
            // 
            this._ofdBrowse.CheckFileExists = false;
            // 
            // butConsistencyCheck
            // 
            this.butConsistencyCheck.Location = new System.Drawing.Point(6, 77);
            this.butConsistencyCheck.Name = "butConsistencyCheck";
            this.butConsistencyCheck.Size = new System.Drawing.Size(233, 23);
            this.butConsistencyCheck.TabIndex = 11;
            this.butConsistencyCheck.Text = "Consistency check for types and locations";
            this.butConsistencyCheck.UseVisualStyleBackColor = true;
            this.butConsistencyCheck.Click += new System.EventHandler(this.butConsistencyCheck_Click);
            // 
            // ImportLocationsButton
            // 
            this.ImportLocationsButton.Location = new System.Drawing.Point(12, 41);
            this.ImportLocationsButton.Name = "ImportLocationsButton";
            this.ImportLocationsButton.Size = new System.Drawing.Size(271, 23);
            this.ImportLocationsButton.TabIndex = 12;
            this.ImportLocationsButton.Text = "Import small cell/meter locations list";
            this.ImportLocationsButton.UseVisualStyleBackColor = true;
            this.ImportLocationsButton.Click += new System.EventHandler(this.ImportLocationsButton_Click);
            // 
            // butClutterToMeterType
            // 
            this.butClutterToMeterType.Location = new System.Drawing.Point(6, 19);
            this.butClutterToMeterType.Name = "butClutterToMeterType";
            this.butClutterToMeterType.Size = new System.Drawing.Size(233, 23);
            this.butClutterToMeterType.TabIndex = 11;
            this.butClutterToMeterType.Text = "Map clutter type to small cell/meter type";
            this.butClutterToMeterType.UseVisualStyleBackColor = true;
            this.butClutterToMeterType.Click += new System.EventHandler(this.butClutterToMeterType_Click);
            // 
            // butSabToMeterType
            // 
            this.butSabToMeterType.Location = new System.Drawing.Point(6, 48);
            this.butSabToMeterType.Name = "butSabToMeterType";
            this.butSabToMeterType.Size = new System.Drawing.Size(233, 23);
            this.butSabToMeterType.TabIndex = 11;
            this.butSabToMeterType.Text = "Map service area to small cell/meter type";
            this.butSabToMeterType.UseVisualStyleBackColor = true;
            this.butSabToMeterType.Click += new System.EventHandler(this.butSabToMeterType_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.butClutterToMeterType);
            this.groupBox1.Controls.Add(this.butSabToMeterType);
            this.groupBox1.Controls.Add(this.butConsistencyCheck);
            this.groupBox1.Location = new System.Drawing.Point(298, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(245, 108);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tools";
            // 
            // SpecifyEquipmentDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 238);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ImportLocationsButton);
            this.Controls.Add(this._btnEditTypes);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this.btnBrowseAdditional);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._tbMeterPointsFile);
            this.Controls.Add(this._btnSelectAntennas);
            this.Controls.Add(this._btnCreateLocations);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SpecifyEquipmentDlg";
            this.ShowInTaskbar = false;
            this.Text = "Specify Small Cell/Meter Equipment";
            this.Load += new System.EventHandler(this.SpecifyEquipmentDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
