/*
 * Keeps a named group of Tx ID entries, each with an active flag, and reads and writes it as XML.
 * Lookups, renames and removals match IDs ignoring case and act on the first match. AddTxID
 * updates the activity of an ID already present instead of adding it again. Sorting has to be
 * asked for: Sort orders by ID with string.Compare, and SlowSort orders through TxGroupInfo's >
 * operator. Of the methods that change entries, only AddTxID with bSort set and ChangeTxID re-sort
 * this group. WriteXML writes the base fields, Number among them, and then TX_ID children with id
 * and active attributes; ReadXML reads them back in that attribute order.
 */
#region "Imports"

using System;
using System.Xml;
using ALLATIA.Util;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace ALLATIA.Core.Tx.Group
{
   public class TxGroup : RFGroup
   {
      public static int MAX_GROUP_NAME_LEN = 20;

      #region "Events"

      #endregion

      /**************** Public Functions ****************/

      #region "Public Properties"

      protected bool m_RXLocked = false;

      /// <summary>
      /// When true, IsTxIDLocked reports this group's active entries as locked. The copy
      /// constructor copies the flag, and MergeIntoMaster replaces it with the master's.
      /// </summary>
      public bool ReceiverLocked
      {
         get
         {
            return this.m_RXLocked;
         }
         set
         {
            this.m_RXLocked = value;
         }
      }

      /// <summary>
      /// Reading gives the entry count, but writing only sets the list's capacity, which ReadXML
      /// uses as the number of TX_ID children to read. A value below the current count makes List
      /// throw ArgumentOutOfRangeException.
      /// </summary>
      public int Number
      {
         get
         {
            return this.m_Inner.Count;
         }
         set
         {
            this.m_Inner.Capacity = value;
         }
      }

      /// <summary>
      /// Entries stay in insertion order until a sort. Lookups compare lower-cased IDs, so 'AB1'
      /// and 'ab1' find the same entry.
      /// </summary>
      private List<TxGroupInfo> m_Inner = new System.Collections.Generic.List<TxGroupInfo>();

      #endregion

      #region "Constructors and Destructor"

      public TxGroup()
      {

      }

      /// <summary>
      /// Copies the source's entries, so adding to, removing from or changing either group leaves
      /// the other as it was.
      /// </summary>
      public TxGroup(TxGroup rhs)
      {
         // The GUID is not copied here. Each entry is rebuilt from its ID and activity, so no
         // TxGroupInfo object is shared with the source.
         m_Inner = rhs.m_Inner.Select(info => new TxGroupInfo(info.TxID, info.Active)).ToList();
         m_Name = rhs.m_Name;
         m_Description = rhs.m_Description;
         m_RXLocked = rhs.m_RXLocked;
      }

      /// <summary>
      /// Starts with no entries and unlocked.
      /// </summary>
      public TxGroup(string aGroupName, string aDescription)
      {
         m_Name = aGroupName;
         m_Description = aDescription;
      }

      /// <summary>
      /// The master group comes before every other group. lhs is checked first, so two master
      /// groups give true. Other names compare after lower-casing: 'Beta' &lt; 'alpha' is false
      /// because 'beta' follows 'alpha'.
      /// </summary>
      public static bool operator <(TxGroup lhs, TxGroup rhs)
      {
         if (lhs.Name == RFGroups.GetMasterGroupName())
            return true;
         if (rhs.Name == RFGroups.GetMasterGroupName())
            return false;
         return (lhs.Name.ToLower().CompareTo(rhs.Name.ToLower()) < 0);
      }

      /// <summary>
      /// Mirror of &lt;: a master lhs is never greater, a master rhs makes any other lhs greater,
      /// and two master groups give false.
      /// </summary>
      public static bool operator >(TxGroup lhs, TxGroup rhs)
      {
         if (lhs.Name == RFGroups.GetMasterGroupName())
            return false;
         if (rhs.Name == RFGroups.GetMasterGroupName())
            return true;
         return (lhs.Name.ToLower().CompareTo(rhs.Name.ToLower()) > 0);
      }

      #endregion

      /// <summary>
      /// Returns the first entry whose ID matches ignoring case, or null if there is none;
      /// SetTxActivity relies on the null to skip unknown IDs.
      /// </summary>
      protected TxGroupInfo GetTxByName(string txID)
      {
         foreach (TxGroupInfo info in this.m_Inner)
         {
            if (info.TxID.ToLower().CompareTo(txID.ToLower()) == 0)
            {
               return info;
            }
         }
         return null;
      }

      /// <summary>
      /// Replaces this group with a copy of the master (name, description, lock and entries) to
      /// which this group's entries the master lacks are added with their activity.
      /// </summary>
      public void MergeIntoMaster(TxGroup master)
      {
         // Example: this holds A(active) and B(inactive), and master holds B(active) and C. The
         // result is B(active), C, A(active) under the master's name, with no sort. B keeps the
         // master's activity.
         TxGroup temp = new TxGroup(master);
         foreach (TxGroupInfo info in this.m_Inner)
         {
            string txID = info.TxID;
            if (!temp.ContainsTxID(txID))
            {
               temp.m_Inner.Add(new TxGroupInfo(txID, info.Active));
            }
         }
         // The group takes over temp's list, so its entries are fresh objects shared with neither
         // the master nor its old list.
         this.m_Inner = temp.m_Inner;
         m_Name = temp.Name;
         m_Description = temp.Description;
         this.m_RXLocked = temp.ReceiverLocked;
      }

      /// <summary>
      /// Same value as the Number getter, returned as a long.
      /// </summary>
      public long Length()
      {
         return this.m_Inner.Count;
      }

      /// <summary>
      /// True only when the group is receiver locked and holds the ID with Active set. An unlocked
      /// group gives false even for active entries.
      /// </summary>
      public bool IsTxIDLocked(string id)
      {
         if (this.ReceiverLocked)
         {
            foreach (TxGroupInfo info in this.m_Inner)
            {
               if ((info.TxID.ToLower() == id.ToLower()) && info.Active)
               {
                  return true;
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Every entry is checked, so among duplicate IDs any active one gives true.
      /// </summary>
      public bool IsTxIDActive(string txID)
      {
         foreach (TxGroupInfo info in this.m_Inner)
         {
            if ((info.TxID.ToLower().CompareTo(txID.ToLower()) == 0) && info.Active)
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// An unknown ID is ignored; no entry is added for it.
      /// </summary>
      public void SetTxActivity(string txID, bool bActive)
      {
         TxGroupInfo info = GetTxByName(txID);
         if (info != null)
         {
            info.Active = bActive;
         }
      }

      public bool ContainsTxID(string txID)
      {
         foreach (TxGroupInfo info in this.m_Inner)
         {
            if (info.TxID.ToLower().CompareTo(txID.ToLower()) == 0)
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Only the first case-insensitive match is renamed, to newID as given, and the list is then
      /// re-sorted. When oldID is absent, the entries and their order stay as they were.
      /// </summary>
      public void ChangeTxID(string oldID, string newID)
      {
         bool isSorted = false;
         foreach (TxGroupInfo info in this.m_Inner)
         {
            if (info.TxID.ToLower().CompareTo(oldID.ToLower()) == 0)
            {
               info.TxID = newID;
               isSorted = true;
               break;
            }
         }
         if (isSorted)
         {
            Sort();
         }
      }

      public void RemoveTxID(string removeID)
      {
         // Only the first match is removed. The break after Remove is needed because continuing a
         // foreach over a List that has changed throws InvalidOperationException.
         foreach (TxGroupInfo info in this.m_Inner)
         {
            if (info.TxID.ToLower().CompareTo(removeID.ToLower()) == 0)
            {
               this.m_Inner.Remove(info);
               break;
            }
         }
      }

      public void RemoveAll()
      {
         this.m_Inner.Clear();
      }

      /// <summary>
      /// IDs match ignoring case, so an ID already present (in any case) has its activity updated
      /// rather than being added again.
      /// </summary>
      public void AddTxID(string txID, bool bActive, bool bSort)
      {
         // Example: with 'Site1' present, AddTxID('SITE1', false, true) sets every matching entry
         // inactive and neither adds nor sorts.
         if (this.m_Inner.Any(p => (string.Compare(p.TxID, txID, true) == 0)))
         {
            var e =
               from txGroupInfo in this.m_Inner
               where (string.Compare(txGroupInfo.TxID, txID, true) == 0)
               select txGroupInfo;
            foreach (var f in e)
            {
               f.Active = bActive;
            }
         }
         else
         {
            // With bSort false, the new entry stays at the end until a later sort.
            this.m_Inner.Add(new TxGroupInfo(txID, bActive));

            if (bSort)
               Sort();
         }
      }

      public override void Sort()
      {
         // string.Compare without options is culture-sensitive and case-sensitive, unlike the
         // lower-cased matching used for lookups.
         this.m_Inner.Sort((x, y) => string.Compare(x.TxID, y.TxID));
      }

      public void SlowSort()
      {
         this.m_Inner.Sort(CompareTxGroupInfos);
      }

      /// <summary>
      /// Nulls come first and the same instance gives 0. Otherwise the result is 1 when a's ID
      /// orders after b's by CompareTo, and -1 in every other case.
      /// </summary>
      private static int CompareTxGroupInfos(TxGroupInfo a, TxGroupInfo b)
      {
         if (a == null)
         {
            if (b == null)
            {
               return 0;
            }
            return -1;
         }

         if (b == null)
         {
            return 1;
         }

         if (ReferenceEquals(a, b))
         {
            return 0;
         }

         if (a > b)
         {
            return 1;
         }
         return -1;
      }

      public void MergeGroup(TxGroup group)
      {
         // Only a non-nil source whose name equals the master name, compared case-sensitively,
         // passes its GUID to this group.
         if (!group.Nil() && group.Name == RFGroups.GetMasterGroupName())
         {
            this.SetGUID(group.GetGUID());
         }
         foreach (TxGroupInfo info in group.m_Inner)
         {
            // Entries go through AddTxID without sorting: IDs already here take the source's
            // activity, and new ones are appended at the end.
            AddTxID(info.TxID, info.Active, false);
         }
         // It is the source group that is sorted afterwards; this group's order is left as the
         // adds made it.
         group.Sort();
      }

      public void ReplaceGroup(TxGroup group)
      {
         // Example: a source holding 'a'(active) and 'A'(inactive) leaves one entry 'a', inactive,
         // because the second add matches the first ignoring case.
         this.m_Inner.Clear();
         foreach (TxGroupInfo info in group.m_Inner)
         {
            AddTxID(info.TxID, info.Active, false);
         }
         group.Sort();
      }

      public override List<string> IDs()       // make inherited so that calling IDs for a TxGroup can return the TxIds
      {
         var rval = new List<string>();
         foreach (TxGroupInfo info in this.m_Inner)
         {
            rval.Add(info.TxID);
         }

         return rval;
      }                                      // end IDs
                                             // start GetActiveIDs

      public List<string> GetActiveIDs()
      {
         var rval = new List<string>();
         foreach (TxGroupInfo info in this.m_Inner)
         {
            if (info.Active)
            {
               rval.Add(info.TxID);
            }
         }

         return rval;
      }                                     // end GetActiveIDs
                                            // start GetContainer

      public List<TxGroupInfo> GetContainer()
      {
         // Returns the live list rather than a new one. Changes made through it change this group,
         // and removing entries while enumerating it throws.
         return this.m_Inner;
      }                                     // end GetContainer

                                            // start SetGuidString
      public virtual void SetGuidString(string guid)
      {
         ((ALLATIABaseObject)this)?.SetGUID(guid);
      }

      /// <summary>
      /// Gives an empty string when the base GUID is null.
      /// </summary>
      public virtual string GetGuidString()
      {
         return ((ALLATIABaseObject)this)?.GetGUID() ?? "";
      }

      /////////////////////////////////////////////////////////////////////////////
      //   XML - I/O
      /////////////////////////////////////////////////////////////////////////////

      // start XML - ReadXML
      public override bool ReadXML(XmlNode node)
      {
         // Entries are cleared before base.ReadXML, so only the children read below remain.
         this.m_Inner.Clear();
         bool rval = base.ReadXML(node);
         // The loop count is m_Inner.Capacity, which the Number setter assigns. For each child,
         // the first attribute is taken as the ID and the second as the activity, the order in
         // which AddTxGroupInfos writes them.
         for (int ii = 0; ii < this.m_Inner.Capacity; ++ii)
         {
            var txGroupInfo = new TxGroupInfo();
            XmlAttribute attrib = node.ChildNodes[ii].Attributes[0];
            txGroupInfo.TxID = attrib.Value.ToString();
            txGroupInfo.TxID = StringUtil.MakeValidRFSystemName(txGroupInfo.TxID, StringUtil.RFType.SECTOR);
            attrib = node.ChildNodes[ii].Attributes[1];
            // Boolean.Parse accepts 'True' or 'False' in any case, matching what bool.ToString
            // writes, and throws FormatException for anything else.
            txGroupInfo.Active = Boolean.Parse(attrib.Value.ToString());
            this.m_Inner.Add(txGroupInfo);
         }
         return rval;
      }                                     // end XML - ReadXML

                                            // start AddTxGroupInfos
      private bool AddTxGroupInfos(XmlNode node)
      {
         // Each entry becomes a TX_ID element with id and active attributes. It is appended under
         // the node's last child rather than under the node itself, so a node with no children
         // gets no entries.
         foreach (TxGroupInfo txGroupInfo in this.m_Inner)
         {
            XmlDocument doc = node.OwnerDocument;
            XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "TX_ID", null);
            AddXMLAttribute(newNode, "id", txGroupInfo.TxID);
            AddXMLAttribute(newNode, "active", txGroupInfo.Active.ToString());
            int count = node.ChildNodes.Count - 1;
            if (count >= 0)
               node.ChildNodes[count].AppendChild(newNode);
         }

         return true;
      }                                 // end AddTxGroupInfos
                                        // start ToString

      public override string ToString()
      {
         return this.m_Name;
      }                             // end ToString
                                    // start XML - UpdateXML
      public override bool UpdateXML(XmlNode node)
      {
         bool rval = base.UpdateXML(node);
         // The group node's children are removed after the base update, so the TX_ID children
         // are rebuilt from m_Inner each time.
         while (node.HasChildNodes)
            node.RemoveChild(node.FirstChild);
         // When the base update fails, the node keeps no children and the failure is returned.
         if (rval)
         {
            foreach (TxGroupInfo txGroupInfo in this.m_Inner)
            {
               XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element, "TX_ID", null);
               AddXMLAttribute(newNode, "id", txGroupInfo.TxID);
               AddXMLAttribute(newNode, "active", txGroupInfo.Active.ToString());
               // Unlike in AddTxGroupInfos, these elements are appended to the group node itself.
               node.AppendChild(newNode);
            }
         }
         return rval;
      }                            // end XML - UpdateXML

                                   // start XML - WriteXML
      public override bool WriteXML(XmlNode txGroupsNode)
      {
         // The element name and attribute order are set before base.WriteXML uses them; Number is
         // written from the entry count.
         this.m_XMLName = "TxGroup";
         string[] stringArray1 = new string[] { "Name", "GUID", "Description", "ReceiverLocked", "Number" };
         this.m_XMLWriteOrder = stringArray1;
         bool rval = base.WriteXML(txGroupsNode);
         // Entries are added only when the base write succeeded.
         rval = (rval ? this.AddTxGroupInfos(txGroupsNode) : rval);
         return rval;
      }                             // end XML - WriteXML
   }                                // end TxGroup
}                                   // end Namespace ALLATIA.Core.Tx.Group
