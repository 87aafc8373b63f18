using System.Drawing;
namespace DravoRo
{
    partial class ALLATIADetailsGridDlg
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
            this.m_DetailsGrid = new SyleRa.Grid_Stuff.ALLATIA_Grid();
            this.m_BtnOK = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.m_BtnCSVLoad = new System.Windows.Forms.Button();
            this.m_BtnCSVWrite = new System.Windows.Forms.Button();
            this.m_CBTemplateNames = new System.Windows.Forms.ComboBox();
            this.m_LblTemplate = new System.Windows.Forms.Label();
            this.m_LBGroups = new System.Windows.Forms.ListBox();
            this.m_BtnTabHide = new System.Windows.Forms.Button();
            this.m_TabExtra = new System.Windows.Forms.TabControl();
            this.m_TabGroups = new System.Windows.Forms.TabPage();
            this._btnAddRowToGroup = new System.Windows.Forms.Button();
            this._cbGroupAdd = new System.Windows.Forms.ComboBox();
            this.m_TBGroupName = new System.Windows.Forms.TextBox();
            this.m_BtnRemoveFromGroup = new System.Windows.Forms.Button();
            this.m_BtnCreateGroup = new System.Windows.Forms.Button();
            this.m_BtnDeleteGroup = new System.Windows.Forms.Button();
            this.m_TabFilter = new System.Windows.Forms.TabPage();
            this.m_BtnFilterAdd = new System.Windows.Forms.Button();
            this.m_BtnFilterReplace = new System.Windows.Forms.Button();
            this.m_TabImportExport = new System.Windows.Forms.TabPage();
            this._cxIncludeUnits = new System.Windows.Forms.CheckBox();
            this._btnImportKML = new System.Windows.Forms.Button();
            this.m_BtnMifMidWrite = new System.Windows.Forms.Button();
            this.m_CkCSVHasHeaders = new System.Windows.Forms.CheckBox();
            this.m_GBGroups = new System.Windows.Forms.GroupBox();
            this.m_BtnTabReveal = new System.Windows.Forms.Button();
            this.m_BtnHelp = new System.Windows.Forms.Button();
            this.m_TabExtra.SuspendLayout();
            this.m_TabGroups.SuspendLayout();
            this.m_TabFilter.SuspendLayout();
            this.m_TabImportExport.SuspendLayout();
            this.m_GBGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_DetailsGrid
            // 
            this.m_DetailsGrid.AllowToolBarNavigation = true;
            this.m_DetailsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DetailsGrid.CSV_Dir = null;
            this.m_DetailsGrid.CSV_DisplayFileDialog = true;
            this.m_DetailsGrid.CSV_File = null;
            this.m_DetailsGrid.CSV_NoHeaderUseTmpFile = true;
            this.m_DetailsGrid.DataSource = null;
            this.m_DetailsGrid.DisplayContextColShowHide = true;
            this.m_DetailsGrid.DuplicatesOnImport = false;
            this.m_DetailsGrid.GridModified = false;
            this.m_DetailsGrid.KeyColumn = "";
            this.m_DetailsGrid.Location = new System.Drawing.Point( 180, 41);
            this.m_DetailsGrid.Name = "m_DetailsGrid";
            this.m_DetailsGrid.Size = new System.Drawing.Size(1009, 282);
            this.m_DetailsGrid.TabIndex = 0;
            this.m_DetailsGrid.Load += new System.EventHandler(this.m_SiteGrid_Load);
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_BtnOK.Location = new System.Drawing.Point(952, 334);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(75, 23);
            this.m_BtnOK.TabIndex = 1;
            this.m_BtnOK.Text = "&OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(( System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnCancel.CausesValidation = false;
            this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point(1033, 334);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_BtnCancel.TabIndex = 2;
            this.m_BtnCancel.Text = "&Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // m_BtnCSVLoad
            // 
            this.m_BtnCSVLoad.Location = new System.Drawing.Point(6, 6);
            this.m_BtnCSVLoad.Name = "m_BtnCSVLoad";
            this.m_BtnCSVLoad.Size = new System.Drawing.Size(100, 23);
            this.m_BtnCSVLoad.TabIndex = 3;
            this.m_BtnCSVLoad.Text = "Import from CSV";
            this.m_BtnCSVLoad.UseVisualStyleBackColor = true;
            this.m_BtnCSVLoad.Click += new System.EventHandler(this.m_BtnCSVLoad_Click);
            // 
            // m_BtnCSVWrite
            // 
            this.m_BtnCSVWrite.Location = new System.Drawing.Point(6, 35);
            this.m_BtnCSVWrite.Name = "m_BtnCSVWrite";
            this.m_BtnCSVWrite.Size = new System.Drawing.Size(100, 23);
            this.m_BtnCSVWrite.TabIndex = 4;
            this.m_BtnCSVWrite.Text = "Export to CSV";
            this.m_BtnCSVWrite.UseVisualStyleBackColor = true;
            this.m_BtnCSVWrite.Click += new System.EventHandler(this.m_BtnCSVWrite_Click);
            // 
            // m_CBTemplateNames
            // 
            this.m_CBTemplateNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CBTemplateNames.FormattingEnabled = true;
            this.m_CBTemplateNames.Location = new System.Drawing.Point(237, 12);
            this.m_CBTemplateNames.Name = "m_CBTemplateNames";
            this.m_CBTemplateNames.Size = new System.Drawing.Size(172, 21);
            this.m_CBTemplateNames.TabIndex = 5;
            this.m_CBTemplateNames.SelectedIndexChanged += new System.EventHandler(this.m_CBTemplateNames_SelectedIndexChanged);
            // 
            // m_LblTemplate
            // 
            this.m_LblTemplate.AutoSize = true;
            this.m_LblTemplate.Location = new System.Drawing.Point(177, 15);
            this.m_LblTemplate.Name = "m_LblTemplate";
            this.m_LblTemplate.Size = new System.Drawing.Size(54, 13);
            this.m_LblTemplate.TabIndex = 6;
            this.m_LblTemplate.Text = "Template:";
            // 
            // m_LBGroups
            // 
            this.m_LBGroups.FormattingEnabled = true;
            this.m_LBGroups.Location = new System.Drawing.Point(12, 25);
            this.m_LBGroups.Name = "m_LBGroups";
            this.m_LBGroups.Size = new System.Drawing.Size(141, 121);
            this.m_LBGroups.TabIndex = 7;
            this.m_LBGroups.SelectedIndexChanged += new System.EventHandler(this.m_LBGroups_SelectedIndexChanged);
            // 
            // m_BtnTabHide
            // 
            this.m_BtnTabHide.Location = new System.Drawing.Point(145, 26);
            this.m_BtnTabHide.Name = "m_BtnTabHide";
            this.m_BtnTabHide.Size = new System.Drawing.Size(15, 42);
            this.m_BtnTabHide.TabIndex = 8;
            this.m_BtnTabHide.Text = "<<";
            this.m_BtnTabHide.UseVisualStyleBackColor = true;
            this.m_BtnTabHide.Click += new System.EventHandler(this.m_BtnTabReveal_Click);
            // 
            // m_TabExtra
            // 
            this.m_TabExtra.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.m_TabExtra.Controls.Add(this.m_TabGroups);
            this.m_TabExtra.Controls.Add(this.m_TabFilter);
            this.m_TabExtra.Controls.Add(this.m_TabImportExport);
            this.m_TabExtra.Location = new System.Drawing.Point(12, 152);
            this.m_TabExtra.Multiline = true;
            this.m_TabExtra.Name = "m_TabExtra";
            this.m_TabExtra.SelectedIndex = 0;
            this.m_TabExtra.Size = new System.Drawing.Size(141, 204);
            this.m_TabExtra.TabIndex = 9;
            // 
            // m_TabGroups
            // 
            this.m_TabGroups.Controls.Add(this._btnAddRowToGroup);
            this.m_TabGroups.Controls.Add(this._cbGroupAdd);
            this.m_TabGroups.Controls.Add(this.m_TBGroupName);
            this.m_TabGroups.Controls.Add(this.m_BtnRemoveFromGroup);
            this.m_TabGroups.Controls.Add(this.m_BtnCreateGroup);
            this.m_TabGroups.Controls.Add(this.m_BtnDeleteGroup);
            this.m_TabGroups.Location = new System.Drawing.Point(4, 4);
            this.m_TabGroups.Name = "m_TabGroups";
            this.m_TabGroups.Padding = new System.Windows.Forms.Padding(3);
            this.m_TabGroups.Size = new System.Drawing.Size(133, 160);
            this.m_TabGroups.TabIndex = 0;
            this.m_TabGroups.Text = "Groups";
            this.m_TabGroups.UseVisualStyleBackColor = true;
            // 
            // _btnAddRowToGroup
            // 
            this._btnAddRowToGroup.Location = new System.Drawing.Point(6, 106);
            this._btnAddRowToGroup.Name = "_btnAddRowToGroup";
            this._btnAddRowToGroup.Size = new System.Drawing.Size(121, 23);
            this._btnAddRowToGroup.TabIndex = 17;
            this._btnAddRowToGroup.Text = "Add Rows to Group";
            this._btnAddRowToGroup.UseVisualStyleBackColor = true;
            this._btnAddRowToGroup.Click += new System.EventHandler(this._btnAddRowToGroup_Click);
            // 
            // _cbGroupAdd
            // 
            this._cbGroupAdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbGroupAdd.FormattingEnabled = true;
            this._cbGroupAdd.Location = new System.Drawing.Point(6, 135);
            this._cbGroupAdd.Name = "_cbGroupAdd";
            this._cbGroupAdd.Size = new System.Drawing.Size(121, 21);
            this._cbGroupAdd.TabIndex = 16;
            // 
            // m_TBGroupName
            // 
            this.m_TBGroupName.Location = new System.Drawing.Point(6, 35);
            this.m_TBGroupName.Name = "m_TBGroupName";
            this.m_TBGroupName.Size = new System.Drawing.Size(121, 20);
            this.m_TBGroupName.TabIndex = 14;
            // 
            // m_BtnRemoveFromGroup
            // 
            this.m_BtnRemoveFromGroup.Location = new System.Drawing.Point(6, 61);
            this.m_BtnRemoveFromGroup.Name = "m_BtnRemoveFromGroup";
            this.m_BtnRemoveFromGroup.Size = new System.Drawing.Size(121, 39);
            this.m_BtnRemoveFromGroup.TabIndex = 12;
            this.m_BtnRemoveFromGroup.Text = "Remove Row From Group";
            this.m_BtnRemoveFromGroup.UseVisualStyleBackColor = true;
            this.m_BtnRemoveFromGroup.Click += new System.EventHandler(this.m_BtnRemoveFromGroup_Click);
            // 
            // m_BtnCreateGroup
            // 
            this.m_BtnCreateGroup.Location = new System.Drawing.Point(6, 6);
            this.m_BtnCreateGroup.Name = "m_BtnCreateGroup";
            this.m_BtnCreateGroup.Size = new System.Drawing.Size(55, 23);
            this.m_BtnCreateGroup.TabIndex = 8;
            this.m_BtnCreateGroup.Text = "Create...";
            this.m_BtnCreateGroup.UseVisualStyleBackColor = true;
            this.m_BtnCreateGroup.Click += new System.EventHandler(this.m_BtnCreateGroup_Click);
            // 
            // m_BtnDeleteGroup
            // 
            this.m_BtnDeleteGroup.Location = new System.Drawing.Point(72, 6);
            this.m_BtnDeleteGroup.Name = "m_BtnDeleteGroup";
            this.m_BtnDeleteGroup.Size = new System.Drawing.Size(55, 23);
            this.m_BtnDeleteGroup.TabIndex = 13;
            this.m_BtnDeleteGroup.Text = "Delete";
            this.m_BtnDeleteGroup.UseVisualStyleBackColor = true;
            this.m_BtnDeleteGroup.Click += new System.EventHandler(this.m_BtnDeleteGroup_Click);
            // 
            // m_TabFilter
            // 
            this.m_TabFilter.Controls.Add(this.m_BtnFilterAdd);
            this.m_TabFilter.Controls.Add(this.m_BtnFilterReplace);
            this.m_TabFilter.Location = new System.Drawing.Point(4, 4);
            this.m_TabFilter.Name = "m_TabFilter";
            this.m_TabFilter.Padding = new System.Windows.Forms.Padding(3);
            this.m_TabFilter.Size = new System.Drawing.Size(133, 160);
            this.m_TabFilter.TabIndex = 1;
            this.m_TabFilter.Text = "Filtering";
            this.m_TabFilter.UseVisualStyleBackColor = true;
            // 
            // m_BtnFilterAdd
            // 
            this.m_BtnFilterAdd.Location = new System.Drawing.Point(6, 35);
            this.m_BtnFilterAdd.Name = "m_BtnFilterAdd";
            this.m_BtnFilterAdd.Size = new System.Drawing.Size(100, 23);
            this.m_BtnFilterAdd.TabIndex = 15;
            this.m_BtnFilterAdd.Text = "Add";
            this.m_BtnFilterAdd.UseVisualStyleBackColor = true;
            this.m_BtnFilterAdd.Click += new System.EventHandler(this.m_BtnFilterAdd_Click);
            // 
            // m_BtnFilterReplace
            // 
            this.m_BtnFilterReplace.Location = new System.Drawing.Point(6, 6);
            this.m_BtnFilterReplace.Name = "m_BtnFilterReplace";
            this.m_BtnFilterReplace.Size = new System.Drawing.Size(100, 23);
            this.m_BtnFilterReplace.TabIndex = 14;
            this.m_BtnFilterReplace.Text = "Replace";
            this.m_BtnFilterReplace.UseVisualStyleBackColor = true;
            this.m_BtnFilterReplace.Click += new System.EventHandler(this.m_BtnFilterReplace_Click);
            // 
            // m_TabImportExport
            // 
            this.m_TabImportExport.Controls.Add(this._cxIncludeUnits);
            this.m_TabImportExport.Controls.Add(this._btnImportKML);
            this.m_TabImportExport.Controls.Add(this.m_BtnMifMidWrite);
            this.m_TabImportExport.Controls.Add(this.m_CkCSVHasHeaders);
            this.m_TabImportExport.Controls.Add(this.m_BtnCSVLoad);
            this.m_TabImportExport.Controls.Add(this.m_BtnCSVWrite);
            this.m_TabImportExport.Location = new System.Drawing.Point(4, 4);
            this.m_TabImportExport.Name = "m_TabImportExport";
            this.m_TabImportExport.Size = new System.Drawing.Size(133, 160);
            this.m_TabImportExport.TabIndex = 2;
            this.m_TabImportExport.Text = "Import/Export";
            this.m_TabImportExport.UseVisualStyleBackColor = true;
            // 
            // _cxIncludeUnits
            // 
            this._cxIncludeUnits.AutoSize = true;
            this._cxIncludeUnits.Checked = true;
            this._cxIncludeUnits.CheckState = System.Windows.Forms.CheckState.Checked;
            this._cxIncludeUnits.Location = new System.Drawing.Point(26, 81);
            this._cxIncludeUnits.Name = "_cxIncludeUnits";
            this._cxIncludeUnits.Size = new System.Drawing.Size(88, 17);
            this._cxIncludeUnits.TabIndex = 8;
            this._cxIncludeUnits.Text = "Include Units";
            this._cxIncludeUnits.UseVisualStyleBackColor = true;
            // 
            // _btnImportKML
            // 
            this._btnImportKML.Location = new System.Drawing.Point(6, 133);
            this._btnImportKML.Name = "_btnImportKML";
            this._btnImportKML.Size = new System.Drawing.Size(100, 23);
            this._btnImportKML.TabIndex = 7;
            this._btnImportKML.Text = "Import from KML";
            this._btnImportKML.UseVisualStyleBackColor = true;
            this._btnImportKML.Click += new System.EventHandler(this._btnImportKML_Click);
            // 
            // m_BtnMifMidWrite
            // 
            this.m_BtnMifMidWrite.Location = new System.Drawing.Point(6, 104);
            this.m_BtnMifMidWrite.Name = "m_BtnMifMidWrite";
            this.m_BtnMifMidWrite.Size = new System.Drawing.Size(100, 23);
            this.m_BtnMifMidWrite.TabIndex = 6;
            this.m_BtnMifMidWrite.Text = "Export to MIF";
            this.m_BtnMifMidWrite.UseVisualStyleBackColor = true;
            this.m_BtnMifMidWrite.Click += new System.EventHandler(this.m_BtnMifMidWrite_Click);
            // 
            // m_CkCSVHasHeaders
            // 
            this.m_CkCSVHasHeaders.AutoSize = true;
            this.m_CkCSVHasHeaders.Checked = true;
            this.m_CkCSVHasHeaders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_CkCSVHasHeaders.Location = new System.Drawing.Point(6, 64);
            this.m_CkCSVHasHeaders.Name = "m_CkCSVHasHeaders";
            this.m_CkCSVHasHeaders.Size = new System.Drawing.Size(117, 17);
            this.m_CkCSVHasHeaders.TabIndex = 5;
            this.m_CkCSVHasHeaders.Text = "CSV header names";
            this.m_CkCSVHasHeaders.UseVisualStyleBackColor = true;
            this.m_CkCSVHasHeaders.CheckedChanged += new System.EventHandler(this.m_CkCSVHasHeaders_CheckedChanged);
            // 
            // m_GBGroups
            // 
            this.m_GBGroups.Controls.Add(this.m_BtnTabHide);
            this.m_GBGroups.Location = new System.Drawing.Point(10, 6);
            this.m_GBGroups.Name = "m_GBGroups";
            this.m_GBGroups.Size = new System.Drawing.Size(164, 359);
            this.m_GBGroups.TabIndex = 10;
            this.m_GBGroups.TabStop = false;
            this.m_GBGroups.Text = "Groups";
            // 
            // m_BtnTabReveal
            // 
            this.m_BtnTabReveal.Location = new System.Drawing.Point(1, 32);
            this.m_BtnTabReveal.Name = "m_BtnTabReveal";
            this.m_BtnTabReveal.Size = new System.Drawing.Size(15, 42);
            this.m_BtnTabReveal.TabIndex = 11;
            this.m_BtnTabReveal.Text = ">>";
            this.m_BtnTabReveal.UseVisualStyleBackColor = true;
            this.m_BtnTabReveal.Visible = false;
            this.m_BtnTabReveal.Click += new System.EventHandler(this.m_BtnTabReveal_Click);
            // 
            // m_BtnHelp
            // 
            this.m_BtnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnHelp.Location = new System.Drawing.Point(1114, 334);
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_BtnHelp.TabIndex = 12;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.UseVisualStyleBackColor = true;
            this.m_BtnHelp.Click += new System.EventHandler(this.m_BtnHelp_Click);
            // 
            // ALLATIADetailsGridDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1201, 369);
            this.Controls.Add(this.m_BtnHelp);
            this.Controls.Add(this.m_BtnTabReveal);
            this.Controls.Add(this.m_TabExtra);
            this.Controls.Add(this.m_LblTemplate);
            this.Controls.Add(this.m_CBTemplateNames);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_LBGroups);
            this.Controls.Add(this.m_BtnOK);
            this.Controls.Add(this.m_DetailsGrid);
            this.Controls.Add(this.m_GBGroups);
            this.Name = "ALLATIADetailsGridDlg";
            this.ShowIcon = false;
            this.Text = "Site Details";
            this.m_TabExtra.ResumeLayout(false);
            this.m_TabGroups.ResumeLayout(false);
            this.m_TabGroups.PerformLayout();
            this.m_TabFilter.ResumeLayout(false);
            this.m_TabImportExport.ResumeLayout(false);
            this.m_TabImportExport.PerformLayout();
            this.m_GBGroups.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button m_BtnOK;
        private System.Windows.Forms.Button m_BtnCancel;
        private System.Windows.Forms.Button m_BtnCSVLoad;
        private System.Windows.Forms.Button m_BtnCSVWrite;
        private SyleRa.Grid_Stuff.ALLATIA_Grid m_DetailsGrid;
        private System.Windows.Forms.ComboBox m_CBTemplateNames;
        private System.Windows.Forms.Label m_LblTemplate;
        private System.Windows.Forms.ListBox m_LBGroups;
        private System.Windows.Forms.Button m_BtnTabHide;
        private System.Windows.Forms.TabControl m_TabExtra;
        private System.Windows.Forms.TabPage m_TabGroups;
        private System.Windows.Forms.TabPage m_TabFilter;
        private System.Windows.Forms.Button m_BtnCreateGroup;
        private System.Windows.Forms.Button m_BtnRemoveFromGroup;
        private System.Windows.Forms.Button m_BtnDeleteGroup;
        private System.Windows.Forms.Button m_BtnFilterReplace;
        private System.Windows.Forms.Button m_BtnFilterAdd;
        private System.Windows.Forms.TextBox m_TBGroupName;
        private System.Windows.Forms.GroupBox m_GBGroups;
        private System.Windows.Forms.TabPage m_TabImportExport;
        private System.Windows.Forms.Button m_BtnTabReveal;
        private System.Windows.Forms.CheckBox m_CkCSVHasHeaders;
        private System.Windows.Forms.Button m_BtnHelp;
        private System.Windows.Forms.Button m_BtnMifMidWrite;
        private System.Windows.Forms.Button _btnImportKML;
        private System.Windows.Forms.CheckBox _cxIncludeUnits;
        private System.Windows.Forms.Button _btnAddRowToGroup;
        private System.Windows.Forms.ComboBox _cbGroupAdd;
    }
}
