/*
 * Loads one propagation model's short-range settings and environment into a fixed dialog and
 * copies the edited values back. The constructor stores the model, InitializeComponent builds the
 * controls and wires Load and the OK click, Load fills the controls from the model when the form
 * is first shown, and the OK handler reads them back in the same field order. Distances pass
 * through MapPrefInfo conversion constants in both directions, while the loss value and the two
 * option groups pass unconverted. Cancel has no handler of its own and only sets the dialog
 * result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ALLATIA.Core;
using ALLATIA.Core.PropModel;

namespace BraleVio.Studies.PropagationModels
{
	/// <summary>
	/// Edits the ModifiedShortRangeHata settings and Okumura-Hata environment of the PropModel
	/// passed in. Nothing is written back until OK, so Cancel leaves the model as it was.
	/// </summary>
	public class ModifiedShortRangeHataDataDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// The constructor replaces this default instance before any handler can read it, so the
		/// model in use is always the one passed in. A null argument would make Load throw on its
		/// first member access.
		/// </summary>
		private PropModel _PropModel = new PropModel();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.RadioButton _rbUsePassThruClutter;
		private System.Windows.Forms.RadioButton _rbUseClutterTxRx;
		private System.Windows.Forms.RadioButton _rbUseConstantPassThruValue;
		private System.Windows.Forms.RadioButton _rbClutterOff;
		private System.Windows.Forms.Label _lblLanduseLookupSpacing;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox _cxUseFreespace;
		private System.Windows.Forms.NumericUpDown _nudFreespaceCrossoverDistance;
		private System.Windows.Forms.NumericUpDown _nudLanduseLookupSpacing;
		private System.Windows.Forms.NumericUpDown _nudConstantPassThruLoss;
		private System.Windows.Forms.GroupBox _gbClutterOptions;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton _rbHataEnvUrban;
		private System.Windows.Forms.RadioButton _rbHataEnvSuburban;
		private System.Windows.Forms.RadioButton _rbHataEnvOpen;

		public ModifiedShortRangeHataDataDlg(PropModel propModel)
		{
			_PropModel = propModel;

			// The model is stored before the controls exist. Load reads it later, when the form is
			// first shown, so both the model and the controls are in place by then.
			InitializeComponent();
		}

		private void ModifiedShortRangeHataDataDlg_Load(object sender, System.EventArgs e)
		{
			// Freespace data
			_cxUseFreespace.Checked = _PropModel.ModifiedShortRangeHata.UseFreespaceBelowCrossover;
			// Stored values are scaled by CALC_M_FT for display, and OK scales them back by
			// CALC_FT_M. The two constants must stay inverses, or every open/OK cycle shifts the
			// value. A value outside the control's Minimum..Maximum makes this assignment throw.
			// That range is 1..1000 here and 0..100 for the lookup spacing, whose maximum is raised
			// to fit a larger stored value.
			_nudFreespaceCrossoverDistance.Value = (decimal)(_PropModel.ModifiedShortRangeHata.FreespaceCrossoverDistance * MapPrefInfo.CALC_M_FT);

			// Clutter data
			decimal landuseLookupSpacing = (decimal)(_PropModel.ModifiedShortRangeHata.LanduseLookupSpacing * MapPrefInfo.CALC_M_FT);
			// The maximum is only ever widened, never narrowed. A scaled spacing of 250, for
			// example, raises the limit from 100 to 250. A negative spacing still falls below the
			// minimum of 0.
			if (landuseLookupSpacing > _nudLanduseLookupSpacing.Maximum)
				_nudLanduseLookupSpacing.Maximum = landuseLookupSpacing;
			// This must follow the Maximum adjustment, because assigning first would throw for any
			// spacing above the limit.
			_nudLanduseLookupSpacing.Value = landuseLookupSpacing;
			// No unit scaling is applied to this value. The control accepts 0..1000.
			_nudConstantPassThruLoss.Value = (decimal)_PropModel.ModifiedShortRangeHata.ConstantPassThruLoss;

			// A value not listed here leaves every clutter option unchecked. OK then leaves
			// PassThruClutter unchanged.
			switch (_PropModel.ModifiedShortRangeHata.PassThruClutter)
			{
				case ModifiedShortRangeHata.PassThruClutterType.OFF:
					_rbClutterOff.Checked = true;
					break;

				case ModifiedShortRangeHata.PassThruClutterType.USE:
					_rbUsePassThruClutter.Checked = true;
					break;

				case ModifiedShortRangeHata.PassThruClutterType.USE_AT_TX_RX:
					_rbUseClutterTxRx.Checked = true;
					break;

				case ModifiedShortRangeHata.PassThruClutterType.USE_CONSTANT_CLUTTER_VALUE:
					_rbUseConstantPassThruValue.Checked = true;
					break;
			}

			// An unlisted environment leaves all three options unchecked, and OK then keeps the
			// stored value.
			switch (_PropModel.OkumuraHataEnvironment)
			{
				case PropModel.OkumuraHataEnvironmentType.OPEN:
					_rbHataEnvOpen.Checked = true;
					break;

				case PropModel.OkumuraHataEnvironmentType.SUBURBAN:
					_rbHataEnvSuburban.Checked = true;
					break;

				case PropModel.OkumuraHataEnvironmentType.URBAN:
					_rbHataEnvUrban.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Writes straight into the caller's PropModel. This runs before the OK button's
		/// DialogResult closes the form.
		/// </summary>
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// Freespace
			_PropModel.ModifiedShortRangeHata.UseFreespaceBelowCrossover = _cxUseFreespace.Checked;
			_PropModel.ModifiedShortRangeHata.FreespaceCrossoverDistance = (double)_nudFreespaceCrossoverDistance.Value * MapPrefInfo.CALC_FT_M;

			// Clutter
			_PropModel.ModifiedShortRangeHata.LanduseLookupSpacing = (double)_nudLanduseLookupSpacing.Value * MapPrefInfo.CALC_FT_M;
			// The loss is read back as displayed, matching the unscaled load, so it round-trips
			// unchanged.
			_PropModel.ModifiedShortRangeHata.ConstantPassThruLoss = (double)_nudConstantPassThruLoss.Value;

			// If no option is checked, the existing PassThruClutter is kept.
			if (_rbClutterOff.Checked)
			{
				// Radio buttons in one group box are mutually exclusive, so at most one branch
				// runs and the order of the tests does not change the result.
				_PropModel.ModifiedShortRangeHata.PassThruClutter = ModifiedShortRangeHata.PassThruClutterType.OFF;
			}
			else if (_rbUsePassThruClutter.Checked)
			{
				_PropModel.ModifiedShortRangeHata.PassThruClutter = ModifiedShortRangeHata.PassThruClutterType.USE;
			}
			else if (_rbUseClutterTxRx.Checked)
			{
				_PropModel.ModifiedShortRangeHata.PassThruClutter = ModifiedShortRangeHata.PassThruClutterType.USE_AT_TX_RX;
			}
			else if (_rbUseConstantPassThruValue.Checked)
			{
				_PropModel.ModifiedShortRangeHata.PassThruClutter = ModifiedShortRangeHata.PassThruClutterType.USE_CONSTANT_CLUTTER_VALUE;
			}

			// Also store Okumura-Hata environment type
			if (_rbHataEnvOpen.Checked)
				_PropModel.OkumuraHataEnvironment = PropModel.OkumuraHataEnvironmentType.OPEN;
			else if (_rbHataEnvSuburban.Checked)
				_PropModel.OkumuraHataEnvironment = PropModel.OkumuraHataEnvironmentType.SUBURBAN;
			else if (_rbHataEnvUrban.Checked)
				_PropModel.OkumuraHataEnvironment = PropModel.OkumuraHataEnvironmentType.URBAN;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false, only the base call below runs, because owned components
			// must not be touched on that path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// This runs whether or not disposing is true, so the base form releases its own
			// resources on both paths.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._rbUsePassThruClutter = new System.Windows.Forms.RadioButton();
			this._rbUseClutterTxRx = new System.Windows.Forms.RadioButton();
			this._rbUseConstantPassThruValue = new System.Windows.Forms.RadioButton();
			this._rbClutterOff = new System.Windows.Forms.RadioButton();
			this._lblLanduseLookupSpacing = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._cxUseFreespace = new System.Windows.Forms.CheckBox();
			this._nudFreespaceCrossoverDistance = new System.Windows.Forms.NumericUpDown();
			this._nudLanduseLookupSpacing = new System.Windows.Forms.NumericUpDown();
			this._nudConstantPassThruLoss = new System.Windows.Forms.NumericUpDown();
			this._gbClutterOptions = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._rbHataEnvUrban = new System.Windows.Forms.RadioButton();
			this._rbHataEnvSuburban = new System.Windows.Forms.RadioButton();
			this._rbHataEnvOpen = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this._nudFreespaceCrossoverDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudLanduseLookupSpacing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudConstantPassThruLoss)).BeginInit();
			this._gbClutterOptions.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(241, 276);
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
			this._btnCancel.Location = new System.Drawing.Point(322, 276);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "C&ancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _rbUsePassThruClutter
			// 
			this._rbUsePassThruClutter.AutoSize = true;
			this._rbUsePassThruClutter.Location = new System.Drawing.Point(6, 19);
			this._rbUsePassThruClutter.Name = "_rbUsePassThruClutter";
			this._rbUsePassThruClutter.Size = new System.Drawing.Size(128, 17);
			this._rbUsePassThruClutter.TabIndex = 3;
			this._rbUsePassThruClutter.TabStop = true;
			this._rbUsePassThruClutter.Text = "Use Pass Thru Clutter";
			this._rbUsePassThruClutter.UseVisualStyleBackColor = true;
			// 
			// _rbUseClutterTxRx
			// 
			this._rbUseClutterTxRx.AutoSize = true;
			this._rbUseClutterTxRx.Location = new System.Drawing.Point(6, 76);
			this._rbUseClutterTxRx.Name = "_rbUseClutterTxRx";
			this._rbUseClutterTxRx.Size = new System.Drawing.Size(141, 17);
			this._rbUseClutterTxRx.TabIndex = 4;
			this._rbUseClutterTxRx.TabStop = true;
			this._rbUseClutterTxRx.Text = "Use Clutter at Tx and Rx";
			this._rbUseClutterTxRx.UseVisualStyleBackColor = true;
			// 
			// _rbUseConstantPassThruValue
			// 
			this._rbUseConstantPassThruValue.AutoSize = true;
			this._rbUseConstantPassThruValue.Location = new System.Drawing.Point(6, 102);
			this._rbUseConstantPassThruValue.Name = "_rbUseConstantPassThruValue";
			this._rbUseConstantPassThruValue.Size = new System.Drawing.Size(195, 17);
			this._rbUseConstantPassThruValue.TabIndex = 5;
			this._rbUseConstantPassThruValue.TabStop = true;
			this._rbUseConstantPassThruValue.Text = "Use constant pass thru clutter value";
			this._rbUseConstantPassThruValue.UseVisualStyleBackColor = true;
			// 
			// _rbClutterOff
			// 
			this._rbClutterOff.AutoSize = true;
			this._rbClutterOff.Location = new System.Drawing.Point(6, 154);
			this._rbClutterOff.Name = "_rbClutterOff";
			this._rbClutterOff.Size = new System.Drawing.Size(109, 17);
			this._rbClutterOff.TabIndex = 6;
			this._rbClutterOff.TabStop = true;
			this._rbClutterOff.Text = "Do not use clutter";
			this._rbClutterOff.UseVisualStyleBackColor = true;
			// 
			// _lblLanduseLookupSpacing
			// 
			this._lblLanduseLookupSpacing.AutoSize = true;
			this._lblLanduseLookupSpacing.Location = new System.Drawing.Point(6, 44);
			this._lblLanduseLookupSpacing.Name = "_lblLanduseLookupSpacing";
			this._lblLanduseLookupSpacing.Size = new System.Drawing.Size(143, 13);
			this._lblLanduseLookupSpacing.TabIndex = 7;
			this._lblLanduseLookupSpacing.Text = "Landuse lookup spacing (m):";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(41, 130);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Constant pass thru loss (dB/km):";
			// 
			// _cxUseFreespace
			// 
			this._cxUseFreespace.AutoSize = true;
			this._cxUseFreespace.Location = new System.Drawing.Point(12, 51);
			this._cxUseFreespace.Name = "_cxUseFreespace";
			this._cxUseFreespace.Size = new System.Drawing.Size(238, 17);
			this._cxUseFreespace.TabIndex = 10;
			this._cxUseFreespace.Text = "Use freespace below crossover distance (m):";
			this._cxUseFreespace.UseVisualStyleBackColor = true;
			// 
			// _nudFreespaceCrossoverDistance
			// 
			this._nudFreespaceCrossoverDistance.DecimalPlaces = 2;
			this._nudFreespaceCrossoverDistance.Location = new System.Drawing.Point(256, 51);
			this._nudFreespaceCrossoverDistance.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this._nudFreespaceCrossoverDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._nudFreespaceCrossoverDistance.Name = "_nudFreespaceCrossoverDistance";
			this._nudFreespaceCrossoverDistance.Size = new System.Drawing.Size(120, 20);
			this._nudFreespaceCrossoverDistance.TabIndex = 11;
			this._nudFreespaceCrossoverDistance.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// _nudLanduseLookupSpacing
			// 
			this._nudLanduseLookupSpacing.DecimalPlaces = 2;
			this._nudLanduseLookupSpacing.Location = new System.Drawing.Point(244, 42);
			this._nudLanduseLookupSpacing.Name = "_nudLanduseLookupSpacing";
			this._nudLanduseLookupSpacing.Size = new System.Drawing.Size(120, 20);
			this._nudLanduseLookupSpacing.TabIndex = 12;
			// 
			// _nudConstantPassThruLoss
			// 
			this._nudConstantPassThruLoss.DecimalPlaces = 2;
			this._nudConstantPassThruLoss.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this._nudConstantPassThruLoss.Location = new System.Drawing.Point(244, 128);
			this._nudConstantPassThruLoss.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this._nudConstantPassThruLoss.Name = "_nudConstantPassThruLoss";
			this._nudConstantPassThruLoss.Size = new System.Drawing.Size(120, 20);
			this._nudConstantPassThruLoss.TabIndex = 14;
			// 
			// _gbClutterOptions
			// 
			this._gbClutterOptions.Controls.Add(this._nudConstantPassThruLoss);
			this._gbClutterOptions.Controls.Add(this._nudLanduseLookupSpacing);
			this._gbClutterOptions.Controls.Add(this.label3);
			this._gbClutterOptions.Controls.Add(this._lblLanduseLookupSpacing);
			this._gbClutterOptions.Controls.Add(this._rbClutterOff);
			this._gbClutterOptions.Controls.Add(this._rbUseConstantPassThruValue);
			this._gbClutterOptions.Controls.Add(this._rbUseClutterTxRx);
			this._gbClutterOptions.Controls.Add(this._rbUsePassThruClutter);
			this._gbClutterOptions.Location = new System.Drawing.Point(12, 77);
			this._gbClutterOptions.Name = "_gbClutterOptions";
			this._gbClutterOptions.Size = new System.Drawing.Size(385, 188);
			this._gbClutterOptions.TabIndex = 16;
			this._gbClutterOptions.TabStop = false;
			this._gbClutterOptions.Text = "Clutter Options";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._rbHataEnvUrban);
			this.groupBox1.Controls.Add(this._rbHataEnvSuburban);
			this.groupBox1.Controls.Add(this._rbHataEnvOpen);
			this.groupBox1.Location = new System.Drawing.Point(12, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(385, 39);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Hata Environment";
			// 
			// _rbHataEnvUrban
			// 
			this._rbHataEnvUrban.AutoSize = true;
			this._rbHataEnvUrban.Location = new System.Drawing.Point(185, 16);
			this._rbHataEnvUrban.Name = "_rbHataEnvUrban";
			this._rbHataEnvUrban.Size = new System.Drawing.Size(54, 17);
			this._rbHataEnvUrban.TabIndex = 2;
			this._rbHataEnvUrban.TabStop = true;
			this._rbHataEnvUrban.Text = "Urban";
			this._rbHataEnvUrban.UseVisualStyleBackColor = true;
			// 
			// _rbHataEnvSuburban
			// 
			this._rbHataEnvSuburban.AutoSize = true;
			this._rbHataEnvSuburban.Location = new System.Drawing.Point(87, 16);
			this._rbHataEnvSuburban.Name = "_rbHataEnvSuburban";
			this._rbHataEnvSuburban.Size = new System.Drawing.Size(71, 17);
			this._rbHataEnvSuburban.TabIndex = 1;
			this._rbHataEnvSuburban.TabStop = true;
			this._rbHataEnvSuburban.Text = "Suburban";
			this._rbHataEnvSuburban.UseVisualStyleBackColor = true;
			// 
			// _rbHataEnvOpen
			// 
			this._rbHataEnvOpen.AutoSize = true;
			this._rbHataEnvOpen.Location = new System.Drawing.Point(9, 16);
			this._rbHataEnvOpen.Name = "_rbHataEnvOpen";
			this._rbHataEnvOpen.Size = new System.Drawing.Size(51, 17);
			this._rbHataEnvOpen.TabIndex = 0;
			this._rbHataEnvOpen.TabStop = true;
			this._rbHataEnvOpen.Text = "Open";
			this._rbHataEnvOpen.UseVisualStyleBackColor = true;
			// 
			// ModifiedShortRangeHataDataDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(409, 311);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._gbClutterOptions);
			this.Controls.Add(this._nudFreespaceCrossoverDistance);
			this.Controls.Add(this._cxUseFreespace);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ModifiedShortRangeHataDataDlg";
			this.Text = "Modified Short-Range Hata Parameters";
			this.Load += new System.EventHandler(this.ModifiedShortRangeHataDataDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this._nudFreespaceCrossoverDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudLanduseLookupSpacing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudConstantPassThruLoss)).EndInit();
			this._gbClutterOptions.ResumeLayout(false);
			this._gbClutterOptions.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
