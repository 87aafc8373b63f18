using System;
using System.Windows.Forms;

using ALLATIA.Core;
using ALLATIA.Core.Tx;
using ALLATIA.Geo;
using ALLATIA.Util;
using ALLATIA.WinUtil;

namespace DravoRo.Tx
{
    public partial class DistributedAntennaDlg : Form
    {
        private TxAntennaInfo _antennaInfo; // Original info of class being bound
        private double _UnitConversion;

        public DistributedAntennaDlg(TxAntennaInfo antennaInfo)
        {
            InitializeComponent();

            // Stays 1 for metric, so every conversion below leaves values unchanged.
            _UnitConversion = 1;

            _antennaInfo = antennaInfo; // Save away reference to original info

            HWNDForCSharpDlg.LocateDlgOverParent(this);

            //Convert
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                _UnitConversion = MapPrefInfo.CALC_M_FT;
                boxCable.Maximum = boxCable.Maximum * (decimal)MapPrefInfo.CALC_M_FT;
                boxDistance.Maximum = boxDistance.Maximum * (decimal)MapPrefInfo.CALC_M_FT;
                unitsCable.Text = "dB/100 ft";
                unitsDistance.Text = "ft";


            }


            // Runs only after the factor and maximums are set, because NumericUpDown throws when
            // Value is set above Maximum.
            infoToControls();
        }


        // Method to take control data back into the original info class so
        // the result is available to our caller.
        private void controlsToInfo()
        {
            _antennaInfo.CoaxRoutingName = PathTokenizer.TokenizedPath(boxFile.Text);
            // Cable loss is a per-length figure, so it converts the opposite way to distance. With
            // a factor of 3.28, 2 dB/100 ft is stored as 6.56 dB/100 m, while 32.8 ft is stored as
            // 10 m.
            _antennaInfo.CoaxCableLoss = (double)boxCable.Value * _UnitConversion;
            _antennaInfo.CouplingLoss = (double)boxCoupling.Value;
            _antennaInfo.CouplingLossSpecDistance = (double)boxDistance.Value / _UnitConversion;
        }

        // Inverse of above, to pull info back out to the controls.
        private void infoToControls()
        {
            boxFile.Text = PathTokenizer.UntokenizePath(_antennaInfo.CoaxRoutingName, false);
            boxCable.Value = (decimal)(_antennaInfo.CoaxCableLoss / _UnitConversion);
            boxCoupling.Value = (decimal)_antennaInfo.CouplingLoss;
            boxDistance.Value = (decimal)(_antennaInfo.CouplingLossSpecDistance * _UnitConversion);
        }

        // Method to allow browse for the file.
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                boxFile.Text = openFileDialog.FileName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The caller's info changes only here; Cancel closes without writing anything back.
            controlsToInfo();
        }




    }
}
