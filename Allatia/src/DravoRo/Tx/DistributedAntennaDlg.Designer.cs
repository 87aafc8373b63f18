namespace DravoRo.Tx
{
    partial class DistributedAntennaDlg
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
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.boxDistance = new System.Windows.Forms.NumericUpDown();
            this.boxCoupling = new System.Windows.Forms.NumericUpDown();
            this.boxCable = new System.Windows.Forms.NumericUpDown();
            this.labelDistance = new System.Windows.Forms.Label();
            this.labelCoupling = new System.Windows.Forms.Label();
            this.labelCable = new System.Windows.Forms.Label();
            this.unitsDistance = new System.Windows.Forms.Label();
            this.unitsCoupling = new System.Windows.Forms.Label();
            this.unitsCable = new System.Windows.Forms.Label();
            this.boxFile = new System.Windows.Forms.TextBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxCoupling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxCable)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(149, 176);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(260, 176);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.boxDistance);
            this.groupBox.Controls.Add(this.boxCoupling);
            this.groupBox.Controls.Add(this.boxCable);
            this.groupBox.Controls.Add(this.labelDistance);
            this.groupBox.Controls.Add(this.labelCoupling);
            this.groupBox.Controls.Add(this.labelCable);
            this.groupBox.Controls.Add(this.unitsDistance);
            this.groupBox.Controls.Add(this.unitsCoupling);
            this.groupBox.Controls.Add(this.unitsCable);
            this.groupBox.Controls.Add(this.boxFile);
            this.groupBox.Controls.Add(this.labelFileName);
            this.groupBox.Controls.Add(this.buttonBrowse);
            this.groupBox.Location = new System.Drawing.Point(13, 13);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(459, 157);
            this.groupBox.TabIndex = 2;
            this.groupBox.TabStop = false;
            // 
            // boxDistance
            // 
            this.boxDistance.DecimalPlaces = 2;
            this.boxDistance.Location = new System.Drawing.Point(225, 124);
            this.boxDistance.Name = "boxDistance";
            this.boxDistance.Size = new System.Drawing.Size(100, 20);
            this.boxDistance.TabIndex = 14;
            this.boxDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // boxCoupling
            // 
            this.boxCoupling.DecimalPlaces = 2;
            this.boxCoupling.Location = new System.Drawing.Point(225, 98);
            this.boxCoupling.Name = "boxCoupling";
            this.boxCoupling.Size = new System.Drawing.Size(100, 20);
            this.boxCoupling.TabIndex = 13;
            this.boxCoupling.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // boxCable
            // 
            this.boxCable.DecimalPlaces = 2;
            this.boxCable.Location = new System.Drawing.Point(225, 71);
            this.boxCable.Name = "boxCable";
            this.boxCable.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.boxCable.Size = new System.Drawing.Size(100, 20);
            this.boxCable.TabIndex = 12;
            this.boxCable.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelDistance
            // 
            this.labelDistance.AutoSize = true;
            this.labelDistance.Location = new System.Drawing.Point(42, 131);
            this.labelDistance.Name = "labelDistance";
            this.labelDistance.Size = new System.Drawing.Size(177, 13);
            this.labelDistance.TabIndex = 11;
            this.labelDistance.Text = "Coupling loss specification distance:";
            // 
            // labelCoupling
            // 
            this.labelCoupling.AutoSize = true;
            this.labelCoupling.Location = new System.Drawing.Point(147, 105);
            this.labelCoupling.Name = "labelCoupling";
            this.labelCoupling.Size = new System.Drawing.Size(72, 13);
            this.labelCoupling.TabIndex = 10;
            this.labelCoupling.Text = "Coupling loss:";
            // 
            // labelCable
            // 
            this.labelCable.AutoSize = true;
            this.labelCable.Location = new System.Drawing.Point(104, 78);
            this.labelCable.Name = "labelCable";
            this.labelCable.Size = new System.Drawing.Size(115, 13);
            this.labelCable.TabIndex = 9;
            this.labelCable.Text = "Leaky coax cable loss:";
            // 
            // unitsDistance
            // 
            this.unitsDistance.AutoSize = true;
            this.unitsDistance.Location = new System.Drawing.Point(332, 131);
            this.unitsDistance.Name = "unitsDistance";
            this.unitsDistance.Size = new System.Drawing.Size(15, 13);
            this.unitsDistance.TabIndex = 8;
            this.unitsDistance.Text = "m";
            // 
            // unitsCoupling
            // 
            this.unitsCoupling.AutoSize = true;
            this.unitsCoupling.Location = new System.Drawing.Point(332, 105);
            this.unitsCoupling.Name = "unitsCoupling";
            this.unitsCoupling.Size = new System.Drawing.Size(20, 13);
            this.unitsCoupling.TabIndex = 7;
            this.unitsCoupling.Text = "dB";
            // 
            // unitsCable
            // 
            this.unitsCable.AutoSize = true;
            this.unitsCable.Location = new System.Drawing.Point(332, 78);
            this.unitsCable.Name = "unitsCable";
            this.unitsCable.Size = new System.Drawing.Size(54, 13);
            this.unitsCable.TabIndex = 6;
            this.unitsCable.Text = "dB/100 m";
            // 
            // boxFile
            // 
            this.boxFile.Location = new System.Drawing.Point(10, 29);
            this.boxFile.Name = "boxFile";
            this.boxFile.Size = new System.Drawing.Size(362, 20);
            this.boxFile.TabIndex = 2;
            this.boxFile.Text = " ";
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(7, 12);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(159, 13);
            this.labelFileName.TabIndex = 1;
            this.labelFileName.Text = "File name for leaky coax routing:";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(378, 27);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "BNA files (*.bna)|*.bna|MapInfo files (*.mif)|*.mif|All files (*.*)|*.*";
            this.openFileDialog.Title = "Select Antenna Pattern File";
            // 
            // DistributedAntennaDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 211);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DistributedAntennaDlg";
            this.Text = "Leaky Coax Antenna Details";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxCoupling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxCable)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.NumericUpDown boxDistance;
        private System.Windows.Forms.NumericUpDown boxCoupling;
        private System.Windows.Forms.NumericUpDown boxCable;
        private System.Windows.Forms.Label labelDistance;
        private System.Windows.Forms.Label labelCoupling;
        private System.Windows.Forms.Label labelCable;
        private System.Windows.Forms.Label unitsDistance;
        private System.Windows.Forms.Label unitsCoupling;
        private System.Windows.Forms.Label unitsCable;
        private System.Windows.Forms.TextBox boxFile;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
