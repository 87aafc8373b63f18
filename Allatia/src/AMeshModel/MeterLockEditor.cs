/*
 * Shows the meter lock entries kept in the lock file and lets the user filter them by transmitter,
 * delete them, and set the automatic locking options. The form reads the file once into the cached
 * lock list. Filtering and "Delete selected" work only on that cache and the list box. OK writes
 * the cache back to the file. Static helpers read the same file for other callers: they turn the
 * locks into a meter-to-transmitter map, or merge new entries into the file by meter ID.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    public partial class MeterLockEditor : Form
    {
        /// <summary>
        /// Model whose transmitter labels fill the filter combo and whose scalableMeshData holds
        /// the locking options.
        /// </summary>
        ModelParameters model;
        /// <summary>
        /// Cached copy of the lock file. It stays null until the first reload, and OK writes it
        /// back to the file.
        /// </summary>
        List<LockItem> thelockList;
        public MeterLockEditor(ModelParameters _model)
        {
            model = _model;
            InitializeComponent();
        }
        void ReloadtheLocks(string filterString, bool fromFile)
        {
            // The file is read only when asked or on first use, so a filter change keeps deletions
            // made earlier in the dialog.
            if (fromFile || thelockList==null)
            {
                thelockList = GetLockItems();
            }
            lb_locks.Items.Clear();
            // "all" is the first combo entry. Any other value is a transmitter label, compared
            // exactly with each entry's sector.
            if (filterString == "all")
            {
                foreach (var li in thelockList)
                {
                    lb_locks.Items.Add(li.ToString());
                }
            }
            else 
            {
                foreach (var li in thelockList)
                {
                    if (li.sector == filterString)
                    {
                        lb_locks.Items.Add(li.ToString());
                    }
                }
            }
        }
        private void MeterLockEditor_Load(object sender, EventArgs e)
        {
            cb_tx_view.Items.Add("all");
            var tllp = model.GetTransmittersAsLatLongLabelPts();
            // Starts at 1, so the transmitter at position 0 gets no combo entry. The same skip is
            // used when building name-to-ID maps below.
            for (int i = 1; i < tllp.Count; i++)
            {
                cb_tx_view.Items.Add(tllp[i].Label);
            }
            // Setting the index fires cb_tx_view_SelectedIndexChanged. That handler fills the
            // cache from the file while it is still null, and the next line then reads the file
            // again.
            cb_tx_view.SelectedIndex = 0;
            string filterString = cb_tx_view.SelectedItem.ToString();
            ReloadtheLocks(filterString, true);
            cx_useLocking.Checked = model.scalableMeshData.useLocking;
            bool b =  model.scalableMeshData.lockDownstreamMeters;
            // The two radio buttons always take opposite values of lockDownstreamMeters.
            rb_lock_repeaters_only.Checked = !b;
            rb_Lock_down_meters.Checked = b;
        }
        static internal List<LockItem> GetLockItems()
        { 
            List<LockItem> lockItems = new List<LockItem>();
            string lockFile = getLockFilename();
            // A missing file gives an empty list rather than an error.
            if (!File.Exists(lockFile))
                return lockItems;
            string[] sa = System.IO.File.ReadAllLines(lockFile);
            for (int i = 0; i < sa.Length; i++)
            {
                LockItem li = new LockItem();
                // Lines that parseLine rejects are dropped, so they vanish from the file after the
                // next write.
                if ( li.parseLine(sa[i]))
                {
                    lockItems.Add(li);
                }
            }
            return lockItems;
        }
        static internal void SetLockItems(List<LockItem> lockItems)
        {
            string lockFile = getLockFilename();
            bool b = File.Exists(lockFile);
            var theLines = new List<string>();
            theLines.Capacity = lockItems.Count();
            foreach(var li in lockItems)
            {
                theLines.Add(li.ToString());
            }
            // A failed write is swallowed, so callers get no sign that the file was left
            // unchanged.
            try
            {
                File.WriteAllLines(getLockFilename(), theLines.ToArray());
            }
            catch (Exception ex)
            { 
            }
        }

        static internal ConcurrentDictionary<int, int> GetLocksAsMeterIndexToTxID(Dictionary<string, int> txNameToID)
        {
            ConcurrentDictionary<int, int> MeterIndexToTxID = new ConcurrentDictionary<int, int>();
            var locks = GetLockItems();
            foreach (var theLock in locks)
            {
                // Only locked entries whose sector names a known transmitter make it into the map.
                // A later line for the same meter overwrites an earlier one.
                if (theLock.Locked)
                {
                    int tx = 0;
                    if (txNameToID.TryGetValue(theLock.sector, out tx))
                    {
                        MeterIndexToTxID[theLock.meterID] = tx;
                    }
                }
            }
            return MeterIndexToTxID;
        }
        static internal ConcurrentDictionary<int, int> GetLocksAsMeterIndexToTxID(ModelParameters model)
        {
            Dictionary<string, int> txNameToID = new Dictionary<string, int>();
            var tllpts = model.GetTransmittersAsLatLongLabelPts();
            // Each transmitter's ID is its position in the list. For example, labels at positions
            // 1 and 2 become "A"→1 and "B"→2, and a locked entry for meter 17 with sector "B" maps
            // 17→2.
            for (int i = 1; i < tllpts.Count; i++)
            {
                txNameToID[tllpts[i].Label] = i;
            }

            return GetLocksAsMeterIndexToTxID(txNameToID);
        }

        static internal string getLockFilename()
        {
            return AMeshModel.AdvancedMesh.makeFileInSmartGridDir("Locking.txt");
        }
        static internal void AppendToLocks(LockItem lockItem)
        {
            AppendToLocks(new List<LockItem>(1){lockItem});
        }
        /// <summary>
        /// Merges the given items into the file, matching on meterID. A match replaces the existing
        /// entry in place, and new meters go at the end, so the file's order is kept. For example,
        /// if the file holds meters 5 and 9 and the input has 9 and 12, the result is 5, the new 9,
        /// and 12.
        /// </summary>
        static internal void AppendToLocks(List<LockItem> lockItems)
        { 
            List<LockItem> theLocks = GetLockItems();
            List<LockItem> AddItems = new List<LockItem>();
            foreach(var lockItem in lockItems)
            {
                int index = theLocks.FindIndex(item => item.meterID == lockItem.meterID);
                if(index != -1)
                {
                    theLocks[index] = lockItem;
                }
                else
                {
                    AddItems.Add(lockItem);
                }
            }
           
            theLocks.AddRange(AddItems);
            SetLockItems(theLocks);
        }
        static internal void AppendToLockFile(int meterId, string server, bool isALock)
        {
            // The third value is written as the text "locked" or "unlocked".
            LockItem li = new LockItem(meterId, server, isALock ? "locked" : "unlocked");
            AppendToLocks(li);
        }
        static internal void AppendToLockFile(int meterId, string server, string s)
        {
            LockItem li = new LockItem(meterId, server, s);
            AppendToLocks(li);
        }
        private void rb_Lock_down_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The file is rebuilt from the cached lock list, so it holds every entry not deleted,
        /// whatever the filter shows when OK is pressed.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
           
            try
            {
                // The options are stored in the model before the file work, so they are kept even
                // if the write fails.
                model.scalableMeshData.useLocking = cx_useLocking.Checked;
                model.scalableMeshData.lockDownstreamMeters = rb_Lock_down_meters.Checked;
                string lockFile = getLockFilename();
                // The file is removed and then written again from the cache.
                if (System.IO.File.Exists(lockFile))
                {
                    System.IO.File.Delete(lockFile);
                }
                List<string> lines = new List<string>();
                foreach (var anItem in thelockList)
                {
                    lines.Add(anItem.ToString());
                }
                System.IO.File.WriteAllLines(lockFile, lines.ToArray());
            }
            catch (Exception ex)
            {
            }
        }

        private void butDeleteLock_Click(object sender, EventArgs e)
        {
            try
            {
                // Deleting the file and reloading from it leaves the cache empty, so a later OK
                // also writes an empty file.
                if (lb_locks.Items.Count > 0)
                    lb_locks.SelectedIndex = 0;
                DeleteLockFile();
                if (cb_tx_view.Items.Count > 0)
                {
                    string filterString = cb_tx_view.SelectedItem.ToString();
                    ReloadtheLocks(filterString, true);
                }
            }

            catch (Exception ) { }
        }
        internal static void DeleteLockFile()
        {
              string lockFile = getLockFilename();
              if (System.IO.File.Exists(lockFile))
              {
                  System.IO.File.Delete(lockFile);
              }
        }
        internal  void DeleteSeletedItem(string s)
        {
            LockItem li = new LockItem();
            if (li.parseLine(s))
            {
                // Finds the entry by the meterID parsed back from the list box text. This relies
                // on ToString producing a line that parseLine accepts.
                int i = thelockList.FindIndex(theloc => theloc.meterID == li.meterID);
                thelockList.RemoveAt(i);
            }
        }
        private void butDelSelected_Click(object sender, EventArgs e)
        {
            // Cache entries are removed first, while SelectedItems still lists every chosen row.
            foreach (string s in lb_locks.SelectedItems)
            { 
                DeleteSeletedItem(s);
            }

            // Rows are removed from the highest index down, so each removal leaves the lower
            // indices still to be removed where they were.
            for (int i = lb_locks.SelectedIndices.Count - 1; i >= 0; i--)
            {
                int selectIdx = lb_locks.SelectedIndices[i];
                lb_locks.Items.RemoveAt(selectIdx);
            }
        }

        private void cb_tx_view_SelectedIndexChanged(object sender, EventArgs e)
        {
            string filterString = (string)cb_tx_view.SelectedItem;
            ReloadtheLocks(filterString, false);
        }

        private void butSelectRouter_Click(object sender, EventArgs e)
        {
            string filterString = (string)cb_tx_view.SelectedItem;
            // Selects every shown row only when a single transmitter is chosen. With "all" nothing
            // is selected.
            if(filterString != "all")
            {
                for (int i = 0; i < lb_locks.Items.Count; i++)
                {
                    lb_locks.SetSelected(i, true);
                }
            }
        }

        private void studyResultsCtl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Does nothing. The checkbox is read only when OK is pressed.
        /// </summary>
        private void cx_useLocking_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rb_Lock_down_meters_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
