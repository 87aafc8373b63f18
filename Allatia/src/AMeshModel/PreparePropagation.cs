/*
 * Lets the user choose how path loss between routers and small cells or meters is computed, and
 * writes most choices straight into the caller's ModelParameters. Load copies model settings into
 * the controls, binds the area study headers, and then checks the selected transmitter group
 * against the study's transmitter names once. Changing either selection reruns that check, which
 * can switch the group without asking. The save buttons copy control values into fields that the
 * caller reads through the internal getters. Static helpers compare a group's active sectors with
 * a study file's transmitter names and find a matching group.
 */
using allatia.mxxHeader;
using ALLATIA.Util.Help;
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace AMeshModel
{
    /// <summary>
    /// Edits from the study selection, the consistency check and an accepted propagation model
    /// dialog go into the shared model at once. Cancelling this dialog does not undo them.
    /// </summary>
    public class PreparePropagation : Form
    {
        int oldsel = -1;
        /// <summary>
        /// Cleared on every Load and set only by button1_Click, just before the shared save handler
        /// runs.
        /// </summary>
        public bool ForceRecalc;
        bool useFortran;
        bool getTMDirect;
        double StudySpacing;
        int propgroup;
        string selected_tx_group;
        double maxRange;
        /// <summary>
        /// Repeater setting captured at Load. On save it is written back unchanged when repeaters
        /// are disabled.
        /// </summary>
        bool tempUseRep;
        bool enableRep = true;
        private ModelParameters model;
        MeterTypeList meterTypes;
        int originalPropGroup = -99;
        bool dontShowlegayButtons;
        /// <summary>
        /// Starts false and is written only by CacheSetOnClosing during a save, and then only if
        /// the propagation group changed.
        /// </summary>
        public bool shouldDeleteAndReloadMemoryToBeCached;
        /// <summary>
        /// Starts true, so consistency checks raised while Load fills the controls are ignored.
        /// Load clears it just before its own check.
        /// </summary>
        bool INSTARTUP = true;
        bool allowCacheDel;
        /// <summary>
        /// May be null when passed in. butMMProp_Click then creates one after the first accepted
        /// model change.
        /// </summary>
        ManagedPropagation propMan = null;
        private IContainer components;
        private Button butSaveSettings;
        private GroupBox groupBox1;
        private Button buttCan;
        private Button butOK;
        private OpenFileDialog openFileDialog1;
        private GroupBox groupBox3;
        private ComboBox cb_tx_group;
        private NumericUpDown numMaxRange;
        private Label label6;
        private Label label7;
        private Button butRepProp;
        private CheckBox cx_useRepeaterPropSettings;
        private Label label2;
        private ComboBox cb_MXX;
        private GroupBox groupBox2;
        private Button butMMProp;
        private Button butGroupTest;
        private Button butHelp;
        private Button butForce;
        private Label labelMMProp;
        private RadioButton _rbtnP2P;
        private RadioButton _rbtnAreaStudy;
        private Button butClearPropagationCache;
        bool enableGroupSelection = true;
        /// <summary>
        /// Read only at the end of Load, so it takes effect only if set before the dialog is shown.
        /// </summary>
        public bool EnableGroupSelection { get => enableGroupSelection; set => enableGroupSelection = value; }

        /// <summary>
        /// model must be non-null with its propagation settings in place, because propGroup is read
        /// here. The other fields are only used from Load onward, so assigning them after
        /// InitializeComponent is enough.
        /// </summary>
        public PreparePropagation(ManagedPropagation _propMan, ModelParameters _model, bool RepeaterIsEnabled, bool _dontShowlegayButtons, bool AllowCacheDel)
        {
            dontShowlegayButtons = _dontShowlegayButtons;
            this.model = _model;
            this.originalPropGroup = model.propagate.propGroup;
            InitializeComponent();
            enableRep = RepeaterIsEnabled;
            propMan = _propMan;
            allowCacheDel = AllowCacheDel;
        }

        /// <summary>
        /// These getters return what butOK_Click stored. Before a save they hold the field defaults
        /// (null, false or 0).
        /// </summary>
        internal string GetSelectedTXGroup() { return selected_tx_group; }
        internal bool GetUseFortran() { return useFortran; }

        internal int GetPropGroup() { return propgroup; }

        internal double GetStudySpacing() { return StudySpacing; }

        internal double GetSectorRange() { return maxRange; }


        internal bool GetTMDirect() { return getTMDirect; }

        /// <summary>
        /// Builds one MxxHeader per study file and binds them so the combo shows StudyName and
        /// holds FileName. It selects the entry whose path equals the model's path ignoring case,
        /// so "A.MXX" matches "a.mxx".
        /// </summary>
        internal bool SetupMXXComboBox(ref ComboBox mxxComboBox)
        {
            if (model.getMxxHeader() == null) model.Reset();
            string[] mxxs = ModelParameters.getMxxFiles();
            int currentFile = -1;
            ArrayList list = new ArrayList();
            for (int i = 0; i < mxxs.Length; i++)
            {
                MxxHeader ap = new MxxHeader(mxxs[i]);
                list.Add(ap);
                string mymxx = model.getMxxPath();
                if (ap.FileName.ToLower() == mymxx.ToLower()) currentFile = i;
            }
            // If the model's current study file is not in the list, the first file becomes the
            // model's study. Binding the list and setting SelectedIndex raises
            // cb_MXX_SelectedIndexChanged, which writes the path into the model again.
            if (currentFile < 0 && mxxs.Length > 0)
            { model.setMxxPath(mxxs[0]); currentFile = 0; }
            // With no study files the combo box is left unbound and its selection unchanged.
            if (mxxs.Length > 0)
            {
                mxxComboBox.DataSource = list;
                mxxComboBox.DisplayMember = "StudyName";
                mxxComboBox.ValueMember = "FileName";
                mxxComboBox.SelectedIndex = currentFile;
            }
            // Returns false only when a second reset still yields no header. The combo box may
            // already be bound at that point.
            if (model.getMxxHeader() == null) // bad mxx file
            {
                model.Reset();
                
                if (model.getMxxHeader() == null)
                {
                    MessageBox.Show("Error reading Mxx file: " + model.getMxxPath() + "\n Please run the area study.");
                    return false;
                }
            };
            return true;
        }

        /// <summary>
        /// Called at Load and again after an accepted propagation model change, so the button
        /// follows the current prop_model.
        /// </summary>
        private void EnableCacheClear()
        {
            // The cache reset is offered only with a path manager, permission from the caller, and
            // the FromExternal model.
            butClearPropagationCache.Enabled = 
                model.pathManager != null && 
                allowCacheDel && 
                model.propagate.prop_model == Propagation.propModel.FromExternal;
            butClearPropagationCache.Visible =
                model.pathManager != null &&
                allowCacheDel &&
                model.propagate.prop_model == Propagation.propModel.FromExternal;
        }

        /// <summary>
        /// Order matters here: the controls are filled while INSTARTUP suppresses checks, the study
        /// header is reloaded if needed, and only then is the single group check run.
        /// </summary>
        private void PreparePropagation_Load(object sender, EventArgs e)
        {
            INSTARTUP = true;

            labelMMProp.Text = model.propagate.PropName;
            ForceRecalc = false;

            tempUseRep = model.repeaterProp.useRepeaterPropagation;
            // Setting Checked raises ch_useDirectLookup_CheckedChanged. The next two lines repeat
            // its enabling so the state is set even when Checked does not change.
            _rbtnP2P.Checked = model.propagate.getTMDirect;
            // The value must lie between 0.01 and the control's maximum (100 by default), or
            // assigning Value throws.
            numMaxRange.Value = (decimal)model.propagate.initial_sector_range;
            cb_tx_group.Enabled = _rbtnP2P.Checked;
            numMaxRange.Enabled = _rbtnP2P.Checked;

            List<string> groupNames = TransmitterLookup.GetAllGroupNames();
            cb_tx_group.Items.AddRange(groupNames.ToArray());
            // If the saved group is null or not in the list, SelectedIndex stays -1 and the first
            // group is chosen instead. With no groups the combo box stays empty.
            cb_tx_group.SelectedItem = model.propagate.selected_tx_group;
            if (cb_tx_group.SelectedIndex < 0 && groupNames.Count > 0)
                cb_tx_group.SelectedItem = groupNames[0];

            // Two reload attempts are made. If the header is still missing, the dialog falls back
            // to point-to-point and disables the study choice.
            if (model.getMxxHeader() == null)
            {
                model.UsingMxxFiles = true;
                model.Reset();
            }
            if (model.getMxxHeader() == null)
            { model.UsingMxxFiles = true; model.Reset(); } // try reload mxxs again
            if (model.getMxxHeader() == null) // bad mxx file
            { model.UsingMxxFiles = false; _rbtnP2P.Checked = true; cb_MXX.Enabled = false; _rbtnAreaStudy.Enabled = false;}
            else
            {
                SetupMXXComboBox(ref cb_MXX);
            }

            // With repeaters disabled, the checkbox and its button are hidden as well as disabled,
            // and the checkbox is forced off. tempUseRep keeps the real setting for saving.
            cx_useRepeaterPropSettings.Enabled = enableRep;
            if (!enableRep)
            {
                butRepProp.Enabled = false;
                cx_useRepeaterPropSettings.Checked = false;
                butRepProp.Visible = false;
                cx_useRepeaterPropSettings.Visible = false;
            }
            else
            {
                // The settings button is enabled only while the checkbox is on.
                // cx_useRepeaterPropSettings_CheckedChanged keeps that in step afterwards.
                cx_useRepeaterPropSettings.Checked = model.repeaterProp.useRepeaterPropagation;
                butRepProp.Enabled = model.repeaterProp.useRepeaterPropagation;
            }

            // Only the Save, Cancel, Help and cache buttons remain visible.
            if (dontShowlegayButtons)
            {
                butOK.Visible = false;
                butForce.Visible = false;
                // The hidden buttons share one row, so the form shrinks by one button height.
                Size = new Size(Size.Width, Size.Height - butOK.Size.Height);
            }
            INSTARTUP = false;
            // Passing false means a message appears only when the group and study differ, or the
            // group may be switched without asking.
            GroupTestAgainstStudy(false);

            EnableCacheClear();

            // This overrides the enabled state set from the radio button earlier in Load.
            cb_tx_group.Enabled = model.UsingMxxFiles || EnableGroupSelection;
        }

        private void CacheSetOnClosing()
        {
            // originalPropGroup is captured in the constructor, before any edits. If the group is
            // unchanged the flag keeps whatever value it already had. If it changed, the flag
            // becomes true only for the FromExternal model and false otherwise.
            if (originalPropGroup != model.propagate.propGroup)
                this.shouldDeleteAndReloadMemoryToBeCached =
                model.propagate.prop_model == Propagation.propModel.FromExternal ? true : false;
        }

        /// <summary>
        /// Shared by Save, Save and Calculate, and by Save and Force through button1_Click. Each of
        /// these buttons has a DialogResult, so the dialog closes with OK or Yes after this handler
        /// runs.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            // With repeaters disabled, Load forces the checkbox off. The setting read at load time
            // is written back instead, so saving does not turn repeater propagation off.
            model.repeaterProp.useRepeaterPropagation = enableRep ? cx_useRepeaterPropSettings.Checked : tempUseRep;

            getTMDirect = _rbtnP2P.Checked;

            // NumericUpDown holds a decimal with two places, so for example 12.50 is stored as
            // 12.5.
            maxRange = (double) numMaxRange.Value;

            // model.selectedTxGroup is updated only for a real selection. The fallbacks set only
            // the value returned by GetSelectedTXGroup.
            if (cb_tx_group.SelectedIndex >= 0)
            {
                selected_tx_group = (string)cb_tx_group.SelectedItem;
                model.selectedTxGroup = selected_tx_group;
            }
            else if (cb_tx_group.Items.Count > 0)
            {
                selected_tx_group = (string)cb_tx_group.Items[0];
            }
            else
                selected_tx_group = "Master group";
            // Runs last, after the selections are stored, so the cache flag reflects the group as
            // it stands at save time.
            CacheSetOnClosing();
        }

        /// <summary>
        /// Reads the whole file at once. Each line becomes one Edgez when ParseCSV accepts it, so a
        /// file with a header line gives one fewer entry if that line fails to parse.
        /// </summary>
        internal List<Edgez> getListEdges(string filename)
        {
            List<Edgez> retVal = new List<Edgez>();
            // A missing file gives an empty list. Lines that ParseCSV rejects are skipped.
            if (!File.Exists(filename)) return retVal;
            string[] lines = File.ReadAllLines(filename);
            Edgez ez;
            foreach (string line in lines)
            {
                ez = new Edgez();
                if (ez.ParseCSV(line))
                    retVal.Add(ez);
            }

            return retVal;
        }

        /// <summary>
        /// Wired to both radio buttons, so one switch raises it twice. Both calls give the same
        /// result because only _rbtnP2P is read. Load later overrides the group combo's enabled
        /// state.
        /// </summary>
        private void ch_useDirectLookup_CheckedChanged(object sender, EventArgs e)
        {
            cb_tx_group.Enabled = _rbtnP2P.Checked;
            numMaxRange.Enabled = _rbtnP2P.Checked;
            cb_MXX.Enabled = !_rbtnP2P.Checked;
        }



        /// <summary>
        /// Items are the bound MxxHeader objects, so the as-cast skips anything else. The chosen
        /// study's path goes into the model before the group is rechecked against it.
        /// </summary>
        private void cb_MXX_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_MXX.SelectedItem != null)
            {
                MxxHeader st = cb_MXX.SelectedItem as MxxHeader;
                if (st != null)
                {
                    model.setMxxPath(st.FileName);
                    GroupTestAgainstStudy(false);
                }
            }

        }

        /// <summary>
        /// During Load this returns at once because INSTARTUP is set. Afterwards it is also reached
        /// when GroupTestAgainstStudy itself changes the selection.
        /// </summary>
        private void cb_tx_group_SelectedIndexChanged(object sender, EventArgs e)
        {
            GroupTestAgainstStudy(false);
        }


        private void cx_useRepeaterPropSettings_CheckedChanged(object sender, EventArgs e)
        {
            butRepProp.Enabled = cx_useRepeaterPropSettings.Checked;
        }

        private void butMMProp_Click(object sender, EventArgs e)
        {
            // Edits are made on a clone, so cancelling leaves model.propagate untouched. The label
            // is refreshed either way.
            Propagation ShowProp = model.propagate.ClonePropagation();
            // The clone gets the model's current frequency before being shown, so the editor works
            // with it.
            ShowProp.setFrequency(model.frequency);

            var propogationForm = new PropagationForm(ShowProp);
            if (propogationForm.ShowDialog() == DialogResult.OK)       //get new propagation 
            {
                model.propagate = propogationForm.propagate;
                if (propMan != null)
                {
                    // An existing manager is reset against the newly accepted propagation instead
                    // of being replaced.
                    propMan.ResetManagedPropagation(model, model.propagate, false);
                }
                else
                    propMan = new ManagedPropagation(this.model);

                EnableCacheClear();
            }
            labelMMProp.Text = model.propagate.PropName;
        }

        /// <summary>
        /// Any exception from building or showing the repeater dialog is reported in a message box
        /// and goes no further.
        /// </summary>
        private void butRepProp_Click(object sender, EventArgs e)
        {
            try
            {
                var repeaterPropogationForm = new repeaterPropagation(model);
                repeaterPropogationForm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("preparepropagation");
        }

        /// <summary>
        /// Returns an empty list when the file does not exist. That list then matches only a group
        /// with no active sectors.
        /// </summary>
        internal static List<string> GetTxNamesFromMxxFile(string mxxFile)
        {
            List<string> txNames = new List<string>();
            if (File.Exists(mxxFile))
            {
                MxxHeader header = new MxxHeader(mxxFile);
                // Transmitter indices start at 1 and run through Count inclusive.
                for (short i = 1; i <= header.Transmitters.Count; i++)
                {
                    txNames.Add(header.Transmitters.getTxName(i));
                }
            }
            return txNames;
        }

        private void butGroupTest_Click(object sender, EventArgs e)
        {
            GroupTestAgainstStudy(true);
        }

        private static bool TestGroupAgainstTxNames(List<string> txNames, string groupName)
        {
            // Match rule: the counts must be equal. For example, three study names against a group
            // with four active sectors fails before any sorting.
            List<string> actNames = TransmitterLookup.GetActiveSectorListForGroup(groupName);
            if (actNames.Count != txNames.Count) return false;
            // Both lists are sorted in place, so the caller's txNames comes back reordered. Counts
            // must match first, and then names match pairwise ignoring case, so {"B","a"} equals
            // {"A","b"}, and a repeated name must repeat equally often in both.
            txNames.Sort();
            actNames.Sort();
            for (int k = 0; k < actNames.Count; k++)
                if (!String.Equals(txNames[k], actNames[k], StringComparison.OrdinalIgnoreCase)) return false;
            return true;
        }

        /// <summary>
        /// Every group name from TransmitterLookup is tested, and the candidates keep that order.
        /// Contains compares bestGuess case-sensitively, unlike the final comparisons in the Verify
        /// methods.
        /// </summary>
        internal static string GetCorrectedGroupForMxxFile(ModelParameters model, string bestGuess)
        {
            List<string> txNames = GetTxNamesFromMxxFile(model.getMxxPath());
            List<string> groupNames = TransmitterLookup.GetAllGroupNames();
            List<string> possibleGroups = new List<string>();
            foreach (string candidate in groupNames)
                if (TestGroupAgainstTxNames(txNames, candidate))
                    possibleGroups.Add(candidate);
            string txGroup = "";
            // bestGuess is kept whenever it matches the study. An empty string means no group
            // holds exactly the study's transmitters.
            if (possibleGroups.Contains(bestGuess))
                txGroup = bestGuess;
            else if (possibleGroups.Count > 1)
                txGroup = possibleGroups[1];
            else if (possibleGroups.Count > 0)
                txGroup = possibleGroups[0];
            return txGroup;
        }

        internal static bool VerifyConsistency(ModelParameters model)
        {
            // True when the group matching the study equals the current group, ignoring case. With
            // no matching group this is false unless the current group is empty.
            string newName = GetCorrectedGroupForMxxFile(model, model.propagate.selected_tx_group);
            return (String.Equals(newName, model.propagate.selected_tx_group, StringComparison.OrdinalIgnoreCase));
        }

        internal static bool VerifyConsitency(ModelParameters model, out string newGroupNameForMXXFile)
        {
            // Same test as VerifyConsistency, also returning the group to switch to, or an empty
            // string when none matches.
            newGroupNameForMXXFile = GetCorrectedGroupForMxxFile(model, model.propagate.selected_tx_group);
            return (String.Equals(newGroupNameForMXXFile, model.propagate.selected_tx_group, StringComparison.OrdinalIgnoreCase));
        }
        //ok is true to put up a message and possibly change the selected txgroup
        private void GroupTestAgainstStudy(bool bShowMsgIfOK)
        {
            // Load sets the group and study selections, which raises the SelectedIndexChanged
            // handlers that call this method. The flag keeps the check from running, and from
            // changing the model or showing a message, until Load has finished. Load then runs it
            // once itself.
            if (INSTARTUP) return;

            // With no selection the previous value of selected_tx_group is used, which is null
            // before any save or check has set it.
            if (cb_tx_group.SelectedIndex >= 0)
                selected_tx_group = (string)cb_tx_group.SelectedItem;

            // Fetched before txNames is sorted. This list is used unsorted only for the difference
            // report below.
            List<string> grpNames = TransmitterLookup.GetActiveSectorListForGroup(selected_tx_group);

            // Without area study files there is nothing to compare against. The chosen group is
            // written into the model, the model is rebuilt and any in-memory path cache is
            // dropped.
            if (!model.UsingMxxFiles)
            {
                // cb_tx_group.Text is used here. For this drop-down list that is the selected
                // name, or empty when nothing is selected.
                model.selectedTxGroup = cb_tx_group.Text;
                model.propagate.selected_tx_group = cb_tx_group.Text;
                model.SetupTxGroupToUse(model.propagate.selected_tx_group);
                model.InitTxDataList(true);
                model.Reset();
                if (model.pathManager != null)
                    model.pathManager.DeleteCacheInMemoryAndReset_theCache();
                return;
            }
            // The study's names are read fresh on each check. TestGroupAgainstTxNames then sorts
            // this list in place.
            List<string> txNames = GetTxNamesFromMxxFile(model.getMxxPath());

            if (TestGroupAgainstTxNames(txNames, selected_tx_group))
            {
                if (bShowMsgIfOK)
                    MessageBox.Show("Sectors/Routers Consistency Checked OK");
                return;
            }
            // Only reached when the selected group does not match. The selected group is passed as
            // the preferred answer.
            string bestGroup = GetCorrectedGroupForMxxFile(model, selected_tx_group);
            // On an automatic check (bShowMsgIfOK false), d stays Yes, so the group switches
            // without asking. Setting SelectedItem raises cb_tx_group_SelectedIndexChanged, which
            // runs this check again against the new group.
            if (bestGroup != "" && !String.Equals(bestGroup,selected_tx_group, StringComparison.OrdinalIgnoreCase))
            {
                DialogResult d = DialogResult.Yes;
                if (bShowMsgIfOK) d = MessageBox.Show("You need to change txgroups to be consistent with selected txfile!\n" +
                    "Are you sure you want to switch to group" + bestGroup, "Query", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (d == DialogResult.Yes)
                {
                    selected_tx_group = bestGroup;
                    cb_tx_group.SelectedItem = selected_tx_group;
                    return;
                }
            }
            // The differences use case-sensitive Contains. A name that differs only in case, such
            // as "Tx1" and "TX1", appears in both excess lists.
            List<string> inGrpsNotPred = new List<string>();
            foreach (string grp in grpNames)
                if (!txNames.Contains(grp))
                    inGrpsNotPred.Add(grp);
            List<string> inPredNotGrps = new List<string>();
            foreach (string pred in txNames)
                if (!grpNames.Contains(pred))
                    inPredNotGrps.Add(pred);
            
            string msgAns = "Sectors/routers from Txgroup are consistent with area study.";
            if (inGrpsNotPred.Count > 0 || inPredNotGrps.Count > 0)
            {
                // Counts are complete, but at most 32 names of each kind are listed. With 40
                // excess sectors the message says 40 and names 32.
                msgAns = "Excess sectors in Txgroup: " + inGrpsNotPred.Count.ToString() + "\n";
                for (int k = 0; k < Math.Min(32, inGrpsNotPred.Count); k++)
                    msgAns += inGrpsNotPred[k] + " ";
                msgAns += "\nExcess sectors in area study: " + inPredNotGrps.Count.ToString() + "\n";
                for (int k = 0; k < Math.Min(32, inPredNotGrps.Count); k++)
                    msgAns += inPredNotGrps[k] + " ";
            }
            // An explicit test always reports. An automatic check only reports when the lists
            // differ.
            if (bShowMsgIfOK)
                MessageBox.Show(msgAns, "Sectors/Routers Consistency Check");
            else if (inGrpsNotPred.Count > 0 || inPredNotGrps.Count > 0)
                MessageBox.Show(msgAns, "Sectors/Routers Consistency Check");

        }


        /// <summary>
        /// Handler for the Save and Force button. Its DialogResult is Yes, the same as the
        /// calculate button, so the caller can tell the two apart only by ForceRecalc.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Set before delegating so the caller sees it once the dialog closes with Yes.
            ForceRecalc = true;
            butOK_Click(sender, e);
        }

        /// <summary>
        /// Deletes cache files through the model's path manager. The button is shown only when
        /// EnableCacheClear's conditions held at its last call.
        /// </summary>
        private void butClearPropagationCache_Click(object sender, EventArgs e)
        {
            if (model.pathManager == null) return;

            model.pathManager.DeleteAllCacheFiles();
        }

        /// <summary>
        /// components is never assigned here, so in this form only the base disposal does any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.butSaveSettings = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelMMProp = new System.Windows.Forms.Label();
            this.butMMProp = new System.Windows.Forms.Button();
            this.butRepProp = new System.Windows.Forms.Button();
            this.cx_useRepeaterPropSettings = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._rbtnP2P = new System.Windows.Forms.RadioButton();
            this.butGroupTest = new System.Windows.Forms.Button();
            this._rbtnAreaStudy = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_MXX = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_tx_group = new System.Windows.Forms.ComboBox();
            this.numMaxRange = new System.Windows.Forms.NumericUpDown();
            this.buttCan = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.butHelp = new System.Windows.Forms.Button();
            this.butForce = new System.Windows.Forms.Button();
            this.butClearPropagationCache = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRange)).BeginInit();
            this.SuspendLayout();
            // 
            // butSaveSettings
            // 
            this.butSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSaveSettings.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butSaveSettings.Location = new System.Drawing.Point(264, 355);
            this.butSaveSettings.Name = "butSaveSettings";
            this.butSaveSettings.Size = new System.Drawing.Size(68, 26);
            this.butSaveSettings.TabIndex = 4;
            this.butSaveSettings.Text = " Save";
            this.butSaveSettings.UseVisualStyleBackColor = true;
            this.butSaveSettings.Click += new System.EventHandler(this.butOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.butRepProp);
            this.groupBox1.Controls.Add(this.cx_useRepeaterPropSettings);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(501, 305);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Propagation Calculation Parameters";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.labelMMProp);
            this.groupBox2.Controls.Add(this.butMMProp);
            this.groupBox2.Location = new System.Drawing.Point(6, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(489, 52);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Small Cell/Meter to Small Cell/Meter Pathloss Calculation";
            // 
            // labelMMProp
            // 
            this.labelMMProp.AutoSize = true;
            this.labelMMProp.Location = new System.Drawing.Point(243, 24);
            this.labelMMProp.Name = "labelMMProp";
            this.labelMMProp.Size = new System.Drawing.Size(117, 13);
            this.labelMMProp.TabIndex = 1;
            this.labelMMProp.Text = "propagation type in use";
            // 
            // butMMProp
            // 
            this.butMMProp.Location = new System.Drawing.Point(9, 19);
            this.butMMProp.Name = "butMMProp";
            this.butMMProp.Size = new System.Drawing.Size(217, 23);
            this.butMMProp.TabIndex = 0;
            this.butMMProp.Text = "Propagation Model Details...";
            this.butMMProp.UseVisualStyleBackColor = true;
            this.butMMProp.Click += new System.EventHandler(this.butMMProp_Click);
            // 
            // butRepProp
            // 
            this.butRepProp.Location = new System.Drawing.Point(293, 273);
            this.butRepProp.Name = "butRepProp";
            this.butRepProp.Size = new System.Drawing.Size(202, 23);
            this.butRepProp.TabIndex = 3;
            this.butRepProp.Text = "Repeater Propagation Settings...\r\n";
            this.butRepProp.UseVisualStyleBackColor = true;
            this.butRepProp.Click += new System.EventHandler(this.butRepProp_Click);
            // 
            // cx_useRepeaterPropSettings
            // 
            this.cx_useRepeaterPropSettings.AutoSize = true;
            this.cx_useRepeaterPropSettings.Location = new System.Drawing.Point(6, 277);
            this.cx_useRepeaterPropSettings.Name = "cx_useRepeaterPropSettings";
            this.cx_useRepeaterPropSettings.Size = new System.Drawing.Size(240, 17);
            this.cx_useRepeaterPropSettings.TabIndex = 2;
            this.cx_useRepeaterPropSettings.Text = "Use specialized repeater propagation settings";
            this.cx_useRepeaterPropSettings.UseVisualStyleBackColor = true;
            this.cx_useRepeaterPropSettings.CheckedChanged += new System.EventHandler(this.cx_useRepeaterPropSettings_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this._rbtnP2P);
            this.groupBox3.Controls.Add(this.butGroupTest);
            this.groupBox3.Controls.Add(this._rbtnAreaStudy);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.cb_MXX);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.cb_tx_group);
            this.groupBox3.Controls.Add(this.numMaxRange);
            this.groupBox3.Location = new System.Drawing.Point(6, 77);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(489, 190);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Router to Small Cell/Meter Pathloss calculation";
            // 
            // _rbtnP2P
            // 
            this._rbtnP2P.AutoSize = true;
            this._rbtnP2P.Location = new System.Drawing.Point(6, 77);
            this._rbtnP2P.Name = "_rbtnP2P";
            this._rbtnP2P.Size = new System.Drawing.Size(295, 17);
            this._rbtnP2P.TabIndex = 3;
            this._rbtnP2P.Text = "Use point-to-point pathloss for router small cell/meter links";
            this._rbtnP2P.UseVisualStyleBackColor = true;
            this._rbtnP2P.CheckedChanged += new System.EventHandler(this.ch_useDirectLookup_CheckedChanged);
            // 
            // butGroupTest
            // 
            this.butGroupTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butGroupTest.Location = new System.Drawing.Point(6, 161);
            this.butGroupTest.Name = "butGroupTest";
            this.butGroupTest.Size = new System.Drawing.Size(192, 23);
            this.butGroupTest.TabIndex = 8;
            this.butGroupTest.Text = "Test Group against Area Study";
            this.butGroupTest.UseVisualStyleBackColor = true;
            this.butGroupTest.Click += new System.EventHandler(this.butGroupTest_Click);
            // 
            // _rbtnAreaStudy
            // 
            this._rbtnAreaStudy.AutoSize = true;
            this._rbtnAreaStudy.Checked = true;
            this._rbtnAreaStudy.Location = new System.Drawing.Point(6, 19);
            this._rbtnAreaStudy.Name = "_rbtnAreaStudy";
            this._rbtnAreaStudy.Size = new System.Drawing.Size(300, 17);
            this._rbtnAreaStudy.TabIndex = 0;
            this._rbtnAreaStudy.TabStop = true;
            this._rbtnAreaStudy.Text = "Use Area Study for Router to Small Cell/Meter calculations";
            this._rbtnAreaStudy.UseVisualStyleBackColor = true;
            this._rbtnAreaStudy.CheckedChanged += new System.EventHandler(this.ch_useDirectLookup_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Area Study selection:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cb_MXX
            // 
            this.cb_MXX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_MXX.FormattingEnabled = true;
            this.cb_MXX.Location = new System.Drawing.Point(141, 42);
            this.cb_MXX.Name = "cb_MXX";
            this.cb_MXX.Size = new System.Drawing.Size(342, 21);
            this.cb_MXX.TabIndex = 2;
            this.cb_MXX.SelectedIndexChanged += new System.EventHandler(this.cb_MXX_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 103);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(279, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Select group for router to small cell/meter calculation:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(72, 129);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(213, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Max router small cell/meter lookup (km):";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // cb_tx_group
            // 
            this.cb_tx_group.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_tx_group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_tx_group.Enabled = false;
            this.cb_tx_group.FormattingEnabled = true;
            this.cb_tx_group.Location = new System.Drawing.Point(291, 100);
            this.cb_tx_group.Name = "cb_tx_group";
            this.cb_tx_group.Size = new System.Drawing.Size(192, 21);
            this.cb_tx_group.TabIndex = 5;
            this.cb_tx_group.SelectedIndexChanged += new System.EventHandler(this.cb_tx_group_SelectedIndexChanged);
            // 
            // numMaxRange
            // 
            this.numMaxRange.DecimalPlaces = 2;
            this.numMaxRange.Enabled = false;
            this.numMaxRange.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numMaxRange.Location = new System.Drawing.Point(291, 127);
            this.numMaxRange.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numMaxRange.Name = "numMaxRange";
            this.numMaxRange.Size = new System.Drawing.Size(88, 20);
            this.numMaxRange.TabIndex = 7;
            this.numMaxRange.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // buttCan
            // 
            this.buttCan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttCan.Location = new System.Drawing.Point(338, 355);
            this.buttCan.Name = "buttCan";
            this.buttCan.Size = new System.Drawing.Size(77, 26);
            this.buttCan.TabIndex = 3;
            this.buttCan.Text = " Cancel";
            this.buttCan.UseVisualStyleBackColor = true;
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.butOK.Location = new System.Drawing.Point(12, 323);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(246, 26);
            this.butOK.TabIndex = 1;
            this.butOK.Text = " Save and Calculate Propagation paths";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // butHelp
            // 
            this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butHelp.Location = new System.Drawing.Point(421, 355);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(92, 26);
            this.butHelp.TabIndex = 5;
            this.butHelp.Text = "Help";
            this.butHelp.UseVisualStyleBackColor = true;
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // butForce
            // 
            this.butForce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butForce.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.butForce.Location = new System.Drawing.Point(264, 323);
            this.butForce.Name = "butForce";
            this.butForce.Size = new System.Drawing.Size(249, 26);
            this.butForce.TabIndex = 2;
            this.butForce.Text = " Save and Force Propagation recalculation";
            this.butForce.UseVisualStyleBackColor = true;
            this.butForce.Click += new System.EventHandler(this.button1_Click);
            // 
            // butClearPropagationCache
            // 
            this.butClearPropagationCache.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.butClearPropagationCache.Location = new System.Drawing.Point(12, 355);
            this.butClearPropagationCache.Name = "butClearPropagationCache";
            this.butClearPropagationCache.Size = new System.Drawing.Size(170, 23);
            this.butClearPropagationCache.TabIndex = 6;
            this.butClearPropagationCache.Text = "Reset propagation cache";
            this.butClearPropagationCache.UseVisualStyleBackColor = true;
            this.butClearPropagationCache.Click += new System.EventHandler(this.butClearPropagationCache_Click);
            // 
            // PreparePropagation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 390);
            this.Controls.Add(this.butClearPropagationCache);
            this.Controls.Add(this.butForce);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.buttCan);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butSaveSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PreparePropagation";
            this.Text = "Setup Link Propagation Parameters";
            this.Load += new System.EventHandler(this.PreparePropagation_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRange)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
