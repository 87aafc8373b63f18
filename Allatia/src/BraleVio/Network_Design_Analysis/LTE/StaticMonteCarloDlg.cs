/*
 * Lets the user edit a MonteCarloInfoLTE settings object for a static LTE Monte Carlo study. Most
 * numeric and check box settings reach the object through data bindings on a BindingSource that
 * Load fills with the object. Event handlers write the simulation mode, transmitter group and UE
 * multiplier. Load picks the radio button and group from the object's current values, and the
 * radio handler then enables only the controls for that mode. The OK click sets a flag that
 * FormClosing checks before it lets the close go ahead.
 */
namespace BraleVio.Network_Design_Analysis.LTE
{
    using ALLATIA.Core.MonteCarlo;
    using ALLATIA.Util.Help;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public class StaticMonteCarloDlg : Form
    {
        /// <summary>
        /// Used as is by the parameterless constructor; the other constructor replaces it with the
        /// caller's object.
        /// </summary>
        private MonteCarloInfoLTE m_MonteCarloInfoLTE = new MonteCarloInfoLTE();
        /// <summary>
        /// Set only by the second constructor. Load passes it to the group combo box's AddRange.
        /// </summary>
        private string[] m_TXnames;
        /// <summary>
        /// Set by the OK click and read and cleared in FormClosing, so only a close started by OK
        /// is validated.
        /// </summary>
        private bool m_bHitOK;
        private Button m_RunSimulation;
        private GroupBox m_GB_SimType;
        private RadioButton m_RB_IncreaseTrafficPerIteration;
        private RadioButton m_RB_MultUEsNum;
        private RadioButton m_RB_DoNotModTrafficData;
        private Label m_LblMultiplerValue;
        /// <summary>
        /// Runs 0 to 100 in tenths, so its position maps to a multiplier from 0.0 to 10.0.
        /// </summary>
        private TrackBar m_TrackerMultiplier;
        private NumericUpDown m_UD_PercentAM_Held;
        private NumericUpDown m_UD_PercentUM_Blocked;
        private Label m_LblPercentAM_Held;
        private Label m_LblPercentUM_Blocked;
        private CheckBox m_CB_AM_Held;
        private CheckBox m_CB_UM_Blocked;
        private IContainer components;
        private NumericUpDown m_UD_UE_IncreasePercent;
        private Label label5;
        private Label label4;
        private Label label8;
        private Label label9;
        private Label label10;
        private NumericUpDown m_UD_NumIterations;
        private NumericUpDown m_UD_Seed;
        private ComboBox m_CMB_Group;
        private GroupBox groupBox1;
        private Button m_BtnUE_Cats;
        private CheckBox m_CB_UseUECats;
        private Label label11;
        private NumericUpDown m_UD_MaxCapTraffic;
        private Button m_BtnOK;
        private Button m_BtnCancel;
        private Button m_BtnHelp;
        /// <summary>
        /// Its DataSource starts as the MonteCarloInfoLTE type, and Load adds the real instance to
        /// it.
        /// </summary>
        private BindingSource m_MonteCarloInfoLTEBindingSource;
        private Label label2;
        private Label label1;

        /// <summary>
        /// Native entry point with the cdecl convention and a one-byte bool return. The
        /// StringBuilder is marshalled as a character buffer holding the XML text.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", EntryPoint = "LTE_StaticMonteCarlo", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool LTE_StaticMonteCarlo(StringBuilder xmlString);

        /// <summary>
        /// Leaves the default settings object in place and sets no transmitter names.
        /// </summary>
        public StaticMonteCarloDlg()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// txNames fills the group list on Load and must not be null.
        /// </summary>
        public StaticMonteCarloDlg(MonteCarloInfoLTE monteCarloInfoLTE, string[] txNames)
        {
            // The dialog edits the caller's instance in place. Changes made by event handlers stay
            // even when Cancel closes it.
            this.m_MonteCarloInfoLTE = monteCarloInfoLTE;
            this.m_TXnames = txNames;
            this.InitializeComponent();
        }

        private void m_BtnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("allatia_LTE_StaticMonteCarloDlg");
        }

        /// <summary>
        /// Only the flag is set here. The button's DialogResult closes the form, which raises
        /// FormClosing where the flag is checked.
        /// </summary>
        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            this.m_bHitOK = true;
        }

        private void m_BtnUE_Cats_Click(object sender, EventArgs e)
        {
            m_UECategoriesMonteCarloDlg dlg = new m_UECategoriesMonteCarloDlg(this.m_MonteCarloInfoLTE.UE_Categories);
            dlg.ShowDialog();
        }

        private void m_CMB_Group_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In a DropDownList combo box, Text is the selected item's name.
            this.m_MonteCarloInfoLTE.GroupId = this.m_CMB_Group.Text;
        }

        private void m_TrackerMultiplier_Scroll(object sender, EventArgs e)
        {
            // The track bar stores tenths. Example: 25 gives a multiplier of 2.5, and 30 gives 3,
            // which the label shows as "3.0".
            this.m_MonteCarloInfoLTE.MultiplyUEsNum = ((double) this.m_TrackerMultiplier.Value) / 10.0;
            this.m_LblMultiplerValue.Text = this.m_MonteCarloInfoLTE.MultiplyUEsNum.ToString();
            if (!this.m_LblMultiplerValue.Text.Contains("."))
            {
                this.m_LblMultiplerValue.Text = this.m_LblMultiplerValue.Text + ".0";
            }
        }

        private void m_RunSimulation_Click(object sender, EventArgs e)
        {
            // WriteXML fills a detached element that is never added to the document. The document
            // only serves as the node factory.
            XmlDocument document = new XmlDocument();
            XmlNode node = document.CreateNode(XmlNodeType.Element, "MonteCarloData", null);
            this.m_MonteCarloInfoLTE.WriteXML(node);
            // InnerXml passes only the child elements, without the MonteCarloData wrapper.
            StringBuilder xmlString = new StringBuilder(node.InnerXml);
            LTE_StaticMonteCarlo(xmlString);
        }

        /// <summary>
        /// This runs for the button being cleared as well as the one being set. Reading every
        /// button each time keeps the result independent of event order. Only mode 2 enables the
        /// multiplier, and only mode 3 enables the increase and stop controls.
        /// </summary>
        private void SimType_CheckedChanged(object sender, EventArgs e)
        {
            // Both start false, so mode 1 leaves the multiplier and increase controls disabled.
            bool multiplierEnabled = false;
            bool increaseEnabled = false;
            if (this.m_RB_MultUEsNum.Checked)
            {
                multiplierEnabled = true;
                this.m_MonteCarloInfoLTE.SimulationMode = 2;
            }
            else if (this.m_RB_IncreaseTrafficPerIteration.Checked)
            {
                increaseEnabled = true;
                this.m_MonteCarloInfoLTE.SimulationMode = 3;
            }
            else
            {
                this.m_MonteCarloInfoLTE.SimulationMode = 1;
            }
            this.m_LblMultiplerValue.Enabled = multiplierEnabled;
            this.m_TrackerMultiplier.Enabled = multiplierEnabled;
            this.label1.Enabled = increaseEnabled;
            this.label4.Enabled = increaseEnabled;
            this.label5.Enabled = increaseEnabled;
            this.m_UD_UE_IncreasePercent.Enabled = increaseEnabled;
            this.m_CB_UM_Blocked.Enabled = increaseEnabled;
            this.m_UD_PercentUM_Blocked.Enabled = increaseEnabled;
            this.m_LblPercentUM_Blocked.Enabled = increaseEnabled;
            this.m_CB_AM_Held.Enabled = increaseEnabled;
            this.m_UD_PercentAM_Held.Enabled = increaseEnabled;
            this.m_LblPercentAM_Held.Enabled = increaseEnabled;
        }

        private void StaticMonteCarloDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes by Cancel or the close box skip the check, since only OK sets the flag.
            if (this.m_bHitOK)
            {
                // Mode 3 needs at least one stop condition, checked on the boxes themselves.
                if ((this.m_MonteCarloInfoLTE.SimulationMode == 3) && !this.m_CB_UM_Blocked.Checked && !this.m_CB_AM_Held.Checked)
                {
                    MessageBox.Show("You must select one of the termination options when selecting to increase UE traffic for each iteration.");
                    // Cancelling the close keeps the dialog open, so the OK result is not returned
                    // yet.
                    e.Cancel = true;
                }
                // The flag is cleared so that a later close by Cancel or the close box is not
                // validated again.
                this.m_bHitOK = false;
            }
        }

        private void StaticMonteCarloDlg_Load(object sender, EventArgs e)
        {
            // Adding the instance gives the bound controls their values. The radio buttons set
            // below then write the mode back through their handler.
            this.m_MonteCarloInfoLTEBindingSource.Add(this.m_MonteCarloInfoLTE);
            // Checking a radio button raises SimType_CheckedChanged, so this also sets the enabled
            // state of the mode controls.
            if (this.m_MonteCarloInfoLTE.SimulationMode == 1)
            {
                this.m_RB_DoNotModTrafficData.Checked = true;
            }
            else if (this.m_MonteCarloInfoLTE.SimulationMode == 2)
            {
                this.m_RB_MultUEsNum.Checked = true;
            }
            else
            {
                // Any mode other than 1 or 2 selects this button, and its handler then stores 3.
                this.m_RB_IncreaseTrafficPerIteration.Checked = true;
            }
            // Items must exist before Text is set, because a DropDownList can only select an
            // existing item.
            this.m_CMB_Group.Items.AddRange(this.m_TXnames);
            // This selects the list item that matches GroupId, and SelectedIndexChanged writes the
            // same name back.
            this.m_CMB_Group.Text = this.m_MonteCarloInfoLTE.GroupId;
            // The track bar runs 0 to 100, so MultiplyUEsNum must lie between 0 and 10 or setting
            // Value throws. Example: 2.5 becomes 25; 2.57 truncates to 25.
            this.m_TrackerMultiplier.Value = (int) (this.m_MonteCarloInfoLTE.MultiplyUEsNum * 10.0);
            // Setting Value in code raises no Scroll event. The label text here comes from its
            // binding to MultiplyUEsNum, so the ".0" step is repeated. Example: 2 shows as "2.0".
            if (!this.m_LblMultiplerValue.Text.Contains("."))
            {
                this.m_LblMultiplerValue.Text = this.m_LblMultiplerValue.Text + ".0";
            }
        }

        /// <summary>
        /// components holds the BindingSource, so it is disposed here along with the form's
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Bindings with OnValidation copy a value into the settings object when its control
        /// validates. Cancel has CausesValidation off, so clicking it does not commit the focused
        /// control. The multiplier label updates as soon as the property changes. All three radio
        /// buttons share one CheckedChanged handler. OK and Cancel are the accept and cancel
        /// buttons, so Enter and Esc act through them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_RunSimulation = new Button();
            this.m_GB_SimType = new GroupBox();
            this.m_UD_UE_IncreasePercent = new NumericUpDown();
            this.m_MonteCarloInfoLTEBindingSource = new BindingSource(this.components);
            this.label5 = new Label();
            this.label4 = new Label();
            this.m_UD_PercentAM_Held = new NumericUpDown();
            this.m_UD_PercentUM_Blocked = new NumericUpDown();
            this.m_LblPercentAM_Held = new Label();
            this.m_LblPercentUM_Blocked = new Label();
            this.m_CB_AM_Held = new CheckBox();
            this.m_CB_UM_Blocked = new CheckBox();
            this.label1 = new Label();
            this.m_LblMultiplerValue = new Label();
            this.m_TrackerMultiplier = new TrackBar();
            this.m_RB_IncreaseTrafficPerIteration = new RadioButton();
            this.m_RB_MultUEsNum = new RadioButton();
            this.m_RB_DoNotModTrafficData = new RadioButton();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.m_UD_NumIterations = new NumericUpDown();
            this.m_UD_Seed = new NumericUpDown();
            this.m_CMB_Group = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.m_BtnUE_Cats = new Button();
            this.m_CB_UseUECats = new CheckBox();
            this.label11 = new Label();
            this.m_UD_MaxCapTraffic = new NumericUpDown();
            this.m_BtnOK = new Button();
            this.m_BtnCancel = new Button();
            this.m_BtnHelp = new Button();
            this.label2 = new Label();
            this.m_GB_SimType.SuspendLayout();
            ((ISupportInitialize) this.m_UD_UE_IncreasePercent).BeginInit();
            ((ISupportInitialize) this.m_MonteCarloInfoLTEBindingSource).BeginInit();
            ((ISupportInitialize) this.m_UD_PercentAM_Held).BeginInit();
            ((ISupportInitialize) this.m_UD_PercentUM_Blocked).BeginInit();
            ((ISupportInitialize) this.m_TrackerMultiplier).BeginInit();
            ((ISupportInitialize) this.m_UD_NumIterations).BeginInit();
            ((ISupportInitialize) this.m_UD_Seed).BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize) this.m_UD_MaxCapTraffic).BeginInit();
            this.SuspendLayout();
            // m_RunSimulation
            this.m_RunSimulation.Location = new Point(161, 460);
            this.m_RunSimulation.Name = "m_RunSimulation";
            this.m_RunSimulation.Size = new Size(134, 23);
            this.m_RunSimulation.TabIndex = 0;
            this.m_RunSimulation.Text = "Start Simulation";
            this.m_RunSimulation.UseVisualStyleBackColor = true;
            this.m_RunSimulation.Visible = false;
            this.m_RunSimulation.Click += new EventHandler(this.m_RunSimulation_Click);
            // m_GB_SimType
            this.m_GB_SimType.Controls.Add(this.m_UD_UE_IncreasePercent);
            this.m_GB_SimType.Controls.Add(this.label5);
            this.m_GB_SimType.Controls.Add(this.label4);
            this.m_GB_SimType.Controls.Add(this.m_UD_PercentAM_Held);
            this.m_GB_SimType.Controls.Add(this.m_UD_PercentUM_Blocked);
            this.m_GB_SimType.Controls.Add(this.m_LblPercentAM_Held);
            this.m_GB_SimType.Controls.Add(this.m_LblPercentUM_Blocked);
            this.m_GB_SimType.Controls.Add(this.m_CB_AM_Held);
            this.m_GB_SimType.Controls.Add(this.m_CB_UM_Blocked);
            this.m_GB_SimType.Controls.Add(this.label1);
            this.m_GB_SimType.Controls.Add(this.m_LblMultiplerValue);
            this.m_GB_SimType.Controls.Add(this.m_TrackerMultiplier);
            this.m_GB_SimType.Controls.Add(this.m_RB_IncreaseTrafficPerIteration);
            this.m_GB_SimType.Controls.Add(this.m_RB_MultUEsNum);
            this.m_GB_SimType.Controls.Add(this.m_RB_DoNotModTrafficData);
            this.m_GB_SimType.Location = new Point(12, 12);
            this.m_GB_SimType.Name = "m_GB_SimType";
            this.m_GB_SimType.Size = new Size(433, 232);
            this.m_GB_SimType.TabIndex = 1;
            this.m_GB_SimType.TabStop = false;
            this.m_GB_SimType.Text = "Simulation Type";
            // m_UD_UE_IncreasePercent
            this.m_UD_UE_IncreasePercent.DataBindings.Add(new Binding("Value", this.m_MonteCarloInfoLTEBindingSource, "UEsIncreasePercentage", true, DataSourceUpdateMode.OnValidation, null, "N2"));
            this.m_UD_UE_IncreasePercent.Location = new Point(247, 143);
            this.m_UD_UE_IncreasePercent.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.m_UD_UE_IncreasePercent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_UD_UE_IncreasePercent.Name = "m_UD_UE_IncreasePercent";
            this.m_UD_UE_IncreasePercent.Size = new Size(61, 20);
            this.m_UD_UE_IncreasePercent.TabIndex = 14;
            this.m_UD_UE_IncreasePercent.TextAlign = HorizontalAlignment.Right;
            this.m_UD_UE_IncreasePercent.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // m_MonteCarloInfoLTEBindingSource
            this.m_MonteCarloInfoLTEBindingSource.DataSource = typeof(MonteCarloInfoLTE);
            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new Point(314, 145);
            this.label5.Name = "label5";
            this.label5.Size = new Size(15, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "%";
            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new Point(22, 145);
            this.label4.Name = "label4";
            this.label4.Size = new Size(219, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Increase number of UE's for each iteration by";
            // m_UD_PercentAM_Held
            this.m_UD_PercentAM_Held.DataBindings.Add(new Binding("Value", this.m_MonteCarloInfoLTEBindingSource, "AM_HeldPercentage", true, DataSourceUpdateMode.OnValidation, null, "N2"));
            this.m_UD_PercentAM_Held.DecimalPlaces = 1;
            this.m_UD_PercentAM_Held.Location = new Point(180, 196);
            this.m_UD_PercentAM_Held.Name = "m_UD_PercentAM_Held";
            this.m_UD_PercentAM_Held.Size = new Size(61, 20);
            this.m_UD_PercentAM_Held.TabIndex = 11;
            this.m_UD_PercentAM_Held.TextAlign = HorizontalAlignment.Right;
            // m_UD_PercentUM_Blocked
            this.m_UD_PercentUM_Blocked.DataBindings.Add(new Binding("Value", this.m_MonteCarloInfoLTEBindingSource, "UM_BlockedPercentage", true, DataSourceUpdateMode.OnValidation, null, "N2"));
            this.m_UD_PercentUM_Blocked.DecimalPlaces = 1;
            this.m_UD_PercentUM_Blocked.Location = new Point(180, 170);
            this.m_UD_PercentUM_Blocked.Name = "m_UD_PercentUM_Blocked";
            this.m_UD_PercentUM_Blocked.Size = new Size(61, 20);
            this.m_UD_PercentUM_Blocked.TabIndex = 10;
            this.m_UD_PercentUM_Blocked.TextAlign = HorizontalAlignment.Right;
            // m_LblPercentAM_Held
            this.m_LblPercentAM_Held.AutoSize = true;
            this.m_LblPercentAM_Held.Location = new Point(247, 198);
            this.m_LblPercentAM_Held.Name = "m_LblPercentAM_Held";
            this.m_LblPercentAM_Held.Size = new Size(149, 13);
            this.m_LblPercentAM_Held.TabIndex = 9;
            this.m_LblPercentAM_Held.Text = "% of AM traffic is held in buffer";
            // m_LblPercentUM_Blocked
            this.m_LblPercentUM_Blocked.AutoSize = true;
            this.m_LblPercentUM_Blocked.Location = new Point(247, 172);
            this.m_LblPercentUM_Blocked.Name = "m_LblPercentUM_Blocked";
            this.m_LblPercentUM_Blocked.Size = new Size(127, 13);
            this.m_LblPercentUM_Blocked.TabIndex = 8;
            this.m_LblPercentUM_Blocked.Text = "% of UM traffic is blocked";
            // m_CB_AM_Held
            this.m_CB_AM_Held.AutoSize = true;
            this.m_CB_AM_Held.DataBindings.Add(new Binding("Checked", this.m_MonteCarloInfoLTEBindingSource, "UseTerminateAM_Held", true));
            this.m_CB_AM_Held.Location = new Point(154, 198);
            this.m_CB_AM_Held.Name = "m_CB_AM_Held";
            this.m_CB_AM_Held.Size = new Size(15, 14);
            this.m_CB_AM_Held.TabIndex = 7;
            this.m_CB_AM_Held.UseVisualStyleBackColor = true;
            // m_CB_UM_Blocked
            this.m_CB_UM_Blocked.AutoSize = true;
            this.m_CB_UM_Blocked.DataBindings.Add(new Binding("Checked", this.m_MonteCarloInfoLTEBindingSource, "UseTerminateUM_Blocked", true));
            this.m_CB_UM_Blocked.Location = new Point(154, 172);
            this.m_CB_UM_Blocked.Name = "m_CB_UM_Blocked";
            this.m_CB_UM_Blocked.Size = new Size(15, 14);
            this.m_CB_UM_Blocked.TabIndex = 6;
            this.m_CB_UM_Blocked.UseVisualStyleBackColor = true;
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(22, 170);
            this.label1.Name = "label1";
            this.label1.Size = new Size(111, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Terminate study when";
            // m_LblMultiplerValue
            this.m_LblMultiplerValue.AutoSize = true;
            this.m_LblMultiplerValue.DataBindings.Add(new Binding("Text", this.m_MonteCarloInfoLTEBindingSource, "MultiplyUEsNum", true, DataSourceUpdateMode.OnPropertyChanged));
            this.m_LblMultiplerValue.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
            this.m_LblMultiplerValue.Location = new Point(250, 44);
            this.m_LblMultiplerValue.Name = "m_LblMultiplerValue";
            this.m_LblMultiplerValue.Size = new Size(32, 13);
            this.m_LblMultiplerValue.TabIndex = 4;
            this.m_LblMultiplerValue.Text = "0-10";
            // m_TrackerMultiplier
            this.m_TrackerMultiplier.Location = new Point(151, 65);
            this.m_TrackerMultiplier.Maximum = 100;
            this.m_TrackerMultiplier.Name = "m_TrackerMultiplier";
            this.m_TrackerMultiplier.Size = new Size(276, 45);
            this.m_TrackerMultiplier.TabIndex = 3;
            this.m_TrackerMultiplier.TickStyle = TickStyle.TopLeft;
            this.m_TrackerMultiplier.Scroll += new EventHandler(this.m_TrackerMultiplier_Scroll);
            // m_RB_IncreaseTrafficPerIteration
            this.m_RB_IncreaseTrafficPerIteration.AutoSize = true;
            this.m_RB_IncreaseTrafficPerIteration.Location = new Point(6, 116);
            this.m_RB_IncreaseTrafficPerIteration.Name = "m_RB_IncreaseTrafficPerIteration";
            this.m_RB_IncreaseTrafficPerIteration.Size = new Size(195, 17);
            this.m_RB_IncreaseTrafficPerIteration.TabIndex = 2;
            this.m_RB_IncreaseTrafficPerIteration.TabStop = true;
            this.m_RB_IncreaseTrafficPerIteration.Text = "Increase UE traffic for each iteration";
            this.m_RB_IncreaseTrafficPerIteration.UseVisualStyleBackColor = true;
            this.m_RB_IncreaseTrafficPerIteration.CheckedChanged += new EventHandler(this.SimType_CheckedChanged);
            // m_RB_MultUEsNum
            this.m_RB_MultUEsNum.AutoSize = true;
            this.m_RB_MultUEsNum.Location = new Point(6, 42);
            this.m_RB_MultUEsNum.Name = "m_RB_MultUEsNum";
            this.m_RB_MultUEsNum.Size = new Size(152, 17);
            this.m_RB_MultUEsNum.TabIndex = 1;
            this.m_RB_MultUEsNum.TabStop = true;
            this.m_RB_MultUEsNum.Text = "Multiply number of UE's by:";
            this.m_RB_MultUEsNum.UseVisualStyleBackColor = true;
            this.m_RB_MultUEsNum.CheckedChanged += new EventHandler(this.SimType_CheckedChanged);
            // m_RB_DoNotModTrafficData
            this.m_RB_DoNotModTrafficData.AutoSize = true;
            this.m_RB_DoNotModTrafficData.Location = new Point(6, 19);
            this.m_RB_DoNotModTrafficData.Name = "m_RB_DoNotModTrafficData";
            this.m_RB_DoNotModTrafficData.Size = new Size(272, 17);
            this.m_RB_DoNotModTrafficData.TabIndex = 0;
            this.m_RB_DoNotModTrafficData.TabStop = true;
            this.m_RB_DoNotModTrafficData.Text = "Do not modify Packet Switched Traffic Loading data";
            this.m_RB_DoNotModTrafficData.UseVisualStyleBackColor = true;
            this.m_RB_DoNotModTrafficData.CheckedChanged += new EventHandler(this.SimType_CheckedChanged);
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new Point(15, 264);
            this.label8.Name = "label8";
            this.label8.Size = new Size(104, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Number of iterations:";
            // label9
            this.label9.AutoSize = true;
            this.label9.Location = new Point(181, 264);
            this.label9.Name = "label9";
            this.label9.Size = new Size(197, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Random mobile location generator seed:";
            // label10
            this.label10.AutoSize = true;
            this.label10.Location = new Point(15, 303);
            this.label10.Name = "label10";
            this.label10.Size = new Size(94, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Transmitter Group:";
            // m_UD_NumIterations
            this.m_UD_NumIterations.DataBindings.Add(new Binding("Value", this.m_MonteCarloInfoLTEBindingSource, "NumIterations", true, DataSourceUpdateMode.OnValidation, null, "N0"));
            this.m_UD_NumIterations.Location = new Point(125, 262);
            this.m_UD_NumIterations.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_UD_NumIterations.Name = "m_UD_NumIterations";
            this.m_UD_NumIterations.Size = new Size(50, 20);
            this.m_UD_NumIterations.TabIndex = 5;
            this.m_UD_NumIterations.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // m_UD_Seed
            this.m_UD_Seed.DataBindings.Add(new Binding("Value", this.m_MonteCarloInfoLTEBindingSource, "Seed", true, DataSourceUpdateMode.OnValidation, null, "N0"));
            this.m_UD_Seed.Location = new Point(384, 262);
            this.m_UD_Seed.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.m_UD_Seed.Name = "m_UD_Seed";
            this.m_UD_Seed.Size = new Size(61, 20);
            this.m_UD_Seed.TabIndex = 6;
            // m_CMB_Group
            this.m_CMB_Group.DisplayMember = "m_MonteCarloInfoLTEBindingSource - TX_GroupID";
            this.m_CMB_Group.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_CMB_Group.FormattingEnabled = true;
            this.m_CMB_Group.Location = new Point(115, 300);
            this.m_CMB_Group.Name = "m_CMB_Group";
            this.m_CMB_Group.Size = new Size(239, 21);
            this.m_CMB_Group.TabIndex = 7;
            this.m_CMB_Group.SelectedIndexChanged += new EventHandler(this.m_CMB_Group_SelectedIndexChanged);
            // groupBox1
            this.groupBox1.Controls.Add(this.m_BtnUE_Cats);
            this.groupBox1.Controls.Add(this.m_CB_UseUECats);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.m_UD_MaxCapTraffic);
            this.groupBox1.Location = new Point(12, 337);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(433, 117);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // m_BtnUE_Cats
            this.m_BtnUE_Cats.Location = new Point(151, 78);
            this.m_BtnUE_Cats.Name = "m_BtnUE_Cats";
            this.m_BtnUE_Cats.Size = new Size(107, 23);
            this.m_BtnUE_Cats.TabIndex = 4;
            this.m_BtnUE_Cats.Text = "UE Categories";
            this.m_BtnUE_Cats.UseVisualStyleBackColor = true;
            this.m_BtnUE_Cats.Click += new EventHandler(this.m_BtnUE_Cats_Click);
            // m_CB_UseUECats
            this.m_CB_UseUECats.AutoSize = true;
            this.m_CB_UseUECats.DataBindings.Add(new Binding("Checked", this.m_MonteCarloInfoLTEBindingSource, "UseLTE_UE_Categories", true));
            this.m_CB_UseUECats.Location = new Point(6, 82);
            this.m_CB_UseUECats.Name = "m_CB_UseUECats";
            this.m_CB_UseUECats.Size = new Size(139, 17);
            this.m_CB_UseUECats.TabIndex = 3;
            this.m_CB_UseUECats.Text = "Use LTE UE Categories";
            this.m_CB_UseUECats.UseVisualStyleBackColor = true;
            // label11
            this.label11.AutoSize = true;
            this.label11.Location = new Point(78, 26);
            this.label11.Name = "label11";
            this.label11.Size = new Size(308, 13);
            this.label11.TabIndex = 1;
            this.label11.Text = "%      Maximum total capacity that can be reserved for UM traffic";
            // m_UD_MaxCapTraffic
            this.m_UD_MaxCapTraffic.DataBindings.Add(new Binding("Value", this.m_MonteCarloInfoLTEBindingSource, "MaxCapacityReservedForUM", true, DataSourceUpdateMode.OnValidation, null, "N2"));
            this.m_UD_MaxCapTraffic.DecimalPlaces = 1;
            this.m_UD_MaxCapTraffic.Location = new Point(6, 24);
            this.m_UD_MaxCapTraffic.Name = "m_UD_MaxCapTraffic";
            this.m_UD_MaxCapTraffic.Size = new Size(66, 20);
            this.m_UD_MaxCapTraffic.TabIndex = 0;
            this.m_UD_MaxCapTraffic.TextAlign = HorizontalAlignment.Right;
            // m_BtnOK
            this.m_BtnOK.DialogResult = DialogResult.OK;
            this.m_BtnOK.Location = new Point(40, 502);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new Size(75, 23);
            this.m_BtnOK.TabIndex = 9;
            this.m_BtnOK.Text = "&OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new EventHandler(this.m_BtnOK_Click);
            // m_BtnCancel
            this.m_BtnCancel.CausesValidation = false;
            this.m_BtnCancel.DialogResult = DialogResult.Cancel;
            this.m_BtnCancel.Location = new Point(181, 502);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new Size(75, 23);
            this.m_BtnCancel.TabIndex = 10;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            // m_BtnHelp
            this.m_BtnHelp.Location = new Point(342, 502);
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new Size(75, 23);
            this.m_BtnHelp.TabIndex = 11;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.UseVisualStyleBackColor = true;
            this.m_BtnHelp.Click += new EventHandler(this.m_BtnHelp_Click);
            // label2
            this.label2.Location = new Point(24, 464);
            this.label2.Name = "label2";
            this.label2.Size = new Size(415, 35);
            this.label2.TabIndex = 12;
            this.label2.Text = "The Monte Carlo study is run by selecting the \"LTE Average Uplink CQI (Monte Carlo)\" area study and selecting \"Calculate\" for the area study.";
            // StaticMonteCarloDlg
            this.AcceptButton = this.m_BtnOK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_BtnCancel;
            this.ClientSize = new Size(457, 534);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_BtnHelp);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_CMB_Group);
            this.Controls.Add(this.m_UD_Seed);
            this.Controls.Add(this.m_UD_NumIterations);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.m_GB_SimType);
            this.Controls.Add(this.m_RunSimulation);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "StaticMonteCarloDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Monte Carlo Simulation Setup";
            this.Load += new EventHandler(this.StaticMonteCarloDlg_Load);
            this.FormClosing += new FormClosingEventHandler(this.StaticMonteCarloDlg_FormClosing);
            this.m_GB_SimType.ResumeLayout(false);
            this.m_GB_SimType.PerformLayout();
            ((ISupportInitialize) this.m_UD_UE_IncreasePercent).EndInit();
            ((ISupportInitialize) this.m_MonteCarloInfoLTEBindingSource).EndInit();
            ((ISupportInitialize) this.m_UD_PercentAM_Held).EndInit();
            ((ISupportInitialize) this.m_UD_PercentUM_Blocked).EndInit();
            ((ISupportInitialize) this.m_TrackerMultiplier).EndInit();
            ((ISupportInitialize) this.m_UD_NumIterations).EndInit();
            ((ISupportInitialize) this.m_UD_Seed).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize) this.m_UD_MaxCapTraffic).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
