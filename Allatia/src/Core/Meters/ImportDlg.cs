/*
 * Loads a user-chosen CSV file into a table, previews its first two rows, and lets the user map
 * fields to numbered file columns before passing the table and mapping to a caller-supplied import
 * callback. Changes to the file path, the header checkbox and the mapping list all lead to
 * validate. validate rereads the file only when fileIsValid is false, rechecks the mapping only
 * when fileMappingIsValid is false, and enables Import only when both checks pass. The caller's
 * mapping parameters are edited in place, and Cancel copies back a detached snapshot taken at
 * construction. Every validation clears Results and ImportWasSuccessful, and a successful import
 * sets them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using ALLATIA.WinUtil;
using ALLATIA.Util;
using ALLATIA.Util.Help;
using AMeshModel;

namespace ALLATIA.Core.Meters
{
    /// <summary>
    /// A dialog to import generic CSV files to a paticular table structure
    /// </summary>
    public class ImportDlg<T> : Form
    {
        /// <summary>
        /// The callback returns true on success, and its message is shown in the status label in
        /// either case; it receives every row of the file, including a header row if one is
        /// present.
        /// </summary>
        public delegate bool ImportDelegate(DataTable dt, FileColumnMappingParameters mappingParameters, out List<T> results, out string message);

        // File path
        private string filePath = "";
        /// <summary>
        /// Columns are renamed "1", "2", … by TryReadCSVFile, and the table is replaced with an
        /// empty one whenever a read fails.
        /// </summary>
        private DataTable fileData = new DataTable();
        private List<T> results = new List<T>();
        private ImportDelegate importDelegate;
        /// <summary>
        /// This is the same BindingList as mappingParameters.ColumnMappingParams, so edits made
        /// through the mapping control trigger mappingChanged.
        /// </summary>
        private System.ComponentModel.BindingList<ColumnMapping> mappingList;
        /// <summary>
        /// Holds one entry per column of the file's first row, with "" for any cell that is not a
        /// string; the Read headers button uses it.
        /// </summary>
        private List<string> columnHeaders = new List<string>();
        /// <summary>
        /// Together with fileMappingIsValid, this caches validation results so validate repeats
        /// only the checks that have been invalidated.
        /// </summary>
        private bool fileIsValid;
        private FileColumnMappingParameters originalMappingParameters;
        /// <summary>
        /// Edited in place by the dialog, so callers see the changes unless Cancel restores them.
        /// </summary>
        public FileColumnMappingParameters mappingParameters;
        private bool fileMappingIsValid;
        /// <summary>
        /// Set to false by every validate call and true only after the callback succeeds.
        /// </summary>
        public bool ImportWasSuccessful;

        public string FilePath
        {
            get { return filePath; }
        }
        public List<T> Results
        {
            get { return results; }
        }

        // ----------------
        #region Initialisation
        // ----------------

        /// <summary>
        /// Constructor, sets up all the initial values
        /// </summary>
        public ImportDlg(FileColumnMappingParameters mappingParameters, ImportDelegate importDelegate, string formTitle, string browseCaption, string defaultPath)
        {
            // Parameters and status members
            this.importDelegate = importDelegate;
            // The snapshot is taken before any control can edit the live parameters, which lets
            // Cancel restore the values as they were passed in.
            this.originalMappingParameters = mappingParameters.CloneNotBinding(); // This is a copy that doesn't bind to anything
            this.mappingParameters = mappingParameters; // this will be cloned into from the above using the clone function for any edits
            this.mappingList = mappingParameters.ColumnMappingParams;

            // InitializeComponent wires CheckedChanged before the checkbox is set below, so when
            // HasHeader is true the handler runs validate at once with an empty path and shows the
            // "select a file" prompt.
            InitializeComponent();

            // Initialise the states and inputs
            checkBoxHasHeader.CheckState = mappingParameters.HasHeader ? CheckState.Checked : CheckState.Unchecked;
            Text = formTitle;

            // Feed the data source into each control
            mappingControl.setMappingSource(mappingList, mappingList.Count, "Field", "Column");

            // Event registration
            mappingList.ListChanged += new System.ComponentModel.ListChangedEventHandler(mappingChanged);
            browseFilesControl.FileChanged += new BrowseFilesControl.FileChangedEventHandler(fileChanged);

            browseFilesControl.FileLabel = browseCaption;
            // With a default path the file is preselected; otherwise only the browse dialog's
            // starting folder is set, to the project directory.
            if (defaultPath != null)
            {
                browseFilesControl.FilePath = defaultPath;
            }
            else
            {
                browseFilesControl.InitialDirectory = DataPath.GetProjectDir();
            }
        }
        #endregion
        // ----------------
        #region Events
        // ----------------

        /// <summary>
        /// Reset the column widths of the data grid to their fixed size
        /// </summary>
        private void resetColumnWidths()
        {
            // DisplayedCells sizes each column to the preview rows, which are at most two.
            foreach (DataGridViewColumn column in fileDataGridView.Columns)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            }
        }

        /// <summary>
        /// Import button handler
        /// </summary>
        private void importButton_Click(object sender, EventArgs e)
        {
            // Importing information to the model
            string message;
            // On failure ImportWasSuccessful keeps the false value that validate set, and results
            // holds whatever the callback returned through its out parameter.
            if (!importDelegate(fileData, mappingParameters, out results, out message))
            {
                statusIcon.Status = StatusIcon.StatusIconType.Error;
                importSuccessLabel.Text = message;
                return;
            }
            ImportWasSuccessful = true;
            statusIcon.Status = StatusIcon.StatusIconType.Complete_OK;
            importSuccessLabel.Text = message;
        }

        /// <summary>
        /// Cancel button handler
        /// </summary>
        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            // Reset to original values
            bool modificationsOn = mappingParameters.ColumnMappingParams.RaiseListChangedEvents;
            // List events are suspended while AdoptValues copies the snapshot back, so
            // mappingChanged does not revalidate for each item; the previous setting is then
            // restored. The button's DialogResult closes the form.
            mappingParameters.ColumnMappingParams.RaiseListChangedEvents = false;
            mappingParameters.AdoptValues(originalMappingParameters);
            mappingParameters.ColumnMappingParams.RaiseListChangedEvents = modificationsOn;
        }

        /// <summary>
        /// Help button handler
        /// </summary>
        private void m_BtnHelp_Click(object sender, EventArgs e)
        {
            // Trigger the dialog's help file.
            CSharpHelpEngine.openHelpContents("importtypesdlg");
        }

        /// <summary>
        /// Called when the 'has header' checkbox is toggled
        /// </summary>
        private void checkBoxHasHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Neither validity flag is cleared here, so validate neither rereads the file nor
            // rechecks the mapping; it only resets the results and re-enables Import if both flags
            // still hold.
            mappingParameters.HasHeader = checkBoxHasHeader.Checked; // Update values to reflect new information
            ReadColumnsEnable(); // Enables the 'Read Columns' button - or not
            validate();
        }

        /// <summary>
        /// Called when the form is loaded
        /// </summary>
        private void ImportDlg_Load(object sender, EventArgs e)
        {
            // The form grows by the height the mapping control reports it needs, and FitToScreen
            // then adjusts the bounds to the screen.
            int mappingHeightChange = mappingControl.getHeightChangeForFit();
            Rectangle rect = this.Bounds;
            Rectangle newRect = rect;
            newRect.Height += mappingHeightChange;
            newRect = ControlUtil.FitToScreen(this, newRect);
            this.Bounds = newRect;
        }

        /// <summary>
        /// Called when a column is added to the data grid
        /// </summary>
        private void fileDataGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Sorting is disabled so the preview keeps file order, with row 0 (a possible header)
            // first.
            e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Called when the filepath is changed
        /// </summary>
        private void fileChanged(object sender, EventArgs e)
        {
            // Both flags are cleared so the next validate rereads the file and rechecks the
            // mapping against it.
            filePath = browseFilesControl.FilePath;
            fileIsValid = false;
            fileMappingIsValid = false;
            validate();
        }
        private void updateFileInfo()
        {
            // Clone copies only the schema, so the preview gets at most the first two rows. This
            // runs after every read attempt, including failed ones, in which case fileData is
            // empty and the grid shows no rows.
            DataTable first2Rows = fileData.Clone();
            int fileDataColumnsCount = fileData.Columns.Count;
            if (fileData.Rows.Count > 0)
            {
                DataRow headerRow = fileData.Rows[0];
                object[] firstRowObjects = headerRow.ItemArray;
                first2Rows.ImportRow(headerRow);
                columnHeaders = new List<string>(firstRowObjects.Length);
                foreach (object colHeading in firstRowObjects)
                {
                    if (colHeading != null)
                    {
                        string s;
                        if ((s = colHeading as string) != null)
                        {
                            columnHeaders.Add(s);
                            continue;
                        }
                    }
                    columnHeaders.Add("");
                }
            }
            if (fileData.Rows.Count > 1)
            {
                first2Rows.ImportRow(fileData.Rows[1]);
            }
            DataSet firstRowsSet = new DataSet();
            firstRowsSet.Tables.Add(first2Rows);
            this.fileDataGridView.DataSource = first2Rows.DefaultView;
            resetColumnWidths();
            ReadColumnsEnable();
            // The mapping control is told how many columns the file has, which is 0 after a failed
            // read.
            mappingControl.NumberOfColumns = fileDataColumnsCount;

        }

        private void mappingChanged(Object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Only item edits and resets invalidate the mapping; other change types, such as
            // additions and deletions, do not trigger revalidation.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemChanged || e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
            {
                fileMappingIsValid = false;
                validate();
            }
        }
        #endregion
        // ----------------
        #region Functions
        // ----------------

        /// <summary>
        /// Enables or disables the import button based upon whether outgoing data is valid
        /// </summary>
        private void validate()
        {
            // Any prior import result is discarded first, so a changed file or mapping requires a
            // new import.
            ImportWasSuccessful = false;
            results = new List<T>();
            string message = "";
            importButton.Enabled = false;

            // Validate file if not already done
            if (!fileIsValid)
            {
                // updateFileInfo runs whether or not the read succeeded, so the preview always
                // reflects the current file.
                fileIsValid = TryReadCSVFile(out message);
                updateFileInfo();
                if (!fileIsValid)
                {
                    statusIcon.Status = StatusIcon.StatusIconType.Warning;
                    importSuccessLabel.Text = message;
                    return;
                }
            }
            // Validate file mapping
            if (!fileMappingIsValid)
            {
                fileMappingIsValid = validateMappingAgainstFile(out message);
                if (!fileMappingIsValid)
                {
                    statusIcon.Status = StatusIcon.StatusIconType.Warning;
                    importSuccessLabel.Text = message;
                    return;
                }
            }

            importButton.Enabled = true;
            // Even when the file and mapping are ready, the icon stays at Warning until an import
            // succeeds.
            statusIcon.Status = StatusIcon.StatusIconType.Warning;
            importSuccessLabel.Text = "Import not done.";
        }

        /// <summary>
        /// Reads the CSV file into a datatable, returns true or false as a success indicator
        /// </summary>
        private bool TryReadCSVFile(out string message)
        {
            message = "";
            fileData = new DataTable(); // Reset file data - also sets it if this is the first solution

            // An empty path gets a prompt rather than an error message.
            if (System.IO.File.Exists(filePath) == false)
            {
                if (filePath == "")
                    message = "Please select a file to import.";
                else
                    message = "File does not exist.";
                return false;
            }

            try
            {
                fileData = CSV.GetDataFromCSVFile(filePath, false);
                int counter = 1;
                foreach (DataColumn c in fileData.Columns)
                {
                    // Renaming makes column names match the 1-based numbers used in the mapping;
                    // for example, the third column becomes "3".
                    c.ColumnName = counter.ToString();
                    counter++;
                }
            }
            catch (Exception ex)
            {
                message = "Error reading file: " + filePath + "\n\nMessage: " + ex.Message;
                fileData = new DataTable(); // Wipe the datatable
                return false;
            }

            // A file that parses but has no rows is rejected.
            if (fileData.Rows.Count == 0)
            {
                message = "File has no data.";
                return false;
            }

            return true; // File was read successfully
        }

        /// <summary>
        /// Reads the field-to-column mapping against the headers and checks all is good
        /// </summary>
        private bool validateMappingAgainstFile(out string message)
        {
            // Mappings whose column cannot be parsed are skipped, and column 0 means "no column",
            // so it may repeat. For example, with a 3-column file, the mappings 1, 3, 0, 0 pass, a
            // mapping to 4 fails as an invalid column, and 2, 2 fails as a duplicate.
            message = "";
            if (fileData.Rows.Count == 0)
            {
                message = "File has no data.";
                return false;
            }

            int numFileColumns = fileData.Columns.Count;

            // Read through mappings
            List<int> colsFromMapping = new List<int>();
            foreach (ColumnMapping mapping in mappingParameters.ColumnMappingParams)
            {
                int col;
                if (ColumnMapping.TryGetColumnNumber(mapping.MappedColumnName, out col))
                {
                    if (col != 0)
                    {
                        if (col > numFileColumns)
                        {
                            message = "Field \"" + mapping.NotMappedColumnName + "\" is mapped to an invalid column number.";
                            return false;
                        }
                        if (colsFromMapping.FindIndex(item => item == col) != -1)
                        {
                            message = "More than one field is mapped to column " + col.ToString();
                            return false;
                        }
                        colsFromMapping.Add(col);
                    }
                }
            }
            return true;
        }
        #endregion

        private void noColumnButton_Click(object sender, EventArgs e)
        {
            // Sets every field to no column, after which mappingChanged revalidates if the list
            // raises an item change or reset.
            mappingParameters.AllToNoColumn();
        }

        private void butColumnHeaders_Click(object sender, EventArgs e)
        {
            // The list stays empty until a file with at least one row has been read.
            if (columnHeaders.Count == 0)
            {
                MessageBox.Show("Error reading column headers");
                return;

            }
            mappingParameters.ReadColumnHeaders(columnHeaders);
        }

        private void ReadColumnsEnable()
        {
            // The button is enabled only when the header box is checked and headers have been
            // read.
            butColumnHeaders.Enabled = (checkBoxHasHeader.Checked && columnHeaders.Count > 0);
        }

        #region Designer Code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox checkBoxHasHeader;
        private System.Windows.Forms.Button helpButton;
        private AMeshModel.Meters.FileColumnMappingControl mappingControl;
        private System.Windows.Forms.DataGridView fileDataGridView;
        private System.Windows.Forms.Label importSuccessLabel;
        private ALLATIA.WinUtil.BrowseFilesControl browseFilesControl;
        private System.Windows.Forms.Button noColumnButton;
        private System.Windows.Forms.Button okButton;
        private AMeshModel.StatusIcon statusIcon;
        private System.Windows.Forms.Button butColumnHeaders;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The OK button has a DialogResult but no click handler, so it closes the dialog without
        /// importing. Enter triggers Import through AcceptButton, and Escape triggers Cancel, which
        /// restores the mapping.
        /// </summary>
        private void InitializeComponent()
        {
            this.importButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.checkBoxHasHeader = new System.Windows.Forms.CheckBox();
            this.helpButton = new System.Windows.Forms.Button();
            this.fileDataGridView = new System.Windows.Forms.DataGridView();
            this.importSuccessLabel = new System.Windows.Forms.Label();
            this.noColumnButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.butColumnHeaders = new System.Windows.Forms.Button();
            this.browseFilesControl = new ALLATIA.WinUtil.BrowseFilesControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mappingControl = new AMeshModel.Meters.FileColumnMappingControl();
            this.statusIcon = new AMeshModel.StatusIcon();
            ((System.ComponentModel.ISupportInitialize)(this.fileDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // importButton
            // 
            this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.importButton.Location = new System.Drawing.Point(12, 460);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 0;
            this.importButton.Text = "Import";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(360, 460);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // checkBoxHasHeader
            // 
            this.checkBoxHasHeader.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.checkBoxHasHeader.AutoSize = true;
            this.checkBoxHasHeader.Location = new System.Drawing.Point(53, 211);
            this.checkBoxHasHeader.Name = "checkBoxHasHeader";
            this.checkBoxHasHeader.Size = new System.Drawing.Size(98, 17);
            this.checkBoxHasHeader.TabIndex = 10;
            this.checkBoxHasHeader.Text = "File has header";
            this.checkBoxHasHeader.UseVisualStyleBackColor = true;
            this.checkBoxHasHeader.CheckedChanged += new System.EventHandler(this.checkBoxHasHeader_CheckedChanged);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Location = new System.Drawing.Point(441, 460);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 14;
            this.helpButton.Text = "Help";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.m_BtnHelp_Click);
            // 
            // fileDataGridView
            // 
            this.fileDataGridView.AllowUserToAddRows = false;
            this.fileDataGridView.AllowUserToDeleteRows = false;
            this.fileDataGridView.AllowUserToResizeRows = false;
            this.fileDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.fileDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fileDataGridView.Location = new System.Drawing.Point(12, 341);
            this.fileDataGridView.Name = "fileDataGridView";
            this.fileDataGridView.RowHeadersVisible = false;
            this.fileDataGridView.Size = new System.Drawing.Size(504, 81);
            this.fileDataGridView.TabIndex = 19;
            this.fileDataGridView.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.fileDataGridView_ColumnAdded);
            // 
            // importSuccessLabel
            // 
            this.importSuccessLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.importSuccessLabel.AutoSize = true;
            this.importSuccessLabel.Location = new System.Drawing.Point(46, 436);
            this.importSuccessLabel.Name = "importSuccessLabel";
            this.importSuccessLabel.Size = new System.Drawing.Size(0, 13);
            this.importSuccessLabel.TabIndex = 21;
            //
            // noColumnButton
            //
            this.noColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom));
            this.noColumnButton.Location = new System.Drawing.Point(251, 207);
            this.noColumnButton.Name = "noColumnButton";
            this.noColumnButton.Size = new System.Drawing.Size(97, 23);
            this.noColumnButton.TabIndex = 23;
            this.noColumnButton.Text = "All to No Column";
            this.noColumnButton.UseVisualStyleBackColor = true;
            this.noColumnButton.Click += new System.EventHandler(this.noColumnButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(279, 460);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 24;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // butColumnHeaders
            // 
            this.butColumnHeaders.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom));
            this.butColumnHeaders.Enabled = false;
            this.butColumnHeaders.Location = new System.Drawing.Point(158, 207);
            this.butColumnHeaders.Name = "butColumnHeaders";
            this.butColumnHeaders.Size = new System.Drawing.Size(87, 23);
            this.butColumnHeaders.TabIndex = 26;
            this.butColumnHeaders.Text = "Read headers";
            this.butColumnHeaders.UseVisualStyleBackColor = true;
            this.butColumnHeaders.Click += new System.EventHandler(this.butColumnHeaders_Click);
            // 
            // browseFilesControl
            // 
            this.browseFilesControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseFilesControl.FileLabel = "File:";
            this.browseFilesControl.FilePath = "";
            this.browseFilesControl.Location = new System.Drawing.Point(12, 279);
            this.browseFilesControl.Name = "browseFilesControl";
            this.browseFilesControl.Size = new System.Drawing.Size(504, 49);
            this.browseFilesControl.TabIndex = 22;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.mappingControl);
            this.panel1.Controls.Add(this.butColumnHeaders);
            this.panel1.Controls.Add(this.checkBoxHasHeader);
            this.panel1.Controls.Add(this.noColumnButton);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(504, 243);
            this.panel1.TabIndex = 27;
            // 
            // mappingControl
            // 
            this.mappingControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mappingControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mappingControl.Location = new System.Drawing.Point(53, 9);
            this.mappingControl.Name = "mappingControl";
            this.mappingControl.Size = new System.Drawing.Size(373, 190);
            this.mappingControl.TabIndex = 18;
            // 
            // statusIcon
            // 
            this.statusIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.statusIcon.Location = new System.Drawing.Point(13, 428);
            this.statusIcon.Name = "statusIcon";
            this.statusIcon.Status = AMeshModel.StatusIcon.StatusIconType.Warning;
            this.statusIcon.Size = new System.Drawing.Size(26, 26);
            this.statusIcon.TabIndex = 25;
            // 
            // ImportDlg
            // 
            this.AcceptButton = this.importButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(528, 495);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusIcon);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.browseFilesControl);
            this.Controls.Add(this.importSuccessLabel);
            this.Controls.Add(this.fileDataGridView);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.importButton);
            this.Name = "ImportDlg";
            this.ShowIcon = false;
            this.Text = " ";
            this.Load += new System.EventHandler(this.ImportDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fileDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
