/*
 * Represents a named, described group of link IDs. Each ID carries forward and reverse activity
 * flags, stored in a list of LinkGroupInfo kept sorted by ID. Lookups match IDs without regard to
 * case and act on the first match, while AddLinkID updates every case-insensitive match instead of
 * adding a duplicate. The list is saved as LinkID child elements. ReadXML reads as many children
 * as the capacity that the Number setter assigns during the base read, while WriteXML and
 * UpdateXML emit one child per entry. The comparison operators order groups by name, with the
 * master group first.
 */
using ALLATIA.Util;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace ALLATIA.Core.Link.Group
{
    public class LinkGroup : RFGroup
    {
        public static int MAX_GROUP_NAME_LEN = 20;

        private List<LinkGroupInfo> m_Inner = new List<LinkGroupInfo>();

        public LinkGroup()
        {
        }

        public LinkGroup(string groupName, string description)
        {
            m_Name = groupName;
            m_Description = description;
        }

        /// <summary>
        /// Reading gives the number of entries, but assigning sets only the list's capacity.
        /// ReadXML uses that capacity as the number of LinkID children to read.
        /// </summary>
        public int Number
        {
            get { return m_Inner.Count; }
            set { m_Inner.Capacity = value; }
        }

        /// <summary>
        /// A group whose name is the master group's name sorts ahead of any other. The remaining
        /// names are compared after ToLower, so "beta" &lt; "Gamma" is true.
        /// </summary>
        public static bool operator <(LinkGroup lhs, LinkGroup rhs)
        {
            if (lhs.m_Name == RFGroups.GetMasterGroupName())
                return true;
            if (rhs.m_Name == RFGroups.GetMasterGroupName())
                return false;
            return lhs.Name.ToLower().CompareTo(rhs.Name.ToLower()) < 0;
        }

        /// <summary>
        /// Returns true whenever lhs is the master group and false whenever only rhs is. Otherwise
        /// the names are compared in lower case.
        /// </summary>
        public static bool operator >(LinkGroup lhs, LinkGroup rhs)
        {
            if (lhs.m_Name == RFGroups.GetMasterGroupName())
                return true;
            if (rhs.m_Name == RFGroups.GetMasterGroupName())
                return false;
            return lhs.Name.ToLower().CompareTo(rhs.Name.ToLower()) > 0;
        }

        /// <summary>
        /// True if any entry matching id without regard to case is forward-active. The scan
        /// continues past a matching entry that is inactive.
        /// </summary>
        public bool GetForwardActive(string id)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, id))
                {
                    if (lgd.GetForwardActive())
                        return true;
                }
            return false;
        }

        public bool GetReverseActive(string id)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, id))
                {
                    if (lgd.GetReverseActive())
                        return true;
                }
            return false;
        }

        public bool ContainsLinkID(string linkID)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, linkID))
                    return true;
            return false;
        }

        /// <summary>
        /// This setter and the two after it change only the first case-insensitive match, and they
        /// report whether a match was found.
        /// </summary>
        public bool SetActivity(string linkID, bool bForwardActivity, bool bReverseActivity)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, linkID))
                {
                    lgd.SetForwardActive(bForwardActivity);
                    lgd.SetReverseActive(bReverseActivity);
                    return true;
                }
            return false;
        }

        public bool SetForwardActivity(string linkID, bool bActivity)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, linkID))
                {
                    lgd.SetForwardActive(bActivity);
                    return true;
                }
            return false;
        }

        public bool SetReverseActivity(string linkID, bool bActivity)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, linkID))
                {
                    lgd.SetReverseActive(bActivity);
                    return true;
                }
            return false;
        }

        /// <summary>
        /// If an entry already matches name without regard to case, its flags are overwritten, its
        /// stored ID keeps its original casing, and no sort happens. Otherwise a new entry is
        /// added, and the list is re-sorted when bSort is true. Passing false skips that step, so a
        /// later call to Sort restores the order.
        /// </summary>
        public void AddLinkID(string name, bool bForward = true, bool bReverse = true, bool bSort = true)
        {
            if (m_Inner.Any(p => string.Compare(p.Id, name, true) == 0))
            {
                IEnumerable<LinkGroupInfo> query = m_Inner.Where(linkGroupInfo => string.Compare(linkGroupInfo.Id, name, true) == 0);
                foreach (LinkGroupInfo linkGroupInfo in query)
                {
                    linkGroupInfo.SetForwardActive(bForward);
                    linkGroupInfo.SetReverseActive(bReverse);
                }
                return;
            }

            m_Inner.Add(new LinkGroupInfo(name, bForward, bReverse));

            if (bSort)
                Sort();
        }

        public override void Sort()
        {
            // string.Compare with default arguments is culture-sensitive and case-sensitive, while
            // lookups ignore case, so the sort order and the matching rules are not the same.
            m_Inner.Sort((LinkGroupInfo x, LinkGroupInfo y) => { return string.Compare(x.Id, y.Id); });
        }

        /// <summary>
        /// Handles nulls for comparison: null sorts before any entry, and two nulls or the same
        /// object compare equal. Otherwise the &gt; operator on IDs decides, and distinct entries
        /// with equal IDs give -1.
        /// </summary>
        private static int CompareLinkGroupInfos(LinkGroupInfo a, LinkGroupInfo b)
        {
            if (a == null)
            {
                if (b == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (b == null)
                    return 1;
            }

            if (ReferenceEquals(a, b))
                return 0;

            if (a > b)
                return 1;

            return -1;
        }

        /// <summary>
        /// Renames the first case-insensitive match and re-sorts. Returns 1 when an entry was
        /// renamed and 0 when none matched.
        /// </summary>
        public int ChangeLinkID(string from, string to)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, from))
                {
                    lgd.Id = to;
                    Sort();
                    return 1;
                }
            return 0;
        }

        /// <summary>
        /// The entry is removed inside the foreach, and the method returns immediately afterwards,
        /// so the enumerator never moves on after the list changes. Returns 1 on a removal and 0
        /// otherwise.
        /// </summary>
        public int RemoveLinkID(string removeID)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, removeID))
                {
                    m_Inner.Remove(lgd);
                    return 1;
                }
            return 0;

        }

        public void RemoveAll()
        {
            m_Inner.Clear();

        }

        /// <summary>
        /// Each entry of the other group goes through AddLinkID with sorting on. IDs that already
        /// exist take the incoming flags, and new IDs are inserted in order.
        /// </summary>
        public void MergeGroup(LinkGroup group)
        {
            foreach (LinkGroupInfo lgd in group.m_Inner)
                AddLinkID(lgd.Id, lgd.F, lgd.R, true);
        }

        /// <summary>
        /// Returns the live list, so callers' changes skip AddLinkID's duplicate check and sorting.
        /// </summary>
        public List<LinkGroupInfo> GetContainer()
        {
            return m_Inner;
        }

        public bool EnumerateActivitiesForLink(string id, out bool bForward, out bool bReverse)
        {
            bForward = false;
            bReverse = false;
            foreach (LinkGroupInfo lgd in m_Inner)
                if (StringUtil.StringCaseEqual(lgd.Id, id))
                {
                    bForward = lgd.GetForwardActive();
                    bReverse = lgd.GetReverseActive();
                    return true;
                }
            return false;
        }

        public override List<string> IDs()
        {
            List<string> theIDs = new List<string>();

            foreach (LinkGroupInfo lgd in m_Inner)
            {
                theIDs.Add(lgd.Id);
            }

            return theIDs;
        }

        /// <summary>
        /// Clears the list and lets the base read the group attributes; the Number setter sizes the
        /// capacity. It then reads that many children by position. Attribute 0 is the ID, and
        /// attributes 1 and 2 are the forward and reverse flags. bool.Parse throws on text other
        /// than true or false.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            m_Inner.Clear();

            // Attributes name=, number=[n]
            bool ret = base.ReadXML(node);

            int count = m_Inner.Capacity;

            for (int lncnt = 0; lncnt < count; lncnt++)
            {
                LinkGroupInfo lgd = new LinkGroupInfo();
                XmlAttribute xa;
                xa = node.ChildNodes[lncnt].Attributes[0];
                lgd.Id = xa.Value.ToString();
                xa = node.ChildNodes[lncnt].Attributes[1];
                lgd.F = bool.Parse(xa.Value);
                xa = node.ChildNodes[lncnt].Attributes[2];
                lgd.R = bool.Parse(xa.Value);
                StringUtil.RightTrim(lgd.Id);
                StringUtil.MakeValidRFSystemName(lgd.Id, StringUtil.RFType.CPE);

                    if (m_Inner.Contains(new LinkGroupInfo(lgd.Id)))
                    {
                        // Theoretically, the link group is stored alphabetically, the duplicate LinkID will be stored side-by-side
                        throw new System.Exception("Duplicate LinkID found in section [LinkGroup], entry \"LinkIDs\"!");
                    }
                m_Inner.Add(lgd);
            }
            return ret;
        }

        /// <summary>
        /// Appends one LinkID element per entry, with id, f and r attributes, to node's last child,
        /// so it must run right after the base write has added the group element. bool.ToString
        /// gives "True" or "False", which bool.Parse reads back. If node has no children, nothing
        /// is appended, but true is still returned.
        /// </summary>
        private bool AddLinkGroupInfos(XmlNode node)
        {
            foreach (LinkGroupInfo lgd in m_Inner)
            {
                XmlDocument doc2 = node.OwnerDocument;
                XmlNode n2 = doc2.CreateNode(XmlNodeType.Element, "LinkID", null);
                AddXMLAttribute(n2, "id", lgd.Id);
                AddXMLAttribute(n2, "f", lgd.F.ToString());
                AddXMLAttribute(n2, "r", lgd.R.ToString());

                int lastIndex = node.ChildNodes.Count - 1;
                if (lastIndex >= 0)
                    node.ChildNodes[lastIndex].AppendChild(n2);

            }
            return true;
        }

        public override string ToString()
        {
            return m_Name;
        }

        public override bool UpdateXML(XmlNode node)
        {
            bool bUpdateXml = base.UpdateXML(node);

            // The group node's children are removed after the base update, so the LinkID children
            // are rebuilt from m_Inner each time.
            while (node.HasChildNodes)
                node.RemoveChild(node.FirstChild);
            // Children are rebuilt only if the base update succeeded. If it failed, the node is
            // left with no children.
            if (bUpdateXml)
            {
                foreach (LinkGroupInfo lgd in m_Inner)
                {
                    XmlNode n2 = node.OwnerDocument.CreateNode(XmlNodeType.Element, "LinkID", null);
                    AddXMLAttribute(n2, "id", lgd.Id);
                    AddXMLAttribute(n2, "f", lgd.F.ToString());
                    AddXMLAttribute(n2, "r", lgd.R.ToString());
                    node.AppendChild(n2);
                }
            }

            return bUpdateXml;
        }

        public override bool WriteXML(XmlNode linkGroupsNode)
        {
            m_XMLName = "LinkGroup";
            // Number is written as the entry count, and on reading it tells ReadXML how many
            // LinkID children follow.
            m_XMLWriteOrder = new string[] { 
                "Name", 
                "Description",
                "Number"
            };

            bool bWriteXML = base.WriteXML(linkGroupsNode);

            bWriteXML = bWriteXML ? AddLinkGroupInfos(linkGroupsNode) : bWriteXML;

            return bWriteXML;
        }
    }
}
