namespace BraleVio.Studies.Link
{
    partial class LinkStudyDialog
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonZoomWith2Points = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButtonTxRxMove = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemChangeTxHt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemChangeRxHt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMinTxAGL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMinRxAGL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAutoAntennaAGL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddClutter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFlatEarthDisplay = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCurvedEarthDisplay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStyleDialog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowGEarthy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this._tsLinkNames = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbDirection = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.linkChart1 = new BraleVio.Studies.Link.LinkChart();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._btnLinkDetails = new System.Windows.Forms.Button();
            this._btnPropModel = new System.Windows.Forms.Button();
            this.buttonPathLoss = new System.Windows.Forms.Button();
            this._btnKFactor = new System.Windows.Forms.Button();
            this._btnReport = new System.Windows.Forms.Button();
            this._btnExportKMZ = new System.Windows.Forms.Button();
            this.groupBoxLocation = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelHeight = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelDistanceFromTx = new System.Windows.Forms.Label();
            this.labelLocText1 = new System.Windows.Forms.Label();
            this.labelLocation1 = new System.Windows.Forms.Label();
            this.labelLocText2 = new System.Windows.Forms.Label();
            this.labelLocation2 = new System.Windows.Forms.Label();
            this.labelLocText3 = new System.Windows.Forms.Label();
            this.labelLocation3 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelFresnelClearance = new System.Windows.Forms.Label();
            this.groupBoxPrint = new System.Windows.Forms.GroupBox();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonPrintSetup = new System.Windows.Forms.Button();
            this.buttonWritePDF = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.panelBottom1 = new System.Windows.Forms.Panel();
            this.panelBottom2 = new System.Windows.Forms.Panel();
            this.panelBottom3 = new System.Windows.Forms.Panel();
            this.panelBottom4 = new System.Windows.Forms.Panel();
            this._PrintDocument = new System.Drawing.Printing.PrintDocument();
            this._PrintDialog = new System.Windows.Forms.PrintDialog();
            this.saveFileDialogReport = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxLocation.SuspendLayout();
            this.groupBoxPrint.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonZoomWith2Points,
            this.toolStripSeparator1,
            this.toolStripSplitButtonTxRxMove,
            this.toolStripSeparator2,
            this.toolStripButtonAddClutter,
            this.toolStripSeparator3,
            this.toolStripButtonFlatEarthDisplay,
            this.toolStripButtonCurvedEarthDisplay,
            this.toolStripSeparator4,
            this.toolStripButtonStyleDialog,
            this.toolStripSeparator7,
            this.toolStripButtonShowGEarthy,
            this.toolStripSeparator8,
            this._tsLinkNames,
            this.toolStripSeparator9,
            this._tsbDirection,
            this.toolStripSeparator10});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1004, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripButtonZoomWith2Points
            // 
            this.toolStripButtonZoomWith2Points.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonZoomWith2Points.Name = "toolStripButtonZoomWith2Points";
            this.toolStripButtonZoomWith2Points.Text = "Zoom with 2 Points";
            this.toolStripButtonZoomWith2Points.ToolTipText = "Zoom with 2 Points";
            this.toolStripButtonZoomWith2Points.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripSplitButtonTxRxMove
            // 
            this.toolStripSplitButtonTxRxMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonTxRxMove.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemChangeTxHt,
            this.toolStripMenuItemChangeRxHt,
            this.toolStripMenuItemMinTxAGL,
            this.toolStripMenuItemMinRxAGL,
            this.toolStripMenuItemAutoAntennaAGL});
            this.toolStripSplitButtonTxRxMove.Name = "toolStripSplitButtonTxRxMove";
            this.toolStripSplitButtonTxRxMove.Tag = "false";
            this.toolStripSplitButtonTxRxMove.Text = "Change Tx Height";
            this.toolStripSplitButtonTxRxMove.ToolTipText = "Change Tx Height";
            this.toolStripSplitButtonTxRxMove.ButtonClick += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripMenuItemChangeTxHt
            // 
            this.toolStripMenuItemChangeTxHt.Name = "toolStripMenuItemChangeTxHt";
            this.toolStripMenuItemChangeTxHt.Text = "Change Tx Height";
            this.toolStripMenuItemChangeTxHt.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripMenuItemChangeRxHt
            // 
            this.toolStripMenuItemChangeRxHt.Name = "toolStripMenuItemChangeRxHt";
            this.toolStripMenuItemChangeRxHt.Text = "Change Rx Height";
            this.toolStripMenuItemChangeRxHt.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripMenuItemMinTxAGL
            // 
            this.toolStripMenuItemMinTxAGL.Name = "toolStripMenuItemMinTxAGL";
            this.toolStripMenuItemMinTxAGL.Text = "Min Tx AGL";
            this.toolStripMenuItemMinTxAGL.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripMenuItemMinRxAGL
            // 
            this.toolStripMenuItemMinRxAGL.Name = "toolStripMenuItemMinRxAGL";
            this.toolStripMenuItemMinRxAGL.Text = "Min Rx AGL";
            this.toolStripMenuItemMinRxAGL.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripMenuItemAutoAntennaAGL
            // 
            this.toolStripMenuItemAutoAntennaAGL.Name = "toolStripMenuItemAutoAntennaAGL";
            this.toolStripMenuItemAutoAntennaAGL.Text = "Auto Antenna AGL";
            this.toolStripMenuItemAutoAntennaAGL.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripButtonAddClutter
            // 
            this.toolStripButtonAddClutter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddClutter.Name = "toolStripButtonAddClutter";
            this.toolStripButtonAddClutter.Text = "Add/Modify Obstacle";
            this.toolStripButtonAddClutter.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripButtonFlatEarthDisplay
            // 
            this.toolStripButtonFlatEarthDisplay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonFlatEarthDisplay.Name = "toolStripButtonFlatEarthDisplay";
            this.toolStripButtonFlatEarthDisplay.Text = "Flat Earth";
            this.toolStripButtonFlatEarthDisplay.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripButtonCurvedEarthDisplay
            // 
            this.toolStripButtonCurvedEarthDisplay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonCurvedEarthDisplay.Name = "toolStripButtonCurvedEarthDisplay";
            this.toolStripButtonCurvedEarthDisplay.Text = "Curved Earth";
            this.toolStripButtonCurvedEarthDisplay.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripButtonStyleDialog
            // 
            this.toolStripButtonStyleDialog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonStyleDialog.Name = "toolStripButtonStyleDialog";
            this.toolStripButtonStyleDialog.Text = "Style";
            this.toolStripButtonStyleDialog.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // toolStripButtonShowGEarthy
            // 
            this.toolStripButtonShowGEarthy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonShowGEarthy.Name = "toolStripButtonShowGEarthy";
            this.toolStripButtonShowGEarthy.Text = "Show in Earth Viewer";
            this.toolStripButtonShowGEarthy.Click += new System.EventHandler(this.toolStripButtonModeSelect);
            // 
            // _tsLinkNames
            // 
            this._tsLinkNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tsLinkNames.Name = "_tsLinkNames";
            this._tsLinkNames.Size = new System.Drawing.Size(160, 25);
            this._tsLinkNames.SelectedIndexChanged += new System.EventHandler(this._tsLinkNames_SelectedIndexChanged);
            // 
            // _tsbDirection
            // 
            this._tsbDirection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tsbDirection.Name = "_tsbDirection";
            this._tsbDirection.Text = "Reverse";
            this._tsbDirection.Click += new System.EventHandler(this._tsbDirection_Click);
            // 
            // linkChart1
            // 
            this.linkChart1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkChart1.Location = new System.Drawing.Point(4, 28);
            this.linkChart1.Name = "linkChart1";
            this.linkChart1.Size = new System.Drawing.Size(826, 470);
            this.linkChart1.TabIndex = 1;
            this.linkChart1.Load += new System.EventHandler(this.linkChart1_Load);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this._btnLinkDetails);
            this.groupBox1.Controls.Add(this._btnPropModel);
            this.groupBox1.Controls.Add(this.buttonPathLoss);
            this.groupBox1.Controls.Add(this._btnKFactor);
            this.groupBox1.Controls.Add(this._btnReport);
            this.groupBox1.Controls.Add(this._btnExportKMZ);
            this.groupBox1.Location = new System.Drawing.Point(836, 28);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(164, 200);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Link";
            // 
            // _btnLinkDetails
            // 
            this._btnLinkDetails.Location = new System.Drawing.Point(10, 18);
            this._btnLinkDetails.Name = "_btnLinkDetails";
            this._btnLinkDetails.Size = new System.Drawing.Size(144, 24);
            this._btnLinkDetails.TabIndex = 0;
            this._btnLinkDetails.Text = "Link Details...";
            this._btnLinkDetails.Click += new System.EventHandler(this._btnLinkDetails_Click);
            // 
            // _btnPropModel
            // 
            this._btnPropModel.Location = new System.Drawing.Point(10, 47);
            this._btnPropModel.Name = "_btnPropModel";
            this._btnPropModel.Size = new System.Drawing.Size(144, 24);
            this._btnPropModel.TabIndex = 1;
            this._btnPropModel.Text = "Propagation Models...";
            this._btnPropModel.Click += new System.EventHandler(this._btnPropModel_Click);
            // 
            // buttonPathLoss
            // 
            this.buttonPathLoss.Location = new System.Drawing.Point(10, 76);
            this.buttonPathLoss.Name = "buttonPathLoss";
            this.buttonPathLoss.Size = new System.Drawing.Size(144, 24);
            this.buttonPathLoss.TabIndex = 2;
            this.buttonPathLoss.Text = "Path Loss...";
            this.buttonPathLoss.Click += new System.EventHandler(this.buttonPathLoss_Click);
            // 
            // _btnKFactor
            // 
            this._btnKFactor.Location = new System.Drawing.Point(10, 105);
            this._btnKFactor.Name = "_btnKFactor";
            this._btnKFactor.Size = new System.Drawing.Size(144, 24);
            this._btnKFactor.TabIndex = 3;
            this._btnKFactor.Text = "K Factor...";
            this._btnKFactor.Click += new System.EventHandler(this._btnKFactor_Click);
            // 
            // _btnReport
            // 
            this._btnReport.Location = new System.Drawing.Point(10, 134);
            this._btnReport.Name = "_btnReport";
            this._btnReport.Size = new System.Drawing.Size(144, 24);
            this._btnReport.TabIndex = 4;
            this._btnReport.Text = "Report...";
            this._btnReport.Click += new System.EventHandler(this._btnReport_Click);
            // 
            // _btnExportKMZ
            // 
            this._btnExportKMZ.Location = new System.Drawing.Point(10, 163);
            this._btnExportKMZ.Name = "_btnExportKMZ";
            this._btnExportKMZ.Size = new System.Drawing.Size(144, 24);
            this._btnExportKMZ.TabIndex = 5;
            this._btnExportKMZ.Text = "Export KMZ...";
            this._btnExportKMZ.Click += new System.EventHandler(this._btnExportKMZ_Click);
            // 
            // groupBoxLocation
            // 
            this.groupBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxLocation.Controls.Add(this.label1);
            this.groupBoxLocation.Controls.Add(this.labelHeight);
            this.groupBoxLocation.Controls.Add(this.label2);
            this.groupBoxLocation.Controls.Add(this.labelDistanceFromTx);
            this.groupBoxLocation.Controls.Add(this.labelLocText1);
            this.groupBoxLocation.Controls.Add(this.labelLocation1);
            this.groupBoxLocation.Controls.Add(this.labelLocText2);
            this.groupBoxLocation.Controls.Add(this.labelLocation2);
            this.groupBoxLocation.Controls.Add(this.labelLocText3);
            this.groupBoxLocation.Controls.Add(this.labelLocation3);
            this.groupBoxLocation.Controls.Add(this.label3);
            this.groupBoxLocation.Controls.Add(this.labelFresnelClearance);
            this.groupBoxLocation.Location = new System.Drawing.Point(836, 232);
            this.groupBoxLocation.Name = "groupBoxLocation";
            this.groupBoxLocation.Size = new System.Drawing.Size(164, 266);
            this.groupBoxLocation.TabIndex = 3;
            this.groupBoxLocation.TabStop = false;
            this.groupBoxLocation.Text = "Cursor Location";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 18);
            this.label1.Name = "label1";
            this.label1.Text = "Height:";
            // 
            // labelHeight
            // 
            this.labelHeight.Location = new System.Drawing.Point(8, 34);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(148, 16);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 54);
            this.label2.Name = "label2";
            this.label2.Text = "Distance from Tx:";
            // 
            // labelDistanceFromTx
            // 
            this.labelDistanceFromTx.Location = new System.Drawing.Point(8, 70);
            this.labelDistanceFromTx.Name = "labelDistanceFromTx";
            this.labelDistanceFromTx.Size = new System.Drawing.Size(148, 16);
            // 
            // labelLocText1
            // 
            this.labelLocText1.AutoSize = true;
            this.labelLocText1.Location = new System.Drawing.Point(8, 90);
            this.labelLocText1.Name = "labelLocText1";
            this.labelLocText1.Text = "Latitude:";
            // 
            // labelLocation1
            // 
            this.labelLocation1.Location = new System.Drawing.Point(8, 106);
            this.labelLocation1.Name = "labelLocation1";
            this.labelLocation1.Size = new System.Drawing.Size(148, 16);
            // 
            // labelLocText2
            // 
            this.labelLocText2.AutoSize = true;
            this.labelLocText2.Location = new System.Drawing.Point(8, 126);
            this.labelLocText2.Name = "labelLocText2";
            this.labelLocText2.Text = "Longitude:";
            // 
            // labelLocation2
            // 
            this.labelLocation2.Location = new System.Drawing.Point(8, 142);
            this.labelLocation2.Name = "labelLocation2";
            this.labelLocation2.Size = new System.Drawing.Size(148, 16);
            // 
            // labelLocText3
            // 
            this.labelLocText3.AutoSize = true;
            this.labelLocText3.Location = new System.Drawing.Point(8, 162);
            this.labelLocText3.Name = "labelLocText3";
            this.labelLocText3.Text = "Zone:";
            // 
            // labelLocation3
            // 
            this.labelLocation3.Location = new System.Drawing.Point(8, 178);
            this.labelLocation3.Name = "labelLocation3";
            this.labelLocation3.Size = new System.Drawing.Size(148, 16);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 198);
            this.label3.Name = "label3";
            this.label3.Text = "Fresnel Clearance:";
            // 
            // labelFresnelClearance
            // 
            this.labelFresnelClearance.Location = new System.Drawing.Point(8, 214);
            this.labelFresnelClearance.Name = "labelFresnelClearance";
            this.labelFresnelClearance.Size = new System.Drawing.Size(148, 16);
            // 
            // groupBoxPrint
            // 
            this.groupBoxPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPrint.Controls.Add(this.buttonPrint);
            this.groupBoxPrint.Controls.Add(this.buttonPrintSetup);
            this.groupBoxPrint.Controls.Add(this.buttonWritePDF);
            this.groupBoxPrint.Location = new System.Drawing.Point(836, 504);
            this.groupBoxPrint.Name = "groupBoxPrint";
            this.groupBoxPrint.Size = new System.Drawing.Size(164, 110);
            this.groupBoxPrint.TabIndex = 4;
            this.groupBoxPrint.TabStop = false;
            this.groupBoxPrint.Text = "Print";
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(10, 18);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(144, 24);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.Text = "Print...";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonPrintSetup
            // 
            this.buttonPrintSetup.Location = new System.Drawing.Point(10, 47);
            this.buttonPrintSetup.Name = "buttonPrintSetup";
            this.buttonPrintSetup.Size = new System.Drawing.Size(144, 24);
            this.buttonPrintSetup.TabIndex = 1;
            this.buttonPrintSetup.Text = "Print Setup...";
            this.buttonPrintSetup.Click += new System.EventHandler(this.buttonPrintSetup_Click);
            // 
            // buttonWritePDF
            // 
            this.buttonWritePDF.Location = new System.Drawing.Point(10, 76);
            this.buttonWritePDF.Name = "buttonWritePDF";
            this.buttonWritePDF.Size = new System.Drawing.Size(144, 24);
            this.buttonWritePDF.TabIndex = 2;
            this.buttonWritePDF.Text = "Write PDF...";
            this.buttonWritePDF.Click += new System.EventHandler(this.buttonWritePDF_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(846, 620);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(144, 24);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(846, 649);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(144, 24);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(846, 678);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(144, 24);
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // panelBottom1
            // 
            this.panelBottom1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelBottom1.BackColor = System.Drawing.Color.White;
            this.panelBottom1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom1.Location = new System.Drawing.Point(4, 504);
            this.panelBottom1.Name = "panelBottom1";
            this.panelBottom1.Size = new System.Drawing.Size(202, 200);
            this.panelBottom1.TabIndex = 8;
            this.panelBottom1.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelBottom1_Paint);
            // 
            // panelBottom2
            // 
            this.panelBottom2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelBottom2.BackColor = System.Drawing.Color.White;
            this.panelBottom2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom2.Location = new System.Drawing.Point(212, 504);
            this.panelBottom2.Name = "panelBottom2";
            this.panelBottom2.Size = new System.Drawing.Size(202, 200);
            this.panelBottom2.TabIndex = 9;
            this.panelBottom2.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelBottom2_Paint);
            // 
            // panelBottom3
            // 
            this.panelBottom3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelBottom3.BackColor = System.Drawing.Color.White;
            this.panelBottom3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom3.Location = new System.Drawing.Point(420, 504);
            this.panelBottom3.Name = "panelBottom3";
            this.panelBottom3.Size = new System.Drawing.Size(202, 200);
            this.panelBottom3.TabIndex = 10;
            this.panelBottom3.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelBottom3_Paint);
            // 
            // panelBottom4
            // 
            this.panelBottom4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelBottom4.BackColor = System.Drawing.Color.White;
            this.panelBottom4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom4.Location = new System.Drawing.Point(628, 504);
            this.panelBottom4.Name = "panelBottom4";
            this.panelBottom4.Size = new System.Drawing.Size(202, 200);
            this.panelBottom4.TabIndex = 11;
            this.panelBottom4.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelBottom4_Paint);
            // 
            // LinkStudyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1004, 710);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.linkChart1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxLocation);
            this.Controls.Add(this.groupBoxPrint);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.panelBottom1);
            this.Controls.Add(this.panelBottom2);
            this.Controls.Add(this.panelBottom3);
            this.Controls.Add(this.panelBottom4);
            this.Name = "LinkStudyDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Study";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LinkStudyDialog_FormClosing);
            this.Load += new System.EventHandler(this.LinkStudyDialog_Load);
            this.Shown += new System.EventHandler(this.LinkStudyDialog_Shown);
            this.ResizeEnd += new System.EventHandler(this.LinkStudyDialog_ResizeEnd);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBoxLocation.ResumeLayout(false);
            this.groupBoxLocation.PerformLayout();
            this.groupBoxPrint.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
