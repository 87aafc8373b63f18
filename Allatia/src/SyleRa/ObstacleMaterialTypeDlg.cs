/*
 * Hosts a MaterialDataControl in a fixed-size dialog for editing the wall material file whose name
 * is passed to the constructor. On load the control is given that file, and the dialog closes at
 * once if loading fails. Save As and Save and Close both run ValidMaterials first and save only if
 * it passes. The caption shows the material file's current filename, or a placeholder when it has
 * none.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using ALLATIA.Util;
using ALLATIA.Util.Help;
using System.Text;
using System.Collections.Generic;

namespace SyleRa
{
	public class ObstacleMaterialTypeDlg : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private Button m_BtnOK;
        private Button m_BtnCancel;
        private Button m_BtnHelp;
        private MaterialDataControl m_MaterialDataCtrl;
        private Button _btnSaveAs;

        private string _BuildingMaterialFilename = ""; 

		public ObstacleMaterialTypeDlg(string materialFilename)
		{
            // since we need this information early on, 
            // it is set before initializing components
            _BuildingMaterialFilename = materialFilename;

			InitializeComponent();
		}

        private void ObstacleMaterialTypeDlg_Load(object sender, EventArgs e)
        {
            // attempt to load the material file
            bool fileLoaded = m_MaterialDataCtrl.SetBuildingMaterialFile(_BuildingMaterialFilename);

            // check for bad file load, exit if bad
            if (fileLoaded == false)
            {
                Close();
                return;
            }

            UpdateCaption();
        }

        /// <summary>
        /// Returns true when the material file's Validate reports nothing. Otherwise each invalid
        /// type's name is joined after the prompt with commas; for example, two bad types A and B
        /// give "...Please resolve for: A, B". The first entry's key is then used as the row to
        /// focus in the control.
        /// </summary>
        private bool ValidMaterials() 
        {
            Dictionary<int, Material> invalidTypes = m_MaterialDataCtrl.MaterialFile.Validate();

            if (invalidTypes.Count == 0)
            {
                return true;
            }

            StringBuilder invalidString = new StringBuilder("Invalid Wall Material data.  Wall Material types must have at least one data row.  Please resolve for:");

            for (int i = 0; i < invalidTypes.Count; ++i)
            {
                if (i != 0)
                {
                    invalidString.Append(",");
                }

                invalidString.Append(" " + invalidTypes.Values.ElementAt(i).Name);
            }

            // show message box
            MessageBox.Show(invalidString.ToString(), "Wall Material Error");

            // display first error row
            int displayRow = invalidTypes.Keys.ElementAt(0);
            m_MaterialDataCtrl.SetWallTypeFocusRow(displayRow, true);
            return false;
        }

        /// <summary>
        /// Validation runs before SaveAs so invalid material data is not saved. The dialog stays
        /// open afterward.
        /// </summary>
        private void _btnSaveAs_Click(object sender, EventArgs e)
        {
            if (ValidMaterials() == false)
            {
                return;
            }

            m_MaterialDataCtrl.MaterialFile.SaveAs(true);
        }


        /// <summary>
        /// Unlike Save As, this writes to the file's current name and then closes. On failed
        /// validation the dialog stays open for correction.
        /// </summary>
        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            if (ValidMaterials() == false)
            {
                return;
            }

            // save the material file
            ObstacleMaterialFile tempMaterial = m_MaterialDataCtrl.MaterialFile;
            tempMaterial.WriteMaterialFile();

            UpdateCaption();

            // close the dialog
            Close();
        }

        /// <summary>
        /// Called after loading and in Save and Close, so the title follows the control's
        /// MaterialFile filename.
        /// </summary>
        private void UpdateCaption()
        {
            string filename = m_MaterialDataCtrl.MaterialFile.Filename != "" ? 
                m_MaterialDataCtrl.MaterialFile.Filename : "<new file>" ;

            Text = "Edit Wall Material Type File: " + filename;
        }

        private void m_BtnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("editwallmaterialtypefiledlg");
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.m_BtnOK = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.m_BtnHelp = new System.Windows.Forms.Button();
            this.m_MaterialDataCtrl = new MaterialDataControl();
            this._btnSaveAs = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.Location = new System.Drawing.Point(631, 51);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(99, 23);
            this.m_BtnOK.TabIndex = 0;
            this.m_BtnOK.Text = "Save and Close";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.CausesValidation = false;
            this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point(631, 109);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(99, 23);
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            // 
            // m_BtnHelp
            // 
            this.m_BtnHelp.Location = new System.Drawing.Point(631, 22);
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new System.Drawing.Size(99, 23);
            this.m_BtnHelp.TabIndex = 2;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.UseVisualStyleBackColor = true;
            this.m_BtnHelp.Click += new System.EventHandler(this.m_BtnHelp_Click);
            // 
            // m_MaterialDataCtrl
            // 
            this.m_MaterialDataCtrl.Location = new System.Drawing.Point(12, 12);
            this.m_MaterialDataCtrl.Name = "m_MaterialDataCtrl";
            this.m_MaterialDataCtrl.Size = new System.Drawing.Size(613, 365);
            this.m_MaterialDataCtrl.TabIndex = 0;
            // 
            // _btnSaveAs
            // 
            this._btnSaveAs.Location = new System.Drawing.Point(631, 80);
            this._btnSaveAs.Name = "_btnSaveAs";
            this._btnSaveAs.Size = new System.Drawing.Size(99, 23);
            this._btnSaveAs.TabIndex = 3;
            this._btnSaveAs.Text = "Save As...";
            this._btnSaveAs.UseVisualStyleBackColor = true;
            this._btnSaveAs.Click += new System.EventHandler(this._btnSaveAs_Click);
            // 
            // ObstacleMaterialTypeDlg
            // 
            this.AcceptButton = this.m_BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_BtnCancel;
            this.ClientSize = new System.Drawing.Size(744, 380);
            this.Controls.Add(this._btnSaveAs);
            this.Controls.Add(this.m_MaterialDataCtrl);
            this.Controls.Add(this.m_BtnHelp);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ObstacleMaterialTypeDlg";
            this.ShowInTaskbar = false;
            this.Text = "Obstacle Material Type";
            this.Load += new System.EventHandler(this.ObstacleMaterialTypeDlg_Load);
            this.ResumeLayout(false);

        }
        #endregion


	}
}
