namespace BraleVio.Studies.PropagationModels
{
  partial class SupplementalDataDlg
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
      this._btnOK = new System.Windows.Forms.Button();
      this._btnCancel = new System.Windows.Forms.Button();
      this._btnHelp = new System.Windows.Forms.Button();
      this._gbCOST231 = new System.Windows.Forms.GroupBox();
      this._nudAvgOrientation = new System.Windows.Forms.NumericUpDown();
      this._nudAvgSeparation = new System.Windows.Forms.NumericUpDown();
      this._nudAvgRoadWidth = new System.Windows.Forms.NumericUpDown();
      this._nudAvgRoofHeight = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this._lblAvgSeparation = new System.Windows.Forms.Label();
      this._lblAvgWidth = new System.Windows.Forms.Label();
      this._lblAvgRoofHeight = new System.Windows.Forms.Label();
      this._cbEnvironment = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this._gbSimplifiedIndoor = new System.Windows.Forms.GroupBox();
      this._nudFloorCeilingHeight = new System.Windows.Forms.NumericUpDown();
      this._nudExponent2 = new System.Windows.Forms.NumericUpDown();
      this._nudExponent1 = new System.Windows.Forms.NumericUpDown();
      this._lblFloorCeilingHeight = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this._gbAndersonHybrid = new System.Windows.Forms.GroupBox();
      this._cxIncludeDiffraction = new System.Windows.Forms.CheckBox();
      this._gbCOST231.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgOrientation)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgSeparation)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgRoadWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgRoofHeight)).BeginInit();
      this._gbSimplifiedIndoor.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudFloorCeilingHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudExponent2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudExponent1)).BeginInit();
      this._gbAndersonHybrid.SuspendLayout();
      this.SuspendLayout();
      // 
      // _btnOK
      // 
      this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._btnOK.Location = new System.Drawing.Point(138, 342);
      this._btnOK.Name = "_btnOK";
      this._btnOK.Size = new System.Drawing.Size(75, 23);
      this._btnOK.TabIndex = 0;
      this._btnOK.Text = "O&K";
      this._btnOK.UseVisualStyleBackColor = true;
      this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
      // 
      // _btnCancel
      // 
      this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnCancel.Location = new System.Drawing.Point(219, 342);
      this._btnCancel.Name = "_btnCancel";
      this._btnCancel.Size = new System.Drawing.Size(75, 23);
      this._btnCancel.TabIndex = 1;
      this._btnCancel.Text = "C&ancel";
      this._btnCancel.UseVisualStyleBackColor = true;
      // 
      // _btnHelp
      // 
      this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnHelp.Location = new System.Drawing.Point(300, 342);
      this._btnHelp.Name = "_btnHelp";
      this._btnHelp.Size = new System.Drawing.Size(75, 23);
      this._btnHelp.TabIndex = 2;
      this._btnHelp.Text = "Help";
      this._btnHelp.UseVisualStyleBackColor = true;
      // 
      // _gbCOST231
      // 
      this._gbCOST231.Controls.Add(this._nudAvgOrientation);
      this._gbCOST231.Controls.Add(this._nudAvgSeparation);
      this._gbCOST231.Controls.Add(this._nudAvgRoadWidth);
      this._gbCOST231.Controls.Add(this._nudAvgRoofHeight);
      this._gbCOST231.Controls.Add(this.label7);
      this._gbCOST231.Controls.Add(this._lblAvgSeparation);
      this._gbCOST231.Controls.Add(this._lblAvgWidth);
      this._gbCOST231.Controls.Add(this._lblAvgRoofHeight);
      this._gbCOST231.Controls.Add(this._cbEnvironment);
      this._gbCOST231.Controls.Add(this.label3);
      this._gbCOST231.Location = new System.Drawing.Point(12, 12);
      this._gbCOST231.Name = "_gbCOST231";
      this._gbCOST231.Size = new System.Drawing.Size(363, 159);
      this._gbCOST231.TabIndex = 3;
      this._gbCOST231.TabStop = false;
      this._gbCOST231.Text = "COST-231 Walfisch-Ikegami model:";
      // 
      // _nudAvgOrientation
      // 
      this._nudAvgOrientation.DecimalPlaces = 2;
      this._nudAvgOrientation.Location = new System.Drawing.Point(171, 103);
      this._nudAvgOrientation.Name = "_nudAvgOrientation";
      this._nudAvgOrientation.Size = new System.Drawing.Size(120, 20);
      this._nudAvgOrientation.TabIndex = 9;
      // 
      // _nudAvgSeparation
      // 
      this._nudAvgSeparation.DecimalPlaces = 2;
      this._nudAvgSeparation.Location = new System.Drawing.Point(170, 77);
      this._nudAvgSeparation.Name = "_nudAvgSeparation";
      this._nudAvgSeparation.Size = new System.Drawing.Size(120, 20);
      this._nudAvgSeparation.TabIndex = 8;
      // 
      // _nudAvgRoadWidth
      // 
      this._nudAvgRoadWidth.DecimalPlaces = 2;
      this._nudAvgRoadWidth.Location = new System.Drawing.Point(171, 51);
      this._nudAvgRoadWidth.Name = "_nudAvgRoadWidth";
      this._nudAvgRoadWidth.Size = new System.Drawing.Size(120, 20);
      this._nudAvgRoadWidth.TabIndex = 7;
      // 
      // _nudAvgRoofHeight
      // 
      this._nudAvgRoofHeight.DecimalPlaces = 2;
      this._nudAvgRoofHeight.Location = new System.Drawing.Point(171, 25);
      this._nudAvgRoofHeight.Name = "_nudAvgRoofHeight";
      this._nudAvgRoofHeight.Size = new System.Drawing.Size(120, 20);
      this._nudAvgRoofHeight.TabIndex = 6;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(25, 105);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(139, 13);
      this.label7.TabIndex = 5;
      this.label7.Text = "Average road orientation (°):";
      // 
      // _lblAvgSeparation
      // 
      this._lblAvgSeparation.AutoSize = true;
      this._lblAvgSeparation.Location = new System.Drawing.Point(6, 79);
      this._lblAvgSeparation.Name = "_lblAvgSeparation";
      this._lblAvgSeparation.Size = new System.Drawing.Size(158, 13);
      this._lblAvgSeparation.TabIndex = 4;
      this._lblAvgSeparation.Text = "Average building &separation (m):";
      // 
      // _lblAvgWidth
      // 
      this._lblAvgWidth.AutoSize = true;
      this._lblAvgWidth.Location = new System.Drawing.Point(45, 53);
      this._lblAvgWidth.Name = "_lblAvgWidth";
      this._lblAvgWidth.Size = new System.Drawing.Size(119, 13);
      this._lblAvgWidth.TabIndex = 3;
      this._lblAvgWidth.Text = "Average road &width (m):";
      // 
      // _lblAvgRoofHeight
      // 
      this._lblAvgRoofHeight.AutoSize = true;
      this._lblAvgRoofHeight.Location = new System.Drawing.Point(5, 27);
      this._lblAvgRoofHeight.Name = "_lblAvgRoofHeight";
      this._lblAvgRoofHeight.Size = new System.Drawing.Size(159, 13);
      this._lblAvgRoofHeight.TabIndex = 2;
      this._lblAvgRoofHeight.Text = "Average building roof &height (m):";
      // 
      // _cbEnvironment
      // 
      this._cbEnvironment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbEnvironment.FormattingEnabled = true;
      this._cbEnvironment.Location = new System.Drawing.Point(110, 129);
      this._cbEnvironment.Name = "_cbEnvironment";
      this._cbEnvironment.Size = new System.Drawing.Size(247, 21);
      this._cbEnvironment.TabIndex = 1;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(7, 132);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(98, 13);
      this.label3.TabIndex = 0;
      this.label3.Text = "Local Environment:";
      // 
      // _gbSimplifiedIndoor
      // 
      this._gbSimplifiedIndoor.Controls.Add(this._nudFloorCeilingHeight);
      this._gbSimplifiedIndoor.Controls.Add(this._nudExponent2);
      this._gbSimplifiedIndoor.Controls.Add(this._nudExponent1);
      this._gbSimplifiedIndoor.Controls.Add(this._lblFloorCeilingHeight);
      this._gbSimplifiedIndoor.Controls.Add(this.label2);
      this._gbSimplifiedIndoor.Controls.Add(this.label1);
      this._gbSimplifiedIndoor.Location = new System.Drawing.Point(12, 177);
      this._gbSimplifiedIndoor.Name = "_gbSimplifiedIndoor";
      this._gbSimplifiedIndoor.Size = new System.Drawing.Size(363, 100);
      this._gbSimplifiedIndoor.TabIndex = 4;
      this._gbSimplifiedIndoor.TabStop = false;
      this._gbSimplifiedIndoor.Text = "Simplified indoor model:";
      // 
      // _nudFloorCeilingHeight
      // 
      this._nudFloorCeilingHeight.DecimalPlaces = 2;
      this._nudFloorCeilingHeight.Location = new System.Drawing.Point(188, 59);
      this._nudFloorCeilingHeight.Name = "_nudFloorCeilingHeight";
      this._nudFloorCeilingHeight.Size = new System.Drawing.Size(120, 20);
      this._nudFloorCeilingHeight.TabIndex = 5;
      // 
      // _nudExponent2
      // 
      this._nudExponent2.DecimalPlaces = 2;
      this._nudExponent2.Location = new System.Drawing.Point(188, 37);
      this._nudExponent2.Name = "_nudExponent2";
      this._nudExponent2.Size = new System.Drawing.Size(120, 20);
      this._nudExponent2.TabIndex = 4;
      // 
      // _nudExponent1
      // 
      this._nudExponent1.DecimalPlaces = 2;
      this._nudExponent1.Location = new System.Drawing.Point(188, 14);
      this._nudExponent1.Name = "_nudExponent1";
      this._nudExponent1.Size = new System.Drawing.Size(120, 20);
      this._nudExponent1.TabIndex = 3;
      // 
      // _lblFloorCeilingHeight
      // 
      this._lblFloorCeilingHeight.AutoSize = true;
      this._lblFloorCeilingHeight.Location = new System.Drawing.Point(55, 61);
      this._lblFloorCeilingHeight.Name = "_lblFloorCeilingHeight";
      this._lblFloorCeilingHeight.Size = new System.Drawing.Size(127, 13);
      this._lblFloorCeilingHeight.TabIndex = 2;
      this._lblFloorCeilingHeight.Text = "&Floor to ceiling height (m):";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(6, 39);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(176, 13);
      this.label2.TabIndex = 1;
      this.label2.Text = "Indoor path attenuation exponent &2:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(6, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(176, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Indoor path attenuation exponent &1:";
      // 
      // _gbAndersonHybrid
      // 
      this._gbAndersonHybrid.Controls.Add(this._cxIncludeDiffraction);
      this._gbAndersonHybrid.Location = new System.Drawing.Point(12, 283);
      this._gbAndersonHybrid.Name = "_gbAndersonHybrid";
      this._gbAndersonHybrid.Size = new System.Drawing.Size(363, 48);
      this._gbAndersonHybrid.TabIndex = 5;
      this._gbAndersonHybrid.TabStop = false;
      this._gbAndersonHybrid.Text = "Simplified Indoor and Anderson Hybrid Models:";
      // 
      // _cxIncludeDiffraction
      // 
      this._cxIncludeDiffraction.AutoSize = true;
      this._cxIncludeDiffraction.Location = new System.Drawing.Point(6, 19);
      this._cxIncludeDiffraction.Name = "_cxIncludeDiffraction";
      this._cxIncludeDiffraction.Size = new System.Drawing.Size(171, 17);
      this._cxIncludeDiffraction.TabIndex = 0;
      this._cxIncludeDiffraction.Text = "&Include indoor diffraction paths";
      this._cxIncludeDiffraction.UseVisualStyleBackColor = true;
      // 
      // SupplementalDataDlg
      // 
      this.AcceptButton = this._btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._btnCancel;
      this.ClientSize = new System.Drawing.Size(387, 377);
      this.Controls.Add(this._gbAndersonHybrid);
      this.Controls.Add(this._gbSimplifiedIndoor);
      this.Controls.Add(this._gbCOST231);
      this.Controls.Add(this._btnHelp);
      this.Controls.Add(this._btnCancel);
      this.Controls.Add(this._btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "SupplementalDataDlg";
      this.Text = "Supplemental Model Study Parameters";
      this.Load += new System.EventHandler(this.SupplementalDataDlg_Load);
      this._gbCOST231.ResumeLayout(false);
      this._gbCOST231.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgOrientation)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgSeparation)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgRoadWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudAvgRoofHeight)).EndInit();
      this._gbSimplifiedIndoor.ResumeLayout(false);
      this._gbSimplifiedIndoor.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudFloorCeilingHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudExponent2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._nudExponent1)).EndInit();
      this._gbAndersonHybrid.ResumeLayout(false);
      this._gbAndersonHybrid.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button _btnOK;
    private System.Windows.Forms.Button _btnCancel;
    private System.Windows.Forms.Button _btnHelp;
    private System.Windows.Forms.GroupBox _gbCOST231;
    private System.Windows.Forms.GroupBox _gbSimplifiedIndoor;
    private System.Windows.Forms.GroupBox _gbAndersonHybrid;
    private System.Windows.Forms.CheckBox _cxIncludeDiffraction;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.NumericUpDown _nudFloorCeilingHeight;
    private System.Windows.Forms.NumericUpDown _nudExponent2;
    private System.Windows.Forms.NumericUpDown _nudExponent1;
    private System.Windows.Forms.Label _lblFloorCeilingHeight;
    private System.Windows.Forms.ComboBox _cbEnvironment;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label _lblAvgRoofHeight;
    private System.Windows.Forms.Label _lblAvgWidth;
    private System.Windows.Forms.Label _lblAvgSeparation;
    private System.Windows.Forms.NumericUpDown _nudAvgOrientation;
    private System.Windows.Forms.NumericUpDown _nudAvgSeparation;
    private System.Windows.Forms.NumericUpDown _nudAvgRoadWidth;
    private System.Windows.Forms.NumericUpDown _nudAvgRoofHeight;
    private System.Windows.Forms.Label label7;
  }
}
