/*
 * Two Windows Forms dialogs for the mesh model. GroupCLRDialog is a fixed tool window: one button
 * opens RepeaterFileSetup for the viewer's model, and Run All clears the viewer's text and queries
 * its item count. InstalledNetworkDlg edits the InstalledNetworkParameters of an InstalledNetwork.
 * The use-devices checkbox, group combo, file import and spreadsheet edit each write to Parameters
 * or the network's points and then call validate. validate sets which controls are enabled, the
 * status icon and label, and whether the connection-exceptions box is shown; showing or hiding
 * that box grows or shrinks the whole form by a computed height.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ALLATIA.WinUtil;
using SyleRa;
using ALLATIA.Core.Meters;
using System.ComponentModel;
using StatusIconClass = AMeshModel.StatusIcon;
using AMeshModel.Meters;
using SyleRa.Grid_Stuff;



namespace AMeshModel
{
    /// <summary>
    /// Small tool window that opens repeater-file setup and clears and refreshes the viewer.
    /// </summary>
    public class GroupCLRDialog : Form
    {
        /// <summary>
        /// Kept only so it can be handed to RepeaterFileSetup along with the viewer's model.
        /// </summary>
        public LargeScaleMeshControls scaleableMeshControl;
        public Viewer view;
        /// <summary>
        /// Index supplied by the caller; Load treats 0 as no selection and otherwise shows it in
        /// the Run Selected button text.
        /// </summary>
        private int selIndex;

        private IContainer components;
        private Button butRunSelected;
        private Button butRunAll;
        private Button butRepFile;
        private Button butOK;

        /// <summary>
        /// The fields are set here but only read later, in Load and the click handlers, which run
        /// after InitializeComponent has built the buttons.
        /// </summary>
        public GroupCLRDialog(Viewer _viewer, LargeScaleMeshControls _scaleableMeshControl, int sel)
        {
            selIndex = sel;
            view = _viewer;
            scaleableMeshControl = _scaleableMeshControl;
            InitializeComponent();
        }

        private void GroupCLRDialog_Load(object sender, System.EventArgs e)
        {
            // An index of 0 means nothing is selected, so run-selected stays disabled.
            if (selIndex == 0)
           {
                butRunSelected.Enabled = false;
                butRunSelected.Text = "no selection";
                return;
            }

            // For example, sel 3 makes the button read "run selected for 3".
            butRunSelected.Text = "run selected for " + selIndex.ToString();
        }

        private void butRunAll_Click(object sender, System.EventArgs e)
        {
           // The viewer's text is cleared first, then getItemsCount is called; its result, if any,
           // is not used here.
           view.ClearTheText();
           view.getItemsCount();
        }

        private void butRepFile_Click(object sender, System.EventArgs e)
        {
            // The setup dialog is shown modally and its result is not checked, so the same thing
            // happens whichever way it is closed.
            RepeaterFileSetup box = new RepeaterFileSetup(view.model, scaleableMeshControl);
            box.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three 206-pixel buttons stack at y 12, 41 and 70, with Close below; Close carries
        /// DialogResult.OK, so closing this form through it returns OK to a ShowDialog caller.
        /// </summary>
        private void InitializeComponent()
        {
            this.butRunSelected = new Button();
            this.butRunAll = new Button();
            this.butRepFile = new Button();
            this.butOK = new Button();
            this.SuspendLayout();
            // 
            // butRunSelected
            // 
            this.butRunSelected.Location = new Point(22, 41);
            this.butRunSelected.Name = "butRunSelected";
            this.butRunSelected.Size = new Size(206, 23);
            this.butRunSelected.TabIndex = 0;
            this.butRunSelected.Text = "Run Selected";
            this.butRunSelected.UseVisualStyleBackColor = true;
            // 
            // butRunAll
            // 
            this.butRunAll.Location = new Point(22, 70);
            this.butRunAll.Name = "butRunAll";
            this.butRunAll.Size = new Size(206, 23);
            this.butRunAll.TabIndex = 1;
            this.butRunAll.Text = "Run All";
            this.butRunAll.UseVisualStyleBackColor = true;
            this.butRunAll.Click += new EventHandler(this.butRunAll_Click);
            // 
            // butRepFile
            // 
            this.butRepFile.Location = new Point(22, 12);
            this.butRepFile.Name = "butRepFile";
            this.butRepFile.Size = new Size(206, 23);
            this.butRepFile.TabIndex = 2;
            this.butRepFile.Text = "EditRepeaterFiles";
            this.butRepFile.UseVisualStyleBackColor = true;
            this.butRepFile.Click += new EventHandler(this.butRepFile_Click);
            // 
            // butOK
            // 
            this.butOK.DialogResult = DialogResult.OK;
            this.butOK.Location = new Point(89, 115);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 4;
            this.butOK.Text = "Close";
            this.butOK.UseVisualStyleBackColor = true;
            // 
            // GroupCLRDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(247, 147);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butRepFile);
            this.Controls.Add(this.butRunAll);
            this.Controls.Add(this.butRunSelected);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "GroupCLRDialog";
            this.Text = "GroupCLRDialog";
            this.Load += new EventHandler(this.GroupCLRDialog_Load);
            this.ResumeLayout(false);
        }

    }


    //============================== installed network dlg
    public class InstalledNetworkDlg : Form
    {
        /// <summary>
        /// When built from a network this is installedNetwork.parameters; handlers write each
        /// change to it at once, not only when OK is pressed.
        /// </summary>
        public InstalledNetworkParameters Parameters;
        InstalledNetwork installedNetwork;
        /// <summary>
        /// Reassigned from installedNetwork.ErrorMapping on every setupConnectionExceptionBox call,
        /// and the ListChanged handler is moved onto whichever list is current.
        /// </summary>
        BindingList<ALLATIA.Core.Meters.ColumnMapping> errorMapping = new BindingList<ALLATIA.Core.Meters.ColumnMapping>();
        bool mappingControlShowing;
        int initialConnectionGroupBoxHeight;
        /// <summary>
        /// Set by hide and cleared by reveal; hide returns early while it is set, so repeated hides
        /// shrink the form only once.
        /// </summary>
        bool connectionBoxHidden;

        private IContainer components;
        private ComboBox txComboBox;
        private Label routerLabel;
        private CheckBox usingCheckBox;
        private Button _btnHelp;
        private Button _btnCancel;
        private Button _btnOK;
        private Button importButton;
        private Label statusLabel;
        private StatusIcon statusIcon;
        private FileColumnMappingControl errorMappingControl;
        private Label importedFileName;
        private Label label1;
        private CheckBox connectCheckBox;
        private Button editButton;
        private Label connectionExceptionLabel;
        private GroupBox connectionsGroupBox;

        // since designer can't handle parametrization
        public InstalledNetworkDlg()

        {
            // Parameterless constructor for the designer. No group names are loaded and Parameters
            // is left unset.
            installedNetwork = new InstalledNetwork(new ModelParameters());
            InitializeComponent();
            statusIcon.Status = StatusIconClass.StatusIconType.Warning;
        }

        //===================================
        public InstalledNetworkDlg(InstalledNetwork installedNetwork)
        {
            // Parameters is taken from the network passed in, and the handlers below update it
            // directly.
            Parameters = installedNetwork.parameters;
            this.installedNetwork = installedNetwork;
            InitializeComponent();

            List<string> txNames = TransmitterLookup.GetAllGroupNames();
            txComboBox.Items.AddRange(txNames.ToArray());
        }

    
        private void InstalledNetworkDlg_Load(object sender, EventArgs e)
        {
            initialConnectionGroupBoxHeight = connectionsGroupBox.Height - errorMappingControl.Height;

            // If the saved group is not among the loaded names, the combo is left with no
            // selection.
            if (txComboBox.Items.Contains(Parameters.GroupName))
                txComboBox.SelectedItem = Parameters.GroupName;

            // The handler is attached only after the saved group is preselected, so loading the
            // dialog neither shows the validation message nor calls Reset, which would discard the
            // imported points.
            txComboBox.SelectedIndexChanged += new EventHandler(txComboBox_SelectedIndexChanged);
            
            // CheckedChanged handlers are wired in InitializeComponent, so these assignments can
            // fire them, write the same values back to Parameters and validate.
            usingCheckBox.CheckState = Parameters.UsingPreexistingPts ? CheckState.Checked : CheckState.Unchecked;
            connectCheckBox.CheckState = Parameters.ConnectUnconnected ? CheckState.Checked : CheckState.Unchecked;
            // validate is called explicitly because the CheckedChanged handlers fire only when a
            // state actually changes; if both saved flags match the unchecked designer default,
            // neither handler runs.
            validate();
            // Shows or hides the exceptions box from the current error list, after validate has
            // set the status controls.
            setupConnectionExceptionBox();
        }

       

   

        private void txComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected; then nothing is reset or stored.
            string chosenGroup = (string)txComboBox.SelectedItem;
            if (chosenGroup != null)
            {
                string message;
                if (!installedNetwork.validateInstalledGroupChoice(chosenGroup, out message))
                    MessageBox.Show(message);
                // Imported points are cleared even when the group fails validation, and the new
                // group name is stored either way.
                installedNetwork.Reset(); // clear imported

                Parameters.GroupName = (string)txComboBox.SelectedItem;

                validate();
                // This runs after validate, so the box's final visibility follows the error-list
                // count even when validate revealed or hid it.
                setupConnectionExceptionBox();
            }
            
        }

        private void importButton_Click(object sender, EventArgs e)
        {
            // The saved column mapping seeds the import dialog, which parses rows with
            // TryParseInstalledPts and starts from the last imported path.
            FileColumnMappingParameters mappingParameters = installedNetwork.GetFileMappingParameters();

            ImportDlg<InstalledMeterPt> dlg = new ImportDlg<InstalledMeterPt>(mappingParameters,
                                                    installedNetwork.TryParseInstalledPts,
                                                    "Import Installed Small Cell/Meters", "Installed Small Cell/Meters File:",
                                                    Parameters.ImportedFilePath);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The mapping and file path are saved only when the import dialog returns OK.
                mappingParameters = dlg.mappingParameters;
                Parameters.ImportedFilePath = dlg.FilePath;
                installedNetwork.SaveFileMappingParameters(mappingParameters);
                List<InstalledMeterPt> results = dlg.Results;

                validate();
                setupConnectionExceptionBox();
            }
        }

        private void revealConnectionExceptionBox()
        {
            int currentHeight = connectionsGroupBox.Height;
            // The part of the box outside the mapping control stays fixed, and the control gets
            // its preferred height. For example, box 155 and control 71 give 84 fixed; a preferred
            // height of 120 makes 204, so the form grows by 49.
            int currentErrorListBoxHeight = currentHeight - errorMappingControl.Height;
            int preferredErrorListBoxHeight = errorMappingControl.getPreferredHeightWhenVisible();
            int newHeight = currentErrorListBoxHeight + preferredErrorListBoxHeight;

            // The box is made visible and the flag cleared before resizing, so a later hide will
            // shrink the form again.
            connectionsGroupBox.Visible = true;
            connectionBoxHidden = false;
            handleHeightChange(newHeight - currentHeight);
        }

        private void hideConnectionExceptionBox()
        {
            if (connectionBoxHidden)
                return;
            // Read before hiding; this height is exactly what the form loses.
            int currentHeight = connectionsGroupBox.Height;

            connectionsGroupBox.Visible = false;
            connectionBoxHidden = true;
            // Hiding shrinks the form by the box's full current height.
            handleHeightChange(-1 * currentHeight);
        }

        /// <summary>
        /// Adds verticalDifference to the form's outer height while keeping its location and width;
        /// a negative value shrinks it. For example, height 354 with -155 gives 199 before
        /// FitToScreen adjusts it.
        /// </summary>
        private void handleHeightChange(int verticalDifference)
        {
            int dH = verticalDifference;
            // Bounds returns a Rectangle value, so the height is changed on a copy and the whole
            // rectangle is assigned back.
            Rectangle R = Bounds;
            Rectangle R2 = R;
            R2.Height += dH;
            // The enlarged bounds pass through ControlUtil.FitToScreen before they are applied.
            R2 = ControlUtil.FitToScreen(this, R2);
            Bounds = R2;
        }

        private void setupConnectionExceptionBox()
        {
            errorMapping = installedNetwork.ErrorMapping;

            // An empty list hides the box, and the form shrinks by the box's height.
            if (errorMapping.Count > 0)
            {
                List<string> targets = installedNetwork.GetErrorMappingTargetNames();
                // The handler is removed before the list is bound so that binding fires no
                // validate, then added back once. Removing first also keeps repeat calls from
                // attaching it twice; a new delegate for the same method and target compares
                // equal, so the removal works.
                errorMapping.ListChanged -= new ListChangedEventHandler(errorMapping_ListChanged);
                errorMappingControl.setMappingSource(errorMapping, targets, "Undefined Parent ID", "Error Description");
                errorMapping.ListChanged += new ListChangedEventHandler(errorMapping_ListChanged);
                
                revealConnectionExceptionBox();
            }
            else
            {
                hideConnectionExceptionBox();
            }
        }

        /// <summary>
        /// Any edit to the error-mapping rows reruns validate so the status and counts stay
        /// current.
        /// </summary>
        private void errorMapping_ListChanged(object sender, ListChangedEventArgs e)
        {
            validate();
        }


        private void _btnOK_Click(object sender, EventArgs e)
        {
            string message;
            // The group is checked only when installed devices are in use; otherwise OK always
            // closes.
            if (Parameters.UsingPreexistingPts && !installedNetwork.validateInstalledGroupChoice(Parameters.GroupName, out message))
            {
                MessageBox.Show(message);
                return;
            }
            // The OK button sets no DialogResult of its own, so a failed check above keeps the
            // dialog open.
            DialogResult = DialogResult.OK;
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("HelpMe");
        }

        private void routerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the flag first, because validate reads it from Parameters to decide what to
            // enable.
            Parameters.UsingPreexistingPts = usingCheckBox.CheckState == CheckState.Checked;
            validate();
        }

        
        void validate()
        {
            bool usingPreexistingPts = Parameters.UsingPreexistingPts;

            txComboBox.Enabled = usingPreexistingPts;
            
            importButton.Enabled = usingPreexistingPts;
           
            statusIcon.Visible = usingPreexistingPts;
            statusLabel.Visible = usingPreexistingPts;

            // With installed devices off, the combo and import are disabled, status is hidden, and
            // nothing more is validated.
            if(!usingPreexistingPts)
            {
                hideConnectionExceptionBox();
                return;
            }

            if (Parameters.GroupName == "")
            {
                statusLabel.Text = "Choose installed router group";
                statusIcon.Status = StatusIconClass.StatusIconType.Warning;
                hideConnectionExceptionBox();
            }
            else 
            {
                string errorMessage;
                // The result decides the icon, the file-name label, whether Edit is enabled and
                // whether the box is shown.
                if (installedNetwork.Validate(out errorMessage))
                {
                    statusIcon.Status = StatusIconClass.StatusIconType.Complete_OK;
                    // Only the file name is shown, so "dir\pts.csv" displays as "pts.csv".
                    importedFileName.Text = Path.GetFileName(Parameters.ImportedFilePath);
                    editButton.Enabled = true;

                    int connectionExceptionCount=0;
                    int unconnectedCount = 0;
                    int nOf1Cycles = 0;
                    // The zeros are placeholders; the out call overwrites all three counts.
                    installedNetwork.getConnectionStats(out connectionExceptionCount, out unconnectedCount, out nOf1Cycles);

                    // For example, counts 3, 12 and 2 give "There are 3 devices with undefined
                    // parents with 12 total descendents." followed on a new line by "2 devices are
                    // part of a cycle."
                    connectionExceptionLabel.Text = ("There are " + connectionExceptionCount + " devices with undefined parents with " + unconnectedCount + 
                        " total descendents.\n" + nOf1Cycles + " devices are part of a cycle.");
                    revealConnectionExceptionBox();
                    
                }
                else
                {
                    statusIcon.Status = StatusIconClass.StatusIconType.Error;
                    importedFileName.Text = "(No file successfully imported)";
                    editButton.Enabled = false;
                    hideConnectionExceptionBox();
                }  
                // The message from Validate is shown in both branches, including on success.
                statusLabel.Text = errorMessage;

            }
        }
  

        private void editButton_Click(object sender, EventArgs e)
        {
            // Each imported point is wrapped in a grid row object for the spreadsheet.
            SortableBindList<GridInstalledMeterPt> gridPts = new SortableBindList < GridInstalledMeterPt>();
            // pts is the list object returned by ImportedPts; the Clear and Add calls below change
            // that same list, so whatever holds it sees the edits.
            List<InstalledMeterPt> pts = installedNetwork.ImportedPts;
            
            foreach(InstalledMeterPt pt in pts)
                gridPts.Add(new GridInstalledMeterPt(pt));

            // With no imported points, the spreadsheet is not opened.
            if (gridPts.Count == 0)
                return;

            MetersSpreadsheet<GridInstalledMeterPt> dlg = new MetersSpreadsheet<GridInstalledMeterPt>(gridPts, true);
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            // The points are replaced from the grid only after OK; Cancel leaves them unchanged.
            pts.Clear();
            // Each row is converted back with ToInstalledMeterPt, in the order the grid returns
            // them.
            foreach (GridInstalledMeterPt gridPt in dlg.DataSource)
                pts.Add(gridPt.ToInstalledMeterPt());
            validate();
        }

        private void connectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This only stores the flag; it does not change validation.
            Parameters.ConnectUnconnected = connectCheckBox.CheckState == CheckState.Checked;
        }

        /// <summary>
        /// Frees the designer container if one was created; the form's own controls are released by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// connectionsGroupBox and errorMappingControl are anchored on all four sides, so changing
        /// the form's height in handleHeightChange stretches or shrinks them. The checkbox handlers
        /// are wired here, but the combo handler is attached in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.txComboBox = new ComboBox();
            this.routerLabel = new Label();
            this.usingCheckBox = new CheckBox();
            this._btnHelp = new Button();
            this._btnCancel = new Button();
            this._btnOK = new Button();
            this.importButton = new Button();
            this.statusLabel = new Label();
            this.importedFileName = new Label();
            this.label1 = new Label();
            this.connectCheckBox = new CheckBox();
            this.editButton = new Button();
            this.connectionExceptionLabel = new Label();
            this.connectionsGroupBox = new GroupBox();
            this.errorMappingControl = new FileColumnMappingControl();
            this.statusIcon = new StatusIcon();
            this.connectionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // txComboBox
            // 
            this.txComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.txComboBox.FormattingEnabled = true;
            this.txComboBox.Location = new Point(132, 35);
            this.txComboBox.Name = "txComboBox";
            this.txComboBox.Size = new Size(277, 21);
            this.txComboBox.TabIndex = 17;
            // 
            // routerLabel
            // 
            this.routerLabel.AutoSize = true;
            this.routerLabel.Location = new Point(17, 38);
            this.routerLabel.Name = "routerLabel";
            this.routerLabel.Size = new Size(109, 13);
            this.routerLabel.TabIndex = 18;
            this.routerLabel.Text = "Installed router group:";
            // 
            // usingCheckBox
            // 
            this.usingCheckBox.AutoSize = true;
            this.usingCheckBox.Location = new Point(12, 12);
            this.usingCheckBox.Name = "usingCheckBox";
            this.usingCheckBox.Size = new Size(126, 17);
            this.usingCheckBox.TabIndex = 19;
            this.usingCheckBox.Text = "Use installed devices";
            this.usingCheckBox.UseVisualStyleBackColor = true;
            this.usingCheckBox.CheckedChanged += new EventHandler(this.routerCheckBox_CheckedChanged);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnHelp.Location = new Point(334, 280);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new Size(75, 23);
            this._btnHelp.TabIndex = 22;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new EventHandler(this._btnHelp_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(253, 280);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 21;
            this._btnCancel.Text = "C&ancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnOK.Location = new Point(172, 280);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 20;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // importButton
            // 
            this.importButton.Location = new Point(12, 62);
            this.importButton.Name = "importButton";
            this.importButton.Size = new Size(166, 23);
            this.importButton.TabIndex = 23;
            this.importButton.Text = "Import Small Cell/Meters";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new EventHandler(this.importButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.statusLabel.AutoSize = true;
            this.statusLabel.ForeColor = SystemColors.ControlText;
            this.statusLabel.Location = new Point(42, 257);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(146, 13);
            this.statusLabel.TabIndex = 24;
            this.statusLabel.Text = "Specify installed router group.";
            // 
            // importedFileName
            // 
            this.importedFileName.AutoSize = true;
            this.importedFileName.Location = new Point(260, 67);
            this.importedFileName.Name = "importedFileName";
            this.importedFileName.Size = new Size(133, 13);
            this.importedFileName.TabIndex = 27;
            this.importedFileName.Text = "(No file has been imported)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(184, 67);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 13);
            this.label1.TabIndex = 28;
            this.label1.Text = "Imported File:";
            // 
            // connectCheckBox
            // 
            this.connectCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.connectCheckBox.AutoSize = true;
            this.connectCheckBox.Location = new Point(8, 132);
            this.connectCheckBox.Name = "connectCheckBox";
            this.connectCheckBox.Size = new Size(225, 17);
            this.connectCheckBox.TabIndex = 31;
            this.connectCheckBox.Text = "Attempt meshing for unconnected devices";
            this.connectCheckBox.UseVisualStyleBackColor = true;
            this.connectCheckBox.CheckedChanged += new EventHandler(this.connectCheckBox_CheckedChanged);
            // 
            // editButton
            // 
            this.editButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.editButton.Location = new Point(12, 280);
            this.editButton.Name = "editButton";
            this.editButton.Size = new Size(115, 23);
            this.editButton.TabIndex = 32;
            this.editButton.Text = "Edit in Spreadsheet";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new EventHandler(this.editButton_Click);
            // 
            // connectionExceptionLabel
            // 
            this.connectionExceptionLabel.AutoSize = true;
            this.connectionExceptionLabel.Location = new Point(6, 16);
            this.connectionExceptionLabel.Name = "connectionExceptionLabel";
            this.connectionExceptionLabel.Size = new Size(191, 13);
            this.connectionExceptionLabel.TabIndex = 33;
            this.connectionExceptionLabel.Text = "Undefined parents: Total descendents:";
            // 
            // connectionsGroupBox
            // 
            this.connectionsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.connectionsGroupBox.Controls.Add(this.connectionExceptionLabel);
            this.connectionsGroupBox.Controls.Add(this.errorMappingControl);
            this.connectionsGroupBox.Controls.Add(this.connectCheckBox);
            this.connectionsGroupBox.Location = new Point(12, 91);
            this.connectionsGroupBox.Name = "connectionsGroupBox";
            this.connectionsGroupBox.Size = new Size(397, 155);
            this.connectionsGroupBox.TabIndex = 34;
            this.connectionsGroupBox.TabStop = false;
            this.connectionsGroupBox.Text = "Connection Exceptions";
            // 
            // errorMappingControl
            // 
            this.errorMappingControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.errorMappingControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.errorMappingControl.Location = new Point(6, 55);
            this.errorMappingControl.Name = "errorMappingControl";
            this.errorMappingControl.Size = new Size(385, 71);
            this.errorMappingControl.TabIndex = 26;
            // 
            // statusIcon
            // 
            this.statusIcon.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.statusIcon.Location = new Point(12, 252);
            this.statusIcon.Name = "statusIcon";
            this.statusIcon.Size = new Size(24, 24);
            this.statusIcon.Status = StatusIconClass.StatusIconType.Warning;
            this.statusIcon.TabIndex = 25;
            // 
            // InstalledNetworkDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(421, 315);
            this.Controls.Add(this.connectionsGroupBox);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.importedFileName);
            this.Controls.Add(this.statusIcon);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.routerLabel);
            this.Controls.Add(this.txComboBox);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this.usingCheckBox);
            this.Name = "InstalledNetworkDlg";
            this.ShowIcon = false;
            this.Text = "Installed Devices";
            this.Load += new EventHandler(this.InstalledNetworkDlg_Load);
            this.connectionsGroupBox.ResumeLayout(false);
            this.connectionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
       
    }
}
