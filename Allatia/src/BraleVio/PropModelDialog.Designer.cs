namespace BraleVio
{
    partial class PropModelDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBox_system;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBox_frequency;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox comboBox_service;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comboBox_units;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox comboBox_other;
        private System.Windows.Forms.Label label_model;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label label_margin;






        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox_system = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBox_frequency = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.comboBox_service = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.comboBox_units = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.comboBox_other = new System.Windows.Forms.ComboBox();
            this.label_model = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.label_margin = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox_system);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(173, 160);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Type of System";
            // 
            // comboBox_system
            // 
            this.comboBox_system.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBox_system.FormattingEnabled = true;
            this.comboBox_system.Items.AddRange(new object[] {
            "Cellular/SMR",
            "Fixed Broadband",
            "Broadcast",
            "LandMobile",
            "Wirelsee Data/Unlicensed",
            "Point-to-point/Microwave",
            "Other"});
            this.comboBox_system.Location = new System.Drawing.Point(6, 19);
            this.comboBox_system.Name = "comboBox_system";
            this.comboBox_system.Size = new System.Drawing.Size(161, 137);
            this.comboBox_system.TabIndex = 0;
            this.comboBox_system.SelectedIndexChanged += new System.EventHandler(this.comboBox_system_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox_frequency);
            this.groupBox2.Location = new System.Drawing.Point(191, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 160);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Frequency Range";
            // 
            // comboBox_frequency
            // 
            this.comboBox_frequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBox_frequency.FormattingEnabled = true;
            this.comboBox_frequency.Items.AddRange(new object[] {
            "30 - 100 MHz",
            "100 - 800 MHz",
            "800 - 1000 MHz",
            "1.0 - 1.5 GHz",
            "1.5 - 2.0 GHz",
            "2.0 - 6.0 GHz",
            "6 - 60 GHz",
            "60 - 100 GHz"});
            this.comboBox_frequency.Location = new System.Drawing.Point(6, 17);
            this.comboBox_frequency.Name = "comboBox_frequency";
            this.comboBox_frequency.Size = new System.Drawing.Size(188, 137);
            this.comboBox_frequency.TabIndex = 0;
            this.comboBox_frequency.SelectedIndexChanged += new System.EventHandler(this.comboBox_frequency_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.comboBox_service);
            this.groupBox3.Location = new System.Drawing.Point(397, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(189, 160);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Type of Service Area";
            // 
            // comboBox_service
            // 
            this.comboBox_service.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBox_service.FormattingEnabled = true;
            this.comboBox_service.Items.AddRange(new object[] {
            "Rural/Open",
            "Suburban",
            "Indoor",
            "Urban",
            "Microcell"});
            this.comboBox_service.Location = new System.Drawing.Point(6, 19);
            this.comboBox_service.Name = "comboBox_service";
            this.comboBox_service.Size = new System.Drawing.Size(166, 137);
            this.comboBox_service.TabIndex = 0;
            this.comboBox_service.SelectedIndexChanged += new System.EventHandler(this.comboBox_service_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comboBox_units);
            this.groupBox4.Location = new System.Drawing.Point(12, 178);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(173, 128);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Type of Remote Units";
            // 
            // comboBox_units
            // 
            this.comboBox_units.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBox_units.FormattingEnabled = true;
            this.comboBox_units.Items.AddRange(new object[] {
            "Fixed <= 2 meter AGL",
            "Mobile",
            "Fixed > 2 meter AGL"});
            this.comboBox_units.Location = new System.Drawing.Point(6, 19);
            this.comboBox_units.Name = "comboBox_units";
            this.comboBox_units.Size = new System.Drawing.Size(161, 98);
            this.comboBox_units.TabIndex = 0;
            this.comboBox_units.SelectedIndexChanged += new System.EventHandler(this.comboBox_units_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.comboBox_other);
            this.groupBox5.Location = new System.Drawing.Point(197, 178);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(389, 128);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Other Parameters";
            // 
            // comboBox_other
            // 
            this.comboBox_other.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBox_other.FormattingEnabled = true;
            this.comboBox_other.Items.AddRange(new object[] {
            "Fast/Simple Empirical Model",
            "Site-Specific Physical Model"});
            this.comboBox_other.Location = new System.Drawing.Point(6, 19);
            this.comboBox_other.Name = "comboBox_other";
            this.comboBox_other.Size = new System.Drawing.Size(182, 98);
            this.comboBox_other.TabIndex = 0;
            this.comboBox_other.SelectedIndexChanged += new System.EventHandler(this.comboBox_other_SelectedIndexChanged);
            // 
            // label_model
            // 
            this.label_model.AutoSize = true;
            this.label_model.Location = new System.Drawing.Point(15, 321);
            this.label_model.Name = "label_model";
            this.label_model.Size = new System.Drawing.Size(273, 13);
            this.label_model.TabIndex = 5;
            this.label_model.Text = "Suggested Model: Please Select Required Choices First.";
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(347, 345);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(150, 23);
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "Accept Suggested Model";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(503, 345);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label_margin
            // 
            this.label_margin.AutoSize = true;
            this.label_margin.Location = new System.Drawing.Point(367, 321);
            this.label_margin.Name = "label_margin";
            this.label_margin.Size = new System.Drawing.Size(0, 13);
            this.label_margin.TabIndex = 8;
            // 
            // PropModelDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 380);
            this.Controls.Add(this.label_margin);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this.label_model);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "PropModelDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Propagation Model Suggestion Dialog";
            this.Load += new System.EventHandler(this.PropModelDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
