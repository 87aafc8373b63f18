using System;
using System.Windows.Forms;
using ALLATIA.Core;

namespace BraleVio
{
    /// <summary>
    /// LTE worksheet: resource blocks of the channel bandwidth, 12 subcarriers each, 14 (normal
    /// cyclic prefix) or 12 symbols per ms, modulation bits, coding rate and overhead give the peak
    /// downlink rate, multiplied by the downlink SM throughput multiplier of the chosen MIMO entry.
    /// The MIMO button edits the list, which the caller gets back through Run's ref argument.
    /// </summary>
    public class LTEOFDMWorksheetDialog : OFDMWorksheetDialog
    {
        private MimoInfoList m_MimoInfoList;
        private ComboBox m_cbMimo;

        public LTEOFDMWorksheetDialog(MimoInfoList mimoInfoList)
            : base("LTE OFDM Worksheet",
                new string[] { "Channel bandwidth (MHz)", "Symbols per slot (7 or 6)", "Bits per symbol", "Coding rate", "Overhead (%)" },
                new decimal[] { 10m, 7m, 6m, 0.75m, 25m })
        {
            m_MimoInfoList = mimoInfoList;
            m_cbMimo = new ComboBox();
            m_cbMimo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbMimo.Location = new System.Drawing.Point(12, ClientSize.Height - 30);
            m_cbMimo.Size = new System.Drawing.Size(150, 21);
            m_cbMimo.SelectedIndexChanged += new EventHandler(Recalculate);
            Button mimo = new Button();
            mimo.Text = "MIMO...";
            mimo.Location = new System.Drawing.Point(168, ClientSize.Height - 31);
            mimo.Click += new EventHandler(mimo_Click);
            Controls.Add(m_cbMimo);
            Controls.Add(mimo);
            FillMimoCombo();
        }

        public static void Run(ref MimoInfoList mimoInfoList)
        {
            new LTEOFDMWorksheetDialog(mimoInfoList).ShowDialog();
        }

        private void FillMimoCombo()
        {
            m_cbMimo.Items.Clear();
            m_cbMimo.Items.Add("No MIMO");
            foreach (MimoInfo info in m_MimoInfoList.GetInfoList())
                m_cbMimo.Items.Add(info.GetMimoType() + " " + info.GetMimoSize());
            m_cbMimo.SelectedIndex = 0;
        }

        private void mimo_Click(object sender, EventArgs e)
        {
            if (new SelectMIMODlg(m_MimoInfoList).ShowDialog(this) == DialogResult.OK)
                FillMimoCombo();
        }

        /// <summary>
        /// Resource blocks per LTE channel bandwidth (1.4, 3, 5, 10, 15, 20 MHz); other widths use
        /// 90 % of the band in 180 kHz blocks.
        /// </summary>
        public static int ResourceBlocks(double bandwidthMHz)
        {
            double[] bw = { 1.4, 3, 5, 10, 15, 20 };
            int[] rb = { 6, 15, 25, 50, 75, 100 };
            int i = Array.IndexOf(bw, bandwidthMHz);
            return i >= 0 ? rb[i] : (int)(bandwidthMHz * 0.9 / 0.18);
        }

        protected override string Calculate()
        {
            int rbs = ResourceBlocks(Input(0));
            double symbolsPerSecond = 2 * Input(1) * 1000.0;
            double rate = rbs * 12 * symbolsPerSecond * Input(2) * Input(3) * (1.0 - Input(4) / 100.0);
            if (m_cbMimo != null && m_cbMimo.SelectedIndex > 0)
                rate *= m_MimoInfoList.GetAt(m_cbMimo.SelectedIndex - 1).DownlinkSmDataThroughputMultiplier;
            return "Resource blocks: " + rbs + "\nSubcarriers: " + rbs * 12
                + "\nPeak downlink rate: " + (rate / 1.0e6).ToString("F3") + " Mbps";
        }
    }
}
