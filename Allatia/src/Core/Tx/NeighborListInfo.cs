using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ALLATIA.Core.Tx
{
	/// <summary>
	/// This class contains the neighbor list info for a sector tx.
	/// </summary>
	public class NeighborListInfo: List<NeighborListNode>
	{
		private void Add( string sectorId )
		{
			NeighborListNode node = new NeighborListNode( sectorId );
			base.Add( node );
		}

		/// <summary>
		/// Read the Neighbor List XML.
		/// </summary>
		/// <param name="neighborListNode"></param>
		/// <returns>true if successful, otherwise false</returns>
		public bool ReadXML( XmlNode neighborListNode )
		{
			// Reading replaces the list rather than merging into it.
			this.Clear();
			// The entry count comes from the number_entries attribute, not from the child count;
			// int.Parse throws if it is missing or not an integer.
			int numberOfNeighbors = int.Parse( neighborListNode.Attributes["number_entries"].Value );
			for ( int i = 0; i < numberOfNeighbors; i++ )
			{
				// ChildNodes[i] is null past the last child, so a count larger than the children
				// present just skips those indexes.
				XmlNode node = neighborListNode.ChildNodes[i];
				if ( node != null )
				{
					string str = node.Attributes["sector"].Value;
					// Entries with an empty sector attribute are dropped, so the list can end up
					// shorter than number_entries.
					if ( str != "" )
					{
						Add(str);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Update the Neighbor List XML.
		/// </summary>
		/// <param name="neighborListNode"></param>
		/// <returns>true if successful, otherwise false</returns>
		public bool UpdateXML( XmlNode neighborListNode )
		{
			int numberOfNeighbors = this.Count;
			// Existing Neighbor children are removed here; new ones are then appended.
			for ( int i = neighborListNode.ChildNodes.Count - 1; i >= 0; i-- )
			{
				if ( neighborListNode.ChildNodes[i].Name == "Neighbor" )
				{
					neighborListNode.RemoveChild( neighborListNode.ChildNodes[i] );
				}
			}
			neighborListNode.Attributes["number_entries"].Value = numberOfNeighbors.ToString();
			for ( int i=0; i<numberOfNeighbors; i++ )
			{
				XmlNode tempNode = neighborListNode.OwnerDocument.CreateNode( System.Xml.XmlNodeType.Element, "Neighbor",null );
				if ( tempNode != null )
				{
					ALLATIABaseObject BaseObj = new ALLATIABaseObject();
					BaseObj.AddXMLAttribute( tempNode, "sector", this[i].SectorId);
					neighborListNode.AppendChild( tempNode );
				}
			}
			return true;
		}

		/// <summary>
		/// Write the Neighbor List XML.
		/// </summary>
		/// <param name="namedNeighborListNode"></param>
		/// <returns>true if successful, otherwise false</returns>
		public bool WriteXML( XmlNode namedNeighborListNode )
		{
			//The parent node we are writing
			XmlNode neighborListNode = namedNeighborListNode.OwnerDocument.CreateNode( XmlNodeType.Element, "NeighborList", null);
			if ( neighborListNode == null )
			{
				return false;
			}

			// The NeighborList element is attached before it is filled, so the caller's node holds
			// it even if filling stops early.
			namedNeighborListNode.AppendChild(neighborListNode);
			//We are adding a new entry
			int numberEntries = this.Count;
			ALLATIABaseObject BaseObj = new ALLATIABaseObject();
			if ( BaseObj != null ) BaseObj.AddXMLAttribute( neighborListNode, "number_entries", numberEntries.ToString());
			//Loop through each entry and add it in!
			for ( int i=0; i<numberEntries; i++ )
			{
				XmlNode tempNode = neighborListNode.OwnerDocument.CreateNode( XmlNodeType.Element, "Neighbor", null);
				if ( tempNode != null )
				{
					BaseObj.AddXMLAttribute( tempNode, "sector", this[i].SectorId);
					neighborListNode.AppendChild(tempNode);
				}
			}
			return true;
		}		
	}
}
