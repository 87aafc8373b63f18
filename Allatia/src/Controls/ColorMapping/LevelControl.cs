/*
 * A user control that edits a LevelSetter. It holds the level count and Max, Spacing and Min, with
 * the three values shown in display units. The mode picks which of the three values is varied from
 * the other two, and that value's box and button are disabled. Editing a box writes the value to
 * the setter and reloads all three boxes from it. The Set levels button calls SetLevels, and the
 * setter's ValuesChanged event reloads every control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ALLATIA.WinUtil;
using ALLATIA.Util;

namespace ALLATIA.Controls.ColorMapping
{
   public partial class LevelControl : UserControl
   {
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public LevelSetter Setter
      {
         get { return levelSetter; }

         set
         {
            // The controls are loaded from the new setter before subscribing to it, so later
            // changes to the setter keep the controls in step.
            levelSetter = value;

            InfoToControls();

            levelSetter.ValuesChanged += levelSetter_ValuesChanged;
         }
      }

      public string UnitsDescription
      {
         get { return unitsDescription; }
         // Assigning this relabels the Min, Max and Spacing captions at once.
         set { unitsDescription = value; unitsDescriptionToControls(); }
      }


      private bool isLoading = false;

      private LevelSetter levelSetter = new LevelSetter();
      public string unitsDescription = "m";

      public LevelControl()
      {
         InitializeComponent();

         // Widens the default NumericUpDown range so setControlValues can assign large or negative
         // values without the box throwing for being out of range.
         num_Min.Minimum = int.MinValue;
         num_Min.Maximum = int.MaxValue;

         num_Max.Minimum = int.MinValue;
         num_Max.Maximum = int.MaxValue;

         // Spacing only accepts non-negative values here.
         num_Spacing.Minimum = 0;
         num_Spacing.Maximum = 999999;

         unitsDescriptionToControls();
      }

      private void unitsDescriptionToControls()
      {
         label_Min.Text = "Min (" + UnitsDescription + "):";
         label_Max.Text = "Max (" + UnitsDescription + "):";
         label_Spacing.Text = "Spacing (" + UnitsDescription + "):";
      }

      #region Events

      private void InfoToControls()
      {
         // While this flag is set, the ValueChanged handlers skip writing back, so loading values
         // into the boxes does not push them into the setter again.
         isLoading = true;

         num_Levels.Value = Setter.NumberOfLevels;

         setControlValues();

         num_Max.DecimalPlaces = Setter.DecimalPlaces;
         num_Min.DecimalPlaces = Setter.DecimalPlaces;
         // Spacing gets one more decimal place than Max and Min.
         num_Spacing.DecimalPlaces = Setter.DecimalPlaces + 1;

         changeMode();

         isLoading = false;
      }

      private void levelSetter_ValuesChanged(object sender, EventArgs e)
      {
         InfoToControls();
      }

      private void num_Levels_ValueChanged(object sender, EventArgs e)
      {
         if (!isLoading)
         {
            Setter.NumberOfLevels = (int)num_Levels.Value;

            setControlValues();
         }
      }

      private void num_Max_ValueChanged(object sender, EventArgs e)
      {
         if (!isLoading)
         {
            // The box shows setter units times UnitsScalingFactor, so dividing converts back. For
            // example, 250 in the box with a factor of 1000 stores 0.25.
            Setter.Max = (double)num_Max.Value / Setter.UnitsScalingFactor;

            setControlValues();
         }
      }

      private void num_Spacing_ValueChanged(object sender, EventArgs e)
      {
         if (!isLoading)
         {
            Setter.Spacing = (double)num_Spacing.Value / Setter.UnitsScalingFactor;

            setControlValues();
         }
      }

      private void num_Min_ValueChanged(object sender, EventArgs e)
      {
         if (!isLoading)
         {
            Setter.Min = (double)num_Min.Value / Setter.UnitsScalingFactor;

            setControlValues();
         }
      }

      private void button_Max_Click(object sender, EventArgs e)
      {
         levelSetter.Mode = LevelSetter.SetterMode.Max;
         changeMode();
      }

      private void button_Spacing_Click(object sender, EventArgs e)
      {
         levelSetter.Mode = LevelSetter.SetterMode.Spacing;
         changeMode();
      }

      private void button_Min_Click(object sender, EventArgs e)
      {
         levelSetter.Mode = LevelSetter.SetterMode.Min;
         changeMode();
      }

      private void changeMode()
      {
         // The value named by the mode is derived from the other two, so its box and button are
         // disabled and the other two stay editable.
         num_Max.Enabled = levelSetter.Mode != LevelSetter.SetterMode.Max;
         button_Max.Enabled = levelSetter.Mode != LevelSetter.SetterMode.Max;

         num_Spacing.Enabled = levelSetter.Mode != LevelSetter.SetterMode.Spacing;
         button_Spacing.Enabled = levelSetter.Mode != LevelSetter.SetterMode.Spacing;

         num_Min.Enabled = levelSetter.Mode != LevelSetter.SetterMode.Min;
         button_Min.Enabled = levelSetter.Mode != LevelSetter.SetterMode.Min;
      }

      private void setControlValues()
      {
         // The reverse of the handlers' division: setter value times factor, passed through
         // ClampDouble before being assigned to the box.
         num_Max.Value = NumericUtil.ClampDouble(Setter.Max * Setter.UnitsScalingFactor);
         num_Spacing.Value = NumericUtil.ClampDouble(Setter.Spacing * Setter.UnitsScalingFactor);
         num_Min.Value = NumericUtil.ClampDouble(Setter.Min * Setter.UnitsScalingFactor);
      }

      private void button_SetLevels_Click(object sender, EventArgs e)
      {
         Setter.SetLevels();
      }
      #endregion
   }
}
