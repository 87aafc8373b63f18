/*
 * Edits the repeater propagation settings of the ModelParameters object handed to the constructor,
 * which the caller reads back through getTheModel. On load, the model's repeaterProp values are
 * copied into the controls, the transmitter group list is filled, and the area-study combo box is
 * bound to the available Mxx headers. Save writes the checkbox, range and group values back to the
 * model. The propagation sub-dialog and the area-study combo box write to repeaterProp as soon as
 * they change, without waiting for Save. Verify compares sector names across the chosen
 * transmitter group and the two area studies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using allatia.mxxHeader;
using ALLATIA.Util;
using ALLATIA.Util.Help;

namespace AMeshModel
{
    public partial class repeaterPropagation : Form
    {
        /// <summary>
        /// Shared state for every handler: all reads and writes of settings go through this model's
        /// repeaterProp.
        /// </summary>
        ModelParameters theModel;

        public ModelParameters getTheModel()
        {
            return theModel;
        }
        public repeaterPropagation(ModelParameters model)
        {
            InitializeComponent();
            theModel = model;
        }

        /// <summary>
        /// Binds one MxxHeader per file from getMxxFiles and preselects the entry whose FileName
        /// matches repeaterProp.mxxFile, ignoring case. If nothing matches, the first entry is
        /// selected; if several match, the last one wins. For example, with files a, b, c and a
        /// current file "B", the index is 1. Returns false only when the model has no Mxx header.
        /// An empty file list leaves the box unbound but still returns true.
        /// </summary>
        internal bool SetupMXXComboBox(ref System.Windows.Forms.ComboBox mxxComboBox)
        {

            // Stops before binding anything, so the combo box stays empty after this message.
            if (theModel.getMxxHeader() == null)
            {
                MessageBox.Show("Required Mxx file does not exist: " + theModel.repeaterProp.mxxFile + "\n Please run the area study.");
                return false;
            }
            string[] roroMxxFiles = ModelParameters.getMxxFiles();

            int index = 0;
            System.Collections.ArrayList entries = new System.Collections.ArrayList();
            for (int i = 0; i < roroMxxFiles.Length; i++)
            {
                MxxHeader theHeader = new MxxHeader(roroMxxFiles[i]);
                entries.Add(theHeader);
                String currentFile = theModel.repeaterProp.mxxFile;
                if (theHeader.FileName.ToLower() == currentFile.ToLower())
                {
                    index = i;
                }
            }
            if (roroMxxFiles.Length > 0)
            {
                mxxComboBox.DataSource = entries;
                mxxComboBox.DisplayMember = "StudyName";
                mxxComboBox.ValueMember = "FileName";
                // Changing SelectedIndex raises SelectedIndexChanged, so the handler below may
                // write the chosen file back to repeaterProp.mxxFile.
                mxxComboBox.SelectedIndex = index;
            }
            return true;

        }
        private void repeaterPropagation_Load(object sender, EventArgs e)
        {
            this.labelRORO.Text = theModel.repeaterProp.propagate.PropName;
            cx_useRRforRM.Checked = theModel.repeaterProp.includeRepeaterMeterLinks;
            cx_useDirectLookup.Checked = theModel.repeaterProp.useP2Plinks;
            // A model value outside the control's Minimum/Maximum makes this assignment throw.
            this.numMaxRouterRepeaterKM.Value = (decimal)theModel.repeaterProp.maxRangeT_R;
            this.numMaxRepRepDistKM.Value = (decimal)theModel.repeaterProp.maxRangeR_R;

            List<string> txGroups = TransmitterLookup.GetAllGroupNames();
            this.cb_tx_group.Items.AddRange(txGroups.ToArray());
            // If the stored group is not in the list, SelectedIndex stays -1 and the next line
            // falls back to the first group. With no groups at all, nothing is selected.
            this.cb_tx_group.SelectedItem = theModel.repeaterProp.propagate.selected_tx_group;
            if(this.cb_tx_group.SelectedIndex < 0 && txGroups.Count > 0){ this.cb_tx_group.SelectedItem = txGroups[0];}
            SetupMXXComboBox(ref this.cb_MXX);
            // Setting Checked above raises CheckedChanged only when the value actually changes.
            // This explicit call makes the enabled state match the box even when it stays
            // unchecked.
            cx_useDirectLookup_CheckedChanged(sender, e);

        }
        
        private void butRouterRouter_Click(object sender, EventArgs e)
        {
            // The dialog edits a clone, so cancelling it leaves the model's propagation untouched.
            // Only OK replaces it with the form's result.
            Propagation pathPropagation = theModel.repeaterProp.propagate.ClonePropagation();
            PropagationForm theForm = new PropagationForm(pathPropagation);
            DialogResult result = theForm.ShowDialog();
            
            
            if (result == DialogResult.OK)
            {
                theModel.repeaterProp.propagate = theForm.propagate;
            }
            // Refreshed on both OK and cancel. After a cancel it simply shows the unchanged name.
            this.labelRORO.Text = theModel.repeaterProp.propagate.PropName;
        }

        private void butSaveSettings_Click(object sender, EventArgs e)
        {
            // Without a selection, the first group is stored. With an empty list, the previously
            // stored group is kept.
            if (this.cb_tx_group.SelectedIndex >= 0)
            {
                theModel.repeaterProp.propagate.selected_tx_group = this.cb_tx_group.SelectedItem as string;
            }
            else if (this.cb_tx_group.Items.Count > 0)
            {
                theModel.repeaterProp.propagate.selected_tx_group = this.cb_tx_group.Items[0] as string;
            }
            theModel.repeaterProp.includeRepeaterMeterLinks = this.cx_useRRforRM.Checked;
            // Point-to-point links are forced on whenever the model is not using Mxx files, even
            // if the box is unchecked.
            theModel.repeaterProp.useP2Plinks = this.cx_useDirectLookup.Checked || !theModel.UsingMxxFiles; 
            theModel.repeaterProp.maxRangeT_R = (double)this.numMaxRouterRepeaterKM.Value;
            theModel.repeaterProp.maxRangeR_R = (double)this.numMaxRepRepDistKM.Value;
        }

        private void cb_MXX_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cb_MXX.SelectedItem != null)
            {
                MxxHeader selectedHeader = cb_MXX.SelectedItem as MxxHeader;
                if (selectedHeader == null) return;
                // Written immediately on selection, so the choice persists even if the dialog is
                // then cancelled.
                theModel.repeaterProp.mxxFile = DataPath.Tokenize(selectedHeader.FileName);
            }
        }

        private void cx_useDirectLookup_CheckedChanged(object sender, EventArgs e)
        {
            // The range and group controls feed only point-to-point router-repeater lookups, so
            // they are enabled only in that mode.
            this.numMaxRouterRepeaterKM.Enabled = cx_useDirectLookup.Checked;
            this.cb_tx_group.Enabled = cx_useDirectLookup.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("repeaterpropagation");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // With no group selected, the method returns without showing any message.
            if (this.cb_tx_group.SelectedIndex < 0) return;
            string selectedTxGroup = (string)this.cb_tx_group.SelectedItem;
            List<string> groupSectorNames = TransmitterLookup.GetActiveSectorListForGroup(selectedTxGroup);
            // This study comes from the model's main Mxx path; the next line uses the repeater
            // study file.
            List<string> areaStudyNames = PreparePropagation.GetTxNamesFromMxxFile(this.theModel.getMxxPath());
            List<string> roroStudyNames = PreparePropagation.GetTxNamesFromMxxFile(theModel.repeaterProp.mxxFile);
            List<string> excessGroupSectors = new List<string>();
            // Matching uses exact, case-sensitive string membership. For example, group {A,B,C}
            // against area {B,C,D} gives A as excess in the group and D as excess in the area.
            foreach( string sec in groupSectorNames)
            {
                if (!areaStudyNames.Contains(sec))
                {
                    excessGroupSectors.Add(sec);
                }
            }
            List<string> excessSectorsInArea = new List<string>();
            foreach( string sec in areaStudyNames)
            {
                if (!groupSectorNames.Contains(sec))
                {
                    excessSectorsInArea.Add(sec);
                }
            }

            {
                
                // Holds the "consistent" text, which is cleared once any difference is found and
                // appended after the details.
                string message   = "\nSectors/routers from Txgroup are consistent with area study.\n";
                string message2 = "Comparison of Txgroup to sectors meter Area Study\n";

                if (excessGroupSectors.Count > 0)
                {
                    message = "";
                    message2 += "Excess sectors in Txgroup: " + excessGroupSectors.Count + "\n";
                    // Only the first 32 names are listed, though the count shows the full total.
                    for (int i = 0; i < Math.Min(32, excessGroupSectors.Count); i++)
                    {
                        message2 += excessGroupSectors[i] + " ";
                    }
                }
                if (excessSectorsInArea.Count > 0)
                {
                    message = "";
                    message2 +=  "\nExcess sectors in area study: " + excessSectorsInArea.Count + "\n";
                    for (int i = 0; i < Math.Min(32, excessSectorsInArea.Count); i++)
                    {
                        message2 += excessSectorsInArea[i] + " ";
                    }
                }
                message2 += message;
                
                // Compare sector lists of two area studies
                message2 += "\nComparison of repeater area study to meters area study\n";
                // The same cleared-on-difference scheme is reused for the comparison between the
                // two studies.
                message = "\nSectors/routers from the two selected area studies are consistent";
                List<string> excessRoroSectors = new List<string>();
                foreach (string sec in roroStudyNames)
                {
                    if (!areaStudyNames.Contains(sec))
                    {
                        excessRoroSectors.Add(sec);
                    }
                }
                List<string> excessSectorsInAreaStudy = new List<string>();
                foreach (string sec in areaStudyNames)
                {
                    if (!roroStudyNames.Contains(sec))
                    {
                        excessSectorsInAreaStudy.Add(sec);
                    }
                }

                if (excessRoroSectors.Count > 0)
                {
                    message = "";
                    message2 += "Excess sectors in repeater area: " + excessRoroSectors.Count + "\n";
                    for (int i = 0; i < Math.Min(32, excessRoroSectors.Count); i++)
                    {
                        message2 += excessRoroSectors[i] + " ";
                    }
                }
                if (excessSectorsInAreaStudy.Count > 0)
                {
                    message = "";
                    message2 += "\nExcess sectors in area study: " + excessSectorsInAreaStudy.Count + "\n";
                    for (int i = 0; i < Math.Min(32, excessSectorsInAreaStudy.Count); i++)
                    {
                        message2 += excessSectorsInAreaStudy[i] + " ";
                    }
                }

                // Final report
                MessageBox.Show(message2 + message);
            }
        }
    }
}
