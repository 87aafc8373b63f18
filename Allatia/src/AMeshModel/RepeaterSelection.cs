/*
 * A dialog for sorting repeater candidates into an in-use list and a rejected list, and for
 * writing the chosen ones out. It builds a list of RepeaterData from the owner form's candidate,
 * veto and limbo lists, then sorts it. That list is the only model: both list boxes are rebuilt
 * from it, and a list box index is turned back into an entry by counting only the entries on that
 * box's side. The selection buttons and the veto moves change that list or the list box selection.
 * OK writes the veto flags back to the owner form, and the file buttons rewrite repeater files
 * from the selected in-use entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util.Help;

namespace AMeshModel
{
    public partial class RepeaterSelection : Form
    {
        /// <summary>
        /// Model, capacity and owner references are set only by the four-argument constructor; the
        /// Load handler and every data path below read clrForm and theCapacityCalc through them.
        /// </summary>
        private ModelParameters theModel;         // the data object
        private CapacityRouting theCapacity;      // the data object
        private CapacityCalc theCapacityCalc;
        private CapacityLimitedRouting clrForm;    // reference to owner
        /// <summary>
        /// Sorted master list; list box contents and indices are always derived from its order and
        /// each entry's vetoUse flag.
        /// </summary>
        private List<RepeaterData> theRepeaterDataList;
        /// <summary>
        /// Maps a repeater edge ID to an index into the model's raw point list; GetRepsToKeep uses
        /// it to find the point to write out.
        /// </summary>
        private Dictionary<int, int> edgeToRaw;

        // receivers
        public bool RunAStudy;
        public bool ResetThePropFile;

        public RepeaterSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The capacity calculation is passed by ref but only stored, so later reassignment of the
        /// caller's variable is not seen here.
        /// </summary>
        public RepeaterSelection(CapacityLimitedRouting _clrForm, ModelParameters _model, CapacityRouting _theCapacity, ref CapacityCalc _capacityCalc)
        {
            this.clrForm = _clrForm;
            this.theModel = _model;
            this.theCapacity = _theCapacity;
            this.theCapacityCalc = _capacityCalc;
            InitializeComponent();
        }

        private void RepeaterSelection_Load(object sender, EventArgs e)
        {
            RS_RELoad(new List<int>());
        }

        /// <summary>
        /// Rebuilds the master list from scratch: given extra edges first, then the owner's good
        /// candidates, then any veto or limbo edges not yet present. ResetThePropFile is cleared on
        /// every reload.
        /// </summary>
        private void RS_RELoad(List<int> extraPts)
        {
            this.ResetThePropFile = false;
            this.edgeToRaw = this.clrForm.CreateBigDictionaryFromEdge2Raw();
            this.theRepeaterDataList = new List<RepeaterData>();

            // Chain members at or above this index count as bridge repeaters in GetRepeaterData,
            // and members at or above the base index count as base repeaters.
            int bridgeThresh = this.theCapacityCalc.getfirstRepeaterWithOffset();

            List<int> redges = new List<int>(extraPts);
            redges.AddRange(this.clrForm.RepeaterChainGoodCandidates);
            // An exception stops the loop, but the entries already added are kept and the veto and
            // limbo entries are still merged in.
            try
            {
                foreach (int re in redges)
                {
                    RepeaterData rd = this.GetRepeaterData(re, bridgeThresh, this.theCapacityCalc.getfirstBaseRepeaterIndexWithOffset());
                    // An edge found in the owner's veto list starts on the rejected side whatever
                    // GetRepeaterData decided.
                    if (this.clrForm.vetoRepeatersList.Contains(re)) rd.vetoUse = true;
                    this.theRepeaterDataList.Add(rd);
                }
            }
            catch (System.Exception xe2)
            {
                Console.WriteLine(xe2.Message);
            }
            // Must run before Sort so that veto and limbo entries take their sorted place, since
            // list box indices depend on the final order.
            this.NowAddVetoAndLimboData();
            this.theRepeaterDataList.Sort();
            this.UpdateListBoxesFromRepeaterDataList();
        }

        /// <summary>
        /// Pushes the dialog state to the owner: vetoed edges become the veto list, and every
        /// listed edge, vetoed or not, becomes the limbo list and is removed from the bad candidate
        /// list. The button's DialogResult closes the form after this handler runs.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            List<int> Vetoes = new List<int>();
            List<int> Remains = new List<int>();
            List<int> alls = new List<int>();
            foreach (RepeaterData red in this.theRepeaterDataList)
            {
                alls.Add(red.edgeID);
                if (red.vetoUse) Vetoes.Add(red.edgeID);
                else Remains.Add(red.edgeID);
            }

            this.clrForm.vetoRepeatersList = Vetoes;
            this.clrForm.RepeaterChainBadCandidates = this.RemoveGoodEdgesFromBadList(this.clrForm.RepeaterChainBadCandidates, alls);
            this.clrForm.LimboRepeaters = alls;
            this.RunAStudy = false;
        }

        /// <summary>
        /// Keeps bad entries in their order and drops any that appear in good. For example, bad
        /// [3,5,7] and good [5] give [3,7]. Each lookup is a linear scan of good.
        /// </summary>
        private List<int> RemoveGoodEdgesFromBadList(List<int> bad, List<int> good)
        {
            List<int> badClean = new List<int>();
            foreach (int bi in bad)
            {
                if (!good.Contains(bi)) badClean.Add(bi);
            }
            return badClean;
        }

        private string GetSringForCandidate(int x)
        {
            string s = "repeater " + x.ToString();
            // Index 0 and indices past the table end skip the chain lookup, so the text is then
            // just "repeater x".
            if (x > 0 && x < this.theCapacityCalc.meterCNXTable.Count)
            {
                int cp = this.theCapacityCalc.meterCNXTable[x].indexChainList;
                s += " chain ID" + cp.ToString();

                simpleMeterChain sc = this.theCapacityCalc.GetChainFromID(cp);
                s += " chain size" + sc.meterCount().ToString();
            }
            return s;
        }

        /// <summary>
        /// Counts the meter itself plus every meter below it in the chain. Parents must sit at
        /// lower indices than their children, because counts are pushed from the end of the arrays
        /// toward the front. Example: parentIndices [-,0,0,1] and the meter at index 1: every count
        /// starts at 1, i=3 adds 1 to index 1, giving 2; i=2 adds to index 0; the loop stops above
        /// index 1, so 2 is returned.
        /// </summary>
        internal int getNumDownstream(simpleMeterChain smc, int meterID)
        {
            int[] popper = new int[smc.meterCount()];
            int myPlace = -1;
            for (int i = smc.meterCount() - 1; i >= 0; i--)
            {
                popper[i] = 1;
                if (smc.meterIDS[i] == meterID) myPlace = i;
            }
            // 9191 is returned when the meter is not in the chain; numDown keeps the NumericUpDown
            // default maximum of 100, so such entries are never picked by butSelDown.
            if (myPlace == -1) return 9191;
            for (int i = smc.meterCount() - 1; i > myPlace; i--)
            {
                int p = smc.parentIndices[i];
                popper[p] += popper[i];
            }
            return popper[myPlace];
        }

        /// <summary>
        /// Fills chain facts for one edge; an out-of-range edge index returns an entry with only
        /// its ID and a false veto flag.
        /// </summary>
        private RepeaterData GetRepeaterData(int edgeIndex, int bridgeThresh, int baseThresh)
        {
            RepeaterData rd = new RepeaterData(edgeIndex, false);
            if (edgeIndex > 0 && edgeIndex < this.theCapacityCalc.meterCNXTable.Count)
            {
                rd.chainID = this.theCapacityCalc.meterCNXTable[edgeIndex].indexChainList;
                simpleMeterChain cs = this.theCapacityCalc.GetChainFromID(rd.chainID);
                // An entry whose chain ID has no chain starts vetoed, with its chain ID shifted by
                // one million, and keeps default populations and downstream count.
                if (cs == null)
                {
                    rd.vetoUse = true;
                    rd.chainID += 1000000;
                    return rd;
                }
                rd.allChainPop = cs.meterCount();
                int rb = 0, rr = 0;
                foreach (int cmi in cs.meterIDS)
                {
                    // The base check comes first, so this relies on baseThresh being above
                    // bridgeThresh. With bridge 100 and base 200, ID 250 counts as base, 150 as
                    // bridge, and 50 as neither.
                    if (cmi >= baseThresh) rb++;
                    else if (cmi >= bridgeThresh) rr++;
                }
                rd.rBasePop = rb; rd.rBridgePop = rr;
                try
                {
                    // If counting fails, numberDownstream keeps whatever RepeaterData starts with
                    // and the entry is still returned.
                    rd.numberDownstream = this.getNumDownstream(cs, edgeIndex);
                }
                catch (System.Exception xd)
                {
                    Console.WriteLine(xd.ToString());
                }
            }
            return rd;
        }

        /// <summary>
        /// Adds placeholder entries for veto and limbo edges that no candidate produced: veto ones
        /// start rejected, limbo ones start in use. Both have no chain data.
        /// </summary>
        internal void NowAddVetoAndLimboData()
        {
            foreach (int vi in this.clrForm.vetoRepeatersList)
            {
                if (!this.doesListContainitem(this.theRepeaterDataList, vi))
                {
                    RepeaterData rd = new RepeaterData(vi, true);
                    this.theRepeaterDataList.Add(rd);
                }
            }


            foreach (int li in this.clrForm.LimboRepeaters)
            {
                if (!this.doesListContainitem(this.theRepeaterDataList, li))
                {
                    RepeaterData rd = new RepeaterData(li, false);
                    this.theRepeaterDataList.Add(rd);
                }

            }

        }
        /// <summary>
        /// Linear match on edgeID; the merge above calls it once per veto or limbo edge.
        /// </summary>
        private bool doesListContainitem(List<RepeaterData> lda, int item)
        {
            foreach (RepeaterData a in lda)
            {
                if (a.edgeID == item) return true;
            }
            return false;
        }

        internal void SetStats()
        {
            this.labelVeto.Text = "Turned off Repeaters: " + this.clb_Veto.Items.Count.ToString();
            this.label_inUSE.Text = "Repeaters in use: " + this.clb_Repeaters.Items.Count.ToString();
        }

        private string getMetString(int MeterIndex)
        {
            int ci = -987654321;
            // Out-of-range indices keep the placeholder in the brackets instead of a chain index.
            if (MeterIndex > 0 && MeterIndex < this.theCapacityCalc.meterCNXTable.Count)
                ci = this.theCapacityCalc.meterCNXTable[MeterIndex].indexChainList;
            return MeterIndex.ToString() + "[" + ci + "] ";
        }

        private void butUnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.clb_Repeaters.Items.Count; i++)
            {
                this.clb_Repeaters.SetSelected(i, false);
            }
            this.SetStats();
        }

        /// <summary>
        /// l tracks the position in clb_Repeaters by counting only non-vetoed entries in list
        /// order, which matches how UpdateListBoxesFromRepeaterDataList fills the box. Matching
        /// entries are added to the selection and nothing already selected is cleared.
        /// </summary>
        private void butSelectN_Click(object sender, EventArgs e)
        {
            int k = (int)this.numMaxChain.Value;
            int l = -1;
            for (int r = 0; r < this.theRepeaterDataList.Count; r++)
            {
                if (this.theRepeaterDataList[r].vetoUse) continue;
                l++;
                if (this.theRepeaterDataList[r].allChainPop <= k)
                {
                    this.clb_Repeaters.SetSelected(l, true);
                }
            }
            this.SetStats();
        }

        private void clb_Repeaters_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetStats();
        }

        private void butRestore_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.clb_Veto.Items.Count; i++)
            {
                this.clb_Veto.SetSelected(i, true);
            }
        }

        /// <summary>
        /// Same walk as butSelectN_Click, but tests the downstream count from getNumDownstream
        /// against numDown.
        /// </summary>
        private void butSelDown_Click(object sender, EventArgs e)
        {
            int k = (int)this.numDown.Value;
            int l = -1;
            for (int r = 0; r < this.theRepeaterDataList.Count; r++)
            {
                if (this.theRepeaterDataList[r].vetoUse) continue;
                l++;
                if (this.theRepeaterDataList[r].numberDownstream <= k)
                {
                    this.clb_Repeaters.SetSelected(l, true);
                }
            }
            this.SetStats();
        }
        /// <summary>
        /// Splits the selected in-use entries into base and bridge point lists. An entry is kept
        /// only if it is selected, has a raw point in edgeToRaw and has a meter type. A meter type
        /// equal to repeaterBaseID goes to baseR; any other type goes to bridgeR.
        /// </summary>
        private void GetRepsToKeep(out List<PtResult> bridgeR, out List<PtResult> baseR)
        {
            int borderIndex = this.theCapacityCalc.getfirstRepeaterWithOffset();
            int borderBaseIndex = this.theCapacityCalc.getfirstBaseRepeaterIndexWithOffset();

            bridgeR = new List<PtResult>();
            baseR = new List<PtResult>();
            List<PtResult> rp = this.theModel.GetRawPoints();

            int nb = 0;
            int txC = this.theCapacityCalc.txCount;
            int repType = this.clrForm.capacityCalculation.capacityRouting.repeaterBaseID;
            int l = -1;
            for (int r = 0; r < this.theRepeaterDataList.Count; r++)
            {
                if (this.theRepeaterDataList[r].vetoUse) continue;
                l++;
                // Guards against the master list holding more non-vetoed entries than the list box
                // shows.
                if (l >= this.clb_Repeaters.Items.Count) break;
                int re = this.theRepeaterDataList[r].edgeID;
                int raw;
                bool clean = this.edgeToRaw.TryGetValue(re, out raw);
                int rawm;
                bool dirty = this.clrForm.capacityCalculation.edgeToMeterType.TryGetValue(re, out rawm);

                bool a = this.clb_Repeaters.GetSelected(l);
                if (a)
                {
                    if (clean)
                    {
                        if (dirty)
                        {
                            if (rawm == repType)
                            {
                                baseR.Add(rp[raw]);
                                nb++;
                            }
                            else
                            {
                                bridgeR.Add(rp[raw]);
                                nb++;
                            }

                        }
                    }
                }
            }

        }
        /// <summary>
        /// Bridge repeaters come first and base repeaters second. Both get new meter indices
        /// counting up past the highest index in the raw points file, but those indices are
        /// assigned only when includeRaw is true. A non-empty MeterLabel replaces the generated
        /// repeater label.
        /// </summary>
        private List<PtResult> getSelectedOptionalRepeaters(bool includeRaw)
        {
            List<PtResult> baseR, bridgeR;
            this.GetRepsToKeep(out bridgeR, out baseR);

            List<PtResult> rp;
            this.theModel.getRawPtsFromFileAsPtResults(out rp);
            int maxMeterIndex = this.getMaxMeterIndex(rp);

            for (int i = 0; i < bridgeR.Count; i++)
            {
                PtResult pi = bridgeR[i];
                // The counter advances even when includeRaw is false, so it has no effect in that
                // case.
                maxMeterIndex++;
                if (includeRaw) pi.meterIndex = maxMeterIndex;
                pi.meterID = quickCalcHolder.GetRepeaterLabel(ref pi, true);
                if (pi.MeterLabel != "") pi.meterID = pi.MeterLabel;

            }
            for (int i = 0; i < baseR.Count; i++)
            {
                PtResult pi = baseR[i];
                maxMeterIndex++;
                if (includeRaw) pi.meterIndex = maxMeterIndex;
                pi.meterID = quickCalcHolder.GetRepeaterLabel(ref pi, false);
                if (pi.MeterLabel != "") pi.meterID = pi.MeterLabel;

            }
            List<PtResult> rps = new List<PtResult>();
            // With includeRaw the returned list is the full raw file followed by the selected
            // repeaters, ready to rewrite that file.
            if (includeRaw) rps.AddRange(rp);
            rps.AddRange(bridgeR);
            rps.AddRange(baseR);
            return rps;
        }
        /// <summary>
        /// Appends the selected repeaters to the raw points file after keeping a .bak copy, then
        /// makes the owner reset its repeater file names and capacity calculation.
        /// </summary>
        private void butTransferRepeaters_Click(object sender, EventArgs e)
        {
            // The two buttons are disabled and the reset flag is set before the prompt, so they
            // stay that way even if the user answers No.
            this.butSaveToFile.Enabled = false;
            this.butOKRUN.Enabled = false;
            this.ResetThePropFile = true;
            int borderIndex = this.theCapacityCalc.getfirstRepeaterIndex();

            DialogResult dr = MessageBox.Show("Continue?\n" +
                "This will blank out the repeater candidates file name and\n run the Propagation calculation to update after copy.", "Continue?", MessageBoxButtons.YesNo);

            if (dr == DialogResult.No) return;
            String bridgeFn = this.theModel.getRawPointsFilePath();
            List<PtResult> rps = this.getSelectedOptionalRepeaters(true);
            List<string> csvstrings = new List<string>();
            foreach (PtResult rx in rps) csvstrings.Add(rx.WriteToCSV());

            try
            {
                // A previous .bak is deleted first, because File.Move fails when the target
                // already exists.
                if (File.Exists(bridgeFn + ".bak")) File.Delete(bridgeFn + ".bak");
                File.Move(bridgeFn, bridgeFn + ".bak");
                File.WriteAllLines(bridgeFn, csvstrings.ToArray());
            }
            catch (System.Exception x)
            {
                MessageBox.Show("fail to write file:" + bridgeFn + ":\n" + x.Message);
            }
            // The reset runs even when the write failed and its error was shown.
            try
            {
                this.clrForm.ResetRepeaterFileNames(true);
                this.clrForm.ResetCapacityCalculation(true);
            }
            catch (System.Exception x)
            {
                MessageBox.Show("fail to reset:\n" + x.Message);
            }
        }
        /// <summary>
        /// Starts from the point count, so the result is never below it. Indices 0,1,7 give 7,
        /// while 0,1,2 give 3.
        /// </summary>
        private int getMaxMeterIndex(List<PtResult> pts)
        {
            int ret = pts.Count;
            foreach (PtResult pr in pts)
            {
                if (ret < pr.meterIndex) ret = pr.meterIndex;
            }
            return ret;
        }
        /// <summary>
        /// Overwrites both repeater files with only the selected in-use repeaters, keeping .bak
        /// copies. It then clears every veto and applies the result through butOK_Click.
        /// </summary>
        private void butTrimRepFile_Click(object sender, EventArgs e)
        {
            this.ResetThePropFile = true;
            string bridgeFn = this.theCapacity.getBridgeRepeaterFilename();
            string baseFn = this.theCapacity.getBaseRepeaterFilename();
            List<PtResult> baseR, bridgeR;
            // The arguments are in swapped order: the first out list holds the bridge-type points,
            // so local baseR receives them and is written to the bridge file, while local bridgeR
            // holds base-type points for the base file.
            this.GetRepsToKeep(out baseR, out bridgeR);


            DialogResult dr = MessageBox.Show("Continue?\n" +
                "This will blank out the repeater candidates file name and\n run the Propagation calculation to update after trim.", "Continue?", MessageBoxButtons.YesNo);

            if (dr == DialogResult.No) return;

            try
            {

                if (File.Exists(bridgeFn + ".bak")) File.Delete(bridgeFn + ".bak");
                File.Move(bridgeFn, bridgeFn + ".bak");
                List<string> bb = new List<string>();
                for (int i = 0; i < baseR.Count; i++) bb.Add(baseR[i].ToBnaString());
                File.WriteAllLines(bridgeFn, bb.ToArray());

                if (File.Exists(baseFn + ".bak")) File.Delete(baseFn + ".bak");
                File.Move(baseFn, baseFn + ".bak");
                List<string> br = new List<string>();
                for (int i = 0; i < bridgeR.Count; i++) br.Add(bridgeR[i].ToBnaString());
                File.WriteAllLines(baseFn, br.ToArray());
                // Both the owner's veto list and every entry's flag are cleared before butOK_Click
                // copies the flags back, so it writes an empty veto list.
                this.clrForm.vetoRepeatersList = new List<int>();
                foreach (RepeaterData RD in this.theRepeaterDataList)
                {
                    RD.vetoUse = false;
                }
                this.butOK_Click(sender, e);
            }
            catch (System.Exception X)
            {
                MessageBox.Show(X.Message);
            }
            // Runs after a confirmed trim whether or not the file work threw.
            this.clrForm.ResetCapacityCalculation(false);
        }

        /// <summary>
        /// butOK_Click sets RunAStudy to false, so the true value must be assigned after that call.
        /// </summary>
        private void butOKRUN_Click(object sender, EventArgs e)
        {
            this.butOK_Click(sender, e);
            this.RunAStudy = true;
        }

        private void butCan_Click(object sender, EventArgs e)
        {
            this.RunAStudy = false;
        }

        private void butUnselectAllVeto_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.clb_Veto.Items.Count; i++)
            {
                this.clb_Veto.SetSelected(i, false);
            }
            this.SetStats();
        }

        /// <summary>
        /// Selected indices are handled from highest to lowest: each flip removes an entry from the
        /// counted side, which would shift the positions of later entries but not earlier ones.
        /// </summary>
        private void butMoveFromVeto_Click(object sender, EventArgs e)
        {
            if ((this.clb_Veto.SelectedItems.Count) > 0)
            {
                for (int i = this.clb_Veto.SelectedIndices.Count - 1; i > -1; i--)
                {
                    this.SetRepeaterVeto(this.clb_Veto.SelectedIndices[i], false);
                }
            }
            // Rebuilding both boxes clears every selection and refreshes the counts.
            this.UpdateListBoxesFromRepeaterDataList();
        }

        private void butMoveToVeto_Click(object sender, EventArgs e)
        {
            if ((this.clb_Repeaters.SelectedItems.Count) > 0)
            {
                for (int i = this.clb_Repeaters.SelectedIndices.Count - 1; i > -1; i--)
                {
                    this.SetRepeaterVeto(this.clb_Repeaters.SelectedIndices[i], true);
                }
                this.UpdateListBoxesFromRepeaterDataList();
            }
        }

        /// <summary>
        /// An entry appears in exactly one box, chosen by its veto flag, in master list order; this
        /// order is what all index mapping here relies on.
        /// </summary>
        private void UpdateListBoxesFromRepeaterDataList()
        {
            this.clb_Repeaters.Items.Clear();
            this.clb_Veto.Items.Clear();
            foreach (RepeaterData rd in this.theRepeaterDataList)
            {
                if (!rd.vetoUse)
                {
                    this.clb_Repeaters.Items.Add(rd.GetString(this.clrForm));
                }
                if (rd.vetoUse)
                {
                    this.clb_Veto.Items.Add(rd.GetString(this.clrForm));
                }
            }
            this.SetStats();

        }
        /// <summary>
        /// Finds the listBoxIndex-th entry among those whose flag differs from veto, which are the
        /// entries shown in the source box, and flips only that entry.
        /// </summary>
        private void SetRepeaterVeto(int listBoxIndex, bool veto)
        {
            int counter = -1;
            for (int i = 0; i < this.theRepeaterDataList.Count; i++)
            {
                RepeaterData rd = this.theRepeaterDataList[i];
                if (rd.vetoUse != veto)
                {
                    counter++;
                }
                if (counter == listBoxIndex)
                {
                    rd.vetoUse = veto;
                    return; // only one
                }
            }

        }

        private void clb_Veto_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("repeaterselection");
        }

        private void butSelAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.clb_Repeaters.Items.Count; i++)
            {
                this.clb_Repeaters.SetSelected(i, true);
            }
            this.SetStats();
        }

        /// <summary>
        /// If the dialog is cancelled, named keeps the value the caller passed in.
        /// </summary>
        internal void SaveFD(ref String named)
        {
            this.saveFileDialog1.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
            this.saveFileDialog1.FileName = "";
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)

            {

                named = this.saveFileDialog1.FileName;

            }
        }

        /// <summary>
        /// Writes only the selected repeaters, without the raw points. If the save dialog is
        /// cancelled, the default name built from the raw points path plus "output.txt" is used.
        /// </summary>
        private void butSaveToFile_Click(object sender, EventArgs e)
        {
            string outputfilename = this.theModel.getRawPointsFilePath() + "output.txt";
            List<PtResult> rps = this.getSelectedOptionalRepeaters(false);
            List<string> csvstrings = new List<string>();
            this.SaveFD(ref outputfilename);
            // The dialog is shown before this check, so an empty selection still asks for a file
            // name before the message.
            if (rps.Count == 0)
            {
                MessageBox.Show("no items selected");
                return;
            }
            foreach (PtResult rx in rps) csvstrings.Add(rx.WriteToCSV());

            try
            {
                File.WriteAllLines(outputfilename, csvstrings.ToArray());
                MessageBox.Show("File " + outputfilename + " has beeen written with" + rps.Count.ToString() + " repeaters");
            }
            catch (System.Exception x)
            {
                MessageBox.Show((x.Message)); ;
            }


        }
    }
}
