namespace ALLATIA.WinUtil
{
    partial class WaitDlg
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_LblFirstString;
        private System.Windows.Forms.Label m_LblSecondString;
        private System.Windows.Forms.Button m_BtnCancel;
        private System.Windows.Forms.ProgressBar progressBar;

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
            this.m_LblFirstString = new System.Windows.Forms.Label();
            this.m_LblSecondString = new System.Windows.Forms.Label();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // m_LblFirstString
            // 
            this.m_LblFirstString.AutoSize = true;
            this.m_LblFirstString.Location = new System.Drawing.Point(12, 9);
            this.m_LblFirstString.Name = "m_LblFirstString";
            this.m_LblFirstString.Size = new System.Drawing.Size(16, 13);
            this.m_LblFirstString.TabIndex = 0;
            this.m_LblFirstString.Text = "...";
            // 
            // m_LblSecondString
            // 
            this.m_LblSecondString.AutoSize = true;
            this.m_LblSecondString.Location = new System.Drawing.Point(12, 33);
            this.m_LblSecondString.Name = "m_LblSecondString";
            this.m_LblSecondString.Size = new System.Drawing.Size(16, 13);
            this.m_LblSecondString.TabIndex = 1;
            this.m_LblSecondString.Text = "...";
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Location = new System.Drawing.Point(230, 88);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_BtnCancel.TabIndex = 2;
            this.m_BtnCancel.Text = "&Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 59);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(512, 23);
            this.progressBar.TabIndex = 3;
            this.progressBar.Visible = false;
            // 
            // WaitDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 119);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_LblSecondString);
            this.Controls.Add(this.m_LblFirstString);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitDlg";
            this.ShowIcon = false;
            this.Text = "Please wait...";
            this.Load += new System.EventHandler(this.WaitDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
