namespace ALLATIA.Core.Meters
{
    partial class ExportDlg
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
            this.exportButton = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.checkBoxIncludeHeader = new System.Windows.Forms.CheckBox();
            this.m_BtnHelp = new System.Windows.Forms.Button();
            this.mappingValidLabel = new System.Windows.Forms.Label();
            this.mappingControl = new AMeshModel.Meters.FileColumnMappingControl();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.butNoColumn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // exportButton
            // 
            this.exportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exportButton.Location = new System.Drawing.Point(73, 319);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(75, 23);
            this.exportButton.TabIndex = 0;
            this.exportButton.Text = "Export";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point(154, 319);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // checkBoxIncludeHeader
            // 
            this.checkBoxIncludeHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxIncludeHeader.AutoSize = true;
            this.checkBoxIncludeHeader.Location = new System.Drawing.Point(12, 262);
            this.checkBoxIncludeHeader.Name = "checkBoxIncludeHeader";
            this.checkBoxIncludeHeader.Size = new System.Drawing.Size(118, 17);
            this.checkBoxIncludeHeader.TabIndex = 10;
            this.checkBoxIncludeHeader.Text = "Include File Header";
            this.checkBoxIncludeHeader.UseVisualStyleBackColor = true;
            this.checkBoxIncludeHeader.CheckedChanged += new System.EventHandler(this.checkBoxIncludeHeader_CheckedChanged);
            // 
            // m_BtnHelp
            // 
            this.m_BtnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnHelp.Location = new System.Drawing.Point(235, 319);
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_BtnHelp.TabIndex = 14;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.UseVisualStyleBackColor = true;
            this.m_BtnHelp.Click += new System.EventHandler(this.m_BtnHelp_Click);
            // 
            // mappingValidLabel
            // 
            this.mappingValidLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mappingValidLabel.AutoSize = true;
            this.mappingValidLabel.Location = new System.Drawing.Point(12, 296);
            this.mappingValidLabel.Name = "mappingValidLabel";
            this.mappingValidLabel.Size = new System.Drawing.Size(0, 13);
            this.mappingValidLabel.TabIndex = 21;
            // 
            // mappingControl
            // 
            this.mappingControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mappingControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mappingControl.Location = new System.Drawing.Point(12, 12);
            this.mappingControl.Name = "mappingControl";
            this.mappingControl.Size = new System.Drawing.Size(298, 244);
            this.mappingControl.TabIndex = 18;
            // 
            // butNoColumn
            // 
            this.butNoColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butNoColumn.Location = new System.Drawing.Point(217, 262);
            this.butNoColumn.Name = "butNoColumn";
            this.butNoColumn.Size = new System.Drawing.Size(93, 23);
            this.butNoColumn.TabIndex = 22;
            this.butNoColumn.Text = "All to No Column";
            this.butNoColumn.UseVisualStyleBackColor = true;
            this.butNoColumn.Click += new System.EventHandler(this.butNoColumn_Click);
            // 
            // ExportDlg
            // 
            this.AcceptButton = this.exportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_BtnCancel;
            this.ClientSize = new System.Drawing.Size(322, 354);
            this.Controls.Add(this.butNoColumn);
            this.Controls.Add(this.mappingValidLabel);
            this.Controls.Add(this.checkBoxIncludeHeader);
            this.Controls.Add(this.mappingControl);
            this.Controls.Add(this.m_BtnHelp);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.exportButton);
            this.Name = "ExportDlg";
            this.ShowIcon = false;
            this.Text = " Export";
            this.Load += new System.EventHandler(this.ExportDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button m_BtnCancel;
        private System.Windows.Forms.CheckBox checkBoxIncludeHeader;
        private System.Windows.Forms.Button m_BtnHelp;
        private AMeshModel.Meters.FileColumnMappingControl mappingControl;
        private System.Windows.Forms.Label mappingValidLabel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button butNoColumn;
    }
}
