/*
 * Lets the user assign table fields to output columns and writes a DataTable to a file using that
 * assignment. The constructor snapshots the mapping parameters, then checks that the table matches
 * them; if not, it sets DialogResult to Abort and does no further setup. Edits go straight into
 * the caller's mapping parameters, and each item edit is rechecked by validateMapping for the
 * status label. Cancel copies the snapshot back, and Export hands the parameters and a copy of the
 * table to Export.ExportFile, closing with OK only when that succeeds.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using ALLATIA.Util.Help;
using ALLATIA.Util;
using ALLATIA.WinUtil;

namespace ALLATIA.Core.Meters
{
    public partial class ExportDlg : Form
    {
        private BindingList<ColumnMapping> mappingList;
        private DataTable exportData = new DataTable();

        /// <summary>
        /// Snapshot taken before any editing; Cancel restores it because HasHeader and mapping
        /// edits land in the shared object.
        /// </summary>
        private FileColumnMappingParameters originalMappingParameters;

        public FileColumnMappingParameters mappingParameters;

        public ExportDlg(FileColumnMappingParameters mappingParameters, DataTable dataTable, string formTitle)
        {
            this.originalMappingParameters = mappingParameters.CloneNotBinding();
            this.mappingParameters = mappingParameters;
            // The same list object as the caller's parameters, so the mapping control edits the
            // caller's data directly.
            this.mappingList = mappingParameters.ColumnMappingParams;
            this.InitializeComponent();
            if (okToContinue(mappingParameters, dataTable))
            {
                this.Text = formTitle;
                this.exportData = dataTable;
                this.checkBoxIncludeHeader.CheckState = mappingParameters.HasHeader ? CheckState.Checked : CheckState.Unchecked;
                mappingControl.setMappingSource(mappingList, mappingList.Count, "Field", "Column");
                mappingList.ListChanged += this.listChanged;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
        }

        /// <summary>
        /// Counts must match, and every table column name must be some mapping's
        /// NotMappedColumnName. Since a table's column names are distinct, n names each found among
        /// n mappings forces the two name sets to be equal, one to one; for example, table A, B
        /// against mappings A, A fails on B.
        /// </summary>
        private bool okToContinue(FileColumnMappingParameters mappingParameters, DataTable dataTable)
        {
            List<ColumnMapping> mappings = mappingParameters.ColumnMappingParams.ToList();
            int mappedColumns = mappings.Count;

            int tableColumns = dataTable.Columns.Count;
            if (mappedColumns != tableColumns)
            {
                return false;
            }

            foreach (DataColumn column in dataTable.Columns)
            {
                string name = column.ColumnName;
                if (mappings.FindIndex(item => item.NotMappedColumnName == name) == -1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Setting DialogResult to OK closes the dialog; on failure it stays open and the text from
        /// ExportFile is not shown.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            saveFileDialog.InitialDirectory = DataPath.GetProjectDir();
            saveFileDialog.DefaultExt = "csv";
            saveFileDialog.Filter = "CSV files (*.csv)|*.csv|TXT files (*.txt)|*.txt|All files (*.*)|*.*";
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string message;
                if (DoExportData(saveFileDialog.FileName, out message))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("There was an error saving to file.");
                }
            }
        }

        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            // The button's Cancel DialogResult closes the form after this handler has restored the
            // snapshot.
            mappingParameters.AdoptValues(originalMappingParameters);
        }

        private void m_BtnHelp_Click(object sender, EventArgs e)
        {
            string helpTopic = "importfilecolumnmapping";
            // The help topic depends on the title the caller passed in.
            if (this.Text.Contains("Export"))
            {
                helpTopic = "exportfilecolumnmapping";
            }

            CSharpHelpEngine.openHelpContents(helpTopic);
        }

        /// <summary>
        /// push data out to csv file
        /// </summary>
        /// <param name="path">to CSV file to be written</param>
        /// <returns>true, if successful</returns>
        private bool DoExportData( string path, out string message)
        {
            message = "";
            // ExportFile drops and reorders the columns of the table it is given, so it gets a
            // copy: after a failed save the dialog stays open and a retry starts from all columns.
            return Export.ExportFile(path, mappingParameters, this.exportData.Copy(), out message);
        }

        private void checkBoxIncludeHeader_CheckedChanged(object sender, EventArgs e)
        {
            this.mappingParameters.HasHeader = checkBoxIncludeHeader.CheckState == CheckState.Checked;
        }

        private void ExportDlg_Load(object sender, EventArgs e)
        {
            // Adds the height the mapping control needs to show all rows, then lets FitToScreen
            // clamp the result to the screen.
            int howBigShouldAIfWereABigMan = this.mappingControl.getHeightChangeForFit();
            Rectangle bounds = this.Bounds;
            Rectangle intendedBounds = bounds;
            intendedBounds.Height += howBigShouldAIfWereABigMan;
            intendedBounds = ControlUtil.FitToScreen(this, intendedBounds);
            this.Bounds = intendedBounds;
        }

        private void listChanged(object sender, ListChangedEventArgs e)
        {
            // Only an edit to an item or a full reset triggers revalidation; additions, removals
            // and moves are ignored.
            if (e.ListChangedType != ListChangedType.ItemChanged && e.ListChangedType != ListChangedType.Reset)
            {
                return;
            }
            string message = "";
            if (!validateMapping(out message))
            {
                this.mappingValidLabel.ForeColor = System.Drawing.Color.Red;
                this.mappingValidLabel.Text = message;
                return;
            }

            this.mappingValidLabel.Text = "";
        }

        /// <summary>
        /// Column 0 and unparsable names are skipped, and the first duplicate number fails at once.
        /// The remaining numbers must be exactly 1 to last: 1, 2, 3 passes, while 1, 2, 4 gives
        /// last 4 but a tally of 3.
        /// </summary>
        private bool validateMapping(out string message)
        {
            message = "";

            List<int> tally = new List<int>();
            int last = -1;
            foreach(ColumnMapping colMap in this.mappingParameters.ColumnMappingParams)
            {
                int test;
                if (ColumnMapping.TryGetColumnNumber(colMap.MappedColumnName, out test))
                {
                    if (test == 0)
                    {
                        continue;
                    }

                    if (test > last)
                    {
                        last = test;
                    }
                    if (tally.FindIndex(item => item == test) != -1)
                    {
                        message = "More than one field is mapped to column " + test.ToString();
                        return false;
                    }
                    tally.Add(test);
                }
            }

            // When no field has a nonzero number, last stays -1 against an empty tally, so this
            // also reports gaps.
            if (last != tally.Count)
            {
                message = "There are gaps in the mapping.";
                return false;
            }

            return true;
        }

        private void butNoColumn_Click(object sender, EventArgs e)
        {
            this.mappingParameters.AllToNoColumn();
        }
    }
}
