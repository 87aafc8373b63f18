namespace AMeshModel
{
    partial class MeterPriorityDlg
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
            this.butMVUP = new System.Windows.Forms.Button();
            this.butMVDN = new System.Windows.Forms.Button();
            this.ch_lb = new System.Windows.Forms.CheckedListBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // butMVUP
            // 
            this.butMVUP.Location = new System.Drawing.Point(336, 167);
            this.butMVUP.Name = "butMVUP";
            this.butMVUP.Size = new System.Drawing.Size(75, 37);
            this.butMVUP.TabIndex = 1;
            this.butMVUP.Text = "Move  up";
            this.butMVUP.UseVisualStyleBackColor = true;
            this.butMVUP.Click += new System.EventHandler(this.butMVUP_Click);
            // 
            // butMVDN
            // 
            this.butMVDN.Location = new System.Drawing.Point(336, 224);
            this.butMVDN.Name = "butMVDN";
            this.butMVDN.Size = new System.Drawing.Size(75, 34);
            this.butMVDN.TabIndex = 2;
            this.butMVDN.Text = "move down";
            this.butMVDN.UseVisualStyleBackColor = true;
            this.butMVDN.Click += new System.EventHandler(this.butMVDN_Click);
            // 
            // ch_lb
            // 
            this.ch_lb.FormattingEnabled = true;
            this.ch_lb.Location = new System.Drawing.Point(25, 46);
            this.ch_lb.Name = "ch_lb";
            this.ch_lb.Size = new System.Drawing.Size(305, 439);
            this.ch_lb.TabIndex = 3;
            // 
            // butOK
            // 
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(358, 12);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 4;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(358, 46);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // MeterPriorityDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 510);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.ch_lb);
            this.Controls.Add(this.butMVDN);
            this.Controls.Add(this.butMVUP);
            this.Name = "MeterPriorityDlg";
            this.Text = "Select meterTypes to mesh first";
            this.Load += new System.EventHandler(this.MeterPriorityDlg_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button butMVUP;
        private System.Windows.Forms.Button butMVDN;
        private System.Windows.Forms.CheckedListBox ch_lb;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
    }
}
