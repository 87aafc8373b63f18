using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AMeshModel
{
    /// <summary>
    /// A tab control without tab headers: pages are switched by SelectedIndex from code (the
    /// headers show only at design time).
    /// </summary>
    public class TablessTabControl : TabControl
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!DesignMode)
            {
                Appearance = TabAppearance.FlatButtons;
                ItemSize = new Size(0, 1);
                SizeMode = TabSizeMode.Fixed;
            }
        }
    }

    /// <summary>
    /// A combo box choosing the page of a header-less tab control below it.
    /// </summary>
    [Designer(typeof(ComboBoxTabControlDesigner))]
    public class ComboBoxTabControl : UserControl
    {
        ComboBox comboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        internal TablessTabControl tablessTabControl = new TablessTabControl { Dock = DockStyle.Fill };

        public ComboBoxTabControl()
        {
            Controls.Add(tablessTabControl);
            Controls.Add(comboBox);
            comboBox.SelectedIndexChanged += delegate { tablessTabControl.SelectedIndex = comboBox.SelectedIndex; };
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            comboBox.Items.Clear();
            foreach (TabPage page in tablessTabControl.TabPages)
            {
                comboBox.Items.Add(page.Text);
            }
            if (comboBox.Items.Count > 0) comboBox.SelectedIndex = tablessTabControl.SelectedIndex < 0 ? 0 : tablessTabControl.SelectedIndex;
        }
    }

    /// <summary>
    /// A label for a file path that shortens a long path with an ellipsis.

    /// </summary>
    public class PathLabel : Label
    {
        public PathLabel()
        {
            AutoSize = false;
            AutoEllipsis = true;
        }
    }
}
