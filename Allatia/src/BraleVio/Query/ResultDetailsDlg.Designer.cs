namespace BraleVio.Query
{
    partial class ResultDetailsDlg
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
            this._btnClose = new System.Windows.Forms.Button();
            this._gridTxResults = new SyleRa.Grid_Stuff.ALLATIA_Grid();
            this._tbThresholdResults = new System.Windows.Forms.TextBox();
            this._btnWriteCSV = new System.Windows.Forms.Button();
            this._cxUseCsvHeaders = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnClose.Location = new System.Drawing.Point(1161, 321);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 4;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // _gridTxResults
            // 
            this._gridTxResults.AllowToolBarNavigation = true;
            this._gridTxResults.AllowUserToAddRows = false;
            this._gridTxResults.AllowUserToDeleteRows = false;
            this._gridTxResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gridTxResults.CSV_Dir = null;
            this._gridTxResults.CSV_DisplayFileDialog = true;
            this._gridTxResults.CSV_File = null;
            this._gridTxResults.CSV_NoHeaderUseTmpFile = true;
            this._gridTxResults.DataSource = null;
            this._gridTxResults.DisplayContextColShowHide = true;
            this._gridTxResults.Editable = false;
            this._gridTxResults.GridModified = false;
            this._gridTxResults.KeyColumn = "";
            this._gridTxResults.Location = new System.Drawing.Point(301, 0);
            this._gridTxResults.Name = "_gridTxResults";
            this._gridTxResults.Size = new System.Drawing.Size(947, 297);
            this._gridTxResults.TabIndex = 3;
            this._gridTxResults.Load += new System.EventHandler(this._gridTxResults_Load);
            // 
            // _tbThresholdResults
            // 
            this._tbThresholdResults.Location = new System.Drawing.Point(12, 12);
            this._tbThresholdResults.Multiline = true;
            this._tbThresholdResults.Name = "_tbThresholdResults";
            this._tbThresholdResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbThresholdResults.Size = new System.Drawing.Size(283, 285);
            this._tbThresholdResults.TabIndex = 5;
            // 
            // _btnWriteCSV
            // 
            this._btnWriteCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnWriteCSV.Location = new System.Drawing.Point(301, 321);
            this._btnWriteCSV.Name = "_btnWriteCSV";
            this._btnWriteCSV.Size = new System.Drawing.Size(75, 23);
            this._btnWriteCSV.TabIndex = 6;
            this._btnWriteCSV.Text = "Write CSV";
            this._btnWriteCSV.UseVisualStyleBackColor = true;
            this._btnWriteCSV.Click += new System.EventHandler(this._btnWriteCSV_Click);
            // 
            // _cxUseCsvHeaders
            // 
            this._cxUseCsvHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cxUseCsvHeaders.AutoSize = true;
            this._cxUseCsvHeaders.Location = new System.Drawing.Point(382, 325);
            this._cxUseCsvHeaders.Name = "_cxUseCsvHeaders";
            this._cxUseCsvHeaders.Size = new System.Drawing.Size(86, 17);
            this._cxUseCsvHeaders.TabIndex = 7;
            this._cxUseCsvHeaders.Text = "Use headers";
            this._cxUseCsvHeaders.UseVisualStyleBackColor = true;
            // 
            // ResultDetailsDlg
            // 
            this.AcceptButton = this._btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1248, 356);
            this.Controls.Add(this._cxUseCsvHeaders);
            this.Controls.Add(this._btnWriteCSV);
            this.Controls.Add(this._tbThresholdResults);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._gridTxResults);
            this.Name = "ResultDetailsDlg";
            this.Text = "Query Results";
            this.Load += new System.EventHandler(this.ResultDetailsDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SyleRa.Grid_Stuff.ALLATIA_Grid _gridTxResults;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.TextBox _tbThresholdResults;
        private System.Windows.Forms.Button _btnWriteCSV;
        private System.Windows.Forms.CheckBox _cxUseCsvHeaders;
    }
}
