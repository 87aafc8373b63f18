/*
 * Converts every .mcs file in one directory into a single KML document of building outlines.
 * run_Click checks the inputs, then openMCSFile reads line and closed-polygon structures and
 * merges them per building id through AddToBuildingDataList, and SaveToKMLFile writes one folder
 * per building, either as extruded outlines or as wall panels grouped into height bands. The
 * colorMap field is shared state: its entries, whose values the lookups expect in descending
 * order, give the style ids written by CreateKMLStyleSection and the bands used by
 * GetFloorsFromHeight and WriteKMLStyleBasedOnHeight. Progress and errors go to the log box and to
 * RtnMessage.
 */
using allatia.mcs;
using System;
using ALLATIA.Core.ALLATIAColor;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using allatia.geoMap;
using ALLATIA.WinUtil;
using XYZDbl = ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.XYZDbl;

namespace BraleVio.Buildings.MCSToKML
{
    public partial class MCSToKMLDlg : Form
    {
        /// <summary>
        /// Folder last picked in the folder browser; it is preselected the next time the browser
        /// opens.
        /// </summary>
        string lastOpenedSourcePath;
        /// <summary>
        /// Full path of the last KML file chosen, given to the save dialog as its starting
        /// directory.
        /// </summary>
        string lastSavedOutputPath;
        /// <summary>
        /// Holds the most recently opened MCS file; each file replaces it as the directory is read.
        /// </summary>
        private Mcs mcs;
        /// <summary>
        /// Created anew by each openMCSFile call, so runs never accumulate buildings; it holds one
        /// entry per distinct building id.
        /// </summary>
        private List<BuildingData> buildingDataList;
        /// <summary>
        /// Stays empty unless run_Click meets a blank input, no enabled structure kind, or an
        /// exception; a later successful run does not clear it.
        /// </summary>
        private string rtnMessage = "";
        /// <summary>
        /// Height bands and their colours. Lookups scan from index 0 and take the first value at or
        /// below a height, so entries are expected in descending value order, as DefaultColorMap
        /// builds them.
        /// </summary>
        private ALLATIAColorMap colorMap;

        /// <summary>
        /// Read after the dialog closes to learn whether run_Click stopped early or failed; empty
        /// means neither happened.
        /// </summary>
        public string RtnMessage
        {
            get { return rtnMessage; }
        }
        
        /// <summary>
        /// Interactive form: the user picks the directory and output file and starts the conversion
        /// with Run; the log box shows the results.
        /// </summary>
        public MCSToKMLDlg()
        {
            this.lastOpenedSourcePath = "";
            this.lastSavedOutputPath = "";
            InitializeComponent();

            // Locate dlg.
            HWNDForCSharpDlg.LocateDlgOverParent(this);

            // Eight entries valued 60 down to -10 in steps of 10.
            colorMap = MCSToKMLDlg.DefaultColorMap();
        }

        /// <summary>
        /// Settings-driven form: inputs arrive as arguments, Run and Show all are hidden, and OK
        /// runs the conversion. With displayDialog false the conversion runs and the form closes
        /// here in the constructor, so the caller only reads RtnMessage and the KML file.
        /// </summary>
        public MCSToKMLDlg(string buildingsDirectory, string kmlFileName, List<List<double>> colorMapRGBValList, bool useClosedPolygons,
            bool useLines, bool specifyHeightColors, bool floorHeightsInSeparateFolders, bool displayDialog)
        {
            this.lastOpenedSourcePath = "";
            this.lastSavedOutputPath = "";
            InitializeComponent();

            // Locate dlg.
            HWNDForCSharpDlg.LocateDlgOverParent(this);

            // The path is fixed by the caller, so the box is read-only and the browse button is
            // hidden.
            textBoxSourceDirectory.Enabled = false;
            this.buttonBrowseMCS.Visible = false;
            // Takes over the space of the hidden browse button: 376 + 150 = 526 pixels.
            textBoxSourceDirectory.Width = this.textBoxOutputFile.Width + 150;
            textBoxSourceDirectory.Text = buildingsDirectory;
            this.textBoxSourceDirectory.Focus();
            // Puts the caret after the last character of the path.
            this.textBoxSourceDirectory.Select(this.textBoxSourceDirectory.Text.Length, 0);
            textBoxOutputFile.Text = kmlFileName;
            buttonRun.Visible = false;
            cx_showall.Visible = false;
            // Shrinks the window so the settings and the OK/Cancel row remain; the log box
            // starting at y 249 is largely cut off.
            this.Height = 290;
            this.buttonOK.Visible = true;
            this.buttonCancel.Visible = true;
            // Set before the boxes: ticking Specify Height Colors reads the map.
            colorMap = ColorMapFromList(colorMapRGBValList);
            checkBoxUseClosedPolygons.Checked = useClosedPolygons;
            checkBoxUseLines.Checked = useLines;
            // Ticking this fires the CheckedChanged handler, which enables the floor-folder box;
            // the floor box is set after it, and its Checked value is set even if the box stays
            // disabled, which is all SaveToKMLFile reads.
            checkBoxSpecifyHeightColors.Checked = specifyHeightColors;
            checkBoxFloorHtAsSeparateFolder.Checked = floorHeightsInSeparateFolders;
            if (!displayDialog)
            {
                this.Visible = false;
                // Runs the full conversion synchronously; any failure is recorded in rtnMessage
                // rather than thrown.
                this.run_Click(new object(), new EventArgs());
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /**<summary>
		 * This method will open and read the file. It does not assume the lines are in numerical order.
		 * </summary>
		 */
        void openMCSFile(String fileDirectoryName)
        {
            buildingDataList = new List<BuildingData>();
            int fileCount = 0;
            int lineCount = 0;
            int polyCount = 0;
            // Only files directly in the directory are listed; subdirectories are not searched.
            String[] fileNames = Directory.GetFiles(fileDirectoryName);
            foreach (String fileName in fileNames)
            {
                // The extension match ignores case, so .MCS and .Mcs files count too.
                if (fileName.ToLower().EndsWith(".mcs"))
                {
                    mcs = new Mcs(fileName);
                    fileCount++;
                    // Each file's header supplies the projection stored with the buildings first
                    // seen in that file.
                    allatia.geoMap.Projection theMCSProjection = mcs.header.projection;
                    for (int i = 0; i < mcs.Count; i++)
                    {
                        allatia.mcs.Structure structure = mcs[i];
                        switch (structure.figureType)
                        {
                            case(FigureType.FT_LINE):
                            {
                                // Lines count only when Use Lines is ticked and the structure has
                                // positive height; a top equal to or below the base drops it.
                                // Every point gets the base height as z, which GetFloorsFromHeight
                                // later uses to pick the band.
                                if (checkBoxUseLines.Checked && structure.topHeight > structure.baseHeight)
                                {
                                    lineCount++;
                                    List<XYZDbl> latLngZList = new List<XYZDbl>();
                                    for (int j = 0; j < structure.Count; j++)
                                    {
                                        allatia.mcs.StructurePoint sp = structure[j];
                                        XYZDbl latLngZ = new XYZDbl(sp.x, sp.y, structure.baseHeight);
                                        latLngZList.Add(latLngZ);
                                    }
                                    this.AddToBuildingDataList(structure.buildingId, structure.baseHeight, structure.topHeight, latLngZList, theMCSProjection);
                                }
                                break;
                            }
                            // Structures of these two kinds are skipped without output or count.
                            case (allatia.mcs.FigureType.FT_REL_DVALUES):
                            {
                                break;
                            }
                            case (allatia.mcs.FigureType.FT_ABSOLUTE):
                            {
                                break;
                            }
                            case (allatia.mcs.FigureType.FT_CLOSED_POLY):
                            {
                                // Same filter as for lines, under Use Closed Polygons.
                                if (checkBoxUseClosedPolygons.Checked && structure.topHeight > structure.baseHeight)
                                {
                                    polyCount++;
                                    List<XYZDbl> latLngZList1 = new List<XYZDbl>();
                                    for (int j = 0; j < structure.Count; j++)
                                    {
                                        allatia.mcs.StructurePoint sp = structure[j];
                                        XYZDbl latLngZ1 = new XYZDbl(sp.x, sp.y, structure.baseHeight);
                                        latLngZList1.Add(latLngZ1);
                                    }
                                    this.AddToBuildingDataList(structure.buildingId, structure.baseHeight, structure.topHeight, latLngZList1, theMCSProjection);
                                }
                                break;
                            }
                            // Any other figure type aborts the whole run; run_Click catches the
                            // exception and logs it, and SaveToKMLFile is never reached, so no KML
                            // is written for that run.
                            default:
                            {
                                throw new ApplicationException("Unknown option in switch: " + structure.figureType);
                            }
                        }
                    }
                }
            }
            // Replaces the log contents, dropping earlier messages, before the counts are
            // appended. Counts cover structures kept, not buildings: three polygons with one
            // building id count as 3.
            richTextBox1.Text = "\n Number of files read: " + fileCount;
            richTextBox1.Text += "\r\n found num polygons: " + polyCount;
            richTextBox1.Text += "\r\n found num lines: " + lineCount;
        }

        /// <summary>
        /// Merges a structure into the building with the same id, found by a linear scan, or
        /// appends a new building. A merged building's height range widens to cover both: existing
        /// 5–20 plus a new 2–15 gives 2–20. The projection passed is stored only for a new
        /// building; a later structure with an id already seen, even from another file, is
        /// converted with the first projection.
        /// </summary>
        private void AddToBuildingDataList(int id, double baseHt, double topHt, List<XYZDbl> latLngZList, allatia.geoMap.Projection theProjection)
        {
            bool foundBuilding = false;
            foreach (BuildingData bd in buildingDataList)
            {
                if (bd.buildingId == id)
                {
                    bd.latLngZLists.Add(latLngZList);
                    if (bd.baseHt > baseHt)
                    {
                        bd.baseHt = baseHt;
                    }
                    if (bd.topHt < topHt)
                    {
                        bd.topHt = topHt;
                    }
                    foundBuilding = true;
                    break;
                }
            }
            if (!foundBuilding)
            {
                // The new building starts with this structure's own base and top.
                BuildingData bd = new BuildingData(id, -1, baseHt, topHt, new List<List<XYZDbl>>(), theProjection);
                bd.latLngZLists.Add(latLngZList);
                buildingDataList.Add(bd);
            }
        }

        /**<summary>
            * This method will save lat/Longs value to KML file.
            * </summary>
            */
        private void SaveToKMLFile(string kmlFileName)
        {
            // Opens the file for writing, replacing any existing file; StreamWriter's default
            // UTF-8 encoding matches the XML declaration.
            StreamWriter sw = new StreamWriter(kmlFileName);
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sw.WriteLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\">");
            sw.WriteLine("<Document>");
            sw.WriteLine("<name>MCStoKMLFile</name>");
            sw.WriteLine("<description>Read from file: " + textBoxSourceDirectory.Text + "</description>");
            sw.WriteLine("<Style id=\"defaultStyle\">");
            sw.WriteLine("<LineStyle>");
            sw.WriteLine("<color>7f000000</color>");
            sw.WriteLine("<color>7f000000</color>");
            // The default style's width is never below 2: a setting of 1 writes 2, a setting of 4
            // writes 4.
            sw.WriteLine("<width>" + (numericUpDownLineWidth.Value > 2 ? numericUpDownLineWidth.Value.ToString() :  "2" )+ "</width>");
            sw.WriteLine("</LineStyle>");
            sw.WriteLine("<PolyStyle>");
            sw.WriteLine("<color>bfcccccc</color>");
            sw.WriteLine("</PolyStyle>");
            sw.WriteLine("</Style>");
            // Band styles are written even when height colours are off, so every style id a
            // placemark may name exists.
            this.CreateKMLStyleSection(sw);
            foreach (BuildingData buildingData in buildingDataList)
            {
                // Floor mode: each building's point lists are split into height bands and drawn as
                // wall panels between each band's base and top instead of extruded shapes.
                if (checkBoxFloorHtAsSeparateFolder.Checked)
                {
                    List<Floor> floorList = this.GetFloorsFromHeight(buildingData);
                    sw.WriteLine("<Folder>");

                    sw.WriteLine("<name>Building# " + buildingData.buildingId + "</name>");
                    sw.WriteLine("<description>Building# " + buildingData.buildingId + "<br/> topHt: " + buildingData.topHt + " baseHt: " + buildingData.baseHt + "</description>");
                    // Counts only non-empty bands, so floor numbers stay consecutive.
                    int floorCounter = 0;
                    // Walks the bands from last to first, which with a descending map runs from
                    // the lowest band up, so Floor# 0 is the lowest occupied band.
                    for (int i = floorList.Count - 1; i > -1; i--)
                    {
                        Floor floor = floorList[i];
                        if (floor.latLngZListList.Count > 0)
                        {
                            sw.WriteLine("<Folder>");
                            sw.WriteLine("<name>Floor# " + floorCounter++ +  "</name>");
                            sw.WriteLine("<description>Floor Base Height: " + floor.floorBaseHt +  ", Top Height: " + floor.floorTopHt + "</description>");
                            foreach (List<XYZDbl> latLngZList in floor.latLngZListList)
                            {
                                // One wall panel per consecutive pair of points: n points give n −
                                // 1 panels, and a panel from the last point back to the first
                                // appears only if the list repeats its first point. Single-point
                                // lists give none.
                                for (int k = 0; k < latLngZList.Count - 1; k++)
                                {
                                    sw.WriteLine("<Placemark>");
                                    if (!checkBoxSpecifyHeightColors.Checked)
                                    {
                                        sw.WriteLine("<styleUrl>#defaultStyle</styleUrl>");
                                    }
                                    else
                                    {
                                        // Colour is chosen by the band's top height, so every
                                        // panel in a band shares one style.
                                        this.WriteKMLStyleBasedOnHeight(sw, floor.floorTopHt);
                                    }
                                    sw.WriteLine("<Polygon>");
                                    sw.WriteLine("<altitudeMode>relativeToGround</altitudeMode>");
                                    sw.WriteLine("<outerBoundaryIs>");
                                    sw.WriteLine("<LinearRing>");
                                    sw.Write("<coordinates> ");
                                    double lat1 = 0.0;
                                    double lng1 = 0.0;
                                    double lat2 = 0.0;
                                    double lng2 = 0.0;
                                    // Projects the panel's two end points from map x/y to degrees.
                                    buildingData.theProjection.xy2LatDLngD(latLngZList[k].x, latLngZList[k].y, ref lat1, ref lng1);
                                    buildingData.theProjection.xy2LatDLngD(latLngZList[k + 1].x, latLngZList[k + 1].y, ref lat2, ref lng2);
                                    // Closed ring of five tuples: top and base at the first point,
                                    // base and top at the second, then the first top again. KML
                                    // orders each tuple longitude, latitude, altitude;
                                    // InvariantCulture keeps a dot as decimal point in any locale,
                                    // F6 gives six decimals of a degree and F2 two of height.
                                    sw.WriteLine(lng1.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + lat1.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + floor.floorTopHt.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                    sw.WriteLine(lng1.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + lat1.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + floor.floorBaseHt.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                    sw.WriteLine(lng2.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + lat2.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + floor.floorBaseHt.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                    sw.WriteLine(lng2.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + lat2.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + floor.floorTopHt.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                    sw.WriteLine(lng1.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + lat1.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + floor.floorTopHt.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                    sw.WriteLine("</coordinates>");
                                    sw.WriteLine("</LinearRing>");
                                    sw.WriteLine("</outerBoundaryIs>");
                                    sw.WriteLine("</Polygon>");
                                    sw.WriteLine("</Placemark>");
                                }
                            }
                            sw.WriteLine("</Folder>");
                        }
                    }
                    sw.WriteLine("</Folder>");
                }
                else
                {
                    // Plain mode: every list becomes one extruded shape at the building's overall
                    // top height.
                    sw.WriteLine("<Folder>");
                    sw.WriteLine("<name>Building# " + buildingData.buildingId + "</name>");
                    sw.WriteLine("<description>Building# " + buildingData.buildingId + "<br/> topHt: " + buildingData.topHt + " baseHt: " + buildingData.baseHt + "</description>");
                    foreach (List<XYZDbl> latLngZList in buildingData.latLngZLists)
                    {
                        // Three or more points make an extruded polygon; extrude drops its sides
                        // to the ground, so the building shows as a block up to the merged top
                        // height, not each structure's own top.
                        if (latLngZList.Count > 2)
                        {
                            sw.WriteLine("<Placemark>");
                            if (!checkBoxSpecifyHeightColors.Checked)
                            {
                                sw.WriteLine("<styleUrl>#defaultStyle</styleUrl>");
                            }
                            else
                            {
                                this.WriteKMLStyleBasedOnHeight(sw, buildingData.topHt);
                            }
                            sw.WriteLine("<Polygon>");
                            sw.WriteLine("<extrude>1</extrude>");
                            sw.WriteLine("<altitudeMode>relativeToGround</altitudeMode>");
                            sw.WriteLine("<outerBoundaryIs>");
                            sw.WriteLine("<LinearRing>");
                            sw.Write("<coordinates> ");
                            foreach (XYZDbl latLngZ in latLngZList)
                            {
                                double x = latLngZ.x;
                                double y = latLngZ.y;
                                double lat = 0.0;
                                double lng = 0.0;
                                buildingData.theProjection.xy2LatDLngD(x, y, ref lat, ref lng);
                                // All vertices share the building's topHt; the structure's own
                                // heights are not used here.
                                sw.WriteLine(lng.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + lat.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + buildingData.topHt.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine("</coordinates>");
                            sw.WriteLine("</LinearRing>");
                            sw.WriteLine("</outerBoundaryIs>");
                            sw.WriteLine("</Polygon>");
                            sw.WriteLine("</Placemark>");
                        }
                        else if (latLngZList.Count == 2)
                        {
                            sw.WriteLine("<Placemark>");
                            if (!checkBoxSpecifyHeightColors.Checked)
                            {
                                sw.WriteLine("<styleUrl>#defaultStyle</styleUrl>");
                            }
                            else
                            {
                                this.WriteKMLStyleBasedOnHeight(sw, buildingData.topHt);
                            }
                            sw.WriteLine("<LineString>");
                            sw.WriteLine("<extrude>1</extrude>");

                            sw.WriteLine("<altitudeMode>relativeToGround</altitudeMode>");
                            sw.Write("<coordinates> ");
                            foreach (XYZDbl latLngZ in latLngZList)
                            {
                                double x = latLngZ.x;
                                double y = latLngZ.y;
                                double lat = 0.0;
                                double lng = 0.0;
                                buildingData.theProjection.xy2LatDLngD(x, y, ref lat, ref lng);
                                sw.WriteLine(lng.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + lat.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + buildingData.topHt.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine("</coordinates>");
                            sw.WriteLine("</LineString>");
                            sw.WriteLine("</Placemark>");
                        }
                    }
                    sw.WriteLine("</Folder>");
                }
            }
            sw.WriteLine("</Document>");
            sw.WriteLine("</kml>");
            // Closing flushes the text to disk; the log then gets the output path.
            sw.Close();
            richTextBox1.Text += "\r\n\r\nFinished writing KML file " + kmlFileName;
        }

        /// <summary>
        /// Writes one Style per colour-map entry. Its id is the entry value as text, e.g. 60 gives
        /// id "60"; WriteKMLStyleBasedOnHeight builds the same text from the same value, so ids
        /// match as long as values are distinct.
        /// </summary>
        private void CreateKMLStyleSection(StreamWriter sw)
        {
            int lastPos = colorMap.Count() - 1;
            for (int i = 0; i < colorMap.Count(); i++)
            {
                ALLATIAColorMapEntry colorMapEntry = colorMap.get(i);
                // The last entry gets the fixed id that WriteKMLStyleBasedOnHeight gives every
                // height below the next-to-last value, whatever the number of entries.
                if (i == lastPos)
                {
                    sw.WriteLine("<Style id=\"LastColorMapStyle\">");
                }
                else
                {
                    sw.WriteLine("<Style id=\"" + colorMapEntry.Value + "\">");
                }
                sw.WriteLine("<LineStyle>");
                // KML colours are aabbggrr, so the bytes go opaque alpha, blue, green, red: RGB
                // (255,128,0) becomes FF0080FF.
                string colorVal = "FF" + colorMapEntry.Color.B.ToString("X2") + colorMapEntry.Color.G.ToString("X2") + colorMapEntry.Color.R.ToString("X2");
                sw.WriteLine("<color>" + colorVal + "</color>");
                sw.WriteLine("<color>" + colorVal + "</color>");
                // Unlike the default style, this width is written as set, with no floor of 2.
                sw.WriteLine("<width>" + numericUpDownLineWidth.Value.ToString() + "</width>");
                sw.WriteLine("</LineStyle>");
                sw.WriteLine("<PolyStyle>");
                sw.WriteLine("<color>" + colorVal + "</color>");
                sw.WriteLine("</PolyStyle>");
                sw.WriteLine("</Style>");
            }
        }

        /// <summary>
        /// Builds one Floor per colour entry and sorts the building's point lists into them. Floor
        /// i spans from entry i's value up to entry i−1's value; with the default map and a
        /// building top of 75, floor 0 is 60–75, floor 1 is 50–60 and floor 7 is −10–0.
        /// </summary>
        private List<Floor> GetFloorsFromHeight(BuildingData buildingData)
        {
            List<Floor> floorList = new List<Floor>();
            for (int i = 0; i < colorMap.Count(); i++)
            {
                ALLATIAColorMapEntry colorMapEntry = colorMap.get(i);
                double floorHt = 200.0;
                if (i == 0)
                {
                    // The first band has no entry above it, so its top is the building's top.
                    floorHt = buildingData.topHt;
                }
                else
                {
                    floorHt = colorMap.get(i - 1).Value;
                }
                Floor floor = new Floor(colorMapEntry.Value, floorHt, new List<List<XYZDbl>>());
                floorList.Add(floor);
            }
            // Each list is copied into a new list and placed in one band. The band comes from the
            // list's last point, which for lists built by openMCSFile shares the structure's base
            // height with every other point.
            foreach (List<XYZDbl> latLngZList in buildingData.latLngZLists)
            {
                List<XYZDbl> tempLatLngZZList = new List<XYZDbl>();
                int floorPosition = -1;
                foreach (XYZDbl latLngZ in latLngZList)
                {
                    floorPosition = this.GetFloorPositionBasedOnHeight(latLngZ.z);
                    if (floorPosition == -1)
                    {
                        // A height below every band value goes to the last, lowest band.
                        floorPosition = colorMap.Count() - 1;
                    }
                    tempLatLngZZList.Add(latLngZ);
                }
                // Only an empty list leaves the position at -1, so empty lists are dropped.
                if (floorPosition > -1)
                {
                    floorList[floorPosition].latLngZListList.Add(tempLatLngZZList);
                }
            }
            return floorList;
        }

        /// <summary>
        /// Returns the index of the first entry whose value is at or below height; with a
        /// descending map this is the band containing it. Default map: 35 gives index 3 (value 30),
        /// 60 gives 0. A height below all values falls back to the last index when there are more
        /// than two entries and returns -1 otherwise.
        /// </summary>
        private int GetFloorPositionBasedOnHeight(double height)
        {
            int pos = -1;
            for (int i = 0; i < colorMap.Count(); i++)
            {
                ALLATIAColorMapEntry colorMapEntry = colorMap.get(i);
                if (height >= colorMapEntry.Value)
                {
                    pos = i;
                    break;
                }
            }
            if (pos == -1 && colorMap.Count() > 2)
            {
                pos = colorMap.Count() - 1;
            }
            return pos;
        }

        /// <summary>
        /// Names the style for a height: the first of all entries but the last whose value is at or
        /// below the height, else LastColorMapStyle. Default map: 45 gives #40; -5 is below 0, the
        /// lowest value checked, so it gets LastColorMapStyle.
        /// </summary>
        private void WriteKMLStyleBasedOnHeight(StreamWriter sw, double height)
        {
            string styleId = "LastColorMapStyle";
            int lastPos = colorMap.Count() - 1;
            for(int i = 0; i < lastPos; i++)
            {
                ALLATIAColorMapEntry colorMapEntry = colorMap.get(i);
                if (height >= colorMapEntry.Value)
                {
                    styleId = colorMapEntry.Value.ToString();
                    break;
                }
            }
            sw.WriteLine("<styleUrl>#" + styleId + "</styleUrl>");
        }
	
		/// <summary>
		/// Turns caller rows of R, G, B and height value into a colour map, keeping their order.
		/// Each row needs at least four numbers; colour parts are truncated to int and must lie in
		/// 0–255 for Color.FromArgb. Fewer than two rows gives the default map.
		/// </summary>
		public static ALLATIAColorMap ColorMapFromList(List<List<double>> colorMapRGBValList)
		{
			ALLATIAColorMap colorMap = new ALLATIAColorMap();
            if (colorMapRGBValList.Count < 2)
            {
                colorMap = DefaultColorMap();
            }
            else
            {
                for (int i = 0; i < colorMapRGBValList.Count; i++)
                {
                    List<double> rgbVal = colorMapRGBValList[i];
                    ALLATIAColorMapEntry colorMapEntry = new ALLATIAColorMapEntry();
                    colorMapEntry.Color = System.Drawing.Color.FromArgb((int)rgbVal[0], (int)rgbVal[1], (int)rgbVal[2]);
                    colorMapEntry.Value = rgbVal[3];
                    // When the last two values are equal, the last is moved down by the previous
                    // step so it stays distinct: 30, 20, 20 becomes 30, 20, 10; with only two
                    // rows, 5, 5 becomes 5, 2. Index i−1 always exists here, since this branch has
                    // at least two rows.
                    if (i == colorMapRGBValList.Count - 1 && colorMapRGBValList[i - 1][3] == rgbVal[3])
                    {
                        if (colorMapRGBValList.Count > 2)
                        {
                            colorMapEntry.Value = colorMapEntry.Value - (colorMapRGBValList[i - 2][3] - colorMapRGBValList[i - 1][3]);
                        }
                        else
                        {
                            colorMapEntry.Value = colorMapEntry.Value - 3.0;
                        }
                    }
                    colorMap.add(colorMapEntry);
                }
            }
			return colorMap;
		}
		
		/// <summary>
		/// Eight colours with values 60, 50, …, 0, −10.
		/// </summary>
		public static ALLATIAColorMap DefaultColorMap() 
		{
			return DefaultColorMap(8, 10, 0, 60, 16324375);
		}
		
		/// <summary>
		/// Builds colorCount entries valued max, max − incValue, max − 2·incValue and so on; 8
		/// entries, step 10 and max 60 give 60 down to −10. hueSpread fills the colour array
		/// starting from firstColor.
		/// </summary>
		public static ALLATIAColorMap DefaultColorMap(int colorCount, int incValue, int min, int max, int firstColor) 
		{
			// OR-ing this mask sets the alpha byte to FF, so each colour is opaque whatever
			// hueSpread leaves in the top byte.
			int trans=    unchecked((int)0xff000000);
			ALLATIAColorMap theColorMap=new ALLATIAColorMap();
			int[] colors=new int[colorCount];
			allatia.colorSelections.RgbColorGenerators.hueSpread(colors, 0, colorCount, firstColor);
			// Count() grows with each add, so it serves as both the index of the next colour and
			// the step number for the value.
			while (theColorMap.Count() < colorCount) 
			{
				ALLATIAColorMapEntry entry=new ALLATIAColorMapEntry();
				entry.Color = System.Drawing.Color.FromArgb(colors[theColorMap.Count()] | trans);
				entry.Value = (double) (max - (theColorMap.Count() * incValue));
				theColorMap.add(entry);
			}
			return theColorMap;
		}
		
		/// <summary>
		/// Builds a transverse Mercator projection on the WGS84 ellipsoid with the central scale
		/// factor 0.9996 used by UTM and no false easting or northing; the origin angles are read
		/// as radians.
		/// </summary>
		public static allatia.geoMap.Projection getTransverseMercatorProjection(double originLngAng, double originLatAng)
		{
			double majorRadius=Datum.WGS84Datum.majorRadius_m;
			double minorRadius=Datum.WGS84Datum.minorRadius_m;
			double falseEasting=0.0;
			double falseNorthing=0.0;
			double arbitraryScale = 0.9996;
			allatia.geoMap.projections.TransverseMercator theProj =
					new allatia.geoMap.projections.TransverseMercator(majorRadius,
					minorRadius,
					arbitraryScale,
					allatia.math.AngleUnitType.RADIAN,
					originLngAng,
					originLatAng,
					falseEasting,
					falseNorthing);
			return theProj;
		}

        /// <summary>
        /// Checks, in order, the source directory, the output name and that at least one structure
        /// kind is enabled; the first failure is logged and stored in rtnMessage, and nothing is
        /// read or written. Otherwise it reads, then writes. Any exception is logged in full
        /// instead of propagating, so callers such as the constructor and the OK handler see
        /// failures only through the log and RtnMessage.
        /// </summary>
        private void run_Click(object sender, EventArgs e)
        {
            if (textBoxSourceDirectory.Text == null || textBoxSourceDirectory.Text.Length == 0)
            {
                richTextBox1.Text += "\r\nSource directory name is blank!!";
                rtnMessage = "Source directory name is blank!!";
                return;
            }
            if (textBoxOutputFile.Text == null || textBoxOutputFile.Text.Length == 0)
            {
                richTextBox1.Text += "\r\nOutput KML file name is blank!!";
                rtnMessage = "Output KML file name is blank!!";
                return;
            }
            if (!checkBoxUseClosedPolygons.Checked && !checkBoxUseLines.Checked)
            {
                richTextBox1.Text += "\r\nBoth Use Closed Polygons and Use Lines are unchecked - nothing will be done!!";
                rtnMessage = "Both Use Closed Polygons and Use Lines are unchecked - nothing will be done!!";
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;
                openMCSFile(textBoxSourceDirectory.Text);
                SaveToKMLFile(textBoxOutputFile.Text);
            }
            catch (Exception ee)
            {
                richTextBox1.Text += "\r\n" + ee.ToString();
                rtnMessage = ee.ToString();
            }
            finally
            {
                // Restores the cursor on success and failure alike.
                this.Cursor = Cursors.Arrow;
            }
        }
		
		private void buttonBrowseMCS_Click(object sender, EventArgs e)
		{
			// Opens at the previously chosen folder; cancelling or an empty choice leaves the
			// source box unchanged.
			folderBrowserDialog1.SelectedPath = lastOpenedSourcePath;
			folderBrowserDialog1.Description = "MCS Directory";
			DialogResult dr = folderBrowserDialog1.ShowDialog(this);
			if (dr != DialogResult.OK || folderBrowserDialog1.SelectedPath.Length == 0)
				return;
			string fullPathFileName = folderBrowserDialog1.SelectedPath;
			lastOpenedSourcePath = fullPathFileName;
			textBoxSourceDirectory.Text = fullPathFileName; 
		}
		
		private void browseKMLFile_Click(object sender, EventArgs e)
		{
			saveFileDialog1.Title = "Save KML File";
			saveFileDialog1.Filter = "KML file (*.kml)|*.kml";
			saveFileDialog1.AddExtension = true;
			saveFileDialog1.InitialDirectory = lastSavedOutputPath;
			// Cancelling leaves the output box unchanged.
			if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
				return;
			string outputPath = saveFileDialog1.FileName;
			lastSavedOutputPath = Path.GetFullPath(outputPath);
			textBoxOutputFile.Text = outputPath; 
		}

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs the conversion and closes with OK whether or not it succeeded; the caller checks
        /// RtnMessage to tell.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.run_Click(new object(), new EventArgs());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes without reading or writing anything.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The edit button and the floor-folder option are enabled only with height colours;
        /// unticking also clears the floor option, so floor mode cannot stay on from the form with
        /// height colours off.
        /// </summary>
        private void checkBoxSpecifyHeightColors_CheckedChanged(object sender, EventArgs e)
        {
            this.buttonEditHeightColors.Enabled = checkBoxSpecifyHeightColors.Checked;
            this.checkBoxFloorHtAsSeparateFolder.Enabled = checkBoxSpecifyHeightColors.Checked;
            if (!checkBoxSpecifyHeightColors.Checked)
            {
                checkBoxFloorHtAsSeparateFolder.Checked = false;
            }
            // A map of fewer than two entries is replaced by eight default colours, revalued from
            // 18 down to -3 in steps of 3 from first to last.
            if (checkBoxSpecifyHeightColors.Checked && colorMap.Count() < 2)
            {
                colorMap = DefaultColorMap(8, 10, 0, 60, 16324375); 
                int i = -1;
                for(int j = colorMap.Count() - 1; j > -1; j--)
                {
                    ALLATIAColorMapEntry colorMapEntry = colorMap.get(j);
                    // Post-increment: entry 7 gets -1 × 3 = -3, entry 6 gets 0, up to entry 0 at 6
                    // × 3 = 18.
                    colorMapEntry.Value = i++ * 3.0;
                }

            }
        }

        /// <summary>
        /// Opens the colour-map editor on the current map, first replacing a map of fewer than two
        /// entries with the same 18-to-−3 default used by the checkbox handler.
        /// </summary>
        private void buttonEditHeightColors_Click(object sender, EventArgs e)
        {
            string helpStr = "Edit Height colors";
            double min = 0.0;
            double max = 60.0;
            if (colorMap.Count() < 2)
            {
                colorMap = DefaultColorMap(8, 10, (int)min, (int)max, 16324375);
                int i = -1;
                for (int j = colorMap.Count() - 1; j > -1; j--)
                {
                    ALLATIAColorMapEntry colorMapEntry = colorMap.get(j);
                    colorMapEntry.Value = i++ * 3.0;
                }

            }
            ColorDialogSettings colorDlgSettings = new ColorDialogSettings();
            {
                colorDlgSettings.caption = helpStr;
                colorDlgSettings.units = "";
                colorDlgSettings.helpScreen = 0;
                colorDlgSettings.maxNumberLevels = colorMap.Count();
                colorDlgSettings.decimalPrecision = 2;
                colorDlgSettings.scalingFactor = 1.0;
                colorDlgSettings.min = min;
                colorDlgSettings.max = max;
                // Range dialog over 0–60 with two-decimal values and as many levels as the map
                // has.
                colorDlgSettings.dialogType = ColorDialogTypes.Range;
            }
            ALLATIAColorMapDialog allatiaColorMapDlg = new ALLATIAColorMapDialog(colorMap, colorDlgSettings);
            // Cancelling keeps the current map; OK replaces it with the edited one, which later
            // runs use for styles and bands.
            if (allatiaColorMapDlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            colorMap = allatiaColorMapDlg.getColorMap();
        }

	}
}
