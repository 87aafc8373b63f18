using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Data;

using ALLATIA;
using ALLATIA.Util;

namespace SyleRa.Grid_Stuff
{
	/// <summary>
	/// Saves named column layouts for grids and restores them. Every change is written at once to
	/// one shared file in the ALLATIA config folder. Layouts are grouped into DataSets by
	/// dataSetName, and each DataTable in a set is one named layout with one row per grid column.
	/// </summary>
	public class ColumnPersist
	{
		public delegate void ConfigurationDeletedDelegate();

		// config column for data tables
		static string COL_NAME = "COL_NAME";
		static string COL_VISIBLE = "COL_VISIBLE";
		static string COL_ORDER = "COL_ORDER";
		static string COL_WIDTH = "COL_WIDTH";
		/// <summary>
		/// Name prefix of the extra row that records the frozen column, as "SpecialFreezeCol:" +
		/// column name. UpdateGrid splits this at ':', so the column name after the prefix is
		/// expected to hold no further colon.
		/// </summary>
		static string SPECIAL_FREEZE = "SpecialFreezeCol:";

		// write to INI file to persist active defultConfig
		[System.Runtime.InteropServices.DllImport("Kernel32.dll")]
		public extern static void GetPrivateProfileString(System.Text.StringBuilder appName, System.Text.StringBuilder keyName, 
			System.Text.StringBuilder defaultVal, System.Text.StringBuilder returnedString, int size, System.Text.StringBuilder fileName);
		[System.Runtime.InteropServices.DllImport("Kernel32.dll")]
		public extern static void WritePrivateProfileString(System.Text.StringBuilder appName, System.Text.StringBuilder keyName,
			System.Text.StringBuilder value, System.Text.StringBuilder fileName);

		// column configurations - list of named data sets (tables)
		private List<DataSet> m_DataSets = new List<DataSet>();
		public ConfigurationDeletedDelegate ConfigurationDeleted;
		private DataTable defaultConfiguration;
		// true when the last WriteXMLInfo call did not finish writing the file
		private bool m_WriteFailed;

		/// <summary>
		/// Returns the layout table of that name, adding it to the DataSet if it is absent. Tables
		/// read from an older file may lack the width column, so it is added before GridToDataTable
		/// writes widths into it.
		/// </summary>
		private DataTable DefineTable( DataSet ds, string tableName){
			DataTable dt = ds.Tables[tableName];
		
			if ( dt != null){ // table exists already
				// is this a new version of this configuration that hasn't been saved yet?
				if ( !dt.Columns.Contains(COL_WIDTH) ){
					dt.Columns.Add(COL_WIDTH, typeof(int));	
				}
				return dt;
			}

			// create a new data table configuration
			dt = GetNewConfiguration(tableName);
			ds.Tables.Add(dt);
			return dt;
		}

		/// <summary>
		/// Creates an empty layout table with the four columns every layout row holds: name,
		/// visibility, display order and width.
		/// </summary>
		private static DataTable GetNewConfiguration(string tableName)
		{
			DataTable dt = new DataTable(tableName) 
			{
				Columns = {
					{ COL_NAME, typeof(string) },
					{ COL_VISIBLE, typeof(bool) },
					{ COL_ORDER, typeof(int) },
					{ COL_WIDTH, typeof(int) }
				}
			};
			return dt;
		}

		// add table...
		public void PersistGrid( DataGridView dgv, string dataSetName, string tableName )
		{
			if (tableName == null || tableName == ""){
				return;
			}

			DataSet ds = null;
			foreach (DataSet d in m_DataSets){
				if (d.DataSetName == dataSetName ){
					ds = d;
					break;
				}
			}


			if ( ds == null){  // create the gridSet
				if (dataSetName == ""){ 
					dataSetName = "default"; 
				}
				ds = new DataSet(dataSetName);
				m_DataSets.Add(ds);
			}


			// reunite table
			DataTable dt = DefineTable(ds, tableName);

			// set the new table values
			GridToDataTable(dgv, dt);
		
			// persist
			WriteXMLInfo();			
		}	

		// we want to delete it
		public void DeleteConfiguration(DataGridView dgv, string dataSetName, string tableName)
		{
			if (tableName == null || tableName == ""){
				return;
			}

			DataSet ds = null;
			foreach (DataSet d in m_DataSets){
				if (d.DataSetName == dataSetName ){
					ds = d;
					break;
				}
			}

			if ( ds == null){  // create the gridSet
				if (dataSetName == ""){ 
					dataSetName = "default"; 
				}
				ds = new DataSet(dataSetName);
				m_DataSets.Add(ds);
			}

			// reunite table
			DataTable dt = ds.Tables[tableName];

			// remove
			if ( dt != null && ds.Tables.CanRemove(dt) ){
				ds.Tables.Remove(dt);
			}
				
			// persist
			WriteXMLInfo();

			if (ConfigurationDeleted != null)
			{
				ConfigurationDeleted();
			}
		}

		/// <summary>
		/// Returns the frozen column with the highest DisplayIndex. Freezing that one column in
		/// WinForms also freezes every column displayed to its left, so one name is enough to
		/// restore the whole frozen block. Returns "" when nothing is frozen.
		/// </summary>
		private string FindFrozenColumnName( DataGridView dgv )
		{
			string colName = "";

			int maxOrder = -1;
			foreach (DataGridViewColumn column in dgv.Columns){
				// is frozen
				if (column.Frozen && maxOrder < column.DisplayIndex ){
					colName = column.Name;
					maxOrder = column.DisplayIndex;
				}
			}
		
			return colName;
		}

		// data_table stuff...
		private void GridToDataTable( DataGridView dgv, DataTable dt)
		{
			dt.Clear();
			string frozenColName = FindFrozenColumnName(dgv);
			if ( frozenColName != "") {
				DataRow dr = dt.NewRow();
				dr[COL_NAME] = SPECIAL_FREEZE + frozenColName;
				dr[COL_VISIBLE] = false;
				dr[COL_ORDER] = 0;
				dr[COL_WIDTH] = 100;
				dt.Rows.Add(dr);
			}

			foreach (DataGridViewColumn column in dgv.Columns){
				DataRow dr = dt.NewRow();
				dr[COL_NAME] = column.Name;
				dr[COL_VISIBLE] = column.Visible;
				dr[COL_ORDER] = column.DisplayIndex;
				dr[COL_WIDTH] = column.Width;
				dt.Rows.Add(dr);
			}		
		}

		#region XML Support { WriteXMLInfo, ReadXMLInfo }

		// write all column templates to the global configuration file
		private void  WriteXMLInfo()
		{
			try
			{
				m_WriteFailed = true;
				string filePath = DataPath.GetALLATIAConfigDir();
				filePath += @"project.gridcols.xml";
				StreamWriter writer = new System.IO.StreamWriter(filePath);

				writer.Write("<COLUMN_TEMPLATES>");
				foreach (DataSet d in m_DataSets){
					string strXML = d.GetXml();
					if ( strXML != ""){
						writer.Write(strXML);
					}
				}

				writer.Write("</COLUMN_TEMPLATES>");
				writer.Close();
				m_WriteFailed = false;

				// Grants Everyone full control so other Windows accounts on the machine can
				// rewrite the shared file.
				FileSecurity fileSecurity = File.GetAccessControl(filePath);
				SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
				fileSecurity.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));	
				File.SetAccessControl(filePath, fileSecurity);
			}
			catch(UnauthorizedAccessException e)
			{
				MessageBox.Show( e.Message, "Error Writing Columns", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			catch(Exception e)
			{
				MessageBox.Show( e.Message, "Error Writing Columns", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Rereads the file first, so the returned names reflect what is on disk, not this
		/// instance's earlier state. Returns an empty list for an unknown set.
		/// </summary>
		public List<string> GetNames(string dataSetName)
		{
			ReadXMLInfo();

			List<string> names = new List<string>();

			foreach (DataSet d in m_DataSets){
				if (d.DataSetName == dataSetName ){
					foreach (DataTable dt in d.Tables){
						names.Add(dt.TableName);
					}
					break;
				}
			}

			return names;
		}

		/// <summary>
		/// Replaces m_DataSets with the file contents. A project-local file, if present, is merged
		/// in first; the merge already fills m_DataSets, so reading stops there when it succeeds.
		/// </summary>
		private void ReadXMLInfo()
		{
			try
			{
				if (MoveProjFileToGlobalConfig()) return;

				string filePath = DataPath.GetALLATIAConfigDir();
				filePath += @"project.gridcols.xml";

				// test to see that file exists
				if (!File.Exists(filePath)){
					return;
				}

				// ok some file exists...read it.
				StreamReader reader= new System.IO.StreamReader(filePath);
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.IgnoreComments = true;
				settings.IgnoreWhitespace = true;
				XmlReader xmlReader = XmlReader.Create(reader, settings);
				xmlReader.Read();
				XmlDocument xmlDocument = new XmlDocument();
				XmlNode node = xmlDocument.ReadNode(xmlReader);

				// now we have the root, read in the children
				// ( xl elements )
				m_DataSets.Clear();	// remove all previous elements
				foreach(XmlNode nd in node.ChildNodes)
				{
					// open a reader
					StringReader strReader = new StringReader( nd.OuterXml );
					DataSet ds = new DataSet();
					// With InferSchema, each child element becomes a DataSet named after that
					// element, which is how set names survive the round trip. Column types are
					// inferred, which is why UpdateGrid parses values from their string form.
					ds.ReadXml( strReader, XmlReadMode.InferSchema );
					m_DataSets.Add( ds );
					strReader.Close();
				}

				reader.Close();
			}
			catch (FileNotFoundException )
			{
				return;	// ignore, no error, no file, no data, no try
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace, "Unable to read column configuration file.");
			}
		}
		#endregion

		#region Grid Support { UpdateGrid }


		/// <summary>
		/// Gets the table from the stored config sets by name.
		/// </summary>
		/// <param name="dataSetName">Name of the data set.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <returns>DataTable : null is returned for no matches.</returns>
		private DataTable GetDataTable( string dataSetName, string tableName )
		{

			// explode the structure, looking for the user column template
			foreach (DataSet d in m_DataSets){
				if (d.DataSetName == dataSetName ){
					foreach (DataTable dt in d.Tables){
						if (dt.TableName == tableName ){
							return dt;
						}
					}
					break;
				}
			}

			return null;
		}
		private void ResetFrozenColumns( DataGridView dgv )
		{
			foreach(DataGridViewColumn column in dgv.Columns)
			{
				column.Frozen = false;
			}
		}

		/// <summary>
		/// reset the datagrid columns
		/// by initializing them all to true ... and
		/// ordering the DisplayIndex to their Index; not tags exist
		/// because that is how hidden columns are kept
		/// </summary>
		/// <param name="dgv">dgv</param>
		public void ResetGrid( DataGridView dgv)
		{
			if (defaultConfiguration != null)
			{
				UpdateGrid(defaultConfiguration, dgv);
			}
			else
			{
				ResetFrozenColumns(dgv);
				foreach(DataGridViewColumn column in dgv.Columns)
				{
					if (column.Tag == null || !column.Tag.ToString().Contains("NOT_AVAILABLE"))
					{
						column.Visible = true;
					}
				}
			}

			dgv.Update();
		}

		/// <summary>
		/// Captures the grid's current layout as the one ResetGrid returns to. It is kept in memory
		/// only and never written to the file.
		/// </summary>
		public void SetDefaultConfiguration( DataGridView dgv)
		{
			defaultConfiguration = GetNewConfiguration("default");		
			GridToDataTable(dgv, defaultConfiguration);
		}

		/// <summary>
		/// Updates the grid.
		/// </summary>
		/// <param name="dt">DataTable</param>
		/// <param name="dgv">DataGridView</param>
		/// <returns>true on success</returns>
		private bool UpdateGrid( DataTable dt, DataGridView dgv )
		{
			//reset for the new values
			bool bSuccess = true;
			try
			{
				// initialize
				string name = "";
				ResetFrozenColumns(dgv);

				// sort data columns
				SortedDictionary<int, string> sortNamesDict = new SortedDictionary<int, string>();


				// make all the proper columns visible
				foreach (DataRow dr in dt.Rows){
					string colName = dr[COL_NAME].ToString();
					if (colName.StartsWith(SPECIAL_FREEZE)){
						char[] specialFreezeDelimeter = {':'};
						string[] specialCols = colName.Split(specialFreezeDelimeter);
						name = specialCols[1];
					}
					else {
						DataGridViewColumn column = dgv.Columns[colName];
						if (column != null) {
							if (column.Tag == null || !column.Tag.ToString().Contains("NOT_AVAILABLE"))
							{
								// set visibility --
								column.Visible = bool.Parse( dr[COL_VISIBLE].ToString() );
							}

							// sort them by the display order
							string columnOrder = dr[COL_ORDER].ToString();
							int columnIndex = int.Parse( columnOrder );
							// Keyed by saved display order; if two rows share an order, the later
							// row replaces the earlier one and that column is then placed with the
							// unlisted columns.
							sortNamesDict[columnIndex] = colName;

							// set their column widths
							if ( dr.Table.Columns.Contains(COL_WIDTH)){
								DataGridViewColumn tblColumn = column;
								if (tblColumn != null) {
									tblColumn.Width = int.Parse( dr[COL_WIDTH].ToString() );
								}
							}
						}
					}
				}

				// put the names list from sorted into a list
				List<string> tableNames = new List<string>(sortNamesDict.Count);
				foreach( KeyValuePair<int, string> pair in sortNamesDict )
				{
					tableNames.Add(pair.Value);
				}

				// add any columns that are not part of this template
				foreach (DataGridViewColumn column in dgv.Columns){
					string tableName = column.Name;
					if (!tableNames.Contains(tableName)){

						tableNames.Insert(column.Index, tableName);
					}
				}

				// move the columns to match the datatable
				int index = 0;
				// DisplayIndex values are assigned 0, 1, 2, … in list order. For example, saved
				// orders {2: "B", 0: "A"} plus an unlisted "C" at index 1 give A=0, C=1, B=2.
				foreach (string colName in tableNames){
					DataGridViewColumn gridCol = dgv.Columns[colName];
					gridCol.DisplayIndex = index++;
				}

				// finally...force an update.
				dgv.Update();

				// set the frozen one here...
				if ( name != "" && dgv.Columns[name] != null) {
					dgv.Columns[name].Frozen = true;
				}
			}
			catch (Exception) 
			{
				bSuccess = false;
			}

			return bSuccess;
		}

		/// <summary>
		/// Updates the grid.
		/// </summary>
		/// <param name="dataSetName">string.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="dgv">DataGridView.</param>
		public void UpdateGrid( string dataSetName, string tableName, DataGridView dgv )
		{
			DataTable dt = GetDataTable( dataSetName, tableName );

			if (dt == null){
				return;
			}


			bool bSuccess = UpdateGrid( dt, dgv );
			if (!bSuccess)
			{
				MessageBox.Show("There was an error loading column preferences \"" + tableName + "\". The preferences will be deleted.");
				DeleteConfiguration(dgv, dataSetName, tableName);
				return;
			}

			SetDefaultName(dataSetName, tableName);
		}

		/// <summary>
		/// Reads the frozen column name from the marker row, which GridToDataTable always puts
		/// first. Returns "" for an unknown layout or one without a frozen column.
		/// </summary>
		public string FindFrozenColumnName(string dataSetName, string tableName)
		{
			string name = "";

			DataTable dt = GetDataTable( dataSetName, tableName );

			if (dt == null){
				return name;
			}

			string colName = dt.Rows[0][ COL_NAME ].ToString();
			if (colName.StartsWith(SPECIAL_FREEZE)){
				char[] specialFreezeDelimeter = {':'};
				string[] specialCols = colName.Split(specialFreezeDelimeter);
				if (specialCols.Length > 1) {
					name = specialCols[1];
				}
			}

			return name;

		}

		#endregion

        #region persist the default id to the INI file, used to persist which configuration
        // we are using between uses

		public string GetSetDefaultValue( bool bRead, string type, string value)
		{
			System.Text.StringBuilder appName = new System.Text.StringBuilder();
			appName.Append("RFSystemsGrid");
			System.Text.StringBuilder keyName = new StringBuilder();

			// try to pull out the dir name
			string projDir = DataPath.GetProjectDir();
			if (projDir == null ||projDir.Length == 0 ){ return ""; };

			// The trailing separator is removed first so the last path segment is the folder name
			// rather than empty.
			if (projDir[projDir.Length - 1] == '\\'){
				projDir = projDir.Remove(projDir.Length - 1);
			}

			int lastIndex = projDir.LastIndexOf('\\');
			if ( lastIndex == -1) lastIndex = projDir.LastIndexOf('/');
			if ( lastIndex >= 0){
				projDir = projDir.Remove(0, lastIndex + 1);
			}

			keyName.Append (type.ToUpper() + "-" + projDir);


			System.Text.StringBuilder defaultVal = new System.Text.StringBuilder();
			// Returned when the key is absent.
			defaultVal.Append("<New...>");

			System.Text.StringBuilder returnVal = new System.Text.StringBuilder();
			returnVal.Length = 255 ;

			System.Text.StringBuilder fileStr = new System.Text.StringBuilder();
			fileStr.Append(DataPath.GetALLATIAConfigDir() + "ALLATIA.INI");

			if (bRead)
			{
				GetPrivateProfileString( appName , keyName , defaultVal , returnVal , 255 , fileStr );

				return returnVal.ToString(); 
			}
			else
			{
				System.Text.StringBuilder setValue = new System.Text.StringBuilder();
				setValue.Append (value);
				WritePrivateProfileString( appName , keyName , setValue , fileStr );
				return "";
			}
			
		}  
		
		public string GetDefaultName(string type)
		{
			return GetSetDefaultValue(true, type, "");
		}

		public void SetDefaultName(string type, string value)
		{
			GetSetDefaultValue(false, type, value);
		}
	
		/// <summary>
		/// Merges a legacy project.gridcols.xml from the project folder into the shared config file
		/// and then deletes the project copy. Returns true only when that happened; it returns
		/// false when there is no project file or the merge threw.
		/// </summary>
		private bool MoveProjFileToGlobalConfig()
		{
			m_DataSets.Clear();
			string globalConfigFilePath = DataPath.GetProjectDir();
			globalConfigFilePath += @"project.gridcols.xml";

			string globalToGlobalConfigFilePath = DataPath.GetALLATIAConfigDir();
			globalToGlobalConfigFilePath += @"project.gridcols.xml";

			if (!File.Exists(globalConfigFilePath)){
				return false;
			}

			try
			{
				List<DataSet> projectDataSets = ReadXMLDataSets(globalConfigFilePath);

				if (File.Exists(globalToGlobalConfigFilePath))
				{
					m_DataSets = ReadXMLDataSets(globalToGlobalConfigFilePath);
				}

				Dictionary<string, List<string>> dataSetName2TableNamesHash = new Dictionary<string, List<string>>();
				foreach (DataSet d in m_DataSets)
				{
					List<string> tableNames = new List<string>();

					foreach (DataTable t in d.Tables)
					{
						tableNames.Add(t.TableName);
					}

					dataSetName2TableNamesHash.Add(d.DataSetName, tableNames);
				}

				// The counter is shared across all sets, so clashing names get distinct suffixes,
				// for example "Layout" becomes "Layout_1" and the next clash "Layout_2". Existing
				// names are taken from before the merge, so a renamed table is not checked against
				// other imported names.
				int i = 1;
				foreach (DataSet projectDataSet in projectDataSets)
				{
					if (dataSetName2TableNamesHash.ContainsKey(projectDataSet.DataSetName))
					{
						List<string> existingTableNames = dataSetName2TableNamesHash[projectDataSet.DataSetName];
						
						foreach (DataSet d in m_DataSets)
						{
							if (d.DataSetName == projectDataSet.DataSetName)
							{
								foreach (DataTable projectTable in projectDataSet.Tables)
								{
									if (existingTableNames.Contains(projectTable.TableName))
									{
										projectTable.TableName += "_" + i++.ToString();
									}

									// A copy is added because a DataTable can belong to only one
									// DataSet at a time, and projectTable still belongs to
									// projectDataSet.
									d.Tables.Add(projectTable.Copy());	
								}

								break;
							}
						}
					}
					else
					{
						m_DataSets.Add( projectDataSet );
					}
				}

				WriteXMLInfo();
				if (m_WriteFailed)
				{
					return false;
				}

				// The project file is deleted only after the merged result has been written, so an
				// exception before this point leaves it for the next attempt.
				File.Delete(globalConfigFilePath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, "Unable to transfer project configuration file " + globalConfigFilePath + " to global configuration file " + globalToGlobalConfigFilePath + ".");
				return false;
			}
			
		
			

			return true;
		}


		/// <summary>
		/// Parses a file written by WriteXMLInfo: it skips to the root element and turns each child
		/// into its own DataSet. Exceptions propagate to the caller.
		/// </summary>
		private List<DataSet> ReadXMLDataSets(string fileName)	
		{
			List<DataSet> dataSets = new List<DataSet>();

			StreamReader reader = new System.IO.StreamReader(fileName);
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = true;
			XmlReader xmlReader = XmlReader.Create(reader, settings);
			xmlReader.Read();
			XmlDocument xmlDocument= new XmlDocument();
			XmlNode node = xmlDocument.ReadNode(xmlReader);

			// now we have the root, read in the children
			// ( xl elements )
			foreach(XmlNode nd in node.ChildNodes)
			{
				// open a reader
				StringReader strReader = new StringReader( nd.OuterXml );
				DataSet ds = new DataSet();
				ds.ReadXml( strReader, XmlReadMode.InferSchema );
				dataSets.Add( ds );
				strReader.Close();
			}

			reader.Close();

			return dataSets;

		}

		#endregion
	}
}
