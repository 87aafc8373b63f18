using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ALLATIA.Core.Flattened
{
    /// <summary>
    /// Shows a double with two decimals in the property grid.
    /// </summary>
    public class PairedDoubleConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double)
                return ((double)value).ToString("F2", culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Shows an elevation or height with one decimal in the property grid.
    /// </summary>
    public class ElevationConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double)
                return ((double)value).ToString("F1", culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Drop-down choice of a string property among the public static SystemNames list of the
    /// edited object's class.
    /// </summary>
    public class ListOfStringsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            List<string> names = context.Instance.GetType().GetField("SystemNames").GetValue(null) as List<string>;
            if (service == null || names == null)
                return value;

            ListBox list = new ListBox();
            list.Items.AddRange(names.ToArray());
            list.SelectedItem = value;
            list.Click += delegate { service.CloseDropDown(); };
            service.DropDownControl(list);
            return list.SelectedItem ?? value;
        }
    }
}
