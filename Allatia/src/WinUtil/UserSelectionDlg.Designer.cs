namespace ALLATIA.WinUtil
{
    partial class UserSelectionDlg
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_BtnOK;
        private System.Windows.Forms.Button m_BtnCancel;
        private System.Windows.Forms.ComboBox m_CB_Selection;
        private System.Windows.Forms.Label m_LblText;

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
            this.m_BtnOK = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.m_CB_Selection = new System.Windows.Forms.ComboBox();
            this.m_LblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_BtnOK.Location = new System.Drawing.Point(250, 122);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(75, 23);
            this.m_BtnOK.TabIndex = 0;
            this.m_BtnOK.Text = "&OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point(331, 122);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            // 
            // m_CB_Selection
            // 
            this.m_CB_Selection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CB_Selection.FormattingEnabled = true;
            this.m_CB_Selection.Location = new System.Drawing.Point(12, 95);
            this.m_CB_Selection.Name = "m_CB_Selection";
            this.m_CB_Selection.Size = new System.Drawing.Size(313, 21);
            this.m_CB_Selection.TabIndex = 2;
            // 
            // m_LblText
            // 
            this.m_LblText.AutoSize = true;
            this.m_LblText.Location = new System.Drawing.Point(12, 9);
            this.m_LblText.Name = "m_LblText";
            this.m_LblText.Size = new System.Drawing.Size(350, 13);
            this.m_LblText.TabIndex = 3;
            this.m_LblText.Text = "Lots of space here because the MIMO Upgrade requires a bunch of text.";
            // 
            // UserSelectionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 157);
            this.Controls.Add(this.m_LblText);
            this.Controls.Add(this.m_CB_Selection);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UserSelectionDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "UserSelectionDlg";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
