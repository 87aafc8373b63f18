using SyleRa.Grid_Stuff;
namespace BraleVio.Query
{
    partial class AreaStudyResultsCtl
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
            this.components = new System.ComponentModel.Container();
            this.m_BindNav = new System.Windows.Forms.BindingNavigator(this.components);
            this._tbThresholdResults = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._lblTotalAreaResult = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._lblValidAreaResult = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._lblPercentValidArea = new System.Windows.Forms.Label();
            this._lblMaxValue = new System.Windows.Forms.Label();
            this._lblMinValue = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._gridTxResults = new SyleRa.Grid_Stuff.ALLATIA_Grid();
            this._cxUseCsvHeaders = new System.Windows.Forms.CheckBox();
            this._btnWriteCSV = new System.Windows.Forms.Button();
            this._cxIncludeUnits = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_BindNav)).BeginInit();
            this.SuspendLayout();
            // 
            // m_BindNav
            // 
            this.m_BindNav.AddNewItem = null;
            this.m_BindNav.CountItem = null;
            this.m_BindNav.DeleteItem = null;
            this.m_BindNav.Location = new System.Drawing.Point(0, 0);
            this.m_BindNav.MoveFirstItem = null;
            this.m_BindNav.MoveLastItem = null;
            this.m_BindNav.MoveNextItem = null;
            this.m_BindNav.MovePreviousItem = null;
            this.m_BindNav.Name = "m_BindNav";
            this.m_BindNav.PositionItem = null;
            this.m_BindNav.Size = new System.Drawing.Size(947, 25);
            this.m_BindNav.TabIndex = 1;
            this.m_BindNav.Text = "bindingNavigator1";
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
            this._tbThresholdResults.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(871, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Total Area";
            // 
            // _lblTotalAreaResult
            // 
            this._lblTotalAreaResult.AutoSize = true;
            this._lblTotalAreaResult.Location = new System.Drawing.Point(871, 63);
            this._lblTotalAreaResult.Name = "_lblTotalAreaResult";
            this._lblTotalAreaResult.Size = new System.Drawing.Size(22, 13);
            this._lblTotalAreaResult.TabIndex = 13;
            this._lblTotalAreaResult.Text = "0.0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(965, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Signal Area";
            // 
            // _lblValidAreaResult
            // 
            this._lblValidAreaResult.AutoSize = true;
            this._lblValidAreaResult.Location = new System.Drawing.Point(965, 63);
            this._lblValidAreaResult.Name = "_lblValidAreaResult";
            this._lblValidAreaResult.Size = new System.Drawing.Size(22, 13);
            this._lblValidAreaResult.TabIndex = 15;
            this._lblValidAreaResult.Text = "0.0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(1049, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "% Signal Coverage";
            // 
            // _lblPercentValidArea
            // 
            this._lblPercentValidArea.AutoSize = true;
            this._lblPercentValidArea.Location = new System.Drawing.Point(1049, 63);
            this._lblPercentValidArea.Name = "_lblPercentValidArea";
            this._lblPercentValidArea.Size = new System.Drawing.Size(21, 13);
            this._lblPercentValidArea.TabIndex = 17;
            this._lblPercentValidArea.Text = "0%";
            // 
            // _lblMaxValue
            // 
            this._lblMaxValue.AutoSize = true;
            this._lblMaxValue.Location = new System.Drawing.Point(965, 98);
            this._lblMaxValue.Name = "_lblMaxValue";
            this._lblMaxValue.Size = new System.Drawing.Size(34, 13);
            this._lblMaxValue.TabIndex = 25;
            this._lblMaxValue.Text = "100.0";
            // 
            // _lblMinValue
            // 
            this._lblMinValue.AutoSize = true;
            this._lblMinValue.Location = new System.Drawing.Point(871, 98);
            this._lblMinValue.Name = "_lblMinValue";
            this._lblMinValue.Size = new System.Drawing.Size(22, 13);
            this._lblMinValue.TabIndex = 24;
            this._lblMinValue.Text = "0.0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(965, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 23;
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
            this.label2.TabIndex = 22;
            this.label2.Text = "Min Value";
            // 
            // _gridTxResults
            // 
            this._gridTxResults.AllowToolBarNavigation = true;
            this._gridTxResults.AllowUserToAddRows = false;
            this._gridTxResults.AllowUserToDeleteRows = false;
            this._gridTxResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left))));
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
            this._gridTxResults.TabIndex = 11;
            this._gridTxResults.TSComboColumnTemplateVisible = false;
            this._gridTxResults.Load += new System.EventHandler(this._gridTxResults_Load);
            // 
            // _cxUseCsvHeaders
            // 
            this._cxUseCsvHeaders.AutoSize = true;
            this._cxUseCsvHeaders.Location = new System.Drawing.Point(514, 15);
            this._cxUseCsvHeaders.Name = "_cxUseCsvHeaders";
            this._cxUseCsvHeaders.Size = new System.Drawing.Size(86, 17);
            this._cxUseCsvHeaders.TabIndex = 27;
            this._cxUseCsvHeaders.Text = "Use headers";
            this._cxUseCsvHeaders.UseVisualStyleBackColor = true;
            this._cxUseCsvHeaders.CheckedChanged += new System.EventHandler(this._cxUseCsvHeaders_CheckedChanged);
            // 
            // _btnWriteCSV
            // 
            this._btnWriteCSV.Location = new System.Drawing.Point(387, 11);
            this._btnWriteCSV.Name = "_btnWriteCSV";
            this._btnWriteCSV.Size = new System.Drawing.Size(121, 23);
            this._btnWriteCSV.TabIndex = 26;
            this._btnWriteCSV.Text = "Save Rows to CSV";
            this._btnWriteCSV.UseVisualStyleBackColor = true;
            this._btnWriteCSV.Click += new System.EventHandler(this._btnWriteCSV_Click);
            // 
            // _cxIncludeUnits
            // 
            this._cxIncludeUnits.AutoSize = true;
            this._cxIncludeUnits.Enabled = false;
            this._cxIncludeUnits.Location = new System.Drawing.Point(606, 15);
            this._cxIncludeUnits.Name = "_cxIncludeUnits";
            this._cxIncludeUnits.Size = new System.Drawing.Size(161, 17);
            this._cxIncludeUnits.TabIndex = 48;
            this._cxIncludeUnits.Text = "Include Units in CSV Header";
            this._cxIncludeUnits.UseVisualStyleBackColor = true;
            // 
            // AreaStudyResultsCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cxIncludeUnits);
            this.Controls.Add(this._cxUseCsvHeaders);
            this.Controls.Add(this._btnWriteCSV);
            this.Controls.Add(this._lblMaxValue);
            this.Controls.Add(this._lblMinValue);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._lblPercentValidArea);
            this.Controls.Add(this.label5);
            this.Controls.Add(this._lblValidAreaResult);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._lblTotalAreaResult);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._gridTxResults);
            this.Controls.Add(this._tbThresholdResults);
            this.Name = "AreaStudyResultsCtl";
            this.Size = new System.Drawing.Size(1165, 341);
            ((System.ComponentModel.ISupportInitialize)(this.m_BindNav)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingNavigator m_BindNav;
        private System.Windows.Forms.TextBox _tbThresholdResults;
        private SyleRa.Grid_Stuff.ALLATIA_Grid _gridTxResults;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lblTotalAreaResult;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label _lblValidAreaResult;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label _lblPercentValidArea;
        private System.Windows.Forms.Label _lblMaxValue;
        private System.Windows.Forms.Label _lblMinValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox _cxUseCsvHeaders;
        private System.Windows.Forms.Button _btnWriteCSV;
        private System.Windows.Forms.CheckBox _cxIncludeUnits;

   }
}
