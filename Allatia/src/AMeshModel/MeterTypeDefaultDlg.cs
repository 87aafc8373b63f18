/*
 * Edits the default radio settings of a MeterType through numeric spin controls. The constructor
 * keeps the given object, sets each control's range and then loads the object's fields into the
 * controls. Any control's ValueChanged marks the dialog as edited. OK writes the control values
 * back into the same object only when something was edited, and both OK and Cancel dispose the
 * form.
 */
using System;
using System.Windows.Forms;
using ALLATIA.Util.Help;

namespace AMeshModel
{
	public partial class MeterTypeDefaultDlg : Form
	{
		public MeterType MeterTypeDefault
		{
			get
			{
				return m_meterTypeDefault;
			}
		}

		/// <summary>
		/// A reference to the caller's object, so edits written on OK are seen by the caller
		/// without any copy back.
		/// </summary>
		MeterType m_meterTypeDefault;
		/// <summary>
		/// Set by every control's ValueChanged handler and read only by the OK handler to decide
		/// whether to write back.
		/// </summary>
		bool valuesChanged = false;

		public MeterTypeDefaultDlg(MeterType meterTypeDefault)
		{
			try
			{
				m_meterTypeDefault = meterTypeDefault;
				InitializeComponent();

				// Set (min,max) pairs here; default values not enclosed within (min,max)
				// cannot be shown in the controls.
				m_NumericRxSensitivity.Minimum = -150;
				m_NumericAntennaGain.Minimum = -30;
				m_NumericMeterLoss.Minimum = 0;
				m_NumericMeterPower.Minimum = 0;
				m_NumericMeterHeight.Minimum = .1m;
				m_NumericMeterFreq.Minimum = 0;

				m_NumericRxSensitivity.Maximum = 100;
				m_NumericAntennaGain.Maximum = 30;
				m_NumericMeterLoss.Maximum = 80;
				m_NumericMeterPower.Maximum = 100;
				m_NumericMeterHeight.Maximum = 100;
				m_NumericMeterFreq.Maximum = 2500;

				// Must run after the ranges are set: a range is widened to take in a stored value
				// outside it, so the value is shown and kept.
				toNumericComponents();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error while attempting to load the current default values.", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void m_BtnOK_Click(object sender, EventArgs e)
		{
			if (valuesChanged)
			{
				fromNumericComponents();
			}

			this.Dispose();
			GC.Collect();
		}

		private void m_BtnCancel_Click(object sender, EventArgs e)
		{
			this.Dispose();
			GC.Collect();
		}

		private void ValueChanged(object sender, EventArgs e)
		{
			valuesChanged = true;
		}

		private void toNumericComponents()
		{
			try
			{
				// If any conversion throws, the remaining controls keep their designer values and
				// the error is swallowed.
				m_NumericRxSensitivity.Value = inRange(m_NumericRxSensitivity, this.MeterTypeDefault.rx_threshold);
				m_NumericAntennaGain.Value = inRange(m_NumericAntennaGain, this.MeterTypeDefault.antenna_gain);
				m_NumericMeterLoss.Value = inRange(m_NumericMeterLoss, this.MeterTypeDefault.antenna_location_loss);
				m_NumericMeterPower.Value = inRange(m_NumericMeterPower, this.MeterTypeDefault.tx_power);
				m_NumericMeterHeight.Value = inRange(m_NumericMeterHeight, this.MeterTypeDefault.antenna_height);
				m_NumericMeterFreq.Value = inRange(m_NumericMeterFreq, this.MeterTypeDefault.Frequency);
                // Fan-out gets no range in the constructor, so it keeps the NumericUpDown default
                // of 0 to 100 unless inRange widens it.
                m_numeric_FanOut.Value = inRange(m_numeric_FanOut, this.MeterTypeDefault.fan_out);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Widens rather than clamps, for example a stored -160 against Minimum -150 lowers Minimum
		/// to -160 and returns -160. The double-to-decimal cast throws for NaN or values outside
		/// decimal's range.
		/// </summary>
		private static decimal inRange(NumericUpDown control, double value)
		{
			decimal d = (decimal)value;
			if (d < control.Minimum) control.Minimum = d;
			if (d > control.Maximum) control.Maximum = d;
			return d;
		}

		// writes the edited values back to the meter type defaults
		private void fromNumericComponents()
		{
			this.MeterTypeDefault.rx_threshold = (double)m_NumericRxSensitivity.Value;
			this.MeterTypeDefault.antenna_gain = (double)m_NumericAntennaGain.Value;
			this.MeterTypeDefault.antenna_location_loss = (double)m_NumericMeterLoss.Value;
			this.MeterTypeDefault.tx_power = (double)m_NumericMeterPower.Value;
			this.MeterTypeDefault.antenna_height = (double)m_NumericMeterHeight.Value;
			this.MeterTypeDefault.Frequency = (double)m_NumericMeterFreq.Value;
            // The int cast drops any fractional part of the control value.
            this.MeterTypeDefault.fan_out = (int)m_numeric_FanOut.Value;
		}

		private void m_btnHelp_Click(object sender, EventArgs e)
		{
			CSharpHelpEngine.openHelpContents("defaultvaluesdlg");
		}

      private void MeterTypeDefaultDlg_Load(object sender, EventArgs e)
      {

      }
	}
}
