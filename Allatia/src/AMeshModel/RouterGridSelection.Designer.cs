namespace AMeshModel
{
    partial class RouterGridSelection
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
            this.button1 = new System.Windows.Forms.Button();
            this.butRV = new System.Windows.Forms.Button();
            this.butGrid = new System.Windows.Forms.Button();
            this.cb = new System.Windows.Forms.ComboBox();
            this.rtb = new System.Windows.Forms.RichTextBox();
            this.butSaveAndUpdate = new System.Windows.Forms.Button();
            this.cbTX = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(228, 149);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(137, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // butRV
            // 
            this.butRV.Location = new System.Drawing.Point(387, 120);
            this.butRV.Name = "butRV";
            this.butRV.Size = new System.Drawing.Size(158, 23);
            this.butRV.TabIndex = 1;
            this.butRV.Text = "Edit in Router Details";
            this.butRV.UseVisualStyleBackColor = true;
            this.butRV.Click += new System.EventHandler(this.butRV_Click);
            // 
            // butGrid
            // 
            this.butGrid.Location = new System.Drawing.Point(34, 149);
            this.butGrid.Name = "butGrid";
            this.butGrid.Size = new System.Drawing.Size(175, 23);
            this.butGrid.TabIndex = 2;
            this.butGrid.Text = "View Spreadsheet";
            this.butGrid.UseVisualStyleBackColor = true;
            this.butGrid.Click += new System.EventHandler(this.butGrid_Click);
            // 
            // cb
            // 
            this.cb.FormattingEnabled = true;
            this.cb.Location = new System.Drawing.Point(10, 93);
            this.cb.Name = "cb";
            this.cb.Size = new System.Drawing.Size(371, 21);
            this.cb.TabIndex = 3;
            this.cb.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
            // 
            // rtb
            // 
            this.rtb.Location = new System.Drawing.Point(10, 12);
            this.rtb.Name = "rtb";
            this.rtb.Size = new System.Drawing.Size(616, 60);
            this.rtb.TabIndex = 4;
            this.rtb.Text = "";
            // 
            // butSaveAndUpdate
            // 
            this.butSaveAndUpdate.Location = new System.Drawing.Point(385, 149);
            this.butSaveAndUpdate.Name = "butSaveAndUpdate";
            this.butSaveAndUpdate.Size = new System.Drawing.Size(220, 23);
            this.butSaveAndUpdate.TabIndex = 5;
            this.butSaveAndUpdate.Text = "Update All Transmitters and Close";
            this.butSaveAndUpdate.UseVisualStyleBackColor = true;
            this.butSaveAndUpdate.Click += new System.EventHandler(this.butSaveAndUpdate_Click);
            // 
            // cbTX
            // 
            this.cbTX.FormattingEnabled = true;
            this.cbTX.Location = new System.Drawing.Point(387, 93);
            this.cbTX.Name = "cbTX";
            this.cbTX.Size = new System.Drawing.Size(239, 21);
            this.cbTX.TabIndex = 6;
            this.cbTX.SelectedIndexChanged += new System.EventHandler(this.cbTX_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Select by meter";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(384, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Select by Sector";
            // 
            // RouterGridSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 175);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbTX);
            this.Controls.Add(this.butSaveAndUpdate);
            this.Controls.Add(this.rtb);
            this.Controls.Add(this.cb);
            this.Controls.Add(this.butGrid);
            this.Controls.Add(this.butRV);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "RouterGridSelection";
            this.ShowIcon = false;
            this.Text = "Choose to edit spreadsheet or edit individual routers";
            this.Load += new System.EventHandler(this.RouterGridSelection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butRV;
        private System.Windows.Forms.Button butGrid;
        private System.Windows.Forms.ComboBox cb;
        private System.Windows.Forms.RichTextBox rtb;
        private System.Windows.Forms.Button butSaveAndUpdate;
        private System.Windows.Forms.ComboBox cbTX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
