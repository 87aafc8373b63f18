/*
 * Narrows the rows of a group grid into a results grid by running an ordered list of filter
 * conditions, then returns the key column values of the rows that remain. Picking a group in the
 * combo box applies that group's stored filter string to the group grid. Conditions are added,
 * edited, removed, loaded and saved through a ListViewFilterHelper that is given the same
 * m_FilterSet list that Submit Query walks. Each submit clears the results and runs the conditions
 * in list order: plain conditions append matching rows, Exclude conditions remove rows by key, and
 * AND conditions keep only result rows whose key matches a matching group row. GridData,
 * GroupFilters and Key are set before the dialog is shown, and GetFilterResults is read after OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using System.Xml;

using ALLATIA.WinUtil;
using ALLATIA.Util;

namespace DravoRo
{
/// <summary>
/// Holds the filter state for one dialog instance. Nothing here resets it between showings, so the
/// conditions, the results grid and the collected keys carry over if the same instance is shown
/// again.
/// </summary>
public class GroupFilterDlg : Form
{
    /// <summary>
    /// A condition whose Filter text equals this value removes result rows instead of adding them.
    /// </summary>
    private static string EXCLUDE = "Exclude";

    /// <summary>
    /// Null until Load runs. It is given m_FilterSet, so the conditions it manages are the ones
    /// Submit Query applies.
    /// </summary>
    private ListViewFilterHelper m_FilterHelper;

    #region Properties
    /// <summary>
    /// The getter returns the last value set here. Text typed into m_TBGroupName afterwards is not
    /// read back.
    /// </summary>
    public string GroupName 
    { set 
      { m_GroupName = value.Trim();
        m_TBGroupName.Text = m_GroupName;
      }
      get
      {
         return m_GroupName;
      }
    }

    /// <summary>
    /// Write-only. The grid given here supplies the source rows that each condition tests, the
    /// columns the helper is built from, and the columns the results grid clones.
    /// </summary>
    public SyleRa.Grid_Stuff.ALLATIA_Grid GridData 
    { set 
      { m_ALLATIAGridPerGroup.SetGrid( value, true, false );
      }
    }

    /// <summary>
    /// The dictionary is kept by reference, and the combo is filled with its keys in enumeration
    /// order. Setting SelectedIndex to 0 raises SelectedIndexChanged, so the first group's filter
    /// is applied at once. An empty dictionary leaves the combo empty and applies no filter.
    /// </summary>
    public Dictionary<string, string> GroupFilters
    { set
      { m_GroupFilters = value;
        m_CBGroups.Items.Clear();
        foreach ( string name in m_GroupFilters.Keys )
        {
            m_CBGroups.Items.Add(name);
        }
        if ( m_CBGroups.Items.Count > 0 )
            m_CBGroups.SelectedIndex = 0;
      }
    }

    public string Key 
    {
      get 
      { 
        return m_Key; 
      }

      set 
      { m_Key = value; 
        // Spaces are removed so the key can be used as a column name. For example, "Part Number"
        // becomes "PartNumber".
        m_ConvertedKey = m_Key.Replace(" ", "" );
        // Every space is already gone at this point, so Trim only strips other leading or trailing
        // whitespace, such as tabs.
        m_ConvertedKey = m_ConvertedKey.Trim();
      }
    }
    #endregion // Properties

              //--------------------
              // Data members //
              //--------------------

    private    string                m_GroupName = "";
    /// <summary>
    /// Appended to only by the OK handler and never cleared.
    /// </summary>
    private    List<string>          m_FilterResults = new List<string>();
    /// <summary>
    /// Maps a group name shown in the combo box to the filter string passed to the group grid's
    /// SetFilter.
    /// </summary>
    private    Dictionary<string, string>  m_GroupFilters = new Dictionary<string, string>();
    private    string                m_Key = "";
    /// <summary>
    /// Column name used to index cells in both grids. It must match a column of the group grid,
    /// because the results grid's columns are cloned from it.
    /// </summary>
    private    string                m_ConvertedKey = "";

    /// <summary>
    /// Order matters: each condition works on the results left by the ones before it.
    /// </summary>
    private List<FilterCondition> m_FilterSet = 
                                            new List<FilterCondition>();

    private IContainer components;
    private Label label5;
    private GroupBox groupBox1;
    private SplitContainer splitContainer2;
    private FlowLayoutPanel flowLayoutPanel1;
    private Label label1;
    private ComboBox m_CBGroups;
    private Button m_BtnSubmitQuery;
    private GroupBox groupBox3;
    private TextBox m_TBFilterBrowse;
    private Button m_BtnSaveFilter;
    private Button m_BtnLoadFilter;
    private Panel panel3;
    private Button m_BtnRemove;
    private Label label3;
    private Button m_BtnEdit;
    private Button m_BtnAdd;
    private ListView m_FilterView;
    private TextBox m_TBGroupName;
    private Label label4;
    private OpenFileDialog m_OpenFileDlg;
    private FlowLayoutPanel flowLayoutPanel3;
    private GroupBox groupBox4;
    private Panel panel1;
    private SplitContainer splitContainer1;
    private Panel panel2;
    private Button m_BtnCancel;
    private Button m_BtnOK;
    private SaveFileDialog m_SaveFileDlg;
    private SyleRa.Grid_Stuff.ALLATIA_Grid m_ALLATIAGridPerGroup;
    private SyleRa.Grid_Stuff.ALLATIA_Grid m_ALLATIAGridResults;

                  //--------------------
                  // Member Functions //
                  //--------------------

public GroupFilterDlg()
{
   InitializeComponent();
   m_ALLATIAGridResults.AllowToolBarNavigation = false;
}

    private void GroupFilterDlg_Load(object sender, EventArgs e)
    {
        List<string> list = m_ALLATIAGridPerGroup.ColumnNames;
        // The helper is created only on Load, from the group grid's columns at that time. GridData
        // must be set before the form is shown, and the Add, Edit and Remove handlers need Load to
        // have run.
        m_FilterHelper = new ListViewFilterHelper(m_FilterView, m_FilterSet, list, true);
        m_FilterHelper.InitHeader();
    }

    private void m_BtnAdd_Click(object sender, EventArgs e)
    {
       m_FilterHelper.Add();
    }

    private void m_BtnEdit_Click(object sender, EventArgs e)
    {
       m_FilterHelper.Edit();
    }

    private void m_FilterView_DoubleClick(object sender, EventArgs e)
    {
       // Double-clicking the list does the same as the Edit button.
       m_FilterHelper.Edit();
    }

    private void m_BtnRemove_Click(object sender, EventArgs e)
    {
       m_FilterHelper.Remove();
    }

    private void m_CBGroups_SelectedIndexChanged(object sender, EventArgs e)
    {
      m_ALLATIAGridPerGroup.ResetFilter( true );
      string selectedStr = m_CBGroups.SelectedItem.ToString();
      string filter = "";
      // The selected item always comes from the dictionary keys, so the lookup finds a filter
      // unless the dictionary was changed after the GroupFilters setter ran.
      m_GroupFilters.TryGetValue( selectedStr, out filter );

      // If the key is missing, TryGetValue leaves filter null, not "", and SetFilter receives that
      // null.
      m_ALLATIAGridPerGroup.SetFilter( filter );
    }

    private void m_BtnLoadFilter_Click(object sender, EventArgs e)
    {
        string file = m_TBFilterBrowse.Text.Trim();

        // A path that does not exist opens the file dialog instead. Cancelling it loads nothing.
        if (!File.Exists(file))
        {
            // Cleared so the dialog does not open with the designer's placeholder file name.
            m_OpenFileDlg.FileName = "";
            m_OpenFileDlg.DefaultExt = "xml";
            m_OpenFileDlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            m_OpenFileDlg.FilterIndex = 1;
            m_OpenFileDlg.AddExtension = true;
            if (m_OpenFileDlg.ShowDialog() == DialogResult.OK)
            {
                file = m_OpenFileDlg.FileName;
                m_TBFilterBrowse.Text = file;
            }
            else {
                return;}
        }
        try
        {        
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the loaded file are not fetched.
            doc.XmlResolver = null;
            doc.Load( file );
            // An exception from either call is caught and dropped with no message. If doc.Load
            // fails, LoadConditions is never called.
            m_FilterHelper.LoadConditions( doc );   
        }
        catch { }
    }

    private void m_BtnSaveFilter_Click(object sender, EventArgs e)
    {
        string file = m_TBFilterBrowse.Text.Trim();

        // An existing path is overwritten only after the Yes/No prompt. A new path goes through
        // the save dialog and is written without that prompt.
        if (!File.Exists(file))
        {
            m_SaveFileDlg.DefaultExt = "xml";
            m_SaveFileDlg.AddExtension = true;
            m_SaveFileDlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            m_SaveFileDlg.FilterIndex = 1;
            if (m_SaveFileDlg.ShowDialog() == DialogResult.OK)
            {
                file = m_SaveFileDlg.FileName;
                m_TBFilterBrowse.Text = file;
                try
                {
                    m_FilterHelper.SaveConditions( null, file );
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Save Filter");
                }
            }
            // Returning here keeps the Yes/No prompt below from showing for a path just chosen in
            // the save dialog. SaveFileDialog's own overwrite prompt, on by default, covers an
            // existing file picked there.
            return;
        }
        try
        {
            if (MessageBox.Show("Are you sure you want to overwrite the filter condition file?",
                        "Overwrite Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                m_FilterHelper.SaveConditions( null, file );
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Save Filter");
        }
    }

    /// <summary>
    /// Copies the given cells into a new row of the results grid.
    /// </summary>
    /// <param name="coll"></param>
    private void AddCellsToResultsGrid( DataGridViewCellCollection coll )
    {
        // A new row with cloned cells is built because a row that already belongs to the group
        // grid cannot be added to another DataGridView.
        DataGridViewRow row = new DataGridViewRow();
        int i = 0;
        foreach ( DataGridViewCell cell in coll )
        {
           // Clone copies the cell's type and style but not its Value, so the value is set
           // separately.
           row.Cells.Add((DataGridViewCell)(cell.Clone()));
           // Index i matches the cell just added, since cells are appended in order. The cell
           // count must match the results grid's columns, which holds because those columns were
           // cloned from the group grid.
           row.Cells[i].Value = cell.Value;
           i++;
        }
           
        this.m_ALLATIAGridResults.Rows.Add( row );
    }

    /// <summary>
    /// Check the group grid to see if it matches the filter condition.  If VALID,
    /// then Add the group grid's row to the results table.
    /// </summary>
    /// <param name="fc"></param>
    private void RunFilterQuery(FilterCondition fc)
    {
        // Columns are cloned only on the first query. The data source is dropped so rows can be
        // added to the grid directly, since a bound DataGridView rejects programmatic row adds.
        if ( m_ALLATIAGridResults.ColumnNames.Count == 0 )
        {
            m_ALLATIAGridResults.CloneColumnsFromGrid( m_ALLATIAGridPerGroup, true );
            m_ALLATIAGridResults.DataMember = null;
            m_ALLATIAGridResults.DataSource = null;
            m_ALLATIAGridResults.RemoveDataSource();
        }
        // Collects existing result rows to keep for an AND condition. It is used only after the
        // loop, and only when fc.IsAnd is true.
        List<DataGridViewRow> andResult = new List<DataGridViewRow>();

        // check if the rows matches the filter conditions
        foreach (DataGridViewRow viewRow in m_ALLATIAGridPerGroup.Rows)
        {
            // The check sits inside the row loop, so it runs at the first row, and the return
            // means the warning shows at most once per condition.
            if (!viewRow.DataGridView.Columns.Contains(fc.Name))
            {
                MessageBox.Show("This query is not valid for the current data.  Column name '" + fc.Name + "' does not exist.", "Query Warning");
                // Returning here also skips the AND step below, so the results are left as the
                // earlier conditions produced them.
                return;
            }
            DataGridViewCell viewCell = viewRow.Cells[fc.Name];
            // ApplyFilter decides whether the cell's text matches. The branches below then decide
            // what a match does, by the kind of condition.
            bool Valid = m_FilterHelper.ApplyFilter(fc, viewCell.Value.ToString());

            if (Valid)
            {
                // This is an ordinal, case-sensitive match against the condition's Filter text.
                if (fc.Filter == EXCLUDE)
                {
                    // get all the keys that currently exists in the results view
                    List<string> resultKeyValues = new List<string>();
                    foreach (DataGridViewRow resultRow in m_ALLATIAGridResults.Rows)
                    {
                       object val = resultRow.Cells[m_ConvertedKey].Value;
                       if ( val != null )
                       {
                          string str = val.ToString();
                          resultKeyValues.Add( str );
                       }
                    }

                    DataGridViewCell viewCell2 = viewRow.Cells[m_ConvertedKey];
                    // This break ends the whole row loop for this condition, not just the current
                    // row.
                    if ( viewCell2 == null )
                       break;
                    string keyStr = viewCell2.Value.ToString();

                    // delete the row from the results table when Name=keyStr
                    int k = -1;
                    // Example: result keys A, B, C and a matching group row with key B give k = 1,
                    // so row 1 is removed and the results become A, C.
                    foreach (string resultKeyStr in resultKeyValues)
                    {
                        k++;
                        // A return of 0 is treated as equal keys.
                        if (StringUtil.StringCaseCmp(resultKeyStr, keyStr) == 0)
                        {
                            // k counts only the non-null keys collected above, so it lines up with
                            // the result row index only while no result row has a null key. Only
                            // the first matching result row is removed.
                            m_ALLATIAGridResults.Rows.RemoveAt(k);
                            break;
                        }
                    }
                    continue;
                }
                else if (fc.IsAnd)
                {
                    // get all the keys that currently exists in the results view
                    List<string> resultKeyValues = new List<string>();
                    foreach (DataGridViewRow resultRow in m_ALLATIAGridResults.Rows)
                    {
                       object val = resultRow.Cells[m_ConvertedKey].Value;
                       if ( val != null )
                       {
                          string str = val.ToString();
                          resultKeyValues.Add( str );
                       }
                    }

                    DataGridViewCell viewCell2 = viewRow.Cells[m_ConvertedKey];
                    if ( viewCell2 == null )
                       break;
                    string keyStr = viewCell2.Value.ToString();
                    
                    //save the row in the results table if Name=keyStr
                    int k = -1;
                    // Example: result keys A, B, C and matching group rows with keys C, then A,
                    // give andResult C, A. After the clear below, the results are C, A and B is
                    // dropped.
                    foreach (string resultKeyStr in resultKeyValues)
                    {
                        k++;
                        if ( StringUtil.StringCaseCmp( resultKeyStr, keyStr ) == 0 )
                        {
                            // These are the existing result rows, not copies. They are re-added
                            // after the grid is cleared below, so the result order follows the
                            // group grid rows that matched.
                            if (!andResult.Contains(m_ALLATIAGridResults.Rows[k]))
                                andResult.Add(m_ALLATIAGridResults.Rows[k]);
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    // No duplicate check is made, so a group row matched by two plain conditions
                    // appears twice in the results.
                    AddCellsToResultsGrid( viewRow.Cells );
                }
            }
        }

        // AND -- delete old rows & add back new rows
        if (fc.IsAnd)
        {
            // An AND condition that matches nothing leaves the results empty. The same happens
            // when the group grid has no rows.
            m_ALLATIAGridResults.Rows.Clear();
            if (andResult.Count > 0)
            {
                foreach (DataGridViewRow row in andResult)
                {
                    // Clear has removed these rows from the grid, which is what lets the same row
                    // objects be added back.
                    m_ALLATIAGridResults.Rows.Add(row);
                }
            }
        }
    }

    /// <summary>
    /// Key values collected when the "OK" button was clicked.
    /// </summary>
    public List<string> GetFilterResults()
    {
       // This list is filled by the OK handler and is empty until OK is clicked.
       return m_FilterResults;
    }

    private void m_BtnSubmitQuery_Click(object sender, EventArgs e)
    {
        // Each submit starts from empty results and reapplies every condition.
        m_ALLATIAGridResults.ClearRows();

        FilterCondition fc;
        // Example: with conditions plain X, then AND Y, then Exclude Z, rows matching X are added,
        // only those that also match Y are kept, and any whose key matches a row matching Z are
        // removed.
        for (int i = 0; i < m_FilterSet.Count; i++)
        {
            fc = m_FilterSet[i];
            RunFilterQuery(fc);
        }
    }

    private void m_BtnOK_Click(object sender, EventArgs e)
    {
       // The OK button's DialogResult closes the dialog after this handler, so the keys are
       // collected first. The placeholder new row is skipped.
       foreach ( DataGridViewRow row in m_ALLATIAGridResults.Rows )
       {
          if ( ! row.IsNewRow )
          {
             DataGridViewCell cell = row.Cells[this.m_ConvertedKey];
             if ( cell != null ) 
             {
                // Each key is stored as its ToString text, and a row matched twice contributes its
                // key twice.
                string keyStr = cell.Value.ToString();
                m_FilterResults.Add( keyStr);
             }
          }
       }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires each handler in this form, including Load. The OK and Cancel
    /// buttons carry DialogResult values, which close the dialog when it is shown modally, after
    /// the OK Click handler has run.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.label5 = new Label();
        this.groupBox1 = new GroupBox();
        this.splitContainer2 = new SplitContainer();
        this.flowLayoutPanel1 = new FlowLayoutPanel();
        this.label1 = new Label();
        this.m_CBGroups = new ComboBox();
        this.m_BtnSubmitQuery = new Button();
        this.groupBox3 = new GroupBox();
        this.m_TBFilterBrowse = new TextBox();
        this.panel3 = new Panel();
        this.m_BtnRemove = new Button();
        this.label3 = new Label();
        this.m_BtnLoadFilter = new Button();
        this.m_BtnSaveFilter = new Button();
        this.m_BtnEdit = new Button();
        this.m_BtnAdd = new Button();
        this.m_FilterView = new ListView();
        this.m_ALLATIAGridPerGroup = new SyleRa.Grid_Stuff.ALLATIA_Grid();
        this.m_TBGroupName = new TextBox();
        this.label4 = new Label();
        this.m_OpenFileDlg = new OpenFileDialog();
        this.flowLayoutPanel3 = new FlowLayoutPanel();
        this.groupBox4 = new GroupBox();
        this.m_ALLATIAGridResults = new SyleRa.Grid_Stuff.ALLATIA_Grid();
        this.panel1 = new Panel();
        this.splitContainer1 = new SplitContainer();
        this.panel2 = new Panel();
        this.m_BtnCancel = new Button();
        this.m_BtnOK = new Button();
        this.m_SaveFileDlg = new SaveFileDialog();
        this.groupBox1.SuspendLayout();
        this.splitContainer2.Panel1.SuspendLayout();
        this.splitContainer2.Panel2.SuspendLayout();
        this.splitContainer2.SuspendLayout();
        this.flowLayoutPanel1.SuspendLayout();
        this.groupBox3.SuspendLayout();
        this.panel3.SuspendLayout();
        this.flowLayoutPanel3.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.panel1.SuspendLayout();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(12, 224);
        this.label5.Name = "label5";
        this.label5.Size = new Size(76, 13);
        this.label5.TabIndex = 13;
        this.label5.Text = "Filter Location:";
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.splitContainer2);
        this.groupBox1.Dock = DockStyle.Fill;
        this.groupBox1.Location = new Point(0, 0);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new Size(1027, 348);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Group Creator";
        // 
        // splitContainer2
        // 
        this.splitContainer2.Dock = DockStyle.Fill;
        this.splitContainer2.Location = new Point(3, 16);
        this.splitContainer2.Name = "splitContainer2";
        this.splitContainer2.Panel1.Controls.Add(this.flowLayoutPanel1);
        this.splitContainer2.Panel1.Controls.Add(this.m_BtnSubmitQuery);
        this.splitContainer2.Panel1.Controls.Add(this.groupBox3);
        this.splitContainer2.Panel2.Controls.Add(this.m_ALLATIAGridPerGroup);
        this.splitContainer2.Size = new Size(1021, 329);
        this.splitContainer2.SplitterDistance = 558;
        this.splitContainer2.TabIndex = 0;
        // 
        // flowLayoutPanel1
        // 
        this.flowLayoutPanel1.Controls.Add(this.label1);
        this.flowLayoutPanel1.Controls.Add(this.m_CBGroups);
        this.flowLayoutPanel1.Dock = DockStyle.Top;
        this.flowLayoutPanel1.Location = new Point(0, 0);
        this.flowLayoutPanel1.Name = "flowLayoutPanel1";
        this.flowLayoutPanel1.Size = new Size(558, 26);
        this.flowLayoutPanel1.TabIndex = 5;
        this.flowLayoutPanel1.WrapContents = false;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(3, 8);
        this.label1.Margin = new Padding(3, 8, 3, 0);
        this.label1.Name = "label1";
        this.label1.Size = new Size(137, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Select From Existing Group:";
        // 
        // m_CBGroups
        // 
        this.m_CBGroups.FormattingEnabled = true;
        this.m_CBGroups.Location = new Point(146, 3);
        this.m_CBGroups.Name = "m_CBGroups";
        this.m_CBGroups.Size = new Size(160, 21);
        this.m_CBGroups.TabIndex = 1;
        this.m_CBGroups.SelectedIndexChanged += new EventHandler(this.m_CBGroups_SelectedIndexChanged);
        // 
        // m_BtnSubmitQuery
        // 
        this.m_BtnSubmitQuery.Location = new Point(424, 298);
        this.m_BtnSubmitQuery.Name = "m_BtnSubmitQuery";
        this.m_BtnSubmitQuery.Size = new Size(128, 23);
        this.m_BtnSubmitQuery.TabIndex = 4;
        this.m_BtnSubmitQuery.Text = "Submit Query";
        this.m_BtnSubmitQuery.UseVisualStyleBackColor = true;
        this.m_BtnSubmitQuery.Click += new EventHandler(this.m_BtnSubmitQuery_Click);
        // 
        // groupBox3
        // 
        this.groupBox3.Controls.Add(this.label5);
        this.groupBox3.Controls.Add(this.m_TBFilterBrowse);
        this.groupBox3.Controls.Add(this.panel3);
        this.groupBox3.Controls.Add(this.m_FilterView);
        this.groupBox3.Location = new Point(6, 32);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new Size(549, 260);
        this.groupBox3.TabIndex = 3;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Additional Filter Conditions";
        // 
        // m_TBFilterBrowse
        // 
        this.m_TBFilterBrowse.Location = new Point(91, 223);
        this.m_TBFilterBrowse.Name = "m_TBFilterBrowse";
        this.m_TBFilterBrowse.Size = new Size(291, 20);
        this.m_TBFilterBrowse.TabIndex = 12;
        // 
        // panel3
        // 
        this.panel3.Controls.Add(this.m_BtnRemove);
        this.panel3.Controls.Add(this.label3);
        this.panel3.Controls.Add(this.m_BtnLoadFilter);
        this.panel3.Controls.Add(this.m_BtnSaveFilter);
        this.panel3.Controls.Add(this.m_BtnEdit);
        this.panel3.Controls.Add(this.m_BtnAdd);
        this.panel3.Dock = DockStyle.Top;
        this.panel3.Location = new Point(3, 187);
        this.panel3.Name = "panel3";
        this.panel3.Size = new Size(543, 69);
        this.panel3.TabIndex = 7;
        // 
        // m_BtnRemove
        // 
        this.m_BtnRemove.Location = new Point(464, 6);
        this.m_BtnRemove.Name = "m_BtnRemove";
        this.m_BtnRemove.Size = new Size(75, 23);
        this.m_BtnRemove.TabIndex = 4;
        this.m_BtnRemove.Text = "Remove";
        this.m_BtnRemove.UseVisualStyleBackColor = true;
        this.m_BtnRemove.Click += new EventHandler(this.m_BtnRemove_Click);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(180, 11);
        this.label3.Name = "label3";
        this.label3.Size = new Size(113, 13);
        this.label3.TabIndex = 1;
        this.label3.Text = "Insert Filter Conditions:";
        // 
        // m_BtnLoadFilter
        // 
        this.m_BtnLoadFilter.Location = new Point(383, 34);
        this.m_BtnLoadFilter.Name = "m_BtnLoadFilter";
        this.m_BtnLoadFilter.Size = new Size(75, 23);
        this.m_BtnLoadFilter.TabIndex = 10;
        this.m_BtnLoadFilter.Text = "Load Filter";
        this.m_BtnLoadFilter.UseVisualStyleBackColor = true;
        this.m_BtnLoadFilter.Click += new EventHandler(this.m_BtnLoadFilter_Click);
        // 
        // m_BtnSaveFilter
        // 
        this.m_BtnSaveFilter.Location = new Point(464, 34);
        this.m_BtnSaveFilter.Name = "m_BtnSaveFilter";
        this.m_BtnSaveFilter.Size = new Size(75, 23);
        this.m_BtnSaveFilter.TabIndex = 11;
        this.m_BtnSaveFilter.Text = "Save Filter";
        this.m_BtnSaveFilter.UseVisualStyleBackColor = true;
        this.m_BtnSaveFilter.Click += new EventHandler(this.m_BtnSaveFilter_Click);
        // 
        // m_BtnEdit
        // 
        this.m_BtnEdit.Location = new Point(383, 6);
        this.m_BtnEdit.Name = "m_BtnEdit";
        this.m_BtnEdit.Size = new Size(75, 23);
        this.m_BtnEdit.TabIndex = 3;
        this.m_BtnEdit.Text = "Edit";
        this.m_BtnEdit.UseVisualStyleBackColor = true;
        this.m_BtnEdit.Click += new EventHandler(this.m_BtnEdit_Click);
        // 
        // m_BtnAdd
        // 
        this.m_BtnAdd.Location = new Point(302, 6);
        this.m_BtnAdd.Name = "m_BtnAdd";
        this.m_BtnAdd.Size = new Size(75, 23);
        this.m_BtnAdd.TabIndex = 2;
        this.m_BtnAdd.Text = "Add";
        this.m_BtnAdd.UseVisualStyleBackColor = true;
        this.m_BtnAdd.Click += new EventHandler(this.m_BtnAdd_Click);
        // 
        // m_FilterView
        // 
        this.m_FilterView.Dock = DockStyle.Top;
        this.m_FilterView.Location = new Point(3, 16);
        this.m_FilterView.Name = "m_FilterView";
        this.m_FilterView.Size = new Size(543, 171);
        this.m_FilterView.TabIndex = 0;
        this.m_FilterView.UseCompatibleStateImageBehavior = false;
        this.m_FilterView.DoubleClick += new EventHandler(this.m_FilterView_DoubleClick);
        // 
        // m_ALLATIAGridPerGroup
        // 
        this.m_ALLATIAGridPerGroup.AllowUserToAddRows = false;
        this.m_ALLATIAGridPerGroup.AllowUserToDeleteRows = false;
        ((Control)this.m_ALLATIAGridPerGroup).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.m_ALLATIAGridPerGroup.CSV_Dir = null;
        this.m_ALLATIAGridPerGroup.CSV_DisplayFileDialog = true;
        this.m_ALLATIAGridPerGroup.CSV_File = null;
        this.m_ALLATIAGridPerGroup.CSV_NoHeaderUseTmpFile = true;
        this.m_ALLATIAGridPerGroup.DataSource = null;
        this.m_ALLATIAGridPerGroup.DisplayFilter = false;
        this.m_ALLATIAGridPerGroup.Editable = false;
        this.m_ALLATIAGridPerGroup.GridModified = false;
        this.m_ALLATIAGridPerGroup.KeyColumn = "";
        ((Control)this.m_ALLATIAGridPerGroup).Location = new Point(3, 3);
        ((Control)this.m_ALLATIAGridPerGroup).Name = "m_ALLATIAGridPerGroup";
        ((Control)this.m_ALLATIAGridPerGroup).Size = new Size(453, 319);
        ((Control)this.m_ALLATIAGridPerGroup).TabIndex = 0;
        this.m_ALLATIAGridPerGroup.TSComboColumnTemplateVisible = false;
        // 
        // m_TBGroupName
        // 
        this.m_TBGroupName.Location = new Point(79, 3);
        this.m_TBGroupName.Name = "m_TBGroupName";
        this.m_TBGroupName.Size = new Size(268, 20);
        this.m_TBGroupName.TabIndex = 1;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(3, 7);
        this.label4.Margin = new Padding(3, 7, 3, 0);
        this.label4.Name = "label4";
        this.label4.Size = new Size(70, 13);
        this.label4.TabIndex = 0;
        this.label4.Text = "Group Name:";
        // 
        // m_OpenFileDlg
        // 
        this.m_OpenFileDlg.FileName = "openFileDialog1";
        // 
        // flowLayoutPanel3
        // 
        this.flowLayoutPanel3.Controls.Add(this.label4);
        this.flowLayoutPanel3.Controls.Add(this.m_TBGroupName);
        this.flowLayoutPanel3.Dock = DockStyle.Top;
        this.flowLayoutPanel3.Location = new Point(3, 16);
        this.flowLayoutPanel3.Name = "flowLayoutPanel3";
        this.flowLayoutPanel3.Size = new Size(1021, 29);
        this.flowLayoutPanel3.TabIndex = 0;
        // 
        // groupBox4
        // 
        this.groupBox4.Controls.Add(this.m_ALLATIAGridResults);
        this.groupBox4.Controls.Add(this.flowLayoutPanel3);
        this.groupBox4.Dock = DockStyle.Fill;
        this.groupBox4.Location = new Point(0, 0);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new Size(1027, 244);
        this.groupBox4.TabIndex = 0;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = "Query Result";
        // 
        // m_ALLATIAGridResults
        // 
        this.m_ALLATIAGridResults.AllowUserToAddRows = false;
        this.m_ALLATIAGridResults.AllowUserToDeleteRows = false;
        ((Control)this.m_ALLATIAGridResults).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.m_ALLATIAGridResults.CSV_Dir = null;
        this.m_ALLATIAGridResults.CSV_DisplayFileDialog = true;
        this.m_ALLATIAGridResults.CSV_File = null;
        this.m_ALLATIAGridResults.CSV_NoHeaderUseTmpFile = true;
        this.m_ALLATIAGridResults.DataSource = null;
        this.m_ALLATIAGridResults.DisplayFilter = false;
        this.m_ALLATIAGridResults.Editable = false;
        this.m_ALLATIAGridResults.GridModified = false;
        this.m_ALLATIAGridResults.KeyColumn = "";
        ((Control)this.m_ALLATIAGridResults).Location = new Point(3, 51);
        ((Control)this.m_ALLATIAGridResults).Name = "m_ALLATIAGridResults";
        ((Control)this.m_ALLATIAGridResults).Size = new Size(1018, 183);
        ((Control)this.m_ALLATIAGridResults).TabIndex = 1;
        this.m_ALLATIAGridResults.TSComboColumnTemplateVisible = false;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.splitContainer1);
        this.panel1.Controls.Add(this.panel2);
        this.panel1.Dock = DockStyle.Fill;
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(1027, 633);
        this.panel1.TabIndex = 1;
        // 
        // splitContainer1
        // 
        this.splitContainer1.Dock = DockStyle.Fill;
        this.splitContainer1.Location = new Point(0, 0);
        this.splitContainer1.Name = "splitContainer1";
        this.splitContainer1.Orientation = Orientation.Horizontal;
        this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
        this.splitContainer1.Panel2.Controls.Add(this.groupBox4);
        this.splitContainer1.Size = new Size(1027, 596);
        this.splitContainer1.SplitterDistance = 348;
        this.splitContainer1.TabIndex = 1;
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.m_BtnCancel);
        this.panel2.Controls.Add(this.m_BtnOK);
        this.panel2.Dock = DockStyle.Bottom;
        this.panel2.Location = new Point(0, 596);
        this.panel2.Name = "panel2";
        this.panel2.Size = new Size(1027, 37);
        this.panel2.TabIndex = 0;
        // 
        // m_BtnCancel
        // 
        this.m_BtnCancel.DialogResult = DialogResult.Cancel;
        this.m_BtnCancel.Location = new Point(438, 11);
        this.m_BtnCancel.Name = "m_BtnCancel";
        this.m_BtnCancel.Size = new Size(75, 23);
        this.m_BtnCancel.TabIndex = 1;
        this.m_BtnCancel.Text = "Cancel";
        this.m_BtnCancel.UseVisualStyleBackColor = true;
        // 
        // m_BtnOK
        // 
        this.m_BtnOK.DialogResult = DialogResult.OK;
        this.m_BtnOK.Location = new Point(340, 11);
        this.m_BtnOK.Name = "m_BtnOK";
        this.m_BtnOK.Size = new Size(75, 23);
        this.m_BtnOK.TabIndex = 0;
        this.m_BtnOK.Text = "&OK";
        this.m_BtnOK.UseVisualStyleBackColor = true;
        this.m_BtnOK.Click += new EventHandler(this.m_BtnOK_Click);
        // 
        // GroupFilterDlg
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(1027, 633);
        this.Controls.Add(this.panel1);
        this.Name = "GroupFilterDlg";
        this.Text = "Group Filter";
        this.Load += new EventHandler(this.GroupFilterDlg_Load);
        this.groupBox1.ResumeLayout(false);
        this.splitContainer2.Panel1.ResumeLayout(false);
        this.splitContainer2.Panel2.ResumeLayout(false);
        this.splitContainer2.ResumeLayout(false);
        this.flowLayoutPanel1.ResumeLayout(false);
        this.flowLayoutPanel1.PerformLayout();
        this.groupBox3.ResumeLayout(false);
        this.groupBox3.PerformLayout();
        this.panel3.ResumeLayout(false);
        this.panel3.PerformLayout();
        this.flowLayoutPanel3.ResumeLayout(false);
        this.flowLayoutPanel3.PerformLayout();
        this.groupBox4.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        this.splitContainer1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);
    }

}
}
