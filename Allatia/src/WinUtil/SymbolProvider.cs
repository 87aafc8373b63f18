using System;
using System.Drawing;
using System.Windows.Forms;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// Lists every plot symbol as a SymbolLabel; a click picks one and closes the popup holding
    /// the list.
    /// </summary>
    public class SymbolProvider : FlowLayoutPanel
    {
        private SymbolLabel m_Selected;

        public SymbolProvider()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            BackColor = Color.White;
            foreach (M_SymbolType symbol in Enum.GetValues(typeof(M_SymbolType)))
            {
                SymbolLabel label = new SymbolLabel();
                label.Symbol = symbol;
                label.Size = new Size(27, 23);
                label.Margin = new Padding(0);
                label.BackColor = Color.White;
                label.Click += Label_Click;
                Controls.Add(label);
            }
            Size = new Size(27, 23 * Controls.Count);
        }

        private void Label_Click(object sender, EventArgs e)
        {
            m_Selected = (SymbolLabel)sender;
            ToolStripDropDown dropDown = Parent as ToolStripDropDown;
            if (dropDown != null)
                dropDown.Close();
        }

        /// <summary>The current symbol; setting it clears the pick.</summary>
        public M_SymbolType Symbol
        {
            set
            {
                m_Selected = null;
                foreach (SymbolLabel label in Controls)
                    label.BackColor = label.Symbol == value ? SystemColors.Highlight : Color.White;
            }
        }

        public void setForeColor(Color color)
        {
            ForeColor = color;
            foreach (Control label in Controls)
                label.ForeColor = color;
        }

        /// <summary>The label picked since the symbol was last set, or null.</summary>
        public SymbolLabel getSelected()
        {
            return m_Selected;
        }
    }
}
