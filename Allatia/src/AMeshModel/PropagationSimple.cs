/*
 * Edits propagation settings in a modal dialog. The constructor clones the Propagation and
 * snapshots two static flags. Load prepares the model list and fills the controls from the clone
 * and the statics. OK writes the controls back to the statics at once and into the clone. Cancel
 * puts the snapshot back into the statics.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AMeshModel {
    /// <summary>
    /// Dialog that edits a clone of a Propagation plus two static Propagation flags. The caller
    /// reads the result from propagate; originalPropagate is left untouched.
    /// </summary>
    public class PropagationSimple : Form {
        public Propagation originalPropagate;
        /// <summary>
        /// Private copy from ClonePropagation; only ok_but_Click writes into it.
        /// </summary>
        public Propagation propagate;

        private bool use_over;
        private bool use_bh;
        private System.ComponentModel.IContainer components;
        private Label label4;
        private ComboBox propNameComboBox;
        private Label label5;
        private NumericUpDown numSpacingKM;
        private Button m_btnHelp;
        private Button cancel_but;
        private Button ok_but;
        private CheckBox cx_override_sector;
        private GroupBox gbProp;
        private GroupBox gbBuild;
        private CheckBox cx_use_buildings;

        public PropagationSimple(Propagation propagate) {
            originalPropagate = propagate;
            this.propagate = propagate.ClonePropagation();
            // The static flags are snapshotted here so Cancel can restore them.
            use_bh = Propagation.Use_building_db_for_height_lookup;
            use_over = Propagation.Override_sector_settings;
            InitializeComponent();
        }

        private void PropagationSimple_Load(object sender, EventArgs e) {
            // If this fails, the combo stays empty, but the spacing and checkboxes below are still
            // loaded.
            bool ok = PropagationForm.InitializeFortranforSimplePropCalculationsWrapper();
            if (ok) {
                var names = MeshUtilities.GetPropModelNames();
                if (names.Count == 0) {
                    // The placeholder keeps Items.Count at least 1. With 0 items the clamp would
                    // give Min(Max(1, g), 0) = 0 and set SelectedIndex to -1.
                    names.Add("(error retrieving prop model names)");
                }
                propNameComboBox.Items.AddRange(names.ToArray());
                // propGroup is 1-based and the combo index is 0-based. Example: group 3 selects
                // index 2, and a group of 0 or less falls back to the first item.
                int indx = Math.Min(Math.Max(1, propagate.propGroup), propNameComboBox.Items.Count);
                propNameComboBox.SelectedIndex = indx - 1;
            } else {
                MessageBox.Show("Error loading propagation models.");
            }
            // Clamped to the control's Minimum of 1, because a Value below Minimum throws.
            this.numSpacingKM.Value = (decimal) Math.Max(1, propagate.Pass_thru_spacing);
            cx_use_buildings.Checked = Propagation.Use_building_db_for_height_lookup;
            cx_override_sector.Checked = Propagation.Override_sector_settings;
            // Checked fires CheckedChanged only when it changes, so the enabled state is set
            // explicitly here.
            this.SetControls(cx_override_sector.Checked);
        }

        private void ok_but_Click(object sender, EventArgs e) {

            // The statics are global, so they change when OK is clicked, before the caller reads
            // the dialog result.
            Propagation.Override_sector_settings = this.cx_override_sector.Checked;
            Propagation.Use_building_db_for_height_lookup = this.cx_use_buildings.Checked;
            // Every OK stores FromExternal, whatever model the clone held before.
            this.propagate.prop_model = Propagation.propModel.FromExternal;
            // The control keeps the value within its range of 1 to 10000, so the stored spacing
            // falls in that range.
            this.propagate.Pass_thru_spacing = (double)this.numSpacingKM.Value;
            // With nothing selected, SelectedIndex is -1, so propGroup is stored as 0.
            this.propagate.propGroup = this.propNameComboBox.SelectedIndex + 1;
        }

        private void SetControls(bool usingOverride) {
            // Only the propagation group box follows the override checkbox; the building options
            // stay enabled.
            gbProp.Enabled = usingOverride;
        }

        private void cancel_but_Click(object sender, EventArgs e) {
            // The statics get back the values captured in the constructor. This runs only on a
            // click of this button; the form sets no CancelButton.
            Propagation.Use_building_db_for_height_lookup = this.use_bh;
            Propagation.Override_sector_settings = this.use_over;
        }

        private void cx_override_sector_CheckedChanged(object sender, EventArgs e) {
            SetControls(cx_override_sector.Checked);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base Form release its
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.label4 = new System.Windows.Forms.Label();
            this.propNameComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numSpacingKM = new System.Windows.Forms.NumericUpDown();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.cancel_but = new System.Windows.Forms.Button();
            this.ok_but = new System.Windows.Forms.Button();
            this.cx_override_sector = new System.Windows.Forms.CheckBox();
            this.gbProp = new System.Windows.Forms.GroupBox();
            this.gbBuild = new System.Windows.Forms.GroupBox();
            this.cx_use_buildings = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacingKM)).BeginInit();
            this.gbProp.SuspendLayout();
            this.gbBuild.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Propagation group:";
            // 
            // propNameComboBox
            // 
            this.propNameComboBox.FormattingEnabled = true;
            this.propNameComboBox.Location = new System.Drawing.Point(138, 20);
            this.propNameComboBox.Name = "propNameComboBox";
            this.propNameComboBox.Size = new System.Drawing.Size(353, 21);
            this.propNameComboBox.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(27, 52);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Lookup spacing (meters):";
            // 
            // numSpacingKM
            // 
            this.numSpacingKM.Location = new System.Drawing.Point(169, 50);
            this.numSpacingKM.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numSpacingKM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSpacingKM.Name = "numSpacingKM";
            this.numSpacingKM.Size = new System.Drawing.Size(59, 20);
            this.numSpacingKM.TabIndex = 9;
            this.numSpacingKM.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Location = new System.Drawing.Point(419, 191);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 14;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            // 
            // cancel_but
            // 
            this.cancel_but.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_but.Location = new System.Drawing.Point(307, 191);
            this.cancel_but.Name = "cancel_but";
            this.cancel_but.Size = new System.Drawing.Size(75, 23);
            this.cancel_but.TabIndex = 13;
            this.cancel_but.Text = "Cancel";
            this.cancel_but.UseVisualStyleBackColor = true;
            this.cancel_but.Click += new System.EventHandler(this.cancel_but_Click);
            // 
            // ok_but
            // 
            this.ok_but.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_but.Location = new System.Drawing.Point(204, 191);
            this.ok_but.Name = "ok_but";
            this.ok_but.Size = new System.Drawing.Size(75, 23);
            this.ok_but.TabIndex = 12;
            this.ok_but.Text = "OK";
            this.ok_but.UseVisualStyleBackColor = true;
            this.ok_but.Click += new System.EventHandler(this.ok_but_Click);
            // 
            // cx_override_sector
            // 
            this.cx_override_sector.AutoSize = true;
            this.cx_override_sector.Location = new System.Drawing.Point(17, 20);
            this.cx_override_sector.Name = "cx_override_sector";
            this.cx_override_sector.Size = new System.Drawing.Size(213, 17);
            this.cx_override_sector.TabIndex = 15;
            this.cx_override_sector.Text = "Override Sector settings for propagation";
            this.cx_override_sector.UseVisualStyleBackColor = true;
            this.cx_override_sector.CheckedChanged += new System.EventHandler(this.cx_override_sector_CheckedChanged);
            // 
            // gbProp
            // 
            this.gbProp.Controls.Add(this.numSpacingKM);
            this.gbProp.Controls.Add(this.label5);
            this.gbProp.Controls.Add(this.propNameComboBox);
            this.gbProp.Controls.Add(this.label4);
            this.gbProp.Location = new System.Drawing.Point(17, 43);
            this.gbProp.Name = "gbProp";
            this.gbProp.Size = new System.Drawing.Size(512, 79);
            this.gbProp.TabIndex = 16;
            this.gbProp.TabStop = false;
            // 
            // gbBuild
            // 
            this.gbBuild.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbBuild.Controls.Add(this.cx_use_buildings);
            this.gbBuild.Location = new System.Drawing.Point(21, 134);
            this.gbBuild.Name = "gbBuild";
            this.gbBuild.Size = new System.Drawing.Size(508, 44);
            this.gbBuild.TabIndex = 17;
            this.gbBuild.TabStop = false;
            this.gbBuild.Text = "Building database options";
            // 
            // cx_use_buildings
            // 
            this.cx_use_buildings.AutoSize = true;
            this.cx_use_buildings.Location = new System.Drawing.Point(6, 19);
            this.cx_use_buildings.Name = "cx_use_buildings";
            this.cx_use_buildings.Size = new System.Drawing.Size(319, 17);
            this.cx_use_buildings.TabIndex = 0;
            this.cx_use_buildings.Text = "Use building height  at  receivers  for  terrain elevation lookups";
            this.cx_use_buildings.UseVisualStyleBackColor = true;
            // 
            // PropagationSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 231);
            this.Controls.Add(this.gbBuild);
            this.Controls.Add(this.gbProp);
            this.Controls.Add(this.cx_override_sector);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.cancel_but);
            this.Controls.Add(this.ok_but);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PropagationSimple";
            this.Text = "PropagationSettings";
            this.Load += new System.EventHandler(this.PropagationSimple_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSpacingKM)).EndInit();
            this.gbProp.ResumeLayout(false);
            this.gbProp.PerformLayout();
            this.gbBuild.ResumeLayout(false);
            this.gbBuild.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    #endregion

    }
}
