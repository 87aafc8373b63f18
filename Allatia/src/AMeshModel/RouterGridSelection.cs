/*
 * Dialog for a picked map location that lets the user open router details for a sector, view a
 * spreadsheet of nearby meters, or rebuild all transmitters and save. The constructor loads the
 * model, transmitters, raw points and a quickCalcHolder, and parses the pick string into meter,
 * distance and sector entries sorted by distance. Load checks the scalable mesh files, fills the
 * meter combo in that sorted order and the sector combo by distance from the picked point, then
 * selects the nearest meter's sector. Picking a meter moves the sector combo to its sector; the
 * buttons act on that sector or on the whole model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using AMeshModel.Meters;

namespace AMeshModel
{
    public partial class RouterGridSelection : Form
    {
        /// <summary>
        /// Holds a DialogResult as an int: Cancel from the close button, OK after a successful
        /// update, 0 otherwise.
        /// </summary>
        public int RetVal
        {
            get { return retVal; }
            set { retVal = value; }
        }
        private int retVal = 0;

        string query;
        double lat, lng;
        IntPtr hWnd;
        string pickString;

        ModelParameters model;
        List<LatLongLabelPt> txPoints;
        quickCalcHolder rgQCalc;

        /// <summary>
        /// Longitude comes before latitude in the parameters; sillystuff holds newline-separated
        /// "meterId,distance,sector" lines.
        /// </summary>
        public RouterGridSelection(IntPtr _hWnd, string theQuery, string sillystuff, double _lng, double _lat)
        {
            InitializeComponent();
            ALLATIA.WinUtil.HWNDForCSharpDlg.LocateDlgOverParent(this);
            hWnd = _hWnd;
            lat = _lat;
            lng = _lng;
            query = theQuery;
            pickString = sillystuff;
            string[] strs = sillystuff.Split('\n');

            // Setup runs model, meter types, external propagation when selected, Mxx, transmitters
            // and raw points, and only then builds the quickCalcHolder.
            ModelParameters.Load(out model);
            model.meterTypes = MeterTypeList.GetMeterTypesFromFile(model);

            if (model.propagate.prop_model == Propagation.propModel.FromExternal)
            {
                PropagationForm.InitializeFortranforSimplePropCalculationsWrapper();
            }
            model.CanInitMxx();

            txPoints = model.GetTransmittersAsLatLongLabelPts();

            List<PtResult> BasePtResults;
            model.getRawPtsFromFileAsPtResults(out BasePtResults);
            model.SetRawPoints(BasePtResults);

            rgQCalc = new quickCalcHolder(model, true);

            foreach (string s in strs)
            {
                // A line needs at least three fields with an integer ID and a numeric distance,
                // e.g. "17,0.42,North" gives meter 17, distance 0.42, sector North; other lines
                // are skipped. TryParse uses the current culture.
                string[] xx = s.Split(',');
                if (xx.Length > 2)
                {
                    MeterDistSector mds = new MeterDistSector();
                    if (double.TryParse(xx[1], out mds.dist) && int.TryParse(xx[0], out mds.metID))
                    {
                        mds.sector = xx[2];
                        mdsList.Add(mds);
                    }
                }
            }
            // Sorted by ascending distance; List.Sort is not stable, so the order of equal
            // distances is not fixed.
            mdsList.Sort(delegate(MeterDistSector a, MeterDistSector b)
            {
                return a.dist.CompareTo(b.dist);
            });
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this list exists when the
        /// constructor fills it. Its order matches the meter combo's items.
        /// </summary>
        private List<MeterDistSector> mdsList = new List<MeterDistSector>();
        private bool ValidateSetupIsConsistent()
        {
            // See if the file exists. If not, then we set this to false
            bool allFilesFound = rgQCalc.theDetachedResultPts.ReadFromFileToSetupEditing(true);
            // Each check returns false at the first failure: detached result points read, Mxx
            // verification when required, then per-sector result files.
            if (allFilesFound == false)
            {
                return false;
            }

            allFilesFound = model.NeedToVerifyMxx() ? model.pathManager.VerifyTxGroupAndMxx(false, true) : true;
            if (allFilesFound == false)
            {
                return false;
            }

            IReadOnlyList<TransmitterData> txDataList = model.GetTransmitters();
            // Starts at 1, so the first transmitter entry is not checked.
            for (int i = 1; i < txDataList.Count; i++)
            {
                if (CheckFilesforSector(txDataList[i].sectorName) == false)
                {
                    return false;
                }
            }
            return true;
        }
        private bool CheckFilesforSector(string label)
        {
            string filenameR = SetupScalableMesh.GetResultFileForTXInput(label);
            string filenameFirst = SetupScalableMesh.GetResultFileForTXOutput(label);
            // A sector passes only if both its input and output result files exist.
            return ((System.IO.File.Exists(filenameR) && System.IO.File.Exists(filenameFirst)));
        }

        private void RouterGridSelection_Load(object sender, EventArgs e)
        {
            bool consistentSetup = ValidateSetupIsConsistent();
            // An inconsistent setup disables the router-details and update buttons, but both lists
            // are still filled and the spreadsheet button stays enabled.
            if (!consistentSetup)
            {
                MessageBox.Show("Files in scalable mesh directory are not consistent. Please run setup and run the the initial pass");
                butRV.Enabled = false;
                butSaveAndUpdate.Enabled = false;
            }

            if (mdsList.Count > 0)
            {
                foreach (MeterDistSector mds in mdsList)
                {
                    this.cb.Items.Add(mds.ToString());
                }
                // This fires cb_SelectedIndexChanged while cbTX is still empty, so its sector
                // lookup gives -1; the sector is selected again below once cbTX is filled.
                this.cb.SelectedIndex = 0;
            }
            {
                List<TxTemp> txpList = new List<TxTemp>();

                PtResult r = new PtResult(new MeterPt(lat, lng));
                // Index 0 is skipped, as in the setup check; each other transmitter gets its
                // distance from the picked point.
                for (int i = 1; i < txPoints.Count; i++)
                {
                    double distance = TransmitterLookup.getDistanceFromTxDataList(model, i, r);
                    TxTemp tt = new TxTemp() { Label = txPoints[i].Label, Distance = distance };
                    txpList.Add(tt);
                }
                // OrderBy is stable, so equal distances keep transmitter order.
                txpList = txpList.OrderBy(p => p.Distance).ToList();

                if (txpList.Count > 0)
                {
                    foreach (TxTemp tt in txpList)
                    {
                        this.cbTX.Items.Add(tt.ToString());
                    }
                    if (mdsList.Count > 0)
                    {
                        cbTX.SelectedIndex = GetcbTXSelFromName(mdsList[0].sector);
                    }
                }

                // Replaces the sector text written by the selection handlers above with the query
                // alone.
                this.rtb.Text = query;
                // Resets the shared Viewer list of meter indices to delete each time the dialog
                // loads.
                Viewer.meterIndicesToDelete = new List<int>();
            }
        }

        private string GetTxNameFromCB(string cbText)
        {
            // The name is the text before the first " (", e.g. "SectorA (3.25 km)" gives
            // "SectorA".
            string kstr = " (";
            int ix = cbText.IndexOf(kstr, 0);
            return cbText.Substring(0, ix);
        }
        private int GetcbTXSelFromName(string tx)
        {
            // Compares trimmed names and returns the first matching item index, or -1 when none
            // matches.
            for (int i = 0; i < cbTX.Items.Count; i++)
            {
                if (GetTxNameFromCB(cbTX.Items[i].ToString()).Trim() == tx.Trim())
                {
                    return i;
                }
            }
            return -1;
        }

        private void butRV_Click(object sender, EventArgs e)
        {
            if (cbTX.SelectedIndex < 0) return;
            // Bridge repeaters are set up before base repeaters, both before the sector's router
            // view starts.
            Viewer.SetupBridgeRepeatersInner(model, model.scaleableMeshControl, rgQCalc);
            Viewer.SetupBaseRepeatersInner(model, model.scaleableMeshControl, rgQCalc);
            string sectorName = GetTxNameFromCB(cbTX.Items[cbTX.SelectedIndex].ToString());
            LaunchRvForSector(sectorName);
        }

        private void LaunchRvForSector(string sectorName)
        {
            // Read the single cache file now.
            model.pathManager.ReadSingleCacheforName(sectorName);
            // Longitude again precedes latitude in this call.
            rgQCalc.RunRouterViewForMetersList(hWnd,
                                                    model,
                                                    sectorName,
                                                    lng, lat);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The button's Cancel DialogResult closes the dialog; this only records the value for
            // RetVal.
            retVal = (int)DialogResult.Cancel;
        }

        private void butGrid_Click(object sender, EventArgs e)
        {
            Dictionary<int, double> distances = new Dictionary<int, double>();
            // A line needs an integer ID and a numeric distance; a repeated ID keeps the last
            // distance.
            if (pickString != null && pickString.Length > 0)
            {
                char[] chars1 = { '\n' };
                char[] chars2 = { ',' };
                string[] lines = pickString.Split(chars1);
                foreach (string s in lines)
                {
                    string[] xx1 = s.Split(chars2);
                    int id = -1;
                    if (xx1.Length > 1 && int.TryParse(xx1[0], out id))
                    {
                        double distance = 0.0;
                        if (double.TryParse(xx1[1], out distance))
                        {
                            distances[id] = distance;
                        }
                    }
                }
            }
            {
                List<ResultReportPt> list;
                bool checkMeters = false;
                bool b = model.getRawPtsFromFileWithResultsCombined(out list, out checkMeters);
                if (!b)
                {
                    MessageBox.Show("Error loading meter file: " + model.getRawPointsFilePath());
                }
                SyleRa.Grid_Stuff.SortableBindList<GridMeterPickPt> gmList = new SyleRa.Grid_Stuff.SortableBindList<GridMeterPickPt>();
                // Only meters named in the pick string are listed, each with its picked distance.
                foreach (ResultReportPt adi_pt in list)
                {
                    double distance;
                    if (distances.TryGetValue(adi_pt.meterIndex, out distance))
                    {
                        gmList.Add(new GridMeterPickPt(adi_pt, distance));
                    }
                }
                var vs = new MetersSpreadsheet<GridMeterPickPt>(gmList, true);
                vs.ShowDialog();
            }
        }

        private void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Populate the sector name here
            int sel_ix = cb.SelectedIndex;
            if (sel_ix >= 0)
            {
                // Indices match because Load added the items in list order.
                MeterDistSector mds = mdsList[sel_ix];
                this.rtb.Text = query + "\nSelected sector is " + mds.sector;
                // Fires cbTX_SelectedIndexChanged when the index changes; an unknown sector gives
                // -1 and the "no selection" text.
                cbTX.SelectedIndex = GetcbTXSelFromName(mds.sector);
                cbTX.Invalidate();
            }
        }

        private void butSaveAndUpdate_Click(object sender, EventArgs e)
        {
            // On failure the update button is disabled and the dialog stays open.
            bool b = Viewer.gatherAll(model, txPoints, rgQCalc);
            if (b == false)
            {
                butSaveAndUpdate.Enabled = false;
                return;
            }
            // Results are written, the meters CRC refreshed from file and the model saved before
            // the dialog returns OK.
            rgQCalc.theDetachedResultPts.WriteToFile();
            model.SetMetersCRCFromfile();
            model.Save();
            RetVal = (int)DialogResult.OK;
            Close();
        }

        class TxTemp
        {
            public string Label = "";
            public double Distance;
            public override string ToString()
            {
                // For example 3.456 gives "3.46 km" and 0.5 gives ".5 km"; GetTxNameFromCB
                // recovers the label from the text before " (".
                return this.Label + " (" + this.Distance.ToString("#####.0#") + " km)";
            }
        }

        private void cbTX_SelectedIndexChanged(object sender, EventArgs e)
        {
            int cbx_sel_ix = cbTX.SelectedIndex;
            // The else branch shows the raw index, e.g. -1 when nothing is selected.
            if (cbx_sel_ix >= 0 && cbx_sel_ix < cbTX.Items.Count)
            {
                this.rtb.Text = query + "\nSelected sector is " + GetTxNameFromCB(cbTX.Items[cbTX.SelectedIndex].ToString());
            }
            else
            {
                rtb.Text = "no selection at this time:" + cbx_sel_ix;
            }
        }
    }
}
