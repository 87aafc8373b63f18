using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace SyleRa.Grid_Stuff
{
    /// <summary>
    /// The data grid of the details dialogs: a DataGridView bound through a BindingSource to a
    /// SortableBindList, with a key column, filters, named column layouts (ColumnPersist) and
    /// CSV/KML import and CSV/MIF-MID export of the shown rows.
    /// </summary>
    public class ALLATIA_Grid : UserControl
    {
        public enum ImportType { CSV, KML }

        public delegate void GroupAddDelegate(string id, bool bSort);
        public delegate void KeyColChangedDelegate(string oldKey, string newKey);
        public delegate void CellValueChangedDelgate(string value);
        public delegate void CellValueChangedDelgate2(DataGridViewCellEventArgs e);
        public delegate void AddNewRowDelgate(string value);
        public delegate void DeleteRowDelgate(string value);
        public delegate void DataBindingCompleteDelegate(string value);
        public delegate void ImportFinishedDelegate(string keyValue);
        public delegate string GenerateUniqueKeyDelegate(int rowIndex);
        public delegate void HideShowDlgDelegate();
        public delegate bool CSVImportDataTableValidationDelegate(DataTable table);
        public delegate bool ShouldDeleteRowDelegate(object item, out string message);

        public GroupAddDelegate GroupAddCallback;
        public KeyColChangedDelegate KeyColChangedCallback;
        public CellValueChangedDelgate CellValueChangedCallback;
        public CellValueChangedDelgate2 CellValueChangedCallback2;
        public AddNewRowDelgate AddNewRowCallback;
        public DeleteRowDelgate DeleteRowCallback;
        public DataBindingCompleteDelegate DataBindingCompleteCallback;
        public ImportFinishedDelegate ImportFinishedCallback;
        public GenerateUniqueKeyDelegate GenerateUniqueKeyCallback;
        public HideShowDlgDelegate HideShowDlgCallback;
        public CSVImportDataTableValidationDelegate CSVImportDataTableValidationCallback;
        public ShouldDeleteRowDelegate ShouldDeleteRow;

        protected DataGridView m_DataGridView = new DataGridView();
        protected BindingSource m_BindSource = new BindingSource();
        protected ContextMenuStrip m_CellContextMenu = new ContextMenuStrip();
        private ToolStrip m_ToolStrip = new ToolStrip();
        private ToolStripComboBox m_TSComboColumnTemplate = new ToolStripComboBox();
        private ColumnPersist m_ColumnPersist = new ColumnPersist();
        private Point m_ContextCell = new Point(-1, -1);
        private string m_KeyColumn = "";
        private string m_DefaultFilter = "";
        private bool m_InCellValueChangedCallback = false;
        private string m_OldKeyValue = null;
        private const string HIDE_SHOW = "Hide/Show Columns...";

        public string GridType { get; set; }
        public bool GridModified { get; set; }
        public bool DisplayFilter { get; set; }
        public bool AllowToolBarNavigation { get; set; }
        public bool DisplayContextColShowHide { get; set; }
        public IntPtr CppProjectionPtr { get; set; }
        public Dictionary<string, Type> KmzColumnInfo { get; set; }
        public string CSV_Dir { get; set; }
        public string CSV_File { get; set; }
        public bool CSV_DisplayFileDialog { get; set; }
        public bool CSV_NoHeaderUseTmpFile { get; set; }
        /// <summary>
        /// Import only updates the rows whose key already exists; other lines are skipped.
        /// </summary>
        public bool CSVLoadOnlyDuplicates { get; set; }
        /// <summary>
        /// Set by the last import: true when it met keys that already existed.
        /// </summary>
        public bool DuplicatesOnImport { get; set; }

        public ALLATIA_Grid()
        {
            GridType = "";
            Editable = true;
            CSV_DisplayFileDialog = true;
            DisplayContextColShowHide = true;

            m_TSComboColumnTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            m_TSComboColumnTemplate.ToolTipText = "Column layout";
            m_TSComboColumnTemplate.SelectedIndexChanged += TSComboColumnTemplate_SelectedIndexChanged;
            m_ToolStrip.Items.Add(m_TSComboColumnTemplate);
            m_ToolStrip.Items.Add("Save Layout", null, (s, e) => SaveColumnLayout());
            m_ToolStrip.Items.Add("Delete Layout", null, (s, e) => DeleteColumnLayout());
            m_ToolStrip.Dock = DockStyle.Top;

            m_DataGridView.Dock = DockStyle.Fill;
            m_DataGridView.AutoGenerateColumns = false;
            m_DataGridView.DataSource = m_BindSource;
            m_DataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            m_DataGridView.CellBeginEdit += DataGridView_CellBeginEdit;
            m_DataGridView.CellValueChanged += DataGridView_CellValueChanged;
            m_DataGridView.UserAddedRow += DataGridView_UserAddedRow;
            m_DataGridView.UserDeletingRow += DataGridView_UserDeletingRow;
            m_DataGridView.DataBindingComplete += (s, e) => { if (DataBindingCompleteCallback != null) DataBindingCompleteCallback(GridType); };
            // Mono's view raises DataBindingComplete only when its source is set, not when the list
            // is reset (a filter set or removed): the reset is passed on as well.
            m_BindSource.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.Reset && DataBindingCompleteCallback != null) DataBindingCompleteCallback(GridType); };
            m_DataGridView.DataError += (s, e) => { e.ThrowException = false; };
            m_DataGridView.CellMouseDown += DataGridView_CellMouseDown;
            m_CellContextMenu.ItemClicked += CellMenuItemClicked;

            Controls.Add(m_DataGridView);
            Controls.Add(m_ToolStrip);
            Size = new Size(600, 300);
        }

        #region Data

        public object DataSource
        {
            get { return m_BindSource.DataSource; }
            set
            {
                // Mono's view adds a row to a list reset under its new-row line while it binds
                // (and fails): the line is taken away while the source is set.
                bool allowAdd = m_DataGridView.AllowUserToAddRows;
                m_DataGridView.AllowUserToAddRows = false;
                m_BindSource.DataSource = value;
                m_DataGridView.AllowUserToAddRows = allowAdd;
                UpdateColumnTemplateNames();
            }
        }

        public string DataMember
        {
            get { return m_BindSource.DataMember; }
            set { m_BindSource.DataMember = value ?? ""; }
        }

        /// <summary>
        /// Unbinds the view so rows can be added to it directly.
        /// </summary>
        public void RemoveDataSource()
        {
            m_DataGridView.DataSource = null;
        }

        public void ClearRows()
        {
            m_DataGridView.Rows.Clear();
        }

        public DataGridViewRowCollection Rows
        {
            get { return m_DataGridView.Rows; }
        }

        public void EndEdit()
        {
            m_DataGridView.EndEdit();
            m_BindSource.EndEdit();
        }

        /// <summary>
        /// With false, the key column cannot be edited.
        /// </summary>
        public bool Editable { get; set; }

        public bool AllowUserToAddRows
        {
            get { return m_DataGridView.AllowUserToAddRows; }
            set { m_DataGridView.AllowUserToAddRows = value; }
        }

        public bool AllowUserToDeleteRows
        {
            get { return m_DataGridView.AllowUserToDeleteRows; }
            set { m_DataGridView.AllowUserToDeleteRows = value; }
        }

        /// <summary>
        /// The key's header text, with spaces ("Name Of Parent Site").
        /// </summary>
        public string KeyColumn
        {
            get { return m_KeyColumn; }
            set { m_KeyColumn = value ?? ""; }
        }

        /// <summary>
        /// The key's column and property name: the header text without spaces.
        /// </summary>
        public string ConvertedKey
        {
            get { return m_KeyColumn.Replace(" ", ""); }
        }

        /// <summary>
        /// Column names (header text without spaces), in column order.
        /// </summary>
        public List<string> ColumnNames
        {
            get { return m_DataGridView.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToList(); }
        }

        #endregion

        #region Columns

        /// <summary>
        /// Puts the column at that position, replacing a column already there.
        /// </summary>
        public void UpdateColumnInfo(int index, DataGridViewColumn column)
        {
            if (index < m_DataGridView.Columns.Count)
            {
                m_DataGridView.Columns.RemoveAt(index);
            }
            m_DataGridView.Columns.Insert(Math.Min(index, m_DataGridView.Columns.Count), column);
        }

        /// <summary>
        /// Called once the columns are in: the key column is read only unless Editable; the saved
        /// default layout of this grid type is applied.
        /// </summary>
        public void SetColumnSettings()
        {
            if (m_DataGridView.Columns.Contains(ConvertedKey) && !Editable)
            {
                m_DataGridView.Columns[ConvertedKey].ReadOnly = true;
            }
            UpdateColumnTemplateNames();
            string defaultName = m_ColumnPersist.GetDefaultName(GridType);
            if (m_TSComboColumnTemplate.Items.Contains(defaultName))
            {
                m_TSComboColumnTemplate.SelectedItem = defaultName;
            }
        }

        public bool TSComboColumnTemplateVisible
        {
            get { return m_ToolStrip.Visible; }
            set { m_ToolStrip.Visible = value; }
        }

        /// <summary>
        /// Copies the other grid's settings and, with bCloneColumns, its columns.
        /// </summary>
        public void SetGrid(ALLATIA_Grid src, bool bCloneColumns, bool bEditable)
        {
            GridType = src.GridType;
            KeyColumn = src.KeyColumn;
            Editable = bEditable;
            CppProjectionPtr = src.CppProjectionPtr;
            if (bCloneColumns)
            {
                CloneColumnsFromGrid(src, false);
            }
        }

        /// <summary>
        /// Replaces the columns by copies of the other grid's; with bVisibleOnly only its shown
        /// columns.
        /// </summary>
        public void CloneColumnsFromGrid(ALLATIA_Grid src, bool bVisibleOnly)
        {
            m_DataGridView.Columns.Clear();
            KeyColumn = src.KeyColumn;
            foreach (DataGridViewColumn col in src.m_DataGridView.Columns)
            {
                if (!bVisibleOnly || col.Visible || col.Name == ConvertedKey)
                {
                    m_DataGridView.Columns.Add((DataGridViewColumn)col.Clone());
                }
            }
        }

        public void AddColumn(DataGridViewColumn column)
        {
            m_DataGridView.Columns.Add(column);
        }

        public void ShowColumns(List<string> columnNames)
        {
            SetColumnsVisible(columnNames, true);
        }

        public void HideColumns(List<string> columnNames)
        {
            SetColumnsVisible(columnNames, false);
        }

        private void SetColumnsVisible(List<string> columnNames, bool bVisible)
        {
            foreach (DataGridViewColumn col in m_DataGridView.Columns)
            {
                if (columnNames.Contains(col.Name) || columnNames.Contains(col.DataPropertyName))
                {
                    col.Visible = bVisible;
                }
            }
        }

        public void ChangeDataGridSize(Size size)
        {
            Size = size;
        }

        protected int FindIndexFromDisplayIndex(int displayIndex)
        {
            foreach (DataGridViewColumn col in m_DataGridView.Columns)
            {
                if (col.DisplayIndex == displayIndex)
                {
                    return col.Index;
                }
            }
            return displayIndex;
        }

        private void UpdateColumnTemplateNames()
        {
            m_TSComboColumnTemplate.Items.Clear();
            m_TSComboColumnTemplate.Items.AddRange(m_ColumnPersist.GetNames(GridType).ToArray());
        }

        private void TSComboColumnTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = m_TSComboColumnTemplate.SelectedItem as string;
            if (name != null)
            {
                m_ColumnPersist.UpdateGrid(GridType, name, m_DataGridView);
                m_ColumnPersist.SetDefaultName(GridType, name);
            }
        }

        private void SaveColumnLayout()
        {
            ALLATIA.WinUtil.UserInputDlg dlg = new ALLATIA.WinUtil.UserInputDlg();
            dlg.Title = "Save Column Layout";
            dlg.Question = "Layout name:";
            dlg.Input = m_TSComboColumnTemplate.Text;
            if (dlg.ShowDialog(this) != DialogResult.OK || dlg.Input.Trim() == "")
            {
                return;
            }
            m_ColumnPersist.PersistGrid(m_DataGridView, GridType, dlg.Input.Trim());
            UpdateColumnTemplateNames();
            m_TSComboColumnTemplate.SelectedItem = dlg.Input.Trim();
        }

        private void DeleteColumnLayout()
        {
            string name = m_TSComboColumnTemplate.SelectedItem as string;
            if (name != null)
            {
                m_ColumnPersist.DeleteConfiguration(m_DataGridView, GridType, name);
                UpdateColumnTemplateNames();
            }
        }

        #endregion

        #region Filter and selection

        /// <summary>
        /// Filters the bound list, e.g. "Name = Site1 or Name = Site2" (see SortableBindList).
        /// </summary>
        public void SetFilter(string filter)
        {
            IBindingListView list = m_BindSource.DataSource as IBindingListView;
            if (list != null && !string.IsNullOrEmpty(filter))
            {
                EndEdit();
                list.Filter = filter;
            }
        }

        public void SetDefaultFilter(string filter)
        {
            m_DefaultFilter = filter ?? "";
        }

        /// <summary>
        /// With bRemoveAll every row shows again; otherwise the default filter is put back.
        /// </summary>
        public void ResetFilter(bool bRemoveAll)
        {
            IBindingListView list = m_BindSource.DataSource as IBindingListView;
            if (list == null)
            {
                return;
            }
            EndEdit();
            // As in DataSource: Mono's view would add a row to an empty filtered list reset under
            // its new-row line.
            bool allowAdd = m_DataGridView.AllowUserToAddRows;
            m_DataGridView.AllowUserToAddRows = false;
            list.RemoveFilter();
            m_DataGridView.AllowUserToAddRows = allowAdd;
            if (!bRemoveAll)
            {
                SetFilter(m_DefaultFilter);
            }
        }

        /// <summary>
        /// The values in that column of the rows that have a selected cell.
        /// </summary>
        public List<string> GetSelectedColValues(string colName)
        {
            List<string> values = new List<string>();
            if (!m_DataGridView.Columns.Contains(colName))
            {
                return values;
            }
            foreach (DataGridViewRow row in m_DataGridView.Rows)
            {
                if (!row.IsNewRow && row.Cells.Cast<DataGridViewCell>().Any(c => c.Selected) && row.Cells[colName].Value != null)
                {
                    values.Add(row.Cells[colName].Value.ToString());
                }
            }
            return values;
        }

        #endregion

        #region Grid events

        private string KeyValue(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= m_DataGridView.Rows.Count || !m_DataGridView.Columns.Contains(ConvertedKey))
            {
                return "";
            }
            return Convert.ToString(m_DataGridView.Rows[rowIndex].Cells[ConvertedKey].Value);
        }

        private void DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            m_OldKeyValue = KeyValue(e.RowIndex);
        }

        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            GridModified = true;
            if (m_DataGridView.Columns[e.ColumnIndex].Name == ConvertedKey && KeyColChangedCallback != null && m_OldKeyValue != null)
            {
                KeyColChangedCallback(m_OldKeyValue, KeyValue(e.RowIndex));
            }
            // The callback's own cell updates are not passed back to it: Mono reports a value set
            // again unchanged as a change, and the callback would call itself without end.
            if (CellValueChangedCallback != null && !m_InCellValueChangedCallback)
            {
                m_InCellValueChangedCallback = true;
                try
                {
                    CellValueChangedCallback("row=" + e.RowIndex + ",col=" + e.ColumnIndex + ",grid=" + GridType);
                }
                finally
                {
                    m_InCellValueChangedCallback = false;
                }
            }
            if (CellValueChangedCallback2 != null)
            {
                CellValueChangedCallback2(e);
            }
        }

        /// <summary>
        /// A new row gets a unique key and joins the current group.
        /// </summary>
        private void DataGridView_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            GridModified = true;
            int rowIndex = e.Row.Index - 1;
            if (GenerateUniqueKeyCallback != null && m_DataGridView.Columns.Contains(ConvertedKey))
            {
                m_BindSource.EndEdit();
                m_DataGridView.Rows[rowIndex].Cells[ConvertedKey].Value = GenerateUniqueKeyCallback(rowIndex);
            }
            string key = KeyValue(rowIndex);
            if (GroupAddCallback != null)
            {
                GroupAddCallback(key, true);
            }
            if (AddNewRowCallback != null)
            {
                AddNewRowCallback(key);
            }
        }

        private void DataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            string message;
            if (ShouldDeleteRow != null && !ShouldDeleteRow(e.Row.DataBoundItem, out message))
            {
                MessageBox.Show(message);
                e.Cancel = true;
                return;
            }
            GridModified = true;
            if (DeleteRowCallback != null)
            {
                string nameCol = m_DataGridView.Columns.Contains("Name") ? "Name" : ConvertedKey;
                DeleteRowCallback(Convert.ToString(e.Row.Cells[nameCol].Value));
            }
        }

        /// <summary>
        /// A right click remembers its cell for the menu; a column without its own menu shows the
        /// grid's cell menu.
        /// </summary>
        private void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            m_ContextCell = new Point(e.ColumnIndex, e.RowIndex);
            if (m_DataGridView.Columns[e.ColumnIndex].ContextMenuStrip == null)
            {
                SetContextMenus();
                if (m_CellContextMenu.Items.Count > 0)
                {
                    m_CellContextMenu.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Fills the cell menu: the column hide/show entry where the owner handles it.
        /// </summary>
        public void SetContextMenus()
        {
            m_CellContextMenu.Items.Clear();
            if (HideShowDlgCallback != null && DisplayContextColShowHide)
            {
                m_CellContextMenu.Items.Add(HIDE_SHOW);
            }
        }

        protected void CellMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == HIDE_SHOW && HideShowDlgCallback != null)
            {
                HideShowDlgCallback();
                return;
            }
            DerivedCellContextMenuSelected(e.ClickedItem.Text, m_ContextCell);
        }

        protected virtual void DerivedCellContextMenuSelected(string menuItemText, Point rowColCellContextMenu)
        {
        }

        #endregion

        #region Import/Export

        private string CsvPath(bool bSave, string filter)
        {
            if (!CSV_DisplayFileDialog && !string.IsNullOrEmpty(CSV_File))
            {
                return Path.Combine(CSV_Dir ?? "", CSV_File);
            }
            FileDialog dlg = bSave ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            dlg.Filter = filter;
            dlg.InitialDirectory = CSV_Dir ?? "";
            dlg.FileName = CSV_File ?? "";
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return null;
            }
            CSV_Dir = Path.GetDirectoryName(dlg.FileName);
            CSV_File = Path.GetFileName(dlg.FileName);
            return dlg.FileName;
        }

        private List<DataGridViewColumn> ShownColumns()
        {
            return m_DataGridView.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
        }

        private static string CsvField(object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return text.IndexOfAny(new[] { ',', '"' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }

        /// <summary>
        /// Writes the shown rows and columns; headers are the column titles, with their units
        /// when bUnits.
        /// </summary>
        public void WriteCSV(bool bHeaders, bool bUnits)
        {
            string fileName = CsvPath(true, "CSV files (*.csv)|*.csv|All files (*.*)|*.*");
            if (fileName == null)
            {
                return;
            }
            List<DataGridViewColumn> cols = ShownColumns();
            List<string> lines = new List<string>();
            if (bHeaders)
            {
                lines.Add(string.Join(",", cols.Select(c => CsvField(bUnits ? c.HeaderText : c.HeaderText.Split('(')[0].Trim()))));
            }
            foreach (DataGridViewRow row in m_DataGridView.Rows)
            {
                if (!row.IsNewRow)
                {
                    lines.Add(string.Join(",", cols.Select(c => CsvField(row.Cells[c.Index].Value))));
                }
            }
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// Writes the shown rows as MapInfo points at their Latitude/Longitude, with the shown
        /// columns as attributes.
        /// </summary>
        public void WriteMIFMID()
        {
            if (!m_DataGridView.Columns.Contains("Latitude") || !m_DataGridView.Columns.Contains("Longitude"))
            {
                MessageBox.Show("This grid has no Latitude and Longitude to export.");
                return;
            }
            string fileName = CsvPath(true, "MapInfo files (*.mif)|*.mif");
            if (fileName == null)
            {
                return;
            }
            List<DataGridViewColumn> cols = ShownColumns();
            List<string> mif = new List<string> { "Version 300", "Charset \"WindowsLatin1\"", "Delimiter \",\"",
                "CoordSys Earth Projection 1, 104", "Columns " + cols.Count };
            mif.AddRange(cols.Select(c => "  " + c.Name + " Char(254)"));
            mif.Add("Data");
            List<string> mid = new List<string>();
            foreach (DataGridViewRow row in m_DataGridView.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                double lat = Convert.ToDouble(row.Cells["Latitude"].Value, CultureInfo.InvariantCulture);
                double lng = Convert.ToDouble(row.Cells["Longitude"].Value, CultureInfo.InvariantCulture);
                mif.Add("Point " + lng.ToString(CultureInfo.InvariantCulture) + " " + lat.ToString(CultureInfo.InvariantCulture));
                mid.Add(string.Join(",", cols.Select(c => "\"" + Convert.ToString(row.Cells[c.Index].Value, CultureInfo.InvariantCulture).Replace("\"", "\"\"") + "\"")));
            }
            File.WriteAllLines(fileName, mif);
            File.WriteAllLines(Path.ChangeExtension(fileName, ".mid"), mid);
        }

        private static List<string> SplitCsv(string line)
        {
            List<string> fields = new List<string>();
            System.Text.StringBuilder field = new System.Text.StringBuilder();
            bool bQuoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"' && bQuoted && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                else if (c == '"') { bQuoted = !bQuoted; }
                else if (c == ',' && !bQuoted) { fields.Add(field.ToString()); field.Clear(); }
                else { field.Append(c); }
            }
            fields.Add(field.ToString());
            return fields;
        }

        private DataTable ReadCsv(string fileName, bool bHasHeaders)
        {
            DataTable table = new DataTable();
            string[] lines = File.ReadAllLines(fileName);
            List<string> names = bHasHeaders && lines.Length > 0
                ? SplitCsv(lines[0]).Select(h => h.Split('(')[0].Replace(" ", "")).ToList()
                : ShownColumns().Select(c => c.Name).ToList();
            foreach (string name in names)
            {
                table.Columns.Add(name);
            }
            foreach (string line in lines.Skip(bHasHeaders ? 1 : 0))
            {
                if (line.Trim() != "")
                {
                    table.Rows.Add(SplitCsv(line).Take(names.Count).ToArray());
                }
            }
            return table;
        }

        /// <summary>
        /// Placemark names and points as a table of the KmzColumnInfo columns ("ExtraData:X" takes
        /// the point's height into X).
        /// </summary>
        private DataTable ReadKml(string fileName)
        {
            DataTable table = new DataTable();
            List<string> names = (KmzColumnInfo ?? new Dictionary<string, Type>()).Keys.Select(k => k.Replace("ExtraData:", "")).ToList();
            foreach (string name in names)
            {
                table.Columns.Add(name);
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            foreach (XmlElement placemark in doc.GetElementsByTagName("Placemark"))
            {
                XmlNode nameNode = placemark.GetElementsByTagName("name").Cast<XmlNode>().FirstOrDefault();
                XmlNode coordNode = placemark.GetElementsByTagName("coordinates").Cast<XmlNode>().FirstOrDefault();
                if (nameNode == null || coordNode == null || names.Count < 3)
                {
                    continue;
                }
                string[] coords = coordNode.InnerText.Trim().Split(',');
                DataRow row = table.NewRow();
                row[0] = nameNode.InnerText.Trim();
                row[1] = coords[1];
                row[2] = coords[0];
                if (names.Count > 3 && coords.Length > 2)
                {
                    row[3] = coords[2];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Reads rows into the bound list: a row whose key exists updates that record, another
        /// adds a new record (not with CSVLoadOnlyDuplicates).
        /// </summary>
        public void Import(string dataBoundClass, bool bHasHeaders, ImportType importType)
        {
            IBindingList list = m_BindSource.DataSource as IBindingList;
            string fileName = CsvPath(false, importType == ImportType.CSV ? "CSV files (*.csv)|*.csv|All files (*.*)|*.*" : "KML files (*.kml)|*.kml");
            if (list == null || fileName == null)
            {
                return;
            }
            DataTable table;
            try
            {
                table = importType == ImportType.CSV ? ReadCsv(fileName, bHasHeaders) : ReadKml(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (CSVImportDataTableValidationCallback != null && !CSVImportDataTableValidationCallback(table))
            {
                return;
            }
            ResetFilter(true);
            DuplicatesOnImport = false;
            string lastKey = "";
            foreach (DataRow row in table.Rows)
            {
                string key = table.Columns.Contains(ConvertedKey) ? Convert.ToString(row[ConvertedKey]) : "";
                object item = list.Cast<object>().FirstOrDefault(o => key != "" && Convert.ToString(PropertyValue(o, ConvertedKey)) == key);
                if (item != null)
                {
                    DuplicatesOnImport = true;
                }
                else if (CSVLoadOnlyDuplicates)
                {
                    continue;
                }
                else
                {
                    item = list.AddNew();
                    if (GroupAddCallback != null)
                    {
                        GroupAddCallback(key, false);
                    }
                }
                foreach (DataColumn col in table.Columns)
                {
                    SetPropertyValue(item, col.ColumnName, Convert.ToString(row[col]));
                }
                lastKey = key;
            }
            m_BindSource.EndEdit();
            m_BindSource.ResetBindings(false);
            GridModified = true;
            if (ImportFinishedCallback != null)
            {
                ImportFinishedCallback(lastKey);
            }
        }

        private static object PropertyValue(object item, string name)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(item)[name];
            return prop == null ? null : prop.GetValue(item);
        }

        private static void SetPropertyValue(object item, string name, string text)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(item)[name];
            if (prop == null || prop.IsReadOnly)
            {
                return;
            }
            Type type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            object value = type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            prop.SetValue(item, value);
        }

        #endregion
    }
}
