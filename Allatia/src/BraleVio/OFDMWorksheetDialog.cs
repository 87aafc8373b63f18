using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BraleVio
{
    /// <summary>
    /// OFDM worksheet: from the channel bandwidth, sampling factor, FFT size, data subcarriers,
    /// guard ratio, modulation bits, coding rate and MIMO multiplier it works out the subcarrier
    /// spacing, symbol time and the data rate, as the inputs change.
    /// </summary>
    public class OFDMWorksheetDialog : Form
    {
        protected NumericUpDown[] m_Inputs;
        protected Label m_Results;
        private string[] m_InputNames;

        public OFDMWorksheetDialog()
            : this("OFDM Worksheet",
                new string[] { "Channel bandwidth (MHz)", "Sampling factor", "FFT size", "Data subcarriers", "Guard ratio", "Bits per symbol", "Coding rate", "MIMO throughput multiplier" },
                new decimal[] { 10m, 1.12m, 1024m, 720m, 0.125m, 4m, 0.75m, 1m })
        {
        }

        protected OFDMWorksheetDialog(string title, string[] inputNames, decimal[] defaults)
        {
            m_InputNames = inputNames;
            InitializeComponent(title, defaults);
            Recalculate(null, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the worksheet; the frame opens it from its menu.
        /// </summary>
        public static void Run()
        {
            new OFDMWorksheetDialog().ShowDialog();
        }

        protected double Input(int i)
        {
            return (double)m_Inputs[i].Value;
        }

        protected virtual string Calculate()
        {
            double fs = Input(0) * Input(1) * 1.0e6;
            double spacing = fs / Input(2);
            double symbolTime = (1.0 / spacing) * (1.0 + Input(4));
            double rate = Input(3) * Input(5) * Input(6) * Input(7) / symbolTime;
            return "Subcarrier spacing: " + (spacing / 1000.0).ToString("F3") + " kHz\n"
                + "Symbol time: " + (symbolTime * 1.0e6).ToString("F2") + " us\n"
                + "Data rate: " + (rate / 1.0e6).ToString("F3") + " Mbps";
        }

        protected void Recalculate(object sender, EventArgs e)
        {
            m_Results.Text = Calculate();
        }

        private void InitializeComponent(string title, decimal[] defaults)
        {
            this.SuspendLayout();
            m_Inputs = new NumericUpDown[m_InputNames.Length];
            for (int i = 0; i < m_InputNames.Length; i++)
            {
                Label label = new Label();
                label.Text = m_InputNames[i] + ":";
                label.Location = new Point(12, 15 + i * 26);
                label.Size = new Size(180, 20);
                m_Inputs[i] = new NumericUpDown();
                m_Inputs[i].DecimalPlaces = 3;
                m_Inputs[i].Maximum = 100000;
                m_Inputs[i].Value = defaults[i];
                m_Inputs[i].Location = new Point(200, 12 + i * 26);
                m_Inputs[i].Size = new Size(100, 20);
                m_Inputs[i].ValueChanged += new EventHandler(Recalculate);
                this.Controls.Add(label);
                this.Controls.Add(m_Inputs[i]);
            }
            m_Results = new Label();
            m_Results.Location = new Point(12, 20 + m_InputNames.Length * 26);
            m_Results.Size = new Size(300, 60);
            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.OK;
            close.Location = new Point(225, 85 + m_InputNames.Length * 26);
            this.Controls.AddRange(new Control[] { m_Results, close });
            this.AcceptButton = close;
            this.CancelButton = close;
            this.ClientSize = new Size(315, 115 + m_InputNames.Length * 26);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = title;
            this.ResumeLayout(false);
        }
    }
}
