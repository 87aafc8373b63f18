namespace AMeshModel
{
    partial class Viewer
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

        private void InitializeComponent()
        {
            this.cx_color_by_hop = new System.Windows.Forms.CheckBox();
            this.cx_show_links = new System.Windows.Forms.CheckBox();
            this.cb_tx_view = new System.Windows.Forms.ComboBox();
            this.butQC = new System.Windows.Forms.Button();
            this.butFastCap = new System.Windows.Forms.Button();
            this.cx_showOverload = new System.Windows.Forms.CheckBox();
            this.butClose = new System.Windows.Forms.Button();
            this.butRouterPlusIso = new System.Windows.Forms.Button();
            this.FirstPass = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.butRerun = new System.Windows.Forms.Button();
            this.cx_showEachCalc = new System.Windows.Forms.CheckBox();
            this.butSyncAFterPass = new System.Windows.Forms.Button();
            this.butReportTopology = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.butRepoSum = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._UpperPanel = new System.Windows.Forms.Panel();
            this.label_Processors = new System.Windows.Forms.Label();
            this.butLevAll = new System.Windows.Forms.Button();
            this.butLeveling = new System.Windows.Forms.Button();
            this.runRunBase = new System.Windows.Forms.Button();
            this.labPropState = new System.Windows.Forms.Label();
            this.butRunAll = new System.Windows.Forms.Button();
            this.cx_showZero = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.butRerunRepeaters = new System.Windows.Forms.Button();
            this.butAddBaseReps = new System.Windows.Forms.Button();
            this._LowerPanel = new System.Windows.Forms.Panel();
            this.butAddBridgeReps = new System.Windows.Forms.Button();
            this.butRunSpread = new System.Windows.Forms.Button();
            this.cx_useIsolated = new System.Windows.Forms.CheckBox();
            this._ButtonPanel = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.butLatentcy = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.butFullReport = new System.Windows.Forms.Button();
            this._ckDiagnostics = new System.Windows.Forms.CheckBox();
            this.lb_sector = new System.Windows.Forms.ListBox();
            this.rtb_top = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.theProgress = new ALLATIA.Util.TaskProgress();
            this._UpperPanel.SuspendLayout();
            this._LowerPanel.SuspendLayout();
            this._ButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cx_color_by_hop
            // 
            this.cx_color_by_hop.AutoSize = true;
            this.cx_color_by_hop.Location = new System.Drawing.Point(0, 5);
            this.cx_color_by_hop.Name = "cx_color_by_hop";
            this.cx_color_by_hop.Size = new System.Drawing.Size(149, 17);
            this.cx_color_by_hop.TabIndex = 3;
            this.cx_color_by_hop.Text = "Color meters by hop count";
            this.cx_color_by_hop.UseVisualStyleBackColor = true;
            this.cx_color_by_hop.CheckedChanged += new System.EventHandler(this.cb_color_by_hop_CheckedChanged);
            // 
            // cx_show_links
            // 
            this.cx_show_links.AutoSize = true;
            this.cx_show_links.Location = new System.Drawing.Point(178, 28);
            this.cx_show_links.Name = "cx_show_links";
            this.cx_show_links.Size = new System.Drawing.Size(77, 17);
            this.cx_show_links.TabIndex = 4;
            this.cx_show_links.Text = "Show links";
            this.cx_show_links.UseVisualStyleBackColor = true;
            this.cx_show_links.CheckedChanged += new System.EventHandler(this.cx_show_links_CheckedChanged);
            // 
            // cb_tx_view
            // 
            this.cb_tx_view.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_tx_view.FormattingEnabled = true;
            this.cb_tx_view.Location = new System.Drawing.Point(90, 11);
            this.cb_tx_view.Name = "cb_tx_view";
            this.cb_tx_view.Size = new System.Drawing.Size(225, 21);
            this.cb_tx_view.TabIndex = 25;
            this.cb_tx_view.SelectedIndexChanged += new System.EventHandler(this.cb_tx_view_SelectedIndexChanged);
            // 
            // butQC
            // 
            this.butQC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butQC.Location = new System.Drawing.Point(0, 74);
            this.butQC.Name = "butQC";
            this.butQC.Size = new System.Drawing.Size(131, 23);
            this.butQC.TabIndex = 26;
            this.butQC.Text = "Algorithm setup...";
            this.butQC.UseVisualStyleBackColor = true;
            this.butQC.Click += new System.EventHandler(this.butQC_Click);
            // 
            // butFastCap
            // 
            this.butFastCap.Location = new System.Drawing.Point(0, 84);
            this.butFastCap.Name = "butFastCap";
            this.butFastCap.Size = new System.Drawing.Size(150, 23);
            this.butFastCap.TabIndex = 28;
            this.butFastCap.Text = "Run selected ";
            this.butFastCap.UseVisualStyleBackColor = true;
            this.butFastCap.Click += new System.EventHandler(this.butFastCap_Click);
            // 
            // cx_showOverload
            // 
            this.cx_showOverload.AutoSize = true;
            this.cx_showOverload.Location = new System.Drawing.Point(0, 27);
            this.cx_showOverload.Name = "cx_showOverload";
            this.cx_showOverload.Size = new System.Drawing.Size(144, 17);
            this.cx_showOverload.TabIndex = 29;
            this.cx_showOverload.Text = "Show overloaded routers";
            this.cx_showOverload.UseVisualStyleBackColor = true;
            this.cx_showOverload.CheckedChanged += new System.EventHandler(this.cx_showOverload_CheckedChanged);
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.Location = new System.Drawing.Point(1142, 704);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(108, 23);
            this.butClose.TabIndex = 39;
            this.butClose.Text = "Cancel";
            this.butClose.UseVisualStyleBackColor = true;
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // butRouterPlusIso
            // 
            this.butRouterPlusIso.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butRouterPlusIso.Location = new System.Drawing.Point(0, 57);
            this.butRouterPlusIso.Name = "butRouterPlusIso";
            this.butRouterPlusIso.Size = new System.Drawing.Size(315, 23);
            this.butRouterPlusIso.TabIndex = 41;
            this.butRouterPlusIso.Text = "Calculate and display selected router details...";
            this.butRouterPlusIso.UseVisualStyleBackColor = true;
            this.butRouterPlusIso.Click += new System.EventHandler(this.RunRouterViewAndCalc);
            // 
            // FirstPass
            // 
            this.FirstPass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FirstPass.Location = new System.Drawing.Point(166, 101);
            this.FirstPass.Name = "FirstPass";
            this.FirstPass.Size = new System.Drawing.Size(149, 23);
            this.FirstPass.TabIndex = 42;
            this.FirstPass.Text = "Initialize routers";
            this.FirstPass.UseVisualStyleBackColor = true;
            this.FirstPass.Click += new System.EventHandler(this.FirstPass_Click);
            // 
            // butSave
            // 
            this.butSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSave.Enabled = false;
            this.butSave.Location = new System.Drawing.Point(1016, 1);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(108, 23);
            this.butSave.TabIndex = 43;
            this.butSave.Text = "Save and Close";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butRerun
            // 
            this.butRerun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butRerun.Location = new System.Drawing.Point(0, 130);
            this.butRerun.Name = "butRerun";
            this.butRerun.Size = new System.Drawing.Size(212, 23);
            this.butRerun.TabIndex = 43;
            this.butRerun.Text = "Calculate routers adding isolated pts";
            this.butRerun.UseVisualStyleBackColor = true;
            this.butRerun.Click += new System.EventHandler(this.butRunWithIsolated_Click);
            // 
            // cx_showEachCalc
            // 
            this.cx_showEachCalc.AutoSize = true;
            this.cx_showEachCalc.Location = new System.Drawing.Point(0, 50);
            this.cx_showEachCalc.Name = "cx_showEachCalc";
            this.cx_showEachCalc.Size = new System.Drawing.Size(141, 17);
            this.cx_showEachCalc.TabIndex = 30;
            this.cx_showEachCalc.Text = "Display each calculation";
            this.cx_showEachCalc.UseVisualStyleBackColor = true;
            this.cx_showEachCalc.CheckedChanged += new System.EventHandler(this.cx_showEachCalc_CheckedChanged);
            // 
            // butSyncAFterPass
            // 
            this.butSyncAFterPass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSyncAFterPass.Enabled = false;
            this.butSyncAFterPass.Location = new System.Drawing.Point(218, 130);
            this.butSyncAFterPass.Name = "butSyncAFterPass";
            this.butSyncAFterPass.Size = new System.Drawing.Size(97, 23);
            this.butSyncAFterPass.TabIndex = 47;
            this.butSyncAFterPass.Text = "Sync after run";
            this.butSyncAFterPass.UseVisualStyleBackColor = true;
            this.butSyncAFterPass.Click += new System.EventHandler(this.buSyncAFterPass_Click);
            // 
            // butReportTopology
            // 
            this.butReportTopology.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butReportTopology.Enabled = false;
            this.butReportTopology.Location = new System.Drawing.Point(635, 1);
            this.butReportTopology.Name = "butReportTopology";
            this.butReportTopology.Size = new System.Drawing.Size(108, 23);
            this.butReportTopology.TabIndex = 48;
            this.butReportTopology.Text = "Topology Report";
            this.butReportTopology.UseVisualStyleBackColor = true;
            this.butReportTopology.Click += new System.EventHandler(this.butReportTopology_Click);
            // 
            // butRepoSum
            // 
            this.butRepoSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butRepoSum.Location = new System.Drawing.Point(308, 1);
            this.butRepoSum.Name = "butRepoSum";
            this.butRepoSum.Size = new System.Drawing.Size(108, 23);
            this.butRepoSum.TabIndex = 49;
            this.butRepoSum.Text = "Summary Report";
            this.butRepoSum.UseVisualStyleBackColor = true;
            this.butRepoSum.Click += new System.EventHandler(this.butRepoSum_Click);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(1256, 704);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(108, 23);
            this._btnHelp.TabIndex = 50;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-3, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Selected Router:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 422);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 52;
            this.label2.Text = "Router list:";
            // 
            // _UpperPanel
            // 
            this._UpperPanel.Controls.Add(this.label_Processors);
            this._UpperPanel.Controls.Add(this.butLevAll);
            this._UpperPanel.Controls.Add(this.butLeveling);
            this._UpperPanel.Controls.Add(this.runRunBase);
            this._UpperPanel.Controls.Add(this.labPropState);
            this._UpperPanel.Controls.Add(this.butRunAll);
            this._UpperPanel.Controls.Add(this.cx_showZero);
            this._UpperPanel.Controls.Add(this.button1);
            this._UpperPanel.Controls.Add(this.butRerunRepeaters);
            this._UpperPanel.Controls.Add(this.butSyncAFterPass);
            this._UpperPanel.Controls.Add(this.cx_showEachCalc);
            this._UpperPanel.Controls.Add(this.cx_showOverload);
            this._UpperPanel.Controls.Add(this.butQC);
            this._UpperPanel.Controls.Add(this.cx_show_links);
            this._UpperPanel.Controls.Add(this.cx_color_by_hop);
            this._UpperPanel.Controls.Add(this.FirstPass);
            this._UpperPanel.Controls.Add(this.butRerun);
            this._UpperPanel.Location = new System.Drawing.Point(12, 7);
            this._UpperPanel.Name = "_UpperPanel";
            this._UpperPanel.Size = new System.Drawing.Size(315, 213);
            this._UpperPanel.TabIndex = 55;
            // 
            // label_Processors
            // 
            this.label_Processors.AutoSize = true;
            this.label_Processors.Location = new System.Drawing.Point(175, 51);
            this.label_Processors.Name = "label_Processors";
            this.label_Processors.Size = new System.Drawing.Size(16, 13);
            this.label_Processors.TabIndex = 55;
            this.label_Processors.Text = "...";
            // 
            // butLevAll
            // 
            this.butLevAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butLevAll.Location = new System.Drawing.Point(156, 156);
            this.butLevAll.Name = "butLevAll";
            this.butLevAll.Size = new System.Drawing.Size(159, 23);
            this.butLevAll.TabIndex = 54;
            this.butLevAll.Text = "Router leveling and loading...";
            this.butLevAll.UseVisualStyleBackColor = true;
            this.butLevAll.Click += new System.EventHandler(this.butLevAll_Click);
            // 
            // butLeveling
            // 
            this.butLeveling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butLeveling.Enabled = false;
            this.butLeveling.Location = new System.Drawing.Point(2, 156);
            this.butLeveling.Name = "butLeveling";
            this.butLeveling.Size = new System.Drawing.Size(141, 23);
            this.butLeveling.TabIndex = 53;
            this.butLeveling.Text = "Run Leveling";
            this.butLeveling.UseVisualStyleBackColor = true;
            this.butLeveling.Click += new System.EventHandler(this.butLeveling_Click);
            // 
            // runRunBase
            // 
            this.runRunBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.runRunBase.Location = new System.Drawing.Point(114, 182);
            this.runRunBase.Name = "runRunBase";
            this.runRunBase.Size = new System.Drawing.Size(102, 23);
            this.runRunBase.TabIndex = 52;
            this.runRunBase.Text = "Add base reps.";
            this.runRunBase.UseVisualStyleBackColor = true;
            this.runRunBase.Click += new System.EventHandler(this.butRunBase_Click);
            // 
            // labPropState
            // 
            this.labPropState.AutoSize = true;
            this.labPropState.Location = new System.Drawing.Point(145, 77);
            this.labPropState.Name = "labPropState";
            this.labPropState.Size = new System.Drawing.Size(16, 13);
            this.labPropState.TabIndex = 51;
            this.labPropState.Text = "...";
            // 
            // butRunAll
            // 
            this.butRunAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butRunAll.Location = new System.Drawing.Point(0, 101);
            this.butRunAll.Name = "butRunAll";
            this.butRunAll.Size = new System.Drawing.Size(160, 23);
            this.butRunAll.TabIndex = 50;
            this.butRunAll.Text = "Run All";
            this.butRunAll.UseVisualStyleBackColor = true;
            this.butRunAll.Click += new System.EventHandler(this.butRunAll_Click_1);
            // 
            // cx_showZero
            // 
            this.cx_showZero.AutoSize = true;
            this.cx_showZero.Location = new System.Drawing.Point(178, 5);
            this.cx_showZero.Name = "cx_showZero";
            this.cx_showZero.Size = new System.Drawing.Size(119, 17);
            this.cx_showZero.TabIndex = 49;
            this.cx_showZero.Text = "Show links to router";
            this.cx_showZero.UseVisualStyleBackColor = true;
            this.cx_showZero.CheckedChanged += new System.EventHandler(this.cx_showZero_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(222, 182);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 23);
            this.button1.TabIndex = 48;
            this.button1.Text = "ARP options...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // butRerunRepeaters
            // 
            this.butRerunRepeaters.Location = new System.Drawing.Point(0, 182);
            this.butRerunRepeaters.Name = "butRerunRepeaters";
            this.butRerunRepeaters.Size = new System.Drawing.Size(108, 23);
            this.butRerunRepeaters.TabIndex = 44;
            this.butRerunRepeaters.Text = " Add bridge reps.";
            this.butRerunRepeaters.UseVisualStyleBackColor = true;
            this.butRerunRepeaters.Click += new System.EventHandler(this.butRerunRepeaters_Click);
            // 
            // butAddBaseReps
            // 
            this.butAddBaseReps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butAddBaseReps.Location = new System.Drawing.Point(162, 110);
            this.butAddBaseReps.Name = "butAddBaseReps";
            this.butAddBaseReps.Size = new System.Drawing.Size(153, 23);
            this.butAddBaseReps.TabIndex = 54;
            this.butAddBaseReps.Text = "Add base reps ";
            this.butAddBaseReps.UseVisualStyleBackColor = true;
            this.butAddBaseReps.Click += new System.EventHandler(this.butAddBaseReps_Click);
            // 
            // _LowerPanel
            // 
            this._LowerPanel.Controls.Add(this.butAddBridgeReps);
            this._LowerPanel.Controls.Add(this.butAddBaseReps);
            this._LowerPanel.Controls.Add(this.butRunSpread);
            this._LowerPanel.Controls.Add(this.cx_useIsolated);
            this._LowerPanel.Controls.Add(this.label1);
            this._LowerPanel.Controls.Add(this.butRouterPlusIso);
            this._LowerPanel.Controls.Add(this.butFastCap);
            this._LowerPanel.Controls.Add(this.cb_tx_view);
            this._LowerPanel.Location = new System.Drawing.Point(12, 283);
            this._LowerPanel.Name = "_LowerPanel";
            this._LowerPanel.Size = new System.Drawing.Size(315, 136);
            this._LowerPanel.TabIndex = 56;
            // 
            // butAddBridgeReps
            // 
            this.butAddBridgeReps.Location = new System.Drawing.Point(0, 110);
            this.butAddBridgeReps.Name = "butAddBridgeReps";
            this.butAddBridgeReps.Size = new System.Drawing.Size(156, 23);
            this.butAddBridgeReps.TabIndex = 55;
            this.butAddBridgeReps.Text = "Add bridge reps";
            this.butAddBridgeReps.UseVisualStyleBackColor = true;
            this.butAddBridgeReps.Click += new System.EventHandler(this.RunBridgeARP);
            // 
            // butRunSpread
            // 
            this.butRunSpread.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butRunSpread.Location = new System.Drawing.Point(156, 84);
            this.butRunSpread.Name = "butRunSpread";
            this.butRunSpread.Size = new System.Drawing.Size(159, 23);
            this.butRunSpread.TabIndex = 53;
            this.butRunSpread.Text = "Display in spreadsheet";
            this.butRunSpread.UseVisualStyleBackColor = true;
            this.butRunSpread.Click += new System.EventHandler(this.butRunSpread_Click);
            // 
            // cx_useIsolated
            // 
            this.cx_useIsolated.AutoSize = true;
            this.cx_useIsolated.Location = new System.Drawing.Point(0, 34);
            this.cx_useIsolated.Name = "cx_useIsolated";
            this.cx_useIsolated.Size = new System.Drawing.Size(176, 17);
            this.cx_useIsolated.TabIndex = 52;
            this.cx_useIsolated.Text = "Include isolated points for router";
            this.cx_useIsolated.UseVisualStyleBackColor = true;
            this.cx_useIsolated.CheckedChanged += new System.EventHandler(this.cx_useIsolated_CheckedChanged);
            // 
            // _ButtonPanel
            // 
            this._ButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonPanel.Controls.Add(this.button2);
            this._ButtonPanel.Controls.Add(this.butLatentcy);
            this._ButtonPanel.Controls.Add(this.butPrint);
            this._ButtonPanel.Controls.Add(this.butFullReport);
            this._ButtonPanel.Controls.Add(this._ckDiagnostics);
            this._ButtonPanel.Controls.Add(this.butRepoSum);
            this._ButtonPanel.Controls.Add(this.butReportTopology);
            this._ButtonPanel.Controls.Add(this.butSave);
            this._ButtonPanel.Location = new System.Drawing.Point(12, 703);
            this._ButtonPanel.Name = "_ButtonPanel";
            this._ButtonPanel.Size = new System.Drawing.Size(1124, 24);
            this._ButtonPanel.TabIndex = 57;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.Location = new System.Drawing.Point(0, 1);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(152, 23);
            this.button2.TabIndex = 54;
            this.button2.Text = "Sync All from Spreadsheet";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.butSpreadSheetSync_Click);
            // 
            // butLatentcy
            // 
            this.butLatentcy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butLatentcy.Location = new System.Drawing.Point(749, 1);
            this.butLatentcy.Name = "butLatentcy";
            this.butLatentcy.Size = new System.Drawing.Size(115, 23);
            this.butLatentcy.TabIndex = 53;
            this.butLatentcy.Text = "Latency Report";
            this.butLatentcy.UseVisualStyleBackColor = true;
            this.butLatentcy.Click += new System.EventHandler(this.butLatentcy_Click);
            // 
            // butPrint
            // 
            this.butPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butPrint.Location = new System.Drawing.Point(543, 1);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(86, 23);
            this.butPrint.TabIndex = 52;
            this.butPrint.Text = "Print Report";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butFullReport
            // 
            this.butFullReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butFullReport.Location = new System.Drawing.Point(422, 1);
            this.butFullReport.Name = "butFullReport";
            this.butFullReport.Size = new System.Drawing.Size(115, 23);
            this.butFullReport.TabIndex = 51;
            this.butFullReport.Text = "Report for all routers";
            this.butFullReport.UseVisualStyleBackColor = true;
            this.butFullReport.Click += new System.EventHandler(this.butFullReport_Click);
            // 
            // _ckDiagnostics
            // 
            this._ckDiagnostics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ckDiagnostics.AutoSize = true;
            this._ckDiagnostics.Location = new System.Drawing.Point(870, 5);
            this._ckDiagnostics.Name = "_ckDiagnostics";
            this._ckDiagnostics.Size = new System.Drawing.Size(111, 17);
            this._ckDiagnostics.TabIndex = 50;
            this._ckDiagnostics.Text = "Show Diagnostics";
            this._ckDiagnostics.UseVisualStyleBackColor = true;
            this._ckDiagnostics.CheckedChanged += new System.EventHandler(this._ckDiagnostics_CheckedChanged);
            // 
            // lb_sector
            // 
            this.lb_sector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lb_sector.Font = new System.Drawing.Font("Courier New", 7.5F);
            this.lb_sector.FormattingEnabled = true;
            this.lb_sector.ItemHeight = 12;
            this.lb_sector.Location = new System.Drawing.Point(12, 440);
            this.lb_sector.Name = "lb_sector";
            this.lb_sector.Size = new System.Drawing.Size(315, 244);
            this.lb_sector.TabIndex = 58;
            this.lb_sector.SelectedIndexChanged += new System.EventHandler(this.lb_sector_SelectedIndexChanged);
            this.lb_sector.DoubleClick += new System.EventHandler(this.lb_sector_DoubleClick);
            // 
            // rtb_top
            // 
            this.rtb_top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_top.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_top.Location = new System.Drawing.Point(0, 0);
            this.rtb_top.Name = "rtb_top";
            this.rtb_top.Size = new System.Drawing.Size(1031, 138);
            this.rtb_top.TabIndex = 1;
            this.rtb_top.Text = "";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1031, 536);
            this.panel1.TabIndex = 0;
            this.panel1.ClientSizeChanged += new System.EventHandler(this.panel1_ClientSizeChanged_1);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(333, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rtb_top);
            this.splitContainer1.Size = new System.Drawing.Size(1031, 678);
            this.splitContainer1.SplitterDistance = 536;
            this.splitContainer1.TabIndex = 59;
            // 
            // theProgress
            // 
            this.theProgress.Location = new System.Drawing.Point(12, 226);
            this.theProgress.MaximumSize = new System.Drawing.Size(1000, 53);
            this.theProgress.MinimumSize = new System.Drawing.Size(154, 53);
            this.theProgress.Name = "theProgress";
            this.theProgress.Size = new System.Drawing.Size(315, 53);
            this.theProgress.TabIndex = 60;
            // 
            // Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1376, 739);
            this.Controls.Add(this.theProgress);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.lb_sector);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this._UpperPanel);
            this.Controls.Add(this._LowerPanel);
            this.Controls.Add(this._ButtonPanel);
            this.MinimumSize = new System.Drawing.Size(1250, 660);
            this.Name = "Viewer";
            this.ShowIcon = false;
            this.Text = "MegaMesh Scalable Mesh Studies";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Viewer_FormClosing);
            this.Load += new System.EventHandler(this.Viewer_Load);
            this.Shown += new System.EventHandler(this.Viewer_Shown);
            this._UpperPanel.ResumeLayout(false);
            this._UpperPanel.PerformLayout();
            this._LowerPanel.ResumeLayout(false);
            this._LowerPanel.PerformLayout();
            this._ButtonPanel.ResumeLayout(false);
            this._ButtonPanel.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox cx_color_by_hop;
        private System.Windows.Forms.CheckBox cx_show_links;
        private System.Windows.Forms.ComboBox cb_tx_view;
        private System.Windows.Forms.Button butQC;
        private System.Windows.Forms.Button butFastCap;
        private System.Windows.Forms.CheckBox cx_showOverload;
        private System.Windows.Forms.CheckBox cxPropOnly;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.Button butRouterPlusIso;
        private System.Windows.Forms.Button FirstPass;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.Button butRerun;
        private System.Windows.Forms.CheckBox cx_showEachCalc;
        private System.Windows.Forms.Button butSyncAFterPass;
        private System.Windows.Forms.Button butReportTopology;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button butRepoSum;
        private System.Windows.Forms.Button _btnHelp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel _UpperPanel;
        private System.Windows.Forms.Panel _LowerPanel;
        private System.Windows.Forms.Panel _ButtonPanel;
        private System.Windows.Forms.ListBox lb_sector;
        private System.Windows.Forms.RichTextBox rtb_top;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.CheckBox _ckDiagnostics;
        private System.Windows.Forms.Button butRerunRepeaters;
        private System.Windows.Forms.CheckBox cx_useIsolated;
        private System.Windows.Forms.Button butFullReport;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Button butRunSpread;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butLatentcy;
        private System.Windows.Forms.CheckBox cx_showZero;
        private System.Windows.Forms.Button butRunAll;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button butAddBaseReps;
        private System.Windows.Forms.Label labPropState;
        private System.Windows.Forms.Button runRunBase;
        private System.Windows.Forms.Button butAddBridgeReps;
        private ALLATIA.Util.TaskProgress theProgress;
        private System.Windows.Forms.Button butLeveling;
        private System.Windows.Forms.Button butLevAll;
        private System.Windows.Forms.Label label_Processors;
    }
}
