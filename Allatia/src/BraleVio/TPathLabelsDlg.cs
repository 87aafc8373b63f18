using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraleVio
{
	/// <summary>
	/// The link-study chart labels: title (and whether it shows on the chart), subtitle, creation
	/// date, figure label and seven note lines. Cancel restores the values it opened with.
	/// </summary>
	public class TPathLabelsDlg : Form
	{
		private static readonly string[] LABELS = { "Title", "Subtitle", "Creation date", "Figure label",
			"Note 1", "Note 2", "Note 3", "Note 4", "Note 5", "Note 6", "Note 7" };
		private TextBox[] m_Text = new TextBox[LABELS.Length];
		private CheckBox m_cbTitleOnChart;
		private string[] m_Saved;
		private bool m_SavedTitleOnChart;

		public TPathLabelsDlg()
		{
			InitializeComponent();
		}

		public bool ShowTitleOnChart { get { return m_cbTitleOnChart.Checked; } set { m_cbTitleOnChart.Checked = value; } }
		public string PlotTitle { get { return m_Text[0].Text; } set { m_Text[0].Text = value; } }
		public string PlotSubTitle { get { return m_Text[1].Text; } set { m_Text[1].Text = value; } }
		public string PlotCreationDate { get { return m_Text[2].Text; } set { m_Text[2].Text = value; } }
		public string FigureLabel { get { return m_Text[3].Text; } set { m_Text[3].Text = value; } }
		public string Note1 { get { return m_Text[4].Text; } set { m_Text[4].Text = value; } }
		public string Note2 { get { return m_Text[5].Text; } set { m_Text[5].Text = value; } }
		public string Note3 { get { return m_Text[6].Text; } set { m_Text[6].Text = value; } }
		public string Note4 { get { return m_Text[7].Text; } set { m_Text[7].Text = value; } }
		public string Note5 { get { return m_Text[8].Text; } set { m_Text[8].Text = value; } }
		public string Note6 { get { return m_Text[9].Text; } set { m_Text[9].Text = value; } }
		public string Note7 { get { return m_Text[10].Text; } set { m_Text[10].Text = value; } }

		protected override void OnShown(EventArgs e)
		{
			m_Saved = Array.ConvertAll(m_Text, t => t.Text);
			m_SavedTitleOnChart = m_cbTitleOnChart.Checked;
			base.OnShown(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult != DialogResult.OK && m_Saved != null)
			{
				for (int i = 0; i < m_Text.Length; i++)
					m_Text[i].Text = m_Saved[i];
				m_cbTitleOnChart.Checked = m_SavedTitleOnChart;
			}
			base.OnFormClosed(e);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			for (int i = 0; i < LABELS.Length; i++)
			{
				Label label = new Label();
				label.Text = LABELS[i] + ":";
				label.Location = new Point(12, 15 + i * 26);
				label.Size = new Size(90, 20);
				m_Text[i] = new TextBox();
				m_Text[i].Location = new Point(105, 12 + i * 26);
				m_Text[i].Size = new Size(300, 20);
				this.Controls.Add(label);
				this.Controls.Add(m_Text[i]);
			}
			m_cbTitleOnChart = new CheckBox();
			m_cbTitleOnChart.Text = "Show title on chart";
			m_cbTitleOnChart.Location = new Point(105, 12 + LABELS.Length * 26);
			m_cbTitleOnChart.Size = new Size(200, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(249, 40 + LABELS.Length * 26);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(330, 40 + LABELS.Length * 26);
			this.Controls.AddRange(new Control[] { m_cbTitleOnChart, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.ClientSize = new Size(420, 75 + LABELS.Length * 26);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Chart Labels";
			this.ResumeLayout(false);
		}
	}
}
