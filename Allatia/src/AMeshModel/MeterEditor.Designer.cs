namespace AMeshModel
{
    partial class MeterEditor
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
            this.label_Lat = new System.Windows.Forms.Label();
            this.label_Lng = new System.Windows.Forms.Label();
            this.num_Lng = new System.Windows.Forms.NumericUpDown();
            this.num_Lat = new System.Windows.Forms.NumericUpDown();
            this.cb_meterType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label_MeterID = new System.Windows.Forms.Label();
            this.tb_meterID = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.butsave = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.label_Router = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button_SetRouter = new System.Windows.Forms.Button();
            this.label_Multiple = new System.Windows.Forms.Label();
            this.tb_MeterLabel = new GroupEditTextBox();
            this.num_GroupAntennaHeight = new GroupEditNumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.num_Lng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Lat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_GroupAntennaHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Lat
            // 
            this.label_Lat.Location = new System.Drawing.Point(46, 40);
            this.label_Lat.Name = "label_Lat";
            this.label_Lat.Size = new System.Drawing.Size(53, 13);
            this.label_Lat.TabIndex = 3;
            this.label_Lat.Text = "Latitude:";
            this.label_Lat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Lng
            // 
            this.label_Lng.Location = new System.Drawing.Point(37, 66);
            this.label_Lng.Name = "label_Lng";
            this.label_Lng.Size = new System.Drawing.Size(62, 13);
            this.label_Lng.TabIndex = 4;
            this.label_Lng.Text = "Longitude:";
            this.label_Lng.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // num_Lng
            // 
            this.num_Lng.DecimalPlaces = 6;
            this.num_Lng.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.num_Lng.Location = new System.Drawing.Point(105, 64);
            this.num_Lng.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.num_Lng.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            this.num_Lng.Name = "num_Lng";
            this.num_Lng.Size = new System.Drawing.Size(86, 20);
            this.num_Lng.TabIndex = 10;
            this.num_Lng.Value = new decimal(new int[] { 123, 0, 0, -2147483648 });
            this.num_Lng.ValueChanged += new System.EventHandler(this.num_Lng_ValueChanged);
            // 
            // num_Lat
            // 
            this.num_Lat.DecimalPlaces = 6;
            this.num_Lat.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.num_Lat.Location = new System.Drawing.Point(105, 38);
            this.num_Lat.Maximum = new decimal(new int[] { 80, 0, 0, 0 });
            this.num_Lat.Minimum = new decimal(new int[] { 80, 0, 0, -2147483648 });
            this.num_Lat.Name = "num_Lat";
            this.num_Lat.Size = new System.Drawing.Size(87, 20);
            this.num_Lat.TabIndex = 9;
            this.num_Lat.Value = new decimal(new int[] { 44, 0, 0, 0 });
            this.num_Lat.ValueChanged += new System.EventHandler(this.num_Lat_ValueChanged);
            // 
            // cb_meterType
            // 
            this.cb_meterType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_meterType.FormattingEnabled = true;
            this.cb_meterType.Location = new System.Drawing.Point(105, 116);
            this.cb_meterType.Name = "cb_meterType";
            this.cb_meterType.Size = new System.Drawing.Size(289, 21);
            this.cb_meterType.TabIndex = 11;
            this.cb_meterType.SelectedIndexChanged += new System.EventHandler(this.cb_meterType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(30, 119);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Meter Type:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_MeterID
            // 
            this.label_MeterID.Location = new System.Drawing.Point(43, 15);
            this.label_MeterID.Name = "label_MeterID";
            this.label_MeterID.Size = new System.Drawing.Size(56, 13);
            this.label_MeterID.TabIndex = 13;
            this.label_MeterID.Text = "Meter ID:";
            this.label_MeterID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tb_meterID
            // 
            this.tb_meterID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_meterID.Location = new System.Drawing.Point(105, 12);
            this.tb_meterID.Name = "tb_meterID";
            this.tb_meterID.Size = new System.Drawing.Size(289, 20);
            this.tb_meterID.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(29, 146);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Meter Label:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 174);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Assigned Router:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(316, 458);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // butsave
            // 
            this.butsave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butsave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butsave.Location = new System.Drawing.Point(235, 458);
            this.butsave.Name = "butsave";
            this.butsave.Size = new System.Drawing.Size(75, 23);
            this.butsave.TabIndex = 21;
            this.butsave.Text = "Save";
            this.butsave.UseVisualStyleBackColor = true;
            this.butsave.Click += new System.EventHandler(this.butsave_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 92);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Antenna Height:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(12, 201);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(382, 251);
            this.dataGridView.TabIndex = 27;
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            // 
            // label_Router
            // 
            this.label_Router.AutoSize = true;
            this.label_Router.Location = new System.Drawing.Point(105, 174);
            this.label_Router.Name = "label_Router";
            this.label_Router.Size = new System.Drawing.Size(16, 13);
            this.label_Router.TabIndex = 30;
            this.label_Router.Text = "...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(197, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "meters";
            // 
            // button_SetRouter
            // 
            this.button_SetRouter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SetRouter.Location = new System.Drawing.Point(319, 169);
            this.button_SetRouter.Name = "button_SetRouter";
            this.button_SetRouter.Size = new System.Drawing.Size(75, 23);
            this.button_SetRouter.TabIndex = 32;
            this.button_SetRouter.Text = "Set router";
            this.button_SetRouter.UseVisualStyleBackColor = true;
            this.button_SetRouter.Click += new System.EventHandler(this.button_SetRouter_Click);
            // 
            // label_Multiple
            // 
            this.label_Multiple.AutoSize = true;
            this.label_Multiple.Location = new System.Drawing.Point(105, 15);
            this.label_Multiple.Name = "label_Multiple";
            this.label_Multiple.Size = new System.Drawing.Size(48, 13);
            this.label_Multiple.TabIndex = 33;
            this.label_Multiple.Text = "(multiple)";
            // 
            // tb_MeterLabel
            // 
            this.tb_MeterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_MeterLabel.IsMixed = false;
            this.tb_MeterLabel.Location = new System.Drawing.Point(105, 143);
            this.tb_MeterLabel.Name = "tb_MeterLabel";
            this.tb_MeterLabel.Size = new System.Drawing.Size(289, 20);
            this.tb_MeterLabel.TabIndex = 29;
            // 
            // num_GroupAntennaHeight
            // 
            this.num_GroupAntennaHeight.DecimalPlaces = 1;
            this.num_GroupAntennaHeight.IsMixed = false;
            this.num_GroupAntennaHeight.Location = new System.Drawing.Point(105, 90);
            this.num_GroupAntennaHeight.Name = "num_GroupAntennaHeight";
            this.num_GroupAntennaHeight.Size = new System.Drawing.Size(86, 20);
            this.num_GroupAntennaHeight.TabIndex = 28;
            this.num_GroupAntennaHeight.ValueChanged += new System.EventHandler(this.num_GroupAntennaHeight_ValueChanged);
            // 
            // MeterEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 493);
            this.Controls.Add(this.button_SetRouter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_Router);
            this.Controls.Add(this.tb_MeterLabel);
            this.Controls.Add(this.num_GroupAntennaHeight);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.butsave);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tb_meterID);
            this.Controls.Add(this.label_MeterID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cb_meterType);
            this.Controls.Add(this.num_Lng);
            this.Controls.Add(this.num_Lat);
            this.Controls.Add(this.label_Lng);
            this.Controls.Add(this.label_Lat);
            this.Controls.Add(this.label_Multiple);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "MeterEditor";
            this.Text = "Meter Editor";
            this.Load += new System.EventHandler(this.MeterEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num_Lng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Lat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_GroupAntennaHeight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_Lat;
        private System.Windows.Forms.Label label_Lng;
        private System.Windows.Forms.NumericUpDown num_Lng;
        private System.Windows.Forms.NumericUpDown num_Lat;
        private System.Windows.Forms.ComboBox cb_meterType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_MeterID;
        private System.Windows.Forms.TextBox tb_meterID;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butsave;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DataGridView dataGridView;
        private GroupEditNumericUpDown num_GroupAntennaHeight;
        private GroupEditTextBox tb_MeterLabel;
        private System.Windows.Forms.Label label_Router;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_SetRouter;
        private System.Windows.Forms.Label label_Multiple;
    }
}
