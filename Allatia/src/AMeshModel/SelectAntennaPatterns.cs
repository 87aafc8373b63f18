/*
 * Lets the user attach an antenna pattern file, azimuth, beam tilt and beam tilt azimuth to each
 * meter type ID, and switch pattern use on or off. On load it creates one list row and one default
 * setting per ID, from 0 to the highest ID in the model's meter type file, then overlays the
 * incoming settings at their IDs. Selecting a row copies its setting into the controls, and Set
 * replaces that row's setting with one built from the controls. After the dialog closes, the
 * caller reads out_antPatterns and useAntennaPatterns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Util;

namespace AMeshModel
{
    public class SelectAntennaPatterns : System.Windows.Forms.Form
    {
        List<AntennaPatternSetting> in_antPatterns;
        /// <summary>
        /// List index equals meter type ID and matches the row index in lb_ants.
        /// </summary>
        public List<AntennaPatternSetting> out_antPatterns;
        ModelParameters model;
        MeterTypeList meterTypes;
        public bool useAntennaPatterns;

        /// <summary>
        /// Previous list selection; -1 means none.
        /// </summary>
        int oldsel = -1;
        public SelectAntennaPatterns(ModelParameters _model, List<AntennaPatternSetting> INAntPatterns, bool useEm)
        {
            InitializeComponent();
            this.model = _model;
            this.in_antPatterns = INAntPatterns;
            this.useAntennaPatterns = useEm;
        }

        private void SelectAntennaPatterns_Load(object sender, EventArgs e)
        {
            this.cb_use_ant_pat.Checked = useAntennaPatterns;
            this.meterTypes = MeterTypeList.GetMeterTypesFromFile(model);
            int maxID = this.meterTypes.getMaxID();
            out_antPatterns = new List<AntennaPatternSetting>();
            // Inclusive bound: a maxID of 3 gives four rows, IDs 0 to 3.
            for (int i = 0; i <= maxID; i++)
            {
                lb_ants.Items.Add("ID= " + i.ToString());
                out_antPatterns.Add(new AntennaPatternSetting(i));
            }
            // Incoming settings replace the defaults at their meterTypeID, and a later duplicate
            // ID wins; an ID above maxID throws ArgumentOutOfRangeException.
            foreach (AntennaPatternSetting ps in this.in_antPatterns)
            {
                lb_ants.Items[ps.meterTypeID] = ps.getDisplay();
                out_antPatterns[ps.meterTypeID] = ps;
            }
        }

        private void butBrowseAntPat_Click(object sender, EventArgs e)
        {
            // Non-empty text becomes the starting directory; otherwise the pattern folder under
            // the install directory is used.
            if (tb_antpat.Text.Length > 0)
            {
                openFileDialog1.InitialDirectory = tb_antpat.Text;
            }
            else
            {
                openFileDialog1.InitialDirectory = DataPath.GetInstallDir(false) + "\\Library Data\\pat\\";
            }
            openFileDialog1.FileName = this.tb_antpat.Text;
            openFileDialog1.DefaultExt = "pat";
            openFileDialog1.Filter = "pat files (*.pat)|*.pat|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tb_antpat.Text = openFileDialog1.FileName;
                // Called directly so the Set button is re-checked even when the chosen name equals
                // the current text and TextChanged does not fire.
                tb_antpat_TextChanged(sender, e);
            }
        }

        private void tb_antpat_TextChanged(object sender, EventArgs e)
        {
            // Set needs a selected row and either an existing file or blank text, so a setting can
            // be stored with no file.
            butSet.Enabled = (lb_ants.SelectedIndex >= 0) && ((File.Exists(this.tb_antpat.Text)) || (this.tb_antpat.Text.Trim() == ""));
        }

        private void lb_ants_SelectedIndexChanged(object sender, EventArgs e)
        {
            int sel = lb_ants.SelectedIndex;
            if (sel != oldsel)
            {
                butSet.Enabled = this.lb_ants.SelectedIndex >= 0 && ((File.Exists(this.tb_antpat.Text)) || (this.tb_antpat.Text.Trim() == ""));
            }
            oldsel = sel;

            if (sel < 0)
            {
                return;
            }

            AntennaPatternSetting aps = this.out_antPatterns[sel];
            // NumericUpDown.Value throws if a stored value is outside the control's range, such as
            // an azimuth over 360 or a tilt beyond ±90.
            this.numBeamTiltAZ.Value = (decimal)aps.beam_tilt_az;
            this.numBeamTilt.Value = (decimal)aps.beam_tilt;
            this.numAzimuth.Value = (decimal)aps.azimuth;
            // An empty filename leaves the text box unchanged, so the previous path stays and goes
            // into the next Set.
            if (aps.filename != "")
            {
                this.tb_antpat.Text = aps.filename;
            }
        }

        private void butSaveSettings_Click(object sender, EventArgs e)
        {
            // Only this OK path updates the flag; Cancel keeps the value passed to the
            // constructor.
            this.useAntennaPatterns = this.cb_use_ant_pat.Checked;
        }

        private void butSet_Click(object sender, EventArgs e)
        {
            int sel = lb_ants.SelectedIndex;
            if (sel < 0)
            {
                return;
            }

            double az = (double)this.numAzimuth.Value;
            double beam = (double)this.numBeamTilt.Value;
            double beam_az = (double)this.numBeamTiltAZ.Value;
            // The text is trimmed, so whitespace-only text is stored as an empty filename.
            AntennaPatternSetting aps = new AntennaPatternSetting(sel, this.tb_antpat.Text.Trim(), az, beam, beam_az);
            lb_ants.Items[sel] = aps.getDisplay();
            this.out_antPatterns[sel] = aps;
        }

        private void cb_use_ant_pat_CheckedChanged(object sender, EventArgs e)
        {
        }


        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown numBeamTiltAZ;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button butSet;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numBeamTilt;
        private System.Windows.Forms.Label labdefault_azimuth;
        private System.Windows.Forms.NumericUpDown numAzimuth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button butBrowseAntPat;
        private System.Windows.Forms.TextBox tb_antpat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lb_ants;
        private System.Windows.Forms.CheckBox cb_use_ant_pat;
        private System.Windows.Forms.Button buttCan;
        private System.Windows.Forms.Button butSaveSettings;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        /// <summary>
        /// Save settings and Cancel carry DialogResult OK and Cancel, so either one closes the
        /// dialog when it is shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numBeamTiltAZ = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.butSet = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.numBeamTilt = new System.Windows.Forms.NumericUpDown();
            this.labdefault_azimuth = new System.Windows.Forms.Label();
            this.numAzimuth = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.butBrowseAntPat = new System.Windows.Forms.Button();
            this.tb_antpat = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_ants = new System.Windows.Forms.ListBox();
            this.cb_use_ant_pat = new System.Windows.Forms.CheckBox();
            this.buttCan = new System.Windows.Forms.Button();
            this.butSaveSettings = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBeamTiltAZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBeamTilt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAzimuth)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numBeamTiltAZ);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.butSet);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.numBeamTilt);
            this.groupBox2.Controls.Add(this.labdefault_azimuth);
            this.groupBox2.Controls.Add(this.numAzimuth);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.butBrowseAntPat);
            this.groupBox2.Controls.Add(this.tb_antpat);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.lb_ants);
            this.groupBox2.Controls.Add(this.cb_use_ant_pat);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(527, 360);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Directional Antenna Patterns";
            // 
            // numBeamTiltAZ
            // 
            this.numBeamTiltAZ.DecimalPlaces = 1;
            this.numBeamTiltAZ.Location = new System.Drawing.Point(392, 332);
            this.numBeamTiltAZ.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numBeamTiltAZ.Name = "numBeamTiltAZ";
            this.numBeamTiltAZ.Size = new System.Drawing.Size(69, 20);
            this.numBeamTiltAZ.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(242, 334);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Default Beam Tilt Azimuth (°):";
            // 
            // butSet
            // 
            this.butSet.Location = new System.Drawing.Point(6, 277);
            this.butSet.Name = "butSet";
            this.butSet.Size = new System.Drawing.Size(197, 23);
            this.butSet.TabIndex = 6;
            this.butSet.Text = "Set data for meter type";
            this.butSet.UseVisualStyleBackColor = true;
            this.butSet.Click += new System.EventHandler(this.butSet_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(282, 308);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Default Beam Tilt (°):";
            // 
            // numBeamTilt
            // 
            this.numBeamTilt.DecimalPlaces = 1;
            this.numBeamTilt.Location = new System.Drawing.Point(392, 306);
            this.numBeamTilt.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.numBeamTilt.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            this.numBeamTilt.Name = "numBeamTilt";
            this.numBeamTilt.Size = new System.Drawing.Size(69, 20);
            this.numBeamTilt.TabIndex = 10;
            // 
            // labdefault_azimuth
            // 
            this.labdefault_azimuth.AutoSize = true;
            this.labdefault_azimuth.Location = new System.Drawing.Point(289, 282);
            this.labdefault_azimuth.Name = "labdefault_azimuth";
            this.labdefault_azimuth.Size = new System.Drawing.Size(97, 13);
            this.labdefault_azimuth.TabIndex = 7;
            this.labdefault_azimuth.Text = "Default Azimuth (°):";
            // 
            // numAzimuth
            // 
            this.numAzimuth.DecimalPlaces = 1;
            this.numAzimuth.Location = new System.Drawing.Point(392, 280);
            this.numAzimuth.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numAzimuth.Name = "numAzimuth";
            this.numAzimuth.Size = new System.Drawing.Size(69, 20);
            this.numAzimuth.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(254, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Antenna Pattern for Selected Small Cell/Meter Type:";
            // 
            // butBrowseAntPat
            // 
            this.butBrowseAntPat.Location = new System.Drawing.Point(408, 34);
            this.butBrowseAntPat.Name = "butBrowseAntPat";
            this.butBrowseAntPat.Size = new System.Drawing.Size(104, 23);
            this.butBrowseAntPat.TabIndex = 2;
            this.butBrowseAntPat.Text = "Browse...";
            this.butBrowseAntPat.UseVisualStyleBackColor = true;
            this.butBrowseAntPat.Click += new System.EventHandler(this.butBrowseAntPat_Click);
            // 
            // tb_antpat
            // 
            this.tb_antpat.Location = new System.Drawing.Point(6, 63);
            this.tb_antpat.Name = "tb_antpat";
            this.tb_antpat.Size = new System.Drawing.Size(506, 20);
            this.tb_antpat.TabIndex = 3;
            this.tb_antpat.TextChanged += new System.EventHandler(this.tb_antpat_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Directional antenna defaults";
            // 
            // lb_ants
            // 
            this.lb_ants.FormattingEnabled = true;
            this.lb_ants.Location = new System.Drawing.Point(6, 110);
            this.lb_ants.Name = "lb_ants";
            this.lb_ants.Size = new System.Drawing.Size(510, 160);
            this.lb_ants.TabIndex = 5;
            this.lb_ants.SelectedIndexChanged += new System.EventHandler(this.lb_ants_SelectedIndexChanged);
            // 
            // cb_use_ant_pat
            // 
            this.cb_use_ant_pat.AutoSize = true;
            this.cb_use_ant_pat.Location = new System.Drawing.Point(6, 19);
            this.cb_use_ant_pat.Name = "cb_use_ant_pat";
            this.cb_use_ant_pat.Size = new System.Drawing.Size(244, 17);
            this.cb_use_ant_pat.TabIndex = 0;
            this.cb_use_ant_pat.Text = "Use directional antennas for small cells/meters";
            this.cb_use_ant_pat.UseVisualStyleBackColor = true;
            this.cb_use_ant_pat.CheckedChanged += new System.EventHandler(this.cb_use_ant_pat_CheckedChanged);
            // 
            // buttCan
            // 
            this.buttCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttCan.Location = new System.Drawing.Point(306, 378);
            this.buttCan.Name = "buttCan";
            this.buttCan.Size = new System.Drawing.Size(75, 26);
            this.buttCan.TabIndex = 1;
            this.buttCan.Text = "Cancel";
            this.buttCan.UseVisualStyleBackColor = true;
            // 
            // butSaveSettings
            // 
            this.butSaveSettings.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butSaveSettings.Location = new System.Drawing.Point(387, 378);
            this.butSaveSettings.Name = "butSaveSettings";
            this.butSaveSettings.Size = new System.Drawing.Size(152, 26);
            this.butSaveSettings.TabIndex = 2;
            this.butSaveSettings.Text = "Save settings";
            this.butSaveSettings.UseVisualStyleBackColor = true;
            this.butSaveSettings.Click += new System.EventHandler(this.butSaveSettings_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // SelectAntennaPatterns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 416);
            this.Controls.Add(this.buttCan);
            this.Controls.Add(this.butSaveSettings);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SelectAntennaPatterns";
            this.Text = "Select Directional Antenna Patterns for Small Cells/Meters";
            this.Load += new System.EventHandler(this.SelectAntennaPatterns_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBeamTiltAZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBeamTilt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAzimuth)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
