/*
 * Wraps a BindingList for grid binding and adds text filtering, property sorting and change
 * tracking. A separate original list holds every row. The visible Items are refilled from it
 * whenever a filter is set or removed, and inserts and removes made through the binding list are
 * copied into it. Removed rows that were not newly added are kept in DeletedItems. Base objects
 * are marked Added when created and Deleted when removed. New rows get values from an optional
 * delegate first and then template data from SpecialData.
 */
namespace SyleRa.Grid_Stuff
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Dynamic.Core;
	using System.Reflection;


	#endregion

	public class SortableBindList<T> : BindingList<T>, IBindingListView, ISortableBindList
	{
		public string SpecialData { get { return m_SpecialData; } set { m_SpecialData = value; } }
		private string m_SpecialData = "";

		public delegate void DefaultNewObjectDelegate(T obj);
		/// <summary>
		/// Optional callback run on each new object in OnAddingNew, before the object is marked
		/// Added and before template data is applied.
		/// </summary>
		public DefaultNewObjectDelegate GetDefaultValuesForNewObject;

		public bool NewObjectValuesHandledByDelegate()
		{
			return (null != GetDefaultValuesForNewObject);
		}
	
		/// <summary>
		/// Holds every row whatever the filter, while Items shows only the filtered subset. Sorting
		/// reorders Items but not this list, so removing a filter brings back insertion order.
		/// </summary>
		private List<T> m_OrigList = new List<T>();
		public List<T> OriginalList
		{
			get { return m_OrigList; }
		}
		private List<T> m_DeletedList = new List<T>();
		public List<T> DeletedItems
		{
			get { return m_DeletedList; }
		}
		private string m_Filter = "";
		/// <summary>
		/// Set while FillList rewrites Items, so InsertItem does not copy those rows into the
		/// original list.
		/// </summary>
		private bool m_Filtering = false;
		private bool m_bIsFiltered = false;

		public SortableBindList()
		{
			AllowEdit = true;
			AllowNew = true;
			AllowRemove = true;
			RaiseListChangedEvents = true;
		}

		public string Filter
		{
			get { return m_Filter; }
			set
			{
				// Stored before DoFilter runs because DoFilter reads the clauses back through the
				// Filter property.
				m_Filter = value;
				// Restore to original list
				if((null == value) || ("" == value))
				{
					RemoveFilter();
					return;
				}
				// Use the dynamic link library to process the filter
				DoFilter();
			}
		}

		public bool SupportsFiltering
		{
			get { return true; }
		}

		public void RemoveFilter()
		{
			m_bIsFiltered = false;
			FillList(m_OrigList);
		}
		public bool IsFiltered()
		{
			return m_bIsFiltered;
		}
		private void FillList(List<T> theList)
		{
			m_Filtering = true; // suspend recording in the original list
			// Clear the list
			for(int i = Items.Count - 1; i >= 0; i--)
			{
				Items.RemoveAt(i);
			}
			// Refill the list
			foreach(T item in theList)
			{
				Items.Add(item);
			}
			m_Filtering = false;
			// Direct edits to Items raise no per-row ListChanged events, so one Reset tells bound
			// grids to reload.
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}
		/// <summary>
		/// Splits Filter on " or ", turns each clause into a Dynamic LINQ predicate against the
		/// original list, and shows the union of the matches. Example: "name = foo bar or size &gt;
		/// 3" becomes Name="foo bar" OR Size&gt;3 when Size is a non-string property, so its value
		/// has no quotes. Only the lowercase separator " or " splits clauses.
		/// </summary>
		private void DoFilter()
		{
			m_bIsFiltered = true;
			List<T> items = m_OrigList;

			// This query runs against the original list, not the rows shown now, so a new filter
			// replaces the previous one rather than narrowing its result.
			if((null == items) || (0 == items.Count()))
			{
				RemoveFilter();
			}

			IQueryable<T> queryableData = items.AsQueryable<T>();

			// Chunk the filtering clauses into groups of 100
			List<T> allResults = new List<T>();
			int count = 0;
			string[] separator = new string[] { " or " };
			string[] clauses = Filter.Split(separator, StringSplitOptions.None);
			char[] chars = new char[] { '>', '<', '=' };
			char[] seperators = new char[] { ' ' };
			string curCol = "";
			Type colType = null;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int total = clauses.Count();
			foreach(string clause in clauses)
			{
				count++;

				// Find the first comparision operator
				int pos = (clause).IndexOfAny(chars);
				if(pos < 0)
				{
					// Search for a ListContains criteria
					pos = (clause).IndexOf("contains");
					if(pos < 0)
					{
						continue;
					}
				}
				// Extract "column"
				string column = clause.Substring(0, pos);
				column = column.Replace(" ", "");
				// Extract "criteria"
				string criteria = column + " " + clause.Substring(pos); // concatenate with column name (above)
				// The criteria are split on spaces into column, operator and value. Tokens past
				// the third are joined back into the value, so "name = foo bar" yields name, = and
				// "foo bar".
				string[] arrayCriteria = criteria.Split(seperators);
				if(3 < arrayCriteria.Length)
				{ // add everything to the end to the 3rd row
					for(int i = 3; i < arrayCriteria.Length; i++)
					{ // concatenate the strings with a space
						string[] tmpStr = arrayCriteria;
						tmpStr[2] = (tmpStr[2] + " " + arrayCriteria[i]);
					}
				}
				// The first letter is uppercased to match the property name, so "name" becomes
				// "Name". The property type is found by reflection on the first row and cached
				// while consecutive clauses name the same column. A clause whose column has no
				// such public property is skipped.
				string colName = arrayCriteria[0][0].ToString().ToUpper() + arrayCriteria[0].Substring(1);
				if(colName != curCol)
				{
					// Determine the "type" of the member
					if((null == items) || (0 == items.Count()) || (null == items[0]))
					{
						continue;
					}
					PropertyInfo md = items[0].GetType().GetProperty(colName);
					if(null == md)
					{
						continue;
					}
					curCol = colName;
					colType = md.PropertyType;
				}
				// "contains" is matched case-insensitively and is allowed only on string columns.
				// Other column types get their value written into the expression without quotes.
				bool bListContains = (0 == String.Compare(arrayCriteria[1], "contains", true));
				string quote = "\"";
				if(colType != typeof(System.String))
				{
					if(bListContains)
					{
						System.Windows.Forms.MessageBox.Show("The keyword 'contains' can only be used for strings.");
						continue;
					}
					// if it is not a string, remove the quotes
					quote = "";
				}
				if(0 < sb.Length)
				{
					sb.Append(" OR ");
				}
				if(bListContains)
				{
					sb.Append(colName + ".Contains(" + quote + arrayCriteria[2] + quote + ")");
				}
				else
				{
					sb.Append(colName + arrayCriteria[1] + quote + arrayCriteria[2] + quote);
				}
				// Execute this chunk, if total is reached
				if((100 == count % 101) || (total <= count))
				{
					IQueryable<T> results = queryableData.Where(sb.ToString());
					if(0 == allResults.Count)
					{
						allResults.AddRange(results);
					}
					else
					{
						foreach(T item in results)
						{
							if(!allResults.Contains(item))
							{
								allResults.Add(item);
							}
						}
					}
					// clear the criteria bean
					sb.Length = 0;
				}
			}
			// The last chunk is still pending when the clauses at the end were skipped
			if(0 < sb.Length)
			{
				foreach(T item in queryableData.Where(sb.ToString()))
				{
					if(!allResults.Contains(item))
					{
						allResults.Add(item);
					}
				}
			}

			// Clear the list
			FillList(allResults);
		}

		#region Sortable BindingList

		public event EventHandler BeginSort;
		public event EventHandler EndSort;

		private bool m_AllowSort = true;
		public bool AllowSort
		{
			get { return m_AllowSort; }
			set { m_AllowSort = value; }
		}

		protected override bool SupportsSortingCore
		{
			get { return m_AllowSort; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get
			{
				return listSortDirection;
			}
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get
			{
				return sortProperty;
			}
		}

		public ListSortDescriptionCollection SortDescriptions
		{
			get { return null; }
		}

		public bool SupportsAdvancedSorting
		{
			get { return false; }
		}
		public void DoSort(PropertyDescriptor property, ListSortDirection direction)
		{
			this.ApplySortCore(property, direction);
		}

		public void ApplySort(ListSortDescriptionCollection lsdc)
		{
		}
		bool _isSorted;
		ListSortDirection listSortDirection;
		PropertyDescriptor sortProperty;

		/// <summary>
		/// Raises BeginSort, sorts Items in place with a PropertyComparer for the given property
		/// and direction, then raises EndSort and a Reset. The cast works for the List&lt;T&gt;
		/// that BindingList's parameterless constructor creates. Any other backing list leaves the
		/// rows unsorted and IsSorted false.
		/// </summary>
		protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
		{
			// Raise event
			if(null != BeginSort)
			{
				EventArgs args = new EventArgs();
				BeginSort(this, args);
			}
			_isSorted = true;
			this.sortProperty = property;
			this.listSortDirection = direction;
			List<T> items = Items as List<T>;
			if(null != items)
			{
				PropertyComparer<T> pc = new PropertyComparer<T>(property, direction);
				items.Sort(pc);
				_isSorted = true;
			}
			else
				_isSorted = false;
			// Raise event
			if(null != EndSort)
			{
				EventArgs args = new EventArgs();
				EndSort(this, args);
			}
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override bool IsSortedCore
		{
			get { return _isSorted; }
		}

		/// <summary>
		/// Only clears the flag, so the current row order stays as it is.
		/// </summary>
		protected override void RemoveSortCore()
		{
			_isSorted = false;
		}
		#endregion
		#region AddingNew
		/// <summary>
		/// T needs a public parameterless constructor, since Activator.CreateInstance builds each
		/// new row. Values from the delegate are set first, so template data from SpecialData
		/// applied below can overwrite them.
		/// </summary>
		protected override void OnAddingNew(AddingNewEventArgs e)
		{
			T defaultValue = System.Activator.CreateInstance<T>();
			if(null != GetDefaultValuesForNewObject)
			{
				GetDefaultValuesForNewObject(defaultValue);
			}
			e.NewObject = defaultValue;
			ALLATIA.Core.ALLATIABaseObject pALLATIABase = e.NewObject as ALLATIA.Core.ALLATIABaseObject;
			if(null != pALLATIABase)
			{
				pALLATIABase.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Added;
			}
			// Check for Templates/Special Data Content
			ALLATIA.Core.Flattened.CPEInfoFlattened cpeF = e.NewObject as ALLATIA.Core.Flattened.CPEInfoFlattened;
			if(null != cpeF)
			{
				cpeF.SetDataFromTemplateXML(m_SpecialData);
			}
			ALLATIA.Core.Flattened.SiteInfoFlattened siteF = e.NewObject as ALLATIA.Core.Flattened.SiteInfoFlattened;
			if(null != siteF)
			{
                siteF.SetDataFromTemplateXML(m_SpecialData, null);
			}
			ALLATIA.Core.Flattened.SectorInfoFlattened sectorF = e.NewObject as ALLATIA.Core.Flattened.SectorInfoFlattened;
			if(null != sectorF)
			{
				sectorF.SetDataFromTemplateXML(m_SpecialData);
			}
			ALLATIA.Core.Flattened.LinkInfoFlattened linkF = e.NewObject as ALLATIA.Core.Flattened.LinkInfoFlattened;
			if(null != linkF)
			{
				// Link rows come in pairs. With an even visible Count the new row is the FIRST
				// end; with an odd Count it is the SECOND and copies the parent site name from the
				// last row. Example: with 3 rows the new link is SECOND and takes NameOfParentSite
				// from row 2.
				if(0 == this.Count % 2)  // Either 0 or Even
				{
					linkF.SetDataFromTemplateXML(m_SpecialData, ALLATIA.Core.Flattened.LinkInfoFlattened.LinkDirType.FIRST);
				}
				else
				{  // Odd
					linkF.SetDataFromTemplateXML(m_SpecialData, ALLATIA.Core.Flattened.LinkInfoFlattened.LinkDirType.SECOND);
					// In case we have multiple pairs of end-points for same site...
					ALLATIA.Core.Flattened.LinkInfoFlattened prevLink = this[this.Count - 1] as ALLATIA.Core.Flattened.LinkInfoFlattened;
					if(null != prevLink)
					{
						linkF.NameOfParentSite = prevLink.NameOfParentSite;
					}
				}
			}

			base.OnAddingNew(e);
		}
		#endregion
		protected override void OnListChanged(ListChangedEventArgs e)
		{
			base.OnListChanged (e);
		}
		protected override void InsertItem(int index, T item)
		{
			// The row is copied into the original list at the same index unless FillList is
			// rebuilding Items.
			base.InsertItem(index, item);
			if(!m_Filtering)
			{
				this.m_OrigList.Insert(index, item);
			}
		}
		protected override void RemoveItem(int index)
		{
			// Base objects still in state Added are not recorded in DeletedItems. Any other base
			// object is recorded, and every base object is marked Deleted.
			ALLATIA.Core.ALLATIABaseObject pObj = this[index] as ALLATIA.Core.ALLATIABaseObject;
			if(null != pObj)
			{
				if(ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Added != pObj.ObjectState)
				{
					m_DeletedList.Add(this[index]);
				}
				pObj.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Deleted;
			}
			// Runs before the base call because this[index] must still refer to the row being
			// removed. The row is removed from the original list by equality.
			this.m_OrigList.Remove(this[index]);
			base.RemoveItem(index);
		}
		/// <summary>
		/// Call before many removals and pair it with EndLargeDelete. In between no ListChanged
		/// events are raised, and EndLargeDelete sends one Reset so the grid refreshes once.
		/// </summary>
		public void BeginLargeDelete()
		{
			this.RaiseListChangedEvents = false;
		}
		public void EndLargeDelete()
		{
			this.RaiseListChangedEvents = true;
			ListChangedEventArgs e = new ListChangedEventArgs(ListChangedType.Reset, -1);
			// Force refresh of DatagridView
			OnListChanged(e);
		}
		/// <summary>
		/// Reads the named property of each row by reflection, from the original list or from the
		/// visible rows. A row that lacks the property or holds null adds nothing, so the result
		/// can be shorter than the list.
		/// </summary>
		public List<string> GetValuesForColumn(string colName, bool bUseUnfilteredList)
		{
			List<string> strList = new List<string>();
			IList<T> theList = bUseUnfilteredList ? m_OrigList : this.Items;
			foreach(T obj in theList)
			{
				object oInfo = (object)obj;
				Type t = oInfo.GetType();
				PropertyInfo info = t.GetProperty(colName);
				if(null != info)
				{
					object val = info.GetValue(oInfo, null);
					if(null != val)
					{
						strList.Add(val.ToString());
					}
				}
			}
			return strList;
		}
		public object GetRow(int rowIndex)
		{
			// Indexes the original list, not the visible rows. An index at or past Count gives
			// null; for example, index 5 with 5 rows.
			if(rowIndex + 1 > m_OrigList.Count)
			{
				return null;
			}
			return m_OrigList[rowIndex];
		}
		public object GetFilteredRow(int rowIndex)
		{
			if(rowIndex + 1 > this.Items.Count)
			{
				return null;
			}
			return this.Items[rowIndex];
		}
		/// <summary>
		/// Reads the column from the most recently recorded deleted row. Returns "" when no row is
		/// recorded, the property is missing or its value is null.
		/// </summary>
		public string GetLastDeletedColValue(string colName)
		{
			if(0 < this.m_DeletedList.Count)
			{
				T obj = m_DeletedList[m_DeletedList.Count - 1];
				PropertyInfo info = obj.GetType().GetProperty(colName);
				if(null != info)
				{
					object val = info.GetValue(obj, null);
					return (null != val) ? val.ToString() : "";
				}
			}
			return "";
		}
	}
}
