/*
 * Edits a MimoInfoList in a grid with one row per entry. Loading the form fills the grid from the
 * list. OK and the assign button rebuild MimoInfo objects from every row, then replace the
 * contents of the list GetInfoList returns, but only if all value cells parse. The caller reads
 * the results back through InfoList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.WinUtil;
using ALLATIA.Util.Help;
using ALLATIA.Core;


namespace BraleVio
{
    public partial class SelectMIMODlg : System.Windows.Forms.Form
    {
        MimoInfoList m_MimoInfoList;

        public MimoInfoList InfoList
        {
            get{ return m_MimoInfoList; }
        }

        public SelectMIMODlg(MimoInfoList mimoInfoList)
        {
            m_MimoInfoList = mimoInfoList;
            InitializeComponent();
            HWNDForCSharpDlg.LocateDlgOverParent(this);
        }

        #region MFC OnCommand handlers

        /// <summary>
        /// Static, so the last clicked radio button is shared by every instance of the dialog.
        /// </summary>
        private static RadioButton m_LastSelection = null;

        private void SelectMIMODlg_Load(object sender, EventArgs e)
        {
            MimoListToGrid();
        }

        /// <summary>
        /// Populates the grid with data from the internal ALLATIA object.
        /// </summary>
        private void MimoListToGrid()
        {
            // Clearing first stops repeated refreshes, such as after assigning defaults, from
            // adding duplicate rows.
            m_dgvMimoOptions.Rows.Clear();
            List<MimoInfo> myMimoInfos = m_MimoInfoList.GetInfoList();
            foreach (MimoInfo mimoInfo in myMimoInfos)
            {
                // The values follow the designer's column order: type and size, then a downlink
                // and uplink pair each for coverage gain, interference reduction and throughput
                // multiplier.
                object[] aFormData = new object[8] { mimoInfo.GetMimoType(), mimoInfo.GetMimoSize(), mimoInfo.DownlinkStcCoverageGain, 
                    mimoInfo.UplinkStcCoverageGain, mimoInfo.DownlinkSdmaInterferenceCorrection, mimoInfo.UplinkSdmaInterferenceCorrection, 
                    mimoInfo.DownlinkSmDataThroughputMultiplier, mimoInfo.UplinkSmDataThroughputMultiplier };
                m_dgvMimoOptions.Rows.Add(aFormData);
            }
        }

        private void ControlsToInfo(RadioButton previousControl)
        {
            List<MimoInfo> myMimoInfos = m_MimoInfoList.GetInfoList();
            List<MimoInfo> newInfos = new List<MimoInfo>();

            for (int i = 0; i < m_dgvMimoOptions.Rows.Count; i++)
            {
                DataGridViewRow aRow = m_dgvMimoOptions.Rows[i];
                // The row position picks the type: row 0 becomes enum value 2 and row 1 becomes 3,
                // so grid rows must stay in enum order.
                MimoInfo.TypeAndSizeType tAndSType = (MimoInfo.TypeAndSizeType)(i + 2);
                double[] values = new double[8];
                // Columns 0 and 1 hold read-only text, so only columns 2 through 7 are parsed.
                for (int c = 2; c < 8; c++)
                {
                    // A missing or unparsable cell ends the save before the list is touched, so it
                    // is never half-written.
                    if (aRow.Cells[c].Value == null || !double.TryParse(aRow.Cells[c].Value.ToString(), out values[c]))
                    {
                        MessageBox.Show(this, "Please enter a valid number in every value cell.");
                        return;
                    }
                }
                // The constructor takes the downlink values (columns 2, 4, 6) before the uplink
                // ones (3, 5, 7), unlike the grid's alternating layout.
                MimoInfo infoObj = new MimoInfo(tAndSType, values[2], values[4],
                    values[6], values[3], values[5],
                    values[7]);

                newInfos.Add(infoObj);
            }
            myMimoInfos.Clear();
            myMimoInfos.AddRange(newInfos);
        }

        #endregion

        #region Windows Control event handlers

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            ControlsToInfo(null);
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("SelectMIMODlg");
        }

        private void m_btnAssign_Click(object sender, EventArgs e)
        {
            // Edits are saved before the reset, and the reset runs whether or not the save
            // succeeded.
            ControlsToInfo(null);
            m_MimoInfoList.SetDefaults();
            MimoListToGrid();
        }
				
        private void ClutterEnvClicked(object sender, EventArgs e)
        {
            m_LastSelection = (sender as RadioButton);
            MimoListToGrid();
        }

        /// <summary>
        /// The checked status of a radio button changes twice as the selection
        /// changes. First the new control gets checked = false, second the
        /// the previous control gets checked = true. Because of this, we only
        /// want to respond when the changed event provides us with control we
        /// are not currently displaying.
        /// </summary>
        private void ClutterEnvCheckedChanged(object sender, EventArgs e)
        {
            RadioButton myButton = sender as RadioButton; 
            // Acts only when a button loses its check, saving the grid's values into the list.
            if (myButton == null || myButton.Checked)
                return;

            ControlsToInfo(myButton);
        }

        #endregion

    }
}
