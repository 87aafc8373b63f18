/*
 * Holds an LTE cell ID and a cell ID group, and each setter marks the object Updated. WriteXML
 * names the element LTEChannels and writes CellId then CellIdGroup through the base writer.
 */
using System;
using System.Xml;
using ALLATIA.Util;

namespace ALLATIA.Core.Tx
{
   public class LTEChannelsInfo : ALLATIABaseObject
   {
      private UInt32 m_CellID;
      private UInt32 m_CellID_Group;

      public UInt32 CellId
      {
         get { return m_CellID; }
         // Marked Updated even when the new value equals the old one.
         set { m_CellID = value; ObjectState = ObjectStateType.Updated; }
      }

      public UInt32 CellIdGroup
      {
         get { return m_CellID_Group; }
         set { m_CellID_Group = value; ObjectState = ObjectStateType.Updated; }
      }

      public override bool WriteXML(XmlNode txNode)
      {
         m_XMLName = "LTEChannels";

         String[] liste = { "CellId", "CellIdGroup" };
         m_XMLWriteOrder = liste;

         return base.WriteXML(txNode);
      }
   }
}
