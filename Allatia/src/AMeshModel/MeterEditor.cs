/*
 * Edits one or more PtResult meters at once and shows which routers reach them. On load it fills
 * the meter-type list, copies the meters' values into the controls (marking a field as mixed when
 * the meters disagree), and then builds the router grid. Each change to type, antenna height,
 * latitude or longitude writes the controls back into the shared meter objects, reruns the lookup
 * delegate for every meter, and groups the router results by sector name. Picking a grid row sets
 * the router given to all meters, and Save writes the controls back once more.
 */
using SyleRa.Grid_Stuff;
using ALLATIA.Geo.LatLng;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AMeshModel
{
    public partial class MeterEditor : Form
    {
        /// <summary>
        /// Transmitter index written to every meter on save; -1 means the meters have no common
        /// router or no row matched, and then each meter keeps its own txIndex.
        /// </summary>
        int selectedTxIndex = -1;
        readonly List<PtResult> meters;
        readonly ModelParameters model;
        /// <summary>
        /// Called once per meter on every grid refresh, with the meter as it stands after the
        /// current control values are written into it.
        /// </summary>
        readonly Func<ALLATIA.Core.SmartGrid.MeterPt, List<RouterResult>> lookupDelegate;
        /// <summary>
        /// Type IDs read from the model's capacity routing in the constructor; they only add a
        /// "Base: " or "Bridge: " prefix to combo entries, and a type matching both gets "Bridge:
        /// Base: ".
        /// </summary>
        readonly int baseType;
        readonly int bridgeType;
        /// <summary>
        /// Stays false while InfoToControls sets control values, so their ValueChanged handlers
        /// reach fillRouterDataGrid and ControlsToInfo but return at once.
        /// </summary>
        bool isLoaded;

        public MeterEditor(List<PtResult> meters, ModelParameters model, Func<ALLATIA.Core.SmartGrid.MeterPt, List<RouterResult>> lookupDelegate)
        {
            this.meters = meters;
            this.lookupDelegate = lookupDelegate;
            this.model = model;
            baseType = model.scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            bridgeType = model.scaleableMeshControl.theCapacityRouting.repeaterBridgeID;
            InitializeComponent();
        }

        void MeterEditor_Load(object sender, EventArgs e)
        {
            var types = model.meterTypes;
            // Items are added in the same order as Types, so combo index i always stands for
            // Types[i] when ControlsToInfo reads SelectedIndex.
            foreach (var type in types.Types)
            {
                string str = type.FullDescription();
                if (type.meterTypeID == baseType)
                {
                    str = "Base: " + str;
                }

                if (type.meterTypeID == bridgeType)
                {
                    str = "Bridge: " + str;
                }

                cb_meterType.Items.Add(str);
            }
            InfoToControls();
            // Set only after the controls are filled, so the grid is built once here rather than
            // once per control change.
            isLoaded = true;
            fillRouterDataGrid();
        }

        void InfoToControls()
        {
            // Coordinates and meter ID can be edited only for a single meter; with several meters
            // those controls are disabled or hidden and ControlsToInfo leaves those fields alone.
            if (meters.Count == 1)
            {
                var m = meters[0];
                num_Lat.Value = (decimal)m.latitude;
                num_Lng.Value = (decimal)m.longitude;
                tb_meterID.Text = m.meterID;
            }
            else
            {
                label_Lat.Enabled = false;
                label_Lng.Enabled = false;
                label_MeterID.Enabled = false;
                num_Lat.Enabled = false;
                num_Lng.Enabled = false;

                tb_meterID.Visible = false;
            }

            // The first meter is the reference each other meter is compared with, so the list must
            // hold at least one meter or this index throws.
            var meter = meters[0];
            int meterType = meter.meterTypeID;
            int rtrId = meter.txIndex;
            float antennaHeight = meter.Antenna_height;
            string label = meter.MeterLabel;
            bool sameMtrType = true;
            bool sameRouter = true;
            bool sameHeight = true;
            bool sameLabel = true;
            for (int i = 1; i < meters.Count; i++)
            {
                var m = meters[i];
                if (m.meterTypeID != meterType)
                    sameMtrType = false;
                if (m.txIndex != rtrId)
                    sameRouter = false;
                if (m.Antenna_height != antennaHeight)
                    sameHeight = false;
                if (m.MeterLabel != label)
                    sameLabel = false;

            }

            var types = model.meterTypes;
            int idx = -1;
            // The loop does not break, so if several types share an ID the last match wins.
            for (int i = 0; i < types.Types.Count; i++)
            {
                MeterType item = types.Types[i];
                if (item.meterTypeID == meterType)
                {
                    idx = i;
                }
            }
            if (idx > 0)
            {
                cb_meterType.SelectedIndex = idx;
            }

            // The first meter's height is shown even when heights differ; IsMixed then flags that
            // value as not shared.
            num_GroupAntennaHeight.Value = (decimal)antennaHeight;

            if (!sameMtrType)
                cb_meterType.Text = "(multiple)";

            if (!sameHeight)
                num_GroupAntennaHeight.IsMixed = true;

            if (sameRouter)
                selectedTxIndex = rtrId;

            SetRouterLabel();

            if (sameLabel)
                tb_MeterLabel.Text = label;
            else
                tb_MeterLabel.IsMixed = true;

        }

        /// <summary>
        /// Looks the transmitter up by position in GetTransmitters, so selectedTxIndex must be -1
        /// or a valid index into that list.
        /// </summary>
        void SetRouterLabel()
        {
            if (selectedTxIndex < 0)
            {
                label_Router.Text = "(multiple)";
                return;
            }

            var txs = model.GetTransmitters();

            var tx = txs[selectedTxIndex];
            label_Router.Text = tx.sectorName;
        }


        /// <summary>
        /// Writes the control values into the shared meter objects in place; fillRouterDataGrid
        /// calls it before every lookup, so edits reach the meters before Save is pressed.
        /// </summary>
        void ControlsToInfo()
        {
            if (!isLoaded)
                return;
            if (meters.Count == 1)
            {
                double lat = (double)num_Lat.Value;
                double lon = (double)num_Lng.Value;
                var loc = new ALLATIA.Geo.LatLng.LatLongPt(lat, lon);
                string id = tb_meterID.Text;

                var m = meters[0];
                m.latitude = lat;
                m.longitude = lon;
                m.meterID = id;
            }

            bool ah_mixed = num_GroupAntennaHeight.IsMixed;
            // The decimal value passes through double and is stored as float on each meter.
            double antennaHeight = (double)num_GroupAntennaHeight.Value;

            int column = cb_meterType.SelectedIndex;

            int meterType = -1;
            // A meter type is written only when a combo entry is selected; with no selection the
            // meters keep their own types.
            if (column >= 0)
                meterType = model.meterTypes.Types[column].meterTypeID;


            var label = "";
            bool labelIsMixed = tb_MeterLabel.IsMixed;
            if (!labelIsMixed)
                label = tb_MeterLabel.Text;

            // True when no single router is chosen; only then is each meter's txIndex left
            // unchanged.
            bool routerSelected = selectedTxIndex < 0;

            foreach (var m in meters)
            {
                if (!ah_mixed)
                {
                    m.Antenna_height = (float)antennaHeight;
                }

                if (meterType >= 0)
                {
                    m.meterTypeID = meterType;
                }

                if (!labelIsMixed)
                {
                    m.MeterLabel = label;
                }

                if (!routerSelected)
                {
                    m.txIndex = selectedTxIndex;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch: one row per distinct router sector name across all
        /// meters. The first result seen for a router gives the row's DistanceKm and RSSI, and
        /// every result for it, that one included, is passed to AddResult.
        /// </summary>
        void fillRouterDataGrid()
        {
            if (!isLoaded)
                return;

            ControlsToInfo();
            var txs = model.GetTransmitters();

            var data = new List<GroupRouterResult>();
            foreach (var mtr in meters)
            {
                var rList = lookupDelegate.Invoke(mtr);
                foreach (var result in rList)
                {
                    // The grid rows and button_SetRouter_Click both link a result to its
                    // transmitter through sectorName, so two transmitters with the same name share
                    // one row.
                    string routerID = txs[result.TxIndex].sectorName;
                    var grr = data.Find(item => item.RouterID == routerID);
                    if (grr == null)
                    {
                        grr = new GroupRouterResult();
                        grr.RouterID = routerID;
                        grr.DistanceKm = result.DistanceKm;
                        grr.RSSI = result.RSSI;
                        data.Add(grr);
                    }
                    grr.AddResult(result);
                }

            }

            SortableBindList<GroupRouterResult> sortableData = new SortableBindList<GroupRouterResult>();
            // Change notifications are paused while the list is filled and turned back on before
            // binding.
            sortableData.RaiseListChangedEvents = false;
            foreach (var item in data)
            {
                sortableData.Add(item);
            }
            sortableData.RaiseListChangedEvents = true;

            dataGridView.DataSource = sortableData;
            {
                // With one meter only the plain RSSI and distance columns stay, because min and
                // max would be the same value; with several meters the reverse set stays.
                bool oneH = meters.Count == 1;

                System.Windows.Forms.DataGridViewColumnCollection colCollection = dataGridView.Columns;
                // Walks backwards so RemoveAt does not shift the index of a column still to be
                // visited.
                for (int i = colCollection.Count - 1; i >= 0; i--)
                {
                    System.Windows.Forms.DataGridViewColumn col = colCollection[i];
                    col.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
                    bool remove = false;
                    switch (col.DataPropertyName)
                    {
                        case "MaxRSSI":
                            if (!oneH)
                            {
                                col.HeaderText = "Max RSSI";
                                col.DefaultCellStyle.Format = "N2";
                            }
                            else
                                remove = true;
                            break;
                        case "MinRSSI":
                            if (oneH)
                                remove = true;
                            else
                            {
                                col.HeaderText = "Min RSSI (dBm)";
                                col.DefaultCellStyle.Format = "N2";
                            }
                            break;
                        case "MaxDistanceKm":
                            if (!oneH)
                            {
                                col.HeaderText = "Max Distance";
                                col.DefaultCellStyle.Format = "N2";
                            }
                            else
                                remove = true;
                            break;
                        case "MinDistanceKm":
                            if (oneH)
                                remove = true;
                            else
                            {
                                col.HeaderText = "Min Distance (km)";
                                col.DefaultCellStyle.Format = "N2";
                            }
                            break;
                        case "RSSI":
                            if (!oneH)
                                remove = true;
                            else
                            {
                                col.HeaderText = "RSSI (dBm)";
                                col.DefaultCellStyle.Format = "N2";
                            }
                            break;
                        case "DistanceKm":
                            if (!oneH)
                                remove = true;
                            else
                            {
                                col.HeaderText = "Distance (km)";
                                col.DefaultCellStyle.Format = "N2";
                            }
                            break;
                        case "RouterID":
                            col.HeaderText = "Router";
                            break;
                    }
                    if (remove)
                        colCollection.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The designer sets DialogResult.OK on this button, so the form closes after this final
        /// write of the controls into the meters.
        /// </summary>
        void butsave_Click(object sender, EventArgs e)
        {

            ControlsToInfo();
        }

        void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var colCollection = dataGridView.Columns;
            var col = colCollection[e.ColumnIndex];
            string propName = col.DataPropertyName;
            // Applies to the RSSI, MaxRSSI and MinRSSI columns; a double exactly equal to -3333.33
            // is shown as "No result".
            if (propName.Contains("RSSI"))
            {
                object val = e.Value;
                if ((val is double) && (double)val == -3333.33)
                {
                    e.Value = "No result";
                }
            }
        }


        void button_SetRouter_Click(object sender, EventArgs e)
        {
            var rows = dataGridView.SelectedRows;
            // The grid allows only one selected row, so this check fails only when nothing is
            // selected.
            if (rows.Count == 1)
            {
                var row = rows[0];
                var col = row.Cells["RouterID"];
                if (col != null)
                {
                    string routerID = (string)col.Value;
                    var txs = model.GetTransmitters();
                    // Reset first, so a router name with no matching transmitter leaves -1 and the
                    // label shows "(multiple)".
                    selectedTxIndex = -1;
                    for (int i = 0; i < txs.Count; i++)
                    {
                        if (txs[i].sectorName == routerID)
                        {
                            selectedTxIndex = i;
                            break;
                        }
                    }
                    SetRouterLabel();
                }
            }
        }

        /// <summary>
        /// Each of these handlers rebuilds the grid, which also writes every control value into the
        /// meters before the lookup runs again.
        /// </summary>
        void cb_meterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            fillRouterDataGrid();
        }

        void num_GroupAntennaHeight_ValueChanged(object sender, EventArgs e)
        {
            fillRouterDataGrid();
        }

        void num_Lat_ValueChanged(object sender, EventArgs e)
        {
            fillRouterDataGrid();
        }

        void num_Lng_ValueChanged(object sender, EventArgs e)
        {
            fillRouterDataGrid();
        }
    }
}
