/*
 * Keeps the collection of CPE groups, starting with a master group created by the constructor. ID
 * edits are routed either to every group or to one group looked up by name. A group whose name is
 * already present is merged into it rather than added twice, and each newly added group triggers a
 * sort by name. CheckAllAgainstMasterList prunes from the other groups any ID absent from the
 * master group at index 0. XML output writes a CPEGroups element with a size attribute followed by
 * each group. Reading rebuilds the list from that size and puts the master group at index 0.
 */
using System.Xml;
using System.Collections.Generic;

namespace ALLATIA.Core.CPE.Group
{
	public class CPEGroups : RFGroups
	{
		public CPEGroups() :
			base()
		{
			// Add master group
			Add(new CPEGroup(ALLATIA.Core.RFGroups.GetMasterGroupName(), "All CPEs"));
		}

        public override void AddGroup(RFGroup group)
        {
            // Groups of any other RFGroup type are ignored.
            CPEGroup cpeGrp = group as CPEGroup;
            if (cpeGrp == null) return;
            AddGroup(cpeGrp);
        }
		
		public void AddGroup(CPEGroup cpeGroup)
		{
			AddGroup(cpeGroup, false);
		}
		
		/// <summary>
		/// A group whose name matches an existing one is merged into it, fast or slow as bFast
		/// says, and is not added. Only a new group triggers NameSort.
		/// </summary>
		public void AddGroup(CPEGroup group, bool bFast)
		{
			foreach (CPEGroup g in this)
			{
				if (ALLATIA.Util.StringUtil.StringCaseEqual(g.Name, group.Name) == true)
				{
					g.MergeGroup(group, bFast);
					return;
				}
			}

			Add(group);

			NameSort();
		}
		
		public bool Remove(string groupName)
		{
		    // Removes the first group found by name, which may be the master group, and returns
		    // false when no name matches.
		    CPEGroup cpeGrp = this.GetGroup(groupName) as CPEGroup;
		    if (cpeGrp != null)
		    {
                Remove(cpeGrp);
                return true;
            }
		    return false;
		}
		
		public List<string> Names()
		{
			List<string> retVal = new List<string>();
			foreach (CPEGroup g in this)
			{
		        retVal.Add(g.Name);
			}
			return retVal;
		}
		
		public override RFGroup GetGroup(string groupName)
		{
			foreach (CPEGroup g in this)
			{
				if (ALLATIA.Util.StringUtil.StringCaseEqual(g.Name, groupName) == true)
					return g;
			}
			
			return null;			
		}
		
		/// <summary>
		/// Finds a group by comparing guid.GetGUID() with each group's GUID string; returns null
		/// when none matches.
		/// </summary>
		public CPEGroup GetGroup(ALLATIA.Util.Guido guid)
		{
			foreach (CPEGroup g in this)
			{
				if (guid.GetGUID() == g.GetGuidString())
					return g;
			}
			
			return null;			
		}
		
		/// <summary>
		/// Returns null when src does not exist or when src and dest resolve to the same group. A
		/// missing dest gets a copy of src, run through MakeUnique and renamed to dest. An existing
		/// dest absorbs src through the slow, duplicate-skipping merge. A copy shares its
		/// CPEGroupInfo objects with src through the CPEGroup copy constructor.
		/// </summary>
		public CPEGroup CopyGroup(string src, string dest)
		{
		    CPEGroup cpeGrpSrc = this.GetGroup(src) as CPEGroup;
		    CPEGroup cpeGrpDest = this.GetGroup(dest) as CPEGroup;
		    
			if (cpeGrpSrc != null && cpeGrpSrc != cpeGrpDest)
			{
				if (cpeGrpDest == null)
				{
					CPEGroup copyGroup = new CPEGroup(cpeGrpSrc);
					copyGroup.MakeUnique();
					copyGroup.Name = dest;
					Add(copyGroup);
					NameSort();
					return copyGroup;
				}
				else
				{
					cpeGrpDest.MergeGroup(cpeGrpSrc);
					return cpeGrpDest;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Only the first group with a matching name is consulted; returns false when no group
		/// matches.
		/// </summary>
		public bool GroupNamedContainsCPEID(string groupName, string cpeID)
		{
			foreach (CPEGroup cpeGroup in this)
			{
				if (ALLATIA.Util.StringUtil.StringCaseEqual(cpeGroup.Name, groupName))
					return cpeGroup.ContainsCPEID(cpeID);
			}
			
			return false;
		}
		
		public bool ContainsGroupNamed(string groupName)
		{
			foreach (CPEGroup cpeGroup in this)
			{
				if (ALLATIA.Util.StringUtil.StringCaseEqual(cpeGroup.Name, groupName)) 
					return true;
			}
			
			return false;
		}
		
		public bool ContainsCPEID(string id)
		{
			foreach (CPEGroup cpeGroup in this)
			{
				if (cpeGroup.ContainsCPEID(id)) 
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Renames oldID in every group; each group re-sorts only if it held the ID.
		/// </summary>
		public override void ChangeID(string oldID, string newID)
		{
			foreach (CPEGroup cpeGroup in this)
			{
				cpeGroup.ChangeCPEID(oldID, newID);
			}
		}
		
		public void RemoveCPEID(string remove)
		{
			foreach (CPEGroup cpeGroup in this)
			{
				cpeGroup.RemoveCPEID(remove);
			}
		}

        public override void RemoveAllIDsFromGroup(string groupName)
        {
            CPEGroup cpeGrp = this.GetGroup(groupName) as CPEGroup;
            if (cpeGrp == null) return;
            cpeGrp.RemoveAll();
        }

        public override void AddIDToGroup(string groupName, string id, bool bSort)
        {
            CPEGroup cpeGrp = this.GetGroup(groupName) as CPEGroup;
            if (cpeGrp == null) return;
            cpeGrp.AddCPEID(id, bSort);
        }
        
        public override void AddIDToMasterGroup(string id, bool bSort)
        {
        	AddCPEIDToMasterList(id, bSort);
        }
		
		/// <summary>
		/// Does nothing when no group with the master name is found.
		/// </summary>
		public void AddCPEIDToMasterList(string id, bool bSort)
		{
            CPEGroup cpeGrp = this.GetGroup(ALLATIA.Core.RFGroups.GetMasterGroupName()) as CPEGroup;
            if (cpeGrp == null) return;
            cpeGrp.AddCPEID(id, bSort);
		}
		
		/// <summary>
		/// Adds the IDs unsorted and sorts the master group once at the end instead of once per ID.
		/// </summary>
		public void AddCPEIDsToMasterList(List<string> ids)
		{
			foreach (string id in ids)
				AddCPEIDToMasterList(id, false);

            SortGroup(ALLATIA.Core.RFGroups.GetMasterGroupName());
		}
		
		/// <summary>
		/// Treats the group at index 0 as the master only when it carries the master name;
		/// otherwise nothing is pruned. An empty collection makes this[0] throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void CheckAllAgainstMasterList()
		{
			CPEGroup masterGroup = this[0] as CPEGroup;
    		if (masterGroup == null)
    		{
				System.Windows.Forms.MessageBox.Show("No master group exists.", 
                                                     "Error", 
                                                      System.Windows.Forms.MessageBoxButtons.OK,
                                                      System.Windows.Forms.MessageBoxIcon.Hand);
            	return;
            }

			if (masterGroup.Name == ALLATIA.Core.RFGroups.GetMasterGroupName())
			{
				foreach (CPEGroup cpeGroup in this)
				{
					if (
						ALLATIA.Util.StringUtil.StringCaseEqual(cpeGroup.Name, ALLATIA.Core.RFGroups.GetMasterGroupName()) == false)
					{
	                    // IDs are gathered first and removed afterwards, since RemoveCPEID changes
	                    // the same list that cpeList enumerates.
	                    List<string> removeList = new List<string>();
						List<CPEGroupInfo> cpeList = cpeGroup.GetContainer();
						foreach (CPEGroupInfo cpeInfo in cpeList)
						{
							if (
								masterGroup.ContainsCPEID(cpeInfo.ID) == false)
							{
								removeList.Add(cpeInfo.ID);
							}
						}

						foreach (string removeVal in removeList)
						{
							cpeGroup.RemoveCPEID(removeVal);
						}
					}
				}
			}
		}
		
		#region XMLMethods
		/// <summary>
		/// Starts with one unnamed placeholder at index 0, which a group named as the master
		/// replaces. A missing size attribute returns false after the clear, and a non-numeric size
		/// makes int.Parse throw. Group i is read from child i, and after the first failed read the
		/// later groups are neither read nor added. If the XML holds no master group, index 0 stays
		/// the placeholder.
		/// </summary>
		public override bool ReadXML(XmlNode cpeGroupsNode)
		{
			bool bRead = true;
			Clear();
			Add(new CPEGroup());     
			
			XmlAttribute groupAttribute = cpeGroupsNode.Attributes["size"];
			if (groupAttribute == null)
			    return false;
            string szSize = groupAttribute.Value.ToString();
            int iSize = int.Parse(szSize);
			for (int group = 0; group < iSize; ++group)
			{
				CPEGroup cpeGroup = new CPEGroup();
				bRead = bRead ? cpeGroup.ReadXML(cpeGroupsNode.ChildNodes[group]) : bRead;
				
				if (bRead)
				{
					if (ALLATIA.Util.StringUtil.StringCaseEqual(cpeGroup.Name, ALLATIA.Core.RFGroups.GetMasterGroupName()))
						this[0] = cpeGroup;
					else
						Add(cpeGroup);
				}
			}
			
			return bRead;
		}

		public virtual bool UpdateXML(XmlNode cpeGroupsNode)
		{
			bool retVal = true;

			XmlAttribute groupAttribute = cpeGroupsNode.Attributes["size"];
			if (groupAttribute == null)
			    return false;
            string szSize = groupAttribute.Value.ToString();
            int iSize = int.Parse(szSize);
			// The size is only checked for presence, then the node is emptied, the size is set to
			// the number of groups and all groups are written again.
			cpeGroupsNode.RemoveAll();
			// XmlNode.RemoveAll also drops attributes, so the kept size attribute is re-appended
			// carrying the current group count.
			groupAttribute.Value = this.Count.ToString();
			cpeGroupsNode.Attributes.Append(groupAttribute);

			foreach (CPEGroup cpeGroup in this)
				retVal = retVal ? cpeGroup.WriteXML(cpeGroupsNode) : retVal;

			return retVal;
		}

		/// <summary>
		/// Appends a new CPEGroups element whose size is Count and has each group write into it;
		/// after a failed group write the remaining groups are skipped.
		/// </summary>
		public override bool WriteXML(XmlNode xmlNode)
		{
			bool retVal = true;
		    XmlDocument xDoc = xmlNode.OwnerDocument;
		    XmlNode cpeGroupsNode = xDoc.CreateNode(XmlNodeType.Element,
		                                              "CPEGroups",
		                                              null);
		    XmlAttribute size_attr = xDoc.CreateAttribute("size");
		    size_attr.Value = this.Count.ToString();
		    cpeGroupsNode.Attributes.Append(size_attr);
		    xmlNode.AppendChild(cpeGroupsNode);

			foreach (CPEGroup cpeGroup in this)
				retVal = retVal ? cpeGroup.WriteXML(cpeGroupsNode) : retVal;

			return retVal;
		}

		#endregion
	}
}
