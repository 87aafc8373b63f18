using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AMeshModel
{
	/// <summary>
	/// Enables user interface (UI) design-time capabilities for the
	/// ComboBoxTabControl user control.
	/// </summary>
	public class ComboBoxTabControlDesigner : ControlDesigner
	{
		/// <summary>
		/// This method is called as the designer host initializes the designer.
		/// </summary>
		/// <param name="component">The UI component this designer is associated
		/// with.</param>
		public override void Initialize(IComponent component)
		{
			// The base ControlDesigner.Initialize method sets up the base
			// designer infrastructure.
			base.Initialize(component);

			// The component being designed is our custom ComboBoxTabControl.
			ComboBoxTabControl control = (ComboBoxTabControl) component;

            // Enable design-time support for the hidden TabControl.
            this.EnableDesignMode(control.tablessTabControl, "TablessTabControl");

            // Tell the TabControl's tab pages that they can be made
            // available during design-time.
            int index = 0;
            // Each page needs its own design name, and index is incremented after use, so pages
            // are named TabPage0, TabPage1 and so on in collection order.
            foreach (TabPage page in control.tablessTabControl.TabPages) {
                this.EnableDesignMode(page, "TabPage" + index++);
            }
		}
	}
}
