using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AMeshModel
{
    public partial class DefaultValuesDlg : Form
    {
        #region Variables & Constructor
        private Dictionary<string, object> m_meterTypeDefDictionary;

        //used to check if user made any changes, to this specific window
        private bool valuesChanged = false;

        public Dictionary<string, object> MeterTypeDefDictionary { get { return m_meterTypeDefDictionary; } }

        public DefaultValuesDlg(Dictionary<string, object> meterTypeDefD)
        {
            try
            {
                // The caller's dictionary is kept by reference, so OK writes straight into it and
                // Cancel leaves it unchanged.
                m_meterTypeDefDictionary = meterTypeDefD;

                InitializeComponent();
                //since programing the default values dialog, let's adjust the minimum and maximum value the user car select through these controls
                //in order to facilitate a management base on the possible optimization process values
                m_NumericRxSensitivity.Minimum = -150;
                m_NumericAntennaGain.Minimum = -30;
                m_NumericMeterLoss.Minimum = 0;
                m_NumericMeterPower.Minimum = 0;
                // A stored height below 0.1 makes loading throw, since that value lies outside
                // this range.
                m_NumericMeterHeight.Minimum = (decimal)0.1;     //usually the lowest antenna heights are above 1m
                m_NumericMeterFreq.Minimum = 0;

                m_NumericRxSensitivity.Maximum = 100;
                m_NumericAntennaGain.Maximum = 30;
                m_NumericMeterLoss.Maximum = 80;
                m_NumericMeterPower.Maximum = 100;
                m_NumericMeterHeight.Maximum = 100;      //usually the highest antenna heights are below 100m
                m_NumericMeterFreq.Maximum = 2500;

                // The ranges above must be set before loading, because NumericUpDown throws when
                // Value falls outside Minimum..Maximum; such a throw lands in the catch below and
                // leaves the remaining controls unloaded.
                toFromNumericComponents(true);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error while attempting to load the current default values.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Buttons Events
        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            //if values were changed, update model parameters
            if (valuesChanged)
                toFromNumericComponents(false);

            // The dictionary stays reachable through MeterTypeDefDictionary after Dispose, so the
            // caller can still read it once the dialog closes.
            Dispose();
            GC.Collect();
        }

        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            Dispose();
            GC.Collect();
        }
        #endregion


        //set to true, if user changed any of the numeric updown components
        private void ValueChanged(object sender, EventArgs e)
        {
            valuesChanged = true;
        }

        //toFromNumericComponents
        //true = to numeric components
        //false = from numeric components
        private void toFromNumericComponents(bool to)
        {
            //with this setup we have in this window, one textbox for each Model Parameter variable
            //
            //but, if in the future we add a new Model Parameter, we will have to add a new textbox
            //and so we have to add the corresponding code here, and change this code to accomodate
            //for more variables, and/or more textboxes

            //since we are using NumericUpDown controls, instead of a direct string value, we need to do a mapping
            //between the variable string names set at ModelParameters, and each corresponding nemeric control mapping

            //order of the variables:
            // MeterSensitivity, MeterAntennaGain, MeterLineLoss, MeterPower, MeterAntennaHeight, Frequency
            string[] tMeterParamsNames = new string[] { "RxSensitivity", "AntennaGain", "AntennaLosses", "TxPower", "AntennaHeight", "Frequency" };
            
            //coresponding textbox components
            NumericUpDown[] tNumericUpDown = new NumericUpDown[] { m_NumericRxSensitivity, m_NumericAntennaGain, m_NumericMeterLoss, m_NumericMeterPower, m_NumericMeterHeight, m_NumericMeterFreq };
         
            if (to)
            {
                // The names and controls arrays are matched by index, so both must be reordered or
                // extended together.
                for (int i = 0; i < tNumericUpDown.Length; i++)
                {
                    if (m_meterTypeDefDictionary.ContainsKey(tMeterParamsNames[i]))
                    {
                        // The stored object must be a boxed double; an int or float stored under
                        // these keys makes this unboxing cast throw.
                        double tValue = (double)m_meterTypeDefDictionary[tMeterParamsNames[i]];    //get the value from the meter type defaults
                        tNumericUpDown[i].Value = (decimal)tValue;
                    }
                }
            }
            else
            {
                for (int i = 0; i < tNumericUpDown.Length; i++)
                {
                    // Only keys already present are written back; a missing key is never added to
                    // the dictionary.
                    if (m_meterTypeDefDictionary.ContainsKey(tMeterParamsNames[i]))
                            m_meterTypeDefDictionary[tMeterParamsNames[i]] = (double)tNumericUpDown[i].Value;
                }
            }

        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("defaultvaluesdlg");
        }
    }
}
