namespace BraleVio.Buildings.MCSToKML
{
    partial class MCSToKMLDlg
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxUseLines = new System.Windows.Forms.CheckBox();
            this.checkBoxUseClosedPolygons = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxFloorHtAsSeparateFolder = new System.Windows.Forms.CheckBox();
            this.checkBoxSpecifyHeightColors = new System.Windows.Forms.CheckBox();
            this.buttonEditHeightColors = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownLineWidth = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxOutputFile = new System.Windows.Forms.TextBox();
            this.textBoxSourceDirectory = new System.Windows.Forms.TextBox();
            this.buttonBrowseKML = new System.Windows.Forms.Button();
            this.buttonBrowseMCS = new System.Windows.Forms.Button();
            this.cx_showall = new System.Windows.Forms.CheckBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidth)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxUseLines);
            this.groupBox2.Controls.Add(this.checkBoxUseClosedPolygons);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.numericUpDownLineWidth);
            this.groupBox2.Location = new System.Drawing.Point(8, 100);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(542, 88);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Setup";
            // 
            // checkBoxUseLines
            // 
            this.checkBoxUseLines.AutoSize = true;
            this.checkBoxUseLines.Location = new System.Drawing.Point(353, 65);
            this.checkBoxUseLines.Name = "checkBoxUseLines";
            this.checkBoxUseLines.Size = new System.Drawing.Size(73, 17);
            this.checkBoxUseLines.TabIndex = 21;
            this.checkBoxUseLines.Text = "Use Lines";
            this.checkBoxUseLines.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseClosedPolygons
            // 
            this.checkBoxUseClosedPolygons.AutoSize = true;
            this.checkBoxUseClosedPolygons.Checked = true;
            this.checkBoxUseClosedPolygons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseClosedPolygons.Location = new System.Drawing.Point(353, 42);
            this.checkBoxUseClosedPolygons.Name = "checkBoxUseClosedPolygons";
            this.checkBoxUseClosedPolygons.Size = new System.Drawing.Size(126, 17);
            this.checkBoxUseClosedPolygons.TabIndex = 20;
            this.checkBoxUseClosedPolygons.Text = "Use Closed Polygons";
            this.checkBoxUseClosedPolygons.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxFloorHtAsSeparateFolder);
            this.groupBox3.Controls.Add(this.checkBoxSpecifyHeightColors);
            this.groupBox3.Controls.Add(this.buttonEditHeightColors);
            this.groupBox3.Location = new System.Drawing.Point(7, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(326, 63);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Height Color";
            // 
            // checkBoxFloorHtAsSeparateFolder
            // 
            this.checkBoxFloorHtAsSeparateFolder.AutoSize = true;
            this.checkBoxFloorHtAsSeparateFolder.Enabled = false;
            this.checkBoxFloorHtAsSeparateFolder.Location = new System.Drawing.Point(145, 40);
            this.checkBoxFloorHtAsSeparateFolder.Name = "checkBoxFloorHtAsSeparateFolder";
            this.checkBoxFloorHtAsSeparateFolder.Size = new System.Drawing.Size(172, 17);
            this.checkBoxFloorHtAsSeparateFolder.TabIndex = 20;
            this.checkBoxFloorHtAsSeparateFolder.Text = "Floor Height in Separate Folder";
            this.checkBoxFloorHtAsSeparateFolder.UseVisualStyleBackColor = true;
            // 
            // checkBoxSpecifyHeightColors
            // 
            this.checkBoxSpecifyHeightColors.AutoSize = true;
            this.checkBoxSpecifyHeightColors.Location = new System.Drawing.Point(7, 15);
            this.checkBoxSpecifyHeightColors.Name = "checkBoxSpecifyHeightColors";
            this.checkBoxSpecifyHeightColors.Size = new System.Drawing.Size(127, 17);
            this.checkBoxSpecifyHeightColors.TabIndex = 17;
            this.checkBoxSpecifyHeightColors.Text = "Specify Height Colors";
            this.checkBoxSpecifyHeightColors.UseVisualStyleBackColor = true;
            this.checkBoxSpecifyHeightColors.CheckedChanged += new System.EventHandler(this.checkBoxSpecifyHeightColors_CheckedChanged);
            // 
            // buttonEditHeightColors
            // 
            this.buttonEditHeightColors.Enabled = false;
            this.buttonEditHeightColors.Location = new System.Drawing.Point(8, 36);
            this.buttonEditHeightColors.Name = "buttonEditHeightColors";
            this.buttonEditHeightColors.Size = new System.Drawing.Size(107, 23);
            this.buttonEditHeightColors.TabIndex = 16;
            this.buttonEditHeightColors.Text = "Edit Height Colors";
            this.buttonEditHeightColors.UseVisualStyleBackColor = true;
            this.buttonEditHeightColors.Click += new System.EventHandler(this.buttonEditHeightColors_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(350, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "KML Line Width:";
            // 
            // numericUpDownLineWidth
            // 
            this.numericUpDownLineWidth.Location = new System.Drawing.Point(443, 15);
            this.numericUpDownLineWidth.Name = "numericUpDownLineWidth";
            this.numericUpDownLineWidth.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownLineWidth.TabIndex = 17;
            this.numericUpDownLineWidth.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxOutputFile);
            this.groupBox1.Controls.Add(this.textBoxSourceDirectory);
            this.groupBox1.Controls.Add(this.buttonBrowseKML);
            this.groupBox1.Controls.Add(this.buttonBrowseMCS);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(542, 83);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "File selection";
            // 
            // textBoxOutputFile
            // 
            this.textBoxOutputFile.Location = new System.Drawing.Point(6, 54);
            this.textBoxOutputFile.Name = "textBoxOutputFile";
            this.textBoxOutputFile.Size = new System.Drawing.Size(376, 20);
            this.textBoxOutputFile.TabIndex = 15;
            // 
            // textBoxSourceDirectory
            // 
            this.textBoxSourceDirectory.Location = new System.Drawing.Point(6, 19);
            this.textBoxSourceDirectory.Name = "textBoxSourceDirectory";
            this.textBoxSourceDirectory.Size = new System.Drawing.Size(376, 20);
            this.textBoxSourceDirectory.TabIndex = 13;
            // 
            // buttonBrowseKML
            // 
            this.buttonBrowseKML.Location = new System.Drawing.Point(388, 51);
            this.buttonBrowseKML.Name = "buttonBrowseKML";
            this.buttonBrowseKML.Size = new System.Drawing.Size(148, 23);
            this.buttonBrowseKML.TabIndex = 14;
            this.buttonBrowseKML.Text = "Browse KML file";
            this.buttonBrowseKML.UseVisualStyleBackColor = true;
            this.buttonBrowseKML.Click += new System.EventHandler(this.browseKMLFile_Click);
            // 
            // buttonBrowseMCS
            // 
            this.buttonBrowseMCS.Location = new System.Drawing.Point(388, 19);
            this.buttonBrowseMCS.Name = "buttonBrowseMCS";
            this.buttonBrowseMCS.Size = new System.Drawing.Size(148, 23);
            this.buttonBrowseMCS.TabIndex = 12;
            this.buttonBrowseMCS.Text = "Browse for MCS Directory";
            this.buttonBrowseMCS.UseVisualStyleBackColor = true;
            this.buttonBrowseMCS.Click += new System.EventHandler(this.buttonBrowseMCS_Click);
            // 
            // cx_showall
            // 
            this.cx_showall.AutoSize = true;
            this.cx_showall.Location = new System.Drawing.Point(41, 225);
            this.cx_showall.Name = "cx_showall";
            this.cx_showall.Size = new System.Drawing.Size(66, 17);
            this.cx_showall.TabIndex = 22;
            this.cx_showall.Text = "Show all";
            this.cx_showall.UseVisualStyleBackColor = true;
            // 
            // buttonRun
            // 
            this.buttonRun.Location = new System.Drawing.Point(140, 211);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(197, 31);
            this.buttonRun.TabIndex = 21;
            this.buttonRun.Text = "RUN (parsefile and create KML file)";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.run_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Location = new System.Drawing.Point(14, 249);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(530, 410);
            this.richTextBox1.TabIndex = 20;
            this.richTextBox1.Text = "";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(374, 215);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 25;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Visible = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(466, 215);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // MCSToKMLDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 667);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cx_showall);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.richTextBox1);
            this.Name = "MCSToKMLDlg";
            this.Text = "MCS to KML";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidth)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownLineWidth;
        private System.Windows.Forms.Button buttonEditHeightColors;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxOutputFile;
        private System.Windows.Forms.TextBox textBoxSourceDirectory;
        private System.Windows.Forms.Button buttonBrowseKML;
        private System.Windows.Forms.Button buttonBrowseMCS;
        private System.Windows.Forms.CheckBox cx_showall;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBoxSpecifyHeightColors;
        private System.Windows.Forms.CheckBox checkBoxFloorHtAsSeparateFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.CheckBox checkBoxUseLines;
        private System.Windows.Forms.CheckBox checkBoxUseClosedPolygons;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
