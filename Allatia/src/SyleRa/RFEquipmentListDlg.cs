/*
 * A modal WinForms dialog that shows five equipment-list paths and lets the user change them. The
 * Load handler fills the text boxes from the RFEquipmentListInfo given to the constructor. Each
 * Browse button opens its own FolderBrowserDialog and puts the chosen folder into the matching
 * box. The edit button passes the current box texts, plus an antenna pattern folder read from an
 * ini file, to an RFEquipmentDlg shown modally. OK and Cancel close the dialog through the
 * DialogResult values set in InitializeComponent.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Core.EquipmentList;
using ALLATIA.Util;
using ALLATIA.Util.Help;

namespace SyleRa
{
    public class RFEquipmentListDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelAntenna;
        private System.Windows.Forms.Label labelLineWave;
        private System.Windows.Forms.Label labelRRMEquip;
        private System.Windows.Forms.Label labelReceiver;
        private System.Windows.Forms.Label labelTransmitter;
        private System.Windows.Forms.Button btnEditListData;
        private System.Windows.Forms.TextBox textAntenna;
        private System.Windows.Forms.TextBox textWaveGuide;
        private System.Windows.Forms.TextBox textMobile;
        private System.Windows.Forms.TextBox textReceiver;
        private System.Windows.Forms.TextBox textTransmitter;
        private System.Windows.Forms.Button btnBrowseAntenna;
        private System.Windows.Forms.Button btnBrowseWaveguide;
        private System.Windows.Forms.Button btnBrowseMobile;
        private System.Windows.Forms.Button btnBrowseReceiver;
        private System.Windows.Forms.Button btnBrowseTransmitter;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.FolderBrowserDialog browseTransmitter;
        private System.Windows.Forms.FolderBrowserDialog browseReceiver;
        private System.Windows.Forms.FolderBrowserDialog browseMobile;
        private System.Windows.Forms.FolderBrowserDialog browseWaveGuide;
        private System.Windows.Forms.FolderBrowserDialog browseAntenna;
        /// <summary>
        /// Source of the five paths shown on Load; the constructor keeps this reference and nothing
        /// here reassigns it.
        /// </summary>
        private RFEquipmentListInfo _equipmentListInfo;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The info is stored before InitializeComponent and is read only when Load fires on
        /// showing, so a null argument surfaces there as a NullReferenceException rather than here.
        /// </summary>
        public RFEquipmentListDlg(RFEquipmentListInfo equipmentListInfo)
        {
            _equipmentListInfo = equipmentListInfo;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Each stored path is passed through PathTokenizer.UntokenizePath with false before
        /// display, so the boxes hold the untokenized form, not the raw stored value.
        /// </summary>
        private void RFEquipmentListDlg_Load(object sender, System.EventArgs e)
        {
            textTransmitter.Text = PathTokenizer.UntokenizePath(_equipmentListInfo.BaseHubLinkTxEquipmentListFile, false);
            textReceiver.Text = PathTokenizer.UntokenizePath(_equipmentListInfo.BaseHubLinkRxEquipmentListFile, false);
            textMobile.Text = PathTokenizer.UntokenizePath(_equipmentListInfo.RemoteRxEquipmentListFile, false);
            textWaveGuide.Text = PathTokenizer.UntokenizePath(_equipmentListInfo.TxLineWaveguideListFile, false);
            textAntenna.Text = PathTokenizer.UntokenizePath(_equipmentListInfo.AntennaPatternLibraryFile, false);
        }

        private void btnBrowseTransmitter_Click(object sender, System.EventArgs e)
        {
            // Only an OK result replaces the text; closing the folder browser any other way keeps
            // what was already typed.
            if (browseTransmitter.ShowDialog() == DialogResult.OK)
            {
                textTransmitter.Text = browseTransmitter.SelectedPath;
            }
        }

        private void btnBrowseReceiver_Click(object sender, System.EventArgs e)
        {
            if (browseReceiver.ShowDialog() == DialogResult.OK)
            {
                textReceiver.Text = browseReceiver.SelectedPath;
            }
        }

        private void btnBrowseMobile_Click(object sender, System.EventArgs e)
        {
            if (browseMobile.ShowDialog() == DialogResult.OK)
            {
                textMobile.Text = browseMobile.SelectedPath;
            }
        }

        /// <summary>
        /// Wired to btnBrowseWaveguide in InitializeComponent even though the handler name differs
        /// in casing.
        /// </summary>
        private void btnBrowseWaveGuide_Click(object sender, System.EventArgs e)
        {
            if (browseWaveGuide.ShowDialog() == DialogResult.OK)
            {
                textWaveGuide.Text = browseWaveGuide.SelectedPath;
            }
        }

        private void btnBrowseAntenna_Click(object sender, System.EventArgs e)
        {
            if (browseAntenna.ShowDialog() == DialogResult.OK)
            {
                textAntenna.Text = browseAntenna.SelectedPath;
            }
        }

        private void btnEditListData_Click(object sender, System.EventArgs e)
        {
            // The child dialog receives whatever the text boxes hold right now, including
            // unconfirmed edits or browsed folders, not the values in _equipmentListInfo.
            RFEquipmentDlg rrmEquipDlg = new RFEquipmentDlg();
            rrmEquipDlg.TransmitterFile = textTransmitter.Text;
            rrmEquipDlg.ReceiverFile = textReceiver.Text;
            rrmEquipDlg.MobileFile = textMobile.Text;
            rrmEquipDlg.WaveGuideFile = textWaveGuide.Text;
            rrmEquipDlg.AntennaFile = textAntenna.Text;

            // The ini file is opened again on every click from
            // DataPath.CommonDir\config\allatia.ini, so edits to it take effect without reopening
            // this dialog.
            IniParser iniParser = new IniParser(Path.Combine(DataPath.CommonDir,
                "config", "allatia.ini"));

            // Get the path for the antenna patterns
            rrmEquipDlg.AntennaPatternDir = iniParser.GetSetting("FolderPaths", "ANTENNAEPATTERNFOLDER");

            // Starting RRM Equipment List GUI
            rrmEquipDlg.ShowDialog();
        }

        /// <summary>
        /// The string is the help topic key for this dialog, so renaming it changes which help page
        /// opens.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("RFEquipmentListDLG");
        }

        /// <summary>
        /// The dialog closes with OK because btnOK.DialogResult is OK; as AcceptButton it is also
        /// triggered by Enter.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not on the
            // finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelAntenna = new System.Windows.Forms.Label();
            this.labelLineWave = new System.Windows.Forms.Label();
            this.labelRRMEquip = new System.Windows.Forms.Label();
            this.labelReceiver = new System.Windows.Forms.Label();
            this.labelTransmitter = new System.Windows.Forms.Label();
            this.btnEditListData = new System.Windows.Forms.Button();
            this.textAntenna = new System.Windows.Forms.TextBox();
            this.textWaveGuide = new System.Windows.Forms.TextBox();
            this.textMobile = new System.Windows.Forms.TextBox();
            this.textReceiver = new System.Windows.Forms.TextBox();
            this.textTransmitter = new System.Windows.Forms.TextBox();
            this.btnBrowseAntenna = new System.Windows.Forms.Button();
            this.btnBrowseWaveguide = new System.Windows.Forms.Button();
            this.btnBrowseMobile = new System.Windows.Forms.Button();
            this.btnBrowseReceiver = new System.Windows.Forms.Button();
            this.btnBrowseTransmitter = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.browseTransmitter = new System.Windows.Forms.FolderBrowserDialog();
            this.browseReceiver = new System.Windows.Forms.FolderBrowserDialog();
            this.browseMobile = new System.Windows.Forms.FolderBrowserDialog();
            this.browseWaveGuide = new System.Windows.Forms.FolderBrowserDialog();
            this.browseAntenna = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelAntenna);
            this.groupBox1.Controls.Add(this.labelLineWave);
            this.groupBox1.Controls.Add(this.labelRRMEquip);
            this.groupBox1.Controls.Add(this.labelReceiver);
            this.groupBox1.Controls.Add(this.labelTransmitter);
            this.groupBox1.Controls.Add(this.btnEditListData);
            this.groupBox1.Controls.Add(this.textAntenna);
            this.groupBox1.Controls.Add(this.textWaveGuide);
            this.groupBox1.Controls.Add(this.textMobile);
            this.groupBox1.Controls.Add(this.textReceiver);
            this.groupBox1.Controls.Add(this.textTransmitter);
            this.groupBox1.Controls.Add(this.btnBrowseAntenna);
            this.groupBox1.Controls.Add(this.btnBrowseWaveguide);
            this.groupBox1.Controls.Add(this.btnBrowseMobile);
            this.groupBox1.Controls.Add(this.btnBrowseReceiver);
            this.groupBox1.Controls.Add(this.btnBrowseTransmitter);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(410, 356);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // labelAntenna
            // 
            this.labelAntenna.AutoSize = true;
            this.labelAntenna.Location = new System.Drawing.Point(16, 266);
            this.labelAntenna.Name = "labelAntenna";
            this.labelAntenna.Size = new System.Drawing.Size(132, 13);
            this.labelAntenna.TabIndex = 15;
            this.labelAntenna.Text = "Antenna pattern library file:";
            // 
            // labelLineWave
            // 
            this.labelLineWave.AutoSize = true;
            this.labelLineWave.Location = new System.Drawing.Point(16, 205);
            this.labelLineWave.Name = "labelLineWave";
            this.labelLineWave.Size = new System.Drawing.Size(178, 13);
            this.labelLineWave.TabIndex = 14;
            this.labelLineWave.Text = "Transmission line/waveguide list file:";
            // 
            // labelRRMEquip
            // 
            this.labelRRMEquip.AutoSize = true;
            this.labelRRMEquip.Location = new System.Drawing.Point(16, 144);
            this.labelRRMEquip.Name = "labelRRMEquip";
            this.labelRRMEquip.Size = new System.Drawing.Size(208, 13);
            this.labelRRMEquip.TabIndex = 13;
            this.labelRRMEquip.Text = "Receiver/remote/mobile equipment list file:";
            // 
            // labelReceiver
            // 
            this.labelReceiver.AutoSize = true;
            this.labelReceiver.Location = new System.Drawing.Point(16, 83);
            this.labelReceiver.Name = "labelReceiver";
            this.labelReceiver.Size = new System.Drawing.Size(202, 13);
            this.labelReceiver.TabIndex = 12;
            this.labelReceiver.Text = "Base/hub/link receiver equipment list file:";
            // 
            // labelTransmitter
            // 
            this.labelTransmitter.AutoSize = true;
            this.labelTransmitter.Location = new System.Drawing.Point(13, 25);
            this.labelTransmitter.Name = "labelTransmitter";
            this.labelTransmitter.Size = new System.Drawing.Size(212, 13);
            this.labelTransmitter.TabIndex = 11;
            this.labelTransmitter.Text = "Base/hub/link transmitter equipment list file:";
            // 
            // btnEditListData
            // 
            this.btnEditListData.Location = new System.Drawing.Point(133, 319);
            this.btnEditListData.Name = "btnEditListData";
            this.btnEditListData.Size = new System.Drawing.Size(133, 23);
            this.btnEditListData.TabIndex = 10;
            this.btnEditListData.Text = "Edit Equipment List Data";
            this.btnEditListData.UseVisualStyleBackColor = true;
            this.btnEditListData.Click += new System.EventHandler(this.btnEditListData_Click);
            // 
            // textAntenna
            // 
            this.textAntenna.Location = new System.Drawing.Point(16, 285);
            this.textAntenna.Name = "textAntenna";
            this.textAntenna.Size = new System.Drawing.Size(277, 20);
            this.textAntenna.TabIndex = 9;
            // 
            // textWaveGuide
            // 
            this.textWaveGuide.Location = new System.Drawing.Point(16, 224);
            this.textWaveGuide.Name = "textWaveGuide";
            this.textWaveGuide.Size = new System.Drawing.Size(277, 20);
            this.textWaveGuide.TabIndex = 8;
            // 
            // textMobile
            // 
            this.textMobile.Location = new System.Drawing.Point(16, 163);
            this.textMobile.Name = "textMobile";
            this.textMobile.Size = new System.Drawing.Size(277, 20);
            this.textMobile.TabIndex = 7;
            // 
            // textReceiver
            // 
            this.textReceiver.Location = new System.Drawing.Point(16, 102);
            this.textReceiver.Name = "textReceiver";
            this.textReceiver.Size = new System.Drawing.Size(277, 20);
            this.textReceiver.TabIndex = 6;
            // 
            // textTransmitter
            // 
            this.textTransmitter.Location = new System.Drawing.Point(16, 41);
            this.textTransmitter.Name = "textTransmitter";
            this.textTransmitter.Size = new System.Drawing.Size(277, 20);
            this.textTransmitter.TabIndex = 5;
            // 
            // btnBrowseAntenna
            // 
            this.btnBrowseAntenna.Location = new System.Drawing.Point(318, 283);
            this.btnBrowseAntenna.Name = "btnBrowseAntenna";
            this.btnBrowseAntenna.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseAntenna.TabIndex = 4;
            this.btnBrowseAntenna.Text = "Browse...";
            this.btnBrowseAntenna.UseVisualStyleBackColor = true;
            this.btnBrowseAntenna.Click += new System.EventHandler(this.btnBrowseAntenna_Click);
            // 
            // btnBrowseWaveguide
            // 
            this.btnBrowseWaveguide.Location = new System.Drawing.Point(318, 222);
            this.btnBrowseWaveguide.Name = "btnBrowseWaveguide";
            this.btnBrowseWaveguide.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseWaveguide.TabIndex = 3;
            this.btnBrowseWaveguide.Text = "Browse...";
            this.btnBrowseWaveguide.UseVisualStyleBackColor = true;
            this.btnBrowseWaveguide.Click += new System.EventHandler(this.btnBrowseWaveGuide_Click);
            // 
            // btnBrowseMobile
            // 
            this.btnBrowseMobile.Location = new System.Drawing.Point(318, 161);
            this.btnBrowseMobile.Name = "btnBrowseMobile";
            this.btnBrowseMobile.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseMobile.TabIndex = 2;
            this.btnBrowseMobile.Text = "Browse...";
            this.btnBrowseMobile.UseVisualStyleBackColor = true;
            this.btnBrowseMobile.Click += new System.EventHandler(this.btnBrowseMobile_Click);
            // 
            // btnBrowseReceiver
            // 
            this.btnBrowseReceiver.Location = new System.Drawing.Point(318, 100);
            this.btnBrowseReceiver.Name = "btnBrowseReceiver";
            this.btnBrowseReceiver.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseReceiver.TabIndex = 1;
            this.btnBrowseReceiver.Text = "Browse...";
            this.btnBrowseReceiver.UseVisualStyleBackColor = true;
            this.btnBrowseReceiver.Click += new System.EventHandler(this.btnBrowseReceiver_Click);
            // 
            // btnBrowseTransmitter
            // 
            this.btnBrowseTransmitter.Location = new System.Drawing.Point(318, 39);
            this.btnBrowseTransmitter.Name = "btnBrowseTransmitter";
            this.btnBrowseTransmitter.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseTransmitter.TabIndex = 0;
            this.btnBrowseTransmitter.Text = "Browse...";
            this.btnBrowseTransmitter.UseVisualStyleBackColor = true;
            this.btnBrowseTransmitter.Click += new System.EventHandler(this.btnBrowseTransmitter_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(53, 374);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(180, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(307, 374);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // RFEquipmentListDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 411);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RFEquipmentListDlg";
            this.Text = "RF Equipment List";
            this.Load += new System.EventHandler(this.RFEquipmentListDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
