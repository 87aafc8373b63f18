namespace BraleVio.Studies
{
  partial class ServerSelectionCriteriaDlg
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
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this._rbNearestSignal = new System.Windows.Forms.RadioButton();
      this._rbLowestPathloss = new System.Windows.Forms.RadioButton();
      this._rbStrongestFieldStrength = new System.Windows.Forms.RadioButton();
      this._rbRXStrongestPower = new System.Windows.Forms.RadioButton();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _btnOK
      // 
      this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._btnOK.Location = new System.Drawing.Point(90, 141);
      this._btnOK.Name = "_btnOK";
      this._btnOK.Size = new System.Drawing.Size(75, 23);
      this._btnOK.TabIndex = 0;
      this._btnOK.Text = "&OK";
      this._btnOK.UseVisualStyleBackColor = true;
      // 
      // _btnCancel
      // 
      this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnCancel.Location = new System.Drawing.Point(171, 141);
      this._btnCancel.Name = "_btnCancel";
      this._btnCancel.Size = new System.Drawing.Size(75, 23);
      this._btnCancel.TabIndex = 1;
      this._btnCancel.Text = "C&ancel";
      this._btnCancel.UseVisualStyleBackColor = true;
      // 
      // _btnHelp
      // 
      this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnHelp.Location = new System.Drawing.Point(252, 141);
      this._btnHelp.Name = "_btnHelp";
      this._btnHelp.Size = new System.Drawing.Size(75, 23);
      this._btnHelp.TabIndex = 2;
      this._btnHelp.Text = "Help";
      this._btnHelp.UseVisualStyleBackColor = true;
      this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this._rbNearestSignal);
      this.groupBox1.Controls.Add(this._rbLowestPathloss);
      this.groupBox1.Controls.Add(this._rbStrongestFieldStrength);
      this.groupBox1.Controls.Add(this._rbRXStrongestPower);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(315, 121);
      this.groupBox1.TabIndex = 5;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Selection Criteria (Studies && Planning Processes)";
      // 
      // _rbNearestSignal
      // 
      this._rbNearestSignal.AutoSize = true;
      this._rbNearestSignal.Location = new System.Drawing.Point(6, 88);
      this._rbNearestSignal.Name = "_rbNearestSignal";
      this._rbNearestSignal.Size = new System.Drawing.Size(253, 17);
      this._rbNearestSignal.TabIndex = 3;
      this._rbNearestSignal.TabStop = true;
      this._rbNearestSignal.Text = "Nearest server with signal above study threshold";
      this._rbNearestSignal.UseVisualStyleBackColor = true;
      // 
      // _rbLowestPathloss
      // 
      this._rbLowestPathloss.AutoSize = true;
      this._rbLowestPathloss.Location = new System.Drawing.Point(6, 65);
      this._rbLowestPathloss.Name = "_rbLowestPathloss";
      this._rbLowestPathloss.Size = new System.Drawing.Size(260, 17);
      this._rbLowestPathloss.TabIndex = 2;
      this._rbLowestPathloss.TabStop = true;
      this._rbLowestPathloss.Text = "Lowest pathloss with signal above study threshold";
      this._rbLowestPathloss.UseVisualStyleBackColor = true;
      // 
      // _rbStrongestFieldStrength
      // 
      this._rbStrongestFieldStrength.AutoSize = true;
      this._rbStrongestFieldStrength.Location = new System.Drawing.Point(6, 42);
      this._rbStrongestFieldStrength.Name = "_rbStrongestFieldStrength";
      this._rbStrongestFieldStrength.Size = new System.Drawing.Size(285, 17);
      this._rbStrongestFieldStrength.TabIndex = 1;
      this._rbStrongestFieldStrength.TabStop = true;
      this._rbStrongestFieldStrength.Text = "Strongest downlink field strength above study threshold";
      this._rbStrongestFieldStrength.UseVisualStyleBackColor = true;
      // 
      // _rbRXStrongestPower
      // 
      this._rbRXStrongestPower.AutoSize = true;
      this._rbRXStrongestPower.Location = new System.Drawing.Point(6, 19);
      this._rbRXStrongestPower.Name = "_rbRXStrongestPower";
      this._rbRXStrongestPower.Size = new System.Drawing.Size(272, 17);
      this._rbRXStrongestPower.TabIndex = 0;
      this._rbRXStrongestPower.TabStop = true;
      this._rbRXStrongestPower.Text = "Strongest downlink RX power above study threshold";
      this._rbRXStrongestPower.UseVisualStyleBackColor = true;
      // 
      // ServerSelectionCriteriaDlg
      // 
      this.AcceptButton = this._btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._btnCancel;
      this.ClientSize = new System.Drawing.Size(339, 176);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this._btnHelp);
      this.Controls.Add(this._btnCancel);
      this.Controls.Add(this._btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ServerSelectionCriteriaDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Server Selection Criteria";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button _btnOK;
    private System.Windows.Forms.Button _btnCancel;
    private System.Windows.Forms.Button _btnHelp;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton _rbNearestSignal;
    private System.Windows.Forms.RadioButton _rbLowestPathloss;
    private System.Windows.Forms.RadioButton _rbStrongestFieldStrength;
    private System.Windows.Forms.RadioButton _rbRXStrongestPower;
  }
}
