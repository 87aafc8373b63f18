namespace AMeshModel
{
    partial class MeshStudyForm
    {
        private System.ComponentModel.IContainer components = null;

        private static System.Comparison<Edgez> px;
        private static System.Comparison<ReportPt> py;




        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeshStudyForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.read_but = new System.Windows.Forms.Button();
            this.mxx_sample = new System.Windows.Forms.Button();
            this.pachMe = new System.Windows.Forms.Button();
            this.tb_report = new System.Windows.Forms.RichTextBox();
            this.butClear = new System.Windows.Forms.Button();
            this.cx_lb_tx = new System.Windows.Forms.CheckedListBox();
            this.butSaveActive = new System.Windows.Forms.Button();
            this.cb_show_tx = new System.Windows.Forms.CheckBox();
            this.butSelectAll = new System.Windows.Forms.Button();
            this.butInvert = new System.Windows.Forms.Button();
            this.cx_balanced_calc = new System.Windows.Forms.CheckBox();
            this.cb_use_filter = new System.Windows.Forms.CheckBox();
            this.butSaveFilter = new System.Windows.Forms.Button();
            this.butCreateRep = new System.Windows.Forms.Button();
            this.m_StatusStrip = new System.Windows.Forms.StatusStrip();
            this.m_ToolStripStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.m_ToolStripBtnRun = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.m_ToolStripBtnCont = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ToolStripBtnStep = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ToolStripBtnBackbones = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.m_TSCmb_MxxFile = new System.Windows.Forms.ToolStripComboBox();
            this.m_cbDiagnostics = new System.Windows.Forms.CheckBox();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.butClose = new System.Windows.Forms.Button();
            this.checkDrawBNA = new System.Windows.Forms.CheckBox();
            this.checkLinksOnly = new System.Windows.Forms.CheckBox();
            this.butPrecompute = new System.Windows.Forms.Button();
            this.cb_showZero = new System.Windows.Forms.CheckBox();
            this.butExportLinks = new System.Windows.Forms.Button();
            this.butUsedSaved = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.butReportSimple = new System.Windows.Forms.Button();
            this.trackBarBing = new System.Windows.Forms.TrackBar();
            this._nudMaxMeshDistance = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cx_ShowBing = new System.Windows.Forms.CheckBox();
            this.butClearCache = new System.Windows.Forms.Button();
            this.m_StatusStrip.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxMeshDistance)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(12, 122);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 563);
            this.panel1.TabIndex = 1;
            this.panel1.Click += new System.EventHandler(this.Panel1_click);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // read_but
            // 
            this.read_but.Location = new System.Drawing.Point(3, 39);
            this.read_but.Name = "read_but";
            this.read_but.Size = new System.Drawing.Size(79, 23);
            this.read_but.TabIndex = 2;
            this.read_but.Text = "Read File";
            this.read_but.UseVisualStyleBackColor = true;
            this.read_but.Click += new System.EventHandler(this.read_click);
            // 
            // mxx_sample
            // 
            this.mxx_sample.Location = new System.Drawing.Point(3, 66);
            this.mxx_sample.Name = "mxx_sample";
            this.mxx_sample.Size = new System.Drawing.Size(79, 23);
            this.mxx_sample.TabIndex = 4;
            this.mxx_sample.Text = "Area Lookup";
            this.mxx_sample.UseVisualStyleBackColor = true;
            this.mxx_sample.Click += new System.EventHandler(this.mxx_Click);
            // 
            // pachMe
            // 
            this.pachMe.Location = new System.Drawing.Point(267, 39);
            this.pachMe.Name = "pachMe";
            this.pachMe.Size = new System.Drawing.Size(114, 26);
            this.pachMe.TabIndex = 6;
            this.pachMe.Text = "Auxilary display";
            this.pachMe.UseVisualStyleBackColor = true;
            this.pachMe.Click += new System.EventHandler(this.patch_Click);
            // 
            // tb_report
            // 
            this.tb_report.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_report.Location = new System.Drawing.Point(902, 155);
            this.tb_report.Name = "tb_report";
            this.tb_report.Size = new System.Drawing.Size(116, 530);
            this.tb_report.TabIndex = 11;
            this.tb_report.Text = "";
            // 
            // butClear
            // 
            this.butClear.Location = new System.Drawing.Point(3, 11);
            this.butClear.Name = "butClear";
            this.butClear.Size = new System.Drawing.Size(79, 23);
            this.butClear.TabIndex = 12;
            this.butClear.Text = "Clear";
            this.butClear.UseVisualStyleBackColor = true;
            this.butClear.Click += new System.EventHandler(this.butClear_Click);
            // 
            // cx_lb_tx
            // 
            this.cx_lb_tx.AllowDrop = true;
            this.cx_lb_tx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cx_lb_tx.CheckOnClick = true;
            this.cx_lb_tx.FormattingEnabled = true;
            this.cx_lb_tx.Location = new System.Drawing.Point(770, 130);
            this.cx_lb_tx.MaximumSize = new System.Drawing.Size(150, 2222);
            this.cx_lb_tx.Name = "cx_lb_tx";
            this.cx_lb_tx.Size = new System.Drawing.Size(126, 19);
            this.cx_lb_tx.TabIndex = 14;
            this.cx_lb_tx.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cx_lb_tx_ItemCheck);
            this.cx_lb_tx.Click += new System.EventHandler(this.cx_lb_tx_Click);
            this.cx_lb_tx.SelectedIndexChanged += new System.EventHandler(this.cx_lb_tx_SelectedIndexChanged);
            this.cx_lb_tx.SelectedValueChanged += new System.EventHandler(this.cx_lb_tx_SelectedValueChanged);
            this.cx_lb_tx.Leave += new System.EventHandler(this.cx_lb_tx_Leave);
            // 
            // butSaveActive
            // 
            this.butSaveActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSaveActive.Location = new System.Drawing.Point(771, 3);
            this.butSaveActive.Name = "butSaveActive";
            this.butSaveActive.Size = new System.Drawing.Size(92, 38);
            this.butSaveActive.TabIndex = 16;
            this.butSaveActive.Text = "Save filter to TxGroup";
            this.butSaveActive.UseVisualStyleBackColor = true;
            this.butSaveActive.Click += new System.EventHandler(this.butSaveActive_Click);
            // 
            // cb_show_tx
            // 
            this.cb_show_tx.AutoSize = true;
            this.cb_show_tx.Location = new System.Drawing.Point(478, 55);
            this.cb_show_tx.Name = "cb_show_tx";
            this.cb_show_tx.Size = new System.Drawing.Size(88, 17);
            this.cb_show_tx.TabIndex = 18;
            this.cb_show_tx.Text = "Show routers";
            this.cb_show_tx.UseVisualStyleBackColor = true;
            this.cb_show_tx.CheckedChanged += new System.EventHandler(this.cb_show_tx_CheckedChanged);
            // 
            // butSelectAll
            // 
            this.butSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSelectAll.Location = new System.Drawing.Point(771, 75);
            this.butSelectAll.Name = "butSelectAll";
            this.butSelectAll.Size = new System.Drawing.Size(91, 22);
            this.butSelectAll.TabIndex = 21;
            this.butSelectAll.Text = "Select all";
            this.butSelectAll.UseVisualStyleBackColor = true;
            this.butSelectAll.Click += new System.EventHandler(this.butSelectAll_Click);
            // 
            // butInvert
            // 
            this.butInvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butInvert.Location = new System.Drawing.Point(771, 101);
            this.butInvert.Name = "butInvert";
            this.butInvert.Size = new System.Drawing.Size(91, 22);
            this.butInvert.TabIndex = 22;
            this.butInvert.Text = "Invert selection";
            this.butInvert.UseVisualStyleBackColor = true;
            this.butInvert.Click += new System.EventHandler(this.butInvert_Click);
            // 
            // cx_balanced_calc
            // 
            this.cx_balanced_calc.AutoSize = true;
            this.cx_balanced_calc.Location = new System.Drawing.Point(479, 34);
            this.cx_balanced_calc.Name = "cx_balanced_calc";
            this.cx_balanced_calc.Size = new System.Drawing.Size(98, 17);
            this.cx_balanced_calc.TabIndex = 23;
            this.cx_balanced_calc.Text = "Balance linking";
            this.cx_balanced_calc.UseVisualStyleBackColor = true;
            // 
            // cb_use_filter
            // 
            this.cb_use_filter.AutoSize = true;
            this.cb_use_filter.Location = new System.Drawing.Point(605, 73);
            this.cb_use_filter.Name = "cb_use_filter";
            this.cb_use_filter.Size = new System.Drawing.Size(74, 17);
            this.cb_use_filter.TabIndex = 27;
            this.cb_use_filter.Text = "Apply filter";
            this.cb_use_filter.UseVisualStyleBackColor = true;
            this.cb_use_filter.CheckedChanged += new System.EventHandler(this.cb_use_filter_CheckedChanged);
            // 
            // butSaveFilter
            // 
            this.butSaveFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSaveFilter.Location = new System.Drawing.Point(771, 47);
            this.butSaveFilter.Name = "butSaveFilter";
            this.butSaveFilter.Size = new System.Drawing.Size(91, 23);
            this.butSaveFilter.TabIndex = 28;
            this.butSaveFilter.Text = "Save filter";
            this.butSaveFilter.UseVisualStyleBackColor = true;
            this.butSaveFilter.Click += new System.EventHandler(this.butSaveFilter_Click);
            // 
            // butCreateRep
            // 
            this.butCreateRep.Location = new System.Drawing.Point(267, 70);
            this.butCreateRep.Name = "butCreateRep";
            this.butCreateRep.Size = new System.Drawing.Size(114, 22);
            this.butCreateRep.TabIndex = 29;
            this.butCreateRep.Text = "Create Reports";
            this.butCreateRep.UseVisualStyleBackColor = true;
            this.butCreateRep.Click += new System.EventHandler(this.butCreateRep_Click);
            // 
            // m_StatusStrip
            // 
            this.m_StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ToolStripStatusText});
            this.m_StatusStrip.Location = new System.Drawing.Point(0, 698);
            this.m_StatusStrip.Name = "m_StatusStrip";
            this.m_StatusStrip.Size = new System.Drawing.Size(1023, 22);
            this.m_StatusStrip.TabIndex = 30;
            this.m_StatusStrip.Text = "statusStrip1";
            // 
            // m_ToolStripStatusText
            // 
            this.m_ToolStripStatusText.Name = "m_ToolStripStatusText";
            this.m_ToolStripStatusText.Size = new System.Drawing.Size(1008, 17);
            this.m_ToolStripStatusText.Spring = true;
            this.m_ToolStripStatusText.Text = "Ready";
            this.m_ToolStripStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butClearCache);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cx_ShowBing);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this._nudMaxMeshDistance);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.trackBarBing);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butReportSimple);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butClear);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.mxx_sample);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.button1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.read_but);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butUsedSaved);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butExportLinks);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cb_showZero);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butPrecompute);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.checkLinksOnly);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.checkDrawBNA);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butClose);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.m_btnHelp);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.m_cbDiagnostics);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butSaveFilter);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butSaveActive);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cb_use_filter);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cx_lb_tx);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butCreateRep);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butInvert);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cx_balanced_calc);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.butSelectAll);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cb_show_tx);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pachMe);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1023, 695);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(1023, 720);
            this.toolStripContainer1.TabIndex = 31;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ToolStripBtnRun,
            this.toolStripLabel2,
            this.m_ToolStripBtnCont,
            this.toolStripSeparator1,
            this.m_ToolStripBtnStep,
            this.toolStripSeparator2,
            this.m_ToolStripBtnBackbones,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.toolStripLabel3,
            this.m_TSCmb_MxxFile});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(717, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // m_ToolStripBtnRun
            // 
            this.m_ToolStripBtnRun.Image = ((System.Drawing.Image)(resources.GetObject("m_ToolStripBtnRun.Image")));
            this.m_ToolStripBtnRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ToolStripBtnRun.Name = "m_ToolStripBtnRun";
            this.m_ToolStripBtnRun.Size = new System.Drawing.Size(77, 22);
            this.m_ToolStripBtnRun.Text = "Start/Run";
            this.m_ToolStripBtnRun.ToolTipText = "Restart the study from the beginning";
            this.m_ToolStripBtnRun.Click += new System.EventHandler(this.run_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(38, 22);
            this.toolStripLabel2.Text = "Hops:";
            this.toolStripLabel2.ToolTipText = "Number of steps to run";
            // 
            // m_ToolStripBtnCont
            // 
            this.m_ToolStripBtnCont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ToolStripBtnCont.Image = ((System.Drawing.Image)(resources.GetObject("m_ToolStripBtnCont.Image")));
            this.m_ToolStripBtnCont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ToolStripBtnCont.Name = "m_ToolStripBtnCont";
            this.m_ToolStripBtnCont.Size = new System.Drawing.Size(23, 22);
            this.m_ToolStripBtnCont.Text = "Continue";
            this.m_ToolStripBtnCont.ToolTipText = "Continue running the study from current step until finished";
            this.m_ToolStripBtnCont.Click += new System.EventHandler(this.but_continue_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // m_ToolStripBtnStep
            // 
            this.m_ToolStripBtnStep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_ToolStripBtnStep.Image = ((System.Drawing.Image)(resources.GetObject("m_ToolStripBtnStep.Image")));
            this.m_ToolStripBtnStep.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ToolStripBtnStep.Name = "m_ToolStripBtnStep";
            this.m_ToolStripBtnStep.Size = new System.Drawing.Size(23, 22);
            this.m_ToolStripBtnStep.Text = "Step";
            this.m_ToolStripBtnStep.ToolTipText = "Step one link generation at a time";
            this.m_ToolStripBtnStep.Click += new System.EventHandler(this.step_click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // m_ToolStripBtnBackbones
            // 
            this.m_ToolStripBtnBackbones.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_ToolStripBtnBackbones.Image = ((System.Drawing.Image)(resources.GetObject("m_ToolStripBtnBackbones.Image")));
            this.m_ToolStripBtnBackbones.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ToolStripBtnBackbones.Name = "m_ToolStripBtnBackbones";
            this.m_ToolStripBtnBackbones.Size = new System.Drawing.Size(74, 22);
            this.m_ToolStripBtnBackbones.Text = "Add Margin";
            this.m_ToolStripBtnBackbones.Click += new System.EventHandler(this.butBackbone_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(92, 22);
            this.toolStripLabel1.Text = "Router capacity:";
            this.toolStripLabel1.ToolTipText = "Maximum number of meters per router";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(83, 22);
            this.toolStripLabel3.Text = "Study for RSSI:";
            // 
            // m_TSCmb_MxxFile
            // 
            this.m_TSCmb_MxxFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_TSCmb_MxxFile.Name = "m_TSCmb_MxxFile";
            this.m_TSCmb_MxxFile.Size = new System.Drawing.Size(275, 25);
            this.m_TSCmb_MxxFile.SelectedIndexChanged += new System.EventHandler(this.m_TSCmb_MxxFile_SelectedIndexChanged);
            // 
            // m_cbDiagnostics
            // 
            this.m_cbDiagnostics.AutoSize = true;
            this.m_cbDiagnostics.Checked = true;
            this.m_cbDiagnostics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbDiagnostics.Location = new System.Drawing.Point(605, 54);
            this.m_cbDiagnostics.Name = "m_cbDiagnostics";
            this.m_cbDiagnostics.Size = new System.Drawing.Size(118, 17);
            this.m_cbDiagnostics.TabIndex = 30;
            this.m_cbDiagnostics.Text = "Display Diagnostics";
            this.m_cbDiagnostics.UseVisualStyleBackColor = true;
            this.m_cbDiagnostics.CheckedChanged += new System.EventHandler(this.Diagnostics_CheckedChanged);
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnHelp.Location = new System.Drawing.Point(879, 3);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(109, 23);
            this.m_btnHelp.TabIndex = 31;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(879, 32);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(109, 23);
            this.butClose.TabIndex = 32;
            this.butClose.Text = "Close";
            this.butClose.UseVisualStyleBackColor = true;
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // checkDrawBNA
            // 
            this.checkDrawBNA.AutoSize = true;
            this.checkDrawBNA.Location = new System.Drawing.Point(604, 32);
            this.checkDrawBNA.Name = "checkDrawBNA";
            this.checkDrawBNA.Size = new System.Drawing.Size(106, 17);
            this.checkDrawBNA.TabIndex = 33;
            this.checkDrawBNA.Text = "Draw within BNA";
            this.checkDrawBNA.UseVisualStyleBackColor = true;
            this.checkDrawBNA.CheckedChanged += new System.EventHandler(this.checkDrawBNA_CheckedChanged);
            // 
            // checkLinksOnly
            // 
            this.checkLinksOnly.AutoSize = true;
            this.checkLinksOnly.Location = new System.Drawing.Point(604, 10);
            this.checkLinksOnly.Name = "checkLinksOnly";
            this.checkLinksOnly.Size = new System.Drawing.Size(99, 17);
            this.checkLinksOnly.TabIndex = 34;
            this.checkLinksOnly.Text = "Draw links Only";
            this.checkLinksOnly.UseVisualStyleBackColor = true;
            this.checkLinksOnly.CheckedChanged += new System.EventHandler(this.chLinksOnly_CheckedChanged);
            // 
            // butPrecompute
            // 
            this.butPrecompute.Location = new System.Drawing.Point(100, 38);
            this.butPrecompute.Name = "butPrecompute";
            this.butPrecompute.Size = new System.Drawing.Size(157, 23);
            this.butPrecompute.TabIndex = 36;
            this.butPrecompute.Text = "Prepare propagation matrix";
            this.butPrecompute.UseVisualStyleBackColor = true;
            this.butPrecompute.Click += new System.EventHandler(this.butPrecompute_Click);
            // 
            // cb_showZero
            // 
            this.cb_showZero.AutoSize = true;
            this.cb_showZero.Location = new System.Drawing.Point(478, 76);
            this.cb_showZero.Name = "cb_showZero";
            this.cb_showZero.Size = new System.Drawing.Size(119, 17);
            this.cb_showZero.TabIndex = 38;
            this.cb_showZero.Text = "Show links to router";
            this.cb_showZero.UseVisualStyleBackColor = true;
            this.cb_showZero.CheckedChanged += new System.EventHandler(this.cb_showZero_CheckedChanged);
            // 
            // butExportLinks
            // 
            this.butExportLinks.Enabled = false;
            this.butExportLinks.Location = new System.Drawing.Point(267, 10);
            this.butExportLinks.Name = "butExportLinks";
            this.butExportLinks.Size = new System.Drawing.Size(114, 23);
            this.butExportLinks.TabIndex = 39;
            this.butExportLinks.Text = "Export all links";
            this.butExportLinks.UseVisualStyleBackColor = true;
            this.butExportLinks.Click += new System.EventHandler(this.butExportLinks_Click);
            // 
            // butUsedSaved
            // 
            this.butUsedSaved.Location = new System.Drawing.Point(100, 67);
            this.butUsedSaved.Name = "butUsedSaved";
            this.butUsedSaved.Size = new System.Drawing.Size(157, 23);
            this.butUsedSaved.TabIndex = 37;
            this.butUsedSaved.Text = "Use Saved Propagation calcs";
            this.butUsedSaved.UseVisualStyleBackColor = true;
            this.butUsedSaved.Click += new System.EventHandler(this.butUsedSaved_Click);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(474, 336);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 40;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // butReportSimple
            // 
            this.butReportSimple.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butReportSimple.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butReportSimple.Location = new System.Drawing.Point(879, 60);
            this.butReportSimple.Name = "butReportSimple";
            this.butReportSimple.Size = new System.Drawing.Size(109, 23);
            this.butReportSimple.TabIndex = 41;
            this.butReportSimple.Text = "Close and Report";
            this.butReportSimple.UseVisualStyleBackColor = true;
            this.butReportSimple.Click += new System.EventHandler(this.butReportSimple_Click);
            // 
            // trackBarBing
            // 
            this.trackBarBing.AutoSize = false;
            this.trackBarBing.Location = new System.Drawing.Point(386, 32);
            this.trackBarBing.Maximum = 100;
            this.trackBarBing.Name = "trackBarBing";
            this.trackBarBing.Size = new System.Drawing.Size(89, 18);
            this.trackBarBing.TabIndex = 45;
            this.trackBarBing.Value = 66;
            this.trackBarBing.Scroll += new System.EventHandler(this.trackBarBing_Scroll);
            // 
            // _nudMaxMeshDistance
            // 
            this._nudMaxMeshDistance.DecimalPlaces = 2;
            this._nudMaxMeshDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._nudMaxMeshDistance.Location = new System.Drawing.Point(174, 12);
            this._nudMaxMeshDistance.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this._nudMaxMeshDistance.Name = "_nudMaxMeshDistance";
            this._nudMaxMeshDistance.Size = new System.Drawing.Size(81, 20);
            this._nudMaxMeshDistance.TabIndex = 46;
            this._nudMaxMeshDistance.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this._nudMaxMeshDistance.ValueChanged += new System.EventHandler(this._nudMaxMeshDistance_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 47;
            this.label1.Text = "Max dist (km)";
            // 
            // cx_ShowBing
            // 
            this.cx_ShowBing.AutoSize = true;
            this.cx_ShowBing.Location = new System.Drawing.Point(390, 13);
            this.cx_ShowBing.Name = "cx_ShowBing";
            this.cx_ShowBing.Size = new System.Drawing.Size(77, 17);
            this.cx_ShowBing.TabIndex = 24;
            this.cx_ShowBing.Text = "Show Bing";
            this.cx_ShowBing.UseVisualStyleBackColor = true;
            this.cx_ShowBing.CheckedChanged += new System.EventHandler(this.cb_showBing_CheckedChanged);
            // 
            // butClearCache
            // 
            this.butClearCache.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butClearCache.Location = new System.Drawing.Point(879, 97);
            this.butClearCache.Name = "butClearCache";
            this.butClearCache.Size = new System.Drawing.Size(132, 23);
            this.butClearCache.TabIndex = 48;
            this.butClearCache.Text = "Clear propagtion cache";
            this.butClearCache.UseVisualStyleBackColor = true;
            this.butClearCache.Click += new System.EventHandler(this.butClearCache_Click);
            // 
            // MeshStudyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1023, 720);
            this.Controls.Add(this.m_StatusStrip);
            this.Controls.Add(this.tb_report);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "MeshStudyForm";
            this.ShowIcon = false;
            this.Text = "Mesh Study";
            this.Load += new System.EventHandler(this.MeshStudyForm_Load);
            this.ClientSizeChanged += new System.EventHandler(this.MeshStudyForm_ClientSizeChanged);
            this.Resize += new System.EventHandler(this.MeshStudyForm_Resize);
            this.m_StatusStrip.ResumeLayout(false);
            this.m_StatusStrip.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxMeshDistance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button read_but;
        private System.Windows.Forms.Button mxx_sample;
        private System.Windows.Forms.Button pachMe;
        private System.Windows.Forms.RichTextBox tb_report;
        private System.Windows.Forms.Button butClear;
        private System.Windows.Forms.CheckedListBox cx_lb_tx;
        private System.Windows.Forms.Button butSaveActive;
        private System.Windows.Forms.CheckBox cb_show_tx;
        private System.Windows.Forms.Button butSelectAll;
        private System.Windows.Forms.Button butInvert;
        private System.Windows.Forms.CheckBox cx_balanced_calc;
        private System.Windows.Forms.CheckBox cb_use_filter;
        private System.Windows.Forms.Button butSaveFilter;
        private System.Windows.Forms.Button butCreateRep;


        private System.Windows.Forms.StatusStrip m_StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel m_ToolStripStatusText;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton m_ToolStripBtnRun;
        private System.Windows.Forms.ToolStripButton m_ToolStripBtnCont;
        private System.Windows.Forms.ToolStripButton m_ToolStripBtnStep;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton m_ToolStripBtnBackbones;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.CheckBox m_cbDiagnostics;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox m_TSCmb_MxxFile;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.CheckBox checkDrawBNA;
        private System.Windows.Forms.CheckBox checkLinksOnly;

        private System.Windows.Forms.Button butPrecompute;
        private System.Windows.Forms.CheckBox cb_showZero;
        private System.Windows.Forms.Button butExportLinks;

        private System.Windows.Forms.Button butUsedSaved;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butReportSimple;
        private System.Windows.Forms.TrackBar trackBarBing;
        private System.Windows.Forms.NumericUpDown _nudMaxMeshDistance;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cx_ShowBing;
        private System.Windows.Forms.Button butClearCache;
    }
}
