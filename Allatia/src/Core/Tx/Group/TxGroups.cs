/*
 * Holds the set of Tx groups. The master group sits at index 0, and several helpers read it
 * through this[0]. Groups are found by name with StringUtil.StringCaseEqual, and the first match
 * is used. Operations on an ID, such as renaming, removing and activity or lock queries, loop over
 * every group and hand the work to TxGroup. Adding a group whose name is already present merges
 * its entries into that group instead of adding a second one. ReadXML, UpdateXML and WriteXML
 * handle a TxGroups node whose size attribute gives the number of group children.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ALLATIA.Util;

namespace ALLATIA.Core.Tx.Group
{
   public class TxGroups : RFGroups
   {
      #region "Member Variables"


      #endregion


      #region "Public Properties"

      #endregion


      #region "Constructors and Destructor"

      public TxGroups()
      {
         // The master group is added first, so it lands at index 0, where
         // CheckAllAgainstMasterList and the master activity helpers look for it.
         Add(new TxGroup(GetMasterGroupName(), "All sites and sectors"));
      }                                         // end constructor

      #endregion


      #region "Event Handlers"

      #endregion


      #region "Private Functions"

      // start ContainsGroupNamed
      private bool ContainsGroupNamed(string groupName)
      {
         // A null name gives false without looking at any group.
         if (groupName == null)
         {
            return (false);
         }
         foreach (TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, groupName))
            {
               return (true);
            }
         }
         return (false);
      }                                 // end ContainsGroupNamed

      // start GetGroup
      public override RFGroup GetGroup(string groupName)
      {      
         // Null, empty or whitespace-only names give null.
         if (string.IsNullOrWhiteSpace(groupName))
         {
            return null;
         }
         TxGroup rval = null;
         foreach(TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, groupName))
            {
               rval = grp;
               break;
            }
         }
         return (rval);
      }                               // end GetGroup

      // start GetGroup
      public TxGroup GetGroup(Guido guid)
      {
         // Compares guid.GetGUID() with each group's GUID string and returns the first match, or
         // null when none matches.
         foreach (TxGroup grp in this)
         {
            if (guid.GetGUID() == grp.GetGuidString())
            {
               return (grp);
            }
         }
         return null;
      }                                 // end GetGroup

      // start GroupNamedContainsTxID
      public bool GroupNamedContainsTxID(string groupName, string txID)
      {
         // Only the first group with a matching name is asked; a later group with the same name is
         // never checked.
         if (groupName == null)
         {
            return (false);
         }
         foreach (TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, groupName))
            {
               return (grp.ContainsTxID(txID));
            }
         }
         return (false);
      }                           // end GroupNamedContainsTxID

      // start GetGroupsContainingTxID
      private List<string> GetGroupsContainingTxID(string txID)
      {
         var sNames = new System.Collections.Generic.List<string>();
         // With fewer than two groups the list comes back empty, even when the master holds the
         // ID.
         if (Count < 2)
         {
            return (sNames);
         }
         foreach (TxGroup grp in this)
         {
            if (grp.ContainsTxID(txID))
            {
               sNames.Add(grp.Name);
            }
         }
         return (sNames);
      }                        // end GetGroupsContainingTxID

      // start GetGroupsContainingTxIDActive
      private List<bool> GetGroupsContainingTxIDActive(string txID)
      {
         // Uses the same order and filter as GetGroupsContainingTxID, so the i-th value is the
         // activity of the ID in the i-th name that method returns.
         var sNames = new List<bool>();
         if (Count < 2)
         {
            return (sNames);
         }
         foreach (TxGroup grp in this)
         {
            if (grp.ContainsTxID(txID))
            {
               sNames.Add(grp.IsTxIDActive(txID));
            }
         }
         return (sNames);
      }                        // end GetGroupsContainingTxIDActive

      // start ContainsTxID
      private bool ContainsTxID(string txID)
      {
         foreach (TxGroup grp in this)
         {
            if (grp.ContainsTxID(txID))
            {
               return (true);
            }
         }
         return (false);
      }                             // end ContainsTxID

      // start IsTxIDActive
      public bool IsTxIDActive(string txID)
      {
         // True as soon as any group, the master included, holds the ID as active.
         foreach (TxGroup grp in this)
         {
            if (grp.IsTxIDActive(txID))
            {
               return (true);
            }
         }
         return (false);
      }                          // end IsTxIDActive

      //! Answers the question: 'Is this Tx in any receiver locked group and active'
      /*! 
       *  <param id="txID">
       *  \param[in]       txID                A Tx ID name
       *  </param>
       *
       *  <returns>
       *  \retval     True     if it is.
       *  \retval     False    if it is not
       *  </returns>
       */
      // start IsTxIDLocked
      public bool IsTxIDLocked(string txID)
      {
         foreach (TxGroup grp in this)
         {
            if (grp.IsTxIDLocked(txID))
            {
               return (true);
            }
         }
         return (false);
      }                          // end IsTxIDLocked

      // start ChangeID
      public override void ChangeID(string oldID, string newID)
      {
         // IDs in this collection are Tx IDs, so the rename goes to every group.
         ChangeTxID(oldID, newID);
      }                    // end ChangeID

      // start ChangeTxID
      public void ChangeTxID(string oldID, string newID)
      {
         // Each group renames only its first match, and only groups that held oldID re-sort.
         foreach (TxGroup grp in this)
         {
            grp.ChangeTxID(oldID, newID);
         }
      }                 // end ChangeTxID

      // start RemoveTxID
      public void RemoveTxID(string removeID)
      {
         // Each group loses its first entry matching the ID ignoring case.
         foreach (TxGroup grp in this)
         {
            grp.RemoveTxID(removeID);
         }
      }                // end RemoveTxID

      // start SortMasterList
      private void SortMasterList()
      {
         // Sorts only the first group whose name matches the master name.
         foreach (TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, GetMasterGroupName()))
            {
               grp.Sort();
               break;
            }
         }
      }                      // end SortMasterList

      // start AddIDToMasterGroup
      public override void AddIDToMasterGroup(string id, bool bSort)
      {
         AddTxIDToMasterList(id, bSort);
      }                 // end AddIDToMasterGroup

      // start AddTxIDToMasterList
      private void AddTxIDToMasterList(string id, bool bSort)
      {
         // A missing master group, or one that is not a TxGroup, makes this a no-op. Added IDs are
         // active.
         TxGroup grp = GetGroup(GetMasterGroupName()) as TxGroup;
         if (grp == null)
         {
            return;
         }
         grp.AddTxID(id, true, bSort);
      }                        // end AddTxIDToMasterList

      // start AddTxIDsToMasterList
      private void AddTxIDsToMasterList(List<string> ids)
      {
         // IDs are added without sorting, and the master is sorted once by SortGroup after the
         // loop instead of once per ID.
         foreach (string id in ids)
         {
            AddTxIDToMasterList(id, false);
         }
         SortGroup(GetMasterGroupName());
      }                        // end AddTxIDsToMasterList

      // start AddGroup
      public override void AddGroup(RFGroup group)
      {
         // Groups that are not TxGroup are ignored.
         TxGroup grp = group as TxGroup;
         if (grp == null)
         {
            return;
         }
         AddGroup(grp);
      }                                 // end AddGroup

      // start AddGroup
      private void AddGroup(TxGroup group)
      {
         AddGroup(group, true);
      }                                 // end AddGroup

      // start AddGroup
      private void AddGroup(TxGroup group, bool bSort)
      {
         // A group named like an existing one, ignoring case, is merged into it and nothing is
         // added. Otherwise it is appended and, with bSort set, the list is name-sorted. The
         // one-argument overload always sorts.
         foreach (TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, group.Name))
            {
               grp.MergeGroup(group);
               return;
            }
         }
         Add(group);
         if (bSort)
         {
            NameSort();
         }
      }                                 // end AddGroup

      // start CopyGroup
      private TxGroup CopyGroup(string srcName, string destName)
      {
         // Gives null when the source is missing or is the destination itself. An existing
         // destination takes the source's entries through MergeGroup.
         var srcGroup = GetGroup(srcName) as TxGroup;
         var destGroup = GetGroup(destName) as TxGroup;
         if ((srcGroup != null) && (srcGroup != destGroup))
         {
            if (destGroup == null)
            {
               // The copy has its own entries, so later edits to either group leave the other
               // as it was.
               var newGroup = new TxGroup(srcGroup);
               // MakeUnique runs on the copy before it is renamed and added, then NameSort may
               // move it, so it is looked up again by name for the return value.
               newGroup.MakeUnique();
               newGroup.Name = destName;
               Add(newGroup);
               NameSort();
               return GetGroup(destName) as TxGroup;
            }
            destGroup.MergeGroup(srcGroup);
            return destGroup;
         }
         return null;
      }                                 // end CopyGroup

      // start GetGroupsAndActivityForATx
      public int GetGroupsAndActivityForATx(string txID, List<int> groupIDs, List<int> activityKeys)
      {
         // Both lists are cleared, and each gets one zero per group. A matching group writes its
         // one-based group number and ACTIVE at slot rowCount, not at its own slot, so matches are
         // packed at the front. Example: groups Master(A active), G1(no A), G2(A inactive), G3(A
         // active) give groupIDs [1,4,0,0], activities [ACTIVE,ACTIVE,0,0], and a return of 2.
         int rowCount = 0;
         int gID = 1;

         groupIDs.Clear();
         activityKeys.Clear();

         foreach (TxGroup txGroup in this)
         {
            groupIDs.Add(0);
            activityKeys.Add(0);

            if (txGroup.ContainsTxID(txID) && (txGroup.IsTxIDActive(txID) == true))
            {
               groupIDs[rowCount] = gID;
               activityKeys[rowCount] = (int)RFGroupActivity.ACTIVE;
               rowCount++;
               gID = gID + 1;
            }
            else
            {
               gID = gID + 1;
            }
         }
         return rowCount;

      } // end GetGroupsAndActivityForATx

        // start GetOneBasedTxGroupNumber
      private int GetOneBasedTxGroupNumber(string name)
      {
         // Returns the one-based position of the first group with that name, so the second group
         // gives 2; an absent name gives -1.
         int num = 1;
         foreach (TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, name))
            {
               return num;
            }
            num++;
         }
         return -1;
      }                        // end GetOneBasedTxGroupNumber

      // start CheckAllAgainstMasterList
      private void CheckAllAgainstMasterList()
      {
         // The master is taken from index 0. If that entry is not a TxGroup, an error box is
         // shown. If its name is not exactly the master name, nothing is done.
         var master = this[0] as TxGroup;
         if (master == null)
         {
            MessageBox.Show("No master group exists.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
         }
         if (master.Name == GetMasterGroupName())
         {
            foreach (TxGroup grp in this)
            {
               if (!StringUtil.StringCaseEqual(grp.Name, GetMasterGroupName()))
               {
                  // IDs missing from the master are collected first and removed afterwards,
                  // because GetContainer returns the group's live list and removing from it while
                  // enumerating would throw.
                  var idsToRemove = new System.Collections.Generic.List<string>();
                  var infos = grp.GetContainer();
                  foreach (TxGroupInfo info in infos)
                  {
                     if (master.ContainsTxID(info.TxID) == false)
                     {
                        idsToRemove.Add(info.TxID);
                     }
                  }

                  foreach (string id in idsToRemove)
                     grp.RemoveTxID(id);
               }
            }
         }
      }                      // end CheckAllAgainstMasterList

      // start RemoveGroupNamed
      private void RemoveGroupNamed(string groupName)
      {
         // Removes only the first group with that name and stops before the collection is
         // enumerated again after the change.
         foreach (TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, groupName))
            {
               Remove(grp);
               break;
            }
         }
      }                        // end RemoveGroupNamed

      // start AddTxIDToGroup
      private bool AddTxIDToGroup(string id, string groupName)
      {
         // Entries added through this overload are active.
         return (AddTxIDToGroup(id, groupName, true));
      }                           // end AddTxIDToGroup

      // start AddTxIDToGroup
      private bool AddTxIDToGroup(string txID, string groupName, bool bActive)
      {
         // Adds to the first group with that name without sorting; an ID already there takes the
         // new activity. Returns false when no group has that name.
         foreach (TxGroup grp in this)
         {
            if (StringUtil.StringCaseEqual(grp.Name, groupName))
            {
               grp.AddTxID(txID, bActive, false);
               return (true);
            }
         }
         return (false);
      }                          // end AddTxIDToGroup

      // start RemoveAllIDsFromGroup
      public override void RemoveAllIDsFromGroup(string groupName)
      {
         // An unknown group name does nothing.
         var aGrp = GetGroup(groupName) as TxGroup;
         if (aGrp == null)
         {
            return;
         }
         aGrp.RemoveAll();
      }                   // end RemoveAllIDsFromGroup

      // start AddIDToGroup
      public override void AddIDToGroup(string groupName, string id, bool bSort)
      {
         // Added IDs are active; an unknown group name does nothing.
         var grp = GetGroup(groupName) as TxGroup;
         if (grp == null) { return; }
         grp.AddTxID(id, true, bSort);
      }                // end AddIDToGroup

      // start GetMasterActivityForTxID
      private bool GetMasterActivityForTxID(string txID)
      {
         // Reads the group at index 0 as the master; if that entry is not a TxGroup, the result is
         // false.
         var master = this[0] as TxGroup;
         if (master == null)
         {
            return false;
         }
         return (master.IsTxIDActive(txID));
      }                   // end GetMasterActivityForTxID

      // start SetMasterActivityForTxID
      private void SetMasterActivityForTxID(string txID, bool bActivity)
      {
         // Changes only an entry the master already holds; an ID it lacks is not added.
         TxGroup master = this[0] as TxGroup;

         if (master == null)
         {
            return;
         }
         master.SetTxActivity(txID, bActivity);
      }                   // end SetMasterActivityForTxID
      #endregion

      /// <summary>
      /// Static, so one name is shared by every TxGroups instance; it holds the last name passed to
      /// SetCurrentTxGroupForStudy.
      /// </summary>
      private static string g_LastUsedStudyGroup = "";

      // start SetCurrentTxGroupForStudy
      private static void SetCurrentTxGroupForStudy(string name)
      {
         g_LastUsedStudyGroup = name;
      }                  // end SetCurrentTxGroupForStudy

      // start GetCurrentTxGroupForStudy
      private static string GetCurrentTxGroupForStudy()
      {
         return g_LastUsedStudyGroup;
      }                 // end GetCurrentTxGroupForStudy

      /////////////////////////////////////////////////////////////////////////////
      //   XML - I/O
      /////////////////////////////////////////////////////////////////////////////

      // start ReadXML
      public override bool ReadXML(XmlNode txGroupsNode)
      {
         // The unnamed group added below keeps index 0 free, so the master replaces it there
         // wherever it appears among the children. Example: size 3 with children G1, Master, G2
         // gives Master, G1, G2. A missing size attribute returns false with only that unnamed
         // group present, and a size that is not an integer makes int.Parse throw.
         bool rval = true;
         Clear();
         Add(new TxGroup());   // no master group
         XmlAttribute sizeAttrib = txGroupsNode.Attributes["size"];
         if (sizeAttrib == null)
         {
            return false;
         }
         int count = int.Parse(sizeAttrib.Value.ToString());
         for (int ii = 0; ii < count; ++ii)
         {
            var txGroup = new TxGroup();
            // After the first group that fails to read, rval stays false and no later child is
            // read.
            rval = (rval ? txGroup.ReadXML(txGroupsNode.ChildNodes[ii]) : rval);
            if (rval)
            {
               if (StringUtil.StringCaseEqual(txGroup.Name, GetMasterGroupName()))
               {
                  this[0] = txGroup;
               }
               else
               {
                  Add(txGroup);
               }
            }
         }
         return rval;
      }                                 // end ReadXML

                                        // start UpdateXML
      public virtual bool UpdateXML(XmlNode txGroupsNode)
      {
         bool rval = true;

         XmlAttribute sizeAttrib = txGroupsNode.Attributes["size"];
         if (sizeAttrib == null)
         {
            return false;
         }
         int.Parse(sizeAttrib.Value.ToString());
         // RemoveAll drops the attributes as well as the children, so the size attribute is
         // appended again with the current group count.
         txGroupsNode.RemoveAll();
         sizeAttrib.Value = Count.ToString();
         txGroupsNode.Attributes.Append(sizeAttrib);
         foreach (TxGroup txGroup in this)
         {
            // Every group writes itself under this node; once one write fails, the rest are
            // skipped.
            rval = (rval ? txGroup.WriteXML(txGroupsNode) : rval);
         }
         return rval;
      }                                 // end UpdateXML

      // start WriteXML
      public override bool WriteXML(XmlNode xmlNode)
      {
         bool rval = true;

         XmlDocument doc = xmlNode.OwnerDocument;
         XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "TxGroups", null);
         XmlAttribute newAttribute = doc.CreateAttribute("size");
         // size counts every group, the master included, matching the number of children ReadXML
         // reads back.
         newAttribute.Value = Count.ToString();
         newNode.Attributes.Append(newAttribute);
         xmlNode.AppendChild(newNode);
         foreach (TxGroup txGroup in this)
         {
            rval = (rval ? txGroup.WriteXML(newNode) : rval);
         }
         return rval;
      }                                 // end WriteXML

   }                                    // end TxGroups
}                                       // end namespace ALLATIA.Core.Tx.Group
