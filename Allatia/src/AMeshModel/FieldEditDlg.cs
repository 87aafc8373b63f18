using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace AMeshModel
{
    /// <summary>
    /// Lists the public number, yes/no, text and choice settings of an object (fields and
    /// read-write properties) for editing; OK writes the edited values back, refusing a value
    /// that does not parse.
    /// </summary>
    public class FieldEditDlg : Form
    {
        protected object target;
        DataGridView grid = new DataGridView();
        List<MemberInfo> members = new List<MemberInfo>();

        public FieldEditDlg(string title, object target)
        {
            this.target = target;
            Text = title;
            ClientSize = new Size(440, 420);
            StartPosition = FormStartPosition.CenterParent;
            grid.Location = new Point(8, 8);
            grid.Size = new Size(424, 370);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("setting", "Setting");
            grid.Columns.Add("value", "Value");
            grid.Columns[0].ReadOnly = true;
            Button ok = new Button { Text = "OK", Location = new Point(276, 387), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(357, 387), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            ok.Click += ok_Click;
            Controls.AddRange(new Control[] { grid, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            foreach (MemberInfo m in target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                Type t = f != null ? f.FieldType : (p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 ? p.PropertyType : null);
                if (t == null || !(t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))) continue;
                members.Add(m);
                object v = f != null ? f.GetValue(target) : p.GetValue(target, null);
                grid.Rows.Add(m.Name, Convert.ToString(v, CultureInfo.InvariantCulture));
            }
        }

        static Type typeOf(MemberInfo m)
        {
            FieldInfo f = m as FieldInfo;
            return f != null ? f.FieldType : ((PropertyInfo)m).PropertyType;
        }

        void ok_Click(object sender, EventArgs e)
        {
            object[] values = new object[members.Count];
            for (int i = 0; i < members.Count; i++)
            {
                Type t = typeOf(members[i]);
                string s = Convert.ToString(grid.Rows[i].Cells[1].Value, CultureInfo.InvariantCulture) ?? "";
                try
                {
                    values[i] = t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "The value of " + members[i].Name + " is not valid: " + s, Text);
                    return;
                }
            }
            for (int i = 0; i < members.Count; i++)
            {
                FieldInfo f = members[i] as FieldInfo;
                if (f != null) f.SetValue(target, values[i]);
                else ((PropertyInfo)members[i]).SetValue(target, values[i], null);
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>Router loading and leveling settings of the MegaMesh run.</summary>
    public class RouterLoadingAndLeveling : FieldEditDlg
    {
        public RouterLoadingAndLeveling(ScalableMeshData data) : base("Router Leveling and Loading", data) { }
    }

    /// <summary>Settings of the automatic base and bridge repeater placement.</summary>
    public class AutomatedRepeaterPlacementOptions : FieldEditDlg
    {
        public AutomatedRepeaterPlacementOptions(AutoRepeaterPlacement arp) : base("Automated Repeater Placement Options", arp) { }
    }

    /// <summary>Hop distance and threshold drop of the backbone margin.</summary>
    public class Backbone : FieldEditDlg
    {
        public Backbone(MarginAndRadius mar) : base("Add Margin", mar) { }
    }

    /// <summary>Capacity-limited routing calculation settings.</summary>
    public class CalculationParameters : FieldEditDlg
    {
        public CalculationParameters(CapacityRouting cr) : base("Calculation Settings", cr) { }
    }

    /// <summary>
    /// The custom Hata model: a copy is edited, handed back in custom_hata.
    /// </summary>
    public class CustomHataDlg : FieldEditDlg
    {
        public CustomHata custom_hata;

        public CustomHataDlg(CustomHata ch) : base("Custom Hata", new CustomHata(ch))
        {
            custom_hata = (CustomHata)target;
        }

    }
}
