/*
 * One Tx ID entry of a TxGroup, with its active flag; a new entry has an empty ID and is active.
 * The < and > operators order entries by ID with string.CompareTo, which is culture-sensitive and
 * case-sensitive, and TxGroup's SlowSort uses > through CompareTxGroupInfos.
 */
#region "Imports"

using System;

#endregion

namespace ALLATIA.Core.Tx.Group
{
   public class TxGroupInfo
   {
      /**************** Public Functions ****************/

      /**************** Public Properties ****************/

      #region "Public Properties"

      private string m_TxID = "";
      private bool m_bActive = true;

      // start TxID
      public string TxID
      {
         get
         {
            return this.m_TxID;
         }
         set
         {
            this.m_TxID = value;
         }
      }                             // end TxID
                                    // start Active
      public bool Active
      {
         get
         {
            return this.m_bActive;
         }
         set
         {
            this.m_bActive = value;
         }
      }                             // end Active

      #endregion


      #region "Constructors and Destructor"

      /// <summary>
      /// TxGroup.ReadXML builds entries this way and then sets both properties.
      /// </summary>
      public TxGroupInfo()
      {

      }                                             // end constructor

      public TxGroupInfo(string aTxID, bool bIsActive)
      {
         this.m_TxID = aTxID;
         this.m_bActive = bIsActive;
      }                     // end constructor

      // start lessThan
      public static bool operator <(TxGroupInfo lhs, TxGroupInfo rhs)
      {
         // lhs must not be null, since CompareTo is called on its ID; CompareTxGroupInfos handles
         // nulls before it reaches these operators.
         return (lhs.TxID.CompareTo(rhs.TxID) < 0);
      }                           // end lessThan

      // start greaterThan
      public static bool operator >(TxGroupInfo lhs, TxGroupInfo rhs)
      {
         return (lhs.TxID.CompareTo(rhs.TxID) > 0);
      }                           // end greaterThan

      #endregion
   }                            // end TxGroupInfo
}                               // end ALLATIA.Core.Tx.Group
