/*
 * Edits the repeater settings held by a CapacityRouting object: base and bridge repeater meter
 * type IDs, candidate file paths, base chain depth, the optional-use flags and the
 * repeater-to-router cull distance. The constructor copies the current values into the controls,
 * and only butOK_Click writes them back, so a cancelled dialog leaves capRouting as it was. A
 * repeater ID equal to maxMeterTypeID stands for "no repeaters", and paired checkbox and spinner
 * handlers keep the two in step. Candidate files can be generated through RepeaterSnap, opened in
 * EditRepeaterCandidatesFileDlg, or checked against the model's transmitters, and candidates that
 * lie too close to a transmitter can be stripped from the file, which is then rewritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Util.Help;
using System.IO;

namespace AMeshModel
{
    public partial class RepeaterOptionsDlg : Form
    {
        /// <summary>
        /// Supplies the meter type list, the raw points path, the snap settings and the transmitter
        /// list. Snap settings changed by the create-file buttons are written here at once, not on
        /// OK.
        /// </summary>
        private ModelParameters model;
        /// <summary>
        /// This list, the two first-index fields and badRepeaters are only handed on to
        /// EditRepeaterCandidatesFileDlg.
        /// </summary>
        private List<int> vetoList;
        private int firstBridgeRepeater;
        private int firstBaseRepeater;
        private List<int> badRepeaters;
        private CapacityRouting capRouting;
        /// <summary>
        /// Serves as the upper bound of both ID spinners and as the sentinel ID that means no
        /// repeaters of that kind.
        /// </summary>
        private int maxMeterTypeID;
        public RepeaterOptionsDlg(ref ModelParameters _model,  CapacityRouting _capRouting,
                    List<int> vetoRepeatersList,int firstBridgeO, int firstBaseO, List<int> badRepeaterCandidates,int _maxMeterTypeID)
        {
            InitializeComponent();
            this.model = _model;
            this.maxMeterTypeID = _maxMeterTypeID;
            capRouting = _capRouting;
            // Math.Min keeps the stored ID at or below maxMeterTypeID, so lowering the spinner
            // Maximum to maxMeterTypeID further down does not leave Value above it. Setting Value
            // here also fires numBrdigeRepeaterID_ValueChanged.
            numBridgeRepeaterID.Value = Math.Min(maxMeterTypeID + 0, capRouting.repeaterBridgeID);
            textBridgeRepeatersCandidates.Text = capRouting.getBridgeRepeaterFilename();
            numBaseRepeaterID.Value = Math.Min(maxMeterTypeID + 0, capRouting.repeaterBaseID);
            numBaseRepeaterChainDepth.Value = capRouting.RepeaterBaseChainDepth;
            textBaseRepeatersCandidates.Text = capRouting.getBaseRepeaterFilename();
            cx_use_optional_base_repeaters.Checked = capRouting.use_base_repeaters;
            cx_use_optional_bridge_repeaters.Checked = capRouting.use_bridge_repeaters;
            this.vetoList = vetoRepeatersList;
            this.firstBridgeRepeater = firstBridgeO;
            this.firstBaseRepeater = firstBaseO;
            this.badRepeaters = badRepeaterCandidates;
            // The converted distance must lie within the spinner's Minimum and Maximum from the
            // designer, or the assignment throws.
            numRepTxCull.Value = (decimal)capRouting.repeater_tx_cull_distance;
            numBaseRepeaterID.Maximum = maxMeterTypeID;
            numBridgeRepeaterID.Maximum = maxMeterTypeID;
            // Set explicitly after both Maximum values are in place, so the boxes match the stored
            // IDs whatever the earlier ValueChanged events did.
            cx_no_base_repeaters.Checked = capRouting.repeaterBaseID == maxMeterTypeID;
            cx_no_bridge_repeaters.Checked = capRouting.repeaterBridgeID == maxMeterTypeID;

        }

        /// <summary>
        /// Opens the bridge candidate file in the editor, passing firstBridgeRepeater. A blank name
        /// or a missing file gets a message and nothing opens.
        /// </summary>
        private void butDisplayFile_Click(object sender, EventArgs e)
        {
            if(textBridgeRepeatersCandidates.Text == "")
            {
                MessageBox.Show("No optional repeaters file is specified.");
                return;
            }
            if(! System.IO.File.Exists(textBridgeRepeatersCandidates.Text))
            {
                MessageBox.Show("The optional repeaters file specified does not exist.");
                return;
            }
            EditRepeaterCandidatesFileDlg dlg = new EditRepeaterCandidatesFileDlg(textBridgeRepeatersCandidates.Text, vetoList,firstBridgeRepeater,badRepeaters);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Copies every control back into capRouting. The decimal-to-int casts truncate, but the ID
        /// and depth spinners have no decimal places.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            capRouting.repeaterBridgeID =  (int) numBridgeRepeaterID.Value;
            capRouting.setBridgeRepeaterFilename(textBridgeRepeatersCandidates.Text);			
			
			capRouting.repeaterBaseID = (int) numBaseRepeaterID.Value;
            capRouting.RepeaterBaseChainDepth = (int)numBaseRepeaterChainDepth.Value;			
			capRouting.setBaseRepeaterFilename(textBaseRepeatersCandidates.Text);
            capRouting.repeater_tx_cull_distance = (double)numRepTxCull.Value;
            capRouting.use_base_repeaters = cx_use_optional_base_repeaters.Checked;
            capRouting.use_bridge_repeaters = cx_use_optional_bridge_repeaters.Checked;
        }
        /// <summary>
        /// Returns false after a message for a negative bridge ID, a chain depth below 1, or a
        /// bridge file name that is not blank but does not exist. A blank name is accepted only if
        /// the user answers Yes. The base file is not checked.
        /// </summary>
        private bool butOKValid()
        {
            if (((int)numBridgeRepeaterID.Value) < 0)
            {
                MessageBox.Show("Repeater type id below zero is not legal.");
                return false;
            }
            if (((int)numBaseRepeaterChainDepth.Value) < 1)
            {
                MessageBox.Show("Base Repeater Chain Depth below 1 is not legal.");
                return false;
            }

            if(textBridgeRepeatersCandidates.Text == null  ||  textBridgeRepeatersCandidates.Text.Length == 0)
            {
                DialogResult drslt;
                drslt = MessageBox.Show("Repeater Candidates file name is blank.  Save this name anyway?","Blank Candidates file name",MessageBoxButtons.YesNo);
                if(drslt == DialogResult.No)
                {
                    return false;
                }
            }
            else if(! File.Exists(textBridgeRepeatersCandidates.Text))
            {
                MessageBox.Show("Repeater Candidates file name \"" + textBridgeRepeatersCandidates.Text +"\" doesn't exist.");
                return false;
            }
            return true;
        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            // Opens the help contents at the topic key for this dialog.
            CSharpHelpEngine.openHelpContents("repeateroptionsdlg");
        }

        private void RepeaterOptionsDlg_Load(object sender, EventArgs e)
        {
        }

        private void cx_use_optional_base_repeaters_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking the box moves the base ID to the sentinel. That fires
        /// numBaseRepeaterID_ValueChanged, which sets Checked to true again; since it is already
        /// true, no further event follows and the loop stops. Unchecking leaves the ID unchanged.
        /// </summary>
        private void cx_no_base_repeaters_CheckedChanged(object sender, EventArgs e)
        {
            if(cx_no_base_repeaters.Checked)
            {
                numBaseRepeaterID.Value = maxMeterTypeID;
            }

        }

        /// <summary>
        /// Same behaviour as the base handler, applied to the bridge controls.
        /// </summary>
        private void cx_no_bridge_repeaters_CheckedChanged(object sender, EventArgs e)
        {
            if (cx_no_bridge_repeaters.Checked)
            {
                numBridgeRepeaterID.Value = maxMeterTypeID;
            }

        }

        /// <summary>
        /// An ID of maxMeterTypeID ticks the box and any other value clears it. For example, with
        /// maxMeterTypeID 12, moving from 12 to 11 unchecks the box, and the unchecked handler then
        /// does nothing.
        /// </summary>
        private void numBaseRepeaterID_ValueChanged(object sender, EventArgs e)
        {
            cx_no_base_repeaters.Checked = numBaseRepeaterID.Value == maxMeterTypeID;
        }

        private void numBrdigeRepeaterID_ValueChanged(object sender, EventArgs e)
        {
            cx_no_bridge_repeaters.Checked = numBridgeRepeaterID.Value == maxMeterTypeID;
        }

        /// <summary>
        /// Base counterpart of butDisplayFile_Click; it passes firstBaseRepeater instead.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (textBaseRepeatersCandidates.Text == "")
            {
                MessageBox.Show("No optional base repeaters file is specified.");
                return;
            }
            if (!System.IO.File.Exists(textBaseRepeatersCandidates.Text))
            {
                MessageBox.Show("The optional repeaters file specified does not exist.");
                return;
            }
            EditRepeaterCandidatesFileDlg dlg = new EditRepeaterCandidatesFileDlg(textBaseRepeatersCandidates.Text, vetoList, firstBaseRepeater, badRepeaters);
            dlg.ShowDialog();
        }
        /// <summary>
        /// Generates a base candidate file. The antenna height is the default for the chosen meter
        /// type. The boundary and street paths are detokenized before the call because runSnapper
        /// takes them by ref and may replace them along with the repeater file path. Only on
        /// success are they tokenized again and stored back into the model, and the text box is
        /// updated.
        /// </summary>
        private void butCreateBaseRepeatersFile_Click(object sender, EventArgs e)
        {
            int meterID = (int)numBaseRepeaterID.Value;
            double antennaHeight = MeterTypeList.GetMeterTypes(model).getDefaultAntennaHeight(meterID);

            string sRawPointsFile = model.getRawPointsFilePath();
            string sBoundaryFile = ALLATIA.Util.DataPath.Detoken(model.auto_placement.snap.boundaryFile);
            string sRepeaterFile = textBaseRepeatersCandidates.Text;
            string sStreetDir = ALLATIA.Util.DataPath.Detoken(model.auto_placement.snap.streetDir); ;

            if (AMeshModel.RepeaterSnap.runSnapper(ref model.auto_placement, ref sBoundaryFile, ref sRepeaterFile, ref sStreetDir, sRawPointsFile, antennaHeight))
            {
                model.auto_placement.snap.boundaryFile = ALLATIA.Util.DataPath.Tokenize(sBoundaryFile);
                textBaseRepeatersCandidates.Text = sRepeaterFile;
                model.auto_placement.snap.streetDir = ALLATIA.Util.DataPath.Tokenize(sStreetDir);
            }
        }

        /// <summary>
        /// Bridge counterpart of the base generator; it uses the bridge ID and the bridge text box.
        /// </summary>
        private void butCreateBridgeRepeatersFile_Click(object sender, EventArgs e)
        {
            int meterID = (int)numBridgeRepeaterID.Value;
            double antennaHeight = MeterTypeList.GetMeterTypes(model).getDefaultAntennaHeight(meterID);

            string sRawPointsFile = model.getRawPointsFilePath();
            string sBoundaryFile = ALLATIA.Util.DataPath.Detoken(model.auto_placement.snap.boundaryFile);
            string sRepeaterFile = textBridgeRepeatersCandidates.Text;
            string sStreetDir = ALLATIA.Util.DataPath.Detoken(model.auto_placement.snap.streetDir); ;

            if (AMeshModel.RepeaterSnap.runSnapper(ref model.auto_placement, ref sBoundaryFile, ref sRepeaterFile, ref sStreetDir, sRawPointsFile, antennaHeight))
            {
                model.auto_placement.snap.boundaryFile = ALLATIA.Util.DataPath.Tokenize(sBoundaryFile);
                textBridgeRepeatersCandidates.Text = sRepeaterFile;
                model.auto_placement.snap.streetDir = ALLATIA.Util.DataPath.Tokenize(sStreetDir);
            }
        }
        /// <summary>
        /// Chooses the starting folder for the save dialog. For an existing file this is its parent
        /// folder. A blank or missing name starts in the project folder, and the trimmed name is
        /// prefilled. The text box changes only when the user presses OK.
        /// </summary>
        internal void SaveFD(ref TextBox tb)
        {
            if (tb.Text.Trim().Length != 0)
            {
                if(!File.Exists(tb.Text))
                {
                    saveFileDialog1.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
                }
                else
                {
                    saveFileDialog1.InitialDirectory = System.IO.Directory.GetParent(tb.Text).FullName;
                }
                saveFileDialog1.FileName = tb.Text.Trim();
            }
            else
            {
                saveFileDialog1.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
                saveFileDialog1.FileName = "";
            }

            if(saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tb.Text = saveFileDialog1.FileName;
            }
        }
        private void butBrowse_Base_Click(object sender, EventArgs e)
        {
            SaveFD(ref textBaseRepeatersCandidates);
        }

        private void butBrowse_Bridge_Click(object sender, EventArgs e)
        {
            SaveFD(ref textBridgeRepeatersCandidates);
        }

        /// <summary>
        /// A missing file gives an empty list, not an error. Lines that do not read as a point are
        /// skipped.
        /// </summary>
        internal static List<LatLongR> ReadFile(string filen)
        {
            // Returning an empty list for a missing file lets callers treat a missing file as
            // having no candidates.
            List<LatLongR> ans = new List<LatLongR>();
            if (!File.Exists(filen))
            {
                return ans;
            }
            string[] lines = System.IO.File.ReadAllLines(filen);
            LatLongR candidate;
            foreach (string line in lines)
            {
                candidate = new LatLongR();
                if (candidate.ReadPair(line))
                    ans.Add(candidate);
            }
            return ans;
        }

        internal string TestForDuplication(List<LatLongR> reps, ALLATIA.Geo.LatLng.LatLongPt mp, double max_km)
        {
            List<LatLongR> dups = new List<LatLongR>();
            // Treats 111.1706 km as one degree and compares against the square of that distance.
            // For example, 0.3 km gives about 0.0026986 degrees, or about 7.28e-6 once squared.
            double max_degrees = max_km / 111.1706;
            double max_deg2 = max_degrees * max_degrees;
            LatLongR txPt = new LatLongR(mp.latitude, mp.longitude);
            foreach (LatLongR mesh in reps)
            {
                if (txPt.AreAntennaOnTheSameTower(mesh, max_deg2))
                {
                    dups.Add(mesh);
                }
            }
            // The report has no trailing separator, so reports for several transmitters run
            // together when the caller concatenates them.
            if (dups.Count > 0)
            {
                string dupLabels = "";
                foreach (LatLongR mesh in dups)
                    dupLabels += mesh.ToBnaStringLabel() + " ";
                return dups.Count + " items with close proximity found ..." + dupLabels;
            }

            return "";
        }

        /// <summary>
        /// Keeps a candidate only when no transmitter passes the same-tower test with it, and stops
        /// checking that candidate at the first hit. Order is preserved, and the cost is candidates
        /// times transmitters.
        /// </summary>
        internal List<LatLongR> RemoveDuplication(List<LatLongR> reps, List<ALLATIA.Geo.LatLng.LatLongPt> txpts, double max_km)
        {
            List<LatLongR> ans = new List<LatLongR>();
            double max_degrees = max_km / 111.1706;
            double max_deg2 = max_degrees * max_degrees;
            foreach (LatLongR mesh in reps)
            {
                bool keep = true;
                foreach (ALLATIA.Geo.LatLng.LatLongPt mp in txpts)
                {
                    LatLongR txPt = new LatLongR(mp.latitude, mp.longitude);
                    if (txPt.AreAntennaOnTheSameTower(mesh, max_deg2))
                    {
                        keep = false;
                        break;
                    }
                }
                if (keep)
                    ans.Add(mesh);
            }
            return ans;
        }

        internal string CompareFileAgainstTxList(string filen,double max_km)
        {
            string ans = "";
            // Resets the model before reading the transmitter list, as
            // CompareFileAgainstTxListAndRemoveDuplicates also does.
            model.Reset();
            List<ALLATIA.Geo.LatLng.LatLongPt> txpts = model.GetTransmittersAsLatLongPts();
            List<LatLongR> candidatepts = ReadFile(filen);
            foreach (ALLATIA.Geo.LatLng.LatLongPt mp in txpts)
            {
                ans += TestForDuplication(candidatepts, mp, max_km);
            }
            // An empty report means no conflicts, so the user is not asked anything.
            if (ans.Length < 1)
                return ans;
            // Cuts the report to its first 999 characters when it is over 1000, so the message box
            // stays a manageable size.
            if (ans.Length > 1000) ans = ans.Substring(0, 999);
            // The question is in the caption and the report is the body. Yes re-reads and rewrites
            // the file, and the count is prefixed to the report, as in "items_removed3".
            if (DialogResult.Yes == MessageBox.Show(ans, "Yes to remove repeaters from file: " + filen + "?", MessageBoxButtons.YesNo))
            {
                int n = CompareFileAgainstTxListAndRemoveDuplicates(filen, max_km);
                ans = "items_removed" + n.ToString() + "\n" + ans;
            }

            return ans;
        }
        /// <summary>
        /// Returns how many candidates were dropped. The surviving points are written back through
        /// ToBnaStringLabel, so lines are reformatted and unreadable lines are lost. A write
        /// failure only shows a message, and the count is still returned.
        /// </summary>
        internal int CompareFileAgainstTxListAndRemoveDuplicates(string filen, double max_km)
        {
            model.Reset();
            List<ALLATIA.Geo.LatLng.LatLongPt> txpts = model.GetTransmittersAsLatLongPts();
            List<LatLongR> candidatepts = ReadFile(filen);
            List<LatLongR> newanspts = RemoveDuplication(candidatepts, txpts, max_km);
            int res = candidatepts.Count - newanspts.Count;
            List<string> lines = new List<string>();
            for (int i = 0; i < newanspts.Count; i++)
            {
                lines.Add(newanspts[i].ToBnaStringLabel());
            }
            try
            {
                System.IO.File.WriteAllLines(filen, lines.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return res;
        }

        /// <summary>
        /// Checks the bridge file and then the base file, but only those whose "use optional" box
        /// is ticked and that exist on disk. Any non-empty report marks the result as found, and
        /// the result is shown in the button text.
        /// </summary>
        private void butCheckforDuplication_Click(object sender, EventArgs e)
        {
            bool ok = true;
            double max_km = (double)numRepTxCull.Value;
            string basefilename = this.textBaseRepeatersCandidates.Text;
            string bridgefilename = this.textBridgeRepeatersCandidates.Text;
            if (cx_use_optional_bridge_repeaters.Checked)
            {
                if (System.IO.File.Exists(bridgefilename))
                {
                    string ans2 = CompareFileAgainstTxList(bridgefilename, max_km);
                    if (ans2.Length > 1)
                    {
                        MessageBox.Show("Bridge Repeater proximity issues\n" + ans2);
                        ok = false;
                    }
                }
            }
            if (cx_use_optional_base_repeaters.Checked)
            {

                if (System.IO.File.Exists(basefilename))
                {
                    string ans = CompareFileAgainstTxList(basefilename, max_km);
                    if (ans.Length > 1)
                    {
                        MessageBox.Show("Base Repeater proximity issues\n" + ans);
                        ok = false;
                    }
                }
            }
            this.butCheckforDuplication.Text = (ok ? "Check for Repeater-Tx proximity(none)" : "Check for Repeater-Tx proximity(found)");
        }
    }
}
