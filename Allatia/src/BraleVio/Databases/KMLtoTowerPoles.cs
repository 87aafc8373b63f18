using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Core.FileIO.KML;
using ALLATIA.Core.Meters;

namespace BraleVio.Databases
{
	/// <summary>
	/// Reads the placemarks of a KML file as tower locations, each with the given mounting and
	/// overall heights.
	/// </summary>
	public class KMLtoTowerPoles : Form
	{
		private double mountingHeight;
		private double overallHeight;
		private TextBox textKmlFile;
		private Button buttonBrowse;
		private Button buttonOK;
		private Button buttonCancel;
		private Label label1;

		public List<TowerLocation> TowerLocations = new List<TowerLocation>();

		public KMLtoTowerPoles(double mountingHeight, double overallHeight)
		{
			this.mountingHeight = mountingHeight;
			this.overallHeight = overallHeight;
			InitializeComponent();
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "KML files (*.kml)|*.kml|All files (*.*)|*.*";
			if (ofd.ShowDialog(this) == DialogResult.OK)
			{
				textKmlFile.Text = ofd.FileName;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (!File.Exists(textKmlFile.Text))
			{
				MessageBox.Show("The KML file '" + textKmlFile.Text + "' does not exist.");
				return;
			}
			TowerLocations = new TowerLocations { Key = "Name" }.GetTowerLocations(textKmlFile.Text);
			foreach (TowerLocation tower in TowerLocations)
			{
				tower.MountingHeight = mountingHeight;
				tower.OverallHeight = overallHeight;
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.textKmlFile = new TextBox();
			this.buttonBrowse = new Button();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Text = "KML file:";
			this.textKmlFile.Location = new System.Drawing.Point(70, 12);
			this.textKmlFile.Size = new System.Drawing.Size(300, 20);
			this.buttonBrowse.Location = new System.Drawing.Point(376, 10);
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
			this.buttonOK.Location = new System.Drawing.Point(295, 45);
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(376, 45);
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(463, 80);
			this.Controls.AddRange(new Control[] { this.label1, this.textKmlFile, this.buttonBrowse, this.buttonOK, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Import poles from KML";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
