using System.Windows.Forms;

namespace BraleVio
{
    /// <summary>
    /// Labels of the path profile chart: title, subtitle, creation date, figure label and seven
    /// explanatory notes, and whether the title is drawn on the chart. The values change only when
    /// the dialog is closed with OK.
    /// </summary>
    public class TPathLabelsDlg : Form
    {
        static readonly string[] LABELS = { "Title:", "Subtitle:", "Creation date:", "Figure label:",
            "Note 1:", "Note 2:", "Note 3:", "Note 4:", "Note 5:", "Note 6:", "Note 7:" };

        string[] _Values = new string[LABELS.Length];
        bool _bTitleOnChart = true;
        TextBox[] _TextBoxes = new TextBox[LABELS.Length];
        CheckBox _cbTitleOnChart = new CheckBox();

        public TPathLabelsDlg()
        {
            Text = "Path Profile Labels";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 26 * LABELS.Length + 70);

            for (int i = 0; i < LABELS.Length; i++)
            {
                _Values[i] = "";
                Label label = new Label();
                label.Text = LABELS[i];
                label.SetBounds(10, 12 + 26 * i, 90, 20);
                _TextBoxes[i] = new TextBox();
                _TextBoxes[i].SetBounds(104, 10 + 26 * i, 306, 20);
                Controls.Add(label);
                Controls.Add(_TextBoxes[i]);
            }
            int y = 10 + 26 * LABELS.Length;
            _cbTitleOnChart.Text = "Show title on chart";
            _cbTitleOnChart.SetBounds(104, y, 200, 20);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(254, y + 28, 75, 24);
            btnOK.Click += (sender, e) =>
            {
                for (int i = 0; i < LABELS.Length; i++) _Values[i] = _TextBoxes[i].Text;
                _bTitleOnChart = _cbTitleOnChart.Checked;
            };
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(335, y + 28, 75, 24);
            Controls.AddRange(new Control[] { _cbTitleOnChart, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            Shown += (sender, e) =>
            {
                for (int i = 0; i < LABELS.Length; i++) _TextBoxes[i].Text = _Values[i];
                _cbTitleOnChart.Checked = _bTitleOnChart;
            };
        }

        public bool ShowTitleOnChart { get { return _bTitleOnChart; } set { _bTitleOnChart = value; } }
        public string PlotTitle { get { return _Values[0]; } set { _Values[0] = value; } }
        public string PlotSubTitle { get { return _Values[1]; } set { _Values[1] = value; } }
        public string PlotCreationDate { get { return _Values[2]; } set { _Values[2] = value; } }
        public string FigureLabel { get { return _Values[3]; } set { _Values[3] = value; } }
        public string Note1 { get { return _Values[4]; } set { _Values[4] = value; } }
        public string Note2 { get { return _Values[5]; } set { _Values[5] = value; } }
        public string Note3 { get { return _Values[6]; } set { _Values[6] = value; } }
        public string Note4 { get { return _Values[7]; } set { _Values[7] = value; } }
        public string Note5 { get { return _Values[8]; } set { _Values[8] = value; } }
        public string Note6 { get { return _Values[9]; } set { _Values[9] = value; } }
        public string Note7 { get { return _Values[10]; } set { _Values[10] = value; } }
    }
}
