using System.Collections.Generic;

namespace SyleRa
{
    /// <summary>
    /// The columns and row data behind one grid of a TabbedGridDataControl tab.
    /// </summary>
    public abstract class GridInfo
    {
        protected List<GridColumnDef> m_ColumnDefs = new List<GridColumnDef>();

        /// <summary>
        /// In the order the columns were added.
        /// </summary>
        public List<GridColumnDef> ColumnDefs
        {
            get { return m_ColumnDefs; }
        }

        /// <summary>
        /// The live row list: edits made to it are what Save writes.
        /// </summary>
        public abstract List<List<string>> GetRowData();

        public abstract bool Save();

        public void AddTextColumn(string name, int maxLength, bool bReadOnly, int displayIndex = -1, bool bVisible = true)
        {
            GridColumnDef colDef = new GridColumnDef();
            colDef.InitTextBoxColumn(name, maxLength, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, bReadOnly, displayIndex, bVisible);
            colDef.Length = maxLength;
            m_ColumnDefs.Add(colDef);
        }

        public void AddNumericColumn(string name, double minValue, double maxValue, int numDecimals, double increment, bool bReadOnly, int displayIndex = -1, bool bVisible = true)
        {
            GridColumnDef colDef = new GridColumnDef();
            colDef.InitNumericColumn(name, minValue, maxValue, numDecimals, increment, bReadOnly, displayIndex, bVisible);
            m_ColumnDefs.Add(colDef);
        }
    }
}
