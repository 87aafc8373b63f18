/*
 * Lets the user pick where automatic placement gets its candidate sites: an existing group, a
 * candidates file, or the pole database. On Load, the dialog reads the stored paths and choices
 * from the AutoPlacement object, detokenizing the paths, and fills the controls. The OK handler
 * writes them back tokenized and sets candidateType. Two buttons run a snapper to write a
 * candidates file, and another turns that file into a new group and then switches the dialog to
 * group mode. CanConvertFileToGroup decides whether that button is enabled, and it is re-run
 * whenever the file path or new group name changes.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using AMeshModel;
using System.Windows.Forms;
using System.Text;
using ALLATIA.Geo;
using System.IO;
using ALLATIA.Util.Help;
//------------------------------------------------------------------------------
namespace AutoRouterPlacement
{
    public partial class SelectCandidateLocationsDlg : Form
    {
        /// <summary>
        /// Read on Load and written on OK; passed by ref to both snappers, so they can replace the
        /// reference held here.
        /// </summary>
        internal AutoPlacement the_auto_placement;
        /// <summary>
        /// Source of the template names, the isMultipoint flag, the raw data file name and the
        /// tower path used by this dialog.
        /// </summary>
        private AutoSelectionSetup ass;
        /// <summary>
        /// Detokenized on Load, passed by ref to runSnapper so it may be changed there, and
        /// tokenized back on OK.
        /// </summary>
        private String theStreetDir;
        /// <summary>
        /// Filled lazily on the first CanConvertFileToGroup call and never refreshed afterwards;
        /// groups created while the dialog is open are only known through cb_tx_group's items.
        /// </summary>
        private List<String> groupNames;
        /// <summary>
        /// Detokenized boundary path; both snapper buttons may change it, and OK stores it
        /// tokenized.
        /// </summary>
        public String boundingPoly = "";
        // --------------------------------------------------------------------
        //
        public SelectCandidateLocationsDlg(AutoSelectionSetup _ass, AutoPlacement ap)
        {
            the_auto_placement = ap;
            ass = _ass;
            InitializeComponent();
        }
        // --------------------------------------------------------------------
        //
        private void SelectCandidateLocationsDlg_Load(object sender, EventArgs e)
        {
            // Paths are stored in tokenized form, so they are expanded before display and use.
            boundingPoly = DataPath.Detoken(the_auto_placement.snap.boundaryFile);
            theStreetDir = DataPath.Detoken(the_auto_placement.snap.streetDir);
            textCollectorCandidates.Text =
                DataPath.Detoken(the_auto_placement.snap.candidatesFile);
            List<String> all = TransmitterLookup.GetAllGroupNames();
            // A remembered group that no longer exists falls back to "Master group", so the
            // SelectedItem assignment below has a name to look for.
            if (!all.Contains(the_auto_placement.selected_tx_group))
            {
                the_auto_placement.selected_tx_group = "Master group";
            }
            //将sectorTemplateNames放在下拉框里
            cb_template.Items.AddRange(ass.template_names.ToArray());

            cb_tx_group.Items.AddRange(all.ToArray());//将Tx. groups放在下拉框里

            // The stored index must be -1 or below the number of template names, or the ComboBox
            // assignment throws ArgumentOutOfRangeException.
            cb_template.SelectedIndex = the_auto_placement.selected_template;
            text_new_txgroup.Text = the_auto_placement.newTxGroupName;
            // Setting Checked fires the CheckedChanged handlers only when the value actually
            // changes, so the enabled states they set depend on this order and are overridden by
            // the lines at the end of this method.
            rb_create_from_file.Checked = the_auto_placement.CandidatesFromFile();
            rb_use_tx_group.Checked = the_auto_placement.CandidatesFromTxGroup();
            rb_use_pole_file.Checked = the_auto_placement.CandidatesFromPoleDatabase();
            cb_tx_group.SelectedItem = the_auto_placement.selected_tx_group;
            // Evaluated here because the TextChanged call fired by setting the candidates path ran
            // before the new group name was filled in.
            butCreateNewTxGroup.Enabled = CanConvertFileToGroup();
            // Called directly because no CheckedChanged event fires if the group radio was already
            // in the requested state.
            rb_use_tx_group_CheckedChanged(sender, e);
            SetContextAppropriateText();
            // These three lines have the last word on enabled state after Load, based only on
            // whether the candidates come from a group.
            cb_template.Enabled = !the_auto_placement.CandidatesFromTxGroup();
            cb_tx_group.Enabled = the_auto_placement.CandidatesFromTxGroup();
            gbPoleFile.Enabled = !the_auto_placement.CandidatesFromTxGroup();
        }
        // --------------------------------------------------------------------
        //
        private void SetContextAppropriateText()
        {
            // For example, with isMultipoint set, the title becomes "Hub Candidates for
            // Autoselection".
            String sectorType = ass.isMultipoint ? "Hub" : "Router";
            labelTemplate.Text = sectorType + " template for group and file creation:";
            rb_create_from_file.Text = "Use " + sectorType + "s from file:";
            labelNewGroup.Text = "New " + sectorType + " group name:";
            rb_use_tx_group.Text = "Use existing " + sectorType + " group:";
            Text = sectorType + " Candidates for Autoselection";
            labelCandidatesFile.Text = sectorType + " Candidates File:";
            butCreateNewTxGroup.Text = "Create new group using " + sectorType + " candidates file";
        }
        // --------------------------------------------------------------------
        //
        private void EnableCandidates(bool createFromFile)
        {
            // A single flag turns the file controls on and the group combo off, or the reverse.
            textCollectorCandidates.Enabled = createFromFile;
            butCreateCandidate.Enabled = createFromFile;
            but_browse_tx.Enabled = createFromFile;
            butPoleSnap.Enabled = createFromFile;
            cb_tx_group.Enabled = !createFromFile;
        }
        // --------------------------------------------------------------------
        // If button should be enabled, if parameters are appropriate
        public bool CanConvertFileToGroup()
        {
            // Cheap emptiness checks come first, and File.Exists touches the disk only when a path
            // is present.
            if (textCollectorCandidates.Text.Trim() == "") return false;
            if (!File.Exists(textCollectorCandidates.Text.Trim())) return false;
            if (text_new_txgroup.Text.Trim() == "") return false;
            if (groupNames == null)
            {
                groupNames = AMeshModel.TransmitterLookup.GetAllGroupNames();
            }
            // Comparison ignores case, so "north" clashes with an existing "North" and disables
            // the button.
            foreach (String n in groupNames)
                if (string.Compare(n, text_new_txgroup.Text.Trim(), true) == 0) return false;
            // Also checks the combo items, which pick up groups added by this dialog after
            // groupNames was cached.
            for (int i = 0; i < cb_tx_group.Items.Count; i++)
            {
                String str = cb_tx_group.Items[i].ToString();
                if (string.Compare(str, text_new_txgroup.Text.Trim(), true) == 0) return false;
            }
            return true;
        }
        // --------------------------------------------------------------------
        //
        private void text_new_txgroup_TextChanged(object sender, EventArgs e)
        {
            butCreateNewTxGroup.Enabled = CanConvertFileToGroup();
        }
        // --------------------------------------------------------------------
        //
        private void CreateNewTxGroupAction(
            Object obj
            )
        {
            // The as cast yields null both for a null argument and for any other type; either case
            // shows a message and creates nothing.
            TxGroupMaker me = obj as TxGroupMaker;
            if (me == null)
            {
                MessageBox.Show("Failed To create new tx group");
                return;
            }
            StringBuilder theCandidatesFile = me.bna_poly;
            StringBuilder nuGroupName = me.nu_group;
            int templateIndex = me.templateIndex;
            double rad = me.radius;
            double pc_ext = me.pc_extension;
            bool snap_to = me.snap_to;
            bool only_keep_snappers = me.only_keep_snappers;

            // Unpacks the maker's fields and passes them straight through, in the same order as
            // the constructor.
            TransmitterLookup.CreateNewTxGroupFromPoly(me.streetDir, theCandidatesFile, nuGroupName,
                templateIndex, rad, pc_ext, snap_to, only_keep_snappers);
        }
        // --------------------------------------------------------------------
        //
        public static void CreateNewTxGroupFromFile(String fileN, String groupN, int sectorTemplate)
        {
            // Builds the same kind of TxGroupMaker as the button handler but with a fixed street
            // directory string, then calls TransmitterLookup directly instead of going through
            // CreateNewTxGroupAction.
            StringBuilder whichPoly = new StringBuilder(fileN);
            StringBuilder newGroupName = new StringBuilder(groupN);
            StringBuilder theStreetDir = new StringBuilder("meansteet");
            TxGroupMaker action = new TxGroupMaker(theStreetDir, whichPoly, newGroupName,
                sectorTemplate, 1.0, 100.0, false, true);
            TransmitterLookup.CreateNewTxGroupFromPoly(
                action.streetDir, action.bna_poly, action.nu_group, action.templateIndex,
                action.radius, action.pc_extension, action.snap_to, action.only_keep_snappers);
        }
        // --------------------------------------------------------------------
        //
        private void butCreateNewTxGroup_Click(object sender, EventArgs e)
        {
            // Gives an explicit message for an empty name, whereas CanConvertFileToGroup below
            // returns silently for a blank or whitespace name, a missing file or a duplicate name.
            if (text_new_txgroup.Text != null)
                if (text_new_txgroup.Text.Length == 0)
                {
                    MessageBox.Show("Please enter a new TX Group name.", "Error creating a new TX Group.");
                    return;
                }
            if (!CanConvertFileToGroup()) return;
            List<LatLongPt> pts;
            ModelParameters.ReadLngLatFile(textCollectorCandidates.Text, out pts);
            StringBuilder whichPoly = new StringBuilder(textCollectorCandidates.Text);
            StringBuilder newGroupName = new StringBuilder(text_new_txgroup.Text);
            // Is -1 when no template is selected.
            int sectorTemplate = cb_template.SelectedIndex;
            double rad = 100.0;
            StringBuilder theStreetDir = new StringBuilder(this.theStreetDir);
            TxGroupMaker action = new TxGroupMaker(theStreetDir, whichPoly, newGroupName,
                sectorTemplate, 1.0, rad, false, true);
            // Runs synchronously on the UI thread, so the dialog waits until the group has been
            // created.
            CreateNewTxGroupAction(action);
            //关于点运用的系列：update下拉框；选择新建group；传group位置
            cb_tx_group.Items.Add(text_new_txgroup.Text);
            // Selecting the new group and checking the group radio switches the dialog to group
            // mode; the button is then disabled, since the name now appears in the combo and would
            // fail the duplicate check anyway.
            cb_tx_group.SelectedItem = text_new_txgroup.Text;
            rb_use_tx_group.Checked = true;
            rb_create_from_file.Checked = false;
            butCreateNewTxGroup.Enabled = false;
        }
        // --------------------------------------------------------------------
        // Back out settings
        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes; the button's DialogResult is OK, so the dialog closes
            // even after the missing-file message below.
            the_auto_placement.snap.boundaryFile = DataPath.Tokenize(boundingPoly);
            the_auto_placement.snap.streetDir = DataPath.Tokenize(theStreetDir);
            the_auto_placement.snap.candidatesFile = DataPath.Tokenize(textCollectorCandidates.Text);
            // All three radios sit directly on the form, so at most one is checked; if none is
            // checked, candidateType keeps its previous value.
            if (rb_use_tx_group.Checked)
                the_auto_placement.candidateType = CandidateType.Group;
            if (rb_create_from_file.Checked)
                the_auto_placement.candidateType = CandidateType.File;
            if (rb_use_pole_file.Checked)
                the_auto_placement.candidateType = CandidateType.PoleDatabase;
            the_auto_placement.selected_template = cb_template.SelectedIndex;
            // Null when no group is selected.
            the_auto_placement.selected_tx_group = (String)cb_tx_group.SelectedItem;
            the_auto_placement.newTxGroupName = text_new_txgroup.Text;
            //error checking
            if (the_auto_placement.CandidatesFromFile() && (!File.Exists(textCollectorCandidates.Text)))
            {
                MessageBox.Show("The file " + textCollectorCandidates.Text + " doesn't exist.");
            }
        }
        // --------------------------------------------------------------------
        //
        private void butCreateCandidate_Click(object sender, EventArgs e)
        {
            // The selected template's Height is passed to the snapper as the building height.
            String raw_df = ass.rawFileName;
            int secTemplate = cb_template.SelectedIndex;
            TowerTemplate tt = CalculateRouterToDevice.GetSectorTemplate(secTemplate);
            double buildingHeight = tt.Height;
            String cand = textCollectorCandidates.Text;
            bool res = RepeaterSnap.runSnapper(ref the_auto_placement, ref boundingPoly, 
                ref cand, ref theStreetDir, raw_df, buildingHeight);
            // Only a successful run updates the path box, but boundingPoly and theStreetDir are
            // passed by ref and may change either way.
            if (res) textCollectorCandidates.Text = cand;
            butCreateNewTxGroup.Enabled = CanConvertFileToGroup();
        }
        // --------------------------------------------------------------------
        //
        private void OpenFD(ref TextBox tb)
        {
            // Starts from the current path if there is one, otherwise from an empty name in the
            // project directory; cancelling leaves the box unchanged.
            if (tb.Text.Trim().Length != 0)
            {
                openFileDialog1.FileName = tb.Text.Trim();
            }
            else
            {
                openFileDialog1.InitialDirectory = DataPath.GetProjectDir();
                openFileDialog1.FileName = "";
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tb.Text = openFileDialog1.FileName;
            }
        }
        // --------------------------------------------------------------------
        //
        private void but_browse_tx_Click(object sender, EventArgs e)
        {
            OpenFD(ref textCollectorCandidates);
        }
        // --------------------------------------------------------------------
        //
        private void SaveFD(ref TextBox tb)
        {
            // Same pattern as OpenFD, but with the save dialog.
            if (tb.Text.Trim().Length != 0)
            {
                saveFileDialog1.FileName = tb.Text.Trim();
            }
            else
            {
                saveFileDialog1.InitialDirectory = DataPath.GetProjectDir();
                saveFileDialog1.FileName = "";
            }
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tb.Text = saveFileDialog1.FileName;
            }
        }
        // --------------------------------------------------------------------
        //
        private void rb_use_tx_group_CheckedChanged(object sender, EventArgs e)
        {
            // The group combo is usable only in group mode, and the template choice only outside
            // it.
            cb_tx_group.Enabled = rb_use_tx_group.Checked;
            cb_template.Enabled = !rb_use_tx_group.Checked;
        }
        // --------------------------------------------------------------------
        //
        private void textCollectorCandidates_TextChanged(object sender, EventArgs e)
        {
            butCreateNewTxGroup.Enabled = CanConvertFileToGroup();
        }
        // --------------------------------------------------------------------
        //
        private void butPoleSnap_Click(object sender, EventArgs e)
        {
            // Reads the boundary from the stored snap settings, not from boundingPoly, so a
            // boundary changed by the other snapper reaches this button only after it is stored
            // there.
            String theBboundingPoly = DataPath.Detoken(the_auto_placement.snap.boundaryFile);
            String outputFilename = textCollectorCandidates.Text;
            bool template_uses_buildingHeight = 
                CalculateRouterToDevice.DoesTemplateUseBuldingHeight(cb_template.SelectedIndex);
            bool success = CreateRoutersFromTowerDB.runTowerSnapper(ref the_auto_placement, 
                ref theBboundingPoly, ref outputFilename, ass.towerPath, template_uses_buildingHeight);
            if (success)
            {
                // On success, the new boundary is kept both in the snap settings and in the field,
                // so OK writes back the same value.
                the_auto_placement.snap.boundaryFile = DataPath.Tokenize(theBboundingPoly);
                boundingPoly = theBboundingPoly;
                textCollectorCandidates.Text = outputFilename;
            }
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            // Opens help at the topic keyed by this dialog's name.
            CSharpHelpEngine.openHelpContents("SelectCandidateLocationsDlg");
        }

        private void cb_tx_group_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The template and pole/file panel are enabled for either pole or file mode, with the
        /// group combo turned off, so the two radios share one rule.
        /// </summary>
        private void rb_use_pole_file_CheckedChanged(object sender, EventArgs e)
        {
            bool val = rb_use_pole_file.Checked || rb_create_from_file.Checked;
            cb_template.Enabled = val;
            cb_tx_group.Enabled = !val;
            gbPoleFile.Enabled = val;
        }

        /// <summary>
        /// The file controls follow the file radio, then the shared rule is applied so the template
        /// and group controls stay consistent.
        /// </summary>
        private void rb_create_from_file_CheckedChanged(object sender, EventArgs e)
        {
            gbFile.Enabled = rb_create_from_file.Checked;
            rb_use_pole_file_CheckedChanged(sender, e);
        }
    }
}
