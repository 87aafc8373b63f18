/*
 * Edits the UplinkIX object passed to the constructor in place. Load copies its noise temperature,
 * transmitter group, absolute level, noise rise and interference method into the controls. The OK
 * handler writes those control values back into the same object. Nothing else writes to it, so
 * closing with Cancel leaves it as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#region ALLATIANameSpaces
using ALLATIA.WinUtil;
using ALLATIA.Util.Help;
using ALLATIA.Core.Studies;
#endregion

namespace BraleVio.Studies
{
    public partial class UplinkInterferenceDlg : Form
    {
        private List<string> m_GroupNames;
        private UplinkIX m_UplinkIX;

        /// <summary>
        /// The list is bound to the combo box only in Load, so a value set after the dialog has
        /// loaded is not shown.
        /// </summary>
        public List<string> GroupNames { set { m_GroupNames = value; } }

        public UplinkInterferenceDlg(UplinkIX uplinkIX, List<string> groupNames)
        {
            m_UplinkIX = uplinkIX;
            m_GroupNames = groupNames;
            InitializeComponent();
            HWNDForCSharpDlg.LocateDlgOverParent(this);
        }

        private void UplinkInterferenceDlg_Load(object sender, EventArgs e)
        {
            bool standardNoiseTempQ = false;
            // Any temperature other than Standard shows as low-Kelvin and is saved back as
            // LOW_KELVIN.
            if (m_UplinkIX.Temperature == UplinkIX.TemperatureType.STANDARD) 
                standardNoiseTempQ = true;
            m_rbGeneralModel.Checked = standardNoiseTempQ;
            m_rbLowKelvinModel.Checked = !standardNoiseTempQ;            
            // The names are bound first so that the SelectedItem assignment below has items to
            // match the stored group name against.
            m_cbTxGroups.DataSource = m_GroupNames;
            m_cbTxGroups.SelectedItem = m_UplinkIX.GroupName;
            // NumericUpDown throws if Value is outside its Minimum and Maximum, so a stored
            // absolute level beyond ±320.0 or a noise rise beyond ±60 fails here.
            m_numAbsolute.Value = (decimal)m_UplinkIX.Absolute;
            m_numNoiseRise.Value = (decimal)m_UplinkIX.NoiseLevel;
            // The four method buttons are cleared first so that the switch leaves exactly one of
            // them checked.
            m_rbAbsoluteLevel.Checked = false;
            m_rbNoiseRiseIXLevel.Checked = false;
            m_rbStoch50.Checked = false;
            m_rbStoch90.Checked = false;
            switch (m_UplinkIX.UplinkIxType)
            {
                case UplinkIX.UplinkIxTypes.ABSOLUTE:
                    m_rbAbsoluteLevel.Checked = true;
                    break;
                case UplinkIX.UplinkIxTypes.NOISE_LEVEL:
                    m_rbNoiseRiseIXLevel.Checked = true;
                    break;
                case UplinkIX.UplinkIxTypes.STOCH_50:
                    m_rbStoch50.Checked = true;
                    break;
                case UplinkIX.UplinkIxTypes.STOCH_90:
                    m_rbStoch90.Checked = true;
                    break;
                // Any unrecognised type shows as absolute level, and OK then saves it as
                // ABSOLUTE.
                default:
                    m_rbAbsoluteLevel.Checked = true;
                    break;
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            m_UplinkIX.Temperature = (m_rbGeneralModel.Checked) ? UplinkIX.TemperatureType.STANDARD : UplinkIX.TemperatureType.LOW_KELVIN;
            m_UplinkIX.GroupName = m_cbTxGroups.Text;
            m_UplinkIX.Absolute = (double)m_numAbsolute.Value;
            m_UplinkIX.NoiseLevel = (double)m_numNoiseRise.Value;
            // If no method button is checked, the stored type is left unchanged.
            if (m_rbAbsoluteLevel.Checked)
                m_UplinkIX.UplinkIxType = UplinkIX.UplinkIxTypes.ABSOLUTE;
            else if (m_rbNoiseRiseIXLevel.Checked)
                m_UplinkIX.UplinkIxType = UplinkIX.UplinkIxTypes.NOISE_LEVEL;
            else if (m_rbStoch50.Checked)
                m_UplinkIX.UplinkIxType = UplinkIX.UplinkIxTypes.STOCH_50;
            else if(m_rbStoch90.Checked)
                m_UplinkIX.UplinkIxType = UplinkIX.UplinkIxTypes.STOCH_90;            
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("NoiseAndUplinkInterference");
        }
    }
}
