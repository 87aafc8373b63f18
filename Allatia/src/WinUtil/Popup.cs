using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A drop-down that shows a control below another.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        private readonly ToolStripControlHost m_Host;

        public Popup(Control content)
        {
            AutoSize = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            m_Host = new ToolStripControlHost(content);
            m_Host.Padding = Padding.Empty;
            m_Host.Margin = Padding.Empty;
            m_Host.AutoSize = false;
            Items.Add(m_Host);
            Size = content.Size;
        }

        /// <summary>Opens the popup under the control, as wide as the popup's Width.</summary>
        public void Show(Control control)
        {
            m_Host.Control.Width = Width;
            m_Host.Size = new System.Drawing.Size(Width, m_Host.Control.Height);
            Height = m_Host.Control.Height;
            Show(control, 0, control.Height);
        }
    }
}
