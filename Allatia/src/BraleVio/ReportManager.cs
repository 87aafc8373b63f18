using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BraleVio
{
	/* This class is required due to it being a Two-way proxy in the C#/C++ create report sidebar
	 * It acts as a data storage for ball park information that the managed c# code can pass between the PrintPreview windows and the report settings dialog */
	public class ReportManager
	{
		// A sorted map container filled with a selected list of objects defined in classExportSettings as ReportObjects that will represent what will be displayed in the report
		private SortedDictionary<string, Object> map;

		/// <summary>
		/// The getter returns the stored dictionary itself, so every caller edits one shared
		/// instance; it stays null until a caller assigns one.
		/// </summary>
		public SortedDictionary<string, Object> Map
		{
			get { return map; }
			set { map = value; }
		}
		// Holder for the selected objects from the above share map conatiner that contain only those objects that wil be shown in the report.
		private LinkedList<Object> selectedObjectList;

		public LinkedList<Object> SelectedObjectList
		{
			get { return selectedObjectList; }
			set { selectedObjectList = value; }
		}

		// A temporary container used to keep track of the order of the columns choses, used on the column order panel and reorderd by up and down buttons.
		private LinkedList<Object> columnOrderList;

		/// <summary>
		/// Shared the same way as Map: reordering this list through the getter changes the order
		/// every holder of the reference sees.
		/// </summary>
		public LinkedList<Object> ColumnOrderList
		{
			get { return columnOrderList; }
			set { columnOrderList = value; }
		}
	}
}
