namespace AMeshModel
{
    partial class SGStyleDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.metersTabPage = new System.Windows.Forms.TabPage();
            this.panel = new System.Windows.Forms.Panel();
            this.labLabExclude = new System.Windows.Forms.Label();
            this.numExScale = new System.Windows.Forms.NumericUpDown();
            this.cx_show_labels = new System.Windows.Forms.CheckBox();
            this.rbColorMeterType = new System.Windows.Forms.RadioButton();
            this.rbColorHop = new System.Windows.Forms.RadioButton();
            this.statusSymbolsButton = new System.Windows.Forms.Button();
            this.cxNodeFilterRouter = new System.Windows.Forms.CheckBox();
            this._btnSyncColors = new System.Windows.Forms.Button();
            this.rbColorRSSI = new System.Windows.Forms.RadioButton();
            this.cxNodeFilterHop = new System.Windows.Forms.CheckBox();
            this.cxNodeFilterByWorstSignal = new System.Windows.Forms.CheckBox();
            this.butNodeColorMapEdit = new System.Windows.Forms.Button();
            this.groupBoxHop = new System.Windows.Forms.GroupBox();
            this.buthopInvert = new System.Windows.Forms.Button();
            this.buthopSelAll = new System.Windows.Forms.Button();
            this.clb_NodeHopFilter = new System.Windows.Forms.CheckedListBox();
            this.butMeterTypeSymbols = new System.Windows.Forms.Button();
            this.groupBoxRSSI = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.labMaxSig = new System.Windows.Forms.Label();
            this.labMinSig = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numMaxSignal = new System.Windows.Forms.NumericUpDown();
            this.numMinSignal = new System.Windows.Forms.NumericUpDown();
            this.groupBoxRouter = new System.Windows.Forms.GroupBox();
            this.buttRouterInvert = new System.Windows.Forms.Button();
            this.butRouteAll = new System.Windows.Forms.Button();
            this.clb_NodeRouterFilter = new System.Windows.Forms.CheckedListBox();
            this.butMIF = new System.Windows.Forms.Button();
            this.rbColorRouter = new System.Windows.Forms.RadioButton();
            this.labLineWidth = new System.Windows.Forms.Label();
            this.numLineWidth = new System.Windows.Forms.NumericUpDown();
            this.linksTabPage = new System.Windows.Forms.TabPage();
            this.butCancel = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.labCurrentConfiguration = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.metersTabPage.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExScale)).BeginInit();
            this.groupBoxHop.SuspendLayout();
            this.groupBoxRSSI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxSignal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSignal)).BeginInit();
            this.groupBoxRouter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.metersTabPage);
            this.tabControl.Controls.Add(this.linksTabPage);
            this.tabControl.Location = new System.Drawing.Point(12, 39);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(407, 435);
            this.tabControl.TabIndex = 13;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // metersTabPage
            // 
            this.metersTabPage.BackColor = System.Drawing.Color.Transparent;
            this.metersTabPage.Controls.Add(this.panel);
            this.metersTabPage.Location = new System.Drawing.Point(4, 22);
            this.metersTabPage.Name = "metersTabPage";
            this.metersTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.metersTabPage.Size = new System.Drawing.Size(399, 409);
            this.metersTabPage.TabIndex = 0;
            this.metersTabPage.Text = "  Meters   ";
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Controls.Add(this.labLabExclude);
            this.panel.Controls.Add(this.numExScale);
            this.panel.Controls.Add(this.cx_show_labels);
            this.panel.Controls.Add(this.rbColorMeterType);
            this.panel.Controls.Add(this.rbColorHop);
            this.panel.Controls.Add(this.statusSymbolsButton);
            this.panel.Controls.Add(this.cxNodeFilterRouter);
            this.panel.Controls.Add(this._btnSyncColors);
            this.panel.Controls.Add(this.rbColorRSSI);
            this.panel.Controls.Add(this.cxNodeFilterHop);
            this.panel.Controls.Add(this.cxNodeFilterByWorstSignal);
            this.panel.Controls.Add(this.butNodeColorMapEdit);
            this.panel.Controls.Add(this.groupBoxHop);
            this.panel.Controls.Add(this.butMeterTypeSymbols);
            this.panel.Controls.Add(this.groupBoxRSSI);
            this.panel.Controls.Add(this.groupBoxRouter);
            this.panel.Controls.Add(this.butMIF);
            this.panel.Controls.Add(this.rbColorRouter);
            this.panel.Controls.Add(this.labLineWidth);
            this.panel.Controls.Add(this.numLineWidth);
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(399, 409);
            this.panel.TabIndex = 26;
            // 
            // labLabExclude
            // 
            this.labLabExclude.Location = new System.Drawing.Point(237, 390);
            this.labLabExclude.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labLabExclude.Name = "labLabExclude";
            this.labLabExclude.Size = new System.Drawing.Size(88, 13);
            this.labLabExclude.TabIndex = 28;
            this.labLabExclude.Text = "exclusion scale:";
            this.labLabExclude.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numExScale
            // 
            this.numExScale.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numExScale.Location = new System.Drawing.Point(330, 386);
            this.numExScale.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.numExScale.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numExScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numExScale.Name = "numExScale";
            this.numExScale.Size = new System.Drawing.Size(65, 20);
            this.numExScale.TabIndex = 29;
            this.numExScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cx_show_labels
            // 
            this.cx_show_labels.AutoSize = true;
            this.cx_show_labels.Location = new System.Drawing.Point(239, 368);
            this.cx_show_labels.Name = "cx_show_labels";
            this.cx_show_labels.Size = new System.Drawing.Size(113, 17);
            this.cx_show_labels.TabIndex = 27;
            this.cx_show_labels.Text = "Show Meter labels";
            this.cx_show_labels.UseVisualStyleBackColor = true;
            // 
            // rbColorMeterType
            // 
            this.rbColorMeterType.AutoSize = true;
            this.rbColorMeterType.Location = new System.Drawing.Point(239, 262);
            this.rbColorMeterType.Name = "rbColorMeterType";
            this.rbColorMeterType.Size = new System.Drawing.Size(115, 17);
            this.rbColorMeterType.TabIndex = 26;
            this.rbColorMeterType.TabStop = true;
            this.rbColorMeterType.Text = "Color by meter type";
            this.rbColorMeterType.UseVisualStyleBackColor = true;
            // 
            // rbColorHop
            // 
            this.rbColorHop.AutoSize = true;
            this.rbColorHop.Location = new System.Drawing.Point(8, 7);
            this.rbColorHop.Name = "rbColorHop";
            this.rbColorHop.Size = new System.Drawing.Size(84, 17);
            this.rbColorHop.TabIndex = 13;
            this.rbColorHop.TabStop = true;
            this.rbColorHop.Text = "Color by hop";
            this.rbColorHop.UseVisualStyleBackColor = true;
            // 
            // statusSymbolsButton
            // 
            this.statusSymbolsButton.Location = new System.Drawing.Point(239, 311);
            this.statusSymbolsButton.Name = "statusSymbolsButton";
            this.statusSymbolsButton.Size = new System.Drawing.Size(154, 23);
            this.statusSymbolsButton.TabIndex = 25;
            this.statusSymbolsButton.Text = "Meter status symbols";
            this.statusSymbolsButton.UseVisualStyleBackColor = true;
            this.statusSymbolsButton.Click += new System.EventHandler(this.statusSymbolsButton_Click);
            // 
            // cxNodeFilterRouter
            // 
            this.cxNodeFilterRouter.AutoSize = true;
            this.cxNodeFilterRouter.Location = new System.Drawing.Point(123, 30);
            this.cxNodeFilterRouter.Name = "cxNodeFilterRouter";
            this.cxNodeFilterRouter.Size = new System.Drawing.Size(92, 17);
            this.cxNodeFilterRouter.TabIndex = 6;
            this.cxNodeFilterRouter.Text = "Filter by router";
            this.cxNodeFilterRouter.UseVisualStyleBackColor = true;
            this.cxNodeFilterRouter.CheckedChanged += new System.EventHandler(this.cxNodeFilterRouter_CheckedChanged);
            // 
            // _btnSyncColors
            // 
            this._btnSyncColors.Location = new System.Drawing.Point(239, 178);
            this._btnSyncColors.Name = "_btnSyncColors";
            this._btnSyncColors.Size = new System.Drawing.Size(154, 23);
            this._btnSyncColors.TabIndex = 24;
            this._btnSyncColors.Text = "Sync colors with Links";
            this._btnSyncColors.UseVisualStyleBackColor = true;
            this._btnSyncColors.Click += new System.EventHandler(this._btnSyncColors_Click);
            // 
            // rbColorRSSI
            // 
            this.rbColorRSSI.AutoSize = true;
            this.rbColorRSSI.Location = new System.Drawing.Point(239, 7);
            this.rbColorRSSI.Name = "rbColorRSSI";
            this.rbColorRSSI.Size = new System.Drawing.Size(125, 17);
            this.rbColorRSSI.TabIndex = 11;
            this.rbColorRSSI.TabStop = true;
            this.rbColorRSSI.Text = "Color by weakest link";
            this.rbColorRSSI.UseVisualStyleBackColor = true;
            // 
            // cxNodeFilterHop
            // 
            this.cxNodeFilterHop.AutoSize = true;
            this.cxNodeFilterHop.Location = new System.Drawing.Point(9, 30);
            this.cxNodeFilterHop.Name = "cxNodeFilterHop";
            this.cxNodeFilterHop.Size = new System.Drawing.Size(83, 17);
            this.cxNodeFilterHop.TabIndex = 14;
            this.cxNodeFilterHop.Text = "Filter by hop";
            this.cxNodeFilterHop.UseVisualStyleBackColor = true;
            this.cxNodeFilterHop.CheckedChanged += new System.EventHandler(this.cxNodeFilterHop_CheckedChanged);
            // 
            // cxNodeFilterByWorstSignal
            // 
            this.cxNodeFilterByWorstSignal.AutoSize = true;
            this.cxNodeFilterByWorstSignal.Location = new System.Drawing.Point(239, 30);
            this.cxNodeFilterByWorstSignal.Name = "cxNodeFilterByWorstSignal";
            this.cxNodeFilterByWorstSignal.Size = new System.Drawing.Size(124, 17);
            this.cxNodeFilterByWorstSignal.TabIndex = 12;
            this.cxNodeFilterByWorstSignal.Text = "Filter by weakest link";
            this.cxNodeFilterByWorstSignal.UseVisualStyleBackColor = true;
            this.cxNodeFilterByWorstSignal.CheckedChanged += new System.EventHandler(this.cxNodeFilterByWorstSignal_CheckedChanged);
            // 
            // butNodeColorMapEdit
            // 
            this.butNodeColorMapEdit.Location = new System.Drawing.Point(239, 149);
            this.butNodeColorMapEdit.Name = "butNodeColorMapEdit";
            this.butNodeColorMapEdit.Size = new System.Drawing.Size(154, 23);
            this.butNodeColorMapEdit.TabIndex = 3;
            this.butNodeColorMapEdit.Text = "Edit colors";
            this.butNodeColorMapEdit.UseVisualStyleBackColor = true;
            this.butNodeColorMapEdit.Click += new System.EventHandler(this.butNodeColorMapEdit_Click);
            // 
            // groupBoxHop
            // 
            this.groupBoxHop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxHop.Controls.Add(this.buthopInvert);
            this.groupBoxHop.Controls.Add(this.buthopSelAll);
            this.groupBoxHop.Controls.Add(this.clb_NodeHopFilter);
            this.groupBoxHop.Location = new System.Drawing.Point(3, 53);
            this.groupBoxHop.Name = "groupBoxHop";
            this.groupBoxHop.Size = new System.Drawing.Size(108, 353);
            this.groupBoxHop.TabIndex = 14;
            this.groupBoxHop.TabStop = false;
            // 
            // buthopInvert
            // 
            this.buthopInvert.AutoSize = true;
            this.buthopInvert.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buthopInvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buthopInvert.Location = new System.Drawing.Point(64, 12);
            this.buthopInvert.Name = "buthopInvert";
            this.buthopInvert.Size = new System.Drawing.Size(40, 22);
            this.buthopInvert.TabIndex = 17;
            this.buthopInvert.Text = "Invert";
            this.buthopInvert.UseVisualStyleBackColor = true;
            this.buthopInvert.Click += new System.EventHandler(this.buthopInvert_Click);
            // 
            // buthopSelAll
            // 
            this.buthopSelAll.AutoSize = true;
            this.buthopSelAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buthopSelAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buthopSelAll.Location = new System.Drawing.Point(6, 12);
            this.buthopSelAll.Name = "buthopSelAll";
            this.buthopSelAll.Size = new System.Drawing.Size(52, 22);
            this.buthopSelAll.TabIndex = 16;
            this.buthopSelAll.Text = "Select all";
            this.buthopSelAll.UseVisualStyleBackColor = true;
            this.buthopSelAll.Click += new System.EventHandler(this.buthopSelAll_Click);
            // 
            // clb_NodeHopFilter
            // 
            this.clb_NodeHopFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clb_NodeHopFilter.FormattingEnabled = true;
            this.clb_NodeHopFilter.Location = new System.Drawing.Point(6, 40);
            this.clb_NodeHopFilter.Name = "clb_NodeHopFilter";
            this.clb_NodeHopFilter.Size = new System.Drawing.Size(96, 289);
            this.clb_NodeHopFilter.TabIndex = 15;
            // 
            // butMeterTypeSymbols
            // 
            this.butMeterTypeSymbols.Location = new System.Drawing.Point(239, 284);
            this.butMeterTypeSymbols.Name = "butMeterTypeSymbols";
            this.butMeterTypeSymbols.Size = new System.Drawing.Size(154, 23);
            this.butMeterTypeSymbols.TabIndex = 22;
            this.butMeterTypeSymbols.Text = "Meter type symbols";
            this.butMeterTypeSymbols.UseVisualStyleBackColor = true;
            this.butMeterTypeSymbols.Click += new System.EventHandler(this.butMeterTypeSymbols_Click);
            // 
            // groupBoxRSSI
            // 
            this.groupBoxRSSI.Controls.Add(this.label4);
            this.groupBoxRSSI.Controls.Add(this.labMaxSig);
            this.groupBoxRSSI.Controls.Add(this.labMinSig);
            this.groupBoxRSSI.Controls.Add(this.label3);
            this.groupBoxRSSI.Controls.Add(this.label2);
            this.groupBoxRSSI.Controls.Add(this.numMaxSignal);
            this.groupBoxRSSI.Controls.Add(this.numMinSignal);
            this.groupBoxRSSI.Location = new System.Drawing.Point(239, 53);
            this.groupBoxRSSI.Name = "groupBoxRSSI";
            this.groupBoxRSSI.Size = new System.Drawing.Size(154, 90);
            this.groupBoxRSSI.TabIndex = 15;
            this.groupBoxRSSI.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(36, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "RSSI (dBm)";
            // 
            // labMaxSig
            // 
            this.labMaxSig.AutoSize = true;
            this.labMaxSig.Location = new System.Drawing.Point(101, 63);
            this.labMaxSig.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labMaxSig.Name = "labMaxSig";
            this.labMaxSig.Size = new System.Drawing.Size(32, 13);
            this.labMaxSig.TabIndex = 18;
            this.labMaxSig.Text = "(max)";
            // 
            // labMinSig
            // 
            this.labMinSig.AutoSize = true;
            this.labMinSig.Location = new System.Drawing.Point(102, 37);
            this.labMinSig.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labMinSig.Name = "labMinSig";
            this.labMinSig.Size = new System.Drawing.Size(29, 13);
            this.labMinSig.TabIndex = 17;
            this.labMinSig.Text = "(min)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Max:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Min:";
            // 
            // numMaxSignal
            // 
            this.numMaxSignal.Location = new System.Drawing.Point(39, 61);
            this.numMaxSignal.Name = "numMaxSignal";
            this.numMaxSignal.Size = new System.Drawing.Size(57, 20);
            this.numMaxSignal.TabIndex = 14;
            // 
            // numMinSignal
            // 
            this.numMinSignal.Location = new System.Drawing.Point(39, 35);
            this.numMinSignal.Name = "numMinSignal";
            this.numMinSignal.Size = new System.Drawing.Size(57, 20);
            this.numMinSignal.TabIndex = 13;
            // 
            // groupBoxRouter
            // 
            this.groupBoxRouter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxRouter.Controls.Add(this.buttRouterInvert);
            this.groupBoxRouter.Controls.Add(this.butRouteAll);
            this.groupBoxRouter.Controls.Add(this.clb_NodeRouterFilter);
            this.groupBoxRouter.Location = new System.Drawing.Point(117, 53);
            this.groupBoxRouter.Name = "groupBoxRouter";
            this.groupBoxRouter.Size = new System.Drawing.Size(116, 353);
            this.groupBoxRouter.TabIndex = 16;
            this.groupBoxRouter.TabStop = false;
            // 
            // buttRouterInvert
            // 
            this.buttRouterInvert.AutoSize = true;
            this.buttRouterInvert.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttRouterInvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttRouterInvert.Location = new System.Drawing.Point(64, 12);
            this.buttRouterInvert.Name = "buttRouterInvert";
            this.buttRouterInvert.Size = new System.Drawing.Size(40, 22);
            this.buttRouterInvert.TabIndex = 18;
            this.buttRouterInvert.Text = "Invert";
            this.buttRouterInvert.UseVisualStyleBackColor = true;
            this.buttRouterInvert.Click += new System.EventHandler(this.buttRouterInvert_Click);
            // 
            // butRouteAll
            // 
            this.butRouteAll.AutoSize = true;
            this.butRouteAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.butRouteAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butRouteAll.Location = new System.Drawing.Point(6, 12);
            this.butRouteAll.Name = "butRouteAll";
            this.butRouteAll.Size = new System.Drawing.Size(52, 22);
            this.butRouteAll.TabIndex = 18;
            this.butRouteAll.Text = "Select all";
            this.butRouteAll.UseVisualStyleBackColor = true;
            this.butRouteAll.Click += new System.EventHandler(this.butRouteAll_Click);
            // 
            // clb_NodeRouterFilter
            // 
            this.clb_NodeRouterFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clb_NodeRouterFilter.FormattingEnabled = true;
            this.clb_NodeRouterFilter.Location = new System.Drawing.Point(6, 40);
            this.clb_NodeRouterFilter.Name = "clb_NodeRouterFilter";
            this.clb_NodeRouterFilter.Size = new System.Drawing.Size(104, 289);
            this.clb_NodeRouterFilter.TabIndex = 11;
            // 
            // butMIF
            // 
            this.butMIF.Location = new System.Drawing.Point(239, 340);
            this.butMIF.Name = "butMIF";
            this.butMIF.Size = new System.Drawing.Size(154, 23);
            this.butMIF.TabIndex = 20;
            this.butMIF.Text = "MIF export symbols";
            this.butMIF.UseVisualStyleBackColor = true;
            this.butMIF.Click += new System.EventHandler(this.button2_Click);
            // 
            // rbColorRouter
            // 
            this.rbColorRouter.AutoSize = true;
            this.rbColorRouter.Location = new System.Drawing.Point(122, 7);
            this.rbColorRouter.Name = "rbColorRouter";
            this.rbColorRouter.Size = new System.Drawing.Size(93, 17);
            this.rbColorRouter.TabIndex = 2;
            this.rbColorRouter.TabStop = true;
            this.rbColorRouter.Text = "Color by router";
            this.rbColorRouter.UseVisualStyleBackColor = true;
            this.rbColorRouter.CheckedChanged += new System.EventHandler(this.rrbNodeRouter_CheckedChanged);
            // 
            // labLineWidth
            // 
            this.labLineWidth.Location = new System.Drawing.Point(236, 208);
            this.labLineWidth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labLineWidth.Name = "labLineWidth";
            this.labLineWidth.Size = new System.Drawing.Size(93, 13);
            this.labLineWidth.TabIndex = 17;
            this.labLineWidth.Text = "Link line width:";
            this.labLineWidth.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numLineWidth
            // 
            this.numLineWidth.Location = new System.Drawing.Point(333, 206);
            this.numLineWidth.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.numLineWidth.Name = "numLineWidth";
            this.numLineWidth.Size = new System.Drawing.Size(60, 20);
            this.numLineWidth.TabIndex = 18;
            this.numLineWidth.ValueChanged += new System.EventHandler(this.numSize_ValueChanged);
            // 
            // linksTabPage
            // 
            this.linksTabPage.BackColor = System.Drawing.Color.Transparent;
            this.linksTabPage.Location = new System.Drawing.Point(4, 22);
            this.linksTabPage.Name = "linksTabPage";
            this.linksTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.linksTabPage.Size = new System.Drawing.Size(399, 409);
            this.linksTabPage.TabIndex = 1;
            this.linksTabPage.Text = "  Links    ";
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(248, 480);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(86, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveButton.Location = new System.Drawing.Point(167, 480);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 3;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Mesh Configuration:";
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnHelp.Location = new System.Drawing.Point(340, 480);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 6;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // labCurrentConfiguration
            // 
            this.labCurrentConfiguration.AutoSize = true;
            this.labCurrentConfiguration.Location = new System.Drawing.Point(119, 15);
            this.labCurrentConfiguration.Name = "labCurrentConfiguration";
            this.labCurrentConfiguration.Size = new System.Drawing.Size(112, 13);
            this.labCurrentConfiguration.TabIndex = 14;
            this.labCurrentConfiguration.Text = "(Current Configuration)";
            // 
            // SGStyleDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 517);
            this.Controls.Add(this.labCurrentConfiguration);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SGStyleDlg";
            this.Text = "Advanced Mesh Display Options";
            this.Load += new System.EventHandler(this.SGStyleDlg_Load);
            this.tabControl.ResumeLayout(false);
            this.metersTabPage.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExScale)).EndInit();
            this.groupBoxHop.ResumeLayout(false);
            this.groupBoxHop.PerformLayout();
            this.groupBoxRSSI.ResumeLayout(false);
            this.groupBoxRSSI.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxSignal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSignal)).EndInit();
            this.groupBoxRouter.ResumeLayout(false);
            this.groupBoxRouter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage metersTabPage;
        private System.Windows.Forms.TabPage linksTabPage;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.GroupBox groupBoxRSSI;
        private System.Windows.Forms.Label labMaxSig;
        private System.Windows.Forms.Label labMinSig;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numMaxSignal;
        private System.Windows.Forms.NumericUpDown numMinSignal;
        private System.Windows.Forms.CheckBox cxNodeFilterByWorstSignal;
        private System.Windows.Forms.Button butNodeColorMapEdit;
        private System.Windows.Forms.RadioButton rbColorRSSI;
        private System.Windows.Forms.GroupBox groupBoxHop;
        private System.Windows.Forms.Button buthopInvert;
        private System.Windows.Forms.Button buthopSelAll;
        private System.Windows.Forms.CheckedListBox clb_NodeHopFilter;
        private System.Windows.Forms.CheckBox cxNodeFilterHop;
        private System.Windows.Forms.RadioButton rbColorHop;
        private System.Windows.Forms.GroupBox groupBoxRouter;
        private System.Windows.Forms.Button buttRouterInvert;
        private System.Windows.Forms.Button butRouteAll;
        private System.Windows.Forms.CheckBox cxNodeFilterRouter;
        private System.Windows.Forms.CheckedListBox clb_NodeRouterFilter;
        private System.Windows.Forms.RadioButton rbColorRouter;
        private System.Windows.Forms.Label labLineWidth;
        private System.Windows.Forms.NumericUpDown numLineWidth;
        private System.Windows.Forms.Button butMIF;
        private System.Windows.Forms.Button butMeterTypeSymbols;
        private System.Windows.Forms.Button _btnSyncColors;
        private System.Windows.Forms.Button statusSymbolsButton;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label labCurrentConfiguration;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbColorMeterType;
        private System.Windows.Forms.Label labLabExclude;
        private System.Windows.Forms.NumericUpDown numExScale;
        private System.Windows.Forms.CheckBox cx_show_labels;
    }
}
