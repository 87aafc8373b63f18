/*
 * Edits a copy of a Propagation object. The constructor clones the object passed in, so every
 * handler writes to propagate while originalPropagate keeps the starting values. Propagation_Load
 * copies the clone into the controls. The clutter radio handlers write clutterType into the clone
 * as soon as a button becomes checked. ok_but_Click copies the model, spacing, group and crossover
 * back into the clone, then compares it with the original to decide whether to warn about the
 * propagation cache. The model radio buttons all go through handleModelChoice, which enables only
 * the panel that belongs to the chosen model.
 */
using System;
using System.Windows.Forms;
using ALLATIA.Core.Cache;
using ALLATIA.Core.Tx;

namespace AMeshModel {
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for Propagation.
	/// </summary>
	public partial class PropagationForm : System.Windows.Forms.Form {
        public Propagation originalPropagate;
		public Propagation propagate;
		public bool EXTERNAL_ONLY = true;

		/// <summary>
		/// Cloning before anything else means no handler ever touches the caller's object; the
		/// clone is compared against it in ok_but_Click.
		/// </summary>
		public PropagationForm(Propagation propagate) {
			this.originalPropagate = propagate;
			this.propagate = propagate.ClonePropagation();
			InitializeComponent();
			// Raises the default NumericUpDown maximum of 100 before Load assigns values, so
			// spacings up to 10000 m, as numSpacingKM stores them, are accepted.
			num_spacing.Maximum = 10000;
			num_spacing.Increment = 5;
            numConstPassThru.DecimalPlaces = 2;
		}

		/// <summary>
		/// Turns any exception from the initialization into false. Propagation_Load and
		/// ValidatePropagation both use the result to decide whether external models can be
		/// offered.
		/// </summary>
		internal static bool InitializeFortranforSimplePropCalculationsWrapper() {
			try {
				Propagation.InitializeFortranforSimplePropCalculations();
			} catch (System.Exception) {
				return false;
			}
            return true;
		}

		private void Propagation_Load(object sender, System.EventArgs e) {
			//first see if we have a clutter file loaded:
			bool okBool = propagate.SetupPropagationOK();
			rb_UseClutter.Enabled = okBool;
			rb_UsePassThru.Enabled = okBool;

			bool propsWork = InitializeFortranforSimplePropCalculationsWrapper();
			if (propsWork) {
				System.Collections.Generic.List<string> propNames = MeshUtilities.GetPropModelNames();
				if (propNames.Count == 0) {
					propNames.Add("(error retrieving prop model names)");
				}
				this.propNameComboBox.Items.AddRange(propNames.ToArray());
				// Clamps the 1-based propGroup into 1..Count, then subtracts one to get the combo
				// index. With 3 names, propGroup 0 gives index 0 and propGroup 5 gives index 2.
				// The placeholder entry added above keeps Count at least 1, so the index is never
				// negative.
				int indexUse = Math.Min(propNames.Count, Math.Max(1, propagate.propGroup));
				this.propNameComboBox.SelectedIndex = indexUse - 1;
			} else {
				MessageBox.Show("Error loading propagation models.");
				externalPanel.Enabled = false;
				rb_external.Enabled = false;
				// Switches an external model to Hata, because its radio button has just been
				// disabled and could not show the model.
				if (propagate.prop_model == Propagation.propModel.FromExternal)
					propagate.prop_model = Propagation.propModel.Hata;
			}


			if (propagate.prop_model == Propagation.propModel.FromExternal)
				rb_external.Checked = true;
			else if (propagate.prop_model == Propagation.propModel.FreeSpace)
				rb_freespace.Checked = true;
			else if (propagate.prop_model == Propagation.propModel.Hata)
				rb_hata.Checked = true;

			cx_use_buildings.Checked = Propagation.Use_building_db_for_height_lookup;

			// Both spinners show the same stored spacing, since external and non-external modes
			// share Pass_thru_spacing. Max keeps the value at or above the spinners' minimum of 1.
			numSpacingKM.Value = (decimal)Math.Max(1, propagate.Pass_thru_spacing);

			ch_useFreeUpClose.Checked = propagate.customHata.use_crossover;
			// Stored in km but shown in metres, so 0.1 km shows as 100. The value must fit
			// numCrossOver's 1..1000 range.
			numCrossOver.Value = (decimal)propagate.customHata.crossover_distance_km * 1000;

			// Each assignment raises CheckedChanged, but a handler writes clutterType only for a
			// button that becomes checked, so the stored type follows the use_* flags.
			rb_UsePassThru.Checked = propagate.use_clutter_pass_thru();
			rb_UseClutter.Checked = propagate.use_clutter();
			rb_useConstPassThru.Checked = propagate.use_const_clutter();
			rb_no_clutter.Checked = propagate.use_no_clutter();
			numConstPassThru.Value = (decimal)propagate.const_pass_thru;

			num_spacing.Value = (decimal)Math.Max(1, propagate.Pass_thru_spacing);
			EnableBasedOnClutter();
		}

		void ok_but_Click(object sender, System.EventArgs e) {
			if (rb_freespace.Checked)
				propagate.prop_model = Propagation.propModel.FreeSpace;
			if (rb_hata.Checked)
				propagate.prop_model = Propagation.propModel.Hata;
			if (rb_external.Checked) {
				propagate.prop_model = Propagation.propModel.FromExternal;
				// The spacing is read from the spinner that was visible for the chosen model. The
				// combo's 0-based index is converted back to a 1-based group number.
				propagate.Pass_thru_spacing = (double)numSpacingKM.Value;
				propagate.propGroup = this.propNameComboBox.SelectedIndex + 1;
			} else {
				propagate.Pass_thru_spacing = (double)this.num_spacing.Value;
			}

			propagate.const_pass_thru = (double)numConstPassThru.Value;
			// A constant pass-thru choice of 0 dB/km is saved as NoClutter instead.
			if (propagate.clutterType == (int)Propagation.clutterMethod.UseConstClutterPassThru && propagate.const_pass_thru == 0)
				propagate.clutterType = (int)Propagation.clutterMethod.NoClutter;

			propagate.customHata.use_crossover = this.ch_useFreeUpClose.Checked;
			propagate.customHata.crossover_distance_km = (double)this.numCrossOver.Value / 1000.0;

			// IsEqual returning true means nothing changed. The building option is a static
			// setting that the comparison does not cover, so changing it forces the warning.
			bool diff = propagate.IsEqual(originalPropagate);
			if (this.cx_use_buildings.Checked != Propagation.Use_building_db_for_height_lookup) {
				diff = false;
				Propagation.Use_building_db_for_height_lookup = this.cx_use_buildings.Checked;
			}
			if (diff == false) {
				MessageBox.Show("The propagation model has changed. Propagation cache should be deleted.");
			}
		}

		void rb_useExternal_CheckedChanged(object sender, System.EventArgs e) {
			handleModelChoice();
		}

		void rb_freeSpace_CheckedChanged(object sender, System.EventArgs e) {
			handleModelChoice();
		}

		void rb_hata_CheckedChanged(object sender, System.EventArgs e) {
			handleModelChoice();
		}

		/// <summary>
		/// The three checks are independent, with no else. If no model button is checked, the panel
		/// states stay as they are.
		/// </summary>
		void handleModelChoice() {
			if (rb_freespace.Checked) {
				clutterGroupBox.Enabled = true;
				externalPanel.Enabled = false;
                hataPanel.Enabled = false;
			}
			if (rb_hata.Checked) {
				clutterGroupBox.Enabled = true;
				externalPanel.Enabled = false;
				hataPanel.Enabled = true;
			}
			if (rb_external.Checked) {
				clutterGroupBox.Enabled = false;
				externalPanel.Enabled = true;
				hataPanel.Enabled = false;
			}
		}

		private void clutter_loss_at_tx_CheckedChanged(object sender, System.EventArgs e) {
			if (rb_UseClutter.Checked)
				propagate.clutterType = (int)Propagation.clutterMethod.UseClutter;
		}

		/// <summary>
		/// Reads the clone's clutter state rather than the buttons, so each clutter handler sets
		/// clutterType before calling this.
		/// </summary>
		private void EnableBasedOnClutter() {
			passThruClutterPanel.Enabled = propagate.use_clutter_pass_thru();
			constPassThruClutterPanel.Enabled = propagate.use_const_clutter();
		}

		private void hataDlg_Click(object sender, System.EventArgs e) {
			CustomHataDlg ch = new CustomHataDlg(this.propagate.customHata);
			if (ch.ShowDialog() == DialogResult.OK)
				propagate.customHata = ch.custom_hata;
		}

		private void rb_UsePassThru_CheckedChanged(object sender, System.EventArgs e) {
			if (rb_UsePassThru.Checked)
				propagate.clutterType = (int)Propagation.clutterMethod.UseClutterPassThru;
			EnableBasedOnClutter();
		}

		private void rb_UseClutter_CheckedChanged(object sender, System.EventArgs e) {
			if (rb_UseClutter.Checked)
				propagate.clutterType = (int)Propagation.clutterMethod.UseClutter;
			EnableBasedOnClutter();
		}

		private void rb_useConstPassThru_CheckedChanged(object sender, System.EventArgs e) {
			if (rb_useConstPassThru.Checked)
				propagate.clutterType = (int)Propagation.clutterMethod.UseConstClutterPassThru;
			EnableBasedOnClutter();
		}

		private void rb_no_clutter_CheckedChanged(object sender, System.EventArgs e) {
			if (rb_no_clutter.Checked)
				propagate.clutterType = (int)Propagation.clutterMethod.NoClutter;
			EnableBasedOnClutter();
		}

		private void m_btnHelp_Click(object sender, System.EventArgs e) {
			ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("propagationform");
		}

		/// <summary>
		/// Builds a separate CustomHata that uses the crossover settings currently on screen, so
		/// the test does not change propagate.
		/// </summary>
		private void butTest_Click(object sender, System.EventArgs e) {
			CustomHata ch = new CustomHata(this.propagate.customHata);
			ch.use_crossover = this.ch_useFreeUpClose.Checked;
			ch.crossover_distance_km = (double)(this.numCrossOver.Value) / 1000.0;
			hataTest test1 = new hataTest(ch);
			test1.ShowDialog();
		}

		private void ch_useFreeUpClose_CheckedChanged(object sender, System.EventArgs e) {
			numCrossOver.Enabled = ch_useFreeUpClose.Checked;
		}

		/// <summary>
		/// Only FromExternal needs checking. If initialization fails, the model is switched to Hata
		/// and false is returned; otherwise a group below 1 is raised to 1.
		/// </summary>
		internal static bool ValidatePropagation(Propagation propagate) {
			bool propsWork;
			if (propagate.prop_model != Propagation.propModel.FromExternal)
				return true;
			propsWork = PropagationForm.InitializeFortranforSimplePropCalculationsWrapper();
			if (!propsWork) {
				propagate.prop_model = Propagation.propModel.Hata;
				return false;
			}
			if (propagate.propGroup < 1) {
				propagate.propGroup = 1;
			}
			return true;
		}

		private void propNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
			int thePindex = this.propNameComboBox.SelectedIndex + 1;
			// Checks the 1-based group number and only warns; the selection is kept.
			if (PropagationTX.TestThePropIndex(thePindex) == false) {
				MessageBox.Show("Warning,Can not run propagtions due to problem with settings for this prop group # " + thePindex.ToString());
			}
		}

		private void cancel_but_Click(object sender, System.EventArgs e) {

		}
	}
}
