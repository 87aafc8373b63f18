using System.Collections.Generic;
using System.Linq;

namespace SyleRa
{
    /// <summary>
    /// The column layout of a data-bound grid. Each column is bound to the property named by its
    /// header without the unit in brackets and without spaces: "Receive Antenna Height (m)" binds
    /// to ReceiveAntennaHeight.
    /// </summary>
    public class GridInfoData
    {
        private List<GridColumnDef> m_ColumnDefs = new List<GridColumnDef>();

        public List<GridColumnDef> ColumnDefs
        {
            get { return m_ColumnDefs; }
        }

        private static string PropertyName(string header)
        {
            int unitStart = header.IndexOf('(');
            if (unitStart >= 0)
            {
                header = header.Substring(0, unitStart);
            }
            return header.Replace(" ", "");
        }

        private void Add(GridColumnDef colDef, string name)
        {
            colDef.GridViewColumn.DataPropertyName = PropertyName(name);
            m_ColumnDefs.Add(colDef);
        }

        public void AddTextColumn(string name, int maxLength, bool bReadOnly = false, int displayIndex = -1, bool bVisible = true)
        {
            GridColumnDef colDef = new GridColumnDef();
            colDef.InitTextBoxColumn(name, maxLength, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, bReadOnly, displayIndex, bVisible);
            colDef.Length = maxLength;
            Add(colDef, name);
        }

        public void AddNumericColumn(string name, double minValue, double maxValue, int numDecimals, double increment, bool bReadOnly = false, int displayIndex = -1, bool bVisible = true)
        {
            GridColumnDef colDef = new GridColumnDef();
            colDef.InitNumericColumn(name, minValue, maxValue, numDecimals, increment, bReadOnly, displayIndex, bVisible);
            Add(colDef, name);
        }

        public void AddComboBoxColumn(string name, IEnumerable<string> options, bool bReadOnly = false, int displayIndex = -1, bool bVisible = true)
        {
            GridColumnDef colDef = new GridColumnDef();
            colDef.InitComboBoxColumn(name, options.ToList(), bReadOnly, displayIndex, bVisible);
            Add(colDef, name);
        }

        public void AddCheckBoxColumn(string name, bool bFalseOnCopy, bool bReadOnly, int displayIndex = -1, bool bVisible = true)
        {
            GridColumnDef colDef = new GridColumnDef();
            colDef.InitCheckBoxColumn(name, bFalseOnCopy, displayIndex, bReadOnly, bVisible);
            Add(colDef, name);
        }
    }
}
