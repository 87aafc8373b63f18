/*
 * Keeps the link groups of a project and applies link-ID edits, lookups and XML saving and loading
 * across all of them. Every method walks the groups in list order, matches names with
 * StringUtil.StringCaseEqual, and identifies a link by the string from LinkInfo.GetLinkID. One
 * group carries the name from RFGroups.GetMasterGroupName: the constructor adds it, ReadXML keeps
 * index 0 for it, AddIDToMasterGroup feeds it, and CheckAllAgainstMasterList prunes the other
 * groups against it. The two creation-option objects are written ahead of the groups and read back
 * from the first two child nodes, so the read and write methods share one node layout.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Util;
using System.Xml;
using ALLATIA.Core.Tx;

namespace ALLATIA.Core.Link.Group
{
    public class LinkGroups : RFGroups
    {
        public LinkGroups()
        {
            // A new collection starts with only the master group, so AddIDToMasterGroup has a
            // target before any file is read.
            Add(new LinkGroup(RFGroups.GetMasterGroupName(),"All Links"));
        }

        public override void ChangeID( string oldID, string newID )
	    {
		    ChangeLinkID(oldID, newID);
	    }

        /// <summary>
        /// Sums the counts the groups report; e.g. an ID held by the master group and one other
        /// group gives 2 if each group reports 1.
        /// </summary>
        int ChangeLinkID(string from, string to)
        {
            int linksChanged = 0;
            foreach (LinkGroup group in this)
            {
                linksChanged += group.ChangeLinkID(from, to);
            }
            return linksChanged;
        }

        /// <summary>
        /// Removes the ID from every group, not just the first one holding it.
        /// </summary>
        public int RemoveLinkID(string removeID)
        {
            int nRemoved = 0;
            foreach (LinkGroup grp in this)
            {
                nRemoved += (grp.RemoveLinkID(removeID));
            }
            return nRemoved;
        }

        /// <summary>
        /// True as soon as any one group reports the link forward active; IsReverseActive does the
        /// same for the reverse direction.
        /// </summary>
        public bool IsForwardActive(LinkInfo link)
        {
            string id = link.GetLinkID();
            foreach (LinkGroup group in this)
            {
                if (group.GetForwardActive(id))
                    return true;
            }
            return false;
        }

        public bool IsReverseActive(LinkInfo link)
        {
            string id = link.GetLinkID();
            foreach (LinkGroup group in this)
            {
                if (group.GetReverseActive(id))
                    return true;
            }
            return false;
        }

        LinkGroup FindGroupNamed(string groupName)
        {
            foreach (LinkGroup group in this)
            {
                if (StringUtil.StringCaseEqual(group.Name, groupName))
                {
                    return group;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first matching group or null; callers below cast the result back to
        /// LinkGroup.
        /// </summary>
        public override RFGroup GetGroup(string groupName)
        {
            LinkGroup group = null;
            foreach (LinkGroup g in this)
            {
                if (StringUtil.StringCaseEqual(g.Name, groupName))
                {
                    group = g;
                    break;
                }
            }
            return group;
        }

        bool ContainsGroupNamed(string groupName)
        {
            foreach (LinkGroup group in this)
            {
                if (StringUtil.StringCaseEqual(group.Name, groupName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first matching group is removed; returning right after Remove keeps the loop
        /// from going on over the changed collection.
        /// </summary>
        bool Remove(string groupName)
        {
            foreach (LinkGroup i in this)
            {
                if (StringUtil.StringCaseEqual(i.Name, groupName))
                {
                    Remove(i);
                    return true;
                }
            }
            return false;
        }

        public override void AddIDToMasterGroup(string id, bool bSort)
        {
            AddLinkIDToMasterList(id, bSort);	
        }

	    /// <summary>
	    /// If no group has the master name, the ID is not added anywhere.
	    /// </summary>
	    void AddLinkIDToMasterList(string id, bool bSort)
	    {
	        foreach (LinkGroup group in this)
	        {
	            if (StringUtil.StringCaseEqual(group.Name,RFGroups.GetMasterGroupName()))
	            {
	                group.AddLinkID(id, true, true, bSort);
	                break;
	            }
            }
	    }

        /// <summary>
        /// Anything that is not a LinkGroup, null included, is ignored without error.
        /// </summary>
        public override void AddGroup(RFGroup group)
        {
            LinkGroup subGroup = group as LinkGroup;
            if (subGroup == null)
                return;
            AddGroup(subGroup);
        }

        /// <summary>
        /// A group whose name matches an existing one is merged into it rather than added twice. A
        /// new group is appended and NameSort is called, which can change positions and so the
        /// 1-based numbers below.
        /// </summary>
        void AddGroup(LinkGroup group)
        {
            foreach (LinkGroup lgr in this)
            {
                if (StringUtil.StringCaseEqual(lgr.Name, group.Name))
                {
                    lgr.MergeGroup(group);
                    return;
                }
            }
            Add(group);
            NameSort();
        }

        /// <summary>
        /// Fills the arrays side by side, one entry per group that EnumerateActivitiesForLink
        /// accepts, and returns the entry count; activity keys are 1 for active, 2 for inactive.
        /// Example: groups [All, A, B], link in All (both directions) and B (forward only) gives 2,
        /// groupIDs {1, 3}, forward {1, 1}, reverse {1, 2}. Each array needs a slot for every
        /// matching group, at most Count.
        /// </summary>
        public int GetGroupsAndActivitiesForALink(LinkInfo link, int[] groupIDs, int[] forwardActivityKeys, int[] reverseActivityKeys)
        {
            int i = 0;
            string linkID = link.GetLinkID();
            int groupID = 1;
            bool bForward = false;
            bool bReverse = false;
            foreach (LinkGroup group in this)
            {
                if (group.EnumerateActivitiesForLink(linkID,out bForward, out bReverse))
                {
                    forwardActivityKeys[i] = bForward ? 1 : 2;
                    reverseActivityKeys[i] = bReverse ? 1 : 2;
                    groupIDs[i++] = groupID;
                }
                // Advances for skipped groups too, so the number equals the list position and
                // matches GetOneBasedLinkGroupNumber.
                ++groupID;		// assigns a "1-based" group number
            }
            return i;
        }

        /// <summary>
        /// Returns -1 when no group matches; in [All, A, B], "B" gives 3.
        /// </summary>
        public int GetOneBasedLinkGroupNumber(string name)
        {
            int i = 1;
            foreach (LinkGroup g in this)
            {
                if (StringUtil.StringCaseEqual(g.Name, name))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

	    /// <summary>
	    /// Requires a group with the master name whenever another group has members, since
	    /// masterGroup is dereferenced for each member.
	    /// </summary>
	    void CheckAllAgainstMasterList()
	    {
	        LinkGroup masterGroup = FindGroupNamed(RFGroups.GetMasterGroupName());
            //	Determine the IDs to be deleted
            foreach (LinkGroup group in this)
            {
                if (StringUtil.StringCaseEqual(group.Name, RFGroups.GetMasterGroupName()))
                    continue;
                // IDs are collected first and removed in a second loop, so the container is not
                // changed while it is enumerated.
                List<string> removeList = new List<string>();
                foreach (LinkGroupInfo inf in group.GetContainer())
                {
                    if (!masterGroup.ContainsLinkID(inf.Id))
                        removeList.Add(inf.Id);
                }
                foreach (string id in removeList)
                {
                    //	Remove the member IDs not belonging to the master group
                    group.RemoveLinkID(id);
                }
            }
	    }

	    List<string> Names()
	    {
	        List<string> names = new List<string>();
	        foreach (LinkGroup group in this)
	        {
	            names.Add(group.Name);
	        }
            return names;
	    }

	    /// <summary>
	    /// Returns null when the source is missing or src and dest are the same string by plain
	    /// equality; an existing target has the source merged into it.
	    /// </summary>
	    LinkGroup CopyGroup(string src, string dest)
	    {
	        LinkGroup source = GetGroup(src) as LinkGroup;
	        LinkGroup target = GetGroup(dest) as LinkGroup;
	        if (source != null && src != dest)
	        {
	            // create a new group if the target doesn't exist
	            if (target == null)
	            {
	                // With no target, a group is built from the source's name and description,
	                // MakeUnique is called, it is renamed to dest, added and sorted, then looked
	                // up again by the new name.
	                LinkGroup newGroup = new LinkGroup(source.Name, source.Description);
	                newGroup.MakeUnique();
	                newGroup.Name = dest;
	                Add(newGroup);
	                NameSort();
	                return GetGroup(dest) as LinkGroup;
	            }
	            target.MergeGroup(source);
	            return target;
	        }
	        return null;
	    }

        /// <summary>
        /// Unknown group names are ignored here and in AddIDToGroup.
        /// </summary>
        public override void RemoveAllIDsFromGroup(string groupName)
        {
            LinkGroup group = GetGroup(groupName) as LinkGroup;
            if (group == null)
                return;
            group.RemoveAll();
        }

        public override void AddIDToGroup(string groupName, string id, bool bSort)
        {
            LinkGroup group = GetGroup(groupName) as LinkGroup;
            if (group == null)
                return;
            group.AddLinkID(id, true, true, bSort);
        }

        /// <summary>
        /// Expects WriteXML's layout: child 0 holds site options, child 1 CPE options, and "size"
        /// tells how many group nodes follow from child 2. A null or differently named node returns
        /// false before anything is cleared.
        /// </summary>
        public override bool ReadXML(XmlNode linkGroupsNode)
        {
            if (linkGroupsNode == null || linkGroupsNode.Name != "LinkGroups")
                return false;
            // Clearing comes before the size check, so a node without "size" leaves only the
            // placeholder group.
            Clear();
	        // If the file holds no master group, this default LinkGroup stays at index 0.
	        Add(new LinkGroup()); //placeholder for the master list

	        bool bSuccess =_LinksFromSites.ReadXML(linkGroupsNode.ChildNodes[0]);
	        bSuccess = bSuccess ? _LinksFromCPEs.ReadXML(linkGroupsNode.ChildNodes[1]) : bSuccess;

	        XmlAttribute att = linkGroupsNode.Attributes["size"];
            if (att == null)
                return false; 
            
            int size = Int32.Parse( att.Value.ToString() );

	        // Example: size 3 reads children 2, 3 and 4. After any failed read, later groups are
	        // not read.
	        for (int i = 2; i < size+2; ++i)
	        {
	            LinkGroup lgr = new LinkGroup();
		        bSuccess = bSuccess ? lgr.ReadXML(linkGroupsNode.ChildNodes[i]) : bSuccess;
		        if (bSuccess)
		        {
		            // The master replaces the placeholder instead of being appended; no NameSort
		            // follows, so other groups keep file order.
		            if (StringUtil.StringCaseEqual(lgr.Name, RFGroups.GetMasterGroupName()))
		            {
		                this[0] = lgr;
		            }
		            else
		            {
		                Add(lgr);
		            }
		        }
	        }
	        return bSuccess;
        }

        /// <summary>
        /// Created once and never replaced; the properties hand out the same instances that ReadXML
        /// fills and the writers save.
        /// </summary>
        private readonly LinkGroupCreationOptions _LinksFromSites = new LinkGroupCreationOptions();
        public LinkGroupCreationOptions LinkGroupCreationOptoinsSites
	    {
            get { return _LinksFromSites; }
	    }

        private readonly LinkGroupCreationOptions _LinksFromCPEs = new LinkGroupCreationOptions();
        public LinkGroupCreationOptions LinkGroupCreationOptoinsCPEs
        {
            get { return _LinksFromCPEs; }
        }

        /// <summary>
        /// The existing "size" attribute must be present; the node is then emptied and the
        /// attribute is rewritten with the current group count.
        /// </summary>
        public virtual bool UpdateXML(XmlNode linkGroupsNode)
        {
            XmlAttribute att = linkGroupsNode.Attributes["size"];
            if (att == null)
                return false;

            int size = Int32.Parse(att.Value.ToString());

            // XmlNode.RemoveAll drops attributes as well as children, which is why att is appended
            // again.
            linkGroupsNode.RemoveAll();
            att.Value = Count.ToString();
            linkGroupsNode.Attributes.Append(att);

            bool bSuccess = _LinksFromSites.WriteXML(linkGroupsNode);
            bSuccess = bSuccess ? _LinksFromCPEs.WriteXML(linkGroupsNode) : bSuccess;

            foreach (LinkGroup group in this)
            {
                bSuccess = bSuccess ? group.WriteXML(linkGroupsNode) : bSuccess;
            }

            return bSuccess;
        }

        /// <summary>
        /// Builds a new LinkGroups element under xmlNode; size counts every group including the
        /// master, and group writes stop after the first failure.
        /// </summary>
        public override bool WriteXML(XmlNode xmlNode)
        {
            XmlDocument doc = xmlNode.OwnerDocument;

            XmlNode linkGroupsNode = doc.CreateNode(XmlNodeType.Element, "LinkGroups", null);

            bool bSuccess = _LinksFromSites.WriteXML(linkGroupsNode);
            bSuccess = bSuccess ? _LinksFromCPEs.WriteXML(linkGroupsNode) : bSuccess;

            XmlAttribute att = doc.CreateAttribute("size");
            att.Value = Count.ToString();
            linkGroupsNode.Attributes.Append(att);

            xmlNode.AppendChild(linkGroupsNode);

            foreach (LinkGroup group in this)
            {
                bSuccess = bSuccess ? group.WriteXML(linkGroupsNode) : bSuccess;
            }

            return bSuccess;
        }
    };
}
