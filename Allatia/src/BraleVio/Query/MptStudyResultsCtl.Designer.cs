namespace BraleVio.Query
{
    partial class MptStudyResultsCtl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblMaxValue = new System.Windows.Forms.Label();
            this._lblMinValue = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._lblPercentValidPoints = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._gridTxResults = new SyleRa.Grid_Stuff.ALLATIA_Grid();
            this._tbThresholdResults = new System.Windows.Forms.TextBox();
            this._lblValidPoints = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._lblTotalPoints = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._btnWriteCSV = new System.Windows.Forms.Button();
            this._cxUseCsvHeaders = new System.Windows.Forms.CheckBox();
            this._cxIncludeUnits = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _lblMaxValue
            // 
            this._lblMaxValue.AutoSize = true;
            this._lblMaxValue.Location = new System.Drawing.Point(977, 98);
            this._lblMaxValue.Name = "_lblMaxValue";
            this._lblMaxValue.Size = new System.Drawing.Size(34, 13);
            this._lblMaxValue.TabIndex = 40;
            this._lblMaxValue.Text = "100.0";
            // 
            // _lblMinValue
            // 
            this._lblMinValue.AutoSize = true;
            this._lblMinValue.Location = new System.Drawing.Point(871, 98);
            this._lblMinValue.Name = "_lblMinValue";
            this._lblMinValue.Size = new System.Drawing.Size(22, 13);
            this._lblMinValue.TabIndex = 39;
            this._lblMinValue.Text = "0.0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(977, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 38;
            this.label4.Text = "Max Value";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(871, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 37;
            this.label2.Text = "Min Value";
            // 
            // _lblPercentValidPoints
            // 
            this._lblPercentValidPoints.AutoSize = true;
            this._lblPercentValidPoints.Location = new System.Drawing.Point(1071, 63);
            this._lblPercentValidPoints.Name = "_lblPercentValidPoints";
            this._lblPercentValidPoints.Size = new System.Drawing.Size(21, 13);
            this._lblPercentValidPoints.TabIndex = 36;
            this._lblPercentValidPoints.Text = "0%";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(1071, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 13);
            this.label5.TabIndex = 35;
            this.label5.Text = "% Valid Points";
            // 
            // _gridTxResults
            // 
            this._gridTxResults.AllowToolBarNavigation = true;
            this._gridTxResults.AllowUserToAddRows = false;
            this._gridTxResults.AllowUserToDeleteRows = false;
            this._gridTxResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this._gridTxResults.CSV_Dir = null;
            this._gridTxResults.CSV_DisplayFileDialog = true;
            this._gridTxResults.CSV_File = null;
            this._gridTxResults.CSV_NoHeaderUseTmpFile = true;
            this._gridTxResults.DataSource = null;
            this._gridTxResults.DisplayContextColShowHide = true;
            this._gridTxResults.Editable = false;
            this._gridTxResults.GridModified = false;
            this._gridTxResults.KeyColumn = "";
            this._gridTxResults.Location = new System.Drawing.Point(0, 50);
            this._gridTxResults.Name = "_gridTxResults";
            this._gridTxResults.Size = new System.Drawing.Size(865, 288);
            this._gridTxResults.TabIndex = 30;
            this._gridTxResults.TSComboColumnTemplateVisible = false;
            this._gridTxResults.Load += new System.EventHandler(this._gridTxResults_Load);
            // 
            // _tbThresholdResults
            // 
            this._tbThresholdResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbThresholdResults.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbThresholdResults.Location = new System.Drawing.Point(871, 115);
            this._tbThresholdResults.Multiline = true;
            this._tbThresholdResults.Name = "_tbThresholdResults";
            this._tbThresholdResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbThresholdResults.Size = new System.Drawing.Size(283, 162);
            this._tbThresholdResults.TabIndex = 29;
            // 
            // _lblValidPoints
            // 
            this._lblValidPoints.AutoSize = true;
            this._lblValidPoints.Location = new System.Drawing.Point(977, 63);
            this._lblValidPoints.Name = "_lblValidPoints";
            this._lblValidPoints.Size = new System.Drawing.Size(13, 13);
            this._lblValidPoints.TabIndex = 44;
            this._lblValidPoints.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(977, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 43;
            this.label3.Text = "Valid Points";
            // 
            // _lblTotalPoints
            // 
            this._lblTotalPoints.AutoSize = true;
            this._lblTotalPoints.Location = new System.Drawing.Point(871, 63);
            this._lblTotalPoints.Name = "_lblTotalPoints";
            this._lblTotalPoints.Size = new System.Drawing.Size(13, 13);
            this._lblTotalPoints.TabIndex = 42;
            this._lblTotalPoints.Text = "0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(871, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "Total Points";
            // 
            // _btnWriteCSV
            // 
            this._btnWriteCSV.Location = new System.Drawing.Point(387, 11);
            this._btnWriteCSV.Name = "_btnWriteCSV";
            this._btnWriteCSV.Size = new System.Drawing.Size(121, 23);
            this._btnWriteCSV.TabIndex = 45;
            this._btnWriteCSV.Text = "Save Rows to CSV";
            this._btnWriteCSV.UseVisualStyleBackColor = true;
            this._btnWriteCSV.Click += new System.EventHandler(this._btnWriteCSV_Click);
            // 
            // _cxUseCsvHeaders
            // 
            this._cxUseCsvHeaders.AutoSize = true;
            this._cxUseCsvHeaders.Location = new System.Drawing.Point(514, 15);
            this._cxUseCsvHeaders.Name = "_cxUseCsvHeaders";
            this._cxUseCsvHeaders.Size = new System.Drawing.Size(86, 17);
            this._cxUseCsvHeaders.TabIndex = 46;
            this._cxUseCsvHeaders.Text = "Use headers";
            this._cxUseCsvHeaders.UseVisualStyleBackColor = true;
            this._cxUseCsvHeaders.CheckedChanged += new System.EventHandler(this._cxUseCsvHeaders_CheckedChanged);
            // 
            // _cxIncludeUnits
            // 
            this._cxIncludeUnits.AutoSize = true;
            this._cxIncludeUnits.Enabled = false;
            this._cxIncludeUnits.Location = new System.Drawing.Point(606, 15);
            this._cxIncludeUnits.Name = "_cxIncludeUnits";
            this._cxIncludeUnits.Size = new System.Drawing.Size(161, 17);
            this._cxIncludeUnits.TabIndex = 47;
            this._cxIncludeUnits.Text = "Include Units in CSV Header";
            this._cxIncludeUnits.UseVisualStyleBackColor = true;
            // 
            // MptStudyResultsCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cxIncludeUnits);
            this.Controls.Add(this._btnWriteCSV);
            this.Controls.Add(this._cxUseCsvHeaders);
            this.Controls.Add(this._lblValidPoints);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._lblTotalPoints);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._lblMaxValue);
            this.Controls.Add(this._lblMinValue);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._lblPercentValidPoints);
            this.Controls.Add(this.label5);
            this.Controls.Add(this._gridTxResults);
            this.Controls.Add(this._tbThresholdResults);
            this.Name = "MptStudyResultsCtl";
            this.Size = new System.Drawing.Size(1165, 341);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SyleRa.Grid_Stuff.ALLATIA_Grid _gridTxResults;
        private System.Windows.Forms.TextBox _tbThresholdResults;
        private System.Windows.Forms.Label _lblMaxValue;
        private System.Windows.Forms.Label _lblMinValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label _lblPercentValidPoints;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label _lblValidPoints;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label _lblTotalPoints;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _btnWriteCSV;
        private System.Windows.Forms.CheckBox _cxUseCsvHeaders;
        private System.Windows.Forms.CheckBox _cxIncludeUnits;
    }
}
