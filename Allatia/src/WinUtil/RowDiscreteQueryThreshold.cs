using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A threshold row for a study of discrete values: shows "= value" and the value's
    /// description from the colour map; nothing is edited.
    /// </summary>
    public class RowDiscreteQueryThreshold : UserControl, IRowQuery
    {
        private ALLATIAColorMap colorMap;
        private int currentIndex;
        private readonly Label _lblValue = new Label();
        private readonly Label _lblDescription = new Label();

        /// <param name="aColorMap">The color map to create the row with.</param>
        /// <param name="rows">The array of color map rows (not needed by a discrete row).</param>
        /// <param name="index">The one-based row of the color map.</param>
        public RowDiscreteQueryThreshold(ALLATIAColorMap aColorMap, List<Control> rows, int index)
        {
            colorMap = aColorMap;
            currentIndex = index - 1;
            _lblValue.Location = new Point(4, 7);
            _lblValue.AutoSize = true;
            _lblDescription.Location = new Point(101, 7);
            _lblDescription.AutoSize = true;
            Controls.Add(_lblValue);
            Controls.Add(_lblDescription);
            Margin = new Padding(0);
            Size = new Size(449, 27);
        }

        public void UpdateData()
        {
            ALLATIAColorMapEntry entry = colorMap.get(currentIndex);
            _lblValue.Text = "= " + entry.Value;
            _lblDescription.Text = colorMap.getDescription(currentIndex) ?? "";
        }
    }
}
