namespace AMeshModel
{
    partial class LinkRedundancyStyleReport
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
            this.numHopDepth = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cx_runEntire = new System.Windows.Forms.CheckBox();
            this.cx_uTXi = new System.Windows.Forms.CheckBox();
            this.cx_useMeterI = new System.Windows.Forms.CheckBox();
            this.cx_useCSV = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numMaxRouters = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cx_show_hop_count = new System.Windows.Forms.CheckBox();
            this.cx_show_meter_label = new System.Windows.Forms.CheckBox();
            this.cx_show_num_cuts = new System.Windows.Forms.CheckBox();
            this.cx_show_min_parent_num = new System.Windows.Forms.CheckBox();
            this.cx_show_worst = new System.Windows.Forms.CheckBox();
            this.cx_uncon_report = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cx_report_in_increasing_hop = new System.Windows.Forms.CheckBox();
            this.cx_show_hop_per_link = new System.Windows.Forms.CheckBox();
            this.cx_show_meter_type_link = new System.Windows.Forms.CheckBox();
            this.cx_show_cut_point_link = new System.Windows.Forms.CheckBox();
            this.cx_show_parent_count_link = new System.Windows.Forms.CheckBox();
            this.cx_show_last_signal_link = new System.Windows.Forms.CheckBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCAN = new System.Windows.Forms.Button();
            this.butHelp = new System.Windows.Forms.Button();
            this.cx_makeHeader = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numHopDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouters)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // numHopDepth
            // 
            this.numHopDepth.Location = new System.Drawing.Point(376, 36);
            this.numHopDepth.Name = "numHopDepth";
            this.numHopDepth.Size = new System.Drawing.Size(120, 20);
            this.numHopDepth.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(302, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Hop Depth";
            // 
            // cx_runEntire
            // 
            this.cx_runEntire.AutoSize = true;
            this.cx_runEntire.Location = new System.Drawing.Point(230, 10);
            this.cx_runEntire.Name = "cx_runEntire";
            this.cx_runEntire.Size = new System.Drawing.Size(246, 17);
            this.cx_runEntire.TabIndex = 2;
            this.cx_runEntire.Text = "Report on Entire system(using inter router links)";
            this.cx_runEntire.UseVisualStyleBackColor = true;
            // 
            // cx_uTXi
            // 
            this.cx_uTXi.AutoSize = true;
            this.cx_uTXi.Location = new System.Drawing.Point(6, 19);
            this.cx_uTXi.Name = "cx_uTXi";
            this.cx_uTXi.Size = new System.Drawing.Size(139, 17);
            this.cx_uTXi.TabIndex = 3;
            this.cx_uTXi.Text = "use ID  for Tx( vs name)";
            this.cx_uTXi.UseVisualStyleBackColor = true;
            // 
            // cx_useMeterI
            // 
            this.cx_useMeterI.AutoSize = true;
            this.cx_useMeterI.Location = new System.Drawing.Point(23, 62);
            this.cx_useMeterI.Name = "cx_useMeterI";
            this.cx_useMeterI.Size = new System.Drawing.Size(165, 17);
            this.cx_useMeterI.TabIndex = 4;
            this.cx_useMeterI.Text = "Use meter index ( vs meter id)";
            this.cx_useMeterI.UseVisualStyleBackColor = true;
            // 
            // cx_useCSV
            // 
            this.cx_useCSV.AutoSize = true;
            this.cx_useCSV.Location = new System.Drawing.Point(24, 12);
            this.cx_useCSV.Name = "cx_useCSV";
            this.cx_useCSV.Size = new System.Drawing.Size(101, 17);
            this.cx_useCSV.TabIndex = 5;
            this.cx_useCSV.Text = "Use CSV format";
            this.cx_useCSV.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(243, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Max Routers To Report";
            // 
            // numMaxRouters
            // 
            this.numMaxRouters.Location = new System.Drawing.Point(376, 65);
            this.numMaxRouters.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxRouters.Name = "numMaxRouters";
            this.numMaxRouters.Size = new System.Drawing.Size(120, 20);
            this.numMaxRouters.TabIndex = 6;
            this.numMaxRouters.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cx_show_hop_count);
            this.groupBox1.Controls.Add(this.cx_show_meter_label);
            this.groupBox1.Controls.Add(this.cx_show_num_cuts);
            this.groupBox1.Controls.Add(this.cx_show_min_parent_num);
            this.groupBox1.Controls.Add(this.cx_show_worst);
            this.groupBox1.Controls.Add(this.cx_uTXi);
            this.groupBox1.Location = new System.Drawing.Point(17, 108);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(203, 182);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Chain statistics";
            // 
            // cx_show_hop_count
            // 
            this.cx_show_hop_count.AutoSize = true;
            this.cx_show_hop_count.Location = new System.Drawing.Point(6, 130);
            this.cx_show_hop_count.Name = "cx_show_hop_count";
            this.cx_show_hop_count.Size = new System.Drawing.Size(104, 17);
            this.cx_show_hop_count.TabIndex = 13;
            this.cx_show_hop_count.Text = "Show hop count";
            this.cx_show_hop_count.UseVisualStyleBackColor = true;
            // 
            // cx_show_meter_label
            // 
            this.cx_show_meter_label.AutoSize = true;
            this.cx_show_meter_label.Location = new System.Drawing.Point(6, 107);
            this.cx_show_meter_label.Name = "cx_show_meter_label";
            this.cx_show_meter_label.Size = new System.Drawing.Size(107, 17);
            this.cx_show_meter_label.TabIndex = 10;
            this.cx_show_meter_label.Text = "Show meter label";
            this.cx_show_meter_label.UseVisualStyleBackColor = true;
            // 
            // cx_show_num_cuts
            // 
            this.cx_show_num_cuts.AutoSize = true;
            this.cx_show_num_cuts.Location = new System.Drawing.Point(6, 85);
            this.cx_show_num_cuts.Name = "cx_show_num_cuts";
            this.cx_show_num_cuts.Size = new System.Drawing.Size(147, 17);
            this.cx_show_num_cuts.TabIndex = 9;
            this.cx_show_num_cuts.Text = "Show number of cut point";
            this.cx_show_num_cuts.UseVisualStyleBackColor = true;
            // 
            // cx_show_min_parent_num
            // 
            this.cx_show_min_parent_num.AutoSize = true;
            this.cx_show_min_parent_num.Location = new System.Drawing.Point(6, 63);
            this.cx_show_min_parent_num.Name = "cx_show_min_parent_num";
            this.cx_show_min_parent_num.Size = new System.Drawing.Size(135, 17);
            this.cx_show_min_parent_num.TabIndex = 8;
            this.cx_show_min_parent_num.Text = "Show min parent count";
            this.cx_show_min_parent_num.UseVisualStyleBackColor = true;
            // 
            // cx_show_worst
            // 
            this.cx_show_worst.AutoSize = true;
            this.cx_show_worst.Location = new System.Drawing.Point(6, 41);
            this.cx_show_worst.Name = "cx_show_worst";
            this.cx_show_worst.Size = new System.Drawing.Size(111, 17);
            this.cx_show_worst.TabIndex = 6;
            this.cx_show_worst.Text = "Show worst signal";
            this.cx_show_worst.UseVisualStyleBackColor = true;
            // 
            // cx_uncon_report
            // 
            this.cx_uncon_report.AutoSize = true;
            this.cx_uncon_report.Location = new System.Drawing.Point(23, 85);
            this.cx_uncon_report.Name = "cx_uncon_report";
            this.cx_uncon_report.Size = new System.Drawing.Size(158, 17);
            this.cx_uncon_report.TabIndex = 11;
            this.cx_uncon_report.Text = "Report unconnected meters";
            this.cx_uncon_report.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cx_report_in_increasing_hop);
            this.groupBox2.Controls.Add(this.cx_show_hop_per_link);
            this.groupBox2.Controls.Add(this.cx_show_meter_type_link);
            this.groupBox2.Controls.Add(this.cx_show_cut_point_link);
            this.groupBox2.Controls.Add(this.cx_show_parent_count_link);
            this.groupBox2.Controls.Add(this.cx_show_last_signal_link);
            this.groupBox2.Location = new System.Drawing.Point(246, 108);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(230, 177);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Properties of linking nodes";
            // 
            // cx_report_in_increasing_hop
            // 
            this.cx_report_in_increasing_hop.AutoSize = true;
            this.cx_report_in_increasing_hop.Location = new System.Drawing.Point(6, 19);
            this.cx_report_in_increasing_hop.Name = "cx_report_in_increasing_hop";
            this.cx_report_in_increasing_hop.Size = new System.Drawing.Size(171, 17);
            this.cx_report_in_increasing_hop.TabIndex = 15;
            this.cx_report_in_increasing_hop.Text = "Report in  increasing hop order";
            this.cx_report_in_increasing_hop.UseVisualStyleBackColor = true;
            // 
            // cx_show_hop_per_link
            // 
            this.cx_show_hop_per_link.AutoSize = true;
            this.cx_show_hop_per_link.Location = new System.Drawing.Point(49, 145);
            this.cx_show_hop_per_link.Name = "cx_show_hop_per_link";
            this.cx_show_hop_per_link.Size = new System.Drawing.Size(104, 17);
            this.cx_show_hop_per_link.TabIndex = 14;
            this.cx_show_hop_per_link.Text = "Show hop count";
            this.cx_show_hop_per_link.UseVisualStyleBackColor = true;
            // 
            // cx_show_meter_type_link
            // 
            this.cx_show_meter_type_link.AutoSize = true;
            this.cx_show_meter_type_link.Location = new System.Drawing.Point(49, 122);
            this.cx_show_meter_type_link.Name = "cx_show_meter_type_link";
            this.cx_show_meter_type_link.Size = new System.Drawing.Size(105, 17);
            this.cx_show_meter_type_link.TabIndex = 10;
            this.cx_show_meter_type_link.Text = "Show meter type";
            this.cx_show_meter_type_link.UseVisualStyleBackColor = true;
            // 
            // cx_show_cut_point_link
            // 
            this.cx_show_cut_point_link.AutoSize = true;
            this.cx_show_cut_point_link.Location = new System.Drawing.Point(49, 99);
            this.cx_show_cut_point_link.Name = "cx_show_cut_point_link";
            this.cx_show_cut_point_link.Size = new System.Drawing.Size(107, 17);
            this.cx_show_cut_point_link.TabIndex = 9;
            this.cx_show_cut_point_link.Text = "Show is cut point";
            this.cx_show_cut_point_link.UseVisualStyleBackColor = true;
            // 
            // cx_show_parent_count_link
            // 
            this.cx_show_parent_count_link.AutoSize = true;
            this.cx_show_parent_count_link.Location = new System.Drawing.Point(49, 76);
            this.cx_show_parent_count_link.Name = "cx_show_parent_count_link";
            this.cx_show_parent_count_link.Size = new System.Drawing.Size(116, 17);
            this.cx_show_parent_count_link.TabIndex = 8;
            this.cx_show_parent_count_link.Text = "Show parent count";
            this.cx_show_parent_count_link.UseVisualStyleBackColor = true;
            // 
            // cx_show_last_signal_link
            // 
            this.cx_show_last_signal_link.AutoSize = true;
            this.cx_show_last_signal_link.Location = new System.Drawing.Point(49, 53);
            this.cx_show_last_signal_link.Name = "cx_show_last_signal_link";
            this.cx_show_last_signal_link.Size = new System.Drawing.Size(102, 17);
            this.cx_show_last_signal_link.TabIndex = 7;
            this.cx_show_last_signal_link.Text = "Show last signal";
            this.cx_show_last_signal_link.UseVisualStyleBackColor = true;
            // 
            // butOK
            // 
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(152, 302);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 10;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCAN
            // 
            this.butCAN.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCAN.Location = new System.Drawing.Point(246, 302);
            this.butCAN.Name = "butCAN";
            this.butCAN.Size = new System.Drawing.Size(75, 23);
            this.butCAN.TabIndex = 11;
            this.butCAN.Text = "Cancel";
            this.butCAN.UseVisualStyleBackColor = true;
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(351, 302);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 12;
            this.butHelp.Text = "help";
            this.butHelp.UseVisualStyleBackColor = true;
            // 
            // cx_makeHeader
            // 
            this.cx_makeHeader.AutoSize = true;
            this.cx_makeHeader.Location = new System.Drawing.Point(23, 35);
            this.cx_makeHeader.Name = "cx_makeHeader";
            this.cx_makeHeader.Size = new System.Drawing.Size(126, 17);
            this.cx_makeHeader.TabIndex = 13;
            this.cx_makeHeader.Text = "Make column header";
            this.cx_makeHeader.UseVisualStyleBackColor = true;
            // 
            // LinkRedundancyStyleReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 343);
            this.Controls.Add(this.cx_makeHeader);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.cx_uncon_report);
            this.Controls.Add(this.butCAN);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numMaxRouters);
            this.Controls.Add(this.cx_useMeterI);
            this.Controls.Add(this.cx_useCSV);
            this.Controls.Add(this.cx_runEntire);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numHopDepth);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LinkRedundancyStyleReport";
            this.Text = "Link Chain Report Style Settings";
            this.Load += new System.EventHandler(this.LinkChainRedundancyReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numHopDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouters)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown numHopDepth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cx_runEntire;
        private System.Windows.Forms.CheckBox cx_uTXi;
        private System.Windows.Forms.CheckBox cx_useMeterI;
        private System.Windows.Forms.CheckBox cx_useCSV;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numMaxRouters;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cx_show_meter_label;
        private System.Windows.Forms.CheckBox cx_show_num_cuts;
        private System.Windows.Forms.CheckBox cx_show_min_parent_num;
        private System.Windows.Forms.CheckBox cx_show_worst;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cx_show_meter_type_link;
        private System.Windows.Forms.CheckBox cx_show_cut_point_link;
        private System.Windows.Forms.CheckBox cx_show_parent_count_link;
        private System.Windows.Forms.CheckBox cx_show_last_signal_link;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCAN;
        private System.Windows.Forms.Button butHelp;
        private System.Windows.Forms.CheckBox cx_uncon_report;
        private System.Windows.Forms.CheckBox cx_show_hop_count;
        private System.Windows.Forms.CheckBox cx_show_hop_per_link;
        private System.Windows.Forms.CheckBox cx_makeHeader;
        private System.Windows.Forms.CheckBox cx_report_in_increasing_hop;
    }
}
