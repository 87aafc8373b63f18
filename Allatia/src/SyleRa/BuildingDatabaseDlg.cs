/*
 * Edits a BuildingDatabaseInfo through a modal dialog. The constructor copies the info's values
 * into the controls, the browse buttons fill path boxes from file and folder pickers, and the OK
 * handler checks the paths before copying the controls back into the info. The height error margin
 * is held in the info in the unit labelled "m" and is shown in feet when the English measurement
 * system is active, so it is converted both on load and on save. Setting DialogResult to None in
 * the OK handler keeps the dialog open and skips the write-back. Cancel never writes anything
 * back.
 */
namespace SyleRa
{
    using System.Windows.Forms;

    public partial class BuildingDatabaseDlg : Form
    {
        /// <summary>
        /// Source and destination of the edited values: infoToControls reads from this field and
        /// controlsToInfo writes to it.
        /// </summary>
        private ALLATIA.Core.DatabaseInfo.BuildingDatabaseInfo _infoFile;

        public BuildingDatabaseDlg(
            ALLATIA.Core.DatabaseInfo.BuildingDatabaseInfo infoFile, string[] managedTemplateNames)
        {
            this.InitializeComponent();

            this._infoFile = infoFile;

            // Items must be present before infoToControls sets SelectedIndex, because an index
            // outside the item range throws ArgumentOutOfRangeException; -1 clears the selection.
            this.comboBoxTemplate.Items.AddRange(managedTemplateNames);

            this.infoToControls();

            // CheckedChanged fires only when Checked actually changes, so if the loaded value is
            // false the handler never runs; these lines disable the DAS controls in that case.
            this.textDAS.Enabled = this.checkBoxDAS.Checked;
            this.browseDAS.Enabled = this.checkBoxDAS.Checked;

            // This runs after infoToControls because the loaded value is still in metres. Maximum
            // is scaled before Value so that the scaled value does not exceed the old maximum,
            // which would throw. For example, a stored margin of 2 becomes 2 × CALC_M_FT, shown as
            // feet.
            if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                this.labelUnits.Text = "ft";
                this.numericHeightErrorMargin.Maximum *= (decimal) ALLATIA.Core.MapPrefInfo.CALC_M_FT;
                this.numericHeightErrorMargin.Value *= (decimal) ALLATIA.Core.MapPrefInfo.CALC_M_FT;
            }
        }

        /// <summary>
        /// Copies every info value into its control. The stored height margin must fit the
        /// control's range, or the Value assignment throws.
        /// </summary>
        private void infoToControls()
        {
            this.textBuildingFloorplanDirectory.Text
                = this._infoFile.BuildingFloorplanDatabasePath;
            this.textWallMaterial.Text = this._infoFile.WallMaterialTypeDataFilename;
            this.textBuildingAttribute.Text = this._infoFile.BuildingAttributeFilename;
            this.checkBoxDAS.Checked = this._infoFile.UseBuildingDasDesignFiles;
            this.textDAS.Text = this._infoFile.BuildingDasDatabasePath;
            this.comboBoxTemplate.SelectedIndex = this._infoFile.BuildingDasTxTemplateIndex;
            this.checkBoxPreprocess.Checked
                = this._infoFile.PreprocessBuildingDataForWallClosuresConnections;
            this.numericHeightErrorMargin.Value
                = (decimal) this._infoFile.BuildingHeightErrorMargin;
        }

        /// <summary>
        /// Inverse of infoToControls, called only after all OK checks pass.
        /// </summary>
        private void controlsToInfo()
        {
            this._infoFile.BuildingFloorplanDatabasePath
                = this.textBuildingFloorplanDirectory.Text;
            this._infoFile.WallMaterialTypeDataFilename = this.textWallMaterial.Text;
            this._infoFile.BuildingAttributeFilename = this.textBuildingAttribute.Text;
            this._infoFile.UseBuildingDasDesignFiles = this.checkBoxDAS.Checked;
            this._infoFile.BuildingDasDatabasePath = this.textDAS.Text;
            this._infoFile.BuildingDasTxTemplateIndex = this.comboBoxTemplate.SelectedIndex;
            this._infoFile.PreprocessBuildingDataForWallClosuresConnections
                = this.checkBoxPreprocess.Checked;
            double heightErrorMargin = (double) this.numericHeightErrorMargin.Value;
            // Divides by the factor the constructor multiplied by, so the info always receives
            // metres whatever unit is displayed.
            if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                heightErrorMargin /= (double) ALLATIA.Core.MapPrefInfo.CALC_M_FT;
            }
            this._infoFile.BuildingHeightErrorMargin = heightErrorMargin;
        }

        private void checkBoxDAS_CheckedChanged(object sender, System.EventArgs e)
        {
            this.textDAS.Enabled = this.checkBoxDAS.Checked;
            this.browseDAS.Enabled = this.checkBoxDAS.Checked;
        }

        /// <summary>
        /// Seeds the picker with the typed path. If the picker is cancelled, the text box keeps its
        /// old value.
        /// </summary>
        private void browseBuildingFloorplanDirectory_Click(object sender, System.EventArgs e)
        {
            this.browserBuildingFloorplanDirectory.SelectedPath
                = this.textBuildingFloorplanDirectory.Text;
            if (this.browserBuildingFloorplanDirectory.ShowDialog() == DialogResult.OK)
            {
                this.textBuildingFloorplanDirectory.Text
                    = this.browserBuildingFloorplanDirectory.SelectedPath;
            }
        }

        private void browseWallMaterial_Click(object sender, System.EventArgs e)
        {
            // When the text has no backslash, both stay empty and the picker opens at its default
            // location with no file name.
            string path = "";
            string file = "";
            // Splits at the last backslash: "C:\data\walls.txt" gives path "C:\data" and file
            // "walls.txt".
            int index = this.textWallMaterial.Text.LastIndexOf("\\");
            if (index >= 0)
            {
                path = this.textWallMaterial.Text.Remove(index);
                file = this.textWallMaterial.Text.Remove(0, index + 1);
            }
            this.openWallMaterial.InitialDirectory = path;
            this.openWallMaterial.FileName = file;
            if (this.openWallMaterial.ShowDialog() == DialogResult.OK)
            {
                this.textWallMaterial.Text = this.openWallMaterial.FileName;
            }
        }

        /// <summary>
        /// Unlike the wall material picker, this one is not seeded from the current text.
        /// </summary>
        private void browseBuildingAttribute_Click(object sender, System.EventArgs e)
        {
            if (this.openBuildingAttribute.ShowDialog() == DialogResult.OK)
            {
                this.textBuildingAttribute.Text = this.openBuildingAttribute.FileName;
            }
        }

        private void browseDAS_Click(object sender, System.EventArgs e)
        {
            this.browserDAS.SelectedPath = this.textDAS.Text;
            if (this.browserDAS.ShowDialog() == DialogResult.OK)
            {
                this.textDAS.Text = this.browserDAS.SelectedPath;
            }
        }

        private void buttonEditWallMaterial_Click(object sender, System.EventArgs e)
        {
            // Opens the editor on whatever path is typed, even if that path is unchecked or empty.
            // The dialog result is ignored and the text box is not changed.
            var dlg = new ObstacleMaterialTypeDlg(this.textWallMaterial.Text);
            dlg.ShowDialog();
        }

        /// <summary>
        /// The form's DialogResult is already OK when Click runs, because the button's DialogResult
        /// is OK. Each failed check sets it to None and shows a warning. The groups are
        /// independent, so one click can show up to three warnings: building directory, wall
        /// material file, and DAS directory.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // verify correct Building/Floorplan dir is set
            if (this.textBuildingFloorplanDirectory.Text == "")
            {
                this.DialogResult = DialogResult.None;
                string message = "Building directory is empty.  "
                    + "No building database directory set.";

                string caption = "Warning";

                System.Windows.Forms.MessageBox.Show(
                    message,
                    caption,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else if (!System.IO.Directory.Exists(this.textBuildingFloorplanDirectory.Text))
            {
                this.DialogResult = DialogResult.None;
                string message = "Building directory "
                    + this.textBuildingFloorplanDirectory.Text
                    + " is not a directory or does not exist."
                    + "No building database directory set.";

                string caption = "Warning";

                System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            //need file for wall material types
            if (this.textWallMaterial.Text == "")
            {
                this.DialogResult = DialogResult.None;

                string message = "You must provide a wall material type"
                    + " data filename.";
                string caption = "Warning";
                System.Windows.Forms.MessageBox.Show(
                    message,
                    caption,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else if (!System.IO.File.Exists(this.textWallMaterial.Text))
            {
                this.DialogResult = DialogResult.None;
                string message = "You must provide a valid material type"
                    + " data filename.";
                string caption = "Warning";

                System.Windows.Forms.MessageBox.Show(
                    message,
                    caption,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }

            // DAS paths are checked only when DAS use is ticked; otherwise any DAS text is saved
            // without checks.
            if (this.checkBoxDAS.Checked)
            {
                // verify correct DAS dir
                if (this.textDAS.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    string message = "DAS directory is empty.  No DAS database directory set.";

                    string caption = "Warning";

                    System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else if (!System.IO.Directory.Exists(this.textDAS.Text))
                {
                    this.DialogResult = DialogResult.None;
                    string message = "DAS directory " + this.textDAS.Text
                        + " is not a directory or does not exist.  No DAS database directory set.";
                    string caption = "Warning";

                    System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else if (this.textBuildingFloorplanDirectory.Text == this.textDAS.Text)
                {
                    this.DialogResult = DialogResult.None;
                    string message = "DAS directory " + this.textDAS.Text
                        + " is the same directory as the Building directory."
                        + " These 2 must be different. No DAS database directory set.";
                    string caption = "Warning";

                    System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }

            // Still OK only if no check failed; only then is the info updated and the dialog
            // allowed to close.
            if (this.DialogResult != DialogResult.None)
            {
                this.controlsToInfo();
            }
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            // Opens help contents under this dialog's key.
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("BuildingDatabaseDlg");
        }
    }
}
