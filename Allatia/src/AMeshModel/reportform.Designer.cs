namespace AMeshModel
{
    partial class ReportForm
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
            this.rt_text = new System.Windows.Forms.RichTextBox();
            this.butClose = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.butRouterLoading = new System.Windows.Forms.Button();
            this.butTraffic = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.butAnalysis = new System.Windows.Forms.Button();
            this.numHopCalc = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butMifContour = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_StatusStrip = new System.Windows.Forms.StatusStrip();
            this.m_ToolStripStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numHopCalc)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.m_StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // rt_text
            // 
            this.rt_text.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rt_text.Location = new System.Drawing.Point(2, 81);
            this.rt_text.Name = "rt_text";
            this.rt_text.Size = new System.Drawing.Size(704, 460);
            this.rt_text.TabIndex = 0;
            this.rt_text.Text = "";
            // 
            // butClose
            // 
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.Location = new System.Drawing.Point(613, 12);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 1;
            this.butClose.Text = "Close";
            this.butClose.UseVisualStyleBackColor = true;
            // 
            // butSave
            // 
            this.butSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butSave.Location = new System.Drawing.Point(502, 12);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(105, 23);
            this.butSave.TabIndex = 2;
            this.butSave.Text = "Save to File";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // butRouterLoading
            // 
            this.butRouterLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butRouterLoading.Location = new System.Drawing.Point(2, 571);
            this.butRouterLoading.Name = "butRouterLoading";
            this.butRouterLoading.Size = new System.Drawing.Size(127, 23);
            this.butRouterLoading.TabIndex = 3;
            this.butRouterLoading.Text = "CL Router Loading";
            this.butRouterLoading.UseVisualStyleBackColor = true;
            this.butRouterLoading.Click += new System.EventHandler(this.butRouterLoading_Click);
            // 
            // butTraffic
            // 
            this.butTraffic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butTraffic.Location = new System.Drawing.Point(135, 571);
            this.butTraffic.Name = "butTraffic";
            this.butTraffic.Size = new System.Drawing.Size(118, 23);
            this.butTraffic.TabIndex = 4;
            this.butTraffic.Text = "CL Traffic Loading";
            this.butTraffic.UseVisualStyleBackColor = true;
            this.butTraffic.Click += new System.EventHandler(this.butTraffic_Click);
            // 
            // butAnalysis
            // 
            this.butAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butAnalysis.Location = new System.Drawing.Point(6, 16);
            this.butAnalysis.Name = "butAnalysis";
            this.butAnalysis.Size = new System.Drawing.Size(142, 23);
            this.butAnalysis.TabIndex = 5;
            this.butAnalysis.Text = "Basic Graph Analysis";
            this.butAnalysis.UseVisualStyleBackColor = true;
            this.butAnalysis.Click += new System.EventHandler(this.butAnalysis_Click);
            // 
            // numHopCalc
            // 
            this.numHopCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numHopCalc.Location = new System.Drawing.Point(205, 18);
            this.numHopCalc.Name = "numHopCalc";
            this.numHopCalc.Size = new System.Drawing.Size(61, 20);
            this.numHopCalc.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(166, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Hops";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.numHopCalc);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.butAnalysis);
            this.groupBox1.Location = new System.Drawing.Point(281, 557);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(341, 45);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Topological analysis (not Capacity limited)";
            // 
            // butMifContour
            // 
            this.butMifContour.Location = new System.Drawing.Point(6, 19);
            this.butMifContour.Name = "butMifContour";
            this.butMifContour.Size = new System.Drawing.Size(157, 23);
            this.butMifContour.TabIndex = 9;
            this.butMifContour.Text = "Create MapInfo Contours ";
            this.butMifContour.UseVisualStyleBackColor = true;
            this.butMifContour.Click += new System.EventHandler(this.butMifContour_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.butMifContour);
            this.groupBox2.Location = new System.Drawing.Point(13, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(192, 65);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "MapInfo Contours";
            // 
            // m_StatusStrip
            // 
            this.m_StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ToolStripStatusText});
            this.m_StatusStrip.Location = new System.Drawing.Point(0, 611);
            this.m_StatusStrip.Name = "m_StatusStrip";
            this.m_StatusStrip.Size = new System.Drawing.Size(711, 22);
            this.m_StatusStrip.TabIndex = 32;
            this.m_StatusStrip.Text = "statusStrip1";
            // 
            // m_ToolStripStatusText
            // 
            this.m_ToolStripStatusText.Name = "m_ToolStripStatusText";
            this.m_ToolStripStatusText.Size = new System.Drawing.Size(685, 17);
            this.m_ToolStripStatusText.Spring = true;
            this.m_ToolStripStatusText.Text = "Ready";
            this.m_ToolStripStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(421, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 33;
            this.button1.Text = "Help";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 633);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.m_StatusStrip);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butTraffic);
            this.Controls.Add(this.butRouterLoading);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.rt_text);
            this.Controls.Add(this.groupBox2);
            this.Name = "ReportForm";
            this.ShowIcon = false;
            this.Text = "Capacity Limited Traffic Loading and Topology of  Regular Mesh";
            this.Load += new System.EventHandler(this.ReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numHopCalc)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.m_StatusStrip.ResumeLayout(false);
            this.m_StatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RichTextBox rt_text;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button butRouterLoading;
        private System.Windows.Forms.Button butTraffic;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button butAnalysis;
        private System.Windows.Forms.NumericUpDown numHopCalc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button butMifContour;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.StatusStrip m_StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel m_ToolStripStatusText;
        private System.Windows.Forms.Button button1;
    }
}
