namespace BraleVio
{
    partial class LocateDialog
    {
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
            this.components = new System.ComponentModel.Container();
            this.tb_locate = new System.Windows.Forms.TabControl();
            this.pg_site = new System.Windows.Forms.TabPage();
            this.combo_site = new System.Windows.Forms.ComboBox();
            this.pg_sector = new System.Windows.Forms.TabPage();
            this.combo_sector = new System.Windows.Forms.ComboBox();
            this.pg_link = new System.Windows.Forms.TabPage();
            this.combo_link = new System.Windows.Forms.ComboBox();
            this.lv_link = new System.Windows.Forms.ListView();
            this.pg_cpe = new System.Windows.Forms.TabPage();
            this.combo_cpe = new System.Windows.Forms.ComboBox();
            this.pg_building = new System.Windows.Forms.TabPage();
            this.combo_building = new System.Windows.Forms.ComboBox();
            this.pg_Meters = new System.Windows.Forms.TabPage();
            this.combo_Meters = new System.Windows.Forms.ComboBox();
            this.dgv_Meters = new System.Windows.Forms.DataGridView();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataSet1 = new System.Data.DataSet();
            this.bt_locate = new System.Windows.Forms.Button();
            this.bt_edit = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cb_SortByDistance = new System.Windows.Forms.CheckBox();
            this.tb_locate.SuspendLayout();
            this.pg_site.SuspendLayout();
            this.pg_sector.SuspendLayout();
            this.pg_link.SuspendLayout();
            this.pg_cpe.SuspendLayout();
            this.pg_building.SuspendLayout();
            this.pg_Meters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Meters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_locate
            // 
            this.tb_locate.Controls.Add(this.pg_site);
            this.tb_locate.Controls.Add(this.pg_sector);
            this.tb_locate.Controls.Add(this.pg_link);
            this.tb_locate.Controls.Add(this.pg_cpe);
            this.tb_locate.Controls.Add(this.pg_building);
            this.tb_locate.Controls.Add(this.pg_Meters);
            this.tb_locate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_locate.Location = new System.Drawing.Point(0, 0);
            this.tb_locate.Name = "tb_locate";
            this.tb_locate.SelectedIndex = 0;
            this.tb_locate.Size = new System.Drawing.Size(279, 243);
            this.tb_locate.TabIndex = 0;
            this.tb_locate.SelectedIndexChanged += new System.EventHandler(this.tb_locate_SelectedIndexChanged);
            // 
            // pg_site
            // 
            this.pg_site.Controls.Add(this.combo_site);
            this.pg_site.Location = new System.Drawing.Point(4, 22);
            this.pg_site.Name = "pg_site";
            this.pg_site.Padding = new System.Windows.Forms.Padding(3);
            this.pg_site.Size = new System.Drawing.Size(271, 217);
            this.pg_site.TabIndex = 0;
            this.pg_site.Text = "Site";
            this.pg_site.UseVisualStyleBackColor = true;
            // 
            // combo_site
            // 
            this.combo_site.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.combo_site.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.combo_site.FormattingEnabled = true;
            this.combo_site.Location = new System.Drawing.Point(3, 3);
            this.combo_site.Name = "combo_site";
            this.combo_site.Size = new System.Drawing.Size(264, 214);
            this.combo_site.TabIndex = 2;
            // 
            // pg_sector
            // 
            this.pg_sector.Controls.Add(this.combo_sector);
            this.pg_sector.Location = new System.Drawing.Point(4, 22);
            this.pg_sector.Name = "pg_sector";
            this.pg_sector.Padding = new System.Windows.Forms.Padding(3);
            this.pg_sector.Size = new System.Drawing.Size(271, 217);
            this.pg_sector.TabIndex = 1;
            this.pg_sector.Text = "Sector";
            this.pg_sector.UseVisualStyleBackColor = true;
            // 
            // combo_sector
            // 
            this.combo_sector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.combo_sector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.combo_sector.FormattingEnabled = true;
            this.combo_sector.Location = new System.Drawing.Point(3, 3);
            this.combo_sector.Name = "combo_sector";
            this.combo_sector.Size = new System.Drawing.Size(265, 211);
            this.combo_sector.TabIndex = 0;
            // 
            // pg_link
            // 
            this.pg_link.Controls.Add(this.combo_link);
            this.pg_link.Controls.Add(this.lv_link);
            this.pg_link.Location = new System.Drawing.Point(4, 22);
            this.pg_link.Name = "pg_link";
            this.pg_link.Padding = new System.Windows.Forms.Padding(3);
            this.pg_link.Size = new System.Drawing.Size(271, 217);
            this.pg_link.TabIndex = 2;
            this.pg_link.Text = "Link";
            this.pg_link.UseVisualStyleBackColor = true;
            // 
            // combo_link
            // 
            this.combo_link.Dock = System.Windows.Forms.DockStyle.Fill;
            this.combo_link.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.combo_link.FormattingEnabled = true;
            this.combo_link.Location = new System.Drawing.Point(3, 3);
            this.combo_link.Name = "combo_link";
            this.combo_link.Size = new System.Drawing.Size(265, 211);
            this.combo_link.TabIndex = 1;
            // 
            // lv_link
            // 
            this.lv_link.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_link.Location = new System.Drawing.Point(3, 3);
            this.lv_link.Name = "lv_link";
            this.lv_link.Size = new System.Drawing.Size(265, 211);
            this.lv_link.TabIndex = 0;
            this.lv_link.UseCompatibleStateImageBehavior = false;
            // 
            // pg_cpe
            // 
            this.pg_cpe.Controls.Add(this.combo_cpe);
            this.pg_cpe.Location = new System.Drawing.Point(4, 22);
            this.pg_cpe.Name = "pg_cpe";
            this.pg_cpe.Padding = new System.Windows.Forms.Padding(3);
            this.pg_cpe.Size = new System.Drawing.Size(271, 217);
            this.pg_cpe.TabIndex = 3;
            this.pg_cpe.Text = "CPE";
            this.pg_cpe.UseVisualStyleBackColor = true;
            // 
            // combo_cpe
            // 
            this.combo_cpe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.combo_cpe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.combo_cpe.FormattingEnabled = true;
            this.combo_cpe.Location = new System.Drawing.Point(3, 3);
            this.combo_cpe.Name = "combo_cpe";
            this.combo_cpe.Size = new System.Drawing.Size(265, 211);
            this.combo_cpe.TabIndex = 0;
            // 
            // pg_building
            // 
            this.pg_building.Controls.Add(this.combo_building);
            this.pg_building.Location = new System.Drawing.Point(4, 22);
            this.pg_building.Name = "pg_building";
            this.pg_building.Padding = new System.Windows.Forms.Padding(3);
            this.pg_building.Size = new System.Drawing.Size(271, 217);
            this.pg_building.TabIndex = 4;
            this.pg_building.Text = "Building";
            this.pg_building.UseVisualStyleBackColor = true;
            // 
            // combo_building
            // 
            this.combo_building.Dock = System.Windows.Forms.DockStyle.Fill;
            this.combo_building.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.combo_building.FormattingEnabled = true;
            this.combo_building.Location = new System.Drawing.Point(3, 3);
            this.combo_building.Name = "combo_building";
            this.combo_building.Size = new System.Drawing.Size(265, 211);
            this.combo_building.TabIndex = 0;
            // 
            // pg_Meters
            // 
            this.pg_Meters.Controls.Add(this.combo_Meters);
            this.pg_Meters.Controls.Add(this.dgv_Meters);
            this.pg_Meters.Location = new System.Drawing.Point(4, 22);
            this.pg_Meters.Name = "pg_Meters";
            this.pg_Meters.Padding = new System.Windows.Forms.Padding(3);
            this.pg_Meters.Size = new System.Drawing.Size(271, 217);
            this.pg_Meters.TabIndex = 5;
            this.pg_Meters.Text = "Meter";
            this.pg_Meters.UseVisualStyleBackColor = true;
            // 
            // combo_Meters
            // 
            this.combo_Meters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.combo_Meters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.combo_Meters.FormattingEnabled = true;
            this.combo_Meters.Location = new System.Drawing.Point(3, 3);
            this.combo_Meters.Name = "combo_Meters";
            this.combo_Meters.Size = new System.Drawing.Size(265, 211);
            this.combo_Meters.TabIndex = 1;
            // 
            // dgv_Meters
            // 
            this.dgv_Meters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Meters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Meters.ColumnHeadersVisible = false;
            this.dgv_Meters.Location = new System.Drawing.Point(3, 3);
            this.dgv_Meters.MultiSelect = false;
            this.dgv_Meters.Name = "dgv_Meters";
            this.dgv_Meters.RowHeadersVisible = false;
            this.dgv_Meters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Meters.Size = new System.Drawing.Size(78, 50);
            this.dgv_Meters.TabIndex = 0;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = this.dataSet1;
            this.bindingSource1.Position = 0;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.EnforceConstraints = false;
            // 
            // bt_locate
            // 
            this.bt_locate.Location = new System.Drawing.Point(23, 10);
            this.bt_locate.Name = "bt_locate";
            this.bt_locate.Size = new System.Drawing.Size(75, 23);
            this.bt_locate.TabIndex = 1;
            this.bt_locate.Text = "Locate";
            this.bt_locate.UseVisualStyleBackColor = true;
            this.bt_locate.Click += new System.EventHandler(this.bt_locate_Click);
            // 
            // bt_edit
            // 
            this.bt_edit.Location = new System.Drawing.Point(104, 10);
            this.bt_edit.Name = "bt_edit";
            this.bt_edit.Size = new System.Drawing.Size(75, 23);
            this.bt_edit.TabIndex = 2;
            this.bt_edit.Text = "Edit";
            this.bt_edit.UseVisualStyleBackColor = true;
            this.bt_edit.Click += new System.EventHandler(this.bt_edit_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.CausesValidation = false;
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(185, 10);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_cancel.TabIndex = 3;
            this.bt_cancel.Text = "Cancel";
            this.bt_cancel.UseVisualStyleBackColor = true;
            this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.bt_cancel);
            this.panel1.Controls.Add(this.bt_edit);
            this.panel1.Controls.Add(this.bt_locate);
            this.panel1.Location = new System.Drawing.Point(7, 280);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(276, 41);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.tb_locate);
            this.panel2.Location = new System.Drawing.Point(4, 35);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(279, 243);
            this.panel2.TabIndex = 2;
            // 
            // cb_SortByDistance
            // 
            this.cb_SortByDistance.AutoSize = true;
            this.cb_SortByDistance.Location = new System.Drawing.Point(12, 12);
            this.cb_SortByDistance.Name = "cb_SortByDistance";
            this.cb_SortByDistance.Size = new System.Drawing.Size(102, 17);
            this.cb_SortByDistance.TabIndex = 3;
            this.cb_SortByDistance.Text = "Sort by distance";
            this.cb_SortByDistance.UseVisualStyleBackColor = true;
            this.cb_SortByDistance.CheckedChanged += new System.EventHandler(this._ckbSortByDistance_CheckedChanged);
            // 
            // LocateDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 323);
            this.Controls.Add(this.cb_SortByDistance);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "LocateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Locate Dialog";
            this.Load += new System.EventHandler(this.LocateDialog_Load);
            this.tb_locate.ResumeLayout(false);
            this.pg_site.ResumeLayout(false);
            this.pg_sector.ResumeLayout(false);
            this.pg_link.ResumeLayout(false);
            this.pg_cpe.ResumeLayout(false);
            this.pg_building.ResumeLayout(false);
            this.pg_Meters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Meters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl tb_locate;
        private System.Windows.Forms.TabPage pg_sector;
        private System.Windows.Forms.Button bt_locate;
        private System.Windows.Forms.Button bt_edit;
        private System.Windows.Forms.Button bt_cancel;
        private System.Windows.Forms.TabPage pg_link;
        private System.Windows.Forms.TabPage pg_cpe;
        private System.Windows.Forms.ListView lv_link;
        private System.Data.DataSet dataSet1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.TabPage pg_site;
        private System.Windows.Forms.ComboBox combo_sector;
        private System.Windows.Forms.ComboBox combo_link;
        private System.Windows.Forms.ComboBox combo_cpe;
        private System.Windows.Forms.ComboBox combo_site;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabPage pg_building;
        private System.Windows.Forms.ComboBox combo_building;
        private System.Windows.Forms.CheckBox cb_SortByDistance;
        private System.Windows.Forms.TabPage pg_Meters;
        private System.Windows.Forms.DataGridView dgv_Meters;
        private System.Windows.Forms.ComboBox combo_Meters;
    }
}
