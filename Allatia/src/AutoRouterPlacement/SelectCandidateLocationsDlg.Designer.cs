namespace AutoRouterPlacement
{
    partial class SelectCandidateLocationsDlg
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.gbFile = new System.Windows.Forms.GroupBox();
            this.butPoleSnap = new System.Windows.Forms.Button();
            this.labelCandidatesFile = new System.Windows.Forms.Label();
            this.butCreateCandidate = new System.Windows.Forms.Button();
            this.but_browse_tx = new System.Windows.Forms.Button();
            this.textCollectorCandidates = new System.Windows.Forms.TextBox();
            this.rb_create_from_file = new System.Windows.Forms.RadioButton();
            this.labelNewGroup = new System.Windows.Forms.Label();
            this.text_new_txgroup = new System.Windows.Forms.TextBox();
            this.labelTemplate = new System.Windows.Forms.Label();
            this.cb_template = new System.Windows.Forms.ComboBox();
            this.rb_use_tx_group = new System.Windows.Forms.RadioButton();
            this.cb_tx_group = new System.Windows.Forms.ComboBox();
            this.butCreateNewTxGroup = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.rb_use_pole_file = new System.Windows.Forms.RadioButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbPoleFile = new System.Windows.Forms.GroupBox();
            this.gbFile.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbPoleFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(460, 402);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(541, 402);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "C&ancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // gbFile
            // 
            this.gbFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFile.Controls.Add(this.butPoleSnap);
            this.gbFile.Controls.Add(this.labelCandidatesFile);
            this.gbFile.Controls.Add(this.butCreateCandidate);
            this.gbFile.Controls.Add(this.but_browse_tx);
            this.gbFile.Controls.Add(this.textCollectorCandidates);
            this.gbFile.Location = new System.Drawing.Point(5, 61);
            this.gbFile.Name = "gbFile";
            this.gbFile.Padding = new System.Windows.Forms.Padding(5);
            this.gbFile.Size = new System.Drawing.Size(604, 103);
            this.gbFile.TabIndex = 18;
            this.gbFile.TabStop = false;
            // 
            // butPoleSnap
            // 
            this.butPoleSnap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butPoleSnap.Location = new System.Drawing.Point(421, 73);
            this.butPoleSnap.Name = "butPoleSnap";
            this.butPoleSnap.Size = new System.Drawing.Size(175, 23);
            this.butPoleSnap.TabIndex = 23;
            this.butPoleSnap.Text = "Create file from subset of Poles";
            this.butPoleSnap.UseVisualStyleBackColor = true;
            this.butPoleSnap.Click += new System.EventHandler(this.butPoleSnap_Click);
            // 
            // labelCandidatesFile
            // 
            this.labelCandidatesFile.AutoSize = true;
            this.labelCandidatesFile.Location = new System.Drawing.Point(8, 18);
            this.labelCandidatesFile.Name = "labelCandidatesFile";
            this.labelCandidatesFile.Size = new System.Drawing.Size(117, 13);
            this.labelCandidatesFile.TabIndex = 12;
            this.labelCandidatesFile.Text = "Router Candidates File:";
            // 
            // butCreateCandidate
            // 
            this.butCreateCandidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCreateCandidate.Location = new System.Drawing.Point(312, 73);
            this.butCreateCandidate.Name = "butCreateCandidate";
            this.butCreateCandidate.Size = new System.Drawing.Size(103, 23);
            this.butCreateCandidate.TabIndex = 11;
            this.butCreateCandidate.Text = "Create file";
            this.butCreateCandidate.UseVisualStyleBackColor = true;
            this.butCreateCandidate.Click += new System.EventHandler(this.butCreateCandidate_Click);
            // 
            // but_browse_tx
            // 
            this.but_browse_tx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.but_browse_tx.Location = new System.Drawing.Point(509, 13);
            this.but_browse_tx.Name = "but_browse_tx";
            this.but_browse_tx.Size = new System.Drawing.Size(87, 23);
            this.but_browse_tx.TabIndex = 10;
            this.but_browse_tx.Text = "Browse...";
            this.but_browse_tx.UseVisualStyleBackColor = true;
            this.but_browse_tx.Click += new System.EventHandler(this.but_browse_tx_Click);
            // 
            // textCollectorCandidates
            // 
            this.textCollectorCandidates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCollectorCandidates.Location = new System.Drawing.Point(8, 42);
            this.textCollectorCandidates.Name = "textCollectorCandidates";
            this.textCollectorCandidates.Size = new System.Drawing.Size(588, 20);
            this.textCollectorCandidates.TabIndex = 9;
            this.textCollectorCandidates.TextChanged += new System.EventHandler(this.textCollectorCandidates_TextChanged);
            // 
            // rb_create_from_file
            // 
            this.rb_create_from_file.AutoSize = true;
            this.rb_create_from_file.Location = new System.Drawing.Point(20, 83);
            this.rb_create_from_file.Name = "rb_create_from_file";
            this.rb_create_from_file.Size = new System.Drawing.Size(126, 17);
            this.rb_create_from_file.TabIndex = 22;
            this.rb_create_from_file.TabStop = true;
            this.rb_create_from_file.Text = "Use Routers from file:";
            this.rb_create_from_file.UseVisualStyleBackColor = true;
            this.rb_create_from_file.CheckedChanged += new System.EventHandler(this.rb_create_from_file_CheckedChanged);
            // 
            // labelNewGroup
            // 
            this.labelNewGroup.Location = new System.Drawing.Point(8, 24);
            this.labelNewGroup.Name = "labelNewGroup";
            this.labelNewGroup.Size = new System.Drawing.Size(133, 13);
            this.labelNewGroup.TabIndex = 20;
            this.labelNewGroup.Text = "New Router group name:";
            this.labelNewGroup.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // text_new_txgroup
            // 
            this.text_new_txgroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_new_txgroup.Location = new System.Drawing.Point(147, 21);
            this.text_new_txgroup.Name = "text_new_txgroup";
            this.text_new_txgroup.Size = new System.Drawing.Size(445, 20);
            this.text_new_txgroup.TabIndex = 19;
            this.text_new_txgroup.TextChanged += new System.EventHandler(this.text_new_txgroup_TextChanged);
            // 
            // labelTemplate
            // 
            this.labelTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTemplate.Location = new System.Drawing.Point(59, 24);
            this.labelTemplate.Name = "labelTemplate";
            this.labelTemplate.Size = new System.Drawing.Size(223, 13);
            this.labelTemplate.TabIndex = 15;
            this.labelTemplate.Text = "Router template for group and file creation:";
            this.labelTemplate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cb_template
            // 
            this.cb_template.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_template.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_template.FormattingEnabled = true;
            this.cb_template.Location = new System.Drawing.Point(288, 19);
            this.cb_template.Name = "cb_template";
            this.cb_template.Size = new System.Drawing.Size(267, 21);
            this.cb_template.TabIndex = 14;
            // 
            // rb_use_tx_group
            // 
            this.rb_use_tx_group.AutoSize = true;
            this.rb_use_tx_group.Location = new System.Drawing.Point(18, 13);
            this.rb_use_tx_group.Name = "rb_use_tx_group";
            this.rb_use_tx_group.Size = new System.Drawing.Size(150, 17);
            this.rb_use_tx_group.TabIndex = 22;
            this.rb_use_tx_group.TabStop = true;
            this.rb_use_tx_group.Text = "Use existing Router group:";
            this.rb_use_tx_group.UseVisualStyleBackColor = true;
            this.rb_use_tx_group.CheckedChanged += new System.EventHandler(this.rb_use_tx_group_CheckedChanged);
            // 
            // cb_tx_group
            // 
            this.cb_tx_group.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_tx_group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_tx_group.FormattingEnabled = true;
            this.cb_tx_group.Location = new System.Drawing.Point(179, 12);
            this.cb_tx_group.Name = "cb_tx_group";
            this.cb_tx_group.Size = new System.Drawing.Size(385, 21);
            this.cb_tx_group.TabIndex = 17;
            this.cb_tx_group.SelectedIndexChanged += new System.EventHandler(this.cb_tx_group_SelectedIndexChanged);
            // 
            // butCreateNewTxGroup
            // 
            this.butCreateNewTxGroup.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.butCreateNewTxGroup.Location = new System.Drawing.Point(153, 47);
            this.butCreateNewTxGroup.Name = "butCreateNewTxGroup";
            this.butCreateNewTxGroup.Size = new System.Drawing.Size(302, 23);
            this.butCreateNewTxGroup.TabIndex = 18;
            this.butCreateNewTxGroup.Text = "Create new group using candidates file";
            this.butCreateNewTxGroup.UseVisualStyleBackColor = true;
            this.butCreateNewTxGroup.Click += new System.EventHandler(this.butCreateNewTxGroup_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // rb_use_pole_file
            // 
            this.rb_use_pole_file.AutoSize = true;
            this.rb_use_pole_file.Location = new System.Drawing.Point(19, 47);
            this.rb_use_pole_file.Name = "rb_use_pole_file";
            this.rb_use_pole_file.Size = new System.Drawing.Size(115, 17);
            this.rb_use_pole_file.TabIndex = 0;
            this.rb_use_pole_file.TabStop = true;
            this.rb_use_pole_file.Text = "Use Pole database";
            this.rb_use_pole_file.UseVisualStyleBackColor = true;
            this.rb_use_pole_file.CheckedChanged += new System.EventHandler(this.rb_use_pole_file_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.butCreateNewTxGroup);
            this.groupBox1.Controls.Add(this.labelNewGroup);
            this.groupBox1.Controls.Add(this.text_new_txgroup);
            this.groupBox1.Location = new System.Drawing.Point(9, 180);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(600, 81);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Group Creation Tool";
            // 
            // gbPoleFile
            // 
            this.gbPoleFile.Controls.Add(this.groupBox1);
            this.gbPoleFile.Controls.Add(this.gbFile);
            this.gbPoleFile.Controls.Add(this.cb_template);
            this.gbPoleFile.Controls.Add(this.labelTemplate);
            this.gbPoleFile.Location = new System.Drawing.Point(7, 113);
            this.gbPoleFile.Name = "gbPoleFile";
            this.gbPoleFile.Size = new System.Drawing.Size(619, 276);
            this.gbPoleFile.TabIndex = 24;
            this.gbPoleFile.TabStop = false;
            // 
            // SelectCandidateLocationsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 437);
            this.Controls.Add(this.gbPoleFile);
            this.Controls.Add(this.rb_use_tx_group);
            this.Controls.Add(this.cb_tx_group);
            this.Controls.Add(this.rb_use_pole_file);
            this.Controls.Add(this.rb_create_from_file);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(1000, 500);
            this.MinimumSize = new System.Drawing.Size(501, 395);
            this.Name = "SelectCandidateLocationsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Router Candidates for Autoselection";
            this.Load += new System.EventHandler(this.SelectCandidateLocationsDlg_Load);
            this.gbFile.ResumeLayout(false);
            this.gbFile.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbPoleFile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.GroupBox gbFile;
        private System.Windows.Forms.Label labelNewGroup;
        private System.Windows.Forms.ComboBox cb_tx_group;
        private System.Windows.Forms.TextBox text_new_txgroup;
        private System.Windows.Forms.Button butCreateNewTxGroup;
        private System.Windows.Forms.Label labelTemplate;
        private System.Windows.Forms.ComboBox cb_template;
        private System.Windows.Forms.Label labelCandidatesFile;
        private System.Windows.Forms.Button butCreateCandidate;
        private System.Windows.Forms.Button but_browse_tx;
        private System.Windows.Forms.TextBox textCollectorCandidates;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.RadioButton rb_create_from_file;
        private System.Windows.Forms.RadioButton rb_use_tx_group;
        private System.Windows.Forms.RadioButton rb_use_pole_file;
        private System.Windows.Forms.Button butPoleSnap;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbPoleFile;
    }
}
