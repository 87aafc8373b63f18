namespace AMeshModel {
    using System.ComponentModel;
    using System.Windows.Forms;
    partial class SABMappingDlg {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
            this.butOk = new Button();
            this.butCancel = new Button();
            this.butApply = new Button();
            this.panel = new Panel();
            this.labResult = new Label();
            this.browseFilesControl = new ALLATIA.WinUtil.BrowseFilesControl();
            this.SuspendLayout();
            // 
            // butOk
            // 
            this.butOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butOk.DialogResult = DialogResult.OK;
            this.butOk.Location = new System.Drawing.Point(382, 396);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.TabIndex = 1;
            this.butOk.Text = "Ok";
            this.butOk.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(463, 396);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butApply
            // 
            this.butApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.butApply.Location = new System.Drawing.Point(12, 396);
            this.butApply.Name = "butApply";
            this.butApply.Size = new System.Drawing.Size(82, 23);
            this.butApply.TabIndex = 3;
            this.butApply.Text = "Apply";
            this.butApply.UseVisualStyleBackColor = true;
            this.butApply.Click += new System.EventHandler(this.butApply_Click);
            // 
            // panel
            // 
            this.panel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel.Location = new System.Drawing.Point(13, 13);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(525, 293);
            this.panel.TabIndex = 4;
            // 
            // labResult
            // 
            this.labResult.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.labResult.AutoSize = true;
            this.labResult.Location = new System.Drawing.Point(13, 377);
            this.labResult.Name = "labResult";
            this.labResult.Size = new System.Drawing.Size(0, 13);
            this.labResult.TabIndex = 5;
            // 
            // browseFilesControl
            // 
            this.browseFilesControl.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.browseFilesControl.FilePath = "";
            this.browseFilesControl.Location = new System.Drawing.Point(12, 312);
            this.browseFilesControl.Name = "browseFilesControl";
            this.browseFilesControl.Size = new System.Drawing.Size(526, 49);
            this.browseFilesControl.TabIndex = 6;
            this.browseFilesControl.FileChanged += new ALLATIA.WinUtil.BrowseFilesControl.FileChangedEventHandler(this.browseFilesControl_FileChanged);
            // 
            // SABMappingDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 431);
            this.Controls.Add(this.browseFilesControl);
            this.Controls.Add(this.labResult);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.butApply);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "SABMappingDlg";
            this.ShowIcon = false;
            this.Text = "Map Service Area to Meter Type";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Mapping.MappingControl<BCWrapper, MTWrapper> mappingControl;
        private SABMeterTypeMapping sabMeterTypeMapping;
        private Button butOk;
        private Button butCancel;
        private Button butApply;
        private Panel panel;
        private Label labResult;
        private ALLATIA.WinUtil.BrowseFilesControl browseFilesControl;
    }
}
