/*
 * Shows RF equipment data files for transmitters, receivers, mobiles and antennas as tabs of a
 * TabbedGridDataControl, one file path per tab, each set by the caller. The file paths are copied
 * into each tab's GridInfoDataFile only when the grid control raises Load, so they must be set
 * before the dialog is shown. Whenever the tab changes, TabbedGridControl_TabChanged shows or
 * hides the antenna-only controls and calls DirTokenCheckedChanged, which tells the grid which
 * directory token, if any, to prepend in column 1 of the Antenna tab. The browse buttons turn
 * chosen .pat paths into tokenized form with PathTokenizer before writing them to the grid. The
 * Antenna Pattern button untokenizes the selected cell and passes the result to a native dialog.
 * AntennaPatternDir lives in PathTokenizer rather than in the form, so it is shared beyond this
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SyleRa
{
    /// <summary>
    /// Encapsulates a dialog with 4 tabs to allow selection of SMS data files for use with various
    /// objects in the study that have RF Equipment associations.
    /// </summary>
    public class RFEquipmentDlg : Form
    {
        /******************************************************************************************
         * Private fields
         * ***************************************************************************************/

        private static string TOKEN_INSTALL_PATH = "<INSTALL_PATH>";
        /// <summary>
        /// These token strings match the texts of the two token radio buttons;
        /// DirTokenCheckedChanged hands one of them to the grid as the prepend token.
        /// </summary>
        private static string TOKEN_ANTENNA_PATH = "<ANTENNA_PAT_PATH>";

        /// <summary>
        /// Each path starts empty and is read only in m_TabbedGridControl_Load; setting it after
        /// the grid has loaded does not change the tabs. The dialog itself never writes these
        /// fields back; only the property setters change them.
        /// </summary>
        private string m_TransmitterFile = "";
        private string m_ReceiverFile = "";
        private string m_MobileFile = "";
        private string m_WaveGuideFile = "";
        private string m_AntennaFile = "";

        /******************************************************************************************
         * Properties
         * ***************************************************************************************/

        /// <summary>
        /// TransmitterFile - get/set full pathname of transmitter file.
        /// </summary>
        public string TransmitterFile
        {
            set { m_TransmitterFile = value; }
            get { return m_TransmitterFile; }
        }

        /// <summary>
        /// ReceiverFile - get/set full pathname of receiver file.
        /// </summary>
        public string ReceiverFile
        {
            set { m_ReceiverFile = value; }
            get { return m_ReceiverFile; }
        }

        /// <summary>
        /// MobileFile - get/set full pathname of mobile file.
        /// </summary>
        public string MobileFile
        {
            set { m_MobileFile = value; }
            get { return m_MobileFile; }
        }

        /// <summary>
        /// WaveGuideFile - get/set full pathname of waveguide file.
        /// </summary>
        public string WaveGuideFile
        {
            set { m_WaveGuideFile = value; }
            get { return m_WaveGuideFile; }
        }

        /// <summary>
        /// AntennaFile - get/set full pathname of antenna file.
        /// </summary>
        public string AntennaFile
        {
            set { m_AntennaFile = value; }
            get { return m_AntennaFile; }
        }

        /// <summary>
        /// AntennaPatternDir - get/set antenna pattern directory.
        /// </summary>
        public string AntennaPatternDir
        {
            // Reads and writes a static member of PathTokenizer, so a value set here is seen by
            // every other user of that class, not only this dialog.
            set { ALLATIA.Util.PathTokenizer.AntennaPatternDir = value; }
            get { return ALLATIA.Util.PathTokenizer.AntennaPatternDir; }
        }

        /******************************************************************************************
         * Constructor/Destructor
         * ***************************************************************************************/

        /// <summary>
        /// Constructor
        /// </summary>
        public RFEquipmentDlg()
        {
            // The grid tabs are not built here but later, in the grid control's Load handler, once
            // the control is created.
            InitializeComponent();
        }

        /******************************************************************************************
         * UI Methods
         * ***************************************************************************************/

        /// <summary>
        /// Form Load event
        /// </summary>
        private void RFEquipmentDlg_Load(object sender, EventArgs e)
        {
            // If any step throws, the dialog shows an error box and closes itself, so it never
            // opens with unfilled labels.
            try
            {
                // Select the NONE radio button.
                m_RBNone.Select();

                // Get directory path for installation directory - display path.
                m_LabelInstallDir.Text = ALLATIA.Util.DataPath.GetInstallDir(false);

                // Display antenna pattern directory.
                m_LblAntennaPatDir.Text = AntennaPatternDir;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.StackTrace,
                                "Error!  Unable to display RF Equipment list.",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                // Close is called from inside Load, so the form is dismissed before the user can
                // interact with it.
                Close();
            }
        }

        /// <summary>
        /// Called by tabbed grid control when tab changes.
        /// </summary>
        private void TabbedGridControl_TabChanged()
        {
            // The exact string "Antenna" must match the tab name passed to AddNewTab; renaming
            // that tab would hide these controls on every tab and stop the token from being set.
            bool visibilityState = (m_TabbedGridControl.TabName == "Antenna");
            m_GrpDirToken.Visible = visibilityState;
            m_RBAntennaPatPath.Visible = visibilityState;
            m_RBInstallPath.Visible = visibilityState;
            m_LabelInstallDir.Visible = visibilityState;
            m_LblAntennaPatDir.Visible = visibilityState;
            m_BtnBrowseForDir.Visible = visibilityState;
            m_BtnBrowseForPatFile.Visible = visibilityState;
            // After the visibility update, the prepend token is recomputed so that it is cleared
            // when leaving the Antenna tab and restored from the radio buttons when entering it.
            m_BtnAntPattern.Visible = visibilityState;

            // Update the token.
            DirTokenCheckedChanged(null, null);
        }

        /// <summary>
        /// Called after tabbed grid control is loaded.
        /// </summary>
        private void m_TabbedGridControl_Load(object sender, EventArgs e)
        {
            // The delegate is hooked before the tabs are added and the first tab is selected, so
            // any tab change raised during that setup already reaches the handler.
            m_TabbedGridControl.IndexChangedDelegate = TabbedGridControl_TabChanged;

            // Transmitters tab
            GridInfoDataFile gridInfo = new GridInfoDataFile();
            // Each tab gets its own new GridInfoDataFile; reusing the previous object would carry
            // its columns over into the next tab.
            gridInfo.Filename = m_TransmitterFile;
            gridInfo.AddTextColumn("Name", 100, false);
			gridInfo.AddTextColumn("Type", 6, false);
            // The two numbers after the header bound the value, for example Max Power from -60 to
            // 199.99.
            gridInfo.AddNumericColumn("Max Power", -60, 199.99d, 3, 1, false);
            gridInfo.AddNumericColumn("Min Power", -60, 199.99d, 3, 1, false);
            gridInfo.AddNumericColumn("PSD file code", 0, 999999, 0, 1, false);
            m_TabbedGridControl.AddNewTab("Transmitters", gridInfo);

            // Receivers tab
            gridInfo = new GridInfoDataFile();
            gridInfo.Filename = m_ReceiverFile;
            gridInfo.AddTextColumn("Name", 100, false);
			gridInfo.AddTextColumn("Type", 6, false);
			gridInfo.AddNumericColumn("Noise Figure dB", 0.1, 40d, 1, 1, false);
            gridInfo.AddNumericColumn("C/(I+N)", -60, 60, 1, 1, false);
            gridInfo.AddNumericColumn("Equivalent Bandwidth MHz", 0.001, 100, 4, 1, false);
            gridInfo.AddNumericColumn("Filter Code", 0, 999999, 0, 1, false);
            gridInfo.AddNumericColumn("Adjacent Rejection dB", 0, 80, 1, 1, false);
            m_TabbedGridControl.AddNewTab("Receivers", gridInfo);

            // Mobile tab
            gridInfo = new GridInfoDataFile();
            gridInfo.Filename = m_MobileFile;
            gridInfo.AddTextColumn("Name", 100, false);
            gridInfo.AddTextColumn("Type", 6, false);
            // Unlike the Receivers tab's Noise Figure column, this column passes 0.1 rather than 1
            // as the fifth argument.
            gridInfo.AddNumericColumn("Noise Figure dB", 0.1, 40d, 1, 0.1, false);
            gridInfo.AddNumericColumn("C/(I+N)", -60, 60, 1, 1, false);
            gridInfo.AddNumericColumn("Equivalent Bandwidth MHz", 0.001, 100, 4, 1, false);
            gridInfo.AddNumericColumn("Simulcast Capture", 0, 40, 1, 1, false);
            gridInfo.AddNumericColumn("RF out(max): dBW", -80, 80, 2, 1, false);
            gridInfo.AddNumericColumn("RF out(min): dBW", -80, 80, 2, 1, false);
            gridInfo.AddNumericColumn("Filter Code", 0, 999999, 0, 1, false);
            gridInfo.AddNumericColumn("Adjacent Channel Rejection dB", 0, 80, 1, 1, false);
            m_TabbedGridControl.AddNewTab("Mobile", gridInfo);

            // Antenna tab
            gridInfo = new GridInfoDataFile();
            gridInfo.Filename = m_AntennaFile;
            gridInfo.AddTextColumn("Name", 100, false);
            // Pattern File is column index 1 of this tab; DirTokenCheckedChanged, the pattern-file
            // browse handler and the Antenna Pattern handler all hard-code that index, so the
            // column order must stay in step.
            gridInfo.AddTextColumn("Pattern File", 150, false);
            gridInfo.AddNumericColumn("Gain dBi", -60d, 60d, 1, 1, false);
            gridInfo.AddNumericColumn("Cross Pol. Rejection dB", -50, 60, 1, 1, false);
            // The tab name here is the string compared in TabChanged and DirTokenCheckedChanged.
            m_TabbedGridControl.AddNewTab("Antenna", gridInfo);

            // Select the first tab, which is Transmitters.
            m_TabbedGridControl.SetCurTab(0);
        }

        /// <summary>
        /// Called when edit definition button is clicked.
        /// </summary>
        private void m_BtnEditDef_Click(object sender, EventArgs e)
        {
            MessageBox.Show("This button is not implemented.");
        }

        /// <summary>
        /// Called when directory browse button is clicked.
        /// </summary>
        private void m_BtnBrowseForDir_Click(object sender, EventArgs e)
        {
            // A cancelled folder dialog leaves the grid unchanged.
            if (m_DlgFolderBrowse.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            if (!System.IO.Directory.Exists(m_DlgFolderBrowse.SelectedPath))
                return;

            // Only the top folder is searched, not its subfolders. With a three-letter extension
            // in the pattern, GetFiles also matches longer extensions that begin with .pat.
            string[] files = System.IO.Directory.GetFiles(m_DlgFolderBrowse.SelectedPath, "*.pat");
            // An empty folder adds no rows and shows no message.
            if (files.Length < 1)
                return;
            
            string text;
            object[] newRow;
            foreach (string file in files)
            {
                text = file;
                text = ALLATIA.Util.PathTokenizer.TokenizedPath(text);
                // The row has four entries, one for each Antenna tab column, with the tokenized
                // path in the Pattern File column and the others blank. This button is visible
                // only on the Antenna tab, so the rows always land in that column layout.
                newRow = new object[] { "", text, "", "" };
                m_TabbedGridControl.AddNewRow(newRow);
            }
        }

        /// <summary>
        /// Called when pattern file Browse button is clicked.
        /// </summary>
        private void m_BtnBrowseForPatFile_Click(object sender, EventArgs e)
        {
            // Display the dialog.
            if (m_DlgOpenFile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Get the filename.
            string text = m_DlgOpenFile.FileName;

            // An empty file name would otherwise overwrite the Pattern File cell with a blank
            // value.
            if (text != "")
            {
                // Format the filename.
                text = ALLATIA.Util.PathTokenizer.TokenizedPath(text);

                // Update the antenna grid.
                m_TabbedGridControl.SetDataInCell(1, text);
            }
        }

        /// <summary>
        /// Called when directory token radio button is checked/unchecked.
        /// </summary>
        private void DirTokenCheckedChanged(object sender, EventArgs e)
        {
            // Tokens are prepended only on the Antenna tab; on the other tabs the grid gets a
            // TokenInfo left at its defaults, which clears any earlier token.
            bool antennaTabOnly = (m_TabbedGridControl.TabName == "Antenna");

            TabbedGridDataControl.TokenInfo tokenInfo = new TabbedGridDataControl.TokenInfo();

            // Clear the token for all other tabs besides the Antenna tab.
            if (!antennaTabOnly)
            {
                // Update i/f.
                m_TabbedGridControl.SetPrependTokenInfo(tokenInfo);
                return;
            }

            // Column 1 is the Pattern File column of the Antenna tab.
            tokenInfo.Column = 1; // Second column.

            // Get the token.
            if (m_RBInstallPath.Checked)
            {
                tokenInfo.Token = TOKEN_INSTALL_PATH;
            }
            else if (m_RBAntennaPatPath.Checked)
            {
                tokenInfo.Token = TOKEN_ANTENNA_PATH;
            }
            else
            {
                // With neither token button checked (NONE selected), an empty token is passed, so
                // paths in column 1 get no prefix.
                tokenInfo.Token = "";
            }
        
            // Update i/f.
            m_TabbedGridControl.SetPrependTokenInfo(tokenInfo);
        }
        
        /// <summary>
        /// Antenna pattern button is pressed.
        /// </summary>
        private void m_BtnAntPattern_Click(object sender, EventArgs e)
        {
            // Get the Pat file from column 1 of the current row.
            string filename = (string)m_TabbedGridControl.GetDataFromCell(1);
            if(filename == null)        // No row is selected in grid.
                return;

            // Untokenize the path.
            filename = ALLATIA.Util.PathTokenizer.UntokenizePath(filename, false);

            // Convert to stringbuilder and pass to display function.
            StringBuilder tmpName = new StringBuilder(filename);

            // Display the dialog window - all default params.
            DisplayAntennaPatternDlg(0, tmpName, false, null);
        }

        /******************************************************************************************
         * Windows designer code
         * ***************************************************************************************/

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The Close button carries DialogResult.OK and is the form's AcceptButton, so both a click
        /// and the Enter key close the dialog with OK without any handler of its own.
        /// </summary>
        private System.Windows.Forms.Button m_BtnClose;
        private System.Windows.Forms.Button m_BtnEditDef;
        /// <summary>
        /// The grid control holds every tab's rows; this form keeps only the file paths and the
        /// token choice.
        /// </summary>
        private TabbedGridDataControl m_TabbedGridControl;
        private System.Windows.Forms.GroupBox m_GrpDirToken;
        private System.Windows.Forms.RadioButton m_RBNone;
        private System.Windows.Forms.RadioButton m_RBAntennaPatPath;
        private System.Windows.Forms.RadioButton m_RBInstallPath;
        private System.Windows.Forms.Button m_BtnBrowseForPatFile;
        private System.Windows.Forms.Button m_BtnBrowseForDir;
        private System.Windows.Forms.Label m_LblAntennaPatDir;
        private System.Windows.Forms.Label m_LabelInstallDir;
        private System.Windows.Forms.FolderBrowserDialog m_DlgFolderBrowse;
        private System.Windows.Forms.OpenFileDialog m_DlgOpenFile;
        private System.Windows.Forms.Button m_BtnAntPattern;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer, as in the standard dispose pattern.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_BtnClose = new System.Windows.Forms.Button();
            this.m_BtnEditDef = new System.Windows.Forms.Button();
            this.m_GrpDirToken = new System.Windows.Forms.GroupBox();
            this.m_LblAntennaPatDir = new System.Windows.Forms.Label();
            this.m_LabelInstallDir = new System.Windows.Forms.Label();
            this.m_RBNone = new System.Windows.Forms.RadioButton();
            this.m_RBAntennaPatPath = new System.Windows.Forms.RadioButton();
            this.m_RBInstallPath = new System.Windows.Forms.RadioButton();
            this.m_BtnBrowseForPatFile = new System.Windows.Forms.Button();
            this.m_BtnBrowseForDir = new System.Windows.Forms.Button();
            this.m_DlgFolderBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.m_DlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.m_BtnAntPattern = new System.Windows.Forms.Button();
            this.m_TabbedGridControl = new SyleRa.TabbedGridDataControl();
            this.m_GrpDirToken.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BtnClose
            // 
            this.m_BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_BtnClose.Location = new System.Drawing.Point(642, 351);
            this.m_BtnClose.Name = "m_BtnClose";
            this.m_BtnClose.Size = new System.Drawing.Size(75, 23);
            this.m_BtnClose.TabIndex = 0;
            this.m_BtnClose.Text = "Close";
            this.m_BtnClose.UseVisualStyleBackColor = true;
            // 
            // m_BtnEditDef
            // 
            this.m_BtnEditDef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnEditDef.Location = new System.Drawing.Point(642, 322);
            this.m_BtnEditDef.Name = "m_BtnEditDef";
            this.m_BtnEditDef.Size = new System.Drawing.Size(102, 23);
            this.m_BtnEditDef.TabIndex = 2;
            this.m_BtnEditDef.Text = "Edit Definition...";
            this.m_BtnEditDef.UseVisualStyleBackColor = true;
            this.m_BtnEditDef.Visible = false;
            this.m_BtnEditDef.Click += new System.EventHandler(this.m_BtnEditDef_Click);
            // 
            // m_GrpDirToken
            // 
            this.m_GrpDirToken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_GrpDirToken.Controls.Add(this.m_LblAntennaPatDir);
            this.m_GrpDirToken.Controls.Add(this.m_LabelInstallDir);
            this.m_GrpDirToken.Controls.Add(this.m_RBNone);
            this.m_GrpDirToken.Controls.Add(this.m_RBAntennaPatPath);
            this.m_GrpDirToken.Controls.Add(this.m_RBInstallPath);
            this.m_GrpDirToken.Location = new System.Drawing.Point(642, 64);
            this.m_GrpDirToken.Name = "m_GrpDirToken";
            this.m_GrpDirToken.Size = new System.Drawing.Size(159, 183);
            this.m_GrpDirToken.TabIndex = 4;
            this.m_GrpDirToken.TabStop = false;
            this.m_GrpDirToken.Text = "Directory Token:";
            // 
            // m_LblAntennaPatDir
            // 
            this.m_LblAntennaPatDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblAntennaPatDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LblAntennaPatDir.Location = new System.Drawing.Point(12, 103);
            this.m_LblAntennaPatDir.Name = "m_LblAntennaPatDir";
            this.m_LblAntennaPatDir.Size = new System.Drawing.Size(115, 52);
            this.m_LblAntennaPatDir.TabIndex = 4;
            this.m_LblAntennaPatDir.Text = "label2";
            // 
            // m_LabelInstallDir
            // 
            this.m_LabelInstallDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LabelInstallDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelInstallDir.Location = new System.Drawing.Point(12, 39);
            this.m_LabelInstallDir.Name = "m_LabelInstallDir";
            this.m_LabelInstallDir.Size = new System.Drawing.Size(115, 41);
            this.m_LabelInstallDir.TabIndex = 3;
            this.m_LabelInstallDir.Text = "label1";
            // 
            // m_RBNone
            // 
            this.m_RBNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RBNone.AutoSize = true;
            this.m_RBNone.Location = new System.Drawing.Point(6, 158);
            this.m_RBNone.Name = "m_RBNone";
            this.m_RBNone.Size = new System.Drawing.Size(56, 17);
            this.m_RBNone.TabIndex = 2;
            this.m_RBNone.TabStop = true;
            this.m_RBNone.Text = "NONE";
            this.m_RBNone.UseVisualStyleBackColor = true;
            this.m_RBNone.CheckedChanged += new System.EventHandler(this.DirTokenCheckedChanged);
            // 
            // m_RBAntennaPatPath
            // 
            this.m_RBAntennaPatPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RBAntennaPatPath.AutoSize = true;
            this.m_RBAntennaPatPath.Location = new System.Drawing.Point(6, 83);
            this.m_RBAntennaPatPath.Name = "m_RBAntennaPatPath";
            this.m_RBAntennaPatPath.Size = new System.Drawing.Size(151, 17);
            this.m_RBAntennaPatPath.TabIndex = 1;
            this.m_RBAntennaPatPath.TabStop = true;
            this.m_RBAntennaPatPath.Text = "<ANTENNA_PAT_PATH>";
            this.m_RBAntennaPatPath.UseVisualStyleBackColor = true;
            this.m_RBAntennaPatPath.CheckedChanged += new System.EventHandler(this.DirTokenCheckedChanged);
            // 
            // m_RBInstallPath
            // 
            this.m_RBInstallPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RBInstallPath.AutoSize = true;
            this.m_RBInstallPath.Location = new System.Drawing.Point(6, 19);
            this.m_RBInstallPath.Name = "m_RBInstallPath";
            this.m_RBInstallPath.Size = new System.Drawing.Size(116, 17);
            this.m_RBInstallPath.TabIndex = 0;
            this.m_RBInstallPath.TabStop = true;
            this.m_RBInstallPath.Text = "<INSTALL_PATH>";
            this.m_RBInstallPath.UseVisualStyleBackColor = true;
            this.m_RBInstallPath.CheckedChanged += new System.EventHandler(this.DirTokenCheckedChanged);
            // 
            // m_BtnBrowseForPatFile
            // 
            this.m_BtnBrowseForPatFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnBrowseForPatFile.Location = new System.Drawing.Point(670, 253);
            this.m_BtnBrowseForPatFile.Name = "m_BtnBrowseForPatFile";
            this.m_BtnBrowseForPatFile.Size = new System.Drawing.Size(117, 23);
            this.m_BtnBrowseForPatFile.TabIndex = 5;
            this.m_BtnBrowseForPatFile.Text = "File Browse...";
            this.m_BtnBrowseForPatFile.UseVisualStyleBackColor = true;
            this.m_BtnBrowseForPatFile.Click += new System.EventHandler(this.m_BtnBrowseForPatFile_Click);
            // 
            // m_BtnBrowseForDir
            // 
            this.m_BtnBrowseForDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnBrowseForDir.Location = new System.Drawing.Point(670, 282);
            this.m_BtnBrowseForDir.Name = "m_BtnBrowseForDir";
            this.m_BtnBrowseForDir.Size = new System.Drawing.Size(116, 23);
            this.m_BtnBrowseForDir.TabIndex = 6;
            this.m_BtnBrowseForDir.Text = "Directory Browse...";
            this.m_BtnBrowseForDir.UseVisualStyleBackColor = true;
            this.m_BtnBrowseForDir.Click += new System.EventHandler(this.m_BtnBrowseForDir_Click);
            // 
            // m_DlgFolderBrowse
            // 
            this.m_DlgFolderBrowse.ShowNewFolderButton = false;
            // 
            // m_DlgOpenFile
            // 
            this.m_DlgOpenFile.DefaultExt = "pat";
            this.m_DlgOpenFile.Filter = "Antenna Pattern Files (*.pat)|*.pat|All files (*.*)|*.*";
            // 
            // m_BtnAntPattern
            // 
            this.m_BtnAntPattern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BtnAntPattern.Location = new System.Drawing.Point(670, 311);
            this.m_BtnAntPattern.Name = "m_BtnAntPattern";
            this.m_BtnAntPattern.Size = new System.Drawing.Size(116, 23);
            this.m_BtnAntPattern.TabIndex = 7;
            this.m_BtnAntPattern.Text = "Antenna Pattern";
            this.m_BtnAntPattern.UseVisualStyleBackColor = true;
            this.m_BtnAntPattern.Click += new System.EventHandler(this.m_BtnAntPattern_Click);
            // 
            // m_TabbedGridControl
            // 
            this.m_TabbedGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_TabbedGridControl.Location = new System.Drawing.Point(12, 12);
            this.m_TabbedGridControl.Name = "m_TabbedGridControl";
            this.m_TabbedGridControl.PrependToken = null;
            this.m_TabbedGridControl.Size = new System.Drawing.Size(789, 365);
            this.m_TabbedGridControl.TabIndex = 3;
            this.m_TabbedGridControl.Load += new System.EventHandler(this.m_TabbedGridControl_Load);
            // 
            // RFEquipmentDlg
            // 
            this.AcceptButton = this.m_BtnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 382);
            this.Controls.Add(this.m_BtnAntPattern);
            this.Controls.Add(this.m_BtnBrowseForDir);
            this.Controls.Add(this.m_BtnBrowseForPatFile);
            this.Controls.Add(this.m_GrpDirToken);
            this.Controls.Add(this.m_BtnEditDef);
            this.Controls.Add(this.m_BtnClose);
            this.Controls.Add(this.m_TabbedGridControl);
            this.DoubleBuffered = true;
            this.Name = "RFEquipmentDlg";
            this.ShowInTaskbar = false;
            this.Text = "RF Equipment";
            this.Load += new System.EventHandler(this.RFEquipmentDlg_Load);
            this.m_GrpDirToken.ResumeLayout(false);
            this.m_GrpDirToken.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The native dialog is reached through platform invoke with the Cdecl convention. The
        /// Antenna Pattern handler passes 0 for hWnd, false for bBrowseOK and null for newFilename,
        /// and does not read the returned bool.
        /// </summary>
        [DllImport("ALLATIADialogs.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool DisplayAntennaPatternDlg(int hWnd, StringBuilder filename, bool bBrowseOK,
						   StringBuilder newFilename);
    }
}
