/////////////////////////////////////////////////////////////////////
//
// Main Goals of this Dialog:
//   Select items to include on print report
//   Select report title
//   Select landscape or portrait
//   Select display date
//   Select display logo
//   Select PDF file path
//
//   Gets items (lists with True/False)
//

namespace BraleVio.Query
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// This is the query print report dialog. 
    /// </summary>
    public class QueryPrintReportSetupDlg : Form
    {
        // List of check boxes associated with result tables (top, middle or bottom, radio control selection, file path, etc.
        /// <summary>
        /// A list of the table CheckBox controls.
        /// </summary>
        private List<CheckBox> checkBoxTables;

        /// <summary>
        /// A CheckedListBox for each of the CheckBoxes.
        /// </summary>
        private List<CheckedListBox> checkedListBoxs;

        /// <summary>
        /// A List of booleans that is true if the table CheckBox corresponding is visible on the form.
        /// </summary>
        private List<bool> tablesVisible;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private System.Windows.Forms.RadioButton radioButtonPortrait;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonLandscape;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBoxFilePath;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxDisplayLogo;
        private System.Windows.Forms.CheckBox checkBoxDisplayDate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox checkedListBoxTable1;
        private System.Windows.Forms.CheckedListBox checkedListBoxTable2;
        private System.Windows.Forms.CheckedListBox checkedListBoxTable3;
        private System.Windows.Forms.CheckedListBox checkedListBoxTable4;
        private System.Windows.Forms.CheckBox checkBoxTable1;
        private System.Windows.Forms.CheckBox checkBoxTable2;
        private System.Windows.Forms.CheckBox checkBoxTable3;
        private System.Windows.Forms.CheckBox checkBoxTable4;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Gets the list of report "flags".
        /// </summary>
        /// <value>A list of key value dictionary of items to include in the report.</value>
        public List<Dictionary<string, bool>> ReportList
        {
            get
            {
                // The list is built anew on each read from the current check states.
                return this.GetReportList();
            }
        }

        /// <summary>
        /// Gets the title string.
        /// </summary>
        /// <value>A string containing the title.</value>
        public string TitleString
        {
            get
            {
                // These properties read the controls directly, so they stay valid after the dialog
                // closes until it is disposed.
                return this.textBoxTitle.Text;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="QueryPrintReportSetupDlg"/> is landscape.
        /// </summary>
        /// <value><c>true</c> if landscape; otherwise, <c>false</c>.</value>
        public bool Landscape
        {
            get
            {
                return this.radioButtonLandscape.Checked;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="QueryPrintReportSetupDlg"/> displays the date.
        /// </summary>
        /// <value><c>true</c> if display date; otherwise, <c>false</c>.</value>
        public bool DisplayDate
        {
            get
            {
                return this.checkBoxDisplayDate.Checked;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="QueryPrintReportSetupDlg"/> displays the logo.
        /// </summary>
        /// <value><c>true</c> if display logo; otherwise, <c>false</c>.</value>
        public bool DisplayLogo
        {
            get
            {
                return this.checkBoxDisplayLogo.Checked;
            }
        }

        /// <summary>
        /// Gets the full path of the PDF file.
        /// </summary>
        /// <value>A string containing the full PDF file path.</value>
        public string PDFPath
        {
            get
            {
                return this.textBoxFilePath.Text;
            }
        }

        /// <summary>
        /// Gets the list of sections enabled.
        /// </summary>
        /// <value>A list of true/false values.</value>
        public List<bool> SectionEnabledList
        {
            get
            {
                // Always four entries, one per table, rebuilt on each read.
                return this.GetSectionsEnabled();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryPrintReportSetupDlg"/> class.
        /// </summary>
        /// <param name="titleStr">A string containing the text to use for the title text box.</param>
        /// <param name="landscape">if set to <c>true</c> [landscape].</param>
        /// <param name="alwaysUseLandscape">if set to <c>true</c> [always use landscape orientation].</param>
        /// <param name="displayDate">if set to <c>true</c> [display date].</param>
        /// <param name="displayLogo">if set to <c>true</c> [display logo].</param>
        /// <param name="logoIsAvailable">if set to <c>true</c> [logo is available].</param>
        /// <param name="filePath">The full path of the PDF file to create</param>
        /// <param name="tableTitles">A string List of the table title CheckBox text.</param>
        /// <param name="tableEnabledList">A boolean list of whether the items to the corresponding table.</param>
        /// <param name="reportList">An List of KeyValuePair list of items to display.</param>
        public QueryPrintReportSetupDlg(string titleStr, bool landscape, bool alwaysUseLandscape, bool displayDate, bool displayLogo, bool logoIsAvailable, string filePath, List<string> tableTitles, List<bool> tableEnabledList, List<List<KeyValuePair<string, bool>>> reportList)
        {
            // This must run first, because every control used below is created here.
            this.InitializeComponent();

            // Set title.
            this.textBoxTitle.Text = titleStr;

            // Set landscape/portrait.
            this.radioButtonPortrait.Checked = !landscape;
            this.radioButtonLandscape.Checked = landscape;

            // If always using landscape, portrait can't be selected.
            if (alwaysUseLandscape)
            {
                // This only disables Portrait. The checked state still comes from landscape.
                this.radioButtonPortrait.Enabled = false;
            }

            // Set display date and logo.
            this.checkBoxDisplayDate.Checked = displayDate;
            this.checkBoxDisplayLogo.Checked = displayLogo;

            // Determine if logo is available and set controls.
            this.checkBoxDisplayLogo.Enabled = logoIsAvailable;

            // Runs after displayLogo is applied, so an unavailable logo overrides the caller's
            // choice.
            if (!logoIsAvailable)
            {
                this.checkBoxDisplayLogo.Checked = false;
            }

            // Set PDF file path.
            this.textBoxFilePath.Text = filePath;

            // Visible table controls.
            this.tablesVisible = new List<bool>();

            // Hook up lists of controls for easier manipulation.
            this.checkBoxTables = new List<CheckBox>();
            // Index i refers to the same table in checkBoxTables, checkedListBoxs and
            // tablesVisible, so the add order must stay 1 to 4.
            this.checkBoxTables.Add(this.checkBoxTable1);
            this.checkBoxTables.Add(this.checkBoxTable2);
            this.checkBoxTables.Add(this.checkBoxTable3);
            this.checkBoxTables.Add(this.checkBoxTable4);

            this.checkedListBoxs = new List<CheckedListBox>();
            this.checkedListBoxs.Add(this.checkedListBoxTable1);
            this.checkedListBoxs.Add(this.checkedListBoxTable2);
            this.checkedListBoxs.Add(this.checkedListBoxTable3);
            this.checkedListBoxs.Add(this.checkedListBoxTable4);

            // Go through tables and set tables (CheckBoxes, CheckedListBoxes) that are not present to false.
            for (int tableIndex = 0; tableIndex < this.checkedListBoxs.Count; tableIndex++)
            {
                // A table is shown only if a title exists for its index. For example, three titles
                // show tables 1 to 3 and hide table 4. Titles past the fourth are ignored.
                bool tableIsVisible = tableIndex < tableTitles.Count;
                CheckBox checkBox = this.checkBoxTables[tableIndex];
                CheckedListBox checkList = this.checkedListBoxs[tableIndex];

                // Set the visibility of both the check box and the check list boxes for each table.
                checkBox.Visible = tableIsVisible;
                checkList.Visible = tableIsVisible;

                // If visible set the title for the check box.
                if (tableIsVisible)
                {
                    checkBox.Text = tableTitles[tableIndex];
                }

                // Set the visibility boolean list.
                this.tablesVisible.Add(tableIsVisible);
            }

            // Now update what's in the CheckedList boxes and whether they are visible.
            this.updateListBoxs(tableTitles, reportList);

            // Now set the items (check boxes) to be displayed in the results.
            for (int checkBoxIndex = 0; checkBoxIndex < this.checkBoxTables.Count; checkBoxIndex++)
            {
                // tableEnabledList is read at indexes 0 to 3 whatever the number of titles, so it
                // must hold at least four entries or this throws ArgumentOutOfRangeException. The
                // table check boxes raise their handlers on Click, not CheckedChanged, so setting
                // Checked here does not enable the list box; it has to be set directly.
                this.checkBoxTables[checkBoxIndex].Checked = tableEnabledList[checkBoxIndex];
                this.checkedListBoxs[checkBoxIndex].Enabled = tableEnabledList[checkBoxIndex];
            }
        }

        /// <summary>
        /// This routine sets the check boxes of the include items.
        /// Items: process or quantitative results.
        /// </summary>
        /// <param name="tableTitles">A string List of the table title CheckBox text.</param>
        /// <param name="reportList">An List of KeyValuePair list of items to display.</param>
        private void updateListBoxs(List<string> tableTitles, List<List<KeyValuePair<string, bool>>> reportList)
        {
            // Clear selection boxes
            // Add selections based on lists
            CheckedListBox checkBoxes = null;

            // Add items
            // There will be at most four tables displayed.
            for (int tableIndex = 0; tableIndex < reportList.Count; tableIndex++)
            {
                // If table is visible we do it - this allows me to manipulate the number of tables that can be displayed.
                if (tableIndex < this.tablesVisible.Count && this.tablesVisible[tableIndex])
                {
                    checkBoxes = this.checkedListBoxs[tableIndex];
                    // Clearing first means a repeated call does not duplicate items.
                    checkBoxes.Items.Clear();

                    foreach (KeyValuePair<string, bool> item in reportList[tableIndex])
                    {
                        // Items keep the order of the source list, and each one's bool becomes its
                        // initial check state.
                        checkBoxes.Items.Add(item.Key.ToString(), item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the report lists items.
        /// </summary>
        /// <returns>A list of key value dictionary lists of boolean values corresponding to whether to print the item.</returns>
        private List<Dictionary<string, bool>> GetReportList()
        {
            var resultList = new List<Dictionary<string, bool>>();

            // This always yields four dictionaries, one per list box, including hidden tables and
            // tables whose check box is cleared. Callers pair index i here with index i of
            // SectionEnabledList.
            for (int tableIndex = 0; tableIndex < this.checkedListBoxs.Count; tableIndex++)
            {
                CheckedListBox checkList = this.checkedListBoxs[tableIndex];
                resultList.Add(this.GetATableReport(checkList));
            }

            return resultList;
        }

        /// <summary>
        /// Gets the key value dictionary list of items, note this list represents both titles and sub-titles. 
        /// </summary>
        /// <param name="checkListBox">The check list box.</param>
        /// <returns>A key value dictionary list of items to display in the report.</returns>
        private Dictionary<string, bool> GetATableReport(CheckedListBox checkListBox)
        {
            var resultList = new Dictionary<string, bool>();

            foreach (object item in checkListBox.CheckedItems)
            {
                // CheckedItems also holds Indeterminate items, and those map to false. Unchecked
                // items are left out, not stored as false. If a second checked item trims to the
                // same text as an earlier key, it replaces the earlier entry.
                resultList[item.ToString().Trim()] = checkListBox.GetItemCheckState(checkListBox.Items.IndexOf(item)) == CheckState.Checked;
            }

            return resultList;
        }

        /// <summary>
        /// This routine is used to check and pass back what display items to make the result.
        /// It also passes back a true/false string List so the calling dialog item knows which items to expect in the results.
        /// 
        /// </summary>
        /// <returns>The list of sections to be displayed.</returns>
        private List<bool> GetSectionsEnabled()
        {
            var resultList = new List<bool>();

            for (int index = 0; index < this.checkBoxTables.Count; index++)
            {
                CheckBox checkBox = this.checkBoxTables[index];

                // Only add items in the result, if the proper controls are visible, and selected on this form.
                if (this.tablesVisible[index] && checkBox.Checked)
                {
                    resultList.Add(true);
                }
                else
                {
                    resultList.Add(false);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxTable1 control, this enables/disables the check list box below.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxTable1_CheckedChanged(object sender, System.EventArgs e)
        {
            // This enables/disables the items in the list box if the sections are even displayed
            this.checkedListBoxTable1.Enabled = this.checkBoxTable1.Checked;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxTable2 control, this enables/disables the check list box below.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxTable2_CheckedChanged(object sender, System.EventArgs e)
        {
            // This enables/disables the items in the list box if the sections are even displayed
            this.checkedListBoxTable2.Enabled = this.checkBoxTable2.Checked;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxTable3 control, this enables/disables the check list box below.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxTable3_CheckedChanged(object sender, System.EventArgs e)
        {
            // This enables/disables the items in the list box if the sections are even displayed
            this.checkedListBoxTable3.Enabled = this.checkBoxTable3.Checked;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxTable4 control, this enables/disables the check list box below.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxTable4_CheckedChanged(object sender, System.EventArgs e)
        {
            // This enables/disables the items in the list box if the sections are even displayed
            this.checkedListBoxTable4.Enabled = this.checkBoxTable4.Checked;
        }

        /// <summary>
        /// Handles the browse event.
        /// This is used to select a new path and PDF file name. The TextBox shows the results on the form.  
        /// The file path is set in the properties of this class read on exit.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            this.openFileDialog1.Title = "PDF File";
            this.openFileDialog1.Filter = "PDF files (*.pdf)|*.pdf";
            // Allows naming a PDF that does not exist yet.
            this.openFileDialog1.CheckFileExists = false;
            // Skipped for empty or whitespace text, where there is no directory to start from.
            if (!string.IsNullOrWhiteSpace(this.textBoxFilePath.Text))
            {
                this.openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(this.textBoxFilePath.Text);
            }

            // This is assigned even when empty, which replaces the designer default file name
            // "openFileDialog1".
            this.openFileDialog1.FileName = this.textBoxFilePath.Text;

            DialogResult answer = this.openFileDialog1.ShowDialog(this);

            // Make sure we didn't cancel out.
            if (answer != System.Windows.Forms.DialogResult.OK || (this.openFileDialog1.FileName).Length == 0)
            {
                return;
            }

            // Update the file path textBox.
            string name = this.openFileDialog1.FileName;
            this.textBoxFilePath.Text = name;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the radioButton controls.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void radioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // This routine forces the form to only allow one radio item to be selected by deselecting the opposite item.
            this.radioButtonLandscape.CheckedChanged -= new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioButtonPortrait.CheckedChanged -= new System.EventHandler(this.radioButton_CheckedChanged);

            // One handler serves both buttons, so the sender decides which orientation wins.
            if (sender == this.radioButtonLandscape)
            {
                this.radioButtonLandscape.Checked = true;
                this.radioButtonPortrait.Checked = false;
            }

            if (sender == this.radioButtonPortrait)
            {
                this.radioButtonLandscape.Checked = false;
                this.radioButtonPortrait.Checked = true;
            }

            this.radioButtonLandscape.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioButtonPortrait.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
        }

        /// <summary>
        /// Handles the Click event of the buttonOK control, this is used to determine if the user has specified a PDF file.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Check that the PDF file is valid.
            if (!this.textBoxFilePath.Text.ToLower().EndsWith(".pdf"))
            {
                MessageBox.Show("File name must end with a .pdf extension!");
                // Returning without setting DialogResult keeps the dialog open for correction.
                return;
            }

            // DialogResult is set before Close so the caller sees OK. Cancel closes through its
            // button's DialogResult and skips this check.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components may be null when the designer added no component that needs it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonPortrait = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxDisplayLogo = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayDate = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkedListBoxTable1 = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxTable2 = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxTable3 = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxTable4 = new System.Windows.Forms.CheckedListBox();
            this.checkBoxTable1 = new System.Windows.Forms.CheckBox();
            this.checkBoxTable2 = new System.Windows.Forms.CheckBox();
            this.checkBoxTable3 = new System.Windows.Forms.CheckBox();
            this.checkBoxTable4 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonPortrait
            // 
            this.radioButtonPortrait.AutoSize = true;
            this.radioButtonPortrait.Location = new System.Drawing.Point(5, 10);
            this.radioButtonPortrait.Name = "radioButtonPortrait";
            this.radioButtonPortrait.Size = new System.Drawing.Size(58, 17);
            this.radioButtonPortrait.TabIndex = 0;
            this.radioButtonPortrait.TabStop = true;
            this.radioButtonPortrait.Text = "Portrait";
            this.radioButtonPortrait.UseVisualStyleBackColor = true;
            this.radioButtonPortrait.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonLandscape);
            this.groupBox3.Controls.Add(this.radioButtonPortrait);
            this.groupBox3.Location = new System.Drawing.Point(438, 4);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(1);
            this.groupBox3.Size = new System.Drawing.Size(86, 50);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            // 
            // radioButtonLandscape
            // 
            this.radioButtonLandscape.AutoSize = true;
            this.radioButtonLandscape.Location = new System.Drawing.Point(5, 28);
            this.radioButtonLandscape.Name = "radioButtonLandscape";
            this.radioButtonLandscape.Size = new System.Drawing.Size(78, 17);
            this.radioButtonLandscape.TabIndex = 1;
            this.radioButtonLandscape.TabStop = true;
            this.radioButtonLandscape.Text = "Landscape";
            this.radioButtonLandscape.UseVisualStyleBackColor = true;
            this.radioButtonLandscape.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(422, 19);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "Browse";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Location = new System.Drawing.Point(6, 19);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.Size = new System.Drawing.Size(410, 20);
            this.textBoxFilePath.TabIndex = 10;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.textBoxFilePath);
            this.groupBox2.Location = new System.Drawing.Point(16, 461);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(508, 56);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "File Path";
            // 
            // checkBoxDisplayLogo
            // 
            this.checkBoxDisplayLogo.AutoSize = true;
            this.checkBoxDisplayLogo.Location = new System.Drawing.Point(345, 32);
            this.checkBoxDisplayLogo.Name = "checkBoxDisplayLogo";
            this.checkBoxDisplayLogo.Size = new System.Drawing.Size(87, 17);
            this.checkBoxDisplayLogo.TabIndex = 17;
            this.checkBoxDisplayLogo.Text = "Display Logo";
            this.checkBoxDisplayLogo.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayDate
            // 
            this.checkBoxDisplayDate.AutoSize = true;
            this.checkBoxDisplayDate.Location = new System.Drawing.Point(345, 9);
            this.checkBoxDisplayDate.Name = "checkBoxDisplayDate";
            this.checkBoxDisplayDate.Size = new System.Drawing.Size(86, 17);
            this.checkBoxDisplayDate.TabIndex = 16;
            this.checkBoxDisplayDate.Text = "Display Date";
            this.checkBoxDisplayDate.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(269, 523);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(162, 523);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 14;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(50, 10);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(266, 20);
            this.textBoxTitle.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Title:";
            // 
            // checkedListBoxTable1
            // 
            this.checkedListBoxTable1.CheckOnClick = true;
            this.checkedListBoxTable1.FormattingEnabled = true;
            this.checkedListBoxTable1.Location = new System.Drawing.Point(17, 40);
            this.checkedListBoxTable1.Name = "checkedListBoxTable1";
            this.checkedListBoxTable1.Size = new System.Drawing.Size(204, 139);
            this.checkedListBoxTable1.TabIndex = 1;
            // 
            // checkedListBoxTable2
            // 
            this.checkedListBoxTable2.CheckOnClick = true;
            this.checkedListBoxTable2.FormattingEnabled = true;
            this.checkedListBoxTable2.Location = new System.Drawing.Point(282, 40);
            this.checkedListBoxTable2.Name = "checkedListBoxTable2";
            this.checkedListBoxTable2.Size = new System.Drawing.Size(204, 139);
            this.checkedListBoxTable2.TabIndex = 2;
            // 
            // checkedListBoxTable3
            // 
            this.checkedListBoxTable3.CheckOnClick = true;
            this.checkedListBoxTable3.FormattingEnabled = true;
            this.checkedListBoxTable3.Location = new System.Drawing.Point(6, 258);
            this.checkedListBoxTable3.Name = "checkedListBoxTable3";
            this.checkedListBoxTable3.Size = new System.Drawing.Size(204, 139);
            this.checkedListBoxTable3.TabIndex = 3;
            // 
            // checkedListBoxTable4
            // 
            this.checkedListBoxTable4.CheckOnClick = true;
            this.checkedListBoxTable4.FormattingEnabled = true;
            this.checkedListBoxTable4.Location = new System.Drawing.Point(282, 258);
            this.checkedListBoxTable4.Name = "checkedListBoxTable4";
            this.checkedListBoxTable4.Size = new System.Drawing.Size(204, 139);
            this.checkedListBoxTable4.TabIndex = 4;
            // 
            // checkBoxTable1
            // 
            this.checkBoxTable1.AutoSize = true;
            this.checkBoxTable1.Location = new System.Drawing.Point(17, 19);
            this.checkBoxTable1.Name = "checkBoxTable1";
            this.checkBoxTable1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxTable1.TabIndex = 8;
            this.checkBoxTable1.UseVisualStyleBackColor = true;
            this.checkBoxTable1.Click += new System.EventHandler(this.checkBoxTable1_CheckedChanged);
            // 
            // checkBoxTable2
            // 
            this.checkBoxTable2.AutoSize = true;
            this.checkBoxTable2.Location = new System.Drawing.Point(282, 19);
            this.checkBoxTable2.Name = "checkBoxTable2";
            this.checkBoxTable2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxTable2.TabIndex = 9;
            this.checkBoxTable2.UseVisualStyleBackColor = true;
            this.checkBoxTable2.Click += new System.EventHandler(this.checkBoxTable2_CheckedChanged);
            // 
            // checkBoxTable3
            // 
            this.checkBoxTable3.AutoSize = true;
            this.checkBoxTable3.Location = new System.Drawing.Point(6, 235);
            this.checkBoxTable3.Name = "checkBoxTable3";
            this.checkBoxTable3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxTable3.TabIndex = 10;
            this.checkBoxTable3.UseVisualStyleBackColor = true;
            this.checkBoxTable3.Click += new System.EventHandler(this.checkBoxTable3_CheckedChanged);
            // 
            // checkBoxTable4
            // 
            this.checkBoxTable4.AutoSize = true;
            this.checkBoxTable4.Location = new System.Drawing.Point(282, 235);
            this.checkBoxTable4.Name = "checkBoxTable4";
            this.checkBoxTable4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxTable4.TabIndex = 11;
            this.checkBoxTable4.UseVisualStyleBackColor = true;
            this.checkBoxTable4.Click += new System.EventHandler(this.checkBoxTable4_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxTable4);
            this.groupBox1.Controls.Add(this.checkBoxTable3);
            this.groupBox1.Controls.Add(this.checkBoxTable2);
            this.groupBox1.Controls.Add(this.checkBoxTable1);
            this.groupBox1.Controls.Add(this.checkedListBoxTable4);
            this.groupBox1.Controls.Add(this.checkedListBoxTable3);
            this.groupBox1.Controls.Add(this.checkedListBoxTable2);
            this.groupBox1.Controls.Add(this.checkedListBoxTable1);
            this.groupBox1.Location = new System.Drawing.Point(16, 51);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(508, 403);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Items to Print";
            // 
            // QueryPrintReportSetupDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 553);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.checkBoxDisplayLogo);
            this.Controls.Add(this.checkBoxDisplayDate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "QueryPrintReportSetupDlg";
            this.Text = "Query Print Report Setup Dialog";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
