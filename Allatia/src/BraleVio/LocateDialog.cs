/*
 * A dialog that lets the user pick one target (site, sector, link, CPE, building or meter) and
 * returns the choice as a SendCommand XML document. The constructor parses the incoming XML
 * message into dataSet1. On load, init binds the combo boxes to sorted DataViews, and the tab and
 * sort order used last are then restored from static fields. The building and meter tabs fill
 * their lists only when first opened; building loading runs alongside a background wait dialog
 * that polls progress through a shared static flag. Locate and Edit validate the selection and
 * write resultDoc, which ResultString serializes for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Data;

using ALLATIA.Util;
using ALLATIA.Util.BuildingInfo;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using ALLATIA.WinUtil;


namespace BraleVio
{
    public partial class LocateDialog : Form
    {
        #region Constructors
        /// <summary>
        /// Lets BusyThread be started with BeginInvoke, so the wait dialog runs asynchronously
        /// while the UI thread reads building data.
        /// </summary>
        private delegate void BusyDelegate(McsBuildingIds simpleData);
        /// <summary>
        /// Reference point for meter distances; when null, the sort checkbox is hidden on load and
        /// every meter distance is 0.
        /// </summary>
        private readonly LatLongPt location;

        public string BuildingDir
        {
            get { return m_BuildingDir; }
            set { m_BuildingDir = value; }
        }
        private string m_BuildingDir = "";

        /// <summary>
        /// A null msg leaves dataSet1 empty, so init binds only the building list. buildingInfo is
        /// kept by reference, and the building tab adds entries to that same dictionary.
        /// </summary>
        public LocateDialog(LatLongPt location, String msg, Dictionary<uint, LatLong> buildingInfo, string buildingDir)
        {            
            this.location = location;

            // Must run before the table copy below, because dataSet1 is created inside
            // InitializeComponent.
            InitializeComponent();
            m_BuildingInfo = buildingInfo;
            m_BuildingDir = buildingDir;

            metersData = new MetersData();

            if (msg != null)
            {
                System.IO.StringReader stream = new System.IO.StringReader(msg);
                // DTDs are ignored, no external resolver is used, and whitespace is skipped so it
                // is not read in as data.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                settings.IgnoreWhitespace = true;
                DataSet ds = new DataSet();
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    // With InferSchema, tables and columns come from the element structure and
                    // inferred columns are usually strings, which is why the copy below retypes
                    // some of them.
                    ds.ReadXml(reader, XmlReadMode.InferSchema);
                }
                stream.Close();

                foreach (DataTable tb in ds.Tables)
                {
                    // Each table is rebuilt column by column rather than used directly, so that
                    // column types can be changed before the rows go in.
                    DataTable t = dataSet1.Tables.Add(tb.TableName);
                    foreach (DataColumn c in tb.Columns)
                    {
                        Type dataType = c.DataType;
                        // Numeric types make sorting numeric: as strings "10" sorts before "2.5",
                        // but as Double 2.5 sorts before 10. The values are converted when
                        // ItemArray is assigned, and a value that cannot be converted makes that
                        // assignment throw.
                        if (c.ColumnName == "distance")
                            dataType = typeof(Double);
                        else if ((t.TableName == "LocSector") && (c.ColumnName == "index"))
                            dataType = typeof(int);
                        DataColumn dc = new DataColumn(c.ColumnName, dataType);
                        t.Columns.Add(dc);
                    }
                    foreach (DataRow r in tb.Rows)
                    {
                        DataRow dr = t.NewRow();
                        // The positions match because the columns were added in the same order as
                        // in the source table.
                        dr.ItemArray = r.ItemArray;
                        t.Rows.Add(dr);
                    }
                }
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Kept as fields so the sort checkbox can re-sort them later; each stays null when its
        /// table is absent.
        /// </summary>
        DataView locTxComboView = null;
        DataView locSectorComboView = null;
        DataView locLinkComboView = null;
        DataView locCPEComboView = null;

        /// <summary>
        /// Written into the isEdit attribute of the result; Edit and Locate set it before building
        /// output.
        /// </summary>
        bool isEdit = false;
        /// <summary>
        /// Starts as a cancel command in init and is replaced only by a successful prodcueOutput or
        /// by Cancel.
        /// </summary>
        XmlDocument resultDoc;

        Dictionary<uint, LatLong> m_BuildingInfo;

        /// <summary>
        /// Created the first time the building tab loads; prodcueOutput uses it to look up the
        /// MCSHeader.
        /// </summary>
        McsBuildingIds m_SimpleData;

        MetersData metersData;
        /// <summary>
        /// Null until the meter tab is first opened; it is sorted in place and then rebound.
        /// </summary>
        List<MeterItem> meterItems;

        #endregion

        #region Static Member Variables
        /// <summary>
        /// Shared between the UI thread and BusyThread; clearing it from either side ends the
        /// polling loop.
        /// </summary>
        public static bool m_bContinueThread;
        /// <summary>
        /// Being static, these survive across dialog instances, so a new dialog reopens on the last
        /// tab and sort order.
        /// </summary>
        private static LocateType lastVisitedType = LocateType.Site;
        private static bool sortByDistance = false;

        public string ResultString
        {
            get { return getResult(); }
        }
        #endregion

        /// <summary>
        /// Polls every 200 ms and shows only the file name after the last backslash, e.g.
        /// C:\data\plan.xml shows as plan.xml. It stops when no files remain or when the UI thread
        /// clears the flag.
        /// </summary>
        private void BusyThread(McsBuildingIds simpleData)
        {
            m_bContinueThread = true;


            WaitDlg dlg = new WaitDlg(false);
            dlg.Show();

            while (m_bContinueThread)
            {
                string s = simpleData.CurrentFilename;
                if (s == "")
                    s = "Please wait...generating building IDs";
                int n = s.LastIndexOf('\\');
                if (n != -1)
                {
                    s = s.Remove(0, n + 1);
                }
                dlg.FirstString = s;
                int remainingFiles = simpleData.FilesLeftToRead;
                // The flag is cleared here, but this pass still shows "0 files remaining" and
                // sleeps once before the loop exits.
                if (remainingFiles == 0)
                    m_bContinueThread = false;
                dlg.SecondString = remainingFiles + " files remaining to read.";
                dlg.Refresh();
                System.Threading.Thread.Sleep(200);
            }

            dlg.Close();

        }


        /// <summary>
        /// Populate the combo boxes from the location tables of the data set.
        /// </summary>
        private void init()
        {
            // The sector list is bound only inside this branch, so without a LocTx table
            // locSectorComboView stays null.
            if (dataSet1.Tables.Contains("LocTx"))
            {
                // need to add a view to be able to sort the combo box
                locTxComboView = new DataView(dataSet1.Tables["LocTx"]);
                this.combo_site.DataSource = locTxComboView;
                this.combo_site.DisplayMember = "name";
                if (dataSet1.Tables["LocTx"] != null)
                {
                    locTxComboView.Sort = "name";
                }


                // this is so we will show the distance filter depending on data
                if (!dataSet1.Tables["LocTx"].Columns.Contains("distance"))
                {
                    panel2.Location = new System.Drawing.Point(panel2.Location.X, cb_SortByDistance.Location.Y);
                    panel2.Size = new System.Drawing.Size(panel2.Size.Width, panel2.Size.Height + cb_SortByDistance.Size.Height);
                }

                locSectorComboView = new DataView(dataSet1.Tables["LocSector"]);
                this.combo_sector.DataSource = locSectorComboView;
                this.combo_sector.DisplayMember = "name";
                if (dataSet1.Tables["LocSector"] != null)
                {
                    locSectorComboView.Sort = "name";
                }
            }

            if (dataSet1.Tables.Contains("LocLink"))
            {
                locLinkComboView = new DataView(dataSet1.Tables["LocLink"]);
                this.combo_link.DataSource = locLinkComboView;
                this.combo_link.DisplayMember = "name";

                if (dataSet1.Tables["LocLink"] != null)
                {
                    locLinkComboView.Sort = "name";
                }
            }

            if (dataSet1.Tables.Contains("LocCPE"))
            {
                locCPEComboView = new DataView(dataSet1.Tables["LocCPE"]);
                this.combo_cpe.DataSource = locCPEComboView;
                this.combo_cpe.DisplayMember = "name";

                if (dataSet1.Tables["LocCPE"] != null)
                {
                    locCPEComboView.Sort = "name";
                }
            }

            // For the Signal program type the CPE tab is removed from the control.
            if (ProgTypeAndOptions.IsSignal())
            {
                tb_locate.TabPages.Remove(pg_cpe);
            }


            // Keys go through an unchecked uint-to-int cast, so a key above int.MaxValue becomes
            // negative, e.g. 3000000000 becomes -1294967296.
            List<int> tList = new List<int>(); 
            foreach (uint num in m_BuildingInfo.Keys)
            {
                int tempnum = (int)num;
                tList.Add(tempnum);
            }
            // When the dictionary is not empty, this makes Items.Count non-zero, so the building
            // tab's lazy load is skipped.
            combo_building.DataSource = tList;
            // Setting this can raise SelectedIndexChanged; Load then switches to lastVisitedType.
            tb_locate.SelectedIndex = (int)LocateType.Site;
            
            // A default cancel result, so closing the dialog without choosing anything still
            // returns a cancel command.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("SendCommand");
            root.SetAttribute("command", "cancel");
            root.SetAttribute("isEdit", isEdit.ToString());
            doc.AppendChild(root);
            resultDoc = doc;

            Refresh();
        }

        /// <summary>
        /// Edit and Locate differ only in the isEdit value written into the result.
        /// </summary>
        private void bt_edit_Click(object sender, EventArgs e)
        {
            if (!isValid()) return;

            isEdit = true;
            if (prodcueOutput())
            {
                Close();
                DialogResult = DialogResult.OK;
            }

        }
        private void bt_locate_Click(object sender, EventArgs e)
        {
            if (!isValid()) return;

            isEdit = false;
            if (prodcueOutput())
            {
                Close();
                DialogResult = DialogResult.OK;
            }

        }

        /// <summary>
        /// Set the XML message to be passed back to the plug-in. 
        /// The <code>isEdit</code> flag is the subject to change
        /// when Edit or Locate button is clicked.
        /// 
        /// 
        /// <example>
        /// <code>
        /// <SendCommand command="ok">
        ///     <Loc type="site" name="Site 7" index="3"/>
        /// </SendCommand>
        /// </code>
        /// </example>
        /// 
        /// </summary>
        /// <returns></returns>
        private bool prodcueOutput()
        {
            // The new document replaces resultDoc only on success; an early return of false keeps
            // the previous result.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("SendCommand");
            root.SetAttribute("command", "ok");
            root.SetAttribute("isEdit", isEdit.ToString());
            doc.AppendChild(root);

            XmlElement loc = doc.CreateElement("Loc");

            // The tab index is cast straight to LocateType, so the tab order must match the enum
            // order.
            LocateType selType = (LocateType)this.tb_locate.SelectedIndex;
            switch (selType)
            {
                case LocateType.Site:
                    {
                        if (combo_site.SelectedIndex < 0) return false;
                        DataRowView row = combo_site.SelectedItem as DataRowView;
                        DataRow r = row.Row;

                        loc.SetAttribute("type", r["type"].ToString());
                        loc.SetAttribute("name", r["name"].ToString());
                        // The index is the position in the sorted view, not in the table, so it
                        // changes when sorting by distance.
                        loc.SetAttribute("index", this.combo_site.SelectedIndex.ToString());
                        break;
                    }

                case LocateType.Sector:
                    {
                        if (combo_sector.SelectedIndex < 0) return false;
                        DataRowView row = combo_sector.SelectedItem as DataRowView;
                        DataRow r = row.Row;
                        loc.SetAttribute("type", r["type"].ToString());
                        loc.SetAttribute("sitename", r["sitename"].ToString());
                        loc.SetAttribute("name", r["name"].ToString());
                        loc.SetAttribute("index", this.combo_sector.SelectedIndex.ToString());

                        break;
                    }
                case LocateType.Link:
                    {
                        if (combo_link.SelectedIndex < 0) return false;

                        DataRowView row = combo_link.SelectedItem as DataRowView;
                        DataRow r = row.Row;
                        loc.SetAttribute("type", r["type"].ToString());
                        loc.SetAttribute("id", r["id"].ToString());
                        loc.SetAttribute("name", r["name"].ToString());
                        loc.SetAttribute("index", this.combo_link.SelectedIndex.ToString());

                        break;
                    }
                case LocateType.CPE:
                    {
                        if (combo_cpe.SelectedIndex < 0) return false;


                        DataRowView row = combo_cpe.SelectedItem as DataRowView;
                        DataRow r = row.Row;
                        loc.SetAttribute("type", r["type"].ToString());
                        loc.SetAttribute("name", r["name"].ToString());
                        loc.SetAttribute("index", this.combo_cpe.SelectedIndex.ToString());
                        break;
                    }
                case LocateType.Building:
                    {
                        if (this.combo_building.SelectedIndex < 0) return false;

                        // The ID is parsed from the combo text; a non-numeric text gives 0.
                        uint buildingID = GetCurrentBuildingID();

                        LatLong buildingCenter = GetLatLongForBuildingID(buildingID);
                        // Fails only when the dictionary has entries and this ID is not among
                        // them; with an empty dictionary, empty lat and lon are written.
                        if (buildingCenter == null && m_BuildingInfo.Count > 0) return false;

                        loc.SetAttribute("type", "building");
                        loc.SetAttribute("lat", (buildingCenter == null) ? "" : buildingCenter.latitude_.ToString());
                        loc.SetAttribute("lon", (buildingCenter == null) ? "" : buildingCenter.longitude_.ToString());

                        // The header is taken from the first structure element whose building ID
                        // matches.
                        if (m_SimpleData != null)
                        {
                            List<McsBasicStructureData> msbdlist = m_SimpleData.MCSStructureElements;
                            foreach (McsBasicStructureData msbd in msbdlist)
                            {
                                if (msbd.buildingId == buildingID)
                                {
                                    loc.SetAttribute("MCSHeader", m_SimpleData.GetHeaderForFile(msbd.SourceIndex));
                                    break;
                                }
                            }
                        }
                        break;
                    }
                case LocateType.Meter:
                    {
                        // Meters are matched by the selected item's Name, looked up in metersData,
                        // rather than by index.
                        MeterItem item = combo_Meters.SelectedItem as MeterItem;
                        if (item == null) return false;

                        MeterPt meter = metersData.GetMeterByID(item.Name);
                        if (meter == null) return false;


                        loc.SetAttribute("type", "meter");
                        loc.SetAttribute("lat", meter.latitude.ToString());
                        loc.SetAttribute("lon", meter.longitude.ToString());
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }

            root.AppendChild(loc);
            resultDoc = doc;
            return true;
        }

        private void bt_cancel_Click(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("SendCommand");
            root.SetAttribute("command", "cancel");
            root.SetAttribute("isEdit", isEdit.ToString());
            doc.AppendChild(root);
            resultDoc = doc;
        }

        /// <summary>
        /// Checks only that the current tab has a selection; prodcueOutput repeats this and also
        /// does the data lookups.
        /// </summary>
        private bool isValid()
        {
            LocateType selType = (LocateType)this.tb_locate.SelectedIndex;
            switch (selType)
            {
                case LocateType.Site:
                    {
                        if (combo_site.SelectedIndex < 0) return false;
                        break;
                    }
                case LocateType.Sector:
                    {
                        if (combo_sector.SelectedIndex < 0) return false;
                        break;
                    }
                case LocateType.Link:
                    {
                        if (combo_link.SelectedIndex < 0) return false;
                        break;
                    }
                case LocateType.CPE:
                    {
                        if (combo_cpe.SelectedIndex < 0) return false;
                        break;
                    }
                case LocateType.Building:
                    {
                        if (this.combo_building.SelectedIndex < 0) return false;
                        break;
                    }
                case LocateType.Meter:
                    {
                        if (combo_Meters.SelectedIndex < 0) return false;
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }

            return true;
        }


        public XmlDocument ResultDoc
        {
            get { return resultDoc; }
            set { resultDoc = value; }
        }

        /// <summary>
        /// Relies on resultDoc already being set; init sets it when the dialog loads.
        /// </summary>
        public String getResult()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlTextWriter = new XmlTextWriter((TextWriter)stringWriter);
            resultDoc.WriteTo((XmlWriter)xmlTextWriter);
            return stringWriter.ToString();
        }

        private uint GetCurrentBuildingID()
        {
            // Returns 0 when nothing is selected. The combo is Simple style, so Text can be typed,
            // and text that is not a number also returns 0.
            if (this.combo_building.SelectedIndex < 0) return 0;

            string val = this.combo_building.Text;

            uint currentSelection;
            if (!uint.TryParse(val, out currentSelection)) return 0;

            return currentSelection;
        }

        private LatLong GetLatLongForBuildingID(uint buildingID)
        {
            LatLong p = null;
            // An empty dictionary yields null. Otherwise an ID that is not a key also yields
            // null.
            if (m_BuildingInfo.Count > 0)
            {
                m_BuildingInfo.TryGetValue(buildingID, out p);
            }
            return p;
        }

        private void tb_locate_SelectedIndexChanged(object sender, EventArgs e)
        {
            LocateType selType = (LocateType)this.tb_locate.SelectedIndex;

            // Stored so the next dialog opens on this tab.
            lastVisitedType = selType;

            // Link is left out; its view is also never re-sorted by the checkbox handler.
            cb_SortByDistance.Enabled = selType == LocateType.Site ||
                                        selType == LocateType.Sector ||
                                        selType == LocateType.CPE ||
                                        selType == LocateType.Meter;

            if (selType == LocateType.Building)
            {
                try
                {
                    // A non-empty list means the IDs were already loaded or were bound from the
                    // dictionary in init.
                    if (this.combo_building.Items.Count > 0) return;

                    DateTime before = DateTime.Now;
                    m_SimpleData = new McsBuildingIds(this.BuildingDir);
                    BusyDelegate function = new BusyDelegate(BusyThread);
                    // BeginInvoke runs BusyThread on a thread-pool thread while this thread reads
                    // the structure elements.
                    function.BeginInvoke(m_SimpleData, null, null);

                    List<McsBasicStructureData> l = m_SimpleData.MCSStructureElements;
                    // DataSource is cleared first, because a bound combo does not allow Items.Add.
                    combo_building.DataSource = null;
                    foreach (McsBasicStructureData data in l)
                    {
                        // Duplicate IDs are skipped; Contains compares the values held in Items.
                        if (!combo_building.Items.Contains(data.buildingId))
                        {
                            combo_building.Items.Add(data.buildingId);

                            m_BuildingInfo.Add((uint)data.buildingId, new LatLong(data.XPoint, data.YPoint));
                        }
                    }
                    // Ends BusyThread's loop once loading has finished, even if files still appear
                    // to remain.
                    m_bContinueThread = false;
                    TimeSpan timespan = DateTime.Now - before;
                }
                catch (Exception ex)
                {
                    // Any failure, such as a wrong building directory, is shown only as a warning
                    // and the tab stays as it is.
                    MessageBox.Show(this, "Please verify directory to the building database floorplans." + Environment.NewLine + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if (selType == LocateType.Meter && combo_Meters.DataSource == null)
            {
                List<MeterPt> l = metersData.Meters;
                // Uses an approximate squared distance in km, which is enough for ordering; the
                // distance is 0 when there is no location.
                meterItems = l.Select(item => new MeterItem { Name = item.meterID, Distance = (this.location != null ? item.GetDistanceKmSquaredApprox(this.location) : 0) }).ToList();
                SetUpMeters();
            }
        }

        private void SetUpMeters()
        {
            // Setting DataSource to null first makes the combo rebind to the same list object
            // after it has been sorted in place.
            combo_Meters.DataSource = null;
            combo_Meters.DisplayMember = "Name";
            combo_Meters.DataSource = meterItems;
        }

        #region Events
        private void _ckbSortByDistance_CheckedChanged(object sender, EventArgs e)
        {
            // Also stored in the static field, so the choice carries over to the next dialog.
            sortByDistance = this.cb_SortByDistance.Checked;
            if (locTxComboView != null && locTxComboView.Table != null)
            {
                locTxComboView.Sort = (sortByDistance) ? "distance" : "name";
            }
            if (locSectorComboView != null && locSectorComboView.Table != null)
            {
                locSectorComboView.Sort = (sortByDistance) ? "distance" : "name";
            }

            if (locCPEComboView != null && locCPEComboView.Table != null)
            {
                locCPEComboView.Sort = (sortByDistance) ? "distance" : "name";
            }

            if (meterItems != null)
            {
                if (sortByDistance)
                    meterItems.Sort(delegate(MeterItem x, MeterItem y) { return x.Distance.CompareTo(y.Distance); });
                else
                    meterItems.Sort(delegate(MeterItem x, MeterItem y) { return string.Compare(x.Name, y.Name); });

                SetUpMeters();
            }
        }

        private void LocateDialog_Load(object sender, EventArgs e)
        {
            init();

            // This can raise SelectedIndexChanged and so start the building or meter lazy load.
            tb_locate.SelectedIndex = (int)lastVisitedType;

            if (this.location != null)
            {
                // This raises CheckedChanged only if the value changes; when the stored value is
                // false, the views keep the name sort set in init.
                cb_SortByDistance.Checked = sortByDistance;
            }
            else
            {
                cb_SortByDistance.Visible = false;
            }
        }
        #endregion


    }

}
