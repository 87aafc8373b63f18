using System.Collections.Generic;

namespace SyleRa
{
    /// <summary>
    /// Grid data kept in a comma separated list file (one line per row, 'quoted' text).
    /// </summary>
    public class GridInfoDataFile : GridInfo
    {
        private SimpleLineDataFile m_DataFile;
        private List<List<string>> m_NoFileRows = new List<List<string>>();

        /// <summary>
        /// Setting the name reads the file.
        /// </summary>
        public string Filename
        {
            get { return m_DataFile == null ? "" : m_DataFile.Filename; }
            set { m_DataFile = new SimpleLineDataFile(value, m_ColumnDefs); }
        }

        public override List<List<string>> GetRowData()
        {
            return m_DataFile == null ? m_NoFileRows : m_DataFile.Rows;
        }

        public override bool Save()
        {
            return m_DataFile != null && m_DataFile.Save();
        }
    }
}
