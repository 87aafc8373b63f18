/*
 * Keeps a working list of utility pole points (polePtList), which the user fills, thins and saves.
 * Points can be created at random, on a grid or along streets inside a BNA boundary, imported from
 * KML or CSV, or loaded from the current pole database file. They can then be thinned by minimum
 * separation, by grid sampling or by the boundary, and written back as a comma-separated text
 * file. The fields answer and reduced are scratch lists: each create or reduce step fills one and
 * then copies it into polePtList. CreateGridPoints and getRandomPoint read llb and sabf, which
 * SetAreafromboundingFileName must set first. The DataChanged flag shows or hides the save
 * controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.Meters;
using ALLATIA.Util;
using ALLATIA.Util.Help;
using ALLATIA.GeoMaps;
using allatia.geoMap;
using allatia.geoMap.projections;
using System.Linq;
using ALLATIA.WinUtil;
using ColumnMapping = ALLATIA.Core.Meters.FileColumnMappingParameters;
using ColumnAssignment = ALLATIA.Core.Meters.ColumnMapping;

namespace BraleVio.Databases
{
	public partial class SetupPoleDataBase : Form
	{
		/// <summary>
		/// Pole database file path. textPoleDB_TextChanged and the browse handler keep it equal to
		/// textPoleDB.Text.
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// BNA boundary file path, read by SetAreafromboundingFileName and ReduceByBoundary and
		/// updated by the street snapper.
		/// </summary>
		public string BoundingFile { get; set; }

		/// <summary>
		/// Street data directory, handed to the street snapper and taken back from it.
		/// </summary>
		public string StreetDir { get; set; }

		private bool _dataChanged;
		/// <summary>
		/// The setter shows the save button and the two pole-count labels only while the flag is
		/// true, and copies polePtList.Count into the label. Assign polePtList before setting the
		/// flag, or the label shows a stale count.
		/// </summary>
		private bool DataChanged
		{
			get
			{
				return _dataChanged;
			}
			set
			{
				_dataChanged = value;
				butSave.Visible = _dataChanged;
				labelPolesForSave.Visible = _dataChanged;
				labelPolesForSaveNum.Visible = _dataChanged;
				labelPolesForSaveNum.Text = polePtList.Count.ToString();
			}
		}

		/// <summary>
		/// Both heights start at 5, matching the numeric controls. Their ValueChanged handlers keep
		/// them in step, and every creation and import path uses them.
		/// </summary>
		double defaultMountingHeight = 5;
		double defaultOverallHeight = 5;
		/// <summary>
		/// Scratch list for creation and reduction input. butCreate_Click copies it into polePtList
		/// and clears it.
		/// </summary>
		List<PolePt> answer = new List<PolePt>();
		/// <summary>
		/// Output of a reduction step. It is copied into polePtList and cleared, so an empty list
		/// means nothing was kept.
		/// </summary>
		List<PolePt> reduced = new List<PolePt>();
		/// <summary>
		/// Latitude/longitude box of the boundary, set by SetAreafromboundingFileName and used as
		/// the sampling range for grid and random creation.
		/// </summary>
		LatLngBounds llb;
		/// <summary>
		/// Fixed seed 99: every new instance of this form yields the same random sequence, so the
		/// same boundary and count reproduce the same points.
		/// </summary>
		Random rnd = new Random(99);
		int numCreationPoints = 10000;
		/// <summary>
		/// Polygon area of the top BNA item, or 0 when that item cannot be read.
		/// </summary>
		double area = 100;
		ServiceBoundaryFile sabf;
		/// <summary>
		/// The import and export column mappings are saved to these XML files after each accepted
		/// dialog and read back on the next use.
		/// </summary>
		string importColMappingFilePath = DataPath.GetALLATIAConfigDir() + "\\PolesImportParameters.xml";
		/// <summary>
		/// Starts at the project directory and then holds the last file accepted in the CSV import
		/// dialog.
		/// </summary>
		string importFilePath = DataPath.GetProjectDir();
		string exortColMappingFilePath = DataPath.GetALLATIAConfigDir() + "\\PolesExportParameters.xml";

		/// <summary>
		/// The working set that save, export, statistics, display and reduction all read.
		/// </summary>
		List<PolePt> polePtList = new List<PolePt>();

		/// <summary>
		/// Only the properties are stored here. The text boxes are filled in the Shown handler,
		/// after the controls exist.
		/// </summary>
		public SetupPoleDataBase(string poleDBPath, string boundary, string street)
		{
			StreetDir = street;
			BoundingFile = boundary;
			Path = poleDBPath;
			InitializeComponent();
			HWNDForCSharpDlg.LocateDlgOverParent(this);
		}

		/// <summary>
		/// Assigning textPoleDB.Text raises TextChanged, which writes Path back and sets the title.
		/// The file is only counted here, so polePtList stays empty until the user loads or creates
		/// points.
		/// </summary>
		private void SetupPoleDataBase_Shown(object sender, EventArgs e)
		{
			textPoleDB.Text = Path;
			textBoxBoundingFile.Text = BoundingFile;
			_lblNumPoles.Text = "0";

			// Stats only (nothing is loaded into polePtList); the help message is shown if the
			// file cannot be read.
			ReadCurrentDBFileAndDisplayStats(false, true);

			SetAreafromboundingFileName();
		}

		/// <summary>
		/// Opens at the typed path if there is one, otherwise at poleDB.csv in the project
		/// directory. CheckFileExists is off, so a new file name can be chosen and created later by
		/// a save.
		/// </summary>
		private void butBrowsePoleDB_Click(object sender, EventArgs e)
		{
			if (textPoleDB.Text.Trim().Length != 0)
			{
				openFileDialogPoleDB.FileName = textPoleDB.Text.Trim();
			}
			else
			{
				openFileDialogPoleDB.InitialDirectory = DataPath.GetProjectDir();
				openFileDialogPoleDB.FileName = DataPath.GetProjectDir() + "poleDB.csv";
			}
			openFileDialogPoleDB.CheckFileExists = false;
			openFileDialogPoleDB.Title = "Open Pole Database File";
			openFileDialogPoleDB.Filter = "pole/csv file|*.csv";
			if (openFileDialogPoleDB.ShowDialog() == DialogResult.OK)
			{
				textPoleDB.Text = openFileDialogPoleDB.FileName;
				Path = openFileDialogPoleDB.FileName;
				// Refreshes the file count for the new path without replacing the working list.
				ReadCurrentDBFileAndDisplayStats(false, false);
			}
		}

		private void butHelp_Click(object sender, EventArgs e)
		{
			CSharpHelpEngine.openHelpContents("towerpolesdatabase");
		}

		/// <summary>
		/// On OK the new boundary is read at once, so the area label and the llb and sabf fields
		/// follow the chosen file.
		/// </summary>
		private void buttonBrowseBounds_Click(object sender, EventArgs e)
		{
			if (textBoxBoundingFile.Text.Trim().Length != 0)
			{
				openFileDialog1.FileName = textBoxBoundingFile.Text.Trim();
			}
			openFileDialog1.Title = "Open Bounding BNA File";
			openFileDialog1.Filter = "bounding bna files|*.bna";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				textBoxBoundingFile.Text = openFileDialog1.FileName;
				BoundingFile = openFileDialog1.FileName;
				SetAreafromboundingFileName();
			}
		}

		/// <summary>
		/// Returns true only when the file exists and its top BNA item can be read. sabf and llb
		/// are replaced before the polygon read, so they change even when it fails, and in that
		/// case the area label keeps its previous text.
		/// </summary>
		private bool SetAreafromboundingFileName()
		{
			if (!File.Exists(this.BoundingFile))
			{
				labAreaKM.Text = "Bounding File not found";
				return false;
			}

			sabf = new ServiceBoundaryFile(BoundingFile);
			llb = sabf.SetupBounds();
			List<LatLongPt> LLPts = null;
			if (Bna.ReadTopItemFromBna(BoundingFile, ref LLPts))
			{
				// The label shows this value as square kilometres with four decimals, e.g.
				// 12.3456.
				area = LatLongPts.PolygonArea(LLPts);
			}
			else
			{
				area = 0;
				return false;
			}

			labAreaKM.Text = "Area in km_squared = " + area.ToString("f4");

			return true;
		}

		/// <summary>
		/// Re-reading on focus loss keeps BoundingFile, the area label and the boundary tester in
		/// step with whatever the user typed.
		/// </summary>
		private void textBoxBoundingFile_Leave(object sender, EventArgs e)
		{
			BoundingFile = textBoxBoundingFile.Text.Trim();
			SetAreafromboundingFileName();
		}

		/// <summary>
		/// Projects the boundary box corners into a transverse Mercator centred on the box, steps
		/// across it in metres and keeps the points the boundary accepts. Labels are prefix plus a
		/// count starting at 1, and Cost is NaN.
		/// </summary>
		private List<PolePt> CreateGridPoints(double gridSpace, string prefix)
		{
			LatLongPt center = llb.Center;
			var pr = getTransverseMercatorProjection(llb.CenterLng, llb.CenterLat);
			double centerX, centerY;
			pr.latDLngD2xy(center.latitude, center.longitude, out centerX, out centerY);

			double maxX, maxY, minX, minY;
			pr.latDLngD2xy(llb.latMax, llb.lngMax, out maxX, out maxY);
			pr.latDLngD2xy(llb.latMin, llb.lngMin, out minX, out minY);

			List<PolePt> answer = new List<PolePt>();
			// Spacing is entered in km, so 0.2 becomes 200 m per step.
			double DeltaM = gridSpace * 1000;

			double NNumber = (maxX - minX) / DeltaM;
			double ENumber = (maxY - minY) / DeltaM;

			int poleNumber = 1;
			string label;
			// The loop walks the projected box corner to corner. poleNumber only counts points inside the
			// boundary, so labels stay consecutive. A 10 km by 10 km box at 0.2 km spacing tests
			// 50 x 50 = 2500 points.
			for (double x = minX; x < maxX; x += DeltaM)
			{
				for (double y = minY; y < maxY; y += DeltaM)
				{
					label = prefix + poleNumber.ToString();
					double thisLat = 0, thisLng = 0;
					pr.xy2LatDLngD(x, y, ref thisLat, ref thisLng);
					PolePt P = new PolePt(thisLat, thisLng, this.defaultOverallHeight, this.defaultMountingHeight, label, double.NaN);
					// The point is tested in geographic form after converting the projected x, y
					// back to latitude and longitude.
					if (sabf.PointIsIn(P))
					{
						answer.Add(P);
						poleNumber++;
					}
				}
			}

			return answer;
		}

		/// <summary>
		/// Rejection sampling: up to 9999 uniform draws in the bounding box, returning the first
		/// one inside the boundary. If all of them miss, it returns the box centre labelled
		/// "failed" plus the label, so the requested count is still met.
		/// </summary>
		private PolePt getRandomPoint(string label)
		{
			for (int i = 0; i < 9999; i++)
			{
				double lngfrac = rnd.NextDouble();
				double latfrac = rnd.NextDouble();
				// latfrac in [0,1) scales LatHi() from latMin, so 0.5 lands halfway up the box.
				double thisLat = llb.latMin + latfrac * llb.LatHi();
				double thisLng = llb.lngMin + lngfrac * llb.LngWide();
				LatLongPt P = new LatLongPt(thisLat, thisLng);

				if (sabf.PointIsIn(P))
				{
					return new PolePt(thisLat, thisLng, this.defaultOverallHeight, this.defaultMountingHeight, label, 0);
				}
			}
			return new PolePt(llb.CenterLat, llb.CenterLng, this.defaultOverallHeight, this.defaultMountingHeight, "failed" + label, 0);
		}

		private void butCreate_Click(object sender, EventArgs e)
		{
			// The prefix is cut to six characters and trailing spaces are dropped: "ABCDEFGH"
			// becomes "ABCDEF" and "ab" stays "ab".
			string prefix = this.tbLabelPrefix.Text.PadRight(6).Substring(0, 6).TrimEnd(new char[] { ' ' });

			// The boundary is re-read before each create, so llb and sabf match the current file.
			if (!SetAreafromboundingFileName())
			{
				MessageBox.Show("Create failed due to bad bounding area file");
				return;
			}
			// The three radio buttons share one group box, so exactly one branch runs. Random
			// labels start at prefix+"0", grid labels at prefix+"1".
			if (rbCreateRand.Checked == true)
			{
				answer = new List<PolePt>();
				for (int i = 0; i < numCreationPoints; i++)
				{
					answer.Add(getRandomPoint(prefix + i.ToString()));
				}
			}
			if (rbCreateGrid.Checked == true)
			{
				double sp = (double)numGridSizeKM.Value;
				answer = CreateGridPoints(sp, prefix);
				MessageBox.Show("Created " + answer.Count + " grid points");
			}
			// The snapper receives the boundary, the database path as candidates file, the
			// requested count and the street directory. Its candidates get the default heights and
			// labels made from the full prefix text, not the six-character cut.
			if (rbStreetCreate.Checked)
			{
				AutoRouterPlacement.SnapStuff snap = new AutoRouterPlacement.SnapStuff();
				snap.boundaryFile = this.BoundingFile;
				snap.candidatesFile = this.Path;
				snap.number_candidates = numCreationPoints;
				snap.streetDir = this.StreetDir;

				PointSnapper psnap = new PointSnapper(snap, false);
				if (psnap.ShowDialog() == DialogResult.OK)
				{
					this.StreetDir = psnap.getSnap().streetDir;
					this.BoundingFile = snap.boundaryFile;
					if (psnap.CandidateList != null)
					{
						answer = new List<PolePt>();
						int poleNumber = 0;
						foreach (LatLngHeightLabelPt c in psnap.CandidateList)
						{
							PolePt pp = new PolePt(c);
							pp.OverallHeight = this.defaultOverallHeight;
							pp.MountingHeight = this.defaultMountingHeight;
							pp.PoleID = this.tbLabelPrefix.Text + poleNumber.ToString();
							answer.Add(pp);
							poleNumber++;
						}
					}
				}
			}
			// The working list gets a copy, and answer is then cleared for reuse.
			// AskAndSaveAsPoleDBFile(false) marks the data as changed and offers a save, without a
			// Save As fallback.
			polePtList = new List<PolePt>(answer);
			answer.Clear();
			MessageBox.Show("Created point set:   there are currently " + polePtList.Count() + "points");
			_lblNumPoles.Text = polePtList.Count().ToString();
			AskAndSaveAsPoleDBFile(false);
		}

		/// <summary>
		/// Grows an empty bounds object over every point; an empty list returns the default bounds.
		/// </summary>
		static LatLngBounds GetBounds(List<PolePt> pts)
		{
			LatLngBounds bds = new LatLngBounds();
			foreach (PolePt P in pts)
			{
				bds.ExpandBoundsToContain(P);
			}
			return bds;
		}

		/// <summary>
		/// Greedy thinning by minimum separation. Points are projected to km around their average
		/// position, visited from the centre outwards, and each is kept when ptIsInside does not
		/// place it within minD2 of the points already kept. The squared distance avoids square
		/// roots: 0.2 km gives minD2 = 0.04.
		/// </summary>
		static List<PolePt> ReduceList(List<PolePt> pts, double minDistKM)
		{
			double minD2 = minDistKM * minDistKM;
			LatLngBounds bds = GetBounds(pts);

			var pr = getTransverseMercatorProjection(bds.getAverageLongitude(), bds.getAverageLatitude());
			List<LatLongXYIDT> L = new List<LatLongXYIDT>();
			for (int i = 0; i < pts.Count; i++)
			{
				// The list index is stored as the ID so each kept projected point maps back to its
				// original PolePt.
				var lp = new LatLongXYIDT(pts[i], i);
				lp.Project_to_UTM_KM(pr);
				L.Add(lp);
			}

			// now sort by distance from center, so an unremovable point close to center will lead to the rest being removed.
			L.Sort(delegate(LatLongXYIDT a, LatLongXYIDT b)
			{
				// The difference of squared distances is scaled by 100 and cast to int, so points
				// whose squared distances differ by less than 0.01 km² compare as equal.
				return (int)(100 * (a.getD2KMFromCenter() - b.getD2KMFromCenter()));
			});
			List<LatLongXYIDT> CurrentLL = new List<LatLongXYIDT>();
			List<PolePt> ret = new List<PolePt>();
			foreach (LatLongXYIDT LL in L)
			{
				if (!LL.ptIsInside(minD2, CurrentLL))
				{
					CurrentLL.Add(LL);
					// The result follows the centre-out visiting order, not the input order.
					ret.Add(pts[LL.ID]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Transverse Mercator on the WGS84 ellipsoid with scale 0.9996 and zero false easting and
		/// northing, with angles in degrees. Projected coordinates are therefore measured from the
		/// given origin. Note the argument order: longitude first.
		/// </summary>
		public static Projection getTransverseMercatorProjection(double originLngAng, double originLatAng)
		{
			double MajorRadius_m = 6378137.0;
			double MinorRadius_m = Spheroid.WGS84_MinorRadius_m;
			double FalseEasting_X = 0.0; // for UTM
			double FalseNorthing_Y = 0.0;   // for UTM
			double ScaleFactor = 0.9996;
			TransverseMercator tm = new TransverseMercator(MajorRadius_m, MinorRadius_m, ScaleFactor, allatia.math.AngleUnitType.Degree_Type,
				originLngAng, originLatAng, FalseEasting_X, FalseNorthing_Y);
			return tm;
		}

		private void textPoleDB_TextChanged(object sender, EventArgs e)
		{
			// Runs on every keystroke, so Path and the window title follow the box as it is typed.
			this.Path = textPoleDB.Text;
			this.Text = "Create pole database at location:  " + this.Path;
		}

		/// <summary>
		/// Applies the same six-character cut as butCreate_Click, so the box shows the prefix that
		/// creation will use.
		/// </summary>
		private void tbLabelPrefix_Leave(object sender, EventArgs e)
		{
			string prefix = this.tbLabelPrefix.Text.PadRight(6).Substring(0, 6);
			this.tbLabelPrefix.Text = prefix.TrimEnd(new char[] { ' ' });
		}

		/// <summary>
		/// On OK the working list is replaced by the KML towers with the current default heights. A
		/// tower's own Id is prefixed when present; otherwise the running index is used, which
		/// counts every tower. Ids "", "T7", "" with prefix xx become xx0, xxT7, xx2.
		/// </summary>
		private void butKMLImport_Click(object sender, EventArgs e)
		{
			KMLtoTowerPoles kmlDlg = new KMLtoTowerPoles(defaultMountingHeight, defaultOverallHeight);
			if (kmlDlg.ShowDialog(this) == DialogResult.OK)
			{
				polePtList.Clear();
				_lblNumPoles.Text = "0";
				int poleNumber = 0;
				foreach (TowerLocation tower in kmlDlg.TowerLocations)
				{
					PolePt pt = new PolePt();
					pt.Latitude = tower.Lat;
					pt.Longitude = tower.Lon;
					pt.MountingHeight = defaultMountingHeight;
					pt.OverallHeight = defaultOverallHeight;
					if (tower.Id.Length > 0)
					{
						pt.PoleID = tbLabelPrefix.Text + tower.Id;
					}
					else
					{
						pt.PoleID = tbLabelPrefix.Text + poleNumber.ToString();
					}
					polePtList.Add(pt);
					poleNumber++;
				}
				_lblNumPoles.Text = polePtList.Count().ToString();
				// Set after polePtList is filled, so the save label shows the new count.
				this.DataChanged = true;
			}
		}

		private void rbBoundayFilter_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void numDefaultMountingHeight_ValueChanged(object sender, EventArgs e)
		{
			defaultMountingHeight = (double)numDefaultMountingHeight.Value;
		}

		private void numDefaultOverallHeight_ValueChanged(object sender, EventArgs e)
		{
			defaultOverallHeight = (double)numDefaultOverallHeight.Value;
		}

		private void numPoints_ValueChanged(object sender, EventArgs e)
		{
			numCreationPoints = (int)numPoints.Value;
		}

		/// <summary>
		/// Blocks closing when the name is blank, or when there are unsaved changes and the file
		/// does not exist. Otherwise it offers to save pending changes and closes with OK whether
		/// or not the user saves.
		/// </summary>
		private void butOK_Click(object sender, EventArgs e)
		{
			if (textPoleDB.Text.Length == 0)
			{
				MessageBox.Show("Pole database filename is blank.  You need to specify a filename!");
				// The button sets no DialogResult (Mono would close the form before this handler
				// runs), so None keeps the dialog open; OK is set once the checks pass.
				this.DialogResult = DialogResult.None;
				return;
			}
			if (!File.Exists(textPoleDB.Text) && DataChanged)
			{
				MessageBox.Show("Pole database filename: " + textPoleDB.Text + " does not exist!  You need to specify a filename!", "Warning");
				this.DialogResult = DialogResult.None;
				return;
			}
			if (DataChanged)
			{
				DialogResult checkOut = MessageBox.Show("Changes have been made.  Do you want to save changes as your pole database file?", "Save File changes?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (checkOut == DialogResult.Yes)
				{
					WriteDataAsPoleDB(textPoleDB.Text);
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Marks the data as changed first, so the save controls appear with the current count. If
		/// the user answers Yes, the path is checked and the file is written. If No, and askSaveAs
		/// is true, a Save As dialog is offered instead.
		/// </summary>
		private void AskAndSaveAsPoleDBFile(bool askSaveAs)
		{
			DataChanged = true;
			DialogResult checkOut = MessageBox.Show("Do you want to save as your current pole database file?", "Save File changes?",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (checkOut == DialogResult.Yes)
			{
				// A bare name such as "poles.csv" has an empty directory part, which
				// Directory.Exists rejects, so it is refused here.
				if (textPoleDB.Text.Length == 0 || !Directory.Exists(System.IO.Path.GetDirectoryName(textPoleDB.Text)))
				{
					MessageBox.Show("Pole database filename: " + textPoleDB.Text + " does not exist and the directory does not exist.  You need to set a valid pole database!\r\nNo information is saved!", "Warning");
					this.DialogResult = DialogResult.None;
					return;
				}
				else if (!File.Exists(textPoleDB.Text))
				{
					// An existing directory but a missing file asks before creating the file.
					if (MessageBox.Show("Pole database filename: " + textPoleDB.Text + " does not exist!\r\nDo you want to create a new file with that filename, and save data to it?", "Warning",
						MessageBoxButtons.YesNo) == DialogResult.No)
					{
						this.DialogResult = DialogResult.None;
						return;
					}
				}
				WriteDataAsPoleDB(textPoleDB.Text);
				textBox1.Text = "Number of Poles in DB File: " + polePtList.Count;
				return;
			}
			if (askSaveAs)
			{
				saveFileDialog1.Title = "Save Pole Database File";
				saveFileDialog1.Filter = "pole/csv file|*.csv";
				saveFileDialog1.FileName = textPoleDB.Text;
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					textPoleDB.Text = saveFileDialog1.FileName;
					WriteDataAsPoleDB(textPoleDB.Text);
				}
			}
		}

		/// <summary>
		/// Overwrites the file with a header line and one line per pole: longitude, latitude,
		/// overall height, mounting height, ID and cost. Heights and cost use two decimals (5
		/// becomes "5.00"). Clearing DataChanged afterwards hides the save controls.
		/// </summary>
		private void WriteDataAsPoleDB(string fileName)
		{
			List<string> outputlist = new List<string>();
			outputlist.Add("ALLATIA ASCII towers/utility poles file v1.00");
			foreach (PolePt pt in polePtList)
			{
				// The values are written in the invariant culture that TowerLocation reads.
				// "#####.0########" keeps 1 to 9 decimals and drops a leading zero, so 0.5 becomes
				// ".5" and -122.4194 stays "-122.4194".
				string outLine = pt.Longitude.ToString("#####.0########", CultureInfo.InvariantCulture) + ", " + pt.Latitude.ToString("#####.0########", CultureInfo.InvariantCulture) + ", "
					+ pt.OverallHeight.ToString("f2", CultureInfo.InvariantCulture) + ", " + pt.MountingHeight.ToString("f2", CultureInfo.InvariantCulture) + ", ";
				outLine += CSV.ToCsvStringEvenIfNull(pt.PoleID) + ", " + pt.Cost.ToString("f2", CultureInfo.InvariantCulture);

				outputlist.Add(outLine);
			}
			File.WriteAllLines(fileName, outputlist.ToArray());
			DataChanged = false;
		}

		/// <summary>
		/// Uses the saved export mapping, or the defaults numbered Column 1, 2, … in order. Table
		/// columns whose property has a mapping are renamed to that mapping's display name, and the
		/// rest are dropped. Mapping entries left with no table column are removed before the
		/// export dialog opens, and the mapping is saved only on OK.
		/// </summary>
		private void buttonExportCSV_Click(object sender, EventArgs e)
		{
			var defaultMapping = PolePt.GetDefaultColumnMapping();
			ColumnMapping colMapping = ColumnMapping.ReadXML(exortColMappingFilePath);
			if (colMapping == null)
			{
				var columns = new List<ColumnAssignment>();
				int columnCounter = 1;
				foreach (ColumnAssignment column in defaultMapping)
				{
					column.MappedColumnName = ColumnAssignment.Column(columnCounter++);
					columns.Add(column);
				}
				colMapping = new ColumnMapping();
				colMapping.ColumnMappingParams = new BindingList<ColumnAssignment>(columns);
			}
			DataTable dt = ALLATIA.Core.Meters.Export.ConvertToDataTable(polePtList);

			var mappings = colMapping.ColumnMappingParams.ToList();
			var unmappedColumns = new List<DataColumn>();
			foreach (DataColumn col in dt.Columns)
			{
				var index = mappings.FindIndex(item => item.PropertyName == col.ColumnName);
				if (index == -1)
				{
					unmappedColumns.Add(col);
				}
				else
				{
					var mapping = mappings[index];
					col.ColumnName = mapping.NotMappedColumnName;
					// Removing each matched entry means one mapping renames at most one column,
					// and the entries left over are exactly those with no table column.
					mappings.RemoveAt(index);
				}
			}
			foreach (DataColumn col in unmappedColumns)
			{
				dt.Columns.Remove(col);
			}
			foreach (ColumnAssignment column in mappings)
			{
				colMapping.ColumnMappingParams.Remove(column);
			}

			var selectForm = new ExportDlg(colMapping, dt, "Export Poles to CSV file");
			if (selectForm.ShowDialog() == DialogResult.OK)
			{
				colMapping = selectForm.mappingParameters;
				colMapping.WriteXML(exortColMappingFilePath);
			}
		}

		private void buttonShowStats_Click(object sender, EventArgs e)
		{
			// Modeless window given the current list object.
			PoleFileStatisticsDlg dlg = new PoleFileStatisticsDlg(polePtList);
			dlg.Show();
		}

		private void butSave_Click(object sender, EventArgs e)
		{
			AskAndSaveAsPoleDBFile(true);
		}

		/// <summary>
		/// Keeps the first tower for each Id and collects the Ids that repeat. Ids A, B, A, A keep
		/// A and B and give an error count of 1. Returns true only when repeats exist and the user
		/// agrees, in which case the caller's list is replaced.
		/// </summary>
		private bool RemoveDuplicationswithYesNoMessage(ref List<TowerLocation> towers)
		{
			HashSet<string> towerIDsToKeep = new HashSet<string>();
			HashSet<string> towerIDsError = new HashSet<string>();

			List<TowerLocation> keptTowers = new List<TowerLocation>();
			foreach (TowerLocation tower in towers)
			{
				if (towerIDsToKeep.Add(tower.Id))
				{
					keptTowers.Add(tower);
				}
				else
				{
					towerIDsError.Add(tower.Id);
				}
			}
			if (towerIDsError.Count == 0)
			{
				return false;
			}
			string MsgOK = "Of orignal count" + towers.Count + " There are entries with duplicated ids in pole db:  unique err count=" + towerIDsError.Count
				+ "\n Do you want to delete duplicates?";
			DialogResult check = MessageBox.Show(MsgOK, "Delete entries withduplicate IDs from tower db file", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (check == DialogResult.Yes)
			{
				towers = new List<TowerLocation>(keptTowers);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads the file named in textPoleDB, not Path, and shows its count. Only when
		/// readIntoPolePtList is true does it replace the working list. The second flag also
		/// decides whether duplicates are offered for removal. _lblNumPoles is not updated here.
		/// </summary>
		private void ReadCurrentDBFileAndDisplayStats(bool readIntoPolePtList, bool showDlgOnFailure)
		{
			List<TowerLocation> towers;
			string MessageFromReadingDBFile;
			if (TowerLocation.ReadPoleFile(textPoleDB.Text, out towers, out MessageFromReadingDBFile))
			{
				buttonLoadPoleDatabase.Visible = true;
				textBox1.Text = "Number of Poles in DB File: " + towers.Count;

				bool bSaveDB = false;
				if (readIntoPolePtList)
				{

					// The duplicate prompt runs only for the interactive load. On the other path
					// duplicate IDs are loaded as they are.
					if (showDlgOnFailure)
						if (RemoveDuplicationswithYesNoMessage(ref towers))
						{
							bSaveDB = true;
						}
					polePtList = new List<PolePt>();
					foreach (TowerLocation tower in towers)
					{
						PolePt pt = new PolePt(tower.Lat, tower.Lon, tower.OverallHeight, tower.MountingHeight, tower.Id, tower.Cost);
						polePtList.Add(pt);
					}

					if (bSaveDB)
					{
						// After duplicates are removed, the save offer includes Save As, so the
						// cleaned list can go to a new file.
						AskAndSaveAsPoleDBFile(true);
					}
					MessageBox.Show("Number of Poles in DB File read in: " + towers.Count);

				}
			}
			else
			{
				buttonLoadPoleDatabase.Visible = false;
				textBox1.Text = "Current Pole DB file gave the following message when read: " + MessageFromReadingDBFile;
				if (showDlgOnFailure)
				{
					MessageBox.Show("Current Pole DB file name is not valid!\r\n" +
						"    To use the Pole DB in this program you need to enter a valid Pole DB file name.\r\n" +
						"\r\n" +
						"\t 1) If you already have a Pole DB file - press Browse to choose that file.\r\n" +
						"\t 2) Or Import or Create points and save this to a file using this dialog,\r\n" +
						"\t      which you can then set to be your Pole DB file."
						);

				}
			}


		}

		private void textPoleDB_Leave(object sender, EventArgs e)
		{
			// Refreshes only the count line; the working list is left unchanged.
			ReadCurrentDBFileAndDisplayStats(false, false);
		}

		/// <summary>
		/// Uses the saved import mapping or the numbered defaults, and the import dialog parses
		/// with TryParsePolePts. On OK the mapping and the file path are stored. Height fields left
		/// unmapped get the current defaults, and poles without an ID get the prefix plus their
		/// position in the result list.
		/// </summary>
		private void butCSVImport_Click(object sender, EventArgs e)
		{
			ColumnMapping colMapping = ColumnMapping.ReadXML(importColMappingFilePath);
			if (colMapping == null)
			{
				var defaultMapping = PolePt.GetDefaultColumnMapping();
				var columns = new List<ColumnAssignment>();
				int columnCounter = 1;
				foreach (ColumnAssignment column in defaultMapping)
				{
					column.MappedColumnName = ColumnAssignment.Column(columnCounter++);
					columns.Add(column);
				}
				colMapping = new ColumnMapping();
				colMapping.ColumnMappingParams = new BindingList<ColumnAssignment>(columns);
			}

			var selectForm = new ImportDlg<PolePt>(colMapping, TryParsePolePts, "Import Poles", "Poles CSV File:", importFilePath);
			if (selectForm.ShowDialog() == DialogResult.OK)
			{
				colMapping = selectForm.mappingParameters;
				importFilePath = selectForm.FilePath;
				colMapping.WriteXML(importColMappingFilePath);
				// -1 means the height column is mapped. Any higher value just flags that the
				// default height must be filled in.
				int heightColMnt = -1;
				int heightColOvr = -1;
				// save some coding convenience for filling in default heights
				foreach (ColumnAssignment columnA in colMapping.ColumnMappingParams)
				{
					if (columnA.PropertyName == "MountingHeight")
					{
						if (columnA.MappedColumnName == ALLATIA.Core.Meters.ColumnMapping.NoColumn)
						{
							heightColMnt = columnA.NotMappedColumnNumber;
						}
					}
					if (columnA.PropertyName == "OverallHeight")
					{
						if (columnA.MappedColumnName == ALLATIA.Core.Meters.ColumnMapping.NoColumn)
						{
							heightColOvr = columnA.NotMappedColumnNumber;
						}
					}
				}

				// note pols may have ids already associated with them.
				int poleNumber = 0;
				polePtList = new List<PolePt>(selectForm.Results);
				foreach (PolePt pt in polePtList)
				{
					if (pt.PoleID.Length == 0)
					{
						pt.PoleID = tbLabelPrefix.Text + poleNumber.ToString();
					}
					if (heightColMnt > -1)
					{
						pt.MountingHeight = defaultMountingHeight;
					}
					if (heightColOvr > -1)
					{
						pt.OverallHeight = defaultOverallHeight;
					}
					poleNumber++;
				}
				_lblNumPoles.Text = polePtList.Count().ToString();
				this.DataChanged = true;
			}
		}

		/// <summary>
		/// Turns table rows into poles using the slot order of TryGetIndexMap: latitude, longitude,
		/// overall height, mounting height, ID, cost. A row that fails to parse any of the first
		/// four numbers aborts the whole import with an empty list. A cost that does not parse
		/// keeps the PolePt default.
		/// </summary>
		internal bool TryParsePolePts(DataTable dt, ColumnMapping cmp, out List<PolePt> polePtList, out string msg)
		{
			msg = "";
			int rowCount = dt.Rows.Count;
			int columnCount = dt.Columns.Count;
			List<string[]> LSA = CSV.ConvertDataTableToStringArrayList(dt);
			polePtList = new List<PolePt>(rowCount);

			// import header
			bool importHeader = cmp.HasHeader;

			// check for empty Rows
			if (rowCount == 0)
			{
				msg = "File contains no data.";
				return false;
			}

			// map columns
			int[] columnIndexMap;
			if (!TryGetIndexMap(cmp, out columnIndexMap, out msg))
			{
				return false;
			}

			// check mapping
			foreach (int index in columnIndexMap)
			{
				// Unmapped slots hold -1 and pass this test; they are skipped when rows are
				// parsed.
				if (index >= columnCount)
				{
					msg = "File doesn't contain enough columns for mapping";
					return false;
				}
			}

			// begin loop
			try
			{
				// A header row is skipped by starting at index 1, so error messages use table row
				// numbers, where the first data row is then 1.
				for (int rowIndex = (importHeader ? 1 : 0); rowIndex < rowCount; rowIndex++)
				{
					PolePt polePt = new PolePt();
					string[] row = LSA[rowIndex];
					bool allOK = true;
					int errCol = -1;

					// parse - latitude
					int columnIndex = columnIndexMap[0];
					double bla;
					if (columnIndex != -1)
					{
						if (double.TryParse(row[columnIndex], out bla))
						{
							polePt.Latitude = bla;
						}
						else
						{
							allOK = false;
							errCol = columnIndex;
						}
					}

					// parse - longitude
					columnIndex = columnIndexMap[1];
					double blo;
					if (columnIndex != -1)
					{
						if (double.TryParse(row[columnIndex], out blo))
						{
							polePt.Longitude = blo;
						}
						else
						{
							allOK = false;
							errCol = columnIndex;
						}
					}
					columnIndex = columnIndexMap[2];
					double ohgt;
					if (columnIndex != -1)
					{
						if (double.TryParse(row[columnIndex], out ohgt))
						{
							polePt.OverallHeight = ohgt;
						}
						else
						{
							allOK = false;
							errCol = columnIndex;
						}
					}
					columnIndex = columnIndexMap[3];
					double mhgt;
					if (columnIndex != -1)
					{
						if (double.TryParse(row[columnIndex], out mhgt))
						{
							polePt.MountingHeight = mhgt;
						}
						else
						{
							allOK = false;
							errCol = columnIndex;
						}
					}
					columnIndex = columnIndexMap[4];
					if (columnIndex != -1)
					{
						polePt.PoleID = row[columnIndex];
					}
					if (!allOK)
					{
						polePtList = new List<PolePt>();
						// The column is reported 1-based, so index 1 is reported as "column: 2".
						msg = "Row: " + rowIndex + " column: " + (errCol + 1) + " is not a decimal value or cannot be read.";
						return false;
					}
					columnIndex = columnIndexMap[5];
					double cst;
					if (columnIndex != -1)
					{
						if (double.TryParse(row[columnIndex], out cst))
						{
							polePt.Cost = cst;
						}
					}
					polePtList.Add(polePt);
				}
			}
			catch (Exception)
			{
				polePtList = new List<PolePt>();
				msg = "Internal parse error.";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds one slot per default field, holding -1 when unmapped. Each user entry is matched
		/// to a slot by field name, and its "Column n" text is parsed to index n-1. Latitude on
		/// "Column 3" sets slot 0 to 2. Latitude and Longitude must be mapped, no two fields may
		/// share a column, and any other text fails as an internal error.
		/// </summary>
		internal static bool TryGetIndexMap(ColumnMapping cmp, out int[] indexMap, out string message)
		{
			indexMap = new int[] { };
			message = "";
			List<int> indexes = new List<int>();
			List<ColumnAssignment> defaults = PolePt.GetColumnMapping().ToList();

			foreach (ColumnAssignment unused in defaults)
			{
				indexes.Add(-1);
			}

			foreach (ColumnAssignment column in cmp.ColumnMappingParams)
			{
				string notMappedColName = column.NotMappedColumnName;

				// Entries whose field name is not among the defaults are ignored.
				int notMappedColumn = defaults.FindIndex(item => { return item.NotMappedColumnName == notMappedColName; });
				if (notMappedColumn >= 0)
				{
					string mappedColName = column.MappedColumnName;

					// return false with message if the mapped column is 'Latitude' or 'Longitude' and map is not done.
					if (mappedColName == ALLATIA.Core.Meters.ColumnMapping.NoColumn)
					{
						if (notMappedColName == "Latitude" || notMappedColName == "Longitude")
						{
							message = "The field '" + notMappedColName + "' must be mapped to a column.";
							return false;
						}
						continue;
					}

					// parse mapped column - current implementation is only with Mapped column numbers
					var words = mappedColName.Split(' ');
					if (words.Length == 2 && words[0] == "Column")
					{
						int columnIndex;
						if (int.TryParse(words[1], out columnIndex))
						{
							columnIndex -= 1;
							// Checks only the slots filled so far, so the duplicate error names
							// the column as the user entered it, e.g. "mapped to column 3".
							int unused = indexes.FindIndex(item => { return item == columnIndex; });
							if (unused != -1)
							{
								message = "Two fields are mapped to column " + (indexes[unused] + 1) + ".";
								return false;
							}
							else
							{
								indexes[notMappedColumn] = columnIndex;
							}
						}
						else
						{
							message = "Internal mapping error.";
							return false;
						}
					}
					else
					{
						message = "Internal mapping error.";
						return false;
					}
				}
			}
			indexMap = indexes.ToArray();
			return true;
		}

		/// <summary>
		/// Replaces answer with one pole per tower and reports whether any were produced.
		/// </summary>
		internal bool SetAnswerFromTowers(List<TowerLocation> towers)
		{
			answer = new List<PolePt>();
			foreach (TowerLocation tower in towers)
			{
				var pt = new PolePt(tower.Lat, tower.Lon, tower.OverallHeight, tower.MountingHeight, tower.Id, tower.Cost);
				answer.Add(pt);
			}
			return answer.Count > 0;
		}

		/// <summary>
		/// Thins a copy of the working list by the chosen mode. If the list is empty, the user may
		/// thin the database file instead. The result replaces polePtList only when it is
		/// non-empty, so a mode that keeps nothing or returns early changes nothing.
		/// </summary>
		private void butReduce_Click(object sender, EventArgs e)
		{
			answer = new List<PolePt>(polePtList);
			if (answer.Count == 0)
			{
				if (MessageBox.Show("No points have been created, " +
					"would you like to use the current pole database file specified?", "No points available to use!", MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					// The existence check uses the text box and the read uses Path; TextChanged
					// keeps the two equal.
					if (!File.Exists(textPoleDB.Text))
					{
						MessageBox.Show("Pole database filename: " + textPoleDB.Text + " does not exist!  You need to specify a filename!", "Warning");
						return;
					}

					string message;
					List<TowerLocation> towers;
					// The read result is not checked here; an empty tower list is caught by
					// SetAnswerFromTowers below.
					TowerLocation.ReadPoleFile(this.Path, out towers, out message);

					if (!SetAnswerFromTowers(towers))
					{
						MessageBox.Show("Please Select a valid pole database file, or Create new points, or Import from file.");
						return;
					}
				}
				else
				{
					return;
				}
			}
			if (rbSampleOnRad.Checked == true)
			{
				double km = (double)numMinDistSampleKM.Value;
				reduced = ReduceList(answer, km);
			}
			else if (rbSampleOnGrid.Checked == true)
			{
				double gridSizeKM = (double)numGridSample.Value;
				LatLngBounds bds = GetBounds(answer);
				// Grid sampling works over the bounds of the points themselves, not the boundary
				// file.
				gridForSampling gs = new gridForSampling(bds, gridSizeKM);
				reduced = gs.ReduceList(answer);
			}
			else if (rbBoundayFilter.Checked == true)
			{
				ReduceByBoundary();
			}

			if (reduced.Count > 0)
			{
				MessageBox.Show("Reduce point set by sampling : now reduced to " + reduced.Count + "  points.");
				_lblNumPoles.Text = reduced.Count.ToString();
				polePtList = new List<PolePt>(reduced);
				reduced.Clear();
				_lblNumPoles.Text = polePtList.Count().ToString();
				AskAndSaveAsPoleDBFile(false);
			}
		}

		/// <summary>
		/// Uses a new boundary tester rather than the sabf field. A missing or invalid file leaves
		/// reduced as it was, which butReduce_Click then treats as no result.
		/// </summary>
		private void ReduceByBoundary()
		{
			if (!File.Exists(BoundingFile))
			{
				MessageBox.Show("Bounding filename: " + BoundingFile + " does not exist!  You need to specify a filename!", "Warning");
				return;
			}
			ServiceBoundaryFile sabf = new ServiceBoundaryFile(BoundingFile);

			if (!sabf.IsValid())
			{
				return;
			}

			reduced = new List<PolePt>();
			foreach (PolePt P in answer)
			{
				if (sabf.PointIsIn(P))
				{
					reduced.Add(P);
				}
			}
		}

		/// <summary>
		/// Backs up the database file as Path plus ".temporaryFile" and opens the edit dialog. On
		/// OK it takes the new boundary file or street directory if they exist on disk. On cancel
		/// it restores the backup when the current file is over 9 bytes and was written after the
		/// backup. In both cases the file is then reloaded into the working list.
		/// </summary>
		private void buttonDisplay_ClickXXX(object sender, EventArgs e)
		{
			string dateCurrentFileLocation = this.Path + ".temporaryFile";
			try
			{
				
				if (File.Exists(dateCurrentFileLocation))
				{
					File.Delete(dateCurrentFileLocation);
				}
				if (File.Exists(this.Path))
				{
					File.Copy(Path, dateCurrentFileLocation);
				}
				CreateModifyPoleDBFileDlg Ddt = new CreateModifyPoleDBFileDlg(this.Path, this.BoundingFile, this.StreetDir);
				if (Ddt.ShowDialog(this) == DialogResult.OK)
				{
					this.DataChanged = DataChanged;
					if (!Ddt.BoundingFile.Equals(this.BoundingFile))
					{
						if (File.Exists(Ddt.BoundingFile))
						{
							this.BoundingFile = Ddt.BoundingFile;
						}

					}
					if (!Ddt.StreetDir.Equals(this.StreetDir))
					{
						if (Directory.Exists(Ddt.StreetDir))
						{
							this.StreetDir = Ddt.StreetDir;
						}
					}
				}
				else
				{
					if (File.Exists(dateCurrentFileLocation)
						&& File.Exists(this.Path))
					{
						var lastWriteTimeTemp = File.GetLastWriteTime(dateCurrentFileLocation);
						var lastWriteTimePath = File.GetLastWriteTime(this.Path);
						// A negative span means the backup's write time is earlier than the
						// database file's, i.e. the file changed after the backup was made.
						var ts = lastWriteTimeTemp - lastWriteTimePath;
						long currentlen = new FileInfo(Path).Length;

						if (currentlen > 9 && ts.TotalMilliseconds < 0)
						{
#region block documentation of risky delete and replace
							// seems in some cases this replaceds the path file with a smaller file - huh?!?!
							// resulted in to 0  or 45 bytes being left over of a db with about 3000 + entries.
							File.Delete(Path);
							File.Copy(dateCurrentFileLocation, Path);
							if (File.Exists(dateCurrentFileLocation) && File.Exists(Path))
							{
								File.Delete(dateCurrentFileLocation);
							}
#endregion
						}
					}
				}
				ReadCurrentDBFileAndDisplayStats(true, false);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		private void buttonLoadPoleDatabase_Click(object sender, EventArgs e)
		{
			// Loads the file into the working list, with the duplicate prompt and the failure
			// message enabled.
			ReadCurrentDBFileAndDisplayStats(true, true);
		}

		private void buttonDisplay_Click(object sender, EventArgs e)
		{
			// Modeless map window given the current list object.
			DisplayPolePts dlg = new DisplayPolePts(polePtList);
			dlg.Show();
		}

	}
}
