/*
 * A modal form collects a layer name and the path of a geographic file or directory, and callers
 * read both through the path and layerName properties. The constructor fills the source drop-down
 * from one list of type labels and pairs each label, by position, with an entry in a second list
 * of file names. Choosing "Use specific file" unlocks manual entry and the two browse buttons. Any
 * other choice locks them and fills the path from the paired list. The OK handler sets
 * DialogResult to OK only when the path is non-empty and names an existing file or directory;
 * otherwise it warns and leaves the form open.
 */
namespace BraleVio.Layers
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ALLATIA.Util;

    /// <summary>
    /// Dialog box for editing the metadata of a geographic layer object.
    /// </summary>
    public class GeographicLayerDlg : Form
    {
        /// <summary>
        /// Choices for area boundary files.
        /// </summary>
        List<string> _types;
        /// <summary>
        /// Choices for area boundary file names.
        /// </summary>
        List<string> _BNAs;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBoxLayer;

        private TextBox textLayerName;

        private GroupBox groupBoxFile;

        private Button buttonDirectoryBrowse;
        private Button buttonFileBrowse;

        private TextBox textFileName;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonHelp;
        private Label labelFileFrom;
        private ComboBox comboBoxFileFrom;

        private OpenFileDialog openFileDialog;
        private FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// The name of the geographic file.
        /// </summary>
        public string path
        {
            get
            {
                // Returns the live text box contents: the preset path from the drop-down, or
                // whatever was typed or browsed. Read it after ShowDialog returns OK.
                return textFileName.Text;
            }
        }

        /// <summary>
        /// The name of the geographic layer.
        /// </summary>
        public string layerName
        {
            get
            {
                return textLayerName.Text;
            }
        }

        /// <summary>
        /// Display and set up the geographic layer dialog.
        /// </summary>
        /// <param name="types">Choices for area boundary files.</param>
        /// <param name="BNAs">Choices for area boundary file names.</param>
        public GeographicLayerDlg(List<string> types, List<string> BNAs)
        {
            // Every control is created here, so this call must run before any code below touches
            // them.
            InitializeComponent();

            foreach (string type in types)
            {
                comboBoxFileFrom.Items.Add(type);
            }
            // The lists are stored before SelectedIndex is set, because that assignment raises
            // SelectedIndexChanged, and its handler reads both lists.
            _types = types;
            _BNAs = BNAs;
            // Moving from -1 to 0 fires the change handler, so the path box is already filled or
            // unlocked when the form appears. An empty types list makes this line throw.
            comboBoxFileFrom.SelectedIndex = 0;

            // Specify list of filter options and filter index.
            openFileDialog.Filter = "ALLATIA data files (*.allatia)|*.allatia|Atlas boundary files (*.bna)|*.bna|MapInfo files (*.mif)|*.mif|MapInfo files (*.tab)|*.tab|ArcView shapefiles (*.shp)|*.shp|ALLATIA contour files (*.ctr)|*.ctr|ALLATIA AMW contour files (*.dtc)|*.dtc|Tower/Poles database file (*.csv)|*.csv|KML files (*.kml)|*.kml|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 10 selects the tenth description/pattern pair of the
            // filter string, "All files (*.*)".
            openFileDialog.FilterIndex = 10;
            openFileDialog.FileName = "";
            folderBrowserDialog.SelectedPath = DataPath.GetInstallDir(true) + "\\data\\";
        }

        /// <summary>
        /// Specifies the geographic file name from an Open File Browse dialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void buttonFileBrowse_Click(object sender, EventArgs e)
        {
			// Keeps only the bare name of the last chosen file, so the next browse pre-fills that
			// name without its folder. On the first click, FileName is the empty string set in the
			// constructor.
			openFileDialog.FileName = openFileDialog.SafeFileName;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textFileName.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Specifies the geographic file name from a Folder Browse dialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void buttonDirectoryBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // A directory path is stored as the geographic file name, and the OK check accepts
                // directories as well as files.
                textFileName.Text = folderBrowserDialog.SelectedPath;
            }
        }
        
        /// <summary>
        /// Opens a help dialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Event arguments.</param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("GeographicLayerDlg");
        }

        /// <summary>
        /// Accepts a file name for the geographic file name, or shows a warning dialog if no filename was given.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Event arguments.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only text passes this test and is rejected by the existence check below
            // instead.
            if (textFileName.Text == "")
            {
                // buttonOK carries no DialogResult (Mono would close the form before this handler
                // runs), so None keeps the dialog open; OK is set once the checks pass.
                DialogResult = DialogResult.None;
                string Caption = "You must enter a file name before clicking on OK!";
                string Title = "Warning";
                MessageBox.Show(Caption, Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Either an existing directory or an existing file passes. A relative path is resolved
            // against the process's current working directory.
            if (!System.IO.Directory.Exists(textFileName.Text) && !System.IO.File.Exists(textFileName.Text))
            {
                DialogResult = DialogResult.None;
                string Caption = textFileName.Text + " not found for \"Geographic File Name.\"";
                string Title = "Warning";
                MessageBox.Show(Caption, Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Setting a value other than None closes the modal form and makes ShowDialog return
            // OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Specifies the source of the area boundary file each time the list is switched.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Event arguments.</param>
        private void comboBoxFileFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is matched by its exact text, so a label spelled any other way never
            // unlocks manual entry.
            if (comboBoxFileFrom.SelectedItem.ToString() == "Use specific file")
            {
                this.buttonDirectoryBrowse.Enabled = true;
                this.buttonFileBrowse.Enabled = true;
                this.textFileName.Enabled = true;
            }
            else
            {
                this.buttonDirectoryBrowse.Enabled = false;
                this.buttonFileBrowse.Enabled = false;
                this.textFileName.Enabled = false;
                // _types and _BNAs are parallel lists, so the label at index i maps to the file
                // name at index i. For types ["A", "B"] and BNAs ["a.bna", "b.bna"], choosing "B"
                // gives IndexOf 1 and the path "b.bna". With duplicate labels IndexOf returns the
                // first match, and a BNAs list shorter than that index throws
                // ArgumentOutOfRangeException.
                textFileName.Text = _BNAs[_types.IndexOf(comboBoxFileFrom.SelectedItem.ToString())];
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true; the base call runs in
            // both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Lays out the form. AcceptButton routes the Enter key through the OK Click handler and
        /// its validation, and CancelButton lets Escape close the form with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxLayer = new System.Windows.Forms.GroupBox();
            this.textLayerName = new System.Windows.Forms.TextBox();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.comboBoxFileFrom = new System.Windows.Forms.ComboBox();
            this.labelFileFrom = new System.Windows.Forms.Label();
            this.buttonDirectoryBrowse = new System.Windows.Forms.Button();
            this.buttonFileBrowse = new System.Windows.Forms.Button();
            this.textFileName = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBoxLayer.SuspendLayout();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLayer
            // 
            this.groupBoxLayer.Controls.Add(this.textLayerName);
            this.groupBoxLayer.Location = new System.Drawing.Point(13, 13);
            this.groupBoxLayer.Name = "groupBoxLayer";
            this.groupBoxLayer.Size = new System.Drawing.Size(459, 57);
            this.groupBoxLayer.TabIndex = 0;
            this.groupBoxLayer.TabStop = false;
            this.groupBoxLayer.Text = "Layer name:";
            // 
            // textLayerName
            // 
            this.textLayerName.Location = new System.Drawing.Point(7, 20);
            this.textLayerName.Name = "textLayerName";
            this.textLayerName.Size = new System.Drawing.Size(446, 20);
            this.textLayerName.TabIndex = 0;
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.comboBoxFileFrom);
            this.groupBoxFile.Controls.Add(this.labelFileFrom);
            this.groupBoxFile.Controls.Add(this.buttonDirectoryBrowse);
            this.groupBoxFile.Controls.Add(this.buttonFileBrowse);
            this.groupBoxFile.Controls.Add(this.textFileName);
            this.groupBoxFile.Location = new System.Drawing.Point(13, 76);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(459, 84);
            this.groupBoxFile.TabIndex = 1;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Geographic filename:";
            // 
            // comboBoxFileFrom
            // 
            this.comboBoxFileFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileFrom.FormattingEnabled = true;
            this.comboBoxFileFrom.Location = new System.Drawing.Point(286, 31);
            this.comboBoxFileFrom.Name = "comboBoxFileFrom";
            this.comboBoxFileFrom.Size = new System.Drawing.Size(166, 21);
            this.comboBoxFileFrom.TabIndex = 5;
            this.comboBoxFileFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxFileFrom_SelectedIndexChanged);
            // 
            // labelFileFrom
            // 
            this.labelFileFrom.AutoSize = true;
            this.labelFileFrom.Location = new System.Drawing.Point(283, 15);
            this.labelFileFrom.Name = "labelFileFrom";
            this.labelFileFrom.Size = new System.Drawing.Size(139, 13);
            this.labelFileFrom.TabIndex = 4;
            this.labelFileFrom.Text = "Use area boundary file from:";
            // 
            // buttonDirectoryBrowse
            // 
            this.buttonDirectoryBrowse.Location = new System.Drawing.Point(142, 19);
            this.buttonDirectoryBrowse.Name = "buttonDirectoryBrowse";
            this.buttonDirectoryBrowse.Size = new System.Drawing.Size(125, 23);
            this.buttonDirectoryBrowse.TabIndex = 2;
            this.buttonDirectoryBrowse.Text = "Browse for directory...";
            this.buttonDirectoryBrowse.UseVisualStyleBackColor = true;
            this.buttonDirectoryBrowse.Click += new System.EventHandler(this.buttonDirectoryBrowse_Click);
            // 
            // buttonFileBrowse
            // 
            this.buttonFileBrowse.Location = new System.Drawing.Point(6, 19);
            this.buttonFileBrowse.Name = "buttonFileBrowse";
            this.buttonFileBrowse.Size = new System.Drawing.Size(125, 23);
            this.buttonFileBrowse.TabIndex = 1;
            this.buttonFileBrowse.Text = "Browse for file...";
            this.buttonFileBrowse.UseVisualStyleBackColor = true;
            this.buttonFileBrowse.Click += new System.EventHandler(this.buttonFileBrowse_Click);
            // 
            // textFileName
            // 
            this.textFileName.Location = new System.Drawing.Point(6, 58);
            this.textFileName.Name = "textFileName";
            this.textFileName.Size = new System.Drawing.Size(446, 20);
            this.textFileName.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(95, 166);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(205, 166);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(315, 166);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DereferenceLinks = false;
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // GeographicLayerDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 201);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.groupBoxLayer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeographicLayerDlg";
            this.Text = "Select/Name Geographic File";
            this.groupBoxLayer.ResumeLayout(false);
            this.groupBoxLayer.PerformLayout();
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
