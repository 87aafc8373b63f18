/*
 * Lets the user edit named adaptive modulation tables, each with a downlink and an uplink half,
 * through two grids that show one table at a time. Picking a table in the combo box fills the two
 * DataTables from _AmodTables and binds them to the grids. Before another table is loaded, the
 * grid contents are written back to the table named in _LastSelectedTableName, so that field must
 * always name the table on screen. New and Rename go through HandleNaming, and Delete asks the
 * user for a replacement table; renames and deletions are recorded as (old, new) name pairs for
 * the caller. OK writes back the current table and saves all tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using ALLATIA.Core.SystemInfo;
using ALLATIA.WinUtil;

namespace DravoRo
{
    public partial class AdaptiveModulationDlg : Form
    {
        /// <summary>
        /// Holds the downlink half of the table on screen; it is the DataSource of
        /// dataGridViewDownLink, so cell edits land here.
        /// </summary>
        DataTable downLink = new DataTable("Downlink");
        DataTable upLink = new DataTable("Uplink");
        /// <summary>
        /// Names the table whose data is in downLink and upLink; edits are written back under this
        /// name on a selection change or on OK.
        /// </summary>
        string _LastSelectedTableName = "";
        Dictionary<string, string> _Sectors = new Dictionary<string, string>();
        public Dictionary<string, string> Sectors { get { return _Sectors; } }

        Dictionary<string, string> _Links = new Dictionary<string, string>();
        public Dictionary<string, string> Links { get { return _Links; } }

        AdaptiveModulationTables _AmodTables = new AdaptiveModulationTables();
        /// <summary>
        /// Each pair is (old name, new name); a deletion adds (deleted name, chosen replacement).
        /// </summary>
        List<KeyValuePair<string, string>> _AmodTableNamesModified = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> AmodTableNamesModified { get { return _AmodTableNamesModified; } }

        public AdaptiveModulationDlg()
        {
            InitializeComponent();
        }

        private void AdaptiveModulationDlg_Load(object sender, EventArgs e)
        {
            // With no tables the combo box stays empty, so LoadFileData returns at once and Save
            // and Delete have nothing selected.
            List<string> tableNames = _AmodTables.TableNames();
            if (tableNames.Count == 0)
            {
                MessageBox.Show("There are no Adaptive Modulation tables.  Please create a new table.",
                        "Adaptive Modulation Warning");
                return;
            }
            foreach (var name in tableNames)
                _cmbAmodNames.Items.Add(name);
            // The combo box is Sorted, so index 0 is the alphabetically first name; setting it
            // also raises SelectedIndexChanged.
            if (_cmbAmodNames.Items.Count > 0)
                _cmbAmodNames.SelectedIndex = 0;

            LoadFileData();
        }

        private void LoadFileData()
        {
            int selectedIndex = _cmbAmodNames.SelectedIndex;
            if (selectedIndex < 0)
                return;
            // Set before filling, so later write-backs target the table that is being shown.
            _LastSelectedTableName = _cmbAmodNames.SelectedItem.ToString();
            _AmodTables.FillDataTable(true, _cmbAmodNames.SelectedItem.ToString(), downLink);
            _AmodTables.FillDataTable(false, _cmbAmodNames.SelectedItem.ToString(), upLink);
            // Binds grid columns by position: DataTable columns 0 to 6 must be Active, Type, Rate,
            // Repeat, required C/I, throughput and power offset, in that order.
            dataGridViewDownLink.Columns["dnActive"].DataPropertyName = downLink.Columns[0].ColumnName;
            dataGridViewDownLink.Columns["dnType"].DataPropertyName = downLink.Columns[1].ColumnName;
            dataGridViewDownLink.Columns["dnRate"].DataPropertyName = downLink.Columns[2].ColumnName;
            dataGridViewDownLink.Columns["dnRepeat"].DataPropertyName = downLink.Columns[3].ColumnName;
            dataGridViewDownLink.Columns["dnRequiredCI"].DataPropertyName = downLink.Columns[4].ColumnName;
            dataGridViewDownLink.Columns["dnUserData"].DataPropertyName = downLink.Columns[5].ColumnName;
            dataGridViewDownLink.Columns["dnPowerOffset"].DataPropertyName = downLink.Columns[6].ColumnName;

            dataGridViewUpLink.Columns["upActive"].DataPropertyName = upLink.Columns[0].ColumnName;
            dataGridViewUpLink.Columns["upType"].DataPropertyName = upLink.Columns[1].ColumnName;
            dataGridViewUpLink.Columns["upRate"].DataPropertyName = upLink.Columns[2].ColumnName;
            dataGridViewUpLink.Columns["upRepeat"].DataPropertyName = upLink.Columns[3].ColumnName;
            dataGridViewUpLink.Columns["upRequiredCI"].DataPropertyName = upLink.Columns[4].ColumnName;
            dataGridViewUpLink.Columns["upUserData"].DataPropertyName = upLink.Columns[5].ColumnName;
            dataGridViewUpLink.Columns["upPowerOffset"].DataPropertyName = upLink.Columns[6].ColumnName;


            // DataPropertyName is set before DataSource so each grid column binds to its named
            // field.
            dataGridViewDownLink.DataSource = downLink;
            dataGridViewUpLink.DataSource = upLink;
        }

        private bool ValidateName(string amodTableName)
        {
            // A blank name returns true only if the user agrees to discard; callers then check for
            // the blank name themselves and stop.
            if (amodTableName == "")
            {
                DialogResult result = MessageBox.Show("The current name is blank.  Do you want to discard your changes?",
                    "Adaptive Modulation Name",
                    MessageBoxButtons.YesNo);
                if (result != DialogResult.Yes)
                    return false;
                return true;
            }

            // Rejects duplicates by exact match against the names in the combo box.
            if (_cmbAmodNames.Items.Contains(amodTableName))
            {
                MessageBox.Show("This name already exists.  Please enter a unique name for the Modulation Table.",
                    "Adaptive Modulation Name Error",
                    MessageBoxButtons.OK);
                return false;
            }
            if (amodTableName.Contains('\\'))
            {
                MessageBox.Show("Unable to use backslash '\\' character in table name.  Please enter a different table name.",
                    "Adaptive Modulation Name Error",
                    MessageBoxButtons.OK);
                return false;
            }
            return true;
        }


        private void ResetModes()
        {
            _btnNewAmod.Enabled = true;
            _btnRename.Enabled = true;
            _btnDelete.Enabled = true;
        }

        private void _cmbAmodNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the edits of the table being left before LoadFileData overwrites downLink and
            // upLink with the new selection.
            _AmodTables.UpdateTable(_LastSelectedTableName, downLink, upLink);
            LoadFileData();
            ResetModes();
        }

        private void _btnSave_Click(object sender, EventArgs e)
        {
            string amodTableName = _cmbAmodNames.Text;
            // A name already in the list is saved without validation; a new name must pass
            // ValidateName, and a blank name is never saved.
            bool bValid = _cmbAmodNames.Items.Contains(amodTableName) || ValidateName(amodTableName);
            if (!bValid || amodTableName == "")
                return;
            _AmodTables.UpdateTable(amodTableName, downLink, upLink);
            _AmodTables.SaveTable(amodTableName);
            ResetModes();
        }

        private void HandleNaming(bool bRename)
        {
            UserInputDlg dlg = new UserInputDlg();
            dlg.Title = bRename ? "Rename Table" : "Create New Table";
            dlg.Question = "New Table Name:";
            DialogResult dlgResult = dlg.ShowDialog();
            if (dlgResult != DialogResult.OK)
                return;
            _LastSelectedTableName = _cmbAmodNames.Text;
            string amodTableName = dlg.Input;
            // A blank name confirmed as a discard ends quietly; any other failed name reopens the
            // same prompt through the button handler, so the user is asked again until the name is
            // valid, blank or cancelled.
            bool bValid = ValidateName(amodTableName);
            if (bValid && amodTableName == "")
                return;
            else if (!bValid || amodTableName == "")
            {
                if (bRename)
                    _btnRename_Click(null, null);
                else
                    _btnNewAmod_Click(null, null);
                return;
            }
            try
            {
                if (bRename)
                {
                    // The rename is stored as (old, new); the old table is deleted and the new one
                    // is built from the grids' current data.
                    KeyValuePair<string, string> pair = new KeyValuePair<string, string>(_cmbAmodNames.Text, amodTableName);
                    _AmodTableNamesModified.Add(pair);
                    _AmodTables.DeleteTable(_cmbAmodNames.Text);
                    _cmbAmodNames.Items.Remove(_cmbAmodNames.Text);
                }
                // A new table starts as a copy of the downlink and uplink data shown in the grids.
                _AmodTables.AddTable(amodTableName, downLink, upLink);
                _cmbAmodNames.Items.Add(amodTableName);
                // In a DropDownList combo box, setting Text selects the matching item; the
                // last-selected name is then set to the new table for later write-backs.
                _cmbAmodNames.Text = amodTableName;
                _LastSelectedTableName = amodTableName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, bRename ? "Error trying to rename Table" : "Error trying to add new Table");
            }
        }

        private void _btnNewAmod_Click(object sender, EventArgs e)
        {
            HandleNaming(false);
        }

        private void _btnRename_Click(object sender, EventArgs e)
        {
            HandleNaming(true);
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            if (_cmbAmodNames.SelectedIndex < 0 || _cmbAmodNames.SelectedIndex >= _cmbAmodNames.Items.Count)
                return;
            // At least one table must remain so that its name can be offered as the replacement.
            if (_cmbAmodNames.Items.Count == 1)
            {
                MessageBox.Show("You must have at least one Table.",
                    "Deletion Warning");
                return;
            }
            DialogResult result = MessageBox.Show("Are you sure you want to delete this Adaptive Modulation Table?",
                "Delete Table",
                MessageBoxButtons.YesNo);

            if (result == DialogResult.No)
                return;

            string nameDeleted = _cmbAmodNames.SelectedItem.ToString();
            _cmbAmodNames.Items.RemoveAt(_cmbAmodNames.SelectedIndex);
            _AmodTables.DeleteTable(nameDeleted);

            // The Cancel button is removed, so the user must pick one of the remaining tables;
            // example: deleting a table when two others remain offers only those two names.
            UserListSelection uls = new UserListSelection(_AmodTables.TableNames(),
                "Assign transmitters/sectors and Links currently using '" + nameDeleted + "' to:", 0);
            uls.Text = "Select a new Adaptive Modulation Table";
            uls.RemoveCancelButton();
            uls.ShowDialog();
            string replacement = uls.GetSelectedString();

            KeyValuePair<string, string> pair = new KeyValuePair<string, string>(nameDeleted, replacement);
            _AmodTableNamesModified.Add(pair);
            // Reselects the first remaining name, which raises SelectedIndexChanged and loads that
            // table into the grids.
            _cmbAmodNames.SelectedIndex = 0;
        }

        private void _cmbAmodNames_Click(object sender, EventArgs e)
        {
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Keeps unsaved grid edits for the current table; the button's DialogResult of OK then
            // closes the dialog. The Cancel path calls neither method.
            _AmodTables.UpdateTable(_LastSelectedTableName, downLink, upLink);
            _AmodTables.SaveTables();
        }

        private void _btnCopyLink_Click(object sender, EventArgs e)
        {
            // The first argument is the source: on the Uplink tab uplink data is copied over
            // downlink, otherwise downlink over uplink, matching the button label set in
            // tabControl_SelectedIndexChanged.
            if (tabControl.SelectedTab != null && tabControl.SelectedTab.Text == "Uplink")
                _AmodTables.CopyDataTable(upLink, downLink);
            else
                _AmodTables.CopyDataTable(downLink, upLink);
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            _btnCopyDownToUp.Text = "Copy Downlink to Uplink";

            // Compares the tab's Text, so the tab captions set in InitializeComponent must stay
            // "Uplink" and "Downlink".
            if (tabControl.SelectedTab != null && tabControl.SelectedTab.Text == "Uplink")
                _btnCopyDownToUp.Text = "Copy Uplink to Downlink";
        }

        private void dataGridViewDownLink_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null)
                return;

            DataGridViewComboBoxCell cell = dataGridView.CurrentCell as DataGridViewComboBoxCell;

            // Sending F4 opens a combo box cell's list on the first click. Only
            // dataGridViewDownLink subscribes to this handler in InitializeComponent, so uplink
            // cells don't get this.
            if (cell != null && !cell.IsInEditMode)
                SendKeys.Send("{F4}");
        }


    }
}
