namespace BraleVio.Studies
{
    public partial class StudyRouteDefineMapDlg : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        #region Windows Form Designer generated code
        
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.m_rbLine = new System.Windows.Forms.RadioButton();
            this.m_rbLineGroups = new System.Windows.Forms.RadioButton();
            this.m_BtnOK = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.m_BtnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Study Route Polyline selection:";
            // 
            // m_rbLine
            // 
            this.m_rbLine.AutoSize = true;
            this.m_rbLine.Location = new System.Drawing.Point(12, 25);
            this.m_rbLine.Name = "m_rbLine";
            this.m_rbLine.Size = new System.Drawing.Size(267, 17);
            this.m_rbLine.TabIndex = 1;
            this.m_rbLine.TabStop = true;
            this.m_rbLine.Text = "Line segment from GIS layer displayed on main map";
            this.m_rbLine.UseVisualStyleBackColor = true;
            // 
            // m_rbLineGroups
            // 
            this.m_rbLineGroups.AutoSize = true;
            this.m_rbLineGroups.Location = new System.Drawing.Point(12, 48);
            this.m_rbLineGroups.Name = "m_rbLineGroups";
            this.m_rbLineGroups.Size = new System.Drawing.Size(299, 17);
            this.m_rbLineGroups.TabIndex = 2;
            this.m_rbLineGroups.TabStop = true;
            this.m_rbLineGroups.Text = "Group of line segments from polygon seleciton of GIS layer";
            this.m_rbLineGroups.UseVisualStyleBackColor = true;
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_BtnOK.Location = new System.Drawing.Point(57, 78);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(75, 23);
            this.m_BtnOK.TabIndex = 3;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point(138, 78);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_BtnCancel.TabIndex = 4;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            // 
            // m_BtnHelp
            // 
            this.m_BtnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_BtnHelp.Location = new System.Drawing.Point(219, 78);
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_BtnHelp.TabIndex = 5;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.UseVisualStyleBackColor = true;
            // 
            // StudyRouteDefineMapDlg
            // 
            this.AcceptButton = this.m_BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_BtnCancel;
            this.ClientSize = new System.Drawing.Size(351, 113);
            this.Controls.Add(this.m_BtnHelp);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnOK);
            this.Controls.Add(this.m_rbLineGroups);
            this.Controls.Add(this.m_rbLine);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "StudyRouteDefineMapDlg";
            this.ShowInTaskbar = false;
            this.Text = "Define Study Route From Map";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton m_rbLine;
        private System.Windows.Forms.RadioButton m_rbLineGroups;
        private System.Windows.Forms.Button m_BtnOK;
        private System.Windows.Forms.Button m_BtnCancel;
        private System.Windows.Forms.Button m_BtnHelp;
    }
}
