/*
 * Holds a named group of CPE IDs as a list of CPEGroupInfo entries and keeps that list in ID order
 * for the owning collection. Adds (unless told not to), renames and merges all re-sort through
 * Sort, and adds skip IDs that match an existing one ignoring case. GetContainer hands out the
 * live list, so callers that edit it bypass those rules. On output the base writer emits the group
 * element with Name, GUID, Description and Number, and one CPE_ID child is then appended per
 * entry. On input the list is rebuilt from those children.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

namespace ALLATIA.Core.CPE.Group
{
	public class CPEGroup : RFGroup 
	{
		public static int MAX_GROUP_NAME_LEN = 20;
		
		/// <summary>
		/// Reads as the entry count but writes List.Capacity, which ReadXML later uses as the
		/// number of CPE_ID children to read. A value below the current Count throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public int Number
		{
			get
			{
				return m_Inner.Count;
			}
			set
			{
				m_Inner.Capacity = value;
			}
		}
		
		private List<CPEGroupInfo> m_Inner = new List<CPEGroupInfo>();		
		
		public CPEGroup() :
			base()
		{
		
		}
		
		/// <summary>
		/// Only m_Inner, m_Name and m_Description are taken from rhs. The new list holds the same
		/// CPEGroupInfo objects as rhs, so ChangeCPEID on either group renames the shared entry in
		/// both.
		/// </summary>
		public CPEGroup(CPEGroup rhs)
			: base()
		{
			m_Inner = new List<CPEGroupInfo>(rhs.m_Inner);
			
			m_Name = rhs.m_Name;
			m_Description = rhs.m_Description;
		}

		public CPEGroup(string aGroupName, string aDescription)
			: base()
		{
			m_Name = aGroupName;
			m_Description = aDescription;
		}
		
		
		
		/// <summary>
		/// The master group sorts before any other group; otherwise names are compared lower-cased,
		/// e.g. "alpha" &lt; "Beta" is true because "alpha" precedes "beta".
		/// </summary>
		public static bool operator <(CPEGroup lhs, CPEGroup rhs)
		{
			if (lhs.Name == ALLATIA.Core.RFGroups.GetMasterGroupName())
				return true;
			if (rhs.Name == ALLATIA.Core.RFGroups.GetMasterGroupName())
				return false;
			return (lhs.Name.ToLower().CompareTo(rhs.Name.ToLower()) < 0);
		}
		/// <summary>
		/// Mirror of &lt;: the master group is never greater, and any other group is greater than
		/// it.
		/// </summary>
		public static bool operator >(CPEGroup lhs, CPEGroup rhs)
		{
			if (lhs.Name == ALLATIA.Core.RFGroups.GetMasterGroupName())
				return false;
			if (rhs.Name == ALLATIA.Core.RFGroups.GetMasterGroupName())
				return true;
			return (lhs.Name.ToLower().CompareTo(rhs.Name.ToLower()) > 0);
		}
		
		
		#region Methods
		
		/// <summary>
		/// Returns the first entry whose ID matches under StringUtil.StringCaseEqual, or null when
		/// none does.
		/// </summary>
		protected CPEGroupInfo GetCPEByName(string cpeID)
		{			
			foreach (CPEGroupInfo cpe in m_Inner)
				if (ALLATIA.Util.StringUtil.StringCaseEqual(cpe.ID, cpeID))
					return cpe;
			
			return null;
		}
		
		public long Length()
		{
			return m_Inner.Count;
		}
		
		public bool ContainsCPEID(string cpeID)
		{
			foreach (CPEGroupInfo cpeInfo in m_Inner)
				if (ALLATIA.Util.StringUtil.StringCaseEqual(cpeInfo.ID, cpeID))
					return true;

			return false;
		}
		
		/// <summary>
		/// Renames only the first matching entry and re-sorts only when a match was found.
		/// </summary>
		public void ChangeCPEID(string oldID, string newID)
		{
			bool bChanged = false;
			foreach (CPEGroupInfo cpeInfo in m_Inner)
				if (ALLATIA.Util.StringUtil.StringCaseEqual(cpeInfo.ID, oldID))
				{
					cpeInfo.ID = newID;
					bChanged = true;
					break;
				}

			if (bChanged)
				Sort();
		}
		
		public void RemoveAll()
		{
			m_Inner.Clear();
		}
		
		/// <summary>
		/// Skips cpeID when an entry already matches it ignoring case, e.g. adding "CPE1" to a
		/// group holding "cpe1" changes nothing. Pass bSort false when adding many IDs and call
		/// Sort once afterwards, as MergeGroup and ReplaceGroup do.
		/// </summary>
		public void AddCPEID(string cpeID, bool bSort = true)
		{
			if (m_Inner.Any(p => string.Compare(p.ID, cpeID, true) == 0) == true)
				return;
				
			m_Inner.Add(new CPEGroupInfo(cpeID));
			if (bSort)
				Sort();
		}
		

		/// <summary>
		/// Comparison for SlowSort built on the CPEGroupInfo operators: null sorts first, entries
		/// equal under == give 0, and the rest follow &gt; on ID.
		/// </summary>
		private static int CompareCPEGroupInfos(CPEGroupInfo a, CPEGroupInfo b)
		{
			if (a == null)
			{
				if (b == null)
					return (0);
				return (-1);
			}
			
			if (b == null)
				return (+1);
			
			if (a == b)
				return (0);
			else
				if (a > b)
				return (+1);
			else
				return (-1);
			
		}
		
		
		/// <summary>
		/// Keeps the entries whose ID is not in removeList, matched exactly and case-sensitively by
		/// List.Contains. m_Inner is replaced, so a list obtained earlier from GetContainer no
		/// longer reflects this group.
		/// </summary>
		private void RemoveManyCPEID(List<string> removeList)
		{
			List<CPEGroupInfo> newList = new List<CPEGroupInfo>();
			
			foreach (CPEGroupInfo info in m_Inner)
			{
				if (!removeList.Contains(info.ID))
					newList.Add(info);
			}

			m_Inner = newList;
		}
		
		/// <summary>
		/// Removes the first matching entry. The break exits the loop at once, because continuing a
		/// foreach over a List after Remove throws InvalidOperationException.
		/// </summary>
		public void RemoveCPEID(string id)
		{
			
			foreach (CPEGroupInfo cpeInfo in m_Inner)
				if (ALLATIA.Util.StringUtil.StringCaseEqual(cpeInfo.ID, id))
				{
					m_Inner.Remove(cpeInfo);
					break;
				}
		}
		
		
		/// <summary>
		/// Orders entries by culture-sensitive string.Compare on ID; List.Sort is not stable.
		/// </summary>
		public override void Sort()
		{
			m_Inner.Sort((x, y) => string.Compare(x.ID, y.ID));
		}
		
		public void SlowSort()
		{
		    m_Inner.Sort(CompareCPEGroupInfos);
		}

		public void MergeGroup(CPEGroup cpeGroup)
		{
			MergeGroup(cpeGroup, false);
		}

		/// <summary>
		/// Folds cpeGroup's IDs into this group. Merging the master group (when cpeGroup.Nil() is
		/// false) also takes over its GUID. The slow path skips case-insensitive duplicates through
		/// AddCPEID, while the fast path appends every ID. So merging {B, c} into {a, b} gives
		/// three entries on the slow path and four on the fast one. Either way the result is sorted
		/// once.
		/// </summary>
		public void MergeGroup(CPEGroup cpeGroup, bool bFast)
		{
			if (!cpeGroup.Nil() && cpeGroup.Name == RFGroups.GetMasterGroupName())
				SetGUID(cpeGroup.GetGUID());
			if (!bFast)
			{
				foreach (CPEGroupInfo cpeInfo in cpeGroup.m_Inner)
					AddCPEID(cpeInfo.ID, false);
			}
			else
			{
				foreach (CPEGroupInfo cpeInfo in cpeGroup.m_Inner)
					m_Inner.Add(new CPEGroupInfo(cpeInfo.ID));
			}
			
			Sort();
		}
		
		
		
		/// <summary>
		/// Replaces the entries with group's IDs and drops case-insensitive duplicates; name,
		/// description and GUID stay as they were.
		/// </summary>
		public void ReplaceGroup(CPEGroup group)
		{
			m_Inner.Clear();
			foreach (CPEGroupInfo info in group.m_Inner)
			{
				AddCPEID(info.ID, false);
			}
			
			Sort();
		}
		
		
		/// <summary>
		/// Returns a new list of the IDs in their current order; editing it does not change the
		/// group.
		/// </summary>
		public override List<string> IDs()
		{
			List<string> retVal = new List<string>();
			foreach (CPEGroupInfo cpe in m_Inner)
			{
				retVal.Add(cpe.ID);
			}
			return retVal;
		}
		
		
		
		/// <summary>
		/// Returns the live list itself, so callers that add or remove through it skip the
		/// duplicate check and sorting.
		/// </summary>
		public List<CPEGroupInfo> GetContainer()
		{
			return m_Inner;
		}
		
		
		public virtual void SetGuidString(string guid)
		{
			SetGUID(guid);			
		}
		
		public virtual string GetGuidString()
		{
			return GetGUID();
		}
		
		#endregion XMLMethods

		#region ALLATIABaseObject Members

		/// <summary>
		/// Clears the entries and lets the base read the group's own values. It then reads
		/// m_Inner.Capacity child nodes, taking each one's first attribute as an ID and passing it
		/// through MakeValidRFSystemName. Clear leaves Capacity unchanged; the Number setter
		/// assigns it, and Number is among the names WriteXML lists.
		/// </summary>
		public override bool ReadXML(XmlNode node)
		{
			m_Inner.Clear();
		    bool retVal = base.ReadXML(node);

		    for (int i = 0; i < m_Inner.Capacity; ++i)
		    {
		        CPEGroupInfo cpeInfo = new CPEGroupInfo();
		        XmlAttribute aid = node.ChildNodes[i].Attributes[0];
		        cpeInfo.ID = aid.Value.ToString();
		        cpeInfo.ID = ALLATIA.Util.StringUtil.MakeValidRFSystemName(cpeInfo.ID, ALLATIA.Util.StringUtil.RFType.CPE);
		        m_Inner.Add(cpeInfo);
		    }

		    return retVal;
		}
		
		/// <summary>
		/// Appends one CPE_ID element with an id attribute per entry to the last child of node,
		/// which WriteXML relies on being the group element the base writer just added. When node
		/// has no children nothing is attached, yet true is still returned.
		/// </summary>
		private bool AddCPEGroupInfos(XmlNode node)
		{
			foreach (CPEGroupInfo info in m_Inner)
			{
				XmlDocument xDoc = node.OwnerDocument;
				XmlNode stationNode = xDoc.CreateNode(XmlNodeType.Element,
						  "CPE_ID",
						  null);
				
				AddXMLAttribute(stationNode, "id", info.ID);
				
				int nodeIndex = node.ChildNodes.Count - 1;
				if (nodeIndex >= 0)
				{
					node.ChildNodes[nodeIndex].AppendChild(stationNode);
				}
			}

			return true;		
		}
		
		public override string ToString()
		{
			return m_Name;
		}
		
		public override bool UpdateXML(XmlNode node)
		{
			bool retVal = base.UpdateXML(node);
			// The group node's children are removed after the base update, so the CPE_ID children
			// are rebuilt from m_Inner each time.
			while (node.HasChildNodes)
				node.RemoveChild(node.FirstChild);
			// If the base update fails, the node is left empty and false is returned.
			if (retVal)
			{
				foreach (CPEGroupInfo info in m_Inner)
				{
					XmlNode stationNode = node.OwnerDocument.CreateNode(XmlNodeType.Element, "CPE_ID", null);
					AddXMLAttribute(stationNode, "id", info.ID);
					node.AppendChild(stationNode);
				}
			}

			return retVal;
		}
		
		/// <summary>
		/// CPE_ID children are added only when the base write succeeded.
		/// </summary>
		public override bool WriteXML(XmlNode cpeGroupsNode)
		{
		    m_XMLName = "CPEGroup";
		    m_XMLWriteOrder = new string[] {"Name", "GUID", "Description", "Number"};
		    
			bool retVal = base.WriteXML(cpeGroupsNode);
            retVal = retVal ? AddCPEGroupInfos(cpeGroupsNode) : retVal;
            
            return retVal;
		}
		#endregion
	}
}
