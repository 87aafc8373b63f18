/*
 * Lets the user edit repeater settings kept on the routing object `cr` and on `qc`: meter type IDs
 * for bridge and base repeaters, the base capacity and chain depth, and the two candidate file
 * paths. `Load` copies these settings into the controls. `OK` writes them back only when the two
 * meter types differ and neither is above `maxMeterTypeId`. Because `butOK` carries
 * `DialogResult.OK`, the click then closes the form. `FormClosing` repeats the checks, shows why
 * and cancels the close, so rejected values never reach `cr`. The browse, create and test buttons
 * fill or inspect the path text boxes, and the create buttons may also store changed boundary and
 * street paths on the model.
 */
using System;
using System.Windows.Forms;
using System.IO;

using ALLATIA.Geo;
using ALLATIA.Util;

namespace AMeshModel
{
	public partial class RepeaterFileSetup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by `OK` and cleared by `Cancel`; `FormClosing` validates only while this is true.
		/// </summary>
		bool				onOK							= false;

        #region # Member Variables
        LargeScaleMeshControls qc;
        /// <summary>
        /// Taken from `qc` in the constructor; `Load` reads from it and `OK` writes to it.
        /// </summary>
        CapacityRouting cr;
        ModelParameters model;
        #endregion

		public RepeaterFileSetup(ModelParameters _model,LargeScaleMeshControls qcontrol)
		{
            model = _model;
            qc = qcontrol;
            cr = qc.theCapacityRouting; 
			InitializeComponent();
			// Replaces the default with the highest ID in the model's meter type list; this bound
			// is used by `OK`, `FormClosing` and both `ValueChanged` handlers.
			maxMeterTypeId = MeterTypeList.GetMeterTypes(_model).getMaxID();
		}
    
        /// <summary>
        /// Field initializers run before the constructor body, so this 99 is overwritten whenever
        /// the constructor finishes.
        /// </summary>
        private int maxMeterTypeId = 99;
		

		private void numHop_ValueChanged(object sender, System.EventArgs e)
		{
		
		}

		private void RepeaterFileSetup_Load(object sender, System.EventArgs e)
		{
            cx_useBaseLogic.Checked = qc.RespectBaseRepeaterLogic;

            // `NumericUpDown` throws if a stored value lies outside `Minimum`/`Maximum`. The meter
            // type and chain depth boxes keep the default 0–100 range, and capacity allows
            // 0–10000.
            numBridgeMeterType.Value = (decimal)cr.repeaterBridgeID;
            num_BaseRepCapacity.Value = (decimal)cr.repeaterBaseLimit;
            num_BaseChainDepth.Value = (decimal)cr.RepeaterBaseChainDepth;

            tbBaseFile.Text = cr.getBaseRepeaterFilename();
            tbBridgeFile.Text = cr.getBridgeRepeaterFilename();
            
			// Assigning a meter type raises its `ValueChanged` handler, which may clamp an
			// out-of-range ID loaded from `cr`.
			numBaseMeterType.Value = (decimal)cr.repeaterBaseID;
			groupBoxShowCLR.Visible = true; 
            // Setting `Checked` above raises `CheckedChanged` only when the value actually
            // changes, so the handler is called directly to make the enabled state match the
            // checkbox.
            cx_useBaseLogic_CheckedChanged(sender, e);
		}

		private void butOK_Click(object sender, System.EventArgs e)
		{
			onOK = true;
			// Example: bridge 3 and base 3 returns here, leaving `cr` untouched. The form still
			// closes through `DialogResult`, and `FormClosing`, seeing `onOK` true, reports the
			// clash and cancels.
			if ((int)numBridgeMeterType.Value == (int)numBaseMeterType.Value || (int)numBridgeMeterType.Value > maxMeterTypeId || (int)numBaseMeterType.Value > maxMeterTypeId)
				return;

            qc.RespectBaseRepeaterLogic = cx_useBaseLogic.Checked;
            cr.repeaterBaseID = (int)numBaseMeterType.Value;
            cr.repeaterBaseLimit = (int)num_BaseRepCapacity.Value;
            cr.RepeaterBaseChainDepth = (int)num_BaseChainDepth.Value;
            // The base and bridge settings are written only after the check above has passed, so a
            // rejected `OK` changes neither group.
            cr.setBaseRepeaterFilename(tbBaseFile.Text); 

            cr.repeaterBridgeID = (int)numBridgeMeterType.Value;
            cr.setBridgeRepeaterFilename(tbBridgeFile.Text); 
        }
        
        internal void SaveFD(ref  System.Windows.Forms.TextBox tb)
        {
            // A non-blank box starts the dialog in the existing file's folder, or in the project
            // directory if no such file exists. A blank box starts there with an empty name.
            if (tb.Text.Trim().Length != 0)
            {
                if (!File.Exists(tb.Text))
                    saveFileDialog1.InitialDirectory = DataPath.GetProjectDir();
                else
                    saveFileDialog1.InitialDirectory = Directory.GetParent(tb.Text).FullName;
                saveFileDialog1.FileName = tb.Text.Trim();
            }
            else
            {
                saveFileDialog1.InitialDirectory = DataPath.GetProjectDir();
                saveFileDialog1.FileName = "";
            }
            // The box is changed only when the user confirms; cancelling the dialog keeps the old
            // text.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tb.Text = saveFileDialog1.FileName;
            }
        }

        internal void OpenFD(ref System.Windows.Forms.TextBox tb)
        {
            OpenFileDialog lofd = this.openFileDialog1;
            lofd.ShowHelp = true;

            // Same start-folder rules as `SaveFD`, applied to the shared open dialog.
            if (tb.Text.Trim().Length != 0)
            {
                if (!File.Exists(tb.Text))
                    lofd.InitialDirectory = DataPath.GetProjectDir();
                else
                    lofd.InitialDirectory = Directory.GetParent(tb.Text).FullName;
                lofd.FileName = tb.Text.Trim();
            }
            else
            {
                lofd.InitialDirectory = DataPath.GetProjectDir();
                lofd.FileName = "";
            }
            if ( lofd.ShowDialog() == DialogResult.OK)
            {
                tb.Text = lofd.FileName;
            }
            
        }

        private void butBrowseBridgeFile_Click(object sender, System.EventArgs e)
        {
            OpenFD(ref tbBridgeFile);
        }

        private void butBrowseBaseFile_Click(object sender, System.EventArgs e)
        {
            OpenFD(ref tbBaseFile); 
        }


		private void butCreateBridgeCan_Click(object sender, System.EventArgs e)
        {
            string candidateFilePath = tbBridgeFile.Text;
            int meterTypeID =  (int) numBridgeMeterType.Value;
            // The default antenna height of the selected meter type is handed to the snapper.
            double antennaHeight = MeterTypeList.GetMeterTypes(model).getDefaultAntennaHeight(meterTypeID);
            this.RunCreateRouterCandidatesFileDialog(ref candidateFilePath, antennaHeight);
            // The path comes back through `ref` and is copied to the box whatever the snapper
            // returned.
            tbBridgeFile.Text = candidateFilePath;
        }

		private void butCreateBaseCan_Click(object sender, System.EventArgs e)
        {
            string candidateFilePath = tbBaseFile.Text;
            int meterTypeID = (int)numBaseMeterType.Value;
            double antennaHeight = MeterTypeList.GetMeterTypes(model).getDefaultAntennaHeight(meterTypeID);
            this.RunCreateRouterCandidatesFileDialog(ref candidateFilePath, antennaHeight);
            tbBaseFile.Text = candidateFilePath;
        }

        private void RunCreateRouterCandidatesFileDialog(ref string candidatesFile, double antennaHeight)
        {
            string mapFile = model.getRawPointsFilePath();
            // Stored paths are detokenized for the snapper, and re-tokenized below only on
            // success. On failure, boundary and street edits are dropped, but `candidatesFile`
            // still flows back to the caller.
            string boundaryFileLocal = DataPath.Detoken(model.auto_placement.snap.boundaryFile);
            string streetLinksFileLocal = DataPath.Detoken(model.auto_placement.snap.streetDir);

            if (RepeaterSnap.runSnapper(
                ref model.auto_placement,
                ref boundaryFileLocal,
                ref	candidatesFile,
                ref streetLinksFileLocal,
                mapFile,
                antennaHeight ))
            {
                model.auto_placement.snap.boundaryFile = DataPath.Tokenize(boundaryFileLocal);
                model.auto_placement.snap.streetDir = DataPath.Tokenize(streetLinksFileLocal);
            }

        }

        private void btnCreateBridgesFromTowers_Click(object sender, System.EventArgs e)
        {
            this.CreateFromTower(tbBridgeFile);
        }

        private void butCreateBasesFromTowers_Click(object sender, System.EventArgs e)
        {
            this.CreateFromTower(tbBaseFile);
        }

        private void CreateFromTower(TextBox candidatesBox)
        {
            string boundaryFileLocal = DataPath.Detoken(model.auto_placement.snap.boundaryFile);
            string candidatesLocal = candidatesBox.Text;

            // Unlike the snapper path, the candidates box is updated only when `runTowerSnapper`
            // returns true.
            if (CreateRoutersFromTowerDB.runTowerSnapper(
                ref model.auto_placement,
                ref boundaryFileLocal,
                ref candidatesLocal,
                model.towers_poles_database_path,
                Propagation.Use_building_db_for_height_lookup))
            {
                model.auto_placement.snap.boundaryFile = DataPath.Tokenize(boundaryFileLocal);
                candidatesBox.Text = candidatesLocal; 
            }
        }

		private void butTestBridge_Click(object sender, System.EventArgs e)
        {
            TestFileInner(tbBridgeFile.Text, "bridge file", ref butTestBridge);
        }

		/// <summary>
		/// Reports through the button's own text. Each line counts as good if `ReadPair` parses it
		/// and as bad otherwise, blank lines included. Example: a file with 10 lines, 8 of them
		/// parsing, shows 8 good and 2 bad, followed by the path. An empty file shows 0 good and no
		/// bad part.
		/// </summary>
		private void TestFileInner(string candidates, string label, ref System.Windows.Forms.Button but)
        {
            if (!File.Exists(candidates))
            {
                but.Text = " Test " + label + " not found :" + candidates;
                return;
            }

            string[] lines = File.ReadAllLines(candidates);
            // One point object is reused for every line, since only the parse result is counted.
            ALLATIA.Geo.LatLng.LatLongPt pt = new ALLATIA.Geo.LatLng.LatLongPt();
            int good = 0;
            int bad = 0;
            foreach (string line in lines)
            {
                if (pt.ReadPair(line))
                    good++;
                else
                    bad++;
            }
            string extra = ".";
            if (bad > 0) 
                extra += " and " + bad + " bad points.";
            but.Text = " Test " + label + " has " + good + " good pts." + extra + " " + candidates;
        }

        private void numBridgeMeterType_ValueChanged(object sender, System.EventArgs e)
        {
            int bridgeID = (int)numBridgeMeterType.Value;
            int baseID   = (int)numBaseMeterType.Value;
            // Clamps to one below the maximum. Example: with `maxMeterTypeId` 12, entering 15
            // becomes 11. The nested `ValueChanged` sees 11 ≤ 12 and stops.
            if (bridgeID > maxMeterTypeId)
                numBridgeMeterType.Value = (decimal)(maxMeterTypeId - 1);
        }

        private void numBaseMeterType_ValueChanged(object sender, System.EventArgs e)
        {
            int baseID = (int)numBaseMeterType.Value;
            int bridgeID = (int)numBridgeMeterType.Value;
            if (baseID > maxMeterTypeId)
                numBaseMeterType.Value = (decimal)(maxMeterTypeId - 1);
        }

        /// <summary>
        /// All three checks run, so several messages can appear in turn before the close is
        /// cancelled.
        /// </summary>
        private void RepeaterFileSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!onOK)
                return;
            int bridgeID = (int)numBridgeMeterType.Value;
            int baseID = (int)numBaseMeterType.Value;
            if (bridgeID == baseID)
            {
                MessageBox.Show("Bridge and Base metertypes must be distinct.");
                e.Cancel = true;
            }
            if (bridgeID > maxMeterTypeId)
            {
                MessageBox.Show("Bridge meter type exceeds limit.");
                e.Cancel = true;
            }
            if (baseID > maxMeterTypeId)
            {
                MessageBox.Show("Base meter type exceeds limit.");
                e.Cancel = true;
            }
        }

        private void butCancel_Click(object sender, System.EventArgs e)
        {
            // Clearing the flag lets the Cancel close skip validation.
            onOK = false;
        }

        private void butTestBase_Click(object sender, System.EventArgs e)
        {
            TestFileInner(tbBaseFile.Text, "base file", ref butTestBase);
        }

        /// <summary>
        /// Greys out capacity and chain depth when base constraints are off; their values are still
        /// saved by `OK`.
        /// </summary>
        private void cx_useBaseLogic_CheckedChanged(object sender, EventArgs e)
        {
            bool enable = cx_useBaseLogic.Checked;
            label_ChainDepth.Enabled = enable;  
            label_RepeaterCapacity.Enabled = enable; 
            num_BaseChainDepth.Enabled = enable;  
            num_BaseRepCapacity.Enabled = enable; 

        }
   }
}
