/*
 * Edits a COST231SimplifiedIndoorModelInfo in place. The Load handler copies its urban-street,
 * indoor and diffraction settings into the controls, scaling lengths by MapPrefInfo.CALC_M_FT, and
 * the OK click writes them back scaled by CALC_FT_M. The environment enum travels by reflection
 * through its parallel ...Strings array: EnumTypeToString on load, StringToEnum on OK. Cancel
 * closes without touching the object.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace BraleVio.Studies.PropagationModels
{
  public partial class SupplementalDataDlg : Form
   {
     /// <summary>
     /// The constructor replaces this with the caller's instance, so OK writes straight into the
     /// object the caller passed in.
     /// </summary>
     private ALLATIA.Core.PropModel.COST231SimplifiedIndoorModelInfo _Data =
                                     new ALLATIA.Core.PropModel.COST231SimplifiedIndoorModelInfo();
     private ALLATIA.Geo.MeasurementSystem _MeasType;

     public SupplementalDataDlg(ALLATIA.Core.PropModel.COST231SimplifiedIndoorModelInfo theData)
     {
        _Data = theData;
        _MeasType = ALLATIA.Core.MapPrefInfo.MeasurementSystem;

       InitializeComponent();
     }

     /// <summary>
     /// Runs after the constructor has set _Data. The combo list comes from the same strings array
     /// that both enum helpers read.
     /// </summary>
     private void SupplementalDataDlg_Load(object sender, EventArgs e)
     {
       double conversionFactor = ALLATIA.Core.MapPrefInfo.CALC_M_FT;
       _cbEnvironment.DataSource =
         ALLATIA.Core.PropModel.COST231SimplifiedIndoorModelInfo.SystemUrbanEnvironmentTypeStrings;

       _nudAvgRoofHeight.Value = (decimal)(_Data.AverageBuildingHeight * conversionFactor);
       _nudAvgRoadWidth.Value = (decimal)(_Data.AverageRoadWidth * conversionFactor);
       _nudAvgSeparation.Value = (decimal)(_Data.AverageBuildingSeparation * conversionFactor);
       _nudAvgOrientation.Value = (decimal)(_Data.AverageRoadOrientationRelativeToRadioPath);
       // Selecting by Text works because the list and EnumTypeToString both draw on
       // SystemUrbanEnvironmentTypeStrings.
       _cbEnvironment.Text = EnumTypeToString(_Data.SystemUrbanEnvironment, "SystemUrbanEnvironment");

       _nudExponent1.Value = (decimal)(_Data.SimplifiedIndoorAttenuationExponent1);
       _nudExponent2.Value = (decimal)(_Data.SimplifiedIndoorAttenuationExponent2);
       _nudFloorCeilingHeight.Value = (decimal)(_Data.FloorToCeilingHeightForSimplifiedIndoorModel * conversionFactor);
       _cxIncludeDiffraction.Checked = _Data.UseDiffractionPathForSimplifiedIndoorModel;

       // Length ranges are 1 to 500 for roof height and 1 to 100 for road width, separation and
       // floor height, each scaled by CALC_M_FT like the values shown.
       double minValue = 1.0 * ALLATIA.Core.MapPrefInfo.CALC_M_FT;
       double maxValue = 500.0 * ALLATIA.Core.MapPrefInfo.CALC_M_FT;

       _nudAvgRoofHeight.Minimum = (decimal)minValue;
       _nudAvgRoofHeight.Maximum = (decimal)maxValue;
       maxValue = 100.0 * ALLATIA.Core.MapPrefInfo.CALC_M_FT;

       _nudAvgRoadWidth.Minimum = (decimal)minValue;
       _nudAvgRoadWidth.Maximum = (decimal)maxValue;
       _nudAvgSeparation.Minimum = (decimal)minValue;
       _nudAvgSeparation.Maximum = (decimal)maxValue;
       _nudFloorCeilingHeight.Minimum = (decimal)minValue;
       _nudFloorCeilingHeight.Maximum = (decimal)maxValue;

       // Orientation is not scaled by the length factor.
       _nudAvgOrientation.Minimum = new decimal(0);
       _nudAvgOrientation.Maximum = new decimal(180);

       // Both exponents have no unit and range from 1 to 10.
       _nudExponent1.Minimum = new decimal(1);
       _nudExponent1.Maximum = new decimal(10);
       _nudExponent2.Minimum = new decimal(1);
       _nudExponent2.Maximum = new decimal(10);

       // Only the label units change here; the numbers were already scaled above.
       if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
       {
         _lblAvgRoofHeight.Text = _lblAvgRoofHeight.Text.Replace("(m)", "(ft)");
         _lblAvgWidth.Text = _lblAvgWidth.Text.Replace("(m)", "(ft)");
         _lblAvgSeparation.Text = _lblAvgSeparation.Text.Replace("(m)", "(ft)");
         _lblFloorCeilingHeight.Text = _lblFloorCeilingHeight.Text.Replace("(m)", "(ft)");
       }
     }

     /// <summary>
     /// Reads the enum type of propName on _Data and the array named after that type plus "Strings"
     /// from _Data's type. Enum field i is paired with string i-1, so the loop starts at 1 to skip
     /// the first field; for example field i = 2 takes the second string. Returns an empty string
     /// if nothing matches or the array is null.
     /// </summary>
     private string EnumTypeToString(object enumVal, string propName)
     {
       string sEnumString = "";

       Type myType = this._Data.GetType();
       System.Reflection.PropertyInfo property = myType.GetProperty(propName);
       System.Reflection.FieldInfo[] fieldInfo = property.PropertyType.GetFields();
       System.Reflection.FieldInfo fieldString = myType.GetField(property.PropertyType.Name + "Strings");

       int i;
       Array stringObject = fieldString.GetValue(this._Data) as Array;
       for (i = 1; stringObject != null && i < fieldInfo.Length; i++)
       {
         object value = fieldInfo[i].GetValue(_Data);
         if (!value.Equals(enumVal)) continue;

         sEnumString = stringObject.GetValue(i - 1).ToString(); // find matching string value
         break;
       }

       return sEnumString;
     }

     /// <summary>
     /// Reverse of EnumTypeToString: finds sEnumString in the ...Strings array and returns the enum
     /// field at the next index, so string i maps to field i + 1. Returns null when no entry
     /// matches.
     /// </summary>
     private object StringToEnum(object baseObj, string propertyName, string sEnumString)
     {
       object value = null;

       Type myType = baseObj.GetType();
       System.Reflection.PropertyInfo property = myType.GetProperty(propertyName);
       System.Reflection.FieldInfo[] fieldInfo = property.PropertyType.GetFields();
       string searchString = sEnumString;
       // ReflectedType is the type the enum is nested in, where the strings array is looked up.
       Type propType = property.PropertyType.ReflectedType;
       System.Reflection.FieldInfo fieldString =
         propType.GetField(property.PropertyType.Name + "Strings");

       // Unassigned....handle applications that store properties as an integer value 
       if (fieldString == null)
       {
         int test = 0;
         Int32.TryParse(sEnumString, out test);
         property.SetValue(this, test, null);
       }

       Array stringObject = fieldString.GetValue(this) as Array;

       for (int i = 0; stringObject != null && i < stringObject.Length; i++)
       {
         if (stringObject.GetValue(i).ToString() != searchString) continue;

         object val = fieldInfo[i + 1].GetValue(this); // find matching enum constant value
         value = val;
         break;
       }

       return value;
     }

     /// <summary>
     /// Runs before the dialog closes with DialogResult.OK. Lengths go back through CALC_FT_M,
     /// while orientation and exponents are stored as entered.
     /// </summary>
     private void _btnOK_Click(object sender, EventArgs e)
     {
       double conversionFactor = ALLATIA.Core.MapPrefInfo.CALC_FT_M;
       _Data.AverageBuildingHeight = (double)_nudAvgRoofHeight.Value * conversionFactor;
       _Data.AverageRoadWidth = (double)_nudAvgRoadWidth.Value * conversionFactor;
       _Data.AverageBuildingSeparation = (double)_nudAvgSeparation.Value * conversionFactor;
       _Data.AverageRoadOrientationRelativeToRadioPath = (double)_nudAvgOrientation.Value;
       object value = StringToEnum(_Data, "SystemUrbanEnvironment", _cbEnvironment.Text);
       // A null result, such as when the text matches no entry, keeps the stored environment.
       if(value!=null)
       _Data.SystemUrbanEnvironment =
         (ALLATIA.Core.PropModel.COST231SimplifiedIndoorModelInfo.SystemUrbanEnvironmentType)value;
       _Data.SimplifiedIndoorAttenuationExponent1 = (double)_nudExponent1.Value;
       _Data.SimplifiedIndoorAttenuationExponent2 = (double)_nudExponent2.Value;
       _Data.FloorToCeilingHeightForSimplifiedIndoorModel = (double)_nudFloorCeilingHeight.Value * conversionFactor;
       _Data.UseDiffractionPathForSimplifiedIndoorModel = _cxIncludeDiffraction.Checked;
     }
   }
}
