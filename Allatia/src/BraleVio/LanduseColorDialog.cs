using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace BraleVio
{
	/// <summary>
	/// Edits the ground-cover colours of a &lt;SendCommand showGroundCover=".."&gt;&lt;ColorMap&gt;
	/// message: one row per &lt;Color desc val r g b symbol uses/&gt;, its colour (click to change)
	/// and its show flag ("uses"). getResult gives the message back with command="ok".
	/// </summary>
	public class LanduseColorDialog : Form
	{
		private XmlDocument m_Doc;
		private DataGridView m_Grid;
		private CheckBox m_cbShowLandUse;

		public LanduseColorDialog()
		{
			InitializeComponent();
		}

		public bool LandUseVisible { get { return m_cbShowLandUse.Visible; } set { m_cbShowLandUse.Visible = value; } }

		public void setMessageString(string xml)
		{
			m_Doc = new XmlDocument();
			m_Doc.XmlResolver = null;
			m_Doc.LoadXml(xml);
			XmlElement root = m_Doc["SendCommand"];
			m_cbShowLandUse.Checked = bool.Parse(root.Attributes["showGroundCover"].Value);
			m_Grid.Rows.Clear();
			foreach (XmlElement color in root["ColorMap"].ChildNodes)
			{
				int row = m_Grid.Rows.Add(color.GetAttribute("val"), color.GetAttribute("desc"), "", bool.Parse(color.GetAttribute("uses")));
				m_Grid.Rows[row].Cells[2].Style.BackColor = Color.FromArgb((int)float.Parse(color.GetAttribute("r")),
					(int)float.Parse(color.GetAttribute("g")), (int)float.Parse(color.GetAttribute("b")));
			}
		}

		public string getResult()
		{
			XmlElement root = m_Doc["SendCommand"];
			root.SetAttribute("command", "ok");
			root.SetAttribute("showGroundCover", m_cbShowLandUse.Checked.ToString());
			int i = 0;
			foreach (XmlElement color in root["ColorMap"].ChildNodes)
			{
				DataGridViewRow row = m_Grid.Rows[i++];
				Color c = row.Cells[2].Style.BackColor;
				color.SetAttribute("r", c.R.ToString(CultureInfo.InvariantCulture));
				color.SetAttribute("g", c.G.ToString(CultureInfo.InvariantCulture));
				color.SetAttribute("b", c.B.ToString(CultureInfo.InvariantCulture));
				color.SetAttribute("uses", ((bool)row.Cells[3].Value).ToString());
			}
			return m_Doc.OuterXml;
		}

		private void m_Grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex != 2)
				return;
			DataGridViewCell cell = m_Grid.Rows[e.RowIndex].Cells[2];
			ColorDialog dlg = new ColorDialog();
			dlg.Color = cell.Style.BackColor;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				cell.Style.BackColor = dlg.Color;
		}

		private void InitializeComponent()
		{
			this.m_Grid = new DataGridView();
			this.m_cbShowLandUse = new CheckBox();
			this.SuspendLayout();
			this.m_Grid.AllowUserToAddRows = false;
			this.m_Grid.AllowUserToDeleteRows = false;
			this.m_Grid.RowHeadersVisible = false;
			this.m_Grid.Location = new Point(12, 12);
			this.m_Grid.Size = new Size(400, 300);
			this.m_Grid.Columns.Add("val", "Code");
			this.m_Grid.Columns.Add("desc", "Description");
			this.m_Grid.Columns.Add("color", "Color");
			this.m_Grid.Columns.Add(new DataGridViewCheckBoxColumn());
			this.m_Grid.Columns[0].ReadOnly = true;
			this.m_Grid.Columns[1].ReadOnly = true;
			this.m_Grid.Columns[2].ReadOnly = true;
			this.m_Grid.Columns[3].HeaderText = "Show";
			this.m_Grid.CellClick += new DataGridViewCellEventHandler(this.m_Grid_CellClick);
			this.m_cbShowLandUse.Text = "Show ground cover";
			this.m_cbShowLandUse.Location = new Point(12, 320);
			this.m_cbShowLandUse.Size = new Size(200, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(256, 320);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(337, 320);
			this.Controls.AddRange(new Control[] { this.m_Grid, this.m_cbShowLandUse, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.ClientSize = new Size(424, 355);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Ground Cover Colors";
			this.ResumeLayout(false);
		}
	}
}
