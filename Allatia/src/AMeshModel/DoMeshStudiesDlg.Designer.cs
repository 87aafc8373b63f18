namespace AMeshModel
{
    partial class DoMeshStudiesDlg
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
            this._btnSetupPropParameters = new System.Windows.Forms.Button();
            this._btnSingleCalcSettings = new System.Windows.Forms.Button();
            this._btnPreprocessAndSort = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.butClearSetup = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butClearRun = new System.Windows.Forms.Button();
            this.butFastSetup = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb_tx_group = new System.Windows.Forms.ComboBox();
            this.labelSelectAGroup = new System.Windows.Forms.Label();
            this.labMxxGroup = new System.Windows.Forms.Label();
            this.label_Feedback = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnSetupPropParameters
            // 
            this._btnSetupPropParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSetupPropParameters.Location = new System.Drawing.Point(6, 19);
            this._btnSetupPropParameters.Name = "_btnSetupPropParameters";
            this._btnSetupPropParameters.Size = new System.Drawing.Size(308, 23);
            this._btnSetupPropParameters.TabIndex = 0;
            this._btnSetupPropParameters.Text = "Set up Link Propagation for Initial Sorting...";
            this._btnSetupPropParameters.UseVisualStyleBackColor = true;
            this._btnSetupPropParameters.Click += new System.EventHandler(this._btnSetupPropParameters_Click);
            // 
            // _btnSingleCalcSettings
            // 
            this._btnSingleCalcSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSingleCalcSettings.Location = new System.Drawing.Point(6, 95);
            this._btnSingleCalcSettings.Name = "_btnSingleCalcSettings";
            this._btnSingleCalcSettings.Size = new System.Drawing.Size(308, 23);
            this._btnSingleCalcSettings.TabIndex = 1;
            this._btnSingleCalcSettings.Text = "Set up Link Propagation for single Router calculations...";
            this._btnSingleCalcSettings.UseVisualStyleBackColor = true;
            this._btnSingleCalcSettings.Click += new System.EventHandler(this._btnSingleCalcSettings_Click);
            // 
            // _btnPreprocessAndSort
            // 
            this._btnPreprocessAndSort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnPreprocessAndSort.Location = new System.Drawing.Point(6, 106);
            this._btnPreprocessAndSort.Name = "_btnPreprocessAndSort";
            this._btnPreprocessAndSort.Size = new System.Drawing.Size(308, 25);
            this._btnPreprocessAndSort.TabIndex = 2;
            this._btnPreprocessAndSort.Text = "Setup and Sort ...";
            this._btnPreprocessAndSort.UseVisualStyleBackColor = true;
            this._btnPreprocessAndSort.Click += new System.EventHandler(this._btnPreprocessAndSort_Click);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(257, 348);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 6;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(176, 348);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 4;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // butClearSetup
            // 
            this.butClearSetup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butClearSetup.Location = new System.Drawing.Point(6, 48);
            this.butClearSetup.Name = "butClearSetup";
            this.butClearSetup.Size = new System.Drawing.Size(308, 23);
            this.butClearSetup.TabIndex = 7;
            this.butClearSetup.Text = "Clear Setup Propagation Cache";
            this.butClearSetup.UseVisualStyleBackColor = true;
            this.butClearSetup.Click += new System.EventHandler(this.butClearSetup_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.butClearRun);
            this.groupBox1.Controls.Add(this.butClearSetup);
            this.groupBox1.Controls.Add(this._btnSetupPropParameters);
            this.groupBox1.Controls.Add(this._btnSingleCalcSettings);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 156);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Propagation and Caching Setup";
            // 
            // butClearRun
            // 
            this.butClearRun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butClearRun.Location = new System.Drawing.Point(6, 124);
            this.butClearRun.Name = "butClearRun";
            this.butClearRun.Size = new System.Drawing.Size(308, 23);
            this.butClearRun.TabIndex = 8;
            this.butClearRun.Text = "Clear Single Router Propagation Cache";
            this.butClearRun.UseVisualStyleBackColor = true;
            this.butClearRun.Click += new System.EventHandler(this.butClearRun_Click_1);
            // 
            // butFastSetup
            // 
            this.butFastSetup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butFastSetup.Location = new System.Drawing.Point(6, 137);
            this.butFastSetup.Name = "butFastSetup";
            this.butFastSetup.Size = new System.Drawing.Size(308, 25);
            this.butFastSetup.TabIndex = 9;
            this.butFastSetup.Text = "Express Setup and Sort";
            this.butFastSetup.UseVisualStyleBackColor = true;
            this.butFastSetup.Click += new System.EventHandler(this.butFastSetup_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cb_tx_group);
            this.groupBox2.Controls.Add(this.labelSelectAGroup);
            this.groupBox2.Controls.Add(this.labMxxGroup);
            this.groupBox2.Controls.Add(this.butFastSetup);
            this.groupBox2.Controls.Add(this._btnPreprocessAndSort);
            this.groupBox2.Location = new System.Drawing.Point(12, 174);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(320, 168);
            this.groupBox2.TabIndex = 62;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Setup and Sort for Megamesh";
            // 
            // cb_tx_group
            // 
            this.cb_tx_group.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_tx_group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_tx_group.FormattingEnabled = true;
            this.cb_tx_group.Location = new System.Drawing.Point(6, 79);
            this.cb_tx_group.Name = "cb_tx_group";
            this.cb_tx_group.Size = new System.Drawing.Size(279, 21);
            this.cb_tx_group.TabIndex = 18;
            this.cb_tx_group.SelectedIndexChanged += new System.EventHandler(this.cb_tx_group_SelectedIndexChanged);
            // 
            // labelSelectAGroup
            // 
            this.labelSelectAGroup.AutoSize = true;
            this.labelSelectAGroup.Location = new System.Drawing.Point(14, 49);
            this.labelSelectAGroup.Name = "labelSelectAGroup";
            this.labelSelectAGroup.Size = new System.Drawing.Size(90, 13);
            this.labelSelectAGroup.TabIndex = 11;
            this.labelSelectAGroup.Text = "Select a TxGroup";
            // 
            // labMxxGroup
            // 
            this.labMxxGroup.AutoSize = true;
            this.labMxxGroup.Location = new System.Drawing.Point(14, 20);
            this.labMxxGroup.Name = "labMxxGroup";
            this.labMxxGroup.Size = new System.Drawing.Size(35, 13);
            this.labMxxGroup.TabIndex = 10;
            this.labMxxGroup.Text = "label1";
            // 
            // label_Feedback
            // 
            this.label_Feedback.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_Feedback.AutoSize = true;
            this.label_Feedback.Location = new System.Drawing.Point(12, 353);
            this.label_Feedback.Name = "label_Feedback";
            this.label_Feedback.Size = new System.Drawing.Size(16, 13);
            this.label_Feedback.TabIndex = 10;
            this.label_Feedback.Text = "...";
            // 
            // DoMeshStudiesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 383);
            this.Controls.Add(this.label_Feedback);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DoMeshStudiesDlg";
            this.ShowInTaskbar = false;
            this.Text = "Set Up Mesh Studies";
            this.Load += new System.EventHandler(this.DoMeshStudiesDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _btnSetupPropParameters;
        private System.Windows.Forms.Button _btnSingleCalcSettings;
        private System.Windows.Forms.Button _btnPreprocessAndSort;
        private System.Windows.Forms.Button _btnHelp;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button butClearSetup;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button butClearRun;
        private System.Windows.Forms.Button butFastSetup;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label_Feedback;
        private System.Windows.Forms.Label labelSelectAGroup;
        private System.Windows.Forms.Label labMxxGroup;
        private System.Windows.Forms.ComboBox cb_tx_group;
    }
}
