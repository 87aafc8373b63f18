namespace SyleRa
{
    using System.Windows.Forms;

    partial class BuildingDatabaseDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonHelp;
        private GroupBox groupBox1;
        private Button browseBuildingAttribute;
        private Button browseWallMaterial;
        private Button browseBuildingFloorplanDirectory;
        private TextBox textBuildingAttribute;
        private Label labelBuildingAttribute;
        private Button buttonEditWallMaterial;
        private TextBox textWallMaterial;
        private Label labelWallMaterial;
        private TextBox textBuildingFloorplanDirectory;
        private Label labelBuildingFloorplanDirectory;
        private CheckBox checkBoxPreprocess;
        private Label labelHeightErrorMargin;
        private Label labelUnits;
        private NumericUpDown numericHeightErrorMargin;
        private GroupBox groupBox2;
        private ComboBox comboBoxTemplate;
        private Label labelTemplate;
        private Button browseDAS;
        private TextBox textDAS;
        private CheckBox checkBoxDAS;
        private OpenFileDialog openWallMaterial;
        private OpenFileDialog openBuildingAttribute;
        private FolderBrowserDialog browserBuildingFloorplanDirectory;
        private FolderBrowserDialog browserDAS;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.buttonHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.browseBuildingAttribute = new System.Windows.Forms.Button();
            this.browseWallMaterial = new System.Windows.Forms.Button();
            this.textBuildingAttribute = new System.Windows.Forms.TextBox();
            this.labelBuildingAttribute = new System.Windows.Forms.Label();
            this.buttonEditWallMaterial = new System.Windows.Forms.Button();
            this.textWallMaterial = new System.Windows.Forms.TextBox();
            this.labelWallMaterial = new System.Windows.Forms.Label();
            this.textBuildingFloorplanDirectory = new System.Windows.Forms.TextBox();
            this.labelBuildingFloorplanDirectory = new System.Windows.Forms.Label();
            this.checkBoxPreprocess = new System.Windows.Forms.CheckBox();
            this.labelHeightErrorMargin = new System.Windows.Forms.Label();
            this.labelUnits = new System.Windows.Forms.Label();
            this.numericHeightErrorMargin = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxTemplate = new System.Windows.Forms.ComboBox();
            this.labelTemplate = new System.Windows.Forms.Label();
            this.browseDAS = new System.Windows.Forms.Button();
            this.textDAS = new System.Windows.Forms.TextBox();
            this.checkBoxDAS = new System.Windows.Forms.CheckBox();
            this.openWallMaterial = new System.Windows.Forms.OpenFileDialog();
            this.openBuildingAttribute = new System.Windows.Forms.OpenFileDialog();
            this.browserBuildingFloorplanDirectory = new System.Windows.Forms.FolderBrowserDialog();
            this.browserDAS = new System.Windows.Forms.FolderBrowserDialog();
            this.browseBuildingFloorplanDirectory = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericHeightErrorMargin)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(76, 351);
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
            this.buttonCancel.Location = new System.Drawing.Point(180, 351);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(284, 351);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.browseBuildingAttribute);
            this.groupBox1.Controls.Add(this.browseWallMaterial);
            this.groupBox1.Controls.Add(this.browseBuildingFloorplanDirectory);
            this.groupBox1.Controls.Add(this.textBuildingAttribute);
            this.groupBox1.Controls.Add(this.labelBuildingAttribute);
            this.groupBox1.Controls.Add(this.buttonEditWallMaterial);
            this.groupBox1.Controls.Add(this.textWallMaterial);
            this.groupBox1.Controls.Add(this.labelWallMaterial);
            this.groupBox1.Controls.Add(this.textBuildingFloorplanDirectory);
            this.groupBox1.Controls.Add(this.labelBuildingFloorplanDirectory);
            this.groupBox1.Controls.Add(this.checkBoxPreprocess);
            this.groupBox1.Controls.Add(this.labelHeightErrorMargin);
            this.groupBox1.Controls.Add(this.labelUnits);
            this.groupBox1.Controls.Add(this.numericHeightErrorMargin);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(409, 332);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // browseBuildingAttribute
            // 
            this.browseBuildingAttribute.Location = new System.Drawing.Point(313, 141);
            this.browseBuildingAttribute.Name = "browseBuildingAttribute";
            this.browseBuildingAttribute.Size = new System.Drawing.Size(75, 23);
            this.browseBuildingAttribute.TabIndex = 15;
            this.browseBuildingAttribute.Text = "Browse...";
            this.browseBuildingAttribute.UseVisualStyleBackColor = true;
            this.browseBuildingAttribute.Click += new System.EventHandler(this.browseBuildingAttribute_Click);
            // 
            // browseWallMaterial
            // 
            this.browseWallMaterial.Location = new System.Drawing.Point(313, 73);
            this.browseWallMaterial.Name = "browseWallMaterial";
            this.browseWallMaterial.Size = new System.Drawing.Size(75, 23);
            this.browseWallMaterial.TabIndex = 14;
            this.browseWallMaterial.Text = "Browse...";
            this.browseWallMaterial.UseVisualStyleBackColor = true;
            this.browseWallMaterial.Click += new System.EventHandler(this.browseWallMaterial_Click);
            // 
            // textBuildingAttribute
            // 
            this.textBuildingAttribute.Location = new System.Drawing.Point(11, 143);
            this.textBuildingAttribute.Name = "textBuildingAttribute";
            this.textBuildingAttribute.Size = new System.Drawing.Size(293, 20);
            this.textBuildingAttribute.TabIndex = 12;
            // 
            // labelBuildingAttribute
            // 
            this.labelBuildingAttribute.AutoSize = true;
            this.labelBuildingAttribute.Location = new System.Drawing.Point(11, 127);
            this.labelBuildingAttribute.Name = "labelBuildingAttribute";
            this.labelBuildingAttribute.Size = new System.Drawing.Size(130, 13);
            this.labelBuildingAttribute.TabIndex = 11;
            this.labelBuildingAttribute.Text = "Building attribute filename:";
            // 
            // buttonEditWallMaterial
            // 
            this.buttonEditWallMaterial.Location = new System.Drawing.Point(11, 101);
            this.buttonEditWallMaterial.Name = "buttonEditWallMaterial";
            this.buttonEditWallMaterial.Size = new System.Drawing.Size(146, 23);
            this.buttonEditWallMaterial.TabIndex = 10;
            this.buttonEditWallMaterial.Text = "Edit wall material type file...";
            this.buttonEditWallMaterial.UseVisualStyleBackColor = true;
            this.buttonEditWallMaterial.Click += new System.EventHandler(this.buttonEditWallMaterial_Click);
            // 
            // textWallMaterial
            // 
            this.textWallMaterial.Location = new System.Drawing.Point(11, 75);
            this.textWallMaterial.Name = "textWallMaterial";
            this.textWallMaterial.Size = new System.Drawing.Size(293, 20);
            this.textWallMaterial.TabIndex = 9;
            // 
            // labelWallMaterial
            // 
            this.labelWallMaterial.AutoSize = true;
            this.labelWallMaterial.Location = new System.Drawing.Point(11, 59);
            this.labelWallMaterial.Name = "labelWallMaterial";
            this.labelWallMaterial.Size = new System.Drawing.Size(133, 13);
            this.labelWallMaterial.TabIndex = 8;
            this.labelWallMaterial.Text = "Wall material type data file:";
            // 
            // textBuildingFloorplanDirectory
            // 
            this.textBuildingFloorplanDirectory.Location = new System.Drawing.Point(11, 36);
            this.textBuildingFloorplanDirectory.Name = "textBuildingFloorplanDirectory";
            this.textBuildingFloorplanDirectory.Size = new System.Drawing.Size(293, 20);
            this.textBuildingFloorplanDirectory.TabIndex = 7;
            // 
            // labelBuildingFloorplanDirectory
            // 
            this.labelBuildingFloorplanDirectory.AutoSize = true;
            this.labelBuildingFloorplanDirectory.Location = new System.Drawing.Point(11, 16);
            this.labelBuildingFloorplanDirectory.Name = "labelBuildingFloorplanDirectory";
            this.labelBuildingFloorplanDirectory.Size = new System.Drawing.Size(220, 13);
            this.labelBuildingFloorplanDirectory.TabIndex = 6;
            this.labelBuildingFloorplanDirectory.Text = "Building/Floorplan database directory (.MCS):";
            // 
            // checkBoxPreprocess
            // 
            this.checkBoxPreprocess.AutoSize = true;
            this.checkBoxPreprocess.Location = new System.Drawing.Point(6, 288);
            this.checkBoxPreprocess.Name = "checkBoxPreprocess";
            this.checkBoxPreprocess.Size = new System.Drawing.Size(283, 17);
            this.checkBoxPreprocess.TabIndex = 5;
            this.checkBoxPreprocess.Text = "Preprocess building data for wall closures/connections";
            this.checkBoxPreprocess.UseVisualStyleBackColor = true;
            // 
            // labelHeightErrorMargin
            // 
            this.labelHeightErrorMargin.AutoSize = true;
            this.labelHeightErrorMargin.Location = new System.Drawing.Point(16, 308);
            this.labelHeightErrorMargin.Name = "labelHeightErrorMargin";
            this.labelHeightErrorMargin.Size = new System.Drawing.Size(205, 13);
            this.labelHeightErrorMargin.TabIndex = 3;
            this.labelHeightErrorMargin.Text = "Building height error margin for LOS paths:";
            // 
            // labelUnits
            // 
            this.labelUnits.AutoSize = true;
            this.labelUnits.Location = new System.Drawing.Point(318, 308);
            this.labelUnits.Name = "labelUnits";
            this.labelUnits.Size = new System.Drawing.Size(15, 13);
            this.labelUnits.TabIndex = 2;
            this.labelUnits.Text = "m";
            // 
            // numericHeightErrorMargin
            // 
            this.numericHeightErrorMargin.DecimalPlaces = 2;
            this.numericHeightErrorMargin.Location = new System.Drawing.Point(237, 306);
            this.numericHeightErrorMargin.Name = "numericHeightErrorMargin";
            this.numericHeightErrorMargin.Size = new System.Drawing.Size(75, 20);
            this.numericHeightErrorMargin.TabIndex = 1;
            this.numericHeightErrorMargin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBoxTemplate);
            this.groupBox2.Controls.Add(this.labelTemplate);
            this.groupBox2.Controls.Add(this.browseDAS);
            this.groupBox2.Controls.Add(this.textDAS);
            this.groupBox2.Controls.Add(this.checkBoxDAS);
            this.groupBox2.Location = new System.Drawing.Point(6, 174);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(396, 100);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "DAS";
            // 
            // comboBoxTemplate
            // 
            this.comboBoxTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplate.FormattingEnabled = true;
            this.comboBoxTemplate.Location = new System.Drawing.Point(106, 72);
            this.comboBoxTemplate.Name = "comboBoxTemplate";
            this.comboBoxTemplate.Size = new System.Drawing.Size(192, 21);
            this.comboBoxTemplate.TabIndex = 4;
            // 
            // labelTemplate
            // 
            this.labelTemplate.AutoSize = true;
            this.labelTemplate.Location = new System.Drawing.Point(6, 75);
            this.labelTemplate.Name = "labelTemplate";
            this.labelTemplate.Size = new System.Drawing.Size(94, 13);
            this.labelTemplate.TabIndex = 3;
            this.labelTemplate.Text = "DAS Tx Template:";
            // 
            // browseDAS
            // 
            this.browseDAS.Location = new System.Drawing.Point(307, 45);
            this.browseDAS.Name = "browseDAS";
            this.browseDAS.Size = new System.Drawing.Size(75, 23);
            this.browseDAS.TabIndex = 2;
            this.browseDAS.Text = "Browse...";
            this.browseDAS.UseVisualStyleBackColor = true;
            this.browseDAS.Click += new System.EventHandler(this.browseDAS_Click);
            // 
            // textDAS
            // 
            this.textDAS.Location = new System.Drawing.Point(5, 47);
            this.textDAS.Name = "textDAS";
            this.textDAS.Size = new System.Drawing.Size(293, 20);
            this.textDAS.TabIndex = 1;
            // 
            // checkBoxDAS
            // 
            this.checkBoxDAS.AutoSize = true;
            this.checkBoxDAS.Location = new System.Drawing.Point(6, 23);
            this.checkBoxDAS.Name = "checkBoxDAS";
            this.checkBoxDAS.Size = new System.Drawing.Size(168, 17);
            this.checkBoxDAS.TabIndex = 0;
            this.checkBoxDAS.Text = "Use DAS Design files (.MDL)?";
            this.checkBoxDAS.UseVisualStyleBackColor = true;
            this.checkBoxDAS.CheckedChanged += new System.EventHandler(this.checkBoxDAS_CheckedChanged);
            // 
            // browseBuildingFloorplanDirectory
            // 
            this.browseBuildingFloorplanDirectory.Location = new System.Drawing.Point(313, 34);
            this.browseBuildingFloorplanDirectory.Name = "browseBuildingFloorplanDirectory";
            this.browseBuildingFloorplanDirectory.Size = new System.Drawing.Size(75, 23);
            this.browseBuildingFloorplanDirectory.TabIndex = 13;
            this.browseBuildingFloorplanDirectory.Text = "Browse...";
            this.browseBuildingFloorplanDirectory.UseVisualStyleBackColor = true;
            this.browseBuildingFloorplanDirectory.Click += new System.EventHandler(this.browseBuildingFloorplanDirectory_Click);
            // 
            // BuildingDatabaseDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(434, 381);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuildingDatabaseDlg";
            this.Text = "Building/Floor Plan Database";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericHeightErrorMargin)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
