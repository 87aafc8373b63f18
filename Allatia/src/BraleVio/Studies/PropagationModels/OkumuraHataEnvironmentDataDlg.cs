/*
 * Shows a small modal dialog for choosing an Okumura-Hata environment type from a drop-down list.
 * The constructor stores the starting type. The Load handler fills the list from the core model's
 * strings and selects that type's text. The OK click converts the chosen text back into the enum.
 * Callers read OkumuraHataType after the dialog closes; if conversion returns null, it keeps the
 * constructor's value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ALLATIA.Core;

namespace BraleVio.Studies.PropagationModels
{
	public class OkumuraHataEnvironmentDataDlg : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _cmbType;

		public ALLATIA.Core.PropModel.PropModel.OkumuraHataEnvironmentType OkumuraHataType { get { return _OkumuraHataType; } }
		private ALLATIA.Core.PropModel.PropModel.OkumuraHataEnvironmentType _OkumuraHataType = ALLATIA.Core.PropModel.PropModel.OkumuraHataEnvironmentType.OPEN;


		public OkumuraHataEnvironmentDataDlg(ALLATIA.Core.PropModel.PropModel.OkumuraHataEnvironmentType type)
		{
			_OkumuraHataType = type;

			InitializeComponent();
		}

		#region Event Handlers

		private void OkumuraHataEnvironmentDataDlg_Load(object sender, System.EventArgs e)
		{
			_cmbType.DataSource = ALLATIA.Core.PropModel.PropModel.OkumuraHataEnvironmentTypeStrings;

			// The stored enum is turned into its display string so that the matching list entry
			// becomes the selected one.
			this._cmbType.Text = ALLATIA.Core.PropModel.PropModel.EnumTypeToString(_OkumuraHataType, "OkumuraHataEnvironmentType");
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			ALLATIA.Core.PropModel.PropInfo info = new ALLATIA.Core.PropModel.PropInfo();
			// The current value is passed so the helper knows which enum type to convert the text
			// into.
			object result = ALLATIA.Core.PropModel.PropModel.StringToEnum(this._OkumuraHataType, "OkumuraHataEnvironmentType", this._cmbType.Text);
			if (result != null)
			{
				this._OkumuraHataType = (ALLATIA.Core.PropModel.PropModel.OkumuraHataEnvironmentType)result;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this._cmbType = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(233, 51);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "C&ancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(152, 51);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 3;
			this._btnOK.Text = "O&K";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(147, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Okumura (Hata) Environment:";
			// 
			// _cmbType
			// 
			this._cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbType.FormattingEnabled = true;
			this._cmbType.Location = new System.Drawing.Point(164, 6);
			this._cmbType.Name = "_cmbType";
			this._cmbType.Size = new System.Drawing.Size(144, 21);
			this._cmbType.TabIndex = 7;
			// 
			// OkumuraHataEnvironmentDataDlg
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 86);
			this.Controls.Add(this._cmbType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "OkumuraHataEnvironmentDataDlg";
			this.Text = "Okumura (Hata) Environment";
			this.Load += new System.EventHandler(this.OkumuraHataEnvironmentDataDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
