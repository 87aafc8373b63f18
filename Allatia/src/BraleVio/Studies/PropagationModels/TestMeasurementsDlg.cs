using System.Drawing;
using System.Windows.Forms;

namespace BraleVio.Studies.PropagationModels
{
    /// <summary>
    /// The one results window of the test-measurement run: the settings the run used and whether
    /// auto tune is possible. Shown on the first run and reloaded by later runs.
    /// </summary>
    public class TestMeasurementsDlg : Form
    {
        private static TestMeasurementsDlg _Dlg;
        private Label _lblSettings;
        private Button _btnAutoTune;
        private ToolTip _toolTip = new ToolTip();

        public double TxFrequency { get; set; }
        public string GroundcoverAttenuationFilename { get; set; }
        public bool UseClutterCodeData { get; set; }

        public static TestMeasurementsDlg GetTestMeasurementsDlg()
        {
            if (_Dlg == null || _Dlg.IsDisposed)
                _Dlg = new TestMeasurementsDlg();
            return _Dlg;
        }

        private TestMeasurementsDlg()
        {
            _lblSettings = new Label();
            _lblSettings.Location = new Point(12, 12);
            _lblSettings.Size = new Size(400, 60);
            _btnAutoTune = new Button();
            _btnAutoTune.Text = "Auto tune";
            _btnAutoTune.Location = new Point(12, 80);
            Controls.AddRange(new Control[] { _lblSettings, _btnAutoTune });
            ClientSize = new Size(424, 115);
            Text = "Test Measurements";
            Shown += (s, e) => Reload(true);
        }

        /// <summary>
        /// An empty string allows auto tune; any other text blocks it and says why.
        /// </summary>
        public void SetAutoTuneErrorString(string error)
        {
            _btnAutoTune.Enabled = string.IsNullOrEmpty(error);
            _toolTip.SetToolTip(_btnAutoTune, error);
        }

        public void Reload(bool firstTime)
        {
            _lblSettings.Text = "Transmitter frequency: " + TxFrequency + " MHz\n"
                + "Ground cover attenuation file: " + GroundcoverAttenuationFilename + "\n"
                + "Use land-use clutter data: " + (UseClutterCodeData ? "yes" : "no");
            if (!firstTime)
                Activate();
        }
    }
}
