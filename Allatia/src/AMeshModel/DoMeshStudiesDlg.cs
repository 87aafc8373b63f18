/*
 * Lets the user set up propagation, run the mesh setup-and-sort for a transmitter group, and clear
 * propagation caches. Every handler reads and writes the one ModelParameters object held in
 * _ModelHolder. Load fills the group combo and sets txGroupForSetup. Changing the group rebuilds
 * the transmitter data list and marks the path cache for reset. The setup work runs between
 * SetPropSelectionState(SETUP) and EndPropSelectionState(SETUP), and updateClearCache is called
 * after propagation settings change so the clear-cache buttons match them.
 */
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using ALLATIA.Util.Help;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoRouterPlacement;

namespace AMeshModel
{
    public partial class DoMeshStudiesDlg : Form 
    {
        /// <summary>
        /// Holds the model shared by all handlers; the constructor points its model at the caller's
        /// ModelParameters, so edits made here land in the caller's object.
        /// </summary>
        private ModelHolder _ModelHolder = null;
        /// <summary>
        /// Returns the model's selectedTxGroup, which Load may already have replaced with "Master
        /// group".
        /// </summary>
        public String GetSelectedTxGroup() { return _ModelHolder.model.selectedTxGroup; }
        
        public DoMeshStudiesDlg(ModelParameters modelParameters)
        {
            this._ModelHolder = new ModelHolder(modelParameters);
            // Assigned after the holder is built, so the holder's model is the caller's object
            // whatever the ModelHolder constructor stored.
            _ModelHolder.model = modelParameters;
            InitializeComponent();
        }

        private void _btnSetupPropParameters_Click(object sender, EventArgs e)
        {
            _ModelHolder.model.SetPropSelectionState(MeshParams.propagationChoice.SETUP);

            // The dialog edits a clone, so a cancel leaves the live model untouched; only Yes or
            // OK copies the propagations back through SetPropagations.
            ModelParameters model = _ModelHolder.model.CloneModelParameters();
            PreparePropagation form = new PreparePropagation(null, model, false, true, AllowCacheDel: false);

            DialogResult result = form.ShowDialog();

            if ((result == DialogResult.Yes) || (result == DialogResult.OK))
            {
                _ModelHolder.model.SetPropagations(model);
                // The same three values from the form go into propagate, propagateS and
                // propagateR, so all three agree on the direct flag, group and sector range.
                _ModelHolder.model.propagate.getTMDirect = form.GetTMDirect();
                _ModelHolder.model.propagate.selected_tx_group = form.GetSelectedTXGroup();
                _ModelHolder.model.propagate.initial_sector_range = form.GetSectorRange();

                _ModelHolder.model.propagateS.getTMDirect = form.GetTMDirect();
                _ModelHolder.model.propagateS.selected_tx_group = form.GetSelectedTXGroup();
                _ModelHolder.model.propagateS.initial_sector_range = form.GetSectorRange();

                _ModelHolder.model.propagateR.getTMDirect = form.GetTMDirect();
                _ModelHolder.model.propagateR.selected_tx_group = form.GetSelectedTXGroup();
                _ModelHolder.model.propagateR.initial_sector_range = form.GetSectorRange();

                // The cache is dropped and reread only when the form asks for it and a path
                // manager exists.
                if (form.shouldDeleteAndReloadMemoryToBeCached && (_ModelHolder.model.pathManager != null))
                {
                    _ModelHolder.model.pathManager.DeleteCacheInMemoryAndReset_theCache();
                    // reload it into memory for the new propgroup 
                    _ModelHolder.model.pathManager.RereadSavedCacheIntoMemory();
                }
            }
            _ModelHolder.model.EndPropSelectionState(MeshParams.propagationChoice.SETUP);
            // Refreshes the clear-cache buttons, since the propagation models may have changed.
            this.updateClearCache();
         }


        private void _btnSingleCalcSettings_Click(object sender, EventArgs e)
        {
            // A validated clone of propagateR goes to QuickStudyControls; only on OK is the form's
            // propagation cloned back into propagateR, so a cancel discards the edits.
            Propagation propagate = _ModelHolder.model.propagateR.ClonePropagation();
            PropagationForm.ValidatePropagation(propagate);
            LargeScaleMeshControls theLargeScaleMeshControl = _ModelHolder.model.scaleableMeshControl;

            QuickStudyControls theForm = new QuickStudyControls(_ModelHolder.model, theLargeScaleMeshControl, propagate);
            if (theForm.ShowDialog() == DialogResult.OK)
            {
                theLargeScaleMeshControl = theForm.theLargeScaleMeshControl;
                _ModelHolder.model.propagateR = theForm.propagate.ClonePropagation();
                this.updateClearCache();
            }
        }

        private void _btnPreprocessAndSort_Click(object sender, EventArgs e)
        {
            // Passes the model's selectedTxGroup, not the combo text; the combo handler only
            // changes txGroupForSetup.
            string theGroup = _ModelHolder.model.selectedTxGroup;

            RunSetupScalableMesh(_ModelHolder.model, isFast:false /*means use dialog*/, theGroup: theGroup);
        }

        /// <summary>
        /// Serializes the model to standard\AdvancedMesh.xml under the SmartGrid directory, creates
        /// styledlg.xml through a load and save only when it is missing, and writes a
        /// SmartGridConfiguration for the raw points file. Any exception is swallowed, so a partial
        /// write fails silently.
        /// </summary>
        internal static void DoPrelimnarySaveHack(ModelParameters model)
        {
            try
            {
                // this silly hack to write out the xml file first is to get a good style file (or else you get column color issues).
                string theXmlPath = AdvancedMesh.makeFileInProjectDir(AdvancedMesh.SmartGridDir) + "\\standard\\AdvancedMesh.xml";
                string styledlg = AdvancedMesh.makeFileInProjectDir(AdvancedMesh.SmartGridDir) + "\\standard\\styledlg.xml";

                System.IO.TextWriter writer = new System.IO.StreamWriter(theXmlPath);
                System.Xml.Serialization.XmlSerializer serialized = new System.Xml.Serialization.XmlSerializer(typeof(ModelParameters));
                serialized.Serialize(writer, model);
                writer.Close();
                if (System.IO.File.Exists(styledlg) == false)
                {
                    StyleInfoPair newPair;
                    StyleInfoPair.LoadAction(styledlg, out newPair);
                    StyleInfoPair.SaveAction(styledlg, newPair);
                }

                SmartGridConfiguration config = new SmartGridConfiguration("standard", model.getRawPointsFilePath());
                config.WriteToFile();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK or the dialog-free run succeeds.
        /// </summary>
        internal bool RunSetupScalableMesh(ModelParameters model, bool isFast, string theGroup)
        {
            model.SetPropSelectionState(MeshParams.propagationChoice.SETUP);

            // Express mode forces no clutter and the free-space model on model.propagate before
            // setup begins.
            if (isFast)
            {
                model.propagate.clutterType = Propagation.clutterChoice.NONE;
                model.propagate.prop_model = Propagation.propModel.FreeSpace;
            }

            // The preliminary save runs at most once per session, because the flag is cleared
            // right after it.
            if (AdvancedMesh.xml_not_found_at_startup == true)
            {
                DoPrelimnarySaveHack(model);
                AdvancedMesh.xml_not_found_at_startup = false;
            }

            //ATTN: A danger in using the initial mxx file for the setup.  User could delete this file while megamesh is running.

            string theInitialMxxFileName = model.getInitialMxxfile();
            // Mxx files are used only when the initial file name is non-empty, getTMDirect is
            // false and the file exists. For example, a set name with getTMDirect true gives
            // false.
            if (theInitialMxxFileName == "")
            {
                model.UsingMxxFiles = false;
            }
            else
            {
                model.UsingMxxFiles = (!model.propagate.getTMDirect) && File.Exists(theInitialMxxFileName);
            }

            // Setup cannot proceed without the raw meter points file.
            if (!File.Exists(model.getRawPointsFilePath()))
            {
                MessageBox.Show("Please setup a meter points file.");
                return false;
            }
            bool wasSetup = false;
            SetupScalableMesh theForm = new SetupScalableMesh(model, theGroup);

            // On an inconsistent setup the user chooses: No aborts, and Yes clears the in-memory
            // cache, turns mxx files off, rebuilds the transmitter list and flags the cache for
            // reset.
            if (!theForm.InitializaionIsValid())
            {
                DialogResult result = MessageBox.Show(
                        "Can't run due to setup inconsistency. \nPlease rerun coverage and set the correct tx group\n" +
                        " Say yes to proceed without using mxx file", "Proceed without using mxx?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return false;
                }
                else //otherwise we'll proceed without using mxx files.
                {
                    //ATTN:  Must clear the mxx file cache here if it had been used before.
                    model.pathManager.DeleteCacheInMemoryAndReset_theCache();
                    model.UsingMxxFiles = false;
                    model.InitTxDataList(force: true);    //must be before TMdata
                    model.pathManager.TheCacheNeedsToBeResetDueToMxxFileChanges();
                }
            }

            // The normal path shows the SetupScalableMesh dialog and stores its scalable_setup on
            // the model only on OK.
            if (!isFast)
            {
                if (theForm.ShowDialog() == DialogResult.OK)
                {
                    model.scalableMeshData = theForm.scalable_setup;

                    wasSetup = true;
                }
            }
            else
            {
                // Express path: fixed values are written into the form's setup (hop_1 10, hopLag
                // 0, first hop 0.4 km, maxTracking 3, no leveling), then setup runs with no dialog
                // and its feedback text is shown in black on success or red on failure.
                TaskOwner taskOwner = new TaskOwner();
                theForm.scalable_setup.hop_1 = 10;
                theForm.scalable_setup.hopLag = 0;
                theForm.scalable_setup.hopDistanceKM_1 = 0.4;
                theForm.scalable_setup.maxTracking = 3;
                theForm.scalable_setup.performLeveling = false;
                string theFeedbackPart2;
                if (theForm.RunSetupWithNoDialog(taskOwner, out theFeedbackPart2))
                {
                    label_Feedback.ForeColor = Color.Black;
                    wasSetup = true;
                }
                else
                {
                    label_Feedback.ForeColor = Color.Red;
                    wasSetup = false;
                }
                label_Feedback.Text = theFeedbackPart2;
            }
            model.EndPropSelectionState(MeshParams.propagationChoice.SETUP);
            return wasSetup;
        }

        private void DoMeshStudiesDlg_Load(object sender, EventArgs e)
        {
            updateClearCache();
            List<string> groups = TransmitterLookup.GetAllGroupNames();
            if (!groups.Contains(_ModelHolder.model.selectedTxGroup))
            {
                labMxxGroup.Text = "previous selection= " + _ModelHolder.model.selectedTxGroup;
                _ModelHolder.model.selectedTxGroup = "Master group";
            }

            cb_tx_group.Items.AddRange(groups.ToArray());
            for (int i = 0; i < groups.Count; i++)
            {
                if (_ModelHolder.model.selectedTxGroup == groups[i])
                {
                    cb_tx_group.SelectedIndex = i;
                }
            }
            _ModelHolder.model.txGroupForSetup = SetupTxGroupToUse(_ModelHolder.model.selectedTxGroup);
        }

        /// <summary>
        /// Uses the combo text; selectedTxGroup is left unchanged. The transmitter list is rebuilt
        /// by force, and the cache is flagged for reset when a path manager exists.
        /// </summary>
        private void cb_tx_group_SelectedIndexChanged(object sender, EventArgs e)
        {
            String theGroupName = cb_tx_group.Text;

            _ModelHolder.model.txGroupForSetup = SetupTxGroupToUse(theGroupName);
            _ModelHolder.model.InitTxDataList(force: true);    //no need to get master;
            if (_ModelHolder.model.pathManager != null)
            {    //no need to delete cache since we aren't using the mxx.
                _ModelHolder.model.pathManager.TheCacheNeedsToBeResetDueToMxxFileChanges();
            }
        }

        /// <summary>
        /// Gets the group's locations from the model and shows the name and count, for example "use
        /// group:Master group  # 12" for twelve locations.
        /// </summary>
        private List<ALLATIA.Geo.LatLng.LatLongLabelPt> SetupTxGroupToUse(string theGroupName)
        {
            List<LatLongLabelPt> txLocations = _ModelHolder.model.SetupTxGroupToUse(theGroupName);

            labelSelectAGroup.Text = "use group:" + theGroupName + "  # " + txLocations.Count;
            return txLocations;
        }

        /// <summary>
        /// Each clear button is enabled only when its propagation model is FromExternal: propagateS
        /// governs the setup button and propagateR the run button. Each button's text comes from
        /// getPropModelStringAndGroup.
        /// </summary>
        internal void updateClearCache()
        {
            bool useDirect = _ModelHolder.model.propagateR.prop_model==Propagation.propModel.FromExternal;
            bool forMxx = _ModelHolder.model.propagateS.prop_model == Propagation.propModel.FromExternal;
            butClearSetup.Enabled = forMxx;
            butClearRun.Enabled = useDirect;
            butClearSetup.Text = _ModelHolder.model.propagateS.getPropModelStringAndGroup();
            butClearRun.Text = _ModelHolder.model.propagateR.getPropModelStringAndGroup();
        }

        /// <summary>
        /// Deletes the .crc files first, then removes the Cache&lt;N&gt; folder recursively, where
        /// N is propGroup, or 0 when propagate is null. For example, propGroup 3 targets "Cache3\".
        /// </summary>
        internal void ClearCacheForPropGroup(Propagation propagate)
        {
            DeleteCRCFilesInScalableMeshSubdirs();
            int cacheNumber = 0; 
            if(propagate!=null)
            {
                cacheNumber = propagate.propGroup;
            }

            string cacheDir = AdvancedMesh.makeFileInSmartGridDir("Cache"+cacheNumber.ToString() +"\\");
            if (Directory.Exists(cacheDir))
            {
                Directory.Delete(cacheDir, true);
            }

        }

        /// <summary>
        /// This will clear the crc files in the sub directories.  It doesn't remove the top directory.
        /// Files can get stale if a user regenerates the group file for example.
        /// </summary>
        internal void DeleteCRCFilesInScalableMeshSubdirs()
        {
            // Only the immediate subdirectories are searched; files in topDir itself and in deeper
            // folders are kept.
            string topDir = ScalableMesh.getScalableMeshDirectory();
            string[] dirs = Directory.GetDirectories(topDir);
            foreach (var dir in dirs)
            {
                string[] files = Directory.GetFiles(dir, "*.crc");
                foreach (var file in files)
                {
                    File.Delete(file);
                }
            }
        }


        private void butClearPropagation_Click(object sender, EventArgs e)
        {
            if (this._ModelHolder.model == null)
            {
                return;
            }
            Pathlossmanager cache = this._ModelHolder.model.pathManager;
        }
        /// <summary>
        /// Clears the disk cache for propagateS's group, then the in-memory cache when a path
        /// manager exists.
        /// </summary>
        private void butClearSetup_Click(object sender, EventArgs e)
        {
            this.ClearCacheForPropGroup( this._ModelHolder.model.propagateS);
            if (this._ModelHolder.model == null)
            {
                return;
            }
            if (this._ModelHolder.model.pathManager != null)
            {
                this._ModelHolder.model.pathManager.DeleteCacheInMemoryAndReset_theCache();
            }
        }

        /// <summary>
        /// Same as the setup clear, but for propagateR's group.
        /// </summary>
        private void butClearRun_Click_1(object sender, EventArgs e)
        {
            this.ClearCacheForPropGroup(this._ModelHolder.model.propagateR);
            if (this._ModelHolder.model == null)
            {
                return;
            }
            if (this._ModelHolder.model.pathManager != null)
            {
                this._ModelHolder.model.pathManager.DeleteCacheInMemoryAndReset_theCache();
            }
        }

        /// <summary>
        /// Opens help at the topic key for this dialog.
        /// </summary>
        private void _btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("SetupMeshStudiesDlg");
        }

        /// <summary>
        /// The express path uses the same group as the normal setup path.
        /// </summary>
        private void butFastSetup_Click(object sender, EventArgs e)
        {
            string theGroup = _ModelHolder.model.selectedTxGroup;

            RunSetupScalableMesh(_ModelHolder.model, isFast:true /*means express setup*/, theGroup:theGroup);
        }
    }
}
